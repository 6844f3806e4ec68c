/*
 * Gathers the program's fixed values into nested classes: a temp folder name, registry key and
 * value names for saved settings, a text delimiter with its matching regular expression, assembly
 * attribute text, and default drawing colours. Other code reads these values; only the two
 * dialogue Color fields in Colour are created at run time, once, when that class is initialised.
 * Every other member is a const, so the compiler copies its value into each caller. A change
 * therefore reaches only code that is recompiled against it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

namespace TalraBex
{
    public partial class Constants
    {
        public const int NUM_DAYS_IN_WEEK = 7;

        public class Layout
        {
            /// <summary>
            /// The program's temp folder under the local application data folder (the folder of
            /// Settings.Application.TEMPDIRECTORY), with no leading or trailing backslash.
            /// </summary>
            public const string TalraBexTempFileFolder = @"Torridon\Landevan";
        }

        public partial class Config
        {
            /// <summary>
            /// Names joined to form the per-user registry path, SOFTWARE then WELNOVAN then
            /// TALRABEX. The constant named TALRABEX holds the product title, not the identifier.
            /// Renaming any part points the program at a new, empty key, and settings already saved
            /// stay behind under the old path.
            /// </summary>
            public class RegistryKeys
            {
                public const String SOFTWARE = "Software";
                public const String WELNOVAN = "Welnovan";
                public const String TALRABEX = "Swiftlight";

                /// <summary>
                /// Names of the keys that group related settings. The eight legend names are
                /// numbered 1 to 8 to match the eight numbered legend colour sets in Colour.
                /// Renaming a key has the same effect as renaming a part of the main path: values
                /// already saved under the old name are no longer read.
                /// </summary>
                public class SubKeys
                {
                    public const String DEFAULT = "";

                    public const String DEBUG = "Debug";

                    public const String MESSAGEBOXES = "MessageBoxSettings";
                    public const String AUTOSAVE = "AutoSave";
                    public const String WIZARDSETTINGS = "WizardSettings";
                    public const String RECENTFILES = "RecentFiles";
                    public const String SPELLCHECK = "SpellCheck";
                    public const String LICENSING = "Licensing";

                    /// <summary>
                    /// Adding a ninth legend entry means adding a key here and a matching colour,
                    /// greyscale colour and greyscale text colour in Colour, since all four sets
                    /// run from 1 to 8.
                    /// </summary>
                    public const String LEGENDCOLOUR1 = "LegendColour1";
                    public const String LEGENDCOLOUR2 = "LegendColour2";
                    public const String LEGENDCOLOUR3 = "LegendColour3";
                    public const String LEGENDCOLOUR4 = "LegendColour4";
                    public const String LEGENDCOLOUR5 = "LegendColour5";
                    public const String LEGENDCOLOUR6 = "LegendColour6";
                    public const String LEGENDCOLOUR7 = "LegendColour7";
                    public const String LEGENDCOLOUR8 = "LegendColour8";

                    public const String PRINT = "PrintSettings";
                }
            }

            public partial class ValueNames
            {
                /// <summary>
                /// Names of individual registry values. Windows compares value names without regard
                /// to case, so a change that only alters case still reads the values saved under
                /// the old spelling, while any other rename leaves the saved value unread.
                /// </summary>
                public const String TRACE_LEVEL = "TraceLevel";
                public const String TRACE_BEHAVIOUR = "TraceBehaviour";
                public const String TRACE_DESTINATION = "TraceDestination";
                public const String TRACE_FILENAME = "TraceFilename";
                public const String LANGUAGE_MODE = "LanguageMode";

                /// <summary>
                /// Inside ValueNames the simple name Application binds to this nested class first.
                /// Code elsewhere that imports System.Windows.Forms gets that library's Application
                /// class, so refer to this one as ValueNames.Application.
                /// </summary>
                public class Application
                {
                    public const String DEFAULT_DATE_FORMAT = "DefaultDateFormat";
                    public const String AUTOSAVE_FILENAME = "AutoSaveFilename";
                    public const String EMAILED_FILE_NAMES = "EmailedFileNames";
                    public const String PAGINATION_QUEUE_LIMIT = "PaginationQueueLimit";

                    public const String PERFORMANCE_ICON_TYPE = "PerformanceIconType";
                    public const String DATAMODEL_MAX_ACTIVITYGROUPS = "DataModelMaxActivityGroups";
                    public const String DATAMODEL_MAX_EVENTS = "DataModelMaxEvents";
                }

                public class BulletBox
                {
                    public const String GRAPHIC_SIZE = "BulletGraphicSize";
                    public const String BULLETINDENTSIZE = "BulletIndentSize";
                }
            }

            public const Int32 NumberOfEmailTitlesStored = 10;

            /// <summary>
            /// A lazy pattern: .*? stops at the first closing #~, so each delimited run is matched
            /// on its own. For "a#~x#~b#~y#~" it yields "#~x#~" and "#~y#~", not a single span from
            /// the first #~ to the last. Without RegexOptions.Singleline the dot does not match a
            /// newline, so a run that spans lines is not matched.
            /// </summary>
            public const String REGEXP_DELIMITER = "#~.*?#~";
            /// <summary>
            /// The same two characters are written out literally in REGEXP_DELIMITER, so a change
            /// here must be repeated in that pattern. Otherwise splitting and matching will
            /// disagree.
            /// </summary>
            public const String DELIMITER = "#~";
        }

        /// <summary>
        /// Attribute arguments accept only constant expressions, and const strings meet that rule.
        /// These values can therefore feed the assembly attributes directly, which a static
        /// readonly field could not.
        /// </summary>
        public class AssemblyInfo
        {
            public const String TITLE = "Swiftlight";
            public const String DESCRIPTION = "";
            public const String CONFIGURATION = "";
            public const String COMPANY = "Welnovan Solutions Limited";
            public const String PRODUCT = "Swiftlight";
            public const String COPYRIGHT = "Copyright ©2005-2012 Welnovan Solutions Limited";
            public const String TRADEMARK = "";
            public const String CULTURE = "";
            /// <summary>
            /// When this string is used in an assembly version attribute, the trailing asterisk has
            /// the compiler generate the build and revision numbers. The major and minor parts, 1
            /// and 3, are the only fixed ones.
            /// </summary>
            public const String VERSION = "1.3.*";
        }


        /// <summary>
        /// Most entries are 32-bit unsigned numbers in ARGB order, with alpha in the top byte. To
        /// make a Color from one, convert it to int in an unchecked context. 0xff000000 is
        /// 4278190080, which is above int.MaxValue (2147483647), so a plain constant cast will not
        /// compile.
        /// </summary>
        public class Colour
        {
            /// <summary>
            /// uint and UInt32 name the same type. The alpha byte 0xaa is 170 of 255, about two
            /// thirds opaque, so content beneath the watermark stays partly visible.
            /// </summary>
            public const uint WATERMARK_COLOUR_ARGB = 0xaa000000;
            /// <summary>
            /// An alpha of 0xee (238 of 255) makes this light grey nearly opaque, but not fully.
            /// </summary>
            public const uint MILESTONE_BASELINE_COLOUR_ARGB = 0xeeeeeeee;

            public const UInt32 APPLICATION_DISABLED_PALETTE_ITEM_COLOUR_ARGB = 0xff808080;

            // item default
            public const UInt32 APPLICATION_DEFAULT_ITEM_COLOUR_ARGB = 0xff0000ff;
            public const UInt32 APPLICATION_DEFAULT_ITEM_BORDER_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_ITEM_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_ITEM_TEXT_BACK_COLOUR_ARGB = 0xffffffff;

            // bullet box settings
            public const UInt32 BULLET_BOX_TITLE_TEXT_BACK = 0xffffffff;
            public const UInt32 BULLET_BOX_TITLE_TEXT = 0xff000000;

            // bullet settings
            public const UInt32 BULLET_DEFAULT_COLOUR = 0xff000000;

            // booz ball settings
            public const UInt32 BRILANIX_DEFAULT_COLOUR = 0xff000000;

            public const UInt32 EMBEDDABLE_BULLET_BOX_BACK = 0xffFFFFFF;

            // grid views - report shit

            public const UInt32 GRID_BACK = 0xffffffff;
            public const UInt32 GRID_LINE = 0xff9c9c9c;
            public const UInt32 GRID_HEADER_TEXT = 0xff000000;

            public const UInt32 SELECTED_ROW = 0xff316ac5;
            public const UInt32 SELECTED_ROW_TEXT = 0xffffffff;

            public const UInt32 ALOT_EDIT_POPUP_LINES = 0xff000000;

            /// <summary>
            /// The PowerPoint export shadow is translucent black. Its alpha 0x40 is 64 of 255,
            /// about a quarter, and its outline's alpha 0xBB is 187. The PDF pair below instead
            /// uses fully opaque greys, so the two exports blend their shadows differently.
            /// </summary>
            public const UInt32 PPT_EXPORT_SHADOW_COLOUR = 0x40000000;
            public const UInt32 PPT_EXPORT_SHADOW_OUTLINE_COLOUR = 0xBB000000;

            /// <summary>
            /// The alpha here is 0xff, so these shadow colours cover whatever lies under them
            /// rather than blending with it.
            /// </summary>
            public const UInt32 PDF_EXPORT_SHADOW_COLOUR = 0xffc2c2c2;
            public const UInt32 PDF_EXPORT_SHADOW_OUTLINE_COLOUR = 0xff828282;

            public const UInt32 PPT_EXPORT_FOOTER_TEXT_COLOUR = 0xff000000;
            public const UInt32 PAGE_FOOTER_TEXT_COLOUR = 0xff000000;
            public const UInt32 HEADER_SPLITTER_BACK = 0xFF000000;

            public const UInt32 STATUSREPORT_OVERDUESLIPPAGE_BACK = 0xff990000;
            public const UInt32 STATUSREPORT_OVERDUESLIPPAGE_TEXT = 0xff990000;

            // milestone settings
            public const UInt32 APPLICATION_DEFAULT_MILESTONE_COLOUR_ARGB = 0xff008000;
            public const UInt32 APPLICATION_DEFAULT_MILESTONE_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_CONTACT_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_ISSUE_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_MILESTONE_TEXT_BACK_COLOUR_ARGB = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_MILESTONE_BORDER_COLOUR_ARGB = 0xff000000;

            public const UInt32 APPLICATION_DEFAULT_CONTACT_BORDER_COLOUR_ARGB = 0xff000000;

            public const UInt32 APPLICATION_DEFAULT_CONTACT_COLOUR_ARGB = 0xffffff66;

            public const UInt32 APPLICATION_DEFAULT_ISSUE_COLOUR_ARGB = 0xffbe64ff;
            /// <summary>
            /// The alpha byte is zero, so drawing with this colour leaves nothing visible. Every
            /// other issue colour above has alpha 0xff.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_ISSUE_BORDER_COLOUR_ARGB = 0x00000000;

            // meetingoperations settings
            public const UInt32 APPLICATION_DEFAULT_MEETING_COLOUR_ARGB = 0xff990000;
            public const UInt32 APPLICATION_DEFAULT_MEETING_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_MEETING_TEXT_BACK_COLOUR_ARGB = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_MEETING_BORDER_COLOUR_ARGB = 0xff000000;

            // activity group settings
            public const UInt32 APPLICATION_DEFAULT_ACTIVITY_GROUP_COLOUR_ARGB = 0xff000099;
            public const UInt32 APPLICATION_DEFAULT_ACTIVITY_GROUP_BORDER_COLOUR_ARGB = 0xff000000;

            public const UInt32 APPLICATION_DEFAULT_ACTIVITY_GROUP_LIGHT_TEXT_COLOUR_ARGB = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_ACTIVITY_GROUP_DARK_TEXT_COLOUR_ARGB = 0xff000000;

            // action settings
            public const UInt32 APPLICATION_DEFAULT_ACTION_COLOUR_ARGB = 0xff0000ff;
            public const UInt32 APPLICATION_DEFAULT_ACTION_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_ACTION_TEXT_BACK_COLOUR_ARGB = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_ACTION_BORDER_COLOUR_ARGB = 0xff000000;

            // formatting
            public const UInt32 APPLICATION_DEFAULT_TABLE_HEADERS_COLOUR_ARGB = 0xffdddddd;

            // print and export
            public const UInt32 APPLICATION_DEFAULT_PRINT_BORDER_COLOUR_ARGB = 0xff000000;

            // resize
            public const UInt32 APPLICATION_DEFAULT_RESIZE_OUTLINE_COLOUR_ARGB = 0xff808080;
            /// <summary>
            /// The alpha 0xbb (187 of 255) makes this black text slightly see-through over the grey
            /// outline above it.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_RESIZE_OUTLINE_TEXT_COLOUR_ARGB = 0xbb000000;

            // Formatting controls;
            public const UInt32 APPLICATION_DEFAULT_FORMATBUTTON_COLOUR_ARGB = 0xff990000;

            // Dialogue box background colours
            public static readonly Color DIALOGUE_SUBSECTION_BACKCOLOR = Color.FromArgb(221,231,238);
        

            // Dialogue box foreground colours
            public static readonly Color DIALOGUE_SUBSECTION_FORECOLOR = Color.FromArgb(0,21,110);

            // Contextual menu background
            public const UInt32 APPLICATION_DEFAULT_MENUITEM_BACKGROUND_COLOUR_ARGB = 0xffece9d8;

            // Timeline Edit control
            public const UInt32 APPLICATION_TIMELINEROW_COLOUR_ARGB = 0xff808080;
            public const UInt32 APPLICATION_TIMELINELABELTEXT_COLOUR_ARGB = 0xffffffff;
            public const UInt32 APPLICATION_TIMELINE_EVENTTEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_TIMELINE_SCALE_BACKGROUND_COLOUR_ARGB = 0xffdddddd;
            public const UInt32 APPLICATION_TIMELINE_SCALE_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_TIMELINE_TODAY_SHADE_COLOUR_ARGB = 0xff000000;

            public const UInt32 APPLICATION_TIMELINE_BULLET_BOX_COLOUR_ARGB = 0xffccccff;
            public const UInt32 APPLICATION_TIMELINE_BULLET_BOX_COLOUR_EDITMODE_ARGB = 0xff7777ff;
            public const UInt32 APPLICATION_TIMELINE_SCALETICK_COLOUR_ARGB = 0xff000000;

            // Page control
            public const UInt32 APPLICATION_PAGESURROUNDS_COLOUR_ARGB = 0xff787878;

            public const UInt32 TIMELINE_WEEKEND_SHADING = 0xffdedede;

            public const UInt32 TIMELINE_LABEL_BACK = 0xffffffff;

            public const UInt32 APPLICATION_DEFAULT_TITLE_COLOUR = 0xffc0c0c0;
            public const UInt32 APPLICATION_DEFAULT_TITLE_TEXT_BOX_COLOUR = 0xffc0c0c0;
            public const UInt32 APPLICATION_DEFAULT_TITLE_LABEL_COLOUR = 0xffc0c0c0;

            public const UInt32 APPLICATION_DEFAULT_STATUS_TITLE_COLOUR = 0xffc0c0c0;

            public const UInt32 APPLICATION_DEFAULT_STATUS_DROP_DOWN_COLOUR = 0xffff6600;
            public const UInt32 APPLICATION_DEFAULT_STATUS_LABEL_COLOUR = 0xffc0c0c0;

            public const UInt32 APPLICATION_DEFAULT_STATUS_REPORT_SUMMARY_LABEL_COLOUR = 0xffdddddd;

            /// <summary>
            /// Each status colour (green, orange, red) has a full-colour fill and text colour and a
            /// greyscale fill and text colour. Keep all four in step when one changes, or a status
            /// may become unreadable in one of the two modes.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREEN_COLOUR = 0xff00cc00;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREEN_TEXT_COLOUR = 0xffffffff;

            /// <summary>
            /// In greyscale, red maps to black (0xff000000), so its text is white. Green maps to
            /// 0x7f grey and orange to 0xdf grey, so their text is black, keeping contrast in each
            /// case.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_GREEN_TEXT_COLOUR = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_ORANGE_TEXT_COLOUR = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_RED_TEXT_COLOUR = 0xFFFFFFFF;

            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_ORANGE_COLOUR = 0xffff6600;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_ORANGE_TEXT_COLOUR = 0xff000000;

            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_RED_COLOUR = 0xffff0000;

            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_RED_COLOUR = 0xff000000;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_GREEN_COLOUR = 0xff7f7f7f;
            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_GREYSCALE_ORANGE_COLOUR = 0xffdfdfdf;

            public const UInt32 APPLICATION_DEFAULT_PROJECT_STATUS_RED_TEXT_COLOUR = 0xffffffff;

            public const UInt32 PAGE_LABEL_CONTROL_PANEL_COLOUR = 0xFFFFFFFF;

            /// <summary>
            /// Legend entries 1 to 8 each have a colour here, a greyscale fill below, and a
            /// greyscale text colour, all matched by number.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_1 = 0xff000099;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_2 = 0xffffcc00;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_3 = 0xff990000;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_4 = 0xff5f5f5f;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_5 = 0xff9999ff;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_6 = 0xffffff66;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_7 = 0xff006600;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_COLOUR_8 = 0xffbfbfbf;

            /// <summary>
            /// The text colour follows how dark the matching greyscale fill is. Fills 1, 3 and 4
            /// (0x1f, 0x41, 0x5f) get white text. Fills of 0x7f and lighter (2, 5, 6, 7, 8) get
            /// black text.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_1 = 0xFFFFFFFF;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_2 = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_3 = 0xFFFFFFFF;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_4 = 0xFFFFFFFF;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_5 = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_6 = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_7 = 0xFF000000;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_TEXT_8 = 0xFF000000;

            /// <summary>
            /// The first three greys do not rise in order (0x1f, 0x9f, 0x41), so adjacent legend
            /// entries still differ clearly when printed without colour.
            /// </summary>
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_1 = 0xff1f1f1f;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_2 = 0xff9f9f9f;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_3 = 0xff414141;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_4 = 0xff5f5f5f; // same as colour 4
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_5 = 0xffdfdfdf;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_6 = 0xFFFFFFFF;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_7 = 0xff7f7f7f;
            public const UInt32 APPLICATION_DEFAULT_LEGEND_GREYSCALE_8 = 0xffbfbfbf;

            // Note no transparent tint for grid highlights is allowed!
            public const UInt32 APPLICATION_DEFAULT_GRID_FIRST_HIGHLIGHT_COLUMN_COLOUR = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_GRID_SECOND_HIGHLIGHT_COLUMN_COLOUR = 0xffdddddd;
            public const UInt32 APPLICATION_DEFAULT_GRID_FIRST_HIGHLIGHT_ROW_COLOUR = 0xffffffff;
            public const UInt32 APPLICATION_DEFAULT_GRID_SECOND_HIGHLIGHT_ROW_COLOUR = 0xffdddddd;

            // Timeline Control
            public const UInt32 APPLICATION_DEFAULT_LEGEND_BACK_COLOUR = 0xffffffff;
            public const UInt32 TIMELINE_LEGEND_LABEL_DEFAULT_COLOUR = 0xff808080;

            // Activity breakdown control
            public const UInt32 ACTIVITY_GROUP_DETAIL_BULLET_BOX_NORMAL_COLOUR = 0xffccccff;
            public const UInt32 ACTIVITY_GROUP_DETAIL_BULLET_BOX_NORMAL_EDIT_COLOUR = 0xff7777ff;
            public const UInt32 ACTIVITY_GROUP_DETAIL_BULLET_BOX_ALTERNATING_COLOUR = 0xffffff99;
            public const UInt32 ACTIVITY_GROUP_DETAIL_BULLET_BOX_ALTERNATING_EDIT_COLOUR = 0xffffff55;
            public const UInt32 ACTIVITY_GROUP_DETAIL_COMPLETION_BACK_COLOUR = 0xffc0c0c0;

            // Activity Group Status control
            public const UInt32 ACTIVITY_GROUP_STATUS_CONTROL_BACK_COLOUR = 0xff000099;

            // Header Bullet Box Edit mode
            public const UInt32 HEADER_BULLET_BOX_EDIT_MODE_BACK_COLOUR = 0xffdfdfdf;

            // A-LOT
            public const UInt32 ALOT_COMPLETE_COLOUR = 0xffbfbfbf;
            public const UInt32 GRID_HIGHLIGHTLINE_COLOUR = 0xFF0000FF; 
            /// <summary>
            /// The alpha 0x80 is 128 of 255, about half opaque, so cell contents show through the
            /// yellow tint.
            /// </summary>
            public const UInt32 GRID_HIGHLIGHTCELL_COLOUR = 0x80ffff66;
            /// <summary>
            /// Defined from GRID_HIGHLIGHTCELL_COLOUR, so editing that constant changes both
            /// highlights together.
            /// </summary>
            public const UInt32 APPLICATION_TIMELINE_DATE_HIGHLIGHT = GRID_HIGHLIGHTCELL_COLOUR;

            // Overdue colourings
            public const UInt32 APPLICATION_DEFAULT_OVERDUE_COLOUR = 0xFFFF0000;

            // Grid titles
            public const UInt32 APPLICATION_GRID_TITLE_COLOUR_ARGB = 0xff000099;

            // Time scale view period bullet control
            public const UInt32 APPLICATION_TIMELINE_VIEW_PERIOD_BUTTON_ARGB = 0xff000099;
            public const UInt32 APPLICATION_TIMELINE_VIEW_PERIOD_ARROW_ARGB = 0xffffffff;

            // Contact Grid titles
            public const UInt32 APPLICATION_CONTACT_GRID_TITLE_COLOUR_ARGB = 0xffff8800;
            public const UInt32 APPLICATION_CONTACT_GRID_TITLE_TEXT_COLOUR_ARGB = 0xff000000;

            // Time scale calendar
            public const UInt32 APPLICATION_TIMESCALE_CALENDAR_HEADER_TEXT_COLOUR_ARGB = 0xff000000;
            public const UInt32 APPLICATION_TIMESCALE_CALENDAR_HEADER_COLOUR_ARGB = 0xff9ebef5;        
        
            // Dialogue boundaries
            public const UInt32 APPLICATION_DIALOGUE_BRACKET_COLOUR_ARGB = 0xFF000000;

            // Bullet Box Grid colours
            public const UInt32 APPLICATION_BULLETBOX_GRID_COLOUR_ARGB = 0xff7f7f7f;
            public const UInt32 APPLICATION_BULLETBOX_GRID_BACK_COLOUR_ARGB = 0xFFFFFFFF;
            
            // Project Direction Header
            public const UInt32 APPLICATION_PROJECT_DIRECTION_HEADER_COLOUR_ARGB = 0xff000099;
            public const UInt32 APPLICATION_PROJECT_DIRECTION_HEADER_COLOUR_TEXT_ARGB = 0xFFFFFFFF;

            /// <summary>
            /// Shares the value 0xff9ebef5 with the calendar header colour above, but as a separate
            /// constant. Changing one does not change the other, unlike the date highlight alias.
            /// </summary>
            public const UInt32 APPLICATION_TIMESCALE_CALENDAR_WEEK_LETTER_COLOUR_ARGB = 0xff9ebef5;
            public const UInt32 APPLICATION_TIMESCALE_CALENDAR_TODAY_BORDER_COLOUR_ARGB = 0xfff08080;
            public const UInt32 APPLICATION_TIMESCALE_CALENDAR_SELECTED_COLOUR_ARGB = 0xffffac06;

            // Admin colours
            public const UInt32 APPLICATION_GRID_TITLE_TEXT_COLOUR_ARGB = 0xFFFFFFFF;
            public const UInt32 APPLICATION_GRID_HEADER_COLOUR_ARGB = 0xffdddddd;
            public const UInt32 APPLICATION_GRID_TEXT_COLOUR_ARGB = 0xFF000000;

            // Formatting control
            public const UInt32 FORMATBUTTON_TEXT = 0xffffffff;

            // Actions Overtime
            public const UInt32 ACTIONLISTOVERTIME_WEEKEND_COLUMN_BACKCOLOUR = 0xffc0c0c0;
            /// <summary>
            /// The alpha 0x99 is 153 of 255, about 60 percent opaque, so this grey tints the
            /// highlighted weekend cell. The opaque back colour above instead replaces what is
            /// behind it.
            /// </summary>
            public const UInt32 ACTIONLISTOVERTIME_WEEKEND_COLUMN_HIGHLIGHTCOLOUR = 0x99999999;

            // Status Report
            public const UInt32 STATUSREPORT_HEADER_BACK = 0xff000099;
            public const UInt32 STATUSREPORT_EDITABLE_BACK = 0xffffffff;
            public const UInt32 STATUSREPORT_NONEDITABLE_BACK = 0xffb4ebff;

            // Emailing
            public const UInt32 EMAIL_LINK_COLOUR = 0xffaa0000;

            // Date highlighter
            public const UInt32 DIALOGUE_DATE_HIGHLIGHT_COLOUR = 0xffffac06;

            // Dialogue header
            public const UInt32 APPLICATION_DIALOGUE_HEADER_CAPTION_COLOUR = 0xff003399;

            // Spell check
            public const UInt32 SPELLCHECK_ERRORUNDERLINE = 0xff990000;
            /// <summary>
            /// Equal in value to SPELLCHECK_ERRORUNDERLINE but not defined from it, so each must be
            /// edited on its own if the two are to stay the same.
            /// </summary>
            public const UInt32 SPELLCHECK_ERRORUNDERLINE_RESOLVED = 0xff990000;

            // Next and Previous button border
            public const UInt32 NEXT_PREVIOUS_BUTTON_BORDER_COLOUR = 0xff6caad5;
        }

    }
}
