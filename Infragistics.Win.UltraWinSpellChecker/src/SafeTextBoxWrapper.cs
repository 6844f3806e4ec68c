/*
 * Wraps a TextBox or RichTextBox as a spell-check target that supports only text replacement,
 * selection and undo. EnsureCharacterInView does nothing, the character-position queries return
 * zero or an empty point, the paint, scroll and text-changed events drop their handlers, and
 * DrawsErrors is false. Replacements go through the control's selection and are grouped into undo
 * contexts opened by BeginUpdate and closed by EndUpdate. The undo manager is created lazily by
 * the subclass for the concrete control type, so the rich-text and plain-text subclasses differ
 * only in which manager they create.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	internal abstract class SafeTextBoxBaseWrapper : ISpellCheckTarget
	{
		/// <summary>
		/// Whether the control is in the middle of a bulk-edit update.
		/// </summary>
		private bool isUpdating;
		
		/// <summary>
		/// Windows text box wrapped by this class.
		/// </summary>
		protected System.Windows.Forms.TextBoxBase textBoxBase;

		/// <summary>
		/// Undo Manager.
		/// </summary>
		private UndoManager undoManager;

		/// <summary>
		/// Called once, on first use of UndoManager, and must return a manager bound to
		/// textBoxBase.
		/// </summary>
		protected abstract UndoManager CreateUndoManger();

		public SafeTextBoxBaseWrapper(System.Windows.Forms.TextBoxBase textBox)
		{
			this.textBoxBase = textBox;
		}

		/// <summary>
		/// Undo manager used to handle programmatic changes.
		/// </summary>
		private UndoManager UndoManager
		{
			get
			{
				if (this.undoManager == null)
					this.undoManager = CreateUndoManger();

				return this.undoManager;
			}
		}

		#region ISpellCheckTarget Members

		/// <summary>
		/// isUpdating is a flag, not a count. Repeated BeginUpdate calls open one context, and the
		/// first EndUpdate closes it.
		/// </summary>
		public void BeginUpdate ()
		{
			if (!this.isUpdating)
				this.UndoManager.OpenUndoContext();

			this.isUpdating = true;
		}

		bool ISpellCheckTarget.CanUndo
		{
			get	{ return this.UndoManager.CanUndo; }
		}

		Control ISpellCheckTarget.Control
		{
			get	{ return this.textBoxBase; }
		}

		/// <summary>
		/// Handlers are accepted and discarded, so this event is never raised.
		/// </summary>
		event EventHandler ISpellCheckTarget.ControlPaint
		{
			add {}
			remove {}
		}

		public void EndUpdate ()
		{
			if (this.isUpdating)
				this.UndoManager.CloseUndoContext();

			this.isUpdating = false;
		}

		void ISpellCheckTarget.EnsureCharacterInView(int characterPosition)
		{
		}

		int ISpellCheckTarget.GetBaselineOffsetAtCharIndex (int characterPosition)
		{
			return 0;
		}

		int ISpellCheckTarget.GetCharIndexFromPoint (Point location)
		{
			return 0;
		}

		int ISpellCheckTarget.GetCharWidth (int characterPosition)
		{
			return 0;
		}

		int ISpellCheckTarget.GetFirstVisibleCharIndex ()
		{
			return 0;
		}

		Point ISpellCheckTarget.GetPointFromCharIndex (int characterPosition)
		{
			return Point.Empty;
		}

		bool ISpellCheckTarget.IsUpdating
		{
			get	{ return this.isUpdating; }
		}

		Point ISpellCheckTarget.Offset
		{
			get	{ return Point.Empty; }
		}

		void ISpellCheckTarget.Replace (int startIndex, int length, string newText)
		{
			// A negative start and a null newText are rejected; length is passed to the control
			// without checking.
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, SR.GetString("LE_ArgumentOutOfRangeException_1"));

			if (newText == null)
				throw new ArgumentNullException("newText");

			// bulk-change the text if not part of a BeginUpdate/EndUpdate block
			bool restoreUpdateMode = !this.isUpdating;
			
			try
			{
				if (restoreUpdateMode)
					BeginUpdate();

				// Save the selection end points.
				int currentSelectionStart = SelectionStart;
				int currentSelectionLength = SelectionLength;

				// Update the selection.
				SelectionStart = startIndex;
				SelectionLength = length;

				// Set the new text.
				SelectedText = newText;

				// Calculate positions.
				int selectionEnd = currentSelectionStart + currentSelectionLength - 1;
				// Example: a selection at 10, length 5, with 2..4 replaced by "abcd": replaceEnd
				// is 4, 10 is not below 4, so the start shifts by +1 to 11. Caret 0, length 20,
				// with 5..7 replaced by "x": 0 < 7 and 19 >= 7, so the length becomes 20 - 2 = 18.
				int replaceEnd = startIndex + length - 1;

				// Reposition the current edit point.
				if (currentSelectionStart < replaceEnd)
				{
					// Replace location falls within the current selection.
					if (selectionEnd >= replaceEnd)
						currentSelectionLength = Math.Max(0, currentSelectionLength + (newText.Length - length));
				}
				else
					// Replace location starts before the current selection.
					currentSelectionStart += (newText.Length - length);

				// Update the selection.
				SelectionStart = currentSelectionStart;
				SelectionLength = currentSelectionLength;
			}
			finally
			{
				if (restoreUpdateMode)
					EndUpdate();
			}
		}

		event ScrolledEventHandler ISpellCheckTarget.Scrolled
		{
			add {}
			remove {}
		}

		/// <summary>
		/// Pass-through to the control's selection, which Replace uses both to perform the edit and
		/// to restore the user's selection.
		/// </summary>
		public string SelectedText
		{
			get {	return this.textBoxBase.SelectedText; }
			set	{ this.textBoxBase.SelectedText = value; }
		}

		public int SelectionLength
		{
			get {	return this.textBoxBase.SelectionLength; }
			set	{ this.textBoxBase.SelectionLength = value; }
		}

		public int SelectionStart
		{
			get	{ return this.textBoxBase.SelectionStart; }
			set	{ this.textBoxBase.SelectionStart = value; }
		}

		System.Drawing.Size ISpellCheckTarget.Size
		{
			get	{ return this.textBoxBase.Size; }
		}

		string ISpellCheckTarget.Text
		{
			get	{ return this.textBoxBase.Text; }
		}

		event EventHandler ISpellCheckTarget.TextChanged
		{
			add {}
			remove {}
		}

		/// <summary>
		/// Delegates directly to the undo manager without checking CanUndo first.
		/// </summary>
		void ISpellCheckTarget.Undo()
		{
			this.UndoManager.Undo();
		}

		bool ISpellCheckTarget.DrawsErrors
		{
			get	{ return false; }
		}
		#endregion
	}

	internal class SafeRichTextBoxWrapper : SafeTextBoxBaseWrapper
	{
		public SafeRichTextBoxWrapper(System.Windows.Forms.RichTextBox richTextBox) : base (richTextBox)
		{
		}

		protected override UndoManager CreateUndoManger()
		{
			// The cast holds because the constructor accepts only a RichTextBox.
			return new RichTextBoxUndoManager((System.Windows.Forms.RichTextBox)this.textBoxBase);
		}
	}

	internal class SafeTextBoxWrapper : SafeTextBoxBaseWrapper
	{
		public SafeTextBoxWrapper(System.Windows.Forms.TextBox textBox) : base(textBox)
		{
		}

		protected override UndoManager CreateUndoManger()
		{
			// The cast holds because the constructor accepts only a TextBox.
			return new TextBoxUndoManager((System.Windows.Forms.TextBox)this.textBoxBase);
		}
	}
}
