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
        OfficeFuture,
        /// <summary>
        /// Versions the callers name that none of the above means: Outlook 97 and 98, and
        /// Windows without the XP look
        /// </summary>
        Outlook97,
        Outlook98,
        NonOfficeXP,

        // Names the callers use for these versions.
        Outlook2000 = Office2000, Outlook2002 = Office2002, Outlook2003 = Office2003
	}
}
