// Stand-in for Infragistics' UltraWinSchedule: the week view control UltraWeekView and the elements of
// its week area (WeekView.WeekAreaUIElement, WeekView.DayUIElement), absent from the UltraWinSchedule source. Written from the
// callers (UltraMonthViewSingleBase*.cs, MonthViewSingle/OwnerUIElement.cs, UltraWeekViewRole.cs): the
// control shows the week holding FirstScrollDate; its week area lays the visible days out in two
// columns, each day a header with its date over one line per holiday, appointment (time and subject) and note.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraWeekView : UltraMonthViewSingleBase
	{
		public UltraWeekView()
		{
		}

		#region Element tree and role

		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraWeekViewRole( this );
		}

		#endregion // Element tree and role

		#region Visible week

		/// <summary>The week shown: the calendar's week holding FirstScrollDate.</summary>
		public Week VisibleWeek
		{
			get { return this.CalendarInfo.GetWeek( this.FirstScrollDate ); }
		}

		internal override DateTime GetFirstVisibleDayAsDateTime()
		{
			return this.VisibleWeek.FirstDate.Date;
		}

		internal override DateTime GetLastVisibleDayAsDateTime()
		{
			return this.VisibleWeek.LastDate.Date.AddDays( 1 ).AddTicks( -1 );
		}

		internal override Type DayUIElementType
		{
			get { return typeof( WeekView.DayUIElement ); }
		}

		internal override Type DayGroupingUIElementType
		{
			get { return typeof( WeekView.WeekAreaUIElement ); }
		}

		#endregion // Visible week

		#region Appearances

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

		#region Layout and scrolling

		/// <summary>A week may be scrolled to while it holds a day of the calendar's range.</summary>
		protected override bool IsScrollDateWithinRange( DateTime date, bool backward )
		{
			return this.IsWeekWithinCalendarRange( date );
		}

		#endregion // Layout and scrolling

		#region Keys

		/// <summary>True for the keys the view handles itself: the arrows move the active day.</summary>
		protected internal override bool IsKeyMapped( Keys keyData )
		{
			return this.HandlesNavigationKey( keyData );
		}

		/// <summary>The days of a week view are listed one under another: up and down move one day.</summary>
		internal override int DaysPerRow
		{
			get { return 1; }
		}

		/// <summary>Lays the view out again (invalidate: and draws it again).</summary>
		protected override void DirtyControlChildElements( bool invalidate )
		{
			this.ControlUIElement.DirtyChildElements( invalidate );
		}

		#endregion // Keys

		#region Accessibility

		/// <summary>The accessible object for the activities shown by a week view.</summary>
		public class WeekViewActivitiesAccessibleObject : MonthViewSingleBaseActivitiesAccessibleObjectBase
		{
			public WeekViewActivitiesAccessibleObject( UltraWeekView weekView ) : base( weekView )
			{
			}
		}

		#endregion // Accessibility
	}
}

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>The area of a week view that holds the visible days of its week, in two columns.</summary>
	public partial class WeekAreaUIElement : UIElement
	{
		private Week week;
		private AccessibleObject accessibleObject;

		public WeekAreaUIElement( UIElement parent, Week week ) : base( parent )
		{
			this.week = week;
			this.PrimaryContext = week;
		}

		/// <summary>The week shown.</summary>
		public Week Week
		{
			get { return this.week; }
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( null == control || null == this.week )
				return;

			// the visible days of the week, in order
			System.Collections.ArrayList dates = new System.Collections.ArrayList();
			for ( DateTime date = this.week.FirstDate.Date; date <= this.week.LastDate.Date; date = date.AddDays( 1 ) )
			{
				if ( control.IsDayOfWeekVisible( control.CalendarInfo.DaysOfWeek[ date.DayOfWeek ] ) )
					dates.Add( date );
			}
			if ( 0 == dates.Count )
				return;

			Rectangle rect = this.RectInsideBorders;
			int rows = ( dates.Count + 1 ) / 2;
			int columnWidth = rect.Width / 2;
			int rowHeight = rect.Height / rows;

			for ( int i = 0; i < dates.Count; i++ )
			{
				DateTime date = (DateTime)dates[ i ];
				int column = i < rows ? 0 : 1;
				int row = i < rows ? i : i - rows;

				DayUIElement dayElement = UIElement.ExtractExistingElement( oldElements, typeof( DayUIElement ), true, date ) as DayUIElement;
				if ( null == dayElement )
					dayElement = new DayUIElement( this, date );

				// the last row and column take what the division left over
				int left = rect.Left + column * columnWidth;
				int width = 0 == column ? columnWidth : rect.Right - left;
				int top = rect.Top + row * rowHeight;
				int height = row == rows - 1 ? rect.Bottom - top : rowHeight;

				dayElement.Rect = new Rectangle( left, top, width, height );
				this.ChildElements.Add( dayElement );
			}
		}

		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( null == this.accessibleObject )
					this.accessibleObject = new WeekAreaAccessibleObject( this );
				return this.accessibleObject;
			}
		}

		/// <summary>The accessible object of a week area: a table whose name is the week.</summary>
		public class WeekAreaAccessibleObject : UIElementAccessibleObject
		{
			public WeekAreaAccessibleObject( WeekAreaUIElement weekAreaUIElement )
				: base( weekAreaUIElement, AccessibleRole.Table, null == weekAreaUIElement.Week ? string.Empty : "Week " + weekAreaUIElement.Week.WeekNumber.ToString() )
			{
			}
		}
	}

	/// <summary>One day of a week view: a header with the date over one line per activity.</summary>
	public partial class DayUIElement : UIElement
	{
		private DateTime date;

		public DayUIElement( UIElement parent, DateTime date ) : base( parent )
		{
			this.date = date.Date;
			this.PrimaryContext = date.Date;
		}

		/// <summary>The date of the day shown.</summary>
		public DateTime Date
		{
			get { return this.date; }
		}

		/// <summary>The calendar's Day for the date.</summary>
		public Day Day
		{
			get
			{
				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
				return null == control ? null : control.CalendarInfo.GetDay( this.date, true );
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
				return null == control ? UIElementBorderStyle.Solid : control.BorderStyleDayResolved;
			}
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( null != control )
				control.ResolveDayAppearance( this.date, ref appearance, ref requestedProps, null );
		}

		protected override void PositionChildElements()
		{
			this.childElementsCollection = null;

			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( null == control )
				return;

			Rectangle rect = this.RectInsideBorders;
			int lineHeight = control.MeasureString( "Wj", this.date ).Height + 2;

			TextUIElement header = new DayHeaderUIElement( this, this.date.ToString( "dddd, d MMMM", CultureInfo.CurrentCulture ) );
			header.TextHAlign = HAlign.Right;
			header.Rect = new Rectangle( rect.Left, rect.Top, rect.Width, Math.Min( lineHeight, rect.Height ) );
			this.ChildElements.Add( header );

			// one line per activity: the holidays, the appointments, then the notes, as far as there is room
			int top = header.Rect.Bottom;
			Day day = this.Day;
			ActivityDisplayStyleEnum style = control.ActivityDisplayStyle;

			if ( 0 != ( style & ActivityDisplayStyleEnum.Holidays ) )
			{
				foreach ( Holiday holiday in day.Holidays )
				{
					if ( holiday.Visible && !this.AddActivityLine( holiday, holiday.Name, lineHeight, ref top ) )
						return;
				}
			}

			if ( 0 != ( style & ActivityDisplayStyleEnum.Appointments ) )
			{
				foreach ( Appointment appointment in day.Appointments )
				{
					string text = appointment.AllDayEvent
						? appointment.Subject
						: appointment.StartDateTime.ToString( "t", CultureInfo.CurrentCulture ) + " " + appointment.Subject;

					if ( appointment.VisibleResolved && !this.AddActivityLine( appointment, text, lineHeight, ref top ) )
						return;
				}
			}

			if ( 0 != ( style & ActivityDisplayStyleEnum.Notes ) )
			{
				foreach ( Note note in day.Notes )
				{
					if ( note.VisibleResolved && !this.AddActivityLine( note, note.Description, lineHeight, ref top ) )
						return;
				}
			}
		}

		/// <summary>Adds a line showing the activity below top; false when the day has no room left for it.</summary>
		private bool AddActivityLine( object activity, string text, int lineHeight, ref int top )
		{
			Rectangle rect = this.RectInsideBorders;
			if ( top + lineHeight > rect.Bottom )
				return false;

			TextUIElement line = new TextUIElement( this, text );
			line.PrimaryContext = activity;
			line.Rect = new Rectangle( rect.Left, top, rect.Width, lineHeight );
			this.ChildElements.Add( line );
			top += lineHeight;
			return true;
		}

		/// <summary>The date line of a week view day: drawn in the selected day header colours while the day is selected.</summary>
		private class DayHeaderUIElement : TextUIElement
		{
			public DayHeaderUIElement( DayUIElement parent, string text ) : base( parent, text )
			{
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
				DateTime date = ( (DayUIElement)this.Parent ).Date;
				if ( null != control && control.IsDateSelected( date ) )
					control.ResolveSelectedDayHeaderAppearance( date, ref appearance, ref requestedProps );
			}
		}

		/// <summary>A click on the day makes it the active day and selects it.</summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( null == control || MouseButtons.Left != e.Button )
				return false;

			Day day = this.Day;
			day.Activated = true;

			ISelectionManager manager = control;
			manager.SetPivotItem( day, false );
			manager.SelectItem( day, true );
			control.Invalidate();
			return true;
		}
	}
}
