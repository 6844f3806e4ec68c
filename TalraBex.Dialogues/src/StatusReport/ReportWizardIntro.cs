/*
 * Shows the first page of the report wizard: a localized explanation and a checkbox for hiding the
 * page in future, whose state and whether it was ever changed are read back through two
 * properties.
 */
using TalraBex.Common;
using TalraBex.Language;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Summary description for ReportWizardIntro.
	/// </summary>
	public class ReportWizardIntro : WizardBaseContainer
	{
		private System.Windows.Forms.Label lblExplanation;
		private System.Windows.Forms.CheckBox cbxHideIntroPage;
		/// <summary>
		/// Starts false and is set true on any change to the checkbox; nothing here resets it, so
		/// checking then unchecking still leaves it true.
		/// </summary>
		private bool mDirty;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportWizardIntro()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These assignments must follow InitializeComponent, which creates the labels and
			// checkbox.
			lblExplanation.Text				= StringCache.Instance["TXT_REPORT_WIZARD_INTRO_BLURB"];
			lblExplanation.Font				= StaticHelpers.DialogueWizardIntroFont;
			lblBlurb.Text					= StringCache.Instance["TXT_REPORT_WIZARD_INTRO"];
			// Replaces the fixed checkbox text set in InitializeComponent with the localized
			// string.
			cbxHideIntroPage.Text			= StringCache.Instance["TXT_HIDE_REPORT_WIZARD_INTRO"];
		}

		public bool HideInFuture
		{
			get{return cbxHideIntroPage.Checked;}
		}
		
		public bool Dirty
		{
			get{return mDirty;}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblExplanation = new System.Windows.Forms.Label();
			this.cbxHideIntroPage = new System.Windows.Forms.CheckBox();
			this.pnlContents.SuspendLayout();
			this.pnlControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContents
			// 
			this.pnlContents.Name = "pnlContents";
			// 
			// lblBlurb
			// 
			this.lblBlurb.Name = "lblBlurb";
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.cbxHideIntroPage);
			this.pnlControls.Controls.Add(this.lblExplanation);
			this.pnlControls.Name = "pnlControls";
			// 
			// lblExplanation
			// 
			this.lblExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblExplanation.Location = new System.Drawing.Point(8, 0);
			this.lblExplanation.Name = "lblExplanation";
			this.lblExplanation.Size = new System.Drawing.Size(544, 458);
			this.lblExplanation.TabIndex = 1;
			// 
			// cbxHideIntroPage
			// 
			this.cbxHideIntroPage.Location = new System.Drawing.Point(8, 470);
			this.cbxHideIntroPage.Name = "cbxHideIntroPage";
			this.cbxHideIntroPage.Size = new System.Drawing.Size(194, 24);
			this.cbxHideIntroPage.TabIndex = 2;
			this.cbxHideIntroPage.Text = "Hide this page in the future";
			this.cbxHideIntroPage.CheckedChanged += new System.EventHandler(this.cbxHideIntroPage_CheckedChanged);
			// 
			// ReportWizardIntro
			// 
			this.Name = "ReportWizardIntro";
			this.pnlContents.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Wired to CheckedChanged in InitializeComponent.
		/// </summary>
		private void cbxHideIntroPage_CheckedChanged(object sender, System.EventArgs e) {
			mDirty					= true;
		}
	}
}
