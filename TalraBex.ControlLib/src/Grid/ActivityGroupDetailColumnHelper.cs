/*
 * Describes the activity group detail grid, whose rows are Event objects grouped under a
 * SubActivityGroup. Template builds a new grid and UltraDataSource column by column, and each grid
 * column shares its key, a GridControlState.eColumnName name, with a data source column.
 * SetUpColumnInfoTables maps those same column names to Event properties found by reflection, and
 * ColumnPropertyInfoArray later looks them up per cell, so it depends on those tables having been
 * built first. The remaining overrides return the reflection handles the grid needs for the row
 * type, the parent link, hiding and ordering (the UDSO properties). They also build
 * property-to-value tables that seed new events when an item is cloned or the first item is added,
 * using the activity group given to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

using TalraBex.DataModel;
using static TalraBex.DataModel.Interface;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.Grid.Editors;

using TalraBex.Common;
using TalraBex.Commands;

using TalraBex.ConfigLibrary;

using TalraBex.Common.Exceptions;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Infragistics.Win;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBexCore = TalraBex.DataModel.Interface;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// Column helper for Event rows in an activity group's detail view; every property name it
    /// passes to GetProperty is looked up on Event, and a name Event lacks gives a null
    /// PropertyInfo rather than an error.
    /// </summary>
    public class ActivityGroupDetailColumnHelper : GridBaseColumnHelper
    {
        /// <summary>
        /// Control state passed to the constructor and held for the life of the helper.
        /// </summary>
        private ControlState mControlState;
        /// <summary>
        /// Activity group whose detail is shown; FirstItemCommandProperties reads its first
        /// sub-activity group and its start date.
        /// </summary>
        private IActivityGroupRO mActivityGroup;
        /// <summary>
        /// Cache for GridPlaceHolderText, where the empty string means the text has not been built
        /// yet.
        /// </summary>
        private string mPlaceHolderText = "";

        /// <summary>
        /// Only stores the two arguments; no layout or lookup table exists until Template and
        /// SetUpColumnInfoTables are called.
        /// </summary>
        public ActivityGroupDetailColumnHelper( IActivityGroupRO xiActivityGroup, ControlState xiControlState)
        {
            // Entry and exit are both written at the METHOD_ENTRY trace level, here and in the
            // other methods.
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.ActivityGroupDetailColumnHelper()");

            mControlState = xiControlState;
            mActivityGroup = xiActivityGroup;

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.ActivityGroupDetailColumnHelper()");
        }

        /// <summary>
        /// Creates a new data source and grid on each call and hands both back through the out
        /// parameters, so callers get a fresh pair each time rather than a shared layout.
        /// </summary>
        public override void Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, bool xiPaginating)
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.Template()");

            xiDataSource = new UltraDataSource();
            xiGrid = new TalraBexUltraGrid();
            ArrayList lColumnList = new ArrayList();

            UltraGridColumn lColumn = null;

            // Each column is declared twice, once on the data source band with its value type and
            // once as an UltraGridColumn with the same key; the two are matched by that key, so
            // renaming one side alone leaves the grid column unbound.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Type.ToString(), typeof(eEventType));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Type.ToString());
            lColumn.EditorControl = new EventTypeComboEditor();
            // The Tag on each column holds the value type of its cells, set alongside the editor.
            lColumn.Tag = typeof(eEventType);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Type);
            // DropDownList style keeps the cell to the entries its combo editor offers, with no
            // free typing.
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EventStatus.ToString(), typeof(Common.EventStatus));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.EventStatus.ToString());
            lColumn.EditorControl = new StatusComboEditor(false);
            lColumn.Tag = typeof(eStatus);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.EventStatus);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Performance.ToString(), typeof(ePerformance));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Performance.ToString());
            lColumn.EditorControl = new PerformanceComboEditor();
            lColumn.Tag = typeof(ePerformance);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Performance);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            // Performance is the one column here with row filtering switched off.
            lColumn.AllowRowFiltering = DefaultableBoolean.False;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Priority.ToString(), typeof(ePriority));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Priority.ToString());
            // The priority editor pairs each ePriority value with a display digit, Lowest shown as
            // "1" through Highest shown as "5"; DropDownList limits the user to those five
            // entries.
            UltraComboEditor lUltraPriorityEditor = new UltraComboEditor();
            lUltraPriorityEditor.Items.Add(ePriority.Lowest, "1");
            lUltraPriorityEditor.Items.Add(ePriority.Low, "2");
            lUltraPriorityEditor.Items.Add(ePriority.Normal, "3");
            lUltraPriorityEditor.Items.Add(ePriority.High, "4");
            lUltraPriorityEditor.Items.Add(ePriority.Highest, "5");
            lUltraPriorityEditor.DropDownStyle = DropDownStyle.DropDownList;

            lColumn.EditorControl = lUltraPriorityEditor;
            lColumn.Tag = typeof(ePriority);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Priority);
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            // Description holds a Bullet rather than plain text, has no editor control, is
            // multi-line and always merges equal adjacent cells.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Description.ToString(), typeof(Bullet));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Description.ToString());
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Description);
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.EditorControl = null;
            lColumn.Tag = typeof(Bullet);
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.DueDate.ToString(), typeof(DateTime));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.DueDate.ToString());
            lColumn.EditorControl = new Editors.DateTimeEditor();
            lColumn.Tag = typeof(DateTime);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.DueDate);
            lColumn.Style = ColumnStyle.Date;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ResponsibleContact.ToString(), typeof(Contact));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.ResponsibleContact.ToString());
            lColumn.EditorControl = null;
            // Responsible contact has no editor control set here and uses the ComboBoxList style;
            // an emptied cell is stored as an empty string rather than null.
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.Tag = typeof(Contact);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ResponsibleContact);
            lColumn.Style = ColumnStyle.ComboBoxList;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            // Involved, Comment and Budget are multi-line text columns with a text editor; an
            // emptied cell becomes an empty string.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Involved.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Involved.ToString());
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.Tag = typeof(string);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Involved);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Comment.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Comment.ToString());
            lColumn.Tag = typeof(string);
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Comment);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Budget.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Budget.ToString());
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.Tag = typeof(string);
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Budget);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            // OriginalIndex is bound in SetUpColumnInfoTables to ActivityGroupDetailCurrentUDSO;
            // hidden at zero width, it carries each row's current order without being shown.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.OriginalIndex.ToString(), typeof(int));

            lColumn = new UltraGridColumn(GridControlState.eColumnName.OriginalIndex.ToString());

            lColumn.Tag = typeof(int);
            lColumn.Hidden = true;
            lColumn.Width = 0;
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.OriginalIndex);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            // This hidden column is bound to ActivityGroupDetailSavedUDSO, the property
            // GetSavedUDSOProperty returns.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.AGDSavedUDSO.ToString(), typeof(int));

            lColumn = new UltraGridColumn(GridControlState.eColumnName.AGDSavedUDSO.ToString());

            lColumn.Tag = typeof(int);
            lColumn.Hidden = true;
            lColumn.Width = 0;
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.AGDSavedUDSO);

            lColumnList.Add(lColumn);

            // CreationDate is hidden at zero width and, unlike the other hidden columns, is given
            // no editor control, only the Date style.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.CreationDate.ToString(), typeof(DateTime));

            lColumn = new UltraGridColumn(GridControlState.eColumnName.CreationDate.ToString());

            lColumn.Tag = typeof(DateTime);
            lColumn.Hidden = true;
            lColumn.Width = 0;
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.CreationDate);
            lColumn.Style = ColumnStyle.Date;
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            //Additional 1 column
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional1.ToString(), typeof(string));
            // The three additional text columns are built the same way except for merging: the
            // first never merges cells, the second and third always do.
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Additional1.ToString());
            lColumn.Tag = typeof(string);
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.MergedCellStyle = MergedCellStyle.Never;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional1);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            //Additional 2 column
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional2.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Additional2.ToString());
            lColumn.Tag = typeof(string);
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional2);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            //Additional 3 column
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Additional3.ToString(), typeof(string));
            lColumn = new UltraGridColumn(GridControlState.eColumnName.Additional3.ToString());
            lColumn.Tag = typeof(string);
            lColumn.EditorControl = new UltraTextEditor();
            lColumn.CellMultiLine = DefaultableBoolean.True;
            lColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            lColumn.MergedCellStyle = MergedCellStyle.Always;
            lColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Additional3);
            lColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;

            lColumnList.Add(lColumn);

            // Pagination styling is applied to the list before it is copied, so it reaches every
            // column built above, hidden ones included.
            if (xiPaginating) { SetPaginationColumnStyles(lColumnList); }

            // AddRange takes an object array, so the ArrayList is copied into one; the columns
            // keep the order in which they were built above.
            object[] lColArray = new Object[lColumnList.Count];
            lColumnList.CopyTo(lColArray, 0);

            // The band key is "TalraBexBand" and -1 is passed as the band's parent index.
            UltraGridBand lGridBand = new UltraGridBand("TalraBexBand", -1);
            lGridBand.Columns.AddRange(lColArray);

            // The band is registered through the layout's BandsSerializer, and the grid is then
            // bound to the data source created at the start of this call.
            xiGrid.DisplayLayout.BandsSerializer.Add(lGridBand);
            xiGrid.DataSource = xiDataSource;

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit: ActivityGroupDetailColumnHelper.Template()");
        }

        /// <summary>
        /// Replaces all three lookup tables with new ones on every call, so a second call discards
        /// earlier entries. Each value entry is a one-element array naming a single Event property,
        /// each parent entry is an empty array, and mBulletTypes is created empty and left empty
        /// here.
        /// </summary>
        public override void SetUpColumnInfoTables()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.SetUpColumnInfoTables()");
            mColumnInfo = new Hashtable();
            mColumnInfoParent = new Hashtable();
            mBulletTypes = new Hashtable();

            // Hashtable.Add throws on a duplicate key, so each column name may appear only once
            // per table; keys are the enum values themselves, not their string names used as
            // column keys in Template.
            mColumnInfo.Add( GridControlState.eColumnName.Type, new PropertyInfo[] { typeof(Event).GetProperty("EventType")  });
            mColumnInfoParent.Add(GridControlState.eColumnName.Type, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Description, new PropertyInfo[] { typeof(Event).GetProperty("Description")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Description, new PropertyInfo[] { });

            // The status column reads StatusText, whereas CreateCloneCommandProperties sets the
            // Status property.
            mColumnInfo.Add( GridControlState.eColumnName.EventStatus, new PropertyInfo[] { typeof(Event).GetProperty("StatusText")});
            mColumnInfoParent.Add(GridControlState.eColumnName.EventStatus, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Performance, new PropertyInfo[] { typeof(Event).GetProperty("Performance")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Performance, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Priority, new PropertyInfo[] { typeof(Event).GetProperty("Priority")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Priority, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.DueDate, new PropertyInfo[] { typeof(Event).GetProperty("DueDate")});
            mColumnInfoParent.Add(GridControlState.eColumnName.DueDate, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.ResponsibleContact, new PropertyInfo[] { typeof(Event).GetProperty("ResponsibleContact")});
            mColumnInfoParent.Add(GridControlState.eColumnName.ResponsibleContact, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Involved, new PropertyInfo[] { typeof(Event).GetProperty("Involved")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Involved, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Comment, new PropertyInfo[] { typeof(Event).GetProperty("Comment")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Comment, new PropertyInfo[] { });

            // OriginalIndex is fed by the current UDSO property and AGDSavedUDSO by the saved one,
            // the two hidden ordering columns built in Template.
            mColumnInfo.Add( GridControlState.eColumnName.OriginalIndex, new PropertyInfo[] { typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSO") });
            mColumnInfoParent.Add(GridControlState.eColumnName.OriginalIndex, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.AGDSavedUDSO, new PropertyInfo[] { typeof(Event).GetProperty("ActivityGroupDetailSavedUDSO") });
            mColumnInfoParent.Add(GridControlState.eColumnName.AGDSavedUDSO, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Budget, new PropertyInfo[] { typeof(Event).GetProperty("Budget")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Budget, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.CreationDate, new PropertyInfo[] { typeof(Event).GetProperty("CreationDate") });
            mColumnInfoParent.Add(GridControlState.eColumnName.CreationDate, new PropertyInfo[] { });

            mColumnInfo.Add( GridControlState.eColumnName.Additional1, new PropertyInfo[]{typeof(Event).GetProperty("Additional1")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional1, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Additional2, new PropertyInfo[] { typeof(Event).GetProperty("Additional2") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional2, new PropertyInfo[] { });

            mColumnInfo.Add(GridControlState.eColumnName.Additional3, new PropertyInfo[] { typeof(Event).GetProperty("Additional3") });
            mColumnInfoParent.Add(GridControlState.eColumnName.Additional3, new PropertyInfo[] { });

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.SetUpColumnInfoTables()");
        }

        /// <summary>
        /// Returns null, so this grid supplies no parent event source properties.
        /// </summary>
        public override PropertyInfo[] GetParentEventSourceProperties()
        {
            return null;
        }

        /// <summary>
        /// Builds a table keyed by Event PropertyInfo whose values seed a new event modelled on
        /// xiObjectToClone. A null object, or one that is not an Event, gives back an empty table
        /// rather than an error.
        /// </summary>
        public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAboveItem)
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.CreateCloneCommandProperties()");
            Hashtable lCommandArgs = new Hashtable();

            if (xiObjectToClone != null)
            {
                if ((xiObjectToClone is Event) || (xiObjectToClone.GetType().IsSubclassOf(typeof(Event))))
                {
                    IEventRO lEvent = (IEventRO)xiObjectToClone;
                    
                    // The Description entry is a ControlItemCreatedEventArgs for a new Bullet: a
                    // large bullet in the project's default event font and colour, not a copy of
                    // the source event's description.
                    Hashtable lBulletArgs = new Hashtable();
                    PropertyInfo lPTypeIn = typeof(Bullet).GetProperty("Type");
                    PropertyInfo lPFontIn = typeof(Bullet).GetProperty("Font");
                    PropertyInfo lPColourIn = typeof(Bullet).GetProperty("Colour");

                    lBulletArgs.Add(lPTypeIn, eBulletType.Large);
                    lBulletArgs.Add(lPFontIn, TalraBexCore.Instance.CurrentProject.DefaultEventFont);
                    lBulletArgs.Add(lPColourIn, TalraBexCore.Instance.CurrentProject.DefaultEventColour);
                    lCommandArgs.Add(typeof(Event).GetProperty("Description"), new ControlItemCreatedEventArgs(typeof(Bullet), lBulletArgs));

                    // The contact comes from the activity group that owns the source's
                    // sub-activity group when that chain exists, otherwise from the source event
                    // itself. If the chosen contact is null the project's DefaultContact is used,
                    // so when the owning activity group has no contact the default wins even if
                    // the event has its own.
                    IContactRO lParentContact = null;

                    if (lEvent.SubActivityGroup != null && lEvent.SubActivityGroup.ActivityGroup != null)
                    {
                        lParentContact = lEvent.SubActivityGroup.ActivityGroup.ResponsibleContact;
                    }
                    else
                    {
                        lParentContact = lEvent.ResponsibleContact;
                    }

                    if (lParentContact != null)
                    {
                        lCommandArgs.Add(typeof(Event).GetProperty("ResponsibleContact"), lParentContact);
                    }
                    else
                    {
                        lCommandArgs.Add(typeof(Event).GetProperty("ResponsibleContact"), ((Project)TalraBexCore.Instance.CurrentProject).DefaultContact);
                    }

                    
                    // Sets the new item's position: adding above reuses the source's current UDSO
                    // and adding below takes one more, so a source at 4 gives 4 above and 5 below.
                    if (xiAddAboveItem)
                    {
                        lCommandArgs.Add(typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSO"), lEvent.ActivityGroupDetailCurrentUDSO);
                    }
                    else
                    {
                        lCommandArgs.Add(typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSO"), lEvent.ActivityGroupDetailCurrentUDSO + 1);
                    }
                    
                        // The copy always joins the source event's sub-activity group, passing on
                        // whatever value, null included, the source holds.
                        lCommandArgs.Add(typeof(Event).GetProperty("SubActivityGroup"), lEvent.SubActivityGroup);

                    // Keeps the new due date from falling before today: a source due yesterday
                    // gives today at midnight, while one due later today or on any future date
                    // keeps its date and time.
                    if (lEvent.DueDate >= DateTime.Today){lCommandArgs.Add(typeof(Event).GetProperty("DueDate"), lEvent.DueDate);}
                    else{lCommandArgs.Add(typeof(Event).GetProperty("DueDate"), DateTime.Today.Date);}

                    // Palette adds leave EventType and Status out of the table. Other clones copy
                    // the source's type and set a fresh status for the three types handled below;
                    // any other type gets no Status entry at all.
                    if (!xiAddFromPalette)
                    {
                        lCommandArgs.Add(typeof(Event).GetProperty("EventType"), lEvent.EventType);

                        switch (lEvent.EventType)
                        {
                            case eEventType.Deadline:
                                // A copied deadline starts Open, a copied action starts Open
                                // and a copied group starts NA.
                                lCommandArgs.Add(typeof(Event).GetProperty("Status"), eStatus.Open);
                                break;
                            case eEventType.Action:
                                lCommandArgs.Add(typeof(Event).GetProperty("Status"), eStatus.Open);
                                break;
                            case eEventType.Group:
                                lCommandArgs.Add(typeof(Event).GetProperty("Status"), eStatus.NA);
                                break;
                        }
                    }
                }
            }

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.CreateCloneCommandProperties()");
            return lCommandArgs;
        }

        /// <summary>
        /// Arguments for the first event added to the grid: it joins the first sub-activity group
        /// of mActivityGroup, so that group must hold at least one sub-activity group.
        /// </summary>
        public override Hashtable FirstItemCommandProperties(int xiUDSO)
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.FirstItemCommandProperties()");
            Hashtable lCommandArgs = new Hashtable();

            lCommandArgs.Add(typeof(Event).GetProperty("SubActivityGroup"), mActivityGroup.SubActivityGroups[0]);

            // The due date starts at the group's start date and is raised to today if earlier: a
            // start three days ago gives today at midnight, a start next week is kept unchanged.
            DateTime lDefaultDueDate = mActivityGroup.StartDate;

            if (lDefaultDueDate < DateTime.Today){lDefaultDueDate = DateTime.Today; }
            lCommandArgs.Add(typeof(Event).GetProperty("DueDate"), lDefaultDueDate);

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.FirstItemCommandProperties()");
            return lCommandArgs;
        }

        /// <summary>
        /// Description is the column this helper reports as its default.
        /// </summary>
        public override GridControlState.eColumnName DefaultColumnName
        {
            get
            {
                return GridControlState.eColumnName.Description;
            }
        }

        /// <summary>
        /// Reads the tables built by SetUpColumnInfoTables: CellValue looks in mColumnInfo and
        /// CellParent in mColumnInfoParent. An unknown column or any other eCell value returns
        /// null, and every known column returns an empty array for the parent case.
        /// </summary>
        public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, eCell xiCell)
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.ColumnPropertyInfoArray()");
            PropertyInfo[] lPropertyInfo = null;

            if (xiCell == eCell.CellValue)
            {
                if (mColumnInfo.ContainsKey(xiColumnName))
                {
                    lPropertyInfo = (PropertyInfo[])mColumnInfo[xiColumnName];
                }
            }
            else if (xiCell == eCell.CellParent)
            {
                if (mColumnInfoParent.ContainsKey(xiColumnName))
                {
                    lPropertyInfo = (PropertyInfo[])mColumnInfoParent[xiColumnName];
                }
            }
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit: ActivityGroupDetailColumnHelper.ColumnPropertyInfo()");
            return lPropertyInfo;
        }

        /// <summary>
        /// Returns the cell value unchanged for every column, so no conversion happens here.
        /// </summary>
        public override object NewValue(GridControlState.eColumnName xiColumnName, object xiCellValue)
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.NewValue()");
            object lCellValue = xiCellValue;

            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit: ActivityGroupDetailColumnHelper.NewValue()");
            return lCellValue;
        }

        /// <summary>
        /// Each grid row is backed by an Event.
        /// </summary>
        public override System.Type RowDataSourceType()
        {
            return typeof(Event);
        }

        /// <summary>
        /// The parent of each row is a SubActivityGroup, the same type FirstItemCommandProperties
        /// takes from mActivityGroup.
        /// </summary>
        public override System.Type RowDataSourceParentType()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.RowDataSourceParentType()");
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.RowDataSourceParentType()");
            return typeof(SubActivityGroup);
        }

        /// <summary>
        /// The parent is reached through Event.SubActivityGroup, the property the clone and
        /// first-item tables both set.
        /// </summary>
        public override PropertyInfo RowDataSourceParentInfo()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.RowDataSourceParentInfo()");
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.RowDataSourceParentInfo()");
            return typeof(Event).GetProperty("SubActivityGroup");
        }

        /// <summary>
        /// Rows are hidden in this grid through Event.ActivityGroupDetailHidden.
        /// </summary>
        public override PropertyInfo GetHiddenProperty()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.GetHiddenProperty()");
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.GetHiddenProperty()");
            return typeof(Event).GetProperty("ActivityGroupDetailHidden");
        }

        /// <summary>
        /// The current UDSO property is the one the clone table fills with the source index or
        /// index plus one, and the one the hidden OriginalIndex column shows.
        /// </summary>
        public override PropertyInfo GetUDSOProperty()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.GetUDSOProperty()");
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.GetUDSOProperty()");
            return typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSO");
        }

        /// <summary>
        /// Returns the saved counterpart of the property GetUDSOProperty returns.
        /// </summary>
        public override PropertyInfo GetSavedUDSOProperty()
        {
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Entry: ActivityGroupDetailColumnHelper.GetSavedUDSOProperty()");
            Trace.Write (eTraceLevel.METHOD_ENTRY, "Exit : ActivityGroupDetailColumnHelper.GetSavedUDSOProperty()");
            return typeof(Event).GetProperty("ActivityGroupDetailSavedUDSO");
        }

        /// <summary>
        /// Built on first read by formatting the placeholder template with the lower-cased action
        /// label, then cached in mPlaceHolderText; if the formatted text came out empty, it would
        /// be rebuilt on every read.
        /// </summary>
        public override string GridPlaceHolderText
        {
            get
            {
                if (mPlaceHolderText == "")
                {
                    mPlaceHolderText = string.Format(StringCache.Instance["GridPlaceholderTextTag"], StringCache.Instance["ActionTag"].ToLower());
                }

                return mPlaceHolderText;
            }
        }

        /// <summary>
        /// Items added to this grid must be Event objects, and each one is set to type Action.
        /// Anything else raises an InvalidParameterException marked Fatal instead of being
        /// initialised.
        /// </summary>
        public override void InitialiseObjectToAdd(TalraBex.DataModel.ProjectDataObjectBase xiItem)
        {
            if (xiItem is Event)
            {
                ((Event)xiItem).EventType = eEventType.Action;
            }
            else
            {
                TalraBex.Common.Exceptions.InvalidParameterException lInvalidParameterException =
                    new TalraBex.Common.Exceptions.InvalidParameterException(TalraBex.Common.eExceptionSeverity.Fatal,
                    "ActionList attempting to add an object that isn't an event.");
                throw lInvalidParameterException;
            }
        }
    }
}
