/*
 * Copies Gantt model objects to and from rows of a GanttDataSet, whose four typed tables hold
 * activities, resources, constraints and reservations. The Fill overrides write an object's
 * properties into its row and then raise RowFilled. The Update overrides write row values back
 * into an existing model object and then raise RowUpdated, so handlers in either direction see the
 * finished state. The Get overrides cast the row's table to the matching typed table and read ID,
 * parent-ID or index columns at the requested row version. UseDurationColumn decides which column
 * sets an activity's end time when the model is updated.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using ILOG.Views.Util;
using ILOG.Views;
using ILOG.Views.Internal;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// Every row or dataset passed to these overrides is cast to a GanttDataSet typed row or table,
    /// so a row from any other table throws InvalidCastException at the first cast.
    /// </summary>
    public class GanttModelAdapter : BaseGanttModelAdapter
    {
        /// <summary>
        /// Occurs when a data row is being filled.
        /// </summary>
        /// <remarks>
        ///  <para>
        ///    This event allows you to customize data rows. For
        ///    example, you may be willing to set a parent relation using
        ///    the object references instead of the identifier column.
        ///  </para>
        /// </remarks>
        [Category("Fill")]
        [Description("Occurs when a data row is being filled.")]
        public event GanttModelAdapterEventHandler RowFilled
        {
            // Synchronized on an instance accessor locks on the adapter itself, so concurrent
            // subscribes and unsubscribes on one adapter run one at a time instead of losing a
            // combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The handler is combined into the private delegate field, which OnRowFilled
                // invokes; subscribing the same handler twice makes it run twice per row.
                _onRowFilled += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _onRowFilled -= value;
            }
        }

        /// <summary>
        /// Occurs when the Gantt model has been updated
        ///  using a table row.
        /// </summary>
        /// <remarks>
        ///  <para>
        ///    This event allows you to customize the Gantt model when
        ///    a table row is being updated using the row data.
        ///  </para>
        ///  <note>
        ///    When this event occurs the model has been already
        ///    updated. This means that you can rely on objects from
        ///    the Gantt model to update a column from the table.
        ///  </note>
        /// </remarks>
        [Category("Update")]
        [Description("Occurs when the Gantt model has been updated using a table row.")]
        public event GanttModelAdapterEventHandler RowUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _onRowUpdated += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _onRowUpdated -= value;
            }
        }
        /// <summary>
        /// Method called when the &lt;see cref="RowFilled"/> event
        ///  occurs.
        /// </summary>
        /// <param name="e">An object tht contains the row and the
        ///  object from the Gantt model.</param>
        protected virtual void OnRowFilled(GanttModelAdapterEventArgs e)
        {
            // With no subscribers the field is null, and invoking a null delegate would throw
            // NullReferenceException, so the event is simply skipped.
            if (_onRowFilled != null)
                _onRowFilled(this, e);
        }
        /// <summary>
        /// Method called when the &lt;see cref="RowUpdated"/> event
        ///  occurs.
        /// </summary>
        /// <param name="e">An object tht contains the row and the
        ///  object from the Gantt model.</param>
        protected virtual void OnRowUpdated(GanttModelAdapterEventArgs e)
        {
            // Same null guard as OnRowFilled; an event with no handlers leaves the row and model
            // untouched after the update.
            if (_onRowUpdated != null)
                _onRowUpdated(this, e);
        }

        /// <summary>
        /// Indicates which column of the GanttDataSet must be used to
        ///  compute time interval.
        /// </summary>
        /// <remarks>
        ///  <para>
        ///    If this property is set to true this adapter will use
        ///    &lt;c>GanttDataSet.Activities.Duration&lt;/c> to set
        ///    the time interval of activities. Otherwise it will use
        ///    &lt;c>GanttDataSet.Activities.EndTime&lt;/c>.
        ///  </para>
        /// </remarks>
        [Category("Update")]
        [Description("Indicates which column of the GanttDataSet must be used to compute time interval.")]
        [DefaultValue(true)]
        public bool UseDurationColumn
        {
            get
            {
                // Read only by UpdateActivity; FillActivity writes both the Duration and EndTime
                // columns whatever this is set to.
                return _useDuration;
            }
            set
            {
                _useDuration = value;
            }
        }

        //----------------------------------------------------------
        // Get utilities
        //----------------------------------------------------------
        protected override string GetActivityID(DataRow row,
                                                DataRowVersion version)
        {
            // The version argument lets the caller read a column as it was before edits, for
            // example DataRowVersion.Original for a modified or deleted row, instead of the
            // current value.
            DataColumn col =
                ((GanttDataSet.ActivitiesDataTable)row.Table).IDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetResourceID(DataRow row,
                                                DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ResourcesDataTable)row.Table).IDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetReservationActivityID(DataRow row,
                                                           DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ReservationsDataTable)row.Table).ActivityIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetReservationResourceID(DataRow row,
                                                           DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ReservationsDataTable)row.Table).ResourceIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetConstraintFromActivityID(DataRow row,
                                                              DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ConstraintsDataTable)row.Table).FromActivityIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetConstraintToActivityID(DataRow row,
                                                            DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ConstraintsDataTable)row.Table).ToActivityIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetParentActivityID(DataRow row,
                                                      DataRowVersion version)
        {
            // FillActivity writes "" for a top-level activity, so for rows filled here a root
            // activity yields an empty string rather than null.
            DataColumn col =
                ((GanttDataSet.ActivitiesDataTable)row.Table).ParentIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override string GetParentResourceID(DataRow row,
                                                      DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ResourcesDataTable)row.Table).ParentIDColumn;
            return GetDataRowString(row, col, version);
        }
        protected override int GetActivityIndex(DataRow row,
                                                DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ActivitiesDataTable)row.Table).IndexInParentColumn;
            // A null cell holds DBNull, and casting DBNull to int would throw
            // InvalidCastException, so a missing index is reported as -1.
            if (row.IsNull(col, version))
            {
                return -1;
            }
            else
            {
                // The unboxing cast needs the column to store an int; a value boxed as another
                // numeric type would throw.
                return (int)row[col, version];
            }
        }
        protected override int GetResourceIndex(DataRow row,
                                                DataRowVersion version)
        {
            DataColumn col =
                ((GanttDataSet.ResourcesDataTable)row.Table).IndexInParentColumn;
            if (row.IsNull(col, version))
            {
                return -1;
            }
            else
            {
                return (int)row[col, version];
            }
        }
        /// <summary>
        /// These four accessors cast the dataset to GanttDataSet and return its typed table for
        /// each kind of object.
        /// </summary>
        protected override DataTable GetTableForActivities(DataSet dataset)
        {
            return ((GanttDataSet)dataset).Activities;
        }
        protected override DataTable GetTableForResources(DataSet dataset)
        {
            return ((GanttDataSet)dataset).Resources;
        }
        protected override DataTable GetTableForConstraints(DataSet dataset)
        {
            return ((GanttDataSet)dataset).Constraints;
        }
        protected override DataTable GetTableForReservations(DataSet dataset)
        {
            return ((GanttDataSet)dataset).Reservations;
        }
        //----------------------------------------------------------
        // Fill methods (update the data rows)
        //----------------------------------------------------------
        //-----------------
        protected override void FillActivity(DataRow row,
                                            IActivity activity, int index)
        {
            GanttDataSet.ActivitiesRow actRow = (GanttDataSet.ActivitiesRow)row;

            actRow.ID = activity.ID;
            actRow.Name = activity.Name;
            actRow.StartTime = activity.StartTime;
            // The interval is stored as a tick count: a 1-hour activity writes 36,000,000,000,
            // since one tick is 100 nanoseconds.
            actRow.Duration = activity.Duration.Ticks;
            actRow.EndTime = activity.EndTime;
            actRow.Info = activity.Info;
            actRow.Milestone = activity.Milestone;
            // The row column is a float, so WorkComplete is narrowed with Convert.ToSingle before
            // it is stored.
            actRow.WorkComplete = Convert.ToSingle(activity.WorkComplete);
            actRow.IndexInParent = index;
            // A root activity gets "" here, never null, which is what GetParentActivityID later
            // reads back for it.
            actRow.ParentID = activity.Parent != null ? activity.Parent.ID : "";
            // Only BaseActivity exposes AllowSummary; for other IActivity types that column is
            // left at whatever the row already held.
            if (activity is BaseActivity)
                actRow.AllowSummary = ((BaseActivity)activity).AllowSummary;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, activity);
            // Raised last, after every column is written, so a handler can overwrite any value,
            // for example a parent column.
            OnRowFilled(eventArgs);
        }
        //-----------------
        protected override void FillResource(DataRow row,
                                           IResource resource, int index)
        {
            // Writes ID, Name, Info and MaxUnits, then the parent and index columns.
            GanttDataSet.ResourcesRow resRow = (GanttDataSet.ResourcesRow)row;

            resRow.ID = resource.ID;
            resRow.Name = resource.Name;
            resRow.Info = resource.Info;
            resRow.MaxUnits = Convert.ToSingle(resource.MaxUnits);
            resRow.IndexInParent = index;
            // A root resource gets "" in ParentID, the same convention FillActivity uses for
            // activities.
            resRow.ParentID = resource.Parent != null ? resource.Parent.ID : "";
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, resource);
            OnRowFilled(eventArgs);
        }
        //-----------------
        protected override void FillConstraint(DataRow row,
                                               IConstraint constraint)
        {
            GanttDataSet.ConstraintsRow consRow =
                (GanttDataSet.ConstraintsRow)row;

            // Endpoints are saved as activity IDs; UpdateConstraint never reads these columns
            // back, so editing them in the row does not move an existing constraint.
            consRow.FromActivityID = constraint.FromActivity.ID;
            consRow.ToActivityID = constraint.ToActivity.ID;
            // The enum is stored by its name, which UpdateConstraint turns back into a
            // ConstraintType with Enum.Parse.
            consRow.Type = constraint.Type.ToString();
            consRow.Info = constraint.Info;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, constraint);
            OnRowFilled(eventArgs);
        }
        //-----------------
        protected override void FillReservation(DataRow row,
                                              IReservation reservation)
        {
            GanttDataSet.ReservationsRow resRow =
                (GanttDataSet.ReservationsRow)row;

            // The reservation is keyed by activity and resource IDs; UpdateReservation reads back
            // only the resource ID.
            resRow.ActivityID = reservation.Activity.ID;
            resRow.ResourceID = reservation.Resource.ID;
            resRow.Units = reservation.Units;
            resRow.Info = reservation.Info;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, reservation);
            OnRowFilled(eventArgs);
        }
        //----------------------------------------------------------
        // Update methods (update the model)
        //----------------------------------------------------------
        //-----------------
        protected override void UpdateActivity(IActivity activity, DataRow row)
        {
            GanttDataSet.ActivitiesRow actRow = (GanttDataSet.ActivitiesRow)row;

            // Parent and position are not set here; they are exposed separately through
            // GetParentActivityID and GetActivityIndex.
            activity.ID = actRow.ID;
            activity.Name = actRow.Name;
            // With StartTime 08:00 and Duration holding two hours of ticks, the interval is 08:00
            // to 10:00 and the EndTime column is ignored; when false, EndTime alone sets the end,
            // so stale Duration values have no effect.
            if (UseDurationColumn)
            {
                activity.TimeInterval = new DateTimeInterval(
                    actRow.StartTime, TimeSpan.FromTicks(actRow.Duration));
            }
            else
            {
                activity.TimeInterval = new DateTimeInterval(
                    actRow.StartTime, actRow.EndTime);
            }
            activity.Info = actRow.Info;
            activity.Milestone = actRow.Milestone;
            activity.WorkComplete = Convert.ToSingle(actRow.WorkComplete);

            // The is-check mirrors FillActivity, so AllowSummary makes the round trip only for
            // BaseActivity instances.
            if (activity is BaseActivity)
                ((BaseActivity)activity).AllowSummary = actRow.AllowSummary;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, activity);
            // Raised after every model property has been assigned, so handlers can read the
            // updated activity.
            OnRowUpdated(eventArgs);
        }
        //-----------------
        protected override void UpdateResource(IResource resource, DataRow row)
        {
            GanttDataSet.ResourcesRow resRow = (GanttDataSet.ResourcesRow)row;

            resource.ID = resRow.ID;
            resource.Name = resRow.Name;
            resource.Info = resRow.Info;
            resource.MaxUnits = Convert.ToSingle(resRow.MaxUnits);
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, resource);
            OnRowUpdated(eventArgs);
        }
        //-----------------
        protected override void UpdateConstraint(IConstraint constraint,
                                                 DataRow row)
        {
            GanttDataSet.ConstraintsRow consRow =
                (GanttDataSet.ConstraintsRow)row;

            // Enum.Parse with this overload is case-sensitive and throws ArgumentException when
            // the stored text is not a ConstraintType name, such as an empty Type column.
            constraint.Type = (ConstraintType)Enum.Parse(typeof(ConstraintType),
                                                       consRow.Type);
            constraint.Info = consRow.Info;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, constraint);
            OnRowUpdated(eventArgs);
        }
        //-----------------
        protected override void UpdateReservation(IReservation reservation,
                                                  DataRow row)
        {
            GanttDataSet.ReservationsRow resRow =
                (GanttDataSet.ReservationsRow)row;

            // The resource is looked up by ID in the model, which lets a row move a reservation to
            // another resource; the activity side is not reassigned.
            reservation.Resource = GanttModel.FindResource(resRow.ResourceID);
            reservation.Units = resRow.Units;
            reservation.Info = resRow.Info;
            GanttModelAdapterEventArgs eventArgs =
                new GanttModelAdapterEventArgs(row, reservation);
            OnRowUpdated(eventArgs);
        }
        //----------------------------------------------------------
        // Private methods (utilities)
        //----------------------------------------------------------
        private string GetDataRowString(DataRow row,
                                        DataColumn column,
                                        DataRowVersion version)
        {
            // ADO.NET returns DBNull.Value, not null, for an empty cell, and DBNull.ToString()
            // gives an empty string, so empty ID columns come back as "". Asking for a version the
            // row lacks, such as Original on a newly added row, throws VersionNotFoundException.
            object obj = row[column, version];
            if (obj == null)
                return null;
            else
                return obj.ToString();
        }
        /// <summary>
        /// Starts true to match the DefaultValue(true) attribute on UseDurationColumn, so designers
        /// treat true as unchanged.
        /// </summary>
        private bool _useDuration = true;
        /// <summary>
        /// Backing delegates for the two events; they are read only through OnRowFilled and
        /// OnRowUpdated.
        /// </summary>
        private GanttModelAdapterEventHandler _onRowFilled;
        private GanttModelAdapterEventHandler _onRowUpdated;

        /// <summary>
        /// Applies CheckUnchangedRows to the activities, resources, constraints and reservations tables of the dataset.
        /// </summary>
        public static void CheckUnchangedRows(GanttDataSet dataset)
        {
            // The four tables are checked in order, so an exception from one table stops the later
            // tables from being checked.
            CheckUnchangedRows(dataset.Activities);
            CheckUnchangedRows(dataset.Resources);
            CheckUnchangedRows(dataset.Constraints);
            CheckUnchangedRows(dataset.Reservations);
        }

        /// <summary>
        /// Applies CheckModifiedRows to the activities, resources, constraints and reservations tables of the dataset.
        /// </summary>
        public static void CheckModifiedRows(GanttDataSet dataset)
        {
            // Same order as CheckUnchangedRows, and an exception on one table again skips the
            // tables after it.
            CheckModifiedRows(dataset.Activities);
            CheckModifiedRows(dataset.Resources);
            CheckModifiedRows(dataset.Constraints);
            CheckModifiedRows(dataset.Reservations);
        }
    }
}
