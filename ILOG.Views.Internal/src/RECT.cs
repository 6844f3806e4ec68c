using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ILOG.Views.Internal {
  /// <summary>
  /// Defines the coordinates of the upper-left and lower-right corners of a rectangle.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [StructLayout(LayoutKind.Sequential)]
  public struct RECT {
    /// <summary>
    /// Specifies the x-coordinate of the upper-left corner of the rectangle.
    /// </summary>
    public int left;
    /// <summary>
    /// Specifies the y-coordinate of the upper-left corner of the rectangle.
    /// </summary>
    public int top;
    /// <summary>
    /// Specifies the x-coordinate of the lower-right corner of the rectangle.
    /// </summary>
    public int right;
    /// <summary>
    /// Specifies the y-coordinate of the lower-right corner of the rectangle.
    /// </summary>
    public int bottom;

    /// <summary>
    /// Create a new RECT struct.
    /// </summary>
    public RECT(int x, int y, int w, int h) {
      // Width and height become exclusive right and bottom edges: (10, 20, 30, 40) gives left 10,
      // top 20, right 40, bottom 60; the sums can overflow for very large values.
      left = x;
      top = y;
      right = x + w;
      bottom = y + h;
    }

    /// <summary>
    /// Create a new RECT struct.
    /// </summary>
    public RECT(Rectangle r) {
      // Rectangle.Right and Bottom are already X + Width and Y + Height, so this matches the
      // four-int constructor.
      left = r.X;
      top = r.Y;
      right = r.Right;
      bottom = r.Bottom;
    }
  }
}
