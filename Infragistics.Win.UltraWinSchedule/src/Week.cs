using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A Week is an object that provides information about a single
	/// week, including activity on that week, the enabled 
	/// setting and the weekDate as well as the weekNumber and yearNumber. 
	/// UltraCalendarInfo objects can be used to generate a month or year calendar
	/// as well as populating the calendar with activity.
	/// </summary>
	/// <see cref="UltraCalendarInfo"/>
	[Serializable]
	public class Week : SubObjectBase, ISerializable, ISelectableItem
	{
		private UltraCalendarInfo owningCalendarInfo = null;
		private Year owningYear = null;

		/// <summary>
		/// Valid range is checked in the constructor against the owning year.
		/// </summary>
		private int week = 0; // between 1 and yearInfo.WeeksInYear

		private AppointmentsSubsetCollection appointments = null;
		private HolidaysSubsetCollection holidays = null;
		private NotesSubsetCollection notes = null;

		private const bool	enabledDefault = true;

		private bool enabled = enabledDefault;

		// Make a copy of the first date of the week since it can get computed repeatedly.
		// 
		private int weekVersion = -1;
		private DateTime firstDate = firstDateDefault;
		private static DateTime firstDateDefault = new DateTime( 0 );

		internal static readonly bool supportsTabStop = false;
		internal static readonly bool supportsDragging = false;

		// The max value ticks as MaxValue with the day minus one set to 00:00:00. 
		// Any value above this must have had days added.
		private static readonly long FirstDateMaxTicks = DateTime.MaxValue.Date.AddDays( -1 ).Ticks;
		
		private WeekSelectableItemProxy weekSelectableItemProxy = null;
		private bool wasInitializeEventInvoked = false;



		/// <summary>
		/// Constructs a new Week object and gives it a parent calendar.
		/// </summary>
		/// <param name="owningCalendarInfo">
		/// The parent calendar that the week is a part of.
		/// </param>
		/// <param name="owningYear">
		/// The year that the week belongs to.
		/// </param>
		/// <param name="week">
		/// The number of the week.
		/// </param>
		internal Week( UltraCalendarInfo owningCalendarInfo, Year owningYear, int week )
		{
			// set the object's parent, month info and weekInMonth
			this.owningCalendarInfo = owningCalendarInfo;

			// The number is validated before storing the year, so an invalid week throws without
			// changing state.
			if ( false == owningCalendarInfo.IsWeekNumberValid( week, owningYear.YearNumber ) )
			{
				string msg = owningCalendarInfo.WeekDoesNotExistErrorString( week, owningYear.YearNumber );
				throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_49"), msg );
			}

			this.owningYear = owningYear;
			this.week = week;

			// initialize the week properties
			this.Reset(  );
		}

		/// <summary>
		/// A call to the Reset method will clear out all local settings on the object.
		/// </summary>
		public void Reset(  )
		{
			this.Reset( false );
		}

		/// <summary>
		/// Passing true also lets the initialize event fire again.
		/// </summary>
		internal void Reset( bool resetInitializedFlag )
		{
			this.ResetEnabled( );
			this.ResetTag( );

			if ( resetInitializedFlag )
				this.wasInitializeEventInvoked = false;
		}


		#region Deserialization Constructor

		/// <summary>
		/// Initializes a new instance of the Week class from serialized data.
		/// </summary>
		protected Week( SerializationInfo info, StreamingContext context )
		{
			// Step 1: Initialize all the member fields with the default values.
			//
			this.owningCalendarInfo = null;
			this.owningYear = null;

			this.week = 0;
			this.appointments = null;
			this.holidays = null;
			this.notes = null;
			
			// Initialize the cached fields.
			// 
			this.weekVersion = -1;
			this.firstDate = Week.firstDateDefault;

			this.weekSelectableItemProxy = null;
        
			this.wasInitializeEventInvoked = false;


			// Defaults are applied before reading entries so missing entries keep their default.
			this.Reset(  );

			// Step 2: Iterate over the serialization info and set the
			// member variables of the class to values obtained from it.
			//
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					
					case "Enabled":
						this.enabled = (bool) Utils.DeserializeProperty( entry, typeof( bool) , this.enabled );
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
					case "WeekNumber":

						this.week = (int)Utils.DeserializeProperty( entry, typeof( int ), this.week );
						break;
				}
			}
		}

		#endregion //Deserialization Constructor

		#region Serialization Methods/Properties

		#region GetObjectData

		/// <summary>
		/// ISerializable interface - used for serialization/deserialization of Week object.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The following statements serialize all of the member variables.
			
			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty( info, "Enabled", Enabled );

			this.SerializeTag( info );

			Utils.SerializeProperty( info, "WeekNumber", this.week );
		}

		#endregion // GetObjectData

		#region InitCalendarInfo

		internal void InitCalendarInfo( UltraCalendarInfo owningCalendarInfo, Year owningYear )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningYear = owningYear;
		}

		#endregion // InitCalendarInfo

		#region ShouldSerialize

		/// <summary>
		/// Returns part of Serialization logic.
		/// </summary>
		internal bool ShouldSerialize(  )
		{
			return this.ShouldSerializeEnabled(  ) 
				|| this.ShouldSerializeTag( );
		}

		#endregion // ShouldSerialize

		#endregion //Serialization Methods/Properties

		#region Public Methods/Properties



		#region Appointments

		/// <summary>
		/// A FilteredAppointmentsCollection that provides access to all of the appointments for the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_Week_P_Appointments" ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		public AppointmentsSubsetCollection Appointments
		{
			get
			{
				
				// Handle the situation of when the logical day has changed.
				// 
				if ( null != this.appointments 
					&& this.appointments.LogicalDayVersion != this.owningCalendarInfo.LogicalDayVersion )
				{
					this.appointments.Dispose( );
					this.appointments = null;
				}

				if ( null == this.appointments )
				{
					// Pass on the times to the AppointmentsSubsetCollection instead of
					// only dates. That way AppointmentsSubsetCollection can filter on
					// the times of the first date and the last date.
					// 
					DateTime startTime = this.FirstDate;
					DateTime endTime = this.LastDate;

					// Recognize the items in the logical day.
					// 
					if ( null != this.owningCalendarInfo && this.owningCalendarInfo.IsLogicalDayDifferent )
					{
						this.owningCalendarInfo.ApplyLogicalDayOffset( ref startTime );

						DateTime tmpVar;

						this.owningCalendarInfo.GetLogicalDayExtent( endTime, out tmpVar, out endTime );
					}
    
					this.appointments = new AppointmentsSubsetCollection( this.owningCalendarInfo, startTime, endTime, true );
				}

				return this.appointments;
			}
		}
		#endregion //Appointments

		#region Holidays

		/// <summary>
		/// A FilteredHolidaysCollection that provides access to all of the holidays for the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_Week_P_Holidays" ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		public HolidaysSubsetCollection Holidays
		{
			get
			{

				// Unlike appointments, holidays and notes are cached once and not rebuilt on
				// logical day changes.
				if ( null == this.holidays )
					// Pass in the exact start date and time and then last date and time to the holidays.
					// 
					this.holidays = new HolidaysSubsetCollection( this.owningCalendarInfo, this.FirstDate, this.LastDate );

				return this.holidays; 
			}
		}
		#endregion //Holidays

		#region Notes

		/// <summary>
		/// A FilteredNotesCollection that provides access to all of the notes for the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_Week_P_Notes" ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		public NotesSubsetCollection Notes
		{
			get 
			{ 
				if ( null == this.notes )
					// The parameters that need to be passed in are first date and last date.
					// 
					this.notes = new NotesSubsetCollection( this.owningCalendarInfo, this.FirstDate, this.LastDate );

				return this.notes; 
			}
		}

		#endregion //Notes

		#region WeekNumber

		/// <summary>
		/// The number of this Week within a Year object.
		/// NOTE: Starts with 1.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public int WeekNumber
		{
			get { return this.week; }
		}

		#endregion //WeekNumber

		#region Enabled

		/// <summary>
		/// Gets or sets a flag that specifies whether the week is
		/// enabled or not. Being enabled is actually a fairly complex
		/// set of business logic used to determine whether a specific
		/// entity is enabled (like a week). The following objects are taken
		/// into consideration when defining whether a given week is enabled:
		/// UltraCalendarInfo, Year and Week objects.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_Week_P_Enabled" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public bool Enabled
		{
			get { return this.enabled; }
			
			set
			{
				if ( value != this.enabled )
				{
					this.enabled = value;

					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

		/// <summary>
		/// Returns/Sets a boolean value indicating whether to persist the 'Enabled' property.
		/// </summary>
		protected bool ShouldSerializeEnabled( )
		{
			// Only a value other than true is persisted.
			return enabled != enabledDefault;
		}

		/// <summary>
		/// Method used to reset the 'Enabled' property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEnabled( )
		{
			this.Enabled = enabledDefault;
		}
		#endregion //Enabled

		#region HasActivity

		/// <summary>
		/// Returns true if the week has activity, if it has appointments, holidays
		/// or notes in which case it will return true, otherwise it will return false.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasActivity
		{
			get	
			{
				// Reading this creates all three subset collections if they were not built yet.
				return ( this.Appointments.Count > 0 || this.Holidays.Count > 0 || this.Notes.Count > 0 );
			}
		}

		#endregion //HasActivity

		#region FirstDate
		
		/// <summary>
		/// Returns the first date of the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public DateTime FirstDate
		{
			get
			{

				// Update the first date of the week only if the corresponding week version has changed
				// or if the firstDate hasn't been computed once.
				// 
				if ( this.weekVersion != owningCalendarInfo.WeekVersion || Week.firstDateDefault == this.firstDate )
				{
					// Compute the first date.
					//
					this.firstDate = this.owningCalendarInfo.GetDateForFirstDayOfWeek( this.week, this.owningYear.YearNumber );
				}

				return this.firstDate;
			}
		}
		#endregion // FirstDate

		#region LastDate
		
		/// <summary>
		/// Returns the last date of the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public DateTime LastDate
		{
			// Adding 6 days to a first date near DateTime.MaxValue would wrap over,
			// so MaxValue is returned in that case.
			//
			get
			{
				// E.g. a first date a week before the end of DateTime yields its date plus six
				// days; one too close returns MaxValue instead of overflowing.
				if ( this.FirstDate.Ticks < FirstDateMaxTicks )
					return this.FirstDate.AddDays( 6 );

				return DateTime.MaxValue;
			}
		}
		#endregion // LastDate

		#region EnabledResolved
	
		/// <summary>
		/// Returns the resoved enabled state for the item.  The following objects
		/// are taken into consideration when resolving a given week's 
		/// enabled state: UltraCalendarInfo, Year and Week objects.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_Week_P_EnabledResolved" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool EnabledResolved
		{
			get
			{
				return this.owningCalendarInfo.IsWeekEnabled( this.week, this.owningYear.YearNumber );
			}
		}
		#endregion //EnabledResolved

		#region Year

		/// <summary>
		/// The Year object to which the week belongs.
		/// </summary>
		public Year Year
		{
			get
			{
				return this.owningYear;
			}
		}

		#endregion //Year

		#endregion //Public Methods/Properties

		#region ISelectableItem Members

		bool ISelectableItem.IsTabStop
		{
			get
			{
				return Week.supportsTabStop;
			}
		}

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return Week.supportsDragging;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				// Disabled weeks cannot be selected.
				return this.EnabledResolved;
			}
		}

		bool ISelectableItem.IsSelected
		{
			get
			{
				if ( false == this.EnabledResolved )
					return false;

				// Uses the main selected ranges; the alternate ranges are reached through
				// AlternateSelectableItem.
				return this.IsSelectedHelper( this.owningCalendarInfo.SelectedDateRanges );
			}
		}

		#endregion

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.GetType().Name + " {WeekNumber = "
				+ this.WeekNumber.ToString(  )
				+ "}";
		}


		internal bool WasInitializeEventInvoked
		{
			get	{ return this.wasInitializeEventInvoked; }
			set { this.wasInitializeEventInvoked = value; }
		}


		#region VerifyInitializeEventWasInvoked




		internal void VerifyInitializeEventWasInvoked( )
		{
			if ( false == this.wasInitializeEventInvoked )
			{
				if ( null != this.owningCalendarInfo )
				{
					// Flagged before firing so a handler reading this week cannot raise the event
					// again.
					this.wasInitializeEventInvoked = true;
					this.owningCalendarInfo.FireInitializeWeek( new InitializeWeekEventArgs( this ) );
				}
			}
		}

		#endregion // VerifyInitializeEventWasInvoked


		#region IsSelectedInControl

		/// <summary>
		/// Returns whether all days of the week are selected in the date ranges used by the specified control.
		/// </summary>
		public bool IsSelectedInControl( UltraScheduleControlBase control )
		{
			if ( null==control )
				return false;

			if ( control.UseAlternateSelectedDateRanges )
			{
				return this.IsSelectedHelper( this.owningCalendarInfo.AlternateSelectedDateRanges );
			}
			else
			{
				return this.IsSelectedHelper( this.owningCalendarInfo.SelectedDateRanges );
			}
		}

		#endregion
	
		/// <summary>
		/// True only when all seven days from the first date are in the given ranges.
		/// </summary>
		internal bool IsSelectedHelper( SelectedDateRanges selectedDateRanges )
		{
			DateTime firstDate = this.FirstDate;

			for ( int i = 0; i < 7; i++ )
			{
				if ( false == selectedDateRanges.Exists( firstDate, false ) )
					return false;

				firstDate = firstDate.AddDays( 1 );
			}

			return true;
		}

		internal UltraCalendarInfo CalendarInfo
		{
			get
			{ 
				return this.owningCalendarInfo;
			}
		}

		#region AlternateSelectableItem

		/// <summary>
		/// An ISelectableItem that represents this object in the alternate selected date
		/// ranges of the calendar info.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public ISelectableItem AlternateSelectableItem
		{
			get
			{
				// Created once and reused so the alternate ranges always see the same item for
				// this week.
				if ( null == this.weekSelectableItemProxy )
					this.weekSelectableItemProxy = new WeekSelectableItemProxy( this );

				return this.weekSelectableItemProxy;
			}
		}

		#endregion // AlternateSelectableItem

	}

	/// <summary>
	/// WeekSelectableItemProxy class serves as a proxy to the week selectable item.
	/// We don't want multiple ISelectableItem objects to represent a single day
	/// so SelectedDateRanges will contain the same Week object. Instead of creating
	/// a duplicate ISelectableItem object such as WeekSelectableItem where day 
	/// selectable item class will hold onto a Week object, this class will serve as 
	/// a proxy to the Week object.
	/// </summary>
	public class WeekSelectableItemProxy : ISelectableItem
	{
		private Week week = null;

		internal WeekSelectableItemProxy( Week week )
		{ 
			this.week = week;
		}

		/// <summary>
		/// Returns the Week object that belongs to this selectable item proxy.
		/// </summary>
		public Week Week
		{ 
			get { return this.week; }
		}

		bool ISelectableItem.IsTabStop
		{
			get
			{
				return Infragistics.Win.UltraWinSchedule.Week.supportsTabStop;
			}
		}

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return Infragistics.Win.UltraWinSchedule.Week.supportsDragging;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				return this.week.EnabledResolved;
			}
		}

		/// <summary>
		/// Same rules as Week, checked against the alternate selected date ranges.
		/// </summary>
		bool ISelectableItem.IsSelected
		{
			get
			{
				if ( false == this.week.EnabledResolved )
					return false;

				return this.week.IsSelectedHelper( this.week.CalendarInfo.AlternateSelectedDateRanges );
			}
		}
	}
}
