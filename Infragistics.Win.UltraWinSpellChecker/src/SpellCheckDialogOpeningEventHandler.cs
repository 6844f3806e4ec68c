namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.SpellCheckDialogOpening"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void SpellCheckDialogOpeningEventHandler(object sender, SpellCheckDialogOpeningEventArgs e);
}
