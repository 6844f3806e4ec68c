// Stand-in for Infragistics' UltraWinSchedule: the declarations of the shared base of the schedule
// controls (the base control, its editor owner, the styling role ids, the shared enums and events)
// that UltraWinSchedule names but does not hold. Written from UltraWinSchedule's callers; the members are in the other files
// of this folder.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the base control of the schedule views (day, week, month views, calendar combo).</summary>
	public abstract partial class UltraScheduleControlBase : UltraControlBase { }

	/// <summary>Stand-in: the editor owner through which a schedule control's activities are edited in place.</summary>
	internal partial class UltraScheduleControlBaseEmbeddableEditorOwner : EmbeddableEditorOwnerBase { }

	/// <summary>Stand-in: what a schedule control offers to the in-place editing of its activities.</summary>
	public partial interface IEmbeddableEditorOwner { }

	/// <summary>Stand-in: when the in-place editors show their buttons.</summary>
	public enum ShowEditorButtons { Never = 0, EditModeOnly = 1, Always = 2 }

	/// <summary>Stand-in: for which activities tool tips are shown.</summary>
	[Flags]
	public enum TipStyleActivity { None = 0, Appointments = 0x1, Notes = 0x2, All = Appointments | Notes }

	/// <summary>Stand-in: the styling roles that every schedule control shares. The value is the role's
	/// index into the control's role names, so MemberCount is where the controls' own roles start.</summary>
	public enum ScheduleControlBaseApplicationStylingRole
	{
		ScheduleDayBase = 0,
		ScheduleDay,
		ScheduleTrailingDay,
		ScheduleCurrentDay,
		ScheduleTrailingCurrentDay,
		ScheduleWeek,
		ScheduleMonth,
		ScheduleDayHeader,
		ScheduleCurrentDayHeader,
		ScheduleDayOfWeekHeader,
		ScheduleWeekHeader,
		ScheduleMonthHeader,
		ScheduleOwner,
		ScheduleOwnerHeader,
		ScheduleActivity,
		ScheduleAppointment,
		ScheduleAllDayEvent,
		ScheduleHoliday,
		ScheduleNote,
		ScheduleMoreActivityIndicatorBase,
		ScheduleMoreActivityIndicatorUp,
		ScheduleMoreActivityIndicatorDown,
		ScheduleClickToAddAppointment,
		ScheduleClickToAddAllDayEvent,
		MemberCount,

		// Names the views use for the same roles.
		Day = ScheduleDay,
		Today = ScheduleCurrentDay,
		MonthViewDay = ScheduleDay,
		MonthViewToday = ScheduleCurrentDay,
		Appointment = ScheduleAppointment,
		ScheduleEvent = ScheduleAppointment,
		AllDayAppointment = ScheduleAllDayEvent,
		AllDayHoliday = ScheduleHoliday,
		MoreItemIndicatorUp = ScheduleMoreActivityIndicatorUp,
		MoreItemIndicatorDown = ScheduleMoreActivityIndicatorDown,
	}

	/// <summary>Stand-in: the day view's own styling roles (after the shared ones).</summary>
	public enum DayViewApplicationStylingRole
	{
		DayViewTimeSlotBase = ScheduleControlBaseApplicationStylingRole.MemberCount,
		DayViewTimeSlotWorkingHour,
		DayViewTimeSlotNonWorkingHour,
		DayViewTimeSlotDescriptor,
		DayViewAllDayEventArea,
		DayViewControlArea,
	}

	/// <summary>Stand-in: the week view's own styling roles (after the shared ones).</summary>
	public enum WeekViewApplicationStylingRole
	{
		WeekViewControlArea = ScheduleControlBaseApplicationStylingRole.MemberCount,
	}

	/// <summary>Stand-in: the single-month view's own styling roles (after the shared ones).</summary>
	public enum MonthViewSingleApplicationStylingRole
	{
		MonthViewSingleControlArea = ScheduleControlBaseApplicationStylingRole.MemberCount,
	}

	/// <summary>Stand-in: the styling roles of the multi-month base (month view multi, calendar combo), after the shared ones.</summary>
	public enum MonthViewMultiBaseApplicationStylingRole
	{
		MonthViewMultiMonthPopup = ScheduleControlBaseApplicationStylingRole.MemberCount,
		MonthViewMultiMonthPopupItem,
		MonthViewMultiScrollButton,
		MonthViewMultiMonthScrollButton,
		MonthViewMultiYearScrollButton,
		MemberCount,
	}

	/// <summary>Stand-in: the multi-month view's own styling roles (after the shared and multi-month base ones).</summary>
	public enum MonthViewMultiApplicationStylingRole
	{
		MonthViewMultiControlArea = MonthViewMultiBaseApplicationStylingRole.MemberCount,
	}

	/// <summary>Stand-in: the calendar combo's own styling roles (after the shared and multi-month base ones).</summary>
	public enum CalendarComboApplicationStylingRole
	{
		CalendarComboDateButton = MonthViewMultiBaseApplicationStylingRole.MemberCount,
		CalendarComboDateButtonArea,
		CalendarComboDropDown,
		CalendarComboControlArea,
	}
}
