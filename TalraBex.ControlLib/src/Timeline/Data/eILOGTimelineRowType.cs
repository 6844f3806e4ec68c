namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// The kind of row an <see cref="ILOGTimelineRow"/> stands for in the timeline's data set.
	/// ActivityGroupRow is 1: the activity group detail timeline's row filter takes it as the page
	/// its rows are built on.
	/// </summary>
	public enum eILOGTimelineRowType
	{
		NormalRow,
		ActivityGroupRow,
		LabelRow,
		MeetingRow,
		MilestoneRow,
		TextRow,
		GutterRow,
		TaskRow,
		ResourceRow,
		AllocationRow
	}
}
