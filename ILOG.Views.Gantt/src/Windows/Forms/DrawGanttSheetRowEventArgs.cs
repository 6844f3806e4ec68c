namespace ILOG.Views.Gantt.Windows.Forms {
  using System.Drawing;
  using System;

  /// <summary>
  /// The event that occurs when a row needs to be painted
  /// in a GanttSheet.
  /// </summary>
  public class DrawGanttSheetRowEventArgs : EventArgs {
    Brush _backBrush;
    Brush _foreBrush;
    Font _font;
    Graphics _graphics;
    GanttSheet _sheet;
    int _row;
    Rectangle _bounds;
    bool _paintBackground;
    bool _rightToLeft;
    bool _selected;
    /// <summary>
    /// A single instance is reused across paints. Initialize fills it before each row, and Clean
    /// drops its references afterwards.
    /// </summary>
    internal DrawGanttSheetRowEventArgs() {
    }

    internal void Initialize(Graphics g,
        GanttSheet sheet,
        int row,
        Rectangle bounds,
        Brush backBrush,
        Brush foreBrush,
        Font font,
        bool paintBackground,
        bool rightToLeft) {
      if (g == null) {
        throw new ArgumentNullException("g");
      }
      if (sheet == null) {
        throw new ArgumentNullException("sheet");
      }
      _graphics = g;
      _sheet = sheet;
      _row = row;
      _bounds = bounds;
      _backBrush = backBrush;
      _foreBrush = foreBrush;
      _font = font;
      _paintBackground = paintBackground;
      _rightToLeft = rightToLeft;
      // Selection is read once here. IsRowSelected does not follow selection changes made while
      // the row is being drawn.
      _selected = sheet.RowController.IsSelected(_row);
    }

    /// <summary>
    /// Graphics, sheet, brushes and font are released so that the reused instance holds no paint
    /// objects between paints. Row, bounds and flags keep their last values.
    /// </summary>
    internal void Clean() {
      _graphics = null;
      _sheet = null;
      _backBrush = null;
      _foreBrush = null;
      _font = null;
    }

    /// <summary>
    /// Gets the Graphics object to paint the row.
    /// </summary>
    public Graphics Graphics {
      get {
        return _graphics;
      }
    }

    /// <summary>
    /// Gets the GanttSheet that is under paint.
    /// </summary>
    public GanttSheet GanttSheet {
      get {
        return _sheet;
      }
    }

    /// <summary>
    /// Gets the row whose mapped row displays
    /// the row data.
    /// </summary>
    public int Row {
      get {
        return _row;
      }
    }

    /// <summary>
    /// Gets the bounds of the area where to paint the row.
    /// </summary>
    public Rectangle Bounds {
      get {
        return _bounds;
      }
    }
    /// <summary>
    /// Gets the color with which to paint the background
    /// of the row. 
    /// </summary>
    public Brush BackBrush {
      get {
        return _backBrush;
      }
    }

    /// <summary>
    /// Gets the color with which to paint the foreground
    /// of the row.
    /// </summary>
    public Brush ForeBrush {
      get {
        return _foreBrush;
      }
    }

    /// <summary>
    /// Gets the font to use for the text in the row. This
    /// font must not be disposed.
    /// </summary>
    public Font Font {
      get {
        return _font;
      }
    }

    /// <summary>
    /// Gets if the text in the row must be printed
    /// from right to left.
    /// </summary>
    public bool IsRightToLeft {
      get {
        return _rightToLeft;
      }
    }

    /// <summary>
    /// Gets a boolean that  indicates whether the sheet paints
    /// background of the row. 
    /// </summary>
    public bool IsPaintingBackground {
      get {
        return _paintBackground;
      }
    }

    /// <summary>
    /// Gets whether the given row is selected.
    /// </summary>
    public bool IsRowSelected {
      get {
        return _selected;
      }
    }

    /// <summary>
    /// Draws with the values supplied by the sheet.
    /// </summary>
    public void DrawRow() {
      this.DrawRow(_bounds, _backBrush, _foreBrush, _font);
    }

    public void DrawRow(Rectangle bounds,
                        Brush backBrush,
                        Brush foreBrush, 
                        Font font) {
      // In background mode only the background is painted, and a null brush paints nothing.
      // Otherwise the sheet paints the row's content with the given font and brushes.
      if (IsPaintingBackground) {
        if (backBrush != null)
          _sheet.PaintRowBackground(_graphics, _row, bounds, backBrush);
      }
      else
        _sheet.PaintRow(_graphics, _row, bounds, font, foreBrush, backBrush, _rightToLeft);
    }
  }
}
