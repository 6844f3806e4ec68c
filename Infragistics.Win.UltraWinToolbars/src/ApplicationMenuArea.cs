using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.AppStyling;
using runtimeSerialization = System.Runtime.Serialization;


namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuArea

	/// <summary>
	/// Base class for application menu areas
	/// </summary>
	[Serializable()]
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public abstract class ApplicationMenuArea : SubObjectBase, IToolsCollectionOwner, runtimeSerialization.ISerializable, runtimeSerialization.IDeserializationCallback
	{
		#region Private members

		/// <summary>
		/// Backing variable for MaxWidth
		/// </summary>
		private int maxWidth = DEFAULT_MAXWIDTH;

		/// <summary>
		/// Constant for a maxwidth value indicating that it has not been specified.
		/// </summary>
		private const int DEFAULT_MAXWIDTH = 0;

		/// <summary>
		/// Backing variable for MinWidth
		/// </summary>
		private int minWidth = DEFAULT_MINWIDTH;

		/// <summary>
		/// Constant for a minwidth value indicating that it has not been specified.
		/// </summary>
		private const int DEFAULT_MINWIDTH = 0;
        
        /// <summary>
        /// Backing variable for FileMenu
        /// </summary>
        private ApplicationMenu fileMenu;

        /// <summary>
        /// Backing variable for Settings
        /// </summary>
        private ApplicationMenuAreaSettings settings;

		/// <summary>
		/// Backing variable for Tools
		/// </summary>
		private ToolsCollection tools;


        /// <summary>
        /// Resolved settings object for this instance. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use the <see cref="SettingsResolved"/> to access this object instead of the 
        /// backing variable directly. 
        /// </para>
        /// </remarks>
        private ApplicationMenuAreaSettingsResolved settingsResolved;

		/// <summary>
		/// Cached object returned by the <see cref="NonInheritedTools"/> property.
		/// </summary>
		private NonInheritedTools nonInheritedTools;

		/// <summary>
		/// Cached object returned by the <see cref="AccessibilityObject"/> property.
		/// </summary>
		private System.Windows.Forms.AccessibleObject accessibilityObject = null;
		#endregion Private members

        #region Abstract members

        /// <summary>
        /// Provides access to the <see cref="UIRole"/> object used to resolve the properties for this <see cref="ApplicationMenuArea"/>
        /// </summary>
        [Browsable(false)]
        public abstract UIRole UIRole
        { 
            get; 
        }
        #endregion Abstract members

        #region Abstract Helper members
        /// <summary>
		/// Default Minimum width for this area
		/// </summary>
		internal abstract int DefaultMinWidth
		{
			get;
		}

        /// <summary>
        /// Returns the resolved default state for <see cref="ApplicationMenuAreaSettings.LargeImages"/> on this area
        /// </summary>
        internal abstract bool DefaultUseLargeImages
        {
            get;
        }

        internal abstract int FirstItemIndex
        {
            get;
        }

		internal abstract MenuItemsCollection MenuItems
        {
            get;
        }

        /// <summary>
        /// Returns the <see cref="UIElement"/> assigned to this area. 
        /// </summary>
        protected abstract UIElement UIElement
        {
             get;   
        }

        /// <summary>
        /// Resolves the appearance for the specified role and also looks at the settings on this area for
        /// appearance information.
        /// </summary>
        /// <param name="role">Role to use for resolving the appearance</param>
        /// <param name="appearance">Appearance structure to resolve.</param> 
        /// <param name="requestedProps">Flags indicating which proerties are being resolved. Resolved properties are removed from this flag.</param>
        internal abstract void ResolveAppearance(UIRole role,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps);

        /// <summary>
        /// Returns the <see cref="UIElement"/> for this area, parented to the specified element.
        /// </summary>
        /// <param name="parent">The parent element</param>
        protected internal abstract UIElement GetUIElement(UIElement parent);
        #endregion Abstract Helper members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationMenuArea"/> class with the specified file-menu
		/// </summary>
        /// <param name="fileMenu">File-menu that contains this instance</param>
		internal ApplicationMenuArea( ApplicationMenu fileMenu )
		{
            // The deserialization constructor never sets this field, so Initialize must supply the
            // owning menu before any member that reaches through ApplicationMenu is used.
            this.fileMenu = fileMenu;
		}
        #endregion Constructor

        #region Constructor For Deserialization
#pragma warning disable 1591
        /// <summary>
        /// Only entries that are present overwrite the field initializers, so a width absent from
        /// the stream stays 0, meaning "not specified". The settings and tools read here are not
        /// subscribed to; that wiring happens in OnDeserialization.
        /// </summary>
        protected ApplicationMenuArea(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            foreach (runtimeSerialization.SerializationEntry entry in info)
            {
                switch ( entry.Name )
                {
                    case "MaxWidth":
                        // Utils.DeserializeProperty receives the current value as a fallback,
                        // which is what the field keeps if the entry cannot be converted.
                        this.maxWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.maxWidth);
                        break;
                    case "MinWidth":
                        this.minWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.minWidth);
                        break;					
                    case "Settings":
                        this.settings = (ApplicationMenuAreaSettings)Utils.DeserializeProperty(entry, typeof(ApplicationMenuAreaSettings), this.settings);
                        break;
                    case "Tools":
                        // A restored collection still has no owner wired up until Initialize is
                        // called with the owning menu.
                        this.tools = (ToolsCollection)Utils.DeserializeProperty(entry, typeof(ToolsCollection), this.tools);
                        break;
                    case "Tag":
                        this.DeserializeTag(entry);
                        break;
                }
            }
        }
#pragma warning restore 1591
        #endregion Constructor For Deserialization

        #region Public Properties

        #region FileMenu



        /// <summary>
        /// Returns the <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenu"/> that contains this instance
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ApplicationMenu ApplicationMenu
        {
            get { return this.fileMenu; }
        }
        #endregion FileMenu

        #region MaxWidth

        /// <summary>
        /// Specifies the maximum width of this ApplicationMenuArea.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_ApplicationMenuArea_P_MaxWidth")]
        public int MaxWidth
        {
            get
            {
                return this.maxWidth;
            }
            set
            {
                // Assigning the current value is a no-op, so no change notification is raised.
                if (this.maxWidth != value)
                {
                    // Zero is allowed and means "unspecified", which resolves to DefaultMaxWidth.
                    // Only negative values are rejected.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value", value, 
                            Shared.SR.GetString("ApplicationMenuArea_MaxWidthCannotBeNegative"));

                    this.maxWidth = value;

                    // If MaxWidth has been reduced to smaller than MinWidth, resize MinWidth to match.
                    if (this.MinWidthResolved > this.MaxWidthResolved)
                    {
                        // This goes through the MinWidth setter, which checks MaxWidthResolved <
                        // MinWidthResolved again. Both now resolve to the same value, so the
                        // mutual adjustment stops after one step.
                        this.MinWidth = value;
                    }

                    // The notification comes after any MinWidth adjustment, so MinWidth's own
                    // notification is raised first.
                    this.NotifyPropChange( PropertyIds.MaxWidth );
                }
            }
        }


        /// <summary>
        /// Obtiene o establece un valor que determina cuándo se deberá serializar <see cref="MaxWidth"/>
        /// </summary>
        protected bool ShouldSerializeMaxWidth()
        {
            // Persisted only when an explicit width was set. The resolved default is derived at
            // run time and is never stored.
            return ( this.MaxWidth != DEFAULT_MAXWIDTH );
        }

        /// <summary>
        /// Restablece el valor predeterminado de la propiedad <see cref="MaxWidth"/>
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void ResetMaxWidth()
        {
            this.MaxWidth = DEFAULT_MAXWIDTH;
        }


        /// <summary>
        /// Returns the resolved value of MaxWidth
        /// </summary>
        [Browsable(false)]
        public int MaxWidthResolved
        {
            get
            {
                // Zero is the "not specified" marker, so the value falls back to the per-area
                // default. In the base class that default is the width of the screen's working
                // area.
                if (this.maxWidth == 0)
                    return this.DefaultMaxWidth;

                return this.maxWidth;
            }
        }
        #endregion MaxWidth

        #region MinWidth

        /// <summary>
        /// Specifies the minimum width of this ApplicationMenuArea.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_ApplicationMenuArea_P_MinWidth")]
        public int MinWidth
        {
            get
            {
                return this.minWidth;
            }
            set
            {
                // Equal values are ignored, so the cross-adjustment and the notification only
                // happen on a real change.
                if (this.minWidth != value)
                {
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value", value, 
                            Shared.SR.GetString("ApplicationMenuArea_MinWidthCannotBeNegative"));

                    this.minWidth = value;

                    // If MinWidth has been enlarged to larger than MaxWidth, resize MaxWidth to match.
                    if (this.MaxWidthResolved < this.MinWidthResolved)
                    {
                        // This goes through the MaxWidth setter, whose own check then finds both
                        // resolved values equal, so the recursion ends there.
                        this.MaxWidth = value;
                    }

                    this.NotifyPropChange( PropertyIds.MinWidth );
                }
            }
        }


        /// <summary>
        /// Obtiene o establece un valor que determina cuándo se deberá serializar <see cref="MinWidth"/>
        /// </summary>
        protected bool ShouldSerializeMinWidth()
        {
            return ( this.MinWidth != DEFAULT_MINWIDTH );
        }

        /// <summary>
        /// Restablece el valor predeterminado de la propiedad <see cref="MinWidth"/>
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void ResetMinWidth()
        {
            this.MinWidth = DEFAULT_MINWIDTH;
        }


        /// <summary>
        /// Returns the resolved value of MinWidth
        /// </summary>
        [Browsable(false)]
        public int MinWidthResolved
        {
            get
            {
                // Zero means "not specified" and resolves to the area's DefaultMinWidth: 115 for
                // the left area and 299 for the right area.
                if (this.minWidth == 0)
                    return this.DefaultMinWidth;

                return this.minWidth;
            }
        }
        #endregion MinWidth

        #region NonInheritedTools

        /// <summary>
        /// Returns a non-global accessor to the collection returned by <see cref="Tools"/> where you can <i>only</i> explicitly add and remove tools.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note</b> Adding a tool to the <see cref="Tools"/> collection via this collection does not add it to the global <see cref="UltraToolbarsManager.Tools"/> collection.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable (false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NonInheritedTools NonInheritedTools
        {
            get
            {
				// The wrapper is created once over the current Tools collection and cached, so
				// later callers share the same instance.
				if (this.nonInheritedTools == null)
					this.nonInheritedTools = new NonInheritedTools(this.Tools);

				return this.nonInheritedTools;
            }
        }
        #endregion NonInheritedTools

        #region Settings
        /// <summary>
        /// Obtiene o establece un valor que determina cuándo se deberá serializar <see cref="NonInheritedTools"/>
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeNonInheritedTools()
		{
			// This relies on ShouldSerializeTools to return false when the tools collection was
			// never created, before the wrapper is touched. Otherwise the NonInheritedTools getter
			// would create the tools collection just to count it.
			return this.ShouldSerializeTools() && this.NonInheritedTools.Count > 0;
		}

		/// <summary>
        /// Restablece el valor predeterminado de la propiedad <see cref="NonInheritedTools"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNonInheritedTools()
        {
            // This goes through the NonInheritedTools getter, so the tools collection and the
            // wrapper are created if they did not exist yet.
            this.NonInheritedTools.Clear();
        }
        #endregion NonInheritedTools
        #region Settings

        /// <summary>
        /// Provides access to the <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuAreaSettings"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_ApplicationMenuArea_P_Settings")]
        [LocalizedCategory("LC_Appearance")]
        public ApplicationMenuAreaSettings Settings
        {
            get
            {
                // The settings object is created lazily. Its change events must be hooked at
                // creation so that edits to the settings reach this area's listeners.
                if (this.settings == null)
                {
                    // When first accessed, create the settings object for
                    // the user.
                    //
                    this.settings = new ApplicationMenuAreaSettings(this);

                    // This subscription is made only on this creation path. A settings object
                    // restored from a stream is subscribed in OnDeserialization instead.
                    this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.settings;
            }
        }

        /// <summary>
        /// Indicates whether <see cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuAreaSettings"/> is non-null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSettings
        {
            get
            {
                // Lets callers test for settings without the Settings getter creating an empty
                // object as a side effect.
                return ( null != this.settings );
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ApplicationMenuAreaSettings"/> property should be persisted.
        /// </summary>
        public bool ShouldSerializeSettings() 
        {
            // A settings object that exists but holds only defaults is not persisted.
            return null != this.settings && this.settings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the <see cref="ApplicationMenuAreaSettings"/> property to its default value
        /// </summary>
        public void ResetSettings()
        {
            // The null check avoids creating a settings object just to reset it.
            if( null != this.settings )
            {
                this.settings.Reset();
            }
        }
        #endregion Settings

        #region SettingsResolved

        /// <summary>
        /// Provides access to the resolved settings object of the tool.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ApplicationMenuAreaSettingsResolved SettingsResolved
        {
            get
            {
                // Created on first access and cached; it takes this area as its source when
                // resolving values.
                if ( null == this.settingsResolved )
                    this.settingsResolved = new ApplicationMenuAreaSettingsResolved( this );

                return this.settingsResolved;
            }
        }
        #endregion SettingsResolved

        #region Tools
		/// <summary>
		/// Returns a collection of tools that are in the area.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ApplicationMenuArea_P_Tools")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolsCollection Tools
		{
			get
			{
				// Same lazy pattern as Settings. Change events are hooked only when the collection
				// is created here; a deserialized collection is hooked in OnDeserialization.
				if ( null == this.tools )
				{
					this.tools = new ToolsCollection( this );
					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tools;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Tools"/> is null or empty.
		/// </summary>
		internal bool HasTools
		{
			get
			{
				// Reads the field directly, so checking for tools never creates an empty
				// collection.
				return null != this.tools && this.tools.Count > 0;
			}
		}

		/// <summary>
        /// Obtiene o establece un valor que determina cuándo se deberá serializar <see cref="Tools"/>
        /// </summary>
		public bool ShouldSerializeTools()
		{
			return null != this.tools && this.tools.Count > 0;
		}

		/// <summary>
        /// Restablece el valor predeterminado de la propiedad <see cref="Tools"/>
        /// </summary>
        public void ResetTools()
        {
            // Clearing is skipped when no collection exists, so a reset does not allocate one.
            if ( null != this.tools )
                this.tools.Clear();
        }

		#endregion Tools

        #endregion Public Properties

		#region Helper Properties

		#region BorderSides

		/// <summary>
		/// Returns the <see cref="Border3DSide"/> used for this instance
		/// </summary>
		internal virtual Border3DSide BorderSides
		{
			// The base area draws no border sides. The left area overrides this to draw a
			// right-hand border.
			get { return 0; }
		}
		#endregion BorderSides

		#region BorderStyle

		/// <summary>
		/// Returns the <see cref="UIElementBorderStyle"/> to use for painting the border of the area
		/// </summary>
		internal virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}
		#endregion BorderStyle

		#region DefaultMaxWidth
		
		/// <summary>
		/// Default max width for this area
		/// </summary>
		internal virtual int DefaultMaxWidth
		{
			// This is the fallback when MaxWidth is 0. The right area overrides it so its width
			// can be fixed.
			get { return System.Windows.Forms.SystemInformation.WorkingArea.Width; }
		}
		#endregion DefaultMaxWidth

		#region DefaultShowIconArea

		/// <summary>
		/// Returns a boolean indicating whether the default value of <see cref="ApplicationMenuAreaSettings.ShowIconArea"/> which is true
		/// for the left area and false for the right area.
		/// </summary>
		internal virtual bool DefaultShowIconArea
		{
			get { return true; }
		}
		#endregion //DefaultShowIconArea	
	
		#region DisplayRect

		/// <summary>
		/// Returns the display-area rectangle of the area in client coordinates
		/// </summary>
		internal Rectangle DisplayRect
		{
			get
			{
				// The element exists only once GetUIElement has been called, so before the first
				// layout this returns an empty rectangle.
				if (this.UIElement != null)
					return this.UIElement.Rect;
				else
					return	Rectangle.Empty;
			}
		}

		#endregion DisplayRect

		#region ToolbarsManager
		/// <summary>
		/// The <see cref="UltraToolbarsManager"/> associated with this <see cref="ApplicationMenuArea"/>
		/// </summary>
		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
                // The chain through Ribbon assumes fileMenu has been set by the constructor or by
                // Initialize.
                UltraToolbarsManager manager = this.fileMenu.Ribbon.ToolbarsManager;

                if ( manager == null )
                    return null;

                // While the manager is initializing, this returns null instead of the manager.
                // Every caller of ToolbarsManager must therefore handle null.
                if ( manager.Initializing )            
					return null;

                return this.fileMenu.Ribbon.ToolbarsManager;
            }
        }

		#endregion ToolbarsManager

		#endregion Helper Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Resets the properties of the ApplicationMenuArea to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets the properties of the ApplicationMenuArea object to their default values. </p>
		/// </remarks>
		public void Reset() 
		{
			// Both widths are reset to 0. Each setter compares resolved values, so clearing them
			// in this order does not leave MinWidth greater than MaxWidth.
			this.ResetMaxWidth();
			this.ResetMinWidth();
			this.ResetSettings();
			this.ResetTag();
			this.ResetTools();
		}
		#endregion Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if properties should be serialized
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize() 
		{
			
			// Each check avoids creating lazily built objects, so asking whether anything needs
			// saving has no side effects.
			return (this.ShouldSerializeMaxWidth()||
				this.ShouldSerializeMinWidth()||
				this.ShouldSerializeSettings()||
				this.ShouldSerializeTag()||
				this.ShouldSerializeTools());
		}
		#endregion ShouldSerialize

        #region CalculateRequiredSize
        /// <summary>
        /// Returns the size required by the ApplicationMenuArea 
        /// </summary>		
        internal Size CalculateRequiredSize()
        {
			// Set the size of the area to the actual width of the menu items that are in it.
			Size maxSize;

			// Receives the content-dependence flag from the menu agent. Only the size is used
			// afterwards.
			bool contentAreaDependentOnSize;

			// Now calculate the desired size from the menu items that are there.
			this.ApplicationMenu.MenuAgent.CalculateSizeRequiredForMenuItems(this.MenuItems, this.FirstItemIndex,
                                out contentAreaDependentOnSize, out maxSize, out maxSize, out maxSize, out maxSize);

             // The calculated bounding rect may be larger/smaller than the minimum width. Accomodate for min/max width if smaller/larger.
            if (maxSize.Width < this.MinWidthResolved)
                maxSize.Width = this.MinWidthResolved; 
 
            if (maxSize.Width > this.MaxWidthResolved)
                maxSize.Width = this.MaxWidthResolved;

            // Border widths are added after clamping, so the returned width can exceed
            // MaxWidthResolved by the left and right border widths. This call uses
            // ToolbarsManager, which is null while the manager is initializing, so this method
            // must not run then.
            UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths(this.BorderStyle, this.BorderSides);

            maxSize.Width += borderWidths.Right + borderWidths.Left;
            maxSize.Height += borderWidths.Top + borderWidths.Bottom;
			
			return maxSize;
        }
        #endregion //CalculateRequiredSize

        #region ContainsElement
        /// <summary>
        /// Determines whether the <see cref="UIElement"/> is contained in this <see cref="ApplicationMenuArea"/>.
        /// </summary>
        /// <param name="element">The element to check</param>
        /// <returns>True if <paramref name="element"/> is contained in this <see cref="ApplicationMenuArea"/></returns>
        internal bool ContainsElement( UIElement element )
        {
            // Returns false when no element has been created yet.
            UIElement presentation = this.UIElement;

            if ( presentation == null )
                return false;

            // Walks up the parent chain, so an element nested at any depth inside the area's
            // element counts as contained.
            while ( element != null )
            {
                if ( element == presentation )
                    return true;

                element = element.Parent;
            }

            return false;
        }
        #endregion //ContainsElement

		#region GetToolsThatMatchMnemonic

		/// <summary>
		/// Appends matches to the caller's list without clearing it, so the results from several
		/// areas can be collected into one list. This creates the tools collection if it did not
		/// exist.
		/// </summary>
		internal virtual void GetToolsThatMatchMnemonic( char charCode, ArrayList toolsForThisMnemonic )
		{
			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.IsMnemonic( charCode ) )
					toolsForThisMnemonic.Add( tool );
			}
		}
		#endregion //GetToolsThatMatchMnemonic

        #region HookupTools

        /// <summary>
        /// Goes through the Tools getter, so an empty collection is created and hooked up if none
        /// existed.
        /// </summary>
        internal void HookupTools()
        {
            this.Tools.HookUpTools();
        }
        #endregion HookupTools

		#region Initialize

		/// <summary>
		/// Rebinds this area and any existing settings and tools to the menu. This is required
		/// after deserialization, because the deserialization constructor leaves fileMenu unset.
		/// Objects that were never created are left uncreated.
		/// </summary>
		internal void Initialize(ApplicationMenu fileMenu)
		{
			this.fileMenu = fileMenu;

			if (this.settings != null)
				this.settings.Initialize( this);

			if (this.tools != null)
				this.tools.Initialize( this );
		}
		#endregion Initialize

        #region SyncAppearances

        internal void SyncAppearances(AppearancesCollection appearances)
        {             
            // Without a settings object there are no appearances to sync, so one is not created
            // here.
            if( null != this.settings )
                this.settings.SyncAppearances(appearances);
        }

        #endregion //SyncAppearances
    
        #region OnDispose
        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        protected override void OnDispose()
        {
			// Only the children that were actually created are disposed. The base class is
			// disposed last, after its sub-objects.
			if (this.settings != null)
				this.settings.Dispose();

			if (this.tools != null)
				this.tools.Dispose();

			base.OnDispose();      
        }
        #endregion 
    
        #region OnSubObjectPropChanged
        /// <summary>
        /// Called when a property changes an object that this instance is contained.
        /// </summary>
        /// <param name="propChange">A <see cref="PropChangeInfo"/> instance that contains information about what happened.</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
			PropertyIds propertyId;

			// The change is mapped to the property that owns the source. An unrecognised source is
			// forwarded with the id -1 so the change is still reported.
			if (propChange.Source == this.settings)
				propertyId = PropertyIds.Settings;
			else if (propChange.Source == this.tools)
				propertyId = PropertyIds.Tool;
			else
				propertyId = (PropertyIds)(-1);

            this.NotifyPropChange( propertyId, propChange );
        }
        #endregion OnSubObjectPropChanged

		#region ToString
		/// <summary>
		/// Provides a String representation of the object.
		/// </summary>
		/// <returns>An empty string.</returns>
		public override string ToString()
		{
			// Returns an empty string, so property grids show no text for the expandable object.
			return string.Empty;
		}
		#endregion //ToString

		#endregion Methods

		#region IToolsCollectionOwner Members

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			// Exposes the same value as the internal property, including null while the manager is
			// initializing.
			get { return this.ToolbarsManager; }
		}

		object IToolsCollectionOwner.Object
		{
			get { return this; }
		}

        bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
        {
            // The collection is always editable.
            return false;
        }

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			// The same key may appear more than once in an area's tools.
			return AllowDuplicates.Always;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			// A tool with an empty key cannot be added.
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			// Tools added here are stored as clones.
			return true;
		}

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// No-op
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// No-op
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// No-op
		}

		/// <summary>
		/// Indicates if you can add the specified tool to tools collection.
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="toolsCollection"></param>
		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// Null is the only tool that is refused.
			return tool != null;
        }
        #endregion //IToolsCollectionOwner Members

		#region IDeserializationCallback Members

		/// <summary>
		/// Runtime deserialization bypasses the lazy getters that normally subscribe to change
		/// events, so restored settings and tools are hooked up here once the object graph is
		/// complete.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization( object sender )
		{
			if (this.settings != null)
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.tools != null)
				this.tools.SubObjectPropChanged += SubObjectPropChangeHandler;
		}

		#endregion // IDeserializationCallback Members

		#region ISerializable Members

		#region GetObjectData

		/// <summary>
		/// Each value is written only when its ShouldSerialize check passes, matching the names the
		/// deserialization constructor reads. Absent entries fall back to the defaults when read
		/// back.
		/// </summary>
		void runtimeSerialization.ISerializable.GetObjectData(runtimeSerialization.SerializationInfo info, runtimeSerialization.StreamingContext context)
		{
			if (this.ShouldSerializeMaxWidth())
				Utils.SerializeProperty(info, "MaxWidth", this.maxWidth);

			if (this.ShouldSerializeMinWidth())
				Utils.SerializeProperty(info, "MinWidth", this.minWidth);		

			if (this.ShouldSerializeSettings())
				Utils.SerializeProperty(info, "Settings", this.settings);

			if (this.ShouldSerializeTools())
				Utils.SerializeProperty(info, "Tools", this.tools);  
	
            // The tag is always offered to the serializer, which decides whether anything is
            // written.
            this.SerializeTag( info );
		}
		#endregion GetObjectData

		#endregion // ISerializable Members

        #region AccessibilityObject

        /// <summary>
        /// Gets an AccessibleObject assigned to the object.
        /// </summary>
        /// <value>
        /// An AccessibleObject assigned to the object.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public System.Windows.Forms.AccessibleObject AccessibilityObject
        {
            get
            {
                // Created once by the toolbars manager and cached for the area's lifetime. This
                // path goes through Ribbon.ToolbarsManager directly, without the Initializing
                // check.
                if (this.accessibilityObject == null)
                {
                    this.accessibilityObject = this.ApplicationMenu.Ribbon.ToolbarsManager.CreateAccessibilityInstance(this);
                }
                return this.accessibilityObject;
            }
        }

        #endregion // AccessibilityObject

        #region ApplicationMenuAreaAccessibleObject

        /// <summary>
        /// AccessibleObject for objects of type <see cref="ApplicationMenuArea"/>.
        /// </summary>
        public abstract class ApplicationMenuAreaAccessibleObject : AccessibleObjectWrapper
        {

            #region Private Members

            private ApplicationMenuArea applicationMenuArea = null;

            #endregion // Private Members

            #region Constructor

            /// <summary>
            /// Creates a new AccessibleObject.
            /// </summary>
            /// <param name="applicationMenuArea"></param>
            public ApplicationMenuAreaAccessibleObject(ApplicationMenuArea applicationMenuArea)
            {
                this.applicationMenuArea = applicationMenuArea;
            }

            #endregion // Constructor

            #region Base Class Overrides

            #region Bounds

            /// <summary>
            /// Gets the bounds of the accessible object, in screen coordinates.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // Stays empty when neither the element nor the popup control exists.
                    Rectangle bounds = Rectangle.Empty;

                    MenuItemAreaUIElement element = this.MenuItemAreaUIElement;
                    if (element != null)
                    {
                        // The element's rectangle is in the control's client coordinates and is
                        // converted to screen coordinates here.
                        bounds = element.Rect;
                        bounds = element.Control.RectangleToScreen(bounds);
                    }
                    else if (this.ApplicationMenuControl != null)
                    {
                        // With no element, an empty rectangle is converted, which gives a
                        // zero-size rectangle at the popup control's client origin.
                        bounds = this.ApplicationMenuControl.RectangleToScreen(bounds);
                    }

                    return bounds;
                }
            }

            #endregion // Bounds

            #region GetChild

            /// <summary>
            /// Retrieves the object that is a child of the object.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild(int index)
            {
                // Any index at or beyond the tool count returns null, not an exception.
                if (index < this.ApplicationMenuArea.Tools.Count)
                    return this.ApplicationMenuArea.Tools[index].AccessibilityObject;

                return null;
            }

            #endregion // GetChild

            #region GetChildCount

            /// <summary>
            /// Retrieves the number of children belonging to the object.
            /// </summary>
            /// <returns>The number of children</returns>
            public override int GetChildCount()
            {
                int count = 0;

                count = this.ApplicationMenuArea.Tools.Count;

                return count;
            }

            #endregion // GetChildCount

            #region GetMarshallingControl

            /// <summary>
            /// Gets the <see cref="Control"/> whose thread is to be used for synchronizing and marshalling calls.
            /// </summary>
            /// <returns>
            /// The <see cref="Control"/> whose thread is to be used for marshalling or null to disable marshalling.
            /// </returns>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                // Goes through the area's ToolbarsManager, which is null while initializing, so
                // marshalling is disabled during that time.
                UltraToolbarsManager manager = this.applicationMenuArea.ToolbarsManager;
                if (manager == null)
                    return null;

                return manager.DockWithinContainer;
            }

            #endregion // GetMarshallingControl

            #region Navigate

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);

                    case AccessibleNavigation.LastChild:
                        // With no tools, this works out to -1 and the method returns null.
                        int count = this.GetChildCount() - 1;
                        if (count < 0)
                            return null;

                        return this.GetChild(count);

                    case AccessibleNavigation.Down:
                        // Down always leads to the application menu's footer toolbar, whichever
                        // area this is.
                        return this.ApplicationMenuControl.ApplicationMenu.FooterToolbar.AccessibilityObject;
                }

                return null;
            }

            #endregion // Navigate

            #region Parent

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    if (this.ApplicationMenuControl != null)
                        return this.ApplicationMenuControl.AccessibilityObject;

                    return null;
                }
            }

            #endregion

            #region Role

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // The area is exposed as a grouping that holds its tools.
                    return AccessibleRole.Grouping;
                }
            }

            #endregion

            #region State

            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    MenuItemAreaUIElement element = this.MenuItemAreaUIElement;

                    // Starts with no flags set. When the element exists, no other state is
                    // reported.
                    AccessibleStates state = 0;

                    // If we do not have a menu item ui element, the accessible object is invisible.
                    if (element == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }

            #endregion // State

            #endregion // Base Class Overrides

            #region Properties

            #region ApplicationMenu

            /// <summary>
            /// Gets the <see cref="ApplicationMenuArea"/> that created this <see cref="ApplicationMenuAreaAccessibleObject"/>.
            /// </summary>
            public ApplicationMenuArea ApplicationMenuArea
            {
                get { return this.applicationMenuArea; }
            }

            #endregion // ApplicationMenu

            #region Private Properties

            private MenuItemAreaUIElement MenuItemAreaUIElement
            {
                get
                {
                    // Null when no element has been created, or when the element is not a
                    // MenuItemAreaUIElement.
                    return this.applicationMenuArea.UIElement as MenuItemAreaUIElement;
                }
            }

            private ApplicationMenuControl ApplicationMenuControl
            {
                get
                {
                    // Null when the menu or its agent is not available, so callers can test for
                    // null instead of catching exceptions.
                    if (this.ApplicationMenuArea.ApplicationMenu == null ||
                        this.ApplicationMenuArea.ApplicationMenu.MenuAgent == null)
                        return null;

                    // The cast yields null if the agent's popup is some other kind of control.
                    return this.ApplicationMenuArea.ApplicationMenu.MenuAgent.PopupControl as ApplicationMenuControl;
                }
            }

            #endregion // Private Properties

            #endregion // Properties
        }

        #endregion // ApplicationMenuAreaAccessibleObject
    }

	#endregion ApplicationMenuArea

	#region ApplicationMenuLeftArea

	[Serializable()]
	internal class ApplicationMenuLeftArea : ApplicationMenuArea
	{
		#region Constants

		/// <summary>
		/// The default minimum width of the left area, used when MinWidth is 0.
		/// </summary>
		internal const int MINLEFTMENUITEMWIDTH = 115;
		#endregion //Constants

		#region Member Variables

		private ApplicationMenuLeftAreaUIElement uiElement;
		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationMenuLeftArea"/> class with the specified file-menu
		/// </summary>
        /// <param name="fileMenu">File-menu that contains this instance</param>
		internal ApplicationMenuLeftArea(ApplicationMenu fileMenu) : base(fileMenu)
		{
		}
		#endregion Constructor

		#region Constructor for Deserialization

		protected ApplicationMenuLeftArea(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructor for Deserialization

		#region Base Class Overrides

        #region BorderSides

        /// <summary>
        /// Returns <see cref="Border3DSide.Right"/>
        /// </summary>
        internal override Border3DSide BorderSides
        {
            get { return Border3DSide.Right; }
        }
        #endregion BorderSides

        #region BorderStyle

        /// <summary>
        /// Returns <see cref="UIElementBorderStyle.TwoColor"/>
        /// </summary>
        internal override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.TwoColor; }
        }
        #endregion BorderStyle
	
		#region DefaultMinWidth

		/// <summary>
		/// Default Minimum width for this area
		/// </summary>
		internal override int DefaultMinWidth
		{
			// Used when MinWidth is 0. The left area does not override DefaultMaxWidth, so its
			// default maximum is the working-area width.
			get { return MINLEFTMENUITEMWIDTH; }
		}
		#endregion DefaultMinWidth

        #region DefaultUseLargeImages

        /// <summary>
        /// Returns the resolved default state for <see cref="ApplicationMenuAreaSettings.LargeImages"/> on this area
        /// </summary>
        internal override bool DefaultUseLargeImages
        {
            get 
            { 
                return true;  
            }
        }
        #endregion DefaultUseLargeImages

		#region FirstItemIndex
        internal override int FirstItemIndex
		{
            get
            {
                // The left and right areas read different start indices and item lists from the
                // same menu agent.
                return this.ApplicationMenu.MenuAgent.FirstItemIndexLeft;                
            }
		}
		#endregion FirstItemIndex

		#region GetUIElement

		protected internal override UIElement	GetUIElement(UIElement parent)
		{
			// The element is created once and reused. If a later call passes a different parent,
			// the same element is moved under it instead of being recreated.
			if (this.uiElement == null)
				this.uiElement = new ApplicationMenuLeftAreaUIElement(parent, this);

			if (this.uiElement.Parent != parent)
				this.uiElement.SetParentInternal(parent);

			return this.uiElement;
		}
		#endregion GetUIElement

		#region MenuItems

		/// <summary>
		/// Returns the collection of menu-items in this area
		/// </summary>
        internal override MenuItemsCollection MenuItems
        {
            get 
            {
                return this.ApplicationMenu.MenuAgent.MenuItemsLeft; 
            }
        }

		#endregion MenuItems

		#region OnDispose

		protected override void OnDispose()
		{
			// The element is disposed and cleared before the base class disposes the settings and
			// tools.
			if (this.uiElement != null)
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.OnDispose();
		}
		#endregion OnDispose

        #region ResolveAppearance
        

        /// <summary>
        /// Resolves the appearance for the specified role and also looks at the settings on this area for
        /// appearance information.
        /// </summary>
        /// <param name="role">Role to use for resolving the appearance</param>
        /// <param name="appearance">Appearance structure to resolve.</param> 
        /// <param name="requestedProps">Flags indicating which proerties are being resolved. Resolved properties are removed from this flag.</param>
        internal override void ResolveAppearance( 
            UIRole role, 
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {        
            // Get the resolution order
            //
            ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            // StyleUtils.GetResolutionOrder decides whether the style applies before or after the
            // area's own appearance. Whichever runs first fills a property and removes it from
            // requestedProps, so later sources cannot override it.
            if (orderInfo.UseStyleBefore)
            {
                // Resolve the appearance based on the current style
                //
                if ( null != role )
                    role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
            }

            // Merge in our appearance
            //
            if ( orderInfo.UseControlInfo &&
                this.Settings.HasAppearance )
                this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

            // Resolve the appearance based on the style
            // 
            if ( orderInfo.UseStyleAfter && 
                 null != role )
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Colour-table defaults are applied last, and only to properties that no style or
            // setting has already supplied.
            if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ))
            {
                appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaLeftBackColor;

                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }

            if ( AppearancePropFlags.BorderColor == ( requestedProps & AppearancePropFlags.BorderColor ))
            {
                appearance.BorderColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaBorderColor;

                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }

            if ( AppearancePropFlags.BorderColor2 == ( requestedProps & AppearancePropFlags.BorderColor2 ))
            {
                appearance.BorderColor2 = Office2007ColorTable.Colors.ApplicationMenuMainAreaBorderColor2;

                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
            }
        }
        #endregion ResolveAppearance
	
		#region UIElement

		protected override UIElement UIElement
		{
			get { return this.uiElement; }
		}
		#endregion UIElement
	
		#region UIRole

        /// <summary>
        /// Provides access to the <see cref="UIRole"/> object used to resolve the properties for this <see cref="ApplicationMenuArea"/>
        /// </summary>
        [Browsable(false)]
        public override UIRole UIRole
        {
            get
            { 
                UltraToolbarsManager manager = this.ToolbarsManager;

                // A null role is returned while the manager is initializing. ResolveAppearance
                // tolerates a null role.
                return manager == null
                    ? null
                    : StyleUtils.GetRole(manager, StyleUtils.Role.ApplicationMenuLeft);
            }
        }
        #endregion UIRole
    
        #endregion Base Class Overrides

		#region ApplicationMenuLeftAreaAccessibleObject

		/// <summary>
		/// AccessibleObject for objects of type <see cref="ApplicationMenuLeftArea"/>.
		/// </summary>
		public class ApplicationMenuLeftAreaAccessibleObject : ApplicationMenuAreaAccessibleObject
		{
			/// <summary>
			/// Creates a new AccessibleObject.
			/// </summary>
			/// <param name="applicationMenuLeftArea"></param>
			public ApplicationMenuLeftAreaAccessibleObject(ApplicationMenuLeftArea applicationMenuLeftArea)
				: base(applicationMenuLeftArea)
			{
			}

			#region Base Class Overrides

			#region Name

			/// <summary>
			/// Gets or sets the name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// An explicitly set name wins. A null or empty name falls back to the
					// localized default.
					if (name != null && name.Length > 0)
						return name;

					return Shared.SR.GetString("AccessibleName_ApplicationMenuLeftArea");
				}
				set { base.Name = value; }
			}

			#endregion // Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir"></param>
			/// <returns></returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Next:
						// Right and Next both move to the right area. All other directions use the
						// base handling.
						return this.ApplicationMenuArea.ApplicationMenu.ToolAreaRight.AccessibilityObject;
				}

				return base.Navigate(navdir);
			}

			#endregion // Navigate

			#endregion // Base Class Overrides
		}

		#endregion ApplicationMenuLeftAreaAccessibleObject
	}

	#endregion ApplicationMenuLeftArea

	#region ApplicationMenuRightArea

	[Serializable()]
	internal class ApplicationMenuRightArea : ApplicationMenuArea
	{
		#region Constants

		/// <summary>
		/// The default minimum width of the right area, used when MinWidth is 0.
		/// </summary>
		internal const int MINRIGHTMENUITEMWIDTH = 299;
		#endregion //Constants

		#region Member Variables

		private ApplicationMenuRightAreaUIElement uiElement;
		
		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationMenuRightArea"/> class with the specified file-menu
		/// </summary>
        /// <param name="fileMenu">File-menu that contains this instance</param>
		internal ApplicationMenuRightArea(ApplicationMenu fileMenu) : base(fileMenu)
		{
		}
		#endregion Constructor

		#region Constructor for Deserialization

		protected ApplicationMenuRightArea(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructor for Deserialization

		#region Base Class Overrides

		#region DefaultMaxWidth
        internal override int DefaultMaxWidth
        {
            get 
            {
                // Return the MinWidthResolved when Office 2007 resolution is enforced
                UltraToolbarsManager manager = this.ToolbarsManager;

                // When Office 2007 resolution is enforced, the default maximum equals the resolved
                // minimum, so with both widths unset the area is fixed at 299. With the manager
                // null during initialization, the working-area width is used instead.
                if (manager != null &&
                    manager.EnforceOffice2007Resolution)
                    return this.MinWidthResolved;

                return base.DefaultMaxWidth; 
            }
        }
        #endregion DefaultMaxWidth
	
		#region DefaultMinWidth

		/// <summary>
		/// Default Minimum width for this area
		/// </summary>
		internal override int DefaultMinWidth
		{
			get
			{
                return MINRIGHTMENUITEMWIDTH;
			}
		}
		#endregion DefaultMinWidth

        #region DefaultShowIconArea

        /// <summary>
        /// Always returns false since the right area does not have an icon area.
        /// </summary>
        internal override bool DefaultShowIconArea
        {
            // Used as the default for ShowIconArea in this area.
            get { return false; }
        }
        #endregion //DefaultShowIconArea

        #region DefaultUseLargeImages

        /// <summary>
        /// Returns the resolved default state for <see cref="ApplicationMenuAreaSettings.LargeImages"/> on this area
        /// </summary>
        internal override bool DefaultUseLargeImages
        {
            get 
            { 
                // Large images default to off when there is no manager.
                return this.ApplicationMenu.Ribbon.ToolbarsManager != null && this.ApplicationMenu.Ribbon.ToolbarsManager.UseLargeImagesOnMenuResolved;
            }
        }
        #endregion DefaultUseLargeImages

		#region FirstItemIndex
		internal override int FirstItemIndex
		{
			get
			{
                return this.ApplicationMenu.MenuAgent.FirstItemIndexRight;
			}
		}
		#endregion FirstItemIndex

		#region GetUIElement

		protected internal override UIElement	GetUIElement(UIElement parent)
		{
			// Same create-once-and-reparent rule as the left area.
			if (this.uiElement == null)
				this.uiElement = new ApplicationMenuRightAreaUIElement(parent, this);

			if (this.uiElement.Parent != parent)
				this.uiElement.SetParentInternal(parent);

			return this.uiElement;
		}
		#endregion GetUIElement

		#region MenuItems

		/// <summary>
		/// Returns the collection of menu-items in this area
		/// </summary>
		internal override MenuItemsCollection MenuItems
        {
            get 
            {
                return this.ApplicationMenu.MenuAgent.MenuItemsRight; 
            }
        }
		#endregion MenuItems

		#region OnDispose

		protected override void OnDispose()
		{
			// The element is released before the base class disposes the settings and tools.
			if (this.uiElement != null)
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.OnDispose();
		}
		#endregion OnDispose

        #region ResolveAppearance
        

        /// <summary>
        /// Resolves the appearance for the specified role and also looks at the settings on this area for
        /// appearance information.
        /// </summary>
        /// <param name="role">Role to use for resolving the appearance</param>
        /// <param name="appearance">Appearance structure to resolve.</param> 
        /// <param name="requestedProps">Flags indicating which proerties are being resolved. Resolved properties are removed from this flag.</param>
        internal override void ResolveAppearance( 
            UIRole role, 
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // Get the resolution order
            //
            ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            // The resolution order is the same as for the left area. Only the back colour gets a
            // colour-table fallback here, so border colours left unresolved stay unset.
            if (orderInfo.UseStyleBefore)
            {
                // Resolve the appearance based on the current style
                //
                if ( null != role )
                    role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
            }

            // Merge in our appearance
            //
            if ( orderInfo.UseControlInfo &&
                this.Settings.HasAppearance )
                this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

            // Resolve the appearance based on the style
            // 
            if ( orderInfo.UseStyleAfter && 
                 null != role )
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Applied only when nothing earlier in the chain supplied a back colour.
            if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ))
            {
                appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaRightBackColor;

                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }
        }
        #endregion ResolveAppearance
	
		#region UIElement

		protected override UIElement UIElement
		{
			get { return this.uiElement; }
		}
		#endregion UIElement
	
		#region UIRole

        /// <summary>
        /// Provides access to the <see cref="UIRole"/> object used to resolve the properties for this <see cref="ApplicationMenuArea"/>
        /// </summary>
        [Browsable(false)]
        public override UIRole UIRole
        {
            get
            { 
                UltraToolbarsManager manager = this.ToolbarsManager;

                // Same null-manager rule as the left area, using the right-area role.
                return manager == null
                    ? null
                    : StyleUtils.GetRole(manager, StyleUtils.Role.ApplicationMenuRight);
            }
        }
        #endregion UIRole

        #endregion Base Class Overrides

		#region ApplicationMenuRightAreaAccessibleObject

		/// <summary>
		/// AccessibleObject for objects of type <see cref="ApplicationMenuRightArea"/>.
		/// </summary>
		public class ApplicationMenuRightAreaAccessibleObject : ApplicationMenuAreaAccessibleObject
		{
			/// <summary>
			/// Creates a new AccessibleObject.
			/// </summary>
			/// <param name="applicationMenuRightArea"></param>
			public ApplicationMenuRightAreaAccessibleObject(ApplicationMenuRightArea applicationMenuRightArea)
				: base(applicationMenuRightArea)
			{
			}

			#region Base Class Overrides

			#region Name

			/// <summary>
			/// Gets or sets the name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// An explicit non-empty name takes precedence over the localized default.
					if (name != null && name.Length > 0)
						return name;

					return Shared.SR.GetString("AccessibleName_ApplicationMenuRightArea");
				}
				set { base.Name = value; }
			}

			#endregion // Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir"></param>
			/// <returns></returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Previous:
						// Left and Previous both move to the left area.
						return this.ApplicationMenuArea.ApplicationMenu.ToolAreaLeft.AccessibilityObject;

					case AccessibleNavigation.Next:
						// Next moves on to the footer toolbar, so Next from the left area leads
						// through the right area to the footer.
						return this.ApplicationMenuArea.ApplicationMenu.FooterToolbar.AccessibilityObject;
				}

				return base.Navigate(navdir);
			}

			#endregion // Navigate

			#endregion // Base Class Overrides
		}

		#endregion ApplicationMenuRightAreaAccessibleObject
	}

	#endregion ApplicationMenuRightArea
}
