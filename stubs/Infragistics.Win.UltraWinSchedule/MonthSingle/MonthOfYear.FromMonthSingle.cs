// Stand-in for Infragistics' UltraWinSchedule: MonthOfYear's description, which the month view
// (UltraMonthViewSingle.ApplyMonthOfYearDescriptionToFormatString) shows in place of the month name.
namespace Infragistics.Win.UltraWinSchedule
{
	public partial class MonthOfYear
	{
		private string description = string.Empty;

		/// <summary>A text shown in place of the month's name; empty shows the name.</summary>
		public string Description
		{
			get { return this.description; }
			set { this.description = null == value ? string.Empty : value; }
		}
	}
}
