// Stand-in (the schedule's missing MonthViewSingle.MultiDayAppointmentTimeUIElement): the start or end
// time of a multi-day appointment bar in the month view; written from MonthViewSingle/MultiDayAppointmentUIElement.cs.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Shows the bar's start time at its left end, or its end time at its right end, formatted in the
	/// control's time display style. It sizes itself when built, as the bar reads its rect straight away.
	/// </summary>
	public partial class MultiDayAppointmentTimeUIElement : UIElement
	{
		private bool isStartTime;
		private string text = string.Empty;

		public MultiDayAppointmentTimeUIElement( UIElement parent, bool isStartTime ) : base( parent )
		{
			this.isStartTime = isStartTime;

			MultiDayAppointmentUIElement bar = parent as MultiDayAppointmentUIElement;
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( bar == null || control == null || bar.Appointment == null )
				return;

			Appointment appointment = bar.Appointment;
			DateTime time = isStartTime ? appointment.StartDateTime : appointment.EndDateTime;
			Rectangle inside = bar.RectInsideBorders;
			int width;

			switch ( control.TimeDisplayStyle )
			{
				case TimeDisplayStyleEnum.Time12Hour:
					this.text = control.GetTimeWithAMPMDesignator( time, true );
					break;
				case TimeDisplayStyleEnum.Time24Hour:
					this.text = time.ToString( "HH:mm" );
					break;
				case TimeDisplayStyleEnum.UseSystemSetting:
					this.text = UltraScheduleControlBase.GetFormattedAppointmentTime( appointment, !isStartTime );
					break;
			}

			if ( control.TimeDisplayStyle == TimeDisplayStyleEnum.Clock )
				width = control.GetClockImageSizeConst();
			else
				width = TextRenderer.MeasureText( this.text, control.Font ).Width + 2;

			width = Math.Min( width, inside.Width / 2 );
			int left = isStartTime ? inside.Left : inside.Right - width;
			this.Rect = new Rectangle( left, inside.Top, width, inside.Height );
		}

		/// <summary>True when the element shows the start time, false for the end time.</summary>
		public bool IsStartTime { get { return this.isStartTime; } }

		/// <summary>The time text shown (empty in the clock style).</summary>
		internal string Text { get { return this.text; } }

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
			drawParams.DrawString( this.text, this.RectInsideBorders );
		}
	}
}
