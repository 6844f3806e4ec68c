using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
    #region DayOfWeek

    /// <summary>
    /// Stores information about the DayOfWeek.
    /// </summary>
    /// <seealso cref="UltraCalendarInfo.DaysOfWeek"/>
    [Serializable()]
    [TypeConverter(typeof(DayOfWeek.DayOfWeekTypeConverter))]
    public class DayOfWeek : SubObjectBase, ISerializable
    {
        #region Private Members

        // Serialization tags
        //
        private const string serializeTag = "Tag";
        /// <summary>
        /// These names are the keys in the serialization stream. Renaming one means data saved
        /// under the old name is no longer recognized and is silently skipped when loading.
        /// </summary>
        private const string serializeLongDesc = "LongDescription";
        private const string serializeShortDesc = "ShortDescription";
        private const string serializeDayOfWeek = "DayOfTheWeek";
        private const string serializeEnabled = "Enabled";
        private const string serializeVisible = "Visible";
        private const string serializeIsWorkDay = "IsWorkDay";
        private const string serializeWorkStartTime = "WorkStartTime";
        private const string serializeWorkEndTime = "WorkEndTime";

        // Instance variables
        //
        private UltraCalendarInfo owningCalendarInfo = null;
        /// <summary>
        /// Sunday is only a placeholder. Every constructor overwrites it, except when a stream has
        /// no valid DayOfTheWeek entry.
        /// </summary>
        private DayOfWeekEnum dayOfWeek = DayOfWeekEnum.Sunday;


        /// <summary>
        /// The empty default is what makes LongDescriptionResolved fall back to the culture's day
        /// name.
        /// </summary>
        private string longDescription = longDescriptionDefault;
        private static string longDescriptionDefault   = string.Empty;

        private string shortDescription = shortDescriptionDefault;
        private static string shortDescriptionDefault      = string.Empty;

        private bool enabled = enabledDefault;
        private static bool enabledDefault       = true;

        private bool visible = visibleDefault;
        private static bool visibleDefault       = true;

        /// <summary>
        /// This is not a static default like the other flags, because the default depends on the
        /// day. Each constructor sets it through IsWorkDayDefault.
        /// </summary>
        private bool isWorkDay = false;

        /// <summary>
        /// The working hours start from the calendar-wide defaults. ShouldSerializeWorkDayStartTime
        /// and ShouldSerializeWorkDayEndTime compare against those same values.
        /// </summary>
        private DateTime workDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
        private DateTime workDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;

        #endregion //Private Members

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dayOfWeek">The <b>DayOfWeek</b> that this DayOfWeek instance will reflect</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DayOfWeek( System.DayOfWeek dayOfWeek )
        {
            // The cast keeps the numeric value, so DayOfWeekEnum has to share System.DayOfWeek's
            // numbering. LongDescriptionResolved and the type converter cast back the other way.
            this.dayOfWeek      = (DayOfWeekEnum)dayOfWeek;
            // The flag is derived from the day, so Saturday and Sunday start as non-working and
            // the other days as working.
            this.isWorkDay = IsWorkDayDefault(this.dayOfWeek);
        }

        /// <summary>
        /// This constructor is used by the owning calendar. The public constructor leaves the owner
        /// null until InitCalendarInfo runs.
        /// </summary>
        internal DayOfWeek( UltraCalendarInfo owningCalendarInfo, DayOfWeekEnum dayOfWeek )
        {
            this.owningCalendarInfo = owningCalendarInfo;
            this.dayOfWeek          = dayOfWeek;
            this.isWorkDay = IsWorkDayDefault(dayOfWeek);
        }
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Resets all properties in this class to their default values.
        /// </summary>
        public void Reset( )
        {
            // Keep this in sync with constructor
            this.ResetLongDescription();
            // Each reset goes through the property setter, so a value that actually changes raises
            // its own property change notification.
            this.ResetShortDescription();
            this.ResetTag();
            this.ResetEnabled();
            this.ResetVisible();
            this.ResetIsWorkDay();
            // With no owner, or with a logical day equal to the calendar day, each of these two
            // resets can also move the other time to keep start no later than end.
            this.ResetWorkDayStartTime();
            this.ResetWorkDayEndTime();
        }

        /// <summary>
        /// Returns true if any property has a non-default value.
        /// </summary>
        /// <returns>True if a property will be serialized.</returns>
        public bool ShouldSerialize( )
        {
            // The whole instance is persisted if even one property differs from its default.
            return this.ShouldSerializeTag() 
                || this.ShouldSerializeLongDescription()
                || this.ShouldSerializeShortDescription()
                || this.ShouldSerializeEnabled()
                || this.ShouldSerializeVisible()

                || this.ShouldSerializeIsWorkDay()
                || this.ShouldSerializeWorkDayStartTime()
                || this.ShouldSerializeWorkDayEndTime()
                ;
        }

        /// <summary>
        /// Constructor used to deserialize a <b>DayOfWeek</b> from a serialization stream.
        /// </summary>
        /// <param name="info">The Serialization Information</param>
        /// <param name="context">The Streaming Context</param>
        protected DayOfWeek ( SerializationInfo info, StreamingContext context )
        {
            // The fields are set explicitly before Reset because the setters Reset calls read the
            // current day and the current working times.
            this.owningCalendarInfo = null;
            this.dayOfWeek = DayOfWeekEnum.Sunday;
            this.longDescription = longDescriptionDefault;
            this.shortDescription = shortDescriptionDefault;
            this.enabled = enabledDefault;
            this.visible = visibleDefault;
            this.isWorkDay = false;
            this.workDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
            this.workDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;
            // This records whether the stream had an IsWorkDay entry. Without it, the default
            // cannot be derived until the day has been read.
            bool workingDayAlreadySet = false;
            // The owner is still null here, so the working-time resets take the plain start/end
            // ordering branch in their setters.
            this.Reset();

            // Entries can arrive in any order. Names that match no case are ignored, so extra data
            // in the stream is tolerated.
            foreach (SerializationEntry serEntry in info)
            {
                switch (serEntry.Name)
                {
                    case serializeTag:
                        this.DeserializeTag(serEntry);
                        break;
                    case serializeLongDesc:
                        this.longDescription = (string)Utils.DeserializeProperty(serEntry, typeof(string), this.longDescription);
                        break;
                    case serializeShortDesc:
                        this.shortDescription = (string)Utils.DeserializeProperty(serEntry, typeof(string), this.shortDescription);
                        break;
                    case serializeDayOfWeek:
                        // The value is read as an int and checked before casting. An undefined
                        // number leaves the day at Sunday instead of storing an invalid enum
                        // value.
                        int tempValue = (int)Utils.DeserializeProperty(serEntry, typeof(DayOfWeekEnum), this.dayOfWeek);
                        if (Enum.IsDefined(typeof(DayOfWeekEnum), tempValue))
                        {
                            this.dayOfWeek = (DayOfWeekEnum)tempValue;
                        }
                        break;
                    case serializeEnabled:
                        this.enabled = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), this.enabled);
                        break;
                    case serializeVisible:
                        this.visible = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), this.visible);
                        break;
                    case serializeIsWorkDay:
                        // IsWorkDay is only written when it differs from the default for its day.
                        // Its presence therefore means an explicit value.
                        workingDayAlreadySet = true;
                        this.isWorkDay = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), this.isWorkDay);
                        break;
                    case serializeWorkStartTime:
                        this.workDayStartTime = (DateTime)Utils.DeserializeProperty(serEntry, typeof(DateTime), this.workDayStartTime);
                        break;
                    case serializeWorkEndTime:
                        this.workDayEndTime = (DateTime)Utils.DeserializeProperty(serEntry, typeof(DateTime), this.workDayEndTime);
                        break;
                }
            }
            // This runs after the loop because the DayOfTheWeek entry may come after the other
            // entries. Example: a stream holding only DayOfTheWeek = Saturday ends with isWorkDay
            // false.
            if (!workingDayAlreadySet)
            {
                this.isWorkDay = IsWorkDayDefault(this.dayOfWeek);
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The day is always written, even though the other properties are written only when
            // non-default. On load, the defaults of IsWorkDay depend on it.
            Utils.SerializeProperty(info, serializeDayOfWeek, this.dayOfWeek);


            this.SerializeTag(info);

			// Each remaining property is written only when non-default. The loading constructor
			// restores every absent one to its default.
			if (this.ShouldSerializeLongDescription())
                Utils.SerializeProperty(info, serializeLongDesc, this.longDescription );

            if (this.ShouldSerializeShortDescription())
                Utils.SerializeProperty(info, serializeShortDesc, this.shortDescription );

            if (this.ShouldSerializeEnabled())
                Utils.SerializeProperty(info, serializeEnabled, this.enabled );

            if (this.ShouldSerializeVisible())
                Utils.SerializeProperty(info, serializeVisible, this.visible);

            if (this.ShouldSerializeIsWorkDay())
                Utils.SerializeProperty(info, serializeIsWorkDay, this.isWorkDay);

            if (this.ShouldSerializeWorkDayStartTime())
                Utils.SerializeProperty(info, serializeWorkStartTime, this.workDayStartTime);

            if (this.ShouldSerializeWorkDayEndTime() )
                Utils.SerializeProperty(info, serializeWorkEndTime, this.workDayEndTime);
        }

        /// <summary>
        /// Initializes the CalendarInfo for this instance.
        /// </summary>
        /// <param name="calendarInfo">The CalendarInfo instance that has a subset of DayOfWeek instances.</param>
        internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
        {
            // This attaches the owner after construction. Until then, the working-time setters
            // skip the logical-day handling.
            this.owningCalendarInfo = calendarInfo;
        }
        #endregion //Methods

        #region Properties

        /// <summary>
        /// Returns the owning <see cref="UltraCalendarInfo"/> of this instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraCalendarInfo CalendarInfo 
        {
            // This is null for an instance made through the public constructor and for a
            // deserialized instance, until InitCalendarInfo is called.
            get { return this.owningCalendarInfo; }
        }

        /// <summary>
        /// Returns/sets the long description of the DayOfWeek.
        /// </summary>
        /// <remarks>
        /// If the <b>LongDescription</b> is set to an string.Empty or null value, the <see cref="LongDescriptionResolved"/>
        /// property provides the DayOfWeek name in the current culture locale.
        /// </remarks>
        /// <seealso cref="LongDescriptionResolved"/>
        /// <seealso cref="ShortDescription"/>
        /// <seealso cref="ShortDescriptionResolved"/>
        /// <seealso cref="Enabled"/>
        /// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
        /// 
        [LocalizedDescription("LD_DayOfWeek_P_LongDescription")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public string LongDescription
        {
            get { return this.longDescription; }
            set
            { 
                // The notification fires only on a real change, so assigning the same string twice
                // raises nothing.
                if ( value != this.longDescription )
                {
                    this.longDescription = value;
                    this.NotifyPropChange( PropertyIds.LongDescription );
                }
            }
        }
		
        /// <summary>
        /// Resets LongDescription property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetLongDescription()
        {
            this.LongDescription = longDescriptionDefault;
        }

        /// <summary>
        /// Returns true if LongDescription property should be persisted.
        /// </summary>
        /// <returns>True if the LongDescription property has been set to other than its default value.</returns>
        protected bool ShouldSerializeLongDescription( )
        {
            // The comparison uses the static default (empty string). Setting null therefore counts
            // as non-default and gets persisted, even though it resolves the same way as empty.
            return this.longDescription != longDescriptionDefault;
        }

        /// <summary>
        /// Returns the DayOfWeek name in the current culture locale if the <see cref="LongDescription"/> is a null refernece (<b>Nothing</b> in VB.NET) or string.Empty.  If <see cref="LongDescription"/> is not null reference not an empty string, returns the <see cref="LongDescription"/>.
        /// </summary>
        /// <remarks>
        /// If the LongDescription is set to an string.Empty or null value, the DayOfWeek name in the current culture locale is returned.
        /// </remarks>
        /// <seealso cref="LongDescription"/>
        /// <seealso cref="ShortDescription"/>
        /// <seealso cref="ShortDescriptionResolved"/>
        /// <seealso cref="Enabled"/>
        /// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
        /// 
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string LongDescriptionResolved
        {
            get
            {
                // Null and empty are treated alike. The fallback uses CurrentCulture at the moment
                // of reading, so the name follows later culture changes.
                if ( this.longDescription == null || this.longDescription.Length == 0 )
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName( (System.DayOfWeek)this.dayOfWeek);

                return this.longDescription;
            }
        }

        /// <summary>
        /// Returns/sets the abbreviated description of the DayOfWeek.
        /// </summary>
        /// <remarks>
        /// If the <b>ShortDescription</b> is set to an string.Empty or null value, the <see cref="ShortDescriptionResolved"/>
        /// property provides an abbreviated DayOfWeek name in the current culture locale.
        /// </remarks>
        /// <seealso cref="LongDescription"/>
        /// <seealso cref="LongDescriptionResolved"/>
        /// <seealso cref="ShortDescriptionResolved"/>
        /// <seealso cref="Enabled"/>
        /// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
        /// 
        [Localizable(true)]
		[LocalizedDescription("LD_DayOfWeek_P_ShortDescription")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ShortDescription
        {
            get { return this.shortDescription; }
            set 
            { 
                if ( value != this.shortDescription )
                {
                    this.shortDescription = value;
                    this.NotifyPropChange( PropertyIds.ShortDescription );
                }
            }
        }
		
        /// <summary>
        /// Resets ShortDescription property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShortDescription()
        {
            this.ShortDescription = shortDescriptionDefault;
        }

        /// <summary>
        /// Returns true if ShortDescription property should be persisted.
        /// </summary>
        /// <returns>True if the ShortDescription property has been set to other than its default value.</returns>
        protected bool ShouldSerializeShortDescription( )
        {
            // As with LongDescription, a null value differs from the empty default and is
            // persisted.
            return this.shortDescription != shortDescriptionDefault;
        }

        /// <summary>
        /// Returns the DayOfWeek abbreviated name in the current culture locale if the <see cref="ShortDescription"/> is a null reference (<b>Nothing</b> in VB.NET) or an empty string.  Otherwise the <see cref="ShortDescription"/> in returned.
        /// </summary>
        /// <remarks>
        /// If the ShortDescription is set to an string.Empty or null value, the abbreviated DayOfWeek name in the current culture locale is returned.
        /// </remarks>
        /// <seealso cref="LongDescription"/>
        /// <seealso cref="ShortDescription"/>
        /// <seealso cref="LongDescriptionResolved"/>
		/// <seealso cref="Enabled"/>
		/// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
        /// 
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ShortDescriptionResolved
        {
            get
            {
                // The abbreviated culture name is used for null or empty, for example "Mon" under
                // an English culture.
                if ( this.shortDescription == null || this.shortDescription.Length == 0 )
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName( (System.DayOfWeek)this.dayOfWeek);

                return this.shortDescription;
            }
        }

        /// <summary>
        /// Returns the day of the week of this instance (read-only).
        /// </summary>
        [LocalizedDescription("LD_DayOfWeek_P_DayOfTheWeek")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DayOfWeekEnum DayOfTheWeek
        {
            // This property is read-only; the day is fixed at construction or deserialization.
            get { return this.dayOfWeek; }
        }

        /// <summary>
        /// Specifies whether the this day of the week is enabled.  Disabled days take on a disabled appearance and cannot be clicked.
        /// </summary>
        /// <seealso cref="LongDescription"/>
        /// <seealso cref="ShortDescription"/>
		/// <seealso cref="Enabled"/>
		/// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
        /// 
        [LocalizedDescription("LD_DayOfWeek_P_Enabled")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Enabled
        {
            get 
            {
                return this.enabled;
            }
            set
            {
                if ( this.enabled != value )
                {
                    this.enabled = value;
                    this.NotifyPropChange( PropertyIds.Enabled );
                }
            }
        }

        /// <summary>
        /// Returns true if Enabled property should be persisted.
        /// </summary>
        /// <returns>True if the Enabled property has been set to other than its default value.</returns>
        protected bool ShouldSerializeEnabled( )
        {
            // Because the default is true, only false is persisted.
            return !( this.enabled == enabledDefault );
        }

        /// <summary>
        /// Resets Enabled property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled( )
        {
            this.Enabled = enabledDefault;
        }

        /// <summary>
        /// Specifies whether the this day of the week is visible.
        /// </summary>
        /// <value>False to hide the day of the week.  True to show the day of the week.</value>
        /// <remarks>
		/// Hides/shows the day of the week.  Use <see cref="Enabled"/> to either enable (allow clicking the cell) or disable a cell's visual appearance.
		/// <seealso cref="LongDescription"/>
        /// <seealso cref="ShortDescription"/>
        /// <seealso cref="Enabled"/>
		/// <seealso cref="Visible"/>
        /// <seealso cref="Tag"/>
		/// </remarks>
		/// 
		[LocalizedDescription("LD_DayOfWeek_P_Visible")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if ( this.visible != value )
                {
                    this.visible = value;
                    this.NotifyPropChange( PropertyIds.Visible );
                }
            }
        }

        /// <summary>
        /// Returns true if Visible property should be persisted.
        /// </summary>
        /// <returns>True if the Visible property has been set to other than its default value.</returns>
        protected bool ShouldSerializeVisible( )
        {
            // Because the default is true, only a hidden day is persisted.
            return !( this.visible == visibleDefault );
        }

        /// <summary>
        /// Resets Visible property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible( )
        {
            this.Visible = visibleDefault;
        }

        /// <summary>
        /// Gets or sets a value indicating whether DayOfWeek should be working day or not.
        /// </summary>
		[LocalizedDescription("LD_DayOfWeek_P_IsWorkDay")]
        public bool IsWorkDay
        {
            get
            {
                return this.isWorkDay;
            }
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
        protected bool ShouldSerializeIsWorkDay()
        {
            // This is compared with the default for this instance's day, not with false. A working
            // Saturday is persisted, but a working Monday is not.
            return !(this.isWorkDay == IsWorkDayDefault(this.dayOfWeek));
        }

        /// <summary>
        /// Resets IsWorkDay property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsWorkDay()
        {
            // This resets to the day-dependent default, not to a constant.
            this.IsWorkDay = IsWorkDayDefault(this.dayOfWeek);
        }

        /// <summary>
        /// Return Resolved Information about the Day Of Week
        /// </summary>
        /// <returns>Resolved Information about the Day Of Week</returns>
        public override string ToString()
        {
            // "d1" prints the numeric day with at least one digit. Monday under an English culture
            // gives "DayOfWeek [1] - Monday".
            return string.Format("DayOfWeek [{0}] - {1}", ((int)this.DayOfTheWeek).ToString("d1"), this.LongDescriptionResolved);
        }

        /// <summary>
        /// Only Saturday and Sunday are non-working by default. Every other value, including any
        /// undefined value, counts as working.
        /// </summary>
        internal static bool IsWorkDayDefault(DayOfWeekEnum dayOfWeek) { return !(dayOfWeek == DayOfWeekEnum.Sunday || dayOfWeek == DayOfWeekEnum.Saturday); }

        [Editor(typeof(Infragistics.Win.UltraWinSchedule.TimeUIEditorDropdown), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TimeTypeConverter))]
        public DateTime WorkDayStartTime 
        { 
            get { return this.workDayStartTime; }
            set 
            {
                // The value passes through RemoveDate before it is compared and stored, so the
                // change check and the stored time both use that result.
                DateTime newWorkDayStartTime = UltraCalendarInfo.RemoveDate(value);

                if (newWorkDayStartTime != this.workDayStartTime)
                {
                    // The owner may be null, for example on an instance made by the public
                    // constructor or in the designer. In that case the logical-day checks are
                    // skipped.
                    UltraCalendarInfo calendarInfo = this.CalendarInfo;
                    // CalendarInfo can be null if we are inside of an unsited User Control
                    if (calendarInfo != null && calendarInfo.IsLogicalDayDifferent)
                    {
                        // Only extentStart is used here; the extent is taken for today's date.
                        DateTime extentStart;
                        DateTime extentEnd;
                        calendarInfo.GetLogicalDayExtent(DateTime.Today, out extentStart, out extentEnd);

                        // When the calendar's logical day differs, the start is not compared with
                        // the end. It is only pulled back into a logical day if it falls outside
                        // every one.
                        if (!calendarInfo.DoesDateIntersectWithAnyLogicalDay(newWorkDayStartTime))
                        {
                            // if the specified time doesn't fall into any logical day, then just set the time to the start of the logical day
                            newWorkDayStartTime = UltraCalendarInfo.RemoveDate(extentStart);
                        }
                    }
					else if (newWorkDayStartTime > this.workDayEndTime)
						this.workDayEndTime = newWorkDayStartTime;

                    // This is stored after any adjustment, so the notification reports the final
                    // value.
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
            // The comparison is against the calendar-wide default, not against any per-owner
            // setting.
            return this.workDayStartTime != UltraCalendarInfo.workDayStartTimeDefault;
        }

        /// <summary>
        /// Resets WorkDayStartTime property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWorkDayStartTime()
        {
            // This goes through the setter, so the reset can also move WorkDayEndTime when the
            // default start is later than the current end.
            this.WorkDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
        }

        [Editor(typeof(Infragistics.Win.UltraWinSchedule.TimeUIEditorDropdown), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TimeTypeConverter))]
        public DateTime WorkDayEndTime
        {
            get { return this.workDayEndTime; }
            set 
            {
                // As with the start time, comparisons and storage use the RemoveDate result.
                DateTime newWorkDayEndTime = UltraCalendarInfo.RemoveDate(value);

                if (newWorkDayEndTime != this.workDayEndTime)
                {
                    UltraCalendarInfo calendarInfo = this.CalendarInfo;
                    // CalendarInfo can be null if we are inside of an unsited User Control
                    if (calendarInfo != null && calendarInfo.IsLogicalDayDifferent)
                    {
                        DateTime extentStart;
                        DateTime extentEnd;
                        // Only extentEnd is used here; the extent is taken for today's date.
                        calendarInfo.GetLogicalDayExtent(DateTime.Today, out extentStart, out extentEnd);

                        // When the logical day differs, the end is not compared with the start. A
                        // time outside every logical day snaps to the logical day's end.
                        if (!calendarInfo.DoesDateIntersectWithAnyLogicalDay(newWorkDayEndTime))
                        {
                            // if the specified time doesn't fall into any logical day, then just set the time to the end of the logical day
                            newWorkDayEndTime = UltraCalendarInfo.RemoveDate(extentEnd);
                        }
                    }
					else if (newWorkDayEndTime < this.workDayStartTime)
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
            return this.workDayEndTime != UltraCalendarInfo.workDayEndTimeDefault;
        }

        /// <summary>
        /// Resets WorkDayEndTime property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWorkDayEndTime()
        {
            // The reset can also pull WorkDayStartTime down when the current start is later than
            // the default end.
            this.WorkDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;
        }
        #endregion //Properties

        #region DayOfWeekTypeConverter
        /// <summary>
        /// TypeConverter
        /// </summary>
        public sealed class DayOfWeekTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Overridden. <!--Returns whether this converter can convert the object to the specified type, using the specified context.-->
            /// </summary>
            /// <param name="context"><!--An ITypeDescriptorContext that provides a format context.--></param>
            /// <param name="destinationType"><!--A Type that represents the type you want to convert to.--></param>
            /// <returns><!--true to indicate that this converter can convert the object to the specified type; otherwise, false.--></returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
            {
                // Returning true for InstanceDescriptor lets the designer emit constructor code
                // for this type.
                if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) )
                    return true;
                return base.CanConvertTo( context, destinationType );
            }

            /// <summary>
            /// Overridden. <!--Converts the given value object to the specified type, using the specified context.-->
            /// </summary>
            /// <param name="context"><!--An ITypeDescriptorContext that provides a format context.--></param>
            /// <param name="culture"><!--A CultureInfo object. If null is passed, the current culture is assumed.--></param>
            /// <param name="value"><!--The Object to convert.--></param>
            /// <param name="destinationType"><!--The Type to convert the value parameter to.--></param>
            /// <returns><!--An Object that represents the converted value.--></returns>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
            {
                // The null check runs before the type comparison, so a null destination throws
                // instead of reaching the base converter.
                if ( null == destinationType )
                    throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_28") );
            
                // Other destination types, or values of a different type, fall through to the base
                // ExpandableObjectConverter.
                if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is DayOfWeek )
                {
                    DayOfWeek dayOfWeek = (DayOfWeek)value;
                    System.Reflection.ConstructorInfo constructorInfo;

                    // Looking for constructor: public DayOfWeek( System.DayOfWeek dayOfWeek )
                    constructorInfo = typeof(DayOfWeek).GetConstructor( new Type[] { typeof( System.DayOfWeek ) } );

                    if ( constructorInfo != null )
                        return new InstanceDescriptor( constructorInfo, new object[] { (System.DayOfWeek)dayOfWeek.dayOfWeek }, false );
                }

                return base.ConvertTo( context, culture, value, destinationType );            
            }
        }
        #endregion //DayOfWeekTypeConverter
    }
    #endregion //DayOfWeek
}
