/*
 * Handles keyboard navigation at the edges of a paged grid, sort and filter changes, queued
 * updates for related objects, and custom painting through the Infragistics draw filter. Changes
 * are written as Hashtables keyed by PropertyInfo. They are either fired at once as control-state
 * events between batch start and end events, or added to mUpdatesToMake, which CommitChanges then
 * flushes. The key-down handler sends Tab and Return to the two SpecialCase methods, which use
 * mPageNumber and mTotalPageNumber to decide whether to append a row, commit, or change page.
 * GetPhasesToFilter picks which paint phases reach DrawElement, and DrawElement then picks a
 * per-element routine by element type.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;

using TalraBex.Controller;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.Events;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using DialogResult = System.Windows.Forms.DialogResult;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using static TalraBex.DataModel.UIState.GridControlState;
using TalraBex.ConfigLibrary;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.Grid
{
	public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, Infragistics.Win.IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
	{
        #region Events/Delegates management
        /// <summary>
        /// Returns true, meaning the key was consumed, only when the active cell is in the last
        /// visible column of the last row; otherwise the grid's own Tab/Return handling runs. On
        /// the last page it either appends a cloned row or just commits, depending on
        /// GridSupportsCreate. Two status-report grids commit instead of paging, and every other
        /// grid on an earlier page asks to move to the next page.
        /// </summary>
        public virtual bool SpecialCaseMoveToNextCell()
        {
            bool bRet = false;

            // The last column is found by visible position, so with five visible columns the cell
            // must be at VisiblePosition 4, whatever the column order in the data source.
            if (mGrid.ActiveRow == mGrid.GetRow(ChildRow.Last)
                && mGrid.ActiveCell != null
                && mGrid.ActiveCell.Column.Header.VisiblePosition == NumberOfVisibleColumns() - 1)
            {
                // Set before any branch runs, so even the commit-only and page-change paths report
                // the key as handled.
                bRet = true;

                //if we are on the last page, we want to add a new row
                if (mPageNumber == mTotalPageNumber )
                {
                    if (GridSupportsCreate)
                    {
                        //update and commit changes
                        mGrid.UpdateData();
                        // The index is read before CommitChanges, and the clone source is then
                        // looked up from it, so the new row copies the row that was being edited.
                        int iOldIndex = mGrid.ActiveRow.Index;
                        // Pending edits are flushed before the clone and create events fire, so
                        // the clone sees the committed values.
                        CommitChanges(eCutCopyPaste.Normal);
                        //clone a new "row" object
                        IProjectDataObjectBaseRO rowDataSource = GetDataObjectFromRowIndex( iOldIndex );

                        //otherwise we can 'lock' the grid (ie, no other column renumbering)
                        FireOnBatchStart(this, new ControlBatchEventArgs());
                        //create new
                        FireOnControlItemCreated(this, new ControlItemCreatedEventArgs(CreateCommandType(), ColumnHelper.CreateCloneCommandProperties(rowDataSource, false, false)));
                        //fire off events
                        Hashtable updates1 = new Hashtable();
                        // Forces the grid back to RowID ascending order, both as the displayed
                        // column sort and as the comparer set, so the appended row sorts to the
                        // end where GetMaxRowId can find it.
                        PropertyInfo columnSortPropertyInfo1 = typeof(GridControlState).GetProperty("ColumnSortOrder");
                        ColumnSort columnSortOrder = new ColumnSort(eColumnName.RowID, eSortOrder.Ascending);
                        updates1.Add(columnSortPropertyInfo1, new ColumnSort[] { columnSortOrder });

                        // The final true is the ascending flag passed to ChangeControlSortOrder,
                        // applied to the single UDSO property.
                        TalraBexCollectionComparer[] newSortOrders = ((GridControlState)mControlState).ChangeControlSortOrder(mControlState.ControlType,
                                                                                                             ColumnHelper.RowDataSourceType(),
                                                                                                             new PropertyInfo[] { ColumnHelper.GetUDSOProperty() },
                                                                                                             true /*assert RowID the sorting*/);
                        updates1.Add(typeof(GridControlState).GetProperty("SortOrder"), newSortOrders);
                        // Fired inside the batch so the create and the sort change are handled
                        // together before FireOnBatchEnd.
                        FireOnControlStateChanged(this, new ControlStateChangedEventArgs(mControlState, updates1));

                        FireOnBatchEnd(this, new ControlBatchEventArgs());
                        // The paging fields are checked again because the events fired above may
                        // have changed them. When the current page is no longer the last, focus
                        // moves on first so the new row's page is shown before the cell is
                        // activated.
                        if (mPageNumber != mTotalPageNumber )
                        {
                            ActiveRowId = GetMaxRowId();
                            ActiveColumn = ColumnHelper.DefaultColumnName;

                            FireOnFocusMoveNext();

                            // ActivateStoredCell runs with ActivateCell true, and the flag is
                            // cleared straight after so it stays false outside this call.
                            ActivateCell = true;
                            ActivateStoredCell();
                            ActivateCell = false;
                        }
                        else
                        {
                            ActiveRowId = GetMaxRowId();
                            ActiveColumn = ColumnHelper.DefaultColumnName;
                            ActivateCell = true;
                            ActivateStoredCell();
                            ActivateCell = false;
                        }
                    }
                    else
                    {
                        // Grids that cannot create rows only finish the current edit: ExitEditMode
                        // is forced and keeps the edited value, then CommitChanges pushes it out.
                        if (mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                        {
                            mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
                            CommitChanges(eCutCopyPaste.Normal);
                        }
                    }
                }
                else if (this is ProjectStatusReportAGGrid || this is ProjectStatusReportMilestoneGrid)
                {
                    if (mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                    {
                        mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
                        CommitChanges(eCutCopyPaste.Normal);
                    }
                }
                else
                {
                    //otherwise we move to the next page
                    //fire the on focus move next event
                    FireOnFocusMoveNext();
                }
            }
            return bRet;
        }
        
        /// <summary>
        /// Defaults to true; a subclass returns false to make Tab/Return on the last cell commit
        /// without appending a row.
        /// </summary>
        public virtual bool GridSupportsCreate
        {
            get { return true; }
        }

        /// <summary>
        /// Mirror of the forward case: only the first visible column of the first row, on any page
        /// but page 1, triggers a move to the previous page. On page 1 it returns false so default
        /// Shift+Tab/Shift+Return handling applies.
        /// </summary>
        public virtual bool SpecialCaseMoveToPreviousCell()
        {
            bool bRet = false;
            //If the user is moving left, from the start of a row they expect it to go to the previous page.
            if (mGrid.ActiveRow == mGrid.GetRow(ChildRow.First)
                && mGrid.ActiveCell != null
                && mGrid.ActiveCell.Column.Header.VisiblePosition == 0 &&
                    mPageNumber != 1)
            {
                //otherwise we will move to the previous page
                FireOnFocusMovePrevious();
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Only reacts while the application is in Add mode. The insert-position outline is drawn
        /// at the mouse coordinates only when this control can accept the object currently being
        /// added.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // If we are in add mode then do this...
            if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Add)
            {
                bool drawOutline = true;

                // See if the object can be 'accepted' on this control
                // We can't accept "null" objects as it is not a "can do" action... 
                if (!CanAcceptObject((ProjectDataObjectBase)ApplicationStateManager.Instance.CurrentAddObject))
                {
                    drawOutline = false;
                }

                if (drawOutline)
                {
                    DrawInsertPositionOutline(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Tab or Return with any modifier set except Control alone goes to the edge-navigation
        /// methods, and Shift reverses the direction. Control+Return skips that branch and falls to
        /// CompleteItem. Control+Tab matches neither branch.
        /// </summary>
        private void mGrid_KeyDown(object sender, KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.mGrid_KeyDown()");
            if ((e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) && e.Modifiers != Keys.Control)
            {
                // e.Handled takes the method's result, so away from the grid edges the key still
                // reaches the grid's normal navigation.
                if (e.Shift)
                {
                    e.Handled = SpecialCaseMoveToPreviousCell();
                }
                else
                {
                    e.Handled = SpecialCaseMoveToNextCell();
                }
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                // Reached only when Control alone is held with Return; the key is always marked
                // handled here.
                CompleteItem();
                e.Handled = true;
            }
            Trace.Write(eTraceLevel.Detailed, "Exit: GridBase.mGrid_KeyDown()");
        }
        #endregion

        #region Virtual Members
        /// <summary>
        /// Type of object requested when SpecialCaseMoveToNextCell appends a row; override where
        /// the created item differs from the row data source type.
        /// </summary>
        protected virtual Type CreateCommandType()
		{
			return ColumnHelper.RowDataSourceType();
		}
		#endregion
        #region gridleave
        /// <summary>
        /// Leaving while a cell is still in edit mode clears the pending activation target (column
        /// 0, id -1). The application's current grid column is reset on every leave.
        /// </summary>
        private void mGrid_Leave(object sender, EventArgs e)
        {
            if (mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
            {
                mColToActivate = 0;
                mIDToActivate = -1;
            }
            ApplicationStateManager.Instance.CurrentGridColumn = 0; 
        }
        #endregion
        #region Sorting

        #region SortByColumnAtPosition
        /// <summary>
        /// Converts a screen point to grid client coordinates, finds the column under it, and sorts
        /// by that column's cell-value properties in the given order.
        /// </summary>
        public void SortByColumnAtPosition(Point xiPosition, eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.SortByColumnAtPosition()");

            ColumnSort[] columnSortOrder = new ColumnSort[1];

            Point p = mGrid.PointToClient(xiPosition);

            UltraGridColumn clickedColumn = GetColumnFromCoords(p.X, p.Y);

            // The column key is mapped to its eColumnName, then to the PropertyInfo chain the
            // comparer sorts on.
            PropertyInfo[] sortOrders = ColumnHelper.ColumnPropertyInfoArray(ColumnHelper.ColumnEnumFromString(clickedColumn.Key), GridBaseColumnHelper.eCell.CellValue);

            columnSortOrder.SetValue(new ColumnSort(ColumnHelper.ColumnEnumFromString(clickedColumn.Key), xiSortOrder), 0);
            AlterSortOrder(sortOrders, columnSortOrder, xiSortOrder == eSortOrder.Ascending);

            Trace.Write(eTraceLevel.Detailed, "Exit : GridBase.SortByColumnAtPosition()");
        }
        #endregion
        #region SortBySelectedColumn
        /// <summary>
        /// Default order ignores the active cell and sorts by RowID. Any other order needs an
        /// active cell and sorts by that cell's column; with no active cell nothing happens.
        /// </summary>
        public void SortBySelectedColumn(eSortOrder xiSortOrder)
        {
            ColumnSort[] columnSortOrder = new ColumnSort[1];

            if (mGrid.ActiveCell != null || xiSortOrder == eSortOrder.Default)
            {
                TalraBex.DataModel.UIState.GridControlState.eColumnName columnType;
                if (xiSortOrder == eSortOrder.Default)
                {
                    columnType = eColumnName.RowID;
                }
                else
                {
                    columnType = ColumnHelper.ColumnEnumFromString(mGrid.ActiveCell.Column.Key);
                }
                PropertyInfo[] sortOrders = ColumnHelper.ColumnPropertyInfoArray(columnType, GridBaseColumnHelper.eCell.CellValue);

                columnSortOrder.SetValue(new ColumnSort(columnType, xiSortOrder), 0);
                // The ascending flag is true only for eSortOrder.Ascending, so both Descending and
                // Default pass false.
                AlterSortOrder(sortOrders, columnSortOrder, xiSortOrder == eSortOrder.Ascending);
            }
        }
        #endregion

        #region AlterSortOrder
        /// <summary>
        /// Builds one state change holding the new comparer set (SortOrder) and the displayed
        /// column sort (ColumnSortOrder). It queues the per-object snapshots, then that state
        /// change, commits everything, and repaints.
        /// </summary>
        protected void AlterSortOrder(PropertyInfo[] xiSortOrders, ColumnSort[] xiColumnSort, bool xiAscending)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.AlterSortOrder()");
            //this will be include all the changes we are about to make
            Hashtable updates = new Hashtable();

            // The property is looked up by name on the runtime type of mControlState, so that type
            // must expose a public SortOrder property.
            PropertyInfo propertyInfo = mControlState.GetType().GetProperty("SortOrder");
            TalraBexCollectionComparer[] newSortOrders = ((GridControlState)mControlState).ChangeControlSortOrder(mControlState.ControlType,
                                                                                             ColumnHelper.RowDataSourceType(),
                                                                                             xiSortOrders,
                                                                                             xiAscending);
            //what we're sorting by has changed...
            updates.Add(propertyInfo, newSortOrders);

            propertyInfo = mControlState.GetType().GetProperty("ColumnSortOrder");
            //which column we are sorting on has changed...

            updates.Add(propertyInfo, xiColumnSort);
            // Snapshots go into mUpdatesToMake before the state change is added, so they sit ahead
            // of it in the queue that CommitChanges flushes.
            CreateSortOrderSnapshots();
            //queue this update
            mUpdatesToMake.Add(new ControlStateChangedEventArgs(mControlState, updates));
            CommitChanges(eCutCopyPaste.Normal);

            //refresh the grid
           mGrid.Refresh();
            Trace.Write(eTraceLevel.Detailed, "Exit : GridBase.AlterSortOrder()");
        }
        #endregion

        #region ClearAllFilters
        /// <summary>
        /// An empty filter array stands for no filters; it is sent through the same path as any
        /// other filter change.
        /// </summary>
        public void ClearAllFilters()
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.ClearAllFilters()");
            GridBaseFilter[] gridBaseFilters = new GridBaseFilter[0];
            AlterFilters(gridBaseFilters);
            Trace.Write(eTraceLevel.Detailed, "Exit : GridBase.ClearAllFilters()");
        }
        #endregion

        #region AlterFilters 
        /// <summary>
        /// Unlike sorting, filter changes are not queued: the state change fires immediately inside
        /// its own batch start/end pair.
        /// </summary>
        private void AlterFilters(GridBaseFilter[] xiGridBaseFilters)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.AlterFilters()");
            //this will be include all the changes we are about to make
            Hashtable updates = new Hashtable();

            PropertyInfo propertyInfo = mControlState.GetType().GetProperty("ColumnFilters");
            updates.Add(propertyInfo, xiGridBaseFilters);

            FireOnBatchStart(this, new ControlBatchEventArgs());
            //fire off the change event
            FireOnControlStateChanged(this, new ControlStateChangedEventArgs(mControlState, updates));

            FireOnBatchEnd(this, new ControlBatchEventArgs());
            Trace.Write(eTraceLevel.Detailed, "Exit : GridBase.AlterFilters()");
        }
        #endregion
        #region CreateSortOrderSnapshots
        /// <summary>
        /// Reads the property currently used for sorting and, for each object of the type that
        /// declares it, queues an update that sets that property to its present value. For example,
        /// a sort property declared on Event with three events in the project queues three updates.
        /// Only Event and ActivityGroup are handled; any other declaring type leaves the list empty
        /// and queues nothing.
        /// </summary>
        protected void CreateSortOrderSnapshots()
        {
            ArrayList myObjects = new ArrayList();
            Type sortProperty = ((GridControlState)mControlState).GridCurrentSortOrderInfo.DeclaringType;
            if (sortProperty == typeof(Event))
            {
                myObjects = new ArrayList(Interface.Instance.CurrentProject.Events);
            }
            if (sortProperty == typeof(ActivityGroup))
            {
                myObjects = new ArrayList(Interface.Instance.CurrentProject.ActivityGroups);
            }

            foreach (IProjectDataObjectBaseRO item in myObjects)
            {
                ListDictionary updates = new ListDictionary();
                updates.Add(((GridControlState)mControlState).GridCurrentSortOrderInfo, ((GridControlState)mControlState).GridCurrentSortOrderInfo.GetValue(item, null));
                mUpdatesToMake.Add(new ControlChangedEventArgs(item, updates));
            }
        }
        #endregion
        #endregion
        public void ClearActiveRow()
        {
            // Setting ActiveRow to null leaves the grid with no active row.
            mGrid.ActiveRow = null;
        }
        #region Updating Related Fields
        /// <summary>
        /// Resolves a contact name typed into a cell and queues a change setting xiContactProperty
        /// on xiParent. An empty value clears the property, a known name links the existing
        /// contact, and an unknown name links a request to create a new contact.
        /// </summary>
        protected void UpdateContact(IProjectDataObjectBaseRO xiRowDataSource, IProjectDataObjectBaseRO xiParent, PropertyInfo xiContactProperty, string xiNewValue)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: ActionListGrid.UpdateContact()");
            string value = xiNewValue.ToString();
            //we need an object identifier for the contact
            IContactRO contact = null;
            IContactCollectionRO contacts = Interface.Instance.CurrentProject.Contacts;
            // Linear scan with case-sensitive string equality; when names repeat, the first
            // contact in collection order wins.
            foreach (IContactRO IContactRO in contacts)
            {
                if (IContactRO.Name == value)
                {
                    contact = IContactRO;
                    break;
                }
            }

            Hashtable updates = new Hashtable();


            if (value == null || value == "")
            {
                //store in a collection for the ModifiedControlItems event
                updates.Add(xiContactProperty, null);
                new ControlChangedEventArgs(xiParent, updates);
            }
            else if (contact == null)
            {
                //no contact could be found, so we'll create a new one

                //store in a collection for the ModifiedControlItems event
                Hashtable contactProperties = new Hashtable();
                PropertyInfo nameProperty = typeof(Contact).GetProperty("Name");
                PropertyInfo projectProperty = typeof(Contact).GetProperty("Project");
                contactProperties.Add(nameProperty, value);
                contactProperties.Add(projectProperty, Interface.Instance.CurrentProject);
                ControlItemCreatedEventArgs eventArgsContact = new
                    ControlItemCreatedEventArgs(typeof(Contact), contactProperties);

                // The property value is the creation request itself, nesting the new contact's
                // Name and Project inside the parent's change.
                updates.Add(xiContactProperty, eventArgsContact);
                new ControlChangedEventArgs(xiParent, updates);
            }
            else
            {
                //store in a collection for the ModifiedControlItems event
                updates.Add(xiContactProperty, contact);
                new ControlChangedEventArgs(xiParent, updates);
            }
            // Queued rather than fired, so it takes effect on the next CommitChanges together with
            // any other pending updates.
            mUpdatesToMake.Add(new ControlChangedEventArgs(xiParent, updates));
            Trace.Write(eTraceLevel.Detailed, "Exit: ActionListGrid.UpdateContact()");
        }

        /// <summary>
        /// Queues whatever GetUpdateActivityGroupHash returns, including an empty table when the
        /// value is blank.
        /// </summary>
        protected virtual void UpdateActivityGroup(IProjectDataObjectBaseRO xiRowDataSource, IProjectDataObjectBaseRO xiParent, string xiNewValue)
        {
            mUpdatesToMake.Add(new ControlChangedEventArgs(xiParent, GetUpdateActivityGroupHash(xiRowDataSource, xiParent, xiNewValue)));
        }

        /// <summary>
        /// For a non-empty title, builds a nested set of creation requests: a timeline row if
        /// needed, an activity group, and a sub-activity group linked to it. It returns one update
        /// setting the Event's SubActivityGroup to that chain. xiParent is cast to Event, so it
        /// must be one. A null or empty title returns an empty Hashtable.
        /// </summary>
        protected Hashtable GetUpdateActivityGroupHash(IProjectDataObjectBaseRO xiRowDataSource, IProjectDataObjectBaseRO xiParent, string xiNewValue)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: ActionListGrid.UpdateActivityGroup()");
            if (xiNewValue != null && xiNewValue != "")
            {
                //Create a new activity group with any information it can garner from the action item
                DateTime startDate = ((Event)xiParent).DueDate;
                // The new group spans five days from the event's due date; a due date on the 10th
                // gives an end date on the 15th.
                DateTime endDate = ((Event)xiParent).DueDate.AddDays(5);

                //find an availlable row...
                ITimelineRowRO row = TimelineRow.FirstAvailableRow(startDate, endDate, null, null, null, eTimelineRowType.Important, null);

                //store in a collection for the ModifiedControlItems event
                ControlItemCreatedEventArgs timelineRow = null;

                // No free Important row exists for that span, so a request for a new row is built
                // instead of reusing one.
                if (row == null)
                {
                    //row is null, no suitable row exists - thus, we'll create a new row
                    //Create a new timeline row for the activity group to reside on
                    Hashtable row2 = new Hashtable();

                    PropertyInfo parentProp2 = typeof(TimelineRow).GetProperty("Parent");
                    PropertyInfo sortOrderProp2 = typeof(TimelineRow).GetProperty("SortOrder");
                    PropertyInfo typeProp = typeof(TimelineRow).GetProperty("Type");
                    row2.Add(parentProp2, Interface.Instance.CurrentProject);
                    // Places the new row after every existing one: if the highest sort order is 7,
                    // the new row gets 8.
                    row2.Add(sortOrderProp2, TimelineRow.HighestRowSortOrder() + 1);
                    row2.Add(typeProp, eTimelineRowType.Important);

                    timelineRow = new ControlItemCreatedEventArgs(typeof(TimelineRow), row2);
                }
                //Now add the new action group
                Hashtable actionGroup = new Hashtable();
                PropertyInfo parentProp = typeof(ActivityGroup).GetProperty("Parent");
                PropertyInfo titleProp = typeof(ActivityGroup).GetProperty("Title");

                PropertyInfo startDateProp = typeof(ActivityGroup).GetProperty("StartDate");
                PropertyInfo endDateProp = typeof(ActivityGroup).GetProperty("EndDate");
                PropertyInfo timelineRowProp = typeof(ActivityGroup).GetProperty("TimelineRow");
                actionGroup.Add(parentProp, Interface.Instance.CurrentProject);
                actionGroup.Add(titleProp, xiNewValue);
                actionGroup.Add(startDateProp, startDate);
                actionGroup.Add(endDateProp, endDate);
                // The responsible contact is taken from the project default, which requires
                // CurrentProject to be a Project.
                actionGroup.Add(typeof(ActivityGroup).GetProperty("ResponsibleContact"), ((Project)Interface.Instance.CurrentProject).DefaultContact);
                // now add the timeline row, or if it already existed, add that
                if (row != null)
                {
                    // The TimelineRow value is either an existing row object or the pending
                    // creation request for a new one.
                    actionGroup.Add(timelineRowProp, row);
                }
                else
                {
                    actionGroup.Add(timelineRowProp, timelineRow);
                }
                ControlItemCreatedEventArgs eventArgsActionGroup = new
                    ControlItemCreatedEventArgs(typeof(ActivityGroup), actionGroup);

                //now make a new sub-activity group
                Hashtable subActionGroup = new Hashtable();
                PropertyInfo actionGroupLink = typeof(SubActivityGroup).GetProperty("ActivityGroup");
                // Links the sub-group to the activity group's creation request, not to a created
                // object, so both are created from the same update chain.
                subActionGroup.Add(actionGroupLink, eventArgsActionGroup);
                PropertyInfo subActionGroupTitle = typeof(SubActivityGroup).GetProperty("Title");
                // The sub-group title is the entered value with " SAG" appended, so "Design"
                // becomes "Design SAG".
                subActionGroup.Add(subActionGroupTitle, xiNewValue + " SAG");

                ControlItemCreatedEventArgs eventArgsSubActionGroup = new
                    ControlItemCreatedEventArgs(typeof(SubActivityGroup), subActionGroup);

                Hashtable updates = new Hashtable();
                //now update the activity group and stuff		
                PropertyInfo subActionGroupProp = typeof(Event).GetProperty("SubActivityGroup");
                updates.Add(subActionGroupProp, eventArgsSubActionGroup);

                return updates;
            }
            Trace.Write(eTraceLevel.Detailed, "Exit: ActionListGrid.UpdateActivityGroup()");
            return new Hashtable();
        }
        #endregion
        #region DrawFilter Implementation
        /// <summary>
        /// Sort indicators and filter drop-down buttons return the phase currently being drawn.
        /// Every other element is filtered only before and after its children are drawn, and those
        /// are the phases DrawElement receives.
        /// </summary>
        public Infragistics.Win.DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.GetPhasesToFilter()");
            Infragistics.Win.DrawPhase d;


            if (drawParams.Element is Infragistics.Win.UltraWinGrid.SortIndicatorUIElement)
            {
                d = drawParams.DrawPhase;
            }
            else if (drawParams.Element is Infragistics.Win.UltraWinGrid.FilterDropDownButtonUIElement)
            {
                d = drawParams.DrawPhase;
            }
            else
            {
                d = DrawPhase.BeforeDrawChildElements | DrawPhase.AfterDrawChildElements;
            }
            Trace.Write(eTraceLevel.Detailed, "Entry: GridBase.GetPhasesToFilter()");
            return d;
        }

        /// <summary>
        /// Returning true stops the grid's default drawing for that element and phase. A call made
        /// off the UI thread is re-invoked on the control's thread through DrawElementDelegate and
        /// returns false for the original call. Header, row-selector and row gradient colours are
        /// reapplied on each call, so changes to CustomSettings show on the next paint.
        /// </summary>
        public virtual bool DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            // make sure that the function is executed in the form's thread.
            // EXEPTION HANDLING:  Added conditional to avoid NullPointerException.
            if (drawParams.ControlElement != null && drawParams.ControlElement.Control != null && drawParams.ControlElement.Control.InvokeRequired)
            {
                drawParams.ControlElement.Control.Invoke(Delegate.CreateDelegate(typeof(DrawElementDelegate), this, "DrawElement"), new object[] { drawPhase, drawParams });
                return false;
            }
            if (mGrid != null && mGrid.DisplayLayout != null && mGrid.DisplayLayout.Override != null)
            {
                mGrid.DisplayLayout.Override.HeaderAppearance.BackColor = CustomSettings.Colours.GridHeader;
                mGrid.DisplayLayout.Override.RowSelectorAppearance.BackColor = CustomSettings.Colours.GridHeader;
                // Part of the issue with the filter button being white: Set this
                mGrid.DisplayLayout.Override.RowAppearance.BackColor2 = CustomSettings.Colours.GridHeader;
            }
            bool abortDrawing = false;

            // Rows are custom-drawn after their children, and the default drawing for that phase
            // is then suppressed.
            if (drawPhase == DrawPhase.AfterDrawChildElements && drawParams.Element is Infragistics.Win.UltraWinGrid.RowUIElement)
            {
                DrawElementDrawPhaseAfterDrawChildElementsAndElementIsRowUIElement(drawParams);
                abortDrawing = true;
            }
            else if (drawParams.Element is Infragistics.Win.UltraWinGrid.SortIndicatorUIElement)
            {
                abortDrawing = DrawElementElementIsSortIndicatorUIElement(drawParams);
            }
            else if (drawParams.Element is HeaderUIElement)
            {
                abortDrawing = DrawElementElementIsHeaderUIElement(drawParams);
            }
            else if (drawParams.Element is FilterDropDownButtonUIElement && ApplicationStateManager.Instance.IsPrinting)
            {
                // While printing, filter drop-down buttons are not drawn at all.
                abortDrawing = true;
            }
            else if (drawParams.Element is Infragistics.Win.UltraWinGrid.CellUIElement)
            {
                // Cells get extra drawing, but abortDrawing stays false, so the default cell
                // drawing also runs.
                DrawElementElementIsCellUIElement(drawParams);
            }
            else if (drawParams.Element is EditorWithComboUIElement)
            {
                abortDrawing = DrawElementElementIsEditorWithComboUIElement(drawParams);
            }
            else if (drawParams.Element is TextUIElement)
            {
                abortDrawing = DrawElementElementIsTextUIElement(drawParams);
            }
            return abortDrawing;
        }

        /// <summary>
        /// Replaces default text drawing for cells edited with an UltraTextEditor, except in
        /// pagination grids. The cell text is drawn inside the cell rectangle, inset on each side
        /// by a margin scaled by ResizeManager.ScaleFactor / FixedScaleFactor, and true is returned
        /// so the default text is not drawn as well.
        /// </summary>
        private bool DrawElementElementIsTextUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            UltraGridCell cell = ((TextUIElement)drawParams.Element).GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell != null)
            {
                if (cell.EditorControlResolved is UltraTextEditor)
                {
                    CellUIElement cellElt = drawParams.Element.GetAncestor(typeof(CellUIElement)) as CellUIElement;
                    if ((cellElt != null) && (!mIsPaginationGrid))
                    {
                        System.Drawing.RectangleF outerRect = cellElt.Rect;
                        // With ScaleFactor 1.5 and FixedScaleFactor 1.0 the margin is 3, so the
                        // rectangle shifts right by 3 and narrows by 6.
                        float extraWidth = 2f * ResizeManager.ScaleFactor;
                        extraWidth /= ResizeManager.FixedScaleFactor;
                        outerRect.X += extraWidth;
                        outerRect.Width -= extraWidth * 2f;
                        StringFormat format = new StringFormat();
                        // LineLimit shows only whole lines. NoWrap is added when the column is
                        // explicitly not multi-line, and EllipsisWord trims overflowing text at a
                        // word boundary with an ellipsis.
                        format.FormatFlags = StringFormatFlags.LineLimit;
                        if (cell.Column.CellMultiLine == Infragistics.Win.DefaultableBoolean.False)
                        {
                            format.FormatFlags = format.FormatFlags | StringFormatFlags.NoWrap;
                        }
                        format.Trimming = StringTrimming.EllipsisWord;
                        drawParams.Graphics.DrawString(cell.Text, drawParams.Font, drawParams.TextBrush, outerRect, format);
                        return (true);
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
