// Stand-in for the absent Infragistics.Win core: the Office 2007 colour table that the toolbars and
// schedule draw with. No themes are loaded, so every colour is the matching Windows system colour.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>Stand-in: the colour scheme and its colours.</summary>
	public static class Office2007ColorTable
	{
		private static readonly ColorTableColors colors = new ColorTableColors();

		public static ColorTableColors Colors { get { return colors; } }

		public static Office2007ColorScheme ColorScheme { get; set; }
		public static Office2007ColorScheme ColorSchemeResolved { get { return ColorScheme; } }

		public static event EventHandler ColorSchemeChanged;

		internal static void OnColorSchemeChanged()
		{
			EventHandler h = ColorSchemeChanged;
			if (h != null)
				h(null, EventArgs.Empty);
		}

		/// <summary>Stand-in: the named colours, as system colours.</summary>
		public class ColorTableColors
		{
			public Color ApplicationMenuBorderColor { get { return SystemColors.ControlDark; } }
			public Color ApplicationMenuBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color ApplicationMenuFooterGradientDark { get { return SystemColors.Control; } }
			public Color ApplicationMenuFooterGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color ApplicationMenuMainAreaBorderColor { get { return SystemColors.ControlDark; } }
			public Color ApplicationMenuMainAreaBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color ApplicationMenuMainAreaLeftBackColor { get { return SystemColors.Control; } }
			public Color ApplicationMenuMainAreaRightBackColor { get { return SystemColors.Control; } }
			public Color ButtonForeColor { get { return SystemColors.ControlText; } }
			public Color ColorBoxBorder { get { return SystemColors.ControlDark; } }
			public Color ContextMenuImageBackColor { get { return SystemColors.Control; } }
			public Color ContextMenuImageBorderColor { get { return SystemColors.ControlDark; } }
			public Color ContextualTabClientAreaGradientDark { get { return SystemColors.Control; } }
			public Color ContextualTabClientAreaGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color ContextualTabGroupBackColorFifthDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupBackColorFirstDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupBackColorFourthDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupBackColorSecondDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupBackColorSixthDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupBackColorThirdDefault { get { return SystemColors.Control; } }
			public Color ContextualTabGroupCaptionGradientDark { get { return SystemColors.Control; } }
			public Color ContextualTabGroupCaptionGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color ContextualTabGroupCaptionHotTrackGradientDark { get { return SystemColors.Highlight; } }
			public Color ContextualTabGroupCaptionHotTrackGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color ContextualTabSelectedBorderColor { get { return SystemColors.ControlDark; } }
			public Color GroupBoxHeaderAreaGradientDark { get { return SystemColors.Control; } }
			public Color GroupBoxHeaderAreaGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color GroupBoxHotTrackedHeaderAreaGradientDark { get { return SystemColors.Highlight; } }
			public Color GroupBoxHotTrackedHeaderAreaGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color MainMenuBarGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color MenuHeaderBackColor { get { return SystemColors.Control; } }
			public Color MenuItemForeColor { get { return SystemColors.ControlText; } }
			public Color MiniToolbarBackColor { get { return SystemColors.Control; } }
			public Color MiniToolbarBorderColor { get { return SystemColors.ControlDark; } }
			public Color OutlookNavPaneCurrentGroupHeaderForecolor { get { return SystemColors.ControlText; } }
			public Color OutlookNavPaneCurrentGroupHeaderGradientDark { get { return SystemColors.Control; } }
			public Color OutlookNavPaneCurrentGroupHeaderGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color PagerButtonBorderColor { get { return SystemColors.ControlDark; } }
			public Color PagerButtonBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color PagerButtonBorderInner { get { return SystemColors.ControlDark; } }
			public Color PagerButtonGradientDark { get { return SystemColors.Control; } }
			public Color PagerButtonGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color PagerButtonHotTrackedBorderColor { get { return SystemColors.ControlDark; } }
			public Color PagerButtonHotTrackedBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color PagerButtonHotTrackedBorderInner { get { return SystemColors.ControlDark; } }
			public Color PagerButtonHotTrackedGradientDark { get { return SystemColors.Highlight; } }
			public Color PagerButtonHotTrackedGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color PagerButtonPressedBorderColor { get { return SystemColors.ControlDark; } }
			public Color PagerButtonPressedBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color PagerButtonPressedBorderInner { get { return SystemColors.ControlDark; } }
			public Color PagerButtonPressedGradientDark { get { return SystemColors.Control; } }
			public Color PagerButtonPressedGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color PopupGalleryControlBorderColor { get { return SystemColors.ControlDark; } }
			public Color PopupGalleryFilterBarBackColor { get { return SystemColors.Control; } }
			public Color PopupGalleryFilterBarBorderColor { get { return SystemColors.ControlDark; } }
			public Color PopupGalleryFilterBarForeColor { get { return SystemColors.ControlText; } }
			public Color PopupGalleryFilterBarHotTrackedForeColor { get { return SystemColors.ControlText; } }
			public Color PopupGalleryGroupAreaBackColor { get { return SystemColors.Control; } }
			public Color PopupGalleryGroupHeaderBackColor { get { return SystemColors.Control; } }
			public Color PopupGalleryGroupHeaderBorderColor { get { return SystemColors.ControlDark; } }
			public Color PopupGalleryGroupHeaderBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color PopupGalleryGroupHeaderForeColor { get { return SystemColors.ControlText; } }
			public Color PopupGalleryPreviewItemAreaBackColor { get { return SystemColors.Control; } }
			public Color PopupGalleryPreviewItemAreaHotTrackedBackColor { get { return SystemColors.Highlight; } }
			public Color RibbonCaptionAreaBackColorGradientDark { get { return SystemColors.Control; } }
			public Color RibbonCaptionAreaBackColorGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonCaptionAreaForeColor { get { return SystemColors.ControlText; } }
			public Color RibbonCaptionAreaInactive { get { return SystemColors.Control; } }
			public Color RibbonGroupBorderColor { get { return SystemColors.ControlDark; } }
			public Color RibbonGroupBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color RibbonGroupButtonGradientDark { get { return SystemColors.Control; } }
			public Color RibbonGroupButtonGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonGroupButtonHotTrackedGradientDark { get { return SystemColors.Highlight; } }
			public Color RibbonGroupButtonHotTrackedGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonGroupButtonPressedGradientDark { get { return SystemColors.Control; } }
			public Color RibbonGroupButtonPressedGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonGroupHotTrackedBorderColor { get { return SystemColors.ControlDark; } }
			public Color RibbonGroupHotTrackedBorderColor2 { get { return SystemColors.ControlDark; } }
			public Color RibbonGroupHotTrackedContentAreaGradientDark { get { return SystemColors.Highlight; } }
			public Color RibbonGroupHotTrackedContentAreaGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonQATBorderColor { get { return SystemColors.ControlDark; } }
			public Color RibbonQATBottomBackColorGradientDark { get { return SystemColors.Control; } }
			public Color RibbonQATBottomBackColorGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonQATBottomBorderColor { get { return SystemColors.ControlDark; } }
			public Color RibbonQATGlyphDark { get { return SystemColors.ControlText; } }
			public Color RibbonQATGlyphLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonQATLowerBorderColor { get { return SystemColors.ControlDark; } }
			public Color RibbonQATTopBackColorGradientDark { get { return SystemColors.Control; } }
			public Color RibbonQATTopBackColorGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonTabAreaBackColorGradientDark { get { return SystemColors.Control; } }
			public Color RibbonTabAreaBackColorGradientLight { get { return SystemColors.ControlLightLight; } }
			public Color RibbonTabItemSeparatorDark { get { return SystemColors.ControlDark; } }
			public Color RibbonTabItemSeparatorLight { get { return SystemColors.ControlLightLight; } }
			public Color RoundedFormBorderInner { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderInnerInactive { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderInnermost { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderInnermostInactive { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderMiddle { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderMiddleInactive { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderOuter { get { return SystemColors.ControlDark; } }
			public Color RoundedFormBorderOuterInactive { get { return SystemColors.ControlDark; } }
			public Color TabBorderColor { get { return SystemColors.ControlDark; } }
			public Color TabNonSelectedForeColor { get { return SystemColors.ControlText; } }
			public Color TabNonSelectedHotTrackedGlowColor { get { return SystemColors.Highlight; } }
		}
	}
}
