namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.SpellCheckDialogClosed"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void SpellCheckDialogClosedEventHandler(object sender, SpellCheckDialogClosedEventArgs e);
}
