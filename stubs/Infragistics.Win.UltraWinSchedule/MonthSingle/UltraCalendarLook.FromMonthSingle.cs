// Stand-in for Infragistics' UltraWinSchedule: the forms of UltraCalendarLook's activity appearance
// resolution that UltraMonthViewSingleBase (.2.cs, .3.cs) calls: the look's appearances first, then the
// defaults the control built, and the second gradient colours of the Outlook 2007 colour scheme.
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraCalendarLook
	{
		/// <summary>Merges the look's appearances of the appointment, then the control's defaults.</summary>
		internal void ResolveAppointmentAppearance( UltraScheduleControlRoleBase role, Appointment appointment, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected, ref AppearanceData defaults )
		{
			this.ResolveAppointmentAppearance( role, appointment, ref appData, ref requestedProps, isSelected );
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}

		/// <summary>Merges the look's appearances of the note, then the control's defaults.</summary>
		internal void ResolveNoteAppearance( UltraScheduleControlRoleBase role, Note note, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected, ref AppearanceData defaults )
		{
			this.ResolveNoteAppearance( role, note, ref appData, ref requestedProps, isSelected );
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}

		/// <summary>Merges the look's appearances of the holiday, then the control's defaults.</summary>
		internal void ResolveHolidayAppearance( UltraScheduleControlRoleBase role, Holiday holiday, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected, ref AppearanceData defaults )
		{
			this.ResolveHolidayAppearance( role, holiday, ref appData, ref requestedProps, isSelected );
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}
	}

	public partial class Outlook2007ColorScheme
	{
		/// <summary>The second colour of an appointment's vertical gradient: a deeper shade than AppointmentBackColor.</summary>
		public Color AppointmentBackColor2 { get { return this.Blend( Color.White, 0.5 ); } }

		/// <summary>The second colour of a holiday's vertical gradient: a deeper shade than HolidayBackColor.</summary>
		public Color HolidayBackColor2 { get { return this.Blend( Color.White, 0.55 ); } }
	}
}
