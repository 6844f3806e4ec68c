/*
 * Supplies the ribbon's layout measurements and the accessibility tree for its parts.
 * RibbonMetrics sizes the form caption buttons. It uses the native DWM bounds on glass, a square
 * of the system caption height in Office2007 style, theme sizes when themes are active, and system
 * sizes otherwise. It also hit-tests tabs and groups by horizontal offset and decides when small
 * forms collapse the ribbon area. Each accessible-object class keeps a Ribbon reference and looks
 * up the ribbon's current UI elements on every call, converting element rectangles to screen
 * coordinates. Sideways navigation is handed back to Ribbon.Navigate with an identifier for the
 * calling part, and invokes are marshalled through the toolbars manager's DockWithinContainer
 * control when a manager exists.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinTabs;
    using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Shared;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
    {
        #region RibbonMetrics Class

        /// <summary>
        /// Local helper class used for metrics tracking.
        /// </summary>
        internal partial class RibbonMetrics
        {
            #region Methods

            /// <summary>
            /// Picks the border style for a button style: only the Office2007 scrollbar button
            /// style, used by the tab pager buttons, gets rounded borders, and every other value,
            /// unknown ones included, falls through to a solid border.
            /// </summary>
            internal static UIElementBorderStyle GetBorderStyleRegion(UIElementButtonStyle buttonStyle)
            {

                switch (buttonStyle)
                {
                    case UIElementButtonStyle.Office2007ScrollbarButton:
                        {
                            // Tab pager button
                            return UIElementBorderStyle.Rounded1;
                        }

                    default:
                        {
                            return UIElementBorderStyle.Solid;
                        }
                }
            }

            /// <summary>
            /// Counts how many of the four caption-button flags are set; for example Close |
            /// Minimize gives 2, and any other bits in the value are ignored.
            /// </summary>
            internal static int GetButtonCount(FormCaptionButtons buttons)
            {
                int count = 0;
                if ((buttons & FormCaptionButtons.Close) != 0)
                    count++;
                if ((buttons & FormCaptionButtons.Maximize) != 0)
                    count++;
                if ((buttons & FormCaptionButtons.Minimize) != 0)
                    count++;
                if ((buttons & FormCaptionButtons.Restore) != 0)
                    count++;
                return count;
            }

            /// <summary>
            /// Returns the size of one caption button, chosen by style. Office2007 uses a square of
            /// the system caption button height, active themes ask the window theme, and the
            /// classic look trims that height by 2 for width and 4 for height. For example, a
            /// caption height of 22 gives 22x22 in Office2007 and 20x18 in the classic look.
            /// Without a toolbars manager the result is Size.Empty.
            /// </summary>
            internal Size GetCaptionButtonSize(SystemButtonId id)
            {
                UltraToolbarsManager mgr = this.ribbon.toolbarsManager;

                if (mgr == null)
                    return Size.Empty;

                // Office2007 is checked before ThemesActive, so it wins even when themes are on;
                // only the height is read, which makes the button square.
                if (mgr.StyleResolved == ToolbarStyle.Office2007)
                    return new Size(SystemInformation.CaptionButtonSize.Height, SystemInformation.CaptionButtonSize.Height);

                // The theme API has its own button enumeration, so the id is translated first;
                // unmatched ids end up measured as the Close button.
                if (mgr.ThemesActive)
                {
                    ThemedWindow.SystemButtonType systemButtonType = GetThemedWindowSystemButtonType(id);

                    return XPThemes.Window.GetCaptionButtonSize(systemButtonType, false);
                }
                else
                {
                    return new Size(SystemInformation.CaptionButtonSize.Height - 2, SystemInformation.CaptionButtonSize.Height - 4);
                }
            }

            /// <summary>
            /// Computes the combined caption-button strip: the width is the sum of each present
            /// button's width plus spacing, and the height is the tallest button.
            /// honorMdiChildActivation is handed unchanged to GetCaptionAreaButtons, which decides
            /// which buttons are present.
            /// </summary>
            internal Size GetCaptionButtonsSize(bool honorMdiChildActivation)
            {
                int maxheight = 0;
                int totalwidth = 0;

                // buttoncount is taken before measuring because the themed spacing below depends
                // on how many gaps there are between buttons.
                FormCaptionButtons buttons = this.ribbon.GetCaptionAreaButtons(honorMdiChildActivation);
                int buttoncount = GetButtonCount(buttons);

                // When the ribbon draws no caption buttons of its own but sits on the glass area,
                // the buttons on screen are the native ones, so their real extent is asked from
                // the window. This needs a Form with a created handle, since the query takes the
                // window handle.
                if (0 == buttoncount && this.ribbon.IsOnGlassArea && null != this.ribbon.toolbarsManager)
                {
                    Form form = this.ribbon.toolbarsManager.DockWithinContainer as Form;
                    if (null != form && form.IsHandleCreated)
                    {
                        // Attribute identifier for DwmGetWindowAttribute that fills a RECT with
                        // the bounds of the window's caption buttons; the RECT size is passed so
                        // the call knows how much it may write.
                        const uint DWMWA_CAPTION_BUTTON_BOUNDS = 5;
                        NativeWindowMethods.RECT args = new NativeWindowMethods.RECT();
                        int result = NativeWindowMethods.DwmGetWindowAttributeApi(form.Handle
                            , DWMWA_CAPTION_BUTTON_BOUNDS
                            , ref args
                            , (uint)System.Runtime.InteropServices.Marshal.SizeOf(args));
                        // Zero is the success HRESULT; on success the RECT's width and height are
                        // returned directly, and on any failure the flag-based measurement below
                        // runs instead.
                        if (0 == result)
                            return new Size(args.right - args.left, args.bottom - args.top);
                    }
                }

                // Each present button adds its width and may raise the height; the order does not
                // change the result because only a sum and a maximum are kept.
                if ((buttons & FormCaptionButtons.Close) != 0)
                {
                    Size size = this.GetCaptionButtonSize(SystemButtonId.Close);

                    maxheight = Math.Max(maxheight, size.Height);
                    totalwidth += size.Width;
                }

                if ((buttons & FormCaptionButtons.Maximize) != 0)
                {
                    Size size = this.GetCaptionButtonSize(SystemButtonId.Maximize);
                    maxheight = Math.Max(maxheight, size.Height);
                    totalwidth += size.Width;
                }

                if ((buttons & FormCaptionButtons.Minimize) != 0)
                {
                    Size size = this.GetCaptionButtonSize(SystemButtonId.Minimize);
                    maxheight = Math.Max(maxheight, size.Height);
                    totalwidth += size.Width;
                }

                if ((buttons & FormCaptionButtons.Restore) != 0)
                {
                    Size size = this.GetCaptionButtonSize(SystemButtonId.Restore);
                    maxheight = Math.Max(maxheight, size.Height);
                    totalwidth += size.Width;
                }

                // Add distance between buttons
                UltraToolbarsManager mgr = this.ribbon.toolbarsManager;
                // Spacing depends on style: Office2007 adds none, themed adds 2 pixels per gap
                // between adjacent buttons, and classic adds a flat 2. Example: three themed
                // buttons of width 25 give 75 + (3 - 1) * 2 = 79.
                if (mgr.StyleResolved != ToolbarStyle.Office2007)
                {
                    if (mgr.ThemesActive)
                    {
                        totalwidth += (buttoncount - 1) * 2;
                    }
                    else
                    {
                        totalwidth += 2;
                    }
                }

                return new Size(totalwidth, maxheight);
            }

            /// <summary>
            /// Finds the tab item at the specified offset into the tab item area.
            /// </summary>
            /// <param name="offsetX">The distance from the leftmost edge of the tab item area.</param>
            internal RibbonTab GetTabItemFromOffset(int offsetX)
            {
                // Walks the visible tabs left to right, keeping the running right edge in offset,
                // and returns the first tab whose right edge reaches offsetX. If offsetX falls in
                // the spacing gap before that tab, whichever neighbour edge is nearer wins. An
                // offset past the last tab gives null.
                IList tabs = this.ribbon.Tabs.VisibleTabs;

                TabManager tabManager = this.ribbon.TabManager;

                int interTabSpacing = tabManager.InterTabSpacingResolved;
                // Sentinel for the previous tab's right edge; it is only read when prevTab is set,
                // and by then it has been assigned a real edge.
                int offsetRightPreviousTab = Int32.MinValue;
                RibbonTab prevTab = null;
                // The starting offset is the rounded form border, plus the application menu button
                // width when that button shows, minus the tab area scroll position, plus the space
                // before the first tab.
                int offset = this.ribbon.ToolbarsManager.RoundedFormBorderWidth;

                if (this.ribbon.IsApplicationMenuVisible)
                    offset = offset + RibbonMetrics.ApplicationMenuButtonSize.Width;

                // Subtracting the scroll position shifts the tab edges to where they appear on
                // screen, so a scrolled tab area still matches the mouse offset.
                offset -= this.ribbon.tabItemAreaScrollPos;
                offset += tabManager.SpaceBeforeTabsResolved;

                for (int i = 0, count = tabs.Count; i < count; i++)
                {
                    RibbonTab item = (RibbonTab)tabs[i];

                    // Tabs in VisibleTabs whose resolved visibility is false take no width and add
                    // no spacing, so they leave the running edge unchanged.
                    if (!item.VisibleResolved)
                        continue;

                    int tabWidth = tabManager.GetTabItemSize(item).Width;
                    offset += tabWidth;

                    // Worked example: start offset 10, tab A width 50, spacing 4, tab B width 60.
                    // A spans 10 to 60, the gap spans 60 to 64, and B spans 64 to 124. For offsetX
                    // 61, A's edge 60 is short, so the loop moves on. B's edge 124 is reached, and
                    // 61 lies before B's left edge 64, so distances 3 (to B) and 1 (to A) pick A.
                    if (offset >= offsetX)
                    {
                        // The gap case only applies when there is a previous tab; an offset left
                        // of the very first tab returns that first tab.
                        if (null != prevTab && offsetX < offset - tabWidth)
                        {
                            int distFromCurTab = offset - tabWidth - offsetX;
                            int distFromPrevTab = offsetX - offsetRightPreviousTab;

                            // Favor the tab that has more visibility. That is the edge that is closer to
                            // the mouse.
                            // 
                            return distFromCurTab <= distFromPrevTab ? item : prevTab;
                        }

                        // offsetX lies within this tab's span, inclusive of its right edge.
                        return item;
                    }

                    // The right edge is recorded before spacing is added, so the gap sits between
                    // this edge and the next tab's left edge.
                    offsetRightPreviousTab = offset;
                    prevTab = item;

                    offset = offset + interTabSpacing;
                }

                // offsetX lies beyond the right edge of the last visible tab.
                return null;
            }

            /// <summary>
            /// Calculates the toolbar rect appearing inside the tab item area and to its right corner.
            /// </summary>
            internal Rectangle GetTabItemToolbarRect()
            {
                // Builds a rectangle right-aligned at the end of the ribbon container, just below
                // the caption area. X is the border width plus the container extent minus the
                // toolbar width. With border 4, extent 800 and width 120, X is 684 and the right
                // edge is 804. When the toolbar is hidden an empty rectangle is returned.
                Rectangle rect = Rectangle.Empty;
                if (this.ribbon.IsTabItemToolbarVisible)
                {
                    rect.Width = this.TabItemToolbarWidth;
                    rect.Height = this.TabItemAreaElementHeight;
                    rect.Y = this.CaptionAreaHeight;

                    rect.X += this.ribbon.ToolbarsManager.RoundedFormBorderWidth;
                    rect.X += this.ribbon.RibbonContainerExtent;
                    rect.X -= rect.Width;
                }

                return rect;
            }

            /// <summary>
            /// Makes sure the tab's layout is current, then returns the first visible group whose
            /// last laid-out rectangle covers offsetX horizontally, or null if none does.
            /// </summary>
            internal RibbonGroup GetGroupFromOffset(RibbonTab tab, int offsetX)
            {
                // Without force, the selected tab is taken as already laid out, and any other tab
                // is laid out now so its group positions can be read.
                this.VerifyTabLayout(tab, false);

                RibbonGroupCollection RibbonGroupCollection = tab.Groups;

                for (int i = 0, count = RibbonGroupCollection.Count; i < count; i++)
                {
                    RibbonGroup RibbonGroup = RibbonGroupCollection[i];
                    if (!RibbonGroup.VisibleResolved)
                        continue;

                    Rectangle rect = RibbonGroup.Layout.LastPosition;
                    // The rectangle's own Top is used as the y value so only X is really tested.
                    // Contains excludes the right edge, so an offset on a shared boundary belongs
                    // to the next group, and a group with zero height never matches.
                    if (rect.Contains(offsetX, RibbonGroup.Layout.LastPosition.Top))
                        return RibbonGroup;
                }

                return null;
            }

            /// <summary>
            /// Lays out a tab's page against the current container width when forced or when the
            /// tab is not the selected one. The extent loses the left and right borders of the tab
            /// page border style, so an extent of 800 with 1-pixel borders becomes 798.
            /// </summary>
            internal void VerifyTabLayout(RibbonTab tab, bool force)
            {
                if (force || tab != this.ribbon.SelectedTab)
                {
                    int extent = this.ribbon.RibbonContainerExtent;

                    // The borders come from the tab page border style, so a change to that style
                    // changes the width the groups are fitted into.
                    UIElementBorderWidths borders = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                    extent -= borders.Left + borders.Right;
                    tab.Layout.SetCurrentExtent(extent);

                    // The page rectangle is calculated from the layout after its extent is set, so
                    // it reflects the new width.
                    tab.Layout.LastPosition = this.CalculateTabPageLayoutRect(tab.Layout);

                    // Item positions are computed last, after the extent and page rectangle have
                    // been stored on the layout.
                    tab.Layout.CalculateItemPositions();
                }
            }

            /// <summary>
            /// Decides whether the form is too small to show the ribbon area; in design mode it is
            /// never hidden.
            /// </summary>
            internal bool ShouldHideRibbonArea(Size formSize)
            {
                // If design-mode, Ribbon area never gets hidden.
                if (this.ribbon.IsDesignMode)
                    return false;

                // Either dimension alone can trigger collapsing, and the test is strictly
                // less-than, so a form exactly at a threshold keeps the ribbon. Example:
                // thresholds 300x250 and a form of 400x240 hide the area because the height is
                // short.
                return formSize.Width < this.ribbon.AutoCollapseThresholdHorizontalResolved
                    || formSize.Height < this.ribbon.AutoCollapseThresholdVerticalResolved;
            }

            /// <summary>
            /// Translates the ribbon's button identifier into the theme's button type, one to one
            /// for the four buttons.
            /// </summary>
            internal static ThemedWindow.SystemButtonType GetThemedWindowSystemButtonType(SystemButtonId id)
            {
                switch (id)
                {
                    case SystemButtonId.Close:
                        {
                            return ThemedWindow.SystemButtonType.Close;
                        }

                    case SystemButtonId.Maximize:
                        {
                            return ThemedWindow.SystemButtonType.Maximize;
                        }

                    case SystemButtonId.Minimize:
                        {
                            return ThemedWindow.SystemButtonType.Minimize;
                        }

                    case SystemButtonId.Restore:
                        {
                            return ThemedWindow.SystemButtonType.Restore;
                        }

                    // Any identifier outside the four is measured as Close.
                    default:
                        {
                            return ThemedWindow.SystemButtonType.Close;
                        }
                }
            }

            /// <summary>
            /// Detaches the handler from the static UserPreferenceChanged event. A static event
            /// keeps its subscribers alive until they are removed. A SecurityException is swallowed
            /// so teardown continues where the caller lacks the permission.
            /// </summary>
            internal void UnhookUserPreferenceChanged()
            {
                try
                {
                    Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
                }
                catch (System.Security.SecurityException)
                {
                }
            }

            /// <summary>
            /// Compares the tool layout version last recorded by these metrics with the manager's
            /// current one. A mismatch marks the Quick Access Toolbar size as dirty so it is
            /// measured again.
            /// </summary>
            internal void OnToolsChanged(PropChangeInfo pci)
            {
                UltraToolbarsManager toolbarsManager = this.ribbon.ToolbarsManager;

                // Nothing happens without a toolbars manager or when the versions match, so
                // repeated notifications for the same layout do not dirty anything.
                if ( null != toolbarsManager && toolsLayoutVersion != toolbarsManager.ToolLayoutVersion )
                    this.Dirty( RibbonMetricsFlags.QatSizeChanged );
            }

            #region SystemEvents_UserPreferenceChanged

            /// <summary>
            /// Drops the cached caption font on every user preference change, whatever its
            /// category.
            /// </summary>
            private void SystemEvents_UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
            {
                this.captionFont = null;
            }
            #endregion //SystemEvents_UserPreferenceChanged

            #endregion //Methods
        }

        #endregion //RibbonMetrics Class

        #region RibbonAccessibleObject Class

        /// <summary>
        /// The AccessibleObject for an Ribbon.
        /// </summary>
        public class RibbonAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Variables

            // private instance variables
            private Ribbon ribbon = null;

            #endregion Private Variables

            #region Constructors

            /// <summary>
            /// Initializes a new <see cref="Infragistics.Win.UltraWinToolbars.Ribbon.RibbonAccessibleObject"/>
            /// </summary>
            public RibbonAccessibleObject(Ribbon ribbon)
            {
                // Holds only the ribbon; every property reads the ribbon's current state, so
                // nothing here goes stale when the layout changes.
                this.ribbon = ribbon;
            }

            #endregion //Constructors

            #region Base class overrides

            /// <summary>
            /// Gets the bounds of the Ribbon.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                // Returns the ribbon element's rectangle in screen coordinates, converted through
                // the element's own control, or an empty rectangle before the ribbon has a UI
                // element.
                get
                {
                    UIElement ribbonUIElement = ribbon.UIElement;

                    if (ribbonUIElement == null)
                        return Rectangle.Empty;

                    return ribbonUIElement.Control.RectangleToScreen(ribbonUIElement.Rect);
                }
            }

            /// <summary>
            /// Gets a description of the onscreen keyboard shortcut for an object.
            /// </summary>
            public override string Description
            {
                get
                {
                    // Passes the ribbon's AccessibleDescription through unchanged.
                    return this.ribbon.AccessibleDescription;
                }
            }

            /// <summary>
            /// Retrieves the accessible child corresponding to the specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the accessible child.</param>
            /// <returns>An accessible object that represents the accessible child corresponding to the specified index.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // child index 0 will always be the QuickAccessToolbar AccessibleObject.
                switch (index)
                {
                    // Each index maps to one fixed part of the ribbon. Several go through
                    // sub-objects such as the Quick Access Toolbar, the tab item toolbar and the
                    // application menu, so those objects must exist when their index is asked for.
                    // Any index not listed returns null.
                    case 0:

                        return this.ribbon.QuickAccessToolbar.AccessibilityObject;

                    case 1:

                        return this.ribbon.QuickAccessToolbar.QuickCustomizeTool.AccessibilityObject;

                    case 2:

                        // Indices 2 to 5 are the caption area and its minimize, maximize and close
                        // buttons, each kept as a separate accessible object on the ribbon.
                        return this.ribbon.RibbonCaptionAreaAccessibilityObject;

                    case 3:

                        return this.ribbon.RibbonCaptionMinimizeButtonAccessibilityObject;

                    case 4:

                        return this.ribbon.RibbonCaptionMaximizeButtonAccessibilityObject;

                    case 5:

                        return this.ribbon.RibbonCaptionCloseButtonAccessibilityObject;

                    case 6:

                        return this.ribbon.RibbonTabItemAreaAccessibilityObject;

                    case 7:

                        return this.ribbon.TabItemToolbar.AccessibilityObject;

                    case 8:

                        return this.ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;

                    case 9:
                        return this.ribbon.RibbonGroupAreaAccessibilityObject;

                    case 10:

                        // Index 10 lies past the count that GetChildCount reports, so it is only
                        // reached when a caller asks for it by number.
                        return this.ribbon.ToolbarsManager.GetFocusedAccessibleObject();

                    default:
                        return null;
                }//switch ( index )
            }

            /// <summary>
            /// Gets or sets the name of this accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    // An explicitly set name wins; otherwise the localized default for a ribbon is
                    // returned, so setting an empty string brings the default back.
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    return SR.GetString("AccessibleName_Ribbon");
                }

                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">One of the AccessibleNavigation values.</param>
            /// <returns>The AccessibleObject object navigated to, or a null reference (Nothing in Visual Basic) if there is no object in the specified direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // Only FirstChild and LastChild are handled here; every other direction returns
                // null.
                int childIndex;
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);

                    case AccessibleNavigation.LastChild:
                        // With a count of 10, LastChild resolves to index 8, the application menu
                        // button.
                        childIndex = this.GetChildCount() - 2;
                        return this.GetChild(childIndex);
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>The number of children belonging to an accessible object.</returns>
            public override int GetChildCount()
            {
                // The count is fixed and does not depend on which parts are visible; hidden parts
                // report their own state instead.
                return 10;
            }

            /// <summary>
            /// Gets the currently focused child, if any.
            /// </summary>
            /// <returns>An AccessibleObject that represents the currently focused child, or the current AccessibleObject if the object itself is focused.</returns>
            public override AccessibleObject GetFocused()
            {
             
                // Focus is decided by the toolbars manager rather than by any child of this
                // object.
                return this.Ribbon.ToolbarsManager.GetFocusedAccessibleObject();
            }

            /// <summary>
            /// Gets the handle to marshal invokes to.
            /// </summary>
            protected override Control GetMarshallingControl()
            {
                // Invokes are marshalled to the control the manager docks in; without a manager
                // there is no control and null is returned.
                return this.ribbon.ToolbarsManager != null ? this.ribbon.ToolbarsManager.DockWithinContainer : null;
            }

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    // The ribbon's accessible parent is the ribbon container's accessibility
                    // object.
                    return this.ribbon.RibbonContainer.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // The ribbon as a whole reports the PropertyPage role.
                    return AccessibleRole.PropertyPage;
                }
            }

            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Only visibility is reported; a visible ribbon has no state flags at all.
                    if (!this.ribbon.VisibleResolved)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }

            #endregion // Base class overrides

            #region Public Properties

            /// <summary>
            /// Returns the Ribbon, this object provides accessibility support for.
            /// </summary>
            public Ribbon Ribbon
            {
                get
                {
                    return this.ribbon;
                }
            }

            #endregion //Public Properties
        }

        #endregion // RibbonAccessibleObject Class

        #region RibbonCaptionAreaAccessibleObject Class

        /// <summary>
        /// The RibbonCaptionAreaAccessibleObject is AccessibleObject for the Ribbon Caption Area.
        /// </summary>
        public class RibbonCaptionAreaAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Variables
            /// <summary>
            /// The ribbon whose caption area this object describes; it is set once by the
            /// constructor.
            /// </summary>
            private Ribbon ribbon = null;
            #endregion Private Variables

            #region Constructors

            /// <summary>
            /// Constructs a new RibbonCaptionAreaAccessibleObject.
            /// </summary>
            public RibbonCaptionAreaAccessibleObject(Ribbon ribbon)
            {
                this.ribbon = ribbon;
            }
            #endregion //Constructors

            #region Public Properties

            #region Bounds

            /// <summary>
            /// Gets the bounds of the Ribbon Caption Area.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // Uses the caption rectangle that includes the contextual tab group headers,
                    // so the bounds cover them as well. With no caption element the empty
                    // rectangle is still converted, which gives a zero-size rectangle at the
                    // container's screen origin.
                    Rectangle rect = Rectangle.Empty;

                    RibbonCaptionAreaUIElement captionArea = this.RibbonCaptionAreaUIElement;

                    if (captionArea != null)
                        rect = captionArea.captionAreaRectIncludingContextualTabGroups;

                    // need to translate to screen coordinates before returning
                    rect = ribbon.RibbonContainer.RectangleToScreen(rect);

                    return rect;
                }
            }
            #endregion //Bounds

            #endregion //Public Properties

            #region Base Class Overrides
            public override AccessibleObject GetChild(int index)
            {
                // Children are the contextual tab groups in collection order, and the index is
                // passed straight to the collection.
                return this.ribbon.ContextualTabGroups[index].ContextualTabGroupAccessibilityObject;			
            }

            public override int GetChildCount()
            {
                // One child per contextual tab group; with no groups the caption area has no
                // children.
                return ribbon.contextualTabGroups.Count;
            }

            /// <summary>
            /// Same marshalling rule as the ribbon: the manager's docking control, or null without
            /// a manager.
            /// </summary>
            protected override Control GetMarshallingControl()
            {
                return this.ribbon.ToolbarsManager != null ? this.ribbon.ToolbarsManager.DockWithinContainer : null;
            }

            #region Name

            /// <summary>
            /// Gets or sets the name of this accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    // Falls back to the localized default caption name when no name has been set.
                    return SR.GetString("AccessibleName_RibbonCaption");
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
            /// <param name="navdir">One of the AccessibleNavigation values.</param>
            /// <returns>The AccessibleObject object navigated to, or a null reference (Nothing in Visual Basic) if there is no object in the specified direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // FirstChild and LastChild return the first and last contextual tab groups, or
                // null when there are none. Sibling directions go to the ribbon, which picks the
                // neighbouring part.
                int childIndex;

                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        // With no contextual tab groups, FirstChild and LastChild return null.
                        if (this.ribbon.ContextualTabGroups.Count == 0)
                            return null;
                        return this.ribbon.ContextualTabGroups[0].ContextualTabGroupAccessibilityObject;

                    case AccessibleNavigation.LastChild:
                        childIndex = this.ribbon.ContextualTabGroups.Count - 1;
                        if (childIndex < 0)
                            return null;
                        return this.ribbon.ContextualTabGroups[childIndex].ContextualTabGroupAccessibilityObject;

                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                        // All six sibling directions share one path; the RibbonCaption identifier
                        // tells the ribbon which part the navigation starts from.
                        return this.ribbon.Navigate(RibbonAccessibleChildItem.RibbonCaption, navdir);

                    default:
                        return null;
                }
            }
            #endregion //Navigate
            #region Parent
            /// <summary>
            /// Gets the parent of an accessible object.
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
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // The caption area reports itself as the window's title bar.
                    return AccessibleRole.TitleBar;
                }
            }
            #endregion //Role
            #region State
            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Reported invisible when the caption area element cannot be found in the
                    // ribbon's element tree.
                    if (this.RibbonCaptionAreaUIElement == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }
            #endregion //State
            #region Value
            /// <summary>
            /// Gets or sets the value of an accessible object.
            /// </summary>
            public override string Value
            {
                get
                {
                    // An explicitly set value wins; otherwise the hosting form's caption text is
                    // reported, so the title bar reads as the window title.
                    string val = base.Value;

                    if (val != null && val.Length > 0)
                        return val;

                    // When the ribbon is not docked in a Form the base value is returned as it is,
                    // which can be null or empty.
                    Form form = this.ribbon.ToolbarsManager.DockWithinContainer as Form;
                    if ( form == null )
                        return val;

                    return form.Text;
                }
                set
                {
                    base.Value = value;
                }
            }
            #endregion //Value
            #endregion // Base Class Overrides

            #region Private Properties

            private RibbonCaptionAreaUIElement RibbonCaptionAreaUIElement
            {
                get
                {
                    // Looks the element up by type on every call, so the result follows layout
                    // changes and is null when the caption area is not in the element tree.
                    return this.ribbon.GetRibbonElement(typeof(RibbonCaptionAreaUIElement)) as RibbonCaptionAreaUIElement;
                }
            }
            #endregion // Private Properties
        }
        #endregion // RibbonCaptionAreaAccessibleObject Class

        #region RibbonCaptionButtonAccessibleObject Class

        /// <summary>
        /// The RibbonCaptionButtonAccessibleObject is AccessibleObject for the Ribbon caption buttons
        /// for minimize, maximize/restore and close.
        /// </summary>
        public class RibbonCaptionButtonAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Variables

            /// <summary>
            /// The ribbon that owns the button, used for element lookup, navigation and clicks.
            /// </summary>
            private Ribbon ribbon = null;
            /// <summary>
            /// Holds a window system command value for minimize, maximize or close rather than a
            /// button identifier. ButtonId turns it into the button that currently shows, based on
            /// the window state.
            /// </summary>
            private int buttonType = 0;

            #endregion // Private Variables

            #region Constructors
            /// <summary>
            /// buttonType is expected to be one of the three command values handled in ButtonId;
            /// any other value resolves to the default button identifier.
            /// </summary>
            public RibbonCaptionButtonAccessibleObject(Ribbon ribbon, int buttonType)
            {
                this.ribbon = ribbon;
                this.buttonType = buttonType;
            }
            #endregion //Constructors

            #region Base Class Overrides

            #region Bounds
            /// <summary>
            /// Gets the bounds of the Ribbon Caption Area button.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // Returns the button element's rectangle converted through the ribbon
                    // container; when the element is missing an empty rectangle is converted,
                    // giving zero size at the container's origin.
                    Rectangle rect = Rectangle.Empty;

                    RibbonCaptionButtonUIElement captBtn = this.RibbonCaptionButtonUIElement;

                    if (captBtn != null)
                        rect = captBtn.Rect;

                    // need to translate to screen coordinates before returning
                    rect = ribbon.RibbonContainer.RectangleToScreen(rect);

                    return rect;
                }
            }
            #endregion //Bounds
            #region DefaultAction
            /// <summary>
            /// Gets the default action of the AccessibleObject.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    // One localized default action string is shared by all caption buttons.
                    return Shared.SR.GetString("DefaultAction_RibbonCaptionButton");
                }
            }
            #endregion //DefaultAction
            #region DoDefaultAction
            public override void DoDefaultAction()
            {
                // Sends the resolved button identifier, so invoking the maximize slot on a
                // maximized form sends Restore rather than Maximize.
                this.ribbon.OnFormCaptionButtonClicked(this.ButtonId);
            }
            #endregion //DoDefaultAction
            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.ribbon.ToolbarsManager != null ? this.ribbon.ToolbarsManager.DockWithinContainer : null;
            }
            #endregion // GetMarshallingControl

            #region Name

            /// <summary>
            /// Gets or sets the name of this accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    // The name follows the resolved ButtonId. For Restore, the original command
                    // picks the wording: the minimize slot gives the RestoreUp name and the
                    // maximize slot gives RestoreDown. For example, the maximize slot on a
                    // maximized form resolves to Restore and gets the RestoreDown string.
                    switch (this.ButtonId)
                    {
                        case SystemButtonId.Minimize:
                            {
                                name = SR.GetString("AccessibleName_RibbonCaptionButtonMinimize");
                                break;
                            }

                        case SystemButtonId.Maximize:
                            {
                                name = SR.GetString("AccessibleName_RibbonCaptionButtonMaximize");
                                break;
                            }

                        case SystemButtonId.Restore:
                            {
                                // A Restore button from any other command leaves name as the base
                                // value, which can be null or empty.
                                switch (buttonType)
                                {
                                    case (int)WM.SYSCOMMAND.SC_MINIMIZE:
                                        {
                                            name = SR.GetString("AccessibleName_RibbonCaptionButtonRestoreUp");
                                            break;
                                        }
                                    case 0xF030: // SC_MAXIMIZE
                                        {
                                            name = SR.GetString("AccessibleName_RibbonCaptionButtonRestoreDown");
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                                
                                break;
                            }

                        case SystemButtonId.Close:
                            {
                                name = SR.GetString("AccessibleName_RibbonCaptionButtonClose");
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                    // Identifiers that match no case also return the base value unchanged.
                    return name;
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
            /// <param name="navdir">One of the AccessibleNavigation values.</param>
            /// <returns>The AccessibleObject object navigated to, or a null reference (Nothing in Visual Basic) if there is no object in the specified direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // Caption buttons have no children, so FirstChild and LastChild return null.
                // Sibling directions go to the ribbon with an identifier for this button's slot.
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return null;

                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                        // The slot comes from the original command, not from ButtonId, so a
                        // minimize slot showing Restore still navigates as the minimize button.
                        switch (this.buttonType)
                        {
                            case (int)WM.SYSCOMMAND.SC_MINIMIZE:
                                {
                                    return this.ribbon.Navigate(RibbonAccessibleChildItem.MinimizeButton, navdir);
                                }
                            case 0xF030: // SC_MAXIMIZE
                                {
                                    return this.ribbon.Navigate(RibbonAccessibleChildItem.MaximizeButton, navdir);
                                }
                            case (int)WM.SYSCOMMAND.SC_CLOSE:
                                {
                                    return this.ribbon.Navigate(RibbonAccessibleChildItem.CloseButton, navdir);
                                }
                            // An unrecognised command value has no slot, so navigation falls
                            // through to null.
                            default:
                                {
                                    break;
                                }
                        }

                        break;//AccessibleNavigation.Down

                    default:
                        break;
                }

                return null;
            }
            #endregion //Navigate

            #region Parent
            /// <summary>
            /// Gets the parent of an accessible object.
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
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // Every caption button reports the PushButton role.
                    return AccessibleRole.PushButton;
                }
            }
            #endregion //Role
            #region State
            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // A missing element is reported as invisible; a present but disabled element
                    // is reported as unavailable; otherwise there are no flags.
                    AccessibleStates state = AccessibleStates.None;

                    RibbonCaptionButtonUIElement element = this.RibbonCaptionButtonUIElement;

                    if (element == null)
                        state |= AccessibleStates.Invisible;
                    else if (!element.Enabled)
                        state |= AccessibleStates.Unavailable;

                    return state;
                }
            }
            #endregion //State
            #endregion // Base Class Overrides

            #region Private Properties

            #region RibbonCaptionButtonUIElement
            private RibbonCaptionButtonUIElement RibbonCaptionButtonUIElement
            {
                get
                {
                    // Looks the element up by type and resolved identifier, so on a maximized form
                    // the maximize slot finds the Restore element.
                    return this.ribbon.GetRibbonElement(typeof(RibbonCaptionButtonUIElement), this.ButtonId) as RibbonCaptionButtonUIElement;
                }
            }
            #endregion //RibbonCaptionButtonUIElement
            #region ButtonId
            internal SystemButtonId ButtonId
            {
                get
                {
                    // Resolves the button that currently shows in this slot. With the minimize
                    // command, a minimized form gives Restore and any other state gives Minimize.
                    // The maximize command works the same way with a maximized form, and close
                    // always gives Close.
                    switch (buttonType)
                    {
                        case (int)WM.SYSCOMMAND.SC_MINIMIZE:
                            return (this.FormWindowState != FormWindowState.Minimized) ?
                                SystemButtonId.Minimize : SystemButtonId.Restore;
                        case 0xF030: // SC_MAXIMIZE
                            return (this.FormWindowState != FormWindowState.Maximized) ?
                                SystemButtonId.Maximize : SystemButtonId.Restore;
                        case (int)WM.SYSCOMMAND.SC_CLOSE:
                            return SystemButtonId.Close;
                        default:
                            // An unrecognised command yields the enumeration's zero value.
                            return default(SystemButtonId);
                    }
                }
            }
            #endregion //ButtonId
            #region ToolbarsManager
            private UltraToolbarsManager ToolbarsManager
            {
                get
                {
                    return this.ribbon.ToolbarsManager;
                }
            }
            #endregion //ToolbarsManager
            #region Form
            private Form Form
            {
                get
                {
                    // No form without a toolbars manager, or when the manager docks into something
                    // other than a Form.
                    if (this.ToolbarsManager == null)
                        return null;

                    return this.ToolbarsManager.DockWithinContainer as Form;
                }
            }
            #endregion //Form
            #region FormWindowState
            private FormWindowState FormWindowState
            {
                get
                {
                    // Without a form the state reads as Normal, so the minimize and maximize slots
                    // never resolve to Restore.
                    if (this.Form == null)
                        return FormWindowState.Normal;

                    return this.Form.WindowState;
                }
            }
            #endregion //FormWindowState
            #endregion // Private Properties
        }
        #endregion // RibbonCaptionButtonAccessibleObject Class

        #region RibbonTabItemAreaAccessibleObject Class

        /// <summary>
        /// The RibbonTabItemAreaAccessibleObject is AccessibleObject for the Ribbon tab item area.
        /// </summary>
        public class RibbonTabItemAreaAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Variables
            /// <summary>
            /// The ribbon whose tab row this object describes.
            /// </summary>
            private Ribbon ribbon = null;
            #endregion Private Variables

            #region Constructors

            /// <summary>
            /// Constructs a new RibbonTabItemAreaAccessibleObject.
            /// </summary>
            public RibbonTabItemAreaAccessibleObject(Ribbon ribbon)
            {
                this.ribbon = ribbon;
            }
            #endregion //Constructors

            #region Public Properties

            #region Bounds

            /// <summary>
            /// Gets the bounds of the Ribbon tab item area.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // Returns the tab item area's rectangle converted through the ribbon
                    // container; a missing element gives a zero-size rectangle at the container's
                    // origin.
                    Rectangle rect = Rectangle.Empty;

                    RibbonTabItemAreaUIElement tabs = this.RibbonTabItemAreaUIElement;

                    if (tabs != null)
                        rect = tabs.Rect;

                    // need to translate to screen coordinates before returning
                    rect = ribbon.RibbonContainer.RectangleToScreen(rect);

                    return rect;
                }
            }
            #endregion //Bounds

            #endregion //Public Properties

            #region Base Class Overrides
            /// <summary>
            /// Children are the visible tabs in order, then the left pager button, then the right
            /// one. With 3 visible tabs, indices 0 to 2 are tabs, 3 is the left pager, 4 is the
            /// right pager, and 5 or more returns null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                // retrieve child at this index.
                int tabCount = ribbon.Tabs.VisibleTabs.Count;

                // first, will we be retrieving a tab we added
                if (index < tabCount) // yes
                {
                    // cast the item to tabItem and return it's accessibility object
                    ITabItem tabItem = ribbon.Tabs.VisibleTabs[index] as ITabItem;
                    return tabItem.AccessibilityObject;
                }

                // tab pager buttons are child controls located right after the tabs.
                index -= tabCount;
                // Once the tab count is subtracted, 0 means the first slot after the last tab.
                if (index == 0)
                    return this.ribbon.RibbonTabPagerButtonLeftAccessibilityObject;

                // Stepping down once more makes 0 mean the second slot after the tabs.
                index--;
                if (index == 0)
                    return this.ribbon.RibbonTabPagerButtonRightAccessibilityObject;

                // if we reach this point we are working with an invalid index
                return null;
            }

            /// <summary>
            /// The two pager buttons are always counted, whether or not they are shown; when hidden
            /// they report themselves as invisible instead of leaving the list.
            /// </summary>
            public override int GetChildCount()
            {
                int totalCount = 0;
              
                // count up all the tabs
                totalCount += ribbon.Tabs.VisibleTabs.Count;

                // add 2 to account for extra left/right tab scroll pager buttons
                totalCount += 2;

                // The count is never below 2, even with no visible tabs.
                return totalCount;
            }

            protected override Control GetMarshallingControl()
            {
                return this.ribbon.ToolbarsManager != null ? this.ribbon.ToolbarsManager.DockWithinContainer : null;
            }
            #region Name

            /// <summary>
            /// Gets or sets the name of this accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    name = SR.GetString("AccessibleName_RibbonTabs");

                    return name;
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
            /// <param name="navdir">One of the AccessibleNavigation values.</param>
            /// <returns>The AccessibleObject object navigated to, or a null reference (Nothing in Visual Basic) if there is no object in the specified direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // FirstChild is the first visible tab, or the left pager button when there are no
                // tabs. Sibling directions go to the ribbon with the tab item area identifier.
                int childIndex;

                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);

                    case AccessibleNavigation.LastChild:
                        // The last child is always the right pager button, because the pager
                        // buttons are counted after the tabs.
                        childIndex = this.GetChildCount() - 1;
                        return this.GetChild(childIndex);

                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                        return this.ribbon.Navigate(RibbonAccessibleChildItem.RibbonTabItemArea, navdir);

                    default:
                        return null;
                }
            }
            #endregion //Navigate
            #region Parent
            /// <summary>
            /// Gets the parent of an accessible object.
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
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // The tab row reports the PageTabList role, and its tab children represent the
                    // pages.
                    return AccessibleRole.PageTabList;
                }
            }
            #endregion //Role
            #region State
            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Reported invisible when the tab item area element cannot be found.
                    if (this.RibbonTabItemAreaUIElement == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }
            #endregion //State
            #endregion // Base Class Overrides

            #region Private Properties

            private RibbonTabItemAreaUIElement RibbonTabItemAreaUIElement
            {
                get
                {
                    // Looked up by type on every call, so it is null whenever the tab item area is
                    // not in the element tree.
                    return this.ribbon.GetRibbonElement(typeof(RibbonTabItemAreaUIElement)) as RibbonTabItemAreaUIElement;
                }
            }
            #endregion // Private Properties
        }
        #endregion // RibbonTabItemAreaAccessibleObject Class

        #region RibbonPagerButtonAccessibleObject Class

        /// <summary>
        /// The RibbonPagerButtonAccessibleObject is AccessibleObject for the Ribbon pager buttons.
        /// </summary>
        public abstract class RibbonPagerButtonAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Variables

            /// <summary>
            /// The ribbon that owns the pager button, used for bounds fallback and marshalling.
            /// </summary>
            private Ribbon ribbon = null;
            /// <summary>
            /// The direction this button scrolls; the constructor always replaces this initial
            /// value.
            /// </summary>
            private ScrollButton scrollButton = ScrollButton.Left;
            #endregion Private Variables

            #region Constructors
            /// <summary>
            /// Derived classes pass the direction, which picks the name and description strings and
            /// is exposed through ScrollButton.
            /// </summary>
            public RibbonPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
            {
                this.ribbon = ribbon;
                this.scrollButton = scrollButton;
            }
            #endregion //Constructors

            #region Public Properties

            #region Ribbon
            /// <summary>
            /// Returns the underlying Ribbon this object is providing accessibility support for.
            /// </summary>
            public Ribbon Ribbon
            {
                get
                {
                    return this.ribbon;
                }
            }
            #endregion //Ribbon
            #region ScrollButton
            /// <summary>
            /// Gets the ScrollButton that this object represents.
            /// </summary>
            public ScrollButton ScrollButton
            {
                get
                {
                    return this.scrollButton;
                }
            }
            #endregion //ScrollButton
            #endregion //Public Properties
            #region Private Properties

            #region RibbonPagerButtonUIElement
            /// <summary>
            /// Each derived class finds its own pager element. Null means the button is not
            /// present, which makes State report invisible and DoDefaultAction do nothing.
            /// </summary>
            protected abstract RibbonPagerButtonUIElement RibbonPagerButtonUIElement
            {
                get;
            }
            #endregion //RibbonPagerButtonUIElement
            #endregion //Private Properties

            #region Base Class Overrides

            #region Bounds
            /// <summary>
            /// Gets the bounds of the Ribbon pager button.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // When the element exists, its rectangle is converted through the element's
                    // own control; otherwise an empty rectangle is converted through the ribbon
                    // container, giving zero size at that container's origin.
                    Rectangle rect = Rectangle.Empty;

                    RibbonPagerButtonUIElement captBtn = this.RibbonPagerButtonUIElement;

                    if (captBtn != null)
                    {
                        rect = captBtn.Rect;

                        // need to translate to screen coordinates before returning
                        rect = captBtn.Control.RectangleToScreen(rect);
                    }
                    else
                        rect = this.Ribbon.RibbonContainer.RectangleToScreen(rect); 

                    return rect;
                }
            }
            #endregion //Bounds
            #region DefaultAction
            /// <summary>
            /// Gets the default action of the AccessibleObject.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    // One localized default action string is shared by all pager buttons.
                    return Shared.SR.GetString("DefaultAction_RibbonPagerButton");
                }
            }
            #endregion //DefaultAction
            #region Description
            /// <summary>
            /// Gets a description of the onscreen keyboard shortcut for an object.
            /// </summary>
            public override string Description
            {
                get
                {
                    // Left and Right have their own descriptions; any other direction falls back
                    // to the base description.
                    switch (this.scrollButton)
                    {
                        case ScrollButton.Left:
                            return Shared.SR.GetString("AccessibleDescription_RibbonPagerButtonLeft");
                        case ScrollButton.Right:
                            return Shared.SR.GetString("AccessibleDescription_RibbonPagerButtonRight");
                        default:
                            break;
                    }

                    return base.Description;
                }
            }
            #endregion //Description
            #region DoDefaultAction
            public override void DoDefaultAction()
            {
                // Acts as a click by asking the button's parent pager area to process a scroll
                // button click for it.
                RibbonPagerButtonUIElement element = this.RibbonPagerButtonUIElement;

                // make sure we have a button.
                if (element == null)
                    return;

                // if button exists, check and make sure its container is a RibbonPagerAreaUIElement
                RibbonPagerAreaUIElement area = element.Parent as RibbonPagerAreaUIElement;

                // Nothing happens unless the element sits directly inside a pager area element.
                if (area == null)
                    return;

                // The element is looked up again here through the property rather than reusing the
                // one already found.
                area.ProcessScrollButtonClick(this.RibbonPagerButtonUIElement);

            }
            #endregion //DoDefaultAction

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                // Same marshalling rule as the other ribbon parts: the manager's docking control,
                // or null without a manager.
                return this.ribbon.ToolbarsManager != null ? this.ribbon.ToolbarsManager.DockWithinContainer : null;
            }
            #endregion // GetMarshallingControl

            #region Name

            /// <summary>
            /// Gets or sets the name of this accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    // Only Left and Right have default names; any other direction returns the base
                    // name, which can be null or empty.
                    switch (this.scrollButton)
                    {
                        case ScrollButton.Left:
                            {
                                name = SR.GetString("AccessibleName_RibbonPagerButtonLeft");
                                break;
                            }

                        case ScrollButton.Right:
                            {
                                name = SR.GetString("AccessibleName_RibbonPagerButtonRight");
                                break;
                            }
                    }

                    return name;
                }

                set
                {
                    base.Name = value;
                }
            }
            #endregion //Name

            #region Role
            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // Pager buttons report the PushButton role.
                    return AccessibleRole.PushButton;
                }
            }
            #endregion //Role
            #region State
            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Only presence is reported: a missing element is invisible and a present one
                    // has no flags.
                    if (this.RibbonPagerButtonUIElement == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }
            #endregion //State
            #endregion // Base Class Overrides


        }
        #endregion // RibbonPagerButtonAccessibleObject Class

        #region RibbonTabPagerButtonAccessibleObject Class

        /// <summary>
        /// The RibbonTabPagerButtonAccessibleObject is AccessibleObject for the Ribbon tab pager tool buttons.
        /// </summary>
        public partial class RibbonTabPagerButtonAccessibleObject : RibbonPagerButtonAccessibleObject
        {
            #region Constructors
            /// <summary>
            /// Passes the ribbon and direction unchanged to the base, where the direction picks the
            /// Left or Right name and description strings.
            /// </summary>
            public RibbonTabPagerButtonAccessibleObject(Ribbon ribbon, ScrollButton scrollButton)
                : base(ribbon, scrollButton)
            {
            }
            #endregion //Constructors
        }
        #endregion // RibbonTabPagerButtonAccessibleObject Class
    }
}
