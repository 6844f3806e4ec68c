namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.WordCorrected"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void WordCorrectedEventHandler(object sender, WordCorrectedEventArgs e);
}
