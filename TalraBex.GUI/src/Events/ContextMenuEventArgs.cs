using System;
using System.Drawing;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Carries the position of the right-click that opened the context menu, so the handler can
	/// find the control and item under it.
	/// </summary>
	public class ContextMenuEventArgs : EventArgs
	{
		private Point mRightClickPosition;

		public ContextMenuEventArgs(Point xiRightClickPosition)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContextMenuEventArgs.ContextMenuEventArgs()");

			mRightClickPosition = xiRightClickPosition;

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ContextMenuEventArgs.ContextMenuEventArgs()");
		}

		public Point RightClickPosition
		{
			get { return mRightClickPosition; }
		}
	}
}
