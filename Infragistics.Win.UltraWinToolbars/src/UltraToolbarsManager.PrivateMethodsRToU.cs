using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
        IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
    {


        #region Statics

        /// <summary>
        /// Refreshes the tool collections drop down.
        /// </summary>
        /// <param name="tools"></param>
		private static void RefreshToolCollectionDropDownContents(ToolsCollectionBase tools)
		{
			// Added support for the PopupListBaseTool
			//
			if (tools.Owner.GetType().IsSubclassOf(typeof(PopupToolBase)))
				((PopupToolBase)tools.Owner).RefreshDropDownContents();

			// For the app menu 
			//
			if (tools.OwnerIsApplicationMenuArea)
				tools.OwningApplicationMenuArea.ApplicationMenu.RefreshDropDownContents();

			if (tools.Owner is UltraTaskPaneToolbar)
				((UltraTaskPaneToolbar)tools.Owner).NavigationMenuTool.RefreshDropDownContents();

            // The exact type match excludes subclasses of UltraToolbar. A popup toolbar refreshes
            // its tearaway tool owner, and the checks above are independent, so several refreshes
            // can run for one collection.
            if (tools.Owner.GetType() == typeof(UltraToolbar) && ((UltraToolbar)tools.Owner).ToolbarType == ToolbarType.Popup)
            {
                // Use the owner of the popup toolbar
                TearawayToolBase tearawayTool = ((UltraToolbar)tools.Owner).TearawayToolOwner.UnderlyingTool as TearawayToolBase;

                if (null != tearawayTool)
                    tearawayTool.RefreshDropDownContents();
            }
		}

        /// <summary>
        /// Registers a dock area with the ultra docking manager.
        /// </summary>
        private void RegisterDockWithinContainer()
        {
            // Does nothing when no container is assigned.
            if (null != dockWithinContainer)
            {
                UltraWinDock.DockingAreaManager.RegisterDockingAreaParent(dockWithinContainer);
            }
        }

        /// <summary>
        /// Returns true when the ID is newly added or already registered by the same provider.
        /// Returns false when an existing entry is not a ToolDefinition or instanceNameBase is null
        /// or empty. The duplicate check runs before the null-provider check, so a null provider
        /// for an existing ID reaches the provider comparison instead.
        /// </summary>
        private static bool RegisterToolType(IToolProvider toolProvider, System.Guid toolID, string customizerDisplayName, string instanceNameBase, bool isCustom)
        {
            if (ToolTypes.Contains(toolID))
            {
                // If the tool type has already been registered, check to make sure we're trying to 
                // register the type using the same tool provider.
                ToolDefinition definition = ToolTypes[toolID] as ToolDefinition;
                if (definition != null)
                {
                    if (definition.ToolProvider != toolProvider)
                        throw new InvalidOperationException("Tool ID already registered by another tool provider!");
                    return true;
                }

                return false;
            }

            if (toolProvider == null)
                throw new ArgumentException("ToolProvider is null!  You must supply a reference to an object that implemenets IToolProvider.");

            if (ToolbarsManagerUtilities.IsNullOrEmpty(instanceNameBase))
                return false;

            // Without a display name, the GUID's string form is used.
            if (ToolbarsManagerUtilities.IsNullOrEmpty(customizerDisplayName))
                customizerDisplayName = toolID.ToString();

            // Spaces are removed from the instance name base, so "My Tool" is stored as "MyTool".
            lock (ToolTypes)
                ToolTypes.Add(toolID, new ToolDefinition(toolProvider, toolID, customizerDisplayName, instanceNameBase.Replace(" ", ""), isCustom));
            return true;
        }


        #endregion

        /// <summary>
        /// The flag is cleared only when RemoveManager returns normally. Exceptions are swallowed
        /// and the flag stays set, so a later call tries again.
        /// </summary>
        internal void RemoveMessageFilter()
        {
			if (messageFilterActive)
			{	    
				try
				{
					MessageFilterManager.RemoveManager(this);
			    
					messageFilterActive = false;
				}
				catch
				{
				}
			}
        }

        /// <summary>
        /// Changes the parent control for all hosted Controls contained within dock areas.
        /// </summary>
        /// <param name="takeOwnership">True to verify the child elements of each dock area before reparenting.</param>
        private void ReparentContainedControls(bool takeOwnership)
        {
            // Iterate through the dock areas and reparent the controls they 
            // contain.
            for (int i=0; i<4; i++)
            {
                // The loop covers the four fixed dock area slots, and any slot may be null.
                if (null != this.dockAreas[i])
                {
                    if (takeOwnership)
                        this.dockAreas[i].ControlElement.VerifyChildElements(true);
                
                    dockAreas[i].ReparentContainedControls(takeOwnership);
                }
            }

            // Reparent controls in floating toolbar windows if there are any
            if (null != floatingWindows)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in floatingWindows)
                {
                    if (takeOwnership)
                        floatingWindow.DockArea.ControlElement.VerifyChildElements(true);

                    floatingWindow.DockArea.ReparentContainedControls(takeOwnership);
                }
            }
        }
        /// <summary>
        /// Always turns redraw on, which also forces the full container repaint in SetRedraw.
        /// </summary>
        private void ResetDockContainerRedrawState()
        {
            SetRedraw(true);
        }

        private void ResetFloatingWindowsEnabledState()
        {
            // The BeginUpdate/EndUpdate pair brackets all of the window toggles.
            this.BeginUpdate();

            foreach (FloatingToolbarWindowBase floatingWindow in this.FloatingWindows)
            {
                // Just toggle the enabled state so that the window redraws itself
                // properly.
                // 
                floatingWindow.Enabled = false;
                floatingWindow.Enabled = true;
            }
            this.EndUpdate();
        }
        /// <summary>
        /// Does the work to serialize the toolbars configuration.
        /// </summary>
        /// <param name="stream">Stream object</param>
        /// <param name="saveAsBinary">True to save as binary, otherwise we save as xml.</param>
        /// <param name="saveCustomizations">Passed to the serialization as additional context state.</param>
        private void SaveHelper(Stream stream, bool saveAsBinary, bool saveCustomizations)
        {
            // Before we serialize the toolbars visibility state, set the floating window
            // locations on each toolbar so we'll know exactly where they are after we
            // serialize and deserialize.
            //
            if (null != this.floatingWindows)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
                {
                    // Set the toolbar's floating location to that of the toolbar.
                    //
                    floatingWindow.Toolbar.InternalSetFloatingLocation(floatingWindow.Location);

                    // Don't forget to set the size as well so the window will appear as
                    // it did when the user did the floating.
                    //
                    floatingWindow.Toolbar.InternalSetFloatingSize(floatingWindow.DockArea.Size);
                }
            }

            // Create the streamer.
            //
            UltraToolbarsStreamer streamer = new UltraToolbarsStreamer(this);

            // Format the streamer based upon the format specified by the caller.
            //
            if (saveAsBinary)
            {
                // saveCustomizations travels as StreamingContext.Context, so serialization code
                // can read it. The Simple assembly format records assembly names without version
                // details.
                BinaryFormatter bFormatter = new BinaryFormatter(null, new StreamingContext( StreamingContextStates.Persistence, saveCustomizations ) );
				bFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

                // Persist this object to the stream.
                //
                try
                {
                    bFormatter.Serialize(stream, streamer);
                }
                catch (Exception ex)
                {
                    // Any formatter exception is wrapped with the original kept as the inner
                    // exception. Both formats use the same message.
                    throw new ApplicationException(SR.GetString("LE_V2_Exception_109"), ex);
                }
            }
            else
            {
                // Passed the saveCustomizations as additional state.
                //
                SoapFormatter bFormatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence, saveCustomizations));
			
				bFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

                // Persist the xml representing this object to the stream.
                //
                try
                {
                    bFormatter.Serialize(stream, streamer);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(SR.GetString("LE_V2_Exception_109"), ex);
                }
            }
        }

        private void SetCustomizeDialogCapture(bool setOn)
        {
            if (null != this.customizeDialog)
            {
                // The flag and capture change only when a customize dialog exists; otherwise setOn
                // is ignored.
                this.customizeDialogHasCapture = setOn;
                this.customizeDialog.SetCapture(this.customizeDialogHasCapture);
            }
        }

		/// <summary>
		/// HookActiveMdiChildEvents runs before the equality check, so it is called even when the
		/// child is unchanged. Layout and Closed handlers move from the old child to the new one,
		/// so at most one child holds them. Passing null just drops the old hooks.
		/// </summary>
		private void SetNonManagedActiveMdiChildForm(Form childForm)
		{
			this.HookActiveMdiChildEvents(childForm);

			if (childForm == this.nonManagedActiveMdiChildForm)
				return;

			if (null != this.nonManagedActiveMdiChildForm)
			{
				this.nonManagedActiveMdiChildForm.Layout -= new LayoutEventHandler(this.OnFormLayout);
				this.nonManagedActiveMdiChildForm.Closed -= new EventHandler(this.OnMdiChildFormClosed);
			}

			this.nonManagedActiveMdiChildForm = childForm;

			if (null != this.nonManagedActiveMdiChildForm)
			{
				this.nonManagedActiveMdiChildForm.Layout += new LayoutEventHandler(this.OnFormLayout);
				this.nonManagedActiveMdiChildForm.Closed += new EventHandler(this.OnMdiChildFormClosed);
			}
		}

        private void SetRedraw(bool setRedrawOn)
        {
            const int WM_SETREDRAW = 0x000B;
            const uint RDW_INVALIDATE = 0x0001;
            const uint RDW_INTERNALPAINT = 0x0002;
            const uint RDW_ERASE = 0x0004;
            const uint RDW_ALLCHILDREN = 0x0080;
            const uint RDW_UPDATENOW = 0x0100;
            const uint RDW_ERASENOW = 0x0200;
            const uint RDW_FRAME = 0x0400;

            // Need to apply the WM_SETREDRAW message to each direct child of the parent
            //
            if (DockWithinContainer == null)
                return;

            // Form may not have been realized by the win forms framework. Wrap this call in
            // a try catch so any exceptions thrown don't propagate all the way.
            //
            try
            {
                // Only direct children are messaged, not DockWithinContainer itself. Only
                // SecurityException is caught; other exceptions propagate.
                foreach (Control control in this.DockWithinContainer.Controls)
                {
                    // Don't send WM_SETREDRAW message to hidden controls.
                    //
                    if (control.Visible)
                        NativeWindowMethods.SendMessageApi(control.Handle, WM_SETREDRAW, setRedrawOn ? NativeWindowMethods.TRUE : NativeWindowMethods.FALSE, IntPtr.Zero);
                }
                // This flag and the invalidation step are reached only after every visible child
                // has received the message. A SecurityException part way through skips them.
                setRedrawPending = !setRedrawOn;
                ProcessPendingInvalidation();

                // After we turn on redraw, we should invalidate the form's whole client area 
                // in order to clean up immediately (without having to wait for repaints to occur naturally).
                if (true == setRedrawOn)
                    NativeWindowMethods.RedrawWindowApi(this.DockWithinContainer.Handle, IntPtr.Zero, IntPtr.Zero,
                        RDW_INVALIDATE |
                            RDW_INTERNALPAINT |
                            RDW_ERASE |
                            RDW_ALLCHILDREN |
                            RDW_UPDATENOW |
                            RDW_ERASENOW |
                            RDW_FRAME);
            }
            catch (System.Security.SecurityException)
            {
            }
        }

		private static void SetRestoredWindowBounds(Form form, Rectangle rect)
		{
			ReflectionPermission reflectionPermission =
				new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);

			try 
			{
				reflectionPermission.Assert();

				BindingFlags bindingFlags =	BindingFlags.NonPublic | 
					BindingFlags.FlattenHierarchy | 
					BindingFlags.Instance; 

				// Writes the non-public restoredWindowBounds field of Form through reflection
				// under an asserted MemberAccess permission. Only SecurityException is swallowed;
				// other reflection failures reach the caller.
				MemberInfo[] members = typeof(Form).GetMember("restoredWindowBounds", bindingFlags);
								
				(members[0] as FieldInfo).SetValue(form, rect);
			}
			catch (SecurityException)
			{
			}
		}

		private void SetToolDragCursor(Point point)
		{
			if (null == this.toolBeingDragged)
				return;

			// && binds tighter than ||. The no-drop cursor shows over a no-drop zone, or when no
			// tool is under the point and the point is not over the dragged tool itself.
			if ( this.ToolDragPointInfo.IsOverNoDropZone 
				|| this.ToolDragPointInfo.VToolUnderDragPoint == null
				&& ! this.ToolDragPointInfo.IsOverToolBeingDragged )
			{
				Cursor.Current = CustomizeToolNoDropCursor;
				return;
			}

			// With Ctrl held, a copy is shown for root tools, or when multiple instances are
			// allowed or the tool has no instances yet. Otherwise a move is shown.
			if ( ( Keys.Control & Control.ModifierKeys ) == Keys.Control )
			{
				if ( this.toolBeingDragged.IsRootTool )
					Cursor.Current = CustomizeToolCopyCursor;
				else if ( this.toolBeingDragged.AllowMultipleInstancesResolved || this.toolBeingDragged.SharedProps.ToolInstances.Count <= 0 )
					Cursor.Current = CustomizeToolCopyCursor;
				else 
					Cursor.Current = CustomizeToolMoveCursor;
			}
			else
				Cursor.Current = CustomizeToolMoveCursor;
		}

        /// <summary>
        /// Keys are eaten only while a popup control is open. They pass through when focus is
        /// inside an open popup control container, or when the active tool's editor is in edit
        /// mode.
        /// </summary>
        private bool ShouldKeyMessageBeEaten()
        {
            if (null != this.CurrentPopupControl)
            {
                PopupControlContainerToolBase activePopupControlTool = this.ActiveTool as PopupControlContainerToolBase;

                if (activePopupControlTool == null)
                {
                    // When the active tool is not a popup control container, the tool is taken
                    // from the current popup's menu agent.
                    PopupControlContainerAgent toolMenuAgent = this.CurrentPopupControl.MenuAgent as PopupControlContainerAgent;
                    if (toolMenuAgent != null)
                        activePopupControlTool = toolMenuAgent.PopupControlTool;
                }

                if (null != activePopupControlTool && activePopupControlTool.IsOpen)
                {
                    PopupControlContainerAgent agent = activePopupControlTool.MenuAgent as PopupControlContainerAgent;

                    if (ToolbarsManagerUtilities.ContainsFocus(agent))
                        return false;
                }
	
				if ( null != this.ActiveTool && null != this.ActiveTool.Editor && this.ActiveTool.Editor.IsInEditMode ) 
					return false;

				return true;
            }

            return false;
        }

		/// <summary>
		/// The re-entry guard is set only for a show pass, because show is assigned to it. Hide
		/// passes are not blocked, and the finally always clears the guard.
		/// </summary>
		private void ShowFloatingWindows(bool show)
		{
			if (this.showingFloatingWindows)
				return;

			bool isModal = false;
			if (show)
			{
				// Showing is suppressed when an MDI parent manager exists. At run time it is also
				// suppressed while the form is minimized, inactive or hidden. In design mode the
				// requested value passes through.
				if (this.mdiParentManager != null)
					show = false;
				else if (!this.DesignMode)
				{
					// Don't show the floating windows if the toolbars manager window
					// is not active.
					//
					show = this.FormWindowState != System.Windows.Forms.FormWindowState.Minimized && this.IsFormActiveInternal;

					Form form = this.FindForm();

					if (null != form)
					{
						if (show)
							show = form.Visible;

						isModal = form.Modal;
					}
				}
			}

			this.showingFloatingWindows = show;

			try
			{
				if (null != this.floatingWindows)
				{
					foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
					{
						if (show)
						{
							// The window currently being dragged is left alone on a show pass.
							if (this.floatingWindowBeingDragged != floatingWindow)
							{
								if (!floatingWindow.Visible)
								{
									if (isModal)
									{
										// Toggle the enabled state of the window so it will repaint
										//
										floatingWindow.Enabled = false;
										floatingWindow.Enabled = true;
									}
								}

							    floatingWindow.ShowNoActivate();
							}
						}
						else
						{
							// Cancel any pending drop downs and close any
							// open drop downs.
							// 
							floatingWindow.Toolbar.CancelPendingSubmenuDropDowns();
							floatingWindow.Toolbar.CloseOpenSubmenuTools(null);

							floatingWindow.Visible = false;
						}
					}
				}
			}
			finally
			{
				this.showingFloatingWindows = false;

				// Fade timer state is rechecked after every pass, even when an exception leaves
				// the loop.
				this.CheckFloatingToolbarFadeTimerState();
			}
		}

        private void SyncAppearances( AppearancesCollection appearances )
        {
            if ( null != this.tools )
                this.tools.SyncAppearances( appearances );

            if ( null != this.ribbon )
                this.ribbon.SyncAppearances( appearances );

            if (null != this.miniToolbar)
                this.miniToolbar.SyncAppearances(appearances);

            // Assign the collection to the appearance holder collection.
            if ( null != this.appearanceHolder )
                this.appearanceHolder.Collection = appearances;

            // Assign the collection to the dock area appearance holder collection.
            if ( null != this.dockAreaAppearanceHolder )
                this.dockAreaAppearanceHolder.Collection = appearances;

            // Assign the collection to the vertical dock area appearance holder collection.
            if ( null != this.dockAreaVerticalAppearanceHolder )
                this.dockAreaVerticalAppearanceHolder.Collection = appearances;

            // Assign the collection to the grab handle appearance holder collection.
            if ( null != this.horizontalToolbarGrabHandleAppearanceHolder )
                this.horizontalToolbarGrabHandleAppearanceHolder.Collection = appearances;

            // Assign the collection to the vertical grab handle appearance holder collection.
            if ( null != this.verticalToolbarGrabHandleAppearanceHolder )
                this.verticalToolbarGrabHandleAppearanceHolder.Collection = appearances;
        }

        /// <summary>
        /// Propogates the enabled state of the manager object to the dock areas.
        /// </summary>
        private void SyncAssociatedObjectsEnabledState()
        {
            // isEnabled is cached before the container check, so it updates even without a
            // container. Floating windows are synced only when a container exists, because of the
            // early return.
            this.isEnabled = this.Enabled;

            if (null == this.dockWithinContainer)
                return;

			this.dockWithinContainer.SuspendLayout();

			try
			{
				// Now iterate the dock areas and synch their enabled state.
				//
				for (int i = 0; i < 4; i++)
				{
					if (null != this.dockAreas[i])
						this.dockAreas[i].Enabled = this.Enabled;
				}

				this.DirtyAllElements();
			}
			finally
			{
				// ResumeLayout(true) runs the pending layout once, after all dock areas have
				// changed.
				this.dockWithinContainer.ResumeLayout(true);
			}
            // Now iterate the floating windows and synch their enabled state.
            //
            if (null != this.floatingWindows)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
                {
                    floatingWindow.Enabled = this.Enabled;
                }
            }
        }

        /// <summary>
        /// Propogates the visible state of the manager object to the dock areas and
        /// shows/hides the floating windows.
        /// </summary>
        private void SyncAssociatedObjectsVisibleState()
        {
            // dock container could have become null
            //
            if ( null == this.dockWithinContainer )
                return;

            // iterate the dock areas and synch their visible state.
            this.dockWithinContainer.SuspendLayout( );
            try
            {
                for ( int i = 0; i < 4; i++ )
                    if ( null != this.dockAreas[i] )
                        this.dockAreas[i].Visible = this.Visible;
            }
            finally
            {
                this.dockWithinContainer.ResumeLayout( true );
            }

            // Show/hide the floating windows based on the visibility state.
            //
            this.ShowFloatingWindows(this.Visible);
        }

		/// <summary>
		/// The net width is unchanged for a plain container, for example 500 becomes 499 and then
		/// 500 again. For an MDI container only the first MdiClient found grows by one, and that
		/// width is kept.
		/// </summary>
		private void ToggleContainerWidth()
		{
			if (null != this.DockWithinContainer)
			{
				// The Resize event doesn't get generated when you manually update
				// the containing form's size. We can work around this by making
				// the change on the MdiClient, where the Resize event does get generated. 
				//
				Form parentForm = this.DockWithinContainer as Form;
				if (null != parentForm && parentForm.IsMdiContainer)
				{
					foreach (Control control in parentForm.Controls)
					{
						MdiClient mdiClientControl = control as MdiClient;

						if ( null != mdiClientControl )
						{
							mdiClientControl.Width += 1;
							return;
						}
					}
				}

				// If we're not updating the mdi client (as happens above), then update the containing control
				//
				this.DockWithinContainer.Width -= 1;
				this.DockWithinContainer.Width += 1;
			}
		}


        /// <summary>
        /// Toggles the first menu item if possible
        /// </summary>
        /// <returns></returns>
		private bool ToggleFirstMenuItemFocus()
		{
			// Does nothing and returns false while a popup control is open.
			if (null != this.CurrentPopupControl)
				return false;

			// If the ribbon is visible, send this action to the ribbon
			//
			if (this.HasRibbon && this.Ribbon.VisibleResolved)
			{
				this.Ribbon.ToggleItemWithFocus();
				return true;
			}

			UltraToolbar menu = this.MainMenuBar;
			if (null != menu)
			{
				// select the first non-system menu
				ToolBase tool = menu.Tools.GetNextTool(null, true, true, false, false);

				// When the first tool is the system menu, the next tool is used if there is one;
				// otherwise the system menu stays selected.
				if ( tool is SystemMenuTool )
				{
			
			ToolBase nextTool = menu.Tools.GetNextTool(tool, true, true, false, false);
					if (null != nextTool)
						tool = nextTool;
				}
			
				if ( null != tool )
				{
					// Calling again while the same tool is active deactivates it and releases
					// capture, so the method acts as a toggle.
					if ( this.ActiveTool == tool )
					{
						this.ToolOwnerWithCapture = null;
						this.InternalSetActiveTool( null, false, false );
					}
					else
					{
						// Set the AutoDropDownMode toggle to false on the menu we have receieved (Alt) focus on.
						//
						menu.AutoDropDownMode = false;

                        // Set the tool capture to the menu we are activating.
                        //
                        this.ToolOwnerWithCapture = menu;

						// here we want to select but not drop it down.
						this.InternalSetActiveTool( tool, true, false );
					}
					return true;
				}
			}

			return false;
		}

		private void ToggleFloatingWindowEnabledSettings() 
		{
			if ( null != this.floatingWindows && this.floatingWindows.Count > 0 )
			{
				foreach ( FloatingToolbarWindowBase floatingWindow in this.floatingWindows )
				{
					floatingWindow.Enabled = false;
					floatingWindow.Enabled = true;
				}
			}
		}

		#region ToolTip Related Methods

		private void ToolTipDisplayModeDelayTimerExpired(object source, EventArgs e)
		{
			// The timer is switched off on its first tick, so each start yields at most one check.
			if ( !this.ToolTipDisplayModeDelayTimer.Enabled )
				return;

			this.ToolTipDisplayModeDelayTimer.Enabled = false;

			UltraToolbarsDockArea dock = DockAreaFromDragPoint(Cursor.Position);

			// Immediate tooltip mode continues while the cursor is over a tool that should display
			// a tooltip, either inside a dock area or anywhere ToolFromPoint finds one. Otherwise
			// the mode ends and the tooltip is hidden.
			if (dock != null && !dock.IsDisposed && !dock.Disposing)
			{
				UIElement element = dock.ControlElement.ElementFromPoint(dock.PointToClient(Cursor.Position) );

				if (element != null)
				{
					object context = element.GetContext(typeof(ToolBase));

					if ( context != null )
					{
						ToolBase tool = context as ToolBase;
						if ( tool.ShouldDisplayToolTip)
							return;
					}
				}
			}

			ToolBase t = this.ToolFromPoint(Control.MousePosition);
			if (t != null && t.ShouldDisplayToolTip)
				return;

			this.immediateToolTipDisplayMode = false;
			this.HideToolTip(true);
		}
		
		#endregion ToolTip Related Methods

        private void TransferToolbarDragMouseCapture(UltraToolbarsDockArea dockAreaUnderMouse)
        {
            // Acts only when the dock area under the mouse holds capture and a toolbar is being
            // dragged. The capturing element then calls TransferToolbarDragCapture once for each
            // other non-null dock area element.
            if (dockAreaUnderMouse == null || !dockAreaUnderMouse.Capture)
                return;

            if (null == this.ToolbarBeingDragged)
                return;

            UltraToolbarsDockAreaUIElement capturingDockAreaElement = dockAreaUnderMouse.ControlElement as UltraToolbarsDockAreaUIElement;

            foreach (UltraToolbarsDockArea dockArea in this.GetDockAreas())
            {
                if (dockArea != null && dockArea.ControlElement != null && dockArea.ControlElement != capturingDockAreaElement)
                {
                    capturingDockAreaElement.TransferToolbarDragCapture(dockArea.ControlElement as UltraToolbarsDockAreaUIElement);
                }
            }
        }

        /// <summary>
        /// Processes the tool associated with the specified key down message.
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="modifierKeys"></param>
        /// <returns></returns>
        private bool TryProcessShortcut(int keyCode, Keys modifierKeys)
        {
            // Shortcuts are looked up in the system menu, then Tools, then mergedTools, and the
            // first match wins. Nothing is handled while the form is inactive or any popup control
            // is open.
            if ( this.IsFormActiveInternal ) // Don't worry about shortcut keys unless this form is active internal
            {
                // Search the popup system menu first.
                //
                ToolBase tool = null;

                SystemMenuTool systemMenu = this.SystemMenu;
                if (systemMenu != null)
                    tool = systemMenu.Tools.GetToolWithShortcut(keyCode, modifierKeys);

                if (tool == null)
                    tool = this.Tools.GetToolWithShortcut(keyCode, modifierKeys);

                if (tool == null && null != mergedTools)
                    tool = mergedTools.GetToolWithShortcut(keyCode, modifierKeys);

				// We need to check for PopupControls.Count == 0 as well, because the
				// popup control will maintain Focus until it is closed.
				//
				if (tool != null && this.PopupControls.Count == 0)
                {
					BeforeShortcutKeyProcessedEventArgs shortcutArgs = new BeforeShortcutKeyProcessedEventArgs(tool);

					// broadcast
					this.FireEvent(ToolbarEventIds.BeforeShortcutKeyProcessed, shortcutArgs);
					
                    // Make sure that the event wasn't canceled in the client code.
                    if ( ! shortcutArgs.Cancel)
                    {
                        // We should hide any keytips when we handle a shortcut key
                        if (this.HasRibbon && this.Ribbon.VisibleResolved && this.Ribbon.HasKeyTipManager)
                            this.Ribbon.KeyTipManager.HideKeyTips();

                        // Call the protected method.
                        //
                        tool.OnShortcutKeyPressed();                            

                        // True only when a tool matched and BeforeShortcutKeyProcessed was not
                        // cancelled. A cancelled event returns false.
                        return true;
                    }                    
                }            
            }

            return false;
        }

        /// <summary>
        /// Unhooks from the mdi child's events.
        /// </summary>
        private void UnhookActiveMdiChildEvents()
        {
            if (null == hookedActiveMdiChild)
                return;

            hookedActiveMdiChild.Resize -= new System.EventHandler(this.OnActiveMdiChildResize);
			hookedActiveMdiChild.Disposed -= new System.EventHandler(this.OnActiveMdiChildDisposed);

			hookedActiveMdiChild.Closed -= new EventHandler(OnActiveMdiChildClosed);

			hookedActiveMdiChild = null;
        }

        private void UnhookComponentChangeService()
        {
            if ( ! this.hookedIntoComponentChangeService )
                return;

			// It is not safe to assume that the component change service is available
			// when we unhook. 
			IComponentChangeService cs = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

			// The hooked flag is cleared only when the service is found; otherwise it stays set so
			// a later call can try again.
			if (null != cs)
			{
				this.hookedIntoComponentChangeService = false;

				cs.ComponentRemoving -= new ComponentEventHandler(this.OnComponentRemoving);
				cs.ComponentRename -= new ComponentRenameEventHandler(this.OnComponentRename);
				cs.ComponentAdded -= new ComponentEventHandler(this.OnComponentAdded);
				cs.ComponentChanged -= new ComponentChangedEventHandler(this.OnComponentChanged);
				cs.ComponentChanging -= new ComponentChangingEventHandler(this.OnComponentChanging);
            }
		}

        internal void UnhookEditorEvents(Infragistics.Win.EmbeddableEditorBase editor)
        {
			// Detach our handlers from the editor.
			// 
			editor.AfterEnterEditMode -= new EventHandler( this.OnEditor_AfterEnterEditMode );
			editor.AfterExitEditMode -= new EventHandler( this.OnEditor_AfterExitEditMode );
			editor.BeforeEnterEditMode -= new CancelEventHandler( this.OnEditor_BeforeEnterEditMode );
			editor.KeyDown -= new KeyEventHandler( this.OnEditor_KeyDown );
			editor.KeyPress -= new KeyPressEventHandler( this.OnEditor_KeyPress );
			editor.KeyUp -= new KeyEventHandler( this.OnEditor_KeyUp );
			editor.ValueChanged -= new EventHandler( this.OnEditor_ValueChanged );
            
            editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler( this.OnEditor_BeforeExitEditMode );
            
            // Drop-down handlers are removed only for editors that support a drop down.
            if ( editor.SupportsDropDown )
            {                
				editor.BeforeDropDown -= new CancelEventHandler( this.OnEditor_BeforeDropDown );
				editor.AfterDropDown -= new EventHandler( this.OnEditor_AfterDropdown );
                editor.AfterCloseUp -= new EventHandler( this.OnEditor_AfterCloseup );
                editor.SelectionChanged -= new EventHandler( this.OnEditor_SelectionChanged );
            }
        }


        private void UnhookFormEvents()
        {
			if ( null != this.onParentChangedForm )
			{
				this.onParentChangedForm.ParentChanged -= new EventHandler( this.OnFormParentChanged );
				this.onParentChangedForm = null;
			}

            // The container is read into a local before UnhookMdiParentEvents runs, and the field
            // is cleared at the end.
            ContainerControl form = this.hookedContainerControl;

			this.UnhookMdiParentEvents();

            // Unhook from events on the dock within container.
            //
            if ( null != this.dockWithinContainer )
                this.dockWithinContainer.Resize -= new EventHandler( this.OnDockWithinContainerResized );

            // Unhook from events on the form we were assigned to.
            //
            if ( null != form )
            {
                form.Layout		-= new LayoutEventHandler(this.OnFormLayout);
                form.Move		-= new EventHandler(this.OnFormMove);
                form.Resize		-= new EventHandler(this.OnFormResize);
                form.Paint		-= new PaintEventHandler(this.OnFormPaint);
				form.ParentChanged -= new EventHandler(this.OnFormParentChanged);
            }

            // Unhook from events on the form if the form was derived from form.
            //
            Form frm = form as Form;
            if ( null != frm )
            {
				frm.Activated		-= new EventHandler(this.OnFormActivated);
                frm.Closed			-= new EventHandler(this.OnFormClosed);
				frm.Deactivate		-= new EventHandler(this.OnFormDeactivate);

				frm.MdiChildActivate -= new EventHandler(this.OnFormMdiChildActivated);
                frm.MenuStart -= new EventHandler(this.OnFormMenuStart);                

                frm.SizeChanged	-= new EventHandler(this.OnFormSizeChanged);
                frm.LocationChanged -= new EventHandler(this.OnFormLocationChanged);
                frm.Disposed		-= new EventHandler(this.OnFormDisposed);
				
				frm.Load -= new EventHandler(this.OnModalFormLoad);

				frm.TextChanged -= new EventHandler(this.OnFormTextChanged);

				// The cached window state goes back to Normal only when the hooked container is a
				// Form.
				this.cachedFormWindowState = System.Windows.Forms.FormWindowState.Normal;
            }

            this.hookedContainerControl = null;
        }

		private void UnhookEndInitForm()
		{
			if ( null != this.hookedEndInitForm )
			{
				this.hookedEndInitForm.Load -= new System.EventHandler(this.OnFormLoad);
				this.hookedEndInitForm.HandleCreated -= new System.EventHandler(this.OnFormHandleCreated);
				this.hookedEndInitForm.MdiChildActivate -= new System.EventHandler(this.OnFormMdiChildActivated);

				this.hookedEndInitForm = null;

				// MDI parent events are detached only when an end-init form was hooked.
				this.UnhookMdiParentEvents();
			}
		}

		private void UnhookEndInitUserControl()
		{
			if ( null != this.hookedUserControl )
			{
				this.hookedUserControl.Load -= new System.EventHandler(this.OnFormLoad);
			}

			// The field is cleared whether or not a control was hooked.
			this.hookedUserControl = null;
		}

		private void UnhookMdiParentEvents()
		{
			if (null != this.hookedMdiParent)
			{
				// Detach from the MDI Parent events
				//
				this.hookedMdiParent.MdiChildActivate	-= new System.EventHandler(this.OnMdiParentFormActivationChanged);
				
				this.hookedMdiParent.Activated			-= new EventHandler(this.OnMdiParentFormActivationChanged);
				this.hookedMdiParent.Deactivate			-= new EventHandler(this.OnMdiParentFormActivationChanged);

				this.hookedMdiParent = null;
			}
		}

		#region UnregisterDockWithinContainer

		private void UnregisterDockWithinContainer()
		{
        	if (null != this.dockWithinContainer)
			{
			    try
				{
					// Exceptions are swallowed, and dockWithinContainer itself is left assigned.
					UltraWinDock.DockingAreaManager.UnregisterDockingAreaParent(dockWithinContainer);
				}
				catch
				{
				}
			}
		}

		#endregion UnregisterDockWithinContainer

        /// <summary>
        /// The previous flag value is restored rather than set to false. A nested call raised while
        /// Region is being assigned therefore leaves the flag set until the outermost call
        /// finishes.
        /// </summary>
        internal void UpdateFormRegion()
        {
            // Added recursion check since changing form's region is going to
            // fire form's resize event and cause this method to be called again
            // if it's hooked in the resize event.
            //
            bool updatingFormRegionCached = this.updatingFormRegion;
            try
            {
                this.updatingFormRegion = true;

                UpdateFormRegionImpl();
            }
            finally
            {
                this.updatingFormRegion = updatingFormRegionCached;
            }
        }

        private void UpdateFormRegionImpl()
        {
            Form frm = this.dockWithinContainer as Form;

            if ( null == frm )
                return;

			bool shouldClearRegion;

			// The region is cleared for Office2003Style, for a minimized form, or for a maximized
			// form that is not top level. At run time with DWM composition and
			// Office2003ColorTable, clearing follows Ribbon.Visible. NoBorders overrides clearing
			// and falls through to a full-size region below.
			if ( this.currentFormDisplayStyle == FormDisplayStyle.Office2003Style || 
				frm.WindowState == FormWindowState.Minimized 
				|| ( frm.WindowState == FormWindowState.Maximized && ! frm.TopLevel ) )
				shouldClearRegion = true;
			else if ( NativeWindowMethods.IsDWMCompositionEnabled 
						&& ! this.IsDesignMode 
						&& this.currentFormDisplayStyle == FormDisplayStyle.Office2003ColorTable )
				shouldClearRegion = this.Ribbon.Visible;
			else
				shouldClearRegion = false;

			bool noBorders = this.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.NoBorders;

			if ( shouldClearRegion && ! noBorders )
            {
                // Region is reset only when this code set it earlier, so a region this manager
                // never assigned is left as is.
                if (regionSet)
				{
					regionSet = false;
					frm.Region = null;
				}

                return;
            }

            Size size = frm.Size;

            if (!this.IsTabbedMdiChild && !noBorders)
            {            
				Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

				Region region = null;
				// Maximized forms get a plain rectangle inset by RoundedFormBorderWidth on every
				// side instead of rounded corners. For example, an 800x600 form with a border
				// width of 4 gets the region (4, 4, 792, 592).
				if ( frm.WindowState == FormWindowState.Maximized )
				{
                    int borderWidth = this.RoundedFormBorderWidth;
					rect.Inflate( -borderWidth, -borderWidth );
					region = new Region( rect );
				}
				else
					region = CreateRoundedRegion( rect, Infragistics.Win.Corners.All, false );

				try 
				{
					// If assigning Region throws a SecurityException, regionSet keeps its previous
					// value.
					frm.Region = region;
					regionSet = true;
				}
				catch (System.Security.SecurityException)
				{
				}

			}
			else
            {                
                // Tabbed MDI children and borderless forms get a region covering the whole form,
                // so no area is cut away.
                Region region = new Region( new Rectangle( Point.Empty, size ) );

				try 
				{
					frm.Region = region;
					regionSet = true;
				}
				catch (System.Security.SecurityException)
				{
				}
            }
        }

		private void UpdateMdiParentInvalidationFlags(WmPaintEvents paintEvent)
		{
			// Flags accumulate through OR, and nothing here clears them.
			mdiParentInvalidateFlags |= paintEvent;
		}
    }
}
