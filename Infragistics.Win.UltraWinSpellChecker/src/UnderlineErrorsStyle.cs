namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Specifies the style used for spell checking error uderlining.
	/// </summary>
	public enum UnderlineErrorsStyle
	{
		/// <summary>Sets the underlining to the default spell checking style.</summary>
		Default,
		/// <summary>Turns off underlining.</summary>
		None,
		/// <summary>One holding the underlining markup.</summary>
		SingleLine,
		/// <summary>Two holding the underlining markup.</summary>
		DoubleLine,
		/// <summary>Squiggle lines versus straight lines for underlining markup.</summary>
		Squiggle,
		/// <summary>
		/// A dotted line under the error (the program's spell check manager uses it).
		/// </summary>
		Dotted,
		/// <summary>
		/// The name the program's spell check manager uses for None.
		/// </summary>
		NoUnderline = None
	}
}
