namespace Infragistics.Win.UltraWinToolbars
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Runtime.Serialization.Formatters.Soap;

    #if DEBUG
    #endif

    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.UltraWinToolbars.Design;
    using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Win.UltraWinStatusBar;
    #endregion //Using Directives

    #region UltraToolbarsManager

	/// <summary>
	/// A class that defines an UltraToolbarsManager control.
	/// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, 
													   IUltraLicensedComponent, 
													   ISupportInitialize, 
													   IToolsCollectionOwner,
														IExtenderProvider,
                                                        IMessageFilter,
                                                        IImageListProvider, IPopupItemProvider,
                                                        IToolbarsManager,
                                                        ICodeDomSerializableEX,
                                                        ICodeDomSerializable
    {
        #region FireEvent

        internal void FireEvent(ToolbarEventIds id, EventArgs e)
        {
            PopupToolBase popupToEnsureReleaseCapture = null;

            if (id == ToolbarEventIds.ToolClick && this.ToolbarWithCapture != null && this.ToolbarWithCapture.QuickCustomizeTool != null && this.ToolbarWithCapture.QuickCustomizeTool.IsOpen)
                popupToEnsureReleaseCapture = this.ToolbarWithCapture.QuickCustomizeTool;

            try
            {
                ToolBase tool = null;
                bool validType = true;

                if (e is CancelableToolEventArgs)
                    tool = (e as CancelableToolEventArgs).Tool;
                else if (e is ToolEventArgs)
                    tool = (e as ToolEventArgs).Tool;
                else if (e is ToolKeyEventArgs)
                    tool = (e as ToolKeyEventArgs).Tool;
                else if (e is ToolKeyPressEventArgs)
                    tool = (e as ToolKeyPressEventArgs).Tool;
                else
                    validType = false;

                if (validType)
                {
                    // The tool's manager must exist, except for the AfterToolDragEnd event.
                    //
                    if (tool == null || tool.ToolbarsManager == null && id != ToolbarEventIds.AfterToolDragEnd ||
                        tool.IsSpecialTool)
                        return;

                    // This is the MDI Merge Tool that represents the MDI Child Toolbar menu item. 
                    // We don't want to fire events etc for this since the child is responsible for doing this when its 
                    // tool is activated
                    // 
                    if ( tool.IsMdiMergeTool)
                        return;

                    // When the tool belongs to another tool manager (e.g. MDI tools),
                    // the event is delegated to that tool manager.
                    //
                    if (tool.ToolbarsManager != this && id != ToolbarEventIds.AfterToolDragEnd)
                    {
                        // Since we're delegating to another manager, we still need to make sure
                        // the event should be handled by that manager
                        //
                        if (this.ActiveMdiChildManager != tool.ToolbarsManager)
                            return;

                        tool.ToolbarsManager.FireEvent(id, e);
                        return;
                    }
                }

                if (!EventManager.CanFireEvent(id))
                    return;

                if (!Enum.IsDefined(typeof(ToolbarEventIds), id))
                    return;

                EventManager.IncrementInProgress(id);
                try
                {
                    switch (id)
                    {
                        case ToolbarEventIds.AfterComponentReset:
                            this.OnAfterComponentReset(e); 
                            break;

                        case ToolbarEventIds.AfterCustomizeDialogClosed:
                            this.OnAfterCustomizeDialogClosed(e); 
                            break;

                        case ToolbarEventIds.AfterToolActivate:
                            this.OnAfterToolActivate(e as ToolEventArgs); 
                            break;

                        case ToolbarEventIds.AfterToolDeactivate:
                            this.OnAfterToolDeactivate(e as ToolEventArgs);
                            break;

                        case ToolbarEventIds.AfterToolbarReset:
                            this.OnAfterToolbarReset(e as ToolbarEventArgs); 
                            break;

                        case ToolbarEventIds.AfterToolCloseup:
                            this.OnAfterToolCloseup(e as ToolDropdownEventArgs);
                            break;

                        case ToolbarEventIds.AfterToolDropdown:
                            this.OnAfterToolDropdown(e as ToolDropdownEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeComponentReset:
                            this.OnBeforeComponentReset(e as CancelEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeDisplayCustomizeDialog:
                            this.OnBeforeDisplayCustomizeDialog(e as BeforeDisplayCustomizeDialogEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeDisplayMoreItemsDialog:
                            this.OnBeforeDisplayMoreItemsDialog(e as CancelableToolEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeToolActivate:
                            this.OnBeforeToolActivate(e as CancelableToolEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeToolbarListDropdown:
                            this.OnBeforeToolbarListDropdown(e as BeforeToolbarListDropdownEventArgs);
                            break;

                        case ToolbarEventIds.BeforeToolbarReset:
                            this.OnBeforeToolbarReset(e as CancelableToolbarEventArgs); 
                            break;

                        case ToolbarEventIds.BeforeToolDropdown:
                            this.OnBeforeToolDropdown(e as BeforeToolDropdownEventArgs); 
                            break;

                        case ToolbarEventIds.MouseEnterElement:
                            base.OnMouseEnterElement(e as UIElementEventArgs); 
                            break;

                        case ToolbarEventIds.MouseLeaveElement:
                            base.OnMouseLeaveElement(e as UIElementEventArgs); 
                            break;

                        case ToolbarEventIds.TearawayToolbarCreated:
                            this.OnTearawayToolbarCreated(e as TearawayToolbarCreatedEventArgs); 
                            break;

                        case ToolbarEventIds.ToolbarModified:
                            this.OnToolbarModified(e as ToolbarModifiedEventArgs); 
                            break;

                        case ToolbarEventIds.ToolClick:
                            this.OnToolClick(e as ToolClickEventArgs); 
                            break;

                        case ToolbarEventIds.ToolDoubleClick:
                            this.OnToolDoubleClick(e as ToolEventArgs); 
                            break;

                        case ToolbarEventIds.ToolKeyDown:
                            this.OnToolKeyDown(e as ToolKeyEventArgs); 
                            break;

                        case ToolbarEventIds.ToolKeyPress:
                            this.OnToolKeyPress(e as ToolKeyPressEventArgs); 
                            break;

                        case ToolbarEventIds.ToolKeyUp:
                            this.OnToolKeyUp(e as ToolKeyEventArgs); 
                            break;
                                                                                                
                        case ToolbarEventIds.ToolValueChanged:
                            this.OnToolValueChanged(e as ToolEventArgs); 
                            break;

						case ToolbarEventIds.BeforeTaskPaneToolSelected:
							this.OnBeforeTaskPaneToolSelected(e as BeforeTaskPaneToolSelectedEventArgs);
							break;

						case ToolbarEventIds.AfterTaskPaneToolSelected:
							this.OnAfterTaskPaneToolSelected(e as TaskPaneToolbarEventArgs);
							break;

						case ToolbarEventIds.TaskPaneToolResize:
							this.OnTaskPaneToolResize(e as TaskPaneToolResizeEventArgs);
							break;

						case ToolbarEventIds.AfterToolDragEnd:
							this.OnAfterToolDragEnd(e as AfterToolDragEventArgs);
							break;

						case ToolbarEventIds.BeforeToolDragBegin:
							this.OnBeforeToolDragBegin(e as CancelableToolEventArgs);
							break;

                        case ToolbarEventIds.BeforeShortcutKeyProcessed:
                            this.OnBeforeShortcutKeyProcessed(e as BeforeShortcutKeyProcessedEventArgs);
                            break;

						case ToolbarEventIds.BeforeToolExitEditMode:
							this.OnBeforeToolExitEditMode(e as BeforeToolExitEditModeEventArgs);
							break;

						case ToolbarEventIds.BeforeToolEnterEditMode:
							this.OnBeforeToolEnterEditMode(e as BeforeToolEnterEditModeEventArgs);
							break;

						case ToolbarEventIds.AfterToolExitEditMode:
							this.OnAfterToolExitEditMode(e as AfterToolExitEditModeEventArgs);
							break;

						case ToolbarEventIds.AfterToolEnterEditMode:
							this.OnAfterToolEnterEditMode(e as AfterToolEnterEditModeEventArgs);
							break;

                        case ToolbarEventIds.ToolEditError:
                            this.OnToolEditError(e as ToolEditErrorEventArgs);
                            break;

						case ToolbarEventIds.BeforeRibbonTabSelected:
							this.OnBeforeRibbonTabSelected(e as BeforeRibbonTabSelectedEventArgs);
							break;

						case ToolbarEventIds.AfterRibbonTabSelected:
							this.OnAfterRibbonTabSelected(e as RibbonTabEventArgs);
							break;

						case ToolbarEventIds.GalleryToolActiveItemChange:
							this.OnGalleryToolActiveItemChange(e as GalleryToolItemEventArgs);
							break;
							
						case ToolbarEventIds.GalleryToolFilterChange:
							this.OnGalleryToolFilterChange(e as GalleryToolFilterChangeEventArgs);
							break;
							
						case ToolbarEventIds.GalleryToolItemClick:
							this.OnGalleryToolItemClick(e as GalleryToolItemEventArgs);
							break;

						case ToolbarEventIds.AfterApplicationMenuCloseUp:
							this.OnAfterApplicationMenuCloseUp(e);
							break;

						case ToolbarEventIds.AfterApplicationMenuDropDown:
							this.OnAfterApplicationMenuDropDown(e);
							break;

						case ToolbarEventIds.BeforeApplicationMenuDropDown:
							this.OnBeforeApplicationMenuDropDown(e as CancelEventArgs);
							break;

						case ToolbarEventIds.QuickAccessToolbarModified:
							this.OnQuickAccessToolbarModified(e as QuickAccessToolbarModifiedEventArgs);
							break;
							
						case ToolbarEventIds.AfterRibbonGroupCloseUp:
							this.OnAfterRibbonGroupCloseUp(e as RibbonGroupEventArgs);
							break;
							
						case ToolbarEventIds.AfterRibbonGroupDropDown:
							this.OnAfterRibbonGroupDropDown(e as RibbonGroupEventArgs);
							break;
							
						case ToolbarEventIds.BeforeRibbonGroupDropDown:
							this.OnBeforeRibbonGroupDropDown(e as BeforeRibbonGroupDropDownEventArgs);
							break;
							
						case ToolbarEventIds.AfterRibbonTabCloseUp:
							this.OnAfterRibbonTabCloseUp(e as RibbonTabEventArgs);
							break;
							
						case ToolbarEventIds.AfterRibbonTabDropDown:
							this.OnAfterRibbonTabDropDown(e as RibbonTabEventArgs);
							break;
							
						case ToolbarEventIds.BeforeRibbonTabDropDown:
							this.OnBeforeRibbonTabDropDown(e as BeforeRibbonTabDropDownEventArgs);
							break;

						case ToolbarEventIds.AfterMiniToolbarHidden:
							this.OnAfterMiniToolbarHidden(e as AfterMiniToolbarHiddenEventArgs);
							break;
							
						case ToolbarEventIds.AfterMiniToolbarShown:
							this.OnAfterMiniToolbarShown(e as AfterMiniToolbarShownEventArgs);
							break;

						case ToolbarEventIds.BeforeMiniToolbarShown:
							this.OnBeforeMiniToolbarShown(e as BeforeMiniToolbarShownEventArgs);
							break;
                    }
                }
                finally
                {
                    EventManager.DecrementInProgress(id);
                }
            }
            finally
            {
                // Close the quick customize dropdown that was open when the tool was clicked.
                //
                if (popupToEnsureReleaseCapture != null && !popupToEnsureReleaseCapture.Disposed && popupToEnsureReleaseCapture.MenuAgent != null)
                    popupToEnsureReleaseCapture.MenuAgent.CloseDropDown(false);

                if (id == ToolbarEventIds.ToolClick)
                    this.ClearRibbonItemWithFocus();
            }
        }

        #endregion //FireEvent

        #region OnAfterComponentReset

        /// <summary>
        /// Fires the AfterComponentReset Event
        /// </summary>
        protected virtual void OnAfterComponentReset(EventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler eventHandler = (EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERCOMPONENTRESET];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        #endregion //OnAfterComponentReset

        #region OnAfterCustomizeDialogClosed

        /// <summary>
        /// Fires the AfterCustomizeDialogClosed Event.
        /// Occurs after the ToolbarBase.CustomizeDialog has been closed.
        /// </summary>
        protected virtual void OnAfterCustomizeDialogClosed(EventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler eventHandler = (EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERCUSTOMIZEDIALOGCLOSED];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        #endregion //OnAfterCustomizeDialogClosed

        #region OnAfterApplicationMenuCloseUp
        /// <summary>
        /// Fires the AfterApplicationMenuCloseUp Event.
        /// Occurs after the ApplicationMenu has been closed.
        /// </summary>
        protected virtual void OnAfterApplicationMenuCloseUp(EventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler eventHandler = (EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERFILEMENUCLOSEUP];
            if (eventHandler != null)
                eventHandler(this, e);
        }
        #endregion OnAfterApplicationMenuCloseUp

        #region OnAfterApplicationMenuDropDown
        /// <summary>
        /// Fires the AfterApplicationMenuDropDown Event.
        /// Occurs after the ApplicationMenu has been dropped down.
        /// </summary>
        protected virtual void OnAfterApplicationMenuDropDown(EventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler eventHandler = (EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERFILEMENUDROPDOWN];
            if (eventHandler != null)
                eventHandler(this, e);
        }
        #endregion OnAfterApplicationMenuDropDown

        #region OnAfterMiniToolbarHidden
        protected virtual void OnAfterMiniToolbarHidden(AfterMiniToolbarHiddenEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            AfterMiniToolbarHiddenEventHandler eventHandler = (AfterMiniToolbarHiddenEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERMINITOOLBARHIDDEN];
            if (eventHandler != null)
                eventHandler(this, e);
        }// end OnAfterMiniToolbarHidden
        #endregion OnAfterMiniToolbarHidden

        #region OnAfterMiniToolbarShown
        protected virtual void OnAfterMiniToolbarShown(AfterMiniToolbarShownEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            AfterMiniToolbarShownEventHandler eventHandler = (AfterMiniToolbarShownEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERMINITOOLBARSHOWN];
            if (eventHandler != null)
                eventHandler(this, e);
        }// end OnAfterMiniToolbarShown
        #endregion OnAfterMiniToolbarShown

		#region OnAfterRibbonGroupCloseUp

		/// <summary>
		/// Fires the <see cref="AfterRibbonGroupCloseUp"/> Event.
		/// Occurs after the Ribbon group has been closed up.
		/// </summary>
		protected virtual void OnAfterRibbonGroupCloseUp(RibbonGroupEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			RibbonGroupEventHandler eventHandler = (RibbonGroupEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONGROUPCLOSEUP];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnAfterRibbonGroupCloseUp

		#region OnAfterRibbonGroupDropDown

		/// <summary>
		/// Fires the <see cref="AfterRibbonGroupDropDown"/> Event.
		/// Occurs after the Ribbon group has been dropped down.
		/// </summary>
		protected virtual void OnAfterRibbonGroupDropDown(RibbonGroupEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			RibbonGroupEventHandler eventHandler = (RibbonGroupEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONGROUPDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnAfterRibbonGroupDropDown

		#region OnAfterRibbonTabCloseUp

		/// <summary>
		/// Fires the <see cref="AfterRibbonTabCloseUp"/> Event.
		/// Occurs after the Ribbon Tab has been closed up.
		/// </summary>
		protected virtual void OnAfterRibbonTabCloseUp(RibbonTabEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			RibbonTabEventHandler eventHandler = (RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABCLOSEUP];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnAfterRibbonTabCloseUp

		#region OnAfterRibbonTabDropDown

		/// <summary>
		/// Fires the <see cref="AfterRibbonTabDropDown"/> Event.
		/// Occurs after the Ribbon Tab has been dropped down.
		/// </summary>
		protected virtual void OnAfterRibbonTabDropDown(RibbonTabEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			RibbonTabEventHandler eventHandler = (RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnAfterRibbonTabDropDown

		#region OnAfterRibbonTabSelected
		
		/// <summary>
		/// Fires the <see cref="AfterRibbonTabSelected"/> Event.
		/// Occurs after the Ribbon Tab has been made selected.
		/// </summary>
		protected virtual void OnAfterRibbonTabSelected(RibbonTabEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			RibbonTabEventHandler eventHandler = (RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABSELECTED];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnAfterRibbonTabSelected

		#region OnAfterTaskPaneToolSelected

		/// <summary>
		/// Fires the AfterTaskPaneToolSelected Event.
		/// Occurs after the selected TaskPaneTool has changed.
		/// </summary>
		protected virtual void OnAfterTaskPaneToolSelected(TaskPaneToolbarEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			TaskPaneToolbarEventHandler eventHandler = (TaskPaneToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTASKPANETOOLSELECTED];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion //OnAfterTaskPaneToolSelected		

		#region OnAfterToolActivate

		/// <summary>
		/// Fires the AfterToolActivate Event.
		/// Occurs after a ToolBase becomes active.
		/// </summary>
		protected virtual void OnAfterToolActivate(ToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			ToolEventHandler eventHandler = (ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLACTIVATE];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnAfterToolActivate(e);
		}

		#endregion //OnAfterToolActivate

		#region OnAfterToolCloseup

		/// <summary>
		/// Fires the AfterToolCloseup Event.
		/// Occurs after a ToolBase closes its dropdown or subtoolbar.
		/// </summary>
		protected virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			ToolDropdownEventHandler eventHandler = (ToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLCLOSEUP];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnAfterToolCloseup(e);

			// We need to ensure that we reset this regardless of whether the tool is in a list
			// since we may have entered this mode while the tool was added to our list
			if (null != e.Tool && e.Tool.IsRootTool)
			    HideNonRecentlyUsedItems = true;
		}

		#endregion //OnAfterToolCloseup

		#region OnAfterToolDeactivate

		/// <summary>
		/// Fires the AfterToolDeactivate Event.
		/// Occurs after a ToolBase becomes inactive.
		/// </summary>
		protected virtual void OnAfterToolDeactivate(ToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			ToolEventHandler eventHandler = (ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDEACTIVATE];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnAfterToolDeactivate(e);
		}

		#endregion //OnAfterToolDeactivate

		#region OnAfterToolDragEnd

		/// <summary>
		/// Fires the AfterToolDragEnd Event.
		/// Occurs after the drag completed.
		/// </summary>
		protected virtual void OnAfterToolDragEnd(AfterToolDragEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			AfterToolDragEventHandler eventHandler = (AfterToolDragEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDRAGEND];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnAfterToolDragEnd

		#region OnAfterToolDropdown

		/// <summary>
		/// Fires the AfterToolDropdown Event.
		/// Occurs after a ToolBase drops down its dropdown or subtoolbar.
		/// </summary>
		protected virtual void OnAfterToolDropdown(ToolDropdownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			ToolDropdownEventHandler eventHandler = (ToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnAfterToolDropdown(e);
		}

		#endregion //OnAfterToolDropdown

		#region OnAfterToolEnterEditMode

		/// <summary>
		/// Fires the AfterToolEnterEditMode Event.
		/// Occurs after the tool has entered its edit mode.
		/// </summary>
		protected virtual void OnAfterToolEnterEditMode(AfterToolEnterEditModeEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			AfterToolEnterEditModeEventHandler eventHandler = (AfterToolEnterEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLENTEREDITMODE];
			if (eventHandler != null)
				eventHandler(this, e);
			
			e.Tool.OnAfterToolEnterEditMode(e);
		}

		#endregion //OnAfterToolEnterEditMode

		#region OnAfterToolExitEditMode

		/// <summary>
		/// Fires the AfterToolExitEditMode Event.
		/// Occurs after the tool has exited its edit mode.
		/// </summary>
		protected virtual void OnAfterToolExitEditMode(AfterToolExitEditModeEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			AfterToolExitEditModeEventHandler eventHandler = (AfterToolExitEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLEXITEDITMODE];
			if (eventHandler != null)
				eventHandler(this, e);
			
			e.Tool.OnAfterToolExitEditMode(e);
		}

		#endregion //OnAfterToolExitEditMode

		#region OnAfterToolbarReset

		/// <summary>
		/// Fires the AfterToolbarReset Event.
		/// Occurs after the toolbar has been reset.
		/// </summary>
		protected virtual void OnAfterToolbarReset(ToolbarEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			ToolbarEventHandler eventHandler = (ToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLBARRESET];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnAfterToolbarReset

		#region OnBeforeComponentReset

		/// <summary>
		/// Fires the BeforeComponentReset Event
		/// </summary>
		protected virtual void OnBeforeComponentReset(CancelEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelEventHandler eventHandler = (CancelEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORECOMPONENTRESET];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeComponentReset

		#region OnBeforeDisplayCustomizeDialog

		/// <summary>
		/// Fires the BeforeDisplayCustomizeDialog Event.
		/// Occurs before the ToolbarBase.CustomizeDialog has been displayed.
		/// </summary>
		protected virtual void OnBeforeDisplayCustomizeDialog(BeforeDisplayCustomizeDialogEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeDisplayCustomizeDialogEventHandler eventHandler = (BeforeDisplayCustomizeDialogEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeDisplayCustomizeDialog

		#region OnBeforeDisplayMoreItemsDialog

		/// <summary>
		/// Fires the BeforeDisplayMoreItemsDialog Event.
		/// Occurs before the a tool's 'MoreTools' dialog is about to be displayed when the tool (probably a PopupMenuTool)
		/// represents a tool list.
		/// </summary>
		protected virtual void OnBeforeDisplayMoreItemsDialog(CancelableToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelableToolEventHandler eventHandler = (CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREDISPLAYMOREITEMSDIALOG];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeDisplayMoreItemsDialog

		#region OnBeforeApplicationMenuDropDown
		
		/// <summary>
		/// Fires the BeforeApplicationMenuDropDown Event.
		/// Occurs before the application menu is about to be dropped down.
		/// </summary>
		protected virtual void OnBeforeApplicationMenuDropDown(CancelEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelEventHandler eventHandler = (CancelEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREFILEMENUDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion OnBeforeApplicationMenuDropDown

		#region OnBeforeMiniToolbarShown
		protected virtual void OnBeforeMiniToolbarShown(BeforeMiniToolbarShownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeMiniToolbarShownEventHandler eventHandler = (BeforeMiniToolbarShownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREMINITOOLBARSHOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}// end protected virtual void OnBeforeMiniToolbarShown()
		#endregion OnBeforeMiniToolbarShown

		#region OnBeforeRibbonGroupDropDown

		/// <summary>
		/// Fires the <see cref="BeforeRibbonGroupDropDown"/> Event.
		/// Occurs before a ribbon group dropdown is about to be dropped down.
		/// </summary>
		protected virtual void OnBeforeRibbonGroupDropDown(BeforeRibbonGroupDropDownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeRibbonGroupDropDownEventHandler eventHandler = (BeforeRibbonGroupDropDownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONGROUPDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnBeforeRibbonGroupDropDown

		#region OnBeforeRibbonTabDropDown

		/// <summary>
		/// Fires the <see cref="BeforeRibbonTabDropDown"/> Event.
		/// Occurs before a ribbon tab dropdown is about to be dropped down .
		/// </summary>
		protected virtual void OnBeforeRibbonTabDropDown(BeforeRibbonTabDropDownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeRibbonTabDropDownEventHandler eventHandler = (BeforeRibbonTabDropDownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONTABDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnBeforeRibbonTabDropDown

		#region OnBeforeRibbonTabSelected

		/// <summary>
		/// Fires the <see cref="BeforeRibbonTabSelected"/> Event.
		/// Occurs before a different ribbon tab has been selected.
		/// </summary>
		protected virtual void OnBeforeRibbonTabSelected(BeforeRibbonTabSelectedEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeRibbonTabSelectedEventHandler eventHandler = (BeforeRibbonTabSelectedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONTABSELECTED];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnBeforeRibbonTabSelected

		#region OnBeforeShortcutKeyProcessed

		/// <summary>
		/// Fires the <see cref="BeforeShortcutKeyProcessed"/> Event.
		/// Occurs before a key was processed to verify whether the event should be sent in case it is a shortcut of one of the tools.
		/// </summary>
		protected virtual void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeShortcutKeyProcessedEventHandler eventHandler = (BeforeShortcutKeyProcessedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORESHORTCUTKEYPROCESSED];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion // OnBeforeShortcutKeyProcessed

		#region OnBeforeTaskPaneToolSelected

		/// <summary>
		/// Fires the BeforeTaskPaneToolSelected Event.
		/// </summary>
		protected virtual void OnBeforeTaskPaneToolSelected(BeforeTaskPaneToolSelectedEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeTaskPaneToolSelectedEventHandler eventHandler = (BeforeTaskPaneToolSelectedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETASKPANETOOLSELECTED];
			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion //OnBeforeTaskPaneToolSelected

		#region OnBeforeToolActivate

		/// <summary>
		/// Fires the BeforeToolActivate Event.
		/// Occurs before a ToolBase becomes active.
		/// </summary>
		protected virtual void OnBeforeToolActivate(CancelableToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelableToolEventHandler eventHandler = (CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLACTIVATE];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnBeforeToolActivate(e);
		}

		#endregion //OnBeforeToolActivate

		#region OnBeforeToolDragBegin

		/// <summary>
		/// Fires the BeforeToolDragBegin Event.
		/// Occurs before a tool drag has started.
		/// </summary>
		protected virtual void OnBeforeToolDragBegin(CancelableToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelableToolEventHandler eventHandler = (CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLDRAGBEGIN];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeToolDragBegin

		#region OnBeforeToolDropdown

		/// <summary>
		/// Fires the BeforeToolDropdown Event.
		/// Occurs before a ToolBase is about to drop down its dropdown or subtoolbar.
		/// </summary>
		protected virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeToolDropdownEventHandler eventHandler = (BeforeToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);

			// Call a the Tool's protected members so that the derived tools can
			// do custom processing on an event.
			//
			e.Tool.OnBeforeToolDropdown(e);
		}

		#endregion //OnBeforeToolDropdown

		#region OnBeforeToolbarListDropdown

		/// <summary>
		/// Fires the BeforeToolbarListDropdown Event.
		/// Occurs when a toolbar dropdown is displayed.
		/// </summary>
		protected virtual void OnBeforeToolbarListDropdown(BeforeToolbarListDropdownEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeToolbarListDropdownEventHandler eventHandler = (BeforeToolbarListDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLBARLISTDROPDOWN];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeToolbarListDropdown

		#region OnBeforeToolbarReset

		/// <summary>
		/// Fires the BeforeToolbarReset Event.
		/// Occurs before the toolbar is about to reset to its default state.
		/// </summary>
		protected virtual void OnBeforeToolbarReset(CancelableToolbarEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			CancelableToolbarEventHandler eventHandler = (CancelableToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLBARRESET];
			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion //OnBeforeToolbarReset

		#region OnBeforeToolEnterEditMode

		/// <summary>
		/// Fires the BeforeToolEnterEditMode Event.
		/// Occurs before a tool enters its edit mode.
		/// </summary>
		protected virtual void OnBeforeToolEnterEditMode(BeforeToolEnterEditModeEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeToolEnterEditModeEventHandler eventHandler = (BeforeToolEnterEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLENTEREDITMODE];
			if (eventHandler != null)
				eventHandler(this, e);

			e.Tool.OnBeforeToolEnterEditMode(e);
		}

		#endregion //OnBeforeToolEnterEditMode

		#region OnBeforeToolExitEditMode

		/// <summary>
		/// Fires the BeforeToolExitEditMode Event.
		/// Occurs before a tool exits its edit mode.
		/// </summary>
		protected virtual void OnBeforeToolExitEditMode(BeforeToolExitEditModeEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			BeforeToolExitEditModeEventHandler eventHandler = (BeforeToolExitEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLEXITEDITMODE];
			if (eventHandler != null)
				eventHandler(this, e);

			e.Tool.OnBeforeToolExitEditMode(e);
		}

		#endregion //OnBeforeToolExitEditMode

		#region OnDesignerHostTransactionClose

		private void OnDesignerHostTransactionClose(object sender, DesignerTransactionCloseEventArgs e)
		{
			// Dirty all the tools to cause recalculation of their layout 
			// items because the designer may have modified either the visibility
			// or the size of the design-time editors.
			// 
			if (!e.TransactionCommitted)
				return;

			if (null == this.dockWithinContainer) 
				return;

			foreach (Control c in this.dockWithinContainer.Controls)
			{
				UltraToolbarsDockArea area = c as UltraToolbarsDockArea;
				if (null != area && null == area.ToolbarsManager)
					area.ToolbarsManager = this;

				this.DirtyAllElements();
			}
		}

		#endregion // OnDesignerHostTransactionClose

		#region OnDesignerHostTransactionClosing

		private void OnDesignerHostTransactionClosing(object sender, DesignerTransactionCloseEventArgs e)
		{
		}

		#endregion // OnDesignerHostTransactionClosing
    }

    #endregion // UltraToolbarsManager
}
