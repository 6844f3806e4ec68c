// Stand-in (the schedule's missing MonthViewSingle.AppointmentUIElement): the base of the month/week
// view's single-day and multi-day appointment elements; written from those subclasses and their callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The base element of the month view's appointment elements: keeps the appointment as its
	/// primary context, resolves its appearance and lays out the Office 2007 time and subject children.
	/// </summary>
	public abstract partial class AppointmentUIElement : ActivityUIElement
	{
		/// <summary>Width, in pixels, of the grab area at each end of an adjustable appointment.</summary>
		internal const int ADJUSTABLE_AREA_WIDTH = 4;

		protected AppointmentUIElement( UIElement parent, Appointment appointment ) : base( parent )
		{
			this.PrimaryContext = appointment;
		}

		/// <summary>Sets the appointment shown (the primary context).</summary>
		public virtual void Initialize( Appointment appointment )
		{
			this.PrimaryContext = appointment;
		}

		/// <summary>The appointment shown.</summary>
		public Appointment Appointment
		{
			get { return this.PrimaryContext as Appointment; }
		}

		/// <summary><see cref="ActivityUIElement.Selected"/></summary>
		protected internal override bool Selected
		{
			get { return this.Appointment != null && this.Appointment.Selected; }
		}

		/// <summary><see cref="UIElement.SelectableItem"/></summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Appointment; }
		}

		/// <summary>An appointment can be moved/resized unless it is locked.</summary>
		public override bool Adjustable
		{
			get { return this.Appointment != null && !this.Appointment.LockedResolved; }
		}

		/// <summary>True when the point lies in the grab area at the element's left end.</summary>
		internal bool PointInLeftAdjustableArea( Point point )
		{
			Rectangle rect = this.Rect;
			return rect.Contains( point ) && point.X < rect.Left + ADJUSTABLE_AREA_WIDTH;
		}

		/// <summary>True when the point lies in the grab area at the element's right end.</summary>
		internal bool PointInRightAdjustableArea( Point point )
		{
			Rectangle rect = this.Rect;
			return rect.Contains( point ) && point.X >= rect.Right - ADJUSTABLE_AREA_WIDTH;
		}

		/// <summary>The control resolves the appointment's appearance.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase ctl = this.ScheduleControl;
			if ( ctl != null && this.Appointment != null )
				ctl.ResolveAppointmentAppearance( this.Appointment, ref appearance, ref requestedProps, false );
		}

		/// <summary>Office 2007 layout with both borders shown.</summary>
		internal void PositionChildElementsOffice2007( UIElementsCollection oldElements )
		{
			this.PositionChildElementsOffice2007( oldElements, false, false );
		}

		/// <summary>
		/// Office 2007 layout: the start time text at the left (when the appointment starts here and
		/// is not all day), the end time text at the right (multi-day, ends here), the subject between.
		/// A hidden border side gives its space to the content.
		/// </summary>
		internal void PositionChildElementsOffice2007( UIElementsCollection oldElements, bool hideLeftBorder, bool hideRightBorder )
		{
			UltraMonthViewSingleBase ctl = this.ScheduleControl;
			Appointment appointment = this.Appointment;
			Rectangle rect = this.RectInsideBorders;
			if ( hideLeftBorder )
				rect = Rectangle.FromLTRB( this.Rect.Left, rect.Top, rect.Right, rect.Bottom );
			if ( hideRightBorder )
				rect = Rectangle.FromLTRB( rect.Left, rect.Top, this.Rect.Right, rect.Bottom );

			MultiDayAppointmentUIElement multiDay = this as MultiDayAppointmentUIElement;
			bool showStart = appointment != null && !appointment.AllDayEvent && ( multiDay == null || multiDay.HasStartDate );
			bool showEnd = appointment != null && !appointment.AllDayEvent && multiDay != null && multiDay.HasEndDate;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			this.ResolveAppearance( ref appData, ref flags );

			int left = rect.Left;
			int right = rect.Right;

			if ( showStart && ctl != null )
				left += this.AddTimeTextElement( oldElements, ctl, appointment, rect.Width, ref appData, false, left, rect );

			if ( showEnd && ctl != null )
			{
				string text;
				bool isClock;
				int width = AppointmentTimeTextUIElement.GetWidth( ctl, appointment, rect.Width, ref appData, true, out text, out isClock );
				if ( width > 0 && text.Length > 0 )
				{
					right -= width;
					this.AddTimeTextElement( oldElements, ctl, appointment, rect.Width, ref appData, true, right, rect );
				}
			}

			UIElement subject;
			if ( multiDay != null )
			{
				subject = UIElement.ExtractExistingElement( oldElements, typeof( MultiDayAppointmentSubjectUIElement ), true );
				if ( subject == null )
					subject = new MultiDayAppointmentSubjectUIElement( this );
			}
			else
			{
				subject = UIElement.ExtractExistingElement( oldElements, typeof( SingleDayAppointmentSubjectUIElement ), true );
				if ( subject == null )
					subject = new SingleDayAppointmentSubjectUIElement( this );
			}

			subject.Rect = new Rectangle( left, rect.Top, Math.Max( 0, right - left ), rect.Height );
			this.ChildElements.Add( subject );
		}

		// Adds one time text element at x; returns the width it takes (0 when the time is not shown).
		private int AddTimeTextElement( UIElementsCollection oldElements, UltraMonthViewSingleBase ctl, Appointment appointment, int availableWidth, ref AppearanceData appData, bool endTime, int x, Rectangle rect )
		{
			string text;
			bool isClock;
			int width = AppointmentTimeTextUIElement.GetWidth( ctl, appointment, availableWidth, ref appData, endTime, out text, out isClock );
			if ( width <= 0 || text.Length == 0 )
				return 0;

			AppointmentTimeTextUIElement element = null;
			if ( oldElements != null )
			{
				for ( int i = 0; i < oldElements.Count; i++ )
				{
					AppointmentTimeTextUIElement old = oldElements[i] as AppointmentTimeTextUIElement;
					if ( old != null )
					{
						oldElements.RemoveAt( i );
						element = old;
						break;
					}
				}
			}

			if ( element == null )
				element = new AppointmentTimeTextUIElement( this, text );
			else
				element.Initialize( text );

			element.Rect = new Rectangle( x, rect.Top, width, rect.Height );
			this.ChildElements.Add( element );
			return width;
		}
	}
}
