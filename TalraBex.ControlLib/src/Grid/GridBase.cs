using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;

using TalraBex.DataModel;
using static TalraBex.DataModel.UIState.GridControlState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;

using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors.Bullet;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Commands;

using TalraBex.ControlLib.SpellChecker;
using Appearance = Infragistics.Win.Appearance;

namespace TalraBex.ControlLib.Grid
{
    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
    {
        #region Attributes

        #region Protected
        protected TalraBexUltraGrid mGrid = null;
        protected System.Drawing.Rectangle mDragDropStartBounds = System.Drawing.Rectangle.Empty;
        protected System.Drawing.Point mDragDropStartPos = System.Drawing.Point.Empty;
        protected Appearance mAppearance = null;

        protected Hashtable mRowHeightHash = new Hashtable();
        protected ArrayList mUpdatesToMake = new ArrayList();

        // Is this a Pagination Grid
        protected bool mIsPaginationGrid = false;

        // Row to highlight
        protected UltraGridRow mHighlightRow = null;

        // Whether to highight grid edge of top or bottom
        protected bool mHighlightGridTop = false;

        // Datasource
        protected UltraDataSource mDataSource = null;

        protected eColumnName mColToActivate;
        protected int mIDToActivate = -1;
        protected bool mUpdatingSort = false;
        protected bool mUpdatingFilter = false;
        protected bool mUpdatingColPosition = false;

        // A flag for preventing re-entrancy to grid cell commit when we are already committing,
        // since open cell commits can be triggered by focus changes caused as a side effect of committing open cells
        protected bool mCommittingOpenCells = false;

        // A flag to tell if sorting to "Group By" columns needs to be redirected to a timeline column (e.g. EVENT_GROUPING_TYPE redirected to EVENT_TIMELINE_POSITION)
        // This redirection is needed as the "Group By" features are provided for ILog charts, where for example, "Group By" EVENT_TIMELINE_POSITION shows grouping text
        // however, Excel Report Generation has no concept of Group By, and provides just a sort function (sorts fields like EVENT_TIMELINE_POSITION as text)
        // Since ILog Charts also support a sort feature, a EVENT_GROUPING_TYPE sort is redirected to EVENT_TIMELINE_POSITION sort, which for Excel reports
        // provide meaningful sorting order
        protected bool mRedirectSortToTimelineColumn = false;

        /// <summary>
        /// Static, so a single flag is shared by every grid instance.
        /// </summary>
        protected static bool mColumnChooserDialogueOpen = false;

        /// <summary>
        /// The last MouseButtons that were pressed (left or right)
        /// </summary>
        protected MouseButtons mLastButtonPressed = MouseButtons.None;

        // Localisation fix: Maintain a string of currently selected text, because the IToolBar
        // checks the textual control for this before performing a copy.
        private string selectedText;

        private int mLastWidth;
        /// <summary>
        /// Static, and shared across all grids together with mUDSOSaved.
        /// </summary>
        private static bool mRestoreUDSOEnabled;
        private static bool mUDSOSaved;
        /// <summary>
        /// Instance-wide switch, enabled by default.
        /// </summary>
        private bool mAddRowOnClick = true;
        #endregion

        #endregion

        #region Constructors

        public GridBase(FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid)
            : base(xiFormatDialogue)
        {
            Trace.Write(eTraceLevel.STANDARD, "Entry: GridBase.GridBase()");

            // The ActiveRowId setter is abstract and the subclass runs it here, before the
            // subclass's own constructor body has run. A value of -1 means no active row.
            this.ActiveRowId = -1;

            this.mIsPaginationGrid = xiPaginationGrid;

            // Setup grid reference

            ColumnHelper.Template(out mGrid, out mDataSource, xiPaginationGrid);

            mGrid.DisplayLayout.Appearance.ImageVAlign = VAlign.Top;
            mGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;

            mGrid.UpdateMode = UpdateMode.OnUpdate;

            // Need to exit edit mode by clicking cells in a different row
            mGrid.ExitEditModeOnLeave = true;

            // Both branches set the same row heights. They differ only in row sizing: pagination
            // grids use AutoFixed and the others use Fixed.
            if (mIsPaginationGrid)
            {
                mGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
                mGrid.DisplayLayout.Override.MinRowHeight = 1;
                mGrid.DisplayLayout.Bands[0].Override.MinRowHeight = 1;
                mGrid.DisplayLayout.Bands[0].Override.DefaultRowHeight = -1;
            }
            else
            {
                mGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
                mGrid.DisplayLayout.Override.MinRowHeight = 1;
                mGrid.DisplayLayout.Bands[0].Override.MinRowHeight = 1;
                mGrid.DisplayLayout.Bands[0].Override.DefaultRowHeight = -1;
            }

            mGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            mGrid.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.SeparateElement;
            mGrid.DisplayLayout.Override.RowSelectorAppearance.BackColor = CustomSettings.Colours.GridHeader;
            mGrid.DisplayLayout.Override.RowSelectorWidth = 10;


            mGrid.DisplayLayout.Override.MergedCellStyle = MergedCellStyle.Always;
            mGrid.DisplayLayout.Override.CellAppearance.TextTrimming = TextTrimming.EllipsisWord;
            mGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
            mGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
            mGrid.DisplayLayout.Override.HeaderAppearance.BackColor = CustomSettings.Colours.GridHeader;
            mGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            mGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
            mGrid.DisplayLayout.Override.HeaderAppearance.TextVAlign = VAlign.Middle;
            mGrid.DisplayLayout.Override.HeaderAppearance.TextTrimming = TextTrimming.Word;
            mGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            mGrid.DisplayLayout.Override.FilterUIType = FilterUIType.HeaderIcons;
            mGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;

            (mGrid as Control).KeyDown += new KeyEventHandler(mGrid_KeyDown);

            // Autosize columns
            mGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Scrollbars
            mGrid.DisplayLayout.Scrollbars = Scrollbars.Default;

            // Enable the column chooser
            mGrid.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.True;

            // Make Tooltips active for cells and column headers
            mGrid.DisplayLayout.Override.TipStyleCell = TipStyle.Show;
            (mGrid as Control).Dock = DockStyle.Fill;

            #region PGT Borders
            // Pagination grids get no colours, event handlers or paint hooks. They are wired only
            // for layout, through InitializeLayout, and for cell activation.
            if (!mIsPaginationGrid)
            {
                //Column Header Colours
                mGrid.DisplayLayout.Appearance.BackColor = CustomSettings.Colours.GridBack;
                mGrid.DisplayLayout.Appearance.ForeColor = CustomSettings.Colours.GridTextColour;

                #region Main Grid
                mGrid.DisplayLayout.Override.RowAppearance.BorderColor = CustomSettings.Colours.GridLine;
                mGrid.DisplayLayout.Override.CellAppearance.BorderColor = CustomSettings.Colours.GridLine;
                mGrid.DisplayLayout.Override.HeaderAppearance.BorderColor = CustomSettings.Colours.GridLine;
                mGrid.DisplayLayout.Override.SelectedRowAppearance.BackColor = CustomSettings.Colours.SelectedRow;
                mGrid.DisplayLayout.Override.SelectedRowAppearance.ForeColor = CustomSettings.Colours.SelectedRowText;
                mGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(mGrid_AfterColPosChanged);
                mGrid.AfterEnterEditMode += new EventHandler(mGrid_AfterEnterEditMode);
                mGrid.AfterExitEditMode += new EventHandler(mGrid_AfterExitEditMode);
                mGrid.BeforeSortChange += new BeforeSortChangeEventHandler(mGrid_BeforeSortChange);
                mGrid.AfterSortChange += new BandEventHandler(mGrid_AfterSortChange);
                mGrid.BeforeColPosChanged += new BeforeColPosChangedEventHandler(mGrid_BeforeColPosChanged);

                mGrid.BeforeRowFilterChanged += new BeforeRowFilterChangedEventHandler(mGrid_BeforeRowFilterChanged);
                mGrid.BeforeRowFilterDropDown += new BeforeRowFilterDropDownEventHandler(mGrid_BeforeRowFilterDropDown);
                mGrid.BeforeColumnChooserDisplayed += new BeforeColumnChooserDisplayedEventHandler(mGrid_BeforeColumnChooserDisplayed);
                mGrid.BeforeRowsDeleted += new BeforeRowsDeletedEventHandler(mGrid_BeforeRowsDeleted);

                mDataSource.CellDataUpdated += new CellDataUpdatedEventHandler(mDataSource_CellDataUpdated);
                mDataSource.CellDataUpdating += new CellDataUpdatingEventHandler(mDataSource_CellDataUpdating);

                mGrid.BeforeCellActivate += new CancelableCellEventHandler(mGrid_BeforeCellActivate);

                // Fire an event to force the tooltip to be updated
                mGrid.AfterCellActivate += new EventHandler(mGrid_AfterCellActivate);

                (mGrid as Control).Leave += new EventHandler(mGrid_Leave);

                (mGrid as Control).MouseMove += new MouseEventHandler(DisplayCursor);
                (mGrid as Control).MouseMove += new MouseEventHandler(Grid_MouseMove);

                mGrid.BeforeRowRegionScroll += new BeforeRowRegionScrollEventHandler(mGrid_BeforeRowRegionScroll);

                ((Control)mGrid).MouseDown += new MouseEventHandler(mGrid_MouseDown);
                ((Control)mGrid).MouseUp += new MouseEventHandler(mGrid_MouseUp);
                mGrid.AfterSelectChange += new AfterSelectChangeEventHandler(mGrid_AfterSelectChange);
                mGrid.BeforeSelectChange += new BeforeSelectChangeEventHandler(mGrid_BeforeSelectChange);

                // Fire an event to force the tooltip to be updated
                mGrid.AfterCellActivate += new EventHandler(mGrid_AfterCellActivate);
                mGrid.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(mGrid_BeforeCellDeactivate);
                mGrid.BeforeCellListDropDown += new CancelableCellEventHandler(mGrid_BeforeCellListDropDown);
                mGrid.BeforeRowResize += new BeforeRowResizeEventHandler(mGrid_BeforeRowResize);

                // The two project status report grids skip the custom Paint handler.
                if (!(this is ProjectStatusReportAGGrid) && !(this is ProjectStatusReportMilestoneGrid))
                {
                    (mGrid as Control).Paint += new PaintEventHandler(mGrid_Paint);
                }
                #endregion
            }
            #endregion

            mGrid.InitializeLayout += new InitializeLayoutEventHandler(mGrid_InitializeLayout);

            // yields an accident with the baseclass DrawFilter?  this line for drawing a highlight as a border around the row
            (mGrid as UltraControlBase).DrawFilter = this;

            // The grid is added to the control only after its layout is configured and its events
            // are wired.
            this.Controls.Add(mGrid);

            // Set desired column header structure here
            mGrid.DisplayLayout.Bands[0].ColHeaderLines = 1;

            // Connect up event handlers for activating cells
            ConnectCellActivateEvents(xiPaginationGrid);

            Trace.Write(eTraceLevel.STANDARD, "Exit: GridBase.GridBase()");
        }
        #endregion


        #region Public

        protected override void Dispose(bool disposing)
        {
            // The spell checker registration is undone before the grid is disposed. The field is
            // then cleared so a second Dispose call skips this block. The finalizer leaves both alone.
            if (disposing && mGrid != null && !mGrid.Disposing)
            {
                SpellCheckManager.Instance.UnRegisterControl(mGrid);
                mGrid.Dispose();
                mGrid = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the objects the grid's actions should act on, in priority order: first the
        /// SelectedRows list, then the object behind the active cell, then the tag of the active
        /// row. The result can be an empty array, or an array of length 1 whose only element is
        /// null.
        /// </summary>
        public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
        {
            Trace.Write(eTraceLevel.STANDARD, "Entry: GridBase.CurrentSelection()");
            IProjectDataObjectBaseRO[] objects = new IProjectDataObjectBaseRO[] { };
            int index = 0;
            if (this.SelectedRows != null && SelectedRows.Count > 0)
            {
                objects = new IProjectDataObjectBaseRO[SelectedRows.Count];
                index = 0;
                // This test is always true here because the outer condition already checked it, so
                // the method returns the copied rows directly.
                if (SelectedRows.Count > 0)
                {
                    SelectedRows.CopyTo(objects);
                    return objects;
                }

            }
            else if (mGrid.ActiveCell != null)
            {
                objects = new IProjectDataObjectBaseRO[1];
                index = 0;

                // In a bullet collection cell the selection is the individual bullet highlighted
                // in the editor, not the row object.
                if (mGrid.ActiveCell.Column.Editor is BulletCollectionEditor)
                {
                    // get bullet box editor and determine which bullet is currently selected
                    // (otherwise we are returning the first bullet every time)
                    // Target cell is in edit mode, so get bullets from cell's editor control

                    // We should be dealing with RO objects here, since grid data isn't editable
                    IBulletCollectionRO currentBullets = mGrid.ActiveCell.Value as IBulletCollectionRO;
                    if (currentBullets != null)
                    {
                        // Both lists are sorted with the same comparer so the editor's selected
                        // index points at the same bullet in either list.
                        currentBullets = currentBullets.Sort(new BulletSortOrderComparer(true));

                        IBulletCollectionRO editorBullets = null;

                        // The editor's value is read only while the cell is in edit mode. There it
                        // can differ from the committed cell value.
                        if (mGrid.ActiveCell.EditorResolved != null && mGrid.ActiveCell.IsInEditMode)
                        {
                            editorBullets = mGrid.ActiveCell.EditorResolved.Value as IBulletCollectionRO;

                            if (editorBullets != null)
                            {
                                editorBullets = editorBullets.Sort(new BulletSortOrderComparer(true));
                            }
                        }

                        if ((currentBullets != null && currentBullets.Count > 0)
                            || (editorBullets != null && editorBullets.Count > 0))
                        {
                            // Bullet cell contains bullets, so attempt to send type, priority
                            // or status of one of the bullets as a parameter, depending on "CellColumn" property
                            // of bullet editor

                            // ugly way to access this editor now that BulletCollectionEditor is a wrapper
                            BulletBoxControl bultBoxControl = ((BulletCollectionEditor)mGrid.ActiveCell.Column.Editor).BulletBoxEditor;

                            int selectedIndex = bultBoxControl.GetSelectedIndex();

                            // Should usually not happen, but if it can't find selected index, pick first
                            if (selectedIndex < 0) selectedIndex = 0;

                            // The committed bullets take precedence, and the editor's bullets are
                            // used only when the index is out of range for them. If the index is
                            // out of range for both lists, objects[0] stays null and the fallback
                            // further down applies.
                            if (currentBullets != null && currentBullets.Count > 0
                                && selectedIndex < currentBullets.Count)
                            {
                                objects.SetValue(currentBullets[selectedIndex], index++);
                            }
                            else if (editorBullets != null && editorBullets.Count > 0
                                && selectedIndex < editorBullets.Count)
                            {
                                // Grab item from editor, since that is what is being displayed currently
                                objects.SetValue(editorBullets[selectedIndex], index++);
                            }
                        }
                    }
                }
                else if (mGrid.ActiveCell.Column.Editor is BulletEditor)
                {
                    // get bullet editor and determine which bullet is currently selected
                    // (otherwise we are returning the first bullet every time)
                    objects.SetValue(mGrid.ActiveCell.Value as IProjectDataObjectBaseRO, index++);
                }
                else
                {
                    // This uses the row index with the subclass's lookup, unlike the active-row
                    // branch, which reads the tag of the UltraDataRow.
                    objects.SetValue(GetDataObjectFromRowIndex(mGrid.ActiveCell.Row.Index), 0);
                }
            }
            else if (this.mGrid.ActiveRow != null)
            {
                UltraDataRow row = this.mGrid.ActiveRow.ListObject as UltraDataRow;
                if (row != null && row.Tag is IProjectDataObjectBaseRO)
                {
                    objects = new IProjectDataObjectBaseRO[1];
                    objects.SetValue(row.Tag as IProjectDataObjectBaseRO, 0);
                }
            }

            // This fallback runs only when the caller asks to force a selection. It then reads the
            // active row's tag, which can still leave objects[0] null if the row has no
            // UltraDataRow behind it.
            if (objects.Length == 0 || objects[0] == null)
            {
                if (xiForceSelection && this.mGrid.ActiveRow != null)
                {
                    objects = new IProjectDataObjectBaseRO[1];
                    UltraDataRow row = mGrid.ActiveRow.ListObject as UltraDataRow;
                    if (row != null)
                    {
                        objects[0] = row.Tag as IProjectDataObjectBaseRO;
                    }
                }
            }

            Trace.Write(eTraceLevel.STANDARD, "Exit: GridBase.CurrentSelection()");
            return objects;
        }

        /// <summary>
        /// Returns false if grid is not open for text entry
        /// </summary>
        public override bool TextualPastePermitted
        {
            get
            {
                // Pasting is allowed only while a text editor or a bullet editor is actually in
                // edit mode. Merely having an active cell is not enough.
                if (mGrid != null
                    && mGrid.ActiveCell != null
                    && mGrid.ActiveCell.IsInEditMode)
                {
                    #region Textual data
                    // Check if mGrid is in valid textual entry city - this ensures
                    //  text Copy/Paste options are disabled
                    if (mGrid.ActiveCell.EditorResolved is EditorWithText
                        || mGrid.ActiveCell.EditorResolved is BulletEditor
                        || mGrid.ActiveCell.EditorResolved is BulletCollectionEditor)
                    {
                        return true;
                    }
                    #endregion

                }

                // default return
                return false;
            }
        }

        protected override eASMProperties StateOverride()
        {
            eASMProperties props = 0;

            if (mGrid != null)
            {
                // The cell flag is also set only inside this Selected.Rows null guard. An active
                // cell therefore adds nothing when Selected.Rows is null.
                if (mGrid.Selected != null
                    && mGrid.Selected.Rows != null)
                {
                    if (mGrid.Selected.Rows.Count > 0
                        || (SelectedRows != null && SelectedRows.Count > 0))
                    {
                        props |= eASMProperties.CURRENT_SELECTION_STATUS_ROW;
                    }

                    // Get cell to examine, if there is one
                    UltraGridCell cell = null;
                    // A single selected cell is used in preference to the active cell. When
                    // several cells are selected, the code falls back to the active cell.
                    if (mGrid.Selected.Cells.Count == 1)
                    {
                        cell = mGrid.Selected.Cells[0];
                    }
                    else if (mGrid.ActiveCell != null)
                    {
                        cell = mGrid.ActiveCell;
                    }

                    if (cell != null)
                    {
                        props |= eASMProperties.CURRENT_SELECTION_STATUS_CELL;
                    }
                }
            }

            return props;
        }

        /// <summary>
        /// This method will determine if a the passed in datasource object can be displayed in the current control
        /// based on the derived type of the control determined by the presence of an ultradatasource band.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <returns></returns>
        public override bool CanAcceptObject(ProjectDataObjectBase xiDataObject)
        {
            // The object must be exactly the helper's row data type or a subclass of it. Null is
            // rejected.
            if (
                xiDataObject != null
                &&
                (
                (xiDataObject.GetType() == ColumnHelper.RowDataSourceType())
                ||
                (xiDataObject.GetType().IsSubclassOf(ColumnHelper.RowDataSourceType()))
                )
                )
            {
                return true;
            }

            return false;
        }

        public override void RefreshUIFromExistingData()
        {
            base.RefreshUIFromExistingData();

            if (mGrid != null)
            {
                ((Control)mGrid).SuspendLayout();

                // Pending updates are dropped before every row is resized. Any updates still
                // queued in this list are lost at this point.
                if (mUpdatesToMake != null)
                {
                    mUpdatesToMake.Clear();
                }

                // Pagination grids use AutoFixed row sizing, so their rows are not resized one by
                // one here.
                if (!mIsPaginationGrid && mGrid.Rows != null)
                {
                    // Pass through all of the rows in the grid and resize them.
                    foreach (UltraGridRow row in mGrid.Rows)
                    {
                        SizeRow(row);
                    }
                }

                // Fit new column contents
                FitDataToSpaceAvailable();

                this.Refresh();
                ((Control)mGrid).Refresh();

                ((Control)mGrid).ResumeLayout();
            }
        }

        protected override void RefreshUIFromDataInternal(IProjectDataObjectBaseRO xiItem)
        {
            if (mGrid != null && mGrid.Rows != null)
            {
                int i;
                string colKey;
                eColumnName xoColumn;

                foreach (UltraGridRow row in mGrid.Rows)
                {
                    // This match is by reference, and it assumes grid row indices line up with
                    // data source row indices. A sorted or filtered view that breaks that
                    // alignment would update the wrong data row.
                    if (mDataSource.Rows[row.Index].Tag == xiItem)
                    {
                        // Pass through all the columns in the datasource and update
                        // each value from the datasource object
                        for (i = 0; i < mDataSource.Band.Columns.Count; i++)
                        {
                            // work out the enum value from the column key
                            colKey = mDataSource.Band.Columns[i].Key;
                            xoColumn = ColumnHelper.ColumnEnumFromString(colKey);

                            // Every column is rewritten from the item in column order. The column
                            // key must parse to an eColumnName for ColumnHelper to produce the
                            // value.
                            mDataSource.Rows[row.Index].SetCellValue(i,
                                ColumnHelper.CellValue(xoColumn, xiItem, GridBaseColumnHelper.eCell.CellValue), false);
                        }
                    }
                }

                foreach (UltraGridColumn col in mGrid.DisplayLayout.Bands[0].Columns)
                {
                    if (col.EditorControl != null
                        && col.EditorControl is ITalraBexColumnEditor)
                    {
                        ((ITalraBexColumnEditor)col.EditorControl).RefreshAppearance(mGrid.DisplayLayout.Appearance, false);
                    }
                }
            }
        }
        #endregion Public

        #region Protected
        /// <summary>
        /// Deletes the selected rows/objects
        /// </summary>
        /// <param name="xiShowConfirmation">Specifies if we should show a messagebox confim for deletion or not</param>
        public override void DeleteSelection(bool xiShowConfirmation)
        {
            // Check for exported objects before deletion

            bool isExported = false;
            // The export check works over SelectedRows when it holds any rows, and otherwise over
            // CurrentSelection(false). The delete loop below applies the same rule, so both passes
            // see the same set of objects.
            ArrayList postNodes = new ArrayList();
            if (SelectedRows != null && SelectedRows.Count > 0)
            {
                foreach (IProjectDataObjectBaseRO obj in SelectedRows)
                {
                    // An event counts as exported when it has at least one export address. An
                    // activity group counts as exported when it has at least one start address or
                    // at least one end address. A single exported item is enough to switch the
                    // confirmation to its exported-items wording.
                    if (obj is IEventRO && ((IEventRO)obj).AddressesExportedTo != null && ((IEventRO)obj).AddressesExportedTo.Length > 0)
                    {
                        isExported = true;
                    }
                    else if (obj is IActivityGroupRO)
                    {
                        if ((((IActivityGroupRO)obj).AddressesEndExportedTo != null && ((IActivityGroupRO)obj).AddressesEndExportedTo.Length > 0) ||
                        (((IActivityGroupRO)obj).AddressesStartExportedTo != null && ((IActivityGroupRO)obj).AddressesStartExportedTo.Length > 0))
                        {
                            isExported = true;
                        }
                    }
                    // Null entries in SelectedRows are skipped when collecting postNodes. They are
                    // still visited by the delete loop further down.
                    if (obj != null)
                        postNodes.Add(obj);
                }
            }
            else
            {
                foreach (IProjectDataObjectBaseRO obj in this.CurrentSelection(false))
                {
                    // This is a hard cast, so any selected object that is not a DataObjectBase
                    // throws here. A null entry passes the cast, and the bullet test that follows
                    // then adds it to postNodes.
                    DataObjectBase dObj = (DataObjectBase)obj;
                    if (dObj is IEventRO && ((IEventRO)dObj).AddressesExportedTo != null && ((IEventRO)dObj).AddressesExportedTo.Length > 0)
                    {
                        isExported = true;
                    }
                    else if (dObj is IActivityGroupRO)
                    {
                        if ((((IActivityGroupRO)dObj).AddressesEndExportedTo != null && ((IActivityGroupRO)dObj).AddressesEndExportedTo.Length > 0) ||
                        (((IActivityGroupRO)dObj).AddressesStartExportedTo != null && ((IActivityGroupRO)dObj).AddressesStartExportedTo.Length > 0))
                        {
                            isExported = true;
                        }
                    }
                    IBulletRO bul = dObj as IBulletRO;
                    if (bul != null && bul.Parent is Event)
                    {
                        // Several selected bullets can share one parent event. The Contains check
                        // keeps that event in postNodes only once. For example, three bullets of
                        // one event give a postNodes count of 1.
                        if (!postNodes.Contains(bul.Parent))
                            postNodes.Add(bul.Parent);
                    }
                    else
                    {
                        postNodes.Add(dObj);
                    }
                }
            }

            // Nothing happens when there is nothing to delete. No batch events fire and the grid
            // selection is left as it is.
            if (postNodes.Count > 0)
            {
                // Send batch marker command for mGrid finalised displayed
                this.FireOnBatchStart(this, new ControlBatchEventArgs());

                bool proceedToDelete = true;

                if (xiShowConfirmation)
                {
                    // Ask only after the batch has started. A rejected confirmation still falls
                    // through to clearing the selection and ending the batch, so every
                    // FireOnBatchStart is always paired with a FireOnBatchEnd.
                    proceedToDelete = ConfirmDelete(isExported);
                }

                if (proceedToDelete)
                {
                    if (SelectedRows != null && SelectedRows.Count > 0)
                    {
                        foreach (IProjectDataObjectBaseRO obj in SelectedRows)
                        {
                            // The first failed FinaliseDelete stops the loop, so the remaining
                            // objects are left undeleted and get no changed or destroyed events.
                            // Each call receives the whole postNodes array, not just the current
                            // object.
                            if (!FinaliseDelete((DataObjectBase)obj, (DataObjectBase[])postNodes.ToArray(typeof(DataObjectBase))))
                                break;
                            // IssueLogGrid rows skip the change notification on the UDSO property
                            // and only report that they were destroyed. int.MaxValue is passed as
                            // the last argument of the change event.
                            if (!(this is IssueLogGrid))
                                FireOnControlChanged(this, new ControlChangedEventArgs(obj, ColumnHelper.GetUDSOProperty(), int.MaxValue));
                            FireOnControlDestroyed(this, new ControlDestroyedEventArgs(obj as DataObjectBase));
                        }
                    }
                    else
                    {
                        foreach (IProjectDataObjectBaseRO obj in this.CurrentSelection(false))
                        {
                            DataObjectBase dObj = (DataObjectBase)obj;

                            IBulletRO bul = dObj as IBulletRO;
                            // A bullet whose parent is an Event is deleted through that parent
                            // event, not on its own. This mirrors how postNodes was built, so both
                            // passes act on the same objects.
                            if (bul != null && bul.Parent is Event)
                            {
                                if (!FinaliseDelete((DataObjectBase)bul.Parent, (DataObjectBase[])postNodes.ToArray(typeof(DataObjectBase))))
                                    break;

                                FireOnControlDestroyed(this, new ControlDestroyedEventArgs((DataObjectBase)bul.Parent));
                            }
                            else
                            {
                                if (!FinaliseDelete(dObj, (DataObjectBase[])postNodes.ToArray(typeof(DataObjectBase))))
                                    break;

                                FireOnControlDestroyed(this, new ControlDestroyedEventArgs(dObj));
                            }
                        }
                    }
                }

                // The grid's own row selection is cleared whether or not the deletion went ahead.
                mGrid.Selected.Rows.Clear();

                // Send batch marker command for mGrid finished
                this.FireOnBatchEnd(this, new ControlBatchEventArgs());
            }
        }

        protected abstract void ConnectCellActivateEvents(bool xiPaginationGrid);

        protected abstract int GetMaxRowId();

        public abstract GridBaseColumnHelper ColumnHelper { get;}

        public abstract int ActiveRowId
        {
            get; set;
        }

        public abstract eColumnName ActiveColumn
        {
            get; set;
        }

        protected abstract bool ActivateCell
        {
            get; set;
        }

        /// <summary>
        /// Raise the StoredCellActivateRequired event
        /// </summary>
        /// <param name="e"></param>
        protected abstract void OnStoredCellActivateRequired(System.EventArgs e);

        /// <summary>
        /// The property returns an ArrayList of IProjectDataObjectRO objects.
        /// </summary>
        public abstract System.Collections.ArrayList SelectedRows
        {
            get;
        }

        public abstract void AddSelectedRow(IProjectDataObjectBaseRO xiItem);

        public abstract void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem);

        public abstract void ClearSelectedRows();

        public abstract void UpdateSelection(object sender, SelectionChangedArgs e);

        public abstract bool UpdatingSelection { get; }

        /// <summary>
        /// fires batch of events that updates every row
        /// </summary>
        /// <param name="xiRequestScroll"></param>
        public abstract void FireRowUpdateRequired(bool xiRequestScroll);

        public abstract EditableText[] GetText();

        public abstract void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch);

        #endregion Protected
    }
}
