using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;

using AGOT = TalraBex.DataModel.Objects;
using Objects = TalraBex.DataModel.Objects;
using Collections = TalraBex.DataModel.Collections;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// This inherits from the base grid and makes use of the actual grid control (in this case the WinGrid)
	/// On this inherited object we override certain methods in the base class to make the neccesary calls
	/// to the grid if required. For example in the base class the RefreshView() was empty. However now in
	/// this inherited class we make the call to the grid to repopulate the datasource and refresh the view.
	/// </summary>
	public class ActionListGrid : GridBase, IToolTipItem, IEditableTextControl
	{
		/// <summary>
		/// A static method (not a delegate) to pass through the selection change to all the other grid views
		/// This MUST be static so that all the grids get it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// 
		public delegate void SelectionChangedHandler( object sender, GridBase.SelectionChangedArgs e );
		/// <summary>
		/// Static, so every ActionListGrid shares one invocation list. Only main (non-pagination)
		/// grids subscribe, in the constructor, and FireRowUpdateRequired calls them all with a
		/// null sender. A grid added to this list is held by the static delegate until it is
		/// removed.
		/// </summary>
		private static SelectionChangedHandler mSelectionChanged = null;
		/// <summary>
		/// This is per instance. It is true only while UpdateSelection rewrites row selection, so
		/// selection handlers can tell a sync pass from a user change.
		/// </summary>
		private bool mUpdatingSelection = false;

		protected new static GridBaseColumnHelper mColumnHelper = null;

		/// <summary>
		/// Active column, active row id, selection and the activate-cell flag are all static. All
		/// action list grids, main and pagination, read and write the same values, so they stay in
		/// step across views.
		/// </summary>
		protected static GridControlState.eColumnName mActiveColumn;
		protected static int mActiveRowId = 0;

		protected static ArrayList mSelectedRows = new ArrayList();

		protected static bool mActivateCell = false;

		public ActionListGrid( TalraBexComplexControlBase.FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid )
			: base( xiFormatDialogue, xiPaginationGrid )
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ActionListGrid.ActionListGrid()");

			mGrid.MouseEnterElement += new UIElementEventHandler(mGrid_MouseEnterElement);
			mGrid.MouseLeaveElement += new UIElementEventHandler(mGrid_MouseLeaveElement);

			// This should only be added if this grid is the main grid, and not one of the pagination grids (actual grid)
			if ( !xiPaginationGrid )
			{
				mSelectionChanged += new SelectionChangedHandler(UpdateSelection);
			}

			Trace.Write(eTraceLevel.VERBOSE, "Exit: ActionListGrid.ActionListGrid()");
		}

		public override void BindData( Common.FilterableCollection xiData )
		{
			base.BindData( xiData );

			// ResponsibleContact needs the correct comparer for sorting
			if ( mGrid.DisplayLayout.Bands[ 0 ] != null && mGrid.DisplayLayout.Bands[ 0 ].Columns.Count > 0 )
			{
				// Columns are looked up by the enum name. The type checks avoid replacing a
				// comparer already set on rebind. Any exception here is swallowed, so binding
				// never fails because of sort comparers.
				try
				{
					UltraGridColumn respContactColumn = mGrid.DisplayLayout.Bands[ 0 ].Columns[ GridControlState.eColumnName.resp.ToString() ];
					if ( respContactColumn != null && !( respContactColumn.SortComparer is Grid.Editors.Contact.ContactSortComparer ) )
					{
						respContactColumn.SortComparer = new Editors.Contact.ContactSortComparer();
					}

					UltraGridColumn activityGroupColumn = mGrid.DisplayLayout.Bands[ 0 ].Columns[ GridControlState.eColumnName.ag.ToString() ];
					if ( activityGroupColumn != null && !( activityGroupColumn.SortComparer is Grid.Editors.ActivityGroup.AGSortComparer ) )
					{
						activityGroupColumn.SortComparer = new Editors.ActivityGroup.AGSortComparer();
					}

					UltraGridColumn statusColumn = mGrid.DisplayLayout.Bands[ 0 ].Columns[ GridControlState.eColumnName.Status.ToString() ];
					if ( statusColumn != null && !( statusColumn.SortComparer is Grid.Editors.EventStatusSortComparer ) )
					{
						statusColumn.SortComparer = new Editors.EventStatusSortComparer();
					}
				}
				catch
				{
					/// if the above fails oh well - not much we can do about it so continue
				}
			}
		}

		public override void UpdateControlState( ControlState xiState )
		{
			// Hands the state to ActionListOverTimeEditorGrid before the base applies it.
			ActionListOverTimeEditorGrid.State = xiState as GridControlState;

			base.UpdateControlState( xiState );
		}

		/// <summary>
		/// Returns the context menu items in the order they should be displayed. It does so by
		/// supplying the menu item constant as a string to the ContextMenuItem object. 
		/// This string must be recognised when contructing the ContextMenu object 
		/// (see ClientGlobal.cs). Because the menu item is constructed with either 
		/// Enabled(true), Disabled(false) or DependsOnState(null) their relative enabled 
		/// state can be be determined in the RDMConTrol and its constructor.
		/// </summary>
		/// <param name="xiPosition"></param>
		/// <returns></returns>
		public override ContextMenuItem[] GetContextMenuItemsFromPosition( Point xiPosition )
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.GetContextMenuItemsFromPosition()" );

			Point lClientPoint = mGrid.PointToClient( xiPosition );

			ArrayList lMenuItems = new ArrayList();

			IProjectDataObjectBaseRO lDataObject = GetRowSourceFromCoords( lClientPoint.X, lClientPoint.Y );
			UltraGridRow lRow = GetRowFromCoords( lClientPoint.X, lClientPoint.Y );
			// Right-clicking an unselected row, or empty space, drops the whole selection first.
			// The menu then acts on the clicked row and not on a selection held elsewhere.
			if ( lRow == null || !lRow.Selected )
			{
				// Drop the selection, as they may be held over a different tree object than the has the
				// selection
				mGrid.Selected.Cells.Clear();
				mGrid.Selected.Columns.Clear();
				mGrid.Selected.Rows.Clear();
			}

			// With no row under the point, the selection stays cleared.
			if ( lRow != null )
			{
				// This must also set the selection to the real row
				lRow.Selected = true;
			}

			lMenuItems.Add( new ContextMenuItem( "ContextMenuCut", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuCopy", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuPaste", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuAddSubMenu", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuDelete", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuSort", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuSortAZIdentifier", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuSortZAIdentifier", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuMoveItem", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuFormatTextIdentifier", eMenuEnabledType.DependsOnState ) );

			// Go To option - only for the date ranges
			if ( lDataObject != null )
			{
				if ( lDataObject is Objects.ReadOnly.IEventRO )
				{
					lMenuItems.Add( new ContextMenuItem( "ContextMenuGoToAGDIdentifier", eMenuEnabledType.True ) );
					lMenuItems.Add( new ContextMenuItem( "ContextMenuGoToContactIdentifier", eMenuEnabledType.True ) );
				}

				// Export event to outlook (not for actions)
				if( lDataObject is Objects.ReadOnly.IEventRO && 
					((Objects.ReadOnly.IEventRO)lDataObject).EventType != Objects.eEventType.Action )
				{
					lMenuItems.Add( new ContextMenuItem( "ContextMenuOutlookExportIdentifier", eMenuEnabledType.True ) );
				}
			}
			lMenuItems.Add( new ContextMenuItem( "ContextMenuHide", eMenuEnabledType.DependsOnState ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuUnhide", eMenuEnabledType.DependsOnState ) );

			lMenuItems.Add( new ContextMenuItem( "ContextMenuAddAction", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuAddMeeting", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuAddMilestone", eMenuEnabledType.True ) );
			lMenuItems.Add( new ContextMenuItem( "ContextMenuFormatBodyDialogue", eMenuEnabledType.True ) );

			Trace.Write( eTraceLevel.VERBOSE, "Exit : ActionListGrid.GetContextMenuItemsFromPosition()" );

			// Items are shown in list order, so the base grid's items always follow this grid's
			// own items.
			lMenuItems.AddRange( base.GetContextMenuItemsFromPosition( xiPosition ) );

			return (ContextMenuItem[])lMenuItems.ToArray( typeof( ContextMenuItem ) );
		}

		public override IProjectDataObjectBaseRO DataObjectAtPosition( Point xiPosition )
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.DataObjectAtPosition()" );

			Point lClientPoint = mGrid.PointToClient( xiPosition );

			Trace.Write( eTraceLevel.VERBOSE, "Exit : ActionListGrid.DataObjectAtPosition()" );

			return GetRowSourceFromCoords( lClientPoint.X, lClientPoint.Y );
		}

		/// <summary>
		/// This method searches the Project for the maximum Id number used.
		/// Note that this is NOT the Id of the item in any order, its just the
		/// Id. The items in the action list can swap positions, but their ID's
		/// remain the same.
		/// </summary>
		/// <returns></returns>
		protected override int GetMaxRowId()
		{
			int lMax = 0;

			// Scans all project events, not just visible rows. With no events the result is 0.
			foreach ( Objects.Event lEvent in Interface.Instance.CurrentProject.Events )
			{
				if ( lEvent.Id > lMax )
				{
					lMax = lEvent.Id;
				}
			}

			return lMax;
		}

		protected override void SetActiveControlType()
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.SetActiveControlType()" );

			ApplicationStateManager.Instance.ActiveControl = eControlType.ActionList;

			Trace.Write( eTraceLevel.VERBOSE, "Exit: ActionListGrid.SetActiveControlType()" );
		}

		protected override void SetControlAccepts()
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.SetControlAccepts()" );

			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.Bullet | eDataModelItemType.Event;

			Trace.Write( eTraceLevel.VERBOSE, "Exit: ActionListGrid.SetControlAccepts()" );
		}

		public override TalraBex.DataModel.UIState.eControlType ControlType
		{
			get
			{
				Trace.Write( eTraceLevel.HIGH, "Get the property ControlType" );
				return eControlType.ActionList;
			}
		}

		public override GridControlState.eColumnName ActiveColumn
		{
			get
			{
				Trace.Write( eTraceLevel.HIGH, "Get the property ActiveColumn" );

				return mActiveColumn;
			}
			set
			{
				Trace.Write( eTraceLevel.MEDIUM, "Set the property ActiveColumn" );

				mActiveColumn = value;
			}
		}

		public override int ActiveRowId
		{
			get
			{
				Trace.Write( eTraceLevel.HIGH, "Get the property ActiveRowId" );

				return mActiveRowId;
			}
			set
			{
				Trace.Write( eTraceLevel.MEDIUM, "Set the property ActiveRowId" );

				mActiveRowId = value;
			}
		}

		public override ArrayList SelectedRows
		{
			get
			{
				// Sorts the shared list in place by ActionListCurrentUDSO. The comparer throws
				// ArgumentException on any non-Event item, so only Events may be added. The
				// read-only wrapper is over the live static list, so it reflects later adds and
				// removes.
				mSelectedRows.Sort( new ActionListUDSOComparer() );

				ArrayList lList = ArrayList.ReadOnly( mSelectedRows );

				return lList;
			}
		}

		public override void AddSelectedRow( IProjectDataObjectBaseRO xiItem )
		{
			if ( mSelectedRows == null )
				mSelectedRows = new ArrayList();

			// Duplicates are ignored, so adding the same item twice leaves it selected once.
			if ( !( mSelectedRows.Contains( xiItem ) ) )
				mSelectedRows.Add( xiItem );

			return;
		}

		public override void RemoveSelectedRow( IProjectDataObjectBaseRO xiItem )
		{
			// A null list is recreated. There is nothing to remove from an empty list, so the
			// method returns.
			if ( mSelectedRows == null )
			{
				mSelectedRows = new ArrayList();
				return;
			}

			mSelectedRows.Remove( xiItem );

			return;
		}

		public override void ClearSelectedRows()
		{
			if ( mSelectedRows == null )
			{
				mSelectedRows = new ArrayList();
				return;
			}

			mSelectedRows.Clear();

			return;
		}

		public override void UpdateSelection( object sender, GridBase.SelectionChangedArgs e )
		{
			mUpdatingSelection = true;

			bool lActivateFirstRow = true;

			if ( mGrid != null && mGrid.Rows != null )
			{
				foreach ( UltraGridRow row in mGrid.Rows )
				{
					// Each grid row's own data source row is used, so sorting does not affect the
					// match. Rows whose Tag is in the shared selection get
					// selected and all others are deselected.
					if ( SelectedRows.Contains( ( (UltraDataRow)row.ListObject ).Tag ) )
					{
						// Only the first matching row becomes active and takes focus, and the
						// scroll request is raised only for that row.
						if ( lActivateFirstRow )
						{
							lActivateFirstRow = false;

							mGrid.ActiveRow = row;
							mGrid.Focus();

							if ( e.RequestScroll )
							{
								// The element may not exist if not visible, unless we call PerformAction( SynchronizeAction )
								// on the grid prior to calling this.
								UIElement elem = mGrid.ActiveRow.GetUIElement();

								// Cant seem to get around an IndexOutOfRangeException when a Node is created and yet has
								// not been rendered.  We cant call PerformAction( SynchronizeAction ) on the grid as this
								// will cause
								Rectangle rect = Rectangle.Empty;
								// An unrendered row has no UI element. In that case
								// Rectangle.Empty is passed with the scroll request.
								if ( elem != null )
									rect = elem.Rect;

								OnScrollControlIntoViewRequested( new ScrollControlIntoViewArgs( rect ) );
							}
						}

						row.Selected = true;
					}
					else
					{
						row.Selected = false;
					}
				}
			}

			mUpdatingSelection = false;
			return;
		}

		public override bool UpdatingSelection
		{
			get { return mUpdatingSelection; }
		}

		public override void FireRowUpdateRequired( bool xiRequestScroll )
		{
			if ( mSelectionChanged != null )
				mSelectionChanged( null, new SelectionChangedArgs( xiRequestScroll ) );
		}

		public static event SelectionChangedHandler OnSelectionChanged
		{
			add
			{
				mSelectionChanged = (SelectionChangedHandler)Delegate.Combine( mSelectionChanged, value );
			}
			remove
			{
				mSelectionChanged = (SelectionChangedHandler)Delegate.Remove( mSelectionChanged, value );
			}
		}

		public override GridBaseColumnHelper ColumnHelper
		{
			get
			{
				Trace.Write( eTraceLevel.HIGH, "Get the property ColumnHelper" );

				if ( mColumnHelper == null )
				{
					mColumnHelper = new ActionListColumnHelper();
				}

				return mColumnHelper;
			}
		}

		protected override bool ActivateCell
		{
			get
			{
				return mActivateCell;
			}
			set
			{
				mActivateCell = value;
			}
		}

		#region Event Handlers

		protected override void mGrid_BeforeCellActivate( object sender, CancelableCellEventArgs e )
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.mGrid_BeforeCellActivate()" );

			// We need to determine whether the row is a event, and its type, and this will affect
			// the type of combo box that is shown in the status column. Because these items are
			// in the UDSO manner, we need to deduce the event type from the row's Tag (which contains
			// the UDSO object itself)
			if ( e.Cell.Column.Key == GridControlState.eColumnName.Status.ToString() )
			{
				IProjectDataObjectBaseRO lDataObject = GetDataObjectFromRowIndex( e.Cell.Row.Index );
				if ( lDataObject is Objects.ReadOnly.IEventRO )
				{
					Objects.eEventType lEventType = ( (Objects.ReadOnly.IEventRO)lDataObject ).EventType;

					// Show the correct combo items for the type - not a view here
					// as its too difficult (different view behaviours etc.)
					TalraBex.ControlLib.Grid.Editors.StatusComboEditor lEditor = e.Cell.Column.EditorControl as Editors.StatusComboEditor;
					if ( lEditor != null )
					{
						switch ( lEventType )
						{
							case Objects.eEventType.Action:
								lEditor.PopulateComboByObjectType( eDataModelItemType.Action );
								break;

							case Objects.eEventType.Meeting:
								lEditor.PopulateComboByObjectType( eDataModelItemType.Meeting );
								break;

							case Objects.eEventType.Universal:
								lEditor.PopulateComboByObjectType( eDataModelItemType.Milestone );
								break;
						}
					}
				}
			}

			base.mGrid_BeforeCellActivate( sender, e );

			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.mGrid_BeforeCellActivate()" );
		}

		protected override void mDataSource_CellDataUpdating( object sender, CellDataUpdatingEventArgs e )
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionList.mDataSource_CellDataUpdating()" );

			// Edits that set a group contact or a generic sub activity group are cancelled here,
			// before the data is updated.
			if( e.NewValue is TalraBex.DataModel.Objects.Contact )
			{
				if( ( (TalraBex.DataModel.Objects.Contact)( e.NewValue ) ).Type == ( TalraBex.DataModel.Objects.eContactType.Group ) )
				{
					e.Cancel = true;
				}
			}
			else if( e.NewValue is TalraBex.DataModel.Objects.SubActivityGroup )
			{
				if( ( (TalraBex.DataModel.Objects.SubActivityGroup)(e.NewValue) ).Type == TalraBex.DataModel.Objects.eSubActivityGroupType.Generic )
				{
					e.Cancel = true;
				}
			}
			Trace.Write( eTraceLevel.VERBOSE, "Exit: ActionList.mDataSource_CellDataUpdating()" );
		}

		protected override void mDataSource_CellDataUpdated( object sender, CellDataUpdatedEventArgs e )
		{
			Trace.Write( eTraceLevel.VERBOSE, "Entry: ActionListGrid.mDataSource_CellDataUpdated()" );

			GridControlState.eColumnName lColumn
					= ColumnHelper.ColumnEnumFromString( e.Column.Key );

			// A DBNull value produces no model update at all.
			if( !( e.NewValue is System.DBNull ) )
			{
				// Columns other than responsible contact and activity group go through the base
				// handler.
				if( lColumn != GridControlState.eColumnName.resp && lColumn != GridControlState.eColumnName.ag )
				{
					base.mDataSource_CellDataUpdated( sender, e );
				}
				else
				{
					// We need to detect the cell change for Contact and ActivityGroup
					// and potentially send to the CommandFactory as a CreateContact/AG
					// We need to do this as if we create it in the normal way there'll be an infinite
					// loop as the UDSO will only contain text and not the actual contact/AG object.
					UltraDataRow lRow = e.Row;
					IProjectDataObjectBaseRO lDataObject = lRow.Tag as IProjectDataObjectBaseRO;
					IProjectDataObjectBaseRO lCellParent = ColumnHelper.CellValue( lColumn, lDataObject, GridBaseColumnHelper.eCell.CellParent ) as ProjectDataObjectBase;

					if( lColumn == GridControlState.eColumnName.resp && e.NewValue != null )
					{
						// The contact is passed by its text. UpdateContact works from the name,
						// not a contact object.
						UpdateContact( lDataObject, lCellParent, typeof( Objects.Event ).GetProperty( "ResponsibleContact" ), e.NewValue.ToString() );
					}
					else if( lColumn == GridControlState.eColumnName.ag 
						&& e.NewValue is TalraBex.DataModel.Objects.SubActivityGroup )
					{
						// A sub group whose parent activity group is already in the project is
						// applied normally. Otherwise an activity group is created from its title.
						if( TalraBex.DataModel.Interface.Instance.CurrentProject.ActivityGroups.Contains( ( (TalraBex.DataModel.Objects.SubActivityGroup)e.NewValue ).ActivityGroup ) )
						{
							base.mDataSource_CellDataUpdated( sender, e );
						}
						else
						{
							UpdateActivityGroup( lDataObject, lCellParent, ( (TalraBex.DataModel.Objects.SubActivityGroup)e.NewValue ).Title );
						}
					}
				}
			}

			Trace.Write( eTraceLevel.VERBOSE, "Exit: ActionListGrid.mDataSource_CellDataUpdated()" );
		}

		private void mGrid_MouseEnterElement( object sender, UIElementEventArgs e )
		{
			Editors.ActivityGroup.ActivityGroupEditAreaUIElement elem
					= e.Element.GetAncestor( typeof( Editors.ActivityGroup.ActivityGroupEditAreaUIElement ) ) as Editors.ActivityGroup.ActivityGroupEditAreaUIElement;

			// we want to handle the mouse leave event here but dont want to have to remove
			//the tooltip on the mouse leaving this control.
			//so, we use the control's gridelement because this element's context will be the cell that got mouse enter
			if( elem != null )
			{
				// The tooltip source is attached only while the mouse is over an activity group
				// edit area, and detached on leave.
				elem.ToolTipItem = this;
			}
		}

		private void mGrid_MouseLeaveElement( object sender, UIElementEventArgs e )
		{
			Editors.ActivityGroup.ActivityGroupEditAreaUIElement elem
					= e.Element.GetAncestor( typeof( Editors.ActivityGroup.ActivityGroupEditAreaUIElement ) ) as Editors.ActivityGroup.ActivityGroupEditAreaUIElement;

			// we want to handle the mouse leave event here but dont want to have to remove
			//the tooltip on the mouse leaving this control.
			//so, we use the control's gridelement because this element's context will be the cell that got mouse enter
			if( elem != null )
			{
				elem.ToolTipItem = null;
			}
		}

		#endregion Event Handlers

		#region Tool Tips members

		ToolTipInfo IToolTipItem.GetToolTipInfo( System.Drawing.Point xiMousePosition, UIElement xiElement, UIElement xiPreviousToolTipElement, ToolTipInfo xiToolTipInfo )
		{
			Editors.ActivityGroup.ActivityGroupEditAreaUIElement lElem
					= xiElement.GetAncestor( typeof( Editors.ActivityGroup.ActivityGroupEditAreaUIElement ) ) as Editors.ActivityGroup.ActivityGroupEditAreaUIElement;

			if( lElem != null )
			{
				Objects.SubActivityGroup lSAG = null;

				if( lElem.Context is CellUIElement )
				{
					// The cell value comes from either a normal or a merged cell. Any other
					// context gives no tooltip text.
					lSAG = ( (CellUIElement)lElem.Context ).Cell.Value as Objects.SubActivityGroup;
				}
				else if( lElem.Context is MergedCellUIElement )
				{
					lSAG = ( (MergedCellUIElement)lElem.Context ).Cell.Value as Objects.SubActivityGroup;
				}

				if( lSAG != null )
				{
					string lFormat = DateFormat.GetSystemDateFormat().Format;
					// The tooltip has two lines: the activity group title, then "start - end" in
					// the system date format.
					xiToolTipInfo.ToolTipText = lSAG.ActivityGroup.Title;
					xiToolTipInfo.ToolTipText += string.Format( "\r\n{0} - {1}", lSAG.ActivityGroup.StartDate.ToString( lFormat ), lSAG.ActivityGroup.EndDate.ToString( lFormat ) );
					xiToolTipInfo.Location = xiMousePosition;
				}				
			}

			return xiToolTipInfo;
		}

		#endregion

		#region IEditableTextControl members

		public override EditableText[] GetText()
		{
			ArrayList editableText = new ArrayList();

			// Entries are built row by row, then cell by cell. A bullet collection yields one
			// entry per bullet, with a Pair (cell, bullet) as the identifier. All other entries
			// use the cell alone.
			foreach ( UltraGridRow row in mGrid.Rows )
			{
				foreach ( UltraGridCell cell in row.Cells )
				{
					if ( cell.Value is Objects.ReadOnly.IEventRO )
					{
						editableText.Add( new EditableText( ( (Objects.ReadOnly.IEventRO)cell.Value ).DescriptionText, cell ) );
					}
					else if ( cell.Value is Objects.ReadOnly.IBulletRO )
					{
						editableText.Add( new EditableText( ( (Objects.ReadOnly.IBulletRO)cell.Value ).Text, cell ) );
					}
					else if ( cell.Value is Collections.ReadOnly.IBulletCollectionRO )
					{
						// bullets list - do delegate processing.
						// we need to wrap cell and bullet into a pair.  otherwise data is
						// lost putting just the cell in the editabletext.identifier.
						// there is no need to do this for the events/bullet cases because
						// the identifier isn't used for setting the text of the bullet cell.
						foreach ( Objects.ReadOnly.IBulletRO bullet in (Collections.ReadOnly.IBulletCollectionRO)cell.Value )
						{
							// for bullet collections: use a Pair because we need two entities in the
							// identifier field, the cell and the bullet.
							editableText.Add( new EditableText( bullet.Text, new Pair( cell, bullet ) ) );
						}
					}
					else if ( cell.Value is string )
					{
						// used for UDSO's
						editableText.Add( new EditableText( (string)cell.Value, cell ) );
					}
					else if ( cell.Value is Objects.ReadOnly.ISubActivityGroupRO )
					{
						// Ignore generic sub AGs (i.e. the text we are editing in this context refers to the 
						// parent activity group - which is what we want to edit here).
						if ( ( (Objects.ReadOnly.ISubActivityGroupRO)cell.Value ).ActivityGroup.Type != Objects.eActivityGroupType.Generic )
						{
							EditableText lAG = new EditableText( ( (Objects.ReadOnly.ISubActivityGroupRO)cell.Value ).ActivityGroup.Title, cell );
							editableText.Add( lAG );
						}
					}
					else if ( cell.Value is Objects.ReadOnly.IContactRO )
					{
						// Used for Contacts
						EditableText lContact = new EditableText( ( (Objects.ReadOnly.IContactRO)cell.Value ).Name, cell );
						editableText.Add( lContact );
					}
				}
			}

			// convert to an array
			EditableText[] result = new EditableText[editableText.Count];
			editableText.CopyTo( result );

			return result;
		}

		public override void SetText( EditableText xiTextToSet, bool xiExecuteAsBatch )
		{
			// The identifier is either a cell or a Pair from GetText. The cast that does not match
			// gives null.
			UltraGridCell cell = xiTextToSet.Identifier as UltraGridCell;
			Pair pair = xiTextToSet.Identifier as Pair;

			Objects.Bullet newBulletObject = null;

			// events (event case is a bit of a hack - identifying cell as the cell containing the
			// event then using code specific to the bullet - should really delegate back out to the
			// event to set up the newBulletObject appropriately - could do this by passing a delegate
			// to execute...?
			if ( cell != null )
			{
				// For an event cell, the replace text goes to the event's Description bullet.
				Objects.Event eventObject = cell.Value as Objects.Event;
				if ( eventObject != null )
				{
					newBulletObject = eventObject.Description;
				}
				else
				{
					newBulletObject = cell.Value as Objects.Bullet;
				}
			}
			else if ( pair != null )
			{
				newBulletObject = pair.Second as Objects.Bullet;
			}

			// Each change is wrapped in batch start and end when asked, so a replace undoes as one
			// step.
			if ( newBulletObject != null )
			{
				// create new current command here...
				if ( xiExecuteAsBatch )
					FireOnBatchStart( this, new ControlBatchEventArgs( Language.StringCache.Instance[ "ReplaceTextUndoTag" ] ) );

				FireOnControlChanged( this, new ControlChangedEventArgs( newBulletObject, typeof( Objects.Bullet ).GetProperty( "Text" ), xiTextToSet.Text ) );

				if ( xiExecuteAsBatch )
					FireOnBatchEnd( this, new ControlBatchEventArgs() );
			}
			else if ( cell != null && cell.Value is string ) // check that this isn't from a contact or an AG (from below conds)
			{
				// A string cell writes through the column's property name, resolved by reflection
				// on the row's data object. GetProperty returns null when that type lacks the
				// property.
				IProjectDataObjectBaseRO cellParent = GetDataObjectFromRowIndex( cell.Row.Index );

				if ( cellParent != null )
				{
					UltraGridColumn lColumn = cell.Column;			
					string propertyName = lColumn.PropertyDescriptor.Name;

					Type parentType = cellParent.GetType();
					PropertyInfo modelPropInfo = parentType.GetProperty( propertyName );

					if ( xiExecuteAsBatch )
						FireOnBatchStart( this, new ControlBatchEventArgs( Language.StringCache.Instance[ "ReplaceTextUndoTag" ] ) );

					FireOnControlChanged( this, new ControlChangedEventArgs( cellParent, modelPropInfo, xiTextToSet.Text ) );

					if ( xiExecuteAsBatch )
						FireOnBatchEnd( this, new ControlBatchEventArgs() );
				}
			}
			else if ( cell != null && cell.Value is Objects.ReadOnly.IContactRO )
			{
				if ( xiExecuteAsBatch )
					FireOnBatchStart( this, new ControlBatchEventArgs( Language.StringCache.Instance[ "ReplaceTextUndoTag" ] ) );

				// try to search all the current contacts for the replaced value.
				// if exists then set object to be updated.  else we should create
				// new contact as part of this batch and set to be updated...
				Objects.ReadOnly.IContactRO lPotentialContact = null;
				foreach ( Objects.ReadOnly.IContactRO contact in Interface.Instance.CurrentProject.Contacts )
				{
					// Match is exact and case-sensitive, and the first contact found wins. With no
					// match, a contact with that name is created inside the same batch.
					if ( xiTextToSet.Text == contact.Name )
					{
						lPotentialContact = contact;
						break;
					}
				}

				IProjectDataObjectBaseRO cellParent = GetDataObjectFromRowIndex( cell.Row.Index );
				if ( lPotentialContact != null ) // existing contact found
				{
					FireOnControlChanged( this, new ControlChangedEventArgs( cellParent,
						typeof( AGOT.Event ).GetProperty( "ResponsibleContact" ),
						lPotentialContact ) );
				}
				else
				{
					// note that we need to create a new contact here (ie encapsulate
					// into batch command, hence the ControlItemCreatedEventArgs...
					ListDictionary list = new ListDictionary();
					list.Add( typeof( AGOT.Contact ).GetProperty( "Name" ), xiTextToSet.Text );
					FireOnControlChanged( this, new ControlChangedEventArgs( cellParent,
						typeof( AGOT.Event ).GetProperty( "ResponsibleContact" ),
						new ControlItemCreatedEventArgs( typeof( AGOT.Contact ), list ) ) );
				}

				if ( xiExecuteAsBatch )
					FireOnBatchEnd( this, new ControlBatchEventArgs() );
			}
			else if ( cell != null && cell.Value is Objects.ReadOnly.ISubActivityGroupRO )
			{
				if ( xiExecuteAsBatch )
					FireOnBatchStart( this, new ControlBatchEventArgs( Language.StringCache.Instance[ "ReplaceTextUndoTag" ] ) );

				// try to search all the current activity groups for the replaced value.
				// if exists then set object to be updated.  else we should create
				// new activity group as part of this batch and set to be updated...
				Objects.ReadOnly.IActivityGroupRO lPotentialActivityGroup = null;
				foreach ( Objects.ReadOnly.IActivityGroupRO activityGroup in Interface.Instance.CurrentProject.ActivityGroups )
				{
					// Same exact-match rule for activity group titles.
					if ( xiTextToSet.Text == activityGroup.Title )
					{
						lPotentialActivityGroup = activityGroup;
						break;
					}
				}

				IProjectDataObjectBaseRO lCellParent = GetDataObjectFromRowIndex( cell.Row.Index );
				if ( lPotentialActivityGroup != null ) // existing activity group found
				{
					// An existing group is assigned through its first sub activity group, so that
					// group must have at least one.
					FireOnControlChanged( this, new ControlChangedEventArgs( lCellParent, 
						typeof( AGOT.Event ).GetProperty( "SubActivityGroup" ), 
						lPotentialActivityGroup.SubActivityGroups[0] ) );
				}
				else
				{
					// note that we need to create a new activity group here (ie encapsulate
					// into batch command, hence the ControlItemCreatedEventArgs...
					ControlChangedEventArgs lEventArgs = new ControlChangedEventArgs( lCellParent,
					GetUpdateActivityGroupHash( lCellParent, lCellParent, xiTextToSet.Text ) );

					FireOnControlChanged( this, lEventArgs );
				}

				if ( xiExecuteAsBatch )
					FireOnBatchEnd( this, new ControlBatchEventArgs() );
			}
		}

		#endregion

		#region Complete All methods

		/// <summary>
		/// This method performs a 'Complete' command on all the currently selected rows by
		/// construct a batch command, where each item is the event whose status has just
		/// been changed to completed
		/// </summary>
		protected override void CompleteItem()
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ActionListGrid.CompleteItem()");
			// we need to process the selected cell or rows (whichever applies)
			ArrayList lEvents = new ArrayList();

			// An active cell takes precedence over selected rows. Rows that are not events are
			// skipped, so selecting none gives an empty update list.
			if (mGrid.ActiveCell != null)
			{
				// single cell selected
				UltraDataRow lActiveRow = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
				if (lActiveRow != null && lActiveRow.Tag is Objects.ReadOnly.IEventRO)
				{
					lEvents.Add(lActiveRow.Tag);
				}
			}
			else
			{
				// row(s) selected?
				SelectedRowsCollection lSelectedRows = mGrid.Selected.Rows;
				foreach (UltraGridRow row in lSelectedRows)
				{
					if ((row.ListObject is UltraDataRow) && ((UltraDataRow)row.ListObject).Tag is Objects.ReadOnly.IEventRO)
					{
						lEvents.Add(((UltraDataRow)row.ListObject).Tag);
					}
				}
			}

			// we now have the appropriate collection of events to process.
			ArrayList lUpdatesList = new ArrayList();

			foreach (Objects.ReadOnly.IEventRO lEvent in lEvents)
			{
				Hashtable lMultiProperties = new Hashtable();
				// The completed status depends on the type: Action becomes Complete, Meeting
				// becomes Held, Universal becomes Achieved. Any other type still queues an update
				// with no properties.
				if (lEvent.EventType == Objects.eEventType.Action)
				{
					lMultiProperties.Add(typeof(Objects.Event).GetProperty("Status"),
						Common.eStatus.Complete);
				}
				else if (lEvent.EventType == Objects.eEventType.Meeting)
				{
					lMultiProperties.Add(typeof(Objects.Event).GetProperty("Status"),
						Common.eStatus.Held);
				}
				else if (lEvent.EventType == Objects.eEventType.Universal)
				{
					lMultiProperties.Add(typeof(Objects.Event).GetProperty("Status"),
						Common.eStatus.Achieved);
				}

				ControlChangedEventArgs lEventArgs = new ControlChangedEventArgs(lEvent, lMultiProperties);
				lUpdatesList.Add(lEventArgs);
			}

			// Appended to the pending updates that CommitChanges applies.
			mUpdatesToMake.AddRange(lUpdatesList);

			// Edit mode must be left before committing. Otherwise the combo's exit logic runs
			// against the new value later.
			if (mGrid.ActiveCell != null && mGrid.ActiveCell.EditorResolved != null)
			{
				// The exitEditMode for the combos uses a delegate associated with the value
				// (Objects.ReadOnly.IProjectDataObjectBaseRO)listObject).[ValuePropertyName]
				// which doesn't in this context exist, so leave edit mode before committing.
				mGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
			}

			// Commit all the commited changes
			CommitChanges(eCutCopyPaste.NotSet);

			Trace.Write(eTraceLevel.VERBOSE, "Exit: ActionListGrid.CompleteItem()");
		}

		public override void ImportUDSO_Click( object sender, EventArgs e )
		{
			// Requests a UDSO import from the date view into the action list.
			this.FireOnRequestUDSOImport( new UDSOImportRequestArgs( eViewType.ActionList, eViewType.Date, null ) );
		}

		#endregion

		#region StoredCellActivate methods

		/// <summary>
		/// Static like the selection delegate. Only main grids subscribe, in
		/// ConnectCellActivateEvents.
		/// </summary>
		private static EventHandler mStoredCellActivate = null;

		protected override void OnStoredCellActivateRequired( System.EventArgs e )
		{
			if ( mStoredCellActivate != null )
				mStoredCellActivate( this, e );
		}

		public static event EventHandler StoredCellActivateRequired
		{
			add 
			{
				mStoredCellActivate = (EventHandler) System.Delegate.Combine( mStoredCellActivate, value );
			}
			remove
			{
				mStoredCellActivate = (EventHandler) System.Delegate.Remove( mStoredCellActivate, value );
			}
		}

		#endregion

		public override void TidyUp()
		{
			// Removing the handler from the static event lets this instance be released. Removing
			// it when it is not subscribed does nothing.
			mStoredCellActivate -= GridBase_StoredCellActivateRequired;
			mSelectionChanged -= new SelectionChangedHandler( UpdateSelection );

			base.TidyUp();
		}

		protected override void ConnectCellActivateEvents( bool xiPaginationGrid )
		{
			if ( !xiPaginationGrid )
			{
				mStoredCellActivate += new EventHandler( GridBase_StoredCellActivateRequired );
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			mStoredCellActivate -= GridBase_StoredCellActivateRequired;
			mSelectionChanged -= new SelectionChangedHandler( UpdateSelection );
		}

		private class ActionListUDSOComparer : IComparer
		{
			public ActionListUDSOComparer()
			{
			}

			public int Compare( Object x, Object y )
			{
				#region Input Validation

				// Both arguments must be Events. Anything else, including null, throws. The order
				// follows ActionListCurrentUDSO.
				if ( ( !( x is TalraBex.DataModel.Objects.Event ) ) || ( !( y is TalraBex.DataModel.Objects.Event ) ) || ( x == null ) || ( y == null ) )
					throw new ArgumentException( "ActionListUDSOComparer supplied with a non-Event object" );

				#endregion

				TalraBex.DataModel.Objects.ReadOnly.IEventRO lL = (TalraBex.DataModel.Objects.ReadOnly.IEventRO)x;
				TalraBex.DataModel.Objects.ReadOnly.IEventRO lR = (TalraBex.DataModel.Objects.ReadOnly.IEventRO)y;

				return lL.ActionListCurrentUDSO.CompareTo( lR.ActionListCurrentUDSO );
			}
		}
	}
}
