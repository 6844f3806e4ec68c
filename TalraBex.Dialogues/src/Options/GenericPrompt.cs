using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Language;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// A two-choice prompt: a line saying what happened and two command links, the first closing
	/// the prompt with OK (choose another file, or confirm), the second with Cancel. The texts come
	/// from the string cache for the reason given.
	/// </summary>
	public class GenericPrompt : System.Windows.Forms.Form
	{
		public enum ePromptReason
		{
			FileTooLarge,
			FileInaccessible,
			ConfirmDelete
		}

		private Label lblCaption;
		private CommandLink.CommandLink clkAccept;
		private CommandLink.CommandLink clkCancel;

		public GenericPrompt(ePromptReason xiReason)
		{
			InitializeComponent();

			switch (xiReason)
			{
				case ePromptReason.FileTooLarge:
					SetTexts(Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_FORMTITLE_TAG, Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_OVERALLCAPTION_TAG,
						Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_CHOOSEALTCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_CHOOSEALTBODY_TAG,
						Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_CANCELCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_FILETOOLARGE_CANCELBODY_TAG);
					break;
				case ePromptReason.FileInaccessible:
					SetTexts(Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_FORMTITLE_TAG, Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_OVERALLCAPTION_TAG,
						Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CHOOSEALTCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CHOOSEALTBODY_TAG,
						Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CANCELCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CANCELBODY_TAG);
					break;
				case ePromptReason.ConfirmDelete:
					SetTexts(Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_FORMTITLE_TAG, Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_OVERALLCAPTION_TAG,
						Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CONFIRMCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CONFIRMBODY_TAG,
						Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CANCELCAPTION_TAG, Tags.DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CANCELBODY_TAG);
					break;
			}
		}

		private void SetTexts(string xiTitle, string xiCaption, string xiAcceptCaption, string xiAcceptBody,
			string xiCancelCaption, string xiCancelBody)
		{
			this.Text = StringCache.Instance[xiTitle];
			lblCaption.Text = StringCache.Instance[xiCaption];
			clkAccept.Text = StringCache.Instance[xiAcceptCaption];
			clkAccept.Description = StringCache.Instance[xiAcceptBody];
			clkCancel.Text = StringCache.Instance[xiCancelCaption];
			clkCancel.Description = StringCache.Instance[xiCancelBody];
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.clkAccept = new CommandLink.CommandLink();
			this.clkCancel = new CommandLink.CommandLink();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(12, 12);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(376, 40);
			this.lblCaption.TabIndex = 0;
			// 
			// clkAccept
			// 
			this.clkAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.clkAccept.Location = new System.Drawing.Point(12, 60);
			this.clkAccept.Name = "clkAccept";
			this.clkAccept.Size = new System.Drawing.Size(376, 56);
			this.clkAccept.TabIndex = 1;
			// 
			// clkCancel
			// 
			this.clkCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.clkCancel.Location = new System.Drawing.Point(12, 124);
			this.clkCancel.Name = "clkCancel";
			this.clkCancel.Size = new System.Drawing.Size(376, 56);
			this.clkCancel.TabIndex = 2;
			// 
			// GenericPrompt
			// 
			this.AcceptButton = this.clkAccept;
			this.CancelButton = this.clkCancel;
			this.ClientSize = new System.Drawing.Size(400, 192);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.clkAccept);
			this.Controls.Add(this.clkCancel);
			this.Font = TalraBex.Common.StaticHelpers.DialogueFont;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GenericPrompt";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
