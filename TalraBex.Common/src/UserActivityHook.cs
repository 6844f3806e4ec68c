using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalraBex.Utils.Trace;


namespace TalraBex.Common
{
	/// <summary>
    /// Provides notifications and raises events in response to user activity (mouse and keyboard) at a global scope (system level).
	/// </summary>
	public class UserActivityHook
	{
		#region Constructor

        /// <summary>
        /// Start the hook when instantiated
        /// </summary>
        public UserActivityHook()
        {
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(0));
            Start();
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(1));
        }

        /// <summary>
        /// Make sure the low level hooks are unhooked during destruction
        /// </summary>
        ~UserActivityHook()
        {
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(2));
            // Finaliser cleanup must not throw, so unhooking failures are swallowed here.
            Stop(true, true, false);
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(3));
        }

		#endregion
		
		#region Events

		/// <summary>
		/// Occurs when a mouse event has been detected (by the hook) regardless of which application has focus.
		/// </summary>
		public event MouseHookEventHandler OnMouseActivity;
		/// <summary>
		/// Occurs when a keyboard event has been detected (by the hook) regardless of which application has focus.
		/// </summary>		
		public event KeyHookEventHandler	 OnKeyActivity;
		/// <summary>
		/// Occurs when a key is pressed (by the hook) regardless of which application has focus.
		/// </summary>        
		public event KeyDownEventHandler OnKeyDown;

		#endregion
		
		#region Methods

        /// <summary>
        /// Installs the Windows hooks.
        /// </summary>
        public void Start()
        {
            // The hooks are thread hooks on the calling thread, not global ones, so only input
            // delivered to this thread's message queue is reported.
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(4));
            // install Mouse hook only if it is not installed and must be installed
            if (mMouseHookHandle == 0)
            {
                // Create an instance of HookProc.
                mMouseHookProcedure = new HookProc(MouseHookProc);

                mMouseHookHandle = SetWindowsHookEx
                    (
                        WH_MOUSE,
                        mMouseHookProcedure,
                        IntPtr.Zero,
                        System.AppDomain.GetCurrentThreadId()
                    );
                //If SetWindowsHookEx fails.
                if (mMouseHookHandle == 0)
                {
                    //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                    int errorCode = Marshal.GetLastWin32Error();
                    //do cleanup
                    Stop(true, true, false);
                    //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                    throw new Win32Exception(errorCode);
                }
            }

            // install Keyboard hook only if it is not installed and must be installed
            if (mKeyHookHandle == 0)
            {
                // Create an instance of HookProc.
                mKeyHookProcedure = new HookProc(KeyHookProc);

                mKeyHookHandle = SetWindowsHookEx(WH_KEYBOARD,
                    mKeyHookProcedure,
                    IntPtr.Zero,
                    System.AppDomain.GetCurrentThreadId());
                //If SetWindowsHookEx fails.
                if (mKeyHookHandle == 0)
                {
                    //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                    int errorCode = Marshal.GetLastWin32Error();
                    //do cleanup
                    Stop(true, true, false);
                    //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                    throw new Win32Exception(errorCode);
                }
            }

            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(4));
        }

        /// <summary>
		/// Stops the Windows hook.
		/// </summary>
		public void Stop() 
		{
			// The parameterless form unhooks both and throws on failure, unlike the finaliser
			// path.
			Stop(true, true, true);
		}

        /// <summary>
        /// Stops the Windows hook
        /// </summary>
        /// <param name="xiUninstallMouseHook">Uninstalls the mouse hook.</param>
        /// <param name="xiUninstallKeyHook">Uninstalls the key hook.</param>
        /// <param name="xiThrowExceptions">Determines wether exceptions are thrown or not.</param>
        public void Stop(bool xiUninstallMouseHook, bool xiUninstallKeyHook, bool xiThrowExceptions)
        {
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(5));
            // if mouse hook set and must be uninstalled
            if (mMouseHookHandle != 0)
            {
                if (xiUninstallMouseHook)
                {
                    //uninstall hook
                    int retMouse = UnhookWindowsHookEx(mMouseHookHandle);
                    //reset invalid handle
                    mMouseHookHandle = 0;
                    //if failed and exception must be thrown
                    if (retMouse == 0)
                    {
                        if (xiThrowExceptions)
                        {
                            //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                            int errorCode = Marshal.GetLastWin32Error();
                            //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                            throw new Win32Exception(errorCode);
                        }
                    }
                }
            }

            // if keyboard hook set and must be uninstalled
            if (mKeyHookHandle != 0)
            {
                if (xiUninstallKeyHook)
                {
                    //uninstall hook
                    int retKeyboard = UnhookWindowsHookEx(mKeyHookHandle);
                    //reset invalid handle
                    mKeyHookHandle = 0;
                    //if failed and exception must be thrown
                    if (retKeyboard == 0)
                    {
                        if (xiThrowExceptions)
                        {
                            //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                            int errorCode = Marshal.GetLastWin32Error();
                            //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                            throw new Win32Exception(errorCode);
                        }
                    }
                }
            }

            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(6));
        }
		#endregion

		#region Internal members		
		/// <summary>
		/// A callback for the hooks that lets us know when an event occurs.
		/// </summary>
		// ReSharper disable InconsistentNaming
		delegate int HookProc(int nCode, int wParam, IntPtr lParam);
		// ReSharper restore InconsistentNaming

		#region event methods

		/// <summary>
		/// Event to call on mouse activity.
		/// </summary>
		/// <param name="xiSender">Object responsible for call.</param>
		/// <param name="e">Parameters of call.</param>
		public delegate void MouseHookEventHandler(object xiSender, MouseHookEventArgs e);
        /// <summary>
        /// Event to call on key activity.
        /// </summary>
        /// <param name="xiSender">Object responsible for call.</param>
        /// <param name="e">Parameters of call.</param>
        public delegate void KeyHookEventHandler(object xiSender, EventArgs e);
        /// <summary>
        /// Event to call on key down.
        /// </summary>
        /// <param name="xiSender">Object responsible for call.</param>
        /// <param name="e">Parameters of call.</param>
        public delegate void KeyDownEventHandler(object xiSender, KeyEventArgs e);
		#endregion

		#region windows structure definitions
		[StructLayout(LayoutKind.Sequential)]
		private class POINT
		{
			// ReSharper disable InconsistentNaming
			// ReSharper disable NotAccessedField.Local
			public int x;
			public int y;
			// ReSharper restore NotAccessedField.Local
			// ReSharper restore InconsistentNaming
		}
	
		[StructLayout(LayoutKind.Sequential)]
		private class MouseLLHookStruct
		{
			public POINT pt;
			// ReSharper disable NotAccessedField.Local
			public int mouseData;
			public int flags;
			// ReSharper restore NotAccessedField.Local
			public int time;
			// ReSharper disable InconsistentNaming
			public int dwExtraInfo;
			// ReSharper restore InconsistentNaming
		}
		#endregion
		#endregion
	
		#region Windows function imports

		[DllImport("user32.dll", CharSet = CharSet.Auto,
			 CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern int SetWindowsHookEx(
			int idHook,
			HookProc lpfn,
			IntPtr hMod,
            int dwThreadId);

		[DllImport("user32.dll", CharSet = CharSet.Auto,
			 CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern int UnhookWindowsHookEx(int idHook);

		[DllImport("user32.dll", CharSet = CharSet.Auto,
			 CallingConvention = CallingConvention.StdCall)]
		private static extern int CallNextHookEx(
			int idHook,
			int nCode,
			int wParam,
			IntPtr lParam);
		#endregion

		#region windows constants

		private const int HC_ACTION = 0;

		private const int WH_MOUSE_LL = 14;
		private const int WH_KEYBOARD	= 2;
		private const int WH_MOUSE = 7;
		
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;

		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_RBUTTONUP = 0x0205;
		private const int WM_MBUTTONUP = 0x0208;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_RBUTTONDBLCLK = 0x0206;
		private const int WM_MBUTTONDBLCLK = 0x0209;
		private const int WM_MOUSEWHEEL = 0x020A;

        #endregion

        #region properties
        /// <summary>
        /// Gets or sets mouse hook handle to install or uninstall.
        /// </summary>
        /// <value>The mouse hook handle.</value>
        private int mMouseHookHandle;
        /// <summary>
        /// Gets or sets Keyboard hook handle to install or uninstall.
        /// </summary>
        /// <value>The key hook handle.</value>
        private int mKeyHookHandle;
        /// <summary>
        /// Gets or sets mouse hook to install.
        /// </summary>
        /// <value>The mouse hook procedure.</value>
        private static HookProc mMouseHookProcedure;
        /// <summary>
        /// Gets or sets key hook to install.
        /// </summary>
        /// <value>The key hook procedure.</value>
        private static HookProc mKeyHookProcedure;
        #endregion

		#region Handles
		/// <summary>
		/// A callback function which will be called every time a mouse activity detected.
		/// </summary>
		private int MouseHookProc(int xiCode, int xiWParam, IntPtr xiLParam)
		{
			// if ok and someone listens to our events
			if (xiCode == HC_ACTION && OnMouseActivity != null)
			{
				//Marshall the data from callback.
				MouseLLHookStruct mouseHookStruct = (MouseLLHookStruct)Marshal.PtrToStructure(xiLParam, typeof(MouseLLHookStruct));

                // Only left, right and middle presses and middle releases set a button; moves,
                // left or right releases and the wheel give None with a click count of 0.
                MouseButtons buttonPressed = MouseButtons.None;
                eMiddleButtonState middleButtonState = eMiddleButtonState.None;
                short wheelDelta = 0;
				switch (xiWParam)
				{
					case WM_LBUTTONDOWN:
						buttonPressed = MouseButtons.Left;
						break;

					case WM_RBUTTONDOWN:
						buttonPressed = MouseButtons.Right;
						break;

					case WM_MBUTTONDOWN:
						buttonPressed = MouseButtons.Middle;
                        middleButtonState = eMiddleButtonState.Down;
						break;

                    case WM_MBUTTONUP:
                        buttonPressed = MouseButtons.Middle;
                        middleButtonState = eMiddleButtonState.Up;
                        break;

                    case WM_MOUSEWHEEL:
                        // The wheel delta is taken from the high 16 bits of the extra info field
                        // and sign-extended by the cast to short, so scrolling down is negative.
                        wheelDelta = (short)((mouseHookStruct.dwExtraInfo >> 16) & 0xffff);
                        break;
				}

                int clickCount = 0;
                if (buttonPressed != MouseButtons.None)
                {
                    // No switch case sets a button for a double-click message, so in practice a
                    // pressed button always yields a count of 1.
                    if (xiWParam == WM_LBUTTONDBLCLK || xiWParam == WM_RBUTTONDBLCLK)
                    {
                        clickCount = 2;
                    }
                    else
                    {
                        clickCount = 1;
                    }
                }

                MouseHookEventArgs e = new MouseHookEventArgs(
                    buttonPressed,
                    clickCount,
                    mouseHookStruct.pt.x,
                    mouseHookStruct.pt.y,
                    wheelDelta,
                    middleButtonState
                );             

                OnMouseActivity(this, e);
			}

			//call next hook
			return CallNextHookEx(mMouseHookHandle, xiCode, xiWParam, xiLParam);
		}

		/// <summary>
		/// A callback function which will be called every time a keyboard activity detected.
		/// </summary>
		private int KeyHookProc(int xiCode, int xiWParam, IntPtr xiLParam)
		{
			//it was ok and someone listens to events
			if (xiCode == HC_ACTION && OnKeyDown != null)
			{
				//raise KeyDown
				{
					// Bit 31 of the keyboard lParam is the transition state; clear means the key
					// is going down, so only presses raise OnKeyDown.
					bool isKeyDown = (((Int64)xiLParam & 0x80000000) == 0x00000000);
					if (isKeyDown)
					{
						// The current Shift, Ctrl and Alt state is merged into the key code so
						// handlers can test combinations.
						KeyEventArgs e = new KeyEventArgs((Keys)xiWParam | Control.ModifierKeys);
                        OnKeyDown(this, e);
					}
				}
			}

			//call next hook
			return CallNextHookEx(mKeyHookHandle, xiCode, xiWParam, xiLParam);
		}
		#endregion
	}
}
