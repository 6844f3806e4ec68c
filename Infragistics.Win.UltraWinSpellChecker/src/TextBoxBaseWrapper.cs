/*
 * Wraps a TextBox or RichTextBox as a full spell-check target. It subclasses the control's window
 * through NativeWindow to raise Scrolled on scroll messages and ControlPaint after each WM_PAINT,
 * re-raises TextChanged, and answers character-position queries with native edit-control calls.
 * AssignTextBoxBase must be called once before use. It attaches to the window handle immediately,
 * or when the handle is created, and attaches again if the window is destroyed and recreated. Text
 * is cached and cleared on every TextChanged, so ControlText is read once per edit. Replace and
 * Undo go through a lazily created undo manager, and BeginUpdate/EndUpdate group edits into one
 * undo context.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinSpellChecker
{
	internal abstract class TextBoxBaseWrapper : NativeWindow, ISpellCheckTarget
	{
		
		/// <summary>
		/// WinControl text box.
		/// </summary>
		private TextBoxBase textBoxBase;
		
		/// <summary>
		/// Undo Manager.
		/// </summary>
		private UndoManager undoManager;

		/// <summary>
		/// Whether the control is in the middle of a bulk-edit update.
		/// </summary>
		private bool isUpdating;

		/// <summary>
		/// Cached text.
		/// </summary>
		private string cachedText;
        
		#region Abstract Methods

		/// <summary>
		/// Implemented per control type and called once, on first access to UndoManager.
		/// </summary>
		protected abstract UndoManager CreateUndoManger();

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		protected TextBoxBaseWrapper()
		{
		}

		protected void AssignTextBoxBase(TextBoxBase textBoxBase)
		{
			// The already-assigned check runs before the null check, so a second assignment fails
			// with InvalidOperationException even when the argument is null.
			if (this.textBoxBase != null)
				throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_7"));

			if (textBoxBase == null )
				throw new ArgumentNullException("textBoxBase");

			this.textBoxBase = textBoxBase;
			this.textBoxBase.TextChanged += new EventHandler(this.textBoxBase_TextChanged);

			// AssignHandle needs an existing window, so without one the wrapper waits for
			// HandleCreated.
			if (this.textBoxBase.IsHandleCreated)
				AssignHandle(this.textBoxBase.Handle);
			else
				this.textBoxBase.HandleCreated += new EventHandler(this.textBoxBase_HandleCreated);
		}

		private void textBoxBase_HandleCreated (object sender, EventArgs e)
		{
			// Unhook from the event because we only want it fired when the control
			// is created the first time.
			this.textBoxBase.HandleCreated -= new EventHandler(this.textBoxBase_HandleCreated);

			// Subclasses the new window so WndProc sees its messages.
			AssignHandle(this.textBoxBase.Handle);
		}

		/// <summary>
		/// Virtual so a subclass can read the text another way; the Text property calls it only
		/// when the cache is empty.
		/// </summary>
		protected virtual string ControlText
		{
			get
			{
				return this.textBoxBase.Text;
			}
		}

		protected override void OnHandleChange()
		{
			// A zero handle means the control's window was destroyed. Subscribing to HandleCreated
			// again lets the wrapper attach to the next window, and this is skipped while the
			// control is being disposed.
			if (this.Handle.Equals(IntPtr.Zero) && !this.textBoxBase.Disposing && !this.textBoxBase.IsDisposed)
				this.textBoxBase.HandleCreated += new EventHandler(this.textBoxBase_HandleCreated);

			base.OnHandleChange();
		}

		protected override void WndProc(ref Message m)
		{
			bool handled = false;

			switch (m.Msg)
			{
				// Scrolled is raised before the control processes the message. The end flag is
				// true only when the whole wParam equals SB_ENDSCROLL.
				case (int)NativeMethods.WindowMessages.WM_HSCROLL:
					if (Scrolled != null)
						Scrolled.Invoke(this, new ScrolledEventArgs(Orientation.Horizontal, m.WParam.Equals(new IntPtr((int)NativeMethods.SBItem.SB_ENDSCROLL))));

					break;
				case (int)NativeMethods.WindowMessages.WM_VSCROLL:
					if (Scrolled != null)
						Scrolled.Invoke(this, new ScrolledEventArgs(Orientation.Vertical, m.WParam.Equals(new IntPtr((int)NativeMethods.SBItem.SB_ENDSCROLL))));

					break;

				case (int)NativeMethods.WindowMessages.WM_PAINT:
					// Process the windows message first.
					base.WndProc(ref m);

					if (ControlPaint != null)
						ControlPaint.Invoke(this, EventArgs.Empty);

					// Marked handled so the message, already passed to the control above, is not
					// passed a second time.
					handled = true;
					break;
				
				default:
					break;
			}

			if (!handled)
				base.WndProc(ref m);
		}

		#region TextBox Event Handling

		private void textBoxBase_TextChanged(object sender, EventArgs e)
		{
			// Cleared before forwarding so subscribers that read Text see the new content.
			this.cachedText = null;

			if (TextChanged != null)
				TextChanged(this, e);
		}

		#endregion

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

		#region ISpellCheckTarget Implementation

		#region Public Implementation

		public void BeginUpdate ()
		{
			// A single flag rather than a count: nested BeginUpdate calls open one context, and
			// the first EndUpdate closes it.
			if (!this.isUpdating)
				this.UndoManager.OpenUndoContext();

			this.isUpdating = true;
		}

		public void EndUpdate ()
		{
			if (this.isUpdating)
				this.UndoManager.CloseUndoContext();

			this.isUpdating = false;
		}

		public virtual void EnsureCharacterInView (int characterPosition)
		{
			int currentCaretLocation = this.textBoxBase.SelectionStart;
			int currentSelectionLength = this.textBoxBase.SelectionLength;

			// The selection is collapsed before moving the caret so ScrollToCaret scrolls to
			// characterPosition. The user's selection is restored afterwards, and Scrolled reports
			// a finished vertical scroll so listeners can lay out again.
			this.textBoxBase.SelectionLength = 0;
			this.textBoxBase.SelectionStart = characterPosition;
			this.textBoxBase.ScrollToCaret();

			this.textBoxBase.SelectionStart = currentCaretLocation;
			this.textBoxBase.SelectionLength = currentSelectionLength;

			if (Scrolled != null)
				Scrolled(this, new ScrolledEventArgs(Orientation.Vertical, true));
		}

		public virtual int GetBaselineOffsetAtCharIndex(int characterPosition)
		{
			// The base baseline is the font height for every character; the rich-text subclass
			// measures each line instead.
			return this.textBoxBase.Font.Height;
		}

		public int GetCharIndexFromPoint (Point location)
		{
			return NativeMethods.GetCharIndexFromPoint(this.textBoxBase, location);
		}

		public virtual int GetCharWidth (int characterPosition)
		{
			string text = Text;

			// Before the last character, the width is the next character's x minus this
			// character's x, minus one (x 40 and 48 give 7); for the last character, the measured
			// character size is used.
			if (characterPosition < (text.Length - 1))
			{
				Point currentCharacterLocation = GetPointFromCharIndex(characterPosition);

				return GetPointFromCharIndex(characterPosition + 1).X - currentCharacterLocation.X - 1;
			}

			return NativeMethods.GetCharSize(this.textBoxBase, text[characterPosition]).Width;
		}

		public int GetFirstVisibleCharIndex ()
		{
			// Converts the first visible line number into the index of its first character.
			return NativeMethods.GetFirstCharIndexOfLine(this.textBoxBase, NativeMethods.GetFirstVisibleLine(this.textBoxBase));
		}

		public Point GetPointFromCharIndex (int characterPosition)
		{
			// Out-of-range positions return Point.Empty, which cannot be told apart from a
			// character at the origin.
			if (characterPosition < 0 || characterPosition >= Text.Length)
				return Point.Empty;

			Point location = NativeMethods.GetPointFromCharIndex(this.textBoxBase, characterPosition);
    
			// The native x is treated as a signed 16-bit value, so large values wrap to negatives:
			// 65530 - 65535 = -5 for a character just left of the visible area.
			if (location.X >= short.MaxValue)
				location.X -= ushort.MaxValue;
        
			return location;
		}

		/// <summary>
		/// Works like the selection-preserving replacement in the other wrappers: with a selection
		/// at 10, length 5, replacing 2..4 with "abcd" moves the selection start to 11.
		/// </summary>
		public void Replace (int startIndex, int length, string newText)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, SR.GetString("LE_ArgumentOutOfRangeException_2"));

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

		public void Undo()
		{
			// Throws when the undo manager has nothing to undo, rather than calling it.
			if ( ! this.CanUndo )
				throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_8") );

			this.UndoManager.Undo();
		}

		#endregion

		#region Public Properties

		public bool CanUndo
		{
			get
			{
				return this.UndoManager.CanUndo;
			}
		}


		public Control Control
		{
			get
			{
				return this.textBoxBase;
			}
		}

		public bool IsUpdating
		{
			get	{ return this.isUpdating; }
		}

		public Point Offset
		{
			get
			{
				// The control's own coordinates are used directly, so there is no offset.
				return new Point(0, 0);
			}
		}

		public virtual string SelectedText
		{
			get
			{
				return this.textBoxBase.SelectedText;
			}
			set
			{
				this.textBoxBase.SelectedText = value;
			}
		}

		public virtual int SelectionStart
		{
			get
			{
				return this.textBoxBase.SelectionStart;
			}
			set
			{
				this.textBoxBase.SelectionStart = value;
			}
		}

		public virtual int SelectionLength
		{
			get
			{
				return this.textBoxBase.SelectionLength;
			}
			set
			{
				this.textBoxBase.SelectionLength = value;
			}
		}

		public Size Size
		{
			get	{ return this.textBoxBase.Size; }
		}

		public string Text
		{
			get
			{
				// Cached until the next TextChanged, so an edit that does not raise TextChanged is
				// not seen.
				if (this.cachedText == null)
					this.cachedText = ControlText;

				return this.cachedText;
			}
		}

		#endregion

		#region Event Interfaces

		public event System.EventHandler ControlPaint;

		public event ScrolledEventHandler Scrolled;
		
		public event System.EventHandler TextChanged;

		#endregion
		
		public bool DrawsErrors
		{
			get
			{
				// False because this target does not draw spelling errors itself.
				return false;
			}
		}

		#endregion
	}
}
