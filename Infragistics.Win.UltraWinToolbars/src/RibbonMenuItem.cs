/*
 * Supplies the ribbon's own menu commands: moving the quick access toolbar above or below the
 * ribbon, adding a tool to it or removing one, toggling the minimized ribbon, and a checkable
 * per-tool entry for the quick access toolbar customize menus. The first three derive from
 * RibbonMenuItemBase, which keeps the first-in-group flag and ties Enabled to ribbon visibility.
 * Each item builds or reuses its own PopupMenuItemUIElement subtype through a GetMenuUIElement and
 * GetMenuUIElementType pair. A click closes the open menus or submenus, changes the ribbon or
 * toolbar state, and then, except for minimize, raises QuickAccessToolbarModified with the kind of
 * change.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    #region RibbonMenuItemBase

    internal abstract partial class RibbonMenuItemBase : SpecialCommandMenuItemBase
    {
        #region Private Members

        /// <summary>
        /// Set only by the constructor and read only through IsFirstInGroup, so it cannot change
        /// for the life of the item.
        /// </summary>
        private bool isFirstInGroup = false;

        #endregion //Private Members

        #region Constructor

        internal RibbonMenuItemBase(bool isFirstInGroup) 
        {
            this.isFirstInGroup = isFirstInGroup;
        }

        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// QuickAccessToolbarAddRemoveMenuItem builds its own Enabled on this value through
        /// base.Enabled, while the position and minimize items inherit it unchanged.
        /// </summary>
        protected internal override bool Enabled
        {
            get
            {
                // Every ribbon menu item is disabled while the ribbon is not visible.
                return ToolbarsManager.Ribbon.VisibleResolved;
            }
        }

        protected internal override bool IsFirstInGroup
        {
            get { return this.isFirstInGroup; }
        }

        /// <summary>
        /// Because only the runtime type is compared, two add/remove items for different tools, or
        /// with different first-in-group flags, are treated as the same item.
        /// </summary>
        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            RibbonMenuItemBase menuItemBase = menuItem as RibbonMenuItemBase;
            // Two items are the same only when they have the same concrete type; the tool and the
            // group flag are not compared.
            return menuItemBase != null && menuItemBase.GetType() == this.GetType();
        }
        #endregion //Base Class Overrides
    }

    #endregion //RibbonMenuItemBase

    #region QuickAccessToolbarPositionMenuItem

    internal partial class QuickAccessToolbarPositionMenuItem : RibbonMenuItemBase
    {
        #region Constructor
        internal QuickAccessToolbarPositionMenuItem(bool isFirstInGroup)
            : base(isFirstInGroup)
        {
        }
        #endregion //Constructor


        /// <summary>
        /// Reuses previousElement only when it already has this item's element type, otherwise
        /// creates one; in both cases InitializeElement binds it to this item and the current
        /// parent.
        /// </summary>
        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            QuickAccessToolbarPositionUIElement element = previousElement as QuickAccessToolbarPositionUIElement;

            if (element == null)
                element = new QuickAccessToolbarPositionUIElement(parentElement, this);

            element.InitializeElement(this, parentElement);

            return element;
        }

        /// <summary>
        /// Must name the same type GetMenuUIElement creates, so the two have to be changed
        /// together.
        /// </summary>
        protected internal override Type GetMenuUIElementType()
        {
            return typeof(QuickAccessToolbarPositionUIElement);
        }


        #region Base Class Overrides

        protected internal override void OnClick()
        {
            // Menus are closed and ribbon focus is cleared before the location changes, so nothing
            // stays tied to the old layout.
            this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
            this.MenuAgent.CloseDropDown(false);
            this.ToolbarsManager.Ribbon.ClearItemWithFocus();

            // Under, and Above, need to be clear
            if (this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.BelowRibbon)
                this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location = QuickAccessToolbarLocation.AboveRibbon;
            else
                this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location = QuickAccessToolbarLocation.BelowRibbon;

            // The change type is Location and no tool is passed, since no tool was added or
            // removed.
            QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType.Location);
            // The event fires after Location is set, so handlers read the new position.
            this.ToolbarsManager.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
        }

        protected internal override string Text
        {
            get
            {
                // The text names the target position, the opposite of the current one. The
                // customize menus use their own wording.
                if (this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon)
                {
					// The customize wording is chosen by the agent's runtime type, so an item
					// hosted by any other agent shows the plain wording.
					if (MenuAgent is QatCustomizeMenuAgent || MenuAgent is QatQuickCustomizeMenuAgent)
					    return UltraToolbarsManager.CustomizeQatBelowRibbonLiteral;
					else
					    return UltraToolbarsManager.QatBelowRibbonLiteral;
                }
                else
                {
					if (MenuAgent is QatCustomizeMenuAgent || MenuAgent is QatQuickCustomizeMenuAgent)
					    return UltraToolbarsManager.CustomizeQatAboveRibbonLiteral;
					else
					    return UltraToolbarsManager.QatAboveRibbonLiteral;
                }
            }
        }

        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManager;
                // A missing toolbars manager gives a null role rather than an exception.
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.MenuItemQatPosition) : null;
            }
        }


        #endregion //Base Class Overrides
    }

    #endregion //QuickAccessToolbarPositionMenuItem

    #region QuickAccessToolbarAddRemoveMenuItem

    internal partial class QuickAccessToolbarAddRemoveMenuItem : RibbonMenuItemBase
    {
        #region Private Variables

        /// <summary>
        /// May be null: Enabled is then false, OnClick changes nothing, and Text shows the add
        /// wording.
        /// </summary>
        private ToolBase tool;

        #endregion //Private Variables

        #region Constructor
        internal QuickAccessToolbarAddRemoveMenuItem(bool isFirstInGroup, ToolBase tool)
            : base(isFirstInGroup)
        {
            this.tool = tool;
        }
        #endregion //Constructor

        #region Base Class Overrides

        protected internal override bool Enabled
        {
            get
            {
                // Worked cases: a tool already on the toolbar gives true; a tool that may be
                // added, is not special and whose key is not yet in the toolbar's Tools gives
                // true; a tool whose key is already there but which is not itself on the toolbar
                // gives false.
                if (base.Enabled && this.tool != null)
                {
                    // if it is on already, it can be removed
                    if (tool.IsOnQat)
                        return true;

                    // can add to QAT and is not special and not already in list (can have multiple) - can't add special tools to QAT
                    if (this.tool.CanAddToQuickAccessToolbar &&
                        !this.tool.IsSpecialTool &&
                        !this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools.Exists(this.tool.Key))
                        return true;
                }


                // Also reached while the ribbon is hidden, because base.Enabled is false then.
                return false;
            }
        }

        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            QuickAccessToolbarAddRemoveUIElement element = previousElement as QuickAccessToolbarAddRemoveUIElement;

            if (element == null)
                element = new QuickAccessToolbarAddRemoveUIElement(parentElement, this);

            element.InitializeElement(this, parentElement);

            return element;
        }

        protected internal override Type GetMenuUIElementType()
        {
            return typeof(QuickAccessToolbarAddRemoveUIElement);
        }

        protected internal override void OnClick()
        {
            this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
            this.MenuAgent.CloseDropDown(false);

            if (this.tool != null)
            {
                QuickAccessToolbarChangeType changeType;

                UltraToolbarsManager tbm = this.ToolbarsManager;
                if (tbm != null)
                {
                    tbm.Ribbon.QuickAccessToolbar.Tools.VerifyUncustomizedToolsCached(false);

                    // Removal deletes the tool from the collection that holds it; adding targets
                    // the quick access toolbar's tools.
                    ToolsCollectionBase tools = (this.tool.IsOnQat) ? this.tool.ParentCollection : tbm.Ribbon.QuickAccessToolbar.Tools;
                    // The current setting is saved here so the finally block can put it back after
                    // the change.
                    bool synchronizeUnCustomizedTools = tools.SynchronizeUnCustomizedTools;

                    try
                    {
                        // Synchronisation is paused only for this one change. The finally block
                        // restores the previous value even if Delete or Add throws.
                        tools.SynchronizeUnCustomizedTools = false;

                        if (this.tool.IsOnQat)
                        {
                            // After a Delete, IsOnQat changes, so the change type is recorded here
                            // rather than read afterwards.
                            tool.Delete();
                            changeType = QuickAccessToolbarChangeType.ToolRemoved;
                        }
                        else
                        {
                            // add before GUI stuff, may change state
                            tbm.Ribbon.QuickAccessToolbar.Tools.Add(this.tool);
                            changeType = QuickAccessToolbarChangeType.ToolAdded;
                        }
                    }
                    finally
                    {
                        tools.SynchronizeUnCustomizedTools = synchronizeUnCustomizedTools;
                    }

                    // The event fires after the finally block, so SynchronizeUnCustomizedTools is
                    // already restored when handlers run, and it carries the tool for both removal
                    // and addition.
                    QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(changeType, this.tool);
                    tbm.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
                }
            }
        }

        protected internal override string Text
        {
            get
            {
                // A null tool shows the add text, although Enabled is false for it.
                if (tool == null || tool.IsOnQat == false)
                {
                    // A null tool is not a PopupGalleryTool, so it falls through to the general
                    // add text.
                    if (this.tool is PopupGalleryTool)
                        return UltraToolbarsManager.AddGalleryToQatLiteral;
                    else
                        return UltraToolbarsManager.AddToQatLiteral;
                }
                else
                    return UltraToolbarsManager.RemoveFromQatLiteral;
            }

        }

        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManager;
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.MenuItemQatAddRemove) : null;
            }
        }


        #endregion //Base Class Overrides
    }


    #endregion //QuickAccessToolbarAddRemoveMenuItem

    #region MinimizeRibbonMenuItem

    internal partial class MinimizeRibbonMenuItem : RibbonMenuItemBase
    {

        #region Constructor
        internal MinimizeRibbonMenuItem(bool isFirstInGroup)
            : base(isFirstInGroup)
        {
        }
        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// The item shows as checked while the ribbon is minimized, so the mark reflects the state
        /// a click will reverse.
        /// </summary>
        protected internal override bool IsCheckedAsVisible
        {
            get
            {
                return this.ToolbarsManager.Ribbon.IsMinimized;
            }
        }

        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            MinimizeRibbonUIElement element = previousElement as MinimizeRibbonUIElement;

            if (element == null)
                element = new MinimizeRibbonUIElement(parentElement, this);

            element.InitializeElement(this, parentElement);

            return element;
        }

        protected internal override Type GetMenuUIElementType()
        {
            return typeof(MinimizeRibbonUIElement);
        }

        protected internal override void OnClick()
        {

            this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
            this.MenuAgent.CloseDropDown(false);
            this.ToolbarsManager.Ribbon.ClearItemWithFocus();

            // Focus is cleared before the flip, and clicking twice returns the ribbon to its first
            // state. No quick access toolbar event is raised for this change.
            this.ToolbarsManager.Ribbon.IsMinimized = !this.ToolbarsManager.Ribbon.IsMinimized;
        }

        protected internal override string Text
        {
            get
            {
                return UltraToolbarsManager.MinimizeRibbonLiteral;
            }
        }

        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManager;
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.MenuItemMinimizeRibbon) : null;
            }
        }

        #endregion //Base Class Overrides

    }

    #endregion //MinimizeRibbonMenuItem


    //<doc>
    //            <summary>
    //				Renders and handles input for the MinimizeRibbonMenuItem.
    //			</summary>
    //</doc>

    public partial class MinimizeRibbonUIElement : PopupMenuItemUIElement
    {
        #region Constructor
        /// <summary>
        /// The constructor only forwards to the base; the separate type is what lets
        /// MinimizeRibbonMenuItem recognise and reuse its own element.
        /// </summary>
        internal MinimizeRibbonUIElement(UIElement parent, MenuItemBase menuItem)
            : base(parent, menuItem)
        { }
        #endregion //Constructor


    }



    #region QuickAccessToolbarAddRemoveUIElement

    /// <summary>
    /// Renders and handles input for the QuickAccessToolbarAddRemoveMenuItem.
    /// </summary>
    public partial class QuickAccessToolbarAddRemoveUIElement : PopupMenuItemUIElement
    {
        #region Constructor
        /// <summary>
        /// Only forwards to the base; the distinct type lets QuickAccessToolbarAddRemoveMenuItem
        /// reuse an existing element.
        /// </summary>
        internal QuickAccessToolbarAddRemoveUIElement(UIElement parent, MenuItemBase menuItem)
            : base(parent, menuItem)
        { }
        #endregion //Constructor
    }

    #endregion //QuickAccessToolbarAddRemoveUIElement

    #region QuickAccessToolbarPositionUIElement

    /// <summary>
    /// Renders and handles input for the QuickAccessToolbarPositionMenuItem.
    /// </summary>
    public partial class QuickAccessToolbarPositionUIElement : PopupMenuItemUIElement
    {
        #region Constructor
        /// <summary>
        /// Only forwards to the base; the distinct type lets QuickAccessToolbarPositionMenuItem
        /// reuse an existing element.
        /// </summary>
        internal QuickAccessToolbarPositionUIElement(UIElement parent, MenuItemBase menuItem)
            : base(parent, menuItem)
        { }
        #endregion //Constructor


    }

    #endregion //QuickAccessToolbarPositionUIElement

	#region QatCustomizeToolMenuItem
	internal partial class QatCustomizeToolMenuItem : SpecialToolMenuItem
	{
		#region Constructor
		/// <summary>
		/// Unlike the add/remove item, this entry finds and adds the wrapped tool by its key rather
		/// than by the tool instance.
		/// </summary>
		internal QatCustomizeToolMenuItem(ToolBase tool) 
			: base(tool)
		{ }
		#endregion //Constructor

		#region Base Class Overrides

		protected internal override bool CanDisplayToolTip
		{
			get { return true; }
		}

		/// <summary>
		/// Items in this list never take a custom tool width.
		/// </summary>
		internal override bool CanSetToolWidth
		{
			get { return false; }
		}

		protected internal override void DisplayToolTip()
		{
			// The text describes what a click would do: remove when the key is already on the
			// toolbar, add otherwise, using the same test as IsCheckedAsVisible.
			string text = (this.IsCheckedAsVisible) ? UltraToolbarsManager.RemoveFromQatLiteral : UltraToolbarsManager.AddToQatLiteral;

			// Outside immediate tooltip display mode this override shows nothing.
			if (this.ToolbarsManager.ImmediateToolTipDisplayMode)
				this.ToolbarsManager.DisplayToolTip(text);
		}

		protected internal override void OnClick()
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

			if (tbm != null)
			{
				// don't need to set Synchronize UnCustomizedTools because that toggles a flag for effects on Ribbon in Customize - deserialization only
				tbm.Ribbon.QuickAccessToolbar.Tools.VerifyUncustomizedToolsCached(false);

				// Reset the ItemWithFocus no matter what
				QuickAccessToolbar qat = this.ToolbarsManager.Ribbon.QuickAccessToolbar;
				// The index is read before any submenus close, and it alone decides between
				// removing and adding.
				int index = qat.Tools.IndexOf(this.Tool.Key);

				// Open submenus on the toolbar are closed and ribbon focus is cleared after the
				// index is read but before the list changes.
				qat.CloseOpenSubmenuTools((ToolBase)null);

				tbm.Ribbon.ClearItemWithFocus();

				QuickAccessToolbarChangeType changeType;

				// Worked case: a key at index 2 is removed with RemoveAt(2) and reported as
				// ToolRemoved; an index of -1 leads to AddTool and ToolAdded.
				if (index >= 0)
				{
					qat.Tools.RemoveAt(index);
					changeType = QuickAccessToolbarChangeType.ToolRemoved;
				}
				else
				{
					// A tool is added by key, not by instance.
					qat.Tools.AddTool(this.Tool.Key);
					changeType = QuickAccessToolbarChangeType.ToolAdded;
				}

				QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(changeType, this.Tool);
				// The event carries the wrapped tool in both cases, so handlers can tell which
				// entry changed.
				tbm.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
			}
		}


		/// <summary>
		/// Checked means the key exists on the toolbar, which matches the test OnClick uses.
		/// </summary>
		protected internal override bool IsCheckedAsVisible
		{
			get { return this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools.Exists(this.Tool.Key); }
		}

		protected internal override string ShortcutText
		{
			// No shortcut text is shown for these entries, whatever shortcut the wrapped tool has.
			get { return string.Empty; }
		}

        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm= this.ToolbarsManager;
                // A missing toolbars manager gives a null role rather than an exception.
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.MenuItemQatCustomizeTool) : null;
            }
        }

		#endregion //Base Class Overrides
	} 
	#endregion //QatCustomizeToolMenuItem
}
