using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Defines the appearance and behavior of the application menu.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public partial class ApplicationMenu :
		SubObjectBase,
		ISerializable,
		IDeserializationCallback,
		IKeyTipProvider,
		IKeyTipContainer
	{
		#region Base overrides

		#region OnDispose

		/// <summary>
		/// Disposes of the <see cref="ApplicationMenu"/> instance.
		/// </summary>
		protected override void OnDispose()
		{
			// dispose of standard child objects
			if (footerToolbar!=null)
			{
				// Each child is disposed and its change handler removed, so a disposed child no
				// longer raises notifications into this object.
				footerToolbar.Dispose();
				footerToolbar.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
			}

			if (toolAreaLeft != null)
			{
				toolAreaLeft.Dispose();
				toolAreaLeft.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
			}

			if (toolAreaRight != null)
			{
				toolAreaRight.Dispose();
				toolAreaRight.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
			}

			base.OnDispose();
		}
		#endregion OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object property has changed
		/// </summary>
		/// <param name="propChange">Object describing the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			PropertyIds propId;

			// A change from an unknown source is still forwarded, under the id -1, so listeners
			// are notified even though it matches no named property.
			if (propChange.Source == footerToolbar)
				propId = PropertyIds.FooterToolbar;
			else if (propChange.Source == toolAreaLeft)
				propId = PropertyIds.ToolAreaLeft;
			else if (propChange.Source == toolAreaRight)
				propId = PropertyIds.ToolAreaRight;
			else
				propId = (PropertyIds)(-1);

			this.NotifyPropChange(propId, propChange);
		}
		#endregion OnSubObjectPropChanged

        #region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // An empty string keeps the expandable property grid row from showing a type name.
            return String.Empty;
        }
        #endregion // ToString
        #endregion Base overrides

        #region Members

        private const bool DefaultVisible = true;
		private const string DefaultKeyTip = null;

		private Ribbon ribbon;
		private bool visible;
		private string toolTipText;
		private string toolTipTextFormatted;
		private string toolTipTitle;
		private ApplicationMenuFooterToolbar footerToolbar;
		private UltraToolbarsDockArea footerDockArea = null;
		private ApplicationMenuLeftArea toolAreaLeft;
		private ApplicationMenuRightArea toolAreaRight;
        private Point offsetFromButton = Point.Empty;
		internal const int HeaderHeight = 14;

		internal const int SidebarWidthRight = 2;
		internal const int SidebarWidthLeft = 2;

		/// <summary>
		/// These start at -1 so that the first version check always triggers a rebuild.
		/// </summary>
		private int toolsVersionLeft = -1;
		private int toolsVersionRight = -1;
		private ApplicationMenuAgent menuAgent;
        private ApplicationMenuButtonAccessibleObject applicationMenuButtonAccessibilityObject;
		private string keyTip = DefaultKeyTip;
        #endregion Members

        #region Footer Toolbar

        /// <summary>
		/// The footer toolbar shown on the application menu.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_FooterToolbar")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuFooterToolbar FooterToolbar
		{
			// Each child object is created on first access and hooked for change notifications.
			// The Has… properties test the field, so they can be read without creating anything.
			get
			{
				if (footerToolbar == null)
				{
					this.footerToolbar = new ApplicationMenuFooterToolbar(this);

					// hook up property change notifications
					this.footerToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.footerToolbar;
			}
		}

		/// <summary>
		/// Returns true when the FooterToolbar property has a valid object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasFooterToolbar
		{
			get
			{
				return this.footerToolbar != null;
			}
		}

		/// <summary>
		/// Returns true when the FooterToolbar property should be serialized.
		/// </summary>
		public bool ShouldSerializeFooterToolbar()
		{
			// Serialization is skipped both when the child was never created and when it holds
			// only defaults.
			return this.footerToolbar != null && this.footerToolbar.ShouldSerialize();
		}

		/// <summary>
		/// Resets the FooterToolbar property to its default value.
		/// </summary>
		public void ResetFooterToolbar()
		{
			if (this.footerToolbar != null)
				this.footerToolbar.Reset();
		}

		#endregion Footer Toolbar

		#region KeyTip

        /// <summary>
        /// Gets or sets the text of the keytip to use or returns null if the keytip should be automatically assigned by the toolbars manager.
        /// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_KeyTip")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(DefaultKeyTip)]
		public string KeyTip
		{
			get
			{
				return this.keyTip;
			}
			set
			{
				// ValidateKeyTip may change the value through ref before the comparison, so the
				// normalized value is what gets stored and compared.
				ToolbarsManagerUtilities.ValidateKeyTip(ref value);

				if (value != this.keyTip)
				{
					this.keyTip = value;

					this.NotifyPropChange(PropertyIds.KeyTip);
				}
			}
		}
		#endregion
        #region Ribbon
        /// <summary>
		/// Returns the Ribbon associated with this instance of the Application Menu.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Ribbon Ribbon
		{
			get
			{
				return this.ribbon;
			}
		}
		#endregion

		#region ToolAreaLeft
		/// <summary>
		/// Contains the tools shown along the left hand side of the 
		/// application menu.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolAreaLeft")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuArea ToolAreaLeft
		{
			get
			{
				if (this.toolAreaLeft == null)
				{
					this.toolAreaLeft = new ApplicationMenuLeftArea(this);

					//hook up property change notifications
					this.toolAreaLeft.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.toolAreaLeft;
			}
		}

		/// <summary>
		/// Returns true when the ToolAreaLeft property has a valid object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasToolAreaLeft
		{
			get
			{
				return this.toolAreaLeft != null;
			}
		}

		/// <summary>
		/// Returns true when the ToolAreaLeft property should be serialized.
		/// </summary>
		public bool ShouldSerializeToolAreaLeft()
		{
			return this.toolAreaLeft != null && this.toolAreaLeft.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ToolAreaLeft property to its default value.
		/// </summary>
		public void ResetToolAreaLeft()
		{
			if (this.toolAreaLeft != null)
				this.toolAreaLeft.Reset();
		}
		#endregion ToolAreaLeft

		#region ToolAreaRight
		/// <summary>
		/// Contains the tools shown along the right hand side of the 
		/// application menu.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolAreaRight")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuArea ToolAreaRight
		{
			get
			{
				if (this.toolAreaRight == null)
				{
					this.toolAreaRight = new ApplicationMenuRightArea(this);

					//hook up property change notifications
					this.toolAreaRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.toolAreaRight;
			}
		}

		/// <summary>
		/// Returns true when the ToolArearight property has a valid object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasToolAreaRight
		{
			get
			{
				return this.toolAreaRight != null;
			}
		}

		/// <summary>
		/// Returns true when the ToolAreaRight property should be serialized.
		/// </summary>
		public bool ShouldSerializeToolAreaRight()
		{
			return this.toolAreaRight != null && this.toolAreaRight.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ToolAreaRight property to its default value.
		/// </summary>
		public void ResetToolAreaRight()
		{
			if (this.toolAreaRight != null)
				this.toolAreaRight.Reset();
		}
		#endregion ToolAreaRight

		#region ToolTipTitle
		/// <summary>
		/// Returns or sets the ToolTipTitle of the object.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolTipTitle")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public string ToolTipTitle
		{
			get
			{
				return toolTipTitle;
			}

			set
			{
				// Null is stored as an empty string, so the getter returns "" after any
				// assignment. A field never assigned still reads as null, which is why
				// ShouldSerialize and GetObjectData test for null.
				if (value == null)
					value = string.Empty;
				if (value != toolTipTitle)
				{
					toolTipTitle = value;
					this.NotifyPropChange(PropertyIds.ToolTipTitle);
				}
			}
		}
		#endregion ToolTipTitle
		#region ToolTipTextFormatted
		/// <summary>
		/// Specifies the formatted string to be displayed in the tooltip.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolTipTextFormatted")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		[Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public string ToolTipTextFormatted
		{
			get
			{
				return toolTipTextFormatted;
			}

			set
			{
				if (value == null)
					value = string.Empty;
				if (value != toolTipTextFormatted)
				{
					toolTipTextFormatted = value;
					this.NotifyPropChange(PropertyIds.ToolTipTextFormatted);
				}
			}
		}
		#endregion ToolTipTextFormatted
		#region ToolTipText
		/// <summary>
		/// Specifies the string to be displayed in the tooltip.
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolTipText")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get
			{
				return toolTipText;
			}

			set
			{
				if (value == null)
					value = string.Empty;
				if (value != toolTipText)
				{
					toolTipText = value;
					this.NotifyPropChange(PropertyIds.ToolTipText);
				}
			}
		}
		#endregion ToolTipText
		#region Visible

		/// <summary>
		/// Returns or sets whether the application menu is visible.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The Visible property will be overriden by the value of the <see cref="RibbonMetrics.HideRibbonArea"/> when this object is associated with a <see cref="Ribbon"/> object.</para>
		/// </remarks>
		/// <seealso cref="RibbonMetrics.HideRibbonArea"/>
		/// <seealso cref="Ribbon"/>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		[LocalizedDescription("LD_ApplicationMenu_P_Visible")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if (value != this.visible)
				{
					// Hiding the menu is refused while Office 2007 resolution is enforced. Showing
					// it is always allowed.
					if (!value && 
						null != this.Ribbon && 
						null != this.Ribbon.ToolbarsManager && 
						this.Ribbon.ToolbarsManager.EnforceOffice2007Resolution)
							throw new InvalidOperationException(SR.GetString("ChangeHideAppMenuWhenCompatibilityIsEnabled")); //This property cannot be changed when compatibility is limited 

					this.visible = value;

                    // Hiding the menu also closes its drop-down so an open popup is not left
                    // behind.
                    if (!this.visible)
                        this.CloseDropDown();

					this.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}

		internal bool VisibleResolved
		{
			get 
			{
                // All four conditions must hold: the menu has a ribbon, the ribbon is visible, the
                // menu is visible or enforcement forces it visible, and the ribbon area is not
                // hidden. HideRibbonArea hides the menu even when enforcement is on.
                return null != this.ribbon &&
                        this.ribbon.VisibleResolved &&
                    (this.Visible || 
                     (null != this.ribbon.ToolbarsManager && this.ribbon.ToolbarsManager.EnforceOffice2007Resolution)) &&
                       ! this.ribbon.Metrics.HideRibbonArea; 
			}
		}
		#endregion Visible
        #region Private Properties
        internal UltraToolbarsDockArea FooterDockArea
		{
			get
			{
				// The dock area is created only while the menu is open or opening, because
				// building it needs MenuAgent and Ribbon.ToolbarsManager. When the menu is closed,
				// the cached value, which may be null, is returned.
				if (this.IsOpen || this.IsOpening)
				{					
					if (null == this.footerDockArea)
					{
						this.footerDockArea = new UltraToolbarsDockArea(this.MenuAgent);
						this.footerDockArea.OnlyShowToolbarListForTools = true;
						this.footerDockArea.ToolbarsManager = this.Ribbon.ToolbarsManager;
						// The footer toolbar is always placed at row 0, column 0 of its own dock
						// area.
						this.footerDockArea.AddToolbar(this.FooterToolbar, 0, 0);
					}

					return this.footerDockArea;
				}

				return this.footerDockArea;
			}
		}

		internal void ResetFooterDockArea()
		{
			// Dropping the reference makes the next open build a fresh dock area.
			this.footerDockArea = null;
		}

		internal bool IsMenuAgentCreated
		{
			get 
			{
				return this.menuAgent != null;
			}
		}

		internal bool IsOpening
		{
			get 
			{
				if (null == this.menuAgent )
					return false;

				return menuAgent.IsOpening;
			}
		}

		internal ApplicationMenuAgent MenuAgent
		{
			get 
			{
				if (null == this.menuAgent)
				{
                    this.menuAgent = new ApplicationMenuAgent(this);
                    // Creating the agent fills its menu items at once, so the first caller of
                    // MenuAgent never sees an empty agent. RefreshDropDownContents reads MenuAgent
                    // again, which is safe here because the field is assigned first and no second
                    // agent is created.
                    this.RefreshDropDownContents();
				}

				return this.menuAgent; 
			}
		}
        
        internal Point OffsetFromButton
        {
            get { return this.offsetFromButton; }
            set { this.offsetFromButton = value; }
        }
        internal void BringIntoView(ToolBase tool)
		{
			// BringIntoView opens the menu first when it is closed. If DropDown does not open it,
			// for example when dropping down is not allowed, nothing else happens.
			if (!this.IsOpen)
			{
				this.MenuAgent.DropDown();
				if (!this.IsOpen)
					return;
			}

			// the tool internally resides on a private toolbar, but its menu 
			// item will be one the application menu.
			if (tool.OwnerIsToolbarInternal)
				return;

			MenuItemBase item = this.MenuAgent.GetMenuItemFromTool(tool);
			if (null == item)
				return;

			// This avoids re-activating the item that is already active.
			if (item == this.MenuAgent.ActiveMenuItem)
				return;

			this.MenuAgent.ActivateMenuItem(item);
		}
        #endregion
        #region Public Properties

        #region IsOpen
        /// <summary>
        /// Returns true when the local ApplicationMenu is displayed.
        /// </summary>
        [Browsable(false)]
        public bool IsOpen
        {
            get
            {
                // no need to create the agent since it will
                // be null if it isn't open
                if (null == this.menuAgent)
                    return false;

                return this.menuAgent.IsOpen;
            }
        }

        #endregion IsOpen
        #endregion //Public Properties

        #region Methods

        #region Reset

        /// <summary>
		/// Resets all properties to their default values
		/// </summary>
		public void Reset()
		{
			base.ResetTag();

			// Setting Visible through the property can throw when Office 2007 resolution is
			// enforced and the menu is currently hidden.
			this.Visible = true;
			// The chained assignment sets all three tooltip strings to empty, each through its own
			// setter, so each one raises its own change notification.
			this.ToolTipText = this.ToolTipTextFormatted = this.ToolTipTitle = string.Empty;
			this.ResetFooterToolbar();
			this.ResetToolAreaLeft();
			this.ResetToolAreaRight();
			this.KeyTip = DefaultKeyTip;
		}
		#endregion Reset

		#region ShouldSerialize
		/// <summary>
		/// Returns true if any properties are not the default values.
		/// </summary>
		/// <returns>True if the object should be serialized.</returns>
		public bool ShouldSerialize()
		{
			// This must stay in step with GetObjectData. A property written there but not checked
			// here would be lost when this object reports that it has nothing to serialize.
			return base.ShouldSerializeTag() ||
				this.visible != DefaultVisible ||
				(null != this.toolTipText && toolTipText.Length > 0) ||
				(null != this.toolTipTextFormatted && toolTipTextFormatted.Length > 0) ||
				(null != this.toolTipTitle && toolTipTitle.Length > 0) ||
				this.ShouldSerializeFooterToolbar() ||
				this.ShouldSerializeToolAreaLeft() ||
				this.ShouldSerializeToolAreaRight() ||
				this.keyTip != DefaultKeyTip;
		}
		#endregion ShouldSerialize

		#region CloseDropDown
		internal void CloseDropDown()
		{
			// No agent means the menu was never opened, so there is nothing to close and no agent
			// is created.
			if (null != this.menuAgent)
				this.menuAgent.CloseDropDown(false);
		}
		#endregion CloseDropDown

		#region DisconnectMergedItems
		internal void DisconnectMergedItems()
		{
			if (this.HasToolAreaLeft && this.ToolAreaLeft.HasTools)
				this.ToolAreaLeft.Tools.DisconnectMergedTools();

			if (this.HasToolAreaRight &&  this.ToolAreaRight.HasTools)
				this.ToolAreaRight.Tools.DisconnectMergedTools();
 
			if (this.HasFooterToolbar && this.FooterToolbar.HasTools)
				this.FooterToolbar.Tools.DisconnectMergedTools();
		}
		#endregion // DisconnectMergedItems

		#region HookupAllSubObjects
		internal void HookupAllSubObjects()
		{
			if (null != this.footerToolbar) footerToolbar.HookupTools();
			if (null != this.toolAreaLeft) toolAreaLeft.HookupTools();
			if (null != this.toolAreaRight) toolAreaRight.HookupTools();
		}
		#endregion HookupAllSubObjects

		#region Initialize
		/// <summary>
		/// The children are re-parented only when they already exist. Children created later get
		/// this instance through their constructors.
		/// </summary>
		internal void Initialize(Ribbon ribbon)
		{
			this.ribbon = ribbon;

			if ( null != this.footerToolbar )
				this.footerToolbar.Initialize(this);

			if (null != this.toolAreaLeft)
				this.toolAreaLeft.Initialize(this);

			if (null != this.toolAreaRight)
				this.toolAreaRight.Initialize(this);
		}
		#endregion Initialize

		#region IsAnyOtherToolOnMenuActive
		/// <summary>
		/// Returns whether a tool other than the specified tool is active or has an active child tool.
		/// </summary>
		/// <param name="excludeTool">The tool to exclude.</param>
		/// <returns>True if a tool other than the specifieid tool is active or has an active child tool.</returns>
		internal bool IsAnyOtherToolOnMenuActive(ToolBase excludeTool)
		{
			// Check the tools in each area of the menu.
			foreach (ToolBase tool in this.ToolAreaLeft.Tools)
			{
				// Equals is called on each tool, so every tool in the collections must be
				// non-null. A null excludeTool simply matches nothing.
				if (tool.Equals(excludeTool))
					continue;

				if (this.IsToolActive(tool))
					return true;
			}

			foreach (ToolBase tool in this.ToolAreaRight.Tools)
			{
				if (tool.Equals(excludeTool))
					continue;

				if (this.IsToolActive(tool))
					return true;
			}

			foreach (ToolBase tool in this.FooterToolbar.Tools)
			{
				if (tool.Equals(excludeTool))
					continue;

				if (this.IsToolActive(tool))
					return true;
			}

			return false;
		}
		#endregion //IsAnyOtherToolOnMenuActive

		#region MarkInheritedItems
		internal void MarkInheritedItems()
		{
			// Only the footer toolbar is marked as inherited. The left and right areas are not
			// changed here.
			if (null != this.footerToolbar)
				this.footerToolbar.Inherited = true;
		}
		#endregion MarkInheritedItems

		#region MergeMdiChild
        internal void MergeMdiChild(ApplicationMenu childApplicationMenu)
		{
            // Each area merges only with the matching area of the child menu: left with left,
            // right with right, and footer with footer.
            this.ToolAreaLeft.Tools.MergeMdiChildTools(childApplicationMenu.ToolAreaLeft.Tools);
            this.ToolAreaRight.Tools.MergeMdiChildTools(childApplicationMenu.ToolAreaRight.Tools);            
            this.FooterToolbar.Tools.MergeMdiChildTools(childApplicationMenu.FooterToolbar.Tools);
		}
		#endregion // MergeMdiChild

		#region PopulateMenuItemsCollection
		internal void PopulateMenuItemsCollection(MenuItemsCollection menuItems, ToolsCollection tools, MenuItemBase[] oldMenuItems)
		{
			UltraToolbarsManager mgr = this.Ribbon.ToolbarsManager;
			bool customizing = mgr.Customizing;
			bool tabbedMdi = mgr.IsTabbedMdi;

			// Add the tools in the collection
			foreach (ToolBase tool in tools)
			{
				// Hidden tools get no menu item at all, not even a disabled one.
				if (tool.VisibleResolved == false)
					continue;

				MenuItemBase menuItem = null;
				ToolBase toolUnderly = tool.UnderlyingTool;
				// A list tool adds one menu item per list entry directly to the agent instead of
				// one item for the tool. While customizing, the tool is shown as a single item so
				// it can be edited. For example, three list entries add three items and leave
				// menuItem null.
				if (toolUnderly != null && toolUnderly is ListTool && customizing == false)
				{
					ListTool lt = toolUnderly as ListTool;
					// The tabbed-MDI flag matters only for the MDI window list. Every other list
					// tool gets false.
					lt.AddListItemsToAgent(menuItems, tool, toolUnderly is MdiWindowListTool ? tabbedMdi : false);

				}
				else
				{
					if (tool is TaskPaneTool || toolUnderly is TaskPaneTool)
					{
						menuItem = new TaskPaneToolMenuItem(tool);
					}
					else
					{
						// if a tool is currently being edited then we should re-use the
						// menu item because that item will contain the edit control
						if (tool.IsToolInEditMode)
							menuItem = MenuAgentBase.ExtractExistingMenuItem(tool, oldMenuItems);

						if (null == menuItem)
							menuItem = new ToolMenuItem(tool);

					}
				}

				// menuItem stays null for list tools because they have already added their own
				// items.
				if (null != menuItem)
					menuItems.Add(menuItem);
			}

			// add the "New Tool Here" item if there is one
			if (null != tools.NewToolPlaceHolder)
				menuItems.Add(new ToolMenuItem(tools.NewToolPlaceHolder));

			// If there are no items add one that represents an empty tools collection.
			if (menuItems.Count < 1)
			{
				EmptyMenuItem emptyMenuItem = new EmptyMenuItem(this);
				menuItems.Add(emptyMenuItem);
			}
		}
		#endregion PopulateMenuItemsCollection

		#region RefreshDropDownContents
		internal void RefreshDropDownContents()
		{
            try
            {
                // remember the active item in case we end up needing to reactivate it
                MenuItemBase activeItem = this.MenuAgent.ActiveMenuItem;

                // Cache the old items in case nested merged elements are being edited.
                MenuItemBase[] oldAppItemsLeft = this.MenuAgent.HasMenuItemsLeft ? (MenuItemBase[])this.MenuAgent.MenuItemsLeft.All : null;
                MenuItemBase[] oldAppItemsRight = this.MenuAgent.HasMenuItemsRight ? (MenuItemBase[])this.MenuAgent.MenuItemsRight.All : null;

                // Clear any items in the application menu agent
                this.MenuAgent.ReInitialize();

                this.AddMenuItemsToCollection(this.MenuAgent.MenuItemsLeft, this.ToolAreaLeft.Tools, oldAppItemsLeft);
                this.AddMenuItemsToCollection(this.MenuAgent.MenuItemsRight, this.ToolAreaRight.Tools, oldAppItemsRight);

                // Recording the collection versions lets RefreshDropDownIfToolsWereChanged skip a
                // rebuild until either area's tools change.
                this.toolsVersionLeft = this.ToolAreaLeft.Tools.Version;
                this.toolsVersionRight = this.toolAreaRight.Tools.Version;

                if (this.IsOpen)
                {
                    // Reactivation is tried only when something was active before and the rebuild
                    // left nothing active. Both sides are searched because the item may have moved
                    // between the left and right areas.
                    if (null != activeItem && null == this.MenuAgent.ActiveMenuItem)
                    {
                        foreach (MenuItemBase item in this.MenuAgent.MenuItemsLeft)
                        {
                            if (item.IsSameMenuItem(activeItem))
                            {
                                item.Activate();
                                break;
                            }
                        }

                        foreach (MenuItemBase itemR in this.MenuAgent.MenuItemsRight)
                        {
                            if (itemR.IsSameMenuItem(activeItem))
                            {
                                itemR.Activate();
                                break;
                            }
                        }
                    }

                    // All the other controls rely on the drop down or popup controls
                    // to automatically recalculate their size based on the contents.
                    // We don't necessarily use a drop down so the menu agent will 
                    // trigger a recalc of the popup control. We call this here to ensure
                    // the popup control is recalculated when items are added or removed.
                    this.MenuAgent.RecalculateDropdownSize();
                    // After the size recalculation, the child elements are dirtied and the popup
                    // is updated so that it paints the new items at the new size straight away.
                    this.MenuAgent.PopupControl.ControlElement.DirtyChildElements(true);
                    this.MenuAgent.PopupControl.Update();
                }
            }
            catch { }
        }
		#endregion RefreshDropDownContents

		#region RefreshDropDownIfToolsWereChanged
		internal void RefreshDropDownIfToolsWereChanged()
		{
			// Only the left and right areas are versioned. The footer toolbar is hosted in its own
			// dock area and is not rebuilt here.
			if (this.toolsVersionLeft != this.ToolAreaLeft.Tools.Version || 
				this.toolsVersionRight != this.ToolAreaRight.Tools.Version )
				this.RefreshDropDownContents();
		}
		#endregion RefreshDropDownIfToolsWereChanged

		#region ResetDropDownVersion
		internal void ResetDropDownVersion()
		{
			// The value -1 is used as a version that never matches, so the next
			// RefreshDropDownIfToolsWereChanged always rebuilds.
			this.toolsVersionLeft = -1;
			this.toolsVersionRight = -1;
		}
		#endregion ResetDropDownVersion

		#region SyncAppearances
		internal void SyncAppearances( AppearancesCollection appearances )
		{
			if (null != footerToolbar)
				footerToolbar.SyncAppearances(appearances);
			if (null != toolAreaLeft)
				toolAreaLeft.SyncAppearances(appearances);
			if (null != toolAreaRight)
				toolAreaRight.SyncAppearances(appearances);
		}
		#endregion SyncAppearances

		#endregion Methods

		#region Private Methods
		#region AddMenuItemsToCollection

        private void AddMenuItemsToCollection(MenuItemsCollection menuItems, ToolsCollection tools, MenuItemBase[] oldMenuItems)
        {
            // This returns without touching the collection when no agent exists yet. It does not
            // build an agent, because that would recurse through MenuAgent into
            // RefreshDropDownContents.
            if (null == this.menuAgent)
                return;

            menuItems.Clear();
            {
                // Pass in the oldMenuItems array to this routine.  This will be used to
                // ensure that the edit control remains in the same place it's supposed
                // to if we're in the middle of editing a nested tool.
                //
                this.PopulateMenuItemsCollection(menuItems, tools, oldMenuItems);
            }
        }
		#endregion AddMenuItemsToCollection

		#region IsToolActive

		private bool IsToolActive(ToolBase tool)
		{
			PopupMenuTool popupTool = tool as PopupMenuTool;
			if (null != popupTool)
			{
				// Pop-up tools are a little different because they aren't directly used on drop-downs. 
				// Instead, they decide to show their contents based on the state of their popup. So 
				// we handle them with this special check for now.
				if (popupTool.GetDrawAsActiveHelper(false))
					return true;
			}
			else if (tool.DrawAsActive)
			{
				// Otherwise, we can determine the active state by checking the main tool 
				// and its corresponding menu item.
				MenuItemBase item = this.MenuAgent.GetMenuItemFromTool(tool);
				// A tool that draws as active but has no menu item counts as active. If a menu
				// item exists, it must also draw as active.
				if (item == null || item.DrawAsActive)
                    return true;
			}

			return false;
		}
		#endregion //IsToolActive

		#endregion //Private Methods

		#region IDeserializationCallback Members

		/// <summary>
		/// Event subscriptions are not serialized, so the change handlers are hooked up again once
		/// the whole graph has been deserialized.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (footerToolbar!=null)
				footerToolbar.SubObjectPropChanged += base.SubObjectPropChangeHandler;

			if (null != this.toolAreaLeft)
				this.toolAreaLeft.SubObjectPropChanged += base.SubObjectPropChangeHandler;

			if (null != this.toolAreaRight)
				this.toolAreaRight.SubObjectPropChanged += base.SubObjectPropChangeHandler;
		}

		#endregion IDeserializationCallback Members

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-default values are written, which mirrors the checks in ShouldSerialize.
			if (visible != DefaultVisible)
				Utils.SerializeProperty(info, "Visible", visible);

			if (this.keyTip != DefaultKeyTip)
				Utils.SerializeProperty(info, "KeyTip", this.keyTip);

			if (this.ShouldSerializeFooterToolbar())
				Utils.SerializeProperty(info, "FooterToolbar", this.footerToolbar);
			
			if (this.ShouldSerializeToolAreaLeft())
				Utils.SerializeProperty(info, "ToolAreaLeft", this.toolAreaLeft);
			if (this.ShouldSerializeToolAreaRight())
				Utils.SerializeProperty(info, "ToolAreaRight", this.toolAreaRight);

			if (null != this.toolTipText && this.toolTipText.Length > 0)
				Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);
			if (null != toolTipTextFormatted && this.toolTipTextFormatted.Length > 0)
				Utils.SerializeProperty(info, "ToolTipTextFormatted", this.toolTipTextFormatted);
			if (null != toolTipTitle && toolTipTitle.Length > 0)
				Utils.SerializeProperty(info, "ToolTipTitle", this.toolTipTitle);

			base.SerializeTag(info);
		}		
		#endregion ISerializable Members

		#region IKeyTipProvider Members

		bool IKeyTipProvider.Activate()
		{
            // The ribbon focus moves to the menu before it drops down. The return value reports
            // whether it actually opened.
            this.Ribbon.SetItemWithFocus(new RibbonItem(RibbonItemType.ApplicationMenu, this));

			this.MenuAgent.DropDown();

			return this.IsOpen;
		}

		ContentAlignment IKeyTipProvider.Alignment
		{
			get 
			{
				return ContentAlignment.MiddleCenter;
			}
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get 
			{ 
                return null;
            }
		}

		string IKeyTipProvider.Caption
		{
			get { return null; }
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get 
			{
				// no need for the back tab since we aren't returning a container
				return true;
			}
		}

		bool IKeyTipProvider.Equals(IKeyTipProvider provider)
		{
			return object.ReferenceEquals(this, provider);
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			return this;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get
			{
				return this.MenuAgent.OkToDropDown;
			}
		}

		bool IKeyTipProvider.IsVisible
		{
			get { return true; }
		}

		string IKeyTipProvider.KeyTipValue
		{
			get
			{
				// An explicit key tip wins over an automatic one. With no explicit tip and
				// auto-generation off, the menu has no key tip.
				if (this.keyTip != null && this.keyTip.Length > 0)
					return this.keyTip;

				if (this.Ribbon.ToolbarsManager.AutoGenerateKeyTipsResolved)
					return SR.GetString("ApplicationMenuDefaultKeyTip");

				return null;
			}
		}

		Point IKeyTipProvider.Location
		{
			get
			{
				// return the center point of the button

				UIElement element = this.Ribbon.ToolbarsManager.GetUIElement(typeof(ApplicationMenuButtonUIElement), null);
				// Point.Empty is returned when the button element cannot be found.
				if (null == element)
					return Point.Empty;

				Rectangle rect = element.Control.RectangleToScreen(element.Rect);
				// This is the midpoint of the button in screen coordinates. For example, a
				// rectangle from (10,20) to (50,60) gives (30,40). Integer division drops any half
				// pixel.
				return new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get { return '\0'; }
		}

		void IKeyTipContainer.Deactivate()
		{
			this.MenuAgent.CloseDropDown(false);
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			ArrayList list = new ArrayList();
			// While the menu is closed, the providers come from the tools themselves. While it is
			// open, they come from the menu items that are actually displayed.
			if (!this.IsOpen)
			{
				// get the tools on display
				list.AddRange(this.ToolAreaLeft.Tools.GetKeyTipProviders());
				list.AddRange(this.ToolAreaRight.Tools.GetKeyTipProviders());
			}
			else
			{
				// get the items on displays
				foreach (MenuItemBase item in this.MenuAgent.MenuItemsLeft)
					list.AddRange(item.GetKeyTipProviders());

				foreach (MenuItemBase item in this.MenuAgent.MenuItemsRight)
					list.AddRange(item.GetKeyTipProviders());
			}

			// the footer toolbar is always displayed
			list.AddRange(this.FooterToolbar.Tools.GetKeyTipProviders());


			return (IKeyTipProvider[])list.ToArray(typeof(IKeyTipProvider));
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}
		#endregion
        #region Accessiblity

        #region ApplicationMenuButtonAccessibleObject
        /// <summary>
        /// Gets the ApplicationMenuButtonAccessibleObject
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public System.Windows.Forms.AccessibleObject ApplicationMenuButtonAccessibilityObject
        {
            get
            {
                if (null == this.applicationMenuButtonAccessibilityObject)
                    this.applicationMenuButtonAccessibilityObject = new ApplicationMenuButtonAccessibleObject(this);

                return this.applicationMenuButtonAccessibilityObject.AccessibleObject;
            }
        }
        #endregion // ApplicationMenuButtonAccessibilityObject

        #region ApplicationMenuButtonAccessibleObject Class
        /// <summary>
        /// Wrapper for the ApplicationMenu accessible object.
        /// </summary>
        public class ApplicationMenuButtonAccessibleObject : Infragistics.Win.AccessibleObjectWrapper
        {
            private ApplicationMenu applicationMenu = null;

            /// <summary>
            /// Initializes a new <see cref="ApplicationMenuButtonAccessibleObject"/> instance
            /// </summary>
            public ApplicationMenuButtonAccessibleObject(ApplicationMenu applicationMenu)
            {
                this.applicationMenu = applicationMenu;
            }

            #region Methods

            #region GetChild

            /// <summary>
            /// Gets the child with the specified index
            /// </summary>
            /// <param name="index">Index of the child to be retrieved</param>
            /// <returns></returns>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                // The popup is the only child, at index 0, and it is exposed only while the menu
                // is open and hosted in an ApplicationMenuControl.
                if (this.ApplicationMenu.IsOpen && 0 == index &&
                    this.ApplicationMenu.MenuAgent.PopupControl is ApplicationMenuControl)
                    return ((ApplicationMenuControl)this.ApplicationMenu.MenuAgent.PopupControl).AccessibilityObject;

                return null;
            }

            #endregion GetChild

            #region GetChildCount

            /// <summary>
            /// Gets the child count
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                if (this.ApplicationMenu.IsOpen)
                    return 1;

                return 0;
            }

            #endregion GetChildCount

            #region GetMarshallingControl

            /// <summary>
            /// When overridden in a derived class returns the marshalling object.
            /// </summary>
            /// <returns>Marshalling object.</returns>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.Ribbon.ToolbarsManager;

                if (manager == null)
                    return null;

                return manager.DockWithinContainer;
            }

            #endregion //GetMarshallingControl

            #region Navigate
            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
            /// <returns>An <see cref="System.Windows.Forms.AccessibleObject"/> object that is used to navigate to the object specified by the <paramref name="navdir"/> parameter.</returns>
            public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case System.Windows.Forms.AccessibleNavigation.FirstChild:
                        return this.GetChild(0);
                    case System.Windows.Forms.AccessibleNavigation.LastChild:
                        // With no children, lastChildIndex is -1 and null is returned.
                        int lastChildIndex = this.GetChildCount() - 1;
                        if (0 > lastChildIndex)
                            return null;

                        return this.GetChild(lastChildIndex);

                    case System.Windows.Forms.AccessibleNavigation.Up:
                    case System.Windows.Forms.AccessibleNavigation.Down:
                    case System.Windows.Forms.AccessibleNavigation.Left:
                    case System.Windows.Forms.AccessibleNavigation.Right:
                    case System.Windows.Forms.AccessibleNavigation.Previous:
                    case System.Windows.Forms.AccessibleNavigation.Next:
                        // Sibling navigation is passed to the ribbon, which knows the order of the
                        // items around the menu button.
                        return this.Ribbon.Navigate(RibbonAccessibleChildItem.ApplicationMenu, navdir);
                }

                return null;
            }
            #endregion //Navigate

            #endregion //Methods

            #region Properties

            #region Bounds

            /// <summary>
            /// Gets the accessible object's bounds
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    Rectangle bounds = Rectangle.Empty;

                    ApplicationMenuButtonUIElement uiElement = this.ApplicationMenuButtonUIElement;

                    if (uiElement != null)
                        bounds = uiElement.Rect;

                    // map the rect to the screen.
                    bounds = this.Ribbon.RibbonContainer.RectangleToScreen(bounds);

                    return bounds;
                }
            }

            #endregion // Bounds

            #region Name

            /// <summary>
            /// Gets and/or sets the accessible object name
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;
                    else
                        return SR.GetString("AccessibleName_ApplicationMenuButton");
                }
                set
                {
                    base.Name = value;
                }
            }

            #endregion // Name

            #region Parent

            /// <summary>
            /// Gets the accessible object's parent
            /// </summary>
            public override System.Windows.Forms.AccessibleObject Parent
            {
                get
                {
                    return this.Ribbon.AccessibilityObject;
                }
            }

            #endregion Parent

            #region Role

            /// <summary>
            /// Gets the accessible object's role
            /// </summary>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return System.Windows.Forms.AccessibleRole.ButtonDropDownGrid;
                }
            }

            #endregion // Role

            #region State

            /// <summary>
            /// Gets the accessible object's state
            /// </summary>
            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    System.Windows.Forms.AccessibleStates state = System.Windows.Forms.AccessibleStates.None;

                    // No button element means the button is not rendered, so it is reported as
                    // invisible and not focusable.
                    if (this.ApplicationMenuButtonUIElement == null)
                    {

                        state |= System.Windows.Forms.AccessibleStates.Invisible;
                    }
                    else
                    {
                        state |= System.Windows.Forms.AccessibleStates.Focusable;
                    }

                    if (this.Ribbon != null &&
                        this.Ribbon.ItemWithFocus != null &&
                        this.Ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
                        state |= System.Windows.Forms.AccessibleStates.Focused;

                    return state;
                }
            }

            #endregion // State

            private ApplicationMenuButtonUIElement ApplicationMenuButtonUIElement
            {
                get
                {
                    return this.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElement)) as ApplicationMenuButtonUIElement;
                }
            }

            private Ribbon Ribbon
            {
                get
                {
                    return this.applicationMenu.Ribbon;
                }
            }

            /// <summary>
            /// Gets the ApplicationMenu instance
            /// </summary>
            public ApplicationMenu ApplicationMenu
            {
                get { return this.applicationMenu; }
            }
            #endregion // Properties
        }
        #endregion // ApplicationMenuButtonAccessibleObject Class

        #endregion // Accessiblity
    }
}
