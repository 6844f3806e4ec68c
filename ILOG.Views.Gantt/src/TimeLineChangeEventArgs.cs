using System;

namespace ILOG.Views.Gantt {
///
/// <summary>
/// The class containing the event's information about an event that
/// modifies the parameters of a TimeLine. A TimeLine modification
/// can be a change of the conversion method or a translation of the time line.
/// <p>
/// Seealso: TimeLineChangeEventHandler
/// </p>
/// </summary>
///

    public class TimeLineChangeEventArgs : EventArgs {
	private DateTime _time;
	private TimeLineEventType _type;
	private bool _cancel = false;

	///
	/// <summary>
	/// Constructor for the case of a time event.
	/// </summary>
	///
	/// <param name="time"> the new time at the beginning of the time line </param>
	///

	public TimeLineChangeEventArgs(DateTime time) {
		_time = time;
		// Construction with a time marks this as a translation event.
		_type = TimeLineEventType.FirstVisibleTimeChanged;
	}

	///
	/// <summary>
	/// Constructor for the default case.
	/// </summary>
	///

	public TimeLineChangeEventArgs() {
		// Without a time, this is a conversion change event.
		_type = TimeLineEventType.ConversionChanged;
	}

	///
	/// <summary>
	/// <c>EventType</c> returns the type of the event,
	/// <c>FirstVisibleTimeChanged</c> for a translation
	/// and <c>ConversionChanged</c> for a conversion
	/// method change.
	/// </summary>
	///

	public TimeLineEventType EventType {
		get {
			return _type;
		}
	}

	///
	/// <value> the time at the beginning of the time line </value>
	/// <seealso cref="ILOG.Views.Gantt.TimeLine.FirstVisibleTime" />
	///

	public DateTime FirstVisibleTime {
		get {
			return _time;
		}
		set {
			_time = value;
		}
	}

	///
	/// <value> A value indicating if the time line conversion has to canceled </value>
	/// <seealso cref="ILOG.Views.Gantt.TimeLine.GetDateTime" />
	///

	public bool Cancel {
		get {
			return _cancel;
		}
		// A handler sets this to ask that the conversion be cancelled.
		set {
			_cancel = value;
		}
	}

    }

}
