/*
 * Gives each context menu entry and submenu a string key, covering editing, adding items, colour
 * choices, sorting, moving, formatting, agenda and minutes, timeline rows, date changes, export,
 * status reports and printing. Each value begins with "ContextMenu", and no two constants share a
 * value. Values from the edit-item key onward carry an extra suffix that earlier ones lack, and
 * several values differ in wording from their constant names, so copy a key from its value rather
 * than rebuilding it from the name. As const strings, the values are compiled into each caller, so
 * changing one means rebuilding all code that uses it.
 */
namespace TalraBex
{
	public partial class Constants
	{
		public class ContextMenuItemIdentifiers
		{
			/// <summary>
			/// The bare prefix on its own; every other value here begins with it, so a check on
			/// this prefix alone matches all of them.
			/// </summary>
			public const string CONTEXT_MENU_IDENTIFIER 					= "ContextMenu";
			public const string CONTEXT_MENU_CUT_IDENTIFIER 				= "ContextMenuCut";
			public const string CONTEXT_MENU_COPY_IDENTIFIER 				= "ContextMenuCopy";
			public const string CONTEXT_MENU_COPYBULLETS_IDENTIFIER 		= "ContextMenuCopyBullets";
			public const string CONTEXT_MENU_PASTE_IDENTIFIER 				= "ContextMenuPaste";
			public const string CONTEXT_MENU_DELETE_IDENTIFER 				= "ContextMenuDelete";
			/// <summary>
			/// Its value ends in SubMenu; it is one of six constants named as submenus, with the
			/// colour, sort, move-item, agenda-and-minutes and export ones.
			/// </summary>
			public const string CONTEXT_MENU_ADD_SUBMENU_IDENTIFIER			= "ContextMenuAddSubMenu";
			public const string CONTEXT_MENU_ADD_ACTION_IDENTIFIER 			= "ContextMenuAddAction";
			public const string CONTEXT_MENU_ADD_MEETING_IDENTIFIER 		= "ContextMenuAddMeeting";
			public const string CONTEXT_MENU_ADD_MILESTONE_IDENTIFIER 		= "ContextMenuAddMilestone";
			public const string CONTEXT_MENU_ADD_CONTACT_IDENTIFIER 		= "ContextMenuAddContact";
			public const string CONTEXT_MENU_ADD_ACTIVITY_GROUP_IDENTIFIER 	= "ContextMenuAddActivityGroup";
			public const string CONTEXT_MENU_ADD_ISSUE_IDENTIFIER 			= "ContextMenuAddIssue";
			/// <summary>
			/// Differs from ADD_ACTION's "ContextMenuAddAction" only by its ending "Point", so the
			/// two must not be swapped.
			/// </summary>
			public const string CONTEXT_MENU_ADD_ACTIONPOINT_IDENTIFIER		= "ContextMenuAddActionPoint";

			public const string CONTEXT_MENU_COLOUR_ACTIVITY_GROUP_SUBMENU	= "ContextMenuColourActivityGroup";
			/// <summary>
			/// Eight numbered colour keys, 1 to 8, each "ContextMenuAGColour" followed by its
			/// digit; any added colour key must not clash with an existing value.
			/// </summary>
			public const string CONTEXT_MENU_AG_COLOUR_1					= "ContextMenuAGColour1";
			public const string CONTEXT_MENU_AG_COLOUR_2					= "ContextMenuAGColour2";
			public const string CONTEXT_MENU_AG_COLOUR_3					= "ContextMenuAGColour3";
			public const string CONTEXT_MENU_AG_COLOUR_4					= "ContextMenuAGColour4";												
			public const string CONTEXT_MENU_AG_COLOUR_5					= "ContextMenuAGColour5";												
			public const string CONTEXT_MENU_AG_COLOUR_6					= "ContextMenuAGColour6";												
			public const string CONTEXT_MENU_AG_COLOUR_7					= "ContextMenuAGColour7";																								
			public const string CONTEXT_MENU_AG_COLOUR_8					= "ContextMenuAGColour8";

			public const string CONTEXT_MENU_HIDE_IDENTIFIER				= "ContextMenuHide";
			public const string CONTEXT_MENU_CHANGE_OBJECT_TYPE_IDENTIFIER	= "ContextMenuChangeObjectType";
			/// <summary>
			/// Its value "ContextMenuSort" is a prefix of the sort-dialogue, A-to-Z and Z-to-A
			/// values, so only an exact comparison tells them apart.
			/// </summary>
			public const string CONTEXT_MENU_SORT_SUB_MENU_IDENTIFIER       = "ContextMenuSort";

			public const string CONTEXT_MENU_SORT_DIALOGUE_IDENTIFIER		= "ContextMenuSortDialogue";
			public const string CONTEXT_MENU_APPLY_UDSO_IDENTIFIER			= "ContextMenuApplyUDSO";
			public const string CONTEXT_MENU_SAVE_UDSO_IDENTIFIER			= "ContextMenuSaveUDSO";

			public const string CONTEXT_MENU_MOVE_ITEM_SUB_MENU_IDENTIFIER  = "ContextMenuMoveItem";
			/// <summary>
			/// Four move steps, to top, up, down and to bottom, all sharing the
			/// "ContextMenuMoveItem" prefix of the submenu key above.
			/// </summary>
			public const string CONTEXT_MENU_MOVE_ITEM_TO_TOP_IDENTIFIER    = "ContextMenuMoveItemToTop";			
			public const string CONTEXT_MENU_MOVE_ITEM_UP_IDENTIFIER        = "ContextMenuMoveItemUp";
			public const string CONTEXT_MENU_MOVE_ITEM_DOWN_IDENTIFIER      = "ContextMenuMoveItemDown";
			public const string CONTEXT_MENU_MOVE_ITEM_TO_BOTTOM_IDENTIFIER = "ContextMenuMoveItemToBottom";

			public const string CONTEXT_MENU_FORMAT_DIALOGUE_IDENTIFIER       = "ContextMenuFormatDialogue";
			public const string CONTEXT_MENU_FORMAT_BODY_DIALOGUE_IDENTIFIER  = "ContextMenuFormatBodyDialogue";
			public const string CONTEXT_MENU_FORMAT_HEADER_DIALOGUE_IDENTIFIER = "ContextMenuFormatHeaderDialogue";
			
			public const string CONTEXT_MENU_AGENDA_AND_MINUTES_SUB_MENU_IDENTIFIER = "ContextMenuAgendaAndMinutes";
			public const string CONTEXT_MENU_CREATE_AGENDA_IDENTIFIER               = "ContextMenuCreateAgenda";
			public const string CONTEXT_MENU_OPEN_AGENDA_IDENTIFIER					= "ContextMenuOpenAgenda";
			public const string CONTEXT_MENU_NEW_MINUTES_IDENTIFIER					= "ContextMenuNewMinutes";
			public const string CONTEXT_MENU_VIEW_MINUTES_IDENTIFIER				= "ContextMenuViewMinutes";
			
			public const string CONTEXT_MENU_DELETE_TIMELINE_ROW_IDENTIFIER			= "ContextMenuDeleteTimelineRow";
			public const string CONTEXT_MENU_ADD_TIMELINE_ROW_IDENTIFIER				= "ContextMenuAddTimelineRow";

			public const string CONTEXT_MENU_UNHIDE_IDENTIFIER						= "ContextMenuUnhide";

			public const string CONTEXT_MENU_FORMAT_TIMESCALE_IDENTIFIER			= "ContextMenuFormatTimescale";
			public const string CONTEXT_MENU_CHANGE_AG_DATES_IDENTIFIER				= "ContextMenuChangeAGDates";
			public const string CONTEXT_MENU_CHANGE_BASELINE_DATES_IDENTIFIER		= "ContextMenuChangeBaselineDates";
			public const string CONTEXT_MENU_CHANGE_EVENT_DATES_IDENTIFIER			= "ContextMenuChangeEventDates";
			public const string CONTEXT_MENU_CHANGE_AG_STATUSPERFORMANCE_IDENTIFIER = "ContextMenuChangeAGStatusPerformance";

			/// <summary>
			/// First value with the extra suffix; it reads "ContextMenuEditItemIdentifier", with no
			/// ALOT in it.
			/// </summary>
			public const string CONTEXT_MENU_ALOT_EDIT_ITEM_IDENTIFIER				= "ContextMenuEditItemIdentifier";

			public const string CONTEXT_MENU_FORMAT_TEXT_IDENTIFIER				= "ContextMenuFormatTextIdentifier";
			public const string CONTEXT_MENU_FORMAT_BULLET_TEXT_IDENTIFIER			= "ContextMenuFormatBulletTextIdentifier";				
			public const string CONTEXT_MENU_GO_TO_AGD_IDENTIFIER					= "ContextMenuGoToAGDIdentifier";
			public const string CONTEXT_MENU_GO_TO_CONTACT_IDENTIFIER				= "ContextMenuGoToContactIdentifier";
			public const string CONTEXT_MENU_CLEAR_BULLET_BOX_IDENTIFIER			= "ContextMenuClearBulletBoxIndentifier";
			public const string CONTEXT_MENU_FORMAT_BULLET_BOX_IDENTIFIER			= "ContextMenuFormatBulletBoxIdentifier";

			/// <summary>
			/// A-to-Z and Z-to-A keys, separate from the sort submenu and sort dialogue keys above.
			/// </summary>
			public const string CONTEXT_MENU_SORT_AZ_IDENTIFIER                     = "ContextMenuSortAZIdentifier";
		    public const string CONTEXT_MENU_SORT_ZA_IDENTIFIER                     = "ContextMenuSortZAIdentifier";

			/// <summary>
			/// Export keys: a top entry, one for AG items, and three date choices for start, end or
			/// both.
			/// </summary>
			public const string CONTEXT_MENU_OUTLOOK_EXPORT_IDENTIFIER				= "ContextMenuOutlookExportIdentifier";
			public const string CONTEXT_MENU_OUTLOOK_EXPORT_AG_IDENTIFIER			= "ContextMenuOutlookExportAGIdentifier";
			public const string CONTEXT_MENU_OUTLOOK_EXPORT_AG_START_DATE_IDENTIFIER = "ContextMenuOutlookExportStartDateIndentifier";
			public const string CONTEXT_MENU_OUTLOOK_EXPORT_AG_END_DATE_IDENTIFIER	= "ContextMenuOutlookExportEndDateIdentifier";
			public const string CONTEXT_MENU_OUTLOOK_EXPORT_AG_BOTH_DATES_IDENTIFIER = "ContextMenuOutlookExportBothDatesIdentifier";
			
			/// <summary>
			/// Matched by its value, which uses "ImportAddresses", not the word in the constant
			/// name.
			/// </summary>
			public const string CONTEXT_MENU_OUTLOOK_IMPORT_CONTACTS_IDENTIFIER		= "ContextMenuOutlookImportAddressesIdentifier";
			public const string CONTEXT_MENU_STATUS_REPORT_EDIT_AG_IDENTIFIER		= "ContextMenuStatusReportEditAGIdentifier";
			/// <summary>
			/// The value says "Events" although the name says EVENT; copy it exactly as written.
			/// </summary>
			public const string CONTEXT_MENU_STATUS_REPORT_EDIT_EVENT_IDENTIFIER	= "ContextMenuStatusReportEditEventsIdentifier";
			public const string CONTEXT_MENU_STATUS_REPORT_EDIT_DATES_IDENTIFIER	= "ContextMenuStatusReportEditDatesIdentifier";
			public const string CONTEXT_MENU_STATUS_REPORT_EDIT_REPORT_IDENTIFIER	= "ContextMenuStatusReportEditReportIdentifier";
			/// <summary>
			/// Finalise and save-as-draft keys for status reports, following the four edit keys
			/// above.
			/// </summary>
			public const string CONTEXT_MENU_STATUS_REPORT_FINALISE_REPORT_IDENTIFIER = "ContextMenuStatusReportFinaliseReportIdentifier";
			public const string CONTEXT_MENU_STATUS_REPORT_SAVE_AS_DRAFT_IDENTIFIER = "ContextMenuStatusReportSaveAsDraftIdentifier";

			public const string CONTEXT_MENU_MERGE_AGS_IDENTIFIER					= "ContextMenuMergeAGsIdentifier";
			/// <summary>
			/// Named as a submenu, beside three export keys below: plain, send and CSV.
			/// </summary>
			public const string CONTEXT_MENU_EXPORTSUBMENU_IDENTIFIER				= "ContextMenuExportSubMenuIdentifier";
			public const string CONTEXT_MENU_EXPORT_IDENTIFIER						= "ContextMenuExportIdentifier";
			public const string CONTEXT_MENU_SENDEXPORT_IDENTIFIER					= "ContextMenuSendExportIdentifier";
			public const string CONTEXT_MENU_EXPORTCSV_IDENTIFIER					= "ContextMenuExportCSVIdentifier";

			/// <summary>
			/// Print key; as with every entry here, its value must stay unique across this class.
			/// </summary>
			public const string CONTEXT_MENU_PRINT_IDENTIFIER						= "ContextMenuPrintIdentifier";

		}
	}
}
