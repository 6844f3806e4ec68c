/*
 * Event data that hands a grid sort order from the code raising a sort change to its handlers; the
 * order is fixed at construction and exposed only through a getter.
 */
using System;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
    /// <summary>
    /// Derived event data, such as the context-menu variant, passes its order through this
    /// constructor so handlers of either type read it from SortOrder.
    /// </summary>
    public class SortChangeEventArgs : EventArgs
    {
        //-------------------------------------------------------------------------------------------------------------
        private DataModel.UIState.GridControlState.eSortOrder mSortOrder;
        //-------------------------------------------------------------------------------------------------------------

        public SortChangeEventArgs(DataModel.UIState.GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: SortChangeEventArgs.SortChangeEventArgs()");

            mSortOrder = xiSortOrder;

            Trace.Write(eTraceLevel.VERBOSE, "Exit : SortChangeEventArgs.SortChangeEventArgs()");
        }

        public DataModel.UIState.GridControlState.eSortOrder SortOrder
        {
            get
            {
                return mSortOrder;
            }
        }
    }
}
