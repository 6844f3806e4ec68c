using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Language
{
	/// <summary>
	/// Named keys of the string table (looked up through StringCache), the settings category of the
	/// message box answers, and the command failure messages.
	/// </summary>
	public static class Strings
	{
		// Message box buttons.
		public const string STR_ABORT = Tags.MESSAGEBOX_ABORT_BUTTON_TAG;
		public const string STR_RETRY = Tags.MESSAGEBOX_RETRY_BUTTON_TAG;
		public const string STR_IGNORE = Tags.MESSAGEBOX_IGNORE_BUTTON_TAG;
		public const string STR_OK = Tags.MESSAGEBOX_OK_BUTTON_TAG;
		public const string BUTTON_OK = Tags.MESSAGEBOX_OK_BUTTON_TAG;
		public const string STR_CANCEL = Tags.MESSAGEBOX_CANCEL_BUTTON_TAG;
		public const string STR_YES = Tags.MESSAGEBOX_YES_BUTTON_TAG;
		public const string STR_NO = Tags.MESSAGEBOX_NO_BUTTON_TAG;
		public const string STR_MAKE_DEFAULT_RESULT = "MessageBoxMakeDefaultResult";
		public const string SRT_MAKE_DEFAULT_RESULT_END = "MessageBoxMakeDefaultResultEnd";
		public const string CFG_SUPPRESS_RESULT_KEY = TalraBex.Constants.Config.RegistryKeys.SubKeys.MESSAGEBOXES;

		// Sort order import dialogue.
		public const string kUDSOSortDialogueHelpKey = "GridUDSOImportSort";
		public const string kSortOrderDialogueCaption = Tags.DIALOGUE_UDSOIMPORTSORT_TITLE_TAG;
		public const string kCreationViewCaption = "NavBarActionListCaption";
		public const string kActivityGroupViewCaption = "NavBarActivityGroupCaption";
		public const string kImportUDSOSortDialogueBlurbCreationView = Tags.DIALOGUE_UDSOIMPORTSORT_SUMMARY_AL_TAG;
		public const string kImportUDSOSortDialogueBlurbActivityGroupView = Tags.DIALOGUE_UDSOIMPORTSORT_SUMMARY_AGD_TAG;
		public const string kImportUDSOSortDialogueImportUDSODeclaration = Tags.DIALOGUE_UDSOIMPORTSORT_IMPORTUDSO_TAG;
		public const string kImportUDSOSortDialogueRestoreUDSO = Tags.DIALOGUE_UDSOIMPORTSORT_REFRESHUDSO_TAG;
		public const string kImportUDSOSortDialogueImportCaption = Tags.DIALOGUE_UDSOIMPORTSORT_TITLE_TAG;
		public const string kImportUDSOSortDialogueColumnChooser = Tags.DIALOGUE_UDSOIMPORTSORT_COLUMNCHOOSER_TAG;
		public const string kImportUDSOSortDialogueAscending = Tags.DIALOGUE_UDSOIMPORTSORT_ASCENDING_TAG;
		public const string kImportUDSOSortDialogueDescending = Tags.DIALOGUE_UDSOIMPORTSORT_DESCENDING_TAG;
		public const string kImportUDSOSortDialogueApplyToAll = Tags.DIALOGUE_UDSOIMPORTSORT_APPLYTOALLAGS_TAG;

		// Command failures: the keys of the messages shown, and the texts that the exceptions carry.
		public const string IDS_CMDEXE_FAILED = Tags.EXCEPTION_COMMANDEXECUTIONUITEXT;
		public const string IDS_CMDEXE_ROLLBACK_EX = Tags.EXCEPTION_COMMANDROLLBACKUITEXT;
		public const string IDS_EXCEPTION_SERIOUS_TITLE = Tags.EXCEPTION_COMMANDROLLBACKUITITLE;
		public const string PERFORMCOMMANDROLLBACK = "The command failed and was rolled back.";
		public const string COMMAND_EXECUTION_FAILURE = "The command could not be carried out.";
		public const string COMMANDROLLBACK_FAILURE = "The command failed and could not be rolled back.";
		public const string UNDOCOMMANDROLLBACK_FAILURE = "Undoing the command failed and could not be rolled back.";
		public const string TOVIEW_CHANGE_FAILURE = "Changing to the view ";
		public const string REVERT_FAILURE = " failed, and so did reverting to the view ";
		public const string COMMIT_REVERT = " failed; the view was reverted.";
		public const string TODATA_CHANGE_FAILURE = "Changing the view's data failed: ";
		public const string CAUSE_OF_FAILURE = ". Cause of failure: ";
	}
}
