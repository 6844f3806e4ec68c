/*
 * Shows the activities of a Gantt model as rows of a tree table, with the model's top-level
 * activities at the root and each activity's child activities beneath it. A nested adapter answers
 * tree queries from the model, using a null node for the root, and turns the model's activity,
 * reservation and constraint events into tree model change events. The base class builds that
 * adapter through CreateTreeModel whenever the Gantt model is set, and OnGanttModelChanging
 * unhooks the previous adapter first. Moves and inserts update the Gantt model and, when the view
 * needs mapping, also place the node in the view.
 */
using System;
using System.Collections;
using ILOG.Views.Windows.Forms;
using ILOG.Views.Gantt.Data;
using System.ComponentModel;
using ILOG.Views.Internal.Collections;
using System.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// An implementation of <see cref="TreeTable"/> that displays an hierarchy of <see cref="ILOG.Views.Gantt.Data.IActivity"/>,
    /// allowing sorting, filtering and grouping of the tree nodes that represents the activities.
    /// </summary>
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    public class ActivityTable : GanttTable, IActivityRowController {
        /// <summary>
        /// Each flag is true when at least one column carries the matching mapping name;
        /// UpdateColumnFlags recomputes all three together.
        /// </summary>
        bool _hasReservationsColumn = false;
        bool _hasFromConstraintsColumn = false;
        bool _hasToConstraintsColumn = false;

        /// <summary>
        /// Constructs an empty ActivityTable.
        /// </summary>
        public ActivityTable()
            : this(null) {
        }

        /// <summary>
        /// Constructs a TreeTable that displays a <see cref="ILOG.Views.Windows.Forms.TreeModel"/>,
        /// which obtains its tree nodes from the given <see cref="IActivity"/> model.
        /// </summary>
        /// <param name="model">The activity model.</param>
        public ActivityTable(IGanttModel model) : this(model, true) {
        }

        internal ActivityTable(IGanttModel model, bool checkLicense) : base(model, checkLicense) {
            // The base constructor has already set the Gantt model and built the tree model, so
            // this only seeds the column flags for the current columns and keeps them current
            // afterward.
            Columns.CollectionChanged += new TableColumnsChangeEventHandler(ColumnCollectionChanged);
            UpdateColumnFlags();
        }

        /// <inheritdoc/>
        protected override void OnGanttModelChanging(EventArgs e) {
            // The old adapter is detached before the base raises the changing event and swaps
            // models, so the previous Gantt model stops sending events to a tree model that is
            // being replaced; the type test also skips a tree model that is not an adapter, such
            // as null.
            if (TreeModel is ActivityTreeModel) {
                ((TreeModel as ActivityTreeModel)).Disconnect();
            }
            base.OnGanttModelChanging(e);
        }

        /// <inheritdoc/>
        protected override ITreeModel CreateTreeModel(IGanttModel ganttModel) {
            // The adapter subscribes to the Gantt model's events as soon as it is built and stays
            // attached until Disconnect is called on it.
            return new ActivityTreeModel(ganttModel);
        }

        /// <inheritdoc/>
        protected override TableColumn[] CreateDefaultColumns() {
            // The mapping names given here are the strings searched for elsewhere, as with Name in
            // NewActivity and Reservations in UpdateColumnFlags.
            TableColumn infoColumn = new InfoColumn();
            TableColumn nameColumn = new TreeColumn(
               GanttResourceManager.GetString(GanttResourceManager.ActivityNameColumnHeader), "Name");
            TableColumn durationColumn = new TableColumn(
               GanttResourceManager.GetString(GanttResourceManager.DurationColumnHeader), "Duration");
            TableColumn startTimeColumn = new TableColumn(
               GanttResourceManager.GetString(GanttResourceManager.StartTimeColumnHeader), "StartTime");
            TableColumn endTimeColumn = new TableColumn(
               GanttResourceManager.GetString(GanttResourceManager.EndTimeColumnHeader), "EndTime");
            TableColumn reservationsColumn = new TableColumn(
               GanttResourceManager.GetString(GanttResourceManager.ResourcesColumnHeader), "Reservations");

            // Only the Name column wraps words and shows tool tips; the duration and time columns
            // are centered.
            nameColumn.Width = GanttResourceManager.GetInt(GanttResourceManager.ActivityNameColumnSize);
            nameColumn.WordWrapping = true;
            nameColumn.ShowToolTip = true;
            durationColumn.TextAlign = StringAlignment.Center;
            durationColumn.Width = GanttResourceManager.GetInt(GanttResourceManager.DurationColumnSize);
            startTimeColumn.Width = GanttResourceManager.GetInt(GanttResourceManager.StartTimeColumnSize);
            startTimeColumn.TextAlign = StringAlignment.Center;
            endTimeColumn.Width = GanttResourceManager.GetInt(GanttResourceManager.EndTimeColumnSize);
            endTimeColumn.TextAlign = StringAlignment.Center;
            reservationsColumn.Width = GanttResourceManager.GetInt(GanttResourceManager.ResourcesColumnSize);

            return new TableColumn[] { infoColumn, nameColumn, durationColumn, startTimeColumn, endTimeColumn, reservationsColumn };
        }

        /// <inheritdoc/>
        protected override void MoveNode(object node, object newParent, int index) {
            // With mapping active, model order and view order can differ, so the model move only
            // fixes the parent and the view move sets the position. A row group fixes the
            // hierarchy: only reordering under the same parent is allowed, and any other target
            // throws InvalidOperationException.
            if (TreeModelView.NeedsMapping) {
                if (TreeModelView.RowGroup != null) {
                    object parent = TreeModelView.GetParent(node);
                    if (parent != newParent) {
                        throw new InvalidOperationException("Cannot change hierarchy of nodes when a row group is used !");
                    }
                }
                // The model is moved only when the node is an activity and the new parent is an
                // activity or null; index 0 does not matter because the view placement below
                // decides the position.
                if (node is IActivity) {
                    if (newParent == null || newParent is IActivity) {
                        GanttModel.MoveActivity(node as IActivity, newParent as IActivity, 0);
                    }
                }
                // The requested index is clamped to the last child position in the view, e.g.
                // index 5 with 3 children becomes 2.
                int newCount = TreeModelView.GetChildCount(newParent);
                TreeModelView.MoveNode(node, Math.Min(newCount - 1, index));
            } else {
                // Without mapping the view follows the model order, so moving in the model at the
                // requested index is enough.
                GanttModel.MoveActivity(node as IActivity, newParent as IActivity, index);
            }
        }

        /// <inheritdoc/>
        protected override void NodesChanged(TreeModelChangeEventArgs e) {
            base.NodesChanged(e);
        }

        #region PURE GANTT

        /// <summary>
        /// Returns the <see cref="IActivity"/> displayed at the specified row position.
        /// </summary>
        /// <param name="rowIndex">The position of the row whose activity is returned.</param>
        /// <returns>The activity, or <c>null</c> if the row is empty.</returns>
        public IActivity GetActivityAt(int rowIndex) {
            // Rows whose node is not an IActivity also yield null.
            return GetValueAt(rowIndex) as IActivity;
        }


        /// <summary>
        /// Returns an array of the selected activities.
        /// </summary>
        /// <returns>An array of activities</returns>
        public IActivity[] GetSelectedActivities() {
            // Rows whose node is not an activity are skipped, so the array can be shorter than the
            // selection; an empty selection gives an empty array.
            int[] selection = GetSelection();
            ArrayList activities = new ArrayList(selection.Length);
            for (int i = 0; i < selection.Length; i++) {
                IActivity activity = GetActivityAt(selection[i]);
                if (activity != null) activities.Add(activity);
            }
            return (IActivity[])activities.ToArray(typeof(IActivity));
        }

        /// <summary>
        /// Returns the activity at the position indicated by the <see cref="ILOG.Views.Windows.Forms.TreeView.CurrentRow"/> property.
        /// </summary>
        /// <returns>An activity (which might be null).</returns>
        public IActivity GetCurrentActivity() {
            if (RowCount == 0) {
                return null;
            }
            return GetActivityAt(CurrentRow);
        }

        /// <inheritdoc/>
        public override void RemoveSelectedRows() {
            // Activities are removed from the Gantt model, not from the rows; the adapter turns
            // the model's Delete events into tree Remove events.
            GanttModelUtil.RemoveActivities(GetSelectedActivities(), true, !NeedsMapping);
        }

        /// <inheritdoc/>
        public override void CutToClipboard() {
            GanttClipboard.CutToClipboard(this, !NeedsMapping);
        }

        /// <inheritdoc/>
        public override void CopyToClipboard() {
            GanttClipboard.CopyToClipboard(this);
        }

        /// <inheritdoc/>
        public override void PasteFromClipboard() {
            GanttClipboard.PasteActivitiesFromClipboard(this);
        }

        /// <summary>
        /// Inserts a new activity before the table's current row.
        /// </summary>
        /// <param name="id">The ID of the activity.</param>
        /// <param name="name">The name of the activity.</param>
        /// <param name="interval">The time interval of the activity.</param>
        /// <returns>The row that contains the new activity or -1 if it could not be inserted.</returns>
        /// <remarks>
        /// <para>This methods creates a new activity and adds it in the table. 
        /// If the table has no rows, the activity is added to the table's model. 
        /// Otherwise, the current row must not be <c>null</c> and the activity is added at the position that corresponds to 
        /// the tree node of the <see cref="ActivityTable.CurrentRow"/>. The method fails if the current row is <c>null</c>.</para>
        /// </remarks>
        public int NewActivity(string id, string name, DateTimeInterval interval) {
            // A null id or name keeps whatever the new activity already has, while the interval is
            // always assigned.
            IActivity activity = GanttModel.NewActivity();
            if (id != null) { activity.ID = id; }
            if (name != null) { activity.Name = name; }
            activity.TimeInterval = interval;
            // An empty table has no current row to position against, so the activity is appended
            // to the top-level activities.
            if (RowCount == 0) {
                GanttModel.Activities.Add(activity);
            } else {
                object node = GetValueAt(CurrentRow);
                object parent = GetParent(node);
                int index = GetIndexOfChild(parent, node);
                // A null or non-activity parent makes the new activity a top-level sibling.
                // Unmapped, a current node at child index 1 gets the new activity at index 2,
                // right after it.
                IActivityCollection activities = parent == null || !(parent is IActivity) ? GanttModel.Activities : (parent as IActivity).ChildActivities;
                // When mapped, the model insert at 0 only makes the activity a child of the parent,
                // and the view move then places it just after the current row.
                if (TreeModelView.NeedsMapping) {
                    activities.Insert(0, activity);
                    TreeModelView.MoveNode(activity, index+1);
                } else {
                    activities.Insert(index + 1, activity);
                }
            }
            // When the new activity has no row in the view, -1 is returned and the selection is
            // left alone.
            int row = IndexOfRow(activity);
            if (row != -1) {
                this.CurrentRow = row;
                SetSelectionInterval(row, row);
                // Without a name, editing starts in the first column mapped to Name; with no such
                // column the row is only selected.
                if (name == null) {
                    TableColumn[] columns = this.Columns.FindColumnsByMappingName("Name");
                    if (columns.Length > 0) {
                        int column = Columns.IndexOf(columns[0]);
                        CurrentColumn = column;
                        EditCell(row, column);
                    }
                }
            }
            return row;
        }

        /// <inheritdoc/>
        protected internal override void ColumnChanged(TableColumn column, bool size) {
            // Flags are refreshed here as well as on collection changes, so a change to an
            // existing column is also reflected.
            base.ColumnChanged(column, size);
            UpdateColumnFlags();
        }

        void UpdateColumnFlags() {
            TableColumn[] columns = Columns.FindColumnsByMappingName("FromConstraints");
            _hasFromConstraintsColumn = columns.Length > 0;
            columns = Columns.FindColumnsByMappingName("ToConstraints");
            _hasToConstraintsColumn = columns.Length > 0;
            columns = Columns.FindColumnsByMappingName("Reservations");
            _hasReservationsColumn = columns.Length > 0;
        }

        void ColumnCollectionChanged(object sender, TableColumnsChangeEventArgs e) {
            UpdateColumnFlags();
        }

        #endregion //PURE GANTT

        #region internal

        /// <summary>
        /// Tree model in which null stands for the root, whose children are the model's top-level
        /// activities, and every other node is an IActivity whose children are its child
        /// activities; a non-null node of another type makes the casts throw InvalidCastException.
        /// </summary>
        internal class ActivityTreeModel : ITreeModel {
            IGanttModel _ganttModel;

            internal ActivityTreeModel(IGanttModel ganttModel) {
                _ganttModel = ganttModel;
                _ganttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
                _ganttModel.ReservationsChanged += new ReservationsChangeEventHandler(ReservationsChanged);
                _ganttModel.ConstraintsChanged += new ConstraintsChangeEventHandler(ConstraintsChanged);
            }

            internal void Disconnect() {
                // Removing a freshly created delegate works because delegates with the same target
                // and method compare equal. Once the model is cleared, root queries such as
                // GetChildCount(null) throw NullReferenceException.
                _ganttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
                _ganttModel.ReservationsChanged -= new ReservationsChangeEventHandler(ReservationsChanged);
                _ganttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(ConstraintsChanged);
                _ganttModel = null;
            }

            public object GetChild(object node, int index) {
                IActivity act = (IActivity)node;
                IActivityCollection activities = act == null ? _ganttModel.Activities : act.ChildActivities;
                return activities[index];
            }

            public int GetChildCount(object node) {
                IActivity act = (IActivity)node;
                IActivityCollection activities = act == null ? _ganttModel.Activities : act.ChildActivities;
                return ((ICollection)activities).Count;
            }

            public bool IsLeaf(object node) {
                return GetChildCount(node) == 0;
            }

            public int GetIndexOfChild(object node, object child) {
                IActivity act = (IActivity)node;
                IActivityCollection activities = act == null ? _ganttModel.Activities : act.ChildActivities;
                return activities.IndexOf(child as IActivity);
            }

            public object GetParent(object node) {
                return ((IActivity)node).Parent;
            }

            public bool Contains(object node) {
                IActivity activity = node as IActivity;
                if (activity == null) {
                    return false;
                }
                // Membership comes from the activity's own IsInModel flag rather than from
                // searching this model's collections.
                return activity.IsInModel;
            }

            void ReservationsChanged(object sender, ReservationsChangeEventArgs e) {
                // With no top-level activities there are no rows to refresh, so the event is
                // dropped.
                if (GetChildCount(null) == 0) {
                    return;
                }
                // A reset refreshes the Reservations column without naming nodes; otherwise the
                // owning activities are gathered in a set, so three changed reservations on two
                // activities refresh just those two nodes.
                if (e.Action == ReservationsAction.Reset) {
                    OnTreeModelChanged(new TreeModelChangeEventArgs("Reservations"));
                } else {
                    HashSet help = new HashSet();
                    foreach (IReservation reservation in e.Reservations) {
                        help.Add(reservation.Activity);
                    }
                    object[] nodes = new object[help.Count];
                    help.CopyTo(nodes, 0);
                    OnTreeModelChanged(new TreeModelChangeEventArgs(nodes, "Reservations"));
                }
            }

            void ConstraintsChanged(object sender, ConstraintsChangeEventArgs e) {

                if (GetChildCount(null) == 0) {
                    return;
                }

                // A reset refreshes both constraint columns, one event per column.
                if (e.Action == ConstraintsAction.Reset) {
                    OnTreeModelChanged(new TreeModelChangeEventArgs("FromConstraints"));
                    OnTreeModelChanged(new TreeModelChangeEventArgs("ToConstraints"));
                } else {
                    ICollection collection = (e.Action == ConstraintsAction.Reset) ? _ganttModel.Constraints : e.Constraints;
                    // Sources and targets are gathered separately: constraints A to B and A to C
                    // refresh A for FromConstraints and B and C for ToConstraints.
                    HashSet helpFrom = new HashSet();
                    HashSet helpTo = new HashSet();
                    foreach (IConstraint constraint in collection) {
                        helpFrom.Add(constraint.FromActivity);
                        helpTo.Add(constraint.ToActivity);
                    }
                    object[] nodesFrom = new object[helpFrom.Count];
                    helpFrom.CopyTo(nodesFrom, 0);
                    object[] nodesTo = new object[helpTo.Count];
                    helpTo.CopyTo(nodesTo, 0);
                    OnTreeModelChanged(new TreeModelChangeEventArgs(nodesFrom, "FromConstraints"));
                    OnTreeModelChanged(new TreeModelChangeEventArgs(nodesTo, "ToConstraints"));
                }
            }

            void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
                TreeModelChangeEventArgs evt = null;
                // Each model action becomes the tree action with the same data: Add and Delete
                // keep the index and children, and Move keeps the old and new parent and index.
                // Any other action leaves evt null and raises nothing.
                switch (e.Action) {
                    case ActivitiesAction.Reset:
                        evt = new TreeModelChangeEventArgs(e.Activity);
                        break;
                    case ActivitiesAction.PropertyChange:
                        evt = new TreeModelChangeEventArgs(e.Activity, e.Property, e.Value);
                        break;
                    case ActivitiesAction.Add:
                        evt = new TreeModelChangeEventArgs(TreeModelAction.Add, e.Activity, e.Index, e.Children);
                        break;
                    case ActivitiesAction.Delete:
                        evt = new TreeModelChangeEventArgs(TreeModelAction.Remove, e.Activity, e.Index, e.Children);
                        break;
                    case ActivitiesAction.Move:
                        evt = new TreeModelChangeEventArgs(e.Activity, e.OldParent, e.OldIndex, e.NewParent, e.Index);
                        break;
                }
                if (evt != null) {
                    OnTreeModelChanged(evt);
                }
            }

            #region ITreeModel members

            public event TreeModelChangeEventHandler TreeModelChanged;

            protected void OnTreeModelChanged(TreeModelChangeEventArgs e) {
                if (TreeModelChanged != null) {
                    TreeModelChanged(this, e);
                }
            }

            #endregion // ITreeModel members
        }

        #endregion
    }
}
