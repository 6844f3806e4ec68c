// Stand-in (the schedule's missing MonthViewSingle.DayOfWeekHeaderAreaUIElement): the row of day-of-week
// headers above the month view's weeks; written from its callers in the UltraWinSchedule source (OwnerUIElement, WeekUIElement).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// One DayOfWeekHeaderUIElement per visible day column, in the order the weeks show the days
	/// (a compressed weekend shares one column, headed by its first day).
	/// </summary>
	public partial class DayOfWeekHeaderAreaUIElement : UIElement
	{
		public DayOfWeekHeaderAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The first and last of the header positions that the week display mode shows. Every mode
		/// there is (the full week) shows all visibleDayColumns positions.
		/// </summary>
		internal static void GetVisibleHeaderInfo( WeekDisplayMode weekDisplayMode, ref int visibleDayColumns, out int firstVisibleDayPosition, out int lastVisibleDayPosition )
		{
			firstVisibleDayPosition = 0;
			lastVisibleDayPosition = visibleDayColumns - 1;
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			UltraMonthViewSingle control = this.Control as UltraMonthViewSingle;
			if ( control == null )
				return;

			int visibleDayColumns = control.GetNumberOfVisibleHeaders();
			if ( visibleDayColumns < 1 )
				return;

			int visibleCount = visibleDayColumns;
			int firstPosition, lastPosition;
			GetVisibleHeaderInfo( control.WeekDisplayMode, ref visibleDayColumns, out firstPosition, out lastPosition );

			bool isCompressed = control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed;
			Rectangle rect = this.RectInsideBorders;
			int width = rect.Width;
			int dayWidth = width / visibleDayColumns;
			int left = rect.Left;
			DateTime date = control.GetFirstVisibleDayAsDateTime();

			for ( int i = 0; i < visibleCount; i++ )
			{
				DayOfWeek dayOfWeek = control.CalendarInfo.DaysOfWeek[ date.DayOfWeek ];

				// a compressed weekend puts Saturday and Sunday in one column
				bool weekendPair = isCompressed && control.IsWeekendDay( date );
				date = control.GetNextVisibleDay( date );
				if ( weekendPair && control.IsWeekendDay( date ) )
					date = control.GetNextVisibleDay( date );

				if ( i < firstPosition || i > lastPosition )
					continue;

				int columnWidth = i == lastPosition ? width : dayWidth;

				DayOfWeekHeaderUIElement header = UIElement.ExtractExistingElement( oldElements, typeof( DayOfWeekHeaderUIElement ), true, dayOfWeek ) as DayOfWeekHeaderUIElement;
				if ( header == null )
					header = new DayOfWeekHeaderUIElement( this, dayOfWeek );

				header.Rect = new Rectangle( left, rect.Top, columnWidth, rect.Height );
				this.ChildElements.Add( header );

				left += columnWidth;
				width -= columnWidth;
			}
		}
	}
}
