using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;

namespace ILOG.Views.Gantt.Data {

    /// <summary>This class is the base class used to create implementations
    /// of the <code>IResource</code> interface.</summary>
    public abstract class BaseResource : IResource, INamedIndexerProvider, ICustomTypeDescriptor {

        /// <summary>The model this instance belongs to.</summary>
        BaseGanttModel _model;
        /// <summary>The parent of this instance, as returned by the
        /// Parent property.</summary>
        BaseResource _parent;
        /// <summary>All resources that are children of this resource.</summary>
        BaseResourceCollection _resources;
        /// <summary>All activities that are reserved to that resource.</summary>
        BaseReadOnlyReservationCollection _reservations;

        /// <summary>Sets the name of this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="name">The name.</param>
        protected abstract void SetName(string name);
        /// <summary>Gets the name of this resource.
        /// This protected abstract method must be implemented.</summary>
        protected abstract string GetName();
        /// <summary>Sets the identifier of this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="id">The identifier.</param>
        protected abstract void SetID(string id);
        /// <summary>Gets the identifier of this resource.
        /// This protected abstract method must be implemented.</summary>
        protected abstract string GetID();
        /// <summary>Sets the info on this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="info">The info.</param>
        protected abstract void SetInfo(string info);
        /// <summary>Gets the info on this resource.
        /// This protected abstract method must be implemented.</summary>
        protected abstract string GetInfo();
        /// <summary>Sets the max units of this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="maxUnits">The max units of this resource.</param>
        protected abstract void SetMaxUnits(float maxUnits);
        /// <summary>Gets the max units of this resource.
        /// This protected abstract method must be implemented.</summary>
        protected abstract float GetMaxUnits();
        /// <summary>Gets a custom property of this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="name">The name of the property.</param>
        /// <returns>The value of the property.</returns>
        protected abstract object GetCustomProperty(string name);
        /// <summary>Sets a custom property of this resource.
        /// This protected abstract method must be implemented.</summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value to set for the property.</param>
        protected abstract void SetCustomProperty(string name, object value);

        /// <summary>
        /// Starts false; only SetInModel changes it. While false, change notifications are not
        /// forwarded to the model, so edits to a resource not yet in a model cannot be cancelled by
        /// it.
        /// </summary>
        bool _isInModel = false;


        //
        // Constructor.
        //

        /// <summary>Initializes a new instance of this class.</summary>
        /// <exception cref="System.ArgumentNullException">If any of the arguments
        /// is null.</exception>
        /// <param name="model">The model this resource belongs to.</param>
        protected internal BaseResource(BaseGanttModel model) {
            // The model is required at construction because the indexer, the type descriptor and
            // the change notifications all read _model without a null check.
            if (model == null) {
                throw new System.ArgumentNullException("model", "The model of a resource cannot be null !");
            }
            _model = model;
            // The child collection is created with this resource as its owner, so it exists before
            // the resource is added to any model and ChildResources is never null.
            _resources = new BaseResourceCollection(this);
            // Reservations start empty. This collection only receives entries through its internal
            // add and remove methods, so callers see it as read-only.
            _reservations = new BaseReadOnlyReservationCollection();
        }


        //
        // The IResource interface.
        //

        /// <summary>The model this resource belongs to.
        /// <br>This property is a read-only property.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to query the model this
        /// resource belongs to.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        [GanttProperty(false)]
        public IGanttModel GanttModel {
            get {
                return _model;
            }
        }

        /// <summary>Indicates whether this resource is in a <code>GanttModel</code>
        /// or not.
        /// <br>This property is a read-only property.
        /// <br>Note that the class {BaseResource} internally takes care of
        /// this property so that it is updated when resources are
        /// added or removed from a {GanttModel}.</summary>
        [GanttProperty(false)]
        public bool IsInModel {
            get {
                return _isInModel;
            }
        }

        /// <summary>The ID of this resource.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to display and query the ID
        /// of this resource.
        /// <br>It may be displayed in a cell of the table part of a Gantt chart,
        /// for example.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        public string ID {
            get {
                return GetID();
            }
            set {
                // The setter compares with the stored value first. Assigning the same ID raises no
                // events, so listeners never see a no-op change.
                string id = GetID();
                if (id == value) {
                    return;
                }
                // The event carries the new value and then the old one. A Changing handler may
                // replace Value, which is why SetID stores e.Value rather than value.
                ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(this, "ID", value, id);
                OnResourceChanging(e);
                // A cancelled change stops before SetID, so the stored ID stays as it was and no
                // Changed event is raised.
                if (e.Cancel) return;
                SetID((string)e.Value);
                OnResourceChanged(e);
            }
        }

        /// <summary>The name of this resource.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to display and query the
        /// name of this resource.
        /// <br>It may be displayed in a cell of the table part of a Gantt chart,
        /// for example.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        [System.ComponentModel.DefaultValue("")]
        public virtual string Name {
            get {
                return GetName();
            }
            set {
                // Null is turned into an empty string before the comparison. Setting null when the
                // name is already empty is therefore a no-op, and this matches the DefaultValue of
                // "".
                if (value == null) {
                    value = String.Empty;
                }
                string name = GetName();
                if (name == value) {
                    return;
                }
                ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(this, "Name", value, name);
                OnResourceChanging(e);
                if (e.Cancel) return;
                // The value stored is e.Value, which a Changing handler may have replaced. The
                // cast fails if a handler puts a non-string into Value.
                SetName((string)e.Value);
                OnResourceChanged(e);
            }
        }

        /// <summary>The info of this resource.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to display and query the
        /// info of this resource.
        /// <br>It may be displayed in a cell of the table part of a Gantt chart,
        /// for example.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        [System.ComponentModel.DefaultValue("")]
        public virtual string Info {
            get {
                return GetInfo();
            }
            set {
                // Unlike Name, null is not normalized here. Setting null on an empty Info counts
                // as a change and raises events.
                string info = GetInfo();
                if (info == value) {
                    return;
                }
                ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(this, "Info", value, info);
                OnResourceChanging(e);
                if (e.Cancel) return;
                SetInfo((string)e.Value);
                OnResourceChanged(e);
            }
        }


        /// <summary>The max units of this resource.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to display and query the
        /// max units of this resource.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        [System.ComponentModel.DefaultValue(1.0f)]
        public virtual float MaxUnits {
            get {
                return GetMaxUnits();
            }
            set {
                float maxUnits = GetMaxUnits();
                // This is an exact float equality check. Any difference, however small, is treated
                // as a change and notified.
                if (maxUnits == value) {
                    return;
                }
                ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(this, "MaxUnits", value, maxUnits);
                OnResourceChanging(e);
                if (e.Cancel) return;
                // The cast unboxes e.Value as a float. A handler that replaces Value with another
                // numeric type, such as a double, makes this throw InvalidCastException.
                SetMaxUnits((float)e.Value);
                OnResourceChanged(e);
            }
        }

        /// <summary>The parent of this resource.
        /// None if this resource is a top level resource.
        /// <br>This property is a read-only property.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to query the parent
        /// of this resource.</summary>
        /// <see cref="ILOG.Views.Gantt.IResource#ChildResources"/>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        public IResource Parent {
            get {
                return _parent;
            }
        }

        /// <summary>The resources that are the children of this resource,
        /// in a <code>ILOG.Views.Gantt.IResourceCollection</code>.
        /// <br>The children of a resource are resources that belong to a
        /// model too and are displayed as children of this resource in the
        /// gantt sheet.
        /// <br>This property is a read-only property.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to query the resources that
        /// are children of this resource.</summary>
        /// <see cref="ILOG.Views.Gantt.IResource#Parent"/>
        /// <see cref="ILOG.Views.Gantt.IResourceCollection"/>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        public IResourceCollection ChildResources {
            get {
                return _resources;
            }
        }

        /// <summary>All the reservations to this resource, in a
        /// <code>System.Collections.ICollection</code>.
        /// <br>This property is a read-only property.
        /// <br>This property is used by objects that implement the
        /// <code>IGanttSheet</code> interface to query the activities
        /// reserved to this resource.
        /// <br>To get the reservations between a date interval,
        /// use the <code>GetReservations</code> method.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        /// <see cref="ILOG.Views.Gantt.IResource#GetReservations(DateTimeInterval)"/>
        public System.Collections.ICollection Reservations {
            get {
                return _reservations;
            }
        }

        /// <summary>Gets all the reservation for this resource for the specified interval
        /// of times.
        /// <br>This method is used by objects that implement the <code>IGanttSheet</code> 
        /// interface to query the reservations for this resource in a chart
        /// view.</summary>
        /// <see cref="ILOG.Views.Gantt.IGanttSheet"/>
        /// <param name="interval">Date interval.</param>
        public System.Collections.ICollection GetReservations(DateTimeInterval interval) {
            BaseReadOnlyReservationCollection res = new BaseReadOnlyReservationCollection();
            // This is a linear scan over every reservation of the resource. The result is a new
            // collection on each call, so later changes to the resource do not show up in it.
            foreach (BaseReservation reservation in _reservations) {
                // This keeps reservations whose activity interval overlaps the requested one.
                // Whether touching endpoints count as an overlap is decided by
                // DateTimeInterval.Overlaps.
                if (reservation.Activity.TimeInterval.Overlaps(interval)) {
                    res.OnReservationAdded(reservation);
                }
            }
            return res;
        }

        /// <summary>Generic access to the properties of this resource.
        /// <br>This indexer is used by the property grid contained in a Gantt chart
        /// control to edit the properties of a resource.
        /// <br>The Gantt chart control relies on the <code>GetCustomProperty</code>
        /// and <code>SetCustomProperty</code> methods to implement this
        /// indexer.</summary>
        /// <param name="name">Name of property.</param>
        public object this[string name] {
            get {
                // Only property names registered in the model's CustomResourceProperties are
                // accepted. Any other name throws MissingMemberException before the subclass
                // storage is touched.
                PropertyDescriptor propertyDescriptor = _model.CustomResourceProperties[name];
                if (propertyDescriptor == null) {
                    throw new System.MissingMemberException(GetType().Name, name);
                }
                return GetCustomProperty(name);
            }
            set {
                PropertyDescriptor propertyDescriptor = _model.CustomResourceProperties[name];
                if (propertyDescriptor == null) {
                    throw new System.MissingMemberException(GetType().Name, name);
                }
                object oldValue = GetCustomProperty(name);
                // A reference match or Equals counts as unchanged and returns without events. Null
                // against non-null is always a change.
                if (oldValue == value || (oldValue != null && value != null && oldValue.Equals(value))) {
                    return;
                }
                ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(this, name, value, oldValue);
                OnResourceChanging(e);
                if (e.Cancel) return;
                // The new value is stored after the Changing handlers have run, so a handler may
                // have replaced it through e.Value.
                SetCustomProperty(name, e.Value);
                OnResourceChanged(e);
            }
        }


        //
        // The ICustomTypeDescriptor interface.
        //

        AttributeCollection ICustomTypeDescriptor.GetAttributes() {
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName() {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName() {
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
            // Property lists come from the model rather than from reflection on this type. This is
            // how the model's custom resource properties appear in the property grid.
            return ((IPropertyDescriptorProvider)_model).GetProperties(typeof(Data.IResource), GetType(), attrs);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
            // The resource itself owns every descriptor, including custom ones, so property
            // editors read and write through this object.
            return this;
        }

        /// <summary>Sets the parent of this instance. For internal usage only.</summary>
        internal void SetParent(BaseResource parent) {
            // Internal only. Callers must keep this consistent with the parent's ChildResources
            // collection, because this method updates only the back-reference.
            _parent = parent;
        }

        /// <summary>Indicates whether this object belongs to a ganttmodel. For internal usage only.</summary>
        internal void SetInModel(bool value) {
            // Called by the model as the resource is added or removed. It decides whether change
            // notifications reach the model.
            _isInModel = value;
        }

        /// <summary>The string representation of this resource is
        /// computed from the <code>Name</code> and the <code>ID</code>
        /// of this resource.</summary>
        public override string ToString() {
            string resourceName = Name;
            // An empty or null name falls back to the ID, so a resource with no name still shows a
            // label.
            if (resourceName == null || resourceName.Length == 0) {
                return ID;
            }
            return Name;
        }

        /// <summary>Called when a resource is about to change.
        ///
        /// <p> This method calls the <code>OnResourcesChanging</code> method
        /// of the model this resource belongs to.
        /// The argument of this virtual method is a
        /// <code>ILOG.Views.Gantt.ResourcesChangeEventArgs</code> instance
        /// describing the resource change.</p> 
        ///
        /// <p> This method is automatically called when one or several
        /// properties of this instance are about to be modified.
        /// It supports cancellation of the modification in which case the
        /// <code>Cancel</code> property of the
        /// <code>ResourcesChangeEventArgs</code> argument of the method
        /// must be set to true.</p> 
        /// <see cref="ILOG.Views.Gantt.ResourcesChangeEventArgs"/>
        /// <see cref="BaseResource#OnResourceChanged_2(ResourcesChangeEventArgs)"/>
        /// <see cref="BaseGanttModel#OnResourcesChanging_2(ResourcesChangeEventArgs)"/></summary>
        protected virtual void OnResourceChanging(ResourcesChangeEventArgs e) {
            // Notifications are forwarded only while the resource is in a model. Outside a model
            // nothing can set Cancel, so every change goes through.
            if (IsInModel) {
                _model.OnResourcesChanging(e);
            }
        }

        /// <summary>Called when the properties of this resource have changed.
        ///
        /// <p> This method calls the <code>OnResourcesChanged</code> method
        /// of the model this resource belongs to.
        /// The argument of this virtual method is a
        /// <code>ILOG.Views.Gantt.ResourcesChangeEventArgs</code> instance
        /// describing the resource change.</p> 
        ///
        /// <p> This method is automatically called when one or several
        /// properties of this instance have been modified.</p> 
        /// <see cref="BaseResource#OnResourceChanging_2(ResourcesChangeEventArgs)"/>
        /// <see cref="BaseGanttModel#OnResourceChanged_2(ResourcesChangeEventArgs)"/>
        /// <see cref="ILOG.Gantt.ResourcesChangeEventArgs"/></summary>
        protected virtual void OnResourceChanged(ResourcesChangeEventArgs e) {
            // This has the same guard as the Changing notification, so a Changing and a Changed
            // call are always either both forwarded or both skipped.
            if (IsInModel) {
                _model.OnResourcesChanged(e);
            }
        }

    }

}
