namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Describes the suggestion engine algorithm used.
	/// </summary>
	public enum SuggestionsMethod
	{
		/// <summary>
		/// The suggestion engine uses hashing to obtain word suggestions.
		/// </summary>
		HashingSuggestions,
		/// <summary>
		/// The suggestion engine uses rules to obtain word suggestions.
		/// </summary>
		PhoneticSuggestions
	}
}
