using System;
using TalraBex.Common;

namespace TalraBex.Controller
{
    /// <summary>
    /// The exception thrown when there is a failure to deactivate the licence
    /// </summary>
    public class DeactivationException : TalraBexException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiDeactivationStatus">The deactivation status cause of the failure to deactivate</param>
        public DeactivationException(LicenseManager.eDeactivationStatus xiDeactivationStatus, string xiMessage)
            : base(eExceptionSeverity.eUserError, xiMessage)
        {
            // Kept so handlers can branch on why deactivation failed, not just read the message.
            mDeactivationStatus = xiDeactivationStatus;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiDeactivationStatus">The deactivation status cause of the failure to deactivate</param>
        public DeactivationException(LicenseManager.eDeactivationStatus xiDeactivationStatus, string xiMessage, Exception xiException)
            : base(eExceptionSeverity.eUserError, xiMessage, xiException)
        {
            mDeactivationStatus = xiDeactivationStatus;
        }

        /// <summary>
        /// Set once in either constructor and never changed afterwards.
        /// </summary>
        private LicenseManager.eDeactivationStatus mDeactivationStatus;

        /// <summary>
        /// The deactivation status cause of the failure to deactivate
        /// </summary>
        public LicenseManager.eDeactivationStatus DeactivationStatus
        {
            get
            {
                return mDeactivationStatus;
            }
        }

        /// <summary>
        /// The consequence of the exception. Not relevant to this exception as it is a failure during deactivation.
        /// </summary>
        public override eExceptionConsequence Consequence
        {
            // Always reports eExit whatever the status, so handlers that act on Consequence treat
            // any deactivation failure as fatal.
            get { return eExceptionConsequence.eExit; }
        }
    }
}
