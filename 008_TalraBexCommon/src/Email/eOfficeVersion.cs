using TalraBex.Utils.Trace;

namespace TalraBex.Common.Email
{
	/// <summary>
	/// Indicates the implementation of Office being used on the computer
	/// </summary>
	public enum eOfficeVersion
	{
        /// <summary>
        /// No version of Office
        /// </summary>
        None,
		/// <summary>
		/// Version Office 2000
		/// </summary>
		Office2000,
		/// <summary>
		/// Version Office XP
		/// </summary>
		Office2002,
		/// <summary>
		/// Version Office 2003
		/// </summary>
		Office2003,
        /// <summary>
        /// Version Office 2007
        /// </summary>
        Office2007,
        /// <summary>
        /// Version Office 2010
        /// </summary>
        Office2010,
        /// <summary>
        /// Version Office greater than Office 2010, but undefined
        /// </summary>
        OfficeFuture
	}
}
