using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Identifies what action should be taken when a spelling error is encountered.
	/// </summary>
	public enum SpellErrorAction
	{
		/// <summary>
		/// No action.
		/// </summary>
		[Obsolete("This value has been deprecated. Use SpellErrorAction.Ignore instead.", false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		None = 0,
		/// <summary>
		/// Replace the spelling error.
		/// </summary>
		Replace = 1,
		/// <summary>
		/// The name the program's spell check manager uses for Replace.
		/// </summary>
		ResumeReplaceOnce = Replace,
		/// <summary>
		/// Ignore the spelling error.
		/// </summary>
		Ignore = 0,
		/// <summary>
		/// Mark the spelling error as an error.
		/// </summary>
		MarkAsError = 2
	}
}
