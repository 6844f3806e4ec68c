/*
 * Displays the events of one activity group in a grid built on GridBase, with a title label on the
 * first page, status-aware editing, one-step completion, text find-and-replace support and
 * printing. Selection, the active cell position and the cell-activate flag are static members, so
 * every instance of this grid shares them. Non-pagination instances also subscribe to the static
 * OnSelectionChanged and StoredCellActivateRequired events, so a change raised through any one
 * instance reaches all of them. Edits are not written straight into the data: they are raised as
 * ControlChangedEventArgs or queued in mUpdatesToMake and committed. UpdateControlState sets
 * ActivityGroup, which ColumnHelper reads each time it builds a helper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors.Contact;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
using Infragistics.Win.UltraWinDataSource;
using System.Collections.Specialized;


namespace TalraBex.ControlLib.Grid
{
    public class ActivityGroupDetailGrid : GridBase
    {   
        #region Class Data
        /// <summary>
        /// Title bar shown above the grid on page one only; created on demand in RefreshAppearance
        /// and stays null until then, which is why every user checks it for null.
        /// </summary>
        private PageLabel mGridLabel;
        /// <summary>
        /// True only while UpdateSelection is pushing the shared selection into this grid's rows,
        /// so selection handlers can tell those changes apart from user changes.
        /// </summary>
        private bool mUpdatingSelection = false;
        /// <summary>
        /// Shared by every instance because it is static: it holds the data objects, not grid rows,
        /// so a selection survives re-binding and applies to each grid that shows the same events.
        /// </summary>
        protected static ArrayList mSelectedRows = new ArrayList();
        /// <summary>
        /// Static backing for ActivateCell, shared by all instances in the same way as the
        /// selection.
        /// </summary>
        protected static bool mActivateCell = false;
        public delegate void SelectionChangedHandler(object sender, SelectionChangedArgs e);
        /// <summary>
        /// Static event: FireRowUpdateRequired on any instance calls UpdateSelection on every
        /// non-pagination instance still subscribed.
        /// </summary>
        public static event SelectionChangedHandler OnSelectionChanged;
        /// <summary>
        /// Static, so the active column and row id read through ActiveColumn and ActiveRowId are
        /// the same for every instance.
        /// </summary>
        protected static GridControlState.eColumnName mActiveColumn;
        protected static int mActiveRowId;
        /// <summary>
        /// Set from the control state in UpdateControlState; ColumnHelper and ImportUDSO_Click read
        /// it.
        /// </summary>
        protected IActivityGroupRO mActivityGroup;
        #endregion

        #region Constructor
        /// <summary>
        /// Pagination grids do not subscribe to selection changes, so only the main grid reacts
        /// when the shared selection is rebroadcast.
        /// </summary>
        public ActivityGroupDetailGrid(FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid)
            : base(xiFormatDialogue, xiPaginationGrid)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.ActivityGroupDetailGrid()");

            if (!xiPaginationGrid)
                OnSelectionChanged += new SelectionChangedHandler(UpdateSelection);

            Trace.Write(eTraceLevel.Internal, "Exit : ActivityGroupDetailGrid.ActivityGroupDetailGrid()");
        }
        #endregion
        
        #region Overrides
        /// <summary>
        /// Before a new Event is handed to the base add, it is given a description bullet with no
        /// bullet type, in this control's font; other object types pass through unchanged.
        /// </summary>
        public override void FireAddCommand(IProjectDataObjectBaseRO xiObjectToAdd, IProjectDataObjectBaseRO xiRowSource, eComplexEventType xiComplexType, bool xiAddAbove)
        {
            if (xiObjectToAdd is Event)
            {
                Bullet bullet = null;
                bullet = (Bullet)Interface.Instance.CreateObjectFromType(typeof(Bullet), Guid.NewGuid());
                bullet.Font = mControlState.ControlFont;
                bullet.Type = eBulletType.None;
                ((Event)xiObjectToAdd).Description = bullet;
            }
            base.FireAddCommand(xiObjectToAdd, xiRowSource, xiComplexType, xiAddAbove);
        }
        
        /// <summary>
        /// After the base binds the data, custom sort comparers are attached to the Contact and
        /// Status columns so sorting follows those types' own ordering rather than the cell value's
        /// default comparison.
        /// </summary>
        public override void BindData(FilterableCollection xiData)
        {
            base.BindData(xiData);
            if (mGrid.DisplayLayout.Bands[0] != null && mGrid.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                // A column lookup that throws, or any other failure here, is ignored, leaving the
                // comparers as they were; a null column is skipped as well.
                try
                {
                    UltraGridColumn contactColumn = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Contact.ToString()];
                    if (contactColumn != null)
                    {
                        // A comparer is only assigned when the column does not already have one of
                        // that type, so repeated binding does not replace it each time.
                        if (!(contactColumn.SortComparer is ContactSortComparer))
                            contactColumn.SortComparer = new ContactSortComparer();
                    }

                    UltraGridColumn statusColumn = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Status.ToString()];
                    if (statusColumn != null)
                    {
                        if (!(statusColumn.SortComparer is Editors.EventStatusSortComparer))
                            statusColumn.SortComparer = new Editors.EventStatusSortComparer();
                    }
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Marks the events in scope as finished in a single commit: with an active cell only that
        /// cell's row is used, otherwise every selected row whose data object is an event.
        /// </summary>
        protected override void CompleteItem()
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetail.CompleteItem()");
            ArrayList rowSources = new ArrayList();
            if (mGrid.ActiveCell != null)
            {
                UltraDataRow row = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
                if (row != null && row.Tag is IEventRO)
                    rowSources.Add(row.Tag);
            }
            else
            {
                SelectedRowsCollection rows = mGrid.Selected.Rows;
                foreach (UltraGridRow row in rows)
                {
                    if (row.ListObject is UltraDataRow && ((UltraDataRow)row.ListObject).Tag is IEventRO)
                        rowSources.Add(((UltraDataRow)row.ListObject).Tag);
                }
            }

            ArrayList changes = new ArrayList();
            foreach (IEventRO rowSource in rowSources)
            {
                Hashtable changeList = new Hashtable();
                // The finished status depends on the event type: ToBeDone becomes Completed,
                // Expected becomes ReceivedCompleted and Meeting becomes DeliveredCompleted; any
                // other type still adds a change, but with an empty change list.
                if (rowSource.EventType == eEventType.ToBeDone)
                    changeList.Add(typeof(Event).GetProperty("Status"),
                        eStatus.Completed);
                else if (rowSource.EventType == eEventType.Expected)
                    changeList.Add(typeof(Event).GetProperty("Status"),
                        eStatus.ReceivedCompleted);
                else if (rowSource.EventType == eEventType.Meeting)
                    changeList.Add(typeof(Event).GetProperty("Status"),
                        eStatus.DeliveredCompleted);

                ControlChangedEventArgs change =
                    new ControlChangedEventArgs(
                    rowSource,
                    changeList);
                changes.Add(change);
            }

            // Queued changes are applied by CommitChanges below, together with anything already
            // waiting in mUpdatesToMake.
            mUpdatesToMake.AddRange(changes);
            
            // The active editor leaves edit mode before the commit, so an open edit is not left
            // pending over the status change.
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
                mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);

            CommitChanges(eCutCopyPaste.None);
        
            Trace.Write(eTraceLevel.Internal, "Exit: ActivityGroupDetail.CompleteItem()");
        }
        
        /// <summary>
        /// Supplies the single format button, which opens the format dialogue; its second argument
        /// is the resize-scaled height of a 6 by 6 size.
        /// </summary>
        public override ControlFormatButtonInfo[] FormatButtons
        {
            get
            {
                int numberOfToolsToOffset = 6;
                int num = (int)ResizeManager.GetSize(new SizeF(numberOfToolsToOffset, numberOfToolsToOffset)).Height;
                ControlFormatButtonInfo fbi = new ControlFormatButtonInfo(new EventHandler(ShowFormatDialogue_Click), num, 3);
                return new ControlFormatButtonInfo[] { fbi };
            }
        }
        
        protected override void ShowFormatDialogue_Click(object sender, EventArgs e)
        {
            if (FormatDialogue != null)
                FormatDialogue(mPageNumber, this, eDialogue.ActivityGroupDetailTimelineFormatDialogue, mControlState);
        }
        
        /// <summary>
        /// Height left for one row, computed as a quarter of the space under the header and the
        /// icon line, less 4. Example: slide height 600 and HeightRatio 0.5 give 300; a 20 header
        /// leaves 280; if the icon font measures 16 points, 16 times 1.9 is 30.4, cut to 30,
        /// leaving 250; 250 / 4 = 62, minus 4 gives 58. With no current project the result is 0 / 4
        /// - 4 = -4.
        /// </summary>
        public override int MaxRowHeight
        {
            get
            {
                int availableHeight = 0;
                if (Interface.Instance.CurrentProject != null)
                {
                    // Pagination grids measure against the fixed slide size, normal grids against
                    // the current slide size, so both scale with their own surface.
                    if (mIsPaginationGrid)
                        availableHeight = (int)(ResizeManager.FixedSlideSize.Height * mControlState.HeightRatio);	// For pagination controls
                    else
                        availableHeight = (int)(ResizeManager.SlideSize.Height * mControlState.HeightRatio);

                    availableHeight -= HeaderHeight();

                    string fontName = Interface.Instance.CurrentProject.ProjectFontName;
                    const float MaxIconSizeInPoints = 12;
                    using (Font iconFont = new Font(fontName, MaxIconSizeInPoints, FontHelper.Style(fontName, FontStyle.Bold)))
                    {
                        availableHeight -= (int)(ResizeManager.GetFontSizeInPoints(iconFont, mIsPaginationGrid) * 1.9f);
                    }
                }

                return (availableHeight / 4) - 4;
            }
        }
        
        #region RefreshAppearance
        /// <summary>
        /// On page one decides whether the grid and its label are visible, then rebuilds the
        /// label's title text and sort description before the base refresh.
        /// </summary>
        protected override void RefreshAppearance()
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.RefreshAppearance()");
            
            if (mPageNumber == 1)
            {
                // Page one is shown when it has rows or when there is just one page, so an empty
                // first page of a multi-page set is hidden rather than shown as a bare title.
                if (mGrid.Rows.Count > 0 || mTotalPageNumber == 1)
                    mGridLabelOnFirstPage = true;
                else
                    mGridLabelOnFirstPage = false;
            }

            if (mPageNumber == 1)
            {
                if (!mGridLabelOnFirstPage)
                {
                    mGrid.Visible = false;
                    if (mGridLabel != null)
                        mGridLabel.Visible = false;
                }
                else
                {
                    mGrid.Visible = true;
                    if (mGridLabel != null)
                        mGridLabel.Visible = true;
                }
            }

            if (mPageNumber == 1 && mGridLabelOnFirstPage)
            {
                // Cast with as, yet used without a null check below, so the control state must be
                // an ActivityGroupDetailControlState whenever the label is shown.
                ActivityGroupDetailControlState agdcState = mControlState as ActivityGroupDetailControlState;

                if (mGridLabel == null)
                    mGridLabel = new GridPageLabel(this);
                    
                mGridLabel.Dock = DockStyle.Top;

                mGridLabel.BackColor = CustomSettings.Colours.GridTitle;
                mGridLabel.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText,
                    CustomSettings.Colours.GridTitle);



                string colTitle = GridControlState.ColumnTitle(agdcState.ColumnSortOrder[0].Name);
                string format = StringCache.Instance.GetString("ActivityGroupDetailGridTitleFormat");

                // When the first sort column is a real column its title gets the sort prefix; the
                // placeholder order column gets a leading space instead.
                if (agdcState.ColumnSortOrder[0].Name != GridControlState.eColumnName.IsPlaceHolderOrder)
                {
                    colTitle = StringCache.Instance.GetString("GridSortOrderPrefixTag") + colTitle;
                }
                else
                {
                    colTitle = " " + colTitle;
                }

                // The title format gains a {1} slot; the label is given the format and the sort
                // text separately and SetupTitleBar then builds the bar from them.
                format += "{1}";

                mGridLabel.Text = format;

                mGridLabel.TitleFormat = format;

                mGridLabel.SortBy = colTitle;

                ((GridPageLabel)mGridLabel).SetRestoreUDSOEnabled(RestoreUDSOEnabled, UDSOSaved);

                mGridLabel.SetupTitleBar();

                // Added to Controls only once, so repeated refreshes reuse the same label
                // instance.
                if (!Controls.Contains(mGridLabel))
                    Controls.Add(mGridLabel);
            }

            base.RefreshAppearance();

            Trace.Write(eTraceLevel.Internal, "Exit : ActivityGroupDetailGrid.RefreshAppearance()");
        }

        #endregion
        
        /// <summary>
        /// Does nothing until the label exists; once created, RefreshAppearance also pushes the
        /// current flag on each refresh.
        /// </summary>
        public void SetRestoreUDSOEnabled(bool xiEnabled)
        {
            if (mGridLabel != null)
                ((GridPageLabel)mGridLabel).SetRestoreUDSOEnabled(xiEnabled, UDSOSaved);
        }

        #region Context menu
        /// <summary>
        /// Builds the right-click menu for a screen point: the point is turned into grid client
        /// coordinates to find the row and its data object.
        /// </summary>
        public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiPosition)
        {
            Point clientPoint = mGrid.PointToClient(xiPosition);
            ArrayList menuItems = new ArrayList();
            IProjectDataObjectBaseRO rowSource = GetRowSourceFromCoords(clientPoint.X, clientPoint.Y);
            UltraGridRow row = GetRowFromCoords(clientPoint.X, clientPoint.Y);

            // Right-clicking a row outside the selection clears cells, columns and rows and
            // selects only that row; right-clicking a row that is already selected keeps a
            // multi-row selection.
            if (row != null && !row.Selected)
            {
                mGrid.Selected.Cells.Clear();
                mGrid.Selected.Columns.Clear();
                mGrid.Selected.Rows.Clear();
            }

            if (row != null)
                row.Selected = true;

            menuItems.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuSort", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuSortAZIdentifier", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuSortZAIdentifier", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuFormatTextIdentifier", eMenuEnabledType.DependsOnState));

            // Items for going to a contact and exporting are only offered over an event row;
            // export is left out for ToBeDone events.
            if (rowSource != null)
            {
                if (rowSource is IEventRO)
                    menuItems.Add(new ContextMenuItem("ContextMenuGoToContactIdentifier", eMenuEnabledType.True));

                if (rowSource is IEventRO && ((IEventRO)rowSource).EventType != eEventType.ToBeDone)
                    menuItems.Add(new ContextMenuItem("ContextMenuOutlookExportIdentifier", eMenuEnabledType.True));
            }

            menuItems.Add(new ContextMenuItem("ContextMenuAddAction", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuAddMeeting", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuAddMilestone", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));
            menuItems.Add(new ContextMenuItem("ContextMenuHide", eMenuEnabledType.DependsOnState));
            menuItems.Add(new ContextMenuItem("ContextMenuUnhide", eMenuEnabledType.DependsOnState));
            // Base items are appended after this grid's own items, so they appear at the end of
            // the menu.
            menuItems.AddRange(base.GetContextMenuItemsFromPosition(xiPosition));

            return (ContextMenuItem[])menuItems.ToArray(typeof(ContextMenuItem));
        }

        /// <summary>
        /// Same coordinate conversion as the context menu, returning the data object under the
        /// screen point or whatever GetRowSourceFromCoords gives for empty space.
        /// </summary>
        public override IProjectDataObjectBaseRO DataObjectAtPosition(Point xiPosition)
        {
            Point clientPoint = mGrid.PointToClient(xiPosition);
            return GetRowSourceFromCoords(clientPoint.X, clientPoint.Y);
        }
        #endregion

        protected override void SetActiveControlType()
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.SetActiveControlType()");
            ApplicationStateManager.Instance.ActiveControl = eControlType.Grid3;
            Trace.Write(eTraceLevel.Internal, "Exit : ActivityGroupDetailGrid.SetActiveControlType()");
        }

        protected override void SetControlAccepts()
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.SetControlAccepts()");
            // Accepts all three event status kinds, combined as flags.
            ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.EventStatus_ToBeDone | eDataModelItemType.EventStatus_Expected | eDataModelItemType.EventStatus_Meeting;
            Trace.Write(eTraceLevel.Internal, "Exit : ActivityGroupDetailGrid.SetControlAccepts()");
        }
        
        #region Print
        /// <summary>
        /// Prints the title label scaled to the target width, then the grid into the space left
        /// below it. Example: target 800 wide and label 400 wide give a scale of 2; a 30 high label
        /// takes 60, so the grid is drawn from Y + 60 with height reduced by 60.
        /// </summary>
        public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGridPrintControl()");
            
            if (mGridLabel != null)
            {
                PageLabel printPageLabel = mGridLabel;
                float scaleFactorWidth = (float)xiTarget.Width / (float)printPageLabel.Width;

                string origSortBy = printPageLabel.SortBy;
                // When settings ask for it, the sort text is cleared only for printing and
                // restored right after, rebuilding the title bar each time so the drawn label
                // matches.
                if (CustomSettings.Print.PageLabelHideSortByOnPrint)
                {
                    printPageLabel.SortBy = "";
                    printPageLabel.SetupTitleBar();
                }

                // Draw the Label title to the supplied graphics using the supplied scale
                PaintControlToBitmap(printPageLabel, xiGraphics, xiTarget.X, xiTarget.Y, scaleFactorWidth, true, this);
                if (CustomSettings.Print.PageLabelHideSortByOnPrint)
                {
                    printPageLabel.SortBy = origSortBy;
                    printPageLabel.SetupTitleBar();
                }

                // Draw the section of this control below the Label title to the specified graphics
                Rectangle gridRectTarget = new Rectangle(xiTarget.X, xiTarget.Y + (int)(printPageLabel.Height * scaleFactorWidth), xiTarget.Width, xiTarget.Height - (int)(printPageLabel.Height * scaleFactorWidth));
                base.PrintControl(xiGraphics, gridRectTarget);
            }
            else
            {
                // Without a label the grid gets the whole target rectangle.
                base.PrintControl(xiGraphics, xiTarget);
            }

            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGridPrintControl()");
        }
        #endregion
        
        /// <summary>
        /// Gets and sets the current ActivityGroup
        /// </summary>
        public IActivityGroupRO ActivityGroup
        {
            get
            {
                return mActivityGroup;
            }
            set
            {
                mActivityGroup = value;
            }
        }

        /// <summary>
        /// Builds a new helper on each access from the current activity group and control state, so
        /// it reflects the latest ActivityGroup.
        /// </summary>
        public override GridBaseColumnHelper ColumnHelper
        {
            get
            {
                return new ActivityGroupDetailColumnHelper(mActivityGroup, mControlState) as GridBaseColumnHelper;
            }
        }
        
        public override eControlType ControlType
        {
            get
            {
                Trace.Write(eTraceLevel.Low, "Get the property ControlType");
                return eControlType.Grid3;
            }
        }
        
        /// <summary>
        /// Reads and writes the static field, so every instance reports the same active column;
        /// ActiveRowId works the same way.
        /// </summary>
        public override GridControlState.eColumnName ActiveColumn
        {
            get { return mActiveColumn; }
            set { mActiveColumn = value; }
        }
        public override int ActiveRowId
        {
            get { return mActiveRowId; }
            set { mActiveRowId = value; }
        }

        #region Selection change handlers
        /// <summary>
        /// Sorts the shared list in place by each event's current user-defined sort order, then
        /// returns a read-only wrapper over it, so callers see later changes but cannot modify it;
        /// the sort runs on every access.
        /// </summary>
        public override ArrayList SelectedRows
        {
            get
            {
                mSelectedRows.Sort(new ActivityGroupDetailUDSOComparer());
                ArrayList rows = ArrayList.ReadOnly(mSelectedRows);
                return rows;
            }
        }

        /// <summary>
        /// Duplicates are ignored, so an item appears at most once; the list is recreated if it has
        /// been set to null.
        /// </summary>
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

        /// <summary>
        /// A null list is replaced by an empty one and nothing else is done.
        /// </summary>
        public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
        {
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
                return;
            }

            mSelectedRows.Remove(xiItem);
        }

        public override void ClearSelectedRows()
        {
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
                return;
            }

            mSelectedRows.Clear();
        }

        /// <summary>
        /// Pushes the shared selection into this grid's rows: matching rows are selected, all
        /// others deselected. The first match becomes the active row and gets focus, and when
        /// scrolling is requested a scroll-into-view request is raised for it.
        /// </summary>
        public override void UpdateSelection(object sender, SelectionChangedArgs e)
        {
            mUpdatingSelection = true;
            bool reflectSelection = true;

            if (mGrid != null && mGrid.Rows != null)
            {
                foreach (UltraGridRow r in mGrid.Rows)
                {
                    // The row's data object is found through the grid row's own list object, so
                    // sorting the grid does not change which data object a row maps to.
                    if (SelectedRows.Contains(((UltraDataRow)r.ListObject).Tag))
                    {
                        if (reflectSelection)
                        {
                            reflectSelection = false;
                            mGrid.ActiveRow = r;

                            mGrid.Focus();
                            if (e.RequestScroll)
                            {
                                Infragistics.Win.UIElement uie = mGrid.ActiveRow.GetUIElement();
                                // With no UI element the rectangle stays empty, so the request is
                                // for a zero-size rectangle at the grid's top.
                                Rectangle rect = Rectangle.Empty;
                                if (uie != null)
                                    rect = uie.Rect;


                                // The row rectangle is relative to the grid, so the grid's Top is
                                // added to place it in this control's coordinates.
                                rect.Location = new Point(rect.Left, rect.Top + mGrid.Top);
                                OnScrollControlIntoViewRequested(new ScrollControlIntoViewArgs(rect));
                            }
                        }
                        r.Selected = true;
                    }
                    else
                        r.Selected = false;
                }
            }

            mUpdatingSelection = false;
        }

        public override bool UpdatingSelection
        {
            get { return mUpdatingSelection; }
        }

        protected override bool ActivateCell
        {
            get { return mActivateCell; }
            set { mActivateCell = value; }
        }

        /// <summary>
        /// Raises the static event with no sender, so every subscribed instance, including this one
        /// if it subscribed, re-applies the selection.
        /// </summary>
        public override void FireRowUpdateRequired(bool xiRequestScroll)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(null, new SelectionChangedArgs(xiRequestScroll));
            }
        }
        #endregion

        /// <summary>
        /// Cancels any cell update whose new value is a group contact, so a group can never be
        /// assigned to an event here.
        /// </summary>
        protected override void mDataSource_CellDataUpdating(object sender, CellDataUpdatingEventArgs e)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActionList.mDataSource_CellDataUpdating()");

            if ((e.NewValue is Contact) &&
                ((Contact)e.NewValue).Type == eContactType.Group)
                e.Cancel = true;
            Trace.Write(eTraceLevel.Internal, "Exit: ActionList.mDataSource_CellDataUpdating()");
        }

        /// <summary>
        /// DBNull values are ignored; non-contact columns go to the base handler, while the Contact
        /// column goes through UpdateContact with the event's current contact, its
        /// ResponsibleContact property and the new value as text.
        /// </summary>
        protected override void mDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.mDataSource_CellDataUpdated()");

            GridControlState.eColumnName columnName = ColumnHelper.ColumnEnumFromString(e.Column.Key);
            if (!(e.NewValue is DBNull))
            {
                if (columnName != GridControlState.eColumnName.Contact)
                {
                    base.mDataSource_CellDataUpdated(sender, e);
                }
                else
                {
                    UltraDataRow row = e.Row;
                    IProjectDataObjectBaseRO rowSource = row.Tag as IProjectDataObjectBaseRO;
                    IProjectDataObjectBaseRO currentValue = ColumnHelper.CellValue(
                        columnName, rowSource, GridBaseColumnHelper.eCell.CellParent) as ProjectDataObjectBase;

                    if (columnName == GridControlState.eColumnName.Contact)
                        UpdateContact(rowSource, currentValue, typeof(Event).GetProperty("ResponsibleContact"), e.NewValue.ToString());
                }
            }

            Trace.Write(eTraceLevel.Internal, "Exit: ActivityGroupDetailGrid.mDataSource_CellDataUpdated()");
        }

        /// <summary>
        /// Stores the activity group from the state, then resizes the control from the slide size
        /// and ratios unless it is docked to fill, with layout suspended until the base has applied
        /// the rest of the state.
        /// </summary>
        public override void UpdateControlState(ControlState xiState)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: Grid.UpdateControlState()");

            // Sets ActivityGroup so that we can refresh
            ActivityGroupDetailControlState agdcState = (ActivityGroupDetailControlState)xiState;
            ActivityGroup = agdcState.ActivityGroup;
            mGrid.SuspendLayout();

            if (mIsPaginationGrid || Dock != DockStyle.Fill)
            {
                // mResizing is held true only around the position and size change, so resize
                // handling can tell a state-driven resize from any other.
                mResizing = true;
                // Left always uses the current slide width, even for pagination grids, while width
                // and height follow the pagination choice below.
                this.Left = (int)(ResizeManager.SlideSize.Width * xiState.LeftRatio);

                Size newSize;
                if (mIsPaginationGrid)
                {
                    newSize = new Size((int)(ResizeManager.FixedSlideSize.Width * xiState.WidthRatio),
                    (int)(ResizeManager.FixedSlideSize.Height * agdcState.GridHeightRatio));	// For pagination controls
                }
                else
                {
                    newSize = new Size((int)(ResizeManager.SlideSize.Width * xiState.WidthRatio),
                    (int)(ResizeManager.SlideSize.Height * agdcState.GridHeightRatio));
                }
                
                // Size is assigned only when it differs, avoiding a resize event for no change.
                if (this.Size != newSize)
                    this.Size = newSize;

                mResizing = false;
            }

            base.UpdateControlState(xiState);
            mGrid.ResumeLayout();

            Trace.Write(eTraceLevel.Internal, "Exit: UpdateControlState()");
        }

        /// <summary>
        /// A grid docked to fill is sized by its parent, so sizing from state is skipped.
        /// </summary>
        public override void SizeControlFromState()
        {
            if (Dock != DockStyle.Fill)
                base.SizeControlFromState();
        }

        /// <summary>
        /// Collects every editable text in the grid for find and replace. Each entry carries an
        /// identifier SetText later uses: the cell itself, or for items of a bullet collection a
        /// Pair of the cell and that bullet.
        /// </summary>
        public override EditableText[] GetText()
        {
            ArrayList arl = new ArrayList();
            foreach (UltraGridRow row in mGrid.Rows)
            {
                foreach (UltraGridCell cell in row.Cells)
                {
                    // An event is matched before a bullet, so for an event cell the text is its
                    // description text rather than any other value.
                    if (cell.Value is IEventRO)
                    {
                        EditableText text = new
                            EditableText(((IEventRO)cell.Value).DescriptionText, cell);
                        arl.Add(text);
                    }
                    else if (cell.Value is IBulletRO)
                    {
                        EditableText text = new EditableText(((IBulletRO)cell.Value).Text, cell);
                        arl.Add(text);
                    }
                    else if (cell.Value is IBulletCollectionRO)
                    {
                        foreach (IBulletRO subItem in (IBulletCollectionRO)cell.Value)
                        {
                            arl.Add(new EditableText(subItem.Text, new Pair(cell, subItem)));
                        }
                    }
                    else if (cell.Value is string)
                    {
                        arl.Add(new EditableText((string)cell.Value, cell));
                    }
                    else if (cell.Value is IContactRO)
                    {
                        EditableText text = new EditableText(((IContactRO)cell.Value).Name, cell);
                        arl.Add(text);
                    }
                }
            }

            EditableText[] texts = new EditableText[arl.Count];
            arl.CopyTo(texts);
            return texts;
        }

        /// <summary>
        /// Applies replaced text back through control change events; when run as a batch, start and
        /// end events wrap each change so it forms one undoable step.
        /// </summary>
        public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
        {
            UltraGridCell cell = xiTextToSet.Identifier as UltraGridCell;
            Pair bulletPair = xiTextToSet.Identifier as Pair;
            Bullet bullet = null;
            if (cell != null)
            {
                // For a cell holding an event the text lives in the event's description bullet; a
                // Pair identifier carries the bullet as its second item.
                Event eventObject = cell.Value as Event;
                if (eventObject != null)
                    bullet = eventObject.Description;
                else
                    bullet = cell.Value as Bullet;
            }
            else if (bulletPair != null)
            {
                bullet = bulletPair.Second as Bullet;
            }

            if (bullet != null)
            {
                // set the changes via the control so that undo/cancel etc works
                if (xiExecuteAsBatch)
                    FireOnBatchStart(this,
                        new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));

                FireOnControlChanged(this,
                    new ControlChangedEventArgs(
                    bullet,
                    typeof(Bullet).GetProperty("Text"),
                    xiTextToSet.Text));

                if (xiExecuteAsBatch)
                    FireOnBatchEnd(this,
                        new ControlBatchEventArgs());
            }
            else if (cell != null && cell.Value is string)
            {
                // A plain string cell is written back by reflection: the column's property
                // descriptor name is looked up on the row object's runtime type and that property
                // is set.
                IProjectDataObjectBaseRO rowSource = GetDataObjectFromRowIndex(cell.Row.Index);
                if (rowSource != null)
                {
                    UltraGridColumn column = cell.Column;
                    string propertyDesc = column.PropertyDescriptor.Name;                   
                    Type t = rowSource.GetType();
                    PropertyInfo pi = t.GetProperty(propertyDesc);

                    if (xiExecuteAsBatch)
                        FireOnBatchStart(this,
                            new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));

                    FireOnControlChanged(this,
                        new ControlChangedEventArgs(
                        rowSource,
                        pi, xiTextToSet.Text));

                    if (xiExecuteAsBatch)
                        FireOnBatchEnd(this,
                            new ControlBatchEventArgs());
                }
            }
            else if (cell != null && cell.Value is IContactRO)
            {
                if (xiExecuteAsBatch)
                    FireOnBatchStart(this,
                        new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));

                // Contact text is matched to a project contact by exact, case-sensitive name,
                // taking the first match; if none matches, a new Contact with that name is
                // requested and assigned as the responsible contact.
                IContactRO foundContact = null;
                foreach (IContactRO c in Interface.Instance.CurrentProject.Contacts)
                {
                    if (xiTextToSet.Text == c.Name)
                    {
                        foundContact = c;
                        break;
                    }
                }

                IProjectDataObjectBaseRO rowSource = GetDataObjectFromRowIndex(cell.Row.Index);
                if (foundContact != null)
                    FireOnControlChanged(this,
                        new ControlChangedEventArgs(
                        rowSource,
                        typeof(Event).GetProperty("ResponsibleContact"),
                        foundContact));
                else
                {
                    ListDictionary changeList = new ListDictionary();
                    changeList.Add(typeof(Contact).GetProperty("Name"), xiTextToSet.Text);
                    FireOnControlChanged(this,
                        new ControlChangedEventArgs(
                        rowSource,
                        typeof(Event).GetProperty("ResponsibleContact"),
                        new ControlItemCreatedEventArgs(
                            typeof(Contact),
                            changeList)));

                }

                if (xiExecuteAsBatch)
                    FireOnBatchEnd(this,
                        new ControlBatchEventArgs());
            }
        }

        /// <summary>
        /// Requests a user-defined sort order import from file for the current activity group.
        /// </summary>
        public override void ImportUDSO_Click(object sender, System.EventArgs e)
        {
            FireOnRequestUDSOImport(
                new UDSOImportRequestArgs(eViewType.FileImport, eViewType.ExportAG, ActivityGroup)
                );
        }
        #region Cell Activation Management

        /// <summary>
        /// Static, so a stored-cell activation request raised by any instance reaches every
        /// non-pagination instance subscribed through ConnectCellActivateEvents.
        /// </summary>
        public static event EventHandler StoredCellActivateRequired;

        protected override void OnStoredCellActivateRequired(EventArgs e)
        {
            if (StoredCellActivateRequired != null)
            {
                StoredCellActivateRequired(this, e);
            }
        }

        public override void TidyUp()
        {
            // The handlers are removed in both TidyUp and Dispose. Removing one that is not attached
            // does nothing.
            StoredCellActivateRequired -= new EventHandler(GridBase_StoredCellActivateRequired);
            OnSelectionChanged -= new SelectionChangedHandler(UpdateSelection);
            base.TidyUp();
        }

        protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
        {
            if (!xiPaginationGrid) StoredCellActivateRequired += new EventHandler(GridBase_StoredCellActivateRequired);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            StoredCellActivateRequired -= new EventHandler(GridBase_StoredCellActivateRequired);
            OnSelectionChanged -= new SelectionChangedHandler(UpdateSelection);
        }

        /// <summary>
        /// Before a Status cell is edited, its combo is filled with the statuses for that row's
        /// event type, so only statuses valid for that type can be picked; other columns and
        /// non-event rows go straight to the base handler.
        /// </summary>
        protected override void mGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            Trace.Write(eTraceLevel.Internal, "Entry: ActivityGroupDetailGrid.mGrid_BeforeCellActivate()");
            if (e.Cell.Column.Key == GridControlState.eColumnName.Status.ToString())
            {
                IProjectDataObjectBaseRO rowSource = GetDataObjectFromRowIndex(e.Cell.Row.Index);
                if (rowSource is IEventRO)
                {
                    eEventType eventType = ((IEventRO)rowSource).EventType;
                    Editors.StatusComboEditor comboEditor = e.Cell.Column.EditorControl as Editors.StatusComboEditor;
                    if (comboEditor != null)
                    {
                        switch (eventType)
                        {
                            case eEventType.ToBeDone:
                                comboEditor.PopulateComboByObjectType(eDataModelItemType.EventStatus_ToBeDone);
                                break;
                            case eEventType.Expected:
                                comboEditor.PopulateComboByObjectType(eDataModelItemType.EventStatus_Expected);
                                break;
                            case eEventType.Meeting:
                                comboEditor.PopulateComboByObjectType(eDataModelItemType.EventStatus_Meeting);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            base.mGrid_BeforeCellActivate(sender, e);
            Trace.Write(eTraceLevel.Internal, "Entry: ActionLGrid.mGrid_BeforeCellActivate()");
        }
        #endregion

        /// <summary>
        /// Highest Id among all events in the current project, or 0 when there are none; every
        /// project event is cast to Event by the loop.
        /// </summary>
        protected override int GetMaxRowId()
        {
            int rowId = 0;
            foreach (Event t in Interface.Instance.CurrentProject.Events)
            {
                if (t.Id > rowId)
                    rowId = t.Id;
            }
            return rowId;
        }

        #region ActivityGroupDetailUDSOComparer
        /// <summary>
        /// Orders events by their current user-defined sort order value in the activity group
        /// detail view; used to sort the shared selection.
        /// </summary>
        class ActivityGroupDetailUDSOComparer : IComparer
        {
            public ActivityGroupDetailUDSOComparer() : base() { }

            public int Compare(Object x, Object y)
            {
                if (
                    !(x is Event) ||
                    !(y is Event) ||
                    x == null || y == null
                    )
                {
                    // Anything other than two Event objects throws, so the selection list must
                    // only ever hold events for SelectedRows to work.
                    throw new ArgumentException("ActivityGroupDetailUDSOComparer supplied with a non-Event object");
                }
                
                IEventRO xi = x as IEventRO;
                IEventRO yi = y as IEventRO;

                return (xi.ActivityGroupDetailCurrentUDSO).CompareTo(yi.ActivityGroupDetailCurrentUDSO);
            }
        }
        #endregion
        #endregion
    }
}
