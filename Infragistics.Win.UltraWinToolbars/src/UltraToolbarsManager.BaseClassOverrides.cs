using System;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinToolbars.Design;

using System.Security;
using System.Security.Permissions;
using System.Collections;
using Infragistics.Shared; using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;

using static Infragistics.Win.UltraWinToolbars.Ribbon;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsManager

	/// <summary>
	/// A customizable toolbar manager.
	/// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, Infragistics.Win.IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
    {
		#region Private Members

		/// <summary>
		/// Advanced in OnPropertyChanged for every PropertyIds change. It starts at 0, stays at or
		/// below int.MaxValue - 1, and restarts at 1 after wrapping.
		/// </summary>
		internal int settingsSequence;

		// The system menu is generated using the image from UltraToolbarsManager.SystemMenuImage.
		//
		private Image systemMenuImage			= null;
		private Stream systemMenuImageStream	= null;

		private UltraToolbarsManager activeMdiChildManager = null;

		private bool isInDirtyChildElements = false;

		// Set when the designer host transaction events have been hooked.
		// 
		private bool designerHostTransactionCloseHooked = false;

        #endregion Private Members

		#region Events

		#region ToolKeyPress
		
		/// <summary>
		/// Invoked when a 256-bit character is pressed (<see cref="System.Windows.Forms.Keys"/>  are not 
		/// true characters): <see cref="ToolKeyPressEventArgs"/> / <see cref="ToolKeyPressEventHandler"/>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyPress")]
		public event ToolKeyPressEventHandler ToolKeyPress
		{
			add
			{
				// Handlers are stored in the shared Events list under this key.
				this.Events.AddHandler(EVENT_TOOLKEYPRESS, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_TOOLKEYPRESS, value);
			}
		}

		#endregion ToolKeyPress

		#region ToolKeyUp
		
		/// <summary>
		/// Invoked when a key is released: <see cref="ToolKeyEventArgs"/> / <see cref="ToolKeyEventHandler"/>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyUp")]
		public event ToolKeyEventHandler ToolKeyUp
		{
			add
			{
				this.Events.AddHandler(EVENT_TOOLKEYUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_TOOLKEYUP, value);
			}
		}

		#endregion ToolKeyUp

		#region ToolValueChanged
		
		/// <summary>
		/// Invoked tool's value changes: <see cref="ToolEventArgs"/> / <see cref="ToolEventHandler"/>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolValueChanged")]
		public event ToolEventHandler ToolValueChanged
		{
			add
			{
				this.Events.AddHandler(EVENT_TOOLVALUECHANGED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_TOOLVALUECHANGED, value);
			}
		}

		#endregion ToolValueChanged

		#endregion Events

		#region Methods

		#region Public Methods

		#region BeginUpdate

		/// <summary>
		/// Turns off painting for this control and its child elements. Use EndUpdate to re-enable painting.
		/// </summary>
		public override void BeginUpdate()
		{
			// The base class is suspended first, then each non-null dock area. EndUpdate reverses
			// this with the base class first and the dock areas last.
			base.BeginUpdate();
			
			if ( null != this.dockAreas )
			{
				foreach ( UltraToolbarsDockArea dockArea in this.dockAreas )
				{
					if ( null != dockArea )
						dockArea.BeginUpdate();
				}
			}
		}
		#endregion BeginUpdate


		#region CreateComponentRole

		/// <summary>
		/// Creates component role object responsible for managing user interface.
		/// </summary>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new Infragistics.Win.UltraWinToolbars.UltraToolbarsManagerRole( this );
		}

		#endregion // CreateComponentRole

		#region ChangeControlsEnabledState

		/// <summary>
		/// Overriden. Invoked by the base class to change controls enabled state.
		/// </summary>
		protected override void ChangeControlsEnabledState()
		{
			// We also have to take into consideration SetMenusEnabled action and
			// sync the original control state.
			//
			this.SyncAssociatedObjectsEnabledState( );
		}

		#endregion ChangeControlsEnabledState

		#region ChangeControlsVisibleState

		/// <summary>
		/// Overriden. Invoked by the base class to change controls visible state.
		/// </summary>
		protected override void ChangeControlsVisibleState()
		{
			// We also have to take into consideration SetMenusEnabled action and
			// sync the original control state.
			//
			this.SyncAssociatedObjectsVisibleState( );
		}

		#endregion ChangeControlsVisibleState

		#region DirtyChildElements

		/// <summary>
		/// Called when the child elements need to be recreated.
		/// </summary>
		protected override void DirtyChildElements( )
		{
			this.DirtyChildElements( true );
		}

		#region private DirtyChildElements 1

		/// <summary>
		/// Reentrant calls do nothing while a pass is running. When delegateToMdiParent is true and
		/// this manager is merged, the whole pass runs on the MDI parent instead. That call goes
		/// through the parameterless overload, so a merged parent forwards it again.
		/// </summary>
		private void DirtyChildElements( bool delegateToMdiParent )
		{
			// If this is an MDI child manager, delegate it to the MDI parent manager.
			if ( delegateToMdiParent && null != this.MdiParentManagerInternal && this.IsMdiMerged )
			{
				this.MdiParentManagerInternal.DirtyChildElements( );
				return;
			}

			if ( this.isInDirtyChildElements )
				return;

			this.isInDirtyChildElements = true;

			// Reset the cached resolved style.
			//
			this.ResetCachedResolvedStyle();

			try
			{
				// DrawUtility caching optimization.
				//
				DrawUtility.BeginGraphicsCaching( );

				// Returning here still runs the finally block, so graphics caching is ended and
				// the reentrancy flag is cleared. While IsUpdating is true nothing is dirtied,
				// which is why EndUpdate dirties again afterwards.
				if ( null == this.dockWithinContainer || this.IsUpdating )
					return;

				// dirty the docked toolbars first in order to recalculate the row preferred sizes
				for ( int i = 0; i < 4; i++ )
				{
					// Four fixed dock-area slots, and any of them can be null. Docked rows go
					// first so their preferred sizes are recalculated before floating windows and
					// popups.
					if ( null != dockAreas[i] )
						this.dockAreas[i].DirtyChildElements();
				}

				// and then the floating toolbars
				if ( this.floatingWindows != null )
				{
					foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
					{
						window.DirtyChildElements();						
					}
				}

				// and then the popups
				foreach ( PopupControlBase popup in this.PopupControls )
				{
					// Popups that have no control element yet are skipped.
					if ( null == popup || null == popup.ControlElement )
						continue;

					popup.MenuAgent.RecalculateDropdownSize( );
					popup.ControlElement.DirtyChildElements( );

					// This is an exact type match, so a subclass of UltraToolbarsDockArea is not
					// dirtied here. Only the first child control is examined.
					if ( popup.Controls.Count > 0 &&
						popup.Controls[0].GetType( ) == typeof( UltraToolbarsDockArea ) )
						((UltraToolbarsDockArea)popup.Controls[0]).ControlElement.DirtyChildElements( );
				}
			}
			finally
			{
				// DrawUtility caching optimization.
				//
				DrawUtility.EndGraphicsCaching( );

				this.isInDirtyChildElements = false;
			}
		}

		#endregion // private DirtyChildElements 1

		#endregion // DirtyChildElements

		#region Dispose
		/// <summary>
		/// Releases any resources associated with the control
		/// </summary>
		/// <param name="disposing">Determines whether the method has been called directly or indirectly.</param>
		protected override void Dispose( bool disposing ) 
		{
			if ( disposing )
			{
				// Set before any tool is notified, then the tools and each of their shared
				// instances receive OnToolbarManagerDisposing.
				this.isDisposing = true;

				// Notify the tools and their instances that the manager is being disposed.
				//
				if ( null != this.tools && ((Infragistics.Shared.DisposableObjectCollectionBase)this.tools).Count > 0 )
				{
					ToolEnumerator toolsEnum = this.tools.GetEnumerator( );

					while ( toolsEnum.MoveNext( ) )
					{
						ToolBase tool = toolsEnum.Current;

						tool.OnToolbarManagerDisposing( );

						ToolEnumerator sharedToolInstancesEnum = tool.SharedProps.ToolInstances.GetEnumerator( );

						while ( sharedToolInstancesEnum.MoveNext( ) )
						{
							ToolBase instanceTool = sharedToolInstancesEnum.Current;							
							instanceTool.OnToolbarManagerDisposing( );
						}
					}
				}

				// Dispose of the quick tool customizer.
				//
				if ( null != this.quickToolCustomizer )
				{
					this.quickToolCustomizer.Dispose( );
					this.quickToolCustomizer = null;
				}

                // Pass the call to the DropdownCloseupManager object to clean up its members.
                //
                this.DropdownCloseupManager.Dispose( );

				// Dispose of the floating toolbar fade timer.
				// 
				if ( null != this.floatingToolbarFadeTimer )
				{
					// The timer is stopped and unhooked before it is disposed, so no tick can
					// reach a half-disposed manager.
					this.floatingToolbarFadeTimer.Enabled = false;
					this.floatingToolbarFadeTimer.Tick -= new EventHandler( this.OnFloatingToolbarFadeTimer );
					this.floatingToolbarFadeTimer.Dispose( );
					this.floatingToolbarFadeTimer = null;
				}

				// Set the activeChildForm member variable to null regardless of whether
				// the form is an MDI child or not. Otherwise we will leak the forms when
				// is not an MDI child form.
				//
				this.SetNonManagedActiveMdiChildForm( null );

				// Remove the messsage filter if we have added it.
				//
				this.RemoveMessageFilter( );

				#region Unhook from MDI Parent Form and child forms

				// Clear out the references to avoid memory leaks.
				//
				// --------------------------------------------------------------------
				try
				{
					// The assert covers only the two subclasser deactivations and is reverted
					// before the popup menu bitmaps are disposed later on. Any exception from this
					// block is swallowed.
					new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode ).Assert();				
					
					this.DeactivateMdiSubClassers( );
					this.DeactivateFormSubClasser( );

					// Revert the assert we did earlier otherwise a security problem will
					// arise in dispose for the bitmaps for the ultra popup menu.
					//
					CodeAccessPermission.RevertAssert( );
				}
					// Ignore exceptions that are occasionally thrown while unhooking.
					// 
				catch ( Exception )
				{
				}
				// ----------------------------------------------------------------------
				#endregion Unhook from MDI Parent Form and child forms

				#region Unhook from user preference changed event

				try
				{
					// Any exception thrown while unhooking user preference changes is ignored.
					this.DisposeUserPrefChanged();		
				}
					#region Catch

				catch ( Exception ) {} 

				#endregion Catch

				#endregion // Unhook from user preference changed event

				#region Dipose off Context Menus Ultra

				// Dispose all the context menu ultras.
				//
				if ( null != this.contextMenuUltras )
				{
					// Each menu loses its Popup handler before it is disposed. The table is then
					// cleared and set to null.
					IDictionaryEnumerator enumerator = this.contextMenuUltras.GetEnumerator( );

					while ( enumerator.MoveNext( ) )
					{
						DictionaryEntry de = (DictionaryEntry)enumerator.Current;

						ContextMenuUltraData menuData = de.Value as ContextMenuUltraData;
						if ( null != menuData && null != menuData.Menu )
						{
							menuData.Menu.Popup -= new EventHandler( this.OnContextMenuPopup );
							menuData.Menu.Dispose( );
						}
					}

					this.contextMenuUltras.Clear( );
					this.contextMenuUltras = null;
				}

				#endregion // Dipose off Context Menus Ultra

				#region Dispose off toolbarListMenuAgent

				if ( null != this.toolbarListMenuAgent )
				{
					this.toolbarListMenuAgent.Dispose( );
					this.toolbarListMenuAgent = null;
				}

				#endregion // Dispose off toolbarListMenuAgent

				#region Dispose of bitmap cache
				
				ClearBitmapCache(true);				

				#endregion //Dispose of bitmap cache

                #region Dispose off Infragistics Editors

				// Each editor is unhooked before disposal and its field is set to null, so a
				// repeated dispose skips it.
				if ( null != this.textEditor )
				{
					this.UnhookEditorEvents( this.textEditor );
					this.textEditor.Dispose( );
					this.textEditor = null;
				}

				if ( null != this.editorWithCombo )
				{
					this.UnhookEditorEvents( this.editorWithCombo );
					this.editorWithCombo.Dispose( );
					this.editorWithCombo = null;
				}

				if ( null != this.fontEditor )
				{
					this.UnhookEditorEvents( this.fontEditor );
					this.fontEditor.Dispose( );
					this.fontEditor = null;
				}

                #endregion // Dispose off Infragistics Editors

				#region Tooltip
				if(toolTip != null)
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}

				if ( null != this.toolTipDisplayModeDelayTimer )
				{
					this.toolTipDisplayModeDelayTimer.Enabled = false;
					this.toolTipDisplayModeDelayTimer.Tick -= new EventHandler( this.ToolTipDisplayModeDelayTimerExpired );
					this.toolTipDisplayModeDelayTimer.Dispose( );
					this.toolTipDisplayModeDelayTimer = null;
				}
				#endregion Tooltip

				#region Unhook Form and Site events

				this.UnhookFormEvents( );

				this.UnhookComponentChangeService( );

				this.UnhookEndInitForm( );
				this.UnhookEndInitUserControl( );

				if ( null != this.dockWithinContainer )
				{
					this.UnregisterDockWithinContainer( );
					this.dockWithinContainer = null;
				}

				#endregion // Unhook Form and Site events

				#region Dispose Off Floating Windows
				this.DestroyFloatingWindows( );
				#endregion // Dispose Off Floating Windows

                #region Dispose Toolbar Pager Controls
                this.DestroyToolbarPagerControls();
                #endregion //Dispose Toolbar Pager Controls

				#region Misc Resource Cleanup

				if ( this.customizeToolCopyCursor != null )
				{
					this.customizeToolCopyCursor.Dispose( );
					this.customizeToolCopyCursor = null;
				}
				if ( this.customizeToolMoveCursor != null )
				{
					this.customizeToolMoveCursor.Dispose( );
					this.customizeToolMoveCursor = null;
				}
				if ( this.customizeToolNoDropCursor != null )
				{
					this.customizeToolNoDropCursor.Dispose( );
					this.customizeToolNoDropCursor = null;
				}
				if ( this.customizeToolResizeCursorEW != null )
				{
					this.customizeToolResizeCursorEW.Dispose( );
					this.customizeToolResizeCursorEW = null;
				}
				if ( this.customizeToolResizeCursorNS != null )
				{
					this.customizeToolResizeCursorNS.Dispose( );
					this.customizeToolResizeCursorNS = null;
				}

				if ( null != this.systemMenuImage )
				{
					this.systemMenuImage.Dispose( );
					this.systemMenuImage = null;
				}
				if ( null != this.systemMenuImageStream )
				{
					this.systemMenuImageStream.Close( );
					this.systemMenuImageStream = null;
				}

				// Handlers are removed only if they were hooked. If DesignerHost is null at this
				// point, nothing is removed.
				if ( this.designerHostTransactionCloseHooked )
				{
					IDesignerHost designerHost = this.DesignerHost;
					if ( null != designerHost )
					{
						designerHost.TransactionClosing -= new DesignerTransactionCloseEventHandler( this.OnDesignerHostTransactionClosing );
						designerHost.TransactionClosed -= new DesignerTransactionCloseEventHandler( this.OnDesignerHostTransactionClose );
					}
				}

				// Unhook the theme and color scheme event handlers.
				// 
				Infragistics.Win.XPThemes.ThemeChanged -= new EventHandler( this.OnThemeChanged );
				// These are static events. A handler left attached would keep this manager
				// reachable after disposal, so both are removed.
				Infragistics.Win.Office2007ColorTable.ColorSchemeChanged -= new EventHandler( this.OnOffice2007ColorSchemeChanged );

				if ( null != this.menuExpandButton2003 )
				{
					this.menuExpandButton2003.Dispose( );
					this.menuExpandButton2003 = null;
				}
				
				// Unlink from the merged mdi manager.
				// 
				if ( this.IsMdiMerged && ! this.MdiMergeable )
				{
					// Only when merged and not itself mergeable: clear the active child link if
					// there is one, otherwise clear the parent link. Only one link is cleared per
					// dispose.
					if ( null != this.ActiveMdiChildManager )
						this.ActiveMdiChildManager = null;
					else if ( null != this.MdiParentManagerInternal )
						this.MdiParentManagerInternal = null;
				}

				// --------------------------------------------------------------
				this.ClearTopLeftCornerRegionCache( );
				if ( null != this.tabbedMdiManager )
				{
					this.tabbedMdiManager.EnabledChanging -= this.OnTabbedMdiManagerEnabledChanging;
					this.tabbedMdiManager.EnabledChanged 	-= this.OnTabbedMdiManagerEnabledChanged;
					this.tabbedMdiManager = null;
				}
				// --------------------------------------------------------------

				// Dispose of the caption system menu image.
				//
				if ( null != this.captionSystemMenuImage )
				{
					this.captionSystemMenuImage.Dispose( );
					this.captionSystemMenuImage = null;
				}

				if ( null != this.captionSystemMenuStream )
				{
					this.captionSystemMenuStream.Close( );
					this.captionSystemMenuStream = null;
				}

				// NOTE: Resources have been released in order of last in first out excluding
				// special cases.
				// If you must rearrange some of the releases, please do so with care and insure that
				// there are no 'object disposed' exceptions thrown during environment close.
				//
				#endregion // Misc Resource Cleanup
                #region Ribbon

                // Unhook from the UserPreferenceChanged event
                if (this.ribbon != null)
                    this.ribbon.Metrics.UnhookUserPreferenceChanged();

                #endregion //Ribbon

                // Marked disposed before the hook removal and before base.Dispose.
                this.isDisposed = true;
				
				// Remove the hook here as well so that it doesn't leak.
				// 
				this.RemoveHook( );
			}
			else
			{
				// The hook is removed on both paths, including when called with disposing false.
				this.RemoveHook( );
			}

			base.Dispose( disposing );
			
            #region DisposedCore

            if (disposing)
            {
                // Disposed is raised only for an explicit dispose, and only after base.Dispose has
                // finished.
                EventHandler handler = (EventHandler)this.Events[EVENT_DISPOSED];
                if (null != handler)
                    handler(this, EventArgs.Empty);
            }

            #endregion //DisposedCore
        }
		#endregion Dispose

		#region EndUpdate
		/// <summary>
		/// Called when you have inhibited/suspended this control from painting itself.  Repaints
		/// the control by executing pending paint requests. Parameter specifies whether to force
		/// invalidate the control.
		/// </summary>
		/// <param name="invalidate">Specifies whether to force invalidate the control.</param>
		public override void EndUpdate( bool invalidate )
		{
			base.EndUpdate( invalidate );

			// Force recalculation of the row heights by dirtying the child elements.
			// The ribbon is dirtied first.
            if ( invalidate )
            {
                if (this.ribbon != null)
                    this.ribbon.DirtyAllMetrics();

                // DirtyChildElements skips its work while IsUpdating is true, so it has to run
                // after base.EndUpdate. The ribbon metrics are dirtied first so the relayout picks
                // them up.
                this.DirtyChildElements();
            }

            if (null != this.dockAreas)
            {			

				foreach ( UltraToolbarsDockArea dockArea in this.dockAreas )
				{
					if ( null != dockArea )
						dockArea.EndUpdate( invalidate );
				}
			}
        }
		#endregion EndUpdate

		#region InvalidateControls

		/// <summary>
		/// This method is one of the three methods that gets called when BeginUpdate is 
		/// called to disable painting and causes controls not to get painted in response to
		/// any invalidations (like Invalidate call). Other two are DirtyChildElements and
		/// SetRedraw(false). BeginUpdate calls all three mentioned methods. 
		/// </summary>
		protected override void InvalidateControls( )
		{
			// We have to invalidate our controls here for the BeginUpdate/EndUpdate
			// functionality to work.
			// 
			if ( null == this.dockWithinContainer )
				return;

			// The same four dock-area slots as DirtyChildElements. For floating windows, only
			// their dock area is invalidated.
			for ( int i = 0; i < 4; i++ )
			{
				if ( null != dockAreas[i] )
					this.dockAreas[i].Invalidate( );
			}

			if ( this.floatingWindows != null )
			{
				foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
				{
					window.DockArea.Invalidate( );
				}
			}

			// Invalidate the pager controls.
			// 
			// ------------------------------------------------------------
			if ( null != this.toolbarPagerControlsList )
			{
				foreach ( Infragistics.Win.Pager.UltraPagerContentControl uc in
					this.toolbarPagerControlsList.Values )
				{
					uc.Invalidate( );
				}
			}
			// ------------------------------------------------------------
		}

		#endregion // InvalidateControls

		#region OnMouseEnterElement
		/// <summary>
		/// Called when the mouse pointer has encountered a new UI element.
		/// </summary>
		/// <param name="e">Contains a <see cref="UIElement"/> reference to the old element (from which the mouse left)
		/// and a <see cref="UIElement"/> reference to the new element (which the mouse just entered).</param>
		protected override void OnMouseEnterElement( UIElementEventArgs e )
		{
			// When the event cannot fire, the base handler is not called at all. The in-progress
			// count is decremented on both the normal path and the exception path, and the
			// exception is rethrown.
			if ( ! EventManager.CanFireEvent( ToolbarEventIds.MouseEnterElement ) )
				return;

			EventManager.IncrementInProgress( ToolbarEventIds.MouseEnterElement );

			try
			{
				base.OnMouseEnterElement( e );
			}
			catch ( Exception )
			{
				EventManager.DecrementInProgress( ToolbarEventIds.MouseEnterElement );
				throw;
			}

			EventManager.DecrementInProgress( ToolbarEventIds.MouseEnterElement );
		}

		#endregion // OnMouseEnterElement

		#region OnMouseLeaveElement
		/// <summary>
		/// Called when the mouse pointer leaves a UI element.
		/// </summary>
		/// <param name="e">Contains a <see cref="UIElement"/> reference to the old element (from which the mouse left)
		/// and a <see cref="UIElement"/> reference to the new element (which the mouse just entered).</param>
		protected override void OnMouseLeaveElement( UIElementEventArgs e )
		{
			// Same guard and counting as OnMouseEnterElement.
			if ( ! EventManager.CanFireEvent( ToolbarEventIds.MouseLeaveElement ) )
				return;

			EventManager.IncrementInProgress( ToolbarEventIds.MouseLeaveElement );

			try
			{
				base.OnMouseLeaveElement( e );
			}
			catch ( Exception )
			{
				EventManager.DecrementInProgress( ToolbarEventIds.MouseLeaveElement );
				throw;
			}

			EventManager.DecrementInProgress( ToolbarEventIds.MouseLeaveElement );
		}
		#endregion OnMouseLeaveElement

		#region OnPropertyChanged

		/// <summary>
		/// Overriden. Called when a property has changed.
		/// </summary>
		protected override void OnPropertyChanged( Infragistics.Win.PropertyChangedEventArgs e )
		{
			// Only changes that originate on this manager are handled here. Changes from
			// sub-objects go straight to the base class.
			if ( e.ChangeInfo.Source == this )
			{
				// Forward the property notifications to the Ribbon
				if ( null != this.ribbon )
					this.ribbon.ProcessManagerPropertyChange( e.ChangeInfo );

				// Every PropertyIds change bumps settingsSequence before the switch runs, so
				// cached values keyed to the old number go stale even for properties the switch
				// ignores. The counter never overflows. It climbs to int.MaxValue - 1 and then
				// wraps to 1, never 0. For example, int.MaxValue - 2 becomes int.MaxValue - 1, and
				// the next change sets it to 1.
				if ( e.ChangeInfo.PropId is PropertyIds )
				{
                    // Bump the settings sequence so that all the cached values are invalidated.
                    // All calls to StyleUtils.CachePropertyValue need to pass this sequence number
                    // so the value can be updated correctly.
                    if (this.settingsSequence < int.MaxValue - 1)
                        this.settingsSequence++;
                    else
                        this.settingsSequence = 1;

					switch ( (PropertyIds)e.ChangeInfo.PropId )
					{
						case PropertyIds.Appearance:
						case PropertyIds.Enabled:
						case PropertyIds.GrabHandleStyle:
						case PropertyIds.LockToolbars:
                        case PropertyIds.Style:
						case PropertyIds.ShowQuickCustomizeButton:
						// If any of the resolved values are dependent on it then also dirty it.
						//
						case PropertyIds.UseLargeImagesOnToolbar:
						case PropertyIds.ImageTransparentColor:
						case PropertyIds.ToolbarSettings:
						case PropertyIds.DockAreaAppearance:
						case PropertyIds.DockAreaVerticalAppearance:
						case PropertyIds.HorizontalToolbarGrabHandleWidth:
						case PropertyIds.VerticalToolbarGrabHandleHeight:
							StyleUtils.DirtyCachedPropertyVals( this );
							this.ForceExitEditMode( );
							this.DirtyChildElements( );

							this.RefreshPreferredViewStyleOnSiblingComponents( );
							break;
						case PropertyIds.ImageSizeSmall:
						case PropertyIds.ImageSizeLarge:
						case PropertyIds.HorizontalToolbarGrabHandleAppearance:
						case PropertyIds.VerticalToolbarGrabHandleAppearance:
							this.DirtyChildElements( );
							break;
						// The AlwaysShowMenusExpanded setter also notifies with this id, so both
						// properties only clear cached values here.
						case PropertyIds.AlwaysShowFullMenus:
							StyleUtils.DirtyCachedPropertyVals( this );
							break;
						// Since turning on Office2007UICompatibility may result in the FormBorderStyle
						// changing if the manager is dock with within container, we may need to 
						// serialize FormBorderStyle. However since UiType is not browsable, that
						// results in FormBorderStyle getting serialized even if it's default value.
						// To fix this, synchronize FormBorderStyle only when not initializing the
						// components.
						// 
						case PropertyIds.Office2007UICompatibility:
							// During initialization this case does nothing, which also skips the
							// border style sync.
							if ( this.Initializing )
								break;

							this.ResetCachedResolvedStyle( );

							// Re-create the ribbon metrics.
							// 
							this.Ribbon.Metrics.Dirty( RibbonMetricsFlags.AllMetrics );
							
							this.ForceExitEditMode( );
							this.PopupManager.CloseAllPopups( );
							this.DirtyChildElements( );

							this.SynchronizeFormBorderStyle( false );

							this.RefreshPreferredViewStyleOnSiblingComponents( );
							break;
					}
				}				
				else if ( e.ChangeInfo.PropId is UltraControlPropIds )
				{
					// Any change to a base control property dirties the elements. UseFlatMode and
					// ViewStyle also resync the toolbar form border style.
					this.DirtyChildElements( );

					switch ( (UltraControlPropIds)e.ChangeInfo.PropId )
					{
						case UltraControlPropIds.UseFlatMode:
						case UltraControlPropIds.ViewStyle:
							this.SynchronizeToolbarFormBorderStyle( );
							break;
					}
				}
			}
            
			// In design mode, don't pass changes of the SelectedTab property on to the base
			// class since that would re-enter this method from within the component change
			// notification.
			// 
			if ( this.IsDesignMode )
			{
				// The check uses the change that triggered the notification chain, not the outer
				// one. A SelectedTab change in design mode is not passed to the base class.
				Infragistics.Shared.PropChangeInfo propChangeInfo = e.ChangeInfo.FindTrigger( null );
				if ( propChangeInfo.PropId is PropertyIds )
				{
					PropertyIds propId = (PropertyIds)propChangeInfo.PropId;
					switch ( propId )
					{
						case PropertyIds.SelectedTab:
							return;
					}
				}
			}

			base.OnPropertyChanged( e );
		}

		#endregion // OnPropertyChanged

		#region DoOnSite

		/// <summary>		
		/// Gets or sets System.ComponentModel.ISite for this component.
		/// </summary>
		/// <value></value>
		public override System.ComponentModel.ISite Site
		{
			get
			{
				return base.Site;
			}

			set
			{
				// Change-service and container registrations are dropped before the site is
				// cleared.
				if ( null == value )
				{
					this.UnhookComponentChangeService( );
					this.UnregisterDockWithinContainer( );
				}

				base.Site = value;

				// When the manager is added at design time after the designer has loaded, the
				// form may not have its style yet, so do the work asynchronously in the
				// OnManagerAddedAfterLoad method.
				//
				if ( null != value && value.DesignMode )
				{
					IDesignerHost dh = value.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
					// This applies only after loading, and only when the root component is a
					// ContainerControl. The work is queued through BeginInvoke, so it runs on a
					// later message, not inside this setter.
					if ( null != dh && ! dh.Loading && null != dh.Container && dh.Container.Components.Count > 0 )
					{
						ContainerControl mdiParent = dh.Container.Components[0] as ContainerControl;
						if ( null != mdiParent )
						{
							mdiParent.BeginInvoke( new MethodInvoker( this.OnManagerAddedAfterLoad ) );
						}
					}
				}
			}
		}
		#endregion //DoOnSite

        #region Visible

        /// <summary>
        /// Determines whether the control will be visible at run-time.
        /// </summary>
        [LocalizedDescription("LD_MouseHookEventArgs_P_Visible")]
        [LocalizedCategory("LC_Behavior")]
        public override bool Visible 
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The border style is resynced only when the value actually changes.
				if ( value != this.Visible )
				{
					base.Visible = value;

					// If the toolbars manager is Visible, it needs to reflect itself into the 
					// child form so it gets correct form border style.
					//
					this.SynchronizeFormBorderStyle( false );
				}
			}
		}
        #endregion Visible

        #endregion Public Methods

        #endregion Methods

        #region Properties

        #region Public Properties

        #region About

        /// <summary>
		/// About.
		/// <p class="body">Returns ExtenderAbout object which you can set to bring up the dialog in design (GUI) mode. Doesn't show up in the property grid.</p>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_About")]
		[LocalizedCategory("LC_Design")]
		[DesignOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
        [EditorBrowsable( EditorBrowsableState.Never ) ]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About
		{
			// Always null. The attached editor opens the dialog at design time.
			get { return null; }
		}

		#endregion About

		#region License

        Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}
		#endregion License
        #endregion Public Properties
        #endregion Properties

		#region Private Properties

		#region ActiveMdiChildManager

		/// <summary>
		/// Specifies the active MDI child manager.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable(false) ]
		public UltraToolbarsManager ActiveMdiChildManager
		{
			get 
			{ 
				return this.activeMdiChildManager;
			}
			set
			{
				// A manager cannot be its own child, and neither side of the link may be
				// MdiMergeable. All three checks throw before any state is touched.
				if ( value == this )
					throw new InvalidOperationException( Shared.SR.GetString("LE_V2_Exception_119") );

				if ( this.mdiMergeable )
					throw new InvalidOperationException( Shared.SR.GetString("LE_V2_Exception_118") );

				if ( null != value && value.MdiMergeable )
					throw new InvalidOperationException( Shared.SR.GetString("LE_V2_Exception_118") );

				// Redraw stays off while the link changes, and the finally block turns it back on
				// even if relinking throws.
				this.SetRedraw( false );

				try
				{
					UltraToolbarsManager oldAMCM = this.activeMdiChildManager;
					this.InternalSetActiveMdiChildManager( value, false );

					if ( null != oldAMCM )
					{
						// The old child's parent link is cleared only if it still points at this
						// manager. The old child is then fully redrawn.
						if ( oldAMCM.MdiParentManagerInternal == this )
							oldAMCM.InternalSetMdiParentManager( null );

						oldAMCM.DirtyAllElements( );
					}
				}
				finally
				{
					this.SetRedraw( true );
				}
			}
		}

		#endregion // ActiveMdiChildManager

		#region ActiveTool
		/// <summary>
		/// Returns or sets the tool that is currently active. Active tool is the tool that is embedded into 
		/// a text box that is displayed by the toolbars manager to allow users to edit its value.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ToolBase ActiveTool
		{
			get 
			{
				// If there is an MDI parent, this manager's own activeTool wins as long as it is
				// shown in this manager's control. Otherwise a merged child reports the parent's
				// active tool. With no parent, the local field is returned.
				return	(	null		!= this.activeTool &&
							null		!= this.MdiParentManagerInternal &&
							this.activeTool.ToolbarsManagerInControl == this 
						) ? this.activeTool :
						(	null		!= this.MdiParentManagerInternal &&
							this.IsMdiMerged
						) ? this.MdiParentManagerInternal.ActiveTool :
						this.activeTool;
			}
			set
			{
				// When we are merged with an mdi parent, route the call to it.
				//
				if ( null != this.MdiParentManagerInternal && this.IsMdiMerged )
				{
					this.MdiParentManagerInternal.ActiveTool = value;
					return;
				}

				if ( this.activeTool != value )
				{
					if ( null != value )
					{
						// An attached tool is replaced by its parent tool through a recursive set,
						// so the attached instance itself never becomes active.
						if ( null != value.AttachedParentTool && value.AttachedParentTool.ToolbarsManager == this )
						{
							this.ActiveTool = value.AttachedParentTool;
							return;
						}

						// Preconditions: the tool belongs to this manager, is not a root tool, has
						// InstanceProps, and has a UI element. Any failure throws
						// ArgumentException before any state changes.
						if ( value.ToolbarsManager != this )
							throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_96") );
						
						// Throw an exception if trying to make a root tool active or a tool
						// that hasn't been initialized.
						//
						if ( value.IsRootTool || null == value.InstanceProps )
							throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_114") );
						
						if ( null == value.UIElement )
							throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_50") );


						// Capture is kept only if the new tool shares the ribbon group or toolbar
						// that currently holds it.
						if ( value.OwnerIsRibbonGroup )
						{
							if ( value.OwningRibbonGroup != this.toolOwnerWithCapture )
								this.toolOwnerWithCapture = null;
						}
						else if ( value.OwningToolbarInternal != this.toolOwnerWithCapture )
							this.toolOwnerWithCapture = null;
					}

					this.InternalSetActiveTool( value, null != value, true );
				}
			}
		}
		#endregion // ActiveTool

		#region AlwaysShowFullMenus

		/// <summary>
		/// Determines whether the menus collapse to the preferred dropdown size or show all the tools on the menu.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable(false) ]
		[ Obsolete( "The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false ) ]
		public bool AlwaysShowFullMenus
		{
			get
			{
				// Default and False both read as false here. Setting this property never stores
				// Default.
				return DefaultableBoolean.True == this.alwaysShowMenusExpanded;
			}
			set
			{
				this.AlwaysShowMenusExpanded = value ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// This method is called by the code generation to determine whether to serialize this property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Obsolete( "The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false ) ]
		protected bool ShouldSerializeAlwaysShowFullMenus( ) 
		{
			return this.ShouldSerializeAlwaysShowMenusExpanded( );
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Obsolete( "The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false ) ]
		public void ResetAlwaysShowFullMenus( ) 
		{
			this.ResetAlwaysShowMenusExpanded( );
		}

		#endregion // AlwaysShowFullMenus

		#region AlwaysShowMenusExpanded

		/// <summary>
		/// Determines whether the menus collapse to the preferred dropdown size or show all the tools on the menu.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_AlwaysShowMenusExpanded") ]
		[ LocalizedCategory("LC_Behavior") ]
		public DefaultableBoolean AlwaysShowMenusExpanded
		{
			get
			{
				return this.alwaysShowMenusExpanded;
			}
			set
			{
				if ( value != this.alwaysShowMenusExpanded )
				{
					this.alwaysShowMenusExpanded = value;
					this.NotifyPropChange( PropertyIds.AlwaysShowFullMenus );
				}
			}
		}
	
		/// <summary>
		/// This method is called by the code generation to determine whether to serialize this property.
		/// </summary>
		protected bool ShouldSerializeAlwaysShowMenusExpanded( )
		{
			// Only non-Default values are serialized, and Default is what
			// ResetAlwaysShowMenusExpanded restores.
			return DefaultableBoolean.Default != this.alwaysShowMenusExpanded;
		}
		
		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAlwaysShowMenusExpanded( )
		{
			this.AlwaysShowMenusExpanded = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Read only. Resolved value of the AlwaysShowMenusExpanded property.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool AlwaysShowMenusExpandedResolved
		{
			get
			{
				Object propVal;
				// The value is cached against this manager, with False passed as the value used
				// for Default, so Default reads as false unless the cache supplies something else.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.AlwaysShowMenusExpanded, out propVal ) )
					propVal = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.AlwaysShowMenusExpanded,
						this.alwaysShowMenusExpanded, DefaultableBoolean.Default, DefaultableBoolean.False );

				return (DefaultableBoolean)propVal == DefaultableBoolean.True ? true : false;
			}
		}

		#endregion // AlwaysShowMenusExpanded

        #region Appearance

        /// <summary>
		/// Determines the appearance (rendering attributes like forecolors, backimage etc) of the 
		/// UI elements displayed by the control. The appearance contains the visual attributes of 
		/// the UIElement used to render it. <p class="body">Specific appearance settings for different tool types can be
		/// set in the ToolSettings object.</p>
		///  <p class="body">Appearance is not simply a single appearance.  Instead it is a logical appearance that resolves its 
		/// attributes from the <see cref="Appearances"/> collection and the <see cref="AppearanceBase.BasedOnAppearance"/> property.  The
		/// <see cref="AppearancesCollection.Item">Item</see> property may be used to retrieve a specific appearance in the collection using 
		/// its key or index.</p>
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> The ToolbarsManager's <c>Appearance</c> property is designed to automatically create 
        /// an <see cref="AppearanceBase"/> object in the <see cref="Appearances"/> collection the first time it is used.  To 
        /// verify whether or not an <see cref="Appearances"/> object has been created to store settings for this 
        /// property, check the <see cref="HasAppearance"/> property.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase Appearance
		{
			get
			{
				// The change handler is hooked before the holder is bound to the Appearances
				// collection. Reading this property therefore creates a holder.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new Infragistics.Win.AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.appearanceHolder.Collection = this.Appearances;
				}

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Assigning the current appearance still notifies when the holder had none
				// allocated.
				if ( null == this.appearanceHolder || ! this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new Infragistics.Win.AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.appearanceHolder.Collection = this.Appearances;
					}

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns <b>true</b> if an Appearance object has been allocated.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// This method is called by the code generation to determine whether to serialize this property.
		/// </summary>
		protected bool ShouldSerializeAppearance( )
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			// If no appearance was allocated, reset does nothing and raises no notification.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		  
		#endregion Appearance

		#region Appearances
		
		/// <summary>
		/// Collection object used to specify various appearance objects that may be used 
		/// the display manager.  
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public AppearancesCollection Appearances
		{
			get 
			{
				// Created on first read and linked to this manager. If the property is set to
				// null, a new collection is created on the next read.
				if ( null == this.appearances )
				{
					// Pass in this control to the appearances collection so it can set the 
					// UltraToolbarManager for relative appearances.
					//
					this.appearances = new AppearancesCollection( this );

					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					
					this.SyncAppearances( this.appearances );
				}

				return this.appearances;
			}
			set
			{
				// The handler moves from the old collection to the new one. Null is accepted, and
				// SyncAppearances receives it.
				if ( value != this.appearances )
				{
					if ( null != this.appearances )
						this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					
					this.appearances = value;
					
					this.SyncAppearances( this.appearances );

					if ( null != this.appearances )
						this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;					
				}
			}
		}

		#endregion // Appearances
		#endregion PrivateProperties
	}

	#endregion // UltraToolbarsManager
}
