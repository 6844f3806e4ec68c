using System;
using System.Collections;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	#region VisibleItemsCollection Class
	/// <summary>
	/// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="UltraListViewItem"/> objects which are currently visible.
	/// </summary>
	internal class VisibleItemsCollection : CollectionBase
	{
        #region Private Members
		private UltraListView	listView		= null;
		/// <summary>
		/// This field is protected so the group subclass can force it to true from its IsDirty
		/// getter.
		/// </summary>
		protected bool			isDirty			= true;
		private bool			isVerifying		= false;
		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="VisibleItemsCollection"/> related to the specified <see cref="UltraListView"/> instance.
		/// </summary>
		/// <param name="listView"><see cref="UltraListView"/> that owns this instance of <see cref="VisibleItemsCollection"/></param>
		internal VisibleItemsCollection( UltraListView listView ) : base()
		{
			this.listView = listView;
		}
		#endregion Constructors

		#region Properties
        #region public properties
		#region Indexer
		/// <summary>
        /// Returns reference to a <see cref="UltraListViewItem"/> object at a specified <i>index</i> position in the collection.
		/// </summary>
        /// <param name="index">The zero-based index of the <see cref="UltraListViewItem"/> to retrieve from the collection.</param>
		public UltraListViewItem this[int index] 
		{ 
			get 
			{
				return this.List[index] as UltraListViewItem; 
			}
		}
		#endregion Indexer
        
		#region First
		/// <summary>
        /// Returns reference to the first <see cref="UltraListViewItem"/> object in the collection.
		/// </summary>
        public UltraListViewItem First
        {
            get
            {
                // An empty collection yields null rather than throwing.
                if ( this.Count != 0 )
                    return this[ 0 ];

                return null;
            }
        }

		#endregion First

		#region Last
		/// <summary>
        /// Returns reference to the last <see cref="UltraListViewItem"/> object in the collection.
		/// </summary>
        public UltraListViewItem Last
        {
            get
            {
                if ( this.Count != 0 )
                    return this[ this.Count - 1 ];

                return null;
            }
        }
		#endregion Last

		#region IsDirty

		/// <summary>
		/// Gets or sets the internal flag which marks the collection, as dirty and in need of verifying and re-building, when it's value is true.
		/// </summary>
		public virtual bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				// Setting the flag either way also sets the scroll manager's flag and dirties the
				// container size, keeping scrolling and metrics in step with the list.
				this.isDirty = value;
				this.listView.ScrollManager.IsDirty = value;
				this.listView.Metrics.DirtyContainerSize();
			}
		}

		#endregion IsDirty
		#endregion public properties

		#endregion Properties

		#region Methods

		#region public methods

		#region VerifyList
		/// <summary>
		/// Verifies List and re-creates it if needed.
		/// </summary>
		public bool VerifyCollection()
		{
			// Check whether we are already verifying VisibleItemsCollection. This can happen through the
			// event processing loop in a multi-threaded application.
			//
			if ( this.isVerifying )
				return false;

			// If we are updating data then don't check if the list is valid
			if (this.listView.versionNumberManager.SuspendCollectionUpdates)
				return true;

			// This reads the virtual property, so a subclass can report dirty from its own checks.
			// The clear below writes the field directly, which leaves the scroll manager and
			// metrics untouched.
			if ( this.IsDirty )
			{
				try
				{
					this.isVerifying = true;
					this.isDirty = false;
					this.List.Clear();

					this.PopulateList();
					return true;
				}
				finally
				{
					this.isVerifying = false;
				}
			}
			else
				return true;
		}
        #endregion VerifyList

        #region PopulateList

        /// <summary>
        /// Re-creates and repopulates the list of visible items.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Do not use this method as it is intended for internal use only.</para>
        /// </remarks>
        protected internal virtual void PopulateList()
        {
            // With groups shown, items are ordered group by group following VisibleGroups, not in
            // Items order.
            if (this.listView.ShowGroupsResolved)
            {
                UltraListViewItemsCollection items = this.listView.Items;
                int itemCount = items.Count;

                // The visible index may not get reset when item's group changes due to sorting.
                // 
                for (int i = 0; i < itemCount; i++)
                {
                    UltraListViewItem item = items[i];
                    // Every item first gets -1. Items in no visible group, or hidden within their
                    // group, keep -1 after the loops below.
                    item.SetVisibleIndex(-1);
                    item.SetVisibleIndexInGroup(-1);
                }

                VisibleGroupsCollection visibleGroups = this.listView.VisibleGroups;
                int visibleGroupCount = visibleGroups.Count;

                for (int i = 0; i < visibleGroupCount; i++)
                {
                    UltraListViewGroup group = visibleGroups[i];
                    GroupVisibleItemsCollection visibleItems = group.VisibleItems;

                    itemCount = visibleItems.Count;

                    for (int j = 0; j < itemCount; j++)
                    {
                        UltraListViewItem item = visibleItems[j];
                        // List.Add returns the new index, so VisibleIndex runs across all groups
                        // while VisibleIndexInGroup restarts at 0 in each group. For groups of 3
                        // and 2 items, the second group gets VisibleIndex 3 and 4 and in-group
                        // indexes 0 and 1.
                        int itemIndex = this.List.Add(item);
                        item.SetVisibleIndex(itemIndex);
                        item.SetVisibleIndexInGroup(j);
                    }
                }
            }
            else
            {
                UltraListViewItemsCollection items = this.listView.Items;
                int itemCount = items.Count;

                ItemSettingsResolved itemSettings = this.listView.ItemSettingsResolved;

                for (int i = 0; i < itemCount; i++)
                {
                    UltraListViewItem item = items[i];
                    // A hidden item gets -1 and takes no slot, so visible items keep consecutive
                    // indexes. VisibleIndexInGroup is not set in this branch.
                    if (!itemSettings.IsVisible(item, false))
                    {
                        item.SetVisibleIndex(-1);
                        continue;
                    }

					int itemIndex = this.List.Add( item );
					item.SetVisibleIndex( itemIndex );
				}
			}
		}
		#endregion

		#region IndexOf

		/// <summary>
		/// Gets the index within the visible items collection.
		/// </summary>
		/// <param name="obj">Object for which to get the index.</param>
		/// <returns>Index within the visible items collection or -1 if the specified object is not a part of this collection.</returns>
		public int IndexOf ( object obj )
		{

			// This is a linear scan using object.Equals, so the cost grows with the number of
			// visible items.
			int count = this.List.Count;
			for ( int i = 0; i < count; i++ )
			{
				if ( object.Equals( this.List[ i ], obj ) )
					return i;
			}
			return -1;
		}

		#endregion
		#endregion public methods

		#endregion methods

        #region SortByVisibleIndexComparer
        
        /// <summary>
        /// Orders items by VisibleIndexInGroup or VisibleIndex, with null items first. Items
        /// holding -1 sort ahead of every visible item.
        /// </summary>
        internal class SortByVisibleIndexComparer : IComparer
        {
            private bool useGroupIndex = false;

            internal SortByVisibleIndexComparer( bool useGroupIndex )
            {
                this.useGroupIndex = useGroupIndex;
            }

            #region IComparer Members

            int IComparer.Compare( object x, object y )
            {
                UltraListViewItem item1 = x as UltraListViewItem;
                UltraListViewItem item2 = y as UltraListViewItem;

                if ( item1 == item2 )
                    return 0;

                if ( item1 == null )
                    return -1;

                if ( item2 == null )
                    return 1;

                int index1 = this.useGroupIndex ? item1.VisibleIndexInGroup : item1.VisibleIndex;
                int index2 = this.useGroupIndex ? item2.VisibleIndexInGroup : item2.VisibleIndex;
                    

                return index1.CompareTo( index2 );
            }

            #endregion IComparer Members
        }

        #endregion // SortByVisibleIndexComparer
    }	
	#endregion VisibleItemsCollection Class

    #region GroupVisibleItemsCollection Class
	/// <summary>
	/// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="UltraListViewItem"/> objects which belong to a specific group and are currently visible.
	/// </summary>
	internal class GroupVisibleItemsCollection : VisibleItemsCollection
	{
		#region Private Members
		private UltraListViewGroup group		= null;
		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="GroupVisibleItemsCollection"/> related to the specified <see cref="UltraListViewGroup"/> instance.
		/// </summary>
		/// <param name="group"> <see cref="UltraListViewGroup"/> that owns this instance of <see cref="GroupVisibleItemsCollection"/></param>
		internal GroupVisibleItemsCollection( UltraListViewGroup group ) : base( group.Control )
		{
			this.group = group;
		}
		#endregion Constructors

		#region Base class overrides

		#region PopulateList

		/// <summary>
		/// Re-creates items collection populating it with the items belonging to a group and currently visible.
		/// </summary>
        protected internal override void PopulateList()
        {
            // Visible indexes are not assigned here. The owning control's visible items collection
            // assigns both indexes while walking the groups.
            UltraListView listView = this.group.Control;
            UltraListViewItemsSubsetCollection subsetCollection = this.group.Items;
            int subsetCount = subsetCollection.Count;

            ItemSettingsResolved itemSettings = listView.ItemSettingsResolved;

            for (int i = 0; i < subsetCount; i++)
            {
                UltraListViewItem item = subsetCollection[i];
                // The item order follows the group's Items collection.
                if (itemSettings.IsVisible(item))
                {
                    this.List.Add(item);
                }
            }
        }
		#endregion PopulateList

		#endregion Base class overrides

		#region Properties

		#region IsDirty
		/// <summary>
		/// Gets or sets the internal flag which marks the collection, as dirty and in need of verifying and re-building, when it's value is true.
		/// </summary>
		public override bool IsDirty
		{
            get
            {
                // A group whose sort version differs from the control's group item sort version is
                // treated as dirty, so the list rebuilds after a sort.
                if (this.group.ItemsSortCollectionVersion != this.group.Control.versionNumberManager.GroupItemsSortCollectionVersion)
                    this.isDirty = true;

                return this.isDirty;
            }

			set
			{
				// Unlike the base setter, this does not dirty the scroll manager or the container
				// size.
				this.isDirty = value;
			}
		}
		#endregion IsDirty

		#endregion Properties
	}	
	#endregion GroupVisibleItemsCollection Class

    #region VisibleGroupsCollection Class
	/// <summary>
	/// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="UltraListViewGroup"/> objects which are currently visible.
	/// </summary>
	internal class VisibleGroupsCollection : CollectionBase
	{
		#region Private Members
		private UltraListView	listView		= null;
		private bool			isDirty			= true;
		private bool			isVerifying		= false;
		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="VisibleGroupsCollection"/> related to the specified <see cref="UltraListView"/> instance.
		/// </summary>
		/// <param name="listView"><see cref="UltraListView"/> that owns this instance of <see cref="VisibleGroupsCollection"/></param>
		internal VisibleGroupsCollection( UltraListView listView ) : base()
		{
			this.listView = listView;
		}
		#endregion Constructors

		#region Properties
        #region public properties
		#region Indexer
		/// <summary>
        /// Returns reference to a <see cref="UltraListViewGroup"/> object at a specified <i>index</i> position in the collection.
		/// </summary>
        /// <param name="index">The zero-based index of the <see cref="UltraListViewGroup"/> to retrieve from the collection.</param>
		public UltraListViewGroup this[int index] 
		{ 
			get 
			{
				return this.List[index] as UltraListViewGroup; 
			}
		}
		#endregion Indexer

		#region First
		/// <summary>
		/// Returns reference to the first <see cref="UltraListViewGroup"/> object in the collection.
		/// </summary>
        public UltraListViewGroup First
        {
            get
            {
                if ( this.Count != 0 )
                    return this[ 0 ];

                return null;
            }
        }
		#endregion First

		#region Last
		/// <summary>
		/// Returns reference to the last <see cref="UltraListViewGroup"/> object in the collection.
		/// </summary>
        public UltraListViewGroup Last
        {
            get
            {
                if ( this.Count != 0 )
                    return this[ this.Count - 1 ];

                return null;
            }
        }
		#endregion Last

		#region IsDirty

		/// <summary>
		/// Gets or sets the internal flag which marks the collection, as dirty and in need of verifying and re-building, when it's value is true.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}
		#endregion IsDirty

        #endregion public properties
        #endregion Properties

        #region Methods

        #region public methods

        #region VerifyList
		/// <summary>
		/// Verifies List and re-creates it if needed.
		/// </summary>
		public bool VerifyCollection()
		{
			// Check whether we are already verifying VisibleGroupsCollection. This can happen through the
			// event processing loop in a multi-threaded application.
			//
			if ( this.isVerifying )
				return false;

			// If we are updating data then don't check if the list is valid
			if (this.listView.versionNumberManager.SuspendCollectionUpdates)
				return true;

			if ( this.isDirty )
			{
				try
				{
					this.isVerifying = true;
					// The flag is cleared before populating, and isVerifying is reset in finally
					// even if populating throws.
					this.isDirty = false;
					this.List.Clear();

					this.PopulateList();
					return true;
				}
				finally
				{
					this.isVerifying = false;
				}
			}
			else
				return true;
		}
        #endregion VerifyList
        #endregion public methods

        #region private and internal methods

        #region PopulateList
        /// <summary>
        /// Populates the list with the visible groups.
        /// </summary>
        internal void PopulateList()
        {
            UltraListViewGroupsCollection groups = this.listView.Groups;

            // With groups off, the list stays empty.
            if (this.listView.ShowGroupsResolved)
            {
                int groupCount = groups.Count;

                for (int i = 0; i < groupCount; i++)
                {
                    UltraListViewGroup group = groups[i];
                    if (group.VisibleResolved)
                        this.List.Add(group);
                }
            }
        }
        #endregion

        #region IndexOf

        /// <summary>
		/// Gets the index, in the visible groups collection, of the specified group.
        /// </summary>
		/// <param name="group">The <see cref="UltraListViewGroup"/> whose index is being retrieved.</param>
        /// <returns>
		/// The zero-based index of the specified <see cref="UltraListViewGroup"/>; otherwise, -1 if the specified group is not contained in the collection.
		/// </returns>
		public int IndexOf( UltraListViewGroup group )
		{
			// Returns -1 when the group is not visible or is null.
			return this.List.IndexOf( group );
		}

        #endregion // IndexOf

        #endregion private and internal methods

		#endregion // Methods
    }	
	#endregion VisibleItemsCollection Class
}
