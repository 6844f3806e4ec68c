namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.NoErrorsFound"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void NoErrorsFoundEventHandler(object sender, NoErrorsFoundEventArgs e);
}
