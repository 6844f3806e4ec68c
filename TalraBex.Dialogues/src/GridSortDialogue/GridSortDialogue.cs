/*
 * A dialogue that lets the user pick one sortable grid column and a sort direction, then applies
 * that sort through the command system. Initialise must run before the dialogue is shown. It keeps
 * the grid state and column helper, fills the combo box with the sortable columns, and preselects
 * the first entry of the current sort order. Pressing OK calls SaveChanges. It builds a
 * single-column sort and asks the control state for comparers. It then executes one command group
 * holding an update per project row plus a final update of the control state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using TalraBex.Common;
using TalraBex.Commands;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.Grid;

namespace TalraBex.Dialogues.GridSortDialogue
{
	using Contact = TalraBex.DataModel.Objects.Contact;
	/// <summary>
	/// Dialogue for choosing the sort column and sort direction of a grid.
	/// </summary>
	public class GridSortDialogue : SinglePageDialogueBase
	{
		#region Members 

		protected System.ComponentModel.IContainer components;
		/// <summary>
		/// Supplies the header property info and the row data type that SaveChanges needs; it is
		/// set only by Initialise.
		/// </summary>
		protected ControlLib.Grid.GridBaseColumnHelper mGridBaseColumnHelper;
		protected System.Windows.Forms.ComboBox mColumnComboBox;
		protected System.Windows.Forms.RadioButton mDescendingRadio;
		protected System.Windows.Forms.RadioButton mAscendingRadio;
		protected System.Windows.Forms.Label mColumnLabel;
		private System.Windows.Forms.Label lblSortLabel;
		/// <summary>
		/// Set only when Initialise receives a GridControlState whose Columns is not null;
		/// otherwise it keeps its previous value.
		/// </summary>
		protected DataModel.UIState.GridControlState mControlState;
		#endregion

		#region Constructors / Destructor
		public GridSortDialogue()
		{
			Trace.Write(eTraceLevel.Low, "GridSortDialogue::GridSortDialogue - Start");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// STRINGS
			Text							= StringCache.Instance[9000]; // "Sort List"
			// These texts come from the string cache and replace the designer texts set in
			// InitializeComponent.
			mColumnLabel.Text				= StringCache.Instance[9001]; // "Sort by:"
			mDescendingRadio.Text			= StringCache.Instance[9002]; // "Descending"
			mAscendingRadio.Text			= StringCache.Instance[9003]; // "Ascending"
			lblSortLabel.Text				= StringCache.Instance[9004]; // "Apply a sort to the list of Objects."
			lblBlurb.Text					= StringCache.Instance[9005]; // "Sort"
			// ~STRINGS

			DialogueHelper.FormatSubsectionLabel(lblSortLabel);

			Trace.Write(eTraceLevel.Low, "GridSortDialogue::GridSortDialogue - End");
		}
		#endregion 

		#region Public Methods
		
		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.Low, "GridSortDialogue::Dispose");
			// When disposing is false, only the base class cleanup runs and the designer
			// components are left alone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			Trace.Write(eTraceLevel.Low, "GridSortDialogue::Dispose - End");
		}

		/// <summary>
		/// Initialise the Grid Sort Dialogue
		/// </summary>
		/// <param name="xiControlState">The current state of the control</param>
		/// <param name="xiGridBaseColumnHelper">Where the GridBaseControl Column helper data is</param>
		public void Initialise( ControlState xiControlState, GridBaseColumnHelper xiGridBaseColumnHelper )
		{
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::Initialise - Start" );

			// The as cast gives null for other control state types, and then nothing is stored and
			// the controls keep their designer defaults.
			GridControlState lControlState = xiControlState as GridControlState;
			if (lControlState != null && lControlState.Columns!=null) 
			{
				// just for convenience:
				mControlState					= lControlState;
				mGridBaseColumnHelper			= xiGridBaseColumnHelper;
			
				// The combo box must be bound before SelectedValue is set, because SelectedValue
				// is matched against the ValueMember of the bound list.
				PopulateComboBox( mControlState.Columns);
			
				// Only the first sort level is read, because the dialogue edits a single column
				// sort.
				GridControlState.ColumnSort lColumnSort = lControlState.ColumnSortOrder[0];
				mColumnComboBox.SelectedValue	= lColumnSort.Name; 
				// Each radio button compares against a different enum value, so the matching one
				// is checked and the other cleared.
				mAscendingRadio.Checked			= ( lColumnSort.SortOrder == GridControlState.eSortOrder.Ascending ); 
				mDescendingRadio.Checked		= ( lColumnSort.SortOrder == GridControlState.eSortOrder.Descending ); 
			}
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::Initialise - End" );
		}

		/// <summary>
		/// Gets an xml-formatted string describing the current help state
		/// </summary>
		/// <returns>The xml-formatted help string</returns>
		public override string GetHelpString()
		{
			// The help keyword is fixed and does not depend on the current selection.
			return "<HelpKeyword key=\"PrjDlg_GridSort_Help\"/>";
		}
		#endregion 

		#region Protected Methods

		/// <summary>
		/// Populate the combo box with the column information. In the data source 
		/// I store the column enum and the displayed title. 
		/// </summary>
		/// <param name="xiColumnLayoutData"> The column data to use</param>
		protected void PopulateComboBox( GridControlState.ColumnLayoutData[] xiColumnLayoutData )
		{
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::PopulateComboBox - Start" );
			
			mColumnComboBox.Items.Clear();
			ArrayList lPairs = new ArrayList();
			foreach ( GridControlState.ColumnLayoutData lColumnData in xiColumnLayoutData )
			{
				// Columns not marked sortable are left out of the list, so they can never be
				// chosen.
				if ( lColumnData.SortableColumn )
				{
					GridControlState.eColumnName lNameEnum = lColumnData.ColumnName;
					// Each Pair holds the column enum as First and its display title as Second.
					lPairs.Add ( new Pair ( lNameEnum, GridControlState.ColumnTitle( lNameEnum ) ) ); 
				}
			}

			// The pairs are reordered with PairStringComparer before binding, so the list need not
			// follow the column layout order.
			lPairs.Sort( new PairStringComparer() );
			mColumnComboBox.DataSource = lPairs;
			// Because ValueMember is First, SelectedValue returns the eColumnName enum value that
			// SaveChanges casts back.
			mColumnComboBox.ValueMember = "First";
			mColumnComboBox.DisplayMember = "Second";
			
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::PopulateComboBox - End" );
		}

		/// <summary>
		/// save any changes made 
		/// </summary>
		public void SaveChanges()
		{
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::SaveChanges - Start" );
			
			// The cast unboxes the selected enum, so an item must be selected in the combo box.
			GridControlState.eColumnName lColumnName = (GridControlState.eColumnName)mColumnComboBox.SelectedValue;
			bool lAscending = mAscendingRadio.Checked;
 
			
			// A one-element array replaces the whole column sort order with the chosen column and
			// direction.
			GridControlState.ColumnSort[] lSortOrder = new GridControlState.ColumnSort[1];
			lSortOrder[0] = new GridControlState.ColumnSort( lColumnName, lAscending ? GridControlState.eSortOrder.Ascending : GridControlState.eSortOrder.Descending );
			// The header cell property info for the chosen column is passed with the row type to
			// ChangeControlSortOrder, which returns the comparers to store.
			PropertyInfo[] lPropertyInfoArray = mGridBaseColumnHelper.ColumnPropertyInfoArray( lColumnName, GridBaseColumnHelper.eCell.Header );

			TalraBexCollectionComparer[] lComparers = mControlState.ChangeControlSortOrder( mControlState.ControlType, mGridBaseColumnHelper.RowDataSourceType(), lPropertyInfoArray,lAscending);
			
			// save these properties for the control but also save them for the data so that lost between runs as well: 
			Hashtable lSortProperties = new Hashtable();
			// Both properties are looked up by their name constants, so UpdateCommand can set them
			// on the control state by reflection.
			PropertyInfo lCollectionComparersPropertyInfo = mControlState.GetType().GetProperty( GridControlState.cControlSortOrderProperty );
			PropertyInfo lColumnSortInfo = mControlState.GetType().GetProperty( GridControlState.cColumnSortOrderProperty );
			lSortProperties.Add( lCollectionComparersPropertyInfo, lComparers );
			lSortProperties.Add( lColumnSortInfo, lSortOrder );

			// add these sorts to our data and change the controls for the sort
			ArrayList lCommands = new ArrayList();


			Type lRowType = this.mGridBaseColumnHelper.RowDataSourceType();
			var lProjectDataObjectBases = new ArrayList();
			// Only Event, Contact and ActionPoint row types get per-row commands; for any other
			// row type the list stays empty and only the control state is updated.
			if (lRowType==typeof( Event ))
			{
				lProjectDataObjectBases = new ArrayList( DataModel.Interface.Instance.CurrentProject.Events );
			} 
			else if (lRowType==typeof( Contact ))
			{
				lProjectDataObjectBases = new ArrayList( DataModel.Interface.Instance.CurrentProject.Contacts );
			}
			else if (lRowType==typeof( ActionPoint ))
			{
				lProjectDataObjectBases = new ArrayList( DataModel.Interface.Instance.CurrentProject.ActionPoints ); 
			}

			foreach (DataModel.IProjectDataObjectBaseRO lData in lProjectDataObjectBases)
			{
				var lGridSortProperties = new Hashtable();
				// Each row's value is read here, before any command runs, so every row command
				// writes back the value the row had when OK was pressed.
				lGridSortProperties.Add( mControlState.GridCurrentSortOrderInfo, mControlState.GridCurrentSortOrderInfo.GetValue( lData, null ) );
				lCommands.Add( new UpdateCommand( lData, lGridSortProperties ));
			}
			// The state update comes last: it renumbers the rows in the new order, and the per-row
			// updates before it only keep their old numbers for undo.
			lCommands.Add( new UpdateCommand( mControlState, lSortProperties ) );

			// All the updates go to the command manager together, wrapped in a single
			// CommandGroup.
			Commands.CommandManager.Instance.ExecuteCommand( new Commands.CommandGroup( lCommands ) );
			
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::SaveChanges - End" );
		}
		#endregion 

		#region Event Handlers

		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::btnOK_Click - Start" );
			
			// SaveChanges runs before Close, while the controls still hold the user's choice.
			this.SaveChanges();
			Close();
			
			Trace.Write( eTraceLevel.Low, "GridSortDialogue::btnOK_Click - End" );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mColumnComboBox = new System.Windows.Forms.ComboBox();
			this.mDescendingRadio = new System.Windows.Forms.RadioButton();
			this.mAscendingRadio = new System.Windows.Forms.RadioButton();
			this.mColumnLabel = new System.Windows.Forms.Label();
			this.lblSortLabel = new System.Windows.Forms.Label();
			this.pnlContents.SuspendLayout();
			this.m_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlurb
			// 
			this.lblBlurb.Location = new System.Drawing.Point(6, 0);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(376, 24);
			// 
			// pnlContents
			// 
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(388, 102);
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(14, 456);
			this.lblFootnote.Name = "lblFootnote";
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 444);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.lblSortLabel);
			this.m_Panel.Controls.Add(this.mColumnComboBox);
			this.m_Panel.Controls.Add(this.mDescendingRadio);
			this.m_Panel.Controls.Add(this.mAscendingRadio);
			this.m_Panel.Controls.Add(this.mColumnLabel);
			this.m_Panel.Location = new System.Drawing.Point(0, 24);
			this.m_Panel.Name = "m_Panel";
			this.m_Panel.Size = new System.Drawing.Size(388, 78);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(322, 120);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(236, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// mColumnComboBox
			// 
			this.mColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mColumnComboBox.Location = new System.Drawing.Point(122, 24);
			this.mColumnComboBox.Name = "mColumnComboBox";
			this.mColumnComboBox.Size = new System.Drawing.Size(136, 21);
			this.mColumnComboBox.TabIndex = 11;
			// 
			// mDescendingRadio
			// 
			this.mDescendingRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.mDescendingRadio.Location = new System.Drawing.Point(278, 50);
			this.mDescendingRadio.Name = "mDescendingRadio";
			this.mDescendingRadio.Size = new System.Drawing.Size(78, 24);
			this.mDescendingRadio.TabIndex = 10;
			this.mDescendingRadio.Text = "Descending";
			// 
			// mAscendingRadio
			// 
			this.mAscendingRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.mAscendingRadio.Location = new System.Drawing.Point(278, 24);
			this.mAscendingRadio.Name = "mAscendingRadio";
			this.mAscendingRadio.Size = new System.Drawing.Size(78, 24);
			this.mAscendingRadio.TabIndex = 9;
			this.mAscendingRadio.Text = "Ascending";
			// 
			// mColumnLabel
			// 
			this.mColumnLabel.Location = new System.Drawing.Point(16, 24);
			this.mColumnLabel.Name = "mColumnLabel";
			this.mColumnLabel.Size = new System.Drawing.Size(86, 24);
			this.mColumnLabel.TabIndex = 8;
			this.mColumnLabel.Text = "Column Name";
			// 
			// lblSortLabel
			// 
			this.lblSortLabel.BackColor = System.Drawing.Color.White;
			this.lblSortLabel.Font = new System.Drawing.Font("Verdana", 8F);
			this.lblSortLabel.Location = new System.Drawing.Point(8, 0);
			this.lblSortLabel.Name = "lblCriteriaLabel";
			this.lblSortLabel.Size = new System.Drawing.Size(366, 16);
			this.lblSortLabel.TabIndex = 12;
			this.lblSortLabel.Text = "Add Criteria";
			// 
			// GridSortDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 162);
			this.Name = "GridSortDialogue";
			this.pnlContents.ResumeLayout(false);
			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
