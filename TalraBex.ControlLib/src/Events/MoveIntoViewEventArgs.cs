/*
 * Event arguments with no data of their own, so handlers learn only from the event raised;
 * construction writes entry and exit trace lines.
 */
using System;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	/// <summary>
	/// Summary description for MoveIntoView.
	/// </summary>
	public class MoveIntoViewEventArgs : EventArgs
	{
		#region Constructors
		public MoveIntoViewEventArgs() : base()
		{
			Trace.Write(eTraceLevel.Details, "Entry: MoveIntoViewEventArgs.MoveIntoViewEventArgs()");
			Trace.Write(eTraceLevel.Details, "Exit: MoveIntoViewEventArgs.MoveIntoViewEventArgs()");
		}
		#endregion
	}
}
