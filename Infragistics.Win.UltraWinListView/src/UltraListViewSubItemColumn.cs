namespace Infragistics.Win.UltraWinListView
{
	#region Using Directives

	using System;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Globalization;

	#endregion // Using Directives

	#region UltraListViewSubItemColumn Class

	/// <summary>
	/// Used to specify header, item and other settings for sub item columns in an <see cref="UltraListView"/>. Referenced through the <see cref="UltraListView.SubItemColumns"/> collection's indexer.
	/// </summary>
    /// <remarks>
	/// <para class="body">
	/// Derived from <see cref="UltraListViewColumnBase"/>.
	/// Sub item column properties can be accessed through the <see cref="UltraListView.SubItemColumns"/> collection.
	/// </para>
    /// <para class="body"><b>See Also:</b> <see cref="UltraListViewColumnBase"/>,<see cref="UltraListViewMainColumn"/></para>
    /// </remarks>
    /// <seealso cref="UltraListView.SubItemColumns"/>
	[TypeConverter(typeof(UltraListViewSubItemColumnTypeConverter))]
	[ Serializable( ) ]
	public class UltraListViewSubItemColumn : UltraListViewColumnBase, ISerializable, IDeserializationCallback
	{
		#region UltraListViewSubItemColumnTypeConverter Class

		/// <summary>
		/// Class used to convert <see cref="UltraListViewSubItemColumn"/> instances.
		/// </summary>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="TypeConverter"/>
		/// <seealso cref="ExpandableObjectConverter"/>
		public sealed class UltraListViewSubItemColumnTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns true if the specified <paramref name="context"/> can be converted to the specified <paramref name="destinationType"/>.
			/// </summary>
			/// <param name="context">The object that indicates the formatting context</param>
			/// <param name="destinationType">The type being evaluated for conversion.</param>
			/// <returns>Returns true if the <see cref="UltraListViewSubItemColumn"/> instance can be converted to the specified <paramref name="destinationType"/>.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// Reporting InstanceDescriptor as a supported target lets the designer persist the
				// column as a constructor call instead of assigning each property.
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			/// <summary>
			/// Converts the specified value to the rquired type.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that indicates the formatting context.</param>
			/// <param name="culture">The <see cref="CultureInfo"/> to use.</param>
			/// <param name="value">The value being converted.</param>
			/// <param name="destinationType">The type of the object to convert the <paramref name="value"/> to.</param>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
			{
				// A null destination type is rejected before any conversion is attempted.
				if ( destinationType == null )
					throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_13") );

				if ( destinationType == typeof( InstanceDescriptor ) )
				{
					if ( value is UltraListViewSubItemColumn )
					{
						Type t = value.GetType();
						// Looks up the public constructor that takes only a key, so the designer
						// emits new UltraListViewSubItemColumn(key); if the runtime type has no
						// such constructor, conversion falls back to the base converter.
						ConstructorInfo info = t.GetConstructor( new Type[] { typeof( string ) } );

						if ( info != null )
						{
							UltraListViewSubItemColumn col = (UltraListViewSubItemColumn)value;
							// Passing false marks the description as incomplete, so the designer
							// still serialises the remaining non-default properties after the
							// constructor call.
							return new InstanceDescriptor( info, new object[] { col.Key }, false );
						}
					}
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion // UltraListViewSubItemColumnTypeConverter Class

		#region Member Variables

		/// <summary>
		/// Null until the column is placed in a collection, either through the internal constructor
		/// or InitCollection; Control and Index both depend on it.
		/// </summary>
		private UltraListViewSubItemColumnsCollection							parentCollection				= null;
		private AppearanceHolder												subItemAppearanceHolder			= null;
		private SubItemTipStyle													subItemTipStyle					= SubItemTipStyle.Default;
		private DefaultableBoolean												visibleInDetailsView			= DefaultableBoolean.Default;
		private DefaultableBoolean												visibleInTilesView				= DefaultableBoolean.Default;
		private DefaultableBoolean												visibleInToolTip				= DefaultableBoolean.Default;
		/// <summary>
		/// A value of -1 means no position has been assigned; it is the default, and it is what
		/// Reset and ShouldSerialize test against.
		/// </summary>
		private int																visiblePositionInTilesView		= -1;
		private int																visiblePositionInToolTip		= -1;

		private SubItemEditorOwner												editorOwner						= null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewSubItemColumn"/> class.
		/// </summary>
		public UltraListViewSubItemColumn()
		{  
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewSubItemColumn"/> class.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public UltraListViewSubItemColumn(string key)
		{
			// The public key constructor sets Key through the property rather than calling
			// base(key), so whatever the Key setter does still applies. This is the constructor
			// the type converter emits for the designer.
			Key = key;
		}

		internal UltraListViewSubItemColumn( UltraListViewSubItemColumnsCollection parentCollection, String key ) : base( key )
		{
			this.parentCollection = parentCollection;
		}

		#endregion // Constructor

		#region Base Class Overrides
		#region Control

		/// <summary>
		/// Gets the associated <see cref="UltraListView"/>.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override UltraListView Control
		{
			get
			{
				// A column that belongs to no collection has no control, and null is returned
				// instead of throwing.
				if ( this.parentCollection == null )
					return null;

				return this.parentCollection.Control;
			}
		}

		#endregion //Control
		#endregion // Base Class Overrides

		#region EditorOwner

		internal SubItemEditorOwner EditorOwner
		{
			get
			{
				// Created on first use and kept for the lifetime of the column.
				if ( this.editorOwner == null )
					this.editorOwner = new SubItemEditorOwner( this );

				return this.editorOwner;
			}
		}

		#endregion // EditorOwner

		#region Properties

		#region Index

		/// <summary>
		/// Returns the index of this <see cref="UltraListViewSubItemColumn"/> within the <see cref="UltraListViewSubItemColumnsCollection"/>.
		/// </summary>
		/// <returns>An integer containing the index of this <see cref="UltraListViewSubItemColumn"/>.</returns>
		/// <remarks>
		/// <p class="body">Returns the index of this object instance within the appropriate collection.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraListViewColumnBase_Index") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ MergableProperty( false ) ]
		public int Index
		{
			get 
			{
				UltraListViewSubItemColumnsCollection parent = this.parentCollection;
				// Returns -1 when the column has no collection; otherwise it is a lookup in the
				// collection, so the value changes as columns are added or removed.
				return parent == null ? -1 : parent.IndexOf( this );
			}
		}

		#endregion // Index

		#region SubItemAppearance

		/// <summary>
		/// Gets or sets the appearance of the associated sub item of an item.
		/// </summary>
        /// <remarks>
		/// <para class="body">Applies to sub items in <see cref="ViewStyle"/> = <b>list</b> or <b>checkList</b>.</para>
		/// <para class="body">See <see cref="AppearanceBase"/> for a list of properties.</para>
        /// </remarks>
        [ LocalizedDescription( "UltraListViewSubItemColumn_P_SubItemAppearance" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public AppearanceBase SubItemAppearance
		{
			get
			{
				// Lazy creation with the handler hooked at once, the same pattern as the main
				// column's item appearance: later edits to the appearance raise SubItemAppearance
				// through OnSubObjectPropChanged.
				if ( this.subItemAppearanceHolder == null )
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is attached to the control's Appearances only once a control can be
				// reached through the parent collection; until then it stays detached.
				if ( this.subItemAppearanceHolder.Collection == null && this.Control != null )
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				return this.subItemAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.subItemAppearanceHolder == null )
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				// A notification is raised only when a different appearance instance is assigned.
				if ( value != this.subItemAppearanceHolder.Appearance )
				{
					this.subItemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.SubItemAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this object has a <see cref="SubItemAppearance"/>.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSubItemAppearance
		{
			get
			{
				return this.subItemAppearanceHolder != null && this.subItemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="SubItemAppearance"/> should be persisted.
		/// Returns true if the <see cref="HasSubItemAppearance"/> property returns true and the associated HasProperty 
		/// method on the object assigned as the appearance returns true.
		/// </summary>
		/// <returns>True if the <see cref="SubItemAppearance"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeSubItemAppearance( )
		{
			// False when the holder was never created; otherwise the holder decides whether the
			// appearance carries anything worth persisting.
			return this.HasSubItemAppearance && this.subItemAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the SubItemAppearance to its default (empty) state.
		/// </summary>
        /// <remarks>
        /// <p class="body">Resets the <see cref="SubItemAppearance"/> to an empty <see cref="AppearanceBase"/>.</p>
        /// </remarks>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetSubItemAppearance( )
		{
			if ( this.HasSubItemAppearance )
			{
				this.subItemAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.SubItemAppearance );
			}
		}

		#endregion // SubItemAppearance

		#region SubItemTipStyle

		/// <summary>
		/// Gets or sets a value that determines that style of the tips used with this subitem.
		/// </summary>
        /// <remarks>
		/// <para class="body">Applies to <see cref="ViewStyle"/> = <b>details</b>.</para>
        /// </remarks>
        /// <seealso cref="Win.UltraWinListView.SubItemTipStyle"/>
		/// <seealso cref="UltraListView.SubItemTipsEnabled"/>
		[ LocalizedDescription( "UltraListViewSubItemColumn_P_SubItemTipStyle" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public SubItemTipStyle SubItemTipStyle 
		{
			get { return this.subItemTipStyle; }
			set
			{
				// Every setter in this class skips the notification when the value does not
				// change, so setting a property to its current value causes no redraw or
				// persistence churn.
				if ( value != this.subItemTipStyle )
				{
					this.subItemTipStyle = value;
					this.NotifyPropChange( PropertyIds.SubItemTipStyle );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="SubItemTipStyle"/> should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="SubItemTipStyle"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeSubItemTipStyle( )
		{
			return this.subItemTipStyle != SubItemTipStyle.Default;
		}

		/// <summary>
		/// Resets the subitem tip style to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetSubItemTipStyle( )
		{
			// Goes through the property setter so that the reset raises a change notification;
			// this happens only when the value was not already the default.
			this.SubItemTipStyle = SubItemTipStyle.Default;
		}

		#endregion // SubItemTipStyle

		#region VisibleInDetailsView
		/// <summary>
		/// Gets or sets a flag indicating if the column associated with this sub item is visible in the <see cref="UltraListView"/>'s <see cref="ViewSettingsDetails"/> view.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the value of this property is set to <see cref="Infragistics.Win.DefaultableBoolean.True"/>, the associated <see cref="UltraListViewSubItemColumn"/> 
		/// will be displayed in the Details view within its specified <see cref="VisiblePositionInDetailsView"/> position if it 
		/// has one set or in the next available position if it doesn't. When the value is <see cref="Infragistics.Win.DefaultableBoolean.False"/>, the associated
		/// <see cref="UltraListViewSubItemColumn"/> will never be shown in the the Details view. When the value is <see cref="Infragistics.Win.DefaultableBoolean.Default"/>, the
		/// <see cref="UltraListViewSubItemColumn"/> will never be shown in the Details view, UNLESS the <see cref="ViewSettingsDetails"/>'s <see cref="ViewSettingsDetails.ShowAllSubItemColumns"/>
		/// is <b>true</b>.
		/// </p>
		/// </remarks>
		[ LocalizedDescription( "UltraListViewSubItemColumn_P_VisibleInDetailsView" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public DefaultableBoolean VisibleInDetailsView 
		{
			get { return this.visibleInDetailsView; }
			set
			{
				if ( value != this.visibleInDetailsView )
				{
					this.visibleInDetailsView = value;
					this.NotifyPropChange( PropertyIds.VisibleInDetailsView );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="VisibleInDetailsView"/> should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="VisibleInDetailsView"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeVisibleInDetailsView( )
		{
			// Default is never persisted; leaving it that way allows the view's
			// ShowAllSubItemColumns setting to keep deciding visibility.
			return this.visibleInDetailsView != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="VisibleInDetailsView"/> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetVisibleInDetailsView( )
		{
			this.VisibleInDetailsView = DefaultableBoolean.Default;
		}

		#endregion // VisibleInDetailsView

		#region VisibleInTilesView
		/// <summary>
		/// Gets or sets a flag indicating if this sub item column is visible in the <see cref="UltraListView"/>'s <see cref="ViewSettingsTiles"/> view.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the value of this property is set to <see cref="Infragistics.Win.DefaultableBoolean.True"/>, the associated <see cref="UltraListViewSubItemColumn"/> 
		/// will be displayed in the Tiles view within its specified <see cref="VisiblePositionInTilesView"/> position if it 
		/// has one set or in the next available position if it doesn't. When the value is <see cref="Infragistics.Win.DefaultableBoolean.False"/>, the associated
		/// <see cref="UltraListViewSubItemColumn"/> will never be shown in the Tiles view. When the value is <see cref="Infragistics.Win.DefaultableBoolean.Default"/>, the
		/// <see cref="UltraListViewSubItemColumn"/> will never be shown in the Tiles view, UNLESS the <see cref="ViewSettingsTiles"/>'s <see cref="ViewSettingsTiles.ShowAllSubItemColumns"/>
		/// is <b>true</b>.
		/// </p>
		/// </remarks>
		[ LocalizedDescription( "UltraListViewSubItemColumn_P_VisibleInTilesView" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public DefaultableBoolean VisibleInTilesView 
		{
			get { return this.visibleInTilesView; }
			set
			{
				if ( value != this.visibleInTilesView )
				{
					this.visibleInTilesView = value;
					this.NotifyPropChange( PropertyIds.VisibleInTilesView );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="VisibleInTilesView"/> should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="VisibleInTilesView"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeVisibleInTilesView( )
		{
			return this.visibleInTilesView != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="VisibleInTilesView"/> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetVisibleInTilesView( )
		{
			this.VisibleInTilesView = DefaultableBoolean.Default;
		}

		#endregion // VisibleInTilesView

		#region VisibleInToolTip

		/// <summary>
		/// Gets or sets a flag indicating if this sub item column is visible in any tool tips generated for this <see cref="UltraListView"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the value of this property is set to <see cref="Infragistics.Win.DefaultableBoolean.True"/>, the associated <see cref="UltraListViewSubItemColumn"/> 
		/// will be displayed in these tool tips at the positions specified by their respective <see cref="VisiblePositionInToolTip"/> position. When the value is
		/// <see cref="Infragistics.Win.DefaultableBoolean.False"/>, the associated <see cref="UltraListViewSubItemColumn"/> will never be shown in these tool tips. When the value is 
		/// <see cref="Infragistics.Win.DefaultableBoolean.Default"/>, the <see cref="UltraListViewSubItemColumn"/> will never be in these tool tips, UNLESS 
		/// <see cref="UltraListView.ShowAllSubItemColumnsInToolTips"/> is <b>true</b>.
		/// </p>
		/// </remarks>
		[ LocalizedDescription( "UltraListViewSubItemColumn_P_VisibleInToolTip" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public DefaultableBoolean VisibleInToolTip 
		{
			get { return this.visibleInToolTip; }
			set
			{
				if ( value != this.visibleInToolTip )
				{
					this.visibleInToolTip = value;
					this.NotifyPropChange( PropertyIds.VisibleInToolTip );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="VisibleInToolTip"/> should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="VisibleInToolTip"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeVisibleInToolTip( )
		{
			return this.visibleInToolTip != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="VisibleInToolTip"/> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetVisibleInToolTip( )
		{
			this.VisibleInToolTip = DefaultableBoolean.Default;
		}

		#endregion // VisibleInToolTip

		#region VisiblePositionInTilesView

		/// <summary>
		/// Gets or sets the position of this <see cref="UltraListViewSubItemColumn"/> in the <see cref="UltraListView"/>'s Tiles view.  This property fails on zero.  Either set the value to zero or a positive number
		/// and the column will appear in the list.  Leave the value at -1 and the column will not appear.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Columns that do not have this property assigned (so will have the default value of -1) and whose <see cref="VisibleInTilesView"/> property
		/// is set to <see cref="Infragistics.Win.DefaultableBoolean.True"/> or who's <see cref="VisibleInTilesView"/> property is <see cref="Infragistics.Win.DefaultableBoolean.Default"/> 
		/// and the <see cref="ViewSettingsTiles"/>'s <see cref="ViewSettingsTiles.ShowAllSubItemColumns"/> property is <b>true</b>, will be positioned
		/// at the end of the positioned columns.
		/// </p>
		/// </remarks>
        [ LocalizedDescription( "UltraListViewSubItemColumn_P_VisiblePositionInTilesView" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public int VisiblePositionInTilesView
		{
			get { return this.visiblePositionInTilesView; }
			set
			{
				if ( value != this.visiblePositionInTilesView )
				{
					this.visiblePositionInTilesView = value;
					this.NotifyPropChange( PropertyIds.VisiblePositionInTilesView );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="VisiblePositionInTilesView"/> should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="VisiblePositionInTilesView"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeVisiblePositionInTilesView( )
		{
			// A value of -1 means no position is set. Any other value, including 0 and other
			// negative numbers, is treated as explicit and gets persisted.
			return this.visiblePositionInTilesView != -1;
		}

		/// <summary>
		/// Resets the <see cref="VisiblePositionInTilesView"/> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetVisiblePositionInTilesView( )
		{
			this.VisiblePositionInTilesView = -1;
		}

		#endregion // VisiblePositionInTilesView

		#region VisiblePositionInToolTip

		/// <summary>
		/// Gets or sets the position of this <see cref="UltraListViewSubItemColumn"/> in any tool tips displayed in the <see cref="UltraListView"/>.  
		/// This property fails on zero.  Either set the value to zero or a positive number
		/// and the column will appear in the list.  Leave the value at -1 and the column will not appear.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Columns that do not have this property assigned (so will have the default value of -1) and whose <see cref="VisibleInToolTip"/> property
		/// is set to <see cref="Infragistics.Win.DefaultableBoolean.True"/> or who's <see cref="VisibleInToolTip"/> property is <see cref="Infragistics.Win.DefaultableBoolean.Default"/> 
		/// and the <see cref="UltraListView"/>'s <see cref="UltraListView.ShowAllSubItemColumnsInToolTips"/> property is <b>true</b>, will be positioned
		/// at the end of the positioned columns in the tool tip.
		/// </p>
		/// </remarks>
        [ LocalizedDescription( "UltraListViewSubItemColumn_P_VisiblePositionInToolTip" ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public int VisiblePositionInToolTip
		{
			get { return this.visiblePositionInToolTip; }
			set
			{
				if ( value != this.visiblePositionInToolTip )
				{
					this.visiblePositionInToolTip = value;
					this.NotifyPropChange( PropertyIds.VisiblePositionInToolTip );
				}
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="VisiblePositionInToolTip"/> should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="VisiblePositionInToolTip"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeVisiblePositionInToolTip( )
		{
			return this.visiblePositionInToolTip != -1;
		}

		/// <summary>
		/// Resets the <see cref="VisiblePositionInToolTip"/> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetVisiblePositionInToolTip( )
		{
			this.VisiblePositionInToolTip = -1;
		}

		#endregion // VisiblePositionInToolTip

		#endregion // Properties

		#region Utility Methods
		#region Base Class Overrides

		#region Reset

		/// <summary>
		/// Resets the object properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// The base properties are reset first, then each property of this class through its
			// own reset, so each change raises its own notification.
			base.Reset();

			this.ResetSubItemAppearance();
			this.ResetSubItemTipStyle();
			this.ResetVisibleInDetailsView();
			this.ResetVisibleInTilesView();
			this.ResetVisiblePositionInTilesView();
			this.ResetVisibleInToolTip();
			this.ResetVisiblePositionInToolTip();
		}

		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// Determines whether properties on the instance of the <see cref="UltraListViewSubItemColumn"/> object should be persisted.
		/// </summary>
		/// <returns>True if the object should be serialized.</returns>
		public override bool ShouldSerialize()
		{
			// Short-circuit OR: the column is persisted as soon as any single property differs
			// from its default.
			return	base.ShouldSerialize() ||
					this.ShouldSerializeSubItemAppearance() ||
					this.ShouldSerializeSubItemTipStyle() ||
					this.ShouldSerializeVisibleInDetailsView() ||
					this.ShouldSerializeVisibleInTilesView() || 
					this.ShouldSerializeVisiblePositionInTilesView() ||
					this.ShouldSerializeVisibleInToolTip() ||
					this.ShouldSerializeVisiblePositionInToolTip();
		}

		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Method that can be overridden to handle a change to one or more properties 
		/// of a sub object and/or its subobjects.
		/// </summary>
		/// <param name="propChange">Identifies the property which has been modified.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds propId = PropertyIds.Unused;

			// Changes from the root sub item appearance are mapped to SubItemAppearance; other
			// changes are forwarded only when they carry a PropertyIds value, and the base always
			// receives every change.
			if ( propChange.Source is AppearanceBase && this.HasSubItemAppearance && 
						propChange.Source == subItemAppearanceHolder.RootAppearance )
				propId = PropertyIds.SubItemAppearance;
			else if ( propChange.PropId is PropertyIds )
				propId = (PropertyIds)propChange.PropId;

			// notify owner of the change
			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion // OnSubObjectPropChanged
		#endregion // Base Class Overrides

		#region InitCollection

		/// <summary>
		/// Attaches a column that was created without a collection, and lets the base initialise
		/// its value list now that Control can be reached.
		/// </summary>
		internal void InitCollection( UltraListViewSubItemColumnsCollection parentCollection )
		{
			this.parentCollection = parentCollection;
			this.InitializeValueList();
		}

		#endregion // InitCollection
		#endregion // Utility Mehtods

		#region ISerializable Members

		/// <summary>
		/// Each value is written only when it is not the default, under the same property name that
		/// the deserialization constructor switches on; the names on both sides must be kept in
		/// step.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.ShouldSerializeSubItemAppearance( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "SubItemAppearance", this.subItemAppearanceHolder );

			if ( this.ShouldSerializeSubItemTipStyle( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "SubItemTipStyle", this.subItemTipStyle );

			if ( this.ShouldSerializeVisibleInDetailsView( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "VisibleInDetailsView", this.visibleInDetailsView );

			if ( this.ShouldSerializeVisibleInTilesView( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "VisibleInTilesView", this.visibleInTilesView );

			if ( this.ShouldSerializeVisiblePositionInTilesView( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "VisiblePositionInTilesView", this.visiblePositionInTilesView );

			if ( this.ShouldSerializeVisibleInToolTip( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "VisibleInToolTip", this.visibleInToolTip );

			if ( this.ShouldSerializeVisiblePositionInToolTip( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "VisiblePositionInToolTip", this.visiblePositionInToolTip );
		}

		#endregion // ISerializable Members

		#region [De]Serialization Constructor

		/// <summary>
		/// [De]Serialization constructor
		/// </summary>
		protected UltraListViewSubItemColumn( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// Missing entries keep the field initialisers' defaults, and unknown names are
			// ignored, so streams that omit some values still load.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( string.Intern( entry.Name ) )
				{
					case "SubItemAppearance":
						this.subItemAppearanceHolder = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.subItemAppearanceHolder );
						break;
					case "SubItemTipStyle":
						this.subItemTipStyle = (SubItemTipStyle)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( SubItemTipStyle ), this.subItemTipStyle );
						break;
					case "VisibleInDetailsView":
						this.visibleInDetailsView = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.visibleInDetailsView );
						break;
					case "VisibleInTilesView":
						this.visibleInTilesView = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.visibleInTilesView );
						break;
					case "VisiblePositionInTilesView":
						this.visiblePositionInTilesView = (Int32)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Int32 ), this.visiblePositionInTilesView );
						break;
					case "VisibleInToolTip":
						this.visibleInToolTip = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.visibleInToolTip);
						break;
					case "VisiblePositionInToolTip":
						this.visiblePositionInToolTip = (Int32)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Int32 ), this.visiblePositionInToolTip );
						break;
				}
			}
		}

		#endregion // [De]Serialization Constructor

		#region IDeserializationCallback Members

		/// <summary>
		/// The handler is attached only after the whole graph has been restored, because the holder
		/// may not be fully built while the constructor runs.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.subItemAppearanceHolder != null )
				this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization( sender );
		}

		#endregion // IDeserializationCallback Members

		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// The handler is unhooked before the reference is dropped, so a holder that is still
			// reachable elsewhere does not call back into the disposed column.
			if ( this.subItemAppearanceHolder != null )
			{
				this.subItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.subItemAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion // OnDispose
	}

	#endregion // UltraListViewSubItemColumn Class
}
