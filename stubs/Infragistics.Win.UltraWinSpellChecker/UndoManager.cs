// Stand-in for the spell checker component's UndoManager and RichTextBoxUndoManager (Infragistics.Win.UltraWinSpellChecker),
// which the text box wrappers and TextBoxUndoManager use but the partial source does not hold. An undo manager keeps a
// hidden copy of the target's text in a box of the same kind; each closed undo context writes the target's text into
// the copy as one undoable change, so undoing the copy gives back the text before the change.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	internal abstract class UndoManager
	{
		protected TextBoxBase internalTextBox;

		protected UndoManager(TextBoxBase textBox)
		{
			if (textBox is RichTextBox)
			{
				this.internalTextBox = new RichTextBox();
			}
			else
			{
				TextBox box = new TextBox();
				box.Multiline = textBox.Multiline;
				this.internalTextBox = box;
			}
		}

		public virtual void OpenUndoContext()
		{
		}

		public virtual void CloseUndoContext()
		{
		}

		public virtual bool CanUndo
		{
			get { return this.internalTextBox.CanUndo; }
		}

		public abstract void Undo();
	}

	/// <summary>
	/// An UndoManager for RichTextBox controls.
	/// </summary>
	internal class RichTextBoxUndoManager : UndoManager
	{
		private RichTextBox richTextBox;

		public RichTextBoxUndoManager(RichTextBox richTextBox) : base(richTextBox)
		{
			this.richTextBox = richTextBox;
			this.internalTextBox.SelectAll();
			this.internalTextBox.SelectedText = this.richTextBox.Text;
			this.internalTextBox.ClearUndo();
		}

		public override void CloseUndoContext()
		{
			this.internalTextBox.SelectAll();
			this.internalTextBox.SelectedText = this.richTextBox.Text;
			base.CloseUndoContext();
		}

		public override void Undo()
		{
			this.internalTextBox.Undo();
			this.richTextBox.Text = NativeMethods.GetText(this.internalTextBox);
		}
	}
}
