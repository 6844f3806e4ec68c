namespace TalraBex.ControlLib
{
	/// <summary>
	/// Indent or outdent of the selected item.
	/// </summary>
	public enum eChangeIndent
	{
		Indent,
		Outdent,

		// Names the toolbar handlers use.
		Increase = Indent,
		Decrease = Outdent,
	}
}
