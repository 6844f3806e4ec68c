/*
 * Maps each dialogue, wizard and view to the name of an .htm help page, given as a bare file name
 * with no folder. Several constants share one page, so a value does not lead back to a single
 * constant, and renaming a page file means changing every constant that names it.
 */
namespace TalraBex
{
	public partial class Constants
	{
		public class HelpStrings
		{		
			/// <summary>
			/// The only entry whose name ties it to no dialogue, wizard or view.
			/// </summary>
			public const string OVERVIEW_HELP_STRING		  			= "WelcomeHelp.htm";

			/// <summary>
			/// ContactListViewHelp.htm serves three entries: this one,
			/// CONTACT_EXTERNAL_IMPORT_DIALOGUE and CONTACT_LIST_VIEW.
			/// </summary>
			public const string CONTACT_DETAILS_DIALOGUE      			= "ContactListViewHelp.htm";
			public const string CONTACT_EXTERNAL_IMPORT_DIALOGUE		= "ContactListViewHelp.htm";
			public const string ALOT_FORMAT_DIALOGUE                    = "ALOTDialogueHelp.htm";
			/// <summary>
			/// AGD_FORMAT_DIALOGUE names the same AGDDialogueHelp.htm page.
			/// </summary>
			public const string AGD_TIMELINE_FORMAT_DIALOGUE			= "AGDDialogueHelp.htm";
			public const string GRID_FORMAT_DIALOGUE			      	= "GridFormatDialogueHelp.htm";
			public const string AGS_FORMAT_DIALOGUE						= "AGSDialogueHelp.htm";
			public const string AGD_FORMAT_DIALOGUE						= "AGDDialogueHelp.htm";
			public const string ACTION_LIST_FORMAT_DIALOGUE				= "ActionListDialogueHelp.htm";
			public const string CONTACT_LIST_FORMAT_DIALOGUE     		= "ContactListDialogueHelp.htm";
			public const string ISSUE_LOG_FORMAT_DIALOGUE		      	= "IssueLogDialogueHelp.htm";			
			public const string PAGE_HEADER_DIALOGUE					= "PageHeaderViewHelp.htm";
			public const string PROJECT_DIRECTION_FORMAT_DIALOGUE		= "ProjectDirectionDialogueHelp.htm";
			public const string TIMELINE_FORMAT_DIALOGUE                = "TimelineDialogueHelp.htm";	
			public const string UNHIDE_OBJECT_DIALOGUE                  = "UnhideObjectDialogueHelp.htm";
			public const string EMAIL_EXPORT_DIALOGUE					= "ExportRemindersHelp.htm";
			public const string GRID_SORT_DIALOGUE						= "GridSortDialogueHelp.htm";
			public const string GRID_IMPORTUDSOSORT_DIALOGUE			= "GridImportUDSOSortDialogueHelp.htm";
			/// <summary>
			/// These three dialogues point at menu pages (Edit, Tools, Page Layout) rather than at
			/// pages of their own.
			/// </summary>
			public const string MERGE_AG_DIALOGUE						= "EditMenuHelp.htm";
			public const string OPTIONS_DIALOGUE						= "ToolsMenuHelp.htm";
			public const string FONT_DIALOGUE							= "PageLayoutMenuHelp.htm";	
			public const string NEW_PROJECT_WIZARD						= "FileMenuHelp.htm";
			/// <summary>
			/// StatusReportsHelp.htm is shared with NEW_REPORT_WIZARD and STATUS_REPORT_VIEW;
			/// FileMenuHelp.htm is shared by NEW_PROJECT_WIZARD and SAVE_REPORT_DIALOGUE.
			/// </summary>
			public const string EDIT_REPORT_DIALOGUE				    = "StatusReportsHelp.htm";
			public const string NEW_REPORT_WIZARD						= "StatusReportsHelp.htm";
			public const string SAVE_REPORT_DIALOGUE					= "FileMenuHelp.htm";
            public const string ALOT_VIEW						        = "ALOTViewHelp.htm";
			public const string ACTION_LIST_VIEW						= "ActionListViewHelp.htm";            
			public const string AGD_VIEW								= "AGDViewHelp.htm";
			public const string AG_SUMMARY_VIEW							= "AGSViewHelp.htm";
			public const string CONTACT_LIST_VIEW						= "ContactListViewHelp.htm";
			public const string ISSUE_LOG_VIEW							= "IssueLogViewHelp.htm";
			public const string PROJECT_DIRECTION_VIEW					= "ProjectDirectionViewHelp.htm";			
			public const string STATUS_REPORT_VIEW						= "StatusReportsHelp.htm";
			public const string TIMELINE_VIEW							= "TimelineViewHelp.htm";
		}
	}
}
