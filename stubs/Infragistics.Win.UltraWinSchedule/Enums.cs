// Stand-in for Infragistics' UltraWinSchedule: the enums of the schedule assembly that the built part
// of the UltraWinSchedule source (UltraCalendarLook.cs) and the program (TalraBex.ControlLib CalendarAndDate) use, whose declarations are
// absent from the UltraWinSchedule source. Only the members that those callers and UltraWinSchedule's own files name.
namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the drawing style of a calendar look.</summary>
	public enum ViewStyle { Standard = 0, Office2003, Office2007, VisualStudio2005 }

	/// <summary>Stand-in: how days (weeks, months) may be selected.</summary>
	public enum SelectType { None = 0, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }

	/// <summary>Stand-in: the display elements whose appearance UltraCalendarLook holds.</summary>
	public enum CalendarLookAppearanceIndex
	{
		ActiveDay = 0, AllDayEvent, AlternateMonth, AlternateMonthDay, AlternateMonthHeader, Appointment,
		Day, DayHeader, AlternateMonthDayHeader, DayHeaderHotTracking, WeekHeaderHotTracking, DayOfWeekHeader,
		DayWithActivity, Holiday, Month, MonthHeader, Note, SelectedAppointment, SelectedDay,
		WeekHeader, Today, OwnerHeader,
	}

	/// <summary>Stand-in: the ids that UltraCalendarLook reports its property changes with.</summary>
	public enum PropertyIds
	{
		Appearances = 0, Appearance, ViewStyle,
		ActiveDay, ActiveOwner, Appointment, AppointmentEditor, AppointmentEditorControl, EditAppearance, Enabled,
		EndDateTime, IsWorkDay, Locked, LongDescription, MaximumOwnersInView, Note, NoteEditor, NoteEditorControl,
		Owner, OwnerDisplayStyle, OwnerHeaderAppearance, OwnerNavigationStyle, Reminder, ShortDescription,
		ShowClickToAddIndicator, ShowOwnerHeader, SnoozeInterval, SnoozeIntervalUnits, SnoozeTime, Snoozed,
		StartDate, StartDateTime, Text, Visible, VisibleDays, WorkDayEndTime, WorkDayStartTime,
		AllDayEventMember, AllPropertiesMember, DataKeyMember, DateMember, DateMembersSerializationMode,
		DateTimeFormatInfo, DateTimeFormatString, DescriptionMember, EndDateTimeMember, OriginalStartDateTimeMember,
		OwnerKeyMember, RecurrenceIdMember, RecurrenceMember, ReminderEnabledMember, ReminderIntervalMember,
		ReminderUnitsMember, StartDateTimeMember, SubjectMember,
	}
}
