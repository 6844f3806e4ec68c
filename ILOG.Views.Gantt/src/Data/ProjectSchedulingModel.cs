using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// This class is a model that include a CPM based scheduling in the model.
    /// </summary>
    public class ProjectSchedulingModel : SimpleGanttModel
    {
	/// <summary>
	/// Value of an unknown date.
	/// </summary>
	public static readonly DateTime DateUnknown = DateTime.MinValue;

	internal bool _leveling;

	/// <summary>
	/// Defaults give 8-hour days and 5-day weeks: 480 minutes per day times 5 days makes 2400
	/// minutes per week.
	/// </summary>
	private double _minutesperday = 480;
	private double _minutesperweek = 2400;
	private double _dayspermonth = 20;
	private bool _automaticResourceLeveling;
	private bool _clearLevelingInfoBeforeLeveling;
	/// <summary>
	/// The start date is the date at construction time with the time of day dropped, so a new model
	/// starts at midnight today.
	/// </summary>
	internal DateTime _startDate = DateTime.Now.Date;
	private DateTime _endDate = DateTime.Now.Date;
	private WorkCalendar _calendar;
	private TimeSpan _criticalThreshold = TimeSpan.Zero;
	private Scheduler _scheduler = null;

	/// <summary>
	/// Set only between StartSchedule and FinishSchedule; while true, invalidation is ignored and
	/// change events are marked synthetic so scheduler edits do not trigger a new schedule.
	/// </summary>
	internal bool _computingSchedule = false;
	private bool _scheduleValid = true;
	/// <summary>
	/// Nesting depth of schedule sessions; scheduling runs only when it falls back to zero.
	/// </summary>
	private int _scheduleSession = 0;
	private bool	_multipleCriticalPath;
	internal bool _loading = false;
	private CalendarCollection _calendars = null;

	/// <summary>
	/// Creates a new project scheduling model. 
	/// </summary>
	public ProjectSchedulingModel() : base()
	{
	    // The calendar collection must exist before the default calendar is added, since the
	    // Calendar setter and CalendarContentChanged both require the project calendar to be in
	    // this list.
	    _calendars = new CalendarCollection(this);
	    _scheduleValid = true;
	    _automaticResourceLeveling = true;
	    _clearLevelingInfoBeforeLeveling = true;
	    _scheduler = new Scheduler(this);

	    _calendar = new WorkCalendar("Standard", null);
	    _calendar.Changed += new EventHandler(CalendarContentChanged);
	    _calendars.Add(_calendar);
	    // Predefined calendars are added as clones so edits made through this model do not change
	    // the shared static instances.
	    _calendars.Add((WorkCalendar)WorkCalendar.NightShift.Clone());
	    _calendars.Add((WorkCalendar)WorkCalendar.TwentyFourHours.Clone());
	}

	/// <summary>
	/// Gets or sets the number of minutes in a day.
	/// </summary>
	[DescriptionAttribute("The number of minutes per days for edition and display")]
	[Category("Schedule")]
	[DefaultValue(480d)]
	[GanttProperty(true, false)]
	public double MinutesPerDay
	{
	    get
	    {
		return _minutesperday;
	    }
	    set
	    {
		// The day, week and month ratios only affect editing and display, so changing them does
		// not invalidate the schedule.
		if (_minutesperday != value)
		{
		    _minutesperday = value;
		}
	    }
	}

	/// <summary>
	/// Gets or sets the number of minutes in a week.
	/// </summary>
	[DescriptionAttribute("The number of minutes per week for edition and display")]
	[Category("Schedule")]
	[DefaultValue(2400d)]
	[GanttProperty(true, false)]
	public double MinutesPerWeek
	{
	    get
	    {
		return _minutesperweek;
	    }
	    set
	    {
		if (_minutesperweek != value)
		{
		    _minutesperweek = value;
		}
	    }
	}

	/// <summary>
	/// Gets or sets the number of days in a month.
	/// </summary>
	[DescriptionAttribute("The number of days per month for edition and display")]
	[Category("Schedule")]
	[DefaultValue(20d)]
	[GanttProperty(true, false)]
	public double DaysPerMonth
	{
	    get
	    {
		return _dayspermonth;
	    }
	    set
	    {
		if (_dayspermonth != value)
		{
		    _dayspermonth = value;
		}
	    }
	}

	/// <summary>
	/// Gets or sets the critical slack threshold.
	/// </summary>
	[Category("Schedule")]
	[DescriptionAttribute("The maximum slack allowed before an activity becomes critical")]
	[GanttProperty(true, false)]
	public TimeSpan CriticalSlackThreshold
	{
	    get
	    {
		return _criticalThreshold;
	    }
	    set
	    {
		if (_criticalThreshold != value)
		{
		    _criticalThreshold = value;
		    InvalidateSchedule();
		}
	    }
	}

	/// <summary>
	/// Returns whether the value of the <code>CriticalThreshold</code>
	/// property should be serialized.
	/// </summary>
	/// <returns>whether the value of the
	/// <code>CriticalThreshold</code> property should be
	/// serialized.</returns>
	private bool ShouldSerializeCriticalSlackThreshold()
	{
	    return CriticalSlackThreshold != TimeSpan.Zero;
	}

	/// <summary>
	/// Resets the <code>Critical</code> property.
	/// </summary>
	private void ResetCriticalSlackThreshold()
	{
	    CriticalSlackThreshold = TimeSpan.Zero;
	}

	/// <summary>
	/// Gets or sets the multipleCriticalPath.
	/// </summary>
	[Category("Schedule")]
	[Description("Indicates whether the model computes one or several critical paths")]
	[GanttProperty(true, false)]
	[DefaultValue(false)]
	public bool MultipleCriticalPath
	{
	    get
	    {
		return _multipleCriticalPath;
	    }
	    set
	    {
		if (_multipleCriticalPath != value)
		{
		    _multipleCriticalPath = value;
		    InvalidateSchedule();
		}
	    }
	}

	/// <summary>
	/// Gets or sets the automaticResourceLeveling.
	/// </summary>
	[Category("Leveling")]
	[Description("Turn on or off automatic resource leveling.")]
	[GanttProperty(true, false)]
	[DefaultValue(true)]
	public bool AutomaticResourceLeveling
	{
	    get
	    {
		return _automaticResourceLeveling;
	    }
	    set
	    {
		if (_automaticResourceLeveling != value)
		{
		    _automaticResourceLeveling = value;
		    // Turning leveling off keeps the current leveled dates; only turning it on forces a
		    // recomputation.
		    if (value) InvalidateSchedule();
		}
	    }
	}

	/// <summary>
	/// Gets or sets to true to clear the leveling info before leveling.
	/// </summary>
	[Category("Leveling")]
	[Description("Indicates whether the scheduling should clear leveling delays before leveling or not.")]
	[GanttProperty(true, false)]
	[DefaultValue(true)]
	public bool ClearDelaysBeforeLeveling
	{
	    get
	    {
		return _clearLevelingInfoBeforeLeveling;
	    }
	    set
	    {
		// No invalidation here because the flag is read only when the next schedule runs.
		_clearLevelingInfoBeforeLeveling = value;
	    }
	}

	/// <summary>
	/// Gets or sets the start date.
	/// </summary>
	[Category("Schedule")]
	[Description("The start date of the project")]
	[GanttProperty(true, false)]
	public DateTime StartDate
	{
	    get
	    {
		return _startDate;
	    }
	    set
	    {
		if (_startDate != value)
		{
		    _startDate =  value;
		    InvalidateSchedule();
		}
	    }
	}

	/// <summary>
	/// Gets the end date of the model.     
	/// </summary>

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[GanttProperty(true, false)]
	public DateTime EndDate
	{
	    get
	    {
		return _endDate;
	    }
	}

	/// <summary>
	/// Internal so that only the scheduler sets the end date; it has no public setter and raises no
	/// event.
	/// </summary>
	internal void SetEndDate(DateTime date)
	{
	    if (_endDate != date)
	    {
		_endDate = date;
	    }
	}

	/// <summary>
	/// Gets or sets the calendar.
	/// </summary>
	[Category("Schedule")]
	[Description("The calendar defining the working and nonworking times.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[TypeConverter(typeof(BaseCalendarsTypeConverter))]
	[GanttProperty(true, false)]
	public WorkCalendar Calendar
	{
	    get
	    {
		return _calendar;
	    }
	    set
	    {
		if (value == null)
		{
		    throw new ArgumentException("Project calendar cannot be null");
		}
		// Checked before the predefined clone below, so the value passed in must itself be a
		// member of BaseCalendars.
		if (!_calendars.Contains(value))
		{
		    throw new ArgumentException("Calendar must be in the list of base calendars of the model");
		}
		if (!value.IsBaseCalendar)
		{
		    throw new ArgumentException("Project calendar must be a base calendar");
		}
		if (value.IsPredefinedCalendar)
		{
		    // A predefined calendar is replaced by a clone that is added to BaseCalendars, so
		    // the membership check in CalendarContentChanged passes when that clone later changes.
		    value = (WorkCalendar)value.Clone();
		    _calendars.Add(value);
		}
		if (_calendar != value)
		{
		    if (_calendar != null)
		    {
			// The handler is detached from the old calendar so edits to a calendar no longer in
			// use do not reschedule the model.
			_calendar.Changed -= new EventHandler(CalendarContentChanged);
		    }
		    _calendar = value;
		    if (_calendar != null)
		    {
			_calendar.Changed += new EventHandler(CalendarContentChanged);
		    }
		    OnCalendarChanged(EventArgs.Empty);
		}
	    }
	}

	/// <summary>
	/// Occurs when the <code>Calendar</code> property changes.
	/// </summary>
	[Category("PropertyChanged")]
	[Description("Invoked when the Calendar property has changed on the model")]
	public event EventHandler CalendarChanged;

	private void CalendarContentChanged(object sender, EventArgs e)
	{
	    // Throwing here turns a calendar edit into an error whenever the project calendar is not
	    // in BaseCalendars, and no reschedule happens.
	    if (!BaseCalendars.Contains(Calendar))
	    {
		throw new ArgumentException("calendar of model must be in the BaseCalendars list");
	    }
	    InvalidateSchedule();
	}

	/// <summary>
	/// Called when <code>Calendar</code> is changed.
	/// </summary>
	/// <param name="e">The change event parameters.</param>
	protected virtual void OnCalendarChanged(EventArgs e)
	{
	    try
	    {
		// The session holds off scheduling while CalendarChanged listeners run, so changes they
		// make lead to one reschedule at EndScheduleSession.
		BeginScheduleSession();
		InvalidateSchedule();
		if (CalendarChanged != null)
		{
		    CalendarChanged(this, EventArgs.Empty);
		}
	    }
	    finally
	    {
		EndScheduleSession();
	    }
	}

	/// <summary>
	/// Gets <code>BaseCalendars</code>.
	/// </summary>
	[Category("Schedule")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public CalendarCollection BaseCalendars
	{
	    get
	    {
		return _calendars;
	    }
	}

	/// <summary>
	/// A <code>ProgressLeveling</code> is used to inform a client of the
	/// progress of computing the leveling delays.
	/// </summary>
	internal void OnLeveling(float percent)
	{
	    OnLeveling(percent, false, DateUnknown, null);
	}

	/// <summary>
	/// One event object is reused for every progress report to avoid allocation in the leveling
	/// loop; handlers must not keep a reference to it.
	/// </summary>
	private readonly LevelingProgressEventArgs _progressEvent = new LevelingProgressEventArgs(100);
	internal bool OnLeveling(float percent, bool error, DateTime errorDate, IResource resource)
	{
	    _progressEvent.error = error;
	    // Skip is reset before each report so a handler's answer applies only to that report; the
	    // returned value is what the leveling code reads.
	    _progressEvent.Skip = false;
	    _progressEvent.date = (error ? errorDate : DateUnknown);
	    _progressEvent.progress = percent;
	    _progressEvent.resource = resource;
	    OnLevelingProgress(_progressEvent);
	    // The resource reference is cleared after the event so the shared event object does not
	    // keep a resource alive.
	    _progressEvent.resource = null;
	    return _progressEvent.Skip;
	}

	/// <summary>
	/// Calls all the LevelingProgress callbacks
	/// </summary>
	protected virtual void OnLevelingProgress(LevelingProgressEventArgs e)
	{
	    if (LevelingProgress != null)
	    {
		LevelingProgress(this, e);
	    }
	}

	/// <summary>
	/// Occurs when leveling is in progress.
	/// </summary>
	[Category("Schedule")]
	[Description("Event fired to indicate a progress during resource leveling")]
	public event LevelingProgressEventHandler LevelingProgress;

	/// <summary>
	/// Gets true if the model is in a scheduling session (between
	/// <code>BeginScheduleSession</code> and
	/// <code>EndScheduleSession</code>).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [GanttProperty(false, false)]
	public bool InScheduleSession
	{
	    get
	    {
		return (_scheduleSession > 0);
	    }
	}

	/// <summary>
	/// This function delays any scheduling of the fact an activity, constraint, resource or a
	/// reservation has changed until EndScheduleSession is called.  Call this function before
	/// making multiple calls that will invalidate the schedule.
	/// </summary>
	public void BeginScheduleSession()
	{
	    _scheduleSession++;
	}

	/// <summary>
	/// This function resumes the immediate scheduling of the fact an activity, constraint,
	/// resource or a reservations has changed.
	/// </summary>
	public void EndScheduleSession()
	{
	    _scheduleSession--;
	    // Extra End calls clamp the counter at zero instead of letting it go negative, and every
	    // End that reaches zero tries to schedule.
	    if (_scheduleSession <= 0)
	    {
		_scheduleSession = 0;
		Schedule();
	    }
	}

	/// <summary>
	/// Overriden.
	/// </summary>
	public override void BeginInit()
	{
	    // The session opens before base initialization so setting properties during initialization
	    // does not reschedule each time.
	    BeginScheduleSession();
	    base.BeginInit();
	}

	/// <summary>
	/// Overriden.
	/// </summary>
	public override void EndInit()
	{
	    // Base initialization finishes before the session ends, so the single schedule sees a
	    // fully initialized model.
	    base.EndInit();
	    EndScheduleSession();
	}

	/// <summary>
	/// Overriden.
	/// </summary>
	public override void BeginUpdate()
	{
	    base.BeginUpdate();
	    // The scheduler calls BeginUpdate and EndUpdate itself during a computation; skipping the
	    // session then keeps the counter balanced and avoids a nested Schedule call.
	    if (!_computingSchedule)
	    {
		BeginScheduleSession();
	    }
	}

	/// <summary>
	/// Overriden.
	/// </summary>
	public override void EndUpdate()
	{
	    base.EndUpdate();
	    if (!_computingSchedule)
	    {
		EndScheduleSession();
	    }
	}

	/// <summary>
	/// Occurs when a complete computation of the schedule begins.
	/// </summary>
	[Category("Schedule")]
	[Description("Invoked when the  computation of the schedule starts")]
	public event EventHandler BeginSchedule;

	/// <summary>
	/// Occurs when a complete computation of the schedule finishes.
	/// </summary>
	[Category("Schedule")]
	[Description("Invoked when the  computation of the schedule is finished")]
	public event EventHandler EndSchedule;

	/// <summary>
	/// Calls the <code>beginSchedule</code> listeners.
	/// </summary>
	/// <param name="e">An empty event.</param>
	protected virtual void OnBeginSchedule(EventArgs e)
	{
	    if (BeginSchedule != null)
	    {
		BeginSchedule(this, e);
	    }
	}

	/// <summary>
	/// Calls the <code>endSchedule</code> listeners.
	/// </summary>
	/// <param name="e">An empty event.</param>
	protected virtual void OnEndSchedule(EventArgs e)
	{
	    if (EndSchedule != null)
	    {
		EndSchedule(this, e);
	    }
	}

	private void StartSchedule()
	{
	    // The flag is set first so any change raised by the listeners or by Init is marked
	    // synthetic and does not start another schedule.
	    _computingSchedule = true;
	    OnBeginSchedule(EventArgs.Empty);
	    BeginUpdate();
	    _scheduler.Init();
	}

	private void FinishSchedule()
	{
	    // Steps run in the reverse order of StartSchedule; the flag is cleared before EndSchedule
	    // so listeners may change the model and cause a reschedule.
	    _scheduler.End();
	    EndUpdate();
	    _computingSchedule = false;
	    OnEndSchedule(EventArgs.Empty);
	}

	/// <summary>
	/// Removes the resource leveling delays from all activities.
	/// </summary>
	public void ClearLeveling()
	{
	    if (!_computingSchedule)
	    {
		// Forces a run without leveling that only clears delays; afterwards the schedule stays
		// invalid if automatic leveling is on, so the next change levels again.
		_scheduleValid = false;
		Schedule(false, true);
		_scheduleValid = !AutomaticResourceLeveling;
	    }
	}

	/// <summary>
	/// Updates the model, computes the schedule if invalid.
	/// </summary>
	public void Schedule()
	{
	    Schedule(AutomaticResourceLeveling, (AutomaticResourceLeveling && ClearDelaysBeforeLeveling));
	}

	/// <summary>
	/// Invalidates the schedule.
	/// </summary>
	public void InvalidateSchedule()
	{
	    if (!_computingSchedule)
	    {
		_scheduleValid = false;
		Schedule();
	    }
	}

	/// <summary>
	/// Recomputes the schedule, using resource leveling if specified.
	/// </summary>
	public void Schedule(bool leveling, bool clearDelays) 
	{
	    // Stops recursion and defers work: valid schedules, running computations, open sessions
	    // and loading all return without computing.
	    if (_scheduleValid || _computingSchedule || InScheduleSession || _loading)
	    {
		return;
	    }
	    StartSchedule();
	    try
	    {
		if (clearDelays)
		{
		    _scheduler.ClearLeveling();
		}
		// The critical path is computed before leveling, and the flag tells it whether leveling
		// will follow.
		_scheduler.ComputeCriticalPath(!leveling);
		if (leveling)
		{
		    _scheduler.LevelResources();
		}
	    }
	    finally
	    {
		FinishSchedule();
		// The schedule is marked valid even if an exception was thrown, so a failed computation is
		// not retried until something else invalidates it.
		_scheduleValid = true;
	    }
	}

	/// <summary>
	/// Handles constraint changes for scheduling recomputation.
	/// </summary>
	/// <param name="e">The constraint change event parameters.</param>
	protected internal override void OnConstraintsChanged(ConstraintsChangeEventArgs e)
	{
	    if (_computingSchedule)
	    {
		e.Synthetic = true;
	    }
	    base.OnConstraintsChanged(e);
	    switch (e.Action) {
	    case ConstraintsAction.Add:
		// A new constraint that makes a bad path is removed again instead of propagating the
		// exception to the caller.
		try
		{
		    InvalidateSchedule();
		}
		catch (BadConstraintPathException)
		{
		    Constraints.Remove(e.Constraint);
		}
		break;
	    case ConstraintsAction.Delete:
		// After a constraint is deleted because its activity was removed, the activity change has
		// already caused a reschedule, so it is not repeated here.
		if (e.Constraint.FromActivity.IsInModel && e.Constraint.ToActivity.IsInModel)
		{
		    InvalidateSchedule();
		}
		break;
	    case ConstraintsAction.PropertyChange:
		if ((e.Property == "Lag") || (e.Property == "LagFormat") || (e.Property == "Type"))
		{
		    InvalidateSchedule();
		}
		break;
	    case ConstraintsAction.Reset:
		InvalidateSchedule();
		break;
	    }
	}

	/// <summary>
	/// Handles activity changes for scheduling recomputation.
	/// </summary>
	/// <param name="e">The activity change event parameters.</param>
	protected internal override void OnActivitiesChanged(ActivitiesChangeEventArgs e)
	{
	    if (_computingSchedule)
	    {
		e.Synthetic = true;
	    }
	    base.OnActivitiesChanged(e);
	    // Scheduler edits are passed to listeners but never cause rescheduling.
	    if (_computingSchedule)
	    {
		return;
	    }
	    switch (e.Action) {
	    case ActivitiesAction.Add:
		InvalidateSchedule();
		break;
	    case ActivitiesAction.Delete:   
		InvalidateSchedule();
		break;
	    case ActivitiesAction.Move:
		InvalidateSchedule();
		break;
	    case ActivitiesAction.PropertyChange:
		// The cast gives null for activities that are not SchedulingActivity, and the property
		// branches below then fail on it.
		SchedulingActivity activity = e.Activity as SchedulingActivity;
		if (e.Property == "Constraint")
		{
		    // A fixed-date constraint type only changes the schedule once a constraint date is
		    // set; the two "as possible" types always do.
		    ActivityConstraintType type = (ActivityConstraintType)e.Value;
		    if ((type == ActivityConstraintType.AsLateAsPossible) ||
			(type == ActivityConstraintType.AsSoonAsPossible))
		    {
			InvalidateSchedule();
		    }
		    else if (activity.ConstraintDate != DateUnknown)
		    {
			InvalidateSchedule();
		    }
		}
		else if (e.Property == "ConstraintDate")
		{
		    // A date change matters only for a date-based constraint type.
		    ActivityConstraintType type = activity.Constraint;
		    if ((type != ActivityConstraintType.AsLateAsPossible) &&
			(type != ActivityConstraintType.AsSoonAsPossible))
		    {
			InvalidateSchedule();
		    }
		}
		else if (((e.Property == "Priority") && AutomaticResourceLeveling) ||
			 (e.Property == "Milestone") ||
			 ((e.Property == "LevelingDelay") && activity.CanDelay()) ||
			 (e.Property == "Duration") ||
			 (e.Property == "Calendar") ||
			 (e.Property == "ActualStartTime") ||
			 (e.Property == "ActualDuration") ||
			 (e.Property == "ActualEndTime") ||
			 (e.TimeEvent && activity.IsStarted))
		{
		    InvalidateSchedule();
		}
		else if (e.Property == "WorkComplete") 
		{
		    float oldm = (float)e.OldValue;
		    float newm = (float)e.Value;
		    // Only a change into or out of zero completion invalidates, since that is when the
		    // activity goes between not started and started; for example 0.3 to 0.6 does not
		    // reschedule.
		    if ((oldm == 0) || (newm == 0))
		    {
			InvalidateSchedule();
		    }
		}
		break;
	    }
	}

	/// <summary>
	/// Handles resource changes for scheduling recomputation.
	/// </summary>
	/// <param name="e">The resource change event parameters.</param>
	protected internal override void OnResourcesChanged(ResourcesChangeEventArgs e)
	{
	    if (_computingSchedule)
	    {
		e.Synthetic = true;
	    }
	    base.OnResourcesChanged(e);
	    switch (e.Action) {
	    case ResourcesAction.Move:
		break;
	    case ResourcesAction.PropertyChange:
		if ((e.Property == "Calendar") ||
		    (e.Property == "MaxUnits") ||
		    (e.Property == "Type"))
		{
		    InvalidateSchedule();
		}
		break;
	    case ResourcesAction.Delete:
		InvalidateSchedule();
		break;
	    case ResourcesAction.Reset:
		InvalidateSchedule();
		break;
	    }
	}

	/// <summary>
	/// Handles reservation changes for scheduling recomputation.
	/// </summary>
	/// <param name="e">The reservation change event parameters.</param>
	protected internal override void OnReservationsChanged(ReservationsChangeEventArgs e)
	{
	    if (_computingSchedule)
	    {
		e.Synthetic = true;
	    }
	    base.OnReservationsChanged(e);
	    switch (e.Action) {
	    case ReservationsAction.Add:
		InvalidateSchedule();
		break;
	    case ReservationsAction.Delete:
		// Only the first reservation of the event is checked; when the resource or activity itself
		// was removed, its own event already rescheduled.
		if (e.Reservations[0].Resource.IsInModel &&
		    e.Reservations[0].Activity.IsInModel)
		{
		    InvalidateSchedule();
		}
		break;
	    case ReservationsAction.PropertyChange:
		if ((e.Property == "Units") || (e.Property == "Resource"))
		{
		    InvalidateSchedule();
		}
		break;
	    case ReservationsAction.Reset:
		InvalidateSchedule();
		break;
	    }
	}

	/// <summary>
	/// Creates a new <code>SchedulingActivity</code> and sets its model to this.
	/// </summary>
	/// <returns>a new scheduling activity</returns>
	public override IActivity NewActivity()
	{
	    return new SchedulingActivity(this);
	}

	/// <summary>
	/// Creates a new <code>SchedulingResource</code> and sets its model to this.
	/// </summary>
	/// <returns>a new scheduling resource</returns>
	public override IResource NewResource()
	{
	    return new SchedulingResource(this);
	}

	/// <summary>
	/// Creates a new <code>SchedulingReservation</code> and sets its model to this.
	/// </summary>
	/// <param name="activity">the activity containing the resource used</param>
	/// <param name="resource">the resource used</param>
	/// <returns>a new scheduling reservation</returns>
	public override IReservation NewReservation(IActivity activity, IResource resource)
	{
	    // Unlike the simple model, these casts throw for items of other types instead of giving
	    // null.
	    return new SchedulingReservation(this, (SchedulingActivity)activity, (SchedulingResource)resource);
	}

	/// <summary>
	/// Creates a new <code>SchedulingConstraint</code> and sets its model to this.
	/// </summary>
	/// <param name="fromActivity">the start activity of the constraint</param>
	/// <param name="toActivity">the end activity of the constraint</param>
	/// <param name="type">the type of the constraint</param>
	/// <returns>a new scheduling constraint</returns>
	public override IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
	{
	    return new SchedulingConstraint(this, (SchedulingActivity)fromActivity, (SchedulingActivity)toActivity, type);
	}

	/// <summary>
	/// Save current dates as baseline dates.
	/// </summary>
	public void SaveBaseline()
	{
	    // One update brackets the loop so saving every baseline leads to a single reschedule at
	    // most.
	    BeginUpdate();
	    foreach (SchedulingActivity activity in Activities)
	    {
		activity.SaveBaseline();
	    }
	    EndUpdate();
	}
    }
}
