using System.Xml.Serialization;
using ILOG.Views.Internal;

namespace ILOG.Views.Gantt.Data {
    /// <summary>
    /// This class provides a gantt model without scheduling capabilities.
    /// </summary>
    public class SimpleGanttModel : BaseGanttModel {
	/// <summary>
	/// Creates a new <code>SimpleActivity</code> and sets its model to this.
	/// </summary>
	/// <returns>a new simple activity</returns>
	public override IActivity NewActivity()
	{
	    // Each factory passes this model to the new item, so items made here belong to this model
	    // and report their changes back to it.
	    return new SimpleActivity(this);
	}

	/// <summary>
	/// Creates a new <code>SimpleResource</code> and sets its model to this.
	/// </summary>
	/// <returns>a new simple resource</returns>
	public override IResource NewResource()
	{
	    return new SimpleResource(this);
	}

	/// <summary>
	/// Creates a new <code>SimpleConstraint</code> and sets its model to this.
	/// </summary>
	/// <param name="fromActivity">the start activity of the constraint</param>
	/// <param name="toActivity">the end activity of the constraint</param>
	/// <param name="type">the type of the constraint</param>
	/// <returns>a new simple constraint</returns>
	public override IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
	{
	    // The "as" casts give null for activities that are not SimpleActivity instead of throwing,
	    // so foreign activity types reach the base constructor as null.
	    return new SimpleConstraint(this, fromActivity as SimpleActivity, toActivity as SimpleActivity, type);
	}

	/// <summary>
	/// Creates a new reservation and sets its model to this.
	/// </summary>
	/// <param name="activity">the activity containing the resource used</param>
	/// <param name="resource">the resource used</param>
	/// <returns>a new simple reservation</returns>
	public override IReservation NewReservation(IActivity activity, IResource resource)
	{
	    // As with constraints, a non-simple activity or resource becomes null here rather than
	    // raising an invalid cast.
	    return	new SimpleReservation(this,
					      activity as SimpleActivity,
					      resource as SimpleResource);
	}
    }
}
