using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.ControlLib.Grid.Editors.ActivityGroup;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.ControlLib.Grid.Editors.Contact;
using TalraBex.ControlLib.SpellChecker;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// The base for all Task pane grids
	/// </summary>
	public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, Infragistics.Win.IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
	{
        #region Protected Methods
        /// <summary>
        /// Event handler for when the columns are moved - make sure the Control state
        /// is notified of the new layout
        /// (Only fires when a column is moved right, so will record the new layout of
        /// every column to the right of the old column position
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.mGrid_AfterColPosChanged()");

            // Set while the code repositions columns itself. Returning here keeps those moves from
            // being saved back as user changes.
            if (mUpdatingColPosition)
            {
                return;
            }

            GridControlState.ColumnLayoutData[] newLayout = null;

            // A hidden-state change needs nothing here. It was already handled and cancelled in
            // BeforeColPosChanged.
            switch (e.PosChanged)
            {
                case PosChanged.Moved:
                {
                    // Only the first moved or sized header is used. The layout helpers take that
                    // column as the starting point for the new layout.
                    GridControlState.eColumnName fromCol = ColumnHelper.ColumnEnumFromString(e.ColumnHeaders[0].Column.Key);
                    newLayout = GetLayoutDataMoved(fromCol);
                    break;
                }
                case PosChanged.HiddenStateChanged:
                {
                    break;
                }
                case PosChanged.Sized:
                {
                    GridControlState.eColumnName fromCol = ColumnHelper.ColumnEnumFromString(e.ColumnHeaders[0].Column.Key);
                    newLayout = GetLayoutDataWidthChanged(fromCol);
                    break;
                }
            }

            // Update the control state open indicators
            if (newLayout != null)
            {
                Hashtable propUpdateList = new Hashtable();
                PropertyInfo propInfo = mControlState.GetType().GetProperty("Columns");
                propUpdateList.Add(propInfo, newLayout);

                mUpdatesToMake.Add(new ControlStateChangedEventArgs(mControlState, propUpdateList));

                // Leaves edit mode before committing, so a pending cell edit is applied before the
                // new layout is saved.
                if (mGrid.ActiveCell != null)
                {
                    mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }
                // Commits right away, so the layout change goes out as shared view settings to
                // every grid of this kind.
                CommitChanges(0);
            }
            Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.mGrid_AfterColPosChanged()");
        }

        /// <summary>
        /// Event Handler for BeforeColPosChanged - check for Hiding all columns (which we do not allow
        /// as it would hit us with an Exception later)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mGrid_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
        {
            Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase_mGridBeforeColPosChanged()");

            //Bail out early if we are the ones making a change
            if (mUpdatingColPosition)
            {
                return;
            }

            // Handle the One Small case when the datasource has no Row (only pagination grids)
            UltraDataSource ultraDataSource = mGrid.DataSource as UltraDataSource;

            // Grids with no rows, or whose data source is not an UltraDataSource, refuse every
            // move, resize and hide. This covers the pagination case where the data source has no
            // rows.
            if (ultraDataSource == null || ultraDataSource.Rows.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            GridControlState.ColumnLayoutData[] newLayout = null;

            switch (e.PosChanged)
            {
                case PosChanged.Moved:
                {
                    return;
                }
                case PosChanged.Sized:
                {
                    return;
                }
                case PosChanged.HiddenStateChanged:
                {
                    GridControlState.eColumnName fromCol = ColumnHelper.ColumnEnumFromString(e.ColumnHeaders[0].Column.Key);
                    newLayout = GetLayoutDataVisibleChanged(fromCol);
                    // The grid's own hide is cancelled. Visibility only changes through the saved
                    // column layout. This is also where hiding the last visible column is checked.
                    e.Cancel = true;
                    break;
                }
            }

            // Update the control state open indicators
            if (newLayout != null)
            {
                Hashtable propUpdateList = new Hashtable();
                PropertyInfo propInfo = mControlState.GetType().GetProperty("Columns");
                propUpdateList.Add(propInfo, newLayout);

                mUpdatesToMake.Add(new ControlStateChangedEventArgs(mControlState, propUpdateList));

                if (mGrid.ActiveCell != null)
                {
                    mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }
                CommitChanges(0);
            }
            Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.mGrid_AfterColPosChanged()");
        }

        /// <summary>
        /// Initializes the layout for the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
            {
                // The check on the current editor stops a repeated layout initialisation from
                // replacing editors and adding complete-item handlers a second time.
                if ((col.Tag as Type) == typeof(Bullet) && !(col.Editor is BulletEditor))
                {
                    // Action list and activity group detail grids also cross out completed events.
                    // Every other grid gets the same bullet editor without crossing out.
                    if (this is ActionListGrid || this is ActivityGroupDetailGrid)
                    {
                        BulletEditor bulletEditorDisabled = new BulletEditor(false);
                        bulletEditorDisabled.PaginationMode = this.mIsPaginationGrid;
                        bulletEditorDisabled.CrossOutForCompletedEvents = true;
                        col.Editor = bulletEditorDisabled;
                        bulletEditorDisabled.OnCompleteItem += new EventHandler(this.BulletEditorCompleteItem);
                    }
                    else if (this is IssueLogGrid)
                    {
                        BulletEditor bulletEditorDisabled = new BulletEditor(false);
                        col.Editor = bulletEditorDisabled;
                        bulletEditorDisabled.PaginationMode = this.mIsPaginationGrid;

                        bulletEditorDisabled.OnCompleteItem += new EventHandler(this.BulletEditorCompleteItem);                        
                    }
                    else
                    {
                        BulletEditor bulletEditorBlank = new BulletEditor(false);
                        col.Editor = bulletEditorBlank;
                        bulletEditorBlank.PaginationMode = this.mIsPaginationGrid;
                        bulletEditorBlank.OnCompleteItem +=new EventHandler(this.BulletEditorCompleteItem);                        
                    }
                }
                else if ((col.Tag as Type) == typeof(SubActivityGroup) && !(col.Editor is ActivityGroupEditor))
                {
                    col.Editor = new ActivityGroupEditor();
                }
                else if ((col.Tag as Type) == typeof(Contact) && !(col.Editor is ContactEditor))
                {
                    col.Editor = new ContactEditor();
                }
                else if ((col.Tag as Type) == typeof(BulletCollection) && !(col.Editor is Editors.Bullet.BulletCollectionEditor))
                {
                    Editors.Bullet.BulletCollectionEditor bulletCollectionEditor = new Editors.Bullet.BulletCollectionEditor(false);
                    bulletCollectionEditor.PaginationMode = this.mIsPaginationGrid;
                    col.Editor = bulletCollectionEditor;
                    // Gives bullet collections their own comparer, so sorting goes by this
                    // comparer rather than the grid's default order.
                    col.SortComparer = new BulletCollectionComparer();
                    bulletCollectionEditor.OnCompleteItem += new EventHandler(this.BulletEditorCompleteItem);                    
                }

                // Registers the whole grid, not the column. It is skipped on pagination grids and
                // when a spell checker is already set. The call can run once for each matching
                // column.
                if (!mIsPaginationGrid && col.EditorControl is UltraTextEditor
                                       && col.SpellChecker == null)
                {
                    SpellCheckManager.Instance.RegisterControl(mGrid);
                }
            }
        }

		/// <summary>
		/// The current add objects data type is the same as the Grids Row source type
		/// </summary>
		/// <param name="xiPosition"></param>
		/// <returns></returns>
		protected override bool CanAcceptAddItemAtPosition(Point xiPosition)
		{
			// Accepts the exact row source type or any subclass of it. CurrentAddObject must not
			// be null, or GetType throws.
			if (ApplicationStateManager.Instance.CurrentAddObject.GetType() == ColumnHelper.RowDataSourceType()
				|| ApplicationStateManager.Instance.CurrentAddObject.GetType().IsSubclassOf(ColumnHelper.RowDataSourceType()))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Return the cursor type for the grid based on position
        /// </summary>
        protected override eCursorType CursorTypeFromPosition(Point xiPosition)
        {
            eCursorType cursor = eCursorType.Standard;

			// The position comes in as screen coordinates and is turned into grid client
			// coordinates before hit testing.
			Point gridPosition = mGrid.PointToClient(xiPosition);

			UltraGridColumn col = GetColumnFromCoords(gridPosition.X, gridPosition.Y);
			UltraGridRow row = GetRowFromCoords(gridPosition.X, gridPosition.Y);

			if ((col != null) && (row != null))
			{
				// A text cursor shows only over a body cell in a bullet-editor column or one of
				// the listed columns. Headers and empty space keep the standard cursor.
				if ((col.Editor is BulletEditor) 
					|| (col.Key == GridControlState.eColumnName.Description.ToString())
					|| (col.Key == GridControlState.eColumnName.DatesDescriptionText.ToString())
					|| (col.Key == GridControlState.eColumnName.DatesDescriptionText2.ToString())
					|| (col.Key == GridControlState.eColumnName.DatesDescriptionText3.ToString())
					|| (col.Key == GridControlState.eColumnName.ActionListEnd.ToString())
					|| (col.Key == GridControlState.eColumnName.ActionListStart.ToString())
					|| (col.Key == GridControlState.eColumnName.Due.ToString())
					|| (col.Key == GridControlState.eColumnName.ActionListDue.ToString())
					|| (col.Key == GridControlState.eColumnName.ActionListOwner.ToString())
					|| (col.Key == GridControlState.eColumnName.Duration.ToString())
					|| (col.Key == GridControlState.eColumnName.ActionListDuration.ToString())
					|| (col.Key == GridControlState.eColumnName.Notifiable.ToString())
					|| (col.Key == GridControlState.eColumnName.EmailNotification.ToString())
					|| (col.Key == GridControlState.eColumnName.EmailReminder.ToString())
					|| (col.Key == GridControlState.eColumnName.SmsNotification.ToString())
					|| (col.Key == GridControlState.eColumnName.SmsReminder.ToString())
					|| (col.Key == GridControlState.eColumnName.End.ToString())
					|| (col.Key == GridControlState.eColumnName.EventEnd.ToString())
					|| (col.Key == GridControlState.eColumnName.EventStart.ToString())
					|| (col.Key == GridControlState.eColumnName.Start.ToString())
					|| (col.Key == GridControlState.eColumnName.EventAssignedToName.ToString()))
				{
					cursor = eCursorType.Text;
				}
			}

            return cursor;
        }
		#endregion

		#region Private methods

		
		/// <summary>
		/// Mouse down event handler - to work out which column has been clicked
		/// for subsequent processing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mGrid_MouseDown(object sender, MouseEventArgs e)
		{
            mLastButtonPressed = e.Button;
            // A right click only leaves the current mode. It never adds a row, paints a format or
            // resets mAddRowOnClick.
            if (e.Button == MouseButtons.Right)
            {
                ApplicationStateManager.Instance.ChangeToNormalMode();
                return;
            }

            if (mGrid != null
                && mGrid.DisplayLayout != null
                && mGrid.DisplayLayout.Bands != null
                && mGrid.DisplayLayout.Bands.Count > 0
                && mGrid.DisplayLayout.Bands[0].Header != null)
            {
                UIElement headerElement = mGrid.DisplayLayout.Bands[0].Header.GetUIElement();

                // Look for the BandHeadersUIElement in the ancestor hierarchy
                BandHeadersUIElement headerAreaElement = headerElement.GetAncestor(typeof(BandHeadersUIElement)) as BandHeadersUIElement;

                // If the mouse location showed up in the area defined by headers then
                // simply return. Since we captured MouseDown events only on the grid, this is guaranteed
                // to be relative to the grid and not in screen coordinates..
                //
                if (headerAreaElement != null && headerAreaElement.Contains(new Point(e.X, e.Y)))
                {
                    mAddRowOnClick = false;
                }
            }
			
			if ( ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Add)
			{
			    // Add object then exit add mode
				PerformAdd((IProjectDataObjectBaseRO)ApplicationStateManager.Instance.CurrentAddObject, e.X, e.Y);
			}
			else if( ApplicationStateManager.Instance.CurrentMode == eApplicationMode.FormatPainterActive)
			{
				IProjectDataObjectBaseRO formatPainterRowSource = GetRowSourceFromCoords(e.X, e.Y);
				if(formatPainterRowSource is IEventRO && ((IEventRO)formatPainterRowSource).Description != null)
				{
					// The format painter applies its font and colour to the event's Description
					// bullet. It does not apply them to the event itself. The mode only returns to
					// normal when the clicked row holds an event with a description.
					IBulletRO formatPainterUpdateRowSource = (formatPainterRowSource as IEventRO).Description as IBulletRO;            
					ListDictionary updateProperties = new ListDictionary();
					// The property names are looked up by reflection. The bullet's type must have
					// public Font and Colour properties, or null keys reach the update.
					updateProperties.Add(formatPainterUpdateRowSource.GetType().GetProperty("Font"), ApplicationStateManager.Instance.CurrentFormatPainterFont);
					updateProperties.Add(formatPainterUpdateRowSource.GetType().GetProperty("Colour"), ApplicationStateManager.Instance.CurrentFormatPainterColour);
					UpdateCommand upcom = new UpdateCommand(formatPainterUpdateRowSource, updateProperties);
					CommandManager.Instance.ExecuteCommand(upcom);
					ApplicationStateManager.Instance.ChangeToNormalMode();
				}
			}
            else if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Normal)
            {
                try
                {
                    ApplicationStateManager.Instance.SuspendMenuLayout();

                    // Check whether the click was on the last page, and more than the 
                    // default row-height away from the last row. If so perform
                    // an add on the next line
                    if ((mGrid != null) 
                        && (PageNumber == TotalPageNumber)
                        && mAddRowOnClick)
                    {
                        // With no rows, the new item is added at the grid's origin.
                        if (mGrid != null && mGrid.Rows != null && mGrid.Rows.Count == 0)
                        {
                            PerformAdd(0, 0);
                        }
                        else if (mGrid != null && mGrid.Rows != null)
                        {
                            UltraGridRow defaultRow = mGrid.GetRow(ChildRow.Last);

                            if (defaultRow != null)
                            {
                                UIElement defaultRowElement = defaultRow.GetUIElement();

                                if (defaultRowElement != null)
                                {
                                    Rectangle defaultRowRect = defaultRowElement.Rect;

                                    // Only clicks below the bottom edge of the last row add an
                                    // item. Clicks on or inside the row do not.
                                    if (e.Y > (defaultRowRect.Bottom))
                                    {
                                        if (mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                                        {
                                            // Any open edit is ended and committed first, so the
                                            // edit is kept before the new row is added.
                                            mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
                                            CommitChanges(0);
                                        }                                        
                                        // The add point is one pixel below the last row, so it
                                        // lands just under that row.
                                        PerformAdd(defaultRowRect.Left, defaultRowRect.Bottom + 1);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Menu layout is resumed in finally, so an exception during the add cannot
                    // leave the menus suspended.
                    ApplicationStateManager.Instance.ResumeMenuLayout();
                }

                mAddRowOnClick = true;
            }
		}


		/// <summary>
		/// Event handler for MouseUp on the task pane grids
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mGrid_MouseUp(object sender, MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.mGrid_MouseUp()");

			// Clearing the start bounds on every mouse up means a later drag has to record new
			// bounds.
			mDragDropStartBounds = Rectangle.Empty;

			Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.mGrid_MouseUp()");
		}

		/// <summary>
		/// Event handler for before changing the grid sorting - cancel operation
		/// if the grid is empty as no sort setting update is required
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void mGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			// Ignore during add action
			if ((mGrid != null) && (mGrid.Rows != null))
			{
				// Don't sort empty grids
				if (mGrid.Rows.Count == 0)
				{
					e.Cancel = true;
					return;
				}

				// Cleared first, so a cancelled or redirected sort never leaves the row and column
				// from an earlier sort to be activated.
				mIDToActivate = -1;
				mColToActivate = GridControlState.eColumnName.NoName;


                // Record the currently sorted column and its direction
                string prevSortColumn = "";
                SortIndicator prevSortIndicator = SortIndicator.None;
                // The grid only supports one sorted column. Both the current and the requested
                // sort sets throw when they hold more than one.
                if (mGrid.DisplayLayout.Bands[0].SortedColumns != null)
                {
                    if (mGrid.DisplayLayout.Bands[0].SortedColumns.Count > 1)
                    {
                        throw new InvalidParameterException(eExceptionSeverity.WARNING,
                                                             "Attempting to multiple column sort a grid which does not support it");
                    }
                    else if (mGrid.DisplayLayout.Bands[0].SortedColumns.Count == 1)
                    {
                        prevSortColumn = mGrid.DisplayLayout.Bands[0].SortedColumns[0].Key;
                        prevSortIndicator = mGrid.DisplayLayout.Bands[0].SortedColumns[0].SortIndicator;
                    }
                }

                // Record the Selected Column & order
                if (e.SortedColumns != null)
                {
                    if (e.SortedColumns.Count > 1)
                    {
                        throw new InvalidParameterException(eExceptionSeverity.WARNING,
                                          "Attempting to multiple column sort a grid which does not support it");
                    }
                    else if (e.SortedColumns.Count == 1)
                    {
                        string currentSortColumn = e.SortedColumns[0].Key;

                        string descriptionColKey = GridControlState.eColumnName.Description.ToString();
                        string actionListColKey = GridControlState.eColumnName.ActionListDescription.ToString();
                        string issueLogColKey = GridControlState.eColumnName.StartDateTime.ToString();
    
						// Sorting by the Description column while sorted by most recent first
						// on a Date needs to be redirected, so that the user does not have
						// to click twice

						if (currentSortColumn == descriptionColKey || currentSortColumn == actionListColKey)
						{
							// When the description column is clicked again while it is already
							// sorted descending, and the grid has a StartDateTime column, the sort
							// is left to run. The flag makes AfterSortChange save an ascending
							// StartDateTime sort instead of the clicked column.
							if(prevSortColumn == currentSortColumn && prevSortIndicator == SortIndicator.Descending && mGrid.DisplayLayout.Bands[0].Columns.Exists(issueLogColKey))
							{
								// We are clicking once on the Description Column after having sorted on the current date
								// and thus must redirect the sort to client sorting on the timeline
								mRedirectSortToTimelineColumn = true;
								// Returning here skips recording the active row and column, so
								// mIDToActivate stays -1 and mColToActivate stays NoName.
								return;
							}
						}
					}
				}
				
				// Update the controller with the potential new focus cell:
				// We record the id of the object where we are clicking a column header cell so
				// that if we think we need to be in edit mode (because if the Sort Order
				// has changed too) we can make sure we go back to the same record
				// and do not get magnetised to another row in the grid.
                if (mGrid.ActiveCell != null && !e.Cancel)
                {
                    // Looks the row up through mDataSource by the grid row's index. This assumes
                    // grid rows and data-source rows share one order. The Id property is read by
                    // reflection and cast to int, so it must be an int when it exists.
                    IProjectDataObjectBaseRO row =
                        mDataSource.Rows[mGrid.ActiveCell.Row.Index].Tag as IProjectDataObjectBaseRO;
                    
					if (row != null)
                    {
                        PropertyInfo id = row.GetType().GetProperty("Id");
                        if (id != null)
                        {
                            mIDToActivate = (int)id.GetValue(row, null);
							
							mColToActivate = ColumnHelper.ColumnEnumFromString(
								mGrid.ActiveCell.Column.Key);
                        }
                    }
                }
			}
		}

        /// <summary>
        /// Event Handler from editor control indication that the Item has been Completed
        /// </summary>
        protected void BulletEditorCompleteItem(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.BulletEditorCompleteItem()");
            CompleteItem();
            Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.BulletEditorCompleteItem()");
        }

        /// <summary>
        /// Complete an item 
        /// </summary>
        protected virtual void CompleteItem()
        {
            // The base does nothing apart from tracing. Grids that support completing items
            // override this.
            Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.CompleteItems()");
            Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.CompleteItems()");
        }


		/// <summary>
		/// Event handler for after changing the grid sorting - save new sorting
		/// in the control state to be propagated to all objects of this type
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void mGrid_AfterSortChange(object sender, BandEventArgs e)
		{
			// Updating sort orders means we leave before updated state gets fired
			if (mUpdatingSort)
			{
				return;
			}

			int thisBand = 0;

			// Record Sorted columns
			// There can only ever be 1 sorted column, don't go the whole hog
			SortedColumnsCollection sortedCols = e.Band.SortedColumns;
			// The array is sized by the real count, but it is only filled and saved when the count
			// is exactly 1. A count of 0 or more than 1 saves nothing.
			GridControlState.ColumnSort[] sorts = new GridControlState.ColumnSort[sortedCols.Count];

			bool ascending = false;
			// Should really have a count of 1:
			if (sortedCols.Count == 1)
			{
				PropertyInfo[] properties = null;

				foreach (UltraGridColumn col in sortedCols)
				{
					GridControlState.eColumnName columnName
						= ColumnHelper.ColumnEnumFromString(col.Key);
					ascending = (col.SortIndicator == SortIndicator.Ascending);
					// This is consumed once and cleared at once, so only the sort change that
					// directly follows the redirect click is rewritten.
					if (mRedirectSortToTimelineColumn)
					{
						columnName = GridControlState.eColumnName.StartDateTime;
						ascending = true;
						mRedirectSortToTimelineColumn = false;
					}

					// which column should be used for sorting?
					properties = ColumnHelper.ColumnPropertyInfoArray(columnName, GridBaseColumnHelper.eCell.CellValue);
					
					sorts.SetValue(new GridControlState.ColumnSort(columnName,
						(ascending ? GridControlState.eSortOrder.Ascending
						: GridControlState.eSortOrder.Descending)),
						thisBand++);
				}
				AlterSortOrder(properties, sorts, ascending);
			}
		}

		/// <summary>
		/// Before the row filters change 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mGrid_BeforeRowFilterChanged(object sender, BeforeRowFilterChangedEventArgs e)
		{
			Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.mGrid_BeforeRowFilterChanged()");

			// Updating filters means we leave before updated state gets fired
			if (mUpdatingFilter)
			{
				return;
			}

			// Rebuilds the filter set for every column, not only the changed one, so the saved
			// settings keep the other columns' conditions. The changed column's conditions come
			// from e.NewColumnFilter and all others from the band's current filters.
			string currCol = e.NewColumnFilter.Column.Key;
			ColumnFilter colFilt = e.NewColumnFilter;

			// Ensure there are no Column objects in the filter array
			for (int ix = colFilt.FilterConditions.Count - 1; ix >= 0; ix--)
			{
				// CompareValue is checked for null before GetType, so a condition with a null
				// compare value is kept as it is.
				object filterType = colFilt.FilterConditions[ix].CompareValue;
				if (filterType != null && filterType.GetType() == typeof(UltraGridColumn))
				{
					colFilt.FilterConditions.RemoveAt(ix);
				}
			}

			int bandFilters
					= mGrid.DisplayLayout.Bands[0].ColumnFilters.Count;
			TalraBex.DataModel.UIState.GridControlState.GridBaseFilter[] gridFilters =
						new GridControlState.GridBaseFilter[bandFilters];

			int iCtr = 0;
			foreach (ColumnFilter columnFilter in mGrid.DisplayLayout.Bands[0].ColumnFilters)
			{
				TalraBex.DataModel.UIState.GridControlState.GridBaseFilter gridFilter
						= new GridControlState.GridBaseFilter();
				gridFilter.ColumnName
						= ColumnHelper.ColumnEnumFromString(columnFilter.Column.Key);

				GridControlState.GridBaseFilterCondition[] colFilters = null;

				if (columnFilter.Column.Key == currCol)
				{
					gridFilter.LogicalOperator = colFilt.LogicalOperator;
					colFilters = new GridControlState.GridBaseFilterCondition[colFilt.FilterConditions.Count];
					for (int ix = 0; ix < colFilt.FilterConditions.Count; ix++)
					{
						colFilters[ix] = new GridControlState.GridBaseFilterCondition();
						colFilters[ix].ComparisonOperator = colFilt.FilterConditions[ix].ComparisionOperator;
						colFilters[ix].ComparisonValue = colFilt.FilterConditions[ix].CompareValue;
					}

				}
				else
				{
					gridFilter.LogicalOperator = columnFilter.LogicalOperator;
					colFilters = new GridControlState.GridBaseFilterCondition[columnFilter.FilterConditions.Count];

					for (int jx = 0; jx < columnFilter.FilterConditions.Count; jx++)
					{
						colFilters[jx] = new GridControlState.GridBaseFilterCondition();
						colFilters[jx].ComparisonOperator = columnFilter.FilterConditions[jx].ComparisionOperator;
						colFilters[jx].ComparisonValue = columnFilter.FilterConditions[jx].CompareValue;
					}
				}

				gridFilter.FilterConditions = colFilters;
				gridFilters[iCtr] = gridFilter;

				iCtr++;
			}

			AlterFilters(gridFilters);
			
			// We call the code that changes the filter values ourselves.
			// The grid has a harmful (as far as we are concerned)
			// tendencey to drop the filter value of other columns on the floor if you
			// use the default event processing.
			
			e.Cancel = true;

			Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.mGrid_BeforeRowFilterChanged()");
		}


		/// <summary>
		/// Identify which filters to show depending on column we are filtering
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		protected virtual void mGrid_BeforeRowFilterDropDown(object sender, BeforeRowFilterDropDownEventArgs e)
		{
			Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.mGrid_BeforeRowFilterDropDown()");

			GridControlState.eColumnName headerColumn
				= ColumnHelper.ColumnEnumFromString(e.Column.Key);

			ValueListItem[] items = ColumnHelper.ShowItemsInFilter(headerColumn);

			// Undo the Blank options out of the drop down - we don't want it, since the 
			// setting of it is outside the KEY filter mechanism
			e.ValueList.ValueListItems.Clear();
			// Overriding the default "(All)"
			e.ValueList.ValueListItems.Add("(All)", "(All)");
			// Overriding the default "(Custom)"
			e.ValueList.ValueListItems.Add("(Custom)", "(Custom)");

			foreach (ValueListItem item in items)
			{
				e.ValueList.ValueListItems.Add(item);
			}
			
			Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.mGrid_BeforeRowFilterDropDown()");
		}

		/// <summary>
		/// returns the number of visible columns in the grid
		/// </summary>
		/// <returns>the number of visible columns in the grid</returns>
		protected int NumberOfVisibleColumns()
		{
			Trace.Write(eTraceLevel.INTERMEDIATE, "Entry: GridBase.NumberOfVisibleColumns()");

			// Counts the hidden-free columns of band 0 only.
			int numVisible = 0;
			
			foreach (UltraGridColumn col in mGrid.DisplayLayout.Bands[0].Columns)
			{
				if (col.Hidden == false)
				{
					numVisible++;
				}
			}

			Trace.Write(eTraceLevel.INTERMEDIATE, "Exit: GridBase.NumberOfVisibleColumns()");
			return numVisible;
		}
		#endregion
	}
}
