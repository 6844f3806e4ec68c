using System;
using System.Collections;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// This class is a simple resource containing the required and optional information about the resource itself with 
    /// no scheduling information.
    /// </summary>
    public class SimpleResource : BaseResource
    {
	private System.Collections.Hashtable _customProperties = null;
	private string _name = "";
	private string _info = "";
	/// <summary>
	/// The default of 1.0 stands for one full unit of the resource.
	/// </summary>
	private float _maxUnits = 1.0f;
	/// <summary>
	/// The id starts as null, unlike name and info, which start empty.
	/// </summary>
	private string _id = null;

	/// <summary>
	/// Creates a simple resource.
	/// </summary>
	protected internal SimpleResource(SimpleGanttModel model) : base(model)
	{
	}

	/// <summary>
	/// Sets the name of the resource.
	/// </summary>
	/// <param name="name">the new name of the resource</param>
	protected override void SetName(string name)
	{
	    _name = name;
	}

	/// <summary>
	/// Gets the name of the resource.
	/// </summary>
	/// <returns>the name of the resource</returns>
	protected override string GetName()
	{
	    return _name;
	}

	/// <summary>
	/// Sets the id of the resource.
	/// </summary>
	/// <param name="id">the new id of the resource</param>
	protected override void SetID(string id)
	{
	    _id = id;
	}

	/// <summary>
	/// Gets the id of the resource.
	/// </summary>
	/// <returns>the id of the resource</returns>
	protected override string GetID()
	{
	    return _id;
	}

	/// <summary>
	/// Sets the info of the resource.
	/// </summary>
	/// <param name="info">the new info of the resource</param>
	protected override void SetInfo(string info)
	{
	    _info = info;
	}

	/// <summary>
	/// Gets the info of the resource.
	/// </summary>
	/// <returns>the info of the resource</returns>
	protected override string GetInfo()
	{
	    return _info;
	}

	/// <summary>
	/// Sets the maximum number of units available for this resource per default calendar day.
	/// <p>
	/// The default is 1.0.
	/// </summary>
	/// <param name="maxUnits">the maxUnits to set.</param>
	protected override void SetMaxUnits(float maxUnits)
	{
	    _maxUnits = maxUnits;
	}

	/// <summary>
	/// Gets the maximum number of units available for this resource per default calendar day.
	/// </summary>
	/// <returns>the maxUnits.</returns>
	protected override float GetMaxUnits()
	{
	    return _maxUnits;
	}


	/// <summary>
	/// Gets a custom property of the resource by name.
	/// </summary>
	/// <param name="name">the name of the property</param>
	/// <returns>the value of the property</returns>
	protected override object GetCustomProperty(string name)
	{
	    BaseGanttModel model = (BaseGanttModel)GanttModel;
	    // A stored value is returned only while the model still defines that property with a
	    // compatible type; otherwise it is dropped and the default is used.
	    if (_customProperties != null && _customProperties.ContainsKey(name))
	    {
		object result = _customProperties[name];
		if (result != null)
		{
		    // The model is used here before its null check below, so this path expects the
		    // resource to belong to a model.
		    PropertyDescriptor prop = model.CustomResourceProperties[name];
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
	    return model.CustomResourceProperties.GetDefaultValue(name);
	}

	/// <summary>
	/// Sets a custom property of the resource.
	/// <p>
	/// Note that setting a property to its default value will remove the satellite NameValueCollection
	/// entry if any.
	/// </summary>
	/// <param name="name">the name of the property</param>
	/// <param name="value">the new value of the property</param>
	protected override void SetCustomProperty(string name, object value)
	{
	    BaseGanttModel model = (BaseGanttModel)GanttModel;
	    object defaultValue = (model != null) ? model.CustomResourceProperties.GetDefaultValue(name) : null;
	    // The default is compared by reference, then with Equals; a match removes the entry, and
	    // with no table yet even the default value is stored.
	    if (_customProperties != null && (value == defaultValue || 
					      (value != null && defaultValue!= null && value.Equals(defaultValue))))
	    {
		_customProperties.Remove(name);
		// An emptied table is released so resources with only default values hold no table.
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
