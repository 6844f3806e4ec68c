// Stand-in for the ILOG.Views assembly's ViewsResourceManager helper, which the partial source
// calls but does not hold, and whose string resources are not in the first commit. It holds the
// resource keys that its callers name and a short plain English text for each.
using System;
using System.Collections;
using System.Globalization;

namespace ILOG.Views.Internal
{
  internal static class ViewsResourceManager
  {
    internal const string Day = "Day";
    internal const string Days = "Days";
    internal const string ShortDays = "ShortDays";
    internal const string Hour = "Hour";
    internal const string Hours = "Hours";
    internal const string ShortHours = "ShortHours";
    internal const string Minute = "Minute";
    internal const string Minutes = "Minutes";
    internal const string ShortMinutes = "ShortMinutes";
    internal const string Second = "Second";
    internal const string Seconds = "Seconds";
    internal const string ShortSeconds = "ShortSeconds";
    internal const string Millisecond = "Millisecond";
    internal const string Milliseconds = "Milliseconds";
    internal const string ShortMilliseconds = "ShortMilliseconds";
    internal const string DateNA = "DateNA";
    internal const string HalfYearLongTitle = "HalfYearLongTitle";
    internal const string HalfYearShortTitle = "HalfYearShortTitle";
    internal const string QuarterLongTitle = "QuarterLongTitle";
    internal const string QuarterShortTitle = "QuarterShortTitle";
    internal const string WeekLongTitle = "WeekLongTitle";
    internal const string WeekShortTitle = "WeekShortTitle";

    private static readonly Hashtable _strings = new Hashtable();

    static ViewsResourceManager()
    {
      _strings[Day] = "day";
      _strings[Days] = "days";
      _strings[ShortDays] = "d";
      _strings[Hour] = "hour";
      _strings[Hours] = "hours";
      _strings[ShortHours] = "h";
      _strings[Minute] = "minute";
      _strings[Minutes] = "minutes";
      _strings[ShortMinutes] = "min";
      _strings[Second] = "second";
      _strings[Seconds] = "seconds";
      _strings[ShortSeconds] = "s";
      _strings[Millisecond] = "millisecond";
      _strings[Milliseconds] = "milliseconds";
      _strings[ShortMilliseconds] = "ms";
      _strings[DateNA] = "N/A";
      _strings[HalfYearLongTitle] = "Half";
      _strings[HalfYearShortTitle] = "H";
      _strings[QuarterLongTitle] = "Quarter";
      _strings[QuarterShortTitle] = "Q";
      _strings[WeekLongTitle] = "Week";
      _strings[WeekShortTitle] = "W";
      _strings["Printing.pagePattern"] = "&[Page]";
      _strings["Printing.pagesPattern"] = "&[Pages]";
      _strings["Printing.datePattern"] = "&[Date]";
      _strings["Printing.timePattern"] = "&[Time]";
      _strings["Printing.fileNamePattern"] = "&[File]";
      _strings["Printing.documentPattern"] = "&[Document]";
      _strings["Printing.authorPattern"] = "&[Author]";
      _strings["Printing.none"] = "(none)";
      _strings["Printing.pageX"] = "Page &[Page]";
      _strings["Printing.pageXofY"] = "Page &[Page] of &[Pages]";
      _strings["Printing.preparedBy"] = "Prepared by &[Author]";
    }

    /// <summary>The text of a key; the key itself when it has no text.</summary>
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
