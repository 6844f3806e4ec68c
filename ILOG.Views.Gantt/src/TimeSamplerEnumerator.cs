using System;
using System.Collections;

namespace ILOG.Views.Gantt {

///
/// <summary>
/// An enumerator of DateTime instances based on an ITimeSampler.
/// The enumerated values are computed from the TimeSampler, the first date
/// being the value of the GetPreviousTime method applied to the StartTime
/// value of the time range (moved to the next time if it is before the
/// StartTime), the enumeration ending at the first date that is greater
/// than the EndTime value of the time range.
/// <p>
/// Enumerated (interactive) values are guaranteed to be valid unless the
/// TimeSampler is modified during the enumeration. In this case, an
/// InvalidOperationException is thrown by the enumerator.
/// </p>
/// </summary>
///

    public class TimeSamplerEnumerator : IEnumerator, IDisposable {
	private ITimeSampler _timeSampler;
	private DateTime _time;
	private DateTime _endTime;
	/// <summary>
	/// Current is valid only when started and not finished.
	/// </summary>
	private bool _started = false;
	private bool _finished = false;
	private bool _modifiedDuringEnumeration = false;

	///
	/// <summary>
	/// <c>TimeSamplerEnumerator</c>
	/// implementation on DateTime instances. The enumerated DateTimes are
	/// those computed from the time sampler. The first DateTime is the value
	/// of the sampler's GetPreviousTime method applied to the value of the
	/// sampler's TimeRange's  StartTime property. The enumeration ends at the
	/// first DateTime greater than the value of the TimeRange's  EndTime.
	/// </summary>
	///
	/// <param name="timeSampler"> the ITimeSampler used for computing the values
	///           of the enumeration
	/// @see ILOG.Views.Gantt.ITimeRange.StartTime
	/// @see ILOG.Views.Gantt.ITimeRange.EndTime
	/// @see ILOG.Views.Gantt.ITimeIterator.GetNextTime
	/// @see ILOG.Views.Gantt.ITimeIterator.GetPreviousTime </param>
	///

	public TimeSamplerEnumerator(ITimeSampler timeSampler) {
	    _timeSampler = timeSampler;
	}

	///
	/// <summary>
	/// The time sampler that is enumerated.
	/// </summary>
	///

	public ITimeSampler TimeSampler {
		get {
			return _timeSampler;
		}
	}

	///
	/// <summary>
	/// <inherited/>
	/// Throws an [InvalidOperationException] exception if this
	/// enumerator doesn't reference an element of the collection, for instance
	/// it has never been moved next or has reached the end or has recently
	/// been reseted.
	/// </summary>
	///

	public object Current {
		get {
			if (!_started) {
				throw new InvalidOperationException("TimeSamplerEnumerator not started !");
			}
			if (_finished) {
				throw new InvalidOperationException("TimeSamplerEnumerator is over !");
			}
			return _time;
		}
	}

	///
	/// <summary>
	/// <c>MoveNext</c> computes the enumeration
	/// process as follows. The first date is the value of the sampler's
	/// GetPreviousTime method applied to the value of the sampler's
	/// TimeRange's StartTime property. The enumeration ends at the first
	/// date greater than the value of the TimeRange's  EndTime.
	/// Throws an [InvalidOperationException] exception if
	/// the sampler has been modified during the enumeration process.
	/// </summary>
	///

	public bool MoveNext() {
		if (_finished) {
			throw new InvalidOperationException("TimeSamplerEnumerator is over !");
		}
		if (!_started) {
			_started = true;
			// The end time is captured once; range changes are reported through the modified flag.
			_endTime = _timeSampler.EndTime;
			_time = _timeSampler.GetPreviousTime(_timeSampler.StartTime);
			// A trimmed start can fall before StartTime, so it is moved to the next step to stay
			// in range.
			if (_time < _timeSampler.StartTime) {
				_time = _timeSampler.GetNextTime(_time);
			}
			// Subscribed only once started, and unsubscribed when finished, reset or disposed.
			_timeSampler.TimeIteratorChanged += new EventHandler(TimeIteratorChanged);
			_timeSampler.TimeRangeChanged += new TimeRangeChangeEventHandler(TimeRangeChanged);
		} else {
			// The check is made on the step after a change, not when the change happens.
			if (_modifiedDuringEnumeration) {
				throw new InvalidOperationException("TimeSampler was modified during its enumeration !");
			}
			_time = _timeSampler.GetNextTime(_time);
		}
		// MaxValue also ends the enumeration, since a step from there cannot advance further.
		if (_time > _endTime || _time == DateTime.MaxValue) {
			_finished = true;
			_timeSampler.TimeIteratorChanged -= new EventHandler(TimeIteratorChanged);
			_timeSampler.TimeRangeChanged -= new TimeRangeChangeEventHandler(TimeRangeChanged);
			return false;
		} else {
			return true;
		}
	}

	private void TimeIteratorChanged(object sender, EventArgs args) {
		_modifiedDuringEnumeration = true;
	}

	private void TimeRangeChanged(object sender, TimeRangeChangeEventArgs args) {
		_modifiedDuringEnumeration = true;
	}

	///
	/// <summary>
	/// <c>Reset</c> resets the enumerator to the beginning state. You
	/// can then calling the MoveNext method to set the enumerator over the
	/// first element of the collection. Resetting an enumerator doesn't
	/// affect the associated time sampler.
	/// </summary>
	///

	public void Reset() {
		if (_started) {
			_started = false;
			// A finished enumerator has already unsubscribed, so only its flag is cleared.
			if (!_finished) {
				_timeSampler.TimeIteratorChanged -= new EventHandler(TimeIteratorChanged);
				_timeSampler.TimeRangeChanged -= new TimeRangeChangeEventHandler(TimeRangeChanged);
			} else {
				_finished = false;
			}
			_modifiedDuringEnumeration = false;
		}
	}

	///
	/// <summary>
	/// <inherited/>
	/// </summary>
	///

	public void Dispose() {
		// Unsubscribes only while still subscribed.
		if (_started && !_finished) {
			_timeSampler.TimeIteratorChanged -= new EventHandler(TimeIteratorChanged);
			_timeSampler.TimeRangeChanged -= new TimeRangeChangeEventHandler(TimeRangeChanged);
		}
		_timeSampler = null;
	}

    }

}
