using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Identifies each of the UltraSpellChecker events.
	/// </summary>
	public enum SpellCheckerEventIds
	{
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.NoErrorsFound"/> event.
		/// </summary>
		NoErrorsFound = 0,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.SpellCheckDialogClosed"/> event.
		/// </summary>
		SpellCheckDialogClosed = 1,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.SpellCheckDialogOpening"/> event.
		/// </summary>
		SpellCheckDialogOpening = 2,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.SpellChecked"/> event.
		/// </summary>
		SpellChecked = 3,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.SpellChecking"/> event.
		/// </summary>
		SpellChecking = 4,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.SpellError"/> event.
		/// </summary>
		SpellError = 5,
		/// <summary>
		/// Identifies the <see cref="UltraSpellChecker.WordCorrected"/> event.
		/// </summary>
		WordCorrected = 6,
		/// <summary>
		/// Identifies the last event id in the enumeration.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		LastEventId = 7
	}
}
