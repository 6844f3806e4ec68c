/*
 * Holds the fixed values the rest of the program reads: the undo tag strings for each kind of
 * edit, and, under Settings, the column width ratios, font sizes, timer intervals, file names,
 * print resolutions, layout ratios and colour matrices, grouped by screen or feature. Most members
 * are consts, which the compiler copies into every place that reads them, so changing one means
 * rebuilding all the code that uses it. A few members are static readonly arrays or matrices,
 * built once when the type is first used, and the TEMPDIRECTORY property touches the file system
 * on every read. The greyscale ColorMatrix sets each of red, green and blue to 0.3R + 0.59G +
 * 0.11B, weights that add to 1 so that white stays white, and the colour matrix is the identity;
 * both are built from the fields above them when the type starts up. Nested classes reuse names
 * such as ActionList, Language and Default in different places, so the enclosing class decides
 * which one a short reference means.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace TalraBex
{
    public partial class Constants
    {
        #region Language Constants
        public partial class Language
        {
            /// <summary>
            /// Tags relevant to the mini language for the general documentation
            /// </summary>
            public partial class Tags
            {
                /// <summary>
                /// Tags relevant to the undo mini language
                /// </summary>
                public class Undo
                {
                    #region Constants for drawing undo items
                    /// <summary>
                    /// Pasted Event
                    /// </summary>
                    public const string PASTEDEVENT = "Pasted Event";

                    /// <summary>
                    /// Deleted Event
                    /// </summary>
                    public const string DELETEDEVENT = "Deleted Event";

                    /// <summary>
                    /// Changed Event Description
                    /// </summary>
                    public const string CHANGEDEVENTDESCRIPTION = "Changed Event Description";

                    /// <summary>
                    /// Changed ActivityGroup Title
                    /// </summary>
                    public const string CHANGEDACTIVITYGROUPTITLE = "Changed ActivityGroup Title";

                    /// <summary>
                    /// Contact Name
                    /// </summary>
                    public const string CHANGEDCONTACTNAME = "Changed Contact Name";

                    /// <summary>
                    /// MovedEventTag
                    /// </summary>
                    public const string MOVEDEVENT = "MovedEventTag";

                    /// <summary>
                    /// CHANGEDEVENT
                    /// </summary>
                    public const string CHANGEDEVENT = "Changed Event";

                    /// <summary>
                    /// ReplaceTextUndoTag
                    /// </summary>
                    public const string REPLACETEXT = "ReplaceTextUndoTag";

                    /// <summary>
                    /// SetBaselineUndo
                    /// </summary>
                    public const string SETBASELINE = "SetBaselineUndo";
                    #endregion
                }
            }
        }
        #endregion
        #region Settings
        public partial class Settings
        {
            #region Action List
            /// <summary>
            /// Each value reads as a fraction of a width: against a 1000-pixel width, the 0.19
            /// description share gives 190 pixels and the 0.04 priority share gives 40.
            /// </summary>
            public class ActionList
            {
                public const float ACTIVITYGROUP_COLUMN_WIDTHRATIO = 0.12f;
                public const float EVENTTYPE_COLUMN_WIDTHRATIO = 0.05f;
                public const float DESCRIPTION_COLUMN_WIDTHRATIO = 0.19f;
                public const float RESPONSIBLE_COLUMN_WIDTHRATIO = 0.12f;
                public const float INVOLVED_COLUMN_WIDTHRATIO = 0.10f;
                public const float DUEDATE_COLUMN_WIDTHRATIO = 0.10f;
                public const float STATUSANDCOLOUR_COLUMN_WIDTHRATIO = 0.10f;
                public const float PRIORITY_COLUMN_WIDTH_RATIO = 0.04f;
                public const float PERFORMANCE_COLUMN_WIDTH_RATIO = 0.04f;
                public const float COMMENT_COLUMN_WIDTHRATIO = 0.19f;
                public const float BUDGET_COLUMN_WIDTHRATIO = 0.20f;
                /// <summary>
                /// The three additional columns share the value 0.19 but are separate constants, so
                /// any one of them can be changed without moving the others.
                /// </summary>
                public const float ADDITIONAL1_COLUMN_WIDTHRATIO = 0.19f;
                public const float ADDITIONAL2_COLUMN_WIDTHRATIO = 0.19f;
                public const float ADDITIONAL3_COLUMN_WIDTHRATIO = 0.19f;
            }
            #endregion
            #region Action List Over Time
            /// <summary>
            /// Holds the group font bounds, event symbol scaling, edit bar offsets and the range of
            /// days the over-time view can show.
            /// </summary>
            public class ActionListOverTime
            {
                /// <summary>
                /// The group font is kept between 8 and 12; DEFAULTGROUPFONTSIZE below is 12, which
                /// sits exactly at the upper bound.
                /// </summary>
                public const float AG_MIN_FONT_SIZE = 8;
                public const float AG_MAX_FONT_SIZE = 12;
                /// <summary>
                /// The symbol and its padding scale with the font size: at a font size of 10 the
                /// symbol is 1.25 × 10 = 12.5 and the padding is 0.25 × 10 = 2.5.
                /// </summary>
                public const float EVENT_SYMBOL_SIZE_FONT_MULTIPLE = 1.25f;
                public const float EVENT_SYMBOL_PADDING_FONT_MULTIPLE = 0.25f;
                /// <summary>
                /// ActivityGroupDetail and GridBase each hold their own COLUMNHEADERHEIGHT of 30;
                /// these are separate literals, so changing one leaves the others at 30.
                /// </summary>
                public const int COLUMNHEADERHEIGHT = 30;
                /// <summary>
                /// Specifies the width of the first column
                /// </summary>
                public const float ROWHEADERRATIO = 0.18f;
                /// <summary>
                /// Ratio to modify font size for all event squares
                /// </summary>
                public const float EVENTFONTSIZEMULTIPLE = 0.67f;
                public const int EDITBARTOPINCREMENT = 10;
                public const int EDITBARWIDTHDECREMENT = 20;
                /// <summary>
                /// Default height for a row if empty
                /// <remarks>
                /// 3 lines at 12
                /// </remarks>
                /// </summary>
                public const int DEFAULTEMPTYROWHEIGHT = 36;
                /// <summary>
                /// Width and height are both 15, so the close button is square; changing only one
                /// of them makes it rectangular.
                /// </summary>
                public const int EDITBARCLOSEBUTTONWIDTH = 15;
                public const int EDITBARCLOSEBUTTONHEIGHT = 15;
                /// <summary>
                /// Default font name
                /// </summary>
                public const string DEFAULTFONTNAME = "Arial";
                /// <summary>
                /// Default Activity group font size
                /// </summary>
                public const float DEFAULTGROUPFONTSIZE = 12.0f;
                /// <summary>
                /// Default Event Description Font Size
                /// </summary>
                public const float DEFAULTDESCRIPTIONFONTSIZE = 10.0f;

                /// <summary>
                /// The four-week view and the general default both use 7, while the seven-day and
                /// one-week views use 1.
                /// </summary>
                public const int ACTIVITYGROUP_DEFAULT_LENGTH_FOURWEEK_VIEW = 7;
                public const int ACTIVITYGROUP_DEFAULT_LENGTH_SEVENDAYWEEK_VIEW = 1;
                public const int ACTIVITYGROUP_DEFAULT_LENGTH_ONEWEEK_VIEW = 1;
                public const int ACTIVITYGROUP_DEFAULT_LENGTH = 7;
                /// <summary>
                /// 14 is two weeks and 364 is 52 weeks, so both bounds are whole multiples of
                /// CHANGE_PERIOD_DAYS (7), and (364 − 14) / 7 = 50 whole steps lie between them.
                /// </summary>
                public const int MINIMUM_NUMBER_DAYS_DISPLAY = 14;
                public const int MAXIMUM_NUMBER_DAYS_DISPLAY = 364;
                public const int AGROW_DEFAULT_HEIGHT = 35;

                public const int CHANGE_PERIOD_DAYS = 7;
            }
            #endregion
            #region Activity Group Detail
            /// <summary>
            /// Column ratios and header sizes for the activity group detail page; its description
            /// and comment columns take 0.22 each, wider than their 0.19 in ActionList.
            /// </summary>
            public class ActivityGroupDetail
            {
                /// <summary>
                /// Against a 1000-pixel width, the title button takes 40 pixels and the go-to
                /// button takes 70.
                /// </summary>
                public const float TITLE_BUTTON_WIDTH_RATIO = 0.04f;
                public const float GO_TO_BUTTON_WIDTH_RATIO = 0.07f;
                public const float EVENTTYPE_COLUMN_WIDTHRATIO = 0.05f;
                public const float DESCRIPTION_COLUMN_WIDTHRATIO = 0.22f;
                public const float RESPONSIBLE_COLUMN_WIDTHRATIO = 0.15f;
                public const float INVOLVED_COLUMN_WIDTHRATIO = 0.12f;
                public const float DUEDATE_COLUMN_WIDTHRATIO = 0.12f;
                public const float STATUSANDCOLOUR_COLUMN_WIDTHRATIO = 0.12f;
                public const float COMMENT_COLUMN_WIDTHRATIO = 0.22f;
                public const float BUDGET_COLUMN_WIDTHRATIO = 0.20f;
                public const int COLUMNHEADERHEIGHT = 30;
                public const int AGD_HEADER_COMPLETION_TEXTBOX_WIDTH = 35;
                public const int AGD_HEADER_COMPLETION_LABEL_WIDTH = 20;
                public const int AGD_TIMELINE_LENGTH_SCALE_FACTOR = 10;
                /// <summary>
                /// Unlike the integer sizes around it, this is a float share: against a height of
                /// 500 it gives 30.
                /// </summary>
                public const float AGD_TIMELINE_AG_ROW_HEIGHT = 0.06f;
                /// <summary>
                /// The length of the Activity Group Title in the Page Header
                /// </summary>
                public const int PAGE_HEADER_AG_TITLE_LENGTH = 50;
            }
            #endregion
            #region Activity Group Summary
            /// <summary>
            /// Seven of the thirteen columns share the same 0.18 value, and the narrowest is
            /// performance at 0.04.
            /// </summary>
            public class ActivityGroupSummary
            {
                public const float ACTIVITYGROUPTITLE_COLUMN_WIDTHRATIO = 0.18f;
                public const float OBJECTIVES_COLUMN_WIDTHRATIO = 0.18f;
                public const float DELIVERABLES_COLUMN_WIDTHRATIO = 0.18f;
                public const float KEYISSUES_COLUMN_WIDTHRATIO = 0.18f;
                public const float SUCCESSMETRICS_COLUMN_WIDTHRATIO = 0.18f;
                public const float RESPONSIBLE_COLUMN_WIDTH_RATIO = 0.12f;
                public const float BUDGET_COLUMN_WIDTHRATIO = 0.18f;
                public const float FREETEXT_COLUMN_WIDTHRATIO = 0.18f;
                public const float STATUSANDCOLOUR_COLUMN_WIDTHRATIO = 0.10f;
                public const float PERFORMANCE_COLUMN_WIDTH_RATIO = 0.04f;
                public const float COMPLETION_COLUMN_WIDTH_RATIO = 0.06f;
                public const float ENDDATE_COLUMN_WIDTH_RATIO = 0.10f;
                public const float STARTDATE_COLUMN_WIDTH_RATIO = 0.10f;
            }
            #endregion
            #region Advanced Print Dialogue
            /// <summary>
            /// Holds the resolution choices and default indexes for the print dialogue; the indexes
            /// select positions in the arrays.
            /// </summary>
            public class AdvancedPrintDialogue
            {
                /// <summary>
                /// The elements are boxed int values inside an object array, so reading one back as
                /// a number needs a cast to int; index 2 here is 200.
                /// </summary>
                public static readonly object[] PRINT_RESOLUTIONS = new object[] { 100, 150, 200, 250, 300 };
                /// <summary>
                /// This list stops at 200 and has only indexes 0 to 2, so the default index of 2 is
                /// its last valid position and also selects 200; any default above 2 would fall
                /// outside this array.
                /// </summary>
                public static readonly object[] HATCHING_PRINT_RESOLUTIONS = new object[] { 100, 150, 200 };
                /// <summary>
                /// Declared static readonly rather than const, so the value is read from the field
                /// at run time and is not copied into the code that uses it.
                /// </summary>
                public static readonly int PRINT_RESOLUTION_DEFAULT_INDEX = 2;
                /// <summary>
                /// Provides the default export index for Powerpoint which is the full resolution of the bitmaps
                /// </summary>
                public static readonly int PRINT_RESOLUTION_EXPORT_DEFAULT_INDEX = 2;
                public const int SLIDE_CHOOSER_SEPERATION = 10;
            }
            #endregion
            #region Application
            /// <summary>
            /// Holds general application settings
            /// </summary>
            public class Application
            {
                /// <summary>
                /// Support email for error reports
                /// </summary>
                public const string ERROREMAIL = "support@vendor.example";
                /// <summary>
                /// The string holds four placeholders, {0} to {3}, so String.Format must be given
                /// at least four arguments or it throws a FormatException.
                /// </summary>
                public const string RECENT_UPDATE_URL = "http://updates.example/version_{0}_{1}_{2}_{3}.html";
                /// <summary>
                /// Stores the maximum number of legends allowd to be chosen at any one time for a reporting page
                /// </summary>
                public const int NUMBER_LEGENDS = 8;
                public const float FOOTER_TEXT_LEFT_RATIO = 0.825f;
                public const float FOOTER_TEXT_WIDTH_RATIO = 0.20f;
                public const float FOOTER_TEXT_HEIGHT_RATIO = 0.25f;
                /// <summary>
                /// Against a 1000-pixel width, an icon takes 20 pixels.
                /// </summary>
                public const float ICON_WIDTH_RATIO = 0.02f;
                /// <summary>
                /// The date spans 1% to 21% of the width and the page number spans 45% to 65%; on a
                /// 1000-pixel footer that is 10 to 210 and 450 to 650.
                /// </summary>
                public const float FOOTER_DATE_LEFT_RATIO = 0.010f;
                public const float FOOTER_DATE_WIDTH_RATIO = 0.20f;
                public const float FOOTER_NUMBER_LEFT_RATIO = 0.45f;
                public const float FOOTER_NUMBER_WIDTH_RATIO = 0.20f;
                public const float FOOTER_HEIGHT_RATIO = 0.05f;
                public const int RESIZE_TIMER_TICKS = 50;
                public const int MAX_TITLE_FONT_SIZE = 26;
                /// <summary>
                /// Each filter string holds description|pattern pairs split by '|', the form
                /// FileDialog.Filter reads; this one has three pairs, so the 1-based filter indexes
                /// 1, 2 and 3 mean .ppt, .pdf and .gif, and the next string keeps the first two in
                /// the same order, so indexes 1 and 2 mean the same types in both.
                /// </summary>
                public const string FILE_TYPES_TO_EXPORT_FILTER_SINGLE_PAGE = "PowerPoint (*ppt)|*.ppt|PDF (*pdf)|*.pdf|GIF (*gif)|*.gif";
                public const string FILE_TYPES_TO_EXPORT_FILTER = "PowerPoint (*ppt)|*.ppt|PDF (*pdf)|*.pdf";
                /// <summary>
                ///Gets the Mutex GUID of the Application for Splashscreen
                /// </summary>
                public const string SPLASHSCREEN_MUTEX_GUID = "084466ac-f73f-11db-8314-0800200c9a66";
                /// <summary>
                /// Every extension carries its leading dot and can be appended to a file name as
                /// is; FILEEXTENSION further down holds the same ".pxp" text as TALRABEX_EXTENSION
                /// but as a separate literal.
                /// </summary>
                public const string GIF_EXTENSION = ".gif";
                public const string PDF_EXTENSION = ".pdf";
                public const string POWERPOINT_EXTENSION = ".ppt";
                public const string TALRABEX_EXTENSION = ".pxp";
                /// <summary>
                /// Retreives the Application Temp Directory
                /// </summary>
                public static string TEMPDIRECTORY
                {
                    // Each read builds the path afresh, checks it and creates it if it is missing,
                    // so nothing is cached and every access touches the file system.
                    get
                    {
                        // The leading backslash joins the fixed subfolder to the local application
                        // data path, and the trailing one lets callers append a file name
                        // directly.
                        string tempDir = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Torridon\Landevan\";

                        if (!System.IO.Directory.Exists(tempDir))
                        {
                            // CreateDirectory also creates any missing parent folder, so both
                            // levels of the subfolder appear in one call, and it does not fail if
                            // the folder came into being after the check above.
                            System.IO.Directory.CreateDirectory(tempDir);
                        }

                        // The path is returned whether it already existed or was just made; if the
                        // folder cannot be created, the exception from CreateDirectory reaches the
                        // caller instead.
                        return tempDir;
                    }
                }
                #region Constants used by Watermarking  -- Added in 0.9
                /// <summary>
                /// On a page 1000 wide and 700 high these shares give a watermark 200 wide and 35
                /// high, and the text size has a floor of 6.
                /// </summary>
                public const float WATERMARK_HEIGHT_RATIO = 0.05f;
                public const float WATERMARK_WIDTH_RATIO = 0.20f;
                public const int WATERMARK_MIN_TEXT_SIZE = 6;
                #endregion

                #region Constants used by AG dimension calculation
                /// <summary>
                /// These are day offsets: from a base date d they reach d − 2 and d + 28, a span of
                /// 30 days.
                /// </summary>
                public const int DEFAULT_PROJECT_DELTA_STARTDATE_DAYS = -2;

                public const int DEFAULT_PROJECT_DELTA_ENDDATE_DAYS = 28;

                /// <summary>
                /// Unlike its neighbours this offset counts months, not days, so from a base date d
                /// it reaches three calendar months later.
                /// </summary>
                public const int DEFAULT_PROCESS_ACTIVITYGROUP_DELTA_ENDDATE_MONTHS = 3;

                public const int DEFAULT_PROCESS_ACTIVITYGROUP_DELTA_STARTDATE_DAYS = -2;

                public const float BULLET_LINE_RATIO = 0.65f;
                #endregion
                public const int GUTTER_ROW_WIDTH = 20;

                public const float SECOND_INDENT_HEIGHT_RATIO = 0.6f;

                #region Bullet boxes
                /// <summary>
                /// Each deeper level takes a smaller share: 0.6 for the second level's height, 0.8
                /// for the third, 0.4 high by 0.8 wide for the fourth, 0.7 for the fifth and 0.2
                /// high for the sixth; against a 10-pixel bullet these give 6, 8, 4 by 8, 7 and 2.
                /// </summary>
                public const float THIRD_INDENT_RATIO = 0.8f;

                public const float FOURTH_INDENT_HEIGHT_RATIO = 0.4F;

                public const float FOURTH_INDENT_WIDTH_RATIO = 0.8f;

                public const float FIFTH_INDENT_RATIO = 0.7f;

                public const float SIXTH_INDENT_HEIGHT_RATIO = 0.2f;

                /// <summary>
                /// Against the bullet size of 10 in BulletBox, this factor gives 6.
                /// </summary>
                public const float BULLET_SCALE_FACTOR = 0.6f;
                #endregion
                public const string APPLICATION_TOOLBAR_CONFIG_FILE_NAME = "ToolbarConfig.xml";
                public const int APPLICATION_TOOLBAR_TICK_IMAGE_INDEX = 2;
                public const string APPLICATION_TEMP_BMP_IMAGE_FILE_NAME = "TempImage.png";
                public const string DEFAULT_FONT_NAME = "Arial";
                public const float DEFAULT_FONT_SIZE = 10;
                public const float MENU_FONT_SIZE = 8;
                /// <summary>
                /// Sizes are bounded from 6 to 36, while the font size lists further down stop at
                /// 24, so sizes 25 to 36 fall within these bounds but are not among the sizes
                /// offered.
                /// </summary>
                public const float MIN_FONT_SIZE = 6;
                public const float MAX_FONT_SIZE = 36;
                /// <summary>
                /// 15 is the value of all four System.Drawing.FontStyle flags (1, 2, 4 and 8)
                /// combined.
                /// </summary>
                public const int APPLICATION_FONT_STYLES_MAX_INTEGER = 15;
                /// <summary>
                /// A4 is 297 by 210 millimetres, and dividing by 25.4 gives 11.69 by 8.27 inches;
                /// at STANDARD_PRINT_MAX_DPI of 200 that is about 2338 by 1654 pixels.
                /// </summary>
                public const float A4_HEIGHT_INCHES = 11.69f;
                public const float A4_WIDTH_INCHES = 8.27f;
                #region Application symbol
                public const int DEFAULT_ACTIVITYGROUP_TIME = 5;
                #endregion
                public const string APPLICATION_FONT_NAME = "Arial";
                public const float APPLICATION_FONT_SIZE = 10;
                public const float MESSAGEBOX_FONT_SIZE = 10f;
                /// <summary>
                /// Footer and title font names are separate constants from the application font, so
                /// each can change on its own.
                /// </summary>
                public const string POWERPOINT_FOOTER_FONT_NAME = "Tahoma";
                public const string PAGE_FOOTER_FONT_NAME = "Tahoma";
                public const string PDF_TITLE_FONT_NAME = "Arial";
                /// <summary>
                /// Used in bullet boxes when they are in the cells of a grid and in all export forms
                /// </summary>
                public const float DEFAULT_BULLET_FONT_SIZE = 10;
                public const float BULLETBOXHEADER_FONT_SIZE = 12;
                public const float GRIDCOLUMNHEADER_FONT_SIZE = 10;
                public const float AGSCOLUMNHEADER_FONT_SIZE = 11;
                public const float PROJECTDIRECTION_FONT_SIZE = 12;
                public const float PROJECTDIRECTION_HEADER_FONT_SIZE = 14;
                /// <summary>
                /// Default footer font size
                /// </summary>
                public const float POWERPOINT_FOOTER_FONT_SIZE = 8.0f;
                public const float POWERPOINT_FOOTER_FONT_SIZE_IDEAL_RESOLUTION = 400.0f;
                /// <summary>
                /// Is the footer font for PDf Docs
                /// </summary>
                public const float PAGE_FOOTER_FONT_SIZE = 5.0f;
                public const float PAGE_NUMBER_AND_DATE_FONT_SIZE = 8.0f;
                public const float LEGEND_FONT_SIZE = 9.0f;

                public const float AGBULLETBOXHEADER_FONT_SIZE = 7;
                public const float NAVBAR_FONT_SIZE = 7;

                #region Application palette
                public const int APPLICATION_DEFAULT_FONT_COLOUR_ARGB = 0x00000000;
                public const int APPLICATION_EVENT_DURATION = 1;
                /// <summary>
                /// Width and height are both 18, giving a square button.
                /// </summary>
                public const int FORMATBUTTON_HEIGHT = 18;
                public const int FORMATBUTTON_WIDTH = 18;
                #region Palette Meeting
                /// <summary>
                /// Each of the five event palettes below uses font size 8 and scale 25, while the
                /// activity group palette uses font size 7 and has no scale constant.
                /// </summary>
                public const float PALETTE_MEETING_FONT_SIZE = 8.0f;
                public const float PALETTE_MEETING_SCALE = 25.0f;
                #endregion
                #region Palette Action
                public const float PALETTE_ACTION_FONT_SIZE = 8.0f;
                public const float PALETTE_ACTION_SCALE = 25.0f;
                #endregion
                #region Palette Milestone
                public const float PALETTE_MILESTONE_FONT_SIZE = 8.0f;
                public const float PALETTE_MILESTONE_SCALE = 25.0f;
                #endregion
                #region Palette Contact Log
                public const float PALETTE_CONTACT_FONT_SIZE = 8.0f;
                public const float PALETTE_CONTACT_SCALE = 25.0f;
                #endregion
                #region Palette Issue
                public const float PALETTE_ISSUE_FONT_SIZE = 8.0f;
                public const float PALETTE_ISSUE_SCALE = 25.0f;
                #endregion
                #region Palette Activity Group Specific
                public const float PALETTE_AG_FONT_SIZE = 7.0f;
                #endregion
                #endregion

                #region Settings for DialogueBoxes
                /// <summary>
                /// Default Date format is dd/mm/yyyy
                /// </summary>
                public const string PROJECT_CONFIGURATION_DATEFORMAT_DEFAULT = "dd/MM/yyyy";
                /// <summary>
                /// Default Font name used in Export bullet boxes
                /// </summary>
                public const string PROJECT_CONFIGURATION_FONTNAME_DEFAULT = "Arial";
                #endregion

                #region Constants used for trace messaging
                /// <summary>
                /// The "\\" in a regular string literal is one backslash, so the path has a single
                /// separator after the drive; the verbatim @ strings elsewhere need no doubling.
                /// </summary>
                public const string DEFAULT_TRACE_FILENAME = "C:\\ProjectXLog.text";
                #endregion

                #region Constants used for clipboard
                public const string CLIPBOARD_FORMAT = "ProjectX.ClipboardData";
                #endregion

                #region Constants used for naming directories and file encapsulation
                /// <summary>
                /// Being a verbatim string, the single backslash separates two folder levels.
                /// </summary>
                public const string DEFAULTSUBDIRECTORY = @"Welnovan\Landevan";
                /// <summary>
                /// At both limits, 1000 events over 100 activity groups averages 10 events per
                /// group.
                /// </summary>
                public const int DATAMODEL_MAX_ACTIVITYGROUPS = 100;
                public const int DATAMODEL_MAX_EVENTS = 1000;
                /// <summary>
                /// The prefix is 9 characters long, trailing dash included.
                /// </summary>
                public const string TEMPSAVEPREFIX = "AutoSave-";
                /// <summary>
                /// A file saved to the temp folder is named the prefix, the time of the save in
                /// this form (no separators that a file name can't hold) and the file extension.
                /// </summary>
                public const string FILENAMEPREFIX = TEMPSAVEPREFIX;
                /// <summary>
                /// Here yyyy is the four-digit year, MM the month, dd the day, HH the 24-hour hour,
                /// mm the minutes and ss the seconds, so case matters; the result is 15 characters
                /// with no '/' or ':', and 9 + 15 + 4 (".pxp") gives a 28-character auto-save name.
                /// </summary>
                public const string FILENAMEDATETIME = "yyyyMMdd-HHmmss";
                /// <summary>
                /// Crash reports pair this prefix with the ".txt" extension below, and error
                /// archives use the separate ErrorDetails- prefix.
                /// </summary>
                public const string CRASHDUMPPREFIX = "ErrorReport-";
                public const string FILEEXTENSION = ".pxp";
                public const string CRASHDUMPEXTENSION = ".txt";
                public const string ERRORZIPPREFIX = "ErrorDetails-";

                #endregion

                #region Printing, scrolling and pagination
                /// <summary>
                /// 200 is the value at PRINT_RESOLUTION_DEFAULT_INDEX in PRINT_RESOLUTIONS; the 250
                /// and 300 entries in that list lie above it.
                /// </summary>
                public const int STANDARD_PRINT_MAX_DPI = 200;
                public const int SLIDEPICKER_SLIDEWIDTH = 200;
                /// <summary>
                /// In milliseconds, an interval of 50 fires about 20 times a second, 100 about 10
                /// times and 500 twice.
                /// </summary>
                public const int APPLICATION_SCROLL_TIMER_TICK_MILLIS = 50;
                public const int APPLICATION_CHECK_SCROLL_DRAG_TIMER_TICK_MILLIS = 500;
                public const int APPLICATION_DRAG_SCROLL_TIMER_TICK_MILLIS = 100;
                public const int APPLICATION_MIDDLE_BUTTON_SCROLL_TIMER_TICK_MILLIS = 50;
                /// <summary>
                /// This is a 40-pixel band at the edge of a view.
                /// </summary>
                public const int APPLICATION_DRAG_SCROLL_MARGIN_SIZE_PIXELS = 40;
                public const int PAGINATION_QUEUE_LIMIT = 10;
                public const int PERFORMANCE_ICON_TYPE = 1;
                #endregion

                #region Constants used by the ColourMatrices
                /// <summary>
                /// Red weighting of the greyscale matrix
                /// </summary>
                public static float GREYSCALE_RED_WEIGHTING = 0.3f;

                /// <summary>
                /// Green weighting of the greyscale matrix
                /// </summary>
                public static float GREYSCALE_GREEN_WEIGHTING = 0.59f;

                /// <summary>
                /// Blue weighting of the greyscale matrix
                /// </summary>
                public static float GREYSCALE_BLUE_WEIGHTING = 0.11f;

                /// <summary>
                /// Matrix used by the ImageAttributes object to draw in Greyscale
                /// </summary>
                public static readonly ColorMatrix GREYSCALE_MATRIX = new ColorMatrix(new float[][]
                {
                    new float[] {GREYSCALE_RED_WEIGHTING, GREYSCALE_RED_WEIGHTING, GREYSCALE_RED_WEIGHTING, 0.0f, 0.0f},
                    new float[] {GREYSCALE_GREEN_WEIGHTING, GREYSCALE_GREEN_WEIGHTING, GREYSCALE_GREEN_WEIGHTING, 0.0f, 0.0f},
                    new float[] {GREYSCALE_BLUE_WEIGHTING, GREYSCALE_BLUE_WEIGHTING, GREYSCALE_BLUE_WEIGHTING,  0.0f, 0.0f},
                    new float[] {0.0f, 0.0f, 0.0f, 1.0f, 0.0f},
                    new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
                });

                /// <summary>
                /// Matrix used to draw in colour
                /// </summary>
                public static readonly ColorMatrix COLOUR_MATRIX = new ColorMatrix(new float[][]
                {
                    new float[] {1, 0, 0, 0, 0.0f},
                    new float[] {0, 1, 0, 0, 0.0f},
                    new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0},
                    new float[] {0.0f, 0.0f, 0.0f, 1.0f, 0.0f},
                    new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
                });
                #endregion

                #region Font size lists
                /// <summary>
                /// Font sizes offered for display
                /// </summary>
                public static readonly object[] DISPLAY_FONT_SIZES_OBJECTS = new object[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

                /// <summary>
                /// Font sizes offered for display
                /// </summary>
                public static readonly int[] DISPLAY_FONT_SIZES_INTS = new int[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

                /// <summary>
                /// Font sizes offered for legends
                /// </summary>
                public static readonly int[] LEGEND_FONT_SIZE_INTS = new int[] { 6, 7, 8, 9, 10 };
                #endregion
            }
            #endregion
            #region BulletBox
            /// <summary>
            /// Stores constants for the bullet box
            /// </summary>
            public class BulletBox
            {
                /// <summary>
                /// Vertical gap between text
                /// </summary>
                public const int APPLICATION_DEFAULT_BULLET_TEXT_SPACING = 5;
                /// <summary>
                /// resolution of bullet icon
                /// </summary>
                public const int APPLICATION_DEFAULT_BULLET_SIZE = 10;
                /// <summary>
                /// With MAX_BULLET_INDENT_LEVEL of 5 being zero based, there are six levels, 0 to
                /// 5, and five steps of 15 come to 75 pixels at the deepest level.
                /// </summary>
                public const int APPLICATION_DEFAULT_BULLET_INDENT_SIZE = 15;
                /// <summary>
                /// Maximum bullet indentations allowed, zero based
                /// </summary>
                public const int MAX_BULLET_INDENT_LEVEL = 5;

                /// <summary>
                /// Pen size used when drawing the grid
                /// </summary>
                public const int BULLETGRID_PEN_WIDTH = 1;

                /// <summary>
                /// Border width of a selected border
                /// </summary>
                public const int BULLETGRID_BRILANIX_BORDER = 8;

                /// <summary>
                /// Left border of the user control
                /// </summary>
                public const int BULLETGRID_LEFT_BORDER = 4;

                /// <summary>
                /// Right border of the user control
                /// </summary>
                public const int BULLETGRID_RIGHT_BORDER = 4;

                /// <summary>
                /// Top border of the user control
                /// </summary>
                public const int BULLETGRID_TOP_BORDER = 4;

                /// <summary>
                /// Bottom border of the user control
                /// </summary>
                public const int BULLETGRID_BOTTOM_BORDER = 4;
            }
            #endregion
            #region Constants for Contact List

            /// <summary>
            /// Holds 18 column ratios; against a 1000-pixel width the contact name takes 150, and
            /// the project team takes 95, the only value with three decimals.
            /// </summary>
            public class ContactList
            {
                public const float CONTACTNAME_COLUMN_WIDTHRATIO = 0.15f;
                public const float PROJECTROLE_COLUMN_WIDTHRATIO = 0.12f;
                public const float OFFICEPHONE_COLUMN_WIDTHRATIO = 0.11f;
                public const float EMAIL_COLUMN_WIDTHRATIO = 0.14f;
                public const float PROJECTTEAM_COLUMN_WIDTHRATIO = 0.095f;
                public const float NOMINALALLOCATION_COLUMN_WIDTHRATIO = 0.10f;
                public const float STEERINGCOMMITEE_COLUMN_WIDTHRATIO = 0.09f;
                public const float STAKEHOLDER_COLUMN_WIDTHRATIO = 0.08f;
                public const float COMMENTS_COLUMN_WIDTHRATIO = 0.19f;
                public const float DEPARTMENT_COLUMN_WIDTHRATIO = 0.12f;
                public const float COMPANY_COLUMN_WIDTHRATIO = 0.12f;
                public const float JOBTITLE_COLUMN_WIDTHRATIO = 0.12f;
                public const float MOBILEPHONE_COLUMN_WIDTHRATIO = 0.11f;
                public const float PROJECTMANAGER_COLUMN_WIDTHRATIO = 0.08f;
                public const float PROJECTSPONSOR_COLUMN_WIDTHRATIO = 0.08f;
                public const float HOMEPHONE_COLUMN_WIDTHRATIO = 0.12f;
                public const float BUSINESSFAX_COLUMN_WIDTHRATIO = 0.12f;
                public const float BUSINESSADDRESS_COLUMN_WIDTHRATIO = 0.15f;

            }
            #endregion
            #region Dialogues
            public class Dialogues
            {
                /// <summary>
                /// The caption font is 2 larger than the base font, so a base size of 10 gives 12.
                /// </summary>
                public const float DIALOGUE_CAPTION_FONTSIZE_INCREASE = 2.0f;

                /// <summary>
                /// Gets the height of the sub section labels in the configuration dialogue
                /// </summary>
                public const int SUBSECTION_LABEL_HEIGHT = 16;
            }
            #endregion

            #region Exports Colours
            /// <summary>
            /// Holds the slide and PDF export layout ratios, the template file name and the
            /// reminder lengths for calendar items.
            /// </summary>
            public class Exports
            {
                #region Exports Colours
                /// <summary>
                /// Against a 1000-pixel slide width, the shadow offset is 5 pixels and the icon is
                /// 40 by 40.
                /// </summary>
                public const float POWERPOINT_SHADOW_RATIO = 0.005f;
                public const float POWERPOINT_TEXTAREA_RATIO = 0.05f;
                public const float POWERPOINT_TEXTAREA_HORIZONTAL_RATIO = 0.25f;
                public const float POWERPOINT_ICON_WIDTH_RATIO = 0.04f;
                public const float POWERPOINT_ICON_HEIGHT_RATIO = 0.04f;
                /// <summary>
                /// This is a bare file name with no folder, so the code that opens it decides where
                /// it is looked up.
                /// </summary>
                public const string POWERPOINT_TEMPLATEFILE = "ExportTemplate.pot";
                #endregion
                #region PDF specific Constants
                /// <summary>
                /// Against a 1000-pixel page width, the title indent is 50 and the separator line
                /// is 900.
                /// </summary>
                public const float PDF_TITLE_INDENT_RATIO = 0.05f;

                public const float PDF_TITLE_SEPARATOR_LENGTH_RATIO = 0.9f;

                /// <summary>
                /// The image takes 0.80 of the page when a title is shown and 0.97 without one, a
                /// difference of 0.17.
                /// </summary>
                public const float PDF_IMAGE_WITH_TITLE_SIZE_RATIO = 0.80f;

                public const float PDF_IMAGE_NO_TITLE_SIZE_RATIO = 0.97f;
                #endregion
                #region Outlook integration supplemental data
                public const string OUTLOOK_AUTH_KEY = "<OUTLOOK_AUTH_KEY>";
                public const string OUTLOOK_AUTH_KEY_OLD = "<OUTLOOK_AUTH_KEY_OLD>";
                /// <summary>
                /// 7 * 24 * 60 is folded by the compiler into the constant 10080, and the four
                /// reminder lengths are equal but separate.
                /// </summary>
                public const int OUTLOOK_MEETING_REMINDER_LENGTH = 7 * 24 * 60;   // one week in minutes
                public const int OUTLOOK_MILESTONE_REMINDER_LENGTH = 7 * 24 * 60;  // one week in minutes
                public const int OUTLOOK_AG_START_REMINDER_LENGTH = 7 * 24 * 60;  // one week in minutes
                public const int OUTLOOK_AG_END_REMINDER_LENGTH = 7 * 24 * 60;  // one week in minutes
                #endregion
            }
            #endregion

            #region Constants used by the Grid Based View
            /// <summary>
            /// Holds sizes, counts and filter names for the grid views; its
            /// TITLE_BUTTON_WIDTH_RATIO of 0.1 is apart from the 0.04 in ActivityGroupDetail.
            /// </summary>
            public class GridBase
            {
                public const float TITLE_BUTTON_WIDTH_RATIO = 0.1f;

                public const float DEFAULT_FONT_SIZE = 8.0f;

                /// <summary>
                /// Unlike the other ratios this one is above 1, and it equals the default event
                /// type image width over its height, 30 / 20 = 1.5.
                /// </summary>
                public const float EVENTTYPE_WIDTHRATIO = 1.5f;

                public const string GRID_BAND_NAME = "TalraBexBand";

                /// <summary>
                /// The counts are 9 status and colour items, 2 issue status items and 3 impact
                /// items.
                /// </summary>
                public const int NUMBER_OF_STATUSANDCOLOUR_ITEMS = 9;
                public const int NUMBER_OF_ISSUESTATUS_ITEMS = 2;
                /// <summary>
                /// Default Size of impact items
                /// </summary> 
                public const int NUMBER_OF_IMPACT_ITEMS = 3;

                public const int DEFAULT_EVENTTYPE_IMAGE_HEIGHT = 20;

                public const int DEFAULT_EVENTTYPE_IMAGE_WIDTH = 30;

                public const float DEFAULT_PAGE_TITLE_FONT_SIZE = 12f;

                public const float DEFAULT_PAGE_TITLE_UDSO_BUTTON_SIZE = 9f;

                public const float DEFAULT_STATUS_REPORT_GRID_HEADER_FONT_SIZE = 9f;

                /// <summary>
                /// Applied to the default page title font of 12, this factor gives 1.9 × 12 = 22.8.
                /// </summary>
                public const float DEFAULT_TITLE_HEIGHT_SCALE_FACTOR = 1.9f;

                /// <summary>
                /// Applied to the default font size of 8, these scales give 2.5 × 8 = 20 wide and
                /// 1.7 × 8 = 13.6 high.
                /// </summary>
                public const float DEFAULT_IMAGE_WIDTH_SCALE = 2.5f;

                public const float DEFAULT_IMAGE_HEIGHT_SCALE = 1.7f;

                public const string CLEAR_FILTER_NAME = "(All)";
                public const string CUSTOM_FILTER_NAME = "(Custom)";

                /// <summary>
                /// Against a 1000-pixel width, the smallest column share gives 10 pixels.
                /// </summary>
                public const float MIN_COLUMN_WIDTH_RATIO = 0.01f;

                public const int NUMBER_OF_LINES_IN_HEADER = 1;

                public const int DIALOGUE_COLUMN_NAME_WIDTH = 50;

                public const int DIALOGUE_COLUMN_NAME_SPACE = 5;

                /// <summary>
                /// The space between the checkbox and the next cell to the right
                /// </summary>
                public const int DIALOGUE_COLUMN_CHECKBOX_SPACE = 5;
                public const int COLUMNHEADERHEIGHT = 30;

                public const int MAX_ROWS_PER_PAGE = 4;
            }
            #endregion

            #region Constants used by the Header User Control
            /// <summary>
            /// Holds font bounds and width shares for the page header.
            /// </summary>
            public class Header
            {
                public const float TITLE_DEFAULT_FONT_SIZE = 14.0f;
                public const float STATUS_DEFAULT_FONT_SIZE = 10.0f;
                public const float TITLE_LABEL_DEFAULT_FONT_SIZE = 14.0f;
                /// <summary>
                /// The bullet font range of 6 to 24 matches the first and last display font sizes
                /// in Application.
                /// </summary>
                public const float MINIMUM_BULLET_FONT_SIZE = 6f;
                public const float MAXIMUM_BULLET_FONT_SIZE = 24f;
                public const float DEFAULT_BRILANIX_SIZE = 15;

                /// <summary>
                /// The minimum title share of 0.2 and the minimum bullet share of 0.75 together
                /// take 0.95 of the width.
                /// </summary>
                public const float MINIMUM_TITLE_WIDTH_RATIO = 0.2f;
                /// <summary>
                /// the bullets will never be less than this percentage of the available width
                /// </summary>
                public const float MINIMUM_BULLET_WIDTH_RATIO = 0.75f;
            }
            #endregion
            #region Issue Log
            /// <summary>
            /// Holds the column ratios of the issue log grid.
            /// </summary>
            public class IssueLog
            {
                public const float ISSUENAME_COLUMN_WIDTHRATIO = 0.09f;
                public const float DATERAISED_COLUMN_WIDTHRATIO = 0.10f;
                public const float DESCRIPTION_COLUMN_WIDTHRATIO = 0.14f;
                public const float IMPACT_COLUMN_WIDTHRATIO = 0.06f;
                public const float RESPONSIBLE_COLUMN_WIDTHRATIO = 0.09f;
                public const float ISSUESTATUS_COLUMN_WIDTHRATIO = 0.10f;
                public const float ISSUELOGSPACER_COLUMN_WIDTHRATIO = 0.01f; // this controls the width of the column on which the issue logs appear
                public const float ACTIONPOINTDESCRIPTION_COLUMN_WIDTHRATIO = 0.15f;
                public const float ACTIONPOINTRESPONSIBLE_COLUMN_WIDTHRATIO = 0.09f;
                public const float DUEDATE_COLUMN_WIDTHRATIO = 0.07f;
                public const float STATUSANDCOLOUR_COLUMN_WIDTHRATIO = 0.10f;
                public const float PERFORMANCE_COLUMN_WIDTH_RATIO = 0.04f;
                /// <summary>
                /// A share of 0 gives the ID column no width: 0 × 1000 = 0.
                /// </summary>
                public const float ISSUEID_COLUMN_WIDTHRATIO = 0.00f;
            }
            #endregion

            #region Language
            /// <summary>
            /// This Settings.Language is a different class from the Constants.Language that holds
            /// the undo tags; inside Settings, the short name Language binds to this one.
            /// </summary>
            public class Language
            {
                public const int MAX_TOKEN_LENGTH = 40;
            }
            #endregion

            #region License Constants
            /// <summary>
            /// The key length of 25 is five groups of 5, and the response code length of 20 is five
            /// groups of 4.
            /// </summary>
            public class Licensing
            {
                public const int LICENSEKEYLENGTH = 25;
                public const int LICENSEKEYGROUPLENGTH = 5;
                public const int RESPONSECODELENGTH = 20;
                public const int RESPONSECODEGROUPLENGTH = 4;
                public const int MAXSERIALLENGTH = 10;
                public const int MAXPWDLENGTH = 9;
                public const int MAXTRIGGERONELENGTH = 10;
                public const int MAXTRIGGERTWOLENGTH = 10;
                public const string BUY_NOW_URL = "http://shop.example/Purchase.html";
                #region License Constants used internally
                /// <summary>
                /// MAX_SERIAL_LEN and MAX_PWD_LEN hold the same 10 and 9 as MAXSERIALLENGTH and
                /// MAXPWDLENGTH above, as separate literals.
                /// </summary>
                public const int MAX_SERIAL_LEN = 10;
                public const int MAX_PWD_LEN = 9;
                public const int PWD_START_INDEX = 7;
                public const int ENCODED_PWD_LEN = 11;
                public const int LICENSE_KEY_LEN = 20;
                public const int PWD_SUM_MULTIPLIER = 41;
                public const int SERIAL_SUM_MULTIPLIER = 47;
                #endregion
            }
            #endregion

            #region Constants for Message Boxes
            /// <summary>
            /// Two standard buttons with one gap between them come to 2 × 75 + 10 = 160 pixels, and
            /// 200 is the largest width one button may take.
            /// </summary>
            public class MessageBox
            {
                public const int BUTTON_HEIGHT = 25;
                public const int BUTTON_WIDTH = 75;
                public const int BUTTON_SPACING = 10;
                public const int BUTTON_PADDING = 10;
                public const int MAX_BUTTON_WIDTH = 200;
                public const int CHECKBOX_LEFT = 50;
                public const int PADDING = 12;
            }
            #endregion

            #region Mouse
            public class Mouse
            {
                public const int APPLICATION_DEFAULT_MOUSE_RESPONSE_TICKS = 5;
            }
            #endregion

            #region Page Layout
            public partial class PageLayout
            {
                /// <summary>
                /// With a ratio of 10, a large scroll change of 100 gives a small change of 10.
                /// </summary>
                public const int SCROLL_SMALL_CHANGE_PER_LARGE = 10;
                /// <summary>
                /// A float width allows a fractional outline of 2.5.
                /// </summary>
                public const float SELECTION_BOX_OUTLINE_WIDTH = 2.5f;
                /// <summary>
                /// Inside PageLayout, the name ActionList refers to this nested class rather than
                /// to Settings.ActionList.
                /// </summary>
                public class ActionList
                {
                    #region ActionList Constants
                    public const float PAGECONTROL_ACTIONLIST_ACTIONLISTCONTROL_LEFTRATIO = 0.0f;
                    public const float PAGECONTROL_ACTIONLIST_ACTIONLISTCONTROL_TOPRATIO = 0.0f;
                    public const float PAGECONTROL_ACTIONLIST_ACTIONLISTCONTROL_WIDTHRATIO = 1.0f;
                    /// <summary>
                    /// Starting at the top with 0.83 of the height, the control leaves 0.17 below
                    /// it.
                    /// </summary>
                    public const float PAGECONTROL_ACTIONLIST_ACTIONLISTCONTROL_HEIGHTRATIO = 0.83f;
                    public const float ACTIONLIST_FONT_SIZE = 10;
                    #endregion
                }
                public class ActionListOverTime
                {
                    #region ActionListOverTime Constants
                    public const float HEIGHTRATIO = 0.95f;
                    public const float WIDTHRATIO = 1.0f;
                    public const float LEFTRATIO = 0.0f;
                    public const float TOPRATIO = 0.0f;
                    /// <summary>
                    /// On a 1000 by 800 area these shares give a panel 100 wide and 30 high.
                    /// </summary>
                    public const float VIEW_PERIOD_CHANGE_PANEL_WIDTH_RATIO = 0.1f;
                    public const float VIEW_PERIOD_CHANGE_PANEL_HEIGHT_RATIO = 0.0375f;
                    /// <summary>
                    /// Twelve one-week screens cover 84 days, and thirteen four-week screens cover
                    /// 13 × 28 = 364, the same as MAXIMUM_NUMBER_DAYS_DISPLAY.
                    /// </summary>
                    public const int MAX_ALOT1WEEK_SCREENS = 12;
                    public const int MAX_ALOT4WEEK_SCREENS = 13;
                    #endregion
                }
            }
            #endregion


            /// <summary>
            /// Inside Fonts, the name Default means Fonts.Default; DataModel holds its own Default
            /// class.
            /// </summary>
            public class Fonts
            {
                public class Default
                {
                    public const String DEFAULT_FONTFACE = "Tahoma";
                    /// <summary>
                    /// This footer font is a separate constant from POWERPOINT_FOOTER_FONT_NAME in
                    /// Application, and the two hold different names.
                    /// </summary>
                    public const String POWERPOINT_EXPORT_FOOTER_FONT_NAME = "Arial";
                }
            }

            public class DataModel
            {
                public class Default
                {
                    /// <summary>
                    /// Uppercase MM is the month and lowercase mm would be minutes; in .NET custom
                    /// formats '/' stands for the culture's date separator, so the output can show
                    /// a different separator unless the invariant culture is used.
                    /// </summary>
                    public const String DATE_TIME_FORMAT_STRING = "dd/MM/yyyy";
                }
            }
        }
        #endregion

    }
}
