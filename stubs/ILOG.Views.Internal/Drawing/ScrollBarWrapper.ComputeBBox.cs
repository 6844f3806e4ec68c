// Stand-in for the missing half of ILOG's ScrollBarWrapper (ILOG.Views.Internal/src/Drawing/ScrollBarWrapper.cs):
// ComputeBBox, which Paint and HitTest call to lay out the wrapped scroll bar's two arrow
// buttons, its track and its thumb, in the scroll bar's own coordinates.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Internal.Drawing
{
  public partial class ScrollBarWrapper
  {
    private void ComputeBBox(out Rectangle topOrLeft, out Rectangle middle,
                             out Rectangle sliderRect, out Rectangle bottomOrRight)
    {
      bool horizontal = _sb is HScrollBar;
      int length = horizontal ? _sb.Width : _sb.Height;
      int thickness = horizontal ? _sb.Height : _sb.Width;

      // The arrows keep their system size and share the length when the bar is shorter than both.
      int arrow = horizontal ? SystemInformation.HorizontalScrollBarArrowWidth
                             : SystemInformation.VerticalScrollBarArrowHeight;
      if (2 * arrow > length)
        arrow = length / 2;
      int track = Math.Max(0, length - 2 * arrow);

      // The thumb covers the share of the range that one page shows, and is left out when it
      // does not fit in the track.
      int range = _sb.Maximum - _sb.Minimum + 1;
      int slider = 0, sliderPos = 0;
      if (range > 0 && _sb.LargeChange < range && track > 0)
      {
        slider = Math.Max(SCROLLBAR_MIN_SLIDER_SIZE, (int)((long)track * _sb.LargeChange / range));
        if (slider > track)
          slider = 0;
        else
        {
          int scrollable = range - _sb.LargeChange;
          int offset = Math.Max(0, Math.Min(scrollable, _sb.Value - _sb.Minimum));
          sliderPos = (scrollable <= 0) ? 0 : (int)((long)(track - slider) * offset / scrollable);
        }
      }

      if (horizontal)
      {
        topOrLeft = new Rectangle(0, 0, arrow, thickness);
        middle = new Rectangle(arrow, 0, track, thickness);
        sliderRect = new Rectangle(arrow + sliderPos, 0, slider, slider == 0 ? 0 : thickness);
        bottomOrRight = new Rectangle(arrow + track, 0, arrow, thickness);
      }
      else
      {
        topOrLeft = new Rectangle(0, 0, thickness, arrow);
        middle = new Rectangle(0, arrow, thickness, track);
        sliderRect = new Rectangle(0, arrow + sliderPos, slider == 0 ? 0 : thickness, slider);
        bottomOrRight = new Rectangle(0, arrow + track, thickness, arrow);
      }
    }
  }
}
