namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Specifies the mode of how the spell checking is performed.
	/// </summary>
	public enum SpellCheckingMode
	{
		/// <summary>
		/// Little or no spell checking will be performed.
		/// </summary>
		None,
		/// <summary>
		/// Spell checking will be performed on an ongoing basis and errors are underlined as the UltraTextEditor control's text changes.
		/// </summary>
		AsYouType,
		/// <summary>
		/// Spell checking will be preformed in a modal dialog when the UltraTextEditor control is validated.
		/// </summary>
		DialogOnValidating,
		/// <summary>
		/// Spell checking will be preformed in a modal dialog when the UltraTextEditor control is validated and as the uses text changes.
		/// </summary>
		DialogOnValidatingAndAsYouType,
		/// <summary>
		/// The name the program's spell check manager uses for AsYouType.
		/// </summary>
		AsYouTypeCheckingEnabled = AsYouType
	}
}
