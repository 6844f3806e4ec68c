namespace TalraBex.DataModel.UIState 
{
	/// <summary>
	/// Describes a property change on a <see cref="ControlStateBase"/> object.
	/// </summary>
	public class ControlStateUpdatedInDataModelArgs
	{
		/// <summary>
		/// All fields are set once in the constructor and exposed read-only, so a handler cannot
		/// alter what later handlers in the same call receive.
		/// </summary>
		private ControlStateBase mUpdatedObject;
		private string mUpdatedProperty;
		/// <summary>
		/// Values are boxed as object, so handlers must cast back to the property's own type, for
		/// example float for the ratios or Color for the font colour.
		/// </summary>
		private object mOldValue;
		private object mNewValue;

		/// <summary>
		/// Standard constructor for a <see cref="ControlStateUpdatedInDataModelArgs"/> object.
		/// </summary>
		public ControlStateUpdatedInDataModelArgs(ControlStateBase xiUpdatedObject, string xiUpdatedProperty, object xiOldValue, object xiNewValue)
		{
			mUpdatedObject = xiUpdatedObject;
			mUpdatedProperty = xiUpdatedProperty;
			mOldValue = xiOldValue;
			mNewValue = xiNewValue;
		}

		/// <summary>
		/// The <see cref="ControlStateBase"/> object that has been updated.
		/// </summary>
		public ControlStateBase UpdatedObject
		{
			get {return mUpdatedObject;}
		}

		/// <summary>
		/// The property of the <see cref="ControlStateBase"/> object that has been updated.
		/// </summary>
		public string UpdatedProperty
		{
			get {return mUpdatedProperty;}
		}

		/// <summary>
		/// The original value of the property that has been updated.
		/// </summary>
		public object OldValue
		{
			get {return mOldValue;}
		}

		/// <summary>
		/// The new value of the property that has been updated.
		/// </summary>
		public object NewValue
		{
			get {return mNewValue;}
		}
	}
}
