namespace ILOG.Views.Windows.Forms {
  using System;
  using ILOG.Views;
  
  /// <summary>
  /// Contains event data for the 
  /// ILOG.Views.Windows.Form.DrawColumnCell or
  /// ILOG.Views.Windows.Form.DrawFixedColumnCell events.
  /// </summary>
 public class DrawTableCellEventArgs
    : System.EventArgs
  {
    /// <summary>
    /// Instances are reused: Initialize fills these fields for each cell and Clean drops the
    /// references afterwards, so a handler must not keep the event args or its objects beyond the
    /// call.
    /// </summary>
    System.Drawing.Brush _backBrush;
    System.Drawing.Brush _foreBrush;
    System.Drawing.Font _font;
    System.Drawing.Graphics _graphics;
    TreeTable _treeTable;
    int _column;
    int _row;
    System.Drawing.Rectangle _bounds;
    bool _rightToLeft;

    /// <summary>
    /// Internal so only the table creates these, one instance being refilled for successive cells
    /// rather than allocated per cell.
    /// </summary>
    internal DrawTableCellEventArgs()
    {
    }

    internal void Initialize(System.Drawing.Graphics g,
                             TreeTable treeTable,
                             int row,
                             int column,
                             System.Drawing.Rectangle bounds,
                             System.Drawing.Brush backBrush,
                             System.Drawing.Brush foreBrush,
                             System.Drawing.Font font,
                             bool rightToLeft)
    {
      // Graphics and table are required because DrawCell and the focus methods dereference them;
      // brushes and font may be null and are passed through as given.
      if (g == null)
        throw new System.ArgumentNullException("g");
      if (treeTable == null)
        throw new System.ArgumentNullException("treeTable");
      _graphics = g;
      _treeTable = treeTable;
      _row = row;
      _column = column;
      _bounds = bounds;
      _backBrush = backBrush;
      _foreBrush = foreBrush;
      _font = font;
      _rightToLeft = rightToLeft;
    }

    /// <summary>
    /// Releases the graphics, table, brushes and font so a reused instance keeps no stale drawing
    /// objects alive; row, column, bounds and direction keep their last values.
    /// </summary>
    internal void Clean()
    {
      _graphics = null;
      _treeTable = null;
      _backBrush = null;
      _foreBrush = null;
      _font = null;
    }
    
    /// <summary>
    /// Returns the graphics context used for drawing.
    /// </summary>
    /// <remarks>
    /// Use this graphics object in your event handler to draw your
    /// content. You may not use this graphics context outside the
    /// event handler where you use it.
    /// </remarks>
    public System.Drawing.Graphics Graphics
    {
      get
      {
        return _graphics;
      }
    }

     /// <summary>
    /// Specifies the table from which this event originated.
    /// </summary>
    public TreeTable TreeTable
    {
      get
      {
        return _treeTable;
      }
    }

     /// <summary>
    /// Specifies the row of the cell that is being drawn.
    /// </summary>
    public int Row
    {
      get
      {
        return _row;
      }
    }

     /// <summary>
    /// Specifies the column of the cell that is being drawn.
    /// </summary>
    public int Column
    {
      get
      {
        return _column;
      }
    }

    /// <summary>
    /// Specifies the cell rectangle for the cell that is being drawn.
    /// </summary>
    public System.Drawing.Rectangle Bounds
    {
      get
      {
       return _bounds;
      }
    }

    /// <summary>
    /// Brush used to fill the cell background.
    /// </summary>
    public System.Drawing.Brush BackBrush
    {
      get
      {
        return _backBrush;
      }
    }

    /// <summary>
    /// Brush used to write texts in the cell.
    /// </summary>
    public System.Drawing.Brush ForeBrush
    {
      get
      {
        return _foreBrush;
      }
    }

    /// <summary>
    /// Font used to display texts in the cell.
    /// </summary>
    public System.Drawing.Font Font
    {
      get
      {
        return _font;
      }
    }

    /// <summary>
    /// True if the cell is drawn right-to-left.
    /// </summary>
    public bool IsRightToLeft
    {
      get
      {
        return _rightToLeft;
      }
    }
    
    /// <summary>
    /// Draws the cell contents, filling the background rectangle.
    /// </summary>
    public void DrawCell()
    {
      // Paints with the default bounds, brushes and font supplied by the table for this cell.
      DrawCell(_bounds, _backBrush, _foreBrush, _font);
    }

    /// <summary>
    /// Draws the cell using custom brushes and font.
    /// </summary>
    /// <param name="bounds">The area of the cell where its content should be drawn.</param>
    /// <param name="backBrush">Background brush to draw the background.</param>
    /// <param name="foreBrush">Foreground brush to draw the texts or images.</param>
    /// <param name="font">Font to draw texts.</param>
    public void DrawCell(System.Drawing.Rectangle bounds,
                         System.Drawing.Brush backBrush,
                         System.Drawing.Brush foreBrush,
                         System.Drawing.Font font)
    {
      // The column at the stored index paints the cell, so the column index must still be valid in
      // the table's Columns collection when a handler calls this.
      _treeTable.Columns[_column].Paint(_graphics,
                                        bounds,
                                        _row,
                                        backBrush,
                                        foreBrush,
                                        font,
                                        _rightToLeft);
    }
    
    /// <summary>
    /// Draws the focus rectangle using the colors of the table.
    /// </summary>
    /// <remarks>
    /// This method calls the
    /// TreeTable.DrawFocusRectangle
    /// method taking into account the selection state of the cell (cell is
    /// selected or not). The focus rectangle is computed from the cell
    /// bounds, with one pixel offset for the grid lines if any.
    /// </remarks>
    public void DrawFocusRectangle()
    {
      // Works on a copy of the bounds so the rectangle exposed through Bounds stays unchanged.
      System.Drawing.Rectangle bounds = this._bounds;
      // With grid lines the frame shrinks by one pixel so it stays inside the line. In
      // right-to-left layout X also moves right by one, so a cell at X 10 and width 50 gets a
      // frame at X 11 and width 49.
      if (this._treeTable.GridLineStyle != ILOG.Views.Windows.Forms.GridLineStyle.None)
      {
        bounds.Width -= 1;
        bounds.Height -= 1;
        if (this.IsRightToLeft)
          bounds.X += 1;
      }
      // Selection is checked per row, so every cell of a selected row uses the selection colors.
      bool selected = _treeTable.IsSelected(_row);
      // The colors are crossed over on purpose: a selected cell draws with selection back color as
      // foreground and selection fore color as background, so the frame contrasts with the
      // highlight.
      System.Drawing.Color foreColor = (selected ? _treeTable.SelectionBackColor : _treeTable.ForeColor);
      System.Drawing.Color backColor = (selected ? _treeTable.SelectionForeColor : _treeTable.BackColor);
      DrawFocusRectangle(bounds, backColor, foreColor);
    }

    /// <summary>
    /// Draws the focus rectangle in a custom area and with
    /// custom colors.
    /// </summary>
    /// <param name="bounds">The rectangle where the focus rectangle will be
    /// drawn. This rectangle may have a different size than the specified
    /// DrawTableCellEventArgs.Bounds.</param>
    /// <param name="backColor">Background color of the focus rectangle.</param>
    /// <param name="foreColor">Foreground color of the focus rectangle.</param>
    /// <remarks>
    /// This method calls the
    /// TreeTable.DrawFocusRectangle
    /// method to draw the focus rectangle.
    /// </remarks>
    public void DrawFocusRectangle(System.Drawing.Rectangle bounds,
                                   System.Drawing.Color backColor,
                                   System.Drawing.Color foreColor)
    {
      // Argument order differs from this method's own signature: foreColor is passed before
      // backColor.
      TreeTable.DrawFocusRectangle(_graphics,
                                   bounds,
                                   foreColor,
                                   backColor);
    }

    /// <summary>
    /// Tests whether the focus rectangle should be drawn according to the
    /// current row, column and the focus state of the table.
    /// </summary>
    /// <returns>True if the focus rectangle should be painted according
    /// to specification.</returns>
    public bool ShouldDrawFocusRectangle()
    {
      // Only the current cell of a focused table gets the frame; any other cell returns false.
      return (_treeTable.IsTableFocused && _row == _treeTable.CurrentRow && _column == _treeTable.CurrentColumn);
    }
  }
}
