/*
 * Routes mouse-down events that arrive while toolbars are being customized, and holds a set of
 * upkeep routines for the manager: raising the shared mouse hook event, refreshing entered
 * elements, pushing status text and manager references to sibling status bars, detaching toolbars
 * from dock areas or floating windows, resetting cached style, supplying designer-button
 * appearance defaults and syncing the host form's display style. The two customizing handlers walk
 * up from the hit element to find a menu item, toolbar or tool, then start a drag, a resize, a
 * drop-down or a context menu. SynchronizeFormBorderStyle drives several of the others: it calls
 * SetCurrentFormDisplayStyle, which resets cached style and raises the change event, and then
 * refreshes status bars and sibling components. Shared state includes menuItemBeingCustomized,
 * currentFormDisplayStyle, formDisplayStyleForm and cachedResolvedStyle.
 */
using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		#region Methods
			
		#region Private/Internal Methods

		#region ProcessMenuMouseDownWhileCustomizing

		/// <summary>
		/// Handles a press on a popup menu control during customizing. It returns false only when
		/// the press lands inside a scroll bar, so the scroll bar can process it. Every other path
		/// returns true, including the early exits for a null element, a disposed control or
		/// customizing being off.
		/// </summary>
		internal bool ProcessMenuMouseDownWhileCustomizing( ControlUIElementBase controlElement, MouseEventArgs e )
		{
			if ( null == controlElement || ! this.Customizing )
				return true;

			Control control = controlElement.Control;
			if ( null == control || control.IsDisposed || control.Disposing )
				return true;

			Point point = new Point( e.X, e.Y );
			UIElement element = controlElement.ElementFromPoint( point );
			if ( null == element )
				return true;

			// Find the menu item that was clicked.
			//
			MenuItemBase menuItem = null;
			// Walks up from the hit element toward the control element and stops at the first
			// element whose context is a MenuItemBase. If none is found, menuItem stays null,
			// element ends equal to controlElement, and the null check below exits.
			for ( ; element != controlElement; element = element.Parent )
			{
				menuItem = element.GetContext( typeof( MenuItemBase ), false ) as MenuItemBase;
				if ( null != menuItem )
					break;
			}

			// Filter menu items of a gallery are flagged before the null and special-tool checks,
			// so they stay flagged even when the method returns early below.
			if ( menuItem is GalleryToolFilterMenuItem )
				menuItem.IsBeingCustomized = true;

			if ( null == menuItem || null == menuItem.Tool || null == menuItem.ParentCollection )
				return true;

			// Special or unmodifiable tools are never selected, dragged or resized here. Only the
			// new-tool placeholder reacts, by showing the new-tool context menu at the screen
			// position of the press.
			if ( menuItem.Tool.IsSpecialTool || ! menuItem.Tool.CanBeModified )
			{
				if ( menuItem.Tool is NewToolPlaceHolderTool && this.Customizing )
				{
					Point screenPoint = control.PointToScreen( new Point( e.X, e.Y ) );
					this.CustomizeDialog.DisplayNewToolContextMenu( menuItem.Tool as NewToolPlaceHolderTool, screenPoint );
				}

				return true;
			}

			// Highlight the menu item as being customized so the user gets visual feedback.
			//
			if ( null != this.menuItemBeingCustomized 
				&& ! this.menuItemBeingCustomized.Disposed 
				&& null != this.menuItemBeingCustomized.ParentCollection )
				this.menuItemBeingCustomized.IsBeingCustomized = false;

			// The previously tracked item is un-highlighted before the new one is recorded, so
			// menuItemBeingCustomized always refers to the latest selection.
			menuItem.IsBeingCustomized = true;
			this.menuItemBeingCustomized = menuItem;

			// For gallery items, a press in the filter bar opens the filter list popup. Otherwise,
			// when the customize dialog exists, a press on a gallery item or on a group other than
			// the default group is forwarded to the dialog. A press on the default group is not
			// forwarded.
			if ( menuItem is GalleryToolMenuItem )
			{
				UIElement galleryElement = controlElement.ElementFromPoint( point );
				PopupGalleryFilterBarUIElement filterBarElement = galleryElement.GetAncestor( typeof( PopupGalleryFilterBarUIElement ) ) as PopupGalleryFilterBarUIElement;

				if ( null != filterBarElement )
				{
					PopupGalleryTool galleryTool = filterBarElement.GetContext( typeof( PopupGalleryTool ) ) as PopupGalleryTool;
					if ( null != galleryTool )
						galleryTool.ShowFilterListPopup( control, filterBarElement.Rect, true );
				}
				else if ( null != this.customizeDialog )
				{
					GalleryToolItem galleryItem = galleryElement.GetContext( typeof( GalleryToolItem ) ) as GalleryToolItem;
					if ( null != galleryItem )
					{
						this.customizeDialog.OnGalleryItemClicked( galleryItem );
					}
					else
					{
						GalleryToolItemGroup galleryGroup = galleryElement.GetContext( typeof( GalleryToolItemGroup ) ) as GalleryToolItemGroup;
						if ( null != galleryGroup && galleryGroup != galleryGroup.GalleryTool.DefaultGroup )
							this.customizeDialog.OnGalleryGroupClicked( galleryGroup );
					}
				}
			}

			// A left press on an item whose underlying tool is a popup menu passes that item to
			// CloseOpenSubmenuTools. Any other press passes null.
			if ( null != menuItem.Tool && menuItem.Tool.UnderlyingTool is PopupMenuTool && e.Button == MouseButtons.Left )
				menuItem.MenuAgent.CloseOpenSubmenuTools( menuItem, false );
			else
				menuItem.MenuAgent.CloseOpenSubmenuTools( null, false );

			// Repaints the parent of the element that carried the menu item, so the new
			// IsBeingCustomized highlight is drawn.
			element.Parent.Invalidate( );

			if ( e.Button == MouseButtons.Right )
			{
				Point screenPoint = control.PointToScreen( new Point( e.X, e.Y ) );
				menuItem.DisplayCustomizeContextMenu( screenPoint );
			}

			// A left press on a popup-menu item toggles its submenu: it closes the submenu when
			// open, otherwise drops it down beside the item.
			if ( null != menuItem.Tool && menuItem.Tool.UnderlyingTool is PopupMenuTool && e.Button == MouseButtons.Left )
			{
				if ( menuItem.IsOpen )
				{
					menuItem.CloseDropDown( false );
				}
				else
				{
					Rectangle exclusionRect;

					// In non-Office 2000 styles the exclusion rectangle is the whole popup menu
					// shrunk by one pixel on each side, so the submenu is placed beside the menu
					// rather than beside the item. For example, a menu rect of (0,0,200,300)
					// becomes (1,1,198,298), giving a drop-down x of 199.
					if ( this.IsNonOffice2000Style )
					{
						PopupMenuControlUIElement popupMenuElement = element.GetAncestor( typeof( PopupMenuControlUIElement ) ) as PopupMenuControlUIElement;
						if ( null != popupMenuElement )
						{
							exclusionRect = popupMenuElement.Rect;
							exclusionRect.Inflate( -1, -1 );
						}
						else
							exclusionRect = element.Rect;
					}
					else
						exclusionRect = element.Rect;

					// The location combines the right edge of the exclusion rectangle with the top
					// of the item, in control coordinates. It is converted to screen coordinates
					// in the call below.
					Point dropDownLocation = new Point( exclusionRect.Right, element.Rect.Top );

					menuItem.DropDown( 
						menuItem.MenuAgent.PopupControl, 
						control.PointToScreen( dropDownLocation ), 
						control.RectangleToScreen( exclusionRect ), 
						DropDownPosition.AdjacentToExclusionRect, 
						false, false, false, 
						! this.Customizing );
				}
			}
			else if ( this.IsDesignMode && menuItem is TaskPaneToolMenuItem && null != menuItem.Tool )
			{
				// In design mode, a task pane tool item raises its click only when the press falls
				// inside its image rectangle.
				if ( menuItem.GetImageRect( element ).Contains( point ) )
					menuItem.OnClick( );
			}

			// Let the scroll bars process the mouse down.
			//
			UIElement hitElement = controlElement.ElementFromPoint( point );
			if ( null != hitElement && null != hitElement.GetAncestor( typeof( ScrollBarUIElement ) ) )
				return false;

			// Only the left button starts a resize or a drag. A press in the element's adjustable
			// area resizes from the edge found by ElementEdgeContainingPoint, and any other spot
			// starts a tool drag. The right button only shows the context menu above.
			if ( e.Button == MouseButtons.Left )
			{
				if ( element.PointInAdjustableArea( point ) )
					this.OnResizeToolBegin( menuItem.Tool, ElementEdgeContainingPoint( element, point ) );
				else
					this.OnDragToolBegin( menuItem.Tool );
			}

			return true;
		}

		#endregion // ProcessMenuMouseDownWhileCustomizing

		#region ProcessToolbarMouseDownWhileCustomizing

		/// <summary>
		/// Handles a press on a toolbar surface, a floating window or the ribbon during
		/// customizing. The early exits and ignored clicks return false. Some restricted cases
		/// return true without acting, such as a toolbar that disallows customizing or a ribbon
		/// group tool when the customizer cannot affect the ribbon.
		/// </summary>
		internal bool ProcessToolbarMouseDownWhileCustomizing( ControlUIElementBase controlElement, MouseEventArgs e )
		{
			if ( null == controlElement || ! this.Customizing )
				return false;

			Control control = controlElement.Control;
			if ( null == control || control.IsDisposed || control.Disposing )
				return false;

			Point point = new Point( e.X, e.Y );
			UIElement element = controlElement.ElementFromPoint( point );
			if ( null == element )
				return false;

			// When the customizer may affect the ribbon, the application menu button toggles its
			// menu, closing open toolbar submenus before it opens. A tab press selects the tab
			// through the designer and returns true only when that tab is the designer's add tab.
			if ( this.CanCustomizerAffectRibbon )
			{
				UIElement applicationMenuButtonElement = element.GetAncestor( typeof( ApplicationMenuButtonUIElement ) );
				if ( null != applicationMenuButtonElement )
				{
					ApplicationMenuAgent menuAgent = this.Ribbon.ApplicationMenu.MenuAgent;
					if ( menuAgent.IsOpen )
					{
						menuAgent.CloseDropDown( false );
					}
					else
					{
						CloseAllOpenToolbarSubmenus( );
						menuAgent.DropDown( applicationMenuButtonElement.Rect );
					}

					return true;
				}

				RibbonTabItemUIElement tabItemElement = element.GetAncestor( typeof( RibbonTabItemUIElement ) ) as RibbonTabItemUIElement;
				if ( null != tabItemElement )
				{
					this.Ribbon.SelectTabViaDesigner( tabItemElement.TabItem );

					return tabItemElement.TabItem == this.Ribbon.DesignerAddTab;
				}
			}

			// Check if a toolbar is to be dragged.
			//
			UltraToolbar toolbar = null;

			// In a floating window, only a left press on the caption area, or on its text, yields
			// a toolbar. A press anywhere within the caption closes all popups first. Every path
			// for a floating window returns before the tool search below.
			if ( control is FloatingToolbarWindow )
			{
				if ( e.Button != MouseButtons.Left )
					return false;

				if ( element is FloatingToolbarCaptionAreaUIElement 
					|| null != element.GetAncestor( typeof( FloatingToolbarCaptionAreaUIElement ) ) )
					this.PopupManager.CloseAllPopups( );

				// Caption text is mapped to its parent, so pressing on the title text still counts
				// as pressing on the caption area.
				if ( element is TextUIElement )
					element = element.Parent;

				if ( ! ( element is FloatingToolbarCaptionAreaUIElement ) )
					return false;

				toolbar = ( (FloatingToolbarWindow)control ).Toolbar;
			}

			// A left press on a grab handle, the toolbar body, a task pane toolbar, a separator,
			// pager content or a navigation area selects the whole toolbar for dragging.
			if ( e.Button == MouseButtons.Left )
			{
				if ( element is GrabHandleUIElement )
					toolbar = ( (GrabHandleUIElement)element ).Toolbar;
				else if ( element is ToolbarUIElement )
					toolbar = ( (ToolbarUIElement)element ).Toolbar;
				else if ( element is TaskPaneToolbarUIElement )
					toolbar = ( (TaskPaneToolbarUIElement)element ).Toolbar;
				else if ( element is ToolSeparatorUIElement 
					|| element is Infragistics.Win.Pager.PagerContentAreaUIElement 
					|| element is NavigationButtonAreaUIElement 
					|| element is NavigationToolSeparatorUIElement )
					toolbar = element.GetContext( typeof( UltraToolbar ) ) as UltraToolbar;
			}

			if ( null != toolbar )
			{
				// A toolbar hosted inside a task pane toolbar is replaced by its owner, so the
				// outer task pane toolbar is the one checked and dragged.
				if ( null != toolbar.OwningTaskPaneToolbar )
					toolbar = toolbar.OwningTaskPaneToolbar;

				if ( ! toolbar.CanBeModified )
					return false;

				if ( ! toolbar.CanBeDragged )
					return false;

				// The offset from GetToolbarDragOffset is computed from the press point and the
				// toolbar's element, then passed with the toolbar to OnDragToolbarBegin.
				Point dragOffset = ToolbarUIElement.GetToolbarDragOffset( toolbar, toolbar.UIElement, point );
				this.OnDragToolbarBegin( toolbar, dragOffset );
				return true;
			}

			// Find the tool that was clicked.
			//
			ToolBase tool = null;
			// Performs the same upward walk as the menu handler, this time looking for a ToolBase
			// context. Reaching controlElement without finding one returns false.
			for ( ; element != controlElement; element = element.Parent )
			{
				tool = element.GetContext( typeof( ToolBase ), false ) as ToolBase;
				if ( null != tool )
					break;
			}

			if ( null == tool )
				return false;

			// Tools owned directly by the manager are left alone. So is the quick customize tool
			// until the Quick Access Toolbar reports that some of its tools have been bumped.
			if ( tool.OwnerIsToolbarsManager )
				return false;

			if ( tool is QatQuickCustomizeTool && ! this.Ribbon.QuickAccessToolbar.ToolsHaveBeenBumped )
				return false;

			// Special tools other than the task pane toolbar menu and the QAT quick customize tool
			// are never selected. A task pane label showing the insert-new-tool message is swapped
			// for that toolbar's new-tool placeholder. Mouse capture goes to the customize dialog
			// for left presses on task-pane-toolbar tools and for tools inside a task pane toolbar
			// menu. The placeholder then shows the new-tool context menu and returns true;
			// anything else returns false.
			if ( tool.IsSpecialTool && ! ( tool is TaskPaneToolbarMenuTool ) && ! ( tool is QatQuickCustomizeTool ) )
			{
				if ( tool is TaskPaneToolbarLabelTool && ( (TaskPaneToolbarLabelTool)tool ).OwningTaskPaneToolbar.ShowInsertNewToolMessage )
				{
					CloseAllOpenToolbarSubmenus( );
					tool = ( (TaskPaneToolbarLabelTool)tool ).OwningTaskPaneToolbar.Tools.NewToolPlaceHolder;
				}

				if ( ( e.Button == MouseButtons.Left 
						&& null != this.CustomizeDialog 
						&& null != tool 
						&& tool.OwnerIsToolbarInternal 
						&& null != tool.OwningToolbarInternal.OwningTaskPaneToolbar )
					|| ( tool.OwnerIsMenuInternal && tool.OwningMenuInternal is TaskPaneToolbarMenuTool ) )
					this.CustomizeDialog.SetCapture( true );

				if ( tool is NewToolPlaceHolderTool )
				{
					Point screenPoint = element.Control.PointToScreen( new Point( e.X, e.Y ) );
					this.CustomizeDialog.DisplayNewToolContextMenu( tool as NewToolPlaceHolderTool, screenPoint );
					return true;
				}

				return false;
			}

			if ( tool.OwnerIsToolbarInternal && ! tool.OwningToolbarInternal.AllowCustomizeResolved )
				return true;

			if ( tool.OwnerIsRibbonGroup && ! this.CanCustomizerAffectRibbon )
				return true;

			if ( tool.OwnerIsApplicationMenuArea && ! this.CanCustomizerAffectRibbon )
				return false;

			bool processDropDown = true;

			// Only the two special tools let through above can reach this branch with
			// IsSpecialTool set. They and unmodifiable tools clear ToolBeingCustomized; every
			// other tool becomes the tool being customized.
			if ( tool.IsSpecialTool || ! tool.CanBeModified )
			{
				this.ToolBeingCustomized = null;
			}
			else
			{
				this.ToolBeingCustomized = tool;

				// In a popup gallery, a press on an item is forwarded to the dialog and suppresses
				// the drop-down. In the preview area, a plain preview button performs its click
				// and suppresses the drop-down, the drop-down preview button lets the drop-down
				// proceed, and any other spot suppresses it.
				if ( tool is PopupGalleryTool && null != this.customizeDialog )
				{
					UIElement galleryElement = controlElement.ElementFromPoint( point );
					GalleryToolItem galleryItem = galleryElement.GetContext( typeof( GalleryToolItem ) ) as GalleryToolItem;

					if ( null != galleryItem )
					{
						this.customizeDialog.OnGalleryItemClicked( galleryItem );
						processDropDown = false;
					}
					else if ( null != galleryElement.GetAncestor( typeof( GalleryPreviewUIElement ) ) )
					{
						GalleryPreviewButtonUIElement previewButtonElement = galleryElement.GetAncestor( typeof( GalleryPreviewButtonUIElement ) ) as GalleryPreviewButtonUIElement;
						if ( null != previewButtonElement )
						{
							if ( ! ( previewButtonElement is GalleryPreviewDropDownButtonUIElement ) )
							{
								processDropDown = false;
								previewButtonElement.PerformClick( );
							}
						}
						else
						{
							processDropDown = false;
						}
					}
				}
			}

			PopupToolBase popupTool = tool as PopupToolBase;

			// Popup menus and the quick customize tool get drop-down handling. A right press on a
			// non-special one shows the tool context menu, closing toolbar submenus first unless
			// the owner is itself a popup.
			if ( processDropDown && ( popupTool is PopupMenuTool || tool is QatQuickCustomizeTool ) )
			{
				if ( e.Button == MouseButtons.Right && ! tool.IsSpecialTool )
				{
					if ( ! OwnerIsPopup( popupTool.OwnerInternal ) )
						CloseAllOpenToolbarSubmenus( );

					Point screenPoint = control.PointToScreen( new Point( e.X, e.Y ) );
					if ( null != this.CustomizeDialog )
						this.CustomizeDialog.DisplayToolContextMenu( popupTool, screenPoint );
				}

				if ( e.Button == MouseButtons.Left )
				{
					if ( popupTool.IsOpen )
					{
						popupTool.CloseDropDown( false );
					}
					else
					{
						if ( ! OwnerIsPopup( popupTool.OwnerInternal ) )
							CloseAllOpenToolbarSubmenus( );

						Control dropDownOwner = popupTool.GetDropDownOwner( control );
						Rectangle exclusionRect = control.RectangleToScreen( element.Rect );
						bool separateBorders = ! popupTool.OverlapMenuBorders;
						Point dropDownLocation;

						// For a tool on a task pane toolbar, the drop-down is right-aligned to the
						// tool. Its left edge is the element's right edge minus the required
						// drop-down width, so a right edge of 300 and a width of 180 give x 120.
						// When menu borders overlap, y moves up one pixel.
						if ( null != popupTool.OwningToolbarInternal && null != popupTool.OwningToolbarInternal.OwningTaskPaneToolbar )
						{
							int left = element.Rect.Right - popupTool.MenuAgent.CalculateRequiredDropDownSize( ).Width;
							if ( separateBorders )
								dropDownLocation = control.PointToScreen( new Point( left, element.Rect.Bottom ) );
							else
								dropDownLocation = control.PointToScreen( new Point( left, element.Rect.Bottom - 1 ) );
						}
						else if ( popupTool.IsArrangedVertically )
						{
							// A vertically arranged tool opens from the element's top-left corner,
							// shifted one pixel right when borders overlap. Other tools open below
							// the element, one pixel higher when borders overlap.
							if ( separateBorders )
								dropDownLocation = control.PointToScreen( new Point( element.Rect.X, element.Rect.Top ) );
							else
								dropDownLocation = control.PointToScreen( new Point( element.Rect.X + 1, element.Rect.Top ) );
						}
						else if ( separateBorders )
						{
							dropDownLocation = control.PointToScreen( new Point( element.Rect.X, element.Rect.Bottom ) );
						}
						else
						{
							dropDownLocation = control.PointToScreen( new Point( element.Rect.X, element.Rect.Bottom - 1 ) );
						}

						// Vertical arrangement places the menu to the right of the tool, otherwise
						// below it. When borders overlap, the screen exclusion rect is adjusted by
						// GetMenuDropDownExclusionRect for that position.
						DropDownPosition dropDownPosition = popupTool.IsArrangedVertically
							? DropDownPosition.RightOfExclusionRect
							: DropDownPosition.BelowExclusionRect;

						if ( ! separateBorders )
							exclusionRect = PopupToolUIElement.GetMenuDropDownExclusionRect( exclusionRect, dropDownPosition );

						popupTool.DropDown( dropDownOwner, dropDownLocation, exclusionRect, dropDownPosition, false, true, false, ! this.Customizing, null );
					}
				}

				// A left press on a non-special popup tool both toggles its menu above and starts
				// a tool drag. For the task pane toolbar menu tool, capture goes to the customize
				// dialog instead.
				if ( e.Button == MouseButtons.Left && ! tool.IsSpecialTool )
					this.OnDragToolBegin( popupTool );
				else if ( e.Button == MouseButtons.Left && null != this.CustomizeDialog && tool is TaskPaneToolbarMenuTool )
					this.CustomizeDialog.SetCapture( true );

				return true;
			}

			// For ordinary tools, toolbar submenus are closed unless the tool sits in a popup. A
			// right press shows the tool context menu, and a left press starts a resize or a drag
			// by the same rule as in the menu handler.
			if ( ! OwnerIsPopup( tool.OwnerInternal ) )
				CloseAllOpenToolbarSubmenus( );

			if ( e.Button == MouseButtons.Right )
			{
				Point screenPoint = element.Control.PointToScreen( new Point( e.X, e.Y ) );
				if ( null != this.CustomizeDialog )
					this.CustomizeDialog.DisplayToolContextMenu( tool, screenPoint );
			}

			if ( e.Button == MouseButtons.Left )
			{
				if ( element.PointInAdjustableArea( point ) )
					this.OnResizeToolBegin( tool, ElementEdgeContainingPoint( element, point ) );
				else
					this.OnDragToolBegin( tool );
			}

			return true;
		}

		#endregion // ProcessToolbarMouseDownWhileCustomizing

		#region RaiseMouseHookEvent

		/// <summary>
		/// Invokes the static mouseHookDelegate, if one is attached, with a null sender. Because
		/// the delegate is static, it is shared across all managers.
		/// </summary>
		internal static void RaiseMouseHookEvent( MouseHookEventArgs e )
		{
			if ( null != mouseHookDelegate )
				mouseHookDelegate( null, e );
		}

		#endregion // RaiseMouseHookEvent

		#region RefreshEnteredElementsOnDockAreas

		/// <summary>
		/// Refreshes the last-entered element for each entry of the dock area array and for each
		/// floating window and its inner dock area. When GetDockAreas returns null, only the docked
		/// areas are skipped; floating windows are still refreshed.
		/// </summary>
		internal void RefreshEnteredElementsOnDockAreas()
		{
            UltraToolbarsDockArea[] dockAreas = this.GetDockAreas();

			if (dockAreas != null)
			{
				for (int i = 0; i < dockAreas.Length; i++)
				{
					ToolbarsManagerUtilities.RefreshLastElementEntered( dockAreas[i] );
				}
			}
			foreach (FloatingToolbarWindowBase fw in this.FloatingWindows)
			{
				ToolbarsManagerUtilities.RefreshLastElementEntered( fw );
				if (fw != null)
					ToolbarsManagerUtilities.RefreshLastElementEntered( fw.DockArea );

			}
		}

		#endregion // RefreshEnteredElementsOnDockAreas

        #region RefreshStatusBar

        /// <summary>
        /// Does nothing at design time or without a container. While customizing, the text is
        /// forced empty; with an active tool, its resolved status text is used; otherwise status
        /// bars are switched to auto sense and their text is left untouched. Only direct children
        /// of the container that implement IStatusBar are updated, and each also receives this
        /// manager.
        /// </summary>
        private void RefreshStatusBar()
        {
            if ( this.IsDesignMode || null == this.DockWithinContainer )
                return;

            bool autoSense = false;
            string statusText = null;

            if ( this.Customizing )
            {
                statusText = string.Empty;
            }
            else if ( null != this.ActiveTool )
            {
                statusText = this.ActiveTool.StatusTextResolved;
            }
            else
            {
                autoSense = true;
            }

            foreach ( System.Windows.Forms.Control ctl in this.DockWithinContainer.Controls )
            {
                IStatusBar stb = ctl as IStatusBar;
                if ( null != stb )
                {
                    stb.AutoSense = autoSense;
                    if ( !autoSense )
                        stb.StatusText = statusText;
                    stb.ToolbarsManager = this;
                }
            }
        }

        #endregion // RefreshStatusBar

		#region RefreshPreferredViewStyleOnSiblingComponents

		/// <summary>
		/// Runs only after initialization and once the container's handle exists. Status bars among
		/// the direct children get this manager. For a top-level form that is not an MDI child, an
		/// assigned tabbed MDI manager is linked back to this manager.
		/// </summary>
		private void RefreshPreferredViewStyleOnSiblingComponents()
		{
			if (!this.Initialized || this.DockWithinContainer == null || !this.DockWithinContainer.IsHandleCreated)
				return;

			foreach (Control ctrl in this.DockWithinContainer.Controls)
			{
				IStatusBar statusBarWin = ctrl as IStatusBar;

				if ( null != statusBarWin )
					statusBarWin.ToolbarsManager = this;
			}

			if (this.dockWithinContainer is Form && !((Form)this.dockWithinContainer).IsMdiChild)
			{
				if (this.IsTabbedMdi || this.tabbedMdiManager != null)
				{
					if (this.tabbedMdiManager != null)
						this.tabbedMdiManager.ToolbarsManager = this;
				}
			}
		}
		#endregion // RefreshPreferredViewStyleOnSiblingComponents

		#region RemoveToolbarFromDockArea

        /// <summary>
        /// For a floating toolbar, the handling depends on whether it is mid-drag. Mid-drag,
        /// capture passes to the toolbar's dock area, controls are reparented without events, and
        /// the window is hidden rather than closed. Otherwise the toolbar's floating location and
        /// size are saved, the toolbar is removed, and the window is closed and disposed.
        /// </summary>
        internal void RemoveToolbarFromDockArea( UltraToolbar toolbar )
		{
			// If the toolbar is floating, grab it's parent form ...
			//
			if ( DockedPosition.Floating == toolbar.DockedPosition )
			{
				FloatingToolbarWindowBase fw = this.GetFloatingWindow( toolbar );
				if ( null != fw )
				{
					// If the toolbar is being dragged, hand the mouse capture over to its dock area.
					//
					if ( this.IsToolbarBeingDragged( toolbar ) )
					{
						this.TransferToolbarDragMouseCapture( this.GetToolbarDockArea( toolbar ) );

						// Instead of closing the floating window do the reparenting ourselves ( without calling any events ).
						//
						fw.DockArea.ReparentContainedControls( toolbar, false );

						// destroy the pagers control if the pager control belongs to this
						// toolbar.
						//
						if ( DockedPosition.Floating == toolbar.DockedPosition )
							this.DestroyPagerControlForToolbar( toolbar, fw.DockArea );

						// If checking the active form throws, the form is activated anyway, so
						// activation does not depend on that check succeeding.
						try
						{
							if ( fw == ToolbarsManagerUtilities.ActiveForm )
								this.ActivateFormInternal( );
						}
						catch (Exception)
						{
							this.ActivateFormInternal( );
						}

						fw.Hide( );

						// And return back since there is nothing else to be done.
						//
						return;
					}

					// Sync the floating location of the toolbar with that of the floating window.
					//
					toolbar.InternalSetFloatingLocation( fw.Location );
					// The stored floating size comes from the window's inner dock area, while the
					// location comes from the window itself.
					toolbar.InternalSetFloatingSize( fw.DockArea.Size );

					fw.DockArea.RemoveToolbar( toolbar );

					// Silently close the floating window ...
					//
					fw.Close( );

					fw.Dispose( );
				}
			}
			else
			{
				// .. else remove it from the dock area ...
				//
				int row = (int)toolbar.DockedPosition;

				// The docked position cast to int indexes dockAreas. A null slot means no dock
				// area exists for that side, so there is nothing to remove.
				if ( null == this.dockAreas[row] )
					return;
				
				this.dockAreas[row].RemoveToolbar( toolbar );
			}
		}
		#endregion // RemoveToolbarFromDockArea

		#region ResetCachedResolvedStyle

		/// <summary>
		/// Marks style-derived cached property values dirty through StyleUtils and resets
		/// cachedResolvedStyle to Default, so the next read resolves the style again.
		/// </summary>
		internal void ResetCachedResolvedStyle()
		{
			StyleUtils.DirtyCachedPropertyVals( this );
			this.cachedResolvedStyle = ToolbarStyle.Default;
		}
		#endregion // ResetCachedResolvedStyle

		#region ResolveDesignerButtonAppearance

		/// <summary>
		/// Supplies designer-button defaults. For each requested property not already set on the
		/// appearance, it writes a default and clears that flag from requestedProps, so only
		/// still-needed flags go back to the caller. For example, requesting FontName and Cursor
		/// with Cursor already set writes Tahoma and clears FontName, leaving the Cursor flag in
		/// place. Values that were set explicitly are never overwritten.
		/// </summary>
		internal static void ResolveDesignerButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( 0 != ( requestedProps & AppearancePropFlags.FontName ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{
				appearance.FontData.Name = "Tahoma";
				requestedProps = requestedProps & ~AppearancePropFlags.FontName;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.FontSize ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
			{
				appearance.FontData.SizeInPoints = 10.0f;
				requestedProps = requestedProps & ~AppearancePropFlags.FontSize;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.FontBold ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
			{
				appearance.FontData.Bold = DefaultableBoolean.True;
				requestedProps = requestedProps & ~AppearancePropFlags.FontBold;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
			{
				appearance.ThemedElementAlpha = Alpha.Transparent;
				requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
			}

			// Buttons show the hand cursor.
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.Cursor ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
			{
				appearance.Cursor = System.Windows.Forms.Cursors.Hand;
				requestedProps = requestedProps & ~AppearancePropFlags.Cursor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}
		}
		#endregion // ResolveDesignerButtonAppearance

        #region SetCurrentFormDisplayStyle

        /// <summary>
        /// Does nothing when the value is unchanged. Otherwise it stores the value, has the ribbon
        /// re-lay out and refresh its caption, resets the cached style, and raises the handler
        /// registered under EVENT_FORMDISPLAYSTYLECHANGED.
        /// </summary>
        private void SetCurrentFormDisplayStyle( FormDisplayStyle newValue )
        {
            if ( newValue != this.currentFormDisplayStyle )
            {
                this.currentFormDisplayStyle = newValue;

                if ( null != this.ribbon )
                {
                    this.ribbon.OnRibbonContainerResized( );
                    this.ribbon.OnFormCaptionChanged( );
                }

                this.ResetCachedResolvedStyle( );

                // Fire a separate event just so that it's easily exposed in the designer
                EventHandler eh = (EventHandler)this.Events[EVENT_FORMDISPLAYSTYLECHANGED];
                if ( null != eh )
                    eh( this, EventArgs.Empty );
            }
        }
        #endregion // SetCurrentFormDisplayStyle
		
        #region ShouldActivateToolControlAndForm

        /// <summary>
        /// Task pane tools never activate. Tools that are not popup control containers always
        /// activate. A container whose control cannot be selected and has no children does not
        /// activate, and a container with no control does.
        /// </summary>
        internal static bool ShouldActivateToolControlAndForm( ToolBase tool )
        {
            if ( tool is TaskPaneTool )
                return false;

            PopupControlContainerTool popupControlTool = tool as PopupControlContainerTool;
            if ( null == popupControlTool )
                return true;

            if ( null != popupControlTool && null != popupControlTool.Control && ! popupControlTool.Control.CanSelect && ! popupControlTool.Control.HasChildren )
                return false;

            return true;
        }

        #endregion // ShouldActivateToolControlAndForm

		#region SynchronizeFormBorderStyle

		/// <summary>
		/// Acts only for a Form container that allows the rounded form, and only when the resolved
		/// style differs from the current one. The target form is the container when switching to a
		/// rounded style. When returning to Standard, it is the form held by the weak reference
		/// from the last rounded switch, and a missing or handle-less form ends the call.
		/// </summary>
		internal void SynchronizeFormBorderStyle(bool initializing)
		{
			if ( this.dockWithinContainer is Form )
			{
				if ( !this.CanInitializeRoundedForm )
					return;

                FormDisplayStyle formDisplayStyle = this.FormDisplayStyleResolved;
                if ( formDisplayStyle == this.currentFormDisplayStyle )
                    return;

                Form form;

                if ( FormDisplayStyle.Standard != formDisplayStyle )
                    form = (Form)this.dockWithinContainer;
                else
                    form = (null != this.formDisplayStyleForm ? this.formDisplayStyleForm.Target as Form : null);

                if ( null == form || !form.IsHandleCreated )
                   return; 

                // The form is only resized back when neither the old nor the new
                // style is the standard one.
                // 
                bool resizeForm = !this.IsDesignMode
                    && FormDisplayStyle.Standard != this.currentFormDisplayStyle
                    && FormDisplayStyle.Standard != formDisplayStyle;

                Size clientSize = form.ClientSize;
				// Layout stays suspended across the style change and is resumed with
				// ResumeLayout(true) below.
				form.SuspendLayout();

                switch (formDisplayStyle)
				{
					case FormDisplayStyle.RoundedSizable:
                    case FormDisplayStyle.RoundedFixed:

						// Need the unmanaged code permission to do this.
						// 
                        PermissionSet permissionWindows = new PermissionSet(null);
						permissionWindows.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
						permissionWindows.AddPermission( new UIPermission( UIPermissionWindow.SafeTopLevelWindows ) );
						// If the permission check or any later step throws, the exception is
						// swallowed and currentFormDisplayStyle keeps its old value. The style is
						// also left unchanged when no form subclasser results from
						// CheckIfFormSubclasserNeeded.
						try
						{
							ToolbarsManagerUtilities.VerifyPermission( permissionWindows );

                            this.CheckIfFormSubclasserNeeded(FormDisplayStyle.RoundedSizable == formDisplayStyle);

                            if (formSubClasser != null)
							{
                                // Keeps a weak reference to the form, so a later switch back to
                                // Standard can find it without keeping it alive.
                                this.formDisplayStyleForm = new System.WeakReference(form);
                                this.SetCurrentFormDisplayStyle(formDisplayStyle);
								this.UpdateFormRegion( );

                                // Synchronize the dock areas
                                //
                                this.DirtyAllElements();

								this.RefreshStatusBar();

                                this.RefreshPreferredViewStyleOnSiblingComponents();

                                this.CheckIfFormSubclasserNeeded();
							}
						}
						catch {}

						break;


					case FormDisplayStyle.Standard:

						// The switch back to Standard is skipped while initializing, leaving
						// currentFormDisplayStyle unchanged.
						if ( !initializing )
						{
							// Need the unmanaged code permission to do this.
							// 
							PermissionSet permissionWindows2 = new PermissionSet(null);
							permissionWindows2.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
							permissionWindows2.AddPermission( new UIPermission( UIPermissionWindow.SafeTopLevelWindows ) );
							try
							{
								// Assert stops the permission stack walk at this frame, so the
								// following Demand for the same set depends only on this
								// assembly's grants.
								permissionWindows2.Assert();

								permissionWindows2.Demand();

                                // Remove the subclasser if one has been installed.
                                // 
                                this.CheckIfFormSubclasserNeeded();

                                this.formDisplayStyleForm = null;

                                this.SetCurrentFormDisplayStyle(formDisplayStyle);

								// Undo any changes made to the form's region
								//
								this.UpdateFormRegion( );

                                this.DirtyAllElements();

								this.RefreshStatusBar();
							}
							catch {}
							
						}
						break;
				}

                // This block applies only when the style actually changed above, and sizes are
                // restored only when resizeForm is false. After returning to Standard, the client
                // size is restored. After switching to a rounded style, the outer Size is set to
                // the old client size; for example, an 800x600 client area makes the whole form
                // 800x600.
                if (this.currentFormDisplayStyle == formDisplayStyle)
                {
                    if (!resizeForm)
                    {
                        // Reset the form's sizes to what it was before.
                        //
                        if (formDisplayStyle == FormDisplayStyle.Standard)
                            form.ClientSize = clientSize;
                        else
                            form.Size = clientSize;
                    }
                }

                form.ResumeLayout(true);

                this.SynchronizeToolbarFormBorderStyle();

                this.InvalidateOverlayControl( );
			}
		}
		#endregion // SynchronizeFormBorderStyle
 
		#endregion // Private/Internal Methods
			
		#endregion //Methods				
	}
}
