using System;
using System.Drawing;
using ILOG.Views.Gantt;

namespace ILOG.Views.Gantt.Windows.Forms
{

  /// <summary>
  /// Provides data for the <see cref="GanttSheet.HitTestBarStyle">GanttSheet.HitTestBarStyle</see> event.
  /// </summary>
  /// <overviewdoc>
  /// This event occurs as needed to perform custom hit-testing within activity bars.
  /// </overviewdoc>
  /// <seealso cref="GanttSheet.HitTestBarStyle">GanttSheet.HitTestBarStyle</seealso>
  public partial class HitTestBarStyleEventArgs : System.EventArgs
  {
    Graphics g;
    ActivityBarStyle bs;
    object obj;
    GanttSheet gs;
    int row;
    int pos;
    Point point;
    ActivityBarStyle.HitTestInfo hitTest;

    internal HitTestBarStyleEventArgs()
    {
    }

    /// <summary>
    /// Drops references so a reused instance does not hold the graphics or chart alive; obj is
    /// kept.
    /// </summary>
    internal void Clean()
    {
      g = null;
      bs = null;
      gs = null;
      hitTest.style = null;
    }

    /// <summary>
    /// Holds the result of DefaultHitTesting together with any HitTestType set by a handler.
    /// </summary>
    internal ActivityBarStyle.HitTestInfo HitTestInfo
    {
      get
      {
        return hitTest;
      }
    }

    /// <overviewdoc>
    /// Gets or sets the hit-test type (bar, symbol, etc.).
    /// </overviewdoc>
    public ActivityBarStyle.HitTestType HitTestType 
    {
      get 
      {
        return hitTest.type;
      }
      set 
      {
        hitTest.type = value;
      }
    }

    /// <overviewdoc>
    /// Gets the graphics object on which to paint.
    /// </overviewdoc>
    public Graphics Graphics
    {
      get
      {
        return g;
      }
    }

    /// <overviewdoc>
    /// Gets the <see cref="ActivityBarStyle">activity bar style</see>.
    /// </overviewdoc>
    public ActivityBarStyle ActivityBarStyle
    {
      get
      {
        return bs;
      }
    }

    /// <overviewdoc>
    /// Gets the <see cref="GanttSheet">GanttSheet</see>.
    /// </overviewdoc>
    public GanttSheet GanttSheet
    {
      get 
      {
        return gs;
      }
    }

    /// <overviewdoc>
    /// Gets the row index in the GanttSheet model.
    /// </overviewdoc>
    public int RowIndex
    {
      get 
      {
        return row;
      }
    }

    /// <overviewdoc>
    /// Gets the vertical position of the activity bar.
    /// </overviewdoc>
    public int VerticalPosition
    {
      get 
      {
        return pos;
      }
    }

    /// <overviewdoc>
    /// Gets the hit-test point in pixels.
    /// </overviewdoc>
    public Point Point
    {
      get 
      {
        return point;
      }
    }

    /// <overviewdoc>
    /// Gets the current <see cref="ILOG.Views.Gantt.Data.IActivity">data activity</see>.
    /// </overviewdoc>
    public ILOG.Views.Gantt.Data.IActivity Activity
    {
      get 
      {
        // The data object is a reservation or an activity; a reservation yields its activity, and
        // any other type makes the cast throw.
        ILOG.Views.Gantt.Data.IReservation r = obj as ILOG.Views.Gantt.Data.IReservation;
        if (r == null)
          return (ILOG.Views.Gantt.Data.IActivity)obj; 
        else
          return r.Activity; 
      }
    }

    /// <summary>
    /// Gets the current <see cref="ILOG.Views.Gantt.Data.IReservation">data reservation</see> or null if the data object is not a reservation.
    /// </summary>
    public ILOG.Views.Gantt.Data.IReservation Reservation
    {
      get 
      {
        return obj as ILOG.Views.Gantt.Data.IReservation;
      }
    }

    /// <summary>
    /// Performs the default custom hit-testing.
    /// </summary>
    public void DefaultHitTesting()
    {
      // Replaces the whole hit-test result, including a type set earlier through HitTestType.
      hitTest = bs.HitTest(g, obj, gs, row, pos, point);
    }

    /// <overviewdoc>
    /// Gets the bounds of the rectangular area covered by the activity bar.
    /// </overviewdoc>
    public RectangleF BarBounds 
    {
      get 
      {
        return bs.GetBarBounds(g, obj, gs, pos);
      }
    }

    /// <overviewdoc>
    /// Gets the bounds of the <see cref="ILOG.Views.Gantt.ActivityBarStyle.StartSymbol">start symbol</see>, <see cref="ILOG.Views.Gantt.ActivityBarStyle.Bar">bar</see> rectangle and <see cref="ILOG.Views.Gantt.ActivityBarStyle.EndSymbol">end symbol</see>.
    /// </overviewdoc>
    public RectangleF BarAndSymbolBounds 
    {
      get 
      {
        return bs.GetBarAndSymbolBounds(g, obj, gs, pos);
      }
    }
  }

}
