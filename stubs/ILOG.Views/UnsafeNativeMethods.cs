// Stand-in for the ILOG.Views assembly's UnsafeNativeMethods helper, which the partial source calls
// but does not hold. It declares the Windows API functions that TreeTable, GenericValueEditor and
// DocumentPageSetupDialog call, with the signatures those callers use; the working area of the
// screen comes from Windows Forms.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ILOG.Views.Internal
{
  internal static class UnsafeNativeMethods
  {
    [DllImport("user32.dll")]
    internal static extern bool ScrollWindow(IntPtr hWnd, int xAmount, int yAmount, ref RECT rect, ref RECT clipRect);

    [DllImport("user32.dll")]
    internal static extern bool MessageBeep(int type);

    [DllImport("user32.dll")]
    internal static extern int MsgWaitForMultipleObjects(int count, IntPtr handles, bool waitAll, int milliseconds, int wakeMask);

    /// <summary>The working area of the screen that holds the point.</summary>
    internal static Rectangle GetWorkingArea(Point pt)
    {
      return Screen.GetWorkingArea(pt);
    }
  }
}
