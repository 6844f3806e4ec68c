/*
 * Represents a constraint lag as a number plus a LagFormat, converting between the integer stored
 * on a SchedulingConstraint and the day or percent value shown to users. FromConstraint and GetLag
 * convert in opposite directions. Parse and ToString turn text into a Lag and back using the same
 * static suffix strings, so displayed text can be parsed again.
 */
using System;
using System.Globalization;

using ILOG.Views.Gantt.Data;
using ILOG.Views.Internal;

namespace ILOG.Views.Gantt.Windows.Forms
{
    // A structure representing lag, in various formats
    internal struct Lag : IFormattable
    {
        /// <summary>
        /// Days for the two duration formats, a plain percentage for the two percentage formats.
        /// </summary>
        public double _lag;
        public LagFormat _format;

        public Lag(double v, LagFormat f)
        {
            _lag = v;
            _format = f;
        }

        public static Lag FromConstraint(SchedulingConstraint c)
        {
            double v = c.Lag;
            switch (c.LagFormat)
            {
                case LagFormat.EllapsedDuration:
                    // The stored lag is in tenths of minutes: 14400 becomes 1440 minutes, which is
                    // 1 calendar day.
                    v = TimeSpan.FromMinutes(v / 10d).TotalDays;
                    break;
                case LagFormat.Duration:
                    // Working days use the model's minutes per day: with 480 minutes per day, 4800
                    // becomes 480 minutes and so 1 day.
                    v = v / 10d / c.GanttModel.MinutesPerDay;
                    break;
                case LagFormat.Percentage:
                case LagFormat.EllapsedPercentage:
                    // do nothing
                    break;
            }

            return new Lag(v, c.LagFormat);
        }

        public int GetLag(SchedulingConstraint c)
        {
            switch (_format)
            {
                case LagFormat.EllapsedDuration:
                    // Reverses FromConstraint: 1 day becomes 1440 minutes and then 14400; the cast
                    // to int drops any fraction of a tenth of a minute.
                    return (int)(TimeSpan.FromDays(_lag).TotalMinutes * 10d);
                case LagFormat.Duration:
                    return (int)(_lag * c.GanttModel.MinutesPerDay * 10d);
                case LagFormat.Percentage:
                case LagFormat.EllapsedPercentage:
                    return (int)_lag;
            }

            // Reached only for a format that none of the cases name.
            return 0;
        }

        public static Lag Parse(String value, IFormatProvider p)
        {
            // A null value makes Trim throw, and the catch turns that into a zero-day lag, as it
            // does for any text double.Parse rejects.
            try
            {
                // Get rid of spaces
                value = value.Trim();
                if (value == null || value.Length == 0)
                    return new Lag(0, LagFormat.Duration);

                // Check for ellapsed days at end of string
                if (value.EndsWith(shortEllapsedDays))
                {
                    // Elapsed suffixes are tested before the plain ones, so if a plain suffix is
                    // the tail of its elapsed form, the longer match still wins; a 5 followed by
                    // the elapsed-days suffix yields 5 elapsed days.
                    value = value.Substring(0, value.Length - shortEllapsedDays.Length).Trim();
                    double d = double.Parse(value);
                    return new Lag(d, LagFormat.EllapsedDuration);
                }

                // Check for duration days at end of string
                if (value.EndsWith(shortDays))
                {
                    value = value.Substring(0, value.Length - shortDays.Length).Trim();
                    double d = double.Parse(value);
                    return new Lag(d, LagFormat.Duration);
                }

                // Check for ellapsed percent
                if (value.EndsWith(shortEllapsedPercent))
                {
                    value = value.Substring(0, value.Length - shortEllapsedPercent.Length).Trim();
                    double d = double.Parse(value);
                    return new Lag(d, LagFormat.EllapsedPercentage);
                }

                // Check for "%"
                if (value.EndsWith(percent))
                {
                    value = value.Substring(0, value.Length - percent.Length).Trim();
                    double d = double.Parse(value);
                    return new Lag(d, LagFormat.Percentage);
                }

                // Just a number, taken as duration days
                {
                    // Text with no recognised suffix is read as working days, so "2.5" gives a
                    // Duration lag of 2.5.
                    double d = double.Parse(value);
                    return new Lag(d, LagFormat.Duration);
                }
            }
            catch (Exception)
            {
                // If something went wrong, return 0
                return new Lag(0, LagFormat.Duration);
            }
        }

        // Fallback ToString()
        public override String ToString()
        {
            return ToString(null, null);
        }

        // Actual ToString()
        public String ToString(String format, IFormatProvider formatProvider)
        {
            switch (_format)
            {
                case LagFormat.EllapsedDuration:
                    // "0.##" keeps at most two decimals: 1.256 shows as 1.26 and 2.0 as 2.
                    return _lag.ToString("0.##") + shortEllapsedDays;
                case LagFormat.Duration:
                    return _lag.ToString("0.##") + shortDays;
                case LagFormat.EllapsedPercentage:
                    // Percentages are truncated to whole numbers, so 12.7 shows as 12.
                    return ((int)_lag).ToString() + shortEllapsedPercent;
                case LagFormat.Percentage:
                    return ((int)_lag).ToString() + percent;
            }

            return "0" + shortDays;
        }

        public static String shortDays = ViewsResourceManager.GetString(ViewsResourceManager.ShortDays);
        public static String shortEllapsedDays = ViewsResourceManager.GetString(ViewsResourceManager.ShortElapsedDays);
        public static String shortEllapsedPercent = ViewsResourceManager.GetString(ViewsResourceManager.ShortElapsedPercent);
        /// <summary>
        /// These are read once when the type initialises; percent follows the UI culture that is
        /// current at that moment.
        /// </summary>
        public static String percent = CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol;
    }
}
