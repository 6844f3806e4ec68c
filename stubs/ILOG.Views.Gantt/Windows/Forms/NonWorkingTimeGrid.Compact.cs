// Stand-in for the missing part of the ILOG Gantt NonWorkingTimeGrid (the partial source holds
// the class without CompactWorkingHours). Written from its callers, the day WorkingHours setters,
// which pass the result to ComputeNonWorkingHours: that needs the day's working intervals on
// today's date, sorted by start and not overlapping. So the intervals are moved to today by
// their time of day (ending at midnight at the latest), sorted, and overlapping or touching
// intervals merged; empty intervals are dropped.
using System;
using System.Collections;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class NonWorkingTimeGrid
  {
    private static DateTimeInterval[] CompactWorkingHours(DateTimeInterval[] intervals)
    {
      DateTime today = DateTime.Today;
      ArrayList list = new ArrayList();
      foreach (DateTimeInterval interval in intervals)
      {
        DateTime start = today.Add(interval.Start.TimeOfDay);
        DateTime end = start.Add(interval.Duration);
        if (end > today.AddDays(1))
          end = today.AddDays(1);
        if (end > start)
          list.Add(new DateTimeInterval(start, end));
      }
      list.Sort(new StartComparer());
      ArrayList merged = new ArrayList();
      foreach (DateTimeInterval interval in list)
      {
        if (merged.Count != 0)
        {
          DateTimeInterval last = (DateTimeInterval)merged[merged.Count - 1];
          if (interval.Start <= last.End)
          {
            if (interval.End > last.End)
              merged[merged.Count - 1] = new DateTimeInterval(last.Start, interval.End);
            continue;
          }
        }
        merged.Add(interval);
      }
      return (DateTimeInterval[])merged.ToArray(typeof(DateTimeInterval));
    }

    private class StartComparer : IComparer
    {
      public int Compare(object x, object y)
      {
        return ((DateTimeInterval)x).Start.CompareTo(((DateTimeInterval)y).Start);
      }
    }
  }
}
