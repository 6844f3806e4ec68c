/*
 * Carries no data beyond the base EventArgs, so raising the event is itself the whole message.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using Infragistics.Win.Layout;

namespace TalraBex.ControlLib.Events
{
    /// <summary>
    /// Args associated with the state of the timeline
    /// </summary>
    public class TimelineStateEventArgs : EventArgs
    {
        #region Constructors
        public TimelineStateEventArgs()
        {
            // The constructor only writes matching entry and exit trace lines and sets no state.
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TimelineStateEventArgs.TimelineStateEventArgs()");
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: TimelineStateEventArgs.TimelineStateEventArgs()");
        }
        #endregion
    }
}
