using System;

using System.Diagnostics;
using System.Xml.Serialization;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt {
///
/// <summary>
/// A time range that takes the first and last times of the reservation of
/// a Gantt model into account and recomputes this range when the reservation are
/// modified.
/// </summary>

/// <seealso cref="ActivitiesTimeRange"/>
/// <seealso cref="ResourceTimeRange"/>
    public class ReservationsTimeRange : GanttTimeRange {
	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///

	public ReservationsTimeRange() {

	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///
	/// <param name="model"> the Gantt model </param>
	/// <exception cref="ArgumentException"> model is null </exception>

	public ReservationsTimeRange(IGanttModel model) : base(model) {

	}

	///
	/// <summary>
	/// This method is called after the connection to the current GanttModel
	/// has changed.
	/// </summary>
	///

	protected override void OnGanttModelChanged() {
		if (GanttModel != null) {
			// Activity events are tracked as well, because moving an activity moves its
			// reservations.
			GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
			GanttModel.ReservationsChanged += new ReservationsChangeEventHandler(ReservationsChanged);
		}
		ComputeTimeInterval();
	}

	///
	/// <summary>
	/// This method is called before the connection to the current GanttModel
	/// changes.
	/// </summary>
	///

	protected override void OnGanttModelChanging() {
		if (GanttModel != null) {
			GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
			GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(ReservationsChanged);
		}
	}

	private void ComputeTimeInterval(DateTimeInterval interval) {
		interval.Union(RealBounds);
		SetTimeInterval(interval, false);
	}

	private void ComputeTimeInterval() {
		// With no model the interval is empty.
		DateTimeInterval interval = GanttModel != null ? GanttModelUtil.MergeReservationIntervals(GanttModel.Reservations) : DateTimeInterval.Empty;
		SetTimeInterval(interval, false);
	}

	/// <summary>
	/// Activities with no reservation bound to a resource do not affect this range.
	/// </summary>
	private bool HasAValidReservation(IActivity activity) {
		foreach (IReservation reservation in activity.Reservations) {
			if (reservation.Resource != null) {
				return true;
			}
		}
		return false;
	}

	private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
		if (e.TimeEvent && e.Action == ActivitiesAction.PropertyChange) {
			// Changes to unreserved activities are ignored, so the bounds are not widened by them.
			if (!HasAValidReservation(e.Activity)) {
				return;
			}
			DateTimeInterval newValue = e.Activity.TimeInterval;
			DateTimeInterval oldValue;
			int timeEvent;
			if (e.Property == "Duration") {
				oldValue = new DateTimeInterval(e.Activity.StartTime, (TimeSpan) e.OldValue);
				timeEvent = 0;
			} else if (e.Property == "TimeInterval") {
				oldValue = (DateTimeInterval) e.OldValue;
				timeEvent = 1;
			} else {
				timeEvent = -1;
				oldValue = DateTimeInterval.Empty;
			}
			// Other time properties force a full recompute; duration changes compare only the end,
			// because the start is unchanged.
			bool compute = timeEvent == -1;
			bool extend = false;
			if (!compute) {
				if (timeEvent == 1) {
					/* TimeInterval */
					if (newValue.Start > oldValue.Start) {
						if (oldValue.Start == RealBounds.Start) {
							compute = true;
						}
					} else if (newValue.Start < RealBounds.Start) {
						extend = true;
					}
				}
			}
			if (!compute) {
				// Shrinking triggers a recompute only when the old end was the upper bound.
				if (newValue.End < oldValue.End) {
					if (oldValue.End == RealBounds.End) {
						compute = true;
					}
				} else if (newValue.End > RealBounds.End) {
					extend = true;
				}
			}
			if (compute) {
				ComputeTimeInterval();
			} else if (extend) {
				ComputeTimeInterval(newValue);
			}
		}
	}

	private void ReservationsChanged(object sender, ReservationsChangeEventArgs e) {
		if (EmptyInterval) {
			ComputeTimeInterval();
		} else if (e.Action == ReservationsAction.Create) {
			if (e.Reservations.Length != 0) {
				ComputeTimeInterval(GanttModelUtil.MergeReservationIntervals(e.Reservations));
			}
		} else if (e.Action == ReservationsAction.Delete) {
			if (e.Reservations.Length != 0) {
				DateTimeInterval interval = GanttModelUtil.MergeReservationIntervals(e.Reservations);
				// Only deletions at an edge can shrink the range.
				if (RealBounds.Start == interval.Start || RealBounds.End == interval.End) {
					ComputeTimeInterval();
				}
			}
		} else if (e.Action == ReservationsAction.PropertyChange) {
		} else {
			ComputeTimeInterval();
		}
	}

    }
}
