/*
 * Paints the table body, the row and column headers and the grid lines, and maps client
 * coordinates to cells, headers and resize zones. PaintGrid starts at the row under the vertical
 * scroll offset and at a column origin built from the row header width and the horizontal offset;
 * in right-to-left layout that origin is mirrored. Each visible cell goes either to the
 * DrawTableCell handlers (owner draw) or to its column's Paint method. While IsPrinting is true,
 * painting reads the client rectangle and offsets from the printing context. The hit-test helpers
 * use the same layout arithmetic, and HitTest tries column headers first, then row headers, then
 * cells.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Windows.Forms
{
    /// <summary>
    /// A TreeTable displays tabular data in a grid-like mode.
    /// Underlying data is manipulated through a TreeTableModel.
    /// </summary>
    public partial class TreeTable : Control, IRowController, ISupportInitialize
    {
        /// <summary>
        /// Fills the corner square left between the two scroll bars with the system control color;
        /// when GetRectangleBetweenScrollBars returns an empty rectangle nothing is painted.
        /// </summary>
        void PaintRectangleBetweenScrollBars(Graphics g)
        {
            Rectangle rect = GetRectangleBetweenScrollBars();
            if (!rect.IsEmpty)
                g.FillRectangle(SystemBrushes.Control, rect);
        }

        // Draws a dotted focus rectangle.
        internal static void DrawFocusRectangle(Graphics g,
            Rectangle focus,
            Color foreColor,
            Color backColor)
        {
            // Parity of the start point sets the dash phase further down: when X + Y is odd (for
            // example 3 + 4 = 7) the dotted pen is offset by one pixel.
            bool isOddRectangle = ((focus.X + focus.Y) % 2 == 1);

            // DrawRectangle and DrawLine include the Right and Bottom pixels, so shrinking by one
            // keeps the outline inside the given bounds: a 10 by 10 rectangle at (0, 0) is drawn
            // on pixels 0 to 9.
            focus.Width -= 1;
            focus.Height -= 1;

            // On dark backgrounds, a black outer border is drawn and the
            // inverted background color is used for the dotted inner border.
            // Otherwise only a black dotted border is drawn.
            Color outerColor = Color.Transparent;
            Color innerColor = Color.Black;
            // GetBrightness returns HSL lightness from 0 to 1, and 0.5 or less counts as dark. A
            // black background (brightness 0) gives a solid black outer border and white dots (255
            // - 0 per channel); a white background (brightness 1) gives black dots only.
            if (backColor.GetBrightness() <= .5)
            {
                outerColor = innerColor;
                innerColor = Color.FromArgb(backColor.A,
                    255 - backColor.R,
                    255 - backColor.G,
                    255 - backColor.B);
            }
            // outerColor is Transparent (alpha 0) unless the dark branch above ran, so the solid
            // outer border is drawn only on dark backgrounds.
            if (outerColor.A != 0)
            {
                using (Pen outerPen = new Pen(outerColor))
                {
                    g.DrawRectangle(outerPen, focus);
                }
            }
            // Each of the four edges is drawn as a separate dotted line in the inner color, using
            // the dash offset chosen from the parity computed above.
            using (Pen innerPen = new Pen(innerColor))
            {
                innerPen.DashStyle = DashStyle.Dot;
                if (isOddRectangle)
                    innerPen.DashOffset = 1;
                g.DrawLine(innerPen, focus.X, focus.Y, focus.Right, focus.Y);
                g.DrawLine(innerPen, focus.X, focus.Bottom, focus.Right, focus.Bottom);
                g.DrawLine(innerPen, focus.X, focus.Y, focus.X, focus.Bottom);
                g.DrawLine(innerPen, focus.Right, focus.Y, focus.Right, focus.Bottom);
            }
        }

        /// <summary>
        /// Reports the control's own Focused state.
        /// </summary>
        internal bool IsTableFocused
        {
            get
            {
                return Focused;
            }
        }

        /// <summary>
        /// Returns a new pen in _gridLineColor, with the dash style matching the grid style, or
        /// null for GridLineStyle.None. A style without a case keeps the pen's default solid dash
        /// style. The caller owns the pen and must dispose it; PaintGrid does this in its finally
        /// block.
        /// </summary>
        internal Pen CreateGridPen(GridLineStyle style)
        {
            if (style != GridLineStyle.None)
            {
                Pen pen = new Pen(_gridLineColor);
                switch (style)
                {
                    case GridLineStyle.Dash:
                        pen.DashStyle = DashStyle.Dash;
                        break;
                    case GridLineStyle.Dot:
                        pen.DashStyle = DashStyle.Dot;
                        break;
                    case GridLineStyle.DashDot:
                        pen.DashStyle = DashStyle.DashDot;
                        break;
                    case GridLineStyle.DashDotDot:
                        pen.DashStyle = DashStyle.DashDotDot;
                        break;
                }
                return pen;
            }
            else
                return null;
        }

        /// <summary>
        /// Occurs when painting a table cell.
        /// </summary>
        protected virtual void OnDrawTableCell(DrawTableCellEventArgs e)
        {
            // Calls the _drawTableCell delegate only when at least one handler is attached. In
            // owner-draw mode PaintGrid paints nothing else inside a cell, so with no handler (and
            // no override) owner-drawn cells are left unpainted.
            if (_drawTableCell != null)
                _drawTableCell(this, e);
        }

        /// <summary>
        /// Paints the grid on the device context passed in parameter.
        /// </summary>
        protected virtual void PaintGrid(Graphics g)
        {
            // The license check comes before any drawing, so a control without a license throws on
            // every grid paint.
            if (this._license == null)
                throw new LicenseException(GetType(),
                    this,
                    "Invalid License");

            // An empty table paints no rows, no row headers and no grid lines; column headers are
            // painted by PaintColumnHeaders and are not affected.
            if (RowCount == 0)
                return;

            // Get the client rectangle.
            Rectangle clientRect = IsPrinting() ?
                _printingContext.ClientRect : ClientRectangle;

            // Get the background color of the rows.
            Color bgColorRow = this.BackColor;

            // Get the background color of the alternating rows.
            Color bgColorAlternatingRow = this.AlternatingBackColor;

            Color groupBackColor = GroupBackColor;

            // Get the foreground color of the rows.
            Color foreColorRow = this.ForeColor;

            // Get the background color of the selected rows.
            Color selectionBackColorRow = this.SelectionBackColor;

            // Get the foreground color of the selected rows.
            Color selectionForeColorRow = this.SelectionForeColor;

            // Get the background color of the headers.
            Color headerBackColor = this.HeaderBackColor;

            // Get the foreground color of the headers.
            Color headerForeColor = this.HeaderForeColor;

            // Get the color of the grid lines.
            Color gridColor = this.GridLineColor;

            // With a background image, normal and alternating row backgrounds become transparent
            // so the image shows through; selection and group backgrounds stay opaque.
            if (BackgroundImage != null)
                bgColorRow = bgColorAlternatingRow = Color.Transparent;

            // Each color below gets a brush the same way: system colors use shared SystemBrushes
            // instances, which must not be disposed, and other colors get a new SolidBrush. The
            // finally block repeats the same IsSystemColor test, so only the brushes created here
            // are disposed. It tests the local color variables, which keep any Transparent
            // substitution made above.
            Brush bgRowBrush;
            if (bgColorRow.IsSystemColor)
                bgRowBrush = SystemBrushes.FromSystemColor(bgColorRow);
            else
                bgRowBrush = new SolidBrush(bgColorRow);

            Brush bgAlternatingRowBrush;
            if (bgColorAlternatingRow.IsSystemColor)
                bgAlternatingRowBrush = SystemBrushes.FromSystemColor(bgColorAlternatingRow);
            else
                bgAlternatingRowBrush = new SolidBrush(bgColorAlternatingRow);

            Brush bgGroupBrush;
            if (groupBackColor.IsSystemColor)
                bgGroupBrush = SystemBrushes.FromSystemColor(groupBackColor);
            else
                bgGroupBrush = new SolidBrush(groupBackColor);

            Brush foreRowBrush;
            if (foreColorRow.IsSystemColor)
                foreRowBrush = SystemBrushes.FromSystemColor(foreColorRow);
            else
                foreRowBrush = new SolidBrush(foreColorRow);

            Brush bgSelectedRowBrush;
            if (selectionBackColorRow.IsSystemColor)
                bgSelectedRowBrush = SystemBrushes.FromSystemColor(selectionBackColorRow);
            else
                bgSelectedRowBrush = new SolidBrush(selectionBackColorRow);

            Brush foreSelectedRowBrush;
            if (selectionForeColorRow.IsSystemColor)
                foreSelectedRowBrush = SystemBrushes.FromSystemColor(selectionForeColorRow);
            else
                foreSelectedRowBrush = new SolidBrush(selectionForeColorRow);

            Brush bgHeaderBrush;
            if (headerBackColor.IsSystemColor)
                bgHeaderBrush = SystemBrushes.FromSystemColor(headerBackColor);
            else
                bgHeaderBrush = new SolidBrush(headerBackColor);

            Brush foreHeaderBrush;
            if (headerForeColor.IsSystemColor)
                foreHeaderBrush = SystemBrushes.FromSystemColor(headerForeColor);
            else
                foreHeaderBrush = new SolidBrush(headerForeColor);

            // Used only for the two corner touch-up strokes on row headers in non-flat mode.
            Pen shadowPen = new Pen(ControlPaint.ContrastControlDark);

            Font font = Font;
            Pen gridPen = CreateGridPen(GridLineStyle);
            // dashLength is used below to shift where grid lines start so the dash pattern moves
            // with the scrolled content; it is 0 when there is no grid pen, which turns that
            // alignment off.
            int dashLength = gridPen != null ? DrawUtil.GetDashLength(gridPen) : 0;
            try
            {

                Size paintSize = clientRect.Size;
                bool isRightToLeft = IsRightToLeft();
                bool focused = Focused;

                int rowHeaderWidth = VisibleRowHeaderWidth;
                int horizontalOffset = IsPrinting() ?
                    _printingContext.HorizontalOffset : HorizontalOffset;
                // Left to right, originX is the left edge of column 0: rowHeaderWidth 20 and
                // horizontalOffset 50 give -30, so the first 50 pixels of the columns are hidden
                // under the row header. Right to left, originX is the right edge of column 0:
                // width 300 gives 300 - 20 + 50 = 330, and the columns are laid out leftward from
                // there.
                int originX = isRightToLeft
                    ? ((IsPrinting()
                    ? _printingContext.ClientRect.Width
                    : ClientSize.Width) - rowHeaderWidth + horizontalOffset)
                    : (rowHeaderWidth - horizontalOffset);
                // Rows start directly below the visible column header.
                int originY = VisibleColumnHeaderHeight;

                int paintX = originX;
                int columnsWidth = GetColumnsWidth();

                // The rounded clip bounds decide when the row and column loops can stop early,
                // since nothing past them would appear.
                Rectangle clipRect = Rectangle.Round(g.ClipBounds);
                int rowCount = RowCount;
                int colCount = _columns.Count;
                int gridX;
                // gridX is where each horizontal grid line starts. Left to right, that is the
                // right edge of the row header. Right to left, it is the left end of the columns,
                // clamped at 0 when they extend past the left edge.
                if (isRightToLeft)
                    gridX = Math.Max(0, originX - columnsWidth);
                else
                    gridX = rowHeaderWidth;
                // Moves the line start back by the hidden part modulo the dash length so the dash
                // phase follows horizontal scrolling. Left to right, rowHeaderWidth 20, offset 7
                // and dash length 4 give gridX = 20 - 3 = 17; those few pixels inside the row
                // header are covered when the header is filled later in the same row. Right to
                // left, originX 100 and columnsWidth 130 give gridX = -(30 % 4) = -2.
                if(dashLength != 0)
                {
                    if(isRightToLeft)
                    {
                        if(originX - columnsWidth < 0)
                        {
                            gridX = -((columnsWidth - originX) % dashLength);
                        }
                    }
                    else
                    {
                        gridX -= (horizontalOffset % dashLength);
                    }
                }

                Rectangle rectRow = new Rectangle();
                int verticalOffset = IsPrinting() ?
                    _printingContext.VerticalOffset : VerticalOffset;
                // Painting starts at the row that contains the vertical scroll offset, so rows
                // scrolled above the view are never visited.
                int index = RowIndexFromPosition(verticalOffset);
                for (int row = index; row < rowCount; row++)
                {
                    int rowHeight = GetRowHeight(row);
                    rectRow.Height = rowHeight;
                    rectRow.Y = originY;
                    // A row that ends above the clip top is skipped, but originY still advances
                    // past it at the bottom of the loop.
                    if(originY + rowHeight >= clipRect.Top)
                    {
                        // Selection highlighting is turned off while printing, so printed output
                        // shows normal row colors.
                        bool rowSelected = IsSelected(row) && !IsPrinting();
                        // Any row that is not a leaf counts as a group row for the background
                        // choice.
                        bool isGroup = !IsLeaf(row);
                        for (int i = 0; i < colCount; i++)
                        {
                            TableColumn col = _columns[i];
                            int width = col.Width;
                            rectRow.Width = width;
                            // Right to left, paintX is the cell's right edge and the cell extends
                            // leftward from it; left to right, paintX is its left edge.
                            rectRow.X = isRightToLeft ? (paintX - width) : paintX;

                            // Cells outside the clip region are not painted, but paintX still
                            // advances after this block so the following cells stay in place.
                            if (g.IsVisible(rectRow))
                            {
                                Brush bgBrush;
                                Brush foreBrush;

                                // Selected cells use the selection brushes, except the cell at
                                // EditingRow and EditingColumn while IsEditing is true, which
                                // keeps the unselected colors.
                                if (rowSelected &&
                                    (!IsEditing() ||
                                    EditingRow != row ||
                                    EditingColumn != i))
                                {
                                    bgBrush = bgSelectedRowBrush;
                                    foreBrush = foreSelectedRowBrush;
                                }
                                else
                                {
                                    // The group brush applies only when the _groupBackColor field
                                    // is not empty. Otherwise rows alternate by index: rows 0, 2,
                                    // 4 use BackColor and rows 1, 3, 5 use AlternatingBackColor.
                                    // All unselected cells use the normal foreground brush.
                                    if (isGroup && !_groupBackColor.IsEmpty)
                                        bgBrush = bgGroupBrush;
                                    else if ((row % 2) == 0)
                                        bgBrush = bgRowBrush;
                                    else
                                        bgBrush = bgAlternatingRowBrush;
                                    foreBrush = foreRowBrush;
                                }

                                // A single _ownerDrawArgs instance is reused for every cell. It is
                                // initialized just before the DrawTableCell event and cleaned in a
                                // finally block, so it is reset even when a handler throws.
                                if (_ownerDraw)
                                {
                                    _ownerDrawArgs.Initialize(g,
                                        this,
                                        row,
                                        i,
                                        rectRow,
                                        bgBrush,
                                        foreBrush,
                                        font,
                                        isRightToLeft);
                                    try
                                    {
                                        OnDrawTableCell(_ownerDrawArgs);
                                    }
                                    finally
                                    {
                                        _ownerDrawArgs.Clean();
                                    }
                                }
                                else
                                {
                                    col.Paint(g,
                                              rectRow,
                                              row,
                                              bgBrush,
                                              foreBrush,
                                              font,
                                              isRightToLeft);
                                }

                                // The focus rectangle is drawn only when the table paints the cell
                                // itself, the control has focus, and the cell is the current row
                                // and column.
                                if (!_ownerDraw && focused && (row == _currentRow) && (i == _currentCol))
                                {
                                    Rectangle focusRect = rectRow;
                                    // When grid lines are shown, the right and bottom pixel rows
                                    // of a cell carry grid lines (right to left, the vertical line
                                    // is on the cell's left edge). Shrinking by one, and moving
                                    // right by one in right-to-left layout, keeps the focus dots
                                    // off those lines.
                                    if (GridLineStyle != GridLineStyle.None)
                                    {
                                        focusRect.Width -= 1;
                                        focusRect.Height -= 1;
                                        if (isRightToLeft)
                                            focusRect.X += 1;
                                    }

                                    // Through its brightness, the fourth argument decides whether
                                    // DrawFocusRectangle uses its dark-background style.
                                    if (rowSelected)
                                        DrawFocusRectangle(g,
                                                           focusRect,
                                                           SelectionForeColor,
                                                           SelectionBackColor);
                                    else
                                        DrawFocusRectangle(g,
                                                           focusRect,
                                                           BackColor,
                                                           ForeColor);
                                }
                            }

                            // The column loop stops once paintX passes the clip edge in the
                            // direction of travel, so columns beyond the clip are not visited.
                            if (isRightToLeft)
                            {
                                paintX -= width;
                                if (paintX < clipRect.X)
                                    break;
                            }
                            else
                            {
                                paintX += width;
                                if (paintX > clipRect.Right)
                                    break;
                            }
                        } //for i


                        // Paint grid.
                        if (gridPen != null)
                        {
                            // The horizontal grid line lies on the row's last pixel row, at
                            // originY + rowHeight - 1. Right to left, it runs from gridX to the
                            // row header's left edge; left to right, it runs from gridX to the
                            // columns' last pixel, originX + columnsWidth - 1.
                            if (isRightToLeft)
                            {
                                g.DrawLine(
                                    gridPen,
                                    gridX,
                                    originY + rowHeight - 1,
                                    paintSize.Width - rowHeaderWidth,
                                    originY + rowHeight - 1
                                    );
                            }
                            else
                            {
                                g.DrawLine(
                                    gridPen,
                                    gridX,
                                    originY + rowHeight - 1,
                                    originX + columnsWidth - 1,
                                    originY + rowHeight - 1
                                    );
                            }
                        }

                        // Paint the row headers.
                        if (rowHeaderWidth != 0)
                        {
                            // Right to left, the row header strip is at the right edge of the
                            // paint area; otherwise it is at x = 0. Either way it is as tall as
                            // the row.
                            Rectangle rectRowHeader;
                            if (isRightToLeft)
                            {
                                rectRowHeader = new Rectangle(paintSize.Width - rowHeaderWidth,
                                                              originY,
                                                              rowHeaderWidth,
                                                              rowHeight);
                            }
                            else
                            {
                                rectRowHeader = new Rectangle(0,
                                                              originY,
                                                              rowHeaderWidth,
                                                              rowHeight);
                            }

                            // The header is filled first; a 3D border is then added unless
                            // FlatMode is set.
                            g.FillRectangle(bgHeaderBrush, rectRowHeader);
                            if (!FlatMode)
                            {
                                // On .NET CF 4.0, no clipping information is passed to the GDI+
                                // DrawBorder3D method. Therefore, it could draw a border that
                                // would override adjacent cells. To avoid this, we are doing
                                // our own GDI+ clipping with UnsafeUpdateHDC. 
                                IntPtr theme =  _flatStyle == FlatStyle.System
                                    ? DrawUtil.OpenThemeData("Toolbar")
                                    : IntPtr.Zero;
                                // When FlatStyle is System and the Toolbar theme data opens, a
                                // themed strip three pixels high is drawn along the bottom of the
                                // header instead of the 3D border, and the theme handle is closed
                                // right after use.
                                if (theme != IntPtr.Zero)
                                {
                                    DrawUtil.DrawThemeBackground(g, theme, 6, 1, rectRowHeader.X,
                                        rectRowHeader.Bottom - 2, rectRowHeader.Width, 3);
                                    DrawUtil.CloseThemeData(theme);
                                }
                                else
                                {
                                    // The wrapper is created only while printing and is disposed
                                    // immediately after DrawBorder3D, before g is used again.
                                    UnsafeUpdateHDC hdc = IsPrinting()
                                        ? new UnsafeUpdateHDC(g)
                                        : null;

                                    ControlPaint.DrawBorder3D(g,
                                                              rectRowHeader,
                                                              Border3DStyle.RaisedInner);
                                    if(hdc != null)
                                        hdc.Dispose();
                                    // Two short strokes in the dark contrast color touch up the
                                    // header's top-right and bottom-left corner pixels after the
                                    // raised border.
                                    g.DrawLine(shadowPen,
                                               new Point(rectRowHeader.Right - 1, rectRowHeader.Top),
                                               new Point(rectRowHeader.Right - 1, rectRowHeader.Top - 1));
                                    g.DrawLine(shadowPen,
                                               new Point(rectRowHeader.Left, rectRowHeader.Bottom - 1),
                                               new Point(rectRowHeader.Left + 1, rectRowHeader.Bottom - 1));
                                }
                            }

                            // Only the current row gets the arrow marker, drawn with the header
                            // foreground brush.
                            if (row == CurrentRow)
                                PaintCurrentRowArrow(
                                    g, rectRowHeader, isRightToLeft, foreHeaderBrush);
                        }
                    } //intersect

                    // The next row starts where this one ended, whether or not this row was
                    // painted.
                    originY += rowHeight;

                    // Every row lays out its columns again from the same origin.
                    paintX = originX;

                    // Rows below the clip bottom are not visited.
                    if (originY > clipRect.Bottom)
                        break;
                } // for row

                if (gridPen != null)
                {
                    // Draw column lines on top of the table.  Otherwise, rows
                    // that are painted later will overwrite the grid lines.
                    paintX = originX;
                    // Vertical lines start at the bottom of the column header, moved up by the
                    // vertical offset modulo the dash length so the dash phase follows vertical
                    // scrolling. For example, offset 10 and dash length 4 start them 2 pixels
                    // higher. They end at originY, the bottom of the last row visited.
                    rectRow.Y = VisibleColumnHeaderHeight;
                    if (dashLength != 0)
                    {
                        rectRow.Y -= (verticalOffset % dashLength);
                    }
                    rectRow.Height = originY - rectRow.Y;
                    for (int i = 0; i < colCount; i++)
                    {
                        TableColumn col = _columns[i];
                        int width = col.Width;
                        rectRow.Width = width;
                        // Right to left, each column's line is on its left edge and is drawn only
                        // when that edge is not inside the row header strip. The loop stops as
                        // soon as the edge passes the clip's left side, before drawing that
                        // column's line.
                        if (isRightToLeft)
                        {
                            rectRow.X = paintX - width;
                            paintX -= width;
                            if (paintX < clipRect.X)
                                break;
                            if (paintX <= paintSize.Width - rowHeaderWidth)
                            {
                                g.DrawLine(
                                    gridPen,
                                    rectRow.X,
                                    rectRow.Top,
                                    rectRow.X,
                                    rectRow.Bottom - 1);
                            }
                        }
                        else
                        {
                            // Left to right, each column's line is on its last pixel column, and
                            // columns whose right edge lies under the row header get no line.
                            rectRow.X = paintX;
                            paintX += width;
                            if (paintX > clipRect.Right)
                                break;
                            if (paintX >= rowHeaderWidth)
                            {
                                g.DrawLine(
                                    gridPen,
                                    rectRow.Right - 1,
                                    rectRow.Top,
                                    rectRow.Right - 1,
                                    rectRow.Bottom - 1
                                    );
                            }
                        }
                    }
                }
            }
            finally
            {
                // Pens are always disposed here. Brushes are disposed only when they were created
                // as new SolidBrush objects, using the same IsSystemColor test as when they were
                // made.
                if(gridPen != null)
                    gridPen.Dispose();
                shadowPen.Dispose();
                if (!headerForeColor.IsSystemColor)
                    foreHeaderBrush.Dispose();
                if (!headerBackColor.IsSystemColor)
                    bgHeaderBrush.Dispose();
                if (!bgColorRow.IsSystemColor)
                    bgRowBrush.Dispose();
                if (!foreColorRow.IsSystemColor)
                    foreRowBrush.Dispose();
                if (!selectionBackColorRow.IsSystemColor)
                    bgSelectedRowBrush.Dispose();
                if (!selectionForeColorRow.IsSystemColor)
                    foreSelectedRowBrush.Dispose();
                if (!bgColorAlternatingRow.IsSystemColor)
                    bgAlternatingRowBrush.Dispose();
                if (!groupBackColor.IsSystemColor)
                    bgGroupBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws a triangle 5 pixels wide and 10 tall, centered vertically and clipped to the
        /// header; it is skipped when the header is 2 pixels wide or less. Left to right, a header
        /// at (0, 40, 20, 24) gives the points (5, 47), (10, 52) and (5, 57), pointing right. Right
        /// to left, the triangle is mirrored from the right edge and points left. In non-flat mode
        /// 2 pixels are first trimmed from the right side so the arrow stays off the raised border.
        /// The previous clip is restored in the finally block.
        /// </summary>
        void PaintCurrentRowArrow(Graphics g,
            Rectangle rowHeaderRect,
            bool rightToLeft,
            Brush brush)
        {
            if (rowHeaderRect.Width > 2)
            {
                Region oldClip = g.Clip;
                if(!FlatMode)
                {
                    rowHeaderRect.Width -= 2;
                }
                g.IntersectClip(rowHeaderRect);

                try
                {
                    if (rightToLeft)
                    {
                        g.FillPolygon(
                            brush, new[] {
                            new Point(rowHeaderRect.Right - 5, rowHeaderRect.Y + rowHeaderRect.Height/2 - 5),
                            new Point(rowHeaderRect.Right - 10, rowHeaderRect.Y + rowHeaderRect.Height/2),
                            new Point(rowHeaderRect.Right - 5, rowHeaderRect.Y + rowHeaderRect.Height/2 + 5)
                            }
                        );
                    }
                    else
                    {
                        g.FillPolygon(
                            brush, new[] {
                            new Point(rowHeaderRect.X + 5, rowHeaderRect.Y + rowHeaderRect.Height/2 - 5),
                            new Point(rowHeaderRect.X + 10, rowHeaderRect.Y + rowHeaderRect.Height/2),
                            new Point(rowHeaderRect.X + 5, rowHeaderRect.Y + rowHeaderRect.Height/2 + 5)
                            }
                        );
                    }
                }
                finally
                {
                    g.Clip = oldClip;
                }
            }
        }

        /// <summary>
        /// When FlatStyle is System and the Header theme data opens, the themed header background
        /// replaces both the fill and the border, and the method returns early. Otherwise the
        /// rectangle is filled with back and, unless FlatMode is set, given a raised inner 3D
        /// border. As with row headers, UnsafeUpdateHDC wraps only the border call and only while
        /// printing.
        /// </summary>
        void Paint3DRect(Graphics g, Rectangle r, Brush back)
        {
            IntPtr theme = _flatStyle == FlatStyle.System ? DrawUtil.OpenThemeData("Header") : IntPtr.Zero;
            if (theme != IntPtr.Zero)
            {
                DrawUtil.DrawThemeBackground(g, theme, 1, 1, r);
                DrawUtil.CloseThemeData(theme);
                return;
            }
            g.FillRectangle(back, r);
            if (!FlatMode)
            {
                // On .NET CF 4.0, no clipping information is passed to the GDI+
                // DrawBorder3D method. Therefore, it could draw a border that
                // would override adjacent cells. To avoid this, we are doing
                // our own GDI+ clipping with UnsafeUpdateHDC.
                UnsafeUpdateHDC hdc = IsPrinting()
                        ? new UnsafeUpdateHDC(g)
                        : null;
                ControlPaint.DrawBorder3D(g,
                                          r,
                                          Border3DStyle.RaisedInner);
                if (hdc != null)
                    hdc.Dispose();
            }
        }

        /// <summary>
        /// Used for the column being dragged: the same fill as Paint3DRect, but with a flat 3D
        /// border and no theme. This makes the dragged header look pressed compared with its
        /// neighbors.
        /// </summary>
        void PaintInverted3DRect(Graphics g, Rectangle r, Brush back)
        {
            g.FillRectangle(back, r);
            if (!FlatMode)
            {
                UnsafeUpdateHDC hdc = IsPrinting()
                        ? new UnsafeUpdateHDC(g)
                        : null;
                ControlPaint.DrawBorder3D(g,
                                          r,
                                          Border3DStyle.Flat);
                if(hdc != null)
                    hdc.Dispose();
            }
        }

        /// <summary>
        /// Paints the column headers.
        /// </summary>
        protected virtual void PaintColumnHeaders(Graphics g)
        {
            // Paints nothing when the column header is hidden (height 0). Both brushes are always
            // new SolidBrush objects, even for system colors, and the finally block disposes them.
            int columnHeaderHeight = VisibleColumnHeaderHeight;
            int rowHeaderWidth = VisibleRowHeaderWidth;
            if (columnHeaderHeight == 0)
                return;

            Brush foreBrush = new SolidBrush(HeaderForeColor);
            Brush backBrush = new SolidBrush(HeaderBackColor);
            Rectangle clientRect = IsPrinting() ?
                _printingContext.ClientRect : ClientRectangle;

            try
            {
                bool isRightToLeft = IsRightToLeft();
                Size paintSize = clientRect.Size;
                Rectangle headerRect = clientRect;
                Rectangle columnRect;
                int horizontalOffset = IsPrinting() ?
                    _printingContext.HorizontalOffset : HorizontalOffset;
                // columnRect starts with zero width at the leading edge of column 0. Left to
                // right, that is rowHeaderWidth - offset; for example 20 - 30 = -10. Right to
                // left, it is the mirrored x value, and X is moved left by each column's width
                // before that column is painted.
                if (isRightToLeft)
                {
                    columnRect = new Rectangle(paintSize.Width - (rowHeaderWidth - horizontalOffset),
                                               0,
                                               0,
                                               columnHeaderHeight);
                }
                else
                {
                    columnRect = new Rectangle(rowHeaderWidth - horizontalOffset, 0, 0, columnHeaderHeight);
                    // headerRect is the column header strip minus the row header corner, clipped
                    // to the client area. The loop below is clipped to it so scrolled headers
                    // never paint over the corner.
                    headerRect.X += rowHeaderWidth;
                }

                headerRect.Width -= rowHeaderWidth;
                headerRect.Height = columnHeaderHeight;
                headerRect.Intersect(clientRect);

                // When no width remains for column headers, only the row header corner below is
                // painted.
                if (headerRect.Width > 0)
                {
                    // While a column is being dragged, the dragged column's header is painted
                    // inverted and a 2-pixel insertion bar marks _destinationColumnIndex.
                    bool movingColumn = GetFlag(FlagMovingColumn);
                    Region oldClip = g.Clip;
                    g.IntersectClip(headerRect);
                    int count = Columns.Count;
                    Rectangle movingColumnRect = new Rectangle();
                    for (int i = 0; i < count; i++)
                    {
                        TableColumn col = Columns[i];
                        columnRect.Width = col.Width;
                        if (isRightToLeft)
                            columnRect.X -= columnRect.Width;
                        if (movingColumn && _movedColumn == i)
                        {
                            PaintInverted3DRect(g, columnRect, backBrush);
                            movingColumnRect = columnRect;
                        }
                        else
                            Paint3DRect(g, columnRect, backBrush);
                        // The insertion bar is on the leading edge of the destination column: its
                        // left edge left to right, its right edge right to left.
                        if (movingColumn && _destinationColumnIndex == i)
                        {
                            using (Pen pen = new Pen(HeaderForeColor, 2))
                            {
                                if (isRightToLeft)
                                    g.DrawLine(pen, columnRect.Right, 0, columnRect.Right, columnRect.Height);
                                else
                                    g.DrawLine(pen, columnRect.X, 0, columnRect.X, columnRect.Height);
                            }
                        }
                        {
                            // Header content is painted inside a 2-pixel inset under its own clip,
                            // so PaintHeader cannot draw over the 3D border or neighboring
                            // headers. It is skipped when the inset is empty; a column 4 pixels
                            // wide, for example, has an inset width of 0.
                            Rectangle rect = columnRect;
                            rect.Inflate(-2, -2);
                            if (rect.Width > 0 && rect.Height > 0)
                            {
                                Region headerOldClip = g.Clip;
                                try
                                {
                                    g.IntersectClip(rect);
                                    col.PaintHeader(g,
                                                    rect,
                                                    foreBrush,
                                                    backBrush,
                                                    isRightToLeft);
                                }
                                finally
                                {
                                    g.Clip = headerOldClip;
                                }
                            }
                            // Right to left, X was already moved at the top of the loop, so only
                            // left-to-right layout advances here.
                            if (!isRightToLeft)
                                columnRect.X += col.Width;
                        }
                    }
                    // A destination equal to the column count means dropping after the last
                    // column. The bar is drawn at that column's trailing edge: one pixel left of
                    // the end position left to right, or at the last column's left edge right to
                    // left.
                    if (movingColumn && _destinationColumnIndex == count)
                    {
                        using (Pen pen = new Pen(HeaderForeColor, 2))
                        {
                            if (isRightToLeft)
                                g.DrawLine(pen, columnRect.X, 0, columnRect.X, columnRect.Height);
                            else
                                g.DrawLine(pen, columnRect.X - 1, 0, columnRect.X - 1, columnRect.Height);
                        }
                    }
                    // Draws a translucent ghost of the dragged header, shifted from its own slot
                    // by _movedColumnPos - _initialMoveColumnPos. The ghost background is the
                    // header color with its saturation changed through GenericColor. Zero
                    // saturation is first treated as 1; above 0.5 the value is multiplied by 0.33,
                    // otherwise by 3 and capped at 1. So 0.9 becomes 0.297, 0.2 becomes 0.6, and
                    // grey becomes 0.33. Both ghost brushes use alpha 50.
                    if (GetFlag(FlagMovingColumn))
                    {
                        TableColumn movedColumn = Columns[_movedColumn];
                        var backGenericColor = GenericColor.FromColor(HeaderBackColor);
                        float saturation = backGenericColor.GetColorComponent(
                            ColorComponentType.ColorGradeSaturation);
                        if (saturation == 0)
                            saturation = 1;
                        backGenericColor = backGenericColor.SetColorComponent(
                            ColorComponentType.ColorGradeSaturation, (float)(saturation > 0.5
                            ? saturation * 0.33
                            : Math.Min(saturation * 3, 1)));
                        Brush fg = new SolidBrush(Color.FromArgb(50, HeaderForeColor));
                        Brush bg = new SolidBrush(Color.FromArgb(50, backGenericColor.ToColor()));
                        try
                        {
                            Rectangle r = new Rectangle(movingColumnRect.X +
                                    _movedColumnPos - _initialMoveColumnPos,
                                0,
                                movedColumn.Width,
                                columnHeaderHeight);
                            g.FillRectangle(bg, r);

                            Region headerOldClip = g.Clip;
                            try
                            {
                                g.IntersectClip(r);
                                movedColumn.PaintHeader(g,
                                                        r,
                                                        fg,
                                                        bg,
                                                        isRightToLeft);
                            }
                            finally
                            {
                                g.Clip = headerOldClip;
                            }
                        }
                        finally
                        {
                            bg.Dispose();
                            fg.Dispose();
                        }
                    }
                    // Restores the clip saved before the header strip was clipped, so the corner
                    // below and later painting are not limited to the strip.
                    g.Clip = oldClip;
                }

                // The corner above the row headers is painted as a plain 3D header cell with no
                // content.
                if (rowHeaderWidth != 0)
                {
                    Rectangle rectRowHeader = isRightToLeft ?
                        new Rectangle(paintSize.Width - rowHeaderWidth, 0, rowHeaderWidth, columnHeaderHeight) :
                        new Rectangle(0, 0, rowHeaderWidth, columnHeaderHeight);
                    Paint3DRect(g, rectRowHeader, backBrush);
                }
            }
            finally
            {
                foreBrush.Dispose();
                backBrush.Dispose();
            }
        }

        /// <summary>
        /// Works like RowFromPosition but clamps rather than failing: a point above the first row
        /// gives 0 and a point below the last row gives RowCount - 1. With 5 rows, a point under
        /// the table gives 4.
        /// </summary>
        int ClosestRowFromPosition(int y)
        {
            y -= VisibleColumnHeaderHeight;
            int index = RowIndexFromPosition(y + VerticalOffset);
            if (index < 0)
                return 0;
            if (index >= RowCount)
                return RowCount - 1;
            return index;
        }

        /// <summary>
        /// Returns the index of the row at the Y coordinate passed in parameter.
        /// Returns -1 if no row were found at this location.
        /// </summary>
        protected int RowFromPosition(int position)
        {
            // Converts a control y value to content space by removing the column header height and
            // adding the scroll offset: header 20, offset 100 and y 45 give 125. Indexes outside 0
            // to RowCount - 1 return -1.
            position -= VisibleColumnHeaderHeight;
            int index = RowIndexFromPosition(position + VerticalOffset);
            if (index < 0)
                return -1;

            if (index >= RowCount)
                return -1;
            return index;
        }

        /// <summary>
        /// Returns the bounds of the specified row.
        /// </summary>
        public Rectangle GetRowBounds(int row)
        {
            // The bounds span the full client width, whatever the column layout; the top comes
            // from GetRowPosition.
            return new Rectangle(0,
                                 GetRowPosition(row),
                                 ClientSize.Width,
                                 GetRowHeight(row));
        }

        /// <summary>
        /// Returns the bounds of the specified column.
        /// </summary>
        public Rectangle GetColumnBounds(int column)
        {
            // Sums the widths of the preceding columns. Left to right, with widths 50 and 60, row
            // header 20 and offset 30, column 2 starts at 110 + 20 - 30 = 100. Right to left, the
            // same sum is mirrored from the client width. The column always covers the full client
            // height.
            int position = 0;
            int i;
            for (i = 0; i < column; i++)
                position += _columns[i].Width;

            int left = IsRightToLeft() ?
                ClientSize.Width - position + 1 - _columns[column].Width - (VisibleRowHeaderWidth - HorizontalOffset) :
                position + VisibleRowHeaderWidth - HorizontalOffset;

            return new Rectangle(left,
                                 0,
                                 _columns[column].Width,
                                 ClientSize.Height);
        }

        /// <summary>
        /// Returns the bounds of the specified rows.
        /// </summary>
        public Rectangle GetRowBounds(int fromIndex, int toIndex)
        {
            // Returns the union of the first and last row bounds, which also covers the rows
            // between them. When toIndex is not greater than fromIndex, only fromIndex's bounds
            // are returned.
            Rectangle rect = GetRowBounds(fromIndex);
            if (toIndex <= fromIndex)
                return rect;
            Rectangle rect2 = GetRowBounds(toIndex);
            return Rectangle.Union(rect, rect2);
        }

        /// <summary>
        /// Returns the rectangle to use for painting cell at given row and column index.
        /// The grid line width is taken into account.
        /// </summary>
        public Rectangle GetCellBounds(int rowIndex, int columnIndex)
        {
            // Horizontal placement repeats the column arithmetic used elsewhere, and the top comes
            // from GetRowPosition. With grid lines, one pixel is removed from the width and height
            // so the cell excludes its grid line: an 80 by 20 cell becomes 79 by 19.
            int position = 0;
            int i;
            for (i = 0; i < columnIndex; i++)
                position += _columns[i].Width;

            bool isRightToLeft = IsRightToLeft();

            int left = isRightToLeft ?
                ClientRectangle.Right - (VisibleRowHeaderWidth - HorizontalOffset) - position - _columns[columnIndex].Width :
                position + VisibleRowHeaderWidth - HorizontalOffset;

            int top = GetRowPosition(rowIndex);

            Rectangle cellBounds = new Rectangle(left, top, _columns[columnIndex].Width, GetRowHeight(rowIndex));
            if (GridLineStyle != GridLineStyle.None)
            {
                cellBounds.Height -= 1;
                cellBounds.Width -= 1;
            }

            return cellBounds;
        }

        /// <summary>
        /// This is the part of the column header strip that columns cover after scrolling, with
        /// width GetColumnsWidth() - HorizontalOffset. Left to right, it starts at the row header's
        /// right edge; right to left, it ends at the row header's left edge. HitTest uses it to
        /// decide whether a point is on a column header.
        /// </summary>
        Rectangle HeaderBounds
        {
            get
            {
                return IsRightToLeft()? new Rectangle(
                        ClientSize.Width - VisibleRowHeaderWidth - GetColumnsWidth() + HorizontalOffset,
                        0,
                        GetColumnsWidth() - HorizontalOffset,
                        VisibleColumnHeaderHeight) : new Rectangle(
                        VisibleRowHeaderWidth,
                        0,
                        GetColumnsWidth() - HorizontalOffset,
                        VisibleColumnHeaderHeight);
            }
        }

        /// <summary>
        /// Detects a point within 2 pixels of a row boundary, using the row under the point. Near
        /// the top of a row other than row 0, the row above is reported, because the boundary
        /// belongs to it. For example, with rowPos 60, y 61 reports index - 1. Near the bottom, the
        /// row itself is reported: rowPos 60, height 20 and y 78 give 2, so index is reported.
        /// </summary>
        bool HitTestResizeRow(Point p, out int rowIndex)
        {
            rowIndex = -1;
            int y = p.Y;
            int index = RowIndexFromPosition(y + VerticalOffset - VisibleColumnHeaderHeight);

            if (index < 0)
                return false;

            if (index >= RowCount)
                return false;

            int rowPos = GetRowPosition(index);

            if (index > 0 && y - rowPos <= 2)
            {
                rowIndex = index - 1;
                return true;
            }

            if (rowPos + GetRowHeight(index) - y <= 2)
            {
                rowIndex = index;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the column index on the specified X position.
        /// </summary>
        public int ColumnFromPoint(int x)
        {
            // Left to right, x is measured from the row header edge, so points over the row header
            // return -1; the scroll offset is then added, and column widths are summed until x is
            // left of a column's right edge. With widths 50 and 60, row header 20, offset 0 and x
            // 90, x becomes 70, which is not below 50 but is below 110, so the result is 1. Right
            // to left, the sum runs leftward from the row header. Points beyond the last column
            // return -1.
            bool rightToLeft = IsRightToLeft();
            int position;
            if (rightToLeft)
            {
                Size clientSize = ClientSize;
                if (x > clientSize.Width)
                    return -1;
                x -= HorizontalOffset;
                position = clientSize.Width - VisibleRowHeaderWidth;
            }
            else
            {
                x -= VisibleRowHeaderWidth;
                if (x < 0)
                    return -1;
                x += HorizontalOffset;
                position = 0;
            }
            TableColumnCollection columns = Columns;
            int count = columns.Count;
            for (int i = 0; i < count; i++)
            {
                if (rightToLeft)
                    position -= columns[i].Width;
                else
                    position += columns[i].Width;

                if (rightToLeft)
                {
                    if (x > position)
                        return i;
                }
                else
                {
                    if (x < position)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the same layout walk as ColumnFromPoint, but reports a hit when x is within 2
        /// pixels of any column's trailing edge, with col set to that column. It returns false at
        /// once when the column header is hidden.
        /// </summary>
        bool HitTestResizeColumn(Point p, out int col)
        {
            col = -1;

            if (VisibleColumnHeaderHeight == 0)
                return false;

            bool rightToLeft = IsRightToLeft();
            int position;
            int x = p.X;
            if (rightToLeft)
            {
                Size clientSize = ClientSize;
                if (x > clientSize.Width)
                    return false;
                x -= HorizontalOffset;
                position = clientSize.Width - VisibleRowHeaderWidth;
            }
            else
            {
                x -= VisibleRowHeaderWidth;
                if (x < 0)
                    return false;
                x += HorizontalOffset;
                position = 0;
            }

            TableColumnCollection columns = Columns;
            int count = columns.Count;
            for (int i = 0; i < count; i++)
            {
                if (rightToLeft)
                    position -= columns[i].Width;
                else
                    position += columns[i].Width;
                col = i;
                if (Math.Abs(x - position) <= 2)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only for a point inside the client area, below the column header, and within the
        /// row header strip on the side used by the current layout. A hidden row header (width 0)
        /// never matches.
        /// </summary>
        bool HitTestRowHeaders(Point p)
        {
            if (VisibleRowHeaderWidth == 0)
                return false;

            if (!ClientRectangle.Contains(p))
                return false;

            if (p.Y <= VisibleColumnHeaderHeight)
                return false;
            if(IsRightToLeft())
            {
                if (p.X <= ClientSize.Width - VisibleRowHeaderWidth)
                    return false;
            }
            else
            {
                if(p.X >= VisibleRowHeaderWidth)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns information about what is at a particular location.
        /// </summary>
        public HitTestInfo HitTest(Point point)
        {
            // Tests in a fixed order. Column headers come first, and only when they are visible
            // and the point lies in HeaderBounds; there a resize edge wins over the header itself.
            // Row headers come next, again with resize first; RowHeader is set only when a row
            // lies under the point. Everything else is a Cell only when both a column and a row
            // are found, and otherwise stays None.
            HitTestInfo result = new HitTestInfo();
            result.type = HitTestType.None;

            int col;
            if (ColumnHeadersVisible)
            {
                if (HeaderBounds.Contains(point))
                {
                    if (HitTestResizeColumn(point, out col))
                        result.type = HitTestType.ColumnResize;
                    else
                    {
                        result.type = HitTestType.ColumnHeader;
                        col = ColumnFromPoint(point.X);
                    }
                    result.column = col;
                    return result;
                }
            }

            int row;

            if (HitTestRowHeaders(point))
            {
                row = -1;
                if (HitTestResizeRow(point, out row))
                    result.type = HitTestType.RowResize;
                else
                {
                    row = RowFromPosition(point.Y);
                    if (row != -1)
                        result.type = HitTestType.RowHeader;
                }
                result.row = row;
            }
            else
            {
                col = ColumnFromPoint(point.X);
                if (col != -1)
                {
                    row = RowFromPosition(point.Y);
                    if (row != -1)
                    {
                        result.type = HitTestType.Cell;
                        result.row = row;
                        result.column = col;
                    }
                }
            }

            return result;
        }
        #region QueryNewRow
        /// <summary>
        /// Fired to get a new row to add.
        /// </summary>
        [Category("Behavior")]
        [Description("Event fired to create a new row.")]
        public event EventHandler QueryNewRow
        {
            add
            {
                // Handlers are stored in the control's Events list under the EventQueryNewRow key,
                // and OnQueryNewRow raises them through FireEvent.
                Events.AddHandler(TreeTable.EventQueryNewRow, value);
            }
            remove
            {
                Events.RemoveHandler(TreeTable.EventQueryNewRow, value);
            }
        }

        /// <summary>
        /// Fired when a new row must be added.
        /// </summary>
        protected virtual void OnQueryNewRow(EventArgs args)
        {
            FireEvent(TreeTable.EventQueryNewRow, args);
        }
        #endregion
        #region EditingNavigation
        /// <summary>
        /// Indicates whether the current cell and selection should be moved after
        /// validating a cell being edited.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether the current cell and selection should be moved after validating a cell being edited.")]
        [Localizable(true)]
        public bool EditingNavigation
        {
            get
            {
                return _editingNavigation;
            }
            set
            {
                // The changed event is raised only when the value actually changes, so setting the
                // same value again fires nothing.
                if (_editingNavigation != value)
                {
                    _editingNavigation = value;
                    OnEditingNavigationChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="EditingNavigation"/> property is changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the EditingNavigation property is changed on the control.")]
        public event EventHandler EditingNavigationChanged
        {
            add
            {
                // Stored under its own key in the Events list and raised by
                // OnEditingNavigationChanged.
                Events.AddHandler(TreeTable.EventEditingNavigationChanged, value);
            }
            remove
            {
                Events.RemoveHandler(TreeTable.EventEditingNavigationChanged, value);
            }
        }

        /// <summary>
        /// Occurs when the value of property <see cref="EditingNavigation"/> changes.
        /// </summary>
        protected virtual void OnEditingNavigationChanged(EventArgs args)
        {
            FireEvent(TreeTable.EventEditingNavigationChanged, args);
        }
        #endregion
        #region EditingRow, EditingColumn
        /// <summary>
        /// The column index of the field that is being edited. Only valid
        /// when method <see cref="IsEditing"/> returns <c>true</c>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int EditingColumn
        {
            get
            {
                return _editingColumn;
            }
        }

        /// <summary>
        /// The row index of the field that is being edited. Only valid
        /// when method <see cref="IsEditing"/> returns <c>true</c>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int EditingRow
        {
            get
            {
                return _editingRow;
            }
        }

        /// <summary>
        /// Both indexes are set together; PaintGrid compares them with each row and column only
        /// while IsEditing is true.
        /// </summary>
        void SetEditingCell(int row, int col)
        {
            _editingRow = row;
            _editingColumn = col;
        }
        #endregion
        #region CellEditor
        /// <summary>
        /// IsEditing depends only on this field being non-null, so assigning null here ends editing
        /// for painting, including the selection-color exception in PaintGrid.
        /// </summary>
        ITreeTableCellEditor CellEditor
        {
            get
            {
                return _cellEditor;
            }
            set
            {
                _cellEditor = value;
            }
        }

        /// <summary>
        /// Returns <c>true</c> when a cell is being edited.
        /// </summary>
        public bool IsEditing()
        {
            return _cellEditor != null;
        }

        /// <summary>
        /// Use this method to edit the cell at the specified location.
        /// </summary>
        /// <returns><c>true</c> if the cell was edited successfully.</returns>
        public bool EditCell(int row, int col)
        {
            // Delegates to the three-argument overload with null as the third argument.
            return EditCell(row, col, null);
        }
        #endregion EditCell
        #region BeginEdit
        /// <summary>
        /// Occurs when the table starts editing a cell.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the table starts editing a cell.")]
        public event EventHandler BeginEdit
        {
            add
            {
                // Stored under the EventBeginEdit key and raised through FireEvent by OnBeginEdit.
                Events.AddHandler(TreeTable.EventBeginEdit, value);
            }
            remove
            {
                Events.RemoveHandler(TreeTable.EventBeginEdit, value);
            }
        }

        /// <summary>
        /// Called before the table starts editing a cell.
        /// </summary>
        protected virtual void OnBeginEdit(EventArgs args)
        {
            // Raises every BeginEdit handler through FireEvent; derived classes that override this
            // should call the base method to keep the event firing.
            FireEvent(TreeTable.EventBeginEdit, args);
        }
        #endregion
    }
}
