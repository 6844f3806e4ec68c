// Stand-in for Infragistics' UltraWinSchedule: the data side of UltraCalendarInfo (its appointments,
// owners, notes, holidays, days of the week, months, weeks, the logical day, the work-day times and
// the lookups over them) that UltraWinSchedule calls. Written from UltraWinSchedule's callers: collections hold their items,
// lookups search them, versions are bumped when what they stand for changes, events fire.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraCalendarInfo
	{
		/// <summary>The work day starts at 8:00 and ends at 17:00 unless a day of the week says otherwise.</summary>
		internal static readonly DateTime workDayStartTimeDefault = DateTime.MinValue.AddHours( 8 );
		internal static readonly DateTime workDayEndTimeDefault = DateTime.MinValue.AddHours( 17 );

		private AppointmentsCollection appointments;
		private OwnersCollection owners;
		private VisibleOwnersCollection visibleOwners;
		private NotesCollection notes;
		private HolidaysCollection holidays;
		private DaysOfWeekCollection daysOfWeek;
		private MonthsOfYearCollection monthsOfYear;
		private SelectedAppointmentsCollection selectedAppointments;
		private SelectedNotesCollection selectedNotes;
		private SelectedHolidaysCollection selectedHolidays;
		private SelectedDateRanges alternateSelectedDateRanges;
		private Dictionary<int, Year> years = new Dictionary<int, Year>();
		private TimeSpan logicalDayOffset = TimeSpan.Zero;
		private TimeSpan logicalDayDuration = TimeSpan.FromDays( 1 );
		private int logicalDayVersion;
		private int weekVersion;
		private int minDateMaxDateVersion;
		private SelectType selectTypeActivity = SelectType.Extended;
		private bool allowAllDayEvents = true;
		private bool allowRecurringAppointments = true;
		private Form dialogOwner;
		private Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellCheckerForActivityDescription;
		private Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellCheckerForAppointmentSubject;
		private string styleSetName;
		private bool useAppStyling = true;
		private bool isDisposed;

		/// <summary>Occurs when a week is first used, so that its properties can be set.</summary>
		public event InitializeWeekEventHandler InitializeWeek;
		/// <summary>Occurs when the appointment dialog validates the appointment it edits.</summary>
		public event EventHandler<ValidateAppointmentEventArgs> ValidateAppointment;
		/// <summary>Occurs after an occurrence or a whole series of a recurring appointment was deleted.</summary>
		public event EventHandler<AfterRecurringAppointmentDeletedEventArgs> AfterRecurringAppointmentDeleted;
		/// <summary>Occurs before the recurrence dialog is shown for an appointment.</summary>
		public event EventHandler<DisplayAppointmentRecurrenceDialogEventArgs> BeforeDisplayAppointmentRecurrenceDialog;
		/// <summary>Occurs after the appointment dialog of an appointment was closed.</summary>
		public event EventHandler<AppointmentEventArgs> AfterCloseAppointmentDialog;
		/// <summary>Raised (for the views) when a property of the calendar info or of its items changes.</summary>
		public event CalendarInfoChangedEventHandler CalendarInfoChanged;

		#region Collections

		public AppointmentsCollection Appointments
		{
			get
			{
				if ( this.appointments == null )
					this.appointments = new AppointmentsCollection( this );
				return this.appointments;
			}
		}

		public OwnersCollection Owners
		{
			get
			{
				if ( this.owners == null )
					this.owners = new OwnersCollection( this );
				return this.owners;
			}
		}

		public VisibleOwnersCollection VisibleOwners
		{
			get
			{
				if ( this.visibleOwners == null )
					this.visibleOwners = new VisibleOwnersCollection( this );
				return this.visibleOwners;
			}
		}

		public NotesCollection Notes
		{
			get
			{
				if ( this.notes == null )
					this.notes = new NotesCollection( this );
				return this.notes;
			}
		}

		public HolidaysCollection Holidays
		{
			get
			{
				if ( this.holidays == null )
					this.holidays = new HolidaysCollection( this );
				return this.holidays;
			}
		}

		public DaysOfWeekCollection DaysOfWeek
		{
			get
			{
				if ( this.daysOfWeek == null )
					this.daysOfWeek = new DaysOfWeekCollection( this );
				return this.daysOfWeek;
			}
		}

		public MonthsOfYearCollection MonthsOfYear
		{
			get
			{
				if ( this.monthsOfYear == null )
					this.monthsOfYear = new MonthsOfYearCollection( this );
				return this.monthsOfYear;
			}
		}

		public SelectedAppointmentsCollection SelectedAppointments
		{
			get
			{
				if ( this.selectedAppointments == null )
					this.selectedAppointments = new SelectedAppointmentsCollection( this );
				return this.selectedAppointments;
			}
		}

		public SelectedNotesCollection SelectedNotes
		{
			get
			{
				if ( this.selectedNotes == null )
					this.selectedNotes = new SelectedNotesCollection( this );
				return this.selectedNotes;
			}
		}

		public SelectedHolidaysCollection SelectedHolidays
		{
			get
			{
				if ( this.selectedHolidays == null )
					this.selectedHolidays = new SelectedHolidaysCollection( this );
				return this.selectedHolidays;
			}
		}

		/// <summary>The date ranges selected in the views that keep a selection of their own.</summary>
		internal SelectedDateRanges AlternateSelectedDateRanges
		{
			get
			{
				if ( this.alternateSelectedDateRanges == null )
					this.alternateSelectedDateRanges = new SelectedDateRanges( this );
				return this.alternateSelectedDateRanges;
			}
		}

		#endregion // Collections

		#region Behaviour properties

		public SelectType SelectTypeActivity
		{
			get { return this.selectTypeActivity; }
			set { this.selectTypeActivity = value; }
		}

		public bool AllowAllDayEvents
		{
			get { return this.allowAllDayEvents; }
			set { this.allowAllDayEvents = value; }
		}

		public bool AllowRecurringAppointments
		{
			get { return this.allowRecurringAppointments; }
			set { this.allowRecurringAppointments = value; }
		}

		/// <summary>The form that owns the dialogs the calendar info shows.</summary>
		[Browsable( false )]
		public Form DialogOwner
		{
			get { return this.dialogOwner; }
			set { this.dialogOwner = value; }
		}

		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellCheckerForActivityDescription
		{
			get { return this.spellCheckerForActivityDescription; }
			set { this.spellCheckerForActivityDescription = value; }
		}

		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellCheckerForAppointmentSubject
		{
			get { return this.spellCheckerForAppointmentSubject; }
			set { this.spellCheckerForAppointmentSubject = value; }
		}

		public string StyleSetName
		{
			get { return this.styleSetName; }
			set { this.styleSetName = value; }
		}

		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; }
		}

		internal bool IsDisposed { get { return this.isDisposed; } }

		internal new bool DesignMode { get { return base.DesignMode; } }

		protected override void Dispose( bool disposing )
		{
			this.isDisposed = true;
			base.Dispose( disposing );
		}

		#endregion // Behaviour properties

		#region Versions

		internal int LogicalDayVersion { get { return this.logicalDayVersion; } }

		internal int WeekVersion { get { return this.weekVersion; } }

		internal int MinDateMaxDateVersion { get { return this.minDateMaxDateVersion; } }

		/// <summary>Called when a property or an item changes: tells the views.</summary>
		internal void NotifyCalendarInfoChanged( PropChangeInfo propChange )
		{
			this.OnChanged();
			CalendarInfoChangedEventHandler handler = this.CalendarInfoChanged;
			if ( handler != null )
				handler( this, new CalendarInfoChangedEventArgs( propChange ) );
		}

		#endregion // Versions

		#region Logical day

		/// <summary>How far after midnight a logical day begins.</summary>
		public TimeSpan LogicalDayOffset
		{
			get { return this.logicalDayOffset; }
			set
			{
				if ( this.logicalDayOffset == value )
					return;
				this.logicalDayOffset = value;
				this.logicalDayVersion++;
				this.OnChanged();
			}
		}

		/// <summary>How long a logical day lasts.</summary>
		public TimeSpan LogicalDayDuration
		{
			get { return this.logicalDayDuration; }
			set
			{
				if ( this.logicalDayDuration == value )
					return;
				this.logicalDayDuration = value;
				this.logicalDayVersion++;
				this.OnChanged();
			}
		}

		/// <summary>True when the logical day is not the calendar day (midnight to midnight).</summary>
		internal bool IsLogicalDayDifferent
		{
			get { return this.logicalDayOffset != TimeSpan.Zero || this.logicalDayDuration != TimeSpan.FromDays( 1 ); }
		}

		internal void ApplyLogicalDayOffset( ref DateTime date )
		{
			date = date.Add( this.logicalDayOffset );
		}

		/// <summary>The first and last moment of the logical day of the date.</summary>
		internal void GetLogicalDayExtent( DateTime date, out DateTime start, out DateTime end )
		{
			this.GetLogicalDayExtent( date, out start, out end, true );
		}

		/// <summary>The first and the last moment of the logical day of the date; with
		/// inclusiveEnd false the end is the first moment after the logical day.</summary>
		internal void GetLogicalDayExtent( DateTime date, out DateTime start, out DateTime end, bool inclusiveEnd )
		{
			start = date.Date;
			if ( DateTime.MaxValue - start > this.logicalDayOffset )
				start = start.Add( this.logicalDayOffset );

			end = DateTime.MaxValue - start > this.logicalDayDuration ? start.Add( this.logicalDayDuration ) : DateTime.MaxValue;
			if ( inclusiveEnd && end != DateTime.MaxValue && end > start )
				end = end.AddTicks( -1 );
		}

		/// <summary>True when the time of day of the date lies in the logical day.</summary>
		internal bool DoesDateIntersectWithAnyLogicalDay( DateTime date )
		{
			if ( this.logicalDayDuration >= TimeSpan.FromDays( 1 ) )
				return true;

			TimeSpan sinceStart = date.TimeOfDay - this.logicalDayOffset;
			while ( sinceStart < TimeSpan.Zero )
				sinceStart += TimeSpan.FromDays( 1 );
			while ( sinceStart >= TimeSpan.FromDays( 1 ) )
				sinceStart -= TimeSpan.FromDays( 1 );

			return sinceStart <= this.logicalDayDuration;
		}

		#endregion // Logical day

		#region Date helpers

		/// <summary>The time of day of the date, on the first day of the calendar.</summary>
		internal static DateTime RemoveDate( DateTime date )
		{
			return DateTime.MinValue.Add( date.TimeOfDay );
		}

		internal static DateTime RemoveTime( DateTime date )
		{
			return date.Date;
		}

		internal static DateTime ForceEarliestTimeOfDay( DateTime date )
		{
			return date.Date;
		}

		internal static DateTime ForceLatestTimeOfDay( DateTime date )
		{
			if ( date.Date == DateTime.MaxValue.Date )
				return DateTime.MaxValue;
			return date.Date.AddDays( 1 ).AddTicks( -1 );
		}

		/// <summary>True when the two ranges share a moment (a range that ends where the other
		/// starts does not count, unless both start together).</summary>
		internal static bool DoDateRangesIntersect( DateTime start1, DateTime end1, DateTime start2, DateTime end2 )
		{
			if ( start1 == start2 )
				return true;
			return start1 < end2 && start2 < end1;
		}

		/// <summary>Fills the list with the times of day, every half hour, as the dialogs list them.</summary>
		internal static void PopulateListWithAppointmentTimes( UltraCalendarInfo calendarInfo, ArrayList list )
		{
			DateTime time = DateTime.MinValue;
			for ( int i = 0; i < 48; i++ )
			{
				list.Add( time.AddMinutes( 30 * i ).ToShortTimeString() );
			}
		}

		#endregion // Date helpers

		#region Days, weeks, months, years

		/// <summary>True when the date lies between MinDate and MaxDate and its day and day of the week are enabled.</summary>
		public bool IsDateEnabled( DateTime date )
		{
			if ( date.Date < this.MinDate || date.Date > this.MaxDate )
				return false;
			if ( !this.DaysOfWeek[ date.DayOfWeek ].Enabled )
				return false;
			Day day = this.GetDay( date, false );
			return day == null || day.Enabled;
		}

		internal bool IsDateDisabled( DateTime date )
		{
			return !this.IsDateEnabled( date );
		}

		/// <summary>True when a visible appointment, holiday or note falls on the date.</summary>
		internal bool DoesDateRangeHaveVisibleActivity( DateTime date )
		{
			DateTime start, end;
			this.GetLogicalDayExtent( date, out start, out end );
			foreach ( Appointment appointment in this.GetAppointmentsInRange( start, end ) )
			{
				if ( appointment.VisibleResolved )
					return true;
			}
			foreach ( Holiday holiday in this.GetHolidaysInRange( date.Date, ForceLatestTimeOfDay( date ) ) )
			{
				if ( holiday.Visible )
					return true;
			}
			foreach ( Note note in this.GetNotesInRange( date.Date, ForceLatestTimeOfDay( date ) ) )
			{
				if ( note.VisibleResolved )
					return true;
			}
			return false;
		}

		/// <summary>The Year object of the year number, created on first use.</summary>
		public Year GetYear( int year )
		{
			Year y;
			if ( !this.years.TryGetValue( year, out y ) )
			{
				y = new Year( this, year );
				this.years.Add( year, y );
			}
			return y;
		}

		public Month GetMonth( DateTime date )
		{
			return this.GetMonth( date.Month, date.Year );
		}

		public Month GetMonth( int month, int year )
		{
			return this.GetYear( year ).GetMonth( month );
		}

		/// <summary>The Week that holds the date.</summary>
		public Week GetWeek( DateTime date )
		{
			int year = date.Year;
			int week = this.GetWeekNumber( date );
			return this.GetYear( year ).GetWeek( week );
		}

		private System.DayOfWeek FirstDayOfWeek
		{
			get { return CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek; }
		}

		/// <summary>The number of the week of its year that holds the date; week 1 holds the 1st of January.</summary>
		internal int GetWeekNumber( DateTime date )
		{
			return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear( date, CalendarWeekRule.FirstDay, this.FirstDayOfWeek );
		}

		/// <summary>The number of weeks of the year (the week of the 31st of December).</summary>
		internal int GetWeeksInYear( int year )
		{
			return this.GetWeekNumber( new DateTime( year, 12, 31 ) );
		}

		internal bool IsWeekNumberValid( int week, int year )
		{
			return year >= 1 && year <= 9999 && week >= 1 && week <= this.GetWeeksInYear( year );
		}

		internal string WeekDoesNotExistErrorString( int week, int year )
		{
			return string.Format( "Week {0} does not exist in the year {1}.", week, year );
		}

		/// <summary>The first date of the week (a day of the previous year for week 1 that starts in it).</summary>
		internal DateTime GetDateForFirstDayOfWeek( int week, int year )
		{
			DateTime first = new DateTime( year, 1, 1 );
			int back = ( 7 + (int)first.DayOfWeek - (int)this.FirstDayOfWeek ) % 7;
			if ( first.Ticks > TimeSpan.TicksPerDay * back )
				first = first.AddDays( -back );
			return first.AddDays( 7 * ( week - 1 ) );
		}

		/// <summary>True when a day of the week lies between MinDate and MaxDate.</summary>
		internal bool IsWeekEnabled( int week, int year )
		{
			DateTime first = this.GetDateForFirstDayOfWeek( week, year );
			DateTime last = first.AddDays( 6 );
			return first <= this.MaxDate && last >= this.MinDate;
		}

		internal void FireInitializeWeek( InitializeWeekEventArgs e )
		{
			InitializeWeekEventHandler handler = this.InitializeWeek;
			if ( handler != null )
				handler( this, e );
		}

		#endregion // Days, weeks, months, years

		#region Work days

		/// <summary>Whether the day of the week is a work day for the owner: the owner's own
		/// setting where it has one, else the calendar's day of the week.</summary>
		internal bool GetResolvedIsWorkDay( System.DayOfWeek dayOfWeek, Owner owner )
		{
			if ( owner != null )
			{
				DayOfWeekSettings settings = owner.GetDayOfWeekSettings( dayOfWeek, false );
				if ( settings != null && settings.IsWorkDay != DefaultableBoolean.Default )
					return settings.IsWorkDay == DefaultableBoolean.True;
			}
			return this.DaysOfWeek[ dayOfWeek ].IsWorkDay;
		}

		/// <summary>The work day times of the day of the week for the owner (the owner's own where it
		/// has them, else the calendar's); with removeDate the dates are taken off the times.</summary>
		internal void GetResolvedWorkDayTimes( System.DayOfWeek dayOfWeek, Owner owner, bool removeDate, out DateTime workDayStartTime, out DateTime workDayEndTime )
		{
			DayOfWeek day = this.DaysOfWeek[ dayOfWeek ];
			workDayStartTime = day.WorkDayStartTime;
			workDayEndTime = day.WorkDayEndTime;

			if ( owner != null )
			{
				DayOfWeekSettings settings = owner.GetDayOfWeekSettings( dayOfWeek, false );
				if ( settings != null )
				{
					if ( settings.ShouldSerializeWorkDayStartTime() )
						workDayStartTime = settings.WorkDayStartTime;
					if ( settings.ShouldSerializeWorkDayEndTime() )
						workDayEndTime = settings.WorkDayEndTime;
				}
			}

			if ( removeDate )
			{
				workDayStartTime = RemoveDate( workDayStartTime );
				workDayEndTime = RemoveDate( workDayEndTime );
			}
		}

		#endregion // Work days

		#region Activities in range

		public AppointmentsSubsetCollection GetAppointmentsInRange( DateTime startDateTime, DateTime endDateTime )
		{
			return new AppointmentsSubsetCollection( this, startDateTime, endDateTime, false );
		}

		public AppointmentsSubsetCollection GetAppointmentsInRange( DateTime startDateTime, DateTime endDateTime, Owner owner )
		{
			if ( owner == null )
				return this.GetAppointmentsInRange( startDateTime, endDateTime );
			return new AppointmentsSubsetCollection( this, startDateTime, endDateTime, false, true, true, new Owner[] { owner } );
		}

		public HolidaysSubsetCollection GetHolidaysInRange( DateTime startDate, DateTime endDate )
		{
			return new HolidaysSubsetCollection( this, startDate, endDate );
		}

		public NotesSubsetCollection GetNotesInRange( DateTime startDate, DateTime endDate )
		{
			return new NotesSubsetCollection( this, startDate, endDate );
		}

		public NotesSubsetCollection GetNotesInRange( DateTime startDate, DateTime endDate, Owner owner )
		{
			return new NotesSubsetCollection( this, startDate, endDate, owner );
		}

		#endregion // Activities in range

		#region Appointment dialog and recurring appointments

		/// <summary>Shows the appointment dialog for an existing appointment.</summary>
		public void DisplayAppointmentDialog( Appointment appointment )
		{
			AppointmentDialog dialog = new AppointmentDialog( this, appointment, true );
			dialog.Show();
		}

		/// <summary>Shows the appointment dialog for a new appointment of the range.</summary>
		public void DisplayAppointmentDialog( DateTime startDateTime, DateTime endDateTime, bool allDayEvent )
		{
			this.DisplayAppointmentDialog( startDateTime, endDateTime, allDayEvent, null );
		}

		/// <summary>Shows the appointment dialog for a new appointment of the range and owner.</summary>
		public void DisplayAppointmentDialog( DateTime startDateTime, DateTime endDateTime, bool allDayEvent, Owner owner )
		{
			Appointment appointment = new Appointment( startDateTime, endDateTime );
			appointment.AllDayEvent = allDayEvent;
			if ( owner != null )
				appointment.Owner = owner;
			appointment.InitCalendarInfo( this );
			AppointmentDialog dialog = new AppointmentDialog( this, appointment, false );
			dialog.Show();
		}

		/// <summary>Removes the appointment (an occurrence is removed as a variance of its series);
		/// returns true when it was removed.</summary>
		internal bool DeleteRecurringAppointment( Appointment appointment )
		{
			if ( appointment == null )
				return false;

			Appointment root = appointment.RecurringAppointmentRoot;
			if ( root != null && root != appointment && root.Recurrence != null )
				root.Recurrence.Variances.Add( appointment );

			if ( !this.Appointments.Contains( appointment ) )
				return root != null;

			this.Appointments.Remove( appointment );
			return true;
		}

		internal void FireValidateAppointment( ValidateAppointmentEventArgs e )
		{
			EventHandler<ValidateAppointmentEventArgs> handler = this.ValidateAppointment;
			if ( handler != null )
				handler( this, e );
		}

		internal void FireAfterRecurringAppointmentDeleted( AfterRecurringAppointmentDeletedEventArgs e )
		{
			EventHandler<AfterRecurringAppointmentDeletedEventArgs> handler = this.AfterRecurringAppointmentDeleted;
			if ( handler != null )
				handler( this, e );
		}

		internal void FireBeforeDisplayAppointmentRecurrenceDialog( DisplayAppointmentRecurrenceDialogEventArgs e )
		{
			EventHandler<DisplayAppointmentRecurrenceDialogEventArgs> handler = this.BeforeDisplayAppointmentRecurrenceDialog;
			if ( handler != null )
				handler( this, e );
		}

		internal void FireAfterCloseAppointmentDialog( Appointment appointment )
		{
			EventHandler<AppointmentEventArgs> handler = this.AfterCloseAppointmentDialog;
			if ( handler != null )
				handler( this, new AppointmentEventArgs( appointment ) );
		}

		#endregion // Appointment dialog and recurring appointments
	}
}
