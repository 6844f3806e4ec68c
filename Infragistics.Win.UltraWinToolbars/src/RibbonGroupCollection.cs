using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Layout;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a collection of <see cref="RibbonGroup"/> objects.
	/// </summary>
	/// <seealso cref="RibbonGroup"/>
	/// <seealso cref="RibbonTab.Groups"/>
	/// <seealso cref="UltraToolbarsManager.Ribbon"/>
	[Serializable()]
	[Editor( typeof( Infragistics.Win.UltraWinToolbars.RibbonGroupCollection.RibbonGroupCollectionEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]	
	public partial class RibbonGroupCollection : KeyedSubObjectsCollectionBase, IList, ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// Default key used when new groups are added from the design-time collection editor.
		/// </summary>
		internal const string DefaultRibbonGroupKey = "ribbonGroup";

		private RibbonTab tab;
		private int initialCapacity = 3;

		/// <summary>
		/// Initializes a new collection
		/// </summary>
		/// <param name="tab">The RibbonTab with which the RibbonCollection is associated.</param>
		internal RibbonGroupCollection( RibbonTab tab )
		{
			this.tab = tab;
		}

		/// <summary>
		/// Groups are added straight to List without hooking events or setting the tab;
		/// IDeserializationCallback finishes that once the graph is complete.
		/// </summary>
		protected RibbonGroupCollection( SerializationInfo info, StreamingContext context )
		{
			initialCapacity = 3;

			SerializationInfoEnumerator enumerator = info.GetEnumerator( );
			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;
				if ( entry.Value is RibbonGroup )
				{
					RibbonGroup group = (RibbonGroup)Utils.DeserializeProperty( entry, typeof( RibbonGroup ), null );
					if ( group != null )
						List.Add( group );
				}

				switch ( entry.Name )
				{
					case "Count":
						// The saved Count only raises capacity; it never drops below 3.
						initialCapacity = Math.Max( initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), initialCapacity ) );						
						break;

					case "Tag":
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Returns the initial capacity of the list.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		///		Returns false since empty keys are not allowed.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get
			{
				return false;
			}
		}

		protected override object [] CreateArray ()
		{
			return new RibbonGroup [this.Count];
		}

		/// <summary>
		/// Called before this object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.DisposeCollectionItems( );

			base.OnDispose();
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( propChange.Source is RibbonGroup )
			{
				NotifyPropChange( PropertyIds.RibbonGroup, propChange );
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}

        /// <summary>
        /// An empty collection writes nothing when serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
		protected override bool PreventSerialization 
		{
			get 
			{
				return (this.Count == 0);
			}
		}

		#region Public Properties
		//----------------------------------------------------------------
		//		Public Properties
		//----------------------------------------------------------------

		/// <summary>
		/// Gets the ribbon tab object whose group the current collection represents
		/// </summary>
		public RibbonTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>
		/// Returns <see cref="RibbonGroup"/> at the specified index.
		/// </summary>
		public RibbonGroup this[int index] { get { return this.GetItem( index ) as RibbonGroup; } }

		/// <summary>
		/// Returns <see cref="RibbonGroup"/> with the specified key.  This is case-sensitive.
		/// </summary>
		/// <returns><see cref="RibbonGroup"/></returns>
		public RibbonGroup this [ string key ] { get { return this.GetItem( key ) as RibbonGroup; } }

		#endregion Public Properties

		#region Public Methods
		//----------------------------------------------------------------
		//		Public Methods
		//----------------------------------------------------------------

		/// <summary>
		/// Adds a RibbonGroup to the end of the collection.
		/// </summary>
		/// <param name="group">The RibbonGroup to add.</param>
		/// <returns>The index at which group was added</returns>
		public int Add( RibbonGroup group )
		{
			// Add and Insert validate the key and raise a change notification; the range methods
			// validate each key but notify once at the end.
			return this.AddGroupHelper( group, this.Count, true, true );
		}

		/// <summary>
		/// Adds a RibbonGroup with the specified key to the end of the collection.
		/// </summary>
		public RibbonGroup Add( string key )
		{
			// The key is checked before the group exists; AddGroupHelper then skips a second
			// check.
			this.ValidateKey( key, null );

			RibbonGroup group = new RibbonGroup( key );
			this.AddGroupHelper( group, this.Count, true, false );

			return group;
		}

		/// <summary>
		/// Adds a range of RibbonGroups to the end of the collection.
		/// </summary>
		/// <param name="groups">The RibbonGroups to add.</param>
		public void AddRange( RibbonGroup[] groups )
		{
			if ( groups == null )
				throw new ArgumentNullException( "groups" );

			for ( int i = 0; i < groups.Length; i++ )
				this.AddGroupHelper( groups[ i ], this.Count, false, true );

			this.NotifyPropChange( PropertyIds.RibbonGroup );
		}

		/// <summary>
		/// Adds a RibbonGroup
		/// </summary>
		/// <param name="group">A RibbonGroup object.</param>
		/// <param name="index">The index at which the group should be inserted.</param>
		/// <param name="notify">Whether to notify prop change subscribers.</param>
		/// <param name="validateKey">Whether to validate the key of the group.</param>
		/// <returns>The index of the inserted group.</returns>
        internal int AddGroupHelper(RibbonGroup group, int index, bool notify, bool validateKey)
        {
            // check to see if the group being added is null
            if (null == group)
                throw new ArgumentNullException("group");

            // check to make sure that the group being added is not 
            // already in another collection
            // tab ref has to be null if it's available for being added to collection
            if ((null != group.Tab))
                throw new InvalidOperationException(SR.GetString("RibbonGroupBelongsToDifferentTab"));
            
            // Checks run before any state changes, so a rejected group leaves the collection
            // untouched.
            if (validateKey)
                this.ValidateKey(group.Key, null);

            // check to make sure that the item being added does not belong to 
            // another ToolbaresManager
            this.OnInserting(group);

            // hook up propchange
            group.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Inserted before OnAddedToCollection so the group is already in the list when it gets
            // its owner.
            this.List.Insert(index, group);

            // Set the group's ribbon so we will get the
            // proper toolsize when we add tools
            ((IKeyedSubObject)group).OnAddedToCollection(this);

            // notify derived classes that we're done
            this.OnInserted(group);

            if (notify)
                this.NotifyPropChange(PropertyIds.RibbonGroup);

            return index;
        }

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public void Clear( )
		{
			// An empty collection raises no notification.
			if ( this.Count > 0 )
			{
				// Handlers are unhooked before clearing while the groups are still reachable;
				// OnRemoved runs afterwards for each.
				RibbonGroup[] tabsToClear = this.All as RibbonGroup[];

				// unhook the prop change notifications
				for ( int i = 0; i < tabsToClear.Length; i++ )
					tabsToClear[ i ].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				base.InternalClear();

				// notify derived classes
				for ( int i = 0; i < tabsToClear.Length; i++ )
					this.OnRemoved( tabsToClear[ i ] );

				NotifyPropChange( PropertyIds.RibbonTab );
			}
		}

		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{			
		}

		/// <summary>
		/// Re-binds the owning tab, then lets each group initialize itself.
		/// </summary>
		internal void Initialize( RibbonTab tab )
		{
			this.tab = tab;

			for ( int i = 0; i < this.Count; i++ )
				this[ i ].Initialize( );
		}

		protected virtual void OnDeserialization( object sender )
		{			
		}

		/// <summary>
		/// Called before adding a new RibbonGroup to the collection
		/// </summary>
		/// <param name="group">The RibbonGroup being added.</param>
		internal virtual void OnInserting( RibbonGroup group )
		{
			// A group with no manager yet is accepted; only one bound to another manager is
			// rejected.
			if ( null != group.ToolbarsManager && group.ToolbarsManager != this.Tab.ToolbarsManager )
				throw new ArgumentException( SR.GetString("ItemBelongsToDifferentToolbarsManager", "RibbonGroup") );
		}

		/// <summary>
		/// Adding or removing a group changes the tab's layout, so cached items are rebuilt.
		/// </summary>
		internal virtual void OnInserted( RibbonGroup group )
		{
			tab.Layout.InvalidateLayoutItems( );
		}

		internal virtual void OnRemoved( RibbonGroup group )
		{
			tab.Layout.InvalidateLayoutItems( );
        }

		/// <summary>
		/// Removes a RibbonGroup from the collection.
		/// </summary>
		/// <param name="key">The key of the RibbonGroup</param>
		public void Remove( string key )
		{
			// Remove by key or by group goes through RemoveAt, so the same unhook, removal,
			// OnRemoved and notify order applies to every removal.
			int index = this.IndexOf( key );
			this.RemoveAt( index );
		}

		/// <summary>
		/// Removes a RibbonGroup from the collection.
		/// </summary>
		/// <param name="group">The RibbonGroup to Remove</param>
		public void Remove( RibbonGroup group )
		{
			int index = this.IndexOf( group );
			this.RemoveAt( index );
		}

		/// <summary>
		/// Removes a RibbonGroup from the collection.
		/// </summary>
		/// <param name="index">The index of the group to remove.</param>
		public void RemoveAt( int index )
		{
			// The group is read before removal so its handler can be unhooked and OnRemoved can
			// still be given it.
			RibbonGroup group = this[ index ];

			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemoveAt( index );

			this.OnRemoved( group );

			NotifyPropChange( PropertyIds.RibbonGroup );
		}

		/// <summary>
        /// Inserts a RibbonGroup in the specified location
		/// </summary>
		public void Insert( int index, RibbonGroup group )
		{
			this.AddGroupHelper( group, index, true, true );
		}

		/// <summary>
		/// Inserts a RibbonGroup in the specified location.
		/// </summary>
		public RibbonGroup Insert( int index, string key )
		{
			this.ValidateKey( key, null );

			RibbonGroup group = new RibbonGroup( key );
			this.AddGroupHelper( group, index, true, false );

			return group;
		}

		/// <summary>
		/// Inserts a range of RibbonGroups in the specifed location.
		/// </summary>
		/// <param name="index">The index at which the first group is inserted.</param>
		/// <param name="groups">The RibbonGroups to insert.</param>
		public void InsertRange( int index, RibbonGroup[] groups )
		{
			if ( groups == null )
				throw new ArgumentNullException( "groups" );

			// Groups keep their array order starting at index; each group is still checked one by
			// one, so a failure part way through leaves the earlier ones inserted.
			for ( int i = 0; i < groups.Length; i++ )
				this.AddGroupHelper( groups[ i ], index + i, false, true );
            
			this.NotifyPropChange( PropertyIds.RibbonGroup );
		}

        internal void Sort( IComparer comparer )
        {            
            Utilities.SortMerge( this.List, comparer );
        }

		internal void SyncAppearances( AppearancesCollection appearances )
		{
			foreach ( RibbonGroup group in this )
				group.SyncAppearances( appearances );
		}

		#endregion Public Methods

		#region Interface members

		#region IList

		int IList.Add(object value) 
		{
			int index = this.Count;

			((IList)this).Insert( index, value );

			return index;
		}

		void IList.Insert( int index, object value ) 
		{ 
			if ( value == null )
				throw new ArgumentNullException( "value" );

			RibbonGroup group = value as RibbonGroup;

			if ( null == group )
				throw new ArgumentException( SR.GetString("InvalidArgumentType", "value", "RibbonGroup") );

			this.Insert( index, group );
		}

		bool IList.IsFixedSize 
		{
			get { return false; }
		}

		void IList.Remove(object value) 
		{
			if ( value == null )
				throw new ArgumentNullException( "value" );

			RibbonGroup group = value as RibbonGroup;

			if ( null == group )
				throw new ArgumentException( SR.GetString("InvalidArgumentType", "value", "RibbonGroup") );
			
			this.Remove( group );
		}

		object IList.this[int index] 
		{
			get { return this.GetItem( index ); }
			// Replacing by index is not supported; use Remove and Insert.
			set { throw new NotSupportedException(); }
		}

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion // IList

		#region ISerializable

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written first and each group under its index as the name; the deserializing
			// constructor relies on that order.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++)
			{
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );
			}
                        
			if ( this.ShouldSerializeTag() )
				this.SerializeTag( info );

			this.GetObjectData( info, context );
		}

		#endregion // ISerializable

		#region IDeserializationCallback

		/// <summary>
		/// Runs after the whole object graph is rebuilt, so the groups can be hooked and given
		/// their owner safely.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			foreach ( RibbonGroup group in this )
			{
				// hook up propchange
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				// Set the group's ribbon so we will get the
				// proper toolsize when we add tools
				((IKeyedSubObject)group).OnAddedToCollection(this);
			}

			this.OnDeserialization( sender );
		}

		#endregion // IDeserializationCallback

		#endregion Interface implementations

		#region RibbonGroupCollectionEditor

		internal class RibbonGroupCollectionEditor : KeyedCollectionEditor 
		{
			public RibbonGroupCollectionEditor( Type type ) 
				: base( type ) { }

			protected override string DefaultKey
			{
				get { return RibbonGroupCollection.DefaultRibbonGroupKey; }
			}

            private UltraToolbarsManager ToolbarsManager
            {
                get
                {
                    return null != this.Context 
                        && this.Context.Instance is RibbonTab
                        ? ((RibbonTab)this.Context.Instance).ToolbarsManager : null;
                }
            }

            /// <summary>
            /// Wraps the editor's bulk replace in BeginUpdate/EndUpdate so the manager handles a
            /// single batch; the finally block ends the update even if SetItems throws.
            /// </summary>
            protected override object SetItems( object editValue, object [] value ) 
            {
                UltraToolbarsManager tlbsMgr = this.ToolbarsManager;
                if ( null != tlbsMgr )
                    tlbsMgr.BeginUpdate( );

                try 
                {
                    return base.SetItems( editValue, value );
                }
                finally
                {
                    if ( null != tlbsMgr )
                        tlbsMgr.EndUpdate( true );
                }
            }
		}
		
		#endregion RibbonGroupCollectionEditor
    }
}
