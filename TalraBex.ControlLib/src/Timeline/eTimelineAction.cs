namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The mouse action that the timeline input helper has under way.
	/// </summary>
	public enum eTimelineAction
	{
		None,
		DragAndDropStart,
		ResizeW,
		ResizeE,
		EditText
	}
}
