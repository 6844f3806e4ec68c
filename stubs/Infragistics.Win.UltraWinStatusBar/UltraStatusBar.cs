// Stand-in for the status bar control of Infragistics.Win.UltraWinStatusBar, absent from the UltraWinStatusBar part
// (which holds only NativeWindowMethods). Its one caller (UltraWinToolbars' menu agent) only tests whether a
// control is a status bar; a plain Windows Forms status bar showing its text serves.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>Stand-in: a status bar that shows its text.</summary>
	public class UltraStatusBar : StatusBar
	{
	}
}
