using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Strings of the mail and calendar options page. The _N_BEFORE entries are indexes of the
	/// hidden string table read through EncryptedStringManager (the reminder wordings); the others
	/// are string-cache tags.
	/// </summary>
	internal static class SID
	{
		// Hidden strings: one index per wording, in the order of the reminder list.
		public const int _0_BEFORE = 0;
		public const int _1_BEFORE = 1;
		public const int _2_BEFORE = 2;
		public const int _3_BEFORE = 3;
		public const int _4_BEFORE = 4;
		public const int _5_BEFORE = 5;
		public const int _6_BEFORE = 6;
		public const int _7_BEFORE = 7;
		public const int _8_BEFORE = 8;
		public const int _9_BEFORE = 9;
		public const int _10_BEFORE = 10;
		public const int _11_BEFORE = 11;
		public const int _12_BEFORE = 12;
		public const int _18_BEFORE = 18;
		public const int _20_BEFORE = 20;

		// String-cache tags
		public const string REMIND_MINUTES = Tags.DIALOGUE_MAIL_CALENDAR_MINUTES_TAG;
		public const string REMIND_HOUR = Tags.DIALOGUE_MAIL_CALENDAR_HOUR_TAG;
		public const string REMIND_HOURS = Tags.DIALOGUE_MAIL_CALENDAR_HOURS_TAG;
		public const string REMIND_DAY = Tags.DIALOGUE_MAIL_CALENDAR_DAY_TAG;
		public const string REMIND_DAYS = Tags.DIALOGUE_MAIL_CALENDAR_DAYS_TAG;
		public const string REMIND_WEEK = Tags.DIALOGUE_MAIL_CALENDAR_WEEK_TAG;
		public const string REMIND_WEEKS = Tags.DIALOGUE_MAIL_CALENDAR_WEEKS_TAG;
		public const string DEFAULT_REMINDER_HEADER = Tags.DIALOGUE_MAIL_CALENDAR_REMINDERS_GROUP_TAG;
		public const string DEFAULT_REMINDER_INSTRUCTION = Tags.DIALOGUE_MAIL_CALENDAR_REMINDER_TEXT_TAG;
		public const string ACTIVITY_GROUP_START = Tags.DIALOGUE_MAIL_CALENDAR_AG_START_TAG;
		public const string ACTIVITY_GROUP_END = Tags.DIALOGUE_MAIL_CALENDAR_AG_END_TAG;
		public const string MEETINGS = Tags.DIALOGUE_MAIL_CALENDAR_MEETINGS_TAG;
		public const string MILESTONES = Tags.DIALOGUE_MAIL_CALENDAR_MILESTONES_TAG;
		public const string MAIL_HIGHLIGHT_HEADER = Tags.DIALOGUE_MAIL_CALENDAR_GRP_LABEL_TAG;
		public const string MAIL_HIGHLIGHT_CONTENT = Tags.DIALOGUE_MAIL_CALENDAR_SET_LABEL_TAG;
	}
}
