/*
 * Defines one band of a time scale header and the typed list that holds such bands for a
 * TimeScale. A row divides time either by a named TimeUnit or, when that unit is None, by a fixed
 * UnitDuration, and groups those units by Steps. Each style setting left empty, null or -1 takes
 * its value from the owning TimeScale, or from control defaults when the row has no owner. Every
 * property change is reported through OnTimeScaleRowChanged, which notifies the owner and then
 * RowChanged subscribers. Painting asks for a time sampler over the visible range, draws a tick at
 * each sampled boundary and draws a label, cached per date, in each interval. Rows get their owner
 * only through TimeScaleRowCollection, which attaches inserted rows, detaches removed ones and
 * refuses a row that already has an owner.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views.Util;
using ILOG.Views.Gantt.Data;


namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// The row in the TimeScale
    /// </summary>
    [ToolboxItem(false)]
    [DefaultProperty("TimeUnit"), DesignTimeVisible(false)]
    public class TimeScaleRow : Component, ICloneable
    {
        #region Event/Delegate

        /// <summary>
        /// Occurs when the row has changed.
        /// </summary>
        [Description("Occurs when the row has changed.")]
        [Category("Property Changed")]
        public event EventHandler RowChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale.
        /// </summary>
        public TimeScaleRow() : this(TimeUnit.Day) {}


        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with an appropriate default format.
        /// </summary>
        /// <param name="timeUnit">the time unit</param>
        public TimeScaleRow(TimeUnit timeUnit) : this(timeUnit, 1) {}

        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with a given format.
        /// </summary>
        /// <param name="timeUnit">the time unit</param>
        /// <param name="displayFormat">the format for this row</param>
        public TimeScaleRow(TimeUnit timeUnit, string displayFormat) : this(timeUnit, 1, displayFormat) {}
        
        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with an appropriate default format.
        /// </summary>
        /// <param name="timeUnit">the time unit</param>
        /// <param name="steps">the number of steps</param>
        public TimeScaleRow(TimeUnit timeUnit, int steps) : this(timeUnit, steps,
                                                                 GetDefaultDisplayFormat (timeUnit)) {}

        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with a given format.
        /// </summary>
        /// <param name="timeUnit">the time unit</param>
        /// <param name="steps">the number of steps</param>
        /// <param name="displayFormat">the format for this row</param>
        public TimeScaleRow(TimeUnit timeUnit, int steps, string displayFormat)
        {
            // A unit-based row still needs a positive duration, so one day is stored; it is
            // ignored while TimeUnit is not None. Truncation and alignment defaults come from the
            // given unit; _timescale is still null here, so the setters' change notifications only
            // reach RowChanged, which has no subscribers yet.
            _unitDuration = TimeSpan.FromDays(1);
            _timeUnit = timeUnit;
            _steps = steps;
            _displayFormat = displayFormat;
            TruncateLabels = GetDefaultTruncateLabels(_timeUnit);
            TextAlign = GetDefaultTextAlign(_timeUnit);
        }

        /// <summary>
        /// Constructs a TimeRow with no TimeScale and
        /// with an appropriate default format.
        /// </summary>
        /// <param name="duration">the unit duration</param>
        public TimeScaleRow(TimeSpan duration) : this(duration, 1) {}

        /// <summary>
        /// Constructs a TimeRow with no TimeScale and
        /// with a given format.
        /// </summary>
        /// <param name="duration">the unit duration</param>
        /// <param name="displayFormat">the format for this row</param>
        public TimeScaleRow(TimeSpan duration, string displayFormat) : this(duration, 1, displayFormat) {}

        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with an appropriate default format.
        /// </summary>
        /// <param name="duration">the unit duration</param>
        /// <param name="steps">the number of steps</param>
        public TimeScaleRow(TimeSpan duration, int steps) : this(duration, steps,
                                                                 GetDefaultDisplayFormat (duration)) {}

        /// <summary>
        /// Constructs a TimeScaleRow with no TimeScale and
        /// with a given format.
        /// </summary>
        /// <param name="duration">the unit duration</param>
        /// <param name="steps">the number of steps</param>
        /// <param name="displayFormat">the format for this row</param>
        public TimeScaleRow(TimeSpan duration, int steps, string displayFormat)
        {
            // Duration-based rows set TimeUnit to None, which makes the sampler, the display
            // format and InternalTimeUnit use the duration instead of a named unit.
            _unitDuration = duration;
            _timeUnit = TimeUnit.None;
            _steps = steps;
			_displayFormat = displayFormat;
            TruncateLabels = GetDefaultTruncateLabels(duration);
            TextAlign = GetDefaultTextAlign(duration);
        }

        /// <summary>
        /// Copy-constructor.
        /// </summary>
        public TimeScaleRow(TimeScaleRow source)
        {
            // Copies every setting but not the owner, RowChanged subscribers or the text cache, so
            // the copy starts detached and can be inserted into a collection, which rejects rows
            // that already have a TimeScale.
            _textColor = source._textColor;
            _backColor = source._backColor;
            _tickColor = source._tickColor;
            _paintTicks = source._paintTicks;
            _font = source._font;
            _alignment = source._alignment;
            _leftopen = source._leftopen;
            _truncateLabels = source._truncateLabels;
            _formatInfo = source._formatInfo;
            _displayFormat = source._displayFormat;
            _timeUnit = source._timeUnit;
            _unitDuration = source._unitDuration;
            _steps = source._steps;
        }

        /// <summary>
        /// For ICloneable
        /// </summary>
        public object Clone () 
        {
            // The clone is built by the copy constructor, so it shares Font and format-provider
            // references with this row rather than copying those objects.
            return new TimeScaleRow (this);
        }
        #endregion

        #region Appearance
        /// <summary>
        /// The unit duration of this row.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Description("The unit duration of this row."), Category("Appearance")]
        public TimeSpan UnitDuration
        {
            get { return _unitDuration; }
            
            set
            {
		        if (_unitDuration != value) 
                {
                    // In the designer, setting a duration switches the row to duration mode first;
                    // that TimeUnit assignment itself raises a change and may reset parameters
                    // before the duration is stored.
                    if (DesignMode)
                    {
                        TimeUnit = TimeUnit.None;
                    }
                    // A zero or negative duration is replaced by one day, which keeps the duration
                    // division in ComputeDisplayFormat from dividing by zero.
                    _unitDuration = (value.Ticks <= 0) ? TimeSpan.FromDays(1) : value;
                    // Only an attached, fully initialized owner triggers UpdateParameters, which
                    // overwrites DisplayFormat, TextAlign and TruncateLabels with the defaults for
                    // the new unit; during initialization the separately set values are kept.
                    if ((_timescale != null) && !_timescale.IsInitializing)
                    {
                        UpdateParameters();
                    }
			        InvalidateDateTextCache();
                    OnTimeScaleRowChanged();
		        }
	        }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern used by the designer: the duration is only
        /// persisted for duration-based rows, since a named unit ignores it.
        /// </summary>
        private bool ShouldSerializeUnitDuration ()
        {
            return _timeUnit == TimeUnit.None;
        }

        private void ResetUnitDuration()
        {
            UnitDuration = TimeSpan.FromDays(1);
        }

        /// <summary>
        /// The time unit of this row.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Description("The time unit of this row."), Category("Appearance")]
        public TimeUnit TimeUnit
        {
            get { return _timeUnit; }
            
            set
            {
		        // Setting TimeUnit to None keeps the current duration; InternalTimeUnit then
		        // derives the unit from that duration when defaults are recomputed.
		        if (_timeUnit != value) 
                {
                     _timeUnit = value;
                    if ((_timescale != null) && !_timescale.IsInitializing)
                    {
                        UpdateParameters();
                    }
			        InvalidateDateTextCache();
                    OnTimeScaleRowChanged();
		        }
	        }
	    }

        private bool ShouldSerializeTimeUnit ()
        {
            return true;
        }

   
        /// <summary>
        /// The unit steps of the row.
        /// </summary>
        [DefaultValue(1),
        Description("The unit steps of the row."), Category("Appearance")]
        public int Steps
        {
            get
            {
                return _steps;
            }
            
            set
            {
                // The comparison uses the raw value and the store clamps to at least 1, so setting
                // 0 or a negative number on a row with one step still raises a change event while
                // leaving Steps at 1. The text cache is not cleared because steps do not change
                // the text of a given date.
                if (_steps != value) 
                {
                    _steps = Math.Max (1, value);
                    OnTimeScaleRowChanged();
                }
            }
        }
        #endregion

        #region TimeScale
        /// <summary>
        /// The TimeScale to which this row belongs to.
        /// </summary>
        [Browsable(false)]
        public TimeScale TimeScale
        {
            get { return _timescale; }
        }

        /// <summary>
        /// Internal so that only the collection sets the owner. The cache is cleared because
        /// FormatInfo and the reference date, both used for label text, can come from the owner.
        /// </summary>
        internal void SetTimeScale(TimeScale value)
        {
            _timescale = value;
            InvalidateDateTextCache();
        }

        #endregion
        
        #region Display and style
        /// <summary>
        /// The display format of the row.
        /// </summary>
        [Description("The display format of the row."), Category("Appearance")]
        public string DisplayFormat
        {
            get
            {
                return _displayFormat;
            }
            
            set
            {
                // Null is refused because ComputeDateText reads the format's Length; an empty
                // string is allowed and yields empty labels.
                if (value == null)
                {
                    throw new ArgumentNullException ("DisplayFormat");
                }
                if (_displayFormat != value) 
                {
					_displayFormat = value;
					InvalidateDateTextCache ();
					OnTimeScaleRowChanged ();
                }
            }
        }
        #endregion

        #region Text Style
        #region TextColor
        /// <summary>
        /// The color of the labels.
        /// </summary>
        [AmbientValue (typeof (Color), ""),
        Description("The color of the labels."), Category("Colors")]
        public Color TextColor
        {
            get 
            {
                // Color.Empty means the row inherits: first the owner's ForeColor, otherwise the
                // default control foreground when detached.
                if (!_textColor.IsEmpty)
                {
                    return _textColor;
                }
                if (TimeScale == null)
                {
                    return Control.DefaultForeColor;
                }
                return TimeScale.ForeColor;
            }
            
            set
            {
                // Assigning Color.Empty returns the row to inheriting the owner's color.
                if (_textColor != value) 
                {
                    _textColor = value;
                    OnTimeScaleRowChanged();
                }
            }
        }

        /// <summary>
        /// Only an explicitly set color is persisted, so inherited colors follow later changes of
        /// the owner.
        /// </summary>
        private bool ShouldSerializeTextColor ()
        {
			return !_textColor.IsEmpty;
        }
        #endregion    
        #region BackColor
        /// <summary>
        /// The background color of the row.
        /// </summary>
        [Description("The background color of the row."), Category("Colors"), AmbientValue(typeof(Color), "")]
		public Color BackColor
		{
            get
            {
                // The same inheritance applies as for TextColor, using the owner's BackColor or
                // the default control background.
                if (!_backColor.IsEmpty)
                {
                    return _backColor;
                }
                if (TimeScale == null)
                {
                    return Control.DefaultBackColor;
                }
                return TimeScale.BackColor;
            }

			set
			{
				if (_backColor != value)
				{
					_backColor = value;
                    OnTimeScaleRowChanged();
				}
			}
		}

        private bool ShouldSerializeBackColor ()
        {
            return !_backColor.IsEmpty;
        }
        #endregion

		#region TickColor
		/// <summary>
		/// The color of the ticks.
		/// </summary>
        [AmbientValue (typeof (Color), ""),
        Description("The color of the ticks."), Category("Colors")]
		public Color TickColor
		{
            get 
            {
                // Tick color falls back to the owner's TickColor, or the default foreground color
                // when detached.
                if (!_tickColor.IsEmpty)
                {
                    return _tickColor;
                }
                if (TimeScale == null)
                {
                    return Control.DefaultForeColor;
                }
                return TimeScale.TickColor;
            }
            
            set
            {
                if (_tickColor != value) 
                {
                    _tickColor = value;
                    OnTimeScaleRowChanged();
                }
            }
        }

        private bool ShouldSerializeTickColor ()
        {
			return !_tickColor.IsEmpty;
        }
        #endregion

		#region PaintTicks
		/// <summary>
		/// Indicates whether the ticks should be drawn.
		/// </summary>
		[Localizable(true), Description("Indicates whether the ticks should be drawn."), Category("Appearance")]
		public bool PaintTicks
		{
			// _paintTicks is tri-state: -1 inherits from the owner (true when detached), 0 and 1
			// are explicit values.
			get
			{
                if (_paintTicks != -1)
                {
                    return (_paintTicks != 0);
                }
                if (TimeScale == null)
                {
                    return true;
                }
                return TimeScale.PaintTicks;
			}

			set
			{
				// The comparison uses the effective value, so assigning the value currently
				// inherited leaves the row inheriting instead of pinning it.
				if (PaintTicks != value)
				{
                    _paintTicks = value ? 1 : 0;
                    OnTimeScaleRowChanged();
				}				
			}
		}

        private bool ShouldSerializePaintTicks ()
        {
			return _paintTicks != -1;
        }

        /// <summary>
        /// Resets PaintTicks.
        /// </summary>
        private void ResetPaintTicks ()
        {
            // Returning to -1 makes the row follow the owner again; a change is raised only if an
            // explicit value was set.
            if (_paintTicks != -1)
            {
                _paintTicks = -1;
                OnTimeScaleRowChanged();
            }
        }
        #endregion
        #region TextFont
        /// <summary>
        /// The font of the labels.
        /// </summary>
		[AmbientValue((string)null), Description("The font of the labels."), Category("Appearance")]
		public Font TextFont
		{
            get 
            {
                // A null font inherits the owner's Font, or the default control font when
                // detached.
                if (_font != null)
                {
                    return _font;
                }
                if (TimeScale == null)
                {
                    return Control.DefaultFont;
                }
                return TimeScale.Font;
            }
			set
			{
                // Reference equality covers two nulls; Equals is only called when both fonts are
                // non-null, so no change is raised for an equal but distinct Font object.
                if ((ReferenceEquals(_font, value)) || ((value != null) && (_font != null) && _font.Equals(value)))
				{
					return;
				}
				_font = value;
				OnTimeScaleRowChanged();
			}
        }

        private bool ShouldSerializeTextFont()
        {
            return _font != null;
        }
		#endregion
		#region TextAlign
        /// <summary>
        /// Obsolete, user TextAlign instead
        /// </summary>
        [
        Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Obsolete ("Please use TextAlign instead")
        ]
        public StringAlignment TextAlignment
        {
            // Kept as an alias that forwards both ways to TextAlign, hidden from the property grid
            // and from designer serialization.
            get
            {
                return TextAlign;
            }
            set
            {
                TextAlign = value;
            }
        }


		/// <summary>
		/// The alignment of the labels.
		/// </summary>
		[Description("The alignment of the labels."), Category("Appearance")]
		public StringAlignment TextAlign
		{
			get
			{
				return _alignment;
			}
			set
			{
				if (_alignment != value)
				{
					_alignment = value;
					OnTimeScaleRowChanged();
				}
			}
		}

		private bool ShouldSerializeTextAlign()
		{
            // The default depends on the current unit, so an alignment is persisted only when it
            // differs from what UpdateParameters would choose, for example Near on an Hour row.
            return TextAlign != GetDefaultTextAlign();
		}

		private void ResetTextAlign()
		{
		    TextAlign = GetDefaultTextAlign();
		}
		#endregion
    
        #region AdditionalString
		/// <summary>
		/// The string displayed before a truncated label.
		/// </summary>
		[DefaultValue(""), Description("The string displayed before a truncated label."), Category("Appearance")]
		public string AdditionalString
		{
            get
            {
                return _leftopen;
            }

            set
            {
                // Null is refused because the string is concatenated onto labels in
                // InternalPaintRow; use an empty string for no prefix.
                if (value == null)
                {
                    throw new ArgumentNullException ("AdditionalString");
                }
                if (_leftopen != value)
                {
                    _leftopen = value;
                    OnTimeScaleRowChanged();
                }
            }
		}
		#endregion        
        #region TruncateLabels
		/// <summary>
		/// Indicates whether the labels should be truncated.
		/// </summary>
		[Description("Indicates whether the labels should be truncated."), Category("Appearance")]
		public bool TruncateLabels
		{
            get { return _truncateLabels; }

            set
            {
                if (_truncateLabels != value)
                {
                    _truncateLabels = value;
                    OnTimeScaleRowChanged();
                }
            }
		}

        /// <summary>
        /// Gets a value indicating whether the value of the TruncateLabels
        /// should be serialized.
        /// </summary>
        /// <returns>true if the value should be serialized</returns>
        private bool ShouldSerializeTruncateLabels ()
        {
            // Persisted only when it differs from the unit-based default; for example true on a
            // Day row, whose default is false.
            return TruncateLabels != GetDefaultTruncateLabels();
        }

        /// <summary>
        /// Resets the TruncateLabels.
        /// </summary>
        private void ResetTruncateLabels ()
        {
            TruncateLabels = GetDefaultTruncateLabels();
        }
		#endregion
        #endregion

        #region Culture and TimeFormat

        /// <summary>
        /// The culture used to display the dates.
        /// </summary>
        [
        Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        AmbientValue ((string)null)
        ]
        public IFormatProvider FormatInfo
        {
            get
            {
                // Lookup order is the row's own provider, then the owner's FormatInfo, then the
                // extended date-time format info obtained with a null argument when detached.
                if (_formatInfo != null)
                {
                    return _formatInfo;
                }
                if (_timescale == null)
                {
                    return ExtendedDateTimeFormatInfo.GetInstance (null);
                }
                return _timescale.FormatInfo;
            }
            set
            {
                // When no provider is set yet the assignment always happens, even for null, and
                // raises a change; otherwise a change is raised only when the new provider is not
                // Equal to the old one.
                if (_formatInfo == null || (!_formatInfo.Equals(value)))
                {
                    _formatInfo = value;
                    InvalidateDateTextCache();
                    OnTimeScaleRowChanged();
                }
            }
        }

        private double GetLocation (DateTime time)
        {
            // Positions are owned by the TimeScale, so painting a detached row is an error rather
            // than a silent no-op.
            if (_timescale == null)
            {
                throw new InvalidOperationException("TimeScaleRow not connected to a TimeScale!");
            }
            return _timescale.GetLocation (time);
        }

        private bool IsRightToLeft
        {
            get
            {
                if (_timescale == null)
                {
                    return false;
                }
                // Only an explicit RightToLeft.Yes reverses painting; No and Inherit are treated
                // as left to right.
                return _timescale.RightToLeft == RightToLeft.Yes;
            }
        }

        /// <summary>
        /// Invalidates all cached date texts.
        /// </summary>
        protected internal void InvalidateDateTextCache()
        {
            // A new table replaces the old one instead of clearing it, so every label is
            // recomputed with the current format, unit, provider and reference date.
            _textCache = new Hashtable();
        }

        private string GetDateText (ITimeSampler timeSampler, DateTime time)
        {
            // Texts are keyed by the DateTime value; a miss computes the text once and stores it,
            // so repeated paints of the same visible range reuse strings.
            object val = _textCache[time];
            if (val == null)
            {
                val = ComputeDateText (time);
                _textCache[time] = val;
            }
            return val.ToString();
        }

        /// <summary>
        /// Returns the display format.
        /// </summary>
        /// <returns>a display format</returns>
        private string ComputeDisplayFormat(DateTime time)
        {
            // Named units use the stored format unchanged; only duration-based rows substitute the
            // unit counter.
            if (_timeUnit != TimeUnit.None)
            {
                return _displayFormat;
            }
            
            // Counts whole durations from the owner's reference date; integer division truncates
            // toward zero. With a 2-hour duration and a reference at midnight, 06:00 gives 6h/2h =
            // 3, so a format "P##" becomes "P3", and 03:00 gives 1.
            long timeUnits = (time.Ticks - _timescale.ReferenceDate.Ticks)/_unitDuration.Ticks;
            
            string retFormat = _displayFormat.Replace("##", timeUnits.ToString());
            
            // A one-character result such as "3" would be read by string.Format as a standard
            // DateTime format specifier, so it is escaped with a backslash to print literally.
            if (retFormat.Length == 1)
            {
                return @"\" + retFormat;
            }
            
            return retFormat;
        }
        
        /// <summary>
        /// Returns the display test for a date.
        /// </summary>
        /// <param name="time">the date to display</param>
        /// <returns>the text corresponding to this date</returns>
        protected virtual string ComputeDateText (DateTime time)
        {
            // An empty format gives empty text without calling string.Format.
            if (_displayFormat.Length == 0) 
            {
                return string.Empty;
            }
            string displayFormat = ComputeDisplayFormat (time);
            try 
            {
                // The format is embedded in a composite item and applied to the date with the
                // row's effective FormatInfo, so the provider decides how each format pattern is
                // rendered.
                string str = "{0:" + displayFormat + "}";
                return string.Format(
                    FormatInfo, str, time);
            } 
            catch (FormatException) 
            {
                // A format the provider cannot parse shows the marker "X" in each label instead of
                // throwing during painting.
                return "X";
            }
		}
        #endregion

        #region TimeSampler

        /// <summary>
        /// Returns a time sampler for this row.
        /// The samplers are created on the fly.
        /// Provide a subclass overriding this method to
        /// change the behavior of the row.
        /// </summary>
        public ITimeSampler GetTimeSampler()
        {
            // Samples cover exactly the owner's visible range; the protected overload below also
            // reads the owner, so it must only run on an attached row.
            if (_timescale == null){
                throw new InvalidOperationException("TimeScaleRow not connected to a TimeScale!");
            }
            return GetTimeSampler (_timescale.FirstVisibleTime, _timescale.LastVisibleTime);
        }

        /// <summary>
        /// Returns a time sampler for this row.
        /// The samplers are created on the fly.
        /// Provide a subclass overriding this method to
        /// change the behavior of the row.
        /// </summary>
        /// <param name="startTime">the start time</param>
        /// <param name="endTime">the end time</param>
        /// <returns>a time sampler for the row</returns>
        protected virtual ITimeSampler GetTimeSampler (DateTime startTime, DateTime endTime)
        {
            // A row in duration mode samples by fixed duration, any other row by its named unit;
            // both group units by _steps.
            var sampler = _timeUnit == TimeUnit.None ?
                new DefaultTimeSampler (startTime, endTime, _unitDuration, _steps) :
                new DefaultTimeSampler (startTime, endTime, _timeUnit, _steps);

            // The reference date aligns duration samples with the counter used in
            // ComputeDisplayFormat.
            sampler.ReferenceDate = _timescale.ReferenceDate;
            sampler.TimeLine = this.TimeScale;
            return sampler;
        }
        #endregion

        #region Utils

        private void UpdateParameters()
        {
            // Resets the three unit-dependent settings at once, without change events; the calling
            // setter raises one change afterwards.
            TimeUnit tunit = InternalTimeUnit;

            _displayFormat = GetDefaultDisplayFormat(tunit);
            _alignment = GetDefaultTextAlign(tunit);
            _truncateLabels = GetDefaultTruncateLabels(tunit);
        }

        private TimeUnit InternalTimeUnit 
        {
            get 
            {
                // A named unit wins; otherwise the unit is derived from the duration, so defaults
                // for a duration row follow the nearest matching unit.
                if (_timeUnit != TimeUnit.None)
                {
                    return _timeUnit;
                }
                return TimeUtil.GetTimeUnit(_unitDuration);
            }
        }

        /// <summary>
        /// Returns the default text align.
        /// </summary>
        /// <returns>the align</returns>
        private StringAlignment GetDefaultTextAlign()
        {
            return GetDefaultTextAlign(InternalTimeUnit);
        }

        /// <summary>
        /// Returns the default text align.
        /// </summary>
        /// <param name="duration">a <code>TimeSpan</code></param>
        /// <returns>the align</returns>
        private static StringAlignment GetDefaultTextAlign(TimeSpan duration) 
        {
            return GetDefaultTextAlign(TimeUtil.GetTimeUnit(duration));
        }

        private static StringAlignment GetDefaultTextAlign(TimeUnit timeUnit) 
        {
            // Labels for half-days and finer units are centred in their interval; coarser units,
            // and None, are aligned to the near edge.
            switch (timeUnit) 
            {
                case TimeUnit.HalfDay :
                case TimeUnit.Hour :
                case TimeUnit.Minute :
                case TimeUnit.Second :
                case TimeUnit.Millisecond :
                    return StringAlignment.Center;
                default:
                    return StringAlignment.Near;
            }
        }

        private bool GetDefaultTruncateLabels()
        {
            return GetDefaultTruncateLabels(InternalTimeUnit);
        }

        private static bool GetDefaultTruncateLabels(TimeSpan duration)
        {
            return GetDefaultTruncateLabels(TimeUtil.GetTimeUnit(duration));
        }

        private static bool GetDefaultTruncateLabels(TimeUnit timeUnit)
        {
            // Day and finer units never truncate, so a label too wide for its interval is skipped
            // in PaintText; coarser units, and None, truncate with an ellipsis.
            switch (timeUnit)
            {
                case TimeUnit.Day:
                case TimeUnit.HalfDay:
                case TimeUnit.Hour:
                case TimeUnit.Minute:
                case TimeUnit.Second:
                case TimeUnit.Millisecond:
                    return false;
                default:
                    return true;
            }
        }

        private string GetDefaultDisplayFormat()
        {
            return GetDefaultDisplayFormat(InternalTimeUnit);
        }

        private static string GetDefaultDisplayFormat(TimeSpan duration)
        {
            return GetDefaultDisplayFormat(TimeUtil.GetTimeUnit(duration));
        }

        private static string GetDefaultDisplayFormat(TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Century:
                case TimeUnit.Decade:
                case TimeUnit.Year:
                    return "yyyy";
                case TimeUnit.HalfYear:
                     return "YY";
                case TimeUnit.Quarter:
                    return "QQ";
                case TimeUnit.Month:
                    return "MMM";
                case TimeUnit.Week:
                    return "WW";
                case TimeUnit.Day:
                    return "dd";
                case TimeUnit.HalfDay:
                    return "TTT";
                case TimeUnit.Hour:
                    return "HHH";
                case TimeUnit.Minute:
                    return "mm";
                case TimeUnit.Second:
                    return "ss";
                case TimeUnit.Millisecond:
                    return "l";
                // Unknown units give an empty format, so such a row shows empty labels.
                default:
                    return String.Empty;
            }
        }

        #endregion    
    
        #region OnTimeScaleRowChanged
        /// <summary>
        /// Event handling method, called when a property of the row
        /// changed.
        /// </summary>
        protected virtual void OnTimeScaleRowChanged()
        {
            // The owner is told first so it can react before external RowChanged handlers run; a
            // detached row only raises the event.
            if (_timescale != null)
            {
                _timescale.TimeScaleRowChanged(this);
            }
            if (RowChanged != null)
            {
                RowChanged(this, EventArgs.Empty);
            }

        }		
        #endregion

        #region OnPaint

        internal void InternalPaintRow(Graphics g, Brush backBrush, Brush textBrush, Font font, 
                                       Pen tickPen, RectangleF rect)
        {
            // A null brush means no background fill, as chosen by Paint for themed system style.
            if (backBrush != null)
            {
                g.FillRectangle(backBrush, rect);
            }

            // Text is painted only if the row is strictly taller than one line of the font; ticks
            // only if enabled and a pen is given. If neither applies, nothing past the background
            // is drawn.
            bool mustPaintText = ((textBrush != null) && (font != null) 
                && (rect.Height > font.GetHeight(g)));

            bool mustPaintTick = (PaintTicks && (tickPen != null));

            if ((! mustPaintTick) && (! mustPaintText))
            {
                return;
            }
            
            String s = "";
            
            bool first = true;
            RectangleF itemBounds = new RectangleF(0,0,0,0);
            
            bool rtl = IsRightToLeft;

            // The sampler is created before the try block, so the finally disposes it on every
            // path, including the early return for a too-dense scale.
            ITimeSampler sampler = GetTimeSampler();

            try
            {
                DateTime start = _timescale.FirstVisibleTime;
                // Snaps the sampler's end onto a sample boundary: the last boundary before the
                // end, then the boundary after that, so the final interval is complete.
                DateTime lastTime = sampler.GetPreviousTime(sampler.EndTime);
                sampler.EndTime = sampler.GetNextTime(lastTime);
                // If that last interval spans 4 pixels or fewer, ticks and labels are skipped
                // entirely and only the background remains.
                if (this.TimeScale.TimeLine.GetSizeOf(sampler.EndTime - lastTime) <= 4)
                {	// differences of 1 unit produce slight flickering, so we make sure
                    // they are spaced no closer than 4 pixels
                    return;
                }
                

                foreach (DateTime t in sampler)			
                {
                    // The first sample opens the row: the space between the row edge and this
                    // boundary is a partial interval, from the left edge in left-to-right order or
                    // up to the right edge in right-to-left order.
                    if (first)
                    {
                        float x = (float) GetLocation (t);
                        if (rtl)
                        {
                            itemBounds = new RectangleF( x, rect.Y, rect.Width - x, rect.Height );
                        }
                        else
                        {
                            itemBounds = new RectangleF( rect.X, rect.Y, x - rect.X, rect.Height );
                        }

                        // for first item paint \"
                        if (mustPaintText && (t != start))
                        {
                            string st = GetDateText(sampler, sampler.GetPreviousTime(start));
                            if (rtl)
                            {
                                // In right-to-left mode the marker goes after the text so it sits
                                // on the leading visual side.
                                st = st + _leftopen;
                            }
                            else
                            {
                                st = _leftopen + st;
                            }
                            
                            SizeF sz = g.MeasureString(st, font);
                            // The partial label is drawn only if it fits with 4 pixels to spare,
                            // and clipped to the row, so a thin sliver at the edge stays blank.
                            if (sz.Width + 4 < itemBounds.Width)
                            {
                                RectangleF tie = itemBounds;
                                tie.Intersect (rect);
                                PaintText(g, textBrush, tie, TextAlign, st);
                            }
                        }

                        first = false;
                    }
                    else
                    {
                       
                        // The tick goes on the boundary between the previous interval and the next
                        // one: the right edge in left-to-right order, the left edge in
                        // right-to-left order.
                        PointF pos = new PointF (rtl ? itemBounds.X : itemBounds.Right, rect.Y);
                        if (mustPaintTick)
                        {
                            PaintTick(g, tickPen, pos, rect.Height);
                        }

                        // itemBounds moves to span from the previous boundary to this sample's
                        // location; in right-to-left order locations decrease, so the new location
                        // becomes X and the old X gives the width.
                        if (rtl)
                        {
                            float val = itemBounds.X;
                            itemBounds.X = (float) GetLocation(t);
                            itemBounds.Width = val - itemBounds.X;
                        }
                        else
                        {
                            itemBounds.X = itemBounds.Right;
                            itemBounds.Width = (float) GetLocation (t) - itemBounds.X;
                        }

                        // The text in s was computed at the end of the previous iteration, so each
                        // interval shows the label prepared when its opening boundary was visited.
                        if (mustPaintText && itemBounds.Width > 1)
                        {
                            PaintText(g, textBrush, itemBounds, TextAlign, s);
                        }
                    }

                    // Prepares the label for the next interval from the time the owner's time line
                    // gives as following t, using the cache.
                    s = GetDateText(sampler, TimeScale.TimeLine.GetNextTime(t));
                }
            }
            finally
            {
                // Samplers are not required to be disposable, so disposal is only done when the
                // sampler supports it.
                if (sampler is IDisposable)
                {
                    ((IDisposable) sampler).Dispose();
                }
            }
            
        }             
        #endregion
        #region Paint
		/// <summary>
		/// Called by the Timescale to implement the Paint event.
		/// Provide a subclass for redefining this method to implement
		/// custom paint.
		/// </summary>
		/// <param name="g">the graphic object to draw in</param>
		/// <param name="rect">the bounds of the row</param>
		public virtual void Paint(Graphics g, RectangleF rect)
		{
            Color backcolor = BackColor;
            Brush backBrush = null;
            // With system flat style under an active theme no brush is made, so no background is
            // painted; otherwise a brush is made for a non-empty color, or always while the owner
            // is printing.
            if ((_timescale.FlatStyle != FlatStyle.System) || !ILOG.Views.Internal.Drawing.DrawUtil.IsAppThemed())
            {
                if ((!backcolor.IsEmpty) || _timescale.IsPrinting())
                {
                    // System colors use the shared SystemBrushes instances, which must not be
                    // disposed; other colors get a new brush owned by this call.
                    backBrush = backcolor.IsSystemColor
                        ? SystemBrushes.FromSystemColor (backcolor)
                        : new SolidBrush (backcolor);
                }
            }
            
            Color txtcolor = TextColor;
            Brush txtBrush = (txtcolor.IsSystemColor)
                ? SystemBrushes.FromSystemColor (txtcolor) 
                : new SolidBrush (txtcolor);

            Color tickcolor = TickColor;
            Pen tickPen = (tickcolor.IsSystemColor)
                ? SystemPens.FromSystemColor (tickcolor)
                : new Pen (tickcolor);

            Font font = TextFont;
            try 
            {
                InternalPaintRow (g, backBrush, txtBrush, font, tickPen, rect);
            } 
            finally 
            {
                // Only brushes and pens created here are disposed; shared system brushes and pens
                // are left alone.
                if ((backBrush != null) && (!BackColor.IsSystemColor))
                {
                    backBrush.Dispose ();
                }
                if (!tickcolor.IsSystemColor)
                {
                    tickPen.Dispose ();
                }
                if (!txtcolor.IsSystemColor)
                {
                    txtBrush.Dispose ();
                }
            }
        }            
        #endregion
        #region PaintTick
        /// <summary>
        /// Paint a tick at the given position. 
        /// </summary>
        /// <param name="g">the graphic object to draw in</param>
        /// <param name="pen">the pen used to draw</param>
        /// <param name="pos">the position of the tick</param>
        /// <param name="height">the height of the tick</param>
        protected void PaintTick (Graphics g, Pen pen, PointF pos, float height)
        {
            // Flat and Popup draw a plain line with the given pen; other styles ignore the pen and
            // draw a themed or three-dimensional separator.
            FlatStyle style = TimeScale.FlatStyle;
            switch (style)
            {
                case FlatStyle.Flat:
                case FlatStyle.Popup:
                    g.DrawLine (pen, pos.X, pos.Y, pos.X, pos.Y + height); 
                    break; 
                default:
                    IntPtr hTheme = (style == FlatStyle.System)
                        ? ILOG.Views.Internal.Drawing.DrawUtil.OpenThemeData ("Toolbar")
                        : IntPtr.Zero;
                    // A theme handle is only opened for System style and may be zero when theming
                    // is unavailable; in that case the groove below is drawn instead. The handle
                    // is closed right after drawing.
                    if (hTheme != IntPtr.Zero) 
                    {
                        // Draws a themed separator in a 3-pixel-wide strip starting one pixel left
                        // of the tick position.
                        ILOG.Views.Internal.Drawing.DrawUtil.DrawThemeBackground (g, hTheme, 5, 1, 
                                                                       (int) pos.X - 1, (int) pos.Y, 3, (int) height);
                        ILOG.Views.Internal.Drawing.DrawUtil.CloseThemeData (hTheme);
                    }
                    else 
                    {
                        // The groove is inset one pixel at the top and two at the bottom; height
                        // is clamped at 0 so short rows draw no inverted line.
                        pos.Y += 1;
                        height -= 3;
                        if (height < 0)
                        {
                            height = 0;
                        }
                        // A dark line and a light line one pixel to its right form the raised
                        // groove; only the dark pen is created here and disposed.
                        using (Pen pen1 = new Pen (ControlPaint.ContrastControlDark)) 
                        {
                            g.DrawLine (pen1, pos.X, pos.Y, pos.X, pos.Y + height); 
                        }
                        Pen pen2 = SystemPens.ControlLightLight;
                        g.DrawLine (pen2, pos.X + 1, pos.Y, pos.X + 1, pos.Y + height); 
                    }
                    break;
            }
        }
        #endregion

        #region PaintText
        /// <summary>
        /// Paints the text vertically centered in a rectangle.
        /// </summary>
        /// <param name="g">the graphic object to draw in</param>
        /// <param name="brush">the brush used to draw</param>
        /// <param name="rect">the rectangle</param>
        /// <param name="alignment">the alignment</param>
        /// <param name="text">the text</param>
        protected void PaintText(Graphics g, Brush brush, RectangleF rect, 
                                StringAlignment alignment, String text)
        {
            // Intervals 4 pixels wide or narrower get no text.
            if (rect.Width <= 4) return;
            
            // The rectangle loses one pixel on each side and then shifts two pixels toward the
            // reading direction, keeping text clear of the tick at the interval's start.
            rect.Inflate(-1,0);
            if (IsRightToLeft)
            {
                rect.X -= 2;
            }
            else
            {
                rect.X += 2;
            }
            using( StringFormat sf = new StringFormat (StringFormatFlags.NoWrap))
            {
                // Truncating rows trim with an ellipsis; non-truncating rows skip any label
                // measured wider than the rectangle instead of clipping it. NoWrap keeps every
                // label on one line.
                if (_truncateLabels)
				{
					sf.Trimming = StringTrimming.EllipsisCharacter;
				}
				else if (g.MeasureString(text, TextFont).Width > rect.Width)
				{
					return;
				}
                if (IsRightToLeft)
                {
                    sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                }
                sf.Alignment = alignment;
                // Vertical centring is fixed; only the horizontal alignment comes from the caller.
                sf.LineAlignment = StringAlignment.Center;
            
                g.DrawString(text, TextFont, brush, rect, sf);
            }
        }
        #endregion

        #region Attributes
        private TimeScale _timescale;
        /// <summary>
        /// Empty colors and a null _font mean the value is inherited from the owner.
        /// </summary>
        private Color _textColor = Color.Empty;
        private Color _backColor = Color.Empty;
		private Color _tickColor = Color.Empty;
        private Font _font;
        private StringAlignment _alignment = StringAlignment.Near;
        /// <summary>
        /// Text placed before a label of a partially visible interval; exposed as AdditionalString.
        /// </summary>
        private String _leftopen = "";
        private bool _truncateLabels = false;
        /// <summary>
        /// -1 inherits PaintTicks from the owner, 0 and 1 are explicit values.
        /// </summary>
        private int _paintTicks = -1;
        private IFormatProvider _formatInfo;
        private String _displayFormat = String.Empty;
        private TimeUnit _timeUnit;
        private TimeSpan _unitDuration;
        private int _steps = 1;
        /// <summary>
        /// Maps a DateTime to its formatted label; replaced, never cleared, by
        /// InvalidateDateTextCache.
        /// </summary>
        private Hashtable _textCache = new Hashtable();
        #endregion

    }


    /// <summary>
    /// Typed list of rows whose insertion, replacement and removal keep each row's owner equal to
    /// this collection's TimeScale, so a row can belong to only one scale at a time.
    /// </summary>
    [Serializable]
    public class TimeScaleRowCollection : CollectionBase
    {
        #region public API

        public TimeScaleRow this[int index]
        {
            get
            {
                return (TimeScaleRow) List[index];
            }
            
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Replaces the whole content; the new rows are attached and reported by AddRange in one
        /// notification.
        /// </summary>
        public void Set(TimeScaleRow[] collection)
        {
            // Clearing InnerList bypasses OnClear, so the replaced rows are detached first.
            OnClear();
            InnerList.Clear();
            AddRange(collection);
        }

        #region add/addrange
        public int Add(TimeScaleRow value)
        {
            return List.Add(value);
        }

        public void AddRange(TimeScaleRow[] value)
        {
            // An empty array does nothing, not even a change notification.
            if (value.Length > 0)
            {
                int i = 0;
                foreach(object value2 in value)
                {
                    // Each row is validated and attached first; the whole range is then added to
                    // the inner list in one step, so the owner gets one notification for the range
                    // instead of one per row.
                    OnValidate(value2);
                    OnInsert(i++, value2);
                }
                InnerList.AddRange(value);
                OnCollectionChanged();
            }
        }
        #endregion

        public bool Contains(TimeScaleRow value)
        {
            return List.Contains(value);
        }

        public void CopyTo(TimeScaleRow[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(TimeScaleRow value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, TimeScaleRow value)
        {
            List.Insert(index, value);
        }

        public void Remove(TimeScaleRow value)
        {
            List.Remove(value);
        }
        #endregion

        #region CollectionBase/Overridable methods

        /// <summary>
        /// The new row must be unowned; the replaced row is detached before the new one is attached
        /// to this collection's owner.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            TimeScaleRow newRow = (TimeScaleRow)newValue;

            if (newRow.TimeScale != null)
            {
                throw new ArgumentException ("The TimeScaleRow being added is already in a TimeScale !");
            }
            ((TimeScaleRow) oldValue).SetTimeScale (null);
            newRow.SetTimeScale (_owner);

        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            OnCollectionChanged();
        }

        /// <summary>
        /// A row that already belongs to a TimeScale, including this one, is rejected, so a row
        /// cannot be inserted twice.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            TimeScaleRow newRow = (TimeScaleRow)value;

            if (newRow.TimeScale != null)
            {
                throw new ArgumentException ("The TimeScaleRow being added is already in a TimeScale !");
            }
            newRow.SetTimeScale (_owner);

        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnCollectionChanged();
        }

        /// <summary>
        /// Runs before the inner list is emptied, while the rows can still be enumerated to detach
        /// them.
        /// </summary>
        protected override void OnClear()
        {
            foreach (TimeScaleRow row in InnerList)
            {
                row.SetTimeScale (null);
            }
        }

        protected override void OnClearComplete()
        {
            OnCollectionChanged();
        }

        /// <summary>
        /// Detaching clears the row's owner and text cache, so the row can be added to another
        /// collection.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            ((TimeScaleRow) value).SetTimeScale(null);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OnCollectionChanged();
        }

        protected override void OnValidate(object value)
        {
            // The base check rejects null before the type check rejects anything that is not a
            // row.
            base.OnValidate(value);
            if (value is TimeScaleRow)
                return;
            throw new InvalidCastException("Object is not a TimeScaleRow instance !");
        }
        #endregion
        
        #region constructors
        /// <summary>
        /// With no owner, inserted rows get a null owner and change notifications go nowhere.
        /// </summary>
        internal TimeScaleRowCollection ()
        {
            _owner = null;
        }

        /// <summary>
        /// A collection built for a scale requires that scale, since it becomes the owner of every
        /// inserted row.
        /// </summary>
        internal TimeScaleRowCollection (TimeScale scale)
        {
            if (scale == null)
            {
                throw new ArgumentNullException("scale");
            }
            _owner = scale;
        }
        #endregion

        #region internal stuff
        
        internal TimeScale TimeScale
        {
            get
            {
                return _owner;
            }
        }

        /// <summary>
        /// Clears every row's label cache, for changes that affect all labels at once.
        /// </summary>
        internal void InvalidateDateTextCaches()
        {
            foreach (TimeScaleRow row in InnerList)
            {
                row.InvalidateDateTextCache();
            }
        }

        protected virtual void OnCollectionChanged()
        {
			// Each completed insert, set, remove, clear or range add ends here, so the owner hears
			// about every structural change.
			if (_owner != null)
			{
				_owner.TimeScaleRowCollectionChanged();
			}
        }
        #endregion

        #region Attributes
        /// <summary>
        /// The TimeScale given to each inserted row; null for a collection built without a scale.
        /// </summary>
        private TimeScale _owner;
        #endregion
    }
}
