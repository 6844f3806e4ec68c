using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace ILOG.Views.Gantt.Data {
	/// <summary>
	///  An activity object used in a <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel" />.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.Data.SimpleGanttModel.Activities" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SimpleGanttModel.SummaryActivities" />
	public class SimpleActivity : BaseActivity {
		/// <summary>
		/// Created lazily and reset to null when emptied, so activities without custom values hold
		/// no table.
		/// </summary>
		private Hashtable _customProperties = null;
		private string _name = "";
		private string _info = "";
		private float _workComplete = 0;
		/// <summary>
		/// Unlike name and info, which start empty, the id starts as null.
		/// </summary>
		private string _id = null;
		/// <summary>
		/// New activities start with an empty interval until dates are set.
		/// </summary>
		private DateTimeInterval _interval = DateTimeInterval.Empty;
		/// <summary>
		/// Summary is allowed by default; milestone is off.
		/// </summary>
		private bool _allowSummary = true;
		private bool _milestone = false;

		/// <summary>
		///  Creates a new activity object.
		/// </summary>
		/// <remarks>
		///  Constructor is protected because creation must only be done by a 
		///  <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel.ActivityAdd" /> or a <see cref="ILOG.Views.Gantt.Data.SimpleActivity.SubActivityAdd" />.
		/// </remarks>
		protected internal SimpleActivity(SimpleGanttModel model) : base(model) {
		}

		/// <summary>
		/// Store the new name as field.
		/// </summary>
		protected override void SetName(string name) {
			_name = name;
		}

		protected override string GetName() {
			return _name;
		}

		protected override void SetID(string id) {
			_id = id;
		}

		protected override string GetID() {
			return _id;
		}

		/// <summary>
		/// Store the new info field.
		/// </summary>
		protected override void SetInfo(string info) {
			_info = info;
		}

		protected override string GetInfo() {
			return _info;
		}

		/// <summary>
		/// Store the new work complete field.
		/// </summary>
		protected override void SetWorkComplete(float workComplete) {
			_workComplete = workComplete;
		}

		protected override float GetWorkComplete() {
			return _workComplete;
		}

		/// <summary>
		/// Store the new time interval as field.
		/// </summary>
		protected override void SetTimeInterval(DateTimeInterval interval) {
			_interval = interval;
		}

		protected override DateTimeInterval GetTimeInterval() {
			return _interval;
		}

		/// <summary>
		/// Set the new allow summary flag as field.
		/// </summary>
		protected override void SetAllowSummary(bool allowSummary) {
			_allowSummary = allowSummary;
		}

		protected override bool GetAllowSummary() {
			return _allowSummary;
		}

		/// <summary>
		/// Set the new milestone flag as field.
		/// </summary>
		protected override void SetMilestone(bool milestone) {
			_milestone = milestone;
		}

		protected override bool GetMilestone() {
			return _milestone;
		}

		/// <summary>
		///  Return a custom activity property.
		/// </summary>
		/// <remarks>
		///  Invoking <code>GetPropertyValue(name)</code> returns the same result as <code>GetCustomProperty(name)</code>
		///  for all custom properties defined in the list of the model <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel.CustomActivityProperties" /> and returns <code>null</code> 
		///  for unknown properties. Use <code>GetPropertyValue</code> if to access 
		///  custom properties of activities.
		/// </remarks>
		protected override object GetCustomProperty(string name) {
			BaseGanttModel model = (BaseGanttModel)GanttModel;
			// A stored null is returned as is, not replaced by the default.
			if (_customProperties != null && _customProperties.ContainsKey(name)) {
				object val = _customProperties[name];
				if (val != null) {
					// GanttModel is used before the null check below, so a stored non-null value
					// on an activity outside a model cannot be read here.
					PropertyDescriptor pd = model.CustomActivityProperties[name];
					// A value whose property was removed from the model or whose type no longer
					// matches is discarded and the default is returned.
					if (pd == null || !pd.PropertyType.IsInstanceOfType(val)) {
						_customProperties.Remove(name);
						if (_customProperties.Count == 0) {
							_customProperties = null;
						}
					} else {
						return val;
					}
				} else {
					return null;
				}
			}
			// Outside a model there are no declared properties, so the result is null.
			if (model == null) return null;
			return model.CustomActivityProperties.GetDefaultValue(name);
		}

		/// <summary>
		///  Set a custom activity property.
		/// </summary>
		/// <remarks>
		///  Invoking <code>SetPropertyValue(name, value)</code> is exactly the same as invoking <code>SetCustomProperty(name, value)</code>
		///  for all custom properties defined in the list of the model <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel.CustomActivityProperties" /> and throws an exception 
		///  for unknown properties. Use <code>SetPropertyValue</code> if to modify 
		///  custom properties of activities.
		/// </remarks>
		protected override void SetCustomProperty(string name, object value) {
			BaseGanttModel model = (BaseGanttModel)GanttModel;
			object defaultValue = model != null ? model.CustomActivityProperties.GetDefaultValue(name) : null;
			if (_customProperties != null) {
				// Equal to the default, by reference or Equals, means the entry is removed, so
				// only overrides are kept.
				if (value == defaultValue || (value != null && defaultValue != null && value.Equals(defaultValue))) {
					_customProperties.Remove(name);
					if (_customProperties.Count == 0) {
						_customProperties = null;
					}
					return;
				}
			}
			// The default check above runs only when a table exists, so a first value equal to the
			// default is still stored.
			if (_customProperties == null) _customProperties = new Hashtable();
			_customProperties[name] = value;
		}
	}
}
