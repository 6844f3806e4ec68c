/*
 * Reconciles toolbar visibility with the hide setting, forces a form's window handle to be
 * recreated, and turns low-level mouse-hook messages into mouse events for floating toolbar
 * windows. It also lists design-time containers, loads and caches embedded glyph images, finds a
 * tool's root toolbar, and decides whether an accessible object has focus. Every image getter goes
 * through GetCachedBitmap, which fills the cachedBitmaps array lazily by enum index and keeps each
 * resource stream in cachedBitmapStreams at the same index. Mouse forwarding first maps a message
 * id to a button and to an action with the two static mapping helpers, then calls the matching
 * forward method on the floating window. EvaluateToolbarVisibility compares against
 * lastHideToolbarsSetting, so its work runs once per change of the resolved setting.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Security;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Resources;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;
using NativeWindow = Infragistics.Win.UltraWinToolbars.NativeWindowMethods;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager Class

	/// <summary>
	/// The UltraToolbarsManager control
	/// </summary>
	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase,
		Infragistics.Shared.IUltraLicensedComponent,
		System.ComponentModel.ISupportInitialize, 
		IToolsCollectionOwner,
		System.ComponentModel.IExtenderProvider,
		System.Windows.Forms.IMessageFilter,
		Infragistics.Win.IImageListProvider,
		Infragistics.Win.IPopupItemProvider,
		IToolbarsManager,
		ICodeDomSerializableEX,
		ICodeDomSerializable
	{
		#region Methods

		#region Private methods

		#region EvaluateToolbarVisibility

		/// <summary>
		/// Does nothing unless the manager is initialized and the resolved hide setting differs
		/// from the recorded one. For example, with lastHideToolbarsSetting false and
		/// HideToolbarsResolved now true: edit mode ends, popups close, floating windows hide, the
		/// dock areas are resized, and the field becomes true, so an immediate second call does
		/// nothing.
		/// </summary>
		private void EvaluateToolbarVisibility( )
		{
			// Read once so that the comparison, the branch and the stored value all use the same
			// snapshot of the resolved setting.
			bool hideToolbarsResolved = this.HideToolbarsResolved;
			
			// Before initialization the field is not updated either, so the first call after
			// initialization compares against whatever value the field held until then.
			if ( this.Initialized && hideToolbarsResolved != this.lastHideToolbarsSetting )
			{
				if ( hideToolbarsResolved )
				{
					// We should also exit the editing mode if we are in editing mode.
					//
					this.ForceExitEditMode( );

					// Any time hide tool bar is true, we need to close all the popup menus on
					// the form.
					//
					this.PopupManager.CloseAllPopups( );

					// Runs after the edit session and popups are closed, so nothing stays open
					// that belongs to a floating window which is now hidden.
					this.ShowFloatingWindows( false );
				}
				else
				{
					// Showing the floating windows again is the only extra step when toolbars
					// become visible; edit mode and popups need no handling in this direction.
					this.ShowFloatingWindows( true );
				}
               

				// Refresh the dock areas whenever this value changes.
				// 
				for ( int i = 0; i < 4; i++ )
				{
					// There are four dock-area slots, and any of them may be null. Each one that
					// exists recomputes its size, so the space used by docked toolbars collapses
					// or reappears with the new setting.
					UltraToolbarsDockArea dockArea = dockAreas[i];
					if ( null != dockArea )
						dockArea.RefreshDockAreaSize( );
				}

				// Recorded only after the work is done, which marks this change as handled for the
				// next call.
				this.lastHideToolbarsSetting = hideToolbarsResolved;
			}
		}

		#endregion // EvaluateToolbarVisibility

		#region ForceRecreateHandle

		/// <summary>
		/// Returns true when the form's non-public RecreateHandle was invoked through reflection.
		/// Returns false when reflection threw SecurityException or MissingMethodException and the
		/// ShowInTaskbar fallback was used instead. Any other exception from the invocation
		/// propagates to the caller.
		/// </summary>
		private static bool ForceRecreateHandle(System.Windows.Forms.Form control) 
		{ 
    
			try { 
				// Invoke the form's non-public RecreateHandle method.
				//
				BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod;
				// The InvokeMethod binding with a null argument array calls the parameterless
				// instance method. The call needs reflection access to non-public members, which
				// is why a SecurityException is caught and falls through to the fallback.
				control.GetType( ).InvokeMember( "RecreateHandle", bindingFlags, null, control, null );

				return true;
			} 
			catch (SecurityException) { } 
			catch (MissingMethodException) { } 

			// If we couldn't invoke RecreateHandle we'll bring up a new handle 
			// by changing the ShowInTaskbar which will call RecreateHandle internally. 
			// 
			control.ShowInTaskbar = !control.ShowInTaskbar; 
			// The second toggle restores the original value, so the form's taskbar setting ends up
			// unchanged.
			control.ShowInTaskbar = !control.ShowInTaskbar; 
    
			// False tells the caller that the fallback path ran.
			return false;        
		}

		#endregion // ForceRecreateHandle

		#region ForwardMouseHookMessageToFloatingWindow

		/// <summary>
		/// Returns silently when the window is null, disposed or being disposed. The synthesized
		/// event always has a click count of 1 and a wheel delta of 0, whatever the hook message
		/// was.
		/// </summary>
		internal static void ForwardMouseHookMessageToFloatingWindow( MouseHookEventArgs e, FloatingToolbarWindowBase floatingWindow )
		{
			if ( null == floatingWindow || floatingWindow.IsDisposed || floatingWindow.Disposing )
				return;
    
			// PointToClient converts from screen coordinates. For example, if the client origin is
			// at screen (100, 50) and the hook reports (130, 70), the event carries (30, 20).
			System.Drawing.Point mousePos = floatingWindow.PointToClient( e.Point );
			MouseEventArgs newEventArgs = new MouseEventArgs( UltraToolbarsManager.GetMouseButtonFromMouseMessage( e.MessageId ), 
				1, mousePos.X, mousePos.Y, 0 );
    
			// For a double-click message the action is MouseDoubleClick on the press phase and
			// MouseUp on the release phase, so only the release of a double-click reaches the
			// window here.
			UltraToolbarsManager.MouseAction action = UltraToolbarsManager.GetMouseActionFromMouseMessage(e);

			switch ( action )
			{
				case UltraToolbarsManager.MouseAction.MouseDown:

					floatingWindow.ForwardMouseDownMessage( newEventArgs );
    
					break;
				case UltraToolbarsManager.MouseAction.MouseUp:
    
					floatingWindow.ForwardMouseUpMessage( newEventArgs );
    
					break;
				case UltraToolbarsManager.MouseAction.MouseMove:
    
					floatingWindow.ForwardMouseMoveMessage( newEventArgs );

					break;
				// MouseDoubleClick lands here and is not forwarded, so the floating window only
				// receives down, up and move calls.
				default:

					break;
			}
		}

		#endregion // ForwardMouseHookMessageToFloatingWindow

		#region GetAvailableContainers

		/// <summary>
		/// Returns the container controls in the designer that this manager could dock within.
		/// Docking-area controls are excluded, as is any container that another toolbars manager in
		/// the same designer already uses as its DockWithinContainer. Outside a designer the result
		/// is an empty array. Otherwise the array is compact, with no null slots, and keeps the
		/// order of the component collection.
		/// </summary>
		internal System.Windows.Forms.Control[] GetAvailableContainers()
		{
			if( null == this.DesignerHost )
				return new System.Windows.Forms.Control[ 0 ];

			// Both scratch arrays are sized to the full component count, since either kind could
			// fill every slot. ctrlIndex and ultraToolbarsManagerIndex record how many slots are
			// actually used.
			int count = this.DesignerHost.Container.Components.Count;
			int ctrlIndex = 0;
			int ultraToolbarsManagerIndex = 0;
			System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[ count ];
			UltraToolbarsManager[] managers = new UltraToolbarsManager[ count ];
			for( int i = 0; i < count; i++ )
			{
				// Components that are not controls are only of interest if they are other toolbars
				// managers. This manager itself is skipped, so its own container stays in the
				// result.
				System.Windows.Forms.Control ctrl = this.DesignerHost.Container.Components[i] as System.Windows.Forms.Control;
				if( null == ctrl )
				{
					UltraToolbarsManager manager = this.DesignerHost.Container.Components[i] as UltraToolbarsManager;
					if( null != manager && manager != this )
					{
						managers[ ultraToolbarsManagerIndex ] = manager;
						ultraToolbarsManagerIndex++;
					}
					continue;
				}

				// Docking areas are excluded even when they are also containers. After that, only
				// controls implementing IContainerControl or deriving from ContainerControl are
				// kept.
				if( ctrl is Infragistics.Win.UltraWinDock.IDockingArea )
					continue;
				else if( ! ( ctrl is System.Windows.Forms.IContainerControl || ctrl is System.Windows.Forms.ContainerControl ) )
					continue;

				controls[ ctrlIndex ] = ctrl;
				ctrlIndex++;
			}

			// remove the containers being used by other ultraToolbarsManager
			int	numRemoved = 0;
			// The null check on controls[j] means a container claimed by two managers is counted
			// only once in numRemoved, which keeps newArraySize correct. For example, with 5
			// containers and managers A and B both docked in the same one: A's match nulls it, B's
			// match is skipped, numRemoved is 1 and the result has length 4.
			for( int i = 0; i < ultraToolbarsManagerIndex; i++ )
			{
				for( int j = 0; j < ctrlIndex; j++ )
				{
					if( null != controls[ j ] && managers[ i ].DockWithinContainer == controls[ j ] )
					{
						controls[ j ] = null;
						numRemoved++;
					}
				}
			}

			// This is the number of non-null entries left among the first ctrlIndex slots. It is
			// the exact length of the compacted array.
			int newArraySize = ctrlIndex - numRemoved;
			int arrayIndex = 0;
			System.Windows.Forms.Control[] containers = new System.Windows.Forms.Control[ newArraySize ];
			// When every candidate was removed, or none was found, the zero-length array is
			// returned without copying.
			if( newArraySize > 0 )
			{				
				for( int i = 0; i < ctrlIndex; i++ )
				{
					if( controls[ i ] != null )
					{
						containers[ arrayIndex ] = controls[ i ];
						arrayIndex++;
					}
				}
			}
			return containers;
		}
       
		#endregion

		#region GetArrowBitmap

		/// <summary>
		/// Maps a size and an orientation to one of sixteen cache slots. An unrecognized
		/// orientation is treated as Right, and an unrecognized size as Small. For example, Large
		/// with Left selects ArrowLeftLarge, which GetCachedBitmap loads from ArrowLarge.ico and
		/// rotates 180 degrees.
		/// </summary>
		internal System.Drawing.Image GetArrowBitmap(ArrowUIElement.ArrowOrientation orientation, ArrowUIElement.ArrowSize size)
		{
			CachedBitmapIndex bitmapIndex;

			switch (size)
			{
				case ArrowUIElement.ArrowSize.Medium:
					switch (orientation)
					{
						case ArrowUIElement.ArrowOrientation.Up:
							bitmapIndex = CachedBitmapIndex.ArrowUpMedium;
							break;
						case ArrowUIElement.ArrowOrientation.Down:
							bitmapIndex = CachedBitmapIndex.ArrowDownMedium;
							break;
						case ArrowUIElement.ArrowOrientation.Left:
							bitmapIndex = CachedBitmapIndex.ArrowLeftMedium;
							break;
						default:
							bitmapIndex = CachedBitmapIndex.ArrowRightMedium;
							break;
					}
					break;

				case ArrowUIElement.ArrowSize.ExtraLarge:
					switch (orientation)
					{
						case ArrowUIElement.ArrowOrientation.Up:
							bitmapIndex = CachedBitmapIndex.ArrowUpExtraLarge;
							break;
						case ArrowUIElement.ArrowOrientation.Down:
							bitmapIndex = CachedBitmapIndex.ArrowDownExtraLarge;
							break;
						case ArrowUIElement.ArrowOrientation.Left:
							bitmapIndex = CachedBitmapIndex.ArrowLeftExtraLarge;
							break;
						default:
							bitmapIndex = CachedBitmapIndex.ArrowRightExtraLarge;
							break;
					}
					break;

				case ArrowUIElement.ArrowSize.Large:
					switch ( orientation )
					{
						case ArrowUIElement.ArrowOrientation.Up:
							bitmapIndex = CachedBitmapIndex.ArrowUpLarge;
							break;
						case ArrowUIElement.ArrowOrientation.Down:
							bitmapIndex = CachedBitmapIndex.ArrowDownLarge;
							break;
						case ArrowUIElement.ArrowOrientation.Left:
							bitmapIndex = CachedBitmapIndex.ArrowLeftLarge;
							break;
						default:
							bitmapIndex = CachedBitmapIndex.ArrowRightLarge;
							break;
					}
					break;

				// Small and any size value not listed above share this branch.
				case ArrowUIElement.ArrowSize.Small:
				default:
					switch (orientation)
					{
						case ArrowUIElement.ArrowOrientation.Up:
							bitmapIndex = CachedBitmapIndex.ArrowUpSmall;
							break;
						case ArrowUIElement.ArrowOrientation.Down:
							bitmapIndex = CachedBitmapIndex.ArrowDownSmall;
							break;
						case ArrowUIElement.ArrowOrientation.Left:
							bitmapIndex = CachedBitmapIndex.ArrowLeftSmall;
							break;
						default:
							bitmapIndex = CachedBitmapIndex.ArrowRightSmall;
							break;
					}
					break;
			}

			return this.GetCachedBitmap(bitmapIndex);
		}

		#endregion // GetArrowBitmap

		#region GetArrowBitmap

		/// <summary>
		/// Uses two separate PNG resources, one per direction, which GetCachedBitmap returns
		/// without rotating them.
		/// </summary>
		internal System.Drawing.Image GetArrowBitmap(bool upArrow)
		{
			CachedBitmapIndex bitmapIndex = upArrow 
				? CachedBitmapIndex.ArrowUp 
				: CachedBitmapIndex.ArrowDown;

			return this.GetCachedBitmap(bitmapIndex);
		}

		#endregion // GetArrowBitmap

		#region GetCachedBitmap

		/// <summary>
		/// Loads an image on first request and then returns the same cached instance on every later
		/// call. When an index has no resource name, or its resource is not found, null is returned
		/// and nothing is cached, so the lookup is repeated on the next call. The stream is kept in
		/// a field next to the image because an Image created by FromStream reads from its stream
		/// for as long as the image lives.
		/// </summary>
		private System.Drawing.Image GetCachedBitmap(CachedBitmapIndex index)
		{
            // Get the bitmap from the embedded resource if we haven't
            // already cached it
            //
            if (this.cachedBitmaps[(int)index] == null)
            {
                #region Get the resource name

                // Several indexes share one resource, since the direction variants are made by
                // rotating one source image below. Each index still loads its own Image instance,
                // so rotating one variant does not affect the others.
                string resourceName;
                switch (index)
                {
                    case CachedBitmapIndex.DefaultForm:
                        resourceName = "DefaultForm.ico";
                        break;
                    case CachedBitmapIndex.CloseWindow:
                        resourceName = "CloseWindow.ico";
                        break;
                    case CachedBitmapIndex.RestoreWindow:
                        resourceName = "RestoreWindow.ico";
                        break;
                    case CachedBitmapIndex.MaximizeWindow:
                        resourceName = "MaximizeWindow.ico";
                        break;
                    case CachedBitmapIndex.MinimizeWindow:
                        resourceName = "MinimizeWindow.ico";
                        break;
                    case CachedBitmapIndex.ChevronDownLarge:
                    case CachedBitmapIndex.ChevronRightLarge:
                        resourceName = "ChevronLarge.ico";
                        break;
                    case CachedBitmapIndex.ChevronDownSmall:
                    case CachedBitmapIndex.ChevronRightSmall:
                        resourceName = "ChevronSmall.ico";
                        break;
                    case CachedBitmapIndex.ArrowRightSmall:
                    case CachedBitmapIndex.ArrowDownSmall:
                    case CachedBitmapIndex.ArrowLeftSmall:
                    case CachedBitmapIndex.ArrowUpSmall:
                        resourceName = "ArrowSmall.ico";
                        break;
                    case CachedBitmapIndex.ArrowRightMedium:
                    case CachedBitmapIndex.ArrowDownMedium:
                    case CachedBitmapIndex.ArrowLeftMedium:
                    case CachedBitmapIndex.ArrowUpMedium:
                        resourceName = "ArrowMedium.ico";
                        break;
                    case CachedBitmapIndex.ArrowRightExtraLarge:
                    case CachedBitmapIndex.ArrowDownExtraLarge:
                    case CachedBitmapIndex.ArrowLeftExtraLarge:
                    case CachedBitmapIndex.ArrowUpExtraLarge:
                        resourceName = "ArrowExtraLarge.ico";
                        break;

                    case CachedBitmapIndex.ArrowRightLarge:
                    case CachedBitmapIndex.ArrowDownLarge:
                    case CachedBitmapIndex.ArrowLeftLarge:
                    case CachedBitmapIndex.ArrowUpLarge:
                        resourceName = "ArrowLarge.ico";
                        break;

                    case CachedBitmapIndex.CheckMark:
                        resourceName = "CheckMark.ico";
                        break;

                    case CachedBitmapIndex.CheckMarkOffice2007:
                        resourceName = "Images.CheckMarkOffice2007.png";
                        break;
                        
                    case CachedBitmapIndex.DefaultButtonImage:
                        resourceName = "DefaultButtonImage.ico";
                        break;

                    case CachedBitmapIndex.DefaultVerticalTextboxToolImage:
                        resourceName = "DefaultVerticalTextboxToolImage.ico";
                        break;

                    case CachedBitmapIndex.DefaultPopupColorPicker:
                        resourceName = "PopupColorPicker.ico";
                        break;
                        
					case CachedBitmapIndex.QuickCustomizeHorzBumpedLarge2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003:
                        resourceName = "QuickCustomizeBumpedLarge2003.ico";
                        break;

					case CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003:
						resourceName = "QuickCustomizeBumpedSmall2003.ico";
						break;

					case CachedBitmapIndex.QuickCustomizeHorzLarge2003:
					case CachedBitmapIndex.QuickCustomizeVertLarge2003:
                        resourceName = "QuickCustomizeLarge2003.ico";
                        break;

					case CachedBitmapIndex.QuickCustomizeHorzSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertSmall2003:
						resourceName = "QuickCustomizeSmall2003.ico";
						break;
					case CachedBitmapIndex.TaskPaneNavigationHome:   
						resourceName = "Images.TaskPaneHome.ico";
						break;
					case CachedBitmapIndex.TaskPaneNavigationBack:   
						resourceName = "Images.TaskPaneBack.ico";
						break;
					case CachedBitmapIndex.TaskPaneNavigationForward:   
						resourceName = "Images.TaskPaneForward.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationHome2003:
						resourceName = "Images.TaskPaneHome2003.ico";
						break;
					case CachedBitmapIndex.TaskPaneNavigationBack2003:
						resourceName = "Images.TaskPaneBack2003.ico";
						break;
					case CachedBitmapIndex.TaskPaneNavigationForward2003:
						resourceName = "Images.TaskPaneForward2003.ico";
						break;

					case CachedBitmapIndex.RibbonGroupDialogBoxLauncher:   
						resourceName = "Images.DialogBoxLauncherGlyph.ico";
						break;
					case CachedBitmapIndex.NewRibbonTab:
						resourceName = "Images.NewRibbonTab.png";
						break;
					case CachedBitmapIndex.ApplicationMenuPressed:
						resourceName = "Images.ApplicationMenuPressed.png";
						break;
					case CachedBitmapIndex.ApplicationMenuHotTrack:   
						resourceName = "Images.ApplicationMenuHotTrack.png";
						break;
					case CachedBitmapIndex.ApplicationMenuNormalBlack:   
						resourceName = "Images.ApplicationMenuNormalBlack.png";
						break;
					case CachedBitmapIndex.ApplicationMenuNormalBlue:   
						resourceName = "Images.ApplicationMenuNormalBlue.png";
						break;

					case CachedBitmapIndex.CustomizeHorzBumpedSmall2007:   
						resourceName = "Images.Office2007BumpedSmall.ico";
						break;
					case CachedBitmapIndex.CustomizeHorzSmall2007:   
						resourceName = "Images.Office2007CustomizeSmall.ico";
						break;

					case CachedBitmapIndex.CloseWindow2007Blue:
						resourceName = "Images.CaptionClose2007Blue.png";
						break;
					case CachedBitmapIndex.MinimizeWindow2007Blue:
						resourceName = "Images.CaptionMinimize2007Blue.png";
						break;
					case CachedBitmapIndex.RestoreWindow2007Blue:
						resourceName = "Images.CaptionRestore2007Blue.png";
						break;
					case CachedBitmapIndex.MinimizeWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionMinimize2007Blue.png";
						break;
					case CachedBitmapIndex.MaximizeWindow2007Blue:
						resourceName = "Images.CaptionMaximize2007Blue.png";
						break;
					case CachedBitmapIndex.MaximizeWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionMaximize2007Blue.png";
						break;
					case CachedBitmapIndex.RestoreWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionRestore2007Blue.png";
						break;
					case CachedBitmapIndex.CloseWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionClose2007Blue.png";
						break;

					case CachedBitmapIndex.CloseWindow2007Black:
						resourceName = "Images.CaptionClose2007Black.png";
						break;
					case CachedBitmapIndex.MinimizeWindow2007Black:
						resourceName = "Images.CaptionMinimize2007Black.png";
						break;
					case CachedBitmapIndex.RestoreWindow2007Black:
						resourceName = "Images.CaptionRestore2007Black.png";
						break;
					case CachedBitmapIndex.MinimizeWindowMdi2007Black:
						resourceName = "Images.MdiCaptionMinimize2007Black.png";
						break;
					case CachedBitmapIndex.MaximizeWindow2007Black:
						resourceName = "Images.CaptionMaximize2007Black.png";
						break;
					case CachedBitmapIndex.MaximizeWindowMdi2007Black:
						resourceName = "Images.MdiCaptionMaximize2007Black.png";
						break;
					case CachedBitmapIndex.RestoreWindowMdi2007Black:
						resourceName = "Images.MdiCaptionRestore2007Black.png";
						break;
					case CachedBitmapIndex.CloseWindowMdi2007Black:
						resourceName = "Images.MdiCaptionClose2007Black.png";
						break;

					case CachedBitmapIndex.CloseWindow2007Silver:
						resourceName = "Images.CaptionClose2007Silver.png";
						break;
					case CachedBitmapIndex.MinimizeWindow2007Silver:
						resourceName = "Images.CaptionMinimize2007Silver.png";
						break;
					case CachedBitmapIndex.RestoreWindow2007Silver:
						resourceName = "Images.CaptionRestore2007Silver.png";
						break;
					case CachedBitmapIndex.MinimizeWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionMinimize2007Silver.png";
						break;
					case CachedBitmapIndex.MaximizeWindow2007Silver:
						resourceName = "Images.CaptionMaximize2007Silver.png";
						break;
					case CachedBitmapIndex.MaximizeWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionMaximize2007Silver.png";
						break;
					case CachedBitmapIndex.RestoreWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionRestore2007Silver.png";
						break;
					case CachedBitmapIndex.CloseWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionClose2007Silver.png";
						break;

					case CachedBitmapIndex.ArrowUp:
						resourceName = "Images.ArrowUp.png";
						break;

					case CachedBitmapIndex.ArrowDown:
						resourceName = "Images.ArrowDown.png";
						break;

					case CachedBitmapIndex.InsertTool:
						resourceName = "Images.InsertTool.png";
						break;

					// Any index not listed returns null here, before a stream is opened or any
					// cache slot is written.
					default:
						return null;
                }
                #endregion // Get the resource name

                #region Read the image from resources
                // GetManifestResourceStream(Type, string) prefixes the name with the type's
                // namespace. A name such as "Images.ArrowUp.png" therefore resolves inside an
                // Images segment under that namespace.
                Type managerType = typeof(UltraToolbarsManager);

                // get the bitmap/icon stream
                this.cachedBitmapStreams[(int)index] 
					= managerType.Module.Assembly.GetManifestResourceStream(managerType, resourceName);

                System.IO.Stream stream = this.cachedBitmapStreams[(int)index];

                // A missing resource leaves both the stream and the image slot null, so the method
                // returns null.
                if (stream != null)
                {
                    this.cachedBitmaps[(int)index] = System.Drawing.Image.FromStream(stream);

                    // The shared source images point right, and RotateFlip turns them clockwise in
                    // place: 90 degrees gives down, 180 gives left and 270 gives up.
                    switch (index)
                    {
                        case CachedBitmapIndex.ChevronRightLarge:
                        case CachedBitmapIndex.ChevronRightSmall:
                        case CachedBitmapIndex.ArrowRightSmall:
                        case CachedBitmapIndex.ArrowRightMedium:
                        case CachedBitmapIndex.ArrowRightExtraLarge:
						case CachedBitmapIndex.QuickCustomizeHorzLarge2003:
						case CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003:
						case CachedBitmapIndex.QuickCustomizeHorzBumpedLarge2003:
                            // don't need to do anything because they're already pointing to the right
                            break;

                        case CachedBitmapIndex.ChevronDownLarge:
                        case CachedBitmapIndex.ChevronDownSmall:
                        case CachedBitmapIndex.ArrowDownSmall:
                        case CachedBitmapIndex.ArrowDownMedium:
                        case CachedBitmapIndex.ArrowDownExtraLarge:
						case CachedBitmapIndex.ArrowDownLarge:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;

                        case CachedBitmapIndex.ArrowLeftSmall:
                        case CachedBitmapIndex.ArrowLeftMedium:
                        case CachedBitmapIndex.ArrowLeftExtraLarge:
						case CachedBitmapIndex.ArrowLeftLarge:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                            
                        case CachedBitmapIndex.ArrowUpSmall:
                        case CachedBitmapIndex.ArrowUpMedium:
                        case CachedBitmapIndex.ArrowUpExtraLarge:
						case CachedBitmapIndex.ArrowUpLarge:
							this.cachedBitmaps[(int)index].RotateFlip( RotateFlipType.Rotate270FlipNone );
							break;

					// Rotate90FlipX turns the image 90 degrees clockwise and then mirrors it
					// horizontally, which produces the vertical quick-customize glyphs from the
					// horizontal source images.
					case CachedBitmapIndex.QuickCustomizeVertSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertLarge2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003:
						this.cachedBitmaps[(int)index].RotateFlip( RotateFlipType.Rotate90FlipX );
						break;

                        default:
                            // don't need to do anything
							break;
					}
				}
                #endregion // Read the image from resources
            }

            // This is null whenever the load above was skipped or failed.
            return this.cachedBitmaps[(int)index];
		}

		#endregion // GetCachedBitmap

		#region GetDefaultButtonBitmap

		/// <summary>
		/// Returns the default button bitmap
		/// </summary>
		/// <returns></returns>
		internal System.Drawing.Image GetDefaultButtonBitmap()
		{
			// Callers receive the shared cached instance, not a copy.
			return GetCachedBitmap(CachedBitmapIndex.DefaultButtonImage);
		}

		#endregion // GetDefaultButtonBitmap

        #region GetDefaultPopupColorPickerBitmap

        /// <summary>
        /// Returns the same cached Image on every call; the first call loads PopupColorPicker.ico.
        /// </summary>
        internal System.Drawing.Image GetDefaultPopupColorPickerBitmap()
        {
            return GetCachedBitmap(CachedBitmapIndex.DefaultPopupColorPicker);
        }

        #endregion // GetDefaultPopupColorPickerBitmap
        
		#region GetDefaultVerticalTextboxToolBitmap

		/// <summary>
		/// Returns the default vertical textbox tool bitmap
		/// </summary>
		/// <returns></returns>
		internal System.Drawing.Image GetDefaultVerticalTextboxToolBitmap()
		{
			// Uses the same lazy cache as the other default images, so this can return null if the
			// resource is missing.
			return GetCachedBitmap(CachedBitmapIndex.DefaultVerticalTextboxToolImage);
		}

		#endregion // GetDefaultVerticalTextboxToolBitmap

		#region GetMouseButtonFromMouseMessage

		/// <summary>
		/// Client-area and non-client-area messages map to the same button, and move messages map
		/// to None. Any message id that is not listed falls through to Left.
		/// </summary>
		internal static System.Windows.Forms.MouseButtons GetMouseButtonFromMouseMessage( int messageID )
		{
			switch ( messageID )
			{
				case ( NativeWindow.WM_NCLBUTTONDOWN ):
				case ( NativeWindow.WM_NCLBUTTONUP ):
				case ( NativeWindow.WM_NCLBUTTONDBLCLK ):
				case ( NativeWindow.WM_LBUTTONDOWN ):
				case ( NativeWindow.WM_LBUTTONUP ):
				case ( NativeWindow.WM_LBUTTONDBLCLK ):
					return MouseButtons.Left;

				case ( NativeWindow.WM_NCMBUTTONDOWN ):
				case ( NativeWindow.WM_NCMBUTTONUP ):
				case ( NativeWindow.WM_NCMBUTTONDBLCLK ):
				case ( NativeWindow.WM_MBUTTONDOWN ):
				case ( NativeWindow.WM_MBUTTONUP ):
				case ( NativeWindow.WM_MBUTTONDBLCLK ):
					return MouseButtons.Middle;
    
				case ( NativeWindow.WM_NCRBUTTONDOWN ):
				case ( NativeWindow.WM_NCRBUTTONUP ):
				case ( NativeWindow.WM_NCRBUTTONDBLCLK ):
				case ( NativeWindow.WM_RBUTTONDOWN ):
				case ( NativeWindow.WM_RBUTTONUP ):
				case ( NativeWindow.WM_RBUTTONDBLCLK ):
					return MouseButtons.Right;
    
				case ( NativeWindow.WM_NCMOUSEMOVE ):
				case ( NativeWindow.WM_MOUSEMOVE ):
					return MouseButtons.None;
			}

			// Unlisted message ids are reported as a left-button event rather than None.
			return MouseButtons.Left;
		}

		#endregion // GetMouseButtonFromMouseMessage

		#region GetMouseActionFromMouseMessage

		/// <summary>
		/// Down, up and move messages map directly to an action. Double-click messages depend on
		/// the hook phase, and any other id defaults to MouseDown.
		/// </summary>
		internal static UltraToolbarsManager.MouseAction GetMouseActionFromMouseMessage( MouseHookEventArgs e )
		{
			switch ( e.MessageId )
			{
				case ( NativeWindow.WM_NCLBUTTONDOWN ): 
				case ( NativeWindow.WM_NCMBUTTONDOWN ): 
				case ( NativeWindow.WM_NCRBUTTONDOWN ): 
				case ( NativeWindow.WM_LBUTTONDOWN ): 
				case ( NativeWindow.WM_MBUTTONDOWN ): 
				case ( NativeWindow.WM_RBUTTONDOWN ): 
					return UltraToolbarsManager.MouseAction.MouseDown;

				case ( NativeWindow.WM_NCLBUTTONUP ): 
				case ( NativeWindow.WM_NCMBUTTONUP ): 
				case ( NativeWindow.WM_NCRBUTTONUP ): 
				case ( NativeWindow.WM_LBUTTONUP ): 
				case ( NativeWindow.WM_MBUTTONUP ): 
				case ( NativeWindow.WM_RBUTTONUP ): 
					return UltraToolbarsManager.MouseAction.MouseUp;

				case ( NativeWindow.WM_NCMOUSEMOVE ): 
				case ( NativeWindow.WM_MOUSEMOVE ): 
					return UltraToolbarsManager.MouseAction.MouseMove;

				// Because the hook delivers a double-click message twice, one double-click appears
				// as MouseDoubleClick followed by MouseUp, never as a second MouseDown.
				case ( NativeWindow.WM_NCLBUTTONDBLCLK ): 
				case ( NativeWindow.WM_NCMBUTTONDBLCLK ): 
				case ( NativeWindow.WM_NCRBUTTONDBLCLK ): 
				case ( NativeWindow.WM_LBUTTONDBLCLK ): 
				case ( NativeWindow.WM_MBUTTONDBLCLK ): 
				case ( NativeWindow.WM_RBUTTONDBLCLK ):
				{
					// DoubleClick is sent as two separate MouseDown and MouseUp events. So checking to see
					// if it's mouse down or mouse up event.
					// 
					if ( MouseHookCode.MouseDownOrMouseDoubleClickEvent == e.HookCode )
						return UltraToolbarsManager.MouseAction.MouseDoubleClick;
					else
						return UltraToolbarsManager.MouseAction.MouseUp;
				}
			}

			// Unrecognized message ids are treated as a press.
			return UltraToolbarsManager.MouseAction.MouseDown;
		}

		#endregion // GetMouseActionFromMouseMessage

		#region GetRootToolbar

		/// <summary>
		/// Climbs recursively from a menu tool to the menu that owns it, and from a torn-away popup
		/// toolbar to the tool it was torn from. It stops at an owning task-pane toolbar or at the
		/// tool's own toolbar. It returns null for a null tool or for a tool that matches none of
		/// these ownership cases.
		/// </summary>
		private UltraToolbarBase GetRootToolbar( ToolBase tool )
		{
			if ( null == tool )
				return null;

			// The order of checks matters: the tearaway and task-pane cases come before the
			// general toolbar case, so the outer owner is returned rather than the inner popup or
			// task-pane content toolbar.
			if ( tool.OwnerIsMenu )
				return this.GetRootToolbar( tool.OwningMenu );
			else if ( tool.OwnerIsToolbar && tool.OwningToolbar.ToolbarType == ToolbarType.Popup && null != tool.OwningToolbar.TearawayToolOwner )
				return this.GetRootToolbar( tool.OwningToolbar.TearawayToolOwner );
			else if ( tool.OwnerIsToolbar && null != tool.OwningToolbar.OwningTaskPaneToolbar )
				return tool.OwningToolbar.OwningTaskPaneToolbar;
			else if ( tool.OwnerIsToolbarInternal )
				return tool.OwningToolbarInternal;

			return null;
		}

		#endregion // GetRootToolbar

		#region GetToolbarControls

		/// <summary>
		/// Walks the control tree depth first and appends every Windows Forms ToolBar to the list
		/// the caller supplies. Recursion continues below a matched ToolBar, so nested ToolBars are
		/// collected too.
		/// </summary>
		private void GetToolbarControls( System.Collections.ArrayList toolbars, System.Windows.Forms.Control.ControlCollection controls )
		{
			foreach ( System.Windows.Forms.Control control in controls )
			{
				if ( control is System.Windows.Forms.ToolBar )
					toolbars.Add( control );

				// Leaf controls are not recursed into, which bounds the recursion depth by the
				// depth of the control tree.
				if ( control.Controls.Count > 0 )
					this.GetToolbarControls( toolbars, control.Controls );
			}
		}

		#endregion // GetToolbarControls

		#region HasFocusedAccessibleObject

		/// <summary>
		/// Checks, in order, the sources that can hold focus, and returns at the first one that
		/// decides. Nothing counts as focused while the form is inactive.
		/// </summary>
		internal bool HasFocusedAccessibleObject()
		{
			if (false == this.IsFormActiveInternal)
				return false;

			ToolBase activeTool = this.ActiveTool;

			// If the active tool is in edit mode, then we have an focused accessible object
			if (null != activeTool && 
				null != activeTool.Editor &&
				activeTool.Editor.IsInEditMode)
				return true;

			// An open toolbar-list menu only decides the result when it has an active item;
			// otherwise the checks continue.
			if (this.IsToolbarListMenuAgentOpen)
			{
				// If the menu agent has an active menu item, then we have a focused accessible object
				MenuItemBase currentMenuItem = this.ToolbarListMenuAgent.ActiveMenuItem;
				if (null != currentMenuItem)
					return true;
			}

			// With a popup open, an active item settles the answer. A gallery item counts only
			// when it has an active gallery item or an active filter bar; any other active item
			// counts at once.
			PopupControlBase currentPopupControl = this.CurrentPopupControl;
			if (null != currentPopupControl)
			{
				MenuAgentBase menuAgent = currentPopupControl.MenuAgent;
				if (null != menuAgent)
				{
					MenuItemBase activeItem = menuAgent.ActiveMenuItem;
					if (activeItem != null)
					{
						GalleryToolMenuItem galleryToolMenuItem = activeItem as GalleryToolMenuItem;

						// If there is no active item, we don't have a focused accessible object
						if (null != galleryToolMenuItem)
							return galleryToolMenuItem.GalleryTool.ActiveItem != null || galleryToolMenuItem.GalleryTool.IsFilterBarActive;
						else
							return true;
					}

					// When there is no active item, a ribbon menu agent decides the result by
					// whether its focused item has an accessible object. Other menu agents fall
					// through to the later checks.
					RibbonMenuAgentBase ribbonMenuAgentBase = menuAgent as RibbonMenuAgentBase;

					// If there is no item with focus, there is no focused accessible object
					if (null != ribbonMenuAgentBase)
						return null != ribbonMenuAgentBase.ItemWithFocus &&
							null != ribbonMenuAgentBase.ItemWithFocus.AccessibleObject;
				}
			}

			// When the ribbon holds focus, the answer depends only on its focused item having an
			// accessible object; the capture check below is not reached.
			if (this.ObjectWithFocus is Ribbon)
			{
				return null != this.Ribbon.ItemWithFocus && null != this.Ribbon.ItemWithFocus.AccessibleObject;
			}

			// The last case requires a tool owner with capture, and then counts the active tool
			// only if it reports HasFocus.
			if (null == this.ToolOwnerWithCapture)
				return false;

			activeTool = this.ActiveTool;
			if (null != activeTool && activeTool.HasFocus)
				return true;

			return false;
		}

		#endregion HasFocusedAccessibleObject

		#region HookComponentChangeService

		/// <summary>
		/// The flag prevents subscribing twice, which would run each handler twice per event. It is
		/// set only when the service is found, so a call made before the service is available can
		/// be retried later.
		/// </summary>
		private void HookComponentChangeService()
		{
			// Don't hook in if we are already hooked in
			//
			if (this.hookedIntoComponentChangeService)
				return;

			// Component.GetService returns null when the component has no site, so outside a
			// designer nothing is hooked.
			IComponentChangeService cs = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (cs != null)
			{
				this.hookedIntoComponentChangeService = true;
				cs.ComponentRemoving += new ComponentEventHandler(this.OnComponentRemoving);
				cs.ComponentRename += new ComponentRenameEventHandler(this.OnComponentRename);

				cs.ComponentAdded += new System.ComponentModel.Design.ComponentEventHandler( this.OnComponentAdded );
				cs.ComponentChanged += new System.ComponentModel.Design.ComponentChangedEventHandler( this.OnComponentChanged );
				cs.ComponentChanging += new System.ComponentModel.Design.ComponentChangingEventHandler( this.OnComponentChanging );
			}
		}

		#endregion // HookComponentChangeService

		#endregion // Private methods

		#endregion Methods
	}
	#endregion // UltraToolbarsManager Class
}
