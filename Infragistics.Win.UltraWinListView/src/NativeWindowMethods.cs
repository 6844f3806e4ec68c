/*
 * Exposes the user32 SetFocus call internally, returning the handle of the window that previously
 * had keyboard focus.
 */
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinListView
{
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal class NativeWindowMethods
    {
        [DllImport("user32")]
        private static extern IntPtr SetFocus(IntPtr hWnd);

        internal static IntPtr SetFocusApi(IntPtr hWnd)
        {
			return NativeWindowMethods.SetFocus( hWnd );
        }
    }
}
