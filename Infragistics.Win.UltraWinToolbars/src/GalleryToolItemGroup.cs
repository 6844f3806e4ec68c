namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Infragistics.Win;
    using System.Runtime.Serialization;
    using System.Drawing.Design;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;

    /// <summary>
    ///  Represents a group element in a PopupGalleryTool.
    /// </summary>
	[ TypeConverter( typeof( Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup.GalleryToolItemGroupConverter ) ),
	Serializable()
    ]
	public partial class GalleryToolItemGroup : KeyedSubObjectBase, ISerializable, IDeserializationCallback
	{
        #region Member Variables

        private const string defaultAccessibleName = null;
        private const string defaultAccessibleDescription = null;
        private bool containsActiveItem;
        
        // the most recent width that was used to calculate the columns of this group
        private int cachedGroupWidth;

        // blank out and add setitings for defaultable string and bool values
        private string accessibleName = defaultAccessibleName;
        private string accessibleDescription = defaultAccessibleDescription;

        // keyed collection of GalleryToolItem that resides in this group
        private GalleryToolItemKeysCollection items = null;

        // group settings for each item that resides in this group
        private GalleryToolItemSettings itemSettings = null;

        // group settings which have been overridden locally in this group
        private GalleryToolItemGroupSettings settings;
        
        private const bool DEFAULT_SHOWHEADER = true;
        private string text = null;
        private bool isFilteredIn = true;

        // a reference to the containing tool, which will be cached and apply
        // settings from the tool to the group
        private PopupGalleryTool galleryTool = null;

        private string lastKey = null;
        private int cachedIndex = -1;

        #endregion Member Variables

        #region Constructor/Initializer

        internal GalleryToolItemGroup()
		{
		}

		/// <summary>
		/// Constructs a new GalleryToolItemGroup.
		/// </summary>
		/// <param name="key">The key of the group</param>
		public GalleryToolItemGroup( string key ) : this( key, key )
		{
		}

		/// <summary>
		/// Constructs a new GalleryToolItemGroup.
		/// </summary>
		/// <param name="key">The key of the group</param>
		/// <param name="text">The text in the group header</param>
		public GalleryToolItemGroup( string key, string text ) : base( key )
		{
			this.text = text;
		}

		/// <summary>
		/// Constructs a new GalleryToolItemGroup.
		/// </summary>
		/// <param name="key">The key of the group</param>
		/// <param name="itemKeys">The keys of the items that reside in this group</param>
		public GalleryToolItemGroup( string key, string[] itemKeys ) : this( key, key, itemKeys )
		{
		}

		/// <summary>
		/// Constructs a new GalleryToolItemGroup.
		/// </summary>
		/// <param name="key">The key of the group</param>
		/// <param name="text">The text that appears in the header of the group</param>
		/// <param name="itemKeys">The keys of the items that reside in this group</param>
		public GalleryToolItemGroup( string key, string text, string[] itemKeys ) : this( key, text )
		{
			// An empty key array leaves the item collection uncreated, so ShouldSerializeItems
			// stays false.
			if ( itemKeys.Length > 0 )
				Items.AddRange( itemKeys );
		}

        /// <summary>
        /// Used for default group creation
        /// </summary>
        /// <param name="galleryTool">The popup gallery that this group belongs to</param>
        internal GalleryToolItemGroup( PopupGalleryTool galleryTool )
            : this( "<DefaultGroup>", (string)null ) 
        {
            // The default group is created with its header hidden. The tool is stored directly
            // because this group is not placed in a group collection from which the GalleryTool
            // getter could find it.
            Settings.ShowHeader = DefaultableBoolean.False;
            this.galleryTool = galleryTool;
        }

        /// <summary>
        /// Initializes a new instance of the GalleryToolItemGroup class that is serializable
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		protected GalleryToolItemGroup( SerializationInfo info, StreamingContext context ) 
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "AccessibleDescription":
						this.accessibleDescription = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "AccessibleName":
						this.accessibleName = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "Items":
						this.items = (GalleryToolItemKeysCollection)Utils.DeserializeProperty( entry, typeof( GalleryToolItemKeysCollection ), null );
						break;
					case "ItemSettings":
						this.itemSettings = (GalleryToolItemSettings)Utils.DeserializeProperty( entry, typeof( GalleryToolItemSettings ), null );
						break;
					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "Settings":
						this.settings = (GalleryToolItemGroupSettings)Utils.DeserializeProperty( entry, typeof( GalleryToolItemGroupSettings ), null );
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
					case "Text":
						this.text = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
				}
			}
		}

		/// <summary>
		/// Implementation of ISerializable.GetObjectData
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )  
		{
			this.GetObjectData( info, context );
		}

	    void IDeserializationCallback.OnDeserialization( object sender )
	    {
            // Deserialized sub-objects have no owner and no change notification until here. They
            // are hooked before the virtual OnDeserialization hook so that overrides see a fully
            // wired group.
            if ( this.items != null )
            {
                this.items.Initialize( this );
                this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if ( this.itemSettings != null )
            {
                this.itemSettings.Initialize( this );
                this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if ( this.settings != null )
            {
                this.settings.Initialize( this );
                this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            this.OnDeserialization( sender );
	    }

        #endregion Constructor/Initializer

        #region Base Class Overrides

        #region Key
		/// <summary>
		/// Specifies the unique <see cref="Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup"/> identifier.
		/// </summary>
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_Key")  ]
		[ MergableProperty(false) ]
		public override string Key { get { return base.Key; } 
										set 
										{ 
											// Keeps the key in use before this assignment, so code
											// that indexed the group under its old key can still
											// find it through LastKey.
											lastKey = base.Key;

											base.Key = value;
										} }
		#endregion Key

        /// <summary>
        /// Called when the object has been released ( dereferenced by all other parties ).
        /// </summary>
        protected override void OnDispose()
        {
            // Handlers are removed before each sub-object is disposed, so disposal does not raise
            // notifications back into this group. The fields are then nulled, and a later property
            // read would create fresh instances.
            if ( this.items != null )
            {
                this.items.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.items.Dispose();
                this.items = null;
            }

            if ( this.itemSettings != null )
            {
                this.itemSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.itemSettings.Dispose();
                this.itemSettings = null;
            }

            if ( this.settings != null )
            {
                this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.settings.Dispose();
                this.settings = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Invoked when a subobject property has been changed.
        /// PropChange is a combination of the source object, property id and the action type that occured to that property
        /// </summary>
        /// <param name="propChange"><see cref="PropChangeInfo"/> provides a combination of the source object, property id and the action type that occured to the property.</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            // Let our parent know the property that the subobject changed
            //
            if ( this.items == propChange.Source )
            {
                this.NotifyPropChange( PropertyIds.Items, propChange );
                return;
            }

            if ( this.itemSettings == propChange.Source )
            {
                this.NotifyPropChange( PropertyIds.ItemSettings, propChange );
                return;
            }

            if ( this.settings == propChange.Source )
            {
                this.NotifyPropChange( PropertyIds.Settings, propChange );
                return;
            }
        }

        #endregion Base Class Overrides

        #region ShouldSerialize -or- Reset

        /// <summary>
        /// Indicates whether property should be persisted.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShouldSerializeKey()
        {
            // the key property should never be serialized - if we don't override 
            // this method then it defaults to true because this property is 
            // designer/inspector visible
            return false;
        }

        #endregion ShouldSerialize -or- Reset

        #region Methods

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			bool keyOutputed = false;
			// Output is the text, then the key in brackets. Example: text "Shapes" and key "g1"
			// give "Shapes - [g1]", and key only gives "[g1]". With no key a single space is
			// appended, so the result is never an empty string.
			if ( this.text != null && this.text.Length > 0 ) 
			{
				sb.Append( this.text );
				keyOutputed = true;
			}
				
			if ( this.Key != null && this.Key.Length > 0 ) 
			{
				if ( keyOutputed )
					sb.Append( " - [" );
				else
					sb.Append( "[" );

				sb.Append( this.Key );
				sb.Append( "]" );
			}
			else
				sb.Append( " " );
				
			return sb.ToString();
		}

		/// <summary>
		/// Returns the UIElement of this group in the specified area of the gallery instance.
		/// </summary>
		/// <param name="galleryInstance">Gallery instance</param>
		/// <param name="groupLocation">Can be 'DropDown' or 'Preview'</param>
		/// <returns>The UIElement of the group or null if there is none</returns>
		public UIElement GetUIElement( PopupGalleryTool galleryInstance, GalleryArea groupLocation )
		{
			// Groups have a UI element only in the drop-down. Any area other than DropDown or
			// Preview throws.
			switch ( groupLocation ) 
			{
				case GalleryArea.DropDown:
					return this.GetUIElementInDropDown( galleryInstance );
				case GalleryArea.Preview:
                    // Since we don't have an UIElement for group headers
                    // there is a null return for groups in the preview area.
                    //
                    return null;
				default:
					throw new ArgumentException( SR.GetString( "InvalidGalleryArea" ), "itemLocation" );
			}
		}

		/// <summary>
		/// Returns the number of columns in the specified row
		/// </summary>
		/// <param name="row">The zero-based row</param>
		/// <returns>Number of columns in the row</returns>
		internal int GetColumnsInRow( int row )
		{
			int maxColumns = this.GetColumns();

			int itemRow = 0;

			// track the column for the current item
			int itemColumn = 0;

			foreach( GalleryToolItem galleryItem in this.Items )
			{
				// the first element in a row never wraps; otherwise check
				// whether the column span will push it over the max number
				// of columns avaliable within this group
				if ( itemColumn != 0 && itemColumn + galleryItem.ColumnSpan > maxColumns )
				{
					if ( itemRow == row )
						return itemColumn;
					
					itemColumn = 0;
					itemRow++;
				}

				// update the current column based on
				// the column span for this element
				itemColumn += galleryItem.ColumnSpan;
			}

			// Reached for the last row, or when there are fewer rows than requested, and also with
			// no items at all, which returns 0.
			return itemColumn;
		}

		/// <summary>
		/// Returns the item that resides at the specified row and column within this group
		/// </summary>
		/// <param name="row">The row of the item</param>
		/// <param name="column">The column of the item</param>
		/// <returns>The GalleryToolItem at the specified row and column or null if no item is at that location</returns>
		internal GalleryToolItem GetItem( int row, int column )
		{
			return this.Items.GetItem( row, column, this.GetColumns() );
		}

		/// <summary>
		/// Returns the row/column for the item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Point object containing zero-based row and column values for the item being requested</returns>
		internal System.Drawing.Point GetVirtualLocation( GalleryToolItem item )
		{
			return this.Items.GetVirtualLocation( item, this.GetColumns() );
		}

		/// <summary>
		/// Returns the maximum number of columns that would be necessary for items within this group to fit on 
		/// a single line.
		/// </summary>
		/// <returns>0 for groups with no applicable items</returns>
		internal int GetMaximumItemColumnsForItem()
		{
			// The widest single item span, which is the smallest column count that lets every item
			// fit on one row without being clipped.
			int maxColumnSpan = 0;

			foreach ( GalleryToolItem item in this.Items )
			{
				if ( item.ColumnSpan > maxColumnSpan )
					maxColumnSpan = item.ColumnSpan;
			}

			return maxColumnSpan;
		}

		/// <summary>
		/// Returns the required height for this group
		/// given the specified width.
		/// </summary>
		/// <param name="width">width in which to calculate the number of columns</param>
        /// <param name="cacheWidth">cache the specified width</param>
		/// <returns>int</returns>
		internal int GetRequiredHeight( int width, bool cacheWidth )
		{
            // cache the provided width when requested or when no width
            // has been cached yet
            if ( cacheWidth || this.cachedGroupWidth == 0 )
                this.cachedGroupWidth = width;

            // Height is the header, if shown, plus rows times the padded item height, plus the
            // item-area padding. Example: header 18, 3 rows of 40 + 5 and padding 6 gives 18 + 135
            // + 6 = 159. The rows come from the width passed in, not from the cached one.
            return ( this.ShowHeaderResolved ? this.HeaderHeight : 0 ) + this.Items.GetRows( this.GetColumns( width ) ) * ( this.GalleryTool.ItemSizeInDropDownResolved.Height + this.GalleryTool.ItemPadding.Height ) +
				this.GalleryTool.GroupItemAreaPadding.Height;
		}

		/// <summary>
		/// Returns the number of rows in this group.
		/// </summary>
		/// <returns>An integer value defining the number of rows in this group.</returns>
		internal int GetRows()
		{
			return this.Items.GetRows( this.GetColumns() );
		}
		
		internal void HookupAllSubObjects()
		{
			if ( this.items != null )
			{
				this.items.HookupAllSubObjects();
			}
		}

		/// <summary>
		/// Returns the GalleryToolItem at the specified location within the group
		/// or null if there is no item at that offset.
		/// </summary>
		/// <param name="startLocation">The location of the item to navigate from</param>
		/// <param name="direction">The direction of the navigation</param>
		/// <param name="wrapAround">True to wrap around at the end of the group</param>
		/// <returns>The location of the resulting item or null</returns>
		internal GalleryToolItem.ItemLocationInfo NavigateFromItem( GalleryToolItem.ItemLocationInfo startLocation, NavigationAction direction, bool wrapAround )
		{
			// The start column is the item's own column in the current layout. The overload below
			// lets callers carry a remembered column through rows of different width.
			return this.NavigateFromItem( startLocation, direction, this.GetVirtualLocation( startLocation.Item ).X, wrapAround );
		}

		/// <summary>
		/// Returns the GalleryToolItem at the specified location within the group
		/// or null if there is no item at that offset.
		/// </summary>
		/// <returns>The location of the resulting item or null</returns>
		internal GalleryToolItem.ItemLocationInfo NavigateFromItem( GalleryToolItem.ItemLocationInfo startLocation, NavigationAction direction, int startingColumn, bool wrapAround )
		{
			// means this group is filtered
			if ( !this.isFilteredIn )
				return null;

			GalleryToolItem item = this.items.NavigateFromItem( startLocation.Item, direction, startingColumn, wrapAround, this.GetColumns() );
			
			if ( item == null )
				return null;
			
			// The result keeps the start's gallery instance and area, but records this group as
			// the owner.
			return new GalleryToolItem.ItemLocationInfo( item, startLocation.GalleryInstance, this, startLocation.ItemLocation ); 

		}

        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase collection)
        {
            base.OnRemovedFromCollection(collection);

            // Items are cleared only when the group leaves its primary collection. Removal from
            // any other collection it is also in leaves the item keys intact.
            if (this.PrimaryCollection == collection)
                this.Items.Clear();
        }

		internal void SetActiveItem( int row, int column, PopupGalleryTool galleryInstance, GalleryArea itemLocation )
		{
			int maxColumns = this.GetColumns();

			int itemRow = 0;

			// track the column for the current item
			int itemColumn = 0;

			foreach( GalleryToolItem galleryItem in this.Items )
			{
				// the first element in a row never wraps; otherwise check
				// whether the column span will push it into the next row
				if ( itemColumn != 0 && itemColumn + galleryItem.ColumnSpan > maxColumns )
				{
					itemColumn = 0;
					itemRow++;
				}

				// The item covers the requested column when its span reaches past it. For example,
				// an item starting at column 1 with span 2 covers columns 1 and 2, because 1 + 2
				// >= column + 1 holds for both. The first matching item in the row wins. A row or
				// column beyond the last item leaves the active item unchanged.
				if ( itemRow == row && itemColumn + galleryItem.ColumnSpan >= column + 1 )
				{
					this.SetActiveItem( galleryItem, galleryInstance, itemLocation );
					return;
				}

				// update the current column based on
				// the column span for this element
				itemColumn += galleryItem.ColumnSpan;
			}
		}

		/// <summary>
		/// Sets the specified item as active within this group.
		/// </summary>
		/// <param name="item">The active item or null to clear the active item from this group</param>
		/// <param name="galleryInstance">Active instance</param>
		/// <param name="itemLocation">Active area ( either dropdown or preview )</param>
		internal void SetActiveItem( GalleryToolItem item, PopupGalleryTool galleryInstance, GalleryArea itemLocation )
		{
			// if the item is being cleared from this group
			if ( item == null )
			{
				// A null item only clears this group's flag; the gallery instance's active item is
				// not touched here.
				SetContainsActiveItem( galleryInstance, false, itemLocation );
				return;
			}

			// we don't support nesting
			if ( !this.Items.Contains( item ) )
				return;

			// otherwise set this group as the one which contains the active item
			SetContainsActiveItem( galleryInstance, true, itemLocation );
			
			// and set the active item within that instance
			galleryInstance.SetActiveItemInternal( item, itemLocation );
		}

		private void SetContainsActiveItem( PopupGalleryTool galleryInstance, bool containsActiveItem, GalleryArea itemLocation )
		{
			// Nothing happens when the flag does not change. Only the change to true tells the
			// gallery instance which group holds the active item; clearing just resets the flag.
			if ( this.containsActiveItem != containsActiveItem )
			{
				this.containsActiveItem = containsActiveItem;

				if ( this.containsActiveItem )
				{
					galleryInstance.SetGroupWithActiveItem( this, itemLocation );
				}
			}
		}

		internal void SetIsFilteredInInternal( bool value )
		{
			this.isFilteredIn = value;
		}

		internal void SyncAppearances( AppearancesCollection appearances )
		{
			// Only sync if not null - this will prevent forcing the
			// properties(settings, itemSettings) to instantiate.
			// Just call it on those settings that are already instantiated
			//
			if ( this.settings != null )
				this.settings.SyncAppearances( appearances);

			if ( this.itemSettings != null )
					this.itemSettings.SyncAppearances( appearances );
		}

        internal void UnhookAllSubObjects()
        {
            if (this.items != null)
            {
                this.items.UnhookAllSubObjects();
            }
        }

		internal void VerifyNotOwned()
		{
			// A group may belong to only one group collection. Callers check this before adding it
			// elsewhere.
			if (this.ParentCollection != null)
				throw new InvalidOperationException("This group is already owned by another collection.");			
		}
        #endregion Methods

        #region Clone

        protected internal virtual GalleryToolItemGroup Clone()
        {
            // Key and text go through the constructor. Accessible strings, filter state and cloned
            // sub-objects are then copied by InitializeFrom.
            GalleryToolItemGroup clone = new GalleryToolItemGroup(this.Key, this.text);
            clone.InitializeFrom(this);
            return clone;
        }

        #endregion Clone 

        #region Serialization 

        /// <summary>
        /// Called when the object is being serialized.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			if ( this.ShouldSerializeAccessibleDescription() )
			{
				Utils.SerializeProperty( info, "AccessibleDescription", this.accessibleDescription );
			}

			if ( this.ShouldSerializeAccessibleName() )
			{
				Utils.SerializeProperty( info, "AccessibleName", this.accessibleName );
			}

			if ( this.ShouldSerializeItems() )
			{
				Utils.SerializeProperty( info, "Items", this.items );
			}

			if ( this.ShouldSerializeItemSettings() )
			{
				Utils.SerializeProperty( info, "ItemSettings", this.itemSettings );
			}

            // The public ShouldSerializeKey always returns false to keep the key out of the
            // designer, so binary serialization asks the base class instead. This ensures the key
            // still round-trips through the "Key" entry.
            if ( base.ShouldSerializeKey() )
            {
                Utils.SerializeProperty( info, "Key", this.Key );
            }

			if ( this.ShouldSerializeSettings() )
			{
				Utils.SerializeProperty( info, "Settings", this.settings );
			}

			if ( this.ShouldSerializeTag() )
			{
				this.SerializeTag( info );
			}

			if ( this.ShouldSerializeText() )
			{
				Utils.SerializeProperty( info, "Text", this.text );
			}
		}

        protected virtual void InitializeFrom(GalleryToolItemGroup group)
        {
			this.accessibleDescription = group.accessibleDescription;
			this.accessibleName = group.accessibleName;
			this.isFilteredIn = group.isFilteredIn;

            // Each sub-object is cloned with this group as its owner and hooked for change
            // notification. Sub-objects that were never created on the source stay uncreated on
            // the clone.
            if (group.items != null)
            {
                this.items = group.items.Clone(this);
                this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (group.itemSettings != null)
            {
                this.itemSettings = group.itemSettings.Clone(this);
                this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (group.settings != null)
            {
                this.settings = group.settings.Clone(this);
                this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
        }

        protected virtual void OnDeserialization(object sender)
        {
        }

        #endregion Serialization 

		
        internal protected virtual void ResolveHeaderAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole headerUIRole )
		{
            // The resolution order decides whether the app style role is applied before or after
            // the group and tool settings. Each source only fills properties whose flags are still
            // in requestedProps, so the earlier source wins.
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);
            if (order.UseStyleBefore && headerUIRole != null)
                headerUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (order.UseControlInfo)
            {
                // The group's own header appearance is merged before the tool-wide group settings,
                // so a per-group value overrides the tool's value.
                if (this.Settings.HasHeaderAppearance)
                    this.Settings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.GalleryTool.GroupSettings.HasHeaderAppearance)
                    this.GalleryTool.GroupSettings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (order.UseStyleAfter && headerUIRole != null)
                headerUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Built-in colours for each toolbar style come last. They only fill what the role and
            // settings left unset, and each flag is cleared once it is supplied.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }

                        if ( (requestedProps & AppearancePropFlags.FontBold) != 0 )
                        {
							appearance.FontData.Bold = DefaultableBoolean.True;
                            requestedProps &= ~AppearancePropFlags.FontBold;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }

                        break;
                    }

                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = MSColors.ToolbarGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.FontBold) != 0)
                        {
                            appearance.FontData.Bold = DefaultableBoolean.True;
                            requestedProps &= ~AppearancePropFlags.FontBold;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = MSColors.ToolForecolor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }

                        break;
                    }

                case ToolbarStyle.Office2000:
                case ToolbarStyle.OfficeXP:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = SystemColors.Control;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = SystemColors.ControlDark;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = SystemColors.ControlText;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        break;
                    }
            }

			// Applies in every style: header text that does not fit is trimmed with an ellipsis
			// unless something earlier set the trimming.
			if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}
		}

        protected internal virtual void ResolveItemAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole itemAreaUIRole )
		{
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);
            if (order.UseStyleBefore && itemAreaUIRole != null)
                itemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (order.UseControlInfo)
            {
                // Same precedence as the header: the group's item-area appearance first, then the
                // tool's group settings, with the style colour as the last fallback, used only for
                // Office2007.
                if (this.Settings.HasItemAreaAppearance)
                    this.Settings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.GalleryTool.GroupSettings.HasItemAreaAppearance)
                    this.GalleryTool.GroupSettings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (order.UseStyleAfter && itemAreaUIRole != null)
                itemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            ToolbarStyle style = ToolbarsManager.StyleResolved;

            switch (style)
            {
                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryGroupAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;
            }
        }

        private int GetColumns()
		{
			// Uses the last width handed to GetRequiredHeight. Before any width is cached this is
			// 0, which yields a single column.
			return this.GetColumns( this.cachedGroupWidth );
		}

		private int GetColumns( int width )
		{
			PopupGalleryTool galleryTool = this.GalleryTool;

			Size itemSize = new Size( galleryTool.ItemSizeInDropDownResolved.Width + galleryTool.ItemPadding.Width, galleryTool.ItemSizeInDropDownResolved.Height + galleryTool.ItemPadding.Height );
			int itemAreaWidth = width - galleryTool.GroupItemAreaPadding.Width;

			// Guards the division below when the resolved item size and padding are both zero.
			if ( itemSize.Width == 0 )
				return 1;

			// At least one column is always returned, even when the width is smaller than one item
			// or smaller than the padding. Example: width 200, GroupItemAreaPadding.Width 10, item
			// width 40 plus ItemPadding.Width 5 gives (200 - 10) / 45 = 4 columns.
			return Math.Max( itemAreaWidth / itemSize.Width, 1 );
		}

		/// <summary>
		/// Returns the UIElement for this group in the dropdown area
		/// for the specified gallery instance
		/// </summary>
		/// <param name="galleryInstance">Gallery instance</param>
		/// <returns>UIElement for the specified gallery instance</returns>
		private UIElement GetUIElementInDropDown( PopupGalleryTool galleryInstance )
		{
			// Null when the drop-down has no item-area element, or when no group element for this
			// group is found beneath it.
			UIElement itemAreaElement = galleryInstance.DropDownItemAreaUIElement;
			
            if ( itemAreaElement == null )
				return null;

            return itemAreaElement.GetDescendant(typeof(PopupGalleryGroupUIElement), this);
		}

        #region Public Properties

        #region AccessibleDescription

		/// <summary>
		/// The description of the group that is used by accessible devices.
		/// </summary>

		[ LocalizedCategory("LC_Accessibility") ]
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_AccessibleDescription") ]
			public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}

			set
			{
                if (this.accessibleDescription != value)
                {
                    this.accessibleDescription = value;
					this.NotifyPropChange( PropertyIds.AccessibleName );
                }
			}
		}

		/// <summary>
		/// Returns true if the AccessibleDescription property should be persisted.
		/// </summary>
		protected bool ShouldSerializeAccessibleDescription()
		{
            return this.AccessibleDescription != GalleryToolItemGroup.defaultAccessibleDescription;
		}

		/// <summary>
		/// Resets the AccessibleDescription property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]		
		public void ResetAccessibleDescription()
		{
            this.AccessibleDescription = GalleryToolItemGroup.defaultAccessibleDescription;
		}

        #endregion AccessibleDescription

        #region AccessibleName

		/// Returns/sets the name of the group that is used by accessible devices.
		[ LocalizedCategory("LC_Accessibility") ]
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_AccessibleName") ]
			public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}

			set
			{
                if (this.accessibleName != value)
                {
                    this.accessibleName = value;
					this.NotifyPropChange( PropertyIds.AccessibleName );
                }	
			}
		}

		/// <summary>
		/// Returns true if the AccessibleName property should be persisted.
		/// </summary>
		protected bool ShouldSerializeAccessibleName()
		{
            return this.AccessibleName != GalleryToolItemGroup.defaultAccessibleName;
		}

		/// <summary>
		/// Resets the AccessibleName property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAccessibleName()
		{
            this.AccessibleName = GalleryToolItemGroup.defaultAccessibleName;
		}

		#endregion AccessibleName

		/// <summary>
		/// Returns the zero-based index of this group into the gallery's 
		/// <see cref="GalleryToolItemGroupCollection"/>.
		/// </summary>
        public int Index
        {
            get
            {
                // The tool's default group always reports index 0, whether or not it sits in the
                // group collection.
                if (this.GalleryTool != null && this == this.GalleryTool.DefaultGroup)
                    return 0;

                GalleryToolItemGroupCollection groups = this.ParentCollection;

                if (groups == null)
                    return -1;

                // The cached position is reused only while it still points at this group. After
                // any insert, remove or reorder it is looked up again, and -1 is returned when
                // there is no parent collection.
                if (this.cachedIndex < 0 ||
                    this.cachedIndex >= groups.Count ||
                    this != groups[this.cachedIndex])
                {
                    this.cachedIndex = groups.IndexOf(this);
                }

                return this.cachedIndex;
            }
        }

        /// <summary>
        /// Specifies whether items in this group will be displayed in the UltraPopupGalleryTool
        /// </summary>
        [Browsable(false)]
        public bool IsFilteredIn
        {
            get
            {
                // Reading the flag first asks the tool to bring every group's filter state up to
                // date with the selected filter. Reading the field directly skips that step.
                if (this.GalleryTool != null)
                    this.GalleryTool.VerifyGroupsInSelectedFilter();

                return this.isFilteredIn;
            }
        }

        #region Items

		/// <summary>
		/// Returns a reference to the collection of items within the group.
		/// </summary>
		/// <value>A <see cref="GalleryToolItemKeysCollection"/> instance representing the items within the group.</value>
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_Items") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public GalleryToolItemKeysCollection Items
		{
			get 
			{ 
				// Created on first read and hooked for change notification. ShouldSerializeItems,
				// ResetItems and the other internal checks use the field so that they do not
				// create it.
				if ( this.items == null )
				{
					// this will automatically create it
					this.items = new GalleryToolItemKeysCollection( this );
					this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.items; 
			}
		}

        /// <summary>
        /// Indicates whether the subobject should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItems()
		{
			return this.items != null && this.items.ShouldSerialize();
		}

		/// <summary>
		///  Resets the subobject to its default state.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetItems()
		{
			if ( null != this.items )
				this.items.Reset();
		}
		#endregion Items

		#region ItemSettings

		/// <summary>
		/// Returns the group setting for each item within this group.
		/// </summary>
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_ItemSettings") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public GalleryToolItemSettings ItemSettings
		{
			get 
			{ 
				// Created lazily like Items. ShouldSerializeItemSettings and ResetItemSettings
				// check the field so that an unused settings object is never created.
				if ( this.itemSettings == null )
				{
					// this will automatically create it
					this.itemSettings = new GalleryToolItemSettings( this );
					this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.itemSettings; 
			}
		}

        /// <summary>
        /// Indicates whether the subobject should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItemSettings()
		{
			return this.itemSettings != null && this.itemSettings.ShouldSerialize();
		}

		/// <summary>
		///  Resets the subobject to its default state.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetItemSettings()
		{
			if ( null != this.itemSettings )
				this.itemSettings.Reset();
		}
		#endregion ItemSettings

        #region ParentCollection

        /// <summary>
        /// Returns the GalleryToolItemGroupCollection that this object belongs to. 
        /// </summary>
        [Browsable(false)]
        public GalleryToolItemGroupCollection ParentCollection
        {
            get
            {
                return this.PrimaryCollection as GalleryToolItemGroupCollection;
            }
        }

        #endregion ParentCollection

        #region Settings

		/// <summary>
		/// Returns a object that contains all of the display and behavior options for this group.
		/// </summary>
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_Settings")  ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public GalleryToolItemGroupSettings Settings
		{
			get 
			{ 
				// Created lazily like Items. The default-group constructor reads it right away to
				// hide the header.
				if ( this.settings == null )
				{
					// this will automatically create it
					this.settings = new GalleryToolItemGroupSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings; 
			}
		}

        /// <summary>
        /// Indicates whether the subobject should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		/// <summary>
		///  Resets the subobject to its default state.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSettings()
		{
			if ( null != this.settings )
				this.settings.Reset();
		}
		#endregion Settings

        #region ShowHeader

        /// <summary>
        /// Used to determine if the header should be displayed.
        /// </summary>
        [Browsable(false)]
        public bool ShowHeaderResolved
        {
            get
            {
                // A value set locally on the group takes priority, then the value set on the
                // gallery tool's group settings. With neither set the header is shown.
                if (this.Settings.ShouldSerializeShowHeader())
                    return this.Settings.ShowHeader == DefaultableBoolean.True;

                if (this.GalleryTool.GroupSettings.ShouldSerializeShowHeader())
                    return this.GalleryTool.GroupSettings.ShowHeader == DefaultableBoolean.True;

                return true;
            }
        }

        #endregion

        #region Text

		/// <summary>
		/// The text of the header
		/// </summary>
		[ LocalizedCategory("LC_Data") ]
		[ LocalizedDescription("LD_GalleryToolItemGroup_P_Text") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
			public string Text
		{
			get 
			{
				return this.text; 
			}

			set 
			{ 
                if (this.text != value)
                {
                    this.text = value;
                    this.NotifyPropChange(PropertyIds.Text);
                }
			}
		}

        /// <summary>
        /// Indicates whether text should be serialized.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeText()
		{
			// An empty string is still persisted; only null counts as the default. The header text
			// therefore round-trips exactly.
			return this.text != null;
		}

		/// Resets the Text property value
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetText()
		{
			this.Text = null;
		}

		#endregion Text
        
        #endregion Public Properties

        #region Internal Properties

        private bool ContainsActiveItem
		{
			get { return containsActiveItem; }
		}

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.UltraWinToolbars.PopupGalleryTool"/> associated with this item.
        /// </summary>
		internal PopupGalleryTool GalleryTool
		{
			get
			{
				// The tool is found through the parent collection on first use and cached. Until
				// the group is in a collection it is null, and members that use it
				// (ToolbarsManager, GetColumns, header resolution) cannot be used yet.
				if ( this.galleryTool == null )
				{
					if ( this.ParentCollection == null )
						return null;

					this.galleryTool = this.ParentCollection.GalleryTool;
				}

				return this.galleryTool;
			}
		}

		internal int HeaderHeight
		{
			get
			{
				AppearanceData appData = new AppearanceData();

				// Only the font is used from the result; BackColor2 and FontData are requested so
				// that the style and settings can supply the font.
				AppearancePropFlags flags = AppearancePropFlags.BackColor2 | AppearancePropFlags.FontData;

				this.ResolveHeaderAppearance( ref appData, ref flags, this.HeaderUIRole );

				// Measures the sample text in the resolved header font and adds 2 pixels, so the
				// header height follows the font rather than a fixed size.
				return this.GalleryTool.MeasureString( ref appData, null, "Ay" ).Height + 2;
			}
		}

		/// <summary>
		/// Returns the UIRole for the group header
		/// </summary>
		internal UIRole HeaderUIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
					
				if ( null != manager )
					return StyleUtils.GetRole( manager, StyleUtils.Role.PopupGalleryHeader );

				return null;
			}
		}

		/// <summary>
		/// Returns the UIRole for the item area
		/// </summary>
		internal UIRole ItemAreaUIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
					
				if ( null != manager )
					return StyleUtils.GetRole( manager, StyleUtils.Role.PopupGalleryItemArea );

				return null;
			}
		}

		internal string LastKey
		{
			get
			{
				return this.lastKey;
			}
		}

		internal MicrosoftColorTable MSColors
		{
			get
			{
				switch( ToolbarsManager.StyleResolved )
				{
					case ToolbarStyle.Office2003:
						return Office2003ColorTable.Colors;
					case ToolbarStyle.VisualStudio2005:
						return VisualStudio2005ColorTable.Colors;
					default:
						return null;
				}
			}
		}

        /// <summary>
        /// Returns the UltraToolbarsManager instance that this object instance is associated with.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.GalleryTool.ToolbarsManager;
			}
		}

		internal int VisibleIndex
		{
			get
			{
                if (this.galleryTool == null)
                    return this.Index;

				// With a selected filter the position is the index within that filter's groups
				// rather than in the full collection. This uses the stored tool field, not the
				// GalleryTool getter, so a group whose tool is not yet cached falls back to Index.
				GalleryToolItemGroupFilter filter = this.galleryTool.SelectedGroupFilter;

				if ( filter == null )
					return this.Index;

				return filter.Groups.IndexOf( this );
			}
		}

        #endregion Internal Properties

        #region GalleryToolItemGroupConverter - Type Converter
        /// <summary>
		/// A TypeConverter that generates the code to instantiate a new instance of the
		/// object that this item is being serialized from.
		/// </summary>
		public class GalleryToolItemGroupConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Override of the CanConvertTo which only allows conversion to an InstanceDescriptor.
			/// </summary>
			/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> object containing context information.</param>
			/// <param name="destinationType">A <see cref="System.Type"/> indicating the type being converted to.</param>
			/// <returns>True if the type passed is InstanceDescriptor, false otherwise.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}
		
			/// <summary>
			/// Used to Serialized the current GalleryToolItemGroup to an InstanceDescriptor.
			/// </summary>
			/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> object containing context information.</param>
			/// <param name="culture">A <see cref="System.Globalization.CultureInfo"/> object.</param>
			/// <param name="value">The instance of the GalleryToolItemGroup being Serialized.</param>
			/// <param name="destinationType">The type to serialize to.  This should always be of type InstanceDescriptor.</param>
			/// <returns>An instance of an InstanceDescriptor which will contain all the information necessary to deserialize this GalleryToolItemGroup.</returns>
			public override object ConvertTo( ITypeDescriptorContext context,
				System.Globalization.CultureInfo culture,
				object value,
				Type destinationType ) 
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					// The parameters to the constructor are defined by the names of the KeysCollections for the Items
					//
					System.Reflection.ConstructorInfo constructorInfo =  typeof(GalleryToolItemGroup).GetConstructor( new Type[] { typeof(string), typeof(string), typeof(string[])} );
					
					GalleryToolItemGroup group = (GalleryToolItemGroup)value;

					// Build up a collection of all the key's
					// 
					String[] items;
					
					// A group whose item collection was never created is written with an empty key
					// array. The constructor skips AddRange for empty arrays and so does not force
					// the collection into existence.
					if ( group.items == null )
					{
						items = new String[0];
					}
					else
					{
						items = group.items.GetKeys();
					}

					return new System.ComponentModel.Design.Serialization.InstanceDescriptor( constructorInfo, new object[] {group.Key, group.text, items }, false );
				}
				
				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion GalleryToolItemGroupConverter - Type Converter
    }
}
