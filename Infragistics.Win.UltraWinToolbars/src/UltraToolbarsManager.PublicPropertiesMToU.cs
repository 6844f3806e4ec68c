using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinTabControl;


#pragma warning disable 1591

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager

	/// <summary>
	/// Infragistics component used to provide a docking container for a collection of toolbars. <b>UltraToolbarsManager</b> can also be used as a manager for a collection of popup menus.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>UltraToolbarsManager</b> provides a central location for creating, organizing, and displaying control bars within your Windows applications. It offers a predefined set of tools for creating menus and toolbars which developers can modify to suit their specific needs. It also allows end-users to customize their menus and toolbars more easily. You can configure <b>UltraToolbarsManager</b> to provide this customization at either runtime or design-time.</p>
	/// <p class="body">Since the <b>UltraToolbarsManager</b> control is not rendered within your window, it does not appear in the container's client area. You should therefore add the control to your <b>Controls</b> collection as you would any object that is not visible at runtime.</p>
	/// <p class="body">Before adding items to the <b>UltraToolbarsManager</b>, you must first add a tool for each toolbar, menu, and toolbar item. Tools are used to define the appearance and actions of each control bar item. When you add a tool, you must specify a unique <b>Key</b> for that tool. This key will then define which tools are added to that toolbar.</p>
	/// <p class="body">Several common tool properties such as <b>SharedProps</b> and <b>InstanceProps</b> are exposed directly by the <b>UltraToolbarsManager</b> control through its <b>Tools</b> collection. However, you can access these same properties by referencing the individual <b>Tool Collection</b> you want. For more detailed information on adding and using individual tools, see the relevant element of the <b>UltraToolbarsManager</b> UI (see Object Model).</p>
	/// <p class="body">After you have added your tools you must add one or more toolbars to the <b>UltraToolbarsManager</b>. Toolbars are added in a similar way to tools. Toolbars are then populated with their own unique collection of tools.</p>
	/// <p class="note"><b>Note:</b> Although the toolbar can be populated with any tool type, menu tools should be added only to a menu and tools such as buttons, check boxes, and so forth should be added to a toolbar. Combining these two choices will negatively affect the behavior of the control.</p>
	/// <p class="body">Each tool has a number of properties that control its appearance. These include <b>ButtonStyle</b>, <b>Image</b>, <b>ShowInCustomizer</b>, and many others. Tool appearance can also vary based on its location within a toolbar. Consider the popup menu item shown below:</p>
	/// <p class="body"><image src="ToolbarsImages/UltraToolbarsManager2.bmp"/></p>
	/// <p class="body">The ability to distinguish these items makes it easier to manage a large number of objects while allowing users to create easily navigable menus. This is done by setting two different sets of properties available through most tool and toolbar objects, called <b>InstanceProps</b> and <b>SharedProps</b>. <b>InstanceProps</b> control how the tools should look when they are separated from their original toolbar. <b>SharedProps</b> control how a tool will look when it remains in its original location. If the tool is moved from its original location to another toolbar, the appearance of that tool will switch between its <b>SharedProps</b> and <b>InstanceProps</b> settings.</p>
	/// <p class="body">You can also determine the location of a tool in relation to the current settings of <b>InstanceProps</b> and <b>SharedProps</b>. Determining the origin of a tool can be helpful when setting member message handlers such as <b>BeforeToolDropped</b> and <b>BeforeDockChange</b>.</p>
	/// <p class="body">In addition to adding the basic components of a menu or toolbar, the <b>UltraToolbarsManager</b> is capable of creating more complex structures such as the <i>quick customize</i> popup menu and <i>MRU file list</i> .</p>
	/// </remarks>
	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, 
		IToolsCollectionOwner, IUltraLicensedComponent, IMessageFilter, ISupportInitialize, 
		IExtenderProvider, IImageListProvider, IToolbarsManager, IPopupItemProvider, ICodeDomSerializableEX, ICodeDomSerializable 
	{

		#region Entry Points

        #region MdiParentManagerInternal

        internal UltraToolbarsManager MdiParentManagerInternal
		{
			get
			{
				return this.mdiParentManager; 
			}
			set
			{
				// The field is not assigned in this setter. The link is made only through
				// ActiveMdiChildManager on the old and new parent, so setting the same value again
				// does nothing.
				if (value != this.mdiParentManager)
				{
					// A manager cannot be its own MDI parent.
					if (value == this)
						throw new InvalidOperationException(SR.GetString("LE_V2_Exception_119"));

					// MdiMergeable should not consider its own MdiParent manager
					if (this.MdiMergeable)
						throw new InvalidOperationException(SR.GetString("LE_V2_Exception_118"));

					// The old parent is detached before the new one is attached. Passing null only
					// detaches. A mergeable old parent makes the whole change throw before
					// anything is detached.
					if (this.mdiParentManager != null)
					{
						if (this.mdiParentManager.MdiMergeable)
							throw new InvalidOperationException(SR.GetString("LE_V2_Exception_118"));

						this.mdiParentManager.ActiveMdiChildManager = null;
					}

					if (value != null)
						value.ActiveMdiChildManager = this;
				}
			}
		}
		#endregion MdiParentManager

		#region MenuAnimationStyle

		/// <summary>
		/// Determines the animation style of the menus
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MenuAnimationStyle")]
		[LocalizedCategory("LC_Appearance")]
		public MenuAnimationStyle MenuAnimationStyle
		{
			get { return this.menuAnimationStyle; }
			set 
			{
				if (value != this.menuAnimationStyle)
				{
					// Validation runs only when the value differs, so assigning the current value
					// never throws.
					if (!Enum.IsDefined(typeof(MenuAnimationStyle), value))
					{
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_99"));
					}
					
					this.menuAnimationStyle = value;
					this.NotifyPropChange(PropertyIds.MenuAnimationStyle);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		protected internal bool ShouldSerializeMenuAnimationStyle()
		{
			// None is the default, so only other styles are persisted. This matches
			// ResetMenuAnimationStyle.
			return this.menuAnimationStyle != MenuAnimationStyle.None;
		}

		/// <summary>
		/// Resets the MenuAnimationStyle property to its default value.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMenuAnimationStyle()
		{
			// Reset goes through the setter, so listeners are notified of the change.
			this.MenuAnimationStyle = MenuAnimationStyle.None;
		}
		#endregion

		#region MenuSettings

		/// <summary>
		/// [Obsolete] Returns the settings associated with menus used in this control.
		/// </summary>
        /// <remarks>
        /// <p class="body"><b>Note:</b> This property is Obsolete and may not be supported in future releases - use the <see cref="PopupMenuSettings"/> available off of the <see cref="ToolbarSettings"/> object instead.</p>
        /// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MenuSettings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuSettings MenuSettings
		{
			get 
			{
				// Created on first access and hooked to the change handler once, so the getter
				// never returns null. The same pattern is used by the other lazily created members
				// here.
				if (this.menuSettings == null)
				{
					this.menuSettings = new MenuSettings(this);
					this.menuSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.menuSettings;
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		protected bool ShouldSerializeMenuSettings()
		{
            // The property getter runs first and creates the settings object if needed. That makes
            // the field non-null by the time ForceSerialization is read on the right-hand side.
            return this.MenuSettings.ShouldSerialize() || this.menuSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the MenuSettings property to its default value.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetMenuSettings()
		{
			// Reset never creates the settings object. If it was never created, it already holds
			// defaults.
			if (this.menuSettings != null)
				this.menuSettings.Reset();
		}
    #endregion // MenuSettings

        #region MergedTools

            /// <summary>
            /// Returns the collection of currently merged mdi child tools.
            /// </summary>
            /// <remarks>
            /// <p class="body">This property is used to access the collection of currently merged mdi child tools. This collection is only filled when an mdi child form is active and whose UltraToolbarsManager.MdiMergeable property is <b>true</b>.</p>
            /// </remarks>
            [LocalizedDescription("LD_UltraToolbarsManager_P_MergedTools")]
            [LocalizedCategory("LC_Data")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            [Browsable(false)]
            public MergedToolsCollection MergedTools
            {
                get
                {
                    if (this.mergedTools == null)
                    {
                        this.mergedTools = new MergedToolsCollection(this);
                        this.mergedTools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.mergedTools;

                }
            }


            /// <summary>
            /// Returns true if the property should be persisted by the designer.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            protected bool ShouldSerializeMergedTools()
            {
                // An empty collection, or one that was never created, is not persisted.
                if (this.mergedTools != null && this.mergedTools.Count > 0)
                    return true;

                return false;
            }

            /// <summary>
            /// Releases the MergedTools collection.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            public virtual void ResetMergedTools()
            {
                if (this.mergedTools != null)
                {
                    // The handler is unhooked before the collection is dropped, so the discarded
                    // collection no longer raises changes into this manager. The next read of
                    // MergedTools builds a new, empty collection.
                    this.mergedTools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.mergedTools = null;
				}
			}
        #endregion // MergedTools

        #region MiniToolbar

        /// <summary>
        /// Returns the MiniToolbar object which contains settings related to the Mini Toolbar feature.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraToolbarsManager_P_MiniToolbar")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiniToolbar MiniToolbar
        {
            get
            {
                if (this.miniToolbar == null)
                {
                    this.miniToolbar = new MiniToolbar(this);
                    this.miniToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.miniToolbar;
            }
        }

        /// <summary>
        /// Indicates whether the mini toolbar has been created.
        /// </summary>
        internal bool HasMiniToolbar
        {
            // Reading the field, not the property, avoids creating the mini toolbar.
            get { return this.miniToolbar != null; }
        }    

        internal bool ShouldSerializeMiniToolbar()
        {
            // HasMiniToolbar is checked first so the check does not create the object. A mini
            // toolbar that was never created has nothing to persist.
            return this.HasMiniToolbar && this.miniToolbar.ShouldSerialize();
        }

        #endregion //MiniToolbar

        #region Office2007UICompatibility

        /// <summary>
        /// Indicates whether to use Office 2007-like resolution when resolving appearances. For example,
        /// if no style is explicitly set to a toolbars manager, this controls whether the resulting
        /// style is Office 2007 or whatever the prior default was.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to determine the general look of the <b>UltraToolbarsManager</b> and the components within it. By default, this property is <b>true</b> meaning that all the controls in the toolbars library will take on an <b>Office 2007-like</b> appearance unless otherwise modified. To override the default Office 2007-like appearance property settings, simply set the property to the desired value.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Office2007UICompatibility")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool Office2007UICompatibility
        {
            get { return this.office2007UICompatibility; }
            set
            {
                if (value != this.office2007UICompatibility)
                {
                    // Turning compatibility on requires the dock container to be a Form, and at
                    // run time a top-level one. Turning it off, or having no dock container, is
                    // never checked.
                    if (value && this.DockWithinContainer != null)
                    {
                        Form form = this.DockWithinContainer as Form;

                        if (form == null || (!this.IsDesignMode && !form.TopLevel))
                            throw new InvalidOperationException(SR.GetString("CannotEnableCompatibilityWhenNotOnTopLevelForm"));
                    }

                    // Capture the derived enforcement state before changing the flag. The change
                    // handler then runs only when EnforceOffice2007Resolution actually flips, not
                    // on every change of this property.
                    bool wasEnforced = this.EnforceOffice2007Resolution;
                    this.office2007UICompatibility = value;

                    if (this.EnforceOffice2007Resolution != wasEnforced)
                        this.OnEnforceOffice2007ResolutionChanged();

                    // The notification comes after the enforcement handler, so listeners already
                    // see the new resolution.
                    this.NotifyPropChange(PropertyIds.Office2007UICompatibility);
                }
            }
        }

        #endregion //Office2007UICompatibility

        #region OptionSets

            /// <summary>
            /// Returns the collection of option sets defined for this UltraToolbarsManager.
            /// </summary>
            /// <remarks>
            /// <p class="body">This property is used to access the collection of option sets which exist on this <b>UltraToolbarsManager</b>.</p>
            /// </remarks>
            [LocalizedDescription("LD_UltraToolbarsManager_P_OptionSets")]
            [LocalizedCategory("LC_Data")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            [Editor(typeof(Design.OptionSetsCollectionTypeEditor), typeof(UITypeEditor))]
            public OptionSetsCollection OptionSets
            {
                get
                {
                    if (this.optionSets == null)
                    {
                        this.optionSets = new OptionSetsCollection(this);
                        this.optionSets.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.optionSets;

                }
            }

            /// <summary>
            /// Returns true if the property should be persisted by the designer.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            protected bool ShouldSerializeOptionSets()
            {
                // An empty option set collection, or one that was never created, is not persisted.
                if (this.optionSets != null && this.optionSets.Count > 0)
                    return true;

                return false;
            }

            /// <summary>
            /// Resets the OptionSets collection to empty.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            public virtual void ResetOptionSets()
            {
                if (this.optionSets != null)
                {
                    // if we are in the designer and we had option sets at design time, then
                    // remove anything not at design time so there will be proper codegen
                    //
                    if (base.DesignMode && this.hasInheritedOptionSets)
                    {
                        // The index is stepped back after each removal so the next item, now at i,
                        // is still checked.
                        for (int i = 0; i < this.optionSets.Count; i++)
                        {
                            if (!this.optionSets[i].Inherited)
                            {
                                this.optionSets.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    else
                        this.optionSets.Clear();
                }
            }
        #endregion // OptionSets
        
        #region Ribbon
        
        /// <summary>
        /// Returns the Ribbon object which contains settings related to the Ribbon Bar.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MouseHookEventArgs_P_Ribbon")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Ribbon Ribbon
        {
            get
            {
                if (null == this.ribbon)
                {
                    this.ribbon = new Ribbon(this);
                    this.ribbon.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                
                return this.ribbon;
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the property has been set. If not, the manager will use the object created by the <see cref="Ribbon"/> property.
        /// </summary>
        internal bool HasRibbon
        {
            // This tests the field, so unlike the Ribbon property it never creates the object.
            get	{ return this.ribbon != null; }
        }
        
        #region ShouldSerializeRibbon

        internal bool ShouldSerializeRibbon()
        {
            // The field test keeps the serialization check from creating a Ribbon. Reading the
            // Ribbon property would create one.
            return this.HasRibbon && this.ribbon.ShouldSerialize();
        }        
        #endregion //ShouldSerializeRibbon	
    
        #endregion //Ribbon
        
        #region RightAlignedMenus

        /// <summary>
        /// Returns or sets whether menus displayed from the menubar should be right aligned
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_RightAlignedMenus")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean RightAlignedMenus
        {
            get { return this.rightAlignedMenus; }
            set
            {
                if (value != this.rightAlignedMenus)
                {
                    this.rightAlignedMenus = value;
                    this.NotifyPropChange(PropertyIds.RightAlignedMenus);
                }
            }
		}
		#endregion RightAlignedMenus

		#region RuntimeCustomizationOptions

		/// <summary>
		/// Determines the amount of customization provided at runtime.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(RuntimeCustomizationOptions.All)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_RuntimeCustomizationOptions")]
		[Editor(typeof(Infragistics.Shared.FlagsEnumUITypeEditor), typeof(UITypeEditor))]
		public RuntimeCustomizationOptions RuntimeCustomizationOptions
		{
			get { return this.runtimeCustomizationOptions; }
			set
			{
				// No Enum.IsDefined check is made here. This is a flags enumeration, and IsDefined
				// would reject combined flags.
				if (value == this.runtimeCustomizationOptions)
					return;

				this.runtimeCustomizationOptions = value;

				this.NotifyPropChange(PropertyIds.RuntimeCustomizationOptions);
			}
		}
		#endregion RuntimeCustomizationOptions

        #region ShowFontNamesInFont

        /// <summary>
        /// Returns or sets a value indicating  whether the font names are displayed in font when selecting a new font.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ShowFontNamesInFont")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowFontNamesInFont
        {
            get 
            { 
                return this.showFontNamesInFont;
            }

            set
            {
                if (value != this.showFontNamesInFont)
                {
                    this.showFontNamesInFont = value;

                    // if the fontEditor is already instantiated, then set the property to 
                    // specified value
                    //
                    if (this.fontEditor != null)
                        this.fontEditor.ShowFontNamesInFont = value;

                    this.NotifyPropChange(PropertyIds.ShowFontNamesInFont);
                }
            }
        }
        #region ShouldSerializeShowFontNamesInFont

        /// <summary>
        /// Returns true if this property should be persisted.
        /// </summary>
        protected bool ShouldSerializeShowFontNamesInFont()
        {
            bool b = true;
            // True is the default, so only false is persisted. ResetShowFontNamesInFont restores
            // true.
            return this.showFontNamesInFont != (bool)b;
        }
        #endregion //ShouldSerializeShowFontNamesInFont

        #region ResetShowFontNamesInFont

        /// <summary>
        /// Resets ShowFontNamesInFont to its default value.
        /// </summary>
        /// <remarks>This property is not a browsable property, and is only accessible at design time from the code view, via property accessors, or from the Property Browser by right-clicking to access the context menu.</remarks>		
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ResetShowFontNamesInFont()
        {
            this.ShowFontNamesInFont = true;
        }
        #endregion //ResetShowFontNamesInFont
        #endregion //ShowFontNamesInFont

		#region ShowFullMenusDelay

		/// <summary>
		/// Returns or sets the delay, in milliseconds, that the control waits before displaying menu commands that are not recently used. 
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> This value is not used if UltraToolbarsManager.ShowFullMenusAfterDelay is <b>false</b>.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowFullMenusDelay")]
		public int ShowFullMenusDelay
		{
			get	{ return this.showFullMenusDelay; }
			set
			{
				if (value != this.showFullMenusDelay)
				{
					// Zero is accepted. Only negative delays throw, and only when the value
					// differs from the current one.
					if (value < 0)
						throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_100"), SR.GetString("LE_V2_Exception_98"));

					this.showFullMenusDelay = value;

					this.NotifyPropChange(PropertyIds.ShowFullMenusDelay);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		protected internal bool ShouldSerializeShowFullMenusDelay()
		{ 
			// 5000 ms is the default, and it must stay in step with the value used by
			// ResetShowFullMenusDelay.
			return this.showFullMenusDelay != 5000;
		}

		/// <summary>
		/// Resets the ShowFullMenusDelay property to its default value.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowFullMenusDelay()
		{
			// Reset assigns through the setter so the change notification fires.
			this.ShowFullMenusDelay = 5000;
		}
		#endregion ShowFullMenusDelay

		#region ShowMenuShadows

		/// <summary>
		/// Returns or sets how/if the shadows are displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowMenuShadows")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowMenuShadows
		{
			get { return this.showMenuShadows; }
			set
			{
				if (value != this.showMenuShadows)
				{
					this.showMenuShadows = value;
					this.NotifyPropChange(PropertyIds.ShowMenuShadows);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted.
		/// </summary>
		protected bool ShouldSerializeShowMenuShadows()
		{
			// Only explicit True or False is persisted. Default is left to resolve through
			// ShowMenuShadowsResolved.
			return this.showMenuShadows != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the ShowMenuShadows property to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowMenuShadows()
		{
			this.ShowMenuShadows = DefaultableBoolean.Default;
		}

		/// <summary>
		/// (Read-Only) Returns the resolved ShowMenuShadows property.
		/// </summary>
		/// <remarks>If the ShowMenuShadows has the value of Default, it will return a value based on the resolved style.
		/// </remarks>
		/// <returns>True if menu shadows should be displayed; false if not.</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowMenuShadowsResolved
		{
			get
			{
				// always resolve false when customizing
				if (this.Customizing)
					return false;

				switch (this.showMenuShadows)
				{
					case Infragistics.Win.DefaultableBoolean.False:
						return false;
					case Infragistics.Win.DefaultableBoolean.True:
						return true;
				}

				// Default resolves from the style. Shadows show only for non-Office2000 styles
				// that are not VisualStudio2005.
				return this.IsNonOffice2000Style && this.StyleResolved != ToolbarStyle.VisualStudio2005;
			}
		}
		#endregion ShowMenuShadows

        #region ShowQuickCustomizeButton

        /// <summary>
        /// Returns or sets a value indicating whether the toolbars manager's Quick Customize popup menu is available. 
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ShowQuickCustomizeButton")]
        [LocalizedCategory("LC_Behavior")]
		public bool ShowQuickCustomizeButton
		{
			get { return this.showQuickCustomizeButton; }
			set
			{
				if (value != this.showQuickCustomizeButton)
				{
					this.showQuickCustomizeButton = value;

					this.NotifyPropChange(PropertyIds.ShowQuickCustomizeButton);
				}
			}
		}
        #region ShouldSerializeShowQuickCustomizeButton

        /// <summary>
        /// Returns true if this property should be persisted.
        /// </summary>
        protected bool ShouldSerializeShowQuickCustomizeButton()
        {
            bool b = true;
            // True is the default, so only false is persisted. This matches
            // ResetShowQuickCustomizeButton.
            return this.showQuickCustomizeButton != (bool)b;
        }
        #endregion //ShouldSerializeShowQuickCustomizeButton

        #region ResetShowQuickCustomizeButton

        /// <summary>
        /// Resets ShowQuickCustomizeButton to its default value.
        /// </summary>
        /// <remarks>This property is not a browsable property, and is only accessible at design time from the code view, via property accessors, or from the Property Browser by right-clicking to access the context menu.</remarks>		
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ResetShowQuickCustomizeButton()
        {
            this.ShowQuickCustomizeButton = true;
        }
        #endregion //ResetShowQuickCustomizeButton
        #endregion //ShowQuickCustomizeButton

		#region ShowShortcutsInToolTips

		/// <summary>
		/// Returns or sets a value indicating whether shortcut keys for toolbar items are displayed within their tooltips.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowShortcutsInToolTips")]
		public bool ShowShortcutsInToolTips
		{
			get { return this.showShortcutsInToolTips; }
			set
			{
				if (value != this.showShortcutsInToolTips)
				{
					this.showShortcutsInToolTips = value;

					this.NotifyPropChange(PropertyIds.ShowShortcutsInToolTips);
				}
			}
		}

		/// <summary>
		/// Resets ShowShortcutsInToolTips to its default value.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowShortcutsInToolTips()
		{
			this.ShowShortcutsInToolTips = false;
		}
		#endregion ShowShortcutsInToolTips

        #region ShowToolTips

        /// <summary>
        /// Returns or sets a value showing whether ToolTips are displayed when the mouse is placed over an item in a toolbar.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_ShowToolTips")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowToolTips
        {
            get { return this.showToolTips; }
            set
            {
                if (value != this.showToolTips)
                {
                    this.showToolTips = value;
                    this.NotifyPropChange(PropertyIds.ShowToolTips);
                }
            }
        }
        #region ShouldSerializeShowToolTips

        /// <summary>
        /// Returns true if this property should be persisted.
        /// </summary>
        protected bool ShouldSerializeShowToolTips()
        {
            bool b = true;
            // True is the default, so only false is persisted. This matches ResetShowToolTips.
            return this.showToolTips != (bool)b;
        }
        #endregion //ShouldSerializeShowToolTips

        #region ResetShowToolTips

        /// <summary>
        /// Resets ShowToolTips to its default value.
        /// </summary>
        /// <remarks>This property is not a browsable property, and is only accessible at design time from the code view, via property accessors, or from the Property Browser by right-clicking to access the context menu.</remarks>		
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ResetShowToolTips()
        {
            this.ShowToolTips = true;
        }
        #endregion //ResetShowToolTips
        #endregion ShowToolTips

        #region TransitionAreas
                
        /// <summary>
        /// Controls which areas of the UltraToolbarsManager display transitions.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_TransitionAreas")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(ToolbarTransitionAreas.Default)]
        [Editor(typeof(Infragistics.Win.Design.DefaultableFlagsEnumerationUITypeEditor), typeof(UITypeEditor))]
        public ToolbarTransitionAreas TransitionAreas
		{
			get { return this.transitionAreas; }
			set
			{
				if (value == this.transitionAreas)
					return;

				this.transitionAreas = value;
				this.NotifyPropChange(PropertyIds.TransitionAreas);
			}
		}

		/// <summary>
		/// Returns the resolved transitions displayed for the UltraToolbarsManager.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolbarTransitionAreas TransitionAreasResolved
		{
			get
			{
				// Design mode and high-contrast mode always resolve to None, even when
				// TransitionAreas was set explicitly.
				if (this.IsDesignMode || Utilities.IsHighContrast)
					return ToolbarTransitionAreas.None;

				ToolbarTransitionAreas retValue = this.transitionAreas;

				// Only Default is resolved by style. Any explicit value, including None, is
				// returned as set.
				if (ToolbarTransitionAreas.Default == retValue)
				{
					switch (this.StyleResolved)
					{
						case ToolbarStyle.Office2000:
						case ToolbarStyle.Office2003:
						case ToolbarStyle.VisualStudio2005:
						case ToolbarStyle.OfficeXP:
							retValue = ToolbarTransitionAreas.None;
							break;
						// Office2007 and any style not listed above fall to Ribbon. For example,
						// Office2003 resolves to None and Office2007 resolves to Ribbon.
						case ToolbarStyle.Office2007:
						default:
							retValue = ToolbarTransitionAreas.Ribbon;
							break;
					}
				}

				return retValue;
			}
		}
        #endregion //TransitionAreas

        #region StyleResolved

		// NOTE: There is some duplicated logic between the two sets of code for resolving the StyleResolved.
		//		 One code path is used when compatibility is disabled, so that if the style is explicitly set to
		//		 the compatible style then it is used. The other code path is used when the compatibility setting
		//		 is enabled and will always use Office2007.

        /// <summary>
        /// Returns the resolved <see cref="ToolbarStyle"/> to use.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to determine the resovled style to use for the controls in the toolbars library.</p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolbarStyle StyleResolved
        {
            get
            {
                // Use a cached resolved style because its accessed frequently.
                if (ToolbarStyle.Default == this.cachedResolvedStyle)
                {
                    object temp;

                    // if the style is cached, use it
                    if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.Style, out temp) == false)
                    {
                        // Fallback chain for the default style: the MDI parent's resolved style,
                        // then Office2007, then OfficeXP. For example, with no MDI parent, a
                        // visible ribbon and a Default form display style, the result is
                        // Office2007. With no parent, no ribbon and a Default form display style,
                        // it is OfficeXP.
                        ToolbarStyle defaultStyle = ToolbarStyle.OfficeXP;
                        if (null != this.mdiParentManager)
                        {  
                            // A child manager follows its parent's resolved style. The parent
                            // resolves and caches its own value first.
                            defaultStyle = mdiParentManager.StyleResolved;
                        }
                        else if (this.ribbon != null && this.ribbon.VisibleResolved || this.FormDisplayStyleResolved != FormDisplayStyle.Default)
                        {
                            defaultStyle = ToolbarStyle.Office2007;
                        }

						// In this branch the resolved style is always Office2007 through the
						// component role, whatever the Style property holds. The Style setter
						// rejects any other explicit value while enforcement is on, so the two
						// stay consistent.
						if (this.EnforceOffice2007Resolution)
							temp = base.ComponentRole.CachePropertyValue(null, null, new object[] { ToolbarStyle.Default }, ToolbarStyle.Office2007, 2);
						else
							temp = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.Style, this.style, ToolbarStyle.Default, defaultStyle);
					}

					this.cachedResolvedStyle = (ToolbarStyle)temp;
                }
                
                return this.cachedResolvedStyle;
            }
        }
        #endregion //StyleResolved
        
        #region Style

        /// <summary>
        /// Returns or sets the style with which to display toolbars, menus, and controls.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to determine the general look of the <b>UltraToolbarsManager</b> and the components within it. If the Style property is set to <i>Default</i>, then the resulting resolved style will be determined by the value of the <see cref="UltraToolbarsManager.Office2007UICompatibility"/> property.</p>
        /// <p class="body">To override the default style property settings, simply set the Style property to the desired value.</p>
        /// <p class="note"><b>Note: </b>Once the Style property has been set to a value other than <i>Default</i>, the property will no longer resolve based upon the <see cref="UltraToolbarsManager.Office2007UICompatibility"/> value.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbarsManager_P_Style")]
        [LocalizedCategory("LC_Appearance")]
        public ToolbarStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (value != this.style)
                {
                    // Undefined values are rejected before the compatibility rule is checked.
                    // While enforcement is on, only Office2007 may be assigned.
                    if (!Enum.IsDefined(typeof(ToolbarStyle), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_101"));

                    if (this.EnforceOffice2007Resolution && value != ToolbarStyle.Office2007)
                        throw new InvalidOperationException(SR.GetString("ChangeChangeStyleWhenCompatibilityIsEnabled"));

					// The cache is cleared before the field changes. StyleResolved then recomputes
					// from the new style on its next read.
					this.ResetCachedResolvedStyle();

					this.style = value;

					// The 2003-style menu expand button is disposed and dropped whenever the style
					// changes.
					if (this.menuExpandButton2003 != null)
					{
						this.menuExpandButton2003.Dispose();
						this.menuExpandButton2003 = null;
					}

                    // Listeners are notified first, then the toolbar form border style is
                    // synchronized with the new style.
                    this.NotifyPropChange(PropertyIds.Style);
                    this.SynchronizeToolbarFormBorderStyle();
                }
            }
        }

        #region ShouldSerializeStyle

        /// <summary>
        /// Returns true if the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeStyle()
        {
            // Only a non-Default style is persisted. Default leaves the choice to StyleResolved.
            return this.style != ToolbarStyle.Default;
        }
        #endregion //ShouldSerializeStyle

        #region ResetStyle

        /// <summary>
        /// Resets the default style of the objects used in the toolbars library.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetStyle()
        {
            // Going through the setter also clears the cached resolved style. While Office2007
            // compatibility is enforced, the setter throws.
            this.Style = ToolbarStyle.Default;
        }
		#endregion //ResetStyle

		#endregion Style

		#region Toolbars

		/// <summary>
		/// Returns the collection of toolbars which are docked with this UltraToolbarsManager.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used to access the collection of Toolbar objects which exist on this <b>UltraToolbarsManager</b>.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_Toolbars")]
		[LocalizedCategory("LC_Data")]
		public ToolbarsCollection Toolbars 
		{
			get
			{
				if (this.toolbars == null)
				{
					this.toolbars = new ToolbarsCollection(this);
					this.toolbars.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.toolbars;

			}
		}

		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeToolbars()
		{
			// An empty toolbar collection, or one that was never created, is not persisted.
			if (this.toolbars != null && this.toolbars.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Resets the Toolbars collection to empty.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void ResetToolbars()
		{
			if (this.toolbars != null)
			{
				// if we are in the designer and we had toolbars at design time, then
				// remove anything not at design time so there will be proper codegen
				//
				if (base.DesignMode && this.hasInheritedToolbars)
				{
					// When i is decremented after a removal, the item that shifted into slot i is
					// examined next. Without it, every item that follows a removed one would be
					// skipped.
					for (int i = 0; i < this.toolbars.Count; i++)
					{
						if (!this.toolbars[i].Inherited)
						{
							this.toolbars.RemoveAt(i);
							i--;
						}
					}
				}
				else
					this.toolbars.Clear();
			}
		}
		#endregion Toolbars

        #region ToolbarSettings

            /// <summary>
            /// Returns the settings associated with toolbars used in this control.
            /// </summary>
            [LocalizedDescription("LD_UltraToolbarsManager_P_ToolbarSettings")]
            [LocalizedCategory("LC_Data")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public ToolbarSettings ToolbarSettings
            {
                get 
                {
                    if (this.toolbarSettings == null)
                    {
                        this.toolbarSettings = new ToolbarSettings(this);
                        this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.toolbarSettings;
                }
            }

            /// <summary>
            /// Returns true if the property should be persisted by the designer.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            protected bool ShouldSerializeToolbarSettings()
            {
                // The property is read first so the lazily created field is never null when
                // ForceSerialization is read.
                return this.ToolbarSettings.ShouldSerialize() || this.toolbarSettings.ForceSerialization;
            }

            /// <summary>
            /// Resets the ToolbarSettings property to its default value.
            /// </summary>
            /// <remarks>This is enabled only at design-time.</remarks>
            [EditorBrowsableAttribute(EditorBrowsableState.Never)]
            public void ResetToolbarSettings()
            {
                // Only an existing settings object is reset. Reading the property here would
                // create one just to reset it.
                if (this.toolbarSettings != null)
                    this.toolbarSettings.Reset();
            }
        #endregion // ToolbarSettings

		#region ToolTipDisplayStyle

		// This property replaces the ShowShortcutsInToolTips property to allow for a finer level
		// of control over the tooltips displayed
		//
		/// <summary>
		/// Returns or sets the style of the tooltip. The most commonly used tooltips are <i>Formatted</i>, which
		/// supports images and font styles in the tooltip and the old windows style, which is <i>Plain</i>.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ToolTipDisplayStyle")]
		public ToolTipDisplayStyle ToolTipDisplayStyle
		{
			get { return this.toolTipDisplayStyle; }
			set
			{
				if (value != this.toolTipDisplayStyle)
				{
					// Undefined values throw, and only when they differ from the current value.
					if (Enum.IsDefined(typeof(ToolTipDisplayStyle), value) == false)
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_127"));

					this.toolTipDisplayStyle = value;

					this.NotifyPropChange(PropertyIds.ToolTipDisplayStyle);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This meant to be used by property serialization only.</remarks>
		protected internal bool ShouldSerializeToolTipDisplayStyle()
		{
			// Formatted is the default, so only other values are persisted. This matches
			// ResetToolTipDisplayStyle.
			return this.toolTipDisplayStyle != ToolTipDisplayStyle.Formatted;
		}

		/// <summary>
		/// Resets the ToolTipDisplayStyle property to its default value.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetToolTipDisplayStyle()
		{
			this.ToolTipDisplayStyle = ToolTipDisplayStyle.Formatted;
		}
		#endregion ToolTipDisplayStyle

		#region Tools

		/// <summary>
		/// Returns the collection of Tool objects which will appear as part of this UltraToolbarsManager.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used to access the collection of Tool objects which exist on this <b>UltraToolbarsManager</b>.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_Tools")]
		[LocalizedCategory("LC_Data")]
		public RootToolsCollection Tools 
		{
			get
			{
				if (this.tools == null)
				{
					this.tools = new RootToolsCollection(this);
					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tools;

			}
		}


		/// <summary>
		/// Returns true if the property should be persisted by the designer.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTools()
		{
			// An empty tools collection, or one that was never created, is not persisted.
			if (this.tools != null && this.tools.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Resets the Tools array to empty.
		/// </summary>
		/// <remarks>This is enabled only at design-time.</remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void ResetTools()
		{

			if (this.tools != null)
			{
				// if we are in the designer and we had tools at design time, then
				// remove anything not at design time so there will be proper codegen
				//
				if (base.DesignMode && this.hasInheritedTools)
				{
					// The index is stepped back after each removal so the shifted item is not
					// skipped.
					for (int i = 0; i < this.tools.Count; i++)
					{
						if (!this.tools[i].Inherited)
						{
							this.tools.RemoveAt(i);
							i--;
						}
					}
				}
				else
					this.tools.Clear();
			}
		}
		#endregion Tools

		#region UseLargeImagesOnMenu

		/// <summary>
		/// Returns or sets a value indicating whether the menus in this manager use large images. 
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnMenu")]
		[LocalizedCategory("LC_Behavior")]
		public bool UseLargeImagesOnMenu
		{
			get { return this.useLargeImagesOnMenu; }
			set
			{

				if (value != this.useLargeImagesOnMenu)
				{
					this.useLargeImagesOnMenu = value;

					// clear the cache images because larger images will have to generate
					// larger versions of the small images
					//
					this.ClearBitmapCache(false);

					this.NotifyPropChange(PropertyIds.UseLargeImagesOnMenu);
				}
			}
		}

		/// <summary>
		/// Resets UseLargeImagesOnMenu to its default value.
		/// </summary>
		/// <remarks>This property is not a browsable property, and is only accessible at design time from the code view, via property accessors, or from the Property Browser by right-clicking to access the context menu.</remarks>		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetUseLargeImagesOnMenu()
		{
			// False is the default for large menu images.
			this.UseLargeImagesOnMenu = false;
		}
		#endregion UseLargeImagesOnMenu

		#region UseLargeImagesOnToolbar

		/// <summary>
		/// Returns or sets a value indicating whether the toolbars in this manager use large images. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnToolbar")]
		public bool UseLargeImagesOnToolbar
		{
			get { return this.useLargeImagesOnToolbar; }
			set
			{

				if (value != this.useLargeImagesOnToolbar)
				{
					this.useLargeImagesOnToolbar = value;

					// clear the cache images because larger images will have to generate
					// larger versions of the small images
					//
					this.ClearBitmapCache(false);

					this.NotifyPropChange(PropertyIds.UseLargeImagesOnToolbar);
				}
			}
		}

		/// <summary>
		/// Resets UseLargeImagesOnToolbar to its default value.
		/// </summary>
		/// <remarks>This property is not a browsable property, and is only accessible at design time from the code view, via property accessors, or from the Property Browser by right-clicking to access the context menu.</remarks>		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetUseLargeImagesOnToolbar()
		{
			// False is the default for large toolbar images.
			this.UseLargeImagesOnToolbar = false;
		}
		#endregion UseLargeImagesOnToolbar
		#endregion // Entry Points
	}
	#endregion UltraToolbarsManager
}
#pragma warning restore 1591
