// Stand-in for the absent Infragistics.Win core: small shared pieces (margins, border widths, key
// states, accessibility wrappers, tool tips, buttons and arrows, text/element provider interfaces,
// drawing and utility helpers) as the callers in this repository use them. Plain behaviour only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Stand-in: four margins.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Margins : SubObjectBase
	{
		private object owner;
		private int left, top, right, bottom;

		public enum MarginsPropIds { Left, Top, Right, Bottom }

		public Margins() { }
		public Margins(object owner) { this.owner = owner; }
		public Margins(int left, int top, int right, int bottom) { this.SetMargins(left, top, right, bottom); }
		public Margins(int left, int top, int right, int bottom, bool notify) : this(left, top, right, bottom) { }

		public int Left { get { return this.left; } set { this.left = value; this.NotifyPropChange(MarginsPropIds.Left); } }
		public int Top { get { return this.top; } set { this.top = value; this.NotifyPropChange(MarginsPropIds.Top); } }
		public int Right { get { return this.right; } set { this.right = value; this.NotifyPropChange(MarginsPropIds.Right); } }
		public int Bottom { get { return this.bottom; } set { this.bottom = value; this.NotifyPropChange(MarginsPropIds.Bottom); } }
		public object Owner { get { return this.owner; } }

		/// <summary>The left and right margins together.</summary>
		public int Width { get { return this.left + this.right; } }

		/// <summary>The top and bottom margins together.</summary>
		public int Height { get { return this.top + this.bottom; } }

		public void SetMargins(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.NotifyPropChange(MarginsPropIds.Left);
		}

		public Margins Clone() { return new Margins(this.left, this.top, this.right, this.bottom); }

		public override bool ShouldSerialize() { return this.left != 0 || this.top != 0 || this.right != 0 || this.bottom != 0; }
		public override void Reset() { this.SetMargins(0, 0, 0, 0); }
	}

	/// <summary>Stand-in: the widths of an element's borders.</summary>
	public struct UIElementBorderWidths
	{
		public int Left, Top, Right, Bottom;

		public UIElementBorderWidths(int left, int top, int right, int bottom)
		{
			this.Left = left; this.Top = top; this.Right = right; this.Bottom = bottom;
		}
	}

	/// <summary>Stand-in: modifier key combinations.</summary>
	[Flags]
	public enum SpecialKeys { None = 0, Shift = 1, Ctrl = 2, Alt = 4, CtrlShift = 3, AltShift = 5, CtrlAlt = 6, All = 7 }

	/// <summary>Stand-in: a form that belongs to an owner object.</summary>
	public interface IOwnedForm
	{
		Control Owner { get; }
	}

	/// <summary>Stand-in: a control's text box that hands its keys to an owner.</summary>
	public interface ISilentTextBoxOwner
	{
		bool ShouldProcessDialogKey(Keys keyData);
		void OnKeyDown(KeyEventArgs e);
		void OnKeyUp(KeyEventArgs e);
		void OnKeyPress(KeyPressEventArgs e);
	}

	/// <summary>Stand-in: supplies an element's text.</summary>
	public interface IUIElementTextProvider
	{
		string GetText(DependentTextUIElement element);
		bool IsMultiLine(DependentTextUIElement element);
		bool WrapText(DependentTextUIElement element);
		bool IsVertical(DependentTextUIElement element);
		System.Drawing.Text.HotkeyPrefix HotkeyPrefix(DependentTextUIElement element);
		void GetTextPadding(DependentTextUIElement element, ref Size padding);
		void AdjustTextDisplayRect(DependentTextUIElement element, ref Rectangle displayRect);
	}

	/// <summary>Stand-in: supplies an element's appearance, cursor and borders.</summary>
	public interface IUIElementProvider
	{
		void InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		Cursor GetCursor(UIElement element);
		UIElementBorderStyle GetBorderStyle(UIElement element);
		Border3DSide GetBorderSides(UIElement element);
	}

	/// <summary>Stand-in: an object that shows items in a popup.</summary>
	public interface IPopupItemProvider
	{
		bool IsDroppedDown { get; }
	}

	/// <summary>Stand-in: an event carrying an element.</summary>
	public class UIElementEventArgs : EventArgs
	{
		public UIElementEventArgs(UIElement element) { this.Element = element; }
		public UIElement Element { get; private set; }
	}

	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	/// <summary>Stand-in: an accessible object whose work runs on a control's thread.</summary>
	public abstract class AccessibleObjectWrapper : AccessibleObject
	{
		protected AccessibleObjectWrapper() { }

		/// <summary>The control whose thread the object's calls belong to.</summary>
		protected virtual Control GetMarshallingControl() { return null; }

		public bool InvokeRequired
		{
			get
			{
				Control c = this.GetMarshallingControl();
				return c != null && c.InvokeRequired;
			}
		}

		public object Invoke(Delegate method, params object[] args)
		{
			Control c = this.GetMarshallingControl();
			return c != null && c.InvokeRequired ? c.Invoke(method, args) : method.DynamicInvoke(args);
		}

		public IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			Control c = this.GetMarshallingControl();
			return c == null ? null : c.BeginInvoke(method, args);
		}

		public object EndInvoke(IAsyncResult result)
		{
			Control c = this.GetMarshallingControl();
			return c == null ? null : c.EndInvoke(result);
		}

		public virtual AccessibleObject AccessibleObject { get { return this; } }

		/// <summary>True when DoDefaultAction does something.</summary>
		protected virtual bool CanPerformDefaultAction { get { return false; } }
	}

	/// <summary>Stand-in: the accessible object of an element: its role, name, bounds and parent.</summary>
	public class UIElementAccessibleObject : AccessibleObjectWrapper
	{
		private UIElement element;
		private AccessibleRole role;
		private string name;
		private string description;

		public UIElementAccessibleObject(UIElement element, AccessibleRole role) : this(element, role, null, null) { }
		public UIElementAccessibleObject(UIElement element, AccessibleRole role, string name) : this(element, role, name, null) { }

		public UIElementAccessibleObject(UIElement element, AccessibleRole role, string name, string description)
		{
			this.element = element;
			this.role = role;
			this.name = name;
			this.description = description;
		}

		public UIElement UIElement { get { return this.element; } }

		public override AccessibleRole Role { get { return this.role; } }
		public override string Name { get { return this.name; } set { this.name = value; } }
		public override string Description { get { return this.description; } }

		public override Rectangle Bounds
		{
			get
			{
				Control c = this.element == null ? null : this.element.Control;
				return c == null ? Rectangle.Empty : c.RectangleToScreen(this.element.Rect);
			}
		}

		public override AccessibleObject Parent
		{
			get
			{
				Control c = this.element == null ? null : this.element.Control;
				return c == null ? null : c.AccessibilityObject;
			}
		}

		protected override Control GetMarshallingControl() { return this.element == null ? null : this.element.Control; }
	}

	/// <summary>Stand-in: what a tool tip shows.</summary>
	public class ToolTipInfo
	{
		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }
		public Image ToolTipImage { get; set; }
		public AppearanceBase Appearance { get; set; }
		public ToolTipDisplayStyle DisplayStyle { get; set; }
		public Rectangle ExclusionRect { get; set; }
		public Point Location { get; set; }
		public bool Enabled { get; set; } = true;
	}

	public enum ToolTipTextStyle { Default = 0, Raw, Formatted }

	/// <summary>Stand-in: an object that gives a tool tip for the pointer position.</summary>
	public interface IToolTipItem
	{
		ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo);
	}

	/// <summary>Stand-in: a tool tip window, on the Windows Forms tool tip.</summary>
	public class ToolTip : IDisposable
	{
		private System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
		private Control owner;
		private bool visible;

		public ToolTip() { }
		public ToolTip(Control owner) { this.owner = owner; }

		public Control Owner { get { return this.owner; } set { this.owner = value; } }
		public string ToolTipText { get; set; }
		public string ToolTipTitle { get { return this.tip.ToolTipTitle; } set { this.tip.ToolTipTitle = value ?? string.Empty; } }
		public ToolTipDisplayStyle DisplayStyle { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public ToolTipTextStyle ToolTipTextStyle { get; set; }
		public Color BackColor { get { return this.tip.BackColor; } set { this.tip.BackColor = value; } }
		public Color ForeColor { get { return this.tip.ForeColor; } set { this.tip.ForeColor = value; } }
		public Font Font { get; set; }
		public int RightMargin { get; set; }
		public bool DisplayShadow { get; set; }
		public int InitialDelay { get { return this.tip.InitialDelay; } set { this.tip.InitialDelay = value; } }
		public int AutoPopDelay { get { return this.tip.AutoPopDelay; } set { this.tip.AutoPopDelay = value; } }
		public bool IsVisible { get { return this.visible; } }

		public Size CalcRequiredSize()
		{
			return TextRenderer.MeasureText(this.ToolTipText ?? string.Empty, this.Font ?? Control.DefaultFont);
		}

		/// <summary>Shows the text at the screen point.</summary>
		public void Show(Point screenPoint)
		{
			if (this.owner == null || string.IsNullOrEmpty(this.ToolTipText))
				return;
			this.tip.Show(this.ToolTipText, this.owner, this.owner.PointToClient(screenPoint), this.tip.AutoPopDelay > 0 ? this.tip.AutoPopDelay : 5000);
			this.visible = true;
		}

		public void Show(Rectangle screenRect) { this.Show(screenRect.Location); }
		public void Show(Point screenPoint, bool rightAligned) { this.Show(screenPoint); }
		public void Show(Point screenPoint, int autoPopDelay, bool a, bool b, bool c, Rectangle exclusionRect, bool d, bool e) { this.Show(screenPoint); }

		public void Hide()
		{
			if (this.owner != null)
				this.tip.Hide(this.owner);
			this.visible = false;
		}

		public void Dispose() { this.tip.Dispose(); }
	}

	/// <summary>Stand-in: the base of button elements: pressed and hot-tracked state, click.</summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		private bool pressed;
		private bool hotTracked;

		protected ButtonUIElementBase(UIElement parent) : base(parent) { }

		public virtual UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState s = UIElementButtonState.Normal;
				if (this.Enabled) s |= UIElementButtonState.Enabled;
				if (this.hotTracked) s |= UIElementButtonState.MouseOver;
				if (this.pressed) s |= UIElementButtonState.Pressed | UIElementButtonState.MouseDownAndOver;
				return s;
			}
			set { this.pressed = (value & UIElementButtonState.Pressed) != 0; }
		}

		public bool IsButtonPressed { get { return this.pressed; } }

		/// <summary>The button's style; set it to override the default.</summary>
		public UIElementButtonStyle Style { get; set; }

		/// <summary>Fills in the colours of an Office 2007 ribbon button for its state: plain system colours.</summary>
		public static void ResolveOffice2007RibbonButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool enabled, bool isChecked, bool isPressed, bool isSelected, bool isHotTracked)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = isPressed || isChecked ? SystemColors.ControlDark : isHotTracked || isSelected ? SystemColors.ControlLight : SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = enabled ? SystemColors.ControlText : SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && (isHotTracked || isPressed || isChecked))
			{
				appearance.BorderColor = SystemColors.ControlDarkDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}
		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		public event UIElementEventHandler ElementClick;

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.Enabled)
				return false;
			this.pressed = true;
			this.leftButtonDown = true;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			bool wasPressed = this.pressed;
			this.pressed = false;
			this.Invalidate();
			if (wasPressed && this.Rect.Contains(e.Location) && !this.ButtonClick())
				this.OnClick();
			this.leftButtonDown = false;
			return wasPressed;
		}

		/// <summary>True from a left mouse button press on the button until its release.</summary>
		protected bool leftButtonDown;

		/// <summary>Ends the pressed state (e.g. when the button turns disabled while pressed).</summary>
		public void ResetCaptureFlags()
		{
			this.pressed = false;
			this.leftButtonDown = false;
			this.Invalidate();
		}

		/// <summary>Whether a click on the button would be acted on: while it is enabled.</summary>
		public virtual bool CanClickButton { get { return this.Enabled; } }

		/// <summary>Runs the button's action; true when it was handled (then ElementClick is not raised).</summary>
		protected virtual bool ButtonClick() { return false; }

		/// <summary>True while the mouse is over or pressing the button.</summary>
		protected virtual bool IsButtonStyleMouseActive { get { return this.hotTracked || this.pressed; } }

		public virtual bool IsPressed { get { return this.pressed; } }

		protected override void OnMouseEnter() { this.hotTracked = true; this.Invalidate(); }
		protected override void OnMouseLeave() { this.hotTracked = false; this.Invalidate(); }

		protected override void OnClick()
		{
			UIElementEventHandler h = this.ElementClick;
			if (h != null)
				h(this, new UIElementEventArgs(this));
		}
	}

	/// <summary>Stand-in: a push button element.</summary>
	public class ButtonUIElement : ButtonUIElementBase
	{
		public ButtonUIElement(UIElement parent) : base(parent) { }

		/// <summary>The caption drawn on the button, placed by TextHAlign and TextVAlign.</summary>
		public string Text { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (string.IsNullOrEmpty(this.Text))
				return;
			AppearanceData appearance = drawParams.AppearanceData;
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
				appearance.TextHAlign = this.TextHAlign;
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = this.TextVAlign;
			Color fore = appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor;
			if (!this.Enabled)
				fore = SystemColors.GrayText;
			TextRenderer.DrawText(drawParams.Graphics, this.Text, drawParams.Font, this.RectInsideBorders, fore, UIElement.GetTextFormatFlags(appearance));
		}
	}

	/// <summary>Stand-in: a button element with an arrow.</summary>
	public class ArrowUIElement : ButtonUIElementBase
	{
		public enum ArrowOrientation { Up, Down, Left, Right }
		public enum ArrowSize { Small, Medium, Large, ExtraLarge }

		private Image image;

		public ArrowUIElement(UIElement parent, object owner, ArrowOrientation orientation, ArrowSize size) : base(parent)
		{
			this.Orientation = orientation;
			this.Size = size;
		}

		public ArrowOrientation Orientation { get; set; }
		public ArrowSize Size { get; set; }

		public void Initialize(ArrowOrientation orientation, ArrowSize size)
		{
			this.Orientation = orientation;
			this.Size = size;
			this.image = null;
		}

		/// <summary>The arrow drawn on a small transparent bitmap sized for the arrow size.</summary>
		public Image Image
		{
			get
			{
				if (this.image == null)
				{
					int s = this.Size == ArrowSize.Small ? 7 : this.Size == ArrowSize.Medium ? 9 : this.Size == ArrowSize.Large ? 11 : 15;
					Bitmap b = new Bitmap(s, s);
					using (Graphics g = Graphics.FromImage(b))
						DrawUtility.DrawArrow(g, new Rectangle(0, 0, s, s), this.Orientation, SystemColors.ControlText);
					this.image = b;
				}
				return this.image;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			DrawUtility.DrawArrow(drawParams.Graphics, this.RectInsideBorders, this.Orientation, drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor);
		}
	}

	/// <summary>Stand-in: a scroll button element (an arrow button pointing the scroll way).</summary>
	public class ScrollButtonUIElement : ArrowUIElement
	{
		public ScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType)
			: base(parent, null, ToOrientation(scrollButtonType), ArrowSize.Small)
		{
			this.ScrollButton = scrollButtonType;
		}

		public ScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType, int repeatDelay, int initialDelay)
			: this(parent, scrollButtonType)
		{
			this.RepeatDelay = repeatDelay;
			this.InitialDelay = initialDelay;
		}

		public int RepeatDelay { get; private set; }
		public int InitialDelay { get; private set; }

		/// <summary>Sets the button's direction and delays again when the element is reused.</summary>
		public void Initialize(ScrollButton scrollButtonType, int repeatDelay, int initialDelay)
		{
			this.ScrollButton = scrollButtonType;
			this.RepeatDelay = repeatDelay;
			this.InitialDelay = initialDelay;
		}

		public ScrollButton ScrollButton { get; private set; }

		/// <summary>The scroll button's direction (the name the schedule's callers use); setting it turns the arrow too.</summary>
		public ScrollButton ScrollButtonType
		{
			get { return this.ScrollButton; }
			set { this.ScrollButton = value; this.Initialize(ToOrientation(value), this.Size); }
		}

		/// <summary>True when the arrow is sized from the system scroll bar size.</summary>
		protected virtual bool BaseArrowSizeOnSystemSize { get { return false; } }

		/// <summary>True when the button scrolls as soon as the mouse enters it.</summary>
		protected virtual bool AutoScrollOnMouseEnter { get { return false; } }

		private static ArrowOrientation ToOrientation(ScrollButton b)
		{
			switch (b)
			{
				case ScrollButton.Up: return ArrowOrientation.Up;
				case ScrollButton.Down: return ArrowOrientation.Down;
				case ScrollButton.Left: return ArrowOrientation.Left;
				default: return ArrowOrientation.Right;
			}
		}
	}

	/// <summary>Stand-in: the base of image elements.</summary>
	public abstract class ImageUIElementBase : UIElement
	{
		protected ImageUIElementBase(UIElement parent) : base(parent) { }

		public abstract Image Image { get; set; }

		protected virtual System.Drawing.Imaging.ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams) { return null; }

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawImage(this.Image, this.RectInsideBorders, true, this.GetImageAttributes(ref drawParams));
		}
	}

	/// <summary>Stand-in: plain drawing helpers.</summary>
	public static class DrawUtility
	{
		/// <summary>Blends two colours with the given weights.</summary>
		public static Color CombineRgbColors(Color color1, decimal weight1, Color color2, decimal weight2)
		{
			decimal total = weight1 + weight2;
			if (total == 0)
				return color1;
			return Color.FromArgb(
				(int)((color1.R * weight1 + color2.R * weight2) / total),
				(int)((color1.G * weight1 + color2.G * weight2) / total),
				(int)((color1.B * weight1 + color2.B * weight2) / total));
		}

		public static Color GetAlphaBlendColor(Color color, int alphaLevel)
		{
			return Color.FromArgb(Math.Max(0, Math.Min(255, alphaLevel)), color);
		}

		public static bool IsRoundedBorderStyle(UIElementBorderStyle style)
		{
			return style == UIElementBorderStyle.Rounded1 || style == UIElementBorderStyle.Rounded1Etched || style == UIElementBorderStyle.Rounded3
				|| style == UIElementBorderStyle.Rounded4 || style == UIElementBorderStyle.Rounded4Thick;
		}

		/// <summary>One pixel a side for a drawn border; none for no border.</summary>
		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			if (style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
				return new UIElementBorderWidths();
			int w = style == UIElementBorderStyle.Inset || style == UIElementBorderStyle.Raised || style == UIElementBorderStyle.Etched ? 2 : 1;
			return new UIElementBorderWidths(
				(sides & Border3DSide.Left) != 0 ? w : 0, (sides & Border3DSide.Top) != 0 ? w : 0,
				(sides & Border3DSide.Right) != 0 ? w : 0, (sides & Border3DSide.Bottom) != 0 ? w : 0);
		}

		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style)
		{
			return CalculateBorderWidths(style, Border3DSide.All);
		}

		public static UIElementBorderWidths CalculateButtonBorderWidths(UIElementButtonStyle style, UIElementButtonState state)
		{
			return new UIElementBorderWidths(1, 1, 1, 1);
		}

		/// <summary>The button's border widths on the given sides.</summary>
		public static UIElementBorderWidths CalculateButtonBorderWidths(UIElementButtonStyle style, UIElementButtonState state, Border3DSide sides, object themeOwner, bool includeFocusRect)
		{
			UIElementBorderWidths all = CalculateButtonBorderWidths(style, state);
			return new UIElementBorderWidths(
				(sides & Border3DSide.Left) != 0 ? all.Left : 0, (sides & Border3DSide.Top) != 0 ? all.Top : 0,
				(sides & Border3DSide.Right) != 0 ? all.Right : 0, (sides & Border3DSide.Bottom) != 0 ? all.Bottom : 0);
		}

		/// <summary>Draws the border in the appearance's border colour.</summary>
		public static void DrawBorders(Graphics graphics, UIElementBorderStyle style, Border3DSide sides, ref AppearanceData appearance, AlphaBlendMode alphaBlendMode, Rectangle rect, Rectangle invalidRect, ColorRenderMode colorRenderMode)
		{
			UIElement.DrawPlainBorders(graphics, style, sides, appearance.BorderColor, rect);
		}

		public static void DrawBorders(Graphics graphics, UIElementBorderStyle style, Border3DSide sides, Rectangle rect, Color borderColor)
		{
			UIElement.DrawPlainBorders(graphics, style, sides, borderColor, rect);
		}

		public static Region CreateRoundedRegion(Rectangle rect, int radius, Corners corners) { return new Region(rect); }
		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle style, Corners corners) { return new Region(rect); }
		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle style) { return new Region(rect); }

		/// <summary>Draws a one-pixel border with the pen on the given sides.</summary>
		public static void DrawRounded1Border(Graphics graphics, Border3DSide sides, Pen pen, Rectangle rect, Rectangle invalidRect, Corners corners, bool drawAllCorners)
		{
			if (graphics == null || pen == null || rect.Width <= 0 || rect.Height <= 0)
				return;
			int r = rect.Right - 1, b = rect.Bottom - 1;
			if ((sides & Border3DSide.Left) != 0) graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, b);
			if ((sides & Border3DSide.Top) != 0) graphics.DrawLine(pen, rect.Left, rect.Top, r, rect.Top);
			if ((sides & Border3DSide.Right) != 0) graphics.DrawLine(pen, r, rect.Top, r, b);
			if ((sides & Border3DSide.Bottom) != 0) graphics.DrawLine(pen, rect.Left, b, r, b);
		}

		/// <summary>Draws a ribbon button's border plainly: dark when pressed, grey otherwise.</summary>
		public static void DrawOffice2007RibbonButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState state, bool enabled, Corners corners)
		{
			UIElement e = drawParams.Element;
			if (e == null)
				return;
			Color c = !enabled ? SystemColors.GrayText : (state & UIElementButtonState.Pressed) != 0 ? SystemColors.ControlDarkDark : SystemColors.ControlDark;
			UIElement.DrawPlainBorders(drawParams.Graphics, UIElementBorderStyle.Solid, Border3DSide.All, c, e.Rect);
		}

		public static void AdjustHAlign(HAlign align, ref Rectangle rect, Rectangle within)
		{
			if (align == HAlign.Center) rect.X = within.X + (within.Width - rect.Width) / 2;
			else if (align == HAlign.Right) rect.X = within.Right - rect.Width;
			else rect.X = within.X;
		}

		public static void AdjustVAlign(VAlign align, ref Rectangle rect, Rectangle within)
		{
			if (align == VAlign.Middle) rect.Y = within.Y + (within.Height - rect.Height) / 2;
			else if (align == VAlign.Bottom) rect.Y = within.Bottom - rect.Height;
			else rect.Y = within.Y;
		}

		public static SizeF MeasureString(Graphics graphics, string text, Font font)
		{
			return graphics.MeasureString(text ?? string.Empty, font);
		}

		public static SizeF MeasureString(Graphics graphics, string text, Font font, int width, StringFormat format)
		{
			return graphics.MeasureString(text ?? string.Empty, font, width, format);
		}

		private static int cachingCount;
		public static void BeginGraphicsCaching() { cachingCount++; }
		public static void EndGraphicsCaching() { if (cachingCount > 0) cachingCount--; }

		public static Graphics GetCachedGraphics(Control control)
		{
			return control != null && control.IsHandleCreated ? control.CreateGraphics() : Graphics.FromImage(new Bitmap(1, 1));
		}

		public static void ReleaseCachedGraphics(Graphics graphics) { if (graphics != null) graphics.Dispose(); }

		internal static void DrawArrow(Graphics g, Rectangle rect, ArrowUIElement.ArrowOrientation orientation, Color color)
		{
			if (g == null || rect.Width < 3 || rect.Height < 3)
				return;
			int cx = rect.X + rect.Width / 2, cy = rect.Y + rect.Height / 2, s = Math.Min(rect.Width, rect.Height) / 4 + 1;
			Point[] pts;
			switch (orientation)
			{
				case ArrowUIElement.ArrowOrientation.Up: pts = new[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2) }; break;
				case ArrowUIElement.ArrowOrientation.Down: pts = new[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2) }; break;
				case ArrowUIElement.ArrowOrientation.Left: pts = new[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2, cy) }; break;
				default: pts = new[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2, cy) }; break;
			}
			using (Brush b = new SolidBrush(color))
				g.FillPolygon(b, pts);
		}
	}

	/// <summary>Stand-in: general helpers the components call.</summary>
	public static class Utilities
	{
		public static bool IsHighContrast { get { return SystemInformation.HighContrast; } }
		public static bool IsHighContrastApplicationMode { get { return SystemInformation.HighContrast; } }

		public static System.Windows.Forms.Timer CreateTimer() { return new System.Windows.Forms.Timer(); }
		public static Pen CreatePen(Color color, int width) { return new Pen(color, width); }
		public static Pen CreatePen(Color color) { return new Pen(color); }

		/// <summary>The character after the first single '&amp;' in the text, or '\0'.</summary>
		public static char GetFirstMnemonicChar(string text)
		{
			if (text == null)
				return '\0';
			for (int i = 0; i < text.Length - 1; i++)
				if (text[i] == '&')
				{
					if (text[i + 1] != '&')
						return text[i + 1];
					i++;
				}
			return '\0';
		}

		/// <summary>The text without its mnemonic ampersands ("&amp;&amp;" stays as one).</summary>
		public static string StripMnemonics(string text)
		{
			if (text == null)
				return null;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '&')
				{
					if (i + 1 < text.Length && text[i + 1] == '&')
						sb.Append('&');
					i++;
					if (i < text.Length && text[i] != '&')
						sb.Append(text[i]);
					continue;
				}
				sb.Append(text[i]);
			}
			return sb.ToString();
		}

		public static Control FindContainedControlByName(Control container, string name)
		{
			if (container == null || name == null)
				return null;
			Control[] found = container.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static bool IsControlOnActiveForm(Control control)
		{
			Form f = control == null ? null : control.FindForm();
			return f != null && f == Form.ActiveForm;
		}

		public static bool IsActiveFormRelated(Control control)
		{
			Form f = control == null ? null : control.FindForm();
			Form active = Form.ActiveForm;
			return f != null && active != null && (f == active || f.Owner == active || active.Owner == f || f.MdiParent == active);
		}

		public static Screen ScreenFromPoint(Point point) { return Screen.FromPoint(point); }

		public static bool IsPressed(UIElementButtonState state) { return (state & UIElementButtonState.Pressed) != 0; }
		public static bool IsHotTracked(UIElementButtonState state) { return (state & UIElementButtonState.MouseOver) != 0; }

		public static string GetLocalizedShortcutString(Shortcut shortcut)
		{
			return shortcut == Shortcut.None ? string.Empty : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)shortcut);
		}

		/// <summary>The largest font among the appearances' fonts built on the base font.</summary>
		public static Font CreateLargestFont(AppearanceData[] appearances, Font baseFont)
		{
			Font largest = null;
			if (appearances != null)
				foreach (AppearanceData a in appearances)
				{
					Font f = a.CreateFont(baseFont);
					if (f != null && (largest == null || f.Size > largest.Size))
						largest = f;
				}
			return largest ?? (Font)baseFont.Clone();
		}

		/// <summary>A stable sort of the list by the comparer.</summary>
		public static void SortMerge(ArrayList list, IComparer comparer)
		{
			if (list == null || list.Count < 2)
				return;
			object[] items = list.ToArray();
			object[] sorted = MergeSort(items, comparer);
			list.Clear();
			list.AddRange(sorted);
		}

		private static object[] MergeSort(object[] items, IComparer comparer)
		{
			if (items.Length < 2)
				return items;
			int mid = items.Length / 2;
			object[] left = MergeSort(Sub(items, 0, mid), comparer), right = MergeSort(Sub(items, mid, items.Length - mid), comparer);
			object[] result = new object[items.Length];
			int i = 0, j = 0, k = 0;
			while (i < left.Length && j < right.Length)
				result[k++] = comparer.Compare(right[j], left[i]) < 0 ? right[j++] : left[i++];
			while (i < left.Length) result[k++] = left[i++];
			while (j < right.Length) result[k++] = right[j++];
			return result;
		}

		private static object[] Sub(object[] a, int start, int length)
		{
			object[] r = new object[length];
			Array.Copy(a, start, r, 0, length);
			return r;
		}

		public static void AddMessageFilter(IMessageFilter filter) { Application.AddMessageFilter(filter); }
		public static void RemoveMessageFilter(IMessageFilter filter) { Application.RemoveMessageFilter(filter); }
	}

	/// <summary>Stand-in: maps keys, in given states, to a control's actions.</summary>
	public abstract class KeyActionMappingBase
	{
		protected KeyActionMappingBase(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
		{
			this.KeyCode = keyCode;
			this.ActionCode = actionCode;
			this.StateDisallowed = stateDisallowed;
			this.StateRequired = stateRequired;
			this.SpecialKeysDisallowed = specialKeysDisallowed;
			this.SpecialKeysRequired = specialKeysRequired;
		}

		public Keys KeyCode { get; set; }
		public Enum ActionCode { get; set; }
		public long StateDisallowed { get; set; }
		public long StateRequired { get; set; }
		public SpecialKeys SpecialKeysDisallowed { get; set; }
		public SpecialKeys SpecialKeysRequired { get; set; }
	}

	/// <summary>Stand-in: the key mappings of a control, and the states each action needs.</summary>
	public abstract class KeyActionMappingsBase : CollectionBase
	{
		private ActionStateMappingsCollection actionStateMappings;

		protected KeyActionMappingsBase(int initialCapacity) { }

		public KeyActionMappingBase this[int index] { get { return (KeyActionMappingBase)this.InnerList[index]; } }
		public int Add(KeyActionMappingBase mapping) { return this.InnerList.Add(mapping); }
		public void CopyTo(Array array, int index) { this.InnerList.CopyTo(array, index); }

		protected virtual ActionStateMappingsCollection CreateActionStateMappingsCollection() { return new ActionStateMappingsCollection(new ActionStateMapping[0]); }

		public ActionStateMappingsCollection ActionStateMappings
		{
			get
			{
				if (this.actionStateMappings == null)
					this.actionStateMappings = this.CreateActionStateMappingsCollection();
				return this.actionStateMappings;
			}
		}

		public virtual void LoadDefaultMappings() { }

		/// <summary>The mapping at the index.</summary>
		protected object GetItem(int index) { return this.InnerList[index]; }

		/// <summary>Loads the default mappings when the collection holds none yet.</summary>
		protected void VerifyMappingsAreLoaded()
		{
			if (this.InnerList.Count == 0)
				this.LoadDefaultMappings();
		}

		/// <summary>Stand-in: the states in which an action is allowed.</summary>
		public class ActionStateMapping
		{
			public ActionStateMapping(Enum actionCode, long stateDisallowed, long stateRequired)
			{
				this.ActionCode = actionCode;
				this.StateDisallowed = stateDisallowed;
				this.StateRequired = stateRequired;
			}

			public Enum ActionCode { get; private set; }
			public long StateDisallowed { get; private set; }
			public long StateRequired { get; private set; }
		}

		public class ActionStateMappingsCollection : ReadOnlyCollectionBase
		{
			public ActionStateMappingsCollection(ActionStateMapping[] mappings) { this.InnerList.AddRange(mappings); }
			public ActionStateMapping this[int index] { get { return (ActionStateMapping)this.InnerList[index]; } }
		}

		/// <summary>True when the current state allows the action.</summary>
		public bool IsActionAllowed(Enum actionCode, long currentState)
		{
			foreach (ActionStateMapping m in this.ActionStateMappings)
				if (object.Equals(m.ActionCode, actionCode))
					return (currentState & m.StateDisallowed) == 0 && (currentState & m.StateRequired) == m.StateRequired;
			return true;
		}
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: the disposable collection base as the components in Infragistics.Win name it.</summary>
	[Serializable]
	public abstract class DisposableObjectCollectionBase : Infragistics.Shared.DisposableObjectCollectionBase
	{
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: operating-system theme drawing. No theme is used here: nothing is drawn themed,
	/// so callers draw plainly.</summary>
	public static class XPThemes
	{
		public static bool IsThemeActive { get { return false; } }
		public static bool NonClientAreaThemed { get { return false; } }
		public static string CurrentThemeName { get { return string.Empty; } }

		public static event EventHandler ThemeChanged { add { } remove { } }

		public static class TreeView
		{
			public static bool DrawBackground(bool enabled, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect) { return false; }
		}

		public static class ScrollBar
		{
			public static bool DrawScrollThumb(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, bool vertical, UIElementButtonState state) { return false; }
			public static bool DrawScrollThumb(Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, UIElementButtonState state, bool isThumb) { return false; }
		}

		public static class Window
		{
			public static Size GetCaptionButtonSize(object systemButtonType, bool small) { return SystemInformation.CaptionButtonSize; }
			public static Color GetThemeSystemColor(SystemColor color) { return Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), color.ToString())); }
		}
	}

	/// <summary>Stand-in: the system colours a theme can be asked for.</summary>
	public enum SystemColor { ActiveCaption, CaptionText, InactiveCaption, InactiveCaptionText, Window, WindowText, Control, ControlText, Highlight, HighlightText }
}
