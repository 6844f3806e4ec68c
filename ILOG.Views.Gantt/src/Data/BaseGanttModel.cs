using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Reflection;
using System.Drawing.Design;
using ILOG.Views.Gantt.Data.Design;
using Runtime = System.Runtime;
using ILOG.Views.Internal.Collections;

namespace ILOG.Views.Gantt.Data {

    /// <summary>
    /// Base class for a Gantt model.
    /// </summary>
    /// <seealso cref='ILOG.Views.Gantt.Data.IGanttModel'/>
    /// <seealso cref='ILOG.Views.Gantt.Data.GanttModel'/>
    /// <seealso cref='ILOG.Views.Gantt.Data.OleDbGanttModel'/>
    /// <seealso cref='ILOG.Views.Gantt.Data.SqlGanttModel'/>
    [GanttProperty(false)]
    public abstract class BaseGanttModel : MarshalByValueComponent, IGanttModel,
                                           ISupportInitialize, IPropertyDescriptorProvider {

        // list of the custom activity properties of the model
        CustomPropertyDescriptorCollection _activityProperties;
        // activities collection
        BaseActivityCollection _activities;

        // list of the custom resource properties of the model
        CustomPropertyDescriptorCollection _resourceProperties;
        // resources collection
        BaseResourceCollection _resources;

        // list of the custom constraint properties of the model
        CustomPropertyDescriptorCollection _constraintProperties;
        // constraints collection
        BaseConstraintCollection _constraints;

        // list of the custom reservation properties of the model
        CustomPropertyDescriptorCollection _reservationProperties;
        // reservations collection
        BaseReservationCollection _reservations;

        // event handlers
        ActivitiesChangeEventHandler _activitiesChangingHandler;
        ActivitiesChangeEventHandler _activitiesChangedHandler;
        ResourcesChangeEventHandler _resourcesChangingHandler;
        ResourcesChangeEventHandler _resourcesChangedHandler;
        ConstraintsChangeEventHandler _constraintsChangingHandler;
        ConstraintsChangeEventHandler _constraintsChangedHandler;
        ReservationsChangeEventHandler _reservationsChangingHandler;
        ReservationsChangeEventHandler _reservationsChangedHandler;

        // counter for generating unique IDs for activities
        long _nextActivityID = 0;
        // prefix for IDs of activities
        string _activityPrefix = "A";
        // map which stores the id -> activity relation
        Hashtable _activityIDs = new Hashtable();

        // counter for generating unique IDs for resources
        long _nextResourceID = 0;
        // prefix for IDs of resources
        string _resourcePrefix = "R";
        // map which stores the id -> resource relation
        Hashtable _resourceIDs = new Hashtable();
        
        // number of nested update batches the model is in
        int _updating = 0;

        // indicates whether the model shall maintain
        // valid hierarchical constraints
        bool _ensureValidConstraints = true;

        /// <summary>
        /// Creates a new Gantt model.
        /// </summary>
        protected BaseGanttModel() {
            // Each custom property list raises a general changed notification when edited, so
            // views can reload the columns or fields they show.
            _activities = new BaseActivityCollection(this);
            _activityProperties = new CustomPropertyDescriptorCollection(
                typeof(BaseActivity));
            _activityProperties.CollectionChanged +=
                new EventHandler(ActivityPropertyChanged);

            _resources = new BaseResourceCollection(this);
            _resourceProperties = new CustomPropertyDescriptorCollection(
                typeof(BaseResource));
            _resourceProperties.CollectionChanged +=
                new EventHandler(ResourcePropertyChanged);

            _constraints = new BaseConstraintCollection(this);
            _constraintProperties = new CustomPropertyDescriptorCollection(
                typeof(BaseConstraint));
            _constraintProperties.CollectionChanged +=
                new EventHandler(ConstraintPropertyChanged);

            _reservations = new BaseReservationCollection(this);
            _reservationProperties = new CustomPropertyDescriptorCollection(
                typeof(BaseReservation));
            _reservationProperties.CollectionChanged +=
                new EventHandler(ReservationPropertyChanged);

        }

        /// <summary>
        /// Gets or sets a value indicating whether the gantt model
        /// shall maintain valid constraints.
        /// </summary>
        /// <value>
        /// A value indicating whether the gantt model
        /// shall maintain valid constraints.
        /// </value>
        [DefaultValue(true),
        Description("Indicates whether the model maintains valid constraints between activities."),
        GanttProperty(false)]
        public bool EnsureValidConstraints {
            get { return _ensureValidConstraints; }
            set {
                if (_ensureValidConstraints != value) {
                    _ensureValidConstraints = value;
                    // Validation is run over the whole model only when it is switched back on.
                    // Constraints added while it was off may have formed a cycle, and this setter
                    // then throws, with the flag already set to true.
                    if (value)
                        CheckCyclicConstraints();
                }
            }
        }

        /// <summary>
        /// Gets/sets the site of the gantt model.
        /// </summary>
        /// <value>
        /// The site of the gantt model.
        /// </value>
        [GanttProperty(false)]
        public override ISite Site { get { return base.Site; } set { base.Site = value; } }

        /// <summary>
        /// Gets/sets the prefix of the activity IDs.
        /// </summary>
        /// <value>
        /// The prefix of the activity IDs.
        /// </value>
        /// <remarks>
        /// The prefix is used when an activity is added to the model without any ID.
        /// It is also used when requesting a new ID with the <see cref='ILOG.Views.Gantt.Data.BaseGanttModel.NextActivityID'/> 
        /// method of the <see cref='ILOG.Views.Gantt.Data.BaseGanttModel'/> class.
        /// 
        /// Modifying the prefix affects only newly created activities.
        /// </remarks>
        [GanttProperty(false),
        DefaultValue("A"),
        Browsable(false)]
        public string ActivityPrefix {
            get {
                return _activityPrefix;
            }
            set {
                // Null falls back to the default prefix. An empty prefix is allowed, and IDs are
                // then bare numbers.
                if (value == null)
                    value = "A";
                _activityPrefix = value;
            }
        }

        /// <summary>
        /// Gets/sets the prefix of the resource IDs.
        /// </summary>
        /// <value>
        /// The prefix of the resource IDs.
        /// </value>
        /// <remarks>
        /// The prefix is used when a resource is added to the model without any ID.
        /// It is also used when requesting a new ID with the <see cref='ILOG.Views.Gantt.Data.BaseGanttModel.NextResourceID'/> 
        /// method of the <see cref='ILOG.Views.Gantt.Data.BaseGanttModel'/> class.
        /// 
        /// Modifying the prefix affects only newly created resources.
        /// </remarks>
        [GanttProperty(false),
        DefaultValue("R"),
        Browsable(false)]
        public string ResourcePrefix {
            get {
                return _resourcePrefix;
            }
            set {
                // Null falls back to the default prefix. An empty prefix yields bare numeric IDs.
                if (value == null)
                    value = "R";
                _resourcePrefix = value;
            }
        }

        /// <summary>
        /// Creates a new <see cref='ILOG.Views.Gantt.Data.IActivity'/>.
        /// </summary>
        /// <returns>
        /// The newly created activity.
        /// </returns>
        public abstract IActivity NewActivity();

        /// <summary>
        /// Creates a new <see cref='ILOG.Views.Gantt.Data.IResource'/>.
        /// </summary>
        /// <returns>
        /// The newly created resource.
        /// </returns>
        public abstract IResource NewResource();

        /// <summary>
        /// Creates a new <see cref='ILOG.Views.Gantt.Data.IConstraint'/>.
        /// </summary>
        /// <param name="fromActivity">The source activity which should be constrained.</param>
        /// <param name="toActivity">The destination activity which should be constrained.</param>
        /// <param name="type">The type for the constraint.</param>
        /// <returns>
        /// The newly created constraint.
        /// </returns>
        public abstract IConstraint
            NewConstraint(IActivity fromActivity, IActivity toActivity,
                          ConstraintType type);

        /// <summary>
        /// Creates a new <see cref='ILOG.Views.Gantt.Data.IReservation'/>.
        /// </summary>
        /// <param name="activity">The activity which should reserve the resource.</param>
        /// <param name="resource">The resource which is reserved.</param>
        /// <returns>
        /// The newly created reservation.
        /// </returns>
        public abstract IReservation
            NewReservation(IActivity activity, IResource resource);

        /// <summary>
        /// Occurs when activities are changing in the Gantt model.
        /// </summary>
        [Description("Occurs when activities are changing in the Gantt model."),
        Category("Activities")]
        public event ActivitiesChangeEventHandler ActivitiesChanging {
            // The add and remove accessors are synchronized on the instance, so subscribing from
            // several threads does not lose handlers.
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _activitiesChangingHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _activitiesChangingHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when activities have changed in the Gantt model.
        /// </summary>
        [Category("Activities"),
        Description("Occurs when activities have changed in the Gantt model.")]
        public event ActivitiesChangeEventHandler ActivitiesChanged {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _activitiesChangedHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _activitiesChangedHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when resources are changing in the Gantt model.
        /// </summary>
        [Description("Occurs when resources are changing in the Gantt model."),
        Category("Resources")]
        public event ResourcesChangeEventHandler ResourcesChanging {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _resourcesChangingHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _resourcesChangingHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when resources have changed in the Gantt model.
        /// </summary>
        [Category("Resources"),
        Description("Occurs when resources have changed in the Gantt model.")]
        public event ResourcesChangeEventHandler ResourcesChanged {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _resourcesChangedHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _resourcesChangedHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when constraints are changing in the Gantt model.
        /// </summary>
        [Category("Constraints"),
        Description("Occurs when constraints are changing in the Gantt model.")]
        public event ConstraintsChangeEventHandler ConstraintsChanging {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _constraintsChangingHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _constraintsChangingHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when constraints have changed in the Gantt model.
        /// </summary>
        [Description("Occurs when constraints have changed in the Gantt model."),
        Category("Constraints")]
        public event ConstraintsChangeEventHandler ConstraintsChanged {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _constraintsChangedHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _constraintsChangedHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when reservations are changing in the Gantt model.
        /// </summary>
        [Category("Reservations"),
        Description("Occurs when reservations are changing in the Gantt model.")]
        public event ReservationsChangeEventHandler ReservationsChanging {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _reservationsChangingHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _reservationsChangingHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when reservations have changed in the Gantt model.
        /// </summary>
        [Description("Occurs when reservations have changed in the Gantt model."),
        Category("Reservations")]
        public event ReservationsChangeEventHandler ReservationsChanged {
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                _reservationsChangedHandler += value;
            }
            [Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                _reservationsChangedHandler -= value;
            }
        }

        /// <summary>
        /// Gets the activity collection managed by this Gantt model.
        /// </summary>
        /// <value>
        /// The activity collection managed by this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IActivityCollection Activities {
            get {
                return _activities;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates over all the activities
        /// (including hierarchical children) in this Gantt model.
        /// </summary>
        /// <value>
        /// An enumerator that iterates over all the activities
        /// (including hierarchical children) in this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IEnumerable AllActivities {
            get {
                return new InternalEnumerable(
                    new GanttModelUtil.ActivitiesEnumerator(this));
            }
        }

        /// <summary>
        /// Gets the resource collection managed by this Gantt model.
        /// </summary>
        /// <value>
        /// The resource collection managed by this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IResourceCollection Resources {
            get {
                return _resources;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates over all the resources
        /// (including hierarchical children) in this Gantt model.
        /// </summary>
        /// <value>
        /// An enumerator that iterates over all the resources
        /// (including hierarchical children) in this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IEnumerable AllResources {
            get {
                return new InternalEnumerable(
                    new GanttModelUtil.ResourcesEnumerator(this));
            }
        }

        /// <summary>
        /// Gets the constraint collection managed by this Gantt model.
        /// </summary>
        /// <value>
        /// The constraint collection managed by this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IConstraintCollection Constraints {
            get {
                return _constraints;
            }
        }

        /// <summary>
        /// Gets the reservation collection managed by this Gantt model.
        /// </summary>
        /// <value>
        /// The reservation collection managed by this Gantt model.
        /// </value>
        [Browsable(false),
        ReadOnlyAttribute(true)]
        public IReservationCollection Reservations {
            get {
                return _reservations;
            }
        }

        /// <summary>
        /// Returns the list of the custom activity properties of this Gantt model.
        /// </summary>
        /// <value>
        /// The list of the custom activity properties of this Gantt model.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Custom Properties"),
        Description("The list of custom activity properties."),
        Editor(typeof(BaseActivityPropertyDescriptorCollectionEditor), typeof(UITypeEditor))]
        public CustomPropertyDescriptorCollection CustomActivityProperties {
            get {
                return _activityProperties;
            }
        }

        /// <summary>
        /// Tests whether the property should be serialized.
        /// </summary>
        /// <returns>true if the property should be serialized; false otherwise</returns>
        bool ShouldSerializeCustomActivityProperties() {
            // The designer writes the list only when it has entries.
            return !(CustomActivityProperties.Count == 0);
        }

        /// <summary>
        /// Resets the CustomActivityProperties property to its default value.
        /// </summary>
        void ResetCustomActivityProperties() {
            CustomActivityProperties.Clear();
        }


        /// <summary>
        /// Returns the list of the custom resource properties of this Gantt model.
        /// </summary>
        /// <value>
        /// The list of the custom resource properties of this Gantt model.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Custom Properties"),
        Description("The list of custom resource properties."),
        Editor(typeof(BaseResourcePropertyDescriptorCollectionEditor), typeof(UITypeEditor))]
        public CustomPropertyDescriptorCollection CustomResourceProperties {
            get {
                return _resourceProperties;
            }
        }

        /// <summary>
        /// Tests whether the property should be serialized.
        /// </summary>
        /// <returns>true if the property should be serialized; false otherwise</returns>
        bool ShouldSerializeCustomResourceProperties() {
            return !(CustomResourceProperties.Count == 0);
        }

        /// <summary>
        /// Resets the CustomResourceProperties property to its default value.
        /// </summary>
        void ResetCustomResourceProperties() {
            CustomResourceProperties.Clear();
        }

        /// <summary>
        /// Returns the list of the custom constraint properties of this Gantt model.
        /// </summary>
        /// <value>
        /// The list of the custom constraint properties of this Gantt model.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Custom Properties"),
        Description("The list of custom constraint properties."),
        Editor(typeof(BaseConstraintPropertyDescriptorCollectionEditor), typeof(UITypeEditor))]
        public CustomPropertyDescriptorCollection CustomConstraintProperties {
            get {
                return _constraintProperties;
            }
        }

        /// <summary>
        /// Tests whether the property should be serialized.
        /// </summary>
        /// <returns>true if the property should be serialized; false otherwise</returns>
        bool ShouldSerializeCustomConstraintProperties() {
            return !(CustomConstraintProperties.Count == 0);
        }

        /// <summary>
        /// Resets the CustomConstraintProperties property to its default value.
        /// </summary>
        void ResetCustomConstraintProperties() {
            CustomConstraintProperties.Clear();
        }

        /// <summary>
        /// Returns the list of the custom reservation properties of this Gantt model.
        /// </summary>
        /// <value>
        /// The list of the custom reservation properties of this Gantt model.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("Custom Properties"),
        Description("The list of custom reservation properties."),
        Editor(typeof(BaseReservationPropertyDescriptorCollectionEditor), typeof(UITypeEditor))]
        public CustomPropertyDescriptorCollection CustomReservationProperties {
            get {
                return _reservationProperties;
            }
        }

        /// <summary>
        /// Tests whether the property should be serialized.
        /// </summary>
        /// <returns>true if the property should be serialized; false otherwise</returns>
        bool ShouldSerializeCustomReservationProperties() {
            return !(CustomReservationProperties.Count == 0);
        }

        /// <summary>
        /// Resets the CustomReservationProperties property to its default value.
        /// </summary>
        void ResetCustomReservationProperties() {
            CustomReservationProperties.Clear();
        }

        // Get the next activity ID
        string NextActivityID() {
            // A post-increment, so the first generated ID is the prefix followed by 0, for example
            // "A0", then "A1".
            long id = _nextActivityID++;
            return _activityPrefix + id.ToString();
        }

        // Get the next resource ID
        string NextResourceID() {
            long id = _nextResourceID++;
            return _resourcePrefix + id.ToString();
        }

        // return the next available activity ID
        string GetNextAvailableActivityID() {
            string id;
            // Numbers taken by IDs that were set by hand are skipped. If "A0" and "A1" were
            // already added, this returns "A2", and the counter ends at 3.
            do {
                id = NextActivityID();
            } while (FindActivity(id) != null);
            return id;
        }

        // return the next available resource ID
        string GetNextAvailableResourceID() {
            string id;
            do {
                id = NextResourceID();
            } while (FindResource(id) != null);
            return id;
        }

        /// <summary>
        /// Finds an activity in this Gantt model.
        /// </summary>
        /// <param name="id">The ID of the activity to look up.</param>
        /// <returns>
        /// The activity as a <see cref="ILOG.Views.Gantt.Data.IActivity">IActivity</see>.
        /// </returns>
        public IActivity FindActivity(string id) {
            // The Hashtable indexer gives null for an unknown ID, and throws ArgumentNullException
            // for a null ID.
            return (IActivity)_activityIDs[id];
        }

        /// <summary>
        /// Finds a resource in this Gantt model.
        /// </summary>
        /// <param name="id">The ID of the resource to look up.</param>
        /// <returns>
        /// The resource as a <see cref="ILOG.Views.Gantt.Data.IResource">IResource</see>.
        /// </returns>
        public IResource FindResource(string id) {
            return (IResource)_resourceIDs[id];
        }

        /// <summary>
        /// Finds a constraint in this Gantt model.
        /// </summary>
        /// <param name="fromActivityID">The ID of one of the activities.</param>
        /// <param name="toActivityID">The ID of the other activity.</param>
        /// <returns>
        /// The constraint as a <see cref="ILOG.Views.Gantt.Data.IConstraint">IConstraint</see>.
        /// </returns>
        public IConstraint FindConstraint(string fromActivityID,
                                          string toActivityID) {
            IActivity fromActivity = FindActivity(fromActivityID);
            if (fromActivity == null)
                return null;

            IActivity toActivity = FindActivity(toActivityID);
            if (toActivity == null)
                return null;

            // The shorter of the two lists is searched. Either holds the constraint, if it exists,
            // because each constraint is listed on its source and on its target.
            if (fromActivity.FromConstraints.Count <=
                toActivity.ToConstraints.Count)
            {
                foreach (IConstraint c in fromActivity.FromConstraints) {
                    if (c.ToActivity == toActivity)
                        return c;
                }
            } else {
                foreach (IConstraint c in toActivity.ToConstraints) {
                    if (c.FromActivity == fromActivity)
                        return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a reservation in this Gantt model.
        /// </summary>
        /// <param name="activityID">The ID of the reserving activity.</param>
        /// <param name="resourceID">The ID of the reserved resource.</param>
        /// <returns>
        /// The reservation as a <see cref="ILOG.Views.Gantt.Data.IReservation">IReservation</see>.
        /// </returns>
        public IReservation FindReservation(string activityID, string resourceID) {
            IActivity activity = FindActivity(activityID);
            if (activity == null)
                return null;

            IResource resource = FindResource(resourceID);
            if (resource == null)
                return null;

            // Same idea as for constraints: the smaller of the activity's and the resource's
            // reservation lists is scanned.
            if (activity.Reservations.Count <= resource.Reservations.Count) {
                foreach (IReservation r in activity.Reservations) {
                    if (r.Resource == resource)
                        return r;
                }
            } else {
                foreach (IReservation r in resource.Reservations) {
                    if (r.Activity == activity)
                        return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the parent of an activity.
        /// </summary>
        /// <param name="activity">The activity to move.</param>
        /// <param name="parent">The new parent.</param>
        /// <param name="index">The index in the parent's child activity collection.</param>
        /// <remarks>
        /// You can move an activity at any time unless in the middle of an event
        /// related to the same activity or one of its ancestors.
        /// </remarks>
        public void MoveActivity(IActivity activity, IActivity parent, int index) {
            // The cast requires the BaseActivity implementation. Only an activity already in the
            // model may move, since its position is looked up in its current collection.
            if (!((BaseActivity)activity).IsInModel)
                throw new ArgumentException(
                    "The activity must be added to the model before being moved");

            IActivity oldParent = activity.Parent;
            IActivityCollection oldCollection = (oldParent == null) ?
                _activities : oldParent.ChildActivities;
            int oldIndex = oldCollection.IndexOf(activity);
            
            // A reorder within the same parent is handed to the collection, and no move events are
            // raised here. Passing the same index does nothing.
            if (oldParent == parent) {
                if (oldIndex != index)
                    ((BaseActivityCollection)oldCollection).Move(oldIndex, index);
                return;
            }

            ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(activity,
                                                        oldParent,
                                                        oldIndex,
                                                        parent,
                                                        index);

            // The changing notification validates the move before anything is changed. A cancel or
            // a cycle exception leaves the hierarchy as it was.
            OnActivitiesChanging(e);
            if (e.Cancel)
                return;

            BaseActivityCollection oldChildren = (oldParent == null) ?
                    _activities : oldParent.ChildActivities as BaseActivityCollection;
            BaseActivityCollection newChildren = (parent == null) ?
                    _activities : parent.ChildActivities as BaseActivityCollection;

            if (oldChildren != null) {
                // The inner lists are edited directly, so the collections' own change
                // notifications do not fire a second time for this move.
                oldChildren.InnerList.Remove(activity);
                ((BaseActivity)(activity)).SetParent(null);
            }

            // The index is taken in the new list after removal from the old one. It must be in the
            // range 0 to Count of the new parent's children.
            if (newChildren != null) {
                newChildren.InnerList.Insert(index, activity);
                ((BaseActivity)(activity)).SetParent(parent as BaseActivity);
            }

            OnActivitiesChanged(e);

            // Both parents are told after the model-level event, so that their summary data is
            // recomputed from the final children.
            if (oldParent != null)
                ((BaseActivity)oldParent).OnActivityCollectionChanged();
            if (parent != null)
                ((BaseActivity)parent).OnActivityCollectionChanged();
        }

        /// <summary>
        /// Changes the parent of a resource.
        /// </summary>
        /// <param name="resource">The resource to move.</param>
        /// <param name="parent">The new parent.</param>
        /// <param name="index">The index in the parent's child resource collection.</param>
        /// <remarks>
        /// You can move a resource at any time unless in the middle of an event
        /// related to the same resource or one of its ancestors.
        /// </remarks>
        public void MoveResource(IResource resource, IResource parent, int index) {
            // Same rules as for moving activities. Resources have no constraints, so the move is
            // not checked for cycles.
            if (!((BaseResource)resource).IsInModel)
                throw new ArgumentException(
                    "The resource must be added to the model before being moved");

            IResource oldParent = resource.Parent;
            IResourceCollection oldCollection = (oldParent == null) ?
                _resources : oldParent.ChildResources;
            int oldIndex = oldCollection.IndexOf(resource);

            if (oldParent == parent) {
                if (oldIndex != index)
                    ((BaseResourceCollection)oldCollection).Move(oldIndex, index);
                return;
            }

            ResourcesChangeEventArgs e = new ResourcesChangeEventArgs(resource,
                                                      oldParent,
                                                      oldIndex,
                                                      parent,
                                                      index);

            OnResourcesChanging(e);
            if (e.Cancel)
                return;

            BaseResourceCollection oldChildren =  (oldParent == null) ?
                _resources : oldParent.ChildResources as BaseResourceCollection;
            BaseResourceCollection newChildren = (parent == null) ?
                _resources : parent.ChildResources as BaseResourceCollection;

            if (oldChildren != null) {
                oldChildren.InnerList.Remove(resource);
                ((BaseResource)(resource)).SetParent(null);
            }

            if (newChildren != null) {
                newChildren.InnerList.Insert(index, resource);
                ((BaseResource)(resource)).SetParent(parent as BaseResource);
            }

            // No parent refresh follows, unlike moves of activities.
            OnResourcesChanged(e);
        }

        /// <summary>
        /// These argument-less events carry no item, so the changed handlers do no bookkeeping and
        /// only pass the notice on.
        /// </summary>
        void ActivityPropertyChanged(object sender, EventArgs e) {
            OnActivitiesChanged(new ActivitiesChangeEventArgs());
        }

        void ResourcePropertyChanged(object sender, EventArgs e) {
            OnResourcesChanged(new ResourcesChangeEventArgs());
        }

        void ConstraintPropertyChanged(object sender, EventArgs e) {
            OnConstraintsChanged(new ConstraintsChangeEventArgs());
        }

        void ReservationPropertyChanged(object sender, EventArgs e) {
            OnReservationsChanged(new ReservationsChangeEventArgs());
        }

        CustomPropertyDescriptorCollection 
            GetCustomPropertyDescriptorCollection(Type baseType) {

            // The lookup uses the public interface type, not the implementation class. An unknown
            // type gets null and thus no custom properties.
            if (baseType == typeof(IActivity))
                return _activityProperties;
            else if (baseType == typeof(IResource))
                return _resourceProperties;
            else if (baseType == typeof(IConstraint))
                return _constraintProperties;
            else if (baseType == typeof(IReservation))
                return _reservationProperties;
            return null;
        }

        // Get the list of the custom properties for a given custom interface
        ICollection GetCustomProperties(Type baseType, Attribute[] attrs) {
            ICollection customProps = GetCustomPropertyDescriptorCollection(baseType);
            // The attribute filtering is done here by hand. It follows the TypeDescriptor rule
            // that a property without a given attribute still matches when the requested attribute
            // is that attribute's default value.
            if (customProps != null && attrs != null) {
                // Filter the properties by using the attributes
                // since we are not handled by TypeDescriptor
                ArrayList finalPropsList = new ArrayList(customProps);
                Attribute attribute;
                foreach (PropertyDescriptor prop in customProps) {
                    foreach (Attribute attr in attrs) {
                        attribute = prop.Attributes[attr.GetType()];
                        if (attribute == null) {
                            // default attribute is ignored
                            if (!attr.IsDefaultAttribute())
                                finalPropsList.Remove(prop);
                        } else {
                            if (!attr.Match(attribute))
                                finalPropsList.Remove(prop);
                        }
                    }
                }
                // A new collection is built only if something was filtered out. Otherwise the live
                // custom list is returned as it is.
                if (finalPropsList.Count != customProps.Count) {
                        customProps = new PropertyDescriptorCollection(
                            (PropertyDescriptor[])finalPropsList.ToArray(
                                typeof(PropertyDescriptor)));
                }
            }
            return customProps;
        }
        
        // Provide the properties of the custom classes ('type'), that
        // are linked with a custom interface ('baseType').
        PropertyDescriptorCollection IPropertyDescriptorProvider.GetProperties(
            Type baseType, Type type, Attribute[] attrs) {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(
                type, attrs);

            ICollection customProps = GetCustomProperties(baseType, attrs);

            // The custom properties are appended after the reflected ones, so reflected properties
            // come first in the combined list.
            if (customProps != null && customProps.Count > 0) {                
                PropertyDescriptor[] allProps =
                    new PropertyDescriptor[props.Count + customProps.Count];
                props.CopyTo(allProps, 0);
                customProps.CopyTo(allProps, props.Count);
                props = new PropertyDescriptorCollection(allProps);                
            }

            return props;
        }

        void OnActivityIDChanging(string oldId, string id) {
            // An empty ID is refused in the same way as null, since an empty ID would take the
            // path that generates an ID on add and could not be looked up reliably.
            if (id == null || id.Length == 0)
                throw new InvalidOperationException(
                    "Cannot change activity ID : ID cannot be null !");
            // Setting an activity's ID to its own current value also counts as taken here and
            // throws.
            if (_activityIDs.ContainsKey(id))
                throw new InvalidOperationException(
                    "Cannot change activity ID : An activity with the same ID has already been added to the model (ID = " +
                    id + " )");
        }

        void OnResourceIDChanging(string oldId, string id) {
            if (id == null || id.Length == 0)
                throw new InvalidOperationException(
                    "Cannot change resource ID : ID cannot be null !");

            if (_resourceIDs.ContainsKey(id))
                throw new InvalidOperationException(
                    "Cannot change resource ID : A resource with the same ID has already been added to the model (ID = " +
                    id + " )");
        }

        /// <summary>
        /// This lookup is made under the old ID, so it must run before anything else has moved the
        /// entry. A missing old ID means the map and the activity are out of step, and the method
        /// throws without changing the map.
        /// </summary>
        void OnActivityIDChanged(IActivity activity, string oldId, string id) {
            IActivity ga = FindActivity(oldId);
            if (ga == null)
                throw new InvalidOperationException(
                    "No activity with this ID has been found in the model (ID = " +
                    oldId + " )");
            _activityIDs.Remove(oldId);
            // The indexer is used instead of Add. The changing step has already refused a taken
            // ID, and Add would throw if the key existed.
            _activityIDs[id] = ga;
        }

        void OnResourceIDChanged(IResource resource, string oldId, string id) {
            IResource gr = FindResource(oldId);
            if (gr == null)
                throw new InvalidOperationException(
                    "No resource with this ID has been found in the model (ID = " +
                    oldId + " )");
            _resourceIDs.Remove(oldId);
            _resourceIDs[id] = gr;
        }

        /// <summary>
        /// Handles collection change where activities are added:
        /// checks the activities and assigns missing IDs.
        /// </summary>
        /// <param name="activities">The activities being added to the Gantt model.</param>
        void OnAddingActivities(ICollection activities) {
            // The message prefix is chosen by the count at this level. A nested call for children
            // picks its own wording.
            String str = (activities.Count > 1) ? "Cannot add activities : " :
                                                  "Cannot add activity : ";
            foreach (IActivity a in activities) {
                // An activity is checked against every model, not only this one, so it can never
                // belong to two models at once.
                if (a.IsInModel)
                    throw new InvalidOperationException(str +
                        "The activity already belongs to a model !");
                // A missing ID is filled in before the add happens. Listeners of the changed event
                // and the ID map then always see a non-empty ID.
                if (a.ID == null || a.ID.Length == 0) {
                    a.ID = GetNextAvailableActivityID();
                } else {
                    // This check is made only against activities already in the model. Two new
                    // activities with the same ID in one add pass here, and the Hashtable.Add in
                    // OnActivitiesAdded then throws on the second.
                    if (_activityIDs.ContainsKey(a.ID))
                        throw new InvalidOperationException(str +
                            "An activity with the same ID has already been added to the model (ID = " +
                            a.ID + " )");
                }
                // Children that were built before their parent was added are checked and given IDs
                // in the same pass, since they enter the model with it.
                if (a.ChildActivities.Count != 0)
                    OnAddingActivities(a.ChildActivities);
            }
        }

        /// <summary>
        /// Handles collection change, after activities have been added.
        /// </summary>
        /// <param name="activities">The activities which were added to the Gantt model.</param>
        void OnActivitiesAdded(ICollection activities) {
            foreach (BaseActivity a in activities) {
                // Hashtable.Add throws on a key that is already present, which stops a duplicate
                // that slipped through the changing step.
                _activityIDs.Add(a.ID, a);
                // The activity is flagged before the extension hook runs, so overrides see it as
                // part of the model.
                a.SetInModel(true);
                OnActivityAdded(a);
                // Registration recurses through the whole subtree, so every child ID can be found
                // after its ancestor is added.
                if (a.ChildActivities.Count != 0)
                   OnActivitiesAdded(a.ChildActivities);
            }
        }

        // Collection change : handles activity deletion, removing the
        // constraints and reservations of the deleted activities
        void OnActivitiesDeleted(IActivity[] activities) {
            // A set is used because a constraint between two deleted activities is reached from
            // both ends and must be removed once. The capacity is taken from the current total
            // counts, as an upper bound.
            HashSet constraints = new HashSet(_constraints.Count);
            ArrayList reservations = new ArrayList(_reservations.Count);

            // Everything is gathered first and removed afterwards. Removing while walking would
            // change the FromConstraints, ToConstraints and Reservations collections that are
            // being enumerated.
            OnActivitiesDeleted(activities, constraints, reservations);

            if (constraints.Count != 0) {
                IConstraint[] array = new IConstraint[constraints.Count];
                constraints.CopyTo(array, 0);
                _constraints.RemoveConstraints(array, false);
            }
            if (reservations.Count != 0) {
                IReservation[] array = (IReservation[])reservations.ToArray(typeof(IReservation));
                _reservations.RemoveReservations(array, false);
            }
        }

        // Collection change : handles activity deletion gathering the
        // constraints and reservations of the deleted activities
        void OnActivitiesDeleted(ICollection activities, HashSet constraints, 
            ArrayList reservations) {

            foreach (BaseActivity a in activities) {
                // The ID is released at once, so a later activity may reuse it even while the
                // dependent links are still being removed.
                _activityIDs.Remove(a.ID);
                a.SetInModel(false);
                OnActivityRemoved(a);

                foreach (IConstraint c in a.FromConstraints)
                    constraints.Add(c);
                foreach (IConstraint c in a.ToConstraints)
                    constraints.Add(c);

                // A reservation belongs to exactly one activity, so no set is needed to avoid
                // duplicates here.
                foreach (IReservation r in a.Reservations)
                    reservations.Add(r);
                
                // Child activities leave with their parent. Their IDs, constraints and
                // reservations go as well.
                if (a.ChildActivities.Count != 0)
                   OnActivitiesDeleted(a.ChildActivities, constraints, reservations);
            }
        }

        /// <summary>
        /// Handles collection change where resources are added:
        /// checks the resources and assigns missing IDs.
        /// </summary>
        /// <param name="resources">The resources which will be added to the model.</param>
        void OnAddingResources(ICollection resources) {
            String str = (resources.Count > 1) ? "Cannot add resources : " :
                                                 "Cannot add resource : ";
            foreach (IResource r in resources) {
                if (r.IsInModel)
                    throw new InvalidOperationException(str +
                        "The resource already belongs to a model !");
                if (r.ID == null || r.ID.Length == 0) {
                    r.ID = GetNextAvailableResourceID();
                } else {
                    if (_resourceIDs.ContainsKey(r.ID))
                        throw new InvalidOperationException(str +
                            "A resource with the same ID has already been added to the model (ID = " +
                            r.ID + " )");
                }
                if (r.ChildResources.Count != 0)
                    OnAddingResources(r.ChildResources);
            }
        }

        /// <summary>
        /// Handles collection change, after resources have been added.
        /// </summary>
        /// <param name="resources">The resources which were added to the Gantt model.</param>
        void OnResourcesAdded(ICollection resources) {
            foreach (BaseResource r in resources) {
                _resourceIDs.Add(r.ID, r);
                r.SetInModel(true);
                OnResourceAdded(r);
                if (r.ChildResources.Count != 0)
                    OnResourcesAdded(r.ChildResources);
            }
        }

        // Collection change : handles resource deletion, removing the
        // reservations of the deleted resources
        void OnResourcesDeleted(IResource[] resources) {
            // Only reservations depend on resources. Constraints link activities and are not
            // affected.
            ArrayList reservations = new ArrayList(_reservations.Count);

            OnResourcesDeleted(resources, reservations);

            if (reservations.Count != 0) {
                IReservation[] array = (IReservation[])reservations.ToArray(typeof(IReservation));
                _reservations.RemoveReservations(array, false);
            }
        }

        // Collection change : handles resource deletion gathering the
        // reservations of the deleted resources
        void OnResourcesDeleted(ICollection resources, ArrayList reservations) {
            foreach (BaseResource r in resources) {
                _resourceIDs.Remove(r.ID);
                r.SetInModel(false);
                OnResourceRemoved(r);
                foreach (IReservation res in r.Reservations)
                    reservations.Add(res);
                // Child resources are removed with their parent, along with their reservations.
                if (r.ChildResources.Count != 0)
                    OnResourcesDeleted(r.ChildResources, reservations);
            }
        }

        /// <summary>
        /// Handles collection change, after constraints have been added.
        /// </summary>
        /// <param name="constraints">The constraints which were added to the Gantt model.</param>
        void OnConstraintsAdded(IConstraint[] constraints) {
            foreach (BaseConstraint constraint in constraints) {
                constraint.SetInModel(true);
                // The read-only collections on both activities are updated only after the
                // constraint is in the model, so FindConstraint and the cycle check see it from
                // both ends.
                BaseReadOnlyConstraintCollection c =
                    constraint.FromActivity.FromConstraints as BaseReadOnlyConstraintCollection;
                c.OnConstraintAdded(constraint);
                c = constraint.ToActivity.ToConstraints as BaseReadOnlyConstraintCollection;
                c.OnConstraintAdded(constraint);

                OnConstraintAdded(constraint);
            }
        }

        /// <summary>
        /// Handles collection change, after reservations have been added.
        /// </summary>
        /// <param name="reservations">The reservations which were added to the Gantt model.</param>
        void OnReservationsAdded(IReservation[] reservations) {
            foreach (BaseReservation reservation in reservations) {
                reservation.SetInModel(true);
                BaseReadOnlyReservationCollection c =
                    reservation.Activity.Reservations as
                    BaseReadOnlyReservationCollection;
                c.OnReservationAdded(reservation);
                // A reservation may exist without a resource. Only the activity side is then
                // linked.
                if (reservation.Resource != null) {
                    c = reservation.Resource.Reservations as
                        BaseReadOnlyReservationCollection;
                    c.OnReservationAdded(reservation);
                }
                OnReservationAdded(reservation);
            }
        }

        /// <summary>
        /// Handles collection change, after constraints have been removed.
        /// </summary>
        /// <param name="constraints">The constraints which were removed from the Gantt model.</param>
        void OnConstraintsDeleted(IConstraint[] constraints) {
            foreach (BaseConstraint constraint in constraints) {
                constraint.SetInModel(false);
                BaseReadOnlyConstraintCollection c =
                    constraint.FromActivity.FromConstraints as BaseReadOnlyConstraintCollection;
                c.OnConstraintRemoved(constraint);
                c = constraint.ToActivity.ToConstraints as BaseReadOnlyConstraintCollection;
                c.OnConstraintRemoved(constraint);
                OnConstraintRemoved(constraint);
            }
        }

        /// <summary>
        /// Handles collection change, after reservations have been removed.
        /// </summary>
        /// <param name="reservations">The reservations which were removed from the Gantt model.</param>
        void OnReservationsDeleted(IReservation[] reservations) {
            foreach (BaseReservation reservation in reservations) {
                reservation.SetInModel(false);
                BaseReadOnlyReservationCollection c =
                    reservation.Activity.Reservations as
                    BaseReadOnlyReservationCollection;
                c.OnReservationRemoved(reservation);
                if (reservation.Resource != null) {
                    c = reservation.Resource.Reservations as
                        BaseReadOnlyReservationCollection;
                    c.OnReservationRemoved(reservation);
                }
                OnReservationRemoved(reservation);
            }
        }

        void OnReservationResourceChanging(IReservation reservation,
                                           IResource oldResource,
                                           IResource newResource) {
            if (newResource != null) {
                // The new resource must be in this model specifically, not in some other one. A
                // null resource is allowed and detaches the reservation.
                if (newResource.GanttModel != this || !newResource.IsInModel) {
                    throw new InvalidOperationException(
                        "Cannot change resource : The new resource for the reservation is not part of the model !");
                }
            }
        }

        void OnReservationResourceChanged(IReservation reservation,
                                           IResource oldResource,
                                           IResource newResource) {
            // The reservation is moved from the old resource's list to the new one's, so that each
            // resource's Reservations stays in step with the reservation's Resource.
            if (oldResource != null) {
                BaseReadOnlyReservationCollection c =
                    oldResource.Reservations as
                    BaseReadOnlyReservationCollection;
                c.OnReservationRemoved(reservation);
            }
            if (newResource != null) {
                BaseReadOnlyReservationCollection c =
                    newResource.Reservations as
                    BaseReadOnlyReservationCollection;
                c.OnReservationAdded(reservation);
            }
        }

        void CheckDuplicateReservations() {
            foreach (IReservation r in _reservations) {
                IActivity a = r.Activity;
                IResource res = r.Resource;
                foreach (IReservation r2 in a.Reservations) {
                    if (r2 != r && r2.Resource.ID == res.ID) {
                        throw new InvalidOperationException(
                            "The same reservation is located twice in the model !");
                    }
                }
            }
        }

        // Collection change : handles reservation addition
        void OnAddingReservations(IReservation[] reservations) {
            String str = (reservations.Length > 1) ? "Cannot add reservations : " :
                                                     "Cannot add reservation : ";
            foreach (IReservation r in reservations) {
                if (r.IsInModel)
                    throw new InvalidOperationException(str +
                        "The reservation already belongs to a model !");

                // The activity and resource must already be added. Reservations never point at
                // objects outside the model.
                IActivity a = r.Activity;
                if (!a.IsInModel)
                    throw new InvalidOperationException(str +
                        "The activity for the reservation is not part of the model !");
                
                IResource res = r.Resource;
                if (res != null && !res.IsInModel)
                    throw new InvalidOperationException(str +
                        "The resource for the reservation is not part of the model !");

                // An activity may reserve a given resource only once. The comparison is by
                // resource ID, and existing reservations without a resource are skipped.
                foreach (IReservation r2 in a.Reservations) {
                    if (res != null && r2.Resource != null && r2.Resource.ID == res.ID)
                        throw new InvalidOperationException(str +
                            "The same reservation already exists in the model !");
                }
            }
        }

        static IActivity GetParentActivity(IActivity activity, Hashtable newParents) {
            // An entry in the map replaces the real parent, which lets a move be tested before the
            // hierarchy is changed. Contains is used instead of a null check because a null value
            // is a meaningful entry: it means the activity becomes top-level.
            if (newParents != null && newParents.Contains(activity)) {
                return newParents[activity] as IActivity;
            }
            return activity.Parent;
        }
        
        static ICollection GetChildActivities(IActivity activity, Hashtable newChildren) {
            // An entry in the map replaces the real child list. The move check uses it to show the
            // old parent without the moved activity and the new parent with it.
            if (newChildren != null && newChildren.Contains(activity)) {
                return newChildren[activity] as ICollection;
            }
            return activity.ChildActivities;
        }

        void CheckCyclicConstraints() {
            HashSet currentPath = new HashSet();
            HashSet alreadyVisited = new HashSet();
            // Each constraint's source starts a search, but the shared visited set keeps the total
            // work to one pass over the graph. An empty constraint list checks nothing.
            foreach (IConstraint c in _constraints) {
                CheckCyclicConstraints(c.FromActivity, null, null, null,
                    alreadyVisited, currentPath);
            }
        }

        void CheckCyclicConstraints(IActivity activity, Hashtable newLinks) {
            CheckCyclicConstraints(activity, newLinks, null, null, new HashSet(),
                                   new HashSet());
        }

        internal static void 
            CheckCyclicConstraints(IActivity activity, Hashtable newLinks,
                                   Hashtable newParents, Hashtable newChildren) {
            CheckCyclicConstraints(activity, newLinks, newParents, newChildren,
                                   new HashSet(), new HashSet());
        }

        // throws a BadConstraintPathException exception in case there are some cycles in the constraints
        static void CheckCyclicConstraints(IActivity activity, Hashtable newLinks,
                                           Hashtable newParents, Hashtable newChildren,
                                           HashSet currentPath, HashSet alreadyVisited) {
            // Each activity's search finishes once. Later paths that reach it again stop here and
            // skip the re-walk, which keeps the check linear in the number of edges.
            if (alreadyVisited.Contains(activity))
                return;

            // An activity still on the current path has been reached again from itself through
            // constraints or through a parent-to-children descent, so the graph has a cycle.
            if (currentPath.Contains(activity))
                throw new BadConstraintPathException("Cyclic constraint detected !");

            // The activity stays in the path set only while its own subtree and successors are
            // being explored. It is removed at the end so that sibling branches which reach it
            // again are not reported as cycles.
            currentPath.Add(activity);

            ICollection children = GetChildActivities(activity, newChildren);
            
            // Only leaf activities follow constraint edges. A constraint on a summary activity
            // applies to every leaf below it, so the walk below goes up the ancestor chain and
            // gathers the outgoing constraints of the leaf and of all its ancestors. For example,
            // if parent P has a constraint to X, each leaf child of P is treated as linking to X.
            if (children.Count == 0) {
                HashSet toActivities = new HashSet();
                // The parent is taken from the planned hierarchy when one is given. A pending move
                // is then checked against its future ancestors instead of its current ones.
                for (IActivity a = activity; a != null; a = GetParentActivity(a, newParents)) {
                    foreach (IConstraint constraint in a.FromConstraints) {
                        toActivities.Add(constraint.ToActivity);
                    }
                    // Constraints that are being added in the current batch are not yet in
                    // FromConstraints. They are supplied through this source-to-targets map so
                    // that they take part in the cycle search.
                    if (newLinks != null) {
                        ICollection linked = newLinks[a] as ICollection;
                        if (linked != null) {
                            foreach (IActivity la in linked) {
                                toActivities.Add(la);
                            }
                        }
                    }
                }

                // The targets are gathered into a set first. A target reachable through several
                // ancestors is then visited once per leaf instead of once per constraint.
                foreach (IActivity a in toActivities) {
                    CheckCyclicConstraints(a, newLinks, newParents, newChildren,
                                           currentPath, alreadyVisited);
                }
            } else {
                // A summary activity has no edges of its own in this walk. Its reachability comes
                // from its children, so the search descends into all of them.
                foreach (IActivity a in children) {
                    CheckCyclicConstraints(a, newLinks, newParents, newChildren,
                                           currentPath, alreadyVisited);
                }
            }
            
            // The activity is marked fully explored before it leaves the current path. The order
            // of these two steps does not change the result, because nothing else runs in between.
            alreadyVisited.Add(activity);

            currentPath.Remove(activity);
        }

        // Collection change : handles hierarchical constraint addition
        void OnAddingConstraints(IConstraint[] constraints) {
            // An empty array passes with no checks and builds an empty map.
            int len = constraints.Length;
            String str = (len > 1) ? "Cannot add constraints : " :
                                     "Cannot add constraint : ";
            // This maps each source activity to the targets it gains in this batch. Several
            // constraints in one add call are then checked together, and a cycle formed only by
            // their combination is still found.
            Hashtable newLinks = new Hashtable(len);
            for (int i = 0; i < len; i++) {
                IConstraint constraint = constraints[i];
                if (constraint.IsInModel)
                    throw new InvalidOperationException(str +
                        "The constraint already belongs to a model !");
                
                IActivity a1 = constraint.FromActivity;
                IActivity a2 = constraint.ToActivity;
                
                if (!a1.IsInModel)
                    throw new InvalidOperationException(str +
                        "The source activity of the constraint is not part of the model !");

                if (!a2.IsInModel)
                    throw new InvalidOperationException(str +
                        "The destination activity of the constraint is not part of the model !");

                // The checks below run only while validation is on. When it is off, ancestor
                // links, duplicates and cycles are all accepted here.
                if (EnsureValidConstraints) {
                    // A constraint between an activity and its own ancestor or descendant is
                    // refused. With inherited constraints it would make the summary depend on its
                    // own leaves and close a cycle at once.
                    if (GanttModelUtil.IsAnAncestorActivity(a1, a2))
                        throw new BadConstraintPathException(str +
                            "The source activity of the constraint cannot be an ancestor of the destination activity !");
                    if (GanttModelUtil.IsAnAncestorActivity(a2, a1))
                        throw new BadConstraintPathException(str +
                            "The destination activity of the constraint cannot be an ancestor of the source activity !");

                    // check duplicate constraint : the exact same constraint between 2 activities
                    // ignore constraint type in checking
                    foreach (IConstraint c in a1.FromConstraints) {
                        // Duplicates are found by comparing the target's ID in either direction of
                        // search, so a second constraint between the same two activities is
                        // refused even if its type differs. Constraints that are earlier in the
                        // same batch are not yet in FromConstraints and are not compared here.
                        if (c.ToActivity.ID == a2.ID) {
                            throw new BadConstraintPathException(str +
                            "Constraint already present !");
                        }
                    }

                    // The targets are keyed by the source activity object, not by its ID. Several
                    // constraints from one source collect in one list.
                    ArrayList l = (newLinks[constraint.FromActivity] as ArrayList);
                    if (l == null) {
                        l = new ArrayList();
                        newLinks[constraint.FromActivity] = l;
                    }
                    l.Add(constraint.ToActivity);
                }
            }

            if (EnsureValidConstraints) {
                try {
                    HashSet currentPath = new HashSet();
                    HashSet alreadyVisited = new HashSet();
                        
                    // The visited sets are shared across the whole batch. Once one source has been
                    // fully explored, later sources that reach it skip it.
                    for (int i = 0, len2 = constraints.Length; i < len2; i++) {
                        CheckCyclicConstraints(constraints[i].FromActivity,
                                               newLinks,
                                               null, null,
                                               currentPath, alreadyVisited);
                    }

                } catch (Exception e) {
                    // Any error from the walk is rethrown as a bad constraint path. The single or
                    // plural prefix is put before the inner message.
                    throw new BadConstraintPathException(str + e.Message);
                }
            }
        }

        // Collection change : handles hierarchical constraint modification
        void OnMovingActivities(IActivity activity,
            IActivity oldParent,
            IActivity newParent) {

            // No check is needed when the parent does not change, or when validation is off. A
            // reorder among siblings cannot create a cycle.
            if (EnsureValidConstraints && oldParent != newParent) {
                try {
                    Hashtable newParents = new Hashtable();
                    Hashtable newChildren = new Hashtable();

                    // The move is simulated without changing the model. The activity's parent is
                    // overridden, and the children lists of both the old and the new parent are
                    // rebuilt below.
                    newParents[activity] = newParent;

                    IActivityCollection tmp = (oldParent != null) ?
                        oldParent.ChildActivities :
                        activity.GanttModel.Activities;

                    // The lists are copied so that the simulated removal and insertion never touch
                    // the live collections. If the check throws, the model stays as it was.
                    ArrayList tmp2 = new ArrayList(tmp);
                    tmp2.Remove(activity);
                    // A top-level old parent is represented by the model's root collection. No
                    // override is recorded for it, because the cycle walk reaches activities
                    // through parents and children, not through the root list.
                    if (oldParent != null)
                        newChildren[oldParent] = tmp2;

                    tmp = (newParent != null) ? newParent.ChildActivities :
                        activity.GanttModel.Activities;
                    
                    tmp2 = new ArrayList(tmp);
                    tmp2.Add(activity);
                    // Adding at the end is enough for the check. The position among siblings does
                    // not change which activities inherit which constraints.
                    if (newParent != null)
                        newChildren[newParent] = tmp2;

                    // Only the moved activity's subtree and its successors are searched, from
                    // fresh visited sets. Any new cycle must pass through constraints that the
                    // move changes.
                    CheckCyclicConstraints(activity, null, newParents, newChildren);

                } catch (Exception e) {
                    // Any failure during the simulation is reported as a bad constraint path, with
                    // the inner message kept after the prefix.
                    throw new BadConstraintPathException(
                        "Cannot move activity : " + e.Message);
                }
            }
        }
        // Extension Points
        /// <summary>
        /// Handles an activity after addition of the activity into the Gantt model.
        /// </summary>
        /// <param name = "activity">The activity which was added to the Gantt model.</param>
        protected virtual void OnActivityAdded(IActivity activity) {
            
        }

        /// <summary>
        /// Handles a resource after addition of the resource into the Gantt model.
        /// </summary>
        /// <param name = "resource">The resource which was added to the Gantt model.</param>
        protected virtual void OnResourceAdded(IResource resource) {
            
        }

        /// <summary>
        /// Handles a constraint after addition of the constraint into the Gantt model.
        /// </summary>
        /// <param name = "constraint">The constraint which was added to the Gantt model.</param>
        protected virtual void OnConstraintAdded(IConstraint constraint) {
            
        }

        /// <summary>
        /// Handles a reservation after addition of the reservation into the Gantt model.
        /// </summary>
        /// <param name = "reservation">The reservation which was added to the Gantt model.</param>
        protected virtual void OnReservationAdded(IReservation reservation) {
            
        }

        /// <summary>
        /// Handles an activity after removal of the activity from the Gantt model.
        /// </summary>
        /// <param name = "activity">The activity which was removed from the Gantt model.</param>
        protected virtual void OnActivityRemoved(IActivity activity) {
            
        }

        /// <summary>
        /// Handles a resource after removal of the resource from the Gantt model.
        /// </summary>
        /// <param name = "resource">The resource which was removed from the Gantt model.</param>
        protected virtual void OnResourceRemoved(IResource resource) {
            
        }

        /// <summary>
        /// Handles a constraint after removal of the constraint from the Gantt model.
        /// </summary>
        /// <param name = "constraint">The constraint which was removed from the Gantt model.</param>
        protected virtual void OnConstraintRemoved(IConstraint constraint) {
            
        }

        /// <summary>
        /// Handles a reservation after removal of the reservation from the Gantt model.
        /// </summary>
        /// <param name = "reservation">The reservation which was removed from the Gantt model.</param>
        protected virtual void OnReservationRemoved(IReservation reservation) {
            
        }


        /// <summary>
        /// Handles change in activities before a change is performed in the activities.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnActivitiesChanging(ActivitiesChangeEventArgs e) {
            // During an update batch the listeners are neither told nor asked, so they cannot
            // cancel. The model's own checks and bookkeeping below still run for every change.
            if (!IsUpdating) {
                // Raise the ActivitiesChanging event
                if (_activitiesChangingHandler != null) {
                    _activitiesChangingHandler(this, e);
                    // A cancel from a listener returns before the model's checks. The caller must
                    // also see the cancel flag and leave the change undone, as MoveActivity does.
                    if (e.Cancel)
                        return;
                }
            }
            // movements imply several side effects which need to be handled beforehand (not in the ActivitiesChanged event)
            if (e.Action == ActivitiesAction.Move) {
                OnMovingActivities(e.Activity, e.OldParent, e.NewParent);
            } else {
                switch (e.Action) {
                    case ActivitiesAction.Add : OnAddingActivities(e.Children); break;
                    case ActivitiesAction.PropertyChange :
                        // The ID change is validated before it is applied, so a duplicate or empty
                        // ID throws and the old key stays valid in the ID map.
                        if (e.Property == "ID") OnActivityIDChanging(e.OldValue as String, e.Value as String);
                        break;
                    // no actions are performed on the model before the activities are     
                    // removed or updated
                    default : break;
                }
            }
        }

        /// <summary>
        /// Handles change in activities after a change has been performed in the activities.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnActivitiesChanged(ActivitiesChangeEventArgs e) {
            // cancel property is always false in the 'changed' events
            // movements were handled in the 'changing' event
            switch (e.Action) {
                // The bookkeeping runs before the listeners are told. Handlers then see the ID
                // map, the in-model flags and the dependent constraints and reservations already
                // updated.
                case ActivitiesAction.Delete : OnActivitiesDeleted(e.Children); break;
                case ActivitiesAction.Add : OnActivitiesAdded(e.Children); break;
                case ActivitiesAction.PropertyChange : 
                    // The ID map is rekeyed only after the change. The activity is looked up under
                    // its old ID, so both the changing and the changed notification must be sent
                    // for the map to stay consistent.
                    if (e.Property == "ID") OnActivityIDChanged(e.Activity, e.OldValue as String, e.Value as String);
                    break;
                // no actions are performed on the model after the activities are moved,
                // as the notification is asynchronous with respect to the modification,
                // we simply notify and do nothing, the model is already in a legal state.
                default : break;
            }
            
            // Listeners are not told during a batch. EndUpdate then sends one general notification
            // per kind instead.
            if (!IsUpdating) {
                // Raise the ActivitiesChanged event
                if (_activitiesChangedHandler != null) {
                    _activitiesChangedHandler(this, e);
                }
            }
        }

        /// <summary>
        /// Handles change in resources before a change is performed in the resources.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnResourcesChanging(ResourcesChangeEventArgs e) {
            if (!IsUpdating) {
                // Raise the ResourcesChanging event
                if (_resourcesChangingHandler != null) {
                    _resourcesChangingHandler(this, e);
                    if (e.Cancel)
                        return;
                }
            }
            switch (e.Action) {
                // perform global checks in the model level
                case ResourcesAction.Add : OnAddingResources(e.Children); break;
                case ResourcesAction.PropertyChange : 
                    if (e.Property == "ID") OnResourceIDChanging(e.OldValue as String, e.Value as String); 
                    break;
                // no actions are performed on the model before the resources are
                // removed or updated
                default : break;
            }

        }

        /// <summary>
        /// Handles change in resources after a change has been performed in the resources.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnResourcesChanged(ResourcesChangeEventArgs e) {
            // cancel property is always false in the 'changed' events
            switch (e.Action) {
                case ResourcesAction.Delete : OnResourcesDeleted(e.Children); break;
                case ResourcesAction.Add : OnResourcesAdded(e.Children); break;
                case ResourcesAction.PropertyChange :
                    if (e.Property == "ID") OnResourceIDChanged(e.Resource, e.OldValue as String, e.Value as String);
                    break;

                default : break;
            }
            
            if (!IsUpdating) {
                // Raise the ResourcesChanged event
                if (_resourcesChangedHandler != null) {
                    _resourcesChangedHandler(this, e);
                }
            }
        }

        /// <summary>
        /// Handles change in constraints before a change is performed in the constraints.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnConstraintsChanging(ConstraintsChangeEventArgs e) {
            if (!IsUpdating) {
                // Raise the ConstraintsChanging event
                if (_constraintsChangingHandler != null) {
                    _constraintsChangingHandler(this, e);
                    if (e.Cancel)
                        return;
                }
            }
            switch (e.Action) {
                 // perform global checks in the model level
                case ConstraintsAction.Add :   OnAddingConstraints(e.Constraints); break;                
                // no actions are performed on the model before the constraints are
                // removed
                default : break;
            }
        }

        /// <summary>
        /// Handles change in constraints after a change has been performed in the constraints.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnConstraintsChanged(ConstraintsChangeEventArgs e) {
            // cancel property is always false in the 'changed' events
            switch (e.Action) {
                case ConstraintsAction.Delete : OnConstraintsDeleted(e.Constraints); break;
                case ConstraintsAction.Add : OnConstraintsAdded(e.Constraints); break;
                default : break;
            }

            if (!IsUpdating) {
                // Raise the ConstraintsChanged event
                if (_constraintsChangedHandler != null) {
                    _constraintsChangedHandler(this, e);
                }
            }
        }

        /// <summary>
        /// Handles change in reservations before a change is performed in the reservations.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnReservationsChanging(ReservationsChangeEventArgs e) {
            if (!IsUpdating) {
                // Raise the ReservationsChanging event
                if (_reservationsChangingHandler != null) {
                    _reservationsChangingHandler(this, e);
                    if (e.Cancel)
                        return;
                }
            }
            switch (e.Action) {
                // perform global checks in the model level
                case ReservationsAction.Add :   OnAddingReservations(e.Reservations); break;
                case ReservationsAction.PropertyChange :
                    if (e.Property == "Resource")
                        OnReservationResourceChanging(e.Reservation,
                                                      e.OldValue as IResource,
                                                      e.Value as IResource);
                    break;
                // no actions are performed on the model before the reservations are
                // removed
                default : break;
            }
        }

        /// <summary>
        /// Handles change in reservations after a change has been performed in the reservations.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        /// <remarks>
        /// You should not call the base implementation if you handle an event in
        /// your own way. This method raises the event if a code delegate or an
        /// event-handling method has been set in the Gantt model.
        /// </remarks>
        protected internal virtual void OnReservationsChanged(ReservationsChangeEventArgs e) {
            // cancel property is always false in the 'changed' events
            switch (e.Action) {
                case ReservationsAction.Delete : OnReservationsDeleted(e.Reservations); break;
                case ReservationsAction.Add : OnReservationsAdded(e.Reservations); break;
                case ReservationsAction.PropertyChange :
                    if (e.Property == "Resource")
                        OnReservationResourceChanged(e.Reservation,
                                                     e.OldValue as IResource,
                                                     e.Value as IResource);
                    break;
                default : break;
            }
            
            if (!IsUpdating) {
                // Raise the ReservationsChanged event
                if (_reservationsChangedHandler != null) {
                    _reservationsChangedHandler(this, e);
                }
            }
        }

        /// <summary>
        /// Begins an update batch on the model.
        /// </summary>
        /// <remarks>
        /// Use this method when adding a lot of data to your model.
        /// You must call EndUpdate when you are done with your update.
        /// While in an update batch, change notifications are not sent, so that
        /// the model is not updated in a view.
        /// </remarks>
        public virtual void BeginUpdate() {
            // The counter allows nested batches. Only the outermost EndUpdate ends the batch.
            _updating++;
        }

        /// <summary>
        /// Ends an update batch on the model.
        /// </summary>
        /// <remarks>
        /// Please refer to BeginUpdate for an explanation of update batches.
        /// </remarks>
        public virtual void EndUpdate() {
            // The counter never drops below zero. An EndUpdate without a matching BeginUpdate does
            // nothing. When the last batch ends, four argument-less change notifications are sent,
            // one per kind, so that views reload everything they missed.
            if (_updating > 0 && --_updating == 0) {
                OnActivitiesChanged(new ActivitiesChangeEventArgs());
                OnResourcesChanged(new ResourcesChangeEventArgs());
                OnConstraintsChanged(new ConstraintsChangeEventArgs());
                OnReservationsChanged(new ReservationsChangeEventArgs());
            }
        }

        /// <summary>
        /// Checks whether a model is in an update batch between BeginUpdate
        /// and EndUpdate.
        /// </summary>
        /// <value>
        /// A value indicating whether a model is in an update batch.
        /// </value>
        /// <remarks>
        /// Please refer to <see cref="ILOG.Views.Gantt.Data.BaseGanttModel.BeginUpdate"/> 
        /// for an explanation of the update batches.
        /// </remarks>
        [Browsable(false)]
        public bool IsUpdating {
            get {
                // Any nesting depth above zero counts as updating.
                return _updating != 0;
            }
        }

        /// <summary>
        /// Begin intialization of the gantt model.
        /// Use this method if you need to set the model after it has already
        /// been added to a Gantt view for example declaratively in a .cs file,
        /// using the 'initializeComponent' method.
        /// </summary>
        public virtual void BeginInit() {
            // Initialization reuses the update batch. No notifications are sent while designer
            // code sets properties, and EndInit sends the refresh.
            BeginUpdate();
        }

        /// <summary>
        /// End intialization of the Gantt model.
        /// </summary>
        public virtual void EndInit() {
            EndUpdate();
        }

        class InternalEnumerable : IEnumerable {
            private IEnumerator _enumerator;

            public InternalEnumerable(IEnumerator enumerator) {
                _enumerator = enumerator;
            }

            public IEnumerator GetEnumerator() {
                return _enumerator;
            }
        }
    }   
}
