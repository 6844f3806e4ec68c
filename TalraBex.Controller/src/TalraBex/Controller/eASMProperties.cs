using System;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// Enumeration of the 
	/// </summary>
	[Flags]
	public enum eASMProperties
	{
		/// <summary>
		/// No value. Used for view-specific tool strips.
		/// </summary>
		Null = 0,

		/// <summary>
		/// Used for conditional display of the bullet tools in MDI Mode.
		/// </summary>
		BulletTools = 1,

		/// <summary>
		/// Used to track whether or not the user has selected the "Entire Row"
		/// option in the Gantt Chart.
		/// </summary>
		EntireRowSelected = 2,

		// Names that the controls use for the values above.
		NoProperties = Null,
		CURRENT_SELECTION_STATUS_ROW = EntireRowSelected,
		CURRENT_SELECTION_STATUS_CELL = BulletTools,
		SelectionExists = BulletTools

	} //	End of eASMProperties enum.

} //	End of Controller namespace.
