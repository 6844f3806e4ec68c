namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Identifies the language used during spell checking.
	/// </summary>
	public enum LanguageType
	{
		/// <summary>The English language.</summary>
		English,
		/// <summary>The Dutch language.</summary>
		Dutch,
		/// <summary>The French language.</summary>
		French,
		/// <summary>The German language.</summary>
		German,
		/// <summary>The Italian language.</summary>
		Italian,
		/// <summary>The Portuguese language.</summary>
		Portuguese,
		/// <summary>The Spanish language.</summary>
		Spanish
	}
}
