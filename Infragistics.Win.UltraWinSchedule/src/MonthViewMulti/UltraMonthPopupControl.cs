using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

using Infragistics.Win.Printing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// UltraMonthPopupControl
	/// </summary>
	[ToolboxItem( false )]
	public partial class UltraMonthPopupControl : Infragistics.Win.UltraControlBase, IUIElementTextProvider, IUIElementProvider
	{
		/// <summary>
		/// The popup always shows this many consecutive months; item indexes run from 0 to 6.
		/// </summary>
		private const int itemCount = 7;
		private const int middleItem = 3;
		private const int monthCaptionPadding = 5;

		private DateTime minDate;
		private DateTime maxDate;

		private MonthPopupControlUIElement controlUIElement = null;
		private UltraMonthViewMultiBase monthViewMulti = null;
		private int originalVisibleMonthIndex = 0;

		/// <summary>
		/// Extremes by default, so no month is blocked unless these are narrowed.
		/// </summary>
		private DateTime firstAllowedMonth = DateTime.MinValue;
		private DateTime lastAllowedMonth = DateTime.MaxValue;
		private DateTime firstVisibleMonth = DateTime.Today;

		private Timer timer = null;
		private bool aboveControl = true;
		private bool timerStarted = false;
		private Month selectedMonth = null;

		internal UltraMonthPopupControl( UltraMonthViewMultiBase owningControl ) : base()
		{
			if ( owningControl == null )
			{
				throw new ArgumentNullException();
			}

			this.monthViewMulti = owningControl;
		}

		#region OnMouseUp

		/// <summary>
		/// OnMouseUp
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			// Capture and the scroll timer are released before the month is read, so no further
			// tick can move the list in between.
			this.ClosePopup( );
			
			MonthPopupItemUIElement item = this.ControlUIElement.ElementFromPoint( new Point( e.X, e.Y ) ) as MonthPopupItemUIElement;
			if ( item != null )
			{
				// Only a release over an item sets the selection, and only to an allowed month; a
				// release outside keeps the earlier value, and an out-of-range month stores null.
				this.selectedMonth = this.GetMonthFromIndex( item.Index );
			}
			
			this.MonthViewMulti.CloseMonthPopup( );
		}

		#region OnMouseMove

		/// <summary>
		/// Implements OnMouseMove
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			if (this.IsMouseOverControl())
			{
				this.EndTimer( );
				return;
			}

			// Positive means the mouse is above the popup, negative below, and 0 within its
			// vertical band.
			int delta = this.GetDistanceYFromControl( );
			// if it equals 0, we are in the control
			if (delta == 0)
			{
				this.EndTimer( );
				return;
			}

			// else, we are not
			// we want to know which end it is closest to 
			// i.e., above or below the control rect
			this.aboveControl = delta > 0;

			// get the magnitude of the number
			delta = Math.Abs( delta );

			// we want to set the interval
			// based on the distance from the control rect
			// anywhere in/under form -> no timer
			int interval = 500;

			// The farther the mouse is from the popup, the faster it scrolls: for example, 40
			// pixels gives a 50 ms tick and 10 pixels gives 250 ms.
			if ( delta > 35 )
			{
				interval = 50;
			}
			else if ( delta > 25 )
			{
				interval = 75;
			}
			else if ( delta > 15 )
			{
				interval = 125;
			}
			else if ( delta > 5 )
			{
				interval = 250;
			}
			else
			{
				interval = 500;
			}
            
			// we want to start the timer
			// to fire based on our interval
			this.StartTimer( interval );		
		}
		#endregion OnMouseMove

		private int GetDistanceYFromControl( )
		{
			Rectangle rect = this.ClientRectangle;
			rect = this.RectangleToScreen( rect );
			Point pos = Control.MousePosition;
			
			// Any point within the popup's vertical span counts as distance 0, even to the left or
			// right of it, so horizontal moves never scroll.
			if (rect.Contains( pos ) ||
				( rect.Y <= pos.Y && rect.Bottom >= pos.Y ) )
			{
				return 0;
			}

			if ( rect.Y > pos.Y )
			{
				return rect.Y - pos.Y;
			}

			// Below the popup this is negative, for example Bottom 200 with the mouse at 230 gives
			// -30.
			return rect.Bottom - pos.Y;
		}

		private bool IsMouseOverControl( )
		{
			Rectangle rect = this.ClientRectangle;
			rect = this.RectangleToScreen( rect );
			Point pos = Control.MousePosition;
			return rect.Contains(pos);
		}

		private void StartTimer( int interval )
		{
			// first get the current timer
			// if it doesn't exist, create one
			if ( this.timer == null )
			{
				// Created once and reused; the handler is attached only here, so it is never
				// attached twice.
				this.timer = Infragistics.Win.UltraWinSchedule.Utilities.CreateTimer( );
				this.timer.Tick += new EventHandler( this.OnTimerElapsed );
			}
			// if the interval is different, or if we are stopped (i.e., after a mouse out)
			else if ( this.timer.Interval != interval ||
				!this.timerStarted )
			{
				// restart below with the new interval
			}
			else
			{
				// no change so get out
				return;
			}

			this.timer.Interval = interval;
			this.timer.Start( );
			this.timerStarted = true;
		}

		private void EndTimer( )
		{
			// if we don't have a timer, what to end?
			if ( this.timer == null )
				return;

			// Clearing the flag makes the next StartTimer restart even at the same interval.
			this.timer.Stop( );
			// this is for when the EndTimer occurs when we are not closing the popup
			// i.e., we are about to move 1 month to left
			// we wait from a mouse in event to start the timer
			this.timerStarted = false;
		}

		/// <summary>
		/// OnTimerElapsed
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event args</param>
		private void OnTimerElapsed( object sender, EventArgs e )
		{
			Point pos = Control.MousePosition;

			// we need to determine the next month to display
			DateTime month = this.firstVisibleMonth.AddMonths( ( this.aboveControl ) ? -1 : 1 );
			// we need to determine the last month to display given our new month
			// since if we roll forward a month, we'll roll forward the last month which we may
			// not be allowed to display.
			DateTime toDate = month.AddMonths( this.ItemCount - 1 );

			// if we are above and the next month is before the min we allow
			if (this.aboveControl && this.IsBeforeFirst(month))
				return;

			// if we are below and the last month is after the max we allow
			if (!this.aboveControl && this.IsAfterLast(toDate))
				return;

			this.firstVisibleMonth = month;
			this.ControlUIElement.Invalidate( );
		}

		private bool IsBeforeFirst( DateTime date )
		{
			// Compares year and month only, so the day part of the limits never matters.
			return ( ( date.Year < this.firstAllowedMonth.Year ) ||
				( ( date.Year == this.firstAllowedMonth.Year ) &&
					( date.Month < this.firstAllowedMonth.Month ) ) );
		}

		private bool IsAfterLast( DateTime date )
		{
			return ( ( date.Year > this.lastAllowedMonth.Year ) ||
				( ( date.Year == this.lastAllowedMonth.Year ) &&
					( date.Month > this.lastAllowedMonth.Month ) ) );
		}

		#endregion

		private Month GetMonthFromIndex( int index )
		{
			DateTime monthDate = this.GetMonthDateFromIndex( index );
			if ( this.IsBeforeFirst( monthDate ) || this.IsAfterLast( monthDate ) )
			{
				return null;
			}

			// The month comes from the calendar's own month arithmetic, not from the DateTime used
			// for the range check.
			DateTime month = this.monthViewMulti.AddMonths( this.firstVisibleMonth.Month, this.firstVisibleMonth.Year, index );
			return this.MonthViewMulti.CalendarInfo.GetMonth( month );
		}

		private DateTime GetMonthDateFromIndex( int index )
		{
			return this.firstVisibleMonth.AddMonths( index );
		}

		private void ResolveMonthPopupItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            bool selected, bool enabled)
		{
			this.monthViewMulti.ResolveMonthPopupItemAppearance(ref appearance, ref requestedProps);

			// if the popup align was NOT set and the caption align was, we need to pass
			// a valid horizontal align to the calendar so it doesn't use the month one.
			if ( ( (long)requestedProps & (long)AppearancePropFlags.TextHAlign ) > 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				// Right and bottom are applied only when requested and not set by the popup
				// appearance, and the flags are cleared so the later calendar resolve cannot
				// replace them.
				appearance.TextHAlign = HAlign.Right;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( (long)requestedProps & (long)AppearancePropFlags.TextVAlign ) > 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Bottom;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
			// resolve the calendar of this month
			AppearancePropFlags flags = AppearancePropFlags.FontData |
				AppearancePropFlags.ForeColor;
			// Only font and fore color are taken from the calendar appearance, and only when the
			// caller requested them.
			flags &= requestedProps;
			// remove these flag props from the initial set now
			requestedProps &= ~( AppearancePropFlags.FontData |
				AppearancePropFlags.ForeColor );

			this.MonthViewMulti.ResolveCalendarAppearance(ref appearance, ref flags );

			if (selected)
			{
				// The hot item is shown by swapping fore and back colors, only when enabled and
				// only when the colors differ so the text stays visible.
				if (enabled && appearance.ForeColor != appearance.BackColor)
				{
					Color temp = appearance.ForeColor;
					appearance.ForeColor = appearance.BackColor;
					appearance.BackColor = temp;
				}
			}
		}

		internal Size GetItemSize( )
		{
			Font f = null;
			Font font = this.MonthViewMulti.Font;
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags props = AppearancePropFlags.AllRenderingFlags;
            
			// Measured with the unselected, enabled appearance so the item size does not depend on
			// the hovered item.
			this.ResolveMonthPopupItemAppearance(ref appearance, ref props, false, true);

			// get the font
			f = appearance.CreateFont(font);

			if (f != null)
				font = f;

			// measure each month caption and determine our width
			Graphics g = this.MonthViewMulti.GetCachedGraphics();
			int longest = 0, height = 0;
			foreach ( MonthOfYear moy in monthViewMulti.CalendarInfo.MonthsOfYear)
			{
				// A four-digit year is used for every caption so the widest month with any year
				// fits.
				string caption = this.monthViewMulti.GetMonthCaption( moy, 8888 );
				Size size = this.monthViewMulti.MeasureString( g, caption, font );
				height = Math.Max( size.Height, height );
				longest = Math.Max( size.Width, longest ); // this would be the month caption width
			}

			// Only the font created here is disposed; the calendar's own font is left alone.
			if ( f != null )
				f.Dispose( );

			this.MonthViewMulti.ReleaseCachedGraphics( g );

			// add the padding to the longest width
			// return the size of each item
			return new Size( longest + monthCaptionPadding * 2, height );
		}

		#region ControlUIElement

		/// <summary>
		/// MonthPopupControlUIElement assoc to this control
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( this.controlUIElement == null )
				{
					this.controlUIElement = new MonthPopupControlUIElement( this, this.monthViewMulti );
				}

				return this.controlUIElement;
			}
		}

		#endregion

		#region ClosePopup

		/// <summary>
		/// ClosePopup
		/// </summary>
		public void ClosePopup( )
		{
			// Releases mouse capture so that events go back to the calendar.
			ScheduleUtilities.SetControlCapture( this, false );

			this.EndTimer( );
		}

		#endregion ClosePopup

		#region ShowPopup
		/// <summary>
		/// ShowPopup
		/// </summary>
		public void ShowPopup( )
		{
			// The timer is stopped when the popup opens under the mouse, so scrolling starts only
			// after the mouse leaves the popup's vertical band.
			if ( this.IsMouseOverControl( )	|| 
				this.GetDistanceYFromControl( ) == 0 )
			{
				this.EndTimer( );
			}
			
			ScheduleUtilities.SetControlCapture( this, true );
		}

		#endregion ShowPopup

		/// <summary>
		/// GetRequiredSize
		/// </summary>
		/// <returns>Size Required</returns>
		public Size GetRequiredSize( )
		{
			// we need to get the size of each item
			Size itemSize = this.GetItemSize( );
			// we then need 7 of those items
			Size size = new Size( itemSize.Width, itemSize.Height * this.ItemCount );
			// we also need to account for the borders width
			Size borders = this.monthViewMulti.MonthSizeInfo.BorderWidth( this.MonthViewMulti.BorderStyleMonthPopupResolved, false );
			// return the control's size to make this sizeof()
			return new Size( size.Width + borders.Width, size.Height + borders.Height );
		}

		#region Public Properties
		/// <summary>
		/// Selected month
		/// </summary>
		public Month SelectedMonth
		{
			get
			{
				return this.selectedMonth;
			}
		}

		/// <summary>
		/// Min date.
		/// </summary>
		public DateTime MinDate
		{
			get
			{
				return this.minDate;
			}
		}

		/// <summary>
		/// MaxDate
		/// </summary>
		public DateTime MaxDate
		{
			get
			{
				return this.maxDate;
			}
		}

		/// <summary>
		/// First allowed month
		/// </summary>
		public Month FirstAllowedMonth
		{
			get
			{
				if ( this.monthViewMulti == null ||
					this.monthViewMulti.CalendarInfo == null )
				{
					return null;
				}
				
				return this.monthViewMulti.CalendarInfo.GetMonth( this.firstAllowedMonth.Month, this.firstAllowedMonth.Year );
			}
		}

		/// <summary>
		/// Returns the last allowed month to display.
		/// </summary>
		public Month LastAllowedMonth
		{
			get
			{
				if ( this.monthViewMulti == null ||
					this.monthViewMulti.CalendarInfo == null )
				{
					return null;
				}
				
				return this.monthViewMulti.CalendarInfo.GetMonth( this.lastAllowedMonth.Month, this.lastAllowedMonth.Year );
			}
		}

		/// <summary>
		/// Item count
		/// </summary>
		public int ItemCount
		{
			get
			{
				return UltraMonthPopupControl.itemCount;
			}
		}

		/// <summary>
		/// OriginalVisibleMonthIndex
		/// </summary>
		public int OriginalVisibleMonthIndex
		{
			get
			{
				return this.originalVisibleMonthIndex;
			}
		}

		/// <summary>
		/// MonthViewMulti
		/// </summary>
		public UltraMonthViewMultiBase MonthViewMulti 
		{
			get
			{
				return this.monthViewMulti;
			}
		}
		#endregion Public Properties

		#region IUIElementProvider Interface

		UIElementBorderStyle IUIElementProvider.GetBorderStyle( UIElement element )
		{
			return UIElementBorderStyle.Raised;
		}

		System.Windows.Forms.Border3DSide IUIElementProvider.GetBorderSides( UIElement element )
		{
			return (Border3DSide)0;
		}

		Cursor IUIElementProvider.GetCursor( UIElement element )
		{
			return Cursors.Default;
		}

		void IUIElementProvider.InitElementAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			MonthPopupItemUIElement item = element as MonthPopupItemUIElement;

            // Assumes every element passed here is a popup item; items outside the allowed range
            // are disabled before their appearance is resolved.
            DateTime test = this.GetMonthDateFromIndex(item.Index);
            element.Enabled = !this.IsBeforeFirst(test) && !this.IsAfterLast(test);
			this.ResolveMonthPopupItemAppearance( ref appearance, ref requestedProps, item.IsMouseOver, element.Enabled );
		}
		#endregion

		#region IUIElementTextProvider Interface

		string IUIElementTextProvider.GetText( DependentTextUIElement element )
		{
			MonthPopupItemUIElement item = element as MonthPopupItemUIElement;
			if ( item == null )
			{
				return string.Empty;
			}

			DateTime date = this.GetMonthDateFromIndex( item.Index );
			// Month names are looked up by the DateTime month number, 1 to 12, in MonthsOfYear.
			return this.monthViewMulti.GetMonthCaption( this.MonthViewMulti.CalendarInfo.MonthsOfYear[ date.Month ], date.Year );
		}

		bool IUIElementTextProvider.IsMultiLine( DependentTextUIElement element )
		{
			return false;
		}

		bool IUIElementTextProvider.WrapText( DependentTextUIElement element )
		{
			return ( (IUIElementTextProvider)this ).IsMultiLine( element );
		}

		void IUIElementTextProvider.GetTextPadding( DependentTextUIElement element, ref Size padding )
		{
			// Matches the horizontal padding that GetItemSize adds on each side.
			padding.Width = UltraMonthPopupControl.monthCaptionPadding;
		}

		void IUIElementTextProvider.AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect )
		{
		}

		bool IUIElementTextProvider.IsVertical( DependentTextUIElement element )
		{
			return false;
		}

		System.Drawing.Text.HotkeyPrefix IUIElementTextProvider.HotkeyPrefix( DependentTextUIElement element )
		{
			return System.Drawing.Text.HotkeyPrefix.None;
		}

		#endregion		
	}
}
