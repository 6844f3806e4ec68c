// Stand-in for the ILOG.Views.Gantt assembly's own ViewsResourceManager helper (each ILOG
// assembly carries one; the partial source of this one is missing, and its string resources are
// not in the first commit). It holds the resource keys that this assembly's callers name (durations in
// WorkDurationConverter and the expression context, lags in Lag and SchedulingConstraint) and a
// short plain English text for each. An unknown key gives the key itself.
using System;
using System.Collections;
using System.Globalization;

namespace ILOG.Views.Internal
{
  internal static class ViewsResourceManager
  {
    internal const string Millisecond = "Millisecond";
    internal const string Milliseconds = "Milliseconds";
    internal const string Second = "Second";
    internal const string Seconds = "Seconds";
    internal const string Minute = "Minute";
    internal const string Minutes = "Minutes";
    internal const string Hour = "Hour";
    internal const string Hours = "Hours";
    internal const string ShortHours = "ShortHours";
    internal const string Day = "Day";
    internal const string Days = "Days";
    internal const string ShortDays = "ShortDays";
    internal const string Week = "Week";
    internal const string Weeks = "Weeks";
    internal const string ShortWeeks = "ShortWeeks";
    internal const string Month = "Month";
    internal const string Months = "Months";
    internal const string Quarter = "Quarter";
    internal const string Quarters = "Quarters";
    internal const string ShortElapsedDays = "ShortElapsedDays";
    internal const string ShortElapsedPercent = "ShortElapsedPercent";

    private static readonly Hashtable _strings = new Hashtable();

    static ViewsResourceManager()
    {
      _strings[Millisecond] = "millisecond";
      _strings[Milliseconds] = "milliseconds";
      _strings[Second] = "second";
      _strings[Seconds] = "seconds";
      _strings[Minute] = "minute";
      _strings[Minutes] = "minutes";
      _strings[Hour] = "hour";
      _strings[Hours] = "hours";
      _strings[ShortHours] = "h";
      _strings[Day] = "day";
      _strings[Days] = "days";
      _strings[ShortDays] = "d";
      _strings[Week] = "week";
      _strings[Weeks] = "weeks";
      _strings[ShortWeeks] = "w";
      _strings[Month] = "month";
      _strings[Months] = "months";
      _strings[Quarter] = "quarter";
      _strings[Quarters] = "quarters";
      _strings[ShortElapsedDays] = "ed";
      _strings[ShortElapsedPercent] = "%";
    }

    internal static string GetString(string key)
    {
      return GetString(CultureInfo.CurrentUICulture, key);
    }

    internal static string GetString(CultureInfo culture, string key)
    {
      string s = _strings[key] as string;
      return s ?? key;
    }
  }
}
