/*
 * Private helpers of the partial Ribbon class that scroll group items and tab items into view by
 * moving pager elements, build QAT and tab item toolbar navigation items, resolve the tab font,
 * pass change flags to the tab manager, merge an MDI child ribbon's tabs and contextual tab groups
 * into parent items with synthetic keys, and handle the tab manager's selection, move and scroll
 * events. InitializeTabManagerSelectedTab sets the suppressTabManagerSelectEvents and
 * allowMinimizeRibbonDropDown fields for the span of one SelectedTabItem assignment, and
 * OnSelectedTabItemChanging and OnSelectedTabItemChanged read them during that assignment. Merging
 * runs in three steps: find or create a parent for each child tab, disconnect merge items that
 * point at managers other than the active MDI child manager, then sort the tabs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class Ribbon
	{
		#region BringIntoView

		/// <summary>
		/// Scrolls the specified group item into view, selecting the owning tab if necessary.
		/// </summary>
		private void BringIntoView(UIElement itemElement, RibbonLayoutItemBase layoutItem, RibbonGroup group, ToolBase tool)
		{
			// Only the selected tab's groups are laid out in the group area, so a tab that is not
			// selected starts from scroll position zero.
			bool isSelectedTab = group.Tab == this.SelectedTab;
			int currentPosition = isSelectedTab ? this.CurrentGroupAreaScrollPosition : 0;

			// The tab layout is verified first so that the positions read below match the current
			// layout.
			this.Metrics.VerifyTabLayout(group.Tab, false);

			// With no element but a tool, the layout item is looked up instead. A collapsed group
			// keeps its tools in the group menu agent's layout, and its item positions are
			// calculated before the lookup so that LastPosition is current.
			if (itemElement == null && tool != null)
			{
				RibbonGroupLayoutItem groupLayout = group.Layout.IsCollapsed ? group.GroupMenuAgent.GroupLayout : group.Layout;
				groupLayout.CalculateItemPositions();
				layoutItem = groupLayout.FindToolLayoutItem(tool);
			}

			// The pager element is moved only when the tab is already selected; otherwise the
			// overload only computes the new position.
			int newPosition = this.BringIntoView(itemElement, layoutItem, typeof(RibbonGroupAreaUIElement), null, currentPosition, isSelectedTab);

			// The position is stored on the tab, so the tab keeps it when it is selected below.
			group.Tab.ScrollPosition = newPosition;

			// A group hosted by a popup tool does not switch the selected tab.
			if (group.Tab != this.SelectedTab && group.OwningPopupTool == null)
				this.SelectedTab = group.Tab;

			if (group.Tab == this.SelectedTab)
			{
				// A minimized ribbon shows the tab page only in its drop down, so the drop down is
				// opened to show the group.
				if (this.IsMinimized && !this.IsTabPopupOpen)
					this.DropDown();

				// A collapsed group shows its tools only in its own drop down, so that drop down
				// is opened and the method stops there.
				if (this.IsTabPageInView && group.Layout.IsCollapsed && tool != null)
				{
					group.DropDown();
					return;
				}
			}
			else
			{
				// The tab stayed unselected, so the position stored above is reset to zero.
				group.Tab.ScrollPosition = 0;
			}
		}

		/// <summary>
		/// Adjusts the pager position so that the specified item is in view and returns the new pager position.
		/// </summary>
		private int BringIntoView(UIElement itemElement, RibbonLayoutItemBase layoutItem, Type contentElementType, object contentElementContext, int currentPagerPosition, bool updatePagerElement)
		{
			// The offset is the number of pixels the pager must move: positive scrolls toward the
			// right, negative toward the left.
			int offset = 0;

			if (itemElement != null)
			{
				Rectangle rect = itemElement.Rect;
				Rectangle clipRect = itemElement.ClipRect;

				// the element is fully in view
				if (clipRect.Width == rect.Width)
					return currentPagerPosition;

				// If the clip rectangle starts where the element starts, the element is cut off on
				// the right and the offset is that overhang. Otherwise it is cut off on the left
				// and the offset is negative. Example: rect X=100 with Right=180 and clip
				// Right=150 gives an offset of 30.
				if (clipRect.X == rect.X)
					offset = rect.Right - clipRect.Right;
				else
					offset = rect.Left - clipRect.Left;
			}

			// The scrolling pager is the ancestor of the content element that matches the given
			// type and context.
			UIElement contentElement = this.ToolbarsManager.GetUIElement(contentElementType, contentElementContext);

			if (contentElement != null)
			{
				// Child elements are verified first so that the pager and item rectangles read
				// below are current.
				contentElement.VerifyChildElements();

				RibbonPagerAreaUIElement pagerElement = contentElement.GetAncestor(typeof(RibbonPagerAreaUIElement)) as RibbonPagerAreaUIElement;

				if (pagerElement != null)
				{
					// With no item element the offset is still zero, so it is derived from the
					// layout item's LastPosition against the pager rectangle, plus one pager
					// button extent so that the item clears the button. Example: pager Left=10,
					// item Left=0 and extent 12 give 0-10-12 = -22.
					if (offset == 0)
					{
						Rectangle lastPosition = layoutItem.LastPosition;

						if (lastPosition.Left < pagerElement.Rect.Left)
							offset = lastPosition.Left - pagerElement.Rect.Left + -this.Metrics.PagerButtonExtentResolved;
						else
							offset = lastPosition.Right - pagerElement.Rect.Right + this.Metrics.PagerButtonExtentResolved;
					}

					if (offset != 0)
					{
						// When scrolling starts from position zero, one pager button extent is
						// added before the offset.
						if (currentPagerPosition == 0)
							currentPagerPosition += this.Metrics.PagerButtonExtentResolved;

						currentPagerPosition += offset;

						if (updatePagerElement)
						{
							// Dirtying and then verifying the children repositions them at once
							// for the new pager position.
							pagerElement.Position = currentPagerPosition;
							pagerElement.DirtyChildElements();
							pagerElement.VerifyChildElements();
						}
					}
				}
			}

			return currentPagerPosition;
		}

		/// <summary>
		/// Scrolls the specified tab item into view.
		/// </summary>
		private void BringIntoView(RibbonTab tab, bool canThrowExceptions)
		{
			// Scrolls only; the tab is neither selected nor dropped down.
			this.BringIntoView(tab, canThrowExceptions, false);
		}

		/// <summary>
		/// Scrolls the specified tab item into view and optionally selects it and drops down the minimized ribbon.
		/// </summary>
		private void BringIntoView(RibbonTab tab, bool canThrowExceptions, bool selectTabAndDropDown)
		{
			// Checks run in order: null tab, tab of another ribbon, hidden tab, hidden ribbon. The
			// first failure wins. It is thrown only when canThrowExceptions is true; otherwise the
			// method returns without doing anything.
			Exception exception = null;

			if (tab == null)
				exception = new ArgumentNullException("tab");
			else if (tab.Ribbon != this)
				exception = new ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_SpecifiedItemDoesNotBelongToRibbon"));
			else if (!tab.VisibleResolved)
				exception = new ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_SpecifiedTabIsHidden"));
			else if (!this.VisibleResolved)
				exception = new InvalidOperationException(Infragistics.Shared.SR.GetString("Ribbon_MustBeVisible"));

			if (exception != null)
			{
				if (canThrowExceptions)
					throw exception;

				return;
			}

			UIElement tabElement = this.TabManager.GetUIElement(tab);
			int offset = 0;
			bool needsScroll = true;

			// A null tab element leaves needsScroll true and the offset zero, so the tab's
			// position is computed from the tab widths below.
			if (tabElement != null)
			{
				Rectangle rect = tabElement.Rect;
				Rectangle clipRect = tabElement.ClipRect;

				if (clipRect.Width != rect.Width)
				{
					if (clipRect.X == rect.X)
						offset = rect.Right - clipRect.Right;
					else
						offset = rect.Left - clipRect.Left;
				}
				else
				{
					needsScroll = false;
				}
			}

			if (needsScroll)
			{
				RibbonTabItemAreaUIElement tabItemArea = this.GetRibbonElement(typeof(RibbonTabItemAreaUIElement)) as RibbonTabItemAreaUIElement;

				if (tabItemArea != null)
				{
					tabItemArea.VerifyChildElements();

					RibbonPagerAreaUIElement pagerElement = tabItemArea.GetAncestor(typeof(RibbonPagerAreaUIElement)) as RibbonPagerAreaUIElement;

					if (pagerElement != null)
					{
						// A clipped tab element moves the pager by its overhang, in the same way
						// as the group item overload.
						if (offset != 0)
						{
							if (pagerElement.Position == 0)
								pagerElement.Position += this.Metrics.PagerButtonExtentResolved;

							pagerElement.Position += offset;
						}
						else
						{
							// The tab's left offset is the sum of the widths of the
							// resolved-visible tabs before it, plus the inter-tab spacing after
							// each one. Example: widths 60 and 70 with spacing 2 give 134.
							int tabOffset = 0;
							IList visibleTabs = this.Tabs.VisibleTabs;
							int interTabSpacing = this.TabManager.InterTabSpacingResolved;

							for (int i = 0; i < visibleTabs.Count; i++)
							{
								RibbonTab visibleTab = (RibbonTab)visibleTabs[i];

								if (visibleTab.VisibleResolved)
								{
									if (visibleTab == tab)
										break;

									tabOffset += this.TabManager.GetTabItemSize(visibleTab).Width;
									tabOffset += interTabSpacing;
								}
							}

							// A tab that starts left of the current position is scrolled to the
							// left edge. Otherwise its right edge is lined up with the pager,
							// allowing for two button extents. Example: 134 - 200 (pager width) +
							// 80 (tab width) + 24 = 38.
							if (tabOffset < pagerElement.Position)
								pagerElement.Position = tabOffset;
							else
								pagerElement.Position = tabOffset - pagerElement.Rect.Width + this.TabManager.GetTabItemSize(tab).Width + this.Metrics.PagerButtonExtentResolved * 2;
						}

						pagerElement.DirtyChildElements();
						pagerElement.VerifyChildElements();
					}
				}
			}

			// Setting SelectedTab can leave the selection unchanged, so the ribbon drops down only
			// if the tab really is selected afterward.
			if (selectTabAndDropDown)
			{
				if (tab != this.SelectedTab)
					this.SelectedTab = tab;

				if (this.IsMinimized && tab == this.SelectedTab)
					this.DropDown();
			}
		}
		#endregion //BringIntoView

		#region CreateAppearancesManager

		/// <summary>
		/// Builds the appearances manager from AppearanceManagerPropIds and hooks its sub-object
		/// change handler. It shares the toolbars manager's Appearances collection only when a
		/// manager is attached.
		/// </summary>
		private void CreateAppearancesManager()
		{
			Enum[] propIds = AppearanceManagerPropIds;
			this.appearances = new AppearancesManager(propIds);
			this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.toolbarsManager != null)
				this.appearances.Appearances = this.toolbarsManager.Appearances;
		}
		#endregion //CreateAppearancesManager

		#region CreateQatItem

		/// <summary>
		/// Returns a QatTool item for the next tool (first=true) or the previous tool from
		/// startingTool. It returns null when the QAT is in neither allowed position or when no
		/// such tool exists.
		/// </summary>
		private RibbonItem CreateQatItem(bool first, ToolBase startingTool, bool canBeOnTop, bool canBeOnBottom)
		{
			if ((canBeOnTop && this.IsQatAboveRibbon) || (canBeOnBottom && this.IsQatBelowRibbon))
			{
				ToolBase tool = first
					? this.QuickAccessToolbar.GetNextTool(startingTool, true, true)
					: this.QuickAccessToolbar.GetPreviousTool(startingTool, true, true);

				if (tool != null)
					return new RibbonItem(RibbonItemType.QatTool, tool);
			}

			return null;
		}
		#endregion //CreateQatItem

		#region CreateTabItemToolbarItem

		/// <summary>
		/// Works like CreateQatItem for the tab item toolbar, and returns null while that toolbar
		/// is not visible.
		/// </summary>
		private RibbonItem CreateTabItemToolbarItem(bool first, ToolBase startingTool)
		{
			if (this.IsTabItemToolbarVisible)
			{
				ToolBase tool = first
					? this.TabItemToolbar.GetNextTool(startingTool, true, true)
					: this.TabItemToolbar.GetPreviousTool(startingTool, true, true);

				if (tool != null)
					return new RibbonItem(RibbonItemType.TabItemToolbarTool, tool);
			}

			return null;
		}
		#endregion //CreateTabItemToolbarItem

		#region CreateTabMetricsFont

		/// <summary>
		/// Creates the largest font used by the tab items in any of their states.
		/// </summary>
		private Font CreateTabMetricsFont()
		{
			// The base font comes from the DockWithinContainer control and falls back to
			// Control.DefaultFont when there is no manager or no container.
			UltraToolbarsManager manager = this.ToolbarsManager;
			Font baseFont = manager != null && manager.DockWithinContainer != null
				? manager.DockWithinContainer.Font
				: Control.DefaultFont;

			RibbonTabSettings tabSettings = this.HasTabSettings ? this.TabSettings : null;
			UIRole role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabItem);
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			// The font is resolved for all four tab states: hot+selected, hot, selected and
			// normal. The largest resulting font is used, so the metrics cover every state.
			AppearanceData[] fontAppearances = new AppearanceData[4];
			fontAppearances[0] = RibbonTab.ResolveTabFontAppearance(TabState.Hot | TabState.Selected, tabSettings, role, order);
			fontAppearances[1] = RibbonTab.ResolveTabFontAppearance(TabState.Hot, tabSettings, role, order);
			fontAppearances[2] = RibbonTab.ResolveTabFontAppearance(TabState.Selected, tabSettings, role, order);
			fontAppearances[3] = RibbonTab.ResolveTabFontAppearance(TabState.Normal, tabSettings, role, order);

			return Infragistics.Win.Utilities.CreateLargestFont(fontAppearances, baseFont);
		}
		#endregion //CreateTabMetricsFont

		#region DirtyTabManager

		internal void DirtyTabManager(TabManagerChangeType changeType)
		{
			// The tabManager field is checked instead of the property, so a tab manager that does
			// not exist yet is not created just to be dirtied.
			if (this.tabManager == null)
				return;

			if (changeType == TabManagerChangeType.None)
				return;

			// Example: Font|Invalidate calls DirtyFont, then Dirty(true, false, false), then marks
			// the ribbon metrics with TabFontChanged.
			if ((changeType & TabManagerChangeType.Font) != 0)
				this.TabManager.DirtyFont();

			bool invalidate = (changeType & TabManagerChangeType.Invalidate) != 0;
			bool collection = (changeType & TabManagerChangeType.Collection) != 0;
			bool allMetrics = (changeType & TabManagerChangeType.AllMetrics) != 0;

			if (invalidate || collection || allMetrics)
				this.TabManager.Dirty(invalidate, collection, allMetrics);

			if ((changeType & TabManagerChangeType.Font) != 0)
				this.Metrics.Dirty(RibbonMetricsFlags.TabFontChanged);
		}
		#endregion //DirtyTabManager

		#region DirtyTabItem

		internal void DirtyTabItem(RibbonTab tab, bool invalidate, bool textChanged, bool imageChanged)
		{
			// Invalidation is dropped while there is no manager or the manager is updating. Text
			// and image changes are still passed on.
			if (this.toolbarsManager == null || this.toolbarsManager.IsUpdating)
				invalidate = false;

			this.TabManager.DirtyTabItem(tab, invalidate, textChanged, imageChanged);
		}
		#endregion //DirtyTabItem

		#region DirtyVisibleTabs

		private void DirtyVisibleTabs()
		{
			this.Tabs.DirtyVisibleTabs();
		}
		#endregion //DirtyVisibleTabs

		#region DisconnectMergedContextualTabGroups

		/// <summary>
		/// Only MDI merge contextual tab groups lose their underlying group; other groups are left
		/// alone.
		/// </summary>
		private void DisconnectMergedContextualTabGroups()
		{
			foreach (ContextualTabGroup tabGroup in this.ContextualTabGroups)
			{
				if (tabGroup.IsMdiMergeContextualTabGroup)
					tabGroup.InternalSetUnderlyingTabGroup(null);
			}
		}
		#endregion //DisconnectMergedContextualTabGroups

		#region DisconnectMergedTabs

		private void DisconnectMergedTabs()
		{
			foreach (RibbonTab tab in this.Tabs)
				tab.DisconnectMergedGroups();
		}
		#endregion //DisconnectMergedTabs

		#region GetIntersectingQatTool

		/// <summary>
		/// Hit testing uses the horizontal center of rect, not the whole rectangle.
		/// </summary>
		private ToolBase GetIntersectingQatTool(Rectangle rect, bool returnLastToolIfNoIntersection)
		{
			Rectangle qatRect;
			UltraToolbarBase.ToolbarToolRow[] rows = this.GetQatRows(out qatRect);
			int center = rect.Left + rect.Width / 2;
			ToolBase tool = null;

			// Past the QAT's right edge, only the quick customize button can match. It is placed
			// 9+1 pixels right of the QAT and is QatCustomizeButtonWidth wide.
			if (this.IsQatAboveRibbon && center >= qatRect.Right)
			{
				Rectangle customizeRect = qatRect;
				customizeRect.X = qatRect.Right;
				customizeRect.X += 9;
				customizeRect.X += 1;
				customizeRect.Width = this.Metrics.QatCustomizeButtonWidth;

				if ((customizeRect.X <= center && customizeRect.Right >= center) ||
					RibbonContainerLayoutItem.RectangleIntersectsWith(rect, customizeRect, System.Windows.Forms.Orientation.Horizontal))
				{
					tool = this.QuickAccessToolbar.QuickCustomizeTool;
				}
			}
			else if (rows != null && rows.Length > 0)
			{
				// The center is made relative to the QAT, and only the first tool row is searched.
				center -= qatRect.Left;
				tool = rows[0].GetToolAtOffset(center, true);
			}

			// With no hit, the result falls back to the tool that GetPreviousTool returns for a
			// null start.
			if (returnLastToolIfNoIntersection && tool == null)
				tool = this.QuickAccessToolbar.GetPreviousTool(null, true, true);

			return tool;
		}
		#endregion //GetIntersectingQatTool

		#region GetMergedParentTabGroupKey

		/// <summary>
		/// The synthetic key depends only on the child group's lowercase key, so later merges find
		/// the same parent group with IndexOf.
		/// </summary>
		private static string GetMergedParentTabGroupKey(ContextualTabGroup childTabGroup)
		{
			return "_mdichild.merge.contextualtabgroup.key_" + ((IKeyedSubObjectEx)childTabGroup).KeyLowercaseInterned;
		}
		#endregion //GetMergedParentTabGroupKey

		#region GetMergedParentTabKey

		/// <summary>
		/// The contextual group key is part of the key, so tabs with the same key in different
		/// groups get different parents. A null group adds nothing. Example: group "g" and tab "t"
		/// give a key ending in "_g_t".
		/// </summary>
		private static string GetMergedParentTabKey(RibbonTab childTab)
		{
			ContextualTabGroup tabGroup = childTab.ContextualTabGroup;
			string groupKey = tabGroup == null ? null : ((IKeyedSubObjectEx)tabGroup).KeyLowercaseInterned;

			return "_mdichild.merge.ribbontab.key_" + groupKey + "_" + ((IKeyedSubObjectEx)childTab).KeyLowercaseInterned;
		}
		#endregion //GetMergedParentTabKey

		#region GetParentTabGroupToMergeWith

		/// <summary>
		/// Returns null for a tab that is not contextual. Otherwise it reuses a parent group with
		/// the same key, then one with the synthetic merge key, and creates and adds a new merge
		/// group only when neither exists.
		/// </summary>
		private ContextualTabGroup GetParentTabGroupToMergeWith(ContextualTabGroup childTabGroup)
		{
			if (childTabGroup == null)
				return null;

			ContextualTabGroup parentTabGroup;
			int index = this.ContextualTabGroups.IndexOf(childTabGroup.Key);

			if (index >= 0)
			{
				parentTabGroup = this.ContextualTabGroups[index];
			}
			else
			{
				string mergedKey = GetMergedParentTabGroupKey(childTabGroup);
				index = this.ContextualTabGroups.IndexOf(mergedKey);

				if (index < 0)
				{
					parentTabGroup = new ContextualTabGroup(mergedKey, childTabGroup.Caption, true);
					parentTabGroup.InitializeMdiMergeTabGroupFromChild(childTabGroup);
					this.ContextualTabGroups.InternalAdd(parentTabGroup, true);
				}
				else
				{
					parentTabGroup = this.ContextualTabGroups[index];
				}
			}

			return parentTabGroup;
		}
		#endregion //GetParentTabGroupToMergeWith

		#region GetParentTabToMergeWith

		private RibbonTab GetParentTabToMergeWith(RibbonTab childTab)
		{
			int index;
			RibbonTab parentTab;

			// A parent tab with the same key is reused directly only when neither manager enforces
			// Office 2007 resolution and both tabs have equal contextual group keys (both null
			// counts as equal).
			if (!this.ToolbarsManager.EnforceOffice2007Resolution && !childTab.ToolbarsManager.EnforceOffice2007Resolution)
			{
				index = this.Tabs.IndexOf(childTab.Key);

				if (index >= 0)
				{
					parentTab = this.Tabs[index];

					ContextualTabGroup parentGroup = parentTab.ContextualTabGroup;
					ContextualTabGroup childGroup = childTab.ContextualTabGroup;
					string parentGroupKey = parentGroup == null ? null : ((IKeyedSubObjectEx)parentGroup).KeyLowercaseInterned;
					string childGroupKey = childGroup == null ? null : ((IKeyedSubObjectEx)childGroup).KeyLowercaseInterned;

					if (parentGroupKey == childGroupKey)
						return parentTab;
				}
			}

			ContextualTabGroup parentTabGroup = this.GetParentTabGroupToMergeWith(childTab.ContextualTabGroup);

			// A merge contextual tab group is pointed at the child's group so that it shows the
			// child's group while merged.
			if (parentTabGroup != null && parentTabGroup.IsMdiMergeContextualTabGroup)
				parentTabGroup.InternalSetUnderlyingTabGroup(childTab.ContextualTabGroup);

			string mergedKey = GetMergedParentTabKey(childTab);
			index = this.Tabs.IndexOf(mergedKey);

			if (index < 0)
			{
				parentTab = new RibbonTab(mergedKey, childTab.Caption, true);
				parentTab.InitializeMdiMergeTabFromChild(childTab);
				this.Tabs.InternalAdd(parentTab, true);

				// A newly created merge tab is also added to its merge parent group's tabs.
				if (parentTabGroup != null)
					parentTabGroup.Tabs.InternalAdd(parentTab, true);
			}
			else
			{
				parentTab = this.Tabs[index];
			}

			return parentTab;
		}
		#endregion //GetParentTabToMergeWith

		#region GetQatRows

		private UltraToolbarBase.ToolbarToolRow[] GetQatRows(out Rectangle qatRect)
		{
			// The QAT width is adjusted before its rectangle is calculated. The tool rows are then
			// laid out within that rectangle.
			this.Metrics.AdjustQatWidthIfNecessary();
			qatRect = this.Metrics.CalculateQatRect();

			return UltraToolbarBase.ToolAreaInformation.FromToolbar(this.QuickAccessToolbar, qatRect).ToolbarMetrics.GetToolRows();
		}
		#endregion //GetQatRows

		#region GetStartingTabOperation

		/// <summary>
		/// Maps an item type to the operation where tab navigation starts. The QAT operation
		/// depends on where the QAT is shown, and tab items and unlisted types start at the
		/// selected tab.
		/// </summary>
		private RibbonTabOperation GetStartingTabOperation(RibbonItemType type)
		{
			switch (type)
			{
				case RibbonItemType.ApplicationMenu:
				case RibbonItemType.SystemMenu:
					return RibbonTabOperation.FileOrSystemMenu;
				case RibbonItemType.QatTool:
					if (this.IsQatBelowRibbon)
						return RibbonTabOperation.BottomQatTool;

					return RibbonTabOperation.TopQatTool;
				case RibbonItemType.RibbonGroupDialogBoxLauncher:
					return RibbonTabOperation.DialogBoxLauncherInGroup;
				case RibbonItemType.RibbonGroupDropDownButton:
					return RibbonTabOperation.GroupOnSelectedTab;
				case RibbonItemType.RibbonTool:
					return RibbonTabOperation.RibbonGroupTool;
				case RibbonItemType.TabItemToolbarTool:
					return RibbonTabOperation.TabItemTool;
				case RibbonItemType.TabItem:
				default:
					return RibbonTabOperation.SelectedTab;
			}
		}
		#endregion //GetStartingTabOperation

		#region GetTabChangeType

		/// <summary>
		/// Determines how the tab manager is affected by a change of the specified property.
		/// </summary>
		private static TabManagerChangeType GetTabChangeType(PropertyIds property, PropChangeInfo propChangeInfo)
		{
			// Only the listed appearance properties affect the tab manager; every other property
			// returns None.
			switch (property)
			{
				case PropertyIds.Appearance:
				case PropertyIds.HotTrackAppearance:
				case PropertyIds.HotTrackSelectedAppearance:
				case PropertyIds.SelectedAppearance:
				case PropertyIds.HotTrackTabItemAppearance:
				case PropertyIds.SelectedTabItemAppearance:
				case PropertyIds.TabItemAppearance:
				case PropertyIds.ActiveTabItemAppearance:
					break;
				default:
					return TabManagerChangeType.None;
			}

			// A change with no trigger, or any font change, needs a full recalculation that
			// includes the font.
			if (propChangeInfo.Trigger == null || IsFontDataChange(propChangeInfo))
				return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate | TabManagerChangeType.Font;

			if (propChangeInfo != null && propChangeInfo.PropId is AppearancePropIds)
			{
				// Image, alignment and reset changes alter the layout and so need new metrics. Any
				// other appearance change only needs a repaint.
				switch ((AppearancePropIds)propChangeInfo.PropId)
				{
					case AppearancePropIds.Image:
					case AppearancePropIds.ImageHAlign:
					case AppearancePropIds.ImageVAlign:
					case AppearancePropIds.TextHAlign:
					case AppearancePropIds.TextVAlign:
					case AppearancePropIds.Reset:
						return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate;
				}
			}

			return TabManagerChangeType.Invalidate;
		}
		#endregion //GetTabChangeType

		#region HideUnusedMergedContextualTabGroups

		private void HideUnusedMergedContextualTabGroups()
		{
			foreach (ContextualTabGroup tabGroup in this.ContextualTabGroups)
			{
				// Merge groups whose underlying group belongs to a manager other than the active
				// MDI child manager are disconnected.
				if (tabGroup.IsMdiMergeContextualTabGroup &&
					tabGroup.UnderlyingContextualTabGroup != null &&
					tabGroup.UnderlyingContextualTabGroup.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
				{
					tabGroup.InternalSetUnderlyingTabGroup(null);
				}
			}
		}
		#endregion //HideUnusedMergedContextualTabGroups

		#region HideUnusedMergedTabs

		private void HideUnusedMergedTabs()
		{
			foreach (RibbonTab tab in this.Tabs)
			{
				// Merge tabs still showing a tab from a manager other than the active MDI child
				// manager are disconnected.
				if (tab.IsMdiMergeTab &&
					tab.UnderlyingTab != null &&
					tab.UnderlyingTab.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
				{
					tab.InternalSetUnderlyingTab(null);
				}
			}
		}
		#endregion //HideUnusedMergedTabs

		#region InitializeTabManagerSelectedTab

		internal void InitializeTabManagerSelectedTab(ITabItem tabToSelect, bool ignoreSelectedTabEvents)
		{
			// Uses the three-argument overload and allows the minimized ribbon to drop down.
			this.InitializeTabManagerSelectedTab(tabToSelect, ignoreSelectedTabEvents, true);
		}

		internal void InitializeTabManagerSelectedTab(ITabItem tabToSelect, bool ignoreSelectedTabEvents, bool allowMinimizeRibbonDropDown)
		{
			// Both flags are saved and restored in finally, so nested calls and exceptions leave
			// the earlier values in place. The event handlers read them while SelectedTabItem is
			// being set.
			bool oldAllowMinimizeRibbonDropDown = this.allowMinimizeRibbonDropDown;
			this.allowMinimizeRibbonDropDown = allowMinimizeRibbonDropDown;

			bool oldSuppressEvents = this.suppressTabManagerSelectEvents;
			this.suppressTabManagerSelectEvents = ignoreSelectedTabEvents;

			try
			{
				this.TabManager.SelectedTabItem = tabToSelect;
			}
			finally
			{
				this.suppressTabManagerSelectEvents = oldSuppressEvents;
				this.allowMinimizeRibbonDropDown = oldAllowMinimizeRibbonDropDown;
			}
		}
		#endregion //InitializeTabManagerSelectedTab

		#region IsFontDataChange

		/// <summary>
		/// While the source is an appearance, the trigger chain is followed recursively. A Reset
		/// counts as a font change.
		/// </summary>
		private static bool IsFontDataChange(PropChangeInfo propChangeInfo)
		{
			if (propChangeInfo == null)
				return false;

			if (propChangeInfo.PropId is FontDataPropIds)
				return true;

			if (propChangeInfo.Source is AppearanceBase && propChangeInfo.Trigger != null)
				return IsFontDataChange(propChangeInfo.Trigger);

			if (!(propChangeInfo.PropId is AppearancePropIds))
				return false;

			AppearancePropIds propId = (AppearancePropIds)propChangeInfo.PropId;

			return propId == AppearancePropIds.FontData || propId == AppearancePropIds.Reset;
		}
		#endregion //IsFontDataChange

		#region MergeMdiChildTabs

		private void MergeMdiChildTabs(Ribbon childRibbon)
		{
			if (childRibbon == null)
				return;

			// Only the ribbon of the active MDI child manager is merged.
			if (childRibbon.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
				return;

			foreach (RibbonTab childTab in childRibbon.Tabs)
			{
				RibbonTab parentTab = this.GetParentTabToMergeWith(childTab);
				parentTab.MergeMdiChildTab(childTab);
			}

			// Merge items that still point at other children are cleared after merging. The tabs
			// are sorted only when there are at least two.
			this.HideUnusedMergedTabs();
			this.HideUnusedMergedContextualTabGroups();

			if (this.Tabs.Count > 1)
				this.Tabs.Sort(new RibbonTabMergeOrderComparer());
		}
		#endregion //MergeMdiChildTabs

		#region OnGroupAreaScrollPositionChanged

		/// <summary>
		/// Each tab keeps its own group area scroll position.
		/// </summary>
		private void OnGroupAreaScrollPositionChanged(int newScrollPosition)
		{
			RibbonTab tab = this.SelectedTab;

			if (tab != null)
				tab.ScrollPosition = newScrollPosition;
		}
		#endregion //OnGroupAreaScrollPositionChanged

		#region OnSelectedTabItemChanged

		private void OnSelectedTabItemChanged(object sender, Infragistics.Win.UltraWinTabs.TabManager.SelectedTabItemChangedEventArgs e)
		{
			// While selection events are suppressed, no selection is applied and no event is
			// fired.
			if (this.suppressTabManagerSelectEvents)
				return;

			// This comparison is made before SetSelectedTab, which runs next, so the event below
			// reflects the state before that call.
			bool selectionChanged = e.TabItem != this.selectedTab;

			// SetSelectedTab is skipped for a null tab item and while isSettingSelectingTab is
			// set.
			if (e.TabItem != null && !this.isSettingSelectingTab)
				this.SetSelectedTab(e.TabItem as RibbonTab, this.allowMinimizeRibbonDropDown, true);

			if (this.ToolbarsManager != null)
			{
				if (selectionChanged)
					this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterRibbonTabSelected, new RibbonTabEventArgs(e.TabItem as RibbonTab));
			}
		}
		#endregion //OnSelectedTabItemChanged

		#region OnSelectedTabItemChanging

		private void OnSelectedTabItemChanging(object sender, Infragistics.Win.UltraWinTabs.TabManager.SelectedTabItemChangingEventArgs e)
		{
			// Even when events are suppressed, open submenus are closed before the tab changes.
			if (this.suppressTabManagerSelectEvents)
			{
				this.CloseAllOpenSubmenus();
				return;
			}

			// Choosing the designer's add tab cancels the change, adds a tab with a unique key
			// based on "ribbon", and selects that tab.
			if (e.TabItem != null && e.TabItem == this.DesignerAddTab)
			{
				e.Cancel = true;

				RibbonTab newTab = this.Tabs.Add(KeyedCollectionEditor.GetUniqueKey(this.Tabs, "ribbon"));
				this.SetSelectedTab(newTab, false);
				return;
			}

			UltraToolbarsManager manager = this.ToolbarsManager;

			if (manager == null)
			{
				e.Cancel = true;
				return;
			}

			// The change is cancelled if the manager cannot leave edit mode.
			if (!manager.ExitEditMode())
			{
				e.Cancel = true;
				return;
			}

			if (e.TabItem != this.selectedTab)
			{
				BeforeRibbonTabSelectedEventArgs args = new BeforeRibbonTabSelectedEventArgs(e.TabItem as RibbonTab);
				manager.FireEvent(ToolbarEventIds.BeforeRibbonTabSelected, args);

				// The handler's Cancel is honored only when Office 2007 resolution is not
				// enforced.
				if (!manager.EnforceOffice2007Resolution)
					e.Cancel = args.Cancel;
			}

			this.CloseAllOpenSubmenus();

			// If the ribbon does not hold capture, the active tool is cleared and capture is
			// released. Otherwise the active tool is cleared with the four-argument overload and
			// capture is kept.
			if (this.ToolbarsManager.ToolOwnerWithCapture != (object)this)
			{
				this.ToolbarsManager.InternalSetActiveTool((ToolBase)null, false, true);
				this.ToolbarsManager.ToolOwnerWithCapture = null;
			}
			else
			{
				this.ToolbarsManager.InternalSetActiveTool((ToolBase)null, false, true, false);
			}

			RibbonTab oldTab = this.TabManager.SelectedTabItem as RibbonTab;

			if (oldTab != null)
			{
				// The old tab's contained controls are hidden, and with transitions enabled its
				// tab element fades out.
				oldTab.HideContainedControls();

				if (this.AreTransitionsEnabled)
				{
					UIElement tabElement = this.TabManager.GetUIElement(oldTab);

					if (tabElement != null)
						tabElement.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);
				}
			}
		}
		#endregion //OnSelectedTabItemChanging

		#region OnTabItemAreaScrollPositionChanged

		private void OnTabItemAreaScrollPositionChanged(int newScrollPosition)
		{
			this.tabItemAreaScrollPos = newScrollPosition;
		}
		#endregion //OnTabItemAreaScrollPositionChanged

		#region OnTabItemMoving

		private void OnTabItemMoving(object sender, Infragistics.Win.UltraWinTabs.TabManager.TabItemMovingEventArgs e)
		{
			// The tab manager's own move is always cancelled. When both tabs are given, the ribbon
			// repositions the tab in its collection and gives it the relative tab's contextual
			// group.
			e.Cancel = true;

			if (e.TabItem != null && e.RelativeTab != null)
			{
				RibbonTab tab = e.TabItem as RibbonTab;
				RibbonTab relativeTab = e.RelativeTab as RibbonTab;

				this.Tabs.RepositionTab(tab, relativeTab, e.RelativePosition);
				tab.ContextualTabGroup = relativeTab.ContextualTabGroup;
			}
		}
		#endregion //OnTabItemMoving

		#region OnTabScrolled

		private void OnTabScrolled(object sender, TabScrolledEventArgs e)
		{
		}
		#endregion //OnTabScrolled

		#region OnTabScrolling

		private void OnTabScrolling(object sender, TabScrollingEventArgs e)
		{
			// Scrolling is cancelled when the first displayed tab item has index 0.
			if (this.TabManager.FirstDisplayedTabItem != null && this.TabManager.FirstDisplayedTabItem.Index == 0)
				e.Cancel = true;
		}
		#endregion //OnTabScrolling
	}
}
