/*
 * Works out, while a tool is being dragged during customization, which window and UI element lie
 * under a screen point, whether a drop is allowed there and where the insertion mark belongs, and
 * stores that in ToolDragPointInfo. The one-argument UpdateToolDragPointInfo searches in a fixed
 * order: the customize dialog, the mini-toolbar designer, the four docked areas, floating windows,
 * then popup controls. It then maps the element found to a tool, applies visibility and
 * customization rules, and hands the result to the six-argument overload, which repaints only
 * where the mark moved. The remaining helpers check that one manager owns a container, pick the
 * active task pane, resume redraw, and resolve appearances by layering style roles, control
 * settings and default colors.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;

	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Security;
	using System.Security.Permissions;
	using System.Text;
	using Infragistics.Shared;


	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase,
		IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, 
		IPopupItemProvider, IToolbarsManager,
		Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable
	{
	#region Methods

	#region UpdateToolDragPointInfo

		/// <summary>
		/// Takes a point in screen coordinates, since it is compared against rectangles converted
		/// with RectangleToScreen. Every path ends in exactly one call to the six-argument
		/// overload; dead ends pass no tools and isOverNoDropZone true.
		/// </summary>
		private void UpdateToolDragPointInfo( Point point )
		{
			// The handle of the topmost window under the point, or IntPtr.Zero if the native call
			// threw. It is compared below against popup, floating window and dock area handles to
			// decide which surface the point is really over.
			IntPtr windowHandle = WindowFromPoint( point );
			bool isPointOverNoDropZone = false;

			// When the point is over the customize dialog windows then don't display
			// the insertion point.
			//
			if ( this.Customizing && null != this.customizeDialog &&
				this.customizeDialog.IsPointOverCustomizer( point ) && 
				this.customizeDialog.IsCustomizeDialogHandle( windowHandle ) )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			ControlUIElementBase dockAreaUIE = null;
			Point dockAreaPoint = Point.Empty;

			// With the mini-toolbar designer active, only a dock area that is itself the window
			// under the point and sits inside a MiniToolbarWindow can be a target; any other case
			// ends the search as a no-drop zone.
			if ( null != this.miniToolbarDesigner )
			{
				Control wndControl = Control.FromHandle( windowHandle );
				
				// The cast is taken before the parent walk, so dockArea is the control directly
				// under the point, not one of its ancestors.
				UltraToolbarsDockArea dockArea = wndControl as UltraToolbarsDockArea;
				MiniToolbarWindow mtWindow = null;
				if ( null != wndControl )
				{
					// Get the mini-toolbar window.
					//
					mtWindow = wndControl as MiniToolbarWindow;
					// Climbs the parent chain until a MiniToolbarWindow is found or the top-level
					// control is reached.
					while ( null == mtWindow && null != wndControl.Parent )
					{
						wndControl = wndControl.Parent;
						mtWindow = wndControl as MiniToolbarWindow;
					}
				}
				
				if ( null == mtWindow || null == dockArea )
				{
					this.UpdateToolDragPointInfo( point, null, null, false, false, true );
					return;
				}

				Rectangle dockAreaScreenRect = dockArea.RectangleToScreen( dockArea.ClientRectangle );

				if ( null != mtWindow && dockAreaScreenRect.Contains( point ) )
				{
					dockAreaUIE = dockArea.ControlElement;
					dockAreaPoint = dockArea.PointToClient( point );

					// The point is flagged as a no-drop zone but the dock area is still kept, so
					// the tool under the point is still resolved and recorded.
					if ( ! this.toolBeingDragged.IsVisibleOnToolbars )
						isPointOverNoDropZone = true;
				}
				else
				{
					this.UpdateToolDragPointInfo( point, null, null, false, false, true );
					return;
				}
			}

			if ( null == dockAreaUIE )
			{
				// Only the four docked areas are searched here; areas whose handle has not been
				// created are skipped.
				for ( int i = 0; i < 4; i++ )
				{
					if ( null != this.dockAreas[i] && this.dockAreas[i].IsHandleCreated )
					{
						Rectangle dockAreaRect = this.dockAreas[i].RectangleToScreen( this.dockAreas[i].ControlElement.Rect );

						if ( dockAreaRect.Contains( point ) )
						{
							bool windowMatched = false;

							// A popup window can overlap a docked area. If the window under the
							// point is one of the popups, the loop breaks with dockAreaUIE still
							// null so the popup search below handles the point.
							foreach ( object popupObject in this.PopupControls )
							{
								PopupControlBase popupControl = popupObject as PopupControlBase;
								if ( popupControl != null && popupControl.Handle == windowHandle )
								{
									windowMatched = true;
									break;
								}
							}

							if ( windowMatched )
								break;

							// If the tool is not visible in a menu and also
							// not visible on a toolbar, then show an invalid
							// cursor if it is over a dock area.
							//
							if (!this.toolBeingDragged.IsVisibleOnToolbars && !this.toolBeingDragged.IsVisibleOnRibbonGroup)
								isPointOverNoDropZone = true;

							// Refines the no-drop decision from the element under the point,
							// converted to the dock area's client coordinates.
							UIElement uie = this.dockAreas[i].ControlElement.ElementFromPoint(this.dockAreas[i].PointToClient(point));
							if (uie != null)
							{
								ApplicationMenuButtonUIElement applicationMenuButtonUIElement = 
									uie.GetAncestor( typeof( ApplicationMenuButtonUIElement ) ) as ApplicationMenuButtonUIElement;

								// Over the application menu button the earlier flag is replaced
								// outright, so this can clear a no-drop decision made just above.
								if (applicationMenuButtonUIElement != null)
								{
									// Use CanCustomizerAffectRibbon to determine if
									// we should show the disallowed symbol over the application menu
									// button. For example - if the only place a tool can be docked
									// is the quick access toolbar, we shouldn't show the x for the
									// app menu button in design mode.
									//
									if(!this.CanCustomizerAffectRibbon)
										isPointOverNoDropZone = false;
									else
										isPointOverNoDropZone = !this.toolBeingDragged.IsVisibleOnMenus && !this.toolBeingDragged.IsVisibleOnToolbars;
								}
								else
								{
									PopupToolUIElement popupToolUIElement = 
										uie.GetAncestor( typeof( PopupToolUIElement ) ) as PopupToolUIElement;

									// A popup tool on a toolbar opens a menu, so dropping on it
									// needs the dragged tool to be visible on menus.
									if ( null != popupToolUIElement )											
										isPointOverNoDropZone = !this.toolBeingDragged.IsVisibleOnMenus;
								}
							}

							// The dock area is chosen even when the point was flagged as a no-drop
							// zone, so the tool under the point is still found.
							dockAreaUIE = this.dockAreas[i].ControlElement;
							dockAreaPoint = this.dockAreas[i].PointToClient( point );
							break;
						}
					}
				}
			}

			#region Ribbon

			// While dragging over the ribbon, select the tab under the point and
			// drop down the application menu when over its button.
			//
			if ( ! isPointOverNoDropZone && null != dockAreaUIE )
			{
				// Skipped when no drop is allowed, so hovering over a forbidden spot never
				// switches tabs or opens the application menu.
				UIElement elementUnderPoint = dockAreaUIE.ElementFromPoint( dockAreaPoint );

				if ( null != elementUnderPoint && this.CanCustomizerAffectRibbon )
				{
					RibbonTabItemUIElement tabItemElement = 
						elementUnderPoint.GetAncestor( typeof( RibbonTabItemUIElement ) ) as RibbonTabItemUIElement;

					// The designer's add tab is excluded, so it is never selected by hovering over
					// it.
					if ( null != tabItemElement && (object)tabItemElement.TabItem != (object)this.Ribbon.DesignerAddTab )
						this.Ribbon.SelectTabViaDesigner( tabItemElement.TabItem );

					ApplicationMenuButtonUIElement appMenuButtonElement = 
						elementUnderPoint.GetAncestor( typeof( ApplicationMenuButtonUIElement ) ) as ApplicationMenuButtonUIElement;

					// The menu is only dropped down when it is not already open, and other toolbar
					// submenus are closed first so only one menu is showing.
					if ( null != appMenuButtonElement && ! this.Ribbon.ApplicationMenu.IsOpen && this.CanCustomizerAffectRibbon )
					{
						this.CloseAllOpenToolbarSubmenus();
						this.Ribbon.ApplicationMenu.MenuAgent.DropDown( appMenuButtonElement.Rect );
					}
				}
			}

			#endregion // Ribbon

			#region Floating Window

			// A floating window matches when either the window itself or its dock area is under
			// the point, and the point must also lie inside the dock area's rectangle.
			if ( null == dockAreaUIE && null != this.floatingWindows )
			{
				foreach ( FloatingToolbarWindowBase control in this.floatingWindows )
				{
					if ( control.Handle == windowHandle ||
						((FloatingToolbarWindowBase)control).DockArea.Handle == windowHandle )
					{
						Rectangle dockAreaRect = ((FloatingToolbarWindowBase)control).DockArea
							.RectangleToScreen( ((FloatingToolbarWindowBase)control).DockArea.ControlElement.Rect );

						if ( dockAreaRect.Contains( point ) )
						{
							dockAreaUIE = ((FloatingToolbarWindowBase)control).DockArea.ControlElement;
							dockAreaPoint = ((FloatingToolbarWindowBase)control).DockArea.PointToClient( point );
							break;
						}
					}
				}
			}

			#endregion // Floating Window

			#region Popup Controls


			if ( null == dockAreaUIE )
			{				
				// check the popups - for example, if we have customize on an application menu 
				foreach( object o in PopupControls )
				{
					// Entries that are not PopupControlBase leave handle at IntPtr.Zero.
					PopupControlBase popup = o as PopupControlBase;
					IntPtr handle = IntPtr.Zero;
					
					if ( null != popup )
					{
						// Application menu is a hybrid that is a combination of a popup control and a toolbar
						if (popup is ApplicationMenuControl)
						{
							handle = popup.Handle;	
							
							// Check if the popup control is the one under the mouse.
							if ( handle != windowHandle )
							{
								// Popup was not found. Check one level down.
								handle = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).Handle;	

								if ( handle != windowHandle )
									continue;
								
								if ( !this.toolBeingDragged.IsVisibleOnToolbars )
								{
									isPointOverNoDropZone = true;
									break;
								}	

								dockAreaUIE = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).ControlElement;
								dockAreaPoint = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).PointToClient( point );
								
								break;
							}
						}
						else
						{
							// The type is compared exactly, not as a subclass; a popup whose first
							// child is a dock area is matched by that child's handle, otherwise by
							// its own handle.
							if ( popup.Controls.Count > 0 && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea) )
								handle = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).Handle;	
							else 
								handle = popup.Handle;	
						}
					}

					// Check if the popup control is the one under the mouse.
					if ( handle == windowHandle )
					{
						// Menu visibility is checked first; a popup hosting a dock area must also
						// allow toolbar visibility and is resolved against that dock area instead
						// of the popup's element.
						if ( !this.toolBeingDragged.IsVisibleOnMenus )
						{
							isPointOverNoDropZone = true;
							break;
						}							
						// Let's make sure application menu is not customized
						else if (!(popup is ApplicationMenuControl)&&
							popup.Controls.Count > 0 && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea) )
						{
							if ( !this.toolBeingDragged.IsVisibleOnToolbars )
							{
								isPointOverNoDropZone = true;
								break;
							}

							dockAreaUIE = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).ControlElement;
							dockAreaPoint = ( (UltraToolbarsDockArea)popup.Controls[ 0 ] ).PointToClient( point );
							break;
						}

						dockAreaUIE = popup.ControlElement;
						dockAreaPoint = popup.PointToClient( point );
						break;
					}
				}
			}

			#endregion // Popup Controls

			// No surface under the point belongs to this manager.
			if ( null == dockAreaUIE )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			// Check to see if this is a popup tool
			UIElement uiEle = dockAreaUIE.ElementFromPoint( dockAreaPoint );

			// The quick customize element and anything inside it are never drop targets.
			if ( null == uiEle || uiEle is QuickCustomizeToolUIElement || 
				null != uiEle.GetAncestor( typeof( QuickCustomizeToolUIElement ) ) )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			ToolBase tool = null;

			// IsSubclassOf is strict, so the context must be a type derived from ToolBase or
			// MenuItemBase; a menu item context yields its Tool.
			if( uiEle.GetContext().GetType().IsSubclassOf( typeof(ToolBase) ) ) 
				tool = uiEle.GetContext() as ToolBase;

			if( uiEle.GetContext().GetType().IsSubclassOf( typeof(MenuItemBase) ) )
				tool = (uiEle.GetContext() as MenuItemBase).Tool;

			if( tool == null )
			{
				// Falls back to searching the element's ancestors for a tool context, then for a
				// menu item context.
				object o = uiEle.GetContext( typeof(ToolBase), true );
				if ( o != null )
					tool = o as ToolBase;
				else
				{
					o = uiEle.GetContext( typeof(MenuItemBase), true );
					if ( o != null )
						tool = ((MenuItemBase)o).Tool;
				}
			}

			// Support navigation menu handling.
			//
			if (tool is TaskPaneToolbarLabelTool)
			{
				// When the task pane toolbar allows navigation via its menu and can be customized,
				// the label is replaced by the navigation menu tool and its UI element, so later
				// steps measure that element; if it has no element, the point is a no-drop zone.
				UltraTaskPaneToolbar tptb = ((TaskPaneToolbarLabelTool)tool).OwningTaskPaneToolbar;

				if (null != tptb && tptb.AllowNavigationViaMenuResolved && tptb.SettingsResolved.AllowCustomizeResolved)
				{
					tool = tptb.NavigationMenuTool;

					uiEle = tool.UIElement;

					if (null == uiEle)
					{
						this.UpdateToolDragPointInfo(point, null, null, false, false, true);
						return;
					}


				}
			}

			IProvideToolCustomizeInfo toolCustomizeInfo = null;

			// Elements that are not tools may still describe a drop position through
			// IProvideToolCustomizeInfo.
			if ( null == tool )
				toolCustomizeInfo = uiEle as IProvideToolCustomizeInfo;

			// Special tools other than the task pane menu tool are not drop targets, except the
			// new-tool placeholder, which is swapped for its virtual tool.
			if ( null != tool && tool.IsSpecialTool && ! ( tool is TaskPaneToolbarMenuTool ) )
			{
				if ( tool is Design.NewToolPlaceHolderTool )
				{
					// NewToolPlaceHolderTool supports IProvideToolCustomizeInfo so that we can return
					// a virtual tool if somebody asks about it. If it does ask, return the virtual tool.
					//
					toolCustomizeInfo = ((Design.NewToolPlaceHolderTool)tool).VirtualTool;
					tool = null;
				}
				else
				{
					this.UpdateToolDragPointInfo( point, null, null, false, false, true );
					return;
				}
			}

			if ( null == tool && null == toolCustomizeInfo )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			// Over the dragged tool itself no insertion point is drawn and isOverToolBeingDragged
			// is reported instead.
			if ( tool == this.toolBeingDragged )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, true, true );
				return;
			}

			VirtualTool vtoolUnderPoint = null;

			// VirtualTool wraps either a real tool or the customize info, so the checks below
			// treat both alike.
			if ( null != tool )
				vtoolUnderPoint = new VirtualTool( tool );
			else
				vtoolUnderPoint = new VirtualTool( toolCustomizeInfo );

			// The ribbon group, vertical toolbar and owning toolbar rejections still record
			// vtoolUnderPoint, while the menu and non-customizable toolbar rejections below pass
			// null for it.
			if ( vtoolUnderPoint.OwnerIsRibbonGroup )
			{
				// Do not let the tool be inserted on a ribbon group when it is not
				// visible there or the customizer cannot affect the ribbon.
				//
				if ( ! this.toolBeingDragged.IsVisibleOnRibbonGroup || ! this.CanCustomizerAffectRibbon )
				{
					this.UpdateToolDragPointInfo( point, vtoolUnderPoint, null, false, false, true );
					return;
				}
			}

			if ( vtoolUnderPoint.OwnerIsToolbar && vtoolUnderPoint.OwningToolbar.IsVertical &&
				!this.toolBeingDragged.IsVisibleOnVerticalToolbars )
			{
				this.UpdateToolDragPointInfo( point, vtoolUnderPoint, null, false, false, true );
				return;
			}

			// Deny docking tools that are not visible on the owning toolbar.
			//
			if (vtoolUnderPoint.Owner is UltraToolbarBase && !this.toolBeingDragged.IsVisibleOnToolbar(vtoolUnderPoint.Owner as UltraToolbarBase))
			{
				this.UpdateToolDragPointInfo( point, vtoolUnderPoint, null, false, false, true );
				return;
			}

			if ( vtoolUnderPoint.OwnerIsMenu && !this.toolBeingDragged.IsVisibleOnMenu(vtoolUnderPoint.OwningMenu) )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			// If the owning toolbar doesn't allow customization, then don't allow it.
			//
			if ( vtoolUnderPoint.OwnerIsToolbar && ! vtoolUnderPoint.OwningToolbar.AllowCustomizeResolved )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			// Climbs to the element whose parent is a toolbar, ribbon group or menu item area,
			// that is, the tool's outermost element, whose Rect is used for the halfway test.
			while ( uiEle != null && ! ( uiEle.Parent is ToolbarUIElement || 
				uiEle.Parent is RibbonGroupUIElement || uiEle.Parent is MenuItemAreaUIElement ) )
			{
				uiEle = uiEle.Parent;
			}

			if ( uiEle == null )
			{
				this.UpdateToolDragPointInfo( point, null, null, false, false, true );
				return;
			}

			VirtualTool drawInsertionPointBeforeTool = vtoolUnderPoint;

			bool drawInsertionPointAtFarEnd = false;

			Rectangle toolRect = uiEle.Rect;

			// Decides whether the mark goes before this tool or after it. With a vertical mark
			// (tools side by side) X is tested: Left 100, Width 40 gives a midpoint of 120, so X
			// 125 is past halfway; integer division makes Width 41 give 120 as well.
			if ( vtoolUnderPoint.IsTool )
			{
				bool isAfterHalfway;

				if ( vtoolUnderPoint.DrawInsertionPointVertically )
					isAfterHalfway = dockAreaPoint.X > toolRect.Left + toolRect.Width / 2;
				else
					isAfterHalfway = dockAreaPoint.Y > toolRect.Top + toolRect.Height / 2;

				if ( isAfterHalfway )
				{
					// Past halfway the mark moves before the next sibling's tool; with no such
					// tool (last element, a quick customize element, or a context that is no tool)
					// it is drawn at the far end.
					int indexInElementCollection = uiEle.Parent.ChildElements.IndexOf(uiEle);
					UIElementsCollection siblingElements = uiEle.Parent.ChildElements;

					UIElement nextSiblingElement = null;
					ToolBase nextSiblingTool = null;
					if (indexInElementCollection + 1 < siblingElements.Count)
					{
						nextSiblingElement = siblingElements[indexInElementCollection + 1];

						if(nextSiblingElement.GetType() != typeof(QuickCustomizeToolUIElement))
						{
							if( nextSiblingElement.GetContext().GetType().IsSubclassOf( typeof(ToolBase) ) ) 
								nextSiblingTool = nextSiblingElement.GetContext() as ToolBase;
							else if( nextSiblingElement.GetContext().GetType().IsSubclassOf( typeof(MenuItemBase) ) )
								nextSiblingTool = (nextSiblingElement.GetContext() as MenuItemBase).Tool;
						}
					}

					if ( null != nextSiblingTool )
						drawInsertionPointBeforeTool = new VirtualTool( nextSiblingTool );
					else
						drawInsertionPointAtFarEnd = true;
				}
			}

			// Always deny the drop when the tool under the point is in a
			// toolbar embedded in a task pane toolbar.
			//
			if ( vtoolUnderPoint != null && vtoolUnderPoint.OwnerIsToolbar && null != vtoolUnderPoint.OwningToolbar.OwningTaskPaneToolbar )
				isPointOverNoDropZone = true;

			// Earlier no-drop flags carry through here, so the insertion position is still stored
			// even when the drop is denied.
			this.UpdateToolDragPointInfo( point, vtoolUnderPoint, 
				drawInsertionPointBeforeTool, drawInsertionPointAtFarEnd, false, 
				isPointOverNoDropZone );
		}

		#endregion // UpdateToolDragPointInfo

		#region UpdateToolDragPointInfo

		/// <summary>
		/// Copies all drag state into ToolDragPointInfo and invalidates only what must repaint.
		/// When the tool holding the insertion point changes, the parent elements of both the old
		/// and the new tool are invalidated so the old mark is erased and the new one drawn; when
		/// only the far-end flag changes, the current parent alone is invalidated.
		/// </summary>
		private void UpdateToolDragPointInfo( Point dragPoint, VirtualTool vtoolUnderPoint, 
			VirtualTool vtoolContainingInsertionPoint, bool drawInsertionPointAtFarEnd, 
			bool isOverToolBeingDragged, bool isOverNoDropZone )
		{
			// Read before the properties are overwritten so the change test below can compare
			// against them.
			VirtualTool oldToolContainingInsertionPoint = this.ToolDragPointInfo.VToolContainingInsertionPoint;
			bool oldDrawInsertionPtAtFarEnd = this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;

			this.ToolDragPointInfo.DragPoint = dragPoint;
			this.ToolDragPointInfo.VToolUnderDragPoint = vtoolUnderPoint;
			this.ToolDragPointInfo.VToolContainingInsertionPoint = vtoolContainingInsertionPoint;
			this.ToolDragPointInfo.DrawInsertionPointAtFarEnd = drawInsertionPointAtFarEnd;
			this.ToolDragPointInfo.IsOverToolBeingDragged = isOverToolBeingDragged;
			this.ToolDragPointInfo.IsOverNoDropZone = isOverNoDropZone;

			if (this.ToolDragPointInfo.VToolContainingInsertionPoint != oldToolContainingInsertionPoint)
			{
				if (oldToolContainingInsertionPoint != null && oldToolContainingInsertionPoint.UIElement != null)
					oldToolContainingInsertionPoint.UIElement.Parent.Invalidate();

				if (this.ToolDragPointInfo.VToolContainingInsertionPoint != null && this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement != null)
					this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement.Parent.Invalidate();
			}
			else if (this.ToolDragPointInfo.DrawInsertionPointAtFarEnd != oldDrawInsertionPtAtFarEnd)
			{
				if (this.ToolDragPointInfo.VToolContainingInsertionPoint != null &&
					this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement != null)
				{
					this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement.Parent.Invalidate();
				}
			}
		}

		#endregion // UpdateToolDragPointInfo

		#region VerifyNotAlreadyManaged

		/// <summary>
		/// Throws NotSupportedException when another UltraToolbarsManager already docks within the
		/// same container control. Components of this.container are searched first; the designer
		/// host's container is searched only when that finds nothing. The manager compares itself
		/// out by reference.
		/// </summary>
		private void VerifyNotAlreadyManaged( Control containerControl )
		{
			bool alreadyManaged = false;

			if ( null != this.container )
			{
				foreach ( IComponent c in this.container.Components )
				{
					UltraToolbarsManager tbMgr = c as UltraToolbarsManager;

					if ( null != tbMgr && tbMgr != this && tbMgr.DockWithinContainer == containerControl )
					{
						alreadyManaged = true;
						break;
					}
				}
			}

			if ( ! alreadyManaged )
			{
				IDesignerHost host = this.DesignerHost;
				if ( null != host )
				{
					for ( int i = 0; i < host.Container.Components.Count; i++ )
					{
						UltraToolbarsManager tbMgr = host.Container.Components[ i ] as UltraToolbarsManager;

						if ( null != tbMgr && tbMgr != this && tbMgr.DockWithinContainer == containerControl )
						{
							alreadyManaged = true;
							break;
						}
					}
				}
			}

			// Cannot have more than one UltraToolbarsManager manage a single container.
			//
			if ( alreadyManaged )
				throw new System.NotSupportedException( Shared.SR.GetString( "LE_V2_Exception_110" ) );
		}

		#endregion // VerifyNotAlreadyManaged
        
		#region VerifyActiveTaskPaneToolbar

		/// <summary>
		/// Keeps LastActiveTaskPane unless it is no longer active; then the first task pane toolbar
		/// that received Enter for its content control and whose form is active replaces it. If
		/// none qualifies, the old value is kept.
		/// </summary>
		private void VerifyActiveTaskPaneToolbar()
		{
			if (this.IsTaskPaneToolbarActive(this.LastActiveTaskPane))
				return;

			// Use the toolbars enumerator so we do not worry about the real
			// list of toolbars.
			//
			ToolbarsCollection.ToolbarEnumerator toolbarEnumerator = this.Toolbars.GetEnumerator();

			UltraToolbar tb;

			while(toolbarEnumerator.MoveNext())
			{
				tb = toolbarEnumerator.Current;
				UltraTaskPaneToolbar tptb = tb as UltraTaskPaneToolbar;

				if (null != tptb && tptb.WasEnterInvokedForContentControl && this.IsToolbarFormActiveHelper(tptb))
				{
					this.LastActiveTaskPane = tptb;
					break;
				}
			}
		}

		#endregion //VerifyActiveTaskPaneToolbar

		#region VerifyDesignerDesignModeState

		/// <summary>
		/// Does nothing outside a designer host or when the designer is not an
		/// UltraToolbarsManagerDesigner.
		/// </summary>
		private void VerifyDesignerDesignModeState()
		{
			IDesignerHost host = this.DesignerHost;
			if ( null != host )
			{
				Design.UltraToolbarsManagerDesigner designer = host.GetDesigner( this ) 
					as Design.UltraToolbarsManagerDesigner;

				if ( null != designer )
					designer.VerifyDesignModeState( );
			}
		} 

		#endregion // VerifyDesignerDesignModeState

		#region VerifyRedrawOn

		/// <summary>
		/// Acts only when a redraw is pending. A maximized MDI child form of the active child
		/// manager also gets ResumeLayout(true) so its layout is redone after redraw is turned back
		/// on.
		/// </summary>
		private void VerifyRedrawOn()
		{
			if ( this.setRedrawPending )
			{
				this.SetRedraw( true );

				if ( null != this.ActiveMdiChildManager )
				{
					Form form = this.ActiveMdiChildManager.FindForm();

					if ( null != form && form.WindowState == System.Windows.Forms.FormWindowState.Maximized )
						form.ResumeLayout( true );
				}
			}
		}

		#endregion // VerifyRedrawOn	
    
		#region WindowFromPoint
        
		/// <summary>
		/// Any exception from the native lookup is swallowed and reported as IntPtr.Zero.
		/// </summary>
		private static IntPtr WindowFromPoint( Point point )
		{
			try
			{
				return NativeWindowMethods.WindowFromPointApi( point );
			}
			catch ( System.Exception )
			{
				return IntPtr.Zero;
			}
		}
		#endregion // WindowFromPoint	
    
	#endregion // Methods 

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance of the toolbars manager.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Passing a null role skips both style steps, so only the manager's Appearance and the
			// default colors apply.
			this.ResolveAppearance( (Infragistics.Win.AppStyling.UIRole)null, ref appearance, ref requestedProps );
		}

		internal void ResolveAppearance( Infragistics.Win.AppStyling.UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{			
			// Layers sources in the order the resolution info gives: style role before, the
			// manager's own Appearance when one exists, style role after. Back and fore colors
			// still requested and unset afterwards get the manager defaults and their flags are
			// cleared. Example: requesting BackColor|ForeColor with nothing set returns both
			// defaults and leaves neither flag in requestedProps.
			Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this );

			if (role != null && resOrder.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

			if ( resOrder.UseControlInfo && this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			if (role != null && resOrder.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

			// Handle backcolor
			//
			if ( 0 != ( ( int )AppearancePropFlags.BackColor & ( int )requestedProps ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.DefaultBackColor;

				// Remove the flag
				//
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Handle forecolor
			//
			if ( 0 != ( ( int )AppearancePropFlags.ForeColor & ( int )requestedProps ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = this.DefaultForeColor;

				// Remove the flag
				//
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion // ResolveAppearance

		#region ResolveMenuItemCheckMarkAppearance

		/// <summary>
		/// Resolves the appearance of a menu item check mark.
		/// </summary>
		public void ResolveMenuItemCheckMarkAppearance( PopupMenuTool popupMenuTool, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, 
			bool drawAsActive )
		{
			// A null popupMenuTool passes null settings on to the settings overload.
			MenuSettings settings = null;

			if ( null != popupMenuTool )
				settings = popupMenuTool.Settings;

			this.ResolveMenuItemCheckMarkAppearance( settings, ref appearance, 
				ref requestedProps, drawAsActive );
		}

		#endregion //ResolveMenuItemCheckMarkAppearance

        #region ResolveDockAreaAppearance

        /// <summary>
        /// Allows for resolving appearance property of the toolbar's dockarea.
        /// </summary>
		public void ResolveDockAreaAppearance(DockedPosition dockedPosition, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Floating dock areas use one floating role around the manager's toolbar settings,
            // then toolbar defaults with no toolbar. Docked positions map to a role per side, with
            // Top for Top and any value not listed, and resolve through
            // ResolveDockAreaAppearanceHelper.
            if (dockedPosition == DockedPosition.Floating)
            {
                Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);
                Infragistics.Win.AppStyling.UIRole styleRole = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarDockAreaFloating);

                if (resOrder.UseStyleBefore)
                    styleRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                if (resOrder.UseControlInfo)
                    this.ResolveToolbarAppearanceManagerSettings(ref appearance, ref requestedProps);

                if (resOrder.UseStyleAfter)
                    styleRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                this.ResolveToolbarAppearanceDefaults(null, ref appearance, ref requestedProps);
            }
            else
            {
                StyleUtils.Role role = StyleUtils.Role.ToolbarDockAreaTop;
                switch (dockedPosition)
                {
                    case DockedPosition.Left:
                        role = StyleUtils.Role.ToolbarDockAreaLeft;
                        break;
                    case DockedPosition.Right:
                        role = StyleUtils.Role.ToolbarDockAreaRight;
                        break;
                    case DockedPosition.Bottom:
                        role = StyleUtils.Role.ToolbarDockAreaBottom;
                        break;
                }

                this.ResolveDockAreaAppearanceHelper(StyleUtils.GetRole(this, role), dockedPosition, ref appearance, ref requestedProps);
            }
        }

        #endregion // ResolveDockAreaAppearance
	}
}
