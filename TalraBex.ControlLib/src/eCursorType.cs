namespace TalraBex.ControlLib
{
	/// <summary>
	/// The cursor a control asks for at a point.
	/// </summary>
	public enum eCursorType
	{
		Standard,
		Text,
		Move,
		ResizeW,
		ResizeE,
		DateRectangle,
	}
}
