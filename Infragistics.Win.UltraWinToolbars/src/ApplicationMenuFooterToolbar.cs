using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.IO;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using System.Drawing.Design;
using Infragistics.Win.AppStyling;
using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuFooterToolbar
	/// <summary>
	/// Represents the singleton footer toolbar of the <see cref="UltraToolbarsManager.ApplicationMenu"/>.
	/// </summary>
	/// 
	/// <remarks>
	/// <para class="body">
	/// The <b>ApplicationMenuFooterToolbar</b> manages the tools that are displayed in the footer of the menu displayed in the <see cref="UltraToolbarsManager.ApplicationMenu"/>. The ApplicationMenuFooterToolbar can be accessed via the <see cref="ApplicationMenu.FooterToolbar"/> property of the ApplicationMenu.
	/// </para>
	/// <para class="body">
	/// Since there is only one ApplicationMenuFooterToolbar, it cannot be created using <see cref="ToolbarsCollection.Add(string)"/> or <see cref="ToolbarsCollection.Add(string,string)"/> methods of the <see cref="ToolbarsCollection"/>.
	/// </para>
	/// <para class="body">
	/// The singleton nature of the ApplicationMenuFooterToolbar means there is also only one DockableControlPane created that is owned by it and one UltraToolbarDockArea. This footer dockarea is always positioned at the bottom of the application menu popup.
	/// </para>
	/// <para class="body">
	/// The <b>ApplicationMenuFooterToolbar</b> is non-dockable and non-floating.
	/// </para>
	/// <para class="body">
	/// Tools can only be available on the ApplicationMenuFooterToolbar if their respective <see cref="ToolSettings.AvailableOn"/> permits it and it can only be added/removed from the Tools collection of the ApplicationMenuFooterToolbar. Tools added to this toolbar are removed from other toolbars and vice versa.
	/// </para>
	/// </remarks>
	/// 
	/// <seealso cref="UltraToolbarsManager.ApplicationMenu"/>
	/// <seealso cref="UltraToolbarsManager.ApplicationMenuFooterDockAreaTop"/>
	/// 
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ApplicationMenuFooterToolbar : UltraToolbarBase, IDeserializationCallback
	{
		internal const int DEFAULT_TOOL_SPACING = 6;
		internal const int DEFAULT_PADDING_LEFT = 3;
		internal const int DEFAULT_PADDING_TOP = 2;
		internal const int DEFAULT_PADDING_RIGHT = 3;
		internal const int DEFAULT_PADDING_BOTTOM = 1;

		private ApplicationMenu						fileMenu;
		private ApplicationMenuFooterToolbarSettings		settings;
		private ApplicationMenuFooterToolbarSettingsResolved   settingsResolved;
		private UltraToolbarsManager                manager;


		#region Constructor

		/// <summary>
		/// The manager is taken from the menu's ribbon at construction, so fileMenu must be
		/// non-null and must have a Ribbon.
		/// </summary>
		internal ApplicationMenuFooterToolbar( ApplicationMenu fileMenu ) 
		{
			this.fileMenu = fileMenu;
			this.manager = fileMenu.Ribbon.ToolbarsManager;
		}

		#endregion	// Constructor

		#region Deserialization Constructor

        /// <summary>
        /// Initializes a new <b>ApplicationMenuFooterToolbar</b> instance that is configured from the specified serialization parameters.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
		protected ApplicationMenuFooterToolbar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Only the "Settings" entry is read here; every other entry is left to the base
			// constructor. The change subscription for the restored settings is added later, in
			// OnDeserialization.
			foreach(SerializationEntry entry in info)
			{
				switch (entry.Name)
				{			
					#region PropertyIds.Settings
					case "Settings" : 
						// The current field value is passed as the fallback, and the field is
						// still null at this point.
						settings = (ApplicationMenuFooterToolbarSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( ApplicationMenuFooterToolbarSettings ), this.settings );
						break;
					#endregion //PropertyIds.Settings

				}
			}
		}

		#endregion //Deserialization Constructor	

		#region Base Overrides

		#region AccessibilityNotifyClientsInternal

		internal override void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			// The footer dock area may be missing, disposed or being disposed while the menu
			// closes. Notifications are dropped in those cases rather than sent to a dead control.
			UltraToolbarsDockArea footerArea = this.ApplicationMenu.FooterDockArea;

			if ( null == footerArea || footerArea.IsDisposed || footerArea.Disposing )
				return;

			footerArea.AccessibilityNotifyClientsInternal(accEvent, childID);
		}

		#endregion //AccessibilityNotifyClientsInternal

		#region AccessibleParent

		internal override System.Windows.Forms.AccessibleObject AccessibleParent
		{
			get
			{
				// This returns null when the menu has no agent or its popup is not an
				// ApplicationMenuControl, for example while the popup is not shown.
				if ( null != this.ApplicationMenu && null != this.ApplicationMenu.MenuAgent )
				{
					ApplicationMenuControl menu = this.ApplicationMenu.MenuAgent.PopupControl as ApplicationMenuControl;

					if ( null != menu )
						return menu.AccessibilityObject;

				}

				return null;
			}
		}

		#endregion // AccessibleParent

		#region AreTransitionsEnabled

		internal override bool AreTransitionsEnabled
		{
			get
			{
				// This is a bit test on a flags value. Transitions apply only when the
				// ToolbarShowHide bit is set and a manager is available.
				return null != this.ToolbarsManager && 0 != (this.ToolbarsManager.TransitionAreasResolved & TransitionAreas.ToolbarShowHide);
			}
		}

		#endregion //AreTransitionsEnabled

		#region CanBeDragged

		internal override bool CanBeDragged
		{
			get
			{
				return false;
			}
		}

		#endregion //CanBeDragged            

		#region Clone

		internal override UltraToolbarBase Clone()
		{
			// Cloning always throws, because there is only one footer toolbar per application
			// menu. Callers that clone toolbars generically must skip this type.
			throw new NotSupportedException("The File Menu Footer Toolbar can not be cloned.");
		}

		#endregion //Clone

		#region ExtraTools

		internal override ToolBase[] ExtraTools
		{
			get
			{
				// The array holds either zero items or only the new-tool placeholder, so its
				// length is always 0 or 1.
				int count = 0;
				if( null != this.Tools.NewToolPlaceHolder )
					count++;

				ToolBase[] extraTools = new ToolBase[ count ];
				int i = 0;

				if( null != this.Tools.NewToolPlaceHolder )
					extraTools[i++] = this.Tools.NewToolPlaceHolder;

				return extraTools;
			}
		}

		#endregion //ExtraTools

		#region GetObjectData

        /// <summary>
        /// Called when an object is being serialized.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> instance used to provide an <see cref="SerializationInfo.GetValue"/> method, as well as an <see cref="SerializationInfo.AddValue"/> method for use in indicating which values need to be serialized.</param>
        /// <param name="context">The <see cref="StreamingContext"/> structure that provides the context for the serialization, including any <see cref="System.Runtime.Serialization.ISurrogateSelector"/> objects that may be present.</param>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			// Settings are written only when they hold a non-default value, so an untouched footer
			// adds no "Settings" entry. ShouldSerializeSettings reads the field directly and never
			// creates the settings object.
			if ( this.ShouldSerializeSettings() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Settings", this.settings);

			// Call base class last
			base.GetObjectData (info, context);
		}

		#endregion //GetObjectData

		#region Initialize

		internal override void Initialize(object owner)
		{
			// If the owner is not an ApplicationMenu, fileMenu becomes null and the manager from
			// the earlier assignment stays unchanged.
			this.fileMenu = owner as ApplicationMenu;

			if ( null != this.fileMenu )
				this.manager = this.fileMenu.Ribbon.ToolbarsManager;

			base.Initialize(owner);

			// Settings are initialized after the base so that they see a fully initialized owner.
			// A null field means settings were never created or restored, and nothing is done.
			if ( settings != null )
			{
				settings.Initialize (this);
			}
		}

		#endregion

		#region Key

		/// <summary>
		/// Gets or sets an identification string that is permanently associated with this object. The string can be used to get references to objects in collections that support keyed items.
		/// </summary>
		/// <remarks>
		/// <p class="body">You cannot change the key value on the ApplicationMenuFooterToolbar because it is fixed and used internally.</p>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]  
		new public string Key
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

		#endregion //Key

		#region Navigate

		internal override AccessibleObject Navigate( AccessibleNavigation navdir )
		{
			// Up and Previous lead to the menu's right tool area. First and last child are
			// delegated to the footer dock area. Every other direction, or a missing dock area,
			// yields null.
			switch ( navdir )
			{
				case AccessibleNavigation.Up:
				case AccessibleNavigation.Previous:
					return this.ApplicationMenu.ToolAreaRight.AccessibilityObject;

				case AccessibleNavigation.FirstChild:
				case AccessibleNavigation.LastChild:
				{
					UltraToolbarsDockArea footerArea = this.ApplicationMenu.FooterDockArea;

					if ( null != footerArea )
						return footerArea.NavigateToolbar( this, navdir );
				}
					break;
			}

			return null;
		}

		#endregion // Navigate

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a major change is made to a sub object such as
		/// a setting or appearance.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// If tools are added or removed from the Tools collection we need
			// to dirty child elements.
			if ( propChange.Source == this.Tools && this.ToolbarsManager != null )
			{
				// The element may not exist yet, for example before the footer has been displayed,
				// so dirtying is skipped then.
				UIElement uiElement = this.UIElement;

				if (uiElement != null)
					uiElement.DirtyChildElements();
			}

			// Changes from the settings object are re-raised as a Settings change on this toolbar
			// and are not passed to the base. Every other source, including the Tools collection,
			// still goes to the base handler.
			if ( propChange.Source == this.settings)
			{
				this.NotifyPropChange( PropertyIds.Settings, propChange );
			}
			else
				base.OnSubObjectPropChanged (propChange);
		}

		#endregion // OnSubObjectPropChanged

		#region PaddingTopResolved

		internal override int PaddingTopResolved
		{
			get
			{
				return this.SettingsResolved.PaddingTopResolved;
			}
		}
		#endregion //PaddingTopResolved

		#region PaddingBottomResolved

		internal override int PaddingBottomResolved
		{
			get
			{
				return this.SettingsResolved.PaddingBottomResolved;
			}
		}
		#endregion //PaddingBottomResolved

		#region PaddingLeftResolved

		internal override int PaddingLeftResolved
		{
			get
			{
				return this.SettingsResolved.PaddingLeftResolved;
			}
		}
		#endregion //PaddingLeftResolved

		#region PaddingRightResolved

		internal override int PaddingRightResolved
		{
			get
			{
				return this.SettingsResolved.PaddingRightResolved;
			}
		}
		#endregion //PaddingRightResolved

		#region Reset

		/// <summary>
		/// Resets all properties to their default values for the <b>ApplicationMenuFooterToolbar</b>.
		/// </summary>
		public override void Reset()
		{
			this.ResetSettings();
			base.Reset();
		}

		#endregion // Reset

		#region ResolveDefaultAppearance

		/// <summary>
		/// A default is filled in only for properties that are still requested. Each one's flag is
		/// cleared so the base resolution does not overwrite it. Anything an earlier stage already
		/// resolved keeps its value.
		/// </summary>
		internal override void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 )
			{
				appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuFooterGradientDark;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( (requestedProps & AppearancePropFlags.BackColor2) != 0 )
			{
				appearance.BackColor2 = Office2007ColorTable.Colors.ApplicationMenuFooterGradientLight;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ( (requestedProps & AppearancePropFlags.BackGradientStyle) != 0 )
			{
				appearance.BackGradientStyle = GradientStyle.HorizontalBump;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			base.ResolveDefaultAppearance (ref appearance, ref requestedProps);
		}

		#endregion // ResolveDefaultAppearance

		#region SettingsInternal

		internal override ToolbarSettingsBase SettingsInternal
		{
			get
			{
				return this.Settings;
			}
		}
		#endregion //SettingsInternal

		#region ShowToolTipsResolved

		internal override bool ShowToolTipsResolved
		{
			get
			{
				return this.SettingsResolved.ShowToolTipsResolved;
			}
		}

		#endregion // ShowToolTipsResolved

		#region ToolbarsManager

		/// <summary>
		/// Gets the <see cref="UltraToolbarsManager"/> to which the <see cref="UltraToolbarBase"/> belongs.
		/// </summary>
		public override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// While the manager is initializing, this returns null, as it does when there is
				// no manager. Every member that checks ToolbarsManager for null (UIRole,
				// AreTransitionsEnabled, the tooltip and large-image fallbacks) therefore acts as
				// if there were no manager during that time.
				if ( null == this.manager || this.manager.Initializing )
					return null;

				return this.manager;
			}
		}

		#endregion //ToolBarsManager            

		#region ToolbarType

		internal override ToolbarType ToolbarType
		{
			get
			{
				return ToolbarType.ApplicationMenuFooterToolbar;
			}
		}

		#endregion //ToolbarType				

		#region ToolDisplayStyleResolved

		internal override ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				return this.SettingsResolved.ToolDisplayStyleResolved;
			}
		}

		#endregion // ToolDisplayStyleResolved

		#region ToolSpacingResolved

		internal override int ToolSpacingResolved
		{
			get
			{
				return this.SettingsResolved.ToolSpacingResolved;
			}
		}
		#endregion //ToolSpacingResolved

		#region UIElementType

		internal override Type UIElementType
		{
			get
			{
				return typeof(ToolbarUIElement);
			}
		}

		#endregion // UIElementType		

		#region UIRole

		/// <summary>
		/// Returns the role associated with the object.
		/// </summary>
		/// <remarks>
		/// <p class="body">This value will not be null reference and cannot be changed.</p>
		/// </remarks>
		public override UIRole UIRole
		{
			get
			{
				if (this.ToolbarsManager == null)
					return null;

				// This returns null when no manager is available, even though the remarks say the
				// value will not be null.
				return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.ApplicationMenuFooterToolbar );
			}
		}

		#endregion // UIRole		

		#region UseLargeImagesResolved

		internal override bool UseLargeImagesResolved
		{
			get
			{
				return this.SettingsResolved.UseLargeImagesResolved;
			}
		}
		#endregion //UseLargeImagesResolved

		#region WrapTools

		/// <summary>
		/// This is fixed to true and does not depend on settings.
		/// </summary>
		internal override bool WrapTools
		{
			get
			{
				// The menu footer toolbar should always wrap the tools since it isn't affected
				// by the size of the menu which is dynamic but is based upon the content
				// (i.e. the max size of the menu).
				return true;
			}
		}
		#endregion //WrapTools
		#endregion // Base Overrides

		#region Methods

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the ApplicationMenuFooterToolbar properties should be persisted; otherwise, false.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is called by development tools like the Microsoft Visual Studio Form Designer to determine which properties of the object need to be persisted. The object only needs to persist property values that are not equal to their defaults. If the value of some property is the same as its default, it does not need to be persisted. Rather, the forms code generator only regenerates the values of properties that the ShouldSerialize&lt;property&gt; method identifies as needing persistence.</p>
		/// </remarks>
		/// <returns>True if any of the ApplicationMenuFooterToolbar properties has a value that should be persisted; otherwise, false.</returns>
		/// <seealso cref="Reset()"/>
		public bool ShouldSerialize()
		{
			// This returns true if any one of the listed properties differs from its default.
			// Settings count only when the object exists and has a non-default value.
			return this.ShouldSerializeAccessibleDescription() ||
				this.ShouldSerializeAccessibleName() ||				
				this.ShouldSerializeKey() ||
				this.ShouldSerializeSettings() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeTools();
		}

		#endregion // ShouldSerialize

		#region SyncAppearances

		internal void SyncAppearances( AppearancesCollection appearances )
		{
			// This does nothing if settings were never created.
			if ( null != this.settings )
				this.settings.SyncAppearances( appearances );
		}

		#endregion // SyncAppearances

		#endregion	// Methods

		#region IDeserializationCallback Members

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if ( null != this.settings )
			{
				// This subscribes the same handler that the Settings getter attaches when it
				// creates the object lazily. A deserialized settings object is assigned straight
				// to the field, so without this its changes would never reach the toolbar.
				this.settings.SubObjectPropChanged += new PropChangeEventHandler (base.SubObjectPropChangeHandler);
			}
		}

		#endregion

		#region Properties

		#region ApplicationMenu

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenu"/> associated with this <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar"/>.
		/// </summary>
		[Browsable(false)]
		public ApplicationMenu ApplicationMenu
		{
			get{ return this.fileMenu; }
		}

		#endregion //ApplicationMenu

		#region Settings	
	
		/// <summary>
		/// Returns an object containing the settings associated with this <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar"/>.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenuFooterToolbar_P_Settings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		public ApplicationMenuFooterToolbarSettings Settings
		{
			// The first read creates the settings and hooks up change notification. Reading any
			// resolved value goes through this getter, so it also creates the settings object.
			get 
			{ 
				if ( null == this.settings )
				{
					this.settings = new ApplicationMenuFooterToolbarSettings( this );

					this.settings.SubObjectPropChanged += new PropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Determines whether or not to serialize the <see cref="Settings"/> related properties.  
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used at design-time to determine if the <see cref="Settings"/> should be persisted. If there are custom settings that should be persisted they will be returned.</p>
		/// </remarks>
		/// <returns>True if the custom settings should be serialized.</returns>
		/// <seealso cref="Settings"/>
		protected bool ShouldSerializeSettings()
		{
			return ( null != this.settings && this.settings.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the customizable properties to their default values.
		/// </summary>
		/// <seealso cref="Settings"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSettings()
		{
			// If settings were never created, there is nothing to reset, and no settings object is
			// created here.
			if ( null != this.settings )
				this.settings.Reset();
		}

		#endregion //Settings
		
		#region SettingsResolved
	
		/// <summary>
		/// Returns an object (<see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbarSettingsResolved"/>) containing the resolved settings associated with this <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar"/>.
		/// </summary>
		/// <remarks>
		/// <br/><b>Note:</b> Some of the setting's properties are resolved based upon the, so the SettingsResolved object exposes the correct values based upon this precedence.
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ApplicationMenuFooterToolbarSettingsResolved SettingsResolved
		{
			get 
			{ 
				// This is created once and kept. It holds no values of its own; every read goes
				// back to the current Settings.
				if ( null == this.settingsResolved )
					this.settingsResolved = new ApplicationMenuFooterToolbarSettingsResolved( this );

				return this.settingsResolved; 
			}
		}

		#endregion //SettingsResolved
		
		#endregion //Properties

		#region ApplicationMenuFooterToolbarAccessibleObject

		/// <summary>
		/// Accessible Object for the <see cref="ApplicationMenuFooterToolbar"/>.
		/// </summary>
		public partial class ApplicationMenuFooterToolbarAccessibleObject : ToolbarAccessibleObject
		{
			#region Private Members

			private ApplicationMenuFooterToolbar applicationMenuFooterToolbar;

			#endregion //Private Members

			#region Constructor
			/// <summary>
			/// Creates a new instance of the <see cref="ApplicationMenuFooterToolbarAccessibleObject"/> class.
			/// </summary>
			public ApplicationMenuFooterToolbarAccessibleObject(ApplicationMenuFooterToolbar applicationMenuFooterToolbar)
				:base( applicationMenuFooterToolbar )
			{
				this.applicationMenuFooterToolbar = applicationMenuFooterToolbar;
			}
			#endregion //Constructor                        			

			#region Name

			/// <summary>
			/// Gets or sets a name for the object.
			/// </summary>
			public override string Name
			{
				get
				{
					// A null or empty accessible name falls back to the localized default name.
					string name = this.applicationMenuFooterToolbar.AccessibleName;

					if ( null != name && name.Length > 0 )
						return name;

					return SR.GetString( "AccessibleName_ApplicationMenuFooterToolbar" );
				}
				set
				{
					this.applicationMenuFooterToolbar.AccessibleName = value;
				}
			}

			#endregion // Name

			#region Parent

			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					return this.applicationMenuFooterToolbar.AccessibleParent;
				}
			}

			#endregion // Parent

			#region ApplicationMenuFooterToolbar

			/// <summary>
			/// Returns the ApplicationMenuFooterToolbar associated with the AccessibleObject.
			/// </summary>
			public ApplicationMenuFooterToolbar ApplicationMenuFooterToolbar
			{
				get
				{
					return this.applicationMenuFooterToolbar;
				}
			}            
			#endregion //ApplicationMenuFooterToolbar
		}
		#endregion //ApplicationMenuFooterToolbarAccessibleObject
	}
	#endregion //ApplicationMenuFooterToolbar
	
	#region ToolbarSettingsBase
	
	/// <summary>
	/// A class from which all Toolbar settings objects derive.	
	/// </summary>
	public abstract partial class ToolbarSettingsBase : SettingsBase
	{
		#region Private Members

		/// <summary>
		/// -1 is the "not set" marker for all five values. Only -1 is skipped when serializing, and
		/// only -1 makes the resolved properties use the footer defaults. Any other value, even a
		/// different negative, is used as given.
		/// </summary>
		private int paddingTop = -1;
		private int paddingBottom = -1;
		private int paddingLeft = -1;
		private int paddingRight = -1;
  		private int toolSpacing = -1;

		#endregion //Private Members
		#region Constructor
		internal ToolbarSettingsBase( Object owner ) :	base( owner )
		{
		}
		#endregion //Constructor

		#region Deserialization Constructor
		
		/// <summary>
		/// Initializes a new <b>ToolbarSettingsBase</b> instance that is configured from the specified serialization parameters.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected ToolbarSettingsBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach(SerializationEntry entry in info)
			{
				switch (entry.Name)
				{								
					#region Padding
			
					case "PaddingTop":
						// The field's current value, -1, is the fallback when an entry cannot be
						// read.
						this.paddingTop = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.paddingTop);
						break;
					case "PaddingBottom":
						this.paddingBottom = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.paddingBottom);
						break;
					case "PaddingLeft":
						this.paddingLeft = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.paddingLeft);
						break;
					case "PaddingRight":
						this.paddingRight = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.paddingRight);
						break;
					#endregion //Padding
				
					#region ToolSpacing
				
					case "ToolSpacing":
						this.toolSpacing = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.toolSpacing);
						break;
					#endregion //ToolSpacing
				}
			}	
		}

		#endregion //Deserialization Constructor

		#region Base Class Overrides

		#region GetObject

		/// <summary>
		/// Called when the object is being serialized.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> instance used to provide an <see cref="SerializationInfo.GetValue"/> method, as well as an <see cref="SerializationInfo.AddValue"/> method for use in indicating which values need to be serialized.</param>
		/// <param name="context">The <see cref="StreamingContext"/> structure that provides the context for the serialization, including any <see cref="System.Runtime.Serialization.ISurrogateSelector"/> objects that may be present.</param>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Call base class first
			base.GetObjectData(info, context);
			
			// Each value is written only when it is not -1. An absent entry therefore restores as
			// -1, the unset state.
			if (this.ShouldSerializePaddingTop())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "PaddingTop", this.paddingTop);
			
			if (this.ShouldSerializePaddingBottom())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "PaddingBottom", this.paddingBottom);
			
			if (this.ShouldSerializePaddingLeft())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "PaddingLeft", this.paddingLeft);
			
			if (this.ShouldSerializePaddingRight())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "PaddingRight", this.paddingRight);
			
			if (this.ShouldSerializeToolSpacing())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolSpacing", this.toolSpacing);
		}

		#endregion //GetObject
		#endregion //Base Class Overrides

		#region Properties
		#region PaddingTop

		/// <summary>
		/// Gets or sets the top padding for the toolbar's tools. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a value specifying how much spacing there should be between the top of the toolbar and its tools. You can specify an integer or you can set the value to -1 to restore the default value. 
		/// At runtime, the effective value is -1 and PaddingTop represents the resolved top padding value. </p>
		/// </remarks>
		/// <seealso cref="PaddingBottom"/>
		/// <seealso cref="PaddingLeft"/>
		/// <seealso cref="PaddingRight"/>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingTop")]
		[LocalizedCategory("LC_Appearance")]
		public int  PaddingTop 
		{ 
			get	{ return this.paddingTop; } 
			set
			{ 
				// Setting the current value again does nothing: there is no modification check and
				// no notification. Only a real change calls VerifyCanBeModified, before the field
				// is changed.
				if (value != this.paddingTop)
				{
					this.VerifyCanBeModified();

					this.paddingTop = value;

					this.NotifyPropChange( PropertyIds.PaddingTop );
				}
			}
		}

		/// <summary>
		/// Returns true if the PaddingTop property should be serialized to the code.
		/// </summary>
		protected internal bool ShouldSerializePaddingTop()
		{ 
			return this.paddingTop != -1; 
		}

		/// <summary>
		/// Resets the Padding Top property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPaddingTop()
		{ 
			this.PaddingTop = -1;
		}

		#endregion // PaddingTop

		#region PaddingBottom

		/// <summary>
		/// Gets or sets the bottom padding for the toolbar's tools. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a value specifying how much spacing there should be between the bottom of the toolbar and its tools. You can specify an integer or you can set the value to -1 to restore the default value. 
		/// At runtime, the effective value is -1 and PaddingBottom represents the resolved bottom padding value.</p>
		/// </remarks>
		/// <seealso cref="PaddingTop"/>
		/// <seealso cref="PaddingLeft"/>
		/// <seealso cref="PaddingRight"/>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingBottom")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingBottom 
		{ 
			get	{ return this.paddingBottom; } 
			set
			{ 
				if (value != this.paddingBottom)
				{
					this.VerifyCanBeModified();

					this.paddingBottom = value;

					this.NotifyPropChange( PropertyIds.PaddingBottom );
				}
			}
		}

		/// <summary>
		/// Returns true if the PaddingBottom property should be serialized to the code.
		/// </summary>
		protected internal bool ShouldSerializePaddingBottom()
		{ 
			return this.paddingBottom != -1; 
		}

		/// <summary>
		/// Resets the Padding Bottom property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPaddingBottom()
		{ 
			this.PaddingBottom = -1;
		}

		#endregion // PaddingBottom

		#region PaddingLeft

		/// <summary>
		/// Gets or sets the left padding for the toolbar's tools. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a value specifying how much spacing there should be between the left side of the toolbar and its tools. You can specify an integer or you can set the value to -1 to restore the default value. 
		/// At runtime, the effective value is -1 and PaddingLeft represents the resolved left padding value.</p>
		/// </remarks>
		/// <seealso cref="PaddingTop"/>
		/// <seealso cref="PaddingBottom"/>
		/// <seealso cref="PaddingRight"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingLeft")]
		public int PaddingLeft 
		{ 
			get { return this.paddingLeft; } 
			set
			{ 
				if (value != this.paddingLeft)
				{						
					this.VerifyCanBeModified();

					this.paddingLeft = value;

					this.NotifyPropChange( PropertyIds.PaddingLeft );
				}
			}
		}

		/// <summary>
		/// Returns true if the PaddingLeft property should be serialized to the code.
		/// </summary>
		protected internal bool ShouldSerializePaddingLeft()
		{ 
			return	this.paddingLeft != -1; 
		}

		/// <summary>
		/// Resets the Padding Left property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPaddingLeft()
		{ 
			this.PaddingLeft = -1;
		}
		#endregion PaddingLeft

		#region PaddingRight

		/// <summary>
		/// Gets or sets the right padding for the toolbar's tools. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a value specifying how much spacing there should be between the right side of the toolbar and its tools. You can specify an integer or you can set the value to -1 to restore the default value. 
		/// At runtime, the effective value is -1 and PaddingRight represents the resolved right padding value.</p>
		/// </remarks>
		/// <seealso cref="PaddingTop"/>
		/// <seealso cref="PaddingBottom"/>
		/// <seealso cref="PaddingLeft"/>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingRight")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingRight 
		{ 
			get	{ return this.paddingRight; } 
			set
			{ 
				if (value != this.paddingRight)
				{
					this.VerifyCanBeModified();
					
					this.paddingRight = value;

					this.NotifyPropChange( PropertyIds.PaddingRight );
				}
			}
		}

		/// <summary>
		/// Returns true if the PaddingRight property should be serialized to the code.
		/// </summary>
		protected internal bool ShouldSerializePaddingRight()
		{ 
			return	this.paddingRight != -1; 
		}

		/// <summary>
		/// Resets the Padding Right property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPaddingRight()
		{ 
			this.PaddingRight = -1;
		}

		#endregion // PaddingRight

		#region ToolSpacing

		/// <summary>
		/// Gets or sets how much space to add horizontally between tools in the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a value specifying how much horizontal spacing to add between tools in the toolbar. You can specify an integer or you can set the value to -1 to restore the default value. 
		/// At runtime, the effective value is -1 and ToolSpacing represents the resolved spacing value .</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolbarSettings_P_ToolSpacing")]
		public int ToolSpacing 
		{ 
			get	{ return ( this.toolSpacing ); } 
			set
			{ 
                if ( value != this.toolSpacing )
				{
					this.VerifyCanBeModified();
					
					this.toolSpacing = value;

					this.NotifyPropChange( PropertyIds.ToolSpacing );
				}
			}
		}

		/// <summary>
		/// Returns true if the ToolSpacing property should be serialized to the code.
		/// </summary>
		protected internal bool ShouldSerializeToolSpacing()
		{ 
			return	this.toolSpacing != -1; 
		}

		/// <summary>
		/// Resets the tool spacing value to its default.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetToolSpacing()
		{ 
			this.ToolSpacing = -1;
		}
		#endregion //ToolSpacing
		#endregion //Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Resets all properties to their default values for the settings instance.
		/// </summary>
		public override void Reset()
		{
			// The base reset runs first. Each value is then reset through its property setter, so
			// a notification is raised only for values that were actually set.
			base.Reset();

			this.ResetPaddingBottom();
			this.ResetPaddingLeft();
			this.ResetPaddingRight();
			this.ResetPaddingTop();
			this.ResetToolSpacing();
		}

		#endregion //Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the Settings properties should be persisted; otherwise, false.
		/// </summary>
		/// <returns>True if any of the Settings properties has a value that should be persisted; otherwise, false.</returns>
		/// <seealso cref="Reset()"/>
		protected internal override bool ShouldSerialize()
		{
			// This returns true as soon as the base or any one value differs from -1.
			return base.ShouldSerialize() ||
				   this.ShouldSerializePaddingBottom() ||
				   this.ShouldSerializePaddingLeft() ||
				   this.ShouldSerializePaddingRight() ||
				   this.ShouldSerializePaddingTop() ||
				   this.ShouldSerializeToolSpacing();
		}

		#endregion //ShouldSerialize

		#endregion //Methods
	}
	#endregion //ToolbarSettingsBase

	#region ApplicationMenuFooterToolbarSettings

	/// <summary>
	/// An object containing property settings, which become the default settings for the corresponding properties of any <b>ApplicationMenuFooterToolbar</b> whose <b>Settings</b> property is set to this instance. 
	/// </summary>
	/// <seealso cref="UltraToolbarsManager.ApplicationMenuFooterDockAreaTop"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar.Settings"/>
	/// <seealso cref="UltraToolbarsSettings"/>
	/// <seealso cref="SettingsBase"/>
	/// <seealso cref="ApplicationMenuFooterToolbarSettingsResolved"/>
	/// <seealso cref="Appearance"/>
	/// <seealso cref="AppearanceData"/>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="AppearancesCollection"/>
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ApplicationMenuFooterToolbarSettings : ToolbarSettingsBase, ISerializable
	{
		#region Constructor
		internal ApplicationMenuFooterToolbarSettings( Object owner ) :	base( owner )
		{
		}
		#endregion //Constructor

		#region Serialization Related

		#region Deserialization Constructor
		
		/// <summary>
		/// Initializes a new <b>ApplicationMenuFooterToolbarSettings</b> instance that is configured from the specified serialization parameters.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected ApplicationMenuFooterToolbarSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion // Deserialization Constructor

		#region ISerializable Members

		/// <summary>
		/// The explicit interface implementation simply forwards to the protected GetObjectData
		/// chain. That chain writes only the non-default entries.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData (info, context);
		}

		#endregion	// ISerializable Members
		
		#endregion // Serialization Related
	}
	#endregion //ApplicationMenuFooterToolbarSettings
	
	#region ApplicationMenuFooterToolbarSettingsResolved
	/// <summary>
	/// An object that returns the resolved settings for an <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar"/>. 
	/// </summary>
	/// <seealso cref="ApplicationMenuFooterToolbarSettings"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar.Settings"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar.SettingsResolved"/>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.AppearancesCollection"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.ApplicationMenuFooterDockAreaTop"/>
	public partial class ApplicationMenuFooterToolbarSettingsResolved
	{
		#region Private Members

		private ApplicationMenuFooterToolbar toolbar;
		
		#endregion //Private Members

		#region Constructor
		internal ApplicationMenuFooterToolbarSettingsResolved( ApplicationMenuFooterToolbar toolbar )
		{
			this.toolbar = toolbar;
		}
		#endregion //Constructor
		
		#region Methods
	
		#region PaddingBottomResolved

		/// <summary>
		/// Returns the resolved PaddingBottom property setting for the toolbar.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> If the Tool Settings' PaddingBottom is not set, a default value is returned by this property.</p>
		/// </remarks>
		public int PaddingBottomResolved
		{
			get
			{ 
				// Any value other than -1 is returned as set. With nothing set, the result is the
				// footer default, which is 1 for the bottom.
				if (this.toolbar.Settings.PaddingBottom != -1)
					return this.toolbar.Settings.PaddingBottom;

				return ApplicationMenuFooterToolbar.DEFAULT_PADDING_BOTTOM;
			}
		}

		#endregion //PaddingBottomResolved
		
		#region PaddingTopResolved
	
		/// <summary>
		/// Returns the resolved PaddingTop property setting for the toolbar.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> If the Tool Settings' PaddingTop is not set, a default value is returned by this property.</p>
		/// </remarks>
		public int PaddingTopResolved
		{
			get
			{ 
				// If PaddingTop is -1, the result is 2. If it is set to 0, the result is 0.
				if (this.toolbar.Settings.PaddingTop != -1)
					return this.toolbar.Settings.PaddingTop;

				return ApplicationMenuFooterToolbar.DEFAULT_PADDING_TOP;
			}
		}

		#endregion //PaddingTopResolved

		#region PaddingLeftResolved
	
		/// <summary>
		/// Returns the resolved PaddingLeft property setting for the toolbar.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> If the Tool Settings' PaddingLeft is not set, a default value is returned by this property.</p>
		/// </remarks>
		public int PaddingLeftResolved
		{
			get
			{ 
				// If PaddingLeft is -1, the result is 3.
				if (this.toolbar.Settings.PaddingLeft != -1)
					return this.toolbar.Settings.PaddingLeft;

				return ApplicationMenuFooterToolbar.DEFAULT_PADDING_LEFT;
			}
		}

		#endregion //PaddingLeftResolved
		
		#region PaddingRightResolved
	
		/// <summary>
		/// Returns the resolved PaddingRight property setting for the toolbar.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> If the Tool Settings' PaddingRight is not set, a default value is returned by this property.</p>
		/// </remarks>
		public int PaddingRightResolved
		{
			get
			{ 	
				// If PaddingRight is -1, the result is 3.
				if (this.toolbar.Settings.PaddingRight != -1)
					return this.toolbar.Settings.PaddingRight;
				
				return ApplicationMenuFooterToolbar.DEFAULT_PADDING_RIGHT;
			}
		}

		#endregion //PaddingRightResolved
		
		#region ShowToolTipsResolved

		/// <summary>
		/// Returns or sets a value that determines if Tooltips should be displayed for tools in the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the toolbar's <b>ShowToolTips</b> is set to Default, the toolbar will use the value of the <see cref="UltraToolbarsManager.ShowToolTips"/> property of the manager.</p>
		/// </remarks>
		/// <seealso cref="ToolbarSettingsBase.ShowToolTips"/>
		/// <seealso cref="UltraToolbarsManager.ShowToolTips"/>
		public bool ShowToolTipsResolved 
		{
			get
			{
				// An explicit True or False on the toolbar wins. With Default, tooltips are off
				// only when a manager is available and its ShowToolTips is false. With no manager,
				// or while it is initializing, the result is true.
				if( DefaultableBoolean.Default != this.toolbar.Settings.ShowToolTips )
					return DefaultableBoolean.True == this.toolbar.Settings.ShowToolTips;

				// fall back to the manager's setting
				//
				if ( null != this.toolbar.ToolbarsManager && !this.toolbar.ToolbarsManager.ShowToolTips )
					return false;

				// otherwise, return the default
				//
				return true;
			}
		}

		#endregion //ShowToolTipsResolved

		#region ToolDisplayStyleResolved

		/// <summary>
		/// Returns the value that determines how to display tools in the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ToolDisplayStyleResolved</b> value is used to determine the layout style of the tools in the toolbar.</p>
		/// </remarks>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{	
				// Default resolves to DefaultForToolType; any other style is returned unchanged.
				if ( ToolDisplayStyle.Default != this.toolbar.Settings.ToolDisplayStyle )
					return this.toolbar.Settings.ToolDisplayStyle;
				
				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		#endregion //ToolDisplayStyleResolved
		
		#region ToolSpacingResolved

		/// <summary>
		/// Returns the resolved ToolSpacing setting for the toolbar.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> If the Tool Settings' ToolSpacing is not set, a default value is returned by this property.</p>
		/// </remarks>
		public int ToolSpacingResolved
		{
			get
			{ 
				// If ToolSpacing is -1, the resolved spacing is 6. An explicit 0 gives no extra
				// space between tools.
				if( this.toolbar.Settings.ToolSpacing != -1 )
					return this.toolbar.Settings.ToolSpacing;

				return ApplicationMenuFooterToolbar.DEFAULT_TOOL_SPACING;
			}
		}

		#endregion //ToolSpacingResolved
		
		#region UseLargeImagesResolved
		
		/// <summary>
		/// Resolves a boolean value that determines the size of the images in the tools when displayed in the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the toolbar's <b>UseLargeImages</b> property is set to Default, the toolbar resolves to the value of the <see cref="UltraToolbarsManager.UseLargeImagesOnToolbar"/> property of the UltraToolbarsManager.</p>
		/// <p class="body">The toolbar's UseLargeImages property affects which image to use from a <see cref="ToolBase.LargeImageSettings"/> object. The respective image is still limited by the <see cref="ToolSettings.LargeImageSize"/> property.</p>
		/// </remarks>
		public bool UseLargeImagesResolved 
		{
			get
			{					
				// An explicit True or False on the toolbar wins. With Default, the result comes
				// from the manager's resolved setting. When no manager is available, for example
				// during initialization, the result is false.
				if( DefaultableBoolean.Default != this.toolbar.Settings.UseLargeImages )
					return DefaultableBoolean.True == this.toolbar.Settings.UseLargeImages;
				
				if ( null != this.toolbar.ToolbarsManager )
					return this.toolbar.ToolbarsManager.UseLargeImagesOnToolbarResolved;

				return false;
			}
		}

		#endregion //UseLargeImagesResolved
		#endregion //Methods
	}
	#endregion //ApplicationMenuFooterToolbarSettingsResolved
}
