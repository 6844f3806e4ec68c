namespace TalraBex.ControlLib
{
	/// <summary>
	/// The kind of change a ControlComplexEventArgs carries.
	/// </summary>
	public enum eComplexEventType
	{
		Normal,
		AddTimelineRow,
		kAGMove,
		kAGDuration,

		// A change of an activity group's own dates: the view controller finds its timeline
		// rows with the group itself taken into the search.
		ChangeAGDates = kAGDuration,
	}
}
