using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.Grid;
using TalraBex.Commands;
using TalraBex.Common;

namespace TalraBex.Dialogues.GridSortDialogue
{
	/// <summary>
	/// Dialogue used by user to import a UDSO or restore a UDSO declaration. Called from the Declaration tab
	/// in CreationView's NotebookControl and the Details tab in ActivityGroupView's NotebookControl.
	/// </summary>
	public class ImportUDSOSortDialogue : SinglePageDialogueBase
	{
		private GridBaseColumnHelper mHelper = null;									// Column helper to query for grid column info
		private eViewType mSourceView;											// The view type to query UDSO declarations
		private eViewType mTargetView;											// The view type to have new sort order
		private ViewState mState;												// View state to query grid control state for current sort order
		private Delegate mRestoreUDSOs = null;									// Delegate to restore the declared UDSOs
		private Delegate mImportUDSOs = null;									// Delegate to import UDSOs

		private System.Windows.Forms.Panel pnlControls;
		private System.Windows.Forms.Panel pnlSortDirection;
		private System.Windows.Forms.RadioButton radDescending;
		private System.Windows.Forms.RadioButton radAscending;
		private System.Windows.Forms.CheckBox chkApplyToAll;
		private System.Windows.Forms.ComboBox cmbColumnChooser;
		private System.Windows.Forms.RadioButton radRestoreUDSO;
		private System.Windows.Forms.RadioButton radImportUDSO;
		private System.Windows.Forms.RadioButton radColumnChooser;

		public ImportUDSOSortDialogue(GridBaseColumnHelper xiHelper, eViewType xiSourceView, eViewType xiTargetView, ViewState xiViewState, Delegate xiRestoreUDSOs, Delegate xiImportUDSOs)
		{
			mHelper = xiHelper;
			mSourceView = xiSourceView;
			mTargetView = xiTargetView;
			mState = xiViewState;
			mRestoreUDSOs = xiRestoreUDSOs;
			mImportUDSOs = xiImportUDSOs;

			// The fields must be set before InitializeComponent and the setup calls, because both
			// setup methods switch on the view types and read mState.
			InitializeComponent();

			// Text is set before states; SetUpControlText hides chkApplyToAll for CreationView.
			SetUpControlText();
			SetUpControlStates();
		}

		/// <summary>
		/// The help string to be associated with this dialogue.
		/// </summary>
		public override string GetHelpString()
		{
			return Strings.kUDSOSortDialogueHelpKey;
		}

		/// <summary>
		/// Set up the dialogue's controls to correctly enable and check radio boxes as well as
		/// populate the grid to view dropdown box and verify the current sort order and direction.
		/// </summary>
		protected void SetUpControlStates()
		{
			// Retrieve a reference to current view state variables
			GridControlState gridControlState = null;
			// View types other than these two leave the state null, so the combo stays empty.
			switch (mTargetView)
			{
				case eViewType.CreationView:
					gridControlState = mState.GetControlState(eControlType.CreationView) as GridControlState;
					break;

				case eViewType.ActivityGroupView:
					gridControlState = mState.GetControlState(eControlType.ActivityGroupDetailView) as GridControlState;
					break;
			}

			// Initialize the radio buttons.  Default is to check switch to a column chooser to gain
			// a new sort order for the controls.
			radColumnChooser.Checked = true;

			// Populate the combobox with the view's columns
			if (gridControlState != null)
			{
				// Get the current sort order for the existing columns
				GridControlState.ColumnSort[] columnSortOrder = gridControlState.ColumnSortOrder;

				// Get a reference to the current columns as well
				GridControlState.ColumnLayoutData[] columns = gridControlState.Columns;

				// Populate the drop down and make the first item in the list the default
				cmbColumnChooser.Items.Clear();
				ArrayList list = new ArrayList();
				foreach (GridControlState.ColumnLayoutData layoutData in columns)
				{
					if (layoutData.SortableColumn && layoutData.Visible)
					{
						GridControlState.eColumnName eName = layoutData.ColumnName;
						list.Add(new Pair(eName, GridControlState.ColumnTitle(eName)));
					}
				}
				// Sorting by display title puts the drop-down in alphabetical order regardless of
				// grid column order. Each Pair holds the column enum as First (the value) and the
				// title as Second (what is shown).
				list.Sort(new PairStringComparer());
				// DataSource is set before ValueMember and DisplayMember, and the list must
				// already be filled, so the first item is selected by default.
				cmbColumnChooser.DataSource = list;
				cmbColumnChooser.ValueMember = "First";
				cmbColumnChooser.DisplayMember = "Second";

				// Display the current sort order if it exists
				if (columnSortOrder.Length > 0)
				{
					cmbColumnChooser.SelectedValue = columnSortOrder[0].Name;
					if (columnSortOrder[0].SortOrder == GridControlState.eSortOrder.Ascending)
					{
						radAscending.Checked = true;
					}
					else
					{
						radDescending.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Sets up the dialogue text to be dependant on the context it was called from.
		/// </summary>
		protected void SetUpControlText()
		{
			// Set the dialogue caption and blurb
			switch (mTargetView)
			{
				case eViewType.CreationView:
					// The caption resource is a format string that takes the target view's caption
					// as {0}.
					this.Text = String.Format(StringCache.Instance[Strings.kSortOrderDialogueCaption], StringCache.Instance[Strings.kCreationViewCaption]);
					lblBlurb.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueBlurbCreationView];
					chkApplyToAll.Visible = false;
					break;

				case eViewType.ActivityGroupView:
					this.Text = String.Format(StringCache.Instance[Strings.kSortOrderDialogueCaption], StringCache.Instance[Strings.kActivityGroupViewCaption]);
					lblBlurb.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueBlurbActivityGroupView];
					break;
			}

			// Set up the radio button texts
			switch (mSourceView)
			{
				case eViewType.CreationView:
					radImportUDSO.Text = String.Format(StringCache.Instance[Strings.kImportUDSOSortDialogueImportUDSODeclaration], StringCache.Instance[Strings.kCreationViewCaption]);
					break;

				case eViewType.ActivityGroupView:
					radImportUDSO.Text = String.Format(StringCache.Instance[Strings.kImportUDSOSortDialogueImportUDSODeclaration], StringCache.Instance[Strings.kActivityGroupViewCaption]);
					break;
			}
			radAscending.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueAscending];
			radDescending.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueDescending];
			radColumnChooser.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueColumnChooser];
			radRestoreUDSO.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueRestoreUDSO];
			chkApplyToAll.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueApplyToAll];

			// Set up the buttons
			btnOK.Text = StringCache.Instance[Strings.kImportUDSOSortDialogueImportCaption];
		}

		/// <summary>
		/// Called to implement or cancel grid sort order changes and close the dialogue.
		/// </summary>
		public override void SaveChanges()
		{
			if (radColumnChooser.Checked)
			{
				// Get a reference to the view control
				GridControlState gridControlState = null;
				if (mTargetView == eViewType.CreationView)
				{
					gridControlState = mState.GetControlState(eControlType.CreationView) as GridControlState;
				}
				else if (mTargetView == eViewType.ActivityGroupView)
				{
					gridControlState = mState.GetControlState(eControlType.ActivityGroupDetailView) as GridControlState;
				}

				if (gridControlState != null)
				{
					// Get the currently selected sort order from the control
					GridControlState.eColumnName eName = (GridControlState.eColumnName)cmbColumnChooser.SelectedValue;
					bool ascending = radAscending.Checked;

					// Create a new ColumnSort for the control
					PropertyInfo[] infoArray = mHelper.ColumnPropertyInfoArray(eName, GridBaseColumnHelper.eCell.CellText);

					// The comparers and the ColumnSort below describe the same single column and
					// direction. ChangeControlSortOrder returns the comparers, and both are stored
					// through one UpdateCommand so they change together.
					TalraBexCollectionComparer[] propsToCompare = gridControlState.ChangeControlSortOrder(gridControlState.ControlType,
						mHelper.RowDataSourceType(),
						infoArray,
						ascending);

					GridControlState.ColumnSort[] sortProps = new GridControlState.ColumnSort[1];
					sortProps[0] = new GridControlState.ColumnSort(eName, 
						(ascending == true) ? GridControlState.eSortOrder.Ascending : GridControlState.eSortOrder.Descending);


					// Create a command to change the control state
					Hashtable changes = new Hashtable();
					PropertyInfo propsToCompareInfo = null, sortPropsInfo = null;

					ArrayList collection = new ArrayList();

					// If importing from ActivityGroup defintions to group controls
					// apply only to current AG, or all the AG controls.
					if (mTargetView == eViewType.CreationView)
					{
						propsToCompareInfo = gridControlState.GetType().GetProperty(GridControlState.cControlSortOrderProperty);
						sortPropsInfo = gridControlState.GetType().GetProperty(GridControlState.cColumnSortOrderProperty);
					}
					else if (mTargetView == eViewType.ActivityGroupView && !chkApplyToAll.Checked)
					{
						propsToCompareInfo = gridControlState.GetType().GetProperty(GridControlState.cControlSortOrderProperty);
						sortPropsInfo = gridControlState.GetType().GetProperty(GridControlState.cColumnSortOrderProperty);
						// If the detail state or its activity group is null, the collection stays
						// empty and only the grid state command is issued.
						IActivityGroupRO ag = null;
						ActivityGroupDetailControlState ctrlState = mState.GetControlState(eControlType.ActivityGroupDetailView)
							as ActivityGroupDetailControlState;
						if (ctrlState != null)
						{
							ag = ctrlState.ActivityGroup;
							if (ag != null)
							{
								collection = new ArrayList(ag.Events);
							}
						}
					}
					else
					{
						// Applying to all groups writes the Default properties and takes the rows
						// from every event in the current project, not just the shown group.
						propsToCompareInfo = gridControlState.GetType().GetProperty(ActivityGroupDetailControlState.cGlobalGridControlSortOrderProperty);
						sortPropsInfo = gridControlState.GetType().GetProperty(ActivityGroupDetailControlState.cGlobalGridSortOrderProperty);
						collection = new ArrayList(TalraBex.DataModel.Interface.Instance.CurrentProject.Events);
					}

					// Hashtable.Add throws ArgumentException on a null key, so each branch above
					// must resolve both property names on the state's runtime type. Both keys are
					// PropertyInfo objects, and the two branches pick different properties: the
					// plain pair for one group, the Default pair for all groups.
					changes.Add(propsToCompareInfo, propsToCompare);
					changes.Add(sortPropsInfo, sortProps);

					ArrayList commands = new ArrayList();

					// rowType is not read after this point; each row's value comes from
					// GridCurrentSortOrderInfo itself.
					Type rowType = gridControlState.GridCurrentSortOrderInfo.DeclaringType;

					// Each row gets an UpdateCommand holding the value read before any change, so
					// undoing the CommandGroup restores the per-row sort order along with the grid
					// state. An empty collection means only the grid state is updated.
					foreach (IProjectDataObjectBaseRO row in collection)
					{
						Hashtable sortOrder = new Hashtable();
						sortOrder.Add(gridControlState.GridCurrentSortOrderInfo, gridControlState.GridCurrentSortOrderInfo.GetValue(row, null));
						commands.Add(new UpdateCommand(row, sortOrder));
					}
					// The grid state comes after the rows: its new sort order renumbers them, which
					// the row updates above would otherwise undo.
					commands.Add(new UpdateCommand(gridControlState, changes));

					// All commands go into one CommandGroup so a single undo reverts the grid
					// state and every row together.
					CommandManager.Instance.ExecuteCommand(new CommandGroup(commands));
				}
			}
			else if (radImportUDSO.Checked)
			{
				// Get a reference to the target view to import the ActivityGroup definitions
				if (mTargetView == eViewType.CreationView)
				{
					// DynamicInvoke matches arguments at run time, so this two-argument call and
					// the three-argument calls below must fit the delegate passed in for each
					// target view. A mismatch is only caught when the call runs, as
					// TargetParameterCountException or ArgumentException.
					mImportUDSOs.DynamicInvoke(new object[] { TalraBex.DataModel.Interface.Instance.CurrentProject.Events, mSourceView });
				}
				else if (mTargetView == eViewType.ActivityGroupView)
				{
					if (chkApplyToAll.Checked)
					{
						mImportUDSOs.DynamicInvoke(new object[] { TalraBex.DataModel.Interface.Instance.CurrentProject.Events, mSourceView, true });
					}
					else
					{
						// With no detail state or no activity group, nothing is imported and the
						// dialogue still closes.
						IActivityGroupRO ag = null;
						ActivityGroupDetailControlState ctrlState = mState.GetControlState(eControlType.ActivityGroupDetailView)
							as ActivityGroupDetailControlState;
						if (ctrlState != null)
						{
							ag = ctrlState.ActivityGroup;
							if (ag != null)
							{
								mImportUDSOs.DynamicInvoke(new object[] { ag.Events, mSourceView, false });
							}
						}
					}
				}
			}
			else if (radRestoreUDSO.Checked)
			{
				if (mTargetView == eViewType.ActivityGroupView)
				{
					// The restore delegate takes the apply-to-all flag for ActivityGroupView and
					// no arguments otherwise. Each view must supply a delegate with the matching
					// signature.
					mRestoreUDSOs.DynamicInvoke(new object[] { chkApplyToAll.Checked });
				}
				else
				{
					mRestoreUDSOs.DynamicInvoke();
				}
			}
		}

		protected void btnOK_Click(object sender, EventArgs e)
		{
			// SaveChanges runs before Close, so the commands execute while the dialogue's controls
			// and state are still available.
			SaveChanges();
			Close();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlControls = new System.Windows.Forms.Panel();
			this.pnlSortDirection = new System.Windows.Forms.Panel();
			this.radDescending = new System.Windows.Forms.RadioButton();
			this.radAscending = new System.Windows.Forms.RadioButton();
			this.chkApplyToAll = new System.Windows.Forms.CheckBox();
			this.cmbColumnChooser = new System.Windows.Forms.ComboBox();
			this.radRestoreUDSO = new System.Windows.Forms.RadioButton();
			this.radImportUDSO = new System.Windows.Forms.RadioButton();
			this.radColumnChooser = new System.Windows.Forms.RadioButton();
			this.pnlContents.SuspendLayout();
			this.pnlControls.SuspendLayout();
			this.pnlSortDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlurb
			// 
			this.lblBlurb.Location = new System.Drawing.Point(8, 2);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(376, 42);
			// 
			// pnlContents
			// 
			this.pnlContents.Controls.Add(this.pnlControls);
			this.pnlContents.Location = new System.Drawing.Point(9, 8);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(388, 280);
			this.pnlContents.TabIndex = 12;
			this.pnlContents.Controls.SetChildIndex(this.pnlControls, 0);
			this.pnlContents.Controls.SetChildIndex(this.lblBlurb, 0);
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(14, 432);
			this.lblFootnote.Name = "lblFootnote";
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 420);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(319, 296);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(232, 296);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// pnlControls
			// 
			this.pnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pnlControls.BackColor = System.Drawing.Color.White;
			this.pnlControls.Controls.Add(this.pnlSortDirection);
			this.pnlControls.Controls.Add(this.chkApplyToAll);
			this.pnlControls.Controls.Add(this.cmbColumnChooser);
			this.pnlControls.Controls.Add(this.radRestoreUDSO);
			this.pnlControls.Controls.Add(this.radImportUDSO);
			this.pnlControls.Controls.Add(this.radColumnChooser);
			this.pnlControls.Location = new System.Drawing.Point(0, 48);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(386, 232);
			this.pnlControls.TabIndex = 16;
			// 
			// pnlSortDirection
			// 
			this.pnlSortDirection.Controls.Add(this.radDescending);
			this.pnlSortDirection.Controls.Add(this.radAscending);
			this.pnlSortDirection.Location = new System.Drawing.Point(254, 41);
			this.pnlSortDirection.Name = "pnlSortDirection";
			this.pnlSortDirection.Size = new System.Drawing.Size(104, 54);
			this.pnlSortDirection.TabIndex = 23;
			// 
			// radDescending
			// 
			this.radDescending.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDescending.Location = new System.Drawing.Point(2, 32);
			this.radDescending.Name = "radDescending";
			this.radDescending.Size = new System.Drawing.Size(94, 20);
			this.radDescending.TabIndex = 10;
			this.radDescending.Text = "Descending";
			// 
			// radAscending
			// 
			this.radAscending.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radAscending.Location = new System.Drawing.Point(2, 4);
			this.radAscending.Name = "radAscending";
			this.radAscending.Size = new System.Drawing.Size(94, 22);
			this.radAscending.TabIndex = 9;
			this.radAscending.Text = "Ascending";
			// 
			// chkApplyToAll
			// 
			this.chkApplyToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkApplyToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkApplyToAll.Location = new System.Drawing.Point(46, 189);
			this.chkApplyToAll.Name = "chkApplyToAll";
			this.chkApplyToAll.Size = new System.Drawing.Size(314, 30);
			this.chkApplyToAll.TabIndex = 22;
			this.chkApplyToAll.Text = "Import the definitions to all activities.";
			// 
			// cmbColumnChooser
			// 
			this.cmbColumnChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbColumnChooser.Location = new System.Drawing.Point(46, 43);
			this.cmbColumnChooser.Name = "cmbColumnChooser";
			this.cmbColumnChooser.Size = new System.Drawing.Size(202, 21);
			this.cmbColumnChooser.TabIndex = 21;
			// 
			// radRestoreUDSO
			// 
			this.radRestoreUDSO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radRestoreUDSO.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radRestoreUDSO.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radRestoreUDSO.Location = new System.Drawing.Point(26, 149);
			this.radRestoreUDSO.Name = "radRestoreUDSO";
			this.radRestoreUDSO.Size = new System.Drawing.Size(334, 34);
			this.radRestoreUDSO.TabIndex = 20;
			this.radRestoreUDSO.Text = "Restore the user-defined sort order as originally declared.";
			this.radRestoreUDSO.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// radImportUDSO
			// 
			this.radImportUDSO.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radImportUDSO.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radImportUDSO.Location = new System.Drawing.Point(26, 103);
			this.radImportUDSO.Name = "radImportUDSO";
			this.radImportUDSO.Size = new System.Drawing.Size(334, 34);
			this.radImportUDSO.TabIndex = 19;
			this.radImportUDSO.Text = "Import the user-defined sort order from {0}.";
			this.radImportUDSO.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// radColumnChooser
			// 
			this.radColumnChooser.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radColumnChooser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radColumnChooser.Location = new System.Drawing.Point(26, 13);
			this.radColumnChooser.Name = "radColumnChooser";
			this.radColumnChooser.Size = new System.Drawing.Size(334, 26);
			this.radColumnChooser.TabIndex = 18;
			this.radColumnChooser.Text = "Choose a column and sort order to apply default sort order.";
			this.radColumnChooser.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// ImportUDSOSortDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(406, 330);
			this.Name = "ImportUDSOSortDialogue";
			this.pnlContents.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			this.pnlSortDirection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
