#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;

using Infragistics;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;

using System.ComponentModel.Design;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsManager Class

	/// <summary>
	/// Represents an UltraToolbarsManager control for Infragistics
	/// </summary>
	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, 
		Infragistics.Shared.IUltraLicensedComponent, 
		ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, 
		IImageListProvider, IPopupItemProvider, IToolbarsManager,
		ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region Private Members

		// Appearance properties of a menu item that must not be resolved from the pop-up it is on.
		private const long PopupExcludedPropFlags = 0xF1C113C01;

		#endregion // Private Members

		/// <summary>
		/// Resolves the check-mark area of a menu item. requestedProps is the set of properties
		/// still unresolved, and each step clears the bits it fills. Sources are applied in order:
		/// the hot-track state when active, then the pressed state, then the normal state, then the
		/// fixed colors of the toolbar style.
		/// </summary>
		internal void ResolveMenuItemCheckMarkAppearance( SettingsBase menuSettings,
													  ref Infragistics.Win.AppearanceData appearance, 
													  ref Infragistics.Win.AppearancePropFlags requestedProps,
													  bool drawAsActive )
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrderInfo = StyleUtils.GetResolutionOrder(this);

			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.MenuCheckMark);

			// Office2000 never gets a hot-track look on the check mark, even when the item is
			// active.
			if (drawAsActive && this.StyleResolved != ToolbarStyle.Office2000)
			{
				if (resolutionOrderInfo.UseStyleBefore)
					role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.MouseOver);

				if (resolutionOrderInfo.UseControlInfo)
				{
					if (menuSettings != null && menuSettings.HasHotTrackAppearance)
						menuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);

					if (this.MenuSettings.HasHotTrackAppearance)
						this.MenuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
				}

				if (resolutionOrderInfo.UseStyleAfter)
					role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.MouseOver);
			}

			if (resolutionOrderInfo.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Highest);

			if (resolutionOrderInfo.UseControlInfo && menuSettings != null)
			{
				if (menuSettings.HasPressedAppearance)
				{
					menuSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);
				}							
			}

			if (resolutionOrderInfo.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Highest);

			// The Normal role state runs after Highest whenever the style is used at all, so that
			// style values for the normal state can fill whatever the pressed pass left open.
			if (resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			// Apply Office XP XPItemColors.
			            
			if ( this.IsNonOffice2000Style)
			{
				// These fixed style colors are used only while BackColor is still requested.
				if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				{
					if (this.StyleResolved == ToolbarStyle.Office2007)
					{
						appearance.BackColor = Office2007ColorTable.Colors.ContextMenuImageBackColor;
					}
					else
					if ( this.StyleResolved == ToolbarStyle.OfficeXP )
					{
						if ( drawAsActive )
							appearance.BackColor = XPItemColor.HighlightMouseOver;
						else
							appearance.BackColor = XPItemColor.HighlightStateToolPressed;
					}
					else if ( drawAsActive )
						appearance.BackColor		 = this.MSColors.MenuItemCheckmarkHighlight;
					else
						appearance.BackColor		 = this.MSColors.MenuItemCheckmark;

					// XOR clears the bit only because the bit was just tested as set; on a clear
					// bit it would set it again.
					requestedProps ^= AppearancePropFlags.BackColor;
				}

				// Always use a solidbackfill for this element
				// Can't have Gradients
				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
				{
					appearance.BackGradientStyle = GradientStyle.None;
					requestedProps ^= AppearancePropFlags.BackGradientStyle;
				}
				
				if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
				{
					if (this.StyleResolved == ToolbarStyle.Office2007)
					{
						appearance.BorderColor = Office2007ColorTable.Colors.ContextMenuImageBorderColor;
					}
					else
					if ( this.StyleResolved == ToolbarStyle.OfficeXP )
						appearance.BorderColor	 = XPItemColor.HighlightBorder;
					else if ( drawAsActive )
						appearance.BorderColor		 = this.MSColors.ToolBorderMouseDown;
					else
						appearance.BorderColor		 = this.MSColors.ToolBorder;

					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
			else
			{
				if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				{
					appearance.BackColor = SystemColors.Control;
					requestedProps ^= AppearancePropFlags.BackColor;
				}

				// Pipe 3d basecolor to backcolor
				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
				{
					appearance.BorderColor3DBase = SystemColors.Control;
					requestedProps ^= AppearancePropFlags.BorderColor3DBase;
				}

				// Always use a solidbackfill for this element
				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
				{
					appearance.BackGradientStyle = GradientStyle.None;
					requestedProps ^= AppearancePropFlags.BackGradientStyle;
				}

				// Only the inactive check mark gets a white BackColor2 and a 50 percent hatch; an
				// active one keeps what earlier steps resolved.
				if ( false == drawAsActive )
				{
					// When gradient, too dark.
					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Color.White;
						requestedProps ^= AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackHatchStyle) != 0)
					{
						appearance.BackHatchStyle = BackHatchStyle.Percent50;
						requestedProps ^= AppearancePropFlags.BackHatchStyle;
					}
				}
			}
		}

		/// <summary>
		/// Returns/applies the resolved appearance 
		/// </summary>
		/// <param name="popupTool"><see cref="Infragistics.Win.UltraWinToolbars.PopupToolBase"/> whose appearance is to be resolved</param>
		/// <param name="appearance">Object that the resolved properties are applied to</param>
		/// <param name="requestedProps">A member of the AppearancePropFlags enumeration. Specifying a value other than <b>Default</b> instructs the control to 
		/// resolve only those properties of the appearance that are specified by the member. For example, if specifying <b>FontData</b> returns the resolved 
		/// FontData property of the appearance</param>
		public void ResolvePopupAppearance( ToolBase popupTool,
			ref Infragistics.Win.AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// A null role makes the internal overload fall back to the tool's CurrentUIRole.
			this.ResolvePopupAppearance(popupTool, null, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Resolves the appearance of a pop-up. The order is style before, then the tool's own
		/// settings, then MenuSettings, then the manager's Appearance, then style after, then fixed
		/// defaults.
		/// </summary>
		internal void ResolvePopupAppearance(ToolBase popupTool, AppStyling.UIRole role,
			ref Infragistics.Win.AppearanceData appearance,
			ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			AppStyling.ResolutionOrderInfo resolutionOrderInfo = StyleUtils.GetResolutionOrder( this );

			// If both role and popupTool are null, both style steps are skipped and only control
			// settings and defaults apply.
			if (role == null && popupTool != null)
				role = popupTool.CurrentUIRole;
			
			// Apply the resolved ToolAppearance of the style
			if (resolutionOrderInfo.UseStyleBefore && null != role)
				role.ResolveAppearance(
					ref appearance,
					ref requestedProps,
					Infragistics.Win.AppStyling.RoleState.Normal);

			if ( resolutionOrderInfo.UseControlInfo )
			{
				// A container tool uses its PopupAppearance instead of menu Settings.Appearance; a
				// tool is handled by one branch or the other, never both.
				PopupControlContainerToolBase pctb = popupTool != null ? popupTool.UnderlyingTool as PopupControlContainerToolBase : null;
				if ( pctb != null )
				{
					// Customize the settings with PopupToolBase.PopupAppearance
					if (pctb.HasPopupAppearance)
						pctb.PopupAppearance.MergeData(ref appearance, ref requestedProps);
				}
				else
				{
					PopupMenuTool menu = popupTool as PopupMenuTool;

					if (menu != null && menu.Settings.HasAppearance)
						menu.Settings.Appearance.MergeData(ref appearance, ref requestedProps);
				}

				if ( this.MenuSettings.HasAppearance )
					this.MenuSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				if ( this.HasAppearance)
					this.Appearance.MergeData( ref appearance, ref requestedProps );
			}					

			// Apply the resolved ToolAppearance of the style
			if (resolutionOrderInfo.UseStyleAfter && null != role)
				role.ResolveAppearance(
					ref appearance, 
					ref requestedProps,
					Infragistics.Win.AppStyling.RoleState.Normal);

			// A default is written only when the bit is still requested and no earlier source has
			// set the property.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// With no MSColors table, non-XP styles fall back to the system Control color.
				if ( this.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BackColor = XPItemColor.MenuDroppedBackColor;
				else if ( null != this.MSColors )
					appearance.BackColor = this.MSColors.MenuDroppedBackColor;
				else
					appearance.BackColor = SystemColors.Control;

				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.MenuText;
				requestedProps ^= AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				if ( this.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BorderColor =  XPItemColor.MenuDroppedBorder;
				else if ( null != this.MSColors )
					appearance.BorderColor =  this.MSColors.PopupMenuBorder;
				else
					// We want to use the fore color for the border so use DefaultForeColor which takes 
					// into account the high contrast mode.
					appearance.BorderColor = this.DefaultForeColor;

				requestedProps ^= AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>
		/// Returns/applies the resolved appearance for a tool on a pop-up
		/// </summary>
		/// <param name="popupTool">Instance of <see cref="Infragistics.Win.UltraWinToolbars.PopupToolBase"/> whose appearance is to be resolved</param>
		/// <param name="appearance">Object that the resolved properties are applied to</param>
		/// <param name="requestedProps">A member of the AppearancePropFlags enumeration. Specifying a value other than <b>Default</b> instructs the control to 
		/// resolve only those properties of the appearance that are specified by the member. For example, if specifying <b>FontData</b> returns the resolved 
		/// FontData property of the appearance</param>
		/// <param name="drawAsActive">Boolean flag indicating whether the appearance is being resolved for an item for a menu or combo that is active</param>
		public void ResolvePopupItemAppearance( PopupToolBase popupTool,
			ref Infragistics.Win.AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps,
			bool drawAsActive )
		{
			// No menu item is passed, so isLabelHeader is false and the pop-up role comes from
			// popupTool.
			this.ResolvePopupItemAppearance(popupTool,
				popupTool != null ? popupTool.UIRoleOnMenus : null,
				ref appearance,
				ref requestedProps,
				drawAsActive,
				( MenuItemBase )null);
		}
		/// <summary>
		/// Works out the label-header flag and the role of the pop-up that holds the item, then
		/// calls the main overload.
		/// </summary>
		internal void ResolvePopupItemAppearance( PopupToolBase popupTool,
			AppStyling.UIRole role,
			ref Infragistics.Win.AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps,
			bool drawAsActive,
			MenuItemBase menuItem)
		{
			bool isLabelHeader = menuItem != null ? menuItem.IsLabelHeader : false;

			AppStyling.UIRole popupRole;

			// Role priority: the menu agent's role, then the pop-up tool's current role, then the
			// generic Menu role.
			if (menuItem != null && menuItem.MenuAgent != null)
				popupRole = menuItem.MenuAgent.UIRole;
			else if (popupTool != null)
				popupRole = popupTool.CurrentUIRole;
			else
				popupRole = StyleUtils.GetRole(this, StyleUtils.Role.Menu);

			this.ResolvePopupItemAppearance(popupTool, role, ref appearance, ref requestedProps, drawAsActive, isLabelHeader, popupRole);
		}

		/// <summary>
		/// Resolves the appearance of an item on a pop-up. The active-state passes run before the
		/// normal-state passes. The pop-up's own appearance is consulted last, so the item's
		/// settings come before those of the menu it sits on.
		/// </summary>
		internal void ResolvePopupItemAppearance(PopupToolBase popupTool,
			AppStyling.UIRole role,
			ref Infragistics.Win.AppearanceData appearance,
			ref Infragistics.Win.AppearancePropFlags requestedProps,
			bool drawAsActive,
			bool isLabelHeader, 
			AppStyling.UIRole popupRole)
		{
			AppStyling.ResolutionOrderInfo resolutionOrderInfo = StyleUtils.GetResolutionOrder( this );

			PopupMenuTool menu = null;

			// Pipe PopupMenuTool.Settings
			if (popupTool != null)
			{
				// Only a PopupMenuTool has Settings to merge; for any other tool, menu stays null
				// and those steps are skipped.
				menu = popupTool as PopupMenuTool;
			}

			if (drawAsActive)
			{
				if (null != role && resolutionOrderInfo.UseStyleBefore)
					role.ResolveAppearance(
						ref appearance, 
						ref requestedProps,
						Infragistics.Win.AppStyling.RoleState.MouseOver);

				// Set hottrackappearance
				if (resolutionOrderInfo.UseControlInfo)
				{
					if ( null != menu && menu.Settings.HasHotTrackAppearance )
						menu.Settings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );

					if (this.MenuSettings.HasHotTrackAppearance)
						this.MenuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
				}

				if (null != role && resolutionOrderInfo.UseStyleAfter)
					role.ResolveAppearance(
						ref appearance, 
						ref requestedProps,
						Infragistics.Win.AppStyling.RoleState.MouseOver);

				// The Office2007 ribbon-button colors are applied here and again for every item
				// further down, with the same drawAsActive value.
				if (this.StyleResolved == ToolbarStyle.Office2007)
				{
					Infragistics.Win.ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(
						ref appearance, 
						ref requestedProps, 
						true, 
						false, // isChecked
						false, // isPressed
						false, // isSelected
						drawAsActive);
				}

				// In non-Office2000 styles an active item gets a solid highlight fill; in
				// Office2000 it gets the system highlight colors instead.
				if (this.IsNonOffice2000Style)
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						if ( this.StyleResolved == ToolbarStyle.OfficeXP )
							appearance.BackColor = XPItemColor.HighlightMouseOver;
						else
							appearance.BackColor = this.MSColors.HighlightPopupMenuItem;

						requestedProps ^= AppearancePropFlags.BackColor;
					}

					// Always use a solidbackfill for this element
					// Can't have Gradients
					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps ^= AppearancePropFlags.BackGradientStyle;
					}
					
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						// XPItemColor.HighlightBorder is used only when there is no MSColors
						// table.
						appearance.BorderColor = this.MSColors != null
							? this.MSColors.ToolBorderHighlight
							: XPItemColor.HighlightBorder;

						requestedProps ^= AppearancePropFlags.BorderColor;
					}
				}
				else
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = SystemColors.Highlight;
						requestedProps ^= AppearancePropFlags.BackColor;
					}
					
					if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = SystemColors.HighlightText;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}
					// Always use a solidbackfill for this element
					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps ^= AppearancePropFlags.BackGradientStyle;
					}
				}
			}

			// Apply the resolved ToolAppearance of the style
			if (null != role  && resolutionOrderInfo.UseStyleBefore)
				role.ResolveAppearance(
					ref appearance,
					ref requestedProps,
					Infragistics.Win.AppStyling.RoleState.Normal);

			// Customize the settings with MenuTool.Settings.ToolAppearance (merge non-default settings)
			if (resolutionOrderInfo.UseControlInfo)
			{
				if ( null != menu && menu.Settings.HasToolAppearance )
					menu.Settings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
				
				if (this.MenuSettings.HasToolAppearance)
					this.MenuSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
			}

			// Don't do anymore if all the 'requestedProps' have been resolved.
			if ( 0 == (long)requestedProps )
				return;

			// Re-apply the style appearance to be sure to override fields like SomethingColor3DBase etc.
			if (null != role && resolutionOrderInfo.UseStyleAfter)
				role.ResolveAppearance(
					ref appearance, 
					ref requestedProps,
					Infragistics.Win.AppStyling.RoleState.Normal);

			// If the option has been passed to make this a bold header, go do so.
			if ( isLabelHeader )
			{
				// The == test requires every bit of FontDataBold to be still requested before bold
				// is forced.
				if ( ( requestedProps & AppearancePropFlags.FontDataBold ) 
					== AppearancePropFlags.FontDataBold )
				{
					requestedProps ^= AppearancePropFlags.FontDataBold;
					appearance.FontData.Bold = DefaultableBoolean.True;
				}

				// A label header also gets header border and back colors in non-Office2000 styles,
				// but only for the bits still open.
				if (this.IsNonOffice2000Style)
				{
					if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
					{
						requestedProps ^= AppearancePropFlags.BorderColor;
						appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
					{
						requestedProps ^= AppearancePropFlags.BorderColor2;
						appearance.BorderColor2 = Color.White;
					}

					if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
					{
						requestedProps ^= AppearancePropFlags.BackColor;
						appearance.BackColor = Office2007ColorTable.Colors.MenuHeaderBackColor;
					}
				}
			}

			if (this.StyleResolved == ToolbarStyle.Office2007)
			{
				// Under high contrast, Office2007 forces the table's menu-item fore color before
				// the ribbon-button step can resolve it.
				if (Utilities.IsHighContrast && (requestedProps & AppearancePropFlags.ForeColor) != 0)
				{
					appearance.ForeColor = Office2007ColorTable.Colors.MenuItemForeColor;
					requestedProps ^= AppearancePropFlags.ForeColor;
				}

				Infragistics.Win.ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(
					ref appearance,
					ref requestedProps,
					true,
					false, // isChecked
					false, // isPressed
					false, // isSelected
					drawAsActive);
			}

			// Make sure that the following properties are not resolved from the pop-up
			// the item is on, so that they don't affect the item.
			// 
			AppearancePropFlags propFlags = requestedProps & (AppearancePropFlags)PopupExcludedPropFlags;
			// propFlags holds only the excluded bits that are still requested. Removing them keeps
			// the pop-up resolution below from filling them from the menu's own appearance.
			requestedProps &= ~propFlags;

			// We also need to resolve the default appearance for the menu that the item is on
			this.ResolvePopupAppearance((ToolBase)popupTool, popupRole, ref appearance, ref requestedProps );
			// The excluded bits are put back so the defaults below can resolve them for the item.
			// For example, if requestedProps holds ForeColor and one excluded bit, the pop-up call
			// sees only ForeColor, and the excluded bit gets its default here.
			requestedProps |= propFlags;

			// Nothing is left once the pop-up's appearance has resolved every bit, so the defaults
			// are skipped.
			if ( 0 == (long)requestedProps )
				return;

			// These defaults match those in ResolvePopupAppearance. In practice they only fill the
			// excluded bits restored above and any property that call left unset.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				if ( this.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BackColor = XPItemColor.MenuDroppedBackColor;
				else if ( null != this.MSColors )
					appearance.BackColor = this.MSColors.MenuDroppedBackColor;
				else
					appearance.BackColor = SystemColors.Control;

				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.MenuText;
				requestedProps ^= AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				if ( this.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BorderColor =  XPItemColor.MenuDroppedBorder;
				else if ( null != this.MSColors )
					appearance.BorderColor =  this.MSColors.PopupMenuBorder;
				else
					// We want to use the fore color for the border so use DefaultForeColor which takes 
					// into account the high contrast mode.
					appearance.BorderColor = this.DefaultForeColor;

				requestedProps ^= AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>
		/// Returns/applies the resolved appearance for the side strips on pop-up menus
		/// </summary>
		/// <param name="popupMenu">Instance of <see cref="Infragistics.Win.UltraWinToolbars.PopupMenuTool"/> whose appearance is to be resolved</param>
		/// <param name="appearance">Object that the resolved properties are applied to</param>
		/// <param name="requestedProps">A member of the AppearancePropFlags enumeration. Specifying a value other than <b>Default</b> instructs the control to 
		/// resolve only those properties of the appearance that are specified by the member. For example, if specifying <b>FontData</b> returns the resolved 
		/// FontData property of the appearance</param>
		public void ResolveSideStripAppearance( PopupMenuTool popupMenu,
			ref Infragistics.Win.AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// Resolves the side strip of a pop-up menu. The order is style before, then the menu's
			// own settings, then MenuSettings, then style after, then fixed defaults, then the
			// owner's appearance for context menus.
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrderInfo = StyleUtils.GetResolutionOrder( this );

			Infragistics.Win.AppStyling.UIRole menuSideStripRole = StyleUtils.GetRole( this, StyleUtils.Role.MenuSideStrip );

			// Apply the resolved ToolAppearance of the style
			if (resolutionOrderInfo.UseStyleBefore)
				menuSideStripRole.ResolveAppearance(
					ref appearance,
					ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

			if ( resolutionOrderInfo.UseControlInfo )
			{
				if (popupMenu != null && popupMenu.Settings.HasSideStripAppearance)
					popupMenu.Settings.SideStripAppearance.MergeData(ref appearance, ref requestedProps);

				if (this.MenuSettings.HasSideStripAppearance)
					this.MenuSettings.SideStripAppearance.MergeData(ref appearance, ref requestedProps);
			}

			// Apply the resolved ToolAppearance of the style
			if (resolutionOrderInfo.UseStyleAfter)
				menuSideStripRole.ResolveAppearance(
					ref appearance,
					ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

			// By default the side strip uses the highlight colors with a solid fill. Text is
			// centered and sits at the bottom, and the image is centered and at the bottom.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Highlight;
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.HighlightText;
				requestedProps ^= AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Bottom;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Bottom;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}

			// Added support for context menus
			if ( 0 != requestedProps && popupMenu != null )
			{
				if ( !( popupMenu.OwnerIsMenuInternal ||
					popupMenu.OwnerIsToolbarInternal ||
					popupMenu.OwnerIsApplicationMenuArea ) )
				popupMenu.ResolveAppearance( ref appearance, ref requestedProps, false, false );
			}
		}
	}
	#endregion // UltraToolbarsManager Class
}
