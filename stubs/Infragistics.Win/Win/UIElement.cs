// Stand-in for the absent Infragistics.Win core: the UI element tree (UIElement, UIElementsCollection,
// UIElementDrawParams, ControlUIElementBase and the simple text/image elements), written from the
// callers in this repository. No rendering engine: an element fills its back colour, draws its
// image and text and a plain border, then its children; mouse input goes to the element under the
// pointer.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>Stand-in: the drawing phases of an element.</summary>
	[Flags]
	public enum DrawPhase
	{
		None = 0, BeforeDrawElement = 0x1, BeforeDrawBackColor = 0x2, BeforeDrawImageBackground = 0x4, BeforeDrawImage = 0x8,
		BeforeDrawBorders = 0x10, BeforeDrawForeground = 0x20, BeforeDrawChildElements = 0x40, AfterDrawElement = 0x80,
		BeforeDrawFocus = 0x100, AfterDrawFocus = 0x200, AfterDrawChildElements = 0x400, BeforeDrawTheme = 0x800, AfterDrawTheme = 0x1000,
	}

	/// <summary>Stand-in: what a draw filter is asked about.</summary>
	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	/// <summary>Stand-in: the state an element draws with.</summary>
	public struct UIElementDrawParams
	{
		private Graphics graphics;
		private UIElement element;
		private AppearanceData appearanceData;
		private Rectangle invalidRect;
		private DrawPhase drawPhase;
		private Font font;

		public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect, AppearanceData appearanceData, Font font)
		{
			this.element = element;
			this.graphics = graphics;
			this.invalidRect = invalidRect;
			this.appearanceData = appearanceData;
			this.drawPhase = DrawPhase.None;
			this.font = font;
		}

		public Graphics Graphics { get { return this.graphics; } }
		public UIElement Element { get { return this.element; } internal set { this.element = value; } }
		public AppearanceData AppearanceData { get { return this.appearanceData; } set { this.appearanceData = value; } }
		public Rectangle InvalidRect { get { return this.invalidRect; } }
		public DrawPhase DrawPhase { get { return this.drawPhase; } internal set { this.drawPhase = value; } }
		public Font Font { get { return this.font ?? Control.DefaultFont; } set { this.font = value; } }
		public ControlUIElementBase ControlElement { get { return this.element == null ? null : this.element.ControlElement; } }
		public AlphaBlendMode AlphaBlendMode { get { return AlphaBlendMode.Standard; } }

		public Brush TextBrush { get { return new SolidBrush(this.ForeColorOrDefault); } }
		public Brush BackBrush { get { return new SolidBrush(this.appearanceData.BackColor.IsEmpty ? SystemColors.Control : this.appearanceData.BackColor); } }

		private Color ForeColorOrDefault { get { return this.appearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : this.appearanceData.ForeColor; } }

		/// <summary>The glyphs that check boxes and radio buttons are drawn with; none, so they are drawn plainly.</summary>
		public static GlyphInfoBase Office2007CheckBoxGlyphInfo { get { return null; } }
		public static GlyphInfoBase Office2007RadioButtonGlyphInfo { get { return null; } }

		public Pen GetPen(Color color) { return new Pen(color); }
		public Pen GetPen(Color color, int width) { return new Pen(color, width); }
		public SolidBrush CreateSolidBrush(Color color) { return new SolidBrush(color); }

		public void DrawBackColor(Rectangle rect)
		{
			AppearanceData ad = this.appearanceData;
			this.DrawBackColor(ref ad, rect, rect, true, 0f);
		}

		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle clipRect, bool enabled)
		{
			this.DrawBackColor(ref appearance, rect, clipRect, enabled, 0f);
		}

		/// <summary>Fills the rectangle with the back colour (a linear blend when a second colour and a gradient are set).</summary>
		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle clipRect, bool enabled, float blend)
		{
			if (this.graphics == null || rect.Width <= 0 || rect.Height <= 0)
				return;
			Color c1 = enabled || appearance.BackColorDisabled.IsEmpty ? appearance.BackColor : appearance.BackColorDisabled;
			if (c1.IsEmpty || appearance.BackColorAlpha == Alpha.Transparent)
				return;
			Color c2 = appearance.BackColor2;
			GradientStyle gs = appearance.BackGradientStyle;
			if (!c2.IsEmpty && gs != GradientStyle.Default && gs != GradientStyle.None)
			{
				using (Brush b = new LinearGradientBrush(rect, c1, c2, gs == GradientStyle.Horizontal || gs == GradientStyle.HorizontalBump ? 0f : 90f))
					this.graphics.FillRectangle(b, Rectangle.Intersect(rect, clipRect));
			}
			else
			{
				using (Brush b = new SolidBrush(c1))
					this.graphics.FillRectangle(b, Rectangle.Intersect(rect, clipRect));
			}
		}

		public void DrawImageBackground(ref AppearanceData appearance, Rectangle rect, Rectangle clipRect, bool enabled)
		{
			Image img = appearance.ImageBackground;
			if (img != null && this.graphics != null)
				this.graphics.DrawImage(img, rect);
		}

		public void DrawImage(Image image, Rectangle rect, bool scaleImage, ImageAttributes attributes)
		{
			this.DrawImage(image, rect, scaleImage, attributes, false);
		}

		public void DrawImage(Image image, Rectangle rect, bool scaleImage, ImageAttributes attributes, bool preserveAspectRatio)
		{
			if (image == null || this.graphics == null)
				return;
			Rectangle dest = scaleImage ? rect : new Rectangle(rect.Location, image.Size);
			if (attributes != null)
				this.graphics.DrawImage(image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			else
				this.graphics.DrawImage(image, dest);
		}

		/// <summary>Draws a plain border of the style on the given sides.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect)
		{
			this.DrawBorders(borderStyle, sides, this.appearanceData.BorderColor, rect, this.invalidRect);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle clipRect)
		{
			UIElement.DrawPlainBorders(this.graphics, borderStyle, sides, borderColor, rect);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Corners corners, Color borderColor, Color borderColor2, Rectangle rect, Rectangle clipRect)
		{
			UIElement.DrawPlainBorders(this.graphics, borderStyle, sides, borderColor, rect);
		}

		/// <summary>Draws the border on the given sides with the outer pen; the others are not used by a plain border.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Corners corners, Pen outerPen1, Pen outerPen2, Pen innerPen1, Pen innerPen2, Rectangle rect, Rectangle clipRect)
		{
			if (this.graphics != null && outerPen1 != null && borderStyle != UIElementBorderStyle.None)
				DrawUtility.DrawRounded1Border(this.graphics, sides, outerPen1, rect, clipRect, corners, true);
		}

		/// <summary>A new pen of the colour: solid, or dashed for a dashed border.</summary>
		public Pen GetPen(DrawCache.PenType penType, Color color)
		{
			Pen pen = new Pen(color);
			if (penType == DrawCache.PenType.DashedBorder)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			return pen;
		}

		public void DrawString(string text, Rectangle rect)
		{
			if (this.graphics == null || string.IsNullOrEmpty(text))
				return;
			TextRenderer.DrawText(this.graphics, text, this.Font, rect, this.ForeColorOrDefault,
				UIElement.GetTextFormatFlags(this.appearanceData));
		}
	}

	public enum AlphaBlendMode { Standard = 0, Optimized, Disabled }

	/// <summary>Stand-in: the element tree node: a rectangle with children, an appearance and mouse handling.</summary>
	public abstract class UIElement
	{
		private UIElement parent;
		/// <summary>The children; set to null to start a new collection.</summary>
		protected UIElementsCollection childElementsCollection;
		private Rectangle rect;
		private object primaryContext;
		private bool enabled = true;
		private bool visible = true;
		private bool childElementsDirty = true;

		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		/// <summary>An element without a parent yet.</summary>
		protected UIElement() : this(null) { }

		public UIElement Parent { get { return this.parent; } }

		/// <summary>Puts an element that is kept and reused under a new parent.</summary>
		public void SetParentInternal(UIElement parent) { this.parent = parent; }

		/// <summary>The children of this element; PositionChildElements fills it.</summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection(this);
				return this.childElementsCollection;
			}
		}

		protected virtual int ChildElementArrayCapacity { get { return 4; } }

		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (this.rect == value)
					return;
				if (this.rect.Size != value.Size)
					this.childElementsDirty = true;
				else
					this.OffsetChildren(value.X - this.rect.X, value.Y - this.rect.Y);
				this.rect = value;
			}
		}

		private void OffsetChildren(int dx, int dy)
		{
			if (this.childElementsCollection == null || (dx == 0 && dy == 0))
				return;
			foreach (UIElement child in this.childElementsCollection)
			{
				Rectangle r = child.rect;
				r.Offset(dx, dy);
				child.rect = r;
				child.OffsetChildren(dx, dy);
			}
		}

		public void Offset(int dx, int dy) { this.Offset(dx, dy, true); }
		public void Offset(int dx, int dy, bool offsetChildren)
		{
			this.rect.Offset(dx, dy);
			if (offsetChildren)
				this.OffsetChildren(dx, dy);
		}

		public virtual Rectangle RectInsideBorders
		{
			get
			{
				UIElementBorderStyle style = this.BorderStyle;
				if (style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
					return this.rect;
				Rectangle r = this.rect;
				Border3DSide sides = this.BorderSides;
				if ((sides & Border3DSide.Left) != 0) { r.X++; r.Width--; }
				if ((sides & Border3DSide.Top) != 0) { r.Y++; r.Height--; }
				if ((sides & Border3DSide.Right) != 0) r.Width--;
				if ((sides & Border3DSide.Bottom) != 0) r.Height--;
				return r;
			}
		}

		public Rectangle ClipRect
		{
			get
			{
				Rectangle r = this.rect;
				for (UIElement p = this.parent; p != null; p = p.parent)
					if (p.ClipChildren)
						r.Intersect(p.RectInsideBorders);
				return r;
			}
		}

		public virtual object PrimaryContext { get { return this.primaryContext; } set { this.primaryContext = value; } }

		public virtual bool Enabled
		{
			get { return this.enabled && (this.parent == null || this.parent.Enabled); }
			set { this.enabled = value; }
		}

		public virtual bool IsVisible { get { return this.visible; } }

		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

		public virtual UIElementBorderStyle BorderStyle { get { return this.borderStyle; } set { this.borderStyle = value; } }

		/// <summary>The window hit-test code for a point on the element: client area.</summary>
		public virtual int GetNonClientHitTestCode(Point point) { return 1; }
		public virtual UIElementBorderStyle BorderStyleRegion { get { return this.BorderStyle; } }
		public virtual Border3DSide BorderSides { get { return Border3DSide.All; } }
		public virtual UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Default; } }
		protected virtual bool ClipChildren { get { return false; } }
		protected virtual bool ClipSelf { get { return false; } }
		public virtual Region Region { get { return null; } }
		public virtual Cursor Cursor { get { return null; } }
		public virtual UIRole UIRole { get { return null; } }
		protected virtual bool WantsMouseHoverNotification { get { return false; } }
		public virtual bool Adjustable { get { return false; } }
		protected virtual bool DrawAdjustmentBarWhileSizing { get { return true; } }
		protected virtual bool EnableDragRect { get { return false; } }
		public virtual bool IsAccessibleElement { get { return false; } }
		protected virtual bool SupportsHorizontalMousePanning { get { return false; } }
		protected virtual bool SupportsVerticalMousePanning { get { return false; } }
		protected virtual bool CanPerformDefaultAction { get { return false; } }

		public virtual AccessibleObject AccessibilityInstance { get { return null; } }

		/// <summary>The control that the root element belongs to.</summary>
		public virtual Control Control
		{
			get
			{
				ControlUIElementBase root = this.ControlElement;
				return root == null ? null : root.Control;
			}
		}

		public virtual ControlUIElementBase ControlElement
		{
			get
			{
				UIElement e = this;
				while (e.parent != null)
					e = e.parent;
				return e as ControlUIElementBase;
			}
		}

		/// <summary>Returns the context of the given type from this element, or from its ancestors when asked.</summary>
		public object GetContext(Type type) { return this.GetContext(type, true); }
		public object GetContext() { return this.primaryContext; }

		public virtual object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == null)
				return this.primaryContext;
			if (this.primaryContext != null && type.IsInstanceOfType(this.primaryContext))
				return this.primaryContext;
			if (checkParentElementContexts && this.parent != null)
				return this.parent.GetContext(type, true);
			return null;
		}

		/// <summary>The nearest ancestor (this element included) of the given type.</summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement e = this; e != null; e = e.parent)
				if (type.IsInstanceOfType(e))
					return e;
			return null;
		}

		public UIElement GetDescendant(Type type) { return this.GetDescendant(type, (object[])null); }
		public UIElement GetDescendant(Type type, object context) { return this.GetDescendant(type, context == null ? null : new object[] { context }); }

		/// <summary>The first descendant of the type whose contexts match those given.</summary>
		public virtual UIElement GetDescendant(Type type, object[] contexts)
		{
			this.VerifyChildElements();
			if (this.childElementsCollection == null)
				return null;
			foreach (UIElement child in this.childElementsCollection)
			{
				if (type.IsInstanceOfType(child) && MatchesContexts(child, contexts))
					return child;
				if (child.ContinueDescendantSearch(type, contexts))
				{
					UIElement found = child.GetDescendant(type, contexts);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		private static bool MatchesContexts(UIElement e, object[] contexts)
		{
			if (contexts == null)
				return true;
			foreach (object c in contexts)
				if (c != null && e.GetContext(c.GetType(), false) != c && e.primaryContext != c)
					return false;
			return true;
		}

		protected virtual bool ContinueDescendantSearch(Type type, object[] contexts) { return true; }

		/// <summary>The deepest element that contains the point.</summary>
		public UIElement ElementFromPoint(Point point)
		{
			if (!this.Contains(point, true))
				return null;
			this.VerifyChildElements();
			if (this.childElementsCollection != null)
				for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement found = this.childElementsCollection[i].ElementFromPoint(point);
					if (found != null)
						return found;
				}
			return this;
		}

		public UIElement ElementFromPoint(Point point, bool ignoreDisabled) { return this.ElementFromPoint(point); }
		public UIElement ElementFromPoint(Point point, bool ignoreDisabled, UIElementInputType inputType) { return this.ElementFromPoint(point); }

		public bool PointInElement(Point point) { return this.rect.Contains(point); }
		/// <summary>Accessibility hit test: the accessible object of the deepest accessible element under the
		/// screen point, or null when the point is outside this one.</summary>
		public AccessibleObject HitTest(int x, int y)
		{
			Control control = this.Control;
			Point point = control == null ? new Point(x, y) : control.PointToClient(new Point(x, y));
			if (!this.rect.Contains(point))
				return null;
			for (UIElement element = this.ElementFromPoint(point); element != null; element = element == this ? null : element.Parent)
			{
				if (element.IsAccessibleElement && element.AccessibilityInstance != null)
					return element.AccessibilityInstance;
			}
			return null;
		}

		/// <summary>True when the element is of the type.</summary>
		public static bool IsContextOfType(UIElement element, Type type)
		{
			return element != null && type != null && type.IsInstanceOfType(element);
		}

		/// <summary>True once the element has been disposed.</summary>
		public bool Disposed { get; private set; }

		/// <summary>Disposes the element and its children.</summary>
		public virtual void Dispose()
		{
			if (this.childElementsCollection != null)
				for (int i = 0; i < this.childElementsCollection.Count; i++)
					this.childElementsCollection[i].Dispose();
			this.Disposed = true;
		}

		public bool PointInElement(Point point, bool ignoreClipping, bool ignoreDisabled) { return this.rect.Contains(point) && (ignoreDisabled || this.enabled); }
		public bool Contains(Point point) { return this.PointInElement(point); }

		/// <summary>Lays out the child elements when they are out of date.</summary>
		public virtual void VerifyChildElements() { this.VerifyChildElements(false); }

		public void VerifyChildElements(bool recursive)
		{
			if (this.childElementsDirty)
			{
				this.childElementsDirty = false;
				this.PositionChildElements();
			}
			if (recursive && this.childElementsCollection != null)
				foreach (UIElement child in this.childElementsCollection)
					child.VerifyChildElements(true);
		}

		public void DirtyChildElements() { this.DirtyChildElements(true); }

		public virtual void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;
			if (invalidate)
				this.Invalidate();
		}

		public bool ChildElementsDirty { get { return this.childElementsDirty; } }

		protected virtual void PositionChildElements() { }

		public virtual void Invalidate() { this.Invalidate(true); }

		public virtual void Invalidate(bool invalidateChildren)
		{
			Control c = this.Control;
			if (c != null && c.IsHandleCreated)
				c.Invalidate(this.rect, invalidateChildren);
		}

		public void Refresh()
		{
			this.Invalidate();
			Control c = this.Control;
			if (c != null)
				c.Update();
		}

		/// <summary>Resolves the appearance the element draws with.</summary>
		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }

		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>Draws the element and its children.</summary>
		public virtual void DrawElement(Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			this.Draw(graphics, invalidRect, null);
		}

		internal void Draw(Graphics graphics, Rectangle invalidRect, Font font)
		{
			if (!this.visible || this.rect.Width <= 0 || this.rect.Height <= 0 || !this.rect.IntersectsWith(invalidRect))
				return;
			this.VerifyChildElements();
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRenderAndCursor;
			this.InitAppearance(ref appearance, ref flags);
			Control control = this.Control;
			Font elementFont = appearance.CreateFont(font ?? (control != null ? control.Font : null)) ?? font;
			UIElementDrawParams p = new UIElementDrawParams(this, graphics, invalidRect, appearance, elementFont);
			GraphicsState state = graphics.Save();
			this.IsDrawing = true;
			try
			{
				if (this.ClipSelf)
					graphics.SetClip(this.rect, CombineMode.Intersect);
				if (!this.DrawTheme(ref p))
				{
					this.DrawBackColor(ref p);
					this.DrawImageBackground(ref p);
				}
				this.DrawImage(ref p);
				this.DrawBorders(ref p);
				this.DrawForeground(ref p);
				if (this.ClipChildren)
					graphics.SetClip(this.RectInsideBorders, CombineMode.Intersect);
				this.DrawChildElements(ref p);
				this.OnAfterDraw(ref p);
			}
			finally
			{
				this.IsDrawing = false;
				graphics.Restore(state);
			}
		}

		protected virtual bool DrawTheme(ref UIElementDrawParams drawParams) { return false; }

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData ad = drawParams.AppearanceData;
			drawParams.DrawBackColor(ref ad, this.rect, drawParams.InvalidRect, this.Enabled);
		}

		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			AppearanceData ad = drawParams.AppearanceData;
			drawParams.DrawImageBackground(ref ad, this.rect, drawParams.InvalidRect, this.Enabled);
		}

		protected virtual void DrawImage(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UIElementBorderStyle style = this.BorderStyle;
			if (style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
				return;
			DrawPlainBorders(drawParams.Graphics, style, this.BorderSides, drawParams.AppearanceData.BorderColor, this.rect);
		}

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawChildElements(ref UIElementDrawParams drawParams)
		{
			if (this.childElementsCollection == null)
				return;
			foreach (UIElement child in this.childElementsCollection)
				child.Draw(drawParams.Graphics, drawParams.InvalidRect, drawParams.Font);
		}

		protected virtual void OnAfterDraw(ref UIElementDrawParams drawParams) { }

		internal static void DrawPlainBorders(Graphics g, UIElementBorderStyle style, Border3DSide sides, Color color, Rectangle rect)
		{
			if (g == null || style == UIElementBorderStyle.None || rect.Width <= 0 || rect.Height <= 0)
				return;
			using (Pen pen = new Pen(color.IsEmpty ? SystemColors.ControlDark : color))
			{
				if (style == UIElementBorderStyle.Dashed) pen.DashStyle = DashStyle.Dash;
				else if (style == UIElementBorderStyle.Dotted) pen.DashStyle = DashStyle.Dot;
				int r = rect.Right - 1, b = rect.Bottom - 1;
				if ((sides & Border3DSide.Left) != 0) g.DrawLine(pen, rect.Left, rect.Top, rect.Left, b);
				if ((sides & Border3DSide.Top) != 0) g.DrawLine(pen, rect.Left, rect.Top, r, rect.Top);
				if ((sides & Border3DSide.Right) != 0) g.DrawLine(pen, r, rect.Top, r, b);
				if ((sides & Border3DSide.Bottom) != 0) g.DrawLine(pen, rect.Left, b, r, b);
			}
		}

		internal static TextFormatFlags GetTextFormatFlags(AppearanceData ad)
		{
			TextFormatFlags f = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
			switch (ad.TextHAlign)
			{
				case HAlign.Center: f |= TextFormatFlags.HorizontalCenter; break;
				case HAlign.Right: f |= TextFormatFlags.Right; break;
			}
			switch (ad.TextVAlign)
			{
				case VAlign.Top: break;
				case VAlign.Bottom: f |= TextFormatFlags.Bottom; break;
				default: f |= TextFormatFlags.VerticalCenter; break;
			}
			return f;
		}

		// Mouse handling; the control element routes input to the element under the pointer.
		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) { return false; }
		protected virtual bool OnMouseUp(MouseEventArgs e) { return false; }
		protected virtual void OnMouseMove(MouseEventArgs e) { }
		protected virtual void OnMouseEnter() { }
		protected virtual void OnMouseLeave() { }
		protected virtual void OnMouseHover() { }
		protected virtual void OnClick() { }
		protected virtual void OnDoubleClick(bool adjustableArea) { }
		protected virtual void OnCaptureAborted() { }
		protected virtual bool OnPreMouseDown(ref MouseMessageInfo msgInfo) { return false; }
		protected virtual void OnMousePanHorizontal(int delta) { }
		protected virtual void OnMousePanVertical(int delta) { }
		protected virtual bool WantsInputNotification(UIElementInputType inputType, Point point) { return true; }
		public virtual bool PointInAdjustableArea(Point point) { return false; }
		public virtual Cursor GetAdjustableCursor(Point point) { return null; }

		/// <summary>The selectable item the element shows; none by default.</summary>
		public virtual Infragistics.Shared.ISelectableItem SelectableItem { get { return null; } }

		/// <summary>True when the point is in the element (in its visible part unless clipping is ignored).</summary>
		public virtual bool Contains(Point point, bool ignoreClipping) { return (ignoreClipping ? this.rect : this.ClipRect).Contains(point); }

		/// <summary>True when Escape ends a capture the element holds.</summary>
		public virtual bool CancelCaptureOnEscape { get { return true; } }
		public virtual void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range) { range = new UIElementAdjustmentRangeParams(); }
		public virtual void ApplyAdjustment(Point delta) { }
		public virtual bool ShouldDrawFocus(object ownerContext) { return false; }

		internal bool RaiseMouseDown(MouseEventArgs e, ref UIElement capture) { return this.OnMouseDown(e, false, ref capture); }
		internal bool RaiseMouseUp(MouseEventArgs e) { return this.OnMouseUp(e); }
		internal void RaiseMouseMove(MouseEventArgs e) { this.OnMouseMove(e); }
		internal void RaiseMouseEnter() { this.OnMouseEnter(); }
		internal void RaiseMouseLeave() { this.OnMouseLeave(); }
		internal void RaiseMouseHover() { this.OnMouseHover(); }
		internal void RaiseClick() { this.OnClick(); }
		internal void RaiseDoubleClick() { this.OnDoubleClick(false); }
		internal void RaiseCaptureAborted() { this.OnCaptureAborted(); }

		/// <summary>True while the element is being drawn.</summary>
		public bool IsDrawing { get; private set; }

		/// <summary>Starts an animated change of the element; drawn plainly, the element is just redrawn.</summary>
		public void InitiateTransition(object transitionSettings, UIElementTransitionType transitionType) { this.Invalidate(); }

		/// <summary>Draws the element with the given parameters' graphics.</summary>
		public void DrawElement(ref UIElementDrawParams drawParams) { this.Draw(drawParams.Graphics, drawParams.InvalidRect, drawParams.Font); }

		/// <summary>From the evaluator's starting element, the nearest candidate element in the direction
		/// (by position among the candidates under the same root), wrapping round when the evaluator asks.</summary>
		public static UIElement FindElementInDirection(FindDirection direction, FindElementEvaluator evaluator)
		{
			UIElement start = evaluator == null ? null : evaluator.StartingElement;
			if (start == null)
				return null;
			UIElement root = start;
			while (root.Parent != null)
				root = root.Parent;
			ArrayList candidates = new ArrayList();
			CollectCandidates(root, evaluator, candidates);
			candidates.Remove(start);
			UIElement best = null;
			int bestDistance = int.MaxValue;
			foreach (UIElement e in candidates)
			{
				int d = DirectedDistance(start.Rect, e.Rect, direction);
				if (d > 0 && d < bestDistance)
				{
					best = e;
					bestDistance = d;
				}
			}
			if (best == null && evaluator.WrapAround)
				foreach (UIElement e in candidates)
				{
					int d = -DirectedDistance(start.Rect, e.Rect, direction);
					if (d > 0 && (best == null || d > bestDistance || bestDistance == int.MaxValue))
					{
						best = e;
						bestDistance = d;
					}
				}
			return best;
		}

		private static void CollectCandidates(UIElement e, FindElementEvaluator evaluator, ArrayList list)
		{
			if (evaluator.IsFindCandidate(e))
				list.Add(e);
			if (e.childElementsCollection != null)
				foreach (UIElement child in e.childElementsCollection)
					CollectCandidates(child, evaluator, list);
		}

		private static int DirectedDistance(Rectangle from, Rectangle to, FindDirection direction)
		{
			switch (direction)
			{
				case FindDirection.Up: return from.Top - to.Top;
				case FindDirection.Down: return to.Top - from.Top;
				case FindDirection.Left: return from.Left - to.Left;
				default: return to.Left - from.Left;
			}
		}

		/// <summary>The object that gives this element's tool tip.</summary>
		public IToolTipItem ToolTipItem { get; set; }

		public virtual bool HasChildElements { get { return this.childElementsCollection != null && this.childElementsCollection.Count > 0; } }

		/// <summary>Takes an existing child of the given type and context out of the list, for reuse.</summary>
		/// <summary>Takes the existing element of the type with the given context out of the list, for reuse.</summary>
		public static UIElement ExtractExistingElement(IList elements, Type type, object context)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				UIElement e = elements[i] as UIElement;
				if (e != null && e.GetType() == type && (context == null || e.PrimaryContext == context))
				{
					elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		/// <summary>Takes (or, without remove, finds) the existing element of the type with the given context.</summary>
		public static UIElement ExtractExistingElement(IList elements, Type type, bool remove, object context)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				UIElement e = elements[i] as UIElement;
				if (e != null && e.GetType() == type && e.PrimaryContext == context)
				{
					if (remove)
						elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, bool remove)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				UIElement e = elements[i];
				if (e != null && e.GetType() == type)
				{
					if (remove)
						elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		public override string ToString() { return this.GetType().Name + " " + this.rect; }
	}

	/// <summary>Stand-in: the children of an element.</summary>
	public class UIElementsCollection : CollectionBase
	{
		private UIElement owner;

		public UIElementsCollection(UIElement owner) { this.owner = owner; }
		public UIElementsCollection(UIElement owner, int capacity) { this.owner = owner; }

		public UIElement Owner { get { return this.owner; } }
		public UIElement this[int index] { get { return (UIElement)this.InnerList[index]; } set { this.InnerList[index] = value; } }
		public int Add(UIElement element) { return this.InnerList.Add(element); }
		public void Insert(int index, UIElement element) { this.InnerList.Insert(index, element); }
		public void Remove(UIElement element) { this.InnerList.Remove(element); }
		public bool Contains(UIElement element) { return this.InnerList.Contains(element); }
		public int IndexOf(UIElement element) { return this.InnerList.IndexOf(element); }
		public void AddRange(UIElement[] elements) { this.InnerList.AddRange(elements); }
		public UIElement[] ToArray() { return (UIElement[])this.InnerList.ToArray(typeof(UIElement)); }
		/// <summary>The collection's own list (callers cast it to hand it to list-based helpers; changes go to the collection).</summary>
		public static explicit operator ArrayList(UIElementsCollection collection) { return collection == null ? null : collection.InnerList; }
	}

	/// <summary>Stand-in: the limits of an adjustment drag.</summary>
	public struct UIElementAdjustmentRangeParams
	{
		public int maxDeltaLeft, maxDeltaRight, maxDeltaUp, maxDeltaDown;
		public Rectangle upDownAdjustmentBar, leftRightAdjustmentBar;
		public Cursor upDownCursor, leftRightCursor;
	}

	/// <summary>Stand-in: a mouse message seen before the element handles it.</summary>
	public struct MouseMessageInfo
	{
		public MouseButtons Button;
		public Point Point;
		public int Clicks;

		public int X { get { return this.Point.X; } }
		public int Y { get { return this.Point.Y; } }
		public MouseButtons Buttons { get { return this.Button; } }
	}

	public enum FindDirection { Up, Down, Left, Right }
	public enum UIElementTransitionType { Fade, FadeIn, TransitionFade, StateChange }

	/// <summary>Stand-in: the root element of a control; the control hands it painting and mouse input.</summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private static ControlUIElementBase elementWithCapture;

		/// <summary>The control element that holds the mouse capture, if any.</summary>
		public static ControlUIElementBase ControlElementWithMouseCapture { get { return elementWithCapture; } }

		/// <summary>The control's state flags that its key mappings test.</summary>
		protected virtual long CurrentState { get { return 0; } }

		/// <summary>The control's key mappings; null when it has none.</summary>
		protected virtual KeyActionMappingsBase KeyActionMappings { get { return null; } }

		/// <summary>Maps a client point before elements are looked up; unchanged by default.</summary>
		protected virtual Point AdjustMousePosition(Point clientPt) { return clientPt; }

		protected virtual ToolTipDisplayStyle DefaultToolTipDisplayStyle { get { return ToolTipDisplayStyle.Standard; } }

		/// <summary>The glyph to draw for check boxes and radio buttons; none by default (drawn plainly).</summary>
		protected virtual bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
		{
			glyphInfo = null;
			return false;
		}

		/// <summary>Performs a mapped action; the base performs none.</summary>
		protected virtual bool PerformKeyAction(Enum actionCode, bool shift, bool control) { return false; }

		/// <summary>Runs the action mapped to the pressed key; a run action marks the key handled.</summary>
		public bool ProcessKeyDown(KeyEventArgs e)
		{
			bool handled = this.ProcessKeyDown(e.KeyData);
			if (handled)
				e.Handled = true;
			return handled;
		}

		/// <summary>Runs the action that the key is mapped to in the current state, if any.</summary>
		public bool ProcessKeyDown(Keys keyData)
		{
			KeyActionMappingsBase mappings = this.KeyActionMappings;
			if (mappings == null)
				return false;
			Keys keyCode = keyData & Keys.KeyCode;
			bool shift = (keyData & Keys.Shift) != 0, ctrl = (keyData & Keys.Control) != 0, alt = (keyData & Keys.Alt) != 0;
			SpecialKeys special = (shift ? SpecialKeys.Shift : 0) | (ctrl ? SpecialKeys.Ctrl : 0) | (alt ? SpecialKeys.Alt : 0);
			long state = this.CurrentState;
			foreach (KeyActionMappingBase m in mappings)
			{
				if (m.KeyCode != keyCode || (special & m.SpecialKeysDisallowed) != 0 || (special & m.SpecialKeysRequired) != m.SpecialKeysRequired)
					continue;
				if ((state & m.StateDisallowed) != 0 || (state & m.StateRequired) != m.StateRequired)
					continue;
				if (this.PerformKeyAction(m.ActionCode, shift, ctrl))
					return true;
			}
			return false;
		}

		private Control control;
		private UIElement lastElementEntered;
		private UIElement captureElement;

		protected ControlUIElementBase(Control control) : base(null)
		{
			this.control = control;
			this.PrimaryContext = control;
		}

		protected ControlUIElementBase(Control control, object owner) : this(control) { }

		public override Control Control { get { return this.control; } }
		public override ControlUIElementBase ControlElement { get { return this; } }

		/// <summary>The control as the core's control interface.</summary>
		public virtual IUltraControl UltraControl { get { return this.control as IUltraControl; } }

		public UIElement LastElementEntered { get { return this.lastElementEntered; } }
		public UIElement ElementWithMouseCapture { get { return this.captureElement; } }

		/// <summary>Sends the mouse to the element until the button is released.</summary>
		public void CaptureMouseForElement(UIElement element)
		{
			this.captureElement = element;
			elementWithCapture = this;
			if (this.control != null)
				this.control.Capture = true;
		}

		public virtual Font Font { get { return this.control == null ? Control.DefaultFont : this.control.Font; } }

		/// <summary>Sizes the element to the control and paints the tree.</summary>
		public void Draw(Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			this.Draw(graphics, invalidRect, doubleBuffer, alphaBlendMode, Size.Empty);
		}

		public void Draw(Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode, Size elementSize)
		{
			if (this.control != null && elementSize.IsEmpty)
				this.Rect = this.control.ClientRectangle;
			else if (!elementSize.IsEmpty)
				this.Rect = new Rectangle(Point.Empty, elementSize);
			this.Draw(graphics, invalidRect, this.Font);
		}

		public override void Invalidate(bool invalidateChildren)
		{
			if (this.control != null && this.control.IsHandleCreated)
				this.control.Invalidate();
		}

		/// <summary>Routes a mouse-down to the element under the pointer and its ancestors.</summary>
		public virtual bool ProcessMouseDown(object sender, MouseEventArgs e)
		{
			UIElement element = this.ElementFromPoint(this.AdjustMousePosition(new Point(e.X, e.Y)));
			bool selected = this.ProcessSelection(element, e);
			for (UIElement el = element; el != null; el = el.Parent)
			{
				UIElement capture = null;
				if (el.RaiseMouseDown(e, ref capture))
				{
					this.captureElement = capture;
					return true;
				}
				if (capture != null)
				{
					this.captureElement = capture;
					elementWithCapture = this;
				}
			}
			return selected;
		}

		/// <summary>A click on an element that shows a selectable item goes to the control's selection
		/// manager, through the strategy it gives for the item.</summary>
		private bool ProcessSelection(UIElement element, MouseEventArgs e)
		{
			ISelectionManager manager = this.control as ISelectionManager;
			if (manager == null || element == null)
				return false;
			for (UIElement el = element; el != null; el = el.Parent)
			{
				Infragistics.Shared.ISelectableItem item = el.SelectableItem;
				if (item == null)
					continue;
				ISelectionStrategy strategy = manager.GetSelectionStrategy(item);
				if (strategy == null)
					return false;
				MouseMessageInfo info = new MouseMessageInfo { Button = e.Button, Point = e.Location, Clicks = e.Clicks };
				return strategy.OnMouseMessage(item, ref info);
			}
			return false;
		}

		public virtual bool ProcessMouseUp(object sender, MouseEventArgs e)
		{
			UIElement target = this.captureElement ?? this.ElementFromPoint(new Point(e.X, e.Y));
			this.captureElement = null;
			if (elementWithCapture == this)
				elementWithCapture = null;
			for (UIElement el = target; el != null; el = el.Parent)
				if (el.RaiseMouseUp(e))
					return true;
			return false;
		}

		public virtual void ProcessMouseMove(object sender, MouseEventArgs e)
		{
			UIElement element = this.captureElement ?? this.ElementFromPoint(new Point(e.X, e.Y));
			if (element != this.lastElementEntered)
			{
				if (this.lastElementEntered != null)
					this.lastElementEntered.RaiseMouseLeave();
				this.lastElementEntered = element;
				if (element != null)
					element.RaiseMouseEnter();
			}
			if (element != null)
				element.RaiseMouseMove(e);
			if (this.control != null)
			{
				Cursor cursor = element == null ? null : element.Cursor;
				this.control.Cursor = cursor ?? Cursors.Default;
			}
		}

		/// <summary>Looks again for the element under the pointer, as after a mouse move there.</summary>
		public void RefreshLastElementEntered()
		{
			if (this.control == null || !this.control.IsHandleCreated)
				return;
			Point p = this.control.PointToClient(Control.MousePosition);
			this.ProcessMouseMove(this.control, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
		}

		public virtual void ProcessMouseLeave(object sender, EventArgs e)
		{
			if (this.toolTip != null)
				this.toolTip.Hide();
			if (this.lastElementEntered != null)
				this.lastElementEntered.RaiseMouseLeave();
			this.lastElementEntered = null;
		}

		private ToolTip toolTip;

		/// <summary>Tells the element under the pointer, and shows the tool tip that its nearest
		/// ancestor with a ToolTipItem gives.</summary>
		public virtual void ProcessMouseHover(object sender, EventArgs e)
		{
			UIElement element = this.lastElementEntered;
			if (element == null)
				return;
			element.RaiseMouseHover();
			for (UIElement el = element; el != null; el = el.Parent)
			{
				if (el.ToolTipItem == null)
					continue;
				Point screen = Control.MousePosition;
				Point client = this.control == null ? screen : this.control.PointToClient(screen);
				ToolTipInfo info = el.ToolTipItem.GetToolTipInfo(client, element, null, new ToolTipInfo());
				if (info != null && info.Enabled && !string.IsNullOrEmpty(info.ToolTipText) && this.control != null)
				{
					if (this.toolTip == null)
						this.toolTip = new ToolTip(this.control);
					this.toolTip.ToolTipText = info.ToolTipText;
					this.toolTip.ToolTipTitle = info.ToolTipTitle;
					this.toolTip.Show(screen);
				}
				break;
			}
		}

		public virtual void ProcessClick(object sender, EventArgs e)
		{
			if (this.lastElementEntered != null)
				this.lastElementEntered.RaiseClick();
		}

		public virtual void ProcessDoubleClick(object sender, EventArgs e)
		{
			if (this.lastElementEntered != null)
				this.lastElementEntered.RaiseDoubleClick();
		}

		public void TerminateCapture()
		{
			UIElement c = this.captureElement;
			this.captureElement = null;
			if (c != null)
				c.RaiseCaptureAborted();
		}
	}

	/// <summary>Stand-in: an element that draws a text.</summary>
	public class TextUIElement : UIElement
	{
		private string text;

		public TextUIElement(UIElement parent, string text) : base(parent) { this.text = text; }

		public virtual string Text { get { return this.text; } set { this.text = value; } }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public Size Padding { get; set; }
		public bool Vertical { get; set; }
		public bool MultiLine { get; set; }
		public bool WrapText { get; set; }
		public bool HotkeyPrefix { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(this.Text, this.RectInsideBorders);
		}
	}

	/// <summary>Stand-in: a text element whose text comes from a text provider.</summary>
	public class DependentTextUIElement : UIElement
	{
		private IUIElementTextProvider provider;

		public DependentTextUIElement(UIElement parent, IUIElementTextProvider provider) : base(parent) { this.provider = provider; }

		public IUIElementTextProvider TextProvider { get { return this.provider; } set { this.provider = value; } }
		public IUIElementTextProvider Provider { get { return this.provider; } }

		public virtual string Text { get { return this.provider == null ? null : this.provider.GetText(this); } }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			if (this.provider != null)
				this.provider.AdjustTextDisplayRect(this, ref r);
			drawParams.DrawString(this.Text, r);
		}
	}

	/// <summary>Stand-in: an element that draws an image.</summary>
	public class ImageUIElement : UIElement
	{
		private Image image;

		public ImageUIElement(UIElement parent, Image image) : base(parent) { this.image = image; }

		/// <summary>Sets the image the element draws.</summary>
		protected void InitImageElement(Image image) { this.image = image; }

		public Image Image { get { return this.image; } set { this.image = value; } }
		public bool Scaled { get; set; }
		public bool MaintainAspectRatio { get; set; }

		/// <summary>Where the image is drawn: the element's inside, or the image's own size at its corner.</summary>
		public Rectangle ImageRect
		{
			get
			{
				Rectangle r = this.RectInsideBorders;
				return this.Scaled || this.image == null ? r : new Rectangle(r.Location, this.image.Size);
			}
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			drawParams.DrawImage(this.image, this.Scaled ? r : new Rectangle(r.Location, this.image == null ? Size.Empty : this.image.Size), true, null);
		}
	}

	/// <summary>Stand-in: an element whose edge can be dragged to resize it.</summary>
	public abstract class AdjustableUIElement : UIElement
	{
		protected AdjustableUIElement(UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments) : base(parent)
		{
			this.SupportsLeftRightAdjustments = supportsLeftRightAdjustments;
			this.SupportsUpDownAdjustments = supportsUpDownAdjustments;
		}

		public bool SupportsLeftRightAdjustments { get; private set; }
		public bool SupportsUpDownAdjustments { get; private set; }

		public override bool Adjustable { get { return true; } }
		public override Cursor GetAdjustableCursor(Point point) { return this.SupportsLeftRightAdjustments ? Cursors.SizeWE : Cursors.SizeNS; }

		/// <summary>Told the new horizontal distance while the element is dragged.</summary>
		protected virtual void OnNewDeltaX(int newDeltaX) { }
		protected virtual void OnNewDeltaY(int newDeltaY) { }
	}
}
