using System;
using System.Collections;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// This class is a simple constraint containing the required and optional information about the constraint itself
    /// with no scheduling information.
    /// </summary>
    public class SimpleConstraint : ILOG.Views.Gantt.Data.BaseConstraint
    {
	/// <summary>
	/// Created only when the first value that differs from the default is stored and dropped again
	/// when emptied, so items with only default values carry no table.
	/// </summary>
	private System.Collections.Hashtable _customProperties = null;
	private ConstraintType _type = ConstraintType.EndToStart;
	private string _info = "";

	/// <summary>
	/// Creates a simple constraint between two activities.
	/// </summary>
	protected internal SimpleConstraint(SimpleGanttModel model, SimpleActivity fromActivity,
					    SimpleActivity toActivity, ConstraintType type) : base(model, fromActivity, toActivity)
	{
	    _type = type;
	}

	/// <summary>
	/// Sets the info of the constraint.
	/// </summary>
	/// <param name="info">the new info of the constraint</param>
	protected override void SetInfo(string info)
	{
	    _info = info;
	}

	/// <summary>
	/// Gets the info of the constraint.
	/// </summary>
	/// <returns>the info of the constraint</returns>
	protected override string GetInfo()
	{
	    return _info;
	}

	/// <summary>
	/// Sets the constraint type of this.
	/// </summary>
	/// <param name="type">Constraint type.</param>
	protected override void SetConstraintType(ILOG.Views.Gantt.Data.ConstraintType type)
	{
	    _type = type;
	}

	/// <summary>
	/// Gets the constraint type of this.
	/// </summary>
	/// <returns>The  constraint type of this.</returns>
	protected override ILOG.Views.Gantt.Data.ConstraintType GetConstraintType()
	{
	    return _type;
	}

	/// <summary>
	/// Gets a custom property of the constraint by name.
	/// </summary>
	/// <param name="name">the name of the property</param>
	/// <returns>the value of the property</returns>
	protected override object GetCustomProperty(string name)
	{
	    BaseGanttModel model = (BaseGanttModel)GanttModel;
	    // A stored value whose property definition is gone or whose type no longer matches is
	    // removed, and the model default is returned instead.
	    if (_customProperties != null && _customProperties.ContainsKey(name))
	    {
		object result = _customProperties[name];
		if (result != null)
		{
		    PropertyDescriptor prop = model.CustomConstraintProperties[name];
		    // The model is dereferenced here without a null check even though the null check comes
		    // later below.
		    if (prop == null || !prop.PropertyType.IsInstanceOfType(result))
		    {
			_customProperties.Remove(name);
			if (_customProperties.Count == 0)
			    _customProperties = null;
		    }
		    else
		    {
			return result;
		    }
		}
		else
		    return null;
	    }
	    if (model == null)
		return null;
	    return model.CustomConstraintProperties.GetDefaultValue(name);
	}

	/// <summary>
	/// Sets a custom property of the constraint.
	/// <p>
	/// Note that setting a property to its default value will remove the satellite NameValueCollection
	/// entry if any.
	/// </summary>
	/// <param name="name">the name of the property</param>
	/// <param name="value">the new value of the property</param>
	protected override void SetCustomProperty(string name, object value)
	{
	    BaseGanttModel model = (BaseGanttModel)GanttModel;
	    object defaultValue = (model != null) ? model.CustomConstraintProperties.GetDefaultValue(name) : null;
	    // Nothing is ever removed from an absent table; with no table, storing the default value
	    // creates one.
	    if (_customProperties != null && (value == defaultValue || 
					      (value != null && defaultValue!= null && value.Equals(defaultValue))))
	    {
		_customProperties.Remove(name);
		if (_customProperties.Count == 0)
		    _customProperties = null;
	    }
	    else
	    {
		if (_customProperties == null)
		    _customProperties = new Hashtable();
		_customProperties[name] = value;
	    }
	}

    }
}
