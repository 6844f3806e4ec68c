/*
 * Handles four jobs for the ribbon: arrow-key navigation between its focusable areas, reactions to
 * property change notifications, refreshing the dock area size, and resolving appearances for
 * groups and collapsed group buttons. ProcessArrowKey maps the focused RibbonItem and an arrow key
 * to the next RibbonItem. It tries a chain of targets (QAT tools, the application or system menu,
 * tab items, tab item toolbar tools and group tools) and returns null when none fits.
 * ProcessPropChange follows a PropChangeInfo and its triggers until it reaches a source it
 * recognizes, then dirties the matching Metrics flags, visible tab lists or tab items. The Resolve
 * methods fill an AppearanceData through a shared requestedProps mask and clear each flag once a
 * value is supplied, so later sources and defaults only fill what is still open.
 */
namespace Infragistics.Win.UltraWinToolbars
{
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;

	public partial class Ribbon
	{
		#region Methods

		#region Private Methods

		#region ProcessArrowKey

		/// <summary>
		/// Returns the item that focus should move to when an arrow key is pressed, or null when
		/// there is no target for that key. For CreateQatItem and CreateTabItemToolbarItem, the
		/// first argument is true when moving forward (Right) and false when moving backward
		/// (Left). Keys not handled for an item type leave the result null.
		/// </summary>
		private RibbonItem ProcessArrowKey(Keys keyCode, RibbonItem itemWithFocus)
		{
			// With nothing focused there is no starting point for navigation.
			if (itemWithFocus == null)
				return null;

			RibbonItem navigateTo = null;
			switch (itemWithFocus.ItemType)
			{
				case RibbonItemType.ApplicationMenu:
				case RibbonItemType.SystemMenu:
					switch (keyCode)
					{
						case Keys.Left:
							// Moving left from the menu reaches the tab row only when the menu
							// overlaps the tab item area. It tries the last tab item toolbar tool
							// first, then the last selectable tab. If neither exists, it falls
							// back to a QAT item.
							if (this.Metrics.DoesApplicationMenuIntersectTabItemArea())
							{
								navigateTo = this.CreateTabItemToolbarItem(false, null);
								if (navigateTo == null && this.Tabs.VisibleTabsCount > 0)
									navigateTo = new RibbonItem(RibbonItemType.TabItem, this.tabManager.LastSelectableTabItem);
							}

							if (navigateTo == null)
								navigateTo = this.CreateQatItem(false, null, true, false);

							break;

						case Keys.Right:
							// Moving right tries a QAT item first. Only if none exists and the
							// menu overlaps the tab area does it fall through to the first
							// selectable tab, then to the first tab item toolbar tool.
							navigateTo = this.CreateQatItem(true, null, true, false);
							if (navigateTo == null && this.Metrics.DoesApplicationMenuIntersectTabItemArea())
							{
								if (this.Tabs.VisibleTabsCount > 0)
									navigateTo = new RibbonItem(RibbonItemType.TabItem, this.TabManager.FirstSelectableTabItem);

								if (navigateTo == null)
									navigateTo = this.CreateTabItemToolbarItem(true, null);
							}
							break;

						case Keys.Down:
							RibbonTab tab = this.SelectedTab;
							// Down enters the selected tab's content when its page is showing.
							// Otherwise, or when that tab has no activatable item, it goes to a
							// QAT item.
							if (this.IsTabPageInView && tab != null)
								navigateTo = tab.GetFirstActivatableItem(true);

							if (navigateTo == null)
								navigateTo = this.CreateQatItem(true, null, false, true);

							break;
					}
					break;

				case RibbonItemType.QatTool:
					ToolBase qatTool = itemWithFocus.Context as ToolBase;
					switch (keyCode)
					{
						case Keys.Left:
						case Keys.Right:
						{
							// First try for another qat tool
							bool previousTool = keyCode == Keys.Left;
							// Left searches backward from the current QAT tool and Right searches
							// forward. When the end is reached, focus moves to the application
							// menu or, failing that, the system menu in the caption. Only when
							// neither is visible does it wrap by searching from the start (null
							// tool) in the same direction.
							navigateTo = this.CreateQatItem(!previousTool, qatTool, true, true);
							if ( navigateTo == null )
							{
								if (this.IsApplicationMenuVisible)
									navigateTo = new RibbonItem(RibbonItemType.ApplicationMenu, this);
								else if (this.IsSystemMenuVisibleInCaption(true))
									navigateTo = new RibbonItem(RibbonItemType.SystemMenu, this);
								else
									navigateTo = this.CreateQatItem(!previousTool, null, true, true);
							}
							break;
						}

						case Keys.Up:
							// Up from a QAT tool matters only when the QAT sits below the ribbon,
							// because only then is there ribbon content above it.
							if (this.IsQatBelowRibbon)
							{
								Rectangle clientRect;
								UltraToolbarBase.ToolbarToolRow[] qatRows = this.GetQatRows(out clientRect);

								if (qatRows != null && qatRows.Length > 0)
								{
									// Rebuilds the tool's bounds from its offset in the first QAT
									// row. For example, client Left 100, offset 40 and width 22
									// give a rect from x 140 with midpoint 151. That midpoint is
									// used to find what lies above.
									int toolOffset = qatRows[0].GetToolOffset(qatTool);

									Rectangle toolRect = new Rectangle(
										clientRect.Left + toolOffset, clientRect.Top, qatTool.WidthResolved, clientRect.Height);

									// go to the above item
									if (this.SelectedTab != null && this.IsTabPageInView)
									{
										// The group above is the one spanning the tool's
										// horizontal midpoint. A collapsed group is reached
										// through its drop-down button, and otherwise an
										// activatable dialog box launcher is preferred over a
										// tool.
										RibbonGroup groupAbove = this.Metrics.GetGroupFromOffset(
											this.SelectedTab, toolRect.Left + toolRect.Width / 2);

										if (groupAbove != null)
										{
											if (groupAbove.Layout.IsCollapsed)
											{
												navigateTo = new RibbonItem(RibbonItemType.RibbonGroupDropDownButton, groupAbove);
											}
											else if (groupAbove.IsDialogBoxLauncherActivatable)
												navigateTo = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, groupAbove);
											else
											{
												// The probe is a one-pixel-high rect at the group's
												// bottom edge with the QAT tool's horizontal span,
												// so the search above it finds the tool closest to
												// the QAT tool.
												Rectangle rootRect = groupAbove.Layout.LastPosition;
												// go beneath the tool
												Rectangle toolPosition = new Rectangle(toolRect.Left, rootRect.Bottom, toolRect.Width, 1);

												// Item positions are recalculated before the search
												// so FindClosestToolLayoutItem compares against
												// current bounds.
												groupAbove.Layout.CalculateItemPositions();

												RibbonToolLayoutItem toolItem = ((RibbonContainerLayoutItem)groupAbove.Layout).FindClosestToolLayoutItem(null, toolPosition, RibbonLayoutItemDirection.Above, true);
												if (toolItem != null)
												{
													navigateTo = new RibbonItem(RibbonItemType.RibbonTool, toolItem.Tool);
												}
											}
										}
									}

									// When no group tool was found, the tab item toolbar is tried
									// next, and after that the tab item under the same midpoint.
									if (navigateTo == null && this.IsTabItemToolbarVisible)
									{
										Rectangle tabItemToolbarRect = this.Metrics.GetTabItemToolbarRect();
										UltraToolbarBase.ToolAreaInformation info = UltraToolbarBase.ToolAreaInformation.FromToolbar(
											this.TabItemToolbar, tabItemToolbarRect);

										UltraToolbarBase.ToolbarToolRow[] tabItemToolbarRows = info.ToolbarMetrics.GetToolRows();
										if ( null != tabItemToolbarRows && tabItemToolbarRows.Length > 0 )
										{
											int x = toolRect.Left + toolRect.Width / 2;

											// GetToolAtOffset works in the toolbar's own
											// coordinates. For example, a midpoint of 151 with the
											// toolbar rect starting at 120 becomes offset 31.
											x -= tabItemToolbarRect.Left;

											ToolBase tabItemToolbarTool = tabItemToolbarRows[0].GetToolAtOffset(x, true);

											if (tabItemToolbarTool != null)
												navigateTo = new RibbonItem(RibbonItemType.TabItemToolbarTool, tabItemToolbarTool);
										}
									}

									if (navigateTo == null && this.IsTabPageInView)
									{
										int x = toolRect.Left + toolRect.Width / 2;
										RibbonTab t = this.Metrics.GetTabItemFromOffset(x);
										if (t != null)
											navigateTo = new RibbonItem(RibbonItemType.TabItem, t);
									}
								}
							}
							break;

						case Keys.Down:
							// Down from a QAT tool matters only when the QAT sits above the
							// ribbon, where the tab row lies beneath it.
							if (this.IsQatAboveRibbon)
							{
								RibbonTab tab = null;

								Rectangle clientRect;
								UltraToolbarBase.ToolbarToolRow[] qatRows = this.GetQatRows(out clientRect);

								// The quick customize tool is located from the right edge of the
								// widened QAT client rect plus half the customize button width,
								// not from a row offset.
								if ( qatTool is QatQuickCustomizeTool )
								{
									// go down to the tab beneath the customize button which
									// follows the qat area
									clientRect.Width += 9;
									clientRect.Width++;
									int x = clientRect.Right + this.Metrics.QatCustomizeButtonWidth / 2;
									tab = this.Metrics.GetTabItemFromOffset(x);
								}
								else if ( qatRows != null && qatRows.Length > 0 )
								{
									int toolOffset = qatRows[0].GetToolOffset(qatTool);

									Rectangle toolRect = new Rectangle(
										clientRect.Left + toolOffset, clientRect.Top, qatTool.WidthResolved, clientRect.Height);

									int x = toolRect.Left + toolRect.Width / 2;

									// go down to the tab
									tab = this.Metrics.GetTabItemFromOffset(x);
								}

								// If no tab lies under the tool, focus drops into the selected
								// tab's first activatable item when its page is showing.
								if (tab != null)
									navigateTo = new RibbonItem(RibbonItemType.TabItem, tab);
								else if (this.SelectedTab != null && this.IsTabPageInView)
									navigateTo = this.SelectedTab.GetFirstActivatableItem(true);
							}
							break;
					}
					break;

				case RibbonItemType.RibbonTool:
				case RibbonItemType.RibbonGroupDropDownButton:
					ToolBase tool = itemWithFocus.Context as ToolBase;
					// A drop-down button item carries its group directly as the context, while a
					// tool item gets its group through OwningRibbonGroup.
					RibbonGroup group = tool == null ? itemWithFocus.Context as RibbonGroup : tool.OwningRibbonGroup;

					if ( null != group)
					{
						RibbonToolLayoutItem toolLayoutItem = tool != null ?
							group.Layout.FindToolLayoutItem(tool) :
							null;

						// Movement within the tab's content is handled by
						// RibbonTab.ProcessArrowKey first. The branches below run only when it
						// returns null, which happens at the edges of the content.
						navigateTo = RibbonTab.ProcessArrowKey(keyCode, itemWithFocus);

						if ( navigateTo == null )
						{
							switch (keyCode)
							{
								case Keys.Up:
									// go to the tab
									navigateTo = new RibbonItem(RibbonItemType.TabItem, group.Tab);
									break;

								case Keys.Down:
									if ( this.IsQatBelowRibbon )
									{
										// The tool's last bounds, or the whole group's when the
										// item is the drop-down button, select the QAT tool
										// beneath it.
										Rectangle clientRect = toolLayoutItem != null ?
											toolLayoutItem.LastPosition :
											group.Layout.LastPosition;
										ToolBase itemBeneath = this.GetIntersectingQatTool(clientRect, true);

										if (itemBeneath != null)
											navigateTo = new RibbonItem(RibbonItemType.QatTool, itemBeneath);
									}
									break;
							}
						}
					}
					break;

				case RibbonItemType.RibbonGroupDialogBoxLauncher:
					group = itemWithFocus.Context as RibbonGroup;

					// The tab-level handler is tried first for every key. Down and Up only supply
					// fallbacks when it returns null.
					navigateTo = RibbonTab.ProcessArrowKey(keyCode, itemWithFocus);
					switch ( keyCode )
					{
						case Keys.Down:
							if (navigateTo == null)
							{
								if (this.IsQatBelowRibbon)
								{
									Rectangle clientRect = group.Layout.LastPosition;
									ToolBase itemBeneath = this.GetIntersectingQatTool(clientRect, true);

									if (itemBeneath != null)
										navigateTo = new RibbonItem(RibbonItemType.QatTool, itemBeneath);
								}
							}
							break;

						case Keys.Up:
							if (navigateTo == null)
								navigateTo = new RibbonItem(RibbonItemType.TabItem, group.Tab);

							break;
					}
					break;

				case RibbonItemType.TabItem:
					RibbonTab ribbonTab = itemWithFocus.Context as RibbonTab;
					switch ( keyCode )
					{
                        case Keys.Left:
                            // Left goes to the previous selectable tab, then to the application
                            // menu if it overlaps the tab area, then to the last tab item toolbar
                            // tool. As a last resort it wraps to the last selectable tab.
                            RibbonTab previousTab = this.TabManager.GetPreviousSelectableTabItem(ribbonTab, false) as RibbonTab;
                            if ( null != previousTab )
                                navigateTo = new RibbonItem(RibbonItemType.TabItem, previousTab);
                            else if (this.IsApplicationMenuVisible && this.Metrics.DoesApplicationMenuIntersectTabItemArea())
                                navigateTo = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                            else
                                navigateTo = this.CreateTabItemToolbarItem(false, null);

                            if ( null == navigateTo )
                                navigateTo = new RibbonItem(RibbonItemType.TabItem, this.TabManager.LastSelectableTabItem);

							break;

						case Keys.Right:
                            // Right goes to the next tab, then to the first tab item toolbar tool,
                            // then to the overlapping application menu. As a last resort it wraps
                            // to the first selectable tab.
                            RibbonTab nextTab = this.TabManager.GetNextSelectableTabItem(ribbonTab, false) as RibbonTab;
                            if ( null != nextTab )
                                navigateTo = new RibbonItem(RibbonItemType.TabItem, nextTab);
                            else
                                navigateTo = this.CreateTabItemToolbarItem(true, null);

							if (null == navigateTo && this.IsApplicationMenuVisible && this.Metrics.DoesApplicationMenuIntersectTabItemArea() )
								navigateTo = new RibbonItem(RibbonItemType.ApplicationMenu, this);

							if ( null == navigateTo )
 								navigateTo = new RibbonItem(RibbonItemType.TabItem, this.TabManager.FirstSelectableTabItem);

							break;

						case Keys.Down:
							if ( this.IsTabPageInView )
								navigateTo = ribbonTab.GetFirstActivatableItem(true);

							if ( null == navigateTo )
								navigateTo = this.CreateQatItem(true, null, false, true);
                            
							break;

						case Keys.Up:
							if ( this.IsQatAboveRibbon )
							{
								// Up from a tab finds the QAT tool that intersects the tab's
								// rectangle, but only when the QAT is above the ribbon.
								Rectangle tabRect = this.Metrics.CalculateTabItemRect(ribbonTab);
								ToolBase itemBeneath = this.GetIntersectingQatTool(tabRect, false);

								if ( null != itemBeneath )
									navigateTo = new RibbonItem(RibbonItemType.QatTool, itemBeneath);
							}
							break;
					}
					break;

				case RibbonItemType.TabItemToolbarTool:
					ToolBase tabItemTool = itemWithFocus.Context as ToolBase;
					switch (keyCode)
					{
						case Keys.Left:
							// Left steps to the previous tool on the tab item toolbar. From its
							// first tool it goes to the last visible tab, then to the overlapping
							// application menu, and otherwise wraps to the toolbar's last tool.
							navigateTo = this.CreateTabItemToolbarItem(false, tabItemTool);
							if (navigateTo == null)
							{
								// go to the last tab item
								if (this.Tabs.VisibleTabsCount > 0)
								{
									RibbonTab tab = this.TabManager.LastSelectableTabItem as RibbonTab;
									navigateTo = new RibbonItem(RibbonItemType.TabItem, tab);
								}
								else if (this.IsApplicationMenuVisible && this.Metrics.DoesApplicationMenuIntersectTabItemArea() )
									navigateTo = new RibbonItem(RibbonItemType.ApplicationMenu, this);
								else
									// otherwise go to the last tool
									navigateTo = this.CreateTabItemToolbarItem(false, null);
							}
							break;

						case Keys.Right:
							// Right mirrors Left: next tool, then the first tab, then the
							// application menu, and finally wrapping to the first toolbar tool.
							navigateTo = this.CreateTabItemToolbarItem(true, tabItemTool);
							if (navigateTo == null)
							{
								// go to the first tab item
								if (this.Tabs.VisibleTabsCount > 0)
								{
									RibbonTab tab = this.TabManager.FirstSelectableTabItem as RibbonTab;
									navigateTo = new RibbonItem(RibbonItemType.TabItem, tab);
								}
								else if (this.IsApplicationMenuVisible && this.Metrics.DoesApplicationMenuIntersectTabItemArea() )
									// otherwise go to the application menu
									navigateTo = new RibbonItem(RibbonItemType.ApplicationMenu, this);
								else
									// otherwise go to the first tool
									navigateTo = this.CreateTabItemToolbarItem(true, null);
							}
							break;

						case Keys.Down:
							RibbonTab selectedTab = this.SelectedTab;
							// Down goes into the selected tab's content, falling back to a QAT
							// item. Nothing happens when no tab page is showing.
							if (this.IsTabPageInView && selectedTab != null)
							{
								navigateTo = selectedTab.GetFirstActivatableItem(true);
								if (navigateTo == null)
									navigateTo = this.CreateQatItem(true, null, false, true);
							}
							break;
					}
					break;
			}
			
			return navigateTo;
		}

		#endregion // ProcessArrowKey

		#region ProcessPropChange

		/// <summary>
		/// Reacts to one change notification by dirtying only the cached state that the changed
		/// property affects. Unrecognized sources recurse into the trigger, so the chain is
		/// followed until a known source is found or the trigger is null.
		/// </summary>
		private void ProcessPropChange( PropChangeInfo propChange )
		{
			// Notifications whose id is not a PropertyIds value are ignored, and this check also
			// ends the recursion when a trigger is null.
			if ( null == propChange || !(propChange.PropId is PropertyIds) )
				return;

			PropertyIds propId = (PropertyIds)propChange.PropId;

			// A change in the tabs collection that carries a trigger goes to the tab item handler.
			// If that handler declines by returning false, the later branches are still tested.
			if ( propChange.Source == this.tabs &&
				null != propChange.Trigger &&
				this.ProcessTabItemPropChange(propChange.Trigger) )
			{
				return;
			}
			else if ( propChange.Source is RibbonTabCollection && propChange.Trigger == null )
			{
				this.DirtyVisibleTabs();
			}
			else if ( propChange.Source is ApplicationMenu && propChange.Trigger == null )
			{
				if ( propId == PropertyIds.Visible )
				{
					this.Metrics.Dirty(RibbonMetricsFlags.ApplicationMenuVisibility);
				}
			}
			else if (propChange.Source is ContextualTabGroupCollection && propChange.Trigger == null)
			{
				DirtyVisibleTabs();
			}
			else if ( propChange.Source is ContextualTabGroup )
			{
				if (propId == PropertyIds.Visible)
				{
					this.DirtyVisibleTabs();
					this.ContextualTabGroups.DirtyVisibleTabGroups();
				}
			}
			else if ( propChange.Source is QuickAccessToolbar )
			{
				// Location or visibility changes alter the ribbon layout. A Settings change is
				// resolved by recursing into the trigger, which lands in the
				// QuickAccessToolbarSettings branch.
				if (propId == PropertyIds.Location || propId == PropertyIds.Visible)
					this.Metrics.Dirty(RibbonMetricsFlags.QatLocationChanged);
				else if (propId == PropertyIds.Settings)
					this.ProcessPropChange(propChange.Trigger);
			}	
			else if (propChange.Source is QuickAccessToolbarSettings)
			{
				// Caption placement and tool appearance are accepted without dirtying metrics.
				// Padding, spacing and image size change the QAT size.
				switch (propId)
				{
					case PropertyIds.CaptionPlacement:
					case PropertyIds.ToolAppearance:
						break;
					case PropertyIds.PaddingTop:
					case PropertyIds.PaddingBottom:
					case PropertyIds.PaddingLeft:
					case PropertyIds.PaddingRight:
					case PropertyIds.ToolSpacing:
					case PropertyIds.UseLargeImages:
						this.Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
						break;
				}
			}
			else if ((object)propChange.Source == this.groupSettings)
			{
				if (propId == PropertyIds.ToolAppearance ||	propId == PropertyIds.Appearance)
				{
					// An appearance change affects layout only when it replaces the whole
					// appearance (no trigger) or changes font data. In either case all metrics are
					// dirtied and the later checks are skipped.
					if (propChange.Trigger == null || IsFontDataChange(propChange.Trigger))
					{
						this.DirtyAllMetrics();
						return;
					}
				}

				if (propId == PropertyIds.CaptionAppearance)
				{
					if (propChange.Trigger == null || IsFontDataChange(propChange.Trigger))
					{
						this.Metrics.Dirty(RibbonMetricsFlags.GroupCaptionAppearance);
						return;
					}
				}

				// Changing whether groups can collapse invalidates every group layout.
				if (propId == PropertyIds.CanCollapse)
					InvalidateGroupLayouts(true);
			}
			else if ((object)propChange.Source == this.tabSettings)
			{
				if ((propId == PropertyIds.TabItemAppearance ||
					propId == PropertyIds.Appearance) &&
					(propChange.Trigger == null || IsFontDataChange(propChange.Trigger)) && this.tabManager != null)
				{
					this.tabManager.DirtyFont();
				}
			}
			else if ((object)propChange.Source == this.appearances)
			{
				if ((propId == PropertyIds.CaptionAreaAppearance ||
					propId == PropertyIds.CaptionAreaActiveAppearance) &&
					IsFontDataChange(propChange.Trigger))
				{
					this.Metrics.Dirty(RibbonMetricsFlags.RibbonCaptionChanged);
				}
			}
			else if (propChange.Source == this.tabItemToolbar)
			{
				// Any change coming from the tab item toolbar changes the maximum space available
				// to the tab area.
				this.Metrics.Dirty(RibbonMetricsFlags.MaxAvailableTabAreaSize);
			}
			else
			{
				this.ProcessPropChange(propChange.Trigger);
			}
		}

		#endregion // ProcessPropChange

		#region ProcessTabItemPropChange

		/// <summary>
		/// Returns true when the tab item change was handled here. Returns false for a source that
		/// is not a RibbonTab or for a property this method does not handle, so the caller keeps
		/// looking.
		/// </summary>
		private bool ProcessTabItemPropChange( PropChangeInfo propChange )
		{
			RibbonTab tabItem = propChange.Source as RibbonTab;
			if ( null == tabItem )
				return false;

			// The decision rests on the trigger returned by FindTrigger, not on the notification's
			// own id.
			PropChangeInfo trigger = propChange.FindTrigger(null);

			if ( trigger.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)trigger.PropId;
				switch( propId )
				{
					case PropertyIds.Visible:
						this.DirtyVisibleTabs();
						break;

					case PropertyIds.ContextualTabGroup:
						this.DirtyVisibleTabs();
						this.DirtyTabItem(tabItem, true, false, true);
						break;

					default:
						return false;
				}
			}
			else if ( trigger.PropId is AppearancePropIds )
			{
				// The three flag arguments of DirtyTabItem vary by property: font data passes all
				// true, image properties clear the last flag, and text alignment or trimming
				// clears the middle one. Any other appearance property dirties the item with only
				// the first flag set.
				switch( (AppearancePropIds)trigger.PropId )
				{
					case AppearancePropIds.FontData:
						this.DirtyTabItem(tabItem, true, true, true);
						break;

					case AppearancePropIds.Image:
					case AppearancePropIds.ImageHAlign:
						this.DirtyTabItem(tabItem, true, true, false);
						break;

					case AppearancePropIds.TextHAlign:
					case AppearancePropIds.TextVAlign:
					case AppearancePropIds.TextTrimming:
						this.DirtyTabItem(tabItem, true, false, true);
						break;

					default:
						this.DirtyTabItem(tabItem, true, false, false);
						break;
				}
			}
			else
				return false;

			return true;
		}

		#endregion // ProcessTabItemPropChange

		#region RefreshDockAreaSize

		/// <summary>
		/// Asks the ribbon container to recompute the dock area size. A nested call made during
		/// that refresh returns at once.
		/// </summary>
		private void RefreshDockAreaSize()
		{
			// avoid reentrancy
			if ( this.refreshingDockAreaSize )
				return;

			bool previousValue = this.refreshingDockAreaSize;
			this.refreshingDockAreaSize = true;
			try
			{
				this.RibbonContainer.RefreshDockAreaSize();
			}
			finally
			{
				// Restoring the flag in finally means an exception from the container does not
				// leave later refreshes blocked.
				this.refreshingDockAreaSize = previousValue;
			}
		}

		#endregion // RefreshDockAreaSize

		#region ResolveDefaultToolAppearance

		/// <summary>
		/// Merges default tool appearance from the group settings' tool appearance, then the group
		/// settings' appearance, then the toolbars manager's appearance. The same requestedProps
		/// mask is passed along from the most specific source to the control-wide one.
		/// </summary>
		private void ResolveDefaultToolAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.HasGroupSettings)
			{
				if (this.GroupSettings.HasToolAppearance)
					this.GroupSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );

				if (this.GroupSettings.HasAppearance)
					this.GroupSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

			if (this.ToolbarsManager.HasAppearance)
				this.ToolbarsManager.Appearance.MergeData( ref appearance, ref requestedProps );
		}

		#endregion // ResolveDefaultToolAppearance

		#endregion // Private Methods

		#region Internal Methods

		#region ResolveGroupAppearance

		/// <summary>
		/// Resolves a group's appearance through the helper using the group's role, or the default
		/// group role when the group is null. It then supplies Office2007 defaults for any
		/// requested property still unset, and finally falls back to a transparent back color for
		/// every style.
		/// </summary>
		internal void ResolveGroupAppearance(RibbonGroup group, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UIRole uiRole = group != null ? group.UIRole : StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroup);

			// A null group is treated as not hot-tracked.
			bool isHotTracked = group != null ? group.IsHotTrackResolved : false;

			RibbonGroupSettings.AppearanceIds[] appearanceIds;
			RoleState[] roleStates;

			if (isHotTracked)
			{
				appearanceIds = new RibbonGroupSettings.AppearanceIds[] { 
					RibbonGroupSettings.AppearanceIds.HotTrackGroup 
				};
				roleStates = new RoleState[] {
					RoleState.HotTracked,
				};
			}
			else
			{
				// When the group is not hot-tracked, the helper gets empty id and role state
				// arrays, so no state-specific appearance is applied.
				appearanceIds = new RibbonGroupSettings.AppearanceIds[] { 
				};
				roleStates = new RoleState[] {
				};
			}
			

			this.ResolveGroupAppearanceHelper(
				group, appearanceIds, roleStates, uiRole, 
				ref appearance, ref requestedProps, true);
			
			if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
			{
				if ( ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					// The dark hot-track gradient color is used only for hot-tracked groups
					// outside a contextual tab group, and every other case gets Transparent.
					if (isHotTracked && (group == null || group.Tab.ContextualTabGroup == null))
					{
						appearance.BackColor = Office2007ColorTable.Colors.RibbonGroupHotTrackedContentAreaGradientDark;
					}
					else
					{
						appearance.BackColor = Color.Transparent;
					}

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				// BackColor2 and BackGradientStyle are set only for hot-tracked, non-contextual
				// groups. In every other case these flags stay requested for the caller to
				// resolve.
				if ( ((requestedProps & AppearancePropFlags.BackColor2) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					if (isHotTracked)
					{
                        if (group == null || group.Tab.ContextualTabGroup == null)
						{
							appearance.BackColor2 = Office2007ColorTable.Colors.RibbonGroupHotTrackedContentAreaGradientLight;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}
					}
				}

				if ( ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					if (isHotTracked)
					{
                        if (group == null || group.Tab.ContextualTabGroup == null)
						{
							appearance.BackGradientStyle = GradientStyle.VerticalBump;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}
					}
				}
				
				if ( ((requestedProps & AppearancePropFlags.BorderColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					if (isHotTracked)
						appearance.BorderColor = Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor;
					else 
						appearance.BorderColor = Office2007ColorTable.Colors.RibbonGroupBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( ((requestedProps & AppearancePropFlags.BorderColor2) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				{
					if (isHotTracked)
						appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor2;
					else 
						appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonGroupBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}
			}

            // Applies to every style, so an unresolved back color is always transparent rather
            // than left open.
            if ( ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
		}

		#endregion // ResolveGroupAppearance

		#region ResolveGroupButtonAppearance

		/// <summary>
		/// Resolves the collapsed group button appearance for the given button state. Pressed takes
		/// priority over hot-tracked, and each state pairs its own appearance id with the Collapsed
		/// fallback and the matching role state.
		/// </summary>
		internal void ResolveGroupButtonAppearance(RibbonGroup group, UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UIRole uiRole = group != null ? group.UIRoleCollapsed : StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupCollapsed);

			// The button also counts as pressed while the group's popup is open or opening, so it
			// keeps the pressed look even when the UI element state does not report it.
			bool isPressed = Utilities.IsPressed(state);
			if (!isPressed && group != null)
				isPressed = group.IsGroupPopupOpen || group.IsGroupPopupOpening;
			// Hot-tracking is honoured only when CanHotTrack allows it.
			bool isHotTracked = Utilities.IsHotTracked(state) && this.CanHotTrack( null );

			RibbonGroupSettings.AppearanceIds[] appearanceIds;
			RoleState[] roleStates;

			if (isPressed)
			{
				appearanceIds = new RibbonGroupSettings.AppearanceIds[] { 
					RibbonGroupSettings.AppearanceIds.PressedCollapsed, 
					RibbonGroupSettings.AppearanceIds.Collapsed
				};
				roleStates = new RoleState[] {
					RoleState.Emphasized,
					RoleState.Normal
				};
			}
			else if (isHotTracked)
			{
				appearanceIds = new RibbonGroupSettings.AppearanceIds[] { 
					RibbonGroupSettings.AppearanceIds.HotTrackCollapsed, 
					RibbonGroupSettings.AppearanceIds.Collapsed
				};
				roleStates = new RoleState[] {
					RoleState.HotTracked,
					RoleState.Normal
				};
			}
			else 
			{
				appearanceIds = new RibbonGroupSettings.AppearanceIds[] { 
					RibbonGroupSettings.AppearanceIds.Collapsed
				};
				roleStates = new RoleState[] {
					RoleState.Normal
				};
			}

			this.ResolveGroupAppearanceHelper(
				group, appearanceIds, roleStates, uiRole,
				ref appearance, ref requestedProps, false);

            // let the control's appearance fill in what the role left open before
            // the role's values are requested again
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);
            if ( resolutionOrder.UseControlInfo && this.ToolbarsManager.HasAppearance ) 
            {
                // The tri-state flags are taken out of the request before the control appearance
                // is merged so it cannot fill them, then put back afterwards so later steps still
                // see them as requested.
                AppearancePropFlags roleFlags = requestedProps & StyleUtils.TriStateAppearanceFlags;

                // remove the role's appearance so they are not restored unless they still
                // have the necessary values defined
                requestedProps = requestedProps & ~roleFlags;

                // then merge the control info for anything not handled by the role
                this.toolbarsManager.Appearance.MergeData(ref appearance, ref requestedProps);

                // restore the values that were previously set - this way they again get the 
                // control info and restore anything else not already available
                requestedProps = requestedProps | roleFlags;
            }
            
            if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
			{
				// In Office2007, back colors follow the state (pressed, hot-tracked, normal).
				// Border colors only distinguish hot-tracked from normal, so a pressed button that
				// is not hot-tracked gets the normal border.
				if ( ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if (isPressed)
						appearance.BackColor = Office2007ColorTable.Colors.RibbonGroupButtonPressedGradientDark;
					else if (isHotTracked)
						appearance.BackColor = Office2007ColorTable.Colors.RibbonGroupButtonHotTrackedGradientDark;
					else 
						appearance.BackColor = Office2007ColorTable.Colors.RibbonGroupButtonGradientDark;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ((requestedProps & AppearancePropFlags.BackColor2) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					if (isPressed)
						appearance.BackColor2 = Office2007ColorTable.Colors.RibbonGroupButtonPressedGradientLight;
					else if (isHotTracked)
						appearance.BackColor2 = Office2007ColorTable.Colors.RibbonGroupButtonHotTrackedGradientLight;
					else 
						appearance.BackColor2 = Office2007ColorTable.Colors.RibbonGroupButtonGradientLight;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
				
				if ( ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( ((requestedProps & AppearancePropFlags.BorderColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					if (isHotTracked)
						appearance.BorderColor = Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor;
					else 
						appearance.BorderColor = Office2007ColorTable.Colors.RibbonGroupBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( ((requestedProps & AppearancePropFlags.BorderColor2) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				{
					if (isHotTracked)
						appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor2;
					else 
						appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonGroupBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}

				if ( ((requestedProps & AppearancePropFlags.ForeColor) != 0) && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = Office2007ColorTable.Colors.ButtonForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			// Image, font and text flags are cleared from the request whether or not a value was
			// supplied, so callers see them as resolved.
			requestedProps &= ~( AppearancePropFlags.Image | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.FontData | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
				AppearancePropFlags.TextTrimming | AppearancePropFlags.TextOrientation );
		}

		#endregion // ResolveGroupButtonAppearance

		#endregion // Internal Methods

		#endregion Methods	
	}
}
