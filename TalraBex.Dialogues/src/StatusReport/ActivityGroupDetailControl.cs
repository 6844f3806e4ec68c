/*
 * Shows a read-only summary of an activity group: its name, start date, end date and responsible
 * contact, each beside a caption label under a heading. The constructor builds the labels and then
 * replaces their designer captions with localized strings. DataItemChanged fills the value labels
 * from either a live activity group or a report activity group, and clears them for any other
 * input. InitializeComponent must run before any label is touched.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

#endregion

namespace TalraBex.Dialogues.StatusReport
{
	#region Comments Header
	/// <summary>
	/// Description	:	Control to be used on a tab page for activity group details
	/// 				implements a generic interface for use with a label list control
	/// </summary>
	#endregion
	public class ActivityGroupDetailControl : System.Windows.Forms.UserControl, IListDetailControl
	{
		// Left column labels
		private System.Windows.Forms.Label lblStartText;
		private System.Windows.Forms.Label lblEndText;
		private System.Windows.Forms.Label lblResponsibleText;
		private System.Windows.Forms.Label lblNameText;

		// Right columns labels
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.Label lblEnd;
		private System.Windows.Forms.Label lblResponsible;
		private System.Windows.Forms.Label lblHeading;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Comments Header
		/// <summary>
		/// Constructor
		/// </summary>
		/// <returns>void.</returns>
		#endregion
		public ActivityGroupDetailControl()
		{
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::ActivityGroupDetailControl()]");
			#endregion

			// Creates every label, so all the text assignments below must come after this call or
			// they would hit null fields.
			InitializeComponent();

			// These localized strings overwrite the designer captions such as "&Start:" and
			// "Details".
			lblHeading.Text = StringCache.Instance["str_detailsHeading"];
			lblEndText.Text = StringCache.Instance["str_arEnd"];
			lblNameText.Text = StringCache.Instance["str_arName"];
			lblResponsibleText.Text = StringCache.Instance["str_arResp"];
			lblStartText.Text = StringCache.Instance["str_arStart"];

			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::ActivityGroupDetailControl()]");
			#endregion
		}
		#region Comments Header
		/// <summary>
		/// Refresh control using new data
		/// </summary>
		/// <param name="xiNewValue">new data to show.</param>
		/// <returns>void.</returns>
		#endregion
		public void DataItemChanged(IProjectDataObjectBaseRO xiNewValue)
		{
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::DataItemChanged()]");
			#endregion

			// Both casts use as, so input matching neither type, including null, leaves both
			// locals null and falls through to clearing.
			IActivityGroupRO activityGroup = xiNewValue as IActivityGroupRO;
			IReportActivityGroupRO reportActivityGroup = xiNewValue as IReportActivityGroupRO;

			// The live activity group is tested first, so an object implementing both interfaces
			// is shown from this branch.
			if (activityGroup != null)
			{
				// The label itself is passed so the title can be truncated against that particular
				// label; the dates are not truncated.
				lblName.Text = StaticHelpers.TruncateTextForLabel(activityGroup.Title, lblName);
				lblStart.Text = DateFormat.GetFormattedDate(activityGroup.StartDate, DateFormat.GetSystemDateFormat());
				lblEnd.Text = DateFormat.GetFormattedDate(activityGroup.EndDate, DateFormat.GetSystemDateFormat());

                // A live group may have no responsible contact, so the label is blanked rather
                // than dereferencing null.
                if (activityGroup.ResponsibleContact != null)
                {
                    lblResponsible.Text = StaticHelpers.TruncateTextForLabel(activityGroup.ResponsibleContact.Name, lblResponsible);
                }
                else
                {
                    lblResponsible.Text = "";
                }
			}
			else
				if (reportActivityGroup != null)
				{
					lblName.Text = StaticHelpers.TruncateTextForLabel(reportActivityGroup.Title, lblName);
					lblStart.Text = DateFormat.GetFormattedDate(reportActivityGroup.StartDate, DateFormat.GetSystemDateFormat());
					lblEnd.Text = DateFormat.GetFormattedDate(reportActivityGroup.EndDate, DateFormat.GetSystemDateFormat());
					// The report snapshot already holds the contact as a string and assigns it
					// without truncation, unlike the live branch.
					lblResponsible.Text = reportActivityGroup.ResponsibleContact;
				}
				else
				{
					// Clearing every value label keeps details from a previous selection from
					// lingering.
					lblName.Text = "";
					lblStart.Text = "";
					lblEnd.Text = "";
					lblResponsible.Text = "";
				}

			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::DataItemChanged()]");
			#endregion
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the designer container is released here, and only on explicit disposal, not
				// finalization.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStartText = new System.Windows.Forms.Label();
			this.lblEndText = new System.Windows.Forms.Label();
			this.lblResponsibleText = new System.Windows.Forms.Label();
			this.lblNameText = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblStart = new System.Windows.Forms.Label();
			this.lblEnd = new System.Windows.Forms.Label();
			this.lblResponsible = new System.Windows.Forms.Label();
			this.lblHeading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblStartText
			// 
			this.lblStartText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblStartText.Location = new System.Drawing.Point(0, 48);
			this.lblStartText.Name = "lblStartText";
			this.lblStartText.Size = new System.Drawing.Size(48, 23);
			this.lblStartText.TabIndex = 0;
			this.lblStartText.Text = "&Start:";
			// 
			// lblEndText
			// 
			this.lblEndText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEndText.Location = new System.Drawing.Point(0, 72);
			this.lblEndText.Name = "lblEndText";
			this.lblEndText.Size = new System.Drawing.Size(48, 23);
			this.lblEndText.TabIndex = 1;
			this.lblEndText.Text = "&End:";
			// 
			// lblResponsibleText
			// 
			this.lblResponsibleText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblResponsibleText.Location = new System.Drawing.Point(0, 96);
			this.lblResponsibleText.Name = "lblResponsibleText";
			this.lblResponsibleText.Size = new System.Drawing.Size(48, 23);
			this.lblResponsibleText.TabIndex = 2;
			this.lblResponsibleText.Text = "&Resp.:";
			// 
			// lblNameText
			// 
			this.lblNameText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblNameText.Location = new System.Drawing.Point(0, 24);
			this.lblNameText.Name = "lblNameText";
			this.lblNameText.Size = new System.Drawing.Size(48, 23);
			this.lblNameText.TabIndex = 3;
			this.lblNameText.Text = "Name:";
			// 
			// lblName
			// 
			this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblName.Location = new System.Drawing.Point(48, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(96, 23);
			this.lblName.TabIndex = 4;
			// 
			// lblStart
			// 
			this.lblStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblStart.Location = new System.Drawing.Point(48, 48);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(96, 23);
			this.lblStart.TabIndex = 5;
			// 
			// lblEnd
			// 
			this.lblEnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEnd.Location = new System.Drawing.Point(48, 72);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(96, 23);
			this.lblEnd.TabIndex = 6;
			// 
			// lblResponsible
			// 
			this.lblResponsible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblResponsible.Location = new System.Drawing.Point(48, 96);
			this.lblResponsible.Name = "lblResponsible";
			this.lblResponsible.Size = new System.Drawing.Size(96, 23);
			this.lblResponsible.TabIndex = 7;
			// 
			// lblHeading
			// 
			this.lblHeading.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHeading.Location = new System.Drawing.Point(0, 0);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(144, 20);
			this.lblHeading.TabIndex = 8;
			this.lblHeading.Text = "Details";
			// 
			// ActivityGroupDetailControl
			// 
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.lblResponsible);
			this.Controls.Add(this.lblEnd);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblNameText);
			this.Controls.Add(this.lblResponsibleText);
			this.Controls.Add(this.lblEndText);
			this.Controls.Add(this.lblStartText);
			this.Name = "ActivityGroupDetailControl";
			this.Size = new System.Drawing.Size(144, 120);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
