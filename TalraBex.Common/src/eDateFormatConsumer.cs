namespace TalraBex.Common
{
	/// <summary>
	/// Indicates specific instances where a DateFormatInfo is used,
	/// all date formatting instances should be listed here.
	/// </summary>
	public enum eDateFormatConsumer
	{
		/// <summary>
		/// Null indicates no consumer.
		/// </summary>
		Null,
		/// <summary>
		/// Date formatter for a TimescaleRow Day.
		/// </summary>
		TimescaleRowDay,
		/// <summary>
		/// Date formatter for a TimescaleRow Week.
		/// </summary>
		TimescaleRowWeek,
		/// <summary>
		/// Date formatter for a TimescaleRow Month.
		/// </summary>
		TimescaleRowMonth,
		/// <summary>
		/// Date formatter for a TimescaleRow Quarter.
		/// </summary>
		TimescaleRowQuarter,
		/// <summary>
		/// Date formatter for a TimescaleRow Year.
		/// </summary>
		TimescaleRowYear,
		/// <summary>
		/// Date formatter for date times in the grid
		/// </summary>
		Grid,
		/// <summary>
		/// Date formatter for ALoTEvent dates
		/// </summary>
		ALoTEvent,
		/// <summary>
		/// Date formatter for ALoTTimescale 4 Week mode dates
		/// </summary>
		ALoTTimescale4Week,
		/// <summary>
		/// Date formatter for ALoTTimescale 1 Week mode dates
		/// </summary>
		ALoTTimescale1Week,

		// Names the callers use for these consumers.
		None = Null, DateTime = Null,
		TIMELINE_DAYS = TimescaleRowDay, ProjectTimelineTimeScale = TimescaleRowDay, SAG_DAY_DATE_FORMAT = TimescaleRowDay,
		TIMELINE_WEEKS = TimescaleRowWeek, ProjectTimelineWeekTimeScale = TimescaleRowWeek, SAG_WEEK_DATE_FORMAT = TimescaleRowWeek,
		TIMELINE_MONTHS = TimescaleRowMonth, ProjectTimelineMonthTimeScale = TimescaleRowMonth, SAG_MONTH_DATE_FORMAT = TimescaleRowMonth,
		TIMELINE_QUARTERS = TimescaleRowQuarter, ProjectTimelineQuarterTimeScale = TimescaleRowQuarter, SAG_QUARTER_DATE_FORMAT = TimescaleRowQuarter,
		TIMELINE_YEARS = TimescaleRowYear, ProjectTimelineYearTimeScale = TimescaleRowYear, SAG_YEAR_DATE_FORMAT = TimescaleRowYear,
		Grids = Grid, AGGrid = Grid, ActionList = Grid,
		AOTEvents = ALoTEvent, ACTION_LIST_OVER_TIME = ALoTEvent, ACTION_LIST = ALoTEvent,
		AOTTimescale4Week = ALoTTimescale4Week, TIMESCALE_1 = ALoTTimescale4Week,
		AOTTimescale1Week = ALoTTimescale1Week, TIMESCALE_0 = ALoTTimescale1Week, ACTION_LIST_OVER_TIME_TIMESCALE_0 = ALoTTimescale1Week
	}

}
