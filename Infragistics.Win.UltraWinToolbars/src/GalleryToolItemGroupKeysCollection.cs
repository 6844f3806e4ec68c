namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	/// <summary>
	/// A collection of keys that specify which groups are visible when the groups are filtered.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The <b>GroupKeysCollection</b> simply holds the keys of the groups that are to be filtered and
	/// exposes a collection of keys. For example, using the array collection editor, you can type in
	/// or remove keys from the collection. The collection exists in the GroupKeys property on the
	/// <see cref="GalleryToolItemGroupFilter"/>.
	/// </p>
	/// </remarks>
    /// <seealso cref="GalleryToolItemGroupFilter"/>
    [ Serializable(), ListBindable(false),
	Editor(typeof(GalleryToolItemGroupKeysCollectionUITypeEditor), typeof(UITypeEditor))
	]
    public partial class GalleryToolItemGroupKeysCollection : KeyedSubObjectsCollectionBase, ISerializable, IList, ICollection, IEnumerable
	{
		#region Private Members
        /// <summary>
        /// When false, keys live only in groupKeys. When true, the base list holds the actual group
        /// objects and groupKeys mirrors their keys index by index.
        /// </summary>
        private bool isHookedToGallery = false;
        private GalleryToolItemGroupFilter owner;

        private ArrayList groupKeys = new ArrayList( );
        /// <summary>
        /// Starts at -1 so the first VerifyContents always runs a full check against the gallery's
        /// groups.
        /// </summary>
        private int lastGroupsVersion = -1;
		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
        public GalleryToolItemGroupKeysCollection(GalleryToolItemGroupFilter owner)
		{
            this.Initialize( owner );
		}

		/// <summary>
		/// Constructor used for deserialization
		/// </summary>
		/// <param name="info">Information about the serialized collection.</param>
		/// <param name="context">The source of the serialized data.</param>
		protected GalleryToolItemGroupKeysCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
                // The serialized values come in two types: 
                // 1. Group keys
                // 2. The tag.  
                //
                if ( entry.Value is string )
                {
                    // Keys are added before the owner is known, so isHookedToGallery is false and
                    // they go straight into groupKeys without validation.
                    string key = Utils.DeserializeProperty( entry, typeof( string ), null ) as string;
                    if ( null != key )
                        this.Add( key );
                }
                else
				{
					switch( entry.Name )
					{
						case "Tag":
							base.DeserializeTag( entry );
							break;
					}
				}
			}
		}

		#endregion Constructor

		#region ISerializable Implementation

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only the key strings are written, under index names. The group objects are found
			// again when the collection is hooked up.
			this.VerifyContents( );
			for ( int i=0; i<this.groupKeys.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), (string)this.groupKeys[i] );
		
			base.SerializeTag( info );
		}

		#endregion ISerializable Implementation

		#region AllowDuplicateKeys
		/// <summary>
		/// Overrides <b>KeyedSubObjectsCollectionBase.AllowDuplicateKeys</b> to return false.
		/// </summary>
		public override bool AllowDuplicateKeys { get { return false; } }
		#endregion AllowDuplicateKeys
		#region AllowEmptyKeys
		/// <summary>
		/// Overrides <b>KeyedSubObjectsCollectionBase.AllowEmptyKeys</b> to return false.
		/// </summary>
		public override bool AllowEmptyKeys { get { return false; } }
		#endregion AllowEmptyKeys
        #region Count
        public override int Count
        {
            get
            {
                // Reading Count first drops groups that were disposed or removed from the gallery,
                // so the result can be smaller than it was a moment before.
                this.VerifyContents( );
                return base.Count;
            }
        }
        #endregion Count

		#region InitialCapacity
		/// <summary>
		/// Overrides <b>KeyedSubObjectsCollectionBase.InitialCapacity</b> to return 5.
		/// </summary>
		protected override int InitialCapacity { get { return 5; } }
		#endregion InitialCapacity		

		#region IsReadOnly
		/// <summary>
		/// Returns false to indicate that the list is read/write.
		/// </summary>
		public override bool IsReadOnly { get { return false; } }
		#endregion IsReadOnly

		#region OnDispose
		/// <summary>
		/// Invoked when the collection has been disposed.
		/// </summary>
		protected override void OnDispose()
		{
            // Throws if owner is null. The flag is cleared only when a gallery is present.
            PopupGalleryTool tool = this.owner.GalleryTool;
            if ( this.isHookedToGallery && null != tool )
            {
                this.isHookedToGallery = false;
            }

            // Child events are detached and the key list is cleared without notifying listeners.
            this.InternalClear(false,true);

			base.OnDispose();
		}
		#endregion OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Invoked when one of the subobjects in the collection has made a property change.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			base.OnSubObjectPropChanged(propChange);

			// Only key changes matter here. The old key is found in groupKeys and replaced in the
			// same slot, so the keys stay in step with the groups.
			if (propChange.PropId.Equals(SubObjectBase.NotifyId.Key))
            {
                GalleryToolItemGroup innerGroup = propChange.Source as GalleryToolItemGroup;
                if ( null == innerGroup )
                    return;

                int index = this.groupKeys.IndexOf( innerGroup.LastKey );
                if ( index >= 0 )
                {
                    this.groupKeys.RemoveAt( index );
                    this.groupKeys.Insert( index, innerGroup.Key );
                }
            }
		}
		#endregion OnSubObjectPropChanged

		#region PreventSerialization

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override bool PreventSerialization
		{
			get { return 0 == this.Count; }
		}

		#endregion PreventSerialization

		#region Methods for the Collection
		#region Add
		#region ( string )
		/// <summary>
		/// Adds the specified key to the collection's key array.
		/// </summary>
		public GalleryToolItemGroup Add( string key )
		{
            // Once hooked, a key must name an existing group. An unknown key throws instead of
            // being stored. Before hookup any string is accepted and null is returned.
            if ( this.isHookedToGallery )
            {
                // A key naming the gallery's default group makes InternalAdd throw.
                GalleryToolItemGroup item = this.owner.GalleryTool.Groups[key];
                if ( null != item )
                {
                    this.InternalAdd( this.Count, item );
                    return item;
                }
                
                throw new ArgumentException( "An group with the specified key does not exist in the gallery." );
            }
            
            this.groupKeys.Add( key );
            
			return null;
		}
		#endregion ( string )
		#endregion Add
		#region AddRange
		/// <summary>
		/// Adds a range of keys into the key array.
		/// </summary>
		public void AddRange( string[] keys )
		{
			foreach ( string key in keys )
				this.Add( key );
		}
		#endregion AddRange
		#region Clear
		/// <summary>
		/// Clears all of the keys in the key array.
		/// </summary>
		public void Clear()
		{
            this.InternalClear(true,true);
		}
		#endregion Clear		

		#region Insert
		/// <summary>
		/// Inserts the key at the specified index.
		/// </summary>
		public void Insert( int index, string key )
		{
            if ( this.isHookedToGallery )
            {
                GalleryToolItemGroup item = this.owner.GalleryTool.Groups[key];
                if ( null != item )
                {
                    this.InternalAdd( index, item );
                    return;
                }
                // Insert applies the same rule as Add. Once hooked, an unknown key throws.
                throw new ArgumentException( "An item with the specified key does not exist in the gallery." );
            }

            this.groupKeys.Insert( index, key );
		}
		#endregion Insert		

		#region Remove
		/// <summary>
		/// Removes the specified key.
		/// </summary>
		public void Remove( string key )
		{
            // Once hooked, an unknown key is silently ignored, just like the unhooked list's
            // Remove.
            if ( this.isHookedToGallery )
            {
                GalleryToolItemGroup item = this[key];
                if ( null != item )
                {
                    this.InternalRemove( item );
                    return;
                }
            }
            else
                this.groupKeys.Remove( key );
		}

		#region ( by index )
		/// <summary>
		/// Removes the specified key at the specified index.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
            // Once hooked, this[index] runs VerifyContents first, so the index refers to the list
            // after stale groups have been dropped.
            if ( this.isHookedToGallery )
            {
                GalleryToolItemGroup item = this[index];
                if ( null != item )
                {
                    this.InternalRemove( item );
                    return;
                }
            }
            else
                this.groupKeys.RemoveAt( index );
		}
		#endregion ( by index )
		#endregion Remove		

		#region Reset
		public void Reset()
		{
			this.ResetTag();
			this.Clear();
		}
		#endregion Reset		

		#region ShouldSerialize
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag() || 0 < this.Count;
		}
		#endregion ShouldSerialize		
		#endregion Methods

		#region Methods for Managing the Collection

        #region Clone

        // Added Clone methods to the appropriate collection and item properties.
        // 
        internal GalleryToolItemGroupKeysCollection Clone( GalleryToolItemGroupFilter newFilter )
        {
            GalleryToolItemGroupKeysCollection clonedCol = new GalleryToolItemGroupKeysCollection( newFilter );

            // The hooked state is copied before adding so the clone stores groups rather than
            // plain keys. Cloned groups are shared, not copied.
            clonedCol.isHookedToGallery = this.isHookedToGallery;
            if ( this.isHookedToGallery )
            {
                foreach ( GalleryToolItemGroup item in this )
                    clonedCol.InternalAdd( clonedCol.Count, item );
            }
            else
            {
                // When unhooked, only the key strings are copied.
                clonedCol.groupKeys = (ArrayList)this.groupKeys.Clone();
            }
            
            return clonedCol;
        }

        #endregion Clone

        #region FindFirstGroup

        internal GalleryToolItemGroup FindFirstGroup( bool mustHaveItems )
        {
            return this.FindGroup( 0, 1, mustHaveItems );
        }

        #endregion FindFirstGroup

        #region FindGroup

        /// <summary>
        /// Walks from startIndex in steps of increment and stops at either end. mustHaveItems skips
        /// groups that have no items. Returns null if nothing matches.
        /// </summary>
        internal GalleryToolItemGroup FindGroup( int startIndex, int increment, bool mustHaveItems )
        {
            if ( increment == 0 )
                throw new ArgumentException( "The search will never terminate with a zero increment", "increment" );

            // An out-of-range startIndex returns null straight away. This also covers
            // FindLastGroup on an empty list, which starts at -1.
            for ( int i = startIndex; i >= 0 && i < this.Count; i += increment )
            {
                GalleryToolItemGroup group = this[i];
                if ( !mustHaveItems || 0 < group.Items.Count )
                    return group;
            }

            return null;
        }

        #endregion FindGroup

        #region FindLastGroup

        internal GalleryToolItemGroup FindLastGroup( bool mustHaveItems )
        {
            return this.FindGroup( this.Count - 1, -1, mustHaveItems );
        }

        #endregion FindLastGroup

        #region GetKeys

        internal string[] GetKeys( )
        {
            // Reads the raw key list without verifying it, so keys of groups that have since been
            // removed may still be included.
            return (string[])this.groupKeys.ToArray( typeof( string ) );
        }

        #endregion GetKeys

        #region HookupAllSubObjects

        internal void HookupAllSubObjects()
        {
            // Don't hookup until the toolbars manager is initialized otherwise
            // we can end up removing some keys which were not hooked up to groups.
            //
            if ( null == this.GalleryTool.ToolbarsManager || !this.GalleryTool.ToolbarsManager.Initialized )
                return;
            
            if ( this.isHookedToGallery )
                return;

            if ( null == this.owner.GalleryTool )
                throw new InvalidOperationException( "This collection's associated filter does not belong to a gallery" );
            
            // The flag is set before the keys are re-added, so AddRange takes the hooked path and
            // checks each key against the gallery. An unknown key throws partway through, leaving
            // only the keys before it.
            this.isHookedToGallery = true;

			// Copy the contents of the ArrayList to a temporary string array
            // and clear the ArrayList and call AddRange to re-add the keys.
            // This is necessary to handle any invalid keys contained in the list.
            //
            string[] keys = (string[])this.groupKeys.ToArray(typeof(string));

            // InternalAdd re-inserts each key into groupKeys, so the list is emptied first to
            // avoid duplicates.
            this.groupKeys.Clear();

			this.AddRange(keys);
        }

        #endregion HookupAllSubObjects

        #region Initialize

        internal void Initialize( GalleryToolItemGroupFilter owningFilter )
        {
            this.owner = owningFilter;

            // We don't know our parent until after deserialization, so the
            // keys are hooked up here or when the filter itself is hooked up.
            // If the toolbars manager is not initialized this may be called
            // before the toolbars manager hooks subobjects which would remove
            // all the keys, so we don't hookup until the toolbars manager is
            // initialized.
            //
            PopupGalleryTool tool = this.owner.GalleryTool;
            // Only marks the collection as hooked. Any keys already in groupKeys are not turned
            // into groups here.
            if ( null != tool && null != tool.ToolbarsManager && tool.ToolbarsManager.Initialized )
                this.isHookedToGallery = true;
        }

        #endregion Initialize

        #region InternalAdd

        internal void InternalAdd( int index, GalleryToolItemGroup group )
        {
            group.VerifyNotDisposed();

            // Disallow adding the default group.
            // 
            if ( group == this.GalleryTool.DefaultGroup )
                throw new InvalidOperationException( "The default group cannot be added to a group filter" );

			// Stale entries are removed first so the index lines up with the current list and with
			// groupKeys.
			this.VerifyContents( );

			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert(index, group);

            // The key is inserted at the same index as the group so both lists keep matching
            // positions.
            this.groupKeys.Insert( index, group.Key );

			this.NotifyPropChange(PropertyIds.Groups);
		}

		#endregion InternalAdd

		#region InternalClear

        /// <summary>
        /// removeKeys false keeps the key strings while dropping the group objects, so they can be
        /// bound to groups again later.
        /// </summary>
        internal void InternalClear( bool notifyListeners, bool removeKeys )
		{            
            // must verify before we do this
            if ( notifyListeners )
                this.VerifyContents();

			// Count runs VerifyContents itself on every loop check.
			for ( int i = 0; i < this.Count; i++ )
			{
				GalleryToolItemGroup old = this[i];
                old.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			this.InternalClear();

            if ( removeKeys )
                this.groupKeys.Clear( );

            if ( notifyListeners )
			    this.NotifyPropChange(PropertyIds.Groups);
		}

		#endregion InternalClear

		#region InternalRemove

        internal void InternalRemove( GalleryToolItemGroup group )
        {
            if ( null == group )
                return;
            
            this.VerifyContents( );

            // The index is taken before the removal so the matching key slot can be dropped too.
            int index = this.IndexOf( group );
            if ( index >= 0 )
            {
                base.InternalRemove( group );
                this.groupKeys.RemoveAt( index );
            }
            
            // Remove observers of the property change event.
			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.NotifyPropChange(PropertyIds.Groups);
        }

		#endregion InternalRemove

        #region UnhookAllSubObjects

        internal void UnhookAllSubObjects()
        {
            if ( !this.isHookedToGallery )
                return;

            // The key list is kept so that a later hookup can resolve the same keys against
            // another toolbars manager.
            this.isHookedToGallery = false;

            // don't unmap our keys - just removed the subobjects since they will be bound to
            // another toolbars manager
            //
            this.InternalClear( false, false );
        }

        #endregion UnhookAllSubObjects

        #region VerifyContents

        /// <summary>
        /// Runs again only when the gallery's group version has changed. Any group that is disposed
        /// or no longer in the gallery is removed from both lists at the same index.
        /// </summary>
        private void VerifyContents()
        {
            PopupGalleryTool tool = this.GalleryTool;
            if ( null != tool && tool.Groups.Version != this.lastGroupsVersion )
            { 
                this.lastGroupsVersion = tool.Groups.Version;

                for ( int i = 0; i < base.Count; i++ )
                {
                    GalleryToolItemGroup group = base.GetItem(i) as GalleryToolItemGroup;

                    // Remove items that have been disposed or are no longer in the
                    // group collection.
                    // 
                    if ( ((DisposableObject)group).Disposed || !tool.Groups.Contains( group ) )
                    {
                        this.InternalRemoveAt( i );
                        this.groupKeys.RemoveAt( i );
                        // The loop steps back one place because removal shifts the next item into
                        // slot i.
                        i--;
                    }
                }
            }
        }

        #endregion VerifyContents

		#endregion Methods for Managing the Collection

		#region Properties
		#region this[ int index ]
		/// <summary>
		/// Gets the item at the specified index within the collection.
		/// </summary>
		public GalleryToolItemGroup this[ int index ]
		{
            get 
            {
                this.VerifyContents();
                return (GalleryToolItemGroup)base.GetItem(index); 
            }
        }
		#endregion this[ int index ]
		#region this[ string key ]
		/// <summary>
		/// Gets the item for the specified key within the collection.
		/// </summary>
		public GalleryToolItemGroup this[ string key ]
		{
            get 
            { 
                this.VerifyContents();
                return (GalleryToolItemGroup)base.GetItem(key); 
            }
        }
        #endregion this[ string key ]

        /// <summary>
        /// Returns the <see cref="UltraToolbarsManager"/> associated with this tool's collection.
        /// </summary>
        /// <returns>A <see cref="UltraToolbarsManager"/> object or null if the tool is not in a collection.</returns>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Returns null while the owner filter is not in a filter collection.
                if ( null != this.owner.ParentCollection )
                    return this.owner.ParentCollection.ToolbarsManager;

                return null;
            }
        }

        /// <summary>
        /// Returns the gallery owner of the group objects referenced by this collection
        /// </summary>
        internal PopupGalleryTool GalleryTool
        {
            get 
            {
                if ( null != this.owner.ParentCollection )
                    return this.owner.ParentCollection.GalleryTool;
                return null;
            }
        }
		#endregion Properties

        #region IList Members

        int IList.Add(object value)
        {
            if ( null == value )
                throw new ArgumentNullException( "value", "Can't add a null value to a GroupKeys collection" );

            string key = value as string;
            if ( null != key )
            {
                this.Add( key );
                // Assumes the key was appended at the end. When unhooked, Count reflects groups
                // rather than keys, so this index may not match.
                return this.Count - 1;
            }

            GalleryToolItemGroup group = value as GalleryToolItemGroup;
            if ( null == group )
                throw new ArgumentException( string.Format( "Can't add a '{0}' object to a GroupKeys collection", value.GetType( ).Name ) );

            this.Add( group.Key );
            return this.Count - 1;
        }

        void IList.Insert(int index, object value)
        {
            if ( null == value )
                throw new ArgumentNullException( "value", "Can't insert a null value into a GroupKeys collection" );

            string key = value as string;
            if ( null != key )
            {
                this.Insert( index, key );
                return;
            }

            GalleryToolItemGroup group = value as GalleryToolItemGroup;
            if ( null == group )
                throw new ArgumentException( string.Format( "Can't insert a '{0}' object to a GroupKeys collection", value.GetType( ).Name ) );

            this.Insert( index, group.Key );
        }

        /// <summary>
        /// Returns false indicating that the collection is not fixed.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return false; }
        }

        void IList.Remove(object value)
        {
            if ( null == value )
                throw new ArgumentNullException("Can't remove a null value from a GroupKeys collection" );

            string key = value as string;
            if ( null != key )
            {
                this.Remove( key );
                return;
            }

            GalleryToolItemGroup group = value as GalleryToolItemGroup;
            if ( null == group )
                throw new ArgumentException( string.Format( "Can't remove a '{0}' object from a GroupKeys collection", value.GetType( ).Name ) );

            this.Remove( group.Key );
        }

        object IList.this[int index]
        {
            get 
            {
                return this[index];
            }
            set
            {
                // Replacing an item by index is not supported.
                throw new NotSupportedException("Set not supported in GroupKeys collection");
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new GalleryToolItemGroupKeysCollectionEnumerator( this );
        }

        bool IList.Contains(object c)
        {
            return this.Contains( c );
        }

        #endregion // IList Members

        #region GalleryToolItemGroupKeysCollectionEnumerator class

        private class GalleryToolItemGroupKeysCollectionEnumerator : IEnumerator
        {
            private GalleryToolItemGroupKeysCollection groups;
            private int position = -1;
            public GalleryToolItemGroupKeysCollectionEnumerator( GalleryToolItemGroupKeysCollection groups )
            {
                this.groups = groups;
            }

            public bool MoveNext()
            {
                // The contents are re-verified on each step so the bound follows any groups that
                // were dropped while enumerating.
                this.groups.VerifyContents();

                if (this.position < this.groups.Count - 1)
                {
                    this.position++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                this.position = -1;
            }

            object IEnumerator.Current
            {
                get 
                {
                    this.groups.VerifyContents();
                    return this.groups.GetItem(this.position) as GalleryToolItemGroup; 
                }
            }
                
        }
        #endregion // GalleryToolItemGroupKeysCollectionEnumerator class

        #region GalleryToolItemGroupKeysCollectionUITypeEditor class

        /// <summary>
        /// Specific UIType class for the GroupKeysCollection.
        /// </summary>
        public sealed class GalleryToolItemGroupKeysCollectionUITypeEditor : UITypeEditor
        {
            private ITypeDescriptorContext context;
            private bool ignoreChangedEvents;
            private bool ignoreChangingEvents;

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                if (provider != null)
                {
                    // With no editor service, the value is returned without changes.
                    IWindowsFormsEditorService service1 = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
                    if (service1 == null)
                    {
                        return value;
                    }
                    this.context = context;

                    GalleryToolItemGroupKeysCollection keys = value as GalleryToolItemGroupKeysCollection;
                    if ( null == keys )
                        return value;

                    // save the original keys
                    string[] origKeys = new string[ keys.Count ];
                    for ( int i = 0; i < origKeys.Length; i++ )
                        origKeys[i] = keys[i].Key;
                    
                    GalleryToolItemGroupKeysCollectionEditorForm dlg = new GalleryToolItemGroupKeysCollectionEditorForm( keys );
                    
                    bool restoreKeys = false;

                    // set up for listening for change events while in the dialog
                    IComponentChangeService componentChangeSvc=null;
                    try
                    {
                        if ( null != this.context )
                        {
                            componentChangeSvc = (IComponentChangeService)this.context.GetService( typeof(IComponentChangeService ) );
                            if ( null != componentChangeSvc )
                            {
                                this.ignoreChangingEvents = false;
                        
                                this.ignoreChangedEvents = false;

                                // Component changes made while the dialog is open are passed on to
                                // the edited property's context, each only once per edit.
                                componentChangeSvc.ComponentChanged += new ComponentChangedEventHandler( this.OnComponentChanged );
                                componentChangeSvc.ComponentChanging += new ComponentChangingEventHandler( this.OnComponentChanging );
                            }
                        }
                        
                        if ( DialogResult.OK == service1.ShowDialog( dlg ) )
                        {
                            // Return the value that was passed in rather than a list
                            // of collected values.
                            //
                            return value;
                        }

                        // Any result other than OK, and any exception raised by the dialog,
                        // triggers a restore in the finally block.
                        restoreKeys = true;
                    }
                    finally
                    {
                        if ( restoreKeys )
                        {
                            keys.Clear();
                            // AddRange throws here if a saved key no longer names a group. In that
                            // case the listeners are not removed and the dialog is not disposed.
                            keys.AddRange( origKeys );
                        }
                        
                        if ( null != componentChangeSvc )
                        {
                            componentChangeSvc.ComponentChanged -= new ComponentChangedEventHandler( this.OnComponentChanged );
                            componentChangeSvc.ComponentChanging -= new ComponentChangingEventHandler( this.OnComponentChanging );
                        }

                        dlg.Dispose();
                    }
                }
                return value;
            }


            private void OnComponentChanged( object sender, ComponentChangedEventArgs e )
            {
                // Changes raised by the edited instance itself are not passed on. The flag limits
                // forwarding to the first foreign change.
                if ( false == this.ignoreChangedEvents && sender != this.context.Instance )
                {
                    this.ignoreChangedEvents = true;
                    this.context.OnComponentChanged();
                }
            }

            private void OnComponentChanging( object sender, ComponentChangingEventArgs e )
            {
                if ( false == this.ignoreChangingEvents && sender != this.context.Instance )
                {
                    this.ignoreChangingEvents = true;
                    this.context.OnComponentChanging();
                }
            }

        }
        #endregion //GalleryToolItemGroupKeysCollectionUITypeEditor class
	}
}
