using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;


using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase,
                                                IUltraLicensedComponent,
                                                ISupportInitialize,
                                                IToolsCollectionOwner,
                                                IExtenderProvider,
                                                IMessageFilter,
                                                Infragistics.Win.IImageListProvider,
                                                Infragistics.Win.IPopupItemProvider,
                                                IToolbarsManager,
												ICodeDomSerializableEX
    {
        #region Public ( public accessable - NOT defined as public )
        /// <summary>
        /// Ends at most one drag per mouse up. A tool drag is checked first, then a tool resize,
        /// then a toolbar drag.
        /// </summary>
        internal void OnCustomizeDialogMouseUp(MouseEventArgs e)
        {
            if (this.toolBeingDragged != null)
                this.OnDragToolEnd();
            else if (this.toolBeingResized != null)
                this.OnResizeToolEnd();
            else if (this.toolbarBeingDragged != null)
                this.OnDragToolbarEnd();
        }
        /// <summary>
        /// Starts a tearaway drag in the pending state. The window only tears off once the cursor
        /// leaves tearawayDragThreshholdRect. The current capture owner is kept in
        /// holdToolbarWithCapture, so OnDragTearawayEnd can give it back if the menu was never
        /// torn.
        /// </summary>
        internal void OnDragTearawayBegin(TearawayToolBase tearaway, Point tearawayDragOffset, Rectangle tearawayDragThreshholdRect)
        {
            // Capture this toolbar manager.
            //
            this.holdToolbarWithCapture = this.ToolbarWithCapture;
            this.toolOwnerWithCapture = null;

            this.InternalSetActiveTool(null, true, true);

            this.tearawayDragOffset = tearawayDragOffset;
            this.tearawayBeingDragged = tearaway;
            // Later moves compare against this point and ignore mouse messages that do not change
            // the position.
            this.tearawayCapturePoint = Control.MousePosition;
            this.tearawayDragThreshholdRect = tearawayDragThreshholdRect;
            this.tearawayDragIsPending = true;

            // Balanced by ResumeAutoCloseUp in OnDragTearawayEnd. Every begin must reach that end,
            // or dropdowns stay prevented from auto closing.
            Infragistics.Win.DropDownManager.SuspendAutoCloseUp();

            this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(
                tearaway.TearawayToolbar, ToolbarChangeType.StartDrag));

            if (this.Customizing && this.CustomizeDialog != null)
                this.CustomizeDialog.DragItemStart(DragItemType.TearawayToolbar);

			this.HideToolTip(false);
        }

        internal void OnDragTearawayMove()
        {
            Point newPoint = Point.Empty;

            if (this.tearawayBeingDragged == null)
                return;

            Point curPoint = Control.MousePosition;

            // Check to see if the mouse position changed.
            //
            if (curPoint == this.tearawayCapturePoint)
                return;

            if (this.tearawayDragIsPending)
            {
                // See if we have moved far enough to turn off the pending state.
                //
                if (!this.tearawayDragThreshholdRect.Contains(curPoint))
                {
                    // Drag is no longer pending.
                    //
                    this.tearawayDragIsPending = false;

                    // Get rid of tooltip while dragging a tearaway.
                    this.HideToolTip();                    

                    UltraToolbar toolbar = this.tearawayBeingDragged.TearawayToolbar;

                    // Make sure the new floating toolbar is floating.
                    //
                    if (!toolbar.VisibleResolved ||
                        toolbar.DockedPosition != DockedPosition.Floating)
                        toolbar.SetDockedPosition(DockedPosition.Floating);

                    // Now adjust the floating window to follow the cursor.
                    //
                    newPoint = curPoint;
                    // The drag offset keeps the grab point under the cursor. A cursor at (300,200)
                    // with offset (10,5) puts the window at (290,195).
                    newPoint.Offset(-this.tearawayDragOffset.X, -this.tearawayDragOffset.Y);
                    // The toolbar is set to Floating first, so the floating window is placed
                    // before the toolbar is made visible.
                    this.GetFloatingWindow(toolbar).Location = newPoint;

                    if (!toolbar.VisibleResolved)
                        toolbar.Visible = true;

                    // The dropdown is hidden, not closed, so UnHideDropDown can reopen it if the
                    // cursor comes back. OnDragTearawayEnd checks IsDropDownHidden to tell whether
                    // the tear really happened.
                    this.tearawayBeingDragged.MenuAgent.HideDropDown();

                    // Remove all controls (including this toolbar) from the dock area.
                    //
                    UltraToolbarsDockArea dockArea = this.GetToolbarDockArea(toolbar);
                    if (dockArea != null)
                        dockArea.ReparentContainedControls(toolbar, true);
                }
            }
            else
            {
                // If the tearaway belongs to a menu or toolbar, moving the mouse back
                // inside the drag threshhold restores the opened menu.
                if (this.tearawayBeingDragged.OwnerIsMenuInternal || this.tearawayBeingDragged.OwnerIsApplicationMenuArea || this.tearawayBeingDragged.OwnerIsToolbarInternal)
                {
                    // Have we gone back inside of the threshhold rectangle?
                    //
                    if (this.tearawayDragThreshholdRect.Contains(curPoint))
                    {
                        // Hide the tearaway toolbar since we are back using the menu.
                        //
                        UltraToolbar tearawayToolbar = this.tearawayBeingDragged.TearawayToolbar;
                        // The flag stays set only while the toolbar is hidden and the dropdown
                        // reopened. The finally block clears it even if either call throws.
                        this.isUnhidingTearawayDropdown = true;
                        try
                        {
							this.ActivateFormInternal();

							// If the toolbar is visible, a dummy toolbar will be created
							// under the cursor and dragging would continue.
							//
							tearawayToolbar.Visible = false;

							// Re-open the dropdown.
							//
							this.tearawayBeingDragged.MenuAgent.UnHideDropDown();
                        }
                        finally
                        {
                            this.isUnhidingTearawayDropdown = false;
                        }

                        // Drag is pending again.
                        //
                        this.tearawayDragIsPending = true;
                        // Returns without moving the floating window. Because the drag is pending
                        // again, leaving the rectangle again tears the menu off afresh.
                        return;
                    }
                }

                // Move the toolbar with the mouse.
                //
                newPoint = curPoint;
                newPoint.Offset(-this.tearawayDragOffset.X, -this.tearawayDragOffset.Y);
                this.GetFloatingWindow(tearawayBeingDragged.TearawayToolbar).Location = newPoint;
            }
        }

        /// <summary>
        /// Called when the user ends dragging of a tearaway toolbar.
        /// </summary>
        internal void OnDragTearawayEnd()
        {
            // Reset the cursor.
            //
            Cursor.Current = Cursors.Default;

            // Resumes the auto close-up that was suspended in OnDragTearawayBegin.
            Infragistics.Win.DropDownManager.ResumeAutoCloseUp();

            // EndDrag is fired while tearawayBeingDragged is still set. This method expects a
            // tearaway drag in progress, because that field is used here without a null check.
            this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(
                tearawayBeingDragged.TearawayToolbar, ToolbarChangeType.EndDrag));				

            // If the agent is hidden then it no longer owns the dropdown so we want to
            // close all popups. If it's still dropped down, the tearaway was never
            // actually torn and we just restore the tool owner.
			//
            if (this.tearawayBeingDragged.MenuAgent.IsDropDownHidden)
            {
                this.PopupManager.CloseAllPopups(true);
                this.toolOwnerWithCapture = null;
            }
            else
            {
				// The popup control may not have a valid handle.
				//
                this.toolOwnerWithCapture = this.holdToolbarWithCapture;
				// Invalidate is only called on a popup control that has a handle.
				if (null != tearawayBeingDragged.MenuAgent.PopupControl && tearawayBeingDragged.MenuAgent.PopupControl.IsHandleCreated)
					tearawayBeingDragged.MenuAgent.PopupControl.Invalidate();
            }

            // If the tearaway toolbar was derived from a client toolbar,
            // keep track of the end drag point for the actual client toolbar.
            //
            if (this.tearawayBeingDragged.OwnerIsToolbarInternal)
                this.tearawayBeingDragged.OwningToolbarInternal.SaveDockedPosition();

            // Cleared only after SaveDockedPosition, which still reads the dragged tearaway.
            this.tearawayBeingDragged = null;

            if (this.Customizing && this.CustomizeDialog != null)
                this.CustomizeDialog.DragItemEnd(DragItemType.TearawayToolbar);
        }

        /// <summary>
        /// Only works while a customize dialog exists. inOnDragToolBegin blocks reentrant calls,
        /// and the finally block resets it on every early return.
        /// </summary>
        internal void OnDragToolBegin(ToolBase tool)
        {
            if ( this.customizeDialog == null ) return;
			
			// we alread called this and are in the process of dragging the tool
			if (this.inOnDragToolBegin)
				return;

	        try
	        {
				this.inOnDragToolBegin = true;

				// Capture is taken before the null and bumped-tools checks, so it is already set
				// when those checks return.
				this.SetCustomizeDialogCapture(true);

				if (tool == null )
					return;

				// If this is a system defined tool from the toolbar's 'toolbar manu' then do nothing as the drag
				// is handled by the toolbar move.
				//
				if (tool.OwnerIsToolbarInternal)
				{
					if (tool.OwningToolbarInternal.IsBumpedToolsToolbar)
						return;
				}

				// If we are already in the drag pending mode and the new tool is
				// the one in pending mode, just return since the new (double) mouse
				// down operation should really be considered a start drag.
				//
				if (this.toolDragIsPending && tool == this.toolBeingDragged)
					return;

				// If we are dragging, end the old drop operation first.
				//
				if (this.toolBeingDragged != null)
					this.OnDragToolEnd();

				this.toolBeingDragged = tool;
				this.toolCapturePoint = Control.MousePosition;
				// The drag starts out pending. OnDragToolMove switches it to a real drag once the
				// mouse leaves the small area around toolCapturePoint.
				this.toolDragIsPending = true;

				this.UpdateToolDragPointInfo(Control.MousePosition);
	        }
	        finally
	        {
		        this.inOnDragToolBegin = false;
			}
        }

        internal void OnDragToolMove()
        {
            if (this.toolBeingDragged == null)
                return;

			Point curPoint = Control.MousePosition;
			
            // If the mouse has not been moved, just return.
            //
            if ( curPoint == this.toolCapturePoint )
                return;

            this.UpdateToolDragPointInfo( curPoint );

            // If the drag mode is pending and the mouse has moved
            // outside of the capture threshhold rectangle, then turn
            // on the actual drag operation.
            //
            if ( this.toolDragIsPending )
            {
                // The pending area is a 4 by 4 pixel square whose corner is two pixels up and left
                // of the capture point. Rectangle.Contains excludes the right and bottom edges.
                // For a capture at (100,100) the square covers x and y from 98 to 101, so moving
                // to (102,100) starts the drag, while moving left needs to reach 97.
                int captureDelta = 2;
                    Rectangle dragThreshhold = 
                        new Rectangle(
                                this.toolCapturePoint.X - captureDelta, 
                                this.toolCapturePoint.Y - captureDelta,
                                captureDelta * 2, captureDelta * 2 );
                if (!dragThreshhold.Contains(curPoint))
                {
                    // The drag is no longer pending.
                    //
					this.toolDragIsPending = false;
					
					// set the cursor
					//
					this.SetToolDragCursor(curPoint);

                    // Close the dropdown if the tool is a popup.
                    //
                    PopupToolBase popupTool = this.toolBeingDragged.PopupTool;
                    if ( popupTool != null && popupTool.IsOpen )
                        popupTool.CloseDropDown(false);

					try
					{
						if (this.Customizing && this.CustomizeDialog != null)
							this.CustomizeDialog.DragItemStart(DragItemType.Tool);

						// A listener can veto the drag here. A cancel marks the drag info as
						// cancelled, so OnDragToolEnd clears state without moving, copying or
						// removing the tool.
						CancelableToolEventArgs cpevent = new CancelableToolEventArgs(this.toolBeingDragged);
						this.FireEvent(ToolbarEventIds.BeforeToolDragBegin, cpevent);

						if (cpevent.Cancel)
						{
							this.ToolDragPointInfo.DragCancelled = true;
							this.OnDragToolEnd();
							return;
						}

						// Hide the tooltip without reactivating the
						// app if we are in customization mode.
						this.HideToolTip(false);
					}
					catch
					{
						// We're already in the handler so just call OnDragToolEnd.
						this.ToolDragPointInfo.DragCancelled = true;
						// An exception from the customizer or a listener is handled like a cancel,
						// so the drag state is always torn down.
						this.OnDragToolEnd();
					}
				}
                // The move that ends the pending state only switches modes. Opening menus under
                // the cursor starts on the next move.
                return;
            }

            // The popup tool doesn't get notification of the appropriate state,
            // so open the drop down of the popup menu tool under the drag point
            // while the sub tool is being dragged.
            //
            if ( this.toolBeingDragged != null && this.toolBeingDragged.IsVisibleOnMenus )
            {
                PopupMenuTool containingPopupMenuTool = ( this.ToolDragPointInfo.VToolUnderDragPoint == null ) ? null
                    : this.ToolDragPointInfo.VToolUnderDragPoint.Tool as PopupMenuTool;

                UltraTaskPaneToolbar ptControl = null;
                if (this.ToolDragPointInfo.VToolUnderDragPoint != null && this.ToolDragPointInfo.VToolUnderDragPoint.OwnerIsToolbar)
                    ptControl = this.ToolDragPointInfo.VToolUnderDragPoint.OwningToolbar.OwningTaskPaneToolbar;

                if ( containingPopupMenuTool != null && this.toolBeingDragged.IsVisibleOnMenu(containingPopupMenuTool)
                    && !containingPopupMenuTool.IsOpen )
                {
                    // Submenus already open under the same owner are closed first, so only the
                    // menu under the cursor stays open.
                    this.CloseAllSubmenus(containingPopupMenuTool.OwnerInternal);

                    IPopupElement popupElement = containingPopupMenuTool.UIElement as IPopupElement;
                    
                    if ( containingPopupMenuTool.OwnerIsToolbarInternal
                         // The popup tool in a scrolling submenu could not have a parent.
                         //
                         && null != containingPopupMenuTool.OwningToolbarInternal
                         // We don't want to show popup menu when customizing and the
                         // item is not allowed to be customized.
                         //
                         && containingPopupMenuTool.OwningToolbarInternal.AllowCustomizeResolved )
                    {
                        if ( null != popupElement && containingPopupMenuTool.OwnerIsToolbarInternal )                            
                        {
                            // Only open the drop down when the cursor is well inside the tool.
                            // 
                            Rectangle r = containingPopupMenuTool.UIElement.Control.RectangleToScreen( containingPopupMenuTool.UIElement.Rect );
                            // The tool is shrunk along its arrangement axis by up to 5 pixels on
                            // each side, but never more than a third of its size. A 12 pixel high
                            // vertical tool loses 4 on each edge, leaving a 4 pixel band. A 30
                            // pixel one loses 5 on each edge, leaving 20.
                            if ( containingPopupMenuTool.IsArrangedVertically )
                                r.Inflate( 0, -Math.Min( 5, r.Height / 3 ) );
                            else
                                r.Inflate( -Math.Min( 5, r.Width / 3 ), 0 );
                            // Always open the drop down within a task pane toolbar.
                            // 
                            if ( r.Contains( curPoint ) || null != ptControl)
                                popupElement.ShowDropdown( false );
                        }
                    }
                    else if ( containingPopupMenuTool.OwnerIsMenuInternal
                              // The popup tool in a scrolling submenu could not have a parent.
                              //
                              && null != popupElement )
                    {
                        popupElement.ShowDropdown(false);
                    }
                    else if ( containingPopupMenuTool.OwnerIsApplicationMenuArea &&
                       this.CanCustomizerAffectRibbon && null != popupElement )
                    {
                        popupElement.ShowDropdown(false);
                    }
                    // Allow the popup control to be opened when dragging popup tools 
                    // within the ribbon.
                    //
                    else if (containingPopupMenuTool.OwnerIsRibbonGroup && this.CanCustomizerAffectRibbon && null != popupElement)
                    {
                        Rectangle r = containingPopupMenuTool.UIElement.Control.RectangleToScreen(containingPopupMenuTool.UIElement.Rect);
                        // Ribbon group popups are only narrowed horizontally, the same way as a
                        // horizontally arranged toolbar tool.
                        r.Inflate(-Math.Min(5, r.Width / 3), 0); 
                        if (r.Contains(curPoint))
                            popupElement.ShowDropdown(false);
                    }
                }

                // Close all submenus if we are not over any popup tool.
                // 
                if ( null == containingPopupMenuTool && null != this.ToolDragPointInfo.VToolUnderDragPoint )
                    this.CloseAllSubmenus( this.ToolDragPointInfo.VToolUnderDragPoint.Owner );
            }

            // The cursor is updated on every real drag move to show the current drop effect.
            this.SetToolDragCursor( curPoint );
        }


        /// <summary>
        /// Ends a tool drag and applies its result. Dropping on the tool itself or after a cancel
        /// changes nothing. Dropping at an insertion point moves or inserts the tool. Releasing
        /// elsewhere after a real drag removes it. Ctrl copies instead of moving or removing.
        /// toolBeingDragged must be set on entry.
        /// </summary>
        internal void OnDragToolEnd()
        {
            Cursor.Current = Cursors.Default;

            bool dragPerformed = false;
            ToolDragAction dragAction = ToolDragAction.Copy;
            ToolBase toolToSelect = null;

            // If we are over the tool being dragged or the drag was cancelled,
            // just clear the drag state with no other changes.
            //
            if (!this.ToolDragPointInfo.IsOverToolBeingDragged &&
                !this.ToolDragPointInfo.DragCancelled)
            {
                // If this the toolbars or crtl key modifiers are down
                // don't remove the tool. Instead, just copy it.
                //
                bool copyTool = 
                    (Control.ModifierKeys & Keys.Control) == Keys.Control;
            
                // A root tool has no parent collection. Then nothing is removed and no group start
                // is shifted.
                ToolsCollectionBase holdOldToolCollection = 
                    this.toolBeingDragged.IsRootTool ? 
                    null : this.toolBeingDragged.ParentCollection;

                // If the tool being dragged is first in its group, reset that property
                // and set it on the next tool.
                //
                if ( ( this.DesignMode && this.toolBeingDragged.InstanceProps != null 
                        && this.toolBeingDragged.InstanceProps.IsFirstInGroup && !copyTool ||
                    !this.DesignMode && this.toolBeingDragged.IsFirstInGroupResolved && !copyTool ) &&
                    holdOldToolCollection != null )
                {
                    // In design mode the instance property itself is changed. At run time only the
                    // customized override is set.
                    if (this.DesignMode)
                        this.toolBeingDragged.InstanceProps.IsFirstInGroup = false;
                    else
                        this.toolBeingDragged.CustomizedIsFirstInGroup = DefaultableBoolean.False;

                    int index = holdOldToolCollection.IndexOf(this.toolBeingDragged); 

                    // The group start passes to the next tool. If the dragged tool is last, no
                    // tool takes it.
                    if (index + 1 < holdOldToolCollection.Count )
                    {
                        if (this.DesignMode)
                            holdOldToolCollection[index + 1].InstanceProps.IsFirstInGroup = true;
                        else
                            holdOldToolCollection[index + 1].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                    }
                }

                if ( this.ToolDragPointInfo.VToolContainingInsertionPoint != null &&
                     !this.ToolDragPointInfo.IsOverNoDropZone )
                {
                    bool drawInsertionPointAtFarEnd =
                        this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;
                    
                    ToolsCollectionBase newToolCollection = 
                        this.ToolDragPointInfo.VToolContainingInsertionPoint.ParentCollection;

                    // The drop index is the target tool's index. For a new-tool placeholder or a
                    // non-tool target it is Count, which appends. Dropping on the far side of the
                    // target adds one, so target index 3 with the far-end insertion point gives 4.
                    int newPos = 
                        this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool &&
                        !(this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool is
                         NewToolPlaceHolderTool)
                        ? newToolCollection.IndexOf(this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool)
                        : newToolCollection.Count;

                    if ( drawInsertionPointAtFarEnd )
                        ++newPos;

                    // Don't allow a menu tool to be dropped on its self.
                    //
                    if ( ( !( this.ToolBeingDragged is PopupMenuTool ) ||
                            ((PopupMenuTool)this.ToolBeingDragged).Tools != newToolCollection ) &&
                         newToolCollection != null )
                    {
                        if ( holdOldToolCollection == newToolCollection )
                        {
                            // Example: in [A,B,C,D], dragging A (oldIndex 0) to just before D
                            // (newPos 3) gives moveIndex 2. Once A is taken out, index 2 is the
                            // slot before D. For a tool that does not allow multiple instances,
                            // copyTool is forced to false below, so it is always reordered and
                            // never duplicated.
                            int oldIndex = holdOldToolCollection.IndexOf(this.toolBeingDragged);

                            // If the new position is after the element that we are dragging, we
                            // want to subtract one from the destination index since we will be
                            // removing the tool from its old position first.
                            //
                            int moveIndex = 
                                oldIndex < newPos ? newPos - 1 : newPos;

                            // Always move a tool that can only appear once in its collection
                            //
                            if (!this.toolBeingDragged.AllowMultipleInstancesResolved )
                                copyTool = false;

							// When dragging on a menu, the button group may not necessarily
							// be preserved. Also, the button group no longer exists after
							// repositioning which causes problems when deleting/reinserting
							// the tool without resetting the button group. Since there isn't
							// a ptoperty to support setting the button group of a tool, we'll
							// do this manually.
							//
							ToolBase targetTool = this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool;
							if (targetTool != null)
							{
								string targetGroup = targetTool.InstanceProps.ButtonGroup;
								string sourceGroup = this.toolBeingDragged.InstanceProps.ButtonGroup;

								// The comparison ignores case, so groups that differ only in case
								// are left alone.
								if (String.Compare(targetGroup, sourceGroup, true) != 0)
									this.toolBeingDragged.InstanceProps.ButtonGroup = targetGroup;
							}

                            if ( !copyTool )
                                holdOldToolCollection.ChangeIndexOf(this.toolBeingDragged, moveIndex);
                            else
                                // Support cloning by calling InternalInsertAt
                                //
                                newToolCollection.InternalInsertAt(this.toolBeingDragged, newPos, false);

                            // Event stuff.
                            //
                            dragPerformed = true;

                            dragAction = 
                                copyTool ? ToolDragAction.Copy : ToolDragAction.Move;

                            // For a copy, the new entry at newPos is reported and selected, not
                            // the original.
                            toolToSelect = 
                                copyTool ? newToolCollection[newPos] : this.toolBeingDragged;

                            if ( this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool &&
                                 !this.ToolDragPointInfo.DrawInsertionPointAtFarEnd &&
                                 this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.IsFirstInGroupResolved )
                            {
                                // Set IsFirstInGroup appropriately.
                                //
                                if (this.DesignMode)
                                {
                                    // The dropped tool takes over the group start from the target
                                    // it was placed in front of.
                                    newToolCollection[moveIndex].InstanceProps.IsFirstInGroup = true;
                                    this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.InstanceProps.IsFirstInGroup = false;
                                }
                                else
                                {
                                    newToolCollection[moveIndex].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                                    this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
                                }
                            }

                            // Refresh the old dropdown.
                            //
                            RefreshToolCollectionDropDownContents(holdOldToolCollection);
                            this.ToolBeingCustomized = newToolCollection[ copyTool ? newPos : moveIndex ];
                        }
                        else
                        {
                            // Inserts into a different collection. If the insert throws, the
                            // message is shown and nothing else changes. Then dragPerformed stays
                            // false and no AfterToolDragEnd is fired. On success newPos becomes
                            // the index the insert returns.
                            bool OKToInsert = true;
                            try
                            {
								// Support cloning by calling InternalInsertAt
								//
								newPos = newToolCollection.InternalInsertAt(this.toolBeingDragged, newPos, false);
							}
                            catch (Exception ex)
                            {
                                OKToInsert = false;
                                System.Windows.Forms.MessageBox.Show(
                                    ex.Message,
                                    SR.GetString("DragToolErrorTitle"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                            }

                            if ( OKToInsert )
                            {
                                // Event stuff.
                                //
                                dragPerformed = true;

                                dragAction = 
                                    copyTool ? ToolDragAction.Copy : ToolDragAction.Move;

                                toolToSelect = 
                                    newToolCollection[newPos];

                                if ( this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool &&
                                     !this.ToolDragPointInfo.DrawInsertionPointAtFarEnd &&
                                     this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.IsFirstInGroupResolved )
                                {
                                    // Set IsFirstInGroup appropriately.
                                    //
                                    if (this.DesignMode)
                                    {
                                        newToolCollection[newPos].InstanceProps.IsFirstInGroup = true;
                                        this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.InstanceProps.IsFirstInGroup = false;
                                    }
                                    else
                                    {
                                        newToolCollection[newPos].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                                        this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
                                    }
                                }

                                // Refresh the new dropdown.
                                //
                                RefreshToolCollectionDropDownContents(newToolCollection);

                                this.ToolBeingCustomized = newToolCollection[newPos];

                                // Copy the button group as well
                                ToolBase tool = this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool;
                                if ( tool != null )
                                {
                                    string targetGroup = tool.InstanceProps.ButtonGroup;
                                    string sourceGroup = this.ToolBeingCustomized.InstanceProps.ButtonGroup;
        
                                    if ( String.Compare(targetGroup, sourceGroup, true) != 0 )
                                        this.ToolBeingCustomized.InstanceProps.ButtonGroup = targetGroup;
                                }

                                // Remove the original old tool.
                                //
                                if ( !copyTool && holdOldToolCollection != null && 
                                     this.toolBeingDragged.AllowMultipleInstancesResolved )
                                {
                                    // Use the helper and have it not to fire events yet.
                                    //
                                    holdOldToolCollection.RemoveHelper( this.toolBeingDragged, false, true );

                                    // Refresh the old dropdown.
                                    //
                                    RefreshToolCollectionDropDownContents(holdOldToolCollection);
                                }
                            }
                        }
                    }
                }
                else if ( !this.toolDragIsPending )
                {
                    // Only a real drag released away from any insertion point removes the tool. A
                    // Ctrl drop or a root tool leaves everything unchanged, and so does a release
                    // that never left the pending area.
                    if ( copyTool == false && holdOldToolCollection != null )
                    {
                        // Event stuff.
                        //
                        dragPerformed = true;

                        dragAction = ToolDragAction.Remove;
       
                        toolToSelect = this.toolBeingDragged;

                        // Now do the actual operation.
                        //
                        holdOldToolCollection.RemoveHelper( this.toolBeingDragged, false, true );

                        // Refresh the old dropdown.
                        //
                        RefreshToolCollectionDropDownContents(holdOldToolCollection);
                    }
                }
            }

            // Dragged item is no longer attached
            if (this.toolBeingDragged.ParentCollection == null && this.Customizing && this.CustomizeDialog != null )
				this.CustomizeDialog.OnNewCustomizeToolSelected(null, Control.MousePosition);


            // Lastly, clear the drag state variables.
            //
            this.toolBeingDragged = null;
            this.toolDragPointInfo = null;
            // This must be read before the flag is reset. DragItemStart only goes to the
            // customizer once the mouse leaves the pending area, so DragItemEnd is sent only in
            // that case. A press and release that never left the pending area instead ends
            // customize mode when the quick customizer is showing.
            bool notifyCustomizerEndDrag = !this.toolDragIsPending;
            this.toolDragIsPending = false;

            this.SetCustomizeDialogCapture(false);

            if (notifyCustomizerEndDrag)
            {
                if (this.Customizing && this.CustomizeDialog != null)
                    this.CustomizeDialog.DragItemEnd(DragItemType.Tool);
            }
            else
            {
                if (this.Customizing && this.CustomizeDialog is Infragistics.Win.UltraWinToolbars.Design.QuickToolCustomizer)
                    this.ExitCustomizeMode(this.CustomizeDialog);
            }
            
            // Fire an AfterToolDrag event.
            //
            if (dragPerformed)
            {
                // Fired only after all drag state is cleared, and only when a move, copy or remove
                // took place.
                AfterToolDragEventArgs evt = new AfterToolDragEventArgs(toolToSelect, dragAction);
                this.FireEvent(ToolbarEventIds.AfterToolDragEnd, evt);
            }
            this.DirtyChildElements();
        }


        /// <summary>
        /// Called when a toolbar drag operation begins.
        /// </summary>
        /// <param name="toolbar">toolbar dragged</param>
        /// <param name="toolbarDragOffset">offset</param>
        internal void OnDragToolbarBegin(UltraToolbar toolbar, Point toolbarDragOffset)
        {
            // Ignored on a disabled manager at run time. The designer can still drag.
            if (!this.Enabled && !this.DesignMode)
                return;

            // A null toolbar passes this check, but it is dereferenced just below, so callers must
            // pass a toolbar.
            if ( toolbar != null && !toolbar.CanBeDragged )
                return;

			// Location snapshots in every dock area are dropped before a new drag starts.
			if (null != this.dockAreas)
				for (int i=0; i<this.dockAreas.Length; i++)
				{
					if (null != this.dockAreas[i])
						this.dockAreas[i].ClearLocationSnaphot();
				}

			// If the dragged toolbar is a relative docked toolbar then we want to clear
			// its cache of hidden relative toolbars so when we determine which should
			// be visible they are recalculated.
			//
			toolbar.ClearRelativeHiddenToolbars();

            // Make sure this toolbar and form is active.
            //
            if ( !this.IsFormActiveInternal )
                this.ActivateFormInternal();

			// Done before the check for edit mode. If we are editing a tool
			// then we just want to cancel editing, not the entire drag operation.
			//
            this.InternalSetActiveTool(null, true, true, true);

            // If the active element is in edit mode, don't continue.
            //
            if ( this.IsInEditMode )
                return;

            // Keep track of the offset the mouse cursor was from the toolbar origin
            // so we can realign it when the capture begins.
            //
            this.toolbarDragOffset = toolbarDragOffset;
            this.toolbarBeingDragged = toolbar;

            // Set up some statics for calculating the drag rectangle - also
            // set the mouse capture values that will ensure the drag will
            // not turn on until a couple of pixels have been moved.
            //
            this.toolbarCapturePoint = Control.MousePosition;
            this.toolbarLastDragPoint = this.toolbarCapturePoint;
            this.originalCapturePoint = this.toolbarCapturePoint;
            // A docked toolbar stays pending until the mouse moves past the threshold. A floating
            // one starts dragging at once and fires the start notification at the end of this
            // method.
            this.toolbarDragTypeFourWay = true;

            // If the toolbar is floating, any drag will do. Don't put into drag
            // pending mode.
            //
            if ( toolbar.DockedPosition != DockedPosition.Floating )
                this.toolbarDragTypePending = true;
            else
                this.toolbarDragTypePending = false;

            // Lets the start notification be sent only once per drag.
            this.toolbarDragStartDragEventFired = false;

            // See if the toolbar was already floating. If so,
            // make sure it's topmost.
            //
            this.floatingWindowBeingDragged = this.GetFloatingWindow(toolbar);

			if (this.Customizing && this.customizeDialog != null)
				SetCustomizeDialogCapture(true);

            if ( this.floatingWindowBeingDragged != null )
                this.floatingWindowBeingDragged.OnFloatingToolbarFadeTimer();

            // Set the mouse icon.
            //
            Cursor.Current = Cursors.SizeAll;

            // Remove all controls (including this toolbar) from the dock area.
            UltraToolbarsDockArea dockArea = this.GetToolbarDockArea(toolbar);
            // Controls are taken out of the dock area before the drag, the toolbar included.
            if (dockArea != null)
                dockArea.ReparentContainedControls(toolbar, true);

            // Originally, this toolbar was inside another dock area while capturing. 
            // Cache the target position of the toolbar in the docked row (in the 
            // current dock area). This way if the drop turns out to be back the original
            // dock area, targetPosition will be used, thus preserving the horizontal 
            // location or row order of the toolbar.
            //
            if ( toolbar.DockedPosition != DockedPosition.Floating )
                this.holdToolbarTargetPositionInDockRow = toolbar.TargetPositionInDockedRow;
            else
                this.holdToolbarTargetPositionInDockRow = -1;

            // Turn on the drag mode now, if we are not in pending mode.
            // Otherwise do not fire the event until we have moved past the
            // threshhold area.
            //
            if ( !this.toolbarDragTypePending )
                this.NotifyToolbarDragStart();
        }

        internal void OnDragToolbarMove()
        {
            // The previous flag value is restored rather than cleared, so nested calls leave it as
            // they found it. Graphics caching is always ended in the finally block, matching the
            // begin.
            bool oldIsInOnDragToolbarMove = this.isInOnDragToolbarMove;
            this.isInOnDragToolbarMove = true;
            try
            {
				Infragistics.Win.DrawUtility.BeginGraphicsCaching();

                OnDragToolbarMoveHelper();
			}
			finally
			{
                this.isInOnDragToolbarMove = oldIsInOnDragToolbarMove;

				// Stop caching the graphics.
				Infragistics.Win.DrawUtility.EndGraphicsCaching();
			}                       
        }

        /// <summary>
        /// With the Conditional attribute, calls and their arguments are compiled out of builds
        /// without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
		private void VerifyDockedRows()
		{
			if (this.dockAreas == null)
				return;

			foreach (UltraToolbarsDockArea dockArea in this.dockAreas)
			{
				if (dockArea != null)
				{
					int visibleCount = 0;
					foreach (UltraToolbar tbr in this.Toolbars)
					{
						if (tbr.VisibleResolved && tbr.DockedPosition == dockArea.DockedPosition)
							visibleCount += 1;
					}

					int totalRowTbrCount = 0;
					foreach (DockRow thisRow in dockArea.DockRows)
						totalRowTbrCount += thisRow.Toolbars.Count;
				}
			}
        }

		/// <summary>
		/// Like VerifyDockedRows, calls to this exist only in DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		private void OutputDockedRowState(string message)
		{
			if (this.dockAreas == null)
				return;

			foreach (UltraToolbarsDockArea dockArea in this.dockAreas)
			{
				int visibleCount = 0;
				foreach (UltraToolbar tbr in this.Toolbars)
				{
					if (tbr.DockedPosition == dockArea.DockedPosition)
						visibleCount += 1;
				}

				for (int m = 0; m < dockArea.DockRows.Count; m++)
				{
					DockRow dockedRow = dockArea.DockRows[m] as DockRow;

					foreach (UltraToolbar tbr in dockedRow.Toolbars)
					{
					}

					Rectangle[] rows = dockedRow.CachedToolbarPositions;

					for (int k = 0; k < rows.Length - 1; k++)
					{
					}
				}
			}
        }
        #endregion Public ( public accessable - NOT defined as public ) 
    }
}
