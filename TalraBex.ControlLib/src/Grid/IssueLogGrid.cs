using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;

using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Common;

using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;

using TalraBex.Language;

using TalraBex.Controller;

using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// This class specialises the grid for the issue log, listing issues
    /// together with their action points.
    /// </summary>
    public class IssueLogGrid : GridBase
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiFormatDialogue">Delegate used to show the format dialogue</param>
        /// <param name="xiPaginationGrid">Boolean to flag whether this is a paginationGrid</param>
        public IssueLogGrid(FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid)
            : base(xiFormatDialogue, xiPaginationGrid)
        {
            // Column moving is disabled for this grid.
            mGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;

            if (!xiPaginationGrid)
            {
                // Only non-pagination grids subscribe to the static selection event, so every such
                // grid instance is refreshed whenever any grid raises FireRowUpdateRequired. The
                // static delegate keeps a reference to this instance until it is removed.
                mSelectionChanged += new SelectionChangedHandler(UpdateSelection);
            }
        }

        #endregion Constructors

        #region Properties

        private bool mUpdatingSelection;
        protected bool mIssueSortDesc;
        protected string mIssueSortKey = "";

        /// <summary>
        /// Return the column that is active
        /// </summary>
        public override GridControlState.eColumnName ActiveColumn
        {
            get 
            {
                Trace.Write(eTraceLevel.Property, "Get the property ActiveColumn");
                return mActiveColumn;
            }
            set 
            {
                Trace.Write(eTraceLevel.Control, "Set the property ActiveColumn");
                mActiveColumn = value;
            }
        }

        /// <summary>
        /// Return the row that is active
        /// </summary>
        public override int ActiveRowId
        {
            get 
            {
                Trace.Write(eTraceLevel.Property, "Get the property ActiveRowId");
                return mActiveRowId;
            }
            set 
            {
                Trace.Write(eTraceLevel.Control, "Set the property ActiveRowId");
                mActiveRowId = value;
            }
        }

        protected override bool ActivateCell
        {
            get { return mActivateCell; }
            set { mActivateCell = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// This overrides the version in GridBase to ensure that the sort 
        /// comparer that used on the other grids isn't applied to this one
        /// </summary>
        /// <param name="xiData"></param>
        public override void BindData(FilterableCollection xiData)
        {
            base.BindData(xiData);
            // Comparers are only set when the column does not already have one of that type, so
            // rebinding keeps the existing instances.
            if (mGrid.DisplayLayout.Bands[0] != null && mGrid.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                try
                {
                    // Any exception raised while looking up or assigning a column is swallowed.
                    // Comparers after the failing column are then left unset.
                    UltraGridColumn status = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Status.ToString()];
                    if (status != null && !(status.SortComparer is IssueLogSortComparer))
                    {
                        status.SortComparer = new IssueLogSortComparer();
                    }
                    UltraGridColumn responsibleContact = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ResponsibleContact.ToString()];
                    if (responsibleContact != null && !(responsibleContact.SortComparer is IssueLogSortComparer))
                    {
                        responsibleContact.SortComparer = new IssueLogSortComparer();
                    }
                    UltraGridColumn actionTaken = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ActionTaken.ToString()];
                    if (actionTaken != null && !(actionTaken.SortComparer is IssueLogSortComparer))
                    {
                        actionTaken.SortComparer = new IssueLogSortComparer();
                    }
                    UltraGridColumn actionPointStatus = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ActionPointStatus.ToString()];
                    if (actionPointStatus != null && !(actionPointStatus.SortComparer is IssueLogSortComparer))
                    {
                        actionPointStatus.SortComparer = new IssueLogSortComparer();
                    }
                    UltraGridColumn dateCloseOut = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.DateCloseOut.ToString()];
                    if (dateCloseOut != null && !(dateCloseOut.SortComparer is IssueLogSortComparer))
                    {
                        dateCloseOut.SortComparer = new IssueLogSortComparer();
                    }
                    UltraGridColumn issueStatus = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.IssueStatus.ToString()];
                    // Issue status sorts by its enum comparer rather than IssueLogSortComparer.
                    if (issueStatus != null && !(issueStatus.SortComparer is EnumSortComparer))
                    {
                        issueStatus.SortComparer = new EnumSortComparer();
                    }
                }
                catch
                {
                    // dont care
                }
            }
        }

        /// <summary>
        /// We need to handle the action list grid a little differently to the other grids
        /// since we need to dictate that the responsible contact is only saved on the
        /// issue when the cell loses focus.  This is because we need to deterfmine whether
        /// there is another action point with a higher rev that has the same issue associated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void mDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
        {
            GridControlState.eColumnName col = ColumnHelper.ColumnEnumFromString(e.Column.Key);
            // DBNull values are ignored entirely, so clearing a cell never reaches the base
            // handler or the contact update.
            if (!(e.NewValue is System.DBNull))
            {
                // We need to handle the action list grid a little differently to the other grids
                // since we need to dictate that the responsible contact is only saved on the
                // issue when the cell loses focus.  This is because we need to deterfmine whether
                // there is another action point with a higher rev that has the same issue associated.
                // The columns that are affected are IssueResponsibleContact(11) and ResponsibleContact(29)
                if (col != GridControlState.eColumnName.IssueResponsibleContact &&
                    col != GridControlState.eColumnName.ResponsibleContact)
                {
                    base.mDataSource_CellDataUpdated(sender, e);
                }
                else
                {
                    UltraDataRow row = e.Row;
                    IProjectDataObjectBaseRO dataObj = row.Tag as IProjectDataObjectBaseRO;
                    // The cast yields null when the parent is not a ProjectDataObjectBase, and
                    // UpdateContact then receives a null parent.
                    IProjectDataObjectBaseRO dataObjParent = ColumnHelper.CellValue(col, dataObj, GridBaseColumnHelper.eCell.CellParent) as ProjectDataObjectBase;

                    if (col == GridControlState.eColumnName.IssueResponsibleContact)
                    {
                        UpdateContact(dataObj, dataObjParent, typeof(ActionPoint).GetProperty("IssueResponsibleContact"), e.NewValue.ToString());
                        if (!this.ContainsFocus)
                        {
                            CommitChanges(eCutCopyPaste.None);
                        }
                    }
                    else if (col == GridControlState.eColumnName.ResponsibleContact)
                    {
                        UpdateContact(dataObj, dataObjParent, typeof(ActionPoint).GetProperty("ResponsibleContact"), e.NewValue.ToString());
                        if (!this.ContainsFocus)
                        {
                            CommitChanges(eCutCopyPaste.None);
                        }
                    }
                }
            }
        }

        private class IssueLogUDSOComparer : IComparer
        {
            public IssueLogUDSOComparer()
            {
            }
            #region IComparer Members

            /// <summary>
            /// Compares two action points by their issue log UDSO
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                ActionPoint xActionPoint = x as ActionPoint;
                ActionPoint yActionPoint = y as ActionPoint;

                // Any null or non-ActionPoint argument throws rather than being ordered, so a
                // mixed list cannot be sorted with this comparer.
                if (xActionPoint == null || yActionPoint == null || x == null || y == null)
                    throw new ArgumentException("IssueLogUDSOComparer supplied with a non-ActionPoint object");

                IActionPointRO xROActionPoint = x as IActionPointRO;
                IActionPointRO yROActionPoint = y as IActionPointRO;

                // Orders action points by their issue log position. For example, UDSO 3 against
                // UDSO 5 gives a negative result, so 3 sorts first.
                return xROActionPoint.IssueLogCurrentUDSO.CompareTo(yROActionPoint.IssueLogCurrentUDSO);
            }

            #endregion
        }

        /// <summary>
        /// This event handler takes the Cell UI Element stored in the drawParams argument and determines
        /// if the associated column is the Status column, if the element is the status column then does
        /// the associated data object have a Status value of Final, if is then draw a cross through the 
        /// cell
        /// </summary>
        /// <param name="drawPhase"></param>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        public override bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            bool drawn = false;
            if (drawParams.Element is CellUIElement)
            {
                // Runs for every drawn cell. Only the Status cell of an action point whose Status
                // is Final is crossed out.
                CellUIElement cell = drawParams.Element as CellUIElement;
                if (cell.Column.Key == GridControlState.eColumnName.Status.ToString())
                {
                    IProjectDataObjectBaseRO ret = GetDataObjectFromRowIndex(cell.Row.Index);
                    if (ret != null && ret is IActionPointRO && ((IActionPointRO)ret).Status == eStatus.Final)
                    {
                        // The graphics smoothing and pixel offset modes are saved and restored
                        // around the cross, so later drawing on the same Graphics is unaffected.
                        SmoothingMode OldSmooth = drawParams.Graphics.SmoothingMode;
                        PixelOffsetMode OldPixelOffset = drawParams.Graphics.PixelOffsetMode;
                        Rectangle cellRect = drawParams.Element.Rect;
                        drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        drawParams.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        Pen aPen = new Pen(new SolidBrush(CustomSettings.ActionListOverTime.CompletedEventCrossColour), 1);
                        // Draws the two diagonals corner to corner across the whole cell
                        // rectangle.
                        drawParams.Graphics.DrawLine(aPen, new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Right, cellRect.Bottom));
                        drawParams.Graphics.DrawLine(aPen, new Point(cellRect.Right, cellRect.Top), new Point(cellRect.Left, cellRect.Bottom));
                        drawParams.Graphics.SmoothingMode = OldSmooth;
                        drawParams.Graphics.PixelOffsetMode = OldPixelOffset;
                        drawn = true;
                    }
                }
            }

            // Returning true reports this element as drawn, and the base drawing is then skipped
            // for it.
            return drawn ? drawn : base.DrawElement(drawPhase, ref drawParams);
        }

        /// <summary>
        /// Builds the context menu items for the issue log grid at the given position
        /// </summary>
        /// <param name="xiMousePosition">Screen position of the mouse</param>
        /// <returns>The context menu items</returns>
        public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
        {
            Trace.Write(eTraceLevel.Function, "Entry: IssueLogListGrid.GetContextMenuItemsFromPosition()");
            // The grid takes focus before the menu is built, so the items that depend on state
            // reflect this grid.
            mGrid.Focus();
            Point clientPoint = mGrid.PointToClient(xiMousePosition);
            ArrayList items = new ArrayList();
            GetRowSourceFromCoords(clientPoint.X, clientPoint.Y);
            UltraGridRow row = GetRowFromCoords(clientPoint.X, clientPoint.Y);

            // clicking on an unselected row replaces the current selection
            if (row != null && !row.Selected)
            {
                mGrid.Selected.Cells.Clear();
                mGrid.Selected.Columns.Clear();
                mGrid.Selected.Rows.Clear();
            }
            if (row != null)
            {
                row.Selected = true;
            }

            items.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.True));
            items.Add(new ContextMenuItem("ContextMenuAddIssue", eMenuEnabledType.True));
            items.Add(new ContextMenuItem("ContextMenuAddActionPoint", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuSort", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuSortAZIdentifier", eMenuEnabledType.True));
            items.Add(new ContextMenuItem("ContextMenuSortZAIdentifier", eMenuEnabledType.True));
            items.Add(new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuFormatTextIdentifier", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuHide", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuUnhide", eMenuEnabledType.DependsOnState));
            items.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));

            Trace.Write(eTraceLevel.Function, "Exit : IssueLogListGrid.GetContextMenuItemsFromPosition()");
            // Items from the base class are appended after the issue log items.
            items.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));
            return (ContextMenuItem[])items.ToArray(typeof(ContextMenuItem));
        }

        #endregion Public methods

        #region Static Data

        /// <summary>
        /// These fields are static, so the selection list, active column, active row id,
        /// activate-cell flag and column helper are shared by every IssueLogGrid instance. Changing
        /// one grid's state changes it for all of them.
        /// </summary>
        protected static ArrayList mSelectedRows = new ArrayList();
        private static IssueLogGrid.SelectionChangedHandler mSelectionChanged;
        protected static GridBaseColumnHelper mColumnHelper;
        protected static GridControlState.eColumnName mActiveColumn;
        protected static int mActiveRowId;
        protected static bool mActivateCell = false;

        #endregion Static Data

        #region Selection Delegates/Events
        public override ArrayList SelectedRows
        {
            get
            {
                // Each read sorts the shared list in place by IssueLogCurrentUDSO. The comparer
                // throws ArgumentException if any entry is not an ActionPoint, so only action
                // points may be added to this list.
                mSelectedRows.Sort(new IssueLogUDSOComparer());
                // The wrapper is read-only but is not a copy. Later adds or removes on
                // mSelectedRows show through any list already returned.
                ArrayList retVal = ArrayList.ReadOnly(mSelectedRows);
                return retVal;
            }
        }

        public override void AddSelectedRow(IProjectDataObjectBaseRO xiItem)
        {
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
            }
            if (!mSelectedRows.Contains(xiItem))
            {
                mSelectedRows.Add(xiItem);
            }
        }

        public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
        {
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
            }
            mSelectedRows.Remove(xiItem);
        }

        public override void ClearSelectedRows()
        {
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
            }
            mSelectedRows.Clear();
        }

        public delegate void SelectionChangedHandler(object sender, SelectionChangedArgs e);

        public override bool UpdatingSelection
        {
            get
            {
                return mUpdatingSelection;
            }
        }
        public override void UpdateSelection(object sender, SelectionChangedArgs e)
        {
            // The flag is true while row.Selected is being set below. Code reacting to selection
            // changes can read UpdatingSelection to tell this sync apart from a user selection.
            mUpdatingSelection = true;
            bool doneOneRow = true;
            if (mGrid != null && mGrid.Rows != null)
            {
                foreach (UltraGridRow row in mGrid.Rows)
                {
                    // The data object is taken from the row's bound list object. Each
                    // call to SelectedRows re-sorts the shared list, once per grid row.
                    if (this.SelectedRows.Contains(((UltraDataRow)row.ListObject).Tag))
                    {
                        // Only the first selected row, in grid order, becomes the active row and
                        // receives focus. The remaining matches are only marked as selected.
                        if (doneOneRow)
                        {
                            doneOneRow = false;
                            mGrid.ActiveRow = row;
                            mGrid.Focus();

                            if (e.RequestScroll)
                            {
                                UIElement rowElement = mGrid.ActiveRow.GetUIElement();
                                Rectangle rect = Rectangle.Empty;
                                // If the row has no UI element yet, for example because it is not
                                // rendered, Rectangle.Empty is passed with the scroll request.
                                if (rowElement != null)
                                    rect = rowElement.Rect;

                                OnScrollControlIntoViewRequested(new ScrollControlIntoViewArgs(rect));
                            }
                        }
                        row.Selected = true;
                    }
                    else
                    {
                        row.Selected = false;
                    }
                }
            }

            mUpdatingSelection = false;
        }

        public override void FireRowUpdateRequired(bool xiRequestScroll)
        {
            if (mSelectionChanged != null)
            {
                mSelectionChanged(null, new SelectionChangedArgs(xiRequestScroll));
            }
        }

        public static event SelectionChangedHandler OnSelectionChanged
        {
            // Synchronized on a static accessor locks on the type, so adds and removes from
            // different threads are serialised.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { mSelectionChanged += value; }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { mSelectionChanged -= value; }
        }
        #endregion

        /// <summary>
        /// Override the CompleteItem event to ensure that the correct data object
        /// is completed, if this is an action point, then complete the action point
        /// not the issue
        /// </summary>
        protected override void CompleteItem()
        {
            Trace.Write(eTraceLevel.Function, "Entry: ActionListGrid.CompleteItem()");
            base.CompleteItem();
            ArrayList rows = new ArrayList();
            // An active cell takes precedence; selected rows are used only when no cell is active.
            // Either way, rows that are not action points are skipped.
            if (mGrid.ActiveCell != null)
            {
                UltraDataRow row = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
                // Must have a data row and it must be an action point
                if (row != null && row.Tag is IActionPointRO)
                {
                    rows.Add(row.Tag);
                }

            }
            else
            {
                SelectedRowsCollection selectedRows = mGrid.Selected.Rows;
                foreach (UltraGridRow uRow in selectedRows)
                {
                    if (uRow.ListObject is UltraDataRow && ((UltraDataRow)uRow.ListObject).Tag is IActionPointRO)
                    {
                        rows.Add(((UltraDataRow)uRow.ListObject).Tag);
                    }
                }
            }

            ArrayList objs = new ArrayList();
            foreach (IActionPointRO ap in rows)
            {
                Hashtable LocalProperties = new Hashtable();
                // Completing means setting the action point Status to Final. This is also the
                // value that makes DrawElement cross out the Status cell.
                LocalProperties.Add(typeof(ActionPoint).GetProperty("Status"), eStatus.Final);
                ControlChangedEventArgs LocalArgs = new ControlChangedEventArgs(ap, LocalProperties);
                objs.Add(LocalArgs);
            }
            mUpdatesToMake.AddRange(objs);

            // if the underlying grid doesn't have focus then it is more likely
            // that a context menu has been invoked on focus change, hence
            // make sure the cell exits edit mode and updates its item
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
            {
                // The edit is ended and its value applied before committing, so a pending cell
                // edit is not lost or committed after the status change.
                mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
            }
            // Commits the queued status updates along with any other pending updates in
            // mUpdatesToMake.
            CommitChanges(TalraBex.Controller.eCutCopyPaste.None);

            Trace.Write(eTraceLevel.Function, "Exit:  ActionListGrid.CompleteItem()");
        }

        #region Inherited members

        /// <summary>
        /// Asks the user to confirm a delete, appending the issue log specific text
        /// </summary>
        /// <param name="xiHasBeenExported"></param>
        /// <returns>True if the delete is confirmed</returns>
        protected override bool ConfirmDelete(bool xiHasBeenExported)
        {
            // The issue log specific text is appended to the shared delete confirmation.
            return ConfirmDelete(xiHasBeenExported, StringCache.Instance.GetString("IssueLogConfirmDeleteAppendTextTag"));
        }

        /// <summary>
        /// When the last action point of an issue is deleted, the issue is detached
        /// from the action point and destroyed as well
        /// </summary>
        /// <param name="xiObjectToDelete"></param>
        /// <param name="xiAllObjectsToDelete"></param>
        /// <returns></returns>
        protected override bool FinaliseDelete(DataObjectBase xiObjectToDelete, DataObjectBase[] xiAllObjectsToDelete)
        {
            if (xiObjectToDelete is ActionPoint)
            {
                IActionPointRO actionPoint = xiObjectToDelete as IActionPointRO;
                if (actionPoint != null)
                {
                    // The issue is removed only when this action point is its last one, or when
                    // the issue reports none. The comparison is by reference, so an equal but
                    // different object does not count.
                    if ((actionPoint.Issue.ActionPoints.Count == 1 && (object)actionPoint.Issue.ActionPoints[0] == (object)actionPoint) ||
                        actionPoint.Issue.ActionPoints.Count == 0)
                    {
                        IIssueRO issue = actionPoint.Issue;
                        Hashtable properties = new Hashtable();
                        // The action point is detached from the issue before the issue is
                        // destroyed, so the destroy does not run while the action point still
                        // refers to it.
                        properties.Add(typeof(ActionPoint).GetProperty("Issue"), null);
                        FireOnControlChanged(this, new ControlChangedEventArgs(actionPoint, properties));
                        FireOnControlDestroyed(this, new ControlDestroyedEventArgs((DataObjectBase)issue));
                    }
                }
            }
            // The base delete runs in every case, after any issue cleanup.
            return base.FinaliseDelete(xiObjectToDelete, xiAllObjectsToDelete);
        }

        /// <summary>
        /// Shows the issue log format dialogue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ShowFormatDialogue_Click(object sender, EventArgs e)
        {
            if (FormatDialogue != null)
            {
                FormatDialogue(mPageNumber, this, eDialogue.IssueLogFormatDialogue, mControlState);
            }
        }

        /// <summary>
        /// Raises the StoredCellActivateRequired event shared by all issue log grids
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStoredCellActivateRequired(EventArgs e)
        {
            if (mStoredCellActivateRequired != null)
            {
                mStoredCellActivateRequired(this, e);
            }
        }

        private static EventHandler mStoredCellActivateRequired;

        public static event EventHandler StoredCellActivateRequired
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { mStoredCellActivateRequired += value; }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { mStoredCellActivateRequired -= value; }
        }

        public override void TidyUp()
        {
            // Removing a new delegate for the same method and target removes the earlier
            // subscription, because delegates compare equal on target and method.
            mStoredCellActivateRequired -= new EventHandler(GridBase_StoredCellActivateRequired);
            base.TidyUp();
        }

        protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
        {
            if (!xiPaginationGrid)
            {
                // Mirrors the constructor: only non-pagination grids listen for the shared
                // cell-activate event.
                mStoredCellActivateRequired += new EventHandler(GridBase_StoredCellActivateRequired);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The handler is also removed on dispose, so a disposed grid is no longer called
            // through the static event.
            mStoredCellActivateRequired -= new EventHandler(GridBase_StoredCellActivateRequired);
            mSelectionChanged -= new SelectionChangedHandler(UpdateSelection);
        }

        /// <summary>
        /// Adds an issue or an action point to the issue log, otherwise
        /// call GridBase.FireAddCommand to add on the required details (since we are only firing off one command
        /// we will need to call again for the users to edit any contact details)
        /// </summary>
        /// <param name="xiObjectToAdd"></param>
        /// <param name="xiRowSource"></param>
        /// <param name="xiComplexType"></param>
        /// <param name="xiAddAbove"></param>
        public override void FireAddCommand(IProjectDataObjectBaseRO xiObjectToAdd, 
                                            IProjectDataObjectBaseRO xiRowSource, 
                                            eComplexEventType xiComplexType,
                                            bool xiAddAbove)
        {
            // Store the ROW ID for later comparison
            FireOnBatchStart(this, new ControlBatchEventArgs());
            // Reads "Id" by reflection, so the object to add must expose an int Id property or
            // this throws. The value becomes ActiveRowId once the add commands are fired.
            int rID = (int)xiObjectToAdd.GetType().GetProperty("Id").GetValue(xiObjectToAdd, null);

            // Used later when adding the action point object, this value is the UDSO
            // value of the passed in xiRowSource
            int sourceUDSO = 0;

            // Adding above takes the source row's UDSO and adding below takes the next one. For
            // example, a source at UDSO 4 gives 4 above and 5 below. Without an ActionPoint source
            // the value stays 0.
            if (xiAddAbove)
            {
                if (xiRowSource != null && xiRowSource is ActionPoint)
                    sourceUDSO = ((ActionPoint)xiRowSource).IssueLogCurrentUDSO;
            }
            else
            {
                if (xiRowSource != null && xiRowSource is ActionPoint)
                    sourceUDSO = ((ActionPoint)xiRowSource).IssueLogCurrentUDSO+1;
            }

            // The application's current add type is checked before NewIssueRequired, so the
            // NewIssueRequired branch is reached only when that type is neither Issue nor
            // ActionPoint.
            if (ApplicationStateManager.Instance.CurrentAddObjectType == eDataModelItemType.Issue)
            {
                // Here we need to add an issue that will be associated with the action point
                Hashtable comProps = ColumnHelper.FirstItemCommandProperties(sourceUDSO);
                // The new item is placed at the computed UDSO in addition to the first-item
                // properties.
                comProps.Add(typeof(ActionPoint).GetProperty("IssueLogCurrentUDSO"), sourceUDSO);
                FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, comProps));
                ActiveColumn = GridControlState.eColumnName.IssueDescription;
            }
            else if (ApplicationStateManager.Instance.CurrentAddObjectType == eDataModelItemType.ActionPoint)
            {
                // Here we need to add an action point, cloning the row source where there is one
                if (xiRowSource != null)
                {
                    FireOnControlComplex(this,
                        new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.CreateCloneCommandProperties(xiRowSource, true, xiAddAbove)));

                    ActiveColumn = ColumnHelper.DefaultColumnName;
                }
                // occurs when the grid is empty and we intend to add the first item
                else
                {
                    FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.FirstItemCommandProperties(sourceUDSO)));
                    ActiveColumn = GridControlState.eColumnName.IssueDescription;
                }
            }
            else if (xiObjectToAdd is ActionPoint && ((ActionPoint)xiObjectToAdd).NewIssueRequired)
            {
                    FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.FirstItemCommandProperties(sourceUDSO)));
                    ActiveColumn = GridControlState.eColumnName.IssueDescription;
                
            }
            else
            {
                // This clones xiRowSource, so this path expects a row source to be present.
                FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.CreateCloneCommandProperties(xiRowSource, true, xiAddAbove)));
                ActiveColumn = ColumnHelper.DefaultColumnName;
            }

            ActiveRowId = rID;
            // Re-sorts by UDSO so the new row appears at the position computed above. This must
            // stay inside the batch.
            UpdateSortOrderToUDSO();

            // The batch start and end bracket every command fired for this add, so they are
            // grouped as one unit.
            FireOnBatchEnd(this, new ControlBatchEventArgs());
        }

        /// <summary>
        /// Common sort method responsible for sorting the grids - called from the infragistics events as well as other toolstrip
        /// menu commands on external includers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void mGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            if (e.Band.SortedColumns != null && e.Band.SortedColumns.Count > 0)
            {
                // remember the last issue column that was sorted on
                string colKey = e.Band.SortedColumns[0].Key;
                // These literals must match the grid column keys. A sort on any other column
                // leaves LastIssueSort unchanged.
                if (colKey == "IssueName" ||
                    colKey == "DateRaised" ||
                    colKey == "Description" ||
                    colKey == "Impact" ||
                    colKey == "Responsible" ||
                    colKey == "IssueStatus")
                {
                    IssueLogSortComparer.LastIssueSort = colKey;
                }
            }
            // The last issue sort is recorded before the base handler applies the sort.
            base.mGrid_BeforeSortChange(sender, e);
        }

        /// <summary>
        /// Extended version of GetText to deal with bullet collections
        /// </summary>
        /// <returns>array of strings</returns>
        public override EditableText[] GetText()
        {
            ArrayList textList = new ArrayList();

            foreach (UltraGridRow row in mGrid.Rows)
            {
                foreach (UltraGridCell cell in row.Cells)
                {
                    if (cell.Value is IBulletRO)
                    {
                        EditableText single = new EditableText(((IBulletRO)cell.Value).Text, cell);
                        textList.Add(single);
                    }
                    else if (cell.Value is IBulletCollectionRO)
                    {
                        IBulletCollectionRO collection = (IBulletCollectionRO)cell.Value;
                        foreach (IBulletRO bullet in collection)
                        {
                            // Each bullet of a collection is identified by the pair of its cell
                            // and bullet, which SetText uses to find the bullet again.
                            textList.Add(new EditableText(bullet.Text, new Pair(cell, bullet)));
                        }
                    }
                    else if (cell.Value is string)
                    {
                        textList.Add(new EditableText((string)cell.Value, cell));
                    }
                    else if (cell.Value is IContactRO)
                    {
                        // Contacts contribute their Name. SetText acts only on bullets and on
                        // cells holding strings.
                        EditableText single = new EditableText(((IContactRO)cell.Value).Name, cell);
                        textList.Add(single);
                    }
                }
            }

            EditableText[] texts = new EditableText[textList.Count];
            textList.CopyTo(texts);

            return (texts);
        }

        /// <summary>
        /// Extended version of SetText to deal with bullet collections
        /// </summary>
        public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
        {
            UltraGridCell cell = xiTextToSet.Identifier as UltraGridCell;
            Pair pair = xiTextToSet.Identifier as Pair;

            Bullet bullet = null;
            if (cell != null)
            {
                bullet = cell.Value as Bullet;
            }
            else if (pair != null)
            {
                bullet = pair.Second as Bullet;
            }

            if (bullet != null)
            {
                if (xiExecuteAsBatch)
                {
                    // With xiExecuteAsBatch the change is wrapped in its own batch under the
                    // replace-text tag. Otherwise the caller is expected to own the batch.
                    FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
                }
                FireOnControlChanged(this, new ControlChangedEventArgs(bullet, typeof(Bullet).GetProperty("Text"), xiTextToSet.Text));
                if (xiExecuteAsBatch)
                {
                    FireOnBatchEnd(this, new ControlBatchEventArgs());
                }
            }
            else if (cell != null && cell.Value is string)
            {
                IProjectDataObjectBaseRO dataIssue = GetDataObjectFromRowIndex(cell.Row.Index);
                if (dataIssue != null)
                {
                    UltraGridColumn column = cell.Column;
                    PropertyInfo[] piArray = ColumnHelper.ColumnPropertyInfoArray(ColumnHelper.ColumnEnumFromString(column.Key), GridBaseColumnHelper.eCell.CellValue);
                    PropertyInfo pi = null;
                    if (piArray.Length == 1)
                    {
                        // simple scalar properties just require the issue itself
                        pi = piArray.GetValue(0) as PropertyInfo;
                    }
                    else
                    {
                        PropertyInfo propertyToUse = null;
                        // Every property except the last is followed to reach the object that owns
                        // the value. For example, with three properties the first two are
                        // navigated and the third is set on the result.
                        for (int i = 0; i < piArray.Length - 1; i++)
                        {
                            propertyToUse = piArray[i] as PropertyInfo;
                            if (propertyToUse != null)
                            {
                                // If a step is not an IProjectDataObjectBaseRO, dataIssue becomes
                                // null for the remaining steps.
                                dataIssue = propertyToUse.GetValue(dataIssue, null) as IProjectDataObjectBaseRO;
                            }
                        }
                        pi = piArray.GetValue(piArray.Length - 1) as PropertyInfo;
                    }

                    //
                    //
                    // Based on the pi setup the property in the ActionPoint object, note that these properties
                    // are actually the once handled by the drop downs and the pi detemined above actually determine
                    // the datasource of whats edited
                    //
                    //
                    if (xiExecuteAsBatch)
                    {
                        FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
                    }
                    FireOnControlChanged(this, new ControlChangedEventArgs(dataIssue, pi, xiTextToSet.Text));
                    if (xiExecuteAsBatch)
                    {
                        FireOnBatchEnd(this, new ControlBatchEventArgs());
                    }
                }// if Data issue updatable
            }// else if Case String
        }// SetText

        public override TalraBex.DataModel.UIState.eControlType ControlType
        {
            get
            {
                return eControlType.IssueLogGrid;
            }
        }

        /// <summary>
        /// Sets the active control type
        /// </summary>
        protected override void SetActiveControlType()
        {
            Trace.Write(eTraceLevel.Function, "Entry: IssueLogGrid.SetActiveControlType()");

            ApplicationStateManager.Instance.ActiveControl = eControlType.IssueLogGrid;

            Trace.Write(eTraceLevel.Function, "Exit: IssueLogGrid.SetActiveControlType()");
        }

        /// <summary>
        /// Sets the data type this grid accepts
        /// </summary>
        protected override void SetControlAccepts()
        {
            Trace.Write(eTraceLevel.Function, "Entry: IssueLogGrid.SetControlAccepts()");

            // Both item types are accepted as flags, so the grid accepts action points and
            // bullets.
            ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.ActionPoint | eDataModelItemType.Bullet;

            Trace.Write(eTraceLevel.Function, "Exit: IssueLogGrid.SetControlAccepts()");
        }

        /// <summary>
        /// Returns the highest action point id in the current project
        /// </summary>
        /// <returns>The highest id</returns>
        protected override int GetMaxRowId()
        {
            // Returns 0 when the project has no action points. Only action point ids are
            // considered.
            int maxId = 0;
            foreach(ActionPoint ap in Interface.Instance.CurrentProject.ActionPoints)
            {
                if(ap.Id > maxId)
                {
                    maxId = ap.Id;
                }
            }
            return maxId;
        }

        /// <summary>
        /// Intialise the layout, asscociating evaluators with the Infragistics grid, this is primarily for
        /// the embedded combo datasource evaluation for the status column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void mGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            base.mGrid_InitializeLayout(sender, e);

            UltraGridColumn ugDescription = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.IssueDescription.ToString()];
            // Issue-level columns use the issue log merge evaluator, so these cells can merge
            // across rows that belong to the same issue. Columns that already have one keep it.
            if (ugDescription != null && !(ugDescription.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugDescription.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }

            UltraGridColumn ugIssue = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.IssueName.ToString()];
            if (ugIssue != null && !(ugIssue.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugIssue.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }
            UltraGridColumn ugImpact = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Impact.ToString()];
            if (ugImpact != null && !(ugImpact.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugImpact.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }
            UltraGridColumn ugIssueStatus = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.IssueStatus.ToString()];
            if (ugIssueStatus != null && !(ugIssueStatus.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugIssueStatus.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }
            UltraGridColumn ugResponsible = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.IssueResponsibleContact.ToString()];
            if (ugResponsible != null && !(ugResponsible.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugResponsible.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }
            UltraGridColumn ugDateRaised = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.DateRaised.ToString()];
            if (ugDateRaised != null && !(ugDateRaised.MergedCellEvaluator is IssueLogMergeEvaluator))
            {
                ugDateRaised.MergedCellEvaluator = new IssueLogMergeEvaluator();
            }
            UltraGridColumn ugStatus = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ActionPointStatus.ToString()];
            if (ugStatus != null)
            {
                StatusComboEditor sce = ugStatus.EditorControl as StatusComboEditor;
                if (sce != null)
                {
                    // The action point status combo lists action point statuses only.
                    sce.PopulateComboByObjectType(eDataModelItemType.ActionPoint);
                }
            }
        }

        /// <summary>
        /// ColumnHelper to be used by all derivations of this class
        /// Creates a new IssueLogColumnHelper object if one does not already exist
        /// </summary>
        public override TalraBex.ControlLib.Grid.GridBaseColumnHelper ColumnHelper
        {
            get
            {
                Trace.Write(eTraceLevel.Property, "Get the property ColumnHelper");

                // The helper is created lazily once and then shared through the static field by
                // all instances.
                if (mColumnHelper == null)
                {
                    mColumnHelper = new IssueLogColumnHelper();
                }
                return mColumnHelper;
            }
        }
        #endregion
    }
}
