/*
 * Defines the columns and data bindings for a grid in which each row is an ActivityGroup whose
 * parent is a Project. Template builds two matching schemas: the UltraDataSource band that holds
 * the values, and the grid band whose columns display them. SetUpColumnInfoTables fills the
 * base-class tables that map each column key to the ActivityGroup property it reads, and
 * ColumnPropertyInfoArray answers lookups only from what those tables hold. The other overrides
 * supply the property sets used when a row is created, cloned or pasted. They also name the
 * ActivityGroup properties that hold the row's current and saved UDSO values and its hidden flag.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Commands.Helpers;
using TalraBex.ConfigLibrary;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Nullable = Infragistics.Win.UltraWinGrid.Nullable;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using DateTimeEditor = TalraBex.ControlLib.Grid.Editors.DateTimeEditor;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// Column helper for the activity group summary grid. It supplies ActivityGroup-specific
	/// layout, property mappings and creation properties to the shared GridBaseColumnHelper logic.
	/// </summary>
	public class ActivityGroupSummaryColumnHelper : GridBaseColumnHelper
	{
		/// <summary>
		/// Caches the formatted placeholder text, with the empty string meaning "not built yet". If
		/// the formatted text is itself empty, GridPlaceHolderText builds it again on every read.
		/// </summary>
		private string					mPlaceHolderText = "";

		/// <summary>
		/// Adds nothing to the base constructor except entry and exit tracing.
		/// </summary>
		public ActivityGroupSummaryColumnHelper() : base()
		{
		    Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.ActivityGroupSummaryColumnHelper()");
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.ActivityGroupSummaryColumnHelper()");
		}

		/// <summary>
		/// Each column is declared twice: once in the data source band with its .NET type, and once
		/// as an UltraGridColumn under the same key. The two key strings must stay identical for a
		/// grid column to pick up its data. Both out parameters are always freshly created.
		/// xiPaginating only affects styling, through SetPaginationColumnStyles.
		/// </summary>
		public override void Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, bool xiPaginating)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColummHelper.Template()");
			xiDataSource = new UltraDataSource();
			xiGrid = new TalraBexUltraGrid();

			// Grid columns are gathered here in display order. They are attached to a band only at
			// the end, after any pagination styling.
			ArrayList columnList = new ArrayList();
			UltraGridColumn column = null;

			//Title column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Title.ToString(),typeof(string));
			// Title is multi-line text, and an emptied cell becomes an empty string rather than
			// null. Its cells merge only while the grid is sorted. It is kept out of the column
			// chooser, so it cannot be hidden from there.
			column = new UltraGridColumn(GridControlState.eColumnName.Title.ToString()); 
			column.EditorControl = new UltraTextEditor();
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(string);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Title);
			columnList.Add(column);

			//Activity Packages column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.TimelineRowOrder.ToString(),typeof(ActivityGroupTimelineOrder));
			// Row-order column: shown URL-style, read-only, fixed width, with a blank header, and
			// never merged.
			column = new UltraGridColumn(GridControlState.eColumnName.TimelineRowOrder.ToString());
			column.EditorControl = null;
			column.Style = ColumnStyle.URL;
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(ActivityGroupTimelineOrder);
			column.Header.Caption = "";
			column.CellActivation = Activation.NoEdit;
			column.LockedWidth = true;
			column.MergedCellStyle = MergedCellStyle.Never;
			columnList.Add(column);

			//Deliverables column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.DeliverableBullets.ToString(),typeof(IBulletCollectionRO));

			// Deliverables, objectives, key issues, success metrics, budget and free text all use
			// the same bullet settings: multi-line, no row filtering, and merged only when sorted.
			// The data source holds IBulletCollectionRO values, while Tag records
			// BulletCollection.
			column = new UltraGridColumn(GridControlState.eColumnName.DeliverableBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.DeliverableBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Project Objectives column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ProjectObjectiveBullets.ToString(),typeof(IBulletCollectionRO));

			column = new UltraGridColumn(GridControlState.eColumnName.ProjectObjectiveBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ProjectObjectiveBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//KeyIssues column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.KeyIssueBullets.ToString(),typeof(IBulletCollectionRO));

			column = new UltraGridColumn(GridControlState.eColumnName.KeyIssueBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.KeyIssueBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//SuccessMetric column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.SuccessMetricBullets.ToString(),typeof(IBulletCollectionRO));

			column = new UltraGridColumn(GridControlState.eColumnName.SuccessMetricBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.SuccessMetricBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Budget column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.BudgetBullets.ToString(),typeof(IBulletCollectionRO));

			column = new UltraGridColumn(GridControlState.eColumnName.BudgetBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.BudgetBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Responsible Contact column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Contact.ToString(),typeof(Contact));
			// This column binds to ActivityGroup.ResponsibleContact through SetUpColumnInfoTables
			// and is shown URL-style. MergedCellStyle.Always joins equal adjacent contacts into
			// one cell whether or not the grid is sorted.
			column = new UltraGridColumn(GridControlState.eColumnName.Contact.ToString());
			column.EditorControl = null;
			column.Style = ColumnStyle.URL;
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(Contact);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Contact);
			column.MergedCellStyle = MergedCellStyle.Always;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Free Text column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.FreeTextBullets.ToString(),typeof(IBulletCollectionRO));

			column = new UltraGridColumn(GridControlState.eColumnName.FreeTextBullets.ToString());
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Tag = typeof(BulletCollection);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.FreeTextBullets);
			column.MergedCellStyle = MergedCellStyle.OnlyWhenSorted;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Status column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Status.ToString(),typeof(eStatus));

			// Status is edited through a drop-down list, so only the combo editor's items can be
			// chosen. Equal adjacent values always merge.
			column = new UltraGridColumn(GridControlState.eColumnName.Status.ToString());
			column.EditorControl = new StatusComboEditor(true);
			column.Style = ColumnStyle.DropDownList;
			column.Tag = typeof(eStatus);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Status);
			column.MergedCellStyle = MergedCellStyle.Always;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Performance column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Performance.ToString(),typeof(ePerformance));

			// Performance works like Status, but with row filtering turned off.
			column = new UltraGridColumn(GridControlState.eColumnName.Performance.ToString());
			column.EditorControl = new PerformanceComboEditor();
			column.Style = ColumnStyle.DropDownList;
			column.Tag = typeof(ePerformance);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Performance);
			column.MergedCellStyle = MergedCellStyle.Always;
			column.AllowRowFiltering = DefaultableBoolean.False;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//Completion column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Completion.ToString(),typeof(int));

			// Completion is an integer limited by MinValue and MaxValue to 0 through 100
			// inclusive. For example, 100 is accepted and 101 is outside the range. Values are
			// centred in the cell.
			column = new UltraGridColumn(GridControlState.eColumnName.Completion.ToString());
			column.EditorControl = null;
			column.Style = ColumnStyle.Integer;
			column.Tag = typeof(int);
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Completion);
			column.MergedCellStyle = MergedCellStyle.Always;
			column.MaxValue = 100;
			column.MinValue = 0;
			column.CellAppearance.TextHAlign = HAlign.Center;
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//ActivityGroupSummaryCurrentUDSO column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ActivityGroupSummaryCurrentUDSO.ToString(),typeof(int));

			// Hidden, zero-width column carrying each row's ActivityGroupSummaryCurrentUDSO value.
			// This is the same property that GetUDSOProperty returns and that
			// CreateCloneCommandProperties sets for clones.
			column = new UltraGridColumn(GridControlState.eColumnName.ActivityGroupSummaryCurrentUDSO.ToString());
			column.Tag = typeof(int);
			column.Hidden = true;
			column.Width = 0;
			column.EditorControl = new UltraTextEditor();
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ActivityGroupSummaryCurrentUDSO);
			columnList.Add(column);

			//CreationDate column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.CreationDate.ToString(),typeof(DateTime));
			// CreationDate is bound and kept in the layout but hidden at zero width.
			column = new UltraGridColumn(GridControlState.eColumnName.CreationDate.ToString());
			column.Tag = typeof(System.DateTime);
			column.Hidden = true;
			column.Width = 0;
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Style = ColumnStyle.DateTime;
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.CreationDate);
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//StartDate column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.StartDate.ToString(),typeof(DateTime));
			// StartDate is the only date column left visible, at width 2. EndDate below uses the
			// same DateTimeEditor but is hidden at zero width.
			column = new UltraGridColumn(GridControlState.eColumnName.StartDate.ToString());
			column.EditorControl = new DateTimeEditor();
			column.Style = ColumnStyle.DateTime;
			column.Tag = typeof(System.DateTime);
			column.Hidden = false;
			column.Width = 2;
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.StartDate);
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			//EndDate column
			xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EndDate.ToString(),typeof(DateTime));
			column = new UltraGridColumn(GridControlState.eColumnName.EndDate.ToString());
			column.EditorControl = new DateTimeEditor();
			column.Style = ColumnStyle.DateTime;
			column.Tag = typeof(System.DateTime);
			column.Hidden = true;
			column.Width = 0;
			column.CellMultiLine = DefaultableBoolean.True; 
			column.Nullable = Nullable.EmptyString;
			column.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.EndDate);
			column.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
			columnList.Add(column);

			// Pagination styling is applied to the gathered columns before the band is built, so
			// the band receives columns that are already styled.
			if (xiPaginating)
			{
				SetPaginationColumnStyles(columnList);
			}

			// AddRange takes an object array, so the list is copied into an array of exactly its
			// length.
			object[] columnArray = new object[columnList.Count];
			columnList.CopyTo(columnArray, 0);

			// create the band
			UltraGridBand bd = new UltraGridBand("TalraBexBand", -1);
			bd.Columns.AddRange(columnArray);     
			xiGrid.DisplayLayout.BandsSerializer.Add(bd);
			xiGrid.DataSource = xiDataSource;

			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.Template()");
		}

		/// <summary>
		/// Creates new tables each time instead of clearing the old ones, so a second call replaces
		/// earlier entries rather than hitting Hashtable.Add's duplicate-key exception. All 16
		/// columns built in Template get a one-element path on ActivityGroup and an empty parent
		/// path, because no column reads from the Project. If a property name has no public match,
		/// GetProperty returns null and that null becomes the array element.
		/// </summary>
		public override void SetUpColumnInfoTables()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.SetUpColumnInfoTables()");

			mColumnInfo = new Hashtable();
			mColumnInfoParent = new Hashtable();
			mBulletTypes = new Hashtable();

			mColumnInfo.Add(GridControlState.eColumnName.Title, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("Title")});
			mColumnInfoParent.Add(GridControlState.eColumnName.Title, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.TimelineRowOrder, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("TimelineRowOrder")});
			mColumnInfoParent.Add(GridControlState.eColumnName.TimelineRowOrder, new PropertyInfo[0]);

			// The Contact column key maps to the ResponsibleContact property, not to a property
			// named Contact.
			mColumnInfo.Add(GridControlState.eColumnName.Contact, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("ResponsibleContact")});
			mColumnInfoParent.Add(GridControlState.eColumnName.Contact, new PropertyInfo[0]);

			// mBulletTypes gets entries only for the six bullet columns. ProjectObjectiveBullets
			// is registered as eBulletType.Deliverable, while DeliverableBullets below is
			// registered as eBulletType.WorkDeliverable.
			mColumnInfo.Add(GridControlState.eColumnName.ProjectObjectiveBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("ProjectObjectiveBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.ProjectObjectiveBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.ProjectObjectiveBullets,eBulletType.Deliverable);

			mColumnInfo.Add(GridControlState.eColumnName.BudgetBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("BudgetBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.BudgetBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.BudgetBullets,eBulletType.Budget);

			mColumnInfo.Add(GridControlState.eColumnName.FreeTextBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("FreeTextBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.FreeTextBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.FreeTextBullets,eBulletType.FreeText);

			mColumnInfo.Add(GridControlState.eColumnName.DeliverableBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("DeliverableBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.DeliverableBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.DeliverableBullets,eBulletType.WorkDeliverable);

			mColumnInfo.Add(GridControlState.eColumnName.KeyIssueBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("KeyIssueBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.KeyIssueBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.KeyIssueBullets,eBulletType.KeyIssue);

			mColumnInfo.Add(GridControlState.eColumnName.SuccessMetricBullets, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("SuccessMetricBullets")});
			mColumnInfoParent.Add(GridControlState.eColumnName.SuccessMetricBullets, new PropertyInfo[0]);
			mBulletTypes.Add(GridControlState.eColumnName.SuccessMetricBullets,eBulletType.SuccessMetric);


			mColumnInfo.Add(GridControlState.eColumnName.Status, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("Status")});
			mColumnInfoParent.Add(GridControlState.eColumnName.Status, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.Completion, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("Completion")});
			mColumnInfoParent.Add(GridControlState.eColumnName.Completion, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.Performance, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("Performance")});
			mColumnInfoParent.Add(GridControlState.eColumnName.Performance, new PropertyInfo[0]);

			// The hidden UDSO column reads the same property that GetUDSOProperty returns.
			mColumnInfo.Add(GridControlState.eColumnName.ActivityGroupSummaryCurrentUDSO, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("ActivityGroupSummaryCurrentUDSO")});
			mColumnInfoParent.Add(GridControlState.eColumnName.ActivityGroupSummaryCurrentUDSO, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.CreationDate, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("CreationDate")});
			mColumnInfoParent.Add(GridControlState.eColumnName.CreationDate, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.StartDate, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("StartDate")});
			mColumnInfoParent.Add(GridControlState.eColumnName.StartDate, new PropertyInfo[0]);

			mColumnInfo.Add(GridControlState.eColumnName.EndDate, new System.Reflection.PropertyInfo[] {typeof(ActivityGroup).GetProperty("EndDate")});
			mColumnInfoParent.Add(GridControlState.eColumnName.EndDate, new PropertyInfo[0]);

			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.SetUpColumnInfoTables()");
		}

		/// <summary>
		/// The implementation in this class returns null
		/// </summary>
		/// <returns></returns>
		public override PropertyInfo[] GetParentEventSourceProperties()
		{
			return null;  //We want to return null as there are no columns that will be populated from the AG's parent
		}

		/// <summary>
		/// Returns the PropertyInfo[] for a given column.  This can be either from the row item passed in 
		/// (where xiCell = CellValue) or from the row item's parent (where xiCell = CellParentRow).
		/// Returns null if the column isn't supported.
		/// </summary>
		/// <param name="xiColumnName">Column to find PropertyInfo[] for.</param>
		/// <param name="xiCell">Specify if we're interested in the column or it's parent row.</param>
		public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, eCell xiCell)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.ColumnPropertyInfoArray()");
			PropertyInfo[] result;
			// Any eCell other than CellValue reads the parent table, where every registered column
			// holds an empty array. A column that was never registered yields null, because the
			// Hashtable indexer returns null for missing keys.
			if (xiCell == eCell.CellValue) result = (PropertyInfo[])mColumnInfo[xiColumnName]; 
			else result = (PropertyInfo[])mColumnInfoParent[xiColumnName];
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.ColumnPropertyInfo()");
			return result;
		}

		/// <summary>
		/// Builds property/value pairs for a new ActivityGroup modelled on xiObjectToClone.
		/// xiAddFromPalette true returns the flat Hashtable. false returns a ListDictionary with
		/// one entry keyed by SubActivityGroup.ActivityGroup, whose ControlItemCreatedEventArgs
		/// wraps that Hashtable. If the object is not an ActivityGroup, nothing is added, and the
		/// empty collection matching the flag is returned.
		/// </summary>
		public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAboveItem)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.CreateCloneCommandProperties()");
			Hashtable cloneProperties = new Hashtable();
			ListDictionary	creationCommandProps = new ListDictionary();

			//Don't know why but need to cast xiObjectToAdd as a concrete type rather than IEventSourceRO
			ActivityGroup activityGroupToClone = xiObjectToClone as ActivityGroup;
			// The "as" cast gives null for any other type, which skips all property building.
			if (activityGroupToClone != null) 
			{
				//UDSO
				if (xiAddAboveItem)
				{
					cloneProperties.Add(typeof(ActivityGroup).GetProperty("ActivityGroupSummaryCurrentUDSO"),activityGroupToClone.ActivityGroupSummaryCurrentUDSO);
				}
				else
				{
					cloneProperties.Add(typeof(ActivityGroup).GetProperty("ActivityGroupSummaryCurrentUDSO"),activityGroupToClone.ActivityGroupSummaryCurrentUDSO + 1);
				}
				//Parent
				cloneProperties.Add(typeof(ActivityGroup).GetProperty("Parent"),activityGroupToClone.Parent);
				//Responsible Contact
				cloneProperties.Add(typeof(ActivityGroup).GetProperty("ResponsibleContact"),activityGroupToClone.ResponsibleContact);

				// Dates default to the source's own dates and are replaced only for Plan-type
				// groups.
				DateTime startDate = activityGroupToClone.StartDate;
				DateTime endDate = activityGroupToClone.EndDate;

				// A clone of a Plan group starts at midnight today and ends 1 ms before midnight
				// five days later. Example: today 00:00 plus 5 days is 00:00 on day 5, and minus 1
				// ms is 23:59:59.999 on day 4. That spans today and the following four days.
				if(activityGroupToClone.Type == eActivityGroupType.Plan)
				{
					startDate = DateTime.Now.Date;
					endDate = DateTime.Now.Date.AddDays(5).AddMilliseconds(-1);
				}
				
				//Start/End Dates
				cloneProperties.Add(typeof(ActivityGroup).GetProperty("StartDate"),startDate);
				cloneProperties.Add(typeof(ActivityGroup).GetProperty("EndDate"),endDate);

				// Nests the ActivityGroup's creation info under the SubActivityGroup.ActivityGroup
				// property. This nested form is what the method returns for non-palette adds.
				ControlItemCreatedEventArgs AGCreationInfo = new ControlItemCreatedEventArgs(typeof(ActivityGroup),cloneProperties);
				creationCommandProps.Add(typeof(SubActivityGroup).GetProperty("ActivityGroup"),AGCreationInfo);

				// Only non-palette adds get a TimelineRow. CommandHelpers.NextTimelineRow picks it
				// as a Project-type row from the final start and end dates, after any Plan
				// adjustment.
				if (!xiAddFromPalette)				
				{
					object timelineRow = CommandHelpers.NextTimelineRow(startDate, endDate, (IActivityGroupRO)null, eTimelineRowType.Project, (ITimelineRowRO[])null);
					cloneProperties.Add(typeof(ActivityGroup).GetProperty("TimelineRow"), timelineRow);
				}
			}

			Trace.Write(eTraceLevel.DEEP, "Exit : ActivityGroupSummaryColumnHelper.CreateCloneCommandProperties()");

            // The return value depends on the flag, matching the two shapes described above.
            if (!xiAddFromPalette)				
				return creationCommandProps;
			
			return cloneProperties;
		}

		/// <summary>
		/// Every column's edited value is passed through unchanged; no conversion is done for any
		/// column.
		/// </summary>
		public override object NewValue(GridControlState.eColumnName xiColumnName, object xiCellValue)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.NewValue()");
			object newValue = xiCellValue;
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.NewValue()");
			return newValue;
		}

		/// <summary>
		/// Properties for a new ActivityGroup whose parent is the current project; xiUDSO is not
		/// used. Unlike cloned Plan groups, these dates keep the time of day: start is now and end
		/// is exactly five days later.
		/// </summary>
		public override Hashtable FirstItemCommandProperties(int xiUDSO)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.FirstItemCommandProperties()");
			Hashtable result = new Hashtable();
			result.Add(typeof(ActivityGroup).GetProperty("Parent"),DataModel.Interface.Instance.CurrentProject);
			result.Add(typeof(ActivityGroup).GetProperty("StartDate"),System.DateTime.Now);
			result.Add(typeof(ActivityGroup).GetProperty("EndDate"),System.DateTime.Now.AddDays(5));

			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.FirstItemCommandProperties()");
			return result;
		}

		/// <summary>
		/// Returns null without calling the base method when the object is not an ActivityGroup.
		/// Otherwise it returns the base method's table, with Type set to Work added when the
		/// source is a Plan group.
		/// </summary>
		public override System.Collections.Hashtable CreatePasteCommandProperties(IProjectDataObjectBaseRO xiObjectToPaste, ProjectDataObjectBase xiOriginalParent, int xiUDSO)
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.CreatePasteCommandProperties()");
			System.Collections.Hashtable result = null;

			ActivityGroup activityGroupToPaste = xiObjectToPaste as ActivityGroup;
			if (activityGroupToPaste != null) 
			{
				result = base.CreatePasteCommandProperties(xiObjectToPaste, xiOriginalParent, xiUDSO);
				if(activityGroupToPaste.Type == eActivityGroupType.Plan)
				{
					// paste the items as incomplete
					result.Add(typeof(ActivityGroup).GetProperty("Type"),eActivityGroupType.Work);
				}
            }
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.CreatePasteCommandProperties()");
			return result;
		}

		/// <summary>
		/// Rows are ActivityGroup objects. RowDataSourceParentType and RowDataSourceParentInfo give
		/// their Project parent and the Parent property that links a row to it.
		/// </summary>
		public override System.Type RowDataSourceType()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.RowDataSourceType()");
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.RowDataSourceType()");
			return typeof(ActivityGroup);
		}

		public override System.Type RowDataSourceParentType()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.RowDataSourceParentType()");
			Trace.Write(eTraceLevel.DEEP, "Exit: ActivityGroupSummaryColumnHelper.RowDataSourceParentType()");
			return typeof(Project);
		}

		public override System.Reflection.PropertyInfo RowDataSourceParentInfo()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.RowDataSourceParentInfo()");
			Trace.Write(eTraceLevel.DEEP, "Exit : ActivityGroupSummaryColumnHelper.RowDataSourceParentInfo()");
			return typeof(ActivityGroup).GetProperty("Parent");
		}

		/// <summary>
		/// Returns the live UDSO property that the hidden column binds to. GetSavedUDSOProperty
		/// below returns a separate saved property that no column in Template binds.
		/// </summary>
		public override System.Reflection.PropertyInfo GetUDSOProperty()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.GetUDSOProperty()");
			Trace.Write(eTraceLevel.DEEP, "Exit : ActivityGroupSummaryColumnHelper.GetUDSOProperty()");
			return typeof(ActivityGroup).GetProperty("ActivityGroupSummaryCurrentUDSO");
		}

		public override System.Reflection.PropertyInfo GetSavedUDSOProperty()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.GetSavedUDSOProperty()");
			Trace.Write(eTraceLevel.DEEP, "Exit : ActivityGroupSummaryColumnHelper.GetSavedUDSOProperty()");
			return typeof(ActivityGroup).GetProperty("ActivityGroupSummarySavedUDSO");
		}

		/// <summary>
		/// Fills the GridPlaceholderTextTag format string from StringCache with the lower-cased
		/// ActivityGroupTag string. It is built on the first read and then reused from
		/// mPlaceHolderText.
		/// </summary>
		public override string GridPlaceHolderText
		{
			get
			{
				if (mPlaceHolderText == "")
				{
					mPlaceHolderText = string.Format(StringCache.Instance[@"GridPlaceholderTextTag"],StringCache.Instance[@"ActivityGroupTag"].ToLower());
				}
				return mPlaceHolderText;
			}
		}

		/// <summary>
		/// Every ActivityGroup being added gets one new SubActivityGroup with a fresh Guid. The
		/// sub-group is created through Interface and put into the group's SubActivityGroups
		/// collection. A CreateSubActivityGroup script command then records the pair (group Guid,
		/// sub-group Guid). Any other type throws InvalidParameterException with Programming
		/// severity before anything changes.
		/// </summary>
		public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
		{

			//Thrown in the towel. There are too many things around here that depend on having there
			//objects initialised in the Project object before calling GetView all the time so just put
			//a subgroup in here
			if (!(xiItem is ActivityGroup))
			{
				throw new InvalidParameterException(eExceptionSeverity.Programming, "ActivityGroupSummary attempting to add an object that isn't an AG.");
			}
			Guid	sagGuid = Guid.NewGuid();
			((TalraBexCollectionBase)((ActivityGroup)xiItem).SubActivityGroups).Add(Interface.Instance.CreateObjectFromType(typeof(SubActivityGroup), sagGuid));
			ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.CreateSubActivityGroup, 
				new Pair(((ActivityGroup)xiItem).Guid, sagGuid)));
		}

		/// <summary>
		/// Names the ActivityGroup property that holds the row's hidden state for this grid.
		/// </summary>
		public override PropertyInfo GetHiddenProperty()
		{
			Trace.Write(eTraceLevel.DEEP, "Entry: ActivityGroupSummaryColumnHelper.GetHiddenProperty()");
			Trace.Write(eTraceLevel.DEEP, "Exit : ActivityGroupSummaryColumnHelper.GetUDSOProperty()");
			return typeof(ActivityGroup).GetProperty("ActivityGroupSummaryHidden");
		}
		/// <summary>
		/// Title is the default column, and it is also the one column excluded from the column
		/// chooser.
		/// </summary>
		public override GridControlState.eColumnName DefaultColumnName
		{
			get
			{
				Trace.Write(eTraceLevel.VERBOSE, "Get the property DefaultColumName");
				return GridControlState.eColumnName.Title;
			}
		}
	}
}
