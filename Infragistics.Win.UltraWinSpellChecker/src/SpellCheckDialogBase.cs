using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Base class used to implement spell-check dialogs used by the UltraSpellChecker control
	/// </summary>
	public abstract class SpellCheckDialogBase : Form, IOwnedForm
	{
		/// <summary>
		/// Holds what ReevaluateText must remember across a recheck: the character position of the
		/// error that was current before the error list was replaced.
		/// </summary>
		private class ReevaluateTempInfo
		{
			public int oldCharIndexOfCurrentError;
		}

		#region UndoAction class, subclasses

		/// <summary>
		/// One reversible step. Actions recorded between an Open and a Close of the undo context
		/// form one group, and Undo pops them last-in first-out, so later steps are reverted before
		/// earlier ones.
		/// </summary>
		internal abstract class UndoAction
		{
			private SpellCheckDialogBase owner;

			protected UndoAction( SpellCheckDialogBase owner )
			{
				this.owner = owner;
			}

			protected SpellCheckDialogBase Owner
			{
				get
				{
					return this.owner;
				}
			}

			public abstract void Undo();
		}

		private class ChangedCurrentErrorIndex : SpellCheckDialogBase.UndoAction
		{
			private int oldErrorIndex;

			public ChangedCurrentErrorIndex( int oldErrorIndex, SpellCheckDialogBase owner ) : base( owner )
			{
				this.oldErrorIndex = oldErrorIndex;
			}

			public override void Undo()
			{
				this.Owner.currentErrorIndex = this.oldErrorIndex;
				this.Owner.OnCurrentErrorIndexChanged();
			}
		}

		private class ChangedSpellCheckText : SpellCheckDialogBase.UndoAction
		{
			private string originalText;

			public ChangedSpellCheckText( string originalText, SpellCheckDialogBase owner ) : base( owner )
			{
				this.originalText = originalText;
			}

			public override void Undo()
			{
				this.Owner.spellCheckedText = this.originalText;
			}
		}

		/// <summary>
		/// Reverts only the StartIndex shifts that ReplaceError applied to later errors. The text
		/// itself is restored by ChangedSpellCheckText and ReplacedTextOnTarget.
		/// </summary>
		private class ErrorCorrected : SpellCheckDialogBase.UndoAction
		{
			private string correctedWord;
			private int errorIndex;

			public ErrorCorrected( int errorIndex, string correctedWord, SpellCheckDialogBase owner ) : base( owner )
			{
				this.correctedWord = correctedWord;
				this.errorIndex = errorIndex;
			}

			public override void Undo()
			{
				// CheckedWord still holds the misspelled word, so the shift is the same delta
				// ReplaceError added. For example, "teh" corrected to "the" gives 0, and
				// "recieveing" corrected to "receiving" gives -1.
				Error error = this.Owner.Errors[this.errorIndex];

				for ( int index = this.errorIndex + 1; index < this.Owner.Errors.Count; index++ )
				{
					this.Owner.Errors[index].StartIndex -= this.correctedWord.Length - error.CheckedWord.Length;
				}
			}
		}

		private class ReplacedTextOnTarget : SpellCheckDialogBase.UndoAction
		{
			public ReplacedTextOnTarget( SpellCheckDialogBase owner ) : base( owner )
			{
			}

			public override void Undo()
			{
				// Set while the target reverts its own text so that SpellCheckTarget_TextChanged
				// does not treat the change as a user edit and deactivate the dialog.
				this.Owner.isChangingTargetText = true;

				if ( this.Owner.SpellCheckTargetImplementation.CanUndo )
					this.Owner.SpellCheckTargetImplementation.Undo();

				this.Owner.isChangingTargetText = false;
			}
		}

		private class SetIgnoreErrorValueTrue : SpellCheckDialogBase.UndoAction
		{
			private int errorIndex;
			private bool ignoredInTarget;

			public SetIgnoreErrorValueTrue( int errorIndex, bool ignoredInTarget, SpellCheckDialogBase owner ) : base( owner )
			{
				this.errorIndex = errorIndex;
				this.ignoredInTarget = ignoredInTarget;
			}

			public override void Undo()
			{
				// The error is rechecked in the target only when the ignore was also pushed to the
				// target. A dialog-only ignore needs nothing more than the flag cleared.
				this.Owner.IgnoredErrors[errorIndex] = false;

				if ( this.ignoredInTarget )
				{
					Error error = this.Owner.Errors[this.errorIndex];

					this.Owner.SpellChecker.RecheckText( this.Owner.SpellCheckTarget, error.StartIndex, error.EndIndex );
				}
			}
		}

		private class TextReevaluated : SpellCheckDialogBase.UndoAction
		{
			private int currentErrorIndex;
			private ErrorCollection errors;
			private bool[] ignoredErrors;

			/// <summary>
			/// Captures references to the current list and array. ReevaluateText then assigns new
			/// ones instead of mutating these, so the snapshot keeps the state from before the
			/// recheck.
			/// </summary>
			public TextReevaluated( SpellCheckDialogBase owner ) : base( owner )
			{
				this.currentErrorIndex = owner.currentErrorIndex;
				this.ignoredErrors = owner.ignoredErrors;
				this.errors = owner.Errors;
			}

			public override void Undo()
			{
				this.Owner.currentErrorIndex = this.currentErrorIndex;
				this.Owner.ignoredErrors = this.ignoredErrors;
				this.Owner.errors = this.errors;
				this.Owner.OnCurrentErrorIndexChanged();
			}
		}

		private class WordAddedToIgnoreList : SpellCheckDialogBase.UndoAction
		{
			private string word;
			private IgnoredWordsCollection ignoreList;

			public WordAddedToIgnoreList( string word, IgnoredWordsCollection ignoreList, SpellCheckDialogBase owner ) : base( owner )
			{
				this.word = word;
				this.ignoreList = ignoreList;
			}

			public override void Undo()
			{
				this.ignoreList.Remove( this.word );
			}
		}

		private class WordAddedToIgnoreAllList : SpellCheckDialogBase.UndoAction
		{
			private string word;

			public WordAddedToIgnoreAllList( string word, SpellCheckDialogBase owner ) : base( owner )
			{
				this.word = word;
			}

			public override void Undo()
			{
				this.Owner.SpellChecker.UndoIgnoreAll( this.word );
			}
		}

		private class WordAddedToUserDictionary : SpellCheckDialogBase.UndoAction
		{
			private string word;

			public WordAddedToUserDictionary( string word, SpellCheckDialogBase owner ) : base( owner )
			{
				this.word = word;
			}

			public override void Undo()
			{
				// ArgumentException from the removal is swallowed, so a failed removal does not
				// abort the rest of the undo group.
				try
				{
					this.Owner.SpellChecker.RemoveWordFromUserDictionary( this.word );
				}
				catch ( ArgumentException )
				{
				}
			}
		}

		#endregion

		#region Data

		private WordCorrectedEventHandler wordCorrected;
		private bool loaded = false;

		/// <summary>
		/// Index into Errors, or -1 when there is no current error.
		/// </summary>
		private int currentErrorIndex;

		private bool active = true;
		/// <summary>
		/// Parallel to Errors and indexed the same way. It is rebuilt whenever Errors is replaced,
		/// so the two lengths must match.
		/// </summary>
		private bool[] ignoredErrors = null;
		private bool isChangingTargetText = false;
		private IgnoredWordsCollection temporaryIgnoredWords = new IgnoredWordsCollection();
		private string spellCheckedText;
		private object spellCheckTarget;
		private ISpellCheckTarget spellCheckTargetImplementation;
		private UltraSpellChecker spellChecker;
		private string styleLibraryName = string.Empty;
		private string styleSetName = null;
		private bool useAppStyling = true;
		private ErrorCollection errors = null;
		private SpellCheckDialogUndoContext undoContext;

		#endregion

		#region .ctor

		/// <summary>
		/// Constructor for abstract base class (not meant to be called directly).
		/// </summary>
		/// <param name="spellCheckTarget">The object to spell check. Can be any supporting the ISpellCheckTarget interface or be a Control.</param>
		/// <param name="spellChecker">The UltraSpellChecker that driving the current spell-check form.</param>
		protected SpellCheckDialogBase( object spellCheckTarget, UltraSpellChecker spellChecker )
		{
			this.spellChecker = spellChecker;
			this.spellCheckTarget = spellCheckTarget;
			// SpellCheckTargetImplementation resolves lazily through spellChecker, so both fields
			// above must be set before this line.
			this.spellCheckedText = this.SpellCheckTargetImplementation.Text;
			this.undoContext = new SpellCheckDialogUndoContext();

			this.SpellCheckTargetImplementation.Control.TextChanged += new EventHandler( SpellCheckTarget_TextChanged );
		}

		#endregion

		#region Methods

		#region Protected

		/// <summary>
		/// Adds the currently selected error's word to the user dictionary and ignores it for the rest of the check.
		/// </summary>
		/// <SeeAlso cref="UltraSpellChecker.AddWordToUserDictionary"/>
		/// <SeeAlso cref="AddTemporaryIgnoredWord"/>
		protected void AddCurrentErrorToUserDictionary()
		{
			try
			{
				this.undoContext.Open();

				string word = this.Errors[ this.currentErrorIndex ].CheckedWord;

				try
				{
					// An undo action is recorded only when the checker reports the word was
					// actually added, so undo never removes a word that was already present.
					if ( this.SpellChecker.AddWordToUserDictionary( word ) )
						this.undoContext.AddAction( new WordAddedToUserDictionary( word, this ) );
				}
				catch ( ArgumentException )
				{
				}

				// this virtually ignores the word (adds it to the temporary ignore list)
				this.AddTemporaryIgnoredWord( word );

				// mark the current error as ignored.
				this.IgnoreOnce( currentErrorIndex, false );

				// NextError runs while the context is still open, so the index change joins the
				// same undo group.
				this.NextError();
			}
			finally
			{
				this.undoContext.Close();
			}
		}

		/// <summary>
		/// Replaces all occurrences of the currently selected error's word with `changedWord`.
		/// </summary>
		/// <param name="changedWord">The new word with which to replace matching words.</param>
		/// <param name="isNewWordKnownToBeCorrect">If <b>true</b> then don't recheck the text because the `changedWord` is known to be correct and therefore you virtually ignore the replacements.</param>
		/// <SeeAlso cref="ChangeCurrentError"/>
		/// <SeeAlso cref="IgnoreAllMatchingCurrentError"/>
		/// <SeeAlso cref="AddCurrentErrorToUserDictionary"/>
		/// <SeeAlso cref="IgnoreCurrentError"/>
		protected void ChangeAllMatchingCurrentError( string changedWord, bool isNewWordKnownToBeCorrect )
		{
			bool errorsChanged = false;

			try
			{
				string originalText = this.spellCheckedText;

				this.undoContext.Open();

				// BeginUpdate makes ReplaceError skip recording its own ReplacedTextOnTarget per
				// replacement. A single one is added in finally if anything changed.
				this.SpellCheckTargetImplementation.BeginUpdate();

				string word = this.Errors[ this.currentErrorIndex ].CheckedWord;
				int checkedIndex;
				int beginIndex;

				beginIndex = checkedIndex = this.currentErrorIndex;

				// Walks every error once in a circle, starting at the current one and wrapping at
				// Count back to beginIndex. Errors already ignored, or whose word differs, are
				// left alone.
				do
				{
					if ( !this.IgnoredErrors[ checkedIndex ] && word == this.Errors[ checkedIndex ].CheckedWord )
					{
						this.ReplaceError( checkedIndex, changedWord );

						if ( isNewWordKnownToBeCorrect )
							this.IgnoreOnce( checkedIndex, false );

						errorsChanged = true;
					}

					if ( ++checkedIndex >= this.Errors.Count )
						checkedIndex = 0;
				}
				while ( checkedIndex != beginIndex );

				// When the new word might itself be misspelled, the whole text is rechecked.
				// Otherwise each replacement was already marked ignored, so stepping ahead is
				// enough.
				if ( !isNewWordKnownToBeCorrect )
					this.ReevaluateText( originalText );
				else
					this.NextError();
			}
			finally
			{
				// Added after ReevaluateText or NextError, so on undo the target text is restored
				// before the index and error state are restored.
				if ( errorsChanged )
					this.undoContext.AddAction( new ReplacedTextOnTarget( this ) );

				this.undoContext.Close();

				// EndUpdate runs even if a replacement threw, so the target is never left in
				// updating mode.
				this.SpellCheckTargetImplementation.EndUpdate();
			}
		}

		/// <summary>
		/// Replaces the currently selected error's word with `changedWord`.
		/// </summary>
		/// <param name="changedWord">The new word with which to replace the misspelled word.</param>
		/// <param name="isNewWordKnownToBeCorrect">If <b>true</b> then don't recheck the text because the `changedWord` is known to be correct and therefore you virtually ignore the replacement.</param>
		/// <SeeAlso cref="ChangeAllMatchingCurrentError"/>
		/// <SeeAlso cref="IgnoreAllMatchingCurrentError"/>
		/// <SeeAlso cref="AddCurrentErrorToUserDictionary"/>
		/// <SeeAlso cref="IgnoreCurrentError"/>
		protected void ChangeCurrentError( string changedWord, bool isNewWordKnownToBeCorrect )
		{
			try
			{
				string originalText = this.spellCheckedText;

				this.undoContext.Open();

				this.ReplaceError( this.currentErrorIndex, changedWord );

				if ( !isNewWordKnownToBeCorrect )
					this.ReevaluateText( originalText );
				else
				{
					this.IgnoreOnce( this.currentErrorIndex, false );
					this.NextError();
				}
			}
			finally
			{
				this.undoContext.Close();
			}
		}

		/// <summary>
		///	Behavior performed during the transition from an deactive state to an activate state.
		/// </summary>
		protected virtual void EnterActiveState()
		{
			// Enter the active state
			this.active = true;

			// Text may have been edited outside the dialog while it was inactive, so the errors
			// are recomputed. The undo history is then discarded, because its indices no longer
			// match the text.
			this.ReevaluateText( this.spellCheckedText );
			this.SetCurrentErrorOnOrAfterCharIndex( this.SpellCheckTargetImplementation.SelectionStart );
			// The old undo groups refer to error indices from before the recheck, so they cannot
			// be replayed.
			this.undoContext = new SpellCheckDialogUndoContext();
		}

		/// <summary>
		///	Behavior performed during the transition from an active state to an deactivate state.
		/// </summary>
		protected virtual void EnterDeactiveState()
		{
			this.active = false;
		}

		/// <summary>
		/// Ignores all occurrences of the currently selected error's word.
		/// </summary>
		/// <SeeAlso cref="IgnoreCurrentError"/>
		/// <SeeAlso cref="ChangeCurrentError"/>
		/// <SeeAlso cref="ChangeAllMatchingCurrentError"/>
		/// <SeeAlso cref="AddCurrentErrorToUserDictionary"/>
		protected void IgnoreAllMatchingCurrentError()
		{
			try
			{
				this.undoContext.Open();

				// Throws when the error list was never set, or when currentErrorIndex is -1 or out
				// of range.
				string word = this.Errors[ currentErrorIndex ].CheckedWord;

				try
				{
					if ( this.SpellChecker.IgnoreAll( word ) )
						this.undoContext.AddAction( new WordAddedToIgnoreAllList( word, this ) );
				}
				catch ( ArgumentException )
				{
				}

				// this virtually ignores the word (adds it to the temporary ignore list)
				this.AddTemporaryIgnoredWord( word );

				// mark the current error as ignored, also in the target.
				this.IgnoreOnce( currentErrorIndex, true );

				this.NextError();
			}
			finally
			{
				this.undoContext.Close();
			}
		}

		/// <summary>
		/// Ignores just the occurrence of this error.
		/// </summary>
		/// <SeeAlso cref="IgnoreAllMatchingCurrentError"/>
		/// <SeeAlso cref="ChangeCurrentError"/>
		/// <SeeAlso cref="ChangeAllMatchingCurrentError"/>
		/// <SeeAlso cref="AddCurrentErrorToUserDictionary"/>
		protected void IgnoreCurrentError()
		{
			try
			{
				this.undoContext.Open();

				// mark the current error as ignored, also in the target.
				this.IgnoreOnce( currentErrorIndex, true );

				this.NextError();
			}
			finally
			{
				this.undoContext.Close();
			}
		}

		#endregion

		#region Internal/Friend

		internal void SetErrors( ErrorCollection errorsCollection )
		{
			this.errors = errorsCollection;
		}

		#endregion

		#region Private

		private void AddTemporaryIgnoredWord( string ignoredWord )
		{
			try
			{
				// Recorded for undo only when Add reports the word was newly added. A duplicate
				// word records nothing.
				if ( this.temporaryIgnoredWords.Add( ignoredWord ) )
					this.undoContext.AddAction( new WordAddedToIgnoreList( ignoredWord, this.temporaryIgnoredWords, this ) );
			}
			catch ( ArgumentException )
			{
			}
		}

		private void ApplyTempInfo( ReevaluateTempInfo tempInfo )
		{
			// Update current error after rechecking `checkedText`.
			this.SetCurrentErrorOnOrAfterCharIndex( tempInfo.oldCharIndexOfCurrentError );

			// Check whether an error still starts at the old current error's start index.
			foreach ( Error error in this.Errors )
			{
				// Found it?  If so, then chuck out cause OnCurrentErrorIndexChanged() will handle the rest.
				if ( error.StartIndex == tempInfo.oldCharIndexOfCurrentError )
				{
					this.OnCurrentErrorIndexChanged();
					return;
				}
				else if ( error.StartIndex > tempInfo.oldCharIndexOfCurrentError )
				{
					// Because the foreach loop goes in the order of the indices (ascending) we know were passed the old
					// current error when we get to here and haven't hit it yet, so just chuck out because we failed to find it.
					break;
				}
			}

			// Couldn't find old current error because text was changed, so just go to first error if there is one,
			// else fall out of mode cause there are no more errors left to handle.
			if ( this.CurrentErrorIndex < 0 )
			{
				// Setting the index to the last error lets NextError wrap to index 0 and search
				// from there. With no errors at all, NextError closes the dialog instead.
				this.currentErrorIndex = this.Errors.Count - 1;
				this.NextError();
			}
			else
				this.OnCurrentErrorIndexChanged();
		}

		private ReevaluateTempInfo GetTempInfo()
		{
			ReevaluateTempInfo d = new ReevaluateTempInfo();

			// Without a valid current error, the old character position is taken as 0.
			if ( this.currentErrorIndex >= 0 && this.currentErrorIndex < this.Errors.Count )
				d.oldCharIndexOfCurrentError = this.Errors[ this.currentErrorIndex ].StartIndex;

			return d;
		}

		private void IgnoreOnce( int errorIndex, bool ignoreInTarget )
		{
			// A flag that was already true is not recorded, so undo never clears an ignore that
			// existed before this group.
			if ( this.undoContext.IsOpen && !this.IgnoredErrors[ errorIndex ] )
				this.undoContext.AddAction( new SetIgnoreErrorValueTrue( errorIndex, ignoreInTarget, this ) );

			this.IgnoredErrors[ errorIndex ] = true;

			if ( ignoreInTarget )
				this.spellChecker.IgnoreError( this.spellCheckTarget, this.Errors[ errorIndex ] );
		}

		// goes to next error, handles wrapping around to first error if last error is currently selected error.
		// When no error is left then the dialog is closed.
		private void NextError()
		{
			if ( this.Errors.Count > 0 )
			{
				// Used both as the wrap-around stop point and as the value undo restores.
				int oldErrorIndex = this.currentErrorIndex;

				while ( true )
				{
					// Hit end of misspelled words?  If so then wrap around.
					if ( ++this.currentErrorIndex == this.Errors.Count )
						this.currentErrorIndex = 0;

					// Back at the starting error?
					if ( this.currentErrorIndex == oldErrorIndex )
					{
						this.currentErrorIndex = -1;
						break;
					}

					if ( !this.IgnoredErrors[ this.currentErrorIndex ] )
					{
						if ( !this.temporaryIgnoredWords.Contains( this.Errors[ this.currentErrorIndex ].CheckedWord ) )
							break;

						// Errors whose word was added to the temporary ignore list are skipped and
						// marked ignored along the way, inside the current undo group.
						this.IgnoreOnce( this.currentErrorIndex, false );
					}
				}

				// Found an error?
				if ( this.currentErrorIndex >= 0 )
				{
					if ( this.undoContext.IsOpen )
						this.undoContext.AddAction( new ChangedCurrentErrorIndex( oldErrorIndex, this ) );

					this.OnCurrentErrorIndexChanged();
				}
				else
				{
					this.DialogResult = DialogResult.OK;

					// A modal dialog closes by having DialogResult set. A modeless one must be
					// closed explicitly.
					if ( !this.Modal )
						this.Close();
				}
			}
			else
			{
				this.DialogResult = DialogResult.OK;

				if ( !this.Modal )
					this.Close();
			}
		}

		private void ReevaluateText( string originalText )
		{
			ReevaluateTempInfo tempInfo = this.GetTempInfo();

			// Undo restores these in reverse: first the text, then the error list, ignore flags
			// and index.
			if ( this.undoContext.IsOpen )
			{
				this.undoContext.AddAction( new TextReevaluated( this ) );
				this.undoContext.AddAction( new ChangedSpellCheckText( originalText, this ) );
			}

			this.spellCheckedText = this.SpellCheckTargetImplementation.Text;
			// Prefers errors the checker already holds for the target and falls back to a fresh
			// check of the text.
			this.errors = this.SpellChecker.GetErrors( this.spellCheckTarget );

			if ( this.errors == null )
				this.errors = this.SpellChecker.CheckText( this.spellCheckedText );

			// A new array is assigned instead of clearing the old one, because TextReevaluated
			// holds a reference to the previous array.
			this.ignoredErrors = new bool[ this.Errors.Count ];

			this.ApplyTempInfo( tempInfo );
		}

		private void ReplaceError( int errorIndex, string correctedWord )
		{
			// Suppresses the target's TextChanged handler while the dialog writes the replacement.
			this.isChangingTargetText = true;

			Error error = this.Errors[ errorIndex ];

			if ( this.undoContext.IsOpen )
			{
				this.undoContext.AddAction( new ChangedSpellCheckText( this.spellCheckedText, this ) );
				this.undoContext.AddAction( new ErrorCorrected( errorIndex, correctedWord, this ) );

				if ( !this.SpellCheckTargetImplementation.IsUpdating )
					this.undoContext.AddAction( new ReplacedTextOnTarget( this ) );
			}

			// Error.StartIndex must already include the shifts from earlier replacements in this
			// pass, which the loop below maintains.
			this.SpellCheckTargetImplementation.Replace( error.StartIndex, error.CheckedWord.Length, correctedWord );

			this.spellCheckedText = ReplaceErrorInText( this.spellCheckedText, error, correctedWord );

			// Update the start index of each subsequent error.
			for ( int i = errorIndex + 1; i < this.Errors.Count; i++ )
			{
				// For example, replacing a 3-character word with a 5-character one moves each
				// later error 2 characters to the right.
				this.Errors[ i ].StartIndex += correctedWord.Length - error.CheckedWord.Length;
			}

			this.OnWordCorrected( new WordCorrectedEventArgs( error.CheckedWord, correctedWord, WordCorrectionSource.SpellCheckDialog, this.SpellCheckTarget ) );

			this.isChangingTargetText = false;
		}

		private static string ReplaceErrorInText( string text, Error error, string correctedWord )
		{
			// EndIndex is inclusive, so the tail starts at EndIndex + 1. When the word ends the
			// text, no tail is appended.
			string newText = text.Substring( 0, error.StartIndex ) + correctedWord;

			if ( text.Length > error.EndIndex + 1 )
				newText += text.Substring( error.EndIndex + 1 );

			return newText;
		}

		// uses 'errors' variable for error list, requires it to be previously set.
		private void SetCurrentErrorOnOrAfterCharIndex( int index )
		{
			int errorCount = this.Errors.Count;

			if ( errorCount != 0 )
			{
				this.currentErrorIndex = 0;

				for ( int i = 0; i < errorCount; i++ )
				{
					Error error = this.Errors[ i ];

					// Also matches an error that spans the index, so a caret inside a word selects
					// that word. If nothing matches, index 0 is kept and the check wraps to the
					// first error.
					if ( error.StartIndex >= index || error.EndIndex >= index )
					{
						this.currentErrorIndex = i;
						break;
					}
				}

				this.OnCurrentErrorIndexChanged();
			}
			else
			{
				// Force user dialog to show default state of not having a match yet.
				this.currentErrorIndex = -1;
			}
		}

		#region Virtual

		/// <summary>
		/// Raises the <see cref="WordCorrected"/> event.
		/// </summary>
		/// <param name="e">A <see cref="WordCorrectedEventArgs"/> that contains the event data.</param>
		protected virtual void OnWordCorrected( WordCorrectedEventArgs e )
		{
			// Invoke delegates.
			if ( this.wordCorrected != null )
				this.wordCorrected( this, e );
		}

		/// <summary>
		///	Called when the current error index has changed.
		/// </summary>
		protected abstract void OnCurrentErrorIndexChanged();

		#endregion // Virtual

		#endregion Private

		#endregion Methods

		#region Events

		/// <summary>
		/// Occurs when a spelling error has been corrected.
		/// </summary>
		public event WordCorrectedEventHandler WordCorrected
		{
			add
			{
				this.wordCorrected += value;
			}
			remove
			{
				this.wordCorrected -= value;
			}
		}

		#endregion // Events

		#region Properties

		#region Public

		/// <summary>
		/// Gets the index of the currently displayed error in the <see cref="Errors"/> collection.
		/// </summary>
		/// <SeeAlso cref="Errors"/>
		protected int CurrentErrorIndex
		{
			get
			{
				return this.currentErrorIndex;
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="Error"/>s in the <see cref="SpellCheckTarget"/>.
		/// </summary>
		protected ErrorCollection Errors
		{
			get
			{
				// Errors must be supplied through SetErrors or ReevaluateText before any member
				// that reads it is used.
				if ( this.errors == null )
					throw new InvalidOperationException( Shared.SR.GetString( "LE_InvalidOperationException_6" ) );

				return this.errors;
			}
		}

		/// <summary>
		/// the boolean values is set to true if the corresponding word shouldn't be checked again but stayed still
		/// </summary>
		protected bool[] IgnoredErrors
		{
			get
			{
				// Created lazily to match the current error count.
				if ( this.ignoredErrors == null )
					this.ignoredErrors = new bool[ this.Errors.Count ];

				return this.ignoredErrors;
			}
		}

		/// <summary>
		/// Gets whether the dialog is the active state.
		/// </summary>
		protected bool IsActive
		{
			get
			{
				return this.active;
			}
		}

		/// <summary>
		/// Returns the ISpellCheckTarget instance associated with the dialog.
		/// </summary>
		protected internal ISpellCheckTarget SpellCheckTargetImplementation
		{
			get
			{
				if ( null == this.spellCheckTargetImplementation )
					this.spellCheckTargetImplementation = this.spellChecker.ResolveSpellCheckTargetImplementation( this.spellCheckTarget );

				return this.spellCheckTargetImplementation;
			}
		}

		/// <summary>
		/// Gets the spell checked text.
		/// </summary>
		protected string SpellCheckedText
		{
			get
			{
				return this.spellCheckedText;
			}
		}

		protected SpellCheckDialogUndoContext UndoContext
		{
			get
			{
				return this.undoContext;
			}
		}

		/// <summary>
		/// Gets the <see cref="UltraSpellChecker"/> that was used to activate this dialog box.
		/// </summary>
		public UltraSpellChecker SpellChecker
		{
			get
			{
				return this.spellChecker;
			}
		}

		/// <summary>
		/// Gets the object supporting <see cref="ISpellCheckTarget"/> interface whose text is checked by this dialog box.
		/// </summary>
		public object SpellCheckTarget
		{
			get
			{
				return this.spellCheckTarget;
			}
		}

		/// <summary>
		/// Returns or sets the name of the associated style library to which the <see cref="StyleSetName"/> belongs.
		/// </summary>
		[LocalizedCategoryAttribute( "LC_Appearance" ),
		LocalizedDescriptionAttribute( "LD_P_StyleLibraryName" ),
		DefaultValue( "" )]
		public virtual string StyleLibraryName
		{
			get
			{
				return this.styleLibraryName;
			}
			set
			{
				if ( null == value )
					value = string.Empty;

				if ( value != this.styleLibraryName )
				{
					this.styleLibraryName = value;

					// Styling is pushed to child controls only after OnLoad has run. Until then
					// OnLoad applies the settings once.
					if ( this.loaded )
						Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.useAppStyling, this.styleSetName, true, this.styleLibraryName );
				}
			}
		}

		/// <summary>
		/// Gets/sets the name of the <see cref="Infragistics.Win.AppStyling.StyleSet"/> used for providing settings to 
		/// the Infragistics controls in this form.
		/// </summary>
		/// <value>Specifies the <see cref="Infragistics.Win.AppStyling.StyleSet"/> which is used for providing
		/// <see cref="Infragistics.Win.AppStyling.StyleSetting"/> instances to Infragistics controls in this form.</value>
		[LocalizedCategoryAttribute( "LC_Appearance" ),
		DefaultValue( (string)null ),
		LocalizedDescriptionAttribute( "LD_SpellCheckForm_P_StyleSetName" )]
		public virtual string StyleSetName
		{
			get
			{
				return this.styleSetName;
			}
			set
			{
				if ( this.styleSetName != value )
				{
					this.styleSetName = value;

					if ( this.loaded )
						Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.useAppStyling, this.styleSetName, true, this.styleLibraryName );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether to use app styling for this specific form.
		/// </summary>
		[LocalizedCategoryAttribute( "LC_Appearance" ),
		DefaultValue( true ),
		LocalizedDescriptionAttribute( "LD_SpellCheckForm_P_UseAppStyling" )]
		public virtual bool UseAppStyling
		{
			get
			{
				return this.useAppStyling;
			}
			set
			{
				if ( this.useAppStyling != value )
				{
					this.useAppStyling = value;

					if ( this.loaded )
						Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.useAppStyling, this.styleSetName, true, this.styleLibraryName );
				}
			}
		}

		#endregion // Public

		#endregion Properties

		#region Event Handlers

		private void SpellCheckTarget_TextChanged( object sender, EventArgs e )
		{
			// Only changes made outside the dialog deactivate it. The dialog's own replacements
			// and undo set isChangingTargetText first.
			if ( !this.isChangingTargetText && this.active )
			{
				this.EnterDeactiveState();
			}
		}

		#endregion Event Handlers

		#region Overrides

		/// <summary>
		/// Releases all resources used by the <see cref="SpellCheckDialogBase"/>
		/// </summary>
		/// <param name="disposing">if true, releases all resources including any managed resources</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Unsubscribing with a new delegate instance works because delegate equality
				// compares the target and the method.
				this.SpellCheckTargetImplementation.Control.TextChanged -= new EventHandler( SpellCheckTarget_TextChanged );
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Raises the Load event and selects the first error on or after the target's selection.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			this.SetCurrentErrorOnOrAfterCharIndex( this.SpellCheckTargetImplementation.SelectionStart );

			// This is called here rather than the constructor because this is where any 'Form' overrides will be called
			// by the derived form.  If we called it from constructor then the appearance wouldn't be correct 
			// because our load would occur prior to the derived form's constructor having fully completed,
			// so any appearance settings it applies would occur after our load and therefore we'd update our appearance
			// with the wrong information (i.e. with a different appearance than the one we were explicitly given).
			SpellCheckForm.SynchAppStyleSettingsOnChildControls( this, this.useAppStyling, this.styleSetName );

			// Set last, so that property setters called during load do not resynchronize the
			// styling early.
			this.loaded = true;
		}

		System.Windows.Forms.Control IOwnedForm.Owner
		{
			get
			{
				return this.SpellChecker.ContainingControl;
			}
		}

		#endregion // Overrides
	}
}
