/*
 * Holds one schedulable activity of a ProjectSchedulingModel: its dates, work duration,
 * constraint, progress, slack, leveling values and baseline. Most public setters raise a
 * cancellable OnActivityChanging, store the value, then raise OnActivityChanged, and edits that
 * affect the schedule run inside a BeginScheduleSession/EndScheduleSession pair closed in a
 * finally block, with Adjusting saved and restored around them. Outside model loading or schedule
 * computation, setting StartTime or EndTime does not move the activity directly; it becomes a
 * StartNoEarlierThan or FinishNoEarlierThan constraint dated with the new value. Calendar
 * arithmetic uses the activity's own calendar if one is set, otherwise the calendars of its Work
 * resources, otherwise the model calendar. The scheduler writes early and late dates, slack and
 * the critical flag through internal setters, and LeveledEarlyStart caches a start derived from
 * them.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Globalization;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// A class that represents an activity that can be used for resource scheduling.
    /// </summary>
    public class SchedulingActivity : SimpleActivity
    {
        /// <summary>
        /// Written directly only while the model is loading or computing its schedule; at other
        /// times the EndTime setter changes the constraint instead.
        /// </summary>
        private DateTime _endTime;

        /// <summary>
        /// Internal, so other code in the assembly can write the start without going through the
        /// StartTime setter and its change events.
        /// </summary>
        internal DateTime _startTime;

        /// <summary>
        /// Both slack values stay zero until the scheduler calls SetFreeSlack and SetTotalSlack.
        /// </summary>
        private TimeSpan _freeSlack = TimeSpan.Zero;
        private TimeSpan _totalSlack = TimeSpan.Zero;
        /// <summary>
        /// Default work amount of eight hours, which the constructor also uses to place the initial
        /// end.
        /// </summary>
        private TimeSpan _duration = TimeSpan.FromHours(8);
        /// <summary>
        /// The doc comments give 0 as lowest and 1000 as highest; the Priority setter does not
        /// enforce that range.
        /// </summary>
        private int _priority = 500;

        /// <summary>
        /// DateUnknown marks a baseline that has not been saved yet.
        /// </summary>
        private DateTime _baselineStart = ProjectSchedulingModel.DateUnknown;
        private DateTime _baselineEnd = ProjectSchedulingModel.DateUnknown;
        private TimeSpan _baselineDuration = TimeSpan.Zero;
        /// <summary>
        /// DateUnknown here means the activity has not started; IsStarted tests exactly this, and
        /// ApplyConstraintStart/End and CanDelay skip started activities.
        /// </summary>
        private DateTime _actualStartTime = ProjectSchedulingModel.DateUnknown;

        // Used to scheduleing and leveling
        private DateTime _earlyStart;
        /// <summary>
        /// Early and late dates come from the scheduler through the internal Set* methods; only
        /// _earlyStart and _lateFinish get a value in the constructor.
        /// </summary>
        private DateTime _earlyFinish;
        private DateTime _lateFinish;
        private DateTime _lateStart;

        /// <summary>
        /// Left at its default until the Constraint or ConstraintDate setter writes it.
        /// </summary>
        private DateTime _constraintDate;

        private bool _critical;

        /// <summary>
        /// Stored as given, but the LevelingDelay getter reports zero whenever CanDelay() is false.
        /// </summary>
        private TimeSpan _levelingDelay = TimeSpan.Zero;

        /// <summary>
        /// Preleveled dates start equal to the constructor's start and end and change only through
        /// their setters.
        /// </summary>
        private DateTime _prelevedStart;
        private DateTime _prelevedEnd;

        private ActivityConstraintType _constraintType = ActivityConstraintType.AsSoonAsPossible;

        /// <summary>
        /// Null means calendar arithmetic falls back to the resource calendars or the model
        /// calendar.
        /// </summary>
        private WorkCalendar _calendar;

        /// <summary>
        /// Cache flag for _levelEarlyStart; cleared by SetEarlyStart and the LevelingDelay setter,
        /// set by the LeveledEarlyStart getter.
        /// </summary>
        private bool _levelEarlyStartValid;

        private DateTime _levelEarlyStart;

        /// <summary>
        /// Initializes a new instance of the SchedulingActivity class.
        /// </summary>
        /// <param name="model">The ProjectSchedulingModel.</param>
        protected internal SchedulingActivity(ProjectSchedulingModel model)
            : base(model)
        {
            // The initial end is eight work hours after the model start on the model calendar,
            // because the activity has no calendar of its own yet.
            _startTime = model.StartDate;
            _endTime = model.Calendar.Add(_startTime, _duration);

            // These go through the properties, so they copy the dates just computed; _earlyFinish
            // and _lateStart keep their default values.
            _earlyStart = StartTime;
            _lateFinish = EndTime;
            _prelevedStart = StartTime;
            _prelevedEnd = EndTime;
        }

        /// <summary>
        /// Gets the <see cref="ProjectSchedulingModel"/> containing this activity.
        /// </summary>
        [GanttPropertyAttribute(false, false)]
        public new ProjectSchedulingModel GanttModel
        {
            // The constructor only accepts a ProjectSchedulingModel, so this cast holds for the
            // base model.
            get { return (ProjectSchedulingModel)base.GanttModel; }
        }

        #region Calendar

        /// <summary>
        /// Gets or sets the calendar affected to this activity.
        /// </summary>
        /// <value>The calendar.</value>
        /// <remarks>Setting a <code>null</code> value means
        /// that the activity will use the calendar of the activity's <see cref='GanttModel'/>. 
        /// Set value must be one of the base calendar of the model</remarks>
        [GanttPropertyAttribute(true, false)]
        [TypeConverter(typeof(ActivityCalendarTypeConverter))]
        public WorkCalendar Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                // Null passes both checks, which lets the activity drop its own calendar and fall
                // back to resource or model calendars.
                if (value != null && !value.IsBaseCalendar)
                    throw new ArgumentException("calendar must be a base calendar");
                if (value != null && !this.GanttModel.BaseCalendars.Contains(value))
                    throw new ArgumentException("Calendar must be in the list of base calendars of the model");
                // A cancelled change leaves both the calendar and its Changed subscription as they
                // were.
                if (value != _calendar)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "Calendar", value, _calendar);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        // The handler moves with the value so only the calendar currently assigned
                        // can invalidate this activity's schedule.
                        if (_calendar != null)
                            _calendar.Changed -= CalendarChanged;
                        _calendar = value;
                        if (_calendar != null)
                            _calendar.Changed += CalendarChanged;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the assigned calendar raises Changed: it throws if that calendar is no longer
        /// a base calendar of the model, and otherwise asks the model to recompute the schedule
        /// when the activity belongs to it.
        /// </summary>
        void CalendarChanged(object sender, EventArgs e)
        {
            if (Calendar != null && !GanttModel.BaseCalendars.Contains (Calendar))
                throw new ArgumentException("Calendar must be in the list of base calendars of the model");
            if (this.IsInModel)
                this.GanttModel.InvalidateSchedule ();
        }

        /// <summary>
        /// Returns the date reached after adding the given work to d. An own calendar wins
        /// outright; otherwise each Work resource contributes a candidate end, and the latest
        /// candidate is returned, so the result covers every working resource.
        /// </summary>
        internal DateTime AddWorkDuration(DateTime d, TimeSpan work)
        {
            if (_calendar != null)
                return _calendar.Add(d, work);
            bool first = false;
            bool foundResourceCalendar = false;
            DateTime r = DateTime.MinValue;
            // The cast to SchedulingResource throws InvalidCastException for a reservation whose
            // resource is not of that type.
            foreach (IReservation res in this.Reservations)
            {
                SchedulingResource rs = (SchedulingResource)res.Resource;
                if (rs.Type == ResourceType.Work)
                {
                    WorkCalendar cal = rs.Calendar;
                    // A resource calendar counts separately only when it differs from the model
                    // calendar by base or by local changes; otherwise it behaves like the model
                    // calendar.
                    if (cal != null && (cal.BaseCalendar != this.GanttModel.Calendar ||
                                        cal.IsModifiedFromBaseCalendar()))
                        r = TimeUtil.Max(r, cal.Add(d, work));
                    else
                    {
                        // All resources that use the plain model calendar give the same candidate,
                        // so the model calendar is evaluated once and the flag skips later
                        // repeats.
                        if (!first)
                        {
                            r = TimeUtil.Max(r, this.GanttModel.Calendar.Add(d, work));
                            first = true;
                        }
                    }
                    foundResourceCalendar = true;
                }
            }
            // Activities without Work reservations, including those with no reservations at all,
            // use the model calendar.
            if (!foundResourceCalendar)
                r = this.GanttModel.Calendar.Add(d, work);
            return r;
        }

        /// <summary>
        /// Mirror of AddWorkDuration going backwards from d: the earliest candidate start is
        /// returned, so every Work resource can fit the work before d. r starts at MaxValue so the
        /// first Min keeps the first candidate.
        /// </summary>
        internal DateTime RemoveWorkDuration(DateTime d, TimeSpan work)
        {
            if (_calendar != null)
                return _calendar.Remove(d, work);
            bool first = false;
            bool foundResourceCalendar = false;
            DateTime r = DateTime.MaxValue;
            foreach (IReservation res in this.Reservations)
            {
                SchedulingResource rs = (SchedulingResource)res.Resource;
                if (rs.Type == ResourceType.Work)
                {
                    WorkCalendar cal = rs.Calendar;
                    if (cal != null && (cal.BaseCalendar != this.GanttModel.Calendar || cal.IsModifiedFromBaseCalendar()))
                        r = TimeUtil.Min(r, cal.Remove(d, work));
                    else
                    {
                        if (!first)
                        {
                            r = TimeUtil.Min(r, this.GanttModel.Calendar.Remove(d, work));
                            first = true;
                        }
                    }
                    foundResourceCalendar = true;
                }
            }
            if (!foundResourceCalendar)
                r = this.GanttModel.Calendar.Remove(d, work);
            return r;
        }

        /// <summary>
        /// Returns the earliest next working time among the relevant calendars, following the same
        /// selection rules as AddWorkDuration.
        /// </summary>
        internal DateTime NextWorkingTime(DateTime d)
        {
            if (_calendar != null)
                return _calendar.NextWorkingTime(d);
            bool first = false;
            bool foundResourceCalendar = false;
            DateTime r = DateTime.MaxValue;
            foreach (IReservation res in this.Reservations)
            {
                SchedulingResource rs = (SchedulingResource)res.Resource;
                if (rs.Type == ResourceType.Work)
                {
                    WorkCalendar cal = rs.Calendar;
                    if (cal != null && (cal.BaseCalendar != this.GanttModel.Calendar ||
                                        cal.IsModifiedFromBaseCalendar()))
                        r = TimeUtil.Min(r, cal.NextWorkingTime(d));
                    else
                    {
                        if (!first)
                        {
                            r = TimeUtil.Min(r, this.GanttModel.Calendar.NextWorkingTime(d));
                            first = true;
                        }
                    }
                    foundResourceCalendar = true;
                }
            }
            if (!foundResourceCalendar)
                r = this.GanttModel.Calendar.NextWorkingTime(d);
            return r;
        }

        /// <summary>
        /// Returns the latest previous working time among the relevant calendars, each computed
        /// through PWT.
        /// </summary>
        internal DateTime PreviousWorkingTime(DateTime d)
        {
            if (_calendar != null)
                return PWT(_calendar, d);
            bool first = false;
            bool foundResourceCalendar = false;
            DateTime r = DateTime.MinValue;
            foreach (IReservation res in this.Reservations)
            {
                SchedulingResource rs = (SchedulingResource)res.Resource;
                if (rs.Type == ResourceType.Work)
                {
                    WorkCalendar cal = rs.Calendar;
                    if (cal != null && (cal.BaseCalendar != this.GanttModel.Calendar ||
                                        cal.IsModifiedFromBaseCalendar()))
                        r = TimeUtil.Max(r, PWT(cal, d));
                    else
                    {
                        if (!first)
                        {
                            r = TimeUtil.Max(r, PWT(this.GanttModel.Calendar, d));
                            first = true;
                        }
                    }
                    foundResourceCalendar = true;
                }
            }
            if (!foundResourceCalendar)
                r = PWT(this.GanttModel.Calendar, d);
            return r;
        }

        /// <summary>
        /// If stepping from t to the calendar's next working time and back again lands exactly on
        /// t, t is returned unchanged; otherwise the calendar's PreviousWorkingTime(t) is used.
        /// </summary>
        static DateTime PWT(WorkCalendar cal, DateTime t)
        {
            if (cal.PreviousWorkingTime(cal.NextWorkingTime(t)) == t)
                return t;
            return cal.PreviousWorkingTime(t);
        }

        #endregion

        #region Constraint

        /// <summary>
        /// Gets or sets the type of scheduling constraint to be applied to this activity
        /// </summary>
        /// <value>The constraint type.</value>
        [GanttPropertyAttribute(true, false)]
        public ActivityConstraintType Constraint
        {
            get
            {
                return _constraintType;
            }
            set
            {
                if (value != _constraintType)
                {
                    // The session is opened before the change event so the constraint change and
                    // any ConstraintDate update it triggers fall within one schedule session.
                    GanttModel.BeginScheduleSession();
                    try
                    {
#pragma warning disable 1690
                        ActivitiesChangeEventArgs e =
                            new ActivitiesChangeEventArgs(this, "Constraint", value, _constraintType);
#pragma warning restore 1690
                        OnActivityChanging(e);
                        // Returning here still runs the finally block, so the session is always
                        // closed.
                        if (e.Cancel)
                            return;
                        // The type is stored before ConstraintDate is touched, so ConstraintDate
                        // listeners already see the new constraint.
                        _constraintType = value;
                        OnActivityChanged(e);

                        // ASAP and ALAP clear the date; start-based constraints default an unknown
                        // date to the current StartTime, and finish-based ones to the current
                        // EndTime. A date that is already known is kept.
                        switch (value)
                        {
                            case ActivityConstraintType.AsSoonAsPossible:
                            case ActivityConstraintType.AsLateAsPossible:
                                ConstraintDate = ProjectSchedulingModel.DateUnknown;
                                break;
                            case ActivityConstraintType.StartNoEarlierThan:
                            case ActivityConstraintType.StartNoLaterThan:
                            case ActivityConstraintType.StartOn:
                                if (_constraintDate == ProjectSchedulingModel.DateUnknown)
                                {
                                    ConstraintDate = StartTime;
                                }
                                break;

                            case ActivityConstraintType.FinishNoLaterThan:
                            case ActivityConstraintType.FinishNoEarlierThan:
                            case ActivityConstraintType.FinishOn:
                                if (_constraintDate == ProjectSchedulingModel.DateUnknown)
                                {
                                    ConstraintDate = EndTime;
                                }
                                break;
                        }

                    }
                    finally
                    {
                        GanttModel.EndScheduleSession();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the localized display name for the specified constraint type.
        /// </summary>
        /// <returns>The localized display name.</returns>
        /// <param name="constraint">The constraint.</param>
        static public string GetActivityConstraintTypeDisplayName(ActivityConstraintType constraint)
        {
            // Maps each constraint to a resource string in the current UI culture; a value outside
            // the eight listed cases throws ArgumentException.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            switch (constraint)
            {
                case ActivityConstraintType.AsSoonAsPossible:
                    return GanttResourceManager.GetString(culture, "ASAP");
                case ActivityConstraintType.AsLateAsPossible:
                    return GanttResourceManager.GetString(culture, "ALAP");
                case ActivityConstraintType.StartNoEarlierThan:
                    return GanttResourceManager.GetString(culture, "SNET");
                case ActivityConstraintType.StartNoLaterThan:
                    return GanttResourceManager.GetString(culture, "SNLT");
                case ActivityConstraintType.FinishNoEarlierThan:
                    return GanttResourceManager.GetString(culture, "FNET");
                case ActivityConstraintType.FinishNoLaterThan:
                    return GanttResourceManager.GetString(culture, "FNLT");
                case ActivityConstraintType.StartOn:
                    return GanttResourceManager.GetString(culture, "MSO");
                case ActivityConstraintType.FinishOn:
                    return GanttResourceManager.GetString(culture, "MFO");
            }
            throw new ArgumentException("Not an activity constraint");
        }

        /// <summary>
        /// Gets or sets the constraint date for the activity. 
        /// </summary>
        /// <value>The constraint date.</value>
        /// <remarks>
        /// The date that is used for this constraint. This property
        /// should be used only for the following constraints:
        /// <list>
        ///   <item>ALAP: not used</item>
        ///   <item>ASAP: not used</item>
        ///   <item>MFO: the date is used to override the finish date of the activity</item>
        ///   <item>MSO: the date is used to overrides the start date of the activity</item>
        ///   <item>SNET: activity cannot start before this date</item>
        ///   <item>SNLT: activity cannot start after this date</item>
        ///   <item>FNET: activity cannot finish before this date</item>
        ///   <item>FNLT: activity cannot finish after this date</item>
        /// </list>
        /// </remarks>
        [GanttPropertyAttribute(true, false)]
        public DateTime ConstraintDate
        {
            get
            {
                return _constraintDate;
            }
            set
            {
                // Unlike Constraint, this setter opens no schedule session itself.
                if (value != _constraintDate)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "ConstraintDate", value,
                                                                         _constraintDate);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _constraintDate = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Pulls a proposed end date into line with the constraint. Summaries and started
        /// activities are returned unchanged, as are ASAP and ALAP. For example, with
        /// FinishNoLaterThan dated Friday 17:00 and a proposed end the following Monday, the end
        /// becomes Friday 17:00.
        /// </summary>
        internal DateTime ApplyConstraintEnd(DateTime end)
        {
            if (IsSummary)
                return end;
            if (IsStarted)
                return end;
            switch (Constraint)
            {
                case ActivityConstraintType.StartOn:
                    // StartOn and StartNoEarlier/LaterThan turn the start date into an end by
                    // adding the activity's work through its calendars.
                    end = AddWorkDuration(ConstraintDate, Duration);
                    break;
                case ActivityConstraintType.FinishOn:
                    end = ConstraintDate;
                    break;
                case ActivityConstraintType.FinishNoEarlierThan:
                    end = TimeUtil.Max(end, ConstraintDate);
                    break;
                case ActivityConstraintType.StartNoEarlierThan:
                    end = TimeUtil.Max(end,
                                       AddWorkDuration(ConstraintDate, Duration));
                    break;
                case ActivityConstraintType.StartNoLaterThan:
                    end = TimeUtil.Min(end,
                                       AddWorkDuration(ConstraintDate, Duration));
                    break;
                case ActivityConstraintType.FinishNoLaterThan:
                    end = TimeUtil.Min(end, ConstraintDate);
                    break;
            }

            return end;
        }

        /// <summary>
        /// Pulls a proposed start date into line with the constraint, skipping summaries and
        /// started activities. Finish-based constraints derive a start by removing the work from
        /// the constraint date.
        /// </summary>
        internal DateTime ApplyConstraintStart(DateTime start)
        {
            if (IsSummary)
                return start;
            if (IsStarted)
                return start;
            // A zero duration marks a milestone, whose start date is used as given instead of
            // being snapped to working time.
            bool isMilestone = Duration == TimeSpan.Zero;
            switch (Constraint)
            {
                case ActivityConstraintType.StartOn:
                    start = ConstraintDate;
                    break;

                case ActivityConstraintType.FinishOn:
                    start = RemoveWorkDuration(ConstraintDate, Duration);
                    break;

                case ActivityConstraintType.FinishNoEarlierThan:
                    start = TimeUtil.Max(start,
                                         RemoveWorkDuration(ConstraintDate, Duration));
                    break;
                case ActivityConstraintType.StartNoEarlierThan:
                    // With a non-working StartNoEarlierThan date, a normal activity starts no
                    // earlier than the next working time after it.
                    start = TimeUtil.Max(start,
                                         isMilestone ? ConstraintDate : NextWorkingTime(ConstraintDate));
                    break;
                case ActivityConstraintType.StartNoLaterThan:
                    start = TimeUtil.Min(start,
                                         isMilestone ? ConstraintDate : PreviousWorkingTime(ConstraintDate));
                    break;
                case ActivityConstraintType.FinishNoLaterThan:
                    start = TimeUtil.Min(start,
                                         RemoveWorkDuration(ConstraintDate, Duration));
                    break;
            }
            return start;
        }

        /// <summary>
        /// Returns a value indicating whether this activity's position can be delayed.
        /// </summary>
        /// <returns><code>true</code> if this activity's position can be delayed, and
        ///          <code>false</code> otherwise.</returns>
        /// <remarks>Leveling delay is disallowed for <see cref="ActivityConstraintType.StartOn"/> 
        /// and <see cref="ActivityConstraintType.FinishOn"/> constraints.
        /// </remarks>
        internal bool CanDelay()
        {
            // Activities pinned by StartOn or FinishOn, summaries and started activities cannot be
            // delayed by leveling.
            return (_constraintType != ActivityConstraintType.FinishOn &&
                    _constraintType != ActivityConstraintType.StartOn &&
                    !IsSummary &&
                    !IsStarted
                   );
        }

        /// <summary>
        /// Gets or sets the leveling delay (in work units) applied to this activity.
        /// </summary>
        /// <value>The leveling delay.</value>
        [GanttPropertyAttribute(true, false)]
        public TimeSpan LevelingDelay
        {
            get
            {
                // The stored delay is kept but hidden while delay is not allowed.
                if (!CanDelay())
                    return TimeSpan.Zero;
                return _levelingDelay;
            }
            set
            {
                // Forcing zero here means a setter call on a non-delayable activity clears any
                // nonzero delay still stored.
                if (!CanDelay())
                {
                    value = TimeSpan.Zero;
                }

                if (value != _levelingDelay)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "LevelingDelay", value,
                                                                         _levelingDelay);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _levelingDelay = value;
                        // LeveledEarlyStart depends on the delay, so its cached value must be
                        // recomputed.
                        _levelEarlyStartValid = false;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the preleveled start of this activity.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [GanttPropertyAttribute(true, false)]
        public DateTime PreleveledStart
        {
            get
            {
                return _prelevedStart;
            }
            set
            {
                // Plain change-notified value; nothing in this class derives from it.
                if (value != _prelevedStart)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "PreleveledStart", value,
                                                                         _prelevedStart);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _prelevedStart = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the preleveled end of this activity.
        /// </summary>
        /// <value>
        /// The preleveled end of this activity.
        /// </value>
        [System.ComponentModel.ReadOnly(true)]
        [GanttPropertyAttribute(true, false)]
        public DateTime PreleveledEnd
        {
            get
            {
                return _prelevedEnd;
            }
            set
            {
                if (value != _prelevedEnd)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "PreleveledEnd", value,
                                                                         _prelevedEnd);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _prelevedEnd = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Reported to the base class as false; here a summary's dates are written through
        /// StartTime and EndTime, and its Duration is derived from them.
        /// </summary>
        protected override bool AutoComputeSummary
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the time interval that this activity covers. 
        /// </summary>
        /// <value>The time interval.</value>
        public override DateTimeInterval TimeInterval
        {
            get { return new DateTimeInterval(StartTime, EndTime); }
            set
            {
                // Non-summary activities keep their duration as work time: the new start goes
                // through StartTime, and the work between the two dates becomes the Duration.
                if (!IsSummary)
                {
                    // The session is only opened when the activity belongs to the model, and the
                    // finally block closes it under the same test.
                    if (IsInModel)
                    {
                        GanttModel.BeginScheduleSession();
                    }
                    bool a = Adjusting;
                    try
                    {
                        // Adjusting is raised for the whole update and restored to its earlier
                        // value, not simply cleared.
                        Adjusting = true;
                        StartTime = value.Start;

                        // Work is measured on the activity's own calendar or the model calendar,
                        // not on resource calendars.
                        WorkCalendar c = Calendar;
                        if (c == null)
                        {
                            c = GanttModel.Calendar;
                        }
                        Duration = c.WorkBetween(value.Start, value.End);
                    }
                    finally
                    {
                        Adjusting = a;
                        if (IsInModel)
                        {
                            GanttModel.EndScheduleSession();
                        }
                    }
                }
                else
                {
                    // Summaries take both dates as given; outside loading or schedule computation
                    // the StartTime and EndTime setters ignore summaries.
                    if (IsInModel)
                    {
                        GanttModel.BeginScheduleSession();
                    }
                    bool a = Adjusting;
                    try
                    {
                        Adjusting = true;
                        StartTime = value.Start;
                        EndTime = value.End;
                    }
                    finally
                    {
                        Adjusting = a;
                        if (IsInModel)
                        {
                            GanttModel.EndScheduleSession();
                        }
                    }
                }
            }
        }

        internal bool IsStarted
        {
            get
            {
                // Any known actual start counts as started, whatever WorkComplete is.
                return ActualStartTime != ProjectSchedulingModel.DateUnknown;
            }
        }

        /// <summary>
        /// Gets or sets the start time of this activity. 
        /// </summary>
        /// <value>The start time.</value>
        /// <remarks>
        /// Setting this value does not change the duration of this
        /// activity. The activity's constraint type will be set
        /// to <see cref="ActivityConstraintType.StartNoEarlierThan"/>.
        /// </remarks>
        public override DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                ProjectSchedulingModel model = GanttModel;
                // During loading or schedule computation the value is stored directly with change
                // events and no constraint logic.
                if (model._loading || model._computingSchedule)
                {
                    if (_startTime != value)
                    {
                        ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "StartTime", value,
                                                                             _startTime);
                        OnActivityChanging(e);
                        if (e.Cancel)
                            return;

                        _startTime = value;
                        OnActivityChanged(e);
                    }
                    return;
                }
                else if (!IsSummary)
                {
                    // Once started, moving the start moves the actual start instead.
                    if (IsStarted)
                    {
                        ActualStartTime = value;
                        return;
                    }
                    // A value equal to the current start changes nothing, even if the constraint
                    // is something other than StartNoEarlierThan.
                    if (_startTime != value)
                    {
                        bool a = Adjusting;
                        Adjusting = true;
                        model.BeginScheduleSession();
                        try
                        {
                            // The date is set before the constraint so the Constraint setter finds
                            // a known date and does not replace it with the old StartTime.
                            // _startTime itself is not changed here; it is updated later, when the
                            // schedule is computed under the new constraint.
                            ConstraintDate = value;
                            // Leveling delay is cleared so the new constraint date is not pushed
                            // later by an earlier leveling result.
                            LevelingDelay = TimeSpan.Zero;
                            Constraint = ActivityConstraintType.StartNoEarlierThan;
                        }
                        finally
                        {
                            model.EndScheduleSession();
                            Adjusting = a;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the actual end time of this activity. 
        /// </summary>
        /// <value>The actual end time.</value>
        /// <remarks>
        /// If workComplete is not 1 ActualEndTime is ProjectSchedulingModel.DateUnknown.
        /// </remarks>
        [GanttPropertyAttribute(true, false)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime ActualEndTime
        {
            get
            {
                // Known only when the activity has started and WorkComplete is exactly 1; the end
                // is then the actual start plus the full Duration on the activity or model
                // calendar.
                if ((ActualStartTime == ProjectSchedulingModel.DateUnknown) || (WorkComplete != 1))
                    return ProjectSchedulingModel.DateUnknown;
                WorkCalendar c = Calendar;
                if (c == null) c = GanttModel.Calendar;
                return c.Add(ActualStartTime, ActualDuration);
            }
        }

        /// <summary>
        /// Gets or sets the actual duration of this activity. 
        /// </summary>
        /// <value>The actual duration.</value>
        /// <exception cref="ArgumentException">When the actual duration is less than <code>TimeSpan.Zero</code>.</exception>
        [GanttPropertyAttribute(true, false)]
        [TypeConverter(typeof(WorkDurationConverter))]
        public TimeSpan ActualDuration
        {
            get
            {
                // An activity that has not started has done no work.
                if (!IsStarted)
                    return TimeSpan.Zero;
                if (WorkComplete == 1)
                    return Duration;
                // Scales Duration by WorkComplete in single-precision float before truncating. For
                // example, 8 hours (288,000,000,000 ticks) at 0.25 gives 72,000,000,000 ticks, 2
                // hours.
                return TimeSpan.FromTicks((long)(Duration.Ticks * (WorkComplete * 100)) / 100);
            }
            set
            {
                if (value.Ticks < 0)
                    throw new ArgumentException("actual duration cannot be smaller than zero");
                ProjectSchedulingModel model = GanttModel;
                if (!IsSummary)
                {
                    bool a = Adjusting;
                    Adjusting = true;
                    model.BeginScheduleSession();
                    try
                    {
                        // Reporting more work than planned extends Duration and marks the activity
                        // complete.
                        if (value > Duration)
                        {
                            Duration = value;
                            WorkComplete = 1f;
                        }
                        else
                        {
                            // Otherwise the ratio becomes WorkComplete, for example 2 hours done
                            // of 8 gives 0.25; a zero Duration gives 0. Setting WorkComplete may
                            // also set ActualStartTime through that setter.
                            float wc = Duration.Ticks == 0 ? 0 : (float)value.Ticks / (float)Duration.Ticks;
                            WorkComplete = System.Math.Min(1f, wc);
                        }
                    }
                    finally
                    {
                        model.EndScheduleSession();
                        Adjusting = a;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the percentage of work that has been completed. 
        /// </summary>
        /// <value>The work complete.</value>
        /// <exception cref="ArgumentException">When the work complete is not in [0..1] range.</exception>
        public override float WorkComplete
        {
            get
            {
                return base.WorkComplete;
            }
            set
            {
                // Rejected before any other test, so out-of-range values throw even for summaries.
                if (value < 0 || value > 1)
                {
                    throw new ArgumentException("Value must be in [0..1] range");
                }
                if (value == WorkComplete)
                {
                    return;
                }
                if (IsSummary)
                {
                    return;
                }

                ProjectSchedulingModel a = GanttModel;
                bool b = Adjusting;
                Adjusting = true;
                a.BeginScheduleSession();
                try
                {
                    // The first nonzero progress marks the activity started at its scheduled
                    // start; returning to 0 does not clear the actual start.
                    if (!IsStarted && value != 0f)
                    {
                        ActualStartTime = StartTime;
                    }
                    base.WorkComplete = value;
                }
                finally
                {
                    a.EndScheduleSession();
                    Adjusting = b;
                }

            }
        }

        /// <summary>
        /// Gets or sets the actual start time of this activity. 
        /// </summary>
        /// <value>The actual start time.</value>
        [GanttPropertyAttribute(true, false)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime ActualStartTime
        {
            get
            {
                return _actualStartTime;
            }
            set
            {
                // Summaries ignore this setter entirely.
                if (_actualStartTime != value)
                {
                    ProjectSchedulingModel model = GanttModel;
                    if (!IsSummary)
                    {
                        bool a = Adjusting;
                        Adjusting = true;
                        model.BeginScheduleSession();
                        try
                        {
                            ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "ActualStartTime", value,
                                                                                 _actualStartTime);
                            OnActivityChanging(e);
                            // Returning here still runs the finally block, closing the session and
                            // restoring Adjusting.
                            if (e.Cancel)
                                return;

                            _actualStartTime = value;
                            OnActivityChanged(e);

                            // Clearing the actual start also clears progress: IsStarted is now
                            // false, and setting ActualDuration to zero sets WorkComplete to 0.
                            if (value == ProjectSchedulingModel.DateUnknown)
                            {
                                ActualDuration = TimeSpan.Zero;
                            }
                        }
                        finally
                        {
                            model.EndScheduleSession();
                            Adjusting = a;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the end time of this activity. 
        /// </summary>
        /// <value>The end time.</value>
        /// <remarks>
        /// Setting this value does not change the duration of this
        /// activity. The activity's constraint type will be set
        /// to <see cref="ActivityConstraintType.FinishNoEarlierThan"/>.
        /// 
        /// </remarks>
        [RefreshProperties(RefreshProperties.All)]
        public override DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                ProjectSchedulingModel model = GanttModel;

                // During loading or schedule computation the end is stored directly with change
                // events, inside its own schedule session.
                if (model._computingSchedule || model._loading)
                {
                    if (_endTime != value)
                    {
                        model.BeginScheduleSession();

                        try
                        {
                            ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "EndTime", value, _endTime);
                            OnActivityChanging(e);
                            if (e.Cancel)
                                return;

                            _endTime = value;
                            OnActivityChanged(e);
                        }
                        finally
                        {
                            model.EndScheduleSession();
                        }
                    }
                }
                else
                {
                    // Otherwise the new end becomes a FinishNoEarlierThan constraint with a
                    // cleared leveling delay; unlike StartTime, a started activity is not
                    // redirected, and summaries are ignored.
                    if (!IsSummary && _endTime != value)
                    {
                        bool a = Adjusting;
                        Adjusting = true;
                        model.BeginScheduleSession();
                        try
                        {
                            // As in StartTime, the date is set before the constraint so the
                            // Constraint setter keeps it.
                            ConstraintDate = value;
                            LevelingDelay = TimeSpan.Zero;
                            Constraint = ActivityConstraintType.FinishNoEarlierThan;
                        }
                        finally
                        {
                            model.EndScheduleSession();
                            Adjusting = a;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration of this activity. 
        /// </summary>
        /// <value>
        /// The duration of this activity.
        /// </value>
        /// <exception cref="ArgumentException">When the duration is
        /// less than 0.</exception>
        [GanttPropertyAttribute(true, false)]
        [TypeConverter(typeof(WorkDurationConverter))]
        public override TimeSpan Duration
        {
            get
            {
                // A summary has no stored duration; its value is the work between its dates on the
                // model calendar.
                if (IsSummary)
                    return GanttModel.Calendar.WorkBetween(StartTime, EndTime);
                return _duration;
            }
            set
            {
                // Summaries ignore the setter, since their duration is derived from their dates.
                if (IsSummary)
                    return;
                // Negative values throw before any change event; zero is allowed and makes the
                // activity a milestone for the zero-duration tests in this class.
                if (value.Ticks < 0)
                    throw new ArgumentException("duration cannot be smaller than zero");
                if (value != _duration)
                {
                    ProjectSchedulingModel model = GanttModel;
                    bool a = Adjusting;
                    Adjusting = true;
                    model.BeginScheduleSession();
                    try
                    {
                        ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "Duration", value, _duration);
                        OnActivityChanging(e);
                        if (!e.Cancel)
                        {
                            _duration = value;
                            OnActivityChanged(e);
                        }
                    }
                    finally
                    {
                        model.EndScheduleSession();
                        Adjusting = a;
                    }
                }
            }
        }

        #region Duration Calculation

        /// <summary>
        /// Gets	the amount of time an activity can be delayed 
        ///			without delaying the early start of any activity that follows.
        /// </summary>
        [TypeConverter(typeof(WorkDurationConverter))]
        public TimeSpan FreeSlack
        {
            get { return _freeSlack; }
        }

        /// <summary>
        /// Called by the scheduler; nothing in this class recomputes slack.
        /// </summary>
        internal void SetFreeSlack(TimeSpan value)
        {
            _freeSlack = value;
        }

        /// <summary>
        /// Gets the sum of the end time and free slack. 
        /// </summary>
        /// <value>The slack.</value>
        [GanttPropertyAttribute(false, false)]
        public DateTime Slack
        {
            get
            {
                // The free slack is added as work time on the model calendar, not on the activity
                // or resource calendars.
                return GanttModel.Calendar.Add(EndTime, FreeSlack);
            }
        }

        internal void SetTotalSlack(TimeSpan value)
        {
            _totalSlack = value;
        }

        /// <summary>
        /// Gets the amount of time an activity can be delayed 
        /// without delaying project completion time (which is driven by the latest activity in the project).
        /// </summary>
        [TypeConverter(typeof(WorkDurationConverter))]
        public TimeSpan TotalSlack
        {
            get { return _totalSlack; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the priority of this activity. 
        /// </summary>
        /// <value>The priority.</value>
        /// <remarks><list bullet="bullet">
        /// <item>0 indicates lowest priority</item>
        /// <item>1000 indicates highest priority</item></list>
        /// </remarks>
        [GanttPropertyAttribute(true, false)]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                if (value != _priority)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "Priority", value, _priority);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _priority = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the end date that has been completed. 
        /// </summary>
        /// <value>The date the activity has been completed through</value>
        [GanttPropertyAttribute(true, false)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime CompletedThrough
        {
            get
            {
                DateTime r;
                // The completed work is Duration scaled by WorkComplete, for example 8 hours at
                // 0.5 gives 4 hours.
                TimeSpan workCompleted = new TimeSpan((long)((float)Duration.Ticks * WorkComplete));
                if (IsSummary)
                {
                    // Summaries add that amount as elapsed time; other activities add it as work
                    // through their calendars.
                    r = StartTime + workCompleted;
                }
                else
                {
                    r = AddWorkDuration(StartTime, workCompleted);
                }
                // The result never passes the end of the activity.
                if (r > EndTime)
                    return EndTime;
                return r;
            }
            set
            {
                // Milestones, summaries and zero-duration activities have no progress to place, so
                // the setter ignores them.
                if (Milestone || IsSummary)
                    return;
                if (Duration.Ticks == 0)
                {
                    return;
                }
                if (value == CompletedThrough)
                {
                    return;
                }
                // Dates past the end are treated as the end, giving full completion.
                if (value > EndTime)
                    value = EndTime;
                // Unlike the getter, which goes through AddWorkDuration and its resource
                // calendars, this uses only the activity or model calendar.
                WorkCalendar cal = Calendar != null ? Calendar : GanttModel.Calendar;
                TimeSpan d = cal.WorkBetween(StartTime, value);
                // For example, 2 hours of work between StartTime and the value, with an 8-hour
                // Duration, gives 0.25; the result is capped at 1 and applied through
                // WorkComplete.
                float wc = (float)d.Ticks / (float)Duration.Ticks;
                if (wc > 1f)
                    wc = 1f;
                WorkComplete = wc;
            }
        }

        #region Scheduling

        /// <summary>
        /// Gets the early start of this activity.
        /// </summary>
        public DateTime EarlyStart
        {
            get
            {
                return _earlyStart;
            }
        }

        internal void SetEarlyStart(DateTime value)
        {
            // The leveled start cache is cleared only when the early start actually changes.
            if (_earlyStart != value)
            {
                _earlyStart = value;
                _levelEarlyStartValid = false;
            }
        }

        /// <summary>
        /// Gets the early finish of this activity.
        /// </summary>
        public DateTime EarlyFinish
        {
            get
            {
                return _earlyFinish;
            }
        }

        /// <summary>
        /// Changing the early finish does not clear the leveled start cache.
        /// </summary>
        internal void SetEarlyFinish(DateTime value)
        {
            _earlyFinish = value;
        }

        /// <summary>
        /// Gets the late start of this activity.
        /// </summary>
        /// <value>The late start.</value>
        public DateTime LateStart
        {
            get
            {
                return _lateStart;
            }
        }

        internal void SetLateStart(DateTime value)
        {
            _lateStart = value;
        }

        /// <summary>
        /// Gets the late finish of this activity.
        /// </summary>
        /// <value>The late finish.</value>
        public DateTime LateFinish
        {
            get
            {
                return _lateFinish;
            }
        }

        internal void SetLateFinish(DateTime value)
        {
            _lateFinish = value;
        }

        internal DateTime PreLevelLateFinish
        {
            get
            {
                // When the late and early finish match, the late finish is rebuilt from the early
                // start plus the work; otherwise the leveling delay is taken off the late finish
                // as elapsed time and the constraint is applied.
                if (LateFinish == EarlyFinish)
                {
                    return AddWorkDuration(EarlyStart, Duration);
                }
                return ApplyConstraintEnd(LateFinish - LevelingDelay);
            }
        }

        internal DateTime LeveledEarlyStart
        {
            get
            {
                // Computed once and reused until SetEarlyStart or the LevelingDelay setter clears
                // the flag; changes to constraint, duration or calendars do not clear it
                // themselves.
                if (!_levelEarlyStartValid)
                {
                    DateTime startWithLevelingDelay = EarlyStart;
                    bool isMilestone = Duration == TimeSpan.Zero;
                    // Milestones and non-delayable activities add the delay as elapsed time; for
                    // non-delayable ones the getter reports a zero delay, so this is EarlyStart
                    // itself.
                    if (isMilestone || !CanDelay())
                    {
                        startWithLevelingDelay = startWithLevelingDelay + LevelingDelay;
                    }
                    else
                    {
                        // Otherwise the start first moves to working time, the delay is added as
                        // elapsed time, and the result moves forward again if it lands in
                        // non-working time.
                        startWithLevelingDelay = NextWorkingTime(
                            NextWorkingTime(startWithLevelingDelay) + LevelingDelay);
                    }
                    // Constraints are applied after the delay, so a StartNoLaterThan date can
                    // still pull the delayed start back.
                    startWithLevelingDelay = ApplyConstraintStart(startWithLevelingDelay);
                    _levelEarlyStart = startWithLevelingDelay;
                    _levelEarlyStartValid = true;
                }
                return _levelEarlyStart;
            }
        }

        internal DateTime PreLevelLateStart
        {
            get
            {
                // Matching late and early finish returns the early start; otherwise the leveling
                // delay is taken off the late start and the constraint is applied.
                if (LateFinish == EarlyFinish)
                {
                    return EarlyStart;
                }
                return ApplyConstraintStart(LateStart - LevelingDelay);
            }
        }

        /// <summary>
        /// Gets whether this activity is on the critical path of the project and
        /// thus has no slack. 
        /// </summary>
        /// <value><code>true</code> if critical.</value>
        public bool Critical
        {
            get { return _critical; }
        }

        /// <summary>
        /// Set by the scheduler; the class does not derive it from slack itself.
        /// </summary>
        internal void SetCritical(bool value)
        {
            _critical = value;
        }

        #endregion

        /// <summary>
        /// Saves the baseline for this activity.
        /// </summary>
        /// <remarks>
        /// <para>This function sets the <see cref="BaselineStart"/>, <see cref="BaselineEnd"/>,
        /// and <see cref="BaselineDuration"/> properties to the current values of the
        /// <see cref="StartTime"/>, <see cref="EndTime"/>, and <see cref="Duration"/>.</para>
        /// <para>This function is applied recursively to child activities.</para>
        /// </remarks>
        public virtual void SaveBaseline()
        {
            // Fields are written directly, so saving a baseline raises none of the change events
            // the Baseline setters raise.
            _baselineDuration = Duration;
            _baselineStart = StartTime;
            _baselineEnd = EndTime;
            // Each child is cast to SchedulingActivity, so a child of another type throws
            // InvalidCastException.
            foreach (SchedulingActivity childActivity in ChildActivities)
            {
                childActivity.SaveBaseline();
            }
        }

        /// <summary>
        /// Gets or sets the start date of the baseline of the activity.
        /// </summary>
        /// <value>The baseline start</value>
        /// <remarks>
        /// <para>The value of this property is set by the <see cref="SaveBaseline()"/> function</para>
        /// </remarks>
        [System.ComponentModel.ReadOnly(true)]
        public DateTime BaselineStart
        {
            get
            {
                return _baselineStart;
            }
            set
            {
                // Direct edits of a baseline value go through the usual cancellable change events.
                if (value != _baselineStart)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "BaselineStart", value,
                                                                         _baselineStart);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _baselineStart = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the end date of the baseline of the activity.
        /// </summary>
        /// <value>The baseline end</value>
        /// <remarks>
        /// <para>The value of this property is set by the <see cref="SaveBaseline()"/> function</para>
        /// </remarks>
        [System.ComponentModel.ReadOnly(true)]
        public DateTime BaselineEnd
        {
            get
            {
                return _baselineEnd;
            }
            set
            {
                if (value != _baselineEnd)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "BaselineEnd", value,
                                                                         _baselineEnd);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _baselineEnd = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration of the baseline of the activity.
        /// </summary>
        /// <value>The baseline duration</value>
        /// <remarks>
        /// <para>The value of this property is set by the <see cref="SaveBaseline()"/> function</para>
        /// </remarks>
        [System.ComponentModel.ReadOnly(true)]
        public TimeSpan BaselineDuration
        {
            get
            {
                return _baselineDuration;
            }
            set
            {
                if (value != _baselineDuration)
                {
                    ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(this, "BaselineDuration", value,
                                                                         _baselineDuration);
                    OnActivityChanging(e);
                    if (!e.Cancel)
                    {
                        _baselineDuration = value;
                        OnActivityChanged(e);
                    }
                }
            }
        }
    }

    internal sealed partial class TimeUtil
    {
        /// <summary>
        /// Static helpers only; the private constructor prevents instances.
        /// </summary>
        private TimeUtil()
        {
        }

        /// <summary>
        /// On equal values these helpers return b.
        /// </summary>
        public static TimeSpan Min(TimeSpan a, TimeSpan b)
        {
            return (a < b) ? a : b;
        }

        public static DateTime Min(DateTime a, DateTime b)
        {
            return (a < b) ? a : b;
        }

        public static DateTime Max(DateTime a, DateTime b)
        {
            return (a > b) ? a : b;
        }

    }
}
