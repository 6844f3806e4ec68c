/*
 * Defines the grid layout and data mapping for an action list whose rows are Event objects.
 * Template builds a fresh UltraDataSource and grid, adding matching keyed columns to both and
 * putting the grid columns into a single band. SetUpColumnInfoTables fills the inherited
 * column-to-property tables, and both ColumnPropertyInfoArray and CreateCloneCommandProperties
 * read them, so it must run before either or they fail on a null table.
 * CreateCloneCommandProperties and FirstItemCommandProperties return Hashtables keyed by Event
 * PropertyInfo, for commands that paste or create events. The remaining members report the row
 * type (Event), its parent type (SubActivityGroup), the Event properties used for hiding and
 * ordering rows, and a cached placeholder message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Common.Exceptions;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.Language;

using TalraBex.Common;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;

using TalraBex.DataModel;

using TalraBex.Utils.Trace;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.DataModel.UIState;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// Helper class for ProjActionListGrid
    /// </summary>
    public class ActionListColumnHelper : GridBaseColumnHelper
    {
        /// <summary>
        /// Cache for GridPlaceHolderText. An empty string means the text has not been built yet, so
        /// if formatting ever yields an empty string it is rebuilt on every read.
        /// </summary>
        private String mPlaceHolderText = "";

        /// <summary>
        /// Only traces entry and exit. The column tables are not built here, so
        /// SetUpColumnInfoTables has to be called before the lookup and clone methods are used.
        /// </summary>
        public ActionListColumnHelper()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.ActionListColumnHelper()");

            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.ActionListColumnHelper()");
        }

        /// <summary>
        /// Initializes the grid
        /// </summary>
        /// <param name="xiGrid">The grid to be configured</param>
        /// <param name="xiDataSource">The datasource to be configured</param>
        /// <param name="xiPaginating">indicates if the grid is being displayed for pagination purposes</param>
        public override void  Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, Boolean xiPaginating)
        {
            // Each call creates a new data source and grid and returns them through the out
            // parameters. Every data source column and its grid column are added in the same order
            // and share the same key, eColumnName.ToString().
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.Template()");

            // The data source's root band receives one typed column per section below. That type
            // is also copied into each grid column's Tag.
            xiDataSource = new UltraDataSource();
            // The grid is empty here. Its band layout is attached near the end of this method,
            // before the grid is bound to xiDataSource.
            xiGrid = new TalraBexUltraGrid();

            // Collects the grid columns in display order. Their order in this list is the order
            // they take in the band through AddRange.
            ArrayList lColArray = new ArrayList();

            // One variable is reused for every column. Each section must finish configuring lCol
            // and add it to lColArray before the next section replaces it.
            UltraGridColumn lCol = null;

            //########################### Event Type column ##################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EventType.ToString(), typeof(eEventType));
            // The key must equal the data source column name just added, or the grid column would
            // not line up with its data.
            lCol = new UltraGridColumn(GridControlState.eColumnName.EventType.ToString());
            // A dedicated combo editor supplies the choices for this enum-typed column.
            lCol.EditorControl = new EventTypeComboEditor();
            // The Tag records the same CLR type that was given to the data source column, here
            // eEventType.
            lCol.Tag = typeof(eEventType);
            // Captions come from GridControlState.ColumnTitle, keyed by the same enum value as the
            // column key.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.EventType);

            //Event type applies to all rows
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // DropDownList lets the user choose only from the editor's list, not type free text.
            // This column leaves the cell fore colour at the grid default, unlike the columns that
            // follow.
            lCol.Style = ColumnStyle.DropDownList;

            // The event type column is the first grid column in the band.
            lColArray.Add(lCol);

            //############################### Status column ################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.StatusText.ToString(), typeof(EventStatus));
            // The status column is typed as EventStatus in the data source. SetUpColumnInfoTables
            // maps it to the Event property StatusText.
            lCol = new UltraGridColumn(GridControlState.eColumnName.StatusText.ToString());
            // The editor is built with the argument false; its meaning rests with
            // StatusComboEditor.
            lCol.EditorControl = new StatusComboEditor(false);
            // The Tag matches the data source type, EventStatus.
            lCol.Tag = typeof(EventStatus);
            // The status caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.StatusText);
            // MergedCellStyle.Always merges adjacent equal status cells whether or not the grid is
            // sorted.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The status can only be picked from the list.
            lCol.Style = ColumnStyle.DropDownList;
            // The cells use the configured default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Status is the second grid column.
            lColArray.Add(lCol);

            //############################### Performance column ################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Performance.ToString(), typeof(ePerformance));
            // The performance column is typed as ePerformance.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Performance.ToString());
            // A dedicated editor lists the performance values.
            lCol.EditorControl = new PerformanceComboEditor();
            // The Tag matches the data source type, ePerformance.
            lCol.Tag = typeof(ePerformance);
            // The performance caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Performance);
            // Equal adjacent performance values are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // Performance is the only column here with row filtering switched off.
            lCol.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            // Performance is chosen from a list only.
            lCol.Style = ColumnStyle.DropDownList;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Performance is the third grid column.
            lColArray.Add(lCol);

            //############################### Priority column ################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Priority.ToString(), typeof(ePriority));
            // Unlike the other enum columns, priority builds its combo editor inline.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Priority.ToString());
            // Each item maps an ePriority value to a single-digit display text. For example, a
            // cell holding ePriority.Priority3 shows "3", and picking "5" stores Priority5.
            UltraComboEditor lComboEditor = new UltraComboEditor();
            lComboEditor.Items.Add(ePriority.Priority1, "1");
            lComboEditor.Items.Add(ePriority.Priority2, "2");
            lComboEditor.Items.Add(ePriority.Priority3, "3");
            lComboEditor.Items.Add(ePriority.Priority4, "4");
            lComboEditor.Items.Add(ePriority.Priority5, "5");

            // The inline combo becomes this column's editor.
            lCol.EditorControl = lComboEditor;
            // The Tag matches the data source type, ePriority.
            lCol.Tag = typeof(ePriority);
            // The priority caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Priority);
            // Equal adjacent priorities are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // Priority is chosen from the five items only.
            lCol.Style = ColumnStyle.DropDownList;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Priority is the fourth grid column.
            lColArray.Add(lCol);


            //########################## Event column ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EventData.ToString(), typeof(Bullet));
            // The event column holds a Bullet and is mapped to Event.Description.
            // DefaultColumnName also points here.
            lCol = new UltraGridColumn(GridControlState.eColumnName.EventData.ToString());
            // The event caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.EventData);
            // Multi-line cells let longer descriptions wrap.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // No editor control is attached to this column.
            lCol.EditorControl = null;
            // The Tag matches the data source type, Bullet.
            lCol.Tag = typeof(Bullet);
            // OnlyWhenSorted merges equal adjacent descriptions only while the grid is sorted.
            // Unsorted rows each show their own cell.
            lCol.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            

            // The event column is the fifth grid column.
            lColArray.Add(lCol);

            //########################### Due Date column ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.DueDate.ToString(), typeof(DateTime));
            // The due date column is a DateTime. CreateCloneCommandProperties reads it as DateTime
            // when cloning.
            lCol = new UltraGridColumn(GridControlState.eColumnName.DueDate.ToString());
            // A date editor paired with the Date style edits the value as a date.
            lCol.EditorControl = new DateTimeEditor();
            // The Tag matches the data source type, DateTime.
            lCol.Tag = typeof(DateTime);
            // The due date caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.DueDate);
            // Equal adjacent due dates are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The Date style shows and edits the value as a date.
            lCol.Style = ColumnStyle.Date;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Due date is the sixth grid column.
            lColArray.Add(lCol);

            //##########################  Sub activity column #################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.SubActivity.ToString(), typeof(SubActivityGroup)); 
            // The sub-activity column holds a SubActivityGroup. NewValue casts edits in this
            // column back to that type.
            lCol = new UltraGridColumn(GridControlState.eColumnName.SubActivity.ToString());
            // No editor control is attached to this column.
            lCol.EditorControl = null;
            // Nullable.Nothing stores a cleared cell as a null reference rather than as DBNull or
            // an empty string.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, SubActivityGroup.
            lCol.Tag = typeof(SubActivityGroup);
            // The sub-activity caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.SubActivity);
            // Never merged, so every row shows its own group even when neighbours share it.
            lCol.MergedCellStyle = MergedCellStyle.Never;
            // DropDownValidate checks what is typed against the list.
            lCol.Style = ColumnStyle.DropDownValidate;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Sub-activity is the seventh grid column.
            lColArray.Add(lCol);

            //########################### EventRowOrder column ##########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EventRowOrder.ToString(), typeof(ActivityGroupTimelineOrder)); 
            // This column shows Event.TimelineRowOrder. It has a blank caption, cannot be edited
            // and keeps a locked width.
            lCol = new UltraGridColumn(GridControlState.eColumnName.EventRowOrder.ToString());
            // No editor control is attached to this column.
            lCol.EditorControl = null;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, ActivityGroupTimelineOrder.
            lCol.Tag = typeof(ActivityGroupTimelineOrder);
            // The row order column has no header caption.
            lCol.Header.Caption = "";
            // NoEdit keeps the cells from entering edit mode.
            lCol.CellActivation = Activation.NoEdit;  //read only
            // The user cannot resize the column.
            lCol.LockedWidth = true;
            // Row order cells are never merged.
            lCol.MergedCellStyle = MergedCellStyle.Never;
            // The column uses the DropDownValidate style.
            lCol.Style = ColumnStyle.DropDownValidate;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Row order is the eighth grid column.
            lColArray.Add(lCol);


            //########################## Responsible column ####################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Responsible.ToString(), typeof(Contact)); 
            // The responsible column holds a Contact and is mapped to Event.ResponsibleContact.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Responsible.ToString());
            // No editor control is attached to this column.
            lCol.EditorControl = null;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, Contact.
            lCol.Tag = typeof(Contact);
            // The responsible caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Responsible);
            // Typed input is validated against the list.
            lCol.Style = ColumnStyle.DropDownValidate;
            // Equal adjacent contacts are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Responsible is the ninth grid column.
            lColArray.Add(lCol);

            //############################# Involved column ###################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Involved.ToString(), typeof(String)); 
            // Involved is free multi-line text. CreateCloneCommandProperties leaves it out, so
            // pasted events start with it unset.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Involved.ToString());
            // A text editor handles this string column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference rather than an empty string.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // The involved caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Involved);
            // Equal adjacent values are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Involved is the tenth grid column.
            lColArray.Add(lCol);

            //############################ Budget column ##################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Budget.ToString(), typeof(String)); 
            // Budget is stored as text, not as a number. Cloning does not copy it.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Budget.ToString());
            // A text editor handles this column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // The budget caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Budget);
            // Equal adjacent budgets are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Budget is the eleventh grid column.
            lColArray.Add(lCol);

            //#################################### Comment column ########################################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Comment.ToString(), typeof(String)); 
            // Comment text merges only when sorted and is not carried over by cloning.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Comment.ToString());
            // A text editor handles this column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // Equal adjacent comments merge only while the grid is sorted.
            lCol.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
            // The comment caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Comment);
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Comment is the twelfth grid column.
            lColArray.Add(lCol);

            //####################################### Hidden column ##############################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Hidden.ToString(), typeof(int)); 
            // This invisible, zero-width int column is mapped to Event.ActionListCurrentUDSO. It
            // carries the row's order value, which cloning recomputes.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Hidden.ToString());
            // The Tag matches the data source type, int.
            lCol.Tag = typeof(int);
            // The column is hidden from view.
            lCol.Hidden = true;
            // A width of zero keeps it from taking space.
            lCol.Width = 0;
            // A text editor is attached even though the column is hidden.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line is set as on the text columns.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // Even the hidden column gets a caption from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Hidden);


            // The hidden column is the thirteenth grid column.
            lColArray.Add(lCol);

            //############################# Creation date ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.CreationDate.ToString(), typeof(DateTime)); 
            // The creation date column is also hidden with zero width. It has no editor control
            // and is copied unchanged when cloning.
            lCol = new UltraGridColumn(GridControlState.eColumnName.CreationDate.ToString());
            // The Tag matches the data source type, DateTime.
            lCol.Tag = typeof(DateTime);
            // The column is hidden from view.
            lCol.Hidden = true;
            // A width of zero keeps it from taking space.
            lCol.Width = 0;
            // Multi-line is set on this column as well.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // The creation date caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.CreationDate);
            // The column uses the DropDownValidate style.
            lCol.Style = ColumnStyle.DropDownValidate;
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Creation date is the fourteenth grid column.
            lColArray.Add(lCol);

            //############################# Additional column 1 ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional1.ToString(), typeof(String));
            // Of the three additional text columns, only this one merges equal cells always. The
            // other two merge only when sorted. None of them is copied when cloning.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Additional1.ToString());
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // A text editor handles this column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // Equal adjacent values are always merged.
            lCol.MergedCellStyle = MergedCellStyle.Always;
            // The caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional1);
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Additional column 1 is the fifteenth grid column.
            lColArray.Add(lCol);

            //############################# Additional column 2 ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional2.ToString(), typeof(String));
            // The second additional text column merges only while sorted.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Additional2.ToString());
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // A text editor handles this column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // Equal adjacent values merge only while the grid is sorted.
            lCol.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
            // The caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional2);
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Additional column 2 is the sixteenth grid column.
            lColArray.Add(lCol);

            //############################# Additional column 3 ###########################
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional3.ToString(), typeof(String));
            // The third additional text column is configured like the second.
            lCol = new UltraGridColumn(GridControlState.eColumnName.Additional3.ToString());
            // The Tag matches the data source type, String.
            lCol.Tag = typeof(String);
            // A text editor handles this column.
            lCol.EditorControl = new UltraTextEditor();
            // Multi-line cells allow wrapped text.
            lCol.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // A cleared cell is stored as a null reference.
            lCol.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // Equal adjacent values merge only while the grid is sorted.
            lCol.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
            // The caption comes from the column title table.
            lCol.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional3);
            // The cells use the default item text colour.
            lCol.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            // Additional column 3 is the last grid column.
            lColArray.Add(lCol);

            //################### Paginating ############################
            if (xiPaginating == true)
                SetPaginationColumnStyles(lColArray);

            //############################ Add to grid ###############

            object[] columns = new object[lColArray.Count];

            // Pagination styles are applied to the column list just above, before this copy, so
            // they reach the columns handed to the band. The copy into an object array is what
            // AddRange accepts.
            lColArray.CopyTo(columns, 0);

            // The band is keyed "TalraBexBand" with index -1 and holds every column built above.
            UltraGridBand lTalraBexBand = new UltraGridBand(    "TalraBexBand",     //Key
                                                                -1);                //index
            // The band receives the columns in the order they were added to lColArray.
            lTalraBexBand.Columns.AddRange(columns);

            // The band is added to the layout before DataSource is assigned on the next line.
            xiGrid.DisplayLayout.BandsSerializer.Add(lTalraBexBand);

            //Bind grid to datasource
            xiGrid.DataSource = xiDataSource;

            // Traces the exit of Template.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.Template()");
        }


        /// <summary>
        /// Configures the hashtables used to access datacontained within the attached project
        /// </summary>
        public override void SetUpColumnInfoTables()
        {
            // Fills the tables that the lookup and clone methods read. Every column created by
            // Template has one entry in each table.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.SetUpColumnInfoTables()");

            // New tables replace any earlier ones, so calling this twice starts over instead of
            // failing on Hashtable.Add with a duplicate key.
            mColumnInfo = new Hashtable();
            // The parent table is rebuilt alongside the value table.
            mColumnInfoParent = new Hashtable();

            // Created empty here; this class adds no bullet types to it.
            mBulletTypes = new Hashtable();

            // Each value is a one-element array holding an Event property. If the name matched no
            // public property, GetProperty would return null and the array would hold null.
            mColumnInfo.Add(GridControlState.eColumnName.EventType, new PropertyInfo[] { typeof(Event).GetProperty("EventType") });
            // Every parent entry is an empty array, because the values sit directly on Event. A
            // CellParent lookup therefore returns an empty array for a mapped column, not null.
            mColumnInfoParent.Add(GridControlState.eColumnName.EventType, new PropertyInfo[] { });

            // The Bullet-typed event column reads and writes Event.Description.
            mColumnInfo.Add(GridControlState.eColumnName.EventData, new PropertyInfo[] { typeof(Event).GetProperty("Description") });
            mColumnInfoParent.Add(GridControlState.eColumnName.EventData, new PropertyInfo[] { });

            // Display reads StatusText, but cloning writes the separate Status property instead.
            mColumnInfo.Add(GridControlState.eColumnName.StatusText, new PropertyInfo[] { typeof(Event).GetProperty("StatusText") });
            mColumnInfoParent.Add(GridControlState.eColumnName.StatusText, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Priority, new PropertyInfo[] { typeof(Event).GetProperty("Priority") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Priority, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Performance, new PropertyInfo[] { typeof(Event).GetProperty("Performance") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Performance, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.DueDate, new PropertyInfo[] { typeof(Event).GetProperty("DueDate") });
            mColumnInfoParent.Add(GridControlState.eColumnName.DueDate, new PropertyInfo[] { });

            // This links the sub-activity column to the same Event property used by
            // RowDataSourceParentInfo.
            mColumnInfo.Add(GridControlState.eColumnName.SubActivity, new PropertyInfo[] { typeof(Event).GetProperty("SubActivityGroup") });
            mColumnInfoParent.Add(GridControlState.eColumnName.SubActivity, new PropertyInfo[] { });

            // The read-only row order column reads Event.TimelineRowOrder.
            mColumnInfo.Add(GridControlState.eColumnName.EventRowOrder, new PropertyInfo[] { typeof(Event).GetProperty("TimelineRowOrder") });
            mColumnInfoParent.Add(GridControlState.eColumnName.EventRowOrder, new PropertyInfo[] { });

            // The responsible column reads Event.ResponsibleContact.
            mColumnInfo.Add(GridControlState.eColumnName.Responsible, new PropertyInfo[] { typeof(Event).GetProperty("ResponsibleContact") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Responsible, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Involved, new PropertyInfo[] { typeof(Event).GetProperty("Involved") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Involved, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Budget, new PropertyInfo[] { typeof(Event).GetProperty("Budget") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Budget, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Comment, new PropertyInfo[] { typeof(Event).GetProperty("Comment") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Comment, new PropertyInfo[] { });

            // The hidden column reads ActionListCurrentUDSO, the same property GetUDSOProperty
            // returns.
            mColumnInfo.Add(GridControlState.eColumnName.Hidden, new PropertyInfo[] { typeof(Event).GetProperty("ActionListCurrentUDSO") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Hidden, new PropertyInfo[] { });

            // Creation date is mapped here and is copied unchanged when cloning.
            mColumnInfo.Add(GridControlState.eColumnName.CreationDate, new PropertyInfo[] { typeof(Event).GetProperty("CreationDate") });
            mColumnInfoParent.Add(GridControlState.eColumnName.CreationDate, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Additional1, new PropertyInfo[] { typeof(Event).GetProperty("Additional1") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional1, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Additional2, new PropertyInfo[] { typeof(Event).GetProperty("Additional2") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional2, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Additional3, new PropertyInfo[] { typeof(Event).GetProperty("Additional3") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional3, new PropertyInfo[] { });

            // Traces the exit of SetUpColumnInfoTables.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.SetUpColumnInfoTables()");
        }


        /// <summary>
        /// Get the properties nessesary to access the parent event
        /// </summary>
        /// <returns>The PropertyInfo's to get the data source for the parent</returns>
        public override PropertyInfo[] GetParentEventSourceProperties()
        {
            // Returns null rather than an empty array, because no parent path exists. Callers must
            // allow for null.
            return null;
        }

        /// <summary>
        /// Used to create a dictionary containing whatever properties are needed to paste an object into an action list
        /// </summary>
        /// <param name="xiObjectToClone">The object to clone</param>
        /// <param name="xiAddFromPalette">True if this is being called for a new object created from the edit palette</param>
        /// <param name="xiAddAbove">Indicates that any new events generated should be placed above the current row</param>
        /// <returns>A dictionary of properties</returns>
        public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, Boolean xiAddFromPalette, Boolean xiAddAbove)
        {
            // Builds a Hashtable of Event PropertyInfo to value for a pasted or palette-created
            // event. Some columns are copied as they are, some are rewritten and the rest are
            // dropped. A null source gives an empty table.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.CreateCloneCommandProperties()");

            // Collects property-to-value pairs for the new event.
            Hashtable lProps = new Hashtable();

            // A null source skips the loop and returns the empty table.
            if (xiObjectToClone != null)
            {
                // Hashtable order is unspecified, but each column adds at most one distinct key,
                // so order does not change the result.
                foreach(DictionaryEntry lEntry in mColumnInfo)
                {
                    // The keys are the column names stored by SetUpColumnInfoTables.
                    GridControlState.eColumnName lColumnName = (GridControlState.eColumnName)lEntry.Key;

                    //we're adding the event using the palette - this gets set by the UDSO/timeline priority etc commands
                    if (lColumnName == GridControlState.eColumnName.EventType && xiAddFromPalette)
                        continue;

                    //we're not adding the event using the palette - the status needs to be clear, and set to new
                    if (lColumnName == GridControlState.eColumnName.StatusText && !xiAddFromPalette)
                    {
                        // Only event objects get an initial status. For any other object the
                        // status is skipped and no Status entry is added.
                        IEventRO lEventToBeAdded = xiObjectToClone as IEventRO;

                        if (lEventToBeAdded == null)
                            continue;

                        // The new status depends on the source's event type. For example, a
                        // Milestone source yields Status = MilestoneNew.
                        switch (lEventToBeAdded.EventType)
                        {
                            case eEventType.Milestone:
                                {
                                    // A Milestone source starts with MilestoneNew.
                                    lProps.Add(typeof(Event).GetProperty("Status"), Common.eStatus.MilestoneNew);
                                    break;
                                }
                            case eEventType.ProcessEvent:
                                {
                                    // A ProcessEvent source starts with ProcessEventNew.
                                    lProps.Add(typeof(Event).GetProperty("Status"), Common.eStatus.ProcessEventNew);
                                    break;
                                }
                            case eEventType.ProductionEvent:
                                {
                                    // A ProductionEvent source starts with ProductionEventNew.
                                    lProps.Add(typeof(Event).GetProperty("Status"), Common.eStatus.ProductionEventNew);
                                    break;
                                }

                            // Other event types add no Status entry.
                            default: { break; }

                        }

                        // This stops the source's StatusText value from being copied by the
                        // generic step at the end of the loop.
                        continue;
                    }

                    //########## not allowed to cloned these columns #############
                    if (lColumnName == GridControlState.eColumnName.StatusText)
                        continue;

                    // With the palette, StatusText reaches the check just above and is skipped
                    // too. This check and the ones after it drop Involved, EventRowOrder, Comment,
                    // Additional1-3 and Budget, so the new event starts without them.
                    if (lColumnName == GridControlState.eColumnName.Involved)
                        continue;

                    if (lColumnName == GridControlState.eColumnName.EventRowOrder)
                        continue;

                    if (lColumnName == GridControlState.eColumnName.Comment)
                        continue;

                    if (lColumnName == GridControlState.eColumnName.Additional1)
                        continue;
                    
                    if (lColumnName == GridControlState.eColumnName.Additional2)
                        continue;

                    if (lColumnName == GridControlState.eColumnName.Additional3)
                        continue;

                    if (lColumnName == GridControlState.eColumnName.Budget)
                        continue;


                    //make sure that we the event will not have a bullet title - make it a base bullet
                    if (lColumnName == GridControlState.eColumnName.EventData)
                    {
                        // The description is not copied. A new base bullet is described instead,
                        // using the current project's default event font and colour, so
                        // DataModel.Interface.Instance.CurrentProject must be set.
                        Hashtable lBullet = new Hashtable();

                        // Type, Font and Colour are looked up on Bullet.
                        PropertyInfo lTypeProperty = typeof(Bullet).GetProperty("Type");
                        PropertyInfo lFontProperty = typeof(Bullet).GetProperty("Font");
                        PropertyInfo lColourProperty = typeof(Bullet).GetProperty("Colour");

                        // The bullet type is set to plain Bullet.
                        lBullet.Add(lTypeProperty, eBulletType.Bullet);
                        // Font comes from the current project's default event font.
                        lBullet.Add(lFontProperty, DataModel.Interface.Instance.CurrentProject.DefaultEventFont);
                        // Colour comes from the current project's default event colour.
                        lBullet.Add(lColourProperty, DataModel.Interface.Instance.CurrentProject.DefaultEventColour);

                        // The value is ControlItemCreatedEventArgs wrapping the Bullet type and
                        // its properties, not a finished Bullet.
                        lProps.Add(typeof(Event).GetProperty("Description"), new ControlItemCreatedEventArgs(typeof(DataModel.Objects.Bullet), lBullet));
                        continue;
                    }


                    //if the event has been added from the palette, we'll replace the event above
                    //(the event's lower) than the current palette event
                    if (lColumnName == GridControlState.eColumnName.Hidden)
                    {
                        // Only Event objects (including subclasses) get a row-order entry. For any
                        // other source this column adds nothing.
                        if (xiObjectToClone is Event || xiObjectToClone.GetType().IsSubclassOf(typeof(Event)))
                        {
                            IEventRO lEvent = (IEventRO)xiObjectToClone;

                            // The new order goes just below the source. For a source at 7 the new
                            // event gets 8, or 7 when xiAddAbove is set.
                            int lNewUDSO = lEvent.ActionListCurrentUDSO + 1;
    
                            if(xiAddAbove)
                                lNewUDSO = lEvent.ActionListCurrentUDSO;

                            // The new order is stored under ActionListCurrentUDSO.
                            lProps.Add(typeof(Event).GetProperty("ActionListCurrentUDSO"), lNewUDSO);
                        }

                        continue;
                    }


                    //if the date is in the past we'll replace it with today - otherwise the day won't show up on the timeline
                    if (lColumnName == GridControlState.eColumnName.DueDate)
                    {
                        // CellValue must return a boxed DateTime here. A due date two days ahead
                        // is kept, one three days ago becomes today, and a time later today still
                        // counts as not past.
                        if ((DateTime)CellValue(lColumnName, xiObjectToClone, GridBaseColumnHelper.eCell.CellValue) >= DateTime.Today)
                        {
                            PropertyInfo[] lProp = (PropertyInfo[])lEntry.Value;
                            // Array.GetValue(0) takes the single PropertyInfo as the key.
                            // CellValue is read again for the value.
                            lProps.Add(lProp.GetValue(0), CellValue(lColumnName, xiObjectToClone, GridBaseColumnHelper.eCell.CellValue));
                        }
                        else
                        {
                            PropertyInfo[] lProp = (PropertyInfo[])lEntry.Value;
                            // A past due date is replaced with today's date.
                            lProps.Add(lProp.GetValue(0), DateTime.Today.Date);
                        }

                        // Moves to the next column once the due date is handled.
                        continue;
                    }


                    // Reaches here for Priority, Performance, SubActivity, Responsible,
                    // CreationDate, and EventType when not adding from the palette. Their values
                    // are copied unchanged.
                    PropertyInfo[] lPropInfo = (PropertyInfo[])lEntry.Value;
                    // CellValue, asked for eCell.CellValue, supplies the source's current value.
                    lProps.Add(lPropInfo.GetValue(0), CellValue(lColumnName, xiObjectToClone, GridBaseColumnHelper.eCell.CellValue));

                }
            }

            // Traces the exit of CreateCloneCommandProperties.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.CreateCloneCommandProperties()");

            // Returns the table, which is empty when the source was null.
            return lProps;
        }

        /// <summary>
        /// Used to create a dictionary containing whatever properties are needed to add the first event to the attached project configured for this grid's type
        /// </summary>
        /// <param name="xiUDSO">The row order to use for the new event.</param>
        /// <returns>A dictionary of properties</returns>
        public override Hashtable FirstItemCommandProperties(int xiUDSO)
        {
            // Describes a first event for an empty list. It sets the sub-activity group, due date
            // and a base bullet description, and adds no type, status or row-order entries.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.FirstItemCommandProperties()");

            // Collects property-to-value pairs for the first event.
            Hashtable lProps = new Hashtable();

            // Uses the first group of the project's PPActivityGroup, so that collection must hold
            // at least one group.
            lProps.Add(typeof(Event).GetProperty("SubActivityGroup"), DataModel.Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0]); 
            // The due date starts as today.
            lProps.Add(typeof(Event).GetProperty("DueDate"), DateTime.Today.Date);
         
            // The bullet is built the same way as in CreateCloneCommandProperties: type Bullet
            // with the project's default event font and colour.
            Hashtable lBullet = new Hashtable();
            PropertyInfo lType = typeof(Bullet).GetProperty("Type");
            PropertyInfo lFont = typeof(Bullet).GetProperty("Font");
            PropertyInfo lColour = typeof(Bullet).GetProperty("Colour");

            // The bullet type is set to plain Bullet.
            lBullet.Add(lType, eBulletType.Bullet);
            // Font comes from the project's default event font.
            lBullet.Add(lFont, DataModel.Interface.Instance.CurrentProject.DefaultEventFont);
            // Colour comes from the project's default event colour.
            lBullet.Add(lColour, DataModel.Interface.Instance.CurrentProject.DefaultEventColour);

            // Description is set to the wrapped bullet, as when cloning.
            lProps.Add(typeof(Event).GetProperty("Description"), new ControlItemCreatedEventArgs(typeof(DataModel.Objects.Bullet), lBullet));


            // Traces the exit of FirstItemCommandProperties.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.FirstItemCommandProperties()");

            // Returns the property table for the first event.
            return lProps;
        }

        /// <summary>
        /// The column which should be set when a object is being edited.
        /// </summary>
        public override GridControlState.eColumnName DefaultColumnName
        {
            // Editing an object targets the event column, which maps to Event.Description.
            get
            {
                // The event column is the default edit target.
                return GridControlState.eColumnName.EventData;
            }
        }


        /// <summary>
        /// Gets the Property infomation which corresponds to the requested column
        /// </summary>
        /// <param name="xiColumnName">The requested column name 
        /// - cell members are only available for locked down actiongrids</param>
        /// <returns>PropertyInfo object(s) - to be used when commands are raised based on dataentry into
        /// the actionlist</returns>
        public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, GridBaseColumnHelper.eCell xiCell)
        {
            // xiCell picks the table: CellValue reads mColumnInfo and CellParent reads
            // mColumnInfoParent. An unmapped column or any other eCell gives null.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.ColumnPropertyInfoArray()");

            // Stays null unless a table holds the column.
            PropertyInfo[] lRetVal = null;

            // Value lookups use the value table.
            if (xiCell == GridBaseColumnHelper.eCell.CellValue)
            {
                // ContainsKey fails on a null table, so SetUpColumnInfoTables must have run.
                if (mColumnInfo.ContainsKey(xiColumnName))
                {
                    // Returns the one-element array for the column.
                    lRetVal = (PropertyInfo[])mColumnInfo[xiColumnName];
                }
            }
            else if (xiCell == GridBaseColumnHelper.eCell.CellParent)
            {
                // Parent lookups use the parent table, which holds empty arrays.
                if (mColumnInfoParent.ContainsKey(xiColumnName))
                {
                    // Returns the empty array stored for the column.
                    lRetVal = (PropertyInfo[])mColumnInfoParent[xiColumnName];
                }
            }

            // Traces the exit of ColumnPropertyInfoArray.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.ColumnPropertyInfo()");

            // Returns the array found, or null.
            return lRetVal;
        }

        /// <summary>
        /// Gets the new value that should be transfered to the object because of an edit
        /// (essentially which cell member to use)
        /// </summary>
        /// <param name="xiColumnName">The column name to have NewValue called upon.</param>
        /// <param name="xiCellValue">The current value.</param>
        /// <returns>The new value</returns>
        public override object NewValue(DataModel.UIState.GridControlState.eColumnName xiColumnName, Object xiCellValue)
        {
            // Only the sub-activity column is converted. Every other value is returned as passed
            // in.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.NewValue()");

            //we only wish to update the CellValue of the SubActivity column.
            //We need to pass back the same type as the action list is attached to

            Object lReturnVal = null;


            // Sub-activity edits need a SubActivityGroup.
            if (xiColumnName == GridControlState.eColumnName.SubActivity)
            {
                // A value of any other type throws InvalidCastException here. Null passes through
                // as null.
                lReturnVal = (SubActivityGroup)xiCellValue;
            }
            else
            {
                // Other columns return the value unchanged.
                lReturnVal = xiCellValue;
            }

            // Traces the exit of NewValue.
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.NewValue()");

            // Returns the converted or unchanged value.
            return lReturnVal;
        }

        /// <summary>
        /// Returns the datasource type used to populate queue
        /// </summary>
        /// <returns>Type</returns>
        public override Type RowDataSourceType()
        {
            // Each grid row is backed by an Event.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.RowDataSourceType()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.RowDataSourceType()");
            // Event is the row type.
            return typeof(TalraBex.DataModel.Objects.Event);
        }

        /// <summary>
        /// Used to get the type of the parent object which the row property info is attached to (used to bind the grid
        /// at the band level)
        /// </summary>
        /// <returns>Type</returns>
        public override Type RowDataSourceParentType()
        {
            // Rows are grouped under a SubActivityGroup, which Event.SubActivityGroup links to as
            // returned below.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.RowDataSourceParentType()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListColumnHelper.RowDataSourceParentType()");
            // SubActivityGroup is the parent type.
            return typeof(TalraBex.DataModel.Objects.SubActivityGroup);
        }

        /// <summary>
        /// Returns an property info for the rows (used to bind the grid at the band level)
        /// </summary>
        /// <returns>PropertyInfo</returns>
        public override PropertyInfo RowDataSourceParentInfo()
        {
            // Each Event reaches its parent through this property, the one the sub-activity column
            // is also mapped to.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.RowDataSourceParentInfo()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.RowDataSourceParentInfo()");
            // Event.SubActivityGroup is the parent link.
            return typeof(TalraBex.DataModel.Objects.Event).GetProperty("SubActivityGroup");
        }
        
        /// <summary>
        /// Returns a property info for the hiding rows
        /// </summary>
        /// <returns>PropertyInfo</returns>
        public override PropertyInfo GetHiddenProperty()
        {
            // Row hiding uses Event.ActionListHidden, not the column named Hidden, which holds the
            // row order.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.GetHiddenProperty()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.GetHiddenProperty()");
            // Event.ActionListHidden marks hidden rows.
            return typeof(TalraBex.DataModel.Objects.Event).GetProperty("ActionListHidden");
        }

        /// <summary>
        /// Returns a property info fot the UDSO of an action list
        /// </summary>
        /// <returns>Propertyinfo</returns>
        public override PropertyInfo GetUDSOProperty()
        {
            // This is the same property the hidden column and cloning use for row order.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.GetUDSOProperty()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.GetUDSOProperty()");
            // Event.ActionListCurrentUDSO holds the current row order.
            return typeof(TalraBex.DataModel.Objects.Event).GetProperty("ActionListCurrentUDSO");
        }

        /// <summary>
        /// Returns the ReadOnly object's saved UDSO property
        /// </summary>
        /// <returns>PropertyInfo</returns>
        public override PropertyInfo GetSavedUDSOProperty()
        {
            // A separate saved order is kept next to the current one in ActionListCurrentUDSO.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListColumnHelper.GetSavedUDSOProperty()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListColumnHelper.GetSavedUDSOProperty()");
            // Event.ActionListSavedUDSO holds the saved order.
            return typeof(TalraBex.DataModel.Objects.Event).GetProperty("ActionListSavedUDSO");
        }

        /// <summary>
        /// Returns the message to display when not connected to a project
        /// </summary>
        public override String GridPlaceHolderText
        {
            get
            {
                // Built once on first read and returned from the field after that.
                if (mPlaceHolderText == "")
                {
                    // The ActionTag string, lower-cased with the current culture, is passed as the
                    // argument to the GridPlaceholderTextTag format string. Both come from
                    // StringCache.
                    mPlaceHolderText = String.Format( StringCache.Instance["GridPlaceholderTextTag"],
                        StringCache.Instance["ActionTag"].ToLower());
                }

                // Returns the cached text.
                return mPlaceHolderText;
            }
        }

        /// <summary>
        /// Set up an object that is being added
        /// </summary>
        /// <param name="xiItem">The object we're adding</param>
        public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
        {
            // Any object that is not an Event, including null, fails this test and throws. An
            // Event is set to type Milestone.
            if (xiItem is Event)
            {
                ((Event)xiItem).EventType = eEventType.Milestone;
            }
            else
            {
                // Adding a non-event is reported as a fatal-severity InvalidParameterException.
                throw new InvalidParameterException(Common.eExceptionSeverity.eFatal,
                    "ActionList attempting to add an object that isn't an event.");
            }
        }
    }
}
