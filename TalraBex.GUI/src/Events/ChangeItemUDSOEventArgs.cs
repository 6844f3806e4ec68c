using System;

using TalraBex.ControlLib;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Carries a move of the selected item within the user defined sort order: to the top, one
	/// up, one down or to the bottom.
	/// </summary>
	public class ChangeItemUDSOEventArgs : EventArgs
	{
		private eMoveItem mAction;

		public ChangeItemUDSOEventArgs(eMoveItem xiAction)
		{
			Trace.Write(eTraceLevel.DEBUG_3, "Entry: ChangeItemUDSOEventArgs.ChangeItemUDSOEventArgs()");

			mAction = xiAction;

			Trace.Write(eTraceLevel.DEBUG_3, "Exit : ChangeItemUDSOEventArgs.ChangeItemUDSOEventArgs()");
		}

		public eMoveItem Action
		{
			get { return mAction; }
		}
	}
}
