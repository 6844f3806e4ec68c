/*
 * Lists the running processes that share the current process's name and brings a chosen one's main
 * window to the front. GetActiveProcesses builds one TalraBexProcessInfo per matching process,
 * taking a file name from each window title; SetActiveWindow takes a handle from that info,
 * restores the window if minimized, then gives it focus.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace TalraBex.GUI
{
	public class WindowMenuHelper
	{
		#region Fields

	    [DllImport("user32.dll")]
	    private static extern bool SetForegroundWindow(IntPtr hWnd);

	    [DllImport("user32.dll")]
	    private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

	    [DllImport("user32.dll")]
	    private static extern bool IsIconic(IntPtr hWnd);
		private const int SW_HIDE = 0;
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWNOACTIVATE = 4;
		private const int SW_RESTORE = 9;
		private const int SW_SHOWDEFAULT = 10;


		#endregion Fields

		public static TalraBexProcessInfo[] GetActiveProcesses()
		{

			string lAppName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

			System.Diagnostics.Process[] lProcesses = System.Diagnostics.Process.GetProcessesByName(lAppName);
			TalraBexProcessInfo[] lResult = new TalraBexProcessInfo[lProcesses.Length];
			int lCounter = 0;


            // The first prefix-length characters of each title are dropped, so with a prefix of
            // "App - " (6 chars) the title "App - notes.txt" gives "notes.txt". Titles no longer
            // than the prefix, including empty ones, leave the file name empty.
            string lTalraBexType = Language.StringCache.Instance.GetString("ApplicationTitle") + " - ";
			foreach(System.Diagnostics.Process lProcess in lProcesses)
			{
                string lWindowTitle = lProcess.MainWindowTitle;
			    string lFileName = "";
                // Marks this process's own entry so callers can tell it apart from other
                // instances.
                bool lIsCurrent = (lProcess.Id == System.Diagnostics.Process.GetCurrentProcess().Id);
				if (lTalraBexType.Length < lWindowTitle.Length)
				{
                    lFileName = lProcess.MainWindowTitle.Remove(0, lTalraBexType.Length);
				}
				TalraBexProcessInfo lInfo = new TalraBexProcessInfo(lProcess.MainWindowHandle, lFileName, lIsCurrent);
				lResult.SetValue(lInfo, lCounter++);
			}
			return lResult;
		}

        public static void SetActiveWindow(IntPtr xiWindowHandle)
        {
            // A minimized window stays iconic when only foregrounded, so it is restored first;
            // ShowWindowAsync posts the request without waiting on the window's thread.
            if (WindowMenuHelper.IsIconic(xiWindowHandle))
            {
                WindowMenuHelper.ShowWindowAsync(xiWindowHandle, WindowMenuHelper.SW_RESTORE);
            }
            WindowMenuHelper.SetForegroundWindow(xiWindowHandle);
        }


	}
	/// <summary>
	/// Read-only record of one instance: main window handle, file name taken from its title, and
	/// whether it is the calling process.
	/// </summary>
	public class TalraBexProcessInfo
	{
		#region Fields


		private IntPtr mWindowHandle;
		private string mFileName;
		private bool mCurrent;

		#endregion Fields

		#region Constructors

		public TalraBexProcessInfo(IntPtr xiWindowHandle, string xiFileName, bool xiCurrent)
		{

			mWindowHandle = xiWindowHandle;
			mFileName = xiFileName;
			mCurrent = xiCurrent;
		}

		#endregion Constructors

		#region Properties

		public IntPtr WindowHandle
		{
			get
			{
				return mWindowHandle;
			}
		}

		public string FileName
		{
			get
			{
				return mFileName;
			}
		}

		public bool Current
		{
			get
			{
				return mCurrent;
			}
		}

		#endregion Properties
	}
}
