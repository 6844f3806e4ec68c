using System;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	#region MenuItemsCollection

	/// <summary>
	/// Ordered list of the items shown in one menu, with helpers that walk forward or backward and
	/// can skip items that are disabled, cannot be activated or are not recently used. Item events
	/// are hooked on add and unhooked on dispose.
	/// </summary>
	internal class MenuItemsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private Members

		private int initialCapacity = 10;
		private MenuAgentBase menuAgent = null;
		
		#endregion Private Members

		#region Constructor

		internal MenuItemsCollection( MenuAgentBase menuAgent ) : base()
		{
			this.menuAgent = menuAgent;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region All
		/// <summary>
		/// Setting this property is not supported.
		/// </summary>
		public override object[] All
		{
			set
			{
				// The collection only changes through Add, Clear and dispose, so each added item
				// gets the change handler hooked up; a bulk assignment would bypass that.
				throw new NotSupportedException();
			}
		}
		#endregion // All

		#region AllowDuplicateKeys
		/// <summary>
		/// Returns true. If this property returns false then the collection will not allow items to be added if an item with same key already exists.
		/// </summary>
        public override bool AllowDuplicateKeys
		{
			get
			{
				// Duplicate keys are allowed, so a key does not identify a single menu item;
				// lookups by key return whichever match the base class finds.
				return true;
			}
		}
		#endregion // AllowDuplicateKeys
        
		#region AllowEmptyKeys
		/// <summary>
		/// Returns true. If this property is set to false then the collection won't allow keys that are empty (empty string).
		/// </summary>
        public override bool AllowEmptyKeys
		{
			get
			{
				return true;
			}
		}
		#endregion // AllowEmptyKeys
        
		#region this[int index]
		/// <summary>
		/// Indexer method to return item on the given index
		/// </summary>
		public MenuItemBase this[int index]
		{
			get
			{
				return (MenuItemBase)this.GetItem( index );
			}
		}
		#endregion // this[]
        
		#region InitialCapacity
		/// <summary>
		/// Gets the value to set as the initial capacity. If more items are added to the collection than the initial capacity then additional memory will be allocated. Depending on growth, each time new memory allocation happens the allocated memory will be doubled.
		/// </summary>
        protected override int InitialCapacity
		{
			get
			{
				return initialCapacity;
			}
		}
		#endregion // InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false. If true is returned then no more element can be added to the collection.
		/// </summary>
        public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion // IsReadOnly
        
		#endregion Base Class Overrides

		#region Internal Properties

		#region MenuAgent

		internal MenuAgentBase MenuAgent
		{
			get
			{
				return this.menuAgent;
			}
		}

		#endregion MenuAgent

		#endregion Internal Properties

		#region Internal Methods

		#region Add
		/// <summary>
		/// Adds a Menu Item.
		/// </summary>
		/// <param name="menuItem"></param>
		/// <returns></returns>
		internal int Add( MenuItemBase menuItem )
		{
			// A null item is refused here because InternalAdd would fail while hooking its change
			// event.
			if ( null == menuItem )
				throw new ArgumentException( SR.GetString("LE_V2_Exception_29") );
			
			return this.InternalAdd( menuItem );
		}
		#endregion // Add

		#region Clear

		internal void Clear( )
		{
			this.InternalClear();
			// Listeners are told the item list changed even when the collection was already empty.
			this.NotifyPropChange(PropertyIds.MenuItems);
		}
		#endregion // Clear

		#region GetEnumerator
		
		public MenuItemEnumerator GetEnumerator()
		{
			return new MenuItemEnumerator( this );
		}

		#endregion GetEnumerator

		#region GetFirstMenuItem

		internal MenuItemBase GetFirstMenuItem( bool selectableItemsOnly, bool recentlyUsedItemsOnly )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				// An item counts as selectable only when it is both enabled and able to activate;
				// when selectableItemsOnly is false, both checks are skipped.
				if ( !selectableItemsOnly || (this[i].Enabled && this[i].CanActivate) )
				{
					if ( !recentlyUsedItemsOnly || this[i].RecentlyUsed ) 
						return this[i];
				}
			}

			// Returns null when the collection is empty or no item passes the filters.
			return null; 
		}
		
		#endregion GetFirstMenuItem

		#region GetLastMenuItem

		internal MenuItemBase GetLastMenuItem( bool selectableItemsOnly, bool recentlyUsedItemsOnly )
		{
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				if ( !selectableItemsOnly || (this[i].Enabled && this[i].CanActivate) )
				{
					if ( !recentlyUsedItemsOnly || this[i].RecentlyUsed )
						return this[i];
				}
			}

			return null;
		}

		#endregion GetLastMenuItem

		#region GetNextMenuItem

		internal MenuItemBase GetNextMenuItem( MenuItemBase startAtMenuItem, bool selectableItemsOnly, bool recentlyUsedItemsOnly, bool wrapAround )
		{
			// With no start item the search begins at index 0, so a null start returns the first
			// match.
			int startAt = 0;

			// If the start item is not in the collection, IndexOf gives -1 and the search begins
			// at index 0, the same as passing null.
			if ( startAtMenuItem != null )
				startAt = this.IndexOf( startAtMenuItem ) + 1;

			for ( int i = startAt; i < this.Count; i++ )
			{
				if ( !selectableItemsOnly || (this[i].Enabled && this[i].CanActivate) )
				{
					if ( !recentlyUsedItemsOnly || this[i].RecentlyUsed ) 
						return this[i];
				}
			}

			// Wrapping restarts from index 0 with wrapAround false, so there is at most one extra
			// pass. With startAt 0 the first pass already covered every item, so wrapping is
			// skipped. For example, with 5 items and the start at index 3, indexes 4, then 0 to 4
			// are checked, and the start item itself can be returned.
			if ( wrapAround && startAt > 0 )
				return this.GetNextMenuItem( null, selectableItemsOnly, recentlyUsedItemsOnly, false );
			
			return null; 		
		}

		#endregion GetNextMenuItem

		#region GetPreviousMenuItem

		internal MenuItemBase GetPreviousMenuItem( MenuItemBase startAtMenuItem, bool selectableItemsOnly, bool recentlyUsedItemsOnly, bool wrapAround )
		{
			// With no start item the search begins at the last index.
			int startAt = this.Count - 1;

			// If the start item is missing, IndexOf gives -1, startAt becomes -2, the loop never
			// runs, and only the wrap pass below can find anything.
			if ( startAtMenuItem != null )
				startAt = this.IndexOf( startAtMenuItem ) - 1;

			for ( int i = startAt; i >= 0; i-- )
			{
				if ( !selectableItemsOnly || (this[i].Enabled && this[i].CanActivate) )
				{
					if ( !recentlyUsedItemsOnly || this[i].RecentlyUsed ) 
						return this[i];
				}
			}

			// Wrapping restarts from the end with wrapAround false, so there is at most one extra
			// pass. It is skipped when the first pass already began at the last index, because
			// that pass saw every item.
			if ( wrapAround && startAt < this.Count - 1 )
				return this.GetPreviousMenuItem( null, selectableItemsOnly, recentlyUsedItemsOnly, false );
			
			return null; 		
		}

		#endregion GetPreviousMenuItem

		#region InternalAdd
		
		internal int InternalAdd( MenuItemBase menuItem )
		{
			// The handler is attached before the item is stored so that property changes on the
			// item are forwarded as MenuItems changes from the moment it is in the list.
			menuItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int index = base.InternalAdd( menuItem );
			this.NotifyPropChange(PropertyIds.MenuItems);
		
			return index;
		}

		#endregion InternalAdd
	
		#endregion Internal Methods

		#region Private Methods

		#region CreateArray
		protected override object[] CreateArray()
		{
			// A typed array lets callers cast the result of All to MenuItemBase[].
			return new MenuItemBase[ this.Count ];
		}
		#endregion // CreateArray

        #region OnDispose
		/// <summary>
		/// Called after members have been disposed.
		/// </summary>
        protected override void OnDispose()
		{
			MenuItemBase menuItem;

			MenuItemEnumerator e = this.GetEnumerator();

			while( e.MoveNext())
			{
				menuItem = e.Current;
				// The handler is detached before disposing so that changes raised during disposal
				// are not forwarded to this collection.
				menuItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				menuItem.Dispose();
			}

			// Clearing after the loop avoids changing the list while the enumerator is walking it.
			this.InternalClear();
		}
		#endregion OnDispose

		#endregion Private Methods

		#region class MenuItemEnumerator
		
		public class MenuItemEnumerator : DisposableObjectEnumeratorBase
		{
			public MenuItemEnumerator( MenuItemsCollection menuItems ) : base( menuItems ) {}
					
			public MenuItemBase Current { get { return ( MenuItemBase ) ( (IEnumerator) this ).Current; } }
		}


		#endregion class MenuItemEnumerator

        #region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		/// <param name="propChange">Information about the property that has changed</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{   
			// Item property changes are wrapped in a MenuItems notification so listeners of the
			// collection see them.
			this.NotifyPropChange(PropertyIds.MenuItems, propChange);
		}
		#endregion OnSubObjectPropChanged
	}

	#endregion MenuItemsCollection
}
