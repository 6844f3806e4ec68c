using System;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Reflection;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
    #region DayOfWeekSettings

    /// <summary>
    /// <p class="body">Stores information about the DayOfWeek.</p>
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(DayOfWeekSettings.DayOfWeekSettingsTypeConverter))]
    public class DayOfWeekSettings : SubObjectBase, ISerializable
    {
        #region Private Members

        // Serialization tags
        //
        private const string serializeTag = "Tag";
        /// <summary>
        /// These keys differ from those in DayOfWeek for the working times. The two classes'
        /// streams are not interchangeable.
        /// </summary>
        private const string serializeDayOfTheWeek = "DayOfTheWeek";
        private const string serializeIsWorkDay = "IsWorkDay";
        private const string serializeWorkDayStartTime = "WorkDayStartTime";
        private const string serializeWorkDayEndTime = "WorkDayEndTime";

        // Instance variables
        //
        private System.DayOfWeek dayOfTheWeek = System.DayOfWeek.Sunday;

        /// <summary>
        /// Default means no explicit setting here. Callers decide what an unset value resolves to.
        /// </summary>
        private DefaultableBoolean isWorkDay = DefaultableBoolean.Default;

        /// <summary>
        /// Null means not set. The getters then return the calendar-wide defaults, and nothing is
        /// persisted.
        /// </summary>
        private object workDayStartTime = null;
        private object workDayEndTime = null;

        /// <summary>
        /// The owner is null for instances made through the public constructor until InitOwner
        /// runs.
        /// </summary>
        private Owner owner    = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dayOfTheWeek">The <b>System.DayOfWeek</b> that this instance will reflect</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DayOfWeekSettings(System.DayOfWeek dayOfTheWeek)
        {
            // The public constructor takes System.DayOfWeek directly, with no enum cast, and
            // leaves the owner unset.
            this.dayOfTheWeek = dayOfTheWeek;
        }

        internal DayOfWeekSettings(Owner owner, System.DayOfWeek dayOfTheWeek)
        {
            this.owner = owner;
            this.dayOfTheWeek = dayOfTheWeek;
        }
        #endregion //Constructors

        #region Methods

        #region Public

        /// <summary>
        /// Owning Owner object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Owner Owner
        {
            get { return this.owner; }
        }

        /// <summary>
        /// The owning UltraCalendarInfo object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public UltraCalendarInfo CalendarInfo
        {
            get
            {
                // Without an owner there is no calendar, so the working-time setters skip the
                // logical-day checks.
                if (this.owner == null)
                    return null;

                return this.owner.CalendarInfo;
            }
        }

        /// <summary>
        /// Returns the day of the week enum value for this step setting. (read-only).
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_P_DayOfWeekSettings_DayOfTheWeek")]
        public System.DayOfWeek DayOfTheWeek
        {
            get { return this.dayOfTheWeek; }
        }

        #region IsWorkDay

        /// <summary>
        /// Gets or sets a value indicating whether DayOfWeekEnum should be working day or not.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_DayOfWeekSettings_IsWorkDay")]
        public DefaultableBoolean IsWorkDay
        {
            get { return this.isWorkDay; }
            set
            {
                if (this.isWorkDay != value)
                {
                    this.isWorkDay = value;
                    this.NotifyPropChange(PropertyIds.IsWorkDay);
                }
            }
        }

        /// <summary>
        /// Returns true if IsWorkDay property should be persisted.
        /// </summary>
        /// <returns>True if the IsWorkDay property has been set to other than its default value.</returns>
        public bool ShouldSerializeIsWorkDay()
        {
            // Only an explicit true or false is persisted; Default is never written.
            return this.isWorkDay != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets IsWorkDay property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsWorkDay()
        {
            this.IsWorkDay = DefaultableBoolean.Default;
        }
        #endregion //IsWorkDay

        #region WorkDayStartTime

        [Editor(typeof(Infragistics.Win.UltraWinSchedule.TimeUIEditorDropdown), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TimeTypeConverter))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_DayOfWeekSettings_WorkDayStartTime")]
        public DateTime WorkDayStartTime
        {
            // Reading an unset value returns the calendar default but leaves the field null.
            // Reading and writing back the same value therefore makes it explicit.
            get { return this.workDayStartTime == null ? UltraCalendarInfo.workDayStartTimeDefault : (DateTime)this.workDayStartTime; }
            set
            {
                DateTime newWorkDayStartTime = UltraCalendarInfo.RemoveDate(value);

                // An unset field always counts as a change. Assigning the default time still
                // stores it, and from then on it is persisted.
                if (this.workDayStartTime == null || newWorkDayStartTime != (DateTime)this.workDayStartTime)
                {
                    UltraCalendarInfo calendarInfo = this.CalendarInfo;
                    // CalendarInfo can be null if we are inside of an unsited User Control
                    if (calendarInfo != null && calendarInfo.IsLogicalDayDifferent)
                    {
                        // Only extentStart is used here; the extent is taken for today's date.
                        DateTime extentStart;
                        DateTime extentEnd;
                        calendarInfo.GetLogicalDayExtent(DateTime.Today, out extentStart, out extentEnd);

                        if (!calendarInfo.DoesDateIntersectWithAnyLogicalDay(newWorkDayStartTime))
                        {
                            // if the specified time doesn't fall into any logical day, then just set the time to the start of the logical day
                            newWorkDayStartTime = UltraCalendarInfo.RemoveDate(extentStart);
                        }
                    }
                    else if (this.workDayEndTime != null && newWorkDayStartTime > (DateTime)this.workDayEndTime)
                        this.workDayEndTime = newWorkDayStartTime;

                    // The boxed DateTime goes into an object field, which is what keeps "set"
                    // distinguishable from "unset".
                    this.workDayStartTime = newWorkDayStartTime;
                    this.NotifyPropChange(PropertyIds.WorkDayStartTime);
                }
            }
        }

        /// <summary>
        /// Returns true if WorkDayStartTime property should be persisted.
        /// </summary>
        /// <returns>True if the WorkDayStartTime property has been set to other than its default value.</returns>
        public bool ShouldSerializeWorkDayStartTime()
        {
            // Persistence depends only on whether a value was set, not on whether it differs from
            // the calendar default.
            return this.workDayStartTime != null;
        }

        /// <summary>
        /// Resets WorkDayStartTime property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWorkDayStartTime()
        {
            // Clearing the value notifies only when something was set, so resetting an unset value
            // is silent.
            if (this.workDayStartTime != null)
            {
                this.workDayStartTime = null;
                this.NotifyPropChange(PropertyIds.WorkDayStartTime);
            }
        }
        #endregion //WorkDayStartTime

        #region WorkDayEndTime
        [Editor(typeof(Infragistics.Win.UltraWinSchedule.TimeUIEditorDropdown), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TimeTypeConverter))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_DayOfWeekSettings_WorkDayEndTime")]
        public DateTime WorkDayEndTime
        {
            get { return this.workDayEndTime == null ? UltraCalendarInfo.workDayEndTimeDefault : (DateTime)this.workDayEndTime; }
            set
            {
                DateTime newWorkDayEndTime = UltraCalendarInfo.RemoveDate(value);

                // As with the start time, an unset end always counts as a change.
                if (this.workDayEndTime == null || newWorkDayEndTime != (DateTime)this.workDayEndTime)
                {
                    UltraCalendarInfo calendarInfo = this.CalendarInfo;
                    // CalendarInfo can be null if we are inside of an unsited User Control
                    if (calendarInfo != null && calendarInfo.IsLogicalDayDifferent)
                    {
                        // Only extentEnd is used here; the extent is taken for today's date.
                        DateTime extentStart;
                        DateTime extentEnd;
                        calendarInfo.GetLogicalDayExtent(DateTime.Today, out extentStart, out extentEnd);

                        if (!calendarInfo.DoesDateIntersectWithAnyLogicalDay(newWorkDayEndTime))
                        {
                            // if the specified time doesn't fall into any logical day, then just set the time to the end of the logical day
                            newWorkDayEndTime = UltraCalendarInfo.RemoveDate(extentEnd);
                        }
                    }
                    else if (this.workDayStartTime != null && newWorkDayEndTime < (DateTime)this.workDayStartTime)
                        this.workDayStartTime = newWorkDayEndTime;

                    this.workDayEndTime = newWorkDayEndTime;
                    this.NotifyPropChange(PropertyIds.WorkDayEndTime);
                }
            }
        }

        /// <summary>
        /// Returns true if WorkDayEndTime property should be persisted.
        /// </summary>
        /// <returns>True if the WorkDayEndTime property has been set to other than its default value.</returns>
        public bool ShouldSerializeWorkDayEndTime()
        {
            // Persistence depends only on whether the end was set explicitly.
            return this.workDayEndTime != null;
        }

        /// <summary>
        /// Resets WorkDayEndTime property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWorkDayEndTime()
        {
            // This raises no notification when the end was already unset.
            if (this.workDayEndTime != null)
            {
                this.workDayEndTime = null;
                this.NotifyPropChange(PropertyIds.WorkDayEndTime);
            }
        }
        #endregion //WorkDayEndTime
        #endregion

        #region Public


        /// <summary>
        /// Returns true if any property has a non-default value.
        /// </summary>
        /// <returns>True if a property will be serialized.</returns>
        public bool ShouldSerialize()
        {
            // Tag counts too, so an instance whose only non-default value is a tag is still
            // persisted.
            return this.ShouldSerializeIsWorkDay() ||
                   this.ShouldSerializeWorkDayStartTime() ||
                   this.ShouldSerializeWorkDayEndTime() ||
                   this.ShouldSerializeTag();
        }

        /// <summary>
        /// Resets all properties in this class to their default values.
        /// </summary>
        public void Reset()
        {
            // Keep this in sync with constructor
            this.ResetIsWorkDay();

            // The resets clear the fields directly rather than going through the setters, so no
            // start/end adjustment happens here.
            this.ResetWorkDayStartTime();
            this.ResetWorkDayEndTime();

            this.ResetTag();
        }
        #endregion

        /// <summary>
        /// This attaches the owner after construction, which enables the logical-day checks in the
        /// setters.
        /// </summary>
        internal void InitOwner(Owner owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Return Resolved Information about the Day Of Week
        /// </summary>
        /// <returns>Resolved Information about the Day Of Week</returns>
        public override string ToString()
        {
            // The format is the number followed by the enum name, not a culture name. Monday gives
            // "[1] - Monday".
            return string.Format("[{0}] - {1}", ((int)this.DayOfTheWeek).ToString("d1"), this.DayOfTheWeek.ToString());
        }

        #endregion // Methods

        #region Serialization

        /// <summary>
        /// Deserialization ctor
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected DayOfWeekSettings(SerializationInfo info, StreamingContext context)
        {
            // Reset leaves everything unset first. Any property missing from the stream stays at
            // Default or null.
            this.Reset();

            // Entries can arrive in any order, and unknown names are ignored by the default case.
            foreach (SerializationEntry serEntry in info)
            {
                switch (serEntry.Name)
                {
                    case DayOfWeekSettings.serializeTag:
                        this.DeserializeTag(serEntry);
                        break;
                    case DayOfWeekSettings.serializeIsWorkDay:
                        this.isWorkDay = (DefaultableBoolean)Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.isWorkDay);
                        break;
                    case DayOfWeekSettings.serializeDayOfTheWeek:
                        // Unlike DayOfWeek, the day value is not checked against the defined enum
                        // values here.
                        this.dayOfTheWeek = (System.DayOfWeek)Utils.DeserializeProperty(serEntry, typeof(System.DayOfWeek), this.dayOfTheWeek);
                        break;
                    case DayOfWeekSettings.serializeWorkDayStartTime:
                        // The value is read as object, so the stored boxed DateTime is kept
                        // without going through the setter, and no logical-day or ordering
                        // adjustment is applied on load.
                        this.workDayStartTime = Utils.DeserializeProperty(serEntry, typeof(object), this.workDayStartTime);
                        break;
                    case DayOfWeekSettings.serializeWorkDayEndTime:
                        this.workDayEndTime = Utils.DeserializeProperty(serEntry, typeof(object), this.workDayEndTime);
                        break;
                    default:
                        break;
                }
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The day is always written, while the other values are written only when explicitly
            // set.
            Utils.SerializeProperty(info, DayOfWeekSettings.serializeDayOfTheWeek, this.dayOfTheWeek);

            this.SerializeTag(info);

            if (this.ShouldSerializeIsWorkDay())
                Utils.SerializeProperty(info, DayOfWeekSettings.serializeIsWorkDay, this.isWorkDay);

            // Only set values are written. An unset time stays absent from the stream and loads
            // back as null.
            if (this.ShouldSerializeWorkDayStartTime())
                Utils.SerializeProperty(info, DayOfWeekSettings.serializeWorkDayStartTime, this.workDayStartTime);

            if (this.ShouldSerializeWorkDayEndTime())
                Utils.SerializeProperty(info, DayOfWeekSettings.serializeWorkDayEndTime, this.workDayEndTime);
        }
        #endregion // Serialization

        #region DayOfWeekSettingsTypeConverter

        /// <summary>
        /// TypeConverter
        /// </summary>
        public sealed class DayOfWeekSettingsTypeConverter : ExpandableObjectConverter
        {
            #region CanConvertTo

            /// <summary>
            /// Overridden. <!--Returns whether this converter can convert the object to the specified type, using the specified context.-->
            /// </summary>
            /// <param name="context"><!--An ITypeDescriptorContext that provides a format context.--></param>
            /// <param name="destinationType"><!--A Type that represents the type you want to convert to.--></param>
            /// <returns><!--true to indicate that this converter can convert the object to the specified type; otherwise, false.--></returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Returning true for InstanceDescriptor lets the designer emit constructor code
                // for this type.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            #endregion // CanConvertTo

            #region ConvertTo
            /// <summary>
            /// Overridden. <!--Converts the given value object to the specified type, using the specified context.-->
            /// </summary>
            /// <param name="context"><!--An ITypeDescriptorContext that provides a format context.--></param>
            /// <param name="culture"><!--A CultureInfo object. If null is passed, the current culture is assumed.--></param>
            /// <param name="value"><!--The Object to convert.--></param>
            /// <param name="destinationType"><!--The Type to convert the value parameter to.--></param>
            /// <returns><!--An Object that represents the converted value.--></returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // A null destination throws before any type check.
                if (null == destinationType)
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));

                // Other destination types, or values of a different type, go to the base
                // ExpandableObjectConverter.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is DayOfWeekSettings)
                {
                    DayOfWeekSettings settings = (DayOfWeekSettings)value;
                    System.Reflection.ConstructorInfo constructorInfo;
                    // This looks up the public constructor taking System.DayOfWeek. If it changes,
                    // the lookup returns null and the base converter is used.
                    constructorInfo = typeof(DayOfWeekSettings).GetConstructor(new Type[] { typeof(System.DayOfWeek) });
                    if (constructorInfo != null)
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, new object[] { settings.dayOfTheWeek }, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
            #endregion //ConvertTo
        }
        #endregion //DayOfWeekSettingsTypeConverter
    }
    #endregion //DayOfWeekSettings

}
