// Stand-in for the ILOG.Views.Gantt assembly's own UnsafeNativeMethods helper (each ILOG assembly
// carries one; this one's source is missing). It declares the Windows API functions and message
// and class-style constants that GanttSheet, TimeScrollBar and EditingToolTip use, with the
// signatures those callers use; the working area of the screen comes from Windows Forms.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ILOG.Views.Internal
{
  internal static class UnsafeNativeMethods
  {
    internal const int WM_CANCELMODE = 0x001F;
    internal const int WM_LBUTTONDOWN = 0x0201;
    internal const int WM_LBUTTONDBLCLK = 0x0203;
    internal const int CS_DROPSHADOW = 0x00020000;

    [DllImport("user32.dll")]
    internal static extern bool ScrollWindow(IntPtr hWnd, int xAmount, int yAmount, ref RECT rect, ref RECT clipRect);

    [DllImport("user32.dll")]
    internal static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

    /// <summary>The working area of the screen that holds the point.</summary>
    internal static Rectangle GetWorkingArea(Point pt)
    {
      return Screen.GetWorkingArea(pt);
    }
  }
}
