/*
 * Event data carrying one eStatus value for a status change. The value comes from the constructor
 * or is set later through NewStatus, and each constructor call, read and write emits a trace line.
 */
using System;
using TalraBex.Common;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
    ///<summary>
    ///StatusChangedEventArgs
    ///</summary>
    public class StatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the status that NewStatus returns; it is protected so derived event args can set
        /// it directly.
        /// </summary>
        protected eStatus mNewStatus;
        ///<summary>
        ///Parameterized constructor. Sets the new status.
        ///</summary>
        ///<param name="xiStatus">The new status.</param>
        public StatusChangedEventArgs(eStatus xiStatus)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: StatusChangedEventArgs.StatusChangedEventArgs())");
            mNewStatus = xiStatus;
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: StatusChangedEventArgs.StatusChangedEventArgs())");
        }

        ///<summary>
        ///Default Constructor.
        ///</summary>
        public StatusChangedEventArgs( )
        {
            // Leaves mNewStatus at the enum's default (zero) value until NewStatus is set.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: StatusChangedEventArgs.StatusChangedEventArgs())");

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: StatusChangedEventArgs.StatusChangedEventArgs())");
        }

        ///<summary>
        ///Gets and Sets the NewStatus
        ///</summary>
        public eStatus NewStatus
        {
            get 
            {   
                // Each read is traced at VARIABLE level, so frequent reads of this property add to
                // the trace output.
                Trace.Write(eTraceLevel.VARIABLE, "Get the property NewStatus");
                return mNewStatus;
            }
            set 
            {               
                Trace.Write(eTraceLevel.METHOD_EXIT, "Set the property NewStatus");
                mNewStatus = value;
            }
        }
    }
}
