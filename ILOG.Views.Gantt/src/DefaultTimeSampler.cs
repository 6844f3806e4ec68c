using System;
using System.Collections;

namespace ILOG.Views.Gantt {
///
/// <summary>
/// A default implementation of a ITimeSampler that allows the framework to
/// iterate between two bound values. Internally it delegates all the methods
/// of the ITimeIterator interface to a DefaultTimeIterator that is created
/// by the sampler. You can create your own time sampler by implementing the
/// ITimeSampler interface.
/// <p>
/// The DefaultTimeSampler implements, by delegation, a ITimeIterator that
/// computes the next or the previous time in format of a time unit with a
/// certain step. Time units can be hours, days, ..., milliseconds.  For
/// example, if you choose a time unit of seconds and a step of 2, the time
/// iterator will iterate between each 2 seconds of the boundary dates.
/// </p>
/// <p>
/// All regular fields of a date lower limited than the time unit are reset to
/// zero. If the time unit is week, the day fields is set to the first day of
/// the week.  If step is greater than 1, the time fields up to the week field
/// are set, according to the reference date, to make this assumption
/// possible.
/// </p>
/// <p>
/// Setting the reference date, as well as the TimeUnit and step variables of
/// the sampler, does not change the boundary dates returned by the StartTime
/// and EndTime properties.
/// </p>
/// <p>
/// To iterate through a sampler, use the enumerator delivered by calling the
/// GetEnumerator  method.
/// </p>
/// <p>
/// To access the TimeLine attached to this sampler, get or set its TimeLine
/// property.
/// </p>
/// <p>
/// Examples:
/// </p>
/// <p>
/// - DefaultTimeSampler sampler = new DefaultTimeSampler(yesterday, tomorrow,
/// TimeUnit.Hour);
/// </p>
/// <p>
/// This sampler will iterate by hour : 00, 01, 02, ..., 23, between yesterday
/// at 00 an tomorrow at 00.
/// </p>
/// <p>
/// - DefaultTimeSampler sampler = new DefaultTimeSampler(yesterday, tomorrow,
/// TimeUnit.Hour, 2);
/// </p>
/// <p>
/// This sampler will iterate by pair of hours : 00, 02, 04, ..., 22, between
/// yesterday at 00 an tomorrow at 00.
/// </p>
/// @see ILOG.Views.Gantt.ITimeSampler
/// </summary>
///

    public class DefaultTimeSampler : TimeRange, ITimeSampler {
	/// <summary>
	/// Owned by the sampler; its events are relayed as this sampler's events.
	/// </summary>
	private DefaultTimeIterator _timeIterator;

	///
	/// <summary>
	/// <inherited/>
	/// </summary>

	public event EventHandler TimeIteratorChanged;

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.StartTime" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.EndTime" />
	///

	public DefaultTimeSampler() : this(DateTime.MinValue, DateTime.MaxValue, TimeUnit.Day) {
	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.StartTime" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.EndTime" />
	///

	public DefaultTimeSampler(DateTime startTime, DateTime endTime) : this(startTime, endTime, TimeUnit.Day) {
	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="startTime"> the start time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="endTime"> the end time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="timeUnit"> the time unit of the iterator, see {@link
	/// ILOG.Views.Gantt.DefaultTimeIterator#TimeUnit} </param>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.StartTime" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.EndTime" />
	///

	public DefaultTimeSampler(DateTime startTime, DateTime endTime, TimeUnit timeUnit) : this(startTime, endTime, timeUnit, 1) {
	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="startTime"> the start time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="endTime"> the end time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="timeUnit"> the time unit of the iterator, see {@link
	/// ILOG.Views.Gantt.DefaultTimeIterator#TimeUnit} </param>
	/// <param name="steps">  the initial steps value of the iterator </param>
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.StartTime" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.EndTime" />
	///

	public DefaultTimeSampler(DateTime startTime, DateTime endTime, TimeUnit timeUnit, int steps) : base(startTime, endTime) {
	    _timeIterator = new DefaultTimeIterator(timeUnit, steps);
	    // The iterator's change events are forwarded so enumerators detect changes made to the
	    // iterator.
	    _timeIterator.TimeIteratorChanged += new EventHandler(TimeIteratorHasChanged);
	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="startTime"> the start time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="endTime"> the end time of the interval where this iterator can
	/// iterate times. </param>
	/// <param name="duration"> the duration of the iterator unit, see {@link
	/// ILOG.Views.Gantt.DefaultTimeIterator#UnitDuration} </param>
	/// <param name="steps">  the initial steps value of the iterator </param>
	/// <seealso cref="ILOG.Views.Gantt.TimeUnit" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.ReferenceDate" />
	/// <seealso cref="ILOG.Views.Gantt.DefaultTimeIterator.Steps" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.StartTime" />
	/// <seealso cref="ILOG.Views.Gantt.ITimeRange.EndTime" />
	///

	public DefaultTimeSampler(DateTime startTime, DateTime endTime, TimeSpan duration, int steps) : base(startTime, endTime) {
	    _timeIterator = new DefaultTimeIterator(duration, steps);
	    _timeIterator.TimeIteratorChanged += new EventHandler(TimeIteratorHasChanged);
	}

	///
	/// <value> the reference date of the underlying time iterator, see {@link
	/// ILOG.Views.Gantt.DefaultTimeIterator#ReferenceDate} </value>
	///
	/// <seealso cref="ILOG.Views.Gantt.ITimeSampler.TimeIteratorChanged"/>
	///

	public DateTime ReferenceDate {
		get {
			return _timeIterator.ReferenceDate;
		}
		set {
			_timeIterator.ReferenceDate = value;
		}
	}

	///
	/// <value> the time line attached to this time iterator </value>
	///
	/// <seealso cref="DefaultTimeSampler.ReferenceDate" />
	///

	public ITimeLine TimeLine {
		get {
			return _timeIterator.TimeLine;
		}
		set {
			_timeIterator.TimeLine = value;
		}
	}

	///
	/// <value> the duration of the iterator unit, see <c>UnitDuration</c> </value>
	///
	/// <returns>  See <c>UnitDuration</c> </returns>
	/// <exception cref="ArgumentOutOfRangeException"> If the value is not greater than 0.
	///
	/// </exception>
	/// <seealso cref="DefaultTimeSampler.Steps" />
	/// <seealso cref="DefaultTimeSampler.ReferenceDate" />
	///

	public TimeSpan UnitDuration {
		get {
			return _timeIterator.UnitDuration;
		}
		set {
			_timeIterator.UnitDuration = value;
		}
	}

	///
	/// <value> the time unit of the iterator, see {@link
	/// ILOG.Views.Gantt.TimeUnit} </value>
	///
	/// <returns> the time unit </returns>
	/// <seealso cref="DefaultTimeSampler.ReferenceDate" />
	/// <seealso cref="DefaultTimeSampler.Steps" />
	///

	public TimeUnit TimeUnit {
		get {
			return _timeIterator.TimeUnit;
		}
		set {
			_timeIterator.TimeUnit = value;
		}
	}

	///
	/// <value> the step for each <c>TimeUnit</c>: GetNextTime and
	/// GetPreviousTime compute the next time/the previous time by incrementing
	/// a date by the value of <c>Steps</c>
	/// <c>TimeUnits</c> in step <c>TimeUnit</c> </value>
	///
	/// <returns> the steps </returns>
	/// <exception cref="ArgumentOutOfRangeException"> if value is smaller than 1
	///
	/// </exception>
	/// <seealso cref="DefaultTimeSampler.TimeUnit" />
	/// <seealso cref="DefaultTimeSampler.ReferenceDate" />
	///

	public int Steps {
		get {
			return _timeIterator.Steps;
		}
		set {
			_timeIterator.Steps = value;
		}
	}

	///
	/// <summary>
	/// <inherited/>
	/// </summary>

	public DateTime GetPreviousTime(DateTime time) {
	    return _timeIterator.GetPreviousTime(time);
	}

	///
	/// <summary>
	/// <inherited/>
	/// </summary>

	public DateTime GetNextTime(DateTime time) {
	    return _timeIterator.GetNextTime(time);
	}

	///
	/// <summary>
	/// <c>GetEnumerator</c> returns a new
	/// implementation of an enumerator on  time that is always valid in the
	/// interval of allowed times for this iterator.
	/// This method makes the sampler implement the IEnumerable interface so
	/// the sampler can be used in a foreach loop.
	/// </summary>
	///

	public IEnumerator GetEnumerator() {
	    // Each call returns a fresh enumerator with its own position.
	    return new TimeSamplerEnumerator(this);
	}

	///
	/// <summary>
	/// <inherited/>
	/// </summary>

	public void Dispose() {
	    // Releases the iterator's time line subscription.
	    _timeIterator.Dispose();
	}

	private void TimeIteratorHasChanged(object sender, EventArgs e) {
	    if (TimeIteratorChanged != null) {
		// Relays the event with this sampler as sender.
		TimeIteratorChanged(this, e);
	    }
	}

    }
}
