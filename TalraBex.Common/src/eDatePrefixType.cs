namespace TalraBex.Common
{
	/// <summary>
	/// Discribes prefix types used by DateFormatInfo
	/// </summary>
	public enum eDatePrefixType
	{
		/// <summary>
		/// Uninitialised
		/// </summary>
		Null = 0,
		/// <summary>
		/// Indicates 'Week Commencing' suffix type
		/// </summary>
		WeekCommencing ,
		/// <summary>
		/// Indicates 'Week Ending' suffix type
		/// </summary>
		WeekEnding ,
		/// <summary>
		/// Uses a variable expansion of W# as the suffix
		/// </summary>
		WeekNumber ,
		/// <summary>
		/// Uses a variable expansion of Y# as the suffix
		/// </summary>
		YearNumber,
		// Prefixes the callers name that none of the above means.
		Long,
		Short,
		None = Null
	}
}
