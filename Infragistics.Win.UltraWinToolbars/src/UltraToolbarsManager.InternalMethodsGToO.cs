#region Using directives

using System;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel.Design;
using System.Resources;
using System.Drawing;
using Infragistics.Shared.Serialization;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design.Serialization;

using ULTRATOOLBARS = Infragistics.Win.UltraWinToolbars;

#endregion


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A Component used to manage the layout, functionality, and painting of a collection
    /// of toolbars in a form or user control.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The <b>Ultra Toolbars Manager</b> component is used to manage a user-definable collection
    /// of toolbars to provide common functionality such as File, Edit, View, etc. menu options.
	/// It can also be used to create custom toolbars to further enhance the functionality, navigation,
    /// and context-sensitivity of an application. The UltraToolbarsManager component provides a lot of default behavior, so it is easy to get it up and running
    /// with minimal addtional effort. Additionally, it exposes numerous properties, methods, and events that allow for 
    /// extensive customization of virtually every aspect of its appearance and behavior.
    /// </p>
    /// <p class="body">
	/// Details on how to set up and customize the UltraToolbarsManager Component can be found in the <b>Getting Started</b> section of the
    /// help file and the Designers section of the UltraToolbarsManager Component help topic.
	/// </p>
	/// </remarks>
	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region Method GetUIElement(Type type)

		/// <summary>
		/// Returns the first descendant of the given type for the context, searching by where the
		/// context lives. For MDI-merged tools the search is delegated to the parent manager.
		/// Returns null when nothing matches.
		/// </summary>
		internal UIElement GetUIElement(Type type, object context)
		{
			UIElement element = null;

			ToolBase toolContext = context as ToolBase;
			UltraToolbarBase toolbarContext = context as UltraToolbarBase;
			PopupMenuTool menuContext = context as PopupMenuTool;
			RibbonGroup ribbonGroupContext = context as RibbonGroup;

			if ( null != toolContext )
			{
				// Get the UIElement for the mdi parent manager.
				//
				if ( null != this.mdiParentManager && this.IsMdiMerged && null != toolContext.AttachedParentTool )
					return mdiParentManager.GetUIElement( type, toolContext.AttachedParentTool );

				// The owner contexts from the tool replace those from the casts above, so the
				// search follows where the tool lives. The tool itself is still passed to
				// GetDescendant as the context.
				toolbarContext = toolContext.OwningToolbarInternal;
				menuContext = toolContext.OwningMenuInternal;
				ribbonGroupContext = toolContext.OwningRibbonGroup;
			}


			if ( null != toolbarContext )
			{
				if ( null != toolbarContext.RootToolbars )
				{
					// The first root toolbar whose quick customize tool is open or opening is
					// used. Its bumped-tools dock area and popup are searched before the toolbar's
					// own location.
					QuickCustomizeToolBase openQCTool = null;
					for ( int i = 0; i < toolbarContext.RootToolbars.Length; i++ )
					{
						if ( null != toolbarContext.RootToolbars[i].QuickCustomizeTool
							&& ( toolbarContext.RootToolbars[i].QuickCustomizeTool.IsOpen || toolbarContext.RootToolbars[i].QuickCustomizeTool.IsOpening ) )
						{
							openQCTool = toolbarContext.RootToolbars[i].QuickCustomizeTool;
							break;
						}
					}

					if ( null != openQCTool )
					{
						UltraToolbarsDockArea dockArea = ((QuickCustomizeAgentBase)openQCTool.MenuAgent).BumpedToolsDockArea;
						if ( null != dockArea )
						{
							element = ((UIElement)dockArea.ControlElement).GetDescendant( type, context );
							if ( null != element )
								return element;
						}

						QuickCustomizePopupControl qcPopupControl = openQCTool.MenuAgent.PopupControl as QuickCustomizePopupControl;
						if ( null != qcPopupControl )
						{
							QuickCustomizePopupControlUIElement qcPopupControlElement = qcPopupControl.UIElement;
							if ( null != qcPopupControlElement )
							{
								element = qcPopupControlElement.GetDescendant( type, context );
								if ( null != element )
									return element;
							}
						}
					}
				}
				
				if ( toolbarContext.IsFloating )
				{
                    MiniToolbar miniToolbar = toolbarContext as MiniToolbar;

					if ( null != miniToolbar )
					{
                        MiniToolbarWindow miniToolbarContainerWindow;
                        if(null != miniToolbarDesigner)
                            miniToolbarContainerWindow = miniToolbarDesigner.MiniToolbarWindow;
                        else
                            miniToolbarContainerWindow = miniToolbar.Window;

						if ( null == miniToolbarContainerWindow )
							return null;

						if ( null == miniToolbarContainerWindow.DockArea )
							return null;
						element = ((UIElement)miniToolbarContainerWindow.DockArea.ControlElement).GetDescendant( type, context );

						if ( null != element )
							return element;

						element = miniToolbarContainerWindow.UIElement.GetDescendant( type, context );

						if ( null != element )
							return element;

						// A mini toolbar's search ends here. It never falls through to the general
						// dock area and popup search below.
						return null;
					}
					else
					{
						FloatingToolbarWindowBase window = GetFloatingWindow( toolbarContext as UltraToolbar );

						if ( null != window ) 
						{
							element = ((UIElement)window.DockArea.ControlElement).GetDescendant( type, context );

							if ( null != element )
								return element;

							element = ((UIElement)window.UIElement).GetDescendant( type, context );

							if ( null != element )
								return element;
						}
					}
				}
				else
				{
					UltraToolbar toolbar = toolbarContext as UltraToolbar;

					if ( null != toolbar )
					{
						// dockAreas is indexed by the DockedPosition value cast to int.
						if ( null != dockAreas[ (int)toolbar.DockedPosition ] )
						{
							element = (((UIElement)dockAreas[ (int)toolbar.DockedPosition ].ControlElement).GetDescendant( type, context ));
							if ( null != element )
								return element;
						}
					}

					// Quick access toolbar area.
					// 
					if ( toolbarContext is QuickAccessToolbar )
					{
						IUltraControlElement controlElement = this.Ribbon.RibbonContainer;
						if ( null != controlElement && null != controlElement.MainUIElement )
							element = ((UIElement)controlElement.MainUIElement).GetDescendant( type, context );
						// The quick access toolbar search stops at the ribbon container and yields
						// null if nothing is found there. The ribbon tab item toolbar below
						// behaves the same way.
						return element;
					}

					// Ribbon tab item toolbar and the footer toolbar.
					//
					if ( toolbarContext is RibbonTabItemToolbar )
					{
						IUltraControlElement controlElement = this.Ribbon.RibbonContainer;
						if ( null != controlElement && null != controlElement.MainUIElement )
							element = ((UIElement)controlElement.MainUIElement).GetDescendant( type, context );
						return element;
					}

					if ( toolbarContext is ApplicationMenuFooterToolbar )
					{
						foreach ( PopupControlBase popupControl in this.PopupControls )
						{
							if ( popupControl is ApplicationMenuControl )
							{
								element = ((UIElement)popupControl.ControlElement).GetDescendant( type, context );
								if ( null != element )
									return element;
							}
						}
					}
				}
			}

			if ( null != ribbonGroupContext )
			{
				element = ((UIElement)((IUltraControlElement)this.Ribbon.RibbonContainer).MainUIElement).GetDescendant( type, context );
				if ( null != element )
					return element;

				// Search through the ribbon popup controls.
				//
				for ( int i = 0, count = this.PopupControls.Count; i < count; i++ )
				{
					PopupControlBase pc = (PopupControlBase)this.PopupControls[i];
					if ( pc is RibbonMenuControl )
					{
						element = ((UIElement)pc.ControlElement).GetDescendant( type, context );
						if ( null != element )
							return element;
					}
				}
			}
			
			// Dock areas and floating windows are searched only when no menu owns the context.
			// Popup controls are always searched.
			if ( null == menuContext )
			{
				// Only the first four entries of dockAreas are scanned here.
				for ( int i = 0; i < 4; i++ )
				{					
					if ( null != dockAreas[i] )
					{
						element = ((UIElement)dockAreas[i].ControlElement).GetDescendant( type, context );
						if ( null != element )
							return element;
					}
				}


				foreach ( FloatingToolbarWindowBase floatingWindow in this.FloatingWindows )
				{
					element = ( (UIElement) floatingWindow.DockArea.ControlElement ).GetDescendant( type, context );
					if ( null != element )
						return element;
				}
			}


			foreach ( PopupControlBase popupControl in this.PopupControls )
			{
				if ( null != popupControl )
				{
					element = ( (UIElement) popupControl.ControlElement ).GetDescendant( type, context );
					if ( null != element )
						return element;

					// A popup whose first child control is a dock area is searched twice: once
					// through its own element and once through that dock area.
					if ( popupControl.Controls.Count > 0 && popupControl.Controls[0] is UltraToolbarsDockArea )
					{
						UltraToolbarsDockArea dockArea = popupControl.Controls[0] as UltraToolbarsDockArea;
						if ( null != dockArea )
						{
							element = ((UIElement)dockArea.ControlElement).GetDescendant( type, context );
							
							if ( null != element )
								return element;
						}
					}
				}
			}

			return element;
		}

		#endregion // Method GetUIElement(Type type)

		#region HideToolTip

		internal void HideToolTip( ToolBase tooltipTool )
		{
			if ( null != tooltipTool && tooltipTool.OwnerIsRibbonGroup )
			{
				// Stop the immediate tooltip display mode timer and clear the
				// immediate tooltip display mode flag.
				//
				if ( null != this.toolTipDisplayModeDelayTimer )
					this.toolTipDisplayModeDelayTimer.Enabled = false;

				// The flag is cleared before the call below reads ImmediateToolTipDisplayMode to
				// decide whether to dispose.
				this.immediateToolTipDisplayMode = false;
			}

			HideToolTip( ! this.ImmediateToolTipDisplayMode );
		}

		#endregion // HideToolTip

		#region HideToolTip

		internal void HideToolTip()
		{
			// In immediate tooltip display mode the tooltip is only hidden and kept for reuse;
			// otherwise it is disposed.
			this.HideToolTip( ! this.ImmediateToolTipDisplayMode );
		}
		

		/// <summary>
		/// Causes the manager to stop displaying any tooltips.
		/// </summary>
		private void HideToolTip( bool dispose )
		{
			if ( null != this.toolTip )
			{
				if ( HasRibbon && Ribbon.HasKeyTipManager )
				{
					Ribbon.KeyTipManager.DisplayingToolTip = false;
				}

				// Clear "toolTip" first in case the Hide method causes another ShowTooltip to be 
				// invoked (perhaps as a result of focus switching from one control to another).
				// 
				Infragistics.Win.ToolTip toolTipToDispose = this.toolTip;
				// When not disposing, this.toolTip keeps the same instance, so the next display
				// reuses it.
				if ( dispose )
					this.toolTip = null;

				toolTipToDispose.Hide( );

				if ( dispose )
				{
					// BeginInvoke needs a live window handle. When the container is null,
					// disposing or has no handle, disposal happens at once. Otherwise it is posted
					// so it runs after the current message.
					if ( null == this.DockWithinContainer || this.DockWithinContainer.Disposing || ! this.DockWithinContainer.IsHandleCreated )
						DisposeToolTipHelper( toolTipToDispose );
					else
						this.DockWithinContainer.BeginInvoke( new DisposeToolTipDelegate( this.DisposeToolTipHelper ), new object[] { toolTipToDispose } );
				}
			}
		}

		#endregion // HideToolTip

		#region ImportMainMenu

		/// <summary>
		/// Method that can be called from a designer to display a custom dialog for importing main menu.
		/// </summary>
		internal void ImportMainMenu( )
		{
			ImportMainMenuDialog dlg = new ImportMainMenuDialog( this );

			// Set the parent window to the container our component component belongs to
			//
			dlg.ShowDialog( this.FindContainer( ) );
		}

		#endregion // ImportMainMenu 

		#region ImportToolbarControls

		/// <summary>
		/// Method that can be called from a designer to display a custom dialog for importing ButtonTools for controls.
		/// </summary>
		internal void ImportToolbarControls( )
		{
			ImportToolbarControlsDialog dlg = new ImportToolbarControlsDialog( this );

			// Set the parent window to the container our component component belongs to
			//
			dlg.ShowDialog( this.FindContainer( ) );
		}

		#endregion // ImportToolbarControls	

		#region InternalGetService

		internal object InternalGetService( Type service )
		{
			return this.GetService( service );
		}


		#endregion // InternalGetService

		#region InternalSetActiveTool

		internal void InternalSetActiveTool( ToolBase tool, bool setOn, bool clearToolBeingEdited )
		{
            this.InternalSetActiveTool( tool, setOn, clearToolBeingEdited, false );
        }

        internal void InternalSetActiveTool( ToolBase tool, bool setOn, bool clearToolBeingEdited, bool clearToolbarWithCaptureIfNecessary )
		{
			// A disabled tool can never become active, but a deactivation request still proceeds.
			if ( setOn && null != tool && ! tool.EnabledResolved )
				return;

			// exit the ToolBeingEdited, this needs to be done first so that 
			// it can be reactivated (if in edit mode) if the default tool
			// is being activated
			if ( clearToolBeingEdited && null != toolBeingEdited )
			{
				if ( toolBeingEdited.Editor != null )
				{
					bool clearedToolbarWithCapture = false;
					if ( clearToolbarWithCaptureIfNecessary )
					{
						if ( toolBeingEdited.OwnerIsToolbarInternal && null != this.ToolbarWithCapture && toolBeingEdited.OwningToolbarInternal == this.ToolbarWithCapture )
							clearedToolbarWithCapture = true;
						else if ( toolBeingEdited.OwnerIsRibbonGroup && null != this.RibbonGroupWithCapture && toolBeingEdited.OwningRibbonGroup == this.RibbonGroupWithCapture )
							clearedToolbarWithCapture = true;
					}

					// Capture is released only when ExitEditMode returns true. If the exit does
					// not succeed, both the capture and the edited tool stay as they were.
					if ( toolBeingEdited.ExitEditMode( false, true ) )
					{
						if ( clearedToolbarWithCapture )
							this.ToolOwnerWithCapture = null;
					}
				}
				else
				{
					if ( clearToolbarWithCaptureIfNecessary && null != this.ToolbarWithCapture && toolBeingEdited.OwningToolbarInternal == this.ToolbarWithCapture )
					{
						this.ToolOwnerWithCapture = null;
					}
                    // If the toolBeingEdited's OwningRibbonGroup matches our RibbonGroupWithCapture
                    // then we need to clear our capture.
                    else
                        if ( clearToolbarWithCaptureIfNecessary && null != this.RibbonGroupWithCapture && toolBeingEdited.OwningRibbonGroup == this.RibbonGroupWithCapture )
					{
						this.ToolOwnerWithCapture = null;
					}

					// also clear the toolBeingEdited reference so that the
					// shared property control will not change
					this.toolBeingEdited = null;
				}
			}

			// Do not activate tools in the design mode unless customizing.
			//
			if ( base.DesignMode && ! this.Customizing )
				return;

			// While a tool is in edit mode, no other tool can be activated and the active tool
			// cannot be cleared by passing null. If ExitEditMode above leaves toolBeingEdited set,
			// this return blocks the change.
			if ( null != this.toolBeingEdited && this.toolBeingEdited != tool )
				return;

			// If the QC toolbar tool is open, then don't allow setting the active tool
			// to a tool in a toolbar.
			//
			if ( setOn && this.IsToolbarListMenuAgentOpen )
				return;

			// Avoid activating a tool while a toolbar is being dragged.
			//
			if ( setOn && null != this.ToolbarBeingDragged )
				return;

			if ( setOn && this.isUnhidingTearawayDropdown )
				return;

			// With a popup open, a ribbon-group tool may activate only if the popup is a ribbon
			// tab popup, if it is the group popup for the tool's own group, or if it is the popup
			// tool itself.
			if ( setOn && null != tool && null != this.CurrentPopupControl && tool.OwnerIsRibbonGroup )
			{
				PopupControlBase pc = this.CurrentPopupControl;
				if ( pc.MenuAgent is RibbonTabMenuAgent )
				{
				 // Trying to activate a ribbon tool with a ribbon tab popup.
				}
				else if ( pc.MenuAgent is RibbonGroupMenuAgent )
				{
					if ( tool.OwningRibbonGroup != ( (RibbonGroupMenuAgent)pc.MenuAgent ).Group )
						return;
				}
				else if ( null == pc.MenuAgent || pc.MenuAgent.PopupTool != tool )
					return;
			}

			// When a quick access toolbar tool is active, avoid activating the tool in the
			// toolbar from which the quick access toolbar tool got copied.
			//
			if ( setOn && this.ToolbarWithCapture is QuickAccessToolbar && null != tool && null != this.CurrentPopupControl 
				&& this.CurrentPopupControl.MenuAgent.PopupTool != tool )
			{
				if ( tool.Owner is QuickAccessToolbar )
					return;

				if ( tool.OwnerIsToolbarInternal && tool.OwningToolbarInternal.IsBumpedToolsToolbar
					&& tool.OwningToolbarInternal.MainRootToolbar is QuickAccessToolbar
					&& null != this.CurrentPopupControl.MenuAgent.PopupTool
					&& this.CurrentPopupControl.MenuAgent.PopupTool.Owner == tool.Owner )
					return;
			}

			RibbonItem ribbonItemWithFocus = null;
			if ( null != this.CurrentPopupControl )
			{
				RibbonMenuAgentBase rbma = this.CurrentPopupControl.MenuAgent as RibbonMenuAgentBase;
				if ( null != rbma )
					ribbonItemWithFocus = rbma.ItemWithFocus;
			}
			else if ( this.HasRibbon )
				ribbonItemWithFocus = this.ribbon.ItemWithFocus;

			if ( null != ribbonItemWithFocus )
			{
				// Dont let non-ribbon tools steal the active tool from a ribbon tool.
				if ( ! setOn && ribbonItemWithFocus.Context is ToolBase )
					return;

				// At the same time let ribbon tools to only get updated when it is 
				// the current tool with focus.
				ToolBase contextAsTool = ribbonItemWithFocus.Context as ToolBase;
				if ( setOn )
				{
					if ( null == contextAsTool || contextAsTool != tool )
						return;
				}
			}

			// If the quick customize tool is open, close its open submenus.
			//
			if ( null != tool )
			{
				if ( setOn && tool.OwnerIsToolbarInternal && null != tool.OwningToolbarInternal.MainRootToolbar
					&& null != tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool
					&& tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.IsOpen )
				{
					MenuItemBase mi = tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.MenuAgent.GetMenuItemFromTool( tool );
					tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.MenuAgent.CloseOpenSubmenuTools( mi, true );
				}
			}

			if ( null != this.ToolOwnerWithCapture )
			{
				if ( setOn )
				{
					object owner = null != tool ? tool.UltimateOwner : null;
                    
					// Because && binds tighter than ||, this reads: owner null, or not an
					// UltraToolbar, or an UltraToolbar with both TearawayToolOwner and
					// RootToolbars null. Tools on toolbars that have a tearaway owner or root
					// toolbars skip the capture check entirely.
					if ( null == owner || ! ( owner is UltraToolbar ) 
						||  null == ((UltraToolbar)owner).TearawayToolOwner && null == ((UltraToolbar)owner).RootToolbars )
					{
						// A tool outside the capturing owner either drops the capture, when
						// clearToolbarWithCaptureIfNecessary is true, or leaves the active tool
						// unchanged.
						if ( null == owner || ! tool.IsWithinOwner( this.ToolOwnerWithCapture ) )
						{
							if ( clearToolbarWithCaptureIfNecessary )
								this.ToolOwnerWithCapture = null;
							else
								return;
						}
					}
				}
			}

			if ( setOn )
			{
				// Re-activating the current tool raises no events. Any edit-mode exit requested
				// above has already run by this point.
				if ( this.activeTool == tool )
					return;

				// Special tools should not fire BeforeToolActivate.
				//
				if ( null != tool && ! tool.IsSpecialTool )
				{
					// Cancelling here leaves the previous active tool fully active, because
					// deactivation happens only after this point.
					CancelableToolEventArgs e1 = new CancelableToolEventArgs( tool );
					this.FireEvent( ToolbarEventIds.BeforeToolActivate, e1 );
					if ( e1.Cancel )
						return;
				}
			}

			// Un-activate the active tool before activating the new one.
			// 
			if ( null != this.activeTool )
			{
				// The old tool is deactivated and AfterToolDeactivate is raised before activeTool
				// changes. When setOn is false, activeTool becomes null whatever tool was passed.
				ToolBase tmpActiveTool = this.activeTool;

				this.activeTool.OnDeactivate( );

				if ( ! tmpActiveTool.IsSpecialTool )
					this.FireEvent( ToolbarEventIds.AfterToolDeactivate, new ToolEventArgs( tmpActiveTool ) );
			}

			// activate the new tool if needed
			if ( setOn )
			{
				if ( null != tool && tool.OwnerIsToolbarInternal )
				{
					this.DropdownCloseupManager.CancelPendingDropdownRequest( ); 
				}

				this.activeTool = tool;

				if ( null != this.activeTool )
				{
					this.activeTool.OnActivate( );
				}

				// Special tools should not fire AfterToolActivate.
				//
				if ( null != tool && ! tool.IsSpecialTool )
					this.FireEvent( ToolbarEventIds.AfterToolActivate, new ToolEventArgs( tool ) );
				
			}
			else
			{
				//Turn the activeTool off
				//
				this.activeTool = null;
			}

			if ( null != tool )
			{
				// This refresh runs for the passed tool on both activation and deactivation.
				tool.AttachToUnderlyingTool( );

				if ( tool.OwnerIsMenuInternal )
				{
					UIElement menuElem = tool.UIElement;
					if ( null != menuElem )
						menuElem.DirtyChildElements( );
				}
				else if ( tool.OwnerIsApplicationMenuArea )
				{
					tool.DirtyOwnerElements( );
				}
				else if ( tool.OwnerIsToolbarInternal || tool.OwnerIsRibbonGroup)
					tool.DirtyOwnerElements( );
			}

			this.RefreshStatusBar( );

			this.NotifyAccessibilityFocusChange( );
		}

		#endregion // InternalSetActiveTool

		#region InternalSetMdiParentManager

		internal void InternalSetMdiParentManager( UltraToolbarsManager mdiParentManager )
		{
			this.mdiParentManager = mdiParentManager;

			if ( null != mdiParentManager )
			{
				// Remember that the mdi parent manager has been set at least once.
				//
				this.hasMdiParentManagerBeenSet = true;

				this.hasBeenMergedAtLeastOnce = true;
			}
			else
			{
				// Detach all the tools
				//
				ToolBase t1;
				// Clearing the parent manager detaches every tool and every instance of its shared
				// props. Both flags above stay true once set.
				ToolEnumerator te1 = this.Tools.GetEnumerator( );
				while ( te1.MoveNext( ) )
				{
					t1 = te1.Current;
					t1.InternalDetach( );

					ToolBase t2;
					ToolEnumerator te2 = t1.SharedProps.ToolInstances.GetEnumerator( );
					while ( te2.MoveNext( ) )
					{
						t2 = te2.Current;
						t2.InternalDetach( );
					}
				}

				// Notify the ribbon to update its state.
				// 
				if ( null != this.ribbon )
					this.ribbon.OnMdiParentManagerDetached( );
			}
		}

		#endregion // InternalSetMdiParentManager

		#region InternalSetToolBeingEdited

		internal void InternalSetToolBeingEdited( ToolBase tool )
		{
			this.toolBeingEdited = tool;
		}

		#endregion // InternalSetToolBeingEdited



		#region InternalSetToolWithControlHelper

		[EditorBrowsable( EditorBrowsableState.Never )]
		internal ToolBase InternalSetToolWithControlHelper( ToolBase tool, ToolBase rootTool, UltraToolbarsDockArea dockArea )
		{
			// bail out if the root tool isn't a ControlContainerTool or a PopupTool
			if ( null == rootTool || null == rootTool.Control || !rootTool.IsControlContainer )
				return null;

			// Check for shared props to be same.
			//
			if ( null != tool && tool.SharedProps != rootTool.SharedProps )
				return null;

			// The return value is the tool that now hosts the root tool's control, or null when
			// the control was unparented. When the tool's element is in a different dock area,
			// prevActiveTool is returned and the control is left where it is.
			ToolBase prevActiveTool = rootTool.ToolWithContainedControl;

			// unparent the control from any existent parent if the
			// control is going to get hidden
			ToolBase toolToReparent = tool;

			if ( null != toolToReparent )
			{
                if ( toolToReparent is TaskPaneTool || toolToReparent.UnderlyingTool is TaskPaneTool )
                {
                    UltraTaskPaneToolbar taskPaneToolbar = toolToReparent.OwningToolbar as UltraTaskPaneToolbar;
                    // Only the selected task pane tool gets the control. For any other task pane
                    // tool, the control is unparented below.
                    if (null != taskPaneToolbar && null != taskPaneToolbar.SelectedTaskPaneTool && toolToReparent.IsSameLogicalTool(taskPaneToolbar.SelectedTaskPaneTool))
                    {
                        taskPaneToolbar.ReparentPagerControl(dockArea, true);
                        ReparentControl(toolToReparent.Control, taskPaneToolbar.PagerContentControl, rootTool);
                    }
                    else
                        toolToReparent = null;
                }
				else 
                {
                    UIElement uiElement = toolToReparent.UIElement;
                    if ( null == uiElement )
                    {
                        // A tool without a UI element keeps the passed dock area only while that
                        // dock area's menu agent is opening.
                        if ( null == dockArea || null == dockArea.OwningMenuAgent || ! dockArea.OwningMenuAgent.IsOpening )
                            dockArea = null;
                    }
                    else
                    {
                        if ( null != dockArea )
                        {
                            if ( uiElement.Control != dockArea )
                                return prevActiveTool;
                        }
                        else 
                            dockArea = uiElement.Control as UltraToolbarsDockArea;
                    }

                    if ( null == dockArea )
                        toolToReparent = null;
                    else
                    {
                        // pass along a parent parameter
                        ReparentControl( toolToReparent.Control, dockArea, rootTool );

                        // Position the pop-up control in the control container tool's dropdown so that
                        // only the border shows up.
                        // 
                        if ( null != toolToReparent && toolToReparent.PopupTool is PopupControlContainerToolBase && null != toolToReparent.Control )
                            toolToReparent.Control.Location = new Point( Metrics.MenuBorderThickness, Metrics.MenuBorderThickness );
                        // Position the control container tool's control outside when the tool is vertical.
                        // 
                        else if ( toolToReparent is ControlContainerTool && toolToReparent.IsVertical )
                            toolToReparent.Control.Location = new Point( -10000, -10000 );

                        // Dirty the child elements so the control gets removed off the dock area
                        // when the toolbar is arranged.
                        //
                        if ( null != uiElement )
                        {
                            // Child elements are dirtied when the hosting tool changes, and always
                            // for a ControlContainerTool, so arrangement moves the control.
                            if ( toolToReparent != prevActiveTool || toolToReparent is ControlContainerTool )
                                uiElement.DirtyChildElements( );
                        }
                    }
                }
			}

			if ( null == toolToReparent )
				ReparentControl( rootTool.Control, null, rootTool );

			return toolToReparent;
		}


		#endregion // InternalSetToolWithControlHelper

		#region IsCustomizeOptionEnabled

		internal bool IsCustomizeOptionEnabled( RuntimeCustomizationOptions option )
		{
			
			// Design mode enables every option. At run time the Office 2007 resolution enforcement
			// disables all of them.
			if (IsDesignMode)
			{
				return true;
			}

			if( this.EnforceOffice2007Resolution )
			{
				return false;
			}

			// This is a flag test: every bit in option must be set. For an option made of two
			// flags, both must be enabled.
			return ( option == ( this.runtimeCustomizationOptions & option ) );
		}

		#endregion // IsCustomizeOptionEnabled

        #region IsDesignMode
       
        internal bool IsDesignMode
        {
            get
            {
               return base.DesignMode;
            }
        }

        #endregion // IsDesignMode

		#region IsFormActive

		#region IsFormActiveInternal
		internal bool IsFormActiveInternal
		{
			get
			{
				// Reading this property has a side effect: FormActivationChanged is raised
				// whenever the value differs from the last read. The event therefore fires only
				// when something queries it.
				bool isActive = this.IsFormActive;

				// Don't invoke the event unless the value has changed
				//
				if (isActive != lastIsFormActive)
				{
					lastIsFormActive = isActive;

					// Get the EventHandler from the Events collection and invoke it
					//
					EventHandler eventHandler = (EventHandler)(Events[ EVENT_FORMACTIVATIONCHANGED ]);

					if (null != eventHandler)
						eventHandler(this, EventArgs.Empty);
				}

				return isActive;
			}
		}
		#endregion IsFormActiveInternal

		/// <summary>
		/// Gets a boolean value indicating whether the form that the manager belongs to or one of its child forms in case of an mdi child form is active.
		/// </summary>
		protected virtual bool IsFormActive
		{
			get
			{
				// Any exception, including a failed permission assert, makes the result false.
				try
				{
					// Avoid security checking by the asserting UIPermissionWindow.AllWindows.Unrestricted
					//
					UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
					uiPermission.Assert( );

					Form mActive = ToolbarsManagerUtilities.ActiveForm;
					if (null != mActive)
					{
						Form formToCheck = FindForm();

						// The checks go in order: the own form, this form as the active MDI child,
						// a floating window, the owner chain of a non-modal active form, then
						// parent forms.
						if (mActive == formToCheck)
							return true;

						if ( null != formToCheck && mActive == formToCheck.MdiParent && formToCheck == mActive.ActiveMdiChild )
							return true;
				
                        // If a floating window is active, then return true.
                        //
                        if ( null != this.floatingWindows )
                        {
                            foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
                            {
                                if ( window == mActive )
                                    return true;
                            }
                        }

						// Check for owner forms of a non-modal active form
						if (!mActive.Modal)
						{
							for (Form owner = mActive.Owner; owner != null; owner = owner.Owner)
							{
								if (owner == formToCheck)
									return true;
							}
						}

						// Determine if the active Form is an MdiContainer, enumerate
						// its ActiveMdiChild, and check if it is our Form.
						//
						if (mActive.IsMdiContainer)
						{
							Form activeMdiChild = mActive.ActiveMdiChild;

							// Search for the specified Form or any parent of that Form.
							for (Form parentForm = formToCheck; null != parentForm; parentForm = parentForm.ParentForm)
							{
								if (parentForm.ParentForm == activeMdiChild)
									return true;
							}

							// An active MDI container decides the result alone; the non-MDI
							// parent-form walk below is skipped.
							return false;
						}
							
						// We do not need to do all of the above if the Active Form is not an
						// MdiContainer.
						for (Form parentForm = formToCheck; null != parentForm; parentForm = parentForm.ParentForm)
						{
							if (mActive == parentForm.ParentForm)
								return true;
						}
					}
				}
					//Covers UIPermission failure + any failures
				catch (Exception)
				{
				}

				return false;
			}
		}

		private static bool IsFormActiveHelper( Form form )
		{
			try
			{
				// Avoid security checking by the asserting UIPermissionWindow.AllWindows.Unrestricted
				//
				UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
				uiPermission.Assert( );

				Form mActive = ToolbarsManagerUtilities.ActiveForm;
				if ( null == mActive )
					return false;

				if ( null == form )
					return false;

				if ( form == mActive )
					return true;

				// A form whose top-level control is not the active form is never reported active.
				if ( form.TopLevelControl != mActive )
					return false;

				Form mdiChild = mActive.IsMdiContainer ? mActive.ActiveMdiChild : null;

				// Search for the specified Form or any parent of that Form.
				for ( Control c = form; null != c; c = c.Parent )
				{
					if ( c == mdiChild )
						return true;

					// The walk stops with false at an MDI child other than the active one, even if
					// an ancestor would match.
					if ( c is Form && ((Form)c).IsMdiChild && c != mdiChild )
						return false;

					if ( c.Parent == mActive )
						return true;
				}
			}
				//Covers UIPermission failure + any failures
			catch ( Exception )
			{
			}

			return false;
		}

		/// <summary>
		/// Gets a boolean value indicating whether one of the parent forms of the notify icon manager's parent form is the active form.
		/// </summary>
		internal static bool IsNotifyIconOwnerFormActive
		{
			get
			{
				try
				{
					// Avoid security checking by the asserting UIPermissionWindow.AllWindows.Unrestricted
					//
					UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
					uiPermission.Assert( );

					// This walks the Owner chain from the active form, so an owned dialog counts
					// when a NotifyIconOwnerForm is somewhere above it.
					for ( Form form = Form.ActiveForm; null != form; form = form.Owner )
					{
						if ( form is NotifyIconOwnerForm )
							return true;
					}
				}
					//Covers UIPermission failure + any failures
				catch ( Exception )
				{
				}

				return false;
			}
		}

		#endregion //IsFormActive

		#region IsSharedToolEditor

		internal bool IsSharedToolEditor( EmbeddableEditorBase editor )
		{
			// These editors are shared across tools; the font editor is included because the font
			// name combo can render with a remove button.
			return editor == this.textEditor || 
				// Check for font editor too since we can render font name combo with remove button.
				//
				editor == this.editorWithCombo || editor == this.fontEditor;
		}

		#endregion // IsSharedToolEditor

		#region IsTaskPaneToolbarActive

		internal bool IsTaskPaneToolbarActive( UltraTaskPaneToolbar toolbar )
		{
			// All of these must hold: visible, enter seen for the content control, not in edit
			// mode, the last active task pane, and its form active.
			if ( null == toolbar || ! toolbar.VisibleResolved )
				return false;

			if ( ! toolbar.WasEnterInvokedForContentControl )
				return false;

			if ( this.IsInEditMode )
				return false;

			// If the the toolbar is not the last active task pane toolbar, then return false.
			//
			if ( toolbar != this.LastActiveTaskPane )
				return false;

			return this.IsToolbarFormActiveHelper( toolbar );

		}

		#endregion // IsTaskPaneToolbarActive

		#region IsToolbarBeingDragged

		internal bool IsToolbarBeingDragged( UltraToolbarBase toolbar )
		{
			return null != this.toolbarBeingDragged && this.toolbarBeingDragged == toolbar;
		}

		#endregion // IsToolbarBeingDragged

		#region IsToolbarBeingDragged

		internal bool IsToolbarBeingDragged()
		{
			return this.toolbarBeingDragged != null;
		}

		#endregion // IsToolbarBeingDragged

		#region IsToolbarFormActiveHelper

		private bool IsToolbarFormActiveHelper( UltraToolbar toolbar )
		{
			Control container;

			// A floating toolbar is judged by its floating window, and a docked one by the dock
			// container.
			if ( toolbar.DockedPosition == DockedPosition.Floating )
				container = GetFloatingWindow( toolbar );
			else
				container = this.dockWithinContainer;

			return IsControlOnActiveForm(container);
		}
		#endregion // IsToolbarFormActiveHelper

		#region IsToolExitingEditMode

		internal bool IsToolExitingEditMode
		{
			get
			{
				return this.isToolExitingEditMode;
			}
			set
			{
				this.isToolExitingEditMode = value;
			}
		}

		#endregion // IsToolExitingEditMode

		#region IsTearawayBeingDragged

		internal bool IsTearawayBeingDragged( TearawayToolBase tearaway )
		{
			return null != this.tearawayBeingDragged && this.tearawayBeingDragged == tearaway;
		}

		#endregion // IsTearawayBeingDragged

		#region IsTearawayBeingDragged

		internal bool IsTearawayBeingDragged()
		{
			return this.tearawayBeingDragged != null;
		}

		#endregion // IsTearawayBeingDragged

		#region IsToolBeingDragged

		internal bool IsToolBeingDragged()
		{
			return null != this.toolBeingDragged;
		}

		#endregion // IsToolBeingDragged

		#region IsToolBeingDragged

		internal bool IsToolBeingDragged( ToolBase tool )
		{
			return null != this.toolBeingDragged && this.toolBeingDragged == tool;
		}

		#endregion // IsToolBeingDragged

		#region LightenColor

		internal static Color LightenColor( Color color )
		{
			return UltraToolbarsManager.LightenColor( color, 5 );
		}

		internal static Color LightenColor( Color color, int amount )
		{
			// Make the new color a bit lighter than the old one.
			//
			return Color.FromArgb( color.A, 
				Math.Min( (int)color.R + amount, 255 ), 
				Math.Min( (int)color.G + amount, 255 ), 
				Math.Min( (int)color.B + amount, 255 ) );
		}

		#endregion // LightenColor		

		#region MeasureString

		internal Size MeasureString( ref AppearanceData appearance, Font font, string stringToMeasure )
		{
			return MeasureString( ref appearance, font, stringToMeasure, false, System.Drawing.Text.HotkeyPrefix.Show );
		}

		internal Size MeasureString( ref AppearanceData appearance, Font font, string stringToMeasure,
			bool isVertical, System.Drawing.Text.HotkeyPrefix hotkeyPrefix )
		{
			return MeasureString( ref appearance, font, stringToMeasure, isVertical, hotkeyPrefix, null );
		}

		internal Size MeasureString( ref AppearanceData appearance, Font font, string stringToMeasure,
			bool isVertical, System.Drawing.Text.HotkeyPrefix hotkeyPrefix, ToolBase tool )
		{
			Graphics graphics = DrawUtility.GetCachedGraphics( this.DockWithinContainer );
			
			Font fontToUse;
			bool aboutToBeDisposed = false;

			if ( null != font )
				fontToUse = font;
			else
			{
				if ( null == this.DockWithinContainer )
					fontToUse = Control.DefaultFont;
				else
				{
					// A font created from the appearance is owned here and disposed after
					// measuring. MenuFont and the passed font are not disposed.
					fontToUse = appearance.CreateFont( this.MenuFont );
					if ( null == fontToUse )
						fontToUse = MenuFont;
					else
						aboutToBeDisposed = true;
				}
			}

			Size size;

			StringFormat stringFormat = new StringFormat( );
			stringFormat.HotkeyPrefix = hotkeyPrefix;

			bool isLargeTool = null != tool && tool.IsLargeRibbonTool;
			if ( ! isLargeTool )
			{	
				// 10000 is the layout width, so captions are measured effectively unwrapped.
				size = Size.Ceiling( DrawUtility.MeasureString( graphics, stringToMeasure, fontToUse, 10000, stringFormat ) );
			}
			else
			{
				PopupToolBase popupTool = tool as PopupToolBase;
				Size arrowElemSize = null != popupTool ? this.GetArrowBitmap( ArrowUIElement.ArrowOrientation.Down, popupTool.ArrowSize ).Size : Size.Empty;
				// For a large ribbon tool, measuring also stores the text layout cache on the
				// tool.
				tool.LargeRibbonButtonTextInfo = new ToolBase.LargeRibbonButtonTextInfoCache( tool, graphics, fontToUse, arrowElemSize );
				size = tool.LargeRibbonButtonTextInfo.TotalTextSize;
			}

			// Padding is added after measuring: 3 pixels, plus 7 more for bold. A 40-pixel bold
			// caption gives 50.
			size.Width += 3;
			if ( fontToUse.Bold )
				size.Width += 7;

			DrawUtility.ReleaseCachedGraphics( graphics );

			stringFormat.Dispose( );
			if ( aboutToBeDisposed )
				fontToUse.Dispose( );

			return size;
		}

		#endregion // MeasureString

		#region NotifyAccessibilityFocusChange

		internal void NotifyAccessibilityFocusChange( )
		{
			// Focus is reported only when an accessible object currently has focus.
			if ( ! this.HasFocusedAccessibleObject( ) )
				return;

			this.NotifyAccessibilityClients( AccessibleEvents.Focus );
		}

		#endregion // NotifyAccessibilityFocusChange

		#region NotifyAccessibilityClients

		internal void NotifyAccessibilityClients( AccessibleEvents eventID )
		{
			if ( null == this.dockAreas )
				return;

			foreach ( UltraToolbarsDockArea dockArea in this.dockAreas )
			{
				// Only the dock area whose DockedPosition converts to 0 notifies clients.
				if ( null != dockArea && 0 == (int)dockArea.DockedPosition )
					dockArea.AccessibilityNotifyClientsInternal( eventID, dockArea.ToolbarCount );
			}
		}

		#endregion // NotifyAccessibilityClients

		#region OnCustomizeDialogMouseDown

		internal void OnCustomizeDialogMouseDown( System.Windows.Forms.MouseEventArgs e )
		{
		}

		#endregion // OnCustomizeDialogMouseDown

		#region OnCustomizeDialogMouseMove

		internal void OnCustomizeDialogMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			// Only one drag or resize is handled per move. The order is tool drag, then tool
			// resize, then toolbar drag.
			if ( null != toolBeingDragged )
				this.OnDragToolMove( );
			else if ( null != this.toolBeingResized )
				this.OnResizeToolMove( );
			else if ( null != this.toolbarBeingDragged )
				this.OnDragToolbarMove( );
		}

		#endregion // OnCustomizeDialogMouseMove
	}
}
