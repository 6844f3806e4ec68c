// Stand-in (the schedule's missing MonthViewSingle.DayOfWeekHeaderUIElement): one day-of-week header of
// the month view; written from its callers in the UltraWinSchedule source (UltraMonthViewSingleBase.EventsAndMeasuring.cs).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Shows a day of the week's long description, or its short one when the long one does not fit.
	/// </summary>
	public partial class DayOfWeekHeaderUIElement : UIElement
	{
		public DayOfWeekHeaderUIElement( UIElement parent, DayOfWeek dayOfWeek ) : base( parent )
		{
			this.PrimaryContext = dayOfWeek;
		}

		/// <summary>The day of the week shown.</summary>
		public DayOfWeek DayOfWeek
		{
			get { return this.PrimaryContext as DayOfWeek; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( control != null && this.DayOfWeek != null )
			{
				DayOfWeek day = this.DayOfWeek;
				control.ResolveDayOfWeekHeaderAppearance( ref day, ref appearance, ref requestedProps, this.GetContext( typeof( Owner ), true ) as Owner );
			}
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			DayOfWeek dayOfWeek = this.DayOfWeek;
			if ( dayOfWeek == null )
				return;

			Rectangle rect = this.RectInsideBorders;
			string text = dayOfWeek.LongDescriptionResolved;
			if ( TextRenderer.MeasureText( text, drawParams.Font ).Width > rect.Width )
				text = dayOfWeek.ShortDescriptionResolved;

			drawParams.DrawString( text, rect );
		}
	}
}
