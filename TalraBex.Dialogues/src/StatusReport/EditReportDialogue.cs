using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TalraBex.Dialogues.StatusReport
{
	using StatusReport = TalraBex.DataModel.Objects.StatusReport;
	/// <summary>
	/// Provides a dialogue to edit the properties on a status report.
	/// </summary>
	public class EditReportDialogue : DialogueBase
	{
		/// <summary>
		/// Specifies what mode of edit to perform.
		/// </summary>
		public enum eDisplayMode
		{
			/// <summary>
			/// Edit dates and contacts.
			/// </summary>
			Dates,
			/// <summary>
			/// Edit activity groups.
			/// </summary>
			ActivityGroups,
			/// <summary>
			/// Edit milestones.
			/// </summary>
			Milestones,
			ActivityGroup = ActivityGroups,
			MilestoneEvent = Milestones
		};

		#region Fields

		private System.ComponentModel.Container components = null;

		#endregion

		#region Private Fields
		private ReportActivityGroupPage mAGPage;
		private ReportMilestonePage mMilestonePage;
		private ReportDatesPage mDatesPage;
		private IStatusReportRO mStatusReport;
		#endregion

		#region Comments Header
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <returns>void.</returns>
		#endregion
		/// <summary>
		/// Creates a new report dialog.
		/// </summary>
		public EditReportDialogue()
		{
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::InitializeComponent()]");
			#endregion
			
			InitializeComponent();

			this.btnOK.Click += new EventHandler(btnOK_Click);

			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::InitializeComponent()]");
			#endregion
		}

		#region Comments Header
		/// <summary>
		/// Returns help text for the dialogue form.
		/// </summary>
		/// <returns>String.</returns>
		#endregion
		/// <summary>
		/// Returns help text for the dialogue form.
		/// </summary>
		/// <returns></returns>
		public override String GetHelpString()
		{
			string helpKey = "dlgXD_CustomReporting.htm";
			return helpKey;
		}

		#region Comments Header
		/// <summary>
		/// Initialises the report dialog.
		/// </summary>
		/// <param name="xiReport">Report to edit.</param>
		/// <param name="xiShowMilestones">Mode to display.</param>
		/// <returns>void.</returns>
		#endregion
		/// <summary>
		/// Initialises the report dialog.
		/// </summary>
		/// <param name="xiReport">Report to edit.</param>
		/// <param name="xiShowMilestones">Mode to edit. Use <see cref="eDisplayMode"/> constants.</param>
		public void Initialise(IStatusReportRO xiReport, eDisplayMode xiShowMilestones)
		{
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::Initialise()]");
			#endregion

			mStatusReport = xiReport;

			// child stays null for a mode not listed here, and Controls.Add then receives null.
			System.Windows.Forms.Control child = null;
			if (xiShowMilestones == eDisplayMode.ActivityGroups)
			{
				this.mAGPage = new ReportActivityGroupPage();
				this.mAGPage.Initialise(xiReport);
                this.mAGPage.SelectionText = StringCache.Instance["str_acSelectActivityGroups"];
                this.Text = StringCache.Instance["str_dlgEditReport_titleAG"];
				child = mAGPage;
			}
			else if (xiShowMilestones == eDisplayMode.Milestones)
			{
				this.mMilestonePage = new ReportMilestonePage();
				this.mMilestonePage.Initialise(xiReport);
                this.mMilestonePage.DueMilestoneSelectionText = StringCache.Instance[@"str_acSelectEvent_dueMilestones"];
                this.mMilestonePage.ForthcomingMilestoneSelectionText = StringCache.Instance[@"str_acSelectEvent_fcMilestones"];

                this.Text = StringCache.Instance["str_dlgEditReport_titleMS"];
				child = mMilestonePage;
			}
			else if (eDisplayMode.Dates == xiShowMilestones)
			{
				this.mDatesPage = new ReportDatesPage();
				this.mDatesPage.Initialise(xiReport.PreviousReportDate, xiReport.ReportDate, xiReport.ExpectedNextReportDate, 
					xiReport.TeamLeaders, xiReport.Sponsors);

				this.Text = StringCache.Instance["str_dlgEditReport_titleDates"];
				child = mDatesPage;
			}
			
			this.Controls.Add(child);
			// The page is centred horizontally in the client area, 10 pixels from the top; it must
			// be added before it is positioned.
			int xOffset = this.ClientSize.Width - child.Width;
			child.Location = new System.Drawing.Point(xOffset / 2, 10);

			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::Initialise()]");
			#endregion
		}

		#region Comments Header
		/// <summary>
		/// Perform validation and submit changes into the commands framework.
		/// </summary>
		/// <param name="sender">Ignored.</param>
		/// <param name="e">Ignored.</param>
		/// <returns>void.</returns>
		#endregion
		private void btnOK_Click(object sender, EventArgs e)
		{
			//All commands to be batched together
			ArrayList commands = new ArrayList();

			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::btnOK_Click()]");
			#endregion
			
			// Only one page exists per dialogue, so at most one of these branches applies.
			if (this.mAGPage != null && this.mAGPage.Dirty)
			{
				//Active groups just need to be created and set into the report.
				ArrayList oldSelection = this.mAGPage.InitialSelection();

				ArrayList oldSelection2 = new ArrayList(); // Converted to looking by primary id
				
				// Earlier choices may be live groups or report snapshots; both reduce to the live
				// group's id so that later selections can be compared.
				foreach(IProjectDataObjectBaseRO xiObject in oldSelection)
				{
					if (xiObject is IActivityGroupRO)
						oldSelection2.Add(((IActivityGroupRO)xiObject).Id);
					else
						if (xiObject is ReportActivityGroup)
							oldSelection2.Add(((IReportActivityGroupRO)xiObject).PrimaryId);
				}

				ArrayList newSelection = this.mAGPage.GetSelectedAGs();

				IReportActivityGroupRO[] existingAG = this.mStatusReport.ActivityGroups;
				ArrayList updatedAGs = new ArrayList();

				foreach (IProjectDataObjectBaseRO xiNewSel in newSelection)
				{					
					// int.MinValue stays when the object is neither type, and such an entry falls
					// through to the branch that adds it.
					int primaryId = int.MinValue;
					if (xiNewSel is IActivityGroupRO)
						primaryId = ((IActivityGroupRO)xiNewSel).Id;
					else
						if (xiNewSel is IReportActivityGroupRO)
						primaryId = ((IReportActivityGroupRO)xiNewSel).PrimaryId;

					// Groups picked both before and after the edit reuse their existing report
					// snapshot, keeping its stored dates and status instead of taking fresh ones.
					if (oldSelection2.Contains(primaryId))
					{
						//This object is in the status report as a report AG.
						foreach (IReportActivityGroupRO xiReportAG in existingAG)
						{
							if (xiReportAG.PrimaryId == primaryId)
							{
								updatedAGs.Add(xiReportAG);
								break;
							}
						}
					}
					else
					{
						//This object needs to be added... This object should be a real ActivityGroup
						IActivityGroupRO ag = (IActivityGroupRO) xiNewSel;
						// A newly picked group is copied into a fresh snapshot with a new Guid, so
						// later changes to the live group do not alter this report.
						ReportActivityGroup reportAG = new ReportActivityGroup(Guid.NewGuid());
						reportAG.BaselineEndDate = ag.BaselineEndDate;
						reportAG.BaselineStartDate = ag.BaselineStartDate;
						reportAG.Completion = ag.Completion;
						reportAG.EndDate = ag.EndDate;
						reportAG.PrimaryId = ag.Id;
						reportAG.ResponsibleContact = ag.ResponsibleContact != null ? ag.ResponsibleContact.Name : "";
						reportAG.StartDate = ag.StartDate;
						reportAG.Status = ag.Status;
						reportAG.Title = ag.Title;
						
						updatedAGs.Add(reportAG);
					}
				}

				//Update Status Report.
				IDictionary agDict = new ListDictionary();
				// The ArrayList holds both existing report groups and newly built
				// ReportActivityGroup objects, and ToArray with that element type requires every
				// entry to be one.
				IReportActivityGroupRO[] agArray = (IReportActivityGroupRO[])updatedAGs.ToArray(typeof(ReportActivityGroup));
				agDict.Add(typeof(StatusReport).GetProperty("ActivityGroups"), agArray);

				commands.Add(new UpdateCommand(this.mStatusReport, agDict));
			}
			else
			if (this.mMilestonePage != null && this.mMilestonePage.Dirty)
			{
				//Milestone selection has changed...
				ListDictionary propertyChanges = new ListDictionary();
				
				// DUE MILESTONES:
				ArrayList dueEventCollection = NewEventCollection(
					this.mMilestonePage.InitialDueMilestoneSelection(),
					this.mMilestonePage.GetDueMilestones(),
					this.mStatusReport.DueMilestones);

				// A due milestone that is no longer kept loses its shadow flag, so it is no longer
				// marked as a shadow milestone.
				foreach (IReportMilestoneRO xiMilestone in this.mStatusReport.DueMilestones)
				{
					if (dueEventCollection.IndexOf(xiMilestone) < 0)
					{
						ListDictionary milestoneProperties = new ListDictionary();
						milestoneProperties.Add(typeof(ReportMilestone).GetProperty("IsShadowMilestone"), false);
						//It is no longer needed as a shadow milestone.
						commands.Add(new UpdateCommand(xiMilestone, milestoneProperties));
					}
				}

				// FORTHCOMING MILESTONES:
				ArrayList fcEventCollection = NewEventCollection(
					this.mMilestonePage.InitialForthcomingMilestoneSelection(),
					this.mMilestonePage.GetFutureMilestones(),
					this.mStatusReport.FutureMilestones);

				// We need:
				//  - future shadow milestones corresponding to the last & current due milestones
				//  - shadow milestones for future milestones due next reporting period

				// due milestones might need to trigger future shadow milestones
				foreach(ReportMilestone xiDue in dueEventCollection)
				{
					// A due milestone falling between this report date and the next expected one
					// also appears as a future shadow. For example, with ReportDate the 1st and
					// next the 15th, a milestone due on the 10th is copied.
					if (xiDue.DueDate >= this.mStatusReport.ReportDate &&
						xiDue.DueDate < this.mStatusReport.ExpectedNextReportDate)
					{
						ReportMilestone futureEventShadow = StatusReport.CreateShadowMilestone(xiDue, false);
						fcEventCollection.Add(futureEventShadow);
					}
				}

				// future milestones might need to trigger due shadow milestones
				foreach(ReportMilestone xiFuture in fcEventCollection)
				{
					// A future milestone due between the previous report and this one gets a due
					// shadow; shadows made in the loop above are skipped so none is copied back.
					if (xiFuture.DueDate >= this.mStatusReport.PreviousReportDate &&
						xiFuture.DueDate < this.mStatusReport.ReportDate &&
						!xiFuture.IsShadowMilestone)
					{
						ReportMilestone dueEventShadow = StatusReport.CreateShadowMilestone(xiFuture, true);
						dueEventCollection.Add(dueEventShadow);
					}
				}

				//Update Status Report.
				propertyChanges.Add(typeof(StatusReport).GetProperty("DueMilestones"), (ReportMilestone[])dueEventCollection.ToArray(typeof(ReportMilestone)));
				propertyChanges.Add(typeof(StatusReport).GetProperty("FutureMilestones"), (ReportMilestone[])fcEventCollection.ToArray(typeof(ReportMilestone)));

				commands.Add(new UpdateCommand(this.mStatusReport, propertyChanges));
			}
			else if (this.mDatesPage != null && this.mDatesPage.Dirty)
			{
				ListDictionary statusReportProperties = new ListDictionary();
				statusReportProperties.Add(typeof(StatusReport).GetProperty("PreviousReportDate"), this.mDatesPage.LastReportDate);
				statusReportProperties.Add(typeof(StatusReport).GetProperty("ReportDate"), this.mDatesPage.ReportDate);
				statusReportProperties.Add(typeof(StatusReport).GetProperty("ExpectedNextReportDate"), this.mDatesPage.NextReportDate);
				statusReportProperties.Add(typeof(StatusReport).GetProperty("TeamLeaders"), this.mDatesPage.TeamLeaders);
				statusReportProperties.Add(typeof(StatusReport).GetProperty("Sponsors"), this.mDatesPage.Sponsors);
				
				commands.Add(new UpdateCommand(this.mStatusReport, statusReportProperties));
			}
	

			// Every change is run as one CommandGroup so that undo reverts the whole edit
			// together; if no page is dirty, nothing is sent.
			if (commands.Count>0)
			{
				CommandGroup xiCommands = new CommandGroup(commands);
				CommandManager.Instance.ExecuteCommand(xiCommands);
			}
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::btnOK_Click()]");
			#endregion
		}

		#region Comments Header
		/// <summary>
		/// Gets a collection of milestones that is appropriate for updating a conceptual collection.
		/// </summary>
		/// <param name="xiInitialSelection">Originally selected objects (ie. before user response).</param>
		/// <param name="xiNewSelection">Newly selected objects (ie. after user response).</param>
		/// <param name="xiReportCollection">Report's conceptual collection before changes.</param>
		/// <returns>An array of IReportMilestone objects.</returns>
		#endregion
		private ArrayList NewEventCollection(ArrayList xiInitialSelection,
			ArrayList xiNewSelection, IReportMilestoneRO[] xiReportCollection)
		{
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Enter [" + GetType().FullName + "::NewEventCollection()]");
			#endregion

			// Translate to primary ids
			ArrayList oldSelection2 = new ArrayList();
				
			foreach(IProjectDataObjectBaseRO xiObject in xiInitialSelection)
			{
				if (xiObject is IEventRO)
					oldSelection2.Add(((IEventRO)xiObject).Id);
				else
					if (xiObject is IReportMilestoneRO)
					oldSelection2.Add(((IReportMilestoneRO)xiObject).PrimaryId);
			}

			ArrayList eventCollection = new ArrayList();
			foreach(IProjectDataObjectBaseRO xiObject in xiNewSelection)
			{
				int primaryId = int.MinValue;
				if (xiObject is IEventRO)
					primaryId = ((IEventRO)xiObject).Id;
				else
					if (xiObject is IReportMilestoneRO)
					primaryId = ((IReportMilestoneRO)xiObject).PrimaryId;

				// Events already in the report keep their existing snapshot, matched by primary id
				// as for activity groups.
				if (oldSelection2.Contains(primaryId))
				{
					foreach (IReportMilestoneRO xiReportEvent in xiReportCollection)
					{
						if (xiReportEvent.PrimaryId == primaryId)
						{
							eventCollection.Add(xiReportEvent);
							break;
						}
					}
				}
				else
				{
					//This object needs to be added... This object should be a real Event...
					IEventRO evt = (IEventRO) xiObject;
					// A new milestone snapshot copies its group title and contact name as text at
					// this moment.
					ReportMilestone reportMilestone = new ReportMilestone(Guid.NewGuid());
					reportMilestone.ActivityGroup = evt.SubActivityGroup.ActivityGroup.Title;
					reportMilestone.BaselineDueDate = evt.BaselineDueDate;
					reportMilestone.Description = evt.DescriptionText;
					reportMilestone.DueDate = evt.DueDate;
					reportMilestone.PrimaryId = evt.Id;
					reportMilestone.ResponsibleContact = evt.ResponsibleContact != null ? evt.ResponsibleContact.Name : "";
						
					eventCollection.Add(reportMilestone);
				}
			}
			#region Code Tracing
			Trace.Write(eTraceLevel.VERBOSE, "Exit [" + GetType().FullName + "::NewEventCollection()]");
			#endregion
			return eventCollection;
		}

		#region Comments Header
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"> true if managed resources should be disposed; otherwise, false.</param>
		/// <returns>void.</returns>
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Comments Header
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// <returns>void.</returns>
		#endregion
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(467, 557);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 24);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(381, 557);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(78, 24);
			// 
			// EditReportDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 596);
			this.Name = "EditReportDialogue";
			this.Text = "EditReportDialogue";
			this.ResumeLayout(false);

		}
	}
}
