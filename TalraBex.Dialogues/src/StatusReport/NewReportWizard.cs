/*
 * Runs a multi-page wizard that gathers dates, team leaders, sponsors, activity groups and
 * milestones for a new project status report, then creates it. The constructor fills the dates
 * page from the current project's contacts and last report date. When Next leaves the dates page,
 * the chosen dates are pushed into the activity-group and milestone pages. WizardFinish reads
 * every page into a ProjectStatusReportTemplate and creates the report through CommandManager. It
 * then runs one CommandGroup that moves the project's last report date forward and updates
 * DeselectedInLastReport flags, and the new report is exposed through Report.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;
using Infragistics.Win.UltraWinTabControl;

namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Wizard form built on WizardBase; its pages are tabs in the inherited mUltraTabControl, and
	/// the wizard hooks into navigation by overriding Next_Click and WizardFinish.
	/// </summary>
	public class NewReportWizard : WizardBase
	{
        /// <summary>
        /// Tab pages that host the page user controls; Next_Click and WizardFinish find those
        /// controls by scanning these pages' Controls rather than through the direct fields below.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl usrTabPageReportWizardIntro;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl usrTabPageReportDatesPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl usrTabPageActivityGroupPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl usrTabPageReportMilestonePage;
		private ReportActivityGroupPage usrActivityGroupPage;
		private ReportMilestonePage usrReportMilestonePage;
		private ReportDatesPage usrReportDatesPage;
        private ReportWizardIntro usrReportWizardIntro;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private IContainer components = null;
        /// <summary>
        /// Report created in WizardFinish; it stays null until WizardFinish runs.
        /// </summary>
        private IStatusReportRO mReport;

        public NewReportWizard()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Enter");
            InitializeComponent();

            // When the stored setting is true, the intro tab page control is removed from the tab
            // control; WizardFinish writes true to this setting when the user asks to hide the
            // intro.
            if (Config.Instance.ReadBool("ShowReportWizardIntro", "", false))
            {
                this.mUltraTabControl.Controls.Remove(this.usrTabPageReportWizardIntro);
            }

            // add project managers and sponsors to contact string
            string strTeamLeaders = "";
            string strSponsors = "";
            // A contact can be added to both lists; each name is followed by ", ", so project
            // managers A and B build "A, B, " before trimming.
            foreach (IContactRO item in DataModel.Interface.Instance.CurrentProject.Contacts)
            {
                if (item.ProjectManager)
                {
                    strTeamLeaders += item.Name;
                    strTeamLeaders += ", ";
                }
                if (item.ProjectSponsor)
                {
                    strSponsors += item.Name;
                    strSponsors += ", ";
                }
            }
            // With no sponsors the project's default contact name is used; otherwise the final ",
            // " is cut off, turning "A, B, " into "A, B".
            if (strSponsors.Length == 0)
            {
                strSponsors = ((Project)DataModel.Interface.Instance.CurrentProject).DefaultContact.Name;
            }
            else
            {
                strSponsors = strSponsors.Substring(0, strSponsors.Length - 2);
            }
            // Team leaders get the same fallback and trimming as sponsors.
            if (strTeamLeaders.Length == 0)
            {
                strTeamLeaders = ((Project)DataModel.Interface.Instance.CurrentProject).DefaultContact.Name;
            }
            else
            {
                strTeamLeaders = strTeamLeaders.Substring(0, strTeamLeaders.Length - 2);
            }

            // The dates page starts with the project's last report date, today as the report date
            // and today plus 14 days as the next report date, so on the 1st the next date defaults
            // to the 15th.
            usrReportDatesPage.Initialise(DataModel.Interface.Instance.CurrentProject.LastStatusReportDate, DateTime.Today, DateTime.Today.AddDays(14), strTeamLeaders, strSponsors);
            Trace.Write(eTraceLevel.VERBOSE, "NewReportWizard NewReportWizard");
        }

	    public override string GetHelpString()
	    {
            return "NewReportWizardUserText";
	    }

	    /// <summary>
	    /// Leaving the dates page re-initialises the activity-group and milestone pages with the
	    /// dates now chosen, so going back, editing dates and pressing Next again rebuilds them;
	    /// from any other page this only advances.
	    /// </summary>
	    protected override void Next_Click(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "NewReportWizard Next_Click");
			if (this.mUltraTabControl.SelectedTab.TabPage == usrTabPageReportDatesPage)
			{
                foreach (Control control in this.usrTabPageActivityGroupPage.Controls)
                {
                    if (control is ReportActivityGroupPage)
                    {
                        ((ReportActivityGroupPage)control).Initialise(usrReportDatesPage.LastReportDate, usrReportDatesPage.ReportDate);
                    }
                }

                foreach (Control control in this.usrTabPageReportMilestonePage.Controls)
                {
                    if (control is ReportMilestonePage)
                    {
                        // When NextReportDateSet is true the report date is passed again as the
                        // third date; otherwise the next report date picked on the dates page is
                        // passed.
                        if (usrReportDatesPage.NextReportDateSet)
                        {
                            ((ReportMilestonePage)control).Initialise(usrReportDatesPage.LastReportDate, usrReportDatesPage.ReportDate, usrReportDatesPage.ReportDate);
                        }
                        else
                        {
                            ((ReportMilestonePage)control).Initialise(usrReportDatesPage.LastReportDate, usrReportDatesPage.ReportDate, usrReportDatesPage.NextReportDate);
                        }
                    }
                }
			}
            // Base navigation runs last, after the following pages have been initialised with the
            // new dates.
            base.Next_Click(sender, e);
            Trace.Write(eTraceLevel.VERBOSE, "leaving NewReportWizard Next_Click");
        }

        /// <summary>
        /// Gathers the pages' selections, creates the report, then applies the project and flag
        /// updates as one CommandGroup; the base finish runs after both.
        /// </summary>
        protected override void WizardFinish()
        {
            Trace.Write(eTraceLevel.VERBOSE, "NewReportWizard WizardFinish");
            //get date info
            //get active ag (if any)
            //get completed ag (if any)
            //get milestone (if any)
            ProjectStatusReportTemplate reporttemplate = new ProjectStatusReportTemplate();
            reporttemplate.PreviousReportDate = this.usrReportDatesPage.LastReportDate;
            reporttemplate.ReportDate = this.usrReportDatesPage.ReportDate;
            // Follows the same rule as Next_Click: NextReportDateSet true stores GlobalMinDate,
            // false stores the chosen next report date.
            reporttemplate.ExpectedNextReportDate = this.usrReportDatesPage.NextReportDateSet ? DateFormat.GlobalMinDate : this.usrReportDatesPage.NextReportDate;
            // These stay null unless the matching page control is found below; the flag loops
            // further down enumerate them, so both pages must be present.
            ArrayList initiallySelectedAGs = null;
            ArrayList initiallySelectedForthcomingMilestones = null;
            ArrayList initiallySelectedDueMilestones = null;
            foreach (Control control in this.usrTabPageActivityGroupPage.Controls)
            {
                if (control is ReportActivityGroupPage) {
                    ActivityGroupCollection agCol = new ActivityGroupCollection();
                    // Selected groups are copied into a new collection for the template, and the
                    // page's initial selection is kept to compare against when updating flags.
                    foreach (IActivityGroupRO ag in ((ReportActivityGroupPage)control).GetSelectedAGs()) {
                        agCol.Add(ag);
                    }
                    reporttemplate.ActivityGroups = agCol;
                    initiallySelectedAGs = ((ReportActivityGroupPage)control).InitialSelection();
                }
            }

            foreach (Control control in this.usrTabPageReportMilestonePage.Controls)
            {
                if (control is ReportMilestonePage)
                {
                    EventCollection events = new EventCollection();
                    EventCollection futureEvents = new EventCollection();
                    // Due and future milestones go into separate collections on the template; both
                    // initial selections are kept for the flag updates.
                    foreach (IEventRO eventt in ((ReportMilestonePage)control).GetDueMilestones())
                    {
                        events.Add(eventt);
                    }
                    foreach (IEventRO eventt in ((ReportMilestonePage)control).GetFutureMilestones())
                    {
                        futureEvents.Add(eventt);
                    }
                    reporttemplate.DueMilestones = events;
                    reporttemplate.FutureMilestones = futureEvents;
                    initiallySelectedForthcomingMilestones = ((ReportMilestonePage)control).InitialForthcomingMilestoneSelection();
                    initiallySelectedDueMilestones = ((ReportMilestonePage)control).InitialDueMilestoneSelection();
                }
            }

            // setting the save state to false to indicate that this is the first creation of the status report
            reporttemplate.SaveState = eStatusReportSaveState.NotSaved;
            reporttemplate.TeamLeaders = this.usrReportDatesPage.TeamLeaders;
            reporttemplate.Sponsors = this.usrReportDatesPage.Sponsors;

            // The report is created from the template before any flag update is queued or
            // executed.
            mReport = CommandManager.Instance.CreateReport(reporttemplate);

            ArrayList childCommands = new ArrayList();

            ListDictionary stateDateChangeSet = new ListDictionary();
            // Sets the project's LastStatusReportDate, found by reflection on Project, to this
            // report's date, which the constructor reads next time as the last report date.
            stateDateChangeSet.Add(typeof(Project).GetProperty("LastStatusReportDate"), reporttemplate.ReportDate);
            childCommands.Add(new UpdateCommand(DataModel.Interface.Instance.CurrentProject, stateDateChangeSet));

            // A group selected now but not initially selected has its flag cleared, and only when
            // the flag is currently true, so no update is queued for a flag already false.
            foreach (IActivityGroupRO item in reporttemplate.ActivityGroups)
            {
                // need to set deselected flag
                if (!initiallySelectedAGs.Contains(item))
                {
                    if (item.DeselectedInLastReport)
                    {
                        ListDictionary changeSet = new ListDictionary();
                        changeSet.Add(item.GetType().GetProperty("DeselectedInLastReport"), false);
                        childCommands.Add(new UpdateCommand(item, changeSet));
                    }
                }
            }

            // The reverse case: an initially selected group that is no longer selected gets its
            // flag set to true, unless it is already true.
            foreach (IActivityGroupRO item in initiallySelectedAGs)
            {
                if (!reporttemplate.ActivityGroups.Contains(item) && !item.DeselectedInLastReport)
                {
                    ListDictionary changeSet = new ListDictionary();
                    changeSet.Add(item.GetType().GetProperty("DeselectedInLastReport"), true);
                    childCommands.Add(new UpdateCommand(item, changeSet));
                }
            }

            // For due milestones a reset to false is queued unless the milestone was initially
            // selected and is already flagged, so a selected, unflagged milestone still gets an
            // update writing false.
            foreach (IEventRO item in reporttemplate.DueMilestones)
            {
                if (!initiallySelectedDueMilestones.Contains(item) ||
                     !item.DeselectedInLastReport)
                {
                    ListDictionary changeSet = new ListDictionary();
                    changeSet.Add(item.GetType().GetProperty("DeselectedInLastReport"), false);
                    childCommands.Add(new UpdateCommand(item, changeSet));
                }

            }

            // Initially selected due milestones that are no longer selected and not yet flagged
            // are marked as deselected.
            foreach (IEventRO agItem in initiallySelectedDueMilestones)
            {
                if (!reporttemplate.DueMilestones.Contains(agItem) && !agItem.DeselectedInLastReport)
                {
                    ListDictionary changeSet = new ListDictionary();
                    changeSet.Add(agItem.GetType().GetProperty("DeselectedInLastReport"), true);
                    childCommands.Add(new UpdateCommand(agItem, changeSet));
                }
            }


            // Forthcoming milestones follow the activity-group rule: cleared only when newly
            // selected and currently flagged.
            foreach (IEventRO item in reporttemplate.FutureMilestones)
            {
                if (!initiallySelectedForthcomingMilestones.Contains(item) && item.DeselectedInLastReport)
                {
                    ListDictionary changeSet = new ListDictionary();
                    changeSet.Add(item.GetType().GetProperty("DeselectedInLastReport"), false);
                    childCommands.Add(new UpdateCommand(item, changeSet));
                }
            }

            // Forthcoming milestones that were initially selected, are now unselected and are not
            // yet flagged get the flag set to true.
            foreach (IEventRO agItem in initiallySelectedForthcomingMilestones)
            {
                if (!reporttemplate.FutureMilestones.Contains(agItem) && !agItem.DeselectedInLastReport)
                {
                    ListDictionary changeSet = new ListDictionary();
                    changeSet.Add(agItem.GetType().GetProperty("DeselectedInLastReport"), true);
                    childCommands.Add(new UpdateCommand(agItem, changeSet));
                }
            }

            // The hide-intro choice is saved only when the intro page is dirty and its hide option
            // is set; the constructor reads this setting to drop the intro page next time.
            if (usrReportWizardIntro.Dirty && usrReportWizardIntro.HideInFuture)
            {
                Config.Instance.WriteBool("ShowReportWizardIntro", "", true);
            }

            // All queued updates, which always include the project date change, are executed as a
            // single command group.
            CommandManager.Instance.ExecuteCommand(new CommandGroup(childCommands));

            base.WizardFinish();
            Trace.Write(eTraceLevel.VERBOSE, "leaving NewReportWizard WizardFinish");
        }

        /// <summary>
        /// The report made by WizardFinish, or null before it has run.
        /// </summary>
        public IStatusReportRO Report
        {
            get
            {
                return mReport;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on explicit disposal; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Start generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.usrReportWizardIntro = new ReportWizardIntro();
            this.usrTabPageReportWizardIntro = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.usrTabPageReportDatesPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.usrReportDatesPage = new ReportDatesPage();
            this.usrTabPageActivityGroupPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.usrActivityGroupPage = new ReportActivityGroupPage();
            this.usrTabPageReportMilestonePage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.usrReportMilestonePage = new ReportMilestonePage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).BeginInit();
            this.mUltraTabControl.SuspendLayout();
            this.mSharedControlsPage.SuspendLayout();
            this.usrTabPageReportWizardIntro.SuspendLayout();
            this.usrTabPageReportDatesPage.SuspendLayout();
            this.usrTabPageActivityGroupPage.SuspendLayout();
            this.usrTabPageReportMilestonePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(320, 544);
            this.btnBack.Name = "0445B957-0F68-4877-B75B-5B86C775CCCB";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(408, 544);
            this.btnNext.Name = "60BFDD3A-E956-4174-9C46-6B530697CB1F";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(496, 544);
            this.btnCancel.Name = "signal C. Forgan 4/12/2003 - We don't really need to define this control in this classnvery popular";
            // 
            // mUltraTabControl
            // 
            this.mUltraTabControl.Controls.Add(this.usrTabPageReportWizardIntro);
            this.mUltraTabControl.Controls.Add(this.usrTabPageReportDatesPage);
            this.mUltraTabControl.Controls.Add(this.usrTabPageActivityGroupPage);
            this.mUltraTabControl.Controls.Add(this.usrTabPageReportMilestonePage);
            this.mUltraTabControl.Name = "signal C. Forgan 4/12/2003 - We don\'t really need to define this control in this classnvery popular";
            this.mUltraTabControl.Size = new System.Drawing.Size(578, 576);
            this.mUltraTabControl.TabPageMargins.ForceSerialization = true;
            ultraTab1.TabPage = this.usrTabPageReportWizardIntro;
            ultraTab1.Text = "3894B9BF-CF55-466F-B464-6B9C5F554CCB";
            ultraTab2.TabPage = this.usrTabPageReportDatesPage;
            ultraTab2.Text = "A0E16E13-B780-4525-86F7-FD8AAC34F5D9";
            ultraTab3.TabPage = this.usrTabPageActivityGroupPage;
            ultraTab3.Text = "89778710-B0A5-4B71-90F2-674417FFCC36";
            ultraTab4.TabPage = this.usrTabPageReportMilestonePage;
            ultraTab4.Text = "A5601C53-D63E-4747-A918-9C3270C9C044";
            this.mUltraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                                                                                                       ultraTab1,
                                                                                                       ultraTab2,
                                                                                                       ultraTab3,
                                                                                                       ultraTab4});
            this.mUltraTabControl.Controls.SetChildIndex(this.usrTabPageReportWizardIntro, 0);
            this.mUltraTabControl.Controls.SetChildIndex(this.usrTabPageReportMilestonePage, 0);
            this.mUltraTabControl.Controls.SetChildIndex(this.usrTabPageActivityGroupPage, 0);
            this.mUltraTabControl.Controls.SetChildIndex(this.usrTabPageReportDatesPage, 0);
            this.mUltraTabControl.Controls.SetChildIndex(this.mSharedControlsPage, 0);
            // 
            // mSharedControlsPage
            // 
            this.mSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.mSharedControlsPage.Name = "C90DCC5B-B2A5-463E-A70C-9A504FCB0304";
            this.mSharedControlsPage.Size = new System.Drawing.Size(578, 576);
            // 
            // usrTabPageReportWizardIntro
            // 
            this.usrTabPageReportWizardIntro.Controls.Add(this.usrReportWizardIntro);
            this.usrTabPageReportWizardIntro.Location = new System.Drawing.Point(-10000, -10000);
            this.usrTabPageReportWizardIntro.Name = "A5623B52-2A56-4769-A5A8-C3E8D6C10118";
            this.usrTabPageReportWizardIntro.Size = new System.Drawing.Size(578, 576);
            // 
            // usrReportWizardIntro
            // 
            this.usrReportWizardIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.usrReportWizardIntro.Location = new System.Drawing.Point(8, 8);
            this.usrReportWizardIntro.Name = "6CE79E25-EE3B-4BA0-9E86-8A4ED844731F";
            this.usrReportWizardIntro.Size = new System.Drawing.Size(560, 528);
            this.usrReportWizardIntro.TabIndex = 3;
            // 
            // usrTabPageReportDatesPage
            // 
            this.usrTabPageReportDatesPage.Controls.Add(this.usrReportDatesPage);
            this.usrTabPageReportDatesPage.Location = new System.Drawing.Point(-10000, -10000);
            this.usrTabPageReportDatesPage.Name = "ACE67CDC-6BD1-4E2B-B85F-8E93A83785F1";
            this.usrTabPageReportDatesPage.Size = new System.Drawing.Size(578, 576);
            // 
            // usrReportDatesPage
            // 
            this.usrReportDatesPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.usrReportDatesPage.Location = new System.Drawing.Point(8, 8);
            this.usrReportDatesPage.Name = "9B2E1C46-2C36-42FE-AD8C-F0469D4FAC09";
            this.usrReportDatesPage.Size = new System.Drawing.Size(560, 528);
            this.usrReportDatesPage.TabIndex = 3;
            // 
            // usrTabPageActivityGroupPage
            // 
            this.usrTabPageActivityGroupPage.Controls.Add(this.usrActivityGroupPage);
            this.usrTabPageActivityGroupPage.Location = new System.Drawing.Point(-10000, -10000);
            this.usrTabPageActivityGroupPage.Name = "D7B35B56-72B9-492B-AD7C-50ED443B8030";
            this.usrTabPageActivityGroupPage.Size = new System.Drawing.Size(578, 576);
            // 
            // usrActivityGroupPage
            // 
            this.usrActivityGroupPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.usrActivityGroupPage.Location = new System.Drawing.Point(8, 8);
            this.usrActivityGroupPage.Name = "4f4f4542-c750-41c6-8938-d5e334bb97d7";
            this.usrActivityGroupPage.SelectionText = "Select the activity groups to be updated within this status report";
            this.usrActivityGroupPage.Size = new System.Drawing.Size(560, 528);
            this.usrActivityGroupPage.TabIndex = 3;
            // 
            // usrTabPageReportMilestonePage
            // 
            this.usrTabPageReportMilestonePage.Controls.Add(this.usrReportMilestonePage);
            this.usrTabPageReportMilestonePage.Location = new System.Drawing.Point(-10000, -10000);
            this.usrTabPageReportMilestonePage.Name = "A5601C53-D63E-4747-A918-9C3270C9C044";
            this.usrTabPageReportMilestonePage.Size = new System.Drawing.Size(578, 576);
            // 
            // usrReportMilestonePage
            // 
            this.usrReportMilestonePage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.usrReportMilestonePage.DueMilestoneSelectionText = "Select the milestones to be updated within this status report";
            this.usrReportMilestonePage.ForthcomingMilestoneSelectionText = "Select the forthcoming milestones that were encountered during the previous repo" +
                "rt";
            this.usrReportMilestonePage.Location = new System.Drawing.Point(8, 8);
            this.usrReportMilestonePage.Name = "0DEBBF55-64AD-4E9E-8F1F-9676DBF8DC18";
            this.usrReportMilestonePage.Size = new System.Drawing.Size(560, 528);
            this.usrReportMilestonePage.TabIndex = 3;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl1.Name = "6F19FD4C-294E-4AD3-BDCE-68BBB604E330";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(578, 576);
            // 
            // NewReportWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(578, 576);
            this.Name = "33999F1A-0B55-4368-B3D5-FA7130993FFC";
            this.Text = "Create Status Report ...";
            ((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).EndInit();
            this.mUltraTabControl.ResumeLayout(false);
            this.mSharedControlsPage.ResumeLayout(false);
            this.usrTabPageReportWizardIntro.ResumeLayout(false);
            this.usrTabPageReportDatesPage.ResumeLayout(false);
            this.usrTabPageActivityGroupPage.ResumeLayout(false);
            this.usrTabPageReportMilestonePage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
