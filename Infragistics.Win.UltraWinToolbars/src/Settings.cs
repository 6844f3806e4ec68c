using System;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarSettings Class

	/// <summary>
	/// An object used to specify behavior of the toolbars in the toolbars manager.
	/// </summary>
	[ TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)) ]
	[ Serializable() ]
	public partial class ToolbarSettings : ToolbarSettingsBase, System.Runtime.Serialization.ISerializable
	{
		#region Private/Internal members...

		/// <summary>
		/// Null until the appearance is read, assigned or restored from a stream; code below must
		/// check for null or use HasDockedAppearance.
		/// </summary>
		private AppearanceHolder	dockedAppearanceHolder		= null;
		/// <summary>
		/// Null until first use, like the docked holder.
		/// </summary>
		private AppearanceHolder	floatingAppearanceHolder	= null;
		/// <summary>
		/// Default means no setting of its own; Default values are never persisted.
		/// </summary>
		private DefaultableBoolean	allowCustomize				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowDockTop				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowDockBottom				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowDockLeft				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowDockRight				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowFloating				= DefaultableBoolean.Default;
		private DefaultableBoolean	allowHiding					= DefaultableBoolean.Default;
		private DefaultableBoolean	fillEntireRow				= DefaultableBoolean.Default;
		/// <summary>
		/// Default is the unset state; only other values are persisted.
		/// </summary>
		private UIElementBorderStyle borderStyleDocked			= UIElementBorderStyle.Default;
		private GrabHandleStyle		grabHandleStyle				= GrabHandleStyle.Default;
		private TextPlacement		captionPlacement			= TextPlacement.Default;


        private ToolOrientation toolOrientation = ToolOrientation.Default;

		/// <summary>
		/// Constructor. Creates an empty object.
		/// </summary>
		internal ToolbarSettings ( object owner ) : base(owner)
		{
			
		}
		/// <summary>
		/// Constructor. Reinstantiate the object from its persisted state.
		/// </summary>
		///  <param name="info">Serialization info.</param>
		///  <param name="context">Serialization context.</param>
        protected ToolbarSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        
			
			// Each stored entry is matched by name, and names not listed below are ignored. A
			// property with no entry keeps its Default value, because only changed values are ever
			// written out. Appearance holders restored here are not hooked to the change handler
			// or to an appearance collection yet; Initialize does that once an owner is attached.
			foreach ( SerializationEntry entry in info )
			{
				switch (entry.Name)
				{
					case "AllowCustomize":
						this.allowCustomize = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowCustomize );
						break;
					case "AllowDockTop":
						this.allowDockTop = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowDockTop );
						break;
					case "AllowDockBottom":
						this.allowDockBottom = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowDockBottom );
						break;
					case "AllowDockLeft":
						this.allowDockLeft = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowDockLeft );
						break;
					case "AllowDockRight":
						this.allowDockRight = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowDockRight );
						break;
					case "AllowFloating":
						this.allowFloating = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowFloating );
						break;
					case "AllowHiding":
						this.allowHiding = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowHiding );
						break;
					case "BorderStyleDocked":
						this.borderStyleDocked = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof(UIElementBorderStyle), this.borderStyleDocked );
						break;
					case "DockedAppearance":
						// null is the fallback, so a failed or empty entry leaves the holder unset
						// rather than half built.
						this.dockedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
                    case "FillEntireRow":
                        // A missing or unreadable entry keeps the current value, Default.
                        fillEntireRow = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), fillEntireRow);
                        break;
					case "FloatingAppearance":
						this.floatingAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null ); 
						break;
					case "GrabHandleStyle":
						this.grabHandleStyle = (GrabHandleStyle)Utils.DeserializeProperty( entry, typeof(GrabHandleStyle), this.grabHandleStyle );
						break;
					case "CaptionPlacement":
						this.captionPlacement = (TextPlacement)Utils.DeserializeProperty( entry, typeof(TextPlacement), this.captionPlacement );
						break;	
                    case "ToolOrientation":
                        // The current field value is the fallback, so a bad entry leaves Default
                        // in place.
                        this.toolOrientation = (ToolOrientation)Utils.DeserializeProperty(entry, typeof(ToolOrientation), this.toolOrientation);
                        break;	
				}
			}
		}

		/// <summary>
		/// ISerializable Interface implementation. Persists the ToolbarSettings into the provided serialization info.
		/// </summary>
		///  <param name="info">Serialization info.</param>
		///  <param name="context">Serialization context. Not used.</param>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// first, call the base class this method to serialize its objects
			this.GetObjectData(info, context);

			// AllowCustomize
			//
			if ( this.ShouldSerializeAllowCustomize() )
				Utils.SerializeProperty( info, "AllowCustomize", this.allowCustomize );

			// AllowDockTop
			//
			if ( this.ShouldSerializeAllowDockTop() )
				Utils.SerializeProperty( info, "AllowDockTop", this.allowDockTop );

			// AllowDockBottom
			//
			if ( this.ShouldSerializeAllowDockBottom() )
				Utils.SerializeProperty( info, "AllowDockBottom", this.allowDockBottom );

			// AllowDockLeft
			//
			if ( this.ShouldSerializeAllowDockLeft() )
				Utils.SerializeProperty( info, "AllowDockLeft", this.allowDockLeft );

			// AllowDockRight
			//
			if ( this.ShouldSerializeAllowDockRight() )
				Utils.SerializeProperty( info, "AllowDockRight", this.allowDockRight );

			// AllowFloating
			//
			if ( this.ShouldSerializeAllowFloating() )
				Utils.SerializeProperty( info, "AllowFloating", this.allowFloating );

			// AllowHiding
			//
			if ( this.ShouldSerializeAllowHiding() )
				Utils.SerializeProperty( info, "AllowHiding", this.allowHiding );

			// BorderStyleDocked
			//
			if ( this.ShouldSerializeBorderStyleDocked() )
				Utils.SerializeProperty( info, "BorderStyleDocked", this.borderStyleDocked );

			// DockedAppearance
			//
			if ( this.ShouldSerializeDockedAppearance() )
				Utils.SerializeProperty( info, "DockedAppearance", this.dockedAppearanceHolder );

			// FillEntireRow
			//
			if ( this.ShouldSerializeFillEntireRow() )
				Utils.SerializeProperty( info, "FillEntireRow", this.fillEntireRow );

			// FloatingAppearance
			//
			if ( this.ShouldSerializeFloatingAppearance() )
				Utils.SerializeProperty( info, "FloatingAppearance", this.floatingAppearanceHolder );

			// GrabHandleStyle
			//
			if ( this.ShouldSerializeGrabHandleStyle()) 
				Utils.SerializeProperty( info, "GrabHandleStyle", this.grabHandleStyle );

			// CaptionPlacement
			//
			if ( this.ShouldSerializeCaptionPlacement()) 
				Utils.SerializeProperty( info, "CaptionPlacement", this.captionPlacement );

            // ToolOrientation
			//
			if (this.ShouldSerializeToolOrientation()) 
				Utils.SerializeProperty( info, "ToolOrientation", this.toolOrientation );
		}

        #endregion Private/internal members...
		#region Public properties

		/// <summary>
		/// Indicates whether or not the toolbar can be modified at runtime by the application user via single right click on the toolbar area.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowCustomize")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowCustomize
		{
			get
			{
				return this.allowCustomize;
			}
			set
			{
				// Comparing first means assigning the current value never calls
				// VerifyCanBeModified and never notifies. This holds for every simple setter
				// below.
				if ( this.allowCustomize != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowCustomize = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowCustomize);
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowCustomize property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowCustomize()
		{
			// Default is never written out, so a restored object that had no entry keeps Default.
			return DefaultableBoolean.Default != this.allowCustomize;
		}

		/// <summary>
		/// Resets the AllowCustomize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAllowCustomize()
		{
			// Goes through the setter, so a change is validated and reported like any other
			// assignment.
			this.AllowCustomize = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Indicates whether the user can dock the toolbar at the Top of the window.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowDockTop")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowDockTop
		{
			get
			{
				return this.allowDockTop;
			}
			set
			{
				if ( this.allowDockTop != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowDockTop = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowDockTop);
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowDockTop property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowDockTop()
		{
			return DefaultableBoolean.Default != this.allowDockTop;
		}

		/// <summary>
		/// Resets the AllowDockTop property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowDockTop()
		{
			this.AllowDockTop = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Indicates whether the user can dock the toolbar at the Bottom of the window.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowDockBottom")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowDockBottom
		{
			get
			{
				return this.allowDockBottom;
			}
			set
			{
				if ( this.allowDockBottom != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowDockBottom = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowDockBottom);
				}
			}
		}
		
		/// <summary>
		/// Returns true if the AllowDockBottom property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowDockBottom()
		{
			return DefaultableBoolean.Default != this.allowDockBottom;
		}

		/// <summary>
		/// Resets the AllowDockBottom property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowDockBottom()
		{
			this.AllowDockBottom = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Indicates whether the user can dock the toolbar on the Left of the window.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowDockLeft")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowDockLeft
		{
			get
			{
				return this.allowDockLeft;
			}
			set
			{
				if ( this.allowDockLeft != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowDockLeft = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowDockLeft);
				}
			}
		}
		
		/// <summary>
		/// Returns true if the AllowDockLeft property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowDockLeft()
		{
			return DefaultableBoolean.Default != this.allowDockLeft;
		}

		/// <summary>
		/// Resets the AllowDockLeft property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowDockLeft()
		{
			this.AllowDockLeft = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Indicates whether the user can dock the toolbar on the Right of the window.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowDockRight")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowDockRight
		{
			get
			{
				return this.allowDockRight;
			}
			set
			{
				if ( this.allowDockRight != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowDockRight = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowDockRight);
				}
			}
		}
		
		/// <summary>
		/// Returns true if the AllowDockRight property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowDockRight()
		{
			return DefaultableBoolean.Default != this.allowDockRight;
		}

		/// <summary>
		/// Resets the AllowDockRight property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowDockRight()
		{
			this.AllowDockRight = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Indicates whether the toolbar can be floated.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowFloating")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowFloating
		{
			get
			{
				return this.allowFloating;
			}
			set
			{
				if ( this.allowFloating != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowFloating = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowFloating);
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowFloating property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowFloating()
		{
			return DefaultableBoolean.Default != this.allowFloating;
		}

		/// <summary>
		/// Resets the AllowFloating property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowFloating()
		{
			this.AllowFloating = DefaultableBoolean.Default;
		}
				
		/// <summary>
		/// Indicates whether the toolbar can be hidden.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_AllowHiding")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowHiding
		{
			get
			{
				return this.allowHiding;
			}
			set
			{
				if ( this.allowHiding != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.allowHiding = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.AllowHiding);
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowHiding property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeAllowHiding()
		{
			return DefaultableBoolean.Default != this.allowHiding;
		}

		/// <summary>
		/// Resets the AllowHiding property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetAllowHiding()
		{
			this.AllowHiding = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Determines the border style of the toolbar when it is docked.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_BorderStyleDocked")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyleDocked
		{
			get
			{
				return this.borderStyleDocked;
			}
			set
			{
				if ( this.borderStyleDocked != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// Validation runs after VerifyCanBeModified and before the commit. An
					// undefined value therefore throws and leaves the field and listeners
					// untouched.
					if ( !Enum.IsDefined( typeof(UIElementBorderStyle), value) )
						throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_61"));

					// commit the new value
					this.borderStyleDocked = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.BorderStyleDocked);
				}
			}
		}
		
		/// <summary>
		/// Returns true if the BorderStyleDocked property should be persisted in code
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderStyleDocked()
		{
			// Only non-Default border styles produce a BorderStyleDocked entry.
			return UIElementBorderStyle.Default != this.borderStyleDocked;
		}

		/// <summary>
		/// Resets the BorderStyleDocked property to its default setting of UIElementBorderStyle.Default
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetBorderStyleDocked()
		{
			this.BorderStyleDocked = UIElementBorderStyle.Default;
		}
        
		/// <summary>
		/// Returns or sets the Appearance for the toolbar when it is in the docked state.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_DockedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase DockedAppearance
		{
			get
			{
				// Reading the property creates the holder, so a getter call has side effects.
				// HasDockedAppearance also checks HasAppearance, so a holder created only by
				// reading does not count as having an appearance.
				if ( this.dockedAppearanceHolder == null )
				{
					this.dockedAppearanceHolder = new AppearanceHolder();
					this.dockedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					// With no manager yet, the holder's Collection stays unset. Initialize or
					// SyncAppearances assigns it later.
					if ( this.ToolbarsManager != null )
						this.dockedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
				}

				return this.dockedAppearanceHolder.Appearance;
			}
			set
			{
				// Runs when there is no holder yet, when the holder holds no appearance, or when
				// the value differs. So assigning the current appearance to an empty holder still
				// commits it and raises a notification.
				if ( this.dockedAppearanceHolder == null || !this.dockedAppearanceHolder.HasAppearance || value != this.dockedAppearanceHolder.Appearance ) 
				{
					// validate changes
					this.VerifyCanBeModified();

					// create a new appearance holder if we dont alrady have one
					//
					if ( this.dockedAppearanceHolder == null )
					{
						this.dockedAppearanceHolder = new AppearanceHolder();
						this.dockedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// The same lazy creation as in the getter; the handler must be hooked here
						// too, or later changes inside the appearance would not be reported.
						if ( this.ToolbarsManager != null )
							this.dockedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					}

					// commit the new value
					this.dockedAppearanceHolder.Appearance = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.DockedAppearance);
				}
			}
		}        

		/// <summary>
		/// Returns true if the docked appearance needs to be persisted in code.
		/// </summary>
		[ Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasDockedAppearance
		{
			get { return this.dockedAppearanceHolder != null && this.dockedAppearanceHolder.HasAppearance; }
		}
		
		/// <summary>
		/// Returns true if the DockedAppearance property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeDockedAppearance()
		{
			// An existing holder is not enough to persist; it must hold an appearance and report
			// something to save.
			return this.HasDockedAppearance &&
				this.dockedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the DockedAppearance property to its default empty state.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetDockedAppearance()
		{
			// Resetting when there is no appearance does nothing and raises no notification.
			if ( this.HasDockedAppearance )
			{
				this.dockedAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.DockedAppearance );
			}
		}
		
		/// <summary>
		/// Determines whether tools will be allowed to stack horizontally when the toolbar is docked with a vertical orientation.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_FillEntireRow")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean FillEntireRow
		{
			get
			{
				return this.fillEntireRow;
			}
			set
			{
				if ( this.fillEntireRow != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// commit the new value
					this.fillEntireRow = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.FillEntireRow);
				}
			}
		}

		/// <summary>
		/// Returns true if the FillEntireRow property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeFillEntireRow()
		{
			return DefaultableBoolean.Default != this.fillEntireRow;
		}

		/// <summary>
		/// Resets the FillEntireRow property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetFillEntireRow()
		{
			this.FillEntireRow = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns or sets the Appearance for the toolbar when it is in the floating state.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_FloatingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase FloatingAppearance
		{
			get
			{
				// Reading creates the holder, as for DockedAppearance. HasFloatingAppearance still
				// reports false until the holder actually has an appearance.
				if ( this.floatingAppearanceHolder == null )
				{
					this.floatingAppearanceHolder = new AppearanceHolder();
					this.floatingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					// Without a manager, Collection is left unset until Initialize or
					// SyncAppearances runs.
					if ( this.ToolbarsManager != null )
						this.floatingAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
				}

				return this.floatingAppearanceHolder.Appearance;
			}
			set
			{
				// Same rule as DockedAppearance: an empty or missing holder always takes the
				// assignment and notifies, even when the value looks unchanged.
				if ( this.floatingAppearanceHolder == null || !this.floatingAppearanceHolder.HasAppearance || value != this.floatingAppearanceHolder.Appearance ) 
				{
					// validate changes
					this.VerifyCanBeModified();

					// create a new appearance holder if we dont alrady have one
					//
					if ( this.floatingAppearanceHolder == null )
					{
						this.floatingAppearanceHolder = new AppearanceHolder();
						this.floatingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// Hook the handler before assigning, so changes made inside the new
						// appearance are forwarded through OnSubObjectPropChanged.
						if ( this.ToolbarsManager != null )
							this.floatingAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					}

					// commit the new value
					this.floatingAppearanceHolder.Appearance = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.FloatingAppearance);
				}
			}
		}        

		/// <summary>
		/// Returns true if the floating appearance needs to be persisted in code.
		/// </summary>
		[ Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasFloatingAppearance
		{
			get { return this.floatingAppearanceHolder != null && this.floatingAppearanceHolder.HasAppearance; }
		}
		
		/// <summary>
		/// Returns true if the FloatingAppearance property should be persisted in code
		/// </summary>
		protected bool ShouldSerializeFloatingAppearance()
		{
			// Both conditions must hold, so an empty holder never writes a FloatingAppearance
			// entry.
			return this.HasFloatingAppearance &&
				this.floatingAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the FloatingAppearance property to its default empty state.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetFloatingAppearance()
		{
			// No notification is raised when there was nothing to reset.
			if ( this.HasFloatingAppearance )
			{
				this.floatingAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.FloatingAppearance );
			}
		}
     
		/// <summary>
		/// Determines whether Grab Handles should be drawn for toolbars.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_GrabHandleStyle")]
		[LocalizedCategory("LC_Appearance")]
		public GrabHandleStyle GrabHandleStyle
		{
			get
			{
				return this.grabHandleStyle;
			}
			set
			{
				if ( this.grabHandleStyle != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// An undefined GrabHandleStyle throws before the field changes, so no
					// notification is sent.
					if ( !Enum.IsDefined( typeof(GrabHandleStyle), value) )
						throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_62") );

					// commit the new value
					this.grabHandleStyle = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.GrabHandleStyle);
				}
			}
		}

		/// <summary>
		/// Returns true if the GrabHandleStyle property should be persisted in code
		/// </summary>
		protected internal bool ShouldSerializeGrabHandleStyle()
		{
			// Default is treated as not set and is not persisted.
			return this.grabHandleStyle != GrabHandleStyle.Default;
		}

		/// <summary>
		/// Resets the GrabHandleStyle property to its default setting
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetGrabHandleStyle()
		{
			this.GrabHandleStyle = GrabHandleStyle.Default;
		}

		/// <summary>
		/// Determines the placement of the tool captions. 
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_CaptionPlacement")]
		[LocalizedCategory("LC_Appearance")]
		public TextPlacement CaptionPlacement
		{
			get
			{
				return this.captionPlacement;
			}
			set
			{
				if ( this.captionPlacement != value )
				{
					// validate changes
					this.VerifyCanBeModified();

					// Undefined TextPlacement values are rejected before commit.
					if ( !Enum.IsDefined( typeof(TextPlacement), value) )
						throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_63") );

					// commit the new value
					this.captionPlacement = value;

					// notify that a property has changed
					this.NotifyPropChange(PropertyIds.CaptionPlacement);
				}
			}
		}
		
		/// <summary>
		/// Returns true if the CaptionPlacement property should be persisted in code
		/// </summary>
		protected internal bool ShouldSerializeCaptionPlacement()
		{
			// Only non-Default placements are saved.
			return this.captionPlacement != TextPlacement.Default;
		}

		/// <summary>
		/// Resets the CaptionPlacement property to its default setting
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetCaptionPlacement()
		{
			this.CaptionPlacement = TextPlacement.Default;
		}

        /// <summary>
        /// Determines the orientation of the tools. 
        /// </summary>
        [LocalizedDescription("LD_ToolbarSettings_P_ToolOrientation")]
		[LocalizedCategory("LC_Appearance")]
        public ToolOrientation ToolOrientation
        {
            get
            {
                return this.toolOrientation;
            }
            set
            {
                if (this.toolOrientation != value)
                {
                    // validate changes
                    this.VerifyCanBeModified();

                    // Undefined ToolOrientation values are rejected before commit and before
                    // notifying.
                    if (!Enum.IsDefined(typeof(ToolOrientation), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_63"));

                    // commit the new value
                    this.toolOrientation = value;

                    // notify that a property has changed
                    this.NotifyPropChange(PropertyIds.ToolOrientation);
                }
            }
        }

        /// <summary>
        /// Returns true if the ToolOrientation property should be persisted in code
        /// </summary>
        protected internal bool ShouldSerializeToolOrientation()
        {
            // Default orientation is not persisted, matching the constructor's initial value.
            return this.toolOrientation != ToolOrientation.Default;
        }

        /// <summary>
        /// Resets the ToolOrientation property to its default setting
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ResetToolOrientation()
        {
            this.ToolOrientation = ToolOrientation.Default;
        }

		#endregion // Public properties
		#region Public Methods
		/// <summary>
		/// Resets all properties on the object to their default settings
		/// </summary>
		public override void Reset()
		{
			// call the base class' implementation first
			base.Reset ();
			
			// Each reset goes through the public setter or reset method, so each changed property
			// raises its own notification. VerifyCanBeModified may throw partway, leaving earlier
			// properties already reset.
			this.ResetAllowCustomize();
			this.ResetAllowDockBottom();
			this.ResetAllowDockLeft();
			this.ResetAllowDockRight();
			this.ResetAllowDockTop();
			this.ResetAllowFloating();
			this.ResetAllowHiding();
			this.ResetBorderStyleDocked();
			// Appearance resets notify only when an appearance was present.
			this.ResetDockedAppearance();
			this.ResetFillEntireRow();
			this.ResetFloatingAppearance();
			this.ResetGrabHandleStyle();
            this.ResetCaptionPlacement();
            this.ResetToolOrientation();
		}

		#endregion // Public methods
		#region Non-Public methods

		/// <summary>
		/// This method is invoked when a SubObjectPropChanged event is received.
		/// If the override does not handle the event it should call the base class'
		/// implementation passing in the propChange object.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// check for changes to the DockedAppearance
			//
			if ( HasDockedAppearance && dockedAppearanceHolder.RootAppearance == propChange.Source )
			{
				// notify that a property has changed
				this.NotifyPropChange(PropertyIds.DockedAppearance, propChange);
				
				// Returning here keeps the base class from handling the same change a second time.
				return;
			}

			// check for changes to the FloatingAppearance
			//
			if ( HasFloatingAppearance && floatingAppearanceHolder.RootAppearance == propChange.Source )
			{
				// notify that a property has changed
				this.NotifyPropChange(PropertyIds.FloatingAppearance, propChange);
				
				// Handled as a FloatingAppearance change; the base implementation is skipped.
				return;
			}
			// Changes from any other source go to the base class.
			base.OnSubObjectPropChanged (propChange);
		}

		/// <summary>
		/// Called after object is attached to an owner.
		/// </summary>
		protected internal override void Initialize( object owner )
		{
			// The base runs first so that ToolbarsManager is available to the checks below.
			base.Initialize ( owner );

			// Without a manager, holders stay unwired here; SyncAppearances can still set their
			// collection later.
			if ( this.ToolbarsManager != null )
			{
				if ( dockedAppearanceHolder != null )
				{
					// Holders restored from a stream get their collection and change handler here.
					dockedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					dockedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( floatingAppearanceHolder != null )
				{
					// Same wiring for the floating holder created during deserialization.
					floatingAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					floatingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

		}

		/// <summary>
		/// Returns true if any properties need to be serialized
		/// </summary>
		protected internal override bool ShouldSerialize()
		{
			// Short-circuits on the first property that needs saving; the base class settings are
			// checked first.
			return
				base.ShouldSerialize () ||
				this.ShouldSerializeAllowCustomize() ||
				this.ShouldSerializeAllowDockBottom() ||
				this.ShouldSerializeAllowDockLeft() ||
				this.ShouldSerializeAllowDockRight() ||
				this.ShouldSerializeAllowDockTop() ||
				this.ShouldSerializeAllowFloating() ||
				this.ShouldSerializeAllowHiding() ||
				this.ShouldSerializeBorderStyleDocked() ||
				this.ShouldSerializeDockedAppearance() ||
				this.ShouldSerializeFillEntireRow() ||
				this.ShouldSerializeFloatingAppearance() ||
				this.ShouldSerializeGrabHandleStyle() ||
				this.ShouldSerializeCaptionPlacement() ||
                this.ShouldSerializeToolOrientation();
		}

		/// <summary>
		/// Called by ToolbarsManager when its appearance collection may have changed.
		/// </summary>
		internal override void SyncAppearances( AppearancesCollection appearances )
		{
			// The base class syncs its own holders; only holders that already exist are updated
			// below, and missing ones pick up the collection when first created.
			base.SyncAppearances( appearances );

			// A null holder is skipped; creating it later reads the collection from
			// ToolbarsManager.
			if ( this.dockedAppearanceHolder != null )
				this.dockedAppearanceHolder.Collection = appearances;

			if ( this.floatingAppearanceHolder != null )
				this.floatingAppearanceHolder.Collection = appearances;

		}
		#endregion // Non-Public methods
	}

	#endregion // ToolbarSettings Class
}
