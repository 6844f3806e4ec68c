// Stand-in for the ILOG Gantt BaseReservation (missing from the partial source of
// ILOG.Views.Gantt), written from its callers: SimpleReservation derives from it and supplies
// the storage (Get/SetInfo, Get/SetUnits, Get/SetCustomProperty); BaseGanttModel marks it in or
// out of the model with SetInModel and checks and follows its Resource changes through
// OnReservationsChanging/Changed with the "Resource" property. Shaped like BaseConstraint.
using System;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Data
{
    public abstract class BaseReservation : IReservation, INamedIndexerProvider, ICustomTypeDescriptor
    {
        protected abstract string GetInfo();
        protected abstract void SetInfo(string info);

        protected abstract float GetUnits();
        protected abstract void SetUnits(float units);

        protected abstract object GetCustomProperty(string name);
        protected abstract void SetCustomProperty(string name, object value);

        BaseGanttModel _model = null;
        BaseActivity _activity = null;
        IResource _resource = null;
        bool _inModel = false;

        /// <summary>
        /// A reservation may be made without a resource; the activity is required.
        /// </summary>
        protected internal BaseReservation(BaseGanttModel model, BaseActivity activity, BaseResource resource)
        {
            if (model == null)
                throw new ArgumentNullException("model", "The model of a reservation cannot be null !");
            if (activity == null)
                throw new ArgumentNullException("activity", "The activity of the reservation cannot be null !");
            if (activity.GanttModel != model)
                throw new ArgumentException("The activity of the reservation is not part of the model !", "activity");
            if (resource != null && resource.GanttModel != model)
                throw new ArgumentException("The resource of the reservation is not part of the model !", "resource");
            _model = model;
            _activity = activity;
            _resource = resource;
        }

        [GanttProperty(false)]
        public IGanttModel GanttModel
        {
            get { return _model; }
        }

        [GanttProperty(false)]
        public bool IsInModel
        {
            get { return _inModel; }
        }

        public IActivity Activity
        {
            get { return _activity; }
        }

        public virtual IResource Resource
        {
            get { return _resource; }
            set
            {
                if (_resource == value)
                    return;
                ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(this, "Resource", value, _resource);
                OnReservationChanging(e);
                if (e.Cancel) return;
                _resource = (IResource)e.Value;
                OnReservationChanged(e);
            }
        }

        [DefaultValue("")]
        public virtual string Info
        {
            get { return GetInfo(); }
            set
            {
                string info = GetInfo();
                if (info == value)
                    return;
                ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(this, "Info", value, info);
                OnReservationChanging(e);
                if (e.Cancel) return;
                SetInfo((string)e.Value);
                OnReservationChanged(e);
            }
        }

        [DefaultValue(1f)]
        public virtual float Units
        {
            get { return GetUnits(); }
            set
            {
                float units = GetUnits();
                if (units == value)
                    return;
                ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(this, "Units", value, units);
                OnReservationChanging(e);
                if (e.Cancel) return;
                SetUnits(Convert.ToSingle(e.Value));
                OnReservationChanged(e);
            }
        }

        public object this[string name]
        {
            get
            {
                if (_model.CustomReservationProperties[name] == null)
                    throw new MissingMemberException(GetType().Name, name);
                return GetCustomProperty(name);
            }
            set
            {
                if (_model.CustomReservationProperties[name] == null)
                    throw new MissingMemberException(GetType().Name, name);
                object oldValue = GetCustomProperty(name);
                if (oldValue == value || (oldValue != null && value != null && oldValue.Equals(value)))
                    return;
                ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(this, name, value, oldValue);
                OnReservationChanging(e);
                if (e.Cancel) return;
                SetCustomProperty(name, e.Value);
                OnReservationChanged(e);
            }
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        object ICustomTypeDescriptor.GetEditor(Type type) { return TypeDescriptor.GetEditor(this, type, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attrs) { return TypeDescriptor.GetEvents(this, attrs, true); }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(null); }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attrs)
        {
            return ((IPropertyDescriptorProvider)_model).GetProperties(typeof(IReservation), GetType(), attrs);
        }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        public override string ToString()
        {
            return Activity.ToString() + " -> " + (Resource != null ? Resource.ToString() : "");
        }

        internal void SetInModel(bool value)
        {
            _inModel = value;
        }

        protected virtual void OnReservationChanging(ReservationsChangeEventArgs e)
        {
            if (IsInModel)
                _model.OnReservationsChanging(e);
        }

        protected virtual void OnReservationChanged(ReservationsChangeEventArgs e)
        {
            if (IsInModel)
                _model.OnReservationsChanged(e);
        }
    }
}
