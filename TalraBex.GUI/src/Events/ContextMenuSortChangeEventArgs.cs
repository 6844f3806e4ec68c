/*
 * Carries a sort order together with the mouse point of a right-click, so a context-menu handler
 * can tell both what order was chosen and where the menu was opened; the order itself is kept and
 * exposed by the base class.
 */
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Summary description for ContextMenuSortChangeEventArgs.
	/// </summary>
	public class ContextMenuSortChangeEventArgs : TalraBex.GUI.Events.SortChangeEventArgs
	{
		//-------------------------------------------------------------------------------------------------------------
        private System.Drawing.Point mRightClickPosition;
		//-------------------------------------------------------------------------------------------------------------
        public ContextMenuSortChangeEventArgs ( System.Drawing.Point xiMousePosition, DataModel.UIState.GridControlState.eSortOrder xiSortOrder )
            : base ( xiSortOrder )
            //<summary>Constructor</summary>
		{
			Trace.Write ( eTraceLevel.VERBOSE, "Entry: ContextMenuSortChangeEventArgs.ContextMenuSortChangeEventArgs()" );

            // The point is stored as given and never changed, since the event data is read-only
            // after construction.
            mRightClickPosition = xiMousePosition;
			
            Trace.Write ( eTraceLevel.VERBOSE, "Exit : ContextMenuSortChangeEventArgs.ContextMenuSortChangeEventArgs()" );
		}

        public System.Drawing.Point RightClickPosition
        {
            get
            {
                return mRightClickPosition;
            }
        }
	}
}
