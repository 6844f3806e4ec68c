#region Using directives

using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents an item for a <see cref="ListTool"/>
	/// </summary>
	/// <remarks>
	/// <para class="body"><see cref="ListToolItem"/> objects are primarily
	/// contained in a <see cref="ListToolItemsCollection"/> associated with a
	/// <see cref="ListTool"/> instance.</para>
	/// </remarks>
	[ TypeConverter( typeof(ListToolItem.ListToolItemConverter) ) ]
	[ Serializable() ]
    public class ListToolItem : KeyedSubObjectBase, ISerializable
    {
        #region Private Vars

        private const bool EnabledDefault = true;
		private const string DefaultKeyTip = null;
		private ListTool.ListToolItemAccessibleObject accessibleObjectWrapper;
		private AppearanceHolder appearanceHolder  = null;
		private bool isChecked                     = false;
		private string  text                       = string.Empty;
		private object itemValue                   = null;
		private bool enabled                       = EnabledDefault;
		private string descriptionOnMenu           = String.Empty;
		private ParsedFormattedTextValue formattedDescriptionOnMenu			= null;
		private string keyTip                      = DefaultKeyTip;

        #endregion Private Vars

		/// <summary>
		/// Initializes a new <see cref="ListToolItem"/>.
		/// </summary>
		/// <seealso cref="ListToolItem(string)"/>
		/// <seealso cref="ListToolItem(string, string, bool)"/>
		public ListToolItem() {}

		/// <summary>
		/// Initializes a new <see cref="ListToolItem"/>.
		/// </summary>
		/// <param name="key">A string identifier for the item</param>
		/// <seealso cref="ListToolItem()"/>
		/// <seealso cref="ListToolItem(string, string, bool)"/>
		public ListToolItem(string key) : base( key ) {}
		
		/// <summary>
		/// Initializes a new <see cref="ListToolItem"/>.
		/// </summary>
		/// <param name="key">A string identifier for the item</param>
		/// <param name="text">A string that is associated with the item</param>
		/// <param name="isChecked">A bool indicating if the item is checked</param>
		/// <seealso cref="ListToolItem()"/>
		/// <seealso cref="ListToolItem(string)"/>
		public ListToolItem(string key, string text, bool isChecked) : base( key ) 
		{
			this.text = text;
			this.isChecked = isChecked;
		}

		#region Serialization

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		protected ListToolItem( SerializationInfo info, StreamingContext context ) 
		{
			// These defaults are set explicitly because this constructor does not run the field
			// initializers' usual path through another constructor. They must match the field
			// initializers so that a missing entry deserializes to the same state as a new item.
			this.appearanceHolder					= null;
			this.isChecked							= false;
			this.text								= string.Empty;
			this.itemValue							= null;
			this.enabled							= EnabledDefault;
			this.descriptionOnMenu					= string.Empty;
			this.formattedDescriptionOnMenu			= null;
			this.keyTip								= DefaultKeyTip;

			// Entries are matched by name, so their order in the stream does not matter and
			// unknown names are ignored. Any field absent from the stream keeps the default
			// assigned above.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceHolder );
						break;
					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
					case "Text":
						this.text = (string)Utils.DeserializeProperty( entry, typeof( string ), this.text );
						break;
					case "Value":
						this.itemValue = Utils.DeserializeObjectProperty( entry );
						break;
					case "Enabled":
						// A missing or unreadable Enabled entry falls back to the default, true.
						this.enabled = (bool)Utils.DeserializeProperty( entry, typeof( bool ), EnabledDefault );
						break;
					case "DescriptionOnMenu":
						this.descriptionOnMenu = (string)Utils.DeserializeProperty( entry, typeof( string ), this.descriptionOnMenu );
						// The parsed form is rebuilt from the loaded text because only the raw
						// description is written to the stream.
						this.formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText( this.descriptionOnMenu, false );
						break;
					case "KeyTip":
						this.keyTip = (string)Utils.DeserializeProperty( entry, typeof( string ), this.keyTip );
						break;
				}
			}
		}

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeAppearance( ) )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeKey( ) )
				Utils.SerializeProperty( info, "Key", this.Key );

			// Tag is always passed to SerializeTag, which decides for itself whether anything is
			// written.
			this.SerializeTag( info );

			if ( this.ShouldSerializeText( ) )
				Utils.SerializeProperty( info, "Text", this.text );

			if ( this.ShouldSerializeValue( ) )
				Utils.SerializeObjectProperty( info, "Value", this.itemValue );

			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty( info, "Enabled", this.enabled );

			if ( this.ShouldSerializeDescriptionOnMenu( ) )
				Utils.SerializeProperty( info, "DescriptionOnMenu", this.descriptionOnMenu );

			// KeyTip is written only when it is not null, since null is its default. Set it
			// through the property so ValidateKeyTip applies.
			if ( this.keyTip != null )
				Utils.SerializeProperty( info, "KeyTip", this.keyTip );

			// The virtual overload runs last so derived classes can add their own entries after
			// the base fields.
			this.GetObjectData( info, context );
		}

		#endregion // Serialization

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called by the framework's object model when a sub-object's property has been modified.
		/// </summary>
		/// <param name="propChange">Information about the event that has occurred.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes coming from this item's own root appearance are forwarded, re-raised as
			// an Appearance change. Changes from other sources are ignored here.
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
				return;
			}
		}

        #endregion OnSubObjectPropChanged

        #region ToString
        
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		public override string ToString()
		{
			StringBuilder strBuilder = new StringBuilder();
			bool textIsSet = false;
            
			// ToString yields "Text - [Key]", "Text", "[Key]", or a single space when both are
			// empty. For example, Text "Red" with Key "r" gives "Red - [r]". A non-empty Text with
			// an empty Key gives "Text " with a trailing space.
			if ( this.text != null && this.text.Length > 0)
			{
				strBuilder.Append( this.text );
				textIsSet = true;
			}

			if ( this.Key != null && this.Key.Length > 0)
			{
				if (textIsSet)
					strBuilder.Append( " - [");
				else
					strBuilder.Append( "[" );
					
				strBuilder.Append( this.Key );
				strBuilder.Append( "]" );
			}
			else
				strBuilder.Append( " " );

			return strBuilder.ToString();
		}

		#endregion // ToString

		#region Appearance

		/// <summary>
		/// Returns or sets the appearance for the ListToolItem
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>Appearance</b> property is 
		/// used to control the appearance of a <see cref="ListToolItem"/></para>
		/// </remarks>
		[ LocalizedDescription("LD_ListToolItem_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance")]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase Appearance 
		{
			get
			{
				// if we do not already have an appearance reference, create one
				// if we did not already have one, hook into the subobject Prop
				// changed event so we are notified of property changes
				//
				if( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					
					// If the toolbars manager is null, then we don't want to
					// retain the collection.
					//
					if ( null != this.ToolbarsManager )
						this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;
				}
						
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The setter notifies when there is no holder yet, when the holder has no
				// appearance, or when the new value differs. Assigning the same appearance that is
				// already held does nothing.
				if ( this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance ) 
				{
					if( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						// If the toolbars manager is null, then we don't want to
						// retain the collection.
						//
						if ( null != this.ToolbarsManager )
							this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;
					}

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an appearance associated with it
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get
			{
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}
		
		/// <summary>
		/// Method for determining whether the Appearance property needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeAppearance( ) 
		{
			// Appearance is persisted only when an appearance exists and its holder reports that
			// it has data worth saving.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}


		/// <summary>
		/// Resets the Appearace property to its default value.
		/// </summary>

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance() 
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion Appearance

		#region DescriptionOnMenu

		/// <summary>
		/// Provides the tooltip string to display for this tool on the expanded menu tool
		/// </summary>
		/// <remarks>
		/// <para class="body">If the <b>DescriptionOnMenu</b> property if not set it will default to the value of the <see cref="ListToolItem.Text"/> property.</para>
		/// </remarks>
		[ LocalizedDescription("LD_ListToolItem_P_DescriptionOnMenu") ]
		[ Localizable( true ) ]
		[ LocalizedCategory("LC_Data")]
		[ Editor( "Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public string DescriptionOnMenu 
		{
			get
			{
				return this.descriptionOnMenu;
			}
			set 
			{
				// The formatted text is parsed before the raw string is stored and before the
				// notification, so listeners always see matching raw and parsed values.
				if ( this.descriptionOnMenu != value )
				{
					this.formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText( value, true );

					this.descriptionOnMenu = value;
					this.NotifyPropChange( PropertyIds.DescriptionOnMenu );
				}
			}
		}

		/// <summary>
		/// Indicates whether a description on menu needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeDescriptionOnMenu() 
		{
			// Null and empty descriptions are both treated as unset and are not persisted.
			return false == ToolbarsManagerUtilities.IsNullOrEmpty( this.descriptionOnMenu );
		}

		/// <summary>
		/// Resets the description on menu to its default value.
		/// </summary>
		/// <remarks>The default value is string.Empty.</remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDescriptionOnMenu() 
		{
			this.DescriptionOnMenu = string.Empty;
		}

		#endregion // DescriptionOnMenu

		#region Index

		/// <summary>
		/// Returns the index of this <see cref="ListToolItem"/> in the tool's collection
		/// </summary>
		/// <remarks>
		/// <para class="body">If the item is not in the <see cref="ListTool.Items"/> hte value will be -1.</para>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ MergableProperty( false ) ]
		public int Index
		{
			get
			{
				// The result is -1 when the item belongs to no collection. Otherwise it is the
				// item's current position, which changes as the collection changes.
				if ( this.ParentCollection != null )
					return this.ParentCollection.IndexOf( this );
				else
					return -1;
			}
		}

		#endregion Index

		#region Key

		/// <summary>
		/// Identifier for the item. Each <see cref="ListToolItem"/> object in the <see cref="ListTool.Items"/> collection must have a unique <b>Key</b> value.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the <b>Key</b> property is not set it will have the value of <b>String.Empty</b></p>
		/// </remarks>
		[ LocalizedDescription("LD_ListToolItem_P_Key") ]
		[ LocalizedCategory("LC_Data")]
		[ MergableProperty( false ) ]
		public override string Key 
		{
			get
			{
				return base.Key;
			}
			set
			{
				base.Key = value;
			}
		}

		/// <summary>
		/// Indicates whether the Key needs to be serialized.
		/// </summary>
		public override bool ShouldSerializeKey() 
		{
			// This assumes Key is never null. An empty key means the item is identified only by
			// position and is not persisted.
			return this.Key.Length > 0;
		}

		/// <summary>
		/// Resets the Key to its default value.
		/// </summary>
		/// <remarks>The default value is string.Empty.</remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void ResetKey() 
		{
			this.Key = String.Empty;
		}

		#endregion // Key

		#region KeyTip

		/// <summary>
		/// The keytip(s) to display in the UI if KeyTips are enabled for this tool
		/// </summary>
		/// <remarks>
		/// <para class="body">KeyTips are comprised of two components, the Prefix property on the form and the KeyTip property on the <see cref="ListToolItem"/>.</para>
		/// <para class="note"><b>Note: </b>The KeyTip is automatically generated in the Tab-Ctrl-KeyTipMode if no explicit KeyTip is set for the <see cref="ListToolItem"/>.</para>
		/// </remarks>
		[DefaultValue(DefaultKeyTip)]
		[LocalizedDescription( "LD_ListToolItem_P_KeyTip" )]
		[LocalizedCategory( "LC_Data" )]
		public string KeyTip
		{
			get { return this.keyTip; }
			set
			{
				// The value is normalized by ValidateKeyTip before comparison, so a value that
				// normalizes to the current one raises no notification.
				ToolbarsManagerUtilities.ValidateKeyTip( ref value );
				if(value != this.keyTip)
				{
					this.keyTip = value;
					this.NotifyPropChange(PropertyIds.KeyTip);
				}
			}
		}
		#endregion //KeyTip

		#region ParentCollection

		/// <summary>
		/// Returns the <see cref="ListToolItemsCollection"/> to which the item belongs. (Read-only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ListToolItemsCollection ParentCollection
		{
			get
			{
				return (ListToolItemsCollection) this.PrimaryCollection;
			}
		}
		#endregion ParentCollection

		#region Text

		/// <summary>
		/// Returns or sets the caption for the ListToolItem
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>Text</b> property is used to set or get the text of the ListToolItem's caption.</para>
		/// </remarks>
		[ LocalizedDescription("LD_ListToolItem_P_Text") ]
		[ LocalizedCategory("LC_Data")]
		[ Localizable( true ) ]
		public string Text
		{
			get
			{
				return this.text;
			}
			set 
			{
				if ( this.text != value )
				{
					this.text = value;
					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}

		/// <summary>
		/// Indicates whether the Text needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected internal bool ShouldSerializeText() 
		{
			// Null and empty text are both treated as unset. Reset stores string.Empty rather than
			// null.
			return false == ToolbarsManagerUtilities.IsNullOrEmpty( this.text );
		}

		/// <summary>
		/// Resets the Text to its default value.
		/// </summary>
		/// <remarks>The default value is string.Empty.</remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetText() 
		{
			this.Text = string.Empty;
		}

		#endregion //Text

		#region ToolbarsManager

		/// <summary>
		/// Returns the reference to the control that owns the collection. (Read-Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]		
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if ( this.ParentCollection != null )
					return this.ParentCollection.ToolbarsManager;
				else
					return null;
			}
		}
		#endregion ToolbarsManager

		#region Value

		/// <summary>
		/// Returns or sets a user-defined value associated with the ListToolItem.
		/// </summary>
		[ LocalizedDescription("LD_ListToolItem_P_Value") ]
		[ LocalizedCategory("LC_Data")]
		[ TypeConverter( typeof(PrimitiveTypeConverter) ) ]
		[ Editor( typeof( PrimitiveTypeUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public object Value
		{
			get
			{
				return this.itemValue;
			}
			set 
			{
				// Value uses reference comparison, so an equal but distinct boxed value, for
				// example a new boxed 5 replacing an old boxed 5, still counts as a change and
				// raises a notification.
				if ( this.itemValue != value )
				{
					this.itemValue = value;
					this.NotifyPropChange( PropertyIds.Value );
				}
			}
		}

		/// <summary>
		/// Indicates whether the Value needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected internal bool ShouldSerializeValue() 
		{
			// Any non-null value is persisted. Only null is considered the default.
			return this.itemValue != null;
		}

		/// <summary>
		/// Resets the Value to its default value.
		/// </summary>
		/// <remarks>The default value is a null reference.</remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValue() 
		{
			this.Value = null;
		}

		#endregion // Value

		#region Enabled

		/// <summary>
		/// Returns or sets whether the ListToolItem is enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">If a ListToolItem does not have is <b>Enabled</b> property set to <b>true</b> the enduser will not be able to interact with the item.</p>
		/// </remarks>
		[ LocalizedDescription("LD_ListToolItem_P_Enabled") ]
		[ LocalizedCategory("LC_Behavior")]		
		public bool Enabled 
		{
			get
			{
				return this.enabled;
			}
			set 
			{
				if ( this.enabled != value )
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );	
				}
			}
		}

		/// <summary>
		/// Indicates whether the Enabled needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected internal bool ShouldSerializeEnabled() 
		{
			// Only false is written, because true is the default.
			return this.enabled != EnabledDefault;
		}

		/// <summary>
		/// Resets the Enabled to its default value.
		/// </summary>
		/// <remarks>The default value is true.</remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEnabled() 
		{
			this.Enabled = EnabledDefault;
		}

		#endregion // Enabled

		#region Internal Properties
		internal ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get
			{
				return this.formattedDescriptionOnMenu;
			}
		}

		internal ListTool ListTool
		{
			get
			{
				// This requires the item to be in a collection, since ParentCollection is
				// dereferenced without a check.
				return this.ParentCollection.ListTool;
			}
		}
		#endregion // Internal Properties

		#region Reset

		/// <summary>
		/// Resets the properties Appearance, Tag, Text, Value, Enabled to their default values.
		/// </summary>
		public void Reset()
		{
			this.ResetAppearance();
			this.ResetTag();
			this.ResetText();
			this.ResetValue();
			this.ResetEnabled();
			this.ResetDescriptionOnMenu( );
			// KeyTip is cleared through its property so that validation and the change
			// notification still run. Its default is null.
			this.KeyTip = null;
		}

		#endregion // Reset

		#region Clone

		internal ListToolItem Clone()
		{
			// The clone is built with the copying constructor and then given the remaining fields
			// directly, so none of the property setters run and no change notifications fire.
			ListToolItem clone = new ListToolItem( this.Key, this.text, this.isChecked );

			clone.enabled			= this.enabled;
			// Value is copied by reference, so both items share the same object.
			clone.itemValue			= this.itemValue;
			clone.descriptionOnMenu = this.descriptionOnMenu;
			clone.formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText( this.descriptionOnMenu, false );
			clone.keyTip			= this.keyTip;

			// Sub objects need to be cloned
			//
			if ( null != this.appearanceHolder )
				clone.appearanceHolder = this.appearanceHolder.Clone();

			return clone;
		}

		#endregion //Clone

		#region GetAccessibilityObject
		internal AccessibleObject GetAccessibilityObject(ListTool listTool)
		{
			// The cached wrapper is reused only while it refers to the same tool and the item's
			// current index. Moving the item or passing another list tool creates a new wrapper.
			if (this.accessibleObjectWrapper == null
				|| this.accessibleObjectWrapper.Tool != listTool
				|| this.accessibleObjectWrapper.ItemIndex != this.Index)
			{
				this.accessibleObjectWrapper = new ListTool.ListToolItemAccessibleObject(listTool, this.Index);
			}
			
			return this.accessibleObjectWrapper.AccessibleObject;
		}
		#endregion //GetAccessibilityObject

		#region Initialize
		internal void Initialize(ListToolItemsCollection parentCollection)
		{
			// Items that never had a holder need no hookup here. The Appearance getter binds a new
			// holder on first access.
			if ( null != this.appearanceHolder )
			{
				// hook up the prop change notifications
				//
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				// This reads the manager through ParentCollection, so the item must already be
				// attached to its collection when this runs.
				this.appearanceHolder.Collection = this.ParentCollection.ToolbarsManager.Appearances;
			}
		}
		#endregion //Initialize

        #region SyncAppearances

        /// <summary>
        /// Rebinds an existing holder to the given appearances collection, for example after the
        /// owning manager changes. Without a holder there is nothing to rebind.
        /// </summary>
        internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
        {
            if (null != this.appearanceHolder)
            {
                this.appearanceHolder.Collection = appearances;
            }
        }

        #endregion //SyncAppearances

        #region GetObjectData

        /// <summary>
		/// Method where derived classes should serialize their data.
		/// </summary>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion // GetObjectData

        #region ListToolItemConverter Class

        /// <summary>
		/// Converts a <see cref="ListToolItem"/> instance to another type for use in code serialization.
		/// </summary>
        /// <seealso cref="System.ComponentModel.ExpandableObjectConverter"/>
        public class ListToolItemConverter : ExpandableObjectConverter
        {
			/// <summary>
			/// Determines if conversion to another data type is supported.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <param name="destinationType">The data type to which the source is being converted.</param>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Reporting InstanceDescriptor support lets the form designer generate constructor
				// code for the item.
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo (context, destinationType);
			}


			/// <summary>
			/// Performs further conversion work for a <see cref="ListToolItem"/>.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <param name="culture">The culture.</param>
			/// <param name="value">The instance of <see cref="ListToolItem"/> to convert.</param>
			/// <param name="destinationType">The type to convert to.</param>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
				{
					ListToolItem item = (ListToolItem)value;

					ConstructorInfo ci;
				
					// Items with a key are generated as new ListToolItem(key). Otherwise the
					// parameterless constructor is used. The remaining properties are written
					// separately, which is why the descriptor is marked incomplete with false.
					if ( false == ToolbarsManagerUtilities.IsNullOrEmpty( item.Key ) )
					{
						// The constructor is looked up on the runtime type, so a derived item
						// class must also declare a (string) constructor and a parameterless
						// constructor.
						ci = value.GetType().GetConstructor( new Type[] { typeof( System.String ) } );

						return new InstanceDescriptor( ci, new object[] { item.Key }, false );
					}
					
					ci = value.GetType().GetConstructor( new Type[] { } );

					return new InstanceDescriptor( ci, new object[] { }, false ); 
				}

				return base.ConvertTo (context, culture, value, destinationType);
			}			
		
		}

        #endregion //ListToolItemConverter Class
    }
}
