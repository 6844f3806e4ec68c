using System;

using TalraBex.DataModel.UIState;

using TalraBex.Utils.Trace; 

#region Class ControlBatchEventArgs
namespace TalraBex.ControlLib.Events
{
    /// <summary>
    /// Args to indicate start of batch operations for a control. This stores the base state of a control
    /// so that we can generate a single undo operation
    /// </summary>
    public class ControlBatchEventArgs : System.EventArgs
    {
        /// <summary>
        /// Starts as an empty string rather than null, so the parameterless constructor still gives
        /// a usable description.
        /// </summary>
        private string mUndoDescription = "";

        /// <summary>
        /// Cstr
        /// </summary>
        public ControlBatchEventArgs()
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ControlBatchEventArgs.ControlBatchEventArgs()");

            Trace.Write(eTraceLevel.INFORMATION, "Exit : ControlBatchEventArgs.ControlBatchEventArgs()");
        }

        public ControlBatchEventArgs(string xiUndoDescription)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ControlBatchEventArgs.ControlBatchEventArgs()");

            // A null argument here replaces the empty default, so UndoDescription can be null.
            mUndoDescription = xiUndoDescription;

            Trace.Write(eTraceLevel.INFORMATION, "Exit : ControlBatchEventArgs.ControlBatchEventArgs()");
        }

        public string UndoDescription
        {
            get { return mUndoDescription;  }
        }
    }
}
#endregion Class ControlBatchEventArgs
