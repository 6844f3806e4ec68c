using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Collections;
using System.Security;
using System.Security.Principal;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabs;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win.Layout;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents a Ribbon interaction element in the UltraToolbarsManager.
    /// </summary>
    public partial class Ribbon : Infragistics.Shared.SubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback, IKeyTipContainer
    {
        #region RibbonMetrics
        internal partial class RibbonMetrics
        {
            /// <summary>
            /// Sum of the narrowest possible tab strip: every visible tab at MinTabWidth, the gaps
            /// between them, and the space before and after the tabs. Cached until Dirty gets
            /// RibbonMetricsFlags.MinimumTabItemExtent, which resets it to -1.
            /// </summary>
            internal int MinimumTabItemExtent
            {
                get
                {
                    // A negative value means "not computed yet". Dirty uses -1 as the reset value,
                    // so 0 is a valid cached result.
                    if (this.minimumTabItemExtent < 0)
                    {
                        int visibleTabCount = this.ribbon.TabProvider.VisibleTabsCount;
                        int totalMinTabItemSpace = visibleTabCount * this.ribbon.TabProvider.MinTabWidth;

                        TabManager tabManager = this.ribbon.TabManager;

                        // Only n - 1 gaps lie between n tabs. Without this guard, zero visible
                        // tabs would subtract one spacing.
                        if (visibleTabCount > 0)
                            totalMinTabItemSpace += tabManager.InterTabSpacingResolved * (visibleTabCount - 1);

                        totalMinTabItemSpace += tabManager.SpaceAfterTabsResolved + tabManager.SpaceBeforeTabsResolved;

                        this.minimumTabItemExtent = totalMinTabItemSpace;
                    }

                    return this.minimumTabItemExtent;
                }
            }

            /// <summary>
            /// Narrowest width a single tab item may take: 19 pixels of content plus the left and
            /// right tab item borders. For example, borders of 1 and 1 give 21. It is reset only on
            /// StyleChanged.
            /// </summary>
            internal int MinTabWidth
            {
                get
                {
                    if (this.minTabWidth < 0)
                    {
                        int minTabWidth = 19;

                        // The cast assumes the ribbon's TabManager is always a RibbonTabManager.
                        // Any other type throws InvalidCastException here.
                        UIElementBorderWidths borderWidth = ((RibbonTabManager)this.ribbon.TabManager).TabItemBorderWidths;
                        minTabWidth += borderWidth.Left + borderWidth.Right;

                        this.minTabWidth = minTabWidth;
                    }

                    return this.minTabWidth;
                }
            }

            /// <summary>
            /// The stored pager button extent is never allowed below MinimumPagerButtonExtent.
            /// </summary>
            internal int PagerButtonExtentResolved
            {
                get
                {
                    return Math.Max(this.pagerButtonExtent, MinimumPagerButtonExtent);
                }
            }

            internal Infragistics.Win.UIElementButtonStyle PagerButtonStyle { get { return this.DialogBoxLauncherStyle; } }

            /// <summary>
            /// The active caption, parsed once and cached until Dirty gets RibbonCaptionChanged. A
            /// caption whose tags fail to parse is parsed again as plain text, so the result still
            /// shows the raw text instead of throwing.
            /// </summary>
            internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue ParsedRibbonCaption
            {
                get
                {
                    Exception exception = null;
                    if (this.parsedCaption == null)
                    {
                        string caption = this.ribbon.CaptionActiveResolved;

                        // create a formatted string value that cannot display links
                        this.parsedCaption = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(caption, Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.TextPlusIneffectiveTags, out exception);

                        // if the string can't be parsed, disregard all tags
                        // (this may happen if tags are not valid)
                        if (exception != null)
                            this.parsedCaption = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(caption, Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.PlainText, out exception);
                    }

                    return this.parsedCaption;
                }
            }

            /// <summary>
            /// This cache is kept apart from ParsedRibbonCaption and cleared with it. It is parsed
            /// from CaptionActiveResolved as well, so both caches currently hold the same text.
            /// </summary>
            internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue ParsedRibbonCaptionInactive
            {
                get
                {
                    Exception exception = null;
                    if (this.parsedCaptionInactive == null)
                    {
                        string caption = this.ribbon.CaptionActiveResolved;

                        // create a formatted string value that cannot display links
                        this.parsedCaptionInactive = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(caption, Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.TextPlusIneffectiveTags, out exception);

                        // if the string can't be parsed, disregard all tags
                        // (this may happen if tags are not valid)
                        if (exception != null)
                            this.parsedCaptionInactive = Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.Parse(caption, Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue.ValueType.PlainText, out exception);
                    }

                    return this.parsedCaptionInactive;
                }
            }

            /// <summary>
            /// Border style for the QAT strip shown below the ribbon. It is derived from the
            /// toolbar style and cached until StyleChanged resets it to Default. Default therefore
            /// doubles as the "not computed" marker, so no branch may store Default.
            /// </summary>
            internal Infragistics.Win.UIElementBorderStyle QatBottomAreaBorderStyle
            {
                get
                {
                    if (this.qatBottomAreaBorder == Infragistics.Win.UIElementBorderStyle.Default)
                    {
                        switch (this.ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Office2000:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
                                break;
                            case ToolbarStyle.Office2003:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Rounded1;
                                break;
                            case ToolbarStyle.Office2007:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
                                break;
                            case ToolbarStyle.OfficeXP:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Etched;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Rounded1;
                                break;
                            default:
                                this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Rounded1;
                                break;
                        }
                    }

                    return this.qatBottomAreaBorder;
                }
            }

            /// <summary>
            /// Total height of the bottom QAT strip: the QAT height, plus the top and bottom
            /// borders, plus one line for the divider. For example, a QAT of 22 with 1-pixel
            /// borders gives 22 + 2 + 1 = 25.
            /// </summary>
            internal int QatBottomAreaHeight
            {
                get
                {
                    if (this.qatBottomAreaHeight < 0)
                    {
                        int qatAreaHeight = this.QatHeight;

                        UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle);
                        qatAreaHeight += borderWidths.Top + borderWidths.Bottom;
                        // the dividing line is separate from the border so we need to include it
                        // separately in the height calculation
                        qatAreaHeight++;

                        this.qatBottomAreaHeight = qatAreaHeight;
                    }

                    return this.qatBottomAreaHeight;
                }
            }

            // the width of the combined width for the various tools
            internal int QatBottomToolWidthAvailable
            {
                get
                {
                    // This width is only used when the QAT is below the ribbon. On top,
                    // QatTopAreaToolWidthAvailable applies instead.
                    if (this.qatBottomToolWidthAvailable < 0)
                    {
                        // for now we are only going to bother doing this if the tools are on the bottom
                        // because for the top they would have to consider the captain button size

                        // since QAT tools are the right of the app button on the top
                        // we can just use the ribbon border and padding as a start
                        int availableWidth = this.ribbon.RibbonContainerExtent;

                        UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle);
                        availableWidth -= borderWidths.Left + borderWidths.Right;
                        this.qatBottomToolWidthAvailable = availableWidth;
                    }

                    return this.qatBottomToolWidthAvailable;
                }
            }

            /// <summary>
            /// Measured width of the QAT customize drop-down tool. StyleChanged clears it because
            /// restyling can change the tool's size.
            /// </summary>
            internal int QatCustomizeButtonWidth
            {
                get
                {
                    if (this.qatCustomizeButtonWidth < 0)
                    {
                        int width = this.ribbon.QuickAccessToolbar.QuickCustomizeTool.CalculateLogicalSizeOfToolInstance().Width;

                        this.qatCustomizeButtonWidth = width;
                    }

                    return this.qatCustomizeButtonWidth;
                }
            }

            // the spacing between elements on top
            // width available for qat tools left of system menu
            internal int QatTopAreaToolWidthAvailable
            {
                // The budget is the ribbon width minus the application menu button, the system
                // menu icon, fixed margins, the customize tool and the caption buttons. It is then
                // clamped so the QAT does not run into the visible tabs beneath any contextual tab
                // group captions. The result can be negative. AdjustQatWidthIfNecessary raises it
                // to the QAT minimum.
                get
                {
                    if (this.qatTopAreaToolWidthAvailable < 0)
                    {
                        int qatTotalWidth = this.ribbon.RibbonContainerExtent;

                        // now start subtracting the button size and margins
                        int availableWidth = qatTotalWidth;

                        if (this.ribbon.IsApplicationMenuVisible)
                            availableWidth -= ApplicationMenuButtonSize.Width;

                        if (this.ribbon.IsSystemMenuVisibleInCaption(true))
                            availableWidth -= SystemMenuIconSize.Width;

                        // These values default so that the clamps at the end change nothing when
                        // contextual captions are hidden. With 0 after the ribbon, Max falls back
                        // to minCenterWidth. With int.MaxValue before the ribbon, the Min has no
                        // effect.
                        int minCaptionAreaAfterRibbon = 0;
                        int minCaptionAreaBeforeRibbon = int.MaxValue;

                        Size captionButtonsSize = GetCaptionButtonsSize(true);

                        if (this.ShowContextualTabGroupCaptions)
                        {
                            // Also pass in the right side padding before contextual tab groups to
                            // AdjustQatWidthIfNecessary method so it an account for that.
                            // 
                            TabManager tabManager = this.ribbon.TabManager;
                            IList tabs = this.ribbon.Tabs.VisibleTabs;
                            int spacing = tabManager.InterTabSpacingResolved;

                            // first compute the amount of space required to place all the 
                            // visible ContextTabGroupHeaders side by side
                            int numCGroupTabs = 0;

                            // This walks visible tabs from the right end and stops at the first
                            // tab that has no contextual group, other than the designer add tab.
                            // It adds up the width that the contextual group headers will need at
                            // the right of the caption.
                            for (int i = tabs.Count - 1; i >= 0; i--)
                            {
                                ITabItem tab = (ITabItem)tabs[i];
                                if (tab.Visible == false)
                                    continue;

                                // if this is the ribbon's design add tab or if this tab is not a RibbonTab 
                                // assume it is by itself. store off the count though because we want
                                // to include this tab in the group when we calculate how
                                // much space we need between this and the other ContextTabGroupHeaders
                                if (tab != this.ribbon.DesignerAddTab && (tab is RibbonTab == false || ((RibbonTab)tab).ContextualTabGroup == null))
                                    break;

                                Size tabItemExtent = tabManager.GetTabItemSize(tab);
                                minCaptionAreaAfterRibbon += tabItemExtent.Width;

                                // Spacing is added only between tabs, so n tabs get n - 1 gaps.
                                if (numCGroupTabs > 0)
                                    minCaptionAreaAfterRibbon += spacing;

                                numCGroupTabs++;
                            }

                            // if we found some ContextTabGroupHeaders, see if we would clobber any of the regular Tabs
                            if (numCGroupTabs > 0)
                            {

                                int numNonGroupTabs = 0;

                                // add back the minimum space the default tab. the minimum required space
                                // for the first tabbar is also affected by the App button
                                minCaptionAreaBeforeRibbon = tabManager.SpaceBeforeTabsResolved;
                                if (this.ribbon.IsApplicationMenuVisible)
                                    minCaptionAreaBeforeRibbon += ApplicationMenuButtonSize.Width;

                                // The loop bound is tabs.Count - 1, so the last tab is never
                                // counted here. Unlike the loop above, spacing is added for every
                                // tab whenever spacing is positive.
                                for (int i = 0; i < tabs.Count - 1; i++)
                                {
                                    ITabItem tab = (ITabItem)tabs[i];
                                    if (tab.Visible == false)
                                        continue;

                                    // if this is the ribbon's design add tab or this IS a  ContextTabGroupHeader 
                                    // assume it is by itself. store off the count though because we want
                                    // to include this tab in the group when we calculate how
                                    // much space we need between this and the other ContextTabGroupHeaders
                                    if (tab == this.ribbon.DesignerAddTab || tab is RibbonTab && ((RibbonTab)tab).ContextualTabGroup != null)
                                        break;

                                    Size tabItemExtent = tabManager.GetTabItemSize(tab);
                                    minCaptionAreaBeforeRibbon += tabItemExtent.Width;

                                    if (spacing > 0 || numNonGroupTabs > 0)
                                        minCaptionAreaBeforeRibbon += spacing;

                                    numNonGroupTabs++;
                                }

                            }

                            // The caption buttons sit to the right of the contextual headers, so
                            // they are added to the space needed after the ribbon.
                            minCaptionAreaAfterRibbon += captionButtonsSize.Width;

                        }

                        // now add in the space for the button if it isn't already in our space
                        int minCenterWidth = captionButtonsSize.Width + 5;

                        // These fixed margins (9, 5 with the application menu, 2) match the ones
                        // added in QatExtentOnTop and AdjustQatWidthIfNecessary. Change all three
                        // together, or the QAT width and its measured extent drift apart.
                        availableWidth -= 9;

                        if (this.ribbon.IsApplicationMenuVisible)
                        {
                            availableWidth -= 5;
                        }

                        availableWidth -= 2;

                        // take off the CustomizeTool and a separator
                        availableWidth -= this.QatCustomizeButtonWidth + 1 + 2;

                        // compute the new center width but make sure that it doesn't overlap with any 
                        // contexttabgroupheaders in the right side
                        int newCenterWidth = qatTotalWidth - availableWidth;
                        availableWidth -= Math.Max(minCenterWidth, minCaptionAreaAfterRibbon);
                        availableWidth = Math.Min(availableWidth, minCaptionAreaBeforeRibbon - newCenterWidth);

                        this.qatTopAreaToolWidthAvailable = availableWidth;
                    }

                    return this.qatTopAreaToolWidthAvailable;
                }
            }

            /// <summary>
            /// Horizontal space the top QAT takes in the caption: its actual width plus the same
            /// fixed margins removed in QatTopAreaToolWidthAvailable. It is 0 when the QAT has no
            /// visible tools.
            /// </summary>
            internal int QatExtentOnTop
            {
                get
                {
                    int result = 0;
                    if (this.ribbon.QuickAccessToolbar.Tools.ContainsVisibleTools(false))
                    {
                        result = this.QatWidthActual;
                        result += 9;
                        result += 2;

                        // Here 12 is added with the application menu, whereas only 5 is subtracted
                        // for it in QatTopAreaToolWidthAvailable and AdjustQatWidthIfNecessary.
                        if (this.ribbon.IsApplicationMenuVisible)
                            result += 12;
                    }

                    return result;
                }
            }

            internal int QatHeight
            {
                get
                {
                    if (this.qatHeightForAllTools < 0)
                        this.qatHeightForAllTools = this.ribbon.QuickAccessToolbar.CalcHeight(false);

                    return this.qatHeightForAllTools;
                }
            }

            /// <summary>
            /// Reading this can resize the QAT tools as a side effect, because
            /// AdjustQatWidthIfNecessary runs first. The width is only read after that adjustment.
            /// The tool layout version is recorded at the same time.
            /// </summary>
            internal int QatWidthActual
            {
                get
                {
                    if (this.qatWidthActual < 0)
                    {
                        this.AdjustQatWidthIfNecessary();

                        // we need to change this code so that it grows it to the right width
                        this.qatWidthActual = this.ribbon.QuickAccessToolbar.Width;

                        UltraToolbarsManager tbMgr = this.ribbon.ToolbarsManager;
                        if (tbMgr != null)
                            toolsLayoutVersion = tbMgr.ToolLayoutVersion;
                    }

                    return this.qatWidthActual;
                }
            }

            /// <summary>
            /// Total ribbon height: the caption, plus the tab area when visible, plus the bottom
            /// QAT strip when the QAT is below the ribbon. None of this is cached, so every call
            /// recomputes it from the parts.
            /// </summary>
            internal int RibbonHeight
            {
                get
                {
                    int ribbonHeight = 0;

                    // include the caption by default
                    ribbonHeight += this.CaptionAreaHeight;

                    if (this.ribbon.IsTabAreaVisible)
                        ribbonHeight += this.TabAreaHeight;

                    if (this.ribbon.IsQatBelowRibbon)
                        ribbonHeight += this.QatBottomAreaHeight;

                    return ribbonHeight;
                }
            }

            internal bool ShowContextualTabGroupCaptions
            {
                get
                {
                    // don't show the contextual tab group captions if there are not contextual tab groups
                    if (this.ribbon.ContextualTabGroups.VisibleTabGroupsCount == 0)
                        return false;

                    // The answer is cached until Dirty gets MaxAvailableTabAreaSize. Reading it
                    // also evaluates MinimumTabItemExtent, MaxAvailableTabAreaSize and
                    // HideRibbonArea.
                    if (this.showContextualTabGroupCaptions == DefaultableBoolean.Default)
                    {
                        // If the ribbon area is not visible because the ribbon is too small, we should
                        // not show contextual tab group captions. Otherwise, the input elements won't
                        // get rendered because they will have region less than 0.
                        // 
                        if (this.MinimumTabItemExtent <= this.MaxAvailableTabAreaSize.Width && !this.HideRibbonArea)
                            this.showContextualTabGroupCaptions = DefaultableBoolean.True;
                        else
                            this.showContextualTabGroupCaptions = DefaultableBoolean.False;
                    }

                    return this.showContextualTabGroupCaptions == DefaultableBoolean.True;
                }
            }

            /// <summary>
            /// Caches whether the form is too small to show the ribbon area. Only
            /// RibbonContainerResized resets it.
            /// </summary>
            internal bool HideRibbonArea
            {
                get
                {
                    if (this.hideRibbonArea == DefaultableBoolean.Default)
                    {
                        if (ShouldHideRibbonArea(ribbon.ContainingFormSize))
                            this.hideRibbonArea = DefaultableBoolean.True;
                        else
                            this.hideRibbonArea = DefaultableBoolean.False;
                    }

                    return this.hideRibbonArea == DefaultableBoolean.True;
                }
            }

            internal int SmallGroupToolHeight
            {
                get
                {
                    if (this.smallGroupToolHeight < 0)
                        this.smallGroupToolHeight = CalculateGroupToolHeight(false);

                    return this.smallGroupToolHeight;
                }
            }

            /// <summary>
            /// The system small icon size with a 2-pixel margin on every side. For example, 16x16
            /// gives 20x20. It is read from SystemInformation on each call.
            /// </summary>
            internal static Size SystemMenuIconSize
            {
                get
                {
                    Size iconSize = SystemInformation.SmallIconSize;

                    iconSize.Width += 4;
                    iconSize.Height += 4;

                    return iconSize;
                }
            }

            // the height of just the visible portion of the TabStrip (the visible tab items
            // plus one border) which would include the ContextualTabGroupHeaderArea if it
            // is visible. this doesn't include the TabItemToolbar if that is visible
            internal int TabAreaHeight
            {
                get
                {
                    // we have to always include this
                    int tabAreaHeight = this.TabItemAreaElementHeight;

                    // include the TabPage if it is visible
                    if (this.ribbon.IsTabPageVisibleInTabArea)
                    {
                        // now include the TabPage
                        tabAreaHeight += this.TabPageHeight;

                        // The tab page is pulled up so that its top border overlaps the bottom of
                        // the tab items instead of stacking under them.
                        tabAreaHeight -= this.TabPageVerticalOverlap;

                        // give the TabPage an extra pixel so that we can include a coll line beneath it
                        // to extend all the way across between the two ends of the ribbon
                        tabAreaHeight++;
                    }

                    return tabAreaHeight;
                }
            }

            /// <summary>
            /// Horizontal inset for the tab item area when the ribbon is expanded. Rounded border
            /// styles use the left plus top border widths. Other styles use 0. In every case 1 is
            /// added, so the result is always at least 1. It is reset on TabStyleChanged.
            /// </summary>
            internal int TabItemAreaHorizontalInsetExpanded
            {
                get
                {
                    if (this.tabItemAreaHorizontalInsetExpanded < 0)
                    {
                        switch (this.TabPageBorderStyle)
                        {
                            case Infragistics.Win.UIElementBorderStyle.Rounded1:
                            case Infragistics.Win.UIElementBorderStyle.Rounded4:
                                {
                                    // Use this.ribbon.CalculateBorderWidths instead of SystemColors.
                                    //
                                    UIElementBorderWidths widths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                                    this.tabItemAreaHorizontalInsetExpanded = widths.Left + widths.Top;
                                    break;
                                }
                            case Infragistics.Win.UIElementBorderStyle.Rounded1Etched:
                            default:
                                {
                                    this.tabItemAreaHorizontalInsetExpanded = 0;
                                    break;
                                }
                        }

                        // give it a pixel right border so that if we have a TabItemToolbar it doesn't blend in
                        // with the right edge of just the Ribbon area without the tools
                        this.tabItemAreaHorizontalInsetExpanded++;
                    }

                    return this.tabItemAreaHorizontalInsetExpanded;
                }
            }

            internal int TabItemAreaElementHeight
            {
                get
                {
                    int tabItemAreaHeight;

                    // make it tall enough to fit the items
                    tabItemAreaHeight = this.ribbon.TabManager.TabAreaSize.Height;

                    // make the height of it match the toolItemToolbar if it is visible
                    if (this.ribbon.IsTabItemToolbarVisible)
                        tabItemAreaHeight = Math.Max(tabItemAreaHeight, this.TabItemToolbarHeight);

                    // When the application menu button would not fit within the caption plus tab
                    // items (button height plus 4 + 4), the tab item area is made taller. Any
                    // change to the 8 here must match that 4 + 4.
                    if (this.ribbon.IsApplicationMenuVisible)
                    {
                        if (tabItemAreaHeight + this.CaptionAreaHeight < ApplicationMenuButtonSize.Height + 4 + 4)
                            tabItemAreaHeight = ApplicationMenuButtonSize.Height - (this.CaptionAreaHeight - 8);
                    }

                    return tabItemAreaHeight;
                }
            }

            internal int TabItemToolbarWidth
            {
                get
                {
                    return this.ribbon.TabItemToolbar.Width;
                }
            }

            internal int TabItemToolbarHeight
            {
                get { return this.ribbon.TabItemToolbar.Height; }
            }

            /// <summary>
            /// Border around tab pages, taken from TabStyle. High contrast uses Solid instead of
            /// the rounded Office 2007 border. Default marks the value as not computed, and
            /// TabStyleChanged resets it. Each style falls back to the TabManager's own border
            /// style, which must not itself be Default, or the value is recomputed on every read.
            /// </summary>
            internal Infragistics.Win.UIElementBorderStyle TabPageBorderStyle
            {
                get
                {
                    if (this.tabPageBorderStyle == Infragistics.Win.UIElementBorderStyle.Default)
                    {
                        switch (this.TabStyle)
                        {
                            case Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon:
                                {
                                    if (Utilities.IsHighContrast == true)
                                        this.tabPageBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                                    else
                                        this.tabPageBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
                                    break;
                                }
                            case Infragistics.Win.UltraWinTabs.TabStyle.Office2003Ribbon:
                                {
                                    if (this.ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003)
                                        this.tabPageBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
                                    else
                                        this.tabPageBorderStyle = this.ribbon.TabManager.TabPageBorderStyle;
                                    break;
                                }
                            case Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005:
                                {
                                    this.tabPageBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
                                    break;
                                }

                            case Infragistics.Win.UltraWinTabs.TabStyle.Office2000:
                            case Infragistics.Win.UltraWinTabs.TabStyle.Button:
                            case Infragistics.Win.UltraWinTabs.TabStyle.Flat:
                            case Infragistics.Win.UltraWinTabs.TabStyle.Standard:
                            case Infragistics.Win.UltraWinTabs.TabStyle.WindowsXPTaskbar:
                            case Infragistics.Win.UltraWinTabs.TabStyle.Excel:
                            case Infragistics.Win.UltraWinTabs.TabStyle.PropertyPage:
                            case Infragistics.Win.UltraWinTabs.TabStyle.StateButtons:
                            default:
                                {
                                    this.tabPageBorderStyle = this.ribbon.TabManager.TabPageBorderStyle;

                                    break;
                                }
                        }
                    }

                    return this.tabPageBorderStyle;
                }
            }

            // the height for the tabpage area including the hot border
            internal int TabPageHeight
            {
                get
                {
                    // Group tool rows, plus the group caption, plus the group borders, plus a
                    // 2-pixel margin, plus the tab page border. CalculateTabPageLayoutRect
                    // subtracts that border again to get the inner rectangle.
                    if (this.tabPageHeight < 0)
                    {
                        int tabPageAreaHeight = this.GroupToolAreaHeight;

                        // we have to always include the group caption
                        tabPageAreaHeight += DefaultGroupCaptionHeight;

                        // then include the tabgroup borders since we display those around
                        // the group when we have ToolbarStyle.Office2007
                        UIElementBorderWidths widths = this.ribbon.GetGroupBorderWidths();
                        tabPageAreaHeight += widths.Top + widths.Bottom;

                        // add a 2 pixel margin around the tools and the group captions
                        tabPageAreaHeight += 2;

                        // then add the border that the TabControl will add
                        widths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                        tabPageAreaHeight += widths.Top + widths.Bottom;

                        this.tabPageHeight = tabPageAreaHeight;
                    }

                    return this.tabPageHeight;
                }
            }

            // Sometimes the border is one pixel, sometimes 2 pixels. This defines how much
            // to vertically overlay the caption and tab area.
            internal int TabPageVerticalOverlap
            {
                get
                {
                    // Known 1-pixel and 2-pixel borders are hard-coded. Any other style uses the
                    // measured top border width.
                    if (this.tabPageVerticalOverlap < 0)
                    {
                        int tabPageVerticalOverlap;
                        switch (this.TabPageBorderStyle)
                        {
                            case UIElementBorderStyle.Solid:
                            case UIElementBorderStyle.RaisedSoft:
                            case UIElementBorderStyle.Rounded1:

                            case UIElementBorderStyle.Rounded4:
                                {
                                    tabPageVerticalOverlap = 1;
                                    break;
                                }
                            case UIElementBorderStyle.Raised:
                                {
                                    tabPageVerticalOverlap = 2;
                                    break;
                                }
                            default:
                                {
                                    UIElementBorderWidths widths = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle, Border3DSide.Top);
                                    tabPageVerticalOverlap = widths.Top;
                                    break;
                                }
                        }

                        this.tabPageVerticalOverlap = tabPageVerticalOverlap;
                    }

                    return this.tabPageVerticalOverlap;
                }
            }

            /// <summary>
            /// Maps the toolbar style to a tab style, with Office2007Ribbon as the fallback. It is
            /// cached until StyleChanged. TabPageBorderStyle depends on this value, so a style
            /// change that skips TabStyleChanged leaves the border stale.
            /// </summary>
            internal Infragistics.Win.UltraWinTabs.TabStyle TabStyle
            {
                get
                {
                    if (this.tabStyle == Infragistics.Win.UltraWinTabs.TabStyle.Default)
                    {
                        switch (this.ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Office2000:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2000;
                                break;
                            case ToolbarStyle.Office2003:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2003Ribbon;
                                break;
                            case ToolbarStyle.OfficeXP:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Standard;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005;
                                break;
                            case ToolbarStyle.Office2007:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon;
                                break;
                            default:
                                this.tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon;
                                break;
                        }
                    }

                    return this.tabStyle;
                }
            }

            #region AdjustQatWidthIfNecessary
            /// <summary>
            /// Runs only once per request flag. The flag is cleared before the tools are resized,
            /// so any reads during AdjustToolWidths do not start a second adjustment. The width
            /// offered is whichever is larger: the space available at the QAT's position, or the
            /// QAT's minimum plus the same fixed margins used in the top-area calculation.
            /// </summary>
            internal void AdjustQatWidthIfNecessary()
            {
                // Since we need to make the widths of the buttons be uniform when necessary.
                // It's a complicated algorithem that we may not be able to implement before 2007 v2,
                // but we have to do something for now.
                // 

                if (this.shouldAdjustQatToolbarWidth)
                {
                    QuickAccessToolbar qat = this.ribbon.QuickAccessToolbar;

                    this.shouldAdjustQatToolbarWidth = false;

                    // based on where the toolbar is placed, we they want to show the stuf in different 
                    // sizes. if it is at the top, the goal is to have the qat take up as much space as possible
                    int extentAvail = this.ribbon.IsQatAboveRibbon ? this.QatTopAreaToolWidthAvailable : this.QatBottomToolWidthAvailable;

                    int minWidth = qat.MinimumWidth + 9;

                    if (this.ribbon.IsApplicationMenuVisible)
                        minWidth += 5;
                    minWidth += 2;

                    extentAvail = Math.Max(extentAvail, minWidth);

                    qat.AdjustToolWidths(extentAvail);
                }

                // this will now trickle through to the related properties (Width, Height, etc.)
            }

            #endregion //AdjustQatWidthIfNecessary

            #region Dirty
            /// <summary>
            /// Clears cached metrics for each flag that is set. Several independent blocks test the
            /// same flag, so order matters only at the end: the tab item toolbar and TabManager are
            /// dirtied last, after the local caches have been reset.
            /// </summary>
            internal void Dirty(RibbonMetricsFlags flags)
            {
                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                {
                    this.tabItemAreaHorizontalInsetExpanded = -1;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.advancedButtonSize = Size.Empty;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.advancedButtonStyle = Infragistics.Win.UIElementButtonStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                {
                    this.tabPageVerticalOverlap = -1;
                }

                if ((flags & RibbonMetricsFlags.GroupToolAreaHeight) != 0)
                {
                    this.groupToolAreaHeight = -1;
                    this.smallGroupToolHeight = -1;
                    this.largeGroupToolHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.CaptionAreaHeight) != 0)
                {
                    this.captionAreaHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.TabPageHeight) != 0)
                {
                    this.tabPageHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                {
                    this.maxAvailableTabAreaSize = Size.Empty;
                }

                if ((flags & RibbonMetricsFlags.DefaultGroupCaptionSize) != 0)
                {
                    this.defaultGroupCaptionHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.DefaultGroupCaptionHeightWithBorders) != 0)
                {
                    this.defaultGroupCaptionHeightWithBorders = -1;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.tabStyle = TabStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                {
                    this.tabPageBorderStyle = Infragistics.Win.UIElementBorderStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.minTabWidth = -1;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.formCaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.collapsedRibbonGroupButtonStyle = Infragistics.Win.UIElementButtonStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.RibbonCaptionChanged) != 0)
                {
                    this.parsedCaption = null;
                    this.parsedCaptionInactive = null;
                }

                if ((flags & RibbonMetricsFlags.QatSizeChanged) != 0)
                {
                    this.qatHeightForAllTools = -1;
                    this.qatWidthActual = -1;
                    this.qatWidthPreferred = -1;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    this.qatBottomAreaBorder = Infragistics.Win.UIElementBorderStyle.Default;
                }

                if ((flags & RibbonMetricsFlags.QatBottomAreaHeight) != 0)
                {
                    this.qatBottomAreaHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.QatLocationChanged) != 0)
                {
                    this.shouldAdjustQatToolbarWidth = true;
                }

                // A pure resize, with valid cached widths that already fit, skips re-adjusting.
                // Any other flag combination, or missing or short cached widths, forces the QAT
                // tools to be resized. Reading QatBottomToolWidthAvailable in the condition
                // recomputes it right after it was reset.
                if ((flags & RibbonMetricsFlags.QatBottomAreaWidthAvailable) != 0)
                {
                    this.qatBottomToolWidthAvailable = -1;

                    if (this.ribbon.IsQatBelowRibbon)
                    {
                        // Only call AdjustQatWidthIfNecessary if necessary otherwise
                        // next time somebody gets QatWidthActual, it will invalidate it.
                        // We need to call it in case what it means is qat is displayed below the ribbon. We only
                        // need to do it if the widths of the tools don't fit in the available space. We antiipate
                        // this can happen if a resize operation is involved. If the ribbon rect has been dirtied
                        // because of say tabs addition or removal then we don't have to bother about it.
                        //
                        if (flags != RibbonMetricsFlags.RibbonContainerResized || this.qatWidthActual < 0
                            || this.qatWidthPreferred < 0 || this.qatWidthActual < this.qatWidthPreferred || this.qatWidthPreferred > this.QatBottomToolWidthAvailable)
                        {
                            // Since we need to set the QAT tool width to zero when we switch
                            // from QAT on top, we can set this flag here.
                            this.shouldAdjustQatToolbarWidth = true;
                        }
                    }
                }

                // When the QAT is on top, its actual width is also dropped, so the next read of
                // QatWidthActual runs the adjustment again.
                if ((flags & RibbonMetricsFlags.QatTopAreaWidthAvailable) != 0)
                {
                    this.minimumCaptionAreaWidth = -1;
                    this.qatTopAreaToolWidthAvailable = -1;

                    if (this.ribbon.IsQatAboveRibbon)
                    {
                        this.shouldAdjustQatToolbarWidth = true;
                        this.qatWidthActual = -1;
                    }
                }

                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                {
                    this.showContextualTabGroupCaptions = DefaultableBoolean.Default;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                {
                    // the customize tool may have grown
                    this.qatCustomizeButtonWidth = -1;
                }

                if ((flags & RibbonMetricsFlags.MinimumTabItemExtent) != 0)
                {
                    this.minimumTabItemExtent = -1;
                }

                if ((flags & RibbonMetricsFlags.RibbonContainerResized) != 0)
                {
                    this.hideRibbonArea = DefaultableBoolean.Default;
                }

                if ((flags & RibbonMetricsFlags.TabItemToolbarAvailableWidth) != 0 && this.ribbon.tabItemToolbar != null)
                    this.ribbon.tabItemToolbar.DirtyLayout();

                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                    this.ribbon.DirtyTabManager(TabManagerChangeType.AllMetrics);
            }
            #endregion //Dirty

            #region Dispose
            /// <summary>
            /// Unhooks the user preference event so the metrics object no longer receives system
            /// setting changes once it is disposed.
            /// </summary>
            internal void Dispose()
            {
                this.UnhookUserPreferenceChanged();
            }
            #endregion // Dispose

            #region CalculateCaptionAreaHeight

            /// <summary>
            /// Height of the caption row: the largest of the caption buttons, the QAT plus 3 when
            /// visible, and the active and inactive caption text. Then 6 is added for a vertical
            /// margin. It is 0 when the caption area is hidden.
            /// </summary>
            private int CalculateCaptionAreaHeight()
            {
                if (this.ribbon.IsCaptionAreaVisible == false)
                    return 0;

                int height = GetCaptionButtonsSize(false).Height;

                if (this.ribbon.QuickAccessToolbar.VisibleResolved)
                {
                    height = Math.Max(height, this.QatHeight + 1 + 2);
                }

                AppearanceData appearance = new AppearanceData();
                // These flags request every appearance property, so the measurement uses the fully
                // resolved font.
                AppearancePropFlags flags = (AppearancePropFlags)0x1FFFFFFFFFL;

                this.ribbon.ResolveCaptionAreaAppearance(true, ref appearance, ref flags);

                int captionHeightActive = this.ParsedRibbonCaption.CalcSize(this.ribbon.RibbonContainer, ref appearance, 0).Height;

                appearance = new AppearanceData();
                flags = (AppearancePropFlags)0x1FFFFFFFFFL;

                this.ribbon.ResolveCaptionAreaAppearance(false, ref appearance, ref flags);

                int captionHeightInactive = this.ParsedRibbonCaptionInactive.CalcSize(this.ribbon.RibbonContainer, ref appearance, 0).Height;

                height = Math.Max(height, Math.Max(captionHeightActive, captionHeightInactive));

                // we need to add a vertical margin to make space for the captions
                height += 6;
                return height;
            }
            #endregion //CalculateCaptionAreaHeight

            #region CalculateGroupToolHeight
            /// <summary>
            /// The height of a group tool, measured from a sample string containing an ascender and
            /// a descender. Large tools use two lines with the text below the image. Small tools
            /// use one line with the text beside the image. A 16x16 default image size is passed to
            /// the size helper.
            /// </summary>
            private int CalculateGroupToolHeight(bool largeTools)
            {
                UltraToolbarsManager ribbonManager = this.ribbon.ToolbarsManager;
                Size defaultImageSize = new Size(16, 16);
                AppearanceData appearanceData = new AppearanceData();
                AppearancePropFlags flags = (AppearancePropFlags)65011720L;
                this.ribbon.ResolveDefaultToolAppearance(ref appearanceData, ref flags);
                Size maxTextSize;
                int totalHeight;
                if (largeTools)
                {
                    maxTextSize = ribbonManager.MeasureString(ref appearanceData, null, "Wj\r\nWj", false, System.Drawing.Text.HotkeyPrefix.None);
                    totalHeight = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(ribbonManager.ImageSizeLarge, maxTextSize, TextPlacement.BelowImage, defaultImageSize).Height;
                }
                else
                {
                    maxTextSize = ribbonManager.MeasureString(ref appearanceData, null, "Wj", false, System.Drawing.Text.HotkeyPrefix.None);
                    totalHeight = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(ribbonManager.ImageSizeSmall, maxTextSize, TextPlacement.AfterImage, defaultImageSize).Height;
                }

                return totalHeight;
            }
            #endregion // CalculateGroupToolHeight

            #region CalculateQatRect
            /// <summary>
            /// The QAT rectangle in control coordinates. On top, it sits after the application menu
            /// button (plus 5) or after the system icon, with fixed vertical offsets so its extent
            /// does not move when styles change. Below, it sits after the caption and tab area, the
            /// divider line and the bottom area border. When the QAT is in neither place the
            /// rectangle is only offset by the form border, with zero size.
            /// </summary>
            internal Rectangle CalculateQatRect()
            {
                // the location is relative to the control itself
                Rectangle qatRect = new Rectangle();

                // begin the horizontal adjustment by offsetting by the Padding
                qatRect.X += this.ribbon.ToolbarsManager.RoundedFormBorderWidth;

                if (this.ribbon.IsQatAboveRibbon)
                {
                    if (this.ribbon.IsApplicationMenuVisible)
                    {
                        qatRect.X += ApplicationMenuButtonSize.Width;
                        qatRect.X += 5;
                    }
                    else if (this.ribbon.IsSystemMenuVisibleInCaption(true))
                    {
                        qatRect.X += SystemMenuIconSize.Width;
                    }

                    // include the spacing between the border and the tools
                    qatRect.X += 2;

                    // offset by the size of the border. this we use the hard-coded one so that we always use
                    // the same one to calc extents even if styles change later
                    qatRect.Y += 4;
                    qatRect.Y += 2;

                    // use our measurements to set the width and height
                    qatRect.Width = this.QatWidthActual;
                    // The top QAT is at least as tall as the caption minus 9. This keeps it level
                    // with the caption row even when the tools are shorter.
                    qatRect.Height = Math.Max(this.QatHeight, this.CaptionAreaHeight - 9);
                }
                else if (this.ribbon.IsQatBelowRibbon)
                {
                    // The border widths may differ from the fixed margins and we need to place the bottom area after the border
                    // and not at the fixed margins
                    UIElementBorderWidths borderWidths = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle);
                    qatRect.X += borderWidths.Left;
                    qatRect.Y += this.CaptionAreaHeight + this.TabAreaHeight + (1 + borderWidths.Top);

                    // use our measurements to set the width and height
                    qatRect.Width = this.QatBottomToolWidthAvailable; // don't allow the QAT to take up the whole width if there is stuff on the right
                    qatRect.Height = this.QatHeight;
                }
                return qatRect;
            }
            #endregion // CalculateQatRect

            #region CalculateTabPageLayoutRect
            /// <summary>
            /// Calculates the bounds rect of the TabPage area.
            /// </summary>
            internal Rectangle CalculateTabPageLayoutRect(RibbonTabPageLayoutItem tabLayout)
            {
                // A tab page hosted by a group menu agent gets no outer border offset and takes
                // its preferred width. Otherwise the page is placed below the tab items and
                // overlaps them by TabPageVerticalOverlap.
                UIElementBorderWidths borderInfo = tabLayout.GroupMenuAgent != null ? new UIElementBorderWidths() : this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                Rectangle tabPageRect = new Rectangle(borderInfo.Left, borderInfo.Top, ((ILayoutItem)tabLayout).MinimumSize.Width, this.TabPageHeight - (borderInfo.Top + borderInfo.Bottom));

                if (tabLayout.GroupMenuAgent != null)
                {
                    // We need to get our preferred width, not just our minimum width
                    tabPageRect.Width = ((ILayoutItem)tabLayout).PreferredSize.Width;

                    UIElementBorderWidths groupCaptionBorderInfo = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                    tabPageRect.Height -= groupCaptionBorderInfo.Top + groupCaptionBorderInfo.Bottom;
                    // The 2 pixels match the margin added in TabPageHeight.
                    tabPageRect.Height -= 2;
                }

                // We only need to do this if we are not minimized.
                // We need to position the tab page when we are minimized in ribbon code (Ribbon.PositionElements) 
                // because we need the other tab pages to be positioned where they would be when minimized.
                else if (this.ribbon.IsMinimized == false)
                {
                    int ribbonAreaExtent = this.ribbon.RibbonContainerExtent;
                    ribbonAreaExtent -= borderInfo.Left + borderInfo.Right;
                    // The page is never wider than the ribbon's inner width, even when its
                    // preferred width is larger.
                    tabPageRect.Width = Math.Min(ribbonAreaExtent, ((ILayoutItem)tabLayout).PreferredSize.Width);
                    tabPageRect.X += this.ribbon.ToolbarsManager.RoundedFormBorderWidth;
                    tabPageRect.Y += this.CaptionAreaHeight + this.TabItemAreaElementHeight - this.TabPageVerticalOverlap;
                }
                return tabPageRect;
            }
            #endregion //CalculateTabPageLayoutRect

            #region CalculateTabItemRect
            /// <summary>
            /// Sums the widths and spacing of the visible tabs before the target, and shifts the
            /// result by the tab area scroll position. Every entry in VisibleTabs must be a
            /// RibbonTab, or the cast throws. If the tab is not in the list, its left edge falls
            /// after all tabs.
            /// </summary>
            internal Rectangle CalculateTabItemRect(RibbonTab tab)
            {
                int leftEdge = this.ribbon.ToolbarsManager.RoundedFormBorderWidth;
                if (this.ribbon.IsApplicationMenuVisible)
                    leftEdge += ApplicationMenuButtonSize.Width;

                IList tabItems = this.ribbon.Tabs.VisibleTabs;
                TabManager tabManager = this.ribbon.TabManager;
                int interTabSpacing = tabManager.InterTabSpacingResolved;

                // add the space at the binning of the tab strip
                leftEdge += tabManager.SpaceBeforeTabsResolved;

                // now iterate over all the tabs adding their extents to get the location. cache
                // the size in a rect
                for (int i = 0, count = tabItems.Count; i < count; i++)
                {
                    RibbonTab t = (RibbonTab)tabItems[i];

                    if (t == tab)
                        break;

                    if (t.VisibleResolved)
                    {
                        leftEdge += tabManager.GetTabItemSize(t).Width;
                        leftEdge += interTabSpacing;
                    }
                }

                int topEdge = this.CaptionAreaHeight;
                topEdge++; // account for inset on left
                Size tabSize = tabManager.GetTabItemSize(tab);
                // We should account for the scroll position.
                //
                leftEdge -= this.ribbon.tabItemAreaScrollPos;

                return new Rectangle(leftEdge, topEdge, tabSize.Width, tabSize.Height);
            }
            #endregion //CalculateTabItemRect

            #region DoesApplicationMenuIntersectTabItemArea

            /// <summary>
            /// True when the caption is too short to hold the application menu button plus 4
            /// pixels, so the button reaches down into the tab item area.
            /// </summary>
            internal bool DoesApplicationMenuIntersectTabItemArea()
            {
                return this.CaptionAreaHeight < ApplicationMenuButtonSize.Height + 4;
            }

            #endregion //DoesApplicationMenuIntersectTabItemArea
        }
        #endregion // RibbonMetrics
    }
}
