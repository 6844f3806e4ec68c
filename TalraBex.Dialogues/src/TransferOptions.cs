/*
 * Shows a small choice dialogue offering web transfer, phone transfer or cancel, and reports the
 * choice only through DialogResult. The constructor builds the controls and then fills in their
 * localised text from StringCache. If LicenseManager reports trial mode, both transfer links are
 * disabled and a different blurb is shown. Each link's click handler sets a distinct DialogResult:
 * Yes for web, No for phone, Cancel for either cancel route. When the form is shown with
 * ShowDialog, setting that value closes it, so the caller reads the choice from the returned
 * result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.Controller;

namespace TalraBex.Dialogues {
	/// <summary>
	/// TransferOptions - dialogue that displays options available when transferring files.
	/// </summary>
	public class TransferOptions : System.Windows.Forms.Form {

		#region Variables declaration
		private System.Windows.Forms.Panel pnlInset;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblBlurb;
		private CommandLink.CommandLink clkCancel;
		private CommandLink.CommandLink clkPhoneTransfer;
		private CommandLink.CommandLink clkWebTransfer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor, Destructor
		/// <summary>
        /// Construct a TransferOptions object with default settings.
        /// </summary>
		public TransferOptions() {
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it writes text to controls that
			// InitializeComponent creates; run earlier, those fields would still be null.
			Initialise();
		}

        /// <summary>
        /// Dispose of the control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing ) {
            // When disposing is false the call comes from the finaliser, where other managed
            // objects must not be touched, so only the base cleanup runs.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
			base.Dispose(disposing);
		}
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TransferOptions));
			this.pnlInset = new System.Windows.Forms.Panel();
			this.lblBlurb = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.clkCancel = new CommandLink.CommandLink();
			this.clkPhoneTransfer = new CommandLink.CommandLink();
			this.clkWebTransfer = new CommandLink.CommandLink();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.pnlInset.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlInset
			// 
			this.pnlInset.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlInset.Controls.Add(this.lblBlurb);
			this.pnlInset.Controls.Add(this.lblTitle);
			this.pnlInset.Controls.Add(this.clkCancel);
			this.pnlInset.Controls.Add(this.clkPhoneTransfer);
			this.pnlInset.Controls.Add(this.clkWebTransfer);
			this.pnlInset.Location = new System.Drawing.Point(8, 8);
			this.pnlInset.Name = "pnlInset";
			this.pnlInset.Size = new System.Drawing.Size(552, 360);
			this.pnlInset.TabIndex = 0;
			// 
			// lblBlurb
			// 
			this.lblBlurb.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBlurb.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(21)), ((System.Byte)(28)), ((System.Byte)(85)));
			this.lblBlurb.Location = new System.Drawing.Point(6, 34);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(530, 58);
			this.lblBlurb.TabIndex = 7;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.ForeColor = System.Drawing.SystemColors.Desktop;
			this.lblTitle.Location = new System.Drawing.Point(4, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(532, 24);
			this.lblTitle.TabIndex = 6;
			// 
			// clkCancel
			// 
			this.clkCancel.BackColor = System.Drawing.Color.White;
			this.clkCancel.Description = "";
			this.clkCancel.Location = new System.Drawing.Point(20, 258);
			this.clkCancel.Name = "clkCancel";
			this.clkCancel.Size = new System.Drawing.Size(376, 74);
			this.clkCancel.Style = CommandLink.CommandLink.DisplayStyle.Large;
			this.clkCancel.TabIndex = 2;
			this.clkCancel.Click += new System.EventHandler(this.clkCancel_Click);
			// 
			// clkPhoneTransfer
			// 
			this.clkPhoneTransfer.BackColor = System.Drawing.Color.White;
			this.clkPhoneTransfer.Description = "";
			this.clkPhoneTransfer.Location = new System.Drawing.Point(20, 178);
			this.clkPhoneTransfer.Name = "clkPhoneTransfer";
			this.clkPhoneTransfer.Size = new System.Drawing.Size(376, 74);
			this.clkPhoneTransfer.Style = CommandLink.CommandLink.DisplayStyle.Large;
			this.clkPhoneTransfer.TabIndex = 1;
			this.clkPhoneTransfer.Click += new System.EventHandler(this.clkPhoneTransfer_Click);
			// 
			// clkWebTransfer
			// 
			this.clkWebTransfer.BackColor = System.Drawing.Color.White;
			this.clkWebTransfer.Description = "";
			this.clkWebTransfer.Location = new System.Drawing.Point(20, 98);
			this.clkWebTransfer.Name = "clkWebTransfer";
			this.clkWebTransfer.Size = new System.Drawing.Size(376, 74);
			this.clkWebTransfer.Style = CommandLink.CommandLink.DisplayStyle.Large;
			this.clkWebTransfer.TabIndex = 0;
			this.clkWebTransfer.Click += new System.EventHandler(this.clkWebTransfer_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(448, 378);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(112, 26);
			this.cmdCancel.TabIndex = 10;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdContinue_Click);
			// 
			// TransferOptions
			// 
			this.AcceptButton = this.clkWebTransfer;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(568, 406);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.pnlInset);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TransferOptions";
			this.Text = "TransferOptions";
			this.Load += new System.EventHandler(this.TransferOptions_Load);
			this.pnlInset.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initialise the dialogue.
		/// </summary>
		private void Initialise() {
            // The title label and the window caption share one string id, and the designer's
            // "Cancel" text on cmdCancel is replaced here.
            lblTitle.Text = StringCache.Instance[4260];
            Text = StringCache.Instance[4260];
            clkWebTransfer.Text = StringCache.Instance[4262];
            clkWebTransfer.Description = StringCache.Instance[4264];
            cmdCancel.Text = StringCache.Instance[4280];
            clkCancel.Text = StringCache.Instance[4266];
            clkCancel.Description = StringCache.Instance[4267];
            clkPhoneTransfer.Text = StringCache.Instance[4268];
            clkPhoneTransfer.Description = StringCache.Instance[4269];

			// In trial mode only the two cancel routes stay usable, so the dialogue can still
			// return Cancel but never Yes or No.
			if( !LicenseManager.Instance.TrialModeCached() ) {
                lblBlurb.Text = StringCache.Instance[1657];
			}
			else {	
                lblBlurb.Text = StringCache.Instance[1658];
				clkWebTransfer.Enabled = false;
				clkPhoneTransfer.Enabled = false;
			}
		}

		#region Event handlers
		/// <summary>
		/// Close the dialogue window, when the Cancel button is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdContinue_Click(object sender, System.EventArgs e) {
			// cmdCancel also has DialogResult.Cancel set in the designer, so this handler repeats
			// a result the button already supplies.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Called when the dialogue is loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TransferOptions_Load(object sender, EventArgs e) {
		}

		/// <summary>
		/// Selected the web transfer option, close the dialogue.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clkWebTransfer_Click(object sender, EventArgs e) {
			// Yes stands for the web transfer choice, so callers must compare the ShowDialog
			// result against DialogResult.Yes.
			this.DialogResult = DialogResult.Yes;
		}

		/// <summary>
		/// Selected phone transfer option, close the dialogue.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clkPhoneTransfer_Click(object sender, EventArgs e) {
			// No stands for the phone transfer choice rather than a refusal.
			this.DialogResult = DialogResult.No;
		}

		/// <summary>
		/// Cancel the dialogue.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clkCancel_Click(object sender, EventArgs e) {
			// Gives the same result as cmdCancel, so callers cannot tell which cancel control was
			// used.
			this.DialogResult = DialogResult.Cancel;
		}


		#endregion

	}


}
