using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker.Design
{
	/// <summary>
	/// Used to select a user dictionary file after pressing the "..." button while the Properties window is active.
	/// </summary>
	public class UserDictionaryEditor : FileNameEditor
	{
		#region OnInitializeFileDialog

        /// <summary>
        /// Initializes the dialog used to select the user dictionary file.
        /// </summary>
        /// <param name="openFileDialog">The dialog to initialize.</param>
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			openFileDialog.Title = SR.GetString("UserDictionaryEditor_DialogTitle");
		    
			openFileDialog.DefaultExt = SR.GetString("UserDictionaryEditor_DialogDefaultExt");
		    
			// Shortcuts are resolved to the file they point to.
			openFileDialog.DereferenceLinks = true;
		    // A file that does not yet exist may be chosen, so a new user dictionary can be named.
		    openFileDialog.CheckFileExists = false;
		}
		#endregion OnInitializeFileDialog
	}
}
