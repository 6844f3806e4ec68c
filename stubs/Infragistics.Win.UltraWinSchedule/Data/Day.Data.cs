// Stand-in for Infragistics' UltraWinSchedule: the members of Day that UltraWinSchedule's views call (its
// activities, its enabled/active state, its day of the week and its selectable-item face). Written
// from UltraWinSchedule's callers: the activity lists are looked up in the calendar info's collections.
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Day : ISelectableItem
	{
		private bool enabled = true;
		private DaySelectableItemProxy daySelectableItemProxy;

		internal UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		/// <summary>The appointments of the logical day of this date.</summary>
		public AppointmentsSubsetCollection Appointments
		{
			get
			{
				DateTime start, end;
				this.calendarInfo.GetLogicalDayExtent( this.date, out start, out end );
				return this.calendarInfo.GetAppointmentsInRange( start, end );
			}
		}

		public HolidaysSubsetCollection Holidays
		{
			get { return this.calendarInfo.GetHolidaysInRange( this.date, UltraCalendarInfo.ForceLatestTimeOfDay( this.date ) ); }
		}

		public NotesSubsetCollection Notes
		{
			get { return this.calendarInfo.GetNotesInRange( this.date, UltraCalendarInfo.ForceLatestTimeOfDay( this.date ) ); }
		}

		/// <summary>The calendar's settings for this day of the week.</summary>
		public DayOfWeek DayOfWeek
		{
			get { return this.calendarInfo.DaysOfWeek[ this.date.DayOfWeek ]; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if ( this.enabled == value )
					return;
				this.enabled = value;
				this.calendarInfo.OnChanged();
			}
		}

		/// <summary>True while this is the calendar's active day; setting it makes it the active day.</summary>
		public bool Activated
		{
			get { return this.calendarInfo.ActiveDay == this; }
			set
			{
				if ( value )
					this.calendarInfo.ActiveDay = this;
			}
		}

		/// <summary>The item that stands for this day in the alternate selected date ranges.</summary>
		public ISelectableItem AlternateSelectableItem
		{
			get
			{
				if ( this.daySelectableItemProxy == null )
					this.daySelectableItemProxy = new DaySelectableItemProxy( this );
				return this.daySelectableItemProxy;
			}
		}

		bool ISelectableItem.IsSelected { get { return this.Selected; } }
		bool ISelectableItem.IsSelectable { get { return this.calendarInfo.IsDateEnabled( this.date ); } }
		bool ISelectableItem.IsDraggable { get { return false; } }
		bool ISelectableItem.IsTabStop { get { return false; } }
	}
}
