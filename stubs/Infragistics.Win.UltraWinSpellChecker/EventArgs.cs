// Stand-in for the event argument classes of the spell checker component (Infragistics.Win.UltraWinSpellChecker),
// which its partial source raises (UltraSpellChecker, AsYouTypeManager, SpellCheckDialogBase) and the program
// handles (TalraBex.ControlLib SpellCheckManager) but does not hold. Each carries what its raisers pass and its handlers read.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	public class NoErrorsFoundEventArgs : EventArgs
	{
		private object spellCheckTarget;

		public NoErrorsFoundEventArgs(object spellCheckTarget)
		{
			this.spellCheckTarget = spellCheckTarget;
		}

		public object SpellCheckTarget
		{
			get { return this.spellCheckTarget; }
		}
	}

	public class SpellCheckingEventArgs : CancelEventArgs
	{
		private string text;
		private int startIndex;
		private int length;
		private object spellCheckTarget;

		public SpellCheckingEventArgs(string text, int startIndex, int length, object spellCheckTarget)
		{
			this.text = text;
			this.startIndex = startIndex;
			this.length = length;
			this.spellCheckTarget = spellCheckTarget;
		}

		public string Text { get { return this.text; } }
		public int StartIndex { get { return this.startIndex; } }
		public int Length { get { return this.length; } }
		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}

	public class SpellCheckedEventArgs : EventArgs
	{
		private string text;
		private int startIndex;
		private int length;
		private ErrorCollection errors;
		private object spellCheckTarget;

		public SpellCheckedEventArgs(string text, int startIndex, int length, ErrorCollection errors, object spellCheckTarget)
		{
			this.text = text;
			this.startIndex = startIndex;
			this.length = length;
			this.errors = errors;
			this.spellCheckTarget = spellCheckTarget;
		}

		public string Text { get { return this.text; } }
		public int StartIndex { get { return this.startIndex; } }
		public int Length { get { return this.length; } }
		public ErrorCollection Errors { get { return this.errors; } }
		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}

	/// <summary>
	/// Raised for each error found while checking as you type; the handler may change Action
	/// and ReplaceWord.
	/// </summary>
	public class SpellErrorEventArgs : EventArgs
	{
		private Error spellingError;
		private SpellErrorAction action;
		private string replaceWord;
		private object spellCheckTarget;

		public SpellErrorEventArgs(Error spellingError, SpellErrorAction action, object spellCheckTarget)
		{
			this.spellingError = spellingError;
			this.action = action;
			this.spellCheckTarget = spellCheckTarget;
			this.replaceWord = spellingError != null ? spellingError.CheckedWord : null;
		}

		public Error SpellingError { get { return this.spellingError; } }

		public SpellErrorAction Action
		{
			get { return this.action; }
			set { this.action = value; }
		}

		public string ReplaceWord
		{
			get { return this.replaceWord; }
			set { this.replaceWord = value; }
		}

		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}

	public class WordCorrectedEventArgs : EventArgs
	{
		private string originalWord;
		private string correctedWord;
		private WordCorrectionSource source;
		private object spellCheckTarget;

		public WordCorrectedEventArgs(string originalWord, string correctedWord, WordCorrectionSource source, object spellCheckTarget)
		{
			this.originalWord = originalWord;
			this.correctedWord = correctedWord;
			this.source = source;
			this.spellCheckTarget = spellCheckTarget;
		}

		public string OriginalWord { get { return this.originalWord; } }
		public string CorrectedWord { get { return this.correctedWord; } }
		public WordCorrectionSource Source { get { return this.source; } }
		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}

	/// <summary>
	/// Raised before a spell check dialog opens. The dialog is made by the spell checker the first
	/// time SpellCheckDialog is read, so a handler may put its own in its place.
	/// </summary>
	public class SpellCheckDialogOpeningEventArgs : CancelEventArgs
	{
		private UltraSpellChecker spellChecker;
		private object spellCheckTarget;
		internal SpellCheckDialogBase spellCheckDialog;

		public SpellCheckDialogOpeningEventArgs(UltraSpellChecker spellChecker, object spellCheckTarget)
		{
			this.spellChecker = spellChecker;
			this.spellCheckTarget = spellCheckTarget;
		}

		public SpellCheckDialogBase SpellCheckDialog
		{
			get
			{
				if (this.spellCheckDialog == null)
					this.spellCheckDialog = this.spellChecker.CreateSpellCheckDialog(this.spellCheckTarget);
				return this.spellCheckDialog;
			}
			set { this.spellCheckDialog = value; }
		}

		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}

	public class SpellCheckDialogClosedEventArgs : EventArgs
	{
		private DialogResult dialogResult;
		private SpellCheckDialogBase spellCheckDialog;
		private object spellCheckTarget;

		public SpellCheckDialogClosedEventArgs(DialogResult dialogResult, SpellCheckDialogBase spellCheckDialog, object spellCheckTarget)
		{
			this.dialogResult = dialogResult;
			this.spellCheckDialog = spellCheckDialog;
			this.spellCheckTarget = spellCheckTarget;
		}

		public DialogResult DialogResult { get { return this.dialogResult; } }
		public SpellCheckDialogBase SpellCheckDialog { get { return this.spellCheckDialog; } }
		public object SpellCheckTarget { get { return this.spellCheckTarget; } }
	}
}
