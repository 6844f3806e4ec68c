namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using System.Text;
	using System.Security.Permissions;
    using System.Runtime.Serialization;

    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
	using Infragistics.Win;

	/// <summary>
	/// Object model representing an item in an <see cref="UltraListView"/>. An <see cref="UltraListViewItem"/> can be assigned to a <see cref="UltraListViewGroup"/>.
	/// </summary>
	/// <seealso cref="UltraListViewItemBase"/>
	/// <seealso cref="UltraListViewItemBase.Appearance"/>
	/// <seealso cref="UltraListViewValueBase"/>
	/// <seealso cref="UltraListViewValueBase.Value"/>
	/// <seealso cref="UltraListViewValueBase.Tag"/>
	/// <seealso cref="UltraListViewItemsCollection"/>
	/// <seealso cref="UltraListView.Items"/>
	/// <seealso cref="UltraListView.VisibleItems"/>
	/// <seealso cref="UltraListViewDisplayLayoutBase.ResolvedItemAppearance"/>
	/// <seealso cref="UltraListView.ItemSettings"/>
	/// <seealso cref="UltraListView.ItemSettingsResolved"/>
	/// <seealso cref="UltraListViewItemBase.IsSubItem"/>
	/// <seealso cref="UltraListViewItem.SubItems"/>
	/// <seealso cref="UltraListViewSubItem.Item"/>
	[Serializable, TypeConverter(typeof(UltraListViewItem.UltraListViewItemTypeConverter))]
	public class UltraListViewItem : UltraListViewItemBase, ISerializable, IDeserializationCallback, ISelectableItem, ICloneable
	{
		internal static readonly CheckState defaultCheckState = CheckState.Unchecked;
		internal static readonly bool defaultEnabled = true;

		private const bool defaultVisible = true;

		private CheckState checkState = defaultCheckState;
		private bool enabled = defaultEnabled;
		private bool visible = defaultVisible;
		private UltraListViewItemsCollection parentCollection = null;
		private UltraListViewSubItemsCollection subItems = null;
		private UltraListViewGroup group = null;
		private DefaultableBoolean hotTracking = DefaultableBoolean.Default;
		private int visibleIndex = -1;
		private int visibleIndexInGroup = -1;
		private Size textSizeIconic = Size.Empty;
		private Size textSizeList = Size.Empty;
		private int textSizeListVersion = UltraListViewItemVersionNumbers.dirtyNumber;
		internal UltraListViewItemVersionNumbers versionNumbers = new UltraListViewItemVersionNumbers();
        private UltraListViewSubItem[] deSerializedSubItems = null;
		private bool isMeasuring = false;
        #region Accessibility Data

        private AccessibleObject accessibilityObject = null;
        private AccessibleObject editorAccessibilityObject = null;

        #endregion // Accessibility Data

        /// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		public UltraListViewItem()
		{
		}
		/// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		/// <param name="key">The string that uniquely identifies the item.</param>
		public UltraListViewItem(string key)
			: base(key)
		{
		}
		/// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		/// <param name="parentCollection">An <see cref="UltraListViewItemsCollection"/> associated with this instance.</param>
		/// <param name="key">The string that uniquely identifies the item in the specified <paramref name="parentCollection">collection</paramref>.</param>
		internal UltraListViewItem(UltraListViewItemsCollection parentCollection, string key)
			: base(key)
		{
			this.parentCollection = parentCollection;
		}

		/// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		/// <param name="parentCollection">An <see cref="UltraListViewItemsCollection"/> associated with this instance.</param>
		/// <param name="key">The string that uniquely identifies the item in the specified <paramref name="parentCollection">collection</paramref>.</param>
		/// <param name="value">Value associated with this item.</param>
		internal UltraListViewItem(UltraListViewItemsCollection parentCollection, string key, object value)
			: base(key)
		{
			this.parentCollection = parentCollection;
            this.itemValue = value;
		}

        /// <summary>
        /// Creates a new instance of the UltraListViewItem object.
        /// </summary>
        /// <param name="itemValue">An <see cref="object"/> that specifies the value to be associated with the <see cref="UltraListViewItem"/>.</param>
        /// <param name="subItems">An array of <see cref="UltraListViewSubItem"/> objects that specifies the collection of sub-item object to associate with 
        /// this <see cref="UltraListViewItem"/>.</param>
        /// <param name="tag">An <see cref="object"/> that specifies the data associated with the <see cref="UltraListViewItem"/>.  Can be used like <see cref="UltraListViewItem.Tag"/>, but is not serialized for designer use.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public UltraListViewItem(object itemValue, UltraListViewSubItem[] subItems, object tag)
        {
            this.Initialize(itemValue, subItems, tag);
        }

		/// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		/// <param name="itemValue">An <see cref="object"/> that specifies the value to be associated with the <see cref="UltraListViewItem"/>.</param>
		/// <param name="subItemValues">An array of <see cref="object"/> objects that specifies the collection of sub-item values to associate with 
        /// this <see cref="UltraListViewItem"/>.  The sub-item values are only specified, while the associated sub-item object will be created lazily.</param>
		public UltraListViewItem(object itemValue, object[] subItemValues)
		{
			UltraListViewSubItem[] items = null;
			if (subItemValues != null)
			{
				items = new UltraListViewSubItem[subItemValues.Length];

				for (int i=0; i < items.Length; ++i)
				{
					items[i] = new UltraListViewSubItem();
					items[i].Value = subItemValues[i];
				}
			}

			this.Initialize(itemValue, items, null);
		}

		/// <summary>
		/// Creates a new instance of the UltraListViewItem object.
		/// </summary>
		/// <param name="itemValue">An <see cref="object"/> that specifies the value to be associated with the <see cref="UltraListViewItem"/>.</param>
		/// <param name="subItems">An array of <see cref="UltraListViewSubItem"/> objects that specifies the collection of sub-item object to associate with 
        /// this <see cref="UltraListViewItem"/>.</param>
		public UltraListViewItem(object itemValue, UltraListViewSubItem[] subItems)
		{
            this.Initialize(itemValue, subItems, null);
		}

        private void Initialize(object itemValue, UltraListViewSubItem[] subItems, object tagValue)
        {
            this.itemValue = itemValue;
            this.deSerializedSubItems = subItems;
            this.tagValue = tagValue;
        }

		/// <summary>
		/// Indicates whether the item is marked, or toggled on.
		/// </summary>
		/// <value>The check state of the item, corresponding to the <see cref="System.Windows.Forms.CheckState"/> enumeration.</value>
		/// <seealso cref="UltraListView.CheckedItems"/>
		[ 
			LocalizedDescription("UltraListViewItem_P_CheckState"),
			LocalizedCategory("LC_Behavior") 
		]
		public CheckState CheckState
		{
			get 
			{ 
				return this.checkState;
			}
			set
			{ 
				this.SetCheckState( value, true );
			}
		}

        /// <summary>
		/// Returns true if the CheckState property needs to be serialized.
		/// </summary>
		/// <seealso cref="CheckState"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        protected bool ShouldSerializeCheckState()
        {
            return this.checkState != UltraListViewItem.defaultCheckState;
        }

        /// <summary>
        /// Resets the CheckState property to its default value.
        /// </summary>
        /// <seealso cref="CheckState"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetCheckState( )
        {
            this.CheckState = UltraListViewItem.defaultCheckState;
        }

        /// <summary>
        /// Sets the check state and returns true only when the stored value actually changed. With
        /// an owning list view, the change goes through ItemCheckStateChanging, whose handler may
        /// cancel it or replace the value. Without a list view, the new value is stored directly
        /// and no events fire. When notify is false, callers must raise any property change
        /// themselves.
        /// </summary>
        internal bool SetCheckState(CheckState newValue, bool notify)
        {
            bool success = false;
            CheckState oldValue = this.CheckState;
            if (newValue != oldValue)
            {
                UltraListView listView = this.Control;

                // If we have an owning list view - need to validate the
                // value and notify of the change, etc...
                //
                if (listView != null)
                {
                    ItemCheckStateChangingEventArgs e = new ItemCheckStateChangingEventArgs(this, newValue);
                    listView.EventManager.FireEvent(UltraListViewEventIds.ItemCheckStateChanging, e);

                    if (!e.Cancel)
                    {
                        // The changing handler may rewrite NewValue back to the current state. In
                        // that case nothing is stored, no Changed event fires and the call reports
                        // failure, just as a cancel would.
                        bool fireChanged = (e.NewValue != oldValue);
						if (fireChanged)
						{
							this.checkState = e.NewValue;
							// The checked-items collection rebuilds itself lazily, so it is marked
							// dirty before the Changed event fires. Handlers that read
							// CheckedItems then see this item's new state.
							listView.CheckedItems.IsDirty = true;

							ItemCheckStateChangedEventArgs ec = new ItemCheckStateChangedEventArgs(this);
							listView.EventManager.FireEvent(UltraListViewEventIds.ItemCheckStateChanged, ec);
						}

						success = fireChanged;
					}
                    else
                        success = false;
                }
                else
                {
                    // An item that is not yet in a list view has no events to run and no
                    // CheckedItems cache to update, so the value is simply stored.
                    success = true; // always 'success' if not associated with a LV.
                    this.checkState = newValue;
                }
            }

			// To preserve the base class behavior we need to call NotifyPropChange
			// only if the value was changed.
			//
			if ( notify )
				if ( success )
					this.NotifyPropChange( PropertyIds.CheckState );

            return success;
        }

		/// <summary>
		/// Returns the <see cref="UltraListView"/> this instance is associated with. Returns null if not associated with an <see cref="UltraListView"/>.
		/// </summary>
		/// <value>The list view containing the item.</value>
		/// <seealso cref="Index"/>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ] 
		public override UltraListView Control
		{ 
			get 
			{ 
				if ( this.parentCollection == null )
					return null;

				return this.parentCollection.Control;
			}
		}
		/// <summary>
		/// Indicates whether the item can be activated or edited. If false the item will be visible but disabled (grayed out by default).
		/// </summary>
		[ 
			LocalizedDescription("UltraListViewItem_P_Enabled"),
			LocalizedCategory("LC_Behavior") 
		]
		public bool Enabled
		{
			get 
			{ 
				return this.enabled;
			}
			set
			{ 
				if ( value != this.enabled )
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

        /// <summary>
        /// Returns true if the Enabled property needs to be serialized.
        /// </summary>
        /// <seealso cref="Enabled"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        protected bool ShouldSerializeEnabled()
        {
            return this.enabled != UltraListViewItem.defaultEnabled;
        }

        /// <summary>
        /// Resets the Enabled property to its default value.
        /// </summary>
        /// <seealso cref="Enabled"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetEnabled( )
        {
            this.Enabled = UltraListViewItem.defaultEnabled;
        }

		/// <summary>
		/// Indicates the <see cref="UltraListViewGroup"/> this item is assigned to. Returns null if unassigned.
		/// </summary>
		/// <value>The <see cref="UltraListViewGroup"/> the item is contained in.</value>
		[ 
			LocalizedDescription("UltraListViewItem_P_Group"),
			LocalizedCategory("LC_Behavior"),
			Browsable( false ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public UltraListViewGroup Group
		{
			get 
			{ 
				// A group whose Control is null has left its owning groups collection. The stale
				// reference is dropped the first time it is read, so callers never get back a
				// detached group.
				if ( this.group != null && this.group.Control == null )
					this.group = null;

				return this.group;
			}
			set
			{ 
				if ( value != this.group )
				{
					if ( value != null )
					{
						// A group can only be assigned while both the item and the group belong to
						// a control. Assigning null is always allowed, even for a detached item.
						if ( this.Control == null )
							throw new Exception( SR.GetString("LER_Exception_CannotAssignGroupWithNoItemsCollection") );

						if ( value.Control == null )
							throw new Exception( SR.GetString("LER_Exception_CannotAssignGroupWithNoGroupsCollection") );
					}

					// Both the old and the new group have their item version bumped, so each one
					// rebuilds its item list. Skipping the old group would leave this item listed
					// in two groups.
					if ( this.group != null )
						this.group.DirtyItemsCollectionVersionNumber();

					this.group = value;

					if ( this.group != null )
						this.group.DirtyItemsCollectionVersionNumber();

					this.NotifyPropChange( PropertyIds.Group );
				}
			}
		}

        /// <summary>
        /// Returns true if the Group property needs to be serialized.
        /// </summary>
        /// <seealso cref="Group"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        protected bool ShouldSerializeGroup()
        {
            return this.group != null;
        }

        /// <summary>
        /// Resets the Group property to its default value.
        /// </summary>
        /// <seealso cref="Group"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetGroup( )
        {
            this.Group = null;
        }

		/// <summary>
		/// Indicates whether or not the item will respond to mouse moves (hotTracking).  By default honored by <see cref="UltraListViewStyle.Office2007Standard"/> style and for items in <see cref="UltraListView.Groups"/> collection.
		/// </summary>
		[ 
			LocalizedDescription("UltraListViewItem_P_HotTracking"),
			LocalizedCategory("LC_Behavior") 
		]
		public DefaultableBoolean HotTracking
		{
			get 
			{ 
				return this.hotTracking;
			}
			set
			{ 
				if ( value != this.hotTracking )
				{
					this.hotTracking = value;
					this.NotifyPropChange( PropertyIds.HotTracking );
				}
			}
		}

        /// <summary>
        /// Returns true if the HotTracking property needs to be serialized.
        /// </summary>
        /// <seealso cref="HotTracking"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        protected bool ShouldSerializeHotTracking()
        {
            return this.hotTracking != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets the HotTracking property to its default value.
        /// </summary>
        /// <seealso cref="HotTracking"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetHotTracking( )
        {
            this.HotTracking = DefaultableBoolean.Default;
        }

		/// <summary>
		/// Returns the index for this instance in the owning <see cref="UltraListView.Items"/> collection.
		/// </summary>
		/// <value>The order of the item in the associated <see cref="UltraListView.Items"/> collection.</value>
		/// <seealso cref="Control"/>
		/// <seealso cref="UltraListView.Items"/>
		[ 
			Browsable( false ), 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			LocalizedCategory("LC_Data"),
			LocalizedDescription("LD_P_UltraListViewItem_Index"),
			MergableProperty(false)
		]
		public int Index
		{
			get 
			{ 
				UltraListViewItemsCollection items = this.parentCollection;
				if ( items == null )
					return -1;

				return items.IndexOf( this );
			}
		}

		/// <summary>
		/// Returns true if the item belongs to a <see cref="UltraListView"/>'s <see cref="UltraListViewItem.SubItems"/> collection.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never), 
          Browsable( false ), 
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		protected internal override bool IsSubItem
		{
			get 
			{ 
				return false;
			}
		}

        /// <summary>
        /// Returns true if the mouse hover is over the item.
        /// </summary>
        /// <seealso cref="UltraListViewItem.HotTracking"/>
        /// <seealso cref="UltraListView.ItemSettings"/>
        /// <seealso cref="UltraListView.ItemSettingsResolved"/>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHotTracking
        {
            get
            {
                UltraListView listView = this.Control;

                if (null == listView)
                    return false;

                if (!listView.ItemSettingsResolved.CanHotTrack(this))
                    return false;

                UltraListViewItemUIElement itemUIElement = this.UIElement;

                return null != itemUIElement ? itemUIElement.IsHotTracking : false;
            }
        }

        /// <summary>
        /// Returns true if the item is currently active.
        /// </summary>
        /// <remarks>
        /// At most one item will be active at any given time.
        /// </remarks>
        /// <seealso cref="UltraListView.ActiveItem"/>
        [ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public bool IsActive
        {
            get
            {
                return null != this.Control && this.Control.ActiveItem == this;
            }
        }

        /// <summary>
        /// Returns true if the item is currently being edited.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// At most one item will be in edit-mode at any given time.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Editing a <see cref="UltraListView"/> item is not the same as editing items in an <see cref="UltraGrid"/>. An <see cref="UltraGrid"/> 
        /// cell has no event for the ending of the editing of a cell. <see cref="UltraListView"/> items, on the other hand, which are being edited do so through 
        /// an exposed <see cref="EmbeddableEditorBase"/>. This is exposed though the <see cref="UltraListView.ItemSettings"/> object. On these, you can apply event 
        /// handlers to the <see cref="EmbeddableEditorBase.EnteringEditMode"/> and <see cref="EmbeddableEditorBase.EnteredEditMode"/> as well as the 
        /// <see cref="EmbeddableEditorBase.ExitingEditMode"/> and <see cref="EmbeddableEditorBase.ExitedEditMode"/> events.
        /// </para>
        /// </remarks>
        /// <seealso cref="UltraListView.EmbeddableEditorManager"/>
        [ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public bool IsInEditMode
        {
            get
            {
                return null != this.Control && this.Control.EmbeddableEditorManager.EditModeItem == this;
            }
        }

        /// <summary>
        /// Returns true if the item is selected.
        /// </summary>
        /// <seealso cref="UltraListView.SelectedItems"/> 
        [ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public bool IsSelected
        {
            get
            {
                UltraListView listView = this.Control;

                if (null == listView)
                    return false;

                return listView.SelectedItems.Contains(this);
            }
        }

		/// <summary>
		/// The parent ItemsCollection of the item.
		/// </summary>
		internal UltraListViewItemsCollection ItemsCollection
		{
			get { return this.parentCollection; }
		}

        /// <summary>
        /// Returns true if the selection appearance is meant to be displayed.
        /// </summary>
        internal bool ShouldDrawSelected
        {
            get
            {
                UltraListView listView = this.Control;

                if (null == listView)
                    return false;

                return this.IsSelected && !listView.ItemSettingsResolved.HideSelection;
            }
        }

        /// <summary>
        /// Returns the collection of child items ("sub items") associated with this instance.
        /// </summary>
        /// <value>A collection of <see cref="UltraListViewSubItem"/>s.</value>
        /// <seealso cref="UltraListViewSubItem.Item"/>	
        [ 
            DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public UltraListViewSubItemsCollection SubItems
        {
            get
            { 
                if ( this.subItems == null )
                {
                    this.subItems = new UltraListViewSubItemsCollection( this );
                    // The subscription is made once, when the collection is created. ResetSubItems
                    // and OnDispose must undo it before dropping the collection. OnDeserialization
                    // must add it for a collection that was deserialized rather than created here.
                    subItems.SubObjectPropChanged += SubObjectPropChangeHandler;
                }

                return this.subItems;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="SubItems"/> collection needs to be serialized.  
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSubItems()
        {
            return this.subItems != null && subItems.ShouldSerialize();
        }

        private void ResetSubItems()
        {
            if (this.subItems != null)
            {
                this.subItems.Reset();
                // Unsubscribing before the field is cleared means a later SubItems access can
                // create a fresh collection and subscribe to it without doubling up handlers.
                subItems.SubObjectPropChanged -= SubObjectPropChangeHandler;
                this.subItems = null;
            }
        }

		/// <summary>
		/// Returns the associated UIElement (<see cref="UltraListViewItemUIElement"/>) if the item is currently in view; otherwise returns null (Nothing in VisualBasic).
		/// </summary>
		/// <value>A <see cref="UIElement"/> for the item or null (Nothing in VisualBasic).</value>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraListViewItemUIElement UIElement 
		{
			get 
			{ 
				UltraListView listView = this.Control;
				if ( null == listView )
					return null;

				UIElement displayLayoutElement = listView.UIElement;

				if ( null == displayLayoutElement )
					return null;

				return displayLayoutElement.GetDescendant( typeof(UltraListViewItemUIElement), this ) as UltraListViewItemUIElement;
			}
		}
		/// <summary>
		/// Indicates whether the item will be displayed or hidden in the <see cref="UltraListView"/>.
		/// </summary>
		[ 
			LocalizedDescription("UltraListViewItem_P_Visible"),
			LocalizedCategory("LC_Behavior") 
		]
		public bool Visible
		{
			get 
			{ 
				return this.visible;
			}
			set
			{ 
				if ( value != this.visible )
				{
					this.visible = value;
					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}

        /// <summary>
        /// Returns true if the Visible property needs to be serialized.
        /// </summary>
        /// <seealso cref="Visible"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        protected bool ShouldSerializeVisible()
        {
            return this.visible != UltraListViewItem.defaultVisible;
        }

        /// <summary>
        /// Resets the Visible property to its default value.
        /// </summary>
        /// <seealso cref="Visible"/>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetVisible( )
        {
            this.Visible = UltraListViewItem.defaultVisible;
        }

        /// <summary>
		/// Returns visible index of this item based on listview items collection's verion number.
		/// </summary>
		internal int VisibleIndex
		{
			get 
			{ 
				UltraListView listView = this.Control;
				VisibleItemsCollection visibleItems = listView != null ? listView.VisibleItems : null;

				// The visible index is assigned from outside, when the visible-items collection is
				// rebuilt. A dirty collection is verified first so the value returned is current
				// and not left over from an earlier layout.
				if ( visibleItems != null && visibleItems.IsDirty )
					visibleItems.VerifyCollection( );

				return this.visibleIndex;
			}
		}

		/// <summary>
		/// Sets the <see cref="VisibleIndex"/> property.
		/// </summary>
		/// <param name="value">Value to assign.</param>
		internal void SetVisibleIndex( int value )
		{
			this.visibleIndex = value;
		}

		/// <summary>
		/// Returns visible index of this item in its group based on the version numbers.
		/// </summary>
		internal int VisibleIndexInGroup
		{
			get 
			{ 
				// The value is -1 whenever the item is not visible or has no group, whatever index
				// was last stored.
				if ( this.VisibleIndex < 0 || this.Group == null )
					return -1;

				return this.visibleIndexInGroup;
			}
		}

		/// <summary>
		/// Sets the <see cref="VisibleIndexInGroup"/> property.
		/// </summary>
		/// <param name="value">Value to assign.</param>
		internal void SetVisibleIndexInGroup( int value )
		{
			this.visibleIndexInGroup = value;
		}

		/// <summary>
		/// Returns the size of this item in the Iconic view.
		/// </summary>
		internal Size TextSizeIconic
		{
			get 
			{ 
				UltraListView listView = this.Control;

				// The cached size is recomputed only when the list view's text-size version
				// differs from the one stamped on this item. A detached item returns its last
				// cached size, which is Size.Empty if it was never measured.
				if ( listView != null &&
					 listView.versionNumberManager.ItemTextSizeVersion != this.versionNumbers.TextSizeVersion )
				{
					// The version is stamped before measuring. If measuring throws, the stale or
					// empty size stays cached until the list view bumps its version again.
					this.versionNumbers.TextSizeVersion = listView.versionNumberManager.ItemTextSizeVersion;

					this.textSizeIconic = listView.ItemMetrics.GetItemIconicTextSize( this );

					// Both sides are clamped to a floor. Empty text still yields at least
					// minimumTextWidth wide and one text line (ItemTextHeight) high.
					this.textSizeIconic.Width = Math.Max( this.textSizeIconic.Width, ItemMetrics.minimumTextWidth );
					this.textSizeIconic.Height = Math.Max( this.textSizeIconic.Height, listView.ItemMetrics.ItemTextHeight );
				}
				
				return this.textSizeIconic;
			}
		}

				/// <summary>
		/// Returns the size of the text area portion of this item.
		/// </summary>
		internal Size TextSizeList
		{
			get 
			{ 
				UltraListView listView = this.Control;

				if ( listView != null &&
					 listView.versionNumberManager.ItemTextSizeVersion != this.textSizeListVersion )
				{
					// TextSizeList keeps its own stamp, so reading TextSizeIconic after a version
					// bump does not leave this size unmeasured.
					this.textSizeListVersion = listView.versionNumberManager.ItemTextSizeVersion;

					EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;

					try
					{
						// IsMeasuring stays true while the editor measures this item, so code it
						// calls back into can tell a measurement pass from drawing. The finally
						// block clears the flag even if GetSize throws.
						this.isMeasuring = true;
						this.textSizeList = editor.GetSize( listView.ItemSettings.EditorOwner, this, false, true, false );
					}
					finally
					{
						this.isMeasuring = false;
					}

					// The state is taken with drawing set to false, so a selected item counts as
					// selected even when HideSelection would suppress the highlight. The reserved
					// width then does not change with focus.
					ItemStates state = this.GetItemState( false );

					// Only the active, selected and hot-tracked states can resolve to a different
					// font, so only these need the extra appearance lookup.
					if ( 0 != ( state & ItemStates.Active ) ||
						 0 != ( state & ItemStates.Selected ) ||
						 0 != ( state & ItemStates.HotTracking ) )
					{
						AppearanceData appData = new AppearanceData( );
						AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
						listView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( this, ref appData, ref requestedProps, state, ItemAppearanceResolutionContext.TextArea );

						// We only need to take into account the text indentation if the item is bold.
						if ( appData.FontData.Bold == DefaultableBoolean.True )
							this.textSizeList.Width += 3;
					}

					this.textSizeList.Width = Math.Max( this.textSizeList.Width, ItemMetrics.minimumTextWidth );
					this.textSizeList.Height = Math.Max( this.textSizeList.Height, listView.ItemMetrics.ItemTextHeight );
				}
				
				return this.textSizeList;
			}
		}
        
		#region EditorOwner

		/// <summary>
		/// Editor owner instance for this item.
		/// </summary>
        protected internal override EmbeddableEditorOwnerBase EditorOwner
		{
			get
			{
				UltraListView listView = this.Control;

				if ( listView == null )
					return null;

				return listView.ItemSettings.EditorOwner;
			}
		}

		#endregion // EditorOwner

		internal bool IsMeasuring
		{
			get { return this.isMeasuring; }
		}

        #region Key

        /// <summary>
        /// Returns/sets the unique key of this item.
        /// </summary>
        public override string Key
        {
            get {
                    return base.Key;
                }
            set {
                    // The old key is read before the base setter runs, so the parent collection
                    // can drop the old key mapping and register the new one.
                    string oldKey = Key;
                    base.Key = value;
                    if ( this.parentCollection != null )
                        this.parentCollection.RegisterKey( value, oldKey, this );
                }
        }

        #endregion Key

        /// <summary>
		/// Reinitializes the item back to its default state.
		/// </summary>
		public override void Reset() 
		{ 
			base.Reset();

			// ResetSubItems runs last. Earlier resets such as ResetGroup may raise property
			// notifications while the sub-items collection still exists.
			this.ResetKey();
			this.ResetCheckState();
			this.ResetEnabled();
			this.ResetGroup();
			this.ResetHotTracking();
			this.ResetVisible();
			this.ResetSubItems();
		}

		/// <summary>
		/// Returns true if the item needs to be serialized.
		/// </summary>
		/// <returns>True if item needs to be serialized.</returns>
		public override bool ShouldSerialize() 
		{ 
			// SubItems is left out here. An item whose only non-default state is its sub-items
			// reports false, although GetObjectData still writes them.
			return base.ShouldSerialize() ||
				this.ShouldSerializeCheckState() ||
				this.ShouldSerializeEnabled() ||
				this.ShouldSerializeGroup() ||
				this.ShouldSerializeHotTracking() ||
				this.ShouldSerializeVisible();
		}

		/// <summary>
		/// Initializes the <see cref="UltraListViewItem.ItemsCollection"/> of the item.
		/// </summary>
		/// <param name="parentCollection">The new owning items collection.</param>
		internal void InitCollection( UltraListViewItemsCollection parentCollection )
		{
			this.parentCollection = parentCollection;
		}

		/// <summary>
		/// Asscoiates the sub items with the subitem collumns.
		/// </summary>
		internal void InitializeSubItemReferences( )
		{
			UltraListView listView = this.Control;
			if ( listView == null )
				return;

			ArrayList subItemsInCollection = this.SubItems.GetList( );
			UltraListViewSubItemColumnsCollection columnsCollection = listView.SubItemColumns;

			// Sub-items are paired with columns by position. The i-th entry in the collection is
			// bound to the i-th sub-item column, so the collection must not hold more entries than
			// there are columns.
			for ( int i=0; i < subItemsInCollection.Count; i ++ )
			{
                UltraListViewSubItem thisItem = subItemsInCollection[i] as UltraListViewSubItem;
                thisItem.Initialize( this, columnsCollection[i] );
			}
		}
		
		/// <summary>
		/// Returns null or the value of the sub item for the specified column. Used as a helper so the callers don't all have to check for null sub item.
		/// </summary>
		/// <param name="column">The column whose sub-item value needs to be returned.</param>
		/// <returns>Null if the specified column doesn't have a sub-item assocated with this item otherwise the value from its sub-item.</returns>
		internal object GetSubItemValue( UltraListViewSubItemColumn column )
		{
			object r = null;
			
			if ( this.SubItems.HasSubItem( column ) )
				r = this.SubItems[ column ].Value;
			
			return r;
		}

        /// <summary>
        /// Binds sub-items supplied through a constructor or kept by RemoveSubItems to the list
        /// view's columns, by position. Nothing happens without an owning control. Entries beyond
        /// the column count are ignored, and null entries leave their column with no sub-item.
        /// </summary>
        internal void InitializeSubItems()
        {
            if (this.deSerializedSubItems == null || this.deSerializedSubItems.Length == 0)
                return;

			UltraListView listView = this.Control;

			if ( listView == null )
				return;

			int i;
			// For example, 5 pending sub-items with 3 columns binds only the first 3; 2 pending
			// with 4 columns binds 2.
			int count = Math.Min( deSerializedSubItems.Length, listView.SubItemColumns.Count );

			for ( i = 0; i < count; i++ )
			{
				UltraListViewSubItemColumn column = listView.SubItemColumns[i];
				UltraListViewSubItem item = this.deSerializedSubItems[i];
                if (item != null)
                {
                    item.Initialize( this, column );
                    this.SubItems.AddHelper( item, column, false );
                }
			}
        }

		#region BringIntoView
		/// <summary>
		/// Scrolls the associated <see cref="UltraListView"/> to the first location that enables the item to be viewed.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public void BringIntoView()
        {
			UltraListView listView = this.Control;

			if ( listView == null )
				return;

			// The navigator gives the item's position in scrolled-content coordinates. It is
			// compared below against the current scroll position and the size of the viewable
			// area.
			ItemNavigator navigator = new ItemNavigator( this );
            Point itemLoc = navigator.Location;
            Orientation scrollOrientation = Orientation.Vertical;

			// A multi-column list, or an iconic view whose alignment is not Left, lays items out
			// across the width. Such views scroll horizontally; all other views scroll vertically.
			if ( listView.ItemSettingsResolved.IsMultiColumnList || 
				     ( listView.IsViewIconic && 
					       listView.ItemSettingsResolved.Alignment != ItemAlignment.LeftToRight ) )
				scrollOrientation = Orientation.Horizontal;

            Size itemSize = listView.ItemSettingsResolved.ItemSize;
            Point scrollPosition = listView.ScrollManager.ScrollPosition;
            Rectangle itemViewRect = new Rectangle( itemLoc, itemSize );
			Size viewableAreaSize = listView.Metrics.ItemViewableAreaSize;

            Point newScrollPosition = scrollPosition;

            switch ( scrollOrientation )
            {
                case Orientation.Vertical:
                    // If the item lies below the visible area, scrolling puts its bottom edge at
                    // the bottom of the view. If the item is taller than the view, the distance is
                    // clamped at 0 so its top lands at the top instead. An item above the view is
                    // scrolled so its top is at the top. An item already in view keeps the current
                    // scroll position.
                    if ( itemViewRect.Bottom > scrollPosition.Y + viewableAreaSize.Height  )
                    {
                        // For example, view height 200 and item height 30 give 170. An item at Top
                        // 500 yields a scroll Y of 330, so its bottom sits at 530, the view's
                        // bottom edge.
                        int viewableDistance = Math.Max(viewableAreaSize.Height - itemViewRect.Height, 0);
                        newScrollPosition.Y = itemViewRect.Top - viewableDistance;
                    }
                    else if ( itemViewRect.Top < scrollPosition.Y )
                    {
                        newScrollPosition.Y = itemViewRect.Top;
                    }
                    break;
                case Orientation.Horizontal:
                    if ( itemViewRect.Right > scrollPosition.X + viewableAreaSize.Width )
                    {
						// In a multi-column list the target column is shown as the last fully
						// visible column. For example, view width 500 and column width 120 give 4
						// whole columns; an item at Left 900 yields X = 900 - 3*120 = 540. At
						// least one column is assumed, and X never goes below 0. A ColumnWidthList
						// of 0 would throw on the division.
						if ( listView.ItemSettingsResolved.IsMultiColumnList )
						{
							int itemWidth = listView.ItemSettingsResolved.ColumnWidthList;
							int cols = Math.Max( viewableAreaSize.Width / itemWidth, 1 );
							newScrollPosition.X = itemViewRect.Left - ( ( cols -  1 ) * itemWidth );
							newScrollPosition.X = Math.Max( newScrollPosition.X, 0 );
						}
						else
						{
							int viewableDistance = Math.Max(viewableAreaSize.Width - itemViewRect.Width, 0);
							newScrollPosition.X = itemViewRect.Left - viewableDistance;
						}						
                    }
                    else if ( itemViewRect.Left < scrollPosition.X )
                    {
                        newScrollPosition.X = itemViewRect.Left;
                    }
                    break;
            };

			// Use the new position to re-position the scrollbars
			//
			if ( listView.Metrics.NeedsScrollbarHorizontal )
				if ( newScrollPosition.X >= listView.ScrollManager.HScrollBarInfo.Minimum && 
					 newScrollPosition.X <= listView.ScrollManager.HScrollBarInfo.MaximumDragValue )
					listView.ScrollManager.HScrollBarInfo.Value = newScrollPosition.X;

            if ( listView.Metrics.NeedsScrollbarVertical )
				if ( newScrollPosition.Y >= listView.ScrollManager.VScrollBarInfo.Minimum &&
					 newScrollPosition.Y <= listView.ScrollManager.VScrollBarInfo.MaximumDragValue )
					listView.ScrollManager.VScrollBarInfo.Value = newScrollPosition.Y;
        }
		#endregion

		#region Activate
		/// <summary>
		/// Makes this item the active item (if not already) and invokes the necessary events if changed.
		/// </summary>
		/// <returns>True if this is the active item.</returns>
		public bool Activate()
		{
			UltraListView listView = this.Control;
			if ( listView == null )
				return false;

			if ( listView.ActiveItem == this )
				return true;

			// Setting ActiveItem may be refused by the control, for example through a cancelable
			// event, so success is checked by reading ActiveItem back rather than assumed.
			listView.ActiveItem = this;

			return this == listView.ActiveItem;
		}
		#endregion

		#region BeginEdit
		/// <summary>
		/// Enters edit mode for the item.
		/// </summary>
		/// <returns>True if the item entered edit mode.</returns>
		public bool BeginEdit()
		{
			return this.BeginEditHelper(false);
		}

		/// <summary>
		/// When observeAllowEdit is true, CanEditItem is also asked to honour the allow-edit
		/// setting. Public BeginEdit passes false, so only the other conditions apply.
		/// </summary>
		internal bool BeginEditHelper(bool observeAllowEdit)
		{
			UltraListView listView = this.Control;
			if ( listView == null )
				return false;

			// Make sure the item is editable.
			//
			if ( ! listView.ItemSettingsResolved.CanEditItem( this, observeAllowEdit ) )
				return false;

			// The steps run in a fixed order: end the other item's edit, activate this item,
			// rebuild the elements, then enter edit mode. Each step must succeed before the next
			// one runs, and a failure partway leaves earlier steps in effect. For example, the
			// previous item's edit has already ended.
			bool result = false;

			UltraListViewEmbeddableEditorManager manager = listView.EmbeddableEditorManager;

			// Make sure any other edit-mode items are ended correctly (with accepting
			// any user changes) prior to going into edit mode with this item.
			//
			if ( manager.IsInEditMode )
			{
				UltraListViewItem editModeItem = manager.EditModeItem;

				// If this item is already in edit mode, return true.
				//
				if ( editModeItem == this )
					return true;
				
				if ( null != editModeItem )
				{
					// Accept any user changes and only continue on successfully ending
					// the edit mode of the item which is in edit mode.
					//
					result = editModeItem.EndEdit( false ); 
					if ( !result )
						return result;
				}
			}

			// Make this item the active item.
			//
			result = this.Activate();
			if ( !result )
				return result;

			// Make sure the child UIElements are up-to-date before we try to locate this 
			// item's UIElement.
			//
			UIElement displayLayoutElement = listView.UIElement;
			// Activation may have scrolled the view or changed its layout. Child elements are
			// rebuilt before the lookup, otherwise this item's element could be missing or stale.
			if ( null != displayLayoutElement )
				displayLayoutElement.VerifyChildElements();

			// Get this item's UIElement and this item's column's embeddable editor.
			//
			UltraListViewItemUIElement itemUIElement = this.UIElement;
			// The item needs an element on screen to host the editor. An item whose element still
			// cannot be found after activation does not enter edit mode.
			if ( null == itemUIElement )
				return false;

			EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;
			EmbeddableUIElementBase editorElement = itemUIElement.ItemEmbeddableElement;

			if ( null == editorElement )
				return false;

			result = editor.EnterEditMode( editorElement );

			// When exiting edit mode a full invalidate and repositioning is done, so the
			// same is needed when entering edit mode.
			//
			((UIElement)listView.UIElement).DirtyChildElements(true);
			
			return result;
		}
		#endregion

		#region EndEdit
		/// <summary>
		/// Exits edit mode for the item.
		/// </summary>
		/// <param name="cancel">Cancels any changes made while in edit mode if true.</param>
		/// <returns>True if the item successfully exited edit mode.</returns>
		public bool EndEdit( bool cancel )
		{
			UltraListView listView = this.Control;
			// Returns true when there is nothing to end: no control, or some other item (or none)
			// is in edit mode.
			if ( listView == null || listView.EmbeddableEditorManager.EditModeItem != this )
				return true;

			EmbeddableEditorBase editor = listView.ItemSettingsResolved.Editor;

			// The last argument asks the editor to apply the edited value, so cancel=true throws
			// away the user's changes. The first argument, false, does not force the exit, so the
			// editor may refuse it and return false.
			bool result = editor.ExitEditMode( false, !cancel );

			// Focus returns to the list view only after a successful exit. The editor may have
			// held focus while the edit was in progress.
			if ( result && !listView.Focused )
				listView.Focus();

			return result;
		}
		#endregion EndEdit
		#region ToString
		/// <summary>
		/// Returns a string representation of the item.
		/// </summary>
		/// <returns>String representing item.</returns>
		public override string ToString() 
		{
			// StringBuilder provides a more efficient way of 
			// assessing length needed then using string concatenation.
			StringBuilder s=new StringBuilder();

			s.Append("ListViewItem: {");
			s.AppendFormat("Key[{0}], Text[{1}]", this.Key, this.Text);

			if (!this.Visible) 
			{
				s.Append(", [Hidden]");
			}

			s.Append("}");

			return s.ToString();
		}
		#endregion
		/// <summary>
		/// Clears the field directly, without the Group setter, so no version bump or property
		/// notification happens. This suits callers that are tearing down the group itself.
		/// </summary>
		internal void ClearGroup()
		{
			this.group = null;
		}

        /// <summary>
        /// Builds the same flag set as the instance overload, from state values the caller already
        /// has. Each true argument adds its flag, and all false gives ItemStates.None.
        /// </summary>
        internal static ItemStates GetItemState(bool isInEditMode, bool isHotTracking, bool isActive, bool isSelected)
        {
            ItemStates itemState = ItemStates.None;
            itemState |= (isInEditMode ? ItemStates.InEditMode : 0);
            itemState |= (isHotTracking ? ItemStates.HotTracking : 0);
            itemState |= (isActive ? ItemStates.Active : 0);
            itemState |= (isSelected ? ItemStates.Selected : 0);

            return itemState;
        }

		/// <summary>
		/// Gets the state of the item for UI element state reflection.
		/// </summary>
		internal ItemStates GetItemState(bool drawing)
		{
			ItemStates itemState = ItemStates.None;
			if (this.IsInEditMode)
				itemState |= ItemStates.InEditMode;
			if (this.IsHotTracking)
				itemState |= ItemStates.HotTracking;
			if (this.IsActive)
				itemState |= ItemStates.Active;
			// When drawing, HideSelection is honoured, so a selected item may not report Selected.
			// For measuring and other logic, the real selection is always used.
			bool shouldDrawSelected = drawing ? this.ShouldDrawSelected : this.IsSelected;
			if (shouldDrawSelected)
				itemState |= ItemStates.Selected;
				
            return itemState;
		}

		/// <summary>
		/// Called when the item is removed from its parent.
		/// </summary>
		internal void OnRemoved()
		{
			// Selection, check state and activation are cleared while the item can still reach its
			// control; the parent collection is cleared at the end. The order matters because
			// Control is resolved through parentCollection.
			UltraListView listView = this.Control;
			if (listView != null)
			{
				if ( listView.SelectedItems.Contains( this ) )
					listView.SelectionManager.DeselectItem( this, false );

				if ( listView.CheckedItems.Contains( this ) )
					this.ResetCheckState();

				if ( this.IsActive )
					listView.ActiveItem = null;
			}

			// Sub-items are kept only if the owning collection is still alive. When the whole
			// collection is being disposed, they are left as they are.
			if ( this.parentCollection != null && !this.parentCollection.Disposed )
				this.RemoveSubItems();

			this.parentCollection = null;
		}

        /// <summary>
        /// Stores the current sub-items in deSerializedSubItems before resetting the live
        /// collection. If the item is added to a list view again, InitializeSubItems can rebind
        /// them to columns by position.
        /// </summary>
        private void RemoveSubItems()
        {
            if (null != this.subItems)
            {
                int count = this.subItems.Count;

                this.deSerializedSubItems = new UltraListViewSubItem[count];
                for (int i = 0; i < count; i++)
                {
                    this.deSerializedSubItems[i] = this.subItems.GetItem(i) as UltraListViewSubItem;
                }

                this.subItems.Reset();
            }
        }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Makes a deep copy of the <see cref="UltraListViewItem"/>.
        /// </summary>
        /// <returns>The copy of the original <see cref="UltraListViewItem"/></returns>
        public UltraListViewItem Clone()
        {
            return this.Clone(false);
        }

        /// <summary>
        /// Makes a deep copy of the <see cref="UltraListViewItem"/>.
        /// </summary>
        /// <param name="includeSubItems">Indicates whether to make a deep copy of the sub-items collection.  If <b>false</b>, the sub-items collection of the clone will be <b>null</b>.</param>
        /// <returns>The copy of the original <see cref="UltraListViewItem"/></returns>
        public UltraListViewItem Clone(bool includeSubItems)
        {
            UltraListViewItem clone = new UltraListViewItem();
            clone.InitializeFrom(this, includeSubItems);
            return clone;
        }

		/// <summary>
		/// Makes a deep copy of this instance.
		/// </summary>
		/// <param name="source">Instance being cloned.</param>
		protected void InitializeFrom(UltraListViewItem source)
		{
			this.InitializeFrom(source, false);
		}

		/// <summary>
		/// Makes a deep copy of this instance.
		/// </summary>
		/// <param name="source">Instance being cloned.</param>
        /// <param name="includeSubItems">Indicates whether to make a deep copy of the sub-items collection.  If <b>false</b>, the sub-items collection of the clone will be <b>null</b>.</param>
        protected virtual void InitializeFrom(UltraListViewItem source, bool includeSubItems)
		{
			if ( null == source )
				throw new ArgumentNullException( "source" );

			// Reset runs first, so the state copied below lands on a clean item and no earlier
			// sub-items or group survive.
			this.Reset( );

			base.InitializeFrom( source );

			this.Key = source.Key;
			this.checkState = source.checkState;
			this.enabled = source.enabled;
			this.hotTracking = source.hotTracking;
			this.visible = source.visible;

			// A clone is always detached: it has no group, no parent collection and no cached
			// layout or indexes, so it can be added to any list view and measured afresh.
			this.group = null;
			this.parentCollection = null;
			this.visibleIndex = -1;
			this.visibleIndexInGroup = -1;
			this.textSizeIconic = Size.Empty;
			this.textSizeList = Size.Empty;
			this.textSizeListVersion = UltraListViewItemVersionNumbers.dirtyNumber;
			this.versionNumbers = new UltraListViewItemVersionNumbers( );
			this.deSerializedSubItems = null;

            // Sub-items can only be copied while the source belongs to a list view, because they
            // are looked up column by column. The pending array holds one entry per column, with
            // null where the source has no sub-item. InitializeSubItems turns these into live
            // sub-items once the clone joins a list view. This branch also reads source.subItems
            // directly, so the source's sub-items collection must already exist.
            if (includeSubItems)
            {
                UltraListView listView = source.Control;
                if (null != listView)
                {
                    UltraListViewSubItemColumnsCollection columnCollection = listView.SubItemColumns;
                    UltraListViewSubItemsCollection itemSubItemsCollection = source.subItems;

                    this.deSerializedSubItems = new UltraListViewSubItem[columnCollection.Count];
                    for (int i = 0; i < columnCollection.Count; i++)
                    {
                        UltraListViewSubItemColumn column = columnCollection[i];

                        UltraListViewSubItem clone = null;

                        if (itemSubItemsCollection.HasSubItem(column))
                        {
                            clone = new UltraListViewSubItem();
                            clone.InitializeFromInternal(itemSubItemsCollection[column]);
                        }

                        this.deSerializedSubItems[i] = clone;
                    }
                }
            }
		}
        #endregion // ICloneable Members

        #region GetObjectData

        /// <summary>
        /// Only values that differ from their defaults are written; the deserialization constructor
        /// starts from defaults. Group and SubItems are written as object graphs, so they serialize
        /// along with the item.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);

            if (this.ShouldSerializeCheckState())
                Utils.SerializeProperty(info, "CheckState", this.CheckState);

            if (this.ShouldSerializeEnabled())
                Utils.SerializeProperty(info, "Enabled", this.Enabled);

            if (this.ShouldSerializeGroup())
                Utils.SerializeProperty(info, "Group", this.Group);

            if (this.ShouldSerializeHotTracking())
                Utils.SerializeProperty(info, "HotTracking", this.HotTracking);

            if (this.ShouldSerializeSubItems())
                Utils.SerializeProperty(info, "SubItems", this.SubItems);

            if (this.ShouldSerializeVisible())
                Utils.SerializeProperty(info, "Visible", this.Visible);
        }

        #endregion //GetObjectData

        #region Constructor (Deserialization)

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming Context</param>
        protected UltraListViewItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
			// Every field is set back to its default before the stored entries are read. Fields
			// without a stored entry then keep their default values, whatever the field
			// initializers did.
			this.checkState = defaultCheckState;
            this.enabled = defaultEnabled;
            this.visible = defaultVisible;
            this.parentCollection = null;
            this.subItems = null;
            this.group = null;
            this.hotTracking = DefaultableBoolean.Default;
            this.visibleIndex = -1;
            this.visibleIndexInGroup = -1;
            this.textSizeIconic = Size.Empty;
            this.textSizeList = Size.Empty;
            this.versionNumbers = new UltraListViewItemVersionNumbers();
            this.deSerializedSubItems = null;
            this.isMeasuring = false;
            this.accessibilityObject = null;
            this.editorAccessibilityObject = null;

            this.Reset(false);

            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    // Appearance, Value and Tag are skipped here because the base deserialization
                    // constructor already restored them.
                    case "Appearance":
	                case "Value":
	                case "Tag":
                        continue;
                    case "Key":
                        // The Key setter is used rather than the field. parentCollection is null
                        // at this point, so no key registration happens, and it is done once the
                        // item joins a collection.
                        this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;
                    case "CheckState":
                        this.checkState = (CheckState)Utils.DeserializeProperty(entry, typeof(CheckState), this.checkState);
                        break;
                    case "Enabled":
                        this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
                        break;
                    case "Group":
						this.group = (UltraListViewGroup)Utils.DeserializeProperty( entry, typeof(UltraListViewGroup), this.group);
                        break;
                    case "HotTracking":
                        this.hotTracking = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.hotTracking);
                        break;
                    case "SubItems":
                        // A deserialized sub-items collection has no parent item and no change
                        // handler yet. OnDeserialization connects both once the object graph is
                        // complete.
                        this.subItems = (UltraListViewSubItemsCollection)Utils.DeserializeProperty(entry, typeof(UltraListViewSubItemsCollection), this.subItems);
                        break;
                    case "Visible":
						this.visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.visible);
                        break;                 
                }
            }
        }

        #endregion //Constructor (Deserialization)

        #region OnDeserialization

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.subItems != null)
            {
                subItems.InitParentItem(this);
                subItems.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

			// The version numbers are marked dirty so cached text sizes and other derived values
			// are recomputed against the list view the item joins.
			this.versionNumbers.DirtyAll();

            base.OnDeserialization(sender);
        }

        #endregion //OnDeserialization

        #region UltraListViewItemTypeConverter

		/// <summary>
		/// Used to control how <see cref="UltraListViewItem"/> serializes itself in the designer.
		/// </summary>
		public sealed class UltraListViewItemTypeConverter : TypeConverter
		{
            #region CanConvertTo

			/// <summary>
			/// Returns a value indicating if the <see cref="UltraListViewItem"/> can be converted into another type.
			/// </summary>
			/// <param name="context">Context information.</param>
			/// <param name="destinationType">Type of destination to check.</param>
			/// <returns>True if the <see cref="UltraListViewItem"/> can be converted to destination type.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
            #endregion //CanConvertTo

            #region ConvertTo

			/// <summary>
			/// Returns the <see cref="UltraListViewItem"/> as another type.
			/// </summary>
			/// <param name="context">Context information.</param>
			/// <param name="culture">Culture info.</param>
			/// <param name="value">Object to convert.</param>
			/// <param name="destinationType">Type to convert to.</param>
			/// <returns>Object converted to new type.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
                if ( null == destinationType )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_13") );

				// Designer code is emitted as a call to the (itemValue, subItems, tag)
				// constructor. Key, check state and other properties are not arguments, so they
				// must be written out as separate property assignments.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) &&
					 value is UltraListViewItem )
				{
					// The constructor is looked up on the runtime type, so a derived item class
					// must also provide the (object, UltraListViewSubItem[], object) constructor,
					// or the base conversion is used.
					Type instanceType = value.GetType( );

			        // Return InstanceDescriptor for constructor
					System.Reflection.ConstructorInfo constructorInfo = instanceType.GetConstructor( new Type[] { typeof( object ), typeof( UltraListViewSubItem[] ), typeof( object ) } );

					if ( constructorInfo != null )
					{
						UltraListViewItem item = (UltraListViewItem)value;
						UltraListViewSubItem[] subItems = null;
						if ( item.SubItems.Count > 0 )
						{
							subItems = new UltraListViewSubItem[ item.SubItems.Count ];
							item.SubItems.CopyTo( subItems, 0 );
						}

						// The third argument false means the descriptor does not describe the
						// whole object, so the designer also writes out the properties that need
						// serializing.
						object[] argValues = new object[] { item.Value, subItems, item.Tag };

						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, argValues, false);	
					}
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
            #endregion //ConvertTo
        }

        #endregion UltraListViewItemTypeConverter
        
        #region ISelectedItem Members

        bool ISelectableItem.IsDraggable
        {
            get { return true; }
        }

        bool ISelectableItem.IsSelectable
        {
            // Only enabled items in a control can be selected, and IsTabStop follows the same
            // rule, so disabled items are skipped when tabbing.
            get { return null != this.Control && this.Control.ItemSettingsResolved.IsEnabled( this ); }
        }

        bool ISelectableItem.IsSelected
        {
            get { return this.IsSelected; }
        }

        bool ISelectableItem.IsTabStop
        {
            get { return ((ISelectableItem)this).IsSelectable; }
        }

        #endregion // ISelectedItem Members

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose( );

			// The sub-items are not removed here, so that an item removed from the
			// collection and added back keeps its sub-items.
			//
			this.deSerializedSubItems = null;
			// The event is unsubscribed and the field cleared, so a later SubItems access creates
			// a fresh collection instead of using the disposed one.
			if ( null != this.subItems )
			{
				this.subItems.Dispose( );
				this.subItems.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.subItems = null;
			}
		}

        /// <summary>
        /// Returns the <see cref="System.Windows.Forms.AccessibleObject"/> for this instance.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject AccessibilityObject
        {
            get
            {
                // The accessible object is created on first use and then cached, including any
                // later change of control. It stays null while the item is detached, and the next
                // access tries again.
                if (null == this.accessibilityObject)
                {
                    UltraListView listView = this.Control;

                    if (null != listView)
                        this.accessibilityObject = listView.CreateAccessibilityInstance(this);
                }

                return this.accessibilityObject;
            }
        }

        /// <summary>
        /// Returns the <see cref="System.Windows.Forms.AccessibleObject"/> for the editor for this instance.
        /// </summary>
        internal AccessibleObject EditorAccessibilityObject
        {
            get
            {
                // This assumes the item has a control. Like the item's own object, the editor's
                // accessible object is cached and reused after the first successful creation.
                if ( null != this.Control.MainColumn.Editor && null == this.editorAccessibilityObject )
                {
                    this.editorAccessibilityObject = this.Control.MainColumn.Editor.CreateAccessibilityInstance( 
                        this.AccessibilityObject,
                        this.EditorOwner,
                        this ); 
                }

                return this.editorAccessibilityObject;
            }
        }

		#region ListViewItemAccessibleObject
        /// <summary>
        /// Accessibility class for ListViewItems
        /// </summary>
        public class ListViewItemAccessibleObject : AccessibleObjectWrapper
        {
            private UltraListViewItem listViewItem;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="listViewItem">The item that is being accessed</param>
            public ListViewItemAccessibleObject(UltraListViewItem listViewItem)
            {
                if ( null == listViewItem )
                    throw new ArgumentNullException( "listViewItem" );

                this.listViewItem = listViewItem;
            }

            #region Bounds
            /// <summary>
            /// Gets the Bounds in screen coordinates.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    Rectangle result = Rectangle.Empty;
                    UIElement uiElement = this.listViewItem.UIElement;

                    if ( null != uiElement )
                        result = uiElement.Rect;

                    // The element rectangle is in control client coordinates and is turned into
                    // screen coordinates here. An item that is not in view reports an empty
                    // rectangle, and State then marks it Offscreen.
                    System.Windows.Forms.Control control = this.ListViewItem.Control;

                    if ( null != control )
                        result = control.RectangleToScreen( result );

                    return result;
                }
            } 
            #endregion // Bounds

            #region DefaultAction
            /// <summary>
            /// Gets a description of what the default action does.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return SR.GetString("Accessibility_UltraListItem_DefaultAction");
                }
            } 
            #endregion // DefaultAction

            #region Description
            /// <summary>
            /// Gets a description of the role of the item.
            /// </summary>
            public override string Description
            {
                get
                {
                    StringBuilder sb = new StringBuilder();

                    // Lists each visible sub-item column as "Header: text", separated by commas.
                    // The main column is skipped because its text is already reported as Name and
                    // Value.
                    for (int i = 0; i < this.ListViewItem.Control.VisibleColumns.Count; ++i)
                    {
                        UltraListViewColumnBase column = this.ListViewItem.Control.VisibleColumns[i];
                        if (column is UltraListViewSubItemColumn)
                        {
                            if (sb.Length > 0)
                                sb.Append(", ");

                            sb.Append( column.TextResolved );
                            sb.Append(": ");
                            sb.Append( this.ListViewItem.SubItems[ column.Key ].Text );
                        }
                    }
                    
                    return sb.ToString();
                }
            } 
            #endregion // Description

            #region DoDefaultAction
            /// <summary>
            /// Performs the item's default action.
            /// </summary>
            public override void DoDefaultAction()
            {
                // The default action activates the item and then asks the control to enter edit
                // mode for the active item.
                this.listViewItem.Control.ActiveItem = this.ListViewItem;
                this.ListViewItem.Control.PerformAction( UltraListViewAction.EnterEditMode, false, false );
            } 
            #endregion // DoDefaultAction

            #region GetChild
            /// <summary>
            /// Gets the child object at the specified index
            /// </summary>
            /// <param name="index">The zero relative index of the child</param>
            /// <returns>An <see cref="AccessibleObject"/> for the child or null if none was found at the specified index</returns>
            public override AccessibleObject GetChild(int index)
            {
                // While the item is being edited, the editor's accessible object is its only
                // child, at index 0. At all other times the item has no children.
                if ( this.ListViewItem.IsInEditMode && index == 0 )
                    return this.ListViewItem.EditorAccessibilityObject;

                return null;
            } 
            #endregion // GetChild

            #region GetChildCount
            /// <summary>
            /// Returns the number of children.
            /// </summary>
            /// <returns>The number of child componenets. This does not include AccessibleObjects.</returns>
            public override int GetChildCount()
            {
                if ( this.listViewItem.IsInEditMode )
                    return 1;
                else
                    return 0;
            } 
            #endregion // GetChildCount

            #region GetFocused
            /// <summary>
            /// Returns the object that has the keyboard focus.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if ( AccessibleStates.Focused != ( this.State & AccessibleStates.Focused ) )
                    return null;

                if ( listViewItem.IsInEditMode )
                {
                    // While editing, focus is given to the part of the editor that holds it, and
                    // the item is used only when the editor reports none.
                    AccessibleObject focused = listViewItem.EditorAccessibilityObject.GetFocused();

                    if ( null != focused )
                        return focused;
                }

                // if we havent received the WM_GETOBJECT, then there is no accessibility object
                return base.AccessibleObject;
            } 
            #endregion // GetFocused

            #region GetMarshallingControl
            /// <summary>
            /// return control to marshal on
            /// </summary>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return listViewItem.Control;
            } 
            #endregion // GetMarshallingControl

            #region GetSelected
            /// <summary>
            /// Returns the currently selected item.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                if (listViewItem.IsInEditMode)
                {
                    AccessibleObject selected = listViewItem.EditorAccessibilityObject.GetSelected();

                    if (selected != null)
                        return selected;
                }

                // if we havent received the WM_GETOBJECT, then there is no accessibility object
                if (AccessibleStates.Selected != ( this.State & AccessibleStates.Selected ))
                    return null;

                return base.AccessibleObject;
            } 
            #endregion // GetSelected

            #region Name
            /// <summary>
            /// Gets or sets the name of the property.
            /// </summary>
            // by default if you dont assign a name to your accessability object
            // the system will use your controls name
            public override string Name
            {
                get
                {
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                        return name;

                    // A name assigned explicitly takes precedence. Otherwise the item's text is
                    // used.
                    return this.ListViewItem.Text;
                }
                set
                {
                    base.Name = value;
                }
            } 
            #endregion // Name
            
            #region Navigate
            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        if (this.GetChildCount() > 0)
                            return this.GetChild(0);
                        return null;
                    case AccessibleNavigation.LastChild:
                        int count = this.GetChildCount();
                        if (count > 0)
                            return this.GetChild(count - 1);
                        return null;
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Up:
                        UltraListViewItemUIElement itemElement = this.ListViewItem.UIElement;
                        if (null == itemElement)
                            return null;
                        return itemElement.Navigate(navdir);
                    case AccessibleNavigation.Next:
                        // Sibling indexes are offset by the visible column headers, which come
                        // first among the parent's children. See GetItemIndex.
                        int nextItemIndex = this.GetItemIndex() + 1;
                        return this.Parent.GetChild( nextItemIndex );
                    case AccessibleNavigation.Previous:
                        int prevItemIndex = this.GetItemIndex() - 1;
                        return this.Parent.GetChild( prevItemIndex );
                    default:
                        return null;
                }
            } 
            #endregion // Navigate
           
            #region Parent
            /// <summary>
            /// Gets the container of the accesible components
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.listViewItem.Control.AccessibilityObject;
                }
            } 
            #endregion // Parent

            #region Role
            /// <summary>
            /// Gets an <see cref="AccessibleRole"/> that describes the type of control.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.ListItem;
                }
            } 
            #endregion // Role

            #region Select
            /// <summary>
            /// Modifies the selection of focus of this control.
            /// </summary>
            /// <param name="flags">A combination of one or more <see cref="AccessibleSelection"/> bitwise values.</param>
            public override void Select(AccessibleSelection flags)
            {
                if ( !this.listViewItem.Enabled )
                    return;

                UltraListViewItem item = this.ListViewItem;
                UltraListView listView = item.Control;
				ISelectionManager manager = (ISelectionManager)this.ListViewItem.Control;

                // The flags are applied in a fixed order: remove, take, add, extend, then focus.
                // Combining TakeSelection with RemoveSelection still leaves the item selected.
                bool deselectFlag = AccessibleSelection.RemoveSelection == ( AccessibleSelection.RemoveSelection & flags ) ; 

                if ( deselectFlag )
                    listView.SelectedItems.Remove( item );

                bool clearSelectionFlag = AccessibleSelection.TakeSelection == ( AccessibleSelection.TakeSelection & flags ) ; 

                if ( clearSelectionFlag )
                {
                    listView.SelectedItems.Clear();
                    listView.SelectedItems.Add( item );
                    // The item becomes the pivot for later range selections through
                    // ExtendSelection.
                    manager.SetPivotItem( item, false );
                }

                bool addSelectionFlag = AccessibleSelection.AddSelection == ( AccessibleSelection.AddSelection & flags ) ; 

                if ( addSelectionFlag )
                    listView.SelectedItems.Add( item );

                bool selectRangeFlag = AccessibleSelection.ExtendSelection == ( AccessibleSelection.ExtendSelection & flags ) ; 

                if ( selectRangeFlag )
                    manager.SelectRange( item, false );

                bool takeFocus = AccessibleSelection.TakeFocus == ( AccessibleSelection.TakeFocus & flags ) ; 

                if ( takeFocus && !this.listViewItem.IsActive)
                    this.listViewItem.Control.ActiveItem = item;
            } 
            #endregion // Select

            #region State
            /// <summary>
            /// Gets the state of the object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // A disabled item reports only Unavailable, even when it is active or
                    // hot-tracked. A hidden but enabled item reports Invisible.
                    if ( !this.listViewItem.Enabled )
                        state |= AccessibleStates.Unavailable;
                    else if ( this.listViewItem.Visible )
                    {
                        state |= AccessibleStates.Selectable;
                        state |= AccessibleStates.Focusable;

                        if (this.listViewItem.IsHotTracking)
                            state |= AccessibleStates.HotTracked;

                        if (this.listViewItem.IsActive)
                        {
                            // Selected reflects the active item, not membership in SelectedItems.
                            // Focused is added only while the control itself has focus.
                            state |= AccessibleStates.Selected;

                            if (this.listViewItem.Control.Focused)
                                state |= AccessibleStates.Focused;
                        }
                    }
                    else
                        state |= AccessibleStates.Invisible;

                    if (this.Bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }
            #endregion // State

            #region Value
            /// <summary>
            /// Gets or sets the value of an accessible objects.
            /// </summary>
            public override string Value
            {
                get
                {
                    return this.listViewItem.Text;
                }
                set
                {
                }
            }
            #endregion // Value

            #region ListViewItem
            /// <summary>
            /// Returns the <see cref="UltraListViewItem"/> that this instance is associated with.
            /// </summary>
            public UltraListViewItem ListViewItem
            {
                get
                {
                    return this.listViewItem;
                }
            }
            #endregion // ListViewItem

            #region GetItemIndex
            private int GetItemIndex()
            {
                // The item's position among visible items is shifted by the number of visible
                // column headers. For example, with 3 headers, visible item 0 is child 3 of the
                // list view's accessible object.
                int index = this.ListViewItem.Control.VisibleItems.IndexOf( this.ListViewItem );

                index += this.ListViewItem.Control.GetVisibleColumnHeaderCount();

                return index;
            }
            #endregion // GetItemIndex
        } 
		#endregion ListViewItemAccessibleObject
    }
}
