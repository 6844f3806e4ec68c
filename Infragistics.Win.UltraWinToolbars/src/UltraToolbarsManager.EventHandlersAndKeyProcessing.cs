using System;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinEditors;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A component used for docking and manipulating toolbars and ribbons.
    /// </summary>
    /// <remarks>
    /// <para class="body">The UltraToolbarsManager is a non-visual component which serves as the central point of management for toolbars and their tools. It allows you to place toolbars within a <see cref="System.Windows.Forms.Form"/>, <see cref="UltraToolbarsDockArea"/>, <see cref="UltraFormDockArea"/> or a <see cref="System.Windows.Forms.UserControl"/> via the <see cref="DockWithinContainer"/> and/or <see cref="DockWithinContainerBaseType"/> properties. It also allows you to control toolbar customization (such as allowing the end-user the ability to move and resize toolbars during runtime) via the <see cref="UltraToolbarsManager.CustomizeDialog"/> dialog.</para>
    /// </remarks>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
    {
        #region Event Handlers
		
        private void OnMouseHookMessageReceived(object sender, MouseHookEventArgs e)
        {
            // We won't ever need to cancel the message for an in-place customizer
            // if the event was for a parent window, so we'll just bail out.
            if (CustomizeDialog is InPlaceCustomizer && e.HookCode != 0)
                return;

            if (customizeDialog != null && false == customizeDialog.IsEnabled)
                return;

            Form form;

            if (customizeDialog != null && false == base.DesignMode)
            {
                form = this.FindForm();

                // While the customize dialog is open, mouse messages aimed at the form's own
                // window are swallowed and the cursor is kept as an arrow.
                if (form != null && !base.DesignMode && form.Handle == e.Hwnd)
                {
                    e.EatMessage = true;
                    Cursor.Current = Cursors.Arrow;
                }
            }
            // No hover or click handling happens while a tool or toolbar drag or resize is in
            // progress.
            if (this.toolBeingDragged != null || this.toolBeingResized != null || this.toolbarBeingDragged != null)
                return;


            if ( this.customizeDialog == null )
                return;
            // Don't allow this handling while the ribbon is dragging.
            // Otherwise, we'll mess with the cursor, for example.
            if (this.ribbon != null && this.Ribbon.TabManager.IsDragging)
                return;
			
            MouseAction messageAsMouseAction = GetMouseActionFromMouseMessage(e);
            // First try to find a DockAreaUIElement since the packed rows
            // aren't necessarily horz or vert docked elements
            ControlUIElementBase dockElement = this.DockAreaElementFromScreenPoint(e.Point);
            IntPtr hwnd = WindowFromPoint( e.Point );

            MouseButtons	mouseButton = GetMouseButtonFromMouseMessage(e.MessageId);

            if (messageAsMouseAction == MouseAction.MouseDown)
            {
                // A press over an open popup menu is left to that menu. Any other press closes
                // tool context menus first.
                if (this.CustomizeDialog.IsPointOverPopupMenu(e.Point))
                    return;

                this.CustomizeDialog.CloseToolContextMenus();
            }

            // Check to see if this is the dialogs window first
            //
            if ( this.customizeDialog != null )
            {
                // Input over the customize dialog, the customizer or its open sub-form belongs to
                // those windows, not to the toolbars.
                if ( this.customizeDialog.IsCustomizeDialogHandle(hwnd) ||
                     this.customizeDialog.IsPointOverCustomizer(e.Point) )
                    return;

                if ( this.customizeDialog.IsPointInCurrentOpenSubForm(e.Point) )
                    return;
            }

            if ( messageAsMouseAction == MouseAction.MouseMove &&
                this.ToolBeingDragged == null && this.ToolBeingResized == null &&
                dockElement != null )
            {
                Control control = dockElement.Control;

                if (control == null || control.IsDisposed || control.Disposing)
                    return;

                UIElement mouseElement = dockElement.ElementFromPoint(control.PointToClient(e.Point));
                Point point = control.PointToClient(e.Point);

                // A left-button move over a grab handle takes capture so the drag can continue
                // outside the element.
                if (mouseElement is GrabHandleUIElement && MouseButtons.Left == mouseButton)
                {
                    this.SetCustomizeDialogCapture(true);
                    Cursor.Current = mouseElement.Cursor;
                    return;
                }

                ToolBase tool = null;
                // The walk stops at the dock element, so only tools inside it count. Afterwards
                // mouseElement is the element carrying the tool, or the dock element itself.
                for ( ; mouseElement != dockElement; mouseElement = mouseElement.Parent )
                {
                    tool = mouseElement.GetContext(typeof(ToolBase), false) as ToolBase;
                    if (tool != null)
                        break;
                }

                // Only a tool being customized that allows width changes shows the resize cursor,
                // and only over its adjustable area.
                if (tool != null && this.CustomizingTool(tool) &&
                    tool.CanSetToolWidth && mouseElement.PointInAdjustableArea(point))
                {
                    this.SetCustomizeDialogCapture(true);
                    Cursor.Current = GetAppropriateResizeCursor(mouseElement, point);
                    return;
                }

                // 0x100000 is the MouseButtons.Left flag, so the customizer's capture is released
                // only once the left button is up.
                if (this.CustomizeDialogHasCapture && ((int)Control.MouseButtons & 0x100000) != 0x100000)
                    this.SetCustomizeDialogCapture(false);
            }

            // The walk goes up from the hit element, and the first recognized element type ends
            // it. Unrecognized elements, or ribbon elements when the customizer cannot affect the
            // ribbon, pass on to their parent.
            if( dockElement != null && this.Customizing && this.CustomizeDialog != null )
            {
                Control control = dockElement.Control;
                if( control != null && ! control.IsDisposed && ! control.Disposing )
                {
                    // Determine the element that was clicked by walking up the hierarchy.
                    for ( UIElement targetUIElement = dockElement.ElementFromPoint(control.PointToClient(e.Point));
                        targetUIElement != null;
                        targetUIElement = targetUIElement.Parent )
                    {
                        if( targetUIElement is ToolbarUIElement )
                        {
                            switch ( messageAsMouseAction )
                            {
                                case MouseAction.MouseDown :
                                    // A task pane's child toolbar is selected as its owning task
                                    // pane toolbar.
                                    UltraToolbarBase tbarInternal = ((ToolbarUIElement)targetUIElement).ToolbarInternal;
                                    
                                    // If this is a child toolbar, use its parent. 
                                    if ( null != tbarInternal &&
                                        null != tbarInternal.OwningTaskPaneToolbar )
                                        tbarInternal = tbarInternal.OwningTaskPaneToolbar;

                                    // The bumped-tools toolbar is never offered to the customizer
                                    // as a selection.
                                    if ( null != tbarInternal && ! tbarInternal.IsBumpedToolsToolbar ) 
                                        this.CustomizeDialog.OnToolbarClicked( tbarInternal );

                                    break;
                                case MouseAction.MouseDoubleClick :
                                    ((ToolbarUIElement)targetUIElement).ProcessDoubleClick();

                                    break;
                            }

                            break;
                        }
                        else if (targetUIElement is FloatingToolbarCaptionAreaUIElement)
                        {
                            switch (messageAsMouseAction)
                            {
                                case MouseAction.MouseDown:
                                    // Since the window has a single toolbar,
                                    // use that instance.
                                    //
                                    this.CustomizeDialog.OnToolbarClicked(
                                        ((FloatingToolbarWindow)control).Toolbar);

                                    break;

                                case MouseAction.MouseDoubleClick:
                                    // Only a left-button double-click on the caption is acted on.
                                    if ( mouseButton != MouseButtons.Left )
                                        break;

                                    ((FloatingToolbarCaptionAreaUIElement)targetUIElement).ProcessDoubleClick();

                                    break;
                            }

                            break;
                        }
                        else if (targetUIElement is TaskPaneToolbarUIElement)
                        {
                            switch (messageAsMouseAction)
                            {
                                case MouseAction.MouseDown:
                                    this.CustomizeDialog.OnToolbarClicked( 
                                                ((TaskPaneToolbarUIElement)targetUIElement).Toolbar );
                                    break;

                                case MouseAction.MouseDoubleClick:
                                    ((TaskPaneToolbarUIElement)targetUIElement).ToolbarElement.ProcessDoubleClick();
                                    break;
                            }

                            break;
                        }
						// Handle Ribbon notifications.
						else if (targetUIElement is RibbonTabItemUIElement && this.CanCustomizerAffectRibbon)
						{
							switch (messageAsMouseAction)
							{
								case MouseAction.MouseDown:					
									this.CustomizeDialog.OnTabClicked(((RibbonTabItemUIElement)targetUIElement).TabItem as RibbonTab);
									break;
							}
							break;
						}
						else if (targetUIElement is RibbonGroupUIElement && this.CanCustomizerAffectRibbon)
						{
							switch (messageAsMouseAction)
							{
								case MouseAction.MouseDown:
									this.CustomizeDialog.OnRibbonGroupClicked(((RibbonGroupUIElement)targetUIElement).Group);
									break;
							}
							break;
						}
						else if (targetUIElement is RibbonGroupButtonUIElement && this.CanCustomizerAffectRibbon)
						{
							switch (messageAsMouseAction)
							{
								case MouseAction.MouseDown:
									this.CustomizeDialog.OnRibbonGroupClicked(((RibbonGroupButtonUIElement)targetUIElement).Group);
									break;
							}
							break;
						}
						else if (targetUIElement is ContextualTabGroupCaptionUIElement && this.CanCustomizerAffectRibbon)
						{
							switch (messageAsMouseAction)
							{
								case MouseAction.MouseDown:
									this.CustomizeDialog.OnContextualTabGroupClicked(
										((ContextualTabGroupCaptionUIElement)targetUIElement).TabGroup);
									break;
							}
							break;
						}
						else if (targetUIElement is ApplicationMenuButtonUIElement && this.CanCustomizerAffectRibbon)
						{
							switch (messageAsMouseAction)
							{
								case MouseAction.MouseDown:
									this.CustomizeDialog.OnApplicationMenuButtonClicked();
									break;
							}
							break;
						}
					}
                }
            }

            // With the in-place customizer, presses are passed on only when they are over a tool's
            // adjustable area, so ordinary clicks still reach controls.
            if( this.CustomizeDialog is InPlaceCustomizer )
            {
                bool beingManipulated = false;
                if( dockElement != null && dockElement.Control != null && dockElement.Control.IsHandleCreated )
                {
                    Point point = dockElement.Control.PointToClient(e.Point);
                    UIElement elem = dockElement.ElementFromPoint(point);
                    while( elem!= null )
                    {
                        // if you have a tool, then we're interested in this control.
                        if( elem.GetContext( typeof( ToolBase ), false ) != null )
                            break;

                        elem = elem.Parent;
                    }

                    // if there's a tool, then check to see if the
                    // mouse is over an adjustable area of the tool.
                    beingManipulated = elem != null && elem.PointInAdjustableArea( point );
                }

                // We must let clicks happen on controls for usability.
                if ( !beingManipulated )
                    return;
            }

			// Handle mouse down message while customizing
			if (MouseAction.MouseDown == messageAsMouseAction && dockElement != null)
			{	
				// Since the dockElement could be a form or another container element
				// we need to call PointToClient on the dockElement's control
				//
				Point pt = dockElement.Control.PointToClient( e.Point );

                // The press is replayed as a single click with no wheel delta, in the dock
                // control's client coordinates.
                ProcessToolbarMouseDownWhileCustomizing(dockElement, new MouseEventArgs(mouseButton, 1, pt.X, pt.Y, 0));
			}
        }

        private void OnMdiChildFormClosed(object sender, EventArgs e )
        {
            // If the non-managed active mdi child form has closed, then set it to null.
            //
            if ( sender == this.nonManagedActiveMdiChildForm )
                this.SetNonManagedActiveMdiChildForm( null );
        }
        private void OnMdiParentFormActivationChanged(object sender, EventArgs e)
        {
            // Non-client areas are repainted on every activation change for non-standard display
            // styles, before any early return.
            if (this.currentFormDisplayStyle != FormDisplayStyle.Standard)
                this.InvalidateNonClientAreas();

            // When an MDI parent manager exists, this manager stops here and leaves the remaining
            // activation handling to it.
            if (null != this.MdiParentManagerInternal)
                return;

            if ( this.IsToolExitingEditMode && ! this.IsInBeforeExitEditMode )
                return;

            Form form = this.FindForm();

            if ( form == null || form.MdiParent == null )
                return;

            if ( this.HasRibbon )
                this.Ribbon.DirtyRibbonCaptionElement();
            
			// An active form shows its floating windows according to Visible. Otherwise
			// CheckActiveForm decides.
			if ( this.IsFormActiveInternal )
				this.ShowFloatingWindows(this.Visible);
			else
			{
				this.CheckActiveForm();
			}
			
        }

		private void OnNewMdiChildInitializing( UltraToolbarsManager childManager, IntPtr mdiClientHandle )
		{
			this.newMdiChildInitializing = childManager;

			// Turn off redraw here; it is turned back on once the pending
			// messages have been processed.
			this.SetRedraw( false );

            if (null == mdiClientSubClasser )
                CheckIfMdiClientSubclasserNeeded( FindForm() );

			if ( null != dockWithinContainer && ( false == dockWithinContainer.IsDisposed  && false == dockWithinContainer.Disposing ) )
			{ 
				// Only access the Handle property if the handle was not created.
				if ( ! dockWithinContainer.IsHandleCreated )
				{
					// Reading Handle forces the handle to be created, because BeginInvoke throws
					// if the control has no handle yet.
					IntPtr handle = dockWithinContainer.Handle;
				}

				// VerifyRedrawOn is queued behind the pending messages so redraw, switched off
				// above, comes back on after them.
				dockWithinContainer.BeginInvoke( new MethodInvoker(VerifyRedrawOn ) );
			}
		}

        private void OnOffice2007ColorSchemeChanged(object sender, EventArgs e)
        {
            Control dockControl = this.DockWithinContainer;
            if (null != dockControl && dockControl.InvokeRequired)
            {
                try
                {
                    // Cross-thread notifications are re-run on the dock container's thread. Any
                    // exception from Invoke is ignored and the notification is dropped.
                    dockControl.Invoke(new EventHandler(OnOffice2007ColorSchemeChanged));
                }
                catch { }
                return;
            }

            // A colour scheme change only affects the Office2007 style, so other styles skip the
            // cleanup.
            if (ToolbarStyle.Office2007 == this.StyleResolved)
            {
                if (null != this.menuExpandButton2003)
                {
                    menuExpandButton2003.Dispose();
                    menuExpandButton2003 = null;
                }

                this.DirtyAllElements();
            }
        }

        private void OnOwnedFormDeactivate(object sender, EventArgs e)
        {
			// The handler unsubscribes itself, so each subscription fires once. It is hooked again
			// only while the form is still active.
			Form frm = sender as Form;
			if ( null != frm )
				frm.Deactivate -= new EventHandler( this.OnOwnedFormDeactivate );

			this.activeOwnedForm = null;
			this.InvalidateActiveTaskPaneToolbar();

            if (this.IsFormActiveInternal)
                this.HookOwnedFormDeactivateEvent();
            else
                this.CheckActiveForm();
        }
        private void OnThemeChanged(object sender, EventArgs e)
        {
            Control dockControl = this.DockWithinContainer;
            if (null != dockControl && dockControl.InvokeRequired)
            {
                try
                {
                    // Cross-thread notifications are re-run on the dock container's thread, and
                    // failures are ignored.
                    dockControl.Invoke(new EventHandler(OnThemeChanged));
                }
                catch { }
                return;
            }

            if (null != this.menuExpandButton2003)
            {
                menuExpandButton2003.Dispose();
                menuExpandButton2003 = null;
            }
        }

        private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            // Only the Window category of preference changes is handled.
            if (e.Category != UserPreferenceCategory.Window)
                return;

            // We don't need to request for new info when the dock control is not null because
            // we already subscribe and listen to the menu font changed notification.
            // 
            // ----------------------------------------------------------------------------------
            Control dockControl = this.DockWithinContainer;
            if (null != dockControl)
            {
                if (dockControl.InvokeRequired)
                {
                    try
                    {
                        // The original sender and arguments are forwarded to the re-run on the
                        // container's thread.
                        dockControl.Invoke(new UserPreferenceChangedEventHandler(OnUserPreferenceChanged), new object[] { sender, e });
                    }
                    catch { }
                    return;
                }
                else
                {
                    this.menuFont = null;

                    if (null != this.ribbon)
                        this.ribbon.Metrics.Dirty(Ribbon.RibbonMetricsFlags.UserPreferenceChanged);

                    this.DirtyAllElements();

                    return;
                }
            }
            // ----------------------------------------------------------------------------------

			this.menuFont = SystemInformation.MenuFont;
        }
        
        #endregion //Event Handlers
		
        #region Process Virtual Key Methods
		
        /// <summary>
        /// Callers of this overload always require the form to be active.
        /// </summary>
        internal bool ProcessEscapeKey( bool passToPopupContainer )
        {
            return ProcessEscapeKey( passToPopupContainer, true );
        }

        // The keyboard support functions should return false if the form does not
        // have focus because the focused control, such as a dropdown of a combo box
        // or a menu might belong to another app.
        //
        internal bool ProcessEscapeKey( bool passToPopupContainer, bool ensureFormIsActive )
        {
            if ( ensureFormIsActive && !this.IsFormActiveInternal )
                return false;

			if (null != this.toolbarBeingDragged)
                return false;

            if ( null != this.toolBeingEdited )
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;

                if ( null != editor )
                {
                    // An editor that takes Escape as input keeps it, so the manager does not act
                    // on it.
                    if ( editor.IsInputKey( Keys.Escape ) )
                        return false;

                    if ( passToPopupContainer )
                        return false;
                    
                    if ( editor.IsInEditMode )
                    {
                        // The first Escape closes an open dropdown, and the next one leaves edit
                        // mode.
                        if ( editor.IsDroppedDown )
                        {
                            editor.CloseUp();
                            return true;
                        }

                        this.toolBeingEdited.ExitEditMode( false, false );
                        return true;
                    }
                }
            }
            
            PopupControlBase popup = this.CurrentPopupControl;
			
			if ( popup != null )
			{
				PopupControlContainerAgent containerAgent = popup.MenuAgent as PopupControlContainerAgent;

				if ( ( passToPopupContainer == false ) || 
					( ToolbarsManagerUtilities.ContainsFocus( containerAgent ) == false ) )
				{
					MenuAgentBase menuDisplayer = popup.MenuAgent;

					// Get the PopupTool of the menu displayer here because in the process of 
					// closing dropdown the reference is lost.
					// 
					PopupToolBase tool = null;
					// The popup tool must be read before CloseDropDown, because closing the
					// dropdown drops the reference.
					if ( menuDisplayer is PopupToolAgentBase )
						tool = ((PopupToolAgentBase)menuDisplayer).PopupTool;

                    // Set the allowToolbarCaptureRelease to prevent the ReleaseCapture call
                    // in ClosePopupControl method for toolbar dropdown.
                    //
                    allowToolbarCaptureRelease = false;

                    try
                    {
                        menuDisplayer.CloseDropDown( false );
                    }
                    finally
                    {
                        allowToolbarCaptureRelease = true;
                    }

					// If we are closing autodropdown on a toolbar, we need to 
					// get out the AutoDropDown mode of the toolbar.
					// 
					if ( null != tool && tool.OwnerIsToolbarInternal )
					{
						tool.OwningToolbarInternal.AutoDropDownMode = false;

                        // The active tool becomes the attached parent tool when there is one,
                        // otherwise the popup tool itself.
                        if ( null != tool.AttachedParentTool )
                            InternalSetActiveTool( tool.AttachedParentTool, true, false );
                        else
                            InternalSetActiveTool( tool, true, false );
					}
					else if ( null != tool && tool.OwnerIsMenu &&
						  tool.OwningMenu.IsOpen )
					{
						// Activate the parent menu.
						// 
						MenuAgentBase menuAgent = tool.OwningMenu.MenuAgent;
						MenuItemBase menuItem = null != menuAgent ? menuAgent.GetMenuItemFromTool( tool ) : null;
						if ( null != menuItem )
							menuItem.Activate( );
					}
					else if ( null != tool && tool.OwnerIsApplicationMenuArea &&
						  tool.OwningApplicationMenuArea.ApplicationMenu.IsOpen )
					{
						// Activate the item in the application menu.
						// 
						MenuAgentBase menuAgent = tool.OwningApplicationMenuArea.ApplicationMenu.MenuAgent;
						MenuItemBase menuItem = null != menuAgent ? menuAgent.GetMenuItemFromTool( tool ) : null;
						if ( null != menuItem )
							menuItem.Activate( );
					}
					
					return true;
				}
			}
			else if ( null != this.ToolOwnerWithCapture )
			{
                // Reset ToolOwnerWithCapture when Escape is pressed.
                // 
                this.toolOwnerWithCapture = null;

				if ( null != this.activeTool )
					InternalSetActiveTool( null, false, false );
				
				return true;
			}

            // Escape with focus on the ribbon only clears the ribbon item focus.
            if ( this.ObjectWithFocus is Ribbon )
            {
                ClearRibbonItemWithFocus( );
                return true;
            }

            return false;
        }

        internal bool ProcessMnemonic( char charCode )
        {
            if ( false == this.IsFormActiveInternal )
                return false;

            // While key tips are shown, characters are not treated as mnemonics here.
            if ( this.AreKeyTipsShown )
                return false;

            if ( null != this.toolBeingEdited )
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;

                // If the control is in edit mode, we should still process the mnemonic in
                // case the Alt key was pressed.
                // 
                if ( null != editor && editor.IsInEditMode && ModifierKeys != Keys.Alt )
                    return false;
            }

            PopupControlBase popup = this.CurrentPopupControl;

            // An open popup handles every mnemonic, and its result is final.
            if ( null != popup )
                return popup.MenuAgent.ProcessMnemonic( charCode );

            ArrayList toolsForThisMnemonic = null;
            ArrayList ribbonGroupsForThisMnemonic = null;
            ArrayList tabsForThisMnemonic = null;
			int totalMatchingItems = 0;

			// Without Alt or Alt+Shift, a bare character only matches within whatever currently
			// holds capture. With nothing captured, the key is not treated as a mnemonic.
			if ( Keys.Alt != ModifierKeys && ( Keys.Alt | Keys.Shift ) != ModifierKeys )
            {
				if ( null == this.ToolOwnerWithCapture && null == this.CurrentPopupControl )
				{
	                return false;
				}

                toolsForThisMnemonic = new ArrayList( );
				if ( this.ToolbarWithCapture != null )
				{
					this.ToolbarWithCapture.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
				}
				else if ( this.RibbonGroupWithCapture != null )
				{
					this.RibbonGroupWithCapture.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
				}
				else if ( this.ToolOwnerWithCapture is RibbonTab )
				{
					((RibbonTab)this.ToolOwnerWithCapture).GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
				}
            }
            else
            {
                toolsForThisMnemonic = new ArrayList( );

				ToolbarsCollection.ToolbarEnumerator enumerator = this.Toolbars.GetEnumerator( );
                while ( enumerator.MoveNext( ) )
                {
					UltraToolbar toolbar = enumerator.Current;
					toolbar.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
                }

				if ( null != this.ribbon )
				{
					this.ribbon.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );

					ribbonGroupsForThisMnemonic = new ArrayList( );
					tabsForThisMnemonic = new ArrayList( );
					this.ribbon.GetGroupsThatMatchMnemonic( charCode, ribbonGroupsForThisMnemonic );
					this.ribbon.GetTabsThatMatchMnemonic( charCode, tabsForThisMnemonic );

				}
			}
			// The total spans tools, ribbon groups and tabs. A tool is pressed directly only when
			// it is the sole match overall. With one tool and one tab matching (total 2), the tool
			// is only activated, so repeated presses can cycle.
			totalMatchingItems = toolsForThisMnemonic.Count +
								( (null != ribbonGroupsForThisMnemonic)? ribbonGroupsForThisMnemonic.Count: 0 ) +
								( (null != tabsForThisMnemonic)? tabsForThisMnemonic.Count: 0 );
			// Order matters: tools are tried first, then ribbon groups, then tabs.
			if ( this.ProcessMnemonicForTools( toolsForThisMnemonic, totalMatchingItems ) )
				return true;
			if ( this.ProcessMnemonicForGroups( ribbonGroupsForThisMnemonic ) )
				return true;
			if ( this.ProcessMnemonicForTabs( tabsForThisMnemonic ) )
				return true;

            return false;
        }

		internal bool ProcessMnemonicForGroups( ArrayList groupsForThisMnemonic )
		{
			if ( null != groupsForThisMnemonic && groupsForThisMnemonic.Count > 0 )				
			{
				// The first RibbonGroup that matches the mnemonic gets focus.
				//
				RibbonGroup popupGroup = (RibbonGroup)groupsForThisMnemonic[0];
                // Capture moves to the group before it is notified, so the group's handling sees
                // itself as the owner with capture.
                this.ToolOwnerWithCapture = popupGroup;
    				
                return popupGroup.OnMnemonicPressed( );
			}
			return false;
		}

		internal bool ProcessMnemonicForTabs( ArrayList tabsForThisMnemonic )
		{
			if ( null != this.ribbon && null != tabsForThisMnemonic && tabsForThisMnemonic.Count > 0 )
			{
				// If there is more than one RibbonTab with the same mnemonic,
				// scroll to the next one in the list
				//
				int selectedTabIndex = 0;

				if ( null != this.ribbon.SelectedTab )
				{
					// The loop stops one short of the last entry, so a selected tab in the last
					// slot leaves the index at 0 and selection wraps. With 3 matching tabs, a
					// selected tab at index 1 moves to index 2, while one at index 2 moves back to
					// index 0.
					for ( int i = 0; i < tabsForThisMnemonic.Count-1; i++ )
					{
						if ( tabsForThisMnemonic[i] == this.ribbon.SelectedTab )
						{
							selectedTabIndex = i+1;
							break;
						}
					}
				}

				RibbonTab selectedTab = (RibbonTab)tabsForThisMnemonic[selectedTabIndex];

				this.ribbon.SetSelectedTab( selectedTab, true );
				return true;
			}
			return false;
		}

		internal bool ProcessMnemonicForTools( ArrayList toolsForThisMnemonic, int totalMatchingItems )
		{
			if ( toolsForThisMnemonic.Count > 0 )
			{
				if ( 1 == totalMatchingItems )
				{
					return ((ToolBase)toolsForThisMnemonic[0]).OnMnemonicPressed( );
				}
				else
				{
					int selectedObjectIndex = 0;

					if ( null != this.activeTool )
					{
						for ( int i = 0; i < toolsForThisMnemonic.Count; i++ )
						{
							if ( toolsForThisMnemonic[i] == this.activeTool )
							{
								selectedObjectIndex = i+1;
								break;
							}
						}
					}
					// The index wraps only when it equals the total across tools, groups and tabs.
					// With 2 tools and 1 tab (total 3), an active second tool gives index 2, which
					// is not below the tool count, so this returns false and the groups and tabs
					// get their turn.
					if ( selectedObjectIndex == totalMatchingItems )
						selectedObjectIndex = 0;

					if ( selectedObjectIndex < toolsForThisMnemonic.Count )
					{
						ToolBase tool = toolsForThisMnemonic[selectedObjectIndex] as ToolBase;
						// The ToolOwner is the actual direct owner of the tool
						// (the ribbongroup, application menu area, or the toolbar).
						//
						if ( tool.OwnerIsRibbonGroup )
							this.ToolOwnerWithCapture = tool.OwningRibbonGroup;
						else if ( tool.OwnerIsApplicationMenuArea )
							this.ToolOwnerWithCapture = tool.OwningApplicationMenuArea;
						else
							this.ToolOwnerWithCapture = tool.OwningToolbarInternal;

						this.InternalSetActiveTool( tool, true, true );
						// Check to see if we actually set the active tool.
						return tool == this.ActiveTool;
					}
				}
			}
			return false;
		}
		
        /// <summary>
        /// Callers of this overload always require the form to be active.
        /// </summary>
        internal bool ProcessNavigationKey( Keys keyCode, bool passToPopupContainer )
        {
            return ProcessNavigationKey( keyCode, passToPopupContainer, true );
        }

        internal bool ProcessNavigationKey( Keys keyCode, bool passToPopupContainer, bool ensureFormIsActive )
        {
            if ( ensureFormIsActive && !this.IsFormActiveInternal )
                return false;

            // If the editor in the tool being edited can be navigated using
            // keyboard, then bail from this function.
            //
            if ( null != this.toolBeingEdited )
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;

                if ( null != editor )
                {
                    // Modifier keys are combined with the key code so the editor judges the full
                    // key chord.
                    Keys modifiedKeys = keyCode | ModifierKeys;

                    if ( editor.IsInputKey( modifiedKeys ) )
					{
						// If the editor can't take focus, then forward the key press
						// to the editor.
						//
						if ( ! editor.CanFocus )
						{
							KeyEventArgs e = new KeyEventArgs( modifiedKeys );
							this.ForwardKeyDownToEditor( e );
							return e.Handled;
						}

						return false;
					}

					// Enter and space keys are forwarded over to the editor in edit mode.
					// 
					if ( keyCode == Keys.Space || keyCode == Keys.Enter )
						return false;
					else if ( keyCode == Keys.Tab )
					{
						// If the tool is in a group, then allow the tab key to process
						// as a navigation key as we will use it to navigate to the ribbon.
						//
						if ( toolBeingEdited.OwnerIsRibbonGroup && this.ObjectWithFocus == null)
							return false;
					}
                }
            }

            PopupControlBase popup = this.CurrentPopupControl;
			ToolBase toolWithFocus = this.ToolWithFocus;

            // If a popup is up then move the navigation keys onto it.
            //
            if ( null != popup )
            {
				// If focus is inside an open popup control container, the key is left to the
				// contained control.
				if ( passToPopupContainer )
				{
					PopupControlContainerToolBase controlToolBase = null;
					
					if ( null != toolWithFocus )
						controlToolBase = toolWithFocus.UnderlyingTool as PopupControlContainerToolBase;
					else if ( null != popup.MenuAgent )
					{
						PopupToolBase popupTool = popup.MenuAgent.PopupTool;
						if ( null != popupTool && popupTool.IsControlContainer )
							controlToolBase = popupTool.UnderlyingTool as PopupControlContainerToolBase;
					}

					if ( null != controlToolBase && controlToolBase.IsOpen )
					{
						if ( ToolbarsManagerUtilities.ContainsFocus( popup.MenuAgent as PopupControlContainerAgent ) )
							return false;
					}
				}

                QuickCustomizeAgentBase quickCustomizeAgent = popup.MenuAgent as QuickCustomizeAgentBase;

                bool navigationResult = true;

                // A quick-customize popup with a bumped-tools toolbar and no active menu item
                // sends every key to that toolbar.
                if (null == quickCustomizeAgent ||
                    null == quickCustomizeAgent.BumpedToolsToolbar ||
                    null != quickCustomizeAgent.ActiveMenuItem)
                {
                    // Menus that are opened off of toolbars treat up and down arrow keys as next
                    // item and previous item respectively. So for such menus, forward the navigation
                    // keys to the toolbar rather than the popup.
                    // 
                    bool passKeyToToolbar = false;
					
					// Only toolbar-style popups from a popup tool that has a popup toolbar may
					// route keys to that toolbar. Quick-customize popups never take this route.
					if ( null == quickCustomizeAgent && PopupStyle.Toolbar == popup.MenuAgent.PopupStyle && null != popup.MenuAgent.PopupTool && null != popup.MenuAgent.PopupTool.PopupToolbar )
                    {
                        PopupToolBase popupTool = popup.MenuAgent.PopupTool;

                        // The popup toolbar counts as on menus unless its tool belongs to an open
                        // menu of a non-toolbar style or to an open application menu. In those
                        // cases only Right, and Tab when focus is on the popup tool itself, go to
                        // the toolbar.
                        bool popupToolbarIsOnMenus = true;
                        if ( popupTool.OwnerIsMenuInternal && popupTool.OwningMenuInternal.IsMenuAgentCreated && popupTool.OwningMenuInternal.IsOpen
                            && popupTool.OwningMenuInternal.MenuAgent.PopupStyle != PopupStyle.Toolbar )
                        {
                            popupToolbarIsOnMenus = false;
                        }
                        else if ( popupTool.OwnerIsApplicationMenuArea && popupTool.OwningApplicationMenuArea.ApplicationMenu.IsOpen )
                        {
                            popupToolbarIsOnMenus = false;
                        }

                        if ( popupToolbarIsOnMenus )
                        {
                            if ( null != toolWithFocus && popupTool == toolWithFocus.UnderlyingTool )
                                passKeyToToolbar = Keys.Down == keyCode || Keys.Up == keyCode || Keys.Tab == keyCode;
                            else
                                passKeyToToolbar = true;
                        }
                        else
                        {
                            if ( null != toolWithFocus && popupTool == toolWithFocus.UnderlyingTool )
                                passKeyToToolbar = Keys.Right == keyCode || Keys.Tab == keyCode;
                            else
                                passKeyToToolbar = Keys.Right == keyCode;
                        }
                    }

                    if ( passKeyToToolbar )
                        navigationResult = popup.MenuAgent.PopupTool.PopupToolbar.ProcessNavigationKey( toolWithFocus, keyCode );
                    else
                        navigationResult = popup.MenuAgent.ProcessNavigationKey( keyCode );
                }
                else
                {
                    navigationResult = quickCustomizeAgent.BumpedToolsToolbar.ProcessNavigationKey(toolWithFocus, keyCode);
                }

                // While a popup is up this method always reports the key as handled. The one
                // exception is an open control container that holds focus, so its own controls
                // receive arrow keys.
                if ( ! navigationResult && ! passToPopupContainer )
                {
					// We need this otherwise up and down arrows will not work in an
					// open popup control container.
					// 
					if ( null != popup )
					{
						PopupControlContainerToolBase controlToolBase = null;
						
						if ( null != toolWithFocus )
							controlToolBase = toolWithFocus.UnderlyingTool as PopupControlContainerToolBase;
						else if ( null != popup.MenuAgent )
						{
							PopupToolBase popupTool = popup.MenuAgent.PopupTool;
							if ( null != popupTool && popupTool.IsControlContainer )
								controlToolBase = popupTool.UnderlyingTool as PopupControlContainerToolBase;
						}

						if ( null != controlToolBase && controlToolBase.IsOpen )
						{
							PopupControlContainerAgent popupAgent = popup.MenuAgent as PopupControlContainerAgent;
							if ( ToolbarsManagerUtilities.ContainsFocus( popupAgent ) )
							{
								return false;
							}
						}
					}
                }

                return true;
            }
            else
            {
                // Special Case.
                //
                if ( keyCode == Keys.Tab &&
					 	( Keys.Control == ModifierKeys || ( Keys.Control | Keys.Shift ) == ModifierKeys ) )
                {
                    if ( ProcessCtrlTabNavigation( ) )
                        return true;                
                }

                // With focus on the ribbon, the ribbon alone decides the key.
                if ( this.ObjectWithFocus is Ribbon )
                    return this.Ribbon.ProcessNavigationKey(keyCode);

                if ( null != toolWithFocus && toolWithFocus.OwnerIsToolbarInternal )
				{
                    // Group popups or QAT popups that appear as part of a main toolbar should get arrow keystrokes
                    PopupToolBase poToolbase = toolWithFocus.PopupTool;
                    // A focused tool with an open popup does not pass keys to its toolbar, so the
                    // method falls through to false.
                    if (null == poToolbase || !poToolbase.IsOpen)
					    return toolWithFocus.OwningToolbarInternal.ProcessNavigationKey( toolWithFocus, keyCode );
				}
            }

            return false;
        }
		
        private void ProcessPendingInvalidation()
        {
            const uint RDW_INVALIDATE = 0x0001;
            const uint RDW_ERASE = 0x0004;
            const uint RDW_FRAME = 0x0400;

            if ( (int)this.mdiParentInvalidateFlags != 0 && !PreventMdiParentPaintProcessing )
            {
                // The pending flags are copied and cleared before redrawing. A SecurityException
                // from the redraw therefore drops this request instead of retrying it. While
                // PreventMdiParentPaintProcessing is set, the flags stay pending.
                WmPaintEvents mdiParentInvalidateFlags = this.mdiParentInvalidateFlags;
                this.mdiParentInvalidateFlags = WmPaintEvents.None;

                if (mdiClientSubClasser != null && this.DockWithinContainer != null)
                {
                    try
                    {
                        IntPtr mdiParentHwnd = MdiParentHandle;
                        if (IntPtr.Zero != mdiParentHwnd)
                        {
                            // NC paint adds RDW_FRAME and erase-background adds RDW_ERASE. With
                            // both pending, the flags are 0x0001 | 0x0400 | 0x0004 = 0x0405.
                            uint flags = RDW_INVALIDATE;
                            if ((mdiParentInvalidateFlags & WmPaintEvents.WM_NCPAINT) == WmPaintEvents.WM_NCPAINT)
                                flags |= RDW_FRAME;	

                            if ((mdiParentInvalidateFlags & WmPaintEvents.WM_ERASEBKGND) == WmPaintEvents.WM_ERASEBKGND)
                                flags |= RDW_ERASE;	

                            NativeWindowMethods.RedrawWindowApi(mdiParentHwnd, 
                                IntPtr.Zero, IntPtr.Zero, flags);
                        }
                    }
                    catch (SecurityException)
                    {
                    }
                }
            }
        }

        private void ProcessPreMouseDown(ref Message msg)
        {
			// Nothing holds capture, or in design mode there is nothing to release.
			if ( null == this.ToolOwnerWithCapture || this.IsDesignMode )
				return;

            Form form = this.FindForm();
            if ( null == form )
                return;

            // Determine if the mouse down is on the current form or
            // its owned window.
            //
            Control control = ToolbarsManagerUtilities.ControlFromChildHandle( msg.HWnd );

            // A control may no longer exist. In that case do nothing.
            // 
            if ( null == control || control.InvokeRequired )
                return;

            // Traverse up in the control tree to see if the controls belong to
            // the form.
            //
            Form controlForm = null;
            UltraToolbarsDockArea controlParentDockArea = null;
            // The walk ends at the first Form or the first UltraToolbarsDockArea ancestor,
            // whichever comes first, or when the parent chain runs out.
            for ( ; null == controlForm && ( null == controlParentDockArea && null != control );
                control = ToolbarsManagerUtilities.GetParent( control ) )
            {
                if ( null == controlParentDockArea )
                    controlParentDockArea = control as UltraToolbarsDockArea;

                controlForm = control as Form;

                if ( null != controlForm )
                    break;
            }

            // No form found so bail.
            if ( null == controlForm )
                return;

            // If the form is not the same form and not an mdi child of the form,
            // then bail.
            //
            if ( controlForm != form && form != ToolbarsManagerUtilities.GetMdiParent( controlForm ) )
                return;

            // If the mouse down is on the dockarea of the toolbar with capture,
            // then leave the state as it is.
            //
            if ( null != controlParentDockArea &&
                controlParentDockArea == this.GetToolbarDockArea( this.ToolbarWithCapture ) )
                return;

            this.ToolOwnerWithCapture = null;

            if ( null != this.activeTool )
            {
                // Edit mode is forced to end before the active tool is cleared.
                if ( null != this.toolBeingEdited )
                    this.ForceExitEditMode( );

                InternalSetActiveTool( null, false, true );
            }
        }
        #endregion Process Virtual Key Methods
    }
}
