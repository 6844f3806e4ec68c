using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;

using ILOG.Views;
using ILOG.Views.Util;
using ILOG.Views.Util.Collections;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    ///   Base class for activities.
    /// </summary>
    /// 
    /// <remarks>
    /// <para> 
    ///   A <code>BaseActivity</code> defines an activity, private to a model.
    ///   If all the activities are part of the same model, it is possible to set
    ///   up dependencies between activities (see the <code>IConstraint</code> interface for more information about dependency).
    /// </para>
    /// 
    /// <para>
    ///   In a Gantt model, activities are described by the data variables that make up the model,
    ///   and by the dependencies between activities that are defined as constraints. In this case
    ///   the constraints are not directly stored in the activity object themselves.
    /// </para>
    /// 
    /// <para>
    ///   Activities are created using the <code>NewActivity</code> method of the <code>BaseGanttModel</code>.
    /// </para>
    /// 
    /// <para>
    ///   Each activity in a model has a unique ID (included in the set of the activity properties). 
    ///   The ID cannot be set by the user, and is assigned automatically. The purpose of having and an ID
    ///   is to identify the activity unambiguously.
    /// </para>
    /// 
    /// <para>
    ///   The <code>BaseActivity</code> class is an abstract base class. You must create derived classes to use it.
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="ILOG.Views.Gantt.Data.BaseGanttModel"/>
    /// <seealso cref="ILOG.Views.Gantt.Data.BaseConstraint"/>
    public abstract class BaseActivity
        : IActivity, INamedIndexerProvider, ICustomTypeDescriptor
    {
        /// <summary>
        /// The model is fixed at construction and never null; every change event of this activity
        /// is routed through it.
        /// </summary>
        BaseGanttModel _model = null;
        BaseActivity _parent = null;

        /// <summary>
        /// True while the end user drags the activity; milestone updates are suspended and a
        /// synthetic TimeInterval event is raised when it returns to false.
        /// </summary>
        bool _adjusting = false;
        /// <summary>
        /// Interval the activity had before it became a summary, restored when it stops being one.
        /// </summary>
        DateTimeInterval _oldInterval;

        BaseActivityCollection _activities;
        BaseReadOnlyReservationCollection _reservations;
        BaseReadOnlyConstraintCollection _fromConstraints;
        BaseReadOnlyConstraintCollection _toConstraints;

        /// <summary>
        /// Captured when Adjusting turns true, so the closing synthetic event can report the whole
        /// drag as one change from this value.
        /// </summary>
        DateTimeInterval _timeIntervalBeforeAdjusting;

        /// <summary>
        /// Until the model sets this, property changes still apply but raise no model events.
        /// </summary>
        bool _isInModel = false;
        /// <summary>
        /// Last summary state seen; comparing IsSummary against it is how a switch into or out of
        /// summary mode is detected after any change.
        /// </summary>
        bool _oldSummary = false;

        /// <summary>
        /// internal constructor. Used by BaseGanttModel only. BaseActivities are
        ///   created through the NewActivity and NewDependency methods of the model.
        /// </summary>        
        protected internal BaseActivity(BaseGanttModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model", "The model of an activity cannot be null !");
            }
            // Collections are created here so they are never null, even for an activity not yet
            // added to the model.
            _model = model;
            _oldInterval = DateTimeInterval.Empty;
            _activities = new BaseActivityCollection(this);
            _reservations = new BaseReadOnlyReservationCollection();
            _fromConstraints = new BaseReadOnlyConstraintCollection();
            _toConstraints = new BaseReadOnlyConstraintCollection();
        }

        /// <summary>
        /// Gets the model containing this activity.
        /// </summary>
        [GanttProperty(false)]
        public IGanttModel GanttModel
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// Indicates if the activity is in the Gantt model. 
        /// </summary>
        [GanttProperty(false)]
        public bool IsInModel
        {
            get
            {
                return _isInModel;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier of the activity in the Gantt model.
        /// </summary>
        public string ID
        {
            get
            {
                return GetID();
            }
            set
            {
                string oldValue = GetID();
                // Every setter follows the same pattern: skip no-op changes, raise the cancellable
                // Changing event, store the possibly replaced value from the event args, then
                // raise Changed.
                if (oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "ID", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                // The value stored is the one left in the event args, so a Changing handler can
                // substitute it.
                SetID((string)asChange.Value);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// Indicates if the activity is a Summary activity.
        /// </summary>
        /// 
        /// <remarks>
        /// <para>
        ///   This property returns <code>True</code> if the property AllowSummary is <code>True</code>
        ///      and if the activity has at least one child activity.
        /// </para>
        /// 
        /// <para>
        ///   If a Summary activity has only one child activity, its <code>TimeInterval</code>,
        ///   <code>StartTime</code> and <code>EndTime</code> properties return the same as the
        ///   child activity. The <code>Duration</code> property returns the duration of the
        ///   summary activity which is the duration of its time interval, thus maybe different 
        ///   from the child activity duration.
        /// </para>
        /// </remarks>
        public virtual bool IsSummary
        {
            get
            {
                // A summary needs both the flag and at least one child; removing the last child
                // turns the activity back into a plain one.
                return AllowSummary && ChildActivities.Count != 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this activity is a milestone.
        /// </summary>        
        [DefaultValue(false)]
        public virtual bool Milestone
        {
            get
            {
                return GetMilestone();
            }
            set
            {
                bool oldValue = GetMilestone();
                if (oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "Milestone", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetMilestone((bool)asChange.Value);
                OnActivityChanged(asChange);
            }
        }


        /// <summary>
        /// Indicates that the activity is being adjusted interactively.
        /// </summary>
        ///
        /// <remarks>
        /// When an activity is being adjusted (TimeInterval changed from an interactive
        /// edition by the end-user), the rendering of the activity is changed. Constraints of
        /// the activity are not redrawn as long as the activity is adjusted. The activity
        /// returns a time interval that starts when the end user modifies the graphical 
        /// representation of the activity and ends when the adjusting is done, even if it is 
        /// canceled by the end-user. Activities that constrain this activity are redrawn as
        /// well. The end of the change is notified by firing a <code>ActivitiesChangeEventArgs</code>
        /// with a property value being the activity itself (<code>Adjusting</code>) and 
        /// a new value <code>False</code>.<p>
        /// </remarks>
        [GanttProperty(false)]
        public virtual bool Adjusting
        {
            get
            {
                return _adjusting;
            }
            set
            {
                bool oldValue = Adjusting;
                if (oldValue == value) return;

                // The pre-drag interval must be captured before the event is raised, while
                // TimeInterval still holds it.
                if (value)
                {
                    _timeIntervalBeforeAdjusting = TimeInterval;
                }

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "Adjusting", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                // Stores the value from the event args, not the requested one, so a handler may
                // alter it.
                _adjusting = (bool)asChange.Value;
                OnActivityChanged(asChange);

                // This tests the requested value, not the stored one: it runs when false was asked
                // for, even if a handler substituted another value.
                if (!value)
                {
                    DateTimeInterval interval = TimeInterval;
                    asChange =
                        new ActivitiesChangeEventArgs(this, "TimeInterval", interval, _timeIntervalBeforeAdjusting);
                    // Synthetic because the interval was already applied during the drag; this
                    // event only reports its net change, from the pre-drag interval to the current
                    // one, and cannot be cancelled.
                    asChange.Synthetic = true;
                    OnActivityChanging(asChange);
                    OnActivityChanged(asChange);
                }
            }
        }

        /// <summary>
        /// Gets or sets the time interval of the activity.
        /// </summary>        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [GanttProperty(false)]
        public virtual DateTimeInterval TimeInterval
        {
            get
            {
                return GetTimeInterval();
            }
            set
            {
                DateTimeInterval oldValue = GetTimeInterval();

                // A summary's interval is computed from its children, so direct assignment is
                // silently ignored.
                if (IsSummary || oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "TimeInterval", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetTimeInterval((DateTimeInterval)asChange.Value);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// Indicates if the time interval can be modified in this activity.
        /// </summary>        
        public bool IsTimeIntervalReadOnly()
        {
            return IsSummary;
        }

        /// <summary>
        /// Gets or sets the start of the time interval of the activity.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public virtual DateTime StartTime
        {
            get
            {
                return GetTimeInterval().Start;
            }
            set
            {
                DateTimeInterval interval = GetTimeInterval();

                if (IsSummary || interval.Start == value) return;

                // Moves the activity while keeping its duration; e.g. start 9:00 with 2h becomes
                // 10:00 to 12:00 when set to 10:00.
                TimeInterval = new DateTimeInterval(value, interval.Duration);
            }
        }

        /// <summary>
        /// Indicates if the time interval can be modified in this activity.
        /// </summary>              
        public bool IsStartTimeReadOnly()
        {
            return IsSummary;
        }

        /// <summary>
        /// Gets or sets the end of the time interval of the activity.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime EndTime
        {
            get
            {
                return GetTimeInterval().End;
            }
            set
            {
                DateTimeInterval interval = GetTimeInterval();

                if (IsSummary || interval.End == value) return;

                // An end at or after the start changes the duration; an earlier end shifts the
                // whole activity so it ends there with the same duration.
                if (value >= interval.Start)
                {
                    Duration = value - interval.Start;
                }
                else
                {
                    // E.g. 9:00 to 11:00 with end set to 8:00 becomes 6:00 to 8:00.
                    StartTime = value - interval.Duration;
                }
            }
        }

        /// <summary>
        /// Indicates if the time interval can be modified in this activity.
        /// </summary>     
        public bool IsEndTimeReadOnly()
        {
            return IsSummary;
        }

        /// <summary>
        /// Gets or sets the duration of the time interval of the activity.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public virtual TimeSpan Duration
        {
            get
            {
                return GetTimeInterval().Duration;
            }
            set
            {
                DateTimeInterval interval = GetTimeInterval();
                TimeSpan oldDuration = interval.Duration;

                // The event reports Duration, not TimeInterval; CheckMilestone handles both names.
                if (IsSummary || oldDuration == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "Duration", value, oldDuration);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;

                // Only the duration changes; the start is kept.
                interval.Duration = (TimeSpan)asChange.Value;
                SetTimeInterval(interval);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// Indicates if the time interval can be modified in this activity.
        /// </summary>             
        public bool IsDurationReadOnly()
        {
            return IsSummary;
        }


        /// <summary>
        /// Gets or sets the name of the activity.
        /// </summary>        
        [DefaultValue("")]
        public virtual string Name
        {
            get
            {
                return GetName();
            }
            set
            {
                // Null is stored as empty so that ToString can fall back to the ID.
                if (value == null) value = string.Empty;
                string oldValue = GetName();
                if (oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "Name", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetName((string)asChange.Value);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// Gets or sets some information concerning the activity.
        /// </summary>        
        [DefaultValue("")]
        public virtual string Info
        {
            get
            {
                return GetInfo();
            }
            set
            {
                string oldValue = GetInfo();
                if (oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "Info", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;

                SetInfo((string)asChange.Value);
                OnActivityChanged(asChange);
            }
        }


        /// <summary>
        /// Gets or sets the percentage of completion of the activity.
        /// </summary>         
        [DefaultValue(0f)]
        [TypeConverter(typeof(FloatPercentConverter))]
        public virtual float WorkComplete
        {
            get
            {
                return GetWorkComplete();
            }
            set
            {
                float oldValue = GetWorkComplete();
                if (oldValue == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "WorkComplete", value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetWorkComplete((float)asChange.Value);
                OnActivityChanged(asChange);
            }
        }


        /// <summary>
        /// Gets the activity's parent.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   The parent activity has the Summary property set to <code>True</code>.
        /// </para>
        /// </remarks>
        /// <returns>
        /// The parent object. <code>Null</code> if the activity is at
        /// the top level.
        /// </returns>       
        public IActivity Parent
        {
            get
            {
                return _parent;
            }
        }


        /// <summary>
        /// Gets a collection of the activities directly in
        /// this one when it is a summary activity and this collection is allowed (ie AllowSummary == true).
        /// </summary>
        public IActivityCollection ChildActivities
        {
            get
            {
                return _activities;
            }
        }

        /// <summary>
        /// Gets the task's resource reservation collection.
        /// </summary>
        public ICollection Reservations
        {
            get
            {
                return _reservations;
            }
        }

        /// <summary>
        /// Returns the collection of constraints going to this activity.
        /// </summary>        
        public ICollection ToConstraints
        {
            get
            {
                return _toConstraints;
            }
        }

        /// <summary>
        /// Returns the collection of constraints leaving this activity.
        /// </summary>
        public ICollection FromConstraints
        {
            get
            {
                return _fromConstraints;
            }
        }

        //   Indexer for custom properties
        public object this[string name]
        {
            get
            {
                // Only properties declared on the model's custom activity properties are accepted;
                // any other name throws, on read as on write.
                PropertyDescriptor pd = _model.CustomActivityProperties[name];
                if (pd == null)
                {
                    throw new MissingMemberException(GetType().Name, name);
                }
                return GetCustomProperty(name);
            }
            set
            {
                PropertyDescriptor pd = _model.CustomActivityProperties[name];
                if (pd == null)
                {
                    throw new MissingMemberException(GetType().Name, name);
                }
                object oldValue = GetCustomProperty(name);
                // Compares by reference first, then by Equals, so boxed values that are equal do
                // not raise events.
                if (oldValue == value ||
                    (oldValue != null && value != null && oldValue.Equals(value)))
                    return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, name, value, oldValue);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetCustomProperty(name, asChange.Value);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// internal method. Sets the name of the object. Called when the name is changed.
        /// </summary>
        protected abstract void SetName(string name);
        /// <summary>
        /// internal method. Gets the name of the object. Called when the name is changed.
        /// </summary> 
        protected abstract string GetName();

        protected abstract void SetID(string id);
        protected abstract string GetID();
        protected abstract void SetInfo(string info);
        protected abstract string GetInfo();
        protected abstract void SetWorkComplete(float workComplete);
        protected abstract float GetWorkComplete();

        protected abstract void SetTimeInterval(DateTimeInterval interval);
        protected abstract DateTimeInterval GetTimeInterval();

        protected abstract void SetAllowSummary(bool allowSummary);
        protected abstract bool GetAllowSummary();
        protected abstract void SetMilestone(bool milestone);
        protected abstract bool GetMilestone();

        protected abstract object GetCustomProperty(string name);
        protected abstract void SetCustomProperty(string name, object value);

        /// <summary>
        /// Indicates whether this activity allows adding child activities.
        /// </summary>
        /// 
        /// <remarks>
        ///   See also <code>IActivity.IsSummary</code>.
        /// </remarks>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(true)]
        [GanttProperty(false, true)]
        public bool AllowSummary
        {
            get
            {
                return GetAllowSummary();
            }
            set
            {
                bool allowSummary = AllowSummary;
                if (allowSummary == value) return;

                ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "AllowSummary", value, allowSummary);
                OnActivityChanging(asChange);
                if (asChange.Cancel) return;
                SetAllowSummary((bool)asChange.Value);
                OnActivityChanged(asChange);
            }
        }

        /// <summary>
        /// internal method.
        /// </summary>        
        internal void SetInModel(bool value)
        {
            _isInModel = value;
        }

        /// <summary>
        /// Called when the child collection changes: either the summary state flips, or the summary
        /// span must be recomputed from the children.
        /// </summary>
        internal void OnActivityCollectionChanged()
        {
            if (IsSummary != _oldSummary)
            {
                OnSummaryChanged();
            }
            else
            {
                OnChildrenTimeIntervalChanged();
            }
        }

        /// <summary>
        /// internal method.
        /// </summary>
        internal void SetParent(BaseActivity parent)
        {
            _parent = parent;
        }


        /// <summary>
        /// Keeps Milestone in step with a zero duration, but only when it was in step before the
        /// change: a milestone of zero duration, or a non-milestone with a duration. A state set
        /// explicitly against the duration is left as it is.
        /// </summary>
        void CheckMilestone(ActivitiesChangeEventArgs e)
        {
            // the milestone state is not updated while the activity is adjusted
            if (this.Adjusting)
                return;

            // Only property-change time events carrying an old value can tell the previous
            // duration.
            if (!e.TimeEvent || e.Action != ActivitiesAction.PropertyChange || e.OldValue == null)
                return;

            TimeSpan oldDuration;
            if (e.Property == "TimeInterval")
            {
                DateTimeInterval interval = (DateTimeInterval)e.OldValue;
                oldDuration = interval.Duration;
            }
            else if (e.Property == "Duration")
            {
                oldDuration = ((TimeSpan)e.OldValue);
            }
            else
            {
                return;
            }
            bool milestone = GetMilestone();
            if ((oldDuration.Ticks == 0 && milestone) ||
                (oldDuration.Ticks != 0 && !milestone))
            {
                // E.g. a milestone whose interval grows from 0 to 1h loses its milestone flag; one
                // shrunk to 0 gains it.
                bool isMilestone = (Duration.Ticks == 0);
                if (isMilestone != GetMilestone()) //if the value really changed
                {
                    // The value is stored before the events are raised, so the Changing event
                    // cannot cancel this synthetic change.
                    this.SetMilestone(isMilestone);
                    ActivitiesChangeEventArgs changeMilestone = new ActivitiesChangeEventArgs(this, "Milestone", isMilestone, !isMilestone);
                    changeMilestone.Synthetic = true;
                    OnActivityChanging(changeMilestone);
                    OnActivityChanged(changeMilestone);
                }
            }
        }

        /// <summary>
        /// Must update _oldSummary first, or the Changed event below would re-enter this method
        /// through OnActivityChanged.
        /// </summary>
        void OnSummaryChanged()
        {
            _oldSummary = IsSummary;

            ActivitiesChangeEventArgs asChange =
                new ActivitiesChangeEventArgs(this, "IsSummary", _oldSummary, !_oldSummary);
            asChange.Synthetic = true;
            OnActivityChanging(asChange);
            OnActivityChanged(asChange);

            if (IsSummary)
            {
                // The own interval is saved before children take over, for restoring later.
                _oldInterval = TimeInterval;
                ComputeIntervalFromChildren();
            }
            else
            {
                RestorePreviousInterval();
            }
        }

        /// <summary>
        /// A non-summary forwards the request to its parent, so the nearest summary ancestor
        /// recomputes.
        /// </summary>
        void OnChildrenTimeIntervalChanged()
        {
            if (IsSummary)
            {
                ComputeIntervalFromChildren();
            }
            else
            {
                if (_parent != null)
                {
                    _parent.OnChildrenTimeIntervalChanged();
                }
            }
        }

        /// <summary>
        /// The synthetic event cannot be cancelled; the saved interval is always applied.
        /// </summary>
        void RestorePreviousInterval()
        {
            ActivitiesChangeEventArgs asChange =
                new ActivitiesChangeEventArgs(this, "TimeInterval", _oldInterval, TimeInterval);
            asChange.Synthetic = true;
            OnActivityChanging(asChange);
            SetTimeInterval((DateTimeInterval)asChange.Value);
            OnActivityChanged(asChange);
        }

        protected virtual bool AutoComputeSummary
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Sets this activity's span to the one GanttModelUtil computes over the children; no event
        /// is raised when it is unchanged.
        /// </summary>
        public void ComputeIntervalFromChildren()
        {
            if (!AutoComputeSummary)
            {
                return;
            }
            // With no children the current interval is kept; RestorePreviousInterval handles the
            // exit from summary mode.
            if (ChildActivities.Count == 0)
            {
                //If this is a Summary, the last child of this summary was removed.
                //We do not remodify the time interval.
                return;
            }

            DateTimeInterval newInterval = GanttModelUtil.ComputeActivityCollectionInterval(ChildActivities);
            DateTimeInterval oldInterval = TimeInterval;
            if (oldInterval == newInterval)
                return;

            ActivitiesChangeEventArgs asChange = new ActivitiesChangeEventArgs(this, "TimeInterval", newInterval, oldInterval);
            asChange.Synthetic = IsSummary;
            OnActivityChanging(asChange);
            // Stores the computed interval even if a Changing handler sets Cancel.
            SetTimeInterval(newInterval);
            OnActivityChanged(asChange);
        }

        /// <summary>
        ///   Returns a string that describes this activity.
        /// </summary>
        ///       
        /// <returns>
        /// string that describes this activity.
        /// </returns>
        /// 
        /// <remarks>
        /// <p>
        ///     This method returns the activity's name, or its ID when the name is empty.
        /// </p>
        /// </remarks>
        public override string ToString()
        {
            string name = Name;
            if (name == null || name.Length == 0)
            {
                return ID;
            }
            else
            {
                return Name;
            }
        }

        /// <summary>
        ///   Raises the <b><code>IGanttModel.ActivitiesChanging</code></b> event.
        /// </summary>
        /// 
        /// <param name="e">
        /// The parameters for this event.
        /// </param>
        protected virtual void OnActivityChanging(ActivitiesChangeEventArgs e)
        {
            if (IsInModel)
            {
                _model.OnActivitiesChanging(e);
            }
        }

        /// <summary>
        ///   Raises the <b><code>IGanttModel.ActivitiesChanged</code></b> event.
        /// </summary>
        /// 
        /// <param name="e">
        /// The parameters for this event.
        /// </param>
        /// <remarks>
        /// When a method that modifies the activity has been invoked, this method is called 
        /// to fire the corresponding <code>ActivitiesChange</code> event.
        /// </remarks>
        protected virtual void OnActivityChanged(ActivitiesChangeEventArgs e)
        {
            if (IsInModel)
            {
                _model.OnActivitiesChanged(e);
            }
            // Milestone sync and summary propagation run even when the activity is not in the
            // model.
            CheckMilestone(e);
            // A change of state (for example AllowSummary) is handled first; otherwise time
            // changes bubble up so parent summaries recompute.
            if (IsSummary != _oldSummary)
            {
                OnSummaryChanged();
            }
            else if (_parent != null && e.TimeEvent)
            {
                _parent.OnChildrenTimeIntervalChanged();
            }
        }


        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Returns the attributes of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns> 
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Returns the class name of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Returns the component name of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returns the TypeConverter of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Returns the default EventDescriptor of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default PropertyDescriptor of the object,  implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Returns the editor of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        ///
        /// <param name="type">Type</param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetEditor(Type type)
        {
            return TypeDescriptor.GetEditor(this, type, true);
        }

        /// <summary>
        /// Return the events of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Return the attributes of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <param name="attrs"> array</param>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attrs)
        {
            return TypeDescriptor.GetEvents(this, attrs, true);
        }

        /// <summary>
        /// Returns the properties of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        /// <summary>
        /// Returns the properties of the object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <param name="attrs">Attribute[], array</param>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attrs)
        {
            // Properties come from the model so custom activity properties appear in property
            // grids.
            return ((IPropertyDescriptorProvider)_model).GetProperties(typeof(IActivity), GetType(), attrs);
        }

        /// <summary>
        /// Returns the owner of an object, implementing the ICustomTypeDescriptor interface method
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
