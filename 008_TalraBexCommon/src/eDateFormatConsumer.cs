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
		ALoTTimescale1Week
	}

}
