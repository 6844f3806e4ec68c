/*
 * Fills a small grid of caption and value labels with the details of whichever read-only item is
 * passed in. Captions are localized once in the constructor. DataItemChanged then rewrites the
 * four value labels on each call, choosing the source fields by the item's runtime type and
 * blanking them for anything else.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.Language;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Shows the details of an event or report milestone.
	/// </summary>
	public class EventDetailControl : System.Windows.Forms.UserControl, IListDetailControl
	{
		/// <summary>
		/// Each label ending in Text is a caption in the left column at x 0; its partner without
		/// that suffix holds the value at x 88 on the same row.
		/// </summary>
		private System.Windows.Forms.Label lblNameText;
		private System.Windows.Forms.Label lblDueText;
		private System.Windows.Forms.Label lblResponsibleText;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDue;
		private System.Windows.Forms.Label lblResponsible;
		private System.Windows.Forms.Label lblActivityGroupText;
		private System.Windows.Forms.Label lblActivityGroup;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EventDetailControl()
		{
			Trace.Write( eTraceLevel.ENTRY_EXIT, "EventDetailControl::.ctor()" );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Overwrites the English defaults set by InitializeComponent, so this must run after
			// that call.
			lblDueText.Text			   = StringCache.Instance["strClosingDate"];
			lblNameText.Text  		   = StringCache.Instance["strMilestone"];
			lblResponsibleText.Text    = StringCache.Instance["strResponsible"];
			lblActivityGroupText.Text  = StringCache.Instance["strActivityGroup"];

			Trace.Write( eTraceLevel.ENTRY_EXIT, "EventDetailControl::.ctor()" );
		}

		/// <summary>
		/// IListDetailControl Interface
		/// </summary>
		public void DataItemChanged( IProjectDataObjectBaseRO xiNewValue ) 
		{ 
			Trace.Write( eTraceLevel.ENTRY_EXIT, "EventDetailControl::DataItemChanged()" );

			// Both casts are tried up front; because the event branch is tested first, an object
			// that implements both interfaces is shown as an event.
			IEventRO lEvent = xiNewValue as IEventRO;
			IReportMilestoneRO lMilestone = xiNewValue as IReportMilestoneRO;

			if (lEvent != null )
			{
				lblName.Text = StaticHelpers.TruncateTextForLabel(lEvent.DescriptionText, lblName);
				lblDue.Text = DateFormat.GetFormattedDate(lEvent.DueDate, DateFormat.GetSystemDateFormat());
				
				// A missing contact or activity group blanks its label, so no text from the
				// previous item stays visible.
				if (lEvent.ResponsibleContact != null)
				{
					lblResponsible.Text = lEvent.ResponsibleContact.Name;
				}
				else
				{
					lblResponsible.Text = "";
				}
				if(lEvent.SubActivityGroup != null && lEvent.SubActivityGroup.ActivityGroup != null)
				{
					lblActivityGroup.Text = lEvent.SubActivityGroup.ActivityGroup.Title;
				}
				else
				{
					lblActivityGroup.Text = "";
				}
				
			}
			else if (lMilestone != null)
			{
				lblName.Text = StaticHelpers.TruncateTextForLabel(lMilestone.Description, lblName);
				lblDue.Text = DateFormat.GetFormattedDate(lMilestone.DueDate, DateFormat.GetSystemDateFormat());
				// Milestone fields are already strings, so they are assigned directly with no null
				// checks or truncation.
				lblResponsible.Text = lMilestone.ResponsibleContact;
				lblActivityGroup.Text = lMilestone.ActivityGroup;
			}
			else
			{
				// Null or any other type clears every value label, while the captions keep their
				// localized text.
				lblName.Text = "";
				lblDue.Text = "";
				lblResponsible.Text = "";
				lblActivityGroup.Text = "";
			}

			Trace.Write( eTraceLevel.ENTRY_EXIT, "EventDetailControl::DataItemChanged()" );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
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
			this.lblNameText = new System.Windows.Forms.Label();
			this.lblDueText = new System.Windows.Forms.Label();
			this.lblResponsibleText = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblDue = new System.Windows.Forms.Label();
			this.lblResponsible = new System.Windows.Forms.Label();
			this.lblActivityGroupText = new System.Windows.Forms.Label();
			this.lblActivityGroup = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblNameText
			// 
			this.lblNameText.Location = new System.Drawing.Point(0, 0);
			this.lblNameText.Name = "lblNameText";
			this.lblNameText.Size = new System.Drawing.Size(48, 16);
			this.lblNameText.TabIndex = 0;
			this.lblNameText.Text = "Milestone";
			// 
			// lblDueText
			// 
			this.lblDueText.Location = new System.Drawing.Point(0, 16);
			this.lblDueText.Name = "lblDueText";
			this.lblDueText.Size = new System.Drawing.Size(48, 24);
			this.lblDueText.TabIndex = 1;
			this.lblDueText.Text = "Closing Date";
			// 
			// lblResponsibleText
			// 
			this.lblResponsibleText.Location = new System.Drawing.Point(0, 32);
			this.lblResponsibleText.Name = "lblResponsibleText";
			this.lblResponsibleText.Size = new System.Drawing.Size(48, 16);
			this.lblResponsibleText.TabIndex = 2;
			this.lblResponsibleText.Text = "Responsible";
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(88, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(184, 16);
			this.lblName.TabIndex = 3;
			// 
			// lblDue
			// 
			this.lblDue.Location = new System.Drawing.Point(88, 16);
			this.lblDue.Name = "lblDue";
			this.lblDue.Size = new System.Drawing.Size(184, 16);
			this.lblDue.TabIndex = 4;
			// 
			// lblResponsible
			// 
			this.lblResponsible.Location = new System.Drawing.Point(88, 32);
			this.lblResponsible.Name = "lblResponsible";
			this.lblResponsible.Size = new System.Drawing.Size(184, 16);
			this.lblResponsible.TabIndex = 5;
			// 
			// lblActivityGroupText
			// 
			this.lblActivityGroupText.Location = new System.Drawing.Point(0, 48);
			this.lblActivityGroupText.Name = "lblActivityGroupText";
			this.lblActivityGroupText.Size = new System.Drawing.Size(80, 16);
			this.lblActivityGroupText.TabIndex = 6;
			this.lblActivityGroupText.Text = "Activity Group";
			// 
			// lblActivityGroup
			// 
			this.lblActivityGroup.Location = new System.Drawing.Point(88, 48);
			this.lblActivityGroup.Name = "lblActivityGroup";
			this.lblActivityGroup.Size = new System.Drawing.Size(184, 16);
			this.lblActivityGroup.TabIndex = 7;
			// 
			// EventDetailControl
			// 
			this.Controls.Add(this.lblActivityGroup);
			this.Controls.Add(this.lblActivityGroupText);
			this.Controls.Add(this.lblResponsible);
			this.Controls.Add(this.lblDue);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblResponsibleText);
			this.Controls.Add(this.lblDueText);
			this.Controls.Add(this.lblNameText);
			this.Name = "EventDetailControl";
			this.Size = new System.Drawing.Size(272, 64);
			this.ResumeLayout(false);

		}
	}
}
