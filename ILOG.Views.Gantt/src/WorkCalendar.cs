using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt
{
  /// <summary>
  /// This represents a work calendar.
  /// </summary>
  /// <remarks>A work calendar represents the information about the working and
  /// non-working time according to the context of a project.
  /// 
  /// Note that you cannot modify the static work calendars <code>WorkCalendar.Standard</code>,
  /// <code>WorkCalendar.TwentyFourHours</code>, or <code>WorkCalendar.NightShift</code> as they
  /// are read-only objects.
  /// </remarks>
  [DesignerAttribute("ILOG.Views.Gantt.Windows.Forms.Design.WorkCalendarDesigner")]
  [TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.CalendarTypeConverter")]
  [DesignerSerializer(typeof(WorkCalendarSerializer), typeof(CodeDomSerializer))]
  public class WorkCalendar : MarshalByValueComponent, ICloneable, ISupportInitialize {
    private string _name;                  // name of this calendar
    private ArrayList _periods;            // ArrayList of Periods
    internal Calendar _calendar;           // culture-specific calendar
    private WorkingDay[] _workingDays;     // array containing the 7 working days
    private WorkCalendar _baseCalendar;      // reference to another calendar where
                                           // we get our default values.
    private ArrayList _subCalendars;       // list of WeakReferences of calendars
                                           // referencing this as their base calendar
    private static readonly object CalendarChangedKey = new object();
    private static readonly object CalendarNameChangedKey = new object();

    private bool _disableevents;           // For internal optimization
    private bool _initializing;            // indicates whether the calendar is being deserialized 
                                           // and initialized


    /// <summary>
    /// This constructor creates a new instance of work calendar
    /// </summary>
    /// <param name="name">The name of the calendar which appears within the calendar dialog box.</param>
    public WorkCalendar(string name) : this(name, Standard) {
    }
    /// <summary>
    /// Default constructor. This creates a new calendar with name "Default" using as
    /// base calendar <see cref="Standard"/>
    /// </summary>
 
    public WorkCalendar() : this("Default", Standard) {
    }
    /// <summary>
    /// This constructor creates a new instance of work calendar.
    /// <para>It is recommended but not mandatory to specify a base calendar for new calendars.</para>
    /// </summary>
    /// <param name="name">The name of the calendar which appears within the calendar dialog box.</param>
    /// <param name="baseCalendar">
    /// The base calendar contains the default calendar data for the new calendar.
    /// </param>
    /// <exception cref="ArgumentException">The supplied base calendar is not a base calendar</exception>
    public WorkCalendar(string name, WorkCalendar baseCalendar) {
      // A base calendar must itself have no base, so inheritance is only one level deep.
      if (baseCalendar != null && !baseCalendar.IsBaseCalendar) {
        throw new ArgumentException("specified base calendar is not a base calendar");
      }
      _name = name;
      _periods = new ArrayList(2);
      _calendar = CultureInfo.CurrentCulture.Calendar;
      _workingDays = new WorkingDay[7];
      _baseCalendar = baseCalendar;

      if (_baseCalendar != null) {
        // Registered so that changes to the base propagate to this calendar through OnChanged.
        _baseCalendar.AddSubcalendar(this);
      }

      // Base calendars own all seven days, all marked Standard; derived calendars keep null slots
      // meaning "inherited".
      if (IsBaseCalendar) {
        for (int i = 0; i < 7; ++i) {
          DayOfWeek day = (DayOfWeek) i;
          _workingDays[i] = CreateDefaultWorkingDay(this, day);
          _workingDays[i].Standard = true;
        }
      }
      else {
        // Initialize values from base calendar
        InheritBasePeriods();
      }
    }
    /// <summary>
    /// Signals the object that initialization is strating. Used to prevent Circular dependency when deserializing caldenars
    /// </summary>
    public void BeginInit() {
      _initializing = true;
    }
    /// <summary>
    /// Signals the object that initialization is complete. Used to prevent Circular dependency when deserializing calendars
    /// </summary>
    public void EndInit() {
      _initializing = false;
    }
    /// <summary>
    /// <para>Tells whether a calendar is a read-only calendar.</para>
    /// <para>If it is a predefined calendar you cannot modify it, read only property or event on this calendar.</para>
    /// </summary>
    /// <value>True if the calendar is not modifiable. False otherwise.</value>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsPredefinedCalendar {
      get {
        return (this == Standard ||
                this == TwentyFourHours ||
                this == NightShift);
      }
    }

    /// <summary>
    /// <para>Copies another calendar. This only modifies this calendar, not the calendar <paramref name="cal"/>. The client is notified.</para>
    /// </summary>
    /// <param name="cal">The calendar from which to copy</param>
    /// <exception cref="InvalidOperationException">The method is called on a predefined (read-only) calendar</exception>
    public void CopyFrom(WorkCalendar cal) {
      AssertNotReadOnly();
      for (int i = 0; i < 7; ++i) {
        WorkingDay wd = cal._workingDays[i];
        // Each day is cloned so the two calendars share no WorkingDay objects.
        _workingDays[i] = wd != null ? (WorkingDay) wd.Clone() : null;
      }
      Periods.Clear();
      foreach (Period p in cal.Periods) {
        Periods.Add(p.Clone());
      }
      // With a different base the copied periods are re-merged with this calendar's own base
      // periods.
      if (cal.BaseCalendar != BaseCalendar) {
        InheritBasePeriods();
      }
      OnChanged(EventArgs.Empty);
    }

    /// <summary>
    /// <para>
    /// Dispose the WorkCalendar object and reset to <see cref="Standard"/> all subcalendars that refer to this object.
    /// </para>
    /// </summary>
    /// <param name="disposing">
    /// <para>
    /// True to release both managed and unmanaged resources; false to release only unmanaged
    /// resources such as resources for the system native database.
    /// </para>
    /// </param>
    protected override void Dispose(Boolean disposing) {
      // Subcalendars are rebased onto Standard so none keeps pointing at a disposed base. A
      // snapshot is iterated because rebasing removes entries from the list.
      if (disposing && _subCalendars != null) {
        WeakReference[] calendars = (WeakReference[]) _subCalendars.ToArray(typeof(WeakReference));
        foreach (WeakReference calendar in calendars) {
          WorkCalendar cal = (WorkCalendar)calendar.Target;
          if (cal != null) {
            cal.BaseCalendar = Standard;
          }
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Makes a clone copy of the current calendar object.
    /// </summary>
    /// <returns>A new object, basically this with all its properties values copied.</returns>
    public object Clone() {
      // The constructor registers the clone with the same base calendar, so it also follows base
      // changes.
      WorkCalendar clone = new WorkCalendar(CalendarName, BaseCalendar);
      clone._periods = new ArrayList(Periods.Count);
      foreach(Period p in Periods) {
        clone.Periods.Add(p.Clone());
      }
      // The array copy keeps null (inherited) slots; non-null days are then cloned individually.
      clone._workingDays = (WorkingDay[]) _workingDays.Clone();
      for (int i = 0; i < 7; i++) {
        if (_workingDays[i] != null) {
          clone._workingDays[i] = (WorkingDay) _workingDays[i].Clone();
        }  
      }
      return clone;
    }


    /// <summary>
    /// Occurs when the calendar has changed.
    /// </summary>
    [Description("Occurs when the calendar has changed.")]
    public event EventHandler Changed {
      add {
        // Handlers on the shared read-only presets are ignored, which keeps those static objects
        // from holding subscribers alive.
        if (!IsPredefinedCalendar) {
          Events.AddHandler(CalendarChangedKey, value);
        }
      }
      remove {
        if (!IsPredefinedCalendar) {
          Events.RemoveHandler(CalendarChangedKey, value);
        }
      }
    }

    /// <summary>
    /// Called to generate the <see cref="Changed"/> event.
    /// </summary>
    public virtual void OnChanged(EventArgs e) {
      // Subcalendars re-inherit before this calendar's own handlers run. Dead weak references are
      // pruned on the way, which is why a copy of the list is iterated.
      if (!_disableevents) {
        if (_subCalendars != null) {
          WeakReference[] calendars = new WeakReference[_subCalendars.Count];
          _subCalendars.CopyTo(calendars);
          foreach (WeakReference calendar in calendars) {
            WorkCalendar cal = (WorkCalendar)calendar.Target;
            if (cal != null) {
              cal.OnBaseCalendarChanged();
            }
            else {
              _subCalendars.Remove(calendar);
            }
          }
        }
        FireEvent(CalendarChangedKey, e);
      }
    }

    private void FireEvent(object key, EventArgs e) {
      EventHandler changedHandler = (EventHandler) Events[key];
      if (changedHandler != null) {
        changedHandler(this, e);
      }
    }

    /// <summary>
    /// Occurs when the CalendarName property has changed on the calendar.
    /// </summary>
    [Description("Occurs when the CalendarName property has changed on the calendar.")]
    [Category("Property Changed")]
    public event EventHandler CalendarNameChanged {
      add {
        if (!IsPredefinedCalendar) {
          Events.AddHandler(CalendarNameChangedKey, value);
        }
      }
      remove {
        if (!IsPredefinedCalendar) {
          Events.RemoveHandler(CalendarNameChangedKey, value);
        }
      }
    }

    /// <summary>
    /// The name of the calendar
    /// </summary>
    [Description("The name of the calendar")]
    [Category("Data")]
    [DefaultValue(@"Default")]
    public string CalendarName {
      get {
        if (_name != null)
          return _name;
        return string.Empty;
      }
      set {
        AssertNotReadOnly();
        if (_name != value) {
          _name = value;
          OnCalendarNameChanged(this, EventArgs.Empty);
        }
      }
    }
    /// <summary>
    /// Called to generate the <see cref="CalendarNameChanged"/> event.
    /// </summary>
    public virtual void OnCalendarNameChanged(object sender, EventArgs e) {
      FireEvent(CalendarNameChangedKey, e);
    }

    #region ToString methods
    /// <summary>
    /// Returns a string representing the calendar.
    /// </summary>
    public override string ToString() {
      if (!IsBaseCalendar) {
        return CalendarName + " based on " + BaseCalendar.CalendarName;
      }
      else {
        return CalendarName ;
      }
    }
    #endregion

    /// <summary>
    /// Indicates whether the calendar is a base calendar
    /// </summary>
    [Browsable(false)]
    public bool IsBaseCalendar => _baseCalendar == null;

    /// <summary>
    /// The base calendar from which this calendar inherits its description
    /// </summary>
    [TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.BaseCalendarReferenceConverter")]
    [Category("Data")]
    [Description("The base calendar from which this calendar inherits its description")]
    public WorkCalendar BaseCalendar {
      get {
        return _baseCalendar;
      }
      set {
        AssertNotReadOnly();
        if (value != null &&
            value == this) {
          throw new ArgumentException("The base calendar cannot be this calendar");
        }
        if (value != null && !value.IsBaseCalendar) {
          // During deserialization a target that still has a base is detached so it can serve as a
          // base, avoiding a cycle between calendars loaded in any order.
          if (value._initializing) value.BaseCalendar = null;
          else {
            throw new ArgumentException("The calendar is not a base calendar");
          }
        }
        if (value != BaseCalendar) {
          // Turning a base calendar into a derived one: its subcalendars are moved to Standard,
          // since a derived calendar cannot be a base.
          if (IsBaseCalendar) {
            if (_subCalendars != null) {
              WeakReference[] calendars = (WeakReference[]) _subCalendars.ToArray(typeof(WeakReference));
              // All subcalendars are reset to standard
              _subCalendars.Clear();
              foreach (WeakReference calendar in calendars) {
                WorkCalendar cal = (WorkCalendar) calendar.Target;
                if (cal != null) {
                  cal.BaseCalendar = Standard;
                }
              }
            }
            // Days equal to the new base or matching the built-in default become inherited (null);
            // others are kept as local overrides.
            for (int i = 0; i < 7; i++) {
              WorkingDay wd = _workingDays[i];
              if (wd.Equals(value._workingDays[i])) {
                _workingDays[i] = null;
              }
              else if (IsStandard((DayOfWeek)i)) {
                _workingDays[i] = null;
              }
              else {
                _workingDays[i].Standard = false;
              }
            }

            // All existing periods become own exceptions so InheritBasePeriods replays them over
            // the new base's periods.
            foreach (Period p in _periods) {
              p.Standard = false;
            }
            _baseCalendar = value;
            _baseCalendar.AddSubcalendar(this);
            InheritBasePeriods();
          }
          else {
            // Leaving the old base first keeps this calendar out of its change notifications.
            _baseCalendar.RemoveSubcalendar(this);
            if (value == null) {
              // Becoming a base calendar: every day is filled and marked Standard, and inherited
              // periods are dropped, keeping only own exceptions.
              for (int i = 0; i < 7; i++) {
                WorkingDay wd = _workingDays[i];
                if (wd == null) {
                  _workingDays[i] = CreateDefaultWorkingDay(this, (DayOfWeek)i);
                }
                _workingDays[i].Standard = true;
              }
              Period[] periods = new Period[_periods.Count];
              _periods.CopyTo(periods);
              foreach (Period p in periods) {
                if (p.Standard) {
                  _periods.Remove(p);
                }
              }
              _baseCalendar = null;
            }
            else {
              _baseCalendar = value;
              _baseCalendar.AddSubcalendar(this);
              InheritBasePeriods();
            }
          }
          OnChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Indicates whether this instance of <see cref="BaseCalendar"/> should be persisted
    /// </summary>
    /// <returns>True if it should be serialized, else false</returns>
    private bool ShouldSerializeBaseCalendar() {
      // Standard is the default base, so it is not persisted.
      return !(BaseCalendar == Standard);
    }

    /// <summary>
    /// Resets the <see cref="BaseCalendar"/> property to the default <see cref="Standard"/>
    /// </summary>
    private void ResetBaseCalendar() {
      BaseCalendar = Standard;
    }

    private void RemoveSubcalendar(WorkCalendar cal) {
      // Presets never record subcalendars, see AddSubcalendar.
      if (!IsPredefinedCalendar && _subCalendars != null) {
        // Only the first matching reference is removed; breaking right after Remove also avoids
        // continuing an enumeration of a modified list.
        foreach (WeakReference weakRef in _subCalendars) {
          if (weakRef.Target == cal) {
            _subCalendars.Remove(weakRef);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Associates the specified calendar <paramref name="cal"/> with this calendar.
    /// </summary>
    /// <param name="cal">The calendar to be associated with this.</param>
    private void AddSubcalendar(WorkCalendar cal) {
      // Presets keep no list, so being used as a base never causes them to hold references.
      if (!IsPredefinedCalendar) {
        if (_subCalendars == null) {
          _subCalendars = new ArrayList();
        }
        // Weak references let derived calendars be collected without being removed from their base
        // first.
        _subCalendars.Add(new WeakReference(cal));
      }
    }

    /// <summary>
    /// Array containing the working times of this calendar
    /// </summary>
    private IList Periods {
      get {
        return _periods;
      }
    }

    #region Public utility methods
    /// <summary>
    /// Returns the array of exception periods.
    /// </summary>
    public WorkingPeriod[] GetPeriods() {
      ArrayList list = new ArrayList();
      foreach (Period p in _periods) {
        if (!p.Standard) {
          list.Add(new WorkingPeriod(p.StartDate, p.EndDate, p.IsWorking, p.GetWorkingTimes()));
        }
      }
      return (WorkingPeriod[]) list.ToArray(typeof(WorkingPeriod));
    }
    /// <summary>
    /// Creates the default working day for the specified day of week
    /// </summary>
    internal static WorkingDay CreateDefaultWorkingDay(WorkCalendar cal, DayOfWeek d) {
      // Weekdays Monday to Friday are working, Saturday and Sunday are not.
      return new WorkingDay(cal, d != DayOfWeek.Sunday && d != DayOfWeek.Saturday, d);
    }

    /// <summary>
    /// The presets are built with null base so they are base calendars, before being assigned to
    /// the static fields, so AssertNotReadOnly does not yet treat them as read-only.
    /// </summary>
    private static WorkCalendar CreateStandard() {
      WorkCalendar cal = new WorkCalendar("Standard", null);
      return cal;
    }

    private static WorkCalendar Create24Hours() {
      WorkCalendar cal = new WorkCalendar("24 Hours", null);
      WorkingTime[] times = new WorkingTime[] { new WorkingTime(new TimeSpan(0), TimeSpan.FromHours(24)) };
      for (int i = 0; i < 7; i++) {
        cal.SetWorkingTimes((DayOfWeek) i, times); 
      }
      return cal;
    }

    private static WorkCalendar CreateNightShift() {
      WorkCalendar cal = new WorkCalendar("Night Shift", null);
      cal.SetNonWorking(DayOfWeek.Sunday);

      WorkingTime[] times = new WorkingTime[] {new WorkingTime(TimeSpan.FromHours(23), TimeSpan.FromHours(24))};
      cal.SetWorkingTimes(DayOfWeek.Monday, times);
      times = new WorkingTime[] { new WorkingTime(new TimeSpan(0), TimeSpan.FromHours(3)),
                                  new WorkingTime(TimeSpan.FromHours(4), TimeSpan.FromHours(8)),                                  
                                  new WorkingTime(TimeSpan.FromHours(23), TimeSpan.FromHours(24))
                                };
      cal.SetWorkingTimes(DayOfWeek.Tuesday, times);
      cal.SetWorkingTimes(DayOfWeek.Wednesday, times);
      cal.SetWorkingTimes(DayOfWeek.Thursday, times);
      cal.SetWorkingTimes(DayOfWeek.Friday, times);
      times = new WorkingTime[] { new WorkingTime(new TimeSpan(0), TimeSpan.FromHours(3)),
                                  new WorkingTime(TimeSpan.FromHours(4), TimeSpan.FromHours(8)) };
      cal.SetWorkingTimes(DayOfWeek.Saturday, times);
      return cal;
    }

    /// <summary>
    /// Ticks in one day, used as a time-of-day of exactly midnight at the end of a day.
    /// </summary>
    internal static readonly long OneDay = TimeSpan.FromDays(1).Ticks;

    /// <summary>
    /// A read-only calendar representing the standard mono-shift 5 day-week calendar.
    /// </summary>
    public static readonly WorkCalendar Standard = CreateStandard();
    /// <summary>
    /// A read-only calendar representing the a 24 hours 7 days week.
    /// </summary>
    public static readonly WorkCalendar TwentyFourHours = Create24Hours();
    /// <summary>
    /// A read-only calendar representing a night-shift calendar. 
    /// </summary>
    public static readonly WorkCalendar NightShift = CreateNightShift();

    /// <summary>
    /// Returns the work time between t1 et t2.
    /// </summary>
    public TimeSpan WorkBetween(DateTime t1, DateTime t2) {
      // Reversed arguments are swapped and the result negated, so WorkBetween(b, a) ==
      // -WorkBetween(a, b) in the multi-day and same-day working cases.
      bool isreverse = false;
      if (t2 < t1) {
        DateTime tmp = t1;
        t1 = t2;
        t2 = tmp;
        isreverse = true;
      }
      if (t1 == t2) {
        return TimeSpan.Zero;
      }
      // Same-day case uses only that day's period or weekday; a non-working day yields zero
      // regardless of order.
      if (t1.Date == t2.Date) {
        CalendarPeriod period = GetCalendarPeriod(t1.Date);
        if (!period.IsWorking) {
          return TimeSpan.Zero;
        }
        else {
          long between = period.WorkBetweenHours(t1, t2);
          return TimeSpan.FromTicks(isreverse ? -between : between);
        }
      }
      else {
        long between = 0;
        // Both ends are snapped inward to working time first; if they cross, there is no work
        // between them.
        t1 = NextWorkingTime(t1);
        t2 = PreviousWorkingTime(t2);
        if (t1 >= t2) {
          return TimeSpan.Zero;
        }
        // Walks the sorted exception periods from t1: standard weekly work is counted up to each
        // period, the period's own work inside it, then the walk resumes the day after the period
        // ends.
        while(true) {
          Period p = NextPeriod(t1);
          if (p == null) {
            break;
          }
          if (t2.Date < p.StartDate) {
            between += StandardWorkBetween(t1, t2);
            return TimeSpan.FromTicks(isreverse ? -between : between);
          }
          else {
            if (t1 < p.StartDate) {
              between += StandardWorkBetween(t1, p.StartDate);
              t1 = p.StartDate;
            }
            if (t2.Date <= p.EndDate) {
              between += p.WorkBetween(t1, t2);
              return TimeSpan.FromTicks(isreverse ? -between : between);
            }
            else {
              // Period end dates are inclusive, so the period covers up to midnight of the
              // following day.
              between += p.WorkBetween(t1, p.EndDate.AddDays(1));
              t1 = p.EndDate.AddDays(1);
            }
          }
        }
        // No further periods: the rest is pure weekly work.
        between += StandardWorkBetween(t1, t2);
        return TimeSpan.FromTicks(isreverse ? -between : between);
      }
    }
    /// <summary>
    /// Returns the work between t1 and t2 excluding periods
    /// </summary>
    private long StandardWorkBetween(DateTime t1, DateTime t2) {
      // Callers must pass t1 <= t2; this ignores exception periods and uses only the weekly
      // working days.
      if (t1 > t2) {
        throw new ArgumentException();
      }
      if (t1 == t2) {
        return 0;
      }
      long between;
      WorkingDay wd = GetWorkingDay(t1);
      DateTime d1 = t1.Date;
      DateTime d2 = t2.Date;
      DateTime nextday = d1.AddDays(1);
      // t2 at exactly the next midnight is still handled by the first day's WorkingDay alone.
      if (t1.Date == t2.Date || 
          t2 == nextday) {
        between = wd.WorkBetween(t1, t2);
      }
      else {
        between = wd.WorkBetween(t1, nextday);
        DateTime t = nextday;
        // Whole weeks are counted in one step: every run of 7 consecutive days contains each
        // weekday once. Example: 17 full days after the first day gives 2 weeks plus 3 remaining
        // days walked individually.
        int daysinbetween = (t2.Date - t.Date).Days;
        int weeks = daysinbetween / 7;
        between += weeks * WorkInOneWeek;
        t = t.AddDays(weeks * 7);
        for (; t < d2; t = nextday) {
          nextday = t.AddDays(1);
          wd = GetWorkingDay(t);
          between += wd.WorkBetween(t, nextday);
        }
        // Adds the partial last day from midnight up to t2.
        if (t2 > t) {
          wd = GetWorkingDay(t);
          between += wd.WorkBetween(t, t2);
        }
      }
      return between;
    }

    /// <summary>
    /// Sum of the seven weekdays' daily work; can be zero when no day works.
    /// </summary>
    private long WorkInOneWeek {
      get {
        long result = 0;
        for (int i = 0; i < 7; i++) {
          result += GetWorkingDay((DayOfWeek)i).WorkInOneDay;
        }
        return result;
      }
    }

    /// <summary>
    /// Returns the first period not yet finished on the date of t, which may be the one containing
    /// t; relies on the list being sorted.
    /// </summary>
    private Period NextPeriod(DateTime t) {
      if (_periods.Count == 0) {
        return null;
      }
      DateTime date = t.Date;
      foreach (Period p in _periods) {
        if (date <= p.EndDate) {
          return p;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the last period starting strictly before the date of t.
    /// </summary>
    private Period PreviousPeriod(DateTime t) {
      int count = _periods.Count;
      if (count == 0) {
        return null;
      }
      DateTime date = t.Date;
      for (int i = count - 1; i >= 0; i--) {
        Period p = (Period) _periods[i];
        if (date > p.StartDate) {
          return p;
        }
      }
      return null;
    }

    /// <summary>
    /// Removes <paramref name="work"/> units of working time before <paramref name="time"/>
    /// and returns <paramref name="time"/> reduced by some number of working time units
    /// defined by the TimeUnit parameter.
    /// <para>If the work time contained at the left of the supplied time instant is less than the supplied working time,
    /// then the return value is DateTime.MinValue.</para>
    /// </summary>
    /// <param name="time">The time instant before which the work time will be removed.</param>
    /// <param name="work">The work time to remove before time parameter.</param>
    /// <returns>The starting time (time parameter reduced by the specified count of days) inside the project.</returns>
    public DateTime Remove(DateTime time, TimeSpan work) {
      // Any exception during the walk turns into DateTime.MinValue, the documented "not enough
      // work before" result.
      try {
          long between = work.Ticks;
          // Zero or negative work leaves time unchanged.
          if (between <= 0) {
              return time;
          }
          while (between != 0) {
              time = PreviousWorkingTime(time);
              // No working time earlier: returns the earliest reachable instant instead of looping
              // forever.
              if (!HasPreviousWorkingTime(time)) {
                  return time;
              }
              Period p = GetPeriodBackWard(time);
              if (p != null) {
                  time = p.Remove(time, ref between);
              }
              else {
                  p = PreviousPeriod(time);
                  long available = between;
                  if (p != null) {
                      // Outside a period, only the standard work back to the day after the
                      // previous period may be consumed in this pass; the rest is taken from that
                      // period in the next loop iteration.
                      long standardWork = StandardWorkBetween(p.EndDate.AddDays(1), time);
                      available = Math.Min(between, standardWork);
                  }
                  between -= available;
                  long weekAvailable = WorkInOneWeek;
                  // Whole weeks are jumped by date arithmetic. When the amount is an exact
                  // multiple one week is left for the day loop so the result lands at the end of a
                  // working time rather than a week boundary. Example: with 40h per week, 80h
                  // jumps 1 week and walks the last 40h day by day.
                  if (available >= weekAvailable) {
                      long weeks = available / weekAvailable;
                      if (available % weekAvailable == 0) {
                          // the last seek to previous week just go to end of previous week
                          weeks--;
                      }
                      time = time.AddDays(-7 * weeks);
                      available -= weeks * weekAvailable;
                  }
                  // Day-by-day consumption; wd.Remove reduces available by what it took.
                  while (available != 0 && time != DateTime.MinValue) {
                      time = PreviousWorkingTime(time);
                      WorkingDay wd = GetWorkingDayBackward(time);
                      time = wd.Remove(time, ref available);
                  }
              }
          }
          return time;
      }
      catch (Exception) { 
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Adds <paramref name="work"/> units of working time after <paramref name="time"/>
    /// and returns <paramref name="time"/> increased by some number of working time units
    /// defined by the Work parameter.
    /// <para>If the work time contained at the right of the supplied time instant is less than the supplied working time,
    /// then the return value is DateTime.MaxValue.</para>
    /// </summary>
    /// <param name="time">The time instant where work time will be added after.</param>
    /// <param name="work">The work time to add before time parameter.</param>
    /// <returns>The ending time (time parameter incremented by the specified count of days) inside the project.</returns>
    public DateTime Add(DateTime time, TimeSpan work) {
      // Any exception during the walk turns into DateTime.MaxValue, the documented "not enough
      // work after" result.
      try {
          long between = work.Ticks;
          if (between <= 0) {
              return time;
          }
          while (between != 0) {
              time = NextWorkingTime(time);
              // No working time later: stop rather than loop forever.
              if (!HasNextWorkingTime(time)) {
                  return time;
              }
              Period p = GetPeriod(time);
              if (p != null) {
                  time = p.Add(time, ref between);
              }
              else {
                  // We're not inside a period so let's see if there is any coming and compute the work
                  p = NextPeriod(time);
                  long available = between;
                  if (p != null) {
                      // Only standard work up to the next period's start is consumed here; the
                      // rest is taken inside that period on the next iteration.
                      long standardWork = StandardWorkBetween(time, p.StartDate);
                      available = Math.Min(between, standardWork);
                  }
                  between -= available;
                  long weekAvailable = WorkInOneWeek;
                  // The zero check prevents a division by zero when the weekly calendar has no
                  // working day and work comes only from periods.
                  if (weekAvailable != 0 && available >= weekAvailable) {
                      long weeks = available / weekAvailable;
                      // An exact multiple keeps one week for the day loop so the result lands at
                      // the end of a working time, not at the start of the following week.
                      if (available % weekAvailable == 0) {
                          // the last seek to next week just go to beginning of next week
                          weeks--;
                      }
                      time = time.AddDays(7*weeks);
                      available -= weeks * weekAvailable;
                  }
                  while (available != 0) {
                      time = NextWorkingTime(time);
                      WorkingDay wd = GetWorkingDay(time);
                      time = wd.Add(time, ref available);
                  }
              }
          }
          return time;
      }
      catch (Exception) {
        return DateTime.MaxValue;
      }
    }

    /// <summary>
    /// <para>Gets the first previous time inside the calendar from time instant passed</para>
    /// <para>If there is no other working time before, then this method returns the same time
    /// or <see cref="System.DateTime.MinValue"/>.</para>
    /// </summary>
    /// <param name="time">The time instant</param>
    /// <returns>The greatest time instant lower than parameter time</returns>
    public DateTime PreviousWorkingTime(DateTime time) {
      // Any exception while stepping back, such as passing DateTime.MinValue, becomes
      // DateTime.MinValue.
      try {
        if (!HasPreviousWorkingTime(time)) {
          return time;
        }
        bool found;
        while (true) {
          Period p = GetPeriodBackWard(time);
          if (p != null) {
            // A non-working period contributes nothing, so jump straight to its start and look
            // before it.
            if (!p.IsWorking) {
              // working time cannot be inside a nonworking period
              time = p.StartDate;
            }
            else {
              time = p.PreviousWorkingTimeFromWT(time, out found);
              if (found) {
                return time;
              }
              // This case can occur if we are not inside a working time used as an upper boundary
            }
          }
          else {
            WorkingDay wd = GetWorkingDayBackward(time);
            if (wd.IsWorking) {
              time = wd.PreviousWorkingTimeFromWT(time, out found);
              if (found) {
                return time;
              }
              // This case can occur if we are not inside a working time used as an upper boundary
              continue;
            }
            // Not working on this weekday: move to the start of this day, then on the next pass to
            // the previous day, so each day is examined from its end.
            if (time == time.Date) {
              // We are at the beginning of a day
              time = time.AddDays(-1);
            }
            else {
              // We are not at the beginning of a day
              time = time.Date;
            }
          }
        }
      }
      catch (Exception) { 
        return DateTime.MinValue;
      }
    }
    /// <summary>
    /// <para>Gets the first next time inside the calendar from time instant passed</para>
    /// <para>If there is no other working time after, then this method returns the same time
    /// or <see cref="System.DateTime.MaxValue"/>.</para>
    /// </summary>
    /// <param name="time">The time instant</param>
    /// <returns>The smallest time instant greater than parameter time</returns>
    public DateTime NextWorkingTime(DateTime time) {
      // Any exception while stepping forward, such as passing DateTime.MaxValue, becomes
      // DateTime.MaxValue.
      try {
        WorkingDay wd;
        // Guards the loops below, which would otherwise never end when no working time exists
        // after time.
        if (!HasNextWorkingTime(time)) {
          return time;
        }

        // Optimize when no period is defined.
        if (_periods.Count == 0) {
          while (true) {
            wd = GetWorkingDay(time.DayOfWeek);
            if (wd.IsWorking) {
              bool found;
              time = wd.NextWorkingTimeFromWT(time, out found);
              if (found) {
                return time;
              }
              // This case can occur if we are not inside a working time used as a lower boundary
              continue;
            }
            time = time.Date.AddDays(1);
          }
        }
        bool found2;
        while (true) {
          Period p = GetPeriod(time);
          if (p != null) {
            if (p.IsWorking) {
              time = p.NextWorkingTimeFromWT(time, out found2);
              if (found2) {
                return time;
              }
              // This case can occur if we are not inside a working time used as a lower boundary
            }
            else {
              // Non-working period: resume at midnight after its last day.
              time = p.EndDate.AddDays(1);
            }
          }
          else {
            wd = GetWorkingDay(time.DayOfWeek);
            if (wd.IsWorking) {
              time = wd.NextWorkingTimeFromWT(time, out found2);
              if (found2) {
                return time;
              }
              // This case can occur if we are not inside a working time used as a lower boundary
              continue;
            }
            time = time.Date.AddDays(1);
          }
        }
      }
      catch { 
        return DateTime.MaxValue;
      }
    }

    /// <summary>
    /// <para>Indicates whether there is another working time somewhere in the future inside this calendar.</para>
    /// </summary>
    /// <param name="time">This time instant where to check whether there is some working time after.</param>
    public bool HasNextWorkingTime(DateTime time) {
      // Any working weekday means working time recurs forever; periods are only checked when no
      // weekday works.
      try {
        for (int i = 0; i < 7; i++) {
          if (GetWorkingDay((DayOfWeek) i).IsWorking) {
            return true;
          }
        }

        // Scans from the last period backward; only a working period that has not ended can still
        // supply time. On its final day, time must be before the end of one of its working times.
        for (int i = _periods.Count - 1; i >= 0; i--) {
          Period p = (Period) _periods[i];
          DateTime date = time.Date;
          if (date > p.EndDate) {
            continue;
          }
          if (p.IsWorking) {
            if (date < p.EndDate) {
              return true;
            }
            long tinday = time.Ticks - date.Ticks;
            int count = p.WorkingTimes.Count;
            for (int j = count - 1; j >= 0; j--) {
              WorkingTime wt = (WorkingTime) p.WorkingTimes[j];
              if (tinday < wt._endTime) {
                return true;
              }
            }
            return false;
          }
        }
        return false;
      }
      catch (Exception) {
        return false;
      }
    }
    /// <summary>
    /// <para>Indicates whether there is another working time somewhere in the past inside this calendar.</para>
    /// </summary>
    /// <param name="time">This time instant where to check whether there is some working time before.</param>
    public bool HasPreviousWorkingTime(DateTime time) {
      try {
        // Mirror of HasNextWorkingTime: any working weekday means working time recurs in the past.
        for (int i = 0; i < 7; i++) {
          if (GetWorkingDay((DayOfWeek) i).IsWorking) {
            return true;
          }
        }

        for (int i = _periods.Count - 1; i >= 0; i--) {
          Period p = (Period) _periods[i];
          DateTime date = time.Date;
          // Scanning backward over sorted periods, a period starting after the date, or on it but
          // with no working time before it that day, cannot supply earlier working time, so
          // earlier periods are checked.
          if (date < p.StartDate) {
            continue;
          }
          if (p.IsWorking) {
            if (date > p.StartDate) {
              return true;
            }
            long tinday = time.Ticks - date.Ticks;
            int count = p.WorkingTimes.Count;
            for (int j = count - 1; j >= 0; j--) {
              WorkingTime wt = (WorkingTime) p.WorkingTimes[j];
              if (tinday >= wt._startTime) {
                return true;
              }
            }
          }
        }
        return false;
      }
      catch (Exception) {
        return false;
      }
    }
    /// <summary>
    /// <para>Indicates whether there is another non-working time somewhere in the future inside this calendar.</para>
    /// </summary>
    /// <param name="time">This time instant where to check whether there is some non-working time after.</param>
    public bool HasNextNonWorkingTime(DateTime time) {
      try {
        // Any weekday that is not worked around the clock guarantees future non-working time.
        for (int i = 0; i < 7; i++) {
          if (!GetWorkingDay((DayOfWeek) i).Is24HoursWork()) {
            return true;
          }
        }
        
        int count = _periods.Count;
        for (int i = 0; i < count; i++) {
          Period p = (Period) _periods[i];
          DateTime date = time.Date;
          if (date > p.EndDate) {
            continue;
          }
          if (!p.IsWorking) {
            return true; // Non working period because we're at or before the first period
          }
          // A period worked all 24 hours gives no non-working time, so the search continues from
          // the day after it.
          if (p.Is24HoursWork()) {
            time = p.EndDate.AddDays(1);
            continue;
          }
          if (date < p.EndDate) {
            return true;
          }
          long tinday = time.Ticks - date.Ticks;
          int wtcount = p.WorkingTimes.Count;
          for (int j = 0; j < wtcount; j++) {
            WorkingTime wt = (WorkingTime) p.WorkingTimes[j];
            if (tinday < wt._startTime) {
              return true;
            }
            if (tinday <= wt._endTime) {
              // Ending exactly at midnight only continues without a gap when a following period
              // exists; after the last period the weekly pattern, with no 24-hour day found above,
              // resumes.
              if (i == count - 1) {
                return true; // The last period is working and can be continued
              }
              if (wt._endTime != OneDay) {
                return true;
              }
            }
          }
          return false;

        }
        return false;
      }
      catch (Exception) {
        return false;
      }
    }

    /// <summary>
    /// Gets the first next non-working time inside the calendar from time instant passed.
    /// <para>If there is no other non-working time after, then this method returns the same time
    /// or DateTime.MaxValue.</para>
    /// </summary>
    /// <param name="time">The time instant</param>
    public DateTime NextNonWorkingTime(DateTime time) {
      try {
        if (!HasNextNonWorkingTime(time)) {
          return time; // Optimize when no near non-working period
        }
        bool found = false;
        while (!found) {
          Period p = GetPeriod(time);
          if (p != null) {
            if (p.IsWorking) {
              time = p.NextNonWorkingTimeFromWT(time, out found);
              if (found) {
                break;
              }
              continue;
            }
            else {
              found = true;
            }
            break;
          }
          // Uses the culture calendar's weekday here, unlike the working-time walks which use
          // DateTime.DayOfWeek.
          WorkingDay wd = GetWorkingDay(_calendar.GetDayOfWeek(time));
          if (wd.IsWorking) {
            time = wd.NextNonWorkingTimeFromWT(time, out found);
            if (found) {
              break;
            }
            // We reach this point if all the daytime was working time
            // Just go to next week day
            continue;
          }
          found = true;
        }

        return time;
      }
      catch (Exception) {
        return DateTime.MaxValue;
      }
    }

    /// <summary>
    /// Resets the calendar for the time instants between <paramref name="start"/> et <paramref name="end"/>
    /// except when the time <see cref="DateTime.Day"/>, <see cref="DateTime.Month"/> and
    /// <see cref="DateTime.Year"/> of the time instants are exactly <paramref name="start"/>
    /// or <paramref name="end"/>.
    /// </summary>
    /// <param name="start">The start time instant where to reset the calendar.</param>
    /// <param name="end">The end time instant where to reset the calendar.</param>
    public void ResetToDefault(DateTime start, DateTime end) {
      AssertNotReadOnly();
      // Works on whole dates; start and end days are both included in the reset range.
      start = start.Date;
      end = end.Date;
      if (end < start) {
        throw new ArgumentException("start after end");
      }
      if (Periods.Count == 0) {
        return; // Optimize for empty periods
      }
      // Iterates a snapshot because Periods is changed inside the loop.
      Period[] list = new Period[Periods.Count];
      Periods.CopyTo(list, 0);
      foreach (Period p in list) {
        if (p.Intersects(start, end)) {
          int i = Periods.IndexOf(p);
          Periods.Remove(p);
          // Parts of an intersecting period outside [start, end] survive as trimmed clones at the
          // same position, keeping the list ordered.
          if (p.StartDate < start) {
            Period clone = (Period)p.Clone();
            clone.EndDate = start.AddDays(-1);
            Periods.Insert(i++, clone);
          }

          if (p.EndDate > end) {
            Period clone = (Period)p.Clone();
            clone.StartDate = end.AddDays(1);
            Periods.Insert(i, clone);
          }
        }
      }      

      // Base-calendar exceptions in the range are re-inherited, clipped to the range and inserted
      // before the first period starting later, to keep the sort order.
      if (_baseCalendar != null) {
        foreach (Period p in _baseCalendar.Periods) {
          if (p.Intersects(start, end)) {
            Period baseperiod = (Period) p.Clone();
            baseperiod.Standard = true;
            baseperiod.StartDate = TimeUtil.Max(p.StartDate, start);
            baseperiod.EndDate = TimeUtil.Min(p.EndDate, end);
            int index = Periods.Count;
            int j = 0;
            foreach (Period nextp in Periods) {
              if (baseperiod.StartDate < nextp.StartDate) {
                index = j;
                break;
              }
              j++;
            }
            Periods.Insert(index, baseperiod);
          }
        }
      }
      OnChanged(EventArgs.Empty);
    }
    /// <summary>
    /// Sets working times for days between <paramref name="from"/> and <paramref name="to"/> excluded
    /// </summary>
    /// <param name="from">the starting date</param>
    /// <param name="to">the ending date</param>
    /// <param name="times">The working times to set</param>
    public void SetWorkingTimes(DateTime from, DateTime to, WorkingTime[] times) {
      AssertNotReadOnly();
      from = from.Date;
      to = to.Date;
      // Dates are truncated and both ends are treated as included days by the splitting logic
      // below.
      Period p = new Period(this, true, from, to);
      if (times != null && times.Length != 0) {
        // Times must be non-empty and strictly ascending with a gap: each start must be after the
        // previous end.
        CheckWorkingTimes(times);
        p.WorkingTimes.Clear();
        for (int j = 0; j < times.Length; j++) {
          p.WorkingTimes.Add(times[j].Clone());
        }
      }

      if (Periods.Count == 0) {
        Periods.Add(p);
      }
      else {
        Period[] list = new Period[Periods.Count];
        Periods.CopyTo(list, 0);
        ArrayList newperiods = new ArrayList();
        foreach (Period cp in list) {
          if (cp.IsWorking) {
            // Periods neither overlapping nor touching the new one are kept as is.
            if (!cp.Intersects(p)
                && cp.EndDate.AddDays(1) != p.StartDate
                && p.EndDate.AddDays(1) != cp.StartDate) {
              newperiods.Add(cp);
              continue;
            }
            // A non-inherited working period with identical times that overlaps or touches is
            // merged into the new period, so adjacent equal exceptions become one.
            if (!cp.Standard
                && p.SameWorkingTimes(cp)
                ) {
              p.StartDate = TimeUtil.Min(cp.StartDate, p.StartDate);
              p.EndDate = TimeUtil.Max(cp.EndDate, p.EndDate);
            }
            else {
              // Otherwise the new period wins: only the parts of the old one before and after it
              // remain.
              if (cp.StartDate < p.StartDate) {
                Period clone = (Period)cp.Clone();
                clone.EndDate = p.StartDate.AddDays(-1);
                newperiods.Add(clone);
              }
              if (cp.EndDate > p.EndDate) {
                Period clone = (Period)cp.Clone();
                clone.StartDate = p.EndDate.AddDays(1);
                newperiods.Add(clone);
              }
            }
          }
          else {
            // Non-working periods are never merged with a working one, only trimmed around it.
            if (!cp.Intersects(p)) {
              newperiods.Add(cp);
              continue;
            }
            if (cp.StartDate < p.StartDate) {
              Period clone = (Period)cp.Clone();
              clone.EndDate = p.StartDate.AddDays(-1);
              newperiods.Add(clone);
            }
            if (cp.EndDate > p.EndDate) {
              Period clone = (Period)cp.Clone();
              clone.StartDate = p.EndDate.AddDays(1);
              newperiods.Add(clone);
            }
          }
        }
        // The new period goes before the first remaining period ending later, keeping the list
        // sorted by date.
        int i = 0;
        bool found = false;
        foreach (Period cp in newperiods) {
          if (p.EndDate < cp.EndDate) {
            newperiods.Insert(i, p);
            found = true;
            break;
          }
          i++;
        }
        if (!found) {
          newperiods.Add(p);
        }
        Periods.Clear();
        foreach (Period cp in newperiods) {
          Periods.Add(cp);
        }
      }
      OnChanged(EventArgs.Empty);
    }
    /// <summary>
    /// Sets non working times for days between <paramref name="from"/> and <paramref name="to"/> excluded
    /// </summary>
    /// <param name="from">the starting date</param>
    /// <param name="to">the ending date</param>
    public void SetNonWorking(DateTime from, DateTime to) {
      AssertNotReadOnly();
      from = from.Date;
      to = to.Date;
      Period p = new Period(this, false, from, to);
      if (Periods.Count == 0) {
        Periods.Add(p);
      }
      else {
        Period[] list = new Period[Periods.Count];
        Periods.CopyTo(list, 0);
        ArrayList newperiods = new ArrayList();
        foreach (Period cp in list) {
          if (!cp.IsWorking) {
            // Mirror of SetWorkingTimes: touching or overlapping non-inherited non-working periods
            // merge; inherited or working ones are trimmed around the new period.
            if (!cp.Intersects(p)
                && cp.EndDate.AddDays(1) != p.StartDate
                && p.EndDate.AddDays(1) != cp.StartDate) {
              newperiods.Add(cp);
              continue;
            }
            if (!cp.Standard
                ) {
              p.StartDate = TimeUtil.Min(cp.StartDate, p.StartDate);
              p.EndDate = TimeUtil.Max(cp.EndDate, p.EndDate);
            }
            else {
              if (cp.StartDate < p.StartDate) {
                Period clone = (Period)cp.Clone();
                clone.EndDate = p.StartDate.AddDays(-1);
                newperiods.Add(clone);
              }
              if (cp.EndDate > p.EndDate) {
                Period clone = (Period)cp.Clone();
                clone.StartDate = p.EndDate.AddDays(1);
                newperiods.Add(clone);
              }
            }
          }
          else {
            if (!cp.Intersects(p)) {
              newperiods.Add(cp);
              continue;
            }
            if (cp.StartDate < p.StartDate) {
              Period clone = (Period)cp.Clone();
              clone.EndDate = p.StartDate.AddDays(-1);
              newperiods.Add(clone);
            }
            if (cp.EndDate > p.EndDate) {
              Period clone = (Period)cp.Clone();
              clone.StartDate = p.EndDate.AddDays(1);
              newperiods.Add(clone);
            }
          }
        }
        int i = 0;
        bool found = false;
        foreach (Period cp in newperiods) {
          if (p.EndDate < cp.EndDate) {
            newperiods.Insert(i, p);
            found = true;
            break;
          }
          i++;
        }
        if (!found) {
          newperiods.Add(p);
        }
        Periods.Clear();
        foreach (Period cp in newperiods) {
          Periods.Add(cp);
        }
      }
      OnChanged(EventArgs.Empty);
    }
    /// <summary>
    /// Sets a certain day of week to non working
    /// </summary>
    public void SetNonWorking(DayOfWeek dayOfWeek) {
      AssertNotReadOnly();
      // Replaces the weekday entry, so on a derived calendar it is no longer inherited.
      _workingDays[(int) dayOfWeek] = new WorkingDay(this, false, dayOfWeek);
      OnChanged(EventArgs.Empty);
    }
    /// <summary>
    /// Indicates whether the specified day of week is a working day
    /// </summary>
    public bool IsWorkingDay(DayOfWeek dayOfWeek) {
      return GetWorkingDay(dayOfWeek).IsWorking;
    }
    /// <summary>
    /// Indicates whether the specified day of week is a working day
    /// </summary>
    public bool IsWorkingDay(DateTime date) {
      return GetCalendarPeriod(date.Date).IsWorking;
    }

    /// <summary>
    /// <para>Indicates whether this calendar has been modified from its base calendar</para>
    /// <para>Always returns false for base calendars</para>
    /// </summary>
    public bool IsModifiedFromBaseCalendar() {
      if (IsBaseCalendar) {
        return false;
      }
      for (int i = 0; i < 7; i++) {
        // A null slot is inherited and never counts as a modification.
        if (_workingDays[i] != null &&
          !_workingDays[i].Equals(_baseCalendar._workingDays[i])) {
          return true;
        }
      }
      IList periods = Periods;
      for (int i = 0, size = periods.Count; i < size; i++) {
        if (!((Period) periods[i]).Standard) {
          // A period is modified if it was not inherit from base calendar
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Indicates whether this instance has been modified in some Period at a certian date
    /// </summary>
    public bool IsModifiedPeriod(DateTime date) {
      if (!IsBaseCalendar) {
        CalendarPeriod period = GetCalendarPeriod(date.Date);
        // For derived calendars this is true when the date falls on a weekday pattern or an
        // inherited period.
        return (  !(period is Period)
                  || period.Standard
                );
      }
      else {
        CalendarPeriod period = GetCalendarPeriod(date.Date);
        return  !(period is Period);
      }
    }

    /// <summary>
    /// Indicates whether the specified date is a working day 
    /// </summary>
    /// <returns>True if it runs the same working times than the standard working days</returns>
    public bool IsDefaultWorkingDay(DateTime date) {
      if (!IsBaseCalendar) {
        return GetCalendarPeriod(date.Date).Standard;
      }

      CalendarPeriod period = GetCalendarPeriod(date.Date);

      if (period is WorkingDay) {
        return IsStandard(((WorkingDay) period).DayOfWeek);
      }
      else {
        return HasStandardWorkingTimes(period);
      }
    }
    /// <summary>
    /// Compares with the built-in default: Saturday and Sunday non-working, other days working 8-12
    /// and 13-17.
    /// </summary>
    private bool IsStandard( DayOfWeek dayOfWeek ) {
      //special case
      if(dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday) {
        return !GetWorkingDay(dayOfWeek).IsWorking;
      }
      else {
        WorkingDay wd = GetWorkingDay(dayOfWeek);
        return wd.IsWorking && this.HasStandardWorkingTimes(wd);
      }
    }


    /// <summary>
    /// Indicates whether the specified week day is a working day is working according to the standard working times
    /// </summary>
    public bool IsDefaultWorkingDay(DayOfWeek dayOfWeek) {
      if (!IsBaseCalendar) {
        return GetWorkingDay(dayOfWeek).Standard;
      }

      return IsStandard(dayOfWeek);
    }

    /// <summary>
    /// Returns an array of working times around the specified date
    /// </summary>
    /// <param name="date">The date around which to get the working times</param>
    /// <returns>Array of <see cref="WorkingTime"/></returns>
    public WorkingTime[] GetWorkingTimes(DateTime date) {
      CalendarPeriod cp = GetCalendarPeriod(date.Date);
      return cp.GetWorkingTimes();
    }
    /// <summary>
    /// Returns the working times included in the specified day of week
    /// </summary>
    /// <param name="dayOfWeek">Day of week to retrieve</param>
    /// <returns>array of <see cref="WorkingTime"/></returns>
    public WorkingTime[] GetWorkingTimes(DayOfWeek dayOfWeek) {
      WorkingDay wd = GetWorkingDay(dayOfWeek);
      return wd.GetWorkingTimes();
    }
    /// <summary>
    /// Rejects empty arrays and unordered or touching intervals. Example: 8-12 followed by 12-17
    /// fails because 12 &lt;= 12.
    /// </summary>
    private void CheckWorkingTimes(WorkingTime[] times) {
      if (times == null ||
          times.Length == 0) {
        throw new ArgumentException("working times should not be empty");
      }
      for (int i = 1; i < times.Length; i++) {
        if (times[i].StartTime <= times[i - 1].EndTime) {
          throw new ArgumentException("working times are badly specified");
        }
      }
    }
    /// <summary>
    /// Sets working times for specified day of week
    /// </summary>
    /// <param name="dayOfWeek">Day of week to be specified</param>
    /// <param name="times">Working times</param>
    public void SetWorkingTimes(DayOfWeek dayOfWeek, WorkingTime[] times) {
      AssertNotReadOnly();
      // Null or empty times leave the WorkingDay's own default times in place.
      WorkingDay wd = new WorkingDay(this, true, dayOfWeek);
      if (times != null && times.Length != 0) {
        CheckWorkingTimes(times);
        wd.WorkingTimes.Clear();
        for (int i = 0; i < times.Length; i++) {
          wd.WorkingTimes.Add(times[i].Clone());
        }
      }
      _workingDays[(int)dayOfWeek] = wd;
      OnChanged(EventArgs.Empty);
    }

    internal bool HasStandardWorkingTimes(CalendarPeriod wd) {
      // Standard means exactly two intervals, 8:00-12:00 then 13:00-17:00.
      if (wd.WorkingTimes.Count == 2) {
        WorkingTime wt = wd.WorkingTimes[0] as WorkingTime;
        if (wt.StartTime.TotalHours == 8 &&
            wt.EndTime.TotalHours == 12) {
          wt = wd.WorkingTimes[1] as WorkingTime;
          if (wt.StartTime.TotalHours == 13 &&
              wt.EndTime.TotalHours == 17) {
            return true;
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Indicates if a certain day has standard working times
    /// </summary>
    /// <param name="date">The date to check</param>
    /// <returns>true if working times are standard</returns>
    public bool HasStandardWorkingTimes(DateTime date) {
      return HasStandardWorkingTimes(GetCalendarPeriod(date.Date));
    }
    /// <summary>
    /// Indicates if the specified day of week has standard working times
    /// </summary>
    /// <param name="dayOfWeek">The day of week to check</param>
    /// <returns>true if the working times are standard</returns>
    public bool HasStandardWorkingTimes(DayOfWeek dayOfWeek) {
      return HasStandardWorkingTimes(GetWorkingDay(dayOfWeek));
    }
    /// <summary>
    /// <para>In base calendars, reset the calendar to the standard working time which is:</para>
    /// <para>
    /// 8:00-12:00, 13:00-17:00 for Monday, Tueusday, Wednesday, Thursday, Friday
    /// </para>
    /// <para>
    /// nonworking for Saturday and Sunday.
    /// </para>
    /// <para>In non-base calendars, reset the working times for an specific day of week
    /// to inherite working times from the base calendar</para>
    /// </summary>
    /// <param name="dow">The day of week to reset</param>
    public void ResetToDefault(DayOfWeek dow) {
      AssertNotReadOnly();
      // Already-default days are left alone and raise no event.
      if (!IsDefaultWorkingDay(dow)) {
        if (IsBaseCalendar) {
          _workingDays[(int) dow] = CreateDefaultWorkingDay(this, dow);
          _workingDays[(int) dow].Standard = true;
        }
        else {
          // Clearing the slot makes the day inherit from the base calendar again.
          _workingDays[(int)dow] = null;
        }
        OnChanged(EventArgs.Empty);
      }
    }
    /// <summary>
    /// Indicates whether the specified day of week has standard working times (value of standard field for this day of week)
    /// </summary>
    /// <param name="dayOfWeek">The specified day of week to check</param>
    public bool IsDefaultDayOfWeek(DayOfWeek dayOfWeek) {
      if (IsBaseCalendar) {
        // On a base calendar every slot is filled, so no null check is needed; on derived
        // calendars null means inherited.
        return _workingDays[(int)dayOfWeek].Standard;
      }
      else {
        return _workingDays[(int)dayOfWeek] == null;
      }

    }

    private void OnBaseCalendarChanged() {
      InheritBasePeriods();
      OnChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Rebuilds the exception list: base periods are copied in as Standard, then this calendar's
    /// own (non-Standard) periods are replayed through SetNonWorking/SetWorkingTimes so they split
    /// or override the inherited ones. Events are suppressed for the replay so each call does not
    /// fire Changed; the caller raises one event afterwards. Requires a non-null base calendar.
    /// </summary>
    private void InheritBasePeriods() {
      try {
        // Aim: optimize running time by disabling events of setting operations
        _disableevents = true;
        // Save non-standard overriden periods
        Period[] keep = new Period[Periods.Count];
        Periods.CopyTo(keep, 0);
        // reinitialize
        Periods.Clear();  
        // Copy base calendar periods
        foreach (Period p in _baseCalendar.Periods) {
          Period clone = (Period)p.Clone();
          clone.Standard = true;  
          Periods.Add(clone);
        }
        // Override exception periods
        foreach (Period p in keep) {
          if (!p.Standard) {
            if (!p.IsWorking) {
              SetNonWorking(p.StartDate, p.EndDate);
            }
            else {
              WorkingTime[] times = new WorkingTime[p.WorkingTimes.Count];
              p.WorkingTimes.CopyTo(times, 0);
              SetWorkingTimes(p.StartDate, p.EndDate, times);
            }
          }
        }
      }
      finally {
        // Restored in finally so a failure during the replay never leaves this calendar
        // permanently silent.
        _disableevents = false;
      }
    }
    private void AssertNotReadOnly() {
      if (IsPredefinedCalendar) {
        throw new InvalidOperationException("Changing this calendar is not allowed");
      }
    }

    private WorkingDay GetWorkingDay(DateTime time) {
      return GetWorkingDay(time.DayOfWeek);
    }

    /// <summary>
    /// At exactly midnight the time just before it belongs to the previous weekday, so Sunday at
    /// 00:00 maps to Saturday (index -1 wraps to 6).
    /// </summary>
    private WorkingDay GetWorkingDayBackward(DateTime time) {
      if (time == time.Date) {
        int dayOfWeek = (int) time.DayOfWeek - 1;
        if (dayOfWeek == -1) {
          dayOfWeek = 6;
        }
        return GetWorkingDay((DayOfWeek)dayOfWeek);
      }
      else {
        return GetWorkingDay(time.DayOfWeek);
      }
    }

    /// <summary>
    /// A null slot means the day is inherited; on a base calendar every slot is filled by the
    /// constructor, so the fallback to _baseCalendar is only taken on derived calendars.
    /// </summary>
    private WorkingDay GetWorkingDay(DayOfWeek dow) {
      WorkingDay wd = _workingDays[(int) dow];
      if (wd == null) {
        return _baseCalendar._workingDays[(int)dow];
      }
      return wd;
    }

    /// <summary>
    /// Periods are kept sorted by date, so the scan stops at the first period starting after the
    /// date.
    /// </summary>
    private Period GetPeriod(DateTime time) {
      int count = _periods.Count;
      if (count == 0) {
        return null;
      }
      DateTime date = time.Date;
      for (int i = 0; i < count; i++) {
        Period p = (Period) _periods[i];
        if (date < p.StartDate) {
          break;
        }
        if (date <= p.EndDate) {
          return p;
        }
      }
      return null;
    }

    /// <summary>
    /// Looking backward, an instant exactly at midnight after a period's last day still belongs to
    /// that period (EndDate + 1 day is accepted), while an instant at or before StartDate does not.
    /// Example: period 3rd..5th matches times from just after 00:00 on the 3rd up to 00:00 on the
    /// 6th.
    /// </summary>
    private Period GetPeriodBackWard(DateTime time) {
      int count = _periods.Count;
      if (count == 0) {
        return null;
      }
      for (int i = 0; i < count; i++) {
        Period p = (Period) _periods[i];
        if (time <= p.StartDate) {
          break;
        }
        if (time <= p.EndDate.AddDays(1)) {
          return p;
        }
      }
      return null;
    }
    /// <summary>
    /// Gets either a period or working day at a certain date
    /// </summary>
    internal CalendarPeriod GetCalendarPeriod(DateTime time) {
      // An exception period on the date takes precedence over the weekday pattern.
      CalendarPeriod result = GetPeriod(time);
      if (result != null) {
        return result;
      }
      else {
        return GetWorkingDay(_calendar.GetDayOfWeek(time));
      }
    }

    private bool SameWorkingDays(WorkingDay[] a, WorkingDay[] b) {
      for (int i = 0; i < 7; i++) {
        // Two null slots match; a null and a non-null slot do not.
        if (a[i] != null || b[i] != null) {
          if (a[i] != null && b[i] == null) {
            return false;
          }
          if (a[i] == null && b[i] != null) {
            return false;
          }
          if (!a[i].Equals(b[i])) {
            return false;
          }
        }
      }
      return true;
    }

    private bool SamePeriods(ArrayList a, ArrayList b) {
      if (a.Count != b.Count) {
        return false;
      }
      for (int i = 0; i < a.Count; i++) {
        if (!((Period) a[i]).Equals(b[i])) {
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// Indicates that another <see cref="WorkCalendar"/> is the same as this instance with all field having the same values.
    /// </summary>
    /// <param name="obj">The object to compare with</param>
    /// <returns>True if obj is equals to this instance</returns>
    public bool Equals(WorkCalendar obj) {
      if (obj == this) return true;
      if (obj == null) return false;
      WorkCalendar o = obj;
      return o._baseCalendar == _baseCalendar &&
             o._name == _name &&
             SameWorkingDays(o._workingDays, _workingDays) &&
             SamePeriods(o._periods, _periods) 
             ;
    }
    #endregion
  }
}
