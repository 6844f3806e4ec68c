/*
 * Builds the main window's whole command surface on a single toolbars manager: four dockable
 * toolbars, a main menu bar, its drop-down menus and a context menu. It also restores saved
 * toolbar placement from an XML file in the local application data folder. Most commands exist
 * twice. A placeholder instance is put on a toolbar or inside a menu, and a root tool with the
 * same key goes into the manager's Tools collection, and the manager joins the two by key. Images,
 * captions and visibility are set on the roots' shared properties. After EndInit the method links
 * toolbars with their show/hide buttons, applies saved per-item settings and subscribes to events.
 */
namespace TalraBex.GUI {
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolbars;
    using TalraBex.ConfigLibrary;
    using TalraBex.GUI.UIControls;
    using TalraBex.Language;
    using TalraBex.Utils.Trace;

    partial class MainForm
    {
        #region Form Methods

        /// <summary>
        /// Creates all toolbars and menus.
        /// </summary>
        private void CreateMenusAndToolbars()
        {
            // The entry trace here and the exit trace at the end bracket the whole build. A trace
            // that shows the entry line but no exit line means an exception left the method part
            // way through, for example from a missing embedded icon.
            Trace.Write(eTraceLevel.Entry, "Entry: MainForm.CreateMenusAndToolbars()");

            // This separate manager only reads the saved layout. It is never docked to a container
            // and is never added to the form; the live manager is created further down. When the
            // file is absent it stays freshly constructed and empty, so every later Exists check
            // on it returns false and the defaults apply.
            UltraToolbarsManager loadConfigToolbarsManager = new UltraToolbarsManager();
            // Becomes true only when LoadFromXml returns without throwing. The Standard,
            // Formatting and BulletOrganisation branches test it before reading saved positions.
            // The Management and MainMenu branches and the per-item restore at the end go only by
            // whether the reader holds a toolbar with the key.
            bool configLoaded = false;

            // The path is the local application data folder, plus a fixed two-level subfolder,
            // plus ToolbarConfig.xml. The same expression is built again for the load call, so a
            // change to the folder or file name has to be made in both places or the existence
            // test and the load will look at different files.
            if (System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Welnovan\\Swiftlight", "ToolbarConfig.xml")))
            {
                // Any exception from reading or parsing the file is caught and ignored, and
                // configLoaded stays false. A file that cannot be read therefore falls back to the
                // default docking layout instead of stopping the form from building its menus.
                try
                {
                    loadConfigToolbarsManager.LoadFromXml(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Welnovan\\Swiftlight", "ToolbarConfig.xml"));
                    configLoaded = true;
                }
                catch (System.Exception)
                {
                    configLoaded = false;
                }
            }

            #region Toolbar/Menu Creation

            // The key given to each UltraToolbar is also the name looked up in the saved XML, here
            // "Standard". Renaming a key makes Exists fail for files saved under the old name, so
            // that toolbar quietly returns to its default position and visibility.
            usrToolbarStandard = new UltraToolbar("Standard");
            // Each placeholder carries only a key. Once the manager finishes initialising, it acts
            // as an instance of the root tool with the same key that is created further down, for
            // example usrButtonToolNew for "New". The keys must match character for character,
            // including the two trailing spaces in "Open  ", which appear in every placeholder and
            // root for that command.
            usrButtonToolNewPlaceHolder = new TalraBexButtonTool("New");
            usrButtonToolOpenPlaceHolder = new TalraBexButtonTool("Open  ");
            usrButtonToolSavePlaceHolder = new TalraBexButtonTool("Save");
            usrButtonToolPrintPlaceHolder = new TalraBexButtonTool("Print");
            usrButtonToolPrintPreviewPlaceHolder = new TalraBexButtonTool("PrintPreview");
            usrButtonToolExportFilePlaceHolder = new TalraBexButtonTool("ExportFile");
            usrButtonToolCutPlaceHolder = new TalraBexButtonTool("Cut");
            usrButtonToolCopyPlaceHolder = new TalraBexButtonTool("Copy");
            usrButtonToolPastePlaceHolder = new TalraBexButtonTool("Paste");
            usrButtonToolUndoPlaceHolder = new TalraBexButtonTool("Undo");
            usrButtonToolRedoPlaceHolder = new TalraBexButtonTool("Redo");
            // The previous and next view placeholders are created here, but they are placed on the
            // Management toolbar below, not on Standard. Their root tools are
            // usrButtonToolPreviousView and usrButtonToolNextView, which also receive the Back and
            // Forward images.
            usrButtonToolPreviousViewPlaceHolder = new TalraBexButtonTool("PreviousView");
            usrButtonToolNextViewPlaceHolder = new TalraBexButtonTool("NextView");

            // Saved placement is copied only when the file loaded and holds a toolbar keyed
            // "Standard". Column, row and visibility are the only toolbar-level values read here.
            // Everything else about the toolbar, such as its caption and its tools, is set from
            // code on every start.
            if (configLoaded && loadConfigToolbarsManager.Toolbars.Exists("Standard"))
            {
                usrToolbarStandard.DockedColumn = loadConfigToolbarsManager.Toolbars["Standard"].DockedColumn;
                usrToolbarStandard.DockedRow = loadConfigToolbarsManager.Toolbars["Standard"].DockedRow;
                usrToolbarStandard.Visible = loadConfigToolbarsManager.Toolbars["Standard"].Visible;
            }
            else
            {
                // The default layout puts the ordinary toolbars on docked row 1 and leaves row 0
                // to the main menu bar. Within row 1 the columns are 0, 2, 3 and 5 for Standard,
                // Formatting, BulletOrganisation and Management, which gives that left-to-right
                // order. The gaps between column numbers do not add space.
                usrToolbarStandard.DockedColumn = 0;
                usrToolbarStandard.DockedRow = 1;
                usrToolbarStandard.Visible = true;
            }
            // The caption shown to the user is looked up in StringCache under its own key,
            // separate from the toolbar key. The displayed name can change without affecting the
            // key that saved layouts depend on.
            usrToolbarStandard.Text = StringCache.Instance["ToolbarStandard"];
            // The array order is the button order on the toolbar. Only these eleven placeholders
            // go on Standard; the previous/next view pair created with them goes to Management.
            usrToolbarStandard.Tools.AddRange(new ToolBase[] {
                usrButtonToolNewPlaceHolder,
                usrButtonToolOpenPlaceHolder,
                usrButtonToolSavePlaceHolder,
                usrButtonToolPrintPlaceHolder,
                usrButtonToolPrintPreviewPlaceHolder,
                usrButtonToolExportFilePlaceHolder,
                usrButtonToolCutPlaceHolder,
                usrButtonToolCopyPlaceHolder,
                usrButtonToolPastePlaceHolder,
                usrButtonToolUndoPlaceHolder,
                usrButtonToolRedoPlaceHolder});

            usrToolbarFormatting = new UltraToolbar("Formatting");
            // The font size and font colour placeholders are plain library tool types, while their
            // roots further down are the custom usrFontSize and usrFontColour classes. Only the
            // keys "FontSize" and "FontColour" tie each placeholder to its root.
            usrComboFontSizePlaceHolder = new ComboBoxTool("FontSize");
            usrColourPickerFontPlaceHolder = new PopupColorPickerTool("FontColour");
            usrStateButtonBoldPlaceHolder = new StateButtonTool("Bold", "");
            usrStateButtonItalicPlaceHolder = new StateButtonTool("Italics", "");
            usrStateButtonUnderlinePlaceHolder = new StateButtonTool("Underline", "");
            usrButtonToolFormatTextPlaceHolder = new TalraBexButtonTool("FormatText");
            usrButtonToolIncreaseFontSizePlaceHolder = new TalraBexButtonTool("IncreaseFontSize");
            usrButtonToolDecreaseFontSizePlaceHolder = new TalraBexButtonTool("DecreaseFontSize");
            usrButtonToolIndentPlaceHolder = new TalraBexButtonTool("Indent");
            usrButtonToolOutdentPlaceHolder = new TalraBexButtonTool("Outdent");
            usrButtonToolHidePlaceHolder = new TalraBexButtonTool("Hide");
            usrButtonToolUnhidePlaceHolder = new TalraBexButtonTool("Unhide");

            // Same pattern as Standard: saved column, row and visibility are used only when the
            // file loaded and contains "Formatting". Otherwise the defaults place the toolbar in
            // column 2 of row 1.
            if (configLoaded && loadConfigToolbarsManager.Toolbars.Exists("Formatting"))
            {
                usrToolbarFormatting.DockedColumn = loadConfigToolbarsManager.Toolbars["Formatting"].DockedColumn;
                usrToolbarFormatting.DockedRow = loadConfigToolbarsManager.Toolbars["Formatting"].DockedRow;
                usrToolbarFormatting.Visible = loadConfigToolbarsManager.Toolbars["Formatting"].Visible;
            }
            else
            {
                usrToolbarFormatting.DockedColumn = 2;
                usrToolbarFormatting.DockedRow = 1;
                usrToolbarFormatting.Visible = true;
            }
            usrToolbarFormatting.Text = StringCache.Instance["ToolbarFormatting"];
            // InstanceProps change only this one placement. The FontSize combo on the Formatting
            // toolbar is given a width of 41 and starts hidden, while settings shared by every
            // FontSize placement live on the root usrFontSize.
            usrComboFontSizePlaceHolder.InstanceProps.Width = 41;
            usrComboFontSizePlaceHolder.InstanceProps.Visible = DefaultableBoolean.False;
            // The Formatting toolbar also carries the Indent, Outdent, Hide and Unhide
            // placeholders. Their roots are usrButtonToolBulletIndent, usrButtonToolBulletOutdent,
            // usrButtonToolHide and usrButtonToolUnhide, so the images loaded for those roots are
            // what appear on this toolbar.
            usrToolbarFormatting.Tools.AddRange(new ToolBase[] {
                usrButtonToolFormatTextPlaceHolder,
                usrComboFontSizePlaceHolder,
                usrStateButtonBoldPlaceHolder,
                usrStateButtonItalicPlaceHolder,
                usrStateButtonUnderlinePlaceHolder,
                usrButtonToolIncreaseFontSizePlaceHolder,
                usrButtonToolDecreaseFontSizePlaceHolder,
                usrColourPickerFontPlaceHolder,
                usrButtonToolIndentPlaceHolder,
                usrButtonToolOutdentPlaceHolder,
                usrButtonToolHidePlaceHolder,
                usrButtonToolUnhidePlaceHolder});

            // The BulletOrganisation toolbar holds only the four move buttons. Their roots are the
            // usrButtonToolBulletMove* fields, which get the MoveTop, MoveBottom, MoveUp and
            // MoveDown images.
            usrToolbarBullets = new UltraToolbar("BulletOrganisation");
            usrButtonToolMoveTopPlaceHolder = new TalraBexButtonTool("MoveToTop");
            usrButtonToolMoveBottomPlaceHolder = new TalraBexButtonTool("MoveToBottom");
            usrButtonToolMoveUpPlaceHolder = new TalraBexButtonTool("MoveUp");
            usrButtonToolMoveDownPlaceHolder = new TalraBexButtonTool("MoveDown");

            if (configLoaded && loadConfigToolbarsManager.Toolbars.Exists("BulletOrganisation"))
            {
                usrToolbarBullets.DockedColumn = loadConfigToolbarsManager.Toolbars["BulletOrganisation"].DockedColumn;
                usrToolbarBullets.DockedRow = loadConfigToolbarsManager.Toolbars["BulletOrganisation"].DockedRow;
                usrToolbarBullets.Visible = loadConfigToolbarsManager.Toolbars["BulletOrganisation"].Visible;
            }
            else
            {
                usrToolbarBullets.DockedColumn = 3;
                usrToolbarBullets.DockedRow = 1;
                usrToolbarBullets.Visible = true;
            }
            usrToolbarBullets.Text = StringCache.Instance["ToolbarBullets"];
            usrToolbarBullets.Tools.AddRange(new ToolBase[] {
                usrButtonToolMoveTopPlaceHolder,
                usrButtonToolMoveBottomPlaceHolder,
                usrButtonToolMoveUpPlaceHolder,
                usrButtonToolMoveDownPlaceHolder});

            // The Management toolbar mixes plain buttons with two popup placeholders,
            // TimelineInterlaced and ActionListViews. Clicking either one opens the popup whose
            // items are filled on the roots usrMenuInterlacedTimeline and usrMenuActionList.
            usrToolbarManagement = new UltraToolbar("Management");
            usrButtonToolTimelineStandardPlaceHolder = new TalraBexButtonTool("TimelineStandard");
            usrPopupMenuInterlacedPlaceHolder = new TalraBexPopupMenuTool("TimelineInterlaced");
            usrPopupMenuActionListPlaceHolder = new TalraBexPopupMenuTool("ActionListViews");
            // These three week-range placeholders are not put on a toolbar directly. They become
            // the items of the ActionListViews popup, and their roots are
            // usrButtonToolActionList1Week, usrButtonToolActionList7DayWeek and
            // usrButtonToolActionList4Week.
            usrButtonToolActionList1WeekPlaceHolder = new TalraBexButtonTool("ActionListOneWeek");
            usrButtonToolActionList7DayWeekPlaceHolder = new TalraBexButtonTool("ActionListSevenDayWeek");
            usrButtonToolActionList4WeekPlaceHolder = new TalraBexButtonTool("ActionListFourWeeks");

            // Unlike the three toolbars above, this check does not consult configLoaded. When no
            // file existed, the reader manager is new and empty, so Exists is false and the
            // defaults below apply: column 5 of row 1, visible.
            if (loadConfigToolbarsManager.Toolbars.Exists("Management"))
            {
                usrToolbarManagement.DockedColumn = loadConfigToolbarsManager.Toolbars["Management"].DockedColumn;
                usrToolbarManagement.DockedRow = loadConfigToolbarsManager.Toolbars["Management"].DockedRow;
                usrToolbarManagement.Visible = loadConfigToolbarsManager.Toolbars["Management"].Visible;
            }
            else
            {
                usrToolbarManagement.DockedColumn = 5;
                usrToolbarManagement.DockedRow = 1;
                usrToolbarManagement.Visible = true;
            }
            // FloatingSize is the size the Management toolbar takes when it is dragged off its
            // dock and floats, here 100 by 20. Floating stays allowed for the ordinary toolbars,
            // since only the left, right and bottom edges are switched off manager-wide.
            usrToolbarManagement.FloatingSize = new System.Drawing.Size(100, 20);
            usrToolbarManagement.Text = StringCache.Instance["ToolbarManagement"];
            usrToolbarManagement.Tools.AddRange(new ToolBase[] {
                usrButtonToolPreviousViewPlaceHolder,
                usrButtonToolNextViewPlaceHolder,
                usrButtonToolTimelineStandardPlaceHolder,
                usrPopupMenuInterlacedPlaceHolder,
                usrPopupMenuActionListPlaceHolder});

            // The menu bar holds only popup placeholders. Each popup's items are added later to
            // the root popup with the same key, such as usrMenuFile for "FileMenu" and usrMenuHelp
            // for "HelpMenu".
            usrToolbarMainMenu = new UltraToolbar("MainMenu");
            usrPopupFileMenuPlaceHolder = new TalraBexPopupMenuTool("FileMenu");
            usrPopupEditMenuPlaceHolder = new TalraBexPopupMenuTool("EditMenu");
            usrPopupGoToMenuPlaceHolder = new TalraBexPopupMenuTool("GoToMenu");
            usrPopupInsertMenuPlaceHolder = new TalraBexPopupMenuTool("InsertMenu");
            usrPopupConfigurationMenuPlaceHolder = new TalraBexPopupMenuTool("ConfigurationMenu");
            usrPopupReportingMenuPlaceHolder = new TalraBexPopupMenuTool("ReportingMenu");
            usrPopupMeetingsMenuPlaceHolder = new TalraBexPopupMenuTool("MeetingsMenu");
            usrPopupToolsMenuPlaceHolder = new TalraBexPopupMenuTool("ToolsMenu");
            usrPopupWindowMenuPlaceHolder = new TalraBexPopupMenuTool("WindowMenu");
            usrPopupHelpMenuPlaceHolder = new TalraBexPopupMenuTool("HelpMenu");

            // Only the docked column and row are restored for the menu bar. Its visibility is
            // never read from the file and is not set to false anywhere here, and the bar is kept
            // out of the toolbar list below, so the user has no way to hide it.
            if (loadConfigToolbarsManager.Toolbars.Exists("MainMenu"))
            {
                usrToolbarMainMenu.DockedColumn = loadConfigToolbarsManager.Toolbars["MainMenu"].DockedColumn;
                usrToolbarMainMenu.DockedRow = loadConfigToolbarsManager.Toolbars["MainMenu"].DockedRow;
            }
            else
            {
                usrToolbarMainMenu.DockedColumn = 0;
                usrToolbarMainMenu.DockedRow = 0;
            }
            // IsMainMenuBar turns this toolbar into the form's menu bar. The settings that follow
            // lock it to the top edge, stop it floating or being customised, and remove its docked
            // border, so it keeps a fixed place above the other toolbars.
            usrToolbarMainMenu.IsMainMenuBar = true;
            usrToolbarMainMenu.Settings.AllowCustomize = DefaultableBoolean.False;
            usrToolbarMainMenu.Settings.AllowDockBottom = DefaultableBoolean.False;
            usrToolbarMainMenu.Settings.AllowDockLeft = DefaultableBoolean.False;
            usrToolbarMainMenu.Settings.AllowDockRight = DefaultableBoolean.False;
            usrToolbarMainMenu.Settings.AllowFloating = DefaultableBoolean.False;
            usrToolbarMainMenu.Settings.BorderStyleDocked = UIElementBorderStyle.None;
            // With ShowInToolbarList set to false, the menu bar is left out of the list of
            // toolbars the user can turn on and off.
            usrToolbarMainMenu.ShowInToolbarList = false;
            usrToolbarMainMenu.Text = StringCache.Instance["ToolbarMainMenu"];
            usrToolbarMainMenu.Tools.AddRange(new ToolBase[] {
                usrPopupFileMenuPlaceHolder,
                usrPopupEditMenuPlaceHolder,
                usrPopupGoToMenuPlaceHolder,
                usrPopupInsertMenuPlaceHolder,
                usrPopupConfigurationMenuPlaceHolder,
                usrPopupReportingMenuPlaceHolder,
                usrPopupMeetingsMenuPlaceHolder,
                usrPopupToolsMenuPlaceHolder,
                usrPopupWindowMenuPlaceHolder,
                usrPopupHelpMenuPlaceHolder});

            // From here the root popups are created, one per menu bar key, so that the
            // placeholders above resolve to them. Their Tools collections are filled in the File,
            // Edit, Go To and other menu regions further down.
            usrMenuFile = new TalraBexPopupMenuTool("FileMenu");
            usrButtonToolFileNewPlaceHolder = new TalraBexButtonTool("New");
            usrButtonToolFileNewWizardPlaceHolder = new TalraBexButtonTool("NewWizard");
            usrButtonToolFileOpenPlaceHolder = new TalraBexButtonTool("Open  ");
            usrButtonToolFileClosePlaceHolder = new TalraBexButtonTool("FileClose");
            usrButtonToolFileSavePlaceHolder = new TalraBexButtonTool("Save");
            usrButtonToolFileSaveAsPlaceHolder = new TalraBexButtonTool("FileSaveAs");
            usrButtonToolFilePrintPreviewPlaceHolder = new TalraBexButtonTool("PrintPreview");
            usrButtonToolFilePrintPlaceHolder = new TalraBexButtonTool("Print");
            usrButtonToolFilePrintAdvancedPlaceHolder = new TalraBexButtonTool("PrintAdvanced");
            // usrMenuFileSend is the File menu's placeholder for the "Send" popup. The popup's two
            // items are added to its root, usrFileSendMenu, so the submenu's contents and the File
            // menu entry are joined only by that key.
            usrMenuFileSend = new TalraBexPopupMenuTool("Send");
            usrButtonToolFileSendTalraBexPlaceHolder = new TalraBexButtonTool("SendTalraBex");
            usrButtonToolFileSendExportPlaceHolder = new TalraBexButtonTool("SendExport");
            usrButtonToolFileExportPlaceHolder = new TalraBexButtonTool("FileExport");
            // Four fixed recent-file slots are created, no more and no fewer. They are also stored
            // in mRecentFileMenuItems once the File menu is built.
            usrButtonToolFileRecentFile1PlaceHolder = new TalraBexButtonTool("FileRecentFile1");
            usrButtonToolFileRecentFile2PlaceHolder = new TalraBexButtonTool("FileRecentFile2");
            usrButtonToolFileRecentFile3PlaceHolder = new TalraBexButtonTool("FileRecentFile3");
            usrButtonToolFileRecentFile4PlaceHolder = new TalraBexButtonTool("FileRecentFile4");
            usrButtonToolFileExitPlaceHolder = new TalraBexButtonTool("FileExit");

            usrMenuEdit = new TalraBexPopupMenuTool("EditMenu");
            usrButtonToolEditUndoPlaceHolder = new TalraBexButtonTool("Undo");
            usrButtonToolEditRedoPlaceHolder = new TalraBexButtonTool("Redo");
            usrButtonToolEditCutPlaceHolder = new TalraBexButtonTool("Cut");
            usrButtonToolEditCopyPlaceHolder = new TalraBexButtonTool("Copy");
            usrButtonToolEditCopyBulletsPlaceHolder = new TalraBexButtonTool("CopyBullets");
            usrButtonToolEditPastePlaceHolder = new TalraBexButtonTool("Paste");
            usrButtonToolEditFindPlaceHolder = new TalraBexButtonTool("EditFind");
            usrButtonToolEditReplacePlaceHolder = new TalraBexButtonTool("EditReplace");
            usrButtonToolEditDeletePlaceHolder = new TalraBexButtonTool("EditDelete");

            usrMenuGoTo = new TalraBexPopupMenuTool("GoToMenu");
            // The Go To menu's previous and next entries reuse the "PreviousView" and "NextView"
            // keys. They are further instances of the same root tools as the Management toolbar
            // buttons, so they share their image, caption and enabled state.
            usrButtonToolGoToPreviousPlaceHolder = new TalraBexButtonTool("PreviousView");
            usrButtonToolGoToNextPlaceHolder = new TalraBexButtonTool("NextView");
            usrButtonToolGoToProjectDirectionPlaceHolder = new TalraBexButtonTool("GoToProjectDirection");
            // This is the Go To menu's placeholder for the "GoToTimeline" popup. The standard
            // timeline, interlaced timeline and timeline review entries are added to its root,
            // usrGoToTimelineMenu.
            usrMenuGoToTimeline = new TalraBexPopupMenuTool("GoToTimeline");
            usrButtonToolGoToActivityGroupDetailPlaceHolder = new TalraBexButtonTool("GoToActivityGroupDetail");
            usrButtonToolGoToActivityGroupSummaryPlaceHolder = new TalraBexButtonTool("GoToActivityGroupSummary");
            usrButtonToolGoToActionListPlaceHolder = new TalraBexButtonTool("GoToActionList");
            usrButtonToolGoToActionListOverTimePlaceHolder = new TalraBexButtonTool("GoToALOT");
            usrButtonToolGoToContactListPlaceHolder = new TalraBexButtonTool("GoToContactList");
            usrButtonToolGoToTeamAvailabilityPlaceHolder = new TalraBexButtonTool("GoToTeamAvailability");
            usrButtonToolGoToWorkloadAnalysisPlaceHolder = new TalraBexButtonTool("GoToWorkloadAnalysis");
            usrButtonToolGoToProjectOrganisationChartPlaceHolder = new TalraBexButtonTool("GoToPOC");
            usrButtonToolGoToResponsibilitiesMatrixPlaceHolder = new TalraBexButtonTool("GoToResponsibilities");
            usrButtonToolGoToRiskAnalysisPlaceHolder = new TalraBexButtonTool("GoToRiskAnalysis");
            usrButtonToolGoToIssueLogPlaceHolder = new TalraBexButtonTool("GoToIssueLog");
            usrButtonToolGoToTitlePagePlaceHolder = new TalraBexButtonTool("GoToTitlePage");
            usrButtonToolGoToNetworkDiagramPlaceHolder = new TalraBexButtonTool("GoToNetworkDiagram");


            // These are placeholders for the eight interlaced timeline views. They fill the
            // "TimelineInterlaced" popup, and their roots are the usrButtonToolTimelineInterlaced*
            // fields, which are all set to show text only.
            usrButtonToolMeetingsPlaceHolder = new TalraBexButtonTool("InterlacedMeetings");
            usrButtonToolMilestonesPlaceHolder = new TalraBexButtonTool("InterlacedMilestones");
            usrButtonToolMeetingsMilestonesPlaceHolder = new TalraBexButtonTool("InterlacedMeetingsMilestones");
            usrButtonToolOutputsPlaceHolder = new TalraBexButtonTool("InterlacedOutputs");
            usrButtonToolSuccessMetricsPlaceHolder = new TalraBexButtonTool("InterlacedSuccessMetrics");
            usrButtonToolBudgetPlaceHolder = new TalraBexButtonTool("InterlacedBudget");
            usrButtonToolDeliverablesPlaceHolder = new TalraBexButtonTool("InterlacedDeliverables");
            usrButtonToolKeyIssuesPlaceHolder = new TalraBexButtonTool("InterlacedKeyIssues");

            // The timeline review placeholder is placed inside the GoToTimeline popup, after the
            // standard and interlaced entries.
            usrButtonToolGoToTimelineReviewModePlaceHolder = new TalraBexButtonTool("GoToTimelineReview");

            usrMenuInsert = new TalraBexPopupMenuTool("InsertMenu");
            usrButtonToolInsertActivityGroupPlaceHolder = new TalraBexButtonTool("InsertActivityGroup");
            usrButtonToolInsertMeetingPlaceHolder = new TalraBexButtonTool("InsertMeeting");
            usrButtonToolInsertMilestonePlaceHolder = new TalraBexButtonTool("InsertMilestone");
            usrButtonToolInsertActionPlaceHolder = new TalraBexButtonTool("InsertAction");
            usrButtonToolInsertContactPlaceHolder = new TalraBexButtonTool("InsertContact");
            usrButtonToolInsertIssuePlaceHolder = new TalraBexButtonTool("InsertIssue");

            // Several placeholders in this block carry Configuration* keys but are placed on other
            // menus. The Hide, Unhide and MergeAGs placeholders go on the Edit menu, and the
            // ExportCSV one goes on the File menu.
            usrMenuConfiguration = new TalraBexPopupMenuTool("ConfigurationMenu");
            usrButtonToolConfigurationPageHeaderPlaceHolder = new TalraBexButtonTool("ConfigurationPageHeader");
            usrButtonToolConfigurationPageBodyPlaceHolder = new TalraBexButtonTool("ConfigurationPageBody");
            usrButtonToolConfigurationFormatTextPlaceHolder = new TalraBexButtonTool("ConfigurationFormatText");
            // This is the Configuration menu's placeholder for the "ConfigurationSort" popup. The
            // grid sort and the apply/save sort order entries are added to its root,
            // usrConfigurationSort.
            usrMenuConfigurationSort = new TalraBexPopupMenuTool("ConfigurationSort");
            usrButtonToolEditHidePlaceHolder = new TalraBexButtonTool("ConfigurationHide");
            usrButtonToolEditUnhidePlaceHolder = new TalraBexButtonTool("ConfigurationUnhide");
            usrButtonToolFileExportCSVPlaceHolder = new TalraBexButtonTool("ConfigurationExportCSV");
            usrButtonToolEditMergeAGsPlaceHolder = new TalraBexButtonTool("ConfigurationMergeAGs");
            usrButtonToolGridSortPlaceHolder = new TalraBexButtonTool("ConfigurationGridSort");
            usrButtonToolApplyUDSOPlaceHolder = new TalraBexButtonTool("ConfigurationApplyUDSO");
            usrButtonToolSaveUDSOPlaceHolder = new TalraBexButtonTool("ConfigurationSaveUDSO");
            usrButtonToolConfigurationMoveToTopPlaceHolder = new TalraBexButtonTool("ConfigurationToTop");
            usrButtonToolConfigurationMoveUpPlaceHolder = new TalraBexButtonTool("ConfigurationMoveUp");
            usrButtonToolConfigurationMoveDownPlaceHolder = new TalraBexButtonTool("ConfigurationMoveDown");
            usrButtonToolConfigurationMoveToBottomPlaceHolder = new TalraBexButtonTool("ConfigurationToBottom");
            // usrMenuEditToolbarsPlaceHolder is the Edit menu's entry for the
            // "ConfigurationToolbars" popup. The toggle placeholders created after it become that
            // popup's items, and their roots are linked to the toolbars through Tag after EndInit.
            usrMenuEditToolbarsPlaceHolder = new TalraBexPopupMenuTool("ConfigurationToolbars");
            usrButtonToolConfigurationToolbarStandardPlaceHolder = new TalraBexButtonTool("ConfigurationToolbarStandard");
            usrButtonToolConfigurationToolbarCopyPastePlaceHolder = new TalraBexButtonTool("ConfigurationToolbarCopyPaste");
            usrButtonToolConfigurationToolbarFormattingPlaceHolder = new TalraBexButtonTool("ConfigurationToolbarFormatting");
            usrButtonToolConfigurationToolbarBulletsPlaceHolder = new TalraBexButtonTool("ConfigurationToolbarBullets");
            usrButtonToolConfigurationToolbarTimelinePlaceHolder = new TalraBexButtonTool("ConfigurationToolbarTimeline");
            usrButtonToolConfigurationToolbarHideUnhidePlaceHolder = new TalraBexButtonTool("ConfigurationToolbarHideUnhide");
            usrButtonToolConfigurationShowPalettePlaceHolder = new TalraBexButtonTool("ConfigurationShowPalette");

            // These two placeholders are added to the File menu, between the import and export
            // entries.
            usrButtonToolFileOutlookExportPlaceHolder = new TalraBexButtonTool("ExportToOutlook");
            usrButtonToolFileAddressBookImportPlaceHolder = new TalraBexButtonTool("ImportFromAddressBook");

            // The Reporting placeholders are placed in a different order from their creation
            // order: timeline review first, then the SetBaseline submenu, then new, open, save,
            // finalise, edit finalised and delete.
            usrMenuReporting = new TalraBexPopupMenuTool("ReportingMenu");
            usrButtonToolReportingNewPlaceHolder = new TalraBexButtonTool("ReportingNew");
            usrButtonToolReportingOpenPlaceHolder = new TalraBexButtonTool("ReportingOpen");
            usrButtonToolReportingDeletePlaceHolder = new TalraBexButtonTool("ReportingDelete");
            usrButtonToolReportingSavePlaceHolder = new TalraBexButtonTool("ReportingSave");
            usrButtonToolReportingFinalisePlaceHolder = new TalraBexButtonTool("ReportingFinalise");
            usrButtonToolReportingEditFinalisedPlaceHolder = new TalraBexButtonTool("ReportingEditFinalised");
            usrButtonToolReportingTimelineReviewPlaceHolder = new TalraBexButtonTool("ReportingTimelineReview");
            usrButtonToolReportingSetBaselinePlaceHolder = new TalraBexButtonTool("ReportingSetBaseline");
            usrButtonToolReportingSetBaselineUnassignedPlaceHolder = new TalraBexButtonTool("ReportingSetBaselineUnassigned");
            usrButtonToolReportingSetBaselineSelectedPlaceHolder = new TalraBexButtonTool("ReportingSetBaselineSelected");
            // This is the Reporting menu's placeholder for the "ReportingSetBaselineMenu" popup.
            // The three baseline entries are added to its root, usrSetBaseline.
            usrMenuSetBaseline = new TalraBexPopupMenuTool("ReportingSetBaselineMenu");

            usrMenuMeetings = new TalraBexPopupMenuTool("MeetingsMenu");
            usrButtonToolMeetingsNewAgendaPlaceHolder = new TalraBexButtonTool("MeetingsNewAgenda");
            usrButtonToolMeetingsOpenAgendaPlaceHolder = new TalraBexButtonTool("MeetingsOpenAgenda");
            usrButtonToolMeetingsAgendaTemplatePlaceHolder = new TalraBexButtonTool("MeetingsAgendaTemplate");
            usrButtonToolMeetingsNewMinutesPlaceHolder = new TalraBexButtonTool("MeetingsNewMinutes");
            // The key string here is spelled exactly as on the root
            // usrButtonToolMeetingOpenMinutes. Changing it in only one of the two places breaks
            // the link between this menu entry and its root.
            usrButtonToolMeetingsOpenMinutesPlaceHolder = new TalraBexButtonTool("MeethingsOpenMinutes");

            usrMenuTools = new TalraBexPopupMenuTool("ToolsMenu");
            usrButtonToolToolsOptionsPlaceHolder = new TalraBexButtonTool("ToolsOptions");

            // Nine numbered window slots and a MoreWindows entry are created. The slots are
            // collected into mWindowMenuItems, in order, when the Window menu is filled.
            usrMenuWindow = new TalraBexPopupMenuTool("WindowMenu");
            usrButtonToolMoreWindowsPlaceHolder = new TalraBexButtonTool("MoreWindows");
            usrButtonToolWindow1PlaceHolder = new TalraBexButtonTool("Window1");
            usrButtonToolWindow2PlaceHolder = new TalraBexButtonTool("Window2");
            usrButtonToolWindow3PlaceHolder = new TalraBexButtonTool("Window3");
            usrButtonToolWindow4PlaceHolder = new TalraBexButtonTool("Window4");
            usrButtonToolWindow5PlaceHolder = new TalraBexButtonTool("Window5");
            usrButtonToolWindow6PlaceHolder = new TalraBexButtonTool("Window6");
            usrButtonToolWindow7PlaceHolder = new TalraBexButtonTool("Window7");
            usrButtonToolWindow8PlaceHolder = new TalraBexButtonTool("Window8");
            usrButtonToolWindow9PlaceHolder = new TalraBexButtonTool("Window9");

            // The Help placeholders are placed in an order that differs from their creation order:
            // contents, report error, check for updates, about, then transfer activation, privacy
            // policy and licence agreement.
            usrMenuHelp = new TalraBexPopupMenuTool("HelpMenu");
            usrButtonToolHelpContentsPlaceHolder = new TalraBexButtonTool("HelpContents");
            usrButtonToolHelpAboutPlaceHolder = new TalraBexButtonTool("HelpAbout");
            usrButtonToolHelpReportErrorPlaceHolder = new TalraBexButtonTool("HelpReportError");
            usrButtonToolHelpCheckForUpdatesPlaceHolder = new TalraBexButtonTool("HelpCheckForUpdates");
            usrButtonToolHelpTransferActivationPlaceHolder = new TalraBexButtonTool("HelpTransferActivation");
            usrButtonToolHelpPrivacyPolicyPlaceHolder = new TalraBexButtonTool("HelpPrivacyPolicy");
            usrButtonToolHelpLicenseAgreementPlaceHolder = new TalraBexButtonTool("HelpLicenseAgreement");

            usrMenuContextPlaceHolder = new TalraBexPopupMenuTool("ContextMenu");
            // From here on the root tools are created, one object per key. Images, captions,
            // display styles and visibility are set on these roots, and each one is later added to
            // usrToolbarManager.Tools, where the placeholders above resolve to it.
            usrButtonToolNew = new TalraBexButtonTool("New");
            usrButtonToolNewWizard = new TalraBexButtonTool("NewWizard");
            usrButtonToolOpen = new TalraBexButtonTool("Open  ");
            usrButtonToolSave = new TalraBexButtonTool("Save");
            usrButtonToolPrint = new TalraBexButtonTool("Print");
            usrButtonToolPrintAdvanced = new TalraBexButtonTool("PrintAdvanced");
            usrButtonToolSendTalraBex = new TalraBexButtonTool("SendTalraBex");
            usrButtonToolSendExport = new TalraBexButtonTool("SendExport");
            usrButtonToolPrintPreview = new TalraBexButtonTool("PrintPreview");
            usrButtonToolExportFile = new TalraBexButtonTool("ExportFile");
            usrButtonToolRecentFile1 = new TalraBexButtonTool("FileRecentFile1");
            usrButtonToolRecentFile2 = new TalraBexButtonTool("FileRecentFile2");
            usrButtonToolRecentFile3 = new TalraBexButtonTool("FileRecentFile3");
            usrButtonToolRecentFile4 = new TalraBexButtonTool("FileRecentFile4");
            usrButtonToolExit = new TalraBexButtonTool("FileExit");
            usrButtonToolExport = new TalraBexButtonTool("FileExport");
            usrButtonToolSaveAs = new TalraBexButtonTool("FileSaveAs");
            usrButtonToolClose = new TalraBexButtonTool("FileClose");
            // The Appearance objects are declared up front, and each one later gets its Image from
            // an embedded resource. Some are assigned to more than one tool: the cut, copy and
            // paste appearances serve both the toolbar roots and the context menu entries.
            Infragistics.Win.Appearance appearanceNew = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceExportFile = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceOpen = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceSave = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrintPreview = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrint = new Infragistics.Win.Appearance();
            // usrFileSendMenu is the root of the "Send" popup. Its items are the SendTalraBex and
            // SendExport placeholders, added just after the export icon is loaded.
            usrFileSendMenu = new TalraBexPopupMenuTool("Send");
            usrButtonToolCut = new TalraBexButtonTool("Cut");
            usrButtonToolCopy = new TalraBexButtonTool("Copy");
            usrButtonToolCopyBullets = new TalraBexButtonTool("CopyBullets");
            usrButtonToolPaste = new TalraBexButtonTool("Paste");
            usrButtonToolUndo = new TalraBexButtonTool("Undo");
            usrButtonToolRedo = new TalraBexButtonTool("Redo");
            usrButtonToolFind = new TalraBexButtonTool("EditFind");
            usrButtonToolReplace = new TalraBexButtonTool("EditReplace");
            usrButtonToolDelete = new TalraBexButtonTool("EditDelete");
            Infragistics.Win.Appearance appearanceEditUndo = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceEditRedo = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceEditCut = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceEditCopy = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceEditPaste = new Infragistics.Win.Appearance();
            usrButtonToolPreviousView = new TalraBexButtonTool("PreviousView");
            usrButtonToolNextView = new TalraBexButtonTool("NextView");
            Infragistics.Win.Appearance appearanceNext = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrevious = new Infragistics.Win.Appearance();
            // The bold, italic and underline roots use the custom state button class, while their
            // placeholders on the Formatting toolbar are the library's StateButtonTool. The keys
            // "Bold", "Italics" and "Underline" join them.
            usrStateButtonBold = new TalraBexStateButton("Bold");
            usrStateButtonItalics = new TalraBexStateButton("Italics");
            usrStateButtonUnderline = new TalraBexStateButton("Underline");
            usrButtonToolFormatText = new TalraBexButtonTool("FormatText");
            usrButtonToolIncreaseFontSize = new TalraBexButtonTool("IncreaseFontSize");
            usrButtonToolDecreaseFontSize = new TalraBexButtonTool("DecreaseFontSize");
            // These are the roots for the FontSize and FontColour placeholders. usrFontColour is
            // given its starting colour from the custom settings before the colour menu items are
            // updated.
            usrFontSize = new TalraBexFontSizeTool("FontSize");
            usrFontColour = new TalraBexPopupColourPicker("FontColour");
            Infragistics.Win.ValueListItem valueListItemArial = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItemTahoma = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItemTimesNewRoman = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItemVerdana = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItemCourier = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItemCalibri = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceFontColour = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceBold = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceFormatText = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceItalics = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceUnderline = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceIncreaseFontSize = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDecreaseFontSize = new Infragistics.Win.Appearance();
            usrButtonToolBulletMoveToTop = new TalraBexButtonTool("MoveToTop");
            usrButtonToolBulletMoveToBottom = new TalraBexButtonTool("MoveToBottom");
            usrButtonToolBulletMoveUp = new TalraBexButtonTool("MoveUp");
            usrButtonToolBulletMoveDown = new TalraBexButtonTool("MoveDown");
            usrButtonToolBulletIndent = new TalraBexButtonTool("Indent");
            usrButtonToolBulletOutdent = new TalraBexButtonTool("Outdent");
            Infragistics.Win.Appearance appearanceMoveToTop = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceMoveToBottom = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceMoveUp = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceMoveDown = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceBulletDropDown = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceNumberDropDown = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceBulletIndent = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceBulletOutdent = new Infragistics.Win.Appearance();
            usrButtonToolSortAZ = new TalraBexButtonTool("SortAZ");
            usrButtonToolSortZA = new TalraBexButtonTool("SortZA");
            usrButtonToolRemoveSort = new TalraBexButtonTool("RemoveSort");
            usrButtonToolFilter = new TalraBexButtonTool("FilterDialogue");
            usrButtonToolRemoveFilter = new TalraBexButtonTool("RemoveFilters");
            Infragistics.Win.Appearance appearanceFilter = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceFilterClear = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceRemoveSorts = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceSortAZ = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceSortZA = new Infragistics.Win.Appearance();
            usrButtonToolTimelineStandard = new TalraBexButtonTool("TimelineStandard");
            usrButtonToolActionList1Week = new TalraBexButtonTool("ActionListOneWeek");
            usrButtonToolActionList7DayWeek = new TalraBexButtonTool("ActionListSevenDayWeek");
            usrButtonToolActionList4Week = new TalraBexButtonTool("ActionListFourWeeks");
            usrButtonToolHide = new TalraBexButtonTool("Hide");
            usrButtonToolUnhide = new TalraBexButtonTool("Unhide");

            // These are the roots of the eight interlaced views. The display style of each is
            // forced to text only further down, so they show their captions without images both in
            // the Management popup and under Go To.
            usrButtonToolTimelineInterlacedMeetings = new TalraBexButtonTool("InterlacedMeetings");
            usrButtonToolTimelineInterlacedMilestones = new TalraBexButtonTool("InterlacedMilestones");
            usrButtonToolTimelineInterlacedMeetingsMilestones = new TalraBexButtonTool("InterlacedMeetingsMilestones");
            usrButtonToolTimelineInterlacedOutputs = new TalraBexButtonTool("InterlacedOutputs");
            usrButtonToolTimelineInterlacedSuccessMetrics = new TalraBexButtonTool("InterlacedSuccessMetrics");
            usrButtonToolTimelineInterlacedBudget = new TalraBexButtonTool("InterlacedBudget");
            usrButtonToolTimelineInterlacedDeliverables = new TalraBexButtonTool("InterlacedDeliverables");
            usrButtonToolTimelineInterlacedKeyIssues = new TalraBexButtonTool("InterlacedKeyIssues");

            // These are the roots of the two Management toolbar popups. Their captions, images and
            // items are set after the manager's properties, and the toolbar placeholders keyed
            // "TimelineInterlaced" and "ActionListViews" show these roots.
            usrMenuInterlacedTimeline = new TalraBexPopupMenuTool("TimelineInterlaced");
            usrMenuActionList = new TalraBexPopupMenuTool("ActionListViews");


            usrButtonToolGoToProjectDirection = new TalraBexButtonTool("GoToProjectDirection");
            // usrGoToTimelineMenu is the root of the GoToTimeline popup. The two objects created
            // next are instances placed inside it. Because usrTimelineInterlacedMenu reuses the
            // "TimelineInterlaced" key, the interlaced popup appears both on the Management
            // toolbar and under Go To, with the same items.
            usrGoToTimelineMenu = new TalraBexPopupMenuTool("GoToTimeline");
            usrStandardTimelinePlaceHolder = new TalraBexButtonTool("TimelineStandard");
            usrTimelineInterlacedMenu = new TalraBexPopupMenuTool("TimelineInterlaced");
            usrButtonToolGoToTimelineReview = new TalraBexButtonTool("GoToTimelineReview");
            usrButtonToolGoToActivityGroupDetail = new TalraBexButtonTool("GoToActivityGroupDetail");
            usrButtonToolGoToActivityGroupSummary = new TalraBexButtonTool("GoToActivityGroupSummary");
            usrButtonToolGoToActionList = new TalraBexButtonTool("GoToActionList");
            usrButtonToolGoToActionListOverTime = new TalraBexButtonTool("GoToALOT");
            usrButtonToolGoToContactList = new TalraBexButtonTool("GoToContactList");
            usrButtonToolGoToTeamAvailability = new TalraBexButtonTool("GoToTeamAvailability");
            usrButtonToolGoToWorkloadAnalysis = new TalraBexButtonTool("GoToWorkloadAnalysis");
            usrButtonToolGoToProjectOrganisation = new TalraBexButtonTool("GoToPOC");
            usrButtonToolGoToResponsibilities = new TalraBexButtonTool("GoToResponsibilities");
            usrButtonToolGoToRiskAnalysis = new TalraBexButtonTool("GoToRiskAnalysis");
            usrButtonToolGoToIssueLog = new TalraBexButtonTool("GoToIssueLog");
            usrButtonToolGoToTitlePage = new TalraBexButtonTool("GoToTitlePage");
            usrButtonToolGoToNetworkDiagram = new TalraBexButtonTool("GoToNetworkDiagram");

            Infragistics.Win.Appearance appearanceStandardTimeline = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceHide = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceUnhide = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceInterlacedTimeline = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceActionList = new Infragistics.Win.Appearance();

            usrButtonToolInsertActivityGroup = new TalraBexButtonTool("InsertActivityGroup");
            usrButtonToolInsertMeeting = new TalraBexButtonTool("InsertMeeting");
            usrButtonToolInsertMilestone = new TalraBexButtonTool("InsertMilestone");
            usrButtonToolInsertAction = new TalraBexButtonTool("InsertAction");
            // The dependency connector and risk roots have no placeholder on any menu or toolbar
            // built here. Both are also set invisible in the start-specific block.
            usrButtonToolInsertDependency = new TalraBexButtonTool("InsertDependencyConnector");
            usrButtonToolInsertContact = new TalraBexButtonTool("InsertContact");
            usrButtonToolInsertRisk = new TalraBexButtonTool("InsertRisk");
            usrButtonToolInsertIssue = new TalraBexButtonTool("InsertIssue");
            usrButtonToolConfigurationPageHeader = new TalraBexButtonTool("ConfigurationPageHeader");
            usrButtonToolConfigurationPageBody = new TalraBexButtonTool("ConfigurationPageBody");
            usrButtonToolConfigurationFormat = new TalraBexButtonTool("ConfigurationFormatText");
            usrConfigurationSort = new TalraBexPopupMenuTool("ConfigurationSort");
            // usrMenuMoveItem is the Configuration menu's instance of the "ConfigurationMove"
            // popup. Its items are added to the root usrConfigurationMoveItemMenu, created a few
            // lines below with the same key.
            usrMenuMoveItem = new TalraBexPopupMenuTool("ConfigurationMove");
            usrButtonToolEditHide = new TalraBexButtonTool("ConfigurationHide");
            usrButtonToolEditUnhide = new TalraBexButtonTool("ConfigurationUnhide");
            usrButtonToolFileExportCSV = new TalraBexButtonTool("ConfigurationExportCSV");
            usrButtonToolConfigurationMerge = new TalraBexButtonTool("ConfigurationMergeAGs");
            usrButtonToolGridSort = new TalraBexButtonTool("ConfigurationGridSort");
            usrButtonToolConfigurationSortApplyUDSO = new TalraBexButtonTool("ConfigurationApplyUDSO");
            usrButtonToolConfigurationSortSaveUDSO = new TalraBexButtonTool("ConfigurationSaveUDSO");
            usrConfigurationMoveItemMenu = new TalraBexPopupMenuTool("ConfigurationMove");
            usrButtonToolConfigurationSortMoveItemToTop = new TalraBexButtonTool("ConfigurationToTop");
            usrButtonToolConfigurationSortMoveItemUp = new TalraBexButtonTool("ConfigurationMoveUp");
            usrButtonToolConfigurationSortMoveItemDown = new TalraBexButtonTool("ConfigurationMoveDown");
            usrButtonToolConfigurationSortMoveItemToBottom = new TalraBexButtonTool("ConfigurationToBottom");
            // This is the root of the "ConfigurationToolbars" popup. Its four toggle roots for
            // Standard, Formatting, BulletOrganisation and Management are cross-linked through Tag
            // with those toolbars after EndInit.
            usrMenuEditToolbars = new TalraBexPopupMenuTool("ConfigurationToolbars");
            usrButtonToolConfigurationToolbarStandard = new TalraBexButtonTool("ConfigurationToolbarStandard");
            usrButtonToolConfigurationToolbarFormatting = new TalraBexButtonTool("ConfigurationToolbarFormatting");
            usrButtonToolConfigurationToolbarBullets = new TalraBexButtonTool("ConfigurationToolbarBullets");
            usrButtonToolConfigurationToolbarTimeline = new TalraBexButtonTool("ConfigurationToolbarTimeline");
            
            usrButtonToolFileOutlookExport = new TalraBexButtonTool("ExportToOutlook");
            usrButtonToolFileAddressBookImport = new TalraBexButtonTool("ImportFromAddressBook");

            usrButtonToolReportingNew = new TalraBexButtonTool("ReportingNew");
            usrButtonToolReportingOpen = new TalraBexButtonTool("ReportingOpen");
            usrButtonToolReportingFinalise = new TalraBexButtonTool("ReportingFinalise");
            usrButtonToolReportingEditFinalised = new TalraBexButtonTool("ReportingEditFinalised");
            usrButtonToolReportingDelete = new TalraBexButtonTool("ReportingDelete");
            usrButtonToolReportingSave = new TalraBexButtonTool("ReportingSave");
            usrButtonToolReportingTimelineReview = new TalraBexButtonTool("ReportingTimelineReview");

            // This is the root of the set baseline popup. Its three entries are added to it by
            // object further down, so the Reporting menu's usrMenuSetBaseline instance shows them.
            usrSetBaseline = new TalraBexPopupMenuTool("ReportingSetBaselineMenu");
            usrButtonToolReportingSetBaseline = new TalraBexButtonTool("ReportingSetBaseline");
            usrButtonToolReportingSetBaselineUnassigned = new TalraBexButtonTool("ReportingSetBaselineUnassigned");
            usrButtonToolReportingSetBaselineSelected = new TalraBexButtonTool("ReportingSetBaselineSelected");

            usrButtonToolMeetingNewAgenda = new TalraBexButtonTool("MeetingsNewAgenda");
            usrButtonToolMeetingOpenAgenda = new TalraBexButtonTool("MeetingsOpenAgenda");
            usrButtonToolMeetingAgendaTemplate = new TalraBexButtonTool("MeetingsAgendaTemplate");
            usrButtonToolMeetingNewMinutes = new TalraBexButtonTool("MeetingsNewMinutes");
            usrButtonToolMeetingOpenMinutes = new TalraBexButtonTool("MeethingsOpenMinutes");

            usrButtonToolToolsOptions = new TalraBexButtonTool("ToolsOptions");

            usrButtonToolMoreWindows = new TalraBexButtonTool("MoreWindows");
            usrButtonToolWindow1 = new TalraBexButtonTool("Window1");
            usrButtonToolWindow2 = new TalraBexButtonTool("Window2");
            usrButtonToolWindow3 = new TalraBexButtonTool("Window3");
            usrButtonToolWindow4 = new TalraBexButtonTool("Window4");
            usrButtonToolWindow5 = new TalraBexButtonTool("Window5");
            usrButtonToolWindow6 = new TalraBexButtonTool("Window6");
            usrButtonToolWindow7 = new TalraBexButtonTool("Window7");
            usrButtonToolWindow8 = new TalraBexButtonTool("Window8");
            usrButtonToolWindow9 = new TalraBexButtonTool("Window9");

            usrButtonToolHelpContents = new TalraBexButtonTool("HelpContents");
            usrButtonToolHelpAbout = new TalraBexButtonTool("HelpAbout");
            usrButtonToolHelpReportError = new TalraBexButtonTool("HelpReportError");
            usrButtonToolHelpCheckForUpdates = new TalraBexButtonTool("HelpCheckForUpdates");
            usrButtonToolHelpTransferActivation = new TalraBexButtonTool("HelpTransferActivation");
            usrButtonToolHelpPrivacyPolicy = new TalraBexButtonTool("HelpPrivacyPolicy");
            usrButtonToolHelpLicenseAgreement = new TalraBexButtonTool("HelpLicenseAgreement");

            // The context menu tools are created only as root tools, with no placeholders. The
            // submenu popups among them are filled by key with AddToolRange once they belong to
            // the manager.
            usrMenuContext = new TalraBexPopupMenuTool("ContextMenu");
            usrMenuContextCut = new TalraBexButtonTool("ContextMenuCut");
            usrMenuContextCopy = new TalraBexButtonTool("ContextMenuCopy");
            usrMenuContextCopyBullets = new TalraBexButtonTool("ContextMenuCopyBullets");
            usrMenuContextPaste = new TalraBexButtonTool("ContextMenuPaste");
            usrMenuContextDelete = new TalraBexButtonTool("ContextMenuDelete");
            usrMenuContextAddSubMenu = new TalraBexPopupMenuTool("ContextMenuAddSubMenu");
            usrMenuContextAddMeeting = new TalraBexButtonTool("ContextMenuAddMeeting");
            usrMenuContextAddMilestone = new TalraBexButtonTool("ContextMenuAddMilestone");
            usrMenuContextAddAG = new TalraBexButtonTool("ContextMenuAddActivityGroup");
            usrMenuContextAddAction = new TalraBexButtonTool("ContextMenuAddAction");
            usrMenuContextAddContact = new TalraBexButtonTool("ContextMenuAddContact");
            usrMenuContextAddIssue = new TalraBexButtonTool("ContextMenuAddIssue");
            usrMenuContextAddActionPoint = new TalraBexButtonTool("ContextMenuAddActionPoint");
            usrMenuContextColourAG = new TalraBexPopupMenuTool("ContextMenuColourActivityGroup");
            // These are the eight activity group colour entries. They are filled into the
            // "ContextMenuColourActivityGroup" submenu by key. UpdateColourMenuItemColours is
            // called only after they have been created.
            usrMenuContextColourAGOption1 = new TalraBexButtonTool("ContextMenuAGColour1");
            usrMenuContextColourAGOption2 = new TalraBexButtonTool("ContextMenuAGColour2");
            usrMenuContextColourAGOption3 = new TalraBexButtonTool("ContextMenuAGColour3");
            usrMenuContextColourAGOption4 = new TalraBexButtonTool("ContextMenuAGColour4");
            usrMenuContextColourAGOption5 = new TalraBexButtonTool("ContextMenuAGColour5");
            usrMenuContextColourAGOption6 = new TalraBexButtonTool("ContextMenuAGColour6");
            usrMenuContextColourAGOption7 = new TalraBexButtonTool("ContextMenuAGColour7");
            usrMenuContextColourAGOption8 = new TalraBexButtonTool("ContextMenuAGColour8");
            usrMenuContextHide = new TalraBexButtonTool("ContextMenuHide");
            usrMenuContextChangeObjectType = new TalraBexButtonTool("ContextMenuChangeObjectType");
            usrMenuContextSortSubMenu = new TalraBexPopupMenuTool("ContextMenuSort");
            usrMenuContextSortDialogue = new TalraBexButtonTool("ContextMenuSortDialogue");
            usrMenuContextSaveUDSO = new TalraBexButtonTool("ContextMenuSaveUDSO");
            usrMenuContextApplyUDSO = new TalraBexButtonTool("ContextMenuApplyUDSO");
            usrMenuContextMoveSubMenu = new TalraBexPopupMenuTool("ContextMenuMoveItem");
            usrMenuContextMoveToTop = new TalraBexButtonTool("ContextMenuMoveItemToTop");
            usrMenuContextMoveUp = new TalraBexButtonTool("ContextMenuMoveItemUp");
            usrMenuContextMoveDown = new TalraBexButtonTool("ContextMenuMoveItemDown");
            usrMenuContextMoveToBottom = new TalraBexButtonTool("ContextMenuMoveItemToBottom");
            usrMenuContextFormatDialogue = new TalraBexButtonTool("ContextMenuFormatDialogue");
            usrMenuContextFormatBodyDialogue = new TalraBexButtonTool("ContextMenuFormatBodyDialogue");
            usrMenuContextFormatHeaderDialogue = new TalraBexButtonTool("ContextMenuFormatHeaderDialogue");
            usrMenuContextAgendaAndMinutesSubMenu = new TalraBexPopupMenuTool("ContextMenuAgendaAndMinutes");
            usrMenuContextCreateAgenda = new TalraBexButtonTool("ContextMenuCreateAgenda");
            usrMenuContextOpenAgenda = new TalraBexButtonTool("ContextMenuOpenAgenda");
            usrMenuContextNewMinutes = new TalraBexButtonTool("ContextMenuNewMinutes");
            usrMenuContextViewMinutes = new TalraBexButtonTool("ContextMenuViewMinutes");
            usrMenuContextDeleteTimelineRow = new TalraBexButtonTool("ContextMenuDeleteTimelineRow");
            usrMenuContextAddTimelineRow = new TalraBexButtonTool("ContextMenuAddTimelineRow");
            usrMenuContextUnhide = new TalraBexButtonTool("ContextMenuUnhide");
            usrMenuContextFormatTimescale = new TalraBexButtonTool("ContextMenuFormatTimescale");
            usrMenuContextChangeAGStatusPerformance = new TalraBexButtonTool("ContextMenuChangeAGStatusPerformance");
            usrMenuContextChangeAGDates = new TalraBexButtonTool("ContextMenuChangeAGDates");
            usrMenuContextChangeBaselineDates = new TalraBexButtonTool("ContextMenuChangeBaselineDates");
            usrMenuContextChangeEventDates = new TalraBexButtonTool("ContextMenuChangeEventDates");
            usrMenuContextALOTEditItem = new TalraBexButtonTool("ContextMenuEditItemIdentifier");
            usrMenuContextFormatText = new TalraBexButtonTool("ContextMenuFormatTextIdentifier");
            usrMenuContextFormatBulletText = new TalraBexButtonTool("ContextMenuFormatBulletTextIdentifier");
            usrMenuContextGoToAGD = new TalraBexButtonTool("ContextMenuGoToAGDIdentifier");
            usrMenuContextGoToContact = new TalraBexButtonTool("ContextMenuGoToContactIdentifier");
            usrMenuContextClearBulletBox = new TalraBexButtonTool("ContextMenuClearBulletBoxIndentifier");
            usrMenuContextFormatBulletBox = new TalraBexButtonTool("ContextMenuFormatBulletBoxIdentifier");
            usrMenuContextSortAZ = new TalraBexButtonTool("ContextMenuSortAZIdentifier");
            usrMenuContextSortZA = new TalraBexButtonTool("ContextMenuSortZAIdentifier");
            usrMenuContextOutlookExport = new TalraBexButtonTool("ContextMenuOutlookExportIdentifier");
            usrMenuContextOutlookAGExport = new TalraBexPopupMenuTool("ContextMenuOutlookExportAGIdentifier");
            // The three date entries' keys must match, letter for letter, the strings later passed
            // to AddToolRange for the export-by-date submenu. This includes the spelling of the
            // StartDate key.
            usrMenuContextOutlookAGExportStartDate = new TalraBexButtonTool("ContextMenuOutlookExportStartDateIndentifier");
            usrMenuContextOutlookAGExportEndDate = new TalraBexButtonTool("ContextMenuOutlookExportEndDateIdentifier");
            usrMenuContextOutlookAGExportBothDates = new TalraBexButtonTool("ContextMenuOutlookExportBothDatesIdentifier");
            usrMenuContextOutlookImportAddresses = new TalraBexButtonTool("ContextMenuOutlookImportAddressesIdentifier");
            usrMenuContextReportEditAGs = new TalraBexButtonTool("ContextMenuStatusReportEditAGIdentifier");
            usrMenuContextReportEditMilestones = new TalraBexButtonTool("ContextMenuStatusReportEditEventsIdentifier");
            usrMenuContextReportEditDates = new TalraBexButtonTool("ContextMenuStatusReportEditDatesIdentifier");
            usrMenuContextReportEditReport = new TalraBexButtonTool("ContextMenuStatusReportEditReportIdentifier");
            usrMenuContextReportFinaliseReport = new TalraBexButtonTool("ContextMenuStatusReportFinaliseReportIdentifier");
            usrMenuContextReportSaveAsDraft = new TalraBexButtonTool("ContextMenuStatusReportSaveAsDraftIdentifier");
            usrMenuContextMergeAGs = new TalraBexButtonTool("ContextMenuMergeAGsIdentifier");
            usrMenuContextPrint = new TalraBexButtonTool("ContextMenuPrintIdentifier");
            usrMenuContextExportSubMenu = new TalraBexPopupMenuTool("ContextMenuExportSubMenuIdentifier");
            usrMenuContextExport = new TalraBexButtonTool("ContextMenuExportIdentifier");
            usrMenuContextSendExport = new TalraBexButtonTool("ContextMenuSendExportIdentifier");
            usrMenuContextExportCSV = new TalraBexButtonTool("ContextMenuExportCSVIdentifier");

            // Create the UltraToolbarsManager, which will manage all of the toolbars and menus
            usrToolbarManager = new UltraToolbarsManager(this.components);
            ((System.ComponentModel.ISupportInitialize)usrToolbarManager).BeginInit();

            // BeginInit, called just above, puts the live manager into initialisation mode until
            // the EndInit after the dock areas are added. Toolbars, tools and dock areas are
            // attached as one batch, and the placeholders are matched to roots by key when
            // initialisation ends.
            usrToolbarManager.DesignerFlags = 1;
            // The form hosts docking. The dock areas created further down are added to this same
            // form's Controls, and each area is bound to this manager.
            usrToolbarManager.DockWithinContainer = this;
            usrToolbarManager.ImageListSmall = this.imageListToolBar;
            // Silver pixels in tool images are drawn transparent. Icons that use silver as their
            // background blend with the toolbar, and silver inside an icon would also disappear.
            usrToolbarManager.ImageTransparentColor = System.Drawing.Color.Silver;
            // With RuntimeCustomizationOptions set to None, the user cannot customise the toolbars
            // through the manager's built-in options. The only toolbar state that persists across
            // runs is what the saved XML restores.
            usrToolbarManager.RuntimeCustomizationOptions = RuntimeCustomizationOptions.None;
            // The manager is set to a 500 millisecond menu expansion delay and the Office 2003
            // visual style. Operating system themes are also allowed, where the manager uses them.
            usrToolbarManager.ShowFullMenusDelay = 500;
            usrToolbarManager.Style = ToolbarStyle.Office2003;
            usrToolbarManager.UseOsThemes = DefaultableBoolean.True;

            // The toolbars are added while their placeholders still have no roots in
            // usrToolbarManager.Tools, because the roots are added much later. This works only
            // because the manager stays in initialisation mode until EndInit.
            usrToolbarManager.Toolbars.AddRange(new UltraToolbar[] {
				usrToolbarStandard,
				usrToolbarFormatting,
				usrToolbarBullets,
				usrToolbarManagement,
				usrToolbarMainMenu});
            // These manager-wide settings leave only the top edge, plus floating, for every
            // toolbar. This is why only the top dock area is given height further down. The main
            // menu bar also turns off floating in its own Settings.
            usrToolbarManager.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            usrToolbarManager.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            usrToolbarManager.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;

            // Create Custom Icons, might as well just use the toolbars one
            System.Reflection.Assembly MyAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            // Each icon is read from an embedded resource whose name is the default namespace,
            // then the folder, then the file name. GetManifestResourceStream returns null for a
            // name that is not embedded, and the Bitmap constructor then throws, which ends the
            // whole build.
            appearanceNew.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.New.png"));
            // The appearance goes on the root tool's SharedProps, so the same image shows wherever
            // the key is placed. For "New" that is the Standard toolbar button and the File menu
            // entry.
            this.usrButtonToolNew.SharedProps.AppearancesSmall.Appearance = appearanceNew;

            appearanceOpen.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Open.png"));
            this.usrButtonToolOpen.SharedProps.AppearancesSmall.Appearance = appearanceOpen;

            appearanceSave.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Save.png"));
            this.usrButtonToolSave.SharedProps.AppearancesSmall.Appearance = appearanceSave;

            appearancePrint.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Print.png"));
            this.usrButtonToolPrint.SharedProps.AppearancesSmall.Appearance = appearancePrint;

            appearancePrintPreview.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Preview.png"));
            this.usrButtonToolPrintPreview.SharedProps.AppearancesSmall.Appearance = appearancePrintPreview;

            // The cut image is loaded here but assigned to usrButtonToolCut only after the Send
            // submenu is filled. The two steps do not depend on each other.
            appearanceEditCut.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Cut.png"));

            appearanceExportFile.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.ExportFile.png"));
            this.usrButtonToolExportFile.SharedProps.AppearancesSmall.Appearance = appearanceExportFile;

            // The Send submenu is filled with the placeholder tools keyed "SendTalraBex" and
            // "SendExport".
            usrFileSendMenu.Tools.AddRange(new ToolBase[] { usrButtonToolFileSendTalraBexPlaceHolder, usrButtonToolFileSendExportPlaceHolder });

            // The cut appearance is shared: it also goes on the context menu's cut entry, so both
            // show one image object.
            this.usrButtonToolCut.SharedProps.AppearancesSmall.Appearance = appearanceEditCut;

            appearanceEditCopy.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Copy.png"));
            this.usrButtonToolCopy.SharedProps.AppearancesSmall.Appearance = appearanceEditCopy;

            appearanceEditPaste.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Paste.png"));
            this.usrButtonToolPaste.SharedProps.AppearancesSmall.Appearance = appearanceEditPaste;

            appearanceEditUndo.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Undo.png"));
            this.usrButtonToolUndo.SharedProps.AppearancesSmall.Appearance = appearanceEditUndo;

            appearanceEditRedo.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Redo.png"));
            this.usrButtonToolRedo.SharedProps.AppearancesSmall.Appearance = appearanceEditRedo;

            // The Forward and Back images go on the next and previous view roots. They therefore
            // appear on the Management toolbar buttons and on the matching Go To menu entries.
            appearanceNext.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Forward.png"));
            this.usrButtonToolNextView.SharedProps.AppearancesSmall.Appearance = appearanceNext;

            appearancePrevious.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Back.png"));
            this.usrButtonToolPreviousView.SharedProps.AppearancesSmall.Appearance = appearancePrevious;

            // Build tool chain for the toolbars menu item on the Edit menu.

            usrMenuEditToolbars.Tools.AddRange(new ToolBase[]
                {   usrButtonToolConfigurationToolbarStandardPlaceHolder,
                    usrButtonToolConfigurationToolbarCopyPastePlaceHolder, 
                    usrButtonToolConfigurationToolbarFormattingPlaceHolder,
                    usrButtonToolConfigurationToolbarBulletsPlaceHolder, 
                    usrButtonToolConfigurationToolbarTimelinePlaceHolder,
                    usrButtonToolConfigurationToolbarHideUnhidePlaceHolder});

            // TextOnlyAlways makes these eight views show only their caption, never an image, in
            // every menu where their keys are placed.
            this.usrButtonToolTimelineInterlacedMeetings.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedMilestones.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedMeetingsMilestones.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedOutputs.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedSuccessMetrics.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedBudget.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedDeliverables.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            this.usrButtonToolTimelineInterlacedKeyIssues.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

            // The interlaced popup root gets its own image and its caption from StringCache.
            // DefaultForToolType then lets it show image and text the way a popup normally does on
            // a toolbar.
            appearanceInterlacedTimeline.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.TLInterlaced.png"));
            this.usrMenuInterlacedTimeline.SharedProps.AppearancesSmall.Appearance = appearanceInterlacedTimeline;
            this.usrMenuInterlacedTimeline.SharedProps.Caption = StringCache.Instance["InterlacedTimelineCaption"];
            this.usrMenuInterlacedTimeline.SharedProps.DisplayStyle = ToolDisplayStyle.DefaultForToolType;
            // The menu order here differs from the creation order: key issues and deliverables
            // come before success metrics and budget. Keys are resolved individually, so
            // reordering this array changes only the visible order.
            usrMenuInterlacedTimeline.Tools.AddRange(new ToolBase[] { usrButtonToolMeetingsPlaceHolder,
                                                                     usrButtonToolMilestonesPlaceHolder,
                                                                     usrButtonToolMeetingsMilestonesPlaceHolder,
                                                                     usrButtonToolOutputsPlaceHolder,
                                                                     usrButtonToolKeyIssuesPlaceHolder,
                                                                     usrButtonToolDeliverablesPlaceHolder,
                                                                     usrButtonToolSuccessMetricsPlaceHolder,
                                                                     usrButtonToolBudgetPlaceHolder,});

            // Action List 
            appearanceActionList.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.ALoT.png"));
            // The action list popup reuses the navigation bar's caption key, so both show the same
            // text from StringCache.
            this.usrMenuActionList.SharedProps.AppearancesSmall.Appearance = appearanceActionList;
            this.usrMenuActionList.SharedProps.Caption = StringCache.Instance["NavBarActionListOverTimeCaption"];
            this.usrMenuActionList.SharedProps.DisplayStyle = ToolDisplayStyle.DefaultForToolType;
            usrMenuActionList.Tools.AddRange(new ToolBase[]   {usrButtonToolActionList1WeekPlaceHolder,
                                                               usrButtonToolActionList7DayWeekPlaceHolder,
                                                               usrButtonToolActionList4WeekPlaceHolder});

            // This popup holds the standard timeline, the interlaced popup instance and the review
            // entry. Any item added to usrMenuInterlacedTimeline also appears here through the
            // shared key.
            usrGoToTimelineMenu.Tools.AddRange(new ToolBase[] { usrStandardTimelinePlaceHolder, 
                                                                usrTimelineInterlacedMenu,
                                                                usrButtonToolGoToTimelineReviewModePlaceHolder });

            // The sort submenu is filled on the root usrConfigurationSort. The Configuration menu
            // shows it through the usrMenuConfigurationSort instance with the same key.
            usrConfigurationSort.Tools.AddRange(new ToolBase[] {usrButtonToolGridSortPlaceHolder, 
                                                                usrButtonToolApplyUDSOPlaceHolder, 
                                                                usrButtonToolSaveUDSOPlaceHolder});

            // The move submenu is filled on the root usrConfigurationMoveItemMenu. The
            // Configuration menu shows it through usrMenuMoveItem, which carries the same
            // "ConfigurationMove" key.
            usrConfigurationMoveItemMenu.Tools.AddRange(new ToolBase[]  {usrButtonToolConfigurationMoveToTopPlaceHolder,
                                                                         usrButtonToolConfigurationMoveUpPlaceHolder,
                                                                         usrButtonToolConfigurationMoveDownPlaceHolder,
                                                                         usrButtonToolConfigurationMoveToBottomPlaceHolder
                                                                        });


            // The three baseline entries fill the root usrSetBaseline, which the Reporting menu
            // shows through usrMenuSetBaseline.
            usrSetBaseline.Tools.AddRange(new ToolBase[] { usrButtonToolReportingSetBaselinePlaceHolder, 
                                                           usrButtonToolReportingSetBaselineUnassignedPlaceHolder, 
                                                           usrButtonToolReportingSetBaselineSelectedPlaceHolder });
            #endregion

            #region Toolbar Buttons

            // The Bold, Italics and Underline images go on the custom state button roots. The
            // StateButtonTool placeholders on the Formatting toolbar display them through their
            // keys.
            appearanceBold.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Bold.png"));
            usrStateButtonBold.SharedProps.AppearancesSmall.Appearance = appearanceBold;

            appearanceFormatText.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.FormatText.png"));
            this.usrButtonToolFormatText.SharedProps.AppearancesSmall.Appearance = appearanceFormatText;

            appearanceItalics.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Italic.png"));
            this.usrStateButtonItalics.SharedProps.AppearancesSmall.Appearance = appearanceItalics;

            appearanceUnderline.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Underline.png"));
            this.usrStateButtonUnderline.SharedProps.AppearancesSmall.Appearance = appearanceUnderline;

            appearanceIncreaseFontSize.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.IncreaseFontSize.png"));
            this.usrButtonToolIncreaseFontSize.SharedProps.AppearancesSmall.Appearance = appearanceIncreaseFontSize;

            appearanceDecreaseFontSize.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.DecreaseFontSize.png"));
            this.usrButtonToolDecreaseFontSize.SharedProps.AppearancesSmall.Appearance = appearanceDecreaseFontSize;

            appearanceMoveToTop.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.MoveTop.png"));
            this.usrButtonToolBulletMoveToTop.SharedProps.AppearancesSmall.Appearance = appearanceMoveToTop;

            appearanceMoveToBottom.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.MoveBottom.png"));
            this.usrButtonToolBulletMoveToBottom.SharedProps.AppearancesSmall.Appearance = appearanceMoveToBottom;

            appearanceMoveUp.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.MoveUp.png"));
            this.usrButtonToolBulletMoveUp.SharedProps.AppearancesSmall.Appearance = appearanceMoveUp;

            appearanceMoveDown.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.MoveDown.png"));
            this.usrButtonToolBulletMoveDown.SharedProps.AppearancesSmall.Appearance = appearanceMoveDown;

            // The indent and outdent images are set on the bullet roots. They are seen on the
            // Formatting toolbar, where the Indent and Outdent placeholders sit.
            appearanceBulletIndent.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.IndentIncrease.png"));
            this.usrButtonToolBulletIndent.SharedProps.AppearancesSmall.Appearance = appearanceBulletIndent;

            appearanceBulletOutdent.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.IndentDecrease.png"));
            this.usrButtonToolBulletOutdent.SharedProps.AppearancesSmall.Appearance = appearanceBulletOutdent;

            appearanceStandardTimeline.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.TLStandard.png"));
            this.usrButtonToolTimelineStandard.SharedProps.AppearancesSmall.Appearance = appearanceStandardTimeline;

            // The Hide and Unhide images go on the roots shown on the Formatting toolbar. The Edit
            // menu's hide and unhide entries use different keys, ConfigurationHide and
            // ConfigurationUnhide, and so do not receive these images.
            appearanceHide.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.Hide.png"));
            this.usrButtonToolHide.SharedProps.AppearancesSmall.Appearance = appearanceHide;

            appearanceUnhide.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.UnHide.png"));
            this.usrButtonToolUnhide.SharedProps.AppearancesSmall.Appearance = appearanceUnhide;

            // Ensure the font picker is set up
            usrFontColour.SelectedColor = CustomSettings.Colours.DefaultItemText;

            // The font colour picker gets its image after its starting colour has been set.
            // DefaultForToolType keeps the picker's normal appearance for its tool type.
            appearanceFontColour.Image = new Bitmap(MyAssembly.GetManifestResourceStream("TalraBex.GUI.Icons.FormatFont.png"));
            this.usrFontColour.SharedProps.AppearancesSmall.Appearance = appearanceFontColour;

            this.usrFontColour.SharedProps.DisplayStyle = ToolDisplayStyle.DefaultForToolType;

            // UpdateColourMenuItemColours and SetUpToolbarText run while the manager is still in
            // initialisation mode, after every root tool they could touch has been created.
            this.UpdateColourMenuItemColours();

            // The context menu's cut, copy and paste reuse the same Appearance objects as the
            // toolbar roots. Changing one of these appearances later changes both places.
            this.usrMenuContextCut.SharedProps.AppearancesSmall.Appearance = appearanceEditCut;
            this.usrMenuContextCopy.SharedProps.AppearancesSmall.Appearance = appearanceEditCopy;
            this.usrMenuContextPaste.SharedProps.AppearancesSmall.Appearance = appearanceEditPaste;

            this.SetUpToolbarText();

            #endregion

            #region File Menu
            // Create the toolbar tools for the file menu
            this.usrMenuFile.DropDownArrowStyle = DropDownArrowStyle.SingleColumn;
            // The File menu order is set here: new, new wizard, open, close, save, save as,
            // preview, print, advanced print, import, the three exports, Send, the four recent
            // files and Exit.
            usrMenuFile.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolFileNewPlaceHolder,
                                            this.usrButtonToolFileNewWizardPlaceHolder,
                                            usrButtonToolFileOpenPlaceHolder,
                                            usrButtonToolFileClosePlaceHolder,
                                            usrButtonToolFileSavePlaceHolder,
                                            usrButtonToolFileSaveAsPlaceHolder,
                                            usrButtonToolFilePrintPreviewPlaceHolder,
                                            usrButtonToolFilePrintPlaceHolder,
                                            this.usrButtonToolFilePrintAdvancedPlaceHolder,
                                            this.usrButtonToolFileAddressBookImportPlaceHolder,
                                            usrButtonToolFileExportPlaceHolder,
                                            this.usrButtonToolFileOutlookExportPlaceHolder,
                                            this.usrButtonToolFileExportCSVPlaceHolder,
                                            usrMenuFileSend,
                                            usrButtonToolFileRecentFile1PlaceHolder,
                                            usrButtonToolFileRecentFile2PlaceHolder,
                                            usrButtonToolFileRecentFile3PlaceHolder,
                                            usrButtonToolFileRecentFile4PlaceHolder,
                                            usrButtonToolFileExitPlaceHolder});

            // mRecentFileMenuItems keeps references to the four recent-file placeholder instances
            // in slot order, separate from their position inside the File menu.
            mRecentFileMenuItems = new ToolBase[] {
                    usrButtonToolFileRecentFile1PlaceHolder,
                    usrButtonToolFileRecentFile2PlaceHolder,
                    usrButtonToolFileRecentFile3PlaceHolder,
                    usrButtonToolFileRecentFile4PlaceHolder
          };
            // usrMenuFile_BeforeToolDropdown is subscribed on the root File popup. It runs each
            // time the File menu is about to drop down.
            usrMenuFile.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.usrMenuFile_BeforeToolDropdown);
            #endregion

            #region Edit Menu
            // Create the toolbar tools for the edit menu
            this.usrMenuEdit.DropDownArrowStyle = DropDownArrowStyle.SingleColumn;
            // The Edit menu mixes its own keys with Configuration-keyed entries (hide, unhide,
            // merge) and ends with the Toolbars submenu placeholder.
            usrMenuEdit.Tools.AddRange(new ToolBase[] {
                                            usrButtonToolEditUndoPlaceHolder,
                                            usrButtonToolEditRedoPlaceHolder,
                                            usrButtonToolEditCutPlaceHolder,
                                            usrButtonToolEditCopyPlaceHolder,
                                            usrButtonToolEditCopyBulletsPlaceHolder,
                                            usrButtonToolEditPastePlaceHolder,
                                            usrButtonToolEditDeletePlaceHolder,
                                            this.usrButtonToolEditHidePlaceHolder,
                                            this.usrButtonToolEditUnhidePlaceHolder,
                                            usrButtonToolEditFindPlaceHolder,
                                            usrButtonToolEditReplacePlaceHolder,
                                            this.usrButtonToolEditMergeAGsPlaceHolder,
                                            usrMenuEditToolbarsPlaceHolder});

            #endregion

            #region Go To Menu
            // Create the toolbar tools for the Go To menu
            this.usrMenuGoTo.DropDownArrowStyle = DropDownArrowStyle.SingleColumn;
            // The Go To order places activity group summary before detail, the reverse of their
            // creation order. The Timeline submenu instance sits after project direction.
            usrMenuGoTo.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolGoToPreviousPlaceHolder,
                                            this.usrButtonToolGoToNextPlaceHolder,
                                            this.usrButtonToolGoToProjectDirectionPlaceHolder,
                                            this.usrMenuGoToTimeline,
                                            this.usrButtonToolGoToActivityGroupSummaryPlaceHolder, 
                                            this.usrButtonToolGoToActivityGroupDetailPlaceHolder,
                                            this.usrButtonToolGoToActionListPlaceHolder,
                                            this.usrButtonToolGoToActionListOverTimePlaceHolder,
                                            this.usrButtonToolGoToContactListPlaceHolder, 
                                            this.usrButtonToolGoToTeamAvailabilityPlaceHolder,
                                            this.usrButtonToolGoToWorkloadAnalysisPlaceHolder,
                                            this.usrButtonToolGoToProjectOrganisationChartPlaceHolder,
                                            this.usrButtonToolGoToResponsibilitiesMatrixPlaceHolder, 
                                            this.usrButtonToolGoToRiskAnalysisPlaceHolder,
                                            this.usrButtonToolGoToIssueLogPlaceHolder, 
                                            this.usrButtonToolGoToTitlePagePlaceHolder,
                                            this.usrButtonToolGoToNetworkDiagramPlaceHolder});
            
            #endregion

            #region Insert Menu
            // Create the toolbar tools for the Insert menu
            usrMenuInsert.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolInsertActivityGroupPlaceHolder,
                                            this.usrButtonToolInsertMeetingPlaceHolder, 
                                            this.usrButtonToolInsertMilestonePlaceHolder,
                                            this.usrButtonToolInsertActionPlaceHolder,
                                            this.usrButtonToolInsertContactPlaceHolder,
                                            this.usrButtonToolInsertIssuePlaceHolder
                                        });

            #endregion

            #region Configuration Menu
            // Create the toolbar tools for the Configuration menu
            usrMenuConfiguration.Tools.AddRange(new ToolBase[] { usrButtonToolConfigurationPageHeaderPlaceHolder,
                                                                usrButtonToolConfigurationPageBodyPlaceHolder,
                                                                usrButtonToolConfigurationFormatTextPlaceHolder,
                                                                this.usrMenuConfigurationSort,
                                                                this.usrMenuMoveItem,
                                                                this.usrButtonToolConfigurationShowPalettePlaceHolder});
            #endregion

            #region Reporting Menu
            // Create the toolbar tools for the Reporting menu
            usrMenuReporting.Tools.AddRange(new ToolBase[] { this.usrButtonToolReportingTimelineReviewPlaceHolder,
                                                            this.usrMenuSetBaseline,
                                                            this.usrButtonToolReportingNewPlaceHolder,
                                                            this.usrButtonToolReportingOpenPlaceHolder,
                                                            this.usrButtonToolReportingSavePlaceHolder,
                                                            this.usrButtonToolReportingFinalisePlaceHolder,
                                                            this.usrButtonToolReportingEditFinalisedPlaceHolder,
                                                            this.usrButtonToolReportingDeletePlaceHolder});

            #endregion

            #region Meetings Menu
            // Create the toolbar tools for the Meetings menu
            usrMenuMeetings.Tools.AddRange(new ToolBase[] { usrButtonToolMeetingsNewAgendaPlaceHolder,
                                                            this.usrButtonToolMeetingsOpenAgendaPlaceHolder,
                                                            this.usrButtonToolMeetingsAgendaTemplatePlaceHolder,
                                                            this.usrButtonToolMeetingsNewMinutesPlaceHolder,
                                                            this.usrButtonToolMeetingsOpenMinutesPlaceHolder});
            #endregion

            #region Tools Menu
            // Create the toolbar tools for the Tools menu
            usrMenuTools.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolToolsOptionsPlaceHolder});
            #endregion

            #region Window Menu
            // Create the toolbar tools for the window menu
            mWindowMenuItems = new ToolBase[] {  
                this.usrButtonToolWindow1PlaceHolder,
                this.usrButtonToolWindow2PlaceHolder,
                this.usrButtonToolWindow3PlaceHolder,
                this.usrButtonToolWindow4PlaceHolder,
                this.usrButtonToolWindow5PlaceHolder,
                this.usrButtonToolWindow6PlaceHolder,
                this.usrButtonToolWindow7PlaceHolder,
                this.usrButtonToolWindow8PlaceHolder,
                this.usrButtonToolWindow9PlaceHolder };

            // The nine window slots go in first, from mWindowMenuItems, and MoreWindows is added
            // last, so it always follows slot nine.
            usrMenuWindow.Tools.AddRange(mWindowMenuItems);
            usrMenuWindow.Tools.Add(this.usrButtonToolMoreWindowsPlaceHolder);
            // usrMenuWindow_BeforeToolDropdown is subscribed on the root Window popup. It runs
            // each time that menu is about to drop down.
            usrMenuWindow.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.usrMenuWindow_BeforeToolDropdown);
            #endregion

            #region Help Menu
            // Create the toolbar tools for the help menu
            usrMenuHelp.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolHelpContentsPlaceHolder,
                                            this.usrButtonToolHelpReportErrorPlaceHolder,
                                            this.usrButtonToolHelpCheckForUpdatesPlaceHolder,
                                            this.usrButtonToolHelpAboutPlaceHolder,
                                            this.usrButtonToolHelpTransferActivationPlaceHolder,
                                            this.usrButtonToolHelpPrivacyPolicyPlaceHolder,
                                            this.usrButtonToolHelpLicenseAgreementPlaceHolder});
            #endregion

            #region Tools
            // add all of the created toolbar tools to the tools collection in the UltraToolbarsManager
            usrToolbarManager.Tools.AddRange(new ToolBase[] {
                                            this.usrButtonToolNew,
                                            this.usrButtonToolNewWizard,
                                            this.usrButtonToolOpen,
                                            this.usrButtonToolSave,
                                            this.usrButtonToolPrint,
                                            this.usrButtonToolPrintPreview,
                                            this.usrButtonToolExportFile,
                                            this.usrButtonToolPrintAdvanced,
                                            this.usrButtonToolSendTalraBex,
                                            this.usrButtonToolSendExport,
                                            this.usrButtonToolCut,
                                            this.usrButtonToolCopy,
                                            this.usrButtonToolCopyBullets,
                                            this.usrButtonToolPaste,
                                            this.usrButtonToolUndo,
                                            this.usrButtonToolRedo,
                                            this.usrButtonToolPreviousView,
                                            this.usrButtonToolNextView,
                                            this.usrStateButtonBold,
                                            this.usrButtonToolFormatText,
                                            this.usrStateButtonItalics,
                                            this.usrStateButtonUnderline,
                                            this.usrButtonToolIncreaseFontSize,
                                            this.usrButtonToolDecreaseFontSize,
                                            this.usrButtonToolBulletMoveToTop,
                                            this.usrButtonToolBulletMoveToBottom,
                                            this.usrButtonToolBulletMoveUp,
                                            this.usrButtonToolBulletMoveDown,
                                            this.usrButtonToolBulletIndent,
                                            this.usrButtonToolBulletOutdent,
                                            this.usrButtonToolSortAZ,
                                            this.usrButtonToolSortZA,
                                            this.usrButtonToolRemoveSort,
                                            this.usrButtonToolFilter,
                                            this.usrButtonToolRemoveFilter,
                                            this.usrButtonToolTimelineStandard,
                                            this.usrButtonToolActionList1Week,
                                            this.usrButtonToolActionList7DayWeek,
                                            this.usrButtonToolActionList4Week,
                                            this.usrButtonToolHide,
                                            this.usrButtonToolUnhide,
                                            this.usrFontSize,
                                            this.usrButtonToolTimelineInterlacedMeetings,
                                            this.usrButtonToolTimelineInterlacedMilestones,
                                            this.usrButtonToolTimelineInterlacedMeetingsMilestones,
                                            this.usrButtonToolTimelineInterlacedOutputs,
                                            this.usrButtonToolTimelineInterlacedSuccessMetrics,
                                            this.usrButtonToolTimelineInterlacedBudget,
                                            this.usrButtonToolTimelineInterlacedDeliverables,
                                            this.usrButtonToolTimelineInterlacedKeyIssues,
                                            this.usrFontColour,
                                            this.usrMenuInterlacedTimeline,
                                            this.usrMenuActionList,
                                            this.usrMenuFile,
                                            this.usrMenuEdit,
                                            this.usrMenuGoTo,
                                            this.usrMenuInsert,
                                            this.usrMenuConfiguration,
                                            this.usrMenuReporting,
                                            this.usrMenuMeetings,
                                            this.usrMenuTools,
                                            this.usrMenuWindow,
                                            this.usrMenuHelp,
                                            this.usrButtonToolRecentFile1,
                                            this.usrButtonToolRecentFile2,
                                            this.usrButtonToolRecentFile3,
                                            this.usrButtonToolRecentFile4,
                                            this.usrButtonToolExit,
                                            this.usrButtonToolExport,
                                            this.usrButtonToolSaveAs,
                                            this.usrButtonToolClose,
                                            this.usrButtonToolFind,
                                            this.usrButtonToolReplace,
                                            this.usrButtonToolDelete,
                                            this.usrMenuEditToolbars,
                                            this.usrButtonToolGoToProjectDirection,
                                            this.usrFileSendMenu,
                                            this.usrGoToTimelineMenu,
                                            this.usrButtonToolGoToTimelineReview,
                                            this.usrButtonToolGoToActivityGroupDetail,
                                            this.usrButtonToolGoToActivityGroupSummary,
                                            this.usrButtonToolGoToActionList,
                                            this.usrButtonToolGoToActionListOverTime,
                                            this.usrButtonToolGoToContactList,
                                            this.usrButtonToolGoToTeamAvailability,
                                            this.usrButtonToolGoToWorkloadAnalysis,
                                            this.usrButtonToolGoToProjectOrganisation,
                                            this.usrButtonToolGoToResponsibilities,
                                            this.usrButtonToolGoToRiskAnalysis,
                                            this.usrButtonToolGoToIssueLog,
                                            this.usrButtonToolGoToTitlePage,
                                            this.usrButtonToolGoToNetworkDiagram,                                            
                                            this.usrButtonToolInsertActivityGroup,
                                            this.usrButtonToolInsertMeeting,
                                            this.usrButtonToolInsertMilestone,
                                            this.usrButtonToolInsertAction,
                                            this.usrButtonToolInsertDependency,
                                            this.usrButtonToolInsertContact,
                                            this.usrButtonToolInsertRisk,
                                            this.usrButtonToolInsertIssue,
                                            this.usrButtonToolConfigurationPageHeader,
                                            this.usrButtonToolConfigurationPageBody,
                                            this.usrButtonToolConfigurationFormat,
                                            this.usrConfigurationSort,
                                            this.usrButtonToolEditHide,
                                            this.usrButtonToolEditUnhide,
                                            this.usrButtonToolFileExportCSV,
                                            this.usrButtonToolConfigurationMerge,
                                            this.usrButtonToolGridSort,
                                            this.usrButtonToolConfigurationSortApplyUDSO,
                                            this.usrButtonToolConfigurationSortSaveUDSO,
                                            this.usrConfigurationMoveItemMenu,
                                            this.usrButtonToolConfigurationSortMoveItemToTop,
                                            this.usrButtonToolConfigurationSortMoveItemUp,
                                            this.usrButtonToolConfigurationSortMoveItemDown,
                                            this.usrButtonToolConfigurationSortMoveItemToBottom,
                                            this.usrButtonToolFileOutlookExport,
                                            this.usrButtonToolReportingNew,
                                            this.usrButtonToolReportingOpen,
                                            this.usrButtonToolReportingDelete,
                                            this.usrButtonToolReportingSave,
                                            this.usrButtonToolReportingFinalise,
                                            this.usrButtonToolReportingEditFinalised,
                                            this.usrButtonToolReportingTimelineReview,
                                            this.usrSetBaseline,
                                            this.usrButtonToolReportingSetBaseline,
                                            this.usrButtonToolReportingSetBaselineUnassigned,
                                            this.usrButtonToolReportingSetBaselineSelected,
                                            this.usrButtonToolMeetingNewAgenda,
                                            this.usrButtonToolMeetingOpenAgenda,
                                            this.usrButtonToolMeetingAgendaTemplate,
                                            this.usrButtonToolMeetingNewMinutes,
                                            this.usrButtonToolMeetingOpenMinutes,
                                            this.usrButtonToolToolsOptions,
                                            this.usrButtonToolMoreWindows,
                                            this.usrButtonToolWindow1,
                                            this.usrButtonToolWindow2,
                                            this.usrButtonToolWindow3,
                                            this.usrButtonToolWindow4,
                                            this.usrButtonToolWindow5,
                                            this.usrButtonToolWindow6,
                                            this.usrButtonToolWindow7,
                                            this.usrButtonToolWindow8,
                                            this.usrButtonToolWindow9,
                                            this.usrButtonToolHelpContents,
                                            this.usrButtonToolHelpAbout,
                                            this.usrButtonToolHelpReportError,
                                            this.usrButtonToolHelpCheckForUpdates,
                                            this.usrButtonToolHelpTransferActivation,
                                            this.usrButtonToolHelpPrivacyPolicy,
                                            this.usrButtonToolHelpLicenseAgreement,
                                            this.usrButtonToolConfigurationToolbarStandard,
                                            this.usrButtonToolConfigurationToolbarFormatting,
                                            this.usrButtonToolConfigurationToolbarBullets,
                                            this.usrButtonToolConfigurationToolbarTimeline,
                                            this.usrMenuContext,
                                            this.usrMenuContextCut,
                                            this.usrMenuContextCopy,
                                            this.usrMenuContextCopyBullets,
                                            this.usrMenuContextPaste,
                                            this.usrMenuContextDelete,
                                            this.usrMenuContextExportSubMenu,
                                            this.usrMenuContextExport,
                                            this.usrMenuContextSendExport,
                                            this.usrMenuContextExportCSV,
                                            this.usrMenuContextPrint,
                                            this.usrMenuContextAddSubMenu,
                                            this.usrMenuContextAddMeeting,
                                            this.usrMenuContextAddMilestone,
                                            this.usrMenuContextAddAG,
                                            this.usrMenuContextAddAction,
                                            this.usrMenuContextAddContact,
                                            this.usrMenuContextAddIssue,
                                            this.usrMenuContextAddActionPoint,
                                            this.usrMenuContextColourAG,
                                            this.usrMenuContextColourAGOption1,
                                            this.usrMenuContextColourAGOption2,
                                            this.usrMenuContextColourAGOption3,
                                            this.usrMenuContextColourAGOption4,
                                            this.usrMenuContextColourAGOption5,
                                            this.usrMenuContextColourAGOption6,
                                            this.usrMenuContextColourAGOption7,
                                            this.usrMenuContextColourAGOption8,
                                            this.usrMenuContextHide,
                                            this.usrMenuContextChangeObjectType,
                                            this.usrMenuContextSortSubMenu,
                                            this.usrMenuContextSortDialogue,
                                            
                                            this.usrMenuContextSaveUDSO,
                                            this.usrMenuContextApplyUDSO,
                                            this.usrMenuContextMoveSubMenu,
                                            this.usrMenuContextMoveToTop,
                                            this.usrMenuContextMoveUp,
                                            this.usrMenuContextMoveDown,
                                            this.usrMenuContextMoveToBottom,
                                            this.usrMenuContextFormatDialogue,
                                            this.usrMenuContextFormatBodyDialogue,
                                            this.usrMenuContextFormatHeaderDialogue,
                                            this.usrMenuContextAgendaAndMinutesSubMenu,
                                            this.usrMenuContextCreateAgenda,
                                            this.usrMenuContextOpenAgenda,
                                            this.usrMenuContextNewMinutes,
                                            this.usrMenuContextViewMinutes,
                                            this.usrMenuContextDeleteTimelineRow,
                                            this.usrMenuContextAddTimelineRow,
                                            this.usrMenuContextUnhide,
                                            this.usrMenuContextFormatTimescale,
                                            this.usrMenuContextChangeAGDates,
                                            this.usrMenuContextChangeBaselineDates,
                                            this.usrMenuContextChangeEventDates,
                                            this.usrMenuContextChangeAGStatusPerformance,
                                            this.usrMenuContextALOTEditItem,
                                            this.usrMenuContextFormatText,
                                            this.usrMenuContextFormatBulletText,
                                            this.usrMenuContextGoToAGD,
                                            this.usrMenuContextGoToContact,
                                            this.usrMenuContextClearBulletBox,
                                            this.usrMenuContextFormatBulletBox,
                                            this.usrMenuContextSortAZ,
                                            this.usrMenuContextSortZA,
                                            this.usrMenuContextOutlookExport,
                                            this.usrButtonToolFileAddressBookImport,
                                            this.usrMenuContextOutlookAGExport,
                                            this.usrMenuContextOutlookAGExportEndDate,
                                            this.usrMenuContextOutlookAGExportStartDate,
                                            this.usrMenuContextOutlookAGExportBothDates,
                                            this.usrMenuContextOutlookImportAddresses,
                                            this.usrMenuContextReportEditAGs,
                                            this.usrMenuContextReportEditMilestones,
                                            this.usrMenuContextReportEditDates,
                                            this.usrMenuContextReportEditReport,
                                            this.usrMenuContextReportFinaliseReport,
                                            this.usrMenuContextReportSaveAsDraft,
                                            this.usrMenuContextMergeAGs
                                                            });
            // AddToolRange adds instances by key, so it works only after roots with those keys are
            // in usrToolbarManager.Tools. That is why these context submenus are filled after the
            // large AddRange and not with the other menus.
            this.usrMenuContextOutlookAGExport.Tools.AddToolRange(new string[] { "ContextMenuOutlookExportStartDateIndentifier", "ContextMenuOutlookExportEndDateIdentifier", "ContextMenuOutlookExportBothDatesIdentifier" });
            // The eight colour entries are added in numeric order, 1 to 8, matching the keys of
            // the roots created earlier.
            this.usrMenuContextColourAG.Tools.AddToolRange(new string[] { "ContextMenuAGColour1", "ContextMenuAGColour2", "ContextMenuAGColour3", "ContextMenuAGColour4", "ContextMenuAGColour5", "ContextMenuAGColour6", "ContextMenuAGColour7", "ContextMenuAGColour8" });
            this.usrMenuContextSortSubMenu.Tools.AddToolRange(new string[] { "ContextMenuSortDialogue", "ContextMenuApplyUDSO", "ContextMenuSaveUDSO" });
            this.usrMenuContextMoveSubMenu.Tools.AddToolRange(new string[] { "ContextMenuMoveItemToTop", "ContextMenuMoveItemUp", "ContextMenuMoveItemDown", "ContextMenuMoveItemToBottom" });
            this.usrMenuContextAgendaAndMinutesSubMenu.Tools.AddToolRange(new string[] { "ContextMenuCreateAgenda", "ContextMenuOpenAgenda", "ContextMenuNewMinutes", "ContextMenuViewMinutes" });
            // The export submenu gets export, send export and CSV export, in that order. All three
            // were registered as roots just above.
            this.usrMenuContextExportSubMenu.Tools.AddToolRange(new string[] { "ContextMenuExportIdentifier", "ContextMenuSendExportIdentifier", "ContextMenuExportCSVIdentifier" });

            #endregion

            #region Dock Areas
            // add the dock areas and add them to the form
            this.usrToolbarDockAreaLeft = new UltraToolbarsDockArea();
            // Four dock areas are created, one per edge, all bound to the same manager. Toolbars
            // may dock only at the top, so only the top area is given height.
            this.usrToolbarDockAreaRight = new UltraToolbarsDockArea();
            this.usrToolbarDockAreaBottom = new UltraToolbarsDockArea();
            this.usrToolbarDockAreaTop = new UltraToolbarsDockArea();

            // 
            // _MainForm_Toolbars_Dock_Area_Left
            // 
            this.usrToolbarDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            // All four areas use the same RGB background and the ControlText foreground.
            this.usrToolbarDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.usrToolbarDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.usrToolbarDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            // The left area starts at y 129, exactly the top area's height, and has zero width,
            // since no toolbar may dock there.
            this.usrToolbarDockAreaLeft.Location = new System.Drawing.Point(0, 129);
            this.usrToolbarDockAreaLeft.Name = "_MainForm_Toolbars_Dock_Area_Left";
            this.usrToolbarDockAreaLeft.Size = new System.Drawing.Size(0, 591);
            this.usrToolbarDockAreaLeft.ToolbarsManager = this.usrToolbarManager;

            // 
            // _MainForm_Toolbars_Dock_Area_Right
            // 
            this.usrToolbarDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.usrToolbarDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.usrToolbarDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.usrToolbarDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            // The right area's x of 1018 equals the top area's width of 1018, so it sits flush
            // against the right edge of the designed layout.
            this.usrToolbarDockAreaRight.Location = new System.Drawing.Point(1018, 129);
            this.usrToolbarDockAreaRight.Name = "_MainForm_Toolbars_Dock_Area_Right";
            this.usrToolbarDockAreaRight.Size = new System.Drawing.Size(0, 591);
            this.usrToolbarDockAreaRight.ToolbarsManager = this.usrToolbarManager;

            // 
            // _MainForm_Toolbars_Dock_Area_Top
            // 
            this.usrToolbarDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.usrToolbarDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.usrToolbarDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.usrToolbarDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.usrToolbarDockAreaTop.Location = new System.Drawing.Point(0, 0);
            this.usrToolbarDockAreaTop.Name = "_MainForm_Toolbars_Dock_Area_Top";
            // The top area spans the full designed width of 1018 and is 129 high, room for the
            // menu bar row and the toolbar row.
            this.usrToolbarDockAreaTop.Size = new System.Drawing.Size(1018, 129);
            this.usrToolbarDockAreaTop.ToolbarsManager = this.usrToolbarManager;

            // 
            // _MainForm_Toolbars_Dock_Area_Bottom
            // 
            this.usrToolbarDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.usrToolbarDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.usrToolbarDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.usrToolbarDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            // The bottom area starts at y 720, which is the side areas' top of 129 plus their
            // height of 591. It has zero height because bottom docking is switched off.
            this.usrToolbarDockAreaBottom.Location = new System.Drawing.Point(0, 720);
            this.usrToolbarDockAreaBottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
            this.usrToolbarDockAreaBottom.Size = new System.Drawing.Size(1018, 0);
            this.usrToolbarDockAreaBottom.ToolbarsManager = this.usrToolbarManager;

            // Add the docking areas to the form's collection
            this.Controls.Add(usrToolbarDockAreaLeft);
            // The dock areas join the form's Controls. The manager's DockWithinContainer already
            // points at this form, so the manager's layout and the controls refer to the same
            // container.
            this.Controls.Add(usrToolbarDockAreaRight);
            this.Controls.Add(usrToolbarDockAreaTop);
            this.Controls.Add(usrToolbarDockAreaBottom);
            #endregion

            ((System.ComponentModel.ISupportInitialize)this.usrToolbarManager).EndInit();

            // Each of the four user toolbars and its toggle button in the Toolbars submenu hold
            // each other in Tag. Code that has either object can reach the other. The same four
            // pairs are passed to UpdateToolbarMenuItem at the end.
            this.usrToolbarStandard.Tag = this.usrButtonToolConfigurationToolbarStandard;
            this.usrToolbarFormatting.Tag = this.usrButtonToolConfigurationToolbarFormatting;
            this.usrToolbarBullets.Tag = this.usrButtonToolConfigurationToolbarBullets;
            this.usrToolbarManagement.Tag = this.usrButtonToolConfigurationToolbarTimeline;
            this.usrButtonToolConfigurationToolbarStandard.Tag = this.usrToolbarStandard;
            this.usrButtonToolConfigurationToolbarFormatting.Tag = this.usrToolbarFormatting;
            this.usrButtonToolConfigurationToolbarBullets.Tag = this.usrToolbarBullets;
            this.usrButtonToolConfigurationToolbarTimeline.Tag = this.usrToolbarManagement;

            #region Start Specific Changes

            // Hide the meetings menu.
            this.usrMenuMeetings.SharedProps.Visible = false;

            // Reporting is now Enabled.
            this.usrMenuReporting.SharedProps.Enabled = true;

            // Remove New Wizard.
            this.usrButtonToolNewWizard.SharedProps.Visible = false;

            // The Window menu is enabled here but may be hidden just after by the runtime and
            // operating system version check.
            this.usrMenuWindow.SharedProps.Enabled = true;

            // Check for .Net 1.1 Framework and Vista windows.
            if (  (Environment.Version.Major < 2)
                  &&  (Environment.OSVersion.Platform == PlatformID.Win32NT)
                  &&  (Environment.OSVersion.Version.Major == 6)  )
            {
                // Hide the window menu as problems occur with .Net 1.1 and Vista.
                this.usrMenuWindow.SharedProps.Visible  = false;

            }

            
            // Disable unused menu options on submenus
            this.usrButtonToolGoToTeamAvailability.SharedProps.Visible = false;
            // These are root SharedProps, so setting Visible to false hides the entry in every
            // menu where its key is placed. For example, the Go To menu's placeholder entries for
            // these views disappear with their roots.
            this.usrButtonToolGoToWorkloadAnalysis.SharedProps.Visible = false;
            this.usrButtonToolGoToProjectOrganisation.SharedProps.Visible = false;
            this.usrButtonToolGoToResponsibilities.SharedProps.Visible = false;
            this.usrButtonToolGoToRiskAnalysis.SharedProps.Visible = false;
            // The issue log uses Enabled rather than Visible, so its entry stays in the Go To menu
            // but greyed out. The same holds for insert issue, insert action, timeline review and
            // change object type below.
            this.usrButtonToolGoToIssueLog.SharedProps.Enabled = false;
            this.usrButtonToolGoToTitlePage.SharedProps.Visible = false;
            this.usrButtonToolGoToNetworkDiagram.SharedProps.Visible = false;
            this.usrButtonToolInsertDependency.SharedProps.Visible = false;
            this.usrButtonToolInsertRisk.SharedProps.Visible = false;
            this.usrButtonToolInsertIssue.SharedProps.Enabled = false;
            this.usrButtonToolInsertAction.SharedProps.Enabled = false;
            // The Reporting menu itself was enabled above. Only its timeline review entry is
            // greyed out.
            this.usrButtonToolReportingTimelineReview.SharedProps.Enabled = false;
            this.usrMenuContextChangeObjectType.SharedProps.Enabled = false;



            // End Specific Changes
            #endregion

            #region Toolbars Preferences
            // Restore the custom toolbar config for each toolbar found in the loaded config
            // Standard 
            if (loadConfigToolbarsManager.Toolbars.Exists("Standard"))
            {
                // Each call receives the saved toolbar, a tool key and the placeholder instance
                // for that key on the live toolbar. These blocks check only that the saved toolbar
                // exists, not configLoaded. With no file the reader manager is empty, so all four
                // blocks are skipped.
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "New", this.usrButtonToolNewPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Open  ", this.usrButtonToolOpenPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Save", this.usrButtonToolSavePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Print", this.usrButtonToolPrintPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "PrintPreview", this.usrButtonToolPrintPreviewPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "ExportFile", this.usrButtonToolExportFilePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Cut", this.usrButtonToolCutPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Copy", this.usrButtonToolCopyPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Paste", this.usrButtonToolPastePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Undo", this.usrButtonToolUndoPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "Redo", this.usrButtonToolRedoPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "PreviousView", this.usrButtonToolPreviousViewPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Standard"], "NextView", this.usrButtonToolNextViewPlaceHolder);
            }

            //Formatting 
            if (loadConfigToolbarsManager.Toolbars.Exists("Formatting"))
            {
                // The Formatting block passes eight keys, using the same key strings as the
                // placeholders on the live Formatting toolbar.
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "FontSize", this.usrComboFontSizePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "FontColour", this.usrColourPickerFontPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "Bold", this.usrStateButtonBoldPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "FormatText", this.usrButtonToolFormatTextPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "Italics", this.usrStateButtonItalicPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "Underline", this.usrStateButtonUnderlinePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "IncreaseFontSize", this.usrButtonToolIncreaseFontSizePlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Formatting"], "DecreaseFontSize", this.usrButtonToolDecreaseFontSizePlaceHolder);
            }

            //Bullets organiser 
            if (loadConfigToolbarsManager.Toolbars.Exists("BulletOrganisation"))
            {
                // The BulletOrganisation block passes the four move keys plus Indent and Outdent,
                // each with its placeholder object.
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "MoveToTop", this.usrButtonToolMoveTopPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "MoveToBottom", this.usrButtonToolMoveBottomPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "MoveUp", this.usrButtonToolMoveUpPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "MoveDown", this.usrButtonToolMoveDownPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "Indent", this.usrButtonToolIndentPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["BulletOrganisation"], "Outdent", this.usrButtonToolOutdentPlaceHolder);
            }

            //Navigation 
            if (loadConfigToolbarsManager.Toolbars.Exists("Management"))
            {
                // The Management block uses the saved "Management" toolbar, with keys matching the
                // popup and button placeholders on the live Management toolbar.
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Management"], "TimelineStandard", this.usrButtonToolTimelineStandardPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Management"], "TimelineInterlaced", this.usrPopupMenuInterlacedPlaceHolder);
                this.CustomizeToolbarItem(loadConfigToolbarsManager.Toolbars["Management"], "TimelineInterlaced", this.usrPopupMenuActionListPlaceHolder);
            }

            // Set additional properties
            this.usrToolbarStandard.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.ToolbarPropChanged);
            // ToolbarPropChanged is subscribed on the four user toolbars only; the main menu bar
            // is not subscribed.
            this.usrToolbarFormatting.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.ToolbarPropChanged);
            this.usrToolbarBullets.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.ToolbarPropChanged);
            this.usrToolbarManagement.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.ToolbarPropChanged);

            // Register this class as a listener for the Ultratoolbar
            UIControls.UIControlHandler.Instance.OnToolbarMenuClick += new UIControls.UIControlHandler.ToolbarMenuClickHandler(this.OnToolbarMenuClick);
            // UIControlHandler.Instance is shared, so these subscriptions tie this form to the
            // toolbar menu click, save toolbar config and show palette events of that one handler.
            // Each run of this method adds another subscription for all three.
            UIControls.UIControlHandler.Instance.OnSaveToolbarConfig += new UIControls.UIControlHandler.SaveToolbarConfigHandler(this.SaveToolbarConfig);
            UIControls.UIControlHandler.Instance.OnShowPaletteClick += new UIControls.UIControlHandler.ShowPaletteClickHandler(this.OnShowPaletteClick);

            // Set the initial states for the show toolbar configuration menu items
            this.UpdateToolbarMenuItem(usrToolbarStandard, usrButtonToolConfigurationToolbarStandard);
            // Each pair matches the Tag links set after EndInit. These calls come last, after
            // visibility has been set either from the saved file or from the defaults.
            this.UpdateToolbarMenuItem(usrToolbarFormatting, usrButtonToolConfigurationToolbarFormatting);
            this.UpdateToolbarMenuItem(usrToolbarBullets, usrButtonToolConfigurationToolbarBullets);
            this.UpdateToolbarMenuItem(usrToolbarManagement, usrButtonToolConfigurationToolbarTimeline);

            #endregion

            // The exit trace is reached only when every step above has completed without an
            // exception.
            Trace.Write(eTraceLevel.Exit, "Exit : MainForm.CreateMenusAndToolbars()");
        }



        #endregion
    }
}
