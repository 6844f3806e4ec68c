using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalraBex.ControlLib
{
	partial class ProjectStatusReportHeader
	{
		private System.Windows.Forms.Label lblLastReportDateLabel;
		private System.Windows.Forms.Label lblLastReportDate;
		private System.Windows.Forms.Label lblExpectedReportDateLabel;
		private System.Windows.Forms.Label lblExpectedReportDate;
		private System.Windows.Forms.Label lblStatusReportLabel;
		private System.Windows.Forms.Label lblTeamLeaderLabel;
		private System.Windows.Forms.Label lblSponsors;
		private System.Windows.Forms.Label lblSponsorLabel;
		private System.Windows.Forms.Label lblTeamLeader;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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
			this.lblLastReportDateLabel = new System.Windows.Forms.Label();
			this.lblLastReportDate = new System.Windows.Forms.Label();
			this.lblExpectedReportDateLabel = new System.Windows.Forms.Label();
			this.lblExpectedReportDate = new System.Windows.Forms.Label();
			this.lblStatusReportLabel = new System.Windows.Forms.Label();
			this.lblTeamLeaderLabel = new System.Windows.Forms.Label();
			this.lblSponsors = new System.Windows.Forms.Label();
			this.lblSponsorLabel = new System.Windows.Forms.Label();
			this.lblTeamLeader = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblLastReportDateLabel
			// 
			this.lblLastReportDateLabel.Location = new System.Drawing.Point(0, 16);
			this.lblLastReportDateLabel.Name = "lblLastReportDateLabel";
			this.lblLastReportDateLabel.Size = new System.Drawing.Size(112, 16);
			this.lblLastReportDateLabel.TabIndex = 2;
			this.lblLastReportDateLabel.Text = "label3";
			this.lblLastReportDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLastReportDateLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			// 
			// lblLastReportDate
			// 
			this.lblLastReportDate.Location = new System.Drawing.Point(112, 16);
			this.lblLastReportDate.Name = "lblLastReportDate";
			this.lblLastReportDate.Size = new System.Drawing.Size(96, 16);
			this.lblLastReportDate.TabIndex = 3;
			this.lblLastReportDate.Text = "label4";
			this.lblLastReportDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLastReportDate.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			this.lblLastReportDate.DoubleClick += new System.EventHandler(this.lblSummary_DoubleClick);
			// 
			// lblExpectedReportDateLabel
			// 
			this.lblExpectedReportDateLabel.Location = new System.Drawing.Point(0, 32);
			this.lblExpectedReportDateLabel.Name = "lblExpectedReportDateLabel";
			this.lblExpectedReportDateLabel.Size = new System.Drawing.Size(112, 16);
			this.lblExpectedReportDateLabel.TabIndex = 4;
			this.lblExpectedReportDateLabel.Text = "label5";
			this.lblExpectedReportDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblExpectedReportDateLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			// 
			// lblExpectedReportDate
			// 
			this.lblExpectedReportDate.Location = new System.Drawing.Point(112, 32);
			this.lblExpectedReportDate.Name = "lblExpectedReportDate";
			this.lblExpectedReportDate.Size = new System.Drawing.Size(96, 16);
			this.lblExpectedReportDate.TabIndex = 5;
			this.lblExpectedReportDate.Text = "label6";
			this.lblExpectedReportDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblExpectedReportDate.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			this.lblExpectedReportDate.DoubleClick += new System.EventHandler(this.lblSummary_DoubleClick);
			// 
			// lblStatusReportLabel
			// 
			this.lblStatusReportLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblStatusReportLabel.Location = new System.Drawing.Point(0, 0);
			this.lblStatusReportLabel.Name = "lblStatusReportLabel";
			this.lblStatusReportLabel.Size = new System.Drawing.Size(640, 16);
			this.lblStatusReportLabel.TabIndex = 6;
			this.lblStatusReportLabel.Text = "qqEDC";
			this.lblStatusReportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblStatusReportLabel.DoubleClick += new System.EventHandler(this.lblSummary_DoubleClick);
			// 
			// lblTeamLeaderLabel
			// 
			this.lblTeamLeaderLabel.Location = new System.Drawing.Point(208, 32);
			this.lblTeamLeaderLabel.Name = "lblTeamLeaderLabel";
			this.lblTeamLeaderLabel.Size = new System.Drawing.Size(112, 16);
			this.lblTeamLeaderLabel.TabIndex = 9;
			this.lblTeamLeaderLabel.Text = "label5";
			this.lblTeamLeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTeamLeaderLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			// 
			// lblSponsors
			// 
			this.lblSponsors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSponsors.Location = new System.Drawing.Point(320, 16);
			this.lblSponsors.Name = "lblSponsors";
			this.lblSponsors.Size = new System.Drawing.Size(320, 16);
			this.lblSponsors.TabIndex = 8;
			this.lblSponsors.Text = "label4";
			this.lblSponsors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSponsors.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			this.lblSponsors.DoubleClick += new System.EventHandler(this.lblSummary_DoubleClick);
			// 
			// lblSponsorLabel
			// 
			this.lblSponsorLabel.Location = new System.Drawing.Point(208, 16);
			this.lblSponsorLabel.Name = "lblSponsorLabel";
			this.lblSponsorLabel.Size = new System.Drawing.Size(112, 16);
			this.lblSponsorLabel.TabIndex = 7;
			this.lblSponsorLabel.Text = "label3";
			this.lblSponsorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSponsorLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			// 
			// lblTeamLeader
			// 
			this.lblTeamLeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTeamLeader.Location = new System.Drawing.Point(320, 32);
			this.lblTeamLeader.Name = "lblTeamLeader";
			this.lblTeamLeader.Size = new System.Drawing.Size(320, 16);
			this.lblTeamLeader.TabIndex = 10;
			this.lblTeamLeader.Text = "label6";
			this.lblTeamLeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTeamLeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblLastReportDateLabel_Paint);
			this.lblTeamLeader.DoubleClick += new System.EventHandler(this.lblSummary_DoubleClick);
			// 
			// ProjectStatusReportHeader
			// 
			this.Controls.Add(this.lblTeamLeader);
			this.Controls.Add(this.lblTeamLeaderLabel);
			this.Controls.Add(this.lblSponsors);
			this.Controls.Add(this.lblSponsorLabel);
			this.Controls.Add(this.lblStatusReportLabel);
			this.Controls.Add(this.lblExpectedReportDate);
			this.Controls.Add(this.lblExpectedReportDateLabel);
			this.Controls.Add(this.lblLastReportDate);
			this.Controls.Add(this.lblLastReportDateLabel);
			this.Name = "ProjectStatusReportHeader";
			this.Size = new System.Drawing.Size(640, 48);
			this.SizeChanged += new System.EventHandler(this.ProjectStatusReportHeader_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
