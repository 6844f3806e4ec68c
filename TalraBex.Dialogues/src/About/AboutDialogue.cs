/*
 * Builds an About dialogue on top of SinglePageDialogueBase. The constructor fills localized
 * labels from StringCache, registration details from CustomSettings and license state from
 * LicenseManager. It also wires three buttons whose clicks are forwarded to AboutDialogueHelper.
 * The version line carries a build date that RetrieveLinkerTimestamp reads from the assembly file
 * and keeps in a static field for the rest of the process.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;

namespace TalraBex.Dialogues.About
{
    /// <summary>
    /// Summary description for AboutDialogue.
    /// </summary>
    public class AboutDialogue : SinglePageDialogueBase
    {
        private Label lblAboutVersion;
        private Label lblLicenseKey;
        private Label lblVersion;
        private Label lblCompany;
        private Label lblLicenseeName;
        private Label lblLicenseDetails;
        private Button btnTransferActivation;
        private Button btnLicenseAgreement;
        private Button btnPrivacyPolicy;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public AboutDialogue()
        {
            Trace.Write(eTraceLevel.INFORMATION, "AboutDialogue:Constructor()");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Every text assignment below must come after InitializeComponent, which creates these
            // controls; before that call the fields are still null.
            btnLicenseAgreement.Text = StringCache.Instance["LICENSE_AGREEMENT"];
            btnPrivacyPolicy.Text = StringCache.Instance["PRIVACY_POLICY"];
            btnTransferActivation.Text = StringCache.Instance["TRANSFER_ACTIVATION"];

            Trace.Write(eTraceLevel.INFORMATION, "AboutDialogue:about to set text");
            this.Text = StringCache.Instance["ABOUT"];
            lblLicenseDetails.Text = StringCache.Instance["LICENSE_DETAILS"];
            DialogueHelper.FormatSubsectionLabel(lblLicenseDetails);

            // Each registration line is a localized caption, a colon separator and the stored
            // value, so the licensee label reads as the caption, ": " and then the registered user
            // name.
            lblLicenseeName.Text = StringCache.Instance["Licensee"];
            lblLicenseeName.Text += ": ";
            lblLicenseeName.Text += CustomSettings.Application.GetRegistrationDetails("RegisteredUser");

            lblCompany.Text = StringCache.Instance["CMP"];
            lblCompany.Text += ": ";
            lblCompany.Text += CustomSettings.Application.GetRegistrationDetails("RegisteredCompany");

            // Combines product name and version from the Application class with the build date,
            // formatted with the current culture's short date pattern.
            lblVersion.Text = StringCache.Instance["VERSION"]
                + Application.ProductName
                + " version: " + Application.ProductVersion + " (" + RetrieveLinkerTimestamp().ToShortDateString() + ")";

            lblLicenseKey.Text = StringCache.Instance["LICENSE_KEY"];
            // In trial mode there is no key to transfer, so the transfer button is disabled and
            // the trial caption stands where the key would be.
            if (LicenseManager.Instance.TrialModeCached())
            {
                btnTransferActivation.Enabled = false;
                lblLicenseKey.Text += StringCache.Instance["TRIAL_MODE"];
            }
            else
            {
                btnTransferActivation.Enabled = true;
                lblLicenseKey.Text += LicenseManager.Instance.LicenseKeyText;
            }
            // about
            lblAboutVersion.Text = StringCache.Instance["ABOUT_VERSION"];

            // Handlers are attached here rather than in InitializeComponent; each one hands the
            // work to AboutDialogueHelper with this form as sender.
            btnLicenseAgreement.Click += new System.EventHandler(btnLicenseAgreement_Click);
            btnPrivacyPolicy.Click += new System.EventHandler(btnPrivacyPolicy_Click);
            btnTransferActivation.Click += new System.EventHandler(btnTransferActivation_Click);
        }

        /// <summary>
        /// Shared by all instances; DateTime.MinValue means the build date has not been read yet,
        /// so later dialogues reuse the first result without touching the file.
        /// </summary>
        private static DateTime mBuildDateTime = DateTime.MinValue;

        private DateTime RetrieveLinkerTimestamp()
        {
            if (mBuildDateTime == DateTime.MinValue)
            {
                // Reads the first 2048 bytes of the file of the assembly that called this method,
                // which here is the constructor's own assembly.
                string filePath = System.Reflection.Assembly.GetCallingAssembly().Location;
                byte[] b = new byte[2048];
                System.IO.Stream s = null;

                try
                {
                    s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    s.Read(b, 0, 2048);
                }
                finally
                {
                    if (s != null) s.Close();
                }

                // The 32-bit value at byte 60 is taken as a position in the file, and the seconds
                // count is read 8 bytes past it, so i + 12 must stay within the 2048-byte buffer
                // or BitConverter throws.
                int i = BitConverter.ToInt32(b, 60);
                int secondsSince1970 = BitConverter.ToInt32(b, i + 8);
                mBuildDateTime = new DateTime(1970, 1, 1, 0, 0, 0);
                mBuildDateTime = mBuildDateTime.AddSeconds(secondsSince1970);
                // Only the whole-hour part of the local UTC offset is added before the time is
                // dropped. A stamp of 20:00 UTC viewed at UTC+10 becomes 06:00 on the following
                // day, so that later date is shown.
                mBuildDateTime = mBuildDateTime.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(mBuildDateTime).Hours);
                mBuildDateTime = mBuildDateTime.Date;
            }

            return mBuildDateTime;
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is released only on managed disposal, while the base class
            // receives the call in both cases.
            if( disposing )
                if (components != null)
                    components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAboutVersion = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblLicenseeName = new System.Windows.Forms.Label();
            this.lblLicenseDetails = new System.Windows.Forms.Label();
            this.btnLicenseAgreement = new System.Windows.Forms.Button();
            this.btnPrivacyPolicy = new System.Windows.Forms.Button();
            this.btnTransferActivation = new System.Windows.Forms.Button();
            this.pnlContents.SuspendLayout();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFootnote
            // 
            this.lblFootnote.Location = new System.Drawing.Point(14, 476);
            this.lblFootnote.Name = "lblFootnote";
            // 
            // lblFootnoteCaption
            // 
            this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 464);
            this.lblFootnoteCaption.Name = "lblFootnoteCaption";
            // 
            // pnlContents
            // 
            this.pnlContents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContents.Name = "pnlContents";
            this.pnlContents.Size = new System.Drawing.Size(408, 268);
            // 
            // lblBlurb
            // 
            this.lblBlurb.Name = "lblBlurb";
            this.lblBlurb.Visible = false;
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblLicenseDetails);
            this.pnlControls.Controls.Add(this.lblLicenseKey);
            this.pnlControls.Controls.Add(this.lblVersion);
            this.pnlControls.Controls.Add(this.lblCompany);
            this.pnlControls.Controls.Add(this.lblLicenseeName);
            this.pnlControls.Controls.Add(this.lblAboutVersion);
            this.pnlControls.Controls.Add(this.btnLicenseAgreement);
            this.pnlControls.Controls.Add(this.btnPrivacyPolicy);
            this.pnlControls.Controls.Add(this.btnTransferActivation);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(408, 268);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(336, 282);
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(250, 282);
            this.btnOK.Name = "btnOK";
            // 
            // lblAboutVersion
            // 
            this.lblAboutVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAboutVersion.Location = new System.Drawing.Point(4, 4);
            this.lblAboutVersion.Name = "lblAboutVersion";
            this.lblAboutVersion.Size = new System.Drawing.Size(380, 86);
            this.lblAboutVersion.TabIndex = 6;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicenseKey.Location = new System.Drawing.Point(13, 180);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(315, 20);
            this.lblLicenseKey.TabIndex = 11;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersion.Location = new System.Drawing.Point(13, 206);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(315, 20);
            this.lblVersion.TabIndex = 10;
            this.lblVersion.Text = "Version";
            // 
            // lblCompany
            // 
            this.lblCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCompany.Location = new System.Drawing.Point(13, 154);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(320, 20);
            this.lblCompany.TabIndex = 8;
            this.lblCompany.Text = "Company";
            // 
            // lblLicenseeName
            // 
            this.lblLicenseeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicenseeName.Location = new System.Drawing.Point(13, 128);
            this.lblLicenseeName.Name = "lblLicenseeName";
            this.lblLicenseeName.Size = new System.Drawing.Size(382, 20);
            this.lblLicenseeName.TabIndex = 7;
            this.lblLicenseeName.Text = "Licensee:";
            // 
            // lblLicenseDetails
            // 
            this.lblLicenseDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicenseDetails.Location = new System.Drawing.Point(4, 100);
            this.lblLicenseDetails.Name = "lblLicenseDetails";
            this.lblLicenseDetails.Size = new System.Drawing.Size(400, 20);
            this.lblLicenseDetails.TabIndex = 12;
            // 
            // btnLicenseAgreement
            // 
            this.btnLicenseAgreement.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLicenseAgreement.Location = new System.Drawing.Point(14, 230);
            this.btnLicenseAgreement.Name = "btnLicenseAgreement";
            this.btnLicenseAgreement.Size = new System.Drawing.Size(78, 26);
            this.btnLicenseAgreement.TabIndex = 13;
            // 
            // btnPrivacyPolicy
            // 
            this.btnPrivacyPolicy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrivacyPolicy.Location = new System.Drawing.Point(102, 230);
            this.btnPrivacyPolicy.Name = "btnPrivacyPolicy";
            this.btnPrivacyPolicy.Size = new System.Drawing.Size(78, 26);
            this.btnPrivacyPolicy.TabIndex = 14;
            // 
            // btnTransferActivation
            // 
            this.btnTransferActivation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnTransferActivation.Location = new System.Drawing.Point(190, 230);
            this.btnTransferActivation.Name = "btnTransferActivation";
            this.btnTransferActivation.Size = new System.Drawing.Size(78, 26);
            this.btnTransferActivation.TabIndex = 15;
            // 
            // AboutDialogue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(422, 314);
            this.Name = "AboutDialogue";
            this.Text = "AboutDialogue";
            this.pnlContents.ResumeLayout(false);
            this.pnlControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void pnlControls_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnLicenseAgreement_Click(object sender, EventArgs e)
        {
            AboutDialogueHelper.LicenseAgreement(this, new EventArgs());
        }

        private void btnPrivacyPolicy_Click(object sender, EventArgs e)
        {
            AboutDialogueHelper.PrivacyPolicy(this, new EventArgs());
        }

        private void btnTransferActivation_Click(object sender, EventArgs e)
        {
            AboutDialogueHelper.TransferActivation(this, new EventArgs());
        }
    }
} 
