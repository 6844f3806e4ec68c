/*
 * Sets up an Infragistics grid for an issue log in which each row is bound to an ActionPoint, and
 * issue-level columns are reached through that action's Issue. Template builds a new data source
 * and a single band, with one column pair per eColumnName in a fixed display order.
 * SetUpColumnInfoTables fills lookup tables that map each column to a chain of reflected
 * properties. ColumnPropertyInfoArray and CreateCloneCommandProperties read those tables, so they
 * see only what SetUpColumnInfoTables has added. The remaining overrides give the row type and its
 * parent type, the properties for the hidden flag, the current and saved UDSO, and grouping. They
 * also hold the rules for new rows: FirstItemCommandProperties nests a create command for a fresh
 * Issue, and InitialiseObjectToAdd accepts only ActionPoint objects.
 */
using System;
using System.Collections;
using System.Reflection;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using UltraWinDataSource = Infragistics.Win.UltraWinDataSource.UltraDataSource;
using Nullable = Infragistics.Win.UltraWinGrid.Nullable;

namespace TalraBex.ControlLib.Grid
{
    #region Issue Log

    /// <summary>
    /// Issue log column helper: each grid row is one ActionPoint, and its Issue supplies the
    /// issue-level columns.
    /// </summary>
    public class IssueLogColumnHelper : GridBaseColumnHelper
    {
        /// <summary>
        /// Cache for GridPlaceHolderText. The empty string marks it as not yet built, and the
        /// getter fills it on first read.
        /// </summary>
        private string mPlaceHolderText = "";

        #region Constructors

        /// <summary>
        /// Only traces. The column tables are built later by SetUpColumnInfoTables, not here.
        /// </summary>
        public IssueLogColumnHelper()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.IssueLogColumnHelper()");

            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.IssueLogColumnHelper()");
        }

        #endregion
        
        /// <summary>
        /// Each call creates a new data source and a new grid and returns them through the out
        /// parameters. For every column, a data source column and an UltraGridColumn are created
        /// under the same key, the eColumnName value's ToString(), so the band's columns line up
        /// with the data source by name. Tag records the column's value type. The order of adds to
        /// lColumnArrayList is the order the columns take in the band.
        /// </summary>
        public override void Template(out TalraBexUltraGrid xiGrid, out UltraWinDataSource xiDataSource, bool xiPaginating)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.Template()");

            // ultradatasource to which data bound layout bands will add columns
            xiDataSource = new UltraWinDataSource();
            xiGrid = new TalraBexUltraGrid();

            // Collects the columns in display order so pagination styling can be applied to all of
            // them before they go into the band.
            ArrayList lColumnArrayList = new ArrayList();
            UltraGridColumn lColumn = null;

            #region Hidden Columns

            // issue.UDSO
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_Id.ToString(), typeof (int));
                // Issue id column: hidden and zero width, yet present so that RowGroupColumn can
                // name it. Its value comes from row.Issue.Id through the path set in
                // SetUpColumnInfoTables.
                lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_Id.ToString());
            lColumn.Tag = typeof(int);
            lColumn.Hidden = true;
            lColumn.Width = 0;
            lColumn.EditorControl = new UltraTextEditor();
            // Since this column is not visible we don't want it to be read-only
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_Id);
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;                        
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            // Visible columns get the configured default item text colour. The action id and row
            // UDSO columns do not set one.
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // issue.name
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_Name.ToString(), typeof (string));
            // Issue name: free text in a multi-line text editor. MergedCellStyle.Never keeps each
            // row's cell separate even when adjacent values match.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_Name.ToString());
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof (string);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_Name);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // issue.DateRaised
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_DateRaised.ToString(), typeof(DateTime));
            // DateTimeEditor together with the DateTime column style gives date entry for the
            // issue's date raised.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_DateRaised.ToString());
            lColumn.EditorControl = new DateTimeEditor();
            lColumn.Tag = typeof(DateTime);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_DateRaised);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // Add Issue issuebullets column
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_Bullets.ToString(), typeof(IBulletCollectionRO));
            // The data source column is typed as the read-only bullet collection interface, while
            // Tag names BulletCollection. No editor control is assigned. The bullet type for this
            // column is registered in mBulletTypes.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_Bullets.ToString());
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_Bullets);
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(BulletCollection);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.MergedCellContentArea = MergedCellContentArea.VisibleRect;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // Issue.Risk - this is the signficant attribute for the cell
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_RiskImpact.ToString(), typeof(eIssueImpact));
            // Impact is picked from ImpactComboEditor. The DropDownList style limits entry to the
            // list's items rather than typed text.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_RiskImpact.ToString());
            lColumn.EditorControl = new ImpactComboEditor();
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(eIssueImpact);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_RiskImpact);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            //issue.responsiblecontact
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_ResponsibleContact.ToString(), typeof(Contact));
            // Issue responsible contact: no editor control here, with the DropDownList style. The
            // data source column holds Contact objects.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_ResponsibleContact.ToString());
            lColumn.EditorControl = null;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(Contact);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_ResponsibleContact);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // issue.status
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Issue_Status.ToString(), typeof(eIssueStatus));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Issue_Status.ToString());
            // Issue status is chosen through IssueStatusComboEditor as a drop-down list of
            // eIssueStatus values.
            lColumn.EditorControl = new IssueStatusComboEditor();
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(eIssueStatus);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Issue_Status);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // action.ID
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_Id.ToString(), typeof(String));
            // Action id column: blank header, starts as an empty string, no editing, and a click
            // selects the whole row. Grouping, summaries, filtering and the sort indicator are
            // turned off. Its entries in both column tables are empty property arrays.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_Id.ToString());
            lColumn.DefaultCellValue = "";
            lColumn.EditorControl = null;
            lColumn.Style = ColumnStyle.Default;
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(string);
            lColumn.CellClickAction = CellClickAction.RowSelect;
            lColumn.CellActivation = Activation.NoEdit;
            lColumn.Header.Caption = "";
            // Action-level columns use MergedCellStyle.Always, so adjacent cells with equal values
            // are drawn as one merged cell. Issue-level columns above use Never.
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.AllowRowSummaries = AllowRowSummaries.False;
            lColumn.SortIndicator = SortIndicator.Disabled;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.LockedWidth = false;
            lColumnArrayList.Add(lColumn);

            // action.name
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_Name.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_Name.ToString());
            // Action name: multi-line free text. DefaultColumnName points at this column.
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Tag = typeof(string);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Action_Name);
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // action.contact
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_ResponsibleContact.ToString(), typeof(Contact));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_ResponsibleContact.ToString());
            lColumn.EditorControl =  null;
            lColumn.Nullable = Nullable.Nothing;
            // Action contact is a Contact-valued drop-down with no editor control set here,
            // matching the issue contact column.
            lColumn.Tag = typeof(Contact); // since the contact collection contains objects, not strings we can't put ContactCollection in there
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Action_ResponsibleContact);
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // action.duedate
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_DueDate.ToString(), typeof(DateTime));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_DueDate.ToString());
            // Action due date uses the same editor and style pairing as the issue date raised. Its
            // value is one of the two copied when an action is cloned.
            lColumn.EditorControl = new DateTimeEditor();
            lColumn.Tag = typeof(DateTime);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Action_DueDate);
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // action.status
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_Status.ToString(), typeof(eStatus));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_Status.ToString());
            // Action status uses StatusComboEditor as a drop-down list of eStatus values.
            lColumn.EditorControl = new StatusComboEditor(true);
            lColumn.Tag = typeof(eStatus);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Action_Status);
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // action.performance
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Action_Performance.ToString(), typeof(ePerformance));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Action_Performance.ToString());
            lColumn.EditorControl = new PerformanceComboEditor();
            lColumn.Tag = typeof(ePerformance);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Action_Performance);
            // Performance merges equal adjacent cells only when the grid is sorted, unlike the
            // Always merging of the other action columns.
            lColumn.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lColumnArrayList.Add(lColumn);

            // added to the TEMPLATE so that the columns appear in sequence on the grid irrespective
            // of the sequence of the ANCESTORS
            // gridissue.UDSO
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.IssueLog_Act_Row_UDSO.ToString(), typeof(int));
            // Hidden row UDSO column, added last so it trails the visible columns. Its value is
            // read through row.Issue.IssueLogCurrentUDSO.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.IssueLog_Act_Row_UDSO.ToString());
            lColumn.Tag = typeof(int);
            lColumn.Hidden = true;
            lColumn.Width = 0;
            lColumn.EditorControl = new UltraTextEditor();
            // Since this column is not visible we don't want it to be read-only
            lColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            lColumn.Nullable = Nullable.Nothing;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.IssueLog_Act_Row_UDSO);
            lColumn.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            lColumnArrayList.Add(lColumn);

            #endregion

            #region IssueLog Pagination Columns

            // Pagination styling is applied only when xiPaginating is true. It runs on the list
            // before the copy below, so the styled columns are the ones placed in the band.
            if (xiPaginating) GridBaseColumnHelper.SetPaginationColumnStyles(lColumnArrayList);

            #endregion

            // This was needed to resolve the  'Column not found on the specified ultragrid or usercontrol. 
            // Please ensure the column resides on the grid or usercontrol instance.' error.
            UltraGridColumn[] lArray = new UltraGridColumn[lColumnArrayList.Count];
            // AddRange takes an array, so the ArrayList is copied into a typed UltraGridColumn
            // array, keeping its order.
            lColumnArrayList.CopyTo(lArray, 0);

            // create a TalraBexBand object and add each column that has 
            // been created to its Column collection
            UltraGridBand lBand = new UltraGridBand("TalraBexBand", -1);
            lBand.Columns.AddRange(lArray);

            // The band is added through BandsSerializer before DataSource is assigned, so the
            // column definitions are already on the layout when the grid binds to the new data
            // source.
            xiGrid.DisplayLayout.BandsSerializer.Add(lBand);
            xiGrid.DataSource = xiDataSource;

            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.Template()");
        }

        /// <summary>
        /// Replaces all three tables on each call. mColumnInfo maps a column to the property path
        /// walked from the row's ActionPoint; for example, IssueLog_Issue_Id is [ActionPoint.Issue,
        /// Issue.Id], so the value is row.Issue.Id. mColumnInfoParent maps the same columns to a
        /// second path, and mBulletTypes gives bullet columns their bullet type. Hashtable.Add
        /// throws ArgumentException on a repeated key, so each column may be registered only once.
        /// Type.GetProperty returns null for a name that does not exist, which leaves a null entry
        /// in the array rather than an error here.
        /// </summary>
        public override void SetUpColumnInfoTables()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.SetUpColumnInfoTables()");

            mColumnInfo = new Hashtable();
            mColumnInfoParent = new Hashtable();
            mBulletTypes = new Hashtable();

            /* 
             * The hidden column contains the id of the issue.
             */
            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_Id, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("Issue"), 
                typeof(Issue).GetProperty("Id") });

            // The only non-empty parent path: the issue id's parent is reached through
            // ActionPoint.Issue.
            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_Id, new PropertyInfo[] {
                typeof(ActionPoint).GetProperty("Issue") });

            /* 
             * The issue name is the name of the issue object associated with this row, if any, 
             * or it came from the hazard/component if created from the palette 
             */
            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_Name, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("IssueName") });

            // One-step value paths on ActionPoint, such as IssueName, are paired with a
            // zero-length parent array.
            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_Name, new PropertyInfo[0]);

            /*
             * Populated for an original hazard/component, the date is initialised with the date raised for
             * the new Issue that it creates
             */
            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_DateRaised, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("IssueDateRaised") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_DateRaised, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_Bullets, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("IssueBullets") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_Bullets, new PropertyInfo[0]);
            // Only the bullets column gets a bullet type, IssueDescription.
            mBulletTypes.Add(GridControlState.eColumnName.IssueLog_Issue_Bullets, eBulletType.IssueDescription);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_RiskImpact, new PropertyInfo[] {
                typeof(ActionPoint).GetProperty("IssueImpact") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_RiskImpact, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_ResponsibleContact, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("IssueResponsibleContact") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_ResponsibleContact, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Issue_Status, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("IssueStatus") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Issue_Status, new PropertyInfo[0]);

            // The action id column has no property path for either value or parent.
            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_Id, new PropertyInfo[0]);

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_Id, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_Name, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("ActionDescription") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_Name, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_ResponsibleContact, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("ResponsibleContact") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_ResponsibleContact, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_DueDate, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("DueDate") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_DueDate, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_Status, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("Status") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_Status, new PropertyInfo[0]);

            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Action_Performance, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("Performance") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Action_Performance, new PropertyInfo[0]);

            // Hidden property, contains a markup uniquely identifying a cell row
            mColumnInfo.Add(GridControlState.eColumnName.IssueLog_Act_Row_UDSO, new PropertyInfo[] { 
                typeof(ActionPoint).GetProperty("Issue"), typeof(Issue).GetProperty("IssueLogCurrentUDSO") });

            mColumnInfoParent.Add(GridControlState.eColumnName.IssueLog_Act_Row_UDSO, new PropertyInfo[0]);

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.SetUpColumnInfoTables()");
        }

        /// <summary>
        /// Builds a new one-element array on each call. ActionPoint.Issue is the same property used
        /// by RowDataSourceParentInfo and RowGroupProperty.
        /// </summary>
        public override PropertyInfo[] GetParentEventSourceProperties()
        {
            return new PropertyInfo[] { typeof(ActionPoint).GetProperty("Issue") };
        }

        /// <summary>
        /// Returns a Hashtable keyed by ActionPoint PropertyInfo. A null or non-ActionPoint
        /// argument fails the check and yields an empty table. For an ActionPoint, the entries are
        /// its Issue, which makes the clone's parent that issue, plus the contact and due date read
        /// through CellValue. For example, cloning an action with contact C and due date D gives
        /// {Issue → its issue, ResponsibleContact → C, DueDate → D}. Name, status and performance
        /// are not copied.
        /// </summary>
        public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAbove)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.CreateCloneCommandProperties()");

            Hashtable lDictionary = new Hashtable();
            if (xiObjectToClone != null && xiObjectToClone is ActionPoint)
            {
                // Add the issue that will be the clone's parent
                lDictionary.Add(typeof(ActionPoint).GetProperty("Issue"), ((ActionPoint)xiObjectToClone).Issue);

                // The clone only works on an action and so only the action's contact and due date are copied
                foreach (DictionaryEntry lDE in mColumnInfo)
                {
                    GridControlState.eColumnName lColumnName = (GridControlState.eColumnName)lDE.Key;
                    if (lColumnName == GridControlState.eColumnName.IssueLog_Action_ResponsibleContact ||
                        lColumnName == GridControlState.eColumnName.IssueLog_Action_DueDate)
                    {
                        PropertyInfo[] lPropertyInfoArray = (PropertyInfo[])lDE.Value;
                        // Only the first property of each path becomes the key, which is enough
                        // because both copied columns have one-step paths on ActionPoint.
                        lDictionary.Add(lPropertyInfoArray[0], CellValue(lColumnName, xiObjectToClone, GridBaseColumnHelper.eCell.CellValue));
                    }
                }
            }
            
            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.CreateCloneCommandProperties()");
            return lDictionary;
        }

        #region Programmatic Add

        /// <summary>
        /// Builds the properties for the first row. ActionPoint.Issue maps to a CreateCommand for a
        /// new Issue, filled from lPopulateContact with the current project, its default contact,
        /// and xiUDSO as IssueLogCurrentUDSO. With xiUDSO 5, the new Issue starts with
        /// IssueLogCurrentUDSO 5. The action also gets the project's default contact.
        /// </summary>
        public override Hashtable FirstItemCommandProperties(int xiUDSO)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.FirstItemCommandProperties()");

            Hashtable lPopulateContact = new Hashtable();
            lPopulateContact.Add(typeof(Issue).GetProperty("Project"), DataModel.Interface.Instance.CurrentProject);
            // The cast throws InvalidCastException if the current project is not a Project. A null
            // current project fails at DefaultContact.
            lPopulateContact.Add(typeof(Issue).GetProperty("ResponsibleContact"), ((Project)DataModel.Interface.Instance.CurrentProject).DefaultContact);
            lPopulateContact.Add(typeof(Issue).GetProperty("IssueLogCurrentUDSO"), xiUDSO);

            Hashtable lDictionary = new Hashtable();
            lDictionary.Add(typeof(ActionPoint).GetProperty("Issue"), new CreateCommand(typeof(Issue), lPopulateContact));
            lDictionary.Add(typeof(ActionPoint).GetProperty("ResponsibleContact"), ((Project)DataModel.Interface.Instance.CurrentProject).DefaultContact);

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.FirstItemCommandProperties()");
            return lDictionary;
        }

        #endregion

        #region Interface Overrides

        public override GridControlState.eColumnName DefaultColumnName
        {
            // The action name column, a text column on every row, is the one this helper names as
            // its default.
            get { return GridControlState.eColumnName.IssueLog_Action_Name; }
        }

        /// <summary>
        /// Called from TEMPLATE
        /// </summary>
        /// <param name="xiColumnName"></param>
        /// <param name="xiCell"></param>
        /// <returns></returns>
        public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, eCell xiCell)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.ColumnPropertyInfoArray()");

            // Selects mColumnInfo for CellValue and mColumnInfoParent for CellParent. It returns
            // null when the column is absent or xiCell is any other value, and otherwise returns
            // the stored array itself rather than a copy.
            PropertyInfo[] lPropertyInfoArray = null;
            switch (xiCell)
            {
                case eCell.CellValue:
                    if (mColumnInfo.ContainsKey(xiColumnName))
                    {
                        lPropertyInfoArray = (PropertyInfo[])mColumnInfo[xiColumnName];
                    }
                    break;

                case eCell.CellParent:
                    if (mColumnInfoParent.ContainsKey(xiColumnName))
                    {
                        lPropertyInfoArray = (PropertyInfo[])mColumnInfoParent[xiColumnName];
                    }
                    break;
            }
            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.ColumnPropertyInfo()");
            return lPropertyInfoArray;
        }
        
        /// <summary>
        /// Called from BEFORECELLCHANGED
        /// </summary>
        /// <param name="xiColumnName"></param>
        /// <param name="xiCellValue"></param>
        /// <returns></returns>
        public override object NewValue(GridControlState.eColumnName xiColumnName, object xiCellValue)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.NewValue()");

            // The cell value passes through unchanged. No column converts or validates here.
            object lValueObject = null;
            lValueObject = xiCellValue;
            
            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.NewValue()");
            return lValueObject;
        } 

        public override Type RowDataSourceType()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.RowDataSourceType()");

            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.RowDataSourceType()");
            // Rows are ActionPoint objects, matching the starting type of every path in
            // mColumnInfo.
            return typeof(ActionPoint);
        }

        public override Type RowDataSourceParentType()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.RowDataSourceParentType()");

            Trace.Write(eTraceLevel.DEBUG, "Exit: IssueLogColumnHelper.RowDataSourceParentType()");
            // The parent type is Issue, the type reached through RowDataSourceParentInfo.
            return typeof(Issue);
        }

        public override PropertyInfo RowDataSourceParentInfo()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.RowDataSourceParentInfo()");

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.RowDataSourceParentInfo()");
            // Same property as RowGroupProperty and the clone's parent entry, so parent, grouping
            // and cloning all go through ActionPoint.Issue.
            return typeof(ActionPoint).GetProperty("Issue");
        }

        public override PropertyInfo GetHiddenProperty()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.GetHiddenProperty()");

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.GetHiddenProperty()");
            // The hidden flag is read from ActionPoint.IssueLogHidden.
            return typeof(ActionPoint).GetProperty("IssueLogHidden");
        }

        public override PropertyInfo GetUDSOProperty()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.GetUDSOProperty()");

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.GetUDSOProperty()");
            // The current UDSO property is on ActionPoint, unlike the row UDSO column, which goes
            // through the Issue.
            return typeof(ActionPoint).GetProperty("IssueLogCurrentUDSO");
        }

        public override PropertyInfo GetSavedUDSOProperty()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: IssueLogColumnHelper.GetSavedUDSOProperty()");

            Trace.Write(eTraceLevel.DEBUG, "Exit : IssueLogColumnHelper.GetSavedUDSOProperty()");
            // The saved counterpart of GetUDSOProperty, also on ActionPoint.
            return  typeof(ActionPoint).GetProperty("IssueLogSavedUDSO");
        }

        public override string RowGroupColumn
        {
            // The hidden issue id column key. Its value is row.Issue.Id, read through the property
            // that RowGroupProperty returns.
            get { return GridControlState.eColumnName.IssueLog_Issue_Id.ToString(); }
        }

        public override PropertyInfo RowGroupProperty
        {
            get { return typeof(ActionPoint).GetProperty("Issue"); }
        }

        public override string GridPlaceHolderText
        {
            get 
            { 
                // Built once per instance from the localised template and the lower-cased issue
                // tag. Later reads return the cached string, so a later change to the string cache
                // is not picked up. If the formatted result were empty, it would be rebuilt on
                // every read.
                if (mPlaceHolderText == "")
                {
                    mPlaceHolderText = string.Format(StringCache.Instance["GridPlaceholderTextTag"],
                        StringCache.Instance["IssueTag"].ToLower());
                }
                return mPlaceHolderText;
            }
        }

        /// <summary>
        /// Only an ActionPoint is accepted, and it is flagged with NewIssueRequired so a new issue
        /// is created along with it. Any other object, including null since the type check fails
        /// for it, throws InvalidParameterException with ERROR severity.
        /// </summary>
        public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
        {
            // Valid object always passed

            // An action added to the Issue Log needs a new issue to be created with it
            if (xiItem is ActionPoint)
            {
                ((ActionPoint)xiItem).NewIssueRequired = true;
            }
            else
            {
                throw new InvalidParameterException(eExceptionSeverity.ERROR, "IssueLog attempting to add an object that isn't an action point.");
            }
        }

        #endregion
    }

    #endregion
}
