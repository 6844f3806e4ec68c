using Microsoft.Win32;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
    /// <summary>
    /// An UndoManager specialization for TextBox controls.
    /// </summary>
    internal class TextBoxUndoManager : UndoManager
    {

        #region Private Vars

        private TextBox textBox;

        #endregion Private Vars

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="TextBoxUndoManager"/>.
        /// </summary>
        /// <param name="textBox">The textbox that the UndoManger should
        /// work against.</param>
        public TextBoxUndoManager(TextBox textBox) : base(textBox)
        {
            // store the text box as having inclusive access to the class.
            this.textBox = textBox;

            // select the entire document
            this.internalTextBox.SelectAll();

            // reload the document.
            this.internalTextBox.SelectedText = this.textBox.Text;

            // clear all prior undo data.
            this.internalTextBox.ClearUndo();
        }		
		
        #endregion Constructors

        #region Public Methods

        #region CloseUndoContext
        /// <summary>
        /// See <see cref="UndoManager.CloseUndoContext"/>
        /// </summary>
        public override void CloseUndoContext()
        {
            // select the entire document 
            this.internalTextBox.SelectAll();
        
            // reload the document
            this.internalTextBox.SelectedText = this.textBox.Text;
        
            // Call the base to close the undo context.
            base.CloseUndoContext();
        }
        #endregion CloseUndoContext
		
        #region Undo
        /// <summary>
        /// Attempts to undo the last change.
        /// </summary>
        public override void Undo() {
            // Undo runs on the internal copy, and its text is then pushed back to the real
            // TextBox.
            this.internalTextBox.Undo();
            // finally refresh the textBox text.
            this.textBox.Text = NativeMethods.GetText(this.internalTextBox);
        }
        #endregion Undo
        	
        #endregion Public Methods

    }
}
