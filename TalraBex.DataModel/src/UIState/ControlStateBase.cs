namespace TalraBex.DataModel.UIState 
{
	using System;
	using System.Xml.Serialization;
	using System.Reflection;
	using System.Windows.Forms;

	using TalraBex.DataModel.Filters;
	using TalraBex.DataModel;

	/// <summary>
	/// ControlStateBase represents the base visual state shared by different kinds of 
	/// TalraBex control.
	/// </summary>
	[Serializable]
	[XmlType("ControlStateBase")]
	public abstract class ControlStateBase
	{
		/// <summary>
		/// Delegate to use when the <see cref="ControlStateBase"/> class changes a property.
		/// </summary>
		public delegate void ValueChangedEventHandler(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs);

		/// <summary>
		/// Event raised when a value in a control state is changed.
		/// </summary>
		[NonSerialized()]
		public ValueChangedEventHandler ValueChanged;

		/// <summary>
		/// ControlStateBase constructor.
		/// </summary>
		protected ControlStateBase()
		{
		}

		/// <summary>
		/// Raise an event to indicate that this property has changed.
		/// </summary>
		/// <param name="xiPropertyName">Name of the property on this instance that has changed.</param>
		/// <param name="xiOldValue">Original value of the property that has changed.</param>
		/// <param name="xiNewValue">New value of the property that has changed.</param>
		public void ChangeEventFire(string xiPropertyName, object xiOldValue, object xiNewValue)
		{
			// With no listener attached the change is silent; ValueChanged is a public delegate
			// field, not an event, so assigning to it replaces every earlier handler.
			if (ValueChanged != null)
			{
				// Handlers run synchronously inside the property setter, so an exception thrown by
				// a handler propagates to the code that set the property, after the new value is
				// already stored.
				ValueChanged(this, new ControlStateUpdatedInDataModelArgs(this, xiPropertyName, xiOldValue, xiNewValue));
			}
		}

		/// <summary>
		/// Raise an event to indicate that this property has changed.
		/// </summary>
		/// <param name="xiProperty">Property object that has been updated.</param>
		/// <param name="xiOldValue">The original value of the property being updated.</param>
		/// <param name="xiNewValue">New value of the property being updated.</param>
		public void ChangeEventFire(PropertyInfo xiProperty, object xiOldValue, object xiNewValue)
		{
			// The null check guards only the delegate; a null xiProperty with listeners attached
			// throws when its Name is read.
			if (ValueChanged != null)
			{
				ValueChanged(this, new ControlStateUpdatedInDataModelArgs(this, xiProperty.Name, xiOldValue, xiNewValue));
			}
		}
	}

}
