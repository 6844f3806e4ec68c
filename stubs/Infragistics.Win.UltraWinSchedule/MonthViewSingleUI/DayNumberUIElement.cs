// Stand-in (the schedule's missing MonthViewSingle.DayNumberUIElement): the caption (day number, or date)
// at the top of a day of the month view; written from MonthViewSingle/DayUIElement.cs.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The day's caption strip: spans the top of the day, as high as the control's day header height.
	/// </summary>
	public partial class DayNumberUIElement : UIElement
	{
		private string text = string.Empty;

		public DayNumberUIElement( DayUIElement parent ) : base( parent )
		{
		}

		/// <summary>The day element the caption belongs to.</summary>
		internal DayUIElement DayUIElement
		{
			get { return (DayUIElement)this.Parent; }
		}

		/// <summary>The caption shown.</summary>
		internal string Text
		{
			get { return this.text; }
		}

		/// <summary>Sets the caption and places the strip at the top of the day.</summary>
		internal void InitText( string text )
		{
			this.text = text ?? string.Empty;

			DayUIElement day = this.DayUIElement;
			UltraMonthViewSingle control = this.Control as UltraMonthViewSingle;
			Rectangle rect = day.RectInsideBorders;
			if ( control != null )
				rect.Height = Math.Min( rect.Height, control.GetDayHeaderHeight( day.Date ) );
			this.Rect = rect;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( control != null )
				control.ResolveDayHeaderAppearance( this.DayUIElement.Date, ref appearance, ref requestedProps, this.GetContext( typeof( Owner ), true ) as Owner, false );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawString( this.text, this.RectInsideBorders );
		}
	}
}
