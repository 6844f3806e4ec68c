namespace TalraBex.ControlLib
{
	/// <summary>
	/// A change of font style asked for on the selected text.
	/// </summary>
	public enum eFontStyleChange
	{
		Bold,
		NotBold,
		Italic,
		NotItalic,
		Underline,
		NotUnderline,
		Colour,
		Increment,
		Decrement,

		// Names the toolbar handlers use.
		BoldOn = Bold,
		BoldOff = NotBold,
		ItalicOn = Italic,
		ItalicOff = NotItalic,
		UnderlineOn = Underline,
		UnderlineOff = NotUnderline,
		IncreaseSize = Increment,
		DecreaseSize = Decrement,
	}
}
