// Stand-in: the schedule component's own native-methods helper (each component assembly carries one;
// UltraWinSchedule's copy is absent). Written from UltraWinSchedule's callers (ScheduleUtilities, UltraMonthViewSingleBase):
// thin managed entries to the user32 calls they name.
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinSchedule
{
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal class NativeWindowMethods
	{
		[DllImport( "user32" )]
		private static extern IntPtr SetFocus( IntPtr hWnd );

		[DllImport( "user32" )]
		private static extern IntPtr SetCapture( IntPtr hWnd );

		internal static IntPtr SetFocusApi( IntPtr hWnd )
		{
			return NativeWindowMethods.SetFocus( hWnd );
		}

		internal static IntPtr SetCaptureApi( IntPtr hWnd )
		{
			return NativeWindowMethods.SetCapture( hWnd );
		}

		/// <summary>Sounds the system's default beep.</summary>
		internal static void Beep()
		{
			System.Media.SystemSounds.Beep.Play();
		}
	}
}
