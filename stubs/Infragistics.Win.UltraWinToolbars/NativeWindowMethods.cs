// Stand-in: the toolbars component's own native-methods helper (each component assembly carries one;
// Infragistics.Win.UltraWinStatusBar's copy lacks most of what the toolbars source calls). Written from the toolbars source's callers: plain user32/dwmapi
// declarations, the structures passed with window messages, and small bit helpers.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	[ComVisible(false)]
	[SuppressUnmanagedCodeSecurity]
	internal class NativeWindowMethods
	{
		internal static readonly IntPtr TRUE = new IntPtr(1);
		internal static readonly IntPtr FALSE = IntPtr.Zero;
		internal const int GWL_HWNDPARENT = -8;
		internal const int WM_MDIACTIVATE = 0x0222;
		internal const uint SPI_GETFONTSMOOTHING = 0x004A;
		internal const uint SPI_GETFONTSMOOTHINGTYPE = 0x200A;
		internal const uint FE_FONTSMOOTHINGCLEARTYPE = 0x0002;
		internal const int WM_MOUSEMOVE = 0x0200;
		internal const int WM_LBUTTONDOWN = 0x0201;
		internal const int WM_LBUTTONUP = 0x0202;
		internal const int WM_LBUTTONDBLCLK = 0x0203;
		internal const int WM_RBUTTONDOWN = 0x0204;
		internal const int WM_RBUTTONUP = 0x0205;
		internal const int WM_RBUTTONDBLCLK = 0x0206;
		internal const int WM_MBUTTONDOWN = 0x0207;
		internal const int WM_MBUTTONUP = 0x0208;
		internal const int WM_MBUTTONDBLCLK = 0x0209;
		internal const int WM_NCMOUSEMOVE = 0x00A0;
		internal const int WM_NCLBUTTONDOWN = 0x00A1;
		internal const int WM_NCLBUTTONUP = 0x00A2;
		internal const int WM_NCLBUTTONDBLCLK = 0x00A3;
		internal const int WM_NCRBUTTONDOWN = 0x00A4;
		internal const int WM_NCRBUTTONUP = 0x00A5;
		internal const int WM_NCRBUTTONDBLCLK = 0x00A6;
		internal const int WM_NCMBUTTONDOWN = 0x00A7;
		internal const int WM_NCMBUTTONUP = 0x00A8;
		internal const int WM_NCMBUTTONDBLCLK = 0x00A9;

		internal delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		[Flags]
		internal enum SWP
		{
			SWP_NOSIZE = 0x0001,
			SWP_NOMOVE = 0x0002,
			SWP_NOZORDER = 0x0004,
			SWP_NOACTIVATE = 0x0010,
			SWP_NOOWNERZORDER = 0x0200,
			SWP_NOSENDCHANGING = 0x0400,
		}

		internal enum SW
		{
			SW_SHOWNA = 8,
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct POINT
		{
			public int x;
			public int y;
			public Point Point { get { return new Point(this.x, this.y); } }
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left; this.top = top; this.right = right; this.bottom = bottom;
			}

			public Rectangle Rect { get { return Rectangle.FromLTRB(this.left, this.top, this.right, this.bottom); } }
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public uint flags;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct NCCALCSIZE_PARAMS
		{
			public RECT rectProposed;
			public RECT rectBeforeMove;
			public RECT rectClientBeforeMove;
			public IntPtr ptrWindowPos;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct MINMAXINFO
		{
			public Point ptReserved;
			public Point ptMaxSize;
			public Point ptMaxPosition;
			public Point ptMinTrackSize;
			public Point ptMaxTrackSize;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct STYLESTRUCT
		{
			public int styleOld;
			public int styleNew;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct MOUSEHOOKSTRUCT
		{
			public POINT pt;
			public IntPtr hwnd;
			public int wHitTestCode;
			public IntPtr dwExtraInfo;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public bool fErase;
			public RECT rcPaint;
			public bool fRestore;
			public bool fIncUpdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] rgbReserved;
		}

		[DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx")]
		internal static extern bool AdjustWindowRectExApi(ref RECT rect, int style, bool menu, int exStyle);
		[DllImport("user32.dll")]
		internal static extern IntPtr BeginPaint(IntPtr hWnd, out PAINTSTRUCT paint);
		[DllImport("user32.dll")]
		internal static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT paint);
		[DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
		internal static extern IntPtr CallNextHookExApi(IntPtr hook, int nCode, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SetWindowsHookEx")]
		internal static extern IntPtr SetWindowsHookExApi(int idHook, HookProc proc, IntPtr hMod, int threadId);
		[DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx")]
		internal static extern bool UnhookWindowsHookExApi(IntPtr hook);
		[DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
		internal static extern int GetCurrentThreadIdApi();
		[DllImport("user32.dll", EntryPoint = "DestroyMenu")]
		internal static extern bool DestroyMenuApi(IntPtr hMenu);
		[DllImport("user32.dll", EntryPoint = "GetFocus")]
		internal static extern IntPtr GetFocusApi();
		[DllImport("user32.dll", EntryPoint = "SetFocus")]
		internal static extern IntPtr SetFocusApi(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetParent")]
		internal static extern IntPtr GetParentApi(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetMenuString", CharSet = CharSet.Auto)]
		internal static extern int GetMenuStringApi(IntPtr hMenu, uint id, ref StringBuilder text, int max, uint flags);
		[DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
		internal static extern IntPtr GetSystemMenuApi(IntPtr hWnd, bool revert);
		[DllImport("user32.dll", EntryPoint = "SetMenu")]
		internal static extern bool SetMenuApi(IntPtr hWnd, IntPtr hMenu);
		[DllImport("user32.dll", EntryPoint = "MessageBeep")]
		internal static extern bool MessageBeepApi(uint type);
		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		internal static extern bool PostMessageApi(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		internal static extern IntPtr SendMessageApi(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "RedrawWindow")]
		internal static extern bool RedrawWindowApi(IntPtr hWnd, IntPtr rectUpdate, IntPtr hrgnUpdate, uint flags);
		[DllImport("user32.dll", EntryPoint = "SetCapture")]
		internal static extern IntPtr SetCaptureApi(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "SetCursorPos")]
		internal static extern bool SetCursorPosApi(int x, int y);
		internal static bool SetCursorPosApi(Point point) { return SetCursorPosApi(point.X, point.Y); }
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		internal static extern bool SetForegroundWindowApi(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		internal static extern bool SetWindowPosApi(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);
		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		internal static extern bool ShowWindowApi(IntPtr hWnd, int cmdShow);
		[DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
		internal static extern bool SystemParametersInfoApi(uint action, uint param, ref uint value, uint winIni);
		[DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
		internal static extern IntPtr WindowFromPointApi(POINT point);
		internal static IntPtr WindowFromPointApi(Point point) { POINT p; p.x = point.X; p.y = point.Y; return WindowFromPointApi(p); }
		[DllImport("user32.dll", EntryPoint = "GetWindowLong")]
		private static extern IntPtr GetWindowLongApi(IntPtr hWnd, int index);
		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		private static extern IntPtr SetWindowLongApi(IntPtr hWnd, int index, IntPtr value);
		[DllImport("user32.dll")]
		private static extern int GetSysColor(int index);
		[DllImport("dwmapi.dll")]
		internal static extern bool DwmDefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, out int result);
		[DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
		internal static extern int DwmGetWindowAttributeApi(IntPtr hWnd, uint attribute, ref RECT value, uint size);
		[DllImport("dwmapi.dll")]
		private static extern int DwmIsCompositionEnabled(out bool enabled);

		internal static IntPtr GetWindowLong(IntPtr hWnd, int index) { return GetWindowLongApi(hWnd, index); }
		internal static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr value) { return SetWindowLongApi(hWnd, index, value); }

		/// <summary>Whether every bit of the mask is set in the value.</summary>
		internal static bool AreBitsPresent(IntPtr value, int bits) { return (value.ToInt64() & bits) == bits; }

		/// <summary>The value with the bits of the mask cleared.</summary>
		internal static IntPtr RemoveBits(IntPtr value, int bits) { return new IntPtr(value.ToInt64() & ~(long)bits); }

		/// <summary>The system colour of the given index.</summary>
		internal static Color GetSystemColor(int index)
		{
			int c = GetSysColor(index);
			return Color.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF);
		}

		/// <summary>The form's window state.</summary>
		internal static FormWindowState GetWindowState(Form form) { return form == null ? FormWindowState.Normal : form.WindowState; }

		/// <summary>The font of window captions.</summary>
		internal static Font GetCaptionFont() { return SystemFonts.CaptionFont; }

		/// <summary>Whether desktop composition is on; off where the system has none.</summary>
		internal static bool IsDWMCompositionEnabled
		{
			get
			{
				if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
					return false;
				try
				{
					bool enabled;
					DwmIsCompositionEnabled(out enabled);
					return enabled;
				}
				catch (DllNotFoundException) { return false; }
				catch (EntryPointNotFoundException) { return false; }
			}
		}

		/// <summary>Makes a tree view rebuild its tool tips by toggling the style that holds them.</summary>
		internal static void ResetTreeTooltips(TreeView treeView)
		{
			if (treeView == null || !treeView.IsHandleCreated)
				return;
			bool showNodeToolTips = treeView.ShowNodeToolTips;
			treeView.ShowNodeToolTips = !showNodeToolTips;
			treeView.ShowNodeToolTips = showNodeToolTips;
		}
	}

	/// <summary>Stand-in: the window messages that the message filter looks at.</summary>
	internal static class Win32
	{
		internal enum Msg
		{
			WM_KEYDOWN = 0x0100,
			WM_KEYUP = 0x0101,
			WM_SYSKEYDOWN = 0x0104,
			WM_SYSKEYUP = 0x0105,
			WM_LBUTTONDOWN = 0x0201,
			WM_RBUTTONDOWN = 0x0204,
			WM_MBUTTONDOWN = 0x0207,
			WM_MOUSEWHEEL = 0x020A,
			WM_NCLBUTTONDOWN = 0x00A1,
			WM_NCRBUTTONDOWN = 0x00A4,
			WM_NCMBUTTONDOWN = 0x00A7,
		}
	}

	/// <summary>Stand-in: the window commands that the MDI caption buttons send.</summary>
	internal static class WM
	{
		internal enum SYSCOMMAND
		{
			SC_MINIMIZE = 0xF020,
			SC_CLOSE = 0xF060,
			SC_RESTORE = 0xF120,
		}
	}
}
