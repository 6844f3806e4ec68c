using System;
using TalraBex.Utils.Trace;


namespace TalraBex.ControlLib.Events
{
    #region Activity Group Completion changed event argument type
    /// <summary>
    /// Activity Group Completion changed event argument type
    /// </summary>
    public class AGCompletionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The new completion value
        /// </summary>
        private int mCompletion;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiCompletion"></param>
        public AGCompletionChangedEventArgs(int xiCompletion)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: AGCompletionChangedEventArgs.AGCompletionChangedEventArgs()");
            
            // Stored as given with no range check, so any int, including a negative one, reaches
            // handlers unchanged. There is no setter, so the value is fixed once the event is
            // raised.
            mCompletion = xiCompletion;
            
            Trace.Write(eTraceLevel.LOW, "Exit : AGCompletionChangedEventArgs.AGCompletionChangedEventArgs()");
        }
        /// <summary>
        /// Get method for Completion
        /// </summary>
        public int Completion
        {
            get
            {
                return mCompletion;
            }
        }
    }
    #endregion
}
