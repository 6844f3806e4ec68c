using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Provides settings for the items in the UltraListView control.
	/// </summary>
	[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
	[ Serializable ]
	public class UltraListViewItemSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// These defaults are used in three places: field initialisation, the ShouldSerialize
		/// checks and the Reset methods. Changing one changes all three.
		/// </summary>
		private static readonly bool defaultHideSelection = true;
		private static readonly SelectionType defaultSelectionType = SelectionType.Extended;
		private static readonly ItemTipStyle defaultTipStyle = ItemTipStyle.Automatic;
		internal static readonly bool defaultSubItemsVisibleInToolTipByDefault = false;
		private static readonly bool defaultHotTracking = false;

		#region Member Variables

		// the control the subobject is attached to
		private UltraListView control = null;

		// appearance holder objects
		//
		private AppearanceHolder activeAppearanceHolder = null;
		private AppearanceHolder appearanceHolder = null;
		private DefaultableBoolean allowEdit = DefaultableBoolean.Default;
		private System.Drawing.Image defaultImage = null;
		private bool hideSelection = UltraListViewItemSettings.defaultHideSelection;
		private bool hotTracking = UltraListViewItemSettings.defaultHotTracking;
		private AppearanceHolder hotTrackingAppearanceHolder = null;
		private AppearanceHolder selectedAppearanceHolder = null;
		private SelectionType selectionType = UltraListViewItemSettings.defaultSelectionType;
		private ItemTipStyle tipStyle = UltraListViewItemSettings.defaultTipStyle;

		// editor owner
		//
		private ItemEditorOwner editorOwner = null;
		private bool subItemsVisibleInToolTipByDefault = UltraListViewItemSettings.defaultSubItemsVisibleInToolTipByDefault;

		#endregion

		#region Constructor

		/// <summary>
		/// The control may later be replaced through InitControl. After deserialization it stays
		/// null until that is called.
		/// </summary>
		internal UltraListViewItemSettings( UltraListView control )
		{
			this.control = control;
		}

		#endregion

		#region ActiveAppearance

		/// <summary>
		/// An <see cref="Infragistics.Win.AppearanceBase"/> object used for setting the active appearance of the UltraListViewItem.
		/// </summary>
		[LocalizedDescription("UltraListViewItemSettings_P_ActiveAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActiveAppearance
		{
			get
			{
				if ( this.activeAppearanceHolder == null )
				{
					this.activeAppearanceHolder = new AppearanceHolder();
					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The appearance collection is attached lazily, because the control may not be
				// known when the holder is created. The getter and the setter both repeat this
				// step.
				if ( this.activeAppearanceHolder.Collection == null && this.Control != null )
					this.activeAppearanceHolder.Collection = this.Control.Appearances;

				return this.activeAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.activeAppearanceHolder == null )
				{
					this.activeAppearanceHolder = new AppearanceHolder();
					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.activeAppearanceHolder.Collection == null && this.Control != null )
					this.activeAppearanceHolder.Collection = this.Control.Appearances;

				// The change notification fires only when a different appearance is assigned.
				// Assigning the current one again does nothing.
				if ( value != this.activeAppearanceHolder.Appearance )
				{
					this.activeAppearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.ActiveAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ActiveAppearance"/> property has been set.
		/// </summary>
		/// <remarks>
		/// <p class="body">An <see cref="AppearanceBase"/> object contains a set of properties that determine the appearance of an item. The ActiveAppearance property of the control allows you to specify the appearance to apply to the item when it is being clicked.</p>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasActiveAppearance
		{
			get
			{
				return ( this.activeAppearanceHolder != null 
					&& this.activeAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeActiveAppearance()
		{
			// The appearance is persisted only when it has been set and its holder also reports
			// something worth serializing.
			return this.HasActiveAppearance && this.activeAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetActiveAppearance()
		{
			// Resetting an appearance that was never set sends no change notification.
			if ( this.HasActiveAppearance )
			{
				this.activeAppearanceHolder.Reset();
				NotifyPropChange( PropertyIds.ActiveAppearance );
			}
		}		

		#endregion

		#region Appearance

		/// <summary>
		/// An <see cref="Infragistics.Win.AppearanceBase"/> object used for setting the normal appearance of the UltraListViewItems.
		/// </summary>
		[ LocalizedDescription("UltraListViewItemSettings_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.appearanceHolder.Collection == null && this.Control != null )
					this.appearanceHolder.Collection = this.Control.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.appearanceHolder.Collection == null && this.Control != null )
					this.appearanceHolder.Collection = this.Control.Appearances;

				if ( value != this.appearanceHolder.Appearance )
				{
					this.appearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Appearance"/> property has been set.
		/// </summary>
		/// <remarks>
		/// <p class="body">An <see cref="AppearanceBase"/> object contains a set of properties that determine the appearance of an item. The Appearance property of the control allows you to specify the normal appearance to apply to the items.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get
			{
				return ( this.appearanceHolder != null 
					&& this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				NotifyPropChange( PropertyIds.Appearance );
			}
		}		

		#endregion

		#region AllowEdit
		
		/// <summary>
		/// Returns or sets the value used to determine whether the item in cell in edit mode allows editing. The default value is <b>False</b>.
		/// </summary>
		[LocalizedDescription("UltraListViewItemSettings_P_AllowEdit")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowEdit
		{
			get
			{
				return this.allowEdit;
			}
			set
			{
				if ( this.allowEdit != value )
				{
					this.allowEdit = value;
					this.NotifyPropChange( PropertyIds.AllowEdit );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAllowEdit()
		{
			// Default is the unset state, so only an explicit True or False is persisted.
			return ( this.allowEdit != DefaultableBoolean.Default );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAllowEdit()
		{
			// Reset goes through the property setter, so a change notification fires only when the
			// value actually differs.
			this.AllowEdit = DefaultableBoolean.Default;
		}
		
		#endregion
		
		#region Control
		
		/// <summary>
		/// Returns the UltraListView instance to which the subobject is attached.
		/// </summary>
		[ Browsable( false ) ]
		internal UltraListView Control
		{
			get
			{
				return this.control;
			}
		}
		
		#endregion

		#region DefaultImage

		/// <summary>
		/// An <see cref="System.Drawing.Image"/> which is the default image displayed for an item.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property specifies an image, for example, an icon that is displayed by default in the items.  For specifying a different picture in an item in a certain view mode use corresponding properties in the item sub object.</p>
		/// </remarks>
		[LocalizedDescription("UltraListViewItemSettings_P_DefaultImage")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Image DefaultImage
		{
			get
			{
				return this.defaultImage;
			}
			set
			{
				if ( this.defaultImage != value )
				{
					this.defaultImage = value;
					this.NotifyPropChange( PropertyIds.DefaultImage );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeDefaultImage()
		{
			return ( this.defaultImage != null );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetDefaultImage()
		{
			this.DefaultImage = null;
		}

		#endregion

		#region EditorOwner
		
		internal ItemEditorOwner EditorOwner
		{
			get
			{
				
				// The editor owner is created on first use and never serialized, so after
				// deserialization it is built again on demand.
				if(null == this.editorOwner)
				{
					this.editorOwner = new ItemEditorOwner(this);
				}

				return this.editorOwner;


			}
		}

		#endregion


		#region HideSelection

		/// <summary>
		/// Returns or sets the value used to determine whether the selection is hidden when the control loses focus.  The default value is true. When the HideSelection is true, the selected items in the control show up as not selected. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewItemSettings_P_HideSelection")]
		public bool HideSelection
		{
			get
			{
				return this.hideSelection;
			}
			set
			{
				if ( this.hideSelection != value )
				{
					this.hideSelection = value;
					this.NotifyPropChange( PropertyIds.HideSelection );
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeHideSelection()
		{
			return ( this.hideSelection != UltraListViewItemSettings.defaultHideSelection );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHideSelection()
		{
			this.HideSelection = UltraListViewItemSettings.defaultHideSelection;
		}

		#endregion

		#region HotTracking
		
		/// <summary>
		/// Returns or sets the value used to determine whether the item is highlighted when the pointer is moved over it. The default value is False.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewItemSettings_P_HotTracking")]
		public bool HotTracking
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
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeHotTracking()
		{
			return this.hotTracking != UltraListViewItemSettings.defaultHotTracking;
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHotTracking()
		{
			this.HotTracking = UltraListViewItemSettings.defaultHotTracking;
		}
		
		#endregion

		#region HotTrackingAppearance
		
		/// <summary>
		/// An <see cref="Infragistics.Win.AppearanceBase"/> object used for setting the hot-tracking appearance of the UltraListViewItems.
		/// </summary>
		[ LocalizedDescription("UltraListViewItemSettings_P_HotTrackingAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase HotTrackingAppearance
		{
			get
			{
				if ( this.hotTrackingAppearanceHolder == null )
				{
					this.hotTrackingAppearanceHolder = new AppearanceHolder();
					this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.hotTrackingAppearanceHolder.Collection == null
					&& this.Control != null )
					this.hotTrackingAppearanceHolder.Collection = this.Control.Appearances;

				return this.hotTrackingAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.hotTrackingAppearanceHolder == null )
				{
					this.hotTrackingAppearanceHolder = new AppearanceHolder();
					this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.hotTrackingAppearanceHolder.Collection == null
					&& this.Control != null )
					this.hotTrackingAppearanceHolder.Collection = this.Control.Appearances;

				if ( value != this.hotTrackingAppearanceHolder.Appearance )
				{
					this.hotTrackingAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HotTrackingAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackingAppearance"/> property has been set.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasHotTrackingAppearance
		{
			get
			{
				return ( this.hotTrackingAppearanceHolder != null 
					&& this.hotTrackingAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeHotTrackingAppearance()
		{
			return this.HasHotTrackingAppearance && this.hotTrackingAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHotTrackingAppearance()
		{
			if( this.HasHotTrackingAppearance )
			{
				this.hotTrackingAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackingAppearance );
			}
		}
		
		#endregion

		#region SelectedAppearance
		
		/// <summary>
		/// An <see cref="Infragistics.Win.AppearanceBase"/> object used for setting the selected appearance of the UltraListViewItem.
		/// </summary>
		[ LocalizedDescription("UltraListViewItemSettings_P_SelectedAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				if ( this.selectedAppearanceHolder == null )
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.selectedAppearanceHolder.Collection == null
					&& this.Control != null )
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;

				return this.selectedAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.selectedAppearanceHolder == null )
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				if ( this.selectedAppearanceHolder.Collection == null
					&& this.Control != null )
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;
				
				if ( value != this.selectedAppearanceHolder.Appearance )
				{
					this.selectedAppearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.SelectedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="SelectedAppearance"/> property has been set.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasSelectedAppearance
		{
			get
			{
				return ( this.selectedAppearanceHolder != null 
					&& this.selectedAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeSelectedAppearance()
		{
			return this.HasSelectedAppearance && this.selectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSelectedAppearance()
		{
			if( this.HasSelectedAppearance )
			{
				this.selectedAppearanceHolder.Reset();
				NotifyPropChange( PropertyIds.SelectedAppearance );
			}
		}
		
		#endregion
		
		#region SelectionType
		
		/// <summary>
		/// Returns or sets the value used to determine what type of selection is allowed at any given time.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewItemSettings_P_SelectionType")]
		public SelectionType SelectionType
		{
			get
			{
				return this.selectionType;
			}
			set
			{
				if ( this.selectionType != value )
				{
					this.selectionType = value;
					this.NotifyPropChange( PropertyIds.SelectionType );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeSelectionType()
		{
			return ( this.selectionType != UltraListViewItemSettings.defaultSelectionType );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSelectionType()
		{
			this.SelectionType = UltraListViewItemSettings.defaultSelectionType;
		}
		
		#endregion

		#region SettingsResolved

		internal ItemSettingsResolved SettingsResolved
		{
			// This assumes the control is attached. It will throw if the control is still null,
			// for example right after deserialization.
			get { return this.control.ItemSettingsResolved; }
		}

		#endregion // SettingsResolved


		#region SubItemsVisibleInToolTipByDefault
	
		/// <summary>
		/// Returns or sets whether sub-items are visible in the item's Tool Tip by default.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be overwritten by specifying the value of <b>SubItemsVisibleInToolTip</b> property for each item individually.</p>
		/// <p class="body">The visibility of the sub-item in the tooltip depends on the values of the <b>SubItemsVisibleInToolTipByDefault</b> and <see cref="Infragistics.Win.UltraWinListView.UltraListViewItem.SubItemsVisibleInToolTip"/> properties as follows: <ul><li>if SubItemsVisibleInToolTip for the sub-item is <b>True</b> then it is visible in the tooltip.</li><li>if SubItemsVisibleInToolTip for the sub-item is Default and the SubItemsVisibleInToolTipByDefault is True, then the sub-item is visible in the tooltip.</li></ul></p>
		/// </remarks>	
		/// <seealso cref="Infragistics.Win.UltraWinListView.UltraListViewItem.SubItemsVisibleInToolTip"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewItemSettings_P_SubItemsVisibleInToolTipByDefault")]
		public bool SubItemsVisibleInToolTipByDefault
		{
			get
			{
				return this.subItemsVisibleInToolTipByDefault;
			}
			set
			{
				if ( value != this.subItemsVisibleInToolTipByDefault )
				{
					this.subItemsVisibleInToolTipByDefault = value;
					this.NotifyPropChange( PropertyIds.SubItemsVisibleInToolTipByDefault );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeSubItemsVisibleInToolTipByDefault()
		{
			return ( this.subItemsVisibleInToolTipByDefault != UltraListViewItemSettings.defaultSubItemsVisibleInToolTipByDefault );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSubItemsVisibleInToolTipByDefault()
		{
			this.SubItemsVisibleInToolTipByDefault = UltraListViewItemSettings.defaultSubItemsVisibleInToolTipByDefault;
		}
		
		#endregion		

		#region TipStyle
		
		/// <summary>
		/// Returns or sets whether the item's Tip (short tooltip-type description) is shown on one or more lines.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value of the <b>TipStyle</b> property is used to determine how the item's Tip is displayed in tip style view, if the <see cref="Infragistics.Win.UltraWinListView.UltraListView.View"/> property of the control is set to a tip style view.</p>
		/// <p class="body">The tip style view specifies how the item will be displayed in the view - for example the item's <see cref="Infragistics.Win.UltraWinListView.UltraListViewItem.Image">image</see> may be displayed on the left side of the item in one of its layouts, but on the top of the item in another layout</p>
		/// <p class="body">Depending on a view layout, the item Tip is placed somewhere in a block of text which describes the item (for example under the item <see cref="Infragistics.Win.UltraWinListView.UltraListViewItem.Text">text</see>). The item Tip may be displayed on one or more lines, depending on the tip style view and the value of the <b>TipStyle</b> property.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewItemSettings_P_TipStyle")]
		public ItemTipStyle TipStyle
		{
			get
			{
				return this.tipStyle;
			}
			set
			{
				if ( value != this.tipStyle )
				{
					this.tipStyle = value;
					this.NotifyPropChange( PropertyIds.TipStyle );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns>True if the property value has been set or has an active subobject.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeTipStyle()
		{
			return ( this.tipStyle != UltraListViewItemSettings.defaultTipStyle );
		}

		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTipStyle()
		{
			this.TipStyle = UltraListViewItemSettings.defaultTipStyle;
		}		
		
		#endregion

		#region Misc

		/// <summary>
		/// Resets all of the properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Reset covers every persisted property. A new property needs its own line here, in
			// ShouldSerialize, GetObjectData and the deserialization switch.
			this.ResetActiveAppearance();
			this.ResetAppearance();
			this.ResetAllowEdit();
			this.ResetDefaultImage();
			this.ResetHideSelection();
			this.ResetHotTracking();
			this.ResetHotTrackingAppearance();
			this.ResetSelectedAppearance();
			this.ResetSelectionType();
			this.ResetSubItemsVisibleInToolTipByDefault();
			this.ResetTipStyle();
		}

		/// <summary>
		/// Indicates if any properties need to be serialized.
		/// </summary>
		/// <returns>True if any properties are non-default.</returns>
		public bool ShouldSerialize()
		{
			// The check stops at the first non-default property it finds.
			return this.ShouldSerializeActiveAppearance()
				|| this.ShouldSerializeAppearance()
				|| this.ShouldSerializeAllowEdit()
				|| this.ShouldSerializeDefaultImage()
				|| this.ShouldSerializeHideSelection()
				|| this.ShouldSerializeHotTracking()
				|| this.ShouldSerializeHotTrackingAppearance()
				|| this.ShouldSerializeSelectedAppearance()
				|| this.ShouldSerializeSelectionType()
				|| this.ShouldSerializeSubItemsVisibleInToolTipByDefault()
				|| this.ShouldSerializeTipStyle();
		}

		internal void InitControl( UltraListView control )
		{
			this.control = control;
		}

		#endregion

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property has been changed on a subobject.
		/// </summary>
		/// <param name="propChange">Provides information about the property change.</param>
		protected override void OnSubObjectPropChanged(Shared.PropChangeInfo propChange)
		{
			// Unused means the change is not passed on to listeners, but the base class is still
			// notified.
			PropertyIds property = PropertyIds.Unused;

			// A change is matched to one of the four appearances by comparing the source with each
			// holder's root appearance. The first match wins.
			if ( propChange.Source is AppearanceBase &&
				 this.HasActiveAppearance &&
				 propChange.Source == this.activeAppearanceHolder.RootAppearance )
				property = PropertyIds.ActiveAppearance;
			else if ( propChange.Source is AppearanceBase &&
					  this.HasAppearance &&
					  propChange.Source == this.appearanceHolder.RootAppearance )
					  property = PropertyIds.Appearance;
			else if ( propChange.Source is AppearanceBase &&
					  this.HasHotTrackingAppearance &&
					  propChange.Source == this.hotTrackingAppearanceHolder.RootAppearance )
					  property = PropertyIds.HotTrackingAppearance;
			else if ( propChange.Source is AppearanceBase &&
					  this.HasSelectedAppearance &&
					  propChange.Source == this.selectedAppearanceHolder.RootAppearance )
					  property = PropertyIds.SelectedAppearance;
			else if ( propChange.PropId is UltraWinListView.PropertyIds ) 
				property = (UltraWinListView.PropertyIds) propChange.PropId;

			if ( property != UltraWinListView.PropertyIds.Unused )
				this.NotifyPropChange( property, propChange );

			base.OnSubObjectPropChanged (propChange);
		}

		#endregion

		#region ISerializable Members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-default values are written, which matches what the designer persists.
			// Missing entries fall back to the defaults on reading.
			if ( this.ShouldSerializeActiveAppearance( ) )
				Utils.SerializeProperty( info, "ActiveAppearance", this.activeAppearanceHolder );

			if ( this.ShouldSerializeAppearance( ) )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAllowEdit( ) )
				Utils.SerializeProperty( info, "AllowEdit", this.AllowEdit );

			if ( this.ShouldSerializeDefaultImage( ) )
				Utils.SerializeProperty( info, "DefaultImage", this.DefaultImage );

			if ( this.ShouldSerializeHideSelection( ) )
				Utils.SerializeProperty( info, "HideSelection", this.HideSelection );

			if ( this.ShouldSerializeHotTracking( ) )
				Utils.SerializeProperty( info, "HotTracking", this.HotTracking );

			if ( this.ShouldSerializeHotTrackingAppearance( ) )
				Utils.SerializeProperty( info, "HotTrackingAppearance", this.hotTrackingAppearanceHolder );

			if ( this.ShouldSerializeSelectedAppearance( ) )
				Utils.SerializeProperty( info, "SelectedAppearance", this.selectedAppearanceHolder );

			if ( this.ShouldSerializeSelectionType( ) )
				Utils.SerializeProperty( info, "SelectionType", this.selectionType );

			if ( this.ShouldSerializeSubItemsVisibleInToolTipByDefault( ) )
				Utils.SerializeProperty( info, "SubItemsVisibleInToolTipByDefault", this.subItemsVisibleInToolTipByDefault );

			if ( this.ShouldSerializeTipStyle( ) )
				Utils.SerializeProperty( info, "TipStyle", this.tipStyle );

			// No need to serialize the editor owner.

			// No need to serialize the control.
		}
		#endregion

		#region Deserialization Ctor

		/// <summary>
		/// Deserialization constructor
		/// </summary> 
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraListViewItemSettings(SerializationInfo info, StreamingContext context )
		{
			// Each field is set to its default before Reset runs, so Reset sees a known state.
			// Because all appearance holders are null at this point, Reset raises no
			// notifications.
			this.control = null;
			this.activeAppearanceHolder = null;
			this.appearanceHolder = null;
			this.allowEdit = DefaultableBoolean.Default;
			this.defaultImage = null;
			this.hideSelection = UltraListViewItemSettings.defaultHideSelection;
			this.hotTracking = UltraListViewItemSettings.defaultHotTracking;
			this.hotTrackingAppearanceHolder = null;
			this.selectedAppearanceHolder = null;
			this.selectionType = UltraListViewItemSettings.defaultSelectionType;
			this.tipStyle = UltraListViewItemSettings.defaultTipStyle;
			this.editorOwner = null;
			this.subItemsVisibleInToolTipByDefault = UltraListViewItemSettings.defaultSubItemsVisibleInToolTipByDefault;

			this.Reset();

			// Entries are matched by name, so their order does not matter and unknown names are
			// ignored. A missing entry leaves the default in place.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );
			
			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "ActiveAppearance":
						// A deserialized holder has no change handler yet. The handler is attached
						// in OnDeserialization, once the whole object graph exists.
						this.activeAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "AllowEdit":
						// The current default is passed as the fallback value for when the entry
						// cannot be read.
						this.allowEdit = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof (DefaultableBoolean ), this.allowEdit );
						break;
					case "DefaultImage":
						this.defaultImage = (System.Drawing.Image)Utils.DeserializeProperty( entry, typeof (System.Drawing.Image ), this.defaultImage );
						break;

					case "HideSelection":
						this.hideSelection = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.hideSelection);
						break;

					case "HotTracking":
						this.hotTracking = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.hotTracking);
						break;

					case "HotTrackingAppearance":
						this.hotTrackingAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "SelectedAppearance":
						this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "SelectionType":
						this.selectionType = (SelectionType)Utils.DeserializeProperty( entry, typeof(SelectionType), this.selectionType );
						break;

					case "SubItemsVisibleInToolTipByDefault":
						this.subItemsVisibleInToolTipByDefault = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.subItemsVisibleInToolTipByDefault );
						break;

					case "TipStyle":
						this.tipStyle = (ItemTipStyle)Utils.DeserializeProperty( entry, typeof(ItemTipStyle), this.tipStyle );
						break;
				}
			}
		}
		#endregion Deserialization Ctor
	
		#region IDeserializationCallback Members
		/// <summary>
		/// Hooks up the change handlers on the deserialized appearance holders. Without this, later
		/// edits to those appearances would not be passed on.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if ( this.activeAppearanceHolder != null )
				this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.hotTrackingAppearanceHolder != null )
				this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.selectedAppearanceHolder != null )
				this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Derived classes finish their own fix-ups here, after the handlers have been
			// attached.
			OnDeserialization( sender );
		}
		/// <summary>
		/// Called when after the object has beedn deserialized
		/// </summary>
		/// <param name="sender">Either an UltraListViewItemSettings objectl or a UltraListViewItem object</param>
		protected virtual void OnDeserialization( object sender )
		{
		}


		#endregion

		#region OnDispose
		
		/// <summary>
		/// Called before the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Each handler is detached before its holder is dropped. Otherwise a holder shared
			// through the control's appearances would keep calling back into this disposed object.
			if ( this.activeAppearanceHolder != null )
			{
				this.activeAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.activeAppearanceHolder = null;
			}

			if ( this.appearanceHolder != null )
			{
				this.appearanceHolder.SubObjectPropChanged  -= this.SubObjectPropChangeHandler;
				this.appearanceHolder = null;
			}

			if ( this.hotTrackingAppearanceHolder != null )
			{
				this.hotTrackingAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackingAppearanceHolder = null;
			}

			if ( this.selectedAppearanceHolder != null )
			{
				this.selectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.selectedAppearanceHolder = null;
			}

			base.OnDispose();
		}
		#endregion

		#region ToString
		/// <summary>
		/// Returns the string representation of the instance
		/// </summary>                                     
		/// <returns></returns>
		public override string ToString( )
		{
			// An empty string keeps the expandable property row in the property grid free of any
			// summary text.
			return string.Empty;
		}
		#endregion ToString
	}
}
