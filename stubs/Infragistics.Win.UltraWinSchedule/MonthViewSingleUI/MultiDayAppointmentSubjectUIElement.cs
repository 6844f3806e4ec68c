// Stand-in (the schedule's missing MonthViewSingle.MultiDayAppointmentSubjectUIElement): the subject text
// of a multi-day appointment bar in the month view; written from MonthViewSingle/MultiDayAppointmentUIElement.cs.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Draws the subject of the appointment of the bar it sits in (over the bar's own background).
	/// </summary>
	public partial class MultiDayAppointmentSubjectUIElement : UIElement
	{
		public MultiDayAppointmentSubjectUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>The appointment of the bar.</summary>
		internal Appointment Appointment
		{
			get
			{
				AppointmentUIElement bar = this.GetAncestor( typeof( AppointmentUIElement ) ) as AppointmentUIElement;
				return bar != null ? bar.Appointment : null;
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// the bar draws the background
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Appointment appointment = this.Appointment;
			if ( appointment != null )
				drawParams.DrawString( appointment.Subject, this.RectInsideBorders );
		}
	}
}
