using System;
using System.Drawing;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{

  /// <summary>
  /// Provides data for the <see cref="GanttSheet.DrawBarStyle">GanttSheet.DrawBarStyle</see> event.
  /// </summary>
  /// <overviewdoc>
  /// This event occurs as needed to enable custom drawing for activity bars.
  /// </overviewdoc>
  /// <seealso cref="GanttSheet.DrawBarStyle">GanttSheet.DrawBarStyle</seealso>
  /// <seealso cref="GanttSheet.StyleRenderer">GanttSheet.StyleRenderer</seealso>
  public class DrawBarStyleEventArgs : System.EventArgs
  {
    /// <summary>
    /// Instances are reused: Initialize fills the fields per bar and Clean drops the references
    /// afterwards.
    /// </summary>
    Graphics g;
    ActivityBarStyle bs;
    ActivityBarStyle.ActivityBarStylePaintContext c;
    RectangleF clip;
    bool selected;
    bool isRightToLeft;

    internal DrawBarStyleEventArgs()
    {
    }

    internal void Initialize(Graphics g,
      ActivityBarStyle barStyle,
      ActivityBarStyle.ActivityBarStylePaintContext context)
    {
      // The context is not checked for null, but it is dereferenced at once below to read the
      // selection and layout direction.
      if (g == null)
      {
        throw new ArgumentNullException("g");
      }
      if (barStyle == null)
      {
        throw new ArgumentNullException("barStyle");
      }
      this.g = g;
      this.bs = barStyle;
      this.c = context;
      this.clip = g.ClipBounds;
      // Grown by one unit so bars that only touch the clip edge still count as visible in the draw
      // checks.
      clip.Inflate(new SizeF(1, 1)); // do not test if the activity bar is visible: could be just adjacent
      this.selected = c.GanttSheet.RowController.IsSelected(c.RowIndex);
      this.isRightToLeft = c.GanttSheet.IsRightToLeft();
    }

    internal void Clean()
    {
      g = null;
      bs = null;
      c = null;
    }

    /// <summary>
    /// Gets the graphics object on which to paint.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return g;
      }
    }

    /// <summary>
    /// Gets the activity bar style.
    /// </summary>
    public ActivityBarStyle ActivityBarStyle
    {
      get
      {
        return bs;
      }
    }

    /// <summary>
    /// Gets the context of the rendering.
    /// </summary>
    public ActivityBarStyle.ActivityBarStylePaintContext Context
    {
      get
      {
        return c;
      }
    }

    /// <summary>
    /// Indicates whether the row is selected.
    /// </summary>
    public bool IsRowSelected
    {
      get
      {
        return selected;        
      }
    }

    /// <summary>
    /// The bounds of the bar in virtual coordinates.
    /// </summary>
    public RectangleF BarBounds
    {
      get
      {
        RectangleF bar = c.barBounds;
        // An even height is made odd so the symbols centred on the bar ends line up with a middle
        // pixel, e.g. 10 becomes 9.
        if (bar.Height % 2 == 0)
          bar.Height -= 1;
        return bar;
      }
    }

    /// <summary>
    /// The bounds of the start symbol in virtual coordinates.
    /// </summary>
    public RectangleF StartSymbolBounds
    {
      get
      {
        RectangleF bar = BarBounds;
        // Square symbols the size of the bar height, centred on the bar's start edge; in
        // right-to-left layout the start is the right edge.
        return !isRightToLeft ? 
          new RectangleF(bar.X - bar.Height / 2, bar.Y, bar.Height, bar.Height) :
          new RectangleF(bar.Right - bar.Height / 2, bar.Y, bar.Height, bar.Height);
      }
    }

    /// <summary>
    /// The bounds of the end symbol in virtual coordinates.
    /// </summary>
    public RectangleF EndSymbolBounds
    {
      get
      {
        RectangleF bar = BarBounds;
        return isRightToLeft ? 
          new RectangleF(bar.X - bar.Height / 2, bar.Y, bar.Height, bar.Height) :
          new RectangleF(bar.Right - bar.Height / 2, bar.Y, bar.Height, bar.Height);
      }
    }

    /// <summary>
    /// Draws the activity bar style.
    /// </summary>
    public void DrawBarStyle()
    {
      bs.Paint(g, c);
    }

    /// <summary>
    /// Draws the bar.
    /// </summary>
    public void DrawBar()
    {
      RectangleF bar = BarBounds;
      // Only the horizontal overlap with the clip is checked; rows are already placed vertically.
      if (bar.X <= clip.Right && bar.Right >= clip.X)
      {
        bs.Bar.Paint(g, c.activity, bar);
      }
    }
                                
    /// <summary>
    /// Draws the start symbol.
    /// </summary>
    public void DrawStartSymbol()
    {
      RectangleF symbol = StartSymbolBounds;
      if (symbol.X <= clip.Right && symbol.Right >= clip.X)
      {
        bs.StartSymbol.Paint(g, DrawUtil.CropRectangle(symbol), c.BackgroundBrush);
      }
    }
                                
    /// <summary>
    /// Draws the end symbol.
    /// </summary>
    public void DrawEndSymbol()
    {
      RectangleF symbol = EndSymbolBounds;
      if (symbol.X <= clip.Right && symbol.Right >= clip.X)
      {
        bs.EndSymbol.Paint(g, DrawUtil.CropRectangle(symbol), c.BackgroundBrush);
      }
    }

    /// <summary>
    /// Draws the left text label using the default settings.
    /// </summary>
    public void DrawLeftText()
    {
      DrawLeftText(null, null);
    }

    /// <summary>
    /// Draws the right text label using the default settings.
    /// </summary>
    public void DrawRightText()
    {
      DrawRightText(null, null);
    }

    /// <summary>
    /// Draws the top text label using the default settings.
    /// </summary>
    public void DrawTopText()
    {
      DrawTopText(null, null);
    }

    /// <summary>
    /// Draws the bottom text label using the default settings.
    /// </summary>
    public void DrawBottomText()
    {
      DrawBottomText(null, null);
    }

    /// <summary>
    /// Draws the inside text label using the default settings.
    /// </summary>
    public void DrawInsideText()
    {
      DrawInsideText(null, null);
    }

    /// <summary>
    /// Draws the left text label using a custom font and color. 
    /// </summary>
    /// <param name="font">The font. If null, the default is used.</param>
    /// <param name="brush">The brush. If null, the default brush is used.</param>
    public void DrawLeftText(Font font, Brush brush)
    {
      bs.PaintLeftOrRightText(g, c, true, font, brush, clip, isRightToLeft, selected);
    }

    /// <summary>
    /// Draws the right text label using a custom font and color.
    /// </summary>
    /// <param name="font">The font. If null, the default is used.</param>
    /// <param name="brush">The brush. If null, the default brush is used.</param>
    public void DrawRightText(Font font, Brush brush)
    {
      bs.PaintLeftOrRightText(g, c, false, font, brush, clip, isRightToLeft, selected);
    }

    /// <summary>
    /// Draws the top text label using a custom font and color.
    /// </summary>
    /// <param name="font">The font. If null, the default is used.</param>
    /// <param name="brush">The brush. If null, the default brush is used.</param>
    public void DrawTopText(Font font, Brush brush)
    {
      bs.PaintTopOrBottomText(g, c, true, font, brush, clip, isRightToLeft, selected);
    }

    /// <summary>
    /// Draws the bottom text label using a custom font and color. 
    /// </summary>
    /// <param name="font">The font. If null, the default is used.</param>
    /// <param name="brush">The brush. If null, the default brush is used.</param>
    public void DrawBottomText(Font font, Brush brush)
    {
      bs.PaintTopOrBottomText(g, c, false, font, brush, clip, isRightToLeft, selected);
    }

    /// <summary>
    /// Draws the inside text label using a custom font and color.
    /// </summary>
    /// <param name="font">The font. If null, the default is used.</param>
    /// <param name="brush">The brush. If null, the default brush is used.</param>
    public void DrawInsideText(Font font, Brush brush)
    {
      bs.PaintInsideText(g, c, font, brush, clip, isRightToLeft, selected);
    }

  }
}
