/*
 * Lets a property editor pick a WorkCalendar from the owning ProjectSchedulingModel's base
 * calendars and shows it by name. ModelFromContext finds the model from the edited instance:
 * either the model itself, or a resource, activity, reservation or constraint through its
 * GanttModel. GetStandardValues and ConvertFrom both use that model. The drop-down list is a copy
 * of BaseCalendars, and the list is exclusive. A string converts to a base calendar with a
 * matching CalendarName, and a calendar converts back to its CalendarName.
 */
using System;
using System.ComponentModel;



namespace ILOG.Views.Gantt.Data
{

    class BaseCalendarsTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns null for a null context or for an instance of any type not tested below, so
        /// callers must handle a missing model.
        /// </summary>
        ProjectSchedulingModel ModelFromContext(ITypeDescriptorContext context)
        {
            ProjectSchedulingModel model = null;
            if (context == null)
                return null;
            object o = context.Instance;
            if (o is ProjectSchedulingModel)
                model = (ProjectSchedulingModel)o;
            else if (o is SchedulingResource)
                model = ((SchedulingResource)o).GanttModel;
            else if (o is SchedulingActivity)
                model = ((SchedulingActivity)o).GanttModel;
            else if (o is SchedulingReservation)
                model = ((SchedulingReservation)o).GanttModel;
            else if (o is SchedulingConstraint)
                model = ((SchedulingConstraint)o).GanttModel;
            return model;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //It's ok to return true even if in the end the
            //returned collection is empty.
            //We need this so some code is called in the rest of
            //the converter
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ProjectSchedulingModel model = ModelFromContext(context);
            if (model == null)
            {
                //Should not happen, but just in case...
                object[] empty = new object[0];
                // With no model the list is empty rather than an error.
                return new StandardValuesCollection(empty);
            }
            // The copy is a snapshot: calendars added to the model later appear only when the list
            // is fetched again.
            object[] values = new object[model.BaseCalendars.Count];
            model.BaseCalendars.CopyTo(values, 0);
            return new StandardValuesCollection(values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the editor accepts only listed calendars and not typed-in text.
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context,
                                            Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                                           System.Globalization.CultureInfo culture,
                                           object value)
        {
            if (value is string)
            {
                ProjectSchedulingModel model = ModelFromContext(context);
                if (model != null)
                {
                    // The match is exact string equality, and with duplicate names the first
                    // calendar in collection order wins. With no match or no model, control falls
                    // to the base converter.
                    foreach (WorkCalendar cal in model.BaseCalendars)
                    {
                        if (cal.CalendarName == (string)value)
                            return cal;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
                                          Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            // Value is cast to WorkCalendar, and the name returned is the text that ConvertFrom
            // later looks up.
            if (destinationType == typeof(string))
                return ((WorkCalendar)value).CalendarName;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
