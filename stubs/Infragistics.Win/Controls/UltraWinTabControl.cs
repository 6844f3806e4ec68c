// Stand-in for the absent Infragistics.Win.UltraWinTabControl (UltraTabControl, UltraTab, the tab
// pages and the shared-controls page), written from the callers in this repository (the wizards
// and the toolbars' customise dialog). A plain strip of tab captions sits above the pages; the
// selected tab's page is shown, the shared controls are moved onto it, and SelectedTabChanged fires.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default = 0, Flat, Wizard, StateButtons, VisualStudio, VisualStudio2005, Office2007Ribbon, Excel, PropertyPage, Office2003, Standard }

	/// <summary>Stand-in: one tab: a key, a caption and its page.</summary>
	public class UltraTab
	{
		private UltraTabPageControl tabPage;
		private string text;
		private bool visible = true;

		public UltraTab() { }
		public UltraTab(string key, string text) { this.Key = key; this.text = text; }

		public string Key { get; set; }
		public object Tag { get; set; }
		public bool Enabled { get; set; } = true;
		public AppearanceBase Appearance { get; set; }
		public string ToolTipText { get; set; }

		/// <summary>The tab's accessible object: that of its tab control.</summary>
		public AccessibleObject AccessibilityObject
		{
			get { return this.TabControl == null ? null : this.TabControl.AccessibilityObject; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; if (this.TabControl != null) this.TabControl.Invalidate(); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; if (this.TabControl != null) this.TabControl.PerformLayout(); }
		}

		public UltraTabPageControl TabPage
		{
			get { return this.tabPage; }
			set
			{
				this.tabPage = value;
				if (value != null)
					value.Tab = this;
			}
		}

		public UltraTabControlBase TabControl { get; internal set; }
		public int Index { get { return this.TabControl == null ? -1 : this.TabControl.Tabs.IndexOf(this); } }
		public bool Selected { get { return this.TabControl != null && this.TabControl.SelectedTab == this; } }
		public bool Active { get { return this.Selected; } }

		public override string ToString() { return this.text ?? this.Key ?? string.Empty; }
	}

	/// <summary>Stand-in: the tabs of a tab control.</summary>
	public class UltraTabsCollection : CollectionBase
	{
		private UltraTabControlBase owner;

		internal UltraTabsCollection(UltraTabControlBase owner) { this.owner = owner; }

		public UltraTab this[int index] { get { return (UltraTab)this.InnerList[index]; } }

		public UltraTab this[string key]
		{
			get
			{
				foreach (UltraTab t in this.InnerList)
					if (string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase))
						return t;
				return null;
			}
		}

		public UltraTab Add() { return this.Add(null, null); }
		public UltraTab Add(string key) { return this.Add(key, key); }

		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab(key, text);
			UltraTabPageControl page = new UltraTabPageControl();
			this.owner.Controls.Add(page);
			tab.TabPage = page;
			this.InternalAdd(tab);
			return tab;
		}

		public int InternalAdd(UltraTab tab)
		{
			tab.TabControl = this.owner;
			int i = this.InnerList.Add(tab);
			this.owner.OnTabsChanged();
			return i;
		}

		public void AddRange(UltraTab[] tabs) { foreach (UltraTab t in tabs) this.InternalAdd(t); }

		public void Remove(UltraTab tab)
		{
			this.InnerList.Remove(tab);
			tab.TabControl = null;
			this.owner.OnTabsChanged();
		}

		public int IndexOf(UltraTab tab) { return this.InnerList.IndexOf(tab); }

		/// <summary>The index of the tab with the key; -1 when there is none.</summary>
		public int IndexOf(string key) { UltraTab t = this[key]; return t == null ? -1 : this.InnerList.IndexOf(t); }
		public bool Exists(string key) { return this[key] != null; }
		public void DirtyVisibleTabs() { this.owner.OnTabsChanged(); }
	}

	/// <summary>Stand-in: a tab's page.</summary>
	[ToolboxItem(false)]
	public class UltraTabPageControl : Panel
	{
		public UltraTab Tab { get; internal set; }
	}

	/// <summary>Stand-in: the page that holds the controls shown on every tab.</summary>
	[ToolboxItem(false)]
	public class UltraTabSharedControlsPage : Panel { }

	/// <summary>Stand-in: the controls shown on every tab.</summary>
	public class SharedControlsCollection : CollectionBase
	{
		public Control this[int index] { get { return (Control)this.InnerList[index]; } }
		public int Add(Control control) { return this.InnerList.Add(control); }
		public void AddRange(Control[] controls) { this.InnerList.AddRange(controls); }
		public void Remove(Control control) { this.InnerList.Remove(control); }
		public bool Contains(Control control) { return this.InnerList.Contains(control); }
	}

	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
		{
			this.PreviousSelectedTab = previousSelectedTab;
			this.Tab = tab;
		}

		public UltraTab PreviousSelectedTab { get; private set; }
		public UltraTab Tab { get; private set; }
	}

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	public class SelectedTabChangingEventArgs : CancelEventArgs
	{
		public SelectedTabChangingEventArgs(UltraTab tab) { this.Tab = tab; }
		public UltraTab Tab { get; private set; }
	}

	public delegate void SelectedTabChangingEventHandler(object sender, SelectedTabChangingEventArgs e);

	/// <summary>Stand-in: the tab control's work: tabs, the selected tab and its page.</summary>
	public abstract class UltraTabControlBase : Control, ISupportInitialize
	{
		private const int StripHeight = 22;
		private UltraTabsCollection tabs;
		private UltraTab selectedTab;
		private UltraTabSharedControlsPage sharedControlsPage;
		private SharedControlsCollection sharedControls = new SharedControlsCollection();
		private Margins tabPageMargins = new Margins();
		private bool initializing;

		protected UltraTabControlBase()
		{
			this.tabs = new UltraTabsCollection(this);
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public UltraTabsCollection Tabs { get { return this.tabs; } }
		public SharedControlsCollection SharedControls { get { return this.sharedControls; } }
		public TabPageMarginsInfo TabPageMargins { get; } = new TabPageMarginsInfo();
		public UltraTabControlStyle Style { get; set; }
		public UIElementButtonStyle TabButtonStyle { get; set; }
		public TabOrientation TabOrientation { get; set; }
		public AppearanceBase Appearance { get; set; }
		public AppearanceBase ClientAreaAppearance { get; set; }
		public TabLayoutStyle TabLayoutStyle { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		public UltraTabSharedControlsPage SharedControlsPage
		{
			get { return this.sharedControlsPage; }
			set
			{
				this.sharedControlsPage = value;
				if (value != null)
					value.Visible = false;
			}
		}

		/// <summary>The tabs' strip is hidden for the wizard style.</summary>
		private bool ShowsStrip { get { return this.Style != UltraTabControlStyle.Wizard; } }

		public Rectangle PageRectangle
		{
			get
			{
				Rectangle r = this.ClientRectangle;
				if (this.ShowsStrip)
				{
					r.Y += StripHeight;
					r.Height -= StripHeight;
				}
				return r;
			}
		}

		public event SelectedTabChangingEventHandler SelectedTabChanging;
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		/// <summary>The selected tab: its page is shown and holds the shared controls.</summary>
		public UltraTab SelectedTab
		{
			get { return this.selectedTab; }
			set
			{
				if (value == this.selectedTab || (value != null && (!value.Visible || value.TabControl != this)))
					return;
				SelectedTabChangingEventHandler changing = this.SelectedTabChanging;
				if (changing != null && value != null)
				{
					SelectedTabChangingEventArgs ce = new SelectedTabChangingEventArgs(value);
					changing(this, ce);
					if (ce.Cancel)
						return;
				}
				UltraTab previous = this.selectedTab;
				this.selectedTab = value;
				this.ShowSelectedPage();
				this.Invalidate();
				SelectedTabChangedEventHandler h = this.SelectedTabChanged;
				if (h != null)
					h(this, new SelectedTabChangedEventArgs(previous, value));
			}
		}

		public UltraTab ActiveTab { get { return this.selectedTab; } set { this.SelectedTab = value; } }

		internal void OnTabsChanged()
		{
			if (this.initializing)
				return;
			if (this.selectedTab == null || this.selectedTab.TabControl != this || !this.selectedTab.Visible)
			{
				UltraTab first = null;
				foreach (UltraTab t in this.tabs)
					if (t.Visible) { first = t; break; }
				this.selectedTab = null;
				this.SelectedTab = first;
			}
			else
				this.ShowSelectedPage();
			this.Invalidate();
		}

		private void ShowSelectedPage()
		{
			Rectangle pageRect = this.PageRectangle;
			foreach (UltraTab t in this.tabs)
			{
				if (t.TabPage == null)
					continue;
				bool show = t == this.selectedTab;
				t.TabPage.Bounds = pageRect;
				t.TabPage.Visible = show;
				if (show)
					t.TabPage.BringToFront();
			}
			if (this.selectedTab != null && this.selectedTab.TabPage != null)
			{
				foreach (Control c in this.sharedControls)
					if (c.Parent != this.selectedTab.TabPage)
						this.selectedTab.TabPage.Controls.Add(c);
				if (this.sharedControlsPage != null)
					foreach (Control c in new ArrayList(this.sharedControlsPage.Controls))
						if (!this.sharedControls.Contains(c))
						{
							this.sharedControls.Add(c);
							this.selectedTab.TabPage.Controls.Add(c);
						}
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			Rectangle pageRect = this.PageRectangle;
			foreach (UltraTab t in this.tabs)
				if (t.TabPage != null)
					t.TabPage.Bounds = pageRect;
		}

		private Rectangle GetTabRect(int visibleIndex, Graphics g, UltraTab tab, ref int x)
		{
			int w = TextRenderer.MeasureText(g, tab.Text ?? string.Empty, this.Font).Width + 16;
			Rectangle r = new Rectangle(x, 0, w, StripHeight);
			x += w;
			return r;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!this.ShowsStrip)
				return;
			int x = 2, i = 0;
			foreach (UltraTab tab in this.tabs)
			{
				if (!tab.Visible)
					continue;
				Rectangle r = this.GetTabRect(i++, e.Graphics, tab, ref x);
				bool selected = tab == this.selectedTab;
				e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - (selected ? 0 : 1));
				TextRenderer.DrawText(e.Graphics, tab.Text ?? string.Empty, this.Font, r, tab.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!this.ShowsStrip || e.Y >= StripHeight)
				return;
			using (Graphics g = this.CreateGraphics())
			{
				int x = 2, i = 0;
				foreach (UltraTab tab in this.tabs)
				{
					if (!tab.Visible)
						continue;
					if (this.GetTabRect(i++, g, tab, ref x).Contains(e.Location) && tab.Enabled)
					{
						this.SelectedTab = tab;
						return;
					}
				}
			}
		}

		public void PerformAction(object action) { }

		void ISupportInitialize.BeginInit() { this.initializing = true; }

		void ISupportInitialize.EndInit()
		{
			this.initializing = false;
			this.OnTabsChanged();
		}
	}

	/// <summary>Stand-in: the margins around the tab pages.</summary>
	public class TabPageMarginsInfo : Margins
	{
		public bool ForceSerialization { get; set; }
	}

	/// <summary>Stand-in: the tab control.</summary>
	public class UltraTabControl : UltraTabControlBase
	{
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabStyle { Default = 0, Standard, Flat, Office, Office2000, Excel, PropertyPage, StateButtons, Button, VisualStudio, VisualStudio2005, WindowsXPTaskbar, MicrosoftPowerPoint, Office2003Ribbon, Office2007Ribbon }
	public enum TabOrientation { Default = 0, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
	[Flags]
	public enum TabState { None = 0, Normal = 1, Selected = 2, Focused = 4, Hot = 8, Hovering = 16, Pressed = 32, Active = 64 }
	public enum TabLayoutStyle { Default = 0, SingleRowAutoSize, SingleRowFixed, SingleRowSizeToFit, MultiRowAutoSize, MultiRowFixed, MultiRowSizeToFit }
	public enum TabScrollButtons { Default = 0, None, Always, Auto }
	[Flags]
	public enum ScrollButtonTypes { Default = 0, None = 1, NextPrevious = 2, FirstLast = 4, NextPagePreviousPage = 8 }
	public enum ScrollArrowStyle { Default = 0, Standard, VisualStudio, WindowsXP }
	public enum TextOrientation { Default = 0, Horizontal, Vertical, Vertical270 }
}
