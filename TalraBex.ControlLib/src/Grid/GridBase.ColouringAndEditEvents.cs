/*
 * Keeps an Infragistics grid's rows, colours, selection and edits in step with the project data
 * objects behind each row. Cell edits reach mDataSource_CellDataUpdated, which only queues change,
 * complex or bullet update events in mUpdatesToMake. CommitChanges later sends the whole queue
 * between batch start and batch end events; it is called when another cell is activated and when
 * edit mode ends with focus outside the grid. mGrid_BeforeCellActivate records the target row Id
 * and column while updates are pending, and CommitChanges uses or resets that record afterwards.
 * Selection is rebuilt in two steps: mGrid_BeforeSelectChange clears or prunes the tracked rows,
 * then mGrid_AfterSelectChange adds every row the grid now has selected.
 */
using System;
using System.Collections;
using System.ComponentModel;

using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using ILOG.Views;

using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid
{
    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
    {
        protected void SizeRow(Infragistics.Win.UltraWinGrid.UltraGridRow xiRow)
        {
            // The stored height is looked up by the row's data object Guid, so it follows the
            // object, not its position in the grid.
            ProjectDataObjectBase lDataObject = (ProjectDataObjectBase)GetDataObjectFromRowIndex(xiRow.Index);
            if (lDataObject != null)
            {
                // Hashtable's indexer gives null for a missing key, so rows with no stored height
                // keep their current height.
                object lObject = mRowHeightHash[lDataObject.Guid];
                if (lObject != null)
                {
                    // Unboxing needs the entry to be a boxed float; any other stored type throws
                    // InvalidCastException.
                    float lRowHeight = (float)lObject;
                    // The stored value is a fraction of the slide height, so it is rescaled and
                    // rounded to whole pixels, e.g. 0.05 × 600 = 30 pixels.
                    xiRow.Height = (int)Math.Round(lRowHeight * ResizeLib.ResizeManager.SlideSize.Height, 0);
                }
            }
        }

        public override void FitDataToSpaceAvailable()
        {
            //Don't do the following calc if we are displaying the cursor pages ...
            if (!mIsPaginationGrid && mPageNumber != mTotalPageNumber)
            {
                // Space the rows can fill is the grid control's height less the header height.
                int lControlHeight = ((Control)mGrid).Height - HeaderHeight();
                int lCalculateHeight = 0;

                // Original heights are kept by row index so each row's share is worked out from
                // its starting height, even after earlier rows have changed.
                Hashtable lHash = new Hashtable();

                foreach (UltraGridRow lRow in mGrid.Rows)
                {
                    lCalculateHeight += lRow.Height;
                    // Hashtable.Add throws on a duplicate key, so this relies on each row in
                    // mGrid.Rows having its own index.
                    lHash.Add(lRow.Index, lRow.Height);
                }

                //Expand rows to require space ...
                int lTotalPixelsDifference = lControlHeight - lCalculateHeight;
                // One extra pixel is added to the target for each boundary between rows, so 3 rows
                // add 2 pixels.
                lTotalPixelsDifference += mGrid.Rows.Count - 1;
                int lPixelsRemaining = lTotalPixelsDifference;
                int lPixelDifference = 0;
                int lPixelsApplied = 0;
                // lModifier sets the direction: +1 grows rows, -1 shrinks them. Pixel counts stay
                // positive in both cases.
                int lModifier = 1;

                //If negative modify the values and set modifier to move upwards ...
                if (lTotalPixelsDifference < 0)
                {
                    lTotalPixelsDifference = Math.Abs(lTotalPixelsDifference);
                    lPixelsRemaining = lTotalPixelsDifference;
                    lModifier = -1;
                }

                foreach (UltraGridRow lRow in mGrid.Rows)
                {
                    lRow.Height = (int)lHash[lRow.Index];
                    // Each row takes the remaining pixels in proportion to its share of the height
                    // not yet handled, rounded up. With 100 px available and three 20 px rows, the
                    // target is 40 + 2 = 42, so each row gets ceil(42×20/60)=14, then
                    // ceil(28×20/40)=14, then ceil(14×20/20)=14, giving three 34 px rows.
                    lPixelDifference = (int)Math.Ceiling(lPixelsRemaining * ((float)lRow.Height / lCalculateHeight));

                    // Rounding up can go past the target, so the last share is cut to exactly what
                    // is still owed.
                    if (lPixelDifference + lPixelsApplied > lTotalPixelsDifference)
                    {
                        lPixelDifference = lTotalPixelsDifference - lPixelsApplied;
                    }

                    lRow.Height += lPixelDifference * lModifier;
                    // The count of applied pixels is read back from the height the row reports
                    // after assignment, not from the requested amount.
                    lPixelsApplied += (lRow.Height - (int)lHash[lRow.Index]) * lModifier;
                    // The row's original height leaves the denominator, so the next share is
                    // worked out from the rows still to come.
                    lCalculateHeight -= (int)lHash[lRow.Index];
                    lPixelsRemaining = lTotalPixelsDifference - lPixelsApplied;

                    // Once the target is met, later rows keep their current heights.
                    if (lPixelsApplied >= lTotalPixelsDifference)
                        break;

                    lRow.Refresh(RefreshRow.FireInitializeRow);
                }
                // A full grid refresh follows the per-row refreshes.
                mGrid.Refresh();
            }
        }

        public void UpdateGridSelection()
        {
            // Runs only for a non-pagination grid with at least one tracked selected row.
            if (SelectedRows != null && SelectedRows.Count > 0 && !mIsPaginationGrid)
            {
                //This will throw an exception if we select a range and try to move the range to a different
                //part of the grid (The underlying row collection gets changed and we try to update it ...
                try
                {
                    FireRowUpdateRequired(true);
                    SetSelectionChanged();
                }
                catch (InvalidOperationException lException)
                {
                    // An InvalidOperationException from the update is written to the console and
                    // not passed on.
                    Console.Write(lException);
                }
            }
        }

        /// <summary>
        /// Plain accessor for the mRestoreUDSOEnabled field.
        /// </summary>
        public bool RestoreUDSOEnabled
        {
            get { return mRestoreUDSOEnabled; }
            set { mRestoreUDSOEnabled = value; }
        }

        /// <summary>
        /// Plain accessor for the mUDSOSaved field.
        /// </summary>
        public bool UDSOSaved
        {
            get { return mUDSOSaved; }
            set { mUDSOSaved = value; }
        }

        /// <summary>
        /// Sets each cell's back and fore colour from the grid's control state. It combines
        /// alternating row bands, alternating column colours, activity group colours and colours
        /// set for single columns, in that order, so later rules override earlier ones. Pagination
        /// grids and grids with no GridControlState are not coloured.
        /// </summary>
        protected void ColourGrid()
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.ColourGrid()");

            if (mIsPaginationGrid)
            {
                return;
            }

            GridControlState lState = mControlState as GridControlState;

            Color lColour = Color.Empty;
            Color lTextColour = Color.Empty;

            // Interim housekeeping to allow rows to be grouped by a Column. To Be Yanked ..
            SortedColumnsCollection lSortedColumns = mGrid.DisplayLayout.Bands[0].SortedColumns;
            // With no sort applied, the first column of band 0 decides where row bands change.
            UltraGridColumn lColumnRef = (lSortedColumns.Count > 0) ? lSortedColumns[0] : mGrid.DisplayLayout.Bands[0].Columns[0];

            object lRefValue = null;
            object lLastValue = null;
            // lColour1 and lColour2 swap at each new group, and lColour2 is the row colour used.
            // The first row always starts a group, so it is drawn in SecondHighlightRow.
            Color lColour1 = ConfigLibrary.CustomSettings.Colours.SecondHighlightRow;
            Color lColour2 = ConfigLibrary.CustomSettings.Colours.FirstHighlightRow;
            Color lColumnColour1 = ConfigLibrary.CustomSettings.Colours.FirstHighlightColumn;
            Color lColumnColour2 = ConfigLibrary.CustomSettings.Colours.SecondHighlightColumn;
            Color lColumnColour = System.Drawing.Color.Empty;

            if (lState != null)
            {
                // Yeah, yeah ... I know that the extra 'lState.UseTimelineColours' condition doesn't need checking
                // if we're colouring rows or columns. But it looks far nicer in the code this way.
                if (lState.ColourColumns || lState.ColourRows)
                {
                    //Only the ActivityGroupGrid uses the activity group colours, and only with timeline colours on
                    bool lColourRows = (this is ActivityGroupSummaryGrid) && lState.UseTimelineColours;

                    Hashtable lColumnPropertyHash = new Hashtable();
                    Hashtable lColumnTextPropertyHash = new Hashtable();

                    foreach (GridControlState.ColumnLayoutData lColumnState in lState.Columns)
                    {
                        // Colours compared as ARGB equal to Color.Empty are treated as "not set"
                        // and skipped.
                        if (lColumnState.ColumnColour.ToArgb() != Color.Empty.ToArgb())
                        {
                            // Hashtable.Add throws on a duplicate key, so two column entries with
                            // the same ColumnName would stop colouring here.
                            lColumnPropertyHash.Add(lColumnState.ColumnName, lColumnState.ColumnColour.ToArgb());
                        }

                        if (lColumnState.ColumnTextColour.ToArgb() != Color.Empty.ToArgb())
                        {
                            lColumnTextPropertyHash.Add(lColumnState.ColumnName, lColumnState.ColumnTextColour.ToArgb());
                        }
                    }

                    UltraGridRow lRefRow = null;

                    //Loop through the rows in the grid ...
                    foreach (UltraGridRow lRow in this.mGrid.Rows)
                    {
                        bool lSubGroup = false;
                        //Interim housekeeping to allow rows to be grouped by a Column. To Be Yanked ..
                        string lLastGroupRefCell = this.ColumnHelper.RowGroupColumn;
                        // When ColumnHelper names a row group column, a new band starts whenever
                        // that cell's value differs from the previous row's.
                        if (lLastGroupRefCell != null)
                        {
                            if (lRefRow != null)
                            {
                                if (!lRow.Cells[lLastGroupRefCell].Value.Equals(lRefRow.Cells[lLastGroupRefCell].Value))
                                {
                                    lSubGroup = true;
                                }
                            }
                            else
                            {
                                lSubGroup = true;
                            }
                        }
                        lRefRow = lRow;
                        // With no group column, the sort column value is compared with the
                        // previous row's instead. A null value always starts a new band, e.g.
                        // values A, A, B give Second, Second, First.
                        if (!lSubGroup && lLastGroupRefCell == null)
                        {
                            lRefValue = lRow.Cells[lColumnRef].Value;
                            if (lRefValue == null || !lRefValue.Equals(lLastValue) || (lRefValue == null && lLastValue == null))
                            {
                                lSubGroup = true;
                            }
                        }

                        if (lSubGroup)
                        {
                            Color lTemp = lColour1;
                            lColour1 = lColour2;
                            lColour2 = lTemp;
                            lSubGroup = false;
                        }

                        //Loop through the cells in each row ...
                        foreach (UltraGridCell lCell in lRow.Cells)
                        {
                            lColour = Color.Empty;
                            lTextColour = Color.Empty;

                            // Columns alternate by visible position: even positions get
                            // FirstHighlightColumn and odd positions get SecondHighlightColumn.
                            if (lCell.Column.Header.VisiblePosition % 2 == 0)
                            {
                                lColumnColour = lColumnColour1;
                            }
                            else
                            {
                                lColumnColour = lColumnColour2;
                            }

                            if (lState.ColourRows && lState.ColourColumns)
                            {
                                // When both row and column colouring are on, the cell gets the
                                // per-channel average of the row band colour and the column
                                // colour.
                                lColour = AverageColour(lColour2, lColumnColour);
                            }
                            else if (lState.ColourColumns)
                            {
                                lColour = lColumnColour;
                            }
                            else if (lState.ColourRows)
                            {
                                lColour = lColour2;
                            }

                            // Scummy fix to colour all the axis names the same colour as activity groups ...
                            if (ColumnHelper.ColumnEnumFromString(lCell.Column.Key) == GridControlState.eColumnName.AxisName)
                            {
                                if (lColourRows)
                                {
                                    // If the row's data object is not an IActivityGroupRO, the
                                    // axis name cell keeps the band colour.
                                    IActivityGroupRO lActivityGroup = GetDataObjectFromRowIndex(lCell.Row.Index) as IActivityGroupRO;
                                    if (lActivityGroup != null)
                                    {
                                        lColour = lActivityGroup.Colour;
                                        lTextColour = ConfigLibrary.CustomSettings.Colours.GetSuitableTextColour(lColour);
                                    }
                                }
                                else
                                {
                                    lColour = ConfigLibrary.CustomSettings.Colours.ActivityGroup;
                                    lTextColour = ConfigLibrary.CustomSettings.Colours.GetSuitableTextColour(lColour);
                                }
                            }

                            // Colours set for a single column in the control state override
                            // everything chosen above for that column.
                            if (lColumnPropertyHash.Count > 0 || lColumnTextPropertyHash.Count > 0)
                            {
                                GridControlState.eColumnName lColumnName = ColumnHelper.ColumnEnumFromString(lCell.Column.Key);
                                if (lColumnPropertyHash.ContainsKey(lColumnName))
                                {
                                    lColour = Color.FromArgb((int)lColumnPropertyHash[lColumnName]);
                                }
                                if (lColumnTextPropertyHash.ContainsKey(lColumnName))
                                {
                                    lTextColour = Color.FromArgb((int)lColumnTextPropertyHash[lColumnName]);
                                }
                            }
                            // A cell whose computed colour is empty keeps whatever BackColor it
                            // already had. UseActivityGroup, ActivityGroup and StartDefault
                            // columns are never given a back colour here.
                            if (lColour.ToArgb() != Color.Empty.ToArgb()
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.UseActivityGroup
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.ActivityGroup
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.StartDefault)
                            {
                                lCell.Appearance.BackColor = lColour;
                            }
                            // The Id column is also excluded from text colouring, along with the
                            // three columns excluded from back colouring.
                            if (ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.Id
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.ActivityGroup
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.UseActivityGroup
                                && ColumnHelper.ColumnEnumFromString(lCell.Column.Key) != GridControlState.eColumnName.StartDefault)
                            {
                                if (lTextColour.ToArgb() != Color.Empty.ToArgb())
                                {
                                    lCell.Appearance.ForeColor = lTextColour;
                                }
                            }
                        }
                        // The sort column value is carried to the next row for the band change
                        // test.
                        lLastValue = lRefValue;
                    }
                }
            }
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.ColourGrid()");
        }

        /// <summary>
        /// Averages each ARGB channel over all given colours, dividing before summing and
        /// truncating the result. For example, opaque (255,0,0) and opaque (0,0,255) give alpha
        /// 255, red 127, green 0, blue 127. With no arguments it returns Color.Empty.
        /// </summary>
        public static Color AverageColour(params Color[] xiColours)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.AverageColour()");
            Color lColour = Color.Empty;

            float lA = 0;
            float lB = 0;
            float lG = 0;
            float lR = 0;

            int lCount = xiColours.Length;
            if (lCount > 0)
            {
                foreach (Color lSubColour in xiColours)
                {
                    lA += (float)lSubColour.A / lCount;
                    lB += (float)lSubColour.B / lCount;
                    lG += (float)lSubColour.G / lCount;
                    lR += (float)lSubColour.R / lCount;
                }

                lColour = Color.FromArgb((int)lA, (int)lR, (int)lG, (int)lB);
            }
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.AverageColour()");
            return lColour;
        }

        #region Overrides

        public override ControlFormatButtonInfo[] FormatButtons
        {
            get
            {
                Trace.Write(eTraceLevel.Low, "Get Property ControlFormatButtonInfo");
                // A 6×6 design size is scaled by the resize manager, and only the scaled height is
                // passed to the button.
                int lWidth = 6;
                int lHeight = (int)ResizeLib.ResizeManager.GetSize(new SizeF(lWidth, lWidth)).Height;
                // One format button is returned, wired to ShowFormatDialogue_Click.
                ControlFormatButtonInfo lButtonInfo = new ControlFormatButtonInfo(new EventHandler(ShowFormatDialogue_Click), lHeight, 1);
                return new ControlFormatButtonInfo[] { lButtonInfo };
            }
        }

        #endregion Overrides

        #region ICommittable Members

        /// <summary>
        /// Returns true whenever the grid exists, whether or not anything was queued. It returns
        /// false only when mGrid is null.
        /// </summary>
        public bool CommitChanges(Controller.eCutCopyPaste xiCutCopyPaste)
        {
            if (mGrid != null)
            {
                if (mUpdatesToMake.Count > 0)
                {
                    // Every queued event is sent between one batch start and one batch end event.
                    FireOnBatchStart(this, new ControlBatchEventArgs());

                    foreach (EventArgs lEventArgs in mUpdatesToMake)
                    {
                        // Each queued item is sent by its runtime type. Items of any other
                        // EventArgs type are dropped when the queue is cleared.
                        if (lEventArgs is ControlChangedEventArgs)
                        {
                            FireOnControlChanged(this, lEventArgs as ControlChangedEventArgs);
                        }
                        else if (lEventArgs is ControlStateChangedEventArgs)
                        {
                            FireOnControlStateChanged(this, lEventArgs as ControlStateChangedEventArgs);
                        }
                        else if (lEventArgs is ControlDestroyedEventArgs)
                        {
                            FireOnControlDestroyed(this, lEventArgs as ControlDestroyedEventArgs);
                        }
                        else if (lEventArgs is ControlComplexEventArgs)
                        {
                            FireOnControlComplex(this, lEventArgs as ControlComplexEventArgs);
                        }
                    }

                    mUpdatesToMake.Clear();

                    // Focus is sampled after the updates are sent and before the batch end event
                    // is fired.
                    bool lHadFocus = false;
                    if (mGrid.ContainsFocus)
                    {
                        lHadFocus = true;
                    }

                    FireOnBatchEnd(this, new ControlBatchEventArgs());

                    // With focus still in the grid, the cell recorded by mGrid_BeforeCellActivate
                    // is activated again. Otherwise that record is reset to NONE and -1.
                    ActivateCell = true;
                    if (lHadFocus)
                    {
                        mGrid.Focus();
                        ActivateStoredCell();
                    }
                    else
                    {
                        ActivateCell = false;
                        ActiveColumn = GridControlState.eColumnName.NONE;
                        ActiveRowId = -1;
                    }
                }
                // We do the following crafty check with updatedata to make sure that the cell will be updated
                // if it was left in edit mode (because its activenon-rowon-column was updated in the above update statement).
                // (changes made will be correctly committed both times if necessary in the case).
                else
                {
                    // -1 marks "no bullet cursor captured".
                    int lBulletCursorLine = -1;
                    int lBulletCursorCharacter = -1;

                    if (mGrid.ActiveCell != null
                        && mGrid.ActiveCell.EditorResolved is BulletEditor
                        && mGrid.ActiveCell.IsInEditMode)
                    {
                        EmbeddableBulletBox lBulletEditor = ((BulletEditor)mGrid.ActiveCell.EditorResolved).BulletBoxEditor;
                        lBulletEditor.GetCursorPosition(out lBulletCursorLine, out lBulletCursorCharacter);
                    }

                    // UpdateData pushes the active cell's pending edit through the data source. If
                    // that queues updates, the nested call with None takes the first branch and
                    // sends them, so it recurses only once.
                    mGrid.UpdateData();

                    if (mUpdatesToMake.Count > 0)
                    {
                        CommitChanges(Controller.eCutCopyPaste.None);
                    }
                    else if (xiCutCopyPaste.Equals(Controller.eCutCopyPaste.Paste))
                    {
                        // On a paste while a bullet cell is being edited and the clipboard holds
                        // bullet data, the bullet editor leaves edit mode.
                        if (mGrid.ActiveCell != null
                            && mGrid.ActiveCell.EditorResolved is BulletEditor
                            && mGrid.ActiveCell.IsInEditMode
                            && TalraBexClipboard.Instance.ClipboardHas(eDataModelItemType.Bullet, true))
                        {
                            ((BulletEditor)mGrid.ActiveCell.EditorResolved).ExitEditMode(true, true);
                        }
                    }

                    // Reset cursor position.
                    // Only reset if updates weren't made as they will have already committed the data by this point
                    // and getting cell position at this point will give the position of the first cell.
                    if (mGrid.ActiveCell != null
                        && mGrid.ActiveCell.EditorResolved is BulletEditor
                        && mGrid.ActiveCell.IsInEditMode)
                    {
                        // The bullet cursor line and character captured before UpdateData are put
                        // back if the cell is still in bullet edit mode.
                        EmbeddableBulletBox lBulletEditor = ((BulletEditor)mGrid.ActiveCell.EditorResolved).BulletBoxEditor;
                        lBulletEditor.SetCursorPosition(lBulletCursorLine, lBulletCursorCharacter);
                    }
                }
                return true;
            }
            return false;
        }

        public void DiscardChanges()
        {
            // Does nothing unless the active cell has unsaved data and a resolved editor.
            if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.DataChanged)
            {
                EmbeddableEditorBase lEditor = mGrid.ActiveCell.EditorResolved;
                if (lEditor != null)
                {
                    // Every queued update is cleared, not only those for this cell, and the cell
                    // is then deactivated.
                    lEditor.ExitEditMode(true, false);
                    mUpdatesToMake.Clear();
                    mGrid.ActiveCell = null;
                }
            }
        }

        #endregion ICommittable Members

        #region Event Handlers

        /// <summary>
        /// Allows leaving edit mode only for a valid whole number from 0 to 100 inclusive. "50"
        /// passes, while "101" and "12.5" (FormatException) are cancelled. On cancel, the editor's
        /// value is put back to the cell's stored value.
        /// </summary>
        protected void PercentageEditor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.PercentageEditor_BeforeExitEditMode()");

            EmbeddableEditorBase lEditor = (EmbeddableEditorBase)sender;

            string lMessage = "";
            if (!lEditor.IsValidValue(out lMessage))
            {
                e.Cancel = true;
            }
            else
            {
                int lPercentageValue = 0;
                try
                {
                    lPercentageValue = int.Parse(lEditor.Value.ToString());
                }
                catch (FormatException)
                {
                    e.Cancel = true;
                }

                if (lPercentageValue > 100 || lPercentageValue < 0)
                {
                    e.Cancel = true;
                }
            }

            // Cancel the exit from edit mode and return the value entered to the specified input. (Reset value)
            if (e.Cancel)
            {
                EmbeddableUIElementBase lElementBeingEdited = lEditor.ElementBeingEdited;
                // The value can be put back only when the edited element sits inside a grid cell
                // element.
                CellUIElement lCellElement = lElementBeingEdited.Parent as CellUIElement;
                if (lCellElement != null)
                {
                    lEditor.Value = lCellElement.Cell.Value;
                }
            }

            Trace.Write(eTraceLevel.Low, "Exit: GridBase.PercentageEditor_BeforeExitEditMode()");
        }

        /// <summary>
        /// Activating another cell sends any queued edits first, then publishes the active column
        /// to ApplicationStateManager.
        /// </summary>
        protected void mGrid_AfterCellActivate(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.mGrid_AfterCellActivate()");

            if (mUpdatesToMake.Count > 0)
            {
                CommitChanges(Controller.eCutCopyPaste.None);
            }

            if (mGrid.ActiveCell != null && mGrid.ActiveCell.Column != null)
            {
                GridControlState.eColumnName lColumn = ColumnHelper.ColumnEnumFromString(mGrid.ActiveCell.Column.Key);
                ApplicationStateManager.Instance.CurrentGridColumn = lColumn;
            }
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.mGrid_AfterCellActivate()");
        }

        /// <summary>
        /// Clears the published column before another cell is activated, so it is NONE while no
        /// cell is active.
        /// </summary>
        private void mGrid_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ApplicationStateManager.Instance.CurrentGridColumn = GridControlState.eColumnName.NONE;
        }

        private void mGrid_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            // Selection changes made by the code itself set UpdatingSelection and skip this
            // tracking.
            if (UpdatingSelection)
                return;

            bool lChanged = true;

            // The change counts as a fresh selection unless a newly selected row's data object is
            // already tracked as selected.
            foreach (UltraGridRow lRow in e.NewSelections.Rows)
            {
                if (SelectedRows != null && SelectedRows.Contains(GetDataObjectFromRowIndex(lRow.Index)))
                {
                    lChanged = false;
                    break;
                }
            }

            // Not sure about this, but if the user holds the ctrl key down we don't want to deselect
            // rows.
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                lChanged = false;
            }

            // A fresh selection clears all tracked rows; mGrid_AfterSelectChange then adds the
            // grid's new selection.
            if (lChanged)
            {
                ClearSelectedRows();
                return;
            }
            else
            {
                // Otherwise only rows that drop out of the selection are removed from the tracked
                // set.
                foreach (UltraGridRow lRow in mGrid.Selected.Rows)
                {
                    if (!e.NewSelections.Rows.Contains(lRow))
                    {
                        RemoveSelectedRow(GetDataObjectFromRowIndex(lRow.Index));
                    }
                }
            }
        }


        private void mGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.mGrid_AfterSelectChanged()");

            if (!UpdatingSelection)
            {
                // Each row the grid now has selected is added to the tracked set, keyed by its
                // data object.
                foreach (UltraGridRow lRow in mGrid.Selected.Rows)
                {
                    AddSelectedRow(GetDataObjectFromRowIndex(lRow.Index));
                }

                FireRowUpdateRequired(false);
                SetSelectionChanged();
            }

            Trace.Write(eTraceLevel.Low, "Exit: GridBase.mGrid_AfterSelectChanged()");
        }

        private void mGrid_AfterEnterEditMode(object sender, EventArgs e)
        {
            // Date cells get the main form's context menu on their editor control.
            if (this.mGrid.ActiveCell != null && this.mGrid.ActiveCell.Column.Editor is Infragistics.Win.DateTimeEditor)
            {
                this.mGrid.ActiveCell.EditorControlResolved.ContextMenu = ApplicationStateManager.Instance.MainForm.ContextMenu;
            }
            SetSelectionChanged();
        }

        private void mGrid_AfterExitEditMode(object sender, EventArgs e)
        {
            //Commit the order of the grids ...
            if (!mGrid.ContainsFocus)
            {
                CommitChanges(Controller.eCutCopyPaste.None);
                ColourGrid();
            }
        }

        protected void mGrid_BeforeColumnChooserDisplayed(object sender, BeforeColumnChooserDisplayedEventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.mGrid_BeforeColumnChooserDipslayed()");
            // Removing the handler before adding it keeps one Closing subscription even if the
            // same dialog is shown again.
            e.Dialog.Closing -= new CancelEventHandler(Dialog_Closing);
            e.Dialog.Closing += new CancelEventHandler(Dialog_Closing);

            // The flag is static, shared by every grid, so while any grid's column chooser is
            // open, another grid's request is cancelled too.
            if (mColumnChooserDialogueOpen)
            {
                //If we open it twice we get an exception so close it ...
                e.Cancel = true;
            }
            else
            {
                mColumnChooserDialogueOpen = true;
            }
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.mGrid_BeforeColumnChooserDipslayed()");
        }

        /// <summary>
        /// Being static, this clears the open flag shared by all grids.
        /// </summary>
        protected static void Dialog_Closing(object sender, CancelEventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.Dialogue_Closing()");
            mColumnChooserDialogueOpen = false;
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.Dialogue_Closing()");
        }

        /// <summary>
        /// Turns a cell edit into queued update events and sends nothing itself; CommitChanges
        /// sends them later. DBNull values are ignored. The row Tag gives the data object, and
        /// ColumnHelper gives the owning item, the target property and the converted value.
        /// </summary>
        protected virtual void mDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
        {
            IProjectDataObjectBaseRO lReferenceProject = e.Row.Tag as IProjectDataObjectBaseRO;

            if (!(e.NewValue is System.DBNull))
            {
                GridControlState.eColumnName lColumn = ColumnHelper.ColumnEnumFromString(e.Column.Key);
                IProjectDataObjectBaseRO lItem = ColumnHelper.CellValue(lColumn, lReferenceProject, GridBaseColumnHelper.eCell.CellParent) as IProjectDataObjectBaseRO;

                PropertyInfo lPropertyInfo = ColumnHelper.ChildPropertyInfo(lColumn);
                object lValue = ColumnHelper.NewValue(lColumn, e.NewValue);

                // For bullet collection properties, only a BulletCollection value queues anything.
                // It is sorted with BulletSortOrderComparer(true) and expanded into update events
                // by ColumnHelper.
                if (lPropertyInfo.PropertyType == typeof(IBulletCollectionRO) || lPropertyInfo.PropertyType == typeof(BulletCollection))
                {
                    if (e.NewValue is BulletCollection)
                    {
                        BulletSortOrderComparer lComparer = new BulletSortOrderComparer(true);
                        mUpdatesToMake.AddRange(ColumnHelper.UpdateBulletCollection(lColumn, lItem, (((BulletCollection)e.NewValue).Sort(lComparer) as IBulletCollectionRO)));
                    }
                }
                else
                {
                    // The Activity Group One Step Edit should never be done on an
                    // ActivityPlan(Group)Summary grid. ActivitySummaryGrid makes sense but unfortunately we're going with the
                    // group grid because it's easier to tell the two apart.
                    // When we update the date use a complex event instead of a change event (One Step Edit).
                    if ((lColumn == GridControlState.eColumnName.StartDate || lColumn == GridControlState.eColumnName.EndDate) && this is ActivityGroupSummaryGrid)
                    {
                        // Start and end dates on ActivityGroupSummaryGrid are queued as one
                        // ChangeAGDates complex event holding the property and its new value.
                        Hashtable lPropertyTable = new Hashtable();
                        lPropertyTable.Add(lPropertyInfo, lValue);
                        mUpdatesToMake.Add(new ControlComplexEventArgs(eComplexEventType.ChangeAGDates, lItem, lPropertyTable));
                    }
                    else
                    {
                        Hashtable lPropertyTable = new Hashtable();
                        lPropertyTable.Add(lPropertyInfo, lValue);
                        // Every other column queues a change event holding a single entry that
                        // maps the property to its new value.
                        mUpdatesToMake.Add(new ControlChangedEventArgs(lItem, lPropertyTable));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing beyond tracing; subclasses may override it.
        /// </summary>
        protected virtual void mDataSource_CellDataUpdating(object sender, CellDataUpdatingEventArgs e)
        {
            Trace.Write(eTraceLevel.Low, "Entry: GridBase.mDataSource_CellDataUpdating()");
            Trace.Write(eTraceLevel.Low, "Exit: GridBase.mDataSource_CellDataUpdating()");
        }

        /// <summary>
        /// While edits are queued, records the target cell as the row's Id and column for
        /// CommitChanges to use. With nothing queued, asks for the row to be scrolled into view
        /// instead.
        /// </summary>
        protected virtual void mGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            if (mUpdatesToMake.Count != 0)
            {
                if (e.Cell != null)
                {
                    IProjectDataObjectBaseRO lData = GetDataObjectFromRowIndex(e.Cell.Row.Index);
                    // The row's data object must have an int property named "Id". A missing
                    // property or another type throws here.
                    PropertyInfo lInfo = lData.GetType().GetProperty("Id");

                    ActiveRowId = (int)lInfo.GetValue(lData, null);
                    ActiveColumn = this.ColumnHelper.ColumnEnumFromString(e.Cell.Column.Key);
                }
            }
            else
            {
                // Request that the row being activated is scrolled into view ...
                Infragistics.Win.UIElement lUiElement = e.Cell.Row.GetUIElement();
                // Rectangle.Empty is sent when the row has no UI element.
                Rectangle lScrollRect = Rectangle.Empty;
                if (lUiElement != null)
                {
                    lScrollRect = lUiElement.Rect;
                }
                OnScrollControlIntoViewRequested(new ScrollControlIntoViewArgs(lScrollRect));
            }
        }

        /// <summary>
        /// The grid's own delete is replaced. Every row being deleted is selected,
        /// DeleteSelection(true) removes them, and the grid's deletion is cancelled.
        /// </summary>
        protected virtual void mGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            foreach (UltraGridRow lRow in e.Rows)
            {
                if (!lRow.Selected)
                {
                    lRow.Selected = true;
                }
            }
            DeleteSelection(true);
            e.Cancel = true;
        }

        private void mGrid_BeforeRowResize(object sender, BeforeRowResizeEventArgs e)
        {
            //Timeline Row Height is Limited to fit into group header ... nasty, I know, but it works.
            if (e.NewHeight > this.MaxRowHeight && !(this is ActionListOverTimeEditorGrid))
            {
                e.Row.Height = MaxRowHeight;
                e.Cancel = true;
                e.Row.Refresh();
            }
        }

        #endregion Event Handlers
    }
}
