using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A VisibleDay is an object that provides information about a visible day in a <see cref="UltraDayView"/>.  VisibleDay objects can only
	/// be accessed through the <see cref="VisibleDaysCollection"/> object available from the UltraDayView.
	/// </summary>
	public class VisibleDay : SubObjectBase, ISelectableItem
	{
		DateTime date;
		UltraDayView dayView = null;
		string text = string.Empty;

		/// <summary>
		/// A visible day holds its date as passed; callers are expected to pass a date with no time
		/// part, since lookups compare dates exactly.
		/// </summary>
		internal VisibleDay( UltraDayView dayView, DateTime date)
		{
			this.dayView = dayView;
			this.date = date;
		}

		/// <summary>
		/// Returns a filtered appointments collection representing appointments that occur within the time
		/// slot on the visible day.
		/// </summary>
		public AppointmentsSubsetCollection GetAppointments( TimeSlot timeSlot )
		{
			return this.GetAppointments( timeSlot.StartTime, timeSlot.EndTime );
		}

		/// <summary>
		/// Returns a filtered appointments collection representing appointments that occur within the supplied
		/// start and end times on the visible day.
		/// </summary>
		public AppointmentsSubsetCollection GetAppointments( DateTime startTime, DateTime endTime )
		{
			DateTime start, end;

			if( startTime <= endTime )
			{
				// Seconds are dropped, e.g. 09:30:45 becomes 09:30:00 on this date.
				start = new DateTime( this.date.Year, this.date.Month, this.date.Day, startTime.Hour, startTime.Minute, 0 );
				end = new DateTime( this.date.Year, this.date.Month, this.date.Day, endTime.Hour, endTime.Minute, 0 );
			}
			else
			{
				start = new DateTime( this.date.Year, this.date.Month, this.date.Day, endTime.Hour, endTime.Minute, 0 );
				end = new DateTime( this.date.Year, this.date.Month, this.date.Day, startTime.Hour, startTime.Minute, 0 );
			}

			return new AppointmentsSubsetCollection( this.dayView.CalendarInfo, start, end, false );
		}

		/// <summary>
		/// The UltraDayView control to which this VisibleDay belongs.
		/// </summary>
		[Browsable( false ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDayView Control
		{
			get { return this.dayView; }
		}

		/// <summary>
		/// The day on which the visible day falls.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ LocalizedDescription( "LD_VisibleDay_P_Day" )]
		[ LocalizedCategory( "LC_Data" )]
		public Day Day
		{
			// Passing true to GetDay is expected to supply a Day even when none is cached yet.
			get { return dayView.CalendarInfo.GetDay( this.date, true ); }
		}

		/// <summary>
		/// The date of the visible day.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ LocalizedDescription( "LD_VisibleDay_P_Date" )]
		[ LocalizedCategory( "LC_Data" )]
		public DateTime Date
		{
			get { return this.date;}
		}

		/// <summary>
		/// The text to be presented in the visible day header element.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ LocalizedDescription( "LD_VisibleDay_P_Text" )]
		[ LocalizedCategory( "LC_Appearance" )]
		public string Text
		{
			get {  return this.text; }
			set 
			{ 
				// Unchanged text skips the header repaint and change notification.
				if ( value != this.text )
				{
					this.text = value;

					DayHeaderUIElement ele = this.HeaderUIElement;

					// The header element is absent until the control has a UI element tree, so
					// repainting is skipped then.
					if ( null != ele )
						ele.DirtyChildElements( true );

					NotifyPropChange( PropertyIds.Text );
				}
			}
		}

		internal Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement HeaderUIElement
		{
			get
			{
				if ( null == Control.UIElement )
					return null;

				return Control.UIElement.GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement ), this ) as Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				return true;
			}
		}
		bool ISelectableItem.IsTabStop
		{
			get
			{
				return true;
			}
		}
		bool ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}
		bool ISelectableItem.IsSelected
		{
			get
			{
				// Selection is looked up by date, so a day counts as selected whenever its date is
				// in the control's selected visible days.
				return this.dayView.SelectedVisibleDays.Exists( this.Date );
			}
		}
	}
}
