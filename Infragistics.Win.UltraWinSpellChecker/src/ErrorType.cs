namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Describes the type of an <see cref="Error"/>.
	/// </summary>
	public enum ErrorType
	{
		/// <summary>The error is a spelling error.</summary>
		Spelling
	}
}
