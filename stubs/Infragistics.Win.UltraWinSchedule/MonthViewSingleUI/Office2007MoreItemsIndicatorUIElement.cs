// Stand-in (the schedule's missing DayView.Office2007MoreItemsIndicatorUIElement): the Office 2007 arrow
// shown when a day holds more items than are in view; written from its callers in the UltraWinSchedule source (day view, month view).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// An up or down arrow in a day's corner; a click hands it to the control.
	/// </summary>
	public partial class Office2007MoreItemsIndicatorUIElement : UIElement
	{
		/// <summary>The size of the indicator.</summary>
		internal static readonly Size elementSize = new Size( 15, 10 );

		/// <summary>The gap kept between the indicator and the day's edges.</summary>
		internal static readonly Size defaultPadding = new Size( 2, 2 );

		public Office2007MoreItemsIndicatorUIElement( UIElement parent, bool up, DateTime date ) : base( parent )
		{
			this.Initialize( up, date );
		}

		private bool up;
		private DateTime date;

		/// <summary>Sets the direction and the date (the primary context) when the element is reused.</summary>
		internal void Initialize( bool up, DateTime date )
		{
			this.up = up;
			this.date = date;
			this.PrimaryContext = date;
		}

		/// <summary>The date of the day the indicator belongs to.</summary>
		public DateTime Date { get { return this.date; } }

		/// <summary>True when the indicator points up (items above the visible range).</summary>
		public bool Up { get { return this.up; } }

		/// <summary>The owner of the column the indicator sits in (null when none).</summary>
		public Owner Owner { get { return this.GetContext( typeof( Owner ), true ) as Owner; } }

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.RectInsideBorders;
			Point[] arrow = this.up
				? new Point[] { new Point( rect.Left, rect.Bottom - 1 ), new Point( rect.Right - 1, rect.Bottom - 1 ), new Point( rect.Left + rect.Width / 2, rect.Top ) }
				: new Point[] { new Point( rect.Left, rect.Top ), new Point( rect.Right - 1, rect.Top ), new Point( rect.Left + rect.Width / 2, rect.Bottom - 1 ) };
			Color color = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor;
			using ( SolidBrush brush = new SolidBrush( color ) )
				drawParams.Graphics.FillPolygon( brush, arrow );
		}

		/// <summary>A click on the indicator goes to the control.</summary>
		protected override void OnClick()
		{
			UltraScheduleControlBase control = this.Control as UltraScheduleControlBase;
			if ( control != null )
				control.OnOffice2007MoreItemsIndicatorClick( this );
		}
	}
}
