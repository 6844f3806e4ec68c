using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace ILOG.Views.Gantt.Data {
	/// <summary>
	///  A resource object used in a <see cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel" />.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel.Resources" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SchedulingActivity.ResourceReservations" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SchedulingReservation.Resource" />
	public class SchedulingResource : SimpleResource
	{
		/// <summary>
		///  Creates a new resource object.
		/// </summary>
		///  Constructor is protected because creation must only be done by a 
		///  <see cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel" />.
		protected internal SchedulingResource(ProjectSchedulingModel model) : base(model) {
		}

		/// <summary>
		///  Get the model that contains this resource or <code>null</code> if not in a model.
		/// </summary>
		[GanttProperty(false, false)]
		new public ProjectSchedulingModel GanttModel {
			// The cast holds because the constructor only accepts a ProjectSchedulingModel; a null
			// base model passes through as null.
			get {
				return (ProjectSchedulingModel)base.GanttModel;
			}
		}

		/// <summary>
		/// Set resource name; the private calendar, if any, is renamed too.
		/// </summary>
		public override string Name {
			set {
				base.Name = value;
				// Keeps the private calendar's name in step with the resource; with no private
				// calendar there is nothing to rename.
				if (_calendar != null) {
					_calendar.CalendarName = value;
				}
			}
		}

		/// <summary>
		/// Null means the resource follows a base calendar rather than owning one of its own.
		/// </summary>
		private WorkCalendar _calendar = null;

		/// <summary>
		///  The base calendar of this resource's calendar, or the model calendar if this resource has no calendar.
		/// </summary>
		/// <remarks>
		///  <p>When this resource uses a unique, private calendar, BaseCalendar handles 
		///  the derivation.</p>
		/// </remarks>
		[TypeConverter(typeof(BaseCalendarsTypeConverter))]
		[GanttProperty(true, false)]
		public WorkCalendar BaseCalendar {
			get {
				if (_calendar != null) {
					return _calendar.BaseCalendar;
				} else {
					// With no private calendar the model calendar is reported; GanttModel must be
					// non-null here or this throws.
					return GanttModel.Calendar;
				}
			}
			set {
				if (value == null || !value.IsBaseCalendar) {
					throw new ArgumentException("calendar must be a base calendar");
				}
				// Only calendars registered with the model may serve as a base, so scheduling sees
				// a known set.
				if (!GanttModel.BaseCalendars.Contains(value)) {
					throw new ArgumentException("calendar must in the list of base calendars of the model");
				}
				if (value != BaseCalendar) {
					// The old value is read through BaseCalendar, so with no private calendar the
					// model calendar is reported as the previous value.
					ResourcesChangeEventArgs args = new ResourcesChangeEventArgs(this, "BaseCalendar", value, BaseCalendar);
					OnResourceChanging(args);
					if (!args.Cancel) {
						// The first assignment creates a private calendar named after the resource
						// and derived from the chosen base; later assignments only rebase it.
						if (_calendar == null) {
							// This calendar is hooked to CalendarChanged, like one assigned
							// through Calendar, so edits to it invalidate the schedule.
							_calendar = new WorkCalendar(Name, value);
							_calendar.Changed += new EventHandler(CalendarChanged);
						} else {
							_calendar.BaseCalendar = value;
						}
						OnResourceChanged(args);
					}
				}
			}
		}

		/// <summary>
		///  The calendar for this resource or <code>null</code> if this resource use <see cref="ILOG.Views.Gantt.Data.SchedulingResource.BaseCalendar" />.
		/// </summary>
		/// <remarks>
		///  <p>Setting this property to non-<code>null</code> makes this resource aggregate
		///  the calendar. To have a resource share a calendar with other resources, just
		///  let this apply the <see cref="ILOG.Views.Gantt.Data.SchedulingResource.BaseCalendar" /> and make the latter share the referenced calendar.</p>
		/// </remarks>

		[GanttProperty(false, false)]
		public WorkCalendar Calendar {
			get {
				return _calendar;
			}
			set {
				// A base calendar is shared by the model, so it cannot become a resource's private
				// calendar; null is allowed and reverts to the base calendar.
				if (value != null && value.IsBaseCalendar) {
					throw new ArgumentException("calendar must not be a base calendar");
				}
				if (value != null && !GanttModel.BaseCalendars.Contains(value.BaseCalendar)) {
					throw new ArgumentException("Calendar must inherit from a base calendar in the list of base calendars of the model");
				}

				if (value != _calendar) {
					ResourcesChangeEventArgs args = new ResourcesChangeEventArgs(this, "Calendar", value, _calendar);
					OnResourceChanging(args);
					if (!args.Cancel) {
						// The handler moves from the old calendar to the new one, so edits to a
						// replaced calendar no longer reach this resource.
						if (_calendar != null) {
							_calendar.Changed -= new EventHandler(CalendarChanged);
						}

						_calendar = value;

						if (_calendar != null) {
							_calendar.Changed += new EventHandler(CalendarChanged);
						}
						OnResourceChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Rechecks the Calendar setter's rules after an edit, since the calendar may have been
		/// turned into a base calendar or rebased outside the model's list.
		/// </summary>
		private void CalendarChanged(object sender, EventArgs e) {
			if (_calendar != null && _calendar.IsBaseCalendar) {
				throw new ArgumentException("calendar must not be a base calendar");
			}
			if (_calendar != null && !GanttModel.BaseCalendars.Contains(_calendar.BaseCalendar)) {
				throw new ArgumentException("Calendar must inherit from a base calendar in the list of base calendars of the model");
			}

			// The schedule is invalidated only while the resource is in a model.
			if (IsInModel) {
				GanttModel.InvalidateSchedule();
			}
		}

		/// <summary>
		/// New resources start as Work.
		/// </summary>
		private ResourceType _type = ResourceType.Work;

		/// <summary>
		///  The resource type. 
		/// </summary>
		[GanttProperty(true, false)]
		public ResourceType Type {
			get {
				return _type;
			}
			set {
				// Setting the same value raises no events; a listener can cancel the change
				// through OnResourceChanging.
				if (value != _type) {
					ResourcesChangeEventArgs args = new ResourcesChangeEventArgs(this, "Type", value, _type);
					OnResourceChanging(args);
					if (!args.Cancel) {
						_type = value;
						OnResourceChanged(args);
					}
				}
			}
		}
	}
}
