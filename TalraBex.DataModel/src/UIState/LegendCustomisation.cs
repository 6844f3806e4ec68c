namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// The legend's items: one for each of the project's eight activity group legend colours, each
	/// named by a string cache tag that is a format taking the item's number.
	/// </summary>
	public sealed class LegendCustomisation
	{
		public const int LEGEND_ITEM_COUNT = 8;

		public static readonly string[] LEGEND_ITEM_NAMES = new string[]
		{
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}",
			"Legend item {0}"
		};

		private LegendCustomisation()
		{
		}
	}
}
