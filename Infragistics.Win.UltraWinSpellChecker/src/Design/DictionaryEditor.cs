/*
 * File name editor for picking a dictionary at design time: it sets the open dialog's title,
 * filter and default extension from localized strings, resolves shortcuts to their targets and
 * accepts only files that exist.
 */
namespace Infragistics.Win.UltraWinSpellChecker.Design {
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using Infragistics.Win.UltraWinSpellChecker;
    using Infragistics.Shared;
    public class DictionaryEditor : System.Windows.Forms.Design.FileNameEditor {
        protected override void InitializeDialog(OpenFileDialog openFileDialog) {
            openFileDialog.Title = SR.GetString("DictionaryEditor_DialogTitle");
            openFileDialog.Filter = SR.GetString("DictionaryEditor_DialogFilter");
            openFileDialog.DefaultExt = SR.GetString("DictionaryEditor_DialogDefaultExt");
            openFileDialog.DereferenceLinks = true;
            openFileDialog.CheckFileExists = true;
        }
    }
}
