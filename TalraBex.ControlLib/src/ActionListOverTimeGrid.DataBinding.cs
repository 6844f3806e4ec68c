/*
 * Turns a collection of assignments into a grid with one row band per group (activity group or
 * contact) and one column per time slot, then binds it to usrGrid. MapCollectionToGridArray sorts
 * events into groups and columns and returns a column-by-row array of groups, events and arrow
 * placeholders, along with per-group sub-row height ratios. BindData turns that array into a
 * DataTable, binds it, styles the cells and sizes the rows. On screen, row heights come from the
 * height ratios; when mPaginationMode is set, they come from autosizing and font measurement.
 * mPaginationMode also changes the column count, the column names and how SizeControlFromState
 * sizes the control.
 */
namespace TalraBex.ControlLib
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.ComponentModel;

	using DataModel;
	using TalraBex.Common;
	using System.Collections.Generic;
	using TalraBex.DataModel.UIState;
	using TalraBex.Controller;
	using TalraBex.Pagination;
	using TalraBex.DataModel.Objects;
	using TalraBex.DataModel.Objects.ReadOnly;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win;
	using TalraBex.ResizeLib;
	using TalraBex.Utils.Trace;
	using TalraBex.Language;
    using TalraBex.Common.Exceptions;

	/// <summary>
	/// Summary description for ActionListOverTime.
	/// </summary>
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter, IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
	{
        #region Members and Properties ..............................................

		/// <summary>
		/// Casts the base ControlState, so it throws InvalidCastException if ControlState holds any
		/// other state type.
		/// </summary>
		private ActionListOverTimeControlState ActionListOverTimeControlState
		{
			get
			{
				return (ActionListOverTimeControlState)ControlState;
			}
		}
		#endregion Members .........................................................

        #region Data Binding ....................................................



        /// <summary>
        /// Builds the column layout, fills mObjectTable from the mapped array, binds it, then
        /// applies fonts and row heights. The row-height pass depends on the row layout that
        /// MapCollectionToGridArray produced.
        /// </summary>
        public override void BindData(FilterableCollection xiData)
		{
			Trace.Write( eTraceLevel.INFO, "Entry: ActionListOverTimeGrid.BindData()");
			ListDictionary leSubGroupHeights;
            int lMaxSpan = 0;
            int lColCount = 0;

			if (mPaginationMode)
			{
				// Columns run from the start through the column holding mEndDate, plus the group
				// column; for example, an end date in column 27 gives 29 columns, 28 of them
				// dates.
				lColCount = GetColumnFromDate(mEndDate) + 2;
                ApplicationStateManager.Instance.ActionListOverTimeViewMode = ActionListOverTimeControlState.TimeScaleType;
			}
			else
			{
                // On screen the count is fixed per timescale and includes the group column, so
                // WEEK gives 4 date columns.
                switch (ActionListOverTimeControlState.TimeScaleType)
                {
                    case eTimeScaleType.WEEK:
                        lColCount = 5;
                        break;
                    case eTimeScaleType.FULL_WEEK:
                        lColCount = 8;
                        break;
                    default:
                        lColCount = 7;
                        break;
                }
			}

            

            // Only date columns are passed, so the returned array's first dimension comes back as
            // lColCount.
            var tableContent = MapCollectionToGridArray(xiData, out leSubGroupHeights, TimescaleStartDate, lColCount - 1);

                        
            // The second dimension is the number of grid rows, including arrow rows and stacked
            // sub-rows.
            lMaxSpan = tableContent.GetLength(1);
		
			DataColumn[] lActionListOverTimeColumns = new DataColumn[lColCount];
			for (int i = 0; i < lColCount; i++)
			{
				if (i == 0)
				{
					// Column 0 holds the group object, and its header follows the GroupBy setting.
					lActionListOverTimeColumns[i] = new DataColumn(ActionListOverTimeControlState.GroupBy == eColumn.ACTIVITY_GROUP ? StringCache.Instance.GetString("ActivityGroupTag") : StringCache.Instance.GetString("ContactTag"), typeof(IProjectDataObjectBaseRO));
				}
                else if (ActionListOverTimeControlState.TimeScaleType != eTimeScaleType.WEEK)
				{
					DateTime lColumnStart = GetStartDateFromColumn(i - 1);

                    if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK
                        && lColumnStart.DayOfWeek == ActionListOverTimeControlState.WeekendStartDay
                        && !mPaginationMode)
					{
						// Outside pagination, a QUAD_WEEK column that starts on the weekend start
						// day gets a blank header.
						lActionListOverTimeColumns[i] = new DataColumn(" ", typeof(IProjectDataObjectBaseRO));
					}
					else if (mPaginationMode) // start date plus index keeps the column names distinct
					{
						// A DataTable rejects duplicate column names with DuplicateNameException,
						// hence the appended index.
						lActionListOverTimeColumns[i] = new DataColumn(lColumnStart.ToShortDateString() + i.ToString(), typeof(IProjectDataObjectBaseRO));
					}
					else
					{
						lActionListOverTimeColumns[i] = new DataColumn(DateFormat.GetFormattedDate(lColumnStart, ActionListOverTimeControlState.Timescale1WeekDatePrefix, ActionListOverTimeControlState.Timescale1WeekDateFormat), typeof(IProjectDataObjectBaseRO));
					}
				}
				else
				{
					// The WEEK timescale labels its columns with the 4-week prefix and format
					// settings.
					lActionListOverTimeColumns[i] = new DataColumn(DateFormat.GetFormattedDate(GetStartDateFromColumn(i - 1),ActionListOverTimeControlState.Timescale4WeekDatePrefix, ActionListOverTimeControlState.Timescale4WeekDateFormat), typeof(IProjectDataObjectBaseRO));
                }
            }
			
			mObjectTable = new DataTable();
			mObjectTable.Columns.AddRange(lActionListOverTimeColumns);
            IProjectDataObjectBaseRO[] lRow = null;
			// Transposes the array: tableContent[column, row] becomes DataRow cell j of row i.
			for (int i = 0; i < lMaxSpan; i++)
			{
				lRow = new IProjectDataObjectBaseRO[lColCount];

				for (int j = 0; j < lColCount; j++)
				{
					lRow[j] = tableContent[j, i];
				}

				mObjectTable.Rows.Add(lRow);
			}

			// The grid calls back into this control's IUIElementCreationFilter and
			// IUIElementDrawFilter implementations.
			usrGrid.CreationFilter = this;
			usrGrid.DrawFilter = this;
			usrGrid.DataSource = mObjectTable;

			if (mPaginationMode && ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK)
			{
				foreach (UltraGridColumn lColumn in usrGrid.DisplayLayout.Bands[0].Columns)
				{
					// Weekend columns recur every 6 grid columns; they are kept single-line.
					if ( (lColumn.Index % (6) == WeekendColumnIndex % (6)))
					{
						lColumn.CellMultiLine = DefaultableBoolean.False;
					}
				}
			}

            // AutoFixed lets the grid size rows to content when printing; on screen, heights are
            // set explicitly below.
            usrGrid.DisplayLayout.Override.RowSizing = mPaginationMode ? RowSizing.AutoFixed : RowSizing.Fixed;

			if (usrGrid.DisplayLayout.Bands.Count > 0)
			{
				// The group column is never merged, and visible positions are forced to match the
				// DataTable column order that the loops below index by.
				usrGrid.DisplayLayout.Bands[0].Columns[0].MergedCellStyle = MergedCellStyle.Never;
				for (int i = 0; i < usrGrid.DisplayLayout.Bands[0].Columns.Count; i++)
				{
					usrGrid.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = i;
				}
			}

			AdjustColumnSizes();

			// Caps lMaxSpan so the screen-mode row loop cannot index past the bound rows.
			if (lMaxSpan > usrGrid.Rows.Count)
			{
				lMaxSpan = usrGrid.Rows.Count;
			}

			ApplyStylesToCells();

			foreach (UltraGridRow lGridRow in usrGrid.Rows)
			{
				foreach (UltraGridCell lCell in lGridRow.Cells)
				{
					// Skips empty cells and the group column; every other cell takes EventFont,
					// scaled for screen or pagination.
					if (lCell.Value != null && lCell.Column.Header.VisiblePosition != 0)
					{
						Font lFontToUse = ActionListOverTimeControlState.EventFont;
						if (lCell.Value is IActivityGroupRO)
						{
							lCell.Appearance.BorderColor = Color.Transparent;
						}

						lCell.Appearance.FontData.SizeInPoints = ResizeManager.GetFontSizeInPoints(lFontToUse, mPaginationMode);
						lCell.Appearance.FontData.Name = lFontToUse.Name;
						lCell.Appearance.FontData.Bold = lFontToUse.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
						lCell.Appearance.FontData.Italic = lFontToUse.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
						lCell.Appearance.FontData.Strikeout = lFontToUse.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;
					}
				}
			}

			if (!mPaginationMode)
			{
				usrGrid.DisplayLayout.Bands[0].Override.MinRowHeight = 1;
                usrGrid.DisplayLayout.Bands[0].Override.DefaultRowHeight = -1;
                if (mRowHeightHash == null)
                {
                    mRowHeightHash = new Hashtable();
                }
                // mRowHeightHash.Add throws on a duplicate key, so entries from an earlier bind
                // must be cleared first.
                mRowHeightHash.Clear();
				int lRowIndex = 0;
				while (lRowIndex < lMaxSpan)
				{
					// An arrow row comes first for each group and gets a fixed 35-pixel height,
					// scaled.
					if (ActionListOverTimeControlState.ShowActivityGroupArrows && ActionListOverTimeControlState.GroupBy == eColumn.ACTIVITY_GROUP)
					{
						usrGrid.DisplayLayout.Rows[lRowIndex].Height = (int)(35 * ResizeManager.ScaleFactor);
						lRowIndex++;
					}


                    // Looks up the group's ratios by the group object in column 0; each ratio is
                    // multiplied by the grid height, so 0.05 on a 600-pixel grid gives 30. Each
                    // row index is recorded with its ratio.
                    ArrayList lHeights = (ArrayList)leSubGroupHeights[usrGrid.DisplayLayout.Rows[lRowIndex].Cells[0].Value];
                    if (lHeights != null)
                    {
                        foreach (float lHeight in lHeights)
                        {
                            usrGrid.DisplayLayout.Rows[lRowIndex].Height = (int)(lHeight * usrGrid.Height);
                            mRowHeightHash.Add(lRowIndex, lHeight);
                            lRowIndex++;
                        }
                    }
				}

				// Every column, including the group column, is set to autosize while editing.
				usrGrid.DisplayLayout.Bands[0].Columns[0].AutoSizeEdit = DefaultableBoolean.True;
				for (int i = 1; i < usrGrid.DisplayLayout.Bands[0].Columns.Count; i++)
				{
					usrGrid.DisplayLayout.Bands[0].Columns[i].AutoSizeEdit = DefaultableBoolean.True;
				}

				// The edit handlers are attached to column 1's editor.
				usrGrid.DisplayLayout.Bands[0].Columns[1].Editor.BeforeEnterEditMode += new CancelEventHandler(Editor_BeforeEnterEditMode);
				usrGrid.DisplayLayout.Bands[0].Columns[1].Editor.ValueChanged += new System.EventHandler(Editor_ValueChanged);
				usrGrid.DisplayLayout.Bands[0].Columns[1].Editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(Editor_BeforeExitEditMode);
				usrGrid.DisplayLayout.Bands[0].Columns[1].Editor.AfterExitEditMode += new EventHandler(Editor_AfterExitEditMode);
				usrGrid.DisplayLayout.Bands[0].Columns[1].Editor.KeyDown += new System.Windows.Forms.KeyEventHandler(Editor_KeyDown);
			}
			else
			{
				UltraGridRow lLastRow = null;
				usrGrid.DisplayLayout.Bands[0].Override.MinRowHeight = 1;
				usrGrid.DisplayLayout.Bands[0].Override.DefaultRowHeight = -1;

				foreach (UltraGridRow lActGroupRow in usrGrid.DisplayLayout.Rows)
				{
					// Shrinks each row to 1 pixel, then autosizes it, so its height reflects the
					// content rather than a previous layout.
					lActGroupRow.Height = 1;
					lActGroupRow.PerformAutoSize();

					bool lNewGroupHeader = false;
					bool lEmptyRow = true;
					// With arrows shown, a row is a group header when column 0 is set and differs,
					// by reference, from the previous row's column 0. In pagination, only arrow
					// rows and empty groups' rows name their group there.
					if (ActionListOverTimeControlState.ShowActivityGroupArrows && lActGroupRow.Cells[0].Value != DBNull.Value)
					{
						if (lLastRow == null || lLastRow.Cells[0].Value != lActGroupRow.Cells[0].Value)
						{
							lNewGroupHeader = true;
						}
					}
					lLastRow = lActGroupRow;

					// Any non-null date cell marks the row as non-empty; the scan stops at the
					// first activity-group cell.
					for (int i = 1; i < lActGroupRow.Cells.Count; i++)
					{
						if (lActGroupRow.Cells[i].Value != DBNull.Value)
						{
							lEmptyRow = false; ;
							if (lActGroupRow.Cells[i].Value is IEventRO)
							{
								if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK
									&& i % 6 == WeekendColumnIndex % 6)
								{
									usrGrid.DisplayLayout.Bands[0].Columns[i].CellMultiLine = DefaultableBoolean.False;
								}
							}
							else if (lActGroupRow.Cells[i].Value is IActivityGroupRO)
							{
								if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK
									&& i % 6 == WeekendColumnIndex % 6)
								{
									usrGrid.DisplayLayout.Bands[0].Columns[i].CellMultiLine = DefaultableBoolean.False;
									// In QUAD_WEEK, an arrow bar cell in a weekend column is
									// cleared.
									lActGroupRow.Cells[i].Value = DBNull.Value;
								}
								break;
							}
						}
					}

					var lFontData = lActGroupRow.Cells[1].Appearance.FontData;
					if (!lNewGroupHeader)
					{
						// The measuring font is rebuilt from cell 1's appearance and is created
						// only for non-empty rows.
						Font fActivityFont = lEmptyRow ? null : FontHelper.FontFromProperties(lFontData.Name,
								lFontData.SizeInPoints, lFontData.Bold == DefaultableBoolean.True, lFontData.Italic == DefaultableBoolean.True,
								lFontData.Underline == DefaultableBoolean.True, lFontData.Strikeout == DefaultableBoolean.True);
                        if (!lEmptyRow)
						{
							AdjustRowHeightForDetailElement(lActGroupRow, fActivityFont);
						}
                        else
                        {
                            // An empty row gets the default empty-row height scaled by
                            // FixedScaleFactor.
                            lActGroupRow.Height = (int)Math.Round(TalraBex.Constants.Settings.ActionListOverTime.DEFAULTEMPTYROWHEIGHT * ResizeManager.FixedScaleFactor);
                        }

                        if (fActivityFont != null)
                        {
                            // The font exists only for this measurement, so it is disposed here.
                            fActivityFont.Dispose();
                        }
                    }
					else
					{
						// Header rows get the fixed 35-pixel arrow height, as on screen but using
						// FixedScaleFactor.
						lActGroupRow.Height = (int)(35 * ResizeManager.FixedScaleFactor);
					}
				}

			}

			// Refresh comes after all heights are set, and selection is restored only after the
			// grid is marked initialised.
			mGridInitialised = true;
			usrGrid.Refresh();

			SelectAfterPagination();

			// The base binding runs only for the on-screen grid.
			if (!mPaginationMode)
			{
				base.BindData(xiData);
			}

			Trace.Write( eTraceLevel.INFO, "Exit : ActionListOverTimeGrid.BindData()");
        }

        /// <summary>
        /// Keeps the row at least one text line tall, then adds one more line, then enforces the
        /// minimum empty-row height. For example, with a 15-pixel line, an autosized 30-pixel row
        /// becomes 45, and a 10-pixel row becomes 15 and then 30.
        /// </summary>
        private void AdjustRowHeightForDetailElement(UltraGridRow xiRow, Font xiSizingFont)
        {
            int liDRowHeight = GetDetailRowHeight(xiSizingFont);
            if ( xiRow.Height < liDRowHeight)
            {
                xiRow.Height = liDRowHeight;
            }

            xiRow.Height += liDRowHeight;
            float fScaleFactor = 0f;

            if ( mPaginationMode )
            {
                fScaleFactor = ResizeManager.FixedScaleFactor;
            }
            else
            {
                fScaleFactor = ResizeManager.ScaleFactor;
            }

            // The floor uses FixedScaleFactor in pagination and ScaleFactor on screen.
            if ( xiRow.Height < (int)Math.Round(TalraBex.Constants.Settings.ActionListOverTime.DEFAULTEMPTYROWHEIGHT * fScaleFactor ))
            {
                xiRow.Height = (int)Math.Round(TalraBex.Constants.Settings.ActionListOverTime.DEFAULTEMPTYROWHEIGHT * fScaleFactor);
            }
        }

        /// <summary>
        /// Measures "Lp" for a line height that covers ascenders and descenders, wrapped at the
        /// grid width, on the shared application Graphics; the result is truncated to whole pixels.
        /// </summary>
        private int GetDetailRowHeight(Font xiSizingFont)
        {
            Graphics lGF = ApplicationStateManager.Instance.AppGraphics;
            int liRowHeight = (int)lGF.MeasureString("Lp", xiSizingFont, usrGrid.Width).Height;
            return liRowHeight;
        }

		public override void FitDataToSpaceAvailable()
		{
			// don't want to call base implementation
		}

        /// <summary>
        /// In pagination, the size comes from the fixed slide size less 2 pixels each way, times
        /// the state's ratios; for example, 962×722 with a width ratio of 0.5 gives a width of 480.
        /// </summary>
        public override void SizeControlFromState()
        {
            if (mPaginationMode)
            {
                // mResizing is true only while this resize runs.
                mResizing = true;
                this.SuspendLayout();

                Size lControlSize = ResizeManager.FixedSlideSize;
                lControlSize.Width -= 2;
                lControlSize.Height -= 2;

                Point lLocation = new Point((int)(lControlSize.Width * mControlState.LeftRatio),
                    (int)(lControlSize.Height * mControlState.TopRatio));

                Size lSize = new Size((int)(lControlSize.Width * mControlState.WidthRatio),
                    (int)(lControlSize.Height * mControlState.HeightRatio));

                this.Size = lSize;
                this.ResumeLayout();

                mResizing = false;
            }
            else
            {
                base.SizeControlFromState();
            }
        }

        /// <summary>
        /// Reinstigates selection after pagination has occurred
        /// </summary>
        protected void SelectAfterPagination()
        {
            Trace.Write( eTraceLevel.INFO, "Entry: ActionListOverTime.SelectAfterPagination()");

            // Acts only on screen when an item is waiting for edit; it matches cells by reference
            // equality with ItemToEdit.
            if (ItemToEdit != null && !mPaginationMode)
            {
                foreach (UltraGridRow lRow in usrGrid.Rows)
                {
                    foreach (UltraGridCell lCell in lRow.Cells)
                    {
                        if (lCell.Value is IProjectDataObjectBaseRO && lCell.Value == ItemToEdit)
                        {

                            try
                            {
                                // mAllowAddEdit is true only while the cell is activated and put
                                // into edit mode; the finally block resets it even if the grid
                                // throws.
                                mAllowAddEdit = true;
                                usrGrid.Focus();
                                lCell.Activate();
                                // hack to programatically edit
                                usrGrid.PerformAction(UltraGridAction.EnterEditMode);

                                // The break ends only the cell loop; clearing ItemToEdit stops any
                                // match in later rows.
                                ItemToEdit = null;
                                break;

                            }
                            finally
                            {
                                mAllowAddEdit = false;
                            }

                        }

                    }
                }
            }

            Trace.Write( eTraceLevel.INFO, "Exit: ActionListOverTime.SelectAfterPagination()");
        }

        /// <summary>
        /// mArrowPlaceholder is a sentinel filling an arrow row outside the group's date span,
        /// compared by reference.
        /// </summary>
        public bool IsArrowPlaceholder(IActivityGroupRO lAGToTest)
        {
            return (lAGToTest == mArrowPlaceholder);
        }

        /// <summary>
        /// Returns a [dateColumns + 1, rows] array with the group column at index 0.
        /// xoSubGroupHeights maps each group to its list of sub-row height ratios.
        /// </summary>
        private IProjectDataObjectBaseRO[,] MapCollectionToGridArray(FilterableCollection xiData, out ListDictionary xoSubGroupHeights, DateTime xiStartDate, int xiCols)
		{
			Trace.Write( eTraceLevel.INFO, "Entry: ActionListOverTimeGrid.MapCollectionToGridArray()");
			int liColCount = xiCols;
			ListDictionary leEventsHash = new ListDictionary();
			Hashtable loAssignementHash = new Hashtable();

            // An item with an event is grouped by its sub-activity group's activity group or by
            // its responsible contact. An item without an event that is itself a Contact or
            // ActivityGroup creates a group with no events.
            foreach (ActionListOverTimeControlItemAssignment lItem in xiData)
			{
				IProjectDataObjectBaseRO lGroup = null;
				if (lItem.Event != null)
				{
					switch(ActionListOverTimeControlState.GroupBy)
					{
						case eColumn.ACTIVITY_GROUP:
						{
							if (lItem.Event.SubActivityGroup != null)
							{
                                lGroup = lItem.Event.SubActivityGroup.ActivityGroup;
							}

							break;
						}
						case eColumn.CONTACT:
						{
							lGroup = lItem.Event.ResponsibleContact;
							break;
						}
						default:
						{
							break;
						}
					}
				}
				else if ( lItem.DataItem is Contact || lItem.DataItem is ActivityGroup)
				{
					lGroup = lItem.DataItem;
				}

                if (lGroup != null)
                {
                    // ListDictionary keeps insertion order and finds keys with Equals.
                    if (!leEventsHash.Contains(lGroup))
                    {
                        leEventsHash.Add(lGroup, new ArrayList());
                    }
				}

                // An event whose group came out null is not placed in any group.
                if (lItem.Event != null && lGroup != null)
				{
                    ((ArrayList)leEventsHash[lGroup]).Add(lItem.Event);
                    // Hashtable.Add throws ArgumentException if the same event arrives twice.
                    loAssignementHash.Add(lItem.Event, lItem);
                }
			}

			// triple accumulates the total number of grid rows.
			int triple = 0;
			ListDictionary leGroupsHash = new ListDictionary();
			xoSubGroupHeights = new ListDictionary();
			int liHeightCount = 0;
			foreach (IProjectDataObjectBaseRO lGroup in leEventsHash.Keys)
			{
				//list of different columns held in here
				ArrayList[] leColList = new ArrayList[liColCount];

				//height ratios of the sub rows
				ArrayList leRowList = new ArrayList();

                // leTest counts events per data column, including out-of-range columns.
                ListDictionary leTest = new ListDictionary();
				for (int i = 0; i < liColCount; i++)
				{
					leColList[i] = new ArrayList();
				}

                int liMax = 0;
				foreach (IEventRO lActEvent in (ArrayList)leEventsHash[lGroup])
				{
					int liColNo = GetColumnFromDate(lActEvent.DueDate);

					leTest[liColNo] = leTest[liColNo] == null ? 1 : (int)leTest[liColNo] + 1;

					// Only events inside the date range are placed; the count above still includes
					// the others.
					if (liColNo >= 0 && liColNo < xiCols)
					{
						// Data column index is grid index minus 1, so the weekend test uses
						// WeekendColumnIndex - 1. A weekend column keeps only its first event.
						if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK
							&& liColNo % 6 == (WeekendColumnIndex - 1) % 6
							&& leColList[liColNo].Count > 0)
						{
							// A skipped weekend event still counts in leTest but does not reach
							// the height bookkeeping.
							continue;
						}
						
						else
						{
							leColList[liColNo].Add(lActEvent);
						}
					}

                    // A new sub-row ratio is added whenever a column's count passes the running
                    // maximum. For example, events in columns 2, 2 and 3 add two ratios.
                    if ((int)leTest[liColNo] > liMax)
                    {
                        leRowList.Add(((ActionListOverTimeControlItemAssignment)loAssignementHash[lActEvent]).HeightRatio);
                        liMax = (int)leTest[liColNo];
                    }
				}

				int liCount = 0;
				// liCount is the deepest column stack, which sets how many rows the group
				// reserves.
				foreach (int li in leTest.Keys)
				{
					if ((int)leTest[li] > liCount)
					{
						liCount = (int)leTest[li];
					}
				}

				leGroupsHash.Add(lGroup, leColList);
				xoSubGroupHeights.Add(lGroup, leRowList);
				// A group with no events reserves one row of the default empty height.
				if (liCount == 0)
				{
					liCount = 1;
					float fScaleFactor = 0;
					if ( mPaginationMode )
					{
						fScaleFactor = ResizeManager.FixedScaleFactor;
					}
					else
					{
						fScaleFactor = ResizeManager.ScaleFactor;
					}

                    // Stored as a fraction of the grid height, so BindData's multiply by
                    // usrGrid.Height restores pixels.
                    float lHeight = (TalraBex.Constants.Settings.ActionListOverTime.DEFAULTEMPTYROWHEIGHT * fScaleFactor) / usrGrid.Height;
                    ((ArrayList)xoSubGroupHeights[lGroup]).Add(lHeight);

				}
                triple += liCount;
            }

            // Groups are written in SortGroups order, not collection order.
            IProjectDataObjectBaseRO[] lGroupsToUse = SortGroups(leEventsHash.Keys);

			if (ActionListOverTimeControlState.ShowActivityGroupArrows && ActionListOverTimeControlState.GroupBy == eColumn.ACTIVITY_GROUP)
			{
				// One extra arrow row per group when arrows are shown for activity groups.
				triple += lGroupsToUse.Length;
			}

			int liColCountIncGroupColumn = xiCols + 1;

			IProjectDataObjectBaseRO[,] lBigArray = new IProjectDataObjectBaseRO[liColCountIncGroupColumn,triple];

			int liCount2 = 0;
			foreach  (IProjectDataObjectBaseRO lGroup in lGroupsToUse)
			{
				bool lSubGroupAssigned = false;

				if (ActionListOverTimeControlState.ShowActivityGroupArrows && ActionListOverTimeControlState.GroupBy == eColumn.ACTIVITY_GROUP)
				{
                    // The arrow row is first filled with placeholders, then overwritten by the
                    // group across its date span.
                    for (int i = 1; i <= xiCols; i++)
                    {
                        lBigArray[i, liCount2] = mArrowPlaceholder;
                    }

					// Adds 1 to convert data column indices to grid columns.
					int liColStart = GetColumnFromDate(((IActivityGroupRO)lGroup).StartDate) + 1;
					int liColEnd = GetColumnFromDate(((IActivityGroupRO)lGroup).EndDate) + 1;

					// Clamps the span to grid columns 1 through xiCols; for example, with 6 date
					// columns, a start at -2 becomes 1 and an end at 10 becomes 6.
					if (liColStart < 1)
					{
						liColStart = 1;
					}

					if (liColEnd >= xiCols + 1)
					{
						liColEnd = xiCols;
					}

					for (int i = liColStart; i <= liColEnd; i++)
					{
						lBigArray[i, liCount2] = lGroup;
					}

					lBigArray[0, liCount2] = lGroup;
					liCount2++;
				}
				// Date list k is written to grid column k + 1, stacking events downward from the
				// group's first sub-row.
				int liColNo = 1;
				foreach (ArrayList lEventList in (ArrayList[])leGroupsHash[lGroup])
				{
					int liCount = 0;
					foreach (IProjectDataObjectBaseRO lEvent in lEventList)
					{
						lSubGroupAssigned = true;

						lBigArray[liColNo, liCount2 + liCount] = lEvent; 
						liCount++;

						// In QUAD_WEEK, a weekend grid column takes only one event.
						if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.QUAD_WEEK
							&& liColNo % 6 == WeekendColumnIndex % 6)
						{
							break;
						}
					}

					liColNo++;
				}

				// The group advances by the number of height ratios, with at least one row.
				int liSubGroupCount = ((ArrayList)xoSubGroupHeights[lGroup]).Count;
                // On screen every sub-row names its group in column 0 so the row height lookup can
                // find it; in pagination only a group's arrow row, or its empty row, is named.
                if (!mPaginationMode)
                {
                    for (int i = 0; i < liSubGroupCount; i++)
                    {
                        lBigArray[0, liCount2 + i] = lGroup;
                    }
                }

				if (liSubGroupCount < 1)
				{
					liSubGroupCount = 1;
				}

				// A group with no placed events still names its first row, so its empty row is
				// identified by group in column 0.
				if (!lSubGroupAssigned)
                {
					lBigArray[0, liCount2] = lGroup;
                }

                liCount2 += liSubGroupCount;
            }

			Trace.Write( eTraceLevel.INFO, "Exit : ActionListOverTimeGrid.MapCollectionToGridArray()");
            return lBigArray;
		}

		
		#endregion Data Binding .................................................
    }
}
