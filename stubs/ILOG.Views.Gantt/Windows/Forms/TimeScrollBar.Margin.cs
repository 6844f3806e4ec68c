// Stand-in for the missing part of the ILOG Gantt TimeScrollBar (the partial source holds the
// class without UpdateIntervalWithMargin). Written from its callers and the class remarks: the
// scrolled interval is the time range widened on each side by TimeMargin display units of the
// scrolled time line; without a time line it is the time range itself.
namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class TimeScrollBar
  {
    private void UpdateIntervalWithMargin()
    {
      DateTimeInterval range = _timeRange.TimeInterval;
      if (_timeScrollable == null || _timeMargin == 0)
      {
        _interval = range;
        return;
      }
      _interval = new DateTimeInterval(
        _timeScrollable.GetTime(range.Start, -_timeMargin),
        _timeScrollable.GetTime(range.End, _timeMargin));
    }
  }
}
