namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Describes the members of the <see cref="UltraSpellChecker"/> class.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.MainDictionary"/> property.
		/// </summary>
		Dictionary,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.Mode"/> property.
		/// </summary>
		Mode,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.ShowDialogsModal"/> property.
		/// </summary>
		ShowDialogsModal,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.UnderlineSpellingErrorColor"/> property.
		/// </summary>
		UnderlineSpellingErrorColor,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.UnderlineSpellingErrorStyle"/> property.
		/// </summary>
		UnderlineSpellingErrorStyle,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.UserDictionary"/> property.
		/// </summary>
		UserDictionary,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.AllowCapitalizedWords"/> property.
		/// </summary>
		AllowCapitalizedWords,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.AllowCaseInsensitiveSuggestions"/> property.
		/// </summary>
		AllowCaseInsensitiveSuggestions,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.AllowMixedCase"/> property.
		/// </summary>
		AllowMixedCase,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.AllowWordsWithDigits"/> property.
		/// </summary>
		AllowWordsWithDigits,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.AllowXml"/> property.
		/// </summary>
		AllowXml,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.CheckCompoundWords"/> property.
		/// </summary>
		CheckCompoundWords,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.CheckHyphenatedText"/> property.
		/// </summary>
		CheckHyphenatedText,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.ConsiderationRange"/> property.
		/// </summary>
		ConsiderationRange,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.IncludeUserDictionaryInSuggestions"/> property.
		/// </summary>
		IncludeUserDictionaryInSuggestions,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.LanguageParser"/> property.
		/// </summary>
		LanguageParser,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.SeparateHyphenWords"/> property.
		/// </summary>
		SeparateHyphenWords,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.SplitWordThreshold"/> property.
		/// </summary>
		SplitWordThreshold,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.SuggestionMethod"/> property.
		/// </summary>
		SuggestionMethod,
		/// <summary>
		/// Specifies the <see cref="UltraSpellChecker.SuggestSplitWords"/> property.
		/// </summary>
		SuggestSplitWords 
	}
}
