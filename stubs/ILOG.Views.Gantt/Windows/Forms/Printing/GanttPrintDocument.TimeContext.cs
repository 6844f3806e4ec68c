// Stand-in for the missing part of the ILOG Gantt GanttPrintDocument (the partial source holds
// the class without InitTimeContext). Written from its caller InitializeAreas, which builds the
// time context once per job after the pages are counted: the printed time range from the first
// to the last date, laid over the width that the time scale takes across a band of pages.
namespace ILOG.Views.Gantt.Windows.Forms.Printing
{
  public partial class GanttPrintDocument
  {
    private void InitTimeContext()
    {
      _timeContext = new TimePrintContext(new DateTimeInterval(_firstDate, _lastDate), ComputeTimeScaleWidth());
    }
  }
}
