// Stand-in (the schedule's missing MonthViewSingle.Office2007MoreActivityIndicatorUIElement): the month
// view's Office 2007 "more activities" arrow; written from MonthViewSingle/WeekUIElement.cs.
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The Office 2007 style more-activities indicator of the month view: a down arrow in the day's corner
	/// (its click goes through the control's OnOffice2007MoreItemsIndicatorClick).
	/// </summary>
	public partial class Office2007MoreActivityIndicatorUIElement : Infragistics.Win.UltraWinSchedule.DayView.Office2007MoreItemsIndicatorUIElement
	{
		public Office2007MoreActivityIndicatorUIElement( UIElement parent, DateTime date ) : base( parent, false, date )
		{
		}
	}
}
