#region Using directives

using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Windows.Forms;
using Infragistics.Shared;
using Shortcut = System.Windows.Forms.Shortcut;
using SizeF = System.Drawing.SizeF;
using Size = System.Drawing.Size;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarsManagerUtilities class

	/// <summary>
	/// Utility methods and helpers.  Some have CAS security workarounds to enable running in a
	/// sandboxed environment.  Many of these methods were created because of the need to work
	/// around these security exceptions.
	/// </summary>
	internal sealed class ToolbarsManagerUtilities
	{
		#region Private Constructor

		/// <summary>
		/// Only static members, so the constructor is private.
		/// </summary>
		private ToolbarsManagerUtilities() { }

		#endregion Private Constructor

		#region Constants

		internal const ControlStyles DoubleBufferControlStyle = ControlStyles.DoubleBuffer;

		#endregion Constants

		#region ActiveForm

		internal static Form ActiveForm
		{
			get
			{
				try
				{
					// The assert lets Form.ActiveForm run for callers lacking the AllWindows UI
					// permission. If the assert itself is refused, the catch returns null.
					UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
					unrestrictedUIPermission.Assert();

					Form form = Form.ActiveForm;

					// A form that is being disposed is skipped in favour of its owner, so callers
					// never get a disposed form.
					while ( null != form && ( form.Disposing ||
						form.IsDisposed ) )
					{
						form = form.Owner;
					}

					if ( null == form || form.Disposing || form.IsDisposed )
						return null;

					return form;
				}
				catch (SecurityException)
				{
				}

				return null;
			}
		}

		#endregion ActiveForm

		#region ActivateForm
		
		internal static void ActivateForm( Form form )
		{
			try
			{
				// Under restricted permissions Activate can throw, so Win32 fallbacks are tried
				// instead.
				form.Activate();
			}
			catch (SecurityException)
			{
				// Only worth trying the workarounds if the form is visible and the window
				// handle has been created.
				//
				if (!form.Visible || !form.IsHandleCreated)
					return;

				if (form.IsMdiChild)
				{
					// If the form is an MDI child, it should be easy enough to activate it
					// by sending it a WM_MDIACTIVATE message.
					//
					MdiClient client = GetParent(form) as MdiClient;

					if (client != null)
					{
						try
						{
							NativeWindowMethods.SendMessageApi(client.Handle, NativeWindowMethods.WM_MDIACTIVATE, form.Handle, IntPtr.Zero);
						}
						catch (SecurityException)
						{
						}
					}
				}
				else					
				{
					try
					{
						// For non-MDI child forms, we can use a different Win32 API.  It's not as nice
						// as the call above, because it can be affected by the "ForegroundLockTimeout" --
						// see MSDN documentation on that function for more information.
						//
						NativeWindowMethods.SetForegroundWindowApi(form.Handle);
					}
					catch (SecurityException)
					{
					}
				}
			}
		}

		#endregion ActivateForm

		#region AddSizesWithoutOverflow

		/// <summary>
		/// Sums are taken in long and clamped to int.MaxValue; for example widths of int.MaxValue
		/// and 10 give int.MaxValue instead of wrapping negative. Negative sums are not clamped.
		/// </summary>
		internal static Size AddSizesWithoutOverflow(Size size1, Size size2)
		{
			Size sizeSum = new Size();

			long sum = size1.Width;
			sum += size2.Width;
			sizeSum.Width = (int)Math.Min(sum, int.MaxValue);

			sum = size1.Height;
			sum += size2.Height;
			sizeSum.Height = (int)Math.Min(sum, int.MaxValue);

			return sizeSum;
		}
		#endregion AddSizesWithoutOverflow

		#region ContainsFocus

		internal static bool ContainsFocus(ControlContainerTool containerTool)
		{
			return containerTool != null && ContainsFocus(containerTool.Control);
		}

		internal static bool ContainsFocus(PopupControlContainerAgent containerAgent)
		{
			return containerAgent != null && ContainsFocus(containerAgent.ContainedControl);
		}

		/// <summary>
		/// Returns false when the control has no handle yet. Any SecurityException during the
		/// window walk also gives false.
		/// </summary>
		private static bool ContainsFocus(Control containedControl)
		{
			if (containedControl != null &&
				containedControl.IsHandleCreated)
			{
				// If the HasFocus flag is set...
				if (containedControl.ContainsFocus)
					return true;

				try
				{
					// We'll need to figure out the toplevel control and climb from that.
					Form form = UltraToolbarsManager.FindFormHelper(containedControl);

					if (form == null)
						return false;

					if (!form.TopLevel)
					{
						form = form.TopLevelControl as Form;

						if (form == null)
							return false;
					}

					// Get all of the possible handles that can be the owner of the focusd control.
					// Stop when we find the toplevel window (or set to IntPtr.Zero).
					IntPtr topLevelHandle = form.Handle;
					// Walks from the focused window up through parents, then owners, until it
					// reaches the top-level form. A chain that ends elsewhere means focus is
					// outside the form.
					IntPtr parentHandle = NativeWindowMethods.GetFocusApi();

					while (parentHandle != IntPtr.Zero)
					{
						// We reached the top level window...no need to navigate any further.
						if (parentHandle == topLevelHandle)
							break;

						IntPtr testParent = NativeWindowMethods.GetParentApi(parentHandle);
						// GWL_HWNDPARENT returns the owner window of a top-level window, which
						// GetParent would not report.
						IntPtr testOwner = NativeWindowMethods.GetWindowLong(parentHandle, NativeWindowMethods.GWL_HWNDPARENT);

						// If we have a window parent, we're simply a child window of the parent.
						if (testParent != IntPtr.Zero)
							parentHandle = testParent;
						else if (testOwner != IntPtr.Zero)
						{
							// If we have an owner, we're owned by it but still might work on its behalf.
							// For example, child editors of a subclassed popup window.
							parentHandle = testOwner;
						}
						else
						{
							// Not a child window and no owner.
							// Leave the loop and return false.
							return false;
						}
					}

					// At this point, we should have the toplevel form.
					// Trace up from the active control (if one exists) to see if (1) we can find
					// the contained control, and (2) whether we can find the toplevel form (to end the search).
					for (Control toplevelParent = UltraToolbarsManager.GetActiveControl(form);
						toplevelParent != null;
						toplevelParent = toplevelParent.Parent)
					{
						if (toplevelParent == containedControl)
							return true;

						if (toplevelParent == form)
							break;
					}
				}
				catch (SecurityException)
				{
				}
			}

			return false;
		}

		#endregion

		#region ControlFromChildHandle

		internal static Control ControlFromChildHandle(IntPtr handle)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return Control.FromChildHandle(handle);
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion ControlFromChildHandle

		#region ControlFromHandle

		internal static Control ControlFromHandle(IntPtr handle)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return Control.FromHandle(handle);
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion ControlFromHandle

		#region CalculateDistanceFromRect

		/// <summary>
		/// Gives a Chebyshev-style distance: the largest gap past any edge. Right and Bottom are
		/// exclusive, hence the +1. For example, a rect from 0,0 of size 10x10 and point (12,3)
		/// gives 12-10+1 = 3.
		/// </summary>
		internal static int CalculateDistanceFromRect( Rectangle rect, Point location )
		{
			// return 0 if the point is within the rect.
			if ( rect.Contains( location ) )
				return 0;
	
			// The distance is the largest amount by which the point lies outside an edge.
			int distance = rect.Left - location.X;
			distance = Math.Max( distance, rect.Top - location.Y );
			distance = Math.Max( distance, location.X - rect.Right + 1 );
			distance = Math.Max( distance, location.Y - rect.Bottom + 1 );

			return distance;
		
		}

		#endregion // CalculateDistanceFromRect

		#region DrawIconAreaBackColor

		/// <summary>
		/// Draws and the back color and image background of the larger icon area in the menuitem 
		/// in Office XP style 
		/// </summary>
		/// <param name="drawParams"></param>
		/// <param name="isExpanded"></param>
		/// <param name="clipRect"></param>
		/// <param name="menuItemAreaRectInsideBorders"></param>
		/// <param name="menuAgent"></param>
		/// <param name="context"></param>
		internal static void DrawIconAreaBackColor(ref UIElementDrawParams drawParams, bool isExpanded, Rectangle clipRect, Rectangle menuItemAreaRectInsideBorders, MenuAgentBase menuAgent, object context )
		{
			// The icon area is only painted for non-Office2000 styles, and only when images or the
			// add/remove check column are shown.
			if (menuAgent.ToolbarsManager.IsNonOffice2000Style)
			{
				if 	( menuAgent.ShouldShowImages(context) 
					|| menuAgent.ShouldShowAddRemoveCheckColumn(context) )	
				{
					Rectangle imageAreaRect = GetImageAreaRectForOfficeXP(menuItemAreaRectInsideBorders, menuAgent, context);
				
					// Clip it if needed
					Rectangle clipImageAreaRect = Rectangle.Intersect( imageAreaRect, clipRect );

					// Paint back color and image background
					AppearanceData adback = new AppearanceData();
					AppearancePropFlags propsback = AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle |
						AppearancePropFlags.BackColor2 | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BorderColor;

					menuAgent.ResolveIconAreaAppearance(ref adback, ref propsback, isExpanded );

					// With both check column and images shown, the check column gradient blend is
					// used.
					if ( menuAgent.ShouldShowAddRemoveCheckColumn(context) && menuAgent.ShouldShowImages(context) )
						drawParams.DrawBackColor(ref adback, imageAreaRect, clipImageAreaRect, true, menuAgent.ToolbarsManager.CheckColumnGradientBlend);
					else
						drawParams.DrawBackColor(ref adback, imageAreaRect, clipImageAreaRect, true, menuAgent.ToolbarsManager.GradientBlend);

					// Office2007 has a line under the image area.
					//
					if (menuAgent.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
					{
						Pen pen = drawParams.GetPen(DrawCache.PenType.BorderColors, adback.BorderColor);

						drawParams.Graphics.DrawLine(pen, new Point(clipImageAreaRect.Right, clipImageAreaRect.Bottom - 1),
							new Point(clipImageAreaRect.Right, clipImageAreaRect.Top));
					}
				}
			}
		}

		#endregion // DrawIconAreaBackColor

		#region DrawIconAreaImageBackground

		/// <summary>
		/// Draws the image background of the larger icon area in the menuitem and calls workhorse private 
		/// method that actually does the drawing 
		/// in Office XP style 
		/// </summary>
		/// <param name="drawParams"></param>
		/// <param name="isExpanded"></param>
		/// <param name="clipRect"></param>
		/// <param name="menuItemAreaRectInsideBorders"></param>
		/// <param name="menuAgent"></param>
		/// <param name="context"></param>
		internal static void DrawIconAreaImageBackground(ref UIElementDrawParams drawParams, bool isExpanded, bool enabled, Rectangle clipRect, Rectangle menuItemAreaRectInsideBorders, MenuAgentBase menuAgent, object context )
		{
			if (menuAgent.ToolbarsManager.IsNonOffice2000Style)
			{
				if 	( menuAgent.ShouldShowImages(context) 
					|| menuAgent.ShouldShowAddRemoveCheckColumn(context) )
				{
					AppearanceData ad = new AppearanceData();
					AppearancePropFlags props =	AppearancePropFlags.Image | AppearancePropFlags.ImageHAlign | 
						AppearancePropFlags.ImageVAlign | AppearancePropFlags.ImageBackground |
						AppearancePropFlags.ImageBackgroundStyle | AppearancePropFlags.ImageBackgroundAlphaLevel | 
						AppearancePropFlags.ImageBackgroundAlpha |	AppearancePropFlags.ImageBackgroundOrigin;

					menuAgent.ResolveIconAreaAppearance(ref ad, ref props, isExpanded );

					if (ad.ImageBackground != null)
					{
						Rectangle imageAreaRect = GetImageAreaRectForOfficeXP(menuItemAreaRectInsideBorders, menuAgent, context);
						// Clip it if needed
						Rectangle clipImageAreaRect = Rectangle.Intersect( imageAreaRect, clipRect );

						drawParams.DrawImageBackground(ref ad, imageAreaRect, clipImageAreaRect, enabled);
					}
				}
			}
		}

		#endregion // DrawIconAreaImageBackground

		#region FocusControl

		/// <summary>
		/// Returns the control's actual Focused state, so a failed fallback still reports false
		/// instead of throwing.
		/// </summary>
		internal static bool FocusControl(Control control)
		{
			try
			{
				return control.Focus();
			}
			catch (SecurityException)
			{
				// If the Framework couldn't focus the control, we can try a simple Win32 API
				// here.  This solution is not foolproof -- if this fails and the control being
				// focused is in a different process than the parent form, the focus may not be
				// set correctly.
				try
				{
					if (control.CanFocus)
					{
						NativeWindowMethods.SetFocusApi(control.Handle);
					}
				}
				catch (SecurityException)
				{
				}
			}

			return control.Focused;
			
		}

		#endregion FocusControl

		#region GetContainerControl

		internal static IContainerControl GetContainerControl(Control control)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return control.GetContainerControl();
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion GetContainerControl

		#region GetContextMenuSourceControl

		internal static Control GetContextMenuSourceControl(ContextMenu menu)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return menu.SourceControl;
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion GetContextMenuSourceControl


		#region GetImageAreaRectForOfficeXPStyles

		/// <summary>
		/// Width = image width + left/right padding on both sides + item padding, plus 2 + check
		/// mark width when the check column shows. For example, 16 + 2*2 + 1 + (2 + 12) = 35. The
		/// height loses the item padding at top and bottom.
		/// </summary>
		internal static Rectangle GetImageAreaRectForOfficeXP(
			Rectangle menuItemAreaRectInsideBorders, 
			MenuAgentBase menuAgent, 
			object context )
		{
			Rectangle imageAreaRect = menuItemAreaRectInsideBorders;

			if ( menuAgent.ShouldShowImages(context) )
				imageAreaRect.Width = menuAgent.GetImageSize(context).Width + 2 * menuAgent.Metrics.MenuitemImagePaddingLeftRight;
			else
				imageAreaRect.Width = 0;

			imageAreaRect.Width += menuAgent.Metrics.PaddingAroundMenuitem;

			if ( menuAgent.ShouldShowAddRemoveCheckColumn(context) )
			{
				imageAreaRect.Width += 2 + menuAgent.ToolbarsManager.CheckMarkElementSize.Width;
			}
			
				
			imageAreaRect.Y += menuAgent.Metrics.PaddingAroundMenuitem;
			imageAreaRect.Height -= 2 * menuAgent.Metrics.PaddingAroundMenuitem;

			return imageAreaRect;
		}

		#endregion GetImageAreaRectForOfficeXPStyles

		#region GetParent

		internal static Control GetParent(Control control)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return control.Parent;
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion GetParent

		#region GetMdiParent

		internal static Form GetMdiParent(Form form)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return form.MdiParent;
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion GetMdiParent

		#region GetName

		internal static string GetName(Control control)
		{
			string controlName = null;

			if (control != null)
			{
				// If there's a Site, then try to acquire the name from that.
				// This is preferred because they site can be renamed.
				if (control.Site != null && control.Site.Name != null)
					controlName = control.Site.Name;
				else
					controlName = control.Name;
			}

			return controlName;
		}

		#endregion GetName

		#region GetOwner

		internal static Form GetOwner(Form form)
		{
			try
			{
				UIPermission unrestrictedUIPermission = new UIPermission(UIPermissionWindow.AllWindows);
				unrestrictedUIPermission.Assert();

				return form.Owner;
			}
			catch (SecurityException)
			{
			}

			return null;
		}

		#endregion GetOwner

		#region InterpolateValue
		
		/// <summary>
		/// Maps sourceValue linearly from the source range to the destination range, with rounding.
		/// For example, 5 in 0..10 mapped to 100..200 gives 150. An empty range on either side
		/// returns destinationRangeStart, which avoids division by zero. Values outside the source
		/// range extrapolate unless ensureInRange clamps them.
		/// </summary>
		internal static int InterpolateValue(int sourceRangeStart, int sourceRangeEnd, int sourceValue, 
				int destinationRangeStart, int destinationRangeEnd, bool ensureInRange)
		{
			if(sourceRangeStart == sourceRangeEnd || destinationRangeStart == destinationRangeEnd)
				return destinationRangeStart;

			int sourceRange = sourceRangeEnd - sourceRangeStart;
			int sourcePortion = sourceValue - sourceRangeStart;
			double proportion = (double)sourcePortion / (double)sourceRange;
			int destinationRange = destinationRangeEnd - destinationRangeStart;
			int offset = (int)Math.Round(proportion * destinationRange);
			int destinationValue = destinationRangeStart + offset;

			if(ensureInRange)
			{
				int min = Math.Min(destinationRangeStart, destinationRangeEnd);
				int max = Math.Max(destinationRangeStart, destinationRangeEnd);

				destinationValue = Math.Max(destinationValue, min);
				destinationValue = Math.Min(destinationValue, max);
			}

			return destinationValue;
		}//InterpolateValue

		#endregion // InterpolateValue
							
		#region InterpolateValueInverted
							
		/// <summary>
		/// Swapping the source bounds makes the source start map to the destination end.
		/// </summary>
		internal static int InterpolateValueInverted(int sourceRangeStart, int sourceRangeEnd, int sourceValue,
				int destinationRangeStart, int destinationRangeEnd, bool ensureInRange)
		{
			return InterpolateValue(sourceRangeEnd, sourceRangeStart, sourceValue, destinationRangeStart, destinationRangeEnd, ensureInRange);
		}//InverseInterpolateValue

		#endregion // InterpolateValueInverted

		#region IsNullOrEmpty

		internal static bool IsNullOrEmpty(string value)
		{
			return value == null || value.Length == 0;
		}

		#endregion IsNullOrEmpty

        #region ParseFormattedText

        /// <summary>
        /// Null or empty text gives null without parsing. Parse errors are rethrown only when
        /// throwError is set, otherwise null is returned.
        /// </summary>
        internal static FormattedLinkLabel.ParsedFormattedTextValue ParseFormattedText(string rawText, bool throwError)
        {
            if (rawText == null || rawText.Length == 0)
                return null;

            Exception error;
            FormattedLinkLabel.ParsedFormattedTextValue newValue = FormattedLinkLabel.ParsedFormattedTextValue.Parse(rawText, FormattedLinkLabel.ParsedFormattedTextValue.ValueType.All, out error);

            if (error == null)
                return newValue;
            else if (throwError)
                throw error;
            else
                return null;
        }

        #endregion  // ParseFormattedText

		#region PointFromLParam
		
		internal static Point PointFromLParam(IntPtr lParam)
		{
			// ToInt32 can throw on 64-bit for values beyond 32 bits. The low word is X and the
			// high word is Y.
			int val = lParam.ToInt32();

			// Cast to short so that the values are sign extended and
			// coordinates left of or above the origin stay negative.
			//
			return new Point((short)(val & 0xFFFF), (short)((val >> 16) & 0xFFFF));
		}

		#endregion PointFromLParam

		#region RefreshLastElementEntered
		
		internal static void RefreshLastElementEntered( Control ctrl )
		{
			IUltraControlElement ctrlInterface = ctrl as IUltraControlElement;

			if ( null != ctrlInterface && null != ctrlInterface.MainUIElement && null != ctrlInterface.MainUIElement.LastElementEntered)
			{
				ctrlInterface.MainUIElement.RefreshLastElementEntered();
			}
		}

		#endregion RefreshLastElementEntered

		#region SetActiveControl
		
		internal static void SetActiveControl(IContainerControl container, Control activeControl)
		{
			try
			{
				container.ActiveControl = activeControl;
			}
			catch (SecurityException)
			{ 
			}
		}

		#endregion SetActiveControl

		#region SetControlCapture
		
		internal static void SetControlCapture(Control control, bool capture)
		{
			// Releasing capture needs no permission, so only acquiring capture uses the fallback.
			if (control.Capture == capture)
				return;

			// We can free the mouse capture without security exceptions.
			if (!capture)
			{
				control.Capture = false;
				return;
			}

			try
			{
				control.Capture = true;
			}
			catch (SecurityException)
			{
				try
				{
					if (control.IsHandleCreated)
					{
						NativeWindowMethods.SetCaptureApi(control.Handle);
					}
				}
				catch (SecurityException)
				{
				}
			}
		}

		#endregion SetControlCapture

		#region SetCursorPosition

		internal static void SetCursorPosition(Point screenPosition)
		{
			try
			{
				Cursor.Position = screenPosition;
			}
			catch (SecurityException)
			{
				// If the Framework couldn't set the cursor position, we can try a simple Win32 API
				// here.
				try
				{
					NativeWindowMethods.SetCursorPosApi(screenPosition);
				}
				catch (SecurityException)
				{
				}
			}
		}

		#endregion SetCursorPosition

		#region SetParent

		internal static void SetParent(Control control, Control newParent)
		{
			control.Parent = newParent;
		}

		#endregion SetParent

		#region ValidateKeyTip

		/// <summary>
		/// Empty key tips become null. Longer than 3 characters throws, reporting the parameter as
		/// "value" for callers' property setters.
		/// </summary>
		internal static void ValidateKeyTip(ref string keyTip)
		{
			// Because the command/tool is responsible for prefixing the 
			// keytips of the children, the key tip can be one character
			// longer than the prefix of its children.
			// Since both the command key tip and child prefix can be
			// two characters we can have a key tip that is 3 characters.
			//
			if(keyTip != null)
			{
				if(keyTip.Length > 3)
					throw new ArgumentException(SR.GetString("KeyTipTooLong"), "value");
				else if(keyTip.Length == 0)
					keyTip = null;
			}
		}//ValidateKeyTip

		#endregion ValidateKeyTip

		#region VerifyPermission

		internal static void VerifyPermission(System.Security.IStackWalk permission)
		{
			// The demand runs from a separate frame so that it checks the stack beneath this
			// assert, confirming the assert took effect. A failure throws SecurityException to the
			// caller.
			permission.Assert();

			VerifyPermissionHelper(permission);
		}

		private static void VerifyPermissionHelper(System.Security.IStackWalk permission)
		{
			permission.Demand();
		}

		#endregion //VerifyPermission

		#region GetLocalizedShortcutString

		/// <summary>
		/// Returns a localized shortcut string.
		/// </summary>
		/// <param name="shortcut">Shortcut key.</param>
		/// <returns>A localized shortcut string. <see cref="System.String.Empty"/> if the shortcut key is none.</returns>
		public static string GetLocalizedShortcutString(Shortcut shortcut)
		{
			return Infragistics.Win.Utilities.GetLocalizedShortcutString(shortcut);
		}

		#endregion // GetLocalizedShortcutString
	
		#region ApplicationName

		internal static string ApplicationName
		{
			get
			{
				string productName = Application.ProductName;

				if (productName == null || productName.Length == 0)
					return SR.GetString("DefaultApplicationName");

				return productName;
			}
		}

		#endregion ApplicationName

		#region AreLayeredWindowsSupported

		internal static bool AreLayeredWindowsSupported
		{
			get
			{
				// The simple way to check whether layered windows are supported is to compare with the OSFeature.LayeredWindows.
				return OSFeature.Feature.IsPresent(OSFeature.LayeredWindows);
			}
		}

		#endregion // AreLayeredWindowsSupported
	}

	#endregion ToolbarsManagerUtilities class
}
