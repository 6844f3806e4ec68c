/*
 * Builds the column layout and the column-to-property mapping for a grid whose rows are
 * ReportMilestone objects, with ReportActivityGroup named as the parent type. Template creates a
 * new UltraDataSource and TalraBexUltraGrid. For each of seven columns it adds a typed data column
 * to the source band and a matching UltraGridColumn under the same enum-derived key, in the same
 * order. It then adds the grid band to the layout and binds the source last. SetUpColumnInfoTables
 * fills the inherited mColumnInfo and mColumnInfoParent tables keyed by eColumnName, and
 * ColumnPropertyInfoArray reads them back. Most remaining overrides return fixed answers: empty
 * tables or arrays, null property infos, or empty placeholder text.
 */
using System;
using System.Collections;
using System.Reflection;
using Infragistics.Win;																  
using Infragistics.Win.UltraWinEditors;												  
using Infragistics.Win.UltraWinGrid;												  
using Infragistics.Win.UltraWinDataSource;											  
using Infragistics.Win.UltraWinSchedule;											 
using TalraBex.DataModel;															  
using TalraBex.DataModel.Objects;													  
using TalraBex.DataModel.UIState;													  
using static TalraBex.DataModel.UIState.GridControlState;									  
using UIState = TalraBex.DataModel.UIState;
using TalraBex.ConfigLibrary;														  
using static TalraBex.ConfigLibrary.CustomSettings;										  
using TalraBex.Utils.Trace;															  
using TalraBex.ControlLib.Grid.Editors;												  
																					  
namespace TalraBex.ControlLib.Grid													  
{																					  
	/// <summary>
	/// Supplies the milestone grid's fixed settings to the base helper through overrides; it
	/// declares no fields of its own and works on the inherited mColumnInfo, mColumnInfoParent and
	/// mBulletTypes tables.
	/// </summary>
	public class ProjectStatusReportMilestoneColumnHelper : GridBaseColumnHelper	  
	{																				  
		/// <summary>
		/// Only traces entry and exit; all real setup is left to the base constructor and to later
		/// calls of Template and SetUpColumnInfoTables.
		/// </summary>
		public ProjectStatusReportMilestoneColumnHelper() : base()					  
		{ 																			  
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.ProjectStatusReportMilestoneColumnHelper()");
			Trace.Write( eTraceLevel.eDIAG, "Exit: ProjectStatusReportMilestoneColumnHelper.ProjectStatusReportMilestoneColumnHelper()");
		}																			  

		#region IColumnHelper Members												  

		/// <summary>																			 
		/// Generate dataStructure and the Grid
		/// </summary>																			 
		/// <param name="xiGrid"></param>														 
		/// <param name="xiDataSource"></param>													 
		public override void Template( out TalraBexUltraGrid xiGrid,							 
			out UltraDataSource xiDataSource,													 
			bool  xiPaginating																	 
		)																						 
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.Template()");
			// In this method the datasource is prepared with columns so that
			// column headers will be provided in the Grid
			// Note - the column structure must match that in the columns collection for the underlying table
		
			xiDataSource = new UltraDataSource();											 
			// Both out parameters are created fresh on every call, so each caller gets its own
			// grid and data source and nothing from an earlier call is shared.
			xiGrid = new TalraBexUltraGrid();												  
																						      
			// Collects grid columns in creation order; that order becomes the band's column order
			// and has to follow the same sequence as the data columns added to xiDataSource.Band.
			ArrayList							lArrayListOfColumns = new ArrayList();	 
			UltraGridColumn						lUltraGridColumn = null;				 
			UltraDataColumn						lUltraDataColumn;						 
																						 
			// The data column's key is the enum member's ToString, and the grid column below is
			// built with the same string, which is what pairs the two when the grid binds.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.Activity.ToString(),					 
				typeof( string )														 
			);																			 
			// The data column is marked read-only, while the grid column still gets AllowEdit
			// activation; the two settings live on different objects and both apply to this
			// column.
			lUltraDataColumn.ReadOnly = DefaultableBoolean.True;						 
																						 

			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.Activity.ToString() );					 
			lUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;	 
			lUltraGridColumn.EditorControl = null;									 
			// EditButton style with no EditorControl shows a button in the cell; Tag records the
			// column's value type as string, and Nullable.EmptyString makes an empty cell hold an
			// empty string instead of null.
			lUltraGridColumn.Style = ColumnStyle.EditButton;							 
			lUltraGridColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;							 
			lUltraGridColumn.Tag = typeof(string);										 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle( UIState.GridControlState.eColumnName.Activity);
			// Always-merge lets adjacent rows with the same Activity text share one merged cell,
			// so consecutive milestones of one activity group show the group once.
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.Always;					 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  

			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// Description column; unlike its neighbours it sets no Tag, Nullable or EditorControl
			// and uses the plain Edit style.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.MilestoneDescription.ToString(),		 
				typeof( string )												 
			);																			 
			lUltraDataColumn.ReadOnly = DefaultableBoolean.True;						 

			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.MilestoneDescription.ToString() );	 
			lUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;	 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.
				ColumnTitle(UIState.GridControlState.eColumnName.MilestoneDescription);
			lUltraGridColumn.Style = ColumnStyle.Edit;										 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  
			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// ResponsibleContact: tyep string, NotNull
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.ResponsibleContact.ToString(),		 
				typeof( string )												 
			);																			 
			lUltraDataColumn.ReadOnly = DefaultableBoolean.True;						 

			// ResponsibleContact gets the same EditButton, empty-string and Tag settings as
			// Activity, but a different merge style.
			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.ResponsibleContact.ToString() );	 
			lUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;	 
			lUltraGridColumn.EditorControl = null;										 
			lUltraGridColumn.Style = ColumnStyle.EditButton;							 
			lUltraGridColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;							 
			lUltraGridColumn.Tag = typeof(string);										 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle( UIState.GridControlState.eColumnName.ResponsibleContact);
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.OnCellChange;			 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  

			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// The baseline date is held as a string, not a DateTime, which matches the
			// BaselineDueDateString property it maps to in SetUpColumnInfoTables, so it is shown
			// and edited as text.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.BaselineDueDate.ToString(),			 
				typeof( string )												 
			);																			 
			lUltraDataColumn.ReadOnly = DefaultableBoolean.True;						 

			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.BaselineDueDate.ToString() );				 
			lUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;	 
			lUltraGridColumn.EditorControl = null;									 
			lUltraGridColumn.Style = ColumnStyle.Edit;								 
			lUltraGridColumn.Tag = typeof(string);										 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle( UIState.GridControlState.eColumnName.BaselineDueDate);
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.OnCellChange;			 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  
			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// The only DateTime column; unlike the columns above, its data column is not marked
			// read-only and its grid column sets no CellActivation, leaving both at their
			// defaults.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.PlannedCompletionDate.ToString(),		 
				typeof( DateTime )										 
			);																			 

			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.PlannedCompletionDate.ToString() );			 
			// A new DateTimeEditor is created on each Template call and becomes this column's
			// editor, paired with the Date style and a DateTime Tag.
			Editors.DateTimeEditor lDateEditor = new Editors.DateTimeEditor();						 
			lUltraGridColumn.EditorControl = lDateEditor;							 
																					 
			lUltraGridColumn.Style = ColumnStyle.Date;										 
			lUltraGridColumn.Tag = typeof(DateTime);										 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle( UIState.GridControlState.eColumnName.PlannedCompletionDate);
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.OnCellChange;			 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  
			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// Slippage is an integer column, matching the Slippage property, and its cells are
			// right-aligned like numbers.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.ReportMilestoneSlippage.ToString(),	 
				typeof( int )													 
			);																			 
			lUltraDataColumn.ReadOnly = DefaultableBoolean.True;						 

			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.ReportMilestoneSlippage.ToString() );				 
			lUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;	 
			lUltraGridColumn.EditorControl = null;									 
			lUltraGridColumn.Style = ColumnStyle.Integer;									 
			lUltraGridColumn.Tag = typeof(int);											 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.ColumnTitle( UIState.GridControlState.eColumnName.ReportMilestoneSlippage);
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.OnCellChange;			 
			lUltraGridColumn.CellAppearance.TextHAlign = HAlign.Right;					 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  
			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// The comments data column, like PlannedCompletionDate, is left writable.
			lUltraDataColumn = xiDataSource.Band.Columns.Add(						 
				UIState.GridControlState.eColumnName.ReportMilestoneComments.ToString(),	 
				typeof( string )													 
			);																			 
																						 
			lUltraGridColumn = new UltraGridColumn( UIState.GridControlState.eColumnName.ReportMilestoneComments.ToString() );	 
			lUltraGridColumn.Tag = typeof(string);										 
			// Each Template call gives this column its own UltraTextEditor as editor.
			lUltraGridColumn.EditorControl = new UltraTextEditor();												 
			lUltraGridColumn.CellMultiLine = DefaultableBoolean.True;					 
			lUltraGridColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;							 
			// MergedCellStyle is assigned twice in this block; the later assignment, OnCellChange,
			// is the value that remains.
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.Never;					 
			lUltraGridColumn.Header.Caption = ProjectStatusReportControlState.
				ColumnTitle(UIState.GridControlState.eColumnName.ReportMilestoneComments);					
			lUltraGridColumn.MergedCellStyle = MergedCellStyle.OnCellChange;			 
			lUltraGridColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;  

			lArrayListOfColumns.Add( lUltraGridColumn );								 

			// Copies the list into an object array because AddRange takes an array; CopyTo keeps
			// list order, so the band's column order is unchanged.
			object[] lArrayListOfColumnsArray = new object[ lArrayListOfColumns.Count ]; 
			lArrayListOfColumns.CopyTo( lArrayListOfColumnsArray, 0 );					 

			// The band is keyed "TalraBexBand" with -1 as its second argument. The columns
			// collected above are added in list order, so that order is the order they appear in
			// the grid.
			UltraGridBand lUltraGridBand = new UltraGridBand("TalraBexBand", -1);       
			lUltraGridBand.Columns.AddRange( lArrayListOfColumnsArray );				 
																						 
			// The band is attached to the layout first and the data source is assigned last, so
			// the column settings are already present on the grid when it binds.
			xiGrid.DisplayLayout.BandsSerializer.Add( lUltraGridBand );					 
																						 
			xiGrid.DataSource = xiDataSource;											 
																						 
			Trace.Write( eTraceLevel.eDIAG, "Exit: ProjectStatusReportMilestoneColumnHelper.Template()");
		}																				 

		/// <summary>
		/// Builds lookup tables from each eColumnName to the ReportMilestone properties behind it;
		/// ColumnPropertyInfoArray depends on these tables.
		/// </summary>
		public override void SetUpColumnInfoTables()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.SetUpColumnInfoTables()");
			// New tables on every call mean a repeat call starts from empty; without this,
			// Hashtable.Add would throw on the duplicate keys. mBulletTypes is created here but
			// left empty.
			mColumnInfo = new Hashtable();
			mColumnInfoParent = new Hashtable();
			mBulletTypes = new Hashtable();

			// Each value entry is a one-element PropertyInfo array looked up by name through
			// reflection; Type.GetProperty returns null when no public property has that name, so
			// a missing name leaves a null element rather than failing here.
			mColumnInfo.Add(	                                                                        eColumnName.Activity,						new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("ActivityGroup") } ); 
			// Every parent entry is an empty array, so no column takes its value from a parent
			// object, and lookups of these keys with CellParent return an empty array, not null.
			mColumnInfoParent.Add(			                                                            eColumnName.Activity,						new PropertyInfo[] {	} );									  
			mColumnInfo.Add(	                                                                        eColumnName.MilestoneDescription,			new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("Description") } ); 
			mColumnInfoParent.Add(			                                                            eColumnName.MilestoneDescription,			new PropertyInfo[] {	} );									  
			mColumnInfo.Add(	                                                                        eColumnName.ResponsibleContact,				new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("ResponsibleContact") } );									  
			mColumnInfoParent.Add(			                                                            eColumnName.ResponsibleContact,				new PropertyInfo[] {	} );									  
			// The string column maps to the string property BaselineDueDateString, not to a date.
			mColumnInfo.Add(	                                                                        eColumnName.BaselineDueDate,				new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("BaselineDueDateString") } );									  
			mColumnInfoParent.Add(			                                                            eColumnName.BaselineDueDate,				new PropertyInfo[] {	} );									  


			// The PlannedCompletionDate column reads and writes the milestone's DueDate property.
			mColumnInfo.Add(	                                                                        eColumnName.PlannedCompletionDate,			new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("DueDate") } );								  
			mColumnInfoParent.Add(			                                                            eColumnName.PlannedCompletionDate,			new PropertyInfo[] {	} );									  
			mColumnInfo.Add(	                                                                        eColumnName.ReportMilestoneSlippage,		new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("Slippage") } );							  
			mColumnInfoParent.Add(			                                                            eColumnName.ReportMilestoneSlippage,		new PropertyInfo[] {	} );									  
			mColumnInfo.Add(	                                                                        eColumnName.ReportMilestoneComments,		new PropertyInfo[] {	typeof(ReportMilestone).GetProperty("Comments") } ); 
			mColumnInfoParent.Add(			                                                            eColumnName.ReportMilestoneComments,		new PropertyInfo[] {	} );									 
		    Trace.Write( eTraceLevel.eDIAG, "Exit : ProjectStatusReportMilestoneColumnHelper.SetUpColumnInfoTables()");
		}

		/// <summary>
		/// Ignores the object and both flags and returns an empty table, so no properties are
		/// supplied for a clone of a milestone row.
		/// </summary>
		public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAbove)
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.CreateCloneCommandProperties()");
			Hashtable lProperties = new Hashtable();
			
			return lProperties;
		}

		public override Hashtable FirstItemCommandProperties( int xiUDSO)
		{
			// Returns an empty table whatever the xiUDSO value.
			return new Hashtable();
		}

		/// <summary>
		/// Generates the mapping between columns in the table data structure and 
		/// properties of (related) instances 
		/// </summary>
		public override PropertyInfo[] GetParentEventSourceProperties()
		{
			// An empty array rather than null: there are no parent properties to watch for this
			// grid.
			return new PropertyInfo[] { };
		}

		/// <summary>
		/// Default column to which focus should be set when the grid is recreated - see class TalraBexUltraGridEventManager
		/// </summary>
		public override eColumnName DefaultColumnName
		{
			get
			{
				// MilestoneDescription is the column that gets focus when the grid is recreated.
				return eColumnName.MilestoneDescription;
			}
		}

		/// <summary>
		/// Given the column name, generate the mapping between columns in the table data structure and 
		/// properties of (related) instances 
		/// </summary>
		public override PropertyInfo[] ColumnPropertyInfoArray(
			eColumnName xiColumnName,
			eCell xiCell
		)
		{
			// Chooses the table by xiCell and looks up the column. For example,
			// (MilestoneDescription, CellValue) gives the array holding Description, and
			// (MilestoneDescription, CellParent) gives an empty array. A column that is not in the
			// tables, or any other eCell value, leaves lReturn null.
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.ColumnPropertyInfoArray()");
			PropertyInfo[] lReturn = null;

			if( xiCell == eCell.CellValue )
			{
				if( mColumnInfo.ContainsKey( xiColumnName ) )
				{
					lReturn = (PropertyInfo[])mColumnInfo[ xiColumnName ];
				}

			}
			else if( xiCell == eCell.CellParent )
			{
				if( mColumnInfoParent.ContainsKey( xiColumnName ) )
				{
					lReturn = (PropertyInfo[])  mColumnInfoParent[xiColumnName];
				}

			}
			Trace.Write( eTraceLevel.eDIAG, "Exit: ProjectStatusReportMilestoneColumnHelper.ColumnPropertyInfo()");
			return lReturn;
		}

		/// <summary>
		/// Returns the value of the left most column when inserting a new phase row
		/// </summary>
		/// <param name="xiColumnName"></param>
		/// <param name="xiCellValue"></param>
		/// <returns></returns>
		public override object NewValue( eColumnName xiColumnName, object xiCellValue)
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.NewValue()");
			// Passes the given value through unchanged for every column; no default is derived
			// here.
			return xiCellValue;

		}

		public override Type RowDataSourceType()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.RowDataSourceType()");
			Trace.Write( eTraceLevel.eDIAG, "Exit: ProjectStatusReportMilestoneColumnHelper.RowDataSourceType()");
			// The row type is ReportMilestone, the same type whose properties fill mColumnInfo.
			return typeof( ReportMilestone );
		}

		public override Type RowDataSourceParentType()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.RowDataSourceParentType()");
			Trace.Write( eTraceLevel.eDIAG, "Exit: ProjectStatusReportMilestoneColumnHelper.RowDataSourceParentType()");
			// Names ReportActivityGroup as the parent type, although no parent property is given:
			// RowDataSourceParentInfo returns null and every mColumnInfoParent entry is empty.
			return typeof( ReportActivityGroup );
		}

		public override PropertyInfo RowDataSourceParentInfo()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.RowDataSourceParentInfo()");
			Trace.Write( eTraceLevel.eDIAG, "Exit : ProjectStatusReportMilestoneColumnHelper.RowDataSourceParentInfo()");
			// Null means there is no property linking a milestone row to its parent.
			return null;
		}

		public override PropertyInfo GetHiddenProperty()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.GetHiddenProperty()");
			Trace.Write( eTraceLevel.eDIAG, "Exit : ProjectStatusReportMilestoneColumnHelper.GetHiddenProperty()");
			// Null means there is no hidden property for this grid's rows.
			return null;
		}

		public override PropertyInfo GetUDSOProperty()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.GetUDSOProperty()");
			Trace.Write( eTraceLevel.eDIAG, "Exit : ProjectStatusReportMilestoneColumnHelper.GetUDSOProperty()");
			// Null means there is no UDSO property for this grid's rows.
			return null;
		}

		public override PropertyInfo GetSavedUDSOProperty()
		{
			Trace.Write( eTraceLevel.eDIAG, "Entry: ProjectStatusReportMilestoneColumnHelper.GetSavedUDSOProperty()");
			Trace.Write( eTraceLevel.eDIAG, "Exit : ProjectStatusReportMilestoneColumnHelper.GetSavedUDSOProperty()");
			// Null means there is no saved UDSO property for this grid's rows.
			return null;
		}

		public override string GridPlaceHolderText
		{
			// Empty text: this grid provides no placeholder row caption.
			get{ return "";}
		}

		/// <summary>
		/// Initialise the object being added to a default none placeholder state
		/// </summary>
		/// <param name="xiItem">Object to be initialised</param>
		public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
		{		
		}

		#endregion
	}	
}
