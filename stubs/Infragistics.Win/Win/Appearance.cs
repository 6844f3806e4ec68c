// Stand-in for the absent Infragistics.Win core: appearances (AppearanceData, AppearanceBase,
// Appearance, AppearanceHolder, AppearancesCollection, FontData) and their flags and enums, as the
// callers in this repository use them. Plain values only: a set property is kept and merged.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Stand-in: one flag per appearance property, used to ask for and to report resolved properties.</summary>
	[Flags]
	public enum AppearancePropFlags : long
	{
		None = 0,
		BackColor = 1L << 0,
		BackColor2 = 1L << 1,
		BackColorDisabled = 1L << 2,
		BackColorDisabled2 = 1L << 3,
		BackColorAlpha = 1L << 4,
		BackGradientStyle = 1L << 5,
		BackGradientAlignment = 1L << 6,
		BackHatchStyle = 1L << 7,
		BorderColor = 1L << 8,
		BorderColor2 = 1L << 9,
		BorderColor3DBase = 1L << 10,
		BorderAlpha = 1L << 11,
		ForeColor = 1L << 12,
		ForeColorDisabled = 1L << 13,
		ForegroundAlpha = 1L << 14,
		AlphaLevel = 1L << 15,
		ThemedElementAlpha = 1L << 16,
		Image = 1L << 17,
		ImageAlpha = 1L << 18,
		ImageHAlign = 1L << 19,
		ImageVAlign = 1L << 20,
		ImageBackground = 1L << 21,
		ImageBackgroundAlpha = 1L << 22,
		ImageBackgroundStyle = 1L << 23,
		ImageBackgroundOrigin = 1L << 24,
		ImageBackgroundStretchMargins = 1L << 25,
		ImageBackgroundDisabled = 1L << 26,
		TextHAlign = 1L << 27,
		TextVAlign = 1L << 28,
		TextTrimming = 1L << 29,
		TextOrientation = 1L << 30,
		Cursor = 1L << 31,
		FontData = 1L << 32,
		FontBold = 1L << 33,
		FontItalic = 1L << 34,
		FontName = 1L << 35,
		FontSize = 1L << 36,
		FontUnderline = 1L << 37,
		FontStrikeout = 1L << 38,
		FontSizeInPoints = FontSize,
		FontDataBold = FontBold,
		FontThemes = FontData,
		FontForceResolution = 1L << 50,
		TextHAlignAsString = TextHAlign,
		TextVAlignAsString = TextVAlign,
		ImageBackgroundAlphaLevel = ImageBackgroundAlpha,
		OverrideAlphaLevel = 1L << 51,
		ForbidGetBackColorFromThemeTexture = 1L << 52,
		ToolTipAppearance = 1L << 53,
		ImageTextSpacing = 1L << 54,
		ImageTextOrientation = 1L << 55,
		ImageTextEdgeAlign = 1L << 56,
		DialogBoxLauncherToolSettingsTextImageHAlign = 1L << 57,
		BackGradientAlignedStatus = 1L << 58,
		AllRender = (1L << 48) - 1 & ~Cursor,
		AllRenderingRelated = AllRender,
		AllRenderingRelatedProps = AllRender,
		AllRenderingFlags = AllRender,
		AllRenderingAndImageApperance = AllRender,
		AllRenderAndCursor = (1L << 48) - 1,
		All = AllRenderAndCursor,
	}

	/// <summary>Stand-in: plain appearance values; every property remembers whether it was set.</summary>
	public struct AppearanceData
	{
		private AppearancePropFlags set;
		private Color backColor;
		private Color backColor2;
		private Color backColorDisabled;
		private Color backColorDisabled2;
		private Alpha backColorAlpha;
		private GradientStyle backGradientStyle;
		private GradientAlignment backGradientAlignment;
		private BackHatchStyle backHatchStyle;
		private Color borderColor;
		private Color borderColor2;
		private Color borderColor3DBase;
		private Alpha borderAlpha;
		private Color foreColor;
		private Color foreColorDisabled;
		private Alpha foregroundAlpha;
		private short alphaLevel;
		private Alpha themedElementAlpha;
		private object image;
		private Alpha imageAlpha;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private Image imageBackground;
		private Alpha imageBackgroundAlpha;
		private ImageBackgroundStyle imageBackgroundStyle;
		private ImageBackgroundOrigin imageBackgroundOrigin;
		private ImageBackgroundStretchMargins imageBackgroundStretchMargins;
		private Image imageBackgroundDisabled;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private TextTrimming textTrimming;
		private TextOrientationInfo textOrientation;
		private Cursor cursor;
		private FontData fontData;

		/// <summary>True when the property (or every property in the mask) has been set.</summary>
		public bool HasPropertyBeenSet(AppearancePropFlags props) { return props != 0 && (this.set & props) == props; }

		public AppearancePropFlags PropertiesSet { get { return this.set; } }

		public Color BackColor { get { return this.backColor; } set { this.backColor = value; this.set |= AppearancePropFlags.BackColor; } }
		public Color BackColor2 { get { return this.backColor2; } set { this.backColor2 = value; this.set |= AppearancePropFlags.BackColor2; } }
		public Color BackColorDisabled { get { return this.backColorDisabled; } set { this.backColorDisabled = value; this.set |= AppearancePropFlags.BackColorDisabled; } }
		public Color BackColorDisabled2 { get { return this.backColorDisabled2; } set { this.backColorDisabled2 = value; this.set |= AppearancePropFlags.BackColorDisabled2; } }
		public Alpha BackColorAlpha { get { return this.backColorAlpha; } set { this.backColorAlpha = value; this.set |= AppearancePropFlags.BackColorAlpha; } }
		public GradientStyle BackGradientStyle { get { return this.backGradientStyle; } set { this.backGradientStyle = value; this.set |= AppearancePropFlags.BackGradientStyle; } }
		public GradientAlignment BackGradientAlignment { get { return this.backGradientAlignment; } set { this.backGradientAlignment = value; this.set |= AppearancePropFlags.BackGradientAlignment; } }
		public BackHatchStyle BackHatchStyle { get { return this.backHatchStyle; } set { this.backHatchStyle = value; this.set |= AppearancePropFlags.BackHatchStyle; } }
		public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.set |= AppearancePropFlags.BorderColor; } }
		public Color BorderColor2 { get { return this.borderColor2; } set { this.borderColor2 = value; this.set |= AppearancePropFlags.BorderColor2; } }
		public Color BorderColor3DBase { get { return this.borderColor3DBase; } set { this.borderColor3DBase = value; this.set |= AppearancePropFlags.BorderColor3DBase; } }
		public Alpha BorderAlpha { get { return this.borderAlpha; } set { this.borderAlpha = value; this.set |= AppearancePropFlags.BorderAlpha; } }
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; this.set |= AppearancePropFlags.ForeColor; } }
		public Color ForeColorDisabled { get { return this.foreColorDisabled; } set { this.foreColorDisabled = value; this.set |= AppearancePropFlags.ForeColorDisabled; } }
		public Alpha ForegroundAlpha { get { return this.foregroundAlpha; } set { this.foregroundAlpha = value; this.set |= AppearancePropFlags.ForegroundAlpha; } }
		public short AlphaLevel { get { return this.alphaLevel; } set { this.alphaLevel = value; this.set |= AppearancePropFlags.AlphaLevel; } }
		public Alpha ThemedElementAlpha { get { return this.themedElementAlpha; } set { this.themedElementAlpha = value; this.set |= AppearancePropFlags.ThemedElementAlpha; } }
		public object Image { get { return this.image; } set { this.image = value; this.set |= AppearancePropFlags.Image; } }
		public Alpha ImageAlpha { get { return this.imageAlpha; } set { this.imageAlpha = value; this.set |= AppearancePropFlags.ImageAlpha; } }
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; this.set |= AppearancePropFlags.ImageHAlign; } }
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; this.set |= AppearancePropFlags.ImageVAlign; } }
		public Image ImageBackground { get { return this.imageBackground; } set { this.imageBackground = value; this.set |= AppearancePropFlags.ImageBackground; } }
		public Alpha ImageBackgroundAlpha { get { return this.imageBackgroundAlpha; } set { this.imageBackgroundAlpha = value; this.set |= AppearancePropFlags.ImageBackgroundAlpha; } }
		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.imageBackgroundStyle; } set { this.imageBackgroundStyle = value; this.set |= AppearancePropFlags.ImageBackgroundStyle; } }
		public ImageBackgroundOrigin ImageBackgroundOrigin { get { return this.imageBackgroundOrigin; } set { this.imageBackgroundOrigin = value; this.set |= AppearancePropFlags.ImageBackgroundOrigin; } }
		public ImageBackgroundStretchMargins ImageBackgroundStretchMargins { get { return this.imageBackgroundStretchMargins; } set { this.imageBackgroundStretchMargins = value; this.set |= AppearancePropFlags.ImageBackgroundStretchMargins; } }
		public Image ImageBackgroundDisabled { get { return this.imageBackgroundDisabled; } set { this.imageBackgroundDisabled = value; this.set |= AppearancePropFlags.ImageBackgroundDisabled; } }
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; this.set |= AppearancePropFlags.TextHAlign; } }
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; this.set |= AppearancePropFlags.TextVAlign; } }
		public TextTrimming TextTrimming { get { return this.textTrimming; } set { this.textTrimming = value; this.set |= AppearancePropFlags.TextTrimming; } }
		public TextOrientationInfo TextOrientation { get { return this.textOrientation; } set { this.textOrientation = value; this.set |= AppearancePropFlags.TextOrientation; } }
		public Cursor Cursor { get { return this.cursor; } set { this.cursor = value; this.set |= AppearancePropFlags.Cursor; } }

		public FontData FontData
		{
			get
			{
				if (this.fontData == null)
					this.fontData = new FontData();
				return this.fontData;
			}
			set { this.fontData = value; this.set |= AppearancePropFlags.FontData; }
		}

		public bool HasFontData { get { return this.fontData != null && this.fontData.ShouldSerialize(); } }

		/// <summary>A font built on the base font with this appearance's font settings, or null when none is set.</summary>
		public Font CreateFont(Font baseFont)
		{
			return this.fontData == null ? null : this.fontData.CreateFont(baseFont);
		}

		/// <summary>The image as an Image; an index or key is looked up in the image list.</summary>
		public Image GetImage(ImageList imageList)
		{
			return AppearanceBase.ResolveImage(this.image, imageList);
		}

		/// <summary>Copies into target each requested property that source has set and target has not, and
		/// drops it from the requested flags.</summary>
		public static void Merge(ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackColor)) { target.BackColor = source.BackColor; requestedProps &= ~AppearancePropFlags.BackColor; }
			if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackColor2)) { target.BackColor2 = source.BackColor2; requestedProps &= ~AppearancePropFlags.BackColor2; }
			if ((requestedProps & AppearancePropFlags.BackColorDisabled) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled)) { target.BackColorDisabled = source.BackColorDisabled; requestedProps &= ~AppearancePropFlags.BackColorDisabled; }
			if ((requestedProps & AppearancePropFlags.BackColorDisabled2) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled2)) { target.BackColorDisabled2 = source.BackColorDisabled2; requestedProps &= ~AppearancePropFlags.BackColorDisabled2; }
			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha)) { target.BackColorAlpha = source.BackColorAlpha; requestedProps &= ~AppearancePropFlags.BackColorAlpha; }
			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)) { target.BackGradientStyle = source.BackGradientStyle; requestedProps &= ~AppearancePropFlags.BackGradientStyle; }
			if ((requestedProps & AppearancePropFlags.BackGradientAlignment) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackGradientAlignment)) { target.BackGradientAlignment = source.BackGradientAlignment; requestedProps &= ~AppearancePropFlags.BackGradientAlignment; }
			if ((requestedProps & AppearancePropFlags.BackHatchStyle) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BackHatchStyle)) { target.BackHatchStyle = source.BackHatchStyle; requestedProps &= ~AppearancePropFlags.BackHatchStyle; }
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BorderColor)) { target.BorderColor = source.BorderColor; requestedProps &= ~AppearancePropFlags.BorderColor; }
			if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BorderColor2)) { target.BorderColor2 = source.BorderColor2; requestedProps &= ~AppearancePropFlags.BorderColor2; }
			if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase)) { target.BorderColor3DBase = source.BorderColor3DBase; requestedProps &= ~AppearancePropFlags.BorderColor3DBase; }
			if ((requestedProps & AppearancePropFlags.BorderAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.BorderAlpha)) { target.BorderAlpha = source.BorderAlpha; requestedProps &= ~AppearancePropFlags.BorderAlpha; }
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ForeColor)) { target.ForeColor = source.ForeColor; requestedProps &= ~AppearancePropFlags.ForeColor; }
			if ((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled)) { target.ForeColorDisabled = source.ForeColorDisabled; requestedProps &= ~AppearancePropFlags.ForeColorDisabled; }
			if ((requestedProps & AppearancePropFlags.ForegroundAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ForegroundAlpha)) { target.ForegroundAlpha = source.ForegroundAlpha; requestedProps &= ~AppearancePropFlags.ForegroundAlpha; }
			if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel)) { target.AlphaLevel = source.AlphaLevel; requestedProps &= ~AppearancePropFlags.AlphaLevel; }
			if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha)) { target.ThemedElementAlpha = source.ThemedElementAlpha; requestedProps &= ~AppearancePropFlags.ThemedElementAlpha; }
			if ((requestedProps & AppearancePropFlags.Image) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.Image)) { target.Image = source.Image; requestedProps &= ~AppearancePropFlags.Image; }
			if ((requestedProps & AppearancePropFlags.ImageAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageAlpha)) { target.ImageAlpha = source.ImageAlpha; requestedProps &= ~AppearancePropFlags.ImageAlpha; }
			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign)) { target.ImageHAlign = source.ImageHAlign; requestedProps &= ~AppearancePropFlags.ImageHAlign; }
			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign)) { target.ImageVAlign = source.ImageVAlign; requestedProps &= ~AppearancePropFlags.ImageVAlign; }
			if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackground)) { target.ImageBackground = source.ImageBackground; requestedProps &= ~AppearancePropFlags.ImageBackground; }
			if ((requestedProps & AppearancePropFlags.ImageBackgroundAlpha) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundAlpha)) { target.ImageBackgroundAlpha = source.ImageBackgroundAlpha; requestedProps &= ~AppearancePropFlags.ImageBackgroundAlpha; }
			if ((requestedProps & AppearancePropFlags.ImageBackgroundStyle) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundStyle)) { target.ImageBackgroundStyle = source.ImageBackgroundStyle; requestedProps &= ~AppearancePropFlags.ImageBackgroundStyle; }
			if ((requestedProps & AppearancePropFlags.ImageBackgroundOrigin) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundOrigin)) { target.ImageBackgroundOrigin = source.ImageBackgroundOrigin; requestedProps &= ~AppearancePropFlags.ImageBackgroundOrigin; }
			if ((requestedProps & AppearancePropFlags.ImageBackgroundStretchMargins) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundStretchMargins)) { target.ImageBackgroundStretchMargins = source.ImageBackgroundStretchMargins; requestedProps &= ~AppearancePropFlags.ImageBackgroundStretchMargins; }
			if ((requestedProps & AppearancePropFlags.ImageBackgroundDisabled) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundDisabled)) { target.ImageBackgroundDisabled = source.ImageBackgroundDisabled; requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled; }
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.TextHAlign)) { target.TextHAlign = source.TextHAlign; requestedProps &= ~AppearancePropFlags.TextHAlign; }
			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.TextVAlign)) { target.TextVAlign = source.TextVAlign; requestedProps &= ~AppearancePropFlags.TextVAlign; }
			if ((requestedProps & AppearancePropFlags.TextTrimming) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.TextTrimming)) { target.TextTrimming = source.TextTrimming; requestedProps &= ~AppearancePropFlags.TextTrimming; }
			if ((requestedProps & AppearancePropFlags.TextOrientation) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.TextOrientation)) { target.TextOrientation = source.TextOrientation; requestedProps &= ~AppearancePropFlags.TextOrientation; }
			if ((requestedProps & AppearancePropFlags.Cursor) != 0 && source.HasPropertyBeenSet(AppearancePropFlags.Cursor)) { target.Cursor = source.Cursor; requestedProps &= ~AppearancePropFlags.Cursor; }
			if ((requestedProps & AppearancePropFlags.FontData) != 0 && source.fontData != null)
			{
				if (target.fontData == null)
					target.fontData = new FontData();
				target.fontData.MergeFrom(source.fontData);
				target.set |= AppearancePropFlags.FontData;
			}
		}

		public static ContentAlignment ContentAlignmentFromHVAlign(HAlign hAlign, VAlign vAlign)
		{
			int col = hAlign == HAlign.Center ? 1 : hAlign == HAlign.Right ? 2 : 0;
			int row = vAlign == VAlign.Middle ? 1 : vAlign == VAlign.Bottom ? 2 : 0;
			return (ContentAlignment)(1 << (row * 4 + col));
		}
	}

	/// <summary>Stand-in: a set of appearance properties that notifies its listeners when one changes.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AppearanceBase : KeyedSubObjectBase
	{
		internal AppearanceData data;

		protected AppearanceBase() { }
		protected AppearanceBase(string key) : base(key) { }

		public AppearanceData Data { get { return this.data; } set { this.data = value; this.NotifyPropChange(AppearancePropIds.Data); } }

		public bool HasPropertyBeenSet(AppearancePropFlags props) { return this.data.HasPropertyBeenSet(props); }

		/// <summary>True when any of the properties has been set.</summary>
		public bool HavePropertiesBeenSet(AppearancePropFlags props)
		{
			foreach (AppearancePropFlags flag in Enum.GetValues(typeof(AppearancePropFlags)))
				if ((props & flag) != 0 && this.data.HasPropertyBeenSet(flag))
					return true;
			return false;
		}

		/// <summary>Merges this appearance's set values into appData for the requested properties.</summary>
		public virtual void MergeData(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			AppearanceData.Merge(ref appData, ref this.data, ref requestedProps);
		}

		/// <summary>Merges the set values; acceptAll has no further meaning for a plain appearance.</summary>
		public void MergeData(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool acceptAll)
		{
			this.MergeData(ref appData, ref requestedProps);
		}

		public override void Reset()
		{
			this.data = new AppearanceData();
			this.NotifyPropChange(AppearancePropIds.Reset);
		}

		public override bool ShouldSerialize() { return this.data.PropertiesSet != 0 || this.data.HasFontData; }

		public virtual Appearance Clone()
		{
			Appearance a = new Appearance();
			a.data = this.data;
			if (this.data.HasFontData)
			{
				FontData f = new FontData();
				f.MergeFrom(this.data.FontData);
				a.data.FontData = f;
			}
			return a;
		}

		public Font CreateFont(Font baseFont) { return this.data.CreateFont(baseFont); }
		public Image GetImage(ImageList imageList) { return this.data.GetImage(imageList); }

		internal static Image ResolveImage(object image, ImageList imageList)
		{
			if (image is Image)
				return (Image)image;
			if (imageList != null)
			{
				if (image is int && (int)image >= 0 && (int)image < imageList.Images.Count)
					return imageList.Images[(int)image];
				if (image is string && imageList.Images.ContainsKey((string)image))
					return imageList.Images[(string)image];
			}
			return null;
		}

		public Color BackColor
		{
			get { return this.data.BackColor; }
			set { this.data.BackColor = value; this.NotifyPropChange(AppearancePropIds.BackColor); }
		}
		public Color BackColor2
		{
			get { return this.data.BackColor2; }
			set { this.data.BackColor2 = value; this.NotifyPropChange(AppearancePropIds.BackColor2); }
		}
		public Color BackColorDisabled
		{
			get { return this.data.BackColorDisabled; }
			set { this.data.BackColorDisabled = value; this.NotifyPropChange(AppearancePropIds.BackColorDisabled); }
		}
		public Color BackColorDisabled2
		{
			get { return this.data.BackColorDisabled2; }
			set { this.data.BackColorDisabled2 = value; this.NotifyPropChange(AppearancePropIds.BackColorDisabled2); }
		}
		public Alpha BackColorAlpha
		{
			get { return this.data.BackColorAlpha; }
			set { this.data.BackColorAlpha = value; this.NotifyPropChange(AppearancePropIds.BackColorAlpha); }
		}
		public GradientStyle BackGradientStyle
		{
			get { return this.data.BackGradientStyle; }
			set { this.data.BackGradientStyle = value; this.NotifyPropChange(AppearancePropIds.BackGradientStyle); }
		}
		public GradientAlignment BackGradientAlignment
		{
			get { return this.data.BackGradientAlignment; }
			set { this.data.BackGradientAlignment = value; this.NotifyPropChange(AppearancePropIds.BackGradientAlignment); }
		}
		public BackHatchStyle BackHatchStyle
		{
			get { return this.data.BackHatchStyle; }
			set { this.data.BackHatchStyle = value; this.NotifyPropChange(AppearancePropIds.BackHatchStyle); }
		}
		public Color BorderColor
		{
			get { return this.data.BorderColor; }
			set { this.data.BorderColor = value; this.NotifyPropChange(AppearancePropIds.BorderColor); }
		}
		public Color BorderColor2
		{
			get { return this.data.BorderColor2; }
			set { this.data.BorderColor2 = value; this.NotifyPropChange(AppearancePropIds.BorderColor2); }
		}
		public Color BorderColor3DBase
		{
			get { return this.data.BorderColor3DBase; }
			set { this.data.BorderColor3DBase = value; this.NotifyPropChange(AppearancePropIds.BorderColor3DBase); }
		}
		public Alpha BorderAlpha
		{
			get { return this.data.BorderAlpha; }
			set { this.data.BorderAlpha = value; this.NotifyPropChange(AppearancePropIds.BorderAlpha); }
		}
		public Color ForeColor
		{
			get { return this.data.ForeColor; }
			set { this.data.ForeColor = value; this.NotifyPropChange(AppearancePropIds.ForeColor); }
		}
		public Color ForeColorDisabled
		{
			get { return this.data.ForeColorDisabled; }
			set { this.data.ForeColorDisabled = value; this.NotifyPropChange(AppearancePropIds.ForeColorDisabled); }
		}
		public Alpha ForegroundAlpha
		{
			get { return this.data.ForegroundAlpha; }
			set { this.data.ForegroundAlpha = value; this.NotifyPropChange(AppearancePropIds.ForegroundAlpha); }
		}
		public short AlphaLevel
		{
			get { return this.data.AlphaLevel; }
			set { this.data.AlphaLevel = value; this.NotifyPropChange(AppearancePropIds.AlphaLevel); }
		}
		public Alpha ThemedElementAlpha
		{
			get { return this.data.ThemedElementAlpha; }
			set { this.data.ThemedElementAlpha = value; this.NotifyPropChange(AppearancePropIds.ThemedElementAlpha); }
		}
		public object Image
		{
			get { return this.data.Image; }
			set { this.data.Image = value; this.NotifyPropChange(AppearancePropIds.Image); }
		}
		public Alpha ImageAlpha
		{
			get { return this.data.ImageAlpha; }
			set { this.data.ImageAlpha = value; this.NotifyPropChange(AppearancePropIds.ImageAlpha); }
		}
		public HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set { this.data.ImageHAlign = value; this.NotifyPropChange(AppearancePropIds.ImageHAlign); }
		}
		public VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set { this.data.ImageVAlign = value; this.NotifyPropChange(AppearancePropIds.ImageVAlign); }
		}
		public Image ImageBackground
		{
			get { return this.data.ImageBackground; }
			set { this.data.ImageBackground = value; this.NotifyPropChange(AppearancePropIds.ImageBackground); }
		}
		public Alpha ImageBackgroundAlpha
		{
			get { return this.data.ImageBackgroundAlpha; }
			set { this.data.ImageBackgroundAlpha = value; this.NotifyPropChange(AppearancePropIds.ImageBackgroundAlpha); }
		}
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.data.ImageBackgroundStyle; }
			set { this.data.ImageBackgroundStyle = value; this.NotifyPropChange(AppearancePropIds.ImageBackgroundStyle); }
		}
		public ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.data.ImageBackgroundOrigin; }
			set { this.data.ImageBackgroundOrigin = value; this.NotifyPropChange(AppearancePropIds.ImageBackgroundOrigin); }
		}
		public ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get { return this.data.ImageBackgroundStretchMargins; }
			set { this.data.ImageBackgroundStretchMargins = value; this.NotifyPropChange(AppearancePropIds.ImageBackgroundStretchMargins); }
		}
		public Image ImageBackgroundDisabled
		{
			get { return this.data.ImageBackgroundDisabled; }
			set { this.data.ImageBackgroundDisabled = value; this.NotifyPropChange(AppearancePropIds.ImageBackgroundDisabled); }
		}
		public HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set { this.data.TextHAlign = value; this.NotifyPropChange(AppearancePropIds.TextHAlign); }
		}
		public VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set { this.data.TextVAlign = value; this.NotifyPropChange(AppearancePropIds.TextVAlign); }
		}
		public TextTrimming TextTrimming
		{
			get { return this.data.TextTrimming; }
			set { this.data.TextTrimming = value; this.NotifyPropChange(AppearancePropIds.TextTrimming); }
		}
		public TextOrientationInfo TextOrientation
		{
			get { return this.data.TextOrientation; }
			set { this.data.TextOrientation = value; this.NotifyPropChange(AppearancePropIds.TextOrientation); }
		}
		public Cursor Cursor
		{
			get { return this.data.Cursor; }
			set { this.data.Cursor = value; this.NotifyPropChange(AppearancePropIds.Cursor); }
		}

		/// <summary>The text alignment as its name (designer code sets it so).</summary>
		public string TextHAlignAsString
		{
			get { return this.TextHAlign.ToString(); }
			set { this.TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
		}

		public string TextVAlignAsString
		{
			get { return this.TextVAlign.ToString(); }
			set { this.TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
		}

		public FontData FontData
		{
			get
			{
				if (!this.data.HasPropertyBeenSet(AppearancePropFlags.FontData))
				{
					FontData f = new FontData();
					f.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.data.FontData = f;
				}
				return this.data.FontData;
			}
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(AppearancePropIds.FontData, propChange);
		}
	}

	/// <summary>Stand-in: the ids that an appearance reports when a property changes.</summary>
	public enum AppearancePropIds
	{
		Data, Reset, FontData,
		BackColor, BackColor2, BackColorDisabled, BackColorDisabled2, BackColorAlpha, BackGradientStyle, BackGradientAlignment, BackHatchStyle, BorderColor, BorderColor2, BorderColor3DBase, BorderAlpha, ForeColor, ForeColorDisabled, ForegroundAlpha, AlphaLevel, ThemedElementAlpha, Image, ImageAlpha, ImageHAlign, ImageVAlign, ImageBackground, ImageBackgroundAlpha, ImageBackgroundStyle, ImageBackgroundOrigin, ImageBackgroundStretchMargins, ImageBackgroundDisabled, TextHAlign, TextVAlign, TextTrimming, TextOrientation, Cursor,
	}

	/// <summary>Stand-in: a plain appearance.</summary>
	[Serializable]
	public class Appearance : AppearanceBase
	{
		public Appearance() { }
		public Appearance(string key) : base(key) { }
	}
}
