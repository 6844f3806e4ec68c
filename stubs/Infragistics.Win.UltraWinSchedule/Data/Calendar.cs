// Stand-in for Infragistics' UltraWinSchedule: the calendar's years, months, months of the year and
// days of the week, as UltraWinSchedule's callers use them. Written from the callers: each object is made once per
// calendar and kept; lookups find them by number.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Year
	{
		private UltraCalendarInfo calendarInfo;
		private int yearNumber;
		private Month[] months = new Month[ 12 ];
		private Dictionary<int, Week> weeks = new Dictionary<int, Week>();

		internal Year( UltraCalendarInfo calendarInfo, int yearNumber )
		{
			this.calendarInfo = calendarInfo;
			this.yearNumber = yearNumber;
		}

		public int YearNumber { get { return this.yearNumber; } }

		internal UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		/// <summary>The month (1 to 12) of this year.</summary>
		public Month GetMonth( int month )
		{
			if ( month < 1 || month > 12 )
				throw new ArgumentOutOfRangeException( "month" );
			if ( this.months[ month - 1 ] == null )
				this.months[ month - 1 ] = new Month( this, month );
			return this.months[ month - 1 ];
		}

		/// <summary>The week of this year by its number.</summary>
		public Week GetWeek( int week )
		{
			Week w;
			if ( !this.weeks.TryGetValue( week, out w ) )
			{
				w = new Week( this.calendarInfo, this, week );
				this.weeks.Add( week, w );
			}
			return w;
		}
	}

	public partial class Month : ISelectableItem
	{
		private Year year;
		private int monthNumber;

		internal Month( Year year, int monthNumber )
		{
			this.year = year;
			this.monthNumber = monthNumber;
		}

		public Year Year { get { return this.year; } }

		public int MonthNumber { get { return this.monthNumber; } }

		public DateTime FirstDate { get { return new DateTime( this.year.YearNumber, this.monthNumber, 1 ); } }

		public DateTime LastDate { get { return this.FirstDate.AddMonths( 1 ).AddDays( -1 ); } }

		/// <summary>True when every day of the month is selected.</summary>
		public bool Selected
		{
			get
			{
				SelectedDateRanges ranges = this.year.CalendarInfo.SelectedDateRanges;
				for ( DateTime date = this.FirstDate; date <= this.LastDate; date = date.AddDays( 1 ) )
				{
					if ( !ranges.Exists( date ) )
						return false;
				}
				return true;
			}
		}

		bool ISelectableItem.IsSelected { get { return this.Selected; } }
		bool ISelectableItem.IsSelectable { get { return true; } }
		bool ISelectableItem.IsDraggable { get { return false; } }
		bool ISelectableItem.IsTabStop { get { return false; } }
	}

	public partial class MonthOfYear
	{
		private UltraCalendarInfo calendarInfo;
		private int monthNumber;

		internal MonthOfYear( UltraCalendarInfo calendarInfo, int monthNumber )
		{
			this.calendarInfo = calendarInfo;
			this.monthNumber = monthNumber;
		}

		/// <summary>The number of the month, 1 for January.</summary>
		public int MonthNumber { get { return this.monthNumber; } }

		public UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }
	}

	/// <summary>Stand-in: the twelve months of the year, indexed 1 (January) to 12.</summary>
	public partial class MonthsOfYearCollection : IEnumerable
	{
		private MonthOfYear[] months = new MonthOfYear[ 12 ];

		internal MonthsOfYearCollection( UltraCalendarInfo calendarInfo )
		{
			for ( int i = 0; i < 12; i++ )
				this.months[ i ] = new MonthOfYear( calendarInfo, i + 1 );
		}

		public MonthOfYear this[ int month ] { get { return this.months[ month - 1 ]; } }

		public int Count { get { return this.months.Length; } }

		public IEnumerator GetEnumerator() { return this.months.GetEnumerator(); }
	}

	/// <summary>Stand-in: the seven days of the week of a calendar, indexed by day of the week.</summary>
	public partial class DaysOfWeekCollection : IEnumerable
	{
		private DayOfWeek[] days = new DayOfWeek[ 7 ];

		internal DaysOfWeekCollection( UltraCalendarInfo calendarInfo )
		{
			for ( int i = 0; i < 7; i++ )
				this.days[ i ] = new DayOfWeek( calendarInfo, (DayOfWeekEnum)i );
		}

		public DayOfWeek this[ DayOfWeekEnum dayOfWeek ] { get { return this.days[ (int)dayOfWeek ]; } }

		public DayOfWeek this[ System.DayOfWeek dayOfWeek ] { get { return this.days[ (int)dayOfWeek ]; } }

		public int Count { get { return this.days.Length; } }

		public IEnumerator GetEnumerator() { return this.days.GetEnumerator(); }
	}
}
