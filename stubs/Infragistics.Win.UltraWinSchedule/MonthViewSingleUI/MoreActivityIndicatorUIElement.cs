// Stand-in (the schedule's missing MonthViewSingle.MoreActivityIndicatorUIElement): the "more activities"
// image the month view puts in a full day; written from MonthViewSingle/WeekUIElement.cs.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The indicator drawn in a day that holds more activities than fit; a click raises the
	/// control's MoreActivityIndicatorClicked.
	/// </summary>
	public partial class MoreActivityIndicatorUIElement : UIElement
	{
		public MoreActivityIndicatorUIElement( UIElement parent, DateTime date ) : base( parent )
		{
			this.date = date;
			this.PrimaryContext = date;
		}

		private DateTime date;

		/// <summary>The date of the day the indicator belongs to.</summary>
		public DateTime Date { get { return this.date; } }

		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			Image image = control != null ? control.MoreItemsDownImage : null;
			if ( image != null )
				drawParams.Graphics.DrawImage( image, this.RectInsideBorders );
		}

		protected override void OnClick()
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( control != null )
				control.OnMoreActivityIndicatorClicked( new MoreActivityIndicatorClickedEventArgs( control, this.date ) );
		}
	}
}
