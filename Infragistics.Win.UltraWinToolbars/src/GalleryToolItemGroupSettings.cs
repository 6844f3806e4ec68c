using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of settings used by the <see cref="UltraToolbarsManager"/> to draw the item groups of a gallery tool.
	/// </summary>
	[Serializable()]
	[ TypeConverter( typeof(ExpandableObjectConverter) ) ]
	public class GalleryToolItemGroupSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Private Members

		/// <summary>
		/// Expected to be a PopupGalleryTool or a GalleryToolItemGroup. Any other object, or null,
		/// makes ToolbarsManager return null.
		/// </summary>
		private Object owner = null;

		// Properties
		//
		private AppearanceHolder headerAppearanceHolder = null;

		private AppearanceHolder itemAreaAppearanceHolder = null;

		/// <summary>
		/// Determines whether the group header will be visible when the group is expanded.  </summary>
		/// <remarks><p class="body">The <b>ShowHeader</b> setting can be used to hide the group headers when the groups are expanded.  This can be useful when you only want to display a single group in the tool.</p> <p class="note"><b>Note:</b> Even if individual tools are set so that group headers are not visible, the header can still be displayed in the customize dialog or the instructional panel for the tool.</p></remarks>
		/// <seealso cref="GalleryToolItemGroup.IsCollapsed"/>
		/// <seealso cref="GalleryTool.Groups"/>
		/// <seealso cref="GalleryToolItemSettings"/>
		/// <seealso cref="GalleryToolItemSettings.ShowHeaders"/>
		/// <seealso cref="GalleryToolItemGroup.Settings"/>
		private DefaultableBoolean showHeader = DefaultableBoolean.Default;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GalleryToolItemGroupSettings"/> class.
		/// </summary>
		/// <param name="owner">Owner of this instance. <see cref="PopupGalleryTool"/> or <see cref="GalleryToolItemGroup"/>.</param>
		public GalleryToolItemGroupSettings( Object owner )
		{
			this.Initialize( owner );
		}

		#endregion // Contructor

		#region Deserialization Constructor

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected GalleryToolItemGroupSettings( SerializationInfo info, StreamingContext context )
		{
			// Entry names not listed here are ignored. The owner is not in the stream, so it stays
			// null, and ToolbarsManager stays null, until Initialize is called.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					// These case names must match the names written in GetObjectData.
					case "HeaderAppearance":

						// Properties
						this.headerAppearanceHolder = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "ItemAreaAppearance":

						// Properties
						this.itemAreaAppearanceHolder = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "ShowHeader":

						// Properties
						this.showHeader = (DefaultableBoolean) Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), DefaultableBoolean.Default );
						break;
					case "Tag":
						
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion // Deserialization Constructor

		#region ISerializable.GetObjectData

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Properties
			//
			this.GetObjectData( info, context );
		}

		#endregion // ISerializable.GetObjectData

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// Change handlers are hooked here, not in the deserialization constructor. Objects in a
		/// deserialized graph are only guaranteed complete once this callback runs. If no manager
		/// is reachable yet, SyncAppearances can attach the appearances collection later.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.headerAppearanceHolder )
			{
				this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != this.ToolbarsManager )
					this.headerAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
			}

			if ( null != this.itemAreaAppearanceHolder )
			{
				this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != this.ToolbarsManager )
					this.itemAreaAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
			}

			this.OnDeserialization( sender );
		}

		#endregion // IDeserializationCallback.OnDeserialization

		#region OnDispose

		/// <summary>
		/// Called when this instance is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhooks the handler so the holders no longer hold a delegate to this disposed
			// instance or forward changes to it.
			if ( null != this.headerAppearanceHolder )
			{
				this.headerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.headerAppearanceHolder = null;
			}

			if ( null != this.itemAreaAppearanceHolder )
			{
				this.itemAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemAreaAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion // OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when some property on a sub object owned by this object was changed.
		/// </summary>
		/// <param name="propChange">Property that was changed in the subobject.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Maps a change from either root appearance to the matching property id. A change from
			// any other source raises no notification here.
			if ( this.HasHeaderAppearance && this.headerAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.HeaderAppearance, propChange );
				return;
			}

			if ( this.HasItemAreaAppearance && this.itemAreaAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.ItemAreaAppearance, propChange );
				return;
			}
		}

		#endregion // OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Returns a string that represents the object.
		/// </summary>
		/// <returns>A string that represents the object.</returns>
		public override string ToString()
		{
			// Counts only settings that would be serialized. For example, ShowHeader and Tag both
			// set gives "2 Properties Modified", and nothing set gives an empty string.
			int modifiedSettingsCount = 0;

			if ( this.ShouldSerializeHeaderAppearance() )
				modifiedSettingsCount++;
			if ( this.ShouldSerializeItemAreaAppearance() )
				modifiedSettingsCount++;

			// properties
			//

			if ( this.ShouldSerializeShowHeader() )
				modifiedSettingsCount++;

			if ( this.ShouldSerializeTag() )
				modifiedSettingsCount++;

			if ( modifiedSettingsCount == 1 )
				return "1 Property Modified";
			else if ( modifiedSettingsCount > 1 )
				return modifiedSettingsCount.ToString() + " Properties Modified";
			else
				return string.Empty;
		}

		#endregion // ToString

		#region Reset Methods

		/// <summary>
		/// Resets all properties to their default value.
		/// </summary>
		public void Reset()
		{
			// Each reset notifies only if something actually changes. The appearance resets check
			// HasXxxAppearance, and ResetShowHeader goes through the setter.
			this.ResetHeaderAppearance();
			this.ResetItemAreaAppearance();
			this.ResetShowHeader();
			this.ResetTag();
		}

		#endregion // Reset Methods

		#region ShouldSerialize

		/// <summary>
		/// Returns true of any property has changed from its default value.
		/// </summary>
		public bool ShouldSerialize()
		{
			// True as soon as any one setting would be serialized.
			return this.ShouldSerializeHeaderAppearance()
				|| this.ShouldSerializeItemAreaAppearance()
				|| this.ShouldSerializeShowHeader()
				|| this.ShouldSerializeTag();
		}

		#endregion // ShouldSerialize

		#region Initialize

		internal void Initialize( Object owner )
		{
			this.owner = owner;
		}

		#endregion //Initialize

		#region SyncAppearances

		/// <summary>
		/// Only holders that already exist are updated. Holders created later pick up
		/// ToolbarsManager.Appearances when the property getter first creates them.
		/// </summary>
		internal void SyncAppearances( AppearancesCollection appearances )
		{
			if ( null != this.headerAppearanceHolder )
				this.headerAppearanceHolder.Collection = appearances;

			if ( null != this.itemAreaAppearanceHolder )
				this.itemAreaAppearanceHolder.Collection = appearances;
		}

		#endregion // SyncAppearances

		#region Clone

		/// <summary>
		/// Clones the current instance.
		/// </summary>
		/// <param name="newOwner">New owner of the cloned instance.</param>
		/// <returns></returns>
		protected internal virtual GalleryToolItemGroupSettings Clone( Object newOwner )
		{
			// Passing the new owner lets the clone resolve its ToolbarsManager through that owner
			// instead of this one.
			GalleryToolItemGroupSettings clonedSettings = new GalleryToolItemGroupSettings( newOwner );

			clonedSettings.InitializeFrom( this );

			return clonedSettings;
		}

		#endregion // Clone

		#region GetObjectData

		/// <summary>
		/// Populates a serialization information object with the data needed to serialize the target object. 
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">An object that describes the source of the serialized stream. You can call GetValue to recover any object references serialized for the graph by passing this context object.</param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Properties
			//
			if ( this.ShouldSerializeHeaderAppearance() )
				Utils.SerializeProperty( info, "HeaderAppearance", this.headerAppearanceHolder );

			// Only values that differ from their defaults are written, and absent entries keep
			// their field defaults when read back.
			if ( this.ShouldSerializeItemAreaAppearance() )
				Utils.SerializeProperty( info, "ItemAreaAppearance", this.itemAreaAppearanceHolder );

			if ( this.ShouldSerializeShowHeader() )
				Utils.SerializeProperty( info, "ShowHeader", this.showHeader );

			if ( this.ShouldSerializeTag() )
				this.SerializeTag( info );
		}

		#endregion // GetObjectData

		#region InitializeFrom

		/// <summary>
		/// Initializes properties of current instance from a given instance.
		/// </summary>
		/// <param name="settings"></param>
		protected virtual void InitializeFrom( GalleryToolItemGroupSettings settings )
		{
			// The appearances are cloned so the two instances never share an appearance object.
			// Assigning through the property setter creates the holder, hooks it and raises a
			// notification.
			if ( settings.HasHeaderAppearance )
				this.HeaderAppearance = settings.HeaderAppearance.Clone() as AppearanceBase;

			if ( settings.HasItemAreaAppearance )
				this.ItemAreaAppearance = settings.ItemAreaAppearance.Clone() as AppearanceBase;

			// Assigned to the field directly, so copying ShowHeader raises no property change
			// notification.
			this.showHeader = settings.showHeader;
		}

		#endregion // InitializeFrom

		#region OnDeserialization

		/// <summary>
		/// Called when deserialization is complete.
		/// </summary>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#endregion // OnDeserialization

		#region Public Properties

		#region HeaderAppearance
		/// <summary>
		/// Gets or sets the appearance used when displaying item group headers in the tool.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note</b> <see cref="AppearanceBase.Cursor"/> and <see cref="AppearanceBase.TextTrimming"/> properties are not supported by this Appearance.</p>
		/// </remarks>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_GalleryToolItemGroupSettings_P_HeaderAppearance") ]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				// Reading the property lazily creates the holder, hooks its change handler and
				// attaches it to the manager's appearances when one is reachable. Use
				// HasHeaderAppearance to test the property without creating the holder.
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					if ( null != this.ToolbarsManager )
						this.headerAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
				}

				return this.headerAppearanceHolder.Appearance;
			}
			set
			{
				// The assignment is skipped only when an appearance is already set and is the same
				// object, which avoids a redundant notification.
				if ( null == this.headerAppearanceHolder
					|| !this.headerAppearanceHolder.HasAppearance
					|| value != this.headerAppearanceHolder.Appearance )
				{
					if ( null == this.headerAppearanceHolder )
					{
						this.headerAppearanceHolder = new AppearanceHolder();
						this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						if ( null != this.ToolbarsManager )
							this.headerAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					}

					this.headerAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HeaderAppearance"/> property is set.
		/// </summary>
		/// <seealso cref="HeaderAppearance"/> 
		[ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasHeaderAppearance
		{
			get
			{
				return null != this.headerAppearanceHolder && this.headerAppearanceHolder.HasAppearance;
			}
		}

		protected bool ShouldSerializeHeaderAppearance()
		{
			// Requires both an assigned appearance and the holder reporting something to persist.
			return this.HasHeaderAppearance && this.headerAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Used to reset the HeaderAppearance property to its default value. This method is used by the designer.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHeaderAppearance()
		{
			// Nothing is reset and nothing is notified when no appearance was set.
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HeaderAppearance );
			}
		}
		#endregion // HeaderAppearance

		#region ItemAreaAppearance
		/// <summary>
		/// Gets or sets the appearance used when displaying the item area in the tool.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note</b> <see cref="AppearanceBase.Cursor"/> and <see cref="AppearanceBase.TextTrimming"/> properties are not supported by this Appearance.</p>
		/// </remarks>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ItemAreaAppearance") ]
		public AppearanceBase ItemAreaAppearance
		{
			get
			{
				// Same lazy creation as HeaderAppearance. Use HasItemAreaAppearance to test the
				// property without creating the holder.
				if ( null == this.itemAreaAppearanceHolder )
				{
					this.itemAreaAppearanceHolder = new AppearanceHolder();
					this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					if ( null != this.ToolbarsManager )
						this.itemAreaAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
				}

				return this.itemAreaAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemAreaAppearanceHolder 
					|| !this.itemAreaAppearanceHolder.HasAppearance
					|| value != this.itemAreaAppearanceHolder.Appearance )
				{
					if ( null == this.itemAreaAppearanceHolder )
					{
						this.itemAreaAppearanceHolder = new AppearanceHolder();
						this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						if ( null != this.ToolbarsManager )
							this.itemAreaAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					}

					this.itemAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ItemAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ItemAreaAppearance"/> property is set.
		/// </summary>
		/// <seealso cref="ItemAreaAppearance"/> 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasItemAreaAppearance
		{
			get
			{
				return null != this.itemAreaAppearanceHolder && this.itemAreaAppearanceHolder.HasAppearance;
			}
		}

		protected bool ShouldSerializeItemAreaAppearance()
		{
			return this.HasItemAreaAppearance && this.itemAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Used to reset the ItemAreaAppearance property to its default value. This method is used by the designer.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemAreaAppearance()
		{
			if ( this.HasItemAreaAppearance )
			{
				this.itemAreaAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ItemAreaAppearance );
			}
		}
		#endregion // ItemAreaAppearance

		#region ShowHeader
		/// <summary>
		/// Determines whether the group header will be visible when the group is expanded.  </summary>
		/// <remarks><p class="body">The <b>ShowHeader</b> setting can be used to hide the group headers when the groups are expanded.  This can be useful when you only want to display a single group in the tool.</p> <p class="note"><b>Note:</b> Even if individual tools are set so that group headers are not visible, the header can still be displayed in the customize dialog or the instructional panel for the tool.</p></remarks>
		/// <seealso cref="GalleryToolItemGroup.IsCollapsed"/>
		/// <seealso cref="GalleryTool.Groups"/>
		/// <seealso cref="GalleryToolItemSettings"/>
		/// <seealso cref="GalleryToolItemSettings.ShowHeaders"/>
		/// <seealso cref="GalleryToolItemGroup.Settings"/>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ShowHeader") ]
		public DefaultableBoolean ShowHeader
		{
			get
			{
				return this.showHeader;
			}
			set
			{
				// Notifies only on an actual change, so ResetShowHeader on a default value raises
				// nothing.
				if( this.showHeader != value )
				{
					this.showHeader = value;
					this.NotifyPropChange( PropertyIds.ShowHeader );
				}
			}
		}

		protected internal bool ShouldSerializeShowHeader()
		{
			// Default is never written, which matches the Default fallback used by the
			// deserialization constructor.
			return this.ShowHeader != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Used to reset the ShowHeader property to its default value. This method is used by the designer.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowHeader()
		{
			ShowHeader = DefaultableBoolean.Default;
		}
		#endregion // ShowHeader

		#endregion // Public Properties

		#region Private Properties

		#region ToolbarsManager

		// Added ToolbarsManager property for convenience.
		//
		private UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// A GalleryToolItemGroup that is not yet attached to a GalleryTool yields null.
				if ( null != this.owner )
				{
					if ( this.owner is PopupGalleryTool )
						return ((PopupGalleryTool)this.owner).ToolbarsManager;
					else if ( this.owner is GalleryToolItemGroup )
						return null != ((GalleryToolItemGroup)this.owner).GalleryTool
								? ((GalleryToolItemGroup)this.owner).GalleryTool.ToolbarsManager
								: null;
				}

				return null;
			}
		}

		#endregion // ToolbarsManager

		#endregion // Private Properties
	}
}
