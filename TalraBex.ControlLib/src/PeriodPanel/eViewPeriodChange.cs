namespace TalraBex.ControlLib.PeriodPanel
{
	/// <summary>
	/// How a view period button moves the shown period.
	/// </summary>
	public enum eViewPeriodChange
	{
		Null,
		ExtendBackPeriod,
		ContractAtStart,
		MoveBackPeriod,
		MoveForwardPeriod,
		ContractAtEnd,
		ExtendForwardPeriod,
		ShowDefaultTimePeriod,
		ShowCurrentTimePeriod,
		ShowStartOfSchedule,
		ShowEndOfSchedule
	}
}
