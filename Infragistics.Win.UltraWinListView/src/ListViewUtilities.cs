/*
 * Focuses a control, falling back to the native focus call when Control.Focus throws a
 * SecurityException, then reports success by reading the control's Focused state.
 */
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Helper methods used by the listview.
	/// </summary>
	internal class ListViewUtilities
	{
		internal static bool FocusControl( Control control )
		{
			try
			{
				return control.Focus( );
			}
			catch ( SecurityException )
			{
			}

			try
			{
				if ( control.CanFocus )
					NativeWindowMethods.SetFocusApi( control.Handle );
			}
			catch ( SecurityException )
			{
			}

			return control.Focused;
		}
	}
}
