using System.Drawing.Design;

namespace ILOG.Views.Gantt.Data {
	/// <summary>
	///  A resource reservation object used in a <see cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel" />.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel.Resources" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SchedulingActivity.ResourceReservations" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SchedulingReservation.Resource" />
	public class SchedulingReservation : SimpleReservation {
		/// <summary>
		///  Creates a new reservation object.
		/// </summary>
		///  Constructor is protected because creation must only be done through the model.
		protected internal SchedulingReservation(
			ProjectSchedulingModel model,
			SchedulingActivity activity,
			SchedulingResource resource) : base(model, activity, resource) {
		}

		/// <summary>
		///  Get the model that contains this reservation or <code>null</code> if not in a model.
		/// </summary>
		[GanttProperty(false, false)]
		new public ProjectSchedulingModel GanttModel {
			// Null passes through; otherwise the model is always a ProjectSchedulingModel because
			// the constructor takes only that type.
			get {
				return (ProjectSchedulingModel)base.GanttModel;
			}
		}
	}
}
