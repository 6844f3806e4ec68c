/*
 * Immutable result that pairs an activation status with descriptive text; both constructors set
 * the two fields once, and read-only properties expose them.
 */
using System;
using System.Data.SqlTypes;

namespace TalraBex.Controller
{
    public class ActivationResponse
    {   
        private eActivationStatus mErrorType;
        private string mErrorInformation;
        
        /// <summary>
        /// Passes empty text, so ErrorInformation is not null when this overload is used.
        /// </summary>
        public ActivationResponse(eActivationStatus xiErrorType) : this(xiErrorType,"")
        {
                       
        }

        public ActivationResponse(eActivationStatus xiErrorType, String xiErrorInformation)
        {
            mErrorType = xiErrorType;
            mErrorInformation = xiErrorInformation; 
        }

        public eActivationStatus ErrorType
        {
            get
            {
                return mErrorType;
            }
        }

        public string ErrorInformation
        {
            get
            {
                return mErrorInformation;
            }
        }
    }
}
