/*
 * Declares the names used as keys for configuration values, grouped by subject into nested classes
 * under Constants.Config.ValueNames. Each member is a public const string, and none of them holds
 * a setting's value, default or type. Callers use the constant so that every lookup of a setting
 * spells its key the same way. C# copies const values into each assembly that references them when
 * that assembly is compiled, so a changed string takes effect in another assembly only after that
 * assembly is rebuilt. A changed string also changes the key that any lookup through that constant
 * uses.
 */
namespace TalraBex
{
	/// <summary>
	/// This class  is a list of static constants as follows...
	/// </summary>
	public partial class Constants
	{
		public partial class Config
		{
			public partial class ValueNames
			{
				/// <summary>
				/// Holds the keys for colour settings, loosely grouped by screen area or export
				/// target. Each value is only the name of a colour setting. Some constant names
				/// drop the word Colour that their strings include (GRID_BACK is "GridBackColour"),
				/// so take key text from the string, not from the constant name.
				/// </summary>
				public class Colours
				{
					/// <summary>
					/// The default item uses a four-part pattern of fill, border, text and text
					/// background. The same pattern recurs for meetings, milestones and actions,
					/// though those members are spread through the class rather than kept together.
					/// </summary>
					public const string DEFAULT_ITEM_COLOUR = "DefaultColour";
					public const string DEFAULT_ITEM_BORDER_COLOUR = "DefaultBorderColour";
					public const string DEFAULT_ITEM_TEXT_COLOUR = "DefaultTextColour";
					public const string DEFAULT_ITEM_TEXT_BACK_COLOUR = "DefaultTextBackColour";

					/// <summary>
					/// Two unrelated keys sit together here: the colour for a disabled palette item
					/// and the colour for a milestone baseline.
					/// </summary>
					public const string DISABLED_PALETTE_ITEM_COLOUR = "DisabledPaletteItemColour";
					public const string MILESTONE_BASELINE_COLOUR = "MilestoneBaselineColour";

					/// <summary>
					/// Activity groups have two text colour keys, a light one and a dark one.
					/// Nothing here decides which of them is used for a given group.
					/// </summary>
					public const string ACTIVITY_GROUP_COLOUR = "ActivityGroupColour";
					public const string ACTIVITY_GROUP_BORDER_COLOUR = "ActivityGroupBorderColour";
					public const string ACTIVITY_GROUP_LIGHT_TEXT_COLOUR = "ActivityGroupLightTextColour";
					public const string ACTIVITY_GROUP_DARK_TEXT_COLOUR = "ActivityGroupDarkTextColour";

					/// <summary>
					/// The constant name ends in LINES, but the stored name ends in "Colour".
					/// Searching for the key text therefore needs the string, not the constant
					/// name.
					/// </summary>
					public const string ALOT_EDIT_POPUP_LINES = "ALOTEditPopupLinesColour";
				
					/// <summary>
					/// The PowerPoint and PDF export keys come as parallel sets, each with a shadow
					/// and a shadow outline. The PowerPoint set also has its own footer text
					/// colour, while PAGE_FOOTER_TEXT_COLOUR below carries no export prefix.
					/// </summary>
					public const string PPT_EXPORT_SHADOW_COLOUR = "PPTExportShadowColour";
					public const string PPT_EXPORT_SHADOW_OUTLINE_COLOUR = "PPTExportShadowOutlineColour";
					public const string PPT_EXPORT_FOOTER_TEXT_COLOUR = "PPTExportFooterTextColour";

					public const string PDF_EXPORT_SHADOW_COLOUR = "PDFExportShadowColour";
					public const string PDF_EXPORT_SHADOW_OUTLINE_COLOUR = "PDFExportShadowOutlineColour";
					public const string PAGE_FOOTER_TEXT_COLOUR = "PageFooterTextColour";

					/// <summary>
					/// Meeting keys follow the four-part pattern of fill, text, text background and
					/// border.
					/// </summary>
					public const string MEETING_COLOUR = "MeetingColour";
					public const string MEETING_TEXT_COLOUR = "MeetingTextColour";
					public const string MEETING_TEXT_BACK_COLOUR = "MeetingTextBackColour";
					public const string MEETING_BORDER_COLOUR = "MeetingBorderColour";

					public const string HEADER_SPLITTER_BACK = "HeaderSplitterBack";

					/// <summary>
					/// Milestone, contact, issue and action keys are interleaved here. A new key
					/// for one of these items belongs next to its siblings by name, since the order
					/// here groups nothing.
					/// </summary>
					public const string MILESTONE_COLOUR = "MilestoneColour";
					public const string CONTACT_COLOUR = "ContactColour";
					public const string CONTACT_BORDER_COLOUR = "ContactBorderColour";
					public const string ISSUE_COLOUR = "IssueColour";
					public const string ISSUE_BORDER_COLOUR = "IssueBorderColour";
					public const string ISSUE_TEXT_COLOUR = "IssueTextColour";
					public const string CONTACT_TEXT_COLOUR = "ContactTextColour";
					public const string MILESTONE_TEXT_COLOUR = "MilestoneTextColour";
					public const string MILESTONE_TEXT_BACK_COLOUR = "MilestoneTextBackColour";
					public const string MILESTONE_BORDER_COLOUR = "MilestoneBorderColour";
					public const string ACTION_COLOUR = "ActionColour";
					public const string TABLE_HEADERS_COLOUR = "TableHeadersColour";
					public const string PRINT_BORDER_COLOUR = "PrintBorderColour";
					/// <summary>
					/// The grid keys cover the back, the lines and the header text. Selected-row
					/// keys come in a fill and text pair.
					/// </summary>
					public const string GRID_BACK = "GridBackColour";
					public const string GRID_LINE = "GridLineColour";
					public const string GRID_HEADER_TEXT = "GridHeaderTextColour";
					public const string SELECTED_ROW = "SelectedRowColour";
					public const string SELECTED_ROW_TEXT = "SelectedRowTextColour";
					public const string ACTION_TEXT_COLOUR = "ActionTextColour";

					public const string BRILANIX_DEFAULT_COLOUR = "BrilanixDefaultColour";
					
					/// <summary>
					/// The key string repeats the word Bullet ("BulletDefaultBulletColour"), so it
					/// cannot be rebuilt from the constant name.
					/// </summary>
					public const string BULLET_DEFAULT_COLOUR = "BulletDefaultBulletColour";

					public const string ACTION_TEXT_BACK_COLOUR = "ActionTextBackColour";
					public const string ACTION_BORDER_COLOUR = "ActionBorderColour";

					/// <summary>
					/// Colours for the resize outline and its text, followed by keys for title,
					/// format button and menu item backgrounds.
					/// </summary>
					public const string RESIZE_OUTLINE_COLOUR = "ResizeOutlineColour";
					public const string RESIZE_OUTLINE_TEXT_COLOUR = "ResizeOutlineTextColour";
					public const string TITLE_COLOUR = "TitleColour";
					public const string FORMATBUTTON_COLOUR = "FormatButtonColour";
					public const string FORMATBUTTON_TEXT = "FormatButtonTextColour";
					public const string MENUITEM_BACKGROUND_COLOUR = "MenuItemBackgroundColour";
					public const string TITLE_TEXT_BOX_COLOUR = "TitleTextBoxColour";

                    /// <summary>
                    /// EMBEDDABLE_BULLET_BOX_BACK maps to the string exactly as written,
                    /// "EmbedabbleBulletBoxBackColour". The key must be matched letter for letter,
                    /// so copy it rather than retype it.
                    /// </summary>
                    public const string BULLET_BOX_TITLE_TEXT_BACK = "BulletBoxTitleTextBackColour";
                    public const string BULLET_BOX_TITLE_TEXT = "BulletBoxTitleTextColour";
					public const string EMBEDDABLE_BULLET_BOX_BACK = "EmbedabbleBulletBoxBackColour";

					// Timeline colours
					public const string TIMELINEROW_COLOUR = "TimelineRowLineColour";
					/// <summary>
					/// Timeline drawing colours. TIMELINE_BULLET_BOX_COLOUR has a separate
					/// edit-mode key, and the same normal and edit-mode pairing appears again for
					/// the activity group detail bullet boxes.
					/// </summary>
					public const string TIMELINELABELTEXT_COLOUR = "TimelineLabelTextColour";
					public const string TIMELINE_EVENTTEXT_COLOUR = "TimelineEventTextColour";
					public const string TIMELINE_LABEL_BACK = "TimelineLabelBackColour";
					public const string TIMELINE_SCALE_BACKGROUND_COLOUR = "TimelineScaleBackgroundColour";
					public const string TIMELINE_SCALE_TEXT_COLOUR = "TimelineScaleTextColour";
					public const string TIMELINE_TODAY_SHADE_COLOUR = "TimelineTodayShadeColour";
					public const string TIMELINE_SCALETICK_COLOUR = "TimelineScaleTickColour";
					public const string TIMELINE_BULLET_BOX_COLOUR = "TimelineBulletBoxColour";
					public const string TIMELINE_BULLET_BOX_COLOUR_EDITMODE = "TimelineBulletBoxColourEditMode";
					public const string TIMELINE_WEEKEND_SHADING = "TimelineWeekendShading";

					public const string GRID_TITLE_TEXT_COLOUR = "GridTitleTextColour";
					public const string GRID_TITLE_COLOUR = "GridTitleColour";
					public const string CONTACT_LIST_TITLE_COLOUR = "ContactListTitleColour";
					public const string CONTACT_LIST_TITLE_TEXT_COLOUR = "ContactListTitleTextColour";
					/// <summary>
					/// Its string has no Timeline prefix ("ViewPeriodButtonColour"), unlike the
					/// arrow key next to it, even though both constants carry TIMELINE_.
					/// </summary>
					public const string TIMELINE_VIEW_PERIOD_BUTTON = "ViewPeriodButtonColour";
					public const string TIMELINE_VIEW_PERIOD_ARROW = "TimelineViewPeriodArrowColour";
					public const string GRID_HEADER_COLOUR = "GridHeaderColour";
					public const string GRID_TEXT_COLOUR = "GridTextColour";

					public const string TIMELINE_DATE_HIGHLIGHT = "TimelineDateHighlight";

					/// <summary>
					/// Keys for the timescale calendar: header, header text, week letters, the
					/// border around today and the selected date.
					/// </summary>
					public const string TIMESCALE_CALENDAR_HEADER_TEXT_COLOUR = "TimescaleCalendarHeaderTextColour";
					public const string TIMESCALE_CALENDAR_HEADER_COLOUR = "TimescaleCalendarHeaderColour";
					public const string TIMESCALE_CALENDAR_WEEK_LETTER_COLOUR = "TimescaleCalendarWeekLetterColour";
					public const string TIMESCALE_CALENDAR_TODAY_BORDER_COLOUR = "TimescaleCalendarTodayBorderColour";
					public const string TIMESCALE_CALENDAR_SELECTED_COLOUR = "TimescaleCalendarSelectedColour";

					public const string EMAIL_LINK_COLOUR = "EmailLinkColour";

                    /// <summary>
                    /// Colour for the status report summary label. The status report's header,
                    /// slippage and editable-area keys appear further down under STATUSREPORT_.
                    /// </summary>
                    public const string STATUS_REPORT_SUMMARY_LABEL_COLOUR = "StatusReportSummaryLabelColour";

					public const string NEXT_PREVIOUS_BUTTON_BORDER_COLOUR = "NextPreviousButtonBorderColour";

					/// <summary>
					/// The legend keys form four sets of eight: colour, greyscale, greyscale text
					/// and hatch. Each set is numbered 1 to 8, not 0 to 7, so slot n has the same
					/// number in every set.
					/// </summary>
					public const string LEGEND_COLOUR_1 = "LegendColour1";
					public const string LEGEND_COLOUR_2 = "LegendColour2";
					public const string LEGEND_COLOUR_3 = "LegendColour3";
					public const string LEGEND_COLOUR_4 = "LegendColour4";
					public const string LEGEND_COLOUR_5 = "LegendColour5";
					public const string LEGEND_COLOUR_6 = "LegendColour6";
					public const string LEGEND_COLOUR_7 = "LegendColour7";
					public const string LEGEND_COLOUR_8 = "LegendColour8";

					/// <summary>
					/// Greyscale counterparts of the eight legend colours above, numbered the same
					/// way.
					/// </summary>
					public const string LEGEND_GREYSCALE_1 = "LegendGreyscale1";
					public const string LEGEND_GREYSCALE_2 = "LegendGreyscale2";
					public const string LEGEND_GREYSCALE_3 = "LegendGreyscale3";
					public const string LEGEND_GREYSCALE_4 = "LegendGreyscale4";
					public const string LEGEND_GREYSCALE_5 = "LegendGreyscale5";
					public const string LEGEND_GREYSCALE_6 = "LegendGreyscale6";
					public const string LEGEND_GREYSCALE_7 = "LegendGreyscale7";
					public const string LEGEND_GREYSCALE_8 = "LegendGreyscale8";

					/// <summary>
					/// Text colours for the eight greyscale legend entries. Text keys of this kind
					/// exist only for the greyscale set, not for the colour set.
					/// </summary>
					public const string LEGEND_GREYSCALE_TEXT_1 = "LegendGreyscaleText1";
					public const string LEGEND_GREYSCALE_TEXT_2 = "LegendGreyscaleText2";
					public const string LEGEND_GREYSCALE_TEXT_3 = "LegendGreyscaleText3";
					public const string LEGEND_GREYSCALE_TEXT_4 = "LegendGreyscaleText4";
					public const string LEGEND_GREYSCALE_TEXT_5 = "LegendGreyscaleText5";
					public const string LEGEND_GREYSCALE_TEXT_6 = "LegendGreyscaleText6";
					public const string LEGEND_GREYSCALE_TEXT_7 = "LegendGreyscaleText7";
					public const string LEGEND_GREYSCALE_TEXT_8 = "LegendGreyscaleText8";

					/// <summary>
					/// The eight legend hatch keys. Like the sets above, they are named by number
					/// only.
					/// </summary>
					public const string LEGEND_HATCH_1 = "LegendHatch1";
					public const string LEGEND_HATCH_2 = "LegendHatch2";
					public const string LEGEND_HATCH_3 = "LegendHatch3";
					public const string LEGEND_HATCH_4 = "LegendHatch4";
					public const string LEGEND_HATCH_5 = "LegendHatch5";
					public const string LEGEND_HATCH_6 = "LegendHatch6";
					public const string LEGEND_HATCH_7 = "LegendHatch7";
					public const string LEGEND_HATCH_8 = "LegendHatch8";

					public const string PAGESURROUNDS_COLOUR = "PageSurroundsColour";

					// Title Label Text Colour
					public const string TITLE_LABEL_COLOUR = "TitleLabelColour";

					// Status Control Background Colour
					public const string STATUS_TITLE_COLOUR = "StatusTitleColour";
					/// <summary>
					/// Keys for the status control's drop-down and its label, following the status
					/// title colour above.
					/// </summary>
					public const string STATUS_DROP_DOWN_COLOUR = "StatusDropDownColour";
					public const string STATUS_LABEL_COLOUR = "StatusLabelColour";
				
					// Project Status Indicator Text Colours
					public const string PROJECT_STATUS_GREEN_COLOUR = "ProjectStatusGreen";
					/// <summary>
					/// Project status has three states: green, orange and red. Each state has a
					/// colour, a greyscale colour, a text colour and a greyscale text colour,
					/// giving twelve keys spread over this block.
					/// </summary>
					public const string PROJECT_STATUS_GREYSCALE_GREEN_COLOUR = "ProjectStatusGreyscaleGreen";
					public const string PROJECT_STATUS_GREEN_TEXT_COLOUR = "ProjectStatusGreenText";
					public const string PROJECT_STATUS_GREYSCALE_GREEN_TEXT_COLOUR = "ProjectStatusGreyscaleGreenText";
					
					/// <summary>
					/// Greyscale text keys for orange and red, kept apart from their other state
					/// keys. Green's greyscale text key sits above.
					/// </summary>
					public const string PROJECT_STATUS_GREYSCALE_ORANGE_TEXT_COLOUR = "ProjectStatusGreyscaleOrangeText";
					public const string PROJECT_STATUS_GREYSCALE_RED_TEXT_COLOUR = "ProjectStatusGreyscaleRedText";


					public const string PROJECT_STATUS_ORANGE_COLOUR = "ProjectStatusOrange";
					public const string PROJECT_STATUS_GREYSCALE_ORANGE_COLOUR = "ProjectStatusGreyscaleOrange";
					public const string PROJECT_STATUS_ORANGE_TEXT_COLOUR = "ProjectStatusOrangeText";
					public const string PROJECT_STATUS_RED_COLOUR = "ProjectStatusRed";
					/// <summary>
					/// This string uses a different word order ("ProjectGreyscaleStatusRed") from
					/// its green and orange siblings. A lookup has to use this exact text.
					/// </summary>
					public const string PROJECT_STATUS_GREYSCALE_RED_COLOUR = "ProjectGreyscaleStatusRed";
					public const string PROJECT_STATUS_RED_TEXT_COLOUR = "ProjectStatusRedText";

					public const string OVERDUE_ITEM_COLOUR = "OverdueItemColour";

					/// <summary>
					/// Keys for the ALOT completed colour and its edit bar margin. The ALOT edit
					/// popup and weekend column keys are elsewhere in this class.
					/// </summary>
					public const string ALOT_COMPLETED_COLOUR = "ALOTCompletedColour";
					public const string ALOT_EDITBARMARGIN_COLOUR = "ALOTEditBarMarginColour";

					/// <summary>
					/// Highlight colours come as first and second pairs for both rows and columns.
					/// The strings drop the word Colour.
					/// </summary>
					public const string GRID_FIRST_HIGHLIGHT_ROW_COLOUR = "GridFirstRowHighlight";
					public const string GRID_SECOND_HIGHLIGHT_ROW_COLOUR = "GridSecondRowHighlight";
					public const string GRID_FIRST_HIGHLIGHT_COLUMN_COLOUR = "GridFirstColumnHighlight";
					public const string GRID_SECOND_HIGHLIGHT_COLUMN_COLOUR = "GridSecondColumnHighlight";

					/// <summary>
					/// Keys for the dialogue header caption colour and the dialogue bracket colour.
					/// </summary>
					public const string DIALOGUE_HEADER_CAPTION_COLOUR = "DialogueHeaderCaptionColour";

					public const string DIALOGUE_BRACKET_COLOUR = "DialogueBracketColour";

					/// <summary>
					/// The weekend column has a back colour and a highlight colour. The highlight
					/// string drops the word Colour.
					/// </summary>
					public const string ALOT_WEEKENDCOLUMN_BACKCOLOUR = "ALOTWeekendColumnBackColour";
					public const string ALOT_WEEKENDCOLUMN_HIGHLIGHTCOLOUR = "ALOTWeekendColumnHighlight";

					/// <summary>
					/// Bullet box grid lines and grid back colour.
					/// </summary>
					public const string BULLETBOX_GRID_COLOUR = "BulletBoxGridColour";
					public const string BULLETBOX_GRID_BACK_COLOUR = "BulletBoxGridBackColour";

					/// <summary>
					/// Header fill and header text keys for the project direction area.
					/// </summary>
					public const string PROJECT_DIRECTION_HEADER_COLOUR = "ProjectDirectionHeaderColour";
					public const string PROJECT_DIRECTION_HEADER_TEXT_COLOUR = "ProjectDirectionHeaderTextColour";
					
					/// <summary>
					/// Detail bullet boxes alternate between a normal and an alternating colour.
					/// Each has its own edit-mode key, giving four keys in all.
					/// </summary>
					public const string ACTIVITY_GROUP_DETAIL_BULLET_BOX_NORMAL_COLOUR = "ActivityGroupDetailBulletNormalColour";
					public const string ACTIVITY_GROUP_DETAIL_BULLET_BOX_NORMAL_EDIT_COLOUR = "ActivityGroupDetailBulletNormalEditColour";

					public const string ACTIVITY_GROUP_DETAIL_BULLET_BOX_ALTERNATING_COLOUR = "ActivityGroupDetailBulletAlternatingColour";
					public const string ACTIVITY_GROUP_DETAIL_BULLET_BOX_ALTERNATING_EDIT_COLOUR = "ActivityGroupDetailBulletAlternatingEditColour";
					
					/// <summary>
					/// Keys for the completion back colour in activity group detail, the header
					/// bullet box back colour in edit mode and the activity group status control
					/// back colour.
					/// </summary>
					public const string ACTIVITY_GROUP_DETAIL_COMPLETION_BACK_COLOUR = "ActivityGroupDetailCompletionBackColour";
				
					public const string HEADER_BULLET_BOX_EDIT_MODE_BACK_COLOUR = "HeaderBulletBoxEditModeBackColour";

					public const string ACTIVITY_GROUP_STATUS_CONTROL_BACK_COLOUR = "ActivityGroupStatusControlBackColour";

					/// <summary>
					/// Status report keys: header back, overdue or slippage back and text, and
					/// separate backs for editable and non-editable areas. None of these strings
					/// ends in Colour.
					/// </summary>
					public const string STATUSREPORT_HEADER_BACK = "StatusReportHeaderBack";
					public const string STATUSREPORT_OVERDUESLIPPAGE_BACK = "StatusReportOverdueSlippageBack";
					public const string STATUSREPORT_OVERDUESLIPPAGE_TEXT = "StatusReportOverdueSlippageText";
					public const string STATUSREPORT_EDITABLE_BACK = "StatusReportEditableBack";
					public const string STATUSREPORT_NONEDITABLE_BACK = "StatusReportNonEditableBack";

					/// <summary>
					/// Underline colours for a spelling error and for a resolved one.
					/// </summary>
					public const string SPELLCHECK_ERRORUNDERLINE = "SpellCheckErrorUnderline";
					public const string SPELLCHECK_ERRORUNDERLINE_RESOLVED = "SpellCheckErrorUnderlineResolved";
				}

				/// <summary>
				/// Names four recent-file slots numbered 1 to 4. A fifth slot would need a new
				/// constant, because no key for it exists here.
				/// </summary>
				public class File
				{
					
					public const string RECENT_FILE_1 = "RecentFile1";
					public const string RECENT_FILE_2 = "RecentFile2";
					public const string RECENT_FILE_3 = "RecentFile3";
					public const string RECENT_FILE_4 = "RecentFile4";
				}

				/// <summary>
				/// Keys for font names and font sizes. Most keys are sizes; the ones ending in
				/// FONT_NAME hold a font name instead.
				/// </summary>
				public class Font
				{
					/// <summary>
					/// Application-wide font name and size, with separate sizes for message boxes
					/// and the legend.
					/// </summary>
					public const string APPLICATION_FONT_NAME = "ApplicationFontName";
					public const string APPLICATION_FONT_SIZE = "ApplicationFontSize";
					public const string MESSAGEBOX_FONT_SIZE = "MessageBoxFontSize";
					public const string LEGEND_FONT_SIZE = "LegendFontSize";
			

					/// <summary>
					/// Default font name and size, plus a default size just for bullets.
					/// </summary>
					public const string DEFAULT_FONT_NAME = "DefaultFontName";
					public const string DEFAULT_FONT_SIZE = "DefaultFontSize";
					public const string DEFAULT_BULLET_FONT_SIZE = "DefaultBulletFontSize";

					/// <summary>
					/// Font sizes for each view: action list, timeline, contact list, and activity
					/// group summary and detail.
					/// </summary>
					public const string ACTIONLIST_FONT_SIZE = "ActionListFontSize";
					public const string TIMELINE_FONT_SIZE = "TimelineFontSize";
					public const string CONTACTLIST_FONT_SIZE = "ContactListFontSize";
					public const string ACTIVITYGROUPSUMMARY_FONT_SIZE = "ActivityGroupSummaryFontSize";
					public const string ACTIVITYGROUPDETAIL_FONT_SIZE = "ActivityGroupDetailFontSize";

					// Timeline ActivityGroup limits
					public const string TIMELINE_AG_MIN_FONT_SIZE = "TimelineAGMinFontSize";
					/// <summary>
					/// Timeline activity groups, meetings and milestones each have a min and max
					/// font size key. The code sets no relation between the two, such as min not
					/// exceeding max.
					/// </summary>
					public const string TIMELINE_AG_MAX_FONT_SIZE = "TimelineAGMaxFontSize";

					// Timeline Meeting limits
					public const string TIMELINE_MEETING_MIN_FONT_SIZE = "TimelineMeetingMinFontSize";
					public const string TIMELINE_MEETING_MAX_FONT_SIZE = "TimelineMeetingMaxFontSize";

					// Timeline Milestone limits
					public const string TIMELINE_MILESTONE_MAX_FONT_SIZE = "TimelineMilestoneMaxFontSize";
					/// <summary>
					/// In the milestone pair the max key is declared before the min key, the
					/// reverse of the activity group and meeting pairs.
					/// </summary>
					public const string TIMELINE_MILESTONE_MIN_FONT_SIZE = "TimelineMilestoneMinFontSize";

					// Timeline Labelsrow
					public const string TIMELINE_LABELROW_FONT_SIZE = "TimelineLabelRowFontSize";

					// Header
					public const string HEADER_TITLE_FONT_SIZE = "HeaderTitleFontSize";
					/// <summary>
					/// Header font sizes for the status text and the title label, following the
					/// header title size above.
					/// </summary>
					public const string HEADER_STATUS_FONT_SIZE = "HeaderStatusFontSize";
					public const string HEADER_TITLE_LABEL_FONT_SIZE = "HeaderTitleLabelFontSize";

					// Event date font size
					public const string TIMELINE_EVENT_DATE_FONT_SIZE = "EventDateFontSize";

					// Timescale fonts
					public const string TIMELINE_TIMESCALE_DATE_FONT_SIZE = "TimescaleDateFontSize";

					// Header Status Indicator Bullet Size Limits
					public const string HEADER_MINIMUM_BULLET_FONT_SIZE = "HeaderMinimumBulletFontSize";
					/// <summary>
					/// Lower and upper size keys for the header status indicator bullets.
					/// </summary>
					public const string HEADER_MAXIMUM_BULLET_FONT_SIZE = "HeaderMaximumBulletFontSize";

					/// <summary>
					/// Font sizes for bullet box headers and grid column headers.
					/// </summary>
					public const string BULLETBOXHEADER_FONT_SIZE = "BulletBoxHeaderFontSize";
					public const string GRIDCOLUMNHEADER_FONT_SIZE = "GridColumnHeaderFontSize";

					/// <summary>
					/// The string spells out "ActivityGroupSummary", while the constant abbreviates
					/// it to AGS.
					/// </summary>
					public const string AGSCOLUMNHEADER_FONT_SIZE = "ActivityGroupSummaryColumnHeaderFontSize";

					// ProjectDirection
					public const string PROJECTDIRECTION_FONT_SIZE = "ProjectDirectionFontSize";
					/// <summary>
					/// Project direction has one font size key for its body and one for its header.
					/// </summary>
					public const string PROJECTDIRECTION_HEADER_FONT_SIZE = "ProjectDirectionHeaderFontSize";

					// Page footer and Legend
					public const string POWERPOINT_FOOTER_FONT_SIZE = "PowerPointFooterFontSize";
					/// <summary>
					/// PowerPoint footer font name, and a separate font name for the page footer.
					/// </summary>
					public const string POWERPOINT_FOOTER_FONT_NAME = "PowerPointFooterFontName";
					public const string PAGE_FOOTER_FONT_NAME = "PageFooterFontName";
					
					/// <summary>
					/// Font name for titles in the PDF export, and the font size for the activity
					/// group bullet box header.
					/// </summary>
					public const string PDF_EXPORT_TITLE_FONT_NAME = "PDFExportTitleFontName";

                    // BulletBoxHeader
                    public const string AGBULLETBOXHEADER_FONT_SIZE = "AGBulletBoxHeaderFontSize";

					public const string PAGE_FOOTER_FONT_SIZE = "PageFooterFontSize";
					/// <summary>
					/// The string drops the word Font ("PageNumberAndDateSize"), unlike most size
					/// keys in this class.
					/// </summary>
					public const string PAGE_NUMBER_AND_DATE_FONT_SIZE = "PageNumberAndDateSize";

					// PalettItem Font Size
					public const string PALETTE_AG_FONT_SIZE = "PaletteAGFontSize";
					/// <summary>
					/// Palette font sizes come one per item kind: activity group, meeting,
					/// milestone, action, issue and contact.
					/// </summary>
					public const string PALETTE_MEETING_FONT_SIZE = "PaletteMeetingFontSize";
					public const string PALETTE_MILESTONE_FONT_SIZE = "PaletteMilestoneFontSize";
					public const string PALETTE_ACTION_FONT_SIZE = "PaletteActionFontSize";
					public const string PALETTE_ISSUE_FONT_SIZE = "PaletteIssueFontSize";
					public const string PALETTE_CONTACT_FONT_SIZE = "PaletteContactFontSize";

					/// <summary>
					/// Font size for menu items.
					/// </summary>
					public const string MENU_FONT_SIZE = "MenuFontSize";

					// Project Status Report
					public const string STATUSREPORTLABEL_FONT_SIZE = "StatusReportLabelFontSize";
					/// <summary>
					/// The status report has three parts: label, grid and summary. Each part has
					/// its own font size key and font name key.
					/// </summary>
					public const string STATUSREPORTLABEL_FONT_NAME = "StatusReportLabelFontName";

					public const string STATUSREPORTGRID_FONT_SIZE = "StatusReportGridFontSize";
					public const string STATUSREPORTGRID_FONT_NAME = "StatusReportGridFontName";

					public const string STATUSREPORTSUMMARY_FONT_SIZE = "StatusReportSummaryFontSize";
					public const string STATUSREPORTSUMMARY_FONT_NAME = "StatusReportSummaryFontName";
				}


				/// <summary>
				/// Names the settings that hold the license key and the registered user and
				/// company. The user and company strings start with "Reg", not with the constant
				/// names.
				/// </summary>
				public class Licensing
				{
					public const string LICENSE_KEY = "LicenseKey";
					public const string USERNAME = "RegUser";
					public const string COMPANY = "RegCompany";
				}

				/// <summary>
				/// Keys tied to individual message boxes, one per message. DELETE_PROJECT_PROCESS
				/// maps to the string "Information", so searching for the constant's own words will
				/// not find the key text.
				/// </summary>
				public class MessageBox
				{
					public const string TIMELINE_MOVEEEVENTS = "TimelineMoveEvents";
					public const string DELETEITEM = "DeleteItem";
					public const string OUTLOOK_EXPORT = "OutlookExport";
					public const string DELETEEXPORTEDITEM = "DeleteExportedItem";
					public const string DELETE_PROJECT_PROCESS = "Information";
					public const string ADDTIMELINEROW = "AddTimelineRow";
					public const string PPSUPPRESS = "PPSuppress";
					public const string AGSSTARTONPAGETWO = "AGsStartOnPageTwo";
					public const string ALOT_INVISIBLE_WARNING = "ALOTInvisibleWarning";
				}

				public class Mouse
				{
					/// <summary>
					/// The only key in this class, for a mouse response measured in ticks. How the
					/// ticks are counted is not set here.
					/// </summary>
					public const string MOUSE_RESPONSE_TICKS = "MouseResponseTicks";
				}

				/// <summary>
				/// Outlook reminder lengths for milestones, meetings and the start and end of
				/// activity groups. The unit of these lengths is not set here.
				/// </summary>
				public class Outlook
				{
					public const string MILESTONE_REMINDER_LENGTH = "MilestoneReminderLength";
					public const string MEETING_REMINDER_LENGTH = "MeetingReminderLength";
					public const string AG_START_REMINDER_LENGTH = "AGStartReminderLength";
					public const string AG_END_REMINDER_LENGTH = "AGEndReminderLength";
				}

				public class Print
				{
					// Specifies whether print preview includes the page label sort by
					public const string PAGELABELHIDESORTBYONPRINT = "HideSortByOnPrint";
					// Specifies whether print preview includes the Logo
					public const string HIDELOGOONPRINT = "HideLogoOnPrint";
					// Specifies whether print preview includes the Shadow
					public const string HIDESHADOWONPRINT = "HideShadowOnPrint";
					// Specifies the directory where the last print or export image to file was
					public const string EXPORTDIRECTORY = "MostRecentExportDirectory";

					// Specifies the print resolution chosen
					public const string PRINTRESOLUTION = "MostRecentPrintResolution";
					// Specifies the export resolution chosen
					public const string EXPORTRESOLUTION = "MostRecentExportResolution";
					// Specifies the print colouration chosen
					public const string PRINTCOLOURATION = "MostRecentPrintColouration";
					// Specifies the export colouration chosen
					public const string EXPORTCOLOURATION = "MostRecentExportColouration";

					// Specifies whether to display the Page Number
					public const string SHOWPAGENUMBER = "ShowPageNumbers";
					// Specifies where to display the Date
					public const string SHOWDATE = "ShowDate";

					/// <summary>
					/// The default PowerPoint template and a separate display name for it, kept as
					/// two keys.
					/// </summary>
					public const string DEFAULTPOWERPOINTTEMPLATE = "DefaultPowerpointTemplate";
					public const string DEFAULTPOWERPOINTTEMPLATEDISPLAYNAME = "DefaultPowerpointTemplateDisplayName";
				}

				/// <summary>
				/// Spell-check keys. Most names read as on or off switches, while DICTIONARYPATH
				/// names a path and MAXIMUMSUGGESTIONS names a count.
				/// </summary>
				public class SpellCheck
				{
					public const string ASYOUTYPEON = "AsYouTypeOn";
					public const string AUTOCAPITALISATIONON = "AutocapitalisationOn";
					public const string AUTOCORRECTON = "AutocorrectOn";
					public const string DICTIONARYPATH = "DictionaryPath";
					public const string ALLOWDIGITSINWORDS = "AllowDigitsInWords";
					public const string IGNOREALLCAPS = "IgnoreAllCaps";
					public const string ALLOWMIXEDCASE = "AllowMixedCase";
					public const string MAXIMUMSUGGESTIONS = "MaximumSuggestions";

				}

				/// <summary>
				/// Keys for timeline layout: row counts, heights, overlap limits, baseline display
				/// and maximum length.
				/// </summary>
				public class Timeline
				{
					/// <summary>
					/// In this class each comment sits below the constant it describes. "No of
					/// timeline rows" refers to this key, and the overlap note refers to
					/// EVENT_OVERLAP.
					/// </summary>
					public const string DEFAULT_NO_OF_TIMELINE_ROWS = "DefaultNoOfTimelineRows";
					//No of timelline rows
					public const string EVENT_OVERLAP = "MaxEventOverlap";
					//Maximum overlap of Events on Timeline before "overlapping" on-events marker comes into play
					public const string EVENT_WIDTH_RATIO = "EventWidthRatio";
					//Size of event sixe compared to baseline relative to "normal" "overlapping" on-events
					public const string MINAGROWHEIGHT = "MinAGRowHeight";
					/// <summary>
					/// Activity group row height has a min key and a max key. Nothing here ties one
					/// to the other.
					/// </summary>
					public const string MAXAGROWHEIGHT = "MaxAGRowHeight";
					public const string LABELROWHEIGHT = "LabelRowHeight";
					/// <summary>
					/// Minimum bullet height and width, followed by row heights for meetings,
					/// milestones and the gutter.
					/// </summary>
					public const string MINBULLETHEIGHT = "MinBulletHeight";
					public const string MINBULLETWIDTH = "MinBulletWidth";
					public const string MEETINGROWHEIGHT = "MeetingRowHeight";
					public const string MILESTONEROWHEIGHT = "MilestoneRowHeight";
					public const string GUTTERROWHEIGHT = "GutterRowHeight";
					/// <summary>
					/// The string is "ShowTimelinePalette", longer than the constant name
					/// SHOW_PALETTE.
					/// </summary>
					public const string SHOW_PALETTE = "ShowTimelinePalette";
					/// <summary>
					/// Row heights for activity groups in AGD and for the legend.
					/// </summary>
					public const string AGD_ACTIVITY_GROUP_ROW_HEIGHT = "AGDActivityGroupRowHeight";
					public const string LEGENDROWHEIGHT = "LegendRowHeight";
					/// <summary>
					/// Baseline keys: whether baseline overlaps are allowed, and whether event text
					/// and activity group text are shown on the baseline.
					/// </summary>
					public const string ALLOWBASELINEOVERLAPS = "AllowBaselineOverlaps";
					public const string SHOWBASELINEEVENTTEXT = "ShowBaselineEventText";
					public const string SHOWBASELINEAGTEXT = "ShowBaselineAGText";
					/// <summary>
					/// Key for the maximum timeline length. Its unit is not set here.
					/// </summary>
					public const string MAXIMUMTIMELINELENGTH = "MaximumTimelineLength";
				}
			}
		}
	}
}
