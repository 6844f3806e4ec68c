// Stand-in: the scroll direction of the toolbars component's menus, which its source uses but does not hold.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ScrollDirection
	{
		ScrollNone = 0,
		ScrollDown = 1,
	}

}
