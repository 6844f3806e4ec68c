using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ILOG.Views.Internal {
  /// <summary>
  /// Defines the x- and y- coordinates of a point.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [StructLayout(LayoutKind.Sequential)]
  public struct POINT   {
    /// <summary>
    /// Specifies the x-coordinate of the point.
    /// </summary>
    public int x;
    /// <summary>
    /// Specifies the y-coordinate of the point.
    /// </summary>
    public int y;
    /// <summary>
    /// Create a new POINT struct with specified x and y values.
    /// </summary>
    public POINT(int x, int y) {
      // Sequential layout keeps x before y, the order native point structures expect when passed
      // by marshaling.
      this.x = x;
      this.y = y;
    }
  }
}
