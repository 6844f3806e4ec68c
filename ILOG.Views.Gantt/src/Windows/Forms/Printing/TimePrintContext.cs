using System;
using ILOG.Views.Gantt.Windows.Forms.Printing;


namespace ILOG.Views.Gantt.Windows.Forms.Printing 
{
  /// <summary>
  /// A TimePrintContext class.
  /// </summary>
  public class TimePrintContext 
  {
    private ITimeLine _timeLine;
    internal DateTimeInterval _interval;
  
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="interval">The time interval.</param>
    /// <param name="width">The width of the sheet.</param>
    public TimePrintContext(DateTimeInterval interval, float width)
    {
      // The interval is kept so StartTime and EndTime report exactly the range the time line was
      // built from.
      _interval = interval;
      _timeLine = new LinearTimeLine();
      // Maps the whole interval onto the given width, so the time line spans the full width of the
      // sheet across all pages of a band.
      _timeLine.SetTimeInterval(_interval.Start, _interval.End, width);
    }

    /// <summary>
    /// Gets the linear time line used to print the time context.
    /// </summary>
    public ITimeLine TimeLine
    {
      get 
      {
        return _timeLine;
      }
    }

    /// <summary>
    /// Gets the start time of the time context.
    /// </summary>
    public DateTime StartTime
    {
      get
      {
        return _interval.Start;
      }
    }

    /// <summary>
    /// Gets the end time of the time context.
    /// </summary>        
    public DateTime EndTime
    {
      get
      {
        return _interval.End;
      }
    }
  }
}
