/*
 * Provides the grid's custom painting plus its text-editing and paste hooks, all working through
 * the shared mGrid and the row-highlight fields. The draw helpers each take the draw parameters
 * for one UI element and act on it: performance combo cells get a coloured band and a scaled
 * image, date cells get an overdue fore colour, Done headers can get a sort icon, sort indicators
 * are drawn as filled triangles, and rows can get a green drop line. The other handlers cancel
 * cell dropdowns outside normal mode and raise the UDSO events only when the grid has rows. The
 * editable-text members highlight cells, open and close undo batches and report screen rectangles,
 * and the paste-target members read, replace or delete the selection in the active cell's editor,
 * which may be a plain text editor or a bullet editor.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

using TalraBex.ResizeLib;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Controller;
using TalraBex.CommandLink;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid
{
    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, Infragistics.Win.IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
    {
        // the next methods are for painting the columns done + performance column and
        // the date columns so that they do not look like an active editor
        #region DrawFilter Implementation

        private static bool DrawElementElementIsEditorWithComboUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            // Returns false, telling the caller nothing was drawn, whenever the element is not an
            // editor-with-combo element or its cell is not a Performance cell holding an
            // ePerformance value; it returns true only after the performance image has been drawn.
            Infragistics.Win.EditorWithComboUIElement lEditorWithComboUIElement = drawParams.Element as Infragistics.Win.EditorWithComboUIElement;
            if (lEditorWithComboUIElement == null)
                return false;

            Infragistics.Win.EditorWithCombo lEditorWithCombo = lEditorWithComboUIElement.Editor as Infragistics.Win.EditorWithCombo;

            // find the associated cells
            object lCell = lEditorWithComboUIElement.GetAncestor(typeof(Infragistics.Win.UltraWinGrid.CellUIElement));
            // The owning grid cell is looked up first through an ordinary CellUIElement ancestor;
            // only when there is none is a MergedCellUIElement ancestor tried, so merged
            // performance cells are painted too.
            Infragistics.Win.UltraWinGrid.UltraGridCell lGridCell = null;
            if (lCell == null)
            {
                Infragistics.Win.UltraWinGrid.MergedCellUIElement lMergedCell = lEditorWithComboUIElement.GetAncestor(typeof(Infragistics.Win.UltraWinGrid.MergedCellUIElement)) as Infragistics.Win.UltraWinGrid.MergedCellUIElement;
                if (lMergedCell != null)
                {
                    lGridCell = lMergedCell.Cell;
                }
            }
            else if (lCell is Infragistics.Win.UltraWinGrid.CellUIElement)
            {
                lGridCell = ((Infragistics.Win.UltraWinGrid.CellUIElement)lCell).Cell;
            }

            // Only the Performance column qualifies, matched by the enum name as the column key,
            // and the cell value must already be an ePerformance so the later casts cannot fail on
            // other value types.
            if (lGridCell == null || lGridCell.Column == null || lGridCell.Column.Key != GridControlState.eColumnName.Performance.ToString() || !(lGridCell.Value is ePerformance))
                return false;

            Image lPerformanceImage = null;
            Color lPerformanceColour = Color.Empty;
            ePerformance lPerformance = (ePerformance)lGridCell.Value;

            // if we are in edit mode, use the value from the editor versus the cell
            if (lEditorWithCombo.IsInEditMode && lGridCell.IsInEditMode)
            {
                // While both the editor and the cell are in edit mode, the editor's value holds
                // the choice not yet committed to the cell, so the picture follows what the user
                // has just selected.
                lPerformance = (ePerformance)lEditorWithCombo.Value;
            }

            // None and BLANK take the cell's own back colour, so they show no coloured band and
            // only the "none" image.
            Color lNonSelectedColour = lGridCell.Appearance.BackColor;
            switch (lPerformance)
            {
                case ePerformance.Good:
                    lPerformanceImage = PerformanceGraphics.GoodImage;
                    lPerformanceColour = PerformanceGraphics.GoodColour;
                    break;
                case ePerformance.Neutral:
                    lPerformanceImage = PerformanceGraphics.NeutralImage;
                    lPerformanceColour = PerformanceGraphics.NeutralColour;
                    break;
                case ePerformance.Bad:
                    lPerformanceImage = PerformanceGraphics.BadImage;
                    lPerformanceColour = PerformanceGraphics.BadColour;
                    break;
                case ePerformance.None:
                case ePerformance.BLANK:
                    lPerformanceImage = PerformanceGraphics.NoneImage;
                    lPerformanceColour = lNonSelectedColour;
                    break;
            }

            // Both rectangles start from the same element's inner bounds: lCellRect is the area
            // filled with colour, and lPerformanceRect is cut down below to the image box.
            Rectangle lPerformanceRect = drawParams.Element.RectInsideBorders;
            Rectangle lCellRect = lEditorWithComboUIElement.RectInsideBorders;
            Rectangle lElmBounds = Rectangle.Empty;
            // When the element has two children and one is the dropdown button, the fill width
            // loses the button's width so the button stays visible, and the button's rect is kept
            // for the overlap check below.
            if (lEditorWithComboUIElement.ChildElements.Count == 2)
            {
                UIElement lFirst = lEditorWithComboUIElement.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement));

                if (lFirst != null)
                {
                    lCellRect.Width -= lFirst.Rect.Width;
                    lElmBounds = lFirst.Rect;
                }
            }

            // The colour band is painted before the image so the image sits on top of it.
            drawParams.Graphics.FillRectangle(
                new SolidBrush(lPerformanceColour),
                lCellRect);

            // Caps the image box at 20 pixels scaled by the resize ratio; for example, a
            // ScaleFactor of 1.5 over a FixedScaleFactor of 1.0 gives 30, and the cast to int
            // truncates any fraction.
            float lMaxScaledBoxSize = 20f * ResizeManager.ScaleFactor / ResizeManager.FixedScaleFactor;    // calc the new max width/height for the pic
            if (lPerformanceRect.Width > lMaxScaledBoxSize)
                lPerformanceRect.Width = (int)lMaxScaledBoxSize;
            if (lPerformanceRect.Height > lMaxScaledBoxSize)
                lPerformanceRect.Height = (int)lMaxScaledBoxSize;

            // Makes the box square using the smaller side, so a 30 by 18 box becomes 18 by 18 and
            // the image is not stretched.
            if (lPerformanceRect.Width < lPerformanceRect.Height)
            {
                lPerformanceRect.Height = lPerformanceRect.Width;
            }
            else if (lPerformanceRect.Width > lPerformanceRect.Height)
            {
                lPerformanceRect.Width = lPerformanceRect.Height;
            }

            // Don't draw the picture if it overlaps the little down arrow button
            if (lElmBounds != Rectangle.Empty && lPerformanceRect.Right >= lElmBounds.Left)
            {
                // Trims the width by how far the box reaches past the button; for example, with
                // Left 0, Width 18 and the button starting at 15, the width drops by 18 - 15 - 1 =
                // 2 to 16.
                lPerformanceRect.Width -= (lPerformanceRect.Right - lElmBounds.Left - 1);
            }

            // An invalid operation exception could occur if the form has been closed
            try
            {
                // Returning true reports that this element was drawn here; if drawing throws
                // InvalidOperationException the method reports false instead.
                drawParams.DrawImage(lPerformanceImage, lPerformanceRect, true, null, false);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Draws nothing itself: for the four date columns it only sets the cell's fore colour
        /// through the helpers below, and it throws when a cell element has no column.
        /// </summary>
        private void DrawElementElementIsCellUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            Infragistics.Win.UltraWinGrid.CellUIElement lCell = drawParams.Element as Infragistics.Win.UltraWinGrid.CellUIElement;
            if (lCell != null && lCell.Column == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lCell.Column is null GridBase.cs line 7349");
            }
            if (lCell != null)
            {
                List<GridControlState.eColumnName> lDateColumns = new List<GridControlState.eColumnName>()
                {
                    GridControlState.eColumnName.StartDate,
                    GridControlState.eColumnName.FinishDate,
                    GridControlState.eColumnName.CommentDueDate,
                    GridControlState.eColumnName.DueDate
                };
                // Column keys are compared against the enum names as strings, and rows are
                // required because the data object is looked up by row index.
                if (lDateColumns.Select(x => x.ToString()).Contains(lCell.Column.Key) && lCell.Row != null)
                {
                    DrawElementElementIsCellUIElementAfterNullChecks(lCell);
                }
            }
        }

        private void DrawElementElementIsCellUIElementAfterNullChecks(Infragistics.Win.UltraWinGrid.CellUIElement lCell)
        {
            // Maps the grid row index to its data object; when there is none the cell keeps
            // whatever fore colour it already has.
            IProjectDataObjectBaseRO lDataObj = GetDataObjectFromRowIndex(lCell.Row.Index);
            if (lDataObj == null)
                return;

            // Events are tested before action points, so an object implementing both interfaces
            // takes the event branch.
            if (lDataObj is IEventRO)
            {
                DrawElementElementIsCellUIElementAfterNullChecksIEventRO(lCell, lDataObj);
            }
            else if (lDataObj is IActionPointRO)
            {
                DrawElementElementIsCellUIElementAfterNullChecksIActionPointRO(lCell, lDataObj);
            }
        }

        private static void DrawElementElementIsCellUIElementAfterNullChecksIActionPointRO(Infragistics.Win.UltraWinGrid.CellUIElement lCell, IProjectDataObjectBaseRO lDataObj)
        {
            IActionPointRO lAP = lDataObj as IActionPointRO;
            if (lAP == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lAP null GridBase.cs line 7380");
            }
            // Open items (not Closed, Cancelled or Complete) due before today's midnight show the
            // overdue colour; an item due today is not overdue, while one due yesterday at 23:59
            // is, because DateTime.Now.Date has no time part.
            if (lAP.Status != eStatus.Closed && lAP.Status != eStatus.Cancelled && lAP.Status != eStatus.Complete)
            {
                lCell.Cell.Appearance.ForeColor = lAP.DueDate < DateTime.Now.Date ? CustomSettings.Colours.OverdueItemColour : CustomSettings.Colours.GridTextColour;
            }
            else
            {
                // Other statuses are set back to the normal text colour because the appearance
                // stays on the cell and could otherwise keep an old overdue colour.
                lCell.Cell.Appearance.ForeColor = CustomSettings.Colours.GridTextColour;
            }
        }

        private static void DrawElementElementIsCellUIElementAfterNullChecksIEventRO(Infragistics.Win.UltraWinGrid.CellUIElement lCell, IProjectDataObjectBaseRO lDataObj)
        {
            IEventRO lEvent = lDataObj as IEventRO;
            if (lEvent == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lEvent null GridBase.cs line 7410");
            }
            if (lEvent.Status != eStatus.Closed && lEvent.Status != eStatus.Cancelled && lEvent.Status != eStatus.Complete)
            {
                // Uses the same rule as for action points: open events due before the start of
                // today are coloured as overdue, everything else gets the normal grid text colour.
                lCell.Cell.Appearance.ForeColor = lEvent.DueDate < DateTime.Now.Date ? CustomSettings.Colours.OverdueItemColour : CustomSettings.Colours.GridTextColour;
            }
            else
            {
                lCell.Cell.Appearance.ForeColor = CustomSettings.Colours.GridTextColour;
            }
        }

        /// <summary>
        /// Only the Done and DoneActivity headers get extra drawing; the method returns false only
        /// when that extra icon failed to draw, and true in every other case.
        /// </summary>
        private bool DrawElementElementIsHeaderUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            if (drawParams.Element == null)
            {
                    throw new InvalidParameterException(eExceptionSeverity.Expected, "drawParams.Element null GridBase.cs line 7427");
            }

            Infragistics.Win.UltraWinGrid.ColumnHeader lHeader = drawParams.Element.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) as Infragistics.Win.UltraWinGrid.ColumnHeader;
            if (lHeader != null && lHeader.Column != null)
            {
                if (lHeader.Column.Key == GridControlState.eColumnName.Done.ToString()
                                                            || lHeader.Column.Key == GridControlState.eColumnName.DoneActivity.ToString())
                {
                    if (!DrawElementElementIsHeaderUIElementActivityGroupColumn(drawParams, lHeader))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool DrawElementElementIsHeaderUIElementActivityGroupColumn(Infragistics.Win.UIElementDrawParams drawParams, Infragistics.Win.UltraWinGrid.ColumnHeader lHeader)
        {

            if(mGrid == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "mGrid null GridBase.cs line 7445");
            }

            if(mGrid.DisplayLayout == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "mGrid.DisplayLayout null GridBase.cs line 7449");
            }

            // The sort state is read from the first band only, so sorting in child bands does not
            // affect the header icon.
            Infragistics.Win.UltraWinGrid.UltraGridBand lFirstBand = mGrid.DisplayLayout.Bands[0];
            if (lFirstBand == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lFirstBand null GridBase.cs line 7454");
            }

            // The icon is drawn only when exactly one column is sorted and that column is the
            // activity-group timeline order column.
            if (lFirstBand.SortedColumns != null && lFirstBand.SortedColumns.Count == 1 && lFirstBand.SortedColumns[0].Key == GridControlState.eColumnName.ActivitiyGroupTimelineOrder.ToString() )
            {
                if (!DrawElementElementIsHeaderUIElementActivityGroupColumnAGTimelineOrder(drawParams, lHeader))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool DrawElementElementIsHeaderUIElementActivityGroupColumnAGTimelineOrder(Infragistics.Win.UIElementDrawParams drawParams, Infragistics.Win.UltraWinGrid.ColumnHeader lHeader)
        {
            Assembly lAssembly = Assembly.GetExecutingAssembly();
            // The icon is an embedded resource read on each call and disposed after drawing by the
            // using block; a missing resource throws instead of drawing a blank icon.
            Stream lResourceStream = lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Grid.Icons.AGSort.png");

            if(lResourceStream == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lResourceStream null GridBase.cs line 7467");
            }

            using (Bitmap lImage = new Bitmap(lResourceStream))
            {

                // The icon is drawn only when the column is more than twice the icon's width; a 16
                // pixel wide icon needs a column wider than 32.
                if (lHeader.Column.Width > lImage.Size.Width * 2)
                {
                    // The icon is placed at the header's right edge shifted 2 pixels to the right,
                    // so its last two pixel columns lie past the element's right edge, and it is
                    // stretched to the header height less one pixel at the top and one at the
                    // bottom.
                    Point lPoint = new Point(drawParams.Element.Rect.Left + drawParams.Element.Rect.Width - lImage.Size.Width + 2, drawParams.Element.Rect.Top + 1);
                    Size lSize = new Size(lImage.Size.Width, drawParams.Element.Rect.Height - 2);
                    Rectangle lRectangle = new Rectangle(lPoint, lSize);

                    try
                    {
                        drawParams.Graphics.DrawImage(lImage, lRectangle);
                    }
                    catch (InvalidOperationException)
                    {
                        return false;
                    }
                }

            }
            return true;
        }

        private static bool DrawElementElementIsSortIndicatorUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            // While printing, it reports the indicator as handled without drawing anything, so no
            // sort arrows appear in printed output.
            if(ApplicationStateManager.Instance.IsPrinting)
                return true;

            Infragistics.Win.UIElement lElement = drawParams.Element;
            if (lElement == null)
            {
                throw new InvalidParameterException(eExceptionSeverity.Expected, "lElement null GridBase.cs line 7526");
            }
            Infragistics.Win.UltraWinGrid.ColumnHeader lColumnHeader = lElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader))
                                                                                            as Infragistics.Win.UltraWinGrid.ColumnHeader;

            if (lColumnHeader != null && lColumnHeader.Column != null)
            {
                Rectangle lRectangle = drawParams.Element.Rect;
                // The pen and the brush share one fixed ARGB colour, so each triangle's outline
                // and fill match.
                Brush lBrush = new SolidBrush(Color.FromArgb(-16777063));
                Pen lPen = new Pen(lBrush);

                switch (lColumnHeader.Column.SortIndicator)
                {
                    case Infragistics.Win.UltraWinGrid.SortIndicator.None:
                        break;
                    case Infragistics.Win.UltraWinGrid.SortIndicator.Ascending:
                        // Ascending draws an upward triangle: for a 30 by 18 rect at (0,0) the
                        // apex is (15,6) and the base runs from (5,12) to (25,12).
                        System.Drawing.Drawing2D.GraphicsPath lUpGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath(
                                            new Point[] { new Point(lRectangle.Width / 2 + lRectangle.X,
                                                                    lRectangle.Height / 3 + lRectangle.Y),
                                                            new Point(lRectangle.Width / 6 + lRectangle.X,
                                                                    lRectangle.Height * 2 / 3 + lRectangle.Y),
                                                            new Point(lRectangle.Width * 5 / 6 + lRectangle.X,
                                                                    lRectangle.Height * 2 / 3 + lRectangle.Y) },
                                                                new byte[] { 1, 1, 1 });
                        
                        drawParams.Graphics.DrawPath(lPen, lUpGraphicsPath);                                                                                       
                        drawParams.Graphics.FillPath(lBrush, lUpGraphicsPath);                                                                                       
                        break;
                    case Infragistics.Win.UltraWinGrid.SortIndicator.Descending:
                        // Descending mirrors it vertically: the same rect gives an apex at (15,12)
                        // with the base from (5,6) to (25,6).
                        System.Drawing.Drawing2D.GraphicsPath lDownGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath(
                                            new Point[] { new Point(lRectangle.Width / 2 + lRectangle.X, 
                                                                    lRectangle.Height * 2 / 3 + lRectangle.Y),
                                                            new Point(lRectangle.Width / 6 + lRectangle.X,
                                                                    lRectangle.Height / 3 + lRectangle.Y),
                                                            new Point(lRectangle.Width * 5 / 6 + lRectangle.X,
                                                                    lRectangle.Height / 3 + lRectangle.Y) },
                                                                new byte[] { 1, 1, 1 });

                        drawParams.Graphics.DrawPath(lPen , lDownGraphicsPath);
                        drawParams.Graphics.FillPath(lBrush, lDownGraphicsPath);
                        break;
                    case Infragistics.Win.UltraWinGrid.SortIndicator.Disabled:
                        break;

                }
                // Returns true whenever a header with a column was found, even for None and
                // Disabled where nothing is drawn; false only when no column header could be
                // resolved.
                return true;
            }
            return false;

        }

        private void DrawElementDrawPhaseAfterDrawChildElementsAndElementIsRowUIElement(Infragistics.Win.UIElementDrawParams drawParams)
        {
            // A direct cast is used, so this must only be called for row elements; a different
            // element type would throw InvalidCastException rather than reach the null check.
            Infragistics.Win.UltraWinGrid.RowUIElement lElement = (Infragistics.Win.UltraWinGrid.RowUIElement)drawParams.Element;
            Point lStartPoint = Point.Empty;
            Point lEndPoint = Point.Empty;
            if (lElement == null)
            {
                    throw new InvalidParameterException(eExceptionSeverity.Expected, "lElement null GridBase.cs line 7614");
            }
            // The top-of-grid line on the first row takes precedence; otherwise the line is drawn
            // along the bottom of the row held in mHighlightRow.
            if (lElement.Row.Index == 0 && mHighlightGridTop)
            {
                lStartPoint = new Point(lElement.Rect.Left, lElement.Rect.Top + 1);
                lEndPoint = new Point(lElement.Rect.Right, lElement.Rect.Top + 1);
            }
            else if (mHighlightRow != null && lElement.Row == mHighlightRow)
            {
                lStartPoint = new Point(lElement.Rect.Left, lElement.Rect.Bottom - 1);
                lEndPoint = new Point(lElement.Rect.Right, lElement.Rect.Bottom - 1);
            }

            // Skip if the point are still empty
            if (lStartPoint == Point.Empty)
                return;

            // Draw an outline around the draggable setup object
            Graphics lGraphics = drawParams.Graphics;
            // The Graphics object is shared with the rest of the paint pass, so its smoothing and
            // pixel-offset settings are saved and put back after the line is drawn.
            System.Drawing.Drawing2D.SmoothingMode lSmoothingMode = lGraphics.SmoothingMode;
            System.Drawing.Drawing2D.PixelOffsetMode lPixelOffsetMode = lGraphics.PixelOffsetMode;
            lGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            lGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            lGraphics.DrawLine(new Pen(Color.Green, 1), lStartPoint, lEndPoint);
            lGraphics.SmoothingMode = lSmoothingMode;
            lGraphics.PixelOffsetMode = lPixelOffsetMode;
        }


        #endregion

        #region Grid AfterCellListCloseUp Functions

        /// <summary>
        /// Cancels the cell list dropdown unless the application is in normal mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mGrid_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            // Any mode other than NORMAL cancels the dropdown, so cell lists cannot be opened
            // while the application is in another mode.
            Trace.Write(eTraceLevel.Crumb, "Entry: GridBase.mGrid_BeforeCellListDropDown()");

            if (ApplicationStateManager.Instance.CurrentMode != eApplicationMode.NORMAL)
                e.Cancel = true;

            Trace.Write(eTraceLevel.Crumb, "Entry: GridBase.mGrid_BeforeCellListDropDown()");
        }

        #endregion

        #region Grid UDSO Button-Click Event-Handler

        /// <summary>
        /// Do not make a call if the grid has no rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SaveUDSO_Click(object sender, System.EventArgs e)
        {

            // Raises the UDSO save request only when the grid has at least one row.
            if(mGrid.Rows.Count > 0)
                FireOnRequestUDSOSave();

        }

        /// <summary>
        /// Do not make a call if the grid has no rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClearUDSO_Click(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.Crumb, "Entry: GridBase.ClearUDSO_Click()");

            // The clear button raises the UDSO apply request, again only when the grid has at
            // least one row.
            if(mGrid.Rows.Count > 0)
                FireOnRequestUDSOApply();

            Trace.Write(eTraceLevel.Crumb, "Exit: GridBase.ClearUDSO_Click()");
        }

        /// <summary>
        /// Does nothing here; it is virtual so derived grids can supply an import action.
        /// </summary>
        public virtual void ImportUDSO_Click(object sender, System.EventArgs e) { }

        #endregion

        #region IEditableTextControl Implementation

        #region Interface Implementation
        /// <summary>
        /// set focus on a cell
        /// for use by ControlLib.TextSelectionManager - shouldn't be used elsewhere
        /// </summary>
        /// <param name="xiTextToFocus">cell containing the text to focus</param>
        public void SetFocusOnText(EditableText xiTextToFocus)
        {
            // Passes a start position and selection length of zero; the base overload below
            // ignores both and only highlights the cell.
            SetFocusOnText(xiTextToFocus, 0, 0);
        }

        public virtual void SetFocusOnText(EditableText xiTextToFocus, int xiStartPosition, int xiSelectionLength)
        {
            // The identifier may be the cell itself or a Pair whose First is the cell; when it is
            // a Pair, the Pair's cell is the one used.
            UltraGridCell lCell = xiTextToFocus.Identifier as UltraGridCell;
            Pair lPair = xiTextToFocus.Identifier as Pair;
            if (lPair != null)
                lCell = lPair.First as UltraGridCell;

            if (lCell != null)
            {
                // Focus is shown by recolouring the cell with the system highlight colours;
                // UnsetFocusOnText undoes this.
                lCell.Appearance.BackColor = SystemColors.Highlight;
                lCell.Appearance.ForeColor = SystemColors.HighlightText;
            }
        }

        /// <summary>
        /// remove the focus flag from a text object
        /// for use by the TextSelectionManager
        /// </summary>
        /// <param name="xiTextToUnfocus">The text object being unfocused</param>
        public virtual void UnsetFocusOnText(EditableText xiTextToUnfocus)
        {
            UltraGridCell lCell = xiTextToUnfocus.Identifier as UltraGridCell;
            Pair lPair = xiTextToUnfocus.Identifier as Pair;
            if (lPair != null)
                lCell = lPair.First as UltraGridCell;

            if (lCell != null)
            {
                // Colours are restored from the row's appearance, so any cell-specific colour,
                // such as an overdue fore colour, is replaced by the row's colour until the cell
                // is painted again.
                lCell.Appearance.BackColor = lCell.Row.Appearance.BackColor;
                lCell.Appearance.ForeColor = lCell.Row.Appearance.ForeColor;
            }
        }

        /// <summary>
        /// set the text of the cell
        /// for use by the TextSelectionManager
        /// </summary>
        /// <param name="xiTextToSet">the cell and new text</param>
        public void SetText(EditableText xiTextToSet)
        {
            // Forwards to the two-argument SetText overload with its flag set to true.
            SetText(xiTextToSet, true);
        }

        public virtual void OpenBatch(string xiUndoString)
        {
            // OpenBatch and CloseBatch raise the batch start and end events, so a batch should be
            // opened and closed in pairs; only the start event carries the undo text.
            FireOnBatchStart(this, new ControlBatchEventArgs(xiUndoString));
        }

        public int HeaderHeight()
        {
            // Uses the header of the first column in the first band, and gives 0 when there are no
            // bands or no columns.
            if (mGrid.DisplayLayout.Bands.Count > 0 && mGrid.DisplayLayout.Bands[0].Columns.Count > 0)
                return mGrid.DisplayLayout.Bands[0].Columns[0].Header.Height;
            else
                return 0;
        }

        public virtual void CloseBatch()
        {
            FireOnBatchEnd(this, new ControlBatchEventArgs());
        }

        public virtual Rectangle GetRectangleToClear(EditableText xiTextToClear, int xiCursorPosition, int xiSelectionLength)
        {
            // Unlike the focus methods, a direct cell identifier is preferred here and the Pair is
            // only used when the identifier is not a cell.
            UltraGridCell lCell = xiTextToClear.Identifier as UltraGridCell;
            Pair lPair = xiTextToClear.Identifier as Pair;
            if (lCell == null && lPair != null)
            {
                lCell = lPair.First as UltraGridCell;
            }
            Rectangle lReturnVal = Rectangle.Empty;
            if (lCell != null && lCell.GetUIElement() != null)
            {
                // The cell's UI element rect is converted to screen coordinates through this
                // control; a cell without a UI element yields Rectangle.Empty.
                lReturnVal = this.RectangleToScreen(lCell.GetUIElement().Rect);
            }

            return lReturnVal;
        }


        public virtual int MaxRowHeight
        {
            get
            {
                // Limits a row to a quarter of the grid height left under the header; a 420 pixel
                // grid with a 20 pixel header gives 100, with integer division dropping any
                // remainder.
                return (mGrid.Height - HeaderHeight()) / 4;
            }
        }

        #endregion

        #endregion

        #region Implementaion of ITextPasteTarget

        string ITextPasteTarget.SelectedText
        {
            get
            {
                // Text is returned only for an active cell in edit mode: plain text editors must
                // also support selectable text, bullet editors answer through their inner box
                // editor, and all other cases give an empty string.
                if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
                {
                    if (mGrid.ActiveCell.EditorResolved is Infragistics.Win.EditorWithText)
                    {
                        if (mGrid.ActiveCell.EditorResolved.SupportsSelectableText)
                            return ((Infragistics.Win.EditorWithText)mGrid.ActiveCell.EditorResolved).SelectedText;
                    }
                    else if (mGrid.ActiveCell.EditorResolved is BulletEditor)
                    {
                        BulletEditor lBulletEditor = ((BulletEditor)mGrid.ActiveCell.EditorResolved);
                        return lBulletEditor.BulletBoxEditor.SelectedText;
                    }
                }
                return "";
            }
        }

        void ITextPasteTarget.InsertText(string xiText)
        {
            if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode)
            {
                if (mGrid.ActiveCell.EditorResolved is Infragistics.Win.EditorWithText)
                {
                    if (mGrid.ActiveCell.EditorResolved.SupportsSelectableText)
                    {
                        ((Infragistics.Win.EditorWithText)mGrid.ActiveCell.EditorResolved).SelectedText = xiText;
                        // The selection is replaced before edit mode is left so the pasted text is
                        // part of the value committed by the next call.
                        mGrid.ActiveCell.EditorResolved.ExitEditMode(true, false);
                        // Commit the change if you need to, for example to add to recent items
                        CommitChanges(eCutCopyPaste.Undefined);
                    }
                }
                else if (mGrid.ActiveCell.EditorResolved is BulletEditor)
                {
                    BulletEditor lBulletEditor = ((BulletEditor)mGrid.ActiveCell.EditorResolved);

                    lBulletEditor.BulletBoxEditor.SelectedText = xiText;

                    // The active cell and its editor are checked again before edit mode is left,
                    // and the change is committed in the same way as for text editors.
                    if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
                        mGrid.ActiveCell.EditorResolved.ExitEditMode(true, false);
                    // Commit the change if you need to, for example to add to recent items
                    CommitChanges(eCutCopyPaste.Undefined);
                }
            }
        }

        public void DeleteSelectedText()
        {
            // Deleting only clears the selection inside the editor; unlike InsertText it does not
            // check SupportsSelectableText, leave edit mode or commit.
            if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode &&
                mGrid.ActiveCell.EditorResolved is Infragistics.Win.EditorWithText)
            {
                ((Infragistics.Win.EditorWithText)mGrid.ActiveCell.EditorResolved).SelectedText = "";
            }
            else if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.IsInEditMode &&
                mGrid.ActiveCell.EditorResolved is BulletEditor)
            {
                BulletEditor lBulletEditor = ((BulletEditor)mGrid.ActiveCell.EditorResolved);

                lBulletEditor.BulletBoxEditor.DeleteSelectedText();
            }
        }
        
        #endregion

        private void Editor_ValueChanged(object sender, System.EventArgs e)
        {
            // Only value changes from bullet editors mark the selection as changed; other editors
            // raising this event are ignored.
            if (sender is BulletEditor || sender is BulletCollectionEditor)
            {
                SetSelectionChanged();
            }
        }
    }
}
