using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.ViewController
{
	/// <summary>
	/// Names of the data object and control state properties that the view controllers compare
	/// change events against and look properties up by, and the string cache tags that go with
	/// them.
	/// </summary>
	public sealed class DataObjectProperties
	{
		private DataObjectProperties()
		{
		}

		public sealed class DataObjectBase
		{
			public const string c_ParentObject = "Parent";
			/// <summary>
			/// The hidden flag the timeline view filters on.
			/// </summary>
			public const string c_IsHidden = "TimelineHidden";
		}

		public sealed class ActivityGroup
		{
			public const string c_EarliestEventDate = "EarliestEventDate";
			public const string c_EarliestEndDate = "EarliestEndDate";
			public const string c_EarliestStartDate = "EarliestStartDate";
			public const string c_LatestEventDate = "LatestEventDate";
			public const string c_LatestEndDate = "LatestEndDate";
			public const string c_LatestStartDate = "LatestStartDate";
			public const string c_BaselineStartDate = "BaselineStartDate";
			public const string c_BaselineEndDate = "BaselineEndDate";
			public const string c_TimelineRow = "TimelineRow";
		}

		public sealed class Event
		{
			public const string c_DueDate = "DueDate";
			public const string c_BaselineDueDate = "BaselineDueDate";
		}

		public sealed class TimelineRow
		{
			public const string c_SortOrder = "SortOrder";
			public const string c_Type = "Type";
		}

		public sealed class ControlState
		{
			public const string c_TimelineMode = "TimelineMode";
		}

		public sealed class TimelineControlState
		{
			public const string c_TimelineMode = "TimelineMode";
			/// <summary>
			/// The name that TimelineControlState.ShowTimelineLegend raises its change under.
			/// </summary>
			public const string c_ShowAGLegend = "LegendVisible";
			public const string c_ShowReviewModeDatesBox = "ShowReviewModeDatesBox";
			public const string c_ShowReviewModeDatesBoxQuestion = Tags.REVIEWMODE_ENTRY_MESSAGE;
			public const string c_ShowReviewModeDatesBoxTitle = Tags.REVIEWMODE_ENTRY_TITLE;
		}
	}

	/// <summary>
	/// String cache tags of the view captions.
	/// </summary>
	internal sealed class StringKeys
	{
		public const string ViewCaption_Timeline = Tags.NAVBAR_TIMELINE_TAG;

		private StringKeys()
		{
		}
	}

	/// <summary>
	/// The help file that the views' help pages live in.
	/// </summary>
	internal sealed class NativeFramework
	{
		public const string HelpDocument = "pplanningboard";

		private NativeFramework()
		{
		}
	}

	/// <summary>
	/// Texts of the errors the view controllers trace.
	/// </summary>
	internal sealed class Error
	{
		public const string ERROR_IN_PAGINATION_QUEUE = "Error in the pagination queue: {0}";

		private Error()
		{
		}
	}
}
