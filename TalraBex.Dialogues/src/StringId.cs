using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// String-cache tags of the options colours page and the action list over time working week
	/// page. Each names the tag that the page's control shows.
	/// </summary>
	internal static class StringId
	{
		// Options colours page
		public const string IDS_COLOUR_ROW_INSTRUCTIONS = Tags.DIALOGUE_OPTIONS_COLOURS_INSTRUCTIONS1;
		public const string IDS_COLOUR_ROW_FOOTNOTE_1 = Tags.DIALOGUE_OPTIONS_COLOURS_INSTRUCTIONS2;
		public const string IDS_COLOUR_ROW_FOOTNOTE_2 = "IDS_COLOUR_ROW_FOOTNOTE_2";
		public const string IDS_OPTIONS_ACTIVITYGROUP_COLOURS = Tags.DIALOGUE_OPTIONS_COLOURS_AG_COLOURS_CAPTION;
		public const string IDS_OPTIONS_COLOUR_SETTINGS = Tags.DIALOGUE_OPTIONS_COLOURS_COLOUR_SETTINGS_CAPTION;
		public const string IDS_OPTIONS_RESET_COLOURS_TO_DEFAULT = Tags.DIALOGUE_OPTIONS_COLOURS_RESET_CAPTION;
		public const string IDS_COLOUR_RESET_INSTRUCTIONS = Tags.DIALOGUE_OPTIONS_COLOURS_RESET_INSTRUCTIONS;
		public const string IDS_BUTTON_RESET = Tags.DIALOGUE_OPTIONS_COLOURS_RESET_BUTTON;
		public const string IDS_COLOUR_ROW_TITLE = Tags.DIALOGUE_OPTIONS_COLOURS_TITLE_ROW;
		public const string IDS_COLOUR_ROW_TIMELINE_SCALE = Tags.DIALOGUE_OPTIONS_COLOURS_TIMELINES_SCALE;
		public const string IDS_COLOUR_ROW_MEETINGS = Tags.DIALOGUE_OPTIONS_COLOURS_MEETING_ROW;
		public const string IDS_COLOUR_ROW_ACTIONS = Tags.DIALOGUE_OPTIONS_COLOURS_ACTIONS;
		public const string IDS_COLOUR_ROW_TABLE_HEADERS = Tags.DIALOGUE_OPTIONS_COLOURS_TABLE_HEADERS;
		public const string IDS_COLOUR_ROW_VIEW_NAME = Tags.DIALOGUE_OPTIONS_COLOURS_VIEW_NAME_ROW;
		public const string IDS_COLOUR_ROW_MILESTONES = Tags.DIALOGUE_OPTIONS_COLOURS_MILESTONE_ROW;
		public const string IDS_COLOUR_ROW_OBJ_AND_SCOPE_HEADER = Tags.DIALOGUE_OPTIONS_COLOURS_OBJSCOPE_HEADER;
		public const string IDS_COLOUR_ROW_OBJ_AND_SCOPE_OUTLINES = Tags.DIALOGUE_OPTIONS_COLOURS_OBJSCOPE_BORDER;
		public const string IDS_COLOUR_ROW_TIMELINE_ACTIVITY_GROUP = Tags.DIALOGUE_OPTIONS_COLOURS_TIMELINE_AG_ROW;
		public const string IDS_COLOUR_ROW_TIMELINE_LEGEND = Tags.DIALOGUE_OPTIONS_COLOURS_TIMELINE_LEGEND_ROW;
		public const string IDS_COLOUR_ROW_BULLET_BOX_A = Tags.DIALOGUE_OPTIONS_COLOURS_AG_BULLETBOX_A;
		public const string IDS_COLOUR_ROW_BULLET_BOX_B = Tags.DIALOGUE_OPTIONS_COLOURS_AG_BULLETBOX_B;

		// Working week page: the same tags as the timescale working week page's controls.
		public const string WorkingWeekCaptionMonday = "[unaccessentity.Label.Monday]";
		public const string WorkingWeekCaptionTuesday = "[unaccessentity.Label.Tuesday]";
		public const string WorkingWeekCaptionWednesday = "[unaccessentity.Label.Wednesday]";
		public const string WorkingWeekCaptionThursday = "[unaccessentity.Label.Thursday]";
		public const string WorkingWeekCaptionFriday = "[unaccessentity.Label.Friday]";
		public const string WorkingWeekCaptionSaturday = "[unaccessentity.Label.Saturday]";
		public const string WorkingWeekCaptionSunday = "[unaccessentity.Label.Sunday]";
		public const string WorkingWeekCaptionWeekStart = "[unaccessentity.Label.Staringday]";
		public const string WorkingWeekLblCaptionWorkingDays = "[PageControl.Format.WorkingWeek.Label.Starts]";
		public const string WorkingWeekLblTitleDays = "[PageControl.Format.WorkingWeek.Label.Working]";
		public const string WorkingWeekLblShadingNonWorking = "[Form.Format.ApplyTo.Label.HighLightShading]";
		public const string WorkingWeekLblHighlightWeekend = "[PageControl.Format.WorkingWeek.CKB.WeekendsInNonWorkingColour]";
	}
}
