using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Common
{
	/// <summary>
	/// Static helper methods that can be used by various different applications.
	/// </summary>
	public class StaticHelpers
	{
		private static string mDialogueFontName = "";
		private static float mDialogueFontSize = 8.25f;
		private static Font mDialogueFont;
		private static Font mDialogueTitleFont;
		private static Font mDialogueWizardIntroFont;

		[System.Runtime.InteropServices.DllImport("User32")]
		private static extern int GetGuiResources(
			IntPtr hProcess, // handle to the process
			int uiFlags	 // resource type
			);

		// User32.DLL, found in c:\windows\system32
		[System.Runtime.InteropServices.DllImport("User32")]
		private static extern IntPtr GetDC(
			IntPtr hWnd  // window handle
			);

		[System.Runtime.InteropServices.DllImport("Gdi32")]
		private static extern Int32 GetDeviceCaps(
			IntPtr hdc,      // handle to device context
			Int32 nIndex  // index of capability
			);

		[System.Runtime.InteropServices.DllImport("User32")]
		private static extern Int32 ReleaseDC(
			IntPtr hWnd,  // handle to window
			IntPtr hDC    // handle to device context
			);

		[System.Runtime.InteropServices.DllImport("User32")]
		private static extern IntPtr GetDesktopWindow();  // handle to desktop window


		/// <summary>
		/// Runs once before first use, so every dialogue font is fixed for the process lifetime; a
		/// later change to the system font size needs a restart to show.
		/// </summary>
		static StaticHelpers()
		{
            // Use Arial instead of Tahoma if Tahoma is not available
            string fontName = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(166)];
            string fontNameTahoma = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(167)];
            // Tahoma is the preferred face and gets 9 points; if it is not installed the fallback
            // face keeps 8.25.
            float fontSize = 8.25f;
            foreach (FontFamily fontFamily in FontFamily.Families)
            {
                if (fontFamily.Name == fontNameTahoma)
                {
                    fontName = fontFamily.Name;
                    fontSize = 9f;
                    break;
                }
            }
            
            mDialogueFontName = fontName;
			
			// Large Fonts
			mDialogueFontSize = (int)(fontSize * GetFontSizeFactor());
			
            mDialogueFont = new Font(mDialogueFontName, mDialogueFontSize);
            
            // Must come after the base size is set, because the title and intro sizes are derived
            // from it.
            mDialogueTitleFont = new Font(mDialogueFontName, DialogueTitleFontSize);
            mDialogueWizardIntroFont = new Font(mDialogueFontName, DialogueWizardIntroFontSize);

		}

		public static Int32 HandleCount
		{
			get
			{
				System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
				const int GR_GDIOBJECTS = 0;
				const int GR_USEROBJECTS = 1;
				// Sums GDI and USER object counts for this process; a rising total between calls
				// points to undisposed fonts, brushes or windows.
				int gdiCount = GetGuiResources(currentProcess.Handle,GR_GDIOBJECTS);
				int usrCount = GetGuiResources(currentProcess.Handle,GR_USEROBJECTS);
				currentProcess.Dispose();
				return gdiCount+usrCount;
			}
		}

		/// <summary>
		/// Falls back to 96 when no device context can be obtained; the context is released only
		/// when it was obtained.
		/// </summary>
		private static Int32 GetScreenDPI()
		{
			IntPtr hwnd = GetDesktopWindow();
			IntPtr hdc = GetDC(hwnd);
			Int32 DPIDefault = 96;

			if (hdc!=IntPtr.Zero)
			{
				// Index 90 is the logical pixels per inch along the screen height.
				DPIDefault = GetDeviceCaps(hdc,90);
				ReleaseDC(hwnd,hdc);
			}
			return DPIDefault;
		}

		/// <summary>
		/// Returns the factor that fonts sizes should be increased by according to the users
		/// settings.
		/// </summary>
		/// <returns>1 if the user has not chosen a larger font size in operating system preferences.</returns>
		public static float GetFontSizeFactor()
		{
			// Large Fonts
			try
			{
				// Any missing key along the path makes OpenSubKey return null, and the next call
				// then throws; the catch turns that into a factor of 1.
				RegistryKey hklm = Registry.CurrentUser;
				// This subkey is opened with write access, which can fail under restricted
				// accounts and also ends in the factor of 1.
				RegistryKey software = hklm.OpenSubKey(_garrovel_EncryptedStringManager.GetString(120),true);
				RegistryKey microsoft = software.OpenSubKey(_garrovel_EncryptedStringManager.GetString(168));
				RegistryKey windows = microsoft.OpenSubKey(_garrovel_EncryptedStringManager.GetString(169));
				RegistryKey currentVersion = windows.OpenSubKey(_garrovel_EncryptedStringManager.GetString(170));
				RegistryKey wmetrics = currentVersion.OpenSubKey(_garrovel_EncryptedStringManager.GetString(171));
                String appliedDPI = (String)wmetrics.GetValue(_garrovel_EncryptedStringManager.GetString(172));
                
                if (appliedDPI == _garrovel_EncryptedStringManager.GetString(173))
				{
					return 1.25f;
				}
				else if (appliedDPI == _garrovel_EncryptedStringManager.GetString(174))
				{
					return 1.5f;
				}
				else
				{
					return 1f;
				}
			}
			catch(Exception)
			{
			}
			return 1f;
		}

		/// <summary>
		/// Returns a date that is in the past of the given date and starts on the given day.
		/// </summary>
		/// <param name="xiDayOfWeek">The day the link must start on</param>
		/// <param name="xiDate">The date the link should occur before.</param>
		/// <returns>The last day on the required day of the week.</returns>
		public static DateTime StartsOnDayBeforeDate(DayOfWeek xiDayOfWeek, DateTime xiDate)
		{
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(175));
			// Days to step back, wrapped into 0..6; a date already on the wanted day is returned
			// unchanged. Example: Wednesday (3) back to Monday (1) gives 2.
			int subDays = (int)xiDate.DayOfWeek - (int)xiDayOfWeek;
			if (subDays<0) subDays=7+subDays;
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(176));
			return xiDate.AddDays(-subDays);
		}

		/// <summary>
		/// Returns a date that is in the future of the given date and starts on the given day.
		/// </summary>
		/// <param name="xiDayOfWeek">The day the link must start on</param>
		/// <param name="xiDate">The date the link should occur after.</param>
		/// <returns>The next day on the required day of the week.</returns>
		public static DateTime StartsOnDayAfterDate(DayOfWeek xiDayOfWeek, DateTime xiDate)
		{
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(177));
			// Zero or negative offset to step forward, in -6..0, so a date already on the wanted
			// day is returned unchanged. Example: Wednesday (3) to Monday (1) gives 2 - 7 = -5, so
			// five days on.
			int subDays = (int)xiDate.DayOfWeek - (int)xiDayOfWeek;
			if (subDays>0) subDays=subDays-7;
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(177));
			return xiDate.AddDays(-subDays);
		}

		/// <summary>
		/// Truncates text appropriately to fit in a given label.
		/// </summary>
		public static string TruncateTextForLabel(string xiText, Label xiLabel)
		{
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(178));
			string returnValue = xiText;

			// The label must already sit on a form, since FindForm supplies the Graphics used for
			// measuring.
			using (Graphics gfx = xiLabel.FindForm().CreateGraphics())
			{
				SizeF size = gfx.MeasureString(xiText, xiLabel.Font);

				if ((int)size.Width > xiLabel.Width) // we need this cast
				{
					// Grows the prefix one character at a time until prefix plus suffix no longer
					// fits; the returned text then keeps one character fewer than the first prefix
					// that overflowed.
					for (int i = 0; i < xiText.Length;i++)
					{
						if ((int)gfx.MeasureString(xiText.Substring(0,i) + _garrovel_EncryptedStringManager.GetString(179), xiLabel.Font).Width > xiLabel.Width)
						{
							returnValue = xiText.Substring(0,i-1) + _garrovel_EncryptedStringManager.GetString(179);
							break;
						}
					}
				}
			}
			Trace.Write(eTraceLevel.INFORMATION,_garrovel_EncryptedStringManager.GetString(180));
			return returnValue;
		}

		/// <summary>
		/// Checks arrays for approximate equality. Looks at the lengths and then examines up to 8 randomly picked 
		/// points in the arrays. 
		/// </summary>
		public static bool ArrayEqualsApprox(Array xiLeft, Array xiRight)
		{
			// two nulls result in a pass
			if (xiLeft == null && xiRight == null)
			{
				return true;
			}

			// one null results in a fail
			if ((xiLeft != null && xiRight == null)||(xiLeft == null && xiRight != null))
			{
				return false;
			}

			// check lengths
			if (xiLeft.Length != xiRight.Length)
			{
				return false;
			}
			// initialise a random number generator
			Random rnd = new Random();
			
			// check 8 points in each array
			for (int i = 0; i < 8 && xiLeft.Length > 0; i++)
			{
				int point = rnd.Next(xiLeft.Length);

				if (!object.Equals(xiLeft.GetValue(point), xiRight.GetValue(point)))
				{
					return false;
				}
			}
			
			// looks like they must be equal
			return true;
		}

		#region properties

        public static string DialogueFontName
		{
			get {return mDialogueFontName;}
		}

		public static float DialogueFontSize
		{
			get {return mDialogueFontSize;}
		}
        
        public static float DialogueTitleFontSize
		{
			// Title size is the body size plus 3, rounded down; an 11 point body gives 14.
			get {return (float)Math.Floor(mDialogueFontSize + 3);}
		}

        public static float DialogueWizardIntroFontSize
        {
            get { return (float)Math.Floor(mDialogueFontSize + 2); }
        }

        public static Color CommandBoxCaptionFontColor
        {
            get { return System.Drawing.Color.FromArgb(0x15, 0x1C, 0x55); }
        }

		/// <summary>
		/// Gets the default dialogue font.
		/// </summary>
		public static Font DialogueFont
		{
			get { return mDialogueFont;}
		}

		/// <summary>
		/// Gets the dialogue title font.
		/// </summary>
		public static Font DialogueTitleFont
		{
			get { return mDialogueTitleFont;}
		}

		/// <summary>
		/// Gets the dialogue wizard intro font.
		/// </summary>
		public static Font DialogueWizardIntroFont
		{
			get { return mDialogueWizardIntroFont;}
		}

		#endregion
	}
}
