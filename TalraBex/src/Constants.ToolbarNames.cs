/*
 * Holds string identifiers for toolbars, toolbar buttons and menu entries as public compile-time
 * constants in a class nested inside the partial Constants class, so callers write
 * Constants.ToolbarNames followed by the constant name. Each value is copied into the code that
 * reads it at compile time, so a changed value reaches another assembly only after that assembly
 * is rebuilt. Constant names and their values often differ, so search for the value when tracing
 * where a string shows up at run time. No two values in the class are equal, so an exact
 * comparison against any of these strings matches only one constant.
 */
using System.Windows.Forms;

namespace TalraBex
{
	public partial class Constants
	{
		// ***********************
		// MDI & ToolBars
		// ***********************
		public class ToolbarNames
		{
			/// <summary>
			/// Most blocks from here down follow one pattern: a constant naming the toolbar or menu
			/// comes first, followed by constants naming its items.
			/// </summary>
			public const string TOOLBAR_STANDARD_IDENTIFIER = "Standard";
			public const string TOOLBAR_STANDARD_NEW_IDENTIFIER = "New";
			public const string TOOLBAR_STANDARD_NEW_WIZARD_IDENTIFIER = "NewWizard";
			public const string TOOLBAR_STANDARD_OPEN_IDENTIFIER = "Open  ";
			public const string TOOLBAR_STANDARD_SAVE_IDENTIFIER = "Save";
			public const string TOOLBAR_STANDARD_PRINT_IDENTIFIER = "Print";
			public const string TOOLBAR_STANDARD_PRINT_PREVIEW_IDENTIFIER = "PrintPreview";
			public const string TOOLBAR_STANDARD_EXPORT_FILE_IDENTIFIER = "ExportFile";

			/// <summary>
			/// These items continue the standard toolbar block, and the send item is followed by
			/// two variants whose values are Send plus a suffix.
			/// </summary>
			public const string TOOLBAR_STANDARD_PRINT_ADVANCED_IDENTIFIER = "PrintAdvanced";
			public const string TOOLBAR_STANDARD_SEND_IDENTIFIER = "Send";
			public const string TOOLBAR_STANDARD_SEND_TALRABEX_IDENTIFIER = "SendTalraBex";
			public const string TOOLBAR_STANDARD_SEND_EXPORT_IDENTIFIER = "SendExport";

			/// <summary>
			/// Copy-paste block. Its item values are bare words with no block prefix, and
			/// "CopyBullets" begins with "Copy", so a StartsWith test for the copy item would also
			/// match the bullet copy item; only whole-string comparison keeps them apart.
			/// </summary>
			public const string TOOLBAR_COPY_PASTE_IDENTIFIER = "CopyPaste";
			public const string TOOLBAR_COPY_PASTE_CUT_IDENTIFIER = "Cut";
			public const string TOOLBAR_COPY_PASTE_COPY_IDENTIFIER = "Copy";
			public const string TOOLBAR_COPY_PASTE_COPY_BULLETS_IDENTIFIER = "CopyBullets";
			public const string TOOLBAR_COPY_PASTE_PASTE_IDENTIFIER = "Paste";
			public const string TOOLBAR_COPY_PASTE_FORMAT_PAINTER_IDENTIFIER = "FormatPainter";
			public const string TOOLBAR_COPY_PASTE_UNDO_IDENTIFIER = "Undo";
			public const string TOOLBAR_COPY_PASTE_REDO_IDENTIFIER = "Redo";
			public const string TOOLBAR_COPY_PASTE_PREVIOUS_VIEW_IDENTIFIER = "PreviousView";
			public const string TOOLBAR_COPY_PASTE_NEXT_VIEW_IDENTIFIER = "NextView";

			/// <summary>
			/// Formatting block. "FormatText" also appears as the tail of the configuration menu
			/// value "ConfigurationFormatText", so the two are told apart only by comparing whole
			/// strings.
			/// </summary>
			public const string TOOLBAR_FORMATTING_IDENTIFIER = "Formatting";
			public const string TOOLBAR_FORMATTING_FONT_SIZE_IDENTIFIER = "FontSize";
			public const string TOOLBAR_FORMATTING_FONT_COLOUR_IDENTIFIER = "FontColour";
			public const string TOOLBAR_FORMATTING_BOLD_IDENTIFIER = "Bold";
			public const string TOOLBAR_FORMATTING_FORMAT_TEXT_IDENTIFIER = "FormatText";
			public const string TOOLBAR_FORMATTING_ITALICS_IDENTIFIER = "Italics";
			public const string TOOLBAR_FORMATTING_UNDERLINE_IDENTIFIER = "Underline";
			public const string TOOLBAR_FORMATTING_INCREASE_FONT_SIZE_IDENTIFIER = "IncreaseFontSize";
			public const string TOOLBAR_FORMATTING_DECREASE_FONT_SIZE_IDENTIFIER = "DecreaseFontSize";

			/// <summary>
			/// Bullet organisation block. The last four constant names lack the _IDENTIFIER suffix
			/// but hold the same kind of value as the rest. "MoveUp" and "MoveDown" also occur
			/// inside the configuration menu values, which carry a Configuration prefix.
			/// </summary>
			public const string TOOLBAR_BULLET_ORGANISATION_IDENTIFIER = "BulletOrganisation";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_TO_TOP_IDENTIFIER = "MoveToTop";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_TO_BOTTOM_IDENTIFIER = "MoveToBottom";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_UP_IDENTIFIER = "MoveUp";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_DOWN_IDENTIFIER = "MoveDown";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_LEFT = "MoveLeft";
			public const string TOOLBAR_BULLET_ORGANISATION_MOVE_RIGHT = "MoveRight";
			public const string TOOLBAR_BULLET_ORGANISATION_INDENT = "Indent";
			public const string TOOLBAR_BULLET_ORGANISATION_OUTDENT = "Outdent";

			/// <summary>
			/// The group constant is named SORT but its value is "SortAndFiltering", and the filter
			/// item's value is "FilterDialogue". A search for values starting with "Sort" finds the
			/// group and both sort directions but not the filter item.
			/// </summary>
			public const string TOOLBAR_SORT_IDENTIFIER = "SortAndFiltering";
			public const string TOOLBAR_SORT_SORT_AZ_IDENTIFIER = "SortAZ";
			public const string TOOLBAR_SORT_SORT_ZA_IDENTIFIER = "SortZA";
			public const string TOOLBAR_SORT_REMOVE_SORT_IDENTIFIER = "RemoveSort";
			public const string TOOLBAR_SORT_FILTER_IDENTIFIER = "FilterDialogue";
			public const string TOOLBAR_SORT_REMOVE_FILTERS_IDENTIFIER = "RemoveFilters";

			/// <summary>
			/// Management stands alone, with no item constants after it. The timeline group's value
			/// is "TimelineViews" although its name says only TIMELINE, and its three items share
			/// the Timeline prefix.
			/// </summary>
			public const string TOOLBAR_MANAGEMENT_IDENTIFIER = "Management";
			public const string TOOLBAR_TIMELINE_IDENTIFIER = "TimelineViews";
			public const string TOOLBAR_TIMELINE_STANDARD_IDENTIFIER = "TimelineStandard";
			public const string TOOLBAR_TIMELINE_GANTT_IDENTIFIER = "TimelineGantt";
			public const string TOOLBAR_TIMELINE_INTERLACED_IDENTIFIER = "TimelineInterlaced";
			/// <summary>
			/// The group value "ActionListViews" and all four view items start with "ActionList",
			/// so a prefix match on that word would also catch the group itself.
			/// </summary>
			public const string TOOLBAR_ACTION_LIST_VIEWS_IDENTIFIER = "ActionListViews";
			public const string TOOLBAR_ACTION_LIST_TABLE_IDENTIFIER = "ActionListTable";
			public const string TOOLBAR_ACTION_LIST_ONE_WEEK_IDENTIFIER = "ActionListOneWeek";
			public const string TOOLBAR_ACTION_LIST_SEVENDAY_WEEK_IDENTIFIER = "ActionListSevenDayWeek";
			public const string TOOLBAR_ACTION_LIST_FOUR_WEEKS_IDENTIFIER = "ActionListFourWeeks";

            /// <summary>
            /// Single-word values with no block prefix, distinct from "ConfigurationHide" and
            /// "ConfigurationUnhide" further down.
            /// </summary>
            public const string TOOLBAR_HIDE_IDENTIFIER = "Hide";
            public const string TOOLBAR_UNHIDE_IDENTIFIER = "Unhide";
			/// <summary>
			/// Main menu block: the group value followed by ten top-level menu identifiers, each
			/// value ending in "Menu".
			/// </summary>
			public const string TOOLBAR_MAIN_MENU_IDENTIFIER = "MainMenu";
			public const string TOOLBAR_MAIN_MENU_FILE_IDENTIFIER = "FileMenu";
			public const string TOOLBAR_MAIN_MENU_EDIT_IDENTIFIER = "EditMenu";
			public const string TOOLBAR_MAIN_MENU_GOTO_IDENTIFIER = "GoToMenu";
			public const string TOOLBAR_MAIN_MENU_INSERT_IDENTIFIER = "InsertMenu";
			public const string TOOLBAR_MAIN_MENU_CONFIGURATION_IDENTIFIER = "ConfigurationMenu";
            public const string TOOLBAR_MAIN_MENU_REPORTING_IDENTIFIER = "ReportingMenu";
            public const string TOOLBAR_MAIN_MENU_MEETINGS_IDENTIFIER = "MeetingsMenu";
			public const string TOOLBAR_MAIN_MENU_TOOLS_IDENTIFIER = "ToolsMenu";
			public const string TOOLBAR_MAIN_MENU_WINDOW_IDENTIFIER = "WindowMenu";
			public const string TOOLBAR_MAIN_MENU_HELP_IDENTIFIER = "HelpMenu";
			/// <summary>
			/// From here down, menu item values mostly begin with their menu's name (File, Edit,
			/// Reporting, GoTo and so on), unlike the toolbar item values above.
			/// </summary>
			public const string TOOLBAR_FILE_MENU_CLOSE_IDENTIFIER = "FileClose";
			public const string TOOLBAR_FILE_MENU_SAVE_AS_IDENTIFIER = "FileSaveAs";
			public const string TOOLBAR_FILE_MENU_EXPORT_IDENTIFIER = "FileExport";
			public const string TOOLBAR_FILE_MENU_EXIT_IDENTIFIER = "FileExit";
			/// <summary>
			/// Exactly four recent-file slots, numbered 1 to 4; a fifth slot would need a new
			/// constant here.
			/// </summary>
			public const string TOOLBAR_FILE_MENU_RECENTFILE1_IDENTIFIER = "FileRecentFile1";
			public const string TOOLBAR_FILE_MENU_RECENTFILE2_IDENTIFIER = "FileRecentFile2";
			public const string TOOLBAR_FILE_MENU_RECENTFILE3_IDENTIFIER = "FileRecentFile3";
			public const string TOOLBAR_FILE_MENU_RECENTFILE4_IDENTIFIER = "FileRecentFile4";
			public const string TOOLBAR_EDIT_MENU_FIND_IDENTIFIER = "EditFind";
			public const string TOOLBAR_EDIT_MENU_REPLACE_IDENTIFIER = "EditReplace";
			public const string TOOLBAR_EDIT_MENU_DELETE_IDENTIFIER = "EditDelete";
			/// <summary>
			/// "ReportingSetBaseline" is a prefix of the other three baseline values, so only an
			/// exact comparison tells the four apart.
			/// </summary>
			public const string TOOLBAR_REPORTING_MENU_SETBASELINE_IDENTIFIER = "ReportingSetBaseline";
			public const string TOOLBAR_REPORTING_MENU_SETBASELINEUNASSIGNED_IDENTIFIER = "ReportingSetBaselineUnassigned";
			public const string TOOLBAR_REPORTING_MENU_SETBASELINESELECTED_IDENTIFIER = "ReportingSetBaselineSelected";
			public const string TOOLBAR_REPORTING_MENU_SETBASELINEMENU_IDENTIFIER = "ReportingSetBaselineMenu";
			/// <summary>
			/// Several go-to values are shorter than their constant names, for example "GoToALOT"
			/// for the ACTION_LIST_OVER_TIME constant and "GoToPOC" for the
			/// PROJECT_ORGANISATION_CHART constant, so search for the value itself rather than
			/// words from the name.
			/// </summary>
			public const string TOOLBAR_GOTO_MENU_PROJECT_DIRECTION_IDENTIFIER = "GoToProjectDirection";
			public const string TOOLBAR_GOTO_MENU_TIMELINE_IDENTIFIER = "GoToTimeline";
			public const string TOOLBAR_GOTO_MENU_ACTIVITY_GROUP_DETAIL_IDENTIFIER = "GoToActivityGroupDetail";
			public const string TOOLBAR_GOTO_MENU_ACTIVITY_GROUP_SUMMARY_IDENTIFIER = "GoToActivityGroupSummary";
			public const string TOOLBAR_GOTO_MENU_ACTION_LIST_IDENTIFIER = "GoToActionList";
			public const string TOOLBAR_GOTO_MENU_ACTION_LIST_OVER_TIME_IDENTIFIER = "GoToALOT";
			public const string TOOLBAR_GOTO_MENU_CONTACT_LIST_IDENTIFIER = "GoToContactList";
			public const string TOOLBAR_GOTO_MENU_TEAM_AVAILABILITY_IDENTIFIER = "GoToTeamAvailability";
			public const string TOOLBAR_GOTO_MENU_WORKLOAD_ANALYSIS_IDENTIFIER = "GoToWorkloadAnalysis";
			public const string TOOLBAR_GOTO_MENU_PROJECT_ORGANISATION_CHART_IDENTIFIER = "GoToPOC";
			public const string TOOLBAR_GOTO_MENU_RESPONSIBILITIES_MATRIX_IDENTIFIER = "GoToResponsibilities";
			public const string TOOLBAR_GOTO_MENU_RISK_ANALYSIS_IDENTIFIER = "GoToRiskAnalysis";
			public const string TOOLBAR_GOTO_MENU_ISSUE_LOG_IDENTIFIER = "GoToIssueLog";
			public const string TOOLBAR_GOTO_MENU_TITLE_PAGE_IDENTIFIER = "GoToTitlePage";
			public const string TOOLBAR_GOTO_MENU_NETWORK_DIAGRAM_IDENTIFIER = "GoToNetworkDiagram";
			public const string TOOLBAR_GOTO_MENU_TIMELINE_REVIEW_IDENTIFIER = "GoToTimelineReview";
			/// <summary>
			/// Interlaced items share the Interlaced prefix without a group constant of their own.
			/// "InterlacedMeetings" is a prefix of "InterlacedMeetingsMilestones", and
			/// "TimelineInterlaced" above is a separate value.
			/// </summary>
			public const string TOOLBAR_INTERLACED_MEETINGS_IDENTIFIER = "InterlacedMeetings";
			public const string TOOLBAR_INTERLACED_MILESTONES_IDENTIFIER = "InterlacedMilestones";
			public const string TOOLBAR_INTERLACED_MEETINGS_MILESTONES_IDENTIFIER = "InterlacedMeetingsMilestones";
			public const string TOOLBAR_INTERLACED_OUTPUTS_IDENTIFIER = "InterlacedOutputs";
			public const string TOOLBAR_INTERLACED_SUCCESS_METRICS_IDENTIFIER = "InterlacedSuccessMetrics";
			public const string TOOLBAR_INTERLACED_BUDGET_IDENTIFIER = "InterlacedBudget";
			public const string TOOLBAR_INTERLACED_DELIVERABLES_IDENTIFIER = "InterlacedDeliverables";
			public const string TOOLBAR_INTERLACED_KEY_ISSUES_IDENTIFIER = "InterlacedKeyIssues";
			/// <summary>
			/// Insert menu values are Insert plus the item. "InsertAction" is a prefix of
			/// "InsertActionPoint", so the two differ only under whole-string comparison.
			/// </summary>
			public const string TOOLBAR_INSERT_MENU_ACTIVITY_GROUP_IDENTIFIER = "InsertActivityGroup";
			public const string TOOLBAR_INSERT_MENU_MEETING_IDENTIFIER = "InsertMeeting";
			public const string TOOLBAR_INSERT_MENU_MILESTONE_IDENTIFIER = "InsertMilestone";
			public const string TOOLBAR_INSERT_MENU_ACTION_IDENTIFIER = "InsertAction";
			public const string TOOLBAR_INSERT_MENU_DEPENDENCY_CONNECTOR_IDENTIFIER = "InsertDependencyConnector";
			public const string TOOLBAR_INSERT_MENU_CONTACT_IDENTIFIER = "InsertContact";
			public const string TOOLBAR_INSERT_MENU_RISK_IDENTIFIER = "InsertRisk";
			public const string TOOLBAR_INSERT_MENU_ISSUE_IDENTIFIER = "InsertIssue";
			public const string TOOLBAR_INSERT_MENU_ACTIONPOINT_IDENTIFIER = "InsertActionPoint";
			/// <summary>
			/// Configuration menu values begin with "Configuration". The two constants at the end
			/// of the class also have CONFIGURATION_MENU in their names but values without that
			/// prefix.
			/// </summary>
			public const string TOOLBAR_CONFIGURATION_MENU_PAGE_HEADER_IDENTIFIER = "ConfigurationPageHeader";
			public const string TOOLBAR_CONFIGURATION_MENU_PAGE_BODY_IDENTIFIER = "ConfigurationPageBody";
			public const string TOOLBAR_CONFIGURATION_MENU_TIME_RANGE_IDENTIFIER = "ConfigurationTimeRange";
			public const string TOOLBAR_CONFIGURATION_MENU_FORMAT_TEXT_IDENTIFIER = "ConfigurationFormatText";
			/// <summary>
			/// Four week-navigation values, one week and four weeks in each direction. The constant
			/// names say BACKWARD while the values say "Back".
			/// </summary>
			public const string TOOLBAR_CONFIGURATION_MENU_FORWARD_ONE_WEEK_IDENTIFIER = "ConfigurationFowardOneWeek";
			public const string TOOLBAR_CONFIGURATION_MENU_FORWARD_FOUR_WEEKS_IDENTIFIER = "ConfigurationForwardFourWeeks";
			public const string TOOLBAR_CONFIGURATION_MENU_BACKWARD_ONE_WEEK_IDENTIFIER = "ConfigurationBackOneWeek";
			public const string TOOLBAR_CONFIGURATION_MENU_BACKWARD_FOUR_WEEKS_IDENTIFIER = "ConfigurationBackFourWeeks";
			public const string TOOLBAR_CONFIGURATION_MENU_SORT_IDENTIFIER = "ConfigurationSort";
			public const string TOOLBAR_CONFIGURATION_MENU_FILTER_IDENTIFIER = "ConfigurationFilter";
			public const string TOOLBAR_CONFIGURATION_MENU_HIDE_IDENTIFIER = "ConfigurationHide";
			public const string TOOLBAR_CONFIGURATION_MENU_UNHIDE_IDENTIFIER = "ConfigurationUnhide";
			public const string TOOLBAR_CONFIGURATION_MENU_EXPORT_CSV_IDENTIFIER = "ConfigurationExportCSV";
			public const string TOOLBAR_CONFIGURATION_MENU_MERGE_AGS_IDENTIFIER = "ConfigurationMergeAGs";
			public const string TOOLBAR_CONFIGURATION_MENU_GRIDSORT_IDENTIFIER = "ConfigurationGridSort";
			public const string TOOLBAR_CONFIGURATION_MENU_APPLY_UDSO_IDENTIFIER = "ConfigurationApplyUDSO";
			public const string TOOLBAR_CONFIGURATION_MENU_SAVE_UDSO_IDENTIFIER = "ConfigurationSaveUDSO";
			public const string TOOLBAR_CONFIGURATION_MENU_TO_TOP_IDENTIFIER = "ConfigurationToTop";
			public const string TOOLBAR_CONFIGURATION_MENU_MOVE_UP_IDENTIFIER = "ConfigurationMoveUp";
			public const string TOOLBAR_CONFIGURATION_MENU_MOVE_DOWN_IDENTIFIER = "ConfigurationMoveDown";
			public const string TOOLBAR_CONFIGURATION_MENU_TO_BOTTOM_IDENTIFIER = "ConfigurationToBottom";
			public const string TOOLBAR_CONFIGURATION_MENU_MOVE_IDENTIFIER = "ConfigurationMove";
			/// <summary>
			/// This name lacks the _IDENTIFIER suffix but holds the same kind of configuration
			/// value as its neighbours.
			/// </summary>
			public const string TOOLBAR_CONFIGURATION_MENU_SHOW_PALETTE = "ConfigurationShowPalette";
			/// <summary>
			/// The toolbar-visibility group value "ConfigurationToolbars" is followed by seven
			/// entries, one per toolbar. Their values use the singular "ConfigurationToolbar"
			/// followed by the toolbar's name, so they never equal the group value.
			/// </summary>
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_IDENTIFIER = "ConfigurationToolbars";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_STANDARD_IDENTIFIER = "ConfigurationToolbarStandard";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_COPYPASTE_IDENTIFIER = "ConfigurationToolbarCopyPaste";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_FORMATTING_IDENTIFIER = "ConfigurationToolbarFormatting";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_BULLETS_IDENTIFIER = "ConfigurationToolbarBullets";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_SORT_FILTER_IDENTIFIER = "ConfigurationToolbarSortFilter";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_TIMELINE_INDENTIFIER = "ConfigurationToolbarTimeline";
			public const string TOOLBAR_CONFIGURATION_TOOLBARS_HIDE_UNHIDE_IDENTIFIER = "ConfigurationToolbarHideUnhide";
			/// <summary>
			/// Reporting menu items. "ReportingTimelineReview" and the go-to value
			/// "GoToTimelineReview" are two distinct identifiers despite sharing the
			/// TIMELINE_REVIEW part of their names.
			/// </summary>
			public const string TOOLBAR_REPORTING_MENU_NEW_IDENTIFIER = "ReportingNew";
			public const string TOOLBAR_REPORTING_MENU_OPEN_IDENTIFIER = "ReportingOpen";
			public const string TOOLBAR_REPORTING_MENU_DELETE_IDENTIFIER = "ReportingDelete";
			public const string TOOLBAR_REPORTING_MENU_SAVE_IDENTIFIER = "ReportingSave";
			public const string TOOLBAR_REPORTING_MENU_FINALISE_IDENTIFIER = "ReportingFinalise";
			public const string TOOLBAR_REPORTING_MENU_EDITFINALISED_IDENTIFIER = "ReportingEditFinalised";
			public const string TOOLBAR_REPORTING_MENU_TIMELINE_REVIEW_IDENTIFIER = "ReportingTimelineReview";
			/// <summary>
			/// Meetings menu items: the agenda entries come first, then the minutes entries.
			/// </summary>
			public const string TOOLBAR_MEETINGS_MENU_NEW_AGENDA_IDENTIFIER = "MeetingsNewAgenda";
			public const string TOOLBAR_MEETINGS_MENU_OPEN_AGENDA_IDENTIFIER = "MeetingsOpenAgenda";
			public const string TOOLBAR_MEETINGS_MENU_AGENDA_TEMPLATE_IDENTIFIER = "MeetingsAgendaTemplate";
			public const string TOOLBAR_MEETINGS_MENU_NEW_MINUTES_IDENTIFIER = "MeetingsNewMinutes";
			public const string TOOLBAR_MEETINGS_MENU_OPEN_MINUTES_IDENTIFIER = "MeethingsOpenMinutes";
			/// <summary>
			/// The spelling, language and audit log constants have OPTIONS in their names, but
			/// their values are "Tools" plus the item and do not contain "ToolsOptions".
			/// </summary>
			public const string TOOLBAR_TOOLS_MENU_OPTIONS_IDENTIFIER = "ToolsOptions";
			public const string TOOLBAR_TOOLS_MENU_OPTIONS_SPELLING_IDENTIFIER = "ToolsSpelling";
			public const string TOOLBAR_TOOLS_MENU_OPTIONS_LANGUAGE_IDENTIFIER = "ToolsLanguage";
            public const string TOOLBAR_TOOLS_MENU_OPTIONS_AUDIT_LOG_IDENTIFIER = "ToolsAuditLog";
			/// <summary>
			/// Window menu: one entry for more windows plus nine numbered slots, 1 to 9; a tenth
			/// slot would need a new constant.
			/// </summary>
			public const string TOOLBAR_WINDOW_MENU_MOREWINDOWS_IDENTIFIER = "MoreWindows";
			public const string TOOLBAR_WINDOW_MENU_1_IDENTIFIER = "Window1";
			public const string TOOLBAR_WINDOW_MENU_2_IDENTIFIER = "Window2";
			public const string TOOLBAR_WINDOW_MENU_3_IDENTIFIER = "Window3";
			public const string TOOLBAR_WINDOW_MENU_4_IDENTIFIER = "Window4";
			public const string TOOLBAR_WINDOW_MENU_5_IDENTIFIER = "Window5";
			public const string TOOLBAR_WINDOW_MENU_6_IDENTIFIER = "Window6";
			public const string TOOLBAR_WINDOW_MENU_7_IDENTIFIER = "Window7";
			public const string TOOLBAR_WINDOW_MENU_8_IDENTIFIER = "Window8";
			public const string TOOLBAR_WINDOW_MENU_9_IDENTIFIER = "Window9";
			/// <summary>
			/// Help menu items, each value "Help" plus the item name.
			/// </summary>
			public const string TOOLBAR_HELP_MENU_CONTENTS_IDENTIFIER = "HelpContents";
			public const string TOOLBAR_HELP_MENU_ABOUT_IDENTIFIER = "HelpAbout";
			public const string TOOLBAR_HELP_MENU_REPORTERROR_IDENTIFIER = "HelpReportError";
			public const string TOOLBAR_HELP_MENU_CHECKFORUPDATES_IDENTIFIER = "HelpCheckForUpdates";
			public const string TOOLBAR_HELP_MENU_TRANSFERACTIVATION_IDENTIFIER = "HelpTransferActivation";
			public const string TOOLBAR_HELP_MENU_PRIVACYPOLICY_IDENTIFIER = "HelpPrivacyPolicy";
			public const string TOOLBAR_HELP_MENU_LICENSEAGREEMENT_IDENTIFIER = "HelpLicenseAgreement";
			public const string TOOLBAR_HELP_MENU_TRANSFER_IDENTIFIER = "HelpTransfer";
			/// <summary>
			/// These two carry CONFIGURATION_MENU names, but their values lack the Configuration
			/// prefix, so a filter on values starting with "Configuration" leaves them out.
			/// </summary>
			public const string TOOLBAR_CONFIGURATION_MENU_EXPORT_OUTLOOK_IDENTIFIER = "ExportToOutlook";
			public const string TOOLBAR_CONFIGURATION_MENU_ADDRESS_BOOK_IMPORT_IDENTIFIER = "ImportFromAddressBook";


		}
	}
}
