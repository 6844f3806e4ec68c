/*
 * Wraps Windows Forms calls that can raise SecurityException, so callers get null or a fallback
 * result instead of the exception. The window queries assert UIPermission for all windows before
 * reading the property. Focus and capture fall back to native handle calls when the managed call
 * is refused. Date parsing tries an exact format, then a culture parse, then a rebuild of the
 * digit groups. All members are static and keep no shared state.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Permissions;
using System.Security;
using System.Text.RegularExpressions;

namespace Infragistics.Win.UltraWinSchedule
{
	internal class ScheduleUtilities
	{
		/// <summary>
		/// The private constructor stops instances from being created; callers use only the static
		/// members.
		/// </summary>
		private ScheduleUtilities( ) {}
		internal static Form ActiveForm
		{
			get
			{
				try
				{
					// The assert lets the Form.ActiveForm read proceed even when callers further
					// up the stack lack window permission; a refused assert makes the getter
					// return null.
					UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
					perm.Assert();
					return Form.ActiveForm;
				}
				catch( SecurityException )
				{
				}

				return null;
			}
		}

		internal static Form FindForm( System.Windows.Forms.Control control )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				perm.Assert();
				return control.FindForm( );
			}
			catch( SecurityException )
			{
			}
			return null;
		}

		internal static bool FocusIGControl( Control control )
		{
			try
			{
				if ( control is UltraCalendarCombo )
					return ((UltraCalendarCombo)control).Focus( );

				return control.Focus();
			}
			catch( SecurityException )
			{
				// only in the face of an exception will we try to peek at the control type.
				if ( control.CanFocus && 
					Infragistics.Shared.DisposableObject.HasSamePublicKey( control.GetType( ) ) )
				{
					try
					{
						NativeWindowMethods.SetFocusApi( control.Handle );

						// don't do a handle is created check because we know it already exists.
					}
					catch( SecurityException )
					{
					}
				}

			}

			// The result comes from Focused rather than from Focus's return value, so the native
			// SetFocusApi fallback path still reports whether focus actually moved.
			return control.Focused;
		}

		internal static Form GetMdiParent( Form form )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				perm.Assert();
				return form.MdiParent;
			}
			catch( SecurityException )
			{
			}
			return null;
		}

		internal static Control GetParent( Control control )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				perm.Assert();
				return control.Parent;
			}
			catch( SecurityException )
			{

			}
			return null;
		}

		internal static void SetControlCapture( Control control, bool capture )
		{
			// Returns early when the capture state already matches, so no permission check or
			// native call is made.
			if ( control.Capture == capture )
				return;
			
			// Don't demand if releasing the capture
			if ( false == capture )
			{
				control.Capture = capture;
				return;
			}

			
			try
			{
				control.Capture = capture;
			}
			catch( SecurityException )
			{
				// only in the face of an exception will we try to peek at the control type.
				try
				{
					// The native fallback runs only when a handle exists, because reading Handle
					// otherwise creates one.
					if ( control.IsHandleCreated )
						NativeWindowMethods.SetCaptureApi( control.Handle );
				}
				catch( SecurityException )
				{
				}
			}			
		}

		/// <summary>
		/// Each of the three parse attempts runs only while result is still null. The method
		/// returns a boxed DateTime or null. With throwException set, it throws the last caught
		/// exception, or a new FormatException if none was caught.
		/// </summary>
		internal static object ParseDate( string dateString, string formatString, IFormatProvider formatProvider, bool throwException )
		{
			object result = null;
			Exception exception = null;

			// A null or empty format string skips ParseExact and goes straight to the culture
			// parse.
			if ( null != formatString && formatString.Length > 0 )
			{
				try
				{
					result = DateTime.ParseExact( dateString, formatString, formatProvider, DateTimeStyles.AllowWhiteSpaces );
				}
				catch ( Exception ex )
				{
					exception = ex;
				}
			}

			if ( null == result )
			{
				try
				{
					result = DateTime.Parse( dateString, formatProvider, DateTimeStyles.AllowWhiteSpaces );
				}
				catch ( Exception ex )
				{
					exception = ex;
				}
			}

			if ( null == result )
			{
				DateTimeFormatInfo dateTimeFormatInfo = null != formatProvider ? formatProvider.GetFormat( typeof( DateTimeFormatInfo ) ) as DateTimeFormatInfo : null;
						
				string dateSeparator = null != dateTimeFormatInfo ? dateTimeFormatInfo.DateSeparator : CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
						
				string dateRegEx = "\\d{1,4}" ;
						
				// The input is split into runs of one to four digits and joined with the
				// provider's separator. For example, "7 4 9" with separator "/" becomes "7/4/9"
				// before it is parsed again.
				MatchCollection matches = Regex.Matches( dateString, dateRegEx, RegexOptions.IgnoreCase );
				
				// Only exactly three digit groups are rebuilt; two or four groups leave result
				// null.
				if ( null != matches && 3 == matches.Count )
				{
					dateString = string.Format( "{0}{1}{2}{1}{3}", matches[0], dateSeparator, matches[1], matches[2] );

					try
					{
						result = DateTime.Parse( dateString, formatProvider, DateTimeStyles.AllowWhiteSpaces );
					}
					catch ( Exception ex )
					{
						exception = ex;
					}
				}
			}

			if ( null == result )
			{
				if ( throwException )
					throw null != exception ? exception : new FormatException( );
			}

			return result;
		}
	}
}
