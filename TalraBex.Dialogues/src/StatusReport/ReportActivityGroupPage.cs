using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Wizard page that splits the project's activity groups into a baseline list and a selected
	/// list, shown side by side in a linked list box.
	/// </summary>
	public class ReportActivityGroupPage : WizardBaseContainer
	{
		private System.Windows.Forms.Label lblExplanatoryText;
		private LinkedListBox usrLinkedAGList;

		private System.Windows.Forms.Label lblAdditionalText;
		private System.Windows.Forms.Label lblAGSelectionTitle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportActivityGroupPage()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportActivityGroupPage.ReportActivityGroupPage()");

			InitializeComponent();

			lblBlurb.Text = StringCache.Instance[ "_InsertAdditionalInformation_"];
			usrLinkedAGList.RightDetailControl = new ActivityGroupDetailControl();
			usrLinkedAGList.LeftDetailControl = new ActivityGroupDetailControl();

			lblExplanatoryText.Text = StringCache.Instance[ "_OverInsertAdditionalInformation_"];
			lblAdditionalText.Text = StringCache.Instance["StatusReport_AdditionalText"];

			lblAGSelectionTitle.Text = StringCache.Instance["StatusReport_Subsection_Data"];
			DialogueHelper.FormatSubsectionLabel(lblAGSelectionTitle);

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportActivityGroupPage.ReportActivityGroupPage()");
		}


		/// <summary>
		/// Builds the default selection for a new report. The project's PPActivityGroup and null
		/// entries are never offered. An AG is pre-selected if it overlaps the window between the
		/// last report and now (started on or before xiCurrentDate and ending after
		/// xiLastReportDate), or if its status is ACTIVE. Example: last report 1 March, today 1
		/// April; an AG running 15 March to 10 April qualifies.
		/// </summary>
		public void Initialise(DateTime xiLastReportDate, DateTime xiCurrentDate)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportActivityGroupPage.Initialise()");

			ArrayList lBaseLineAGs = new ArrayList();
			ArrayList lSelectedAGs = new ArrayList();

			if(Interface.Instance.CurrentProject != null && Interface.Instance.CurrentProject.ActivityGroups != null)
			{
				foreach(IActivityGroupRO lActivityGroup in Interface.Instance.CurrentProject.ActivityGroups)
				{
					if(lActivityGroup != null && lActivityGroup != Interface.Instance.CurrentProject.PPActivityGroup)
					{
						//If the AG is started and not out reported, or if it is active, add it to the selected list
						if(
							(lActivityGroup.StartDate <= xiCurrentDate && lActivityGroup.EndDate > xiLastReportDate) 
							|| lActivityGroup.Status == eStatus.ACTIVE
							)
						{
							// A qualifying AG that the user deselected in the last report stays
							// deselected, so that choice carries over.
							if(! lActivityGroup.DeselectedInLastReport)
							{
								lSelectedAGs.Add(lActivityGroup);
							}
							else
							{
								lBaseLineAGs.Add(lActivityGroup);
							}
						}
						//Otherwise just add it to the base line
						else
						{
							lBaseLineAGs.Add(lActivityGroup);
						}
					}
				}
			}

			//	Finally the list control
			usrLinkedAGList.Initialise((IProjectDataObjectBaseRO[])lBaseLineAGs.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lSelectedAGs.ToArray(typeof(IProjectDataObjectBaseRO)));

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportActivityGroupPage.Initialise()");
		}


		/// <summary>
		/// Rebuilds the selection from a saved report. Every stored AG ends up selected: the live
		/// project AG if its Id matches, otherwise the stored copy. Any project AG not selected
		/// goes to the baseline.
		/// </summary>
		public void Initialise(IStatusReportRO xiReport)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportActivityGroupPage.Initialise()");

			//	Get the stored Ids.  Don't want to waste time searching the project for the
			//	ReportActivityGroups, so we get the Ids of the stored ones, and temporarily
			//	store them in an ArrayList.  We'll check the project ActivityGroups against
			//	these Ids to find out which are already selected.
			ArrayList lSelectedAGIds = new ArrayList();
			ArrayList lBaseLineAGs = new ArrayList();
			ArrayList lSelectedAGs = new ArrayList();

			if(xiReport != null && xiReport.ActivityGroups != null)
			{
				foreach(IReportActivityGroupRO lReportActivityGroup in xiReport.ActivityGroups)
				{
					lSelectedAGIds.Add(lReportActivityGroup.PrimaryId);
				}

				//	Now go through the project AGs, working out (a) which ones were selected in the report, 
				//	and even which were in the report.
				bool lFoundInProject = false;
				// The inner loop adds each project AG whose Id matches. Two project AGs sharing an
				// Id would both be selected.
				foreach(IReportActivityGroupRO lStoredAG in xiReport.ActivityGroups)
				{
					lFoundInProject = false;
					if(Interface.Instance.CurrentProject != null && Interface.Instance.CurrentProject.ActivityGroups != null)
					{
						foreach(IActivityGroupRO lActivityGroup in Interface.Instance.CurrentProject.ActivityGroups)
						{
							if(lActivityGroup != null && lActivityGroup.Id == lStoredAG.PrimaryId)
							{
								lFoundInProject = true;
								lSelectedAGs.Add(lActivityGroup);
							}
						}
					}
	
					// No live match was found, so the stored report object itself is listed. It is
					// never in the project collection, so the baseline pass below cannot duplicate
					// it.
					if(lFoundInProject == false)
					{
						//	The AG could have been deleted, so we show the reported version instead.
						lSelectedAGs.Add(lStoredAG);
					}
				}
			}


			//	Finally do a pass through the project for the baseline AGs
			if(Interface.Instance.CurrentProject != null && Interface.Instance.CurrentProject.ActivityGroups != null)
			{
				foreach(IActivityGroupRO lAG in Interface.Instance.CurrentProject.ActivityGroups)
				{
					// Contains compares references, so this relies on the live objects added above
					// being the same instances as those in the project collection.
					if(lAG != null && lAG != Interface.Instance.CurrentProject.PPActivityGroup && ! lSelectedAGs.Contains(lAG))
					{
						lBaseLineAGs.Add(lAG);
					}
				}
			}
			
			//	Finally the list control.  We don't care about the order at all.
			usrLinkedAGList.Initialise((IProjectDataObjectBaseRO[])lBaseLineAGs.ToArray(typeof(IProjectDataObjectBaseRO)), (IProjectDataObjectBaseRO[])lSelectedAGs.ToArray(typeof(IProjectDataObjectBaseRO)));

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportActivityGroupPage.Initialise()");
		}


		/// <summary>
		/// Reflects whatever the user has moved into the selected list, not the initial selection.
		/// </summary>
		public System.Collections.ArrayList GetSelectedAGs()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportActivityGroupPage.GetSelectedAGs()");
			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportActivityGroupPage.GetSelectedAGs()");

			return usrLinkedAGList.GetSelectedItems();
		}


		public System.Collections.ArrayList InitialSelection()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportActivityGroupPage.InitialSelection()");
			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportActivityGroupPage.InitialSelection()");
			return usrLinkedAGList.GetInitialSelection();
		}


		public bool Dirty
		{
			get
			{
				return usrLinkedAGList.Dirty;
			}
		}


		public string SelectionText
		{
			get
			{
				return lblAdditionalText.Text;
			}

			set
			{
				lblAdditionalText.Text = value;
			}
		}


		#region Component Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblExplanatoryText = new System.Windows.Forms.Label();
			this.usrLinkedAGList = new TalraBex.Dialogues.StatusReport.LinkedListBox();
			this.lblAdditionalText = new System.Windows.Forms.Label();
			this.lblAGSelectionTitle = new System.Windows.Forms.Label();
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
			this.pnlControls.Controls.Add(this.lblAGSelectionTitle);
			this.pnlControls.Controls.Add(this.lblAdditionalText);
			this.pnlControls.Controls.Add(this.usrLinkedAGList);
			this.pnlControls.Controls.Add(this.lblExplanatoryText);
			this.pnlControls.Name = "pnlControls";
			// 
			// lblExplanatoryText
			// 
			this.lblExplanatoryText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblExplanatoryText.Location = new System.Drawing.Point(8, 0);
			this.lblExplanatoryText.Name = "lblExplanatoryText";
			this.lblExplanatoryText.Size = new System.Drawing.Size(528, 28);
			this.lblExplanatoryText.TabIndex = 11;
			// 
			// usrLinkedAGList
			// 
			this.usrLinkedAGList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.usrLinkedAGList.Location = new System.Drawing.Point(16, 60);
			this.usrLinkedAGList.Name = "usrLinkedAGList";
			this.usrLinkedAGList.Size = new System.Drawing.Size(512, 312);
			this.usrLinkedAGList.TabIndex = 12;
			// 
			// lblAdditionalText
			// 
			this.lblAdditionalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblAdditionalText.Location = new System.Drawing.Point(16, 382);
			this.lblAdditionalText.Name = "lblAdditionalText";
			this.lblAdditionalText.Size = new System.Drawing.Size(512, 48);
			this.lblAdditionalText.TabIndex = 13;
			// 
			// lblAGSelectionTitle
			// 
			this.lblAGSelectionTitle.Location = new System.Drawing.Point(8, 36);
			this.lblAGSelectionTitle.Name = "lblAGSelectionTitle";
			this.lblAGSelectionTitle.Size = new System.Drawing.Size(528, 16);
			this.lblAGSelectionTitle.TabIndex = 14;
			// 
			// ReportActivityGroupPage
			// 
			this.Name = "ReportActivityGroupPage";
			this.pnlContents.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
