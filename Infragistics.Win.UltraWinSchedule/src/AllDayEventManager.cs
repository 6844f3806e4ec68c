using System;
using System.Drawing;
using System.Collections;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Manages the all day event area layout.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class is used internally by the UltraDayView when it is time to display all day
	/// events.  It arranges the all day events in rows and calculates the height of the all day event
	/// area, which expands or contracts according to how many rows are being used.</para>
	/// </remarks>
	internal class AllDayEventManager
	{
		/// <summary>
		/// Added to the measured text height of each event row and of the click-to-add indicator
		/// when the view style is not Office2007.
		/// </summary>
		private static readonly int ALL_DAY_EVENT_VERTICAL_PADDING = 2;
		private int highestRowIndexUsed = 0;
		private UltraDayView dayView = null;
		private ArrayList events = null;
		private ArrayList logicalColumnHelpers = null;
		private bool dirty = true;
		/// <summary>
		/// One slot per possible row. A value of 0 means the row is unused, and the area height
		/// skips such rows.
		/// </summary>
		private int[] rowHeights = new int[UltraDayView.MAX_ALL_DAY_EVENT_ROWS]; 
		private int visibleOwnersVersion = 0;
		/// <summary>
		/// A value of -1 means not yet measured. It is reset on every rebuild so a change in font
		/// or view style is picked up.
		/// </summary>
		private int clickToAddIndicatorHeight = -1;

		/// <summary>
		/// Initializes a new <see cref="AllDayEventManager"/>
		/// </summary>
		/// <param name="dayView"><see cref="dayView"/></param>
		internal AllDayEventManager( UltraDayView dayView )
		{
			this.dayView = dayView;
			this.logicalColumnHelpers = new ArrayList( 100 );
			this.events = new ArrayList( 10 );
			this.ResetRowHeights();
		}

		internal int AllDayEventAreaHeight
		{
			get 
			{
				// When all-day events are turned off the area takes up no height, including the
				// click-to-add indicator.
				if ( !this.dayView.CalendarInfo.AllowAllDayEvents )
					return 0;

				// The area is never shorter than DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT. For example,
				// two rows of 16 with padding P give P + 16 + P + 16 + P.
				int height;
				if ( this.TotalAllDayEventAreaRowsUsed < 1 )
					height = UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT;
				else
				{
					int totalHeight = AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;

					foreach ( int aRowHeight in this.rowHeights )
					{
						if ( aRowHeight <= 0 )
							continue;

						totalHeight += aRowHeight +
							AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;
					}

					if ( totalHeight < UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT )
						height = UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT;
					else
						height = totalHeight;
				}

				if ( this.dayView.ShowClickToAddIndicatorResolved )
					height += this.ClickToAddIndicatorHeight;

				return height;
			}
		}

		internal int ClickToAddIndicatorHeight
		{
			get
			{
				// Measured once and reused until a rebuild sets the cached value back to -1.
				if ( this.clickToAddIndicatorHeight == -1 )
				{
					#region Compute the heaight

					AppearanceData appData = new AppearanceData();
					AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor |
						AppearancePropFlags.FontData | AppearancePropFlags.TextHAlign |
						AppearancePropFlags.TextVAlign;
					Font font = new Font( DayView.AllDayEventUIElement.FONT_NAME, DayView.AllDayEventUIElement.FONT_SIZE );
					this.dayView.ResolveClickToAddIndicatorAppearance( ref appData, ref requestedProps, null, true );

					bool o2007 = this.dayView.ViewStyleResolved == ViewStyle.Office2007;
					// "Wj" covers both the tall letters and the letters that drop below the line,
					// so the height fits any text.
					Size size = this.dayView.MeasureString( appData, font, "Wj" );
					size.Height	+= o2007 ? 
						ScheduleDrawUtility.OFFICE2007_DAYVIEW_ALLDAYEVENT_HEIGHT_PADDING : ALL_DAY_EVENT_VERTICAL_PADDING;

					this.clickToAddIndicatorHeight = size.Height;

					font.Dispose();

					#endregion // Compute the heaight
				}

				return this.clickToAddIndicatorHeight;
			}
		}

		internal ArrayList Events
		{
			get 
			{ 
				// Reading Events runs the rebuild first, so callers always see rows laid out for
				// the current state.
				this.RebuildAllDayEventInfo();
				return this.events; 
			}
		}

		internal bool Dirty
		{
			get { return this.dirty; }
			set { this.dirty = value; }
		}

		/// <summary>
		/// Gives the y offset of targetRow inside the area: leading padding, then each earlier row
		/// plus its own padding. Row 0 gives just the padding. targetRow must not go past
		/// MAX_ALL_DAY_EVENT_ROWS.
		/// </summary>
		internal int GetHeightOfPreceedingRows( int targetRow )
		{
			this.RebuildAllDayEventInfo();
			
			int height = AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;
			for ( int i = 0; i < targetRow; i++ )
				height += this.rowHeights[ i ] + AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;

			return height; 
		}

		internal int GetRowHeight( int row )
		{
			this.RebuildAllDayEventInfo();
			// A row index of -1 or of MAX_ALL_DAY_EVENT_ROWS or higher throws here. Callers must
			// pass a row that was actually assigned.
			return this.rowHeights[ row ]; 
		}

		#region Private Functions

		private int TotalAllDayEventAreaRowsUsed
		{
			get
			{
				this.RebuildAllDayEventInfo();
				// highestRowIndexUsed is -1 when there are no events, so this returns 0.
				return this.highestRowIndexUsed + 1;
			}
		}

		private void RebuildAllDayEventInfo()
		{
			// The layout is rebuilt when marked dirty or when the visible owners collection has
			// changed, detected through its version number. Otherwise the cached layout is used.
			if ( this.dirty ||
				this.visibleOwnersVersion != this.dayView.CalendarInfo.VisibleOwners.Version ) 
			{
				// Store version number.
				//
				this.visibleOwnersVersion = this.dayView.CalendarInfo.VisibleOwners.Version;

				this.clickToAddIndicatorHeight = -1;

				// Reset row index
				//
				this.highestRowIndexUsed = -1;

				// Reset Holiday and Appointment events
				//
				this.events.Clear( );
				// Shrinks the list's storage back down after a large layout.
				this.events.Capacity = 10;

				// Reset available rows
				//
				this.ResetAvailableAllDayEventRows();

				// Reset row heights.
				//
				this.ResetRowHeights();

				// Store auto-create appointment.
				//
				Appointment autoCreate = this.dayView.AutoCreatedAppointment;

				for( int i = 0; i < this.dayView.VisibleDays.Count; i++ )
				{
					DateTime date = this.dayView.VisibleDays[i].Date;
					Day day = this.dayView.CalendarInfo.GetDay( date, false );

					// Only the auto create appointment should be allowed to
					// extend the logical days duration.
					// Holidays that start on the day after the logical day
					// shouldn't get displayed.
					//
					if ( autoCreate != null &&
						this.dayView.DisplayAppointmentInAllDayEventArea( autoCreate ) )
					{
						// This extent covers the visible date as a whole calendar day, or the
						// logical day when that differs, so that only an auto-created appointment
						// overlapping it is placed there.
						DateTime startTime = UltraCalendarInfo.ForceEarliestTimeOfDay( date );
						DateTime endTime   = UltraCalendarInfo.ForceLatestTimeOfDay( date );

						if (this.dayView.CalendarInfo.IsLogicalDayDifferent)
						{
							this.dayView.CalendarInfo.GetLogicalDayExtent(
								date, out startTime, out endTime );
						}

						if ( startTime <= autoCreate.EndDateTime &&
							endTime   >= autoCreate.StartDateTime )
						{
							this.AddEvent( autoCreate,
								i, // originating day
								date );
						}
					}

					if (day != null)
					{
						// Add Appointments
						//
						AppointmentsSubsetCollection appointments =	day.Appointments;
						foreach( Appointment appt in appointments )
						{
							if	( appt.VisibleResolved &&
								  this.dayView.DisplayAppointmentInAllDayEventArea( appt ) )
							{
								this.AddEvent( appt,
									i, // originating day
									date );
							}
						}

						// Add Holidays
						//
						HolidaysSubsetCollection holidays = 
							this.dayView.CalendarInfo.GetHolidaysInRange( 
							UltraCalendarInfo.ForceEarliestTimeOfDay( this.dayView.VisibleDays[i].Date ),
							UltraCalendarInfo.ForceLatestTimeOfDay( this.dayView.VisibleDays[i].Date ) );
						foreach( Holiday holiday in holidays )
						{
							this.AddEvent( holiday,
								i, // originating day
								date );
						}
						// The holiday subset is disposed after each day's enumeration.
						holidays.Dispose();
					}
				}

				// Loop through all events, setting the event's row index according 
				// to what has already been used.
				// 
				foreach ( AllDayEvent allDayEvent in this.events )
				{
					// Rows are given out in list order, first fit. That order comes from visible
					// day, then auto-create, then appointments, then holidays. An event that finds
					// no free row gets -1 and does not raise highestRowIndexUsed.
					allDayEvent.Row = this.GetNextAvailableAllDayEventRow( allDayEvent );

					// Store the highest row index that we've used so far.
					//
					this.highestRowIndexUsed = Math.Max( this.highestRowIndexUsed, allDayEvent.Row );
				}

				// Notify the scroll bars that they need to recalc due to the height of the
				// all day event area.
				//
				this.dayView.ResetTimeSlotScrollbarMetrics();

				// Cleared only at the end, so a rebuild that throws partway through is tried again
				// on the next access.
				this.dirty = false;
			}
		}

		/// <summary>
		/// This function adds the event to our internal AllDayEvent class which will 
		/// be enumerated.
		/// </summary>
		private void AddEvent( object eventToAdd, int originatingDay, DateTime date )
		{
			// Contained within, is the new one to add, check to see
			// if we already have an instance of an appointment in our
			// internally managed AllDayEvent which wraps the actual
			// event (appointment/holiday)
			//
			foreach ( AllDayEvent allDayEvent in this.events )
			{
				// Determine if the passed in appointment is the same as any
				// of those in the AllDayEvents list. This takes care of multi-resource appointments
				// not showing up multiple times when in resource mode and when the appointment spans
				// multiple days.
				//
				if ( allDayEvent.EventReference is Appointment && eventToAdd is Appointment )
				{
					Appointment appt1 = (Appointment)allDayEvent.EventReference;
					Appointment appt2 = (Appointment)eventToAdd;

					// Appointments are matched with IsSameAppointment rather than by reference, so
					// one appointment reported by several days or owners becomes a single event
					// that is stretched instead of duplicated.
					if ( ! appt1.IsSameAppointment( appt2 ) )
						continue;

					if ( originatingDay < this.dayView.VisibleDays.Count )
					{
						DateTime currentDate = this.dayView.VisibleDays[ originatingDay ].Date;

						// The end day is moved forward to each later visible day the appointment
						// covers, so it runs to its end or to the last visible day; an all-day
						// appointment's end at midnight does not cover that day.
						if ( allDayEvent.IsDateInRange( currentDate ) )
							allDayEvent.EndDay = originatingDay;
					}

					return;
				}
				else if ( allDayEvent.EventReference.Equals( eventToAdd ) )
				{
					// Update AllDayEvent LastDay with the date passed in.
					//
					allDayEvent.EndDay = originatingDay;

					// Exit Loop/Function
					//
					return;
				}
			}

			// Add the event to the interal list.
			//
			this.events.Add( new AllDayEvent( eventToAdd, originatingDay ) );
		}

		private int GetNextAvailableAllDayEventRow(AllDayEvent allDayEvent)
		{
			bool o2007 = this.dayView.ViewStyleResolved == ViewStyle.Office2007;

			// Row collisions are kept separate for each owner only when appointments are grouped
			// and more than one owner is visible. Holidays always collide across all columns.
			bool groupingByOwners = allDayEvent.EventReference is Appointment && 
				this.dayView.GroupingStyle != DayViewGroupingStyle.None &&
				this.dayView.CalendarInfo.VisibleOwners.Count > 1;

			Owner eventOwner = null;

			if ( groupingByOwners )
			{
				eventOwner = ( (Appointment)allDayEvent.EventReference ).Owner;
			}

			// Loop through all rows.
			//
			for ( int i = 0; i < UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
			{
				bool isAvailable = true;

				#region Check row for availability

				// A row is free only if no column that this event covers, among the columns
				// checked, already uses it.
				for ( int j = 0; j < logicalColumnHelpers.Count; j++ )
				{
					if ( groupingByOwners )
					{
						if ( this.dayView.GetOwnerAtLogicalColumn( j ) != eventOwner )
							continue;
					}

					if ( allDayEvent.IsDateInRange( this.dayView.GetDateAtLogicalColumn( j ) ) &&
						((LogicalColumnHelper)this.logicalColumnHelpers[ j ]).RowsUsed[ i ] ) // this row is being used.
					{
						isAvailable = false;
						break;
					}
				}

				#endregion // Check row for availability

				#region Set row

				if ( isAvailable )
				{
					#region Set row

					// Mark rows being used in concern of the event we are adding.
					//
					for ( int j = 0; j < logicalColumnHelpers.Count; j++ )
					{
						if ( groupingByOwners )
						{
							if ( this.dayView.GetOwnerAtLogicalColumn( j ) != eventOwner )
								continue;
						}

						if ( allDayEvent.IsDateInRange( this.dayView.GetDateAtLogicalColumn( j ) ) )
							((LogicalColumnHelper)this.logicalColumnHelpers[ j ]).RowsUsed[ i ] = true;
					}

					// Set height for this row
					//
					this.SetAllDayEventRowHeight( i, allDayEvent, o2007 );

					// Return the row.
					//
					return i;
					#endregion // Set row
				}

				#endregion // Set row
			}

			// There were no rows available, return a -1 for the row.
			//
			return -1;
		}

		private void SetAllDayEventRowHeight( int row, AllDayEvent allDayEvent, bool isOffice2007 )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.FontData;

			// Resolve appearance
			//
			this.dayView.ResolveAllDayEventAppearance( 
				allDayEvent.EventReference,
				ref appData,
				ref requestedProps );

			// Measure the text using the resolved font.
			//
			Size size;
			try
			{
				Font f = new Font( appData.FontData.Name, appData.FontData.SizeInPoints );
				// "Wy" measures the full height of the letters, including the parts that drop
				// below the line.
				size = this.dayView.MeasureString( appData, f, "Wy" );
				f.Dispose( );
			}
			catch 
			{	// in case the font was not a valid font, revert to the default
				Font f = new Font( DayView.AllDayEventUIElement.FONT_NAME, DayView.AllDayEventUIElement.FONT_SIZE );
				size = this.dayView.MeasureString( appData, f, "Wy" );
				f.Dispose( );
			}


			size.Height	+= isOffice2007 ? 
				ScheduleDrawUtility.OFFICE2007_DAYVIEW_ALLDAYEVENT_HEIGHT_PADDING : ALL_DAY_EVENT_VERTICAL_PADDING;

			// Set height.
			//
			allDayEvent.Height = size.Height;

			#region Set Row Height Member if Necessary

			// set the height of this row according to the largest one we have created.
			//
			if ( allDayEvent.Height > this.rowHeights[ row ] )
				this.rowHeights[ row ] = allDayEvent.Height;

			#endregion // Set Row Height Member if Necessary
		}
		

		/// <summary>
		/// Sets all of the logical column helpers'
		/// <see cref="LogicalColumnHelper.RowsUsed"/> BitArray elements to false.
		/// </summary>
		/// <remarks>
		/// <para class="body">This essentially resets all rows so the all day event manager can check for 
		/// vertical collisions of all day events correctly without having to deal with 
		/// previously used rows.</para>
		/// </remarks>
		private void ResetAvailableAllDayEventRows()
		{
			// Flag all rows as available.
			//
			int i;
			// The flags are cleared before the list is resized. New helpers start cleared, and
			// surplus helpers are removed from the end, so the list ends up holding exactly
			// LogicalColumnCount entries.
			for ( i = 0; i < this.logicalColumnHelpers.Count; i++ )
				((LogicalColumnHelper)(this.logicalColumnHelpers[i])).RowsUsed.SetAll( false );

			int columnCount = this.dayView.LogicalColumnCount;

			if ( columnCount < this.logicalColumnHelpers.Count )
				this.logicalColumnHelpers.RemoveRange( columnCount, this.logicalColumnHelpers.Count - columnCount );
			else if ( columnCount > this.logicalColumnHelpers.Count )
			{
				int increaseAmount = columnCount - this.logicalColumnHelpers.Count;
				LogicalColumnHelper[] columns = new LogicalColumnHelper[ increaseAmount ];
				
				for ( i = 0; i < columns.Length; i++ )
					columns[ i ] = new LogicalColumnHelper( );

				this.logicalColumnHelpers.AddRange( columns );
			}
		}

		private void ResetRowHeights()
		{
			for ( int i = 0; i < UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
				this.rowHeights[ i ] = 0;
		}

		#endregion // Private Functions
	}

	/// <summary>
	/// Stores the start time, end time and event reference (appointment/holiday).
	/// </summary>
	internal class AllDayEvent
	{
		#region Private Members

		private int startDay;
		private int endDay;
		private int row;
		private int height;
		private object allDayEvent;

		#endregion // Private Members

		#region Constructor

		internal AllDayEvent( object allDayEvent, int originatingDay )
		{
			this.allDayEvent = allDayEvent;
			this.startDay = originatingDay;
			this.endDay = originatingDay;
			// -1 means no row has been assigned yet.
			this.row = -1;
		}

		#endregion // Constructor

		#region Properties

		internal int StartDay
		{
			get { return this.startDay; }
			set { this.startDay = value; }
		}

		internal int EndDay
		{
			get { return this.endDay; }
			set { this.endDay = value; }
		}

		internal int Row
		{
			get { return this.row; }
			set { this.row = value; }
		}

		internal int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		internal int TotalDays
		{
			// Start and end are inclusive, so an event that starts and ends on the same day gives
			// 1.
			get { return ( this.endDay - this.startDay ) + 1; }
		}

		internal object EventReference
		{
			get { return this.allDayEvent; }
			set { this.allDayEvent = value; }
		}

		internal DateTime StartTime
		{
			get
			{
				if ( this.allDayEvent is Appointment ) 
				{
					Appointment appt = this.allDayEvent as Appointment;
					// When the logical day differs from the calendar day, the raw appointment
					// times are used without rounding to day boundaries.
					if ( (object)appt.CalendarInfo != null &&
						appt.CalendarInfo.IsLogicalDayDifferent )
					{
						return appt.StartDateTime;
					}

					if (((Appointment)this.allDayEvent).AllDayEvent)
					{
						return UltraCalendarInfo.ForceEarliestTimeOfDay(((Appointment)this.allDayEvent).StartDateTime);
					}

					return ((Appointment)this.allDayEvent).StartDateTime;
				}
				else if (this.allDayEvent is Holiday)
				{
					return UltraCalendarInfo.ForceEarliestTimeOfDay( ((Holiday)this.allDayEvent).StartDate );
				}

				// Only Appointment and Holiday references are supported. Any other type throws
				// here.
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_82"));
			}
		}

		internal DateTime EndTime
		{
			get
			{
				if ( this.allDayEvent is Appointment ) 
				{
					Appointment appt = this.allDayEvent as Appointment;
					if ( (object)appt.CalendarInfo != null &&
						appt.CalendarInfo.IsLogicalDayDifferent )
					{
						return appt.EndDateTime;
					}

					Appointment appointment = this.allDayEvent as Appointment; 
					if (appointment.AllDayEvent)
					{
						// If we are dealing with an all day event check to see if 
						// EndDateTime corresponds to midnight (DateTime.Date), if
						// so assume it represents one millisecond before midnight since
						// that was what was stipulated for
						// all-day event semantics
						if( appointment.EndDateTime == appointment.EndDateTime.Date && 
							appointment.StartDateTime != appointment.EndDateTime )
							return appointment.EndDateTime.AddMilliseconds( -1 );
						return UltraCalendarInfo.ForceLatestTimeOfDay( ((Appointment)this.allDayEvent).EndDateTime );
					}

					return ((Appointment)this.allDayEvent).EndDateTime;
				}
				else if (this.allDayEvent is Holiday)
				{
					return UltraCalendarInfo.ForceLatestTimeOfDay( ((Holiday)this.allDayEvent).EndDate );
				}

				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_82"));
			}
		}

		#endregion // Properties

		#region Methods

		internal bool IsDateInRange( DateTime date )
		{
			Appointment appt = this.EventReference as Appointment;

			// With a logical day in effect, the date counts as in range when the logical day built
			// from it overlaps the appointment.
			if ( appt != null && appt.CalendarInfo != null && appt.CalendarInfo.IsLogicalDayDifferent )
			{
				DateTime logicalDayStartTime = date;
				DateTime logicalDayEndTime = date;
				appt.CalendarInfo.GetLogicalDayExtent( date, out logicalDayStartTime, out logicalDayEndTime );
				return UltraCalendarInfo.DoDateRangesIntersect( logicalDayStartTime, logicalDayEndTime,
					appt.StartDateTime, appt.EndDateTime );
			}

			DateTime startTime = this.StartTime;
			DateTime endTime = this.EndTime;

			// If the start time and end time are the same, then an event can be a holiday 
			// that can start and end at any time during its day so simply grab the date DateTime part.
			if ( startTime == endTime )
				return date.Date == startTime.Date;
			else
				return date >= startTime.Date && date <= endTime;
		}

		#endregion // Methods
	}

	/// <summary>
	/// Auto-Created (internal class) used to record and reset the all day event rows in all visible
	/// days for a given AllDayEventManager (internal class).
	/// </summary>
	/// <remarks>
	/// <para class="body">This class stores a BitArray of all the rows possible in the 
	/// <see cref="DayView.AllDayEventAreaUIElement"/> so that when a flag is set to true, that means that
	/// the row is being used by an all day event.
	/// </para>
	/// </remarks>
	internal class LogicalColumnHelper
	{
		/// <summary>
		/// One flag per possible all-day row for a single logical column. Each flag is true while
		/// an event in this column uses that row.
		/// </summary>
		internal BitArray RowsUsed = new BitArray( UltraDayView.MAX_ALL_DAY_EVENT_ROWS );
	}
}
