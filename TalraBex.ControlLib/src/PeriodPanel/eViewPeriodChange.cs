namespace TalraBex.ControlLib.PeriodPanel
{
	/// <summary>
	/// How a view period button moves the shown period. The older names that the page controls
	/// switch on stand beside the member that does the same move.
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
		ShowEndOfSchedule,

		BACK = ExtendBackPeriod,
		FORWARDS = ContractAtStart,
		CONTRACT = MoveBackPeriod,
		ALL = MoveForwardPeriod,
		EXPAND = ContractAtEnd,
		RESET = ExtendForwardPeriod,
		StepBackTimePeriod = MoveBackPeriod,
		StepForwardTimePeriod = MoveForwardPeriod
	}
}
