/*
 * Declares the nested partial classes Constants, Language and Tags and fills Tags with public
 * const string fields, grouped by menus, toolbars, dialogues, message boxes, grids, licensing,
 * export and error text, each holding a fixed key string. Nothing here runs: the fields are
 * compile-time constants, so any code that names one has the string value copied in when it is
 * compiled, and a lookup keyed on that value depends only on the value, never on the field name.
 * Because all three classes are partial, other files may add members to the same types, and every
 * field name must stay unique across all parts. Most values differ from one another, but a few
 * pairs share one value, which matters wherever two keys meet in a switch or a dictionary.
 */
namespace TalraBex
{
    using System;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using System.Drawing;

    public partial class Constants
    {
        public partial class Language
        {
			#region Tags...
			public partial class Tags
			{
	            // Mail Strings
		        public const string EMAIL_TO_ADDRESS = "EmailToAddress";
			    /// <summary>
			    /// A tag is reached through the full chain, so
			    /// Constants.Language.Tags.EMAIL_CC_ADDRESS evaluates to "EmailCCAddress". The
			    /// field name and the value differ in case and separators, so finding where a key's
			    /// text lives means searching for the value, not the identifier. Renaming the field
			    /// is caught by the compiler at every use, while editing the value compiles cleanly
			    /// and quietly changes which entry is looked up.
			    /// </summary>
			    public const string EMAIL_CC_ADDRESS = "EmailCCAddress";
				/// <summary>
				/// As const fields, these strings can serve as case labels in a switch over a key
				/// and as attribute arguments, which static readonly fields cannot. The value is
				/// baked into each compiled call site, so any other assembly that uses it keeps the
				/// old value until it is rebuilt.
				/// </summary>
				public const string EMAIL_SUBJECT = "EmailSubject";
				public const string EMAIL_BODY = "EmailBody";

				// Export file type strings
				public const string POWERPOINT_EXPORT_NOT_SUPPORTED_TAG = "PowerPointExportNotSupportedTag";
				/// <summary>
				/// The two PowerPoint export values differ only by the digits after "PowerPoint".
				/// C# string equality and switch on strings compare by exact characters, so
				/// "PowerPointExportNotSupportedTag" and "PowerPoint2000ExportNotSupportedTag"
				/// never match each other. A lookup made with one never returns the entry stored
				/// under the other.
				/// </summary>
				public const string POWERPOINT2000_EXPORT_NOT_SUPPORTED_TAG = "PowerPoint2000ExportNotSupportedTag";
				public const string GIF_TAG = "GIFFile";
				public const string PDF_TAG = "PDFFile";
				public const string POWERPOINT_TAG = "PowerPointFile";
				/// <summary>
				/// File-type values end in "File" while their field names end in _TAG. No rule in
				/// the code links the two forms, so a value cannot be built from a field name or
				/// the reverse. For example, TALRABEX_TAG gives "TalraBexFile", not "TalraBexTag".
				/// </summary>
				public const string TALRABEX_TAG = "TalraBexFile";
				public const string WATERMARK = "Watermark";
				/// <summary>
				/// WATERMARK and APPLICATION_TITLE sit in the export group but have values with no
				/// "Tag" or "File" suffix. Grouping by comment has no effect on the compiler, so
				/// these fields behave exactly like those in any other section.
				/// </summary>
				public const string APPLICATION_TITLE = "ApplicationTitle";

				// ViewType strings
				public const string PAGE_FOOTER_NUMBER_FORMAT = "PageFooterNumberFormatTag";
				/// <summary>
				/// The VIEWTYPE keys give one value per view plus a null entry. They are strings,
				/// not enum members, so the compiler checks neither that each view has a key nor
				/// that a value is used only once. Adding a view means adding a field here, and the
				/// new key only resolves if the store it is looked up in has an entry under exactly
				/// that value.
				/// </summary>
				public const string VIEWTYPE_NULL_TAG = "ViewTypeNullTag";
				public const string VIEWTYPE_ACTIONLIST = "ViewTypeActionListTag";
				public const string VIEWTYPE_ACTIONLISTOVERTIME = "ViewTypeActionListOverTimeTag";
				public const string VIEWTYPE_ACTIVITYGROUP = "ViewTypeActivityGroupTag";
				public const string VIEWTYPE_ACTIVITYGROUPDETAILS = "ViewTypeActivityGroupDetailsTag";
				public const string VIEWTYPE_ACTIVITYGROUPSUMMARY = "ViewTypeActivityGroupSummaryTag";
				public const string VIEWTYPE_CONTACTLIST = "ViewTypeContactListTag";
				public const string VIEWTYPE_ISSUELOG = "ViewTypeIssueLogTag";
				public const string VIEWTYPE_NETWORKDIAGRAM = "ViewTypeNetworkDiagramTag";
				public const string VIEWTYPE_PROJECTDIRECTION = "ViewTypeProjectDirectionTag";
				public const string VIEWTYPE_PROJECTORGANISATION = "ViewTypeProjectOrganisationTag";
				public const string VIEWTYPE_RESPONSIBILITIES = "ViewTypeResponsibilitiesTag";
				public const string VIEWTYPE_RISKANALYSIS = "ViewTypeRiskAnalysisTag";
				/// <summary>
				/// A key is matched exactly as written, so "ViewTypeTeamAvailablityTag" has to
				/// appear character for character wherever its text is stored. It is a separate
				/// string from the value behind MENU_GOTO_TEAMAVAILABILITY_TEXT_TAG, and the two
				/// cannot stand in for each other.
				/// </summary>
				public const string VIEWTYPE_TEAMAVAILABLITY = "ViewTypeTeamAvailablityTag";
				public const string VIEWTYPE_TIMELINE = "ViewTypeTimelineTag";
				public const string VIEWTYPE_TITLEPAGE = "ViewTypeTitlePageTag";
				public const string VIEWTYPE_WORKLOADANALYSIS = "ViewTypeWorkLoadAnalysisTag";
                /// <summary>
                /// Spaces and tabs in the leading whitespace make no difference to the compiler, so
                /// this field belongs to Tags in the same way as its tab-indented neighbours.
                /// </summary>
                public const string VIEWTYPE_PROJECTSTATUSREPORT = "ViewTypeProjectStatusReportTag";

				// Toolbar strings
				public const string TOOLBAR_NAME_STANDARD_TAG = "ToolbarStandard";
				/// <summary>
				/// Toolbar name values have no "Tag" or "Text" suffix even though the field names
				/// end in _TAG. For example, TOOLBAR_NAME_COPY_PASTE_TAG yields "ToolbarCopyPaste".
				/// Code comparing a toolbar's stored name against these constants has to compare
				/// against that bare value.
				/// </summary>
				public const string TOOLBAR_NAME_COPY_PASTE_TAG = "ToolbarCopyPaste";
				public const string TOOLBAR_NAME_FORMATTING_TAG = "ToolbarFormatting";
				public const string TOOLBAR_NAME_BULLETS_TAG = "ToolbarBullets";
				public const string TOOLBAR_NAME_SORT_FILTER_TAG = "ToolbarSortFilter";
				public const string TOOLBAR_NAME_MANAGEMENT_TAG = "ToolbarManagement";
				/// <summary>
				/// The main menu has its own toolbar name key beside the six other toolbar keys in
				/// this group. Because the values are plain strings, nothing stops two toolbars
				/// being given the same name value, and the compiler would not flag such a clash.
				/// </summary>
				public const string TOOLBAR_NAME_MAIN_MENU_TAG = "ToolbarMainMenu";

				// Menu strings
		        public const string MENU_FILE_TEXT_TAG = "MenuFileText";
					/// <summary>
					/// The deeper indent under MENU_FILE_TEXT_TAG mirrors a menu tree for readers
					/// only. C# ignores indentation, so every field here is a direct, flat member
					/// of Tags, and the code holds no parent-child link between the File key and
					/// its items. Moving a line in or out changes nothing at run time.
					/// </summary>
					public const string MENU_FILE_NEW_TEXT_TAG = "MenuFileNewText";
					public const string MENU_FILE_NEW_WIZARD_TEXT_TAG = "MenuFileNewWizardText";
					public const string MENU_FILE_OPEN_TEXT_TAG = "MenuFileOpenText";
					public const string MENU_FILE_CLOSE_TEXT_TAG = "MenuFileCloseText";
	   				public const string MENU_FILE_SAVE_TEXT_TAG = "MenuFileSaveText";
	    			/// <summary>
	    			/// The lines after MENU_FILE_SEND_TEXT_TAG are indented further, but that does
	    			/// not make SaveAs, Print or Export members of a Send group. They are ordinary
	    			/// siblings in Tags, and each resolves only to its own value, such as
	    			/// "MenuFileSaveAsText".
	    			/// </summary>
	    			public const string MENU_FILE_SEND_TEXT_TAG = "MenuFileSendText";
	    				public const string MENU_FILE_SAVEAS_TEXT_TAG = "MenuFileSaveAsText";
	    				public const string MENU_FILE_PRINTPREVIEW_TEXT_TAG = "MenuFilePrintPreviewText";
	    				public const string MENU_FILE_PRINT_TEXT_TAG = "MenuFilePrintText";
						public const string MENU_FILE_PRINTADVANCED_TEXT_TAG = "MenuFilePrintAdvancedText";
	    				public const string MENU_FILE_SENDTALRABEX_TEXT_TAG = "MenuFileSendTalraBexText";
	    				public const string MENU_FILE_SENDEXPORT_TEXT_TAG = "MenuFileSendExportText";
	    				public const string MENU_FILE_EXPORT_TEXT_TAG = "MenuFileExportText";
				    /// <summary>
				    /// Exit returns to the shallower indent, yet its position among the fields has
				    /// no effect. Constants carry no order at run time, so any menu ordering comes
				    /// from the code that builds the menu, not from the order in which these lines
				    /// appear.
				    /// </summary>
				    public const string MENU_FILE_EXIT_TEXT_TAG = "MenuFileExitText";
				/// <summary>
				/// The toolbar-list entry of a View menu has a key here, while no View menu heading
				/// key appears in this file. The value "MenuViewToolbarsText" is matched exactly
				/// wherever it is looked up.
				/// </summary>
				public const string MENU_VIEW_TOOLBARS_TEXT_TAG = "MenuViewToolbarsText";
				public const string MENU_EDIT_TEXT_TAG = "MenuEditText";
					public const string MENU_EDIT_UNDO_TEXT_TAG = "MenuEditUndoText";
					public const string MENU_EDIT_REDO_TEXT_TAG = "MenuEditRedoText";
					public const string MENU_EDIT_CUT_TEXT_TAG = "MenuEditCutText";
					public const string MENU_EDIT_COPY_TEXT_TAG = "MenuEditCopyText";
					public const string MENU_EDIT_COPYBULLETS_TEXT_TAG = "MenuEditCopyBulletsText";
					public const string MENU_EDIT_PASTE_TEXT_TAG = "MenuEditPasteText";
					public const string MENU_EDIT_FIND_TEXT_TAG = "MenuEditFindText";
					public const string MENU_EDIT_REPLACE_TEXT_TAG = "MenuEditReplaceText";
					public const string MENU_EDIT_DELETE_TEXT_TAG = "MenuEditDeleteText";
					/// <summary>
					/// The field prefix says REPORTING, but the value begins with "MenuEdit", and
					/// the field sits among the Edit items. Only the value reaches a lookup, so
					/// these four baseline keys resolve to "MenuEditSetBaseline..." entries
					/// whatever their field names suggest.
					/// </summary>
					public const string MENU_REPORTING_SETBASELINE_TEXT_TAG = "MenuEditSetBaselineText";
					public const string MENU_REPORTING_SETBASELINEUNASSIGNED_TEXT_TAG = "MenuEditSetBaselineUnassignedText";
					public const string MENU_REPORTING_SETBASELINESELECTED_TEXT_TAG = "MenuEditSetBaselineSelectedText";
					public const string MENU_REPORTING_SETBASELINEMENU_TEXT_TAG = "MenuEditSetBaselineMenuText";
					/// <summary>
					/// Next view and previous view have values without the "Text" suffix that most
					/// neighbouring Edit keys carry ("MenuEditNextView", "MenuEditPreviousView").
					/// The suffix cannot be added or dropped by rule; each value must be used
					/// exactly as declared.
					/// </summary>
					public const string MENU_EDIT_NEXT_VIEW_TAG = "MenuEditNextView";
					public const string MENU_EDIT_PREVIOUS_VIEW_TAG = "MenuEditPreviousView";
					public const string MENU_EDIT_FORMAT_PAINTER_TAG = "MenuEditFormatPainterText";
				public const string MENU_GOTO_TEXT_TAG = "MenuGoToText";
				    public const string MENU_GOTO_PROJECTDIRECTION_TEXT_TAG = "MenuGoToProjectDirectionText";
				    public const string MENU_GOTO_TIMELINE_TEXT_TAG = "MenuGoToTimelineText";
					/// <summary>
					/// The interlaced timeline variants share the prefix
					/// "MenuGoToTimelineInterlaced" and differ only in their endings. Naming a
					/// constant lets the compiler catch a mistyped field, whereas a key put
					/// together by concatenation at a call site would get no such check and would
					/// fail only when the lookup misses.
					/// </summary>
					public const string MENU_GOTO_TIMELINE_STANDARD_TEXT_TAG = "MenuGoToTimelineStandardText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_MEETINGS_TEXT_TAG = "MenuGoToTimelineInterlacedMeetingsText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_MILESTONES_TEXT_TAG = "MenuGoToTimelineInterlacedMilestonesText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_MEETINGSMILESTONES_TEXT_TAG = "MenuGoToTimelineInterlacedMeetingsMilestonesText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_OUTPUTS_TEXT_TAG = "MenuGoToTimelineInterlacedOutputsText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_SUCCESSMETRICS_TEXT_TAG = "MenuGoToTimelineInterlacedSuccessMetricsText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_BUDGET_TEXT_TAG = "MenuGoToTimelineInterlacedBudgetText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_DELIVERABLES_TEXT_TAG = "MenuGoToTimelineInterlacedDeliverablesText";
					public const string MENU_GOTO_TIMELINE_INTERLACED_KEYISSUES_TEXT_TAG = "MenuGoToTimelineInterlacedKeyIssuesText";
					public const string MENU_GOTO_TIMELINE_REVIEW_TEXT_TAG = "MenuGoToTimelineReviewText";
					/// <summary>
					/// The Gantt and review timeline keys follow the same "MenuGoToTimeline"
					/// pattern as the interlaced ones but carry no "Interlaced" part. Each is a
					/// separate string with no link to the others, so a change to one leaves the
					/// rest alone.
					/// </summary>
					public const string MENU_GOTO_TIMELINE_GANTT_TEXT_TAG = "MenuGoToTimelineGanttText";
				    public const string MENU_GOTO_ACTIVITYGROUPDETAIL_TEXT_TAG = "MenuGoToActivityGroupDetailText";
				    public const string MENU_GOTO_ACTIVITYGROUPSUMMARY_TEXT_TAG = "MenuGoToActivityGroupSummaryText";
				    public const string MENU_GOTO_ACTIONLIST_TEXT_TAG = "MenuGoToActionListText";
				    public const string MENU_GOTO_ACTIONLISTOVERTIME_TEXT_TAG = "MenuGoToActionListOverTimeText";
				    public const string MENU_GOTO_CONTACTLIST_TEXT_TAG = "MenuGoToContactListText";
				    public const string MENU_GOTO_TEAMAVAILABILITY_TEXT_TAG = "MenuGoToTeamAvailabilityText";
				    public const string MENU_GOTO_WORKLOADANALYSIS_TEXT_TAG = "MenuGoToWorkloadAnalysisText";
				    public const string MENU_GOTO_PROJECTORGANISATION_TEXT_TAG = "MenuGoToProjectOrganisationText";
				    public const string MENU_GOTO_RESPONSIBILITIES_TEXT_TAG = "MenuGoToResponsibilitiesText";
				    public const string MENU_GOTO_RISKANALYSIS_TEXT_TAG = "MenuGoToRiskAnalysisText";
				    public const string MENU_GOTO_ISSUELOG_TEXT_TAG = "MenuGoToIssueLogText";
				    public const string MENU_GOTO_TITLEPAGE_TEXT_TAG = "MenuGoToTitlePageText";
				    public const string MENU_GOTO_NETWORKDIAGRAM_TEXT_TAG = "MenuGoToNetworkDiagramText";
				/// <summary>
				/// Insert menu keys follow the "MenuInsert...Text" pattern. Each value is
				/// independent, so adding an item means adding one field whose value does not
				/// collide with any other field's value.
				/// </summary>
				public const string MENU_INSERT_TEXT_TAG = "MenuInsertText";
					public const string MENU_INSERT_ACTIVITYGROUP_TEXT_TAG = "MenuInsertActivityGroupText";
					public const string MENU_INSERT_MEETING_TEXT_TAG = "MenuInsertMeetingText";
					public const string MENU_INSERT_MILESTONE_TEXT_TAG = "MenuInsertMilestoneText";
					public const string MENU_INSERT_ACTION_TEXT_TAG = "MenuInsertActionText";
					public const string MENU_INSERT_DEPENDENCY_TEXT_TAG = "MenuInsertDependencyText";
					public const string MENU_INSERT_CONTACT_TEXT_TAG = "MenuInsertContactText";
					public const string MENU_INSERT_RISK_TEXT_TAG = "MenuInsertRiskText";
					public const string MENU_INSERT_ISSUE_TEXT_TAG = "MenuInsertIssueText";
                    /// <summary>
                    /// Only the leading whitespace differs on this field; it is an ordinary member
                    /// of Tags like the Insert items above it.
                    /// </summary>
                    public const string MENU_INSERT_ACTIONPOINT_TEXT_TAG = "MenuInsertActionPointText";
				public const string MENU_CONFIGURATION_TEXT_TAG = "MenuConfigurationText";
					public const string MENU_CONFIGURATION_PAGEHEADER_TEXT_TAG = "MenuConfigurationPageHeaderText";
					public const string MENU_CONFIGURATION_PAGEBODY_TEXT_TAG = "MenuConfigurationPageBodyText";
					public const string MENU_CONFIGURATION_FORMAT_TEXT_TAG = "MenuConfigurationFormatText";
						/// <summary>
						/// The Bullet format key sits one level deeper in the visual layout than
						/// the Format key above, but there is no nesting in code: both are flat
						/// members of Tags with unrelated values.
						/// </summary>
						public const string MENU_CONFIGURATION_FORMAT_BULLET_TEXT_TAG = "MenuConfigurationFormatBulletText";
					public const string MENU_CONFIGURATION_TIMERANGE_TEXT_TAG = "MenuConfigurationTimerangeText";
					public const string MENU_CONFIGURATION_SORT_TEXT_TAG = "MenuConfigurationSortText";
					public const string MENU_CONFIGURATION_GRID_SORT_TEXT_TAG = "MenuConfigurationGridSortText";
						/// <summary>
						/// UDSO is used in both the field names and the values of the save and
						/// apply sort keys, for example "MenuConfigurationSortSaveUDSOText". The
						/// same letters appear elsewhere in this file (GridUDSO...,
						/// DIALOGUE_UDSOIMPORTSORT_...), and each of those is a separate key.
						/// </summary>
						public const string MENU_CONFIGURATION_SORT_SAVEUDSO_TEXT_TAG = "MenuConfigurationSortSaveUDSOText";
						public const string MENU_CONFIGURATION_SORT_APPLYUDSO_TEXT_TAG = "MenuConfigurationSortApplyUDSOText";
						public const string MENU_CONFIGURATION_SORT_MOVEITEM_TEXT_TAG = "MenuConfigurationSortMoveItemText";
						public const string MENU_CONFIGURATION_SORT_MOVEITEMTOTOP_TEXT_TAG = "MenuConfigurationSortMoveItemToTopText";
						public const string MENU_CONFIGURATION_SORT_MOVEITEMUP_TEXT_TAG = "MenuConfigurationSortMoveItemUpText";
						public const string MENU_CONFIGURATION_SORT_MOVEITEMDOWN_TEXT_TAG = "MenuConfigurationSortMoveItemDownText";
						public const string MENU_CONFIGURATION_SORT_MOVEITEMTOBOTTOM_TEXT_TAG = "MenuConfigurationSortMoveItemToBottomText";
					public const string MENU_CONFIGURATION_FILTER_TEXT_TAG = "MenuConfigurationFilterText";
					public const string MENU_CONFIGURATION_HIDE_TEXT_TAG = "MenuConfigurationHideText";
					public const string MENU_CONFIGURATION_UNHIDE_TEXT_TAG = "MenuConfigurationUnhideText";
					public const string MENU_CONFIGURATION_EXPORT_CSV_TEXT_TAG = "MenuConfigurationExportCSVText";
					/// <summary>
					/// The field name ends in MERGEAG, but the value is
					/// "MenuConfigurationMergeText" with no AG part. A search for the value turns
					/// up the stored text, while a search for the field name turns up only call
					/// sites.
					/// </summary>
					public const string MENU_CONFIGURATION_MERGEAG_TEXT_TAG = "MenuConfigurationMergeText";
				    public const string MENU_CONFIGURATION_PRINT_TEXT_TAG = "MenuConfigurationPrintText";
				    public const string MENU_CONFIGURATION_EXPORT_TEXT_TAG = "MenuConfigurationExportText";
				    public const string MENU_CONFIGURATION_SENDEXPORT_TEXT_TAG = "MenuConfigurationSendExportText";
					public const string MENU_CONFIGURATION_EXPORTSUBMENU_TEXT_TAG = "MenuConfigurationExportSubMenuText";
						/// <summary>
						/// Unlike most keys, these four values contain spaces and no "Text" or
						/// "Tag" suffix: "Forward One Week", "Backward One Week", "Forward Four
						/// Weeks", "Backward Four Weeks". A lookup must use exactly these
						/// characters, since an exact comparison treats "ForwardOneWeek" or
						/// "forward one week" as different keys.
						/// </summary>
						public const string MENU_CONFIGURATION_FORWARD_ONE_WEEK_TAG = "Forward One Week";
						public const string MENU_CONFIGURATION_BACKWARD_ONE_WEEK_TAG = "Backward One Week";
						public const string MENU_CONFIGURATION_FORWARD_FOUR_WEEKS_TAG = "Forward Four Weeks";
						public const string MENU_CONFIGURATION_BACKWARD_FOUR_WEEKS_TAG = "Backward Four Weeks";
						public const string MENU_CONFIGURATION_OUTLOOK_EXPORT_TAG = "MenuConfigurationOutlookExportText";
						public const string MENU_CONFIGURATION_ADDRESS_BOOK_IMPORT_TAG = "MenuConfigurationImportFromAddressBookText";
						/// <summary>
						/// The AG start, end and both keys share the prefix
						/// "MenuConfigurationOutlookExport" with the plain Outlook export key above
						/// and differ only by Start, End or Both. They are three distinct strings,
						/// and none is derived from the others.
						/// </summary>
						public const string MENU_CONFIGURATION_OUTLOOK_EXPORT_AG_START_TAG = "MenuConfigurationOutlookExportStartText";
						public const string MENU_CONFIGURATION_OUTLOOK_EXPORT_AG_END_TAG = "MenuConfigurationOutlookExportEndText";
						public const string MENU_CONFIGURATION_OUTLOOK_EXPORT_AG_BOTH_TAG = "MenuConfigurationOutlookExportBothText";
				public const string MENU_REPORTING_TEXT_TAG = "MenuReportingText";
					/// <summary>
					/// Reporting menu keys use the "MenuReporting" prefix, while the baseline items
					/// elsewhere that carry REPORTING in their field names use "MenuEdit" values.
					/// Selecting keys by field-name prefix would therefore not match selecting them
					/// by value prefix.
					/// </summary>
					public const string MENU_REPORTING_NEW_TEXT_TAG = "MenuReportingNewText";
					public const string MENU_REPORTING_OPEN_TEXT_TAG = "MenuReportingOpenText";
					public const string MENU_REPORTING_DELETE_TEXT_TAG = "MenuReportingDeleteText";
					public const string MENU_REPORTING_REVIEW_TEXT_TAG = "MenuReportingReviewText";
					public const string MENU_REPORTING_FINALISE_TEXT_TAG = "MenuReportingFinaliseText";
					public const string MENU_REPORTING_EDITFINALISED_TEXT_TAG = "MenuReportingEditFinalisedText";
					public const string MENU_REPORTING_SAVE_TEXT_TAG = "MenuReportingSaveText";
				public const string MENU_MEETING_TEXT_TAG = "MenuMeetingText";
					/// <summary>
					/// The meeting keys cover agenda and minutes actions as separate strings.
					/// Because each is its own const, changing one key's text in whatever store
					/// holds it affects only the item that uses that key.
					/// </summary>
					public const string MENU_MEETING_NEWAGENDA_TEXT_TAG = "MenuMeetingNewAgendaText";
					public const string MENU_MEETING_OPENAGENDA_TEXT_TAG = "MenuMeetingOpenAgendaText";
					public const string MENU_MEETING_STANDARDAGENDA_TEXT_TAG = "MenuMeetingStandardAgendaText";
					public const string MENU_MEETING_NEWMINUTES_TEXT_TAG = "MenuMeetingNewMinutesText";
					public const string MENU_MEETING_OPENMINUTES_TEXT_TAG = "MenuMeetingOpenMinutesText";
				public const string MENU_TOOLS_TEXT_TAG = "MenuToolsText";
					public const string MENU_TOOLS_OPTIONS_TEXT_TAG = "MenuToolsOptionsText";
				/// <summary>
				/// The Window and Help field names end in _TEXT rather than _TEXT_TAG. The suffix
				/// on a field name has no effect on type or behaviour; all are const string fields
				/// whose values are used alike.
				/// </summary>
				public const string MENU_WINDOW_TEXT = "MenuWindowText";
					public const string MENU_WINDOW_MORE_WINDOWS_TEXT = "MenuWindowMoreWindowsText";
				public const string MENU_HELP_TEXT = "MenuHelpText";
					public const string MENU_HELP_CONTENTS_TEXT = "MenuHelpContentsText";
					public const string MENU_HELP_ABOUT_TEXT = "MenuHelpAboutText";
					public const string MENU_HELP_REPORTERROR_TEXT = "MenuHelpReportErrorText";
					/// <summary>
					/// The help item keys each map to one value, such as
					/// "MenuHelpCheckForUpdatesText". Their field names drop the _TAG suffix used
					/// by most menu keys, so a search for "MENU_HELP_" with that suffix finds none
					/// of them.
					/// </summary>
					public const string MENU_HELP_CHECKFORUPDATES_TEXT = "MenuHelpCheckForUpdatesText";
					public const string MENU_HELP_TRANSFERACTIVATION_TEXT = "MenuHelpTransferActivationText";
					public const string MENU_HELP_PRIVACYPOLICY_TEXT = "MenuHelpPrivacyPolicyText";
					public const string MENU_HELP_LICENSEAGREEMENT_TEXT = "MenuHelpLicenseAgreementText";

				// Dialogue strings        

				// page selection section
				public const string PROJECTDIRECTION_PAGESELECTION_GROUP_TAG = "ProjectDirectionPageSelectionGroupTag";
		            /// <summary>
		            /// The page display and free-text title group keys are indented under the page
		            /// selection group for readers only. The compiler treats all three as flat
		            /// members of Tags.
		            /// </summary>
		            public const string PROJECTDIRECTION_PAGEDISPLAY_GROUP_TAG = "ProjectDirectionPageDisplayGroupTag";
					public const string PROJECTDIRECTION_FREETEXTTITLE_GROUP_TAG = "ProjectDirectionFreeTextTitleGroupTag";

				// Dialogue title
				public const string PROJECTDIRECTION_DIALOGUE_TITLE_TAG	= "ProjectDirectionDialogueTitleTag";

				// Dialogue section names
				public const string PROJECTDIRECTION_DIALOGUE_PAGE_SELECTION_TAB_TAG	= "ProjectDirectionPageSelectionTabTag";
				/// <summary>
				/// Tab characters line up the equals signs in this block. Alignment whitespace is
				/// not part of the value, so "ProjectDirectionFontTabTag" carries no padding.
				/// </summary>
				public const string PROJECTDIRECTION_DIALOGUE_FONT_TAB_TAG				= "ProjectDirectionFontTabTag";
				public const string PROJECTDIRECTION_DIALOGUE_TITLE_FONT_TAB_TAG		= "ProjectDirectionTitleFontTabTag";

				// Dialogue control name
				public const string PROJECTDIRECTION_DIALOGUE_FONT_CAPTION_TAG			= "ProjectDirectionDialogueFontCaptionTag";
				/// <summary>
				/// Both caption keys end with "CaptionTag", and their full values differ only by
				/// the word "Title". Exact comparison keeps the font caption and the title font
				/// caption apart.
				/// </summary>
				public const string PROJECTDIRECTION_DIALOGUE_TITLE_FONT_CAPTION_TAG    = "ProjectDirectionDialogueTitleFontCaptionTag";

				// Dialogue check box name
				public const string PROJECTDIRECTION_BUDGET_CHECK			= "ProjectDirectionBudgetCheckTag";
				/// <summary>
				/// The check box keys mostly end in "CheckTag". SUCCESSMETRICS, NEWFREEEXPLAIN and
				/// ORIGINALFREEEXPLAIN below end in "Tag" without "Check", so the ending cannot be
				/// assumed when writing the matching value.
				/// </summary>
				public const string PROJECTDIRECTION_DELIVERABLES_CHECK		= "ProjectDirectionDeliverablesCheckTag";
				public const string PROJECTDIRECTION_FREETEXT_CHECK			= "ProjectDirectionFreeTextCheckTag";
				public const string PROJECTDIRECTION_KEYISSUES_CHECK		= "ProjectDirectionKeyIssuesCheckTag";
				public const string PROJECTDIRECTION_OBJECTIVES_CHECK		= "ProjectDirectionObjectivesCheckTag";
				public const string PROJECTDIRECTION_SUCCESSMETRICS_CHECK	= "ProjectDirectionSuccessMetricsTag";
				public const string PROJECTDIRECTION_NEWFREEEXPLAIN_CHECK = "ProjectDirectionNewFreeExplainTag";
				/// <summary>
				/// The value is used exactly as written, "ProjectDirectionOrginalFreeExplainTag".
				/// It must match its stored entry character for character, and it differs from the
				/// value of the NEWFREEEXPLAIN field above only in the middle word.
				/// </summary>
				public const string PROJECTDIRECTION_ORIGINALFREEEXPLAIN_CHECK = "ProjectDirectionOrginalFreeExplainTag";
				/// <summary>
				/// SHOWBRILANIX and SHOWGRIDLINES line up with tabs and spaces before their values.
				/// As everywhere here, only the quoted text is the value.
				/// </summary>
				public const string PROJECTDIRECTION_SHOWBRILANIX_CHECK	    =	"ProjectDirectionShowBrilanixCheckTag";
				public const string PROJECTDIRECTION_SHOWGRIDLINES_CHECK    =	"ProjectDirectionShowGridLinesCheckTag";

				// Dialogue radio button group
				public const string PROJECTDIRECTION_INDIVIDUAL_PAGES_RAD   =	"ProjectDirectionIndividualPagesRad";
				/// <summary>
				/// The two radio button keys end in "Rad" rather than "Tag". The field names and
				/// values are otherwise parallel, and the shared PROJECTDIRECTION_ prefix has no
				/// bearing on how either is looked up.
				/// </summary>
				public const string PROJECTDIRECTION_SHOW_SUMMARY_PAGE_FORMAT_RAD =	"ProjectDirectionShowSummaryPagesFormatRad";

		/// <summary>
		/// These fields start at a shallower indent, but they still sit inside the braces of Tags,
		/// so they are reached as
		/// Constants.Language.Tags.PROJECTDIRECTION_DIALOGUE_PROJECTDIRECTIONSECTION. Scope follows
		/// braces, not indentation.
		/// </summary>
		public const string PROJECTDIRECTION_DIALOGUE_PROJECTDIRECTIONSECTION	= "ProjectDirectionDialogueProjectDirectionSection";
		/// <summary>
		/// This tab key's value "ProjectDirectionDialoguePageSelectionTab" is a separate string
		/// from the value of PROJECTDIRECTION_DIALOGUE_PAGE_SELECTION_TAB_TAG,
		/// "ProjectDirectionPageSelectionTabTag". The two names look alike, but the values are
		/// unequal, so they select different entries.
		/// </summary>
		public const string PROJECTDIRECTION_DIALOGUE_PAGESELECTION_TAB	= "ProjectDirectionDialoguePageSelectionTab";
		public const string PROJECTDIRECTION_DIALOGUE_BULLETFONT_TAB = "ProjectDirectionDialogueBulletFontTab";
		public const string PROJECTDIRECTION_DIALOGUE_TITLEFONT_TAB = "ProjectDirectionDialogueTitleFontTab";
		/// <summary>
		/// Each of the three project direction tabs has a _TAB key and a matching _TITLE key with
		/// its own value. Changing the stored text for one leaves the other as it was.
		/// </summary>
		public const string PROJECTDIRECTION_DIALOGUE_PAGESELECTION_TITLE = "ProjectDirectionDialoguePageSelectionTitle";
		public const string PROJECTDIRECTION_DIALOGUE_BULLETFONT_TITLE = "ProjectDirectionDialogueBulletFontTitle";
		public const string PROJECTDIRECTION_DIALOGUE_TITLEFONT_TITLE = "ProjectDirectionDialogueTitleFontTitle";

	    /// <summary>
	    /// The email file dialogue keys start at a shallow indent and continue deeper. All five are
	    /// members of Tags, and each value ends in "Tag".
	    /// </summary>
	    public const string EMAIL_FILE_DIALOGUE_TITLE = "EmailFileDialogueTitleTag";
					public const string EMAIL_FILE_DIALOGUE_FILE_NAME_LABEL = "EmailFileDialogueFileNameLabelTag";
					public const string EMAIL_FILE_DIALOGUE_FILE_TYPE_LABEL = "EmailFileDialogueFileTypeLabelTag";
					public const string EMAIL_FILE_DIALOGUE_EMAIL_BUTTON = "EmailFileDialogueEmailButtonTag";
					public const string EMAIL_FILE_DIALOGUE_CANCEL_BUTTON = "EmailFileDialogueCancelButtonTag";

				/// <summary>
				/// There is no space between the equals sign and the value on this field.
				/// Whitespace around the equals sign does not affect a const string's value.
				/// </summary>
				public const string ALLWINDOWS_DIALOGUE_TITLE ="AllWindowsDialogueTitle";
				public const string ALLWINDOWS_DIALOGUE_CAPTION = "AllWindowsDialogueCaption";
				public const string ALLWINDOWS_DIALOGUE_OKCAPTION = "AllWindowsDialogueOKCaption";

				// Toolbar strings
				// Toolbar standard
				public const string TOOLBAR_STANDARD_NEW_TAG =	"MenuFileNewToolTip";
				/// <summary>
				/// The standard toolbar values end in "ToolTip", while the File menu keys for the
				/// same commands end in "Text". For example, TOOLBAR_STANDARD_NEW_TAG is
				/// "MenuFileNewToolTip" and MENU_FILE_NEW_TEXT_TAG is "MenuFileNewText", so a
				/// command's menu caption and its tooltip come from two distinct keys.
				/// </summary>
				public const string TOOLBAR_STANDARD_NEW_WIZARD_TAG = "MenuFileNewWizardToolTip";
				public const string TOOLBAR_STANDARD_OPEN_TAG	=	"MenuFileOpenToolTip";
				public const string TOOLBAR_STANDARD_SAVE_TAG	=	"MenuFileSaveToolTip";
				public const string TOOLBAR_STANDARD_PRINT_TAG	=	"MenuFilePrintToolTip";
				public const string TOOLBAR_STANDARD_PRINT_PREVIEW_TAG	= "MenuFilePrintPreviewToolTip";
				/// <summary>
				/// The export tooltip key "MenuFileExportFileToolTip" carries an extra "File" that
				/// the menu key "MenuFileExportText" does not. The two values are independent, and
				/// neither is formed from the other.
				/// </summary>
				public const string TOOLBAR_STANDARD_EXPORT_FILE_TAG    =   "MenuFileExportFileToolTip";

				// Toolbar formatting
				public const string TOOLBAR_FORMATTING_FONT_COLOUR_TAG = "ToolbarFormattingFontColourText";
				/// <summary>
				/// Formatting toolbar values end in "Text", not "ToolTip" like the standard toolbar
				/// group. Suffix conventions differ between groups, so each value has to be taken
				/// from its declaration.
				/// </summary>
				public const string TOOLBAR_FORMATTING_FONT_SIZE_TAG = "ToolbarFormattingFontSizeText";
				public const string TOOLBAR_FORMATTING_INCREASE_FONT_SIZE_TAG = "ToolbarFormattingIncreaseFontSizeText";
				public const string TOOLBAR_FORMATTING_DECREASE_FONT_SIZE_TAG = "ToolbarFormattingDecreaseFontSizeText";

				// Toolbar indentation
				public const string TOOLBAR_BULLET_MOVE_LEFT_TAG = "MenuConfigurationSortMoveItemLeftText";
				/// <summary>
				/// A toolbar field carries a value from the menu-configuration pattern,
				/// "MenuConfigurationSortMoveItemRightText". Only that value reaches a lookup,
				/// whatever the TOOLBAR_ prefix of the field suggests.
				/// </summary>
				public const string TOOLBAR_BULLET_MOVE_RIGHT_TAG = "MenuConfigurationSortMoveItemRightText";
				/// <summary>
				/// The indent and outdent values are bare words, "IndentBullet" and
				/// "OutdentBullet", with no prefix or suffix. They are still ordinary keys, matched
				/// exactly.
				/// </summary>
				public const string TOOLBAR_BULLET_INDENT_TAG = "IndentBullet";
				public const string TOOLBAR_BULLET_OUTDENT_TAG = "OutdentBullet";

				// Toolbar sort and filter
				public const string TOOLBAR_SORT_AZ_TAG = "SortAZText";
				/// <summary>
				/// The sort and filter values omit the "Toolbar" prefix ("SortZAText",
				/// "RemoveSortText", "FilterDialogueText"). Two of the field names also drop the
				/// _TAG suffix; neither difference changes how the constants behave.
				/// </summary>
				public const string TOOLBAR_SORT_ZA_TAG = "SortZAText";
				public const string TOOLBAR_SORT_REMOVE_SORT = "RemoveSortText";
				public const string TOOLBAR_SORT_FILTER = "FilterDialogueText";
				public const string TOOLBAR_SORT_REMOVE_FILTER = "RemoveFilterText";

				// Toolbar dynamic value settings
				public const string TOOLBAR_ACTION_LIST_TABLE_TAG = "ToolbarActionListTableText";
				public const string TOOLBAR_ACTION_LIST_1_WEEK_TAG = "ToolbarActionList1WeekText";
				/// <summary>
				/// The field name says SEVENDAY while the value says "7Day":
				/// "ToolbarActionList7DayWeekText". Spelling numbers out in field names and as
				/// digits in values happens in several places in this file, so a search for a key
				/// should use its value.
				/// </summary>
				public const string TOOLBAR_ACTION_LIST_SEVENDAY_WEEK_TAG = "ToolbarActionList7DayWeekText";
				public const string TOOLBAR_ACTION_LIST_4_WEEK_TAG = "ToolbarActionList4WeekText";
				public const string TOOLBAR_ACTION_LIST_WEEK_BACKWARDS_TAG = "ToolbarActionList1WeekBackwardsText";
				/// <summary>
				/// The backward and forward one-week toolbar values differ only in their last word
				/// before "Text". Exact comparison keeps them apart, and nothing in code derives
				/// one from the other.
				/// </summary>
				public const string TOOLBAR_ACTION_LIST_WEEK_FORWARDS_TAG = "ToolbarActionList1WeekForwardsText";
				/// <summary>
				/// Hide and unhide toolbar keys are padded with many tabs before the equals sign.
				/// The padding is layout only and leaves the values "ToolbarHideTag" and
				/// "ToolbarUnhideTag" unchanged.
				/// </summary>
				public const string TOOLBAR_HIDE_TAG													= "ToolbarHideTag";
				public const string TOOLBAR_UNHIDE_TAG													= "ToolbarUnhideTag";
				
				// Context strings
				public const string MENU_CONTEXT_COLOUR_TAG							= "MenuContextColourText";
				/// <summary>
				/// Context-menu keys use the "MenuContext" prefix and mostly end in "Text". They
				/// are separate from the main-menu keys even where the action matches, so a context
				/// item and a menu item can show different text.
				/// </summary>
				public const string MENU_CONTEXT_CHANGE_OBJECT_TYPE_TAG				= "MenuContextChangeObjectTypeText";
				public const string MENU_CONTEXT_FORMAT_CONTROL_TAG					= "MenuContextFormatControlText";
				public const string MENU_CONTEXT_FORMAT_PAGEBODY_TAG				= "MenuContextFormatPageBodyText";
				public const string MENU_CONTEXT_FORMAT_PAGEHEADER_TAG				= "MenuContextFormatPageHeaderText";
				public const string MENU_CONTEXT_AGENDA_AND_MINUTES_TAG				= "MenuContextAgendaAndMinutesText";
				public const string MENU_CONTEXT_CREATE_AGENDA_TAG					= "MenuContextCreateAgendaText";
				public const string MENU_CONTEXT_OPEN_AGENDA_TAG					= "MenuContextOpenAgendaText";
				public const string MENU_CONTEXT_NEW_MINUTES_TAG					= "MenuContextNewMinutesText";
				public const string MENU_CONTEXT_VIEW_MINUTES_TAG					= "MenuContextViewMinutesText";
		        public const string MENU_CONTEXT_ADD_TIMELINE_ROW_TAG				= "MenuContextAddTimelineRowText";
		        public const string MENU_CONTEXT_DELETE_TIMELINE_ROW_TAG			= "MenuContextDeleteTimelineRowText";
        		/// <summary>
        		/// Leading spaces on these context lines differ from the tabs above, but they
        		/// compile the same. Each remains a const string in Tags.
        		/// </summary>
        		public const string MENU_CONTEXT_FORMAT_TIMESCALE_TAG				= "MenuContextFormatTimescaleText";
        		public const string MENU_CONTEXT_CHANGE_DATES_TAG					= "MenuContextChangeDatesText";
        		public const string MENU_CONTEXT_CHANGE_BASELINE_DATES_TAG			= "MenuContextChangeBaselineDatesText";
        		public const string MENU_CONTEXT_CHANGE_DATE_TAG					= "MenuContextChangeDateText";
        		public const string MENU_CONTEXT_CHANGE_STATUSPERFORMANCE_TAG		= "MenuContextChangeStatusPerformanceText";
				public const string MENU_CONTEXT_EDIT_TAG							= "MenuContextEditText";
		        /// <summary>
		        /// The field says GO_TO_AGD, while the value adds "Edit":
		        /// "MenuContextGoToAGDEditText". The value is the key that any lookup uses.
		        /// </summary>
		        public const string MENU_CONTEXT_GO_TO_AGD_TAG						= "MenuContextGoToAGDEditText";
                public const string MENU_CONTEXT_GO_TO_CONTACT_TAG					= "MenuContextGoToContactText";
                public const string MENU_CONTEXT_CLEAR_BULLET_BOX_TAG				= "MenuContextClearBulletBoxText";
                public const string MENU_CONTEXT_FORMAT_BULLET_BOX_TAG				= "MenuContextFormatBulletBoxText";
				/// <summary>
				/// The sort keys here end in "FormatText", which sets them apart from the toolbar
				/// sort keys "SortAZText" and "SortZAText". The two sets are not interchangeable.
				/// </summary>
				public const string MENU_CONTEXT_SORT_AZ_FORMAT_TEXT		= "MenuContextSortAZFormatText";
				public const string MENU_CONTEXT_SORT_ZA_FORMAT_TEXT		= "MenuContextSortZAFormatText";
				public const string MENU_CONTEXT_OUTLOOK_EXPORT_TAG			= "MenuContextOutlookExportText";
				/// <summary>
				/// The report context keys share the prefix "MenuContextReport" and end in "Text".
				/// The edit, finalise and save-as-draft entries are separate keys, so each item's
				/// text can be changed without touching the others.
				/// </summary>
				public const string MENU_CONTEXT_REPORT_EDIT_AGS_TAG		= "MenuContextReportEditAGsText";
				public const string MENU_CONTEXT_REPORT_EDIT_MILESTONES_TAG = "MenuContextReportEditMilestonesText";
				public const string MENU_CONTEXT_REPORT_EDIT_REPORT_TAG		= "MenuContextReportEditReportText";
				public const string MENU_CONTEXT_REPORT_EDIT_DATES_TAG		= "MenuContextReportEditDatesText";
				public const string MENU_CONTEXT_REPORT_FINALISE_REPORT_TAG = "MenuContextReportFinaliseReportText";
				public const string MENU_CONTEXT_REPORT_SAVE_AS_DRAFT_TAG	= "MenuContextReportSaveAsDraftText";

				// VIEW names
		        public const string VIEW_TIMELINE_NAME_TAG = "ViewTimelineName";
		        /// <summary>
		        /// View name values begin with "View" and end in "Name", with one exception below.
		        /// A const must be set once at compile time, so these names cannot be adjusted at
		        /// run time through this class.
		        /// </summary>
		        public const string VIEW_ACTIONLISTOVERTIME_NAME_TAG = "ViewActionListOverTimeName";
				public const string VIEW_ACTIONLIST_NAME_TAG = "ViewActionListName";
				public const string VIEW_ACTIVITYGROUPSUMMARY_NAME_TAG = "ViewActivityGroupSummaryName";
				public const string VIEW_CONTACTLIST_NAME_TAG = "ViewContactListName";
				/// <summary>
				/// This view name value drops the "View" prefix its neighbours carry: it is
				/// "ProjectDirectionName", not "ViewProjectDirectionName". A lookup using the
				/// patterned form would not find it.
				/// </summary>
				public const string VIEW_PROJECTDIRECTION_NAME_TAG = "ProjectDirectionName";
		        public const string VIEW_ISSUELOG_NAME_TAG = "ViewIssueLogName";
		        public const string VIEW_ACTIVITYGROUPDETAIL_NAME_TAG = "ViewActivityGroupDetailName";
                public const string VIEW_PROJECTSTATUSREPORT_NAME_TAG = "ViewProjectStatusReportName";

				// other TAG strings
				public const string PAGE_NUMBER_FORMAT_TAG = "PageNumberFormat";
				/// <summary>
				/// The activity group detail variants of the page number and view-and-page format
				/// keys add "ActivityGroupDetail" to the value. They are separate from the general
				/// format keys, so the two views can carry different format text.
				/// </summary>
				public const string PAGE_NUMBER_FORMAT_ACTIVITY_GROUP_DETAIL_TAG = "PageNumberFormatActivityGroupDetail";
				public const string VIEW_AND_PAGE_FORMAT_TAG = "ViewAndPageFormat";
				
				//for activity group details view, we want two Page Number options D.D.Mmm.YY
				public const string VIEW_AND_PAGE_FORMAT_ACTIVITY_GROUP_DETAIL_TAG = "ViewAndPageFormatActivityGroupDetail";
				/// <summary>
				/// The palette title key ends in "Text"; the navigation bar keys that follow end in
				/// "Caption", apart from NAVBAR_TITLE_TAG, which also ends in "Text".
				/// </summary>
				public const string PALETTE_TITLE_TAG = "PaletteTitleText";

				public const string NAVBAR_TITLE_TAG = "NavBarTitleText";
				public const string NAVBAR_PROJECTDIRECTION_TAG = "NavBarProjectDirectionCaption";
				public const string NAVBAR_TIMELINE_TAG = "NavBarTimelineCaption";
				public const string NAVBAR_ACTIVITYGROUP_TAG = "NavBarActivityGroupCaption";
				public const string NAVBAR_ACTIONLIST_TAG = "NavBarActionListCaption";
				public const string NAVBAR_CONTACTS_TAG = "NavBarContactsCaption";
				/// <summary>
				/// The field shortens the view to ALOT, while the value spells it out:
				/// "NavBarActionListOverTimeCaption". The same shorthand appears in other field
				/// names and in some values in this file.
				/// </summary>
				public const string NAVBAR_ALOT_TAG = "NavBarActionListOverTimeCaption";
				public const string NAVBAR_ACTIVITYGROUPSUMMARY_TAG = "NavBarActivityGroupSummaryCaption";
				public const string NAVBAR_ISSUES_TAG = "NavBarIssuesCaption";

				/// <summary>
				/// The spelling key for no suggestions stands alone in its group. As a const it can
				/// also serve as a case label alongside other tags in a switch over a key string.
				/// </summary>
				public const string SPELLING_NOSUGGESTIONS_TAG = "SpellingNoSuggestionsTag";

				/// <summary>
				/// The interlaced timeline caption key and the activity group summary key sit apart
				/// from related groups, but placement in the file has no effect on lookup.
				/// ACTIVITYGROUPSUMMARY_TAG is "ActivityGroupSummary", distinct from
				/// VIEWTYPE_ACTIVITYGROUPSUMMARY and VIEW_ACTIVITYGROUPSUMMARY_NAME_TAG.
				/// </summary>
				public const string INTERLACED_TIMELINE_CAPTION = "InterlacedTimelineCaption";
				public const string ACTIVITYGROUPSUMMARY_TAG = "ActivityGroupSummary";

				/// <summary>
				/// The five BRILANIX keys run Empty, Quarter, Half, ThreeQuarters, Complete, but
				/// they are strings, not enum members, so they have no numeric order. Ordinal
				/// sorting of their values gives "BrilanixComplete", "BrilanixEmpty",
				/// "BrilanixHalf", "BrilanixQuarter", "BrilanixThreeQuarters", so any code that
				/// maps an amount to one of them has to do so explicitly.
				/// </summary>
				public const string BRILANIX_EMPTY = "BrilanixEmpty";
		        public const string BRILANIX_QUARTER = "BrilanixQuarter";
		        public const string BRILANIX_HALF = "BrilanixHalf";
		        public const string BRILANIX_THREEQUARTERS = "BrilanixThreeQuarters";
		        public const string BRILANIX_COMPLETE = "BrilanixComplete";

		        // Project Details tags
		        public const string PROJECT_DELIVERABLES_TAG = "ProjectDeliverablesText";
		        /// <summary>
		        /// The project free text key and its TOKEN sibling differ by the ending "Token".
		        /// They are distinct keys, and neither resolves to the other.
		        /// </summary>
		        public const string PROJECT_FREE_TEXT_TAG = "ProjectFreeText";
		        public const string PROJECT_FREE_TEXT_TOKEN_TAG = "ProjectFreeTextToken";
		        public const string PROJECT_ISSUES_TAG = "ProjectIssuesText";
		        public const string PROJECT_OBJECTIVES_TAG = "ProjectObjectivesText";
		        public const string PROJECT_SCOPE_IN_TAG = "ProjectScopeInText";
				public const string PROJECT_SCOPE_OUT_TAG = "ProjectScopeOutText";
				/// <summary>
				/// The value is used exactly as declared, "ProjectSuccessMeticsText". It will match
				/// only an entry written with the same characters, so copying the spelling from the
				/// field name instead would miss it.
				/// </summary>
				public const string PROJECT_SUCCESS_METRICS_TAG = "ProjectSuccessMeticsText";
				public const string PROJECT_BUDGET_TAG = "ProjectBudgetText";

				// ActivityGroup Details tags
				public const string ACTIVITYGROUP_OBJECTIVES_TAG		= "ActivityGroupObjectivesText";
				/// <summary>
				/// Activity group detail keys parallel the project details keys but carry the
				/// "ActivityGroup" prefix. The two sets are separate, so text for a project field
				/// and the same field on an activity group can differ.
				/// </summary>
				public const string ACTIVITYGROUP_KEYISSUES_TAG			= "ActivityGroupKeyIssuesText";
				public const string ACTIVITYGROUP_DELIVERABLES_TAG		= "ActivityGroupDeliverablesText";
				public const string ACTIVITYGROUP_SUCCESSMETRICS_TAG	= "ActivityGroupSuccessMetricsText";
				public const string ACTIVITYGROUP_BUDGET_TAG			= "ActivityGroupBudgetText";
				public const string ACTIVITYGROUP_FREETEXT_TAG			= "ActivityGroupFreeText";
		     
		        // Event Status and Id's
		        public const string STATUS_NOT_STARTED_TAG = "StatusNotStartedText";
		        /// <summary>
		        /// Status keys are plain strings with no link to any status enum in this file. A
		        /// mapping from a status to its key has to be written where the status is read, and
		        /// adding a status needs a new field here.
		        /// </summary>
		        public const string STATUS_IN_PROGRESS_TAG = "StatusInProgressText";
		        public const string STATUS_COMPLETED_TAG = "StatusCompletedText";
		        public const string STATUS_DEFERRED_TAG = "StatusDeferredText";
		        public const string STATUS_WAITING_TAG = "StatusWaitingText";
		        public const string STATUS_UNSCHEDULED_TAG = "StatusUnscheduledText";
		        public const string STATUS_SCHEDULED_TAG = "StatusScheduledText";
                /// <summary>
                /// Completed-and-minuted, not-achieved and achieved are further status keys beside
                /// the others. Their ordering among the fields carries no meaning at run time.
                /// </summary>
                public const string STATUS_COMPLETED_MINUTED_TAG = "StatusCompletedMinutedText";
                public const string STATUS_NOT_ACHIEVED_TAG = "StatusNotAchievedText";
                public const string STATUS_ACHIEVED_TAG = "StatusAchievedText";
				/// <summary>
				/// STATUS_NULL and the three ITEM_..._FORMAT_TEXT keys drop the _TAG suffix from
				/// their field names. The FORMAT in those names marks them as format texts;
				/// whatever the stored text holds is outside this class.
				/// </summary>
				public const string STATUS_NULL = "StatusNullText";
				public const string ITEM_COMPLETED_FORMAT_TEXT = "ItemCompletedFormatText";
				public const string ITEM_MINUTED_FORMAT_TEXT = "ItemMinutedFormatText";
				public const string ITEM_ACHIEVED_FORMAT_TEXT = "ItemAchievedFormatText";

				// Issue Log Status
				public const string ISSUESTATUS_LIVE_TAG		  = "IssueStatusLiveTag";
				/// <summary>
				/// The issue status keys are two separate strings for live and resolved. Nothing
				/// here restricts an issue to these two values; that is decided where the keys are
				/// used.
				/// </summary>
				public const string ISSUESTATUS_RESOLVED_TAG	  = "IssueStatusResolvedTag";

				// Risk Analysis Impact
				public const string IMPACT_HIGH_TAG			  = "ImpactHighTag";
				/// <summary>
				/// The impact keys give no numeric weight. Ordinal sorting of their values gives
				/// "ImpactHighTag", "ImpactLowTag", "ImpactMediumTag" (H, L, M), not severity
				/// order, so sorting by impact must not sort by these strings.
				/// </summary>
				public const string IMPACT_MEDIUM_TAG			= "ImpactMediumTag";
				public const string IMPACT_LOW_TAG			  = "ImpactLowTag";

				//ID abbreviations
				public const string ACTIVITY_GROUP_TAG		= "ActivityGroupTag";
				/// <summary>
				/// Singular and plural forms have separate keys, for example ACTIVITY_GROUP_TAG
				/// ("ActivityGroupTag") and ACTIVITY_GROUPS_TAG ("ActivityGroupsTag"). Nothing here
				/// chooses between them.
				/// </summary>
				public const string ACTIVITY_GROUPS_TAG		= "ActivityGroupsTag";
				public const string MEETING_TAG				  = "MeetingTag";
				public const string CONTACT_TAG				  = "ContactTag";
				public const string ACTION_TAG				  = "ActionTag";
				public const string ACTIONS_TAG				  = "ActionsTag";
				public const string MEETINGS_TAG			  = "MeetingsTag";
				public const string MILESTONE_TAG			  = "MilestoneTag";
				public const string MILESTONES_TAG			= "MilestonesTag";
				/// <summary>
				/// NULL_TAG is the ordinary string "NullTag", not a null reference. Comparing it
				/// with null gives false, and it behaves as a key like any other.
				/// </summary>
				public const string NULL_TAG				    = "NullTag";
				public const string PROJECT_PROCESS_TAG		= "ProjectProcessTag";
				public const string ISSUE_TAG				    = "IssueTag";

				// Dialogue Font tags
				public const string DIALOGUE_IDEAL_FONT_NAME				= "DialogueIdealFontName";	            
		        /// <summary>
		        /// The ideal and fallback font name keys are two keys, not font names. Whatever
		        /// font each selects comes from the entry stored under "DialogueIdealFontName" or
		        /// "DialogueFallbackFontName".
		        /// </summary>
		        public const string DIALOGUE_FALLBACK_FONT_NAME			    = "DialogueFallbackFontName";

				/// <summary>
				/// The boolean editor keys give separate yes and no entries. They are strings, so
				/// nothing in this class ties them to true or false.
				/// </summary>
				public const string BOOLEAN_EDITOR_YES_TAG					= "BooleanEditorYesTag";
				public const string BOOLEAN_EDITOR_NO_TAG					= "BooleanEditorNoTag";

		        // SpellCheckDialogue tags
		        public const string DIALOGUE_REPLACE_BUTTON_TAG			    = "ReplaceDialogueReplaceButton";
				/// <summary>
				/// Although the comment above names the spell-check dialogue, these values begin
				/// with "ReplaceDialogue". Only the values reach a lookup.
				/// </summary>
				public const string DIALOGUE_REPLACEALL_BUTTON_TAG			= "ReplaceDialogueReplaceAllButton";
				public const string DIALOGUE_REPLACE_LABEL_TAG				= "ReplaceDialogueReplaceLabel";
				public const string DIALOGUE_REPLACE_TITLE_TAG				= "ReplaceDialogueTitle";

				// Typed Value Dialogs
				public const string DIALOGUE_CONTACT_SELECT_TITLE_TAG		= "DialogueContactSelectTag";

		        // FindAndReplace / SpellCheckDialogueTags
				public const string DIALOGUE_FIND_CONTEXT_LABEL_TAG			= "FindDialogueContextLabel";
				/// <summary>
				/// The field name reads MATHCHWORDS; the value is "FindDialogueMatchWordsCheck".
				/// Code must refer to the field by its exact name, while lookups use the value.
				/// </summary>
				public const string DIALOGUE_FIND_MATCHCASE_CHECK_TAG		= "FindDialogueMatchCaseCheck";
				public const string DIALOGUE_FIND_MATHCHWORDS_CHECK_TAG	    = "FindDialogueMatchWordsCheck";
				public const string DIALOGUE_FIND_FINDNEXT_BUTTON_TAG		= "FindDialogueFindNextButton";
				public const string DIALOGUE_FIND_CANCEL_BUTTON_TAG			= "FindDialogueCancelButton";
				public const string DIALOGUE_FIND_TITLE_TAG					= "FindDialogueTitle";

				// Font Dialogue tags
				public const string DIALOGUE_FONT_TITLE_TAG					= "FontDialogueTitle";
				/// <summary>
				/// The font colour value is "FontColourText", with no "FontDialogue" prefix, unlike
				/// the title and apply-to-all keys beside it.
				/// </summary>
				public const string DIALOGUE_FONT_COLOUR_TAG				= "FontColourText";
				public const string DIALOGUE_FONT_APPLYTOALLNOTE			= "FontDialogueApplyToAllNote";
				public const string DIALOGUE_FONT_APPLYTOALLPAGESTEXT		= "FontDialogueApplyToAllPagesText";

		        // AboutBox Dialogue
		        public const string DIALOGUE_ABOUT_TITLE_TAG				= "AboutDialogueTitle";
				/// <summary>
				/// About dialogue values mix "AboutDialogue..." and "About..." prefixes. Each has
				/// to be used as declared, since exact comparison treats "AboutLicenseeLabel" and
				/// "AboutDialogueLicenseeLabel" as different keys.
				/// </summary>
				public const string DIALOGUE_ABOUT_LICENCE_GROUP_TAG        = "AboutDialogueLicenceGroup";
				public const string DIALOGUE_ABOUT_LICENSEE_LABEL_TAG		= "AboutLicenseeLabel";
		        public const string DIALOGUE_ABOUT_COMPANY_LABEL_TAG		= "AboutCompanyLabel";
				public const string DIALOGUE_ABOUT_PRODUCTID_LABEL_TAG      = "AboutProductIDLabel";
				public const string DIALOGUE_ABOUT_ABOUTVERSION_TAG			= "AboutVersionLabel";
				public const string DIALOGUE_ABOUT_VERSIONNUMBER_LABEL_TAG	= "AboutVersionNumberLabel";
				public const string DIALOGUE_ABOUT_LICENSEKEY_LABEL_TAG     = "AboutLicenseKeyLabel";
				/// <summary>
				/// The trial licence key entry is separate from the plain licence key label. Which
				/// of the two is shown is not decided by anything in this class.
				/// </summary>
				public const string DIALOGUE_ABOUT_LICENSEKEY_TRIAL_TAG	    = "AboutLicenseKeyTrial";

				// GridSort Dialogue tags
				public const string DIALOGUE_GRIDSORT_TITLE_TAG				= "GridSortDialogueTitle";
				/// <summary>
				/// The grid sort dialogue keys share the "GridSortDialogue" prefix. The ascending
				/// and descending radio keys are distinct strings, and neither has a default over
				/// the other here.
				/// </summary>
				public const string DIALOGUE_GRIDSORT_COLUMNLABEL_TAG		= "GridSortDialogueColumnLabel";
				public const string DIALOGUE_GRIDSORT_DESCENDING_RADIO_TAG  = "GridSortDialogueDescendingRadio";
				public const string DIALOGUE_GRIDSORT_ASCENDING_RADIO_TAG	= "GridSortDialogueAscendingRadio";
				public const string DIALOGUE_GRIDSORT_SORTORDER_GROUP_TAG	= "GridSortDialogueSortOrderGroup";
				public const string DIALOGUE_GRIDSORT_BLURB_TAG				= "GridSortDialogueBlurb";

				// Date Format Chooser
				public const string DIALOGUE_DATEFORMATCHOOSER_CAPTION_TAG  =   "DialogueDateFormatChooserCaptionTag";
				/// <summary>
				/// The date format chooser values end in "Tag", like their field names. The five
				/// keys cover caption, prefixes, formats, example and locale, each as an
				/// independent string.
				/// </summary>
				public const string DIALOGUE_DATEFORMATCHOOSER_PREFIXES_TAG =   "DialogueDateFormatChooserPrefixesTag";
				public const string DIALOGUE_DATEFORMATCHOOSER_FORMATS_TAG  =   "DialogueDateFormatChooserFormatsTag";
				public const string DIALOGUE_DATEFORMATCHOOSER_EXAMPLE_TAG  =   "DialogueDateFormatChooserExampleTag";
				public const string DIALOGUE_DATEFORMATCHOOSER_LOCALE_TAG   =   "DialogueDateFormatChooserLocaleTag";

				// Main view grids titles
				public const string DIALOGUE_GRID_ACTIONLIST_TITLE				= "GridDialogueActionListTitle";
				/// <summary>
				/// Grid title keys use "GridDialogue" plus a short form such as AGS or PSR. The
				/// abbreviations appear as they stand in both field and value.
				/// </summary>
				public const string DIALOGUE_GRID_AGS_TITLE						= "GridDialogueAGSTitle";
				public const string DIALOGUE_GRID_CONTACT_TITLE					= "GridDialogueContactTitle";
				public const string DIALOGUE_GRID_ISSUELOG_TITLE				= "GridDialogueIssueLogTitle";
				public const string DIALOGUE_GRID_PSR_TITLE						= "GridDialoguePSRTitle";
				public const string DIALOGUE_GRID_DESCRIPTIONFONT_CAPTION		= "GridDialogueDescriptionFontCaption";
				public const string DIALOGUE_GRID_ISSUEDESCRIPTIONFONT_CAPTION	= "GridDialogueIssueDescriptionFontCaption";
				public const string DIALOGUE_GRID_FONT_CAPTION					= "GridDialogueFontCaption";
				public const string DIALOGUE_GRID_FONT_FOOTNOTE					= "GridDialogueFontFootnote";

		        // UDSO Import and Sort
		        public const string DIALOGUE_UDSOIMPORTSORT_TITLE_TAG		        = "GridUDSOImportSortTitle";
		        /// <summary>
		        /// The import-and-sort summary keys split by view, AGD and AL, into two values.
		        /// Each view's summary text therefore lives under its own key.
		        /// </summary>
		        public const string DIALOGUE_UDSOIMPORTSORT_SUMMARY_AGD_TAG	        = "GridUDSOImportSortSummaryAGD";
				public const string DIALOGUE_UDSOIMPORTSORT_SUMMARY_AL_TAG	        = "GridUDSOImportSortSummaryAL";
				public const string DIALOGUE_UDSOIMPORTSORT_COLUMNCHOOSER_TAG       = "GridUDSOImportSortColumnChooser";

				/// <summary>
				/// These are separated by a blank line from the title, summary and column-chooser
				/// keys above, but they are members of Tags the same way. The blank line is layout
				/// only.
				/// </summary>
				public const string DIALOGUE_UDSOIMPORTSORT_ASCENDING_TAG	        = "GridUDSOImportSortAscending";
				public const string DIALOGUE_UDSOIMPORTSORT_DESCENDING_TAG	        = "GridUDSOImportSortDescending";
				public const string DIALOGUE_UDSOIMPORTSORT_IMPORTUDSO_TAG	        = "GridUDSOImportSortImportUDSO";
				public const string DIALOGUE_UDSOIMPORTSORT_REFRESHUDSO_TAG	        = "GridUDSOImportSortRefreshUDSO";
				public const string DIALOGUE_UDSOIMPORTSORT_APPLYTOALLAGS_TAG		= "GridUDSOImportSortApplyToAllAGs";
				
				// Options Dialogue 
				public const string DIALOGUE_OPTIONS_WINDOW_TITLE	        = "OptionsDialogueWindowTitle";

				/// <summary>
				/// The all-files and file-specific captions are two keys. As with every field here,
				/// the const value is fixed at compile time, so the caption text can only vary
				/// through whatever store holds the entry.
				/// </summary>
				public const string DIALOGUE_OPTIONS_ALL_FILES_TAG			= "OptionsDialogueAllFilesCaption";
				public const string DIALOGUE_OPTIONS_FILE_SPECIFIC_TAG      = "OptionsDialogueFileSpecificCaption";

				/// <summary>
				/// Each options tab has a _TAG caption key and, further down, a _TITLE key. The
				/// pairs have unrelated values, for example "OptionsDialogueGeneralCaption" and
				/// "OptionsDialogueGeneralTitle".
				/// </summary>
				public const string DIALOGUE_OPTIONS_GENERAL_TAG	        = "OptionsDialogueGeneralCaption";
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_TAG        = "OptionsDialogueTerminologyCaption";
				public const string DIALOGUE_OPTIONS_FONTICON_TAG	        = "OptionsDialogueFontIconCaption";
				public const string DIALOGUE_OPTIONS_SPELLING_TAG	        = "OptionsDialogueSpellingCaption";
				/// <summary>
				/// The mail entry's field name ends in _TAB, not _TAG like its neighbours. The
				/// value "OptionsDialogueMailCaption" follows the same pattern as the other
				/// captions.
				/// </summary>
				public const string DIALOGUE_OPTIONS_MAIL_TAB		        = "OptionsDialogueMailCaption";
				public const string DIALOGUE_OPTIONS_LOGO_TAG		        = "OptionsDialogueLogoCaption";
				public const string DIALOGUE_OPTIONS_COLOURS_TAG	        = "OptionsDialogueColoursCaption";
				public const string DIALOGUE_OPTIONS_POWERPOINT_TAG         = "OptionsDialoguePowerpointCaption";

				/// <summary>
				/// The title keys repeat the tab order of the caption keys, but field order has no
				/// effect. Each _TITLE value is independent of its _TAG partner.
				/// </summary>
				public const string DIALOGUE_OPTIONS_GENERAL_TITLE	        = "OptionsDialogueGeneralTitle";
				public const string DIALOGUE_OPTIONS_FONTICON_TITLE	        = "OptionsDialogueFontIconTitle";
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_TITLE      = "OptionsDialogueTerminologyTitle";
				public const string DIALOGUE_OPTIONS_SPELLING_TITLE	        = "OptionsDialogueSpellingTitle";
				public const string DIALOGUE_OPTIONS_MAIL_TITLE		        = "OptionsDialogueMailTitle";
				public const string DIALOGUE_OPTIONS_LOGO_TITLE		        = "OptionsDialogueLogoTitle";
				public const string DIALOGUE_OPTIONS_COLOURS_TITLE	        = "OptionsDialogueColoursTitle";
				public const string DIALOGUE_OPTIONS_POWERPOINT_TITLE       = "OptionsDialoguePowerpointTitle";

				//  Tags for the Terminology dialogue
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_GROUP_TAG	    = "TerminologyDialogueGroupBoxText";

				/// <summary>
				/// The terminology keys give current, new, relates-to and original value labels
				/// separate entries, under the "TerminologyDialogue" prefix rather than
				/// "OptionsDialogue".
				/// </summary>
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_CURRENT_TAG    = "TerminologyDialogueCurrentValueText";
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_NEW_TAG	    = "TerminologyDialogueNewValueText";
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_RELATES_TO_TAG = "TerminologyDialogueRelatesToText";
				public const string DIALOGUE_OPTIONS_TERMINOLOGY_ORIGINAL_TAG   = "TerminologyDialogueOriginalValueText";

				// Printed Title Page Logo Dialogue
				public const string DIALOGUE_OPTIONS_PRINTLOGO_LOGOUPLOADCAPTION_TAG = "PrintLogoDialogUploadCaptionTitle";
				/// <summary>
				/// Print logo values use "PrintLogoDialog" without the final "ue" found in
				/// "Dialogue" elsewhere. A lookup must match that exact form.
				/// </summary>
				public const string DIALOGUE_OPTIONS_PRINTLOGO_CHOOSENEWBUTTON_TAG = "PrintLogoDialogChooseNewButtonText";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_CLEAREXISTINGBUTTON_TAG = "PrintLogoDialogClearButtonText";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_CHOOSENEWLABEL_TAG = "PrintLogoDialogChooseNewCaptionText";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_CLEAREXISTINGLABEL_TAG = "PrintLogoDialogClearCaptionText";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_BROWSEFILTERPREFIX_TAG = "PrintLogoDialogBrowseFileFilterText";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_INSTRUCTIONSCAPTION_TAG = "PrintLogoDialogInstructionsCaptionTitle";
				public const string DIALOGUE_OPTIONS_PRINTLOGO_INSTRUCTIONSTEXT_TAG = "PrintLogoDialogInstructionsText";

				// PowerPoint options
				public const string DIALOGUE_OPTIONS_TEMPLATEHOWTO_FOOTNOTE	= "OptionsDialogueTemplateHowToFootnote";
				/// <summary>
				/// The PowerPoint restore label, make-default and restore button keys share the
				/// prefix "OptionsDialoguePowerpoint". They are separate from the
				/// "OptionsPowerpoint..." keys further down, which drop "Dialogue".
				/// </summary>
				public const string DIALOGUE_OPTIONS_POWERPOINT_RESTORELABEL_TAG  = "OptionsDialoguePowerpointRestoreLabel";
				public const string DIALOGUE_OPTIONS_POWERPOINT_MAKEDEFAULT_TAG   = "OptionsDialoguePowerpointMakeDefault";
				public const string DIALOGUE_OPTIONS_POWERPOINT_RESTOREBUTTON_TAG = "OptionsDialoguePowerpointRestoreButton";

				// CONFIRM DELETION GENERIC PROMPT tags
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CONFIRMCAPTION_TAG =	"ConfirmDeletePromptConfirmTitle";
				/// <summary>
				/// Each generic prompt in this and the next two groups has six keys with the same
				/// roles: one choice caption and body, a cancel caption and body, an overall text,
				/// and a form title. The values differ only by the prompt's prefix.
				/// </summary>
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CONFIRMBODY_TAG	=	"ConfirmDeletePromptConfirmText";
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CANCELCAPTION_TAG =	"ConfirmDeletePromptCancelTitle";
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_CANCELBODY_TAG	=	"ConfirmDeletePromptCancelText";
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_OVERALLCAPTION_TAG	=	"ConfirmDeletePromptDialogText";
				public const string DIALOGUE_GENERICPROMPT_CONFIRMDELETE_FORMTITLE_TAG		=	"ConfirmDeletePromptDialogTitle";

				// FILE TOO LARGE GENERIC PROMPT tags
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_CHOOSEALTCAPTION_TAG =	"FileTooLargePromptChooseAgainTitle";
				/// <summary>
				/// The file-too-large prompt replaces the confirm roles with "ChooseAgain" ones.
				/// Its values share no text with the delete prompt's values, so the two prompts
				/// cannot share entries by accident.
				/// </summary>
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_CHOOSEALTBODY_TAG	=	"FileTooLargePromptChooseAgainText";
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_CANCELCAPTION_TAG =		"FileTooLargePromptCancelTitle";
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_CANCELBODY_TAG	=		"FileTooLargePromptCancelText";
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_OVERALLCAPTION_TAG	=	"FileTooLargePromptDialogText";
				public const string DIALOGUE_GENERICPROMPT_FILETOOLARGE_FORMTITLE_TAG	=			"FileTooLargePromptDialogTitle";

				// FILE INACCESSIBLE GENERIC PROMPT tags
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CHOOSEALTCAPTION_TAG =	"FileInaccessiblePromptChooseAgainTitle";
				/// <summary>
				/// The file-inaccessible prompt repeats the six-key shape with the
				/// "FileInaccessiblePrompt" prefix. A new prompt of this kind would fit the same
				/// pattern, but nothing in the code enforces it.
				/// </summary>
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CHOOSEALTBODY_TAG	=	"FileInaccessiblePromptChooseAgainText";
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CANCELCAPTION_TAG =		"FileInaccessiblePromptCancelTitle";
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_CANCELBODY_TAG	=		"FileInaccessiblePromptCancelText";
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_OVERALLCAPTION_TAG	=	"FileInaccessiblePromptDialogText";
				public const string DIALOGUE_GENERICPROMPT_FILEINACCESSIBLE_FORMTITLE_TAG	=		"FileInaccessiblePromptDialogTitle";

				// TIMESCALE DIALOGUE tags
				public const string DIALOGUE_TIMESCALE_TITLE_TAG			= "TimescaleDialogueTitle";

				// Timeline and AGD Dialogue Sections
				public const string DIALOGUE_TIMELINE_TIMELINESECTION		= "TimelineDialogueTimelineSection";
				/// <summary>
				/// Timeline and AGD dialogue section keys use the "TimelineDialogue" and
				/// "AGDDialogue" prefixes. The AGD section keys run timeline, bullets and grid,
				/// each a separate string.
				/// </summary>
				public const string DIALOGUE_TIMELINE_TIMESCALESECTION		= "TimelineDialogueTimescaleSection";
				public const string DIALOGUE_AGD_TIMELINESECTION			= "AGDDialogueTimelineSection";
				public const string DIALOGUE_AGD_BULLETSSECTION				= "AGDDialogueBulletsSection";
				public const string DIALOGUE_AGD_GRIDSECTION				= "AGDDialogueGridSection";

				// Timeline Sections
				public const string DIALOGUE_AGD_COLUMNSTAB					= "AGDDialogueColumnsTab";
				/// <summary>
				/// Tab keys end in "Tab" and title keys in "Title" for the same topics. The five
				/// AGD tab and title pairs differ only in that suffix, which exact comparison keeps
				/// apart.
				/// </summary>
				public const string DIALOGUE_AGD_DATEFORMATTAB				= "AGDDialogueDateFormatTab";
				public const string DIALOGUE_AGD_FONTTAB					= "AGDDialogueFontTab";
				public const string DIALOGUE_AGD_EVENTFONTTAB				= "AGDDialogueEventFontTab";
				public const string DIALOGUE_AGD_BULLETSTAB					= "AGDDialogueBulletsTab";

				public const string DIALOGUE_AGD_COLUMNSTITLE				= "AGDDialogueColumnsTitle";
				public const string DIALOGUE_AGD_DATEFORMATTITLE			= "AGDDialogueDateFormatTitle";
				public const string DIALOGUE_AGD_FONTTITLE					= "AGDDialogueFontTitle";
				public const string DIALOGUE_AGD_EVENTFONTTITLE				= "AGDDialogueEventFontTitle";
				public const string DIALOGUE_AGD_BULLETSTITLE				= "AGDDialogueBulletsTitle";


				/// <summary>
				/// The assign event header and caption keys sit by themselves after a double blank
				/// line. That spacing has no effect on the fields.
				/// </summary>
				public const string DIALOGUE_ASSIGNEVENT_HEADER_TAG			= "AssignEventDialogueHeaderText";
				public const string DIALOGUE_ASSIGNEVENT_CAPTION_TAG		= "AssignEventDialogueCaptionText";

				// Dialogue Captions
				public const string DIALOGUE_TIMELINE_CAPTION 				= "TimelineDialogueCaption";
				/// <summary>
				/// The timeline and AGD dialogue caption keys have trailing spaces before the
				/// equals sign. Only the quoted text is part of each value.
				/// </summary>
				public const string DIALOGUE_AGD_CAPTION 					= "AGDDialogueCaption";

				// Dialogue section headers TIMELINE
				public const string DIALOGUE_TIMELINE_VIEW_OPTIONS		= "TimelineDialogueViewOptions";
				/// <summary>
				/// Section header keys for the timeline dialogue end in "Options" or "Tab". The
				/// interlaced layout key is separate from the plain layout key, so the two sections
				/// can carry different text.
				/// </summary>
				public const string DIALOGUE_TIMELINE_LAYOUT_OPTIONS		= "TimelineDialogueLayoutOptions";
				public const string DIALOGUE_TIMELINE_INTERLACED_LAYOUT_OPTIONS = "TimelineDialogueInterlacedLayoutOptions";
				public const string DIALOGUE_TIMELINE_FONT_OPTIONS		= "TimelineDialogueFontOptions";
				public const string DIALOGUE_TIMELINE_EVENTS_TAB		= "TimelineDialogueEventsTab";
				public const string DIALOGUE_TIMELINE_PROJECT_OPTIONS	= "TimelineDialogueProjectOptions";

				// Dialogue section headers AGD
				public const string DIALOGUE_AGD_VIEW_OPTIONS			= "AGDDialogueViewOptions";
				public const string DIALOGUE_AGD_LAYOUT_OPTIONS			= "AGDDialogueLayoutOptions";
				public const string DIALOGUE_AGD_WORKINGWEEK_TAB		= "AGDDialogueWorkingWeekTab";
				public const string DIALOGUE_AGD_FONT_OPTIONS			= "AGDDialogueFontOptions";
				public const string DIALOGUE_AGD_ROW_TAB				= "AGDDialogueRowTab";
				/// <summary>
				/// The field ends in _TAG while the value ends in "Tab":
				/// "AGDDialogueGridsPageTitleTab". The value decides the lookup.
				/// </summary>
				public const string DIALOGUE_AGD_GRIDS_PAGE_TITLE_TAG	= "AGDDialogueGridsPageTitleTab";

				// Timeline dialogue titles 2.9
				public const string DIALOGUE_TIMELINE_VIEW_OPTIONS_TITLE   = "TimelineDialogueViewOptionsTitle";
				/// <summary>
				/// Title keys for the timeline dialogue end in "Title". Two of them have field
				/// names ending in _TAG_TITLE, but the values "TimelineDialogueGridOptionsTitle"
				/// and "TimelineDialogueLegendOptionsTitle" drop "Tag".
				/// </summary>
				public const string DIALOGUE_TIMELINE_LAYOUT_OPTIONS_TITLE = "TimelineDialogueLayoutOptionsTitle";
				public const string DIALOGUE_TIMELINE_INTERLACED_LAYOUT_OPTIONS_TITLE = "TimelineDialogueInterlacedLayoutOptionsTitle";
				public const string DIALOGUE_TIMELINE_FONT_OPTIONS_TITLE   = "TimelineDialogueFontOptionsTitle";
				public const string DIALOGUE_TIMELINE_PROJECT_OPTIONS_TITLE   = "TimelineDialogueProjectOptionsTitle";
				public const string DIALOGUE_TIMELINE_EVENTS_TITLE          = "TimelineDialogueEventsTitle";
				public const string DIALOGUE_TIMELINE_GRIDS_PAGE_TITLE_TAG_TITLE	= "TimelineDialogueGridOptionsTitle";
				public const string DIALOGUE_TIMELINE_LEGEND_PAGE_TITLE_TAG_TITLE	= "TimelineDialogueLegendOptionsTitle";

				// AGD dialogue titles 2.9
				public const string DIALOGUE_AGD_VIEW_OPTIONS_TITLE 	= "AGDDialogueViewOptionsTitle";
				/// <summary>
				/// The AGD dialogue title keys match the timeline titles in shape, with the
				/// "AGDDialogue" prefix. The grids page title key ends in "GridOptionsTitle",
				/// unlike the AGD grids page tab key.
				/// </summary>
				public const string DIALOGUE_AGD_LAYOUT_OPTIONS_TITLE 	= "AGDDialogueLayoutOptionsTitle";
				public const string DIALOGUE_AGD_FONT_OPTIONS_TITLE 	= "AGDDialogueFontOptionsTitle";
				public const string DIALOGUE_AGD_GRIDS_PAGE_TITLE_TAG_TITLE	= "AGDDialogueGridOptionsTitle";
				public const string DIALOGUE_AGD_ROW_TITLE          	= "AGDDialogueRowTitle";
				public const string DIALOGUE_AGD_WORKINGWEEK_TITLE     	= "AGDDialogueWorkingWeekTitle";


                // Dialogue Control names for TIMELINE
                public const string DIALOGUE_TIMELINE_VIEW_OPTIONS_GROUP  = "TimelineDialogueViewOptionsGroup";
				/// <summary>
				/// Timeline dialogue control keys name groups, labels, radios and checks by suffix.
				/// The radios for meeting, milestone, objectives and similar views are independent
				/// strings, so which one is selected is not recorded in this class.
				/// </summary>
				public const string DIALOGUE_TIMELINE_EVENT_OPTIONS_GROUP = "TimelineDialogueEventOptionsGroup";
				public const string DIALOGUE_TIMELINE_INTERLACED_EXPLANATION_LABEL	= "TimelineDialogueInterlacedExplanationLabel";
				public const string DIALOGUE_TIMELINE_VIEW_EXPLANATION_LABEL	= "TimelineDialogueViewExplanationLabel";
				public const string DIALOGUE_TIMELINE_DISPLAY_OPTIONS_GROUP = "TimelineDialogueDisplayOptionsGroup";
				public const string DIALOGUE_TIMELINE_DEFAULT_VIEW_RADIO  = "TimelineDialogueDefaultViewRadio";
				public const string DIALOGUE_TIMELINE_INTERLACED_VIEW_RADIO  = "TimelineDialogueInterlacedViewRadio";
				public const string DIALOGUE_TIMELINE_MEETING_RADIO  = "TimelineDialogueMeetingRadio";
				public const string DIALOGUE_TIMELINE_MILESTONE_VIEW_RADIO  = "TimelineDialogueMilestoneRadio";
				public const string DIALOGUE_TIMELINE_MEETINGSMILESTONES_RADIO = "TimelineDialogueMeetingsMilestonesRadio";
				public const string DIALOGUE_TIMELINE_OBJECTIVES_VIEW_RADIO  = "TimelineDialogueObjectivesRadio";
				public const string DIALOGUE_TIMELINE_KEYISSUES_VIEW_RADIO  = "TimelineDialogueKeyIssuesRadio";
				public const string DIALOGUE_TIMELINE_DELIVERABLES_VIEW_RADIO  = "TimelineDialogueDeliverablesRadio";
				public const string DIALOGUE_TIMELINE_SUCCESSMETRICS_VIEW_RADIO  = "TimelineDialogueSuccessMetricsRadio";
				public const string DIALOGUE_TIMELINE_BUDGET_VIEW_RADIO  = "TimelineDialogueBudgetRadio";
				/// <summary>
				/// The Gantt radio value adds "View": "TimelineDialogueGanttViewRadio". The other
				/// radios drop "View" in the value even when the field name keeps it, for example
				/// DIALOGUE_TIMELINE_MILESTONE_VIEW_RADIO, which is
				/// "TimelineDialogueMilestoneRadio".
				/// </summary>
				public const string DIALOGUE_TIMELINE_GANTT_RADIO  = "TimelineDialogueGanttViewRadio";
				public const string DIALOGUE_TIMELINE_REVIEW_MODE_CHECK  = "TimelineDialogueReviewModeCheck";
				public const string DIALOGUE_TIMELINE_SHOW_MEETING_DATES_CHECK  = "TimelineDialogueShowMeetingDatesCheck";
				public const string DIALOGUE_TIMELINE_SHOW_MILESTONE_DATES_CHECK  = "TimelineDialogueShowMilestoneDatesCheck";
				public const string DIALOGUE_TIMELINE_ROWS_LABEL  = "TimelineDialogueRowsLabel";
				public const string DIALOGUE_TIMELINE_FIRSTPAGEROWS_LABEL  = "TimelineDialogueFirstPageRowsLabel";
				/// <summary>
				/// The field name says MAY_NOT_FIT, and the value adds "All":
				/// "TimelineDialogueMayNotAllFitOnPageOne". The value is the only part a lookup
				/// sees.
				/// </summary>
				public const string DIALOGUE_TIMELINE_MAY_NOT_FIT_ON_PAGE_ONE_LABEL  = "TimelineDialogueMayNotAllFitOnPageOne";
				public const string DIALOGUE_TIMELINE_SHOW_LEGEND_CHECK  = "TimelineDialogueShowLegendCheck";
				public const string DIALOGUE_TIMELINE_BASELINE_EVENTS_TEXT = "TimelineDialogueBaselineEventsText";
				public const string DIALOGUE_TIMELINE_BASELINE_AGS_TEXT = "TimelineDialogueBaselineAGsText";
				/// <summary>
				/// The progress-ball keys drop the "Dialogue" part from their values:
				/// "TimelineProgressBallsEnabled" and "TimelineProgressBallsColourByPerformance".
				/// </summary>
				public const string DIALOGUE_TIMELINE_PROGRESSBALLS_ENABLED = "TimelineProgressBallsEnabled";
				public const string DIALOGUE_TIMELINE_PROGRESSBALLS_COLOURBYPERFORMANCE = "TimelineProgressBallsColourByPerformance";


                                //TimelineLayout
                public const string DIALOGUE_TIMELINE_AGROW_MIN_HEIGHT_TAG  = "TimelineDialogueAGRowMinHeight";
                /// <summary>
                /// The AG row minimum height keys have interlaced and non-interlaced forms that
                /// differ only by "Interlaced". Exact comparison keeps them apart.
                /// </summary>
                public const string DIALOGUE_TIMELINE_INTERLACEDAGROW_MIN_HEIGHT_TAG  = "TimelineDialogueInterlacedAGRowMinHeight";

        // Interlaced Layout
        public const string DIALOGUE_TIMELINE_INTERLACED_ROW_LAYOUT_GROUP = "TimelineDialogueInterlacedRowLayoutGroup";
        /// <summary>
        /// These fields start at a shallower indent but are still inside Tags, because the braces,
        /// not the whitespace, set the scope.
        /// </summary>
        public const string DIALOGUE_TIMELINE_INTERLACED_ROW_LAYOUT_TEXTROWHEIGHTTITLE = "TimelineDialogueInterlacedRowLayoutTextRowTitle";
        public const string DIALOGUE_TIMELINE_INTERLACED_ROW_LAYOUT_AGROWHEIGHTTITLE = "TimelineDialogueInterlacedRowLayoutAGRowTitle";
        /// <summary>
        /// These AGD timeline layout keys sit under the interlaced layout comment but use the
        /// prefix "DialogueAGD". Their values do not follow the "TimelineDialogue" pattern of the
        /// keys around them.
        /// </summary>
        public const string DIALOGUE_AGD_TIMELINE_LAYOUT_GROUP_TAG = "DialogueAGDLayoutGroup";
        public const string DIALOGUE_AGD_TIMELINE_MEETING_ROWS_TAG = "DialogueAGDTimelineMeetingRowsTag";
        public const string DIALOGUE_AGD_TIMELINE_MILESTONES_ROWS_TAG = "DialogueAGDTimelineMilestonesRowTag";
				public const string DIALOGUE_TIMELINE_INTERLACED_TEXT_HEIGHT  = "TimelineDialogueInterlacedBulletTextHeight";
				public const string DIALOGUE_TIMELINE_INTERLACED_MEETINGS_LABEL  = "TimelineDialogueInterlacedMeetingsLabel";
				public const string DIALOGUE_TIMELINE_INTERLACED_MILESTONES_LABEL  = "TimelineDialogueInterlacedMilestonesLabel";
				/// <summary>
				/// The overlap, width ratio, row height and page percentage keys name layout
				/// settings, but they hold only key strings. No number or setting value is stored
				/// in any of these fields.
				/// </summary>
				public const string DIALOGUE_TIMELINE_MEETING_OVERLAP_TAG = "TimelineDialogueMeetingOverlap";
				public const string DIALOGUE_TIMELINE_MILESTONE_OVERLAP_TAG = "TimelineDialogueMilestoneOverlap";
				public const string DIALOGUE_TIMELINE_EVENT_WIDTH_RATIO_TAG = "TimelineDialogueEventWidth";
				public const string DIALOGUE_TIMELINE_GUTTERROW_HEIGHT_TAG = "TimelineDialogueGutterRowHeight";
				public const string DIALOGUE_TIMELINE_MEETINGROW_HEIGHT_TAG = "TimelineDialogueMeetingRowHeight";
				public const string DIALOGUE_TIMELINE_MILESTONEROW_HEIGHT_TAG = "TimelineDialogueMilestoneRowHeight";
				public const string DIALOGUE_TIMELINE_PAGE_PERCENTAGE_TAG = "TimelineDialoguePagePercentage";


				// Events
				public const string DIALOGUE_TIMELINE_EVENTS_WIDTHHEADER = "TimelineDialogueEventsWidthHeader";
				/// <summary>
				/// The events page keys name a width header and a dates header and footer. Each is
				/// a separate const string, so their texts stay separate.
				/// </summary>
				public const string DIALOGUE_TIMELINE_EVENTS_DATESHEADER = "TimelineDialogueEventsDatesHeader";
				public const string DIALOGUE_TIMELINE_EVENTS_DATESFOOTER = "TimelineDialogueEventsDatesFooter";

				// Layout Page
				public const string DIALOGUE_TIMELINE_LAYOUT_AG_ARROW_BLURB  = "TimelineDialogueLayoutAGArrowBlurb";
				public const string DIALOGUE_TIMELINE_LAYOUT_GUTTERROW_TITLE  = "TimelineDialogueLayoutGutterRowTitle";
				/// <summary>
				/// The page width percentage key is separate from
				/// DIALOGUE_TIMELINE_PAGE_PERCENTAGE_TAG above:
				/// "TimelineDialoguePagePercentageWidth" and "TimelineDialoguePagePercentage"
				/// differ by the final word.
				/// </summary>
				public const string DIALOGUE_TIMELINE_PAGE_WIDTH_PERCENTAGE_TAG = "TimelineDialoguePagePercentageWidth";
				public const string DIALOGUE_TIMELINE_MINIMUM_AG_ROW_HEIGHT_FORMAT = "TimelineDialogueMinimumAGRowHeightFormat";
				public const string DIALOGUE_TIMELINE_AGHEIGHT_PERCENTAGE_TAG = "TimelineDialogueAGHeightPercentage";
				public const string DIALOGUE_TIMELINE_AGLAYOUT_GROUP = "TimelineDialogueAGLayoutGroup";
				public const string DIALOGUE_TIMELINE_LAYOUT_AGROWSTITLE = "TimelineDialogueLayoutAGRowsTitle";
				public const string DIALOGUE_TIMELINE_PROCESS_GROUP		 =	"TimelineDialogueProcessGroup";
				/// <summary>
				/// The first-page and all-pages radio keys are two strings. Nothing here marks
				/// either as the default choice.
				/// </summary>
				public const string DIALOGUE_TIMELINE_PROJECT_FIRSTPAGE_RADIO  = "TimelineDialogueProjectFirstPageRadio";
				public const string DIALOGUE_TIMELINE_PROJECT_ALLPAGES_RADIO  = "TimelineDialogueProjectAllPagesRadio";

				// Grids Page
				public const string DIALOGUE_TIMELINE_GRIDS_PAGE_TITLE_TAG = "TimelineDialogueGridPageTitleTag";
				/// <summary>
				/// Grid page keys mostly use "TimelineDialogueGrid...". The ALOT weekend key among
				/// them uses "ALOTDialogue..." as its value, so it belongs with the timeline grid
				/// keys only by position in the file.
				/// </summary>
				public const string DIALOGUE_TIMELINE_GRIDS_GENERAL_TAG   = "TimelineDialogueGridsGeneralTag";
				public const string DIALOGUE_TIMELINE_GRIDS_HIGHLIGHT_WEEKENDS   = "TimelineDialogueGridsHighlightWeekends";
				public const string DIALOGUE_ALOT_GRIDS_HIGHLIGHT_WEEKENDS   = "ALOTDialogueGridsHighlightWeekends";

				public const string DIALOGUE_TIMELINE_GRIDS_TODAYS_DATE_COLOUR   = "TimelineDialogueGridsTodaysDateColour";
				public const string DIALOGUE_TIMELINE_GRIDS_VERTICAL_LINES= "TimelineDialogueGridsVerticalLines";
				public const string DIALOGUE_TIMELINE_GRIDS_HORIZONTAL_LINES = "TimelineDialogueGridsHorizontalLines";
				public const string DIALOGUE_TIMELINE_GRIDS_STYLE_TAG   = "TimelineDialogueGridsStyleTag";
				public const string DIALOGUE_TIMELINE_GRIDS_EXTEND_PAGE_LABEL_TAG   = "TimelineDialogueGridExtendPageLabel";
				/// <summary>
				/// The three extend radios are All, First and None. Their values differ only in
				/// that word, followed by "Rad".
				/// </summary>
				public const string DIALOGUE_TIMELINE_GRIDS_EXTEND_ALL_RAD_TAG   = "TimelineDialogueGridExtendAllRad";
  			public const string DIALOGUE_TIMELINE_GRIDS_EXTEND_FIRST_RAD_TAG   = "TimelineDialogueGridExtendFirstRad";
  			public const string DIALOGUE_TIMELINE_GRIDS_EXTEND_NONE_RAD_TAG   = "TimelineDialogueGridExtendNoneRad";
  			public const string DIALOGUE_TIMELINE_GRIDS_COLOUR_TAG   = "TimelineDialogueGridsColourTag";
				/// <summary>
				/// The style none key is separate from the style key above,
				/// "TimelineDialogueGridsStyleNoneTag" against "TimelineDialogueGridsStyleTag".
				/// </summary>
				public const string DIALOGUE_TIMELINE_GRIDS_STYLE_NONE_TAG   = "TimelineDialogueGridsStyleNoneTag";

				// Legend Page
				public const string DIALOGUE_TIMELINE_KEYEVENTS_PAGEDISPLAY_HEADER  = "TimelineDialogueKeyEventsPageDisplayHeader";
				/// <summary>
				/// The key events page display and rows headers belong to the legend page section.
				/// Each has its own value, so a change to one header's text does not affect the
				/// other.
				/// </summary>
				public const string DIALOGUE_TIMELINE_KEYEVENTS_ROWS_HEADER   = "TimelineDialogueKeyEventsRowsHeader";

				public const string DIALOGUE_TIMELINE_LEGEND_PAGE_TITLE_TAG   = "TimelineDialogueLegendPageTitleTag";
				/// <summary>
				/// The legend colour, text, shown, font size and font style labels are separate
				/// keys with the "TimelineDialogueLegend" prefix. DIALOGUE_TIMELINE_LEGEND_HEADER
				/// below breaks the pattern with "DialogueTimelineLegendHeader".
				/// </summary>
				public const string DIALOGUE_TIMELINE_LEGEND_COLOUR_LABEL   = "TimelineDialogueLegendColourLabel";
				public const string DIALOGUE_TIMELINE_LEGEND_TEXT_LABEL   = "TimelineDialogueLegendTextLabel";
				public const string DIALOGUE_TIMELINE_LEGEND_SHOWN_LABEL   = "TimelineDialogueLegendShownLabel";
				public const string DIALOGUE_TIMELINE_LEGEND_FONTSIZE_LABEL   = "TimelineDialogueLegendFontSizeLabel";
				public const string DIALOGUE_TIMELINE_LEGEND_FONTSTYLE_LABEL   = "TimelineDialogueLegendFontStyleLabel";
				public const string DIALOGUE_TIMELINE_LEGEND_HEADER   = "DialogueTimelineLegendHeader";

				// Project Options
				public const string DIALOGUE_TIMELINE_PROJECT_MEETINGS_CHECK  = "TimelineDialogueProjectMeetingsCheck";
				/// <summary>
				/// The project meetings and milestones check keys differ only in those words. They
				/// sit in the timeline project options group.
				/// </summary>
				public const string DIALOGUE_TIMELINE_PROJECT_MILESTONES_CHECK  = "TimelineDialogueProjectMilestonesCheck";

				// Font
				public const string DIALOGUE_TIMELINE_AG_FONT_SIZE_TAG = "TimelineDialogueAGFontSize";
				/// <summary>
				/// The font size keys cover AG, meeting and milestone.
				/// DIALOGUE_TIMELINE_FONT_HEADER after them has leading spaces instead of tabs,
				/// which makes no difference to the compiler.
				/// </summary>
				public const string DIALOGUE_TIMELINE_MEETING_FONT_SIZE_TAG = "TimelineDialogueMeetingFontSize";
				public const string DIALOGUE_TIMELINE_MILESTONE_FONT_SIZE_TAG = "TimelineDialogueMilestoneFontSize";
  			public const string DIALOGUE_TIMELINE_FONT_HEADER   = "TimelineDialogueFontHeader";

				// Dialogue Control names for TIMESCALE

				// Tagging
				public const string DIALOGUE_TIMESCALE_DATERANGE_TAB				= "TimescaleDialogueDateRangeTab";
				/// <summary>
				/// Timescale tab keys end in "Tab" and title keys in "Title". The three topics are
				/// date range, working week and row.
				/// </summary>
				public const string DIALOGUE_TIMESCALE_WORKINGWEEK_TAB				= "TimescaleDialogueWorkingWeekTab";
				public const string DIALOGUE_TIMESCALE_ROW_TAB						= "TimescaleDialogueRowTab";

				public const string DIALOGUE_TIMESCALE_DATERANGE_TITLE				= "TimescaleDialogueDateRangeTitle";
				public const string DIALOGUE_TIMESCALE_WORKINGWEEK_TITLE			= "TimescaleDialogueWorkingWeekTitle";
				public const string DIALOGUE_TIMESCALE_ROW_TITLE					= "TimescaleDialogueRowTitle";

				// Display Text
				public const string DIALOGUE_TIMESCALE_ROWS_LABEL					= "TimescaleDialogueRowsLabel";
				/// <summary>
				/// The timescale display keys include a check for each time unit, from year down to
				/// day. As plain strings they carry no order or unit value.
				/// </summary>
				public const string DIALOGUE_TIMESCALE_DATEFORMAT_LABEL				= "TimescaleDialogueDateFormatLabel";
				public const string DIALOGUE_TIMESCALE_YEAR_CHECK					= "TimescaleDialogueYearCheck";
				public const string DIALOGUE_TIMESCALE_QUARTER_CHECK				= "TimescaleDialogueQuarterCheck";
				public const string DIALOGUE_TIMESCALE_MONTH_CHECK					= "TimescaleDialogueMonthCheck";
				public const string DIALOGUE_TIMESCALE_WEEK_CHECK					= "TimescaleDialogueWeekCheck";
				public const string DIALOGUE_TIMESCALE_DAY_CHECK					= "TimescaleDialogueDayCheck";
				public const string DIALOGUE_TIMESCALE_DEFAULTROWS_CHECK			= "TimescaleDialogueDefaultRowsCheck";
				public const string DIALOGUE_TIMESCALE_DATEFORMAT_GROUP				= "TimescaleDialogueDateFormatGroup";
				public const string DIALOGUE_TIMESCALE_ROWLAYOUT_GROUP				= "TimescaleDialogueRowLayoutGroup";
				public const string DIALOGUE_TIMESCALE_CAPTION_LABEL                = "TimescaleDialogueCaptionLabel";
				/// <summary>
				/// Keys in this run have TIMESCALE or TIMELINE field names but values that start
				/// with "Timeline" or "AGDTimeline". For example,
				/// DIALOGUE_TIMESCALE_FONTSIZE_HEADER is "TimelineDialogueFontsizeHeader", so the
				/// value, not the name, points to the entry.
				/// </summary>
				public const string DIALOGUE_TIMELINE_ROWS_CHANGE_HEADER    = "TimelineDialogueRowsChangeHeader";
				public const string DIALOGUE_TIMELINE_ROWS_INSTRUCTIONS_TEXT = "TimelineDialogueRowsInstructionsText";
				public const string DIALOGUE_AGD_TIMELINE_ROWS_INSTRUCTIONS_TEXT = "AGDTimelineDialogueRowsInstructionsText";
				public const string DIALOGUE_TIMESCALE_FONTSIZE_HEADER = "TimelineDialogueFontsizeHeader";
				public const string DIALOGUE_TIMESCALE_FONTSIZE_DESCRIPTION = "TimelineDialogueFontsizeDescription";

				// Working Week Options
                public const string DIALOGUE_TIMESCALE_WORKWEEK_CAPTION             = "TimescaleDialogueWorkWeekCaption";
                /// <summary>
                /// There are seven working-day check keys, one per weekday, each
                /// "TimescaleDialogueWork" plus a three-letter day and "Check". They are separate
                /// strings, so a weekday without its field here would have no key to look up.
                /// </summary>
                public const string DIALOGUE_TIMESCALE_WORKMON_CHECK                = "TimescaleDialogueWorkMonCheck";
                public const string DIALOGUE_TIMESCALE_WORKTUE_CHECK                = "TimescaleDialogueWorkTueCheck";
                public const string DIALOGUE_TIMESCALE_WORKWED_CHECK                = "TimescaleDialogueWorkWedCheck";
                public const string DIALOGUE_TIMESCALE_WORKTHU_CHECK                = "TimescaleDialogueWorkThuCheck";
                public const string DIALOGUE_TIMESCALE_WORKFRI_CHECK                = "TimescaleDialogueWorkFriCheck";
                public const string DIALOGUE_TIMESCALE_WORKSAT_CHECK                = "TimescaleDialogueWorkSatCheck";
                public const string DIALOGUE_TIMESCALE_WORKSUN_CHECK                = "TimescaleDialogueWorkSunCheck";

				// PSR intro pages
				public const string PSR_TITLE_PAGE0  = "PSRTitlePage0";
				/// <summary>
				/// The PSR title page keys are numbered 0 to 3 in their values. Code that builds
				/// such a key from an index would need it to stay within 0 to 3 to match a field in
				/// this file; naming the constants avoids that.
				/// </summary>
				public const string PSR_TITLE_PAGE1  = "PSRTitlePage1";
				public const string PSR_TITLE_PAGE2  = "PSRTitlePage2";
				public const string PSR_TITLE_PAGE3  = "PSRTitlePage3";

				/// <summary>
				/// The week-starts label value begins with "Timescale", while the working week
				/// headers that follow begin with "Timeline". Only the values reach a lookup.
				/// </summary>
				public const string DIALOGUE_TIMESCALE_WEEKSTARTS_LABEL             = "TimescaleDialogueWeekStartsLabel";
				public const string DIALOGUE_TIMELINE_WORKINGWEEK_HEADER   = "TimelineDialogueWorkingWeekHeader";
				public const string DIALOGUE_TIMELINE_WORKINGWEEK_SHADINGHEADER   = "TimelineDialogueWorkingWeekShadingHeader";

				/// <summary>
				/// Field names here say TIMELINE, but the values begin with "TimescaleDialogue",
				/// for example "TimescaleDialogueDisplayedGroup". A value must be taken from its
				/// declaration, not inferred from the field name.
				/// </summary>
				public const string DIALOGUE_TIMELINE_DATERANGE_DISPLAYED_GROUP  = "TimescaleDialogueDisplayedGroup";
				public const string DIALOGUE_TIMELINE_DATERANGE_MOVEDATES_GROUP  = "TimescaleDialogueMoveDatesGroup";
				public const string DIALOGUE_TIMELINE_DATERANGE_CALENDAR_GROUP  = "TimescaleDialogueCalendarGroup";
				public const string DIALOGUE_TIMELINE_ENDDATE_LABEL_TAG  = "TimescaleDialogueEndDateLabel";
				public const string DIALOGUE_TIMELINE_STARTDATE_LABEL_TAG  = "TimescaleDialogueStartDateLabel";
				public const string DIALOGUE_TIMELINE_STARTDATEMOVE_TAG  = "TimescaleDialogueStartDateMoveLabel";
				public const string DIALOGUE_TIMELINE_ENDDATEMOVE_TAG  = "TimescaleDialogueEndDateMoveLabel";
				public const string DIALOGUE_TIMELINE_SETTOPROJECT_CHECK_TAG  = "TimescaleDialogueSetToProjectCheck";
				/// <summary>
				/// The value reads "TimescaleDialoguesApplyDateChangesButton", with "Dialogues"
				/// plural, and must be matched exactly as written. The show-whole-weeks explanation
				/// key below uses the same plural form.
				/// </summary>
				public const string DIALOGUE_TIMELINE_APPLYDATECHANGES_BUTTON_TAG  = "TimescaleDialoguesApplyDateChangesButton";
				public const string DIALOGUE_TIMELINE_SHOW_WHOLE_WEEKS_EXPLANATION = "TimescaleDialoguesShowWholeWeeksExplanation";
				public const string DIALOGUE_TIMELINE_DATERANGE_CAPTION = "TimescaleDialogueDateFormatCaption";
				/// <summary>
				/// The autofit keys switch back to "TimelineDialogue" values, while the date range
				/// caption key before them uses "TimescaleDialogue". The caption, text and button
				/// are three separate keys.
				/// </summary>
				public const string DIALOGUE_TIMELINE_DATERANGE_AUTOFIT_CAPTION = "TimelineDialogueDateFormatAutofitCaption";
				public const string DIALOGUE_TIMELINE_DATERANGE_AUTOFIT_TEXT = "TimelineDialogueDateFormatAutofitText";
				public const string DIALOGUE_TIMELINE_DATERANGE_AUTOFIT_BUTTON = "TimelineDialogueDateFormatAutofitButton";
				public const string DIALOGUE_TIMELINE_DATEFORMAT_SUBDIALOGUE_BLURB = "TimelineDialogueDateFormatSubDialogueBlurb";
				public const string DIALOGUE_TIMELINE_DATEFORMAT_SUBDIALOGUE_TITLE = "TimelineDialogueDateFormatSubDialogueTitle";

				// Dialogue Names for GRID
				// Tabs
				public const string DIALOGUE_GRID_GRIDSECTION				= "GridDialogueGridSection";
				/// <summary>
				/// The grid dialogue tab keys for font, columns and date format share the
				/// "GridDialogue" prefix. The grid section key above them ends in "Section" rather
				/// than "Tab".
				/// </summary>
				public const string DIALOGUE_GRID_FONT_TAB					= "GridDialogueFontTab";
				public const string DIALOGUE_GRID_COLUMNS_TAB				= "GridDialogueColumnsTab";
				public const string DIALOGUE_GRID_DATEFORMAT_TAB			= "GridDialogueDateFormatTab";

				// Captions
				public const string DIALOGUE_GRID_CAPTION					= "GridDialogueCaption";

				// Sections
				public const string DIALOGUE_GRID_PSRSECTION				= "GridDialoguePSRSection";
				/// <summary>
				/// The grid section keys, one per grid view, each end in "Section". The first of
				/// them, for PSR, sits just before this line.
				/// </summary>
				public const string DIALOGUE_GRID_ACTIONLISTSECTION			= "GridDialogueActionListSection";
				public const string DIALOGUE_GRID_AGSSECTION				= "GridDialogueAGSSection";
				public const string DIALOGUE_GRID_CONTACTSECTION			= "GridDialogueContactSection";
				public const string DIALOGUE_GRID_ISSUELOGSECTION			= "GridDialogueIssueLogSection";

				// Titles

				public const string DIALOGUE_GRID_FONT_TITLE				=   "GridDialogueFontTitle";
				/// <summary>
				/// The non-description font title is separate from the plain font title. Further
				/// down, DIALOGUE_GRID_DESCRIPTIONFONT_TITLE adds a third, so grid font texts come
				/// from three distinct keys.
				/// </summary>
				public const string DIALOGUE_GRID_NONDESCRIPTIONFONT_TITLE	=	"GridDialogueNonDescriptionFontTitle";
				public const string DIALOGUE_GRID_COLUMNS_TITLE				=	"GridDialogueColumnsTitle";
				public const string DIALOGUE_GRID_DATEFORMAT_TITLE			=	"GridDialogueDateFormatTitle";

				// MergeAGs Dialogue
				public const string DIALOGUE_MERGEAGS_NAME_LABEL_TAG						= "MergeAGDialogueLabelName";
				/// <summary>
				/// MergeAGs values use "MergeAGDialogue" without the S in the field names. The
				/// label keys end with what they label, such as "LabelMasterGroup".
				/// </summary>
				public const string DIALOGUE_MERGEAGS_MASTER_LABEL_TAG						= "MergeAGDialogueLabelMasterGroup";
				public const string DIALOGUE_MERGEAGS_LIST_LABEL_TAG						= "MergeAGDialogueLabelListGroups";
				public const string DIALOGUE_MERGEAGS_TITLE_TAG								= "MergeAGDialogueTitle";
				public const string DIALOGUE_MERGEAGS_BLURB_TAG								= "MergeAGDialogueBlurb";

				// OPTIONS DIALOGUE tags
				// General tags
				public const string DIALOGUE_OPTIONS_GENERAL_MESSAGESETTINGSGROUP_TAG		= "OptionsGeneralMessageSettingsGroup";
				/// <summary>
				/// The general options keys start "OptionsGeneral", not "OptionsDialogueGeneral".
				/// The autosave label, check box and unit keys are three separate strings.
				/// </summary>
				public const string DIALOGUE_OPTIONS_GENERAL_MESSAGESETTINGSBUTTON_TAG		= "OptionsGeneralMessageSettingsButton";
				public const string DIALOGUE_OPTIONS_GENERAL_MESSAGESETTINGSLABEL_TAG		= "OptionsGeneralMessageSettingsLabel";
				public const string DIALOGUE_OPTIONS_GENERAL_PAGESETTINGSLABEL_TAG			= "OptionsGeneralPageSettingsLabel";
				public const string DIALOGUE_OPTIONS_GENERAL_HIDESORTORDERCHECKBOX_TAG		= "OptionsGeneralHideSortOrderCheckBox";
				public const string DIALOGUE_OPTIONS_GENERAL_HIDELOGOCHECKBOX_TAG			= "OptionsGeneralHideLogoCheckBox";
				public const string DIALOGUE_OPTIONS_GENERAL_HIDESHADOWCHECKBOX_TAG			= "OptionsGeneralHideShadowCheckBox";
				public const string DIALOGUE_OPTIONS_GENERAL_AUTOSAVE_SETTINGS_LABEL_TAG    = "OptionsGeneralAutosaveSettingsLabelTag";
				public const string DIALOGUE_OPTIONS_GENERAL_AUTOSAVE_SETTINGS_CHECKBOX_TAG = "OptionsGeneralAutosaveSettingsCheckBox";
				public const string DIALOGUE_OPTIONS_GENERAL_AUTOSAVE_SETTINGS_UNITS		= "OptionsGeneralAutosaveSettingsUnit";

				// FontIcon tags
				public const string DIALOGUE_OPTIONS_FONTICON_PROJECTFONTSETTINGS_TAG				= "OptionsFontIconProjectFontSettingsLabel";
				/// <summary>
				/// FontIcon values start "OptionsFontIcon". The three performance radios, colours,
				/// thumbs and smileys, differ only in that word.
				/// </summary>
				public const string DIALOGUE_OPTIONS_FONTICON_PERFORMANCESETTINGS_TAG				= "OptionsFontIconPerformanceSettingsLabel";
				public const string DIALOGUE_OPTIONS_FONTICON_FONTCOLOUR_TAG						= "OptionsFontIconColourLabel";
				public const string DIALOGUE_OPTIONS_FONTICON_PROJECTFONT_CHANGEFONTBUTTON_TAG		= "OptionsFontIconProjectFontSettingsButton";
				public const string DIALOGUE_OPTIONS_FONTICON_FONTCOLOUR_RESETFONTCOLOURBUTTON_TAG	= "OptionsFontIconFontColourResetButton";
				public const string DIALOGUE_OPTIONS_FONTICON_PERFORMANCESETTINGS_COLOURSRADIO_TAG  = "OptionsFontIconPerformanceSettingsColoursRadio";
				public const string DIALOGUE_OPTIONS_FONTICON_PERFORMANCESETTINGS_THUMBSRADIO_TAG   = "OptionsFontIconPerformanceSettingsThumbsRadio";
				public const string DIALOGUE_OPTIONS_FONTICON_PERFORMANCESETTINGS_SMILEYSRADIO_TAG  = "OptionsFontIconPerformanceSettingsSmileysRadio";
				/// <summary>
				/// The font picker title, OK and cancel keys are separate from the generic
				/// DIALOGUE_OK_TAG and DIALOGUE_CANCEL_TAG, so the picker's buttons can show
				/// different text.
				/// </summary>
				public const string DIALOGUE_OPTIONS_FONTICON_FONTPICKER_TITLE_TAG					= "OptionsFontIconFontPickerTitle";
				public const string DIALOGUE_OPTIONS_FONTICON_FONTPICKER_OK_TAG						= "OptionsFontIconFontPickerOK";
				public const string DIALOGUE_OPTIONS_FONTICON_FONTPICKER_CANCEL_TAG					= "OptionsFontIconFontPickerCancel";

				// Spelling tags
				public const string DIALOGUE_OPTIONS_SPELLING_ASYOUTYPEGROUP_TAG			= "OptionsSpellingAsYouTypeGroup";
				/// <summary>
				/// The spelling group and check box keys start "OptionsSpelling". Each check box
				/// has its own value, such as "OptionsSpellingIgnoreDigitsCheckBox".
				/// </summary>
				public const string DIALOGUE_OPTIONS_SPELLING_AUTOCORRECTGROUP_TAG			= "OptionsSpellingAutocorrectGroup";
				public const string DIALOGUE_OPTIONS_SPELLING_MAXSUGGESTIONS_TAG			= "OptionsSpellingMaxSuggestionsLabel";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKASYOUTYPE_TAG				= "OptionsSpellingAsYouTypeCheckBox";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKAUTOCORRECT_TAG			= "OptionsSpellingAutocorrectCheckBox";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKAUTOCAPITALISATION_TAG		= "OptionsSpellingAutocapitalisationCheckBox";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKIGNORECAPS_TAG				= "OptionsSpellingIgnoreCapsCheckBox";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKIGNOREMIXEDCASE_TAG		= "OptionsSpellingIgnoreMixedCaseCheckBox";
				public const string DIALOGUE_OPTIONS_SPELLING_CHKIGNOREDIGITS_TAG			= "OptionsSpellingIgnoreDigitsCheckBox";

				// Powerpoint tags
				public const string DIALOGUE_OPTIONS_POWERPOINT_BLURBCAPTION_TAG			= "OptionsPowerpointBlurbCaption";
				/// <summary>
				/// PowerPoint option values start "OptionsPowerpoint", with a lower-case p in
				/// "point", which exact comparison distinguishes from "PowerPoint" spelled
				/// elsewhere in this file.
				/// </summary>
				public const string DIALOGUE_OPTIONS_POWERPOINT_DIALOGUECAPTION_TAG			= "OptionsPowerpointMainCaption";
				public const string DIALOGUE_OPTIONS_POWERPOINT_BROWSE_TAG					= "OptionsPowerpointBrowseLabel";
				public const string DIALOGUE_OPTIONS_POWERPOINT_BROWSEBUTTON_TAG			= "OptionsPowerpointBrowseButton";
				public const string DIALOGUE_OPTIONS_POWERPOINT_CLEARBUTTON_TAG				= "OptionsPowerpointClearButton";
				public const string DIALOGUE_OPTIONS_POWERPOINT_CLEAR_TAG					= "OptionsPowerpointClearLabel";
				public const string DIALOGUE_OPTIONS_POWERPOINT_BLURBTEXT_TAG               = "OptionsPowerpointBlurb";
				public const string DIALOGUE_OPTIONS_POWERPOINT_DEFAULT_TEMPLATE_CAPTION_TAG = "OptionsPowerpointDefaultTemplateCaption";
				public const string DIALOGUE_OPTIONS_POWERPOINT_PROJECT_TEMPLATE_CAPTION_TAG= "OptionsPowerpointCurrentProjectTemplateCaption";
				/// <summary>
				/// The default and current-project template "Empty" keys are separate from their
				/// caption keys above. Both pairs end their values in "Empty" or "Caption".
				/// </summary>
				public const string DIALOGUE_OPTIONS_POWERPOINT_DEFAULT_TEMPLATE_EMPTY_TAG = "OptionsPowerpointDefaultTemplateEmpty";
				public const string DIALOGUE_OPTIONS_POWERPOINT_PROJECT_TEMPLATE_EMPTY_TAG = "OptionsPowerpointCurrentProjectTemplateEmpty";

				// Colours Tab
				public const string DIALOGUE_OPTIONS_COLOURS_INSTRUCTIONS1					= "OptionsColoursInstructions1";
				/// <summary>
				/// The two colour instruction keys are numbered 1 and 2 in their values,
				/// "OptionsColoursInstructions1" and "OptionsColoursInstructions2".
				/// </summary>
				public const string DIALOGUE_OPTIONS_COLOURS_INSTRUCTIONS2					= "OptionsColoursInstructions2";
				public const string DIALOGUE_OPTIONS_COLOURS_AG_COLOURS_CAPTION				= "OptionsColoursAGCaption";
				public const string DIALOGUE_OPTIONS_COLOURS_COLOUR_SETTINGS_CAPTION		= "OptionsColoursSettingsCaption";
				public const string DIALOGUE_OPTIONS_COLOURS_RESET_CAPTION					= "OptionsColoursResetCaption";
				public const string DIALOGUE_OPTIONS_COLOURS_RESET_INSTRUCTIONS				= "OptionsColoursResetInstructions";
				public const string DIALOGUE_OPTIONS_COLOURS_RESET_BUTTON					= "OptionsColoursResetButton";
				/// <summary>
				/// The colour setting keys name a part of the display each, such as the title row
				/// or print border. They hold key strings, not colour values.
				/// </summary>
				public const string DIALOGUE_OPTIONS_COLOURS_TITLE_ROW						= "OptionsColoursTitleRowBG";
				public const string DIALOGUE_OPTIONS_COLOURS_TIMELINES_SCALE				= "OptionsColoursTimelineScale";
				public const string DIALOGUE_OPTIONS_COLOURS_MEETING_ROW					= "OptionsColoursMeetings";
				public const string DIALOGUE_OPTIONS_COLOURS_ACTIONS						= "OptionsColoursActions";
				public const string DIALOGUE_OPTIONS_COLOURS_TABLE_HEADERS					= "OptionsColoursTableHeaders";
				public const string DIALOGUE_OPTIONS_COLOURS_PRINT_BORDER					= "OptionsColoursPrintBorder";
				public const string DIALOGUE_OPTIONS_COLOURS_VIEW_NAME_ROW					= "OptionsColoursViewRowTitleBG";
				public const string DIALOGUE_OPTIONS_COLOURS_MILESTONE_ROW					= "OptionsColoursMilestones";
				public const string DIALOGUE_OPTIONS_COLOURS_OBJSCOPE_HEADER				= "OptionsColoursObjScopeColumnHeader";
				public const string DIALOGUE_OPTIONS_COLOURS_OBJSCOPE_BORDER				= "OptionsColoursObjScopeBorder";
				public const string DIALOGUE_OPTIONS_COLOURS_TIMELINE_AG_ROW				= "OptionsColoursAGLabelRow";
				public const string DIALOGUE_OPTIONS_COLOURS_TIMELINE_LEGEND_ROW			= "OptionsColoursLegendRowBG";
                /// <summary>
                /// The two AG bullet box keys end A and B in their field names and map to
                /// "OptionsColoursAGGroupBulletBox" and "OptionsColoursAGGroupBulletBoxAlt". The
                /// second differs only by "Alt".
                /// </summary>
                public const string DIALOGUE_OPTIONS_COLOURS_AG_BULLETBOX_A					= "OptionsColoursAGGroupBulletBox";
				public const string DIALOGUE_OPTIONS_COLOURS_AG_BULLETBOX_B                 = "OptionsColoursAGGroupBulletBoxAlt";

				// AGDHeaderFormat
				public const string DIALOGUE_AGDHEADER_FORMAT_TITLE			= "FormatAGDHeaderTitle";
				/// <summary>
				/// The AGD header format keys are a title and a bullet group, with the
				/// "FormatAGDHeader" prefix.
				/// </summary>
				public const string DIALOGUE_AGDHEADER_BULLET_GROUP			= "FormatAGDHeaderBulletGroup";

				// FORMAT PAGE HEADER SETTINGS
				// Header Format
				public const string DIALOGUE_PAGEHEADERFORMAT_TITLE							= "FormatPageHeaderTitle";
				/// <summary>
				/// Page header check keys come as project and AG sets for budget, comments,
				/// deliverables, issues, objectives and success metrics. Each project key has an AG
				/// partner whose value adds "AG", for example "FormatPageHeaderCheckProjectBudget"
				/// and "FormatPageHeaderCheckAGBudget".
				/// </summary>
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_BUDGET					= "FormatPageHeaderCheckProjectBudget";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_COMMENTS					= "FormatPageHeaderCheckProjectComments";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_DELIVERABLES				= "FormatPageHeaderCheckProjectDeliverables";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_ISSUES					= "FormatPageHeaderCheckProjectIssues";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_OBJECTIVES				= "FormatPageHeaderCheckProjectObjectives";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_SUCCESSMETRICS			= "FormatPageHeaderCheckProjectSuccessMetrics";
				
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_BUDGET					= "FormatPageHeaderCheckAGBudget";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_COMMENTS				= "FormatPageHeaderCheckAGComments";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_DELIVERABLES			= "FormatPageHeaderCheckAGDeliverables";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_ISSUES					= "FormatPageHeaderCheckAGIssues";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_OBJECTIVES				= "FormatPageHeaderCheckAGObjectives";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_AG_SUCCESSMETRICS			= "FormatPageHeaderCheckAGSuccessMetrics";
				
				/// <summary>
				/// The field name says SHOWBRILANIXS, and the value uses different capitals:
				/// "FormatPageHeaderCheckShowBrilaNixs". Exact comparison is case-sensitive, so
				/// only that form matches.
				/// </summary>
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_SHOWBRILANIXS				= "FormatPageHeaderCheckShowBrilaNixs";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_STATUS					= "FormatPageHeaderCheckStatus";
				public const string DIALOGUE_PAGEHEADERFORMAT_CHK_PERFORMANCE				= "FormatPageHeaderCheckPerformance";
				public const string DIALOGUE_PAGEHEADERFORMAT_LBLFOOTNOTE					= "FormatPageHeaderLblFootnote";
				public const string DIALOGUE_PAGEHEADERFORMAT_APPLYBUTTON					= "FormatPageHeaderApplyButton";
				/// <summary>
				/// The apply and apply-to-all button keys are separate, and the disabled
				/// apply-to-all text below has its own key too.
				/// </summary>
				public const string DIALOGUE_PAGEHEADERFORMAT_APPLYTOALLBUTTON				= "FormatPageHeaderApplyToAllButton";
				public const string DIALOGUE_PAGEHEADERFORMAT_SEPARATOR_BULLET				= "FormatPageHeaderSeparatorBullet";
				public const string DIALOGUE_PAGEHEADERFORMAT_SEPARATOR_TITLE				= "FormatPageHeaderSeparatorTitle";
				public const string DIALOGUE_PAGEHEADERFORMAT_LBLBLURB						= "FormatPageHeaderBlurb";
				public const string DIALOGUE_PAGEHEADERFORMAT_LBLAPPLYTOALLDISABLEDTEXT		= "FormatPageHeaderLabelApplyToAllDisabled";
				

				// Timeline dialogue tags
				public const string DIALOGUE_CHANGE_DATES_DUE_DATE_TAG		= "ChangeDateDialogueDueDate";
				/// <summary>
				/// The change-dates dialogue keys are a due date and a fit-to-events label,
				/// starting "ChangeDateDialogue" in the singular.
				/// </summary>
				public const string DIALOGUE_CHANGE_DATES_FITTOEVENTS_TAG	= "ChangeDateDialogueFitToEvents";

				// AG timeline settings form tags
				public const string DIALOGUE_SHOW_KEY_MEETINGS_CHECK_TAG	    = "DialogueShowKeyMeetingsCheckTag";
				/// <summary>
				/// The AG timeline settings keys start "Dialogue" in their values. Several end in
				/// "LabelTag"; the first and last pairs of rows labels vary, so each must be used
				/// as declared.
				/// </summary>
				public const string DIALOGUE_SHOW_KEY_MILESTONES_CHECK_TAG	    = "DialogueShowKeyMilestonesCheckTag";	
				public const string DIALOGUE_SHOW_PROJECT_PROCESS_ALL_PAGES_CHECK_TAG = "DialogueShowProjectProcessAllPagesCheckTag";
				public const string DIALOGUE_NUMBER_ROWS_LABEL_TAG				= "DialogueNumberRowsLabelTag";
				public const string DIALOGUE_KEY_NUMBER_MEETINGS_LABEL_TAG		= "DialogueKeyNumberMeetingsLabelTag";
				public const string DIALOGUE_KEY_NUMBER_MILESTONES_LABEL_TAG	= "DialogueKeyNumberMilestonesLabelTag";
				public const string DIALOGUE_ACTIVITYGROUPROWS_EXPLANATION_LABEL_TAG = "DialogueActivityGroupRowsExplanationTag";
				public const string DIALOGUE_ACTIVITYGROUP_NUMBER_MEETINGS_LABEL_TAG	= "DialogueActivityGroupNumberMeetingsLabelTag";
				public const string DIALOGUE_ACTIVITYGROUP_NUMBER_MILESTONE_LABEL_TAG	= "DialogueActivityGroupNumberMilestonesLabelTag";
				public const string DIALOGUE_NUMBER_ACTIVITYGROUP_ROWS_FIRST_PAGE_LABEL	= "DialogueActivityGroupRowsFirstPageLabelTag";
				public const string DIALOGUE_NUMBER_ACTIVITYGROUP_ROWS_ALL_PAGES_LABEL	= "DialogueActivityGroupRowsAllPagesLabelTag";				

				// Mail/Calendar entry tags
				public const string DIALOGUE_MAIL_CALENDAR_MINUTES_TAG		= "DialogueMailCalendarMinutesTag";
				/// <summary>
				/// Calendar unit keys come in singular and plural pairs for hour, day and week,
				/// while minutes has only a plural key. Nothing here picks the form for a given
				/// number.
				/// </summary>
				public const string DIALOGUE_MAIL_CALENDAR_HOUR_TAG			= "DialogueMailCalendarHourTag";
				public const string DIALOGUE_MAIL_CALENDAR_HOURS_TAG		= "DialogueMailCalendarHoursTag";
				public const string DIALOGUE_MAIL_CALENDAR_DAY_TAG			= "DialogueMailCalendarDayTag";
				public const string DIALOGUE_MAIL_CALENDAR_DAYS_TAG			= "DialogueMailCalendarDaysTag";
				public const string DIALOGUE_MAIL_CALENDAR_WEEK_TAG			= "DialogueMailCalendarWeekTag";
				public const string DIALOGUE_MAIL_CALENDAR_WEEKS_TAG		= "DialogueMailCalendarWeeksTag";
				public const string DIALOGUE_MAIL_CALENDAR_REMINDERS_GROUP_TAG	= "DialogueMailCalendarReminderGroupTag";
				/// <summary>
				/// The AG start and end, meetings and milestones calendar keys are separate from
				/// the email export keys with similar names below, which start
				/// "DialogueEmailExport".
				/// </summary>
				public const string DIALOGUE_MAIL_CALENDAR_AG_START_TAG			= "DialogueMailCalendarAGStartTag";
				public const string DIALOGUE_MAIL_CALENDAR_AG_END_TAG			= "DialogueMailCalendarAGEndTag";
				public const string DIALOGUE_MAIL_CALENDAR_MEETINGS_TAG			= "DialogueMailCalendarMeetingsTag";
				public const string DIALOGUE_MAIL_CALENDAR_MILESTONES_TAG		= "DialogueMailCalendarMilestonesTag";
				public const string DIALOGUE_MAIL_CALENDAR_REMINDER_TEXT_TAG	= "DialogueMailCalendarReminderTextTag";
				public const string DIALOGUE_MAIL_CALENDAR_GRP_LABEL_TAG		= "DialogueMailCalendarLabelGroupTag";
				public const string DIALOGUE_MAIL_CALENDAR_SET_LABEL_TAG		= "DialogueMailCalendarSetLabelTag";

				// Email Export Filter entry tags
				public const string DIALOGUE_EMAIL_EXPORT_FILTER_ALL_TAG			= "DialogueEmailExportFilterAllTag";
				/// <summary>
				/// Email export filter values mostly start "DialogueEmailExport", but the
				/// responsible filter key is "DialogueEmailResponsibleFilterTag", without "Export".
				/// </summary>
				public const string DIALOGUE_EMAIL_EXPORT_LIST_BOX_FORMAT_TAG		= "DialogueEmailExportListBoxFormatTag";
				public const string DIALOGUE_EMAIL_EXPORT_EXPLANATORY_TAG			= "DialogueEmailExportExplanatoryTag";
				/// <summary>
				/// The items-to-export group key adds an "s":
				/// "DialogueEmailExportsGrpItemsToExportTag". It must be matched with that extra
				/// letter.
				/// </summary>
				public const string DIALOGUE_EMAIL_EXPORT_GRP_ITEMS_TO_EXPORT_TAG	= "DialogueEmailExportsGrpItemsToExportTag";			
				public const string DIALOGUE_EMAIL_EXPORT_AG_START_DATE_TAG			= "DialogueEmailExportAGStartDateTag";
				public const string DIALOGUE_EMAIL_EXPORT_AG_END_DATE_TAG			= "DialogueEmailExportAGEndDateTag";
				public const string DIALOGUE_EMAIL_EXPORT_AG_MEETINGS_TAG			= "DialogueEmailExportAGMeetingsTag";
				public const string DIALOGUE_EMAIL_EXPORT_AG_MILESTONES_TAG			= "DialogueEmailExportAGMilestonesTag";
				public const string DIALOGUE_EMAIL_EXPORT_KEY_MILESTONES_TAG		= "DialogueEmailExportKeyMilestonesTag";
				public const string DIALOGUE_EMAIL_EXPORT_KEY_MEETINGS_TAG			= "DialogueEmailExportKeyMeetingsTag";
				public const string DIALOGUE_EMAIL_EXPORT_GRP_FILTERS_TAG			= "DialogueEmailExportGrpFiltersTag";
				public const string DIALOGUE_EMAIL_EXPORT_AGFILTER_TAG				= "DialogueEmailExportAGFilterTag";
				public const string DIALOGUE_EMAIL_EXPORT_RESPONSIBLEFILTER_TAG		= "DialogueEmailResponsibleFilterTag";				
				public const string DIALOGUE_EMAIL_EXPORT_STATUS_LABEL_TAG			= "DialogueEmailExportStatusLabelTag";
				public const string DIALOGUE_EMAIL_EXPORT_STATUS_NOT_COMPLETED_TAG	= "DialogueEmailExportNotCompletedTag";
				public const string DIALOGUE_EMAIL_EXPORT_GRP_DELETED_TAG			= "DialogueEmailExportGrpDeletedTag";				
				public const string DIALOGUE_EMAIL_EXPORT_LISTBOX_TEXT_TAG			= "DialogueEmailExportListBoxTextTag";
				public const string DIALOGUE_EMAIL_EXPORT_GRP_LISTBOX_TAG			= "DialogueEmailExportGrpListBoxTag";

				// Contact Details Dialogue tags
				public const string DIALOGUE_CONTACT_DETAILS_TITLE_FORMAT_TAG				= "DialogueContactDetailsTitleFormatTag";
				/// <summary>
				/// Contact detail values start "DialogueContactDetails" and end in "Tag". The group
				/// keys contain "Grp" in their values.
				/// </summary>
				public const string DIALOGUE_CONTACT_DETAILS_GRP_PERSONAL_TAG				= "DialogueContactDetailsGrpPersonalTag";
				public const string DIALOGUE_CONTACT_DETAILS_NAME_TAG						= "DialogueContactDetailsNameTag";
				public const string DIALOGUE_CONTACT_DETAILS_JOB_TITLE_TAG					= "DialogueContactDetailsJobTitleTag";
				public const string DIALOGUE_CONTACT_DETAILS_COMPANY_TAG					= "DialogueContactDetailsCompanyTag";
				public const string DIALOGUE_CONTACT_DETAILS_DEPARTMENT_TAG					= "DialogueContactDetailsDepartmentTag";
				public const string DIALOGUE_CONTACT_DETAILS_GRP_DETAILS_TAG				= "DialogueContactDetailsGrpDetailsTag";
				public const string DIALOGUE_CONTACT_DETAILS_BUSINESS_PHONE_TAG				= "DialogueContactDetailsBusinessPhoneTag";
				public const string DIALOGUE_CONTACT_DETAILS_HOME_PHONE_TAG					= "DialogueContactDetailsHomePhoneTag";
				public const string DIALOGUE_CONTACT_DETAILS_FAX_TAG						= "DialogueContactDetailsFaxTag";
				public const string DIALOGUE_CONTACT_DETAILS_MOBILE_TAG						= "DialogueContactDetailsMobileTag";
				public const string DIALOGUE_CONTACT_DETAILS_EMAIL_TAG						= "DialogueContactDetailsEmailTag";
				public const string DIALOGUE_CONTACT_DETAILS_GRP_ADDRESS_TAG				= "DialogueContactDetailsGrpAddressTag";
				/// <summary>
				/// The responsibilities group value is
				/// "DialogueContactDetailsGrpResponsibilitesTag" and is matched exactly as written.
				/// </summary>
				public const string DIALOGUE_CONTACT_DETAILS_GRP_RESPONSIBILITIES_TAG		= "DialogueContactDetailsGrpResponsibilitesTag";
				public const string DIALOGUE_CONTACT_DETAILS_PROJECT_ROLE_TAG				= "DialogueContactDetailsProjectRoleTag";
				/// <summary>
				/// The project role keys, team leader, team member, sponsor, stakeholder and
				/// steering committee, are five separate strings with no ranking among them.
				/// </summary>
				public const string DIALOGUE_CONTACT_DETAILS_TEAM_LEADER_TAG                = "DialogueContactDetailsTeamLeaderTag";
                public const string DIALOGUE_CONTACT_DETAILS_TEAM_MEMBER_TAG                = "DialogueContactDetailsTeamMemberTag";
                public const string DIALOGUE_CONTACT_DETAILS_SPONSOR_TAG                    = "DialogueContactDetailsSponsorTag";
                public const string DIALOGUE_CONTACT_DETAILS_STAKEHOLDER_TAG                = "DialogueContactDetailsStakeholderTag";
                public const string DIALOGUE_CONTACT_DETAILS_STEERING_COMMITTEE_TAG         = "DialogueContactDetailsSteeringCommitteeTag";
                public const string DIALOGUE_CONTACT_DETAILS_NOMINAL_ALLOCATION_TAG			= "DialogueContactDetailsNominalAllocationTag";
				public const string DIALOGUE_CONTACT_DETAILS_GRP_COMMENTS_TAG				= "DialogueContactDetailsGrpCommentsTag";
				/// <summary>
				/// The external import keys name a title, a text, and vCard and address options,
				/// each its own value.
				/// </summary>
				public const string DIALOGUE_CONTACT_EXTERNAL_IMPORT_TITLE_TAG				= "DialogueContactExternalImportTitleTag";
				public const string DIALOGUE_CONTACT_EXTERNAL_IMPORT_TEXT_TAG				= "DialogueContactExternalImportTextTag";
				public const string DIALOGUE_CONTACT_EXTERNAL_IMPORT_VCARD_TAG				= "DialogueContactExternalImportVCardTag";
				public const string DIALOGUE_CONTACT_EXTERNAL_IMPORT_ADDRESS_TAG			= "DialogueContactExternalImportAddressTag";

				// Report Wizard Dialogue
				public const string DIALOGUE_REPORT_WIZARD_NAME_TAG						= "DialogueReportWizardNameTag";
				/// <summary>
				/// The report wizard keys cover the name, start, end, who and due labels, each
				/// ending in "Tag".
				/// </summary>
				public const string DIALOGUE_REPORT_WIZARD_START_TAG					= "DialogueReportWizardStartTag";
				public const string DIALOGUE_REPORT_WIZARD_END_TAG						= "DialogueReportWizardEndTag";
				public const string DIALOGUE_REPORT_WIZARD_WHO_TAG						= "DialogueReportWizardWhoTag";
				public const string DIALOGUE_REPORT_WIZARD_DUE_TAG						= "DialogueReportWizardDueTag";
				public const string DIALOGUE_REPORT_WIZARD_LIST_EXCLUDED_TAG			= "DialogueReportWizardListExcludedTag";
				public const string DIALOGUE_REPORT_WIZARD_LIST_INCLUDED_TAG			= "DialogueReportWizardListIncludedTag";
				public const string DIALOGUE_REPORT_WIZARD_SELECTED_DETAILS_TAG			= "DialogueReportWizardSelectionDetailsTag";
				public const string DIALOGUE_REPORT_WIZARD_EXPLANATORY_TEXT_TAG			= "DialogueReportWizardExplanatoryTextTag";
				public const string DIALOGUE_REPORT_WIZARD_LAST_REPORT_DATE_FORMAT_TAG	= "DialogueReportWizardLastReportFormatTextTag";
				/// <summary>
				/// The field is FIRST_REPORT, but the value is
				/// "DialogueReportWizardLastReportTextTag". Only the value reaches a lookup.
				/// </summary>
				public const string DIALOGUE_REPORT_WIZARD_FIRST_REPORT_TAG				= "DialogueReportWizardLastReportTextTag";
				public const string DIALOGUE_REPORT_WIZARD_CHK_NO_NEXTREPORT_TAG		= "DialogueReportWizardNoNextReportTag";
				public const string DIALOGUE_REPORT_WIZARD_CHK_NO_PREVIOUSREPORT_TAG	= "DialogueReportWizardNoPreviousReportTag";
				public const string DIALOGUE_REPORT_WIZARD_SELECTED_DATE_TEXT_TAG		= "DialogueReportWizardSelectedDateTag";
				public const string DIALOGUE_REPORT_WIZARD_NEXT_DATE_TEXT_TAG			= "DialogueReportWizardNextDateTag";

				public const string DIALOGUE_REPORT_WIZARD_TEAMLEADERS_TEXT_TAG			= "DialogueReportWizardTeamLeadersTag";
				public const string DIALOGUE_REPORT_WIZARD_SPONSORS_TEXT_TAG			= "DialogueReportWizardSponsorsTag";
				public const string DIALOGUE_REPORT_WIZARD_LASTREPORTDATE_TEXT_TAG		= "DialogueReportWizardLastReportDateTag";

				/// <summary>
				/// The AG page and milestone selection keys in the report wizard end in "Text"
				/// rather than "Tag". They are separate from the report edit dialogue keys below,
				/// though the names look alike.
				/// </summary>
				public const string DIALOGUE_REPORT_WIZARD_AG_PAGE_EXPLANATORY_TEXT		= "DialogueReportWizardAGPageExplanatoryText";
				public const string DIALOGUE_REPORT_WIZARD_AG_PAGE_SELECTION_TEXT		= "DialogueReportWizardAGPageSelectionText";
				public const string DIALOGUE_REPORT_WIZARD_AG_PAGE_SELECTION_TITLE_TEXT = "DialogueReportWizardAGPageSelectionTitleText";
				public const string DIALOGUE_REPORT_WIZARD_FORTHCOMING_MILESTONES_TEXT	= "DialogueReportWizardForthcomingMilestonesText";
				public const string DIALOGUE_REPORT_WIZARD_DUE_MILESTONES_TEXT			= "DialogueReportWizardDueMilestonesText";
				public const string DIALOGUE_REPORT_WIZARD_DUE_MILESTONES_SELECTION_TEXT = "DialogueReportWizardDueMilestonesSelectionText";
 				/// <summary>
 				/// A leading space before the tab on this line has no effect. The value ends
 				/// "ForthcomingMilestoneSelectionText", singular, while the field name ends in
 				/// MILESTONES.
 				/// </summary>
 				public const string DIALOGUE_REPORT_WIZARD_FORTHCOMING_MILESTONES_SELECTION_TEXT = "DialogueReportWizardForthcomingMilestoneSelectionText";

				public const string DIALOGUE_REPORT_WIZARD_REPORT_DATE_TITLE_TAG		= "DialogueReportWizardReportDateTitleTag";
				public const string DIALOGUE_REPORT_WIZARD_LEADERSHIP_TITLE_TAG			= "DialogueReportWizardLeadershipTitleTag";

				// Report Load Dialogue
				public const string DIALOGUE_LOAD_REPORT_TITLE_TAG = "DialogueLoadReportTitleTag";
				/// <summary>
				/// The load and delete report dialogue keys each come as a title and text pair.
				/// </summary>
				public const string DIALOGUE_LOAD_REPORT_TEXT_TAG  = "DialogueLoadReportTextTag";

				// Report Delete Dialogue
				public const string DIALOGUE_DELETE_REPORT_TITLE_TAG = "DialogueDeleteReportTitleTag";
				public const string DIALOGUE_DELETE_REPORT_TEXT_TAG = "DialogueDeleteReportTextTag";

				// Report Selector Dialogue
				public const string DIALOGUE_REPORTSELECTOR_DRAFTS_TAG = "DialogueReportSelectorDraftsTag";
				/// <summary>
				/// The drafts and final selector keys are two separate strings.
				/// </summary>
				public const string DIALOGUE_REPORTSELECTOR_FINAL_TAG  = "DialogueReportSelectorFinalTag";

				// Report Save Dialogue
				public const string DIALOGUE_SAVE_REPORT_TITLE_TAG			= "DialogueSaveReportTitleTag";
				/// <summary>
				/// The field name has UDPATE, while the value spells "UpdateProject":
				/// "DialogueSaveReportGrpUpdateProjectTag".
				/// </summary>
				public const string DIALOGUE_SAVE_REPORT_GRP_UDPATE_PROJECT_TAG = "DialogueSaveReportGrpUpdateProjectTag";
				public const string DIALOGUE_SAVE_REPORT_EXPLANATORY_TEXT_TAG	= "DialogueSaveReportExplanatoryTextTag";
				public const string DIALOGUE_SAVE_REPORT_UPDATE_FILE_TAG		= "DialogueSaveReportUpdateProjectTag";
				public const string DIALOGUE_SAVE_REPORT_NO_UPDATE_TAG			= "DialogueSaveReportNoUpdateTag";
				public const string DIALOGUE_SAVE_REPORT_FINALISE_TAG			= "DialogueSaveReportFinaliseTag";
				public const string DIALOGUE_SAVE_REPORT_DRAFT_TAG				= "DialogueSaveReportAsDraftTag";
				public const string DIALOGUE_SAVE_REPORT_DISCARD_TAG			= "DialogueSaveReportDiscardTag";
				/// <summary>
				/// The finalise, draft and two discard description keys are separate, so new and
				/// saved reports can show different discard text.
				/// </summary>
				public const string DIALOGUE_SAVE_REPORT_FINALISE_DESCRIPTION	= "DialogueSaveReportFinaliseDescription";
				public const string DIALOGUE_SAVE_REPORT_DRAFT_DESCRIPTION		= "DialogueSaveReportDraftDescription";				
				public const string DIALOGUE_SAVE_REPORT_DISCARD_NEW_DESCRIPTION = "DialogueSaveReportDiscardNewDescription";	
				public const string DIALOGUE_SAVE_REPORT_DISCARD_SAVED_DESCRIPTION = "DialogueSaveReportDiscardSavedDescription";
				/// <summary>
				/// The two save-report header keys are numbered 1 and 2 in their values.
				/// </summary>
				public const string DIALOGUE_SAVE_REPORT_HEADER_TAG_1			= "DialogueSaveReportHeaderTag1";
				public const string DIALOGUE_SAVE_REPORT_HEADER_TAG_2			= "DialogueSaveReportHeaderTag2";
				
				/// <summary>
				/// The confirm-discard keys are a title and a blurb, starting
				/// "ConfirmDiscardReport".
				/// </summary>
				public const string CONFIRM_DISCARD_REPORT_TITLE_TAG			= "ConfirmDiscardReportTitleTag";
				public const string CONFIRM_DISCARD_REPORT_BLURB_TAG			= "ConfirmDiscardReportBlurbTag";

				// Report Edit Dialogue
				public const string DIALOGUE_EDIT_REPORT_DUE_MILESTONE_SELECTION_TEXT		= "DialogueEditReportDueMilestoneSelectionText";
				public const string DIALOGUE_EDIT_REPORT_FORTHCOMING_MILESTONE_SELECTION_TEXT = "DialogueEditReportForthcomingMilestoneSelectionText";
				public const string DIALOGUE_EDIT_REPORT_AG_SELECTION_TEXT	= "DialogueEditReportAGSelectionText";
				public const string DIALOGUE_EDIT_REPORT_AG_TEXT			= "DialogueEditReportAGText";
				public const string DIALOGUE_EDIT_REPORT_MILESTONE_TEXT		= "DialogueEditReportMilestoneText";
				public const string DIALOGUE_EDIT_REPORT_DATES_TEXT			= "DialogueEditReportDatesText";

				// Grid Format tags
				public const string DIALOGUE_GRIDFORMAT_CAPTION_TAG					= "DialogueGridFormatCaptionTag";
				public const string DIALOGUE_GRIDFORMAT_DATEFORMAT_CAPTION			= "DialogueGridFormatDateCaptionTag";
				public const string DIALOGUE_GRIDFORMAT_FONT_CAPTION				= "DialogueGridFormatFontCaptionTag";

				public const string DIALOGUE_GRIDFORMAT_EVENTBULLETFONT_CAPTION		= "DialogueGridFormatEventBulletFontCaptionTag";
				public const string DIALOGUE_GRIDFORMAT_ISSUEBULLETFONT_CAPTION		= "DialogueGridFormatIssueBulletFontCaptionTag";
				public const string DIALOGUE_GRIDFORMAT_EVENTBULLETFONT_TAB_TAG		= "DialogueGridFormatEventBulletFontTabCaptionTag";
				public const string DIALOGUE_GRIDFORMAT_ISSUEBULLETFONT_TAB_TAG		= "DialogueGridFormatIssueBulletFontTabCaptionTag";
				/// <summary>
				/// The date format consumer keys name one place that uses a date format each. Their
				/// values start "DateFormatType", not "DateFormatConsumer" like the field names.
				/// </summary>
				public const string DATEFORMAT_CONSUMER_ALOTEVENT_TAG				= "DateFormatTypeALOTEventTag";
                public const string DATEFORMAT_CONSUMER_ALOTTIMESCALE1WEEK_TAG		= "DateFormatTypeALOTTimescale1WeekTag";
				public const string DATEFORMAT_CONSUMER_ALOTTIMESCALE4WEEK_TAG		= "DateFormatTypeALOTTimescale4WeekTag";
				public const string DATEFORMAT_CONSUMER_GRID_TAG					= "DateFormatTypeGridTag";
				/// <summary>
				/// The timeline row consumers cover year, quarter, month, week and day rows, each a
				/// separate key with no order among them.
				/// </summary>
				public const string DATEFORMAT_CONSUMER_TIMELINEYEARROW_TAG			= "DateFormatTypeTimelineYearRowTag";
				public const string DATEFORMAT_CONSUMER_TIMELINEQUARTERROW_TAG		= "DateFormatTypeTimelineQuarterRowTag";
				public const string DATEFORMAT_CONSUMER_TIMELINEMONTHROW_TAG		= "DateFormatTypeTimelineMonthRowTag";
				public const string DATEFORMAT_CONSUMER_TIMELINEWEEKROW_TAG			= "DateFormatTypeTimelineWeekRowTag";
				public const string DATEFORMAT_CONSUMER_TIMELINEDAYROW_TAG			= "DateFormatTypeTimelineDayRowTag";

				// PSR Wizard
				public const string PSR_WIZARD_INTRO_TITLE							= "PSRWizardIntroTitle";
				/// <summary>
				/// The PSR wizard intro keys are a title, a blurb and a hide-title key.
				/// </summary>
				public const string PSR_WIZARD_INTRO_BLURB							= "PSRWizardIntroBlurb";
				public const string PSR_WIZARD_INTRO_HIDE_TITLE						= "PSRWizardIntroHideTitle";

				// MessageBox tags
				public const string MESSAGEBOX_TOO_FEW_CONTACTS_TAG					= "MessageBoxTooFewContactsTag";
				/// <summary>
				/// Message box keys start "MessageBox". Some field names end in _TAG and some in
				/// _TEXT or _TITLE, but all behave the same.
				/// </summary>
				public const string MESSAGEBOX_UPDATE_STATUS_REPORT_TAG				= "MessageBoxUpdateStatusReportTag";
				public const string MESSAGEBOX_UPDATE_STATUS_REPORT_TITLE_TAG		= "MessageBoxUpdateStatusReportTitleTag";
				public const string MESSAGEBOX_DELETED_ACTIVE_REPORT_TAG			= "MessageBoxDeletedActiveReportTag";
				public const string MESSAGEBOX_DELETED_ALL_REPORTS_TAG				= "MessageBoxDeletedAllReportsTag";
				public const string MESSAGEBOX_DELETED_REPORT_TITLE_TAG				= "MessageBoxDeletedReportTitleTag";
				/// <summary>
				/// The removing-deleted-report-item text value drops "Text":
				/// "MessageBoxRemovingDeletedReportItem".
				/// </summary>
				public const string MESSAGEBOX_REMOVING_DELETED_REPORT_ITEM_TITLE	= "MessageBoxRemovingDeletedReportItemTitle";
				public const string MESSAGEBOX_REMOVING_DELETED_REPORT_ITEM_TEXT	= "MessageBoxRemovingDeletedReportItem";
				public const string MESSAGEBOX_REPORT_NO_BASELINE_SET_TEXT			= "MessageBoxReportNoBaselineSetText";
				public const string MESSAGEBOX_INDENTED_HEADER_BULLETS_TEXT			= "MessageBoxIndentedHeaderBulletsText";
				public const string MESSAGEBOX_INDENTED_HEADER_BULLETS_TITLE_TEXT		= "MessageBoxIndentedHeaderBulletsTitleText";
				public const string MESSAGEBOX_NO_BLANK_AG_NAMES_TEXT					= "MessageBoxNoBlankAGNamesText";
				public const string MESSAGEBOX_NO_BLANK_AG_NAMES_TITLE					= "MessageBoxNoBlankAGNamesTitle";
				public const string MESSAGEBOX_FILE_NOT_FOUND_TEXT					= "MessageBoxFileNotFoundText";
				public const string MESSAGEBOX_FILE_NOT_FOUND_TITLE					= "MessageBoxFileNotFoundTitle";
				/// <summary>
				/// File-has-changed keys put TITLE before TEXT, while the file-not-found keys above
				/// put TEXT first. Field order has no effect.
				/// </summary>
				public const string MESSAGEBOX_FILEHASCHANGED_TITLE					= "MessageBoxFileHasChangedTitle";
				public const string MESSAGEBOX_FILEHASCHANGED_TEXT					= "MessageBoxFileHasChangedText";
				public const string MESSAGEBOX_SAVE_FAILED_TEXT						= "MessageBoxSaveFailedText";
				public const string MESSAGEBOX_SAVE_FAILED_TITLE					= "MessageBoxSaveFailedTitle";
                public const string MESSAGEBOX_BROWSER_NOT_FOUND_TEXT               = "MessageBoxBrowserNotFoundText";
                public const string MESSAGEBOX_BROWSER_NOT_FOUND_TITLE              = "MessageBoxBrowserNotFoundTitle";
                /// <summary>
                /// The AGs-start-on-page-two keys are a text and title pair.
                /// </summary>
                public const string MESSAGEBOX_TIMELINE_AGSSTARTONPAGETWO_TEXT      = "MessageBoxTimelineAGsStartOnPageTwoText";
                public const string MESSAGEBOX_TIMELINE_AGSSTARTONPAGETWO_TITLE     = "MessageBoxTimelineAGsStartOnPageTwoTitle";

				// Toolbar Tool tiptexts
                public const string STATUS_TOOLTIP = "StatusToolTip";

				// Licensing dialogue tags

				// Launch form
				// Launch form buttons
				public const string LICENSING_BUYNOW						= "LicensingBuyNowTag";
				/// <summary>
				/// Licensing values start "Licensing". The buy-now and enter-serial keys come in
				/// main and description pairs.
				/// </summary>
				public const string LICENSING_BUYNOWDESCRIPTION				= "LicensingBuyNowDescriptionTag";
				public const string LICENSING_ENTERSERIAL					= "LicensingEnterSerialTag";
				public const string LICENSING_ENTERSERIALDESCRIPTION		= "LicensingEnterSerialDescriptionTag";
				public const string LICENSING_CONTINUE						= "LicensingContinueTag";
				public const string LICENSING_QUIT							= "LicensingQuitTag";
				public const string LICENSING_TRIALDAYSCOUNT				= "LicensingTrialDaysCountTag";
				public const string LICENSING_TRIALDAYCOUNTBUTTON			= "LicensingTrialDayCountTag";
				/// <summary>
				/// This field has the same value as LICENSING_TRIALDAYSCOUNT two fields above,
				/// "LicensingTrialDaysCountTag". The two compare equal, so both name the same
				/// entry, and using both as case labels in one switch would not compile because of
				/// the repeated label.
				/// </summary>
				public const string LICENSING_TRIALDAYSCOUNTBUTTON			= "LicensingTrialDaysCountTag";
				public const string LICENSING_TRIALMUSTBUY					= "LicensingTrialMustBuy";
				/// <summary>
				/// The unactivated day and days count keys have distinct values,
				/// "LicensingUnactivatedDaysCountTag" and "LicensingUnactivatedDayCountTag",
				/// differing only in the letter s.
				/// </summary>
				public const string LICENSING_UNACTIVATEDDAYSCOUNT			= "LicensingUnactivatedDaysCountTag";
				public const string LICENSING_UNACTIVATEDDAYCOUNT			= "LicensingUnactivatedDayCountTag";
				public const string LICENSING_UNACTIVATEDMUSTACTIVATE		= "LicensingUnactivatedMustActivate";
				public const string LICENSING_ENTERSERIALACTIVATE			= "LicensingEnterSerialActivateTag";
				public const string LICENSING_ENTERSERIALACTIVATEDESCRIPTION= "LicensingEnterSerialActivateDescriptionTag";

				public const string LICENSING_SPLASH_TITLE					= "LicensingSplashTitle";
				public const string LICENSING_DIALOGUE_TITLE				= "LicensingDialogueTitle";
				/// <summary>
				/// The splash blurb keys for valid day and valid days differ only in the final s.
				/// The expired and invalid blurbs follow with their own keys.
				/// </summary>
				public const string LICENSING_SPLASHBLURBVALIDDAY			= "LicensingSplashBlurbValidDay";
				public const string LICENSING_SPLASHBLURBVALIDDAYS			= "LicensingSplashBlurbValidDays";

				// This is used if a licence key has been validated, but has an expired cutoff date	            
				public const string LICENSING_SPLASHBLURBEXPIRED            = "LicensingSplashBlurbExpired";

				// This is used if no valid licence key has been entered
				public const string LICENSING_SPLASHBLURBINVALID			= "LicensingSplashBlurbInvalid";

				// Transfer Dialogue
				public const string LICENSING_TRANSFER_WEBTEXT              = "LicensingTransferWebText";
				/// <summary>
				/// The transfer keys pair text and description for the web and cancel choices, then
				/// a title and two blurbs.
				/// </summary>
				public const string LICENSING_TRANSFER_WEBDESCRIPTION       = "LicensingTransferWebDescription";
				public const string LICENSING_TRANSFER_CANCELTEXT			= "LicensingTransferCancelText";
				public const string LICENSING_TRANSFER_CANCELDESCRIPTION	= "LicensingTransferCancelDescription";
				public const string LICENSING_TRANSFER_TITLE				= "LicensingTransferTitle";
				public const string LICENSING_TRANSFER_BLURB					= "LicensingTransferBlurb";
				public const string LICENSING_TRANSFER_DISABLED_BLURB		= "LicensingTransferDisabledBlurb";

				// Phone transfer
				public const string LICENSING_TRANSFER_PHONETEXT			= "LicensingTransferPhoneText";
				public const string LICENSING_TRANSFER_PHONEDESCRIPTION		= "LicensingTransferPhoneDescription";
				public const string LICENSING_TRANSFER_COMPLETETEXT			= "LicensingTransferCompleteText";
				public const string LICENSING_TRANSFER_COMPLETETITLE		= "LicensingTransferCompleteTitle";
				/// <summary>
				/// The failed-safe and failed-unsafe keys have text and title forms, four keys in
				/// all, with values differing in "Safe" or "UnSafe".
				/// </summary>
				public const string LICENSING_TRANSFER_FAILEDSAFE_TEXT		= "LicensingTransferFailedSafeText";
				public const string LICENSING_TRANSFER_FAILEDUNSAFE_TEXT	= "LicensingTransferFailedUnSafeText";
				public const string LICENSING_TRANSFER_FAILEDSAFE_TITLE		= "LicensingTransferFailedSafeTitle";
				public const string LICENSING_TRANSFER_FAILEDUNSAFE_TITLE	= "LicensingTransferFailedUnSafeTitle";

 				// Phone Transfer form
				public const string LICENSING_PHONETRANSFER_DESCRIPTION		= "LicensingPhoneTransferDescription";
				/// <summary>
				/// Phone transfer form keys start "LicensingPhoneTransfer". The challenge and
				/// response keys are labels, not codes.
				/// </summary>
				public const string LICENSING_PHONETRANSFER_BUTTONTEXT		= "LicensingPhoneTransferButton";
				public const string LICENSING_PHONETRANSFER_CHALLENGE		= "LicensingPhoneTransferChallenge";
				public const string LICENSING_PHONETRANSFER_RESPONSE		= "LicensingPhoneTransferResponse";
				public const string LICENSING_PHONETRANSFER_ERRORINVALIDCHALLENGE = "LicensingPhoneTransferErrorInvalidChallenge";
				public const string LICENSING_PHONETRANSFER_ERRORUNKNOWN	= "LicensingPhoneTransferErrorUnknown";
				public const string LICENSING_PHONETRANSFER_SERIALNUMBER	= "LicensingPhoneTransferSerialNumber";
				public const string LICENSING_PHONETRANSFER_COMPUTERCODE	= "LicensingPhoneTransferComputerCode";

			    // other dialogues
				public const string LICENSINGDLG_ENTERSERIALTITLE			= "LicensingDlgEnterSerialTitle";
				public const string LICENSINGDLG_ACTIVATIONOPTIONSTITLE		= "LicensingDlgActivationOptionsTitle";
				public const string LICENSINGDLG_PHONEACTIVATIONTITLE		= "LicensingDlgPhoneActivationTitle";
				public const string LICENSINGDLG_WEBACTIVATIONTITLE			= "LicensingDlgWebActivationTitle";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDTITLE	= "LicensingDlgWebActivationFailedTitle";
				public const string LICENSINGDLG_ACTIVATIONSUCCEEDEDTITLE	= "LicensingDlgActivationSucceededTitle";
				public const string LICENSINGDLG_ACTIVATIONSUCCEEDEDBLURB	= "LicensingDlgActivationSucceededBlurb";
				
				/// <summary>
				/// The footer keys match the dialogue titles above. The web-activation-failed
				/// dialogue also has retry and phone button keys.
				/// </summary>
				public const string LICENSINGDLG_ACTIVATIONOPTIONSFOOTER	= "LicensingDlgActivationOptionsFooter";
				public const string LICENSINGDLG_ENTERSERIALFOOTER			= "LicensingDlgEnterSerialFooter";
				public const string LICENSINGDLG_ENTERSERIALBACKBUTTON		= "LicensingDlgEnterSerialBack";
				public const string LICENSINGDLG_PHONEACTIVATIONFOOTER		= "LicensingDlgPhoneActivationFooter";
				public const string LICENSINGDLG_WEBACTIVATIONFOOTER		= "LicensingDlgWebActivationFooter";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDFOOTER	= "LicensingDlgWebActivationFailedFooter";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDRETRYBUTTON = "LicensingDlgWebActivationFailedRetryButton";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDPHONEBUTTON = "LicensingDlgWebActivationFailedPhoneButton";
				public const string LICENSINGDLG_ENTERSERIAL_PASTE			    = "LicensingDlgEnterSerialPaste";

				// Activate later reminders
				public const string LICENSINGDLG_ACTIVATELATERREMINDERBODYVALID		= "LicensingActivateLaterReminderBodyTrialValid";
				public const string LICENSINGDLG_ACTIVATELATERREMINDEROKVALID		= "LicensingActivateLaterReminderOkTrialValid";
				public const string LICENSINGDLG_ACTIVATELATERREMINDEROKEXPIRED		= "LicensingActivateLaterReminderOkTrialExpired";
				public const string LICENSINGDLG_ACTIVATELATERREMINDERBODYEXPIRED	= "LicensingActivateLaterReminderBodyTrialExpired";
				public const string LICENSINGDLG_ACTIVATEFAILUREBODY				= "LicensingActivateFailureBody";
				public const string LICENSINGDLG_ACTIVATEFAILURETITLE				= "LicensingActivateFailureTitle";
				public const string LICENSINGDLG_ACTIVATELATERREMINDERTITLE			= "LicensingActivateLaterReminderTitle";

				/// <summary>
				/// The password, update, licence agreement button and serial number keys end their
				/// values in "Tag".
				/// </summary>
				public const string LICENSINGDLG_PASSWORD					= "LicensingDlgPasswordTag";
				public const string LICENSINGDLG_UPDATE						= "LicensingDlgUpdateTag";
				public const string LICENSINGDLG_LICENSEAGREEMENTBUTTONTAG	= "LicensingDlgLicenseAgreementButtonTag";
				public const string LICENSINGDLG_SERIALNUMBER				= "LicensingDlgSerialNumberTag";

				// SERIAL VALIDATION
				public const string LICENSINGDLG_SERIALPASSWORDVALIDATION	= "LicensingDlgSerialPasswordValidationTag";
				public const string LICENSINGDLG_SERIALNUMBERVALIDATION		= "LicensingDlgSerialNumberValidationTag";
				public const string LICENSINGDLG_SERIALTOREGISTERBLURB		= "LicensingDlgSerialToRegisterBlurb";
				public const string LICENSINGDLG_SERIALVALIDATIONFAILEDMESSAGE	= "LicensingDlgSerialValidationFailedMessage";
				public const string LICENSINGDLG_SERIALVALIDATIONFAILEDTITLE	= "LicensingDlgSerialValidationFailedTitle";

				// Licensing agreement
				public const string LICENSINGDLG_LICENSEAGREEMENT			= "LicensingDlgLicenseAgreementBlurb";
				public const string LICENSINGDLG_LICENSEAGREEMENTBODY		= "LicensingDlgLicenseAgreementBody";
				public const string LICENSINGDLG_LICENSEAGREEMENTTITLE		= "LicensingDlgLicenseAgreementTitle";
				
				// Privacy policy
				public const string LICENSINGDLG_PRIVACYPOLICYBODY			= "LicensingDlgPrivacyPolicyBody";
                public const string LICENSINGDLG_PRIVACYPOLICYTITLE			= "LicensingDlgPrivacyPolicyTitle";

				/// <summary>
				/// The back, activate-now and activate-later button keys end their values in "Tag".
				/// </summary>
				public const string LICENSINGDLG_BACKBUTTON					= "LicensingDlgBackTag";
				public const string LICENSINGDLG_ACTIVATENOWBUTTON			= "LicensingDlgActivateNowTag";
				public const string LICENSINGDLG_ACTIVATELATERBUTTON		= "LicensingDlgActivateLaterTag";

				// After key entered
				public const string LICENSINGDLG_WEBACTIVATIONBLURB			= "LicensingDlgWebActivationBlurb";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDLOCALBLURB = "LicensingDlgWebActivationFailedConnection";
				public const string LICENSINGDLG_WEBACTIVATIONFAILEDREMOTEBLURB = "LicensingDlgWebActivationFailedInvalid";
                
				// Web activation
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSCONNECTING = "LicensingDlgWebActivationStatusConnecting";
				/// <summary>
				/// The web activation status keys are six separate strings, connecting, server,
				/// applying, success, failed and pinging. The field order does not set an order for
				/// the statuses.
				/// </summary>
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSSERVER	= "LicensingDlgWebActivationStatusServer";
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSAPPLYING = "LicensingDlgWebActivationStatusApplying";
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSSUCCESS = "LicensingDlgWebActivationStatusSuccess";
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSFAILED  = "LicensingDlgWebActivationStatusFailed";
				public const string LICENSINGDLG_WEBACTIVATIONSTATUSPINGING = "LicensingDlgWebActivationStatusPinging";

				// Phone activation
				public const string LICENSINGDLG_PHONEACTIVATIONSERIALBLURB	= "LicensingDlgPhoneActivationSerialBlurb";
				/// <summary>
				/// The phone activation keys are two blurbs and three headers, for licence key,
				/// response code and activation code.
				/// </summary>
				public const string LICENSINGDLG_PHONEACTIVATIONTELEPHONEBLURB  = "LicensingDlgPhoneActivationTelephoneBlurb";
				public const string LICENSINGDLG_PHONEACTIVATIONLICENSEKEYHEADER = "LicensingDlgPhoneActivationLicenseKeyHeader";
				public const string LICENSINGDLG_PHONEACTIVATIONRESPONSECODEHEADER = "LicensingDlgPhoneActivationResponseCodeHeader";
				public const string LICENSINGDLG_PHONEACTIVATIONACTIVATIONCODEHEADER = "LicensingDlgPhoneActivationActivationCodeHeader";

				// Activation options
				public const string LICENSINGDLG_ACTOPTACTIVATIONBLURB		= "LicensingDlgActOptActivationBlurb";
				public const string LICENSINGDLG_ACTOPTOPTIONSTAG			= "LicensingDlgActOptOptionsTag";
				public const string LICENSINGDLG_ACTOPTPRIVACYBLURB			= "LicensingDlgActOptPrivacyBlurb";
				public const string LICENSINGDLG_ACTOPTLICENCEKEYHEADER		= "LicensingDlgActOptLicenceKeyHeader";
				public const string LICENSINGDLG_ACTOPTUPDATELICENCEKEYBUTTON = "LicensingDlgActOptUpdateLicenceKeyButton";
				public const string LICENSINGDLG_ACTOPTPHONEACTIVATIONRADIO = "LicensingDlgActOptPhoneActivationRadio";
				public const string LICENSINGDLG_ACTOPTWEBACTIVATIONRADIO   = "LicensingDlgActOptWebActivationRadio";
				public const string LICENSINGDLG_ACTOPTMOREDETAILSBUTTON	= "LicensingDlgActOptMoreDetailsButton";

				// Additional Licensing Messages
				public const string LICENSING_TRANSFER_DEACTIVATEFAILED		= "LicensingTransferDeactivateFailed";

				// Constants
				public const string DEFAULT_CONTACT_NAME					= "Project Manager";
				/// <summary>
				/// The DEFAULT_CONTACT_NAME field just above holds "Project Manager", words with a
				/// space, while this field holds a key-style value. They are different strings, and
				/// neither can be built from the other.
				/// </summary>
				public const string DEFAULT_NEW_CONTACT_NAME				= "DefaultNewContactName";

				// Page Control names
				// Timeline
				public const string PAGECONTROL_TIMELINE_TIMELINECONTROL_PPMEETINGS_TAG					= "TimelinePPMeetingsTag";
				/// <summary>
				/// Timeline page control keys start "Timeline". PPMeetings, PPMilestones and
				/// PPActivityGroups are three keys, and the interlaced activity groups key is a
				/// fourth.
				/// </summary>
				public const string PAGECONTROL_TIMELINE_TIMELINECONTROL_PPMILESTONES_TAG					= "TimelinePPMilestonesTag";
				public const string PAGECONTROL_TIMELINE_TIMELINECONTROL_PPACTIVITYGROUPS_TAG				= "TimelinePPActivityGroupsTag";
				public const string PAGECONTROL_TIMELINE_TIMELINECONTROL_PPACTIVITYGROUPS_INTERLACED_TAG    = "TimelinePPActivityGroupInterlacedTag";
				public const string PAGECONTROL_TIMELINE_TIMELINECONTROL_LEGEND_TAG							= "TimelineLegendTag";
				/// <summary>
				/// The default AG legend text key ends "FormatStringTag". It is a key like the
				/// others; any format it names lives under that key elsewhere.
				/// </summary>
				public const string DEFAULT_AG_LEGEND_TEXT_FORMAT_STRING_TAG								= "DefaultAGLegendTextFormatStringTag";
				public const string TIMELINE_SCROLL_TIP_TAG													= "TimelineScrollTag";
				public const string TIMELINE_HIDDENEVENT_TOOLTIP_FORMAT_TAG									= "TimelineHiddenEventTag";
				/// <summary>
				/// The move, extend and contract keys come in forward and back forms, six keys in
				/// all, in no fixed order.
				/// </summary>
				public const string TIMELINE_MOVE_FORWARD_TAG												= "TimelineMoveForwardTag";
				public const string TIMELINE_EXTEND_FORWARD_TAG												= "TimelineExtendForwardTag";
				public const string TIMELINE_EXTEND_BACK_TAG												= "TimelineExtendBackTag";
				public const string TIMELINE_CONTRACT_FORWARD_TAG											= "TimelineContractForwardTag";
				public const string TIMELINE_CONTRACT_BACK_TAG												= "TimelineContractBackTag";
				public const string TIMELINE_MOVE_BACK_TAG													= "TimelineMoveBackTag";
				/// <summary>
				/// The tooltip and duration format keys have values without "Tag", such as
				/// "TimelineEventToolTipFormat".
				/// </summary>
				public const string ACTIVITYGROUP_TOOLTIP_FORMAT											= "TimelineActivityGroupToolTipFormat";
				public const string EVENT_TOOLTIP_FORMAT													= "TimelineEventToolTipFormat";
				public const string AG_DURATION_FORMAT_STRING												= "TimelineAGDurationFormat";

				// Fit to page 2.9.0 added for Activity Group and TL
				public const string TIMELINE_AGFITTOPAGE_FITTOPAGEBTNMAIN								= "TimelineAGFitToPageFitToPageButtonMain";
				public const string TIMELINE_AGFITTOPAGE_FITTOPAGEBTNEXTRA								= "TimelineAGFitToPageFitToPageButtonExtra";
				public const string TIMELINE_AGFITTOPAGE_SPLITBTNMAIN									= "TimelineAGFitToPageSplitButtonMain";
				public const string TIMELINE_AGFITTOPAGE_SPLITBTNEXTRA									= "TimelineAGFitToPageSplitButtonExtra";
				public const string TIMELINE_AGFITTOPAGE_CAPTION										= "TimelineAGFitToPageCaption";
				public const string TIMELINE_AGFITTOPAGE_SUBCAPTION										= "TimelineAGFitToPageSubCaption";
				public const string TIMELINE_AGFITTOPAGE_TITLE											= "TimelineAGFitToPageTitle";
                public const string TIMELINE_AGFITTOPAGE_ALWAYSDOTHIS									= "TimelineAGFitToPageAlwaysDoThis";
				public const string TIMELINE_TLFITTOPAGE_FITTOPAGEBTNMAIN								= "TimelineTLFitToPageFitToPageButtonMain";
				public const string TIMELINE_TLFITTOPAGE_FITTOPAGEBTNEXTRA								= "TimelineTLFitToPageFitToPageButtonExtra";
				public const string TIMELINE_TLFITTOPAGE_SPLITBTNMAIN									= "TimelineTLFitToPageSplitButtonMain";
				public const string TIMELINE_TLFITTOPAGE_SPLITBTNEXTRA									= "TimelineTLFitToPageSplitButtonExtra";
				public const string TIMELINE_TLFITTOPAGE_CAPTION										= "TimelineTLFitToPageCaption";
				public const string TIMELINE_TLFITTOPAGE_SUBCAPTION										= "TimelineTLFitToPageSubCaption";
				public const string TIMELINE_TLFITTOPAGE_TITLE											= "TimelineTLFitToPageTitle";
                public const string TIMELINE_TLFITTOPAGE_ALWAYSDOTHIS									= "TimelineTLFitToPageAlwaysDoThis";
			    /// <summary>
			    /// A single footnote key serves the fit-to-page groups here. It has no AG or TL
			    /// form.
			    /// </summary>
			    public const string TIMELINE_FITTOPAGE_FOOTNOTE											= "TimelineFitToPageFootnote";
                /// <summary>
                /// The landing page keys repeat the fit-to-page shape, main and extra pairs for new
                /// file, open file and open last, plus caption, subcaption, title and
                /// always-do-this keys.
                /// </summary>
                public const string LANDINGPAGE_NEWFILE_MAIN											= "LandingPageNewFileMain";
                public const string LANDINGPAGE_NEWFILE_EXTRA											= "LandingPageNewFileExtra";
                public const string LANDINGPAGE_OPENFILE_MAIN											= "LandingPageOpenFileMain";
	            public const string LANDINGPAGE_OPENFILE_EXTRA											= "LandingPageOpenFileExtra";
                public const string LANDINGPAGE_OPENLAST_MAIN											= "LandingPageOpenLastMain";
                public const string LANDINGPAGE_OPENLAST_EXTRA											= "LandingPageOpenLastExtra";
                public const string LANDINGPAGE_CAPTION													= "LandingPageCaption";
                public const string LANDINGPAGE_SUBCAPTION												= "LandingPageSubCaption";
                public const string LANDINGPAGE_TITLE													= "LandingPageTitle";
                public const string LANDINGPAGE_ALWAYSDOTHIS											= "LandingPageAlwaysDoThis";

				//Grid
				public const string GRID_ACTIVITY_GROUP_COLUMN_TAG		= "GridActivityGroupTag";
				/// <summary>
				/// Grid column keys mostly start "Grid" and end in "Tag". The issue log responsible
				/// key below adds "IssueLog" in front to tell it apart from
				/// GRID_RESPONSIBLE_COLUMN_TAG.
				/// </summary>
				public const string GRID_DESCRIPTION_COLUMN_TAG			= "GridDescriptionColumnTag";
				public const string GRID_DUEDATE_COLUMN_TAG				= "GridDueDateColumnTag";
				public const string GRID_EVENTTYPE_COLUMN_TAG			= "GridEventTypeColumnTag";
				public const string GRID_RESPONSIBLE_COLUMN_TAG			= "GridResponsibleColumnTag";
				public const string ISSUELOG_GRID_RESPONSIBLE_COLUMN_TAG		= "IssueLogGridResponsibleColumnTag";
				public const string GRID_STATUSANDCOLOUR_COLUMN_TAG		= "GridStatusAndColourColumnTag";
				public const string GRID_INVOLVED_COLUMN_TAG			= "GridInvolvedColumnTag";
				public const string GRID_COMMENT_COLUMN_TAG				= "GridCommentColumnTag";
				public const string GRID_PERFORMANCE_COLUMN_TAG			= "GridPerformanceColumnTag";
				/// <summary>
				/// The performance, priority and completion keys each have a column key and a
				/// column chooser key, for example "GridPerformanceColumnTag" and
				/// "GridPerformanceColumnChooserTag".
				/// </summary>
				public const string GRID_PERFORMANCE_COLUMN_CHOOSER_TAG = "GridPerformanceColumnChooserTag";
				public const string GRID_PRIORITY_COLUMN_TAG			= "GridPriorityColumnTag";
				public const string GRID_PRIORITY_COLUMN_CHOOSER_TAG	= "GridPriorityColumnChooserTag";
				public const string GRID_USER_DEFINED_SORT_ORDER_COLUMN_TAG = "GridUserDefinedSortOrderColumnTag";
				public const string GRID_SAVED_SORT_ORDER_TAG			= "GridSavedSortOrderTag";
				public const string GRID_CREATIONDATE_COLUMN_TAG		= "GridCreationDateTag";
				public const string GRID_ACTIVITY_GROUP_TITLE_TAG		= "GridActivityGroupTitleTag";
				public const string GRID_DELIVERABLES_TAG				= "GridDeliverablesTag";
				public const string GRID_KEYISSUES_TAG					= "GridKeyIssuesTag";
				/// <summary>
				/// The objectives and success metrics grid values drop the "Grid" prefix:
				/// "ObjectivesTag" and "SuccessMetricsTag".
				/// </summary>
				public const string GRID_OBJECTIVES_TAG					= "ObjectivesTag";
				public const string GRID_SUCCESSMETRICS_TAG				= "SuccessMetricsTag";
				public const string GRID_ACTIVITYGROUPBUDGET_TAG		= "GridActivityGroupBudgetTag";
				public const string GRID_ACTIVITYGROUPFREETEXT_TAG		= "GridActivityGroupFreeTextTag";		
				public const string GRID_ACTIVITYGROUPTIMELINEORDER_TAG = "GridActivityGroupTimelineOrderTag";
				public const string GRID_EVENTBUDGET_TAG				= "GridEventBudgetTag";
				public const string GRID_CONTACTNAME_TAG				= "GridContactNameTag";
				public const string GRID_PROJECTROLE_TAG				= "GridProjectRoleTag";
				public const string GRID_DEPARTMENT_TAG					= "GridDepartmentTag";
				public const string GRID_COMPANY_TAG					= "GridCompanyTag";
				public const string GRID_JOBTITLE_TAG					= "GridJobTitleTag";
				public const string GRID_OFFICEPHONE_TAG				= "GridOfficePhoneTag";
				public const string GRID_MOBILEPHONE_TAG				= "GridMobilePhoneTag";
				public const string GRID_EMAIL_TAG						= "GridEmailTag";
				public const string GRID_PROJECTTEAM_TAG				= "GridProjectTeamTag";
				public const string GRID_NOMINALALLOCATION_TAG			= "GridNominalAllocationTag";
				public const string GRID_STEERINGCOMMITTEE_TAG			= "GridSteeringCommitteeTag";
				public const string GRID_STAKEHOLDER_TAG				= "GridStakeholderTag";
				public const string GRID_PROJECTMANAGER_TAG				= "GridProjectManagerTag";
				public const string GRID_PROJECTSPONSOR_TAG				= "GridProjectSponsorTag"; 
				public const string GRID_HOMEPHONE_TAG					= "GridHomePhoneTag";
				public const string GRID_BUSINESSFAX_TAG				= "GridBusinessFaxTag";
				public const string GRID_BUSINESSADDRESS_TAG			= "GridBusinessAddressTag";
				public const string GRID_COMPLETION_TAG					= "GridCompletionTag";
				public const string GRID_COMPLETION_COLUMN_CHOOSER_TAG	= "GridCompletionColumnChooserTag";
				public const string GRID_ACTIONSTATUS_TAG				= "GridActionStatusTag";
				/// <summary>
				/// These grid title values drop the "Grid" prefix and the "Tag" suffix, for example
				/// "ActionListTitle" and "ActivityGroupDetailTitle".
				/// </summary>
				public const string GRID_ACTIONLIST_TITLE_TAG			= "ActionListTitle";
				public const string GRID_ACTIVITYGROUPDETAIL_TITLE_TAG	= "ActivityGroupDetailTitle";
				public const string GRID_ACTIVITYGROUPDETAIL_TAG		= "ActivityGroupDetailGridTitleFormat"; 
				public const string GRID_ISSUEID_TAG					= "GridIssueIdTag";
				public const string GRID_ISSUEDESCRIPTION_COLUMN_TAG	= "GridIssueDescriptionTag";	
				public const string GRID_ISSUENAME_TAG					= "GridIssueNameTag";
				public const string GRID_DATERAISED_COLUMN_TAG			= "GridDateRaisedTag";
				public const string GRID_IMPACT_TAG						= "GridImpactTag";
				public const string GRID_ISSUESTATUS_TAG				= "GridIssueStatusTag";
				public const string GRID_ACTIONPOINTDESCRIPTION_TAG		= "GridActionPointDescriptionTag";
				public const string GRID_ACTIONPOINTRESPONSIBLE_TAG		= "GridActionPointResponsibleTag";
				public const string GRID_STARTDATE_TAG					= "GridStartDateTag";
				public const string GRID_ENDDATE_TAG					= "GridEndDateTag";
				/// <summary>
				/// The three additional column keys are numbered 1 to 3 in their values.
				/// </summary>
				public const string GRID_ADDITIONAL1_TAG    			= "GridAdditional1Tag";
				public const string GRID_ADDITIONAL2_TAG    			= "GridAdditional2Tag";
				public const string GRID_ADDITIONAL3_TAG    			= "GridAdditional3Tag";

				public const string COLUMN_CHOOSER_TITLE_TAG            = "ColumnChooserTitleTag";

				// Grid Dialogue Title Formats
				public const string ACTIVITYGROUPSUMMARY_TITLE_FORMAT	= "ActivityGroupSummaryTitleFormat";
				public const string ACTIONLIST_TITLE_FORMAT				= "ActionlistTitleFormat";
				public const string ISSUES_TITLE_FORMAT					= "IssuesTitleFormat";
				public const string TIMELINE_TITLE_FORMAT				= "TimelineTitleFormat";
				public const string CONTACTLIST_TITLE_FORMAT			= "ContactListTitleFormat";
				public const string ACTIVITYGROUPDETAIL_TITLE_FORMAT	= "ActivityGroupDetailTitleFormat";
				public const string ACTIONLISTOVERTIME_TITLE_FORMAT		= "ActionListOverTimeTitleFormat";

		        /// <summary>
		        /// The UDSO save, clear and import button keys are separate from the tip keys
		        /// below, which have their own values.
		        /// </summary>
		        public const string GRID_UDSOSAVE_BUTTON_TAG			= "GridUDSOSaveButtonTag";
				public const string GRID_UDSOCLEAR_BUTTON_TAG			= "GridUDSOClearButtonTag";
				public const string GRID_UDSOIMPORT_BUTTON_TAG			= "GridUDSOImportButtonTag";

				/// <summary>
				/// The click-to-replace and type-here keys are two separate strings.
				/// </summary>
				public const string CLICK_TO_REPLACE_TAG				= "ClickToReplaceTag";
				public const string TYPE_HERE_TAG						= "TypeHereTag";

				public const string GRID_SAVETIP_TAG					= "GridSaveTipTag";
				public const string GRID_CLEARTIP_TAG					= "GridClearTipTag";
				/// <summary>
				/// The import tip keys split by view: "ActionListGridImportTipTag" for AL and
				/// "ActivityGroupDetailGridImportTipTag" for AGD.
				/// </summary>
				public const string GRID_IMPORTTIP_AL_TAG				= "ActionListGridImportTipTag";
			    public const string GRID_IMPORTTIP_AGD_TAG				= "ActivityGroupDetailGridImportTipTag";
				public const string GRID_SORT_ORDER_PREFIX_TAG			= "GridSortOrderPrefixTag";

				// ActionListOverTime
				public const string ACTIONLISTOVERTIME_ITEM_NOT_VISIBLE_TAG  = "ActionListOverTimeItemNotVisibleTag";
				/// <summary>
				/// The not-visible keys for action list over time come as a tag and text pair with
				/// the same prefix.
				/// </summary>
				public const string ACTIONLISTOVERTIME_ITEM_NOT_VISIBLE_TEXT = "ActionListOverTimeItemNotVisibleText";
				/// <summary>
				/// Values in this run hold spaces and punctuation, for example "Working weekTag",
				/// "Week Starts OnTag" and "&amp;End Date:Tag". A lookup must use them character
				/// for character, ampersand, colon and spaces included.
				/// </summary>
				public const string WORKING_WEEK                    = "Working weekTag";
				public const string WEEK_STARTS_ON                  = "Week Starts OnTag";
                /// <summary>
                /// The short weekday keys are plain three-letter values with "Tag", such as
                /// "SunTag". Their order here does not follow the calendar, and that has no effect.
                /// </summary>
                public const string SUNDAY_SHORT					= "SunTag";
                public const string SATURDAY_SHORT					= "SatTag";
                public const string MONDAY_SHORT					= "MonTag";
                public const string TUESDAY_SHORT					= "TueTag";
                public const string THURSDAY_SHORT					= "ThuTag";
                public const string WEDNESDAY_SHORT					= "WedTag";
                public const string FRIDAY_SHORT					= "FriTag";
				public const string DATE_RANGE                      = "Date rangeTag";
                public const string END_DATE_LABEL					= "&End Date:Tag";
                public const string START_DATE_LABEL				= "&Start Date:Tag";
                public const string DISPLAY_MODE                    = "Display ModeTag";
                /// <summary>
                /// The one-week, seven-day and four-week view keys differ from their dialogue forms
                /// below, which add "Dialogue" at the end of the value.
                /// </summary>
                public const string ONE_WEEK_VIEW					= "1 Week ViewTag";
				public const string SEVENDAY_WEEK_VIEW              = "SevenDayWeekTag";
                public const string FOUR_WEEK_VIEW					= "4 Week ViewTag";
				public const string GROUP_BY                        = "Group ByTag";
				public const string SHOW_ARROWS                     = "Show ArrowsTag";
				public const string USE_TIMELINE_COLOURS            = "UseTimelineColoursTag";
				/// <summary>
				/// The dialogue view keys end "TagDialogue", for example "1 Week ViewTagDialogue",
				/// with a space and digit kept from the non-dialogue form.
				/// </summary>
				public const string ALOT_DIALOGUE_ONE_WEEK_VIEW     = "1 Week ViewTagDialogue";
				public const string ALOT_DIALOGUE_SEVENDAY_WEEK_VIEW = "SevenDayWeekTagDialogue";

				public const string ALOT_DIALOGUE_FOUR_WEEK_VIEW	= "4 Week ViewTagDialogue";
				public const string DIALOGUE_ALOT_DISPLAY_MOREDETAILSTEXT = "ActionListOverTimeFormatDialogueDisplayMoreDetailsText";
				public const string DIALOGUE_ALOT_DISPLAY_MOREDETAILSTITLE = "ActionListOverTimeFormatDialogueDisplayMoreDetailsTitle";
                /// <summary>
                /// The format dialogue title value is "Action List Over Time FormatTag", with
                /// spaces. The caption keys that follow use the "ActionListOverTimeFormatDialogue"
                /// form without spaces.
                /// </summary>
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_TITLE = "Action List Over Time FormatTag";
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_DATEFORMAT_CAPTION = "ActionListOverTimeFormatDialogueDateFormatCaption";
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_DISPLAY_CAPTION = "ActionListOverTimeFormatDialogueDisplayCaption";
				public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_EVENTFONT_CAPTION = "ActionListOverTimeFormatDialogueEventFontCaption";
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_ROWHEADERFONT_CAPTION = "ActionListOverTimeFormatDialogueRowHeaderFontCaption";
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_TIMELINEIMPORT_GROUP	= "ActionListOverTimeFormatDialogueTimelineImportGroup";
                public const string ACTION_LIST_OVER_TIME_FORMAT_DIALOGUE_TIMELINEIMPORT_CAPTION = "ActionListOverTimeFormatDialogueTimelineImportCaption";
                /// <summary>
                /// The weekend selector and shade-non-working-days keys use "ALoT" with a
                /// lower-case o in their values, while the sort-by key uses "ALOT". Exact
                /// comparison tells the two forms apart.
                /// </summary>
                public const string ALOT_DIALOGUE_WEEKENDSELECTOR_CAPTION           = "ALoTDialogueWeekendSelectorCaption";
				public const string ALOT_DIALOGUE_SORTBY							= "ALOTDialogueSortBy";
                public const string ALOT_DIALOGUE_SHADENONWORKINGDAYS_CAPTION       = "ALoTDialogueShadeNonWorkingDaysCaption";
				public const string SYNC_TO_TIMELINE                                = "SyncToTimeline";
				public const string ALOTSORTTIMELINE_TAG                = "ALOTTimelineSortOrder";
		        /// <summary>
		        /// The alphabetical sort keys come as tip and plain forms, each in ascending and
		        /// descending order. They are separate strings.
		        /// </summary>
		        public const string ALOTSORTALPHABETICALTIPDESC = "ALOTSortAlphabeticalTipDesc";
		        public const string ALOTSORTALPHABETICALTIPASC = "ALOTSortAlphabeticalTipAsc";
		        public const string ALOTSORTALPHABETICALDESC = "ALOTSortAlphabeticalDesc";
		        public const string ALOTSORTALPHABETICALASC = "ALOTSortAlphabeticalAsc";
		        public const string ALOTSORTALPHABETICAL = "ALOTSortAlphabetical";
				/// <summary>
				/// The date sort keys end "Long" and come in ascending and descending forms.
				/// </summary>
				public const string ALOTSORTDATEDESCLONG                = "ALOTSortDateDescLong";
				public const string ALOTSORTDATEASCLONG                 = "ALOTSortDateAscLong";
				/// <summary>
				/// The timescale date format subcaption keys cover general, week and day.
				/// </summary>
				public const string ALOT_DIALOGUE_TIMESCALEDATEFORMAT_SUBCAPTION = "ALOTDialogueTimescaleDateFormatSubCaption";
				public const string ALOT_DIALOGUE_TIMESCALEDATEFORMAT_WEEKSUBCAPTION = "ALOTDialogueTimescaleDateFormatWeekSubCaption";
				public const string ALOT_DIALOGUE_TIMESCALEDATEFORMAT_DAYSUBCAPTION = "ALOTDialogueTimescaleDateFormatDaySubCaption";

				// ALOT dialogue titles 2.9
				public const string ALOT_DIALOGUE_ALOTSECTION 	= "ALOTDialogueALOTSection";
				public const string ALOT_GROUPBY_ACTIVITY_GROUP_TAG = "ALOTDialogueGroupByActivityGroup";
				public const string ALOT_GROUPBY_CONTACT_TAG = "ALOTDialogueGroupByContact";
				public const string ALOT_DIALOGUE_DISPLAYTAB = "ALOTDialogueDisplayTab";
				public const string ALOT_DIALOGUE_TIMESCALETAB 	= "ALOTDialogueTimescaleTab";
				public const string ALOT_DIALOGUE_TIMESCALEFORMATTAB	= "ALOTDialogueTimescaleFormatTab";
				public const string ALOT_DIALOGUE_WORKINGWEEKTAB 	= "ALOTDialogueWorkingWeekTab";
				public const string ALOT_DIALOGUE_ALOTCONTENTSECTION 	= "ALOTDialogueContentSection";
				/// <summary>
				/// The timescale format and working week title keys sit between the tab keys and
				/// the remaining title keys. Each title key is separate from its tab key.
				/// </summary>
				public const string ALOT_DIALOGUE_TIMESCALEFORMATTITLE = "ALOTDialogueTimescaleFormatTitle";
				public const string ALOT_DIALOGUE_WORKINGWEEKTITLE 	= "ALOTDialogueWorkingWeekTitle";
				public const string ALOT_DIALOGUE_FONTTAB          	= "ALOTDialogueFontTab";
				public const string ALOT_DIALOGUE_GROUPFONTTAB 		= "ALOTDialogueGroupFontTab";
				public const string ALOT_DIALOGUE_DATEFORMATTAB 	= "ALOTDialogueDateFormatTab";
				public const string ALOT_DIALOGUE_DISPLAYTITLE      = "ALOTDialogueDisplayTitle";
				public const string ALOT_DIALOGUE_TIMESCALETITLE    = "ALOTDialogueTimescaleTitle";
				public const string ALOT_DIALOGUE_FONTTITLE         = "ALOTDialogueFontTitle";
				public const string ALOT_DIALOGUE_GROUPFONTTITLE 	= "ALOTDialogueGroupFontTitle";
				public const string ALOT_DIALOGUE_DATEFORMATTITLE   = "ALOTDialogueDateFormatTitle";

				// ActivityGroupDetail
				public const string ACTIVITY_GROUP_DETAIL_STATUS_HEADER_TEXT = "ActivityGroupDetailStatusHeaderText";
				/// <summary>
				/// The activity group detail keys start "ActivityGroupDetail" in most values. The
				/// responsible key is just "ResponsibleTag".
				/// </summary>
				public const string ACTIVITY_GROUP_DETAIL_AG_DATE_FROM_TEXT = "ActivityGroupDetailAGDateFromText";
				public const string ACTIVITY_GROUP_DETAIL_AG_DATE_TO_TEXT = "ActivityGroupDetailAGDateToText";
				public const string ACTIVITY_GROUP_DETAIL_RESPONSIBLE_TEXT = "ResponsibleTag";
				public const string ACTIVITY_GROUP_DETAIL_NOT_SHOWN_FORMAT_TEXT = "ActivityGroupDetailNotShownFormatText";
				/// <summary>
				/// The go-to, next and previous keys use "ActivityGroupDetails", plural, while the
				/// tip and button keys below use the singular.
				/// </summary>
				public const string ACTIVITY_GROUP_DETAIL_GO_TO_TAG = "ActivityGroupDetailsGoToTag";
				public const string ACTIVITY_GROUP_DETAIL_NEXT_TAG = "ActivityGroupDetailsNextTag";
				public const string ACTIVITY_GROUP_DETAIL_PREVIOUS_TAG = "ActivityGroupDetailsPreviousTag";
				public const string ACTIVITY_GROUP_DETAIL_GO_TO_TIP_TAG = "ActivityGroupDetailGoToTipTag";
				public const string ACTIVITY_GROUP_DETAIL_BACK_TIP_TAG = "ActivityGroupDetailBackTipTag";
				public const string ACTIVITY_GROUP_DETAIL_FORWARD_TIP_TAG = "ActivityGroupDetailForwardTipTag";
				public const string ACTIVITY_GROUP_DETAIL_BACK_BUTTON_TAG = "ActivityGroupDetailBackButtonTag";
				public const string ACTIVITY_GROUP_DETAIL_FORWARD_BUTTON_TAG = "ActivityGroupDetailForwardButtonTag";

				// Message Box Tags
				public const string MESSAGEBOX_CONFIRMDELETE_TEXT_TAG		=	"MessageBoxConfirmDeleteTextTag";
				public const string MESSAGEBOX_CONFIRMDELETE_EXPORT_TAG		=	"MessageBoxConfirmDeleteExportTag";
				public const string MESSAGEBOX_CONFIRMDELETE_CAPTION_TAG	=	"MessageBoxConfirmDeleteCaptionTag";

				public const string MESSAGEBOX_CONFIRMDELETE_EXPORT_TITLE		=	"MessageBoxConfirmExportedDeleteTextTag";

				/// <summary>
				/// The confirm add keys are a text and caption pair.
				/// </summary>
				public const string MESSAGEBOX_CONFIRMADD_TEXT_TAG			=	"MessageBoxConfirmAddTextTag";
				public const string MESSAGEBOX_CONFIRMADD_CAPTION_TAG		=	"MessageBoxConfirmAddCaptionTag";

				/// <summary>
				/// The project process delete and suppress keys come as caption and text pairs. The
				/// suppress warnings have both and either forms.
				/// </summary>
				public const string MESSAGEBOX_DELETEPROJECTPROCESS_CAPTION_TAG	=	"MessageBoxDeleteProjectProcessCaptionTag";
				public const string MESSAGEBOX_DELETEPROJECTPROCESS_TEXT_TAG	=	"MessageBoxDeleteProjectProcessTextTag";
				public const string MESSAGEBOX_PPSUPPRESS_CAPTION_TAG		=	"MessageBoxPPSuppressCaptionTag";
				public const string MESSAGEBOX_PPSUPPRESS_TEXT_TAG			=	"MessageBoxPPSuppressTextTag";
				
				public const string MESSAGEBOX_PPSUPPRESSWARNINGBOTH_TEXT_TAG   = "MessageBoxPPSuppressWarningBothTextTag";
				public const string MESSAGEBOX_PPSUPPRESSWARNINGEITHER_TEXT_TAG = "MessageBoxPPSuppressWarningEitherTextTag";
				public const string MESSAGEBOX_PPSUPPRESSWARNING_CAPTION_TAG = "MessageBoxPPSuppressWarningCaptionTag";

				/// <summary>
				/// The confirm close keys are a text and caption pair.
				/// </summary>
				public const string MESSAGEBOX_CONFIRMCLOSE_TEXT_TAG		=	"MessageBoxConfirmCloseTextTag";
				public const string MESSAGEBOX_CONFIRMCLOSE_CAPTION_TAG		=	"MessageBoxConfirmCloseCaptionTag";

				/// <summary>
				/// The two default value keys are numbered 1 and 2 in their values.
				/// </summary>
				public const string MESSAGEBOX_DEFAULT_VALUE_1_TEXT_TAG		=   "MessageBoxDefaultValue1TextTag";
				public const string MESSAGEBOX_DEFAULT_VALUE_2_TEXT_TAG		=   "MessageBoxDefaultValue2TextTag";

				/// <summary>
				/// The move child events keys are a text and caption pair. The corrupt file key has
				/// only a caption.
				/// </summary>
				public const string MESSAGEBOX_MOVECHILDEVENTS_TEXT_TAG		=   "MessageBoxMoveChildEventsTextTag";
				public const string MESSAGEBOX_MOVECHILDEVENTS_CAPTION_TAG	=   "MessageBoxMoveChildEventsCaptionTag";
				public const string MESSAGEBOX_CORRUPTFILE_CAPTION_TAG		=   "MessageBoxCorruptFileCaptionTag";
				/// <summary>
				/// The button text keys cover abort, retry, ignore, OK, cancel, yes and no. They
				/// are separate from the generic dialogue button keys further down.
				/// </summary>
				public const string MESSAGEBOX_ABORT_BUTTON_TAG				=	"MessageBoxAbortButtonTextTag";
				public const string MESSAGEBOX_RETRY_BUTTON_TAG				=	"MessageBoxRetryButtonTextTag";
				public const string MESSAGEBOX_IGNORE_BUTTON_TAG			=	"MessageBoxIgnoreButtonTextTag";
				public const string MESSAGEBOX_OK_BUTTON_TAG				=	"MessageBoxOKButtonTextTag";
				public const string MESSAGEBOX_CANCEL_BUTTON_TAG			=	"MessageBoxCancelButtonTextTag";
				public const string MESSAGEBOX_YES_BUTTON_TAG				=	"MessageBoxYesButtonTextTag";
				public const string MESSAGEBOX_NO_BUTTON_TAG				=	"MessageBoxNoButtonTextTag";
				/// <summary>
				/// The timeline format dialogue validation key and the restore message settings
				/// keys have values without the "MessageBox" prefix in two of the three cases.
				/// </summary>
				public const string MESSAGEBOX_VALIDATE_TIMELINEFORMATDIALOGUE_TAG = "MessageBoxTimelineFormatDialogueTag";
				public const string MESSAGEBOX_RESTOREMESSAGESETTINGS_CAPTION_TAG = "RestoreMessageSettingsCaption";
				public const string MESSAGEBOX_RESTOREMESSAGESETTINGS_TEXT_TAG = "RestoreMessageSettingsText";

				// Licence Key Validation
				public const string MESSAGEBOX_LICENSEKEYINVALID_TEXT       = "MessageBoxLicenseKeyInvalidText";
				public const string MESSAGEBOX_LICENSEKEYINVALID_CAPTION    = "MessageBoxLicenseKeyInvalidCaption";

				// Issues Dialogue
				public const string ISSUELOG_CONFIRMDELETE_APPENDTEXT_TAG	= "IssueLogConfirmDeleteAppendTextTag";

				// File Open/Close/Save
				public const string FILEOPENDIRTY_TAG						= "FileOpenDirty";
				public const string FILEOPENDIRTYSAVEFAILED_TAG				= "FileOpenDirtySaveFailed";
				public const string FILEOPENFAILURENOTRIGHTTYPE_TAG			= "FileOpenFailureNotRightType";
				public const string FILEOPENEDFAILURECORRUPT                = "FileOpenedFailureCorrupt";
				public const string FILEOPENEDFAILUREERROR                  = "FileOpenedFailureError";
				public const string FILEEXITDIRTY_TAG						= "FileExitDirty";
				public const string FILEEXITSAVEFAILED_TAG					= "FileExitDirtySaveFailed";
                /// <summary>
                /// The autosave keys come as body and title pairs for a directory that cannot be
                /// used and for access that is not authorised.
                /// </summary>
                public const string AUTOSAVE_CANNOT_SAVE_HERE               = "AutosaveDirectoryCannotBeUsed";
                public const string AUTOSAVE_CANNOT_SAVE_HERE_TITLE         = "AutosaveDirectoryCannotBeUsedTitle";
                public const string AUTOSAVE_NOT_AUTHORIZED                 = "AutosaveNotAuthorized";
                public const string AUTOSAVE_NOT_AUTHORIZED_TITLE           = "AutosaveNotAuthorizedTitle";
				/// <summary>
				/// The load autosave keys are success and failure body and title pairs. Trailing
				/// spaces after the first semicolon have no effect.
				/// </summary>
				public const string LOAD_AUTOSAVE_TAG                       = "LoadAutosave";   
                public const string LOAD_AUTOSAVE_TITLE_TAG                 = "LoadAutosaveTitle";
                public const string LOAD_AUTOSAVE_FAILED_TAG                = "LoadAutosaveFailed";
                public const string LOAD_AUTOSAVE_FAILED_TITLE_TAG          = "LoadAutosaveFailedTitle";
				/// <summary>
				/// The review mode entry keys are a message and title pair.
				/// </summary>
				public const string REVIEWMODE_ENTRY_MESSAGE = "ReviewModeEntryMessage";
				public const string REVIEWMODE_ENTRY_TITLE = "ReviewModeEntryTitle";

				// Export 
				public const string EXPORT_FILE_IN_USE_FIRST_LINE_TAG		= "ExportFileInUseFirstLineTag";
				public const string EXPORT_FILE_IN_USE_SECOND_LINE_TAG      = "ExportFileInUseSecondLineTag";
				public const string EXPORT_NO_FREE_SPACE_TAG                = "ExportNoFreeSpaceTag";
                public const string EXPORT_POWERPOINT_COM_ISSUE             = "ExportPowerPointCOMIssueTag";
				
				//Recoverable error
				public const string COMMAND_ROLLBACK_EXCEPTION_UI           = "CommandRollBackExceptionUITag";
				public const string COMMAND_FAILURE_EXCEPTION_UI            = "CommandFailureExceptionUITag";
				public const string RECOVERABLE_ERROR                       = "RecoverableErrorTag";
				public const string FATAL_ERROR						        = "FatalErrorTag";
				public const string UNKNOWN_ERROR							= "UnknownErrorTag";

				// Font Dialogue Tags
				public const string FONT_TAB_TAG							= "FontTabTag";
				public const string EVENT_FONT_TAB_TAG						= "EventFontTabTag";
				public const string LABEL_FONT_TAB_TAG						= "LabelFontTabTag";
				public const string COLUMNSETUP_TAB_TAG						= "ColumnTabTag";
				public const string DATEFORMAT_TAB_TAG						= "DateFormatTabTag";
				public const string DISPLAY_TAB_TAG							= "DisplayTabTag";
				public const string TIMESCALE_TAB_TAG						= "TimescaleTabTag";
				public const string REGULAR_TAG								= "RegularTag";
				public const string BOLD_TAG								= "BoldTag";
				public const string FORMAT_TEXT_TAG							= "FormatTextTag";
				public const string ITALIC_TAG								= "ItalicTag";
				public const string UNDERLINE_TAG							= "UnderlineTag";
				public const string FONT_NAME_TAG							= "FontNameTag";
				public const string FONT_SIZE_TAG							= "FontSizeTag";
				public const string FONT_STYLE_TAG							= "FontStyleTag";
				public const string FONT_EXAMPLE_TAG						= "ExampleFontTag";
				public const string CUSTOM_COLOUR_TAG						= "CustomColourTag";

		        // Find/Replace
				public const string FINDREPLACE_NOTEXTFOUND_BODY			= "FindReplaceNoTextFoundBody";
				public const string FINDREPLACE_NOTEXTFOUND_CAPTION			= "FindReplaceNoTextFoundCaption";
				public const string FINDREPLACE_NOMOREMATCHES_BODY			= "FindReplaceNoMoreMatchesBody";
				public const string FINDREPLACE_NOMOREMATCHES_CAPTION		= "FindReplaceNoMoreMatchesCaption";
				/// <summary>
				/// This key names an entry for punctuation characters; the characters themselves
				/// are not held here. Only the key "FindReplacePunctuationChars" is fixed in this
				/// class.
				/// </summary>
				public const string FINDREPLACE_PUNCTUATION_CHARS			= "FindReplacePunctuationChars";

				// Wizard
				public const string WIZARD_CANCEL_TAG						= "WizardCancelTag";
				public const string WIZARD_NEXT_TAG							= "WizardNextTag";
				public const string WIZARD_BACK_TAG							= "WizardBackTag";
				public const string WIZARD_FINISH_TAG						= "WizardFinishTag";

				// Project Wizard
				public const string PROJECT_WIZARD_TITLE = "ProjectWizardTag";		
				public const string PROJECT_WIZARD_WELCOME_TAB_EXPLANATION_LABEL_TAG = "ProjectWizardWelcomeTabExplanationLabelTag";
				public const string PROJECT_WIZARD_WELCOME_TAB_TITLE_LABEL_TAG = "ProjectWizardWelcomeTabTitleLabelTag";
				public const string PROJECT_WIZARD_CLICK_NEXT_TO_CONTINUE_LABEL_TAG = "ProjectWizardClickNextToContinueLabelTag";
				public const string PROJECT_WIZARD_WELCOME_TAB_SKIP_IN_FUTURE_CHECK_TAG = "ProjectWizardSkipInFutureCheckTag";

				public const string PROJECT_WIZARD_PROJECT_TITLE_LABEL_TAG = "ProjectWizardProjectTitleLabelTag";
				public const string PROJECT_WIZARD_PROJECT_TAB_TITLE_LABEL_TAG = "ProjectWizardProjectTabTitleLabelTag";
				public const string PROJECT_WIZARD_MANAGER_LABEL_TAG = "ProjectWizardManagerLabelTag";
				/// <summary>
				/// The value reads "ProjectWizardProjectTabExplanationLablelTag" and is matched
				/// exactly as written.
				/// </summary>
				public const string PROJECT_WIZARD_PROJECT_TAB_EXPLANATION_LABEL_TAB = "ProjectWizardProjectTabExplanationLablelTag";
				public const string PROJECT_WIZARD_PROJECT_TAB_TITLE_MANAGER_GROUP_TAB = "ProjectWizardProjectTabTitleManagerGroupTag";
				public const string PROJECT_WIZARD_PROJECT_TAB_DATE_RANGE_LABEL_TAB = "ProjectWizardProjectTabDateRangeLabelTab";
				public const string PROJECT_WIZARD_PROJECT_TAB_STARTDATE_LABEL_TAB = "ProjectWizardProjectTabStartDateLabelTab";
				public const string PROJECT_WIZARD_PROJECT_TAB_ENDDATE_LABEL_TAB = "ProjectWizardProjectTabEndDateLabelTab";
				public const string PROJECT_WIZARD_PROJECT_TAB_DATE_FORMAT_LABEL_TAB = "ProjectWizardProjectTabDateFormatLabelTab";
				public const string PROJECT_WIZARD_PROJECT_TAB_DATE_RANGE_AND_FORMAT_GROUP_TAB = "ProjectWizardProjectTabDateRangeAndFormatGroupTab";
				
				/// <summary>
				/// The timeline tab keys of the project wizard cover title, explanations and three
				/// groups. The check keys below end "CheckRowsTag".
				/// </summary>
				public const string PROJECT_WIZARD_TIMELINE_TAB_TITLE_LABEL_TAG = "ProjectWizardTimelineTitleLabelTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_EXPLANATION_LABEL_TAG = "ProjectWizardTimelineExplanationLabelTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_PAGEHEADER_EXPLANATION_LABEL_TAG = "ProjectWizardTimelinePageHeaderExplanationLabelTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_PAGEHEADER_GROUP_TAG = "ProjectWizardTimelinePageHeaderGroupTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_MEETINGSMILESTONES_GROUP_TAG = "ProjectWizardTimelineMeetingsMilestonesTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_ACTIVITYGROUPROWS_GROUP_TAG	= "ProjectWizardTimelineActivityGroupRowsTag";
				
				public const string PROJECT_WIZARD_TIMELINE_TAB_PROJECT_TITLE_CHECK_TAG = "ProjectWizardTimelineProjectTitleCheckRowsTag";
				public const string PROJECT_WIZARD_TIMELINE_TAB_PROJECT_BULLETS_CHECK_TAG = "ProjectWizardTimelineProjectBulletsCheckRowsTag";

				// AdvancedPrint Dialogue
				public const string ADVANCED_PRINT_DIALOGUE_PAGESELECTION_GROUP_TAG		=	"AdvancedPrintDialoguePageSelectionGroupTag";
				public const string ADVANCED_PRINT_DIALOGUE_PAGESELECTIONEXPLANATION_LABEL_TAG = "AdvancedPrintDialoguePageSelectionExplanationLabelTag";
				public const string ADVANCED_PRINT_DIALOGUE_SLIDECHOOSEREXPLANATION_LABEL_TAG = "AdvancedPrintDialogueSlideChooserExplanationLabelTag";
				public const string ADVANCED_PRINT_DIALOGUE_CURRENTPAGE_RAD				=	"AdvancedPrintDialogueCurrentPageRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_CURRENTVIEW_RAD				=	"AdvancedPrintDialogueCurrentViewRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_SLIDECHOOSER_RAD			=	"AdvancedPrintDialogueSlideChooserRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_SHOWPAGENUMBER_CHECK		=	"AdvancedPrintDialogueShowPageNumberCheckTag";
				public const string ADVANCED_PRINT_DIALOGUE_SHOWDATE_CHECK				=	"AdvancedPrintDialogueShowDateCheckTag";
				public const string ADVANCED_PRINT_DIALOGUE_OUTPUTQUALITY_GROUP_TAG		=	"AdvancedPrintDialogueOutputQualityGroupTag";
				public const string ADVANCED_PRINT_DIALOGUE_RESOLUTION_LABEL_TAG		=	"AdvancedPrintDialogueResolutionLabelTag";
				public const string ADVANCED_PRINT_DIALOGUE_RESOLUTION_UNIT_LABEL_TAG   =	"AdvancedPrintDialogueResolutionUnitLabelTag";
				public const string ADVANCED_PRINT_DIALOGUE_COLOUR_LABEL_TAG            =	"AdvancedPrintDialogueColourLabelTag";
				/// <summary>
				/// The colour radio value is "AdvancedPrintDialogueColurRadTag" and is matched
				/// exactly as written, separate from the greyscale and hatching radios.
				/// </summary>
				public const string ADVANCED_PRINT_DIALOGUE_COLOUR_RAD			=	"AdvancedPrintDialogueColurRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_GREYSCALE_RAD		=	"AdvancedPrintDialogueGreyscaleRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_HATCHING_RAD		=	"AdvancedPrintDialogueHatchingRadTag";
				public const string ADVANCED_PRINT_DIALOGUE_PAGEFOOTER_GROUP_TAG		=	"AdvancedPrintDialoguePageFooterGroupTag";
				public const string ADVANCED_PRINT_DIALOGUE_SLIDECHOOSER_GROUP_TAG		=	"AdvancedPrintDialogueSlideChooserGroupTag";
				public const string ADVANCED_PRINT_DIALOGUE_INPROGRESS_TAG				=   "AdvancedPrintDialogueInProgressTag";

				// Generic Dialogue Control name tags
                public const string DIALOGUE_OK_TAG                         = "DialogueOKTag";
                public const string DIALOGUE_CANCEL_TAG                     = "DialogueCancelTag";    
				public const string DIALOGUE_EXIT_TAG						= "DialogueExitTag";
				public const string DIALOGUE_CLOSE_TAG					 	= "DialogueCloseTag";
				public const string DIALOGUE_APPLY_TAG						= "DialogueApplyTag";

				/// <summary>
				/// The contact select dialogue text key is separate from
				/// DIALOGUE_CONTACT_SELECT_TITLE_TAG above.
				/// </summary>
				public const string CONTACT_SELECT_DIALOGUE_TEXT_TAG		=	"ContactSelectDialogueTextTag";

				/// <summary>
				/// The print, email and export OK button keys and their title keys come in three
				/// matched pairs.
				/// </summary>
				public const string ADVANCED_PRINT_DIALOGUE_PRINT_OK_BUTTON_TAG	= "AdvancedPrintDialoguePrintOkButtonTag";
				public const string ADVANCED_PRINT_DIALOGUE_EMAIL_OK_BUTTON_TAG	= "AdvancedPrintDialogueEmailOkButtonTag";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_OK_BUTTON_TAG = "AdvancedPrintDialogueExportOkButtonTag";
				public const string ADVANCED_PRINT_DIALOGUE_PRINT_TITLE_TAG		= "AdvancedPrintDialoguePrintTitleTag";
				public const string ADVANCED_PRINT_DIALOGUE_EMAIL_TITLE_TAG		= "AdvancedPrintDialogueEmailTitleTag";
				public const string ADVANCED_PRINT_DIALOGUE_EXPORT_TITLE_TAG   	= "AdvancedPrintDialogueExportTitleTag";

				/// <summary>
				/// The export save dialogue title key is separate from the advanced print
				/// dialogue's export title key.
				/// </summary>
				public const string EXPORT_SAVE_DIALOGUE_TITLE					= "ExportSaveDialogueTitleTag";

				// Tooltip strings
				public const string ADVANCED_PRINT_DIALOGUE_COLOUR_TOOLTIP		=	"AdvancedPrintDialogueColourTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_HATCHING_TOOLTIP	=	"AdvancedPrintDialogueHatchingTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_GREYSCALE_TOOLTIP	=	"AdvancedPrintDialogueGreyscaleTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_CURRENTPAGE_TOOLTIP	=	"AdvancedPrintDialogueCurrentPageTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_CURRENTVIEW_TOOLTIP =	"AdvancedPrintDialogueCurrentViewTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_SLIDECHOOSER_TOOLTIP =	"AdvancedPrintDialogueSlideChooserTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_DATE_TOOLTIP		=	"AdvancedPrintDialogueDateTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_PAGENUMBERS_TOOLTIP =	"AdvancedPrintDialoguePageNumbersTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_PRINTBUTTON_TOOLTIP	=	"AdvancedPrintDialoguePrintButtonTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_RESOLUTION_TOOLTIP	=	"AdvancedPrintDialogueResolutionTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_GREYSCALE_TOOLTIP	= "AdvancedPrintDialogueExportGreyscaleTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_COLOUR_TOOLTIP = "AdvancedPrintDialogueExportColourTooltip";
                /// <summary>
                /// This field has the same value as ADVANCED_PRINT_DIALOGUE_HATCHING_TOOLTIP above,
                /// "AdvancedPrintDialogueHatchingTooltip". The two compare equal, so they name the
                /// same entry, and putting both as case labels in one switch would not compile.
                /// </summary>
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_HATCHING_TOOLTIP = "AdvancedPrintDialogueHatchingTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_CURRENTPAGE_TOOLTIP = "AdvancedPrintDialogueExportCurrentPageTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_CURRENTVIEW_TOOLTIP = "AdvancedPrintDialogueExportCurrentViewTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_SLIDECHOOSER_TOOLTIP = "AdvancedPrintDialogueExportSlideChooserTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_DATE_TOOLTIP = "AdvancedPrintDialogueExportDateTooltip";
                /// <summary>
                /// The field order of words differs (ADVANCED_PRINT_EXPORT_DIALOGUE), but the value
                /// follows the usual pattern: "AdvancedPrintDialogueExportPageNumbersTooltip".
                /// </summary>
                public const string ADVANCED_PRINT_EXPORT_DIALOGUE_PAGENUMBERS_TOOLTIP = "AdvancedPrintDialogueExportPageNumbersTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_BUTTON_TOOLTIP = "AdvancedPrintDialogueExportButtonTooltip";
                public const string ADVANCED_PRINT_DIALOGUE_EXPORT_RESOLUTION_TOOLTIP	= "AdvancedPrintDialogueExportResolutionTooltip";
				public const string ADVANCED_PRINT_DIALOGUE_EMAIL_BUTTON_TOOLTIP = "AdvancedPrintDialogueEmailButtonTooltip";
				
				/// <summary>
				/// The slide chooser keys cover view and page selection labels and up and down
				/// button tips, each separate.
				/// </summary>
				public const string SLIDECHOOSER_VIEWSELECTIONLABEL_TAG			=   "SlideChooserViewSelectionTag";
				public const string SLIDECHOOSER_PAGESELECTIONLABEL_TAG			=   "SlideChooserPageSelectionTag";
				public const string SLIDECHOOSER_VIEWSELECTION_BUTTONUPTIP_TAG	=	"SlideChooserViewSelectionButtonUpTipTag";
				public const string SLIDECHOOSER_VIEWSELECTION_BUTTONDOWNTIP_TAG	=	"SlideChooserViewSelectionButtonDownTipTag";
				public const string SLIDECHOOSER_PAGESELECTION_BUTTONUPTIP_TAG	=	"SlideChooserPageSelectionButtonUpTipTag";
				public const string SLIDECHOOSER_PAGESELECTION_BUTTONDOWNTIP_TAG	=	"SlideChooserPageSelectionButtonDownTipTag";

				/// <summary>
				/// The unit-of-time keys cover year, month and week, plus none and null. As strings
				/// they carry no duration, so code that turns a unit into a span has to do so
				/// elsewhere.
				/// </summary>
				public const string UNIT_OF_TIME_YEAR_TAG						=	"UnitOfTimeYear";
				public const string UNIT_OF_TIME_MONTH_TAG						=	"UnitOfTimeMonth";
				public const string UNIT_OF_TIME_WEEK_TAG                       =	"UnitOfTimeWeek";
				public const string UNIT_OF_TIME_NONE_TAG                       =	"UnitOfTimeNone";
				public const string UNIT_OF_TIME_NULL_TAG                       =	"UnitOfTimeNull";

                // ProjectStatusReport
		        public const string STATUSREPORT_ACTIVITYGROUP_TITLE			=   "StatusReportActivityGroupTitle";
				public const string STATUSREPORT_RESPONSIBLE_TITLE				=   "StatusReportResponsibleTitle";
				public const string STATUSREPORT_COMPLETION_TITLE				=   "StatusReportCompletionTitle";
				public const string STATUSREPORT_BASELINESTARTDATE_TITLE		=   "StatusReportBaselineStartDateTitle";
				public const string STATUSREPORT_STARTDATE_TITLE				=   "StatusReportStartDateTitle";
				public const string STATUSREPORT_BASELINEENDDATE_TITLE			=   "StatusReportBaselineEndDateTitle";
				public const string STATUSREPORT_ENDDATE_TITLE					=   "StatusReportEndDateTitle";
				public const string STATUSREPORT_COMMENT_TITLE					=   "StatusReportCommentTitle";
				public const string STATUSREPORT_STATUS_TITLE					=   "StatusReportStatusTitle";
				public const string STATUSREPORT_BASELINEDUEDATE_TITLE			=   "StatusReportBaselineDueDateTitle";
				public const string STATUSREPORT_DUEDATE_TITLE					=   "StatusReportDueDateTitle";
				public const string STATUSREPORT_SLIPPAGE_TITLE					=   "StatusReportSlippageTitle";
				/// <summary>
				/// The project start, no-next-report, no-AG-data and no-milestone-data keys fill
				/// gaps in the report, each with its own value.
				/// </summary>
				public const string STATUSREPORT_PROJECTSTART_TAG				=   "StatusReportProjectStartTag";
				public const string STATUSREPORT_NONEXTREPORT_TAG				=   "StatusReportNoNextReportDateTag";
				public const string STATUSREPORT_NOAGDATA						=   "StatusReportNoAGDataTag";
				public const string STATUSREPORT_NOMILESTONEDATA				=   "StatusReportNoMilestoneDataTag";
				/// <summary>
				/// The save-draft and finalise message keys come as title and text pairs.
				/// </summary>
				public const string STATUSREPORT_SAVE_DRAFT_MESSAGE_TITLE		=   "StatusReportSaveDraftMessageTitle";
		        public const string STATUSREPORT_FINALISE_MESSAGE_TITLE			=   "StatusReportFinaliseMessageTitle";
				public const string STATUSREPORT_FINALISE_MESSAGE_TEXT			=   "StatusReportFinaliseMessageText";
				public const string STATUSREPORT_SAVE_DRAFT_MESSAGE_TEXT		=   "StatusReportSaveDraftMessageText";


				/// <summary>
				/// The status report grid and box title keys end in "Title". The header keys that
				/// follow include a draft text and team leaders, sponsors and report date keys.
				/// </summary>
				public const string STATUSREPORT_AGGRID_TITLE					=   "StatusReportAGGridTitle";
				public const string STATUSREPORT_CURRENTMILESTONESGRID_TITLE	=   "StatusReportCurrentMilestonesGridTitle";
				public const string STATUSREPORT_FUTUREMILESTONESGRID_TITLE		=   "StatusReportFutureMilestonesGridTitle";
				public const string STATUSREPORT_ISSUESBOX_TITLE				=   "StatusReportIssuesBoxTitle";
				public const string STATUSREPORT_SUMMARYBOX_TITLE				=   "StatusReportSummaryBoxTitle";
				public const string STATUSREPORT_HEADER_TITLE					=	"StatusReportHeaderTitle";
				public const string STATUSREPORT_HEADER_DRAFT_TEXT				=	"StatusReportHeaderDraftText";
				public const string STATUSREPORT_BASELINENOTSET					=   "StatusReportBaselineNotSetTag";
				public const string STATUSREPORT_HEADER_TEAMLEADERS				=	"StatusReportTeamLeadersTag";
				public const string STATUSREPORT_HEADER_SPONSORS                =	"StatusReportSponsorsTag";
				public const string STATUSREPORT_PREVIOUSREPORTDATE             =	"StatusReportPreviousReportDateTag";
				public const string STATUSREPORT_EXPECTEDNEXTREPORTDATE         =	"StatusReportExpectedNextReportDateTag";

				// ProjectDirection
				public const string PROJECTDIRECTION_TITLE_FORMAT				=	"ProjectDirectionTitleFormatTag";

				// Print pages
				public const string PRINT_PAGE_FOOTER_LINE1_TAG					=	"PageFooterLine1Tag";
                public const string PRINT_PAGE_FOOTER_LINE2_TAG					=	"PageFooterLine2Tag";
                public const string PRINT_PAGE_FOOTER_COPYRIGHT_TAG				=	"PageFooterCopyrightTag";

				// Error Email
				public const string ERROREMAIL_CANCELTAG						=   "ErrorEmailCancelTag";
				public const string ERROREMAIL_SENDTAG							=   "ErrorEmailSendTag";
				public const string ERROREMAIL_BLURB							=   "ErrorEmailBlurb";
				public const string ERROREMAIL_DETAILS							=	"ErrorEmailDetails";
				public const string ERROREMAIL_DETAILSHEADER					=	"ErrorEmailDetailsHeader";
				public const string ERROREMAIL_COMMENTSLABEL					=	"ErrorEmailCommentsLabel";
				public const string ERROREMAIL_INCLUDEAUTOSAVECHECK				=	"ErrorEmailIncludeAutosaveCheck";
				public const string ERROREMAIL_INCLUDEAUTOSAVEDETAILS			=	"ErrorEmailIncludeAutosaveDetails";
				public const string ERROREMAIL_ALLOWCONTACTCHECK				=	"ErrorEmailAllowContactCheck";
				public const string ERROREMAIL_CAPTION							=	"ErrorEmailCaption";		
				public const string ERROREMAIL_MOREDETAILSTAG					=   "ErrorEmailMoreDetailsTag";
				public const string ERROREMAIL_MOREDETAILSBODY					=   "ErrorEmailMoreDetailsBody";
				public const string ERROREMAIL_MOREDETAILSTITLE					=   "ErrorEmailMoreDetailsTitle";
				public const string ERROREMAIL_MOREDETAILSBUTTON				=   "ErrorEmailMoreDetailsButton";

				// Exception message
				public const string EXCEPTION_DEFAULTUITEXT						= "ExceptionDefaultUIText";
				public const string EXCEPTION_CRITICALUITEXT					= "ExceptionCriticalUIText";
				public const string EXCEPTION_CRITICALUITITLE					= "ExceptionCriticalUITitle";
				public const string EXCEPTION_DEFAULTUITITLE					= "ExceptionDefaultUITitle";
				public const string EXCEPTION_DATAMODELCORRUPTUITEXT			= "ExceptionDataModelCorruptUIText";
				public const string EXCEPTION_DATAMODELCORRUPTUITITLE			= "ExceptionDataModelCorruptUITitle";
				public const string EXCEPTION_DATAMODELUITEXT					= "ExceptionDataModelUIText";
				public const string EXCEPTION_DATAMODELUITITLE					= "ExceptionDataModelUITitle";
				public const string EXCEPTION_ILOGDATAMODELUITEXT				= "ExceptionILOGDataModelUIText";
				public const string EXCEPTION_ILOGDATAMODELUITITLE				= "ExceptionILOGDataModelUITitle";
				public const string EXCEPTION_COMMANDFAILUREUITEXT				= "ExceptionCommandFailureUIText";
				public const string EXCEPTION_COMMANDFAILUREUITITLE				= "ExceptionCommandFailureUITitle";
				public const string EXCEPTION_COMMANDEXECUTIONUITEXT			= "ExceptionCommandExecutionUIText";
				public const string EXCEPTION_COMMANDEXECUTIONUITITLE			= "ExceptionCommandExecutionUITitle";
				public const string EXCEPTION_COMMANDROLLBACKUITEXT				= "ExceptionCommandRollbackUIText";
				public const string EXCEPTION_COMMANDROLLBACKUITITLE			= "ExceptionCommandRollbackUITitle";
				public const string EXCEPTION_LICENSEUITEXT						= "ExceptionLicenseUIText";
				public const string EXCEPTION_LICENSEUITITLE					= "ExceptionLicenseUITitle";
				/// <summary>
				/// The send mail request text and the two error mail button keys close this group.
				/// </summary>
				public const string EXCEPTION_SENDMAILREQUESTTEXT               = "ExceptionSendMailRequestText";
				public const string ERROR_SENDMAILBUTTON						= "ErrorSendMailButton";
				public const string ERROR_NOMAILBUTTON							= "ErrorNoMailButton";

		        // DataModel Assertion Check
                public const string DATAMODEL_AGLIMIT_TEXT						= "DataModelAGLimitText";
				public const string DATAMODEL_AGLIMIT_TITLE						= "DataModelAGLimitTitle";
				public const string DATAMODEL_EVENTLIMIT_TEXT					= "DataModelEventLimitText";
				public const string DATAMODEL_EVENTLIMIT_TITLE					= "DataModelEventLimitTitle";
				public const string DATAMODEL_BOTHLIMIT_TEXT					= "DataModelBothLimitText";
				public const string DATAMODEL_BOTHLIMIT_TITLE					= "DataModelBothLimitTitle";

				// Outlook log in failed
				public const string ERROR_OUTLOOKLOGINFAILED					= "ErrorTextOutlookLoginFailed";

				// PowerPoint Export
				public const string POWERPOINT_PRESENTATION_COMMENTS_TAG		= "PowerPointCommentsTag";
				public const string POWERPOINT_PROGRESS_BAR_DESCRIPTION_TAG     = "PowerPointProgressDescriptionTag";
				public const string POWERPOINT_PROGRESS_FORMAT_TAG              = "PowerPointProgressFormatTag";

				// Outlook Integration
				public const string OUTLOOK_IMPORT_ADDRESS_BOOK_TITLE_TAG		= "OutlookImportAddressBookTitleTag";
				public const string OUTLOOK_IMPORT_ADDRESS_BOOK_BUTTON_TAG		= "OutlookImportAddressBookButtonTag";
				public const string OUTLOOK_EXPORT_EVENTS_FORMAT_TEXT_TAG       = "OutlookExportEventsFormatTextTag";
				public const string OUTLOOK_EXPORT_AGS_FORMAT_TEXT_TAG          = "OutlookExportAGsFormatTextTag";
				public const string OUTLOOK_EXPORT_EVENT_SUBJECT_FORMAT_TEXT	= "OutlookExportEventsSubjectFormatTextTag";
				public const string OUTLOOK_EXPORT_AG_START_SUBJECT_FORMAT_TEXT = "OutlookExportAGStartSubjectFormatTextTag";
                public const string OUTLOOK_EXPORT_AG_END_SUBJECT_FORMAT_TEXT   = "OutlookExportAGEndSubjectFormatTextTag";
				public const string OUTLOOK_EXPORT_KEY_MEETING_TAG				= "OutlookExportKeyMeetingTag";
				public const string OUTLOOK_EXPORT_KEY_MILESTONE_TAG			= "OutlookExportKeyMilestoneTag";
                public const string OUTLOOK_EXPORT_START_DATE_TAG				= "OutlookExportDialogueStartDateTag";
                public const string OUTLOOK_EXPORT_END_DATE_TAG					= "OutlookExportDialogueEndDateTag";
				/// <summary>
				/// The virus check warning key and the exported-to-Outlook success and failure keys
				/// come as separate title and text pairs.
				/// </summary>
				public const string OUTLOOK_EXPORT_VIRUS_CHECK_WARNING_TAG		= "OutlookExportVirusCheckWarningTag";
				public const string EXPORTED_TO_OUTLOOK_TITLE					= "ExportedToOutlookTitleTag";
				public const string EXPORTED_TO_OUTLOOK_TEXT					= "ExportedToOutlookTextTag";
				public const string EXPORTED_TO_OUTLOOK_FAILED_TITLE			= "ExportedToOutlookFailedTitleTag";
				public const string EXPORTED_TO_OUTLOOK_FAILED_TEXT				= "ExportedToOutlookFailedTextTag";

				// Global place holder entry
				public const string PLACEHOLDER_TEXT_TAG						= "PlaceholderTextTag";
				public const string GRID_PLACEHOLDERTEXT_TAG					= "GridPlaceholderTextTag";

				// Column Changer
				public const string GRID_FORMATDIALOGUE_COLUMNCHOOSER_NOTE		= "GridFormatDialogueColumnChooserNote";
				public const string DIALOGUE_GRID_DESCRIPTIONFONT_TAB			= "GridDialogueDescriptionFontTab";
				public const string DIALOGUE_GRID_DESCRIPTIONFONT_TITLE			= "GridDialogueDescriptionFontTitle";
				public const string DIALOGUE_UNHIDE_BLURB = "DialogueUnhideBlurb";
				/// <summary>
				/// The licensing failure, file in use and access denied message box keys come as
				/// text and caption pairs.
				/// </summary>
				public const string MESSAGEBOX_LICENSINGFAILURE_TEXT   = "MessageBoxLicensingFailureText";
				public const string MESSAGEBOX_LICENSINGFAILURE_CAPTION = "MessageBoxLicensingFailureCaption";
				public const string MESSAGEBOX_FILEINUSE_TEXT = "MessageBoxFileInUseText";
				public const string MESSAGEBOX_FILEINUSE_CAPTION = "MessageBoxFileInUseCaption";
		        public const string MESSAGEBOX_FILEACCESSDENIED_TEXT = "MessageBoxFileAccessDeniedText";
				public const string MESSAGEBOX_FILEACCESSDENIED_CAPTION = "MessageBoxFileAccessDeniedCaption";

				/// <summary>
				/// The no-printers and calendar export and delete failure keys come as text and
				/// caption pairs.
				/// </summary>
				public const string MESSAGEBOX_NOPRINTERSINSTALLED_TEXT = "MessageBoxNoPrintersInstalledText";
				public const string MESSAGEBOX_NOPRINTERSINSTALLED_CAPTION = "MessageBoxNoPrintersInstalledCaption";
		        public const string MESSAGEBOX_FAILEDTOEXPORTTOCALENDARTEXT = "MessageBoxFailedToExportToCalendarText";
				public const string MESSAGEBOX_FAILEDTOEXPORTTOCALENDARCAPTION = "MessageBoxFailedToExportToCalendarCaption";
				public const string MESSAGEBOX_FAILEDTODELETEFROMCALENDARTEXT = "MessageBoxFailedToDeleteFromCalendarText";
				public const string MESSAGEBOX_FAILEDTODELETEFROMCALENDARCAPTION = "MessageBoxFailedToDeleteFromCalendarCaption";

				// Import from Address Book
				public const string MESSAGEBOX_FAILEDTOIMPORTFROMADDRESSBOOKTEXT = "MessageBoxFailedToImportFromAddressBookText";
				public const string MESSAGEBOX_FAILEDTOIMPORTFROMADDRESSBOOKCAPTION = "MessageBoxFailedToImportFromAddressBookCaption";

				// Export to Csv
				public const string EXPORT_CSV_FILTER_TAG						= "ExportToCSVFilterTag";
			}
			#endregion
		}
	}
}
