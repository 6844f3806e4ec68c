namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The kind of item a timeline entry shows; Null when the entry's activity is none of these.
	/// </summary>
	public enum eTimelineItemType
	{
		Null = -1,
		ActivityGroup,
		Meeting,
		Milestone,
		BulletBox
	}
}
