/*
 * Shows a modal dialog that asks the user about an error, then zips the chosen error files, builds
 * a diagnostic email and sends it with the zip attached. The static Show method builds the dialog,
 * hands it the files and the optional exception, and returns the dialog result, or Abort if
 * anything throws. Pressing Send does the work: it disables both buttons, writes a time-stamped
 * zip under the local application data folder and computes hash ids from the exception. It then
 * reads the computer code, mails the report and deletes the zip. Which files go into the zip
 * depends on each file's autosave flag and on the autosave checkbox, which the constructor shows
 * or hides.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

using TalraBex.Common.Email;
using TalraBex.Controller;
using TalraBex.Common;
using TalraBex.Language;
using TalraBex.Utils;
using static TalraBex.Constants;
using TalraBex.Dialogues;
using TalraBex.Utils.Trace;
using TalraBex.CommandLink;
using TalraBex.DataModel;
using TalraBex.GUI.UIControls;
using TalraBex.Common.MessageBox;

namespace TalraBex.GUI.Dialogues
{
    public class EmailErrorDialogue : SinglePageDialogueBase
    {
        #region Constructors, Destructors, and Related Matters

        /// <summary>
        /// Constructor for an EmailError dialogue box.
        /// </summary>
        public EmailErrorDialogue(bool xiCanSendAutosave)
        {
            // InitializeComponent creates the controls that Initialise then labels, and the fields
            // it fills have no initialisers, so calling Initialise first would dereference null.
            InitializeComponent();
            Initialise();
            this.txtComments.Focus();

            // Set after Initialise so the localised text is in place whether or not the box is
            // shown.
            this.chkIncludeAutosave.Visible = xiCanSendAutosave;
        }

        /// <summary>
        /// Perform form initialisation.
        /// Language specific initialisation goes here.
        /// </summary>
        private void Initialise()
        {
            // Every visible string is looked up in StringCache by key, replacing the placeholder
            // texts the designer code assigns.
            this.cmdCancel.Text = StringCache.Instance["ErrorEmailCancelTag"];
            this.cmdSend.Text = StringCache.Instance["ErrorEmailSendTag"];

            this.lblBlurb.Text = StringCache.Instance["ErrorEmailBlurb"];
            this.lblDetails.Text = StringCache.Instance["ErrorEmailDetails"];
            this.lblDetailsHeader.Text = StringCache.Instance["ErrorEmailDetailsHeader"];
            this.lblComments.Text = StringCache.Instance["ErrorEmailCommentsLabel"];
            this.chkAllowContact.Text = StringCache.Instance["ErrorEmailAllowContactCheck"];
            this.chkIncludeAutosave.Text = StringCache.Instance["ErrorEmailIncludeAutosaveCheck"];
            this.lblAutosaveDetails.Text = StringCache.Instance["ErrorEmailIncludeAutosaveDetails"];

            this.Text = StringCache.Instance["ErrorEmailCaption"];
            this.Icon = ApplicationStateManager.Instance.AppIcon;
        }

        /// <summary>
        /// Show sets this before ShowDialog, so the list is in place before Send can be pressed;
        /// cmdSend_Click reads the backing field directly.
        /// </summary>
        private ErrorFile[] FilesToAttach
        {
            get { return mFilesToAttach; }
            set { mFilesToAttach = value; }
        }
        /// <summary>
        /// Starts as an empty array so the zip step can loop over it even if Show is never given
        /// files.
        /// </summary>
        private ErrorFile[] mFilesToAttach = new ErrorFile[0];

        /// <summary>
        /// May stay null; the send step then keeps the three exception hashes at -1 and writes
        /// "None" as the exception text.
        /// </summary>
        private TalraBexException Exception
        {
            get { return mException; }
            set { mException = value; }
        }
        private TalraBexException mException = null;
        #endregion Constructors, Destructors, and Related Matters
        #region External Interface

        /// <summary>
        /// Share access to the dialogue static creator/launcher..
        /// </summary>
        /// <param name="xiFilesToAttach">List of files to attach.</param>
        /// <param name="xiException">An exception; can be null.</param>
        public static DialogResult Show(ErrorFile[] xiFilesToAttach, TalraBexException xiException, bool xiCanSendAutosave)
        {
            try
            {
                // Launch the e-mail error dialogue box.
                using (EmailErrorDialogue tEmailErrorDlg = new EmailErrorDialogue(xiCanSendAutosave))
                {
                    // Both values are assigned after construction but before ShowDialog, so no
                    // handler can run before they are set.
                    tEmailErrorDlg.FilesToAttach = xiFilesToAttach;
                    tEmailErrorDlg.Exception = xiException;

                    // Disposal by the using block happens after ShowDialog returns, so the result
                    // is read from a live form.
                    return tEmailErrorDlg.ShowDialog();
                }
            }
            catch (Exception)
            {
            }

            // Any exception while building or showing the dialog is swallowed and reported as
            // Abort rather than passed to the caller.
            return DialogResult.Abort;
        }

        #endregion External Interface
        #region Class Cleanup and Destruction

        /// <summary>
        /// Nothing in InitializeComponent assigns components, so the null check keeps this from
        /// throwing when the container was never created.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion Class Cleanup and Destruction
        #region GUI Items

        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdSend;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.CheckBox chkAllowContact;
        private System.Windows.Forms.CheckBox chkIncludeAutosave;
        private Label lblAutosaveDetails;
        private Label lblDetailsHeader;
        private Label lblDetails;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Layout is suspended on the form and both inherited panels, so the property changes below
        /// are applied in one pass at ResumeLayout. The text box, checkboxes and labels go into
        /// pnlControls, while Send and Cancel are added to the form itself and become its accept
        /// and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtComments = new System.Windows.Forms.TextBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdSend = new System.Windows.Forms.Button();
            this.lblComments = new System.Windows.Forms.Label();
            this.chkAllowContact = new System.Windows.Forms.CheckBox();
            this.chkIncludeAutosave = new System.Windows.Forms.CheckBox();
            this.lblDetailsHeader = new Label();
            this.lblAutosaveDetails = new Label();
            this.lblDetails = new Label();
            
            pnlContents.SuspendLayout();
            pnlControls.SuspendLayout();
            
            this.SuspendLayout();

            // 
            // lblBlurb
            // 
            this.lblBlurb.Location = new System.Drawing.Point(4, 6);
            this.lblBlurb.Name = "lblBlurb";
            this.lblBlurb.Size = new System.Drawing.Size(562, 18);
            // 
            // pnlContents
            // 
            this.pnlContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlContents.Name = "pnlContents";
            this.pnlContents.Size = new System.Drawing.Size(572, 388);

            this.lblFootnote.Location = new System.Drawing.Point( 14, 544 );
            this.lblFootnote.Name = "lblFootnote";
            this.lblFootnote.Size = new System.Drawing.Size( 492, 16 );
            this.lblFootnoteCaption.Location = new System.Drawing.Point( 0, 532 );
            this.lblFootnoteCaption.Name = "lblFootnoteCaption";
            this.lblFootnoteCaption.Size = new System.Drawing.Size(528, 1);
            
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlControls.Controls.Add(this.lblDetails);
            this.pnlControls.Controls.Add(this.lblAutosaveDetails);
            this.pnlControls.Controls.Add(this.lblDetailsHeader);
            this.pnlControls.Controls.Add(this.chkIncludeAutosave);
            this.pnlControls.Controls.Add(this.chkAllowContact);
            this.pnlControls.Controls.Add(this.lblComments);
            this.pnlControls.Controls.Add(this.txtComments);
            this.pnlControls.Location = new System.Drawing.Point(0, 25);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(572, 374);

            this.btnCancel.Location = new System.Drawing.Point(330, 474);
            this.btnCancel.Name = "btnCancel";
            this.btnOK.Location = new System.Drawing.Point(244, 474);
            this.btnOK.Name = "btnOK";

            // 
            // txtComments
            // 
            this.txtComments.AcceptsReturn = true;
            this.txtComments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtComments.Location = new System.Drawing.Point(6, 174);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(562, 126);
            this.txtComments.TabIndex = 0;
            this.txtComments.Text = "";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCancel.Location = new System.Drawing.Point(490, 402);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size( 88, 24 );
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "cmdCancel";
            // 
            // cmdSend
            // 
            this.cmdSend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdSend.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdSend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdSend.Location = new System.Drawing.Point(396, 402);
            this.cmdSend.Name = "cmdSend";
            this.cmdSend.Size = new System.Drawing.Size( 88, 24 );
            this.cmdSend.TabIndex = 3;
            this.cmdSend.Text = "cmdSend";
            this.cmdSend.Click += new System.EventHandler(this.cmdSend_Click);
            // 
            // lblComments
            // 
            this.lblComments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblComments.Location = new System.Drawing.Point(6, 138);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(562, 32);
            this.lblComments.TabIndex = 4;
            this.lblComments.Text = "lblComments";
            // 
            // chkAllowContact
            // 
            this.chkAllowContact.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkAllowContact.Location = new System.Drawing.Point(6, 302);
            this.chkAllowContact.Name = "chkAllowContact";
            this.chkAllowContact.Size = new System.Drawing.Size(562, 16);
            this.chkAllowContact.TabIndex = 5;
            this.chkAllowContact.Text = "chkAllowContact";
            // 
            // chkIncludeAutosave
            // 
            this.chkIncludeAutosave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkIncludeAutosave.Location = new System.Drawing.Point(6, 322);
            this.chkIncludeAutosave.Name = "chkIncludeAutosave";
            this.chkIncludeAutosave.Size = new System.Drawing.Size(562, 16);
            this.chkIncludeAutosave.TabIndex = 7;
            this.chkIncludeAutosave.Text = "chkIncludeAutosave";
            // 
            // lblDetailsHeader
            // 
            this.lblDetailsHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDetailsHeader.Location = new System.Drawing.Point(6, 6);
            this.lblDetailsHeader.Name = "lblDetailsHeader";
            this.lblDetailsHeader.Size = new System.Drawing.Size(562, 124);
            this.lblDetailsHeader.TabIndex = 8;
            this.lblDetailsHeader.Text = "label1";
            //
            // lblAutosaveDetails
            //
            this.lblAutosaveDetails.Location = new System.Drawing.Point(24, 340);
            this.lblAutosaveDetails.Name = "lblAutosaveDetails";
            this.lblAutosaveDetails.Size = new System.Drawing.Size(544, 20);
            this.lblAutosaveDetails.TabIndex = 9;
            this.lblAutosaveDetails.Text = "lblAutosaveDetails";
            //
            // lblDetails
            //
            this.lblDetails.Location = new System.Drawing.Point(40, 54);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(530, 76);
            this.lblDetails.TabIndex = 10;
            this.lblDetails.Text = "label1";

            // 
            // EmailErrorDialogue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AcceptButton = this.cmdSend;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(588, 436);
            this.Controls.Add(this.cmdSend);
            this.Controls.Add(this.cmdCancel);
            this.Name = "EmailErrorDialogue";
            this.Text = "EmailErrorDialogue";
            this.Controls.SetChildIndex(this.pnlContents, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            this.Controls.SetChildIndex(this.cmdSend, 0);
            this.Controls.SetChildIndex(this.lblFootnote, 0);
            this.Controls.SetChildIndex(this.lblFootnoteCaption, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);

            pnlContents.ResumeLayout(false);
            pnlControls.ResumeLayout(false);

            this.ResumeLayout(false);
        }
        #endregion GUI Items

        #region Implementation

        /// <summary>
        /// Pairs a path with a flag marking it as autosave data; ZipToFile drops flagged files
        /// unless the autosave box is ticked. The fields are readonly, so both are fixed by the
        /// constructor.
        /// </summary>
        public struct ErrorFile
        {
            public readonly string filename;
            public readonly bool autosave;

            public ErrorFile(string xiFilename, bool xiAutosave)
            {
                filename = xiFilename;
                autosave = xiAutosave;
            }
        }

        /// <summary>
        /// Runs the whole report: folder, zip, hash ids, email, then deletion of the zip. The zip
        /// name uses the current time down to the second, for example 14:05:09 gives the suffix
        /// 140509. Two sends within the same second therefore reuse one name, and File.Create
        /// overwrites the earlier file.
        /// </summary>
        private void cmdSend_Click(object sender, EventArgs e)
        {
            // Create the archive directory if required.
            string tDirectory = "" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Welnovan\\Swiftlight";

            // Minimise the number of mouse-clicks :)
            cmdSend.Enabled = false;
            // Both buttons are disabled before the slow zip and send, so a second click cannot
            // start another report.
            cmdCancel.Enabled = false;

            // CreateDirectory also creates any missing parent folders, so one call covers a first
            // run.
            if (!Directory.Exists(tDirectory))
                Directory.CreateDirectory(tDirectory);

            // Create the error details.
            string tErrorZip = tDirectory + @"\ErrorDetails-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".zi_";
            // ZipToFile returns only after its using block has finished and closed the archive, so
            // the file is complete before it is attached.
            ZipToFile(tErrorZip, mFilesToAttach);

            // Fail-proofing against spiralling.
            int tLicenseAsInteger = -1;
            // Each -1 survives for any value that cannot be computed. With no exception, the three
            // exception hashes stay -1 while the computer id is still read.
            int tExceptionAsInteger = -1;
            int tMethodAsInteger = -1;
            int tStackAsInteger = -1;

            try
            {
                if (mException != null)
                {
                    // Without TargetSite the method hash stays -1. XOR with -1 flips every bit, so
                    // the exception id becomes the bitwise complement of the type-name hash.
                    if (mException.TargetSite != null)
                        tMethodAsInteger = mException.TargetSite.Name.GetHashCode();

                    // The exception hash mixes in the method hash by XOR, so the same exception
                    // type thrown from a different method gets a different id; with no TargetSite
                    // the method part stays -1.
                    tExceptionAsInteger = (mException.GetType().ToString().GetHashCode()) ^ (tMethodAsInteger);

                    // Chaining the exception id into the stack hash means it changes with the
                    // type, the site or the stack text.
                    if (mException.StackTrace != null)
                        tStackAsInteger = mException.StackTrace.ToString().GetHashCode() ^ (tExceptionAsInteger);
                }

                // Read inside the same try, so a failure here leaves the computer id at -1 without
                // losing the hashes already computed.
                tLicenseAsInteger = TalraBex.Controller.LicenseManager.Instance.GetComputerCode();
            }
            catch(Exception)
            {
            }
                        
            // Send the e-mail.
            string tExceptionText = "None";
            // Exception.ToString includes the message, any inner exceptions and the stack trace,
            // so the mail carries the full detail next to the hashes.
            if(mException != null)
                tExceptionText = mException.ToString();

            // The only attachment is the zip. The subject carries the exception id, so reports of
            // the same type from the same method get the same subject. The body is plain text
            // joined with CRLF, holding hashes, computer id, license key, OS, runtime and product
            // versions, the user's comments, the contact choice and the exception text.
            EmailManager.Instance.SendMail(
                "support@errorreports.example",
                "",
                new string[] { tErrorZip },
                "Autogenerated Swiftlight Exception (" + tExceptionAsInteger + ")",
                "Error Site Hash: " + tMethodAsInteger + "\r\n" +
                "Error Site-Exception Hash : " + tExceptionAsInteger + "\r\n" +
                "Error Stack Hash : " + tStackAsInteger + "\r\n" +
                "Computer Id: " + tLicenseAsInteger + "\r\n" +
                "License Key: " + TalraBex.Controller.LicenseManager.Instance.LicenseKeyText + "\r\n\r\n" +                
                "Operating system: " + System.Environment.OSVersion.ToString() + "\r\n\r\n" +
                ".NET version: " + System.Environment.Version.ToString(4) + "\r\n\r\n" + 
                "Product version: " + Application.ProductVersion + "\r\n\r\n" +
                "--------------------------------------------------------------------\r\n\r\n" +
                "COMMENTS:\r\n" + this.txtComments.Text + "\r\n\r\n" +
                "--------------------------------------------------------------------\r\n\r\n" +
                "CONTACT OK: " + this.chkAllowContact.Checked.ToString() + "\r\n\r\n" + 
                "--------------------------------------------------------------------\r\n\r\n" +
                "EXCEPTION:\r\n\r\n" +
                tExceptionText, true);
            
            // Clean up the error details.
            File.Delete(tErrorZip);
            // Set only after sending and deleting the zip; an exception in those steps leaves the
            // dialog open with both buttons disabled.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// This method compresses an array of files into a zip file.
        /// </summary>
        /// <param name="xiZipfile">The output zip file.</param>
        /// <param name="xiFiles">An array of files to compress into the zip file.</param>
        private void ZipToFile(string xiZipfile, ErrorFile[] xiFiles)
        {
            // One 4 KB buffer is reused for every file copied into the archive.
            byte[] tData = new byte[4096];

            // ZipOutputStream owns the file stream from File.Create, so disposing it writes the
            // archive's central directory and closes the file.
            using (ZipOutputStream tOutputStream = new ZipOutputStream(File.Create(xiZipfile)))
            {
                tOutputStream.SetLevel(9); // 9 = highest compression

                // The order of the array sets the order of entries in the archive.
                foreach (ErrorFile tFile in xiFiles)
                {
                    // Autosave files are skipped unless the user ticked the box; the box is hidden
                    // when autosave cannot be sent, so in that case it stays unchecked unless set
                    // elsewhere.
                    if (tFile.autosave && !chkIncludeAutosave.Checked)
                        continue;

                    // Missing files are silently skipped, so an empty or all-missing list still
                    // produces a valid, empty archive.
                    if (File.Exists(tFile.filename) == false)
                        continue;

                    // FileInfo.Name strips the folder, which makes the entry name the bare file
                    // name.
                    FileInfo fileInfo = new FileInfo(tFile.filename);
                    // Only the bare file name is stored, so two files with the same name from
                    // different folders become duplicate entries.
                    ZipEntry entry = new ZipEntry(fileInfo.Name);
                    // PutNextEntry closes any previous entry, so the copy below writes into this
                    // entry alone.
                    tOutputStream.PutNextEntry(entry);

                    // StreamUtils.Copy moves data in chunks the size of the shared buffer, so a
                    // large file never has to fit in memory at once.
                    using (FileStream tInputStream = File.OpenRead(tFile.filename))
                        StreamUtils.Copy(tInputStream, tOutputStream, tData);
                }
            }
        }

        /// <summary>
        /// Shows a text box whose body, title and button caption all come from StringCache. It
        /// reads no dialog state and changes nothing in the report.
        /// </summary>
        private void cmdMoreDetails_Click(object sender, EventArgs e)
        {
            TextDisplayBox.Show(StringCache.Instance["ErrorEmailMoreDetailsBody"], StringCache.Instance["ErrorEmailMoreDetailsTitle"], StringCache.Instance["ErrorEmailMoreDetailsButton"]);
        }

        #endregion Implementation
    }
}
