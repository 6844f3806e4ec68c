/*
 * Keeps twelve optional appearance slots for one tool, covering the normal, hot-tracked and
 * pressed states, each in a general, menu, toolbar and ribbon-group form, and each backed by its
 * own lazily created AppearanceHolder. A holder created by a property getter or setter subscribes
 * SubObjectPropChangeHandler and binds to the owning manager's Appearances collection, which it
 * reaches through toolPropsBase, then Tool, then ToolbarsManager. Setters and Reset methods raise
 * NotifyPropChange with the slot's property id, and OnSubObjectPropChanged maps changes that
 * bubble up from a holder back to that slot's id. GetObjectData writes only the slots whose
 * ShouldSerialize check passes, plus the tag. The deserialization constructor rebuilds holders
 * with no owner, collection or handler, so Initialize must run afterwards to attach them.
 * InitializeFrom copies cloned appearances from another instance while per-slot notifications are
 * suppressed.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ToolAppearances class contains all the different appearances that a tool can have.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ToolAppearances : SubObjectBase, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Only stores the owner; all twelve holders stay null until a property is read or written.
		/// The owner is the start of the chain that ToolbarsManager follows to find the shared
		/// Appearances collection.
		/// </summary>
		internal ToolAppearances( ToolPropsBase toolPropsBase )
		{
			this.toolPropsBase = toolPropsBase;
		}

		#region ISerializable Implementation

		/// <summary>
		/// Constructor used for deserialization.
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		protected ToolAppearances( SerializationInfo info, StreamingContext context )
		{
			// No owner exists when deserializing, so Tool and ToolbarsManager return null until
			// Initialize supplies one; holders restored below therefore cannot bind to a
			// collection here.
			this.toolPropsBase = null;

			// initialize
			//
			this.appearanceHolder = null;
			this.appearanceOnMenuHolder = null;
			this.appearanceOnToolbarHolder = null;

			this.hotTrackAppearanceHolder = null;
			this.hotTrackAppearanceOnMenuHolder = null;
			this.hotTrackAppearanceOnToolbarHolder = null;

			this.pressedAppearanceHolder = null;
			this.pressedAppearanceOnMenuHolder = null;
			this.pressedAppearanceOnToolbarHolder = null;

			// Left false so that setter calls made after deserialization raise their normal
			// property-change notifications.
			this.isInitializing = false;

			this.appearanceOnRibbonGroupHolder = null;

			this.hotTrackAppearanceOnRibbonGroupHolder = null;

			this.pressedAppearanceOnRibbonGroupHolder = null;

			// Each entry is matched by name; names not listed are ignored, and a name that appears
			// twice overwrites the earlier value. A slot with no entry keeps a null holder, and
			// its getter creates an empty one later on first access.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearance":						
						// Holders restored here get no SubObjectPropChanged subscription and no
						// Collection; Initialize adds both once an owner with a toolbars manager
						// is known. The entry names must match the strings that GetObjectData
						// writes exactly.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "AppearanceOnMenu":						
						this.appearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "AppearanceOnToolbar":						
						this.appearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "HotTrackAppearance":						
						// Hot-tracked slots use the same restore path, so they too remain unwired
						// until Initialize runs.
						this.hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "HotTrackAppearanceOnMenu":						
						this.hotTrackAppearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "HotTrackAppearanceOnToolbar":						
						this.hotTrackAppearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "PressedAppearance":						
						// Pressed slots are restored the same way; their change notifications only
						// start once Initialize subscribes the handler.
						this.pressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "PressedAppearanceOnMenu":						
						this.pressedAppearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "PressedAppearanceOnToolbar":						
						this.pressedAppearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "Tag":
						// The tag is delegated to the base-class helper, which pairs with the
						// SerializeTag call in GetObjectData.
						this.DeserializeTag( entry ); 
						break;
					case "AppearanceOnRibbonGroup":						
						// Streams without the ribbon-group names leave these three holders null,
						// so such data still loads and the slots come up empty.
						this.appearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "HotTrackAppearanceOnRibbonGroup":						
						this.hotTrackAppearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
					case "PressedAppearanceOnRibbonGroup":						
						this.pressedAppearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null);
						break;
				}
			}
		}

		/// <summary>
		/// Implementation of ISerializable.GetObjectData().
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// A slot is written only when its holder exists, holds an appearance and its own
			// ShouldSerialize agrees. Unset slots add no entry, which is why the constructor must
			// cope with any subset of names being absent.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty(info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAppearanceOnMenu() )
				Utils.SerializeProperty(info, "AppearanceOnMenu", this.appearanceOnMenuHolder );

			if ( this.ShouldSerializeAppearanceOnToolbar() )
				Utils.SerializeProperty(info, "AppearanceOnToolbar", this.appearanceOnToolbarHolder );

			if ( this.ShouldSerializeHotTrackAppearance() )
				Utils.SerializeProperty(info, "HotTrackAppearance", this.hotTrackAppearanceHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnMenu() )
				Utils.SerializeProperty(info, "HotTrackAppearanceOnMenu", this.hotTrackAppearanceOnMenuHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnToolbar() )
				Utils.SerializeProperty(info, "HotTrackAppearanceOnToolbar", this.hotTrackAppearanceOnToolbarHolder );

			if ( this.ShouldSerializePressedAppearance() )
				Utils.SerializeProperty(info, "PressedAppearance", this.pressedAppearanceHolder );

			if ( this.ShouldSerializePressedAppearanceOnMenu() )
				Utils.SerializeProperty(info, "PressedAppearanceOnMenu", this.pressedAppearanceOnMenuHolder );

			if ( this.ShouldSerializePressedAppearanceOnToolbar() )
				Utils.SerializeProperty(info, "PressedAppearanceOnToolbar", this.pressedAppearanceOnToolbarHolder );

			// The tag is always handed to SerializeTag; whether anything is written is that
			// helper's decision, not a ShouldSerialize check made here.
			this.SerializeTag( info );

			// The ribbon-group slots follow the tag in the written order; the reader does not
			// depend on order because it switches on names.
			if ( this.ShouldSerializeAppearanceOnRibbonGroup() )
				Utils.SerializeProperty(info, "AppearanceOnRibbonGroup", this.appearanceOnRibbonGroupHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnRibbonGroup() )
				Utils.SerializeProperty(info, "HotTrackAppearanceOnRibbonGroup", this.hotTrackAppearanceOnRibbonGroupHolder );

			if ( this.ShouldSerializePressedAppearanceOnRibbonGroup() )
				Utils.SerializeProperty(info, "PressedAppearanceOnRibbonGroup", this.pressedAppearanceOnRibbonGroupHolder );

		}

		#endregion // ISerializable Implementation

		#region base overrides
		
		#region OnSubObjectPropChanged
		/// <summary>
		/// Compares the change's Source by reference with each holder's RootAppearance in a fixed
		/// order: normal, hot-track, pressed, then the ribbon-group trio. The first match raises
		/// NotifyPropChange with that slot's id, wraps the incoming change, and returns. If two
		/// holders share one root appearance, only the earlier slot in this order is reported. The
		/// base implementation is not called, so a change that matches no holder produces no
		/// notification from this method.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Different AppearanceHolder instances may share the same instance
			// of an appearance, so changes to one holder could bubble up to others
			// without the necessary notification of the respective property change.
			if (this.HasAppearance)
			{
				// The HasAppearance guard above ensures the holder is non-null before
				// RootAppearance is read.
				if (this.appearanceHolder.RootAppearance == propChange.Source)
				{
					// Passing propChange along keeps the original change available to listeners,
					// inside the slot-level notification.
					NotifyPropChange(PropertyIds.Appearance, propChange);
					return;
				}
			}

			if (this.HasAppearanceOnMenu)
			{
				// Reached only when the change did not come from the general appearance; because
				// of the early returns, a later slot is checked only after every earlier one has
				// failed to match.
				if (this.appearanceOnMenuHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.AppearanceOnMenu, propChange);
					return;
				}
			}

			if (this.HasAppearanceOnToolbar)
			{
				if (this.appearanceOnToolbarHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.AppearanceOnToolbar, propChange);
					return;
				}
			}

			if (this.HasHotTrackAppearance)
			{
				// Hot-track slots are tested only after all three normal-state slots have failed
				// to match.
				if (this.hotTrackAppearanceHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.HotTrackAppearance, propChange);
					return;
				}
			}

			if (this.HasHotTrackAppearanceOnMenu)
			{
				if (this.hotTrackAppearanceOnMenuHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.HotTrackAppearanceOnMenu, propChange);
					return;
				}
			}

			if (this.HasHotTrackAppearanceOnToolbar)
			{
				if (this.hotTrackAppearanceOnToolbarHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.HotTrackAppearanceOnToolbar, propChange);
					return;
				}
			}

			if (this.HasPressedAppearance)
			{
				// Pressed-state slots come after the hot-track slots in the matching order.
				if (this.pressedAppearanceHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.PressedAppearance, propChange);
					return;
				}
			}

			if (this.HasPressedAppearanceOnMenu)
			{
				if (this.pressedAppearanceOnMenuHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.PressedAppearanceOnMenu, propChange);
					return;
				}
			}

			if (this.HasPressedAppearanceOnToolbar)
			{
				if (this.pressedAppearanceOnToolbarHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.PressedAppearanceOnToolbar, propChange);
					return;
				}
			}

			if (this.HasAppearanceOnRibbonGroup)
			{
				// The ribbon-group slots are tested last, so an appearance shared with any earlier
				// slot is reported under that earlier slot's id instead.
				if (this.appearanceOnRibbonGroupHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.AppearanceOnRibbonGroup, propChange);
					return;
				}
			}

			if (this.HasHotTrackAppearanceOnRibbonGroup)
			{
				if (this.hotTrackAppearanceOnRibbonGroupHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.HotTrackAppearanceOnRibbonGroup, propChange);
					return;
				}
			}

			if (this.HasPressedAppearanceOnRibbonGroup)
			{
				if (this.pressedAppearanceOnRibbonGroupHolder.RootAppearance == propChange.Source)
				{
					NotifyPropChange(PropertyIds.PressedAppearanceOnRibbonGroup, propChange);
					return;
				}
			}
		}
		#endregion //OnSubObjectPropChanged

		#region ToString
		/// <summary>
		/// Returns a string representation of the object, which is an empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The type name is not returned since it would only be confusing.
			return string.Empty;
		}
		#endregion //ToString

		#endregion //base overrides
		
		#region Properties

		#region Appearance 

		/// <summary>
		/// Returns or sets the custom appearance properties for the tool control.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_ToolAppearances_P_Appearance") ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]		
		public AppearanceBase Appearance 
		{
			// Reading the property has a side effect: a missing holder is created, subscribed to
			// the change handler and, when a manager is reachable, bound to its Appearances
			// collection before the value is returned.
			get 
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					// When the tool is not yet attached to a manager, Collection is left unset;
					// Initialize or SyncAppearances can assign it later.
					if (this.ToolbarsManager != null)
						this.appearanceHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.appearanceHolder.Appearance; 
			}

			set
			{
				// The assignment goes ahead when there is no holder, when the holder has no
				// appearance, or when value differs from the current one according to !=. For
				// example, setting appearance X twice: the first call stores X and notifies, and
				// the second finds HasAppearance true and value equal to X, so it does nothing and
				// raises no notification.
				if ( this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					// The setter creates its holder exactly as the getter does, so both paths end
					// up with the same subscription and collection binding.
					if (null == this.appearanceHolder)
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

						if (this.ToolbarsManager != null)
							this.appearanceHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.appearanceHolder.Appearance = value;

					// isInitializing is true only inside InitializeFrom, so a bulk copy stores
					// values without raising one notification per slot.
					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="Appearance"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get
			{
				// A holder created merely by reading Appearance does not make this true by itself;
				// the result depends on what the holder reports.
				return ( null != this.appearanceHolder && this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearance( )
		{
			// The && short-circuits, so the holder's own ShouldSerialize is only called when the
			// holder is known to be non-null.
			return HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance( )
		{
			// When no holder exists or it has no appearance, nothing is reset and no notification
			// is raised.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				// Notify using the property id so that all the tool instances get reset
				// rather than just the main tool.
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion // Appearance 

		#region AppearanceOnMenu 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a menu.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_AppearanceOnMenu")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase AppearanceOnMenu 
		{
			get 
			{
				// Same lazy creation as Appearance, but for the menu slot; the holder gets the
				// same handler, so its changes reach OnSubObjectPropChanged and are reported as
				// AppearanceOnMenu.
				if (null == this.appearanceOnMenuHolder)
				{
					this.appearanceOnMenuHolder = new AppearanceHolder();
					this.appearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.appearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.appearanceOnMenuHolder.Appearance;
			}

			set
			{
				// Re-assigning the appearance the menu slot already holds is skipped, so no
				// redundant AppearanceOnMenu notification is raised.
				if ( this.appearanceOnMenuHolder == null || !this.appearanceOnMenuHolder.HasAppearance || value != this.appearanceOnMenuHolder.Appearance )
				{
					if (null == this.appearanceOnMenuHolder)
					{
						this.appearanceOnMenuHolder = new AppearanceHolder();
						this.appearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.appearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
					}
					this.appearanceOnMenuHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.AppearanceOnMenu );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="AppearanceOnMenu"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearanceOnMenu
		{
			get
			{
				return ( null != this.appearanceOnMenuHolder && this.appearanceOnMenuHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnMenu( )
		{
			// Together with HasAppearanceOnMenu, this decides whether GetObjectData writes the
			// AppearanceOnMenu entry.
			return HasAppearanceOnMenu && this.appearanceOnMenuHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>AppearanceOnMenu</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearanceOnMenu( )
		{
			// A no-op on an empty menu slot; otherwise it resets the holder and then notifies, so
			// listeners see the reset state.
			if ( this.HasAppearanceOnMenu )
			{
				this.appearanceOnMenuHolder.Reset( );
				this.NotifyPropChange( PropertyIds.AppearanceOnMenu );
			}
		}

		#endregion // AppearanceOnMenu 

		#region AppearanceOnToolbar 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed within a toolbar.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_AppearanceOnToolbar")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase AppearanceOnToolbar 
		{
			get 
			{
				// Creates the toolbar-slot holder on first read, with the same handler and
				// collection wiring as the other slots.
				if (null == this.appearanceOnToolbarHolder)
				{
					this.appearanceOnToolbarHolder = new AppearanceHolder();
					this.appearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.appearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.appearanceOnToolbarHolder.Appearance;
			}
			set
			{
				// The same three-way test applies: a missing holder, an empty holder, or a
				// different value leads to storing and notifying.
				if ( this.appearanceOnToolbarHolder == null || !this.appearanceOnToolbarHolder.HasAppearance || value != this.appearanceOnToolbarHolder.Appearance )
				{
					if (null == this.appearanceOnToolbarHolder)
					{
						this.appearanceOnToolbarHolder = new AppearanceHolder();
						this.appearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.appearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
					}
					this.appearanceOnToolbarHolder.Appearance = value;
					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.AppearanceOnToolbar );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="AppearanceOnToolbar"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearanceOnToolbar
		{
			get
			{
				return ( null != this.appearanceOnToolbarHolder && this.appearanceOnToolbarHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnToolbar( )
		{
			return HasAppearanceOnToolbar && this.appearanceOnToolbarHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>AppearanceOnToolbar</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearanceOnToolbar( )
		{
			if ( this.HasAppearanceOnToolbar )
			{
				// The holder is reset before the notification so that handlers reading the slot
				// see the cleared state.
				this.appearanceOnToolbarHolder.Reset( );
				this.NotifyPropChange( PropertyIds.AppearanceOnToolbar );
			}
		}

		#endregion // AppearanceOnToolbar 

		#region HotTrackAppearance 

		/// <summary>
		/// Gets/sets the appearance of the tool when hot-tracked over. 
		/// </summary>
		/// <remarks>
		/// <para class="body">A tool will be hot-tracked if the mouse is placed over it or by using tabbing to arrow
		/// over the different tools available on the <see cref="ToolbarBase"/> or <see cref="PopupMenuTool"/>.</para>
		/// </remarks>
		[LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase HotTrackAppearance 
		{
			get 
			{
				// The hot-track slot is created lazily like the others; reading it in a property
				// grid is enough to allocate its holder.
				if (null == this.hotTrackAppearanceHolder)
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder();
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.hotTrackAppearanceHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.hotTrackAppearanceHolder.Appearance;
			}

			set
			{
				// Hot-track changes notify with PropertyIds.HotTrackAppearance unless
				// InitializeFrom is copying.
				if ( this.hotTrackAppearanceHolder == null || !this.hotTrackAppearanceHolder.HasAppearance || value != this.hotTrackAppearanceHolder.Appearance )
				{
					if (null == this.hotTrackAppearanceHolder)
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder();
						this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.hotTrackAppearanceHolder.Collection = this.ToolbarsManager.Appearances; 
					}
						
					this.hotTrackAppearanceHolder.Appearance = value;

					if ( isInitializing == false )
						this.NotifyPropChange( PropertyIds.HotTrackAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="HotTrackAppearance"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackAppearance
		{
			get
			{
				return ( null != this.hotTrackAppearanceHolder && this.hotTrackAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearance( )
		{
			return HasHotTrackAppearance && this.hotTrackAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>HotTrackAppearance</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackAppearance( )
		{
			// Resetting the hot-track slot is a no-op unless an appearance is present.
			if ( this.HasHotTrackAppearance )
			{
				this.hotTrackAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackAppearance );
			}
		}

		#endregion // HotTrackAppearance 

		#region HotTrackAppearanceOnMenu 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a menu and hot-tracked over.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearanceOnMenu")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase HotTrackAppearanceOnMenu 
		{
			get 
			{
				// The menu variant of hot-tracking gets its own holder, independent of both
				// HotTrackAppearance and AppearanceOnMenu.
				if (null == this.hotTrackAppearanceOnMenuHolder)
				{
					this.hotTrackAppearanceOnMenuHolder = new AppearanceHolder();
					this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.hotTrackAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.hotTrackAppearanceOnMenuHolder.Appearance;
			}

			set
			{
				// Storing the same appearance again is skipped, as with every other slot.
				if ( this.hotTrackAppearanceOnMenuHolder == null || !this.hotTrackAppearanceOnMenuHolder.HasAppearance || value != this.hotTrackAppearanceOnMenuHolder.Appearance )
				{
					if (null == this.hotTrackAppearanceOnMenuHolder)
					{
						this.hotTrackAppearanceOnMenuHolder = new AppearanceHolder();
						this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.hotTrackAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.hotTrackAppearanceOnMenuHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnMenu );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="HotTrackAppearanceOnMenu"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackAppearanceOnMenu
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnMenuHolder && this.hotTrackAppearanceOnMenuHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnMenu( )
		{
			return HasHotTrackAppearanceOnMenu && this.hotTrackAppearanceOnMenuHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>HotTrackAppearanceOnMenu</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackAppearanceOnMenu( )
		{
			if ( this.HasHotTrackAppearanceOnMenu )
			{
				this.hotTrackAppearanceOnMenuHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnMenu );
			}
		}

		#endregion // HotTrackAppearanceOnMenu 

		#region HotTrackAppearanceOnToolbar 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed within a toolbar and hot-tracked over.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearanceOnToolbar")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase HotTrackAppearanceOnToolbar 
		{
			get 
			{
				// The toolbar hot-track holder is bound to the manager's collection only when the
				// manager can be reached at the time of creation.
				if (null == this.hotTrackAppearanceOnToolbarHolder)
				{
					this.hotTrackAppearanceOnToolbarHolder = new AppearanceHolder();
					this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.hotTrackAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.hotTrackAppearanceOnToolbarHolder.Appearance;
			}
			set
			{
				// This follows the same store-then-notify order as the other setters; the
				// notification is suppressed only during InitializeFrom.
				if ( this.hotTrackAppearanceOnToolbarHolder == null || !this.hotTrackAppearanceOnToolbarHolder.HasAppearance || value != this.hotTrackAppearanceOnToolbarHolder.Appearance )
				{
					if (null == this.hotTrackAppearanceOnToolbarHolder)
					{
						this.hotTrackAppearanceOnToolbarHolder = new AppearanceHolder();
						this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.hotTrackAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.hotTrackAppearanceOnToolbarHolder.Appearance = value;
					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnToolbar );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="HotTrackAppearanceOnToolbar"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackAppearanceOnToolbar
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnToolbarHolder && this.hotTrackAppearanceOnToolbarHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnToolbar( )
		{
			return HasHotTrackAppearanceOnToolbar && this.hotTrackAppearanceOnToolbarHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>HotTrackAppearanceOnToolbar</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackAppearanceOnToolbar( )
		{
			if ( this.HasHotTrackAppearanceOnToolbar )
			{
				this.hotTrackAppearanceOnToolbarHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnToolbar );
			}
		}

		#endregion // HotTrackAppearanceOnToolbar 

		#region PressedAppearance

		/// <summary>
		/// Gets/sets the appearance of the tool when pressed.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase PressedAppearance 
		{
			get 
			{
				// The pressed-state holder is created lazily with the standard wiring.
				if (null == this.pressedAppearanceHolder)
				{
					this.pressedAppearanceHolder = new AppearanceHolder();
					this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.pressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.pressedAppearanceHolder.Appearance;
			}

			set
			{
				// A different or first value is stored and PressedAppearance is notified; a
				// repeated value is ignored.
				if ( this.pressedAppearanceHolder == null || !this.pressedAppearanceHolder.HasAppearance || value != this.pressedAppearanceHolder.Appearance )
				{
					if (null == this.pressedAppearanceHolder)
					{
						this.pressedAppearanceHolder = new AppearanceHolder();
						this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.pressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances; 
					}
						
					this.pressedAppearanceHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.PressedAppearance );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="PressedAppearance"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearance
		{
			get
			{
				return ( null != this.pressedAppearanceHolder && this.pressedAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializePressedAppearance( )
		{
			return HasPressedAppearance && this.pressedAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>PressedAppearance</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearance( )
		{
			// Only a slot that has an appearance is reset and notified.
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.PressedAppearance );
			}
		}

		#endregion // PressedAppearance

		#region PressedAppearanceOnMenu 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a menu and pressed.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_PressedAppearanceOnMenu")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase PressedAppearanceOnMenu 
		{
			get 
			{
				// The menu pressed slot has its own holder, separate from PressedAppearance.
				if (null == this.pressedAppearanceOnMenuHolder)
				{
					this.pressedAppearanceOnMenuHolder = new AppearanceHolder();
					this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.pressedAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.pressedAppearanceOnMenuHolder.Appearance;
			}

			set
			{
				// The same guard applies: a missing holder, an empty holder, or a changed value.
				if ( this.pressedAppearanceOnMenuHolder == null || !this.pressedAppearanceOnMenuHolder.HasAppearance || value != this.pressedAppearanceOnMenuHolder.Appearance )
				{
					if (null == this.pressedAppearanceOnMenuHolder)
					{
						this.pressedAppearanceOnMenuHolder = new AppearanceHolder();
						this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.pressedAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances; 
					}
						
					this.pressedAppearanceOnMenuHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.PressedAppearanceOnMenu );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="PressedAppearanceOnMenu"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearanceOnMenu
		{
			get
			{
				return ( null != this.pressedAppearanceOnMenuHolder && this.pressedAppearanceOnMenuHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnMenu( )
		{
			return HasPressedAppearanceOnMenu && this.pressedAppearanceOnMenuHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>PressedAppearanceOnMenu</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearanceOnMenu( )
		{
			if ( this.HasPressedAppearanceOnMenu )
			{
				this.pressedAppearanceOnMenuHolder.Reset( );
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnMenu );
			}
		}

		#endregion // PressedAppearanceOnMenu 

		#region PressedAppearanceOnToolbar 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed within a toolbar and pressed.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_PressedAppearanceOnToolbar")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase PressedAppearanceOnToolbar 
		{
			get 
			{
				// The toolbar pressed holder gets the same lazy creation, subscription and
				// collection binding.
				if (null == this.pressedAppearanceOnToolbarHolder)
				{
					this.pressedAppearanceOnToolbarHolder = new AppearanceHolder();
					this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.pressedAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.pressedAppearanceOnToolbarHolder.Appearance;
			}
			set
			{
				// The value is stored through the holder; the notification is skipped only while
				// InitializeFrom runs.
				if ( this.pressedAppearanceOnToolbarHolder == null || !this.pressedAppearanceOnToolbarHolder.HasAppearance || value != this.pressedAppearanceOnToolbarHolder.Appearance )
				{
					if (null == this.pressedAppearanceOnToolbarHolder)
					{
						this.pressedAppearanceOnToolbarHolder = new AppearanceHolder();
						this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.pressedAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.pressedAppearanceOnToolbarHolder.Appearance = value;
					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.PressedAppearanceOnToolbar );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="PressedAppearanceOnToolbar"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearanceOnToolbar
		{
			get
			{
				return ( null != this.pressedAppearanceOnToolbarHolder && this.pressedAppearanceOnToolbarHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnToolbar( )
		{
			return HasPressedAppearanceOnToolbar && this.pressedAppearanceOnToolbarHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>PressedAppearanceOnToolbar</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearanceOnToolbar( )
		{
			if ( this.HasPressedAppearanceOnToolbar )
			{
				this.pressedAppearanceOnToolbarHolder.Reset( );
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnToolbar );
			}
		}

		#endregion // PressedAppearanceOnToolbar 
		
		#region AppearanceOnRibbonGroup

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a RibbonGroup.
		/// </summary>
		[LocalizedDescription("LD_ToolAppearances_P_AppearanceOnRibbonGroup")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase AppearanceOnRibbonGroup 
		{
			get 
			{
				// The ribbon-group slot is created lazily like the original nine slots and wired
				// the same way.
				if (null == this.appearanceOnRibbonGroupHolder)
				{
					this.appearanceOnRibbonGroupHolder = new AppearanceHolder();
					this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.appearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.appearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				// A changed value is stored and AppearanceOnRibbonGroup is notified unless a copy
				// is in progress.
				if ( this.appearanceOnRibbonGroupHolder == null || !this.appearanceOnRibbonGroupHolder.HasAppearance || value != this.appearanceOnRibbonGroupHolder.Appearance )
				{
					if (null == this.appearanceOnRibbonGroupHolder)
					{
						this.appearanceOnRibbonGroupHolder = new AppearanceHolder();
						this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.appearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.appearanceOnRibbonGroupHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.AppearanceOnRibbonGroup );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="AppearanceOnRibbonGroup"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.appearanceOnRibbonGroupHolder && this.appearanceOnRibbonGroupHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnRibbonGroup( )
		{
			return HasAppearanceOnRibbonGroup && this.appearanceOnRibbonGroupHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>AppearanceOnRibbonGroup</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearanceOnRibbonGroup( )
		{
			// An empty ribbon-group slot is left alone with no notification.
			if ( this.HasAppearanceOnRibbonGroup )
			{
				this.appearanceOnRibbonGroupHolder.Reset( );
				this.NotifyPropChange( PropertyIds.AppearanceOnRibbonGroup );
			}
		}

		#endregion // AppearanceOnRibbonGroup 

		#region HotTrackAppearanceOnRibbonGroup

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a Ribbon Group and hot-tracked over.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearanceOnRibbonGroup")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase HotTrackAppearanceOnRibbonGroup 
		{
			get 
			{
				// The hot-track ribbon-group holder is allocated on first read with the standard
				// wiring.
				if (null == this.hotTrackAppearanceOnRibbonGroupHolder)
				{
					this.hotTrackAppearanceOnRibbonGroupHolder = new AppearanceHolder();
					this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.hotTrackAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.hotTrackAppearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				// Assigning the held appearance again is a no-op.
				if ( this.hotTrackAppearanceOnRibbonGroupHolder == null || !this.hotTrackAppearanceOnRibbonGroupHolder.HasAppearance || value != this.hotTrackAppearanceOnRibbonGroupHolder.Appearance )
				{
					if (null == this.hotTrackAppearanceOnRibbonGroupHolder)
					{
						this.hotTrackAppearanceOnRibbonGroupHolder = new AppearanceHolder();
						this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.hotTrackAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.hotTrackAppearanceOnRibbonGroupHolder.Appearance = value;

					if ( isInitializing == false )
						this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnRibbonGroup );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="HotTrackAppearanceOnRibbonGroup"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnRibbonGroupHolder && this.hotTrackAppearanceOnRibbonGroupHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnRibbonGroup( )
		{
			return HasHotTrackAppearanceOnRibbonGroup && this.hotTrackAppearanceOnRibbonGroupHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>HotTrackAppearanceOnRibbonGroup</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackAppearanceOnRibbonGroup( )
		{
			if ( this.HasHotTrackAppearanceOnRibbonGroup )
			{
				this.hotTrackAppearanceOnRibbonGroupHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnRibbonGroup );
			}
		}

		#endregion // HotTrackAppearanceOnRibbonGroup 

		#region PressedAppearanceOnRibbonGroup 

		/// <summary>
		/// Gets/sets the appearance of the tool when displayed on a Ribbon Group and pressed.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolAppearances_P_PressedAppearanceOnRibbonGroup")]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content ) ]
		public AppearanceBase PressedAppearanceOnRibbonGroup 
		{
			get 
			{
				// The pressed ribbon-group holder is allocated on first read.
				if (null == this.pressedAppearanceOnRibbonGroupHolder)
				{
					this.pressedAppearanceOnRibbonGroupHolder = new AppearanceHolder();
					this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if (this.ToolbarsManager != null)
						this.pressedAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
				}

				return this.pressedAppearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				// The value is stored and PressedAppearanceOnRibbonGroup is notified, subject to
				// the same guard and isInitializing check.
				if ( this.pressedAppearanceOnRibbonGroupHolder == null || !this.pressedAppearanceOnRibbonGroupHolder.HasAppearance || value != this.pressedAppearanceOnRibbonGroupHolder.Appearance )
				{
					if (null == this.pressedAppearanceOnRibbonGroupHolder)
					{
						this.pressedAppearanceOnRibbonGroupHolder = new AppearanceHolder();
						this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if (this.ToolbarsManager != null)
							this.pressedAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances; 
					}

					this.pressedAppearanceOnRibbonGroupHolder.Appearance = value;

					if ( isInitializing == false )
					    this.NotifyPropChange( PropertyIds.PressedAppearanceOnRibbonGroup );
				}

			}
		}

		/// <summary>
		/// Indicates if <see cref="PressedAppearanceOnRibbonGroup"/> has been set for the current object. (Read Only)
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.pressedAppearanceOnRibbonGroupHolder && this.pressedAppearanceOnRibbonGroupHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Used by the designer to determine if the object should be persisted.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnRibbonGroup( )
		{
			return HasPressedAppearanceOnRibbonGroup && this.pressedAppearanceOnRibbonGroupHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <b>PressedAppearanceOnRibbonGroup</b> to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearanceOnRibbonGroup( )
		{
			if ( this.HasPressedAppearanceOnRibbonGroup )
			{
				// The holder is reset, then the slot is notified; nothing happens when the slot is
				// empty.
				this.pressedAppearanceOnRibbonGroupHolder.Reset( );
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnRibbonGroup );
			}
		}

		#endregion // PressedAppearanceOnRibbonGroup 

		#endregion // Properties

		#region __PrivateMembers

		/// <summary>
		/// Returns null while there is no owner, for example after deserialization and before
		/// Initialize.
		/// </summary>
		internal ToolBase	Tool
		{
			get
			{
				return toolPropsBase != null ? toolPropsBase.Tool : null;
			}
		}

		/// <summary>
		/// The chain is resolved on every access rather than cached, so a tool that joins a manager
		/// later is picked up by the next holder creation or by Initialize.
		/// </summary>
		internal UltraToolbarsManager	ToolbarsManager
		{
			get
			{
				ToolBase tool;

				// Null if either the owner's tool or that tool's manager is missing; callers check
				// for null before using Appearances.
				return (( tool = this.Tool ) != null ) ? tool.ToolbarsManager : null;
			}
		}                        

		/// <summary>
		/// Resets all appearance properties to their default values.
		/// </summary>
		public virtual void Reset( )
		{
			// Each ResetX checks its own slot, so only the slots that held an appearance raise a
			// notification; the tag is reset between the pressed slots and the ribbon-group slots.
			this.ResetAppearance( );
			this.ResetAppearanceOnMenu( );
			this.ResetAppearanceOnToolbar( );

			this.ResetHotTrackAppearance( );
			this.ResetHotTrackAppearanceOnMenu( );
			this.ResetHotTrackAppearanceOnToolbar( );

			this.ResetPressedAppearance( );
			this.ResetPressedAppearanceOnMenu( );
			this.ResetPressedAppearanceOnToolbar( );

			this.ResetTag();

			this.ResetAppearanceOnRibbonGroup();
			this.ResetHotTrackAppearanceOnRibbonGroup();
			this.ResetPressedAppearanceOnRibbonGroup();
		}

		/// <summary>
		/// Indicates if any of the properties have been set to a non-default value, and hence need to be persisted.
		/// </summary>
		/// <returns>A boolean indicating if any inheritable properties of this class need to be persisted.</returns>
		// make it protected and internal, so we can access it from the ToolBase subclasses
		protected internal virtual bool ShouldSerialize()
		{
			// The || chain stops at the first slot that needs persisting, so later slots and the
			// tag are not evaluated once one returns true.
			return this.ShouldSerializeAppearance()										||
					this.ShouldSerializeAppearanceOnMenu()									||
					this.ShouldSerializeAppearanceOnToolbar()								||
					this.ShouldSerializeHotTrackAppearance()								||
					this.ShouldSerializeHotTrackAppearanceOnMenu()							||
					this.ShouldSerializeHotTrackAppearanceOnToolbar()						||
					this.ShouldSerializePressedAppearance()									||
					this.ShouldSerializePressedAppearanceOnMenu()							||
					this.ShouldSerializePressedAppearanceOnToolbar()						||
					this.ShouldSerializeAppearanceOnRibbonGroup()							||
					this.ShouldSerializeHotTrackAppearanceOnRibbonGroup()					||
					this.ShouldSerializePressedAppearanceOnRibbonGroup()					||

					this.ShouldSerializeTag();
		}		

		
		/// <summary>
		/// Initialize's the object's tool
		/// </summary>
		/// <param name="toolPropsBase">The PropsBase instance</param>
        internal void Initialize(ToolPropsBase toolPropsBase)
		{
			// The owner is assigned first because ToolbarsManager, used just below, resolves
			// through it.
			this.toolPropsBase = toolPropsBase;
			
			//ensure all the objects collections are set:
			if (this.ToolbarsManager != null)
			{
				// Only holders that already exist are bound and subscribed; holders created later
				// by getters or setters wire themselves. If no manager is reachable, this method
				// changes nothing beyond the owner.
				if (this.appearanceHolder != null) 
				{
					this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;
					// This is how holders restored by the deserialization constructor start
					// forwarding their changes to OnSubObjectPropChanged.
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.appearanceOnMenuHolder != null) 
				{
					this.appearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.appearanceOnToolbarHolder != null) 
				{
					this.appearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.hotTrackAppearanceHolder != null) 
				{
					this.hotTrackAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.hotTrackAppearanceOnMenuHolder != null) 
				{
					this.hotTrackAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.hotTrackAppearanceOnToolbarHolder != null) 
				{
					this.hotTrackAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.pressedAppearanceHolder != null) 
				{
					this.pressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.pressedAppearanceOnMenuHolder != null) 
				{
					this.pressedAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.pressedAppearanceOnToolbarHolder != null) 
				{
					this.pressedAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				// The ribbon-group holders are wired the same way as the original nine.
				if (this.appearanceOnRibbonGroupHolder != null) 
				{
					this.appearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.hotTrackAppearanceOnRibbonGroupHolder != null) 
				{
					this.hotTrackAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.pressedAppearanceOnRibbonGroupHolder != null) 
				{
					this.pressedAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion //__PrivateMembers
		
		#region __Methods

		/// <summary>
		/// True only for the duration of InitializeFrom; every setter checks it before notifying.
		/// </summary>
		private bool isInitializing = false;

		/// <summary>
		/// Copies each slot that the source has set by assigning the result of Clone() rather than
		/// the source's own object. Slots the source lacks are left as they are in this instance,
		/// not reset, and the tag is not copied. The setters still create holders and bind
		/// collections as usual.
		/// </summary>
		internal void InitializeFrom( ToolAppearances source )
		{
			isInitializing = true;
			// The finally block clears the flag even if a Clone or a setter throws, so later
			// setters notify again.
			try
			{
				// Has* is checked first so that reading the source's property does not create an
				// empty holder on the source for an unset slot.
				if(source.HasAppearance)
					this.Appearance = (AppearanceBase)source.Appearance.Clone();

				if(source.HasAppearanceOnMenu)
					this.AppearanceOnMenu = (AppearanceBase)source.AppearanceOnMenu.Clone();

				if(source.HasAppearanceOnToolbar)
					this.AppearanceOnToolbar = (AppearanceBase)source.AppearanceOnToolbar.Clone();

				if(source.HasHotTrackAppearance)
					this.HotTrackAppearance = (AppearanceBase)source.HotTrackAppearance.Clone();

				if(source.HasHotTrackAppearanceOnMenu)
					this.HotTrackAppearanceOnMenu = (AppearanceBase)source.HotTrackAppearanceOnMenu.Clone();

				if(source.HasHotTrackAppearanceOnToolbar)
					this.HotTrackAppearanceOnToolbar = (AppearanceBase)source.HotTrackAppearanceOnToolbar.Clone();

				if(source.HasPressedAppearance)
					this.PressedAppearance = (AppearanceBase)source.PressedAppearance.Clone();

				if(source.HasPressedAppearanceOnMenu)
					this.PressedAppearanceOnMenu = (AppearanceBase)source.PressedAppearanceOnMenu.Clone();

				if(source.HasPressedAppearanceOnToolbar)
					this.PressedAppearanceOnToolbar = (AppearanceBase)source.PressedAppearanceOnToolbar.Clone();

				if(source.HasAppearanceOnRibbonGroup)
					this.AppearanceOnRibbonGroup = (AppearanceBase)source.AppearanceOnRibbonGroup.Clone();

				if(source.HasHotTrackAppearanceOnRibbonGroup)
					this.HotTrackAppearanceOnRibbonGroup = (AppearanceBase)source.HotTrackAppearanceOnRibbonGroup.Clone();

				if(source.HasPressedAppearanceOnRibbonGroup)
					this.PressedAppearanceOnRibbonGroup = (AppearanceBase)source.PressedAppearanceOnRibbonGroup.Clone();
			
			}
			finally
			{
				isInitializing = false;
			}
		}
		

		/// <summary>
		/// Points every existing holder at the given collection; holders that are null are skipped
		/// and none are created or subscribed. The slots are visited grouped by state rather than
		/// in declaration order, which has no effect because each assignment is independent.
		/// </summary>
		internal void SyncAppearances( Infragistics.Win.AppearancesCollection appearances )
		{
			if ( null != this.appearanceHolder )
				this.appearanceHolder.Collection = appearances;

			if ( null != this.appearanceOnMenuHolder )
				this.appearanceOnMenuHolder.Collection = appearances;

			if ( null != this.appearanceOnToolbarHolder )
				this.appearanceOnToolbarHolder.Collection = appearances;

			if ( null != this.appearanceOnRibbonGroupHolder )
				this.appearanceOnRibbonGroupHolder.Collection = appearances;

			if ( null != this.hotTrackAppearanceHolder )
				this.hotTrackAppearanceHolder.Collection = appearances;

			if ( null != this.hotTrackAppearanceOnMenuHolder )
				this.hotTrackAppearanceOnMenuHolder.Collection = appearances;

			if ( null != this.hotTrackAppearanceOnToolbarHolder )
				this.hotTrackAppearanceOnToolbarHolder.Collection = appearances;

			if ( null != this.hotTrackAppearanceOnRibbonGroupHolder )
				this.hotTrackAppearanceOnRibbonGroupHolder.Collection = appearances;

			if ( null != this.pressedAppearanceHolder )
				this.pressedAppearanceHolder.Collection = appearances;

			if ( null != this.pressedAppearanceOnMenuHolder )
				this.pressedAppearanceOnMenuHolder.Collection = appearances;

			if ( null != this.pressedAppearanceOnToolbarHolder )
				this.pressedAppearanceOnToolbarHolder.Collection = appearances;

			if ( null != this.pressedAppearanceOnRibbonGroupHolder )
				this.pressedAppearanceOnRibbonGroupHolder.Collection = appearances;
		}

		#endregion //__Methods

		#region __PrivateVars

		/// <summary>
		/// The owner link; it is null after deserialization until Initialize is called, and while
		/// it is null, Tool and ToolbarsManager are null too.
		/// </summary>
		private ToolPropsBase	toolPropsBase
			= null;

		
		/// <summary>
		/// One holder per slot; null means the slot has never been read, written or deserialized.
		/// </summary>
		private AppearanceHolder	appearanceHolder				= null;
		private AppearanceHolder	appearanceOnMenuHolder			= null;
		private AppearanceHolder	appearanceOnToolbarHolder		= null;
		private AppearanceHolder	hotTrackAppearanceHolder		= null;
		private AppearanceHolder	hotTrackAppearanceOnMenuHolder	= null;
		private AppearanceHolder	hotTrackAppearanceOnToolbarHolder = null;
		private AppearanceHolder	pressedAppearanceHolder			= null;
		private AppearanceHolder	pressedAppearanceOnMenuHolder	= null;
		private AppearanceHolder	pressedAppearanceOnToolbarHolder = null;

		/// <summary>
		/// The ribbon-group holders follow the same null-until-used rule.
		/// </summary>
		private AppearanceHolder	appearanceOnRibbonGroupHolder	= null;
		private AppearanceHolder	hotTrackAppearanceOnRibbonGroupHolder = null;
		private AppearanceHolder	pressedAppearanceOnRibbonGroupHolder = null;
		
		#endregion //__PrivateVars

	}
}
