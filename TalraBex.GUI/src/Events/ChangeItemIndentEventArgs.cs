using System;

using TalraBex.Utils.Trace;
using TalraBex.ControlLib;

namespace TalraBex.GUI.Events
{

    /// <summary>
    /// Class that is used to pass information about indent levables on a per item basis.
    /// </summary>
    public class ChangeItemIndentEventArgs : EventArgs
    {
        private eChangeIndent mNewIndentLevel;

        /// <summary>
        /// Create a new indent change event argument object.
        /// </summary>
        /// <param name="xiNewIndentLevel"></param>
        public ChangeItemIndentEventArgs(eChangeIndent xiNewIndentLevel)
        {
            // Carries an indent or outdent request as a single eChangeIndent value.
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: ChangeItemIndentEventArgs.ChangeItemUDSOEventArgs()");

            // The value is passed through unchecked; interpreting it is left to the handler.
            mNewIndentLevel = xiNewIndentLevel;

            Trace.Write(eTraceLevel.DEBUG_3, "Exit : ChangeItemIndentEventArgs.ChangeItemUDSOEventArgs()");
        }

        /// <summary>
        /// New Indent or outdent level.
        /// </summary>
        public eChangeIndent NewIndentLevel
        {
            get
            {
                return mNewIndentLevel;
            }
        }
    }
}
