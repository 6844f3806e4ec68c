using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace ILOG.Views.Gantt.Data {
	/// <summary>
	///  A resource reservation object used in a <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel" />.
	/// </summary>
	/// <seealso cref="ILOG.Views.Gantt.Data.SimpleGanttModel.Resources" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SimpleActivity.ResourceReservations" />
	/// <seealso cref="ILOG.Views.Gantt.Data.SimpleReservation.Resource" />
	public class SimpleReservation : BaseReservation {
		/// <summary>
		/// Created lazily and reset to null when emptied, so reservations without custom values
		/// hold no table.
		/// </summary>
		private Hashtable _customProperties = null;
		private string _info = "";
		/// <summary>
		/// A new reservation starts at one unit.
		/// </summary>
		private float _units = 1;

		/// <summary>
		///  Creates a new reservation object.
		/// </summary>
		/// <remarks>
		///  Constructor is protected because creation must only be done by a 
		///  <see cref="ILOG.Views.Gantt.Data.SimpleActivity.ResourceReservationAdd" />.
		/// </remarks>
		/// <param name="model">
		///  The model to which this reservation belongs
		/// </param>
		/// <param name="activity">
		///  the model activity on which this reservation is done
		/// </param>
		/// <param name="resource">
		///  the model resource used for this reservation
		/// </param>
		protected internal SimpleReservation(SimpleGanttModel model, SimpleActivity activity, SimpleResource resource) : base(model, activity, resource) {
		}

		protected override void SetInfo(string info) {
			_info = info;
		}

		protected override string GetInfo() {
			return _info;
		}

		protected override void SetUnits(float units) {
			_units = units;
		}

		protected override float GetUnits() {
			return _units;
		}

		/// <summary>
		///  Return a custom reservation property.
		/// </summary>
		/// <remarks>
		///  Invoking <code>GetPropertyValue(name)</code> returns the same result as <code>GetCustomProperty(name)</code>
		///  for all custom properties defined in the list of the model <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel.CustomReservationProperties" /> and returns <code>null</code> 
		///  for unknown properties. Use <code>GetPropertyValue</code> if to access 
		///  custom properties of reservations.
		/// </remarks>
		protected override object GetCustomProperty(string name) {
			BaseGanttModel model = (BaseGanttModel)GanttModel;
			// A stored null is returned as is, not replaced by the default.
			if (_customProperties != null && _customProperties.ContainsKey(name)) {
				object val = _customProperties[name];
				if (val != null) {
					PropertyDescriptor pd = model.CustomReservationProperties[name];
					// A stored value is dropped when its property is no longer declared or its
					// type no longer matches, and the default is returned instead.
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
			return model.CustomReservationProperties.GetDefaultValue(name);
		}

		/// <summary>
		///  Set a custom reservation property.
		/// </summary>
		/// <remarks>
		///  Invoking <code>SetPropertyValue(name, value)</code> is exactly the same as invoking <code>SetCustomProperty(name, value)</code>
		///  for all custom properties defined in the list of the model <see cref="ILOG.Views.Gantt.Data.SimpleGanttModel.CustomReservationProperties" /> and throws an exception 
		///  for unknown properties. Use <code>SetPropertyValue</code> if to modify 
		///  custom properties of reservations.
		/// </remarks>
		protected override void SetCustomProperty(string name, object value) {
			BaseGanttModel model = (BaseGanttModel)GanttModel;
			object defaultValue = model != null ? model.CustomReservationProperties.GetDefaultValue(name) : null;
			if (_customProperties != null) {
				// Storing a value equal to the default removes the entry instead, keeping only
				// values that differ; reference equality also covers both being null.
				if (value == defaultValue || (value != null && defaultValue != null && value.Equals(defaultValue))) {
					_customProperties.Remove(name);
					if (_customProperties.Count == 0) {
						_customProperties = null;
					}
					return;
				}
			}
			// With no table yet, the default check is skipped, so a first value equal to the
			// default is still stored.
			if (_customProperties == null) _customProperties = new Hashtable();
			_customProperties[name] = value;
		}
	}
}
