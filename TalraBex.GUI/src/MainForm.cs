/*
 * Holds the main window's toolbar manager and its four dock areas. It also holds one tool field
 * for each menu entry, toolbar button and context-menu item, the sidebar, scratchpad and
 * status-bar controls, two Windows Forms timers and a few flags. Many tools are declared twice:
 * once as a bare "...PlaceHolder" field and once as a decorated field. On the decorated field,
 * TargetEvent names a command and the Context... attributes add values such as a view type,
 * timeline mode, object type, registry key or legend index. Each ApplicationState attribute names
 * one ApplicationStateManager state item, a list of values and an Equal or NotEqualTo operator.
 * Tools that share a command name, such as GoTo, Insert, LoadRecentFile, ColourActivityGroup or
 * ChangeActiveWindow, are told apart in these declarations only by their context attributes, and
 * some by none at all.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using TalraBex.Commands;
using TalraBex.ControlLib;
using TalraBex.ControlLib.NavigationBar;
using TalraBex.ControlLib.Palette;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Dialogues;
using TalraBex.Language; 
using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.ViewController;
using Infragistics.Win.UltraWinToolbars;
using TalraBex.GUI.UIControls;
using TalraBex.GUI.Practices;
using MessageBox = System.Windows.Forms.MessageBox;

namespace TalraBex.GUI
{
	#region MainForm Class

	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : BaseForm
	{
		#region Attribute Members

		/// <summary>
		/// Native handle value held as an IntPtr. As a field it starts as IntPtr.Zero, so anything
		/// that reads it before it is assigned sees a zero handle.
		/// </summary>
		private IntPtr						mClipboardViewerNext;

		// User Controls:
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea usrToolbarDockAreaLeft;
		/// <summary>
		/// The left, right, top and bottom dock areas are the four form edges where the toolbar
		/// manager can place its toolbars. All four are typed UltraToolbarsDockArea.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea usrToolbarDockAreaRight;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea usrToolbarDockAreaTop;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea usrToolbarDockAreaBottom;
		/// <summary>
		/// The toolbars manager hosts every toolbar and tool declared in this class. The five
		/// UltraToolbar fields below are the standard, formatting, bullets, management and
		/// main-menu bars it shows.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager usrToolbarManager;	
		/// <summary>
		/// Typed as an array of the common base ToolBase, so button tools and popup tools can sit
		/// in one list. Its length is not fixed here; the Window menu declares More Windows plus
		/// nine numbered window entries.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.ToolBase[]			mWindowMenuItems;
		/// <summary>
		/// Recent-file entries kept as ToolBase, like the window list. The File menu declares four
		/// numbered recent-file placeholders and four decorated recent-file buttons, each decorated
		/// one with its own registry key.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.ToolBase[]			mRecentFileMenuItems;
		private Infragistics.Win.UltraWinToolbars.UltraToolbar usrToolbarStandard;
		private Infragistics.Win.UltraWinToolbars.UltraToolbar usrToolbarFormatting;
		private Infragistics.Win.UltraWinToolbars.UltraToolbar usrToolbarBullets;
		private Infragistics.Win.UltraWinToolbars.UltraToolbar usrToolbarManagement;
		/// <summary>
		/// The main-menu bar is itself an UltraToolbar. The File, Edit, Go To and other top-level
		/// menus are therefore popup tools placed on a toolbar, not a separate MenuStrip.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbar usrToolbarMainMenu;
		#region Main Menu and Standard Toolbar Placeholder Buttons
		// File:	
		private TalraBexButtonTool usrButtonToolNewPlaceHolder;
		/// <summary>
		/// The New, Open and Save placeholders on the standard toolbar carry no ApplicationState
		/// attribute. Print, Print Preview and Export, just below, each carry one.
		/// </summary>
		private TalraBexButtonTool usrButtonToolOpenPlaceHolder;
		private TalraBexButtonTool usrButtonToolSavePlaceHolder;
		/// <summary>
		/// Compares the DisplayModeLandingPage state item with false using NotEqualTo. This
		/// identical condition recurs on Print Preview, Export and many decorated tools, so any
		/// change to how that state item is evaluated reaches every one of them at once.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolPrintPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolPrintPreviewPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolExportFilePlaceHolder;

		// Edit:
		private TalraBexButtonTool usrButtonToolCopyPlaceHolder;		
		/// <summary>
		/// The Edit placeholders on the standard toolbar are bare. The clipboard and undo
		/// conditions live on the decorated Cut, Copy, Paste, Undo and Redo fields in the UI
		/// Component region.
		/// </summary>
		private TalraBexButtonTool usrButtonToolCutPlaceHolder;
		private TalraBexButtonTool usrButtonToolPastePlaceHolder;	
		private TalraBexButtonTool usrButtonToolUndoPlaceHolder;	
		private TalraBexButtonTool usrButtonToolRedoPlaceHolder;

		// Go To:
		private TalraBexButtonTool usrButtonToolPreviousViewPlaceHolder;
		/// <summary>
		/// Previous and Next view placeholders. The decorated versions depend on
		/// ViewControllerHasPreviousItem and ViewControllerHasNextItem.
		/// </summary>
		private TalraBexButtonTool usrButtonToolNextViewPlaceHolder;

		// Formatting Toolbar:
		private Infragistics.Win.UltraWinToolbars.ComboBoxTool usrComboFontSizePlaceHolder;		
		/// <summary>
		/// These formatting placeholders use stock Infragistics types: ComboBoxTool,
		/// PopupColorPickerTool and StateButtonTool. Their decorated partners use
		/// TalraBexFontSizeTool, TalraBexPopupColourPicker and TalraBexStateButton, so each
		/// placeholder and its partner are typed differently.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.PopupColorPickerTool	usrColourPickerFontPlaceHolder;
		private TalraBexButtonTool usrButtonToolFormatTextPlaceHolder;
		/// <summary>
		/// StateButtonTool keeps a pressed or released state. That suits Bold, Italic and
		/// Underline, which toggle a style rather than run once.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.StateButtonTool	usrStateButtonBoldPlaceHolder;
		private Infragistics.Win.UltraWinToolbars.StateButtonTool	usrStateButtonItalicPlaceHolder;
		private Infragistics.Win.UltraWinToolbars.StateButtonTool	usrStateButtonUnderlinePlaceHolder;
		private TalraBexButtonTool usrButtonToolIncreaseFontSizePlaceHolder;
		private TalraBexButtonTool usrButtonToolDecreaseFontSizePlaceHolder;

		// Bullets Toolbar:
		private TalraBexButtonTool usrButtonToolMoveTopPlaceHolder;
		/// <summary>
		/// Six bullet placeholders: move to top, move to bottom, move up, move down, indent and
		/// outdent. In the decorated set, top/bottom and up/down depend on different sort-state
		/// items.
		/// </summary>
		private TalraBexButtonTool usrButtonToolMoveBottomPlaceHolder;
		private TalraBexButtonTool usrButtonToolMoveUpPlaceHolder;
		private TalraBexButtonTool usrButtonToolMoveDownPlaceHolder;
		private TalraBexButtonTool usrButtonToolIndentPlaceHolder;		
		private TalraBexButtonTool usrButtonToolOutdentPlaceHolder;

		//Timeline Specific Toolbar:
		private TalraBexButtonTool usrButtonToolTimelineStandardPlaceHolder;
		/// <summary>
		/// The interlaced-timeline popup is declared twice. The placeholder is bare, while
		/// usrMenuInterlacedTimeline carries the landing-page condition. Action List is handled the
		/// same way.
		/// </summary>
		private TalraBexPopupMenuTool	usrPopupMenuInterlacedPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool	usrMenuInterlacedTimeline;
		private TalraBexPopupMenuTool	usrPopupMenuActionListPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool	usrMenuActionList;
		private TalraBexButtonTool usrButtonToolMeetingsPlaceHolder;		
		private TalraBexButtonTool usrButtonToolMilestonesPlaceHolder;
		/// <summary>
		/// One button for the combined meetings-and-milestones layout, matching the
		/// InterlacedMeetingsMilestonesView mode used by a decorated GoTo tool.
		/// </summary>
		private TalraBexButtonTool usrButtonToolMeetingsMilestonesPlaceHolder;		
		// Pt 2:
		private TalraBexButtonTool usrButtonToolOutputsPlaceHolder;		
		/// <summary>
		/// The "Pt 2" and "Pt 3" groups (Outputs, Success Metrics, Budget, Deliverables, Key
		/// Issues) match the five interlaced timeline modes of the same names that the decorated
		/// GoTo buttons switch to.
		/// </summary>
		private TalraBexButtonTool usrButtonToolSuccessMetricsPlaceHolder;
		private TalraBexButtonTool usrButtonToolBudgetPlaceHolder;		
		// Pt 3:
		private TalraBexButtonTool usrButtonToolDeliverablesPlaceHolder;
		private TalraBexButtonTool usrButtonToolKeyIssuesPlaceHolder;

		// ActionList:
		private TalraBexButtonTool usrButtonToolActionList1WeekPlaceHolder;
		/// <summary>
		/// The 1 Week, 7 Day Week and 4 Week placeholders correspond to the eTimeScaleType values
		/// OneWeek, SevenDays and FourWeeks. Those values appear on the decorated action-list
		/// buttons.
		/// </summary>
		private TalraBexButtonTool usrButtonToolActionList7DayWeekPlaceHolder;
		private TalraBexButtonTool usrButtonToolActionList4WeekPlaceHolder;			
		
		// Hide Unhide Toolbar:
		private TalraBexButtonTool usrButtonToolHidePlaceHolder;
		/// <summary>
		/// Hide and Unhide placeholders for the hide/unhide toolbar. The decorated Hide depends on
		/// the selected object type; Unhide depends on IsShowAll.
		/// </summary>
		private TalraBexButtonTool usrButtonToolUnhidePlaceHolder;
		#endregion
		#region Main Menu
		// Main menu popups:
		private TalraBexPopupMenuTool usrPopupFileMenuPlaceHolder;
		/// <summary>
		/// Ten top-level menu placeholders in menu-bar order: File, Edit, Go To, Insert,
		/// Configuration, Reporting, Meetings, Tools, Window and Help.
		/// </summary>
		private TalraBexPopupMenuTool usrPopupEditMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupGoToMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupInsertMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupConfigurationMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupReportingMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupMeetingsMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupToolsMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupWindowMenuPlaceHolder;
		private TalraBexPopupMenuTool usrPopupHelpMenuPlaceHolder;

		// FILE:
		private TalraBexPopupMenuTool usrMenuFile;
		/// <summary>
		/// In the File menu, the New, New Wizard and Open placeholders carry no condition. Close,
		/// Save and Save As below carry the landing-page condition.
		/// </summary>
		private TalraBexButtonTool usrButtonToolFileNewPlaceHolder;
		private TalraBexButtonTool usrButtonToolFileNewWizardPlaceHolder;
		private TalraBexButtonTool usrButtonToolFileOpenPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileClosePlaceHolder;
		/// <summary>
		/// Save and Save As placeholders carry the landing-page condition. Their decorated
		/// counterparts, usrButtonToolSave and usrButtonToolSaveAs, carry only a TargetEvent, so
		/// the condition for these commands sits on the placeholder fields.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileSavePlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileSaveAsPlaceHolder;

		//Print Submenu
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFilePrintPlaceHolder;
		/// <summary>
		/// All three print-submenu placeholders (print, advanced print, preview) share the
		/// landing-page condition. The decorated print tools carry only their TargetEvent.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFilePrintAdvancedPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFilePrintPreviewPlaceHolder;

		//Export
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileExportPlaceHolder;

		//Send
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuFileSend;
		/// <summary>
		/// The Send popup and both of its entries repeat the landing-page condition. A state change
		/// must therefore be reflected on the popup and on each entry.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileSendTalraBexPlaceHolder;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool usrButtonToolFileSendExportPlaceHolder;

		//Other
		private TalraBexButtonTool usrButtonToolFileExportCSVPlaceHolder;
		/// <summary>
		/// Four recent-file placeholders, followed by the Exit placeholder that closes the File
		/// menu.
		/// </summary>
		private TalraBexButtonTool usrButtonToolFileRecentFile1PlaceHolder;
		private TalraBexButtonTool usrButtonToolFileRecentFile2PlaceHolder;
		private TalraBexButtonTool usrButtonToolFileRecentFile3PlaceHolder;
		private TalraBexButtonTool usrButtonToolFileRecentFile4PlaceHolder;
		private TalraBexButtonTool usrButtonToolFileExitPlaceHolder;

		// EDIT:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuEdit;		
		/// <summary>
		/// Edit menu placeholders. Copy Bullets is separate from Copy because the decorated
		/// versions raise different events, CopyBullets and Copy, under different conditions.
		/// </summary>
		private TalraBexButtonTool usrButtonToolEditUndoPlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditRedoPlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditCutPlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditCopyPlaceHolder;
		private TalraBexButtonTool usrButtonToolEditCopyBulletsPlaceHolder;
		private TalraBexButtonTool usrButtonToolEditPastePlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditFindPlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditReplacePlaceHolder;		
		private TalraBexButtonTool usrButtonToolEditDeletePlaceHolder;		

		// GO TO:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuGoTo;
		// Prev & Next:
		private TalraBexButtonTool usrButtonToolGoToPreviousPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToNextPlaceHolder;
		/// <summary>
		/// The Project Direction entry sits beside Previous and Next in the Go To menu. Its
		/// decorated version is a GoTo tool whose ContextView is ProjectDirectionView.
		/// </summary>
		private TalraBexButtonTool usrButtonToolGoToProjectDirectionPlaceHolder;
		//Action Groups Timeline and Action List submenu
		private TalraBexPopupMenuTool usrMenuGoToTimeline;
		/// <summary>
		/// Each view placeholder here is matched by a decorated GoTo tool whose ContextView names
		/// the target view. For example, Activity Group Detail pairs with a tool carrying
		/// ContextView(eViewType.ActivityGroupDetailView).
		/// </summary>
		private TalraBexButtonTool usrButtonToolGoToActivityGroupDetailPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToActivityGroupSummaryPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToActionListPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToActionListOverTimePlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToContactListPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToTeamAvailabilityPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToWorkloadAnalysisPlaceHolder;
		/// <summary>
		/// The placeholder names differ from the decorated names. The organisation-chart
		/// placeholder pairs with usrButtonToolGoToProjectOrganisation, which targets
		/// ProjectOrganisationView, and the responsibilities-matrix placeholder pairs with
		/// usrButtonToolGoToResponsibilities, which targets ResponsibilitiesMatrixView.
		/// </summary>
		private TalraBexButtonTool usrButtonToolGoToProjectOrganisationChartPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToResponsibilitiesMatrixPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToRiskAnalysisPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToIssueLogPlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToTitlePagePlaceHolder;
		private TalraBexButtonTool usrButtonToolGoToNetworkDiagramPlaceHolder;

		//	INSERT:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuInsert;
		/// <summary>
		/// The Insert menu contains its own timeline popup and interlaced submenu, besides the
		/// insert buttons below.
		/// </summary>
		private TalraBexPopupMenuTool usrGoToTimelineMenu;
		private TalraBexButtonTool usrStandardTimelinePlaceHolder;
		private TalraBexPopupMenuTool usrTimelineInterlacedMenu;

		/// <summary>
		/// Timeline Review placeholder. Its decorated tool is a GoTo whose ContextTimelineViewMode
		/// is TimelineReviewView, with CombinedTimelineView as its view.
		/// </summary>
		private TalraBexButtonTool usrButtonToolGoToTimelineReviewModePlaceHolder;
		/// <summary>
		/// Insert placeholders for activity group, meeting, milestone, action, contact and issue.
		/// Each decorated partner names the item type through ContextObjectType.
		/// </summary>
		private TalraBexButtonTool usrButtonToolInsertActivityGroupPlaceHolder;
		private TalraBexButtonTool usrButtonToolInsertMeetingPlaceHolder;		
		private TalraBexButtonTool usrButtonToolInsertMilestonePlaceHolder;		
		private TalraBexButtonTool usrButtonToolInsertActionPlaceHolder;
		private TalraBexButtonTool usrButtonToolInsertContactPlaceHolder;
		private TalraBexButtonTool usrButtonToolInsertIssuePlaceHolder;				

		//	CONFIGURATION:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuConfiguration;		
		/// <summary>
		/// Configuration placeholders for the page header and page body format dialogues and for
		/// text formatting. The decorated header and body tools raise the same FormatDialogue event
		/// and differ only by their ContextFormat value.
		/// </summary>
		private TalraBexButtonTool usrButtonToolConfigurationPageHeaderPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationPageBodyPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationFormatTextPlaceHolder;
		
		//SORT:
		private TalraBexPopupMenuTool usrMenuConfigurationSort;
		/// <summary>
		/// The Sort group also holds hide, unhide and merge placeholders next to the sort and
		/// move-item entries.
		/// </summary>
		private TalraBexButtonTool usrButtonToolEditHidePlaceHolder;
		private TalraBexButtonTool usrButtonToolEditUnhidePlaceHolder;
		private TalraBexButtonTool usrButtonToolEditMergeAGsPlaceHolder;
		private TalraBexButtonTool usrButtonToolGridSortPlaceHolder;
		/// <summary>
		/// The Apply and Save placeholders pair with decorated tools raising
		/// ApplyUserDefinedSortOrder and SaveUserDefinedSortOrder. Both decorated tools depend on
		/// CurrentlySorted being true.
		/// </summary>
		private TalraBexButtonTool usrButtonToolApplyUDSOPlaceHolder;
		private TalraBexButtonTool usrButtonToolSaveUDSOPlaceHolder;
		/// <summary>
		/// Move placeholders under Configuration. Their decorated tools raise MoveItemToTop,
		/// MoveItemUp, MoveItemDown and MoveItemToBottom, the same events as the bullet toolbar and
		/// context-menu move entries.
		/// </summary>
		private TalraBexButtonTool usrButtonToolConfigurationMoveToTopPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationMoveUpPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationMoveDownPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationMoveToBottomPlaceHolder;

		//EDIT TOOLBARS:		
		private TalraBexPopupMenuTool usrMenuEditToolbarsPlaceHolder;
		/// <summary>
		/// Edit Toolbars placeholders, one per toolbar, plus the palette toggle.
		/// </summary>
		private TalraBexButtonTool usrButtonToolConfigurationToolbarStandardPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationToolbarCopyPastePlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationToolbarFormattingPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationToolbarBulletsPlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationToolbarTimelinePlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationToolbarHideUnhidePlaceHolder;
		private TalraBexButtonTool usrButtonToolConfigurationShowPalettePlaceHolder;

		/// <summary>
		/// Outlook export and address-book import placeholders. Their decorated tools raise
		/// ExportToOutlookDialogue and ImportFromExternalSource; the second event is also raised by
		/// a context-menu entry.
		/// </summary>
		private TalraBexButtonTool usrButtonToolFileOutlookExportPlaceHolder;
		private TalraBexButtonTool usrButtonToolFileAddressBookImportPlaceHolder;
		
		//	REPORTING:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuReporting;
		/// <summary>
		/// Reporting placeholders: new, open, delete, save, finalise, edit finalised, timeline
		/// review and the three baseline variants.
		/// </summary>
		private TalraBexButtonTool usrButtonToolReportingNewPlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingOpenPlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingDeletePlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingSavePlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingFinalisePlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingEditFinalisedPlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingTimelineReviewPlaceHolder;
		/// <summary>
		/// Set Baseline comes in three forms: all, unassigned and selected. The decorated forms
		/// raise SetBaseline, SetBaselineUnassigned and SetBaselineOnSelectedActivityGroups.
		/// </summary>
		private TalraBexButtonTool usrButtonToolReportingSetBaselinePlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingSetBaselineUnassignedPlaceHolder;
		private TalraBexButtonTool usrButtonToolReportingSetBaselineSelectedPlaceHolder;
		private TalraBexPopupMenuTool usrMenuSetBaseline;

		// MEETINGS:
		private TalraBexPopupMenuTool usrMenuMeetings;
		/// <summary>
		/// Meetings menu placeholders for agendas and minutes. The decorated meeting fields further
		/// down carry no attributes at all.
		/// </summary>
		private TalraBexButtonTool usrButtonToolMeetingsNewAgendaPlaceHolder;
		private TalraBexButtonTool usrButtonToolMeetingsOpenAgendaPlaceHolder;
		private TalraBexButtonTool usrButtonToolMeetingsAgendaTemplatePlaceHolder;
		private TalraBexButtonTool usrButtonToolMeetingsNewMinutesPlaceHolder;
		private TalraBexButtonTool usrButtonToolMeetingsOpenMinutesPlaceHolder;

		//	TOOLS:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool usrMenuTools;
		private TalraBexButtonTool usrButtonToolToolsOptionsPlaceHolder;

		//	WINDOW:
		private TalraBexPopupMenuTool usrMenuWindow;
		/// <summary>
		/// The Window menu holds More Windows plus exactly nine numbered window slots, Window1
		/// through Window9.
		/// </summary>
		private TalraBexButtonTool usrButtonToolMoreWindowsPlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow1PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow2PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow3PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow4PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow5PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow6PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow7PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow8PlaceHolder;
		private TalraBexButtonTool usrButtonToolWindow9PlaceHolder;

		//	HELP:
		private TalraBexPopupMenuTool usrMenuHelp;
		/// <summary>
		/// Help placeholders. The decorated help tools carry only a TargetEvent, with no state
		/// condition.
		/// </summary>
		private TalraBexButtonTool usrButtonToolHelpContentsPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpAboutPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpReportErrorPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpCheckForUpdatesPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpTransferActivationPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpPrivacyPolicyPlaceHolder;
		private TalraBexButtonTool usrButtonToolHelpLicenseAgreementPlaceHolder;
		#endregion
		#endregion
		#region UI Component Members
		// User Controls:
		// Context Menu

		private TalraBexPopupMenuTool	usrMenuContextPlaceHolder;
		// File:
		[TargetEvent("NewFile")]
		private TalraBexButtonTool	usrButtonToolNew;
		/// <summary>
		/// New and New Wizard raise NewFile and NewFileWizard. Neither carries an ApplicationState
		/// attribute, so nothing declared here restricts them by display mode.
		/// </summary>
		[TargetEvent("NewFileWizard")]
		private TalraBexButtonTool	usrButtonToolNewWizard;
		[TargetEvent("OpenFile")]
		private TalraBexButtonTool	usrButtonToolOpen;
		/// <summary>
		/// Close, Save and Save As carry only their TargetEvent. Their landing-page condition is on
		/// the matching File-menu placeholders.
		/// </summary>
		[TargetEvent("CloseFile")]
		private TalraBexButtonTool	usrButtonToolClose;
		[TargetEvent("SaveFile")]
		private TalraBexButtonTool	usrButtonToolSave;
		[TargetEvent("SaveFileAs")]
		private TalraBexButtonTool	usrButtonToolSaveAs;

		//Print submenu
		[TargetEvent("Print")]
		private TalraBexButtonTool	usrButtonToolPrint;
		[TargetEvent("PrintAdvanced")]
		private TalraBexButtonTool	usrButtonToolPrintAdvanced;
		[TargetEvent("PrintPreview")]
		private TalraBexButtonTool	usrButtonToolPrintPreview;		
		/// <summary>
		/// Export raises ExportView, the same event as the context-menu Export entry. Only this
		/// toolbar copy adds the landing-page condition.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("ExportView")]
		private TalraBexButtonTool	usrButtonToolExportFile;

		//Send
		private TalraBexPopupMenuTool	usrFileSendMenu;
		/// <summary>
		/// Send raises SendTalraBex or SendExport. The context-menu send entry raises a different
		/// name, SendExportView.
		/// </summary>
		[TargetEvent("SendTalraBex")]
		private TalraBexButtonTool  usrButtonToolSendTalraBex;
		[TargetEvent("SendExport")]
		private TalraBexButtonTool  usrButtonToolSendExport;		

		//Other
		[TargetEvent("ExportOutputs")]
		private TalraBexButtonTool	usrButtonToolExport;
		/// <summary>
		/// All four recent-file buttons raise LoadRecentFile. Their ContextRegistryKey pairs the
		/// section "RecentFiles" with a value name RecentFile1 to RecentFile4, and that key is the
		/// only thing that distinguishes one entry from another.
		/// </summary>
		[ContextRegistryKey("RecentFiles", "RecentFile1")]
		[TargetEvent("LoadRecentFile")]
		private TalraBexButtonTool	usrButtonToolRecentFile1;
		[ContextRegistryKey("RecentFiles", "RecentFile2")]
		[TargetEvent("LoadRecentFile")]
		private TalraBexButtonTool	usrButtonToolRecentFile2;
		/// <summary>
		/// On entries 3 and 4 the two attributes appear in the reverse order. This has no effect,
		/// because C# gives attribute order no meaning.
		/// </summary>
		[TargetEvent("LoadRecentFile")]
		[ContextRegistryKey("RecentFiles", "RecentFile3")]
		private TalraBexButtonTool	usrButtonToolRecentFile3;
		[TargetEvent("LoadRecentFile")]
		[ContextRegistryKey("RecentFiles", "RecentFile4")]
		private TalraBexButtonTool	usrButtonToolRecentFile4;
		/// <summary>
		/// Exit raises the Exit event and has no state condition, so its declaration does not tie
		/// it to any display mode.
		/// </summary>
		[TargetEvent("Exit")]
		private TalraBexButtonTool	usrButtonToolExit;

		// Edit:		
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CopyPasteTextStatus, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Cut")]
		private TalraBexButtonTool	usrButtonToolCut;		
		/// <summary>
		/// Copy carries the same two conditions as Cut: CopyPasteTextStatus equal to true, and the
		/// landing-page check. A single value like true is still wrapped as new object[] {true},
		/// because the attribute takes a value list.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.CopyPasteTextStatus, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Copy")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolCopy;
		/// <summary>
		/// Copy Bullets needs two conditions. The active control must be one of five grid types,
		/// and the selection must be a bullet branch or leaf node. It carries neither the
		/// landing-page check nor CopyPasteTextStatus.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridActivityGroups, eControlType.StadardHeadersGrid, eControlType.ResourceAvailabilityGrid, eControlType.WorkloadAnalysisGrid, eControlType.ProjectHeaderGrid}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.BulletItemBranchNode, eDataModelItemType.BulletItemLeafNode}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("CopyBullets")]
		private TalraBexButtonTool	usrButtonToolCopyBullets;	
		/// <summary>
		/// Paste combines three conditions: the landing-page check, ClipboardIsEmpty with true
		/// under Equal, and ActiveViewType not equal to StatusReportView. The context-menu Paste
		/// raises ContextPaste and keeps only the clipboard condition.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ClipboardIsEmpty, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Paste")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.StatusReportView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolPaste;
		/// <summary>
		/// Undo compares UndoStackIsEmpty with false using Equal. Redo mirrors this with
		/// RedoStackIsEmpty, so the two buttons follow their own stacks independently.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Undo")]
		[ApplicationState(ApplicationStateManager.StateItem.UndoStackIsEmpty, new object[] {false}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolUndo;		
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Redo")]
		[ApplicationState(ApplicationStateManager.StateItem.RedoStackIsEmpty, new object[] {false}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolRedo;		
		/// <summary>
		/// Find and Replace both exclude ProjectDirectionView through ActiveViewType with
		/// NotEqualTo. Both also carry the landing-page check.
		/// </summary>
		[TargetEvent("Find")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ProjectDirectionView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolFind;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ProjectDirectionView}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Replace")]
		private TalraBexButtonTool	usrButtonToolReplace;	
		/// <summary>
		/// Delete lists three selection types under NotEqualTo: NotInUse, StatusReport and
		/// TimelineEvent. The context-menu Delete lists only NotInUse, so the two Delete entries
		/// are governed by different lists.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.NotInUse, eDataModelItemType.StatusReport, eDataModelItemType.TimelineEvent}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Delete")]
		private TalraBexButtonTool	usrButtonToolDelete;

		// Go To:
		[ApplicationState(ApplicationStateManager.StateItem.ViewControllerHasPreviousItem, new object[] {false}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("PreviousView")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolPreviousView;
		/// <summary>
		/// Next View compares ViewControllerHasNextItem with false using Equal. This mirrors
		/// Previous View, which uses ViewControllerHasPreviousItem.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("NextView")]
		[ApplicationState(ApplicationStateManager.StateItem.ViewControllerHasNextItem, new object[] {false}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolNextView;

		/// <summary>
		/// Each timeline-mode button repeats one pattern. It raises GoTo with ContextView
		/// CombinedTimelineView and names the same mode in ContextTimelineViewMode and in a
		/// TimelineViewMode NotEqualTo condition. Here both name StandardTimelineView.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextTimelineViewMode(eTimelineViewMode.StandardTimelineView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.StandardTimelineView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.CombinedTimelineView)]
		private TalraBexButtonTool	usrButtonToolTimelineStandard;
		/// <summary>
		/// Meetings, Milestones and Meetings+Milestones follow the standard button's pattern. Each
		/// names its own interlaced mode twice: once as the context and once in its NotEqualTo
		/// condition.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedMeetingsView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedMeetingsView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedMeetings;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedMilestonesView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedMilestonesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedMilestones;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedMeetingsMilestonesView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedMeetingsMilestonesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedMeetingsMilestones;
		/// <summary>
		/// Outputs, Success Metrics, Budget, Deliverables and Key Issues are the five interlaced
		/// modes. Timeline Review lists all five in its NotEqualTo condition, and Toggle Review
		/// Mode lists the same five in its own.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedOutputsView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedOutputsView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedOutputs;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedSuccessMetricsView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedSuccessMetricsView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedSuccessMetrics;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedBudgetView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedBudgetView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedBudget;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedDeliverablesView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedDeliverablesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedDeliverables;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.InterlacedKeyIssuesView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedKeyIssuesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolTimelineInterlacedKeyIssues;
		/// <summary>
		/// Project Direction raises GoTo with ContextView ProjectDirectionView and no timeline
		/// mode. Its condition excludes the case where ProjectDirectionView is already the active
		/// view.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.ProjectDirectionView)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ProjectDirectionView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToProjectDirection;

		/// <summary>
		/// Timeline Review's condition lists six modes under NotEqualTo: TimelineReviewView plus
		/// the five interlaced outputs-style modes. For example, a TimelineViewMode of
		/// InterlacedBudgetView is in that list, whereas InterlacedMeetingsView is not.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ContextView(eViewType.CombinedTimelineView)]
		[ContextTimelineViewMode(eTimelineViewMode.TimelineReviewView)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.TimelineReviewView, eTimelineViewMode.InterlacedBudgetView, eTimelineViewMode.InterlacedKeyIssuesView, eTimelineViewMode.InterlacedOutputsView, eTimelineViewMode.InterlacedSuccessMetricsView, eTimelineViewMode.InterlacedDeliverablesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToTimelineReview;
		/// <summary>
		/// Activity Group Detail and Summary, Action List, Action List Over Time, Contact List and
		/// Issue Log each carry an ActiveViewType NotEqualTo condition naming their own
		/// ContextView.
		/// </summary>
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActivityGroupDetailView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActivityGroupDetailView)]
		private TalraBexButtonTool	usrButtonToolGoToActivityGroupDetail;
		[ContextView(eViewType.ActivityGroupSummaryView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActivityGroupSummaryView}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		private TalraBexButtonTool	usrButtonToolGoToActivityGroupSummary;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActionListGridsView)]
		[TargetEvent("GoTo")]
		private TalraBexButtonTool	usrButtonToolGoToActionList;
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListOverTimeView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActionListOverTimeView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToActionListOverTime;
		[ContextView(eViewType.ContactListView)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ContactListView}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToContactList;
		/// <summary>
		/// Team Availability targets ProjectTeamGridView. Like Workload Analysis, Project
		/// Organisation, Responsibilities, Risk Analysis, Title Page and Network Diagram, it
		/// carries only the landing-page condition and no check against the active view.
		/// </summary>
		[ContextView(eViewType.ProjectTeamGridView)]
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToTeamAvailability;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.WorkloadAnalysisView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToWorkloadAnalysis;
		[ContextView(eViewType.ProjectOrganisationView)]
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToProjectOrganisation;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.ResponsibilitiesMatrixView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToResponsibilities;
		[ContextView(eViewType.RiskAnalysisView)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		private TalraBexButtonTool	usrButtonToolGoToRiskAnalysis;
		[TargetEvent("GoTo")]
		[ContextView(eViewType.IssueLogView)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.IssueLogView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGoToIssueLog;
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.TitlePageView)]
		private TalraBexButtonTool	usrButtonToolGoToTitlePage;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.NetworkDiagramView)]
		[TargetEvent("GoTo")]
		private TalraBexButtonTool	usrButtonToolGoToNetworkDiagram;

		// Insert:
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Insert")]
		[ContextObjectType(eDataModelItemType.ActivityGroup)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView, eViewType.ActionListOverTimeView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolInsertActivityGroup;
		/// <summary>
		/// Each Insert button names its item type through ContextObjectType and lists the views it
		/// applies to under Equal. Meeting and Milestone list the same four views: combined
		/// timeline, action list grids, action list over time and activity group detail.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Insert")]
		[ContextObjectType(eDataModelItemType.Meeting)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView, eViewType.ActionListGridsView, eViewType.ActionListOverTimeView, eViewType.ActivityGroupDetailView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolInsertMeeting;		
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView, eViewType.ActionListGridsView, eViewType.ActionListOverTimeView, eViewType.ActivityGroupDetailView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Insert")]
		[ContextObjectType(eDataModelItemType.Milestone)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolInsertMilestone;
		/// <summary>
		/// Insert Action lists three views and leaves out CombinedTimelineView. Meeting and
		/// Milestone include that view.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView, eViewType.ActionListOverTimeView, eViewType.ActivityGroupDetailView}, ApplicationStateManager.Operator.Equal)]
		[ContextObjectType(eDataModelItemType.ActionPoint)]
		[TargetEvent("Insert")]
		private TalraBexButtonTool	usrButtonToolInsertAction;
		/// <summary>
		/// Insert Dependency and Insert Risk raise Insert with no ContextObjectType and no view
		/// condition. Their declarations therefore carry nothing that names the item to insert.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Insert")]
		private TalraBexButtonTool	usrButtonToolInsertDependency;
		/// <summary>
		/// Insert Contact applies only in ContactListView. Insert Issue, below, applies only in
		/// IssueLogView.
		/// </summary>
		[TargetEvent("Insert")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextObjectType(eDataModelItemType.Contact)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ContactListView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolInsertContact;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Insert")]
		private TalraBexButtonTool	usrButtonToolInsertRisk;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextObjectType(eDataModelItemType.Issue)]
		[TargetEvent("Insert")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolInsertIssue;

		// Configuration:
		[TargetEvent("FormatDialogue")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextFormat(eFormatMode.HeaderFormatModeAny)]
		private TalraBexButtonTool	usrButtonToolConfigurationPageHeader;
		/// <summary>
		/// Page Body and Page Header both raise FormatDialogue and differ only by ContextFormat,
		/// BodyFormatModeAny versus HeaderFormatModeAny. The context-menu format-dialogue entries
		/// raise ContextMenuFormatDialogue and carry no ContextFormat.
		/// </summary>
		[TargetEvent("FormatDialogue")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextFormat(eFormatMode.BodyFormatModeAny)]
		private TalraBexButtonTool	usrButtonToolConfigurationPageBody;
		/// <summary>
		/// Format requires all four conditions at once. The selection must be one of eight listed
		/// object types, the active control must not be one of five grid or bullet controls, the
		/// view must not be ProjectDirectionView, and the landing-page check must hold.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.ActionPoint, eDataModelItemType.ActivityGroup, eDataModelItemType.BulletItemBranchNode, eDataModelItemType.Event, eDataModelItemType.Meeting, eDataModelItemType.Risk, eDataModelItemType.Milestone, eDataModelItemType.StatusReport}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridActivityGroups, eControlType.GridOutputActivites, eControlType.BulletViewer, eControlType.BulletGridOutputs, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ProjectDirectionView}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FormatText")]
		private TalraBexButtonTool	usrButtonToolConfigurationFormat;
		/// <summary>
		/// Merge raises MergeAG and excludes ActivityGroupDetailView. The context-menu merge raises
		/// a separate event, ContextMergeAG.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActivityGroupDetailView}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("MergeAG")]
		private TalraBexButtonTool	usrButtonToolConfigurationMerge;
		/// <summary>
		/// The Sort popup depends on CanSort. Its Grid Sort, Save and Apply entries depend on
		/// CurrentlySorted, so the menu and its entries are governed by different state items.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CanSort, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexPopupMenuTool	usrConfigurationSort;
		[TargetEvent("GridSort")]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySorted, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolGridSort;
		[TargetEvent("SaveUserDefinedSortOrder")]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySorted, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortSaveUDSO;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("ApplyUserDefinedSortOrder")]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySorted, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortApplyUDSO;
		/// <summary>
		/// Move to Top and Move to Bottom depend on CurrentlySortedOnMoveables, while Move Up and
		/// Move Down depend on CurrentlySortedOnExactItem. The bullet toolbar's move buttons repeat
		/// this split.
		/// </summary>
		[TargetEvent("MoveItemToTop")]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnMoveables, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortMoveItemToTop;
		[TargetEvent("MoveItemUp")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnExactItem, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortMoveItemUp;
		[TargetEvent("MoveItemDown")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnExactItem, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortMoveItemDown;
		[TargetEvent("MoveItemToBottom")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnMoveables, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolConfigurationSortMoveItemToBottom;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool	usrMenuEditToolbars;
		/// <summary>
		/// The four Edit Toolbars entries all raise ToolbarMenuClick and carry no context
		/// attribute. Nothing in their declarations tells one toolbar entry from another.
		/// </summary>
		[TargetEvent("ToolbarMenuClick")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolConfigurationToolbarStandard;
		[TargetEvent("ToolbarMenuClick")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolConfigurationToolbarFormatting;
		[TargetEvent("ToolbarMenuClick")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolConfigurationToolbarBullets;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("ToolbarMenuClick")]
		private TalraBexButtonTool	usrButtonToolConfigurationToolbarTimeline;
		/// <summary>
		/// Hide applies only when the selection is one of seven object types, from ActionPoint to
		/// Risk. The hide/unhide toolbar's Hide uses the identical list, while the context-menu
		/// Hide only excludes NotInUse.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.ActionPoint, eDataModelItemType.Meeting, eDataModelItemType.Milestone, eDataModelItemType.ActivityGroup, eDataModelItemType.Contact, eDataModelItemType.Issue, eDataModelItemType.Risk}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Hide")]
		private TalraBexButtonTool	usrButtonToolEditHide;

		/// <summary>
		/// Unhide requires IsShowAll to be true and the active view to be one of seven listed
		/// views. The toolbar and context-menu Unhide keep the IsShowAll condition but drop the
		/// view list.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView, eViewType.ActionListGridsView, eViewType.ActivityGroupDetailView, eViewType.ActivityGroupSummaryView, eViewType.ActionListOverTimeView, eViewType.ContactListView, eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.IsShowAll, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Unhide")]
		private TalraBexButtonTool	usrButtonToolEditUnhide;
		/// <summary>
		/// CSV export is limited to the same five grid views that Remove Sort and Remove Filter
		/// list. The context-menu CSV export repeats the list without the landing-page check.
		/// </summary>
		[TargetEvent("ExportCSV")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView, eViewType.ActivityGroupDetailView, eViewType.ActivityGroupSummaryView, eViewType.ContactListView, eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolFileExportCSV;
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupMenuTool	usrMenuMoveItem;
		/// <summary>
		/// This move submenu depends on CurrentlySortedOnExactItem, while usrMenuMoveItem above
		/// carries only the landing-page condition.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnExactItem, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexPopupMenuTool	usrConfigurationMoveItemMenu;

		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("ExportToOutlookDialogue")]
		private TalraBexButtonTool	usrButtonToolFileOutlookExport;

		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("ImportFromExternalSource")]
		private TalraBexButtonTool	usrButtonToolFileAddressBookImport;

		// Reporting:
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexPopupMenuTool	usrSetBaseline;
		/// <summary>
		/// None of the reporting tools from here to Toggle Review Mode carries the landing-page
		/// condition. The three baseline buttons are limited to CombinedTimelineView.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("SetBaseline")]
		private TalraBexButtonTool	usrButtonToolReportingSetBaseline;
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("SetBaselineUnassigned")]
		private TalraBexButtonTool	usrButtonToolReportingSetBaselineUnassigned;
		/// <summary>
		/// SetBaselineOnSelectedActivityGroups is raised both here and by the context-menu entry
		/// usrMenuContextChangeBaselineDates. That context entry has no view condition.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("SetBaselineOnSelectedActivityGroups")]
		private TalraBexButtonTool	usrButtonToolReportingSetBaselineSelected;
		/// <summary>
		/// New status report is a GoTo to StatusReportView with no condition at all. Starting a
		/// report is therefore the same kind of command as the Go To navigation buttons.
		/// </summary>
		[TargetEvent("GoTo")]
		[ContextView(eViewType.StatusReportView)]
		private TalraBexButtonTool	usrButtonToolReportingNew;
		/// <summary>
		/// Open and Delete depend only on CaptureStatusReportOnDisk being true, not on the active
		/// view.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.CaptureStatusReportOnDisk, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("OpenStatusReport")]
		private TalraBexButtonTool	usrButtonToolReportingOpen;
		[TargetEvent("DeleteStatusReport")]
		[ApplicationState(ApplicationStateManager.StateItem.CaptureStatusReportOnDisk, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolReportingDelete;
		/// <summary>
		/// Finalise needs SaveState to be Draft or Saved, while Edit Finalised needs Finalized. The
		/// two lists share no value, so at most one of the pair matches any one SaveState: for
		/// example, Saved matches Finalise and not Edit Finalised.
		/// </summary>
		[TargetEvent("FinaliseStatusReport")]
		[ApplicationState(ApplicationStateManager.StateItem.SaveState, new object[] {eStatusReportSaveState.Draft, eStatusReportSaveState.Saved}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.StatusReportView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolReportingFinalise;
		[TargetEvent("EditFinalisedStatusReport")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.StatusReportView}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.SaveState, new object[] {eStatusReportSaveState.Finalized}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolReportingEditFinalised;
		/// <summary>
		/// Save carries the same pair of conditions as Finalise. The context-menu Save As Draft
		/// raises the same SaveStatusReport event with no condition.
		/// </summary>
		[TargetEvent("SaveStatusReport")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.StatusReportView}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.SaveState, new object[] {eStatusReportSaveState.Draft, eStatusReportSaveState.Saved}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolReportingSave;
		/// <summary>
		/// Toggle Review Mode is limited to CombinedTimelineView and excluded from the five
		/// interlaced outputs-style modes.
		/// </summary>
		[TargetEvent("ToggleReviewMode")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.CombinedTimelineView}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.TimelineViewMode, new object[] {eTimelineViewMode.InterlacedBudgetView, eTimelineViewMode.InterlacedKeyIssuesView, eTimelineViewMode.InterlacedOutputsView, eTimelineViewMode.InterlacedSuccessMetricsView, eTimelineViewMode.InterlacedDeliverablesView}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolReportingTimelineReview;

		// Meetings:
		private TalraBexButtonTool	usrButtonToolMeetingNewAgenda;
		/// <summary>
		/// The five meeting tools carry no TargetEvent, so no command name is bound to them in this
		/// declaration.
		/// </summary>
		private TalraBexButtonTool	usrButtonToolMeetingOpenAgenda;
		private TalraBexButtonTool	usrButtonToolMeetingAgendaTemplate;
		private TalraBexButtonTool	usrButtonToolMeetingNewMinutes;
		private TalraBexButtonTool	usrButtonToolMeetingOpenMinutes;

		// Tools:
		[TargetEvent("OptionsDialogue")]
		private TalraBexButtonTool	usrButtonToolToolsOptions;

		// Window:
		[TargetEvent("ShowMoreWindowsDialogue")]
		private TalraBexButtonTool	usrButtonToolMoreWindows;
		/// <summary>
		/// Window 1 to Window 9 all raise ChangeActiveWindow and carry no context attribute.
		/// Nothing in these declarations tells one slot from another.
		/// </summary>
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow1;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow2;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow3;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow4;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow5;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow6;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow7;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow8;
		[TargetEvent("ChangeActiveWindow")]
		private TalraBexButtonTool	usrButtonToolWindow9;

		// Help:		
		[TargetEvent("About")]
		private TalraBexButtonTool	usrButtonToolHelpAbout;
		/// <summary>
		/// Each help tool raises its own event and carries no condition.
		/// </summary>
		[TargetEvent("ShowReportErrorDialogue")]
		private TalraBexButtonTool	usrButtonToolHelpReportError;
		[TargetEvent("HelpContents")]
		private TalraBexButtonTool	usrButtonToolHelpContents;
		[TargetEvent("HelpCheckForUpdates")]
		private TalraBexButtonTool	usrButtonToolHelpCheckForUpdates;
		[TargetEvent("TransferActivation")]
		private TalraBexButtonTool	usrButtonToolHelpTransferActivation;
		[TargetEvent("PrivacyPolicy")]
		private TalraBexButtonTool	usrButtonToolHelpPrivacyPolicy;
		[TargetEvent("LicenseAgreement")]
		private TalraBexButtonTool	usrButtonToolHelpLicenseAgreement;

		// Formatting Toolbar: Font Size
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FontStyleSize")]
		private TalraBexFontSizeTool	usrFontSize;
		// Formatting Toolbar: Font Colour
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FontStyleColour")]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexPopupColourPicker  usrFontColour;
		// Formatting Toolbar: Bold
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FontStyleBold")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		private TalraBexStateButton	usrStateButtonBold;

		// Formatting Toolbar: Format Text
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("FormatText")]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolFormatText;

		// Formatting Toolbar: Italic
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("FontStyleItalic")]
		private TalraBexStateButton	usrStateButtonItalics;

		// Formatting Toolbar: Underline
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FontStyleUnderline")]
		private TalraBexStateButton	usrStateButtonUnderline;
		// Formatting Toolbar: Increase Size
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("FontStyleIncreaseSize")]
		private TalraBexButtonTool	usrButtonToolIncreaseFontSize;
		// Formatting Toolbar: Decrease Size
		[TargetEvent("FontStyleDecreaseSize")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ContextMenuBulletSelectionType, new object[] {GridControlState.eColumnName.Title, GridControlState.eColumnName.Description, GridControlState.eColumnName.Notes}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.GridOutputActivites, eControlType.ProjectHeaderGrid, eControlType.GridActivityGroups, eControlType.BulletGridOutputs, eControlType.BulletViewer, eControlType.TimelineGrid}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolDecreaseFontSize;

		// Format Tools: Move Item to Top Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnMoveables, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("MoveItemToTop")]
		private TalraBexButtonTool	usrButtonToolBulletMoveToTop;
		// Format Tools: Move Item Bottom Button
		[TargetEvent("MoveItemToBottom")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnMoveables, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolBulletMoveToBottom;
		// Format Tools: Move Up Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnExactItem, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("MoveItemUp")]
		private TalraBexButtonTool	usrButtonToolBulletMoveUp;
		// Format Tools: Move Down Button
		[TargetEvent("MoveItemDown")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySortedOnExactItem, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolBulletMoveDown;
		// Format Tools: Indent Button
		[ApplicationState(ApplicationStateManager.StateItem.CanIndentBullet, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("IndentBullet")]
		private TalraBexButtonTool	usrButtonToolBulletIndent;
		// Format Tools: Outdent Button
		[ApplicationState(ApplicationStateManager.StateItem.CanOutdentBullet, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("OutdentBullet")]
		private TalraBexButtonTool	usrButtonToolBulletOutdent;

		// Format Tools: Sort AZ Button
		[TargetEvent("SortAZ")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.ProjectOrganisationGrid, eControlType.IssueLogGrid, eControlType.GridActivityGroups, eControlType.BulletViewer, eControlType.StadardHeadersGrid}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolSortAZ;
		// Format Tools: Sort ZA Button
		[TargetEvent("SortZA")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveControlType, new object[] {eControlType.ProjectOrganisationGrid, eControlType.IssueLogGrid, eControlType.GridActivityGroups, eControlType.BulletViewer, eControlType.StadardHeadersGrid}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolSortZA;
		// Format Tools: Remove Sort Button
		[TargetEvent("RemoveSort")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView, eViewType.ActivityGroupDetailView, eViewType.ActivityGroupSummaryView, eViewType.ContactListView, eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolRemoveSort;
		// Format Tools: Engage Filter Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolFilter;
		// Format Tools: Remove Filter Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView, eViewType.ActivityGroupDetailView, eViewType.ActivityGroupSummaryView, eViewType.ContactListView, eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("RemoveFilters")]
		private TalraBexButtonTool	usrButtonToolRemoveFilter;

		// Action list: Current 1 Week Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActionListOverTimeView)]
		[ApplicationState(ApplicationStateManager.StateItem.ActionListViewMode, new object[] {eTimeScaleType.OneWeek}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextActionListOverTimeViewMode(eTimeScaleType.OneWeek)]
		[TargetEvent("GoTo")]
		private TalraBexButtonTool	usrButtonToolActionList1Week;
		// Action list: Current 7 Day Week Button
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.ActionListViewMode, new object[] {eTimeScaleType.SevenDays}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActionListOverTimeView)]
		[ContextActionListOverTimeViewMode(eTimeScaleType.SevenDays)]
		private TalraBexButtonTool	usrButtonToolActionList7DayWeek;
		// Action list: Current 4 Week Button
		[ApplicationState(ApplicationStateManager.StateItem.ActionListViewMode, new object[] {eTimeScaleType.FourWeeks}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("GoTo")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ContextView(eViewType.ActionListOverTimeView)]
		[ContextActionListOverTimeViewMode(eTimeScaleType.FourWeeks)]
		private TalraBexButtonTool	usrButtonToolActionList4Week;

		// Hide Unhide Toolbar: Hide Selection
		[TargetEvent("Hide")]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.ActionPoint, eDataModelItemType.Meeting, eDataModelItemType.Milestone, eDataModelItemType.ActivityGroup, eDataModelItemType.Contact, eDataModelItemType.Issue, eDataModelItemType.Risk}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrButtonToolHide;
		// Hide Unhide Toolbar: Unhide Selection
		[TargetEvent("Unhide")]
		[ApplicationState(ApplicationStateManager.StateItem.IsShowAll, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] {false}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrButtonToolUnhide;

		//Context Menu Buttons:
		private TalraBexPopupMenuTool	usrMenuContext;
		// Edit:
		[ApplicationState(ApplicationStateManager.StateItem.CopyPasteTextStatus, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Cut")]
		private TalraBexButtonTool	usrMenuContextCut;
		/// <summary>
		/// The context-menu Copy keeps only CopyPasteTextStatus. It drops the landing-page check
		/// that the toolbar Copy carries.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.CopyPasteTextStatus, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Copy")]
		private TalraBexButtonTool	usrMenuContextCopy;
		// Copy bullets:
		[ApplicationState(ApplicationStateManager.StateItem.GridSelectionType, new object[] {eDataModelItemType.BulletItemBranchNode}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("CopyBullets")]
		private TalraBexButtonTool	usrMenuContextCopyBullets;
		/// <summary>
		/// The context-menu Delete only excludes NotInUse, a shorter list than the toolbar Delete's
		/// three excluded types.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.NotInUse}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Delete")]
		private TalraBexButtonTool	usrMenuContextDelete;
		[TargetEvent("ContextPaste")]
		[ApplicationState(ApplicationStateManager.StateItem.ClipboardIsEmpty, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrMenuContextPaste;
		// Insert SubMenu
		private TalraBexPopupMenuTool	usrMenuContextAddSubMenu;
		/// <summary>
		/// Every Add entry raises ContextMenuAdd, and ContextObjectType is what tells them apart.
		/// For example, Add Milestone carries Milestone and Add Meeting carries Meeting.
		/// </summary>
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.ActionPoint)]
		private TalraBexButtonTool	usrMenuContextAddAction;
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.Milestone)]
		private TalraBexButtonTool	usrMenuContextAddMilestone;
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.Meeting)]
		private TalraBexButtonTool	usrMenuContextAddMeeting;
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.ActivityGroup)]
		private TalraBexButtonTool	usrMenuContextAddAG;
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.Contact)]
		private TalraBexButtonTool	usrMenuContextAddContact;
		[ContextObjectType(eDataModelItemType.Issue)]
		[TargetEvent("ContextMenuAdd")]
		private TalraBexButtonTool	usrMenuContextAddIssue;
		[TargetEvent("ContextMenuAdd")]
		[ContextObjectType(eDataModelItemType.Risk)]
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.Risk}, ApplicationStateManager.Operator.Equal)]
		private TalraBexButtonTool	usrMenuContextAddActionPoint;
		//Change Colour Sub Menu
		private TalraBexPopupMenuTool	usrMenuContextColourAG;
		/// <summary>
		/// The eight colour entries all raise ColourActivityGroup. Their ContextLegendItem index, 1
		/// to 8, is what distinguishes them.
		/// </summary>
		[ContextLegendItem(1)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool usrMenuContextColourAGOption1;
		[ContextLegendItem(2)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption2;
		[ContextLegendItem(3)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption3;
		[ContextLegendItem(4)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption4;
		[ContextLegendItem(5)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption5;
		[ContextLegendItem(6)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption6;
		[ContextLegendItem(7)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption7;
		[ContextLegendItem(8)]
		[TargetEvent("ColourActivityGroup")]
		private TalraBexButtonTool	usrMenuContextColourAGOption8;

		/// <summary>
		/// The context-menu Hide only excludes NotInUse, where the toolbar Hide lists seven allowed
		/// types.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.NotInUse}, ApplicationStateManager.Operator.NotEqualTo)]
		[TargetEvent("Hide")]
		private TalraBexButtonTool	usrMenuContextHide;
		private TalraBexButtonTool	usrMenuContextChangeObjectType;
		/// <summary>
		/// The sort submenu depends on CanSort, but its three entries have no condition of their
		/// own.
		/// </summary>
		[ApplicationState(ApplicationStateManager.StateItem.CanSort, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexPopupMenuTool	usrMenuContextSortSubMenu;
		[TargetEvent("GridSort")]
		private TalraBexButtonTool	usrMenuContextSortDialogue;
		[TargetEvent("SaveUserDefinedSortOrder")]
		private TalraBexButtonTool	usrMenuContextSaveUDSO;
		[TargetEvent("ApplyUserDefinedSortOrder")]
		private TalraBexButtonTool	usrMenuContextApplyUDSO;
		// Ordering	
		[ApplicationState(ApplicationStateManager.StateItem.CurrentlySorted, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		private TalraBexPopupMenuTool	usrMenuContextMoveSubMenu;
		/// <summary>
		/// The four move entries carry no condition. Only their parent submenu requires
		/// CurrentlySorted.
		/// </summary>
		[TargetEvent("MoveItemToTop")]
		private TalraBexButtonTool	usrMenuContextMoveToTop;
		[TargetEvent("MoveItemUp")]
		private TalraBexButtonTool	usrMenuContextMoveUp;
		[TargetEvent("MoveItemDown")]
		private TalraBexButtonTool	usrMenuContextMoveDown;
		[TargetEvent("MoveItemToBottom")]
		private TalraBexButtonTool	usrMenuContextMoveToBottom;
		//Format Submenu
		[TargetEvent("ContextMenuFormatDialogue")]
		private TalraBexButtonTool	usrMenuContextFormatDialogue;
		/// <summary>
		/// All three format-dialogue entries raise ContextMenuFormatDialogue with no context
		/// attribute, so their declarations carry nothing to tell them apart.
		/// </summary>
		[TargetEvent("ContextMenuFormatDialogue")]
		private TalraBexButtonTool	usrMenuContextFormatBodyDialogue;
		[TargetEvent("ContextMenuFormatDialogue")]
		private TalraBexButtonTool	usrMenuContextFormatHeaderDialogue;
		// Meetings
		private TalraBexPopupMenuTool	usrMenuContextAgendaAndMinutesSubMenu;
		/// <summary>
		/// The agenda and minutes entries have no TargetEvent, so no command name is bound to them
		/// here.
		/// </summary>
		private TalraBexButtonTool	usrMenuContextCreateAgenda;
		private TalraBexButtonTool	usrMenuContextOpenAgenda;
		private TalraBexButtonTool	usrMenuContextNewMinutes;
		private TalraBexButtonTool	usrMenuContextViewMinutes;

		// Timeline Timeline
		[TargetEvent("DeleteTimelineRow")]
		private TalraBexButtonTool	usrMenuContextDeleteTimelineRow;
		/// <summary>
		/// Add and delete timeline-row entries raise AddTimelineRow and DeleteTimelineRow, without
		/// conditions.
		/// </summary>
		[TargetEvent("AddTimelineRow")]
		private TalraBexButtonTool	usrMenuContextAddTimelineRow;

		// Unhide
		[ApplicationState(ApplicationStateManager.StateItem.IsShowAll, new object[] {true}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("Unhide")]
		private TalraBexButtonTool	usrMenuContextUnhide;
		// Formatting:
		[TargetEvent("FormatTimescale")]
		private TalraBexButtonTool	usrMenuContextFormatTimescale;
		/// <summary>
		/// These timeline context entries raise ChangeAGDates, SetBaselineOnSelectedActivityGroups,
		/// ChangeEventDates and ChangeAGStatusPerformance. None of them carries a state condition.
		/// </summary>
		[TargetEvent("ChangeAGDates")]
		private TalraBexButtonTool	usrMenuContextChangeAGDates;		
		[TargetEvent("SetBaselineOnSelectedActivityGroups")]
		private TalraBexButtonTool	usrMenuContextChangeBaselineDates;
		[TargetEvent("ChangeEventDates")]
		private TalraBexButtonTool	usrMenuContextChangeEventDates;
		[TargetEvent("ChangeAGStatusPerformance")]
		private TalraBexButtonTool	usrMenuContextChangeAGStatusPerformance;

		/// <summary>
		/// Raises ALOTEdit, with no state condition.
		/// </summary>
		[TargetEvent("ALOTEdit")]
		private TalraBexButtonTool	usrMenuContextALOTEditItem;
		
		// Ad-hoc Formatting and selection:
		[TargetEvent("FormatText")]
		[ApplicationState(ApplicationStateManager.StateItem.ObjectSelectionType, new object[] {eDataModelItemType.NotInUse}, ApplicationStateManager.Operator.NotEqualTo)]
		private TalraBexButtonTool	usrMenuContextFormatText;
		/// <summary>
		/// The bullet-text format entry raises the same FormatText event as the entry above it, but
		/// without the NotInUse exclusion.
		/// </summary>
		[TargetEvent("FormatText")]
		private TalraBexButtonTool	usrMenuContextFormatBulletText;

	
		// Go To
		[TargetEvent("GoToAGD")]
		private TalraBexButtonTool	usrMenuContextGoToAGD;
		[TargetEvent("GoToContact")]
		private TalraBexButtonTool	usrMenuContextGoToContact;
		[TargetEvent("ClearBulletBox")]
		private TalraBexButtonTool	usrMenuContextClearBulletBox;
		
		// Sorting:
		[TargetEvent("FormatBulletBox")]
		private TalraBexButtonTool	usrMenuContextFormatBulletBox;
		/// <summary>
		/// The context-menu sort entries raise ContextMenuSortAZ and ContextMenuSortZA, names
		/// distinct from the toolbar's SortAZ and SortZA.
		/// </summary>
		[TargetEvent("ContextMenuSortAZ")]
		private TalraBexButtonTool	usrMenuContextSortAZ;
		[TargetEvent("ContextMenuSortZA")]
		private TalraBexButtonTool	usrMenuContextSortZA;

		//  Outlook export
		[TargetEvent("ExportEventToOutlook")]
		private TalraBexButtonTool	usrMenuContextOutlookExport;
		/// <summary>
		/// The Outlook activity-group export submenu offers start date, end date or both. Each
		/// raises its own event.
		/// </summary>
		private TalraBexPopupMenuTool	usrMenuContextOutlookAGExport;
		[TargetEvent("ExportAGStartToOutlook")]
		private TalraBexButtonTool	usrMenuContextOutlookAGExportStartDate;
		[TargetEvent("ExportAGEndToOutlook")]
		private TalraBexButtonTool	usrMenuContextOutlookAGExportEndDate;
		[TargetEvent("ExportAGDatesToOutlook")]
		private TalraBexButtonTool	usrMenuContextOutlookAGExportBothDates;
		// Import
		[TargetEvent("ImportFromExternalSource")]
		private TalraBexButtonTool	usrMenuContextOutlookImportAddresses;

		// Edit Reports:
		[TargetEvent("ReportingEditAGs")]
		private TalraBexButtonTool	usrMenuContextReportEditAGs;
		/// <summary>
		/// The report-editing entries have no conditions. Edit Report, Finalise and Save As Draft
		/// raise the same events as the Reporting menu buttons, which do carry SaveState and view
		/// conditions.
		/// </summary>
		[TargetEvent("ReportingEditMilestones")]
		private TalraBexButtonTool	usrMenuContextReportEditMilestones;
		[TargetEvent("ReportingEditDates")]
		private TalraBexButtonTool	usrMenuContextReportEditDates;
		[TargetEvent("EditFinalisedStatusReport")]
		private TalraBexButtonTool	usrMenuContextReportEditReport;
		[TargetEvent("FinaliseStatusReport")]
		private TalraBexButtonTool	usrMenuContextReportFinaliseReport;
		[TargetEvent("SaveStatusReport")]
		private TalraBexButtonTool	usrMenuContextReportSaveAsDraft;
		// Merging workflow
		[TargetEvent("ContextMergeAG")]
		private TalraBexButtonTool	usrMenuContextMergeAGs;

		// Print and Export
		[TargetEvent("Print")]
		private TalraBexButtonTool	usrMenuContextPrint;
		//Export submenu
		private TalraBexPopupMenuTool	usrMenuContextExportSubMenu;
		/// <summary>
		/// The export submenu's send entry raises SendExportView, while the File menu's Send Export
		/// raises SendExport.
		/// </summary>
		[TargetEvent("SendExportView")]
		private TalraBexButtonTool	usrMenuContextSendExport;
		[TargetEvent("ExportView")]
		private TalraBexButtonTool	usrMenuContextExport;
		//Other
		[ApplicationState(ApplicationStateManager.StateItem.ActiveViewType, new object[] {eViewType.ActionListGridsView, eViewType.ActivityGroupDetailView, eViewType.ActivityGroupSummaryView, eViewType.ContactListView, eViewType.IssueLogView}, ApplicationStateManager.Operator.Equal)]
		[TargetEvent("ExportCSV")]
		private TalraBexButtonTool	usrMenuContextExportCSV;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The sidebar panel and the scratchpad panel are each declared with their own Splitter.
		/// </summary>
		private System.Windows.Forms.Panel pnlSidebar;
		private System.Windows.Forms.Splitter splSidebar;
		private System.Windows.Forms.Panel pnlScratchpad;
		private System.Windows.Forms.Splitter splScratchPad;
		/// <summary>
		/// Hosted control typed DataScreen, declared alongside the sidebar and scratchpad panels.
		/// </summary>
		private DataScreen usrDataScreen;
		private System.Windows.Forms.StatusBar barStatus;

		/// <summary>
		/// The object palette and navigation bar come from the TalraBex ControlLib Palette and
		/// NavigationBar namespaces.
		/// </summary>
		private TalraBex.ControlLib.Palette.Palette mObjectPalette;
		private TalraBex.ControlLib.NavigationBar.NavBar mNavBar;
		private System.Windows.Forms.ImageList imageListToolBar;
		/// <summary>
		/// Container that designer-created components such as timers and image lists are normally
		/// added to.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The only public field among these declarations, so other types can reach this TextBox
		/// directly.
		/// </summary>
		public System.Windows.Forms.TextBox txtFocusBox;
		/// <summary>
		/// Fully qualified because both System.Windows.Forms and System.Threading are imported and
		/// both define Timer. A bare Timer would be ambiguous and fail to compile. A Windows Forms
		/// timer raises Tick on the UI thread.
		/// </summary>
		private System.Windows.Forms.Timer timAutoSaveTimer;
		/// <summary>
		/// Monitor is a TalraBex type here, not System.Threading.Monitor, because the field type
		/// resolves through the TalraBex usings.
		/// </summary>
		private Monitor mMonitor;
		/// <summary>
		/// Boolean flags start as false until code sets them.
		/// </summary>
		private bool mTitleShowingDirty;
		private bool mActivated;
		/// <summary>
		/// Fully qualified for the same Timer ambiguity as the auto-save timer.
		/// </summary>
		private System.Windows.Forms.Timer	mResizeTimer;
		private bool						mShowLandingPage;
		/// <summary>
		/// False by default, like the landing-page flag above.
		/// </summary>
		private bool						mBufferResizing;

		/// <summary>
		/// Compacts a path such that it will fit into the required pixel length
		/// </summary>
		[System.Runtime.InteropServices.DllImport("shlwapi.dll")]
		static extern bool PathCompactPathEx([System.Runtime.InteropServices.Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);
		#endregion
	}

	#endregion
}
