using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewSelectionManager (new code)
	internal class UltraListViewSelectionManager
    {
		#region Private Vars

		/// <summary>
		/// Inset from each client edge; the pointer must pass it before a drag starts scrolling.
		/// </summary>
		internal static Point dragScrollThreshold;

        private UltraListView listView = null;
		private UltraListViewItem pivotItem = null;
		private UltraListViewSelectedItemsCollection initialSelection = null;
        private UltraListViewColumnBase selectedColumn = null;

		#endregion // Private Vars

		#region Constructor

		internal UltraListViewSelectionManager( UltraListView listView )
		{
            this.listView = listView;
        }

		#endregion // Constructor

		#region Public Properties

		public Rectangle NoDragScrollArea
		{
			get
			{
				Rectangle rect = this.listView.GetClientArea( false );
				rect.Y += dragScrollThreshold.Y;
				// The threshold is removed from both sides, so the area shrinks by twice its value
				// in each dimension.
				rect.Height -= dragScrollThreshold.Y * 2;
				rect.X += dragScrollThreshold.X;
				rect.Width -= dragScrollThreshold.X * 2;
				return rect;
			}
		}

		public UltraListViewItem PivotItem
		{
			get 
			{ 
				// Falls back to the active item while no pivot is set; the fallback is cached and
				// is not updated later.
				if ( null == pivotItem )
					pivotItem = this.listView.ActiveItem; 
				return pivotItem;
			}
			set { pivotItem = value; }
		}

		public UltraListViewSelectedItemsCollection InitialSelection
		{
			get 
			{
				if ( null == initialSelection )
					initialSelection = new UltraListViewSelectedItemsCollection( this.listView, false );
				return initialSelection;
			}
		}

		/// <summary>
		/// A new strategy object is built on every get, matching the current SelectionType.
		/// </summary>
		public ISelectionStrategy SelectionStrategy
		{
            get			
			{
				switch ( this.listView.ItemSettingsResolved.SelectionType )
				{
					case SelectionType.None:
						return new SelectionStrategyNone( this.listView );
					case SelectionType.Single:
						return new SelectionStrategySingle( this.listView );
					default:
						return new SelectionStrategyExtended( this.listView );
				}
			}
		}

        public UltraListViewColumnBase SelectedColumn
        {
            get { return this.selectedColumn; }
            set { this.selectedColumn = value; }
        }

		#endregion // Public Properties

		#region Fire Events

		/// <summary>
		/// Returns true when a handler cancels. Only if it is not cancelled are state-change
		/// notifications sent, and only for items that differ between the old and new selection.
		/// </summary>
		private bool FireItemSelectionChanging( ref UltraListViewSelectedItemsCollection newSelection )
		{
			UltraListViewItem[] insertions = null, removals = null;

			// Smart event notifications.
			//
			UltraListViewSelectedItemsCollection sis = this.listView.SelectedItems;
			if ( sis.Count > 0 )
			{
				removals = new UltraListViewItem[ sis.Count ];
				sis.CopyTo( removals, 0 );
			}
			
			// Fire the selection changing event.
			ItemSelectionChangingEventArgs e = new ItemSelectionChangingEventArgs( newSelection );
			// Handlers see the proposed selection before SelectedItems is changed.
			this.listView.EventManager.FireEvent( UltraListViewEventIds.ItemSelectionChanging, e );

			if ( ! e.Cancel )
			{
				// Smart event notifications.
				//
				if ( newSelection.Count > 0 )
				{
					insertions = new UltraListViewItem[ newSelection.Count ];
					newSelection.CopyTo( insertions, 0 );
				}

				int listSize = null != removals ? removals.Length : 0;
				listSize += null != insertions ? insertions.Length : 0;
				System.Collections.ArrayList list = new System.Collections.ArrayList( listSize );

				if ( listSize > 0 )
				{
					int i;

					if ( null != removals )
					{
						// Items that leave the selection. Items in both lists are skipped because
						// their state is unchanged.
						for ( i = 0; i < removals.Length; i++ )
						{
							UltraListViewItem item = removals[i];

							bool found = false;

							if ( null != insertions )
							{
								for ( int k = 0; k < insertions.Length; k++ )
								{
									if ( insertions[k] == item )
									{
										found = true;
										break;
									}
								}
							}

							if ( !found )
								list.Add( item );
						}
					}

					if ( null != insertions )
					{
						// Items that join the selection. The nested scans are quadratic in the
						// selection size.
						for ( i = 0; i < insertions.Length; i++ )
						{
							UltraListViewItem item = insertions[i];

							bool found = false;

							if ( null != removals )
							{
								for ( int k = 0; k < removals.Length; k++ )
								{
									if ( removals[k] == item )
									{
										found = true;
										break;
									}
								}
							}

							if ( ! found )
								list.Add( item );
						}
					}

					UltraListViewItem[] items = list.ToArray( typeof( UltraListViewItem ) ) as UltraListViewItem[];
					// No notification is sent when the old and new selections hold the same items.
					if ( items.Length > 0 )
						this.listView.OnItemStateChange( items, ItemStates.Selected );
				}
			}

			return e.Cancel;
		}

		private void FireItemSelectionChanged( )
		{
			ItemSelectionChangedEventArgs e = new ItemSelectionChangedEventArgs( this.listView );
			this.listView.EventManager.FireEvent( UltraListViewEventIds.ItemSelectionChanged, e );
		}

		#endregion // Fire Events

		#region Selection Methods

		#region SelectItem

		/// <summary>
		/// Selects the specified item in the list view honoring the selection type and
		/// optionally clearing the existing selection.
		/// </summary>
		/// <param name="item">Item to select.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before selecting the specified item.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool SelectItem( UltraListViewItem item, bool clearExistingSelection )
		{
			return this.SelectItem( item, clearExistingSelection, true );
		}

		/// <summary>
		/// Selects the specified item in the list view.
		/// </summary>
		/// <param name="item">Item to select.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before selecting the specified item.</param>
		/// <param name="honorSelectionType">True to honor the selection type specified.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool SelectItem( UltraListViewItem item, 
			bool clearExistingSelection, bool honorSelectionType )
		{
			if ( null == item )
				throw new ArgumentNullException( "item", Shared.SR.GetString( "Exception_CannotSelectItemFromDifferentCollection" ) );

			// Items owned by another items collection are rejected.
			if ( item.ItemsCollection != this.listView.Items )
				throw new Exception( Shared.SR.GetString( "Exception_CannotSelectItemFromDifferentCollection" ) );

			// Disabled items are reported as cancelled and the selection is left alone.
			if ( ! this.listView.ItemSettingsResolved.IsEnabled( item ) )
				return true;

			// If the item is selected and is the only item selected in the collection,
			// then do nothing as this action doesn't have any effect (since we are selecting
			// the specified item and it's the only item already selected).
			// 
			if ( item.IsSelected && this.listView.SelectedItems.Count == 1 )
				return false;

			UltraListViewSelectedItemsCollection newSelection = new UltraListViewSelectedItemsCollection( this.listView, false );

			SelectionType selectionType = this.listView.ItemSettingsResolved.SelectionType;

            // With honorSelectionType false, selection happens even when SelectionType is None.
            bool doSelection = honorSelectionType ? SelectionType.None != selectionType : true;
            bool singleSelectType = doSelection && SelectionType.Single == selectionType;

            // If nothing is to be selected or only a single item may be selected, then the
            // existing selection is cleared.
            if ( ! doSelection || singleSelectType )
                clearExistingSelection = true;
			
			// If not clearing the existing selection, initialize the new selection to the existing one.
			if ( ! clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			// When doSelection is false the new selection stays empty, so this call only clears.
			if ( doSelection )
                newSelection.Add( item );

			// Fire the event as well as update the selected items.	
			bool eventCanceled = this.FireItemSelectionChanging( ref newSelection );
			if ( ! eventCanceled )
			{
				// SelectedItems changes only after the changing event, and ItemSelectionChanged
				// fires after that. The same order is kept in every selection method.
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged( );
				this.listView.NotifySelectionChanged( );
			}
                
			return eventCanceled;
		}

		#endregion // SelectItem

		#region DeselectItem

		/// <summary>
		/// Deselects the specified item in the list view and optionally cleared the existing selection.
		/// </summary>
		/// <param name="item">Item to deselect.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before performing the action.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool DeselectItem( UltraListViewItem item, bool clearExistingSelection )
		{
            // The item is not checked for null before it is dereferenced.
            if ( !this.listView.ItemSettingsResolved.IsEnabled( item ) )
                return true;

			// If the item is not selected and nothing is selected, then do nothing as
			// this action doesn't have any effect.
			//
			if ( ! item.IsSelected && this.listView.SelectedItems.Count == 0 )
				return false;

			UltraListViewSelectedItemsCollection newSelection = new UltraListViewSelectedItemsCollection( this.listView, false );
			
			// If not clearing the existing selection, initialize the new selection to the existing one.
			if ( ! clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			// Remove specified item from the new selection.
			newSelection.Remove( item );

			// Fire the event as well as update the selected items.	
			bool eventCanceled = this.FireItemSelectionChanging( ref newSelection );
			if ( ! eventCanceled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged( );
				this.listView.NotifySelectionChanged( );
			}

			return eventCanceled;
		}

		#endregion // DeselectItem
		
		#region ClearSelection

		/// <summary>
		/// Clears any selected items.
		/// </summary>
		public void ClearSelection( )
		{
			// Does nothing when the selection is already empty, so no events fire.
			if ( this.listView.SelectedItems.Count <= 0 )
				return;

			UltraListViewSelectedItemsCollection newSelection = new UltraListViewSelectedItemsCollection( this.listView, false );

			// Fire the event as well as update the selected items.	
			bool eventCanceled = this.FireItemSelectionChanging( ref newSelection );
			if ( ! eventCanceled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged( );
				this.listView.NotifySelectionChanged( );
			}
		}

		#endregion // ClearSelection
		
		#region SelectRange (item, boolean, boolean)

		/// <summary>
		/// Selects the range from PivotItem to the specified item. Optionally clears existing selection.
		/// </summary>
		/// <param name="item">Item to select.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before performing the 
		/// range selection or false otherwise.</param>
		/// <param name="deselect">True to remove the range from the selection otherwise false.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool SelectRange( UltraListViewItem item, bool clearExistingSelection, bool deselect )
		{
			return this.SelectRange( item, clearExistingSelection, deselect, true );
		}

		/// <summary>
		/// Selects the range from PivotItem to the specified item. Optionally clears existing selection.
		/// </summary>
		/// <param name="item">Item to select.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before performing the 
		/// range selection or false otherwise.</param>
		/// <param name="deselect">True to remove the range from the selection otherwise false.</param>
		/// <param name="honorSelectionType">True to honor the selection type specified otherwise false.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool SelectRange( UltraListViewItem item, 
			bool clearExistingSelection, bool deselect, bool honorSelectionType )
		{
            if ( !this.listView.ItemSettingsResolved.IsEnabled( item ) )
                return true;

			// If the specified item is the PivotItem, then just select that item.
			if ( item == this.PivotItem )
				return this.SelectItem( item, true );

			UltraListViewSelectedItemsCollection newSelection = new UltraListViewSelectedItemsCollection( this.listView, false );

			SelectionType selectionType = this.listView.ItemSettingsResolved.SelectionType;

			bool doSelection = honorSelectionType ? SelectionType.None != selectionType : true;
			bool singleSelectType = doSelection && SelectionType.Single == selectionType;
			
			if ( ! doSelection || singleSelectType )
				clearExistingSelection = true;
			
			// If not clearing the existing selection, initialize the new selection to the existing one.
			if ( ! clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			UltraListViewItem pivotItem = this.PivotItem;			
			UltraListViewItem activeItem = item;

			// Add or remove all the enabled items between the pivot item and the specified item.
			#region track range from the EXTREMES and go to the FURTHEST INNER

			int start = pivotItem.VisibleIndex;
			int end = activeItem.VisibleIndex;
			if ( start > end )
			{
				int temp = start;
				start = end;
				end = temp;
			}

			VisibleItemsCollection items = this.listView.VisibleItems;
			for ( int i = start; i <= end; i++ )
			{
				UltraListViewItem listViewItem = items[i];
				// Disabled items inside the range are skipped, leaving their selection state
				// unchanged.
				if ( ! this.listView.ItemSettingsResolved.IsEnabled( listViewItem ) )
					continue;

				if ( deselect )
					newSelection.Remove( listViewItem );
				else if ( doSelection && ( ! singleSelectType || listViewItem == activeItem ) )
					newSelection.Add( listViewItem );
			}

			#endregion  // track range from the EXTREMES to the FURTHEST INNER

			// Fire the event as well as update the selected items.	
			bool eventCanceled = this.FireItemSelectionChanging( ref newSelection );
			if ( ! eventCanceled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged( );
				this.listView.NotifySelectionChanged( );
			}

			return eventCanceled;
		}

		#endregion // SelectRange

		#region SelectRange (items, boolean)

		/// <summary>
		/// Selects multiple items and optionally cleares existing selection.
		/// </summary>
		/// <param name="items">Items to select.</param>
		/// <param name="clearExistingSelection">True to clear the existing selection before performing the 
		/// range selection or false otherwise.</param>
		/// <returns>True if the action(s) were canceled or cancelable.</returns>
		public bool SelectRange( UltraListViewItem[] items, bool clearExistingSelection )
		{
			UltraListViewSelectedItemsCollection newSelection = new UltraListViewSelectedItemsCollection( this.listView, false );
			
			// If not clearing the existing selection, initialize the new selection to the existing one.
			if ( ! clearExistingSelection )
				newSelection.InitializeFrom( this.listView.SelectedItems );

			int itemsLength = null != items ? items.Length : 0;
			if ( itemsLength > 0 )
			{
				// Loop through all the items and add them.
				//
				UltraListViewItemsCollection listViewItems = this.listView.Items;
				ItemSettingsResolved resolvedSettings = this.listView.ItemSettingsResolved;
				for ( int i = 0; i < itemsLength; i++ )
				{
					UltraListViewItem item = items[i];
					// A null or foreign item throws before any event fires, so a bad array leaves
					// the selection unchanged.
					if ( null == item || item.ItemsCollection != listViewItems )
						throw new Exception( Shared.SR.GetString( "Exception_CannotSelectItemFromDifferentCollection" ) );

					// Duplicate entries in the array are added only once.
					if ( resolvedSettings.IsEnabled( item ) && ! newSelection.Contains( item ) )
						newSelection.Add( item );
				}
			}

			// Fire the event as well as update the selected items.	
			bool eventCanceled = this.FireItemSelectionChanging( ref newSelection );
			if ( ! eventCanceled )
			{
				this.listView.SelectedItems.InitializeFrom( newSelection );
				this.FireItemSelectionChanged( );
				this.listView.NotifySelectionChanged( );
			}

			return eventCanceled;
		}

		#endregion // SelectRange

		#region CanSelectItem

		/// <summary>
		/// Return true if the specified item can be selected.
		/// </summary>
		/// <param name="item">UltraListViewItem being queried.</param>
		/// <returns>True if the item can be selected.</returns>
		public bool CanSelectItem( UltraListViewItem item )
		{
			// Only the selection type is checked; the item itself is not inspected.
			switch ( this.listView.ItemSettingsResolved.SelectionType )
			{
				case SelectionType.None:
					return false;
				case SelectionType.Single:
					// Since we check for duplicates in all other cases, don't check here.
					return true;
				case SelectionType.Extended:
					// Since we check for duplicates in all other cases, don't check here.
					return true;
				default:
					return false;
			}
		}

		#endregion // CanSelectItem

		#endregion // Selection Methods

		#region Drag-Scroll Methods

		/// <summary>
		/// Timer interval shrinks exponentially as the pointer moves further beyond the edge.
		/// Result is at least 1 ms.
		/// </summary>
		internal int GetDragScrollTimerInterval( Orientation orientation, int distanceFromOrigin )
		{
			// The 500 value is a handpicked default interval.
			//
			int defaultTimeInterval = 500;
			// The 5 value is the handpicked interval reached at the reset threshold.
			//
			int resetValue = 5;
			int resetThreshold = orientation == Orientation.Vertical 
				? this.listView.Metrics.ItemViewableAreaSize.Height 
				: this.listView.Metrics.ItemViewableAreaSize.Width;
			// On 120 resetThreshold, the interval should be near 1 (equal to resetValue)
			// To arrive at the 0.4f value 120 was divided by 300 which equals 0.4
			//
			resetThreshold = (int)( resetThreshold * .4f );

			// Integer division, 500 / 5 = 100, so this is ln 100.
			double naturalLog = Math.Log( defaultTimeInterval / resetValue );
			double interval = (float)distanceFromOrigin / resetThreshold;
			interval = Math.Abs( interval * naturalLog );
			// Computes 500 / 100^(d / threshold), e.g. d = 60 with threshold 120 gives 500 / 10 =
			// 50 ms.
			int hyperResult = (int)( defaultTimeInterval / Math.Pow( Math.E, interval ) );
			return Math.Max( hyperResult, 1 );
		}

		#endregion // Drag-Scroll Methods
	}
	#endregion // UltraListViewSelectionManager (new code)
}
