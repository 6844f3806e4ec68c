namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing.Design;
	using System.Drawing.Text;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	/// <summary>
	/// A collection of <see cref="GalleryToolItemGroupFilter"/> objects, available via the
	/// <see cref="PopupGalleryTool.GroupFilters"/> property.
	/// </summary>
	[ Serializable(), ListBindable(false),
	Editor(typeof(GalleryToolItemGroupFilterCollectionUITypeEditor), typeof(UITypeEditor))
	]
	public class GalleryToolItemGroupFilterCollection : KeyedSubObjectsCollectionBase, ISerializable, IList, ICollection, IEnumerable
	{

		#region Private Members

		private PopupGalleryTool	owningGallery;
		/// <summary>
		/// Holds filters read by the deserialization constructor until Initialize adds them to the
		/// collection once the owning gallery is known.
		/// </summary>
		private ArrayList			deserializedFilters;
		/// <summary>
		/// Starts at 5 and only grows, raised to the serialized "Count" when that is larger, so
		/// InitialCapacity never drops below 5.
		/// </summary>
		private int 				initialCapacity = 5;
		/// <summary>
		/// Bumped on every add, remove, clear and child property change so callers can tell that
		/// the contents or a filter changed.
		/// </summary>
		private int					version = 0;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public GalleryToolItemGroupFilterCollection(PopupGalleryTool owningGallery)
		{
			this.owningGallery = owningGallery;
		}

		/// <summary>
		/// Constructor used for deserialization
		/// </summary>
		/// <param name="info">Information about the serialized collection.</param>
		/// <param name="context">The source of the serialized data.</param>
		protected GalleryToolItemGroupFilterCollection( SerializationInfo info, StreamingContext context )
		{
			// Entries are told apart by value type. Filter values are buffered, while "Count" and
			// "Tag" are read by name and any other entry is ignored.
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Value is GalleryToolItemGroupFilter )
				{
					// The filters cannot be added yet because there is no owning gallery, so they
					// wait in DeserializedFilters until Initialize runs.
					GalleryToolItemGroupFilter filter = Utils.DeserializeProperty( entry, typeof( GalleryToolItemGroupFilter ), null ) as GalleryToolItemGroupFilter;
					if ( null != filter )
						this.DeserializedFilters.Add( filter );
				}
				else
				{
					switch( entry.Name )
					{
						case "Count":
						{
							int count = (int)Utils.DeserializeProperty( entry, typeof(int), initialCapacity );
							this.initialCapacity = Math.Max(this.initialCapacity, count);
							// A zero or negative count leaves the buffer to be created lazily by
							// DeserializedFilters, with at least the default capacity.
							if ( 0 >= count )
								break;

							// Any filters already buffered before "Count" arrives are discarded
							// here, because this assignment replaces the list.
							this.deserializedFilters = new ArrayList(count);
							break;
						}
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
			// "Count" is written first so that reading back can size the buffer. Filters are
			// written under their index as names, for example "0", "1" and "2" for three filters.
			Utils.SerializeProperty( info, "Count", this.Count );
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString( ), this[i] );
		
			base.SerializeTag( info );
		}

		#endregion ISerializable Implementation

		#region AllowDuplicateKeys

		/// <summary>
		/// Returns false since keys must be unique.
		/// </summary>
		public override bool AllowDuplicateKeys { get { return false; } }

		#endregion AllowDuplicateKeys

		#region AllowEmptyKeys

		/// <summary>
		/// Returns false since keys must be unique.
		/// </summary>
		public override bool AllowEmptyKeys { get { return false; } }

		#endregion AllowEmptyKeys

		#region InitialCapacity
		
		/// <summary>
		/// InitialCapacity for this collection [read-only]
		/// </summary>
		protected override int InitialCapacity { get { return this.initialCapacity; } }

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
			// call InternalClear( isDisposing=true )
			InternalClear(true);

			// Filters are disposed through InternalClear(true) before the base dispose runs, and
			// no change notification is raised.
			base.OnDispose();
		}
		#endregion OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Invoked when one of the subobjects in the collection has made a property change.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// A change inside any filter also counts as a change to the collection for anyone
			// comparing Version.
			this.version++;
			this.NotifyPropChange( PropertyIds.Filters, propChange );
			base.OnSubObjectPropChanged( propChange );
		}
		#endregion OnSubObjectPropChanged

		#region PreventSerialization

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override bool PreventSerialization
		{
			// An empty collection is never serialized.
			get { return 0 == this.Count; }
		}

		#endregion PreventSerialization

		#region ToolbarsManager

		public UltraToolbarsManager ToolbarsManager
		{
			// Throws if the collection was built without an owning gallery and Initialize has not
			// yet supplied one.
			get { return this.owningGallery.ToolbarsManager; }
		}

		#endregion ToolbarsManager

		#region Methods for the Collection

		#region Add
		/// <summary>
		/// Adds a new item.
		/// </summary>
		public int Add( GalleryToolItemGroupFilter filter )
		{
			// Add always appends, so the returned index is the count before the insert.
			int index = this.Count;
			this.InternalAdd( index, filter );

			return index;
		}

		#region ( string )

		public GalleryToolItemGroupFilter Add( string key )
		{
			GalleryToolItemGroupFilter newFilter = new GalleryToolItemGroupFilter( key );
			this.Add( newFilter );
			return newFilter;
		}

		#endregion ( string )

		#endregion Add

		#region AddRange

		/// <summary>
		/// Adds an array of filters to the collection.
		/// </summary>
		public void AddRange( GalleryToolItemGroupFilter[] filters )
		{
			foreach ( GalleryToolItemGroupFilter filter in filters )
				this.Add( filter );
		}

		#endregion AddRange

		#region Clear
		/// <summary>
		/// Removes all items from the collection instance.
		/// </summary>
		public void Clear()
		{
			this.InternalClear(false);
		}
		#endregion Clear		

		#region Insert
		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// </summary>
		public void Insert( int index, GalleryToolItemGroupFilter filter )
		{
			this.InternalAdd( index, filter );
		}

		#region ( int, string )

		/// <summary>
		/// Inserts a filter into the collection at the specified index.
		/// </summary>
		/// <param name="index">Index at which to insert the new filter object.</param>
		/// <param name="key">Key of the new filter object.</param>
		/// <returns></returns>
		public GalleryToolItemGroupFilter Insert( int index, string key )
		{
			GalleryToolItemGroupFilter newFilter = new GalleryToolItemGroupFilter( key );
			this.Insert( index, newFilter );
			return newFilter;
		}

		#endregion ( int, string )

		#endregion Insert		

		#region Remove
		/// <summary>
		/// Removes the specified filter from the collection.
		/// </summary>
		public void Remove( GalleryToolItemGroupFilter filter )
		{
			this.InternalRemove( filter );
		}

		#region ( by index )
		/// <summary>
		/// Removes the filter from the collection based on its index.
		/// </summary>
		/// <param name="index">Index of the filter to remove.</param>
		public void RemoveAt( int index )
		{
			GalleryToolItemGroupFilter filter = this[index];
			if ( null != filter )
                this.InternalRemove( filter );
		}

		#endregion ( by index )
		#endregion Remove		

		#region Reset
		/// <summary>
		/// Restores the collection to its default state by removing all items and resetting the tag of the object.
		/// </summary>
		public void Reset()
		{
			this.ResetTag();
			this.Clear();
		}
		#endregion Reset		

		#region ShouldSerialize

		public bool ShouldSerialize()
		{
			// The collection is written when it holds a tag or at least one filter.
			return this.ShouldSerializeTag() || 0 < this.Count;
		}

		#endregion ShouldSerialize

		#endregion Methods for the Collection

		#region Methods for Managing the Collection

		#region Clone

		// Added Clone methods to the appropriate collection and item properties.
		// 
		internal GalleryToolItemGroupFilterCollection Clone( PopupGalleryTool newOwner )
		{
			// Each filter is cloned and added through Add, so the copies are hooked to the new
			// owner. The originals stay with this collection.
			GalleryToolItemGroupFilterCollection clonedCol = new GalleryToolItemGroupFilterCollection( newOwner );

			foreach ( GalleryToolItemGroupFilter item in this )
				clonedCol.Add( item.Clone( ) );

			return clonedCol;
		}

		#endregion Clone

		#region HookupAllSubObjects

		internal void HookupAllSubObjects()
		{
			foreach( GalleryToolItemGroupFilter filter in this )
				filter.HookupAllSubObjects();
		}

		#endregion HookupAllSubObjects

		#region Initialize

		/// <summary>
		/// Initializes the collection by adding all objects that were deserialized to them.
		/// </summary>
		/// <param name="galleryTool"></param>
		internal void Initialize( PopupGalleryTool galleryTool )
		{
			// Do not call HookupAllSubObjects here because UltraToolbarsManager must be initialized and
			// the Groups collection must have been hooked up.
			//
			this.owningGallery = galleryTool;

			// Uses base.InternalAdd, which skips this class's ownership checks and notification,
			// so the change handler is attached here. The buffer is not cleared, so calling this
			// twice adds the filters twice.
			foreach( GalleryToolItemGroupFilter filter in this.DeserializedFilters )
			{
				filter.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				base.InternalAdd( filter );
			}
		}

		#endregion Initialize

		#region InternalAdd
		/// <summary>
		/// Adds a item to the collection without notifying the collection contents are changing
		/// or that the collection has changed.
		/// <para>NOTE: This method should only be used when adding items to the collection from within
		/// another method that as already notified listeners that the collection is changing.</para>
		/// </summary>
		internal void InternalAdd( int index, GalleryToolItemGroupFilter filter )
		{
			// Disposed filters, and filters that already belong to another collection, are
			// rejected before any state changes.
			filter.VerifyNotDisposed();

			filter.VerifyNotOwned();

			// The version is bumped before the insert, so it changes even if the insert throws.
			this.version++;

			// Subscribing before the insert makes sure the collection receives the filter's
			// changes as soon as it is a member.
			filter.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert(index, filter);
			
			// Bind the filter to the toolbars manager if it is already initialized
			filter.HookupAllSubObjects();
			
			this.NotifyPropChange(PropertyIds.GroupFilters);
		}
		#endregion InternalAdd		

		#region InternalClear
		/// <summary>
		/// Clears all items from the collection.
		/// </summary>
		internal void InternalClear(bool isDisposing)
		{
			// Each filter is unsubscribed and then either disposed or unhooked before the base
			// list is emptied. After that the filters are no longer reachable.
			this.version++;

			for (int i = 0; i < this.Count; i++)
			{
				GalleryToolItemGroupFilter filter = this[i];
				filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// When disposing, the filters are destroyed. On a plain Clear they are only
				// unhooked, so a caller holding a reference can still reuse them.
				if (isDisposing)
					filter.Dispose();
				else
					filter.UnhookAllSubObjects();
			}

			this.InternalClear();

			// Listeners are not notified during dispose, because the owner is going away.
			if (!isDisposing)
				this.NotifyPropChange(PropertyIds.GroupFilters);
		}
		#endregion InternalClear		

		#region InternalRemove
        /// <summary>
		/// Removes the specified filter from the collection.
        /// <para>NOTE: This method is used internally to remove the filter without 
		/// notifying any listeners.</para>
        /// </summary>
        internal void InternalRemove( GalleryToolItemGroupFilter filter )
        {
            // Null is ignored rather than rejected.
            if ( null == filter )
                return;

			this.version++;

			// The filter is taken out of the list before it is unsubscribed and unhooked. Its
			// key-list changes during unhooking therefore no longer reach this collection.
			base.InternalRemove( filter );

			filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            filter.UnhookAllSubObjects( );

			this.NotifyPropChange(PropertyIds.GroupFilters);
        }
		#endregion InternalRemove

		#endregion Methods for Managing the Collection

		#region Properties

		#region this[ int index ]
		/// <summary>
		/// Gets the item at the specified index within the collection.
		/// </summary>
		public GalleryToolItemGroupFilter this[ int index ]
		{
			get { return (GalleryToolItemGroupFilter)this.GetItem(index); }
		}
		#endregion this[ int index ]
		#region this[ string key ]
		/// <summary>
		/// Gets the item for the specified key within the collection.
		/// </summary>
		public GalleryToolItemGroupFilter this[ string key ]
		{
			get { return (GalleryToolItemGroupFilter)this.GetItem(key); }
		}
		#endregion this[ string key ]

		#region GalleryTool
		/// <summary>
		/// Returns the <see cref="PopupGalleryTool"/> tool to which this collection belongs.
		/// </summary>
		internal PopupGalleryTool GalleryTool
		{
			get { return this.owningGallery; }
		}

		#endregion GalleryTool

		#region DeserializedFilters

		private System.Collections.ArrayList DeserializedFilters
		{
			get
			{
				if ( null == this.deserializedFilters )
					this.deserializedFilters = new System.Collections.ArrayList( this.InitialCapacity );

				return this.deserializedFilters;
			}
		}

		#endregion DeserializedFilters

		#region Version

		internal int Version
		{
			get { return this.version; }
		}

		#endregion Version

		#endregion // Properties

		#region IList Members

		int IList.Add(object value)
		{
			if ( null == value )
				throw new ArgumentNullException( "value", "Can't add a null value to a GroupFilters collection" );

			GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;
			if ( filter == null )
				throw new ArgumentException( string.Format( "Can't add a '{0}' object to a GroupFilters collection", value.GetType( ).Name ) );

			return this.Add( filter );
		}

		void IList.Insert(int index, object value)
		{
			if ( null == value )
				throw new ArgumentNullException( "value", "Can't insert a null value into a GroupFilters collection" );

			GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;
			if ( filter == null )
				throw new ArgumentException( string.Format( "Can't insert a '{0}' object to a GroupFilters collection", value.GetType( ).Name ) );

			this.Insert( index, filter );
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
				throw new ArgumentNullException("Can't remove a null value from a GroupFilters collection" );

			GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;
			if ( filter == null )
				throw new ArgumentException( string.Format( "Can't remove a '{0}' object from a GroupFilters collection", value.GetType( ).Name ) );

			this.Remove( filter );
		}

		object IList.this[int index]
		{
			get 
			{
				return this[index];
			}
			set
			{
				// Replacing an item by index is not supported. Use RemoveAt and then Insert
				// instead.
				throw new NotSupportedException("Set not supported in GroupFilters collection");
			}
		}

		bool IList.Contains(object c)
		{
			return this.Contains( c );
		}

		#endregion IList Members

		#region GalleryToolItemGroupFilterCollectionUITypeEditor class

		internal sealed class GalleryToolItemGroupFilterCollectionUITypeEditor : PopupGalleryTool.GalleryToolCollectionEditor
		{
			public GalleryToolItemGroupFilterCollectionUITypeEditor(Type type) : base(type)
			{
			}

			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				// MdiWindowListTool is checked first and always gets no editor.
				if (context.Instance is MdiWindowListTool)
					return UITypeEditorEditStyle.None;

				ToolBase baseTool = context.Instance as ToolBase;
				if (baseTool == null)
				{
					// In the customize dialog the instance is a surrogate, so the real tool is
					// read from it.
					CustomizeToolSurrogate surrogateTool = context.Instance as CustomizeToolSurrogate;
					if ( surrogateTool != null )
						baseTool = surrogateTool.Tool;
				}

				// Tools whose settings come from inheritance get no editor, so they cannot be
				// edited here.
				if ( baseTool != null && baseTool.InheritedResolved )
					return UITypeEditorEditStyle.None;

				return base.GetEditStyle(context);
			}

			protected override object CreateInstance(System.Type itemType)
			{
				// Only GalleryToolItemGroupFilter or a base type of it may be requested.
				if (itemType == null || !itemType.IsAssignableFrom(typeof(GalleryToolItemGroupFilter)))
					throw new ArgumentException("Cannot create instance of the specified type", "itemType");

				PopupGalleryTool popupGalleryTool = base.Context.Instance as PopupGalleryTool;
				if ( popupGalleryTool != null )
				{
					// Picks the first unused name, trying "Filter1", then "Filter2", and so on. If
					// "Filter1" and "Filter2" exist, the new filter gets "Filter3" as both its key
					// and its caption text.
					string baseKey = "Filter";
					string check;
					int suffix = 1;
					do
					{
						check = baseKey + suffix;
						suffix++;
					}
					while ( popupGalleryTool.GroupFilters.Exists( check ) );

					return new GalleryToolItemGroupFilter( check, check );
				}

				return base.CreateInstance(itemType);
			}
		}
		#endregion //GalleryToolItemGroupFilterCollectionUITypeEditor class
	}
}
