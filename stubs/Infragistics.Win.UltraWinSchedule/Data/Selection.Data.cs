// Stand-in for Infragistics' UltraWinSchedule: small members of Appointment, UltraCalendarInfo and
// UltraCalendarLook that UltraWinSchedule's views call (the reminder flag, the most days that may be selected, the
// look's scroll bar look and week appearance). Written from the callers.
using System;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Appointment
	{
		/// <summary>True when the appointment's reminder is on; with resolve, a reminder of the
		/// recurring root counts for its occurrences too.</summary>
		internal bool GetHasReminder( bool resolve )
		{
			if ( this.Reminder.Enabled )
				return true;
			Appointment root = this.RecurringAppointmentRoot;
			return resolve && root != null && root != this && root.Reminder.Enabled;
		}
	}

	public partial class UltraCalendarInfo
	{
		private int maxSelectedDays = 42;

		/// <summary>The most days that may be selected at once.</summary>
		public int MaxSelectedDays
		{
			get { return this.maxSelectedDays; }
			set { this.maxSelectedDays = Math.Max( 1, value ); }
		}
	}

	public partial class UltraCalendarLook
	{
		private ScrollBarLook scrollBarLook;

		/// <summary>The look of the scroll bars of the views that use this look.</summary>
		public ScrollBarLook ScrollBarLook
		{
			get
			{
				if ( this.scrollBarLook == null )
					this.scrollBarLook = new ScrollBarLook();
				return this.scrollBarLook;
			}
		}

		/// <summary>Merges the look's week header appearance for a week.</summary>
		internal void ResolveWeekAppearance( UltraScheduleControlRoleBase role, int weekNumber, int year, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.MergeAppearance( CalendarLookAppearanceIndex.WeekHeader, ref appData, ref requestedProps );
		}
	}
}
