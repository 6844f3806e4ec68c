namespace ILOG.Views.Gantt.Data {
  using System;
  using System.Drawing.Design;

  /// <summary>Provides data when a constraint model changes.</summary>
  /// <remarks>
  /// <para>An event handler can use this class to obtain information about what actually
  /// changed in a constraint model.</para>
  /// <para>The changes can be of several types, specified by the
  /// <see cref="ConstraintsChangeEventArgs.Action"/>
  /// property. The properties of the event argument describe those changes as follows:
  /// <list type="table">
  /// <listheader><term><b>Event Argument Property</b></term><description>Meaning</description></listheader>
  /// <item><term><see cref="ConstraintsChangeEventArgs.Constraint"/></term>
  /// <description>
  /// <para>The first constraint involved in the change. This property returns the
  /// same value whatever the action.</para></description>
  /// </item>
  /// <item><term><see cref="ConstraintsChangeEventArgs.Constraints"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ConstraintsChangeEventArgs.Action"/>
  /// returns <see cref="ConstraintsAction.Insert"/>, or
  /// or <see cref="ConstraintsAction.Remove"/>.)
  /// If the action is an insert or a remove, the array containing the constraints that
  /// were inserted in the model, or that were removed from the model. </para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ConstraintsChangeEventArgs.Property"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ConstraintsChangeEventArgs.Action"/>
  /// returns <see cref="ConstraintsAction.PropertyChange"/>.)
  /// If the action  is a change of property, the name of the property that
  /// was modified.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ConstraintsChangeEventArgs.Value"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ConstraintsChangeEventArgs.Action"/>
  /// returns <see cref="ConstraintsAction.PropertyChange"/>.)
  /// If the action  is a change of property, the new value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ConstraintsChangeEventArgs.OldValue"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ConstraintsChangeEventArgs.Action"/>
  /// returns <see cref="ConstraintsAction.PropertyChange"/>.)
  /// If the action  is a change of property, the old value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// </list>
  /// </para>
  /// </remarks>
  public class ConstraintsChangeEventArgs : EventArgs {

    #region Creators

    /// <summary>Creates a <c>ConstraintsChangeEventArgs</c> instance that represents a
    /// <see cref="ConstraintsAction.Reset"/> event.</summary>
    public ConstraintsChangeEventArgs() {
      // _constraints stays null for a reset, so Constraint returns null and Constraints returns
      // null.
      _action = ConstraintsAction.Reset;
    }

    /// <summary>Creates a <c>ConstraintsChangeEventArgs</c> instance for a change
    /// of a single constraint.</summary>
    /// <param name="constraint">The constraint that changed.</param>
    /// <param name="action">The kind of constraint change.</param> 
    public ConstraintsChangeEventArgs(IConstraint constraint, ConstraintsAction action) {
      // A single constraint is wrapped in a one-element array, so Constraint and Constraints stay
      // consistent.
      _constraints = new IConstraint[] {constraint};
      _action = action;
      _property = null;
      _value = null;
    }

    /// <summary>Creates a <c>ConstraintsChangeEventArgs</c> instance that does correspond
    /// to the modification of a property (e.g. <see cref="ConstraintsAction.PropertyChange"/>).</summary>
    /// <param name="constraint">The constraint that changed.</param>
    /// <param name="propertyName">The property that was changed.</param>
    /// <param name="value">The new value of the changed property.</param>
    /// <param name="oldValue">The old value of the changed property.</param>
    public ConstraintsChangeEventArgs(IConstraint constraint, string propertyName,
                                   object value, object oldValue) {
      _constraints = new IConstraint[] {constraint};
      _action = ConstraintsAction.PropertyChange;
      this._property = propertyName;
      this._value = value;
      this._oldValue = oldValue;
    }


    /// <summary>Creates a <c>ConstraintsChangeEventArgs</c> instance that
    /// represents constraint removal (<see cref="ConstraintsAction.Remove"/>), insertion
    /// (<see cref="ConstraintsAction.Insert"/>), or reset
    /// (<see cref="ConstraintsAction.Reset"/>) event.</summary>
    /// <param name="constraints">The array of constraints involved by the action.</param>
    /// <param name="action">The nature of the event.</param>
    public ConstraintsChangeEventArgs(IConstraint[] constraints, ConstraintsAction action) {
      // The array is stored as is, not copied. Constraint reads element 0 and throws on an empty
      // array.
      _constraints = constraints;
      _action = action;
      _property = null;
      _value = null;
    }


    #endregion

    #region  Properties

    /// <summary>
    /// Returns the constraint involved in the event. 
    /// </summary>
    public IConstraint Constraint {
      get {
        // Guards the reset case, where no constraint array was set.
        if(_constraints == null) {
          return null;
        }
        return _constraints[0];
      }
    }

    /// <summary>
    /// Returns the constraints involved in the event. 
    /// </summary>
    public IConstraint[] Constraints {
      get {
        return _constraints;
      }
    }

    ConstraintsAction _action;
    /// <summary>Returns the nature of the event.</summary>
    public ConstraintsAction Action {
      get {
        return _action;
      }
    }

    string _property;
    /// <summary>Returns the name of the property that was changed.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ConstraintsAction.PropertyChange"/>. Accessors provides read-only values.</remarks>
    public string Property {
      get {
        return _property;
      }
    }

    object _value;
    /// <summary>Returns the new value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ConstraintsAction.PropertyChange"/>.</remarks>
    public object Value {
      get {
        return _value;
      }
      set {
        _value = value;
      }
    }

    object _oldValue;
    /// <summary>Returns the old value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ConstraintsAction.PropertyChange"/>.</remarks>
    public object OldValue {
      get {
        return _oldValue;
      }
    }

    #endregion

    #region Variables

    IConstraint[] _constraints;

    #endregion

    #region Read/Write

    bool _cancel = false;
    /// <summary>Specifies if the constraint change may occur or not.</summary>
    /// <remarks>
    /// This property must be set in the events
    /// <see cref="IGanttModel.ConstraintsChanging"/>,
    /// <see cref="IGanttModel.PropertyChanging"/>,
    /// and <see cref="IGanttModel.ActivitiesChanging"/> associated with
    /// creation operations. By
    /// settings to that new value, the gantt model will automatically set all affected
    /// changed constraints to their original values.
    /// </remarks>
    public bool Cancel {
      get {
        return _cancel;
      }
      set {
        _cancel = value;
      }
    }


    bool _synthetic = false;
    /// <summary>
    /// Specifies whether the event is synthetic or not.
    /// </summary>
    /// <remarks>
    /// Internal. When the event is synthetic, the gantt interactive features will not
    /// perform any recording for this event.
    /// </remarks>
    public bool Synthetic {
      get {
        return _synthetic;
      }
      set {
        _synthetic = value;
      }
    }

    #endregion
  }
}
