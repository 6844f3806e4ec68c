namespace TalraBex.GUI.UIControls
{
	/// <summary>
	/// The string table keys of the messages, captions and formats that the menu handlers show.
	/// Each value is a key of the Invariant string table, except ApplicationToken, which is the
	/// token of the application's name in the Variable table.
	/// </summary>
	public sealed class KeyTags
	{
		private KeyTags()
		{
		}

		public const string ApplicationToken = "APPLICATION";

		public const string AutosaveDirectoryCannotBeUsed = "AutosaveDirectoryCannotBeUsed";
		public const string AutosaveDirectoryCannotBeUsedTitle = "AutosaveDirectoryCannotBeUsedTitle";
		public const string EmailBody = "EmailBody";
		public const string EmailCCAddress = "EmailCCAddress";
		public const string EmailSubject = "EmailSubject";
		public const string EmailToAddress = "EmailToAddress";
		public const string ExportFileInUseFirstLineTag = "ExportFileInUseFirstLineTag";
		public const string ExportFileInUseSecondLineTag = "ExportFileInUseSecondLineTag";
		public const string ExportedToOutlookFailedTextTag = "ExportedToOutlookFailedTextTag";
		public const string ExportedToOutlookFailedTitleTag = "ExportedToOutlookFailedTitleTag";
		public const string ExportedToOutlookTextTag = "ExportedToOutlookTextTag";
		public const string ExportedToOutlookTitleTag = "ExportedToOutlookTitleTag";
		public const string MeetingTag = "MeetingTag";
		public const string MessageBoxBrowserNotFoundText = "MessageBoxBrowserNotFoundText";
		public const string MessageBoxBrowserNotFoundTitle = "MessageBoxBrowserNotFoundTitle";
		public const string MessageBoxFileHasChangedText = "MessageBoxFileHasChangedText";
		public const string MessageBoxFileHasChangedTitle = "MessageBoxFileHasChangedTitle";
		public const string MessageBoxFileInUseCaption = "MessageBoxFileInUseCaption";
		public const string MessageBoxFileInUseText = "MessageBoxFileInUseText";
		public const string MessageBoxFileNotFoundText = "MessageBoxFileNotFoundText";
		public const string MessageBoxFileNotFoundTitle = "MessageBoxFileNotFoundTitle";
		public const string MessageBoxNoPrintersInstalledCaption = "MessageBoxNoPrintersInstalledCaption";
		public const string MessageBoxNoPrintersInstalledText = "MessageBoxNoPrintersInstalledText";
		public const string MessageBoxSaveFailedText = "MessageBoxSaveFailedText";
		public const string MessageBoxSaveFailedTitle = "MessageBoxSaveFailedTitle";
		public const string MilestoneTag = "MilestoneTag";
		public const string OutlookExportAGEndSubjectFormatTextTag = "OutlookExportAGEndSubjectFormatTextTag";
		public const string OutlookExportAGStartSubjectFormatTextTag = "OutlookExportAGStartSubjectFormatTextTag";
		public const string OutlookExportAGsFormatTextTag = "OutlookExportAGsFormatTextTag";
		public const string OutlookExportEventsFormatTextTag = "OutlookExportEventsFormatTextTag";
		public const string OutlookExportEventsSubjectFormatTextTag = "OutlookExportEventsSubjectFormatTextTag";
		public const string OutlookExportKeyMeetingTag = "OutlookExportKeyMeetingTag";
		public const string OutlookExportKeyMilestoneTag = "OutlookExportKeyMilestoneTag";
		public const string ViewTimelineName = "ViewTimelineName";
	}
}
