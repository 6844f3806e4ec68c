/*
 * Carries the Gantt model, the target time interval and an optional resource to code that creates
 * an activity, and DefaultCreateActivity performs a standard creation. For a
 * ProjectSchedulingModel, the new activity gets a start constraint and a calendar-based duration,
 * and is added inside a schedule session. For any other model, it takes the interval directly. In
 * both cases a reservation is added only when a resource was given.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Provides data for the creation of an activity.
	/// </summary>
	public sealed class CreateActivityEventArgs : System.EventArgs
	{
        /// <summary>
        /// Set only by the internal constructor and exposed read-only, so handlers see the values
        /// the event was raised with.
        /// </summary>
        ILOG.Views.Gantt.Data.IGanttModel model;
        ILOG.Views.Gantt.Data.IResource resource;
        DateTimeInterval interval;

        internal CreateActivityEventArgs(ILOG.Views.Gantt.Data.IGanttModel model,
                                         DateTimeInterval interval,
                                         ILOG.Views.Gantt.Data.IResource resource)
        {
            this.model = model;
            this.interval = interval;
            this.resource = resource;
        }

        /// <summary>
        /// Gets the gantt model.
        /// </summary>
        public ILOG.Views.Gantt.Data.IGanttModel GanttModel {
            get {
                return model;
            }
        }

        /// <summary>
        /// Gets the resource on which the activity will take place.
        /// </summary>
        public ILOG.Views.Gantt.Data.IResource Resource {
            get {
                return resource;
            }
        }

        /// <summary>
        /// Gets the time interval in which the activity will occur.
        /// </summary>
        public DateTimeInterval TimeInterval {
            get {
                return interval;
            }
        }

        /// <summary>
        /// Creates the activity and adds it to the gantt model.
        /// </summary>
        public void DefaultCreateActivity()
        {
            ILOG.Views.Gantt.Data.IActivity activity = GanttModel.NewActivity();
            // The cast below throws InvalidCastException if this model's NewActivity returns
            // something other than a SchedulingActivity.
            if (GanttModel is ProjectSchedulingModel) {
                ILOG.Views.Gantt.Data.SchedulingActivity schedulingActivity =
                    (ILOG.Views.Gantt.Data.SchedulingActivity)activity;
                // The start is pinned as a StartNoEarlierThan constraint rather than set directly,
                // so scheduling can still move the activity later.
                schedulingActivity.Constraint =
                    ActivityConstraintType.StartNoEarlierThan;
                schedulingActivity.ConstraintDate = TimeInterval.Start;
                // Duration is the calendar's work between start and end, not the raw span of the
                // interval.
                schedulingActivity.Duration =
                    schedulingActivity.GanttModel.Calendar.WorkBetween(
                        TimeInterval.Start, TimeInterval.End);

                // The session is closed in the finally block, so it ends even if adding the
                // activity or reservation throws.
                schedulingActivity.GanttModel.BeginScheduleSession();
                try {
                    GanttModel.Activities.Add(activity);
                    if (Resource != null) {
                        IReservation reservation =
                            GanttModel.NewReservation(activity, resource);
                        GanttModel.Reservations.Add(reservation);
                    }
                }
                finally {
                    schedulingActivity.GanttModel.EndScheduleSession();
                }
            }
            else {
                // Without a scheduling model, the requested interval is used as is.
                activity.TimeInterval = TimeInterval;
                GanttModel.Activities.Add(activity);
                if (Resource != null) {
                    IReservation reservation = GanttModel.NewReservation(activity, resource);
                    GanttModel.Reservations.Add(reservation);
                }
            }
        }
	}
}
