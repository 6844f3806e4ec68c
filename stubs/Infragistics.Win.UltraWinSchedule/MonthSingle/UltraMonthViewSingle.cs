// Stand-in for Infragistics' UltraWinSchedule: the month view control UltraMonthViewSingle, absent from
// 017. Written from its callers (UltraMonthViewSingleBase*.cs, MonthViewSingle/*.cs): a control that
// shows VisibleWeeks weeks from the week holding FirstScrollDate, one column per visible day of the week
// (a compressed weekend shares one), and resolves its elements' appearances from its UltraCalendarLook.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraMonthViewSingle : UltraMonthViewSingleBase
	{
		#region Fields

		private static readonly int defaultVisibleWeeks = 6;

		private int visibleWeeks = UltraMonthViewSingle.defaultVisibleWeeks;
		private WeekendDisplayStyleEnum weekendDisplayStyle = WeekendDisplayStyleEnum.Full;
		private YearDisplayStyleEnum yearDisplayStyle = YearDisplayStyleEnum.FirstInRow;
		private bool dayOfWeekHeadersVisible = true;
		private DefaultableBoolean weekHeadersVisible = DefaultableBoolean.Default;
		private bool hideMoreActivityIndicator;
		private UIElementBorderStyle borderStyleWeekNumber = UIElementBorderStyle.Default;

		#endregion // Fields

		#region Constructor

		public UltraMonthViewSingle()
		{
		}

		#endregion // Constructor

		#region Element tree and role

		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraMonthViewSingleRole( this );
		}

		#endregion // Element tree and role

		#region Properties

		/// <summary>How many weeks the view shows.</summary>
		public int VisibleWeeks
		{
			get { return this.visibleWeeks; }
			set
			{
				if ( value == this.visibleWeeks )
					return;
				this.visibleWeeks = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether Saturday and Sunday get a column each or share one.</summary>
		public WeekendDisplayStyleEnum WeekendDisplayStyle
		{
			get { return this.weekendDisplayStyle; }
			set
			{
				if ( value == this.weekendDisplayStyle )
					return;
				this.weekendDisplayStyle = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>The weekend display style in effect: compressed only while both weekend days are shown.</summary>
		public WeekendDisplayStyleEnum WeekendDisplayStyleResolved
		{
			get
			{
				if ( WeekendDisplayStyleEnum.Compressed == this.weekendDisplayStyle && this.AreBothWeekendDaysVisible() )
					return WeekendDisplayStyleEnum.Compressed;
				return WeekendDisplayStyleEnum.Full;
			}
		}

		/// <summary>On which days the year is added to the day's caption.</summary>
		public YearDisplayStyleEnum YearDisplayStyle
		{
			get { return this.yearDisplayStyle; }
			set
			{
				if ( value == this.yearDisplayStyle )
					return;
				this.yearDisplayStyle = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether the row of day-of-week headers is shown.</summary>
		public bool DayOfWeekHeadersVisible
		{
			get { return this.dayOfWeekHeadersVisible; }
			set
			{
				if ( value == this.dayOfWeekHeadersVisible )
					return;
				this.dayOfWeekHeadersVisible = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether the week number headers are shown; Default shows them.</summary>
		public DefaultableBoolean WeekHeadersVisible
		{
			get { return this.weekHeadersVisible; }
			set
			{
				if ( value == this.weekHeadersVisible )
					return;
				this.weekHeadersVisible = value;
				this.DirtyControlChildElements( true );
			}
		}

		internal bool WeekHeadersVisibleResolved
		{
			get { return DefaultableBoolean.False != this.weekHeadersVisible; }
		}

		/// <summary>Whether the indicator that a day holds more activities than it shows is hidden.</summary>
		public bool HideMoreActivityIndicator
		{
			get { return this.hideMoreActivityIndicator; }
			set
			{
				if ( value == this.hideMoreActivityIndicator )
					return;
				this.hideMoreActivityIndicator = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>The border style of the week number headers.</summary>
		public UIElementBorderStyle BorderStyleWeekNumber
		{
			get { return this.borderStyleWeekNumber; }
			set
			{
				if ( value == this.borderStyleWeekNumber )
					return;
				this.borderStyleWeekNumber = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>The week number headers' border style in effect: solid unless one is set.</summary>
		internal UIElementBorderStyle BorderStyleWeekNumberResolved
		{
			get
			{
				return UIElementBorderStyle.Default == this.borderStyleWeekNumber
					? UIElementBorderStyle.Solid
					: this.borderStyleWeekNumber;
			}
		}

		#endregion // Properties

		#region Visible dates

		/// <summary>The first day shown: the first day of the week holding FirstScrollDate.</summary>
		public DateTime FirstVisibleDate
		{
			get
			{
				DateTime date = this.FirstScrollDate.Date;
				System.DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
				int back = ( 7 + (int)date.DayOfWeek - (int)firstDayOfWeek ) % 7;
				return date.AddDays( -back );
			}
		}

		/// <summary>The last moment shown: the end of the last day of the last visible week.</summary>
		public DateTime LastVisibleDate
		{
			get { return this.FirstVisibleDate.AddDays( 7 * this.visibleWeeks ).AddTicks( -1 ); }
		}

		internal override DateTime GetFirstVisibleDayAsDateTime()
		{
			return this.FirstVisibleDate;
		}

		internal override DateTime GetLastVisibleDayAsDateTime()
		{
			return this.LastVisibleDate;
		}

		internal override Type DayUIElementType
		{
			get { return typeof( MonthViewSingle.DayUIElement ); }
		}

		internal override Type DayGroupingUIElementType
		{
			get { return typeof( MonthViewSingle.MonthAreaUIElement ); }
		}

		/// <summary>The number of day columns: the visible days of the week, a compressed weekend counting once.</summary>
		internal int GetNumberOfVisibleHeaders()
		{
			int count = this.GetNumberOfVisibleDays();
			if ( WeekendDisplayStyleEnum.Compressed == this.WeekendDisplayStyleResolved )
				count--;
			return count;
		}

		internal WeekendDisplayStyleEnum InternalGetWeekendDisplayStyle()
		{
			return this.WeekendDisplayStyleResolved;
		}

		internal bool IsWeekendDay( DateTime date )
		{
			return System.DayOfWeek.Saturday == date.DayOfWeek || System.DayOfWeek.Sunday == date.DayOfWeek;
		}

		#endregion // Visible dates

		#region Day captions

		/// <summary>The height of a day's header: a line of text in the day header's font, with padding.</summary>
		internal int GetDayHeaderHeight( DateTime date )
		{
			return this.MeasureString( "Wj", date ).Height + UltraMonthViewSingleBase.defaultPadding * 2;
		}

		internal string GetDayPortionOfDisplayString( int day )
		{
			return day.ToString( CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Puts the month's description (see MonthOfYear.Description), where one is set, in place of the
		/// month name in the format string, quoted so it is shown as it is.
		/// </summary>
		internal void ApplyMonthOfYearDescriptionToFormatString( DateTime date, ref string formatString )
		{
			string description = this.CalendarInfo.MonthsOfYear[ date.Month ].Description;
			if ( null == description || 0 == description.Length )
				return;

			string literal = "'" + description.Replace( "'", "''" ) + "'";
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", literal, ref formatString );
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMM", literal, ref formatString );
		}

		#endregion // Day captions

		#region Appearances

		/// <summary>Resolves a week number header's appearance (hot tracked or not) from the calendar look.</summary>
		internal void ResolveWeekHeaderAppearance( int weekNumber, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner, bool hotTracking )
		{
			UltraCalendarLook look = this.CalendarLook;
			if ( hotTracking && look.HasWeekHeaderHotTrackingAppearance )
				look.WeekHeaderHotTrackingAppearance.MergeData( ref appData, ref requestedProps );
			if ( look.HasAppearance( CalendarLookAppearanceIndex.WeekHeader ) )
				look.WeekHeaderAppearance.MergeData( ref appData, ref requestedProps );

			this.ResolveHeaderDefaults( ref appData, ref requestedProps );
		}

		protected internal override void ResolveDayAppearance( DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner )
		{
			this.ResolveDayAppearanceFromLook( date, ref appData, ref requestedProps );
		}

		protected internal override void ResolveSelectedDayHeaderAppearance( DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.ResolveSelectedDayHeaderAppearanceFromLook( date, ref appData, ref requestedProps );
		}

		protected internal override void ResolveDayOfWeekHeaderAppearance( ref DayOfWeek dayOfWeek, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner )
		{
			this.ResolveDayOfWeekHeaderAppearanceFromLook( ref appData, ref requestedProps );
		}

		#endregion // Appearances

		#region Selection

		/// <summary>
		/// Selects the item: extend selects the range from the pivot (the active day when there is none) to
		/// the item, add toggles the item while keeping the rest, otherwise the item alone is selected.
		/// </summary>
		internal void SelectItem( ISelectableItem item, bool extend, bool add )
		{
			if ( null == item )
				return;

			ISelectionManager manager = this;
			if ( extend )
			{
				manager.SelectRange( item, !add );
			}
			else if ( add )
			{
				if ( item.IsSelected )
					manager.UnselectItem( item, false );
				else
					manager.SelectItem( item, false );
			}
			else
			{
				manager.SetPivotItem( item, false );
				manager.SelectItem( item, true );
			}
		}

		#endregion // Selection

		#region Layout and scrolling

		/// <summary>A week may be scrolled to while it holds a day of the calendar's range.</summary>
		protected override bool IsScrollDateWithinRange( DateTime date, bool backward )
		{
			return this.IsWeekWithinCalendarRange( date );
		}

		/// <summary>The day-of-week header row: one line in the day-of-week header's font, with padding.</summary>
		protected internal override Rectangle GetGenericDayOfWeekHeaderRect()
		{
			return new Rectangle( 0, 0, 0, this.GetRequiredDayOfWeekHeaderHeight() );
		}

		protected internal override int GetRequiredDayOfWeekHeaderHeight()
		{
			if ( !this.dayOfWeekHeadersVisible )
				return 0;

			return this.MeasureString( "Wy", this.CalendarInfo.DaysOfWeek[ System.DayOfWeek.Monday ] ).Height + UltraMonthViewSingleBase.defaultPadding * 2;
		}

		/// <summary>The week number column: wide enough for a two-digit week number in the week header's font.</summary>
		protected internal override int GetPreWeekAreaWidth()
		{
			if ( !this.WeekHeadersVisibleResolved )
				return 0;

			return this.MeasureString( "53", "WeekHeaderSize" ).Width + UltraMonthViewSingleBase.defaultPadding * 2;
		}

		#endregion // Layout and scrolling

		#region Keys

		/// <summary>True for the keys the view handles itself: the arrows move the active day.</summary>
		protected internal override bool IsKeyMapped( Keys keyData )
		{
			return this.HandlesNavigationKey( keyData );
		}

		/// <summary>Lays the view out again (invalidate: and draws it again).</summary>
		protected override void DirtyControlChildElements( bool invalidate )
		{
			this.ControlUIElement.DirtyChildElements( invalidate );
		}

		#endregion // Keys

		#region Accessibility

		/// <summary>The accessible object for the activities shown by a month view.</summary>
		public class MonthViewSingleActivitiesAccessibleObject : MonthViewSingleBaseActivitiesAccessibleObjectBase
		{
			public MonthViewSingleActivitiesAccessibleObject( UltraMonthViewSingle monthViewSingle ) : base( monthViewSingle )
			{
			}
		}

		#endregion // Accessibility
	}
}
