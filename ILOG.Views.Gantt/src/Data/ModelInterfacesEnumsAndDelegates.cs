/*
 * Declares the public contract of the Gantt data model. IGanttModel owns four collections
 * (activities, resources, constraints and reservations), each with a Changing/Changed event pair,
 * factory methods and lookups by ID. Activities and resources form trees through Parent and child
 * collections. A reservation ties one activity to one resource, and a constraint ties a
 * from-activity to a to-activity with a ConstraintType. The action enums, carried by the event
 * arguments, give several names to the same value, so a switch can list only one name per value.
 */
namespace ILOG.Views.Gantt.Data {
    /// <summary>
    /// Add = 0, Delete = 1, PropertyChange = 2, Move = 3, Reset = 4; Create, Added and Created
    /// equal Add, Removed and Deleted equal Delete, and Changed equals PropertyChange.
    /// </summary>
    public enum ActivitiesAction {
        Add,
        Create = Add,
        Delete,
        PropertyChange,
        Move,
        Reset,
        Added = Add,
        Created = Add,
        Removed = Delete,
        Deleted = Delete,
        Changed = PropertyChange
    }

    public delegate void ActivitiesChangeEventHandler(object sender, ActivitiesChangeEventArgs e);

    /// <summary>
    /// Free is the same value (0) as AsSoonAsPossible, so AsLateAsPossible continues from it at 1.
    /// </summary>
    public enum ActivityConstraintType {
        AsSoonAsPossible,
        Free = AsSoonAsPossible,
        AsLateAsPossible,
        FinishNoLaterThan,
        FinishNoEarlierThan,
        StartNoEarlierThan,
        StartNoLaterThan,
        FinishOn,
        StartOn
    }

    /// <summary>
    /// Dependency kinds linking one activity endpoint (start or end) to another.
    /// </summary>
    public enum ConstraintType {
        StartToStart,
        StartToEnd,
        EndToStart,
        EndToEnd
    }

    public enum ConstraintsAction {
        Add,
        Delete,
        PropertyChange,
        Reset
    }

    public delegate void ConstraintsChangeEventHandler(object sender, ConstraintsChangeEventArgs e);

    public delegate void GanttModelAdapterEventHandler(object sender, GanttModelAdapterEventArgs e);

    /// <summary>
    /// Activity node. Parent and ChildActivities form the hierarchy, and Reservations,
    /// ToConstraints and FromConstraints expose links to other model objects.
    /// </summary>
    public interface IActivity {
        IGanttModel GanttModel {
            get;
        }

        bool IsInModel {
            get;
        }

        IActivity Parent {
            get;
        }

        string ID {
            get;
            set;

        }

        string Info {
            get;
            set;

        }

        bool IsSummary {
            get;
        }

        bool Milestone {
            get;
            set;

        }

        bool Adjusting {
            get;
            set;

        }

        string Name {
            get;
            set;

        }

        System.DateTime StartTime {
            get;
            set;

        }

        System.DateTime EndTime {
            get;
            set;

        }

        /// <summary>
        /// TimeInterval, StartTime, EndTime and Duration are separate settable views of the same
        /// timing.
        /// </summary>
        DateTimeInterval TimeInterval {
            get;
            set;

        }

        System.TimeSpan Duration {
            get;
            set;

        }

        float WorkComplete {
            get;
            set;

        }

        IActivityCollection ChildActivities {
            get;
        }

        System.Collections.ICollection Reservations {
            get;
        }

        System.Collections.ICollection ToConstraints {
            get;
        }

        System.Collections.ICollection FromConstraints {
            get;
        }
    }

    /// <summary>
    /// Ordered, index-based activity list; Activity is the owning parent and GanttModel the model
    /// it belongs to.
    /// </summary>
    public interface IActivityCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        IActivity Activity {
            get;
        }

        IGanttModel GanttModel {
            get;
        }

        IActivity this [int index]
        {
            get;
        }

        int Add(IActivity activity);

        void AddRange(IActivity[] activities);

        bool Contains(IActivity activity);

        int IndexOf(IActivity activity);

        void Insert(int index, IActivity activity);

        void InsertRange(int index, IActivity[] activities);

        void Remove(IActivity activity);

        void RemoveRange(int index, int count);

        void Clear();
    }

    /// <summary>
    /// Link between FromActivity and ToActivity; only Type and Info can be changed once the
    /// constraint is created.
    /// </summary>
    public interface IConstraint {
        IGanttModel GanttModel {
            get;
        }

        bool IsInModel {
            get;
        }

        IActivity FromActivity {
            get;
        }

        IActivity ToActivity {
            get;
        }

        ConstraintType Type {
            get;
            set;

        }

        string Info {
            get;
            set;
        }
    }

    /// <summary>
    /// Unordered constraint set with no indexer, unlike the activity and resource lists.
    /// </summary>
    public interface IConstraintCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        IGanttModel GanttModel {
            get;
        }

        bool Contains(IConstraint constraint);

        void Add(IConstraint constraint);

        void AddRange(IConstraint[] constraints);

        void Remove(IConstraint constraint);

        void RemoveRange(IConstraint[] constraints);

        void Clear();
    }

    /// <summary>
    /// Central model. BeginUpdate and EndUpdate bracket batches of changes. Each collection has a
    /// matching Changing/Changed event pair and creation, lookup and move methods.
    /// </summary>
    public interface IGanttModel {
        void BeginUpdate();

        void EndUpdate();

        event ActivitiesChangeEventHandler ActivitiesChanging;

        event ActivitiesChangeEventHandler ActivitiesChanged;

        IActivityCollection Activities {
            get;
        }

        IActivity FindActivity(string id);

        IActivity NewActivity();

        void MoveActivity(IActivity activity, IActivity parent, int index);

        event ResourcesChangeEventHandler ResourcesChanging;

        event ResourcesChangeEventHandler ResourcesChanged;

        IResourceCollection Resources {
            get;
        }

        IResource FindResource(string id);

        IResource NewResource();

        void MoveResource(IResource resource, IResource parent, int index);

        event ConstraintsChangeEventHandler ConstraintsChanging;

        event ConstraintsChangeEventHandler ConstraintsChanged;

        IConstraintCollection Constraints {
            get;
        }

        /// <summary>
        /// Constraints are created from two activities and a type, and looked up by the pair of
        /// activity IDs.
        /// </summary>
        IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, 
			ConstraintType type);

        IConstraint FindConstraint(string fromActivityID, string toActivityID);

        event ReservationsChangeEventHandler ReservationsChanging;

        event ReservationsChangeEventHandler ReservationsChanged;

        IReservationCollection Reservations {
            get;
        }

        /// <summary>
        /// Reservations are created from an activity and a resource, and looked up by the pair of
        /// their IDs.
        /// </summary>
        IReservation NewReservation(IActivity activity, IResource resource);

        IReservation FindReservation(string activityID, string resourceID);
    }

    /// <summary>
    /// Access to values by string name.
    /// </summary>
    public interface INamedIndexerProvider {
        object this [string name]{ get; set; }
    }

    /// <summary>
    /// Supplies property descriptors for a type, given a base type and an attribute filter.
    /// </summary>
    public interface IPropertyDescriptorProvider {
        System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Type baseType, 
			System.Type type, System.Attribute[] attrs);
    }

    /// <summary>
    /// Assignment of an activity to a resource; the activity is fixed, the resource can be
    /// reassigned, and Units is a float amount.
    /// </summary>
    public interface IReservation {
        IGanttModel GanttModel {
            get;
        }

        bool IsInModel {
            get;
        }

        IActivity Activity {
            get;
        }

        IResource Resource {
            get;
            set;

        }

        string Info {
            get;
            set;

        }

        float Units {
            get;
            set;

        }
    }

    public interface IReservationCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        IGanttModel GanttModel {
            get;
        }

        bool Contains(IReservation reservation);

        void Add(IReservation reservation);

        void AddRange(IReservation[] reservations);

        void Remove(IReservation reservation);

        void RemoveRange(IReservation[] reservations);

        void Clear();
    }

    /// <summary>
    /// Resource node in a tree (Parent, ChildResources), with a float MaxUnits capacity;
    /// GetReservations filters reservations by a DateTimeInterval.
    /// </summary>
    public interface IResource {
        IGanttModel GanttModel {
            get;
        }

        bool IsInModel {
            get;
        }

        IResource Parent {
            get;
        }

        string ID {
            get;
            set;

        }

        string Name {
            get;
            set;

        }

        string Info {
            get;
            set;

        }

        float MaxUnits {
            get;
            set;

        }

        IResourceCollection ChildResources {
            get;
        }

        System.Collections.ICollection Reservations {
            get;
        }

        System.Collections.ICollection GetReservations(DateTimeInterval interval);
    }

    public interface IResourceCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        IResource Resource {
            get;
        }

        IGanttModel GanttModel {
            get;
        }

        IResource this [int index]
        {
            get;
        }

        int Add(IResource resource);

        void AddRange(IResource[] resources);

        bool Contains(IResource resource);

        int IndexOf(IResource resource);

        void Insert(int index, IResource resource);

        void InsertRange(int index, IResource[] resources);

        void Remove(IResource resource);

        void RemoveRange(int index, int count);

        void Clear();
    }

    /// <summary>
    /// Ways to express lag: as a duration or a percentage, each with an elapsed variant.
    /// </summary>
    public enum LagFormat {
        Duration,
        EllapsedDuration,
        Percentage,
        EllapsedPercentage
    }

    public delegate void LevelingProgressEventHandler(object source, LevelingProgressEventArgs e);

    /// <summary>
    /// Add = 0, Delete = 1, PropertyChange = 2, Reset = 3; Create and Added equal Add.
    /// </summary>
    public enum ReservationsAction {
        Add,
        Create = Add,
        Delete,
        PropertyChange,
        Reset,
        Added = Add
    }

    public delegate void ReservationsChangeEventHandler(object sender, ReservationsChangeEventArgs e);

    public enum ResourceType {
        Work,
        Material
    }

    /// <summary>
    /// Insert equals Add (0) and Remove equals Delete (1); PropertyChange follows at 2, then Move =
    /// 3 and Reset = 4.
    /// </summary>
    public enum ResourcesAction {
        Add,
        Delete,
        Insert = Add,
        Remove = Delete,
        PropertyChange,
        Move,
        Reset
    }

    public delegate void ResourcesChangeEventHandler(object sender, ResourcesChangeEventArgs e);

    public delegate void XmlElementSerializedEventHandler(object sender, XmlElementSerializedEventArgs e);
}
