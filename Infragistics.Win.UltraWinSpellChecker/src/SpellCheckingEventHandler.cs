namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.SpellChecking"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void SpellCheckingEventHandler(object sender, SpellCheckingEventArgs e);
}
