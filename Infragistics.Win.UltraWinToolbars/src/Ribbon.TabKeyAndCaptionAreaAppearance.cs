/*
 * Picks the ribbon element that should take focus when Tab or Shift+Tab is pressed. It also
 * resolves the appearance of the ribbon's caption area and of its tab client area. ProcessTabKey
 * walks a ring of RibbonTabOperation values, starting from the operation that matches the focused
 * item. It carries an entry point (a tool, a group or null) from one operation to the next until
 * one of them yields a RibbonItem. The appearance resolvers fill an AppearanceData in a fixed
 * order: app style role, then control settings, then the role again, then hard-coded defaults
 * chosen by glass, form border style or toolbar style. Each default block clears the flags it
 * satisfies from requestedProps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon : SubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback, IKeyTipContainer
    {
		#region Private Methods

		/// <summary>
		/// Returns the item that should take focus after itemWithFocus, or null when nothing
		/// qualifies. navigationSource decides which operations apply. A Ribbon source enables the
		/// menu, QAT, selected-tab and tab-item-toolbar stops. A RibbonGroup source keeps
		/// navigation on the same group. A RibbonTab source supplies the tab whose groups are
		/// searched when no group is at hand.
		/// </summary>
		internal RibbonItem ProcessTabKey(RibbonItem itemWithFocus, object navigationSource)
		{
			// With no focused item there is nothing to navigate from, so no item is returned.
			if ( itemWithFocus == null )
				return null;

			// The Shift state is read at the moment of the call; when Shift is held, the walk runs
			// in reverse (Shift+Tab) order.
			bool reverse = (0 != (Control.ModifierKeys & Keys.Shift));

			// The ring holds every RibbonTabOperation value. Reversing it makes the loop below
			// visit the same operations backwards, with no other change to the walk.
			ArrayList ringOfSearchItemTypes = new ArrayList( Enum.GetValues( typeof(RibbonTabOperation) ) );
			if ( reverse )
			{
				ringOfSearchItemTypes.Reverse();
			}

			// The focused item's type maps to the operation the walk starts from.
			RibbonTabOperation startingPoint = this.GetStartingTabOperation( itemWithFocus.ItemType );
			
			int max = ringOfSearchItemTypes.Count;
			// start is the ring position of the starting operation; the loop reads positions
			// through currentIndex % max so they wrap past the end.
			int start = ringOfSearchItemTypes.IndexOf( startingPoint ) % max;

			// entryPoint starts as the focused object and is replaced as operations move past
			// tools and groups. startObject keeps the original, so a case can tell whether it is
			// still on the first, untouched step.
			object startObject = itemWithFocus.Context;
			object entryPoint = startObject;

			RibbonTab startTab = navigationSource as RibbonTab;
			bool navFromRibbon = false;
			bool navFromRibbonGroup = false;
			
			// Only a non-tab source reaches this block. A Ribbon source borrows the selected tab
			// and enables the ribbon-only stops. Any other source has no start tab, and a
			// RibbonGroup source is flagged so group cases keep entryPoint on that group.
			if ( startTab == null )
			{
				if ( navigationSource is Ribbon )
				{
					navFromRibbon = true;
					startTab = this.SelectedTab;
				}
				else
				{
					startTab = null;

					if ( navigationSource is RibbonGroup )
						navFromRibbonGroup = true;
				}
			}

			// Walks max consecutive ring positions from start, wrapping with modulo. For example,
			// if the ring had eight entries and start were 6, the positions visited would be 6, 7,
			// 0, 1, 2, 3, 4, 5. Some cases jump by setting currentIndex to one below the operation
			// they want next.
			for ( int currentIndex = start, maxIndex = start + max; currentIndex < maxIndex; ++currentIndex )
			{
				RibbonTabOperation searchItemType = (RibbonTabOperation)ringOfSearchItemTypes[ currentIndex % max ];
				
				switch ( searchItemType )
				{
					#region RibbonTabOperation.FileOrSystemMenu
					case RibbonTabOperation.FileOrSystemMenu:
					{
						// the application menu or the system menu is only reached when navigating
						// from the ribbon and not on the first pass through the loop
						if ( currentIndex == start || !navFromRibbon ) continue;

						// The application menu wins over the system menu when both could apply;
						// the system menu is offered only when it shows in the caption.
						if ( this.IsApplicationMenuVisible )
							return new RibbonItem( RibbonItemType.ApplicationMenu, this );

						if ( !this.IsSystemMenuVisibleInCaption( true ) )
							continue;

						return new RibbonItem( RibbonItemType.SystemMenu, this );
					}
					#endregion FileOrSystemMenu

					#region RibbonTabOperation.TopQatTool || RibbonTabOperation.BottomQatTool
					case RibbonTabOperation.TopQatTool:
					case RibbonTabOperation.BottomQatTool:
					{
						// QAT stops are only reached when navigating from the ribbon itself.
						if ( !navFromRibbon ) continue;

						// Each of the two QAT operations applies only when the toolbar sits at its
						// matching position, so at most one of them searches it.
						if ( searchItemType == RibbonTabOperation.TopQatTool && !this.IsQatAboveRibbon )
							continue;

						if ( searchItemType == RibbonTabOperation.BottomQatTool && !this.IsQatBelowRibbon )
							continue;

						ToolBase startTool = null;
						// Only a tool that lives on the quick access toolbar is used as the start
						// point; any other entry point makes CreateQatItem search without a start
						// tool.
						if ( entryPoint is ToolBase && ((ToolBase)entryPoint).Owner is QuickAccessToolbar )
							startTool = entryPoint as ToolBase;

						// !reverse passes the direction; a null result means there is no further
						// QAT tool in that direction.
						RibbonItem nextOrPrevTool = this.CreateQatItem( !reverse, startTool, true, true );

						if ( nextOrPrevTool != null )
							return nextOrPrevTool;

						// if we found nothing mark it as done
						entryPoint = null;

						continue;
					}
					#endregion TopQatTool || BottomQatTool

					#region RibbonTabOperation.DialogBoxLauncherInGroup
					case RibbonTabOperation.DialogBoxLauncherInGroup:
					{
						// g is non-null only when the entry point is a group, for example after
						// RibbonGroupTool ran out of tools in it.
						RibbonGroup g = entryPoint as RibbonGroup;

						// if we are processing an initial tab key press AND the entry point
						// referenced a tool, then we skip this group dialog box check
						if ( currentIndex == start && entryPoint == startObject )
						{
							// On the very first step, focus is leaving the focused object itself.
							// A focused tool is dropped from the entry point, and a focused group
							// does not get its own launcher offered again.
							if ( entryPoint is ToolBase )
								entryPoint = null;
						}
						else
						{
							// With no group yet, the search falls back to the start tab and asks
							// it for the previous group with a null reference group.
							if ( g == null && startTab != null )
								entryPoint = g = startTab.GetPreviousRibbonGroup( null, true );

							// A launcher is offered only on an expanded group whose launcher can
							// be activated.
							if ( g != null && !g.Layout.IsCollapsed && g.IsDialogBoxLauncherActivatable )
								return new RibbonItem( RibbonItemType.RibbonGroupDialogBoxLauncher, g );
						}

						// only forward navigation moves on to the next group from here
						if ( reverse || g == null )
							continue;

						// Forward navigation past this group's launcher moves to the following
						// group. With a RibbonGroup source, entryPoint stays on g, so navigation
						// does not leave that group.
						if ( !navFromRibbonGroup )
							entryPoint = g.Tab.GetNextRibbonGroup( g, true );						

						// At the end of the tab's groups, and only when a start tab is known, the
						// search restarts with the group the tab returns for a null reference.
						if ( entryPoint == null && startTab != null )
							entryPoint = g.Tab.GetNextRibbonGroup( null, true );

						// With no group left, the walk falls through to the remaining operations.
						if ( entryPoint == null )
							continue;

						// Setting the index one below GroupOnSelectedTab makes the loop's
						// ++currentIndex land on it, so the new group is checked next.
						currentIndex = ringOfSearchItemTypes.IndexOf( RibbonTabOperation.GroupOnSelectedTab ) - 1;

						continue;
					}
					#endregion DialogBoxLauncherInGroup

					#region RibbonTabOperation.GroupOnSelectedTab
					case RibbonTabOperation.GroupOnSelectedTab:
					{
						// Mirror of the launcher case for the group body: forward navigation only
						// reports collapsed groups here, and reverse navigation steps to the
						// previous group.
						RibbonGroup g = entryPoint as RibbonGroup;

						// if we are processing an initial tab key press AND the entry point
						// referenced a tool, then we skip this group check
						if ( currentIndex == start && entryPoint == startObject )
						{
							if ( entryPoint is ToolBase )
								entryPoint = null;
						}
						else
						{
							if ( g == null && startTab != null )
								entryPoint = g = startTab.GetNextRibbonGroup( null, true );

							// A collapsed group is reached through its drop-down button, except
							// when navigating from a RibbonGroup source.
							if ( g != null && g.Layout.IsCollapsed && !navFromRibbonGroup )
								return new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, g );
						}

						// only reverse navigation moves on to the previous group from here
						if ( !reverse || g == null )
							continue;

						// Reverse navigation moves to the preceding group, unless the source is a
						// RibbonGroup, which keeps entryPoint on g.
						if ( !navFromRibbonGroup )
							entryPoint = g.Tab.GetPreviousRibbonGroup( g, true );

						// At the start of the tab's groups, the search wraps to the group the tab
						// returns for a null reference, but only when a start tab is known.
						if ( entryPoint == null && startTab != null )
							entryPoint = g.Tab.GetPreviousRibbonGroup( null, true );

						if ( entryPoint == null )
							continue;

						// Jumping to one below DialogBoxLauncherInGroup makes that operation run
						// next for the new group.
						currentIndex = ringOfSearchItemTypes.IndexOf( RibbonTabOperation.DialogBoxLauncherInGroup ) - 1;

						continue;
					}
					#endregion GroupOnSelectedTab

					#region RibbonTabOperation.RibbonGroupTool
					case RibbonTabOperation.RibbonGroupTool:
					{
						// we want to find the next tool in the current group

						ToolBase startTool = null;
						RibbonGroup g;
						// A tool that belongs to a ribbon group fixes both the start tool and its
						// group. Otherwise the entry point must be a group, and the search starts
						// without a start tool.
						if ( entryPoint is ToolBase && ((ToolBase)entryPoint).Owner is RibbonGroup )
						{
							startTool = entryPoint as ToolBase;
							g = startTool.OwningRibbonGroup;
						}
						else
						{
							g = entryPoint as RibbonGroup;

							// Collapsed groups are skipped here, which leaves GroupOnSelectedTab
							// to offer their drop-down button, unless the source is a RibbonGroup.
							if ( g == null || ( g.Layout.IsCollapsed && !navFromRibbonGroup ) )
								continue;
						}

						// Without a start tool the layout item is null, and that null is what the
						// next or previous lookup receives.
						RibbonToolLayoutItem startToolLayoutItem = ( startTool != null ) ? g.Layout.FindToolLayoutItem( startTool ) : null;

						// The direction picks GetNextToolLayoutItem or GetPrevToolLayoutItem on
						// the group's layout.
						RibbonToolLayoutItem nextOrPrevRibbonToolLayoutItemInGroup = ( !reverse ) ?
							g.Layout.GetNextToolLayoutItem( startToolLayoutItem, true, true ) :
							g.Layout.GetPrevToolLayoutItem( startToolLayoutItem, true, true );

						if ( nextOrPrevRibbonToolLayoutItemInGroup != null )
							return new RibbonItem( RibbonItemType.RibbonTool, nextOrPrevRibbonToolLayoutItemInGroup.Tool );

						// if we can't find another one, then we continue the search
						// with the group as the entry point
						entryPoint = g;

						continue;
					}
					#endregion RibbonGroupTool

					#region RibbonTabOperation.SelectedTab
					case RibbonTabOperation.SelectedTab:
					{
						// the selected tab is only reached when navigating from the ribbon
						// and not on the first pass through the loop
						if ( currentIndex == start || !navFromRibbon || startTab == null ) continue;

						// The tab item returned is the selected tab captured at the start from the
						// ribbon.
						return new RibbonItem( RibbonItemType.TabItem, startTab );
					}
					#endregion RibbonTabOperation.SelectedTab

					#region RibbonTabOperation.TabItemTool
					case RibbonTabOperation.TabItemTool:
					{
						// if the start navigation source was the ribbon and the TabItemToolbar is visible
						// only then find the next or prev tool from it
						if ( !navFromRibbon || !this.IsTabItemToolbarVisible ) continue;

						ToolBase startTool = null;
						// Same pattern as the QAT case: only a tool owned by the tab item toolbar
						// is used as the start. An exhausted toolbar clears entryPoint, so later
						// group operations fetch groups from the start tab.
						if ( entryPoint is ToolBase && ((ToolBase)entryPoint).Owner is RibbonTabItemToolbar )
							startTool = entryPoint as ToolBase;

						RibbonItem nextOrPrevTool = this.CreateTabItemToolbarItem( !reverse, startTool );

						if ( nextOrPrevTool != null )
							return nextOrPrevTool;

						// if we found nothing mark it as done
						entryPoint = null;

						continue;
					}
					#endregion RibbonTabOperation.TabItemTool
				}
			}

			// Every operation in the ring was tried without finding a focusable item.
			return null;
		}

        #region RemoveTabFromContextualTabGroup

        /// <summary>
        /// Detaches the tab from its contextual tab group, if it has one. tab itself must not be
        /// null, since its property is read directly.
        /// </summary>
        internal static void RemoveTabFromContextualTabGroup(RibbonTab tab)
        {
            if (null != tab.ContextualTabGroup)
                tab.ContextualTabGroup.Tabs.Remove(tab);
        }

        #endregion RemoveTabFromContextualTabGroup

        // Caption Appearances
        internal void ResolveCaptionAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// Resolves using whether the caption is currently drawn as active.
			this.ResolveCaptionAreaAppearance( this.DrawCaptionAsActive, ref appearance, ref requestedProps );
        }

        internal void ResolveCaptionAreaAppearance(bool isActive, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolves as glass when the ribbon currently lies on the glass area.
            this.ResolveCaptionAreaAppearance(isActive, this.IsOnGlassArea, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Builds the caption area appearance in three stages: role and control settings, then text
        /// and font defaults, then colour defaults. The colour defaults are picked first for glass
        /// and then by the form border style. Each colour and font default applies only while its
        /// flag is still requested and the property has not been set.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(bool isActive, bool resolveAsGlass, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            #region Get the UIRoles

            // GetRole also returns the resolution order through its out parameter, which decides
            // which of the style-before, control and style-after passes run.
            UIRole uiRole = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonCaptionArea, out resolutionOrder);
            
            #endregion

            // On glass the background related properties are left to the defaults below.
            //
            AppearancePropFlags formattingProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle | (AppearancePropFlags)0x1000 | (AppearancePropFlags)0x100000000;

            // Remembers which formatting flags the caller actually asked for, so exactly those can
            // be put back after the role and control passes.
            AppearancePropFlags resolvedFormattingProps = requestedProps & formattingProps;

            // On glass the formatting flags are cleared from the request, whether or not the
            // caller asked for them.
            if (resolveAsGlass)
                requestedProps &= ~formattingProps;

            #region Resolve From Roles And Control

            // Only when the form is active will we apply the special active settings.
            //
            if (isActive)
            {
                // The active-state pass runs before the normal pass, so the active appearance and
                // the Active role state are consulted first.
                if ( resolutionOrder.UseStyleBefore && uiRole != null )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );

                if ( resolutionOrder.UseControlInfo && this.HasCaptionAreaActiveAppearance )
					this.CaptionAreaActiveAppearance.MergeData( ref appearance, ref requestedProps );

				if ( resolutionOrder.UseStyleAfter && uiRole != null )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Active );
            }

			// The normal-state pass then works on whatever is still requested; it is the only pass
			// when the form is inactive.
			if ( resolutionOrder.UseStyleBefore && uiRole != null )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if (resolutionOrder.UseControlInfo && this.HasCaptionAreaAppearance)
                this.CaptionAreaAppearance.MergeData(ref appearance, ref requestedProps);
			
			if ( resolutionOrder.UseStyleAfter && uiRole != null )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
            
            #endregion // Resolve From Roles And Control
            
            #region Formatting Defaults

			// Restores only the formatting flags the caller requested, so the glass defaults below
			// can fill them. For example, a glass request for BackColor and ForeColor sends only
			// ForeColor through the role and control passes, then gets BackColor back here, and
			// BackColor becomes Transparent below unless already set.
			if ( resolveAsGlass )
                requestedProps |= resolvedFormattingProps;

            // The alignment and trimming defaults do not check HasPropertyBeenSet and rely only on
            // the flag still being requested. XOR clears the flag, because the test has just shown
            // it is set.
            if ( (requestedProps & AppearancePropFlags.TextHAlign) != 0 )
            {
                // Caption text is centred when VisibleResolved is true and left aligned otherwise.
                appearance.TextHAlign = this.VisibleResolved ? HAlign.Center : HAlign.Left;
                requestedProps ^= AppearancePropFlags.TextHAlign;
            }
            
            if ( (requestedProps & AppearancePropFlags.TextVAlign) != 0 )
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps ^= AppearancePropFlags.TextVAlign;
            }
            
            if ( (requestedProps & AppearancePropFlags.TextTrimming) != 0 )
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps ^= AppearancePropFlags.TextTrimming;
            }
            
            // Font defaults come from the caption font in the ribbon metrics; when that font is
            // null, every font flag stays requested on return.
            Font captionFont = this.Metrics.CaptionFont;

            if (null != captionFont)
            {
                // Each font property is copied only when it is requested and not already set, and
                // its flag is then cleared.
                if (((requestedProps & AppearancePropFlags.FontSizeInPoints) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints))
                {
                    appearance.FontData.SizeInPoints = captionFont.SizeInPoints;
                    requestedProps = requestedProps & ~AppearancePropFlags.FontSizeInPoints;
                }

                if (((requestedProps & AppearancePropFlags.FontName) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName) )
                {
                    appearance.FontData.Name = captionFont.Name;
                    requestedProps = requestedProps & ~AppearancePropFlags.FontName;
                }

                if ( ((requestedProps & AppearancePropFlags.FontBold) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold) )
                {
                    // The DefaultableBoolean is set explicitly to True or False from the font,
                    // never left at Default; the same holds for italic, underline and strikeout
                    // below.
                    if ( captionFont.Bold )
                        appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    else
                        appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;

                    requestedProps = requestedProps & ~AppearancePropFlags.FontBold;
                }

                if ( ((requestedProps & AppearancePropFlags.FontItalic) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic) )
                {
                    if ( captionFont.Italic )
                        appearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                    else
                        appearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;

                    requestedProps = requestedProps & ~AppearancePropFlags.FontItalic;
                }

                if ( ((requestedProps & AppearancePropFlags.FontUnderline) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline) )
                {
                    if ( captionFont.Underline )
                        appearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
                    else
                        appearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;

                    requestedProps = requestedProps & ~AppearancePropFlags.FontUnderline;
                }

                if ( ((requestedProps & AppearancePropFlags.FontStrikeout) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout) )
                {
                    if ( captionFont.Strikeout )
                        appearance.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.True;
                    else
                        appearance.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;

                    requestedProps = requestedProps & ~AppearancePropFlags.FontStrikeout;
                }
            }

            #endregion

            #region Resolve Default Values (Glass)
            
			// Glass defaults run before the border style defaults. So on glass they decide
			// BackColor, ForeColor and BorderColor2, while BackGradientStyle may remain requested
			// for the switch below.
			if ( resolveAsGlass )
			{
				if ( ((requestedProps & AppearancePropFlags.BackColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					appearance.BackColor = Color.Transparent;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				// for glass areas, use no gradient if the BackColor is transparent
				if ( ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
				{
					// The gradient is turned off only when DWM composition is enabled and the back
					// colour resolved to transparent. Otherwise the flag stays requested and the
					// border style defaults may set it.
					if ( NativeWindowMethods.IsDWMCompositionEnabled && appearance.BackColor == Color.Transparent )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}
				}
				
				if ( ((requestedProps & AppearancePropFlags.ForeColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
				{
					// The form is the toolbars manager's dock container; a null manager or a
					// container that is not a Form gives no form and so the non-maximized branch.
					Form form = this.ToolbarsManager != null ? this.ToolbarsManager.DockWithinContainer as Form : null;

					// A maximized form gets white caption text; any other state gets black text.
					if ( form != null && form.WindowState == FormWindowState.Maximized )
					{
						appearance.ForeColor = Color.White;
					}
					else
					{
						Color foreColor = Color.Black;

						// when the form is inactive, mix a little bit of the Control to the caption area text color.  this 
						// emulates the effect that Vista has on the font color when Aero is disabled
						//
						if ( !isActive )
							foreColor = DrawUtility.CombineRgbColors( foreColor, 0.6M, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, 0.4M ); 

						// The weights 0.6 and 0.4 keep an inactive caption's text mostly black.
						appearance.ForeColor = foreColor;
					}

					requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
				}

				if ( ((requestedProps & AppearancePropFlags.BorderColor2) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					// On glass, BorderColor2 uses a fixed RGB colour whatever the active state.
					appearance.BorderColor2 = Color.FromArgb( 100, 112, 122 );
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
				}
            }

            #endregion

            #region Defaults Based On Environment

            // Colour defaults then depend on the form border style in effect; a style not listed
            // here adds nothing.
            switch (this.ToolbarsManager.CurrentToolbarFormBorderStyle)
            {
                case ToolbarFormBorderStyle.NonThemed:
                {
                    if ( ((requestedProps & AppearancePropFlags.BackColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                    {
                        // Non-themed borders use the Office 2007 caption gradient. An inactive
                        // form uses the system inactive caption colour under high contrast, and
                        // otherwise the gradient colour blended 0.6 to 0.4 with the inactive
                        // caption colour.
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientDark;
						
						if ( !isActive )
                            color = Utilities.IsHighContrast ? SystemColors.InactiveCaption : DrawUtility.CombineRgbColors( color, 0.6M, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, 0.4M );

						appearance.BackColor = color;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ( ((requestedProps & AppearancePropFlags.BackColor2) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
                    {
                        // BackColor2 has no high contrast branch, so an inactive form always gets
                        // the blend.
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientLight;

                        if ( !isActive )
                            color = DrawUtility.CombineRgbColors( color, 0.6M, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, 0.4M );

                        appearance.BackColor2 = color;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }

                    if ( ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
                    {
                        // Don't set the gradient style when highcontrast in case the 
                        // user is calculating backcolor2 himself.
                        //
                        if ( !Utilities.IsHighContrast )
                        {
                            appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop20;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                    }

                    if ( ((requestedProps & AppearancePropFlags.ForeColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
                    {
                        // ForeColor follows the same active, high contrast and blend rules as
                        // BackColor.
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaForeColor;
                        
						if ( !isActive )
                            color = Utilities.IsHighContrast ? SystemColors.InactiveCaptionText : DrawUtility.CombineRgbColors( color, 0.6M, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, 0.4M ); 

						appearance.ForeColor = color;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }

                    break;
                }

                case ToolbarFormBorderStyle.ThemedThin:
                {
                    // Thin themed borders take the text colour from the window theme and
                    // backgrounds from system caption colours. No gradient style is set here, so
                    // BackGradientStyle may stay requested on return.
                    if ( ((requestedProps & AppearancePropFlags.ForeColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
                    {
                        appearance.ForeColor = isActive ? XPThemes.Window.GetThemeSystemColor(SystemColor.CaptionText) : XPThemes.Window.GetThemeSystemColor(SystemColor.InactiveCaptionText);
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }
			
                    if ( ((requestedProps & AppearancePropFlags.BackColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                    {
                        appearance.BackColor = isActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ( ((requestedProps & AppearancePropFlags.BackColor2) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
                    {
                        // 27 and 28 are the system color indexes of the active and inactive caption gradient colors
                        appearance.BackColor2 = isActive ? NativeWindowMethods.GetSystemColor( 27 ) : NativeWindowMethods.GetSystemColor( 28 );
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }

                    break;
                }

                case ToolbarFormBorderStyle.ThemedThick:
                {
                    // Thick themed borders use system caption colours for background and text,
                    // with a horizontal gradient between the two caption colours.
                    if ( ((requestedProps & AppearancePropFlags.BackColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                    {
                        appearance.BackColor = isActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ( ((requestedProps & AppearancePropFlags.BackColor2) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
                    {
                        // 27 and 28 are the system color indexes of the active and inactive caption gradient colors
                        appearance.BackColor2 = isActive ? NativeWindowMethods.GetSystemColor( 27 ) : NativeWindowMethods.GetSystemColor( 28 );
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }

                    if ( ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
                    {
                        appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ( ((requestedProps & AppearancePropFlags.ForeColor) > 0) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
                    {
                        appearance.ForeColor = isActive ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }

                    break;
                }
            }

            #endregion
        }

        /// <summary>
        /// Uses the selected tab only while the tab page is in view; otherwise the tab is null, so
        /// only ribbon-level settings contribute.
        /// </summary>
        internal void ResolveTabClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			RibbonTab tab = this.IsTabPageInView ? this.SelectedTab : null;
			this.ResolveTabClientAreaAppearance( tab, ref appearance, ref requestedProps );
        }

		internal void ResolveTabClientAreaAppearance(RibbonTab tab, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Settings are looked up at three levels (the tab, its contextual tab group and the
			// ribbon), each null when absent or not yet created.
			RibbonTabSettings tabSettings = tab == null || !tab.HasSettings ? null : tab.Settings;
			RibbonTabSettings tabGroupSettings = tab == null || tab.ContextualTabGroup == null || !tab.ContextualTabGroup.HasTabSettings ? null : tab.ContextualTabGroup.TabSettings;
			RibbonTabSettings ribbonSettings = this.HasTabSettings ? this.TabSettings : null;
			// isActive is true when the tab provider reports the Active state bit for this tab.
			bool isActive = 0 != (Infragistics.Win.UltraWinTabs.TabState.Active & this.TabProvider.GetTabItemState( tab ));

            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            #region Get the UIRoles

            UIRole uiRole;
            
            // A minimized ribbon uses the drop-down tab page role instead of the tab page role.
            if ( this.IsMinimized )
                uiRole = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabPageDropDown, out resolutionOrder);
            else
                uiRole = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabPage, out resolutionOrder);
            
            #endregion

			#region Resolve From Roles And Control

			// When active, Selected appearances are merged first, in the order tab, contextual
			// group, ribbon, so the most specific level is consulted first.
			if ( isActive )
			{
				if ( resolutionOrder.UseStyleBefore && uiRole != null )
					uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );

				if ( resolutionOrder.UseControlInfo )
				{
					if ( tabSettings != null && tabSettings.HasSelectedAppearance )
						tabSettings.SelectedAppearance.MergeData( ref appearance, ref requestedProps );

					if ( tabGroupSettings != null && tabGroupSettings.HasSelectedAppearance )
						tabGroupSettings.SelectedAppearance.MergeData( ref appearance, ref requestedProps );

					if ( ribbonSettings != null && ribbonSettings.HasSelectedAppearance )
						ribbonSettings.SelectedAppearance.MergeData( ref appearance, ref requestedProps );
				}

				if ( resolutionOrder.UseStyleAfter && uiRole != null )
					uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Selected );
			}

			if ( resolutionOrder.UseStyleBefore && uiRole != null )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // ClientAreaAppearance at all three levels is merged before the general Appearance at
            // any level. So even a ribbon-level client area setting is consulted ahead of a tab's
            // general appearance.
            if ( resolutionOrder.UseControlInfo )
            {                
				if ( tabSettings != null && tabSettings.HasClientAreaAppearance )
                    tabSettings.ClientAreaAppearance.MergeData( ref appearance, ref requestedProps );

				if ( tabGroupSettings != null && tabGroupSettings.HasClientAreaAppearance )
                    tabGroupSettings.ClientAreaAppearance.MergeData( ref appearance, ref requestedProps );

				if ( ribbonSettings != null && ribbonSettings.HasClientAreaAppearance )
                    ribbonSettings.ClientAreaAppearance.MergeData( ref appearance, ref requestedProps );

				if ( tabSettings != null && tabSettings.HasAppearance )
					tabSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				if ( tabGroupSettings != null && tabGroupSettings.HasAppearance )
                    tabGroupSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				if ( ribbonSettings != null && ribbonSettings.HasAppearance )
                    ribbonSettings.Appearance.MergeData( ref appearance, ref requestedProps );
			}

			// The after-style pass uses the same Normal state as the before-style pass.
			if ( resolutionOrder.UseStyleAfter && uiRole != null )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			#endregion

			#region Defaults Based On The Environment

			// ThemedElementAlpha is set whenever requested, without a HasPropertyBeenSet check;
			// XOR clears the flag, since it is known to be set.
			if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
			{
				appearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
				requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
			}

			// Colour defaults depend on the resolved toolbar style; OfficeXP and unlisted styles
			// add none.
			switch (this.ToolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Office2007:
				{
					bool isContextualTab = tab != null && tab.ContextualTabGroup != null;

					// Contextual colours apply only to a contextual tab in the Active state; a
					// plain tab or an inactive contextual tab gets the ribbon tab area colours.
					bool isTabActive = isActive && isContextualTab;

					if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						if ( isTabActive )
							appearance.BackColor = Office2007ColorTable.Colors.ContextualTabClientAreaGradientDark;
						else
							appearance.BackColor = Office2007ColorTable.Colors.RibbonTabAreaBackColorGradientDark;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					{
						if ( isTabActive )
							appearance.BackColor2 = Office2007ColorTable.Colors.ContextualTabClientAreaGradientLight;
						else
							appearance.BackColor2 = Office2007ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
						
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.GlassTop20;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}

					if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						// High contrast overrides both the contextual and the normal border colour
						// with the system ControlDark colour.
						if ( Utilities.IsHighContrast )
							appearance.BorderColor = SystemColors.ControlDark;
						else if ( isTabActive )
							appearance.BorderColor = Office2007ColorTable.Colors.ContextualTabSelectedBorderColor;
						else
							appearance.BorderColor = Office2007ColorTable.Colors.TabBorderColor;

						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}

					break;
				}

				case ToolbarStyle.Office2003:
				case ToolbarStyle.VisualStudio2005:
				{
					Color color;
					Color color2;

					color = this.MSColors.ToolbarGradientLight;
					color2 = this.MSColors.ToolbarGradientDark;

					// The toolbar gradient colours, light first and dark second, go to
					// RibbonTab.AdjustAppearancePropertiesForTabOrientation together with the tab
					// orientation, and requestedProps is passed by reference.
					RibbonTab.AdjustAppearancePropertiesForTabOrientation(this.TabManager.TabOrientationResolved, color, color2, ref appearance, ref requestedProps);

					if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						// VisualStudio2005 borders use the popup menu border colour, and
						// Office2003 borders use the tool border colour.
						if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.VisualStudio2005 )
							appearance.BorderColor = this.MSColors.PopupMenuBorder;
						else
							appearance.BorderColor = this.MSColors.ToolBorder;

						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}

					break;
				}

				case ToolbarStyle.OfficeXP:
					// OfficeXP adds no defaults and leaves any remaining flags requested.
					break;
			}

			#endregion
		}

		#endregion	// Private Methods
    }
}
