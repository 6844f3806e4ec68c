using ILOG.Views.Internal.Collections;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace ILOG.Views.Gantt.Data {
    /// <summary>
    /// Provides methods to fill an GanttModel with data from an External DataSet, and vice versa.
    /// </summary>
    [DefaultProperty("GanttModel")]
    public abstract class BaseGanttModelAdapter : Component {
        private IGanttModel _model;

        private bool _acceptChangesDuringUpdate;

        private ActivityIndexComparer _activityComparer;
        private ResourceIndexComparer _resourceComparer;

        //===Constructors===

        /// <summary>
        /// Initializes a new instance of the GanttModelAdapter class.
        /// </summary>
        protected BaseGanttModelAdapter() {
            _acceptChangesDuringUpdate = true;
            
            _activityComparer = new ActivityIndexComparer(this);
            _resourceComparer = new ResourceIndexComparer(this);
        }

        //===Properties===

        #region GanttModel

        /// <summary>
        /// The Gantt Data Model connected to the adapter.
        /// </summary>
        [DescriptionAttribute ("The Gantt Data Model connected to the adapter.")]
        [DefaultValueAttribute(null)]
        public IGanttModel GanttModel {
            get { return _model; }
            set {
                // The handler is unhooked from the old model first. Otherwise a disposed old model
                // could still clear the new one.
                if (_model is IComponent)
                    ((IComponent)_model).Disposed -= 
                        new EventHandler(DetachModel);
                _model = value;
                if (_model is IComponent)
                    ((IComponent)_model).Disposed += 
                        new EventHandler(DetachModel);
            }
        }

        /// <summary>
        /// When the model is disposed, the adapter drops it. After that, Fill and Update throw
        /// until a new model is set.
        /// </summary>
        private void DetachModel(object sender, EventArgs e) {
            GanttModel = null;
        }

        #endregion        

        /// <summary>
        /// Whether or not Update will call DataSet.AcceptChanges.
        /// </summary>
        [DescriptionAttribute ("Whether or not Update will call DataSet.AcceptChanges.")]
        [DefaultValueAttribute(true)]
        [CategoryAttribute ("Update")]
        public bool AcceptChangesDuringUpdate {
            get { return _acceptChangesDuringUpdate; }
            set { _acceptChangesDuringUpdate = value; }
        }

        //===Implementation===

        private IActivity FindActivity (string id) {
            // A null or empty ID returns null without asking the model. It still needs a model
            // when the ID is non-empty.
            if (id == null || id.Length == 0) return null;
            return GanttModel.FindActivity(id);
        }

        private IResource FindResource (string id) {
            if (id == null || id.Length == 0) return null;
            return GanttModel.FindResource(id);
        }

        private IActivity FindActivity (DataRow row) {
            return FindActivity(row, DataRowVersion.Current);
        }

        private IResource FindResource (DataRow row) {
            return FindResource(row, DataRowVersion.Current);
        }

        private IConstraint FindConstraint (DataRow row) {
            return FindConstraint(row, DataRowVersion.Current);
        }

        private IReservation FindReservation (DataRow row) {
            return FindReservation(row, DataRowVersion.Current);
        }

        private IActivity FindToActivity (DataRow row) {
            return FindToActivity(row, DataRowVersion.Current);
        }

        private IActivity FindFromActivity (DataRow row) {
            return FindFromActivity(row, DataRowVersion.Current);
        }

        private IActivity FindReservationActivity (DataRow row) {
            return FindReservationActivity(row, DataRowVersion.Current);
        }

        private string GetParentActivityID (DataRow row) {
            return GetParentActivityID(row, DataRowVersion.Current);
        }

        private string GetParentResourceID (DataRow row) {
            return GetParentResourceID(row, DataRowVersion.Current);
        }

        private int GetActivityIndex(DataRow row) {
            return GetActivityIndex(row, DataRowVersion.Current);
        }

        private int GetResourceIndex(DataRow row) {
            return GetResourceIndex(row, DataRowVersion.Current);
        }

        /// <summary>
        /// Finds an IActivity object from a DataRow and a DataRowVersion.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGActivity object.</returns>
        protected virtual IActivity FindActivity (DataRow row, DataRowVersion version) {
            string id = GetActivityID(row, version);
            return FindActivity(id);
        }

        /// <summary>
        /// Finds an IResource object from a DataRow and a DataRowVersion.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGResource object.</returns>
        protected virtual IResource FindResource (DataRow row, DataRowVersion version) {
            string id = GetResourceID(row, version);
            return FindResource(id);
        }

        /// <summary>
        /// Finds an IGReservation object from a DataRow and a DataRowVersion.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGReservation object.</returns>
        protected virtual IReservation FindReservation (DataRow row, DataRowVersion version) {
            string actID = GetReservationActivityID(row, version);
            IActivity activity = FindActivity(actID);
            if (activity != null) {
                string resID = GetReservationResourceID(row, version);
                foreach (IReservation reservation in activity.Reservations) {
                    // Only the resource ID is compared, and the first match in the activity's
                    // reservations is returned.
                    if (reservation.Resource.ID == resID)
                        return reservation;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds an IGConstraint object from a DataRow and a DataRowVersion.
        /// Since there are no IDs for constraints, this method iterates through
        /// the FromConstraints of the FromActivity to find the one whose
        /// ToActivity matches. Override it if necessary.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGConstraint object.</returns>
        protected virtual IConstraint FindConstraint (DataRow row, DataRowVersion version) {
            string fromID = GetConstraintFromActivityID(row, version);
            IActivity fromAct = FindActivity(fromID);
            if (fromAct != null) {
                string toID = GetConstraintToActivityID(row, version);
                foreach (IConstraint constraint in fromAct.FromConstraints) {
                    // Returns the first constraint from this activity to the target. If there are
                    // duplicates, the others cannot be found.
                    if (constraint.ToActivity.ID == toID)
                        return constraint;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the FromActivity of a constraint.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGActivity to use as the FromActivity of a constraint.</returns>
        protected virtual IActivity FindFromActivity (DataRow row, DataRowVersion version) {
            string id = GetConstraintFromActivityID(row, version);
            return FindActivity(id);
        }

        /// <summary>
        /// Finds the ToActivity of a constraint.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGActivity to use as the ToActivity of a constraint.</returns>
        protected virtual IActivity FindToActivity (DataRow row, DataRowVersion version) {
            string id = GetConstraintToActivityID(row, version);
            return FindActivity(id);
        }

        /// <summary>
        /// Finds the Activity of a reservation.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The IGActivity to use as the Activity of a reservation.</returns>
        protected virtual IActivity FindReservationActivity (DataRow row, DataRowVersion version) {
            string id = GetReservationActivityID(row, version);
            return FindActivity(id);
        }

        /// <summary>
        /// Determines whether a constraint corresponds to a DataRow. Since
        /// the constraints cannot be modified in the Gantt(i.e. cannot change its
        /// FromActivity or ToActivity), this method tells if a constraint has the
        /// same FromActivity and ToActivity as found in a DataRow.
        /// In other implementations where constraints may be changed, just
        /// always return false !
        /// </summary>
        /// <param name="constraint">The constraint.</param>
        /// <param name="row">The DataRow.</param>
        /// <returns>Whether it has the From and To activities found in the DataRow.</returns>
        protected virtual bool HasSameFromAndToActivities (IConstraint constraint, DataRow row) {
            string fromID = GetConstraintFromActivityID(row, DataRowVersion.Current);
            string toID = GetConstraintToActivityID(row, DataRowVersion.Current);
            // Compares by ID using the current version. When it returns false, Update replaces the
            // constraint.
            bool rslt = (constraint.FromActivity.ID == fromID) && (constraint.ToActivity.ID == toID);
            return rslt;
        }

        /// <summary>
        /// Determines whether a reservation corresponds to a DataRow. Since
        /// the reservations cannot be modified in the Gantt(i.e. cannot change its
        /// Activity), this method tells if a reservation has the
        /// same Activity as found in a DataRow.
        /// In other implementations where reservations may be changed, just
        /// always return false !
        /// Override it if necessary !
        /// </summary>
        /// <param name="reservation">The reservation.</param>
        /// <param name="row">The DataRow.</param>
        /// <returns>Whether it has the Activity found in the DataRow.</returns>
        protected virtual bool HasSameActivity (IReservation reservation, DataRow row) {
            string actID = GetReservationActivityID(row, DataRowVersion.Current);
            return (reservation.Activity.ID == actID);
        }

        /// <summary>
        /// Gets an IComparer for Activities. It will be used to Sort
        /// the activities according to the rows passed.
        /// </summary>
        /// <returns>The IComparer.</returns>
        protected virtual IComparer GetComparerForActivities () {
            return _activityComparer;
        }

        /// <summary>
        /// Gets an IComparer for Resources. It will be used to Sort
        /// the resources according to the rows passed.
        /// </summary>
        /// <returns>The IComparer.</returns>
        protected virtual IComparer GetComparerForResources () {
            return _resourceComparer;
        }

        /// <summary>
        /// Gets the activity ID of a DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of an activity.</returns>
        protected virtual string GetActivityID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetActivityID method not implemented !");
        }

        /// <summary>
        /// Gets the resource ID of a DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of a resource.</returns>
        protected virtual string GetResourceID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetResourceID method not implemented !");
        }

        /// <summary>
        /// Gets the activity ID for the reservation in the DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the activity containing the reservation.</returns>
        protected virtual string GetReservationActivityID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetReservationActivityID method not implemented !");
        }

        /// <summary>
        /// Gets the resource ID for the reservation in the DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the resource in the reservation.</returns>
        protected virtual string GetReservationResourceID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetReservationResourceID method not implemented !");
        }

        /// <summary>
        /// Gets the FromActivity ID for the constraint in the DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the FromActivity in the constraint.</returns>
        protected virtual string GetConstraintFromActivityID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetConstraintFromActivityID method not implemented !");
        }

        /// <summary>
        /// Gets the ToActivity ID for the constraint in the DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the ToActivity in the constraint.</returns>
        protected virtual string GetConstraintToActivityID (DataRow row, DataRowVersion version) {
            throw new NotImplementedException ("BaseGanttModelAdapter.GetConstraintToActivityID method not implemented !");
        }

        /// <summary>
        /// Fills an IGActivity from a DataRow.
        /// </summary>
        /// <param name="row">The DataRow to be filled.</param>
        /// <param name="activity">The IGActivity object to use.</param>
        /// <param name="index">The index of the activity in its parent.</param>
        protected virtual void FillActivity (DataRow row, IActivity activity, int index) {
            throw new NotImplementedException ("BaseGanttModelAdapter.FillActivity method not implemented !");
        }

        /// <summary>
        /// Fills an IGResource from a DataRow.
        /// </summary>
        /// <param name="row">The DataRow to be filled.</param>
        /// <param name="resource">The IGResource object to use.</param>
        /// <param name="index">The index of the resource in its parent.</param>
        protected virtual void FillResource (DataRow row, IResource resource, int index) {
            throw new NotImplementedException ("BaseGanttModelAdapter.FillResource method not implemented !");
        }

        /// <summary>
        /// Fills an IGConstraint from a DataRow.
        /// </summary>
        /// <param name="row">The DataRow to be filled.</param>
        /// <param name="constraint">The IGConstraint object to use.</param>
        protected virtual void FillConstraint (DataRow row, IConstraint constraint) {
            throw new NotImplementedException ("BaseGanttModelAdapter.FillConstraint method not implemented !");
        }

        /// <summary>
        /// Fills an IGReservation from a DataRow.
        /// </summary>
        /// <param name="row">The DataRow to be filled.</param>
        /// <param name="reservation">The IGReservation object to use.</param>
        protected virtual void FillReservation (DataRow row, IReservation reservation) {
            throw new NotImplementedException ("BaseGanttModelAdapter.FillReservation method not implemented !");
        }

        /// <summary>
        /// Updates an IGActivity with a DataRow.
        /// </summary>
        /// <param name="activity">The IGActivity to be changed.</param>
        /// <param name="row">The DataRow containing the data.</param>
        protected virtual void UpdateActivity (IActivity activity, DataRow row) {
            throw new NotImplementedException ("BaseGanttModelAdapter.UpdateActivity method not implemented !");
        }
        
        /// <summary>
        /// Updates an IGResource with a DataRow.
        /// </summary>
        /// <param name="resource">The IGResource to be changed.</param>
        /// <param name="row">The DataRow containing the data.</param>
        protected virtual void UpdateResource (IResource resource, DataRow row) {
            throw new NotImplementedException ("BaseGanttModelAdapter.UpdateResource method not implemented !");
        }

        /// <summary>
        /// Updates an IGConstraint with a DataRow.
        /// </summary>
        /// <param name="constraint">The IGConstraint to be changed.</param>
        /// <param name="row">The DataRow containing the data.</param>
        protected virtual void UpdateConstraint (IConstraint constraint, DataRow row) {
            throw new NotImplementedException ("BaseGanttModelAdapter.UpdateConstraint method not implemented !");
        }

        /// <summary>
        /// Updates an IGReservation with a DataRow.
        /// Override this method to change it.
        /// In this case, of course, you should also change FindReservation !
        /// </summary>
        /// <param name="reservation">The IGReservation to be changed.</param>
        /// <param name="row">The DataRow containing the data.</param>
        protected virtual void UpdateReservation (IReservation reservation, DataRow row) {
            throw new NotImplementedException ("BaseGanttModelAdapter.UpdateReservation method not implemented !");
        }

        /// <summary>
        /// Gets the parent activity ID of a DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the parent activity.</returns>
        protected virtual string GetParentActivityID (DataRow row, DataRowVersion version) {
            return null;
        }

        /// <summary>
        /// Gets the parent resource ID of a DataRow.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The ID of the parent resource.</returns>
        protected virtual string GetParentResourceID (DataRow row, DataRowVersion version) {
            return null;
        }

        /// <summary>
        /// Gets the index of an activity with its parent.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The index of the activity with its parent.</returns>
        protected virtual int GetActivityIndex(DataRow row, DataRowVersion version) {
            return -1;
        }

        /// <summary>
        /// Gets the index of a resource with its parent.
        /// </summary>
        /// <param name="row">The DataRow containing the data.</param>
        /// <param name="version">The DataRowVersion to use.</param>
        /// <returns>The index of the resource with its parent.</returns>
        protected virtual int GetResourceIndex(DataRow row, DataRowVersion version) {
            return -1;
        }

        /// <summary>
        /// Gets a DataTable from a DataSet, containing activities.
        /// </summary>
        /// <param name="dataset">The DataSet containing the tables.</param>
        /// <returns>The DataTable containing Activity Data.</returns>
        protected virtual DataTable GetTableForActivities (DataSet dataset) {
            return null;
        }

        /// <summary>
        /// Gets a DataTable from a DataSet, containing resources.
        /// </summary>
        /// <param name="dataset">The DataSet containing the tables.</param>
        /// <returns>The DataTable containing Resource Data.</returns>
        protected virtual DataTable GetTableForResources (DataSet dataset) {
            return null;
        }

        /// <summary>
        /// Gets a DataTable from a DataSet, containing constraints.
        /// </summary>
        /// <param name="dataset">The DataSet containing the tables.</param>
        /// <returns>The DataTable containing Constraint Data.</returns>
        protected virtual DataTable GetTableForConstraints (DataSet dataset) {
            return null;
        }

        /// <summary>
        /// Gets a DataTable from a DataSet, containing reservations.
        /// </summary>
        /// <param name="dataset">The DataSet containing the tables.</param>
        /// <returns>The DataTable containing Reservation Data.</returns>
        protected virtual DataTable GetTableForReservations (DataSet dataset) {
            return null;
        }

        /// <summary>
        /// Walks the model tree depth-first and writes one row per activity. A parent's row is
        /// always written before its children's rows.
        /// </summary>
        private void FillActivities (IActivityCollection activities, DataTable table, Hashtable htable) {
            // The index is the position within the current sibling collection, not in the whole
            // tree. For example, the second child of any parent gets 1.
            int index = 0;
            foreach (IActivity activity in activities) {
                // The hashtable is keyed by model object, so an activity that already has a row
                // reuses it instead of getting a duplicate.
                DataRow row = htable[activity] as DataRow;
                if (row == null)
                    row = table.NewRow();
                FillActivity(row, activity, index++);
                // A row from NewRow is Detached until it is added. It is added only after
                // FillActivity has set its values, so the table's constraints see a complete row.
                if (row.RowState == DataRowState.Detached)
                    table.Rows.Add(row);
                if (activity.ChildActivities.Count != 0)
                    FillActivities(activity.ChildActivities, table, htable);
            }
        }

        private void FillActivities (DataTable table) {
            // BeginLoadData turns off notifications, index maintenance and constraints while rows
            // are reused, deleted and added. EndLoadData turns them back on and checks constraints
            // once at the end.
            table.BeginLoadData();
            Hashtable htable = new Hashtable();
            ArrayList arrayList = new ArrayList();
            // Rows are matched to model objects by the ID the subclass reads. A row that matches
            // nothing goes into a separate list, because deleting it here would change table.Rows
            // while it is being enumerated.
            foreach (DataRow row in table.Rows) {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                IActivity a = FindActivity(row);
                if (a != null)
                    htable[a] = row;
                else
                    arrayList.Add(row);
            }
            // delete rows which were found to be invalid
            foreach (DataRow row in arrayList) {
                // An Added row is removed from the table outright. Any other row is only marked
                // Deleted, so its original values are still there for a later Update.
                row.Delete();
            }
            FillActivities(_model.Activities, table, htable);
            table.EndLoadData();
        }

        /// <summary>
        /// Same walk as for activities. Resource rows get their index within the parent, and a
        /// parent's row comes before its children's rows.
        /// </summary>
        private void FillResources (IResourceCollection resources, DataTable table, Hashtable htable) {
            int index = 0;
            foreach (IResource resource in resources) {
                DataRow row = htable[resource] as DataRow;
                if (row == null)
                    row = table.NewRow();
                FillResource(row, resource, index++);
                if (row.RowState == DataRowState.Detached)
                    table.Rows.Add(row);
                if (resource.ChildResources.Count != 0)
                    FillResources(resource.ChildResources, table, htable);
            }
        }

        private void FillResources (DataTable table) {
            table.BeginLoadData();
            Hashtable htable = new Hashtable();
            ArrayList arrayList = new ArrayList();
            foreach (DataRow row in table.Rows) {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                IResource a = FindResource(row);
                if (a != null)
                    htable[a] = row;
                else
                    arrayList.Add(row);
            }
            // delete rows which were found to be invalid
            foreach (DataRow row in arrayList) {
                row.Delete();
            }
            FillResources(_model.Resources, table, htable);
            table.EndLoadData();
        }

        /// <summary>
        /// Constraints and reservations are flat collections, so no index or recursion is passed
        /// down.
        /// </summary>
        private void FillConstraints (IConstraintCollection constraints, DataTable table, Hashtable htable) {
            foreach (IConstraint constraint in constraints) {
                DataRow row = htable[constraint] as DataRow;
                if (row == null)
                    row = table.NewRow();
                FillConstraint(row, constraint);
                if (row.RowState == DataRowState.Detached)
                    table.Rows.Add(row);
            }
        }
        
        private void FillConstraints (DataTable table) {
            table.BeginLoadData();
            Hashtable htable = new Hashtable();
            ArrayList arrayList = new ArrayList();
            foreach (DataRow row in table.Rows) {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                IConstraint a = FindConstraint(row);
                if (a != null)
                    htable[a] = row;
                else
                    arrayList.Add(row);
            }
            // delete rows which were found to be invalid
            foreach (DataRow row in arrayList) {
                row.Delete();
            }
            FillConstraints(_model.Constraints, table, htable);
            table.EndLoadData();
        }

        private void FillReservations (IReservationCollection reservations, DataTable table, Hashtable htable) {
            foreach (IReservation reservation in reservations) {
                DataRow row = htable[reservation] as DataRow;
                if (row == null)
                    row = table.NewRow();
                FillReservation(row, reservation);
                if (row.RowState == DataRowState.Detached)
                    table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Rows whose activity or resource ID has no matching reservation are deleted, just like
        /// orphan rows in the other tables.
        /// </summary>
        private void FillReservations (DataTable table) {
            table.BeginLoadData();
            Hashtable htable = new Hashtable();
            ArrayList arrayList = new ArrayList();
            foreach (DataRow row in table.Rows) {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                IReservation a = FindReservation(row);
                if (a != null)
                    htable[a] = row;
                else
                    arrayList.Add(row);
            }
            // delete rows which were found to be invalid
            foreach (DataRow row in arrayList) {
                row.Delete();
            }
            FillReservations(_model.Reservations, table, htable);
            table.EndLoadData();
        }

        /// <summary>
        /// Fills a DataSet with data in the GanttModel.
        /// </summary>
        /// <param name="dataset">The DataSet to be filled.</param>
        public void Fill(DataSet dataset) {
            // Fill and Update both need a model, because every lookup goes through it. Without one
            // they throw before any table is touched.
            if (_model == null)
                throw new NullReferenceException ("GanttModelAdapter.Fill: GanttModel cannot be null !");
            DataTable table;

            // Each table is optional. When a Get*Table method returns null, that part of the model
            // is neither filled nor updated.
            table = GetTableForActivities(dataset);
            if (table != null)
                FillActivities(table);

            table = GetTableForResources(dataset);
            if (table != null)
                FillResources(table);

            table = GetTableForConstraints(dataset);
            if (table != null)
                FillConstraints(table);

            table = GetTableForReservations(dataset);
            if (table != null)
                FillReservations(table);
        }

        /// <summary>
        /// Applies row states to the model in three steps: collect and create, remove deletions,
        /// then place. Unchanged rows are ignored.
        /// </summary>
        private void UpdateActivities (DataTable table) {
            // the method uses a HashSet to collect the deleted activities.
            HashSet set = new HashSet ();

            // list of (row, activity) pairs
            ArrayList list = new ArrayList ();

            // used to reference newly added activities in the
            // list above. 
            Hashtable ht = new Hashtable ();

            foreach(DataRow row in table.Rows) {
                switch (row.RowState) {
                // A new activity is filled from the row before it is placed, so its ID is known.
                // That lets other Added rows in this pass use it as a parent.
                case DataRowState.Added: {
                        IActivity activity = _model.NewActivity ();
                        UpdateActivity(activity, row);
                        list.Add (new DictionaryEntry (row, activity));
                        // An activity with an empty or null ID cannot be found as a parent by its
                        // added children, so those children go to the top level.
                        if (activity.ID != null && activity.ID.Length != 0)
                            ht[activity.ID] = activity;
                    }
                    break;
                case DataRowState.Deleted: {
                        // A Deleted row only has an Original version, so the lookup has to use it.
                        // Reading the current version of a deleted row throws.
                        IActivity activity = FindActivity (row, DataRowVersion.Original);
                        if (activity != null)
                            set.Add (activity);
                    }
                    break;
                case DataRowState.Modified: {
                        // The Original version finds the activity even if the row's ID column was
                        // edited. The new values come in through UpdateActivity.
                        IActivity activity = FindActivity (row, DataRowVersion.Original);
                        if (activity != null) {
                            UpdateActivity(activity, row);
                            list.Add (new DictionaryEntry (row, activity));
                        }
                    }
                    break;
                }
            }

            IActivity[] acts = new IActivity [set.Count];
            set.CopyTo (acts, 0);
            // Removals happen before any placement. Otherwise insertion indices would count
            // siblings that are about to disappear.
            GanttModelUtil.RemoveActivities (acts, false, false);

            {
                IComparer cmp = GetComparerForActivities();
                // Sorting by index in the parent means lower positions are filled first. For
                // example, rows with indices 2, 0 and 1 are placed as 0, 1, 2, so each index is
                // valid when it is used.
                if (cmp != null)
                    list.Sort(cmp);
                foreach (DictionaryEntry tri in list) {
                    DataRow row = tri.Key as DataRow;
                    IActivity activity = tri.Value as IActivity;
                    IActivity parent = null;
                    string parentID = GetParentActivityID(row);
                    if (parentID != null && parentID.Length != 0) {
                        parent = _model.FindActivity (parentID);
                        // A parent that is not in the model yet is looked up among activities
                        // added in this pass. Only Added rows fall back to this. A modified row
                        // with an unknown parent is moved to the top level.
                        if (parent == null && row.RowState == DataRowState.Added)
                            parent = ht[parentID] as IActivity;
                    }
                    IActivityCollection c = (parent != null) ? parent.ChildActivities : _model.Activities;
                    int index = GetActivityIndex (row);
                    // Index -1 means append. A larger index is clamped: with 3 siblings, index 5
                    // becomes 3.
                    index = (index == -1) ? c.Count : Math.Min (index, c.Count);
                    // here we make a difference if the row
                    // state is added or not !
                    // if not we use the move primitive rather
                    // than add !
                    if (row.RowState == DataRowState.Added) {
                        // A new activity is not in the model yet, so it is inserted. An existing
                        // one must be moved, because inserting it again would give it two parents.
                        c.Insert(index, activity);
                    } else {
                        _model.MoveActivity (activity, parent, index);
                    }
                }
            }
        }

        /// <summary>
        /// Same three steps as for activities, applied to resources and their hierarchy.
        /// </summary>
        private void UpdateResources (DataTable table) {
            // the method uses a HashSet to collect the deleted resources.
            HashSet set = new HashSet();

            // list of (row, resource) pairs
            ArrayList list = new ArrayList ();

            // used to reference newly added resources in the
            // list above. 
            Hashtable ht = new Hashtable();

            foreach(DataRow row in table.Rows) {
                switch (row.RowState) {
                case DataRowState.Added: {
                        IResource resource = _model.NewResource();
                        UpdateResource(resource, row);
                        list.Add (new DictionaryEntry(row, resource));
                        if (resource.ID != null && resource.ID.Length != 0)
                            ht[resource.ID] = resource;
                    }
                    break;
                case DataRowState.Deleted: {
                        // Deleted rows are read through the Original version, because the current
                        // version of a deleted row is not available.
                        IResource resource = FindResource(row, DataRowVersion.Original);
                        if (resource != null)
                            set.Add (resource);
                    }
                    break;
                case DataRowState.Modified: {
                        IResource resource = FindResource(row, DataRowVersion.Original);
                        if (resource != null) {
                            UpdateResource(resource, row);
                            list.Add (new DictionaryEntry (row, resource));
                        }
                    }
                    break;
                }
            }

            IResource[] res = new IResource [set.Count];
            set.CopyTo (res, 0);
            // Resources are removed before placement so sibling counts and indices are correct.
            GanttModelUtil.RemoveResources (res, false, false);
            {
                IComparer cmp = GetComparerForResources();
                if (cmp != null)
                    list.Sort(cmp);
                foreach (DictionaryEntry tri in list) {
                    DataRow row = tri.Key as DataRow;
                    IResource resource = tri.Value as IResource;
                    IResource parent = null;
                    string parentID = GetParentResourceID(row);
                    if (parentID != null && parentID.Length != 0) {
                        parent = _model.FindResource (parentID);
                        // Only an Added row can find its parent among resources added in this
                        // pass.
                        if (parent == null && row.RowState == DataRowState.Added)
                            parent = ht[parentID] as IResource;
                    }
                    IResourceCollection c = (parent != null) ? parent.ChildResources : _model.Resources;
                    int index = GetResourceIndex (row);
                    // -1 appends. Larger indices are clamped to the number of siblings.
                    index = (index == -1) ? c.Count : Math.Min (index, c.Count);
                    // here we make a difference if the row
                    // state is added or not !
                    // if not we use the move primitive rather
                    // than add !
                    if (row.RowState == DataRowState.Added) {
                        c.Insert(index, resource);
                    } else {
                        _model.MoveResource (resource, parent, index);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after activities are updated, so constraints can refer to activities that were
        /// added in this Update.
        /// </summary>
        private void UpdateConstraints (DataTable table) {
            foreach (DataRow row in table.Rows) {
                switch (row.RowState) {
                case DataRowState.Added: {
                        IActivity fromAct = FindFromActivity (row);
                        IActivity toAct = FindToActivity (row);
                        // A row whose ends cannot both be found creates no constraint, and nothing
                        // reports it.
                        if (fromAct != null && toAct != null) {
                            // EndToStart is only the starting type. UpdateConstraint can change it
                            // from the row.
                            IConstraint con = _model.NewConstraint (fromAct, toAct, ConstraintType.EndToStart);
                            UpdateConstraint (con, row);
                            _model.Constraints.Add (con);
                        }
                    }
                    break;
                case DataRowState.Deleted: {
                        IConstraint con = FindConstraint (row, DataRowVersion.Original);
                        if (con != null)
                            _model.Constraints.Remove (con);
                    }
                    break;
                case DataRowState.Modified: {
                        IConstraint con = FindConstraint (row, DataRowVersion.Original);
                        // If the original constraint is no longer in the model, the modified row
                        // is ignored.
                        if (con != null) {
                            // a constraint is changed, so that its FromActivity or ToActivity is changed
                            // since constraints cannot be changed once they are created (the two ends), it
                            // means that a new constraint has to be found, unconnected to the original one.
                            // So this is what the code does.
                            if (!HasSameFromAndToActivities(con, row)) {
                                // The old constraint is removed even when the new ends cannot be
                                // found. In that case the row leaves no constraint behind.
                                _model.Constraints.Remove (con);
                                IActivity fromAct = FindFromActivity (row);
                                IActivity toAct = FindToActivity (row);
                                if (fromAct != null && toAct != null) {
                                    con = _model.NewConstraint (fromAct, toAct, ConstraintType.EndToStart);
                                    UpdateConstraint (con, row);
                                    _model.Constraints.Add (con);
                                }
                            } else
                                UpdateConstraint (con, row);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The placeholder resource lets a reservation be created before the row's resource is
        /// known. It is never added to the model's resource collection here.
        /// </summary>
        private void UpdateReservations (DataTable table) {
            IResource tmpRes = _model.NewResource ();
            foreach(DataRow row in table.Rows) {
                switch (row.RowState) {
                case DataRowState.Added: {
                        IActivity act = FindReservationActivity (row);
                        if (act != null) {
                            IReservation res = _model.NewReservation (act, tmpRes);
                            UpdateReservation (res, row);
                            // The reservation is kept only if UpdateReservation replaced the
                            // placeholder with a real resource. Otherwise it is dropped.
                            if (res.Resource != tmpRes)
                                _model.Reservations.Add (res);
                        }
                    }
                    break;
                case DataRowState.Deleted: {
                        // Matches on the Original activity and resource IDs. The first reservation
                        // with that resource ID wins.
                        IReservation res = FindReservation (row, DataRowVersion.Original);
                        if (res != null)
                            _model.Reservations.Remove (res);
                    }
                    break;
                case DataRowState.Modified: {
                        IReservation res = FindReservation (row, DataRowVersion.Original);
                        if (res != null) {
                            // a reservation is changed, so that its Activity is changed
                            // since reservations cannot be changed once they are created (the two ends), it
                            // means that a new reservation has to be found, unconnected to the original one.
                            // So this is what the code does.
                            if (!HasSameActivity(res, row)) {
                                // The old reservation is removed before the replacement is made.
                                // If the new activity is missing, nothing takes its place.
                                _model.Reservations.Remove (res);
                                IActivity act = FindReservationActivity (row);
                                if (act != null) {
                                    res = _model.NewReservation (act, tmpRes);
                                    UpdateReservation (res, row);
                                    if (res.Resource != tmpRes)
                                        _model.Reservations.Add (res);
                                }
                            } else
                                UpdateReservation (res, row);
                        }
                    }
                    break;
                }
            }
        }
        
        /// <summary>
        /// Updates the GanttModel based on the changes made in a DataSet.
        /// </summary>
        /// <param name="dataset">The DataSet that was changed.</param>
        public void Update(DataSet dataset) {
            if (_model == null)
                throw new NullReferenceException ("GanttModelAdapter.Update : GanttModel cannot be null !");
            DataTable table;

            table = GetTableForActivities(dataset);
            if (table != null)
                UpdateActivities(table);

            table = GetTableForResources(dataset);
            if (table != null)
                UpdateResources(table);

            table = GetTableForConstraints(dataset);
            if (table != null)
                UpdateConstraints(table);

            table = GetTableForReservations(dataset);
            if (table != null)
                UpdateReservations(table);

            // Accepting changes resets every row to Unchanged and drops Deleted rows, so the same
            // edits are not applied twice on the next Update.
            if (AcceptChangesDuringUpdate)
                dataset.AcceptChanges();
        }

        /// <summary>
        /// Detaches all unchanged DataRows in tables of a DataSet.
        /// </summary>
        /// <param name="dataset">The DataSet to be changed.</param>
        public void CheckUnchangedRows (DataSet dataset) {
            DataTable table;

            table = GetTableForActivities(dataset);
            if (table != null)
                CheckUnchangedRows(table);

            table = GetTableForResources(dataset);
            if (table != null)
                CheckUnchangedRows(table);

            table = GetTableForConstraints(dataset);
            if (table != null)
                CheckUnchangedRows(table);

            table = GetTableForReservations(dataset);
            if (table != null)
                CheckUnchangedRows(table);
        }

        /// <summary>
        /// Delete marks Unchanged rows as Deleted rather than detaching them. A later Update
        /// therefore removes their objects from the model.
        /// </summary>
        internal static void CheckUnchangedRows (DataTable table) {
            // Select with only a row-state filter returns the Unchanged rows as a snapshot, so
            // deleting them inside the loop is allowed.
            DataRow[] rows = table.Select (null, null, DataViewRowState.Unchanged);
            if (rows == null || rows.Length == 0)
                return;
            foreach (DataRow row in rows) {
                row.Delete ();
            }
        }

        /// <summary>
        /// Detaches all modified DataRows in tables of a DataSet, which really do not have modified values.
        /// </summary>
        /// <param name="dataset">The DataSet to be changed.</param>
        public void CheckModifiedRows (DataSet dataset) {
            DataTable table;

            table = GetTableForActivities(dataset);
            if (table != null)
                CheckModifiedRows(table);

            table = GetTableForResources(dataset);
            if (table != null)
                CheckModifiedRows(table);

            table = GetTableForConstraints(dataset);
            if (table != null)
                CheckModifiedRows(table);

            table = GetTableForReservations(dataset);
            if (table != null)
                CheckModifiedRows(table);
        }

        /// <summary>
        /// Rows that were edited back to their original values go back to Unchanged, so Update
        /// skips them.
        /// </summary>
        internal static void CheckModifiedRows (DataTable table) {
            DataRow[] rows = table.Select (null, null, DataViewRowState.ModifiedCurrent);
            if (rows == null || rows.Length == 0)
                return;
            foreach (DataRow row in rows) {
                bool change = false;
                foreach (DataColumn col in row.Table.Columns) {
                    // A column with no Original value counts as changed. DBNull compares equal to
                    // DBNull, so unchanged null cells do not count as a change.
                    object value = row.HasVersion(DataRowVersion.Original) ? row[col, DataRowVersion.Original] : null;
                    if (value == null || !value.Equals (row[col])) {
                        change = true;
                        break;
                    }
                }
                if (!change)
                    row.AcceptChanges ();
            }
        }

        //===Implementation===
        private abstract class IndexInParentComparer : IComparer {
            protected BaseGanttModelAdapter _adapter;

            protected abstract int GetIndex (DataRow row);

            public IndexInParentComparer (BaseGanttModelAdapter adapter) {
                _adapter = adapter;
            }

            /// <summary>
            /// The sorted items are DictionaryEntry pairs whose key is the DataRow. Comparing any
            /// other object throws an InvalidCastException.
            /// </summary>
            public int Compare (object o1, object o2) {
                DataRow r1 = ((DictionaryEntry)o1).Key as DataRow;
                DataRow r2 = ((DictionaryEntry)o2).Key as DataRow;
                int x = GetIndex(r1);
                int y = GetIndex(r2);
                // A negative index means no position, so it sorts last. Those rows end up appended
                // after the positioned ones.
                if (x < 0) x = Int32.MaxValue;
                if (y < 0) y = Int32.MaxValue;
                return x.CompareTo (y);
            }
        }

        /// <summary>
        /// Reads indices through the adapter, so overriding GetActivityIndex also changes the sort
        /// order.
        /// </summary>
        private class ActivityIndexComparer : IndexInParentComparer {
            public ActivityIndexComparer (BaseGanttModelAdapter adapter)
                :base (adapter) {}

            protected override int GetIndex (DataRow row) {
                return _adapter.GetActivityIndex(row);
            }
        }

        /// <summary>
        /// Reads indices through the adapter, so overriding GetResourceIndex also changes the sort
        /// order.
        /// </summary>
        private class ResourceIndexComparer : IndexInParentComparer {
            public ResourceIndexComparer (BaseGanttModelAdapter adapter)
                :base (adapter) {}
            
            protected override int GetIndex (DataRow row) {
                return _adapter.GetResourceIndex(row);
            }
        }
    }
}
