using System;

using System.ComponentModel;
using System.Globalization;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt {

///
/// <summary>
/// The default implementation of {@link ILOG.Views.Gantt.ITimeIterator}.
/// <p>
/// @see ILOG.Views.Gantt.ITimeIterator
/// @see ILOG.Views.Gantt.DefaultTimeSampler
/// @see ILOG.Views.Gantt.ITimeRange
/// </summary>

    public partial class DefaultTimeIterator : ITimeIterator, IDisposable {
	/// <summary>
	/// The origin that multi-step trimming aligns to.
	/// </summary>
	private DateTime _referenceDate;
	private TimeUnit _timeUnit;
	private int _steps;
	/// <summary>
	/// Used only when the time unit is None.
	/// </summary>
	private TimeSpan _duration;
	private ITimeLine _timeLine;

	///
	/// <summary>
	/// Constructor. The default time unit is {@link
	/// ILOG.Views.Gantt.TimeUnit#Day} and the default number of steps is 1.
	/// </summary>
	///
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	///

	public DefaultTimeIterator() : this(TimeUnit.Day, 1) {
	}

	private Calendar Calendar {
		get {
			// Read on each call, so a culture change alters the unit arithmetic.
			return CultureInfo.CurrentCulture.DateTimeFormat.Calendar;
		}
	}

	private DateTimeFormatInfo DateFormat {
		get {
			return CultureInfo.CurrentCulture.DateTimeFormat;
		}
	}

	///
	/// <value> the reference date used by the computations of {@link
	/// #GetNextTime} and {@link #GetPreviousTime} </value>
	///
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	///

	public DateTime ReferenceDate {
		get {
			return _referenceDate;
		}
		set {
			_referenceDate = value;
			OnTimeIteratorChanged(EventArgs.Empty);
		}
	}

	///
	/// <value> the time line attached to this time iterator </value>
	///
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate"/>
	///

	public ITimeLine TimeLine {
		get {
			return _timeLine;
		}
		set {
			if (_timeLine != value) {
				if (_timeLine is System.ComponentModel.IComponent) {
					((System.ComponentModel.IComponent) _timeLine).Disposed -= new EventHandler(DetachTimeLine);
				}
				if (_timeLine != null) {
					_timeLine.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
				}
				_timeLine = value;
				if (_timeLine is System.ComponentModel.IComponent) {
					((System.ComponentModel.IComponent) _timeLine).Disposed += new EventHandler(DetachTimeLine);
				}
				if (_timeLine != null) {
					_timeLine.TimeLineChanged += new TimeLineChangeEventHandler(TimeLineHasChanged);
				}
				OnTimeIteratorChanged(EventArgs.Empty);
			}
		}
	}

	private void DetachTimeLine(object sender, EventArgs e) {
		TimeLine = null;
	}

	private void TimeLineHasChanged(object sender, TimeLineChangeEventArgs args) {
		// Only conversion changes are reported; FirstVisibleTimeChanged events are ignored.
		if (args.EventType == TimeLineEventType.ConversionChanged) {
			OnTimeIteratorChanged(EventArgs.Empty);
		}
	}

	///
	/// <value> the time unit defining the smallest difference that GetNextTime
	/// and GetPreviousTime will honor </value>
	///
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	///

	[DefaultValue(TimeUnit.Day)]
	public TimeUnit TimeUnit {
		get {
			return _timeUnit;
		}
		set {
			_timeUnit = value;
			OnTimeIteratorChanged(EventArgs.Empty);
		}
	}

	///
	/// <value> the duration of one unit, used by GetNextTime and
	/// GetPreviousTime when the <c>TimeUnit</c> is <c>None</c> </value>
	/// <exception cref="ArgumentOutOfRangeException"> If value is not greater than 0.
	///
	/// </exception>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	///

	public TimeSpan UnitDuration {
		get {
			return _duration;
		}
		set {
			// A zero or negative duration would keep the iterator from advancing, so it is
			// rejected.
			if (value.Ticks < 1) {
				throw new ArgumentOutOfRangeException("value", "UnitDuration must be greater than 0.");
			}
			_duration = value;
			OnTimeIteratorChanged(EventArgs.Empty);
		}
	}

	///
	/// <value> the step for each <c>TimeUnit</c>: GetNextTime and
	/// GetPreviousTime compute the next time/the previous time by incrementing
	/// a date by the value of <c>Steps</c>
	/// <c>TimeUnits</c> in step <c>TimeUnit</c>.
	/// The default value is 1. </value>
	/// <exception cref="ArgumentOutOfRangeException"> If value is not greater than 0.
	///
	/// </exception>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	///

	[DefaultValue(1)]
	public int Steps {
		get {
			return _steps;
		}
		set {
			// Steps must be at least 1, or stepping would stall or go backwards.
			if (value < 1) {
				throw new ArgumentOutOfRangeException("value", "Steps must be greater than 0.");
			}
			_steps = value;
			OnTimeIteratorChanged(EventArgs.Empty);
		}
	}

	///
	/// <summary>
	/// Called when a reference date or steps or time unit changes.  Calls all
	/// the delegated in #<c>TimeIteratorChanged</c>.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeIteratorChanged" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	///

	protected virtual void OnTimeIteratorChanged(EventArgs e) {
		if (TimeIteratorChanged != null) {
			// Always passes EventArgs.Empty, whatever argument was given.
			TimeIteratorChanged(this, EventArgs.Empty);
		}
	}

	///
	/// <summary>
	/// <inherited/>
	/// The returned date is the given time trimmed to the time unit and
	/// steps, relative to the reference date.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	///

	public DateTime GetPreviousTime(DateTime time) {
		// None uses the fixed UnitDuration; other units use calendar arithmetic.
		if (_timeUnit == TimeUnit.None) {
			time = TimeUtil.TrimTimeUnit(_referenceDate, time, _duration, _steps);
		} else {
			time = TimeUtil.TrimTimeUnit(DateFormat, _referenceDate, time, _timeUnit, _steps);
		}
		return time;
	}

	///
	/// <summary>
	/// <inherited/>
	/// The returned date is the trimmed time incremented by the time unit
	/// and steps.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	///

	public DateTime GetNextTime(DateTime time) {
		if (_timeUnit == TimeUnit.None) {
			DateTime temp = TimeUtil.TrimTimeUnit(_referenceDate, time, _duration, _steps);
			time = TimeUtil.AddTimeUnit(temp, _duration, _steps);
			// On a non-linear time line the stepped time is passed through the line's own next
			// time and trimmed again, so results stay aligned.
			if (TimeLine != null && !TimeLine.IsLinear) {
				time = TimeUtil.TrimTimeUnit(_referenceDate, TimeLine.GetNextTime(time), _duration, _steps);
			}
		} else {
			DateTime temp = TimeUtil.TrimTimeUnit(DateFormat, _referenceDate, time, _timeUnit, _steps);
			time = TimeUtil.AddTimeUnit(Calendar, temp, _timeUnit, _steps);
			if (TimeLine != null && !TimeLine.IsLinear) {
				time = TimeUtil.TrimTimeUnit(DateFormat, _referenceDate, TimeLine.GetNextTime(time), _timeUnit, _steps);
			}
		}
		return time;
	}

	///
	/// <summary>
	/// <inherited/>
	/// Actually detach the time line and get rid of it.
	/// </summary>
	///

	public void Dispose() {
		// Detaching unsubscribes from the time line, so the time line no longer holds a reference
		// to this iterator.
		TimeLine = null;
	}

	///
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeIteratorChanged" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetNextTime" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.GetPreviousTime" />
	///

	public event EventHandler TimeIteratorChanged;

    }


}
