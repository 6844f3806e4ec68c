using System;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// Summary description for DragDropCompleteEventArgs.
	/// Doesn't contain any data. Left in so that if data needs to be attached then idea can be
	/// extended to do so.
	/// </summary>
	public class DragDropCompleteEventArgs : EventArgs
	{
        /// <summary>
        /// Default x'tor. Does nothing
        /// </summary>
		public DragDropCompleteEventArgs()
		{
            // Carries no data; a new instance is raised after every drag, so fields added here
            // must be valid with no arguments.
            Trace.Trace.Write(eTraceLevel.eEntrance, "");
            Trace.Trace.Write(eTraceLevel.eEntrance, "");
		}
	}
}
