// Stand-in: core types (Infragistics.Win, Infragistics.Shared, UltraWinDock) that the toolbars part uses and
// the core stand-in did not yet hold, written from UltraWinToolbars' callers. Plain shapes: colours come
// from the system colours, sizes are measured with the framework's text and image measures.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Infragistics.Win.UltraWinToolbars")]

namespace Infragistics.Shared
{
	/// <summary>Stand-in: the colours of the Office XP look for hot-tracked and dropped-down items.</summary>
	public static class XPItemColor
	{
		private static Color Blend(Color a, Color b, int percentOfA)
		{
			return Color.FromArgb(
				(a.R * percentOfA + b.R * (100 - percentOfA)) / 100,
				(a.G * percentOfA + b.G * (100 - percentOfA)) / 100,
				(a.B * percentOfA + b.B * (100 - percentOfA)) / 100);
		}

		public static Color HighlightBorder { get { return SystemColors.Highlight; } }
		public static Color HighlightMouseOver { get { return Blend(SystemColors.Highlight, SystemColors.Window, 30); } }
		public static Color HighlightStateToolPressed { get { return Blend(SystemColors.Highlight, SystemColors.Window, 50); } }
		public static Color MenuDroppedBackColor { get { return Blend(SystemColors.Control, SystemColors.Window, 50); } }
		public static Color MenuDroppedBorder { get { return SystemColors.ControlDark; } }
		public static Color MenuIconArea { get { return Blend(SystemColors.Control, SystemColors.Window, 80); } }
		public static Color MenuIconAreaExpanded { get { return SystemColors.Control; } }
	}

	/// <summary>Stand-in: a component that can hold back its change notifications to the designer.</summary>
	public interface IUltraComponent
	{
		bool DesignerChangeNotificationsEnabled { get; set; }
	}

	/// <summary>Stand-in: sizes the core shares between its components.</summary>
	public static class SharedUtils
	{
		/// <summary>The size of a small shell image (the system's small icon size).</summary>
		public static int SysShellImageSize { get { return SystemInformation.SmallIconSize.Width; } }
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: the look an embeddable editor draws its element in.</summary>
	public enum EmbeddableElementDisplayStyle { Default = 0, Standard, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }

	/// <summary>Stand-in: how colours are rendered in a drawing call.</summary>
	public enum ColorRenderMode { Default = 0, GrayScale }

	/// <summary>Stand-in: the ids of the base control properties that change notifications carry.</summary>
	public enum UltraControlPropIds { UseFlatMode = 0, ViewStyle, UseOsThemes, Appearances }

	/// <summary>Stand-in: the default line thickness of the drawing helpers.</summary>
	public static class DefaultThickness
	{
		public const int Normal = 1;
	}

	/// <summary>Stand-in: the kinds of pens that draw parameters hand out.</summary>
	public static class DrawCache
	{
		public enum PenType { Border = 0, DashedBorder, BorderColors, Pen, Default, CustomColor, WindowText, ControlDark, ControlDarkDark }
	}

	/// <summary>Stand-in: a control that hosts a root element.</summary>
	public interface IUltraControlElement
	{
		ControlUIElementBase MainUIElement { get; }
	}

	/// <summary>Stand-in: a status bar that shows the status text of the tool under the mouse.</summary>
	public interface IStatusBar
	{
		bool AutoSense { get; set; }
		string StatusText { get; set; }
		object ToolbarsManager { get; set; }
	}

	/// <summary>Stand-in: a combo editor whose list holds the installed font names, with the recently used ones kept
	/// apart (MRUList).</summary>
	public class FontNameEditor : EditorWithCombo
	{
		private string[] mruList = new string[0];

		public FontNameEditor() { }
		public FontNameEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		/// <summary>Whether each name in the list is drawn in its own font.</summary>
		public bool ShowFontNamesInFont { get; set; }

		/// <summary>The recently used font names, most recent first.</summary>
		public string[] MRUList
		{
			get { return this.mruList; }
			set { this.mruList = value ?? new string[0]; }
		}

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			FontNameEditor clone = new FontNameEditor(defaultOwner);
			clone.ShowFontNamesInFont = this.ShowFontNamesInFont;
			clone.MRUList = (string[])this.mruList.Clone();
			return clone;
		}
	}

	/// <summary>Stand-in: the form that hosts a drop-down.</summary>
	public class DropDownFormBase : Form
	{
		public DropDownFormBase()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
		}
	}

	/// <summary>Stand-in: a list box shown in a drop-down of a type editor; it selects the given value.</summary>
	public class DropDownListBox : ListBox
	{
		public DropDownListBox(object[] items, object selectedValue, bool sorted)
		{
			this.BorderStyle = BorderStyle.None;
			this.Sorted = sorted;
			if (items != null)
				this.Items.AddRange(items);
			if (selectedValue != null)
				this.SelectedItem = selectedValue;
		}

		/// <summary>Whether the user clicked an item (rather than closing the drop-down otherwise).</summary>
		public bool WasItemClicked { get; private set; }

		protected override void OnClick(EventArgs e)
		{
			this.WasItemClicked = this.SelectedIndex >= 0;
			base.OnClick(e);
		}
	}

	/// <summary>Stand-in: an element that shows an image and a text (drawn plainly: the image at its alignment, the
	/// text beside it), with the measures that elements showing an image and text use.</summary>
	public class ImageAndTextUIElement : UIElement
	{
		public ImageAndTextUIElement(UIElement parent) : base(parent) { }

		public string Text { get; set; }
		public Image Image { get; set; }
		public bool UseTextPlacement { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public bool MultiLine { get; set; }
		public bool WrapText { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			if (this.Image != null)
			{
				Rectangle imageRect = new Rectangle(rect.X, rect.Y + Math.Max(0, (rect.Height - this.Image.Height) / 2), this.Image.Width, Math.Min(this.Image.Height, rect.Height));
				if (this.ImageHAlign == HAlign.Right)
					imageRect.X = rect.Right - this.Image.Width;
				drawParams.DrawImage(this.Image, imageRect, false, null);
				if (this.ImageHAlign != HAlign.Right)
				{
					rect.X += this.Image.Width + 2;
					rect.Width = Math.Max(0, rect.Width - this.Image.Width - 2);
				}
				else
					rect.Width = Math.Max(0, rect.Width - this.Image.Width - 2);
			}
			if (!string.IsNullOrEmpty(this.Text))
				drawParams.DrawString(this.Text, rect);
		}

		private static Font FontOf(Control control, ref AppearanceData appearance)
		{
			Font font = control != null ? control.Font : Control.DefaultFont;
			if (!string.IsNullOrEmpty(appearance.FontData.Name) || appearance.FontData.SizeInPoints > 0)
			{
				string name = string.IsNullOrEmpty(appearance.FontData.Name) ? font.Name : appearance.FontData.Name;
				float size = appearance.FontData.SizeInPoints > 0 ? appearance.FontData.SizeInPoints : font.SizeInPoints;
				font = new Font(name, size, font.Style);
			}
			return font;
		}

		/// <summary>The size the text takes in the appearance's font.</summary>
		public static Size CalculateTextSize(string text, HotkeyPrefix hotkeyPrefix, bool wrapText, Control control, ref AppearanceData appearance)
		{
			return CalculateTextSize(text, hotkeyPrefix, wrapText, control, ref appearance, null);
		}

		public static Size CalculateTextSize(string text, HotkeyPrefix hotkeyPrefix, bool wrapText, Control control, ref AppearanceData appearance, object context)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			TextFormatFlags flags = TextFormatFlags.NoPadding | (wrapText ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
			if (hotkeyPrefix == HotkeyPrefix.None)
				flags |= TextFormatFlags.NoPrefix;
			else if (hotkeyPrefix == HotkeyPrefix.Hide)
				flags |= TextFormatFlags.HidePrefix;
			return TextRenderer.MeasureText(text, FontOf(control, ref appearance), new Size(int.MaxValue, int.MaxValue), flags);
		}

		/// <summary>The size an image is drawn at: the requested size when it is scaled, else its own size.</summary>
		public static Size CalculateImageSize(Image image, ScaleImage scaleImage, Size imageSize, bool officeXPLook)
		{
			if (image == null)
				return Size.Empty;
			return scaleImage == ScaleImage.Yes && !imageSize.IsEmpty ? imageSize : image.Size;
		}

		/// <summary>The size of an image beside (or above) text, with the padding and the border around them.</summary>
		public static Size CalculateImageAndTextSize(Size imageSize, Size textSize, Size padding, Size imagePadding, Size textPadding,
			bool vertical, UIElementBorderStyle borderStyle, int spacing, ContentAlignment imageAlignment)
		{
			Size image = imageSize.IsEmpty ? Size.Empty : imageSize + imagePadding;
			Size text = textSize.IsEmpty ? Size.Empty : textSize + textPadding;
			int gap = image.IsEmpty || text.IsEmpty ? 0 : spacing;
			bool stacked = imageAlignment == ContentAlignment.TopCenter || imageAlignment == ContentAlignment.BottomCenter;
			Size size = stacked
				? new Size(Math.Max(image.Width, text.Width), image.Height + gap + text.Height)
				: new Size(image.Width + gap + text.Width, Math.Max(image.Height, text.Height));
			if (vertical)
				size = new Size(size.Height, size.Width);
			int border = borderStyle == UIElementBorderStyle.None || borderStyle == UIElementBorderStyle.Default ? 0 : 2;
			return new Size(size.Width + padding.Width * 2 + border, size.Height + padding.Height * 2 + border);
		}

		/// <summary>The size of a button that shows an image and text; the image slot takes updatedImageSize when asked.</summary>
		public static Size CalculateButtonImageAndTextSize(Size imageSize, Size textSize, Size padding, Size updatedImageSize, Size textPadding,
			bool useUpdatedImageSize, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, Border3DSide borderSides, ContentAlignment imageAlignment)
		{
			Size size = CalculateImageAndTextSize(useUpdatedImageSize ? updatedImageSize : imageSize, textSize, padding, Size.Empty, textPadding,
				false, UIElementBorderStyle.None, 2, imageAlignment);
			// one pixel of border on each side that has one
			int w = ((borderSides & Border3DSide.Left) != 0 ? 1 : 0) + ((borderSides & Border3DSide.Right) != 0 ? 1 : 0);
			int h = ((borderSides & Border3DSide.Top) != 0 ? 1 : 0) + ((borderSides & Border3DSide.Bottom) != 0 ? 1 : 0);
			return new Size(size.Width + w, size.Height + h);
		}
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: a button element that shows an image and a text through its ImageAndTextElement child.</summary>
	public class ImageAndTextButtonExUIElement : UIElement
	{
		private ImageAndTextUIElement imageAndTextElement;

		public ImageAndTextButtonExUIElement(UIElement parent) : base(parent) { }

		/// <summary>The child that shows the button's image and text.</summary>
		public ImageAndTextUIElement ImageAndTextElement
		{
			get
			{
				if (this.imageAndTextElement == null)
					this.imageAndTextElement = new ImageAndTextUIElement(this);
				return this.imageAndTextElement;
			}
		}

		public UIElementButtonState ButtonState { get; set; }
		public UIElementButtonStyle Style { get; set; }

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			this.ImageAndTextElement.Rect = this.RectInsideBorders;
			this.ChildElements.Add(this.ImageAndTextElement);
		}
	}
}

namespace Infragistics.Win.Layout
{
	/// <summary>Stand-in: the sizes of a container laid out by a layout manager.</summary>
	public static class LayoutContainerCalcSize
	{
		/// <summary>The size the visible items need side by side at their minimum sizes.</summary>
		public static Size CalcMinimumSize(GridBagLayoutManager layoutManager, Rectangle bounds)
		{
			return Calc(layoutManager, false);
		}

		/// <summary>The size the visible items need side by side at their preferred sizes.</summary>
		public static Size CalcPreferredSize(GridBagLayoutManager layoutManager, Rectangle bounds)
		{
			return Calc(layoutManager, true);
		}

		private static Size Calc(GridBagLayoutManager layoutManager, bool preferred)
		{
			int width = 0, height = 0;
			if (layoutManager != null)
			{
				foreach (object o in layoutManager.LayoutItems)
				{
					ILayoutItem item = o as ILayoutItem;
					if (item == null || !item.IsVisible)
						continue;
					Size size = preferred ? item.PreferredSize : item.MinimumSize;
					width += size.Width;
					height = Math.Max(height, size.Height);
				}
			}
			return new Size(width, height);
		}
	}
}

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>Stand-in: the registry of the containers that host docking areas (toolbars and dock managers).</summary>
	public static class DockingAreaManager
	{
		private static readonly ArrayList parents = new ArrayList();

		public static void RegisterDockingAreaParent(Control parent)
		{
			if (parent != null && !parents.Contains(parent))
				parents.Add(parent);
		}

		public static void UnregisterDockingAreaParent(Control parent)
		{
			parents.Remove(parent);
		}

		public static bool IsDockingAreaParent(Control parent)
		{
			return parents.Contains(parent);
		}
	}
}
