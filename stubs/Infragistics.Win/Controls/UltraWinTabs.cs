// Stand-in for the absent Infragistics.Win.UltraWinTabs tab engine (ITabItem, ITabProvider,
// TabManager, TabGroupUIElement), written from its callers (UltraWinToolbars' ribbon tab manager and provider).
// The manager lays the provider's visible tabs out in a row, tracks the selected and hot-tracked
// tab, raises its selection and scroll events, and draws each tab plainly with its text.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum GlowOrientation { Top = 0, Bottom, Left, Right }
	public enum MenuStyle { Default = 0, Standard, Office2000, OfficeXP, Office2003, Office2007, VisualStudio2005 }
	public enum ScaleImage { Never = 0, OnlyWhenNeeded, Always, No = Never, Yes = Always }
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum MultiRowSelectionStyle { Default = 0, MoveSelectedRowToBottom, MoveSelectedRowToTop, NoMove }

	/// <summary>Stand-in: a tab that the tab manager shows.</summary>
	public interface ITabItem
	{
		AccessibleObject AccessibilityObject { get; }
		bool HotTrack { get; }
		int Index { get; }
		string Key { get; }
		string TabText { get; }
		bool Visible { get; }
		bool Enabled { get; }
		object Image { get; }
		string ToolTipText { get; }
		void ResolveAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
	}

	/// <summary>Stand-in: what the tab manager asks of the object whose tabs it shows.</summary>
	public interface ITabProvider
	{
		bool AllowTabMoving { get; }
		bool AutoSelect { get; }
		int AutoSelectDelay { get; }
		Font CreateMetricsFont();
		Control GetMarshallingControl();
		TabState GetTabItemState(ITabItem tab);
		AccessibleObject GetTabParentAccessibleObject();
		bool HotTrack { get; }
		System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; }
		ImageList ImageList { get; }
		Size ImageSize { get; }
		Color ImageTransparentColor { get; }
		DefaultableInteger InterRowSpacing { get; }
		DefaultableInteger InterTabSpacing { get; }
		Size MaxAvailableTabAreaSize { get; }
		int MaxTabWidth { get; }
		int MaxVisibleTabRows { get; }
		int MinTabWidth { get; }
		MultiRowSelectionStyle MultiRowSelectionStyle { get; }
		void ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		ScaleImage ScaleImages { get; }
		ScrollArrowStyle ScrollArrowStyle { get; }
		UIElementButtonStyle ScrollButtonStyle { get; }
		ScrollButtonTypes ScrollButtonTypes { get; }
		TabScrollButtons ScrollButtons { get; }
		int ScrollTrackExtent { get; }
		bool ShowButtonSeparators { get; }
		bool ShowCloseButton { get; }
		bool ShowFocus { get; }
		bool ShowToolTips { get; }
		TabStyle Style { get; }
		UIElementButtonStyle TabButtonStyle { get; }
		TabLayoutStyle TabLayoutStyle { get; }
		TabOrientation TabOrientation { get; }
		Size TabPadding { get; }
		Size TabSize { get; }
		IList Tabs { get; }
		int TabsPerRow { get; }
		TextOrientation TextOrientation { get; }
		int VisibleTabsCount { get; }
	}

	public class TabScrollingEventArgs : CancelEventArgs
	{
		public TabScrollingEventArgs(int delta) { this.Delta = delta; }
		public int Delta { get; private set; }
	}

	public class TabScrolledEventArgs : EventArgs
	{
		public TabScrolledEventArgs(int delta) { this.Delta = delta; }
		public int Delta { get; private set; }
	}

	public delegate void TabScrollingEventHandler(object sender, TabScrollingEventArgs e);
	public delegate void TabScrolledEventHandler(object sender, TabScrolledEventArgs e);

	/// <summary>Stand-in: the element that holds a row of tab elements.</summary>
	public class TabGroupUIElement : UIElement
	{
		private TabManager manager;

		public TabGroupUIElement(UIElement parent, TabManager manager) : base(parent) { this.manager = manager; }

		/// <summary>Sets the manager whose tabs the element shows (for subclasses that get it later).</summary>
		protected void InitializeTabManager(TabManager manager) { this.manager = manager; }

		public TabManager TabManager { get { return this.manager; } }

		protected override void PositionChildElements()
		{
			UIElementsCollection old = this.ChildElements;
			this.childElementsCollection = null;
			int x = this.Rect.X + this.manager.SpaceBeforeTabsResolved;
			ITabItem selected = this.manager.SelectedTabItem;
			foreach (ITabItem tab in this.manager.VisibleTabItems)
			{
				Size size = this.manager.GetTabItemSize(tab);
				UIElement previous = null;
				foreach (UIElement e in old)
					if (e.PrimaryContext == tab) { previous = e; break; }
				UIElement element = this.manager.GetTabItemUIElementInternal(tab, this, previous, this.manager.GetTabItemState(tab));
				if (element == null)
					continue;
				element.PrimaryContext = tab;
				element.Rect = new Rectangle(x, this.Rect.Y, size.Width, Math.Min(size.Height, this.Rect.Height));
				this.ChildElements.Add(element);
				x += size.Width + this.manager.InterTabSpacingResolved;
			}
		}
	}

	/// <summary>Stand-in: a plain tab element: its text in a box; a click selects it.</summary>
	public class TabItemUIElement : UIElement
	{
		private TabManager manager;
		private ITabItem tab;

		public TabItemUIElement(UIElement parent, TabManager manager, ITabItem tab) : base(parent)
		{
			this.manager = manager;
			this.tab = tab;
			this.PrimaryContext = tab;
		}

		public ITabItem TabItem { get { return this.tab; } }
		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.tab.ResolveAppearance(this.manager.GetTabItemState(this.tab), ref appearance, ref requestedProps);
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (!this.manager.DrawTabBordersInternal(this.tab, ref drawParams))
				base.DrawBorders(ref drawParams);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(this.tab.TabText, this.RectInsideBorders);
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return this.manager.OnTabMouseDown(this, this.tab, e);
		}

		protected override void OnDoubleClick(bool adjustableArea) { this.manager.OnTabDoubleClick(this, this.tab); }
		protected override void OnMouseEnter() { this.manager.HotTrackTabItem = this.tab; }
		protected override void OnMouseLeave() { this.manager.OnTabMouseLeave(this.tab); }
	}

	/// <summary>Stand-in: lays out, selects and draws the tabs of a provider.</summary>
	public class TabManager
	{
		private ITabProvider provider;
		private ITabItem selectedTabItem;
		private ITabItem hotTrackTabItem;
		private Font metricsFont;
		private Hashtable elements = new Hashtable();

		public TabManager(ITabProvider provider) { this.provider = provider; }

		public ITabProvider TabProvider { get { return this.provider; } }

		public bool IsDragging { get { return false; } }
		public UIElementBorderStyle TabPageBorderStyle { get; set; } = UIElementBorderStyle.Solid;
		public UIElementBorderWidths TabBorderWidths { get { return DrawUtility.CalculateBorderWidths(UIElementBorderStyle.Solid); } }
		public int SpaceBeforeTabsResolved { get { return 2; } }
		public int SpaceAfterTabsResolved { get { return 2; } }
		public int InterTabSpacingResolved { get { return this.provider.InterTabSpacing == DefaultableInteger.Default ? 0 : (int)this.provider.InterTabSpacing; } }
		protected virtual int MaximumSizeToFitAdjustment { get { return 0; } }
		protected virtual bool ShowTabSeparators { get { return false; } }
		protected virtual Color TabItemSeparatorColor { get { return SystemColors.ControlDark; } }
		protected virtual Color TabItemSeparatorColor2 { get { return SystemColors.ControlLightLight; } }
		protected virtual MenuStyle TabListContextMenuStyle { get { return MenuStyle.Default; } }

		public TabOrientation TabOrientationResolved
		{
			get { return this.provider.TabOrientation == TabOrientation.Default ? TabOrientation.TopLeft : this.provider.TabOrientation; }
		}

		/// <summary>The provider's visible tabs, in order.</summary>
		public ITabItem[] VisibleTabItems
		{
			get
			{
				ArrayList list = new ArrayList();
				if (this.provider.Tabs != null)
					foreach (object o in this.provider.Tabs)
					{
						ITabItem t = o as ITabItem;
						if (t != null && t.Visible)
							list.Add(t);
					}
				return (ITabItem[])list.ToArray(typeof(ITabItem));
			}
		}

		public ITabItem FirstVisibleTabItem { get { ITabItem[] t = this.VisibleTabItems; return t.Length > 0 ? t[0] : null; } }
		public ITabItem FirstDisplayedTabItem { get { return this.FirstVisibleTabItem; } }

		public ITabItem FirstSelectableTabItem
		{
			get
			{
				foreach (ITabItem t in this.VisibleTabItems)
					if (t.Enabled)
						return t;
				return null;
			}
		}

		/// <summary>The visible tab after (or before) the given one; with wrap, round from the end (or start).</summary>
		public ITabItem GetNextVisibleTabItem(ITabItem tab, bool wrap) { return this.Step(tab, 1, wrap, false); }
		public ITabItem GetPreviousVisibleTabItem(ITabItem tab, bool wrap) { return this.Step(tab, -1, wrap, false); }
		public ITabItem GetNextSelectableTabItem(ITabItem tab, bool wrap) { return this.Step(tab, 1, wrap, true); }
		public ITabItem GetPreviousSelectableTabItem(ITabItem tab, bool wrap) { return this.Step(tab, -1, wrap, true); }

		private ITabItem Step(ITabItem tab, int delta, bool wrap, bool selectableOnly)
		{
			ITabItem[] tabs = this.VisibleTabItems;
			int n = tabs.Length;
			if (n == 0)
				return null;
			int i = Array.IndexOf(tabs, tab);
			for (int k = 1; k <= n; k++)
			{
				int j = i + delta * k;
				if (j < 0 || j >= n)
				{
					if (!wrap)
						return null;
					j = ((j % n) + n) % n;
				}
				if (!selectableOnly || tabs[j].Enabled)
					return tabs[j];
			}
			return null;
		}

		/// <summary>Marks the layout out of date: the tab elements are rebuilt when next drawn.</summary>
		public void Dirty()
		{
			this.DirtyFont();
			foreach (UIElement e in this.elements.Values)
				e.DirtyChildElements();
		}

		public void DirtyTabItem(ITabItem tab) { this.InvalidateTabItem(tab); }

		/// <summary>Marks the layout out of date; the flags say what changed, which a plain layout does not need.</summary>
		public void Dirty(bool invalidate, bool collection, bool allMetrics) { this.Dirty(); }
		public void DirtyTabItem(ITabItem tab, bool invalidate, bool textChanged, bool imageChanged)
		{
			if (textChanged || imageChanged)
				this.Dirty();
			this.DirtyTabItem(tab);
		}

		public ITabItem LastSelectableTabItem
		{
			get
			{
				ITabItem[] tabs = this.VisibleTabItems;
				for (int i = tabs.Length - 1; i >= 0; i--)
					if (tabs[i].Enabled)
						return tabs[i];
				return null;
			}
		}

		public Size TabAreaSize
		{
			get
			{
				int w = this.SpaceBeforeTabsResolved + this.SpaceAfterTabsResolved, h = 0;
				foreach (ITabItem t in this.VisibleTabItems)
				{
					Size s = this.GetTabItemSize(t);
					w += s.Width + this.InterTabSpacingResolved;
					h = Math.Max(h, s.Height);
				}
				return new Size(w, h);
			}
		}

		/// <summary>The size of a tab: its text measured in the provider's font plus the padding.</summary>
		public Size GetTabItemSize(ITabItem tab)
		{
			if (this.metricsFont == null)
				this.metricsFont = this.provider.CreateMetricsFont() ?? Control.DefaultFont;
			Size text = TextRenderer.MeasureText(tab.TabText ?? string.Empty, this.metricsFont);
			Size pad = this.provider.TabPadding;
			int w = text.Width + 2 * Math.Max(pad.Width, 6);
			if (this.provider.MinTabWidth > 0) w = Math.Max(w, this.provider.MinTabWidth);
			if (this.provider.MaxTabWidth > 0) w = Math.Min(w, this.provider.MaxTabWidth);
			return new Size(w, text.Height + 2 * Math.Max(pad.Height, 3));
		}

		public void DirtyFont()
		{
			if (this.metricsFont != null)
				this.metricsFont.Dispose();
			this.metricsFont = null;
		}

		public ITabItem HotTrackTabItem
		{
			get { return this.hotTrackTabItem; }
			set
			{
				if (value == this.hotTrackTabItem)
					return;
				ITabItem old = this.hotTrackTabItem;
				this.hotTrackTabItem = this.provider.HotTrack ? value : null;
				this.InvalidateTabItem(old);
				this.InvalidateTabItem(this.hotTrackTabItem);
			}
		}

		/// <summary>The selected tab; changing it raises SelectedTabItemChanging (cancellable) and SelectedTabItemChanged.</summary>
		public ITabItem SelectedTabItem
		{
			get { return this.selectedTabItem; }
			set
			{
				if (value == this.selectedTabItem)
					return;
				SelectedTabItemChangingEventHandler changing = this.SelectedTabItemChanging;
				if (changing != null)
				{
					SelectedTabItemChangingEventArgs e = new SelectedTabItemChangingEventArgs(value);
					changing(this, e);
					if (e.Cancel)
						return;
				}
				ITabItem old = this.selectedTabItem;
				this.selectedTabItem = value;
				this.InvalidateTabItem(old);
				this.InvalidateTabItem(value);
				SelectedTabItemChangedEventHandler changed = this.SelectedTabItemChanged;
				if (changed != null)
					changed(this, new SelectedTabItemChangedEventArgs(old, value));
			}
		}

		public TabState GetTabItemState(ITabItem tab) { return this.provider.GetTabItemState(tab); }

		public UIElement GetUIElement(ITabItem tab) { return tab == null ? null : this.elements[tab] as UIElement; }

		public void InvalidateTabItem(ITabItem tab)
		{
			UIElement e = this.GetUIElement(tab);
			if (e != null)
				e.Invalidate();
		}

		/// <summary>Scrolls the tabs by the delta, raising TabScrolling (cancellable) and TabScrolled.</summary>
		public void Scroll(int delta)
		{
			TabScrollingEventHandler scrolling = this.TabScrolling;
			if (scrolling != null)
			{
				TabScrollingEventArgs e = new TabScrollingEventArgs(delta);
				scrolling(this, e);
				if (e.Cancel)
					return;
			}
			TabScrolledEventHandler scrolled = this.TabScrolled;
			if (scrolled != null)
				scrolled(this, new TabScrolledEventArgs(delta));
		}

		/// <summary>Moves a tab before or after another, raising TabItemMoving (cancellable).</summary>
		public bool MoveTabItem(ITabItem tab, ITabItem relativeTab, RelativePosition position)
		{
			TabItemMovingEventHandler h = this.TabItemMoving;
			if (h == null)
				return true;
			TabItemMovingEventArgs e = new TabItemMovingEventArgs(tab, relativeTab, position);
			h(this, e);
			return !e.Cancel;
		}

		public event SelectedTabItemChangingEventHandler SelectedTabItemChanging;
		public event SelectedTabItemChangedEventHandler SelectedTabItemChanged;
		public event TabItemMovingEventHandler TabItemMoving;
		public event TabScrollingEventHandler TabScrolling;
		public event TabScrolledEventHandler TabScrolled;

		public TabGroupUIElement CreateTabAreaElement(UIElement parentElement) { return this.CreateNewTabAreaElement(parentElement); }

		protected virtual TabGroupUIElement CreateNewTabAreaElement(UIElement parentElement) { return new TabGroupUIElement(parentElement, this); }

		internal UIElement GetTabItemUIElementInternal(ITabItem tab, UIElement parent, UIElement previous, TabState state)
		{
			UIElement e = this.GetTabItemUIElement(tab, parent, previous, state);
			if (e != null)
				this.elements[tab] = e;
			return e;
		}

		protected virtual UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement previousElement, TabState state)
		{
			return previousElement as TabItemUIElement ?? new TabItemUIElement(parentElement, this, tab);
		}

		protected virtual Type GetTabItemUIElementType(ITabItem tab) { return typeof(TabItemUIElement); }

		internal bool OnTabMouseDown(UIElement element, ITabItem tab, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && tab.Enabled)
				this.TabClick(tab);
			return this.AfterMouseDownTab(element, tab, e);
		}

		internal void OnTabDoubleClick(UIElement element, ITabItem tab) { this.DoubleClickTab(element, tab); }
		internal void OnTabMouseLeave(ITabItem tab) { this.MouseLeaveTab(tab); }
		internal bool DrawTabBordersInternal(ITabItem tab, ref UIElementDrawParams drawParams) { return this.DrawTabBorders(tab, ref drawParams); }

		protected virtual bool AfterMouseDownTab(UIElement element, ITabItem tab, MouseEventArgs e) { return true; }
		protected virtual void DoubleClickTab(UIElement element, ITabItem tab) { }
		protected virtual bool DrawTabBorders(ITabItem tab, ref UIElementDrawParams drawParams) { return false; }
		protected virtual bool IsPriorityTab(ITabItem tab) { return tab == this.selectedTabItem; }
		protected virtual void TabClick(ITabItem tab) { this.SelectedTabItem = tab; }

		protected virtual void MouseLeaveTab(ITabItem tab)
		{
			if (this.hotTrackTabItem == tab)
				this.HotTrackTabItem = null;
		}

		protected virtual bool ShouldSuppressTabHighlightGlow(ITabItem tab) { return true; }

		protected virtual void ShouldDrawGlow(ITabItem tab, out bool shouldDraw, out Color glowColor, out GlowOrientation glowOrientation,
			out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow)
		{
			shouldDraw = false;
			glowColor = Color.Empty;
			glowOrientation = GlowOrientation.Bottom;
			circleExtentPercentage = firstFalloff = secondFalloff = 0;
			drawAmbientGlow = false;
		}

		/// <summary>Draws a plain tab outline in the base colour.</summary>
		protected void DrawVisualStudio2005Tab(TabOrientation orientation, Rectangle rect, ref UIElementDrawParams drawParams, Color baseColor, ITabItem tab)
		{
			if (drawParams.Graphics == null)
				return;
			using (Pen pen = new Pen(baseColor.IsEmpty ? SystemColors.ControlDark : baseColor))
				drawParams.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		public enum RelativePosition { Before, After }

		public class SelectedTabItemChangingEventArgs : CancelEventArgs
		{
			public SelectedTabItemChangingEventArgs(ITabItem tabItem) { this.TabItem = tabItem; }
			public ITabItem TabItem { get; private set; }
		}

		public class SelectedTabItemChangedEventArgs : EventArgs
		{
			public SelectedTabItemChangedEventArgs(ITabItem previousTabItem, ITabItem tabItem)
			{
				this.PreviousTabItem = previousTabItem;
				this.TabItem = tabItem;
			}

			public ITabItem PreviousTabItem { get; private set; }
			public ITabItem TabItem { get; private set; }
		}

		public class TabItemMovingEventArgs : CancelEventArgs
		{
			public TabItemMovingEventArgs(ITabItem tabItem, ITabItem relativeTab, RelativePosition relativePosition)
			{
				this.TabItem = tabItem;
				this.RelativeTab = relativeTab;
				this.RelativePosition = relativePosition;
			}

			public ITabItem TabItem { get; private set; }
			public ITabItem RelativeTab { get; private set; }
			public RelativePosition RelativePosition { get; private set; }
		}

		public delegate void SelectedTabItemChangingEventHandler(object sender, SelectedTabItemChangingEventArgs e);
		public delegate void SelectedTabItemChangedEventHandler(object sender, SelectedTabItemChangedEventArgs e);
		public delegate void TabItemMovingEventHandler(object sender, TabItemMovingEventArgs e);
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>Stand-in: a component that shows an MDI container's child forms as tabs.</summary>
	public interface ITabbedMdiManager
	{
		bool Enabled { get; }
		/// <summary>The toolbars manager that merges its tools with the tabbed MDI manager's.</summary>
		object ToolbarsManager { get; set; }
		event EventHandler EnabledChanging;
		event EventHandler EnabledChanged;
	}

	/// <summary>Stand-in: finds the tabbed MDI manager of an MDI container form.</summary>
	public static class MdiParentManager
	{
		/// <summary>The first control on the form that is a tabbed MDI manager; null when there is none.</summary>
		public static ITabbedMdiManager GetTabbedMdiManager(Form form)
		{
			if (form != null)
				foreach (Control control in form.Controls)
					if (control is ITabbedMdiManager)
						return (ITabbedMdiManager)control;
			return null;
		}
	}
}
