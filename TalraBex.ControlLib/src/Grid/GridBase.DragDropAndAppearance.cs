/*
 * Handles drag and drop onto the grid, maps client coordinates to grid elements, rows, columns and
 * data objects, draws the drop-position marker, applies scaled fonts to the grid's appearance,
 * adds rows, and builds column layout changes. DragOverHandler checks every dragged object with
 * CanAcceptObject and calls DrawInsertPositionOutline, which stores mHighlightRow and
 * mHighlightGridTop for painting. DragDropHandler then either adds each object through PerformAdd
 * or, for a move within the grid, copies the target row's UDSO value onto each object and switches
 * the sort to UDSO. Changes are not written to the data directly but raised as control, complex
 * and state-change events, mostly wrapped between FireOnBatchStart and FireOnBatchEnd. All the hit
 * tests build on GetUIElementFromCoords, and the state-based methods read mControlState, acting
 * mainly when it is a GridControlState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.ControlLib.Grid.Editors.ActivityGroup;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.ControlLib.Grid.Editors.Contact;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

using DateTimeEditor = TalraBex.ControlLib.Grid.Editors.DateTimeEditor;

namespace TalraBex.ControlLib.Grid
{
    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
    {
        #region Drag Drop

        /// <summary>
        /// Chooses between two kinds of drop by comparing the runtime types of the drag source and
        /// the drag target. Menu layout stays suspended for the whole drop, and the finally block
        /// resumes it even if an event handler throws. In that case base.DragDropHandler is not
        /// reached, because it runs only after the try/finally completes normally.
        /// </summary>
        protected override void DragDropHandler(object sender, DragEventArgs e)
        {
            try
            {
                // This method can change things quite a bit in the grid during the processing, so wait  until it finishes to layout the menus.
                ApplicationStateManager.Instance.SuspendMenuLayout();
                // Different source and target types mean the objects come from another control.
                // Each object that CanAcceptObject accepts is added, and rejected ones are skipped
                // without notice.
                if (DragDropManager.Instance.DragSource.GetType() != DragDropManager.Instance.DragTarget.GetType())
                {
                    foreach (IProjectDataObjectBaseRO theObject in mDragData)
                    {
                        if (CanAcceptObject((ProjectDataObjectBase)theObject))
                        {
                            // IE notes are seperate so 04-08b and 04-09b cannot share notes between first levels.
                            // Therefore if it is inter-grid drag and drop do not do a cloen, just an add.
                            Point pt = mGrid.PointToClient(new Point(e.X, e.Y));
                            // Every accepted object is added at the same drop point. PerformAdd
                            // works out the row and the above/below position itself and runs a
                            // separate batch for each object.
                            PerformAdd(theObject, pt.X, pt.Y);
                        }
                    }
                }
                else
                {
                    // Switch to the user defined sort order for a move within the grid.
                    Hashtable changedVariables = new Hashtable();
                    // The sort change is recorded as a map from GridControlState properties to
                    // their new values, so one state-change event at the end carries both the
                    // column sort and the comparers.
                    PropertyInfo frontPI = typeof(GridControlState).GetProperty("ColumnSortOrder");
                    GridControlState.ColumnSort frontSort = new GridControlState.ColumnSort(GridControlState.eColumnName.FirstItem, GridControlState.eSortOrder.Ascending);
                    changedVariables.Add(frontPI, new GridControlState.ColumnSort[] { frontSort });
                    // Do the swap in the state.
                    TalraBexCollectionComparer[] tempComparers = ((GridControlState)mControlState).ChangeControlSortOrder(mControlState.ControlType, ColumnHelper.RowDataSourceType(), new PropertyInfo[] { ColumnHelper.GetUDSOProperty() }, true);
                    // The comparers that ChangeControlSortOrder builds for the UDSO property are
                    // stored under SortOrder, next to the FirstItem column sort added above.
                    changedVariables.Add(typeof(GridControlState).GetProperty("SortOrder"), tempComparers);

                    // Start the batch
                    FireOnBatchStart(this, new ControlBatchEventArgs());

                    // Do the actual additions to the data.
                    IProjectDataObjectBaseRO lastItem = null;
                    // All accepted objects receive the UDSO value of the single row under the drop
                    // point. Because e.X and e.Y do not change, every iteration resolves the same
                    // row.
                    foreach (IProjectDataObjectBaseRO theObject in mDragData)
                    {
                        if (CanAcceptObject((ProjectDataObjectBase)theObject))
                        {
                            if (lastItem == null)
                            {
                                // This keeps the first accepted object in mDragData, and that
                                // object is the one selected once the batch is done.
                                lastItem = theObject;
                            }

                            Hashtable interGridChanges = new Hashtable();
                            Point pt = mGrid.PointToClient(new Point(e.X, e.Y));
                            // Returns null when the point is not over a data row, for example a
                            // header or empty space, and then no change event is fired for this
                            // object.
                            IProjectDataObjectBaseRO row = GetRowSourceFromCoords(pt.X, pt.Y);
                            // Handle the case where the mouse has not move onto a valid row (eg: the total row) so a change will not be required.
                            if (row != null)
                            {
                                PropertyInfo interGridSwapProperty = ColumnHelper.GetUDSOProperty();
                                if (interGridSwapProperty != null)
                                {
                                    // The UDSO value is read by reflection and cast to int. For
                                    // example, dropping onto a row whose UDSO is 5 fires a change
                                    // that sets the dragged object's UDSO to 5.
                                    int rowUdso = (int)interGridSwapProperty.GetValue(row, null);
                                    interGridChanges.Add(interGridSwapProperty, rowUdso);
                                    // Send the Id change to the row.
                                    FireOnControlChanged(this, new ControlChangedEventArgs(theObject, interGridChanges));
                                }
                            }
                        }
                    }

                    // Process the sort order change.
                    FireOnControlStateChanged(this, new ControlStateChangedEventArgs((object)mControlState, changedVariables));
                    // Select the last item.
                    PropertyInfo lastPI = (lastItem).GetType().GetProperty("Id");
                    // Reads Id by reflection, cast to int, from whichever object was stored in
                    // lastItem.
                    int lastId = (int)lastPI.GetValue(lastItem, null);
                    ActiveColumn = ColumnHelper.DefaultColumnName;
                    // The column is set before the row id, so selecting the row activates the
                    // default column.
                    ActiveRowId = lastId;
                    // End the batch.
                    FireOnBatchEnd(this, new ControlBatchEventArgs());
                }
            }
            finally
            {
                ApplicationStateManager.Instance.ResumeMenuLayout();
            }
            base.DragDropHandler(sender, e);
        }

        /// <summary>
        /// A drop is allowed only if every dragged object is accepted. The first rejected object
        /// sets the effect to None and stops the loop. An empty mDragData leaves ValidDrop true, so
        /// the allowed effect is offered.
        /// </summary>
        protected override void DragOverHandler(object sender, DragEventArgs e)
        {
            bool ValidDrop = true;
            foreach (IProjectDataObjectBaseRO theObject in mDragData)
            {
                if (CanAcceptObject((ProjectDataObjectBase)theObject) == false)
                {
                    e.Effect = DragDropEffects.None;
                    ValidDrop = false;
                    break;
                }
            }

            if (ValidDrop == true)
            {
                e.Effect = e.AllowedEffect;
            }

            Point pt = mGrid.PointToClient(new Point(e.X, e.Y));

            if (ValidDrop == true)
            {
                // The screen point is converted to grid client coordinates, because
                // DrawInsertPositionOutline hit-tests against the grid's own layout.
                DrawInsertPositionOutline(pt.X, pt.Y);
            }
        }

        /// <summary>
        /// Clearing mHighlightRow and refreshing the whole grid removes the drop marker once the
        /// drag leaves the control.
        /// </summary>
        protected override void DragLeaveHandler(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.DragLeaveHandler()");
            base.DragLeaveHandler(sender, e);
            mHighlightRow = null;
            mGrid.Refresh();
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.DragLeaveHandler()");
        }

        /// <summary>
        /// Returns false only while the active cell is in edit mode with a combo-based, activity
        /// group or contact editor. In every other case the wheel is permitted.
        /// </summary>
        public override Boolean MouseWheelPermitted
        {
            get
            {
                // Mouse wheel does strange things if the drop down list is open.
                if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                {
                    Object editor = mGrid.ActiveCell.EditorResolved;

                    if (editor is EditorWithCombo == true ||
                        editor is ActivityGroupEditor == true ||
                        editor is ContactEditor == true)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion

        #region UIR Helper Functions

        /// <summary>
        /// X and Y are grid client coordinates. Returns the column of whatever element
        /// GetUIElementFromCoords resolves, or null when the element has no column context.
        /// </summary>
        protected UltraGridColumn GetColumnFromCoords(int X, int Y)
        {
            UIElement element = GetUIElementFromCoords(X, Y);
            UltraGridColumn column = null;

            if (element != null)
            {
                column = element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
            }

            return column;
        }

        /// <summary>
        /// Takes a screen position, unlike the other coordinate helpers. Returns the display title
        /// that GridControlState gives the column's enum value, or an empty string when no column
        /// is under the point.
        /// </summary>
        public String GetColumnNameFromPosition(System.Drawing.Point xiPosition)
        {
            String colname = "";
            Point p = mGrid.PointToClient(xiPosition);

            UltraGridColumn element = GetColumnFromCoords(p.X, p.Y);
            if (element != null)
            {
                colname = GridControlState.ColumnTitle(ColumnHelper.ColumnEnumFromString(element.Key));
            }

            return colname;
        }

        /// <summary>
        /// Finds the element under a grid client point, then replaces editor-internal or
        /// merged-cell elements with the element of the cell actually under the point.
        /// GetColumnFromCoords, GetRowFromCoords and IsHeaderAtCoords all depend on this mapping.
        /// </summary>
        protected Infragistics.Win.UIElement GetUIElementFromCoords(int X, int Y)
        {
            UIElement element = mGrid.DisplayLayout.UIElement.ElementFromPoint(new Point(X, Y));

            if (element != null)
            {
                // If the mouse is over one of the embedded contols, get the cell.
                if (element.GetType() == typeof(EmbeddableUIElementBase) ||
                    element.GetType().IsSubclassOf(typeof(EmbeddableUIElementBase)) == true)
                {
                    // The embeddable check runs first, so an element that is an embeddable element
                    // never reaches the custom editor-area checks below.
                    element = (UIElement)((EmbeddableUIElementBase)element).OwnerContext;
                }

                // Get the right cell when the mouse is hovering over one of the grid editors.
                else if (element.GetType() == typeof(ActivityGroupEditAreaUIElement))
                {
                    element = ((ActivityGroupEditAreaUIElement)element).Context;
                }
                else if (element.GetType() == typeof(ContactEditAreaUIElement))
                {
                    element = ((ContactEditAreaUIElement)element).Context;
                }
                else if (element.GetType() == typeof(BulletBoxEditAreaUIElement))
                {
                    element = ((BulletBoxEditAreaUIElement)element).Context;
                }
                else if (element.GetAncestor(typeof(MergedCellUIElement)) != null)
                {
                    // Reached only when none of the editor checks matched. Any element nested
                    // inside a merged cell is lifted up to the merged cell element itself.
                    element = element.GetAncestor(typeof(MergedCellUIElement));
                }

                if (element != null && element.GetType() == typeof(MergedCellUIElement))
                {
                    // Merged sell wont always return the right cell so make sure it contains the Point
                    // if it does not find the right merged row....
                    CellUIElement subEle = (CellUIElement)((MergedCellUIElement)element).Cell.GetUIElement();
                    if (subEle != null)
                    {
                        if (subEle.Contains(new Point(X, Y)) == false)
                        {
                            UltraGridCell testCell = subEle.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                            if (testCell != null)
                            {
                                foreach (UltraGridCell tempCell in testCell.GetMergedCells())
                                {
                                    subEle = (CellUIElement)tempCell.GetUIElement();
                                    if (subEle != null && subEle.Contains(new Point(X, Y)) == true)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        element = subEle;
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Walks up from the resolved element to its RowUIElement and returns that row. It returns
        /// null over areas without a row ancestor, such as empty grid space.
        /// </summary>
        protected UltraGridRow GetRowFromCoords(int X, int Y)
        {
            UIElement element = GetUIElementFromCoords(X, Y);
            UltraGridRow row = null;

            if (element != null)
            {
                if (element != null)
                {
                    element = element.GetAncestor(typeof(RowUIElement));
                }
                if (element != null)
                {
                    row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                }
            }
            return row;
        }

        /// <summary>
        /// True when the resolved element lies anywhere inside a column header element.
        /// </summary>
        protected bool IsHeaderAtCoords(int X, int Y)
        {
            bool isHeader = false;

            UIElement element = GetUIElementFromCoords(X, Y);
            if (element != null)
            {
                if (element.GetAncestor(typeof(HeaderUIElement)) != null)
                {
                    isHeader = true;
                }
            }

            return isHeader;
        }

        protected IProjectDataObjectBaseRO GetRowSourceFromCoords(int X, int Y)
        {
            IProjectDataObjectBaseRO rowSource = null;

            UltraGridRow row = GetRowFromCoords(X, Y);
            if (row != null)
            {
                // Maps the grid row to its data object by the row's Index, through
                // GetDataObjectFromRowIndex.
                rowSource = GetDataObjectFromRowIndex(row.Index);
            }

            return rowSource;
        }
        #endregion

        #region Drag Drop Locators
        /// <summary>
        /// Sets mHighlightRow to the row after which the drop marker is drawn, and sets
        /// mHighlightGridTop when the marker belongs above the first visible row.
        /// </summary>
        protected void DrawInsertPositionOutline(int X, int Y)
        {
            // Determines whether to insert the row above or below the row into which the value is being dropped.
            // Tells the Drawing class which row should be highlighted when doing a drag an drop. Is set to null when not over a valid target row.
            UltraGridRow nextRowToHighlight = null;
            // Reset on every call, so the top-of-grid marker remains only while the pointer stays
            // in the upper half of the first row.
            mHighlightGridTop = false;
            if (mGrid != null)
            {
                UIElement NearestRowElement = mGrid.DisplayLayout.UIElement.ElementFromPoint(new Point(X, Y));
                nextRowToHighlight = NearestRowElement.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                if (nextRowToHighlight != null)
                {
                    int rowY = Y;
                    // The upper half of a row moves the marker to the previous row, so the marker
                    // sits on the boundary nearest the pointer. With a row element top of 100 and
                    // a row height of 20, Y=108 gives 8 < 10 and selects the previous row, while
                    // Y=115 gives 15, which keeps this row.
                    if (rowY - NearestRowElement.Rect.Top < nextRowToHighlight.Height / 2)
                    {
                        if (nextRowToHighlight == mGrid.ActiveRowScrollRegion.FirstRow)
                        {
                            if (mHighlightGridTop == false)
                            {
                                mHighlightGridTop = true;
                            }
                        }
                        else
                        {
                            // Rows is indexed by the row's Index, which selects the row just above
                            // it.
                            nextRowToHighlight = mGrid.Rows[nextRowToHighlight.Index - 1];
                        }
                    }
                }
                else if (mGrid.Rows.Count > 0 && NearestRowElement is RowColRegionIntersectionUIElement)
                {
                    // Pointer over the empty area beyond the rows with at least one row present:
                    // the marker goes after the last row.
                    nextRowToHighlight = mGrid.Rows[mGrid.Rows.Count - 1];
                }
            }

            // Refresh the old row to remove the row highlight if the mouse has dragged away from it.
            UltraGridRow oldRowToHighlight = mHighlightRow;
            mHighlightRow = nextRowToHighlight;
            if (nextRowToHighlight != null)
            {
                // Both the new row and the previously highlighted row are refreshed, so the old
                // marker is erased and the new one painted.
                nextRowToHighlight.Refresh();
            }
            if (oldRowToHighlight != null)
            {
                oldRowToHighlight.Refresh();
            }
        }
        #endregion

        #region Font Handling
        /// <summary>
        /// Returns a new font for pagination grids, scaling the size by the ratio of the fixed
        /// slide height to the A4 page height. For example, if the slide height were half the A4
        /// height, a 10 point font would become 5 points. Other grids use ResizeManager.GetFont.
        /// </summary>
        protected Font GetScaledFont(Font xiFont)
        {
            Font tempFont;

            if (mIsPaginationGrid == true)
            {
                tempFont = new Font(xiFont.Name,
                    xiFont.Size * ResizeManager.FixedSlideSize.Height / ResizeManager.A4PageSize.Height,
                    xiFont.Style,
                    xiFont.Unit,
                    xiFont.GdiCharSet);
            }
            else
            {
                tempFont = ResizeManager.GetFont(xiFont);
            }

            return tempFont;
        }
        #endregion

        #region ResizeControl

        /// <summary>
        /// Pagination grids size themselves from the state's ratios applied to the fixed slide size
        /// minus 2 in each dimension. All other grids use the base sizing.
        /// </summary>
        public override void SizeControlFromState()
        {
            // The paginated slide does not get a state on page sizing.
            // However it does have to keep the same proportions as the control slide size.
            // So use the fixed page size dimensions to produce some reasonable percentage size.
            // For the timeline, this will be bigger on the Draft Launch Reports page as
            // they are pulling data from both a projectX file and an IE file.

            if (mIsPaginationGrid == true)
            {
                // mResizing is set only for the duration of this resize, and layout is suspended
                // while Size changes.
                mResizing = true;

                SuspendLayout();

                Size fixedPageSize = ResizeManager.FixedSlideSize;
                int width = fixedPageSize.Width - 2;
                int height = fixedPageSize.Height - 2;

                Point theLocation = new Point((int)(width * mControlState.LeftRatio), (int)(height * mControlState.TopRatio));
                // Ratios are multiplied and truncated by the int cast. With a slide width of 1000,
                // the usable width is 998, and a WidthRatio of 0.5 gives a width of 499.
                Size theSize = new Size((int)(width * mControlState.WidthRatio), (int)(height * mControlState.HeightRatio));
                Size = theSize;

                ResumeLayout();

                mResizing = false;
            }
            else
            {
                base.SizeControlFromState();
            }
        }
        #endregion

        #region Appearance Functions
        /// <summary>
        /// Sets the header font, then the body font, then pushes the resulting body appearance and
        /// the date format to each first-band column editor. The editor step must run last, because
        /// it reads the appearance that the body font step has just updated.
        /// </summary>
        protected virtual void RefreshAppearance()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.RefreshAppearance()");
            if (mControlState is GridControlState)
            {
                // The scaled font is disposed by the using block once its size, name and style
                // have been copied into the header appearance.
                Font font = GetScaledFont(((GridControlState)mControlState).GridHeaderFont);
                using (font)
                {
                    AppearanceBase appearance = mGrid.DisplayLayout.Override.HeaderAppearance;
                    AppearanceFromFont(ref appearance, font, CustomSettings.Colours.GridHeaderText);
                    mGrid.DisplayLayout.Override.HeaderAppearance = appearance;
                }
            }
            else if (mControlState is ProjectStatusReportControlState)
            {
                string defaultFontName = CustomSettings.Font.DefaultFontName;
                // Status report states carry no header font, so the header uses the default font
                // name at 9 points, scaled in the same way as grid fonts.
                float defaultFontSize = 9f;
                Font font = GetScaledFont(new Font(defaultFontName, defaultFontSize, FontHelper.Style(defaultFontName, FontStyle.Regular)));
                using (font)
                {
                    AppearanceBase appearance = mGrid.DisplayLayout.Override.HeaderAppearance;
                    AppearanceFromFont(ref appearance, font, CustomSettings.Colours.GridHeaderText);
                    mGrid.DisplayLayout.Override.HeaderAppearance = appearance;
                }
            }

            if (mControlFont != null)
            {
                // mControlFont is applied as is, without scaling, and it is not disposed here,
                // unlike the scaled header fonts.
                Font font = mControlFont;
                AppearanceBase appearance = mGrid.DisplayLayout.Appearance;
                AppearanceFromFont(ref appearance, font, mControlFontColour);
                mGrid.DisplayLayout.Appearance = appearance;
            }

            // Only first band columns whose editor control is a TalraBex column editor get the new
            // grid appearance. Date editors also take the date format from whichever state type is
            // in use.
            foreach (UltraGridColumn column in mGrid.DisplayLayout.Bands[0].Columns)
            {
                ITalraBexColumnEditor editor = column.EditorControl as ITalraBexColumnEditor;

                if (editor != null)
                {
                    // Editors receive the layout appearance after the body font has been copied
                    // into it, so their text matches the grid.
                    editor.RefreshAppearance(mGrid.DisplayLayout.Appearance, false);

                    if (editor is DateTimeEditor
                        && mControlState != null)
                    {
                        if (mControlState is GridControlState)
                        {
                            ((DateTimeEditor)editor).FormatString = ((GridControlState)mControlState).DateFormat.Format;
                        }
                        else if (mControlState is ProjectStatusReportControlState)
                        {
                            ((DateTimeEditor)editor).FormatString = ((ProjectStatusReportControlState)mControlState).DateFormat.Format;
                        }
                    }
                }
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.RefreshAppearance()");
        }

        /// <summary>
        /// Copies a font's point size, name and four style flags, plus the given colour, into the
        /// appearance. Each style flag is set explicitly to True or False, so none is left at its
        /// default. A font with Bold and Underline gives Bold True, Italic False, Strikeout False
        /// and Underline True. A null font leaves the appearance unchanged.
        /// </summary>
        protected void AppearanceFromFont(ref AppearanceBase xiAppearance, Font xiFont, Color xiColour)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.AppearanceFromFont()");
            if (xiFont != null)
            {
                xiAppearance.FontData.SizeInPoints = xiFont.SizeInPoints;
                xiAppearance.FontData.Name = xiFont.Name;
                xiAppearance.ForeColor = xiColour;

                if ((xiFont.Style & FontStyle.Bold) != 0)
                {
                    xiAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    xiAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
                }

                if ((xiFont.Style & FontStyle.Italic) != 0)
                {
                    xiAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    xiAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
                }

                if ((xiFont.Style & FontStyle.Strikeout) != 0)
                {
                    xiAppearance.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    xiAppearance.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;
                }

                if ((xiFont.Style & FontStyle.Underline) != 0)
                {
                    xiAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    xiAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
                }
                Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.AppearanceFromFont()");
            }
        }
        #endregion

        #region Add Function

        /// <summary>
        /// A main Add() function that allows the add to take place using a right click menu item.
        /// Works out a good spot to put the add by looking at the last selected item and the active cells.
        /// </summary>
        protected virtual void PerformAdd(int X, int Y)
        {
            // Creates a blank object of the grid's row data type with a new Guid, initialises it
            // through ColumnHelper, and places it like any other add.
            ProjectDataObjectBase objectToAdd = Interface.Instance.CreateObjectFromType(ColumnHelper.RowDataSourceType(), Guid.NewGuid());
            ColumnHelper.InitialiseObjectToAdd(objectToAdd);

            PerformAdd(objectToAdd, X, Y);
        }
        

        /// <summary>
        /// A rejected object returns before the try block, so the normal-mode change and
        /// FitDataToSpaceAvailable run only for accepted objects. For accepted ones they run even
        /// if the add throws.
        /// </summary>
        protected virtual void PerformAdd(IProjectDataObjectBaseRO xiObjectToAdd, int X, int Y)
        {
            if (CanAcceptObject((ProjectDataObjectBase)xiObjectToAdd) == false)
            {
                return;
            }

            eComplexEventType complexType = eComplexEventType.Normal;
            // Activity groups use the AddTimelineRow complex type, and every other object uses
            // Normal.
            if (xiObjectToAdd is ActivityGroup)
            {
                // Gantt charts are special to the add / cut / copy / paste functions.
                complexType = eComplexEventType.AddTimelineRow;
            }

            try
            {
                bool above = false;
                // Resolves the data object under the point and sets above, which tells the add
                // command to place the new object before that row rather than after it.
                IProjectDataObjectBaseRO rowSource = GetDataObjectFromCoords(X, Y, ref above);
                mGrid.ActiveCell = null;
                FireAddCommand(xiObjectToAdd, rowSource, complexType, above);
                // Only move to it after adding it.
                ActivateCell = true;

                // When pasting a row using the main menu, the ActiveCell of the data
                // won't be set because the focus is not on the grid. This will fix this.
                ActivateStoredCell();
            }
            finally
            {
                ApplicationStateManager.Instance.ChangeToNormalMode();
                FitDataToSpaceAvailable();
            }
        }

        /// <summary>
        /// Fires a single complex add inside a batch, places the new object relative to xiRowSource
        /// or as the first item, selects it, and forces a UDSO sort.
        /// </summary>
        public virtual void FireAddCommand(IProjectDataObjectBaseRO xiObjectToAdd,
            IProjectDataObjectBaseRO xiRowSource, eComplexEventType xiComplexType, bool xiAddAbove)
        {
            FireOnBatchStart(this, new ControlBatchEventArgs());

            // The Id is read before the events fire, and it is later used to select the new row.
            int newId = (int)xiObjectToAdd.GetType().GetProperty("Id").GetValue(xiObjectToAdd, null);

            if (xiRowSource != null)
            {
                this.FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.CreateCloneCommandProperties(xiRowSource, true, xiAddAbove)));
            }
            else
            {
                // With no row under the point, the object is added using the first-item command
                // properties built with 0.
                this.FireOnControlComplex(this, new ControlComplexEventArgs(xiComplexType, xiObjectToAdd, ColumnHelper.FirstItemCommandProperties(0)));
            }

            ActiveColumn = ColumnHelper.DefaultColumnName;
            ActiveRowId = newId;
            // Runs inside the batch, so the sort change and the add reach listeners together.
            UpdateSortOrderToUDSO();
            FireOnBatchEnd(this, new ControlBatchEventArgs());
        }

        /// <summary>
        /// Fires a state change to a FirstItem ascending column sort with UDSO comparers, using the
        /// same change set as an in-grid drop. It fires only when there is no column sort or when
        /// the first sort column is not FirstItem, so repeated adds do not fire it again.
        /// </summary>
        protected virtual void UpdateSortOrderToUDSO()
        {
            if (mControlState is GridControlState)
            {
                GridControlState controlState = mControlState as GridControlState;
                if (controlState != null)
                {
                    if (controlState.ColumnSortOrder == null || controlState.ColumnSortOrder[0].Name != TalraBex.DataModel.UIState.GridControlState.eColumnName.FirstItem)
                    {
                        Hashtable changedVariables = new Hashtable();
                        PropertyInfo frontPI = typeof(GridControlState).GetProperty("ColumnSortOrder");

                        GridControlState.ColumnSort frontSort = new GridControlState.ColumnSort(GridControlState.eColumnName.FirstItem, GridControlState.eSortOrder.Ascending);
                        changedVariables.Add(frontPI, new GridControlState.ColumnSort[] { frontSort });
                        // Do the swap in the state.
                        TalraBexCollectionComparer[] tempComparers = ((GridControlState)mControlState).ChangeControlSortOrder(mControlState.ControlType, ColumnHelper.RowDataSourceType(), new PropertyInfo[] { ColumnHelper.GetUDSOProperty() }, true);
                        changedVariables.Add(typeof(GridControlState).GetProperty("SortOrder"), tempComparers);
                        FireOnControlStateChanged(this, new ControlStateChangedEventArgs((object)mControlState, changedVariables));
                    }
                }
            }

        }
        #endregion

        #region Column Chooser / Filter

        public void ShowColumnChooser()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.ShowColumnChooser()");
            mGrid.ShowColumnChooser();
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.ShowColumnChooser()");
        }

        public void ShowFilterDialogue()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.ShowFilterDialogue()");
            // The dialog opens only when a cell is active and its column's row filtering is
            // explicitly True. A Default value does not qualify.
            if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.Column.AllowRowFiltering == DefaultableBoolean.True)
            {
                CustomRowFiltersDialog filterDialog = new CustomRowFiltersDialog(mGrid);
                // A new And filter for the active column is passed to the dialog together with the
                // grid's rows.
                ColumnFilter cf = new ColumnFilter(mGrid.ActiveCell.Column, FilterLogicalOperator.And);
                filterDialog.ShowDialog(cf, mGrid.Rows);
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.ShowFilterDialogue()");
        }
        #endregion

        #region Grid Format

        protected virtual void ShowFormatDialogue_Click(Object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.ShowFormatDialogue_Click()");
            // Raises FormatDialogue only when a handler is attached, passing the page number, this
            // control, the grid format dialog type and the current state.
            if (FormatDialogue != null)
            {
                FormatDialogue(mPageNumber, this, eDialogue.GridFormatDialogue, mControlState);
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.ShowFormatDialogue_Click()");
        }
        #endregion

        #region Column Settings Helpers

        /// <summary>
        /// generate a Layoutdata control state change based on a column that was made visible / invisible.
        /// </summary>
        protected GridControlState.ColumnLayoutData[] GetLayoutDataVisibleChanged(GridControlState.eColumnName xiColumnName)
        {
            // Returns a copy of every column layout with the named column's visibility flipped,
            // then rebalanced by StretchVisibleColumns. Every entry with that name is flipped.
            // Returns null when the state is not a GridControlState or has no columns.
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.GetLayoutDataVisibleChanged()");
            GridControlState.ColumnLayoutData[] layoutData = null;
            GridControlState gridState = mControlState as GridControlState;
            if (gridState != null && gridState.Columns != null)
            {
                layoutData = new GridControlState.ColumnLayoutData[gridState.Columns.Length];

                for (int i = 0; i < gridState.Columns.Length; i++)
                {
                    layoutData[i] = new GridControlState.ColumnLayoutData(gridState.Columns[i]);

                    if (layoutData[i].ColumnName == xiColumnName)
                    {
                        layoutData[i].Visible = !layoutData[i].Visible;
                    }
                }

                layoutData = gridState.StretchVisibleColumns(layoutData);
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.GetLayoutDataVisibleChanged()");
            return layoutData;
        }

        /// <summary>
        /// generate a Layoutdata control state change based on a column that was moved in the grid.
        /// </summary>
        protected GridControlState.ColumnLayoutData[] GetLayoutDataMoved(GridControlState.eColumnName xiColumnName)
        {
            // Rebuilds the column layout order after a header drag. The grid gives the moved
            // column's new visible position, and this is turned back into a position in the full
            // column list, hidden columns included.
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.GetLayoutDataMoved()");
            GridControlState.ColumnLayoutData[] layoutData = null;
            ArrayList layoutList = new ArrayList();
            GridControlState gridState = mControlState as GridControlState;
            if (gridState != null && gridState.Columns != null)
            {
                layoutData = new GridControlState.ColumnLayoutData[gridState.Columns.Length];

                // The grid column is looked up by the enum name as its key, and VisiblePosition
                // counts visible headers only.
                int newPosition = mGrid.DisplayLayout.Bands[0].Columns[xiColumnName.ToString()].Header.VisiblePosition;

                int visibleCount = 0;
                int totalCount = 0;
                GridControlState.ColumnLayoutData columnToMove = null;
                Hashtable visibleToTotal = new Hashtable();
                foreach (GridControlState.ColumnLayoutData layout in gridState.Columns)
                {
                    if (layout.ColumnName == xiColumnName)
                    {
                        columnToMove = layout;
                    }
                    else
                    {
                        if (layout.Visible == true)
                        {
                            // Maps each visible column's index among visible columns to its index
                            // in the list without the moved column. For A (visible), B (hidden)
                            // and C (visible), the map is 0 to 0 and 1 to 2.
                            visibleToTotal.Add(visibleCount++, totalCount);
                        }
                        totalCount++;
                        layoutList.Add(layout);
                    }
                }
                if (newPosition < visibleToTotal.Count)
                {
                    newPosition = (int)visibleToTotal[newPosition];
                }
                else
                {
                    // A visible position past the last mapped visible column places the moved
                    // column at the end of the list.
                    newPosition = totalCount;
                }

                // Inserting at the mapped index puts the column before the visible column that
                // held that position, so hidden columns ahead of it stay ahead. In the example
                // above, moving D to visible position 1 gives A, B, D, C.
                layoutList.Insert(newPosition, columnToMove);
                layoutList.CopyTo(layoutData);
                layoutData = gridState.StretchVisibleColumns(layoutData);
            }

            Trace.Write(eTraceLevel.VERBOSE, "Exit: GridBase.GetLayoutDataMoved()");
            return layoutData;
        }
        #endregion
    }
}
