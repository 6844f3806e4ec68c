/*
 * Handles several grid actions: confirming deletes, hiding rows, entering the grid from the
 * keyboard, switching back to user-defined sorting, focusing a bullet and changing fonts or
 * indents. Most changes reach the data model as control-changed events. When several go out
 * together, they are wrapped in batch start and end events. FontStyleChangeSelection instead
 * builds update commands and runs them as one CommandGroup through CommandManager. ActiveColumn,
 * ActiveRowId and ActivateCell are set by StoreActiveCell, ChangeItemIndent and
 * ActivateBulletEditor before ActivateStoredCell is called, so the active cell can be brought back
 * after the grid changes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Commands;

namespace TalraBex.ControlLib.Grid
{

    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, TalraBex.ControlLib.ITextPasteTarget
    {

        /// <summary>
        /// Virtual hook that gets the object being deleted and the full set being deleted. Unless a
        /// derived grid overrides it, it approves the deletion by returning true.
        /// </summary>
        protected virtual bool FinaliseDelete(DataObjectBase xiObjectToDelete, DataObjectBase[] xiAllObjectsToDelete)
        {
            return true;
        }
        #region Confirm Deletes
        protected virtual bool ConfirmDelete(bool xiHasBeenExported)
        {

            // Passes an empty suffix, so the dialog caption is the cached string alone.
            return ConfirmDelete(xiHasBeenExported, "");
        }

        protected bool ConfirmDelete(bool xiHasBeenExported, string xiAppendText)
        {
            // By default, this method, should just show the confirmation
            // text box, and return the user response.  If the user doesn't
            // confirm, or if they cancel, then return false.
            // If they do confirm, then return true.

            bool confirmed = true;
            // Default texts, used when none of the items has been exported.
            string mbText = StringCache.Instance.GetString("MessageBoxConfirmDeleteTextTag");
            string mbTitle = StringCache.Instance.GetString("MessageBoxConfirmDeleteCaptionTag");

            if (xiHasBeenExported)
            {
                // In the exported case both strings are replaced. Their order in the dialog
                // constructor also differs from the plain branch below; in both branches
                // xiAppendText is joined to mbTitle.
                mbTitle = StringCache.Instance.GetString("MessageBoxConfirmExportedDeleteTextTag");
                mbText =StringCache.Instance["MessageBoxConfirmDeleteExportTag"];
                // Three-way dialog saved under its own suppression key. Only Cancel stops the
                // delete: Yes and No both confirm it, and differ only in what happens to the
                // exported email-client entries.
                TalraBex.Common.MessageBox.SuppressibleMessageBox mb = new TalraBex.Common.MessageBox.SuppressibleMessageBox(mbTitle + xiAppendText, mbText, MessageBoxButtons.YesNoCancel, new DialogResult[] { DialogResult.Yes, DialogResult.No }, DialogResult.Cancel, "DeleteExportedItem");
                DialogResult result = mb.Show();

                if (result == DialogResult.Cancel)
                {
                    // Cancel returns false, and no entry IDs are collected or changed.
                    confirmed = false;
                }
                else
                {
                    // Someone's saying yes or no for deleting it from Outlook has well.
                    ArrayList itemEntryIDs = new ArrayList();
                    ArrayList lObjects = new ArrayList();
                    // Rows the user has selected in the grid come first. CurrentSelection(false)
                    // is used only when no row is selected.
                    if (mGrid.Selected.Rows.Count > 0)
                    {
                        foreach (UltraGridRow uRow in mGrid.Selected.Rows)
                        {
                            lObjects.Add(GetDataObjectFromRowIndex(uRow.Index));
                        }
                    }
                    else
                    {
                        lObjects.AddRange(CurrentSelection(false));
                    }
                    // Each item is cast to IProjectDataObjectBaseRO as the loop runs. An event
                    // adds its ID only if it was exported. An activity group adds its start and
                    // end IDs when each was exported, plus the ID of each non-null exported child
                    // event. Example: a group with only its start exported and two events, one of
                    // them exported, adds 2 IDs.
                    foreach (IProjectDataObjectBaseRO pdo in lObjects)
                    {
                        if (pdo is IEventRO && ((IEventRO)pdo).ExportedToOutlook)
                        {
                            itemEntryIDs.Add(((IEventRO)pdo).CurrentUserEntryID);
                        }
                        else if (pdo is IActivityGroupRO)
                        {
                            if (((IActivityGroupRO)pdo).ExportedStartToOutlook)
                            {
                                itemEntryIDs.Add(((IActivityGroupRO)pdo).CurrentUserStartEntryID);
                            }
                            if (((IActivityGroupRO)pdo).ExportedEndToOutlook)
                            {
                                itemEntryIDs.Add(((IActivityGroupRO)pdo).CurrentUserEndEntryID);
                            }
                            foreach (IEventRO ev in ((IActivityGroupRO)pdo).Events)
                            {
                                if (ev != null && ev.ExportedToOutlook)
                                {
                                    itemEntryIDs.Add(ev.CurrentUserEntryID);
                                }
                            }
                        }
                    }

                    // Yes removes the email-client entries now; No keeps their IDs with the
                    // project.
                    if (result == DialogResult.Yes)
                    {
                        // Yes removes each collected item from the email client straight away, one
                        // ID at a time.
                        foreach (string itemID in itemEntryIDs)
                        {
                            TalraBex.Common.Email.EmailIntegrationManager.Instance.DeleteItemByID(itemID);
                        }
                    }
                    else if (itemEntryIDs.Count > 0)
                    {
                        // No keeps the IDs by appending them to the project's DeletedItemEntryIDs.
                        // Nothing is sent when no IDs were collected.
                        string[] itemArray = TalraBex.DataModel.Interface.Instance.CurrentProject.DeletedItemEntryIDs;
                        int index = 0;
                        if (itemArray != null)
                        {
                            // Example: 3 stored IDs and 2 new ones give a 5-slot array. The old
                            // IDs fill slots 0 to 2, which leaves index at 3 for the loop below.
                            string[]exportedItems = new string[itemArray.Length + itemEntryIDs.Count];

                            foreach (string itemID in itemArray)
                            {
                                exportedItems[index] = itemID;
                                index++;
                            }
                            itemArray = exportedItems;
                        }
                        else
                        {
                            // With no stored IDs, index stays 0 and the array holds only the new
                            // IDs.
                            itemArray = new string[itemEntryIDs.Count];
                        }

                        foreach (string itemID in itemEntryIDs)
                        {
                            itemArray[index] = itemID;
                            index++;
                        }

                        // The project is not changed directly. The merged array is sent as a
                        // change event for the DeletedItemEntryIDs property, so the usual change
                        // path applies it.
                        FireOnControlChanged(this, new ControlChangedEventArgs(TalraBex.DataModel.Interface.Instance.CurrentProject, typeof(Project).GetProperty("DeletedItemEntryIDs"), itemArray));
                    }
                }
            }
            else
            {
                // Plain delete under the "DeleteItem" suppression key. Any result other than Yes
                // returns false.
                TalraBex.Common.MessageBox.SuppressibleMessageBox mb = new TalraBex.Common.MessageBox.SuppressibleMessageBox(mbText, mbTitle + xiAppendText, MessageBoxButtons.YesNo, new DialogResult[] { DialogResult.Yes }, DialogResult.No, "DeleteItem");
                if (mb.Show() != DialogResult.Yes)
                {
                    confirmed = false;
                }
            }
            return confirmed;
        }
        #endregion

        /// <summary>
        /// Cancel the current action that may be being peformed by the control.
        /// </summary>
        public override void CancelAction()
        {
            // Does nothing unless a cell is in edit mode and has an editor. The true, false
            // arguments force the editor out of edit mode without applying its pending value.
            if(mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                if(mGrid.ActiveCell.Editor != null)
                    mGrid.ActiveCell.Editor.ExitEditMode(true, false);
        }
                
        /// <summary>This hides the currently selected rows in the grid</summary>
        public override void HideSelection()
        {
            // A single dictionary that sets the hidden property to true is shared by every event
            // built below.
            ArrayList commands = new ArrayList();
            Hashtable hash = new Hashtable();
            hash.Add(ColumnHelper.GetHiddenProperty(), true);
            IDictionary propertyValues = hash;
            // Only objects whose type is the grid's row source type, or a subclass of it, are
            // hidden. Any other selected object is skipped.
            foreach (IProjectDataObjectBaseRO obj in CurrentSelection(false))
                if (obj.GetType() == ColumnHelper.RowDataSourceType() || obj.GetType().IsSubclassOf(ColumnHelper.RowDataSourceType()))
                    commands.Add(new ControlChangedEventArgs(obj, propertyValues));

            // Batch events are raised only when at least one object qualified, so an empty
            // selection raises nothing.
            if (commands.Count > 0)
            {
                FireOnBatchStart(this, new ControlBatchEventArgs());
                foreach (ControlChangedEventArgs command in commands)
                {
                    FireOnControlChanged(this, command);
                }
                FireOnBatchEnd(this, new ControlBatchEventArgs());
            }
        }
        #region ActionManager Methods

        public override void ReceiveFocus(bool xiStart)
        {
            // Focus is always taken. Cell activation follows only when the grid has rows.
            this.Focus();

            if (mGrid != null && mGrid.Rows != null && mGrid.Rows.Count != 0)
            {
                if (xiStart)
                {
                    // Entering from the start activates, in the first row, the band-0 column at
                    // visible position 0, then switches to edit mode.
                    foreach (UltraGridColumn col in mGrid.DisplayLayout.Bands[0].Columns)
                    {
                        if (col.Header.VisiblePosition == 0)
                        {
                            mGrid.GetRow(ChildRow.First).Cells[col].Activate();
                            mGrid.PerformAction(UltraGridAction.EnterEditMode);
                            break;
                        }
                    }
                }
                else
                {
                    UltraGridColumn rightMostCol = null;
                    int rightIndex = -1;
                    // Entering from the end picks the non-hidden column with the highest visible
                    // position. Example: positions 0, 1 and 2 with column 2 hidden gives column 1,
                    // activated in the last row.
                    foreach (UltraGridColumn col in mGrid.DisplayLayout.Bands[0].Columns)
                        if (col.Header.VisiblePosition > rightIndex && ! col.Hidden)
                        {
                            rightIndex = col.Header.VisiblePosition;
                            rightMostCol = col;
                        }

                    if (rightMostCol != null)
                    {
                        mGrid.GetRow(ChildRow.Last).Cells[rightMostCol].Activate();
                        mGrid.PerformAction(UltraGridAction.EnterEditMode);
                    }

                }
            }
        }

        public override PropertyInfo GetSortOrderProperty()
        {
            // Both property lookups are passed on to ColumnHelper, so the grid reports whatever
            // properties its column setup names.
            return ColumnHelper.GetUDSOProperty();
        }
        public override PropertyInfo GetHiddenProperty()
        {
            return ColumnHelper.GetHiddenProperty();
        }

        /// <summary>
        /// Change the ordering of the items back to user defined
        /// </summary>
        public override UpdateCommand ChangeToUserSort()
        {
            // The UpdateCommand is built against the control state and returned, not run here. It
            // sets SortOrder to the comparers for sorting by the user-defined sort property. It
            // also replaces ColumnSortOrder with a single ascending RowOrder entry, which drops
            // any column sorts.
            Hashtable propVals = new Hashtable();
            TalraBexCollectionComparer[] array = ((GridControlState) mControlState).ChangeControlSortOrder(mControlState.ControlType, ColumnHelper.RowDataSourceType(), new PropertyInfo[] { GetSortOrderProperty() }, true);
            propVals.Add(typeof(GridControlState).GetProperty("SortOrder"), array);
            PropertyInfo columnSortOrderProperty = typeof(GridControlState).GetProperty("ColumnSortOrder");
            GridControlState.ColumnSort[] sortOrder = new GridControlState.ColumnSort[1];
            sortOrder[0] = new GridControlState.ColumnSort(GridControlState.eColumnName.RowOrder, GridControlState.eSortOrder.Ascending);
            propVals.Add(columnSortOrderProperty, sortOrder);
            UpdateCommand command = new UpdateCommand(mControlState, propVals);
            return command;
        }


        public void ActivateBulletEditor(IBulletRO xiBulletToSelect)
        {
            // Need to activate the editor...
            ActivateCell = true;
            ActivateStoredCell();
            ActivateCell = false;

            // Make sure it is the right editor
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null && mGrid.ActiveCell.EditorResolved is Editors.Bullet.BulletCollectionEditor)
            {
                Editors.Bullet.BulletCollectionEditor cell = (Editors.Bullet.BulletCollectionEditor)mGrid.ActiveCell.EditorResolved;
                
                // The bullet box is taken from the editor before edit mode is left and entered
                // again, and that same control is then focused.
                BulletBox.BulletBoxControl bb = cell.BulletBoxEditor;

                cell.ExitEditMode(true, true);
                mGrid.PerformAction(UltraGridAction.EnterEditMode);

                bb.Focus();

                // The cursor goes to the start of the line given by the bullet's SortOrder (offset
                // 0).
                bb.SetCursorPosition(xiBulletToSelect.SortOrder, 0);

                SetSelectionChanged();
            }
        }

        #endregion

        public void StoreActiveCell()
        {

            // Records the column and row of the active cell for later use. The code expects
            // ActiveRow to be set whenever ActiveCell is. It also expects the row object to have a
            // public Id property of type int; the cast throws otherwise.
            if (mGrid.ActiveCell != null)
            {

                ActiveColumn = ColumnHelper.ColumnEnumFromString(mGrid.ActiveCell.Column.Key);
                IProjectDataObjectBaseRO pdo = GetDataObjectFromRowIndex(mGrid.ActiveRow.Index);
                PropertyInfo id = pdo.GetType().GetProperty("Id");
                ActiveRowId = (int)id.GetValue(pdo, null);
            }
        }
        #region Font Manipulation Overrides

        /// <summary>
        /// Changes the font and colour of the current selection.
        /// </summary>
        public override void FontChangeSelection(Font xiNewFont, Color xiNewColour, bool xiApplyToAll)
        {
            Trace.Write(eTraceLevel.Progress, "Entry: GridBase.FontChangeSelection()");

            // Bullet editors in the active cell's column handle the change themselves. Otherwise
            // the change is applied row by row.
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.Column.Editor is Editors.Bullet.BulletCollectionEditor)
            {
                ((Editors.Bullet.BulletCollectionEditor)mGrid.ActiveCell.Column.Editor).FontChangeSelection(xiNewFont, xiNewColour);
            }
            else if (mGrid.ActiveCell != null && mGrid.ActiveCell.Column.Editor is Editors.Bullet.BulletEditor)
            {
                ((Editors.Bullet.BulletEditor)mGrid.ActiveCell.Column.Editor).FontChangeSelection(xiNewFont, xiNewColour);
            }
            else if (mGrid.ActiveRow != null)
            {
                Selected selectedRows = mGrid.Selected;
                FireOnBatchStart(this, new ControlBatchEventArgs());

                // Each selected row sends Font and Colour changes for its bullets: an event's
                // description, every bullet of an activity group, or every bullet in an action
                // point's issue. Objects of other types are skipped.
                foreach (UltraGridRow row in selectedRows.Rows)
                {
                    IProjectDataObjectBaseRO pdobj = GetDataObjectFromRowIndex(row.Index);
                    if (pdobj is IEventRO)
                    {
                        IBulletRO bullet = ((IEventRO)pdobj).Description;
                        if (bullet != null)
                        {
                            ListDictionary propVals = new ListDictionary();
                            propVals.Add(typeof(Bullet).GetProperty("Font"), xiNewFont);
                            propVals.Add(typeof(Bullet).GetProperty("Colour"), xiNewColour);
                            FireOnControlChanged(this, new ControlChangedEventArgs(bullet, propVals));
                        }
                    }
                    else if (pdobj is IActivityGroupRO)
                    {
                        // The loop casts to the concrete ActivityGroup, which exposes Bullets; the
                        // IActionPointRO branch below does the same with ActionPoint.
                        foreach (Bullet bullet in ((ActivityGroup)pdobj).Bullets)
                        {
                            ListDictionary propVals = new ListDictionary();
                            propVals.Add(typeof(Bullet).GetProperty("Font"), xiNewFont);
                            propVals.Add(typeof(Bullet).GetProperty("Colour"), xiNewColour);
                            FireOnControlChanged(this, new ControlChangedEventArgs(bullet, propVals));
                        }
                    }
                    else if (pdobj is IActionPointRO)
                    {
                        foreach (Bullet bullet in ((ActionPoint)pdobj).Issue.Bullets)
                        {
                            ListDictionary propVals = new ListDictionary();
                            propVals.Add(typeof(Bullet).GetProperty("Font"), xiNewFont);
                            propVals.Add(typeof(Bullet).GetProperty("Colour"), xiNewColour);
                            FireOnControlChanged(this, new ControlChangedEventArgs(bullet, propVals));
                        }
                    }
                }
                // The batch is closed and the grid repainted even when no rows were selected.
                FireOnBatchEnd(this, new ControlBatchEventArgs());
                mGrid.Refresh();
            }
            Trace.Write(eTraceLevel.Progress, "Exit: GridBase.FontChangeSelection()");
        }

        /// <summary>
        /// Performs the action of creating the commands to send to the data
        /// model to change the font styles of the bullets in the grid.
        /// </summary>
        /// <param name="xiStyleChange">An indication of the point of which style to change</param>
        public override void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            Trace.Write(eTraceLevel.Progress, "Entry: GridBase.FontStyleChangeSelection()");
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.Column.Editor is Editors.Bullet.BulletCollectionEditor)
            {
                ((Editors.Bullet.BulletCollectionEditor)mGrid.ActiveCell.Column.Editor).FontStyleChangeSelection(xiStyleChange, xiNewColour);
            }
            else if (mGrid.ActiveCell != null && mGrid.ActiveCell.Column.Editor is Editors.Bullet.BulletEditor)
            {
                ((Editors.Bullet.BulletEditor)mGrid.ActiveCell.Column.Editor).FontStyleChangeSelection(xiStyleChange, xiNewColour);
            }
            else
            {
                // Unlike FontChangeSelection, this path builds UpdateCommands and runs them
                // together as one CommandGroup through CommandManager, rather than raising change
                // events.
                ArrayList commands = new ArrayList();

                foreach (IProjectDataObjectBaseRO projectObj in CurrentSelection(false))
                {
                    // A bullet whose Parent is null gets no command. An ActionPoint adds one
                    // command for each of its issue bullets.
                    if (projectObj is IBulletRO)
                    {
                        if (((IBulletRO)projectObj).Parent != null)
                        {
                            commands.Add(CreateFontUpdateCommand((IBulletRO)projectObj, xiStyleChange, xiNewColour));
                        }
                    }
                    else if (projectObj is ActionPoint)
                    {
                        BulletCollection actionPointIssueBullets = ((ActionPoint)projectObj).IssueBullets;
                        foreach (IBulletRO bullet in actionPointIssueBullets)
                        {
                            commands.Add(CreateFontUpdateCommand(bullet, xiStyleChange, xiNewColour));
                        }
                    }
                    else if (projectObj is IEventRO)
                    {
                        IBulletRO bullet = ((IEventRO)projectObj).Description;
                        // A null description, or one without a parent, is skipped.
                        if (bullet != null && bullet.Parent != null)
                        {
                            commands.Add(CreateFontUpdateCommand(bullet, xiStyleChange, xiNewColour));
                        }
                    }
                }

                // The CommandGroup is run only if at least one command was built.
                if (commands.Count > 0)
                {
                    CommandGroup cmdGrp = new CommandGroup(commands);
                    CommandManager.Instance.ExecuteCommand(cmdGrp);
                }
            }
            Trace.Write(eTraceLevel.Progress, "Exit : GridBase.FontStyleChangeSelection()");
        }

        private CommandBase CreateFontUpdateCommand(IBulletRO xiBullet, eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            // Builds an UpdateCommand from the bullet's current font, with one change applied.
            ListDictionary fontValues = new ListDictionary();

            Font f = xiBullet.Font;
            FontStyle style = f.Style;
            float size = f.Size;

            switch (xiStyleChange)
            {
                case eFontStyleChange.Bold:
                    // Adding a style ORs its flag in. Removing one ANDs with a mask of the other
                    // two flags, which also clears any Strikeout. Example: Bold|Underline with
                    // NotBold becomes Underline.
                    style |= FontStyle.Bold;
                    break;
                case eFontStyleChange.NotBold:
                    FontStyle fsNotBold = FontStyle.Italic | FontStyle.Underline;
                    style &= fsNotBold;
                    break;
                case eFontStyleChange.Italic:
                    style |= FontStyle.Italic;
                    break;
                case eFontStyleChange.NotItalic:
                    FontStyle fsNotItalic = FontStyle.Bold | FontStyle.Underline;
                    style &= fsNotItalic;
                    break;
                case eFontStyleChange.NotUnderline:
                    FontStyle fsNotUnderline = FontStyle.Bold | FontStyle.Italic;
                    style &= fsNotUnderline;
                    break;
                case eFontStyleChange.Underline:
                    style |= FontStyle.Underline;
                    break;
                case eFontStyleChange.Colour:
                    // For a colour change, the colour goes into the command next to an unchanged
                    // Font value.
                    fontValues.Add(xiBullet.GetType().GetProperty("Colour"), xiNewColour);
                    break;
                case eFontStyleChange.Increment:
                    // The size grows by 1 only while it is below 24. Example: 23.5 becomes 24.5,
                    // while 24 stays 24.
                    if (size < 24.0)
                        size++;
                    break;
                case eFontStyleChange.Decrement:
                    // The size shrinks by 1 only while it is above 6. Example: 6.5 becomes 5.5,
                    // while 6 stays 6.
                    if (size > 6.0)
                        size--;
                    break;
            }

            // A new Font is always built from the name, size and style, so every command sets
            // Font, even a colour-only change.
            Font fn = new Font(f.Name, size, style);
            fontValues.Add(xiBullet.GetType().GetProperty("Font"), fn);

            return new UpdateCommand(xiBullet, fontValues);
        }
        #endregion Font Manipulation Overrides

        #region Key & Mouse Event Overrides
        public override void ChangeItemIndent(eChangeIndent xiIndent)
        {

            Trace.Write(eTraceLevel.Progress, "Entry: GridBase.ChangeItemIndent()");

            // Records the active column and the row's Id so the cell can be restored after the
            // indent change and repaint. Only events and activity groups update ActiveRowId; other
            // row types keep its earlier value.
            if (mGrid.ActiveRow != null && mGrid.ActiveCell != null && mGrid.ActiveCell.Column != null)
            {
                IProjectDataObjectBaseRO pdo = GetDataObjectFromRowIndex(mGrid.ActiveRow.Index);



                if (pdo is IEventRO)
                    ActiveRowId = ((IEventRO)pdo).Id;
                else if (pdo is IActivityGroupRO)
                    ActiveRowId = ((IActivityGroupRO)pdo).Id;

                ActiveColumn = ColumnHelper.ColumnEnumFromString(mGrid.ActiveCell.Column.Key);


                ActivateCell = true;

            }
            // A bullet editor that is in edit mode changes the indent itself. Otherwise the base
            // class changes it on the selected items.
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode && mGrid.ActiveCell.EditorResolved is Editors.Bullet.BulletEditor)
            {
                Editors.Bullet.BulletEditor beditor = mGrid.ActiveCell.EditorResolved as Editors.Bullet.BulletEditor;
                beditor.ChangeIndentLevel(xiIndent);
                mGrid.Refresh();
            }
            else
            {
                base.ChangeItemIndent(xiIndent);
                mGrid.Refresh();
            }
            // Runs in every case, bringing back the cell recorded above after the repaint.
            ActivateStoredCell();
            Trace.Write(eTraceLevel.Progress, "Exit : GridBase.ChangeItemIndent()");
        }
        #endregion

        #region Drag & Drop
        public override void AddObjectRequested(System.Drawing.Point xiPosition, IProjectDataObjectBaseRO xiItemToAdd)
        {
            Trace.Write(eTraceLevel.Progress, "Entry: GridBase.AddObjectRequested()");
            // The dropped object must be of the row source type, or a subclass, and the grid must
            // accept it. Anything else is ignored silently.
            if (xiItemToAdd.GetType() == ColumnHelper.RowDataSourceType() || xiItemToAdd.GetType().IsSubclassOf(ColumnHelper.RowDataSourceType()))
            {
                // 1. figure out what row they dropped it on

                if (CanAcceptObject((ProjectDataObjectBase)xiItemToAdd))
                {
                    // PointToClient converts the drop point from screen coordinates to grid
                    // coordinates, which PerformAdd uses to find where the object goes.
                    Point positionInGrid = mGrid.PointToClient(new Point(xiPosition.X, xiPosition.Y));

                    PerformAdd(xiItemToAdd, positionInGrid.X, positionInGrid.Y);
                }
            }
            Trace.Write(eTraceLevel.Progress, "Exit : GridBase.AddObjectRequested()");
        }
        #endregion

    }
}
