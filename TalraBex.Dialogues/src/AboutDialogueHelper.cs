/*
 * Carries out the actions behind the About dialogue's buttons as static methods. Two of them show
 * text documents embedded in the assembly. The third drives a license transfer, either by
 * deactivating through LicenseManager or by running the LicenseTransfer dialogue. Outcomes are
 * reported in message boxes built from StringCache strings.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using TalraBex.Controller;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Common.MessageBox;

namespace TalraBex.Dialogues
{
    public class AboutDialogueHelper
    {
        public AboutDialogueHelper()
        {
        }

        public static void LicenseAgreement(object sender, EventArgs e)
        {
            // The text is read from the assembly containing this code, so the file must be
            // embedded there under exactly this manifest name.
            Assembly a = Assembly.GetExecutingAssembly();
            Stream stream = a.GetManifestResourceStream("TalraBex.Resources.licenseAgreement.txt");
            TextDisplayBox.Show(stream, StringCache.Instance["LICENSE_AGREEMENT"], "");
        }

        public static void PrivacyPolicy(object sender, EventArgs e)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Stream stream = a.GetManifestResourceStream("TalraBex.Resources.privacyPolicy.txt");
            TextDisplayBox.Show(stream, StringCache.Instance["PRIVACY_POLICY"], "");
        }

        public static void TransferActivation(object sender, EventArgs e)
        {
            DialogResult result = DialogResult.No;

            // The options dialogue is disposed before any transfer work begins, and its result
            // picks the path: Yes deactivates directly, No opens the LicenseTransfer dialogue, and
            // any other result does nothing.
            using (TransferOptions transferOpts = new TransferOptions())
            {
                result = transferOpts.ShowDialog();
            }

            Cursor cursor = ApplicationStateManager.Instance.MainForm.Cursor;

            try
            {
                // The wait cursor covers both the deactivation call and the transfer dialogue; the
                // finally block sets the main form back to the default cursor even if either
                // throws.
                ApplicationStateManager.Instance.MainForm.Cursor = Cursors.WaitCursor;

                if (result == DialogResult.Yes)
                {
                    LicenseManager.eDeactivationStatus deactivationStatus = LicenseManager.Instance.Deactivate();

                    // Deactivation statuses not listed in this switch end without any message.
                    switch (deactivationStatus)
                    {
                        case LicenseManager.eDeactivationStatus.SUCCEEDED:
                            {
                                ShowTransferComplete();
                                break;
                            }
                        case LicenseManager.eDeactivationStatus.FAILED:
                        case LicenseManager.eDeactivationStatus.OTHER_ERROR:
                            {
                                ShowTransferError(StringCache.Instance["TRANSFER_FAILED"], StringCache.Instance["CONTACT_SUPPORT"]);
                                break;
                            }
                        case LicenseManager.eDeactivationStatus.TOO_MANY_ACTIVATIONS:
                        case LicenseManager.eDeactivationStatus.KEY_NOT_FOUND:
                            {
                                ShowTransferError(StringCache.Instance["KEY_NOT_FOUND"], StringCache.Instance["CONTACT_SUPPORT"]);
                                break;
                            }
                    }
                }
                else if (result == DialogResult.No)
                {
                    LicenseTransfer licenseTransfer = new LicenseTransfer();
                    DialogResult licenseTransferResult = licenseTransfer.ShowDialog();

                    if (licenseTransferResult == DialogResult.OK)
                    {
                        ShowTransferComplete();
                    }
                }
            }
            finally
            {
                ApplicationStateManager.Instance.MainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The second argument becomes the caption, so in the calls above CONTACT_SUPPORT is the
        /// title and the failure text is the body.
        /// </summary>
        private static void ShowTransferError(string xiText, string xiTitle)
        {
            MessageBox.Show(xiText, xiTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private static void ShowTransferComplete()
        {
            // TRANSFER_COMPLETE is used as a format string; its placeholder receives the license
            // key text as LicenseManager reports it after the transfer.
            MessageBox.Show(string.Format(StringCache.Instance["TRANSFER_COMPLETE"], LicenseManager.Instance.LicenseKeyText), StringCache.Instance["TRANSFER_COMPLETE_SHORT"], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
