namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.SpellError"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void SpellErrorEventHandler(object sender, SpellErrorEventArgs e);
}
