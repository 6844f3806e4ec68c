/*
 * Ribbon tab strip support: keyboard and accessibility navigation between the ribbon's accessible
 * children, a TabManager subclass that shapes how ribbon tabs are drawn and clicked, an
 * ITabProvider that feeds the shared tab engine its fixed layout settings and per-tab state, and
 * the start of RibbonMetrics, which caches sizes and styles. The Ribbon builds RibbonTabManager on
 * top of its TabProvider, so every state query the manager makes (hover, selected, focused) goes
 * back through RibbonTabProvider.GetTabItemState and the ribbon's own fields. Most RibbonMetrics
 * values are computed on first read and cached in fields whose starting value (-1, Size.Empty or a
 * Default enum value) marks them as not yet computed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;	

using System.Runtime.Versioning;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
    {
        #region Navigate - Method

		[EditorBrowsable(EditorBrowsableState.Advanced)]		
		internal AccessibleObject Navigate(RibbonAccessibleChildItem ribbonAccessibleChildItem,
			AccessibleNavigation navdir)
		{
			// The child item enum value is used directly as the child index in the accessibility
			// object, so the enum order must match the order in which children are returned by
			// GetChild.
			int		index			= (int)ribbonAccessibleChildItem;
			int		maxChildIndex;

			// Only Next and Previous move the index; directional and child navigation have no
			// meaning between these flat siblings and yield null. Any other value leaves the index
			// unchanged, so it resolves to the item itself if it is in range.
			switch (navdir)
			{
				case AccessibleNavigation.Next:
					++index;
					break;
				case AccessibleNavigation.Previous:
					--index;
					break;
				case AccessibleNavigation.Up:
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Right:
					return null;
				case AccessibleNavigation.FirstChild:
				case AccessibleNavigation.LastChild:
					return null;
				default:
					break;
			}

			// The bounds check below keeps navigation from wrapping: for example, with three
			// children (max index 2), Next from index 2 gives 3 and returns null, and Previous
			// from index 0 gives -1 and also returns null.
			maxChildIndex = this.AccessibilityObject.GetChildCount() - 1;

			if (index < 0 || index > maxChildIndex)
			{
				return null;
			}

			return this.AccessibilityObject.GetChild(index);
		}
		#endregion //Navigate
        #region RibbonTabManager


		/// <summary>
		/// Ribbon-specific tab manager: it gets its tab data from the ribbon's TabProvider and
		/// overrides drawing, glow, click and double-click handling so tabs behave as ribbon tabs
		/// rather than plain tab-control tabs.
		/// </summary>
		private class RibbonTabManager : TabManager
		{
			/// <summary>
			/// Value returned by the MaximumSizeToFitAdjustment override below, exposed as a
			/// constant so other ribbon code can use the same number.
			/// </summary>
			internal const int MaxSizeToFitAdjustment = 18;

			#region Private Members

			private Ribbon ribbon;

			#endregion //Private Members

			#region Constructor

			internal RibbonTabManager( Ribbon ribbon ) : base( ribbon.TabProvider )
			{
				this.ribbon = ribbon;
			}			     

			#endregion //Constructor

			#region Base Class Overrides

			#region AfterMouseDownTab		

			/// <summary>
			/// The base result is discarded and true is always returned, so every mouse down on a
			/// tab is reported as handled.
			/// </summary>
			protected override bool AfterMouseDownTab( UIElement element, Infragistics.Win.UltraWinTabs.ITabItem tab, System.Windows.Forms.MouseEventArgs e )
			{
				base.AfterMouseDownTab( element, tab, e );
				
				return true;
			}

			#endregion //AfterMouseDownTab

			#region CreateNewTabAreaElement

			protected override Infragistics.Win.UltraWinTabs.TabGroupUIElement CreateNewTabAreaElement( UIElement parentElement )
			{
				// The tab area is a ribbon-specific element that receives the ribbon itself, not
				// just the parent element.
				return new RibbonTabItemAreaUIElement( parentElement, this.ribbon );
			}

			#endregion //CreateNewTabAreaElement

			#region DoubleClickTab

			protected override void DoubleClickTab(UIElement element, Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				// We also need to minimize on a double click.
				this.ribbon.IsMinimized = !this.ribbon.IsMinimized;

				// The minimized state is flipped before the base handler runs, so a double click
				// on any tab collapses an expanded ribbon or expands a minimized one.
				base.DoubleClickTab(element, tab);
			}

			#endregion //DoubleClickTab

			#region DrawTabBorders

			protected override bool DrawTabBorders( Infragistics.Win.UltraWinTabs.ITabItem tab, ref UIElementDrawParams drawParams )
			{
				// Focused comes from RibbonTabProvider.GetTabItemState, which sets it only when
				// the ribbon's focused item is this tab and no tab popup is open.
				bool isFocusedTab = ( this.TabProvider.GetTabItemState( tab ) & Infragistics.Win.UltraWinTabs.TabState.Focused ) != 0;
				
				// Under the Office2007 style a focused tab returns true here without calling the
				// base drawing, and other tabs keep the base behaviour.
				if ( isFocusedTab && this.ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 )
					return true;

				return base.DrawTabBorders( tab, ref drawParams );
			}

			#endregion //DrawTabBorders

			#region GetTabItemUIElement		
			
			protected override UIElement GetTabItemUIElement( Infragistics.Win.UltraWinTabs.ITabItem tab, UIElement parentElement, UIElement previousElement, Infragistics.Win.UltraWinTabs.TabState state )
			{			
				// The parent element's rect and state are set by the base tab engine; this method
				// only decides whether an element instance can be kept.
				RibbonTab ribbonTab = tab as RibbonTab;

				// We should try to reuse the previous element whenever possible.
				RibbonTabItemUIElement ribbonTabItemUIElement = previousElement as RibbonTabItemUIElement;

				// A new element is created only when the previous one is missing or of another
				// type, which keeps it consistent with GetTabItemUIElementType below.
				if ( ribbonTabItemUIElement == null )
					ribbonTabItemUIElement = new RibbonTabItemUIElement( parentElement, ribbonTab );

				return ribbonTabItemUIElement;
			}

			#endregion //GetTabItemUIElement

			#region GetTabItemUIElementType

			protected override Type GetTabItemUIElementType(Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				return typeof( RibbonTabItemUIElement );
			}

			#endregion //GetTabItemUIElement

			#region IsPriorityTab

			protected override bool IsPriorityTab( Infragistics.Win.UltraWinTabs.ITabItem tab )
			{
				RibbonTab ribbonTab = tab as RibbonTab;
					
				// Tabs that belong to a contextual tab group are the priority tabs; a null or
				// non-ribbon tab is never one.
				return ribbonTab != null && ribbonTab.ContextualTabGroup != null;
			}

			#endregion //IsPriorityTab

			#region MaximumSizeToFitAdjustment

			protected override int MaximumSizeToFitAdjustment
			{
				get
				{
					return RibbonTabManager.MaxSizeToFitAdjustment;
				}
			}

			#endregion //MaximumSizeToFitAdjustment

			#region MouseLeaveTab

			protected override void MouseLeaveTab(Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				base.MouseLeaveTab( tab );

				// When transitions are enabled, leaving a tab starts a fade on its element so the
				// hover highlight fades out instead of vanishing; a tab with no element is
				// skipped.
				if ( this.ribbon.AreTransitionsEnabled )
				{
					UIElement element = this.GetUIElement( tab );

					if ( element != null )
						element.InitiateTransition( UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.TransitionFade );
				}
			}

			#endregion //MouseLeaveTab

			#region ShouldDrawGlow

			protected override void ShouldDrawGlow(Infragistics.Win.UltraWinTabs.ITabItem tab, out bool shouldDraw, out Color glowColor, out Infragistics.Win.GlowOrientation glowOrientation, out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow )
			{
				// The custom glow applies only with the Office2007 style, hot tracking on, the
				// Hovering bit set while Selected is clear, and no focus; every other case is
				// passed to the base implementation.
				if ( this.ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 &&
					tab.HotTrack &&
					( this.TabProvider.GetTabItemState( tab ) & ( Infragistics.Win.UltraWinTabs.TabState.Hovering | Infragistics.Win.UltraWinTabs.TabState.Selected ) ) == Infragistics.Win.UltraWinTabs.TabState.Hovering &&
					( this.TabProvider.GetTabItemState( tab ) & Infragistics.Win.UltraWinTabs.TabState.Focused ) == 0 )
				{
					shouldDraw = true;
					glowColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedGlowColor;

					RibbonTab ribbonTab = tab as RibbonTab;

					// Because the entry condition requires the Selected bit to be clear, this
					// value is false whenever this branch runs.
					bool isTabPopupOpen = ( this.TabProvider.GetTabItemState( tab ) & Infragistics.Win.UltraWinTabs.TabState.Selected ) != 0;

					// Since we are drawing the tab in the ribbon area, we don't need to draw ambient glow when the tab is hot tracked.
					drawAmbientGlow = false;

					// A tab with a non-default hot-tracked appearance, or high contrast mode, goes
					// back to the base glow so user appearance and system colors take precedence
					// over the built-in Office2007 glow.
					if ( !ribbonTab.IsDefaultNonSelectedHotTrackedAppearance || Utilities.IsHighContrast )
					{
						base.ShouldDrawGlow( tab, out shouldDraw, out glowColor, out glowOrientation, out circleExtentPercentage, out firstFalloff, out secondFalloff, out drawAmbientGlow );
						return;
					}

					// The contextual tab groups should not draw a glow when they are hot tracked on the OfficeBlack color scheme
					bool isBlackAndContextualTab = false;
					// This flag is true for a contextual tab under the Black scheme; such a tab
					// then takes the no-glow return below, so it is false again by the time the
					// orientation switch runs.
					if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black &&
						ribbonTab != null &&
						ribbonTab.ContextualTabGroup != null )
					{
						isBlackAndContextualTab = true;
					}

					// Blue scheme or a black contextual tab: contextual tabs return with no glow
					// and all remaining out values cleared, while other Blue tabs get a tight glow
					// of 40 percent extent with falloffs of 5 and 100.
					if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue ||
						isBlackAndContextualTab )
					{
						if ( ribbonTab != null && ribbonTab.ContextualTabGroup != null )
						{
							shouldDraw = false;
							glowColor = Color.Empty;
							glowOrientation = GlowOrientation.Bottom;
							circleExtentPercentage = 0;
							firstFalloff = 0;
							secondFalloff = 0;
							return;
						}

						circleExtentPercentage = 40;
						firstFalloff = 5;
						secondFalloff = 100;

						// For a Blue non-contextual tab this turns the ambient glow back on after
						// it was cleared above, since the popup flag is false here.
						if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue && !isTabPopupOpen )
							drawAmbientGlow = true;
					}
					else
					{
						// Silver, Black non-contextual and any other scheme use a wider glow: 80
						// percent extent with falloffs of 50 and 90.
						circleExtentPercentage = 80;
						firstFalloff = 50;
						secondFalloff = 90;
					}

					// The glow is put on one side of the tab by orientation and scheme: Silver or
					// Black put it on the same side as the orientation's edge (Top for top tabs),
					// other schemes on the opposite side. For example, a top-oriented Blue tab
					// glows at the Bottom and a top-oriented Silver tab glows at the Top.
					switch ( this.TabOrientationResolved )
					{
						case Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft:
						case Infragistics.Win.UltraWinTabs.TabOrientation.BottomRight:
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver ||
								!isBlackAndContextualTab && Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
								glowOrientation = GlowOrientation.Bottom;
							else
								glowOrientation = GlowOrientation.Top;
							break;
						case Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop:
						case Infragistics.Win.UltraWinTabs.TabOrientation.LeftBottom:
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver ||
								!isBlackAndContextualTab && Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
								glowOrientation = GlowOrientation.Left;
							else
								glowOrientation = GlowOrientation.Right;
							break;
						case Infragistics.Win.UltraWinTabs.TabOrientation.RightTop:
						case Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom:
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver ||
								!isBlackAndContextualTab && Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
								glowOrientation = GlowOrientation.Right;
							else
								glowOrientation = GlowOrientation.Left;
							break;
						default:
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver ||
								!isBlackAndContextualTab && Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
								glowOrientation = GlowOrientation.Top;
							else
								glowOrientation = GlowOrientation.Bottom;
							break;
					}

				}
				else
				{
					base.ShouldDrawGlow( tab, out shouldDraw, out glowColor, out glowOrientation, out circleExtentPercentage, out firstFalloff, out secondFalloff, out drawAmbientGlow );
				}
			}

			#endregion ShouldDrawGlow

			#region ShouldSuppressTabHighlightGlow

			protected override bool ShouldSuppressTabHighlightGlow(Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				// Don't draw the glow when the tab is selected or has the focus since this is a tab tool.
				RibbonTab ribbonTab = tab as RibbonTab;

				// The && binds tighter than ||, so this suppresses the glow either for a
				// contextual tab that is selected, or for any tab that has focus.
				if ( ribbonTab != null && ribbonTab.ContextualTabGroup != null &&
					( base.GetTabItemState( tab ) & Infragistics.Win.UltraWinTabs.TabState.Selected ) != 0 || 
					( base.GetTabItemState( tab ) & Infragistics.Win.UltraWinTabs.TabState.Focused ) != 0 )
				{
					return true;
				}

				return base.ShouldSuppressTabHighlightGlow(tab);
			}

			#endregion //ShouldSuppressTabHighlightGlow	
		
			#region ShowTabSeparators

			protected override bool ShowTabSeparators
			{
				get
				{
					// PowerPoint-style tabs always show separators; any other style follows the
					// base setting.
					return this.TabProvider.Style == Infragistics.Win.UltraWinTabs.TabStyle.MicrosoftPowerPoint || base.ShowTabSeparators;
				}
			}

			#endregion //ShowTabSeparators

			#region TabClick

			protected override void TabClick(Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				// If the ribbon tools are minimized and you click on the same tab, you should not reopen the dropdown.
				this.ribbon.pendingDropDownSplitMonitorAction = SplitMonitorAction.RefuseShowPopup;
				// Captured before the base click so it can be compared with the state after it; it
				// is true only when the popup is open and shows this same tab.
				bool wasTabPopupOpenForClickedTab = this.ribbon.IsTabPopupOpen && this.ribbon.SelectedTab == tab;

				base.TabClick( tab );
				
				// Example for a minimized ribbon: popup closed and tab A clicked gives false
				// before and, if the base click did not open it, false after, so DropDown opens
				// the popup; popup open on A and A clicked again gives true before and false
				// after, so no dropdown happens and the popup stays closed.
				if ( this.ribbon.IsMinimized )
				{
					// Only drop down when the click did not change whether the popup is open for the clicked tab.
					if ( wasTabPopupOpenForClickedTab == ( this.ribbon.IsTabPopupOpen && this.ribbon.SelectedTab == tab ) )
						this.ribbon.DropDown();
				}

				// In most cases, RefuseShowPopup will have already been reset by the SplitMonitor, but just in case it hasn't, 
				// we want to be sure to do it before the user triggers it some other way.
				this.ribbon.pendingDropDownSplitMonitorAction = SplitMonitorAction.AllowShowPopup;
			}

			#endregion //TabClick

			#region TabItemSeparatorColor

			protected override Color TabItemSeparatorColor
			{
				get
				{
					// The two separator colors come from the Office2007 color table regardless of
					// the toolbar style.
					return Office2007ColorTable.Colors.RibbonTabItemSeparatorLight;
				}
			}

			#endregion //TabItemSeparatorColor

			#region TabItemSeparatorColor2

			protected override Color TabItemSeparatorColor2
			{
				get
				{
					return Office2007ColorTable.Colors.RibbonTabItemSeparatorDark;
				}
			}

			#endregion //TabItemSeparatorColor2

			#region TabListContextMenuStyle

			protected override MenuStyle TabListContextMenuStyle
			{
				get
				{
					// Each toolbar style is mapped to the matching menu style so the tab list menu
					// looks like the rest of the toolbars; with no manager or an unmatched style
					// the base style is used.
					if ( this.ribbon.ToolbarsManager != null )
					{
						switch ( this.ribbon.ToolbarsManager.StyleResolved )
						{
							case ToolbarStyle.Office2000:
								return MenuStyle.Office2000;
							case ToolbarStyle.Office2003:
								return MenuStyle.Office2003;
							case ToolbarStyle.Office2007:
								return MenuStyle.Office2007;
							case ToolbarStyle.OfficeXP:
								return MenuStyle.OfficeXP;
							case ToolbarStyle.VisualStudio2005:
								return MenuStyle.VisualStudio2005;
							default:
								return base.TabListContextMenuStyle;
						}
					}

					return base.TabListContextMenuStyle;
				}
			}

			#endregion //TabListContextMenuStyle
        
			#endregion //Base Class Overrides

			#region Internal Methods

			internal UIElementBorderWidths TabItemBorderWidths
			{
				get
				{
					// Exposes the protected TabBorderWidths to the rest of the ribbon code.
					return this.TabBorderWidths;
				}
			}

			#endregion //Internal Methods

			#region Internal VS2005 methods

			/// <summary>
			/// Lets ribbon elements draw a VisualStudio2005 tab using the manager's resolved
			/// orientation and the element's own rect.
			/// </summary>
			internal void DrawVS2005Tab( ref UIElementDrawParams drawParams, System.Drawing.Color baseColor, Infragistics.Win.UltraWinTabs.ITabItem tab )
			{
				// This calls the DrawTabBase method on the base class
				base.DrawVisualStudio2005Tab( this.TabOrientationResolved, drawParams.Element.Rect, ref drawParams, 
					baseColor, tab );
			}

			#endregion

        } 
        #endregion //RibbonTabManager

        #region RibbonTabProvider

		/// <summary>
		/// Adapter that answers the shared tab engine's questions for the ribbon: most settings are
		/// fixed (one auto-sized row, top-left orientation, no scroll or close buttons, no focus
		/// rect), while tabs, images, fonts, sizes and appearances are forwarded to the ribbon and
		/// its Metrics.
		/// </summary>
		private class RibbonTabProvider : Infragistics.Win.UltraWinTabs.ITabProvider
		{
			#region Member Variables

			private Ribbon ribbon;

			#endregion Member Variables

			#region Constructor

			internal RibbonTabProvider( Ribbon ribbon )
			{
				this.ribbon = ribbon;
			}

			#endregion Constructor			
	
			#region ITabProvider Members

			/// <summary>
			/// Tabs can be dragged to reorder only at design time.
			/// </summary>
			public bool AllowTabMoving
			{
				get
				{
					if ( this.ribbon.ToolbarsManager.IsDesignMode )
						return true;

					return false;
				}
			}

			public bool AutoSelect
			{
				get { return false; }
			}

			public int AutoSelectDelay
			{
				get { return 1000; }
			}

			public System.Drawing.Font CreateMetricsFont()
			{
				return this.ribbon.CreateTabMetricsFont();
			}

			public Control GetMarshallingControl()
			{
				UltraToolbarsManager manager = this.ribbon.ToolbarsManager;

				if (null == manager)
					return null;

				return manager.DockWithinContainer;
			}

			public TabState GetTabItemState(Infragistics.Win.UltraWinTabs.ITabItem tab)
			{
				TabState state = TabState.None;  

				// Hovering requires that hot tracking is currently allowed and that the manager's
				// hot-tracked tab is this one; a null tab gets no flags at all.
				if ( tab != null && 
					// If hot tracking is disabled, no tab should be in the hovering state.
					this.ribbon.CanHotTrack(null) && 
					this.ribbon.TabManager.HotTrackTabItem == tab )
				{
					state |= TabState.Hovering; 
				}
					
				if ( tab != null && this.ribbon.TabManager.SelectedTabItem == tab )
					state |= TabState.Selected;

				// Focused needs three things together: the ribbon's focused item is a tab item,
				// its context is this tab, and no tab popup is open. For example, keyboard focus
				// on tab A with the popup showing gives A only Selected (if selected) and no
				// Focused bit.
				if ( tab != null && 
					this.ribbon.itemWithFocus != null && this.ribbon.itemWithFocus.ItemType == ToolItemType.Tab 
					&& this.ribbon.itemWithFocus.Context == tab &&
					// Don't show the focus if the tab popup is showing because we are just browsing
					// the tools on the current tab without really doing anything.
					!this.ribbon.IsTabPopupOpen )
				{
					state |= TabState.Focused;
				}

				// The flags combine freely, so a tab can be Hovering, Selected and Focused at the
				// same time.
				return state;                                                
			}

			public AccessibleObject GetTabParentAccessibleObject()
			{
				return this.ribbon.RibbonTabItemAreaAccessibilityObject;
			}

			public bool HotTrack
			{
				// Hottracking is handled by the manager
				get { return true; }
			}

			public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
			{
				get 
				{
					// Show makes an ampersand in a tab caption draw as an underlined mnemonic.
					return System.Drawing.Text.HotkeyPrefix.Show; 
				}
			}

			public ImageList ImageList
			{
				// Return the ribbon's ImageList.
				get { return this.ribbon.ImageList; }
            }

			public Size ImageSize
			{
				// Return the ribbon's ImageSize.
				get { return this.ribbon.ImageSize; }
			}

			public Color ImageTransparentColor
			{
				get { return this.ribbon.ToolbarsManager.ImageTransparentColorResolved; }
			}

			public DefaultableInteger InterRowSpacing
			{
				get { return DefaultableInteger.Default; }
			}

			public DefaultableInteger InterTabSpacing
			{
				get { return DefaultableInteger.Default; }
			}

			public Size MaxAvailableTabAreaSize
			{
				// Forwarded to RibbonMetrics, which caches the size and clamps its width to the
				// minimum tab item extent.
				get { return this.ribbon.Metrics.MaxAvailableTabAreaSize; }
			}

			public int MaxTabWidth
			{
				get
				{
					// Restricting the tab max width adds a larger gap after the tabs, so the width of each tab is not restricted.
					return 0;
				}
			}

			/// <summary>
			/// Together with SingleRowAutoSize below, this keeps all ribbon tabs on one row sized
			/// to their content.
			/// </summary>
			public int MaxVisibleTabRows
			{
				get { return 1; }
			}

			public int MinTabWidth
			{
				get { return this.ribbon.Metrics.MinTabWidth; }
			}

			public MultiRowSelectionStyle MultiRowSelectionStyle
			{
				get { return MultiRowSelectionStyle.Default; }
			}

			public void ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				this.ribbon.ResolveTabClientAreaAppearance( ref appearance, ref requestedProps );
			}

			public void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				Ribbon.ResolveTabHeaderAreaAppearance( ref appearance, ref requestedProps );
			}

			/// <summary>
			/// Scroll buttons and tracks are turned off below (ScrollButtons and ScrollButtonTypes
			/// are None, ScrollTrackExtent is 0), so these appearance requests leave the data
			/// untouched.
			/// </summary>
			public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// Simply return since we don't have any scroll buttons for the tabs.
				return;
			}

			public void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// Simply return since we don't have any scroll areas for the tabs.
				return;
			}

			public ScaleImage ScaleImages
			{
				get { return ScaleImage.OnlyWhenNeeded; }
            }

			public Infragistics.Win.UltraWinTabs.ScrollArrowStyle ScrollArrowStyle
			{
				get { return Infragistics.Win.UltraWinTabs.ScrollArrowStyle.Default; }
			}

			public UIElementButtonStyle ScrollButtonStyle
			{
				get { return UIElementButtonStyle.Default; }
			}

			public Infragistics.Win.UltraWinTabs.ScrollButtonTypes ScrollButtonTypes
			{
				get { return Infragistics.Win.UltraWinTabs.ScrollButtonTypes.None; }
			}

			public Infragistics.Win.UltraWinTabs.TabScrollButtons ScrollButtons
			{
				get { return Infragistics.Win.UltraWinTabs.TabScrollButtons.None; }
			}

			public int ScrollTrackExtent
			{
				get { return 0; }
			}

			public bool ShowButtonSeparators
			{
				get { return false; }
			}

			public bool ShowCloseButton
			{
				get { return false; }
			}

			public bool ShowFocus
			{
				get { return false; }
			}

			public bool ShowToolTips
			{
				get { return this.ribbon.ToolbarsManager.ToolTipDisplayStyle != ToolTipDisplayStyle.None; }
			}

			public Infragistics.Win.UltraWinTabs.TabStyle Style
			{
				get { return this.ribbon.Metrics.TabStyle; }
			}

			public UIElementButtonStyle TabButtonStyle
			{
				get { return this.ribbon.Metrics.DialogBoxLauncherStyle; }
			}

			public Infragistics.Win.UltraWinTabs.TabLayoutStyle TabLayoutStyle
			{
				get { return Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowAutoSize; }
			}

			public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation
			{
				get { return Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft; }
			}

			public Size TabPadding
			{
				// One pixel of vertical padding and none horizontally around each tab's content.
				get { return new Size(0, 1); }
			}

			public Size TabSize
			{
				get { return Size.Empty; }
			}

			public System.Collections.IList Tabs
			{
				// Only visible tabs are given to the tab engine, so hidden tabs take no space and
				// get no element.
				get { return this.ribbon.Tabs.VisibleTabs;  }
			}

			public int TabsPerRow
			{
				get { return 3; }
			}

			public Infragistics.Win.UltraWinTabs.TextOrientation TextOrientation
			{
				get { return Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal; }
			}

			public int VisibleTabsCount
			{
				get { return this.ribbon.Tabs.VisibleTabsCount; }
			}

			#endregion ITabProvider Members
		}

        #endregion // RibbonTabProvider

        #region RibbonMetrics
		
		internal partial class RibbonMetrics
		{
			#region Member Variables

			/// <summary>
			/// Back reference used to read the toolbars manager, container and other ribbon values
			/// during calculation.
			/// </summary>
			private Ribbon ribbon;

			/// <summary>
			/// Shared size of the application menu button, used by MinimumCaptionAreaWidth below.
			/// </summary>
			internal static readonly Size ApplicationMenuButtonSize;

			/// <summary>
			/// Cached values start at -1, Size.Empty or a Default enum value, and each getter
			/// computes the value when it still holds that marker, so writing the marker back
			/// forces a recalculation on the next read.
			/// </summary>
			private int tabItemAreaHorizontalInsetExpanded = -1;

			private Size advancedButtonSize = Size.Empty;
			private UIElementButtonStyle advancedButtonStyle = UIElementButtonStyle.Default;
			private int tabPageVerticalOverlap = -1;
			private int groupToolAreaHeight = -1;
			private int captionAreaHeight = -1;
			private int tabPageHeight = -1;
			private Size maxAvailableTabAreaSize = Size.Empty;
			private int minAvailableTabAreaWidth = -1;
			private int defaultGroupCaptionHeight = -1;
			private int smallGroupToolHeight = -1;
			private int largeGroupToolHeight = -1;
			private int minimumTabItemExtent = -1;
			private TabStyle tabStyle = TabStyle.Default;
			private UIElementBorderStyle tabPageBorderStyle = UIElementBorderStyle.Default;
			private int minTabWidth = -1;
			private UIElementButtonStyle formCaptionButtonStyle = UIElementButtonStyle.Default;
			private int minimumCaptionAreaWidth = -1;
			private int defaultGroupCaptionHeightWithBorders = -1;
			private UIElementButtonStyle collapsedRibbonGroupButtonStyle = UIElementButtonStyle.Default;
			/// <summary>
			/// Parsed forms of the active and inactive caption text, kept so the formatted caption
			/// does not have to be parsed on every use.
			/// </summary>
			private FormattedLinkLabel.ParsedFormattedTextValue parsedCaption = null;
			private FormattedLinkLabel.ParsedFormattedTextValue parsedCaptionInactive = null;
			private DefaultableBoolean hideRibbonArea = DefaultableBoolean.Default;
			private UIElementBorderStyle qatBottomAreaBorder = UIElementBorderStyle.Default;
			private int qatHeightForAllTools = -1;
			private int qatWidthActual = -1;
			private int qatWidthPreferred = -1;
			private int qatBottomAreaHeight = -1;
			private int qatBottomToolWidthAvailable = -1;
			private int qatTopAreaToolWidthAvailable = -1;
			private DefaultableBoolean showContextualTabGroupCaptions = DefaultableBoolean.Default;
			private bool shouldAdjustQatToolbarWidth = true;
			private int qatCustomizeButtonWidth = -1;
            
			/// <summary>
			/// Starts at the default pager button extent of 12 rather than a marker value.
			/// </summary>
			private int pagerButtonExtent = RibbonMetrics.DefaultPagerButtonExtent;

			private Font captionFont = null;
			
			/// <summary>
			/// Set while CaptionAreaHeight is being calculated so that code reached from
			/// CalculateCaptionAreaHeight can tell a calculation is in progress.
			/// </summary>
			private bool isCalculatingCaptionHeight = false;
			/// <summary>
			/// Starts at int.MinValue so any real layout version differs from it.
			/// </summary>
			private int toolsLayoutVersion = int.MinValue;
			/// <summary>
			/// Minimum width of tab left visible between the two pager buttons, used by
			/// MinAvailableTabAreaWidth.
			/// </summary>
			private const int MinVisibleTabWidth = 20;

			#endregion Member Variables

			#region Contants

			/// <summary>
			/// Fixed pixel paddings, spacings and overlaps used when laying out the caption area,
			/// the tab item area, the quick access toolbar and the caption buttons.
			/// </summary>
			internal const int CaptionAreaPaddingTop			= 4;
			internal const int ApplicationMenuButtonBottomPadding = 4;
			internal const int ContextualTabCaptionBorderOverlap	= 1;
			internal const int CaptionAreaPaddingBottom			= 2;
			internal const int TabItemAreaPaddingTop			= 1;
			internal const int PreQatBottomAreaSpacing			= 1;
			private const int MinimumCaptionWidth				= 5;

			internal const int QatCurveWidthExtent				= 12;

			internal const int QatSpaceAfterMenuCircle			= 5;
			internal const int QatRightRegionWidth				= 9;    
			internal const int QatLeftEdgePadding				= 2;
			internal const int QatCaptionAreaOverlap			= 0;
			internal const int QatTopEdgePadding				= 2;
			internal const int QatBottomEdgePadding				= 1;
			internal const int QatTopPreCustomizeToolSpace		= 1;
			internal const int QatTopPostCustomizeToolSpace		= 2;

			internal const int ThemedButtonSpacing				= 2;
			internal const int UnthemedSpaceBeforeCloseButton	= 2;

			internal const int TabAreaShadowHeight				= 1;
			internal const int TabAreaInsetHorizontal			= 1;

			/// <summary>
			/// The pager button extent has a default of 12 and a lower limit of 10.
			/// </summary>
			private const int MinimumPagerButtonExtent			= 10;
			private const int DefaultPagerButtonExtent			= 12;
			

			#endregion // Contants

			#region Properties

			#region DialogBoxLauncherSize

			internal Size DialogBoxLauncherSize
			{
				get
				{
					// We should cache this value, since getting the glyph for the button can be very slow.
					if ( this.advancedButtonSize.IsEmpty )
					{
						Image img = this.ribbon.ToolbarsManager.GetDialogBoxLauncherGlyph();

						// Example: a 16x16 glyph becomes 20x20 after the 4-pixel padding, and with
						// border widths of 1 on each side it ends as 22x22.
						this.advancedButtonSize = img.Size;

						this.advancedButtonSize.Width += 4;
						this.advancedButtonSize.Height += 4;

						// Border widths are taken from the resolved launcher button style in its
						// normal state on all four sides, so they follow the current toolbar
						// style.
						UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(
							this.DialogBoxLauncherStyle,
							UIElementButtonState.Normal,
							Border3DSide.All, null, true );

						this.advancedButtonSize.Width += borderWidths.Left + borderWidths.Right;
						this.advancedButtonSize.Height += borderWidths.Bottom + borderWidths.Top;
					}

					return this.advancedButtonSize;
				}
			}

			#endregion // DialogBoxLauncherSize

			#region DialogBoxLauncherStyle
        
			internal UIElementButtonStyle DialogBoxLauncherStyle
			{
				get
				{
					// We should cache this value.
					if ( this.advancedButtonStyle == UIElementButtonStyle.Default )
						switch ( this.ribbon.ToolbarsManager.StyleResolved )
						{
							case ToolbarStyle.Office2000:
								this.advancedButtonStyle = UIElementButtonStyle.PopupBorderless;
								break;
							case ToolbarStyle.Office2003:
								this.advancedButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
								break;
							case ToolbarStyle.OfficeXP:
								this.advancedButtonStyle = UIElementButtonStyle.OfficeXPToolbarButton;
								break;
							case ToolbarStyle.VisualStudio2005:
								this.advancedButtonStyle = UIElementButtonStyle.VisualStudio2005Button;
								break;
							case ToolbarStyle.Office2007:
								this.advancedButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
								break;
						}
        
					return this.advancedButtonStyle;
				}
			}

			#endregion // DialogBoxLauncherStyle

			#region GroupToolAreaHeight

			internal int GroupToolAreaHeight
			{
				get
				{
					if ( this.groupToolAreaHeight < 0 )
						this.groupToolAreaHeight = Math.Max( this.LargeGroupToolHeight, this.SmallGroupToolHeight * 3 );

					return this.groupToolAreaHeight;
				}
			}

			#endregion // GroupToolAreaHeight

			#region CaptionAreaHeight

			internal int CaptionAreaHeight
			{
				get
				{
					// The previous flag value is restored afterwards rather than set to false, so
					// a nested read during an outer calculation still sees the flag as set.
					if ( this.captionAreaHeight < 0 )
					{
						// This would result in infinite recursion, since CalculateCaptionAreaHeight depends on this value
						bool oldValue = this.isCalculatingCaptionHeight;
                        
						// Set this value so it calculates the value without the border or else infinite recursion would occur
						this.isCalculatingCaptionHeight = true;

						this.captionAreaHeight = this.CalculateCaptionAreaHeight();

						this.isCalculatingCaptionHeight = oldValue;
					}

					return this.captionAreaHeight;
				}
			}

			#endregion // CaptionAreaHeight
            
			#region MaxAvailableTabAreaSize

			internal Size MaxAvailableTabAreaSize
			{
				get
				{
					// The raw size is cached before clamping. If there is no ribbon container the
					// cached size stays empty, so it is computed again on the next read.
					if ( this.maxAvailableTabAreaSize.IsEmpty )
					{
						Size size = Size.Empty;
						Control ribbonContainer = this.ribbon.RibbonContainer;

						if ( ribbonContainer != null )
						{
							// Width is the container extent less the tab item element's left and
							// right insets; height is the client height of the dock-within
							// container, and stays 0 when there is no manager or container.
							size.Width = this.ribbon.RibbonContainerExtent;
							size.Width -= this.ribbon.TabItemElementHorizontalInsetLeft;
							size.Width -= this.ribbon.TabItemElementHorizontalInsetRight;

							UltraToolbarsManager manager = this.ribbon.ToolbarsManager;

							if (null != manager)
							{
								// get the control that is being used for the tabsrip
								Control dockWithin = manager.DockWithinContainer;

								if ( dockWithin != null )
									size.Height = dockWithin.ClientSize.Height;
							}
						}
                        
						this.maxAvailableTabAreaSize = size;
					}

					Size result = this.maxAvailableTabAreaSize;

					// Only the returned copy is clamped up to MinimumTabItemExtent, so the tab
					// engine is never told the area is narrower than one tab item; the cached
					// value is unchanged.
					if ( result.Width < this.MinimumTabItemExtent )
						result.Width = this.MinimumTabItemExtent;

					return result;
				}
			}

			#endregion // MaxAvailableTabAreaSize

			#region MinAvailableTabAreaWidth
			internal int MinAvailableTabAreaWidth
			{
				get
				{
					if ( this.minAvailableTabAreaWidth < 0 )
					{
						// Room for a pager button at each end plus a minimum visible slice of tab;
						// with a resolved extent of 12 this gives 2 * 12 + 20 = 44.
						this.minAvailableTabAreaWidth = 2 * this.PagerButtonExtentResolved + RibbonMetrics.MinVisibleTabWidth;
					}

					return this.minAvailableTabAreaWidth;
				}
			}

			#endregion // MinAvailableTabAreaWidth

			#region DefaultGroupCaptionHeight

			internal int DefaultGroupCaptionHeight
			{
				get
				{
					if ( this.defaultGroupCaptionHeight < 0 )
						this.defaultGroupCaptionHeight = this.ribbon.CalculateGroupCaptionSize( null ).Height;

					return this.defaultGroupCaptionHeight;
				}
			}

			#endregion // DefaultGroupCaptionHeight

			#region DefaultGroupCaptionHeightWithBorders

			internal int DefaultGroupCaptionHeightWithBorders
			{
				get
				{
					if ( this.defaultGroupCaptionHeightWithBorders < 0 )
						this.defaultGroupCaptionHeightWithBorders = this.DefaultGroupCaptionHeight + this.ribbon.GetGroupBorderWidths().Bottom;

					return this.defaultGroupCaptionHeightWithBorders;
				}
			}

			#endregion // DefaultGroupCaptionHeightWithBorders

			#region LargeGroupToolHeight

			internal int LargeGroupToolHeight
			{
				get
				{
					if ( this.largeGroupToolHeight < 0 )
						this.largeGroupToolHeight = this.CalculateGroupToolHeight( true );

					return this.largeGroupToolHeight;
				}
			}

			#endregion // LargeGroupToolHeight

			#region FormCaptionButtonStyle

			internal UIElementButtonStyle FormCaptionButtonStyle
			{
				get
				{
					// Cache this value
					if ( this.formCaptionButtonStyle == UIElementButtonStyle.Default )
					{
						// Reads the field directly so a ribbon with no manager still gets a style;
						// without a manager the Office2007 ribbon button is used.
						UltraToolbarsManager manager = this.ribbon.toolbarsManager;
						if (null == manager)
						{
							formCaptionButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
						}
						else
						{
							switch ( manager.StyleResolved )
							{
								case ToolbarStyle.Office2007:
									// High contrast mode swaps the Office2007 caption buttons for
									// standard XP command buttons; every other style uses a plain
									// Button.
									formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.WindowsXPCommandButton : UIElementButtonStyle.Office2007RibbonButton;
									break;
								case ToolbarStyle.Office2000:
								case ToolbarStyle.Office2003:
								case ToolbarStyle.VisualStudio2005:
								case ToolbarStyle.OfficeXP:
									formCaptionButtonStyle = UIElementButtonStyle.Button;
									break;
								default :
									formCaptionButtonStyle = UIElementButtonStyle.Button;
									break;
							}
						}
					}
                    
					return this.formCaptionButtonStyle;
				}
			}

			#endregion // FormCaptionButtonStyle

			#region MinimumCaptionAreaWidth
						
			internal int MinimumCaptionAreaWidth
			{
				get
				{
					if ( this.minimumCaptionAreaWidth < 0 )
					{
						int value = 0;

						// The left part of the caption holds the application menu button if
						// visible, otherwise the system menu icon if it is shown in the caption,
						// otherwise nothing; the caption button widths and the 5-pixel minimum
						// caption width are added after it.
						if ( this.ribbon.IsApplicationMenuVisible )
							value += Ribbon.RibbonMetrics.ApplicationMenuButtonSize.Width;
						else if ( this.ribbon.IsSystemMenuVisibleInCaption( false ) )
							value += RibbonMetrics.SystemMenuIconSize.Width;

						value += this.GetCaptionButtonsSize( false ).Width;
						value += MinimumCaptionWidth;

						this.minimumCaptionAreaWidth = value;
					}

					return this.minimumCaptionAreaWidth;
				}
			}

			#endregion // MinimumCaptionAreaWidth

			#region CollapsedRibbonGroupButtonStyle

			internal UIElementButtonStyle CollapsedRibbonGroupButtonStyle
			{
				get
				{
					// Collapsed group buttons use the same style as the dialog box launcher and
					// get its value on first read.
					if ( this.collapsedRibbonGroupButtonStyle == UIElementButtonStyle.Default )
						this.collapsedRibbonGroupButtonStyle = this.DialogBoxLauncherStyle;

					return this.collapsedRibbonGroupButtonStyle;
				}
			}

			#endregion // CollapsedRibbonGroupButtonStyle

			#region CaptionFont

			internal Font CaptionFont
			{
				get
				{
					// The system caption font is fetched once and then reused until the field is
					// cleared.
					if ( null == this.captionFont )
						this.captionFont = NativeWindowMethods.GetCaptionFont();

					return this.captionFont;
				}
			}

			#endregion // CaptionFont

			#endregion // Properties

			#region Constructor

			internal RibbonMetrics( Ribbon ribbon )
			{
				this.ribbon = ribbon;

				try
				{
					// The handler keeps these metrics in step with system preference changes.
					// Subscribing can throw a SecurityException in partial trust, in which case
					// the metrics still work but are not refreshed by that event.
					Microsoft.Win32.SystemEvents.UserPreferenceChanged += this.SystemEvents_UserPreferenceChanged;
				}
				catch ( System.Security.SecurityException )
				{
					// ignore exception when not in full trust mode
				}
			}

			#endregion // Constructor
		}

        #endregion // RibbonMetrics
    }
}
