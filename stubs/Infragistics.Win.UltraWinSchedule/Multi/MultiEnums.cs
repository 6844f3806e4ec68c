// Stand-in for Infragistics' UltraWinSchedule: the enums of the month calendar controls
// (UltraMonthViewMulti, UltraCalendarCombo), absent from the UltraWinSchedule source. Values are those their callers name.
using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Identifies the events of the UltraMonthViewMulti (see MonthViewMultiEventManager).</summary>
	public enum MonthViewMultiEventIds
	{
		BeforeMonthViewMultiPerformAction,
		AfterMonthViewMultiPerformAction,
		BeforeMonthScroll,
		AfterMonthScroll,
		BeforeDisplayMonthPopup,
		AfterDisplayMonthPopup,
		BeforeMonthPopupClosed,
		AfterMonthPopupClosed,
		BeforeDayToolTip,
		AfterDayRangeChanged,
	}

	/// <summary>Groups of the UltraMonthViewMulti's events.</summary>
	public enum MonthViewMultiEventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents,
	}

	/// <summary>The actions the UltraMonthViewMulti performs (BeforeMonthViewMultiPerformAction); no caller names one.</summary>
	public enum MonthViewMultiAction
	{
	}

	/// <summary>The kinds of scroll buttons in a month header.</summary>
	public enum MonthViewMultiScrollButtonType
	{
		Month,
		Year,
	}
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>The actions of the UltraCalendarCombo's keyboard mappings; no caller names one.</summary>
	public enum CalendarComboAction
	{
	}

	/// <summary>The states of the UltraCalendarCombo that a keyboard mapping requires or disallows; no caller names one.</summary>
	[Flags]
	public enum CalendarComboState : long
	{
	}
}
