/*
 * A tabbed format dialogue for a timeline control. The constructor creates one hidden page control
 * per tab, adds two tree sections with their items, and maps each item key to its page with
 * RegisterControl, opening on "pageView". Initialise passes the state to the base and keeps it as
 * a TimelineControlState. ValidateDialogue uses that state with the key-events, events, layout and
 * interlaced pages to check whether the control height left over can hold the separate
 * project-process rows. If it cannot, the user is asked to confirm, so Initialise must have
 * received a TimelineControlState before validation reaches that branch.
 */
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.DataModel.UIState;
using TalraBex.Common.MessageBox;
using TalraBex.ResizeLib;
using Infragistics.Win.UltraWinTree;

namespace TalraBex.Dialogues.ControlFormat
{
	public class TimelineControlFormatDialogue : ControlFormatTabbedDialogueBase 
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		// Member Controls
		private TimelineControlFormatFontsPage			mFontsControl;
		/// <summary>
		/// Key events page, registered under "pageProject"; its ShowProjectProcess settings and row
		/// counts decide whether ValidateDialogue runs its height check.
		/// </summary>
		private TimelineControlFormatKeyEventsPage		mProjectControl;
		private TimelineControlFormatEventsPage			mEventsControl;
		/// <summary>
		/// Supplies MinInterlacedAGHeight, the base of the minimum height that ValidateDialogue
		/// tests against.
		/// </summary>
		private TimelineControlFormatLayoutInterlacedPage	mInterlacedLayout;
		private TimelineControlFormatLayoutPage			mLayoutControl;
		private TimelineControlFormatViewPage			mViewControl;
		private TimelineControlFormatGridsPage			mGridsControl;
		private TimelineFormatLegendPage				mLegendControl;
		private TimescaleFormatDateRangePage			mDateRangeControl;
		private TimescaleFormatWorkingWeekPage			mWorkingWeekControl;
		private TimescaleFormatRowsPage					mTimescaleRowsControl;

		/// <summary>
		/// Our working state
		/// </summary>
		private TalraBex.DataModel.UIState.TimelineControlState mState = null;


		/// <summary>
		/// Constructor.
		/// </summary>
		public TimelineControlFormatDialogue()
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimelineControlFormatDialogue.TimelineControlFormatDialogue() - Entered...");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Title
			this.Text = StringCache.Instance["timelineCFTitle"];


			// The Sub Dialogues (Page Cotainers)

			mViewControl				= new TimelineControlFormatViewPage();
			// Every page starts hidden; RegisterControl below ties each one to a tree item key.
			mViewControl.Visible		= false;

			mLayoutControl				= new TimelineControlFormatLayoutPage();
			mLayoutControl.Visible		= false;

			mInterlacedLayout			= new TimelineControlFormatLayoutInterlacedPage();
			mInterlacedLayout.Visible	= false;

			mProjectControl				= new TimelineControlFormatKeyEventsPage();
			mProjectControl.Visible		= false;

			mEventsControl				= new TimelineControlFormatEventsPage();
			mEventsControl.Visible		= false;

			mFontsControl				= new TimelineControlFormatFontsPage(eControlType.TIMELINE);
			mFontsControl.Visible		= false;

			mGridsControl				= new TimelineControlFormatGridsPage();
			mGridsControl.Visible		= false;

			mLegendControl				= new TimelineFormatLegendPage();
			mLegendControl.Visible		= false;

			// The date range page gets an explicit name, size and tab index, and is marked not
			// dirty.
			mDateRangeControl			= new TimescaleFormatDateRangePage();
			mDateRangeControl.Dirty		= false;
			mDateRangeControl.Visible	= false;
			mDateRangeControl.Name		= "mDateRangeControl";
			mDateRangeControl.Size		= new System.Drawing.Size(486, 490);
			mDateRangeControl.TabIndex	= 0;
			// Left with no working-week page, even though one is created just below.
			mDateRangeControl.WorkingWeekPage = null;

			mWorkingWeekControl			= new TimescaleFormatWorkingWeekPage();
			mWorkingWeekControl.Dirty	= false;
			mWorkingWeekControl.Name	= "mWorkingWeekControl";
			mWorkingWeekControl.Visible	= false;
			mWorkingWeekControl.TabIndex= 0;

			mTimescaleRowsControl		= new TimescaleFormatRowsPage(eControlType.TIMELINE);
			mTimescaleRowsControl.Dirty = false;
			mTimescaleRowsControl.Name	= "mTimescaleRowControl";
			mTimescaleRowsControl.Visible = false;
			mTimescaleRowsControl.TabIndex= 0;


			// Tree Sections and Items
			AddTabSection("secLayout", StringCache.Instance["tcsLayout"]);
			// These item keys are reused by RegisterControl and SetDefaultTab, so the strings must
			// match exactly.
			AddTabItem("pageCalendar",		"secLayout", StringCache.Instance["tciCalendar"]);
			AddTabItem("pageTimescaleRows", "secLayout", StringCache.Instance["tciRows"]);
			// The "pageTimeline" key carries the working-week caption and is registered to
			// mWorkingWeekControl, not to a timeline page.
			AddTabItem("pageTimeline",		"secLayout", StringCache.Instance["tciWorkingWeek"]);
			AddTabItem("pageGrids",			"secLayout", StringCache.Instance["tciGrids"]);

			AddTabSection("secFormat",	StringCache.Instance["tcsFormat"]);
			AddTabItem("pageView",			"secFormat", StringCache.Instance["tciView"]);
			AddTabItem("pageProject",		"secFormat", StringCache.Instance["tciKeyEvents"]);
			AddTabItem("pageLayout",		"secFormat", StringCache.Instance["tciLayout"]);
			AddTabItem("pageInterlaced",	"secFormat", StringCache.Instance["tciInterlaced"]);
			AddTabItem("pageEvents",		"secFormat", StringCache.Instance["tciEvents"]);
			AddTabItem("pageFonts",			"secFormat", StringCache.Instance["tciFonts"]);
			AddTabItem("pageLegend",		"secFormat", StringCache.Instance["tciLegend"]);


			// Register the Control / Controls for the Pages
			RegisterControl("pageCalendar",			mDateRangeControl,	StringCache.Instance["pageDatesCF"]);
			RegisterControl("pageTimescaleRows",	mTimescaleRowsControl,			StringCache.Instance["pageRowsCF"]);
			RegisterControl("pageTimeline",			mWorkingWeekControl,			StringCache.Instance["pageTimelineCF"]);

			RegisterControl("pageView",				mViewControl,					StringCache.Instance["pageMainViewCF"]);
			RegisterControl("pageLayout",			mLayoutControl,				StringCache.Instance["pageLayoutCF"]);
			RegisterControl("pageInterlaced",		mInterlacedLayout,				StringCache.Instance["pageInterlacedLayoutCF"]);
			RegisterControl("pageProject",			mProjectControl,				StringCache.Instance["pageKeyEventsCF"]);
			RegisterControl("pageEvents",			mEventsControl,					StringCache.Instance["pageEventsCF"]);
			RegisterControl("pageFonts",			mFontsControl,					StringCache.Instance["pageFontsCF"]);
			RegisterControl("pageGrids",			mGridsControl,					StringCache.Instance["pageGridsCF"]);
			RegisterControl("pageLegend",			mLegendControl,					StringCache.Instance["pageLegendCF"]);

			// The "secFormat" section node is also mapped to the layout page, with an empty
			// caption; "secLayout" gets no such mapping.
			RegisterControl("secFormat", mLayoutControl, "");


			// Must be one of the item keys registered above.
			SetDefaultTab("pageView");	

			Trace.Write(eTraceLevel.VERBOSE, "TimelineControlFormatDialogue.TimelineControlFormatDialogue() - ...Leaving");
		}

		/// <summary>
		/// Get the help string for this dialogue.
		/// </summary>
		public override string GetHelpString()
		{
			// Relative help path returned for every instance of this dialogue.
			return "garrovel_files/dispengines/garrovel_timelinecontrol.htm";
		}

		public override void Initialise(ControlState xiState)
		{
			base.Initialise (xiState);
			// The `as` cast gives null for any other ControlState type, and ValidateDialogue would
			// then fail when it reads mState in the separate-process branch.
			mState = xiState as TimelineControlState;
		}


		/// <summary>
		/// Validation harness for data added into the control. 
		/// Return true if data is good (or user acknowledges it is not good)
		/// </summary>
		public override bool ValidateDialogue()
		{
			// Base validation runs first; the height check below runs only if it passed and the
			// key events page is set to show the project process separately.
			bool result = base.ValidateDialogue();

			if( result == true && mProjectControl.ShowProjectProcess == eShowProjectProcess.SEPARATE )
			{
				// Determine the control height
				float ControlHeight = mState.HeightRatio;

				// Get the state row heights
				float MeetingHeight		= mEventsControl.MeetingHeight * mProjectControl.MeetingRows;
				// Each block's height is the events page's per-row height times the key events
				// page's row count. Heights are treated as fractions of slide height, so pixel
				// amounts are divided by ResizeManager.SlideSize.Height.
				float MilestoneHeight	= mEventsControl.MilestoneHeight * mProjectControl.MilestoneRows;

				if( mProjectControl.ShowProjectProcessMeetings == true )
				{
					// Worked example: HeightRatio 1.0, slide height 500, label 0.04, meetings
					// 0.05×2 rows = 0.1, milestones 0.05×1 = 0.05. After the meetings step: 1.0 −
					// 0.1 − 0.04 − 0.01 = 0.85. After milestones: 0.75. After the calendar label:
					// 0.71. After three 17-pixel borders (0.102): 0.608.
					ControlHeight -= MeetingHeight;

					// Substract the Lanel height
					ControlHeight -= mState.LabelRowHeight;

					// Substract 5 pixels for the Separator we include between the 2 timelines
					if( ResizeManager.SlideSize.Height > 0 )
						ControlHeight -= 5f / ResizeManager.SlideSize.Height;
				}

				// Same deduction as for meetings: the row block, one label row, and a 5-pixel
				// separator when the slide height is known.
				if( mProjectControl.ShowProjectProcessMilestones == true )
				{
					ControlHeight -= MilestoneHeight;

					// Substract the Lanel height
					ControlHeight -= mState.LabelRowHeight;

					// Substract 5 pixels for the Separator we include between the 2 timelines
					if( ResizeManager.SlideSize.Height > 0 )
						ControlHeight -= 5f / ResizeManager.SlideSize.Height;
				}

				// Always substract 1 Lable height for the WW / Calendar
				ControlHeight -= mState.LabelRowHeight;

				// Border around each of the 3 aread
				ControlHeight -= 3 * (17f / ResizeManager.SlideSize.Height);

				// The calculated minimum Interlaced Actual Pos Height
				float MinInterlacedHeight = mInterlacedLayout.MinInterlacedAGHeight * (1 + (2 * mLayoutControl.GutterRowHeight));

				// The calculated minimum Non-Interlaced Actual Pos Height
				float MinNonInterlacedHeight = mLayoutControl.MinimumAGHeight * (1 + (2 * mLayoutControl.GutterRowHeight));

	
				// Check
				if( ControlHeight < (MinInterlacedHeight) + MeetingHeight || 
					ControlHeight < (MinInterlacedHeight) + MilestoneHeight )
				{
					// Prompts
					string Prompt	= StringCache.Instance.GetString("msgRowsRequiredPrompt1");
					// First prompt: the height left over cannot hold the minimum interlaced height
					// plus even one of the two row blocks. In the example, the minimum is 0.2 × (1
					// + 2×0.1) = 0.24 with a gutter of 0.1, and 0.608 is not below either 0.34 or
					// 0.29, so no prompt appears.
					string Caption	= StringCache.Instance.GetString("msgRowsRequiredCaption1");

					// Display the Acknoledgable MessageBox
					SuppressibleMessageBox msg = new SuppressibleMessageBox(Caption, Prompt, MessageBoxButtons.YesNo, new DialogResult[] { DialogResult.Yes }, DialogResult.OK, "FLAG_PROGRESS_MSGBOX_DISPLAYED");
					// Validation passes only if the user answers Yes. Otherwise the result becomes
					// false, even though base validation succeeded.
					result = (msg.Show() == DialogResult.Yes);

					// Show all project rows suppressed
					mState.ProjectProcessSuppressPromptShown = false;
				}
				else if( ControlHeight < MinInterlacedHeight + MeetingHeight + MilestoneHeight )
				{
					// Prompts
					string Prompt	= StringCache.Instance.GetString("msgRowsRequiredPrompt3");
					// Second prompt, with the same caption: each block fits on its own but not
					// both together. In the example the test is 0.608 < 0.24 + 0.1 + 0.05 = 0.39,
					// which is false.
					string Caption	= StringCache.Instance.GetString("msgRowsRequiredCaption1");

					// Display the Acknoledgable MessageBox
					SuppressibleMessageBox msg = new SuppressibleMessageBox(Caption, Prompt, MessageBoxButtons.YesNo, new DialogResult[] { DialogResult.Yes }, DialogResult.OK, "FLAG_PROGRESS_MSGBOX_DISPLAYED");
					result = (msg.Show() == DialogResult.Yes);

					// Show all project rows suppressed
					mState.ProjectProcessSuppressPromptShown = false;
				}
			}

			// When no prompt was shown, this is the base validation result unchanged.
			return result;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimelineControlFormatDialogue.Dispose() - Entered...");

			// Owned components are released only on an explicit dispose, not when called from a
			// finaliser.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// The base dispose runs in both cases, so the inherited form controls are cleaned up
			// too.
			base.Dispose(disposing);

			Trace.Write(eTraceLevel.VERBOSE, "TimelineControlFormatDialogue.Dispose() - ...Leaving");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.SuspendLayout();
			// 
			// stripPages
			// 
			this.stripPages.Location = new System.Drawing.Point(272, 512);
			this.stripPages.Name = "stripPages";
			this.stripPages.Size = new System.Drawing.Size(274, 352);
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 55;
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 54;
			// 
			// TimelineControlFormatDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.Name = "TimelineControlFormatDialogue";
			this.Text = "Calendar";
			this.ResumeLayout(false);
		}
		#endregion

	}
}
