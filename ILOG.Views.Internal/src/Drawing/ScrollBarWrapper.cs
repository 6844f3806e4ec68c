using System;
using System.Windows.Forms;
using System.Drawing;

namespace ILOG.Views.Internal.Drawing
{
  /// <summary>
  /// A wrapper to use ScrollBar as a regular control. 
  /// </summary>
  public partial class ScrollBarWrapper : IDisposable
  {
    // Public Methods ////////////////////////////////////////////////////

    /// <summary>
    /// Construct a wrapper for the scroll bar given in parameter.
    /// </summary>
    /// <param name="sb">Scroll bar.</param>
    public ScrollBarWrapper(ScrollBar sb)
    {
      if(sb == null)
        throw new ArgumentNullException("sb");

      // The wrapper does not own the scroll bar: Dispose only drops this reference and never
      // disposes sb. Every other member needs the reference, so the wrapper must not be used after
      // Dispose.
      _sb = sb;
    }

    /// <summary>
    /// Finalize the object.
    /// </summary>
    ~ScrollBarWrapper()
    {
      Dispose(false);
    }

    /// <summary>
    /// Implements IDisposable.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose the object and release all it references.
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      _sb = null;
    }

    /// <summary>
    /// Paints the control by calling Paint function with the correct point.
    /// </summary>
    /// <param name="g" type="System.Drawing.Graphics">
    ///   <para>
    ///     Drawing context in which the control is going to be drawn.
    ///   </para>
    /// </param>
    public void Paint(Graphics g)
    {
      Paint(g, new Point(0, 0));
    }
    
    /// <summary>
    /// Paints the control in the graphic context given at the location given.
    /// </summary>
    /// <param name="g" type="System.Drawing.Graphics">
    ///   <para>
    ///     Drawing context in which the control is going to be drawn.
    ///   </para>
    /// </param>
    /// <param name="p" type="System.Drawing.Point">
    ///   <para>
    ///     Location of the control in the graphic context.
    ///   </para>
    /// </param>
    public void Paint(Graphics g, Point p)
    {
      // The theme handle lives for this paint only. A zero handle makes the helpers fall back to
      // ControlPaint drawing.
      _theme = DrawUtil.OpenThemeData("Scrollbar"); // == VSCLASS_SCROLLBAR;

      try
      {
        Rectangle topOrLeft, middle, sliderRect, bottomOrRight;
        ComputeBBox(out topOrLeft, out middle, out sliderRect, out bottomOrRight);

        // The rectangles from ComputeBBox are shifted by p for drawing only.
        topOrLeft.Offset(p);
        middle.Offset(p);
        sliderRect.Offset(p);
        bottomOrRight.Offset(p);

        // The track is painted first so that the arrows and the thumb are drawn over it.
        PaintTrack(g, middle);

        PaintArrow(g, topOrLeft, true);
        PaintArrow(g, bottomOrRight, false);

        PaintSlider(g, sliderRect);
      }
      finally
      {
        if (_theme != IntPtr.Zero)
        {
          DrawUtil.CloseThemeData(_theme);
          _theme = IntPtr.Zero;
        }
      }
    }

    /// <summary>
    /// Returns a value of enum <see cref="System.Windows.Forms.ScrollEventType"/> indicating
    /// which portion of the scroll
    /// bar is at the position in the parameter.
    /// </summary>
    /// <param name="pt" type="System.Drawing.Point">
    ///   <para>
    ///     Position.
    ///   </para>
    /// </param>
    /// <returns type="System.Windows.Forms.ScrollEventType">
    ///   <para>
    ///     the portion of the scroll bar which is at the position pt.
    ///   </para>
    /// </returns>
    public ScrollEventType HitTest(Point pt)
    {
      Rectangle topOrLeft, middle, sliderRect, bottomOrRight;
      // These rectangles are not shifted, so pt must be in the scroll bar's own coordinates
      // whatever p was used in Paint.
      ComputeBBox(out topOrLeft, out middle, out sliderRect, out bottomOrRight);

      if(topOrLeft.Contains(pt))
       return ScrollEventType.SmallDecrement;

      if(bottomOrRight.Contains(pt))
        return ScrollEventType.SmallIncrement;

      // The thumb is tested before the track, so a point on both counts as ThumbTrack.
      if(sliderRect.Contains(pt))
        return ScrollEventType.ThumbTrack;

      if(middle.Contains(pt))
      {
        // A track click before the thumb pages down and any other track click pages up; the scroll
        // bar type picks the axis.
        if((_sb is HScrollBar && pt.X < sliderRect.X) ||
           (_sb is VScrollBar && pt.Y < sliderRect.Y))
          return ScrollEventType.LargeDecrement;
        else
          return ScrollEventType.LargeIncrement;
      }

      // EndScroll means the point lies outside every part.
      return ScrollEventType.EndScroll;
    }

    /// <summary>
    /// Reacts to  mouse click at given point.
    /// </summary>
    /// <param name="pt" type="System.Drawing.Point">
    ///   <para>
    ///     Position where a click occured.
    ///   </para>
    /// </param>
    public void OnClick(Point pt)
    {
      // ThumbTrack and EndScroll leave the value unchanged, since dragging the thumb is not
      // handled here.
      switch(HitTest(pt))
      {
        case ScrollEventType.SmallDecrement:
          _sb.Value = Math.Max(_sb.Minimum, _sb.Value - _sb.SmallChange);
          break;
        case ScrollEventType.SmallIncrement:
          // Maximum - LargeChange + 1 is the highest value a user can scroll to: with Maximum 100
          // and LargeChange 10, increments stop at 91.
          _sb.Value = Math.Min(_sb.Maximum - _sb.LargeChange + 1,
                               _sb.Value + _sb.SmallChange);
          break;
        case ScrollEventType.LargeDecrement:
          _sb.Value = Math.Max(_sb.Minimum, _sb.Value - _sb.LargeChange);
          break;
        case ScrollEventType.LargeIncrement:
          _sb.Value = Math.Min(_sb.Maximum - _sb.LargeChange + 1,
                               _sb.Value + _sb.LargeChange);
          break;
      }
    }

    // Private Methods ///////////////////////////////////////////////////

    private void PaintArrow(Graphics g, Rectangle rect, bool topOrLeft)
    {
      if(rect.Width == 0 || rect.Height == 0)
        return;

      if (_theme != IntPtr.Zero)
      {
        int state = _sb.Enabled ? 
          topOrLeft ?
            (_sb is HScrollBar ? 9 : 1) : // = ABS_LEFTNORMAL : ABS_UPNORMAL
            (_sb is HScrollBar ? 13 : 5) : // = ABS_RIGHTNORMAL : ABS_DOWNNORMAL
          topOrLeft ? 
            (_sb is HScrollBar ? 12 : 4) : // = ABS_LEFTDISABLED : ABS_UPDISABLED
            (_sb is HScrollBar ? 16 : 8); // = ABS_RIGHTDISABLED : ABS_DOWNDISABLED
        DrawUtil.DrawThemeBackground(g, _theme, 1, state, rect); // 1 = SBP_ARROWBTN
      }
      else
      {
        ScrollButton scrollButton = (topOrLeft) ? 
          (_sb is HScrollBar ? ScrollButton.Left : ScrollButton.Up) : 
          (_sb is HScrollBar ? ScrollButton.Right : ScrollButton.Down);
        ButtonState state = ((_sb.Enabled) ?
                             ButtonState.Normal :
                             ButtonState.Inactive);

        ControlPaint.DrawScrollButton(g, rect, scrollButton, state);
      }
    }
    
    private void PaintSlider(Graphics g, Rectangle rect)
    {
      if(rect.Width == 0 || rect.Height == 0)
        return;

      if (_theme != IntPtr.Zero)
      {
        int part = (_sb is HScrollBar) ? 2 /* = SBP_THUMBBTNHORZ*/ : 3; // = SBP_THUMBBTNVERT
        int state = _sb.Enabled ? 1 : 4; // = SCRBS_NORMAL & SCRBS_DISABLED
        DrawUtil.DrawThemeBackground(g, _theme, part, state, rect);
      }
      else
      {
        ControlPaint.DrawButton(g, rect, System.Windows.Forms.ButtonState.Normal);
      }
    }

    private void PaintTrack(Graphics g, Rectangle rect)
    {
      if(rect.Width == 0 || rect.Height == 0)
        return;

      if (_theme != IntPtr.Zero)
      {
        int part = (_sb is HScrollBar) ? 4 : 6; // = SBP_LOWERTRACKHORZ : SBP_LOWERTRACKVERT
        int state = _sb.Enabled ? 1 : 4; // = SCRBS_NORMAL & SCRBS_DISABLED
        DrawUtil.DrawThemeBackground(g, _theme, part, state, rect);
      }
      else
        g.FillRectangle(SystemBrushes.ControlLightLight, rect);
    }
    
    private static readonly int SCROLLBAR_MIN_SLIDER_SIZE = 8;
    private ScrollBar           _sb;
    private IntPtr              _theme = IntPtr.Zero;
  }
}
