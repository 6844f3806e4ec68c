/*
 * Customizes how the action-over-time grid builds and sizes its cells. After the grid creates a
 * cell's child elements, the creation filter either removes cell elements from activity-group rows
 * or, outside pagination mode, shrinks the text area and adds an event symbol image and a caption
 * strip. Column widths are worked out from the control width, the time scale and pagination mode,
 * with a separate width for the weekend column in weekday scale, and the rows are reloaded
 * afterwards. The sort-order and hidden-flag lookups depend on the current grouping, and the draw
 * filter reports a fixed set of phases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.DrawItems;
using Trace = TalraBex.Utils.Trace.Trace;
using eTraceLevel = TalraBex.Utils.Trace.eTraceLevel;
using eStatus = TalraBex.Common.eStatus;

namespace TalraBex.ControlLib
{
    public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter, IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
    {
        /// <summary>
        /// Runs after the grid has built a cell's default children. Only cells in columns after the
        /// first, which have both a column and a cell context, are changed, so the row header
        /// column keeps its default look.
        /// </summary>
        public void AfterCreateChildElements(UIElement parent)
        {
            Trace.Write(eTraceLevel.DBG, "Entry: ActionListOverTimeGrid.AfterCreateChildElements()");
            if (parent is CellUIElement)
            {
                UltraGridColumn column = parent.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
                CellUIElement cellUIElement = (CellUIElement) parent;
                UltraGridCell currentCell = cellUIElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;

                if (column != null && column.Index > 0 && currentCell != null)
                {

                    // The cell value decides the path: an activity group changes the row's cell
                    // elements, and any other value, an event or not, gets the text layout outside
                    // pagination mode.
                    IProjectDataObjectBaseRO dataObject = currentCell.Value as IProjectDataObjectBaseRO;
                    IEventRO eventRO = dataObject as IEventRO;
                    IActivityGroupRO activityGroupRO = dataObject as IActivityGroupRO;

                    if (activityGroupRO != null)
                    {
                        // arrow 
                        if (activityGroupRO == mArrowPlaceholder)
                        {
                            // Removes the element from the parent's child list, so the cell is not
                            // drawn at all.
                            cellUIElement.Parent.ChildElements.Remove((cellUIElement));
                        }
                        else if (currentCell.Column.Index == 1 && activityGroupRO != mArrowPlaceholder ||
                            currentCell.Column.Index == GetColumnFromDate(activityGroupRO.StartDate) + 1)
                        {
                            // Because && binds tighter than ||, this branch is taken for column 1
                            // or for the column that holds the group's start date plus one. That
                            // cell is kept, and every other cell element in the row with column
                            // index above 0 is cleared and removed, leaving the header cell and
                            // this one.
                            cellUIElement.ChildElements.Clear();
                            // Cells are gathered first and removed in a second loop, because
                            // removing from ChildElements while enumerating it would break the
                            // foreach.
                            ArrayList removeCells = new ArrayList();
                            foreach(UIElement childElement in cellUIElement.Parent.ChildElements)
                            {
                                if (childElement is CellUIElement)
                                {
                                    CellUIElement cell = (CellUIElement) childElement;
                                    if (cell != cellUIElement && cell.Column.Index > 0)
                                    {
                                        removeCells.Add(cell);
                                        cell.ChildElements.Clear();
                                    }
                                }
                            }
                            foreach(CellUIElement cell in removeCells)
                            {
                                cellUIElement.Parent.ChildElements.Remove((cell));
                            }

                        }
                        else if (currentCell.Column.Index > GetColumnFromDate(activityGroupRO.StartDate) + 1)
                        {
                            // For a column past the group's start column, every cell element at or
                            // after the current column is removed. The >= test includes this cell
                            // element itself.
                            cellUIElement.ChildElements.Clear();
                            ArrayList removeCells = new ArrayList();
                            foreach (UIElement childElement in cellUIElement.Parent.ChildElements)
                            {
                                if (childElement is CellUIElement)
                                {
                                    CellUIElement cell = (CellUIElement)childElement;
                                    if (cell.Column.Index >= currentCell.Column.Index)
                                    {
                                        removeCells.Add(cell);
                                        cell.ChildElements.Clear();
                                    }
                                }
                            }
                            foreach (CellUIElement cell in removeCells)
                            {
                                cellUIElement.Parent.ChildElements.Remove((cell));
                            }
                        }
                    }
                    // draw event text if there is one
                    else if (!mPaginationMode)
                    {
                        // The symbol rectangle is worked out first, so the text rectangle can be
                        // shifted right past it.
                        Rectangle eventImageRectangle = GetEventImageRectangleFromCell(cellUIElement);
                        float offset = CustomSettings.Font.DefaultFontSize * TalraBex.Constants.Settings.ActionListOverTime.EVENT_SYMBOL_PADDING_FONT_MULTIPLE;
                        Rectangle r = (parent.ChildElements[0] as EditorWithTextUIElement).RectInsideBorders;
                        // Moves the text start right by the symbol width plus the rounded-up
                        // padding, and shrinks the width by the same amount so the right edge
                        // stays where it was.
                        r.X += eventImageRectangle.Width + (int) Math.Ceiling((double) offset);
                        r.Width -= eventImageRectangle.Width + (int) Math.Ceiling((double) offset);
                        string cellText = currentCell.Text;
                        // An empty cell text is replaced with a short sample before the text is
                        // measured.
                        if (cellText == "")
                        {
                            cellText = "Lp";
                        }

                        int lowerTextHeight = 0;
                        // In weekday scale the weekend column gets no text, and lowerTextHeight
                        // stays 0, so no caption strip is cut from its rectangle.
                        if(ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Weekdays && currentCell.Column.Index == WeekendColumnIndex)
                        {
                            cellText = "";
                        }
                        else
                        {
                            // Builds a Font from the cell appearance's font data. Each style flag
                            // is turned from a DefaultableBoolean into a bool.
                            FontData fontData = currentCell.Appearance.FontData;
                            Graphics g = ApplicationStateManager.Instance.AppGraphics;
                            Font font = FontHelper.FontFromProperties(fontData.Name, fontData.SizeInPoints,
                                                                      fontData.Bold == DefaultableBoolean.True,
                                                                      fontData.Italic == DefaultableBoolean.True,
                                                                      fontData.Underline == DefaultableBoolean.True,
                                                                      fontData.Strikeout == DefaultableBoolean.False);
                            float totalTextHeight = g.MeasureString(cellText, font, r.Width).Height;
                            // The height of the lower strip comes from the row-detail height for
                            // this font. It is taken from the bottom of the text rectangle below.
                            lowerTextHeight = GetDetailRowHeight(font);
                        }

                        EditorWithTextUIElement textElement = parent.ChildElements[0] as EditorWithTextUIElement;
                        // bottomRect is the strip of height lowerTextHeight along the bottom of r,
                        // taken before r is shortened. The main text element keeps the rest. For
                        // example, r 60 high with lowerTextHeight 18 gives a text area 42 high and
                        // a strip from y+42 to y+60.
                        Rectangle bottomRect = new Rectangle(new Point(r.Left, r.Bottom - lowerTextHeight), new Size(r.Width, lowerTextHeight));
                        r.Height -= lowerTextHeight;
                        textElement.Rect = r;

                        // Only event values get a symbol and a caption. Other non-group values
                        // keep just the repositioned text.
                        if (eventRO != null)
                        {
                            // then image that represents event in this cell
                            SizeF eventImageItemSize = new SizeF(eventImageRectangle.Size);
                            Image eventImage = null;
                            // Action, meeting and milestone each get their own symbol shape with
                            // empty text. Any other event type leaves eventImage null, so no image
                            // element is added.
                            switch (eventRO.EventType)
                            {
                                case eEventType.ACTION:
                                    ActionDetails actionDetails = new ActionDetails(true);
                                    actionDetails.Bounds = eventImageItemSize;
                                    actionDetails.Text = String.Empty;
                                    actionDetails.ItemShape = ItemShapes.ActionSymbol;
                                    eventImage = actionDetails.BitmapImage();
                                    break;
                                case eEventType.MEETING:
                                    MeetingDetails meetingDetails = new MeetingDetails(true);
                                    meetingDetails.Bounds = eventImageItemSize;
                                    meetingDetails.Text = String.Empty;
                                    meetingDetails.ItemShape = ItemShapes.MeetingSymbol;
                                    eventImage = meetingDetails.BitmapImage();
                                    break;
                                case eEventType.MILESTONE:
                                    MilestoneDetails milestoneDetails = new MilestoneDetails(true);
                                    milestoneDetails.Bounds = eventImageItemSize;
                                    milestoneDetails.Text = String.Empty;
                                    milestoneDetails.ItemShape = ItemShapes.MilestoneSymbol;
                                    eventImage = milestoneDetails.BitmapImage();
                                    break;

                            }
                            if (eventImage != null)
                            {
                                // The image element is parented to the cell and placed at the
                                // computed symbol rectangle.
                                ImageUIElement eventImageUIElement = new ImageUIElement(parent, eventImage);

                                eventImageUIElement.Rect = eventImageRectangle;
                                parent.ChildElements.Add(eventImageUIElement);
                            }

                            // Caption rules: when grouped by contact, the caption names the
                            // event's activity group, with the due date in front in day scale. It
                            // stays empty when the sub-activity group or its group is null. Under
                            // any other grouping it names the responsible contact, with the due
                            // date in day scale.
                            string eventCellText = "";
                            if(ActionListOverTimeControlState.GroupBy == eColumn.Contact)
                            {
                                if(ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Day)
                                {
                                    string dueDateString = DateFormat.GetFormattedDate(eventRO.DueDate, ActionListOverTimeControlState.EventDateFormat);
                                    if(eventRO.SubActivityGroup != null && eventRO.SubActivityGroup.ActivityGroup != null)
                                    {
                                        eventCellText = String.Format("({0}) - ({1})", dueDateString, eventRO.SubActivityGroup.ActivityGroup.Title);
                                    }
                                }
                                else
                                {
                                    if (eventRO.SubActivityGroup != null && eventRO.SubActivityGroup.ActivityGroup != null)
                                    {
                                        eventCellText = "(" + eventRO.SubActivityGroup.ActivityGroup.Title + ")";
                                    }
                                }
                            }
                            else if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Day)
                            {
                                string dueDateString = DateFormat.GetFormattedDate(eventRO.DueDate, ActionListOverTimeControlState.EventDateFormat);
                                // In day scale the caption keeps its date and dashes even with no
                                // responsible contact, giving "(date) - ()".
                                eventCellText = String.Format("({0}) - ({1})", dueDateString, eventRO.ResponsibleContact != null ? eventRO.ResponsibleContact.Name : "");
                            }
                            else
                            {
                                eventCellText = eventRO.ResponsibleContact != null ? String.Format("({0})", eventRO.ResponsibleContact.Name) : "";
                            }

                            // Caption wrapping is turned off, so the caption stays on one line
                            // inside the bottom strip.
                            TextUIElement captionElement = new TextUIElement(parent, eventCellText);
                            captionElement.WrapText = false;
                            captionElement.Rect = bottomRect;
                            // An event counts as overdue when its due date is before today and its
                            // status is not completed, cancelled or waiting for a decision. Only
                            // overdue events get their caption padding set to the strip size.
                            if (eventRO.DueDate < DateTime.Now.Date && 
                                eventRO.Status != eStatus.COMPLETED && eventRO.Status != eStatus.CANCELLED && eventRO.Status != eStatus.WAITING_DECISION)
                            {
                                captionElement.Padding = bottomRect.Size;
                            }

                            parent.ChildElements.Add(captionElement);
                        }
                    }
                }
            }
            Trace.Write(eTraceLevel.DBG, "Exit : ActionListOverTimeGrid.AfterCreateChildElements()");
        }

        /// <summary>
        /// Returning false lets the grid create its default child elements, which
        /// AfterCreateChildElements then changes.
        /// </summary>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            Trace.Write(eTraceLevel.DBG, "Entry: ActionListOverTimeGrid.BeforeCreateChildElements()");
            Trace.Write(eTraceLevel.DBG, "Exit : ActionListOverTimeGrid.BeforeCreateChildElements()");
            return false;
        }

        /// <summary>
        /// Builds a square at the top-left inside the cell borders. The side is the scaled default
        /// font size times the symbol size multiple, rounded up. Both X and Y are moved in by the
        /// font size times the padding multiple, also rounded up.
        /// </summary>
        private Rectangle GetEventImageRectangleFromCell(CellUIElement xiCellElement)
        {
            Trace.Write(eTraceLevel.DBG, "Entry: ActionListOverTimeGrid.GetEventImageRectangleFromCell()");
            Rectangle r = xiCellElement.RectInsideBorders;
            UltraGridCell currentCell = xiCellElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            // The font size goes through ResizeManager with the pagination flag, so the symbol
            // scales with the current output mode.
            float defaultFontSize = ResizeManager.GetSize(CustomSettings.Font.DefaultFontSize, mPaginationMode);

            r.Width = (int) Math.Ceiling(defaultFontSize * TalraBex.Constants.Settings.ActionListOverTime.EVENT_SYMBOL_SIZE_FONT_MULTIPLE);
            r.Height = r.Width;
            r.Y += (int) Math.Ceiling(defaultFontSize * TalraBex.Constants.Settings.ActionListOverTime.EVENT_SYMBOL_PADDING_FONT_MULTIPLE);
            r.X += (int) Math.Ceiling(defaultFontSize * TalraBex.Constants.Settings.ActionListOverTime.EVENT_SYMBOL_PADDING_FONT_MULTIPLE);
            Trace.Write(eTraceLevel.DBG, "Exit : ActionListOverTimeGrid.GetEventImageRectangleFromCell()");
            return r;
        }

        #region TalraBexComplexControlBase implementation

        /// <summary>
        /// No update command is produced when switching to user sort.
        /// </summary>
        public override UpdateCommand ChangeToUserSort()
        {
            return null;
        }

        /// <summary>
        /// Returns by reflection the sort-order property of the type the rows are grouped by,
        /// either activity group or contact. It returns null for any other grouping.
        /// </summary>
        public override PropertyInfo GetSortOrderProperty()
        {
            if (((ActionListOverTimeControlState)mControlState).GroupBy == eColumn.ActivityGroup)
            {
                return typeof(ActivityGroup).GetProperty("ActionListOverTimeCurrentUDSO");
            }
            else if (((ActionListOverTimeControlState)mControlState).GroupBy == eColumn.Contact)
            {
                return typeof(Contact).GetProperty("ActionListOverTimeCurrentUDSO");
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the sort order, but for the property that marks a group or contact as
        /// hidden in this view. It returns null for other groupings.
        /// </summary>
        public override PropertyInfo GetHiddenProperty()
        {
            if (((ActionListOverTimeControlState)mControlState).GroupBy == eColumn.ActivityGroup)
            {
                return typeof(ActivityGroup).GetProperty("ActionListOverTimeHidden");
            }
            else if (((ActionListOverTimeControlState)mControlState).GroupBy == eColumn.Contact)
            {
                return typeof(Contact).GetProperty("ActionListOverTimeHidden");
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Sizes column 0 as a fixed share of the control width and spreads the remaining width
        /// over the time columns. Nothing is done before the grid has a band and a positive width,
        /// or when only the header column exists.
        /// </summary>
        private void AdjustColumnSizes()
        {
            Trace.Write(eTraceLevel.DBG, "Entry: ActionListOverTimeGrid.AdjustColumnSizes()");
            if (usrGrid != null && usrGrid.DisplayLayout.Bands.Count > 0 && Width > 0)
            {
                int numberOfColumns = usrGrid.DisplayLayout.Bands[0].Columns.Count;
                if (numberOfColumns > 1)
                {
                    usrGrid.DisplayLayout.Bands[0].Columns[0].Width = (int) (Width * TalraBex.Constants.Settings.ActionListOverTime.ROWHEADERRATIO);
                    int width = 0;
                    float defaultColumnWidth = ResizeManager.GetSize(CustomSettings.Font.DefaultFontSize, mPaginationMode);
                    int partitionCount;
                    int otherWidth;
                    // Pagination mode divides by partitionCount. Only weekday scale, which is also
                    // the default, keeps a separate width for the weekend column, 1.75 times the
                    // scaled font size.
                    switch (ActionListOverTimeControlState.TimeScaleType)
                    {
                    case eTimeScaleType.Day:
                        partitionCount = 4;
                        otherWidth = 0;
                        break;
                    case eTimeScaleType.Week:
                        partitionCount = 7;
                        otherWidth = 0;
                        break;
                    case eTimeScaleType.Weekdays:
                    default:
                        otherWidth = (int)(defaultColumnWidth * 1.75f);
                        partitionCount = 5;
                        break;
                    }
                    
                    if (!mPaginationMode)
                    {
                        // On screen the remaining width is shared among all time columns. In
                        // weekday scale one column is taken off the count, because the weekend
                        // column gets otherWidth instead. Example: width 1000, header 200,
                        // otherWidth 17, seven time columns gives (1000-200-17)/6 = 130, using
                        // integer division.
                        int count = numberOfColumns - 1;
                        if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Weekdays)
                        {
                            count --;
                        }
                        width = (Width - usrGrid.DisplayLayout.Bands[0].Columns[0].Width - otherWidth) / count;
                    }
                    else
                    {
                        // In pagination mode the division by partitionCount is an integer
                        // division, and then 1.75 times the font size is subtracted. Example: day
                        // scale, width 1000, header 200: 800/4 = 200, minus 17.5 gives 182.5,
                        // which is cast down to 182.
                        width = (int) (((Width - usrGrid.DisplayLayout.Bands[0].Columns[0].Width - otherWidth) / partitionCount) - (defaultColumnWidth * 1.75f));
                    }

                    if (ActionListOverTimeControlState.TimeScaleType != eTimeScaleType.Weekdays)
                    {
                        for (int index = 1; index < numberOfColumns; index++)
                        {
                            usrGrid.DisplayLayout.Bands[0].Columns[index].Width = width;
                        }
                    }
                    else
                    {
                        for (int index = 1; index < numberOfColumns; index++)
                        {
                            // The weekend test compares positions modulo 6, so the narrow width
                            // repeats every six columns. For example, if WeekendColumnIndex were
                            // 6, columns 6 and 12 would get otherWidth.
                            if (index % 6 == WeekendColumnIndex % 6)
                            {
                                usrGrid.DisplayLayout.Bands[0].Columns[index].Width = otherWidth;
                            }
                            else
                            {
                                usrGrid.DisplayLayout.Bands[0].Columns[index].Width = width;
                            }
                        }
                    }
                        
                }
                // The rows are reloaded even when only the header column exists, so the cells are
                // rebuilt and the creation filter runs again with the new sizes.
                usrGrid.Rows.Refresh(RefreshRow.ReloadData, false);
            }
            Trace.Write(eTraceLevel.DBG, "Exit : ActionListOverTimeGrid.AdjustColumnSizes()");
        }

        /// <summary>
        /// The draw filter returns a fixed set of draw phases, given as a numeric value cast to
        /// DrawPhase.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            Trace.Write(eTraceLevel.DBG, "Entry: ActionListOverTimeGrid.GetPhasesToFilter()");

            Trace.Write(eTraceLevel.DBG, "Exit : ActionListOverTimeGrid.GetPhasesToFilter()");

            return (DrawPhase)49169;
        }
    }
}
