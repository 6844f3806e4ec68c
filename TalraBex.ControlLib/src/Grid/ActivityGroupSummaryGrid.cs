/*
 * Shows the project's activity groups in an editable grid and turns grid gestures into data-model
 * change requests. Selection is shared by every instance through a static list and a static event.
 * Callers fill the list with AddSelectedRow, RemoveSelectedRow and ClearSelectedRows, then
 * FireRowUpdateRequired makes each subscribed grid re-mark its own rows from that list in
 * UpdateSelection. Edits leave as ControlChangedEventArgs, either queued in mUpdatesToMake before
 * CommitChanges is called or raised at once through FireOnControlChanged. The project-process
 * activity group cannot be deleted and its colour menu entry is disabled, and member-activity rows
 * cannot have their title or dates edited.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ILOG.Views;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinSpellChecker;
using Infragistics.Win.Misc;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.Common;
using TalraBex.Common.MessageBox;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using DateTimeEditor = TalraBex.ControlLib.Grid.Editors.DateTimeEditor;
using TalraBex.DataModel.Collections.ReadOnly;
using Infragistics.Win.UltraWinDataSource;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// Summary description for ActivityGroupSummaryGrid.
	/// </summary>
	public class ActivityGroupSummaryGrid : GridBase
	{
		//EVENT
		public delegate void SelectionChangedHandler(object sender, SelectionChangedArgs e);

		// INSTANCE MEMBERS
		private bool mUpdatingSelection = false; 

		// STATIC MEMBERS
		static protected ArrayList mSelectedRows = new ArrayList();
		/// <summary>
		/// Backing store for ActivateCell; because it is static, the flag is shared by every
		/// instance rather than held per grid.
		/// </summary>
		static protected bool mActivateCell = false;
		/// <summary>
		/// Raised by FireRowUpdateRequired. Each non-pagination instance adds its UpdateSelection
		/// here in the constructor and removes it in Dispose, so one call re-syncs every live grid.
		/// </summary>
		private static event SelectionChangedHandler mOnSelectionChanged;
		/// <summary>
		/// Created lazily by the ColumnHelper getter and then reused by all instances.
		/// </summary>
		protected static GridBaseColumnHelper mColumnHelper;
		/// <summary>
		/// Static, so ActiveColumn and ActiveRowId read and write one value shared by every
		/// instance of this grid.
		/// </summary>
		protected static GridControlState.eColumnName mActiveColumn;
		protected static int mActiveRowId;
		/// <summary>
		/// Raised by OnStoredCellActivateRequired. ConnectCellActivateEvents subscribes
		/// non-pagination grids, and TidyUp and Dispose unsubscribe them.
		/// </summary>
		private static event EventHandler mStoredCellActivateRequired;
		/// <summary>
		/// Orders selected items by their ActivityGroupSummaryCurrentUDSO value, which is the order
		/// SelectedRows returns them in.
		/// </summary>
		private class ActivityGroupSummaryUDSOComparer : IComparer
		{
			public ActivityGroupSummaryUDSOComparer(){}

			public int Compare(object x, object y)
			{
				// A null argument also fails the is-test, so nulls and any item that is not an
				// ActivityGroup raise ArgumentException rather than being ordered.
				if (!(x is ActivityGroup) || !(y is ActivityGroup) || x == null || y == null)
				{
					throw new ArgumentException("ActivityGroupSummaryUDSOComparer supplied with a non-ActivityGroup object");
				}
				IActivityGroupRO oneSI = x as IActivityGroupRO;
				IActivityGroupRO otherSI = y as IActivityGroupRO;
				
				// Delegates to CompareTo on the UDSO values: a negative result puts x first, zero
				// leaves them tied, and a positive result puts y first.
				return (oneSI.ActivityGroupSummaryCurrentUDSO.CompareTo(otherSI.ActivityGroupSummaryCurrentUDSO));
			}
		}


		public ActivityGroupSummaryGrid(TalraBexComplexControlBase.FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid)
			:base(xiFormatDialogue, xiPaginationGrid)
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.ActivityGroupSummaryGrid()");

			//Connect to the double click event to take us to other items.
			mGrid.DoubleClickRow += new DoubleClickRowEventHandler(mGrid_DoubleClickRow);
			mGrid.DoubleClickCell +=new DoubleClickCellEventHandler(mGrid_DoubleClickCell);
			mGrid.BeforeCellListDropDown += new CancelableCellEventHandler(mGrid_BeforeCellListDropDown);


			mGrid.MouseDown += new MouseEventHandler(mGrid_MouseDown);

			mGrid.BeforeEnterEditMode+=new CancelEventHandler(mGrid_BeforeEnterEditMode);

			// Pagination grids skip this subscription, so FireRowUpdateRequired never changes
			// their row selection.
			if (!xiPaginationGrid)
			{
				mOnSelectionChanged += UpdateSelection;
			}

			Trace.Write(eTraceLevel.FUNCTION, "Exit: ActivityGroupSummaryGrid.ActivityGroupSummaryGrid()");
		}

		protected override void RefreshAppearance()
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ctivityGroupSummaryGrid.RefreshAppearance()");
			base.RefreshAppearance();
			Trace.Write(eTraceLevel.FUNCTION, "Exit: ctivityGroupSummaryGrid.RefreshAppearance()");
		}

		/// <summary>
		/// Marks activity groups Completed: the active cell's row if a cell is active, otherwise
		/// every selected row, queuing one status change per item. If a cell is active on a row
		/// whose Tag is not an activity group, nothing is queued even when other rows are selected,
		/// but CommitChanges still runs.
		/// </summary>
		protected override void CompleteItem()
		{

			Trace.Write(eTraceLevel.FUNCTION, "Entry: ctivityGroupSummaryGrid.CompleteItem()");

			ArrayList updatersToMake=new ArrayList();
			
			// If a cell is active then mark its row.
			// Else mark all of the selected rows.
			if(mGrid.ActiveCell != null)
			{
				// Grid rows are bound to UltraDataRow objects whose Tag holds the data-model item;
				// rows without such a Tag are skipped.
				UltraDataRow itemRowActivated = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
				if(itemRowActivated != null && itemRowActivated.Tag is IActivityGroupRO)
				{
					updatersToMake.Add(itemRowActivated.Tag);
				}
			}
			else
			{
				// Get an array of all the selected rows..
				SelectedRowsCollection selRows = mGrid.Selected.Rows;
				IEnumerator selRowsEnumerator = selRows.GetEnumerator();
				while (selRowsEnumerator.MoveNext())
				{
					UltraGridRow ugr = (UltraGridRow)selRowsEnumerator.Current;
					if (ugr.ListObject is UltraDataRow && ((UltraDataRow)ugr.ListObject).Tag is IActivityGroupRO)
					{
						updatersToMake.Add(((UltraDataRow)ugr.ListObject).Tag);
					}
				} 
			}

			//Now, create an array of status changes.
			ArrayList changesToMake=new ArrayList();
			// For example, three selected activity groups give three ControlChangedEventArgs, each
			// holding a one-entry table that maps the Status property to eStatus.Completed.
			foreach(IActivityGroupRO activity in updatersToMake)
			{
				//Dictionary containing all changes to be made.
				Hashtable changesDictionary = new Hashtable();

				//Change the Activity's Complete attribute instead of setting a flag in UDSO.
				changesDictionary.Add(typeof(ActivityGroup).GetProperty("Status"), eStatus.Completed);
				
				//Create new control changed event arg.  We are supplying the item, not propertyDescriptor so value doesnt matter.
				ControlChangedEventArgs newArg=new ControlChangedEventArgs(activity as IProjectDataObjectBaseRO, changesDictionary);
				changesToMake.Add(newArg);
			}
		

			// The queued arguments go into the inherited mUpdatesToMake list before CommitChanges
			// is called below.
			mUpdatesToMake.AddRange(changesToMake);

			// If this grid has focus then oust the current edit
			// This is so that Reset is called on the dropdown.
			if(mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
			{
				mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
			}
			
			CommitChanges(eCutCopyPaste.NoOperation);

			Trace.Write(eTraceLevel.FUNCTION, "Exit: ctivityGroupSummaryGrid.CompleteItem()");
		}


		#region PROPERTIES


		/// <summary>
		/// Reads and writes the static mActiveColumn, so setting it on one instance changes it for
		/// all of them.
		/// </summary>
		public override GridControlState.eColumnName ActiveColumn
		{
			get
			{
				Trace.Write(eTraceLevel.PROPERTY, "Get the property ActiveColumn");
				return mActiveColumn;
			}

			set
			{
				Trace.Write(eTraceLevel.PROPERTY_SET, "Set the property ActiveColumn");				
				mActiveColumn = value;
			}
		}

		/// <summary>
		/// Gets or sets ActivityGroup.Id.
		/// </summary>
		public override int ActiveRowId
		{
			get
			{
				Trace.Write(eTraceLevel.FUNCTION, "Get the property ActiveRowId");				
				return mActiveRowId;
			}

			set
			{
				Trace.Write(eTraceLevel.PROPERTY_SET, "Set the property ActiveRowId");
				// Stores into the static field, so every instance sees the new value.
				mActiveRowId = value;
			}
		}

		/// <summary>
		/// Sorts the shared static list in place on every read, then returns a read-only wrapper
		/// over that list rather than a copy. Later AddSelectedRow or RemoveSelectedRow calls
		/// therefore show through the returned list, and an item that is not an ActivityGroup can
		/// make the sort throw.
		/// </summary>
		public override ArrayList SelectedRows
		{
			get
			{
				// Sort the array before returning
				mSelectedRows.Sort(new ActivityGroupSummaryUDSOComparer());
				ArrayList arrRet = ArrayList.ReadOnly(mSelectedRows);
				return arrRet;
			}
		}

		#endregion



		#region METHODS

		/// <summary>
		/// Adds an item to the shared selection and creates the list if it is null. Contains uses
		/// Equals, so an item already present is not added twice. The grids' row marks change only
		/// when FireRowUpdateRequired runs.
		/// </summary>
		public override void AddSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
			if (mSelectedRows == null)
			{
				mSelectedRows = new ArrayList();
			}

			if (!mSelectedRows.Contains(xiItem))		// ensure uniqueness
			{
				mSelectedRows.Add(xiItem);
			}
		}

		/// <summary>
		/// Removing an item that is not in the list does nothing; a null list is replaced by an
		/// empty one and the method returns.
		/// </summary>
		public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
			if (mSelectedRows == null)
			{
				mSelectedRows = new ArrayList();
				return;
			}

			mSelectedRows.Remove(xiItem);
		}

		/// <summary>
		/// Empties the selection for every grid instance at once, because the list is static.
		/// </summary>
		public override void ClearSelectedRows()
		{
			if (mSelectedRows == null)
			{
				mSelectedRows = new ArrayList();
				return;
			}

			mSelectedRows.Clear();
		}

		/// <summary>
		/// Makes this grid's row selection mirror the shared list. Every matching row is selected,
		/// every other row is deselected, and the first match in mGrid.Rows order becomes the
		/// active, focused row. For example, with A and C in the list and rows A, B and C, row A
		/// becomes active, A and C are selected and B is cleared. If nothing matches, no row is
		/// made active and all rows are deselected.
		/// </summary>
		public override void UpdateSelection(object sender, SelectionChangedArgs e)
		{
			// Stays true for the whole loop, so code reacting to the row.Selected changes below
			// can check UpdatingSelection.
			mUpdatingSelection = true;

			bool firstRow = true;

			if (mGrid != null && mGrid.Rows != null)
			{
				// Loop through all of the rows.
				foreach (UltraGridRow aRow in mGrid.Rows)
				{
					// Finds each row's item through the data-source row the grid row is bound to,
					// so sorting the grid does not change which item a row maps to.
					if (SelectedRows.Contains(mDataSource.Rows[aRow.ListIndex].Tag))
					{
						// The first selected row makes the scroll request
						if (firstRow)
						{
							firstRow = false;

							mGrid.ActiveRow = aRow;

							// Focus this grid.
							mGrid.Focus();

							if (e.RequestScroll)
							{
								// The row may have no UI element yet; in that case the scroll
								// request carries Rectangle.Empty.
								UIElement uiElement = mGrid.ActiveRow.GetUIElement();
								Rectangle activeRowBounds = Rectangle.Empty;
								if (uiElement != null)
								{
									activeRowBounds = uiElement.Rect;
								}
								// Raised only for the first match, and only when the caller asked
								// for a scroll.
								OnScrollControlIntoViewRequested(new ScrollControlIntoViewArgs(activeRowBounds));
							}
						}

						aRow.Selected = true;
					}
					else
					{
						aRow.Selected = false;
					}					
				} // end foreach
			} // end if

			mUpdatingSelection = false;
		}

		/// <summary>
		/// True only while UpdateSelection is running on this instance.
		/// </summary>
		public override bool UpdatingSelection
		{
			get
			{
				return mUpdatingSelection; 
			}
		}

		/// <summary>
		/// Raises the static event with a null sender. Calling it on any one instance therefore
		/// makes every subscribed grid run UpdateSelection with the given scroll flag.
		/// </summary>
		public override void FireRowUpdateRequired(bool xiRequestScroll)
		{
			if (mOnSelectionChanged != null)
			{
				mOnSelectionChanged(null, new SelectionChangedArgs(xiRequestScroll));
			}
		}

		/// <summary>
		/// Lets outside code join the same static event the grids use, so its handlers also run on
		/// each FireRowUpdateRequired.
		/// </summary>
		public static event SelectionChangedHandler OnSelectionChanged
		{
			add
			{
				mOnSelectionChanged += value;
			}
			remove
			{
				mOnSelectionChanged -= value;
			}
		}


		protected override void SetActiveControlType()
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.SetActiveControlType()");

			// Records this grid type as the application's active control; the ControlType property
			// returns the same value.
			ApplicationStateManager.Instance.ActiveControl = eControlType.ActivityGroupSummaryGrid;

			Trace.Write(eTraceLevel.FUNCTION, "Exit: ActivityGroupSummaryGrid.SetActiveControlType()");

		}

		protected override void SetControlAccepts()
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.SetControlAccepts()");

			// The flags are combined with bitwise OR, so both activity groups and project
			// processes are accepted.
			ApplicationStateManager.Instance.ControlAccepts =  eDataModelItemType.ActivityGroup | eDataModelItemType.ProjectProcess;

			Trace.Write(eTraceLevel.FUNCTION, "Exit: ActivityGroupSummaryGrid.SetControlAccepts()");
		}

		/// <summary>
		/// Overrides the ControlType property on the base class to fix to the appropriate type.
		/// </summary>
		public override eControlType ControlType
		{
			get
			{
				Trace.Write(eTraceLevel.PROPERTY, "Get the property ControlType");
				return eControlType.ActivityGroupSummaryGrid;
			}
		}

		/// <summary>
		/// Retrieves a reference to an object that allows queries on the control.
		/// Each control type should have one ColumnHelper object instance that is static to 
		/// the class regardless of the amount of instances of the class.
		/// </summary>
		public override GridBaseColumnHelper ColumnHelper
		{
			get
			{
				Trace.Write(eTraceLevel.PROPERTY, "Get the property ColumnHelper");

				// Created on the first read and then shared by every instance through the static
				// field.
				if(mColumnHelper == null)
				{
					mColumnHelper = new ActivityGroupSummaryColumnHelper();
				}

				return mColumnHelper;
			}
		}

		/// <summary>
		/// Returns the type of bullet in the active cell.
		/// </summary>
		public eBulletType ActiveBulletType
		{
			get
			{
				// Only a bullet-collection editor in the active cell yields a bullet type. With
				// any other editor, no active cell or no grid, the result is Undefined.
				if(mGrid != null && mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved is BulletCollectionEditor)
				{
					// Maps the column key to its enum; columns outside these five fall through to
					// Undefined.
					switch(ColumnHelper.ColumnEnumFromString(mGrid.ActiveCell.Column.Key))
					{
						case GridControlState.eColumnName.Risks:
							return eBulletType.Risks;

						case GridControlState.eColumnName.KeyDeliverables:
							return eBulletType.KeyDeliverables;

						case GridControlState.eColumnName.ExitCriteria:
							return eBulletType.ExitCriteria;

						case GridControlState.eColumnName.PreRequisites:
							return eBulletType.PreRequisites;

						case GridControlState.eColumnName.Safety:
							return eBulletType.Safety;
					}
				}
				return eBulletType.Undefined;
			}
		}


		/// <summary>
		/// Reads and writes the static mActivateCell, so all instances share the flag.
		/// </summary>
		protected override bool ActivateCell
		{
			get{return mActivateCell;}
			set{mActivateCell = value;}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Base disposal runs first. Then the grid, font, appearance and data source are
			// disposed, and the last three are set to null.
			base.Dispose(disposing);
			if(mGrid != null)
			{
				mGrid.Dispose();
			}
			if(mControlFont != null)
			{
				mControlFont.Dispose();
				mControlFont=null;
			}
			if(mAppearance!=null)
			{
				mAppearance.Dispose();
				mAppearance=null;
			}
			if(mDataSource!=null)
			{
				mDataSource.Dispose();
				mDataSource=null;
			}

			// Both handlers sit in static events, which would otherwise keep this disposed
			// instance reachable and still called. Removing with a new delegate works because
			// delegates to the same method on the same target compare equal.
			mStoredCellActivateRequired-=new EventHandler(GridBase_StoredCellActivateRequired);
			mOnSelectionChanged -= UpdateSelection;

		}


		/// <summary>
		/// Builds the right-click menu for a screen point after adjusting the grid's selection.
		/// Which items appear depends on what lies under the point: the go-to and merge entries
		/// only for an activity group, and the export entry for any data object. The colour entry
		/// is disabled for the project's project-process group, and base-class items come last.
		/// </summary>
		public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.GetContextMenuItemsFromPosition()");

			// The incoming point is in screen coordinates, while hit-testing needs grid client
			// coordinates.
			Point localPoint = mGrid.PointToClient(xiPosition);

			ArrayList resultsArray = new ArrayList();

			IProjectDataObjectBaseRO projectDataObject = GetRowSourceFromCoords(localPoint.X, localPoint.Y);

			//if the user is right clicking on an unselected item, it deselects all other items and selects the item they are right clicking on.
			UltraGridRow row = GetRowFromCoords(localPoint.X, localPoint.Y);

			// Right-clicking a row that is already selected keeps a multi-row selection.
			// Right-clicking an unselected row first clears every selected cell, column and row,
			// so only that row stays selected.
			if(row != null && !row.Selected)
			{
				mGrid.Selected.Cells.Clear();
				mGrid.Selected.Columns.Clear();
				mGrid.Selected.Rows.Clear();
			}

			if(row != null)
			{
				row.Selected = true;
			}

			resultsArray.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
			
			resultsArray.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuSort", eMenuEnabledType.DependsOnState));

			// The sort entries are always enabled, unlike the state-dependent entries above.
			resultsArray.Add(new ContextMenuItem("ContextMenuSortAZIdentifier", eMenuEnabledType.True));

			resultsArray.Add(new ContextMenuItem("ContextMenuSortZAIdentifier", eMenuEnabledType.True));

			resultsArray.Add(new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuAddActivityGroup", eMenuEnabledType.True));

			if(projectDataObject != null)
			{
			
				if(projectDataObject is IActivityGroupRO)
				{
					resultsArray.Add(new ContextMenuItem("ContextMenuGoToAGDIdentifier", eMenuEnabledType.True));

					resultsArray.Add(new ContextMenuItem("ContextMenuMergeAGsIdentifier", eMenuEnabledType.True));
				}

				resultsArray.Add(new ContextMenuItem("ContextMenuOutlookExportAGIdentifier", eMenuEnabledType.True));
			}

			resultsArray.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));

			resultsArray.Add(new ContextMenuItem("ContextMenuHide", eMenuEnabledType.DependsOnState));

			resultsArray.Add(new ContextMenuItem("ContextMenuUnhide", eMenuEnabledType.DependsOnState));

			if (projectDataObject != null && projectDataObject is IActivityGroupRO)
			{
				ContextMenuItem colourActivityGroupItem = new ContextMenuItem("ContextMenuColourActivityGroup", eMenuEnabledType.True);

				// This is a reference comparison, so only the project's PPActivityGroup instance
				// itself disables colouring.
				if((IActivityGroupRO) projectDataObject == TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup)
				{
					colourActivityGroupItem.MenuEnabledType = eMenuEnabledType.False;
				}

				resultsArray.Add(colourActivityGroupItem);
			}									

			Trace.Write(eTraceLevel.FUNCTION, "Exit : ActivityGroupSummaryGrid.GetContextMenuItemsFromPosition()");

			resultsArray.AddRange(base.GetContextMenuItemsFromPosition(xiPosition));
			return (ContextMenuItem[]) resultsArray.ToArray(typeof(ContextMenuItem));
		}

		/// <summary>
		/// Converts the screen point to grid client coordinates before looking up the data object
		/// of the row there.
		/// </summary>
		public override IProjectDataObjectBaseRO DataObjectAtPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.DataObjectAtPosition()");

			Point localPoint = mGrid.PointToClient(xiPosition);			

			Trace.Write(eTraceLevel.FUNCTION,"Exit : ActivityGroupSummaryGrid.DataObjectAtPosition()");
			return GetRowSourceFromCoords(localPoint.X, localPoint.Y);
		}

		/// <summary>
		/// If the selection includes the project-process group, nothing is deleted, not even the
		/// other selected items. A suppressible information box is shown instead, and
		/// xiShowDialogue is ignored.
		/// </summary>
		public override void DeleteSelection(bool xiShowDialogue)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.DeleteSelection()");

			if(SelectionContainsProjectProcess())
			{
				string captionString = StringCache.Instance.GetString("MessageBoxDeleteProjectProcessCaptionTag");
				string textString = StringCache.Instance.GetString("MessageBoxDeleteProjectProcessTextTag");
				string identifier = "Information";
				SuppressibleMessageBox suppressableMB = new SuppressibleMessageBox(captionString, textString,
					MessageBoxButtons.OK, new DialogResult[] {DialogResult.OK}, 
					DialogResult.OK, identifier);
				suppressableMB.Show();
			}
			else
			{
				base.DeleteSelection(xiShowDialogue);
			}

			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.DeleteSelection()");
		}

		/// <summary>
		/// Opens the description view for an activity group when its Title cell is double-clicked
		/// with the left button.
		/// </summary>
		protected void mGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.mGrid_DoubleClickCell()");

			if(mLastButtonPressed==MouseButtons.Left)
			{
				// Reset to None, so if both double-click handlers fire for the same click,
				// whichever runs first consumes the press and the other does nothing.
				mLastButtonPressed=MouseButtons.None;
				
				if (e.Cell.Column.Key == GridControlState.eColumnName.Title.ToString())
				{
					// The explicit cast requires the row to be bound to an UltraDataRow; rows
					// whose Tag is not an ActivityGroup are ignored.
					ActivityGroup asDouble = ((UltraDataRow) e.Cell.Row.ListObject).Tag as ActivityGroup;

					if (asDouble != null)
					{
						FireOnViewChangeRequested(this, new ViewChangeEventArgs(eViewType.EventDescription, asDouble));
					}
				}
			}
			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.mGrid_DoubleClickCell()");
		}

		/// <summary>
		/// Cancels the whole row deletion when the selection includes the project-process group,
		/// showing the same box as DeleteSelection; otherwise the base handler decides.
		/// </summary>
		protected override void mGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.mGrid_BeforeRowsDeleted()");

			if(SelectionContainsProjectProcess())
			{
				string captionString = StringCache.Instance.GetString("MessageBoxDeleteProjectProcessCaptionTag");
				string textString = StringCache.Instance.GetString("MessageBoxDeleteProjectProcessTextTag");
				string identifier = "Information";
				SuppressibleMessageBox suppressableMB = new SuppressibleMessageBox(captionString, textString,
					MessageBoxButtons.OK, new DialogResult[] {DialogResult.OK}, 
					DialogResult.OK, identifier);
				suppressableMB.Show();
				e.Cancel = true;
			}
			else
			{
				base.mGrid_BeforeRowsDeleted(sender, e);
			}

			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.mGrid_BeforeRowsDeleted()");
		}

		/// <summary>
		/// Returns true if the current selection holds the project process activity group.
		/// </summary>
		protected bool SelectionContainsProjectProcess()
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.SelectionContainsProjectProcess()");

			bool containsProjectProcess = false;

			// Stops at the first match. The object casts make both sides compare by reference
			// rather than through any == overload.
			foreach (IProjectDataObjectBaseRO selectedItem in CurrentSelection(false))
			{
				if ((object)selectedItem == (object)TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup)
				{
					containsProjectProcess = true;
					break;
				}
			}

			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.SelectionContainsProjectProcess()");
			return containsProjectProcess;
		}

		/// <summary>
		/// Switch to the description view for the double-clicked activity group.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void mGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummaryGrid.mGrid_DoubleClickCell()");

			if(mLastButtonPressed==MouseButtons.Left)
			{
				mLastButtonPressed=MouseButtons.None;

				// Only double-clicks on the row selector navigate; double-clicks elsewhere in the
				// row are left to the cell handler.
				if (e.RowArea == RowArea.RowSelectorArea)
				{
					ActivityGroup asDouble = ((UltraDataRow) e.Row.ListObject).Tag as ActivityGroup;

					if (asDouble != null)
					{
						FireOnViewChangeRequested(this, new ViewChangeEventArgs(eViewType.EventDescription, asDouble));
					}

					Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.mGrid_DoubleClickCell()");
				}
			}
		}

		/// <summary>
		/// Method called when the grid is getting initialized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void mGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// The base runs first. Then, if the Status column's editor control is a
			// StatusComboEditor, its list is filled with the statuses for activity groups.
			base.mGrid_InitializeLayout(sender, e);

			UltraGridColumn statusColumn = mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Status.ToString()];

			if (statusColumn != null)
			{
				StatusComboEditor statusCombo = statusColumn.EditorControl as StatusComboEditor;

				if (statusCombo != null)
				{
					statusCombo.PopulateComboByObjectType(eDataModelItemType.ActivityGroup);
				}
			}
		}

		/// <summary>
		/// Supplies SubActivityGroup as this grid's command type.
		/// </summary>
		protected override Type CreateCommandType()
		{
			return typeof(SubActivityGroup);
		}

        /// <summary>
        /// Scans every activity group in the current project for the largest Id. With no groups, or
        /// only Ids of zero or below, it returns 0; for example, Ids 3, 7 and 5 give 7.
        /// </summary>
        protected override int GetMaxRowId()
        {
            int maxId = 0;

            foreach (ActivityGroup currentAG in Interface.Instance.CurrentProject.ActivityGroups)
            {
                if (currentAG.Id > maxId)
                {
                    maxId = currentAG.Id;
                }
            }

            return maxId;
        }


		
		/// <summary>
		/// After the base binds the data, the Status column gets an EventStatusSortComparer unless
		/// it already has one, so rebinding does not replace it. Any exception in that step is
		/// swallowed.
		/// </summary>
		public override void BindData(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.FUNCTION,"Entry: ActivityGroupSummary.BindData()");
			base.BindData(xiData);

			if(mGrid.DisplayLayout.Bands[0] != null && mGrid.DisplayLayout.Bands[0].Columns.Count > 0)
			{	
				try
				{
					UltraGridColumn ugColumn = 
						mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.Status.ToString()];
					if(ugColumn != null && !(ugColumn.SortComparer is EventStatusSortComparer))
					{
						ugColumn.SortComparer = new EventStatusSortComparer();
					}
				}
				catch
				{
					
				}
			}

            // Routes leaving edit mode in the ProjectProcessTaskPercentComplete column through
            // PercentageEditor_BeforeExitEditMode.
            mGrid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ProjectProcessTaskPercentComplete.ToString()].Editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(PercentageEditor_BeforeExitEditMode);
			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummary.BindData()");

		}

		/// <summary>
		/// Gathers every editable piece of text in the grid for later use by SetText. A single
		/// bullet or a plain string is identified by its cell, while each bullet of a collection is
		/// identified by a Pair of the cell and the bullet. Cells holding any other value type are
		/// skipped.
		/// </summary>
		public override EditableText[] GetText()
		{
			ArrayList theText = new ArrayList();

			foreach(UltraGridRow row in mGrid.Rows)
			{
				foreach(UltraGridCell cell in row.Cells)
				{
					//If the correct type: build up an EditableText object and add to the array
					//Member Activity titles are not editable
					if (cell.Value is IBulletRO)
					{
						EditableText et = new EditableText(((IBulletRO)cell.Value).Text, cell); 
						theText.Add(et);
					}

						//If we have a collection, add a new EditableText object for each bullet
					else if (cell.Value is IBulletCollectionRO)
					{
						foreach (IBulletRO bullet in (IBulletCollectionRO)cell.Value)
						{
							theText.Add(new EditableText(bullet.Text, new Pair(cell, bullet)));
						}
					}

					else if (cell.Value is string)
					{
						IActivityGroupRO ag = GetDataObjectFromRowIndex(cell.Row.Index) as IActivityGroupRO;

						// Titles of member activities are left out, matching the edit-mode block
						// on those cells. Other string cells, and rows with no activity group, are
						// included.
						if (ag == null || cell.Column.PropertyDescriptor.Name != "ActivityGroupTitle" || ag.Type != eActivityGroupType.MemberActivity)
						{
							theText.Add(new EditableText((string)cell.Value, cell));
						}
					}
				}
			}

			// Copies the items into a typed array; an empty grid gives an empty array.
			EditableText[] retVals = new EditableText[theText.Count];
			theText.CopyTo(retVals);
			return retVals;
		}

		/// <summary>
		/// Applies replacement text by the identifier GetText stored. A cell holding a Bullet, or a
		/// Pair whose second item is a Bullet, changes that bullet's Text; otherwise a string cell
		/// changes the matching property of the row's object. Either way one change event is
		/// raised, wrapped in batch start and end events when xiExecuteAsBatch is true.
		/// </summary>
		public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
		{
			UltraGridCell cell = xiTextToSet.Identifier as UltraGridCell;
			Pair bulletPair = xiTextToSet.Identifier as Pair;
			Bullet bullet = null;

			if(cell != null)
			{
				bullet = cell.Value as Bullet;
			}
			else if(bulletPair != null)
			{
				bullet = bulletPair.Second as Bullet;
			}

			if(bullet != null)
			{
				// The batch start carries the ReplaceTextUndoTag string, so the change is grouped
				// under that batch.
				if (xiExecuteAsBatch)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
				}
				FireOnControlChanged(this, new ControlChangedEventArgs(bullet, typeof(Bullet).GetProperty("Text"), xiTextToSet.Text));
				if (xiExecuteAsBatch)
				{
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}


			}
			else if (cell != null && cell.Value is string)
			{
				IProjectDataObjectBaseRO o = GetDataObjectFromRowIndex(cell.Row.Index);

				if (o != null)
				{
					UltraGridColumn col = (cell.Column);

					string propName = (col.PropertyDescriptor.Name);

					Type objType = (o.GetType());

					// The grid names the title column ActivityGroupTitle, so the name is mapped to
					// Title before reflection looks it up on the object's type.
					if (propName == "ActivityGroupTitle")
					{
						propName = "Title";
					}

					PropertyInfo colPropInfo = objType.GetProperty(propName);

					if (xiExecuteAsBatch)
					{
						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
					}
					FireOnControlChanged(this, new ControlChangedEventArgs(o, colPropInfo, xiTextToSet.Text));
					if (xiExecuteAsBatch)
					{
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
			}
		}
	
		/// <summary>
		/// After the base applies the state, each bullet-collection column's editor is set to match
		/// this grid's pagination mode and given the control font.
		/// </summary>
		public override void UpdateControlState(ControlState xiState)
		{
			base.UpdateControlState(xiState);

			foreach (UltraGridColumn col in mGrid.DisplayLayout.Bands[0].Columns)
			{
				// Bullet-collection columns are recognised by a Tag equal to
				// typeof(BulletCollection) together with a BulletCollectionEditor.
				if (col.Tag == typeof(BulletCollection) && col.Editor is BulletCollectionEditor)
				{
					BulletCollectionEditor bce = col.Editor as BulletCollectionEditor;

					if (bce != null)
					{
						if (mIsPaginationGrid)
						{
							bce.PaginationMode = true;
						}
						else
						{
							bce.PaginationMode = false;
						}
						bce.OverrideFont = mControlState.ControlFont;
					}
				}
			}
		}


		/// <summary>
		/// A mouse-down on a text element while a cell is active commits the pending edits at that
		/// point.
		/// </summary>
		private void mGrid_MouseDown(object sender, MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.mGrid_MouseDown()");

			UIElement element = GetUIElementFromCoords(e.X, e.Y);
			if(element is TextUIElement)
			{
				if(mGrid.ActiveCell != null)
				{
					CommitChanges(eCutCopyPaste.NoOperation);
				}
			}
			Trace.Write(eTraceLevel.FUNCTION, "Exit: ActivityGroupSummaryGrid.mGrid_MouseDown()");
		}


		/// <summary>
		/// Rejects a null new value in the Title column with a message and cancels the update; the
		/// base handler has already run by then. Only null triggers this check, so other values
		/// pass.
		/// </summary>
		protected override void mDataSource_CellDataUpdating(object sender, CellDataUpdatingEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.mDataSource_CellDataUpdating()");
			base.mDataSource_CellDataUpdating(sender, e);
			if (e.Column.Key == GridControlState.eColumnName.Title.ToString() && e.NewValue == null)
			{
				MessageBox.Show(StringCache.Instance["MessageBoxNoBlankAGNamesText"], StringCache.Instance["MessageBoxNoBlankAGNamesTitle"]);
				e.Cancel = true;
			}
			Trace.Write(eTraceLevel.FUNCTION, "Exit : ActivityGroupSummaryGrid.mDataSource_CellDataUpdating()");
		}


		/// <summary>
		/// DBNull values are ignored. Changes to any column except ResponsibleContact go to the
		/// base handler, while a contact change becomes an UpdateContact call on the row's item
		/// using the new value's text.
		/// </summary>
		protected override void mDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION, "Entry: ActivityGroupSummaryGrid.mDataSource_CellDataUpdated()");

			GridControlState.eColumnName column=ColumnHelper.ColumnEnumFromString(e.Column.Key);

			if (! (e.NewValue is DBNull))
			{
				if (column != GridControlState.eColumnName.ResponsibleContact)
				{	
					base.mDataSource_CellDataUpdated(sender, e);	
				}
				else
				{
					// This section of code used for the related text Contact.Name
					UltraDataRow row=e.Row;
					// The row's Tag is the owning item, and the column helper supplies its current
					// contact as the child.
					IProjectDataObjectBaseRO DOparent=row.Tag as IProjectDataObjectBaseRO;
					IProjectDataObjectBaseRO DOchild =
						ColumnHelper.CellValue(column, DOparent, GridBaseColumnHelper.eCell.CellParent) as ProjectDataObjectBase;

					if (column == GridControlState.eColumnName.ResponsibleContact)
					{
						UpdateContact(DOparent, DOchild, typeof(ActivityGroup).GetProperty("ResponsibleContact"), e.NewValue.ToString());
						// When this control does not contain focus, the change is committed
						// immediately; when it has focus, the change stays pending for a later
						// commit.
						if(!ContainsFocus)
						{
							CommitChanges(eCutCopyPaste.NoOperation);
						}
					}
				}
			}

			Trace.Write(eTraceLevel.FUNCTION,"Exit: ActivityGroupSummaryGrid.mDataSource_CellDataUpdated()");
		}

		/// <summary>
		/// Raises the static event with this grid as sender, so GridBase_StoredCellActivateRequired
		/// runs on every subscribed non-pagination grid.
		/// </summary>
		protected override void OnStoredCellActivateRequired(EventArgs e)
		{
			if(mStoredCellActivateRequired!=null)
			{
				mStoredCellActivateRequired(this, e);
			}
		}

		/// <summary>
		/// Lets outside code subscribe to the same shared event.
		/// </summary>
		public static event EventHandler StoredCellActivateRequired
		{
			add
			{
				mStoredCellActivateRequired += value;
			}
			remove
			{
				mStoredCellActivateRequired -= value;
			}
		}
	
		/// <summary>
		/// Unsubscribes from the static event before the base tidy-up. A new delegate removes the
		/// earlier one because both target the same method on this instance.
		/// </summary>
		public override void TidyUp()
		{
			mStoredCellActivateRequired-=new EventHandler(GridBase_StoredCellActivateRequired);
			base.TidyUp();
		}

		protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
		{
			// Pagination grids are left out, matching the constructor's rule for the selection
			// event.
			if (!xiPaginationGrid)
			{
				mStoredCellActivateRequired+= new EventHandler(GridBase_StoredCellActivateRequired);
			}
		}

		/// <summary>
		/// Blocks editing of Title, ExpectedStartDate and ExpectedEndDate for member-activity rows.
		/// It also bounds the date editors so the start cannot pass the end: a start edit is capped
		/// at the group's EndDate, and an end edit cannot go below its StartDate. For example, for
		/// a group ending on day 10, the start picker stops at day 10.
		/// </summary>
		private void mGrid_BeforeEnterEditMode(object sender, CancelEventArgs e)
		{
			if(mGrid.ActiveCell != null)
			{
				ActivityGroup asDouble = ((UltraDataRow) mGrid.ActiveCell.Row.ListObject).Tag as ActivityGroup;
				
				if(mGrid.ActiveCell.Column.Key == GridControlState.eColumnName.Title.ToString() ||
					mGrid.ActiveCell.Column.Key == GridControlState.eColumnName.ExpectedStartDate.ToString() ||
					mGrid.ActiveCell.Column.Key == GridControlState.eColumnName.ExpectedEndDate.ToString())
				{
					if(asDouble != null && asDouble.Type==eActivityGroupType.MemberActivity)
					{
						e.Cancel = true;
						return;
					}
				}
				
				// Only DateTimeEditor controls get bounds; other editors in these columns are left
				// unchanged.
				if (asDouble != null && mGrid.ActiveCell.EditorControlResolved != null && 
					mGrid.ActiveCell.EditorControlResolved is DateTimeEditor)
				{
					if(mGrid.ActiveCell.Column.Key == GridControlState.eColumnName.ExpectedStartDate.ToString())
					{
						((DateTimeEditor)mGrid.ActiveCell.EditorControlResolved).MaxDate = asDouble.EndDate;
					}
					else if (mGrid.ActiveCell.Column.Key == GridControlState.eColumnName.ExpectedEndDate.ToString())
					{
						((DateTimeEditor)mGrid.ActiveCell.EditorControlResolved).MinDate = asDouble.StartDate;
					}
				}
			}
		}
	}
}
