using System;

using System.Diagnostics;
using System.Xml.Serialization;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt {
///
/// <summary>
/// A time range that takes the first and last times of the reservations of
/// a Gantt model related to a specific resource into account and recomputes this
/// range when the reservations of this resource are modified.
/// </summary>

/// <seealso cref="ActivitiesTimeRange"/>
/// <seealso cref="ReservationsTimeRange"/>
    public class ResourceTimeRange : GanttTimeRange {
	private IResource _resource;
	/// <summary>
	/// Set only while Resource changes the model, which is the one route OnGanttModelChanging
	/// accepts.
	/// </summary>
	private bool _resourceChanging = false;

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///

	public ResourceTimeRange() {

	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///
	/// <param name="resource">  The resource that we want to follow.</param>

	public ResourceTimeRange(IResource resource) : base(null) {
		// The model comes from the resource, so the base starts with none.
		Resource = resource;
	}

	///
	/// <summary>
	/// Returns and sets the resource that is followed.
	/// </summary>
	///
	/// <value> the resource </value>

	public IResource Resource {
		get {
			return _resource;
		}
		set {
			_resource = value;
			// A null resource detaches from any model and empties the range.
			IGanttModel model = _resource != null ? _resource.GanttModel : null;
			if (model != GanttModel) {
				// The flag lets the model change pass the guard in OnGanttModelChanging, and is
				// cleared right after.
				_resourceChanging = true;
				GanttModel = model;
				_resourceChanging = false;
			} else {
				// Same model but a different resource: the handlers stay attached and only the
				// bounds are recomputed.
				ComputeTimeInterval();
			}
		}
	}

	///
	/// <summary>
	/// This method is called after the connection to the current GanttModel
	/// has changed.
	/// </summary>
	///

	protected override void OnGanttModelChanged() {
		if (GanttModel != null) {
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
		// The model can change only through Resource; setting GanttModel directly throws.
		if (!_resourceChanging) {
			throw new InvalidOperationException("Cannot change the GanttModel property of a ResourceTimeRange !");
		}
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
		// Only reservations of the followed resource count toward the bounds.
		DateTimeInterval interval = Resource != null ? GanttModelUtil.MergeResourceIntervals(Resource) : DateTimeInterval.Empty;
		SetTimeInterval(interval, false);
	}

	private bool HasAValidReservation(IActivity activity) {
		foreach (IReservation reservation in activity.Reservations) {
			// Only reservations on the followed resource make an activity relevant.
			if (reservation.Resource == Resource) {
				return true;
			}
		}
		return false;
	}

	private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
		if (e.TimeEvent && e.Action == ActivitiesAction.PropertyChange) {
			// Activities unrelated to this resource are ignored.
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
			// Unknown time properties force a full recompute.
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
			// Reservations of other resources are filtered out before merging.
			IReservation[] reservations = GanttModelUtil.GetReservations(e.Reservations, Resource);
			if (reservations.Length != 0) {
				ComputeTimeInterval(GanttModelUtil.MergeReservationIntervals(reservations));
			}
		} else if (e.Action == ReservationsAction.Delete) {
			// An edge test is needed only for this resource's own deletions.
			IReservation[] reservations = GanttModelUtil.GetReservations(e.Reservations, Resource);
			if (reservations.Length != 0 ) {
				DateTimeInterval interval = GanttModelUtil.MergeReservationIntervals(reservations);
				// A deleted reservation on either edge may have defined it, so the bounds are
				// recomputed.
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
