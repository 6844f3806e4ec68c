// Stand-in (the schedule's missing WeekNumberUIElement): the cell that shows a week's number beside the
// week, in the month view (PreWeekAreaUIElement) and the multi-month view (MonthViewMulti.WeekUIElement).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Shows the week number; its context is the week (found by GetDescendant(typeof(WeekNumberUIElement), week)).
	/// </summary>
	public partial class WeekNumberUIElement : UIElement
	{
		/// <summary>A week number cell inside a week element (whose week is the context).</summary>
		public WeekNumberUIElement( UIElement parent, int weekNumber ) : base( parent )
		{
			this.Reset( weekNumber );
		}

		/// <summary>The week number cell of the row at the index, for the week holding the date.</summary>
		public WeekNumberUIElement( UIElement parent, int weekNumber, DateTime date, int index ) : base( parent )
		{
			this.date = date;
			this.index = index;
			this.Reset( weekNumber );

			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( control != null )
				this.PrimaryContext = control.CalendarInfo.GetWeek( date );
		}

		private int weekNumber;
		private DateTime date = DateTime.MinValue;
		private int index = -1;

		/// <summary>Sets the week number shown (when the element is reused).</summary>
		public void Reset( int weekNumber )
		{
			this.weekNumber = weekNumber;

			// a cell inside a week element takes that element's week as its context
			if ( this.index < 0 && this.Parent != null )
				this.PrimaryContext = this.Parent.GetContext( typeof( Week ), true );
		}

		/// <summary>The week number shown.</summary>
		public int WeekNumber { get { return this.weekNumber; } }

		/// <summary>The first date of the row (DateTime.MinValue when not given).</summary>
		public DateTime Date { get { return this.date; } }

		/// <summary>The row index (-1 when not given).</summary>
		public int Index { get { return this.index; } }

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingle monthView = this.Control as UltraMonthViewSingle;
			if ( monthView != null )
				monthView.ResolveWeekHeaderAppearance( this.weekNumber, ref appearance, ref requestedProps, null, false );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawString( this.weekNumber.ToString(), this.RectInsideBorders );
		}
	}
}
