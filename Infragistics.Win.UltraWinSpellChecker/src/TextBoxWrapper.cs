using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinSpellChecker
{
    /// <summary>
    /// Internal TextBox wrapper. Implements wrappers which are specific to TextBox.
    /// </summary>
    internal sealed class TextBoxWrapper : TextBoxBaseWrapper
    {
        #region Private Vars

        private TextBox textBox;
        
        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="TextBoxWrapper"/>.
        /// </summary>
        public TextBoxWrapper()
            : base()
        {
        }
        #endregion Constructor

        #region Methods
        #region AssignTextBox

        /// <summary>
        /// Initializes the instance's underlying objects that refer to the
        /// textbox object.
        /// </summary>
        /// <param name="textBox"></param>
        public void AssignTextBox(TextBox textBox)
        {
            // The field must be set before the base call in case the base creates the undo manager
            // during assignment, because CreateUndoManger reads this field.
            this.textBox = textBox;
            base.AssignTextBoxBase(textBox);
        }

        #endregion AssignTextBox

        #region CreateUndoManger

        /// <summary>
        /// Initializes a TextBoxUndoManager.
        /// </summary>
        /// <returns>Returns a TextBoxUndoManager.</returns>
        protected override UndoManager CreateUndoManger()
        {
            // Uses whichever TextBox was last passed to AssignTextBox.
            return new TextBoxUndoManager(this.textBox);
        }
        #endregion CreateUndoManger

        #endregion Methods

    }

}
