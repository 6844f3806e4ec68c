using System;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// The string cache tags of the project status report's column titles and fixed texts. A tag
	/// missing from the string tables shows as itself.
	/// </summary>
	public sealed class Literals
	{
		private Literals()
		{
		}

		public const string Activity = "Activity";
		public const string BaselineDue = "Baseline Due";
		public const string BaselineEndDate = "Baseline End";
		public const string BaselineStart = "Baseline Start";
		public const string Comment = "Comment";
		public const string Completion = "Completion";
		public const string Due = "Due";
		public const string End = "End";
		public const string NotApplicable = "N/A";
		public const string Performance = "Performance";
		public const string Slippage = "Slippage";
		public const string Start = "Start";
		public const string Status = "Status";
		public const string Who = "Who";
	}
}
