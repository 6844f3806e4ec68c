using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;
using System.Data;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// A type converter used to work on model duration: it converts to
    /// a TimeSpan in minutes.
    /// </summary>
    public class WorkDurationConverter : TypeConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkDurationConverter()
        {
        }

        /// <summary>
        /// Converts from: supports strings using <see cref="ParsePrettyTimeSpan"/>.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts to: support strings using <see cref="ParsePrettyTimeSpan"/>.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// See <see cref="TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)"/>.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return ParsePrettyTimeSpan(GetModel(context), (string)value, culture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// This finds the model for the object being edited, so its per-day, per-week and per-month
        /// rates apply. It returns null when there is no context or the type is not known, and
        /// callers then use the static defaults.
        /// </summary>
        private ProjectSchedulingModel GetModel(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
                return null;

            object o = context.Instance;
            if (o is ProjectSchedulingModel)
                return o as ProjectSchedulingModel;
            else if (o is SchedulingActivity)
                return (o as SchedulingActivity).GanttModel;
            else if (o is SchedulingResource)
                return (o as SchedulingResource).GanttModel;
            else if (o is SchedulingConstraint)
                return (o as SchedulingConstraint).GanttModel;
            else if (o is SchedulingReservation)
                return (o as SchedulingReservation).GanttModel;

            return null;
        }

        /// <summary>
        /// See <see cref="TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)"/>.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (destinationType == typeof(string) && value is TimeSpan)
            {
                return PrettyTimeSpan(GetModel(context), (TimeSpan)value, culture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static double GetDoubleFromString(string s, string suffix, CultureInfo info)
        {
            // The caller has already checked that s ends with suffix, so this cut never goes out
            // of range. For example "2.5h" with suffix "h" leaves "2.5" to parse.
            s = s.Substring(0, s.Length - suffix.Length);
            // This parses with the given culture, so the decimal separator follows info. Text that
            // is not a number, such as leftover spaces or letters, throws FormatException.
            return Double.Parse(s, info);
        }

        // Variables used to parse durations: default values
        private static double _minutesperday = 480;
        private static double _minutesperweek = 2400;
        private static double _dayspermonth = 20;

        /// <summary>
        /// A utility routine that converts a string to a duration expressed in terms
        /// of TimeSpan.
        /// </summary>
        /// <remarks>
        /// This routine recognizes strings of the form &lt;duration&gt;&lt;unit&gt;.
        /// The unit strings for hours, days, weeks and months are read from the
        /// resource file, in long and short forms. A string without an unit string
        /// is parsed as a floating point number representing the number of days.
        /// </remarks>
        /// <param name="model">The model to use for end computing a duration.</param>
        /// <param name="s">The string to parse.</param>
        /// <param name="info">The culture information.</param>
        /// <returns></returns>
        public static TimeSpan ParsePrettyTimeSpan(ProjectSchedulingModel model, string s, CultureInfo info)
        {
            string suffix;
            double value;

            // test hours
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Hour);
            // Long unit names are tested before short ones, and hours before days, weeks and
            // months. If a short suffix is a tail of a long name, testing it first would leave
            // part of the unit word in the number and make the parse fail.
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromHours(value);
            }

            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Hours);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromHours(value);
            }

            // The model's own rate takes priority over the static default. This keeps parsing the
            // same as PrettyTimeSpan for the same model.
            double minutesPerDay = model != null ? model.MinutesPerDay : _minutesperday;

            // test days
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Day);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerDay);
            }

            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Days);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerDay);
            }

            double minutesPerWeek = model != null ? model.MinutesPerWeek : _minutesperweek;
            // test weeks
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Week);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerWeek);
            }

            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Weeks);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerWeek);
            }

            double daysPerMonth = model != null ? model.DaysPerMonth : _dayspermonth;
            // test months
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Month);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                // A month is turned into days first and then into minutes. With the defaults, 1
                // month = 20 × 480 = 9600 minutes. It does not depend on the week length.
                return TimeSpan.FromMinutes(value * daysPerMonth * minutesPerDay);
            }

            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Months);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * daysPerMonth * minutesPerDay);
            }

            // test short hours
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.ShortHours);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromHours(value);
            }

            // test short days
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.ShortDays);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerDay);
            }


            // test short weeks
            suffix = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.ShortWeeks);
            if (s.EndsWith(suffix))
            {
                value = GetDoubleFromString(s, suffix, info);
                return TimeSpan.FromMinutes(value * minutesPerWeek);
            }

            // else return value in days
            value = Double.Parse(s, info) * minutesPerDay;
            return TimeSpan.FromMinutes(value);
        }

        /// <summary>
        /// Converts a TimeSpan to an appropriate string representation for the tasks.
        /// </summary>
        /// <remarks>
        /// This routine expresses durations in days, using the number of minutes
        /// per day of the model.
        /// </remarks>
        /// <param name="model">The model where the duration appears.</param>
        /// <param name="ts">The duration as a TimeSpan.</param>
        /// <param name="info">The culture information.</param>
        /// <returns></returns>
        public static string PrettyTimeSpan(ProjectSchedulingModel model, TimeSpan ts, CultureInfo info)
        {
            // Only this method replaces a null culture. ParsePrettyTimeSpan passes info on
            // unchanged.
            if (info == null)
            {
                info = CultureInfo.CurrentCulture;
            }

            double minutesPerDay = model != null ? model.MinutesPerDay : _minutesperday;

            string singularDay = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Day);
            string pluralDay = Internal.ViewsResourceManager.GetString(info, Internal.ViewsResourceManager.Days);

            double minutes = ts.TotalMinutes;
            // Zero gets its own branch so that it is written with the plural unit, with no decimal
            // formatting.
            if (minutes == 0) return "0 " + pluralDay;

            // Output is always in days, whatever unit was typed. For example 720 minutes at 480
            // per day becomes "1.5" days. The "0.##" format keeps at most two decimals, so a round
            // trip through text can lose precision.
            double days = minutes / minutesPerDay;
            // The singular form is used only when the value is exactly 1. A value such as 1.001
            // prints as "1" but still takes the plural form.
            return days.ToString("0.##", info) + " " + (days == 1 ? singularDay : pluralDay);
        }
    }
}
