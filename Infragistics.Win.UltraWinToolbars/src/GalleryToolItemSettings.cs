using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Provides properties for configuring a gallery item.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]		
	[Serializable()]
	public class GalleryToolItemSettings : Infragistics.Shared.SubObjectBase, ISerializable, System.Runtime.Serialization.IDeserializationCallback
	{

		#region Private Vars
        
		/// <summary>
		/// Each appearance holder is created on first get or set of its property, so null means the
		/// appearance was never touched. HasXxx, ShouldSerializeXxx and ResetXxx all treat null as
		/// "not set" and must keep null-checking.
		/// </summary>
		private AppearanceHolder appearanceHolder = null;

		private AppearanceHolder hotTrackAppearanceHolder = null;

		private AppearanceHolder hotTrackSelectedAppearanceHolder = null;

		private AppearanceHolder imageHighlightAppearanceHolder = null;

		/// <summary>
		/// Size.Empty doubles as the "not set" marker. ShouldSerializeImageAreaSize compares
		/// against it, so an explicit 0x0 size can't be told apart from an unset one and falls
		/// through to the group or gallery.
		/// </summary>
		private static readonly Size DEFAULT_IMAGEAREASIZE = Size.Empty;

		private Size imageAreaSize = GalleryToolItemSettings.DEFAULT_IMAGEAREASIZE;

		private AppearanceHolder pressedAppearanceHolder = null;

		private AppearanceHolder selectedAppearanceHolder = null;

		private SelectionDisplayStyle selectionDisplayStyle = SelectionDisplayStyle.Default;

		private TextPlacement textPlacement = TextPlacement.UseDefault;

		/// <summary>
		/// The owner is a PopupGalleryTool, a GalleryToolItemGroup or a GalleryToolItem.
		/// ToolbarsManager walks up from it to find the shared Appearances collection, and any
		/// other type yields no manager.
		/// </summary>
		private object owner;

		/// <summary>
		/// Allocated on first read of ImagePadding. It stays null until then, which
		/// ShouldSerializeImagePadding and ResetImagePadding treat as default.
		/// </summary>
		private Margins imagePadding;

		/// <summary>
		/// These are returned by ResolveSelectionDisplayStyle and ResolveTextPlacement only when
		/// the item, group and gallery all hold Default or UseDefault.
		/// </summary>
		private const SelectionDisplayStyle RESOLVED_SELECTIONDISPLAYSTYLE = SelectionDisplayStyle.HighlightEntireItem;
		private const TextPlacement RESOLVED_TEXTPLACEMENT = TextPlacement.ImageAndTextOnRight;

		#endregion //Private Vars

		#region Constructor
		/// <summary>
		/// Initializes a new GalleryToolItemSettings.
		/// </summary>
		public GalleryToolItemSettings( object owner )
		{
			// Only the owner is stored. Every other field keeps its initializer, so a fresh
			// instance reports no modified properties.
			this.Initialize( owner );
		}

		#endregion //Constructor

		#region ISerializable Implementation
		/// <summary>
		/// Constructor is used during deserialization to restore the state of the <see cref="GalleryToolItemSettings"/> object.
		/// </summary>
		/// <param name="info">SerializationInfo to use to serialize the object</param>
		/// <param name="context">StreamingContext to use for the serialization</param>
		protected GalleryToolItemSettings( SerializationInfo info, StreamingContext context )
		{
			// set the values to their initial values to in case they don't
			// take on a new value during the loop below.
			//
			this.appearanceHolder = null;
			this.hotTrackAppearanceHolder = null;
			this.hotTrackSelectedAppearanceHolder = null;
			this.imageHighlightAppearanceHolder = null;
			
			
			// Fields are set to their "not set" values so that entries missing from the stream
			// leave the property unset. imagePadding has no assignment here and stays null.
			this.imageAreaSize = GalleryToolItemSettings.DEFAULT_IMAGEAREASIZE;
			
			
			this.pressedAppearanceHolder = null;
			this.selectedAppearanceHolder = null;
			this.selectionDisplayStyle = SelectionDisplayStyle.Default;
			this.textPlacement = TextPlacement.UseDefault;
					
			// Loop through the SerializationInfo object
			//
			foreach ( SerializationEntry entry in info )
			{
                // Entries are matched by name and unknown names are ignored. Each name must match
                // the string GetObjectData writes, or the value is silently dropped on load.
                switch ( entry.Name )
                {
                    case "Appearance":
                        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
                        break;

                    case "HotTrackAppearance":
                        this.hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
                        break;

                    case "HotTrackSelectedAppearance":
                        this.hotTrackSelectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
                        break;

                    case "ImageAreaSize":
                        this.imageAreaSize = (Size)Utils.DeserializeProperty( entry, typeof(Size), GalleryToolItemSettings.DEFAULT_IMAGEAREASIZE );
                        break;

                    case "ImageHighlightAppearance":
                        this.imageHighlightAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;

                    case "ImagePadding":
                        this.imagePadding = (Margins)Utils.DeserializeProperty( entry, typeof(Margins), null );
                        break;

                    case "PressedAppearance":
                        this.pressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
                        break;

                    case "SelectedAppearance":
                        this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
                        break;

                    case "SelectionDisplayStyle":
                        this.selectionDisplayStyle = (SelectionDisplayStyle)Utils.DeserializeProperty( entry, typeof(SelectionDisplayStyle), SelectionDisplayStyle.Default );
                        break;

                    case "TextPlacement":
                        this.textPlacement = (TextPlacement)Utils.DeserializeProperty( entry, typeof(TextPlacement), TextPlacement.UseDefault );
                        break;

                    case "Tag":
                        // Tag has its own read path through the base class instead of
                        // Utils.DeserializeProperty.
                        this.DeserializeTag( entry );
						break;
				}
			} // foreach ( SerializationEntry entry in info )
		}

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// During the deserialization constructor the owner is not known, so change handlers and
		/// appearance collections can't be wired there. They are hooked up here once the object
		/// graph is complete. If the owner is still null at this point, the holders get no
		/// collection until SyncAppearances is called.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Initialize the appearance holders' collections.
			// 
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.appearanceHolder.Collection = toolbarsManager.Appearances;
			}
			if ( null != this.hotTrackAppearanceHolder )
			{
				this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.hotTrackAppearanceHolder.Collection = toolbarsManager.Appearances;
			}
			if ( null != this.hotTrackSelectedAppearanceHolder )
			{
				this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.hotTrackSelectedAppearanceHolder.Collection = toolbarsManager.Appearances;
			}
			if ( null != this.imageHighlightAppearanceHolder )
			{
				this.imageHighlightAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.imageHighlightAppearanceHolder.Collection = toolbarsManager.Appearances;
			}
			// Margins has no appearance collection, so only the change handler is attached.
			if ( null != this.imagePadding )
			{
				((SubObjectBase)this.imagePadding).SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			if ( null != this.pressedAppearanceHolder )
			{
				this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.pressedAppearanceHolder.Collection = toolbarsManager.Appearances;
			}
			if ( null != this.selectedAppearanceHolder )
			{
				this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != toolbarsManager )
					this.selectedAppearanceHolder.Collection = toolbarsManager.Appearances;
			}

			// Subclasses get their hook only after the holders here are wired up.
			this.OnDeserialization( sender );
		}

		#endregion //ISerializable Implementetion


		#region OnDispose

		/// <summary>
		/// Called when the object has been disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			// Handlers are detached before the holders are dropped, so that a holder shared or
			// kept alive elsewhere no longer raises change notifications into a disposed object.
			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder = null;
			}

			if ( null != this.hotTrackAppearanceHolder )
			{
				this.hotTrackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackAppearanceHolder = null;
			}

			if ( null != this.hotTrackSelectedAppearanceHolder )
			{
				this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackSelectedAppearanceHolder = null;
			}

			if ( null != this.imageHighlightAppearanceHolder )
			{
				this.imageHighlightAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.imageHighlightAppearanceHolder = null;
			}

			if ( null != this.imagePadding)
			{
				((SubObjectBase)this.imagePadding).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Only the padding is disposed here, because this object creates it. The
				// appearance holders are only unhooked.
				this.imagePadding.Dispose();
				this.imagePadding = null;
			}

			if ( null != this.pressedAppearanceHolder )
			{
				this.pressedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.pressedAppearanceHolder = null;
			}

			if ( null != this.selectedAppearanceHolder )
			{
				this.selectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.selectedAppearanceHolder = null;
			}

            // The base dispose runs last, after every sub-object handler is removed.
            base.OnDispose();
		}

		#endregion //OnDispose	
    
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object's property has changed.
		/// </summary>
        /// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// The first matching sub-object wins, and a change whose source matches none of them
			// is swallowed without forwarding. A new sub-object needs its own branch here, or its
			// changes never reach listeners.
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.Appearance, propChange );

				return;
			}
			else if ( this.imagePadding == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.ImagePadding, propChange );

				return;
			}
			else if ( this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.HotTrackAppearance, propChange );

				return;
			}
			else if ( this.HasHotTrackSelectedAppearance && this.hotTrackSelectedAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.HotTrackSelectedAppearance, propChange );

				return;
			}
			else if ( this.HasImageHighlightAppearance && this.imageHighlightAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.ImageHighlightAppearance, propChange );

				return;
			}
			else if ( this.HasPressedAppearance && this.pressedAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.PressedAppearance, propChange );

				return;
			}
			else if ( this.HasSelectedAppearance && this.selectedAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.SelectedAppearance, propChange );

				return;
			}
		}

		#endregion //OnSubObjectPropChanged
	
		#region ToString
		/// <summary>
		/// Returns a string describing the object.
		/// </summary>
		/// <returns>Returns a string with the number of properties that have changed.</returns>
		public override string ToString()
		{
			// The count must cover the same properties as ShouldSerialize and Reset, including
			// Tag. With no changes this returns an empty string, so the property grid shows
			// nothing beside the expandable node. For example, setting TextPlacement and
			// ImageAreaSize gives "2 Properties Modified".
			int nChangedProperties = 0;

			if ( this.ShouldSerializeAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeTextPlacement())
				nChangedProperties++;
			if ( this.ShouldSerializeHotTrackAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeHotTrackSelectedAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeImageAreaSize())
				nChangedProperties++;
			if ( this.ShouldSerializeImageHighlightAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeImagePadding())
				nChangedProperties++;
			if ( this.ShouldSerializePressedAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeSelectedAppearance())
				nChangedProperties++;
			if ( this.ShouldSerializeSelectionDisplayStyle())
				nChangedProperties++;
			if ( this.ShouldSerializeTag() )
				nChangedProperties++;
			if ( 1 == nChangedProperties ) 
				return "1 Property Modified";
			else if ( 1 < nChangedProperties ) 
				return nChangedProperties.ToString() + " Properties Modified";
			else
				return string.Empty;
		}
		#endregion ToString

		#region Reset
		/// <summary>
		/// Resets all properties of this settings object.
		/// </summary>
		public void Reset( )
		{
			// This must list every property that ShouldSerialize and ToString check, so that after
			// Reset, ShouldSerialize returns false.
			this.ResetAppearance();
			this.ResetTextPlacement();
			this.ResetHotTrackAppearance();
			this.ResetHotTrackSelectedAppearance();
			this.ResetImageAreaSize();
			this.ResetImageHighlightAppearance();
			this.ResetImagePadding();
			this.ResetPressedAppearance();
			this.ResetSelectedAppearance();
			this.ResetSelectionDisplayStyle();
			this.ResetTag();
		}

		#endregion //Reset


		#region ShouldSerialize

		/// <summary>
		/// Returns true if at least one property needs to be serialized.
		/// </summary>
		/// <returns>Returns true if at least one property needs to be serialized.</returns>
		public bool ShouldSerialize( )
		{
			// This must stay in step with ToString and Reset.
			return this.ShouldSerializeAppearance()	|| 
				   this.ShouldSerializeTextPlacement() || 
				   this.ShouldSerializeHotTrackAppearance() || 
				   this.ShouldSerializeHotTrackSelectedAppearance() || 
				   this.ShouldSerializeImageAreaSize() || 
				   this.ShouldSerializeImageHighlightAppearance() || 
				   this.ShouldSerializeImagePadding() || 
				   this.ShouldSerializePressedAppearance() || 
				   this.ShouldSerializeSelectedAppearance() || 
				   this.ShouldSerializeSelectionDisplayStyle()  ||
				   this.ShouldSerializeTag() ;
		}


		#endregion //ShouldSerialize

		#region Initialize

		internal void Initialize( object owner )
		{
			this.owner = owner;
		}

		#endregion Initialize

		#region SyncAppearances

		/// <summary>
		/// Points every allocated holder at the given collection, typically after the owner gains
		/// or changes toolbars manager. Holders not yet allocated get their collection from
		/// ToolbarsManager when they are created.
		/// </summary>
		internal void SyncAppearances( AppearancesCollection appearances )
		{
			if ( null != this.appearanceHolder )    
			{									    
				this.appearanceHolder.Collection = appearances;
			}										
			if ( null != this.hotTrackAppearanceHolder )    
			{									    
				this.hotTrackAppearanceHolder.Collection = appearances;
			}										
			if ( null != this.hotTrackSelectedAppearanceHolder )    
			{									    
				this.hotTrackSelectedAppearanceHolder.Collection = appearances;
			}											
			if ( null != this.imageHighlightAppearanceHolder )    
			{									        
				this.imageHighlightAppearanceHolder.Collection = appearances;
			}											
			if ( null != this.pressedAppearanceHolder )    
			{									        
				this.pressedAppearanceHolder.Collection = appearances;
			}											
			if ( null != this.selectedAppearanceHolder )    
			{									        
				this.selectedAppearanceHolder.Collection = appearances;
			}				
		}


		#endregion SyncAppearances

		#region Clone
		/// <summary>
		/// Returns a clone of this object with the 'Owner' property set to the specified owner.
		/// </summary>
		/// <param name="newOwner">The object that is to be the 'Owner' of the new object instance.</param>
		/// <returns>A clone of this object with the 'Owner' property set to the specified owner.</returns>
		protected internal virtual GalleryToolItemSettings Clone( object newOwner )
		{
			// The clone is created with the new owner first, so that appearances allocated while
			// copying bind to the new owner's toolbars manager.
			GalleryToolItemSettings clone = new GalleryToolItemSettings( newOwner );

			clone.InitializeFrom( this );

			return clone;
		}
		#endregion Clone

		#region GetObjectData
		/// <summary>
		/// Loads the <see cref="GalleryToolItemSettings"/> object with the data needed to serialize the target object
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			
			// Each property is written only when it differs from its default. An absent entry
			// therefore means "not set" to the deserialization constructor.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			
			if ( this.ShouldSerializeHotTrackAppearance() )
				Utils.SerializeProperty( info, "HotTrackAppearance", this.hotTrackAppearanceHolder );

			
			if ( this.ShouldSerializeHotTrackSelectedAppearance() )
				Utils.SerializeProperty( info, "HotTrackSelectedAppearance", this.hotTrackSelectedAppearanceHolder );

			
			if ( this.ShouldSerializeImageAreaSize() )
				Utils.SerializeProperty( info, "ImageAreaSize", this.imageAreaSize );

			
			if ( this.ShouldSerializeImageHighlightAppearance() )
				Utils.SerializeProperty( info, "ImageHighlightAppearance", this.imageHighlightAppearanceHolder );

			
			if ( this.ShouldSerializeImagePadding() )
				Utils.SerializeProperty( info, "ImagePadding", this.imagePadding );

			
			if ( this.ShouldSerializePressedAppearance() )
				Utils.SerializeProperty( info, "PressedAppearance", this.pressedAppearanceHolder );

			


			
			if ( this.ShouldSerializeSelectedAppearance() )
				Utils.SerializeProperty( info, "SelectedAppearance", this.selectedAppearanceHolder );

			
			if ( this.ShouldSerializeSelectionDisplayStyle() )
				Utils.SerializeProperty( info, "SelectionDisplayStyle", this.selectionDisplayStyle );

			if ( this.ShouldSerializeTag() )
				this.SerializeTag(info);

			if ( this.ShouldSerializeTextPlacement() )
				Utils.SerializeProperty( info, "TextPlacement", this.textPlacement );
		}
		#endregion GetObjectData

		#region InitializeFrom
		/// <summary>
		/// Initializes the properties of this object to match the values in the specified settings object.
		/// </summary>
		protected virtual void InitializeFrom( GalleryToolItemSettings settings )
		{
			// Appearances are copied as clones, so the two settings objects never share an
			// appearance instance. They go through the public setters, which allocate and wire the
			// holders for the new owner.
			if ( settings.HasAppearance )
				this.Appearance = (AppearanceBase) settings.Appearance.Clone( );

			if ( settings.HasHotTrackAppearance )
				this.HotTrackAppearance = (AppearanceBase) settings.HotTrackAppearance.Clone( );

			if ( settings.HasHotTrackSelectedAppearance )
				this.HotTrackSelectedAppearance = (AppearanceBase) settings.HotTrackSelectedAppearance.Clone( );

			// Value-type fields are copied straight across without raising change notifications.
			this.imageAreaSize = settings.imageAreaSize;

			if ( settings.HasImageHighlightAppearance )
				this.ImageHighlightAppearance = (AppearanceBase) settings.ImageHighlightAppearance.Clone( );

			if ( null != settings.imagePadding )
			{
				// The padding is cloned and hooked directly, because ImagePadding has no setter.
				this.imagePadding = (Margins) settings.imagePadding.Clone( );
				((SubObjectBase)this.imagePadding).SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( settings.HasPressedAppearance )
				this.PressedAppearance = (AppearanceBase) settings.PressedAppearance.Clone( );

			if ( settings.HasSelectedAppearance )
				this.SelectedAppearance = (AppearanceBase) settings.SelectedAppearance.Clone( );

			this.selectionDisplayStyle = settings.selectionDisplayStyle;

			this.textPlacement = settings.textPlacement;
		}
		#endregion InitializeFrom

		#region OnDeserialization
		/// <summary>
		/// Called during deserialization.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization( object sender )
		{
		}
		#endregion // OnDeserialization

		#region Static Methods

		#region ResolveImageAreaSize

		/// <summary>
		/// Resolves the image area size of the specified item from the item, its group and the gallery.
		/// </summary>
		public static Size ResolveImageAreaSize( PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item )
		{
			// Try item's ImageAreaSize repeater.
			//
			if ( item.Settings.ShouldSerializeImageAreaSize( ) )
				return item.Settings.ImageAreaSize;
			
			// Try group's ImageAreaSize repeater.
			//
			if ( null != group && group.ItemSettings.ShouldSerializeImageAreaSize( ) )
				return group.ItemSettings.ImageAreaSize;

			// Last resort- use gallery's ImageAreaSize repeater.
			//
			if ( gallery.ItemSettings.ShouldSerializeImageAreaSize( ) )
				return gallery.ItemSettings.ImageAreaSize;
				
			// If none of the ImageAreaSize repeaters are set, then just return an empty size.
			//
			return Size.Empty;
		}

		#endregion // ResolveImageAreaSize

		#region ResolveImagePadding

		/// <summary>
		/// Resolves the image padding of the specified item from the item, its group and the gallery.
		/// </summary>
		public static Margins ResolveImagePadding( PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item )
		{
			// Try item's ImagePadding repeater.
			//
			if ( item.Settings.ShouldSerializeImagePadding( ) )
				return item.Settings.ImagePadding;
			
			// Try group's ImagePadding repeater.
			//
			if ( null != group && group.ItemSettings.ShouldSerializeImagePadding( ) )
				return group.ItemSettings.ImagePadding;
				
			// Last resort- use gallery's ImagePadding repeater.
			//
			return gallery.ItemSettings.ImagePadding;
		}

		#endregion // ResolveImagePadding

		#region ResolveSelectionDisplayStyle

		/// <summary>
		/// Resolves the selection display style of the specified item from the item, its group and the gallery.
		/// </summary>
		public static SelectionDisplayStyle ResolveSelectionDisplayStyle(
				PopupGalleryTool gallery,
				GalleryToolItemGroup group,
				GalleryToolItem item)
		{
			// Try item's SelectionDisplayStyle repeater.
			//
			if ( item.Settings.ShouldSerializeSelectionDisplayStyle ( ) )
				return item.Settings.SelectionDisplayStyle;
			
			// Try group's SelectionDisplayStyle repeater.
			//
			if ( null != group && group.ItemSettings.ShouldSerializeSelectionDisplayStyle ( ) )
				return group.ItemSettings.SelectionDisplayStyle;
				
			// Last resort- use gallery's SelectionDisplayStyle repeater.
			//
			if ( gallery.ItemSettings.ShouldSerializeSelectionDisplayStyle ( ) )
				return gallery.ItemSettings.SelectionDisplayStyle;

			// Last, last resort- return selection display style 
			// HighlightEntireItem.
			//
			return GalleryToolItemSettings.RESOLVED_SELECTIONDISPLAYSTYLE;
		}

		#endregion // ResolveSelectionDisplayStyle

		#region ResolveTextPlacement

		/// <summary>
		/// Resolves the text placement of the specified item from the item, its group and the gallery.
		/// </summary>
		public static TextPlacement ResolveTextPlacement(
				PopupGalleryTool gallery,
				GalleryToolItemGroup group,
				GalleryToolItem item)
		{
			// Try item's TextPlacement repeater.
			//
			if ( item.Settings.ShouldSerializeTextPlacement ( ) )
				return item.Settings.TextPlacement;
			
			// Try group's TextPlacement repeater.
			//
			if ( null != group && group.ItemSettings.ShouldSerializeTextPlacement ( ) )
				return group.ItemSettings.TextPlacement;
				
			// Last resort- use gallery's TextPlacement repeater.
			//
			if ( gallery.ItemSettings.ShouldSerializeTextPlacement ( ) )
				return gallery.ItemSettings.TextPlacement;

			// Last, last resort- return text placement 
			// ImageAndTextOnRight.
			//
			return GalleryToolItemSettings.RESOLVED_TEXTPLACEMENT;
		}

		#endregion // ResolveTextPlacement

		#endregion Static Methods


		#region Properties 

		#region Public Properties

		#region Appearance 
		/// <summary>
		/// Returns or sets the default <see cref="AppearanceBase"/> for the item.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_Appearance")]		
		public AppearanceBase Appearance
		{
			// Reading the property allocates the holder, so a getter call alone makes the field
			// non-null. HasAppearance also checks the holder's own HasAppearance, so allocation
			// alone does not count as set.
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
                    
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					// When the owner has no toolbars manager yet, the holder is left without a
					// collection until SyncAppearances or OnDeserialization supplies one.
					if ( null != toolbarsManager )
						this.appearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return appearanceHolder.Appearance;           
			}
			set
			{
                // Assigning an equal value to an allocated holder is a no-op, which avoids a
                // spurious change notification. When nothing is allocated yet, even a repeat
                // assignment goes through.
                if ( !this.HasAppearance || value != this.appearanceHolder.Appearance )
                {
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        
						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.appearanceHolder.Collection = toolbarsManager.Appearances;
					}


                    this.appearanceHolder.Appearance = value;

                    this.NotifyPropChange( PropertyIds.Appearance );
                }
			}
		}

        /// <summary>
        /// Returns true if the Appearance has been allocated
        /// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasAppearance
        {
            get
            { 
                // This is false both when no holder exists and when the holder exists but holds no
                // appearance.
                return this.appearanceHolder != null &&
                       this.appearanceHolder.HasAppearance;
            }
        }
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
        protected bool ShouldSerializeAppearance()
		{ 
			// An allocated but unmodified appearance is not serialized.
			return this.HasAppearance && 
					this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance() 
		{ 
			// Reset leaves the holder allocated and its handler attached; it only clears the
			// holder's contents.
			if ( this.HasAppearance )
            { 
                this.appearanceHolder.Reset();

                NotifyPropChange( PropertyIds.Appearance );
            }
		}

		#endregion //Appearance

		#region HotTrackAppearance
		/// <summary>
		/// Returns or sets the AppearanceBase of the item when the item is in the hot-tracked state.  
		/// This is the default appearance and to set individual value when the item is selected and hot tracked, 
		/// use the item's HotTrackSelectedAppearance property.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_HotTrackAppearance")]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				if ( null == this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder();
					
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    
					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if ( null != toolbarsManager )
						this.hotTrackAppearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return this.hotTrackAppearanceHolder.Appearance;           
			}
			set
			{
				if ( !this.HasHotTrackAppearance || value != this.hotTrackAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackAppearanceHolder )
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder();
                        
						this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						
						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.hotTrackAppearanceHolder.Collection = toolbarsManager.Appearances;
					}


					this.hotTrackAppearanceHolder.Appearance = value;

                    this.NotifyPropChange( PropertyIds.HotTrackAppearance );
                }
			}
		}

		/// <summary>
		/// Returns true if the HotTrackAppearance has been allocated
		/// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasHotTrackAppearance
		{
			get
			{ 
				return this.hotTrackAppearanceHolder != null &&
					this.hotTrackAppearanceHolder.HasAppearance;
			}
		}
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearance( )
		{ 
			return this.HasHotTrackAppearance && 
				this.hotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the HotTrackAppearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackAppearance( ) 
		{ 
			if ( this.HasHotTrackAppearance )
            { 
                this.hotTrackAppearanceHolder.Reset();

                this.NotifyPropChange( PropertyIds.HotTrackAppearance );
            }
		}

		#endregion //HotTrackAppearance

		#region HotTrackSelectedAppearance
		/// <summary>
		/// Returns or sets the AppearanceBase of the item when the item is in the selected and hot-tracked state.  
		/// This is the hot-track appearance of selected items and to set attributes of the hot-track appearance of 
		/// unselected items, use the item's HotTrackAppearance property.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_HotTrackSelectedAppearance")]
		public AppearanceBase HotTrackSelectedAppearance
		{
			get
			{
				if ( null == this.hotTrackSelectedAppearanceHolder )
				{
					this.hotTrackSelectedAppearanceHolder = new AppearanceHolder();
                    
					this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if ( null != toolbarsManager )
						this.hotTrackSelectedAppearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return this.hotTrackSelectedAppearanceHolder.Appearance;           
			}
			set
			{
				if ( !this.HasHotTrackSelectedAppearance || value != this.hotTrackSelectedAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackSelectedAppearanceHolder )
					{
						this.hotTrackSelectedAppearanceHolder = new AppearanceHolder();
							
						this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.hotTrackSelectedAppearanceHolder.Collection = toolbarsManager.Appearances;
					}


					this.hotTrackSelectedAppearanceHolder.Appearance = value;

                    this.NotifyPropChange( PropertyIds.HotTrackSelectedAppearance );
                }
			}
		}

		/// <summary>
		/// Returns true if the HotTrackSelectedAppearance has been allocated
		/// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasHotTrackSelectedAppearance
		{
			get
			{ 
				return this.hotTrackSelectedAppearanceHolder != null &&
					this.hotTrackSelectedAppearanceHolder.HasAppearance;
			}
		}
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeHotTrackSelectedAppearance( )
		{ 
			return this.HasHotTrackSelectedAppearance && 
				this.hotTrackSelectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the HotTrackSelectedAppearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackSelectedAppearance( ) 
		{ 
			if ( this.HasHotTrackSelectedAppearance )
            { 
                this.hotTrackSelectedAppearanceHolder.Reset();

                this.NotifyPropChange( PropertyIds.HotTrackSelectedAppearance );
            }
		}

		#endregion //HotTrackSelectedAppearance

		#region ImageAreaSize
		/// <summary>
		/// Returns or sets the size of the image area of the item.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value used for an item is taken from the item's settings, then from the item settings of its group
		/// and lastly from the item settings of the gallery.</p>
		/// <p class="body">If it is set at none of these levels, Size.Empty is used.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_ImageAreaSize")]
		public System.Drawing.Size ImageAreaSize
		{
			get
			{
				return this.imageAreaSize;           
			}
			set
			{
				// Setting Size.Empty makes the property count as unset, and the resolver then
				// falls back to the group or gallery.
				if ( value != this.imageAreaSize )
				{
					this.imageAreaSize = value;
					this.NotifyPropChange( PropertyIds.ImageAreaSize );
				}	
			}
		}

		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeImageAreaSize( )
		{ 
			return this.ImageAreaSize != GalleryToolItemSettings.DEFAULT_IMAGEAREASIZE;
		}

		/// <summary>
		/// Resets the ImageAreaSize to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageAreaSize( ) 
		{ 
			this.ImageAreaSize = GalleryToolItemSettings.DEFAULT_IMAGEAREASIZE;
		}

		#endregion //ImageAreaSize

		#region ImageHighlightAppearance
		/// <summary>
		/// Returns or sets the AppearanceBase of the item's image when the item is hot-tracked.  
		/// To set the overall appearance of the image area of the item when it is hot-tracked,
		/// use the item's HotTrackAppearance property.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_ImageHighlightAppearance")]
		public AppearanceBase ImageHighlightAppearance
		{
			get
			{
				if ( null == this.imageHighlightAppearanceHolder )
				{
					this.imageHighlightAppearanceHolder = new AppearanceHolder();
                    
					this.imageHighlightAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if ( null != toolbarsManager )
						this.imageHighlightAppearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return this.imageHighlightAppearanceHolder.Appearance;           
			}
			set
			{
				if ( !this.HasImageHighlightAppearance || value != this.imageHighlightAppearanceHolder.Appearance )
				{
					if ( null == this.imageHighlightAppearanceHolder )
					{
						this.imageHighlightAppearanceHolder = new AppearanceHolder();
                        
						this.imageHighlightAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.imageHighlightAppearanceHolder.Collection = toolbarsManager.Appearances;
					}


					this.imageHighlightAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.ImageHighlightAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageHighlightAppearance has been allocated
		/// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasImageHighlightAppearance
		{
			get
			{ 
				return this.imageHighlightAppearanceHolder != null &&
					  this.imageHighlightAppearanceHolder.HasAppearance;
			}
		}
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeImageHighlightAppearance( )
		{ 
			return this.HasImageHighlightAppearance && 
					this.imageHighlightAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ImageHighlightAppearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageHighlightAppearance( ) 
		{ 
			if ( this.HasImageHighlightAppearance )
            { 
                this.imageHighlightAppearanceHolder.Reset();

                NotifyPropChange( PropertyIds.ImageHighlightAppearance );
            }
		}

		#endregion //ImageHighlightAppearance

		#region ImagePadding
		/// <summary>
		/// Returns the padding around the item's image in pixels.  
		/// </summary>
		/// <value>
		/// An <see cref="Infragistics.Win.Margins"/> representing the ImagePadding.
		/// </value>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_ImagePadding")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Infragistics.Win.Margins ImagePadding
		{
			get
			{
				if ( null == this.imagePadding )
				{
					// The padding starts at zero on all sides and is hooked so that its edits are
					// forwarded as ImagePadding changes. The property has no setter, so callers
					// always edit this instance in place.
					this.imagePadding = new Infragistics.Win.Margins( 0,0,0,0, false );
					((SubObjectBase)this.imagePadding).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.imagePadding;
			}
		}
		        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeImagePadding( )
		{
			// This does not go through the getter, so checking never allocates the padding.
			return this.imagePadding != null && this.imagePadding.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ImagePadding to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImagePadding( ) 
		{ 
			// The padding is reset in place rather than released. Unlike the appearance resets, no
			// change is raised here, because any change arrives via the padding's own
			// notification.
			if ( this.imagePadding != null )
				this.imagePadding.Reset();

		}

		#endregion //ImagePadding

		#region PressedAppearance
		/// <summary>
		/// Returns or sets the AppearanceBase of the item when the item is in the pressed state.  
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_PressedAppearance")]
		public AppearanceBase PressedAppearance
		{
			get
			{
				if ( null == this.pressedAppearanceHolder )
				{
					this.pressedAppearanceHolder = new AppearanceHolder();
                    
					this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if ( null != toolbarsManager )
						this.pressedAppearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return this.pressedAppearanceHolder.Appearance;           
			}
			set
			{
				if ( !this.HasPressedAppearance || value != this.pressedAppearanceHolder.Appearance )
				{
					if ( null == this.pressedAppearanceHolder )
					{
						this.pressedAppearanceHolder = new AppearanceHolder();
					    
						this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						
						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.pressedAppearanceHolder.Collection = toolbarsManager.Appearances;
					}


					this.pressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.PressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the PressedAppearance has been allocated
		/// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasPressedAppearance
		{
			get
			{ 
				return this.pressedAppearanceHolder != null &&
					  this.pressedAppearanceHolder.HasAppearance;
			}
		}
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializePressedAppearance( )
		{ 
			return this.HasPressedAppearance && 
					this.pressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the PressedAppearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearance( ) 
		{ 
			if ( this.HasPressedAppearance )
            { 
                this.pressedAppearanceHolder.Reset();

                NotifyPropChange( PropertyIds.PressedAppearance );
            }
		}

		#endregion //PressedAppearance

		#region SelectedAppearance
		/// <summary>
		/// Returns or sets the default AppearanceBase of the item when the item is in the selected state.  
		/// This is the default appearance of selected items and to set attributes of the default appearance of 
		/// unselected items, use the item's Appearance property.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_SelectedAppearance")]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				if ( null == this.selectedAppearanceHolder )
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
                    
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    
					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if ( null != toolbarsManager )
						this.selectedAppearanceHolder.Collection = toolbarsManager.Appearances;
				}

				return this.selectedAppearanceHolder.Appearance;           
			}
			set
			{
				if ( !this.HasSelectedAppearance || value != this.selectedAppearanceHolder.Appearance )
				{
					if ( null == this.selectedAppearanceHolder )
					{
						this.selectedAppearanceHolder = new AppearanceHolder();
							
						this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
						if ( null != toolbarsManager )
							this.selectedAppearanceHolder.Collection = toolbarsManager.Appearances;
					}


					this.selectedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.SelectedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the SelectedAppearance has been allocated
		/// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasSelectedAppearance
		{
			get
			{ 
				return this.selectedAppearanceHolder != null &&
					   this.selectedAppearanceHolder.HasAppearance;
			}
		}
        
		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeSelectedAppearance() 
		{ 
			return this.HasSelectedAppearance && 
					this.selectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the SelectedAppearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSelectedAppearance( ) 
		{ 
			if ( this.HasSelectedAppearance )
            { 
                this.selectedAppearanceHolder.Reset();

                NotifyPropChange( PropertyIds.SelectedAppearance );
            }
		}

		#endregion //SelectedAppearance

		#region SelectionDisplayStyle

		/// <summary>
		/// Returns or sets the display style of the item's appearance when it is selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value used for an item is taken from the item's settings, then from the item settings of its group
		/// and lastly from the item settings of the gallery.</p>
		/// <p class="body">If it is set at none of these levels, HighlightEntireItem is used.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_SelectionDisplayStyle")]
		public SelectionDisplayStyle SelectionDisplayStyle
		{
			get
			{
				return this.selectionDisplayStyle;
			}
			set
			{
				if ( this.selectionDisplayStyle != value ) 
				{
					this.selectionDisplayStyle = value; 
					this.NotifyPropChange( PropertyIds.SelectionDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected internal bool ShouldSerializeSelectionDisplayStyle()
		{
			// Default means "inherit from group or gallery", not a style of its own.
			return (this.SelectionDisplayStyle != SelectionDisplayStyle.Default );
		}

		/// <summary>
		/// Resets the SelectionDisplayStyle to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSelectionDisplayStyle( ) 
		{ 
			this.SelectionDisplayStyle = SelectionDisplayStyle.Default;
		}

		#endregion //SelectionDisplayStyle
    
		#region TextPlacement
		
		/// <summary>
		/// Returns or sets the placement of the item's text relative to its image.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value used for an item is taken from the item's settings, then from the item settings of its group
		/// and lastly from the item settings of the gallery.</p>
		/// <p class="body">If it is set at none of these levels, ImageAndTextOnRight is used.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_GalleryToolItemSettings_P_TextPlacement")]
		public TextPlacement TextPlacement
		{
			get
			{
				return this.textPlacement;
			}
			set
			{
				if ( value != this.textPlacement )
				{
					this.textPlacement = value;
					this.NotifyPropChange( PropertyIds.TextPlacement );
				}	
			}
		}

		/// <summary>
		/// Returns true if values have changed from their defaults and need to be serialized.
		/// </summary>
		protected bool ShouldSerializeTextPlacement( )
		{ 
			// UseDefault means "inherit from group or gallery".
			return this.TextPlacement != TextPlacement.UseDefault;
		}

		/// <summary>
		/// Resets the TextPlacement to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTextPlacement( ) 
		{ 
			this.TextPlacement = TextPlacement.UseDefault;
		}

		#endregion //TextPlacement

		#endregion Public Properties

		#region Private Properties

		/// <summary>
		/// Returns null when the owner chain is incomplete: no owner, a group not in a gallery, an
		/// item not in a collection, or an unknown owner type. Callers must handle null.
		/// </summary>
		private UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if ( null == this.owner )
					return null;

				if ( this.owner is PopupGalleryTool )
					return ((PopupGalleryTool)this.owner).ToolbarsManager;
				else if ( this.owner is GalleryToolItemGroup )
				{
					PopupGalleryTool popupGallery = ((GalleryToolItemGroup)this.owner).GalleryTool;
					return null != popupGallery ? popupGallery.ToolbarsManager : null;
				}
				else if ( this.owner is GalleryToolItem )
				{
					// An item reaches the manager through its parent collection, not through its
					// group.
					GalleryToolItemCollection items  = ((GalleryToolItem)this.owner).ParentCollection;
					return null != items ? items.ToolbarsManager : null;
				}
                
				return null;
			}
		}

		#endregion //Private Properties

		#endregion //Properties
	}
}
