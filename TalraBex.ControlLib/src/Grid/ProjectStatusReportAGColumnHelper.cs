using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.Commands;

using TalraBex.Utils.Trace;

using DefaultableBoolean = Infragistics.Win.DefaultableBoolean;
using HAlign = Infragistics.Win.HAlign;
using Nullable = Infragistics.Win.UltraWinGrid.Nullable;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
    /// Helper class to assist in populating the grid.
	/// </summary>
    public class ProjectStatusReportAGColumnHelper : GridBaseColumnHelper
	{
	    /// <summary>
        /// Constructor for the ProjectStatusReportColumnHelper class.
	    /// </summary>
        public ProjectStatusReportAGColumnHelper()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.ProjectStatusReportAGColumnHelper()"); }
            { Trace.Write(eTraceLevel.Entry, "Exit: ProjectStatusReportAGColumnHelper.ProjectStatusReportAGColumnHelper()"); }
		}

        /// <summary>
        /// Sets up the grid's data source and the template that describes how the grid should look.
        /// Virtual function designed to be overridden.
        /// </summary>
        /// <param name="xiGrid">The grid to set up.</param>
        /// <param name="xiDataSource">The data source to set up.</param>
        /// <param name="xiPaginating">A boolean flag to indicate use of pagination.</param>
        public override void Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, bool xiPaginating)
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.Template()"); }
            // Both out parameters are always assigned new objects; any grid or data source the
            // caller held before is not reused.
            xiDataSource = new UltraDataSource();
            xiGrid = new TalraBexUltraGrid();

            // Set up the grid.
            ArrayList lBandList = new ArrayList();
            UltraDataColumn lDataColumn;
            UltraGridColumn lGridColumn = null;

            // Description
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_Description.ToString(), typeof(string));
            // The data column is read-only even though the grid cell allows editing, so edits made
            // in the cell do not go back through the data source.
            lDataColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;

            // The grid column key is the same enum name as the data column key above, which is how
            // the two are matched.
            lGridColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn(GridControlState.eColumnName.ColName_Description.ToString());
            lGridColumn.EditorControl = null;
            lGridColumn.CellActivation = Activation.AllowEdit;
            lGridColumn.Style = ColumnStyle.Edit;
            lGridColumn.Tag = typeof(string);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_Description);
            // Always merging lets adjacent rows with equal values show as one cell, so repeated
            // titles in a run of rows display once.
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellMultiLine = DefaultableBoolean.True;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Responsible Contact
            lDataColumn = xiDataSource.Band.Columns.Add(TalraBex.DataModel.UIState.GridControlState.eColumnName.ColName_ResponsibleContact.ToString(), typeof(string));
            lDataColumn.ReadOnly = DefaultableBoolean.True;

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_ResponsibleContact.ToString());
            lGridColumn.EditorControl = null;
            lGridColumn.CellActivation = Activation.AllowEdit;
            lGridColumn.Style = ColumnStyle.Edit;
            // Clearing the cell stores an empty string rather than a null, so the
            // ResponsibleContact value stays a string.
            lGridColumn.Nullable = Nullable.EmptyString;
            lGridColumn.Tag = typeof(string);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_ResponsibleContact);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellMultiLine = DefaultableBoolean.True;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Percent Complete
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_Completion.ToString(), typeof(int));

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_Completion.ToString());
            lGridColumn.EditorControl = null;
            // NoEdit keeps the completion cell from being typed into directly in the grid.
            lGridColumn.Style = ColumnStyle.NoEdit;
            lGridColumn.Tag = typeof(int);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_Completion);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            // The grid limits entries to the range 0 to 100 inclusive; 0 is not started and 100 is
            // finished.
            lGridColumn.MaxValue = 100;
            lGridColumn.MinValue = 0;
            // An empty cell stays empty rather than being stored as 0, so a group with no
            // completion figure shows blank instead of 0.
            lGridColumn.Nullable = Nullable.EmptyCell;
            lGridColumn.CellAppearance.TextHAlign = HAlign.Right;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Baseline Start
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_BaselineStartDateString.ToString(), typeof(string));
            // The baseline dates are strings already formatted by the row object, so they are
            // shown as text with no date editor.
            lDataColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_BaselineStartDateString.ToString());
            lGridColumn.EditorControl = null;
            lGridColumn.CellActivation = Activation.AllowEdit;
            lGridColumn.Style = ColumnStyle.Default;
            lGridColumn.Tag = typeof(string);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_BaselineStartDateString);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);
            
            // Start
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_StartDate.ToString(), typeof(DateTime));
            // Each date column gets its own editor instance rather than sharing one between the
            // start and finish columns.
            DateTimeEditor dateTimeEditorStart = new DateTimeEditor();

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_StartDate.ToString());
            lGridColumn.EditorControl = dateTimeEditorStart;
            lGridColumn.Style = ColumnStyle.Date;
            lGridColumn.Tag = typeof(DateTime);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_StartDate);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Baseline End
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_BaselineEndDateString.ToString(), typeof(string));
            lDataColumn.ReadOnly = DefaultableBoolean.True;

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_BaselineEndDateString.ToString());
            lGridColumn.EditorControl = null;
            lGridColumn.Style = ColumnStyle.Default;
            lGridColumn.Tag = typeof(string);
            lGridColumn.CellActivation = Activation.AllowEdit;
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_BaselineEndDateString);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Finish
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_EndDate.ToString(), typeof(DateTime));

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_EndDate.ToString());
            DateTimeEditor dateTimeEditorEnd = new DateTimeEditor();
            lGridColumn.EditorControl = dateTimeEditorEnd;
            lGridColumn.Style = ColumnStyle.Date;
            lGridColumn.Tag = typeof(DateTime);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_EndDate);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Status
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_Status.ToString(), typeof(eStatus));

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_Status.ToString());
            // The status column uses a combo editor over eStatus values, so the cell holds the
            // enum value and not its display text.
            lGridColumn.EditorControl = new StatusComboEditor(true);
            lGridColumn.Style = ColumnStyle.Edit;
            lGridColumn.Tag = typeof(eStatus);
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_Status);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellMultiLine = DefaultableBoolean.True;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);

            // Comments
            lDataColumn = xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ColName_Comments.ToString(), typeof(string));

            lGridColumn = new UltraGridColumn(GridControlState.eColumnName.ColName_Comments.ToString());
            lGridColumn.Tag = typeof(string);
            // A dedicated text editor gives the comments column multi-line editing of free text.
            Infragistics.Win.UltraWinEditors.UltraTextEditor lTextEditor = new UltraTextEditor();
            lGridColumn.EditorControl = lTextEditor;
            lGridColumn.CellMultiLine = DefaultableBoolean.True;
            // Clearing a comment stores an empty string rather than a null.
            lGridColumn.Nullable = Nullable.EmptyString;
            lGridColumn.MergedCellStyle = MergedCellStyle.Variable;
            lGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle(GridControlState.eColumnName.ColName_Comments);
            lGridColumn.MergedCellStyle = MergedCellStyle.Always;
            lGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            lBandList.Add(lGridColumn);
            
            // AddRange takes an object array, so the ArrayList is copied out first; the order of
            // lBandList is the left-to-right column order shown in the grid.
            object[] lColumnList = new object[lBandList.Count];
            lBandList.CopyTo(lColumnList, 0);

            // The band key is the only link between this layout and the data source; the grid
            // matches these grid columns to the data columns above by key, so each UltraGridColumn
            // key must equal the name given to its UltraDataColumn.
            UltraGridBand lGridBand = new UltraGridBand("TalraBexBand", -1);
            lGridBand.Columns.AddRange(lColumnList);

            // The band goes into the layout's serializer rather than the layout's bands, so the
            // columns set up above stand as a template that is applied once the grid binds to the
            // data source on the next line.
            xiGrid.DisplayLayout.BandsSerializer.Add(lGridBand);
            // Binding comes last so the grid reads the template band already in place; binding
            // first would build default columns from the data source and ignore the settings
            // above.
            xiGrid.DataSource = xiDataSource;

            { Trace.Write(eTraceLevel.Exit, "Exit: ProjectStatusReportAGColumnHelper.Template()"); }
        }

        /// <summary>
        /// Sets up data for <see cref="ColumnPropertyInfoArray()" />.
        /// Virtual function designed to be overridden.
        /// </summary>
        public override void SetUpColumnInfoTables()
        {
			{ Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.SetUpColumnInfoTables()"); }
            // All three tables are rebuilt from scratch on each call, so a repeat call replaces
            // the earlier maps and Hashtable.Add cannot throw on a duplicate key; mBulletTypes
            // stays empty for this grid.
            mColumnInfo = new Hashtable();
            mColumnInfoParent = new Hashtable();
            mBulletTypes = new Hashtable();

            // Table holding the PropertyInfo objects for column titles.
            PropertyInfo[] lTitleInfo = { typeof(ReportActivityGroup).GetProperty("Title") };
            // Each column maps to a one-step property path on ReportActivityGroup, the row type
            // returned by RowDataSourceType; GetProperty returns null if the property name does
            // not exist, and that null is stored in the array as is.
            mColumnInfo.Add(GridControlState.eColumnName.ColName_Description, lTitleInfo);
            // An empty parent path is stored for every column rather than leaving the key out, so
            // ColumnPropertyInfoArray returns an empty array for CellParent instead of null on a
            // known column.
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_Description, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for responsible person cells.
            PropertyInfo[] lResponsibleContactInfo = { typeof(ReportActivityGroup).GetProperty("ResponsibleContact") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_ResponsibleContact, lResponsibleContactInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_ResponsibleContact, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for percentage complete cells.
            PropertyInfo[] lCompletionInfo = { typeof(ReportActivityGroup).GetProperty("Completion") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_Completion, lCompletionInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_Completion, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for baseline start cells.
            PropertyInfo[] lBaselineStartInfo = { typeof(ReportActivityGroup).GetProperty("BaselineStartDateString") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_BaselineStartDateString, lBaselineStartInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_BaselineStartDateString, new PropertyInfo[] { });
            
            // Table holding the PropertyInfo objects for Start cells.
            PropertyInfo[] lStartInfo = { typeof(ReportActivityGroup).GetProperty("StartDate") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_StartDate, lStartInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_StartDate, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for Baseline end cells.
            PropertyInfo[] lBaselineEndInfo = { typeof(ReportActivityGroup).GetProperty("BaselineEndDateString") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_BaselineEndDateString, lBaselineEndInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_BaselineEndDateString, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for end cells.
            PropertyInfo[] lEndInfo = { typeof(ReportActivityGroup).GetProperty("EndDate") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_EndDate, lEndInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_EndDate, new PropertyInfo[] { });

            // Table holding the PropertyInfo objects for status cells.
            PropertyInfo[] lStatusInfo = { typeof(ReportActivityGroup).GetProperty("Status") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_Status, lStatusInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_Status, new PropertyInfo[] { });
           
            // Table holding the PropertyInfo objects for comment cells.
            PropertyInfo[] lCommentsInfo = { typeof(ReportActivityGroup).GetProperty("Comments") };
            mColumnInfo.Add(GridControlState.eColumnName.ColName_Comments, lCommentsInfo);
            mColumnInfoParent.Add(GridControlState.eColumnName.ColName_Comments, new PropertyInfo[] { });
            
            { Trace.Write(eTraceLevel.Exit, "Exit : ProjectStatusReportAGColumnHelper.SetUpColumnInfoTables()"); }
        }

        /// <summary>
        /// Method to determine how to create a clone of the selected row.
        /// Virtual function designed to be overridden.
        /// </summary>
        /// <param name="xiObjectToClone">The object represented by the row to clone.</param>
        /// <param name="xiAddFromPalette">If we are adding from the palette.</param>
        /// <param name="xiAddAbove">If we want to insert above or below the selected item.</param>
        /// <returns>A table containing the properties to use in creating a clone.</returns>
        public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAbove)
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.CreateCloneCommandProperties()"); }
            // An empty table means no properties are set from the row being cloned, whatever the
            // palette or above/below flags say.
            IDictionary lTable = new Hashtable();

            return lTable;
        }

        /// <summary>
        /// To be overridden to give the command properties for creating an item in an empty row.
        /// </summary>
        /// <param name="xiUDSO">The UDSO to get the properties for.</param>
        /// <returns>The table of properties for the first item in an empty narrative.</returns>
        public override Hashtable FirstItemCommandProperties(int xiUDSO)
        {
            // An empty table means the first item in an empty grid gets no properties set beyond
            // its own defaults; xiUDSO has no effect here.
            Hashtable lTable = new Hashtable();

            return lTable;
        }

        /// <summary>
        /// Gets the properties in the parent object that affects the stuff in the grid.
        /// Not used at present.  Virtual function designed to be overridden.
        /// </summary>
        /// <returns>The properties in the parent object.</returns>
        public override PropertyInfo[] GetParentEventSourceProperties()
        {
            // An empty array means no parent property changes cause the grid to refresh.
            return new PropertyInfo[] { };
        }

        /// <summary>
        /// Gets the default sortable column name.  Virtual function designed to be overridden.
        /// </summary>
        public override GridControlState.eColumnName DefaultColumnName
        {
            get { return GridControlState.eColumnName.ColName_Reference; }
        }

        /// <summary>
        /// Get the properties array for populating a column.
        /// Virtual function designed to be overridden.
        /// </summary>
        /// <param name="xiColumnName">Which column we need to set data for.</param>
        /// <param name="xiCell">Indicator for whether we want cell value or parent properties.</param>
        /// <returns>The array of property info objects for populating the required cell.</returns>
        public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, eCell xiCell)
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.ColumnPropertyInfoArray()"); }

			PropertyInfo[] lArray = null;

            // A column missing from the tables, or any other eCell value, leaves lArray null, so
            // callers get null rather than an exception for an unmapped column.
            if (xiCell == eCell.CellValue)
            {
                if (mColumnInfo.ContainsKey(xiColumnName))
                {
                    lArray = (PropertyInfo[])mColumnInfo[xiColumnName];
                }
            }
            else if (xiCell == eCell.CellParent)
            {
                if (mColumnInfoParent.ContainsKey(xiColumnName))
                {
                    lArray = (PropertyInfo[])mColumnInfoParent[xiColumnName];
                }
            }
			{ Trace.Write(eTraceLevel.Exit, "Exit: ProjectStatusReportAGColumnHelper.ColumnPropertyInfo()"); }
            // The array returned is the one held in the table, not a copy, so a caller that writes
            // into it changes the map for every later lookup.
            return lArray;
		}

        /// <summary>
        /// To be overridden to create a new value for those values that can yet have a value.
        /// </summary>
        /// <param name="xiColumnName">Which column in the grid we are changing.</param>
        /// <param name="xiCellValue">The value currently in the cell.</param>
        /// <returns>The value that will be in the cell.</returns>
        public override object NewValue(GridControlState.eColumnName xiColumnName, object xiCellValue)
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.NewValue()"); }
            // The cell value is passed back unchanged, so no column here computes a new value.
            return xiCellValue;
        }

        /// <summary>
        /// Get the type for the row data source.  Virtual function designed to be overridden.
        /// </summary>
        /// <returns>The type of the data source for the rows.</returns>
        public override Type RowDataSourceType()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.RowDataSourceType()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit: ProjectStatusReportAGColumnHelper.RowDataSourceType()"); }
            // Rows are ReportActivityGroup objects, the same type whose properties
            // SetUpColumnInfoTables maps, so these must be kept in step.
            return typeof(ReportActivityGroup);
        }

        /// <summary>
        /// Get the type for the parent data source.  Virtual function designed to be overridden.
        /// </summary>
        /// <returns>The type of the source for the parent.</returns>
        public override Type RowDataSourceParentType()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.RowDataSourceParentType()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit: ProjectStatusReportAGColumnHelper.RowDataSourceParentType()"); }
            // Rows hang under a ProjectStatusReport, yet no parent property is mapped for any
            // column.
            return typeof(ProjectStatusReport);
        }

        /// <summary>
        /// Get the property in  parent data source for this to link to.  Virtual function designed to be overridden.
        /// </summary>
        /// <returns>The property linking to this data source.</returns>
        public override PropertyInfo RowDataSourceParentInfo()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.RowDataSourceParentInfo()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit : ProjectStatusReportAGColumnHelper.RowDataSourceParentInfo()"); }
            // No property links the parent to the rows, so nothing on the ProjectStatusReport is
            // named as the source of the row list.
            return null;
        }
        
        /// <summary>
        /// To be overridden to return the Hidden property.
        /// </summary>
        /// <returns>The hidden property.</returns>
        public override PropertyInfo GetHiddenProperty()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.GetHiddenProperty()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit : ProjectStatusReportAGColumnHelper.GetHiddenProperty()"); }
            // Null means this grid has no hidden flag on its rows, so no row is filtered out as
            // hidden.
            return null;
        }

        /// <summary>
        /// To be overridden to return the UDSO property.
        /// </summary>
        /// <returns>The UDSO property.</returns>
        public override PropertyInfo GetUDSOProperty()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.GetUDSOProperty()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit : ProjectStatusReportAGColumnHelper.GetUDSOProperty()"); }
            // Null means rows carry no UDSO value for this grid.
            return null;
        }

        /// <summary>
        /// To be overridden to return the saved UDSO property.
        /// </summary>
        /// <returns>The saved UDSO property.</returns>
        public override PropertyInfo GetSavedUDSOProperty()
        {
            { Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusReportAGColumnHelper.GetSavedUDSOProperty()"); }
            { Trace.Write(eTraceLevel.Exit, "Exit : ProjectStatusReportAGColumnHelper.GetSavedUDSOProperty()"); }
            // Null means no saved UDSO value is kept for rows in this grid.
            return null;
        }

        /// <summary>
        /// Gets the place holder for the grid when the data source list is null or empty.
        /// Virtual function designed to be overridden.
        /// </summary>
        public override string GridPlaceHolderText
        {
            // An empty string means no text is shown over the grid when it has no rows.
            get { return ""; }
        }

        /// <summary>
        /// To be overridden to initialise an object being created by an Add button.
        /// </summary>
        /// <param name="xiItem">The item to initialise.</param>
        public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
        {
        }
    }
}
