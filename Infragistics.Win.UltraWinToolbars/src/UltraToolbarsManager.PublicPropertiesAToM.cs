using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
		IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider,
		IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region Public Properties

		#region Appearances

		/// <summary>
		/// Indicates whether to serialize the Appearances property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAppearances( )
		{
			// A null collection and an empty collection are both left out of the serialized code.
			if ( null != this.appearances &&
				this.appearances.Count > 0 )
				return true;

			return false;
		}

		/// <summary>
		/// Resets the Appearances property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetAppearances( )
		{
			if ( null != this.appearances )
			{
				// The handler is detached before the collection is dropped, so the discarded
				// collection no longer reaches this manager. No property change notification is
				// raised here.
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
			}
		}

		#endregion // Appearances

		#region AutoGenerateKeyTips

		/// <summary>
		/// Indicates whether KeyTips are generated automatically for the tools.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_P_AutoGenerateKeyTips") ]
		[ Infragistics.Shared.LocalizedCategory( "LC_Behavior" ) ]
		public bool AutoGenerateKeyTips
		{
			get
			{
				return this.autoGenerateKeyTips;
			}
			set
			{
				if ( this.autoGenerateKeyTips != value )
				{
					this.autoGenerateKeyTips = value;

					this.NotifyPropChange( PropertyIds.AutoGenerateKeyTips );
				}
			}
		}

		/// <summary>
		/// Indicates whether to serialize the AutoGenerateKeyTips property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAutoGenerateKeyTips( )
		{
			// The default is true, so only false is written by the designer. Reset must use the
			// same default.
			return this.autoGenerateKeyTips != true;
		}

		/// <summary>
		/// Resets the AutoGenerateKeyTips property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAutoGenerateKeyTips( )
		{
			this.AutoGenerateKeyTips = true;
		}

		/// <summary>
		/// Indicates whether to display the KeyTips.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool AutoGenerateKeyTipsResolved
		{
			// Office2007 resolution overrides the property, so key tips are generated even when
			// AutoGenerateKeyTips is false.
			get
			{
				// If the user has not overridded the mode, then use Office2007 mode.
				//
				if ( this.EnforceOffice2007Resolution )
					return true;

				return this.AutoGenerateKeyTips;
			}
		}

		#endregion // AutoGenerateKeyTips

		#region DesignerFlags

		/// <summary>
		/// Flags used by the designer.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		public int DesignerFlags
		{
			get
			{
				return this.designerFlags;
			}
			set
			{
				// Stored as given, without any notification or validation.
				this.designerFlags = value;
			}
		}

		#endregion // DesignerFlags

		#region DockAreaAppearance

		/// <summary>
		/// Indicates whether to serialize the HorizontalToolbarGrabHandleAppearance property.
		/// </summary>
		protected bool ShouldSerializeHorizontalToolbarGrabHandleAppearance( )
		{
			// HasHorizontalToolbarGrabHandleAppearance is checked first, so the holder is never
			// created just to decide serialization, and a null holder is never dereferenced.
			return this.HasHorizontalToolbarGrabHandleAppearance &&
				this.horizontalToolbarGrabHandleAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the HorizontalToolbarGrabHandleAppearance property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHorizontalToolbarGrabHandleAppearance( )
		{
			if ( this.HasHorizontalToolbarGrabHandleAppearance )
			{
				this.horizontalToolbarGrabHandleAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleAppearance );
			}
		}

		/// <summary>
		/// Appearance of the dock areas.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_DockAreaAppearance") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public AppearanceBase DockAreaAppearance
		{
			get
			{
				// Reading the property creates the holder, subscribes to its changes and attaches
				// it to Appearances. HasDockAreaAppearance and ShouldSerializeDockAreaAppearance
				// check the field instead, so serialization does not create holders.
				if ( null == this.dockAreaAppearanceHolder )
				{
					this.dockAreaAppearanceHolder = new AppearanceHolder( );
					this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.dockAreaAppearanceHolder.Collection = this.Appearances;
				}

				return this.dockAreaAppearanceHolder.Appearance;
			}
			set
			{
				// The holder is assigned when it is missing, when it is empty, or when the value
				// differs. Assigning the same appearance to an empty holder therefore still stores
				// it and raises a notification.
				if ( null == this.dockAreaAppearanceHolder ||
					!this.dockAreaAppearanceHolder.HasAppearance ||
					value != this.dockAreaAppearanceHolder.Appearance )
				{
					if ( null == this.dockAreaAppearanceHolder )
					{
						this.dockAreaAppearanceHolder = new AppearanceHolder( );
						this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.dockAreaAppearanceHolder.Collection = this.Appearances;
					}

					this.dockAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.DockAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Used for serialization. Returns true if the dock area has an appearance object.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasDockAreaAppearance
		{
			get
			{
				return null != this.dockAreaAppearanceHolder && 
					this.dockAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates whether to serialize the DockAreaAppearance property.
		/// </summary>
		protected bool ShouldSerializeDockAreaAppearance( )
		{
			return this.HasDockAreaAppearance &&
				this.dockAreaAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the DockAreaAppearance property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDockAreaAppearance( )
		{
			if ( this.HasDockAreaAppearance )
			{
				this.dockAreaAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.DockAreaAppearance );
			}
		}
		#endregion		// DockAreaAppearance

		#region DockAreaVerticalAppearance

		/// <summary>
		/// Appearance of the vertical dock areas.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_DockAreaVerticalAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase DockAreaVerticalAppearance
		{
			get
			{
				if ( null == this.dockAreaVerticalAppearanceHolder )
				{
					this.dockAreaVerticalAppearanceHolder = new AppearanceHolder( );
					this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.dockAreaVerticalAppearanceHolder.Collection = this.Appearances;
				}

				return this.dockAreaVerticalAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.dockAreaVerticalAppearanceHolder ||
					!this.dockAreaVerticalAppearanceHolder.HasAppearance ||
					value != this.dockAreaVerticalAppearanceHolder.Appearance )
				{
					if ( null == this.dockAreaVerticalAppearanceHolder )
					{
						this.dockAreaVerticalAppearanceHolder = new AppearanceHolder( );
						this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.dockAreaVerticalAppearanceHolder.Collection = this.Appearances;
					}

					this.dockAreaVerticalAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.DockAreaVerticalAppearance );
				}
			}
		}

		/// <summary>
		/// Used for serialization. Returns true if the vertical dock area has an appearance object.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasDockAreaVerticalAppearance
		{
			get
			{
				return null != this.dockAreaVerticalAppearanceHolder && 
					this.dockAreaVerticalAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates whether to serialize the DockAreaVerticalAppearance property.
		/// </summary>
		protected bool ShouldSerializeDockAreaVerticalAppearance( )
		{
			return this.HasDockAreaVerticalAppearance &&
				this.dockAreaVerticalAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the DockAreaVerticalAppearance property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDockAreaVerticalAppearance( )
		{
			if ( this.HasDockAreaVerticalAppearance )
			{
				this.dockAreaVerticalAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.DockAreaVerticalAppearance );
			}
		}
		#endregion		// DockAreaVerticalAppearance

		#region DockWithinContainer

		/// <summary>
		/// Controls the location where the toolbars will automatically dock.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_DockWithinContainer") ]
		[ TypeConverter( typeof( Infragistics.Win.UltraWinToolbars.Design.DockWithinContainerConverter ) ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public Control DockWithinContainer
		{
			get
			{
				return this.dockWithinContainer;
			}
			set
			{
				if ( value != this.dockWithinContainer )
				{
					// If the container is being set by a containing form, then we shouldn't
					// allow the user to change it.
					// 
					if ( this.containerSetOnAncestorForm )
						throw new NotSupportedException( SR.GetString( "LE_V2_Exception_112" ) );

					if ( null != value )
					{
						try
						{
							// A container already managed by another toolbars manager is ignored
							// in design mode, so the designer leaves the property unchanged
							// instead of failing; at run time the exception from
							// VerifyNotAlreadyManaged is rethrown.
							this.VerifyNotAlreadyManaged( value );
						}
						catch
						{
							if ( this.DesignMode )
								return;
							else
								throw;
						}

						// Under Office2007 resolution the container must be a Form. At run time it
						// must also be top-level, while in design mode any Form is accepted
						// because the designed form is not top-level there.
						if ( this.EnforceOffice2007Resolution )
						{
							Form form = value as Form;
							if ( null == form || ( !this.IsDesignMode && !form.TopLevel ) )
								throw new InvalidOperationException( Shared.SR.GetString( "DockWithinContainerNotTopLevelForm" ) );
						}
					}
                    
					// The old container is torn down before the new one is set up. Edit mode is
					// exited first, while the old toolbars still exist, then form events are
					// unhooked, docking areas destroyed and the container unregistered.
					if ( null != this.dockWithinContainer )
					{
						// When the dock within container changes, exit edit mode of all the existing toolbars.
						// 
						if ( !this.DesignMode )
							this.ForceExitEditMode( );
                        
						this.UnhookFormEvents( );

						this.DestroyDockingAreas( );

						this.UnregisterDockWithinContainer( );

						// Set the form border style to normal if it's no longer rounded.
						// 
						// ------------------------------------------------------------------------
						if ( this.IsFormRounded )
						{
							// The standard display style is forced only for this call, so the form
							// gets a normal border back once it no longer hosts the manager. The
							// finally block restores the saved flag even if the border
							// synchronization throws.
							bool saveForceStandardDisplayStyle = this.forceStandardDisplayStyle;
							this.forceStandardDisplayStyle = true;
							try
							{
								this.SynchronizeFormBorderStyle( false );
							}
							finally
							{
								this.forceStandardDisplayStyle = saveForceStandardDisplayStyle;
							}
						}
						// ------------------------------------------------------------------------

						this.dockWithinContainer = null;
					}
					else
					{
						// With no previous container there is nothing to unregister, but any
						// docking areas already created are still removed, except while
						// initializing.
						if ( !this.initializing )
							this.DestroyDockingAreas( );
					}

					this.InitializeDockWithinContainer( value );

					// Docking areas and their toolbars are built only after initialization has
					// finished and only for a non-null container. While initializing, this setter
					// just records the container through InitializeDockWithinContainer.
					if ( this.Initialized && null != value )
					{
						this.CheckForFillControl( value );
						this.CreateDockingAreas( value );

						this.InitializeDockAreaToolbars();
					}

					// This runs whether the container was set or cleared, so the MDI client
					// subclasser follows the current form.
					this.CheckIfMdiClientSubclasserNeeded( FindForm( ) );

					if ( null != this.ribbon )
						this.ribbon.Metrics.Dirty( Ribbon.RibbonMetricsFlags.DockWithinContainer );

					// This runs after the new container is in place, so the border style is
					// synchronized against the new form rather than the old one.
					this.SynchronizeFormBorderStyle( false );

					if ( value != null )
					{
						// The hook is installed only while the container has no handle yet.
						// Clearing the container always removes it.
						if ( ! value.IsHandleCreated )
							this.InstallHook( );
					}
					else
					{
						this.RemoveHook( );
					}

					// The change is announced only after all the rewiring above, so listeners see
					// the finished state.
					this.NotifyPropChange( PropertyIds.DockWithinContainer );

					// Add the message filter whenever a container is set so that the
					// popups owned by the manager are handled.
					// 
					if ( value != null )
						this.AddMessageFilter( );
					else
						this.RemoveMessageFilter( );
				}
			}
		}

		/// <summary>
		/// Indicates whether to serialize the DockWithinContainer property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeDockWithinContainer( )
		{
			return null != this.dockWithinContainer;
		}

		/// <summary>
		/// Resets the DockWithinContainer property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDockWithinContainer( )
		{
			// Reset goes through the setter, so the full teardown of the old container still runs.
			if ( null != this.dockWithinContainer )
				this.DockWithinContainer = null;
		}

		/// <summary>
		/// Gets/sets the Type of the DockWithinContainer. It is used internally for deserialization.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never )]
		[ Browsable( false ) ]
		public Type DockWithinContainerBaseType
		{
			get{ return this.dockWithinContainerBaseType; }
			set{ this.dockWithinContainerBaseType = value; }
		}

		/// <summary>
		/// Indicates whether to serialize the DockWithinContainerBaseType property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeDockWithinContainerBaseType( )
		{
			// The base type is written only for Form-derived containers.
			return this.dockWithinContainerBaseType != null && typeof( Form ).IsAssignableFrom( this.dockWithinContainerBaseType ) ;
		}

		#endregion // DockWithinContainer

		#region EventManager

		/// <summary>
		/// Public property that returns an interface to the object that manages the enabled state of events.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ToolbarsEventManager EventManager
		{
			get
			{
				if ( this.eventManager == null )
				{
					this.eventManager = new ToolbarsEventManager( this );
				}

				return this.eventManager;
			}
		}

		#endregion // EventManager

		#region FormDisplayStyle

		/// <summary>
		/// Determines how the toolbars control should behave when used within a child MDI form.
		/// </summary>
		[ LocalizedDescription("LD_MouseHookEventArgs_P_FormDisplayStyle") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public FormDisplayStyle FormDisplayStyle
		{
			get
			{
				return this.formDisplayStyle;
			}

			set
			{
				if ( value != this.formDisplayStyle )
				{
					this.formDisplayStyle = value;

					// Changing the display style changes the ribbon's size. The caption is
					// re-measured only when one of the captions is null, since those are the ones
					// derived from the display style.
					if ( null != this.ribbon )
					{
						this.ribbon.Metrics.Dirty( Ribbon.RibbonMetricsFlags.RibbonContainerResized );
						if ( null == this.ribbon.Caption || null == this.ribbon.CaptionInactive )
							this.ribbon.Metrics.Dirty( Ribbon.RibbonMetricsFlags.RibbonCaptionChanged );
					}

					// The cached resolved style is cleared before the border style is
					// synchronized, so synchronization reads the new style.
					this.ResetCachedResolvedStyle( );
					this.SynchronizeFormBorderStyle( false );

					this.NotifyPropChange( PropertyIds.FormDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the property value should be 
		/// persisted by the Windows Forms designer
		/// </summary>
		public bool ShouldSerializeFormDisplayStyle()
		{
			return this.FormDisplayStyle != FormDisplayStyle.MdiChildFormAndMinimizedSDIApplicationMenu;
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		public void ResetFormDisplayStyle()
		{
			this.FormDisplayStyle = FormDisplayStyle.MdiChildFormAndMinimizedSDIApplicationMenu;
		}

		#endregion // FormDisplayStyle

		#region FloatingToolbarFadeDelay

		/// <summary>
		/// Indicates the amount of time to wait (in milliseconds) before beginning to show a fade-away effect on a floating toolbar.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_FloatingToolbarFadeDelay") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public int FloatingToolbarFadeDelay
		{
			get
			{
				return this.floatingToolbarFadeDelay;
			}
			set
			{
				if ( value != this.floatingToolbarFadeDelay )
				{
					// The range check comes after the equality check, so only a new negative value
					// throws. Zero is the default and is accepted.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V2_Exception_97"), SR.GetString("LE_V2_Exception_98") );

					this.floatingToolbarFadeDelay = value;

					this.NotifyPropChange( PropertyIds.FloatingToolbarFadeDelay );

					// The fade timer is re-evaluated after listeners are notified, so it sees the
					// new delay.
					this.CheckFloatingToolbarFadeTimerState( );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the property value should be 
		/// persisted by the Windows Forms designer
		/// </summary>
		protected internal bool ShouldSerializeFloatingToolbarFadeDelay()
		{
			return ( this.floatingToolbarFadeDelay != 0);
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetFloatingToolbarFadeDelay()
		{
			this.FloatingToolbarFadeDelay = 0;
		}

		#endregion // FloatingToolbarFadeDelay

		#region HideToolbars

		/// <summary>
		/// Indicates whether the toolbars should be displayed in an IDE.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_HideToolbars") ]
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public bool HideToolbars
		{
			get
			{
				return this.hideToolbars;
			}

			set
			{
				if ( value != this.hideToolbars )
				{
					// The value changes only in design mode; setting it at run time is silently
					// ignored.
					if ( this.DesignMode )
					{
						this.hideToolbars = value;
						this.EvaluateToolbarVisibility();

						// We should notify the designer when the value is changed
						//
						System.ComponentModel.Design.IComponentChangeService serializationManager = this.GetService( typeof(IComponentChangeService) ) as IComponentChangeService;

						// This will ensure that the serialization store is dirty
						if (serializationManager != null)
							serializationManager.OnComponentChanged( this, null, null, null );
					}
				}
			}
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public virtual void ResetHideToolbars()
		{
			// Only the field is written, so visibility is not re-evaluated and the designer is not
			// notified.
			this.hideToolbars = false;
		}

		#endregion // HideToolbars

		#region HorizontalToolbarGrabHandleAppearance

		/// <summary>
		/// Appearance of the grab handles on horizontal toolbars.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_HorizontalToolbarGrabHandleAppearance") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase HorizontalToolbarGrabHandleAppearance
		{
			get
			{
				if ( null == this.horizontalToolbarGrabHandleAppearanceHolder )
				{
					this.horizontalToolbarGrabHandleAppearanceHolder = new AppearanceHolder( );
					this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.horizontalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
				}

				return this.horizontalToolbarGrabHandleAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.horizontalToolbarGrabHandleAppearanceHolder ||
					!this.horizontalToolbarGrabHandleAppearanceHolder.HasAppearance ||
					value != this.horizontalToolbarGrabHandleAppearanceHolder.Appearance )
				{
					if ( null == this.horizontalToolbarGrabHandleAppearanceHolder )
					{
						this.horizontalToolbarGrabHandleAppearanceHolder = new AppearanceHolder( );
						this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.horizontalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
					}

					this.horizontalToolbarGrabHandleAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleAppearance );
				}
			}
		}

		/// <summary>
		/// Used for serialization. Returns true if the horizontal toolbar grab handle has an appearance object.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasHorizontalToolbarGrabHandleAppearance
		{
			get
			{
				return null != this.horizontalToolbarGrabHandleAppearanceHolder &&
					this.horizontalToolbarGrabHandleAppearanceHolder.HasAppearance;
			}
		}

		#endregion // HorizontalToolbarGrabHandleAppearance

		#region HorizontalToolbarGrabHandleWidth

		/// <summary>
		/// <para class="body">
		/// Returns or sets a value, specifying the width of the grab handle on the toolbars. When set to zero then the width of the grab handle is determined automatically. It is zero by default.
		/// </para>
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_HorizontalToolbarGrabHandleWidth") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public int HorizontalToolbarGrabHandleWidth
		{
			get
			{
				return this.horizontalToolbarGrabHandleWidth;
			}
			set
			{
				if ( value != this.horizontalToolbarGrabHandleWidth )
				{
					// Zero means the width is determined automatically, and negative widths are
					// rejected. As with the fade delay, the check runs only for a changed value.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "HorizontalToolbarGrabHandleWidth can not be negative" );

					this.horizontalToolbarGrabHandleWidth = value;
					this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleWidth );
				}
			}
		}

		/// <summary>
		/// Indicates whether to serialize the HorizontalToolbarGrabHandleWidth property.
		/// </summary>
		protected bool ShouldSerializeHorizontalToolbarGrabHandleWidth( )
		{
			return 0 != this.horizontalToolbarGrabHandleWidth;
		}

		/// <summary>
		/// Resets the HorizontalToolbarGrabHandleWidth property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHorizontalToolbarGrabHandleWidth( )
		{
			this.HorizontalToolbarGrabHandleWidth = 0;
		}

		#endregion // HorizontalToolbarGrabHandleWidth

		#region HorizontalToolbarGrabHandleWidthResolved

		/// <summary>
		/// Resolved value of HorizontalToolbarGrabHandleWidth property.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int HorizontalToolbarGrabHandleWidthResolved
		{
			get
			{
				object val;
				// The resolved width is read from the style cache first. On a miss it is computed
				// from the field and stored, so later reads return the cached value.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.HorizontalToolbarGrabHandleWidth, out val ) )
				{
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.HorizontalToolbarGrabHandleWidth, 
						this.horizontalToolbarGrabHandleWidth, 0, 3 );
				}

				return (int)val;
			}
		}

		#endregion // HorizontalToolbarGrabHandleWidthResolved

		#region ImageListSmall

		/// <summary>
		/// Allows you to specify the ImageList to access for image support.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_ImageListSmall") ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public ImageList ImageListSmall
		{
			get
			{
				return this.imageListSmall;
			}

			set
			{
				if ( this.imageListSmall != value )
				{	
					this.imageListSmall = value;

					this.NotifyPropChange( PropertyIds.ImageListSmall );
				}
			}
		}
 
		/// <summary>
		/// Indicates whether to serialize the ImageListSmall property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeImageListSmall( )
		{
			return null != this.imageListSmall;
		}

		/// <summary>
		/// Resets the ImageListSmall property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetImageListSmall( )
		{
			// Only the field is written; unlike the setter, this raises no property change
			// notification.
			this.imageListSmall = null;
		}

		#endregion // ImageListSmall

		#region ImageListLarge

		/// <summary>
		/// Allows you to specify the ImageList to access for image support.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_ImageListLarge") ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public ImageList ImageListLarge
		{
			get
			{
				return this.imageListLarge;
			}

			set
			{
				if ( this.imageListLarge != value )
				{	
					this.imageListLarge = value;

					this.NotifyPropChange( PropertyIds.ImageListLarge );
				}
			}
		}

		/// <summary>
		/// Indicates whether to serialize the ImageListLarge property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeImageListLarge( )
		{
			return null != this.imageListLarge;
		}


		/// <summary>
		/// Resets the ImageListLarge property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetImageListLarge( )
		{
			// Only the field is written; unlike the setter, this raises no property change
			// notification.
			this.imageListLarge = null;
		}
		#endregion ImageListLarge

		#region ImageListMenuResolved

		/// <summary>
		/// <p class="body">Determines the imagelist used to render menu related images. Image list is determined by the manager based on the value of UseLargeImagesOnMenu property.</p>
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		public ImageList ImageListMenuResolved
		{
			get
			{
				// The list is picked by the resolved flag, so any override applied to
				// UseLargeImagesOnMenu also decides which image list menus draw from.
				return this.GetImageList( this.UseLargeImagesOnMenuResolved );
			}
		}

		#endregion

		#region ImageListToolbarResolved

		/// <summary>
		/// <p class="body">Determines the imagelist used to render toolbar related images. Image list is determined by the manager based on the value of UseLargeImagesOnToolbar property.</p>
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		public ImageList ImageListToolbarResolved
		{
			get
			{
				return this.GetImageList( this.UseLargeImagesOnToolbarResolved );
			}
		}

		#endregion

		#region ImageSizeLarge

		/// <summary>
		/// <p class="body">The desired size of the large images displayed on the tools.</p><para class="body">Default value is 32x32.</para>
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeLarge") ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public Size ImageSizeLarge
		{
			get
			{
				return this.imageSizeLarge;
			}
			set
			{
				if ( value != this.imageSizeLarge )
				{
					this.imageSizeLarge = value;

					this.NotifyPropChange( PropertyIds.ImageSizeLarge );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the property value should be 
		/// persisted by the Windows Forms designer
		/// </summary>
		protected internal bool ShouldSerializeImageSizeLarge()
		{
			// This must match the 32x32 default used by ResetImageSizeLarge, or a reset value
			// would still be serialized.
			return this.imageSizeLarge != new Size( 32, 32 );
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageSizeLarge()
		{
			this.ImageSizeLarge = new Size( 32, 32 ); 

		}
		#endregion ImageSizeLarge

		#region ImageSizeSmall

		/// <summary>
		/// <p class="body">The desired size of the small images displayed on the tools.</p><para class="body">Default value is 16x16.</para>
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeSmall") ]
		public Size ImageSizeSmall
		{
			get
			{
				return this.imageSizeSmall;
			}
			set
			{
				if ( value != this.imageSizeSmall )
				{
					this.imageSizeSmall = value;

					this.NotifyPropChange( PropertyIds.ImageSizeSmall );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the property value should be 
		/// persisted by the Windows Forms designer
		/// </summary>
		protected internal bool ShouldSerializeImageSizeSmall()
		{
			// This must match the 16x16 default used by ResetImageSizeSmall.
			return this.imageSizeSmall != new Size( 16, 16 );
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageSizeSmall()
		{
			this.ImageSizeSmall = new Size( 16, 16 );

		}

		#endregion // ImageSizeSmall

		#region ImageSizeMenuResolved

		/// <summary>
		/// <p class="body">Determines the image sized used to render menu related images. Image size is determined by the manager based on the value of UseLargeImagesOnMenu property.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">If an manager is merged into the control, then this property reflects the value of the mdiParentManager's current ImageSizeMenuResolved property.</p>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Size ImageSizeMenuResolved
		{
			get
			{
				// When merged into a parent manager, the parent's size wins, so merged tools use
				// one image size. Otherwise the default sizes give 32x32 when UseLargeImagesOnMenu
				// is true and 16x16 when it is false.
				if ( null != this.MdiParentManagerInternal && IsMdiMerged )
					return this.MdiParentManagerInternal.ImageSizeMenuResolved;
                
				return this.UseLargeImagesOnMenu ? this.ImageSizeLarge : this.ImageSizeSmall;
			}
		}

		#endregion

		#region ImageSizeToolbarResolved

		/// <summary>
		/// <p class="body">Determines the image sized used to render toolbar related images. Image size is determined by the manager based on the value of UseLargeImagesOnToolbar property.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">If an manager is merged into the control, then this property reflects the value of the mdiParentManager's current ImageSizeToolbarResolved property.</p>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Size ImageSizeToolbarResolved
		{
			get
			{
				// The same parent-first rule applies to toolbars. For example, ImageSizeLarge of
				// 48x48 with UseLargeImagesOnToolbar true gives 48x48 unless merged.
				if (null != this.MdiParentManagerInternal && IsMdiMerged)
					return this.MdiParentManagerInternal.ImageSizeToolbarResolved;
                
				return this.UseLargeImagesOnToolbar ? this.ImageSizeLarge : this.ImageSizeSmall;
			}
		}

		#endregion

		#region ImageTransparentColor

		/// <summary>
		/// Allows you to specify the color to automatically be transparented for images.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_ImageTransparentColor") ]
		public Color ImageTransparentColor
		{
			get
			{
				return this.imageTransparentColor;
			}
			set
			{
				if ( value != this.imageTransparentColor )
				{
					this.imageTransparentColor = value;

					this.NotifyPropChange( PropertyIds.ImageTransparentColor );
				}
			}
		}

		/// <summary>
		/// Indicates whether to serialize the ImageTransparentColor property.
		/// </summary>
		protected internal bool ShouldSerializeImageTransparentColor()
		{
			// Color.Empty is the default, so only a set color is serialized.
			return !this.imageTransparentColor.IsEmpty;
		}

		/// <summary>
		/// Resets the ImageTransparentColor property to default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageTransparentColor()
		{
			this.ImageTransparentColor = Color.Empty;
		}

		#region ImageTransparentColorResolved
		internal Color ImageTransparentColorResolved
		{
			get
			{
				object val;
				// Same caching scheme: on a miss, the property value, Color.Empty and
				// defaultImageTransparentColor are passed to the cache to produce the resolved
				// color.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.ImageTransparentColor, out val ) )
				{
					Color colorResolved = this.ImageTransparentColor;
					object defaultColor = defaultImageTransparentColor;

					val = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.ImageTransparentColor,
						colorResolved, Color.Empty, defaultColor );
				}

				return (Color)val;
			}
		}
		#endregion //ImageTransparentColorResolved

		#endregion ImageTransparentColor

		#region LockToolbars

        /// <summary>
        /// Indicates whether the toolbars are locked. When locked, the end-user will not be able to move or remove the toolbars or change the toolbar properties using the toolbar customization dialog.
        /// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_LockToolbars") ]
        public bool LockToolbars
		{
			get
			{
				return this.lockToolbars;
			}
			set
			{
				if ( value != this.lockToolbars )
				{
					this.lockToolbars = value;

					this.NotifyPropChange( PropertyIds.LockToolbars );
				}
			}
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetLockToolbars()
		{
			this.LockToolbars = false;
		}
		#endregion LockToolbars

		#region MdiMergeable

		/// <summary>
		/// Indicates whether tools on the manager are displayed when within a merged manager. Default value is true. When set to true, your toolbars will merge with those on a parent. When set to false, your toolbars will not merge with the parent's toolbars.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription("LD_UltraToolbarsManager_P_MdiMergeable") ]
		public bool MdiMergeable
		{
			get
			{
				return this.mdiMergeable;
			}
			set
			{
				if ( value != this.mdiMergeable )
				{
					// Merge participation is fixed once the manager is initialized and has been
					// merged at least once. Changing it during initialization, or before any
					// merge, is allowed.
					if ( this.Initialized && this.hasBeenMergedAtLeastOnce )
						throw new InvalidOperationException( SR.GetString("LER_Exception_14") );

					this.mdiMergeable = value;

					this.NotifyPropChange( PropertyIds.MdiMergeable );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the property value should be 
		/// persisted by the Windows Forms designer
		/// </summary>
		protected bool ShouldSerializeMdiMergeable()
		{
			// The default is true, so only false is serialized. This matches ResetMdiMergeable.
			return this.mdiMergeable != true;
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetMdiMergeable()
		{
			this.MdiMergeable = true;
		}

		internal bool MdiMergeableResolved
		{
			get
			{
				// Resolution currently returns the raw field with no further rules.
				return this.mdiMergeable;
			}
		}

		#endregion // MdiMergeable

		#region MdiParentManager

		/// <summary>
		/// Returns the manager that is the parent for the current manager instance if this manager has been used in an MDI child form.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraToolbarsManager MdiParentManager
		{
			get
			{
				// Every caller of the public getter needs UIPermission for all windows, otherwise
				// Demand throws a SecurityException. Code inside the manager reads
				// MdiParentManagerInternal, which skips this check.
				UIPermission perm = new UIPermission(UIPermissionWindow.AllWindows);
				perm.Demand();

				return this.MdiParentManagerInternal;
			}
			set
			{
				this.MdiParentManagerInternal = value;
			}
		}

		#endregion // MdiParentManager

		#endregion // Public Properties
	}
}
