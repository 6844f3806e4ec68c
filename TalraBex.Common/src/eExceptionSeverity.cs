namespace TalraBex.Common
{
	/// <summary>
	/// Used to indicate severity of exception - no impact on functionality
	/// </summary>
	public enum eExceptionSeverity
	{
		/// <summary>
		/// Severe exception level
		/// </summary>
		Critical ,
		/// <summary>
		/// Moderate exception level
		/// </summary>
		Major ,
		/// <summary>
		/// Mild exception level
		/// </summary>
		Minor,

		// Names the callers use for these three levels.
		Fatal = Critical, FatalSeverity = Critical, FATAL_ERROR = Critical, DISASTER = Critical, eFatal = Critical,
		kCritical = Critical, kSevere = Critical, eSevere = Critical, HIGH = Critical, ApplicationStop = Critical,
		eDatabaseSeverity = Critical,
		Error = Major, ERROR = Major, error = Major, eError = Major, MODERATE = Major, Medium = Major,
		CommandRollback = Major, CommandFailure = Major, ERROR_BLOCKS_SAVE = Major, EXCEPTION = Major,
		BUG = Major, CODING_ERROR = Major, Programming = Major, Assertion = Major, FatalNo = Major, NoYes = Major,
		Expected = Minor, NotSevere = Minor, NONFATAL = Minor, WARNING = Minor, Warning = Minor,
		Informational = Minor, Normal = Minor, SoftFault = Minor, Recoverable = Minor, eUserError = Minor
	}
}
