/*
 * Internal and private helpers of the partial Ribbon class. They resolve appearances for the Quick
 * Access Toolbar areas, the ribbon area, the tab area and the tab header area, manage which ribbon
 * item has keyboard focus, change the selected tab, and keep contextual tab groups and the
 * selected tab consistent with the Tabs collection. Each appearance resolver uses the same
 * layering: the application style role before the control's own settings, then those settings,
 * then the role again, then built-in defaults. Each default step fills only properties that are
 * still requested and unset, and clears each flag it satisfies, so later steps skip it. The
 * BringIntoView overloads check that a group or tool can be shown before they pass its UI element
 * on.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    
    /// <summary>
    /// Represents the ribbon associated with an UltraToolbarsManager.
    /// </summary>
    public partial class Ribbon : Infragistics.Shared.SubObjectBase, System.Runtime.Serialization.ISerializable, IDeserializationCallback
        , IKeyTipContainer
    {
        #region Internal Methods

        #region ResolveQatTopAreaAppearance

        /// <summary>
        /// Builds the QAT top area appearance in four stages: the style and control layers, then
        /// glass-area defaults, then defaults for the resolved ToolbarStyle, and last a blend with
        /// the caption area when the caption is drawn inactive off glass. The glass defaults come
        /// before the style defaults and clear their flags, so on glass they take precedence over
        /// the style defaults.
        /// </summary>
        internal void ResolveQatTopAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The resolution order decides whether the application style role is used before the
            // control's own QAT settings, after them, or not at all, and whether those settings
            // are used.
            AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            // Get the role and resolve the appearance if before ribbon area has been requested.
            AppStyling.UIRole role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.QuickAccessToolbarTop);
            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // Resolve the appearance from the current state of the control.
            if (order.UseControlInfo)
                this.QuickAccessToolbar.Settings.MergeAppearance(QuickAccessToolbarSettings.AppearanceIds.TopArea, ref appearance, ref requestedProps);

            // The role is used a second time here when the resolution order puts the style after
            // the control's own settings.
            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            if ( this.IsOnGlassArea )
            {
				// form is null when there is no manager or the container is not a Form, so
				// isMaximized is false and the non-maximized branch applies.
				Form form = (this.ToolbarsManager != null) ? (this.ToolbarsManager.DockWithinContainer as Form) : null;
				bool isMaximized = form != null && form.WindowState == FormWindowState.Maximized;

                // Each default below is written only when the caller still requests the property
                // and no earlier source has set it. The flag is then cleared so later steps in
                // this method leave the value alone.
                if ((requestedProps & AppearancePropFlags.BackColorAlpha) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
                {
                    // A maximized form gets an opaque back color; otherwise the back color uses
                    // the alpha level.
                    if ( isMaximized )
                        appearance.BackColorAlpha = Alpha.Opaque;
                    else
                        appearance.BackColorAlpha = Alpha.UseAlphaLevel;

                    requestedProps &= ~AppearancePropFlags.BackColorAlpha;
                }

                // On a maximized form the top area gets fixed RGB colors for its background and
                // borders, with no gradient.
                if ( isMaximized )
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Color.FromArgb(104, 119, 133);
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    // AlphaLevel 200 is applied only when BackColorAlpha is Opaque, for example
                    // after the maximized branch above made it opaque. With UseAlphaLevel it is
                    // not defaulted here.
                    if ((requestedProps & AppearancePropFlags.AlphaLevel) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel) && appearance.BackColorAlpha == Alpha.Opaque)
                    {
                        appearance.AlphaLevel = 200;
                        requestedProps &= ~AppearancePropFlags.AlphaLevel;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Color.FromArgb(78, 83, 93);
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        appearance.BorderColor2 = Color.FromArgb(105, 113, 130);
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                }
                else
                {
					// When not maximized, only the border colors get defaults.
					if ( (requestedProps & AppearancePropFlags.BorderColor) > 0 
						&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                    {
                        appearance.BorderColor = Color.FromArgb( 157, 165, 177 );
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        // BorderColor2 copies whatever BorderColor now holds, whether it came from
                        // an earlier source or from the default just above.
                        appearance.BorderColor2 = appearance.BorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                }
            }

            // Style defaults fill whatever is still requested after the glass step. Styles not
            // listed in this switch add nothing.
            switch ( this.ToolbarsManager.StyleResolved )
            {
                case ToolbarStyle.Office2007:
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.RibbonQATTopBackColorGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = Office2007ColorTable.Colors.RibbonQATTopBackColorGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        // In high contrast the gradient is turned off and the dark back color is
                        // drawn flat. Otherwise a glass-style gradient uses both back colors.
                        if (Utilities.IsHighContrast)
                            appearance.BackGradientStyle = GradientStyle.None;
                        else
                            appearance.BackGradientStyle = GradientStyle.GlassTop50;

                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.RibbonQATBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonQATLowerBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                    break;
                }
                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = this.MSColors.ToolbarGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = this.MSColors.ToolbarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        // Office2003 borders use the dark toolbar gradient color, and
                        // VisualStudio2005 uses the popup menu border color. BorderColor2 gets no
                        // default for these styles.
                        Color color = this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003 ? 
                            this.MSColors.ToolbarGradientDark :
                            this.MSColors.PopupMenuBorder;

                        appearance.BorderColor = color;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                }
                case ToolbarStyle.Office2000:
                case ToolbarStyle.OfficeXP:
                {
                    // OfficeXP uses a lightened copy of the manager's default back color, and
                    // Office2000 uses it unchanged. The same color goes to both the background and
                    // the border, so the border matches the background.
                    Color backColor = this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP ?
                        UltraToolbarsManager.LightenColor(this.ToolbarsManager.DefaultBackColor) :
                        this.ToolbarsManager.DefaultBackColor;

                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = backColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = backColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;
                }
            }

            // When the caption is drawn inactive and the ribbon is not on glass, the top area
            // colors are blended with the caption area colors. These assignments do not check
            // requestedProps or HasPropertyBeenSet, so they change the four colors even when the
            // caller did not request them.
            if ( !this.DrawCaptionAsActive && !this.IsOnGlassArea )
            {
                AppearanceData captionAppearance = new AppearanceData();
                // The caption area is resolved into its own AppearanceData with its own flags, so
                // the caller's appearance and requestedProps are not touched by this lookup.
                AppearancePropFlags captionProps = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BorderColor2;
                this.ResolveCaptionAreaAppearance( ref captionAppearance, ref captionProps );

                // Each blend passes weight .6 for the QAT color and .4 for the caption color. A
                // color that the caption resolution did not set keeps its QAT value.
                if ( captionAppearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    appearance.BackColor = DrawUtility.CombineRgbColors( appearance.BackColor, .6m, captionAppearance.BackColor, .4m);

                if ( captionAppearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                    appearance.BackColor2 = DrawUtility.CombineRgbColors( appearance.BackColor2, .6m, captionAppearance.BackColor2, .4m);

                if ( captionAppearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                    appearance.BorderColor = DrawUtility.CombineRgbColors( appearance.BorderColor, .6m, captionAppearance.BorderColor, .4m );

                if ( captionAppearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
                    appearance.BorderColor2 = DrawUtility.CombineRgbColors( appearance.BorderColor2, .6m, captionAppearance.BorderColor2, .4m );
            }
        }

        #endregion // ResolveQatTopAreaAppearance

        #region ResolveQatBottomAreaAppearance

        /// <summary>
        /// Resolves the QAT bottom area appearance with the same style and control layering as the
        /// top area, then fills defaults for the resolved ToolbarStyle. There is no glass handling
        /// and no caption blending here.
        /// </summary>
        internal void ResolveQatBottomAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            // Get the role and resolve the appearance if before ribbon area has been requested.
            AppStyling.UIRole role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.QuickAccessToolbarBottom);
            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // Resolve the appearance from the current state of the control.
            if (order.UseControlInfo)
                this.QuickAccessToolbar.Settings.MergeAppearance(QuickAccessToolbarSettings.AppearanceIds.BottomArea, ref appearance, ref requestedProps);

            // Get the role and resolve the appearance if after ribbon area has been requested.
            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // The default case leaves every still-requested property unresolved for the caller,
            // and the flags stay set.
            switch (this.ToolbarsManager.StyleResolved)
            {
                default:
                    break;

                case ToolbarStyle.Office2007:
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.RibbonQATBottomBackColorGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = Office2007ColorTable.Colors.RibbonQATBottomBackColorGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.RibbonQATBottomBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        // Both border colors come from the same bottom border color table entry.
                        appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonQATBottomBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                    break;
                }
                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = this.MSColors.ToolbarGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = this.MSColors.ToolbarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        Color color = this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003 ?
                            this.MSColors.ToolbarGradientDark :
                            this.MSColors.PopupMenuBorder;

                        appearance.BorderColor = color;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                }
                case ToolbarStyle.Office2000:
                case ToolbarStyle.OfficeXP:
                {
                    // As for the top area, OfficeXP lightens the manager's default back color and
                    // Office2000 uses it unchanged, for both the background and the border.
                    Color backColor = this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP ?
                        UltraToolbarsManager.LightenColor(this.ToolbarsManager.DefaultBackColor) :
                        this.ToolbarsManager.DefaultBackColor;

                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = backColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = backColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                }
            }
        }

        #endregion // ResolveQatBottomAreaAppearance

        #region ResolveRibbonAreaAppearance

		/// <summary>
		/// Resolves the ribbon area appearance through the style and control layers. If the back
		/// color is still requested afterwards, it is forced to transparent.
		/// </summary>
		internal void ResolveRibbonAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
			// GetRole below assigns order through its out parameter, so the value returned here is
			// replaced before it is read.
			AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            // Get the role and resolve the appearance if before ribbon area has been requested.
            AppStyling.UIRole role = StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.Ribbon, out order );
            if ( order.UseStyleBefore && role != null )
                role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

            // Resolve the appearance from the current state of the control.
            if ( order.UseControlInfo && this.HasRibbonAreaAppearance )
                this.RibbonAreaAppearance.MergeData( ref appearance, ref requestedProps );

            // Get the role and resolve the appearance if after ribbon area has been requested.
            if ( order.UseStyleAfter && role != null )
                role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

            // Unlike the QAT defaults, this does not check HasPropertyBeenSet. Any back color an
            // earlier layer set while leaving the flag requested is replaced by Transparent. The
            // XOR clears the flag because the check has just shown that it is set.
            if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
            {
                appearance.BackColor = Color.Transparent;

                // Remove the back color flag so no one else can mess it up
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }

        #endregion // ResolveRibbonAreaAppearance

        #region ResolveTabAreaAppearance

        /// <summary>
        /// Resolves the tab area appearance through the style and control layers. An unset back
        /// color then falls back to the caption area color on glass, or to transparent otherwise.
        /// </summary>
        internal void ResolveTabAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            // Get the role and resolve the appearance if before ribbon area has been requested.
            AppStyling.UIRole role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabItemArea, out order);
            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // Resolve the appearance from the current state of the control.
            if (order.UseControlInfo && this.HasTabAreaAppearance)
                this.TabAreaAppearance.MergeData(ref appearance, ref requestedProps);

            // Get the role and resolve the appearance if after ribbon area has been requested.
            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            if ( (requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
            {
                // On glass the back color is resolved from the caption area, using the current
                // active state of the caption. A local mask is used, so the caller's
                // requestedProps still has BackColor set afterwards.
                if ( this.IsOnGlassArea )
                {
                    AppearancePropFlags requestMask = AppearancePropFlags.BackColor;
                    this.ResolveCaptionAreaAppearance(this.DrawCaptionAsActive, false, ref appearance, ref requestMask);
                }
                else
                {
                    // Off glass the tab area is transparent and the flag is cleared.
                    appearance.BackColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }
        }

        #endregion // ResolveTabAreaAppearance

        #region ResolveTabHeaderAreaAppearance

        /// <summary>
        /// Static, so it uses no ribbon state. Whenever BackColor is requested it becomes
        /// Transparent, even if it was already set.
        /// </summary>
        internal static void ResolveTabHeaderAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;

                // Remove the back color flag so no one else can mess it up
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }

        #endregion // ResolveTabHeaderAreaAppearance

        #region SetItemWithFocus

        /// <summary>
        /// Moves keyboard focus from the current ribbon item to newItemWithFocus, which may be null
        /// to clear focus. The old item is deactivated and the new one activated, and each is
        /// invalidated so it repaints.
        /// </summary>
        internal void SetItemWithFocus( RibbonItem newItemWithFocus )
        {
            RibbonItem oldItemWithFocus = this.itemWithFocus;

            // The field is replaced before the old item is deactivated, so anything that reads
            // itemWithFocus during Deactivate or Activate already sees the new item. Passing the
            // current item again deactivates it and then activates it again.
            this.itemWithFocus = newItemWithFocus;

            if (null != oldItemWithFocus)
            {
                oldItemWithFocus.Deactivate();
				oldItemWithFocus.Invalidate( );
            }

            if (null != this.itemWithFocus)
            {
                this.itemWithFocus.Activate();
				this.itemWithFocus.Invalidate( );
            }
        }

        #endregion // SetItemWithFocus

        #region SetNestedItemWithFocus

        /// <summary>
        /// Routes focus to the object that owns the item. Top-level items and tools that are not in
        /// a group are focused here, drop-down buttons go to their tab, and group-owned tools and
        /// dialog box launchers go to their group. newItemWithFocus must not be null, because its
        /// ItemType is read first.
        /// </summary>
        internal void SetNestedItemWithFocus( RibbonItem newItemWithFocus, bool bringIntoView )
        {
            RibbonGroup toolGroup = null;
            switch (newItemWithFocus.ItemType)
            {
                case RibbonItemType.TabItem:
                case RibbonItemType.TabItemToolbarTool:
                case RibbonItemType.QatTool:
                case RibbonItemType.ApplicationMenu:
                case RibbonItemType.SystemMenu:
                    this.SetItemWithFocus(newItemWithFocus);
                    return;

                // Forward the RibbonGroupDropDownButton to the Tab.
                case RibbonItemType.RibbonGroupDropDownButton:
                    ((RibbonGroup)newItemWithFocus.Context).Tab.SetNestedItemWithFocus(newItemWithFocus, bringIntoView);
                    return;

                case RibbonItemType.RibbonTool:
                    ToolBase tool = newItemWithFocus.Context as ToolBase;
                    // A tool that is not owned by a ribbon group, or a context that is not a
                    // ToolBase, is focused at the ribbon level.
                    if (null == tool || false == tool.OwnerIsRibbonGroup)
                    {
                        this.SetItemWithFocus(newItemWithFocus);
                        return;
                    }
                    toolGroup = tool.OwningRibbonGroup;
                    break;

                case RibbonItemType.RibbonGroupDialogBoxLauncher:
                    toolGroup = newItemWithFocus.Context as RibbonGroup;
                    break;
            }

            // Item types not listed above, or a dialog box launcher whose Context is not a
            // RibbonGroup, are focused at the ribbon level.
            if (toolGroup == null)
            {
                this.SetItemWithFocus(newItemWithFocus);
                return;
            }

            toolGroup.SetNestedItemWithFocus(newItemWithFocus, bringIntoView);
        }

        #endregion // SetNestedItemWithFocus

        #region SetSelectedTab

        /// <summary>
        /// Selects the tab with events allowed, by passing false for forceSkipEvents.
        /// </summary>
        internal void SetSelectedTab( RibbonTab tab, bool expandRibbonIfCollapsed )
        {
			this.SetSelectedTab( tab, expandRibbonIfCollapsed, false );
        }

		/// <summary>
		/// Changes the selected tab by one of two paths. The first goes through the tab manager,
		/// which can reject the change. The second is used while the ribbon is minimized and its
		/// tab popup is closed: the selection events are fired directly. Either way the tab is
		/// scrolled into view when it changed, and the ribbon can drop down if it is minimized.
		/// </summary>
		internal void SetSelectedTab( RibbonTab tab, bool expandRibbonIfCollapsed, bool forceSkipEvents )
		{
			// The previous value of isSettingSelectingTab is saved and restored in finally, so
			// nested calls leave it as they found it.
			bool saveIsSettingSelectingTab = this.isSettingSelectingTab;
			this.isSettingSelectingTab = true;
			try
			{
				RibbonTab prevTab = this.SelectedTab;

				// The tab manager path is taken when the ribbon is expanded, when the tab popup is
				// open, or when events are to be skipped.
				if ( ! this.IsMinimized || this.IsTabPopupOpen || forceSkipEvents  )
				{
					this.InitializeTabManagerSelectedTab( tab, forceSkipEvents );

					// Protect against the event handler cancelling the selection
					//
					if ( tab == this.TabManager.SelectedTabItem )
					{
						// selectedTab is updated only when the tab manager really selected this
						// tab. If a handler cancelled, the old selection stays.
						this.selectedTab = tab;

						// The previous tab's hosted controls are hidden only when the selection
						// actually changed.
						if ( prevTab != null && prevTab != tab )
							prevTab.HideContainedControls( );

						// The tab area element is marked dirty so that its child elements are
						// rebuilt for the new tab.
						UIElement ribbonElem = this.GetRibbonElement( typeof( RibbonTabAreaUIElement ) );
						if ( null != ribbonElem )
							ribbonElem.DirtyChildElements( );
					}
				}
				else if ( this.selectedTab != tab )
				{
					// Allow firing the events even when tab popup is not open.
					// 
					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					// If toolbars manager is null then process through to set the selected
					// tab.
					// 
					if ( null != toolbarsManager )
					{
						// In this path the tab manager is skipped and selectedTab differs from
						// tab. The Before event is fired, and AfterRibbonTabSelected follows only
						// when the change is applied.
						BeforeRibbonTabSelectedEventArgs ea = new BeforeRibbonTabSelectedEventArgs( tab );
						toolbarsManager.FireEvent( ToolbarEventIds.BeforeRibbonTabSelected, ea );

						// Don't cancel the selected tab change while design time.
						// 
						if ( toolbarsManager.EnforceOffice2007Resolution || ! ea.Cancel )
						{
							// When EnforceOffice2007Resolution is true, the Before event's Cancel
							// flag is ignored and the change always goes through.
							this.selectedTab = tab;

							toolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonTabSelected, new RibbonTabEventArgs( tab ) );
						}
					}
					else
						this.selectedTab = tab;
				}

				// The tab is scrolled into view only when it ended up selected and was not
				// selected before.
				if ( this.selectedTab == tab && prevTab != tab )
					this.BringIntoView( tab, false, false );

				if ( expandRibbonIfCollapsed && this.IsMinimized )
				{
					// DropDown is called only when no tab menu agent exists, or when the agent is
					// neither opening nor open, so a popup already on its way is not opened twice.
					if ( null == this.tabMenuAgent || 
						( ! this.tabMenuAgent.IsOpening && ! this.tabMenuAgent.IsOpen ) )
						this.DropDown( );
				}
			}
			finally
			{
				// The flag is restored even when an exception is thrown. The NotifyPropChange call
				// after this block runs only on normal exit, and it runs even when the selection
				// was cancelled or did not change.
				this.isSettingSelectingTab = saveIsSettingSelectingTab;
			}

			// Announce the SelectedTab property as modified.
			// 
			this.NotifyPropChange( PropertyIds.SelectedTab );
		}

		#endregion // SetSelectedTab

		#region SelectTabViaDesigner

		/// <summary>
		/// Selects a tab item through the tab manager with events allowed. If a tab ended up
		/// selected while the manager is customizing, the customize dialog is told which tab is now
		/// selected.
		/// </summary>
		internal void SelectTabViaDesigner( Infragistics.Win.UltraWinTabs.ITabItem tabItem )
		{
			this.InitializeTabManagerSelectedTab( tabItem, false );

			if ( null != this.TabManager.SelectedTabItem
				&& null != this.toolbarsManager && this.toolbarsManager.Customizing )
				this.toolbarsManager.CustomizeDialog.OnTabClicked( this.SelectedTab );
		}
		#endregion //SelectTabViaDesigner

		#region SyncAppearances

		/// <summary>
		/// Passes the shared appearances collection to the ribbon's own appearance holder and to
		/// each child settings object and collection. Children that have not been created yet
		/// (their fields are null) are skipped.
		/// </summary>
		internal void SyncAppearances( AppearancesCollection appearances )
		{
			if ( null != this.appearances )
				this.appearances.Appearances = appearances;

			if ( null != this.tabSettings )
				this.tabSettings.SyncAppearances( appearances );

			if ( null != this.groupSettings )
				this.groupSettings.SyncAppearances( appearances );

			if ( null != this.tabs )
				this.tabs.SyncAppearances( appearances );

			if ( null != this.contextualTabGroups )
				this.contextualTabGroups.SyncAppearances( appearances );

			if ( null != this.applicationMenu )
				this.applicationMenu.SyncAppearances( appearances );

			if ( null != this.quickAccessToolbar )
				this.quickAccessToolbar.SyncAppearances( appearances );

			if ( null != this.tabItemToolbar )
				this.tabItemToolbar.SyncAppearances( appearances );
		}

		#endregion // SyncAppearances

		#region ToggleItemWithFocus

		/// <summary>
		/// Turns keyboard focus on or off. When nothing has focus, the first available item is
		/// chosen in this order: the selected tab, the application menu, the system menu, a QAT
		/// item, then a tab item toolbar item. Returns whether focus was set. Clearing focus always
		/// returns true.
		/// </summary>
		internal bool ToggleItemWithFocus()
		{
			bool result;
			if (null == this.itemWithFocus)
			{
				RibbonItem item = null;
				// The selected tab is chosen only when the ribbon is expanded, at least one tab is
				// visible and a tab is selected.
				if (false == this.IsMinimized && this.Tabs.VisibleTabsCount > 0 &&
					this.SelectedTab != null)
				{
					item = new RibbonItem(RibbonItemType.TabItem, this.SelectedTab);
				}

				if (null == item)
				{
					// Exactly one of the application menu, system menu or QAT candidates is tried
					// here. CreateQatItem can still return null.
					if (this.IsApplicationMenuVisible)
						item = new RibbonItem(RibbonItemType.ApplicationMenu, this);
					else if (this.IsSystemMenuVisibleInCaption(true))
						item = new RibbonItem(RibbonItemType.SystemMenu, this);
					else
						item = this.CreateQatItem(true, null, true, true);
				}

				// The tab item toolbar is the last candidate. If it also yields null,
				// SetItemWithFocus(null) leaves nothing focused and the result is false.
				if (null == item)
					item = this.CreateTabItemToolbarItem(true, null);

				this.SetItemWithFocus(item);

				result = null != this.itemWithFocus;
			}
			else
			{
				this.SetItemWithFocus(null);
				result = true;
			}
			return result;
		}
		#endregion //ToggleItemWithFocus

		#region VerifyContextualTabs

		/// <summary>
		/// Makes contextual tab groups and Tabs agree in two passes. First, each group drops the
		/// tabs that have a negative Index or that now point to another group. Then each tab in
		/// Tabs that refers to a group is either detached from that group or added to its Tabs.
		/// </summary>
		internal void VerifyContextualTabs( )
		{	
			for ( int i = 0; i < this.ContextualTabGroups.Count; i++ )
			{
				ContextualTabGroup group = this.ContextualTabGroups[i];
				// Iterating backwards lets RemoveAt run without moving entries that have not been
				// checked yet.
				for ( int j = group.Tabs.Count - 1; j >= 0; j-- )
				{
					if ( group.Tabs[j].Index < 0 || group.Tabs[j].ContextualTabGroup != group )
						group.Tabs.RemoveAt( j );
				}
			}

            // Add tabs to the contextual tab group only if they've been added to the tabs collection.
            // 
			for ( int i = 0; i < this.Tabs.Count; i++ )
			{
				RibbonTab tab = this.Tabs[i];
				if ( tab.ContextualTabGroup != null )
				{
					// A group with a negative Index, or one that belongs to another ribbon, is
					// removed from the tab. A tab whose ContextualTabGroupIndex is negative is not
					// yet in its group's Tabs and is added.
					if ( tab.ContextualTabGroup.Index < 0 || tab.ContextualTabGroup.Ribbon != this )
						tab.ContextualTabGroup = null;
					else if ( tab.ContextualTabGroupIndex < 0 )
						tab.ContextualTabGroup.Tabs.Add( tab );
				}
			}
		}

		#endregion // VerifyContextualTabs

		#region VerifySelectedTab

		/// <summary>
		/// Replaces SelectedTab when it no longer fits. A missing, foreign, removed or disposed tab
		/// falls back to the first visible tab, or to null if no tab is visible. A hidden tab falls
		/// back to a neighbour at design time and to the first visible tab at run time. The
		/// designer's add tab is never selected.
		/// </summary>
		internal void VerifySelectedTab()
		{
			RibbonTab result = this.SelectedTab;

			if (null == this.SelectedTab || this.SelectedTab.Ribbon != this ||
				this.SelectedTab.Index < 0 || this.SelectedTab.Disposed)
			{
				if (this.Tabs.VisibleTabsCount > 0)
					result = (RibbonTab)this.TabManager.FirstVisibleTabItem;
				else
					result = null;
			}
			else if (false == this.SelectedTab.VisibleResolved)
			{
				// At design time the next visible tab is preferred. If there is none, or it is the
				// designer's add tab, the previous visible tab is used.
				if (this.IsDesignMode)
				{
					result = (RibbonTab)this.TabManager.GetNextVisibleTabItem(this.SelectedTab, false);
					if (null == result || result == this.DesignerAddTab)
						result = (RibbonTab)this.TabManager.GetPreviousVisibleTabItem(this.SelectedTab, false);
				}
				else
					result = (RibbonTab)this.TabManager.FirstVisibleTabItem;
			}

			// Whichever rule produced the designer's add tab, the result becomes null instead.
			if (result == this.DesignerAddTab)
				result = null;

			// The setter is called even when result equals the current tab.
			this.SelectedTab = result;
		}

		#endregion // VerifySelectedTab

		#endregion // Internal Methods

		#region Private Methods

		#region BringIntoView

		/// <summary>
		/// Checks that the group can be shown and then passes its element and layout on. The checks
		/// run in order: null group, group belongs to another ribbon, hidden group, hidden ribbon,
		/// missing or hidden tab. The first failure wins. It is thrown only when canThrowExceptions
		/// is true; otherwise the method returns without doing anything.
		/// </summary>
		private void BringIntoView(RibbonGroup group, bool canThrowExceptions)
		{
			Exception exc = null;
			if (null == group)
				exc = new System.ArgumentNullException("group");
			else if (group.Ribbon != this)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_SpecifiedItemDoesNotBelongToRibbon"));
			else if (false == group.VisibleResolved)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_SpecifiedGroupIsHidden"));
			else if (false == this.VisibleResolved)
				exc = new System.InvalidOperationException(Infragistics.Shared.SR.GetString("Ribbon_MustBeVisible"));
			else if (null == group.Tab || false == group.Tab.VisibleResolved)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_TabIsHidden"));

			if (null != exc)
			{
				if (canThrowExceptions)
					throw exc;

				return;
			}

			// A collapsed group is shown by its drop-down button element, otherwise by its own
			// element.
			UIElement elementToBringIntoView = group.Layout.IsCollapsed ?
				group.DropDownButtonUIElement :
				group.UIElement;

			RibbonLayoutItemBase item = group.Layout;

			this.BringIntoView(elementToBringIntoView, item, group, (ToolBase)null);
		}

		/// <summary>
		/// Checks that the tool can be shown, in this order: null tool, no owning group or a
		/// foreign one, hidden tool, hidden ribbon, hidden group, missing or hidden tab. The first
		/// failure is thrown, or silently ignored, depending on canThrowExceptions.
		/// </summary>
		private void BringIntoView(ToolBase tool, bool canThrowExceptions)
		{
			// The owning group is read before the checks, because the ownership check needs it.
			RibbonGroup group = null != tool ? tool.OwningRibbonGroup : null;

			Exception exc = null;
			if (null == tool)
				exc = new System.ArgumentNullException("tool");
			else if (null == group || group.Ribbon != this)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_SpecifiedItemDoesNotBelongToRibbon"));
			else if (false == tool.VisibleResolved)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_ToolIsHidden"));
			else if (false == this.VisibleResolved)
				exc = new System.InvalidOperationException(Infragistics.Shared.SR.GetString("Ribbon_MustBeVisible"));
			else if (false == group.VisibleResolved)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_ContainingGroupIsHidden"));
			else if (null == group.Tab || false == group.Tab.VisibleResolved)
				exc = new System.ArgumentException(Infragistics.Shared.SR.GetString("Ribbon_TabIsHidden"));

			if (null != exc)
			{
				if (canThrowExceptions)
					throw exc;

				return;
			}

			UIElement elementToBringIntoView = tool.UIElement;
			// Unlike the group overload, no layout item is passed for a tool, and the tool itself
			// is given as the last argument.
			RibbonLayoutItemBase item = null;

			this.BringIntoView(elementToBringIntoView, item, group, tool);
		}

		#endregion // BringIntoView

		#endregion // Private Methods
	}
}
