/*
 * Paints extra decoration onto the grid through the draw filter, turns in-place text edits into
 * model change events, and handles mouse, drag and drop, add-object requests and cursor choice.
 * DrawElement reads the drag and drop marker fields (mDDCellAbove, mDDCellBelow,
 * mDDCellHighlighted, mHighlightRow), which the mouse and drop handlers clear when a drag ends. An
 * edit goes out in two steps: Editor_BeforeExitEditMode fires a batch start and a control-changed
 * event and leaves mUpdatingCell set, and Editor_AfterExitEditMode then closes that batch. Drags
 * start in usrGrid_MouseMove only after the pointer leaves the rectangle recorded by
 * usrGrid_MouseDown. DragDropHandler and AddObjectRequested both end in DropAtPosition.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Reflection;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using TalraBex.DataModel;
using static TalraBex.DataModel.Interface;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Controller;
using TalraBex.CommandLink;
using TalraBex.Commands;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib
{
    public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter, IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
    {
        #region Public Methods

        /// <summary>
        /// Called for each grid element and draw phase. It returns true after handling the
        /// AfterDrawElement phase or a row's AfterDrawFocus phase, and false otherwise, including
        /// for cells.
        /// </summary>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.DrawElement()");
            // The Graphics object is shared with the grid's own painting, so antialiasing and
            // pixel offset are saved here and restored before each of the three returns; leaving
            // them changed would alter how later elements are drawn.
            SmoothingMode lOldSmoothingMode = drawParams.Graphics.SmoothingMode;
            PixelOffsetMode lOldPixelOffsetMode = drawParams.Graphics.PixelOffsetMode;
            drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            drawParams.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Cell pass, drawn after focus so the markers sit on top of the cell content. The
            // three marker fields are tested with else-if, so a cell gets at most one drop marker.
            if ((drawPhase == DrawPhase.AfterDrawFocus) &&
                (drawParams.Element is CellUIElement))
            {
                CellUIElement lCellUIElement = (CellUIElement)drawParams.Element;

                // The cell above the drop gap gets a line on its bottom edge and the cell below
                // gets one on its top edge, so either way the line marks the gap between the two
                // cells.
                if (lCellUIElement.Cell == mDDCellAbove)
                {
                    // Highlight the borders of the current column
                    drawParams.Graphics.DrawLine(new Pen(Color.FromArgb(unchecked((int)0xFF0000FF))),
                                                new Point(lCellUIElement.Rect.Left, lCellUIElement.Rect.Bottom),
                                                new Point(lCellUIElement.Rect.Right, lCellUIElement.Rect.Bottom));
                }
                else if (lCellUIElement.Cell == mDDCellBelow)
                {
                    // Highlight the borders of the current column
                    drawParams.Graphics.DrawLine(new Pen(Color.FromArgb(unchecked((int)0xFF0000FF))),
                                                new Point(lCellUIElement.Rect.Left, lCellUIElement.Rect.Top),
                                                new Point(lCellUIElement.Rect.Right, lCellUIElement.Rect.Top));
                }
                else if (lCellUIElement.Cell == mDDCellHighlighted)
                {
                    // The alpha byte 0x80 makes this fill semi-transparent, so the highlighted
                    // cell's content stays readable beneath it.
                    drawParams.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(unchecked((int)0x80FFFF66))),
                                                        lCellUIElement.Rect);
                }

                // Finished events (completed, cancelled or failed) are crossed out; an unfinished
                // event whose due date has passed has its text redrawn in the overdue colour. A
                // finished event never gets the overdue colour.
                if (lCellUIElement.Cell.Value is IEventRO)
                {
                    IEventRO lEvent = (IEventRO)lCellUIElement.Cell.Value;

                    if ((lEvent.Status == eStatus.Completed) ||
                        (lEvent.Status == eStatus.Cancelled) ||
                        (lEvent.Status == eStatus.Failed))
                    {
                        // First diagonal, top-left to bottom-right inside the borders: for
                        // RectInsideBorders (10, 20, 100, 30) it runs from (10, 20) to (110, 50).
                        drawParams.Graphics.DrawLine(     
                            new Pen(CustomSettings.ActionListOverTime.CompletedEventCrossColour),
                                                new Point(lCellUIElement.RectInsideBorders.X, lCellUIElement.RectInsideBorders.Y),
                                                new Point(lCellUIElement.RectInsideBorders.X + lCellUIElement.RectInsideBorders.Width, 
                                                    lCellUIElement.RectInsideBorders.Y + lCellUIElement.RectInsideBorders.Height));

                        // Second diagonal, bottom-left to top-right: with the same rectangle it
                        // runs from (10, 50) to (110, 20), completing the cross.
                        drawParams.Graphics.DrawLine(     
                            new Pen(CustomSettings.ActionListOverTime.CompletedEventCrossColour),
                                                new Point(lCellUIElement.RectInsideBorders.X, 
                                                    lCellUIElement.RectInsideBorders.Y + lCellUIElement.RectInsideBorders.Height),
                                                new Point(lCellUIElement.RectInsideBorders.X + lCellUIElement.RectInsideBorders.Width, 
                                                    lCellUIElement.RectInsideBorders.Y));
                    }
                    else if (lEvent.DueDate < System.DateTime.Now.Date)
                    {
                        if (lCellUIElement.ChildElements.Count > 0)
                        {
                            // The third child element is taken as the cell's text; nothing is
                            // repainted unless it really is a TextUIElement.
                            TextUIElement textElement = lCellUIElement.ChildElements[2] as TextUIElement;

                            if (null != textElement)
                            {
                                // Hide description triangle
                                drawParams.Graphics.FillRectangle(new SolidBrush(lCellUIElement.Cell.Row.Appearance.BackColor), textElement.Rect);

                                // The font is rebuilt from the cell's own appearance so the
                                // redrawn text matches. Only DefaultableBoolean.True turns a style
                                // on, so Default counts as off, and the font is disposed when
                                // drawing ends.
                                FontData lFD = lCellUIElement.Cell.Appearance.FontData;
                                using (Font lFont = FontHelper.FontFromProperties(lFD.Name,
                                                                        lFD.SizeInPoints,
                                                                        lFD.Bold == DefaultableBoolean.True,
                                                                        lFD.Italic == DefaultableBoolean.True,
                                                                        lFD.Underline == DefaultableBoolean.True,
                                                                        lFD.Strikeout == DefaultableBoolean.True))
                                {
                                    drawParams.Graphics.DrawString(textElement.Text, lFont, new SolidBrush(CustomSettings.Colours.OverdueItemColour), textElement.Rect);
                                }
                            }
                        }
                    }
                }
            }
            else if (drawPhase == DrawPhase.AfterDrawElement)
            {
                 // Closing phase for any element: restore the graphics settings and report the
                 // phase handled.
                 drawParams.Graphics.SmoothingMode = lOldSmoothingMode;
                 drawParams.Graphics.PixelOffsetMode = lOldPixelOffsetMode;

                return true;
            }
            else if ((drawParams.Element is RowUIElement) &&
                     (drawPhase == DrawPhase.AfterDrawFocus))
            {
                RowUIElement lRowUIElement = (RowUIElement)drawParams.Element;
                UltraGridRow lRow = lRowUIElement.Row;

                // Non-working-day shading is always turned off for the five-day scale, whatever
                // the state setting says.
                bool lShade = ActionListOverTimeControlState.ShadeNonWorkingDay;

                if (lShade && (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.FiveDay))
                {
                    lShade = false;
                }

                // On the seven-day scale both weekend days share one column at WeekendColumnIndex.
                // That column is shaded only when both of its days are non-working: Saturday and
                // Sunday when the weekend starts on Saturday, Friday and Saturday when it starts
                // on Friday.
                if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.SevenDay)
                {
                    // Highlight special column for 7 day grid
                    if (lShade)
                    {
                        DayOfWeek lWeekend = ActionListOverTimeControlState.WeekendStartDay;

                        if (((lWeekend == DayOfWeek.Saturday) && 
                            (!Interface.Instance.CurrentProject.WorkSaturdays) &&
                            (!Interface.Instance.CurrentProject.WorkSundays)) ||
                            ((lWeekend == DayOfWeek.Friday) && 
                            (!Interface.Instance.CurrentProject.WorkFridays) &&
                            (!Interface.Instance.CurrentProject.WorkSaturdays)))
                        {
                            // Guards the index so a stale WeekendColumnIndex cannot reach outside
                            // the band's columns.
                            if ((WeekendColumnIndex >= 0) && (WeekendColumnIndex < usrGrid.DisplayLayout.Bands[0].Columns.Count))
                            {
                                // The column rectangle starts at the row's left edge and is moved
                                // right by the widths of every earlier column. With widths 120,
                                // 80, 80, 80 and WeekendColumnIndex 3, X moves by 280 and the
                                // width is 80.
                                Rectangle lColumnRect = lRow.GetUIElement().RectInsideBorders;

                                lColumnRect.Width = usrGrid.DisplayLayout.Bands[0].Columns[WeekendColumnIndex].Width;

                                for(int lLoop = 0; lLoop < WeekendColumnIndex; lLoop++)
                                {
                                    lColumnRect.X += usrGrid.DisplayLayout.Bands[0].Columns[lLoop].Width;
                                }

                                using (SolidBrush lHighlightBrush = new SolidBrush(CustomSettings.ActionListOverTime.WeekendColumnHighlightColour))
                                {
                                    drawParams.Graphics.FillRectangle(lHighlightBrush,lColumnRect);
                                }

                                // Two-pixel dividers just left of and at the right edge of the
                                // weekend column set it apart from its neighbours.
                                using(Pen lDividerPen = new Pen(CustomSettings.ActionListOverTime.GridLineColour, 2))
                                {
                                    drawParams.Graphics.DrawLine(lDividerPen, lColumnRect.X - 1, lColumnRect.Y, lColumnRect.X - 1, lColumnRect.Y+lColumnRect.Height);
                                    drawParams.Graphics.DrawLine(lDividerPen, lColumnRect.X + lColumnRect.Width, lColumnRect.Y, lColumnRect.X + lColumnRect.Width, lColumnRect.Y+lColumnRect.Height);
                                }
                            }
                        }
                    }

                }

                // Day columns start after column 0, so the rectangle begins past that column's
                // width. Day column n maps to GetStartDateFromColumn(n - 1) because of that
                // leading column.
                Rectangle lDayRect = lRow.GetUIElement().RectInsideBorders;
                lDayRect.X += usrGrid.DisplayLayout.Bands[0].Columns[0].Width;

                for (int lColLoop = 1; lColLoop < lRow.Cells.Count; lColLoop++)
                {
                    // The rectangle is only moved while shading is on; with shading off this loop
                    // draws nothing and its position does not matter.
                    if (lShade)
                    {
                        lDayRect.Width = usrGrid.DisplayLayout.Bands[0].Columns[lColLoop].Width;

                        // The weekend column was handled above and is skipped here, but X still
                        // moves past it further down so that later columns stay aligned.
                        if (lColLoop != WeekendColumnIndex)
                        {
                            DayOfWeek lDay = GetStartDateFromColumn(lColLoop - 1).DayOfWeek;
                            bool lDayShaded = false;
                            switch (lDay)
                            {
                                case DayOfWeek.Monday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkMondays);
                                    break;
                                case DayOfWeek.Tuesday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkTuesdays);
                                    break;
                                case DayOfWeek.Wednesday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkWednesdays);
                                    break;
                                case DayOfWeek.Thursday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkThursdays);
                                    break;
                                case DayOfWeek.Friday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkFridays);
                                    break;
                                case DayOfWeek.Saturday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkSaturdays);
                                    break;
                                case DayOfWeek.Sunday:
                                    lDayShaded = (!Interface.Instance.CurrentProject.WorkSundays);
                                    break;
                            }

                            if (lDayShaded)
                            {
                                using (SolidBrush lHighlightBrush = new SolidBrush(CustomSettings.ActionListOverTime.WeekendColumnHighlightColour))
                                {
                                    drawParams.Graphics.FillRectangle(lHighlightBrush,lDayRect);
                                }
                            }
                        }

                        // Steps past the current column whether or not it was shaded.
                        lDayRect.X += usrGrid.DisplayLayout.Bands[0].Columns[lColLoop].Width;
                    }
                }

                // Draw group icon to indicate its start and end
                for (int lColLoop = 1; lColLoop < lRow.Cells.Count; lColLoop++)
                {
                    if ((lRow.Cells[lColLoop].Value != null) &&
                        (lRow.Cells[lColLoop].Value is IActivityGroupRO))
                    {
                        UltraGridCell lCell = lRow.Cells[lColLoop];
                        DrawAGArrowInCell(lCell, ref drawParams);
                    }
                }

                // The drop target row gets a green line one pixel above its bottom edge, so the
                // line stays inside the row's rectangle.
                if (lRow == mHighlightRow)
                {
                    RowUIElement lRowUIElement2 = (RowUIElement)drawParams.Element;
                    
                    drawParams.Graphics.DrawLine(new Pen(Color.Green,1),
                                                new Point(lRowUIElement2.Rect.Left, lRowUIElement2.Rect.Bottom-1),
                                                new Point(lRowUIElement2.Rect.Right, lRowUIElement2.Rect.Bottom-1));
                }

                drawParams.Graphics.SmoothingMode = lOldSmoothingMode;
                drawParams.Graphics.PixelOffsetMode = lOldPixelOffsetMode;

                return true;
            }

            // Reached by the cell pass and by every phase or element not handled above; returning
            // false lets the grid draw these normally.
            drawParams.Graphics.SmoothingMode = lOldSmoothingMode;
            drawParams.Graphics.PixelOffsetMode = lOldPixelOffsetMode;

            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.DrawElement()");
            return false;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Only writes trace output; it changes no state.
        /// </summary>
        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.ValueChanged()");
            
            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.ValueChanged()");
        }

        /// <summary>
        /// Writes the edited text into the model only by firing events, never into the cell. The
        /// cell's pending change is cancelled and Cancel is set on every path past the null check.
        /// mUpdatingCell guards against re-entry and stays set only when a batch was started, so
        /// that Editor_AfterExitEditMode knows to close it.
        /// </summary>
        private void Editor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.BeforeExitEditMode()");
            
            EditorWithText lEditor = (EditorWithText)sender;

            if (lEditor.ElementBeingEdited == null)
            {
                return;
            }

            // Walks up from the element being edited to find its grid cell; if there is none, no
            // change events are raised.
            UltraGridCell lCell = (UltraGridCell)((UIElement)lEditor.ElementBeingEdited).GetContext(typeof(UltraGridCell), true);

            if (lCell != null)
            {
                if (!(mUpdatingCell))
                {
                    mUpdatingCell = true;
                    bool lBatchStarted = false;

                    // Change set for the event: it maps each PropertyInfo to its new value and is
                    // passed in ControlChangedEventArgs.
                    ListDictionary lDictionary = new ListDictionary();

                    IEventRO lEvent = lCell.Value as IEventRO;

                    if (null == lEvent)
                    {
                        // Typing into an empty day cell creates a new AnyTime event described by a
                        // Highlight bullet holding the text, and drops it at the cell's top-left
                        // corner. No batch is started here, so mUpdatingCell falls back to false.
                        if ((lCell.Column.Index > 0) &&
                           (lEditor.Value.ToString() != ""))
                        {
                            Event lNewEvent = (Event)Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid());

                            Bullet lBullet = (Bullet)Interface.Instance.CreateObjectFromType(typeof(Bullet), Guid.NewGuid());

                            lBullet.Type = eBulletType.Highlight;
                            lBullet.Text = lEditor.Value.ToString();

                            lNewEvent.Description = lBullet;
                            lNewEvent.EventType = eEventType.AnyTime;

                            DropAtPosition(lNewEvent, lCell.GetUIElement().RectInsideBorders.Location, false);
                        }
                        else if (lCell.Column.Index == 0)
                        {
                            if (ActionListOverTimeControlState.GroupBy == eColumn.Name)
                            {
                                PropertyInfo lInfo = typeof(ActivityGroup).GetProperty("Title");

                                if (lEditor.Value.ToString().Trim().Length == 0)
                                {
                                    MessageBox.Show(StringCache.Instance["MessageBoxNoBlankAGNamesText"], StringCache.Instance["MessageBoxNoBlankAGNamesTitle"]);
                                }
                                else
                                {
                                    lDictionary.Add(lInfo, lEditor.Value.ToString());

                                    lBatchStarted = true;
                                    FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("Changed ActivityGroup Title")));
                                    FireOnControlChanged(this, new ControlChangedEventArgs(lCell.Value as ActivityGroup, lDictionary));
                                }
                            }
                            else
                            {
                                PropertyInfo lInfo = typeof(Contact).GetProperty("Name");

                                lDictionary.Add(lInfo, lEditor.Value.ToString());

                                lBatchStarted = true;
                                FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("Changed Contact Name")));
                                FireOnControlChanged(this, new ControlChangedEventArgs(lCell.Value as Contact, lDictionary));
                            }
                        }
                    }
                    else if ((lEvent.Description != null) && (lEditor.Value.ToString() != lEvent.DescriptionText))
                    {
                        PropertyInfo lInfo = typeof(Bullet).GetProperty("Text");

                        lDictionary.Add(lInfo, lEditor.Value.ToString());

                        lBatchStarted = true;
                        FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("Changed Event Description")));
                        FireOnControlChanged(this, new ControlChangedEventArgs(lEvent.Description, lDictionary));
                    }

                    // True only when FireOnBatchStart ran, so the batch end in
                    // Editor_AfterExitEditMode always pairs with a start.
                    mUpdatingCell = lBatchStarted;
                }
            }

            if (lCell != null)
            {
                // Discards the value the editor put into the cell; the cell keeps showing its
                // bound object until the model changes.
                lCell.CancelUpdate();
            }

            e.Cancel = true;
            
            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.BeforeExitEditMode()");
        }

        private void Editor_AfterExitEditMode(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.AfterExitEditMode()");

            // Closes the batch opened in Editor_BeforeExitEditMode and clears the flag so the next
            // edit can fire again.
            if (mUpdatingCell)
            {
                mUpdatingCell = false;

                FireOnBatchEnd(this, new ControlBatchEventArgs());
            }

            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.AfterExitEditMode()");
        }

        private void usrGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A right click first returns the application to normal mode.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ApplicationStateManager.Instance.ChangeToNormalMode();
            }

            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.MouseDown()");
            
            mMouseDownPosition = new Point(e.X, e.Y);
            mMouseDownButtons = e.Button;

            Size lDragSize = SystemInformation.DragSize;

            // A drag-start rectangle centred on the press point, using the system drag size. With
            // DragSize 4x4 and a press at (100, 50) it is (98, 48, 4, 4); a drag starts only once
            // the pointer leaves it.
            mDragRectangle = new Rectangle(new Point(e.X - (lDragSize.Width / 2), e.Y - (lDragSize.Height / 2)), lDragSize);

            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.MouseDown()");
        }

        private void usrGrid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.MouseMove()");

            mMousePosition = new Point(e.X, e.Y);
            // Any real mouse movement makes the stored position valid again.
            mIgnoreMousePosition = false;

            if ((e.Button == MouseButtons.Left) &&
                (!mDragRectangle.Contains(mMousePosition)))
            {
                // The cell is looked up at the current pointer position, not the press position,
                // while BeginDrag below is given the press position.
                UltraGridCell lCell = GetCellAtPoint(mMousePosition);

                if (null != lCell)
                {
                    // Check what the user can and can not drag

                    IEventRO lEvent = lCell.Value as IEventRO;

                    // Only cells holding events can be dragged; group, contact and empty cells
                    // start no drag.
                    if (lEvent != null)
                    {
                        // Add Handler
                        DragDropManager.Instance.OnDragDropComplete += new TalraBex.Controller.DragDropManager.DragDropCompleteHandler(Instance_OnDragDropComplete);

                        mDDCellAbove = null;
                        mDDCellBelow = null;
                        mDDCellHighlighted = null;

                        // The clean-up after this call runs as soon as BeginDrag returns, so the
                        // markers, the drag data and the completion handler added just above are
                        // all reset at that point.
                        DragDropManager.Instance.BeginDrag(usrGrid,
                                                          mMouseDownPosition,
                                                          new IProjectDataObjectBaseRO[] { lCell.Value as IProjectDataObjectBaseRO });

                        #region Drag Code

                        // Clean up Code

                        DragDropManager.Instance.EndDrag();

                        mDDCellAbove = null;
                        mDDCellBelow = null;
                        mDDCellHighlighted = null;
                        mDragData = null;

                        // Removing a new delegate works because delegates with the same target and
                        // method compare equal, so this removes the handler added before the drag.
                        DragDropManager.Instance.OnDragDropComplete -= new TalraBex.Controller.DragDropManager.DragDropCompleteHandler(Instance_OnDragDropComplete);

                        #endregion
                    }
                }
            }

            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.MouseMove()");
        }

        /// <summary>
        /// The screen point is converted to grid coordinates first. Baseline activities can go on
        /// any cell except an activity group cell; events can go on any cell. When both type flags
        /// are set, only the baseline rule is applied, so an activity group cell is refused. Points
        /// outside any cell are always refused.
        /// </summary>
        protected override bool CanAcceptAddItemAtPosition(Point xiPosition)
        {
            UltraGridCell lCell = GetCellAtPoint(usrGrid.PointToClient(xiPosition));

            if (null != lCell)
            {
                IProjectDataObjectBaseRO lTarget = lCell.Value as IProjectDataObjectBaseRO;

                if ((ApplicationStateManager.Instance.CurrentAddObjectType & eDataModelItemType.BaselineActivity) != 0)
                {
                    if ((lTarget == null) || (!(lTarget is IActivityGroupRO)))
                    {
                        return true;
                    }
                }
                else if ((ApplicationStateManager.Instance.CurrentAddObjectType & eDataModelItemType.Event) != 0)
                {
                    return true;
                };
            }

            return false;
        }

        /// <summary>
        /// Defaults to the standard cursor. Activity group cells other than the project's
        /// PPActivityGroup keep it. For event cells, a horizontal position inside the event image
        /// gives Move and outside it gives Text. Empty (DBNull) cells give Text outside the image
        /// and stay Standard over it. Only the X coordinate is tested.
        /// </summary>
        protected override eCursorType CursorTypeFromPosition(Point xiPosition)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.CursorTypeFromPosition()");

            eCursorType lCursorType = eCursorType.Standard;

            Point lGridPosition = usrGrid.PointToClient(xiPosition);

            UltraGridCell lCell = GetCellAtPoint(new Point(lGridPosition.X, lGridPosition.Y));

            if (lCell != null)
            {
                if (((lCell.Value is IActivityGroupRO) &&
                    (lCell.Value != TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup)))
                {
                    lCursorType = eCursorType.Standard;
                }
                else
                {
                    CellUIElement lCUI = lCell.GetUIElement() as CellUIElement;

                    if (lCUI != null)
                    {
                        if (lCell.Value is IEventRO)
                        {
                            Rectangle lImageRect = GetEventImageRectangleFromCell(lCUI);

                            if ((lImageRect.Left <= lGridPosition.X) && (lImageRect.Right >= lGridPosition.X))
                            {
                                lCursorType = eCursorType.Move;
                            }
                            else
                            {
                                lCursorType = eCursorType.Text;
                            }
                        }


                        if (lCell.Value == System.DBNull.Value)
                        {
                            Rectangle lImageRect = GetEventImageRectangleFromCell(lCUI);

                            if ((lImageRect.Left > lGridPosition.X) || (lImageRect.Right < lGridPosition.X))
                            {
                                lCursorType = eCursorType.Text;
                            }
                        }
                    }
                }
            }

            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.CursorTypeFromPosition()");

            return lCursorType;
        }

        /// <summary>
        /// Only writes trace output; its subscription in usrGrid_MouseMove lasts just for the
        /// duration of BeginDrag.
        /// </summary>
        private void Instance_OnDragDropComplete(object sender, DragDropCompleteEventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.OnDragDropComplete()");
            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.OnDragDropComplete()");
        }

        public override void AddObjectRequested(Point xiPosition, IProjectDataObjectBaseRO xiItemToAdd)
        {
            // Requests come in screen coordinates and are converted to grid client coordinates
            // before the drop.
            Point lPoint = usrGrid.PointToClient(xiPosition);
            DropAtPosition(xiItemToAdd, lPoint, true);
        }

        protected override void DragDropHandler(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Trace.Write(eTraceLevel.DBG_PATHS, "Entry: ActionListOverTimeGrid.DragDrop()");

            Point lPoint = new Point(e.X, e.Y);
            lPoint = usrGrid.PointToClient(lPoint);

            // Only the first dragged object is dropped.
            IProjectDataObjectBaseRO lObject = mDragData[0];

            bool lFromSearch = false;

            // How was the Event dragged - from Action List or SearchResults
            IEventRO lEvent = lObject as IEventRO;

            if (null != lEvent)
            {
                // An event already in the current project's event list is treated as moved within
                // the project; any other event is flagged as coming from elsewhere. Non-event
                // objects always pass false.
                if (TalraBex.DataModel.Interface.Instance.CurrentProject.Events.Contains(lEvent))
                {
                    lFromSearch = false;
                }
                else
                {
                    lFromSearch = true;
                }
            }

            DropAtPosition(lObject, lPoint, lFromSearch);

            // All drag state is cleared after the drop so DrawElement stops drawing the gap line,
            // cell highlight and row underline.
            mDDCellAbove = null;
            mDDCellBelow = null;
            mDDCellHighlighted = null;
            mHighlightRow = null;
            mDragData = null;

            Trace.Write(eTraceLevel.DBG_PATHS, "Exit : ActionListOverTimeGrid.DragDrop()");
        }
        #endregion
    }
}
