/*
 * Lays out a wizard page: a white bordered panel holds a text label above a panel of controls.
 * Whenever the label text changes, the handler measures the wrapped text at the label's width and
 * resizes the label by the difference. It moves the controls panel by the same amount and shrinks
 * or grows it so its bottom edge stays put. Subclasses reach both panels and the label through
 * protected fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues
{
	public class WizardBaseContainer : UserControl
	{
		#region Variables

		protected System.Windows.Forms.Panel pnlContents;
		protected System.Windows.Forms.Label lblBlurb;
		protected System.Windows.Forms.Panel pnlControls;

		/// <summary> Required designer variable. </summary>
		private Container components;


		#endregion Variables


		#region Construction

		public WizardBaseContainer()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion Construction


		#region Event Handlers

		private void lblBlurb_TextChanged(object xiSender, System.EventArgs xiE)
		{
			Trace.Write(eTraceLevel.eVolumetric, "CWizardBaseContainer::lblBlurb_TextChanged start");

			// Sadly, neither the label nor the textbox controls have an autosize
			// property that is capable of dealing with varying length text, so we
			// have to do it manually...

			using(Graphics g = lblBlurb.CreateGraphics())
			{
				int	requiredHeight = (int)g.MeasureString(lblBlurb.Text, lblBlurb.Font, lblBlurb.Width).Height;
				// With the designer sizes, text needing 40 pixels gives delta 38: the label grows
				// from 2 to 40, and the controls panel moves from 18 to 56 with height 510 to 472.
				int delta = requiredHeight - lblBlurb.Height;

				pnlControls.Height -= delta;
				pnlControls.Top += delta;

				lblBlurb.Height += delta;
			}

			Trace.Write(eTraceLevel.eVolumetric, "CWizardBaseContainer::lblBlurb_TextChanged end");
		}

		#endregion Event Handlers


		#region Code updated by the designer

		private void InitializeComponent()
		{
			this.pnlContents = new System.Windows.Forms.Panel();
			this.lblBlurb = new System.Windows.Forms.Label();
			this.pnlControls = new System.Windows.Forms.Panel();
			this.pnlContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContents
			// 
			this.pnlContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlContents.BackColor = System.Drawing.Color.White;
			this.pnlContents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlContents.Controls.Add(this.lblBlurb);
			this.pnlContents.Controls.Add(this.pnlControls);
			this.pnlContents.Location = new System.Drawing.Point(0, 0);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(560, 528);
			this.pnlContents.TabIndex = 11;
			// 
			// lblBlurb
			// 
			this.lblBlurb.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblBlurb.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBlurb.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
			this.lblBlurb.Location = new System.Drawing.Point(8, 8);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(544, 2);
			this.lblBlurb.TabIndex = 7;
			this.lblBlurb.TextChanged += new System.EventHandler(this.lblBlurb_TextChanged);
			// 
			// pnlControls
			// 
			this.pnlControls.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlControls.BackColor = System.Drawing.Color.White;
			this.pnlControls.Location = new System.Drawing.Point(8, 18);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(544, 510);
			this.pnlControls.TabIndex = 16;
			// 
			// WizardBaseContainer
			// 
			this.Controls.Add(this.pnlContents);
			this.Name = "WizardBaseContainer";
			this.Size = new System.Drawing.Size(560, 528);
			this.pnlContents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Code updated by the designer
	}
}
