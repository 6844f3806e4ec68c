namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Represents result of a spell check on a specific word.
	/// </summary>
	public class WordCheckResult
	{
		private bool	spelledCorrectly;
		private Error	spellingError;

		/// <summary>
		/// Initializes a new instance of <see cref="WordCheckResult"/>
		/// </summary>
		/// <param name="spelledCorrectly">Indicates whether the specified word was spelled correctly.</param>
		/// <param name="spellingError">The <see cref="Error"/> which represents a spelling mistake.</param>
		public WordCheckResult(bool spelledCorrectly, Error spellingError)
		{
			// The two values are stored as given; nothing here checks that they agree.
			this.spelledCorrectly	= spelledCorrectly;
			// May be null, for example when the word was spelled correctly.
			this.spellingError		= spellingError;
		}

		/// <summary>
		/// Returns whether the word was spelled correctly.
		/// </summary>
		public bool SpelledCorrectly
		{
			get
			{
				return this.spelledCorrectly;
			}
		}

		/// <summary>
		/// Returns the instance of <see cref="Error"/> which represents a specified word's spelling error. This value may be null.
		/// </summary>
		public Error SpellingError
		{
			get
			{
				return this.spellingError;
			}
		}
	}
}
