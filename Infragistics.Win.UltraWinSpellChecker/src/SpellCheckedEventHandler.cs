namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents the method that will handle the <see cref="UltraSpellChecker.SpellChecked"/> event of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public delegate void SpellCheckedEventHandler(object sender, SpellCheckedEventArgs e);
}
