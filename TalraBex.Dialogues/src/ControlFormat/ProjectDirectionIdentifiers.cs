using TalraBex.DataModel.UIState;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Keys of the project direction format dialogue: its tab keys and the names of the
	/// ProjectDirectionControlState properties it changes.
	/// </summary>
	internal static class IdentifierStrings
	{
		public const string ProjectDirection_FormatSection = "ProjectDirection_FormatSection";
		public const string ProjectDirection_PageSelectionSection = "ProjectDirection_PageSelectionSection";
		public const string FONT_TAB = "FONT_TAB";
		public const string TITLE_FONT_TAB = "TITLE_FONT_TAB";

		public const string SP_PageFontsProperty = nameof(ProjectDirectionControlState.PageFonts);
		public const string SP_TitleFontsProperty = nameof(ProjectDirectionControlState.TitleFonts);
		public const string SP_ActiveProjectDirectionPagesProperty = nameof(ProjectDirectionControlState.SummaryPageContent);
		public const string SP_ShowSummaryPageProperty = nameof(ProjectDirectionControlState.ShowSummaryPage);
		public const string SP_ShowGridLinesProperty = nameof(ProjectDirectionControlState.ShowGridLines);
		public const string SP_ShowBrilanixsProperty = nameof(ProjectDirectionControlState.ShowBrilanixs);
	}

	/// <summary>
	/// String-cache tags and the help page of the project direction format dialogue.
	/// </summary>
	internal static class StringIdentifiers
	{
		public const string PROJECT_DIRECTION_EDITOR_TITLE = Tags.PROJECTDIRECTION_DIALOGUE_TITLE_TAG;
		public const string MENU_FORMAT = "MENU_FORMAT";
		public const string PROJECT_DIRECTION_EDITOR_PAGE_SELECT_TITLE = Tags.PROJECTDIRECTION_DIALOGUE_PAGE_SELECTION_TAB_TAG;
		public const string PROJECT_DIRECTION_EDITOR_PAGE_SELECT_CAPTION = Tags.PROJECTDIRECTION_DIALOGUE_PAGESELECTION_TITLE;
		public const string FONT_TAB = Tags.PROJECTDIRECTION_DIALOGUE_FONT_TAB_TAG;
		public const string TITLE_FONT_TAB = Tags.PROJECTDIRECTION_DIALOGUE_TITLE_FONT_TAB_TAG;
		public const string FONT_BOX_CAPTION = Tags.PROJECTDIRECTION_DIALOGUE_FONT_CAPTION_TAG;
		public const string TITLE_FONT_BOX_CAPTION = Tags.PROJECTDIRECTION_DIALOGUE_TITLE_FONT_CAPTION_TAG;
		public const string HELP_STATE_FORMAT_DIALOG_STRING = TalraBex.Constants.HelpStrings.PROJECT_DIRECTION_FORMAT_DIALOGUE;
	}
}
