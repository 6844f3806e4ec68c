// Stand-in for Infragistics' UltraWinSchedule: the declarations of the data-side types of the schedule
// assembly (activities, owners, notes, holidays, months/years, selection, data binding, events) that UltraWinSchedule
// names but does not hold. Written from UltraWinSchedule's callers; the members are in the other files of this folder.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: an appointment of the calendar.</summary>
	public partial class Appointment : KeyedSubObjectBase { }

	/// <summary>Stand-in: the appointments of a calendar.</summary>
	public partial class AppointmentsCollection : KeyedSubObjectsCollectionBase { }

	/// <summary>Stand-in: how an appointment repeats.</summary>
	public partial class AppointmentRecurrence : SubObjectBase { }

	/// <summary>Stand-in: an owner (a person/resource) of activities.</summary>
	public partial class Owner : KeyedSubObjectBase { }

	/// <summary>Stand-in: the owners of a calendar.</summary>
	public partial class OwnersCollection : KeyedSubObjectsCollectionBase { }

	/// <summary>Stand-in: a holiday of the calendar.</summary>
	public partial class Holiday : KeyedSubObjectBase { }

	/// <summary>Stand-in: the holidays of one range of dates.</summary>
	public partial class HolidaysSubsetCollection : SubObjectsCollectionBase { }

	/// <summary>Stand-in: a note of the calendar.</summary>
	public partial class Note : KeyedSubObjectBase { }

	/// <summary>Stand-in: the notes of a calendar.</summary>
	public partial class NotesCollection : KeyedSubObjectsCollectionBase { }

	/// <summary>Stand-in: the notes of one range of dates.</summary>
	public partial class NotesSubsetCollection : SubObjectsCollectionBase { }

	/// <summary>Stand-in: enumerates notes.</summary>
	public partial class NoteEnumerator : DisposableObjectEnumeratorBase { }

	/// <summary>Stand-in: an activity whose text can be edited in place.</summary>
	public partial interface IEditableActivity { }

	/// <summary>Stand-in: the activities of a range of dates, in display order.</summary>
	public partial class ActivitiesArrayList : ArrayList { }

	/// <summary>Stand-in: one month of a year of the calendar.</summary>
	public partial class Month { }

	/// <summary>Stand-in: one year of the calendar.</summary>
	public partial class Year { }

	/// <summary>Stand-in: the settings of one month of the year (January..December).</summary>
	public partial class MonthOfYear { }

	/// <summary>Stand-in: the days of the week.</summary>
	public enum DayOfWeekEnum { Sunday = 0, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

	/// <summary>Stand-in: how bound date values are serialized.</summary>
	public enum DateSerializationMode { SerializeDatesAsUniversalTime = 0, SerializeDatesAsLocalTime }

	/// <summary>Stand-in: the bindable properties of an appointment, in the order of the data binding's slots.</summary>
	public enum AppointmentsDataBindingPropertyId
	{
		StartDateTimeMember = 0, EndDateTimeMember, SubjectMember, DescriptionMember, AllDayEventMember,
		ReminderEnabledMember, ReminderIntervalMember, ReminderUnitsMember, OwnerKeyMember, DataKeyMember,
		RecurrenceMember, RecurrenceIdMember, OriginalStartDateTimeMember, AllPropertiesMember,
		DateTimeFormatString, DateTimeFormatInfo, AllPropertiesMemberSerializationMode, DateMembersSerializationMode,
	}

	/// <summary>Stand-in: the bindable properties of a note, in the order of the data binding's slots.</summary>
	public enum NotesDataBindingPropertyId
	{
		AllPropertiesMember = 0, DateMember, DescriptionMember, OwnerKeyMember, DataKeyMember,
		DateTimeFormatString, DateTimeFormatInfo, AllPropertiesMemberSerializationMode, DateMembersSerializationMode,
	}

	/// <summary>Stand-in: the base of the adapters through which the data bindings reach their items.</summary>
	internal abstract partial class DataBoundItemsBase { }

	/// <summary>Stand-in: an item that takes its values from a bound list object.</summary>
	internal partial interface IDataBoundItem { }

	/// <summary>Stand-in: the base of the notes/appointments data bindings.</summary>
	public abstract partial class DataBindingsBase : SubObjectBase { }


	

	/// <summary>Stand-in: the selected appointments.</summary>
	public partial class SelectedAppointmentsCollection : SubObjectsCollectionBase { }

	/// <summary>Stand-in: the selected notes.</summary>
	public partial class SelectedNotesCollection : SubObjectsCollectionBase { }

	/// <summary>Stand-in: the arguments of the calendar info's change notification.</summary>
	public partial class CalendarInfoChangedEventArgs : EventArgs { }

	public delegate void CalendarInfoChangedEventHandler(object sender, CalendarInfoChangedEventArgs e);

	/// <summary>Stand-in: the arguments of the calendar look's change notification.</summary>
	public partial class CalendarLookChangedEventArgs : EventArgs { }

	/// <summary>Stand-in: the arguments of UltraCalendarInfo.InitializeWeek.</summary>
	public partial class InitializeWeekEventArgs : EventArgs { }

	public delegate void InitializeWeekEventHandler(object sender, InitializeWeekEventArgs e);

	/// <summary>Stand-in: the length of a time slot, in minutes.</summary>
	public enum TimeSlotInterval
	{
		OneMinute = 1, TwoMinutes = 2, FiveMinutes = 5, SixMinutes = 6, TenMinutes = 10, FifteenMinutes = 15,
		TwentyMinutes = 20, ThirtyMinutes = 30, SixtyMinutes = 60,
	}

	/// <summary>Stand-in: a colour scheme of the Office 2007 view style.</summary>
	public partial class Outlook2007ColorScheme { }

	/// <summary>Stand-in: the colour schemes of the Office 2007 view style.</summary>
	public partial class Outlook2007ColorSchemeCollection : IEnumerable { }

	/// <summary>Stand-in: the design-time drop-down editor of a time of day.</summary>
	public partial class TimeUIEditorDropdown : UITypeEditor { }

	/// <summary>Stand-in: converts a time of day to and from its text.</summary>
	public partial class TimeTypeConverter : TypeConverter { }
}

namespace Infragistics.Win.UltraWinDataBinding
{
	/// <summary>Stand-in: the helpers of the schedule's data bindings.</summary>
	internal static partial class DataBindingUtils { }
}
