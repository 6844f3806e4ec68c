/*
 * Shows a modal choice between fitting a newly added timeline row or activity group onto the
 * current page and splitting it onto a new page. Fit returns DialogResult.Yes, split returns No,
 * and the Cancel button returns Cancel. The constructor fills every caption from StringCache keys
 * picked by the prompt reason. When the "always do this" box is ticked, the click handlers save
 * the choice in Config, and ShowDialog then returns that saved Yes or No without showing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Language;

namespace TalraBex.ControlLib.Timeline {
	public class FitRowOnPagePrompt : System.Windows.Forms.Form	{
		public enum ePromptReason {
			AddedActivityGroup,
			AddedTimelineRow
		};

		private System.Windows.Forms.Panel panel1;
		private CommandLink.CommandLink cmdFitToPage;
		private CommandLink.CommandLink cmdSplitToNewPage;
		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Label lblSubCaption;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.CheckBox chkAlwaysDoThis;
		private System.Windows.Forms.Label lblFootnote;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The reason only selects which StringCache keys fill the captions; the fonts, colours,
		/// link style and footnote set after the switch apply to both reasons.
		/// </summary>
		public FitRowOnPagePrompt( ePromptReason xiPromptReason ) {
		
			InitializeComponent();

			switch ( xiPromptReason ) {
				case ePromptReason.AddedActivityGroup:

					cmdFitToPage.Text = StringCache.Instance["TimelineAGFitToPageFitToPageButtonMain"];
					cmdFitToPage.Description  = StringCache.Instance["TimelineAGFitToPageFitToPageButtonExtra"];

					cmdSplitToNewPage.Text = StringCache.Instance["TimelineAGFitToPageSplitButtonMain"];
					cmdSplitToNewPage.Description  = StringCache.Instance["TimelineAGFitToPageSplitButtonExtra"];

					lblCaption.Text = StringCache.Instance["TimelineAGFitToPageCaption"];
					lblSubCaption.Text = StringCache.Instance["TimelineAGFitToPageSubCaption"];
					this.Text = StringCache.Instance["TimelineAGFitToPageTitle"];
					chkAlwaysDoThis.Text = StringCache.Instance["TimelineAGFitToPageAlwaysDoThis"];

					break;
				case ePromptReason.AddedTimelineRow:

					cmdFitToPage.Text = StringCache.Instance["TimelineTLFitToPageFitToPageButtonMain"];
					cmdFitToPage.Description  = StringCache.Instance["TimelineTLFitToPageFitToPageButtonExtra"];

					cmdSplitToNewPage.Text = StringCache.Instance["TimelineTLFitToPageSplitButtonMain"];
					cmdSplitToNewPage.Description  = StringCache.Instance["TimelineTLFitToPageSplitButtonExtra"];

					// The panel is anchored top and bottom, so shrinking it by the hidden
					// sub-caption's height (30 pixels as designed) pulls its bottom-anchored links
					// and footnote up and leaves no blank gap.
					panel1.Height -= lblSubCaption.Height;
					lblSubCaption.Visible = false;

					lblCaption.Text = StringCache.Instance["TimelineTLFitToPageCaption"];
					this.Text = StringCache.Instance["TimelineTLFitToPageTitle"];

					chkAlwaysDoThis.Text = StringCache.Instance["TimelineTLFitToPageAlwaysDoThis"];

					break;
			}

			this.cmdCancel.Text = StringCache.Instance["DialogueCancelTag"];

			cmdFitToPage.Style = CommandLink.CommandLink.DisplayStyle.SampleImageRightText;
			cmdSplitToNewPage.Style = CommandLink.CommandLink.DisplayStyle.SampleImageRightText;

			lblFootnote.Text = StringCache.Instance["TimelineFitToPageFootnote"];

			lblCaption.Font = StaticHelpers.DialogueTitleFont;
			lblSubCaption.Font = new Font(StaticHelpers.DialogueFontName,StaticHelpers.DialogueFontSize);

			lblCaption.ForeColor = StaticHelpers.CommandBoxCaptionFontColor;
			lblSubCaption.ForeColor = StaticHelpers.CommandBoxCaptionFontColor;
		}

		/// <summary>
		/// With no reason given, the dialog uses the activity-group wording.
		/// </summary>
		public FitRowOnPagePrompt() : this(ePromptReason.AddedActivityGroup) {
		}

		public new DialogResult ShowDialog() {
			// int.MinValue is the "nothing saved" sentinel, so no stored choice always leads to
			// showing the dialog.
			int iyValue = Config.Instance.ReadInt("FitRowOnPage","MessageBoxSettings",int.MinValue);
			if (iyValue != int.MinValue) {
				try {
					DialogResult dr = (DialogResult)iyValue;
					// Only Yes or No, the two values the click handlers write, skip the dialog.
					// Any other stored number, such as Cancel, falls through to a normal display.
					if (dr == DialogResult.Yes || dr == DialogResult.No) {
						// Setting the property as well as returning it lets a caller that reads
						// DialogResult afterwards see the saved answer too.
						this.DialogResult = dr;
						return this.DialogResult;
					}
				} catch (Exception) {
				}
			}
			
			return base.ShowDialog();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.cmdFitToPage = new CommandLink.CommandLink();
			this.cmdSplitToNewPage = new CommandLink.CommandLink();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblFootnote = new System.Windows.Forms.Label();
			this.lblSubCaption = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.chkAlwaysDoThis = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdFitToPage
			// 
			this.cmdFitToPage.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cmdFitToPage.BackColor = System.Drawing.Color.White;
			this.cmdFitToPage.Description = "ergergergerg";
			this.cmdFitToPage.Location = new System.Drawing.Point(28, 100);
			this.cmdFitToPage.Name = "cmdFitToPage";
			this.cmdFitToPage.Size = new System.Drawing.Size(472, 84);
			this.cmdFitToPage.Style = CommandLink.CommandLink.DisplayStyle.CommandButton;
			this.cmdFitToPage.TabIndex = 0;
			this.cmdFitToPage.TabStop = true;
			this.cmdFitToPage.Text = "commandLink1";
			this.cmdFitToPage.Click += new System.EventHandler(this.cmdFitToPage_Click);
			// 
			// cmdSplitToNewPage
			// 
			this.cmdSplitToNewPage.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cmdSplitToNewPage.BackColor = System.Drawing.Color.White;
			this.cmdSplitToNewPage.Description = "egergerg";
			this.cmdSplitToNewPage.Location = new System.Drawing.Point(28, 188);
			this.cmdSplitToNewPage.Name = "cmdSplitToNewPage";
			this.cmdSplitToNewPage.Size = new System.Drawing.Size(472, 88);
			this.cmdSplitToNewPage.Style = CommandLink.CommandLink.DisplayStyle.CommandButton;
			this.cmdSplitToNewPage.TabIndex = 1;
			this.cmdSplitToNewPage.TabStop = true;
			this.cmdSplitToNewPage.Text = "commandLink2";
			this.cmdSplitToNewPage.Click += new System.EventHandler(this.cmdSplitToNewPage_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.lblFootnote);
			this.panel1.Controls.Add(this.lblSubCaption);
			this.panel1.Controls.Add(this.lblCaption);
			this.panel1.Controls.Add(this.cmdSplitToNewPage);
			this.panel1.Controls.Add(this.cmdFitToPage);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(550, 328);
			this.panel1.TabIndex = 2;
			// 
			// lblFootnote
			// 
			this.lblFootnote.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblFootnote.Location = new System.Drawing.Point(13, 290);
			this.lblFootnote.Name = "lblFootnote";
			this.lblFootnote.Size = new System.Drawing.Size(524, 30);
			this.lblFootnote.TabIndex = 4;
			this.lblFootnote.Text = "label2";
			// 
			// lblSubCaption
			// 
			this.lblSubCaption.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblSubCaption.Location = new System.Drawing.Point(12, 64);
			this.lblSubCaption.Name = "lblSubCaption";
			this.lblSubCaption.Size = new System.Drawing.Size(524, 30);
			this.lblSubCaption.TabIndex = 3;
			this.lblSubCaption.Text = "label2";
			// 
			// lblCaption
			// 
			this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblCaption.Location = new System.Drawing.Point(12, 14);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(524, 42);
			this.lblCaption.TabIndex = 2;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(452, 336);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(92, 24);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "button1";
			// 
			// chkAlwaysDoThis
			// 
			this.chkAlwaysDoThis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.chkAlwaysDoThis.Location = new System.Drawing.Point(30, 336);
			this.chkAlwaysDoThis.Name = "chkAlwaysDoThis";
			this.chkAlwaysDoThis.Size = new System.Drawing.Size(412, 24);
			this.chkAlwaysDoThis.TabIndex = 4;
			// 
			// FitRowOnPagePrompt
			// 
			this.AcceptButton = this.cmdFitToPage;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(548, 366);
			this.Controls.Add(this.chkAlwaysDoThis);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FitRowOnPagePrompt";
			this.Text = "FitRowOnPagePrompt";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdFitToPage_Click(object sender, System.EventArgs e) {

			this.DialogResult = DialogResult.Yes;
			if (this.chkAlwaysDoThis.Checked) {
				// Saving the result here makes later ShowDialog calls return Yes at once. The
				// choice can only be undone by changing the "FitRowOnPage" config entry.
				Config.Instance.WriteInt("FitRowOnPage","MessageBoxSettings",(int)DialogResult.Yes);
			}
			this.Close();
		}

		private void cmdSplitToNewPage_Click(object sender, System.EventArgs e) {

			this.DialogResult = DialogResult.No;
			if (this.chkAlwaysDoThis.Checked) {
				// Saves No so that later prompts choose the split without asking.
				Config.Instance.WriteInt("FitRowOnPage","MessageBoxSettings",(int)DialogResult.No);
			}
			this.Close();
		}

	}
}
