using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;

using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Language;
using TalraBex.Commands;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.SpellChecker;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// Summary description for GridBase.
	/// </summary>
	public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
	{
		/// <summary>
		/// Overload the resize event to rescale and resize the rows for the new size
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			float fontScaleFactor;
			if (mIsPaginationGrid)
			{
				fontScaleFactor = ResizeLib.ResizeManager.FixedScaleFactor;
			}
			else
			{
				fontScaleFactor = ResizeLib.ResizeManager.ScaleFactor;
			}

			// Row selector width and cell padding follow the font scale, so at a scale of 1.5 the
			// selector is 15 px and the padding is 2 px. Pagination grids use the fixed scale
			// factor instead.
			mGrid.DisplayLayout.Override.RowSelectorWidth = (int) (10 * fontScaleFactor);
			mGrid.DisplayLayout.Override.CellPadding = (int) Math.Ceiling(1 * fontScaleFactor);

			// Row heights are recalculated before the columns are refitted to the new size.
			if (mGrid != null && !Disposing)
			{
				foreach (UltraGridRow row in mGrid.Rows) 
				{
					this.SizeRow(row);
				}
			}
			FitDataToSpaceAvailable();
		}

		#region Column Width Change Notification
		/// <summary>
		/// Get an array of all columns with adjusted with after column widths have been changed by the user.
		/// </summary>
		protected GridControlState.ColumnLayoutData[] GetLayoutDataWidthChanged(GridControlState.eColumnName xiColumnName)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entry: GridBase.GetLayoutDataWidthChanged()");

			GridControlState.ColumnLayoutData[] layoutData = null;

			GridControlState state = mControlState as GridControlState;
			if (state != null && state.Columns != null)
			{
				layoutData = new GridControlState.ColumnLayoutData[state.Columns.Length];
				for (int i = 0; i < state.Columns.Length; i++) 
				{
					layoutData[i] = new GridControlState.ColumnLayoutData(state.Columns[i]);
				}
				UltraGridColumn column = this.mGrid.DisplayLayout.Bands[0].Columns[xiColumnName.ToString()];
				int width = column.Width;
				// Ratio of the dragged column's new width to the whole grid width; stored ratios
				// are fractions of the grid, so a 150 px column in a 600 px grid gives 0.25.
				float colWidthRatio = (float)width / (float)mGrid.Width;
				GridControlState.ColumnLayoutData prevLayout = null;
				GridControlState.ColumnLayoutData changedLayout = null;
				GridControlState.ColumnLayoutData nextLayout = null;
				GridControlState.ColumnLayoutData flagLayout = null;
				
				
				bool isNotesColumnWherePrevIsFlag=false;


				// Walk the saved layout in order: remember the last visible column before the
				// changed one, then stop at the first visible column after it that is not Notes.
				foreach (GridControlState.ColumnLayoutData layout in layoutData) 
				{
					if (changedLayout == null)
					{
						if (layout.ColumnName == xiColumnName)
						{

							if(layout.ColumnName != GridControlState.eColumnName.Notes)
							{
								changedLayout = layout;
							}
							else
							{
								//special case for Notes column.  If notes, we need to get the layout for the previous column and not flags
								changedLayout = prevLayout;
								flagLayout = layout;
								isNotesColumnWherePrevIsFlag = true;
							}
						}
						else
						{
							if (layout.Visible == true)
							{
								prevLayout = layout;
							}
						}
					}
					else
					{
						if (nextLayout == null && layout.Visible == true && layout.ColumnName != GridControlState.eColumnName.Notes)
						{
							nextLayout = layout;
							break;
						}
					}
				}

				// Nothing is adjusted when the changed column is the last visible one, or when
				// Notes has no visible predecessor, because there is no neighbour to trade width
				// with.
				if (changedLayout != null && nextLayout != null)
				{
					float newWidthRatio;

					if (isNotesColumnWherePrevIsFlag)
					{
						// The neighbour absorbs the difference so the pair keeps its combined
						// ratio; e.g. 0.20 + 0.30 with the changed column now 0.25 leaves 0.25 for
						// the next column.
						newWidthRatio = flagLayout.ColumnWidthRatio + nextLayout.ColumnWidthRatio - colWidthRatio;
					}
					else
					{
						newWidthRatio = changedLayout.ColumnWidthRatio + nextLayout.ColumnWidthRatio - colWidthRatio;
					}

					// The neighbour never drops below the minimum ratio; any shortfall is taken
					// back from the changed column.
					if (newWidthRatio < state.MinColumnWidthRatio)
					{
						newWidthRatio = state.MinColumnWidthRatio;
					}
					// Adding the neighbour's old ratio minus its new one keeps the sum of the two
					// ratios the same as before.
					changedLayout.ColumnWidthRatio += nextLayout.ColumnWidthRatio - newWidthRatio;
					nextLayout.ColumnWidthRatio = newWidthRatio;
				}

				// The copied layouts are returned stretched, and the control state's own columns
				// are left untouched.
				layoutData = state.StretchVisibleColumns(layoutData);
			}
			Trace.Write(eTraceLevel.DEBUG,"Exit: GridBase.GetLayoutDataWidthChanged()");
			return layoutData;

		}
		#endregion

		/// <summary>
		/// Return an IProjectDataObject,by accessing the Tag property of the datasource row
		/// </summary>
		/// <param name="xiIndex">The index of the row in the datasource</param>
		/// <returns>The IProjectDataObject</returns>
		public IProjectDataObjectBaseRO GetDataObjectFromRowIndex(int xiIndex)
		{
			// Out-of-range indexes, including negative ones, give null rather than throwing.
			if (xiIndex >= mDataSource.Rows.Count || xiIndex < 0)
			{
				return null;
			}
			return mDataSource.Rows[xiIndex].Tag as IProjectDataObjectBaseRO;
		}

		/// <summary>
		/// Return an IProjectDataObject,by calculating the line number at the coordinates, and get the data object at that line number
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="xoTopHalfOfRow">Indicates whether the coords are in the top half of the row</param>
		/// <returns></returns>
		public virtual IProjectDataObjectBaseRO GetDataObjectFromCoords(int X, int Y, ref bool xoTopHalfOfRow)
		{
			UltraGridRow row = GetRowFromCoords(X, Y);

			IProjectDataObjectBaseRO dataObject = null;
			xoTopHalfOfRow = false;

			if (row != null)
			{
				int rowIndex = row.Index;
				dataObject = GetDataObjectFromRowIndex(rowIndex);
				// The row rectangle is shifted down by half its height; a point outside the
				// shifted rectangle lies in the top half of the row.
				if (row != null && row.GetUIElement() != null)
				{
					Rectangle rect = row.GetUIElement().Rect;
					rect.Location = new Point(rect.X, rect.Y + rect.Height/2);
					if (!rect.Contains(X, Y))
					{
						xoTopHalfOfRow = true;
					}
				}
			}
			// No row under the point: over the header, the first row is used and counts as the top
			// half; anywhere else, the last row is used.
			if (dataObject == null)
			{
				if (IsHeaderAtCoords(X, Y)) 
				{
					if (mGrid.GetRow(ChildRow.First) != null) 
					{
						dataObject = GetDataObjectFromRowIndex(mGrid.GetRow(ChildRow.First).Index);
						xoTopHalfOfRow = true;
					}
				}
				else
				{
					if (mGrid.GetRow(ChildRow.Last) != null) 
					{
						dataObject = GetDataObjectFromRowIndex(mGrid.GetRow(ChildRow.Last).Index);
					}
				}


			}
			return dataObject;
		}


		/// <summary>
		/// Return the number of rows in the grid
		/// </summary>
		public int RowCount
		{
			get
			{
				Trace.Write(eTraceLevel.VERBOSE,"Get the property RowCount");
				return mGrid.Rows.Count;
			}
		}

		/// <summary>
		/// Return the height of the specified row
		/// </summary>
		/// <param name="xiIndex"></param>
		/// <returns>The hight of the supplied row index</returns>
		public int RowHeight(int xiIndex)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entry: GridBase.RowHeight()");
			// Returns -1 when the grid is missing or the index is out of range.
			int height = -1;
			if (mGrid != null)
			{
				if (mGrid.Rows.Count > xiIndex && xiIndex >= 0)
				{
					height = mGrid.Rows[xiIndex].Height;
				}
			}
			Trace.Write(eTraceLevel.DEBUG,"Exit: GridBase.RowHeight()");
			return height;
		}

		/// <summary>
		/// Deterine whether the row is filtered
		/// </summary>
		/// <param name="xiIndex"></param>
		/// <returns>Whether row is filtered out</returns>
		public bool RowFiltered(int xiIndex)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entry: GridBase.RowFiltered()");
			// An index out of range counts as filtered out.
			bool filtered = true;
			if (mGrid.Rows.Count > xiIndex && xiIndex >= 0)
			{
				filtered = mGrid.Rows[xiIndex].IsFilteredOut;
			}
			Trace.Write(eTraceLevel.DEBUG,"Exit: GridBase.RowFiltered()");
			return filtered;
		}

		/// <summary>
		/// Loop through the columns counting how many have a specified tag as a type; return that head
		/// </summary>
		/// <param name="xiType">The type to look for in the tag</param>
		/// <returns>Either a column or null if one with the exact type isn't found</returns>
		protected UltraGridColumn GetColumnFromType(Type xiType)
		{
			UltraGridColumn column = null;
			foreach (UltraGridColumn col in this.mGrid.DisplayLayout.Bands[0].Columns)
			{
				// The tag is compared by reference with the Type. A second match makes the result
				// null, so only a column that is the sole one of that type is returned.
				if (col.Tag == xiType)
				{
					if (column == null)
					{
						column = col;
					}
					else
					{
						return null;
					}
				}
			}
			return column;
		}

		/// <summary>
		/// Update the specified control state
		/// </summary>
		/// <param name="xiState"></param>
		public override void UpdateControlState(ControlState xiState)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entry: Grid.UpdateControlState()");
			mGrid.SuspendLayout();
			// These flags stay set while the saved layout is applied, so sort, filter and
			// column-move changes raised during the update can be told apart from user changes.
			mUpdatingFilter = true;
			mUpdatingSort = true;
			mUpdatingColPosition = true;
			if (xiState != null && xiState.ControlFont != null)
			{
				base.mControlFont = this.GetScaledFont(xiState.ControlFont);
				base.mControlFontColour = xiState.ControlFontColour;
			}
			if (xiState != null)
			{
				mControlState = xiState;
			}
			GridControlState state = xiState as GridControlState;
			// Columns are sized only once the control has a width; with zero width every ratio
			// would give zero pixels.
			if (state != null && state.Columns != null && this.Width > 0)
			{
				this.SizeColumns();
				UpdateGridSortIndicators(state);

				// Now do filters; clear the collection and add the specific filters
				if (state.ColumnFilters != null)
				{
					ColumnFiltersCollection columnFilters = 
						this.mGrid.DisplayLayout.Bands[0].ColumnFilters;
					// Saved filters replace the current ones; filters on columns this grid does
					// not have are skipped.
					columnFilters.ClearAllFilters();
					foreach (GridControlState.GridBaseFilter gridFilter in state.ColumnFilters)
					{
						GridControlState.eColumnName columnEnum  = gridFilter.ColumnName;
						if (this.mGrid.DisplayLayout.Bands[0].Columns.Exists(columnEnum.ToString()))
						{
							columnFilters[columnEnum.ToString()].LogicalOperator = gridFilter.LogicalOperator;
							foreach (GridControlState.GridBaseFilterCondition condition in gridFilter.FilterConditions)
							{
								UltraGridColumn column = this.mGrid.DisplayLayout.Bands[0].Columns[columnEnum.ToString()];
								FilterComparisionOperator comparison = condition.ComparisonOperator;
								object value = condition.ComparisonValue;
								FilterCondition filter = this.ColumnHelper.NewFilterCondition(
									columnEnum, column, comparison, value);
								columnFilters[columnEnum.ToString()].FilterConditions.Add(filter);
							}
						}
					}
				}
			}
			mUpdatingFilter = false;
			mUpdatingSort = false;
			mUpdatingColPosition = false;
			RefreshAppearance();
			this.mGrid.ResumeLayout();
			Trace.Write(eTraceLevel.DEBUG,"Exit: UpdateControlState()");
		}

		/// <summary>
		/// Set the grid's sort indicators
		/// </summary>
		/// <param name="xiState"></param>
		protected void UpdateGridSortIndicators(GridControlState xiState)
		{
			if(xiState != null && xiState.SortOrder != null)
			{
				// The indicators are rewritten only when a saved column's ascending or descending
				// state differs from the grid; otherwise they are left untouched.
				bool needReset = false;
				foreach (GridControlState.ColumnSort state in xiState.ColumnSortOrder) 
				{
					foreach (UltraGridColumn column in mGrid.DisplayLayout.Bands[0].Columns) 
					{
						if (state.Name.ToString() == column.Key)
						{
							if (state.SortOrder == GridControlState.eSortOrder.Ascending && column.SortIndicator != SortIndicator.Ascending)
							{
								needReset = true;
								break;
							}
							if (state.SortOrder == GridControlState.eSortOrder.Descending && column.SortIndicator != SortIndicator.Descending)
							{
								needReset = true;
								break;
							}
						}
					}
					if (needReset)
					{
						break;
					}
				}

				if(needReset)
				{
					foreach (UltraGridColumn column in mGrid.DisplayLayout.Bands[0].Columns) 
					{
						// Columns marked Disabled keep that indicator; all the others are cleared
						// before the saved order is applied.
						if(column.SortIndicator != SortIndicator.Disabled)
						{
							column.SortIndicator = SortIndicator.None;
						}
					}

					foreach (GridControlState.ColumnSort state in xiState.ColumnSortOrder) 
					{
						bool disabled = false;
						string key = state.Name.ToString();
						SortIndicator sortIndicator = SortIndicator.None;
						if (state.SortOrder == GridControlState.eSortOrder.Ascending)
						{
							sortIndicator = SortIndicator.Ascending;
						}
						else if (state.SortOrder == GridControlState.eSortOrder.Descending)
						{
							sortIndicator = SortIndicator.Descending;
						}
						else if (state.SortOrder == GridControlState.eSortOrder.Disabled
							&& state.Name == GridControlState.eColumnName.Description)
						{
							disabled = true;
						}
						try
						{
							if (disabled)
							{
								mGrid.DisplayLayout.Bands[0].Columns[key].SortIndicator = SortIndicator.None;
								mGrid.DisplayLayout.Bands[0].Columns[key].Header.Tag = GridControlState.eSortOrder.Disabled;
								mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.FMId.ToString()].SortIndicator = SortIndicator.Ascending;
							}
							else
							{
								mGrid.DisplayLayout.Bands[0].Columns[key].SortIndicator = sortIndicator;
								mGrid.DisplayLayout.Bands[0].Columns[key].Header.Tag = GridControlState.eSortOrder.Manual;
							}
						}
						catch
						{
							// A key that is not a column of this grid ends the loop, so later sort
							// entries are not applied.
							break;
						}
					}
				}
		
				// otherwise no change needed
			}
		}

		/// <summary>
		/// Size the columns in the grid based on the currentstate
		/// </summary>
		protected void SizeColumns()
		{
			GridControlState state = mControlState as GridControlState;
			if (state == null) 
			{
				return;
			}
			int visiblePosition = 0;
			UltraGridColumn prevCol = null;
			UltraGridColumn col = null;

			// The space to share out excludes the row selector, and the minimum column width is a
			// fraction of that space.
			int width = mGrid.Width - mGrid.DisplayLayout.Override.RowSelectorWidth;
			int minWidth = (int)(state.MinColumnWidthRatio * width);
			float colWidthRatioTotal = 0;

			foreach (GridControlState.ColumnLayoutData data in state.Columns)
			{
				string columnName = data.ColumnName.ToString();
				if (mGrid.DisplayLayout.Bands[0].Columns.Exists(columnName) && data.Visible)
				{
					mGrid.DisplayLayout.Bands[0].Columns[columnName].Header.VisiblePosition = visiblePosition;
					if (data.ExcludeFromColumnChooser || data.DisableInColumnChooser)
					{
						mGrid.DisplayLayout.Bands[0].Columns[columnName].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
					}
					else
					{
						mGrid.DisplayLayout.Bands[0].Columns[columnName].ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;
					}
					col = mGrid.DisplayLayout.Bands[0].Columns[columnName];
					// MaxWidth 0 removes the previous limit, so it can be set again once the next
					// visible column is known.
					col.MaxWidth = 0;
					col.MinWidth = minWidth;
					col.Width = (int) Math.Round(data.ColumnWidthRatio * width);
					colWidthRatioTotal += data.ColumnWidthRatio;

					col.Hidden = false;

					if (!data.SortableColumn)
					{
						// Sorting disabled columns always show the unsorted indicator ...
						col.SortIndicator = SortIndicator.Disabled;
					}

					if (prevCol != null)
					{
						// A column may grow only until its right-hand neighbour shrinks to the
						// minimum width, e.g. 200 + 100 - 40 gives at most 260 px.
						int prevMaxWidth = prevCol.Width + col.Width - minWidth;
						if (prevMaxWidth < prevCol.MinWidth)
						{
							prevMaxWidth = prevCol.MinWidth;
						}
						prevCol.MaxWidth = prevMaxWidth;
					}
					prevCol = col;
					visiblePosition ++;
				}
			}
			int visibleColumnCount = visiblePosition;
			int visibleColumnsWidth = 0;
			UltraGridColumn lastVisibleColumn = null;
			foreach (UltraGridColumn checkCol in mGrid.DisplayLayout.Bands[0].Columns) 
			{
				// All visible columns except the last are added up; columns placed past the
				// visible count are hidden.
				if (checkCol.Header.VisiblePosition < visibleColumnCount - 1)
				{
					visibleColumnsWidth += checkCol.Width;
				}
				else if (checkCol.Header.VisiblePosition >= visibleColumnCount)
				{
					checkCol.Hidden = true;
				}
				if (checkCol.Header.VisiblePosition == visibleColumnCount - 1)
				{
					lastVisibleColumn = checkCol;
				}
				if (!this.mIsPaginationGrid 
					&& checkCol.EditorControl is UltraTextEditor
					&& checkCol.SpellChecker == null)
				{
					// Text-editor columns without a spell checker register the whole grid with the
					// spell-check manager; pagination grids are left out.
					SpellCheckManager.Instance.RegisterControl(mGrid);
				}
			}
			if (lastVisibleColumn != null)
			{
				// The last visible column is trimmed so the total does not go beyond the available
				// width. Its minimum is its width less twice the cell padding, so it cannot be
				// shrunk further.
				if (lastVisibleColumn.Width > width - visibleColumnsWidth)
				{
					lastVisibleColumn.Width = width - visibleColumnsWidth;
				}
				lastVisibleColumn.MinWidth = lastVisibleColumn.Width - 2 * mGrid.DisplayLayout.Override.CellPadding;
			}
		}

		/// <summary>
		/// In the past, we have programatically clicked on the row or double clicked to the cell, in addition to clicking
		/// on the actual cell itself. This method contains the code to handle these cases.
		/// </summary>
		protected void ActivateStoredCell()
		{
			// The derived class is told through an event, so an override of the activation routine
			// does not activate the row twice.
			OnStoredCellActivateRequired(new EventArgs());
		}

		/// <summary>
		/// Event to inform the derived class to call the virtual routine ActivateStoredCell; that routine was already overriden and we needed an event 
		/// generated to call it from the current base; otherwise overriding ActivateStoredCell would result in two rows to be activated
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void GridBase_StoredCellActivateRequired(object sender, EventArgs e)
		{
			if (this.ActivateCell)
			{
				if (this.ActiveRowId != -1)
				{
					// Find the row with the correct id
					foreach (UltraGridRow row in this.mGrid.Rows)
					{
						IProjectDataObjectBaseRO dataObjectRO = this.GetDataObjectFromRowIndex(row.Index);
						// Get the ID of the data object by reflection since its not a known object
						System.Reflection.PropertyInfo pi = dataObjectRO.GetType().GetProperty("Id");
						if (pi != null && (int)pi.GetValue(dataObjectRO, null) == this.ActiveRowId)
						{
							if (this.ActiveColumn != GridControlState.eColumnName.Undefined
								&& row.Cells.HasCell(this.ActiveColumn.ToString()))  // column was passed in
							{
								// don't reset the active cell if we are already there
								if (this.mGrid.ActiveCell == row.Cells[this.ActiveColumn.ToString()])
									break;

								// Otherwise reset it
								this.mGrid.ActiveRow = row;

								// get the cell at the required index
								UltraGridCell cell = row.Cells[this.ActiveColumn.ToString()];	

								// test if we can enter edit mode on the cell retrieved, if not try and select the next one
								if (cell.CanEnterEditMode)
								{
									this.mGrid.ActiveCell = row.Cells[this.ActiveColumn.ToString()];
								}
								else
								{
									// When the wanted cell cannot be edited, the cells to its
									// right are tried until one can.
									UltraGridColumn nextColumn = cell.Column.GetRelatedVisibleColumn(VisibleRelation.Next);
									while (nextColumn != null)
									{
										cell = row.Cells[nextColumn];	
										if (cell.CanEnterEditMode)
										{
											this.mGrid.ActiveCell = cell;
											break;
										}
										nextColumn = nextColumn.GetRelatedVisibleColumn(VisibleRelation.Next);
									}
								}

                                //Do not further course the grid if not able to enter edit mode.
                                if (this.mGrid.ActiveCell != null)
                                {
                                    this.mGrid.PerformAction(UltraGridAction.EnterEditMode);
                                }
                                else
                                {
                                    this.mGrid.Refresh();
                                }

								// The request is cleared only once the target cell has been
								// handled, so a later call does not activate it again.
								this.ActivateCell = false;
								this.ActiveColumn = GridControlState.eColumnName.Undefined;
								this.ActiveRowId = -1;
								break;
							}
							else  // Otherwise just select the row, but this will refresh immediately and read it from the stored date
							{
								if (this.mGrid.ActiveRow != row)
								{
									this.mGrid.ActiveRow = row;
									this.mGrid.Refresh();
									if (!this.mGrid.ActiveRow.Selected)
									{
										this.mGrid.PerformAction(UltraGridAction.ToggleRowSelection);
									}
								}
							}
						}
					}
					this.ClearSelectedRows();
				}
				else // Otherwise with an active row id of -1, just refresh; this will read
					// the row data from the stored, i.e. in memory value which then be used to
					// refresh the text i.e. keep it on screen
				{
					// With no stored row id, the rows are refreshed from the stored in-memory
					// values so text still being edited stays on screen.
					this.FireRowUpdateRequired(false);
				}
			}
			else // In case this dangles out there
			{
				this.ActivateCell = false;
				this.ActiveColumn = GridControlState.eColumnName.Undefined;
				this.ActiveRowId = -1;
			}
		}

		/// <summary>
		/// Bind data to the grid
		/// </summary>
		/// <param name="xiData"></param>
		public override void BindData(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entry: Grid.BindData()");
			mGrid.SuspendLayout();

			// Pending updates and cached row heights belong to the previous data and are dropped
			// before the new data is loaded.
			if(mUpdatesToMake != null)
			{
				mUpdatesToMake.Clear();
			}
			mRowHeightHash.Clear();

			if (this.mIsPaginationGrid)
			{
				// Only pagination grids keep the two restore flags; other grids throw them away.
				ColumnHelper.PopulateDataSource(this.mDataSource, xiData, out mRestoreUDSOEnabled, out mUDSOSaved, ref mRowHeightHash);
			}
			else
			{
				bool temp = false;
				this.ColumnHelper.PopulateDataSource(this.mDataSource, xiData, out temp, out temp, ref mRowHeightHash);			
			}
			if(mControlState != null)
			{
				// The saved layout is reapplied to the new columns before rows are sized and
				// coloured.
				UpdateControlState(this.mControlState);
			}

			if (!this.mIsPaginationGrid)
			{
				foreach (UltraGridRow row in mGrid.Rows) 
				{
					this.SizeRow(row);
				}
			}
			this.ColourGrid();
			mGrid.ResumeLayout();

			// With no date format set, the mask stays empty.
			string mask = "";
			GridControlState gridState;
			ProjectStatusReportControlState stateProjStatusReport;
			if (mControlState is GridControlState)
			{
				gridState = (GridControlState)mControlState;
				if (gridState.DateFormat != null)
				{
					if (gridState.DateFormat.Format != null) 
					{
						mask = ((GridControlState)mControlState).DateFormat.Format;
					}
				}
			}
			else if (mControlState is ProjectStatusReportControlState)
			{
				stateProjStatusReport = ((ProjectStatusReportControlState)mControlState);
				if (stateProjStatusReport.DateFormat != null)
				{
					if (stateProjStatusReport.DateFormat.Format != null) 
					{
						mask = ((ProjectStatusReportControlState)mControlState).DateFormat.Format;
					}
				}
			}
			foreach (UltraGridBand band in this.mGrid.DisplayLayout.Bands)
			{
				foreach (UltraGridColumn column in band.Columns)
				{
					if (column.Editor.SupportsAutoSizeEdit)
					{
						column.AutoSizeEdit = DefaultableBoolean.True;
					}
					if (column.EditorControl is TalraBex.ControlLib.Grid.Editors.DateTimeEditor)
					{
						if (this.mControlState != null)
						{
							((TalraBex.ControlLib.Grid.Editors.DateTimeEditor)column.EditorControl).FormatString = mask;
						}
					}
					else
					{
						GridControlState.eColumnName columnEnum 
							= this.ColumnHelper.ColumnEnumFromString(column.Key);
						if (columnEnum == GridControlState.eColumnName.StartDate
							|| columnEnum == GridControlState.eColumnName.EndDate)
						{
							column.Format = mask;
						}
					}
					// A handler is added on every bind, so rebinding with the same editors adds
					// the handler again.
					column.Editor.ValueChanged += new EventHandler(Editor_ValueChanged);
				}
			}

			bool hasMapping = false;		
			foreach(Infragistics.Win.UltraWinGrid.GridKeyActionMapping keyActionMapping in this.mGrid.KeyActionMappings)
			{
				if(keyActionMapping.KeyCode == Keys.Return && keyActionMapping.ActionCode == UltraGridAction.ExitEditMode)
				{
					hasMapping = true;
				}
			}

			// Enter ends editing on a row so the value is committed before focus moves. The
			// mapping is added only once.
			if(!hasMapping)
			{
				//Add to the enter to exit edit mode - very important to move off editing cells to save values during a focus shift
				Infragistics.Win.UltraWinGrid.GridKeyActionMapping gkam = 
					new Infragistics.Win.UltraWinGrid.GridKeyActionMapping(Keys.Return
					,UltraGridAction.ExitEditMode
					,0
					,UltraGridState.Row 
					,SpecialKeys.All
					,SpecialKeys.None
					,false);
				this.mGrid.KeyActionMappings.Add(gkam);
			}
			mGrid.DataBind();
			base.BindData(xiData);
			this.mGrid.Refresh();
			Trace.Write(eTraceLevel.DEBUG,"Exit: Grid.BindData()");

		}
	}


}
