/*
 * Pairs a RibbonItemType with a weakly held context object (a tool, tab, group, ribbon or
 * application menu) and turns that pair into ribbon behaviour. The item type and the runtime type
 * of the context decide three things: which accessibility object stands for the item, which
 * elements get repainted, and what activating or deactivating does. Activating or deactivating
 * selects tabs, sets or clears the active tool, forces the mouse-over look on group buttons and
 * raises accessibility focus notifications through the toolbars manager. Because the context is
 * weak, Context turns null once its target is collected, and most branches then do nothing.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using Infragistics.Win.UltraWinTabs;

    #region RibbonItem
    internal class RibbonItem
    {
        #region Private Variables
        /// <summary>
        /// Held weakly so a RibbonItem does not keep a tool, tab or group alive; always read
        /// through Context, which returns null after the target has been collected.
        /// </summary>
        private WeakReference context;
        private RibbonItemType itemType;
        #endregion //Private Variables

        #region Constructor
        /// <summary>
        /// Nothing here checks that context matches type; each member later casts Context to
        /// whatever its branch expects.
        /// </summary>
        internal RibbonItem(RibbonItemType type, object context)
        {
            this.itemType = type;
            this.context = new WeakReference(context);
        }
        #endregion //Constructor

        #region AccessibleObject
        /// <summary>
        /// Switches on ItemType, then casts Context to the type that branch needs; a mismatched or
        /// collected context gives null. For example, a TabItem whose context is an ITabItem
        /// returns that tab's own accessibility object.
        /// </summary>
        internal System.Windows.Forms.AccessibleObject AccessibleObject
        {
            get
            {
                switch (this.ItemType)
                {
                    // The three tool kinds resolve the same way, through the tool's own
                    // accessibility object.
                    case RibbonItemType.TabItemToolbarTool:
                    case RibbonItemType.QatTool:
                    case RibbonItemType.RibbonTool:
                        ToolBase t = this.Context as ToolBase;
                        if (t == null)
                            return null;
                        return t.AccessibilityObject;
                    case RibbonItemType.TabItem:
                        ITabItem ti = this.Context as ITabItem;
                        if (ti == null)
                            return null;
                        return ti.AccessibilityObject;
                    case RibbonItemType.ApplicationMenu:
                        // The application menu and system menu are reached through the toolbars
                        // manager, not the context. So they resolve for any context
                        // GetToolbarsManager can map to a manager.
                        UltraToolbarsManager manager = this.GetToolbarsManager();
                        if (manager != null)
                            return manager.Ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;
                        break;
                    case RibbonItemType.RibbonGroupDialogBoxLauncher:
                        RibbonGroup g = this.Context as RibbonGroup;
                        if (g != null)
                            return g.DialogBoxLauncherAccessiblilityObject;
                        break;
                    case RibbonItemType.RibbonGroupDropDownButton:
                        g = this.Context as RibbonGroup;
                        if (g != null)
                            return g.RibbonGroupButtonAccessiblilityObject;
                        break;
                    case RibbonItemType.SystemMenu:
                        manager = this.GetToolbarsManager();
                        if (manager != null && manager.CaptionSystemMenu != null)
                            return manager.CaptionSystemMenu.AccessibilityObject;
                        break;

                }

                return null;
            }
        }
        #endregion //AccessibleObject

        #region Invalidate
        /// <summary>
        /// Chooses the repaint path from the runtime type of Context first and ItemType second. A
        /// RibbonTab or ToolBase context is handled by its type whatever ItemType says. A collected
        /// or unmatched context causes no repaint.
        /// </summary>
        internal void Invalidate()
        {
            if (this.Context is RibbonTab)
            {
                RibbonTab tab = this.Context as RibbonTab;
                if (tab != null && tab.Ribbon != null)
                {
                    tab.Ribbon.TabManager.InvalidateTabItem(this.Context as RibbonTab);
                }
            }
            else if (this.Context is ToolBase)
            {
                ToolBase tool = this.Context as ToolBase;

                // Invalidate the caption area (which takes case of 
                // invalidating the whole qat).
                // 
                if (tool is QatQuickCustomizeTool && QuickAccessToolbarLocation.AboveRibbon == ((QuickAccessToolbar)tool.OwningToolbarInternal).Location)
                {
                    // Reached only for a quick customize tool whose toolbar sits above the ribbon,
                    // where dirtying the caption area repaints the whole QAT. If that toolbar has
                    // no ribbon, nothing is dirtied, because the plain tool branch is an else.
                    Ribbon owningRibbon = ((QuickAccessToolbar)tool.OwningToolbarInternal).Ribbon;
                    if (null != owningRibbon)
                    {
                        owningRibbon.DirtyRibbonCaptionElement();
                        return;
                    }
                }
                else if (tool != null)
                {
                    tool.DirtyOwnerElements();
                    return;
                }
            }
            else if (this.ItemType == RibbonItemType.ApplicationMenu)
            {
                // In this branch the ApplicationMenu item expects the Ribbon itself as its
                // context.
                Ribbon ribbon = this.Context as Ribbon;
                if (ribbon != null)
                {
                    ribbon.InvalidateApplicationMenuButton();
                    return;
                }
            }
            else if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
            {
                RibbonGroup g = this.Context as RibbonGroup;
                if (g != null)
                {
                    g.InvalidateDialogBoxLauncher();
                    return;
                }
            }
            else if (this.ItemType == RibbonItemType.RibbonGroupDropDownButton)
            {
                RibbonGroup g = this.Context as RibbonGroup;
                if (g != null)
                {
                    g.InvalidateElements();
                    return;
                }
            }
        }
        #endregion //Invalidate

        #region SetActiveHelper
        /// <summary>
        /// Deactivate and Activate both funnel into SetActiveHelper, so every activation rule lives
        /// in one place.
        /// </summary>
        internal void Deactivate()
        {
            this.SetActiveHelper(false);
        }
        internal void Activate()
        {
            this.SetActiveHelper(true);
        }
        /// <summary>
        /// Deactivation undoes one of three things. Group buttons lose their forced mouse-over
        /// look, and a drop-down button also closes the open group popup. A tool is cleared as the
        /// active tool. A tab on a minimized ribbon with no page shown clears the tab manager's
        /// selection.
        /// </summary>
        private void SetActiveHelper(bool isActive)
        {
            if (isActive == false)
            {
                if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher || this.ItemType == RibbonItemType.RibbonGroupDropDownButton)
                {
                    RibbonGroup g = this.Context as RibbonGroup;

                    if (g != null)
                    {
                        if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
                        {
                            g.SetDialogBoxLauncherForceMouseOver(false);
                        }
                        else
                        {
                            g.SetDropDownButtonForceMouseOver(false);

                            if (g.IsGroupPopupOpen)
                                g.GroupMenuAgent.CloseDropDown(false);
                        }
                    }
                }
                else if (this.Context is ToolBase)
                {
                    ToolBase tool = this.Context as ToolBase;

                    if (tool != null)
                    {
                        UltraToolbarsManager manager = tool.ToolbarsManager;

                        if (manager != null)
                        {
                            manager.InternalSetActiveTool(tool, false, tool.IsToolInEditMode, true);
                        }
                    }
                }
                else if (this.Context is RibbonTab)
                {
                    RibbonTab tab = this.Context as RibbonTab;
                    Ribbon ribbon = tab != null ? tab.Ribbon : null;

                    if (ribbon != null)
                    {
                        // A tab needs undoing only while the ribbon is minimized with no tab page
                        // showing. Otherwise the selected tab stays as it is.
                        if (ribbon.IsMinimized && !ribbon.IsTabPageInView)
						{
							ribbon.InitializeTabManagerSelectedTab(null, true);
						}
					}
				}
            }
			else
			{
				// Fetched first because every activation path ends with a focus-change
				// notification through this manager.
				UltraToolbarsManager manager = this.GetToolbarsManager( );

				// Set the SelectedTab on the ribbon.
				//
				if ( this.Context is RibbonTab )
				{
					RibbonTab tab = this.Context as RibbonTab;
                    Ribbon ribbon = tab != null ? tab.Ribbon : null;

                    if (ribbon != null)
                    {
						// While minimized with no page in view, the tab is only marked in the tab
						// manager rather than made SelectedTab. The second argument tells whether
						// it is already the selected tab.
						if ( ribbon.IsMinimized && !ribbon.IsTabPageInView )
							ribbon.InitializeTabManagerSelectedTab( tab, tab == ribbon.SelectedTab, false );
						else
						{
							// Otherwise the tab becomes SelectedTab. If its popup is open and
							// nothing in it has focus, focus goes to the first activatable item.
							ribbon.SelectedTab = tab;

							// Auto select the first tool.
							//
							if ( ribbon.IsTabPopupOpen && null == ribbon.TabMenuAgent.ItemWithFocus )
								ribbon.TabMenuAgent.ItemWithFocus = ribbon.SelectedTab.GetFirstActivatableItem( true );
						}
						// Deactivate the (selected/active) tool.
						//
						manager.InternalSetActiveTool( null, false, false, true );
					}
				}
				else if ( this.Context is ToolBase )
				{
					ToolBase tool     = this.Context as ToolBase;
					if ( tool != null && tool.ToolbarsManager != null )
					{
						// Makes the tool active and scrolls it into view first, so edit mode is
						// entered on a visible, active tool.
						tool.ToolbarsManager.InternalSetActiveTool( tool, true, false, true );
						tool.BringIntoView( );
						// If tool can be edited go ahead and enter edit mode
						// Pass false as a parameter to indicate we don't want
						// to enter edit mode with a key stroke
						if ( tool.CanEnterEditMode )
							tool.EnterEditMode( false );
					}
				}
				else
				{
					// Group buttons, the application menu and the system menu are not tools, so
					// any active tool is cleared first. That way focus is represented by this item
					// alone.
					if ( null != manager )
						manager.InternalSetActiveTool( null, false, false, true );

					if ( this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher || this.ItemType == RibbonItemType.RibbonGroupDropDownButton )
					{
						RibbonGroup g = this.Context as RibbonGroup;

						if ( g != null )
						{
							if ( this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher )
								g.SetDialogBoxLauncherForceMouseOver( true );
							else
							{
								g.SetDropDownButtonForceMouseOver( true );
								g.BringIntoView( );
							}


							// Notify the accessibility about the change to the selected/active tool or
							// the selected tab.
							//
							manager.NotifyAccessibilityFocusChange( );
						}
					}
					else if ( this.ItemType == RibbonItemType.ApplicationMenu || this.ItemType == RibbonItemType.SystemMenu )
					{
						// Notify the accessibility about the change to the selected/active tool or
						// the selected tab.
						//
						if ( null != manager )
							manager.NotifyAccessibilityFocusChange( );
					}
				}

				// We need to notify the accessibility of the change even if the tool didn't get
				// activated. For example if we are activating a tool that's disabled and doesn't
				// accept focus. If the accessible object has focus before we call
				// InternalSetActiveTool, then we need to move the focus to the accessible object
				// for the dialog box launcher button (if we are activating the dialog box launcher)
				//
				if ( null != manager )
					manager.NotifyAccessibilityFocusChange( );
			}
        }
        #endregion //SetActiveHelper

        #region GetToolbarsManager
        /// <summary>
        /// Resolves the manager from the runtime type of Context. Any other or collected context
        /// returns null, so the calls that depend on it must allow for null.
        /// </summary>
        private UltraToolbarsManager GetToolbarsManager()
        {
            if (this.Context is RibbonGroup)
            {
                RibbonGroup g = this.Context as RibbonGroup;

                if (g != null)
                    return g.ToolbarsManager;
            }
            else if (this.Context is Ribbon)
            {
                return (this.Context as Ribbon).ToolbarsManager;
            }
            else if (this.Context is ToolBase)
            {
                ToolBase t = this.Context as ToolBase;

                if (t != null)
                    return t.ToolbarsManager;
            }
            else if (this.Context is RibbonTab)
            {
                return (this.Context as RibbonTab).ToolbarsManager;
            }
            else if (this.Context is ApplicationMenu)
            {
                return (this.Context as ApplicationMenu).Ribbon.ToolbarsManager;
            }

            return null;
        }
        #endregion //GetToolbarsManager

        #region Hash Code/Equals
        public override int GetHashCode()
        {
            // Uses only itemType. This stays consistent with Equals, since equal items always
            // share a type, but items of one type all land in the same bucket.
            return this.itemType.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            RibbonItem ritem = obj as RibbonItem;
            // Items are equal when their types match and their contexts are equal by
            // object.Equals. Two items of the same type whose targets were both collected compare
            // equal, since both contexts are null.
            return ritem != null && ritem.itemType == this.itemType && object.Equals(this.Context, ritem.Context);

        }
        public override string ToString()
        {
            if (this.context == null)
                return this.itemType.ToString();

            return String.Concat(this.itemType.ToString(), " - ", context.ToString());
        }
        #endregion //Hash Code/Equals

        #region Internal Properties

        #region ItemType
        internal RibbonItemType ItemType
        {
            get { return this.itemType; }
        }
        #endregion //ItemType
    
        #region Context
        /// <summary>
        /// Returns null once the weakly held target has been collected, so every caller in this
        /// class tests the result before using it.
        /// </summary>
        internal object Context
        {
            get
            {
                if (this.context == null)
                    return  null;
                return this.context.Target;
            }
        }
        #endregion //Context
        #endregion //Internal Properties
    }
    #endregion //RibbonItem
}
