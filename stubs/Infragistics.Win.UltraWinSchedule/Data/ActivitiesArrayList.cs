// Stand-in for Infragistics' UltraWinSchedule: ActivitiesArrayList, the appointments, holidays and notes
// of a range of days (a week of the month view) in display order, written from UltraWinSchedule's callers
// (MonthViewSingle/WeekUIElement.cs, UltraMonthViewSingleBase.DefaultsAndAccessibleObjects.cs). Plain work: it holds the
// activities, sorts them (earlier first, longer first), answers which fall on a date and how many of
// the range's days they span, and knows when the data it was built from has changed.
using System;
using System.Collections;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class ActivitiesArrayList : IComparer
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private DateTime endDate;
		private DayUIElement[] dayUIElements;
		private Owner owner;
		private int appointmentsVersion = -1;
		private int notesVersion = -1;
		private int holidaysVersion = -1;
		private TimeSpan logicalDayDuration;
		private TimeSpan logicalDayOffset;

		internal ActivitiesArrayList( int capacity, UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate ) : base( capacity )
		{
			this.calendarInfo = calendarInfo;
			this.startDate = startDate.Date;
			this.endDate = endDate.Date;
		}

		internal DayUIElement[] DayUIElements
		{
			get { return this.dayUIElements; }
			set { this.dayUIElements = value; }
		}

		internal Owner Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		internal void SetActivityVersionNumbers( int appointmentsVersion, int notesVersion, int holidaysVersion )
		{
			this.appointmentsVersion = appointmentsVersion;
			this.notesVersion = notesVersion;
			this.holidaysVersion = holidaysVersion;
		}

		internal void SetLogicalDayInfo( TimeSpan logicalDayDuration, TimeSpan logicalDayOffset )
		{
			this.logicalDayDuration = logicalDayDuration;
			this.logicalDayOffset = logicalDayOffset;
		}

		/// <summary>True when the list was built for the same calendar, days and owner and nothing changed since.</summary>
		internal bool CanReuse( UltraCalendarInfo calendarInfo, DayUIElement[] dayElements, Owner owner )
		{
			if ( calendarInfo != this.calendarInfo || owner != this.owner || dayElements == null || this.dayUIElements == null
				|| dayElements.Length != this.dayUIElements.Length )
				return false;
			for ( int i = 0; i < dayElements.Length; i++ )
			{
				if ( dayElements[ i ] != this.dayUIElements[ i ] || dayElements[ i ].Date != this.dayUIElements[ i ].Date )
					return false;
			}
			return this.appointmentsVersion == calendarInfo.Appointments.Version && this.notesVersion == calendarInfo.Notes.Version
				&& this.holidaysVersion == calendarInfo.Holidays.Version
				&& this.logicalDayDuration == calendarInfo.LogicalDayDuration && this.logicalDayOffset == calendarInfo.LogicalDayOffset;
		}

		internal void AddAppointments( AppointmentsSubsetCollection appointments )
		{
			foreach ( Appointment appointment in appointments )
				this.Add( appointment );
		}

		internal void AddHolidays( HolidaysSubsetCollection holidays )
		{
			foreach ( Holiday holiday in holidays )
				this.Add( holiday );
		}

		internal void AddNotes( NotesSubsetCollection notes )
		{
			foreach ( Note note in notes )
				this.Add( note );
		}

		/// <summary>The first and the last date the activity is shown on.</summary>
		private void GetDates( object activity, out DateTime first, out DateTime last )
		{
			Appointment appointment = activity as Appointment;
			Holiday holiday = activity as Holiday;
			Note note = activity as Note;
			if ( appointment != null )
			{
				first = appointment.StartDateTime.Date;
				last = appointment.IsMultiDay ? appointment.EndDateTime.AddTicks( -1 ).Date : first;
			}
			else if ( holiday != null )
			{
				first = holiday.StartDate;
				last = holiday.EndDate;
			}
			else
			{
				first = last = note != null ? note.Date : DateTime.MinValue;
			}
		}

		internal bool IsMultiDay( object activity )
		{
			DateTime first, last;
			this.GetDates( activity, out first, out last );
			return last > first;
		}

		internal bool IsStartDate( object activity, DateTime date )
		{
			DateTime first, last;
			this.GetDates( activity, out first, out last );
			return first == date.Date;
		}

		internal bool IsEndDate( object activity, DateTime date )
		{
			DateTime first, last;
			this.GetDates( activity, out first, out last );
			return last == date.Date;
		}

		/// <summary>How many days of the range, from the date on, the activity covers.</summary>
		internal int GetNumberOfVisibleDaysActivitySpans( object activity, DateTime date )
		{
			DateTime first, last;
			this.GetDates( activity, out first, out last );
			DateTime from = date.Date > first ? date.Date : first;
			DateTime to = last < this.endDate ? last : this.endDate;
			return to < from ? 0 : (int)( to - from ).TotalDays + 1;
		}

		/// <summary>The activities shown on the date, in the list's order. A multi-day activity that
		/// started before the date is left out unless the date begins a row (firstDayOfRow) or
		/// includeContinuing is set.</summary>
		internal ArrayList GetActivitiesForDate( DateTime date, bool firstDayOfRow, bool includeContinuing )
		{
			ArrayList result = new ArrayList();
			date = date.Date;
			foreach ( object activity in this )
			{
				DateTime first, last;
				this.GetDates( activity, out first, out last );
				if ( date < first || date > last )
					continue;
				if ( first < date && !firstDayOfRow && !includeContinuing && date != this.startDate )
					continue;
				result.Add( activity );
			}
			return result;
		}

		/// <summary>The height the control gives the activity.</summary>
		internal int GetActivityHeight( UltraMonthViewSingle control, object activity )
		{
			if ( activity is Appointment )
				return control.GetAppointmentRectHeight( (Appointment)activity );
			if ( activity is Holiday )
				return control.GetHolidayRectHeight( (Holiday)activity );
			return control.GetNoteRectHeight( (Note)activity );
		}

		/// <summary>Earlier first; on the same first date, holidays, then longer activities, then earlier times.</summary>
		int IComparer.Compare( object x, object y )
		{
			DateTime firstX, lastX, firstY, lastY;
			this.GetDates( x, out firstX, out lastX );
			this.GetDates( y, out firstY, out lastY );
			int result = firstX.CompareTo( firstY );
			if ( result != 0 )
				return result;
			result = ( y is Holiday ).CompareTo( x is Holiday );
			if ( result != 0 )
				return result;
			result = lastY.CompareTo( lastX );
			if ( result != 0 )
				return result;
			Appointment a = x as Appointment;
			Appointment b = y as Appointment;
			if ( a != null && b != null )
				return a.StartDateTime.CompareTo( b.StartDateTime );
			return 0;
		}
	}
}
