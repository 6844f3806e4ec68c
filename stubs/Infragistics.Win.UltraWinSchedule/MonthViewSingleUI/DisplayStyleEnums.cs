// Stand-in (the schedule's missing YearDisplayStyleEnum and WeekendDisplayStyleEnum): the month view's
// display styles as MonthViewSingle/DayUIElement.cs and WeekUIElement.cs name them.
namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>On which days of a month view the year is added to the day's caption.</summary>
	public enum YearDisplayStyleEnum
	{
		/// <summary>On the first day shown and on the first of January.</summary>
		FirstInRow = 0,

		/// <summary>On the first day of every month.</summary>
		FirstDayOfMonth = 1,
	}

	/// <summary>How the weekend days of a month view are shown.</summary>
	public enum WeekendDisplayStyleEnum
	{
		/// <summary>Saturday and Sunday each get a full day.</summary>
		Full = 0,

		/// <summary>Saturday and Sunday share the space of one day.</summary>
		Compressed = 1,
	}
}
