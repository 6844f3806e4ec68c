// Stand-in for the ILOG.Views.Internal assembly's UnsafeNativeMethods helper, which the partial
// source calls but does not hold. It declares the Windows API functions that DrawUtil and
// UnsafeUpdateHDC call, with the signatures those callers use, and the host id that Key compares.
using System;
using System.Runtime.InteropServices;

namespace ILOG.Views.Internal
{
  internal static class UnsafeNativeMethods
  {
    internal const int SPI_GETDROPSHADOW = 0x1024;

    [DllImport("uxtheme.dll")]
    internal static extern bool IsThemeActive();

    [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);

    [DllImport("uxtheme.dll")]
    internal static extern int CloseThemeData(IntPtr theme);

    [DllImport("uxtheme.dll")]
    internal static extern int DrawThemeBackground(IntPtr theme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref RECT clipRect);

    [DllImport("user32.dll")]
    internal static extern bool SystemParametersInfo(int action, int param, ref IntPtr pvParam, int winIni);

    [DllImport("gdi32.dll")]
    internal static extern int SaveDC(IntPtr hdc);

    [DllImport("gdi32.dll")]
    internal static extern bool RestoreDC(IntPtr hdc, int savedDC);

    [DllImport("gdi32.dll")]
    internal static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

    [DllImport("gdi32.dll")]
    internal static extern int SelectClipRgn(IntPtr hdc, IntPtr region);

    [DllImport("gdi32.dll")]
    internal static extern bool DeleteObject(IntPtr handle);

    [DllImport("gdi32.dll")]
    internal static extern int SetMapMode(IntPtr hdc, int mode);

    [DllImport("gdi32.dll")]
    internal static extern bool SetWindowOrgEx(IntPtr hdc, int x, int y, IntPtr oldPoint);

    [DllImport("gdi32.dll")]
    internal static extern bool SetViewportOrgEx(IntPtr hdc, int x, int y, IntPtr oldPoint);

    [DllImport("gdi32.dll")]
    internal static extern bool SetWindowExtEx(IntPtr hdc, int x, int y, IntPtr oldSize);

    [DllImport("gdi32.dll")]
    internal static extern bool SetViewportExtEx(IntPtr hdc, int x, int y, IntPtr oldSize);

    /// <summary>The name of this machine, which a node key must name.</summary>
    internal static string GetHostID()
    {
      return Environment.MachineName;
    }
  }
}
