using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

namespace Infragistics.Win.UltraWinStatusBar
{
    #region NativeWindowMethods

    /// <summary>
    /// Reference to native methods.
    /// </summary>
    [ComVisible(false)]
    [SuppressUnmanagedCodeSecurity]
    internal class NativeWindowMethods
    {
        #region Private Constants

        // Constants
        private const int EM_LINEINDEX = 0xBB;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCMOUSEMOVE = 0x00A0;
        private const int WM_USER = 0x0400;
        private const int EM_GETTEXTEX = WM_USER + 94;
        private const int EM_GETTEXTLENGTHEX = WM_USER + 95;
        private const int EM_POSFROMCHAR = 214;
        private const int EM_CHARFROMPOS = 215;
        private const int GT_DEFAULT = 0;
        private const int GT_USECRLF = 1;
        private const int GT_SELECTION = 2;
        private const int CP_ACP = 0;
        private const int CP_WINUNICODE = 1200;
        /// <summary>
        /// This is the HRESULT value that GetTextUnsafe compares against the length result.
        /// </summary>
        private const int E_INVALIDARG = -2147024809;
        private const int GTL_DEFAULT = 0;
        private const int GTL_USECRLF = 1;
        private const int GTL_PRECISE = 2;
        private const int GTL_CLOSE = 4;
        private const int GTL_NUMCHARS = 8;
        private const int GTL_NUMBYTES = 16;

        #endregion Private Constants

        #region Internal Constant

        /// <summary>
        /// A specific property can be retrieved by supplying its index,
        /// instead of -1,
        /// </summary>
        internal const int GWL_STYLE = -16;          // style bits
        internal const int GWL_EX_STYLE = -20;       // extended style bits

        /// <summary>
        /// Window has a thick frame style.
        /// </summary>
        internal const int WS_THICKFRAME = 0x00040000;

        // HitTest Constants
        internal const int HTNOWHERE = 0;
        internal const int HTCLIENT = 1;
        internal const int HTCAPTION = 2;
        internal const int HTSYSMENU = 3;
        internal const int HTGROWBOX = 4;
        internal const int HTLEFT = 10;
        internal const int HTRIGHT = 11;
        internal const int HTTOP = 12;
        internal const int HTTOPLEFT = 13;
        internal const int HTTOPRIGHT = 14;
        internal const int HTBOTTOM = 15;
        internal const int HTBOTTOMLEFT = 16;
        internal const int HTBOTTOMRIGHT = 17;
        internal const int HTBORDER = 18;

        #endregion Internal Constant

        #region Private Structure

        /// <summary>
        /// Field order and types follow the native layout that EM_GETTEXTEX reads; reordering them
        /// breaks the message.
        /// </summary>
        private struct GETTEXTEX
        {
            public int cb;
            public int flags;
            public int codepage;
            public IntPtr lpDefaultChar;
            public IntPtr lpUsedDefChar;
        }

        /// <summary>
        /// Field order follows the native layout that EM_GETTEXTLENGTHEX reads.
        /// </summary>
        private  struct GETTEXTLENGTHEX
        {
            public int flags;
            public int codepage;
        }

        /// <summary>
        /// The field order is x then y, which matches the native POINT passed by value to
        /// WindowFromPoint.
        /// </summary>
        private struct POINT
        {
            public int x;
            public int y;
        }

        #endregion Private Structure

        #region Interop

        /// <summary>
        /// Sends a message to windows indicated by the hWnd parameter.
        /// </summary>
        /// <param name="hWnd">The window handle of the target window.</param>
        /// <param name="msg">The window's message to send.</param>
        /// <param name="wParam">Contains additional information specific to the message being sent.</param>
        /// <param name="lParam">Contains additional information specific to the message being sent.</param>
        /// <returns>Returns the result of executing the message.</returns>
        [DllImport("user32.dll", EntryPoint = "SendMessage",
          CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        #endregion Interop

        #region Internal Methods

        #region GetKeyboardState

        [DllImport("user32.dll", EntryPoint="GetKeyboardState")]
        internal static extern int GetKeyboardState(
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 256, ArraySubType = UnmanagedType.I1, SizeParamIndex = 0)][In,Out]
			byte[] lpKeyState);

        #endregion GetKeyboardState

        #region GetKeyState

        [DllImport("user32.dll", EntryPoint="GetKeyState")]
        internal static extern short GetKeyState(int nVirtKey);

        #endregion GetKeyState

        #region GetLineIndex

        /// <summary>
        /// Returns the character index of the line specified in the lineNumber parameter.
        /// </summary>
        /// <param name="lineNumber">The specified line.</param>
        /// <param name="richText">The target RichTextBox control.</param>
        /// <returns>An integer indicating the index of the line.</returns>
        internal static int GetLineIndex(int lineNumber, RichTextBox richText)
        {
            // A null control gives -1 rather than a line index.
            if (richText == null)
            {
                return -1;
            }

            // This reads richText.Handle without checking IsHandleCreated, so it can create the
            // handle.
            return SendMessage(
                richText.Handle,
                EM_LINEINDEX,
                new IntPtr(lineNumber),
                IntPtr.Zero).ToInt32();
        }

        #endregion GetLineIndex

        #region SendMessage
		
        /// <summary>
        /// These overloads exist so that each message gets its pointer parameter marshaled by
        /// reference in the right slot. EM_POSFROMCHAR takes the POINT in wParam, while
        /// EM_CHARFROMPOS takes it in lParam.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, ref POINT wParam, IntPtr lParam);

        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, ref POINT lParam);

        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, ref GETTEXTLENGTHEX wParam, IntPtr lParam);

        /// <summary>
        /// Auto CharSet makes the StringBuilder marshal with the same character size that
        /// SystemDefaultCharSize reports. This keeps cb and the code page consistent.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage",CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, ref GETTEXTEX wParam, StringBuilder lParam);        
		
        #endregion SendMessage

        #region StartContainerResize
        
        /// <summary>
        /// Start a container resize.
        /// </summary>
        internal static IntPtr StartContainerResize(Control container, int hitTestCode)
        {
            try
            {
                // Any exception, including a failure to get the handle, is swallowed so the caller
                // only sees the -1 result.
                return NativeWindowMethods.StartContainerResize(container.Handle, hitTestCode);
            }
            catch
            {
            }

            // -1 tells the caller that the resize could not be started, unlike the message's own
            // result.
            return new IntPtr(-1);
        }

        /// <summary>
        /// Start a container resize.
        /// </summary>
        /// <param name="hWnd">Container handle.</param>
        /// <param name="hitTestCode">Hit test code.</param>
        /// <returns>Non-zero if successful.</returns>
		private static IntPtr StartContainerResize(IntPtr hWnd, int hitTestCode)
		{
            // Sending a non-client left button down with a border hit-test code makes the window
            // begin its own modal resize, as if the user pressed that border. The return value is
            // whatever SendMessage returns.
            return NativeWindowMethods.SendMessage(
                hWnd,
				NativeWindowMethods.WM_NCLBUTTONDOWN,
				new IntPtr(hitTestCode),
				IntPtr.Zero);
		}

        #endregion StartContainerResize

        #region WindowFromPoint

        /// <summary>
        /// The WindowFromPoint function retrieves a handle to the window that contains the specified point.
        /// </summary>
        /// <param name="Point">Specifies the client coordinates of the point to be checked.</param>
        /// <returns>
        /// The return value is the handle of the window that contains the point. If no window exists at the given point, the return value is <see cref="IntPtr.Zero"/>. If the point is over a static text control, the return value is the handle of the window beneath the point; a subsequent call to the <see cref="GetWindowHandle"/> function excluding static controls, using this handle retrieves a handle to the control of interest.       
        /// </returns>
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(NativeWindowMethods.POINT Point);

        /// <summary>
        /// Unsafe method for calling WindowFromPoint.
        /// </summary>
        /// <param name="point">A <see cref="System.Drawing.Point"/>.</param>
        /// <returns>A <see cref="System.IntPtr"/> that represents a windows handle.</returns>
        private static IntPtr GetWindowHandleUnsafe(Point point)
        {
            // A local POINT copies the coordinates so the native layout is passed by value.
            NativeWindowMethods.POINT localPoint = new NativeWindowMethods.POINT();
            localPoint.x = point.X;
            localPoint.y = point.Y;

            return NativeWindowMethods.WindowFromPoint(localPoint);
        }


        /// <summary>
        /// The WindowFromPoint function retrieves a handle to the window that contains the specified point.
        /// </summary>
        /// <param name="point">The point to be checked.</param>
        /// <returns>
        /// The return value is the handle of the window that contains the point. If no window exists at the given point, 
        /// the return value is NULL. If the point is over a static text control, the return value is the handle of the 
        /// window beneath the point; a subsequent call to The WindowFromPoint function should use this handle retrieves a 
        /// handle to the control of interest
        /// </returns>
        internal static IntPtr GetWindowHandle(Point point)
        {
            try
            {
                return GetWindowHandleUnsafe(point);
            }
            catch (SecurityException)
            {
            }

            // Zero is also what WindowFromPoint returns when no window is at the point, so a
            // denied call looks the same as an empty point.
            return IntPtr.Zero;
        }

        #endregion WindowFromPoint

        #region GetCharIndexFromPosition
        
        /// <summary>
        /// Unmanaged method for calling the GetCharIndexFromPosition method on the RichTextBox control.
        /// </summary>
        /// <param name="rtf">The <see cref="System.Windows.Forms.RichTextBox"/> control used by the status bar.</param>
        /// <param name="position">A <see cref="System.Drawing.Point"/>.</param>
        /// <returns>Returns the character index of the character at the position specified in the position parameter.</returns>
        private static int GetCharIndexFromPositionUnsafe(RichTextBox rtf, Point position)
        {
            //Declare a new POINT taking the position Point parameter.
            POINT pos = new POINT();
            pos.x = position.X;
            pos.y = position.Y;

            //Sends the message to the control requesting the EM_CHARFROMPOS message.
            int index = (int)SendMessage(
                rtf.Handle, 
                EM_CHARFROMPOS, 
                IntPtr.Zero, 
                ref pos).ToInt64();

			// It appears that the EM_CHARFROMPOS returns +1 the actual length
			// of the string if the point is after the last char. This seems to happen
			// if the string ends w/ a \r. Therefore, we need to check to see if
			// the index is > the length if so return length - 1
			//
			int length = GetTextLengthUnsafe(rtf);

			// When the point lies past the end of the text, the index is clamped so callers never
			// get an index beyond the text; for length 5 and index 6 the result is 4. When the
			// length is 0 the result is 0.
			if (index > length)
				index = System.Math.Max(length - 1, 0);

            return index;
        }


        /// <summary>
        /// Returns the character index of the character at the position specified in the position parameter.
        /// </summary>
        /// <param name="rtf">The <see cref="System.Windows.Forms.RichTextBox"/> control used by the status bar.</param>
        /// <param name="position">A <see cref="System.Drawing.Point"/>.</param>
        /// <returns>Returns the character index of the character at the position specified in the position parameter.</returns>
        internal static int GetCharIndexFromPosition(RichTextBox rtf, Point position)
        {
            if (rtf == null)
            {
                return -1;
            }

            // The native path needs an existing handle, because reading Handle would otherwise
            // create one. Without a handle, and after a SecurityException, the managed RichTextBox
            // member answers instead.
            if (rtf.IsHandleCreated)
            {
                try
                {
                    return GetCharIndexFromPositionUnsafe(rtf, position);
                }
                catch (SecurityException)
                {
                }
            }

            // This is reached when there is no handle or the native call was denied.
            return rtf.GetCharIndexFromPosition(position);
        }

        #endregion GetCharIndexFromPosition

        #region GetPositionFromCharIndex

        /// <summary>
        /// Unmanaged method for calling the GetPositionFromCharIndex method on the RichTextBox control.
        /// </summary>
        /// <param name="rtf">The <see cref="System.Windows.Forms.RichTextBox"/> control used by the status bar.</param>
        /// <param name="index">Index of a character within the text of the control.</param>
        /// <returns>Returns the position within the control at which the specified character is located.</returns>
        private static Point GetPositionFromCharIndexUnsafe(RichTextBox rtf, int index)
        {
            //Initializes a new POINT
            POINT pos = new POINT();

            //Send message to obtain position of a specified char.
            NativeWindowMethods.SendMessage(
                rtf.Handle, 
                EM_POSFROMCHAR, 
                ref pos, 
                new IntPtr(index));


            //Return a new point structure converting the POINT coordinates.
            return new Point(pos.x, pos.y);
        }


        /// <summary>
        /// Returns the position of the character at the specified index.
        /// </summary>
        /// <param name="rtf">The <see cref="System.Windows.Forms.RichTextBox"/> control used by the status bar.</param>
        /// <param name="index">Index of a character within the text of the control.</param>
        /// <returns>Returns the position within the control at which the specified character is located.</returns>
        internal static Point GetPositionFromCharIndex(RichTextBox rtf, int index)
        {
            if (rtf == null)
            {
                return Point.Empty;
            }

            if (rtf.IsHandleCreated)
            {
                try
                {
                    // Indexes outside 0..length return Point.Empty before the message is sent, so
                    // the native path does not query positions beyond the text. An index equal to
                    // the length is still allowed.
                    if (index < 0 || index > GetTextLengthUnsafe(rtf))
                    {
                        return Point.Empty;
                    }

                    return GetPositionFromCharIndexUnsafe(rtf, index);
                }
                catch (SecurityException)
                {
                }
            }

            // This is reached when there is no handle or the native call was denied. The range
            // check above is skipped here.
            return rtf.GetPositionFromCharIndex(index);
        }

        #endregion GetPositionFromCharIndex

        #region GetText

        /// <summary>
        /// Returns the length of the text of the instance of the RichTextBox control.
        /// </summary>
        /// <param name="rtf">The instance of the <see cref="System.Windows.Forms.RichTextBox"/> control to be used.</param>
        /// <returns>An integer indicating the length of the text of the instance of the RichTextBox control.</returns>
        private static int GetTextLengthUnsafe(RichTextBox rtf)
        {
            NativeWindowMethods.GETTEXTLENGTHEX gtl = new NativeWindowMethods.GETTEXTLENGTHEX();
            gtl.flags = NativeWindowMethods.GTL_DEFAULT;
            // The code page has to match the marshaled character size, or the count comes back in
            // different units than the caller's string; 1-byte chars use CP_ACP and 2-byte chars
            // use CP_WINUNICODE.
            gtl.codepage = Marshal.SystemDefaultCharSize == 1 ? NativeWindowMethods.CP_ACP : NativeWindowMethods.CP_WINUNICODE;

            return (int)NativeWindowMethods.SendMessage(rtf.Handle, NativeWindowMethods.EM_GETTEXTLENGTHEX, ref gtl, IntPtr.Zero).ToInt64();
        }



        /// <summary>
        /// Returns the text in a new StringBuilder.
        /// </summary>
        /// <param name="rtf">The instance of the <see cref="System.Windows.Forms.RichTextBox"/> control to be used.</param>
        /// <returns>A <see cref="System.String"/>, containing the text of the RichTextBox control.</returns>
        private static string GetTextUnsafe(RichTextBox rtf)
        {
            int length = NativeWindowMethods.GetTextLengthUnsafe(rtf);
            if (length == NativeWindowMethods.E_INVALIDARG)
            {
                return null;
            }

            // The length excludes the terminator, and EM_GETTEXTEX writes one, so one extra slot
            // is reserved; for 10 characters the buffer holds 11.
            length++;

            StringBuilder sb = new StringBuilder(length);

            NativeWindowMethods.GETTEXTEX gt = new NativeWindowMethods.GETTEXTEX();
            // cb is a byte count, not a character count; with 2-byte chars an 11-slot buffer gives
            // cb = 22, while with 1-byte chars it gives 11.
            gt.cb = length * Marshal.SystemDefaultCharSize;
            gt.flags = NativeWindowMethods.GT_DEFAULT;
            // This must agree with the code page used for the length query, or the buffer size and
            // cb can disagree with what the control writes.
            gt.codepage = Marshal.SystemDefaultCharSize == 1 ? NativeWindowMethods.CP_ACP : NativeWindowMethods.CP_WINUNICODE;
            gt.lpDefaultChar = IntPtr.Zero;
            gt.lpUsedDefChar = IntPtr.Zero;

            // The return value is not checked; the result always comes from the StringBuilder,
            // which ends at the first terminator written.
            int ret = (int)NativeWindowMethods.SendMessage(rtf.Handle, NativeWindowMethods.EM_GETTEXTEX, ref gt, sb).ToInt64();

            return sb.ToString();
        }


        /// <summary>
        /// Returns the text contained within the rich RichTextBox Control
        /// </summary>
        /// <param name="rtf">The instance of the <see cref="System.Windows.Forms.RichTextBox"/> control to be used.</param>
        /// <returns>A <see cref="System.String"/>, containing the text of the RichTextBox control.</returns>
        internal static string GetText(RichTextBox rtf)
        {
            if (rtf == null)
            {
                return null;
            }


            if (rtf.IsHandleCreated)
            {
                try
                {
                    return GetTextUnsafe(rtf);
                }
                catch (SecurityException)
                {
                }
            }

            return rtf.Text;
        }

        #endregion GetText

        #region GetTextLength

        /// <summary>
        /// Returns the length of the text of the instance of the RichTextBox control.
        /// </summary>
        /// <param name="rtf">The instance of the <see cref="System.Windows.Forms.RichTextBox"/> control to be used.</param>
        /// <returns>An integer indicating the length of the text of the instance of the RichTextBox control.</returns>
        internal static int GetTextLength(RichTextBox rtf)
        {
            if (rtf == null)
            {
                return -1;
            }


            if (rtf.IsHandleCreated)
            {
                try
                {
                    // The assert covers only this call. The other public wrappers have no assert,
                    // so they rely on their callers' permissions or fall back to the managed
                    // member.
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    sp.Assert();

                    return GetTextLengthUnsafe(rtf);
                }
                catch (SecurityException)
                {
                }
            }

            return rtf.TextLength;
        }

        #endregion GetTextLength

        #region GetLines

        /// <summary>
        /// Gets an array of strings containing the lines of the control.
        /// </summary>
        /// <param name="rtf">The instance of the <see cref="System.Windows.Forms.RichTextBox"/> control to be used.</param>
        /// <returns>An array of strings.</returns>
        internal static string[] GetLines(RichTextBox rtf)
        {
			// You can use the EM_GETLINE but it doesn't really handle
			// soft carriage returns caused by word wrapping so just get
			// the text and manually parse it.
			//
			string str = GetText(rtf);

			System.Collections.ArrayList list = new System.Collections.ArrayList();

			int prevPos = 0;
			// The text is split manually on CR, LF and form feed. This way wrapped lines stay in
			// one piece, and CRLF, a lone CR or a lone LF each count as a single break.
			for (int i0 = 0; i0 < str.Length; )
			{
				// Each pass starts a new line at the first character after the previous break.
				prevPos = i0;
				// look for the first line break
				for (; i0 < str.Length; i0++)
				{
					char ch = str[i0];
					
					// Form feed is treated as a line break here as well.
					if (ch == '\r' || ch == '\n' || ch == '\x0c')
						break;
				}

				string substr = str.Substring(prevPos, i0 - prevPos);

				list.Add(substr);

				// a form feed is a single char
				if (i0 < str.Length && '\x0c' == str[i0])
					i0++;
				else
				{
					// skip the carriage return
					if (i0 < str.Length && '\r' == str[i0])
						i0++;

					// skip the line feed
					if (i0 < str.Length && '\n' == str[i0])
						i0++;
				}
			}

			// A trailing break adds an empty final line; "a\r\n" gives ["a", ""]. An empty string
			// gives an empty array.
			if (str.Length > 0)
			{
				char ch = str[str.Length - 1];

				if (ch == '\r' || ch == '\n' || ch == '\x0c')
					list.Add(string.Empty);
			}

			return (string[])list.ToArray(typeof(string));
        }

        #endregion GetLines

        #region GetWindowLong

        /// <summary>
        /// API Method - The GetWindowLong function retrieves information about the specified window. The function also retrieves the value at a specified offset into the extra window memory.
        /// </summary>
        /// <param name="hwnd">Handle to the window.</param>
        /// <param name="nIndex">Specifies the zero-based offset to the value to be retrieved.</param>
        /// <returns>If the function succeeds, the return value is the requested value.</returns>
        [DllImport("user32", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        private extern static int GetWindowLong(IntPtr hwnd, int nIndex);

        /// <summary>
        /// API Method - The GetWindowLong function retrieves information about the specified window. The function also retrieves the value at a specified offset into the extra window memory.
        /// </summary>
        /// <param name="hwnd">Handle to the window.</param>
        /// <param name="nIndex">Specifies the zero-based offset to the value to be retrieved.</param>
        /// <returns>If the function succeeds, the return value is the requested value.</returns>
        internal static int GetWindowLongApi(IntPtr hwnd, int nIndex)
        {
            // The value returned is a 32-bit int, which covers the GWL_STYLE and GWL_EX_STYLE
            // bits.
            return GetWindowLong(hwnd, nIndex);
        }

        #endregion GetWindowLong

        #region IsDWMCompositionEnabled
        
        /// <summary>
        /// Determine if Desktop Window Manager composition is enabled, meaning the application is running on Windows Vista,
        /// or other platform that supports and is running DWM.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = true)]
        private static extern int DwmIsCompositionEnabled([MarshalAs(UnmanagedType.Bool)] out bool enabled);

        /// <summary>
        /// Unsafe method for determining Aero Theme
        /// </summary>
        /// <returns>DWM composition value</returns>
        private static bool IsDWMCompositionEnabledUnsafe()
        {
            bool isDWMCompositionEnabled;

            // Will be zero if successful
            int returnCode = NativeWindowMethods.DwmIsCompositionEnabled(out isDWMCompositionEnabled);

            // The out value counts only when the HRESULT is 0; any failure code reports false.
            return returnCode == 0 ? isDWMCompositionEnabled : false;
        }

        /// <summary>
        /// Determine if Desktop Window Manager composition is enabled, meaning the application is running on Windows Vista,
        /// or other platform that supports and is running DWM.
        /// </summary>
        internal static bool IsDWMCompositionEnabled
        {
            get
            {
                // Quick fix for earlier operating systems to speed performance
                // Vista has version 6, <Vista has version 5.02, 5.1 and 5.0
                if (Environment.OSVersion.Version.Major < 6)
                {
                    return false;
                }

                try
                {
                    return IsDWMCompositionEnabledUnsafe();
                }
                catch
                {
                    // will return false
                }

                return false;
            }
        }

        #endregion IsDWMCompositionEnabled


        #endregion Internal Methods
    }
    #endregion NativeWindowMethods
}
