// Stand-in for the missing part of the ILOG Gantt TimeUtil helper (the partial source of
// ILOG.Views.Gantt holds only its Min/Max, in Data/SchedulingActivity.cs). Written from its
// callers: DefaultTimeIterator trims a time to its unit and steps and adds units to it,
// NonWorkingTimeGrid and TimeScaleManager add calendar units, TimeScaleRow names the unit of a
// duration. A step past the ends of DateTime stops at DateTime.MinValue/MaxValue, which the
// TimeSamplerEnumerator takes as the end of a sampling.
using System;
using System.Globalization;

namespace ILOG.Views.Gantt.Data
{
    internal sealed partial class TimeUtil
    {
        /// <summary>
        /// The largest unit whose length fits in the duration; None below one millisecond.
        /// </summary>
        public static TimeUnit GetTimeUnit(TimeSpan duration)
        {
            if (duration >= TimeSpan.FromDays(36524)) return TimeUnit.Century;
            if (duration >= TimeSpan.FromDays(3652)) return TimeUnit.Decade;
            if (duration >= TimeSpan.FromDays(365)) return TimeUnit.Year;
            if (duration >= TimeSpan.FromDays(181)) return TimeUnit.HalfYear;
            if (duration >= TimeSpan.FromDays(90)) return TimeUnit.Quarter;
            if (duration >= TimeSpan.FromDays(28)) return TimeUnit.Month;
            if (duration >= TimeSpan.FromDays(7)) return TimeUnit.Week;
            if (duration >= TimeSpan.FromDays(1)) return TimeUnit.Day;
            if (duration >= TimeSpan.FromHours(12)) return TimeUnit.HalfDay;
            if (duration >= TimeSpan.FromHours(1)) return TimeUnit.Hour;
            if (duration >= TimeSpan.FromMinutes(1)) return TimeUnit.Minute;
            if (duration >= TimeSpan.FromSeconds(1)) return TimeUnit.Second;
            if (duration >= TimeSpan.FromMilliseconds(1)) return TimeUnit.Millisecond;
            return TimeUnit.None;
        }

        public static DateTime AddTimeUnit(DateTime time, TimeUnit unit, int count)
        {
            return AddTimeUnit(CultureInfo.CurrentCulture.DateTimeFormat.Calendar, time, unit, count);
        }

        public static DateTime AddTimeUnit(Calendar calendar, DateTime time, TimeUnit unit, int count)
        {
            try
            {
                switch (unit)
                {
                    case TimeUnit.Century: return calendar.AddYears(time, 100 * count);
                    case TimeUnit.Decade: return calendar.AddYears(time, 10 * count);
                    case TimeUnit.Year: return calendar.AddYears(time, count);
                    case TimeUnit.HalfYear: return calendar.AddMonths(time, 6 * count);
                    case TimeUnit.Quarter: return calendar.AddMonths(time, 3 * count);
                    case TimeUnit.Month: return calendar.AddMonths(time, count);
                    case TimeUnit.Week: return calendar.AddWeeks(time, count);
                    case TimeUnit.Day: return calendar.AddDays(time, count);
                    case TimeUnit.HalfDay: return calendar.AddHours(time, 12 * count);
                    case TimeUnit.Hour: return calendar.AddHours(time, count);
                    case TimeUnit.Minute: return calendar.AddMinutes(time, count);
                    case TimeUnit.Second: return calendar.AddSeconds(time, count);
                    case TimeUnit.Millisecond: return calendar.AddMilliseconds(time, count);
                    default: return time;
                }
            }
            catch (ArgumentException)
            {
                return count < 0 ? DateTime.MinValue : DateTime.MaxValue;
            }
        }

        public static DateTime AddTimeUnit(DateTime time, TimeSpan duration, int count)
        {
            long ticks = duration.Ticks * (long)count;
            if (ticks > 0 && DateTime.MaxValue.Ticks - time.Ticks < ticks)
                return DateTime.MaxValue;
            if (ticks < 0 && time.Ticks + ticks < DateTime.MinValue.Ticks)
                return DateTime.MinValue;
            return time.AddTicks(ticks);
        }

        /// <summary>
        /// The start of the step of steps * duration, counted from the reference date, that holds
        /// the time.
        /// </summary>
        public static DateTime TrimTimeUnit(DateTime reference, DateTime time, TimeSpan duration, int steps)
        {
            long step = duration.Ticks * (long)steps;
            if (step <= 0)
                return time;
            long offset = time.Ticks - reference.Ticks;
            long n = offset / step;
            if (offset < 0 && offset % step != 0)
                n--;
            return new DateTime(reference.Ticks + n * step, time.Kind);
        }

        /// <summary>
        /// The time with every field below the unit reset (a week starts on the format's first
        /// day of the week); with more than one step, moved back to a whole number of steps from
        /// the reference date trimmed the same way.
        /// </summary>
        public static DateTime TrimTimeUnit(DateTimeFormatInfo format, DateTime reference, DateTime time, TimeUnit unit, int steps)
        {
            if (unit == TimeUnit.None)
                return time;
            DateTime trimmed = Trim(format, time, unit);
            if (steps <= 1)
                return trimmed;
            DateTime origin = Trim(format, reference, unit);
            long units = UnitsBetween(format.Calendar, origin, trimmed, unit);
            long n = units / steps;
            if (units < 0 && units % steps != 0)
                n--;
            return AddTimeUnit(format.Calendar, origin, unit, (int)(n * steps));
        }

        private static DateTime Trim(DateTimeFormatInfo format, DateTime time, TimeUnit unit)
        {
            Calendar cal = format.Calendar;
            int year = cal.GetYear(time);
            int month = cal.GetMonth(time);
            switch (unit)
            {
                case TimeUnit.Century:
                    return cal.ToDateTime(Math.Max(1, year - year % 100), 1, 1, 0, 0, 0, 0);
                case TimeUnit.Decade:
                    return cal.ToDateTime(Math.Max(1, year - year % 10), 1, 1, 0, 0, 0, 0);
                case TimeUnit.Year:
                    return cal.ToDateTime(year, 1, 1, 0, 0, 0, 0);
                case TimeUnit.HalfYear:
                    return cal.ToDateTime(year, (month - 1) / 6 * 6 + 1, 1, 0, 0, 0, 0);
                case TimeUnit.Quarter:
                    return cal.ToDateTime(year, (month - 1) / 3 * 3 + 1, 1, 0, 0, 0, 0);
                case TimeUnit.Month:
                    return cal.ToDateTime(year, month, 1, 0, 0, 0, 0);
                case TimeUnit.Week:
                    {
                        int back = ((int)cal.GetDayOfWeek(time) - (int)format.FirstDayOfWeek + 7) % 7;
                        DateTime day = time.Date;
                        return day.Ticks >= TimeSpan.TicksPerDay * back ? day.AddDays(-back) : DateTime.MinValue;
                    }
                case TimeUnit.Day:
                    return time.Date;
                case TimeUnit.HalfDay:
                    return time.Date.AddHours(time.Hour < 12 ? 0 : 12);
                case TimeUnit.Hour:
                    return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerHour, time.Kind);
                case TimeUnit.Minute:
                    return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerMinute, time.Kind);
                case TimeUnit.Second:
                    return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond, time.Kind);
                case TimeUnit.Millisecond:
                    return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerMillisecond, time.Kind);
                default:
                    return time;
            }
        }

        /// <summary>
        /// The number of whole units from one trimmed time to another.
        /// </summary>
        private static long UnitsBetween(Calendar cal, DateTime from, DateTime to, TimeUnit unit)
        {
            long months = (cal.GetYear(to) - cal.GetYear(from)) * 12L + (cal.GetMonth(to) - cal.GetMonth(from));
            switch (unit)
            {
                case TimeUnit.Century: return months / 1200;
                case TimeUnit.Decade: return months / 120;
                case TimeUnit.Year: return months / 12;
                case TimeUnit.HalfYear: return months / 6;
                case TimeUnit.Quarter: return months / 3;
                case TimeUnit.Month: return months;
                case TimeUnit.Week: return (to - from).Ticks / (7 * TimeSpan.TicksPerDay);
                case TimeUnit.Day: return (to - from).Ticks / TimeSpan.TicksPerDay;
                case TimeUnit.HalfDay: return (to - from).Ticks / (12 * TimeSpan.TicksPerHour);
                case TimeUnit.Hour: return (to - from).Ticks / TimeSpan.TicksPerHour;
                case TimeUnit.Minute: return (to - from).Ticks / TimeSpan.TicksPerMinute;
                case TimeUnit.Second: return (to - from).Ticks / TimeSpan.TicksPerSecond;
                case TimeUnit.Millisecond: return (to - from).Ticks / TimeSpan.TicksPerMillisecond;
                default: return 0;
            }
        }
    }
}
