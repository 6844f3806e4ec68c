namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Specifies an event group id to be used with the <see cref="UltraSpellChecker.EventEnabled"/> and
	/// <see cref="UltraSpellChecker.SetEventEnabled"/> methods.
	/// </summary>
	public enum SpellCheckerEventGroups
	{
		/// <summary>
		/// All events. Specify this enum value for the <i>group</i> argument of the <see cref="UltraSpellChecker.EventEnabled"/> and
		/// <see cref="UltraSpellChecker.SetEventEnabled"/> methods to enable or disable all the spell checker events.
		/// </summary>
		AllEvents,
		/// <summary>
		/// Error events. Specify this enum value for the <i>group</i> argument of the <see cref="UltraSpellChecker.EventEnabled"/> and
		/// <see cref="UltraSpellChecker.SetEventEnabled"/> methods to enable or disable the spell checker error events.
		/// </summary>
		ErrorEvents
	}
}
