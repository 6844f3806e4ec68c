namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The part of a timeline item that a point falls in (see ILOGTimelineEntry.GetItemHandleType).
	/// </summary>
	public enum eTimelineItemArea
	{
		Null,
		OutsideBounds,
		TextArea,
		DragDropHandle,
		ResizeHandleW,
		ResizeHandleE,
		DateRectangle,
		StartDateRectangle,
		EndDateRectangle
	}
}
