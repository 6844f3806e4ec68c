/*
 * Text box for license-key entry that cleans up pasted text before it arrives: the clipboard text
 * is upper-cased, stripped of dashes and trimmed, then written back to the clipboard. If the
 * cleaned text does not fit the five-character room left, PasteReceived is raised instead of
 * pasting.
 */
using System;

namespace TalraBex.GUI.Licensing
{
    public class LicenseKeyTextBox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Windows message number for a paste request.
        /// </summary>
        const int WM_PASTE = 0x302;

        public event EventHandler PasteReceived;

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            string text = null;

            if (m.Msg == WM_PASTE)
            {
                System.Windows.Forms.IDataObject clipboardContent = System.Windows.Forms.Clipboard.GetDataObject();
                if (clipboardContent.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    text = (string)clipboardContent.GetData(System.Windows.Forms.DataFormats.Text);
                    text = text.ToUpper();
                    text = text.Replace("-", "");
                    text = text.Trim();
                    // The cleaned text is put back on the clipboard first, so the default paste
                    // below inserts the cleaned form rather than the raw one.
                    System.Windows.Forms.Clipboard.SetDataObject(text, true);
                    // Room left is five minus the characters that survive the paste (the selection
                    // is replaced). Example: Text "AB" with nothing selected leaves room for 3, so
                    // pasting "ABCD" (4) raises PasteReceived and inserts nothing.
                    if (text.Length > 5 - (Text.Length - SelectionLength))
                    {
                        OnPaste();
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        void OnPaste()
        {
            if (PasteReceived != null)
            {
                PasteReceived.Invoke(this, new System.EventArgs());
            }
        }
    }
}
