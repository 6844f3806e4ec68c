// Stand-in for Infragistics' UltraWinSchedule: the schedule's Utilities class, which its callers name as
// Infragistics.Win.UltraWinSchedule.Utilities (and, inside the schedule's namespaces, as Utilities). It
// hands on to the core's Infragistics.Win.Utilities, which does the work. Written from UltraWinSchedule's callers.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	internal static class Utilities
	{
		internal static Timer CreateTimer()
		{
			return Infragistics.Win.Utilities.CreateTimer();
		}

		internal static Control FindContainedControlByName(Control container, string name)
		{
			return Infragistics.Win.Utilities.FindContainedControlByName(container, name);
		}

		internal static bool IsControlOnActiveForm(Control control)
		{
			return Infragistics.Win.Utilities.IsControlOnActiveForm(control);
		}

		/// <summary>Marks every element below the element to be laid out again, so that a view's whole
		/// tree follows a change of its dates, selection or activities.</summary>
		internal static void DirtyDescendants(UIElement element)
		{
			UIElementsCollection children = element.ChildElements;
			for (int i = 0; i < children.Count; i++)
			{
				children[i].DirtyChildElements(false);
				Utilities.DirtyDescendants(children[i]);
			}
		}
	}
}
