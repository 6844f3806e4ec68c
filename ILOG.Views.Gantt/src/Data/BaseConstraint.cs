using System;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Data {
  ///<summary>The base class for constraints and path constraints.
  ///<p>It defines the constraint type, info and provides generic properties for setting
  ///user defined backuped constraint properties of this constraint.
  ///</p></summary>
  public abstract class BaseConstraint :  IConstraint, INamedIndexerProvider, ICustomTypeDescriptor {

    /// <summary>Returns the type of this constraint.</summary>
    protected abstract ConstraintType GetConstraintType();
    /// <summary>Sets the type of this constraint.</summary>
    ///<param name="type">The new type. Could be StartToStart, StartToEnd, EndToStart, EndToEnd.</param>
    protected abstract void SetConstraintType(ConstraintType type);

    /// <summary>Returns the info on this constraint.</summary>
    protected abstract String GetInfo();
    /// <summary>Sets the info on this constraint.</summary>
    ///<param name="info">The constraint new info.</param>
	  protected abstract void SetInfo(String info);

    /// <summary>Sets the value of a custom constraint property.
    /// This protected abstract method must be implemented in BaseConstraint implementations.</summary>
    ///<param name="name">Constraint property name.</param>
    ///<param name="value">Constraint property new value to set.</param>
    protected abstract void SetCustomProperty(string name, object value);
    /// <summary>Gets the value of a custom constraint property.
    /// This protected abstract method must be implemented in BaseConstraint implementations.</summary>
    ///<param name="name">Constraint property name.</param>
    protected abstract object GetCustomProperty(String name);

    /// <summary>
    /// The constraint model (which is a GanttModel).</summary>
    BaseGanttModel _model = null;

    /// <summary>
    /// A constraint source activity.</summary>
    BaseActivity _fromActivity = null;

    /// <summary>
    /// A constraint destination activity.</summary>
    BaseActivity _toActivity = null;

    /// <summary>
    /// Indicates whether this constraint is in a GanttModel or not</summary>
	bool _inModel = false;


    ///  <summary>Initializes an instance of this class with source and destination activities.</summary>
    ///  <exception cref="System.ArgumentNullException">If any argument is null.</exception>
    ///<exception cref="System.ArgumentException">if the two constraint activities don't belong to the model.</exception>
    ///<param name="model">The constraint GanttModel.</param>
    ///<param name="fromActivity">The constraint activity source (ie predecessor).</param>
    ///<param name="toActivity">The constraint activity destination (ie successor).</param>
    protected internal BaseConstraint(BaseGanttModel model, BaseActivity fromActivity, BaseActivity toActivity) : base() {
      // All arguments are checked before any field is set, so a failed construction leaves no
      // half-built constraint.
      if (model == null) {
        throw new System.ArgumentNullException("model", "The model of a constraint cannot be null !");
      }
      if (fromActivity == null) {
        throw new System.ArgumentNullException("fromActivity", "The source activity of the constraint cannot be null !");
      }
      if (toActivity == null) {
        throw new System.ArgumentNullException("toActivity", "The destination activity of the constraint cannot be null !");
      }
      // A constraint from an activity to itself is rejected.
      if (fromActivity == toActivity) {
        throw new System.ArgumentException("The source and destination activities of the constraint are the same !");
      }
      // Both ends must belong to the same model as the constraint. The model is compared by
      // reference.
      if (fromActivity.GanttModel != model) {
        throw new System.ArgumentException("The source activity of the constraint is not part of the model !", "fromActivity");
      }
      if (toActivity.GanttModel != model) {
        throw new System.ArgumentException("The destination activity of the constraint is not part of the model !", "toActivity");
      }
      _model = model;
      _fromActivity = fromActivity;
      _toActivity = toActivity;
    }

    /// <summary>
    /// The GanttModel that contains this constraint.
    /// <br>This property is a read-only property.</summary>
    [GanttProperty(false)]
		public IGanttModel GanttModel { 
      get {
        return _model;
      }
	  }

    /// <summary>Indicates whether this constraint is in a <code>GanttModel</code> or not.
    /// <br>This property is a read-only property.
    /// <br>Note that the class {BaseConstraint} internally takes care of
    /// this property so that it is updated when constraints are
    /// added or removed from a {GanttModel}.</summary>
    [GanttProperty(false)]
    public bool IsInModel {
      get {
        return _inModel;
      }
    }

    /// <summary>
    /// The constraint source activity.
    /// <br>This property is a read-only property.</summary>
    public IActivity FromActivity {
      get {
        return _fromActivity;
      }
    }

    /// <summary>
    /// The constraint destination activity.
    /// <br>This property is a read-only property.</summary>
    public IActivity ToActivity {
      get {
        return _toActivity;
      }
    }

    /// <summary>The type of this constraint.<br>
    /// This property is a read-write property.</summary>
    public virtual ConstraintType Type {
      get {
        return GetConstraintType();
      }
      set {
        ConstraintType type = GetConstraintType();
        // Setting the same type is a no-op and raises no events.
        if (type == value) {
          return;
        }
        ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(this, "Type", value, type);
        OnConstraintChanging(e);
        if (e.Cancel) return;
        // The cast unboxes e.Value as a ConstraintType. A handler that replaces Value must keep it
        // a ConstraintType.
        SetConstraintType((ConstraintType)e.Value);
        OnConstraintChanged(e);
      }
    }
    /// <summary>The constraint info.<br>
    /// This property is a read-write property.</summary>
    [System.ComponentModel.DefaultValue("")]
    public virtual String Info {
      get {
        return GetInfo();
      }
      set {
        String info = GetInfo();
        // Null is not normalized here. Setting null on an empty info counts as a change.
        if (info == value) {
          return;
        }
        ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(this, "Info", value, info);
        OnConstraintChanging(e);
        if (e.Cancel) return;
        SetInfo((String)e.Value);
        OnConstraintChanged(e);
      }
    }

    /// <summary>Accesses to the constraint backuped properties properties.
    ///<br>This indexer simply call the
    /// GetCustomProperty and SetCustomProperty methods.</summary>
    ///<param name="name">Backuped constraint property name.</param>
		public object this[string name] {
      get {
        // Only names registered in the model's CustomConstraintProperties are accepted. Any other
        // name throws MissingMemberException.
        PropertyDescriptor propertyDescriptor = _model.CustomConstraintProperties[name];
        if (propertyDescriptor == null) {
          throw new System.MissingMemberException(GetType().Name, name);
        }
        return GetCustomProperty(name);
      }
      set {
        PropertyDescriptor propertyDescriptor = _model.CustomConstraintProperties[name];
        if (propertyDescriptor == null) {
          throw new System.MissingMemberException(GetType().Name, name);
        }
        object oldValue = GetCustomProperty(name);
        // A reference match or Equals counts as unchanged and returns without events. Null against
        // non-null is always a change.
        if (oldValue == value || (oldValue != null && value != null && oldValue.Equals(value))) {
          return;
        }
        ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(this, name, value, oldValue);
        OnConstraintChanging(e);
        if (e.Cancel) return;
        SetCustomProperty(name, e.Value);
        OnConstraintChanged(e);
      }
	  }

    AttributeCollection ICustomTypeDescriptor.GetAttributes() {
      return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
    }

    String ICustomTypeDescriptor.GetClassName() {
      return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
    }

    String ICustomTypeDescriptor.GetComponentName() {
      return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
    }

    TypeConverter ICustomTypeDescriptor.GetConverter() {
      return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
    }

    EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
      return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
    }

    PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
      return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
    }

    object ICustomTypeDescriptor.GetEditor(System.Type type) {
      return System.ComponentModel.TypeDescriptor.GetEditor(this, type, true);
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
      return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(System.Attribute[] attrs) {
      return System.ComponentModel.TypeDescriptor.GetEvents(this, attrs, true);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
      return ((ICustomTypeDescriptor)this).GetProperties(null);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(System.Attribute[] attrs) {
       // Descriptors come from the model, so custom constraint properties appear in the property
       // grid alongside the built-in ones.
       return ((IPropertyDescriptorProvider)_model).GetProperties(typeof(Data.IConstraint), this.GetType(), attrs);
    }

    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
      return this;
    }



    /// <summary>Overloads the ToString method.
    /// <br>Returns the string representation of this constraint, that is the
    /// source and destination activities and the constraint type.</summary>
	public override String ToString() {
      // The output shows the type from the stored value, for example "A -> B (EndToStart)". No lag
      // is shown.
      return FromActivity.ToString() + " -> " + ToActivity.ToString() + " (" + this.GetConstraintType().ToString() + ")";
	}

    /// <summary>Sets whether this constraint is in a model or not. internal usage only.</summary>
    ///<param name="value">Whether this constraint is in a model or not.</param>
    internal void SetInModel(bool value) {
      _inModel = value;
    }

    /// <summary>Called when a constraint is about to change.
    ///<p>This method calls the OnConstraintsChanging method
    /// of the model this constraint belongs to.
    /// The argument of this virtual method is a
    /// ILOG.Gantt.Data.ConstraintsChangeEventArgs
    /// instance describing the constraint change.</p>
    /// This method is automatically called when one or several properties
    /// of this instance are about to be modified.
    /// It supports cancellation of the modification in which case
    /// the Cancel property of the ConstraintsChangeEventArgs argument
    /// of the method must be set to true.</summary>
    ///<param name="e">Change constraints event argument.</param>
    ///<see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    protected virtual void OnConstraintChanging(ConstraintsChangeEventArgs e) {
      // While the constraint is outside a model, changes are neither notified nor cancellable.
      if (IsInModel) {
        _model.OnConstraintsChanging(e);
      }
    }

    /// <summary>
    /// Notifies the GanttModel that this constraint has changed by calling its
    /// OnConstraintsChanged method.<br>
    /// This method calls the OnConstraintsChanged method
    /// of the BaseGanttModel class.
    /// The argument of the OnConstraintsChanged method is a
    /// ILOG.Gantt.Data.ConstraintsChangeEventArgs
    /// instance describing the constraints change.<br>
    /// This method is automatically called when one or several properties
    /// of this instance have been modified.</summary>
    ///<param name="e">Change constraints event argument.</param>
    /// <seealso cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    /// <seealso cref="ILOG.Gantt.Data.ConstraintsChangeEventArgs"/>
    protected virtual void OnConstraintChanged(ConstraintsChangeEventArgs e) {
      // This has the same guard as the Changing notification, so the two calls are always
      // forwarded or skipped together.
      if (IsInModel) {
        _model.OnConstraintsChanged(e);
      }
    }

  }

}
