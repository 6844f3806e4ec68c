using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;

using Infragistics.Shared;
using System.Drawing.Design;

using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of <see cref="GalleryToolItem"/>s.
	/// </summary>
	[Serializable()]
	[EditorAttribute(typeof(GalleryToolItemCollection.GalleryToolItemCollectionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[ListBindable(false)]
	public class GalleryToolItemCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase,
		ISerializable,
		IList
	{
		private PopupGalleryTool	owner;

		private System.Collections.ArrayList	deserializedItems;
		
        private int                         initialCapacity = 5;

		private int version = 0;

		/// <summary>
		/// Initializes a new instance of a <see cref="GalleryToolItemCollection"/>.
		/// </summary>
		public GalleryToolItemCollection( PopupGalleryTool owner )
		{
			this.owner = owner;
		}

		#region GalleryToolItemCollectionUITypeEditor
		internal sealed class GalleryToolItemCollectionUITypeEditor : PopupGalleryTool.GalleryToolCollectionEditor
		{
			public GalleryToolItemCollectionUITypeEditor( Type type )
				: base( type ) {}

			public override UITypeEditorEditStyle GetEditStyle( System.ComponentModel.ITypeDescriptorContext context )
			{
				// If we are customzing an MdiWindowList, the only settings 
				// under our control are the Separators, so disable the ellipsis
				// button. 
				if ( context.Instance is MdiWindowListTool )
					return UITypeEditorEditStyle.None;

				// The edited instance may be a tool itself or a customize surrogate that wraps
				// one; either way an inherited tool gets no editor button.
				ToolBase tool = context.Instance as ToolBase;

				// The instance might also be a Surrogate object. 
				if ( tool == null )
				{
					CustomizeToolSurrogate surrogate = context.Instance as CustomizeToolSurrogate;
					if ( surrogate != null )
						tool = surrogate.Tool as ToolBase;
				}

				if ( tool != null && tool.InheritedResolved )
					return UITypeEditorEditStyle.None;

				return base.GetEditStyle( context );
			}

			protected override object CreateInstance( Type itemType )
			{	
				// Only types that a GalleryToolItem can be assigned to are accepted, so the
				// designer can never be handed some unrelated type from this editor.
				if ( itemType == null || !itemType.IsAssignableFrom( typeof( GalleryToolItem ) ) )
				{
					throw new ArgumentException( "Cannot create instance of the specified type", "itemType" );
				}
				else
				{
                    PopupGalleryTool galleryTool = this.Context.Instance as PopupGalleryTool;
                    
                    if (galleryTool != null)
                    {
                        // start with a base itemKey of "Item" and create
                        // keys by tacking an iterator to the base key until
                        // we get a unique key
                        //
                        string baseKey = "Item";
                        string newItemKey;
                        int iter = 1;

                        // Keys are tried as Item1, Item2, Item3 and so on; with Item1 and Item2
                        // already present the new item gets Item3. The loop always ends because
                        // each pass tries a new number.
                        do
                        {
                            // convert the iterator into a string and append
                            // it to the key
                            //
                            newItemKey = baseKey + iter.ToString();

                            // increment the iterator in the event we need
                            // to loop through again
                            //
                            iter++;

                            // loop until we find a unique key
                            //
                        } while ( galleryTool.Items.Exists( newItemKey ) );

                        // return a new GalleryToolItem with the unqiue key 
                        // we generated
                        //
                        return new GalleryToolItem(newItemKey,newItemKey);
                    }

					// Without a gallery tool as the edited instance, creation falls back to the
					// base editor and no unique key is generated.
					return base.CreateInstance( itemType );
				}
			}
		}
		#endregion
		#region ISerializable Members

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected GalleryToolItemCollection( SerializationInfo info, StreamingContext context )
		{
			// Entries are read by type rather than by name, so every item is picked up whatever
			// index name it was saved under.
			SerializationInfoEnumerator	enumerator	= info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				if ( entry.Value is GalleryToolItem )
				{
					// cast to an object then to GalleryToolItem. This is because
					// during the graphical deserialization conversion process
					// the item is brought in as a Component.
					GalleryToolItem item = ( GalleryToolItem )( object )Utils.DeserializeProperty( entry,
						typeof( GalleryToolItem ),
						null );

					if ( item != null )
					{
						this.DeserializedItems.Add( item );
					}
				}
				else
				{
					switch (entry.Name)
					{
						case "Count":
						{
							// A saved Count can only raise the initial capacity, never lower it
							// below the default of 5.
							int value = ( int )( object )Utils.DeserializeProperty( entry,
																					typeof( int ),
																					this.initialCapacity );

							this.initialCapacity = Math.Max( this.initialCapacity, value );

							// The list is pre-sized only when no item was read before the Count
							// entry; when it already exists it is kept so those items are not
							// lost.
							if ( value > 0 && this.deserializedItems == null )
								this.deserializedItems = new ArrayList( value );
						}
						break;

						case "Tag":

							this.DeserializeTag( entry );
							break;
					}
				}
			}		
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Count is written first, then each item under its index as the entry name, so reading
			// it back can size the list before the items arrive.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				Utils.SerializeProperty( info,
					i.ToString(),
					this[ i ] );
			}

			this.SerializeTag( info );
		}

		#endregion

		/// <summary>
		/// Returns a read only value indicating if two <see cref="KeyedSubObjectBase"/>s can be added to the collection with the same key.
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			get{ return false; }
		}

		/// <summary>
		/// Returns a read only value indicating if the collection can store <see cref="KeyedSubObjectBase"/>s whose key is null or String.Empty.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get{ return false; }
		}

		/// <summary>
		/// Initial capacity of the internal list.
		/// </summary>
		protected override int InitialCapacity { get { return this.initialCapacity; } }

		/// <summary>
		/// Returns a read yonly value indicating if the collection can be changed.
		/// </summary>
		public override bool IsReadOnly { get { return false; } }
		
		/// <summary>
		/// Called when the object is being disposed of.
		/// </summary>
		protected override void OnDispose()
		{
			this.InternalClear( true );

			base.OnDispose();
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Version rises on every add, insert, remove, clear and item property change, so a
			// caller holding an older value can tell its view is out of date.
			this.version ++;

			this.NotifyPropChange( PropertyIds.GalleryToolItem,
									propChange );

			// notify the toolbars
			base.OnSubObjectPropChanged(propChange);
		}	

		/// <summary>
		/// For internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool PreventSerialization
		{
			get
			{
				// An empty collection is not written out at all.
				return this.Count == 0;
			}
		}

		/// <summary>
		/// Adds a <see cref="GalleryToolItem"/> to the end of the collection.
		/// </summary>
		public int Add( GalleryToolItem item )
		{
			// The index returned is the count before the add, that is the slot the new item now
			// fills.
			int index = this.Count;
			this.InternalAdd( index, item );

			return index;
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public GalleryToolItem Add( string key )
		{
			GalleryToolItem item = new GalleryToolItem( key );

			this.Add( item );

			return item;
		}

		/// <summary>
		/// Adds one or more <see cref="GalleryToolItem"/>s to the collection.
		/// </summary>
		public void AddRange( GalleryToolItem[] items )
		{
			// Items are added one by one in order; if one fails its checks, the items before it
			// stay in the collection.
			foreach( GalleryToolItem item in items )
				this.Add( item );
		}


		/// <summary>
		/// Removes all <see cref="GalleryToolItem"/>s from the collection.
		/// </summary>
		public void Clear()
		{
			this.InternalClear( false );
		}

		/// <summary>
		/// Inserts a <see cref="GalleryToolItem"/> to a specific index in the collection.
		/// </summary>
		public void Insert( int index, GalleryToolItem item )
		{
			this.InternalAdd( index, item );
		}

		/// <summary>
		/// Inserts an item into the collection.
		/// </summary>
		public GalleryToolItem Insert( int index, string key )
		{
			GalleryToolItem item = new GalleryToolItem( key );

			this.Insert( index, item );

			return item;
		}

		/// <summary>
		/// Removes a <see cref="GalleryToolItem"/> from the collection.
		/// </summary>
		public void Remove( GalleryToolItem item )
		{
			this.InternalRemove( item );
		}

		/// <summary>
		/// Removes a <see cref="GalleryToolItem"/> from the collection at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index</param>
		public void RemoveAt( int index )
		{
			GalleryToolItem item = this[ index ];

			// A null item at that index is skipped rather than passed on.
			if ( item != null )
				this.InternalRemove( item );
		}

		/// <summary>
		/// Method that should be called by the property/collection editor to
		/// reset the state of the item in the collection if the user
		/// canceled chnages they made via the editor.
		/// </summary>
		public void Reset()
		{
			// The tag is reset before the items are cleared so the collection ends up with
			// neither.
			this.ResetTag();
			this.Clear();
		}

		/// <summary>
		/// Returns true if siginificant state has been changed on the object.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag() ||
				   this.Count > 0;
		}

		#region Clone

		internal GalleryToolItemCollection Clone( PopupGalleryTool newOwner )
		{
			GalleryToolItemCollection newItems = new GalleryToolItemCollection( newOwner );
			foreach( GalleryToolItem item in this ) 
			{
				newItems.Add( item.Clone() );
			}
			return newItems;
		}
		#endregion // Clone
		#region Initialize (internal)

		/// <summary>
		/// Items are added through the base list with their property change handler hooked, but
		/// the deserialized list is not emptied, so calling this twice would add them again.
		/// </summary>
		internal void Initialize( PopupGalleryTool galleryTool )
		{
			this.owner = galleryTool;
		
			// add the deserialized items back to the collection 
			// 
			foreach( GalleryToolItem item in this.DeserializedItems )
			{
				item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				base.InternalAdd( item );
			}
		}
		#endregion // Initialize (internal)
		#region InternalAdd (internal)

		/// <summary>
		/// Order matters: the item is checked as live and unowned before anything changes, so a
		/// rejected item leaves the version, the handlers and the list untouched. The handler is
		/// hooked before the insert so a property change raised while the item joins the list still
		/// reaches this collection.
		/// </summary>
		internal void InternalAdd( int index, GalleryToolItem item )
		{
			item.VerifyNotDisposed();

			item.VerifyNotOwned();

			this.version++;

            item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// add it to the list of items
            this.InternalInsert( index, item );
            
            this.NotifyPropChange( PropertyIds.Items );
		}
		#endregion // InternalAdd (internal)
		#region InternalClear (internal)

		internal void InternalClear( bool isDisposing )
		{
			this.version++;

			// Handlers are unhooked from every item before the list is emptied, so cleared items
			// no longer raise changes into this collection.
			foreach (GalleryToolItem item in this)
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				
				// Items are disposed only when the collection itself is disposed; a plain Clear
				// leaves them alive for the caller.
				if (isDisposing)
					item.Dispose();
			}

			this.InternalClear();

            // only notify when we aren't disposing
            //
            if ( !isDisposing )
                this.NotifyPropChange( PropertyIds.Items );
		}
		#endregion // InternalClear (internal)
		#region InternalRemove (internal)

		internal void InternalRemove( GalleryToolItem item )
		{
			// A null item is a no-op: neither the version nor any notification changes.
			if ( item == null )
				return;

			this.version++;

			base.InternalRemove( item );

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// A removed item is always disposed, so it cannot be added to this or any other
			// collection afterwards.
			item.Dispose();

			this.NotifyPropChange( PropertyIds.Items );
		}
		#endregion // InternalRemove (internal)
		#region SyncAppearances

		internal void SyncAppearances(AppearancesCollection appearances)
		{
			foreach(GalleryToolItem item in this)
			{
				item.SyncAppearances(appearances);
			}
		}
		#endregion //SyncAppearances

		#region Public Properties

		#region Item

		/// <summary>
		/// Returns a <see cref="GalleryToolItem"/> by its zero-based index in the collection.
		/// </summary>
		public GalleryToolItem this[ int index ]
		{
			get{ return (GalleryToolItem) this.GetItem( index ); }
		}

		/// <summary>
		/// Returns a <see cref="GalleryToolItem"/> object by its key in the
		/// collection.
		/// </summary>
		public GalleryToolItem this[ string key ] 
		{
			get { return (GalleryToolItem) this.GetItem(key); }
		}
		#endregion // Item

		#region ToolbarsManager

		/// <summary>
		/// Returns the UltraToolbarsManager that the collection belongs to
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarsManager ToolbarsManager
		{
			// This throws if the collection was built with no owner and Initialize has not yet set
			// one.
			get{ return  this.owner.ToolbarsManager; }
		}
		#endregion // ToolbarsManager

		#endregion // Public Properties
		#region Other Properties

		#region GalleryTool

		internal PopupGalleryTool GalleryTool
		{
			get{ return this.owner; }
		}
		#endregion // GalleryTool
		#region Version (internal)

		internal int Version
		{
			get{ return this.version; }
		}
		#endregion Version (internal)
		#region DeserializedItems (private)

		private System.Collections.ArrayList DeserializedItems
		{
			get
			{ 
				// Built lazily at the current initial capacity, so a stream with no items costs
				// nothing until it is needed.
				if ( this.deserializedItems == null )
					this.deserializedItems = new ArrayList( this.InitialCapacity );

				return this.deserializedItems;
			}
		}
		#endregion // DeserializedItems

		#endregion // Other Properties

		#region IList: not interested

		int IList.Add( object value )
		{
			if ( value == null )
			{
				throw new ArgumentNullException( "value", "Can't add a null value to a Items collection" );
			}
			else if ( !( value is GalleryToolItem ) )
			{
				throw new ArgumentException( "Can't add a '" + value.GetType().Name + "' object to a Items collection" );
			}
			else
			{
				return this.Add( ( GalleryToolItem )value );
			}
		}

		void IList.Insert( int index, object value )
		{
			if ( value == null )
			{
				throw new ArgumentNullException( "value", "Can't insert a null value into a Items collection" );
			}
			else if ( !( value is GalleryToolItem ) )
			{
				throw new ArgumentException( "Can't insert a '" + value.GetType().Name + "' object to a Items collection" );
			}
				else
			{
				this.Insert( index, ( GalleryToolItem )value );
			}
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		void IList.Remove( object value )
		{
			if ( value == null )
			{
				throw new ArgumentNullException( "Can't remove a null value from a Items collection" );
			}
			else if ( !( value is GalleryToolItem ) )
			{
				throw new ArgumentException( "Can't remove a '" + value.GetType().Name + "' object from a Items collection" );
			}
			else
			{
				this.Remove( ( GalleryToolItem )value );
			}
		}

					
		object IList.this[ int index ]
		{
			get
			{
				return this[ index ];
			}
			set
			{
				// Items can only be replaced by remove and insert, so that the handler and
				// notification steps always run.
				throw new NotSupportedException( "Set not supported in Items collection" );
			}
		}

		bool IList.Contains( object c )
		{
			return base.Contains( c );
		}
		#endregion // IList 
	}
}
