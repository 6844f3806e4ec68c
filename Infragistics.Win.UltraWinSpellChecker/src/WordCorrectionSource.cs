namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Specifies a source of where the word correction event occurred.
	/// </summary>
	public enum WordCorrectionSource
	{
		/// <summary>
		/// The correction occurred in the spell check dialog.
		/// </summary>
		SpellCheckDialog,
		/// <summary>
		/// The correction occurred in the <see cref="UltraSpellChecker.SpellError"/> event.
		/// </summary>
		SpellErrorEvent,
		/// <summary>
		/// The correction occurred using the quick fix popup menu.
		/// </summary>
		ContextMenu
	}
}
