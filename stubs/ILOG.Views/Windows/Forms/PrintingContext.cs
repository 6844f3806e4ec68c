// Stand-in for ILOG's PrintingContext (ILOG.Views.Windows.Forms), which TreeTable sets while it
// prints and the partial source does not hold. Written from its callers: the area printed into and
// the scroll offsets that painting uses in place of the control's own (the first row and column).
using System;
using System.Drawing;

namespace ILOG.Views.Windows.Forms
{
  internal class PrintingContext
  {
    private Rectangle _clientRect;
    private int _horizontalOffset;
    private int _verticalOffset;

    public PrintingContext(Rectangle clientRect)
    {
      _clientRect = clientRect;
    }

    public Rectangle ClientRect
    {
      get { return _clientRect; }
    }

    public int HorizontalOffset
    {
      get { return _horizontalOffset; }
      set { _horizontalOffset = value; }
    }

    public int VerticalOffset
    {
      get { return _verticalOffset; }
      set { _verticalOffset = value; }
    }
  }
}
