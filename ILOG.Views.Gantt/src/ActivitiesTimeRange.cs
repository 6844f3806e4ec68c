using System;

using System.Diagnostics;
using System.Xml.Serialization;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt {
///
/// <summary>
/// A time range that takes the first and last times of the activities of
/// a Gantt model into account and recomputes this range when the activities
/// are modified.
/// </summary>

/// <seealso cref="ReservationsTimeRange"/>
/// <seealso cref="ResourceTimeRange"/>
    public class ActivitiesTimeRange : GanttTimeRange {

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///

	public ActivitiesTimeRange() {

	}

	///
	/// <summary>
	/// Constructor.
	/// </summary>
	///
	/// <param name="model"> the Gantt model </param>
	/// <exception cref="ArgumentException"> model is null </exception>

	public ActivitiesTimeRange(IGanttModel model) : base(model) {

	}

	///
	/// <summary>
	/// This method is called after the connection to the current GanttModel
	/// has changed.
	/// </summary>
	///

	protected override void OnGanttModelChanged() {
		// Subscribing before the full recompute means that later activity changes are tracked
		// against the bounds computed here.
		if (GanttModel != null) {
			GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
		}
		// This runs even with no model, so detaching leaves an empty interval rather than stale
		// bounds.
		ComputeTimeInterval();
	}

	///
	/// <summary>
	/// This method is called before the connection to the current GanttModel
	/// changes.
	/// </summary>
	///

	protected override void OnGanttModelChanging() {
		// Called before the model is replaced, so this handler is removed from the model it was
		// added to.
		if (GanttModel != null) {
			GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
		}
	}

	/// <summary>
	/// This only ever widens the current bounds, so it suits additions and moves that go past an
	/// edge.
	/// </summary>
	private void ComputeTimeInterval(DateTimeInterval interval) {
		interval.Union(RealBounds);
		SetTimeInterval(interval, false);
	}

	private void ComputeTimeInterval() {
		DateTimeInterval interval = GanttModel != null ? GanttModelUtil.ComputeActivityCollectionInterval(GanttModel.Activities) : DateTimeInterval.Empty;
		SetTimeInterval(interval, false);
	}

	private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
		// With no bounds to compare against, any change forces a full recompute.
		if (EmptyInterval) {
			ComputeTimeInterval();
		} else if (e.Action == ActivitiesAction.Create) {
			if (e.Children.Length != 0) {
				ComputeTimeInterval(GanttModelUtil.MergeActivityIntervals(e.Children));
			}
		} else if (e.Action == ActivitiesAction.Delete) {
			if (e.Children.Length != 0) {
				DateTimeInterval interval = GanttModelUtil.MergeActivityIntervals(e.Children);
				// A deleted child that touched either edge may have defined that edge, so the
				// bounds are recomputed; inner deletions change nothing.
				if (RealBounds.Start == interval.Start || RealBounds.End == interval.End) {
					ComputeTimeInterval();
				}
			}
		} else if (e.Action == ActivitiesAction.PropertyChange) {
			if (e.TimeEvent) {
				DateTimeInterval newValue = e.Activity.TimeInterval;
				DateTimeInterval oldValue;
				int timeEvent;
				// For a duration change the start is unchanged, so the old interval is rebuilt
				// from the current start and the old duration.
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
				// Any other time property cannot be compared incrementally, so it forces a full
				// recompute.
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
					// An end that moved earlier shrinks the range only if the old end was the
					// upper bound; a later end past the bound only extends it.
					if (newValue.End < oldValue.End) {
						if (oldValue.End == RealBounds.End) {
							compute = true;
						}
					} else if (newValue.End > RealBounds.End) {
						extend = true;
					}
				}
				// A full recompute takes precedence over an extension when both could apply.
				if (compute) {
					ComputeTimeInterval();
				} else if (extend) {
					ComputeTimeInterval(newValue);
				}
			}
		} else {
			// Unknown actions fall back to a full recompute.
			ComputeTimeInterval();
		}
	}

    }
}
