/*
 * Provides a wizard dialog that loads a project's title, manager name, timeline dates and
 * page-header choices into tab pages, and writes the edits back to the project when the user
 * finishes. The constructor sets localised texts and may drop the welcome page, based on a
 * configuration flag. InitialiseWizard must be called with a project before the dialog is used,
 * because it caches the timeline and page-header states that WizardFinish later writes to. The two
 * date pickers are kept at least 14 days and at most the configured maximum apart. While a
 * calendar drop-down is open, the ValueChanged handlers stand down and CloseUp does the correction
 * instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Language;

using TalraBex.ConfigLibrary;

namespace TalraBex.Dialogues.ProjectWizards
{
	/// <summary>
	/// Summary description for ProjectWizard.
	/// </summary>
	public class ProjectWizard : WizardBase
	{
		/// <summary>
		/// Only disposed in Dispose; the designer code shown never adds anything to it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ProjectTab;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl DatesAndWorkingTab;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.CheckBox cbxSkipInFuture;
		private System.Windows.Forms.Label lblWelcomeLine;
		private System.Windows.Forms.Label lblWelcomeNextToContinue;
		private System.Windows.Forms.PictureBox pbxWelcome;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabWelcome;
		private System.Windows.Forms.GroupBox grpTitleAndManager;
		private System.Windows.Forms.Label lblProjectTabTitle;
		private System.Windows.Forms.Label lblProjectManager;
		private System.Windows.Forms.Label lblProjectTitle;
		private System.Windows.Forms.TextBox tbxProjectTitleText;
		private System.Windows.Forms.TextBox tbxProjectManagerText;
		private System.Windows.Forms.Label lblWelcomeExplanation;
		private System.Windows.Forms.Label lblWelcomeTitle;
		private System.Windows.Forms.Label lblProjectTabExplanation;
		private System.Windows.Forms.GroupBox grpDateRangeAndFormat;
		private System.Windows.Forms.Label lblTimelineDateRange;
		private System.Windows.Forms.DateTimePicker dtpTimelineEnd;
		private System.Windows.Forms.DateTimePicker dtpTimelineStart;
		private System.Windows.Forms.Label lblTimelineEndDate;
		private System.Windows.Forms.Label lblTimelineStartDate;
		private System.Windows.Forms.Label lblDateRangeFormat;
		private TalraBex.Dialogues.ControlFormat.TimescaleFormatRowsPage mTimescaleFormatRowsPage;
		private System.Windows.Forms.GroupBox grpMeetingsMilestones;
		private TalraBex.Dialogues.ControlFormat.MeetingsAndMilestonesPage mMeetingsAndMilestonesPage;
		private System.Windows.Forms.GroupBox grpPageHeader;
		private System.Windows.Forms.CheckBox cbxProjectTitle;
		private System.Windows.Forms.CheckBox cbxProjectBullets;
		private System.Windows.Forms.Label lblPageHeaderExplanation;
		private System.Windows.Forms.GroupBox grpActivityGroupRows;
		private TalraBex.Dialogues.ControlFormat.ActivityGroupRows mActivityGroupRows;
		private System.Windows.Forms.Label lblProjectLine;
		private System.Windows.Forms.Label lblTimelineHeaderLine;
		private System.Windows.Forms.Panel pnlProjectTabImage;
		private System.Windows.Forms.Panel pnlTimelineTabImage;
		private System.Windows.Forms.Label lblTimelineTabExplanation;
		private System.Windows.Forms.Label lblTimelineTabTitle;

		/// <summary>
		/// Cached by InitialiseWizard; WizardFinish saves only when this and both state fields
		/// below are non-null.
		/// </summary>
		protected Project mProject;
		protected TimelineControlState mTimelineState;
		private System.Windows.Forms.Label lblProjectHeaderLine;
		private System.Windows.Forms.Label lblWelcomeHeaderLine;
		protected PageHeaderControlState mPageHeaderState;

		/// <summary>
		/// False only while a picker's calendar is dropped down, so the ValueChanged handlers leave
		/// the other picker alone during browsing. It starts true, so values set in code are
		/// corrected at once.
		/// </summary>
		private bool mUpdateDateCalendars = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectWizard"/> class.
		/// </summary>
		public ProjectWizard()
		{
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::Constructor" );
	
			//
			// Required for Designer support.
			//
			InitializeComponent();

			//
			// Initialise Language Specific Strings
			//
			this.Text = StringCache.Instance[ "LStr_ProjectWizard_Title" ];
			// The designer placeholder texts are replaced here with strings looked up by key in
			// StringCache.
			lblWelcomeExplanation.Text = StringCache.Instance[ "LStr_ProjectWizard_WelcomeLine1" ];
			lblWelcomeTitle.Text = StringCache.Instance[ "LStr_ProjectWizard_WelcomeTitle" ];
			lblWelcomeNextToContinue.Text = StringCache.Instance[ "LStr_ProjectWizard_WelcomeLine2" ];
			cbxSkipInFuture.Text = StringCache.Instance[ "LStr_ProjectWizard_SkipInFuture" ];

			lblProjectTitle.Text = StringCache.Instance[ "LStr_ProjectWizard_ProjectTitle" ];
			lblProjectTabTitle.Text = StringCache.Instance[ "LStr_ProjectWizard_ProjectTabTitle" ];
			lblProjectManager.Text = StringCache.Instance[ "LStr_NewProjectWizard_ProjectManager" ];
			lblProjectTabExplanation.Text = StringCache.Instance[ "LStr_ProjectWizard_ProjectTabWelcome" ];

			lblTimelineDateRange.Text = StringCache.Instance[ "LStr_NewProjectWizard_TimelineDateRange" ];
			lblTimelineStartDate.Text = StringCache.Instance[ "LStr_NewProjectWizard_TimelineStartDate" ];
			lblTimelineEndDate.Text = StringCache.Instance[ "LStr_NewProjectWizard_TimelineEndDate" ];
			lblDateRangeFormat.Text = StringCache.Instance[ "LStr_NewProjectWizard_DateRangeFormat" ];
			grpDateRangeAndFormat.Text = StringCache.Instance[ "LStr_ProjectWizard_DateRangeAndFormat" ];
			grpTitleAndManager.Text = StringCache.Instance[ "LStr_ProjectWizard_TitleAndManager" ];

			lblTimelineTabTitle.Text = StringCache.Instance[ "LStr_ProjectWizard_TimelineTabTitle" ];
			lblTimelineTabExplanation.Text = StringCache.Instance[ "LStr_ProjectWizard_TimelineTabWelcome" ];
			lblPageHeaderExplanation.Text = StringCache.Instance[ "LStr_ProjectWizard_PageHeaderExplanation" ];

			grpPageHeader.Text = StringCache.Instance[ "LStr_ProjectWizard_PageHeader" ];
			grpMeetingsMilestones.Text = StringCache.Instance[ "LStr_ProjectWizard_MeetingsMilestones" ];
			grpActivityGroupRows.Text = StringCache.Instance[ "LStr_ProjectWizard_ActivityGroupRows" ];

			// Reuses the same key as lblProjectTitle, so the checkbox and the label read the same
			// text.
			cbxProjectTitle.Text = StringCache.Instance[ "LStr_ProjectWizard_ProjectTitle" ];
			cbxProjectBullets.Text = StringCache.Instance[ "LStr_ProjectWizard_ProjectBullets" ];

			// Defaults to true when the setting is absent. WizardFinish writes false here when the
			// skip box is ticked, so the welcome page control is then removed on later openings.
			bool enableWelcomeScreen = Config.Instance.ReadBool( CommonConstants.CONFIG_SECTION_PROGRAM, CommonConstants.CONFIG_ENABLE_WELCOME_SCREEN, true );
			if ( !enableWelcomeScreen )
			{
				// Remove the Welcome Screen
				mUltraTabControl.Controls.Remove( tabWelcome );
			}

			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::Constructor" );
		}

		/// <summary>
		/// Initialises the wizard.
		/// </summary>
		/// <param name="xiProject">The project.</param>
		public void InitialiseWizard( Project xiProject )
		{
			// xiProject is dereferenced with no null check. Its FULL view must supply a
			// TimelineControlState, because StartDate is read from it below.
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::InitialiseWizard" );
			// if the project is null it could be a new project
			// however we can demand a project in this dialogue

			mProject = xiProject;
			mTimelineState = mProject.ViewState( eViewType.FULL ).GetControlState( eControlType.TIMELINE ) as TimelineControlState;
			mPageHeaderState = mProject.ViewState( eViewType.FULL ).GetControlState( eControlType.PAGE_HEADER ) as PageHeaderControlState;

			// get the project and edit the objects?
			tbxProjectTitleText.Text = mProject.Title;
			// The manager shown is the responsible contact of the first activity group, so the
			// project needs at least one group with a contact. WizardFinish writes the name back
			// to the same place.
			tbxProjectManagerText.Text = mProject.ActivityGroups[ 0 ].ResponsibleContact.Name;

			// The flag is true here, so setting the start first runs the start handler against the
			// end picker's current value. That can move the end picker before the stored end date
			// is assigned on the next line.
			dtpTimelineStart.Value = mTimelineState.StartDate;
			dtpTimelineEnd.Value = mTimelineState.EndDate;

			// Both boxes start ticked whatever the header state holds. Finishing unchanged
			// therefore rebuilds the default title and bullet rows.
			cbxProjectBullets.Checked = true;
			cbxProjectTitle.Checked = true;

			// These pages receive the shared state now, but commit only when WizardFinish calls
			// their SaveChanges.
			mTimescaleFormatRowsPage.Initialise( mTimelineState );
			mMeetingsAndMilestonesPage.Initialise( mTimelineState );

			mActivityGroupRows.Initialise( mProject );
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::InitialiseWizard" );
		}

		/// <summary>
		/// Returns the help string to use for this Wizard page.
		/// </summary>
		/// <returns></returns>
		public override string GetHelpString()
		{
			// return the help string..
			return "/FensaTia/Usage/Using_ProjectWizard.html";
		}

		/// <summary>
		/// Wizards the finish.
		/// </summary>
		protected override void WizardFinish()
		{
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::WizardFinish" );

			// save out everything that has been modified in the 
			// wizard...

			if ( mProject != null && mTimelineState != null && mPageHeaderState != null )
			{
				// Only ever writes false; leaving the box unticked does not turn the welcome page
				// back on.
				if ( cbxSkipInFuture.Checked )
				{
					// Remove the Welcome Screen
					Config.Instance.WriteBool( CommonConstants.CONFIG_SECTION_PROGRAM, CommonConstants.CONFIG_ENABLE_WELCOME_SCREEN, false );
				}

				mProject.Title = tbxProjectTitleText.Text;
				mProject.ActivityGroups[ 0 ].ResponsibleContact.Name = tbxProjectManagerText.Text;

				// just in case they have changed this as well...
				DayOfWeek firstDayInWorkingWeek = mProject.FirstDayInWorkingWeek;

				// The stored dates are the results of these StaticHelpers calls with the project's
				// first working day, not the raw picker values.
				mTimelineState.StartDate = StaticHelpers.StartsOnDayBeforeDate( firstDayInWorkingWeek, dtpTimelineStart.Value );
				mTimelineState.EndDate = StaticHelpers.StartsOnDayAfterDate( firstDayInWorkingWeek, dtpTimelineEnd.Value );

				// Clearing first means the selection holds only what the ticked box adds below;
				// when unticked, it stays empty. The three title ratios sum to 1.0 (0.825 + 0.125
				// + 0.05).
				mPageHeaderState.ClearTitleSelection();
				if ( cbxProjectTitle.Checked )
				{
					mPageHeaderState.AddTitleSelection( 0, new TitleSelectionItem( eTitleType.TITLE_PROJECT, 0.825f ) );
					mPageHeaderState.AddTitleSelection( 1, new TitleSelectionItem( eTitleType.TITLE_ACTIVITY_GROUP, 0.125f ) );
					mPageHeaderState.AddTitleSelection( 2, new TitleSelectionItem( eTitleType.TITLE_ACTIVITY, 0.05f ) );
					mPageHeaderState.StretchTitleSelection();
				}
				// Same clear-then-add pattern; the three bullet ratios sum to 0.75 before
				// StretchBulletSelection runs.
				mPageHeaderState.ClearBulletSelection();
				if ( cbxProjectBullets.Checked )
				{
					mPageHeaderState.AddBulletSelection( 0, new BulletSelectionItem( eBulletType.BULLET_MILESTONES, 0.25f ) );
					mPageHeaderState.AddBulletSelection( 1, new BulletSelectionItem( eBulletType.BULLET_MEETINGS, 0.25f ) );
					mPageHeaderState.AddBulletSelection( 2, new BulletSelectionItem( eBulletType.BULLET_OPEN_ACTIONS, 0.25f ) );
					mPageHeaderState.StretchBulletSelection();
				}

				// Both boxes unticked collapses the header to 0. Title only sets HeightRatio to
				// the title ratio. Bullets only subtracts the title ratio before zeroing it, so
				// the order of the next two lines matters. Example: HeightRatio 0.2 and
				// SlideTitleHeightRatio 0.08 give 0.08 for title only, or 0.12 with a title ratio
				// of 0 for bullets only. Both ticked leaves both ratios unchanged.
				if ( ( !cbxProjectBullets.Checked ) && ( !cbxProjectTitle.Checked) )
				{
					mPageHeaderState.HeightRatio = 0.0f;
				}
				else if ( !cbxProjectBullets.Checked )
				{
					mPageHeaderState.HeightRatio = mPageHeaderState.SlideTitleHeightRatio;
				}
				else if ( !cbxProjectTitle.Checked )
				{
					mPageHeaderState.HeightRatio -= mPageHeaderState.SlideTitleHeightRatio;
					mPageHeaderState.SlideTitleHeightRatio = 0.0f;
				}
				
				// The project's own fields are written before it is made current; the three
				// subpages commit their edits after that.
				Interface.Instance.SetCurrentProject( mProject );
				mTimescaleFormatRowsPage.SaveChanges();
				mMeetingsAndMilestonesPage.SaveChanges();
				mActivityGroupRows.SaveChanges();
			}
			
			// Runs whether or not anything above was saved.
			base.WizardFinish();
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::WizardFinish" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// components is set only by designer code, so it may be null here.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Suspends the start handler's live correction until CloseUp.
		/// </summary>
		private void dtpTimelineStart_DropDown(object sender, System.EventArgs e)
		{
			mUpdateDateCalendars = false;
		}

		private void dtpTimelineStart_CloseUp(object sender, System.EventArgs e)
		{
			// The span is measured once, before either adjustment. Days truncates to whole days
			// and is negative when the end is before the start, which the next test also treats as
			// too short. Example: start 1 Jan and end 10 Jan gives 9, so the end moves to 15 Jan.
			TimeSpan timeline = dtpTimelineEnd.Value - dtpTimelineStart.Value;

			if ( timeline.Days < 14 )
			{
				// Move End.
				dtpTimelineEnd.Value = dtpTimelineStart.Value.AddDays( 14 );
			}

			// Uses the original span, so with a maximum of 14 or more, at most one of the two
			// branches runs.
			if ( timeline.Days > CustomSettings.Timeline.MaximumTimelineDuration )
			{
				// Move End.
				dtpTimelineEnd.Value = dtpTimelineStart.Value.AddDays( CustomSettings.Timeline.MaximumTimelineDuration );
			}

			// Restored only after the adjustment. The end picker's ValueChanged, raised by the
			// assignment above, therefore saw false and did not push the start back.
			mUpdateDateCalendars = true;
		}

		private void dtpTimelineEnd_DropDown(object sender, System.EventArgs e)
		{
			mUpdateDateCalendars = false;
		}

		/// <summary>
		/// Mirror of the start CloseUp, but this one moves the start. Example: end 20 Mar and start
		/// 10 Mar gives 10 days, so the start moves to 6 Mar.
		/// </summary>
		private void dtpTimelineEnd_CloseUp(object sender, System.EventArgs e)
		{
			TimeSpan timeline = dtpTimelineEnd.Value - dtpTimelineStart.Value;

			if ( timeline.Days < 14 )
			{
				// Move Start.
				dtpTimelineStart.Value = dtpTimelineEnd.Value.AddDays( -14 );
			}

			if ( timeline.Days > CustomSettings.Timeline.MaximumTimelineDuration )
			{
				// Move Start.
				dtpTimelineStart.Value = dtpTimelineEnd.Value.AddDays( -CustomSettings.Timeline.MaximumTimelineDuration );
			}

			mUpdateDateCalendars = true;
		}

		/// <summary>
		/// Handles changes made while no calendar is open, such as typing or setting in code.
		/// </summary>
		private void dtpTimelineStart_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::dtpTimelineStart_ValueChanged" );

			if ( mUpdateDateCalendars )
			{
				TimeSpan timeline = dtpTimelineEnd.Value - dtpTimelineStart.Value;

				// Setting the end here raises the end handler with the flag still true. That
				// handler sees a span of exactly 14 or exactly the maximum, so neither branch runs
				// and the handlers do not keep triggering each other.
				if ( timeline.Days < 14 )
				{
					// Move End.
					dtpTimelineEnd.Value = dtpTimelineStart.Value.AddDays( 14 );
				}

				if ( timeline.Days > CustomSettings.Timeline.MaximumTimelineDuration )
				{
					// Move End.
					dtpTimelineEnd.Value = dtpTimelineStart.Value.AddDays( CustomSettings.Timeline.MaximumTimelineDuration );
				}
			}

			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::dtpTimelineStart_ValueChanged" );
		}

		/// <summary>
		/// Same clamping as the start handler, but it moves the start picker so the end value the
		/// user chose is kept.
		/// </summary>
		protected void dtpTimelineEnd_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::dtpTimelineEnd_ValueChanged" );

			if ( mUpdateDateCalendars )
			{
				TimeSpan timeline = dtpTimelineEnd.Value - dtpTimelineStart.Value;

				if ( timeline.Days < 14 )
				{
					// Move Start.
					dtpTimelineStart.Value = dtpTimelineEnd.Value.AddDays( -14 );
				}

				if ( timeline.Days > CustomSettings.Timeline.MaximumTimelineDuration )
				{
					// Move Start.
					dtpTimelineStart.Value = dtpTimelineEnd.Value.AddDays( -CustomSettings.Timeline.MaximumTimelineDuration );
				}
			}

			Trace.Write( eTraceLevel.DIALOGUE, "ProjectWizard::dtpTimelineEnd_ValueChanged" );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ProjectWizard ) );
			this.tabWelcome = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblWelcomeHeaderLine = new System.Windows.Forms.Label();
			this.lblWelcomeExplanation = new System.Windows.Forms.Label();
			this.cbxSkipInFuture = new System.Windows.Forms.CheckBox();
			this.lblWelcomeLine = new System.Windows.Forms.Label();
			this.lblWelcomeNextToContinue = new System.Windows.Forms.Label();
			this.pbxWelcome = new System.Windows.Forms.PictureBox();
			this.lblWelcomeTitle = new System.Windows.Forms.Label();
			this.ProjectTab = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblProjectHeaderLine = new System.Windows.Forms.Label();
			this.grpDateRangeAndFormat = new System.Windows.Forms.GroupBox();
			this.lblDateRangeFormat = new System.Windows.Forms.Label();
			this.mTimescaleFormatRowsPage = new TalraBex.Dialogues.ControlFormat.TimescaleFormatRowsPage( eControlType.TIMELINE );
			this.dtpTimelineEnd = new System.Windows.Forms.DateTimePicker();
			this.dtpTimelineStart = new System.Windows.Forms.DateTimePicker();
			this.lblTimelineEndDate = new System.Windows.Forms.Label();
			this.lblTimelineStartDate = new System.Windows.Forms.Label();
			this.lblTimelineDateRange = new System.Windows.Forms.Label();
			this.grpTitleAndManager = new System.Windows.Forms.GroupBox();
			this.tbxProjectManagerText = new System.Windows.Forms.TextBox();
			this.lblProjectTitle = new System.Windows.Forms.Label();
			this.tbxProjectTitleText = new System.Windows.Forms.TextBox();
			this.lblProjectManager = new System.Windows.Forms.Label();
			this.pnlProjectTabImage = new System.Windows.Forms.Panel();
			this.lblProjectTabExplanation = new System.Windows.Forms.Label();
			this.lblProjectTabTitle = new System.Windows.Forms.Label();
			this.lblProjectLine = new System.Windows.Forms.Label();
			this.DatesAndWorkingTab = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grpActivityGroupRows = new System.Windows.Forms.GroupBox();
			this.mActivityGroupRows = new TalraBex.Dialogues.ControlFormat.ActivityGroupRows();
			this.grpPageHeader = new System.Windows.Forms.GroupBox();
			this.lblPageHeaderExplanation = new System.Windows.Forms.Label();
			this.cbxProjectBullets = new System.Windows.Forms.CheckBox();
			this.cbxProjectTitle = new System.Windows.Forms.CheckBox();
			this.grpMeetingsMilestones = new System.Windows.Forms.GroupBox();
			this.mMeetingsAndMilestonesPage = new TalraBex.Dialogues.ControlFormat.MeetingsAndMilestonesPage();
			this.pnlTimelineTabImage = new System.Windows.Forms.Panel();
			this.lblTimelineTabExplanation = new System.Windows.Forms.Label();
			this.lblTimelineTabTitle = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.lblTimelineHeaderLine = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).BeginInit();
			this.mUltraTabControl.SuspendLayout();
			this.tabWelcome.SuspendLayout();
			this.ProjectTab.SuspendLayout();
			this.grpDateRangeAndFormat.SuspendLayout();
			this.grpTitleAndManager.SuspendLayout();
			this.pnlProjectTabImage.SuspendLayout();
			this.DatesAndWorkingTab.SuspendLayout();
			this.grpActivityGroupRows.SuspendLayout();
			this.grpPageHeader.SuspendLayout();
			this.grpMeetingsMilestones.SuspendLayout();
			this.pnlTimelineTabImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point( 212, 550 );
			this.btnBack.Name = "btnBack";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point( 300, 550 );
			this.btnNext.Name = "btnNext";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 388, 550 );
			this.btnCancel.Name = "btnCancel";
			// 
			// mUltraTabControl
			// 
			this.mUltraTabControl.Controls.Add( this.ProjectTab );
			this.mUltraTabControl.Controls.Add( this.DatesAndWorkingTab );
			this.mUltraTabControl.Controls.Add( this.tabWelcome );
			this.mUltraTabControl.Name = "mUltraTabControl";
			this.mUltraTabControl.Size = new System.Drawing.Size( 494, 584 );
			this.mUltraTabControl.TabPageMargins.ForceSerialization = true;
			ultraTab1.TabPage = this.tabWelcome;
			ultraTab1.Text = "Welcome";
			ultraTab2.TabPage = this.ProjectTab;
			ultraTab2.Text = "Project";
			ultraTab3.TabPage = this.DatesAndWorkingTab;
			ultraTab3.Text = "Dates";
			this.mUltraTabControl.Tabs.AddRange( new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3} );
			this.mUltraTabControl.Controls.SetChildIndex( this.tabWelcome, 0 );
			this.mUltraTabControl.Controls.SetChildIndex( this.DatesAndWorkingTab, 0 );
			this.mUltraTabControl.Controls.SetChildIndex( this.ProjectTab, 0 );
			this.mUltraTabControl.Controls.SetChildIndex( this.mSharedControlsPage, 0 );
			// 
			// mSharedControlsPage
			// 
			this.mSharedControlsPage.Location = new System.Drawing.Point( -10000, -10000 );
			this.mSharedControlsPage.Name = "mSharedControlsPage";
			this.mSharedControlsPage.Size = new System.Drawing.Size( 494, 584 );
			// 
			// tabWelcome
			// 
			this.tabWelcome.Controls.Add( this.lblWelcomeHeaderLine );
			this.tabWelcome.Controls.Add( this.lblWelcomeExplanation );
			this.tabWelcome.Controls.Add( this.cbxSkipInFuture );
			this.tabWelcome.Controls.Add( this.lblWelcomeLine );
			this.tabWelcome.Controls.Add( this.lblWelcomeNextToContinue );
			this.tabWelcome.Controls.Add( this.pbxWelcome );
			this.tabWelcome.Controls.Add( this.lblWelcomeTitle );
			this.tabWelcome.Location = new System.Drawing.Point( 0, 0 );
			this.tabWelcome.Name = "tabWelcome";
			this.tabWelcome.Size = new System.Drawing.Size( 494, 584 );
			// 
			// lblWelcomeHeaderLine
			// 
			this.lblWelcomeHeaderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblWelcomeHeaderLine.Location = new System.Drawing.Point( 160, 52 );
			this.lblWelcomeHeaderLine.Name = "lblWelcomeHeaderLine";
			this.lblWelcomeHeaderLine.Size = new System.Drawing.Size( 304, 2 );
			this.lblWelcomeHeaderLine.TabIndex = 25;
			this.lblWelcomeHeaderLine.Text = "label1";
			// 
			// lblWelcomeExplanation
			// 
			this.lblWelcomeExplanation.Location = new System.Drawing.Point( 160, 62 );
			this.lblWelcomeExplanation.Name = "lblWelcomeExplanation";
			this.lblWelcomeExplanation.Size = new System.Drawing.Size( 316, 406 );
			this.lblWelcomeExplanation.TabIndex = 9;
			this.lblWelcomeExplanation.Text = "label3";
			// 
			// cbxSkipInFuture
			// 
			this.cbxSkipInFuture.Location = new System.Drawing.Point( 160, 502 );
			this.cbxSkipInFuture.Name = "cbxSkipInFuture";
			this.cbxSkipInFuture.Size = new System.Drawing.Size( 316, 20 );
			this.cbxSkipInFuture.TabIndex = 8;
			this.cbxSkipInFuture.Text = "Skip this screen in future.";
			// 
			// lblWelcomeLine
			// 
			this.lblWelcomeLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblWelcomeLine.Location = new System.Drawing.Point( 10, 536 );
			this.lblWelcomeLine.Name = "lblWelcomeLine";
			this.lblWelcomeLine.Size = new System.Drawing.Size( 470, 2 );
			this.lblWelcomeLine.TabIndex = 7;
			this.lblWelcomeLine.Text = "label1";
			// 
			// lblWelcomeNextToContinue
			// 
			this.lblWelcomeNextToContinue.Location = new System.Drawing.Point( 160, 476 );
			this.lblWelcomeNextToContinue.Name = "lblWelcomeNextToContinue";
			this.lblWelcomeNextToContinue.Size = new System.Drawing.Size( 316, 20 );
			this.lblWelcomeNextToContinue.TabIndex = 6;
			this.lblWelcomeNextToContinue.Text = "label2";
			// 
			// pbxWelcome
			// 
			this.pbxWelcome.Image = ( (System.Drawing.Image)( resources.GetObject( "pbxWelcome.Image" ) ) );
			this.pbxWelcome.Location = new System.Drawing.Point( 10, 10 );
			this.pbxWelcome.Name = "pbxWelcome";
			this.pbxWelcome.Size = new System.Drawing.Size( 130, 516 );
			this.pbxWelcome.TabIndex = 5;
			this.pbxWelcome.TabStop = false;
			// 
			// lblWelcomeTitle
			// 
			this.lblWelcomeTitle.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblWelcomeTitle.Location = new System.Drawing.Point( 160, 25 );
			this.lblWelcomeTitle.Name = "lblWelcomeTitle";
			this.lblWelcomeTitle.Size = new System.Drawing.Size( 320, 20 );
			this.lblWelcomeTitle.TabIndex = 4;
			this.lblWelcomeTitle.Text = "Welcome to FensaTia.";
			// 
			// ProjectTab
			// 
			this.ProjectTab.Controls.Add( this.lblProjectHeaderLine );
			this.ProjectTab.Controls.Add( this.grpDateRangeAndFormat );
			this.ProjectTab.Controls.Add( this.grpTitleAndManager );
			this.ProjectTab.Controls.Add( this.pnlProjectTabImage );
			this.ProjectTab.Controls.Add( this.lblProjectLine );
			this.ProjectTab.Controls.Add( this.btnCancel );
			this.ProjectTab.Controls.Add( this.btnNext );
			this.ProjectTab.Controls.Add( this.btnBack );
			this.ProjectTab.Location = new System.Drawing.Point( -10000, -10000 );
			this.ProjectTab.Name = "ProjectTab";
			this.ProjectTab.Size = new System.Drawing.Size( 494, 584 );
			this.ProjectTab.Controls.SetChildIndex( this.btnBack, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.btnNext, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.btnCancel, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.lblProjectLine, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.pnlProjectTabImage, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.grpTitleAndManager, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.grpDateRangeAndFormat, 0 );
			this.ProjectTab.Controls.SetChildIndex( this.lblProjectHeaderLine, 0 );
			// 
			// lblProjectHeaderLine
			// 
			this.lblProjectHeaderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblProjectHeaderLine.Location = new System.Drawing.Point( 10, 84 );
			this.lblProjectHeaderLine.Name = "lblProjectHeaderLine";
			this.lblProjectHeaderLine.Size = new System.Drawing.Size( 474, 2 );
			this.lblProjectHeaderLine.TabIndex = 24;
			this.lblProjectHeaderLine.Text = "label1";
			// 
			// grpDateRangeAndFormat
			// 
			this.grpDateRangeAndFormat.Controls.Add( this.lblDateRangeFormat );
			this.grpDateRangeAndFormat.Controls.Add( this.mTimescaleFormatRowsPage );
			this.grpDateRangeAndFormat.Controls.Add( this.dtpTimelineEnd );
			this.grpDateRangeAndFormat.Controls.Add( this.dtpTimelineStart );
			this.grpDateRangeAndFormat.Controls.Add( this.lblTimelineEndDate );
			this.grpDateRangeAndFormat.Controls.Add( this.lblTimelineStartDate );
			this.grpDateRangeAndFormat.Controls.Add( this.lblTimelineDateRange );
			this.grpDateRangeAndFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDateRangeAndFormat.Location = new System.Drawing.Point( 10, 182 );
			this.grpDateRangeAndFormat.Name = "grpDateRangeAndFormat";
			this.grpDateRangeAndFormat.Size = new System.Drawing.Size( 474, 338 );
			this.grpDateRangeAndFormat.TabIndex = 23;
			this.grpDateRangeAndFormat.TabStop = false;
			this.grpDateRangeAndFormat.Text = "Date Range and Format";
			// 
			// lblDateRangeFormat
			// 
			this.lblDateRangeFormat.Location = new System.Drawing.Point( 10, 76 );
			this.lblDateRangeFormat.Name = "lblDateRangeFormat";
			this.lblDateRangeFormat.Size = new System.Drawing.Size( 436, 24 );
			this.lblDateRangeFormat.TabIndex = 34;
			this.lblDateRangeFormat.Text = "Date Range Format";
			// 
			// mTimescaleFormatRowsPage
			// 
			this.mTimescaleFormatRowsPage.Dirty = false;
			this.mTimescaleFormatRowsPage.Location = new System.Drawing.Point( 12, 110 );
			this.mTimescaleFormatRowsPage.Name = "mTimescaleFormatRowsPage";
			this.mTimescaleFormatRowsPage.Size = new System.Drawing.Size( 434, 218 );
			this.mTimescaleFormatRowsPage.TabIndex = 33;
			// 
			// dtpTimelineEnd
			// 
			this.dtpTimelineEnd.Location = new System.Drawing.Point( 274, 42 );
			this.dtpTimelineEnd.Name = "dtpTimelineEnd";
			this.dtpTimelineEnd.Size = new System.Drawing.Size( 134, 20 );
			this.dtpTimelineEnd.TabIndex = 32;
			this.dtpTimelineEnd.DropDown += new System.EventHandler( this.dtpTimelineEnd_DropDown );
			this.dtpTimelineEnd.CloseUp += new System.EventHandler( this.dtpTimelineEnd_CloseUp );
			this.dtpTimelineEnd.ValueChanged += new System.EventHandler( this.dtpTimelineEnd_ValueChanged );
			// 
			// dtpTimelineStart
			// 
			this.dtpTimelineStart.Location = new System.Drawing.Point( 58, 42 );
			this.dtpTimelineStart.Name = "dtpTimelineStart";
			this.dtpTimelineStart.Size = new System.Drawing.Size( 134, 20 );
			this.dtpTimelineStart.TabIndex = 31;
			this.dtpTimelineStart.DropDown += new System.EventHandler( this.dtpTimelineStart_DropDown );
			this.dtpTimelineStart.CloseUp += new System.EventHandler( this.dtpTimelineStart_CloseUp );
			this.dtpTimelineStart.ValueChanged += new System.EventHandler( this.dtpTimelineStart_ValueChanged );
			// 
			// lblTimelineEndDate
			// 
			this.lblTimelineEndDate.Location = new System.Drawing.Point( 226, 44 );
			this.lblTimelineEndDate.Name = "lblTimelineEndDate";
			this.lblTimelineEndDate.Size = new System.Drawing.Size( 40, 20 );
			this.lblTimelineEndDate.TabIndex = 30;
			this.lblTimelineEndDate.Text = "End";
			// 
			// lblTimelineStartDate
			// 
			this.lblTimelineStartDate.Location = new System.Drawing.Point( 10, 44 );
			this.lblTimelineStartDate.Name = "lblTimelineStartDate";
			this.lblTimelineStartDate.Size = new System.Drawing.Size( 40, 20 );
			this.lblTimelineStartDate.TabIndex = 29;
			this.lblTimelineStartDate.Text = "Start";
			// 
			// lblTimelineDateRange
			// 
			this.lblTimelineDateRange.Location = new System.Drawing.Point( 10, 20 );
			this.lblTimelineDateRange.Name = "lblTimelineDateRange";
			this.lblTimelineDateRange.Size = new System.Drawing.Size( 444, 20 );
			this.lblTimelineDateRange.TabIndex = 0;
			this.lblTimelineDateRange.Text = "Timeline Date Range";
			// 
			// grpTitleAndManager
			// 
			this.grpTitleAndManager.Controls.Add( this.tbxProjectManagerText );
			this.grpTitleAndManager.Controls.Add( this.lblProjectTitle );
			this.grpTitleAndManager.Controls.Add( this.tbxProjectTitleText );
			this.grpTitleAndManager.Controls.Add( this.lblProjectManager );
			this.grpTitleAndManager.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpTitleAndManager.Location = new System.Drawing.Point( 10, 96 );
			this.grpTitleAndManager.Name = "grpTitleAndManager";
			this.grpTitleAndManager.Size = new System.Drawing.Size( 474, 76 );
			this.grpTitleAndManager.TabIndex = 22;
			this.grpTitleAndManager.TabStop = false;
			this.grpTitleAndManager.Text = "Title and Manager";
			// 
			// tbxProjectManagerText
			// 
			this.tbxProjectManagerText.Location = new System.Drawing.Point( 110, 46 );
			this.tbxProjectManagerText.Name = "tbxProjectManagerText";
			this.tbxProjectManagerText.Size = new System.Drawing.Size( 194, 20 );
			this.tbxProjectManagerText.TabIndex = 6;
			this.tbxProjectManagerText.Text = "";
			// 
			// lblProjectTitle
			// 
			this.lblProjectTitle.Location = new System.Drawing.Point( 10, 20 );
			this.lblProjectTitle.Name = "lblProjectTitle";
			this.lblProjectTitle.Size = new System.Drawing.Size( 90, 20 );
			this.lblProjectTitle.TabIndex = 4;
			this.lblProjectTitle.Text = "Project Title";
			// 
			// tbxProjectTitleText
			// 
			this.tbxProjectTitleText.Location = new System.Drawing.Point( 110, 20 );
			this.tbxProjectTitleText.Name = "tbxProjectTitleText";
			this.tbxProjectTitleText.Size = new System.Drawing.Size( 194, 20 );
			this.tbxProjectTitleText.TabIndex = 3;
			this.tbxProjectTitleText.Text = "";
			// 
			// lblProjectManager
			// 
			this.lblProjectManager.Location = new System.Drawing.Point( 10, 46 );
			this.lblProjectManager.Name = "lblProjectManager";
			this.lblProjectManager.Size = new System.Drawing.Size( 90, 20 );
			this.lblProjectManager.TabIndex = 5;
			this.lblProjectManager.Text = "Manager";
			// 
			// pnlProjectTabImage
			// 
			this.pnlProjectTabImage.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlProjectTabImage.BackgroundImage" ) ) );
			this.pnlProjectTabImage.Controls.Add( this.lblProjectTabExplanation );
			this.pnlProjectTabImage.Controls.Add( this.lblProjectTabTitle );
			this.pnlProjectTabImage.Location = new System.Drawing.Point( 10, 10 );
			this.pnlProjectTabImage.Name = "pnlProjectTabImage";
			this.pnlProjectTabImage.Size = new System.Drawing.Size( 474, 66 );
			this.pnlProjectTabImage.TabIndex = 21;
			// 
			// lblProjectTabExplanation
			// 
			this.lblProjectTabExplanation.BackColor = System.Drawing.Color.Transparent;
			this.lblProjectTabExplanation.Location = new System.Drawing.Point( 8, 26 );
			this.lblProjectTabExplanation.Name = "lblProjectTabExplanation";
			this.lblProjectTabExplanation.Size = new System.Drawing.Size( 452, 34 );
			this.lblProjectTabExplanation.TabIndex = 1;
			this.lblProjectTabExplanation.Text = "Explanation about ...";
			// 
			// lblProjectTabTitle
			// 
			this.lblProjectTabTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblProjectTabTitle.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblProjectTabTitle.Location = new System.Drawing.Point( 8, 6 );
			this.lblProjectTabTitle.Name = "lblProjectTabTitle";
			this.lblProjectTabTitle.Size = new System.Drawing.Size( 210, 20 );
			this.lblProjectTabTitle.TabIndex = 0;
			this.lblProjectTabTitle.Text = "Create a new Project.";
			// 
			// lblProjectLine
			// 
			this.lblProjectLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblProjectLine.Location = new System.Drawing.Point( 10, 536 );
			this.lblProjectLine.Name = "lblProjectLine";
			this.lblProjectLine.Size = new System.Drawing.Size( 472, 2 );
			this.lblProjectLine.TabIndex = 13;
			this.lblProjectLine.Text = "label1";
			// 
			// DatesAndWorkingTab
			// 
			this.DatesAndWorkingTab.Controls.Add( this.grpActivityGroupRows );
			this.DatesAndWorkingTab.Controls.Add( this.grpPageHeader );
			this.DatesAndWorkingTab.Controls.Add( this.grpMeetingsMilestones );
			this.DatesAndWorkingTab.Controls.Add( this.pnlTimelineTabImage );
			this.DatesAndWorkingTab.Controls.Add( this.label28 );
			this.DatesAndWorkingTab.Controls.Add( this.lblTimelineHeaderLine );
			this.DatesAndWorkingTab.Location = new System.Drawing.Point( -10000, -10000 );
			this.DatesAndWorkingTab.Name = "DatesAndWorkingTab";
			this.DatesAndWorkingTab.Size = new System.Drawing.Size( 494, 584 );
			// 
			// grpActivityGroupRows
			// 
			this.grpActivityGroupRows.Controls.Add( this.mActivityGroupRows );
			this.grpActivityGroupRows.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpActivityGroupRows.Location = new System.Drawing.Point( 10, 442 );
			this.grpActivityGroupRows.Name = "grpActivityGroupRows";
			this.grpActivityGroupRows.Size = new System.Drawing.Size( 474, 78 );
			this.grpActivityGroupRows.TabIndex = 50;
			this.grpActivityGroupRows.TabStop = false;
			this.grpActivityGroupRows.Text = "Activity Groups";
			// 
			// mActivityGroupRows
			// 
			this.mActivityGroupRows.Dirty = false;
			this.mActivityGroupRows.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mActivityGroupRows.Location = new System.Drawing.Point( 3, 16 );
			this.mActivityGroupRows.Name = "mActivityGroupRows";
			this.mActivityGroupRows.Size = new System.Drawing.Size( 468, 59 );
			this.mActivityGroupRows.TabIndex = 0;
			// 
			// grpPageHeader
			// 
			this.grpPageHeader.Controls.Add( this.lblPageHeaderExplanation );
			this.grpPageHeader.Controls.Add( this.cbxProjectBullets );
			this.grpPageHeader.Controls.Add( this.cbxProjectTitle );
			this.grpPageHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPageHeader.Location = new System.Drawing.Point( 10, 96 );
			this.grpPageHeader.Name = "grpPageHeader";
			this.grpPageHeader.Size = new System.Drawing.Size( 474, 106 );
			this.grpPageHeader.TabIndex = 49;
			this.grpPageHeader.TabStop = false;
			this.grpPageHeader.Text = "Page Header";
			// 
			// lblPageHeaderExplanation
			// 
			this.lblPageHeaderExplanation.Location = new System.Drawing.Point( 8, 20 );
			this.lblPageHeaderExplanation.Name = "lblPageHeaderExplanation";
			this.lblPageHeaderExplanation.Size = new System.Drawing.Size( 460, 32 );
			this.lblPageHeaderExplanation.TabIndex = 43;
			this.lblPageHeaderExplanation.Text = "label4";
			// 
			// cbxProjectBullets
			// 
			this.cbxProjectBullets.Location = new System.Drawing.Point( 10, 80 );
			this.cbxProjectBullets.Name = "cbxProjectBullets";
			this.cbxProjectBullets.Size = new System.Drawing.Size( 220, 20 );
			this.cbxProjectBullets.TabIndex = 44;
			this.cbxProjectBullets.Text = "cbxPageHeaderBullets";
			// 
			// cbxProjectTitle
			// 
			this.cbxProjectTitle.Location = new System.Drawing.Point( 10, 56 );
			this.cbxProjectTitle.Name = "cbxProjectTitle";
			this.cbxProjectTitle.Size = new System.Drawing.Size( 220, 20 );
			this.cbxProjectTitle.TabIndex = 45;
			this.cbxProjectTitle.Text = "cbxPageHeaderTitle";
			// 
			// grpMeetingsMilestones
			// 
			this.grpMeetingsMilestones.Controls.Add( this.mMeetingsAndMilestonesPage );
			this.grpMeetingsMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpMeetingsMilestones.Location = new System.Drawing.Point( 10, 212 );
			this.grpMeetingsMilestones.Name = "grpMeetingsMilestones";
			this.grpMeetingsMilestones.Size = new System.Drawing.Size( 474, 220 );
			this.grpMeetingsMilestones.TabIndex = 48;
			this.grpMeetingsMilestones.TabStop = false;
			this.grpMeetingsMilestones.Text = "Meetings and Milestones";
			// 
			// mMeetingsAndMilestonesPage
			// 
			this.mMeetingsAndMilestonesPage.Dirty = false;
			this.mMeetingsAndMilestonesPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mMeetingsAndMilestonesPage.Location = new System.Drawing.Point( 3, 16 );
			this.mMeetingsAndMilestonesPage.Name = "mMeetingsAndMilestonesPage";
			this.mMeetingsAndMilestonesPage.Size = new System.Drawing.Size( 468, 201 );
			this.mMeetingsAndMilestonesPage.TabIndex = 47;
			// 
			// pnlTimelineTabImage
			// 
			this.pnlTimelineTabImage.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlTimelineTabImage.BackgroundImage" ) ) );
			this.pnlTimelineTabImage.Controls.Add( this.lblTimelineTabExplanation );
			this.pnlTimelineTabImage.Controls.Add( this.lblTimelineTabTitle );
			this.pnlTimelineTabImage.Location = new System.Drawing.Point( 10, 10 );
			this.pnlTimelineTabImage.Name = "pnlTimelineTabImage";
			this.pnlTimelineTabImage.Size = new System.Drawing.Size( 474, 66 );
			this.pnlTimelineTabImage.TabIndex = 42;
			// 
			// lblTimelineTabExplanation
			// 
			this.lblTimelineTabExplanation.BackColor = System.Drawing.Color.Transparent;
			this.lblTimelineTabExplanation.Location = new System.Drawing.Point( 8, 26 );
			this.lblTimelineTabExplanation.Name = "lblTimelineTabExplanation";
			this.lblTimelineTabExplanation.Size = new System.Drawing.Size( 452, 34 );
			this.lblTimelineTabExplanation.TabIndex = 1;
			this.lblTimelineTabExplanation.Text = "Page Settings.";
			// 
			// lblTimelineTabTitle
			// 
			this.lblTimelineTabTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTimelineTabTitle.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblTimelineTabTitle.Location = new System.Drawing.Point( 8, 6 );
			this.lblTimelineTabTitle.Name = "lblTimelineTabTitle";
			this.lblTimelineTabTitle.Size = new System.Drawing.Size( 210, 20 );
			this.lblTimelineTabTitle.TabIndex = 0;
			this.lblTimelineTabTitle.Text = "Timeline Settings.";
			// 
			// label28
			// 
			this.label28.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label28.Location = new System.Drawing.Point( 10, 536 );
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size( 474, 2 );
			this.label28.TabIndex = 41;
			this.label28.Text = "label28";
			// 
			// lblTimelineHeaderLine
			// 
			this.lblTimelineHeaderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTimelineHeaderLine.Location = new System.Drawing.Point( 10, 84 );
			this.lblTimelineHeaderLine.Name = "lblTimelineHeaderLine";
			this.lblTimelineHeaderLine.Size = new System.Drawing.Size( 474, 2 );
			this.lblTimelineHeaderLine.TabIndex = 22;
			this.lblTimelineHeaderLine.Text = "label1";
			// 
			// ProjectWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size( 494, 584 );
			this.Name = "ProjectWizard";
			this.Text = "Initial Project Wizard";
			((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).EndInit();
			this.mUltraTabControl.ResumeLayout( false );
			this.tabWelcome.ResumeLayout( false );
			this.ProjectTab.ResumeLayout( false );
			this.grpDateRangeAndFormat.ResumeLayout( false );
			this.grpTitleAndManager.ResumeLayout( false );
			this.pnlProjectTabImage.ResumeLayout( false );
			this.DatesAndWorkingTab.ResumeLayout( false );
			this.grpActivityGroupRows.ResumeLayout( false );
			this.grpPageHeader.ResumeLayout( false );
			this.grpMeetingsMilestones.ResumeLayout( false );
			this.pnlTimelineTabImage.ResumeLayout( false );
			this.ResumeLayout( false );
        }
		#endregion
	}
}
