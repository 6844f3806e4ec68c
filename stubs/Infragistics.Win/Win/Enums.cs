// Stand-in for the absent Infragistics.Win core: the shared enumerations and small value types
// that the callers in this repository name. Members are those the callers use.
using System;
using System.ComponentModel;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default = 0, True = 1, False = 2 }
	public enum DefaultableInteger { Default = int.MinValue }
	public enum HAlign { Default = 0, Left, Center, Right }
	public enum VAlign { Default = 0, Top, Middle, Bottom }
	public enum Alpha { Default = 0, UseAlphaLevel, Opaque, Transparent }
	public enum GradientStyle { Default = 0, None, Vertical, Horizontal, VerticalBump, HorizontalBump, GlassTop20, GlassTop50, Office2007RibbonPagerButton, Circular, Rectangular, Elliptical, ForwardDiagonal, BackwardDiagonal }
	public enum GradientAlignment { Default = 0, Element, Client, Form, Container }
	public enum BackHatchStyle { Default = 0, None, Horizontal, Vertical, Cross, BackwardDiagonal, ForwardDiagonal, DiagonalCross, Percent05, Percent25, Percent50, Percent75, Percent90 }
	public enum ImageBackgroundStyle { Default = 0, Centered, Stretched, Tiled }
	public enum ImageBackgroundOrigin { Default = 0, Element, Client, Form, Container }
	public enum TextTrimming { Default = 0, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath, EndEllipsis = EllipsisCharacter }
	public enum TextOrientationInfo { Horizontal = 0 }
	public enum TextOrientation { Horizontal = 0, Vertical }

	public enum UIElementBorderStyle
	{
		Default = 0, None, Solid, Inset, InsetSoft, Raised, RaisedSoft, Etched, Dashed, Dotted, WindowsVista, TwoColor,
		Rounded1, Rounded1Etched, Rounded3, Rounded4, Rounded4Thick, FixedSingle = Solid,
	}

	public enum UIElementButtonStyle
	{
		Default = 0, Standard, Button, Button3D, ButtonSoft, ComboBox, Flat, Borderless, PopupBorderless, PopupSoft, ThemedButton,
		Office2000ToolbarButton, OfficeXPToolbarButton, Office2003ToolbarButton, Office2003, Office2007RibbonButton, Office2007PagerButton,
		Office2007ScrollbarButton, VisualStudio2005, VisualStudio2005Button, WindowsXPCommandButton, WindowsVistaButton, ScenicRibbonButton,
	}

	public enum HeaderStyle { Default = 0, Standard, WindowsXPCommand, XPThemed, Office2007 }

	[Flags]
	public enum UIElementButtonState
	{
		Normal = 0, MouseOver = 0x1, Pressed = 0x2, MouseDownAndOver = 0x4, StateButtonDown = 0x8, Enabled = 0x10, Spin1 = 0x20, Spin2 = 0x40, Indeterminate = 0x80,
	}

	public enum UIElementButtonType { PushButton = 0, StateButton, Normal = PushButton }
	public enum UIElementInputType { MouseEnter, MouseLeave, MouseMove, MouseDown, MouseUp, MouseHover, MouseDoubleClick }

	[Flags]
	public enum UIElementShadowPosition { None = 0, RightEdge = 1, BottomEdge = 2, BottomAndRightEdge = 3 }

	[Flags]
	public enum Corners { None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, All = 15 }

	public enum GlyphType { CheckBox, RadioButton, ExpansionIndicator }

	public enum ButtonDisplayStyle { Always, OnMouseEnter, OnMouseEnterOrFocus, WhenNeeded, Never, Default = Always }

	public enum ToolTipDisplayStyle { Default = 0, Auto, None, Standard, StandardTooltip = Standard, BalloonTip, Formatted, Office2007, System }

	public enum TextPlacement { Default = 0, UseDefault = Default, TextOnRight, BelowImage, AfterImage, ImageAndTextOnRight, LeftOfImage }

	public enum DropDownPosition
	{
		BelowExclusionRect, RightOfExclusionRect, LeftOfExclusionRect, BelowDropdownItem, TopLeftBottomRight, ByPointOnly,
		BottomLeftTopRight, BottomLeftIfPossible, BottomLeft, AdjustToFitScreen, AdjacentToExclusionRect, Above,
	}

	public enum SplitMonitorAction { Undefined = 0, None, SpaceAvailable, RefuseShowPopup, OnlyOpenDropDownOnHost, Bounce, AllowShowPopup }

	public enum EmbeddableEditorArea { Default = 0, ValueArea, Text, PrimaryArea, HeaderArea, Button }

	public enum Office2007ColorScheme { Blue = 0, Black, Silver }


	/// <summary>Stand-in: margins of a stretched background image.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ImageBackgroundStretchMargins
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}
}
