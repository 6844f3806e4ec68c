// Stand-in for the ILOG Gantt ActivityCalendarTypeConverter (missing from the partial source of
// ILOG.Views.Gantt), written from its caller: SchedulingActivity.Calendar, whose null value
// means the model's calendar. The model's base calendars as BaseCalendarsTypeConverter lists
// them; a null calendar shows as an empty text, and an empty text means null.
using System;
using System.ComponentModel;
using System.Globalization;

namespace ILOG.Views.Gantt.Data
{
    class ActivityCalendarTypeConverter : BaseCalendarsTypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string && ((string)value).Length == 0)
                return null;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value == null)
                return "";
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
