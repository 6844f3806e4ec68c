using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.ControlLib.Grid.Editors
{
	/// <summary>
	/// String-cache tags of the impact and issue status combo editors' items.
	/// </summary>
	internal static class StringId
	{
		public const string ImpactHighTag = Tags.IMPACT_HIGH_TAG;
		public const string ImpactMediumTag = Tags.IMPACT_MEDIUM_TAG;
		public const string ImpactLowTag = Tags.IMPACT_LOW_TAG;
		public const string IssueStatusLiveTag = Tags.ISSUESTATUS_LIVE_TAG;
		public const string IssueStatusResolvedTag = Tags.ISSUESTATUS_RESOLVED_TAG;
	}
}
