using System.Drawing;

using TalraBex.DataModel;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Carries a newly created object to add at the position of the right-click that asked for it.
	/// </summary>
	public class ContextMenuAddItemEventArgs : ContextMenuEventArgs
	{
		private IProjectDataObjectBaseRO mObjectToAdd;

		public ContextMenuAddItemEventArgs(IProjectDataObjectBaseRO xiObjectToAdd, Point xiRightClickPosition)
			: base(xiRightClickPosition)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContextMenuAddItemEventArgs.ContextMenuAddItemEventArgs()");

			mObjectToAdd = xiObjectToAdd;

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ContextMenuAddItemEventArgs.ContextMenuAddItemEventArgs()");
		}

		public IProjectDataObjectBaseRO ObjectToAdd
		{
			get { return mObjectToAdd; }
		}
	}
}
