using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Trace=TalraBex.Utils.Trace.Trace;
using DateTimeEditor = Infragistics.Win.DateTimeEditor;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// A one-row editing grid: each cell edit becomes a pending ControlChangedEventArgs, keyed by
	/// the edited property, and the control sizes itself to its header plus row 0.
	/// </summary>
	public class ActionListOverTimeEditorGrid : ActionListGrid
	{
		#region Attributes

		/// <summary>
		/// Temporary grid used only inside SetRowHeightFromSizingGrid to measure row height; it is
		/// null at all other times, and BindDataSource relies on that.
		/// </summary>
		private ActionListOverTimeEditorGrid mSizingGrid;

		/// <summary>
		/// Keyed by PropertyInfo, so a second edit of the same property replaces the earlier
		/// command instead of adding another.
		/// </summary>
		private Hashtable mValuesToUpdate;
		/// <summary>
		/// Static, so every instance shares one state object.
		/// </summary>
		private static GridControlState mState;
		/// <summary>
		/// Guards against recursion between mGrid_Resize and OnResize, since each sets the size the
		/// other reacts to.
		/// </summary>
		private bool mSuppressEvents;
		#endregion
		#region Constructors
		public ActionListOverTimeEditorGrid() : base(null, false)
		{
			mGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
			mGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
			mGrid.DisplayLayout.Override.AllowColMoving= Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			mGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
			// The grid is sized by hand rather than docked, so the control can follow the grid's
			// height and the grid can follow the control.
			mGrid.Size = mGrid.Parent.Size;
			mGrid.Dock = DockStyle.None;
			mGrid.Resize += new EventHandler(mGrid_Resize);
			mValuesToUpdate = new Hashtable();
		}
		#endregion

		#region Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//If it is dropping ...
			if(mGrid != null && mGrid.Rows != null)
			{
				//Iterate the Grid Rows
				foreach(UltraGridRow gridRow in mGrid.Rows)
				{
					// Iterate the cells within each row
					foreach (UltraGridCell cell in gridRow.Cells)
					{
						//If is a valid cell
						if(cell.EditorResolved != null && !cell.EditorResolved.Disposed)
						{
							//then 'dispose' of it
							cell.EditorResolved.Dispose();
							//and make it null;
							cell.Editor = null;
						}
					}
				}
			}
			//Then do the base Method
			base.Dispose(disposing);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Determines which control changed events are going to be made.
		/// </summary>
		public ControlChangedEventArgs[] GetUpdateCommand()
		{
			// Holds the stored commands that are ControlChangedEventArgs; other values are
			// skipped. The order follows the Hashtable, so it is not the order of the edits.
			ArrayList commands = new ArrayList();
			foreach (object command in mValuesToUpdate.Values)
			{
				if(command is ControlChangedEventArgs)
				{
					commands.Add((ControlChangedEventArgs)command);
				}
			}
			// Returns an empty array, not null, when nothing has been edited.
			return (ControlChangedEventArgs[])commands.ToArray(typeof(ControlChangedEventArgs));
		}
		#endregion

		#region Methods to reimplement OtherGridBase
		/// <summary>
		/// Static, so setting it on one grid changes it for every instance.
		/// </summary>
		public static GridControlState State
		{
			set { mState = value; }
			get { return mState; }
		}
		#endregion

		#region Other Methods
		/// <summary>
		/// Bind all the dataset data into the ultradatasource.
		/// </summary>
		public override void BindData(FilterableCollection xiData)
		{
			//Firstly, resize the control to be tall (so we can accomodate rows of any height).
			mGrid.Height = 10000;
			//Then set the rom sizing, so that the height of the rows is dinamically determined from the grid hight.
			mGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
			//Then reimplement the ControlState.
        	UpdateControlState(mControlState);
			//And bind the data to the grid.
			base.BindData(xiData);
			//Now we go and Size the row to its minimum.
			mGrid.Rows[0].PerformAutoSize();
			//Then refresh the grid, so the size change is noted.
			mGrid.Refresh();

			//Finally, the control's height is set to the height of its only row, plus the header.
			this.Height = HeaderHeight() + RowHeight(0);
		}
		/// <summary>
		/// Sets the height of a given row.
		/// </summary>
		/// <param name="xiIndex">Index of the row we want to set heigh for.</param>
		/// <param name="xiHeight">Height to set the sepcified row to.</param>
		public void SetRowHeight(int xiIndex, int xiHeight)
		{
			//If the required index falls within its collection ...
			if(xiIndex < mGrid.Rows.Count && xiIndex >=0)
			{
				//Set the row's height.
				mGrid.Rows[xiIndex].Height = xiHeight;
			}
		}
		#endregion

		#region Underlying Grid event handlers
		/// <summary>
		/// Lets the control follow the grid's size; the flag stops OnResize from resizing the grid
		/// again in response.
		/// </summary>
		private void mGrid_Resize(object sender, EventArgs e)
		{
			if(!mSuppressEvents)
			{
				mSuppressEvents = true;
				this.Size = mGrid.Size;
				mSuppressEvents = false;
			}
		}
		/// <summary>
		/// The grid is kept one pixel shorter than the control. Column widths are then reapplied,
		/// because a resize can change them.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			mSuppressEvents = true;
			base.OnResize (e);

			mGrid.Size = new Size(Width, Height- 1);
			mSuppressEvents = false;
			//Reimplement the control state ... to fix column widths.
			if(mControlState != null)
			{
				UpdateControlState(mControlState);
			}
		}
		#endregion

		#region Selection management
		/// <summary>
		/// Always empty: this grid exposes no selected rows.
		/// </summary>
		public override ArrayList SelectedRows
		{
			get
			{
				return new ArrayList();
			}
		}

		/// <summary>
		/// Intentionally empty, so selection changes from the base grid have no effect here.
		/// </summary>
		public override void UpdateSelection(object sender, GridBase.SelectionChangedArgs e)
		{
			//Selection is takece care of in derived class.
		}

		#endregion

		#region Overridable methods - Not actually overridden

		protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
		{
			//Make sure that no code that will not function in this type of grid is run.
		}
		/// <summary>
		/// Fixed values: this grid has no active column or row to report, and assignments are
		/// ignored.
		/// </summary>
		public override GridControlState.eColumnName ActiveColumn
		{
			get { return GridControlState.eColumnName.Blank; }
			set {}
		}
		public override int ActiveRowId
		{
			get { return 0; }
			set {}
		}

		#endregion

		#region Supports Create

		/// <summary>
		/// The grid never creates, accepts or adds objects; the members below all refuse or do
		/// nothing.
		/// </summary>
		public override bool GridSupportsCreate
		{
			get
			{
				// Can't create - has to use FilteredList (on top of an Explorer).
				return false;
			}
		}
		public override bool CanAcceptObject(ProjectDataObjectBase xiDataObject)
		{
			return false;
		}
		protected override bool CanAcceptAddItemAtPosition(Point xiPosition)
		{
			//Make sure that no code that will not function in this type of grid is run.
			return false;
		}

		#endregion

		#region CurrentSelection
		/// <summary>
		/// Always empty, so this grid never pushes a selection outward.
		/// </summary>
		public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
		{
			// Always empty - can't fire anothe control state / update needs going the other way.
			return new IProjectDataObjectBaseRO[0];
		}
		public override void FireAddCommand(IProjectDataObjectBaseRO xiObjectToAdd, IProjectDataObjectBaseRO xiRowSource, eComplexEventType xiComplexType, bool xiAddAbove)
		{
			// This grid can never have anything added.
		}

		#endregion

		#region Call external event handlers

		/// <summary>
		/// Cancels every column change except sizing, so columns cannot be moved.
		/// </summary>
		protected override void mGrid_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
		{
			//Only column sizing is allowed.
			if(e.PosChanged != PosChanged.Sized)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Sorting is always cancelled, which keeps the edited row at index 0.
		/// </summary>
		protected override void mGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			//Don't allow sorting.
			e.Cancel = true;
		}
		#endregion

		#region CellUpdates
		/// <summary>
		/// Turns each edit into a command stored in mValuesToUpdate. Plain columns build the
		/// command directly; contact and sub activity group go through UpdateContact or
		/// UpdateActivityGroup, and a command is kept only when exactly one update results.
		/// </summary>
		protected override void mDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
		{
			//Determine the column type
			GridControlState.eColumnName columnName = ColumnHelper.ColumnEnumFromString(e.Column.Key);
			//If in the column is NOT the responsible contact or sub activity group ... (where we only one a single cell)
			if(columnName != GridControlState.eColumnName.ResponsibleContact && columnName != GridControlState.eColumnName.SubActivityGroup)
			{
				//Then nay other column ...
				//Get the row that is all of date we need to update a column for.
				UltraDataRow dRow = e.Row;
				//Determine the IprojectObject of that row.
				IProjectDataObjectBaseRO obMain = dRow.Tag as IProjectDataObjectBaseRO;
				//Get the event that should have its referenced property updated.
				IProjectDataObjectBaseRO obAsp = ColumnHelper.CellValue(columnName, obMain, GridBaseColumnHelper.eCell.CellParent) as IProjectDataObjectBaseRO;
				//The property we want to update.
				PropertyInfo pi = ColumnHelper.ChildPropertyInfo(columnName);
				//The new value for the property.
				object	newValue = ColumnHelper.NewValue(columnName,e.NewValue);
				//Create a hastable to hold the command ...
				Hashtable data = new Hashtable();
				//Add the property,value pair.
				data.Add(pi, newValue);
				//If already there ...
				if(mValuesToUpdate.ContainsKey(pi))
				{
					//then update it.
					mValuesToUpdate[pi] = new ControlChangedEventArgs(obAsp, data);
				}
				else
				{
					//Add it to the stored commands list.
					mValuesToUpdate.Add(pi, new ControlChangedEventArgs(obAsp, data));
				}
				//If we are changing the event type ...
				if(columnName == GridControlState.eColumnName.Type)
				{
					//Go update the event status (which is on a drop down list) .. by determinign what its default is..
					EventStatus status = Event.DefaultEventStatusForEventType((eEventType)newValue);
					// Writing Status here raises this handler again, so the Status column also
					// gets its own stored command.
					mGrid.Rows[0].Cells[GridControlState.eColumnName.Status.ToString()].Value = status;
				}
			}
			else
			{
				//Everything is stored on one row rather than new rows - so it shoudl be set up to be onlt the one row.
				UltraDataRow dRow = e.Row;
				//Determine the IprojectObject of that row.
				IProjectDataObjectBaseRO obMain = dRow.Tag as IProjectDataObjectBaseRO;
				//Get the event that should have its referenced property updated.
				IProjectDataObjectBaseRO obAsp = ColumnHelper.CellValue(columnName, obMain, GridBaseColumnHelper.eCell.CellParent) as ProjectDataObjectBase;
				// A null contact stores nothing, and any earlier contact command is left in place.
				if(columnName == GridControlState.eColumnName.ResponsibleContact && e.NewValue != null)
				{
					//Clear out the updates to make*
					mUpdatesToMake.Clear();
					// The Hashtable key is this PropertyInfo, so it must be the same one that
					// GetUpdateCommand callers expect for the property.
					PropertyInfo pi = typeof(Event).GetProperty("ResponsibleContact");
					UpdateContact(obMain, obAsp, pi, e.NewValue.ToString());
					// Zero updates, or more than one, leave the stored commands unchanged.
					if (mUpdatesToMake.Count == 1)
					{
						if(mValuesToUpdate.ContainsKey(pi))
						{
							mValuesToUpdate[pi] = mUpdatesToMake[0];
						}
						else
						{
							//Add it to the stored commands list.
							mValuesToUpdate.Add(pi, mUpdatesToMake[0]);
						}
					}
				}
				else if(columnName == GridControlState.eColumnName.SubActivityGroup && e.NewValue is SubActivityGroup)
				{
					//determine whether the selected ActivityGroup was picked, or whether the string label of the ActivityGroup was entered.
					if(((ITalraBexCollectionBaseRO)Interface.Instance.CurrentProject.ActivityGroups).Contains(((SubActivityGroup)e.NewValue).ActivityGroup))
					{
						//If it was picked then we update the Event without needing to search the Project structure
						PropertyInfo pi = typeof(Event).GetProperty("SubActivityGroup");
						// The picked group already belongs to the current project, so it is stored
						// as it is.
						Hashtable data=new Hashtable();
						data.Add(pi, e.NewValue);

						//If already there ...
						if(mValuesToUpdate.ContainsKey(pi))
						{
							//then update it.
							mValuesToUpdate[pi] = new ControlChangedEventArgs(obAsp, data);
						}
						else
						{
							//Add it to the stored commands list.
							mValuesToUpdate.Add(pi, new ControlChangedEventArgs(obAsp, data));
						}
					}
					else
					{
						//If it was NOT picked then we use the #GetPooledObject
						mUpdatesToMake.Clear();
						// The typed title is resolved through UpdateActivityGroup, which fills
						// mUpdatesToMake.
						UpdateActivityGroup(obMain, obAsp, ((SubActivityGroup)e.NewValue).Title);
						if(mUpdatesToMake.Count == 1)
						{
							PropertyInfo pi = typeof(Event).GetProperty("SubActivityGroup");
							//If already there ...
							if(mValuesToUpdate.ContainsKey(pi))
							{
								//then update it.
								mValuesToUpdate[pi] =  mUpdatesToMake[0];
							}
							else
							{
								//Add it to the stored commands list.
								mValuesToUpdate.Add(pi,  mUpdatesToMake[0]);
							}

							//If we have updated the value of a Subactivity group through entry of a new value, then the edit loses
							//its focus, and the mainform ***and all its children***, must have there focus reactivated.
							ApplicationStateManager.Instance.MainForm.Focus();
							// Returns before the row height is recalculated, because the focus has
							// been moved to the main form.
							return;
						}
					}
				}
			}
			//Now we go recalculate the height of the row.
			SetRowHeightFromSizingGrid();
		}
		/// <summary>
		/// Builds a throwaway grid 100000 high with the same state and data, reads the natural
		/// height of its row 0, and applies that height here. It does nothing until both control
		/// state and data source exist.
		/// </summary>
		public void SetRowHeightFromSizingGrid()
		{
			//Only do this if the grid has a data control state, and there is a valid datasource.
			if(mControlState != null && mDataSource != null)
			{
				//-------Progenitor grid (blank grid, will do).------
				{
					// While mSizingGrid is non-null, this grid's own BindDataSource does nothing;
					// the binding below runs on the new grid, whose mSizingGrid is null.
					mSizingGrid = new ActionListOverTimeEditorGrid();
					mSizingGrid.Size = new Size(Width, 100000);
					mSizingGrid.UpdateControlState(mControlState);
					mSizingGrid.BindDataSource(mDataSource);
					// Read from the tall temporary grid so the height is not limited by this
					// grid's current height.
					int rowHeight = mSizingGrid.RowHeight(0);
					//Resize the grid to be height of header + one row.
					mGrid.Height = HeaderHeight() + rowHeight;
					//Now that we have sized the progenitor, capture the height of its one row and release the resources.
					SetRowHeight(0, rowHeight);
					// The data source is detached before Dispose, so the shared source outlives
					// the temporary grid.
					mSizingGrid.ReleaseDataSource();
					mSizingGrid.Dispose();
					mSizingGrid=null;
				}
			}
		}
		/// <summary>
		/// Intentionally does nothing, so the base handling of cell updating is skipped for this
		/// grid.
		/// </summary>
		protected override void mDataSource_CellDataUpdating(object sender, CellDataUpdatingEventArgs e)
		{
			return;
		}

		/// <summary>
		/// Before the Status cell activates, its list is refilled to match the event type in row 0.
		/// </summary>
		protected override void mGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
		{
			if (e.Cell.Column.Key == GridControlState.eColumnName.Status.ToString())
			{
				//Get the event type, which will determine the status list we should list.
				eEventType eventType = (eEventType)mGrid.Rows[0].Cells[GridControlState.eColumnName.Type.ToString()].Value;
				// Any other editor type leaves the list unchanged.
				StatusComboEditor cell = e.Cell.Column.EditorControl as StatusComboEditor;

				if (cell != null)
				{
					switch (eventType)
					{
						case eEventType.Milestone:
							cell.PopulateComboByObjectType(eDataModelItemType.EventMilestone);
							break;
						case eEventType.Meeting:
							cell.PopulateComboByObjectType(eDataModelItemType.EventMeeting);
							break;
						case eEventType.Appointment:
							cell.PopulateComboByObjectType(eDataModelItemType.EventAppointment);
							break;
						// Other event types leave the list as it is.
						default:
							return;
					}
				}
			}
		}

		protected override void mGrid_BeforeRowFilterDropDown(object sender, BeforeRowFilterDropDownEventArgs e)
		{
		}
		#endregion
		#region Cancel uncuttable events

		/// <summary>
		/// The single row can never be deleted.
		/// </summary>
		protected override void mGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
		{			
			e.Cancel = true;
		}
		#endregion

		#region Underlying Grid Reference Access
		/// <summary>
		/// This method is being specifically implemented so that
		/// users can explicitly end edit mode for a cell that is in an editing state. This is
		/// necessary when more than one cell/control is vying for focus - because it is
		/// not known beforehand in what order the mouse will 'land' on its target.
		/// If a point is not specified within the grid - nothing will happen.
		/// <b>Note: Date controls will NOT end edit unless the dropdown is closed.</b>
		/// </summary>
		public bool ExitEditMode()
		{
			// Returns false only when a date editor's dropdown is open; in that case the cell
			// stays in edit mode.
			bool isSafeToExit = true;
			//If grid exists and is not empty and there is an active cell with an editor resolved ..
			if (mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
			{
				//If the cell's TableName is one of the date controls, AND the drop-down is 'visible' then don't exit.
				if ( mGrid.ActiveCell.EditorResolved is DateTimeEditor && mGrid.ActiveCell.EditorResolved.IsDroppedDown)
				{
					isSafeToExit = false;
				}
				else
				{
					// Ends the edit and keeps the value typed so far.
					mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
				}
			}
			return isSafeToExit;
		}
		#endregion

		#region DataSource methods
		/// <summary>
		/// Bind hte datasource specified to the grid
		/// </summary>
		/// <param name="xiSource">DataSource to bind to grid.</param>
		private void BindDataSource(UltraDataSource xiSource)
		{
			//If no 'sizing' grid currently exists
			if(mSizingGrid == null)
			{
				// Binding happens only while no sizing grid is in use, so within
				// SetRowHeightFromSizingGrid only the temporary grid binds.
				mGrid.DataSource = xiSource;
				mGrid.Refresh();
			}
		}
		/// <summary>
		/// Used to remove the datasource from the grid.
		/// </summary>
		private void ReleaseDataSource()
		{
			//If the grid has been initialised ...
			if(mGrid != null)
			{
				//Set the datasource to 'nulll'
				mGrid.DataSource = null;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Empty static constructor.
		/// </summary>
		static ActionListOverTimeEditorGrid()
		{
		}
		#endregion
	}
}
