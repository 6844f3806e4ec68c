// Stand-in for the ILOG Gantt GanttDataSet (missing from the partial source of
// ILOG.Views.Gantt), written from its caller GanttModelAdapter: a DataSet with the tables
// Activities, Resources, Constraints and Reservations, typed rows with the columns that the
// adapter fills and reads, and the column properties it looks rows up by.
using System;
using System.Data;

namespace ILOG.Views.Gantt.Data
{
    [Serializable]
    public class GanttDataSet : DataSet
    {
        private ActivitiesDataTable _activities;
        private ResourcesDataTable _resources;
        private ConstraintsDataTable _constraints;
        private ReservationsDataTable _reservations;

        public GanttDataSet()
        {
            DataSetName = "GanttDataSet";
            _activities = new ActivitiesDataTable();
            _resources = new ResourcesDataTable();
            _constraints = new ConstraintsDataTable();
            _reservations = new ReservationsDataTable();
            Tables.Add(_activities);
            Tables.Add(_resources);
            Tables.Add(_constraints);
            Tables.Add(_reservations);
        }

        public ActivitiesDataTable Activities { get { return _activities; } }
        public ResourcesDataTable Resources { get { return _resources; } }
        public ConstraintsDataTable Constraints { get { return _constraints; } }
        public ReservationsDataTable Reservations { get { return _reservations; } }

        private static DataColumn AddColumn(DataTable table, string name, Type type)
        {
            DataColumn column = new DataColumn(name, type);
            table.Columns.Add(column);
            return column;
        }

        public class ActivitiesDataTable : DataTable
        {
            internal DataColumn IDColumn_, NameColumn, StartTimeColumn, DurationColumn, EndTimeColumn,
                InfoColumn, MilestoneColumn, WorkCompleteColumn, IndexInParentColumn_, ParentIDColumn_, AllowSummaryColumn;

            public ActivitiesDataTable() : base("Activities")
            {
                IDColumn_ = AddColumn(this, "ID", typeof(string));
                NameColumn = AddColumn(this, "Name", typeof(string));
                StartTimeColumn = AddColumn(this, "StartTime", typeof(DateTime));
                DurationColumn = AddColumn(this, "Duration", typeof(long));
                EndTimeColumn = AddColumn(this, "EndTime", typeof(DateTime));
                InfoColumn = AddColumn(this, "Info", typeof(string));
                MilestoneColumn = AddColumn(this, "Milestone", typeof(bool));
                WorkCompleteColumn = AddColumn(this, "WorkComplete", typeof(float));
                IndexInParentColumn_ = AddColumn(this, "IndexInParent", typeof(int));
                ParentIDColumn_ = AddColumn(this, "ParentID", typeof(string));
                AllowSummaryColumn = AddColumn(this, "AllowSummary", typeof(bool));
            }

            public DataColumn IDColumn { get { return IDColumn_; } }
            public DataColumn ParentIDColumn { get { return ParentIDColumn_; } }
            public DataColumn IndexInParentColumn { get { return IndexInParentColumn_; } }

            protected override Type GetRowType() { return typeof(ActivitiesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActivitiesRow(builder); }
        }

        public class ActivitiesRow : DataRow
        {
            private ActivitiesDataTable _table;

            internal ActivitiesRow(DataRowBuilder builder) : base(builder)
            {
                _table = (ActivitiesDataTable)Table;
            }

            public string ID { get { return (string)this[_table.IDColumn_]; } set { this[_table.IDColumn_] = value; } }
            public string Name { get { return (string)this[_table.NameColumn]; } set { this[_table.NameColumn] = value; } }
            public DateTime StartTime { get { return (DateTime)this[_table.StartTimeColumn]; } set { this[_table.StartTimeColumn] = value; } }
            public long Duration { get { return (long)this[_table.DurationColumn]; } set { this[_table.DurationColumn] = value; } }
            public DateTime EndTime { get { return (DateTime)this[_table.EndTimeColumn]; } set { this[_table.EndTimeColumn] = value; } }
            public string Info { get { return (string)this[_table.InfoColumn]; } set { this[_table.InfoColumn] = value; } }
            public bool Milestone { get { return (bool)this[_table.MilestoneColumn]; } set { this[_table.MilestoneColumn] = value; } }
            public float WorkComplete { get { return (float)this[_table.WorkCompleteColumn]; } set { this[_table.WorkCompleteColumn] = value; } }
            public int IndexInParent { get { return (int)this[_table.IndexInParentColumn_]; } set { this[_table.IndexInParentColumn_] = value; } }
            public string ParentID { get { return (string)this[_table.ParentIDColumn_]; } set { this[_table.ParentIDColumn_] = value; } }
            public bool AllowSummary { get { return (bool)this[_table.AllowSummaryColumn]; } set { this[_table.AllowSummaryColumn] = value; } }
        }

        public class ResourcesDataTable : DataTable
        {
            internal DataColumn IDColumn_, NameColumn, InfoColumn, MaxUnitsColumn, ParentIDColumn_, IndexInParentColumn_;

            public ResourcesDataTable() : base("Resources")
            {
                IDColumn_ = AddColumn(this, "ID", typeof(string));
                NameColumn = AddColumn(this, "Name", typeof(string));
                InfoColumn = AddColumn(this, "Info", typeof(string));
                MaxUnitsColumn = AddColumn(this, "MaxUnits", typeof(float));
                ParentIDColumn_ = AddColumn(this, "ParentID", typeof(string));
                IndexInParentColumn_ = AddColumn(this, "IndexInParent", typeof(int));
            }

            public DataColumn IDColumn { get { return IDColumn_; } }
            public DataColumn ParentIDColumn { get { return ParentIDColumn_; } }
            public DataColumn IndexInParentColumn { get { return IndexInParentColumn_; } }

            protected override Type GetRowType() { return typeof(ResourcesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ResourcesRow(builder); }
        }

        public class ResourcesRow : DataRow
        {
            private ResourcesDataTable _table;

            internal ResourcesRow(DataRowBuilder builder) : base(builder)
            {
                _table = (ResourcesDataTable)Table;
            }

            public string ID { get { return (string)this[_table.IDColumn_]; } set { this[_table.IDColumn_] = value; } }
            public string Name { get { return (string)this[_table.NameColumn]; } set { this[_table.NameColumn] = value; } }
            public string Info { get { return (string)this[_table.InfoColumn]; } set { this[_table.InfoColumn] = value; } }
            public float MaxUnits { get { return (float)this[_table.MaxUnitsColumn]; } set { this[_table.MaxUnitsColumn] = value; } }
            public int IndexInParent { get { return (int)this[_table.IndexInParentColumn_]; } set { this[_table.IndexInParentColumn_] = value; } }
            public string ParentID { get { return (string)this[_table.ParentIDColumn_]; } set { this[_table.ParentIDColumn_] = value; } }
        }

        public class ConstraintsDataTable : DataTable
        {
            internal DataColumn FromActivityIDColumn_, ToActivityIDColumn_, TypeColumn, InfoColumn;

            public ConstraintsDataTable() : base("Constraints")
            {
                FromActivityIDColumn_ = AddColumn(this, "FromActivityID", typeof(string));
                ToActivityIDColumn_ = AddColumn(this, "ToActivityID", typeof(string));
                TypeColumn = AddColumn(this, "Type", typeof(string));
                InfoColumn = AddColumn(this, "Info", typeof(string));
            }

            public DataColumn FromActivityIDColumn { get { return FromActivityIDColumn_; } }
            public DataColumn ToActivityIDColumn { get { return ToActivityIDColumn_; } }

            protected override Type GetRowType() { return typeof(ConstraintsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ConstraintsRow(builder); }
        }

        public class ConstraintsRow : DataRow
        {
            private ConstraintsDataTable _table;

            internal ConstraintsRow(DataRowBuilder builder) : base(builder)
            {
                _table = (ConstraintsDataTable)Table;
            }

            public string FromActivityID { get { return (string)this[_table.FromActivityIDColumn_]; } set { this[_table.FromActivityIDColumn_] = value; } }
            public string ToActivityID { get { return (string)this[_table.ToActivityIDColumn_]; } set { this[_table.ToActivityIDColumn_] = value; } }
            public string Type { get { return (string)this[_table.TypeColumn]; } set { this[_table.TypeColumn] = value; } }
            public string Info { get { return (string)this[_table.InfoColumn]; } set { this[_table.InfoColumn] = value; } }
        }

        public class ReservationsDataTable : DataTable
        {
            internal DataColumn ActivityIDColumn_, ResourceIDColumn_, UnitsColumn, InfoColumn;

            public ReservationsDataTable() : base("Reservations")
            {
                ActivityIDColumn_ = AddColumn(this, "ActivityID", typeof(string));
                ResourceIDColumn_ = AddColumn(this, "ResourceID", typeof(string));
                UnitsColumn = AddColumn(this, "Units", typeof(float));
                InfoColumn = AddColumn(this, "Info", typeof(string));
            }

            public DataColumn ActivityIDColumn { get { return ActivityIDColumn_; } }
            public DataColumn ResourceIDColumn { get { return ResourceIDColumn_; } }

            protected override Type GetRowType() { return typeof(ReservationsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReservationsRow(builder); }
        }

        public class ReservationsRow : DataRow
        {
            private ReservationsDataTable _table;

            internal ReservationsRow(DataRowBuilder builder) : base(builder)
            {
                _table = (ReservationsDataTable)Table;
            }

            public string ActivityID { get { return (string)this[_table.ActivityIDColumn_]; } set { this[_table.ActivityIDColumn_] = value; } }
            public string ResourceID { get { return (string)this[_table.ResourceIDColumn_]; } set { this[_table.ResourceIDColumn_] = value; } }
            public float Units { get { return (float)this[_table.UnitsColumn]; } set { this[_table.UnitsColumn] = value; } }
            public string Info { get { return (string)this[_table.InfoColumn]; } set { this[_table.InfoColumn] = value; } }
        }
    }
}
