using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using eEventType = TalraBex.DataModel.Objects.eEventType;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Summary description for ReportMilestonePage.
	/// </summary>
	public class ReportMilestonePage : WizardBaseContainer
	{
		private System.Windows.Forms.Label lblForthcomingMilestonesText;
		private System.Windows.Forms.Label lblDueMilestonesText;
		private LinkedListBox usrLinkedForthcomingMilestoneList;
		private LinkedListBox usrLinkedDueMilestoneList;
		private System.Windows.Forms.Label lblDueMilestoneSelectionText;
		private System.Windows.Forms.Label lblForthcomingMilestoneSelectionText;
		private ArrayList mInitialDueMilestones = new ArrayList();
		private ArrayList mInitialForthcomingMilestones = new ArrayList();


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportMilestonePage()
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.ReportMilestonePage called");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblBlurb .Text						= StringCache.Instance["TXT_REPORT_WIZARD_MILESTONE_BLURB"];
			usrLinkedDueMilestoneList.LeftDetailControl		= new EventDetailControl();
			usrLinkedDueMilestoneList.RightDetailControl	= new EventDetailControl();
			usrLinkedForthcomingMilestoneList.LeftDetailControl					= new EventDetailControl();
			usrLinkedForthcomingMilestoneList.RightDetailControl				= new EventDetailControl();
			usrLinkedDueMilestoneList.ItemMoved				+= new LinkedListBox.ItemMovedHandler(usrLinkedDueMilestoneList_ItemMoved);
			usrLinkedForthcomingMilestoneList.ItemMoved		+= new LinkedListBox.ItemMovedHandler(usrLinkedForthcomingMilestoneList_ItemMoved);

			lblForthcomingMilestonesText.Text				= StringCache.Instance["TXT_FORTHCOMING_MILESTONES"];
			lblDueMilestonesText.Text						= StringCache.Instance["TXT_DUE_MILESTONES"];
			DialogueHelper.FormatSubsectionLabel(lblForthcomingMilestonesText);
			DialogueHelper.FormatSubsectionLabel(lblDueMilestonesText);
			lblDueMilestoneSelectionText.Text				= StringCache.Instance["TXT_DUE_MILESTONE_SELECTION"];
			lblForthcomingMilestoneSelectionText.Text		= StringCache.Instance["TXT_FORTHCOMING_MILESTONE_SELECTION"];
			DialoguePageBase.FormatSubsectionLabel(lblDueMilestonesText);
			DialoguePageBase.FormatSubsectionLabel(lblForthcomingMilestonesText);
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.ReportMilestonePage called");
		}

		public void Initialise(DateTime xiLastReportDate, DateTime xiCurrentReportDate, DateTime xiNextReportDate)
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.Initialise called");
			ArrayList lDueList					= new ArrayList();
			ArrayList lOldDueList				= new ArrayList();
			ArrayList lForthcomingList			= new ArrayList();
			ArrayList lExtraForthcomingList		= new ArrayList();
			bool lLastReportDateCorrupted = false;
				
			// A next report date at or below the global minimum is treated as unset, which
			// suppresses every forthcoming milestone for this page.
			if(xiNextReportDate <= DateFormat.GlobalMinDate)
			{
				lLastReportDateCorrupted			= true;
			}

			foreach(IActivityGroupRO lGroup in Interface.Instance.CurrentProject.ActivityGroups)
			{
				foreach(IEventRO lEvent in lGroup.Events)
				{
					if(lEvent.EventType == eEventType.MILESTONE)
					{	
						// A milestone is due when its date falls in the half-open window (last,
						// current], e.g. last 1 Mar, current 1 Apr: 1 Apr is due, 1 Mar is not.
						// Every other milestone lands on the excluded side, so each milestone
						// appears in the due control exactly once.
						if(lEvent.DueDate <=xiCurrentReportDate && lEvent.DueDate > xiLastReportDate && lEvent.DeselectedInLastReport == false)
						{
							lDueList.Add(lEvent);
							// Both initial lists record every milestone whichever side it lands
							// on, so the move handlers can later restore an item to the other
							// control only if it started there.
							mInitialDueMilestones.Add(lEvent);
						}
						else
						{
							lOldDueList.Add(lEvent);
							mInitialDueMilestones.Add(lEvent);
						}

						// Forthcoming uses the next window (current, next]. The two windows cannot
						// overlap, so the Contains check against the due list only guards against
						// the same event appearing twice in the groups.
						if(lEvent.DueDate <= xiNextReportDate && lEvent.DueDate > xiCurrentReportDate && lEvent.DeselectedInLastReport == false && !lLastReportDateCorrupted)
						{
							if(lDueList.Contains(lEvent) == false)
							{
								lExtraForthcomingList.Add(lEvent);
							}
							mInitialForthcomingMilestones.Add(lEvent);
						}
						else
						{
							if(lDueList.Contains(lEvent) == false)
								lForthcomingList.Add(lEvent);
							mInitialForthcomingMilestones.Add(lEvent);
						}
					}
				}
			}
			//If an event is in both lists, remove it from the due list.
			foreach(IProjectDataObjectBaseRO item in lExtraForthcomingList)
			{
				lOldDueList.Remove(item);
			}

			//If the last report date was corrupt (i.e. no entry, or a dodgy one), reject all
			//forthcoming milestones
			if(lLastReportDateCorrupted)
			{
				lblForthcomingMilestonesText.Visible			= false;
				lblForthcomingMilestoneSelectionText.Visible	= false;
				usrLinkedForthcomingMilestoneList.Visible		= false;
			}
			else
			{
				lblForthcomingMilestonesText.Visible			= true;
				lblForthcomingMilestoneSelectionText.Visible	= true;
				usrLinkedForthcomingMilestoneList.Visible		= true;
			}

			// The first array fills the excluded side and the second the included side of each
			// linked control.
			usrLinkedDueMilestoneList.Initialise((IProjectDataObjectBaseRO[])lOldDueList.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lDueList.ToArray(typeof(IProjectDataObjectBaseRO)));
			usrLinkedForthcomingMilestoneList.Initialise((IProjectDataObjectBaseRO[])lForthcomingList.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lExtraForthcomingList.ToArray(typeof(IProjectDataObjectBaseRO)));
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.Initialise called");
		}

		/// <summary>
		/// Rebuilds the selection from a saved report. A null report yields no saved selection, so
		/// every milestone in the project is offered on the excluded side of both controls.
		/// </summary>
		public void Initialise(IStatusReportRO xiReport)
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.Initialise called");
			bool lLastReportDateCorrupted = false;
			ArrayList lAllDueMilestones = new ArrayList();
			ArrayList lAllForthcomingMilestones = new ArrayList();
			if (xiReport != null)
			{
				if(xiReport.ExpectedNextReportDate <= DateFormat.GlobalMinDate)
				{
					lLastReportDateCorrupted			= true;
				}
				foreach(IReportMilestoneRO lDueMilestone in xiReport.DueMilestones)
				{
					// Saved milestones are matched by PrimaryId rather than by object, since the
					// report holds report milestones, not project events.
					lAllDueMilestones.Add(lDueMilestone.PrimaryId);
				}
				if(lLastReportDateCorrupted == false)
				{
					foreach(IReportMilestoneRO lFutureMilestone in xiReport.FutureMilestones)
					{
						lAllForthcomingMilestones.Add(lFutureMilestone.PrimaryId);
					}
				}
			}

			ArrayList lDueList								= new ArrayList();
			ArrayList lForthcomingList						= new ArrayList();
			ArrayList lOldDueList							= new ArrayList();
			ArrayList lExtraForthcomingList					= new ArrayList();
			if (xiReport != null)
			{
				foreach (IReportMilestoneRO lDueMilestone in xiReport.DueMilestones)
				{
					bool lMilestoneSeen = false;

					if ((Interface.Instance.CurrentProject != null) && (Interface.Instance.CurrentProject.Events != null))
					{
						foreach (IEventRO lEvent in Interface.Instance.CurrentProject.Events)
						{
							if (lEvent.Id == lDueMilestone.PrimaryId)
							{
								lMilestoneSeen = true;

								// Shadow milestones are recorded as initially due but are never
								// preselected as included.
								if (!lDueMilestone.IsShadowMilestone)
								{
									lDueList.Add(lEvent);
								}
								
								mInitialDueMilestones.Add(lEvent);
								break;
							}
						}
					}
					
					// If the milestone was due in the report, BUT has been deleted AND is not a shadow, 
					//add it to the due list...  
					if (!lMilestoneSeen && !lDueMilestone.IsShadowMilestone)
					{
						// A saved milestone with no matching event is kept as its report record so
						// a deleted milestone still shows as included.
						lDueList.Add(lDueMilestone);
					}
				}

#region Forthcoming Milestones

				// Look at the milestones saved in the report...
				foreach (IReportMilestoneRO lForthcoming in xiReport.FutureMilestones)
				{
					if (lForthcoming != null)
					{
						bool lMilestoneSeen = false;

						if ((Interface.Instance.CurrentProject != null) && (Interface.Instance.CurrentProject.Events != null))
						{
							foreach (IEventRO lEvent in Interface.Instance.CurrentProject.Events)
							{
								if (lEvent.Id == lForthcoming.PrimaryId)
								{
									lMilestoneSeen = true;
									
									// Milestone exists as a published milestone, so add it to the right...
									if (!lDueList.Contains(lEvent) && !lForthcoming.IsShadowMilestone && !lLastReportDateCorrupted)
									{
										lForthcomingList.Add(lEvent);
									}

									mInitialForthcomingMilestones.Add(lEvent);
									break;
								}
							}
						}
					
						// If the milestone was forthcoming in the report, but has been deleted (and is not a shadow), 
						// add it to the forthcoming list...  
						if (!lMilestoneSeen && !lDueList.Contains(lForthcoming) && !lForthcoming.IsShadowMilestone && !lLastReportDateCorrupted)
						{
							lForthcomingList.Add(lForthcoming);
						}
					}
				}
				#endregion
			}

			// Look for new milestones...
			if ((Interface.Instance.CurrentProject != null) && (Interface.Instance.CurrentProject.ActivityGroups != null))
			{
				foreach (IActivityGroupRO lActivity in Interface.Instance.CurrentProject.ActivityGroups)
				{
					if ((lActivity != null) && (lActivity.Events != null))
					{
						foreach (IEventRO lEvent in lActivity.Events)
						{
							if ((lEvent != null) && (lEvent.EventType == eEventType.MILESTONE))
							{
								// Project milestones absent from the saved report go on the
								// excluded side. Any saved milestone is skipped here, even a
								// shadow one, so it appears only if the loops above placed it.
								if (!lAllDueMilestones.Contains(lEvent.Id))
								{
									lOldDueList.Add(lEvent);
									mInitialDueMilestones.Add(lEvent);
								}
								
								if(!lAllForthcomingMilestones.Contains(lEvent.Id))
								{
									lExtraForthcomingList.Add(lEvent);
									mInitialForthcomingMilestones.Add(lEvent);
								}
							}
						}
					}
				}
			}

			// These two passes keep an item from showing as included in one control while offered
			// as excluded in the other.
			foreach(IProjectDataObjectBaseRO item in lDueList)
			{
				lExtraForthcomingList.Remove(item);
			}

			foreach (IProjectDataObjectBaseRO item in lForthcomingList)
			{
				lOldDueList.Remove(item);
			}
			//If the last report date was corrupt (i.e. no entry, or a dodgy one), reject all
			//forthcoming milestones

			if(lLastReportDateCorrupted)
			{
				usrLinkedForthcomingMilestoneList.Visible		= false;
			}
			else
			{
				usrLinkedForthcomingMilestoneList.Visible		= true;
			}

			usrLinkedDueMilestoneList.Initialise((IProjectDataObjectBaseRO[])lOldDueList.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lDueList.ToArray(typeof(IProjectDataObjectBaseRO)));
			// Unlike the date overload, this one puts the excluded list first, the same order used
			// for the due control.
			usrLinkedForthcomingMilestoneList.Initialise((IProjectDataObjectBaseRO[])lExtraForthcomingList.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lForthcomingList.ToArray(typeof(IProjectDataObjectBaseRO)));
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.Initialise called");
		}

		/// <summary>
		/// Get a list of the due milestones selected from the current report
		/// </summary>
		/// <returns>An ArrayList of ReportMilestones, the milestones that were selected</returns>
		public ArrayList GetDueMilestones()
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.GetDueMilestones called");
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.GetDueMilestones called");
			return usrLinkedDueMilestoneList.GetSelectedItems();
		}

		/// <summary>
		/// Get a list of the forthcoming milestones selected from the current report
		/// </summary>
		/// <returns>An ArrayList of ReportMilestones, the forthcoming milestones that were selected.</returns>
		public ArrayList GetFutureMilestones()
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.GetFutureMilestones called");
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.GetFutureMilestones called");
			return usrLinkedForthcomingMilestoneList.GetSelectedItems();
		}

		/// <summary>
		/// Get the initial selection of due milestones in the linked list
		/// </summary>
		public ArrayList InitialDueMilestoneSelection()
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.InitialDueMilestoneSelection called");
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.InitialDueMilestoneSelection called");
			return usrLinkedDueMilestoneList.GetInitialSelection();
		}

		public ArrayList InitialForthcomingMilestoneSelection()
		{
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.InitialForthcomingMilestoneSelection called");
			Trace.Write(eTraceLevel.CRITICAL,	"ReportMilestonePage.InitialForthcomingMilestoneSelection called");
			return usrLinkedForthcomingMilestoneList.GetInitialSelection();
		}

		public bool Dirty
		{
			get
			{
				// The page counts as changed if either control reports a change.
				return (usrLinkedDueMilestoneList.Dirty || usrLinkedForthcomingMilestoneList.Dirty);
			}
		}

		public string DueMilestoneSelectionText
		{
			get{return lblDueMilestoneSelectionText.Text;}
			set{lblDueMilestoneSelectionText.Text = value;}
		}

		public string ForthcomingMilestoneSelectionText
		{
			get{return lblForthcomingMilestoneSelectionText.Text;}
			set{lblForthcomingMilestoneSelectionText.Text = value;}
		}

		/// <summary>
		/// If any items are moved to the 'included' list, then they are removed from the other list.
		/// If any items are moved back, then they are added to the other list again if they were initially in it.
		/// </summary>
		private void usrLinkedDueMilestoneList_ItemMoved(object sender, ItemMovedEventArgs e)
		{
			if(e.MovedToIncluded == true)
			{	//Moved to 'Include' in report so remove it from the Excluded list
				foreach(IProjectDataObjectBaseRO item in e.MovedItems)
				{
					usrLinkedForthcomingMilestoneList.RemoveItem(item,false);
				}
			}
			else
			{	//Moved to 'Exclude' from report so add it to the Excluded list
				foreach(IProjectDataObjectBaseRO item in e.MovedItems)
				{
					if(mInitialForthcomingMilestones.Contains(item))
						usrLinkedForthcomingMilestoneList.AddItem(item,false);
				}
			}
		}


		/// <summary>
		/// If any items are moved to the 'included' list, then they are removed from the other list.
		/// If any items are moved back, then they are added to the other list again if they were initially in it.
		/// </summary>
		private void usrLinkedForthcomingMilestoneList_ItemMoved(object sender, ItemMovedEventArgs e)
		{
			if(e.MovedToIncluded == true)
			{	//Moved to 'Include' in report so remove it from the Excluded list
				foreach(IProjectDataObjectBaseRO item in e.MovedItems)
				{
					usrLinkedDueMilestoneList.RemoveItem(item,false);
				}
			}
			else
			{	//Moved to 'Exclude' from report so add it to the Excluded list
				foreach(IProjectDataObjectBaseRO item in e.MovedItems)
				{
					if(mInitialDueMilestones.Contains(item))
						usrLinkedDueMilestoneList.AddItem(item,false);
				}
			}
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
			this.lblForthcomingMilestonesText = new System.Windows.Forms.Label();
			this.lblDueMilestonesText = new System.Windows.Forms.Label();
			this.usrLinkedForthcomingMilestoneList = new LinkedListBox();
			this.usrLinkedDueMilestoneList = new LinkedListBox();
			this.lblDueMilestoneSelectionText = new System.Windows.Forms.Label();
			this.lblForthcomingMilestoneSelectionText = new System.Windows.Forms.Label();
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
			this.pnlControls.Controls.Add(this.lblForthcomingMilestoneSelectionText);
			this.pnlControls.Controls.Add(this.lblDueMilestoneSelectionText);
			this.pnlControls.Controls.Add(this.lblForthcomingMilestonesText);
			this.pnlControls.Controls.Add(this.lblDueMilestonesText);
			this.pnlControls.Controls.Add(this.usrLinkedForthcomingMilestoneList);
			this.pnlControls.Controls.Add(this.usrLinkedDueMilestoneList);
			this.pnlControls.Name = "pnlControls";
			// 
			// lblForthcomingMilestonesText
			// 
			this.lblForthcomingMilestonesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblForthcomingMilestonesText.Location = new System.Drawing.Point(8, 244);
			this.lblForthcomingMilestonesText.Name = "lblForthcomingMilestonesText";
			this.lblForthcomingMilestonesText.Size = new System.Drawing.Size(528, 16);
			this.lblForthcomingMilestonesText.TabIndex = 10;
			// 
			// lblDueMilestonesText
			// 
			this.lblDueMilestonesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDueMilestonesText.Location = new System.Drawing.Point(8, 0);
			this.lblDueMilestonesText.Name = "lblDueMilestonesText";
			this.lblDueMilestonesText.Size = new System.Drawing.Size(528, 16);
			this.lblDueMilestonesText.TabIndex = 9;
			// 
			// usrLinkedForthcomingMilestoneList
			// 
			this.usrLinkedForthcomingMilestoneList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.usrLinkedForthcomingMilestoneList.Location = new System.Drawing.Point(16, 308);
			this.usrLinkedForthcomingMilestoneList.Name = "usrLinkedForthcomingMilestoneList";
			this.usrLinkedForthcomingMilestoneList.Size = new System.Drawing.Size(512, 170);
			this.usrLinkedForthcomingMilestoneList.TabIndex = 8;
			// 
			// usrLinkedDueMilestoneList
			// 
			this.usrLinkedDueMilestoneList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.usrLinkedDueMilestoneList.Location = new System.Drawing.Point(16, 64);
			this.usrLinkedDueMilestoneList.Name = "usrLinkedDueMilestoneList";
			this.usrLinkedDueMilestoneList.Size = new System.Drawing.Size(512, 170);
			this.usrLinkedDueMilestoneList.TabIndex = 7;
			// 
			// lblDueMilestoneSelectionText
			// 
			this.lblDueMilestoneSelectionText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDueMilestoneSelectionText.Location = new System.Drawing.Point(16, 24);
			this.lblDueMilestoneSelectionText.Name = "lblDueMilestoneSelectionText";
			this.lblDueMilestoneSelectionText.Size = new System.Drawing.Size(512, 32);
			this.lblDueMilestoneSelectionText.TabIndex = 11;
			// 
			// lblForthcomingMilestoneSelectionText
			// 
			this.lblForthcomingMilestoneSelectionText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblForthcomingMilestoneSelectionText.Location = new System.Drawing.Point(16, 268);
			this.lblForthcomingMilestoneSelectionText.Name = "lblForthcomingMilestoneSelectionText";
			this.lblForthcomingMilestoneSelectionText.Size = new System.Drawing.Size(512, 32);
			this.lblForthcomingMilestoneSelectionText.TabIndex = 12;
			// 
			// ReportMilestonePage
			// 
			this.Name = "ReportMilestonePage";
			this.pnlContents.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
