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
		Minor
	}
}
