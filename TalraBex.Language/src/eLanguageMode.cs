/*
 * Selects whether StringCache resolves tags to text or returns the tags themselves.
 */
namespace TalraBex.Language
{
	public enum eLanguageMode
	{
		/// <summary>
		/// Also used when the LanguageMode config holds an undefined number.
		/// </summary>
		Normal = 0,
		/// <summary>
		/// GetString returns the tag unchanged, with no lookup or token replacement.
		/// </summary>
		Translation = 1,
	}
}
