// Stand-in for Infragistics' UltraWinSchedule: members of UltraMonthViewSingleBase that its files and
// its UI elements call but no file of the UltraWinSchedule source holds (date selection test, day header and day-of-week header
// appearances from the calendar look, resolved day border style, measuring with a StringFormat, the
// initialization state, and moving the active day with the arrow keys). Written from those callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	public abstract partial class UltraMonthViewSingleBase : ISupportInitialize
	{
		private int initializingCount;
		private MonthViewSingle.UltraMonthViewSingleUIElement controlElement;

		#region ControlUIElement

		/// <summary>The main element of the view: the month and the week view lay out under the same one.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlElement )
					this.controlElement = new MonthViewSingle.UltraMonthViewSingleUIElement( this );
				return this.controlElement;
			}
		}

		#endregion // ControlUIElement

		#region GetElementAccessibilityInstance

		/// <summary>The accessible object of one of the view's elements, made once through the view's CreateAccessibilityInstance.</summary>
		internal static AccessibleObject GetElementAccessibilityInstance( UIElement element, ref AccessibleObject accessibleObject )
		{
			if ( null == accessibleObject )
			{
				UltraMonthViewSingleBase control = element.Control as UltraMonthViewSingleBase;
				if ( null != control )
					accessibleObject = control.CreateAccessibilityInstance( element );
			}
			return accessibleObject;
		}

		#endregion // GetElementAccessibilityInstance

		#region IsDateSelected

		/// <summary>True when the date is in the date ranges this control selects in.</summary>
		internal bool IsDateSelected( DateTime date )
		{
			return this.SelectedDateRanges.Exists( date.Date );
		}

		#endregion // IsDateSelected

		#region BorderStyleDayResolved

		/// <summary>The days' border style in effect: BorderStyleDay, or solid when it is left at Default.</summary>
		internal UIElementBorderStyle BorderStyleDayResolved
		{
			get
			{
				MonthViewSingleBaseBorderStyleCache cache = this.BorderStyleCache;
				if ( UIElementBorderStyle.Default == cache.borderStyleDay )
				{
					cache.borderStyleDay = UIElementBorderStyle.Default == this.borderStyleDayValue
						? UIElementBorderStyle.Solid
						: this.borderStyleDayValue;
				}
				return cache.borderStyleDay;
			}
		}

		#endregion // BorderStyleDayResolved

		#region Appearances from the calendar look

		/// <summary>Resolves a day header's appearance (hot tracked or not) from the calendar look.</summary>
		protected internal virtual void ResolveDayHeaderAppearance( DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner, bool hotTracking )
		{
			UltraCalendarLook look = this.CalendarLook;
			if ( this.IsDateSelected( date ) )
				this.ResolveSelectedDayHeaderAppearance( date, ref appData, ref requestedProps );
			if ( hotTracking && look.HasDayHeaderHotTrackingAppearance )
				look.DayHeaderHotTrackingAppearance.MergeData( ref appData, ref requestedProps );
			if ( look.HasDayHeaderAppearance )
				look.DayHeaderAppearance.MergeData( ref appData, ref requestedProps );

			this.ResolveHeaderDefaults( ref appData, ref requestedProps );
		}

		/// <summary>A day: selected, active and today's appearances first, then the day appearance, then window colours.</summary>
		internal void ResolveDayAppearanceFromLook( DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			UltraCalendarLook look = this.CalendarLook;
			UltraCalendarInfo calendarInfo = this.CalendarInfo;

			if ( this.IsDateSelected( date ) && look.HasSelectedDayAppearance )
				look.SelectedDayAppearance.MergeData( ref appData, ref requestedProps );
			if ( null != calendarInfo && null != calendarInfo.ActiveDay && calendarInfo.ActiveDay.Date == date.Date && look.HasActiveDayAppearance )
				look.ActiveDayAppearance.MergeData( ref appData, ref requestedProps );
			if ( DateTime.Today == date.Date && look.HasAppearance( CalendarLookAppearanceIndex.Today ) )
				look.TodayAppearance.MergeData( ref appData, ref requestedProps );
			if ( look.HasDayAppearance )
				look.DayAppearance.MergeData( ref appData, ref requestedProps );

			AppearanceData defaults = new AppearanceData();
			defaults.BackColor = SystemColors.Window;
			defaults.ForeColor = SystemColors.WindowText;
			defaults.BorderColor = SystemColors.ControlDark;
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}

		/// <summary>A selected day's header: the selected day appearance, then highlight colours.</summary>
		internal void ResolveSelectedDayHeaderAppearanceFromLook( DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			UltraCalendarLook look = this.CalendarLook;
			if ( look.HasSelectedDayAppearance )
				look.SelectedDayAppearance.MergeData( ref appData, ref requestedProps );

			AppearanceData defaults = new AppearanceData();
			defaults.BackColor = SystemColors.Highlight;
			defaults.ForeColor = SystemColors.HighlightText;
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}

		/// <summary>A day-of-week header: the calendar look's appearance for it, then header colours.</summary>
		internal void ResolveDayOfWeekHeaderAppearanceFromLook( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			UltraCalendarLook look = this.CalendarLook;
			if ( look.HasDayOfWeekHeaderAppearance )
				look.DayOfWeekHeaderAppearance.MergeData( ref appData, ref requestedProps );

			this.ResolveHeaderDefaults( ref appData, ref requestedProps );
		}

		/// <summary>Headers not given other colours are drawn in the control colours.</summary>
		internal void ResolveHeaderDefaults( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			AppearanceData defaults = new AppearanceData();
			defaults.BackColor = SystemColors.Control;
			defaults.ForeColor = SystemColors.ControlText;
			defaults.BorderColor = SystemColors.ControlDark;
			AppearanceData.Merge( ref appData, ref defaults, ref requestedProps );
		}

		#endregion // Appearances from the calendar look

		#region MeasureString

		/// <summary>Measures the text in the font with the string format (null for plain horizontal text), rounded up.</summary>
		internal Size MeasureString( Graphics g, string text, Font font, StringFormat format )
		{
			SizeF size = null == format ? g.MeasureString( text, font ) : g.MeasureString( text, font, int.MaxValue, format );
			return new Size( (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );
		}

		/// <summary>Measures the text in the appearance's font (built on the given font, or the control's).</summary>
		internal Size MeasureString( AppearanceData appearance, Font font, string text )
		{
			if ( null == text || 0 == text.Length )
				return Size.Empty;

			Font baseFont = null != font ? font : this.Font;
			Font createdFont = appearance.HasFontData ? appearance.CreateFont( baseFont ) : null;
			Graphics g = this.GetCachedGraphics();
			try
			{
				return this.MeasureString( g, text, null != createdFont ? createdFont : baseFont, null );
			}
			finally
			{
				this.ReleaseCachedGraphics( g );
				if ( null != createdFont )
					createdFont.Dispose();
			}
		}

		#endregion // MeasureString

		#region ShouldDisplayClickToAddAppointmentUIElement

		/// <summary>
		/// True when the click-to-add indicator shows in the day of the date for the owner: the indicator is
		/// on, nothing is being edited, dragged or resized, the owner is the active one (when appointments are
		/// grouped by owner) and the day is selected.
		/// </summary>
		internal bool ShouldDisplayClickToAddAppointmentUIElement( bool showIndicator, DateTime date, Owner owner )
		{
			if ( !showIndicator || this.IsDesignMode || this.IsInEditMode || this.IsDraggingOrResizingActivity )
				return false;

			if ( this.IsAppointmentGroupingInEffect && null != owner && null != this.ActiveOwner && owner != this.ActiveOwner )
				return false;

			return this.IsDateSelected( date );
		}

		#endregion // ShouldDisplayClickToAddAppointmentUIElement

		#region ISupportInitialize

		/// <summary>True between BeginInit and EndInit, while the designer's code sets the properties.</summary>
		internal bool IsInitializing
		{
			get { return this.initializingCount > 0; }
		}

		void ISupportInitialize.BeginInit()
		{
			this.initializingCount++;
		}

		void ISupportInitialize.EndInit()
		{
			if ( this.initializingCount > 0 )
				this.initializingCount--;
			if ( 0 == this.initializingCount )
				this.DirtyControlChildElements( true );
		}

		#endregion // ISupportInitialize

		#region Control overrides

		/// <summary>The selection strategies for days and activities are made from the calendar info's select types.</summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			this.ResetSelectionStrategyDay();
			this.ResetSelectionStrategyActivity();
		}

		/// <summary>After a paint that follows a change of many properties, accessibility clients are told the children were reordered.</summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			if ( this.sendAccessibilityReorderEventOnPaint )
			{
				this.sendAccessibilityReorderEventOnPaint = false;
				this.AccessibilityNotifyClients( AccessibleEvents.Reorder, -1 );
			}
		}

		#endregion // Control overrides

		#region Scrolling by weeks

		/// <summary>
		/// Moves the view by whole weeks (negative: back): BeforeScroll may cancel, then the first scroll date
		/// moves, the view is laid out again and AfterScroll is raised. Nothing happens outside the calendar's dates.
		/// </summary>
		internal void ScrollWeeks( int weeks, ScrollEventType scrollType )
		{
			if ( 0 == weeks )
				return;

			DateTime target = this.FirstScrollDate.AddDays( 7 * weeks );
			if ( !this.IsScrollDateWithinRange( target, weeks < 0 ) )
				return;

			BeforeScrollEventArgs before = new BeforeScrollEventArgs( this, scrollType, false );
			this.OnBeforeScroll( before );
			if ( before.Cancel )
				return;

			this.FirstScrollDate = target;
			this.DirtyControlChildElements( true );

			this.OnAfterScroll( new AfterScrollEventArgs( this, scrollType, false ) );
		}

		/// <summary>True when the week holding the date still has a day between the calendar's MinDate and MaxDate.</summary>
		internal bool IsWeekWithinCalendarRange( DateTime date )
		{
			UltraCalendarInfo calendarInfo = this.CalendarInfo;
			DateTime weekStart = date.Date.AddDays( -( ( 7 + (int)date.DayOfWeek - (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek ) % 7 ) );
			return weekStart.AddDays( 6 ) >= calendarInfo.MinDate.Date && weekStart <= calendarInfo.MaxDate.Date;
		}

		/// <summary>The mouse wheel scrolls ScrollChangeSmall weeks per notch.</summary>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );

			int notches = e.Delta / 120;
			if ( 0 != notches )
				this.ScrollWeeks( -notches * this.ScrollChangeSmall, notches > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement );
		}

		#endregion // Scrolling by weeks

		#region Keyboard navigation

		/// <summary>The keys the views act on themselves: the arrows move the active day (not while an activity is edited).</summary>
		internal bool HandlesNavigationKey( Keys keyData )
		{
			if ( this.IsInEditMode )
				return false;

			switch ( keyData & Keys.KeyCode )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return 0 == ( keyData & ( Keys.Control | Keys.Alt ) );
			}
			return false;
		}

		/// <summary>How many days up and down move the active day: a row of the view (a week).</summary>
		internal virtual int DaysPerRow
		{
			get { return 7; }
		}

		/// <summary>The arrow keys move the active day.</summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );
			if ( !e.Handled && this.NavigateActiveDay( e.KeyData, this.DaysPerRow ) )
				e.Handled = true;
		}

		/// <summary>The keys the view maps to its own actions reach its key handling instead of moving the focus.</summary>
		protected override bool IsInputKey( Keys keyData )
		{
			return this.IsKeyMapped( keyData ) || base.IsInputKey( keyData );
		}

		/// <summary>
		/// Moves the active day one day (left/right) or one row (up/down) and selects it; the view scrolls
		/// when the day leaves it. Returns false for any other key.
		/// </summary>
		internal bool NavigateActiveDay( Keys keyData, int rowDays )
		{
			if ( !this.HandlesNavigationKey( keyData ) )
				return false;

			UltraCalendarInfo calendarInfo = this.CalendarInfo;
			if ( null == calendarInfo || null == calendarInfo.ActiveDay )
				return false;

			int days = 0;
			switch ( keyData & Keys.KeyCode )
			{
				case Keys.Left: days = -1; break;
				case Keys.Right: days = 1; break;
				case Keys.Up: days = -rowDays; break;
				case Keys.Down: days = rowDays; break;
			}

			DateTime date = calendarInfo.ActiveDay.Date.AddDays( days );
			if ( date < calendarInfo.MinDate.Date || date > calendarInfo.MaxDate.Date )
				return true;

			Day day = calendarInfo.GetDay( date, true );
			day.Activated = true;

			ISelectionManager manager = this;
			manager.SetPivotItem( day, false );
			manager.SelectItem( day, true );

			if ( date < this.GetFirstVisibleDayAsDateTime().Date || date > this.GetLastVisibleDayAsDateTime() )
				this.FirstScrollDate = date;

			this.DirtyControlChildElements( true );
			return true;
		}

		#endregion // Keyboard navigation
	}
}
