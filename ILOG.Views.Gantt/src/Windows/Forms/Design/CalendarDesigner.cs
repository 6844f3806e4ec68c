/*
 * Provides design-time support for work calendars: a CodeDOM serializer, type converters for
 * picking calendars, and a component designer. WorkCalendarSerializer lets the serializer
 * registered for WorkCalendar's base type produce its usual statements, then appends method calls
 * that replay each non-default weekday and each stored period on the calendar's field. The
 * converters add the three shared static calendars to the values a reference converter already
 * offers, matching them by reference and by CalendarName. WorkCalendarDesigner edits or resets
 * working times through two verbs and reports each change through a hidden WorkingTimes property,
 * so the host sees the component as changed.
 */
namespace ILOG.Views.Gantt.Windows.Forms.Design
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;

    using System.Drawing.Design;

    using System.Globalization;

    using System.Reflection;
    using System.Reflection.Emit;

    using System.Windows.Forms;

    /// <summary>
    /// Serializes a WorkCalendar.
    /// </summary>
    internal class WorkCalendarSerializer : CodeDomSerializer
    {
        /// <summary>
        /// Creates a new <c>WorkCalendarSerializer</c>
        /// </summary>
        public WorkCalendarSerializer()
            : base()
        {
        }

        /// <summary>
        /// Deserializes a CodeDOM object.
        /// </summary>
        /// <param name="manager">A serialization manager.</param>
        /// <param name="codeDomObject">The CodeDOM object to be deserialized.</param>
        public override object Deserialize(IDesignerSerializationManager manager, object codeDomObject)
        {
            // Deserialization has no step of its own: the whole CodeDOM object goes to the
            // serializer registered for WorkCalendar's base type.
            CodeDomSerializer codeDomSerializer =
                (CodeDomSerializer)manager.GetSerializer(
                typeof(WorkCalendar).BaseType, typeof(CodeDomSerializer));
            return codeDomSerializer.Deserialize(manager, codeDomObject);
        }

        /// <summary>
        /// Serializes an object to CodeDOM.
        /// </summary>
        /// <param name="manager">A serialization manager.</param>
        /// <param name="value">The object to be serialized.</param>
        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            // The base type's serializer writes its statements first, and the calls built below
            // are appended after them in the same collection.
            CodeDomSerializer codeDomSerializer =
                (CodeDomSerializer)manager.GetSerializer(
                typeof(WorkCalendar).BaseType, typeof(CodeDomSerializer));
            object result = codeDomSerializer.Serialize(manager, value);

            // Extra calls are added only when the base serializer returns a statement collection;
            // any other result is returned unchanged. Working days come before periods, so in the
            // generated code the per-date settings run after the weekday settings.
            if (result is CodeStatementCollection)
            {
                CodeStatementCollection statements = (CodeStatementCollection)result;
                SerializeWorkingDays(manager, (WorkCalendar)value, statements);
                SerializePeriods(manager, (WorkCalendar)value, statements);
            }

            return result;
        }

        private void SerializeWorkingDays(
            IDesignerSerializationManager manager, WorkCalendar cal,
            CodeStatementCollection statements)
        {
            // Casting 0 to 6 covers DayOfWeek from Sunday to Saturday, with each day checked once.
            for (int i = 0; i < 7; i++)
            {
                SerializeWorkingDay(manager, cal, (DayOfWeek)i, statements);
            }
        }

        private void SerializePeriods(IDesignerSerializationManager manager, WorkCalendar cal, 
                         CodeStatementCollection statements)
        {
            // One statement is emitted per period that GetPeriods returns, in that order; a
            // calendar with no periods adds nothing.
            foreach (WorkingPeriod wkp in cal.GetPeriods())
            {
                SerializePeriod(manager, cal, wkp, statements);
            }
        }

        private void SerializePeriod(IDesignerSerializationManager manager, WorkCalendar cal,
                                     WorkingPeriod p, CodeStatementCollection statements)
        {
            // The target is this.<site name>, so the calendar must be sited, and its site name
            // must match the field that the base serializer declared.
            CodeFieldReferenceExpression exp = 
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), cal.Site.Name);

            CodeExpression statement;
            // A non-working period becomes SetNonWorking(start, end); a working one becomes
            // SetWorkingTimes(start, end, times) and carries its list of working times.
            if (!p.IsWorking)
            {
                statement = new CodeMethodInvokeExpression(
                    exp, "SetNonWorking",
                    SerializeDate(p.StartDate),
                    SerializeDate(p.EndDate)
                );
            }
            else
            {
                statement = new CodeMethodInvokeExpression(
                    exp, "SetWorkingTimes",
                    SerializeDate(p.StartDate),
                    SerializeDate(p.EndDate),
                    SerializeWorkingTime(p.GetWorkingTimes())
                );
            }

            // The expression is added directly; CodeStatementCollection.Add wraps it in an
            // expression statement.
            statements.Add(statement);
        }

        private CodeExpression SerializeDate(DateTime date)
        {
            // Emits new DateTime(year, month, day). The time-of-day part of the date is not
            // written, so it does not reach the generated code.
            return new CodeObjectCreateExpression(
                typeof(DateTime),
                new CodePrimitiveExpression(date.Year),
                new CodePrimitiveExpression(date.Month),
                new CodePrimitiveExpression(date.Day)
            );
        }

        private CodeExpression SerializeWorkingTime(WorkingTime[] wts)
        {
            // Each WorkingTime becomes new WorkingTime(TimeSpan.FromHours(start),
            // TimeSpan.FromHours(end)). For a slot from 8:30 to 12:00, TotalHours gives 8.5 and
            // 12. An empty input yields an empty array-creation expression.
            CodeExpression[] cwts = new CodeExpression[wts.Length];
            int i = 0;
            foreach (WorkingTime wt in wts)
            {
                cwts[i++] = new CodeObjectCreateExpression(
                    typeof(WorkingTime),
                    new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression("TimeSpan"), "FromHours",
                        new CodePrimitiveExpression(wt.StartTime.TotalHours)
                    ),
                    new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression("TimeSpan"), "FromHours",
                        new CodePrimitiveExpression(wt.EndTime.TotalHours)
                    )
                );
            }
            return new CodeArrayCreateExpression(typeof(WorkingTime), cwts);
        }

        private void SerializeWorkingDay(IDesignerSerializationManager manager, 
                                         WorkCalendar cal, DayOfWeek dow,
                                         CodeStatementCollection statements)
        {
            // A day that already matches the default working day emits nothing, so only customised
            // weekdays appear in the generated code.
            if (!cal.IsDefaultWorkingDay(dow))
            {
                CodeFieldReferenceExpression exp = 
                    new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), cal.Site.Name);
                // Refers to the day by name as DayOfWeek.<name>, for example DayOfWeek.Saturday
                // for value 6, rather than by its number.
                CodePropertyReferenceExpression prop =
                    new CodePropertyReferenceExpression(
                        new CodeTypeReferenceExpression("DayOfWeek"), 
                        Enum.GetName(typeof(DayOfWeek), dow));

                CodeExpression statement;
                // A working day is replayed with its working times, while a non-working day needs
                // only SetNonWorking(day).
                if (cal.IsWorkingDay(dow))
                {
                    statement = new CodeMethodInvokeExpression(
                        exp, "SetWorkingTimes", prop,
                        SerializeWorkingTime(cal.GetWorkingTimes(dow))
                    );
                }
                else
                {
                    statement = new CodeMethodInvokeExpression(exp, "SetNonWorking", prop);
                }

                statements.Add(statement);
            }
        }
    }

    /// <summary>
    /// A converter for displaying a ListBox showing all known work calendars.
    /// </summary>
    internal class CalendarReferenceConverter : ReferenceConverter
    {
        /// <summary>
        /// Creates a new <c>CalendarReferenceConvertor</c>
        /// </summary>
        public CalendarReferenceConverter()
            : base(typeof(WorkCalendar))
        {
        }

        /// <summary>
        /// Converts from a work calendar instance in this container to a string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
                                         object value, Type destinationType)
        {
            // Only the three shared static calendars are special-cased. They are matched by
            // reference and shown by their CalendarName. Every other value and every other
            // destination type goes to ReferenceConverter.
            if (destinationType == typeof(string))
            {
                if (value == WorkCalendar.Standard)
                {
                    return WorkCalendar.Standard.CalendarName;
                }

                if (value == WorkCalendar.TwentyFourHours)
                {
                    return WorkCalendar.TwentyFourHours.CalendarName;
                }

                if (value == WorkCalendar.NightShift)
                {
                    return WorkCalendar.NightShift.CalendarName;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts from a string to a work calendar instance in this container.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any input that is not a string is left to the base converter.
            if (!(value is string))
            {
                return base.ConvertFrom(context, culture, value);
            }

            string text = value as string;

            // Names are compared with exact, case-sensitive equality, in the same order as
            // ConvertTo. Text that matches none of the three falls through to the base lookup.
            if (text == WorkCalendar.Standard.CalendarName)
            {
                return WorkCalendar.Standard;
            }

            if (text == WorkCalendar.TwentyFourHours.CalendarName)
            {
                return WorkCalendar.TwentyFourHours;
            }

            if (text == WorkCalendar.NightShift.CalendarName)
            {
                return WorkCalendar.NightShift;
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Adds the possible standard values.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Base values are copied starting at index 3. The first of them is then moved to slot
            // 0, and slots 1 to 3 are filled with the three shared calendars. With base values [a,
            // b, c], the result is [a, Standard, TwentyFourHours, NightShift, b, c].
            StandardValuesCollection cols = base.GetStandardValues(context);
            object[] vals = new object[cols.Count + 3];
            cols.CopyTo(vals, 3);
            vals[0] = vals[3];
            vals[1] = WorkCalendar.Standard;
            vals[2] = WorkCalendar.TwentyFourHours;
            vals[3] = WorkCalendar.NightShift;
            return new StandardValuesCollection(vals);
        }
    }

    /// <summary>
    /// A converter for displaying a ListBox showing all known work calendars.
    /// </summary>
    internal class BaseCalendarReferenceConverter : CalendarReferenceConverter
    {
        /// <summary>
        /// Creates a new <c>BaseCalendarReferenceConverter</c>
        /// </summary>
        public BaseCalendarReferenceConverter()
            : base()
        {
        }

        /// <summary>
        /// Determines if the value is allowed to be set.
        /// </summary>
        protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
        {
            // A value is allowed only if the base converter allows it and it is not null.
            if (base.IsValueAllowed(context, value) && (value != null))
            {
                WorkCalendar cal = value as WorkCalendar;
                // The calendar whose property is being edited is refused, so a calendar is never
                // offered as its own base calendar.
                if (context != null && context.Instance == value)
                {
                    return false;
                }
                // Apart from that case, only calendars flagged IsBaseCalendar are allowed.
                return cal.IsBaseCalendar;
            }
            return false;
        }
    }

    /// <summary>
    /// Designer for the work calendar.
    /// </summary>
    internal class WorkCalendarDesigner : ComponentDesigner
    {
        /// <summary>
        /// Creates a new <c>WorkCalendarDesigner</c>
        /// </summary>
        public WorkCalendarDesigner()
            : base()
        {
        }

        /// <summary>
        /// Holds the verb collection, which is built on the first read of Verbs.
        /// </summary>
        DesignerVerbCollection verbs = null;

        /// <summary>
        /// Gets the verbs for this designer
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // The collection is built once and then reused, so both verbs keep the same
                // handler instances.
                if (verbs == null)
                {
                    verbs = new DesignerVerbCollection();
                    verbs.Add(new DesignerVerb("Edit Working Times...",
                                               new EventHandler(OnEdit)));
                    verbs.Add(new DesignerVerb("Reset Working Times...",
                                               new EventHandler(OnReset)));
                }
                return verbs;
            }
        }

        /// <summary>
        /// Preprocesses the properties.
        /// </summary>
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // Adds a design-only, hidden bool property named WorkingTimes whose owner type is this
            // designer, so it reads and writes the designer's WorkingTimes and not anything on the
            // calendar. The verb handlers name this property in their change notifications.
            properties["WorkingTimes"] =
                TypeDescriptor.CreateProperty(base.GetType(), "WorkingTimes", typeof(bool),
                                              DesignOnlyAttribute.Yes,
                                              CategoryAttribute.Design,
                                              new BrowsableAttribute(false));
        }

        /// <summary>
        /// Created on the first edit and reused for later ones.
        /// </summary>
        WorkingTimesDialog dialog;

        /// <summary>
        /// Backing value of the WorkingTimes property. It is flipped on every change so that each
        /// notification reports different old and new values.
        /// </summary>
        bool wt;

        /// <summary>
        /// Fake property to display the working times which is actually in the calendar.
        /// </summary>
        public bool WorkingTimes
        {
            get
            {
                return wt;
            }
            set
            {
                wt = value;
            }
        }

        /// <summary>
        /// Handler for "Edit Working Time" verb.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">An <c>EventArgs></c></param>
        private void OnEdit(object sender, EventArgs e)
        {
            WorkCalendar cal = (WorkCalendar)Component;
            if (dialog == null)
            {
                dialog = new WorkingTimesDialog();
            }
            // The dialog is pointed at the current component on every call, since the same dialog
            // instance may be reused.
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.Calendar = cal;
            // On cancel, nothing is applied and no change events are raised. On OK, the edits are
            // applied between the changing and changed notifications, so the host can record the
            // change around them.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                RaiseComponentChanging(TypeDescriptor.GetProperties(cal)["WorkingTimes"]);
                dialog.ApplyCalendarModification();
                // After the flip, !wt is the old value and wt is the new one, for example false
                // and then true on the first edit.
                wt = !wt;
                RaiseComponentChanged(TypeDescriptor.GetProperties(cal)["WorkingTimes"],
                                      !wt, wt);
            }
        }

        /// <summary>
        /// Handler for "Reset Working Times" verb.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">An <c>EventArgs></c></param>
        private void OnReset(object sender, EventArgs e)
        {
            WorkCalendar cal = (WorkCalendar)Component;
            // As in OnEdit, the changing event is raised before the calendar is changed.
            RaiseComponentChanging(TypeDescriptor.GetProperties(cal)["WorkingTimes"]);
            // Reset copies from the calendar's own base calendar when it has one, and otherwise
            // from the shared Standard calendar.
            if (cal.BaseCalendar != null)
            {
                cal.CopyFrom(cal.BaseCalendar);
            }
            else
            {
                cal.CopyFrom(WorkCalendar.Standard);
            }
            // Flipped as in OnEdit, so the changed notification passes distinct old and new
            // values.
            wt = !wt;
            RaiseComponentChanged(TypeDescriptor.GetProperties(cal)["WorkingTimes"],
                                  !wt, wt);
        }
    }
}
