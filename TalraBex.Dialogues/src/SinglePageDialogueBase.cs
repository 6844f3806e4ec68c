using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// Base for dialogues that show one page: a white contents panel holding a blurb and the panel
	/// the dialogue's own controls go on, a footnote below it, and the OK and Cancel buttons of
	/// DialogueBase.
	/// </summary>
	public class SinglePageDialogueBase : DialogueBase
	{
		#region Class Members
		protected System.Windows.Forms.Panel pnlContents;
		protected System.Windows.Forms.Label lblBlurb;
		protected System.Windows.Forms.Panel pnlControls;
		protected System.Windows.Forms.Label lblFootnoteCaption;
		protected System.Windows.Forms.Label lblFootnote;

		private System.ComponentModel.Container components = null;
		#endregion

		#region Other names of the controls panel
		// The dialogues built on this base call the controls panel by these names too.
		protected System.Windows.Forms.Panel mAreaPageControl { get { return pnlControls; } }
		protected System.Windows.Forms.Panel ControlsPanel { get { return pnlControls; } }
		protected System.Windows.Forms.Panel m_Panel { get { return pnlControls; } }
		protected System.Windows.Forms.Panel pnlBody { get { return pnlControls; } }
		protected System.Windows.Forms.Panel pnlMain { get { return pnlControls; } }
		protected System.Windows.Forms.Panel pnlTracker { get { return pnlControls; } }
		#endregion

		#region Constructor & Destructor

		public SinglePageDialogueBase()
		{
			Trace.Write(eTraceLevel.FUNCTION, "SinglePageDialogueBase.SinglePageDialogueBase()-->");

			InitializeComponent();

			Trace.Write(eTraceLevel.FUNCTION, "SinglePageDialogueBase.SinglePageDialogueBase()<--");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlContents = new System.Windows.Forms.Panel();
			this.lblBlurb = new System.Windows.Forms.Label();
			this.pnlControls = new System.Windows.Forms.Panel();
			this.lblFootnoteCaption = new System.Windows.Forms.Label();
			this.lblFootnote = new System.Windows.Forms.Label();
			this.pnlContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContents
			// 
			this.pnlContents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlContents.BackColor = System.Drawing.Color.White;
			this.pnlContents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlContents.Controls.Add(this.lblBlurb);
			this.pnlContents.Controls.Add(this.pnlControls);
			this.pnlContents.Location = new System.Drawing.Point(8, 8);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(398, 320);
			this.pnlContents.TabIndex = 2;
			// 
			// lblBlurb
			// 
			this.lblBlurb.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBlurb.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
			this.lblBlurb.Location = new System.Drawing.Point(6, 0);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(386, 24);
			this.lblBlurb.TabIndex = 0;
			// 
			// pnlControls
			// 
			this.pnlControls.BackColor = System.Drawing.Color.White;
			this.pnlControls.Location = new System.Drawing.Point(0, 24);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(398, 296);
			this.pnlControls.TabIndex = 1;
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 384);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			this.lblFootnoteCaption.Size = new System.Drawing.Size(414, 3);
			this.lblFootnoteCaption.TabIndex = 3;
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(14, 396);
			this.lblFootnote.Name = "lblFootnote";
			this.lblFootnote.Size = new System.Drawing.Size(372, 16);
			this.lblFootnote.TabIndex = 4;
			// 
			// SinglePageDialogueBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(414, 372);
			this.Controls.Add(this.pnlContents);
			this.Controls.Add(this.lblFootnoteCaption);
			this.Controls.Add(this.lblFootnote);
			this.Name = "SinglePageDialogueBase";
			this.Text = "SinglePageDialogueBase";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.pnlContents.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
