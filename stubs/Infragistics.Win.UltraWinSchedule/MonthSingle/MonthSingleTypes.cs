// Stand-in for Infragistics' UltraWinSchedule: the month view and week view controls and the enums and
// helper types of UltraMonthViewSingleBase that UltraWinSchedule's files name but no file declares. Written from
// those callers only (UltraMonthViewSingleBase*.cs, MonthViewSingle/*.cs, AppointmentTimeTextUIElement.cs).
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: which kinds of activity the days of a month/week view show.</summary>
	[Flags]
	public enum ActivityDisplayStyleEnum
	{
		None = 0,
		Appointments = 0x1,
		Notes = 0x2,
		Holidays = 0x4,
		All = Appointments | Notes | Holidays,
	}

	/// <summary>Stand-in: which days of the week a week row shows.</summary>
	public enum WeekDisplayMode
	{
		FullWeek = 0,
	}

	/// <summary>Stand-in: whether the owners share one area or each gets its own.</summary>
	public enum OwnerDisplayStyle
	{
		Merged = 0,
		Separate = 1,
	}

	/// <summary>Stand-in: how the user moves between owners shown separately.</summary>
	public enum OwnerNavigationStyle
	{
		DropDown = 0,
		Scrollbar = 1,
		DropDownAndScrollbar = 2,
		ScrollButtons = 3,
	}

	/// <summary>Stand-in: how much of the date a day header shows.</summary>
	public enum DayDisplayStyleEnum
	{
		Automatic = 0,
		Auto = Automatic,
		Full = 1,
		Medium = 2,
		Short = 3,
	}

	/// <summary>Stand-in: how the start and end times of an appointment are shown.</summary>
	public enum TimeDisplayStyleEnum
	{
		UseSystemSetting = 0,
		Time12Hour = 1,
		Time24Hour = 2,
		Clock = 3,
		None = 4,
	}

	/// <summary>Stand-in: a day UI element that hands out the activity elements it shows to accessibility.</summary>
	public partial interface IAccessibleDayUIElement
	{
		AccessibleObject AccessibilityInstance { get; }
		DateTime Date { get; }
		AccessibleObject NavigateActivities( UIElement activityUIElement, AccessibleNavigation navdir );
		UIElement DayUIElement { get; }
		Day Day { get; }
		System.Collections.ArrayList GetAccessibleActivityUIElements();
		UIElement MultiDayActivityContainingUIElement { get; }
		UIElement DayGroupingUIElement { get; }
	}

	/// <summary>Stand-in: the single-month view control (members in UltraMonthViewSingle.cs).</summary>
	public partial class UltraMonthViewSingle : UltraMonthViewSingleBase
	{
	}

	// The week view control UltraWeekView is declared in UltraWeekView.cs, in this namespace (as
	// UltraWeekViewRole.cs, UltraWinScheduleAssemblyStyleInfo.cs and UltraMonthViewSingleBase.AccessibilityAndToolTips.cs name it),
	// not in the WeekView namespace.
}

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>Stand-in: the actions of the week view's key mappings.</summary>
	public enum UltraWeekViewAction
	{
	}

	// WeekAreaUIElement and DayUIElement of the week view are in UltraWeekView.cs.
}
