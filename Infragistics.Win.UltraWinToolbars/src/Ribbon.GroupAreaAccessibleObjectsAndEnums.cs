namespace Infragistics.Win.UltraWinToolbars
{
    #region using
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win.Misc;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabs;
    using Infragistics.Win.UltraWinStatusBar;
    #endregion // using

    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
    {
        #region RibbonTabPagerButtonAccessibleObject
        /// <summary>
        /// An accessibility object for a RibbonTab pager button.
        /// </summary>
        public partial class RibbonTabPagerButtonAccessibleObject : RibbonPagerButtonAccessibleObject
        {
            #region Overrides
            #region Navigate

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">A X.AccessibleNavigation that specifies the direction in which to navigate.</param>
            /// <returns>An AccessibleObject object if there is an object in the specified direction; otherwise, a null reference.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // Left and Previous go toward the start of the tab strip. The right pager button
                // steps back to the left pager button. The left pager button steps back to the
                // last visible tab, so the pager buttons act as if they follow the tabs.
                switch (navdir)
                {
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Previous:
                        {
                            switch (this.ScrollButton)
                            {
                                case ScrollButton.Right:
                                    return this.Ribbon.RibbonTabPagerButtonLeftAccessibilityObject;
                                case ScrollButton.Left:
                                    {
                                        // VisibleTabs is cast to ICollection only to read Count.
                                        // With no visible tabs the index is -1 and navigation
                                        // returns null.
                                        int count = ((ICollection)this.Ribbon.Tabs.VisibleTabs).Count;
                                        int index = count - 1;
                                        if (index < 0)
                                            return null;

                                        // The visible tab is read through ITabItem because that is
                                        // where AccessibilityObject is exposed. An entry that does
                                        // not implement it gives null instead of throwing.
                                        ITabItem tab = this.Ribbon.Tabs.VisibleTabs[index] as ITabItem;
                                        if (tab == null)
                                            return null;

                                        return tab.AccessibilityObject;
                                    }

                            }
                            break;
                        }
                    // Right and Next go toward the end. The right pager button is the last object
                    // in this chain, so only the left pager button has a next sibling.
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                        {
                            switch (this.ScrollButton)
                            {
                                case ScrollButton.Right:
                                    return null;
                                case ScrollButton.Left:
                                    return this.Ribbon.RibbonTabPagerButtonRightAccessibilityObject;
                            }
                            break;
                        }
                }
                // Any other direction, such as Up, Down, FirstChild or LastChild, has no target
                // from a pager button.
                return null;
            }

            #endregion //Navigate

            #region Parent

            /// <summary>
            /// Returns the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    // Tab pager buttons sit in the tab item area, not in the ribbon's root
                    // accessible object. This must stay consistent with that area's child list.
                    return this.Ribbon.RibbonTabItemAreaAccessibilityObject;
                }
            }
            #endregion //Parent
            #endregion //Overrides

            #region RibbonPagerButtonUIElement
            /// <summary>
            /// Returns the associated RibbonPagerButtonUIElement.
            /// </summary>
            protected override RibbonPagerButtonUIElement RibbonPagerButtonUIElement
            {
                get
                {
                    // The pager element is found by type under the tab area element, with the
                    // ScrollButton value as the context that tells the left and right buttons
                    // apart. Null means the tab area is not currently laid out.
                    RibbonTabAreaUIElement element = this.Ribbon.GetRibbonElement(typeof(RibbonTabAreaUIElement)) as RibbonTabAreaUIElement;
                    if (element == null)
                        return null;

                    return element.GetDescendant(typeof(RibbonPagerButtonUIElement), this.ScrollButton) as RibbonPagerButtonUIElement;
                }
            }
            #endregion //RibbonPagerButtonUIElement
        }
        #endregion //RibbonTabPagerButtonAccessibleObject

        #region RibbonGroupAreaPagerButtonAccessibleObject

        /// <summary>
        /// An accessibility object for a RibbonGroupArea pager button.
        /// </summary>
        public class RibbonGroupAreaPagerButtonAccessibleObject : RibbonPagerButtonAccessibleObject
        {
            #region Constructor
            /// <summary>
            /// Initializes an accessibility object for the button specified.
            /// </summary>
            /// <param name="ribbon"></param>
            /// <param name="scrollButton"></param>
            public RibbonGroupAreaPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
                : base(ribbon, scrollButton)
            {
            }
            #endregion //Constructor

            #region Overrides
            #region Navigate

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">A X.AccessibleNavigation that specifies the direction in which to navigate.</param>
            /// <returns>An AccessibleObject object if there is an object in the specified direction; otherwise, a null reference.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // This mirrors the tab pager button, but the items before the left button are the
                // selected tab's groups instead of the visible tabs.
                switch (navdir)
                {
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Previous:
                        {
                            switch (this.ScrollButton)
                            {
                                case ScrollButton.Right:
                                    return this.Ribbon.RibbonGroupAreaPagerButtonLeftAccessibilityObject;
                                case ScrollButton.Left:
                                    {
                                        // With no selected tab there are no groups to step back
                                        // into.
                                        if ( null == this.Ribbon.SelectedTab )
                                            return null;

                                        int count = this.Ribbon.SelectedTab.Groups.Count;

                                        // An empty Groups collection gives an index of -1, and
                                        // navigation returns null.
                                        int index = count - 1;
                                        if (index < 0)
                                            return null;

                                        // A collapsed group is shown only as its drop-down button,
                                        // so the accessible object returned must match what is on
                                        // screen. The same rule is used in
                                        // RibbonGroupAreaAccessibleObject.GetChild.
                                        RibbonGroup group = this.Ribbon.SelectedTab.Groups[index];
										
										// If group is collapsed return its button's accessibility object
										if ( group.Layout.IsCollapsed )
											return group.RibbonGroupButtonAccessiblilityObject;
										else
											return group.RibbonGroupAccessiblilityObject;
                                    }
                            }
                            break;
                        }
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                        {
                            switch (this.ScrollButton)
                            {
                                // The right group pager button is the last object in the chain, so
                                // Right or Next from it gives null.
                                case ScrollButton.Right:
                                    return null;
                                case ScrollButton.Left:
                                    return this.Ribbon.RibbonGroupAreaPagerButtonRightAccessibilityObject;
                            }
                            break;
                        }
                }
                return null;
            }
            #endregion //Navigate

            #region Parent

            /// <summary>
            /// Returns the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    // Group pager buttons are children of the group area, and GetChild there
                    // returns them after the groups.
                    return this.Ribbon.RibbonGroupAreaAccessibilityObject;
                }
            }
            #endregion //Parent
            #endregion //Overrides

            #region RibbonTabPageUIElement
            /// <summary>
            /// When the ribbon is not minimized, the tab page is part of the ribbon's own element
            /// tree. When it is minimized, the tab page exists only while shown in a popup, and is
            /// found through the toolbars manager with the selected tab as context. Otherwise there
            /// is no element and null is returned.
            /// </summary>
            private RibbonTabPageUIElement RibbonTabPageUIElement
            {
                get
                {
                    if (!this.Ribbon.IsMinimized)
                    {
                        return this.Ribbon.GetRibbonElement(typeof(RibbonTabPageUIElement)) as RibbonTabPageUIElement;
                    }
                    else if (this.Ribbon.IsTabPageInView && null != this.Ribbon.ToolbarsManager)
                    {
                        return this.Ribbon.ToolbarsManager.GetUIElement(
                            typeof(RibbonTabPageUIElement), this.Ribbon.SelectedTab) as RibbonTabPageUIElement;
                    }

                    return null;
                }
            }
            #endregion //RibbonTabPageUIElement

            #region RibbonPagerButtonUIElement
            /// <summary>
            /// Returns the associated RibbonPagerButtonUIElement.
            /// </summary>
            protected override RibbonPagerButtonUIElement RibbonPagerButtonUIElement
            {
                get
                {
                    // The pager button lives inside the tab page element. Without a tab page, for
                    // example on a minimized ribbon with its popup closed, there is no button
                    // element.
                    RibbonTabPageUIElement tabPageUIElement = this.RibbonTabPageUIElement;
                    if ( null == tabPageUIElement )
                        return null;

                    return tabPageUIElement.GetDescendant(typeof(RibbonPagerButtonUIElement), this.ScrollButton) as RibbonPagerButtonUIElement;
                }
            }
            #endregion //RibbonPagerButtonUIElement
        }
        #endregion //RibbonGroupAreaPagerButtonAccessibleObject

        #region RibbonGroupAreaAccessibleObject
        /// <summary>
        /// An accessibility object for the RibbonGroupArea of a Ribbon.
        /// </summary>
        public class RibbonGroupAreaAccessibleObject : AccessibleObjectWrapper
        {
            #region Member Variables
            /// <summary>
            /// This wrapper is owned per ribbon and holds no element references. Each member
            /// queries the ribbon again, because the elements are rebuilt during layout.
            /// </summary>
            private Ribbon	ribbon = null;
            #endregion //Member Variables

            #region Constructor
            /// <summary>
            /// Initializes a new
            /// </summary>
            /// <param name="ribbon"></param>
            public RibbonGroupAreaAccessibleObject(Ribbon ribbon)
            {
                this.ribbon = ribbon;
            }
            #endregion //Constructor

            #region Overrides
            #region Bounds
            /// <summary>
            /// Returns the bounds of the object
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // If the tab page element is absent, Rectangle.Empty is mapped to screen,
                    // which gives a zero-size rectangle at the ribbon container's screen origin
                    // rather than an empty rectangle.
                    Rectangle r = Rectangle.Empty;

                    RibbonTabPageUIElement element = this.RibbonTabPageUIElement;
                    if (element != null)
                    {
                        r = element.Rect;
                        // Element rectangles are client coordinates of the element's control.
                        // Accessibility bounds must be in screen coordinates. When the tab page is
                        // in a popup, the popup's control does the conversion.
                        r = element.Control.RectangleToScreen(r);

                    }
                    else
                    {
                        r = this.ribbon.RibbonContainer.RectangleToScreen(r);
                    }


                    return r;
                }
            }

            #endregion //Bounds

            #region GetChild
            /// <summary>
            /// Retrieves the child object at the specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the child.</param>
            /// <returns>An AccessibleObject.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // Child order is the selected tab's groups first, then the left pager button, then
                // the right pager button. For example, with 3 groups the indices are 0-2 for the
                // groups, 3 for the left pager and 4 for the right pager. This order must match
                // GetChildCount and the pager buttons' Navigate methods.
                if (this.ribbon.SelectedTab != null)
                {
                    RibbonGroupCollection groups = this.ribbon.SelectedTab.Groups;
                    int count = groups.Count;

                    if (index < count)
                    {
                        RibbonGroup group = groups[index];

                        if (group.Layout.IsCollapsed)
                            return group.RibbonGroupButtonAccessiblilityObject;
                        else
                            return group.RibbonGroupAccessiblilityObject;
                    }

                    // The index is shifted past the groups so the pager buttons are always at 0
                    // and 1 of the remainder, even when there is no selected tab.
                    index -= count;
                }

                if (index == 0)
                    return this.ribbon.RibbonGroupAreaPagerButtonLeftAccessibilityObject;

                index--;

                if (index == 0)
                    return this.ribbon.RibbonGroupAreaPagerButtonRightAccessibilityObject;

                // A negative index below the group count falls into the groups branch only when it
                // is less than count. An index past the right pager button returns null.
                return null;
            }
            #endregion //GetChild

            #region GetChildCount
            /// <summary>
            /// Returns the number of children belonging to an accessible object.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                int count = 0;
                if (this.ribbon.SelectedTab != null)
                {
                    count = count + this.ribbon.SelectedTab.Groups.Count;
                }
                // The two pager buttons are always counted, even when they are not visible, so the
                // count with no selected tab is 2.
                count += 2;

                return count;
            }
            #endregion //GetChildCount

            #region GetMarshallingControl
            /// <summary>
            /// Override to provide the control for invokes.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.ribbon.ToolbarsManager;

                if (manager == null)
                    return null;

                // Accessibility calls are marshalled onto the thread of the control that hosts the
                // toolbars. Without a toolbars manager there is nothing to invoke on.
                return manager.DockWithinContainer;
            }
            #endregion //GetMarshallingControl

            #region Name
            /// <summary>
            /// Gets or sets the object name.
            /// </summary>
            public override string Name
            {
                get
                {
                    // An explicitly set name wins. Otherwise the selected tab's caption is used,
                    // because the group area shows that tab's contents. The resource string is
                    // used only when no tab is selected.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                        return name;

                    if (this.ribbon.SelectedTab != null)
                        return this.ribbon.SelectedTab.Caption;

                    return SR.GetString("AccessibleName_RibbonGroupArea");
                }
                set
                {
                    base.Name = value;
                }
            }
            #endregion //Name

            #region Navigate
            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">A X.AccessibleNavigation that specifies the direction in which to navigate.</param>
            /// <returns>An AccessibleObject object if there is an object in the specified direction; otherwise, a null reference.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);
                    case AccessibleNavigation.LastChild:
                        {
                            // LastChild is the right pager button whenever the count is at least
                            // 2, which GetChildCount always ensures.
                            int index = this.GetChildCount() - 1;
                            return this.GetChild(index);
                        }
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Up:
                        // Sibling navigation is handed to the ribbon, which knows the order of the
                        // caption area, tab area and group area. This object only resolves its own
                        // children.
                        return this.ribbon.Navigate(RibbonAccessibleChildItem.LowerRibbon, navdir);
                }

                return null;
            }
            #endregion //Navigate

            #region Parent
            /// <summary>
            /// Returns the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.ribbon.AccessibilityObject;
                }
            }
            #endregion //Parent

            #region Role
            /// <summary>
            /// Returns the accessible role.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.PropertyPage;
                }
            }
            #endregion //Role

            #region State
            /// <summary>
            /// Returns the state of the element.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // The group area is reported invisible whenever there is no tab page element.
                    // That happens on a minimized ribbon whose tab page popup is closed.
                    if (this.RibbonTabPageUIElement == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }
            #endregion //State
            #endregion //Overrides

            #region RibbonTabPageUIElement
            /// <summary>
            /// This duplicates the lookup in RibbonGroupAreaPagerButtonAccessibleObject, and both
            /// must be changed together.
            /// </summary>
            private RibbonTabPageUIElement RibbonTabPageUIElement
            {
                get
                {
                    if (!this.ribbon.IsMinimized)
                    {
                        return this.ribbon.GetRibbonElement(typeof(RibbonTabPageUIElement)) as RibbonTabPageUIElement;
                    }
                    else if (this.ribbon.IsTabPageInView && null != this.ribbon.ToolbarsManager)
                    {
                        return this.ribbon.ToolbarsManager.GetUIElement(
                            typeof(RibbonTabPageUIElement), this.ribbon.SelectedTab) as RibbonTabPageUIElement;
                    }

                    return null;
                }
            }
            #endregion //RibbonTabPageUIElement
        }
        #endregion //RibbonGroupAreaAccessibleObject

        #region RibbonTabMergeOrderComparer

        /// <summary>
        /// This comparer assumes both arguments are RibbonTab. Any other object, or null, makes the
        /// "as" casts produce null and Compare throw a NullReferenceException.
        /// </summary>
        private class RibbonTabMergeOrderComparer : System.Collections.IComparer
        { 
            #region Constructor
            /// <summary>
            /// Constructor
            /// </summary>
            public RibbonTabMergeOrderComparer()
            {
            } 
            #endregion //Constructor


            #region Compare

            /// <summary>
            /// Compares the MergeOrderResolved of two RibbonTabs.
            /// </summary>
            /// <param name="x">One RibbonTab to compare</param>
            /// <param name="y">Another RibbonTab to compare</param>
            /// <returns>An integer indicating the relative order of the two tabs' MergeOrderResolved.</returns>
            public int Compare(object x, object y)
            {
                RibbonTab xTab = x as RibbonTab;
                RibbonTab yTab = y as RibbonTab;

                // Tabs are sorted only by MergeOrderResolved. Equal values compare as 0, so their
                // relative order is left to the sorting algorithm.
                return xTab.MergeOrderResolved.CompareTo(yTab.MergeOrderResolved);
            } 
            #endregion //Compare

        }

        #endregion  //RibbonTabMergeOrderComparer

        private enum RibbonTabOperation
        {
            // We need a special value for this so we can differentiate between a
            // MouseDownEvent on an ApplicationMenu or on the SystemMenu.
            //
            FileOrSystemMenu,
            TopQatTool,
            SelectedTab,
            GroupOnSelectedTab,
            RibbonGroupTool,
            DialogBoxLauncherInGroup,
            BottomQatTool,
            TabItemTool
        }


        /// <summary>
        /// The numeric values are explicit because they are used as identifiers for the ribbon's
        /// appearances. Renumbering them changes which appearance each area gets.
        /// </summary>
        private enum AppearanceIds
        {
            /// <summary>
            /// 0
            /// </summary>
            RibbonArea = 0,

            /// <summary>
            /// 1
            /// </summary>
            TabArea = 1,

            /// <summary>
            /// 2
            /// </summary>
            CaptionArea = 2,

            /// <summary>
            /// 3
            /// </summary>
            CaptionAreaActive = 3,
        }

        #region Public Enumerations
	
	    /// <summary>
		/// Enumeration of the Ribbon's AccessibleObjectContext for an AccessibleObjectWrapper.
		/// </summary>
		public enum RibbonAccessibleObjectContext
		{
            /// <summary>
            /// Specifies that the typeof(context) can be a CaptionArea.
            /// </summary>
            CaptionArea = 0,

            /// <summary>
            /// Specifies that the typeof(context) can be a CaptionButton.
            /// </summary>
            CaptionButton = 1,

            /// <summary>
            /// Specifies that the typeof(context) can be a TabItemArea.
            /// </summary>
            TabItemArea = 2,

            /// <summary>
            /// Specifies that the typeof(context) can be a GroupArea.
            /// </summary>
            GroupArea = 3,

            /// <summary>
            /// Specifies that the typeof(context) can be a TabItemAreaPagerButton.
            /// </summary>
            TabItemAreaPagerButton = 4,

            /// <summary>
            /// Specifies that the typeof(context) can be a GroupAreaPagerButton.
            /// </summary>
            GroupAreaPagerButton = 5,

            /// <summary>
            /// Specifies that the typeof(context) can be a DialogBoxLauncher.
            /// </summary>
            DialogBoxLauncher = 6,

			/// <summary>
			/// Specifies that the typeof(context) can be a Group.
            /// </summary>
            RibbonGroup = 7,

			/// <summary>
			/// Specifies that the typeof(context) can be a RibbonGroup Button.
			/// </summary>
			RibbonGroupButton = 8
                }

        /// <summary>
        /// Flags for the RibbonMetrics Invalidate method
        /// </summary>
        [Flags]
        internal enum RibbonMetricsFlags
        {
            /// <summary>
            /// Specifies that the main toolbarsmanager appearance has changed.
            /// </summary>
            AppStyling                              = 0x00000001,

            /// <summary>
            /// Specifies that the style or appearance of the ribbon or the toolbars manager has changed Included here for conveniance. 
            /// </summary>
            StyleChanged                            = 0x02000002,

            /// <summary>
            /// Specifies that the ImageSize property has changed or that the tool images may have been set.
            /// </summary>
            ImageSize                               = 0x00000004,

            /// <summary>
            /// Specifies that the toolbarsmanager's Appearance.FontData has changed.
            /// </summary>
            ToolbarManagerAppearanceFont            = 0x00000008,


            /// <summary>
            /// Specifies that the ribbon group tool appearance has either changed or that the tool style has
            /// been explicitly set.
            /// </summary>
            RibbonGroupToolAppearanceFont           = 0x00000010,

            /// <summary>
            /// Specifies that the Ribbon's application menu or system menu visiblity has changed.
            /// </summary>
            ApplicationMenuVisibility               = 0x00000020,

            /// <summary>
            /// Specifies that the application button size (and icon size) has changed.
            /// </summary>
            ApplicationMenuButtonSize               = 0x00000040,

            /// <summary>
            /// Specifies that the Tab.Appearance.FontData has changed.
            /// </summary>
            TabFontChanged                          = 0x00000080,
            
            /// <summary>
            /// Specifies that the Group.ExpandedGroupBorderStyle or Appearance has changed.
            /// </summary>
            GroupBorderStyle                        = 0x02000103,

            /// <summary>
            /// Specifies that the Tab.ExpandedTabAreaBorderStyle or the BorderStyle for either the
            /// Applciation or System Menu Button has changed.
            /// </summary>
            TabStyleChanged                         = 0x02000202,

            /// <summary>
            /// Specifies that the RibbonTabGroup CaptionAppearance has changed.
            /// </summary>
            GroupCaptionAppearance                  = 0x00000400,

			/// <summary>
			/// Specifies that the Ribbon has resized.
			/// </summary>
            RibbonContainerResized                  = 0x00000800,
            /// <summary>
            /// Most of the single-purpose flags use their own bit. Several, such as StyleChanged,
            /// GroupBorderStyle and QatSizeChanged, also carry other bits, so raising them
            /// invalidates every metric that shares those bits.
            /// </summary>
            RibbonMinimizedChanged                  = 0x00001000,

            /// <summary>
            /// Specifies that the Ribbon Caption element visibility or when it executes VisibilityHelper property on CaptionArea has changed. 
            /// </summary>
            RibbonCaptionChanged                    = 0x00102000,

            /// <summary>
            /// Specifies the the QuickAccessToolbar Location (top versus bottom) has changed.
            /// <seealso cref="Infragistics.Win.UltraWinToolbars.QuickAccessToolbar.Location"/>
            /// </summary>
            QatLocationChanged                      = 0x00004000,

            /// <summary>
            /// Specifies the the QuickAccessToolbar button size (use large buttons) or VisibilityResolved has changed.
            /// <seealso cref="Infragistics.Win.UltraWinToolbars.QuickAccessToolbar.UseLargeButtons"/>
            /// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase.VisibilityResolved"/>
            /// </summary>
            QatSizeChanged                          = 0x0208080E,

            /// <summary>
            /// Specifies that the toolbarsmanager's DockWithinContainer has changed
            /// </summary>
            DockWithinContainer                     = 0x00100000,

            /// <summary>
            /// Specifies that the environment's UserPreferences has changed
            /// </summary>
            UserPreferenceChanged                   = 0x00200000,


            /// <summary>
            /// Specifies that the maximized state of an MDI parent's child form has changed
            /// </summary>
            MdiChildMaximizedState                  = 0x00400000,

            /// <summary>
            /// Specifies that the Ribbon's ContextualTabGroup.ContainingTabAreaVisible has changed
            /// </summary>
            /// <seealso cref="Infragistics.Win.UltraWinToolbars.ContextualTabGroup.ContainingTabAreaVisible"/>
            ContextualTabGroupVisibility            = 0x00800000,

            /// <summary>
            /// Specifies that the Ribbon's RibbonTab.VisibilityResolved has changed
            /// </summary>
            /// <seealso cref="Infragistics.Win.UltraWinToolbars.RibbonTab.VisibilityResolved"/>
            TabVisibility                           = 0x01000000,

            /// <summary>
            /// Specifies that the Ribbon's IsTabAreaVisible has changed due to the Ribbon's ToolVisibility
            /// or when it executes VisibilityHelper property on TabArea has changed.
            /// </summary>
            RibbonVisibility                        = 0x02000000, 

            /// <summary>
            /// Specifies all metrics
            /// </summary>
            AllMetrics                              = -1,                                                       
            /// <summary>
            /// The members from here down name individual metrics, not causes. Each value is the
            /// set of change bits that make that metric stale. For example, TabItemAreaHeight 0x84
            /// combines ImageSize 0x04 and TabFontChanged 0x80, so it is recalculated when either
            /// is raised. Members with the same value are recalculated together.
            /// </summary>
            TabStyle                                = 0x02000002,
            MinTabWidth                             = 0x02000002,
            DefaultGroupCaptionSize                 = 0x0200040F,
            TabItemAreaHeight                       = 0x00000084,
            DialogBoxLauncherStyle                  = 0x02000002,
            DialogBoxLauncherSize                   = 0x02000002,
            /// <summary>
            /// AllMetrics is -1, meaning all bits are set, so it intersects every metric mask,
            /// including bits no named flag uses.
            /// </summary>
            CaptionAreaHeight                       = 0x02F868EE,
            GroupToolAreaHeight                     = 0x0000001C,
            MaxAvailableTabAreaSize                 = 0x01401820,
            TabAreaHeight                           = 0x0300179F,
            RibbonHeight                            = 0x02F86FFF,
            TabPageBorderStyle                      = 0x02000202,
            TabItemAreaHorizontalInset              = 0x02000202,
            TabPageVerticalOverlap                  = 0x02000202,
            TabPageHeight                           = 0x0200071F,
            FormCaptionButtonStyle                  = 0x02000002,
            DefaultGroupCaptionHeightWithBorders    = 0x0200050F,
            CollapsedRibbonGroupButtonStyle         = 0x02000002,
            QatBottomAreaBorderStyle                = 0x02000002,
            QatBottomAreaHeight                     = 0x0208480E,
            QatBottomAreaWidthAvailable             = 0x02000802,
            QatTopAreaWidthAvailable                = 0x02B8082E,
            ContextualTabGroupCaptionVisibility     = 0x01401820,
            QatCustomizeToolWidth                   = 0x02000002,
            MinimumTabItemExtent                    = 0x03000002,
            AutoCollapseState                       = 0x00000800,
            TabItemToolbarAvailableWidth            = 0x010008E0,
        }

		#endregion //Public Enumerations		
        
        #region Internal Enumerations
        /// <summary>
        /// Flags that identify what type of change occurred on the tab
        /// manager. Used for Invalidate notifications.
        /// </summary>
        [Flags]
        internal enum TabManagerChangeType
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,

            /// <summary>
            /// The tabs collection has changed
            /// </summary>
            Collection = 0x0001,

            /// <summary>
            /// The everything needs to be recalculated.
            /// </summary>
            AllMetrics = 0x0002,

            /// <summary>
            /// The tab area needs to be invalidated.
            /// </summary>
            Invalidate = 0x0004,

            /// <summary>
            /// One or more tabs had their font changed.
            /// </summary>
            Font = 0x0008,
        }
        #endregion //Internal Enumerations
    }
}
