/*
 * Handles drag-over feedback, hit testing and drops for a grid whose column 0 holds each row's
 * data object and whose later columns stand for date intervals. DragOverHandler chooses feedback
 * by the type of mDragData[0]. For an Event it sets either mDDCellAbove and mDDCellBelow (an
 * insert point between cells) or mDDCellHighlighted (an empty target cell). For an ActivityGroup
 * with no grouping it sets mHighlightRow through DrawInsertPositionOutline. DragLeaveHandler
 * clears all four fields, and DropActivityGroupAtPosition turns a drop point into dates and an
 * ordering value for an AddTimelineRow event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;

using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ResizeLib;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;


namespace TalraBex.ControlLib
{
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter, IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
	{
		#region Public Methods

		/// <summary>
		/// Builds the dates and ordering value for a dropped activity group. With no column under
		/// the point, the range runs from today to 7 days later minus 1 ms.
		/// </summary>
		public void DropActivityGroupAtPosition(IActivityGroupRO xiActivityGroup, Point xiPosition)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTime.DropActivityGroupAtPosition()");

			UltraGridColumn lDropDateColumn = GetColumnFromPoint(xiPosition);

			DateTime lStartDate = DateTime.Now.Date;
			DateTime lEndDate = ((DateTime.Now.Date).AddDays(7)).AddMilliseconds(-1);

			if (lDropDateColumn != null)
			{
				// The date-column index is the grid column index minus one, the reverse of the +1
				// added to GetColumnFromDate results elsewhere. Column 0 is clamped to 0 rather
				// than -1.
				int lStartDateColumn = (lDropDateColumn.Index == 0) ? 0 : lDropDateColumn.Index - 1;

				lStartDate = GetStartDateFromColumn(lStartDateColumn);
                // Yearly and monthly scales give a one-day range and every other scale gives seven
                // days. For example, a weekly drop starting on 3 March ends at 9 March
                // 23:59:59.999.
                int lIntervalColumnDays;
                if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.EVERY_YEAR)
                {
                    lIntervalColumnDays = 1;
                }
                else if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.EVERY_MONTH)
				{
					lIntervalColumnDays = 1;
				}
				else
				{
					lIntervalColumnDays = 7;
				}
				lEndDate = lStartDate.Date.AddDays(lIntervalColumnDays).AddMilliseconds(-1);
			}

			// The new ordering value is one past the value of the row under the point, so 4 gives
			// 5. When no row is found, the dragged group keeps its own current value.
			IActivityGroupRO lRowActivityGroup = GetRowDataItemAtPoint(xiPosition) as IActivityGroupRO;

			int lUDSO = xiActivityGroup.ActionListOverTimeCurrentUDSO;
			if (lRowActivityGroup != null)
			{
				lUDSO = lRowActivityGroup.ActionListOverTimeCurrentUDSO + 1;
			}

			// Keys are PropertyInfo objects looked up by name on ActivityGroup. A name that no
			// longer matches gives a null key, and Hashtable.Add throws on a null key.
			Hashtable lFieldMap = new Hashtable();
			lFieldMap.Add(typeof(ActivityGroup).GetProperty("Parent"), Interface.Instance.CurrentProject);
			lFieldMap.Add(typeof(ActivityGroup).GetProperty("ActionListOverTimeCurrentUDSO"), lUDSO);
			lFieldMap.Add(typeof(ActivityGroup).GetProperty("StartDate"), lStartDate);
			lFieldMap.Add(typeof(ActivityGroup).GetProperty("EndDate"), lEndDate);

			// The add event is raised between the batch start and batch end events, in that order.
			FireOnBatchStart(this, new ControlBatchEventArgs());
			FireOnControlComplex(this, new ControlComplexEventArgs(eComplexEventType.AddTimelineRow, xiActivityGroup, lFieldMap));
			FireOnBatchEnd(this, new ControlBatchEventArgs());
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTime.DropActivityGroupAtPosition()");
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		///  Intercept base OnDragOver event to customise behaviour for Gantt chart
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">DragEventArgs</param>
		protected override void DragOverHandler(object sender, DragEventArgs e)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.DragOver()");
			base.DragOverHandler(sender, e);

			// The effect starts as Move after the base handler runs, and the branches below lower
			// it to None where no drop target applies.
			e.Effect = DragDropEffects.Move;
			Point lScreenPoint = new Point(e.X, e.Y);
			Point lClientPoint = usrGrid.PointToClient(lScreenPoint);

			if (mDragData[0] is Event)
			{
				UltraGridCell lCell = GetCellAtPoint(lClientPoint);
				// Outside any cell, all markers clear and the drop is refused. The grid repaints
				// only if a highlight was shown before, because mDDCellHighlighted is now null.
				if (lCell == null)
				{
					mDDCellAbove = null;
					mDDCellBelow = null;
					UltraGridCell lLastHL = mDDCellHighlighted;
					mDDCellHighlighted = null;
					e.Effect = DragDropEffects.None;
					if (mDDCellHighlighted != lLastHL)
					{
						usrGrid.Refresh();
					}
				}
				else
				{
					IProjectDataObjectBaseRO lCellObject = lCell.Value as IProjectDataObjectBaseRO;
					IEventRO lEventObject = lCellObject as IEventRO;

					// Over an event, the feedback is an insert line between two cells, chosen by
					// which half of the cell the pointer is in. The grid repaints only when that
					// pair changes, not on every drag-over call.
					if (lEventObject != null)
					{
						mDDCellHighlighted = null;
						UltraGridCell lCellAbove = null;
						UltraGridCell lCellBelow = null;

						GetCellsForDragPoint(lClientPoint, out lCellAbove, out lCellBelow);

						if (lCellAbove != mDDCellAbove || lCellBelow != mDDCellBelow)
						{
							mDDCellAbove = lCellAbove;
							mDDCellBelow = lCellBelow;
							usrGrid.Refresh();
						}
					}
					else if ((lCell.Column.Index > 0) && (lCell.Value is DBNull))
					{
						mDDCellAbove = null;
						mDDCellBelow = null;

						UltraGridCell lLastHL = mDDCellHighlighted;
						mDDCellHighlighted = FirstEmptyInSubCol(lCell);
						if (mDDCellHighlighted != lLastHL)
						{
							usrGrid.Refresh();
						}
					}
					else
					{
						mDDCellAbove = null;
						mDDCellBelow = null;

						UltraGridCell lLastHL = mDDCellHighlighted;
						// For a row's label or a non-event cell, the dragged event's due date
						// column is tried first. If it falls outside the range, the first date
						// column is used. The bounds cover every date column, from 1 to the last cell.
						int lDueDateColumn = GetColumnFromDate((((Event)mDragData[0]).DueDate)) + 1;

						if (lDueDateColumn >= 1 && lDueDateColumn < usrGrid.Rows[lCell.Row.Index].Cells.Count)
						{
							// FirstEmptyInSubCol returns null when the group has no empty cell in
							// that column, and then nothing is highlighted.
							mDDCellHighlighted = FirstEmptyInSubCol(usrGrid.Rows[lCell.Row.Index].Cells[(GetColumnFromDate(((Event)mDragData[0]).DueDate)) + 1]);
						}
						else
						{
							mDDCellHighlighted = FirstEmptyInSubCol(usrGrid.Rows[lCell.Row.Index].Cells[1]);
						}

						if (mDDCellHighlighted != lLastHL)
						{
							usrGrid.Refresh();
						}
					}
				}
			}
			else if (mDragData[0] is ActivityGroup && ActionListOverTimeControlState.GroupBy == eColumn.NONE)
			{
				DrawInsertPositionOutline(lClientPoint);
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
            Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.DragOver()");
        }

        /// <summary>
        /// Finds the row under the point and moves down to the last consecutive row whose column-0
        /// object is the same reference, so the outline sits below the whole group. For example, if
        /// rows 3–5 hold group A and the pointer is on row 3, mHighlightRow becomes row 5. If no
        /// row or group is found, mHighlightRow is left as it was and the grid is not repainted.
        /// </summary>
        protected void DrawInsertPositionOutline(Point xiPosition)
        {
            Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ACtionListOverTimeGrid.DrawInsertPositionOutline");

            UltraGridRow lRow = GetRowAtPoint(xiPosition);
            IActivityGroupRO lCurrentActivityGroup = GetRowDataItemAtPoint(xiPosition) as IActivityGroupRO;

            if (lRow != null && lCurrentActivityGroup != null)
            {
                for (int i = lRow.Index + 1; i < usrGrid.Rows.Count; i++)
                {
                    if (usrGrid.Rows[i].Cells[0].Value != lCurrentActivityGroup)
                    {
                        break;
                    }
                    lRow = usrGrid.Rows[i];
                }

                mHighlightRow = lRow;
                usrGrid.Refresh();
            }

            Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.DragOver()");
        }

        /// <summary>
        /// Return the cell position that corresponds to the specified point
        /// </summary>
        /// <param name="xiPosition">Posistion to retrieve cell for</param>
        /// <returns>UltraGridCell object</returns>
        private UltraGridCell GetCellAtPoint(Point xiPosition)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.GetCellAtPoint()");
			UltraGridCell lCell = null;

			UltraGridRow lRow = GetRowAtPoint(xiPosition);
			if (lRow != null)
			{
				foreach (UltraGridCell lPotentialCell in lRow.Cells)
				{
					if ((lPotentialCell.GetUIElement() != null) && (lPotentialCell.GetUIElement().PointInElement(xiPosition, false, false)))
					{
						lCell = lPotentialCell;
						break;
					}
				}
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.GetCellAtPoint()");
			return lCell;
		}
		/// <summary>
		/// Returns the row that matches the supplied position
		/// </summary>
		/// <param name="xiPosition">Position to retrieve row from</param>
		/// <returns>UltraGridRow object - can be null if no matches</returns>
		protected UltraGridRow GetRowAtPoint(Point xiPosition)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTime.GetRowAtPoint()");
			UltraGridRow lCurrMatch = null;

			foreach (UltraGridRow lRow in usrGrid.Rows)
			{
				if (lRow.GetUIElement() != null && lRow.GetUIElement().PointInElement(xiPosition, false, false))
				{
					lCurrMatch = lRow;
					break;
				}
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit: ActionListOverTime.GetRowAtPoint()");
			return lCurrMatch;
		}

		/// <summary>
		/// Retrieve the data item that corresponds to the currently active row
		/// </summary>
		/// <returns>Instance of IDataItem or null if no row is active</returns>
		public IProjectDataObjectBaseRO GetActiveRowDataItem()
		{
			if (usrGrid != null)
			{
				if (usrGrid.ActiveRow != null)
				{
					return usrGrid.ActiveRow.Cells[0].Value as IProjectDataObjectBaseRO;
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieve the data item that corresponds to a row in the specified position
		/// </summary>
		/// <param name="xiPosition">Position to retrieve data item from</param>
		/// <returns>Instance of IDataItem or null if no row is at that position</returns>
		public IProjectDataObjectBaseRO GetRowDataItemAtPoint(Point xiPosition)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.GetRowDataItemAtPoint");
			IProjectDataObjectBaseRO lRetVal = null;

			int lUptmostPoint = int.MaxValue;
			int lBottommostPoint = int.MinValue;

			foreach (UltraGridRow lRow in usrGrid.Rows)
			{
				if (lRow.GetUIElement() != null)
				{
					if (lRow.GetUIElement().Rect.Bottom > lBottommostPoint)
					{
						lBottommostPoint = lRow.GetUIElement().Rect.Bottom;
					}

					if (lRow.GetUIElement().Rect.Top < lUptmostPoint)
					{
						lUptmostPoint = lRow.GetUIElement().Rect.Top;
					}

					if (lRow.GetUIElement().PointInElement(xiPosition, false, false) && lRow.Cells.Count > 0)
					{
						lRetVal = lRow.Cells[0].Value as IProjectDataObjectBaseRO;
						break;
					}
				}
			}

			int lRowCount = usrGrid.Rows.Count;

			if (lRowCount > 0 && lRetVal == null)
			{
				if (xiPosition.Y < lUptmostPoint && usrGrid.Rows[0].Cells.Count > 0)
				{
					lRetVal = usrGrid.Rows[0].Cells[0].Value as IProjectDataObjectBaseRO;
				}
				else if (xiPosition.Y > lBottommostPoint && usrGrid.Rows[lRowCount - 1].Cells.Count > 0)
				{
					lRetVal = usrGrid.Rows[lRowCount - 1].Cells[0].Value as IProjectDataObjectBaseRO;
				}
			}

			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit: ActionListOverTimeGrid.GetRowDataItemAtPoint");
			return lRetVal;
		}

		/// <summary>
		/// Tests only X against the band 0 header rectangles, so the vertical position does not
		/// matter. Both bounds are inclusive, so a point on a shared border goes to the column met
		/// first in the collection.
		/// </summary>
		private UltraGridColumn GetColumnFromPoint(Point xiPosition)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTime.UltraGetColumnFromPoint()");
			UltraGridColumn lRetVal = null;

			foreach (UltraGridColumn lColumn in usrGrid.DisplayLayout.Bands[0].Columns)
			{
				if ((lColumn.Header != null) && (lColumn.Header.GetUIElement() != null))
				{
					int lLeftBound = lColumn.Header.GetUIElement().Rect.Left;
					int lRightBound = lColumn.Header.GetUIElement().Rect.Right;

					if (xiPosition.X >= lLeftBound && xiPosition.X <= lRightBound)
					{
						lRetVal = lColumn;
						break;
					}
				}
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit: ActionListOverTime.UltraGetColumnFromPoint()");
			return lRetVal;
		}


        /// <summary>
        /// Returns the last filled cell before the first empty one in the group's column, or null
        /// when the scan finds no filled cell first.
        /// </summary>
        private UltraGridCell LastFullInSubCol(UltraGridCell xiOriginalCell)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.LastFullInSubCol()");

			UltraGridCell lRetVal = null;
			UltraGridCell lFirstEmpty = null;

			GetLastFullAndFirstEmpty(xiOriginalCell, out lRetVal, out lFirstEmpty);

			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.LastFullInSubCol()");
			return lRetVal;
		}


		/// <summary>
		/// A group is a run of consecutive rows whose column-0 value is the same reference. The
		/// method rewinds to the group's first row. It skips one more row when
		/// ShowActivityGroupArrows is set and GroupBy is NONE. It then walks down the same column
		/// and stops at the first DBNull. For example, with group rows 4–8 and arrows on, the scan
		/// starts at row 5. If rows 5 and 6 are filled and row 7 is empty, xoLastFull is row 6 and
		/// xoFirstEmpty is row 7. If no cell is empty, xoFirstEmpty stays null.
		/// </summary>
		private void GetLastFullAndFirstEmpty(UltraGridCell xiOriginalCell, out UltraGridCell xoLastFull, out UltraGridCell xoFirstEmpty)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.GetLastFullAndFirstEmpty()");
			int lOrigCellRowIndex = xiOriginalCell.Row.Index;
			int lColIndex = xiOriginalCell.Column.Index;

			UltraGridCell lGroupIden = usrGrid.Rows[lOrigCellRowIndex].Cells[0];

			int i = lOrigCellRowIndex;

			// Stops at index -1 or at the first row above with a different column-0 object. The
			// i++ after the loop then points at the group's first row.
			for (; i >= 0 && usrGrid.Rows[i].Cells[0].Value == lGroupIden.Value; i--)
			{
				// rewind to start of sub group
			}
			i++;
			if (ActionListOverTimeControlState.ShowActivityGroupArrows && ActionListOverTimeControlState.GroupBy == eColumn.NONE)
			{
				i++;
			}

			int j = i;

			xoLastFull = null;
			xoFirstEmpty = null;
			for (; j < usrGrid.Rows.Count && usrGrid.Rows[j].Cells[0].Value == lGroupIden.Value; j++)
			{
				if (usrGrid.Rows[j].Cells[lColIndex].Value == DBNull.Value)
				{
					xoFirstEmpty = usrGrid.Rows[j].Cells[lColIndex];
					break;
				}

				xoLastFull = usrGrid.Rows[j].Cells[lColIndex];
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.GetLastFullAndFirstEmpty()");
		}

		private UltraGridCell FirstEmptyInSubCol(UltraGridCell xiOriginalCell)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.FirstEmptyInSubCol()");

			UltraGridCell lLastFull = null;
			UltraGridCell lRetVal = null;

			GetLastFullAndFirstEmpty(xiOriginalCell, out lLastFull, out lRetVal);

			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.FirstEmptyInSubCol()");
			return lRetVal;
		}

        /// <summary>
        /// Needs a cell at the point, which DragOverHandler has already found before calling. In
        /// the upper half of the cell, the pair is the previous row's cell and this cell. In the
        /// lower half, it is this cell and the next row's cell. The missing neighbour is null at
        /// the grid's top or bottom. For example, with Top 100 and Height 20, Y 105 falls in the
        /// upper half because 110 &gt; 105.
        /// </summary>
        private void GetCellsForDragPoint(Point xiPosition, out UltraGridCell xoCellAbove, out UltraGridCell xoCellBelow)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.GetCellsForDragPoint()");
			xoCellAbove = null;
			xoCellBelow = null;

			UltraGridCell lCell = GetCellAtPoint(xiPosition);
			int lRowIndex = lCell.Row.Index;
			int lColIndex = lCell.Column.Index;

			UIElement lUICell = lCell.GetUIElement();
			if (lUICell != null)
			{
				Rectangle lRect = lUICell.Rect;
				if (lRect.Top + (lRect.Height / 2) > xiPosition.Y)
				{
					if (lRowIndex > 0)
					{
						xoCellAbove = usrGrid.Rows[lRowIndex - 1].Cells[lColIndex];
					}
					else
						xoCellAbove = null;
					xoCellBelow = lCell;
				}
				else
				{
					lRowIndex++;
					if (lRowIndex >= usrGrid.Rows.Count)
					{
						xoCellBelow = null;
					}
					else
					{
						xoCellBelow = usrGrid.Rows[lRowIndex].Cells[lColIndex];
					}
					xoCellAbove = lCell;
				}
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.GetCellsForDragPoint()");
		}

		/// <summary>
		/// Make sure the highlight marker and and drag preview marker are cleared when
		/// we are no longer dragging over the control 
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Standard EventArgs</param>
		protected override void DragLeaveHandler(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.DragLeave()");
			// All four drag fields are cleared before the refresh, so the repaint shows no marker.
			// The base handler runs after that.
			mDDCellAbove = null;
			mDDCellBelow = null;
			mDDCellHighlighted = null;
			mHighlightRow = null;
			usrGrid.Refresh();
			base.DragLeaveHandler(sender, e);
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.DragLeave()");
		}

		/// <summary>
		/// Draws an AG Arrow into the supplied cell
		/// </summary>
		/// <param name="xiCell">Cell to draw into</param>
		private void DrawAGArrowInCell(UltraGridCell xiCell, ref UIElementDrawParams drawParams)
		{
			Trace.Write(eTraceLevel.ENTRYEXIT, "Entry: ActionListOverTimeGrid.DrawAGArrowInCell()");
			drawParams.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			drawParams.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			CellUIElement lCell = xiCell.GetUIElement() as CellUIElement;
			if (lCell != null)
			{
				IActivityGroupRO lActivityGroup = xiCell.Value as IActivityGroupRO;
				if (lActivityGroup == mArrowPlaceholder || lActivityGroup == null)
				{
					//We don't want to draw the arrow to represent the inserted event - that's silly!
					//We also dont want to draw anything if the object in the cell isn't an activity group;

					return;
				}

				Rectangle lRect = lCell.RectInsideBorders;

				// Adding 1 turns date-column indexes into grid column indexes, because column 0
				// holds the row object.
				int startColIndex = GetColumnFromDate(lActivityGroup.StartDate) + 1;
				int endColIndex = GetColumnFromDate(lActivityGroup.EndDate) + 1;
				int lastColIndex = xiCell.Column.Band.Columns.Count - 1;

				// Each flag stays true when that end of the group lies inside the shown columns
				// and becomes false when the span is clipped there. A clipped right end draws with
				// no nose.
				bool lRightTruncated = true;
				bool lLeftTruncated = true;
				// check whether lActivityGroup is in the displayed region

				if (endColIndex >= 1 && startColIndex <= lastColIndex)
				{
					if (startColIndex < 1)
					{
						startColIndex = 1;
						lLeftTruncated = false; // No truncation required, it starts before the display
					}

					if (endColIndex > lastColIndex)
					{
						endColIndex = lastColIndex;
						lRightTruncated = false;
					}

					// Only the start cell draws, with the rectangle widened over the whole span,
					// so the other cells in the span return here. For example, with a start at
					// column 3 and an end at column 5, the width is the sum of columns 3, 4 and 5.
					if (xiCell.Column.Index != startColIndex)
					{
						//We only want to draw the BG Activity, if it starts on THIS column.
						return;
					}

					int lBetween = 0;

					for (int i = startColIndex; i <= endColIndex; i++)
					{
						lBetween += usrGrid.DisplayLayout.Bands[0].Columns[i].Width;
					}

					lRect.Width = lBetween;

					ActivityGroupDetails lDrawDetails = new ActivityGroupDetails(true);

					if (!lRightTruncated)
					{
						lDrawDetails.MaxNoseLength = 0;
					}

					// On the weekly scale each column is one week, so the bar is inset by whole
					// days, taking the start cell's inner width as every week's width. With a
					// width of 70 px, a start two days into the week shifts the bar 20 px right.
					// An end at 23:59:59.999 on the week's fifth day leaves 2 days plus 1 ms to
					// the next week, so .Days gives 2 and trims 20 px.
					if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.EVERY_WEEK)
					{
						DateTime lStartWeekDate = Interface.Instance.CurrentProject.StartDateOfWeek(lActivityGroup.StartDate);
						DateTime lEndWeekDate = Interface.Instance.CurrentProject.StartDateOfWeek(lActivityGroup.EndDate);

						int preOffset = (lActivityGroup.StartDate - lStartWeekDate).Days;
						int postOffset = (lEndWeekDate.AddDays(7) - lActivityGroup.EndDate).Days;
						float lLeftOffset = preOffset * ((lCell.RectInsideBorders.Width) / 7F);
						float lRightOffset = postOffset * ((lCell.RectInsideBorders.Width) / 7F);

						if (lLeftTruncated)
						{
							lRect.X += (int)lLeftOffset;
							lRect.Width -= (int)lLeftOffset;
						}
						if (lRightTruncated)
						{
							lRect.Width -= (int)lRightOffset;
						}
					}

					// Draws nothing when the insets leave no width.
					if (lRect.Width > 0 && lRect.Height > 0)
					{

						lDrawDetails.Position = lRect.Location;
						lDrawDetails.Bounds = lRect.Size;

						lDrawDetails.MinTextX = lRect.Left;
						lDrawDetails.MaxTextX = lRect.Right;

						// The text range is clamped to between 0 and the control's Width.
						if (lDrawDetails.MaxTextX > Width)
						{
							lDrawDetails.MaxTextX = Width;
						}

						if (lDrawDetails.MinTextX < 0)
						{
							lDrawDetails.MinTextX = 0;
						}

						lDrawDetails.Text = lActivityGroup.Title;
						lDrawDetails.ItemTextColour = ConfigLibrary.CustomSettings.Colours.GetSuitableTextColour(lActivityGroup.Colour);
						lDrawDetails.SymbolFillColour = lActivityGroup.Colour;
						lDrawDetails.IsSelected = false;

						// Font size limits come through ResizeManager and depend on
						// mPaginationMode.
						lDrawDetails.MaxFontSize = ResizeManager.GetSize(ActionListOverTimeControlState.ActivityGroupMaxText, mPaginationMode);
						lDrawDetails.MinFontSize = ResizeManager.GetSize(ActionListOverTimeControlState.ActivityGroupMinText, mPaginationMode);
						lDrawDetails.Font = ActionListOverTimeControlState.EventFont;
						lDrawDetails.Draw(drawParams.Graphics);
					}
				}
			}
			Trace.Write(eTraceLevel.ENTRYEXIT, "Exit : ActionListOverTimeGrid.DrawAGArrowInCell()");
		}

		#endregion
	}
}
