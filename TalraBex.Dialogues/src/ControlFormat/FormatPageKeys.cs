using TalraBex.DataModel.UIState;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// String-cache tags of the timeline legend page and the timescale date format dialogue.
	/// </summary>
	internal static class SingleTalraBexStringConstantsAlphabetical
	{
		public const string DATE_FORMAT_DIALOGUE_TITLE = "DATE_FORMAT_DIALOGUE_TITLE";
		public const string DATE_FORMAT_DIALOGUE_BLURB = "DATE_FORMAT_DIALOGUE_BLURB";
		public const string LEGEND = Tags.DIALOGUE_TIMELINE_LEGEND_HEADER;
		public const string LEGEND_TEXT = Tags.DIALOGUE_TIMELINE_LEGEND_TEXT_LABEL;
		public const string SHOWN = Tags.DIALOGUE_TIMELINE_LEGEND_SHOWN_LABEL;
		public const string FONT_SIZE = Tags.DIALOGUE_TIMELINE_LEGEND_FONTSIZE_LABEL;
		public const string FONT_STYLE = Tags.DIALOGUE_TIMELINE_LEGEND_FONTSTYLE_LABEL;
		public const string SHOW_LEGEND = Tags.DIALOGUE_TIMELINE_SHOW_LEGEND_CHECK;
	}

	/// <summary>
	/// Names of the TimelineControlState properties the legend page changes.
	/// </summary>
	internal static class SingleTalraBexStringConstantsCamelCase
	{
		public const string INTERNALLEGENDDATA = nameof(TimelineControlState.LegendData);
		public const string SHOWTIMELINELEGEND = nameof(TimelineControlState.ShowTimelineLegend);
	}

	/// <summary>
	/// Names of the TimelineControlState properties the events page changes.
	/// </summary>
	internal static class PropertyNames
	{
		public const string ShowMeetingDates = nameof(TimelineControlState.ShowMeetingDates);
		public const string ShowMilestoneDates = nameof(TimelineControlState.ShowMilestoneDates);
		public const string EventWidthRatio = nameof(TimelineControlState.EventWidthRatio);
		public const string MeetingRowHeight = nameof(TimelineControlState.MeetingRowHeight);
		public const string MilestoneRowHeight = nameof(TimelineControlState.MilestoneRowHeight);
	}
}
