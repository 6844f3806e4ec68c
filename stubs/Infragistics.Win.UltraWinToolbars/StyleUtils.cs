// Stand-in for the toolbars component's per-assembly app styling helper StyleUtils (Infragistics.Win.UltraWinToolbars),
// which the manager, toolbars, tools and ribbon call but the partial source does not hold. The roles are looked up by
// name in the manager's component role; custom property values are cached in that role. No style library is loaded
// in this program, so resolution falls to the manager's own settings and the defaults its callers pass.
using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	internal static class StyleUtils
	{
		/// <summary>The sub roles of the toolbars manager, looked up by name.</summary>
		internal enum Role
		{
			ApplicationMenuButton,
			ApplicationMenuFooterToolbar,
			ApplicationMenuLeft,
			ApplicationMenuRight,
			ControlContainerTool,
			HorizontalToolbarGrabHandle,
			HorizontalToolbarItemPopupGallery,
			MainMenubarHorizontal,
			MainMenubarVertical,
			MaskedEdit,
			MaskedEditOnHorizontalToolbars,
			MaskedEditOnVerticalToolbars,
			Menu,
			MenuCheckMark,
			MenuIconArea,
			MenuIconAreaExpanded,
			MenuItemMaskedEdit,
			MenuItemMinimizeRibbon,
			MenuItemPopupControlContainer,
			MenuItemPopupGallery,
			MenuItemProgressBar,
			MenuItemQatAddRemove,
			MenuItemQatCustomizeHeader,
			MenuItemQatCustomizeTool,
			MenuItemQatPosition,
			MenuSideStrip,
			MiniToolbar,
			PopupControlContainer,
			PopupGallery,
			PopupGalleryFilterBar,
			PopupGalleryHeader,
			PopupGalleryItemArea,
			PopupMenu,
			QatCustomizeMenu,
			QuickAccessToolbarBottom,
			QuickAccessToolbarTop,
			QuickCustomizeToolbar,
			Ribbon,
			RibbonCaptionArea,
			RibbonContextualTabGroupCaption,
			RibbonGroup,
			RibbonGroupCaption,
			RibbonGroupCollapsed,
			RibbonGroupDropDown,
			RibbonGroupItemControlContainer,
			RibbonGroupItemGalleryPreview,
			RibbonGroupItemMaskedEdit,
			RibbonGroupItemPopupControlContainer,
			RibbonGroupItemPopupGallery,
			RibbonGroupItemProgressBar,
			RibbonPagerButtonLeft,
			RibbonPagerButtonRight,
			RibbonTabItem,
			RibbonTabItemArea,
			RibbonTabPage,
			RibbonTabPageDropDown,
			TaskPaneToolbar,
			ToolbarBase,
			ToolbarDockAreaBottom,
			ToolbarDockAreaFloating,
			ToolbarDockAreaLeft,
			ToolbarDockAreaRight,
			ToolbarDockAreaTop,
			ToolbarEditAreaProgressBar,
			ToolbarFormBorder,
			ToolbarHorizontal,
			ToolbarItemPopupControlContainer,
			ToolbarProgressBarHorizontal,
			ToolbarProgressBarVertical,
			ToolbarVertical,
			VerticalControlContainerTool,
			VerticalToolbarItemPopupGallery
		}

		/// <summary>The custom properties whose resolved values the manager's role caches (the index is the cache slot).</summary>
		internal enum CustomProperty
		{
			AlwaysShowMenusExpanded = 0,
			GrabHandleStyle = 1,
			Style = 2,
			HorizontalToolbarGrabHandleWidth = 3,
			VerticalToolbarGrabHandleHeight = 4,
			ImageTransparentColor = 5,
		}

		/// <summary>The appearance properties that hold a DefaultableBoolean (a role may leave them Default).</summary>
		internal const AppearancePropFlags TriStateAppearanceFlags =
			AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout;

		private static UltraToolbarsManagerRole GetComponentRole(UltraToolbarsManager manager)
		{
			return manager == null ? null : manager.ComponentRole as UltraToolbarsManagerRole;
		}

		internal static ResolutionOrderInfo GetResolutionOrder(UltraToolbarsManager manager)
		{
			ComponentRole role = manager == null ? null : manager.ComponentRole;
			return role == null ? new ResolutionOrderInfo(ResolutionOrder.UseControlInfo) : role.GetResolutionOrderInfo();
		}

		internal static UIRole GetRole(UltraToolbarsManager manager, Role role)
		{
			ComponentRole componentRole = manager == null ? null : manager.ComponentRole;
			return componentRole == null ? new UIRole(role.ToString()) : componentRole.GetRole(role.ToString());
		}

		internal static UIRole GetRole(UltraToolbarsManager manager, Role role, out ResolutionOrderInfo order)
		{
			order = GetResolutionOrder(manager);
			return GetRole(manager, role);
		}

		/// <summary>True (with the value) when the property's resolved value is in the role's cache.</summary>
		internal static bool GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty property, out object value)
		{
			UltraToolbarsManagerRole role = GetComponentRole(manager);
			if (role == null)
			{
				value = null;
				return false;
			}
			return role.GetCachedPropertyValue((int)property, out value);
		}

		/// <summary>The property's resolved value, from the cache or resolved now from the given values.</summary>
		internal static object GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty property, object actualValue, object unresolvedDefaultValue, object ultimateDefaultValue)
		{
			object value;
			if (GetCachedPropertyVal(manager, property, out value))
				return value;
			return CachePropertyValue(manager, property, actualValue, unresolvedDefaultValue, ultimateDefaultValue);
		}

		/// <summary>Resolves the property (style value, the manager's value unless it is the unresolved default, the ultimate default) and caches it.</summary>
		internal static object CachePropertyValue(UltraToolbarsManager manager, CustomProperty property, object actualValue, object unresolvedDefaultValue, object ultimateDefaultValue)
		{
			ComponentRole role = manager == null ? null : manager.ComponentRole;
			if (role == null)
				return actualValue != null && !object.Equals(actualValue, unresolvedDefaultValue) ? actualValue : ultimateDefaultValue;
			return role.CachePropertyValue(role.GetProperty(property.ToString()), actualValue, unresolvedDefaultValue, ultimateDefaultValue, (int)property);
		}

		internal static void DirtyCachedPropertyVals(UltraToolbarsManager manager)
		{
			ComponentRole role = manager == null ? null : manager.ComponentRole;
			if (role != null)
				role.DirtyCachedPropertyValues();
		}
	}
}
