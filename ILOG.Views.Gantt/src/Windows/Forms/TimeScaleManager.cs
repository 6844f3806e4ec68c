/*
 * Picks the rows of a Gantt time-scale ruler from how far the view is zoomed. AdjustRows calls
 * ComputeRows. ComputeRows first loads the culture-dependent notation fragments into static
 * fields, then chooses the one-, two- or three-row builder from the scale's RowPolicy. Each
 * builder measures a capital "W" in the scale's font and asks GetSizeOf how wide one second,
 * minute, hour and so on is at the start of the view. It then walks a ladder of width thresholds
 * from the finest unit to the coarsest and keeps the first layout whose unit is wide enough for
 * its labels. The chosen rows get their text alignment and replace the scale's rows.
 */
namespace ILOG.Views.Gantt.Windows.Forms
{
    using System;

    using System.Drawing;
    using System.Collections;
    using System.Globalization;
    using ILOG.Views.Gantt.Data;

    /// <summary>
    /// Only static members are used. The notation fields are shared by every time scale in the
    /// process, so all scales use the fragments loaded on the first ComputeRows call. Each builder
    /// creates new TimeScaleRow objects on every call, and nothing else is cached between calls.
    /// </summary>
    internal class TimeScaleManager
    {
        /// <summary>
        /// Format fragments loaded by Initialize and joined with literal text into full label
        /// formats. The single-row and two-row builders use seven of them. shortHourNotation is
        /// used only by the hour rows of the three-row builder.
        /// </summary>
        private static string shortHourNotation;
        private static string hourNotation;
        private static string hourMinuteNotation;
        private static string hourMinuteSecondNotation;
        private static string shortDayMonthNotation;
        private static string mediumDayMonthNotation;
        private static string longDayMonthNotation;
        private static string fullDayMonthNotation;

        /// <summary>
        /// Loads all eight notation fields in one pass, each with the current culture. ComputeRows
        /// calls it before every build, and after the first successful load it returns without
        /// doing any work.
        /// </summary>
        private static void Initialize()
        {
            // Uses hourNotation as the "already loaded" flag. The notations are read only once,
            // from the culture that is current on the first call. A later culture change has no
            // effect on them. If the resource lookup returned null for this key, every call would
            // load them again.
            if (hourNotation == null)
            {
                // These resource strings are format fragments. The methods below join them with
                // literal text such as " \\'yy, " to build full label formats.
                shortHourNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.ShortHourNotationFormat);
                hourNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.HourNotationFormat);
                hourMinuteNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.HourMinuteNotationFormat);
                hourMinuteSecondNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.HourMinuteSecondNotationFormat);
                shortDayMonthNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.ShortDayMonthNotationFormat);
                mediumDayMonthNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.MediumDayMonthNotationFormat);
                longDayMonthNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.LongDayMonthNotationFormat);
                fullDayMonthNotation = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.FullDayMonthNotationFormat);
            }
        }

        /// <summary>
        /// Private and empty, so no instance can be created. The class is reached only through the
        /// static AdjustRows.
        /// </summary>
        private TimeScaleManager()
        {
        }

        /// <summary>
        /// Recomputes the rows from the scale's current row policy, font, first visible time and
        /// time line. Each call measures everything again and keeps nothing from earlier calls, so
        /// calling it after any of these inputs change gives rows that fit the new state.
        /// </summary>
        internal static void AdjustRows(TimeScale timeScale)
        {
            // A null result comes only from a RowPolicy value that the switch does not handle. In
            // that case the existing rows are kept unchanged.
            TimeScaleRow[] rows = ComputeRows(timeScale);
            if (rows != null)
            {
                // Receives a fresh array of newly built rows. No row object from an earlier call
                // is reused, so changing properties such as TextAlign on the new rows cannot alter
                // rows the scale held before.
                timeScale.Rows.Set(rows);
            }
        }

        /// <summary>
        /// Returns one, two or three rows to match the RowPolicy value. The three builders are
        /// independent: each has its own ladder of thresholds and does its own measuring.
        /// </summary>
        private static TimeScaleRow[] ComputeRows(TimeScale timeScale)
        {
            // Must run before any Compute method, because those methods join the static notation
            // strings. If the notations were still unset, those fragments would drop out of the
            // built formats.
            Initialize();
            switch (timeScale.RowPolicy)
            {
                case TimeScaleRowPolicy.OneRow:
                    return ComputeSingleRow(timeScale);
                case TimeScaleRowPolicy.TwoRows:
                    return ComputeTwoRows(timeScale);
                case TimeScaleRowPolicy.ThreeRows:
                    return ComputeThreeRows(timeScale);
            }
            return null;
        }

        /// <summary>
        /// Builds a single row whose labels must carry the date and the time together, because no
        /// upper row supplies the date. The ladder runs through Second, Minute, Hour, HalfDay, Day,
        /// Week, Month, Quarter, HalfYear, Year, Decade and Century. Within a unit, each later
        /// branch uses a larger count as the unit gets narrower. The threshold factor times the
        /// count stays close to a constant within a unit: 9 for seconds (1.8 × 5, 0.6 × 15, 0.3 ×
        /// 30), 7.5 for minutes after the first step, and 8 for the two- and four-hour steps.
        /// </summary>
        private static TimeScaleRow[] ComputeSingleRow(TimeScale timeScale)
        {
            TimeScaleRow row;
            // The Graphics object is used only to measure the "W" and is disposed at the end of
            // the using block. Everything after the block works on rows and strings alone.
            using (Graphics g = timeScale.CreateGraphics())
            {
                // The width of a capital "W" in the ruler's font is the yardstick for every
                // threshold below. With a 7-pixel "W", "size > 9f * widthW" means one second must
                // span more than 63 pixels.
                float widthW = g.MeasureString("W", timeScale.Font).Width;
                float size = GetSizeOf(timeScale, TimeUnit.Second);
                // The branches run from the finest unit to the coarsest, and the first match wins.
                // Each test reads "one unit is wider than N letters", so the order of the branches
                // sets the result. Moving a coarser test above a finer one would hide the finer
                // scale.
                if (size > 9f * widthW)
                {
                    // With widthW at 7, a second wider than 63 gets this row with no count
                    // argument. Its label joins the short day-month notation, a two-digit year and
                    // hours, minutes and seconds.
                    row = new TimeScaleRow(
                        TimeUnit.Second,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteSecondNotation);
                }
                else if (size > 1.8 * widthW)
                {
                    // A second between 12.6 and 63 wide (widthW 7) takes a count of 5. At the 12.6
                    // cut-off, five seconds span 63, the same width the one-second branch needs
                    // for a single second.
                    row = new TimeScaleRow(
                        TimeUnit.Second, 5,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteSecondNotation);
                }
                else if (size > 0.6 * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Second, 15,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteSecondNotation);
                }
                else if (size > 0.3 * widthW)
                {
                    // The last second-based step. A second narrower than 0.3 W, which is 2.1 with
                    // widthW 7, moves the ladder on to minutes.
                    row = new TimeScaleRow(
                        TimeUnit.Second, 30,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteSecondNotation);
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Minute)) > 8f * widthW)
                {
                    // The condition above reassigns size to the width of one minute, and the three
                    // minute tests after it reuse that value. From here on the label leaves out
                    // the seconds and uses hourMinuteNotation.
                    row = new TimeScaleRow(
                        TimeUnit.Minute, 1,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteNotation);
                }
                else if (size > 1.5 * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Minute, 5,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteNotation);
                }
                else if (size > 0.5 * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Minute, 15,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteNotation);
                }
                else if (size > 0.25 * widthW)
                {
                    // A minute between 0.25 W and 0.5 W gets a count of 30. At the 0.25 W cut-off,
                    // thirty minutes span 7.5 W, the same product as the five- and fifteen-minute
                    // steps.
                    row = new TimeScaleRow(
                        TimeUnit.Minute, 30,
                        shortDayMonthNotation + " \\'yy, " + hourMinuteNotation);
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Hour)) > 8f * widthW)
                {
                    // The condition reassigns size to the width of one hour. The label keeps the
                    // date and uses hourNotation without minutes.
                    row = new TimeScaleRow(
                        TimeUnit.Hour,
                        shortDayMonthNotation + " \\'yy, " + hourNotation);
                }
                else if (size > 7f * widthW)
                {
                    // Builds the same row as the branch above, so together they give one-hour
                    // cells to any hour wider than 7 W.
                    row = new TimeScaleRow(
                        TimeUnit.Hour,
                        shortDayMonthNotation + " \\'yy, " + hourNotation);
                }
                else if (size > 4f * widthW)
                {
                    // An hour between 4 W and 7 W gets a count of 2, and one between 2 W and 4 W
                    // gets a count of 4. In both cases the count times the factor is 8 W.
                    row = new TimeScaleRow(
                        TimeUnit.Hour, 2,
                        shortDayMonthNotation + " \\'yy, " + hourNotation);
                }
                else if (size > 2f * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Hour, 4,
                        shortDayMonthNotation + " \\'yy, " + hourNotation);
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.HalfDay)) > 12f * widthW)
                {
                    // From half-days upward the label has no time-of-day fragment. The three
                    // half-day branches pick the long, medium or short day-month notation for a
                    // half-day wider than 12, 8 or 6 W, each followed by "TTT" and a two-digit
                    // year.
                    row = new TimeScaleRow(
                        TimeUnit.HalfDay,
                        longDayMonthNotation + " TTT, \\'yy");
                }
                else if (size > 8f * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.HalfDay,
                        mediumDayMonthNotation + " TTT, \\'yy");
                }
                else if (size > 6f * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.HalfDay,
                        shortDayMonthNotation + " TTT, \\'yy");
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Day)) > 10f * widthW)
                {
                    // The condition reassigns size to the width of one day. The same long, medium
                    // and short choice as for half-days applies here, at 10, 7 and 5 W.
                    row = new TimeScaleRow(
                        TimeUnit.Day,
                        longDayMonthNotation + ", \\'yy");
                }
                else if (size > 7f * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Day,
                        mediumDayMonthNotation + ", \\'yy");
                }
                else if (size > 5f * widthW)
                {
                    row = new TimeScaleRow(
                        TimeUnit.Day,
                        shortDayMonthNotation + ", \\'yy");
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Week)) > 10f * widthW)
                {
                    // Week and month labels use fixed format strings rather than the resource
                    // fragments, so they do not change with the notations loaded by Initialize.
                    row = new TimeScaleRow(TimeUnit.Week,
                        "MMMM yyyy WWW");
                }
                else if (size > 6f * widthW)
                {
                    row = new TimeScaleRow(TimeUnit.Week,
                        "MMM \\'yy WW");
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Month)) > 7f * widthW)
                {
                    // The condition reassigns size to the width of one month. A month wider than 7
                    // W shows "MMMM yyyy", and one between 5 W and 7 W shows "MMM yyyy".
                    row = new TimeScaleRow(TimeUnit.Month,
                        "MMMM yyyy");
                }
                else if (size > 5f * widthW)
                {
                    row = new TimeScaleRow(TimeUnit.Month,
                        "MMM yyyy");
                }
                else if (GetSizeOf(timeScale, TimeUnit.Quarter) > 6f * widthW)
                {
                    // Quarter and HalfYear each get a single test. Their widths are not stored in
                    // size, because the Year branch below reassigns size before any later test
                    // reads it.
                    row = new TimeScaleRow(TimeUnit.Quarter,
                        "QQQ, yyyy");
                }
                else if (GetSizeOf(timeScale, TimeUnit.HalfYear) > 6f * widthW)
                {
                    row = new TimeScaleRow(TimeUnit.HalfYear,
                        "YYY, yyyy");
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Year)) > 4f * widthW)
                {
                    row = new TimeScaleRow(TimeUnit.Year,
                       "yyyy");
                }
                else if (size > 2f * widthW)
                {
                    // A year between 2 W and 4 W gets a count of 2 with the same "yyyy" label. At
                    // the 2 W cut-off, two years span 4 W, the width at which a single year is
                    // enough.
                    row = new TimeScaleRow(TimeUnit.Year, 2,
                       "yyyy");
                }
                else if (size > 0.4 * widthW)
                {
                    // Decade and Century rows use the constructor without a format, so their
                    // labels come from whatever that constructor sets.
                    row = new TimeScaleRow(TimeUnit.Decade);
                }
                else if (size > 0.05 * widthW)
                {
                    row = new TimeScaleRow(TimeUnit.Century);
                }
                else // too small
                {
                    // A year narrower than 0.05 W, which is 0.35 with widthW 7, fails every test
                    // and lands here. The last else means every path assigns row before the
                    // alignment line below.
                    row = new TimeScaleRow(TimeUnit.Century, 10, "yyyy");
                }
            }
            // A single row is aligned to the start of each cell.
            row.TextAlign = StringAlignment.Near;
            // Always returns one row. The array is never empty, because every branch above assigns
            // row.
            return new TimeScaleRow[] {
                row
            };
        }

        /// <summary>
        /// Builds a header row of the enclosing unit above a lower row of the finer unit. The lower
        /// labels are short, such as "%s", "%m" or "TTT", so the thresholds are lower than in the
        /// single-row ladder. For example, a second needs only 2 W here against 9 W for one row.
        /// The header carries the full date, often with the four-digit "yyyy" year.
        /// </summary>
        private static TimeScaleRow[] ComputeTwoRows(TimeScale timeScale)
        {
            // Each branch below adds exactly two rows. The code after the using block indexes [0]
            // and [1] without checking, so a branch that added fewer rows would throw there.
            ArrayList rows = new ArrayList();
            using (Graphics g = timeScale.CreateGraphics())
            {
                float widthW = g.MeasureString("W", timeScale.Font).Width;

                float size;
                // With two rows, the upper row names the enclosing unit and the lower row counts
                // the fine unit with a short label such as "%s" or "%m". The leading "%" makes a
                // one-letter .NET custom format string be read as a custom format.
                if (GetSizeOf(timeScale, TimeUnit.Second) > 2f * widthW)
                {
                    // A second wider than 2 W, which is 14 with widthW 7, gets its own cell under
                    // a per-minute header that shows the full day-month notation, the year and
                    // hours and minutes.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        fullDayMonthNotation + " yyyy, " + hourMinuteNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second,
                        "%s"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Minute)) > 32f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        fullDayMonthNotation + " yyyy, " + hourMinuteNotation));
                    // The condition reassigns size to the width of one minute. At the 32 W cut-off
                    // a second is 32 ÷ 60 ≈ 0.53 W, so five seconds span about 2.7 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second, 5,
                        "%s"));
                }
                else if (size > 16f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        fullDayMonthNotation + " yyyy, " + hourMinuteNotation));
                    // At the 16 W cut-off a second is 16 ÷ 60 ≈ 0.27 W, so fifteen seconds span 4
                    // W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second, 15,
                        "%s"));
                }
                else if (size > 2f * widthW)
                {
                    // A minute between 2 W and 16 W gets its own cell, and the header moves up
                    // from the minute to the hour.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        "%m"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Hour)) > 32f * widthW)
                {
                    // The condition reassigns size to the width of one hour. At the 32 W cut-off a
                    // minute is 32 ÷ 60 ≈ 0.53 W, so five minutes span about 2.7 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 5,
                        "%m"));
                }
                else if (size > 14f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 15,
                        "%m"));
                }
                else if (size > 10f * widthW)
                {
                    // This branch keeps the same rows as the one above but shortens the upper
                    // label to the medium date and a two-digit year, to fit an hour of 10 to 14
                    // letters.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        mediumDayMonthNotation + " \\'yy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 15,
                        "%m"));
                }
                else if (size > 3f * widthW)
                {
                    // An hour between 3 W and 10 W moves the header to the day, with a full date
                    // and four-digit year, and the lower row shows each hour in hourNotation.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        fullDayMonthNotation + ", yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        hourNotation));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Day)) > 16f * widthW)
                {
                    // The condition reassigns size to the width of one day. At the 16 W cut-off an
                    // hour is 16 ÷ 24 ≈ 0.67 W, so four hours span about 2.7 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        fullDayMonthNotation + ", yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour, 4,
                        hourNotation));
                }
                else if (size > 12f * widthW)
                {
                    // The next three branches share the "TTT" half-day lower row and change only
                    // the header: long day-month with "yyyy" above 12 W, medium with "yy" above 7
                    // W, and short with "yy" above 5 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        longDayMonthNotation + ", yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 7f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        mediumDayMonthNotation + ", yy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 5f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        shortDayMonthNotation + ", yy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 4f * widthW)
                {
                    // A day between 2 W and 5 W moves the header to the month. The lower row uses
                    // "ddd dd" only while a day is wider than 4 W. Below that it falls back to the
                    // Day constructor without a format.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        "ddd dd"));
                }
                else if (size > 2f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day));
                }
                else if (GetSizeOf(timeScale, TimeUnit.Week) > 3f * widthW)
                {
                    // This test does not store the week width in size, because the Month test
                    // below reassigns size before reading it. The week row uses the constructor
                    // without a format.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Week));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Month)) > 6f * widthW)
                {
                    // The condition reassigns size to the width of one month. Under a quarter
                    // header, month labels shorten from "MMMM" to "MMM" as a month narrows from
                    // above 6 W to between 3 W and 6 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(TimeUnit.Month,
                        "MMMM"));
                }
                else if (size > 3f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(TimeUnit.Month,
                        "MMM"));
                }
                else if (size > 2f * widthW)
                {
                    // A month between 2 W and 3 W moves the header up to the half-year, and the
                    // month labels shrink to the two-digit "MM".
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear,
                        "YYY, yyyy"));
                    rows.Add(new TimeScaleRow(TimeUnit.Month,
                        "MM"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Year)) > 7f * widthW)
                {
                    // The condition reassigns size to the width of one year. A year wider than 7 W
                    // is split into quarters, and one between 3.5 W and 7 W into half-years, both
                    // under a "yyyy" header.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter));
                }
                else if (size > 3.5 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear));
                }
                else if (size > 2f * widthW)
                {
                    // From here on both rows count years. The header count grows from 5 to 10 to
                    // 25 as a year narrows, while the lower row stays at 1 year and then 5 years
                    // with two-digit "yy" labels.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yy"));
                }
                else if (size > 0.8 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 10,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yy"));
                }
                else if (size > 0.4 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 25,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yy"));
                }
                else if (size > 0.2 * widthW)
                {
                    // A year between 0.04 W and 0.2 W, and then between 0.2 W and 0.4 W, switches
                    // to Decade and Century rows. Where no format is given, the default of the
                    // TimeScaleRow constructor applies.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade, 5));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade,
                        "yy"));
                }
                else if (size > 0.04 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade, 5,
                        "yy"));
                }
                else if (size > 0.015 * widthW)
                {
                    // A year between 0.015 W and 0.04 W counts centuries in both rows, with 10
                    // above and 2 below, each labelled "yyyy".
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 10,
                        "yyyy")
                        );
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 2,
                        "yyyy"));
                }
                else // too small
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 10,
                        "yyyy")
                        );
                    TimeScaleRow row = new TimeScaleRow(TimeUnit.Century, 5, "yyyy");
                    // Only this fall-through row changes TruncateLabels. Every other row in the
                    // two-row builder keeps the value the constructor gives it.
                    row.TruncateLabels = false;
                    rows.Add(row);
                }
            }
            // The typed ToArray makes an array of TimeScaleRow. The cast succeeds because only
            // TimeScaleRow objects are ever added to the list.
            TimeScaleRow[] _allrows = (TimeScaleRow[])rows.ToArray(typeof(TimeScaleRow));

            // The upper row aligns to the start of the cell, so long date labels begin at the cell
            // edge. The lower row centres its short counts.
            _allrows[0].TextAlign = StringAlignment.Near;
            _allrows[1].TextAlign = StringAlignment.Center;
            return _allrows;
        }

        /// <summary>
        /// Builds three rows per layout: a coarse header, a middle row and the finest row. The
        /// ladder shares many cut-offs with the two-row builder, such as 2, 32 and 16 W for seconds
        /// and minutes. It differs at other steps, for example a 2 W rather than 3 W hour step and
        /// 14 W rather than 16 W for a day. Each branch puts a middle unit between the header and
        /// the finest row.
        /// </summary>
        private static TimeScaleRow[] ComputeThreeRows(TimeScale timeScale)
        {
            ArrayList rows = new ArrayList();
            // Each branch adds exactly three rows, from the coarsest at index 0 to the finest at
            // index 2. The alignment code after the using block relies on this count.
            using (Graphics g = timeScale.CreateGraphics())
            {
                float widthW = g.MeasureString("W", timeScale.Font).Width;

                float size;
                if (GetSizeOf(timeScale, TimeUnit.Second) > 2f * widthW)
                {
                    // A second wider than 2 W gives an hour header, a middle row of minutes in
                    // hourMinuteNotation, and one cell per second.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        hourMinuteNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second,
                        "%s"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Minute)) > 32f * widthW)
                {
                    // The condition reassigns size to the width of one minute. The layout stays
                    // hour, minute and second, and the seconds use counts of 5 and then 15 as a
                    // minute narrows below 32 W and then 16 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        hourMinuteNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second, 5,
                        "%s"));
                }
                else if (size > 16f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        fullDayMonthNotation + " yyyy, " + hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        hourMinuteNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Second, 15,
                        "%s"));
                }
                else if (size > 2f * widthW)
                {
                    // Once a minute is no wider than 16 letters, the top row steps down from hour
                    // to half-day. The middle row then carries the hour labels.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        fullDayMonthNotation + " yyyy, TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute,
                        "%m"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Hour)) > 32f * widthW)
                {
                    // The condition reassigns size to the width of one hour. An hour wider than 32
                    // W keeps the half-day, hour and minute rows and groups minutes by 5.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        fullDayMonthNotation + " yyyy, TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 5,
                        "%m"));
                }
                else if (size > 14f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        fullDayMonthNotation + " yyyy, TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 15,
                        "%m"));
                }
                else if (size > 10f * widthW)
                {
                    // Builds the same three rows as the 14 W branch above, so any hour between 10
                    // W and 32 W gives fifteen-minute cells.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        fullDayMonthNotation + " yyyy, TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        hourNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Minute, 15,
                        "%m"));
                }
                else if (size > 2f * widthW)
                {
                    // An hour between 2 W and 10 W moves the header to the day and the middle row
                    // to half-days. The finest row labels hours with shortHourNotation. These are
                    // the only rows that use that fragment.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        fullDayMonthNotation + ", yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour,
                        shortHourNotation));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Day)) > 14f * widthW)
                {
                    // The condition reassigns size to the width of one day. A day wider than 14 W
                    // keeps the day, half-day and hour layout with a count of 4 hours. At the
                    // cut-off, four hours span 14 × 4 ÷ 24 ≈ 2.3 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        fullDayMonthNotation + ", yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Hour, 4,
                        shortHourNotation));
                }
                else if (size > 12f * widthW)
                {
                    // A day between 12 W and 14 W moves the header to the week. The next two
                    // branches keep the week, day and half-day shape and change only the middle
                    // notation, from full to medium (above 7 W) to short (above 5 W).
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Week,
                        "WWW, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        fullDayMonthNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 7f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Week,
                        "WWW, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        mediumDayMonthNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 5f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Week,
                        "WWW, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        shortDayMonthNotation));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfDay,
                        "TTT"));
                }
                else if (size > 4f * widthW)
                {
                    // A day between 2 W and 5 W gives a quarter header over month and day rows.
                    // The "ddd dd" day format is kept only while a day is wider than 4 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day,
                        "ddd dd"));
                }
                else if (size > 2f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Day));
                }
                else if (GetSizeOf(timeScale, TimeUnit.Week) > 3f * widthW)
                {
                    // A week wider than 3 W replaces the day row with weeks under the same quarter
                    // and month headers. The week width is not stored in size.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Week));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Month)) > 6f * widthW)
                {
                    // The condition reassigns size to the width of one month. Half-year, quarter
                    // and month rows are used while a month is wider than 3 W, with "MMMM" above 6
                    // W and "MMM" below it.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear,
                        "YYY, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMMM"));
                }
                else if (size > 3f * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear,
                        "YYY, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter,
                        "QQQ, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MMM"));
                }
                else if (size > 2f * widthW)
                {
                    // A month between 2 W and 3 W gives a year header over half-years, and the
                    // months use the two-digit "MM".
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear,
                        "YYY, yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Month,
                        "MM"));
                }
                else if ((size = GetSizeOf(timeScale, TimeUnit.Year)) > 7f * widthW)
                {
                    // The condition reassigns size to the width of one year. A five-year header
                    // sits over a yearly middle row, and the finest row is quarters above 7 W or
                    // half-years between 3.5 W and 7 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                         "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Quarter));
                }
                else if (size > 3.5 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yyyy"));
                    rows.Add(new TimeScaleRow(
                        TimeUnit.HalfYear));
                }
                else if (size > 2f * widthW)
                {
                    // From here the three year counts widen together as a year narrows: 20, 5 and
                    // 1 above 2 W, then 40, 10 and 5 above 0.8 W, then 100, 25 and 5 above 0.4 W.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 20,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year,
                        "yy"));
                }
                else if (size > 0.8 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 40,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 10,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yy"));
                }
                else if (size > 0.4 * widthW)
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 100,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 25,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Year, 5,
                        "yy"));
                }
                else if (size > 0.2 * widthW)
                {
                    // A year between 0.2 W and 0.4 W switches to decades. The top two rows use
                    // counts of 20 and 5 without a format, and the finest row shows each decade as
                    // "yy".
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade, 20));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade, 5));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade,
                        "yy"));
                }
                else if (size > 0.04 * widthW)
                {
                    // A year between 0.04 W and 0.2 W gives a four-century header, a century
                    // middle row and five-decade cells with "yy" labels.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 4));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Decade, 5,
                        "yy"));
                }
                else if (size > 0.015 * widthW)
                {
                    // A year between 0.015 W and 0.04 W uses century counts of 40, 10 and 2, all
                    // labelled "yyyy". The final branch below keeps the top two rows and uses a
                    // count of 5 for the finest row.
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 40,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 10,
                        "yyyy")
                        );
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 2,
                        "yyyy"));
                }
                else // too small
                {
                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 40,
                        "yyyy"));

                    rows.Add(new TimeScaleRow(
                        TimeUnit.Century, 10,
                        "yyyy")
                        );

                    TimeScaleRow row = new TimeScaleRow(
                        TimeUnit.Century, 5,
                        "yyyy");
                    // At the extreme zoom, the finest row's labels are drawn even when they do not
                    // fit their cells.
                    row.TruncateLabels = false;
                    rows.Add(row);
                }
            }
            TimeScaleRow[] _allrows = (TimeScaleRow[])rows.ToArray(typeof(TimeScaleRow));
            // The top two rows align to the start of the cell. Only the finest row is centred.
            _allrows[0].TextAlign = StringAlignment.Near;
            _allrows[1].TextAlign = StringAlignment.Near;
            _allrows[2].TextAlign = StringAlignment.Center;
            return _allrows;
        }

        /// <summary>
        /// Each builder calls this several times as it walks its ladder, and every call measures a
        /// new one-unit span from the same starting point. Because the span starts at the view's
        /// first visible time, scrolling alone can push the width of a Month or Year unit across a
        /// threshold and change the chosen rows.
        /// </summary>
        private static float GetSizeOf(TimeScale timeScale,
                                       TimeUnit unit)
        {
            // Measures from the time-line's next time after the first visible time, not from the
            // first visible time itself, so the width reflects one whole unit starting where the
            // ruler's next tick falls.
            DateTime time1 = timeScale.TimeLine.GetNextTime(timeScale.FirstVisibleTime);
            // Adds exactly one unit using the current culture's calendar, so the length of Month,
            // Year and similar units follows that calendar's rules at the measured position. A
            // 28-day February measures shorter than a 31-day month.
            DateTime time2 = TimeUtil.AddTimeUnit(
                                  CultureInfo.CurrentCulture.DateTimeFormat.Calendar,
                                  time1, unit, 1);

            // Returns the screen size of one unit as the time-line reports it for the span,
            // narrowed to float. Every threshold in this class compares this value against a
            // multiple of the width of "W".
            return (float)timeScale.TimeLine.GetUnits(time1, time2);
        }
    }
}
