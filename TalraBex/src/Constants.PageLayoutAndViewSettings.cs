using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TalraBex
{
	/// <summary>
	/// General application constants
	/// </summary>
    public partial class Constants
    {
        /// <summary>
        /// Constants related to TalraBex settings.
        /// </summary>
        public partial class Settings
        {
            /// <summary>
            /// Positional and behavioural settings.
            /// </summary>
            public partial class PageLayout
            {
                /// <summary>
                /// Constants related to the {@code TalraBex.Forms.Pages.Summary} class.
                /// </summary>
                public class ActivityGroupDetail
                {
                    /// <summary>
                    /// Page header panel title format string.
                    /// <para>Parameters:</para>
                    /// <list type="number">
                    /// <item>Activity group name</item>
                    /// <item>Owner name (or "Multiple owners")</item>
                    /// <item>Page number</item>
                    /// <item>Total number of pages</item>
                    /// </list>
                    /// </summary>
                    public const string PAGECONTROL_ACTIVITYGROUPDETAIL_TITLE = " {0} Detail - by {1} - [Page {2} of {3}]";
                    

                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the {@link Summary} class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_ACTIVITYGROUPDETAILCONTROL_LEFTRATIO = 0.0f;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the {@link Summary} class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_ACTIVITYGROUPDETAILCONTROL_TOPRATIO = 0.0f;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the {@link Summary} class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_ACTIVITYGROUPDETAILCONTROL_WIDTHRATIO = 1.0f;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the {@link Summary} class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_ACTIVITYGROUPDETAILCONTROL_HEIGHTRATIO = 0.95f;

                    /// <summary>
                    /// Share of the header width for the activity group status area: 0.25 of a
                    /// 1000-pixel-wide header gives 250 pixels. This is a public const, so its
                    /// value is compiled into every assembly that reads it, and those assemblies
                    /// must be rebuilt to pick up a change.
                    /// </summary>
                    public const float HEADER_AG_STATUS_WIDTH_RATIO = 0.25f;
                    /// <summary>
                    /// Fixed pixel width, unlike the ratio above, so the status combo box does not
                    /// grow or shrink with the header. At 100 it is twice the width of the
                    /// performance combo box.
                    /// </summary>
                    public const int HEADER_AG_STATUS_COMBO_WIDTH = 100;
                    /// <summary>
                    /// Fixed pixel width for the performance combo box, half the width of the
                    /// status combo box. On a header narrow enough that 0.25 of its width is under
                    /// 150 pixels, the two combo boxes together are wider than the status area.
                    /// </summary>
                    public const int HEADER_AG_PERFORMANCE_COMBO_WIDTH = 50;

                    /// <summary>
                    /// Proportional height to client height of page header.
                    /// </summary>
                    public const float PAGECONTROL_AGDETAIL_MAX_HEADER_HEIGHT_RATIO = 0.25f;
                    
                    /// <summary>
                    /// Font size
                    /// </summary>
                    public const float ACTIVITYGROUPDETAIL_FONT_SIZE = 10;
                                                            
                    /// <summary>
                    /// Proportional height to client height of the timeline for the <see cref="Summary"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_TIMELINECONTROL_HEIGHT_RATIO = 0.35f;
                    /// <summary>
                    /// Used to position the timepicker bottom-right inside the inclosing panel.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_TIMELINEDATEPICKER_WIDTH_RATIO = 0.1f;
                    /// <summary>
                    /// Status panel font size
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_STATUSCONTROL_FONTSIZE = 8.5f;
                    /// <summary>
                    /// Status panel combobox font size
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_STATUSCONTROL_COMBO_FONTSIZE = 8.5f;
                    /// <summary>
                    /// Proportional height to client height of the page header for the <see cref="Summary"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_HEADER_MAX_HEIGHT_RATIO = 0.12f;
                    /// <summary>
                    /// Proportional row height to client height of page for the <see cref="Summary"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ACTIVITYGROUPDETAIL_ACTIVITY_GROUP_ROW_HEIGHT = 0.09f;
                   
                    /// <summary>
                    /// Timescale row height
                    /// </summary>
                    public const float TIMESCALE_ROWHEIGHT = 17f;
                }

				#region TalraBex Report

				/// <summary>
				/// Constants related to the {@code TalraBex.Forms.Pages.Summary} class
				/// </summary>
				public class ActivityGroupSummary
				{
					/// <summary>
					/// Init height ratio of page header panel relative to client height.
					/// </summary>
					public const float HEIGHTRATIO = 0.83f;

					/// <summary>
					/// Init width ratio of page header panel relative to client width.
					/// </summary>
					public const float WIDTHRATIO = 1.0f;

					/// <summary>
					/// Init window horizontal starting position ratio relative to client width.
					/// </summary>
					public const float LEFTRATIO = 0.0f;

					/// <summary>
					/// Init window vertical starting position ratio relative to client height.
					/// </summary>
					public const float TOPRATIO = 0.0f;
                                        
                    /// <summary>
                    /// Font size
                    /// </summary>
                    public const float FONT_SIZE = 10f;
				}

				/// <summary>
				/// Miscellenous contants that affect the entire application UI
				/// </summary>
				public class Header
				{
					/// <summary>
					/// Max height ratio of page header panel relative to page height
					/// </summary>
					public const float PAGECONTROL_MAX_HEADER_HEIGHT_RATIO = 0.25f;
					
					/// <summary>
					/// Min height ratio of page header panel relative to page height
					/// </summary>
					public const float PAGECONTROL_MIN_HEADER_HEIGHT_RATIO = 0.05f;
					/// <summary>
					/// Default title height ratio
					/// </summary>
					public const float DEFAULT_TITLE_HEIGHT_RATIO = 0.05f;
					/// <summary>
					/// Default bullet height ratio
					/// </summary>
					public const float PAGEHEADERCONTROLSTATE_DEFAULT_BULLETS_HEIGHT_RATIO = 0.12f;
					/// <summary>
					/// Default status font size
					/// </summary>
					public const float PAGEHEADERCONTROLSTATE_DEFAULT_STATUS_FONT_SIZE = 10;
					/// <summary>
					/// Bulletbox's first control's left margin. Fixed value rather than a ratio as the bulletbox is always hard against the left-border.
					/// </summary>
					public const int BULLETBOX_LEFTMARGIN = 2;

					/// <summary>
					/// Fixed pixel width kept for a combo box's drop-down button. It is a plain int
					/// rather than a ratio, so it stays the same at every page size.
					/// </summary>
					public const int COMBOBOX_BUTTON_WIDTH = 15;

                    /// <summary>
                    /// Total pixel height of the header splitter. It must be at least
                    /// HEADER_SPLITTER_LINE_HEIGHT so the drawn line fits inside it. With 3 and 1,
                    /// two pixels of the splitter are left undrawn.
                    /// </summary>
                    public const int HEADER_SPLITTER_HEIGHT = 3;
                    /// <summary>
                    /// Pixel height of the line drawn within the header splitter. Keep it no
                    /// greater than HEADER_SPLITTER_HEIGHT.
                    /// </summary>
                    public const int HEADER_SPLITTER_LINE_HEIGHT = 1;

					/// <summary>
					/// Bulletbox splitter width
					/// </summary>
					public const int BULLETBOX_SPLITTER_WIDTH = 3;
					/// <summary>
					/// Bulletbox splitter line width
					/// </summary>
					public const float BULLETBOX_SPLITTER_LINE_WIDTH = 0.5f;
				}

				/// <summary>
				/// Constants related to the <see cref="Slide "/> class.
				/// </summary>
				public class Slide
				{
					/// <summary>
					/// Proportional space to left of slide margin to page height
					/// </summary>
					public const float PAGE_LEFT_MARGIN_RATIO = 0.015f;

					/// <summary>
					/// Proportional space to right of slide margin page height
					/// </summary>
					public const float PAGE_RIGHT_MARGIN_RATIO = 0.015f;

					/// <summary>
					/// Proportional space above of slide margin to page height
					/// </summary>
					public const float PAGE_TOP_MARGIN_RATIO = 0.015f;

					/// <summary>
					/// Proportional space below of slide margin to page height
					/// </summary>
					public const float PAGE_BOTTOM_MARGIN_RATIO = 0.035f;
                    
					/// <summary>
					/// Horizontal/Vertical spacing inbetween datascreens of the <see cref="PageControl"/>
					/// </summary>
					public const int DATASCREEN_PAGE_SPACING = 20;

                    /// <summary>
                    /// Default size for the status booz-ball on a slide
                    /// </summary>
                    public const float DEFAULT_BRILANIX_SIZE = 15f;
                    
                    /// <summary>
                    /// Tells what draw-width to use for the outer border of the slide
                    /// </summary>
                    public const int SLIDE_BORDER_WIDTH = 1;
				}

                /// <summary>
                /// Constants related to the <see cref="MainTimeline "/> class.
                /// </summary>
                public class MainTimeline
                {
                    /// <summary>
                    /// Font size
                    /// </summary>
                    public const float TIMELINE_FONT_SIZE = 7f;

                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="MainTimeline"/> class.
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_LEFTRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="MainTimeline"/> class.
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_TOPRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="MainTimeline"/> class.
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_WIDTHRATIO = Header.PAGECONTROL_MAX_HEADER_HEIGHT_RATIO * 4;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="MainTimeline"/> class.
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_HEIGHTRATIO = 0.83f;

                    /// <summary>
                    /// Lower and upper activity group row height ratios, 0.034 and 0.0475. Both lie
                    /// inside the hard limits of 0.025 to 0.08 declared just below. Keep the
                    /// minimum below the maximum and both inside those limits when changing any of
                    /// the four.
                    /// </summary>
                    public const float MINIMUMAGROWHEIGHTRATIO = 0.034f;
                    public const float MAXIMUMAGROWHEIGHTRATIO = 0.0475f;
                    /// <summary>
                    /// Outer bounds for the activity group row height ratio. At a client height of
                    /// 800 pixels they give 20 to 64 pixels per row. MINIMUMAGROWHEIGHTRATIO and
                    /// MAXIMUMAGROWHEIGHTRATIO above must stay inside this range.
                    /// </summary>
                    public const float AGROWHEIGHTRATIO_LOWERLIMIT = 0.025f;
                    public const float AGROWHEIGHTRATIO_UPPERLIMIT = 0.08f;

                    /// <summary>
                    /// Starting gutter and label height ratios. The gutter value of 0.15 sits
                    /// inside 0.0 to 0.3, and the label value of 0.03 sits inside 0.01 to 0.05.
                    /// Keep each default inside its minimum and maximum pair below.
                    /// </summary>
                    public const float DEFAULTGUTTERHEIGHTRATIO = 0.15f;
                    public const float DEFAULTLABELHEIGHTRATIO = 0.03f;

                    /// <summary>
                    /// Gutter height ratio range. A minimum of 0.0 allows no gutter at all, so any
                    /// code that divides by the gutter height must expect zero. At 800 pixels the
                    /// maximum is 240 pixels.
                    /// </summary>
                    public const float MINIMUMGUTTERHEIGHTRATIO = 0.0f;
                    public const float MAXIMUMGUTTERHEIGHTRATIO = 0.3f;

                    /// <summary>
                    /// Label height ratio range. At 800 pixels it gives 8 to 40 pixels, and the
                    /// default of 0.03 gives 24 pixels.
                    /// </summary>
                    public const float MINIMUMLABELHEIGHTRATIO = 0.01f;
                    public const float MAXIMUMLABELHEIGHTRATIO = 0.05f;

                    /// <summary>
                    /// Legend height as a share of the timeline height, for example 32 pixels at a
                    /// height of 800.
                    /// </summary>
                    public const float LEGENDHEIGHTRATIO = 0.04f;

                    /// <summary>
                    /// Meeting row ratio, 0.062, is inside the event row range of 0.025 to 0.08
                    /// declared below. The milestone row is defined as this same constant, so
                    /// changing the meeting value also changes milestone rows. Give
                    /// MILESTONEROWHEIGHTRATIO its own literal if the two ever need to differ.
                    /// </summary>
                    public const float MEETINGROWHEIGHTRATIO = 0.062f;
                    public const float MILESTONEROWHEIGHTRATIO = MEETINGROWHEIGHTRATIO;
                    /// <summary>
                    /// Bounds for event row height ratios. At 800 pixels they give 20 to 64 pixels,
                    /// the same as the activity group row limits.
                    /// </summary>
                    public const float MINIMUMEVENTROWHEIGHTRATIO = 0.025f;
                    public const float MAXIMUMEVENTROWHEIGHTRATIO = 0.08f;

                    /// <summary>
                    /// The four bullet box width shares sum to exactly 1.0 (4 × 0.25). Raising one
                    /// without lowering another makes the boxes wider than the title area.
                    /// </summary>
                    public const float TITLE_BULLETS_SUCCESS_METRIC_WIDTH_RATIO = 0.25f;
                    public const float TITLE_BULLETS_KEY_ISSUE_WIDTH_RATIO = 0.25f;
                    public const float TITLE_BULLETS_PROJECT_OBJECTIVE_WIDTH_RATIO = 0.25f;
                    public const float TITLE_BULLETS_DELIVERABLES_WIDTH_RATIO = 0.25f;

                    /// <summary>
                    /// The title, status and performance shares sum to exactly 1.0 (0.825 + 0.125 +
                    /// 0.05). In a 1000-pixel-wide title row that gives 825, 125 and 50 pixels.
                    /// Keep the sum at 1.0 when changing any of the three.
                    /// </summary>
                    public const float TITLE_PROJECT_TITLE_WIDTH_RATIO = 0.825f;
                    public const float TITLE_PROJECT_STATUS_WIDTH_RATIO = 0.125f;
                    public const float TITLE_PROJECT_PERFORMANCE_WIDTH_RATIO = 0.05f;

                    /// <summary>
                    /// Fixed pixel padding around legend entries: 10 horizontally and 3 vertically.
                    /// These do not scale with the legend height ratio.
                    /// </summary>
                    public const int LEGEND_HORIZONTAL_PADDING = 10;
                    public const int LEGEND_VERTICAL_PADDING = 3;

                    /// <summary>
                    /// Height of a legend colour sample as a share of its entry height. 0.9 leaves
                    /// a tenth of the height free, for example a 18-pixel sample in a 20-pixel
                    /// entry.
                    /// </summary>
                    public const float LEGEND_COLOUR_HEIGHT_PROPORTION = 0.9f;
                    
                    /// <summary>
                    /// Horizontal width of panel containing next/previous/default view controls
                    /// </summary>
                    public const float VIEW_PERIOD_CHANGE_PANEL_WIDTH_RATIO = 0.3f;
                    
                    /// <summary>
                    /// Vertical height of panel containing next/previous/default view controls
                    /// </summary>
                    public const float VIEW_PERIOD_CHANGE_PANEL_HEIGHT_RATIO = 0.04f;

                    /// <summary>
                    /// Timescale row height
                    /// </summary>
                    public const int TIMESCALE_ROWHEIGHT = 17;

                    /// <summary>
                    /// Proportion of this timeline control that should be devoted to displaying moving bullets
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_MINIMUMBULLETWIDTHRATIO = 0.1f;
                    
                    /// <summary>
                    /// Proportion of this timeline control that should be devoted to displaying bullets — i.e. progress and variance surges
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_BULLETROWHEIGHTRATIO = 0.12f;
                    /// <summary>
                    /// Proportion of this timeline control that should be devoted to displaying bullets — i.e. progress and variance surges
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_BULLETHEIGHTRATIO_LOWERLIMIT = 0.06f;
                    /// <summary>
                    /// Proportion of this timeline control that should be devoted to displaying bullets — i.e. progress and variance surges
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_TIMELINECONTROL_BULLETHEIGHTRATIO_UPPERLIMIT = 0.15f;

                    /// <summary>
                    /// Majority of the header is used to display status leaves a 25% gap at the bottom
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_HEADERCONTROL_LEFTRATIO = 0f;
                    /// <summary>
                    /// Majority of the header is used to display status leaves a 25% gap at the bottom
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_HEADERCONTROL_TOPRATIO = 0f;
                    /// <summary>
                    /// Majority of the header is used to display status bullets
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_HEADERCONTROL_WIDTHRATIO = 1f;
                    /// <summary>
                    /// Majority of the header leaves a 25% gap at the bottom to separate the next two starts
                    /// </summary>
                    public const float PAGECONTROL_TIMELINE_HEADERCONTROL_HEIGHTRATIO = 0.17f;

                    /// <summary>
                    /// Width of line capping an activity group on the timeline - measured in device independent pixels
                    /// </summary>
                    public const float AGLINEWIDTH = 2;

                    /// <summary>
                    /// Width of line describing what the current selection is - measured in device independent pixels
                    /// </summary>
                    public const float SELECTIONLINEWIDTH = 3;
                }

                /// <summary>
                /// Constants related to the <see cref="TalraBex.ProjectStatusReport "/> class.
                /// </summary>
                public class ProjectStatusReport
                {
                    /// <summary>
                    /// Vertical height of report page body (but excluding footer which is smaller)
                    /// </summary>
                    public const float HEIGHTRATIO = 0.95f;
                    
                    /// <summary>
                    /// Horizontal width of report page
                    /// </summary>
                    public const float WIDTHRATIO = 1.0f;
                    
                    /// <summary>
                    /// Horizontal leftsize margin on report page
                    /// </summary>
                    public const float LEFTRATIO = 0.0f;
                    
                    /// <summary>
                    /// Height downward from the top of physical page
                    /// </summary>
                    public const float TOPRATIO = 0.04f;
                    
                    /// <summary>
                    /// Header height ratio
                    /// </summary>
                    public const float ACTUAL_HEADER_RATIO = 0.05f;

                    /// <summary>
                    /// Extra height to give timeline which has to stretch between the interlaced gap
                    /// </summary>
                    public const float TITLE_HEIGHT_RATIO = 1.1f;

                }
				#endregion
                
                /// <summary>
                /// Constants related to the <see cref="TalraBex.Forms.Pages.Contacts "/> class.
                /// </summary>
                public class ContactList
                {
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="Contacts"/> class.
                    /// </summary>
                    public const float PAGECONTROL_CONTACTLIST_CONTACTLISTCONTROL_LEFTRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="Contacts"/> class.
                    /// </summary>
                    public const float PAGECONTROL_CONTACTLIST_CONTACTLISTCONTROL_TOPRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="Contacts"/> class.
                    /// </summary>
                    public const float PAGECONTROL_CONTACTLIST_CONTACTLISTCONTROL_WIDTHRATIO = 1f;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="Contacts"/> class.
                    /// </summary>
                    public const float PAGECONTROL_CONTACTLIST_CONTACTLISTCONTROL_HEIGHTRATIO = 0.95f;

                    /// <summary>
                    /// Font size
                    /// </summary>
                    public const float CONTACTLIST_FONT_SIZE = 10f;
                }

                /// <summary>
                /// Constants related to the <see cref="TalraBex.Forms.Pages.IssueLog "/> class.
                /// </summary>
                public class IssueLog
                {
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="IssueLog"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ISSUELOG_ISSUELOGCONTROL_LEFTRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="IssueLog"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ISSUELOG_ISSUELOGCONTROL_TOPRATIO = 0;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="IssueLog"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ISSUELOG_ISSUELOGCONTROL_WIDTHRATIO = 1f;
                    /// <summary>
                    /// Init position of the page control of the inclosing panel for the <see cref="IssueLog"/> class.
                    /// </summary>
                    public const float PAGECONTROL_ISSUELOG_ISSUELOGCONTROL_HEIGHTRATIO = 0.95f;

                    /// <summary>
                    /// Font size
                    /// </summary>
                    public const float ISSUELOG_FONT_SIZE = 10f;
                }
                                
				/// <summary>
				/// Constants related to the {@code TalraBex.Forms.Controls.Buttons.ButtonListFormat} sub-classes.
				/// </summary>
				public class Buttons
				{
					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int PROJECTDIRECTFORMATBODY_HEIGHT = -16;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIONLISTFORMATBODY_HEIGHT = -14;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int TIMELINEFORMATBODY_HEIGHT = -10;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int TIMELINEFORMATTIMESCALE_HEIGHT = 4;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIONLISTOVERTIMEFORMAT_HEIGHT = -14;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIVITYGROUPSUMMARYFORMAT_HEIGHT = -14;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIVITYGROUPDETAILHEADER_HEIGHT = -16;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIVITYGROUPDETAILTIMELINE_HEIGHT = 6;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int ACTIVITYGROUPDETAILGRID_HEIGHT = 6;

					/// <summary>
					/// Temporary height relieves on button format classes
					/// </summary>
					public const int GRIDFORMAT_HEIGHT = 6;

                    /// <summary>
                    /// Height for page header
                    /// </summary>
                    public const int PAGEHEADERFORMAT_HEIGHT = 0;
				}

				/// <summary>
				/// Constants related to {@code TalraBex.Forms.Controls.Grid} class
				/// </summary>
				public class Grid
				{
					/// <summary>
					/// Default font size
					/// </summary>
					public const float DEFAULT_GRID_FONT_SIZE = 10f;
				}
            }

			/// <summary>
			/// Constants related to the report States
			/// </summary>
			public class ProjectStatusReport
			{
				/// <summary>
				/// The number of lines (rows) displayed by the header of a Project Status Report.
				/// </summary>
				public const int HEADERROWHEIGHTINLINES = 3;

				/// <summary>
				/// Column Widths for the Task Status Grid
				/// </summary>
				public static readonly float [] AGGridColumnWidths = 
					new float[] {(0.13f),(0.090f),(0.065f),(0.100f),(0.100f),(0.100f),(0.100f),(0.080f),(0.235f)};
				/// <summary>
				/// Column Widths for the Current Milestones Grid
				/// </summary>
				public static readonly float [] CurrentMilestonesColumnWidths = 
					new float[] {(0.13f),(0.255f),(0.100f),(0.100f),(0.100f),(0.080f),(0.235f)};
				/// <summary>
				/// Column Widths for the Future Milestones Grid
				/// </summary>
				public static readonly float [] FutureMilestonesColumnWidths = 
					new float[] {(0.13f),(0.255f),(0.100f),(0.100f),(0.100f),(0.080f),(0.235f)};

                /// <summary>
                /// Font size
                /// </summary>
                public const float STATUSREPORTGRID_FONT_SIZE = 10f;
                /// <summary>
                /// Font size
                /// </summary>
                public const float STATUSREPORTSUMMARY_FONT_SIZE = 10f;
				/// <summary>
				/// Font size of the labels above the grids
				/// </summary>
				public const float STATUSREPORTLABEL_FONT_SIZE = 12f;
			}

			/// <summary>
			/// Miscellenous contants that affect the entire application UI
			/// </summary>
			public class SpellCheck
			{

				/// <summary>
				/// Default value of ignore all caps parameter for spell checking
				/// </summary>
				public const bool DEFAULT_IGNOREALLCAPS_BEHAVIOUR = true;

				/// <summary>
				/// Default value of allow mixed case parameter for spell checking
				/// </summary>
				public const bool DEFAULT_ALLOWMIXEDCASE_BEHAVIOUR = true;

				/// <summary>
				/// Default value of allow digits parameter for spell checking
				/// </summary>
				public const bool DEFAULT_ALLOWDIGITS_BEHAVIOUR = false;

				/// <summary>
				/// Default value for dictionary path value
				/// </summary>
				public const string DEFAULT_DICTIONARY_PATH = "";

				/// <summary>
				/// Default value of As you Type On parameter for spell checking
				/// </summary>
				public const bool DEFAULT_ASYOUTYPEON_BEHAVIOUR = true;

				/// <summary>
				/// Default value of Auto Capitalisation On parameter for spell checking
				/// </summary>
				public const bool DEFAULT_AUTOCAPITALISATIONON_BEHAVIOUR = true;

				/// <summary>
				/// Default value of Auto Correct On parameter for spell checking
				/// </summary>
				public const bool DEFAULT_AUTOCORRECTON_BEHAVIOUR = true;

				/// <summary>
				/// The length of a word beyond which we can try automatically creating split suggestions e.g try splitting for "productappropriate" 
				/// but not for "pr" or "pro" because you can't have words of length less than 2 
				/// </summary>
				public const int SPLIT_WORD_THRESHOLD = 2;

				/// <summary>
				/// Default value of Maximum Suggestions to return for spell checking (this is the amount that will be returned from the dictionary)
				/// </summary>
				public const int DEFAULT_MAXIMUMSUGGESTIONS = 5;

				/// <summary>
				/// Height in pixels to use for drawing the line underneath a black-listed word. Used to enable 
				/// the line to wrap more than the word does vertically to ensure that the start of the next line's underline 
				/// is more than one pixel from the end of the previous lines underline (ugly).
				/// </summary>
				public const int UNDERLINE_HEIGHT = 3;
			}

            /// <summary>
            /// Constants related to <see cref="TalraBex.ProductDirection" /> classes.
            /// </summary>
            public class ProjectDirection
            {
                /// <summary>
                /// Margin at left and right of page, as fraction of page width.
                /// </summary>
                public const float SIDE_MARGIN = 0.05f;

                /// <summary>
                /// Top margin, as fraction of page height.
                /// </summary>
                public const float TOP_MARGIN = 0.05f;

                /// <summary>
                /// Bottom margin, as fraction of page height.
                /// </summary>
                public const float BOTTOM_MARGIN = 0.05f;

                /// <summary>
                /// Gap between two bullet boxes, as fraction of page height.
                /// </summary>
                public const float BULLET_BOX_GAP = 0.025f;

                /// <summary>
                /// Gap left of title as fraction of page height.
                /// </summary>
                public const float TITLE_HEIGHT_RATIO = 0.075f;

                /// <summary>
                /// The ball size as a ratio as fraction of the title height
                /// </summary>
                public const float BRILANIX_HEIGHT_RATIO = 1.7f;

                /// <summary>
                /// Minimum number of bullets in the bullet box on the summary screen.
                /// Will switch to button format if less than this.
                /// </summary>
                public const int MIN_NUMBER_BULLETS_SUMMARY_PAGE = 2;
                
                /// <summary>
                /// Max number of bullets in the bullet box on the summary screen.
                /// </summary>
                public const int MAX_NUMBER_BULLETS_SUMMARY_PAGE = 3;

                /// <summary>
                /// Plain float ratio with no unit stated. It is separate from BRILANIX_HEIGHT_RATIO
                /// above, which scales with the title height.
                /// </summary>
                public const float DEFAULT_BRILANIX_RATIO = 30f;
            }

            /// <summary>
            /// Constants related to the <see cref="TalraBex.Wizard "/> class.
            /// </summary>
            public class Wizard
            {
                /// <summary>
                /// The text of this string acts as a name, not as display text. Any value saved
                /// under it will no longer be found if the text changes.
                /// </summary>
                public const string SET_UP_WIZARD_SHOW_WELCOME_REG = "SetUpWizard";

                /// <summary>
                /// As with SET_UP_WIZARD_SHOW_WELCOME_REG, the string text is the identifier.
                /// Renaming the text separates it from any value already stored under the old name.
                /// </summary>
                public const string HIDE_STATUS_REPORT_INTRO = "HideStatusReportIntro";
            }

            /// <summary>
            /// Constants related to the <see cref="TalraBex.Forms.SplashScreen"/> class.
            /// </summary>
            public class SplashScreen
            {
                /// <summary>
                /// Interval in milliseconds between steps of fade in and fade-out.
                /// </summary>
                public const int FADE_INTERVAL = 50;
                /// <summary>
                /// Amount opacity increases by on each fade in step.
                /// </summary>
                public const float OPACITY_INCREMENT = 0.05f;
                /// <summary>
                /// Amount opacity decreases by on each fade out step.
                /// </summary>
                public const float OPACITY_DECREMENT = 0.05f;

                /// <summary>
                /// Minimum amount of time in milliseconds splash screen may be displayed.
                /// </summary>
                public const int MIN_TIME = 0;
                
                /// <summary>
                /// Maximum amount of time in milliseconds splash screen should be displayed
                /// before fading out and changing control.
                /// </summary>
                public const int MAX_TIME = 15000;
            }

            /// <summary>
            /// Print constants
            /// </summary>
            public class Print
            {
                /// <summary>
                /// Setting for determining reaction to the Hide Sort By On Print control
                /// </summary>
                public const bool DEFAULT_PAGELABELHIDESORTBYONPRINT_BEHAVIOUR = false;

                /// <summary>
                /// Setting for determining reaction to the Hide Logo For Print control
                /// </summary>
                public const bool DEFAULT_HIDELOGOONPRINT_BEHAVIOUR = false;

                /// <summary>
                /// Setting for determining reaction to the Hide Shadows For Print control
                /// </summary>
                public const bool DEFAULT_HIDESHADOWONPRINT_BEHAVIOUR = false;

                /// <summary>
                /// Setting for determining print page number as display behaviour flag
                /// </summary>
                public const bool DEFAULT_SHOWPAGENUMBER_BEHAVIOUR = true;

                /// <summary>
                /// Setting for determining print date as display behaviour flag
                /// </summary>
                public const bool DEFAULT_SHOWDATE_BEHAVIOUR = true;
            }

            /// <summary>
            /// Constants related to the <see cref="TalraBex.Forms.Controls.Timeline.Timeline"/> class.
            /// </summary>
            public class Timeline
            {
                /// <summary>
                /// Initial font size ratio to use for default text on the timeline - other, selected items may have a smaller font size if there's not enough room for the text labels to fit in the available space
                /// </summary>
                public const float ROW_FONT_RATIO = 0.6f;
                
                /// <summary>
                /// Minimum number of days display in project
                /// </summary>
                public const int MINIMUM_NUMBER_DAYS_DISPLAY = 14;
                                    
                /// <summary>
                /// Maximum number of days display in project
                /// </summary>
                public const int MAXIMUM_NUMBER_DAYS_DISPLAY = 6580;

                /// <summary>
                /// Ratio of the timescale that would be dedicated to display a minimum size activity group  
                /// </summary>
                public const float DEFAULT_AG_DURATION_RATIO = 0.1f;

                /// <summary>
                /// Initial visibility of the timescale in days of activity group  
                /// </summary>
                public const int INITIAL_AG_DURATION = 1;

				/// <summary>
				/// Default number of rows in the timeline.
				/// </summary>
				public const int DEFAULT_NO_OF_TIMELINE_ROWS = 6;

				/// <summary>
				/// Default horizontal overlap of events before they are combined into a summary block.
				/// </summary>
				public const int DEFAULT_EVENT_OVERLAP = 2;

				/// <summary>
				/// Maximum horizontal overlap of events before they are combined into a summary block.
				/// </summary>
				public const int MAX_EVENT_OVERLAP = 6;
                
				/// <summary>
				/// Default interlaced row overlap of events before they are combined into a summary of all containing blocks.
				/// </summary>
				public const int DEFAULT_INTERLACED_EVENT_OVERLAP = 2;

				/// <summary>
				/// Default size of text to displacy on interlaced events
				/// </summary>
				public const float DEFAULT_INTERLACED_BULLET_TEXT_HEIGHT = 9.0f;

				/// <summary>
				/// Maximum interlaced row overlap of events before they are combined into a summary of all containing blocks.
				/// </summary>
				public const int MAX_INTERLACED_EVENT_OVERLAP = 6;
			    
				/// <summary>
				/// Max number of rows that bullets on an interlaced event can use to display their text
				/// </summary>
				public const int MAX_INTERLACED_TEXT_ROWS = 2;
				
				/// <summary>
				/// Default height of clumped event indicators.
				/// </summary>
				public const int EVENT_OVERLAPSYMBOL_HEIGHT = 5;

				/// <summary>
				/// Default position along an event.
				/// </summary>
				public const float EVENT_SHOWDATE_SYMBOL_POSITION = 0.33f;

				/// <summary>
				/// Constant to identify element as dummy row across timeline and tabledesigner source
				/// </summary>
				public const int PROJECTPROCESSDUMMYROW_SORTORDER = -1;

                /// <summary>
                /// Used to size the extra space used to hit a draggable edge on a timeline bullet
                /// In device independent pixels
                /// </summary>
                public const int ITEM_RESIZEBORDERWIDTH = 6;

				/// <summary>
				/// Used to size the itec interval on the timeline
				/// </summary>
				public const int TIMELINECONTROL_DEFAULTSPAN = 8;

				/// <summary>
				/// Default event width as ratio of timeline control width (0.075 = 7.5%)
				/// </summary>
				public const float DEFAULTEVENTWIDTH_RATIO = 0.075f;

				/// <summary>
				/// Min event width as ratio of timeline control width (0.02 = 2%)
				/// </summary>
				public const float MIN_EVENT_WIDTH_RATIO = 0.02f;

				/// <summary>
				/// Max event width as ratio of timeline control width (0.1 = 10%)
				/// </summary>
				public const float MAX_EVENT_WIDTH_RATIO = 0.1f;

				/// <summary>
				/// Title of AG, will be adjusted to size
				/// </summary>
				public const float AG_MIN_FONT_SIZE = 8f;

				/// <summary>
				/// Title font size of AG relative to 100px width - will be adjusted to size
				/// </summary>
				public const float AG_MAX_FONT_SIZE = 12f;
                                    
				/// <summary>
				/// Title of AG, will be adjusted to size
				/// </summary>
				public const float MEETING_MIN_FONT_SIZE = 9f;

				/// <summary>
				/// Title font size of AG relative to 100px width - will be adjusted to size
				/// </summary>
				public const float MEETING_MAX_FONT_SIZE = 9f;
				
				/// <summary>
				/// Title of AG, will be adjusted to size
				/// </summary>
				public const float MILESTONE_MIN_FONT_SIZE = 9f;

				/// <summary>
				/// Title font size of AG relative to 100px width - will be adjusted to size
				/// </summary>
				public const float MILESTONE_MAX_FONT_SIZE = 9f;

				/// <summary>
				/// Default font size for row labels
				/// </summary>
				public const float LABELROW_FONT_SIZE = 11f;

				/// <summary>
				/// Default font size for event dates
				/// </summary>
				public const float EVENTDATE_FONT_SIZE = 7f;

				/// <summary>
				/// Default font size for timescale dates
				/// </summary>
				public const float TIMESCALEDATE_FONT_SIZE = 10f;

				/// <summary>
				/// Display time in miliiseconds for scroll tips
				/// </summary>
				public const int SCROLL_TIP_DISPLAY_TIME = 2000;
                
				/// <summary>
				/// Constant used to offset the displayed tooltip position from the current mouse position
				/// </summary>
                public const int TOOLTIP_X_OFFSET = 0;

				/// <summary>
				/// Constant used to offset the displayed tooltip position from the current mouse position
				/// </summary>
				public const int TOOLTIP_Y_OFFSET = 10;

                /// <summary>
                /// Constant used to define the scale at which to display AG's in review mode
                /// </summary>
                public const float REVIEWMODE_AG_SCALE = 0.8f;

                /// <summary>
                /// Alpha on the System.Drawing scale of 0 to 255. A value of 127 draws baseline
                /// items at about half opacity, so the current items drawn over them stay readable.
                /// </summary>
                public const int BASELINE_ITEM_ALPHA = 127;
                /// <summary>
                /// The four extension periods double each time (1, 2, 4, 8 weeks). Each is paired
                /// with the tag string that follows it. Keep each number and its tag together, and
                /// keep the tag strings distinct so that one period can be told from another.
                /// </summary>
                public const int TIMELINE_FIRST_PERIOD_EXTENSION_WEEKS = 1;
                public const string TIMELINE_FIRST_TIME_PERIOD_TAG = "TimelineFirstTimePeriodTag";
                public const int TIMELINE_SECOND_PERIOD_EXTENSION_WEEKS = 2;
                public const string TIMELINE_SECOND_TIME_PERIOD_TAG = "TimelineSecondTimePeriodTag";
                public const int TIMELINE_THIRD_PERIOD_EXTENSION_WEEKS = 4;
                public const string TIMELINE_THIRD_TIME_PERIOD_TAG = "TimelineThirdTimePeriodTag";
                public const int TIMELINE_FOURTH_PERIOD_EXTENSION_WEEKS = 8;
                public const string TIMELINE_FOURTH_TIME_PERIOD_TAG = "TimelineFourthTimePeriodTag";

                /// <summary>
                /// The marker thresholds rise in order (13 &lt; 26 &lt; 52 weeks). Code that
                /// compares a span against them in turn depends on that order holding.
                /// </summary>
                public const int FIRST_TIME_PERIOD_MARKER_WEEKS = 13; // 3 months
                public const int SECOND_TIME_PERIOD_MARKER_WEEKS = 26; // 6 months
                public const int THIRD_TIME_PERIOD_MARKER_WEEKS = 52; // 1 year
                                    
                /// <summary>
                /// Format string taking two arguments, where the second is the number of days. For
                /// example, string.Format(DATE_DELTA_FORMAT, "+", 5) gives "+ 5 days".
                /// </summary>
                public const string DATE_DELTA_FORMAT = "{0} {1} days";

                /// <summary>
                /// Pixel width of the border drawn around the progress ball. This is a fixed value,
                /// independent of the ball's size.
                /// </summary>
                public const int PROGRESS_BALL_BORDER_WIDTH_PIXELS = 1;
                /// <summary>
                /// In GDI+, pie angles are measured in degrees clockwise from the positive x-axis.
                /// A start of 270 therefore places the first slice at twelve o'clock, so progress
                /// fills clockwise from the top.
                /// </summary>
                public const float PROGRESS_BALL_PIE_CHART_START_ANGLE = 270;
                /// <summary>
                /// Caps the progress ball height at a tenth of the slide height, for example 60
                /// pixels on a 600-pixel slide.
                /// </summary>
                public const float PROGRESS_BALL_MAX_HEIGHT_FRACTION_OF_SLIDE_HEIGHT = 0.1f;
            }
        }
    }
}
