// Stand-in: classes of the toolbars component that its partial source uses but does not hold.
// Written from their callers in the toolbars source: each keeps what it is given and offers the members that the
// callers use, nothing more.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: a tool that stands for a position in a toolbar during a drag.</summary>
	internal partial class VirtualTool
	{
		private ToolBase tool;
		private object toolCustomizeInfo;
		internal VirtualTool(ToolBase tool) { this.tool = tool; }
		internal VirtualTool(object toolCustomizeInfo) { this.toolCustomizeInfo = toolCustomizeInfo; }
		internal ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: the window's minimize, restore and close buttons on an MDI menu bar.</summary>
	[Serializable]
	internal partial class SystemActionTool : ButtonTool
	{
		private UltraToolbar toolbar;
		private int systemCommand;
		private bool isMdiChild;
		private Form form;
		internal SystemActionTool(string key, UltraToolbar toolbar, int systemCommand, bool isMdiChild, Form form) : base(key)
		{
			this.toolbar = toolbar; this.systemCommand = systemCommand; this.isMdiChild = isMdiChild; this.form = form;
		}
		/// <summary>The window command (WM_SYSCOMMAND value) that the tool sends.</summary>
		internal int SystemCommand { get { return this.systemCommand; } }
	}

	/// <summary>Stand-in: the system menu of a window shown on a menu bar.</summary>
	[Serializable]
	internal partial class SystemMenuTool : PopupMenuTool
	{
		private UltraToolbarBase toolbar;
		private IntPtr hMenu;
		private SystemMenuSource menuSource;
		internal SystemMenuTool(UltraToolbarBase toolbar, IntPtr hMenu, SystemMenuSource menuSource) : base(string.Empty)
		{
			this.toolbar = toolbar; this.hMenu = hMenu; this.menuSource = menuSource;
		}
	}

	/// <summary>Stand-in: the base of the quick customize tools.</summary>
	[Serializable]
	public abstract partial class QuickCustomizeToolBase : PopupToolBase
	{
		protected QuickCustomizeToolBase(string key) : base(key) { }
	}

	/// <summary>Stand-in: the quick customize drop-down at the end of a toolbar.</summary>
	[Serializable]
	public partial class QuickCustomizeTool : QuickCustomizeToolBase
	{
		private UltraToolbar toolbar;
		internal QuickCustomizeTool(UltraToolbar toolbar) : base(string.Empty) { this.toolbar = toolbar; }
	}

	/// <summary>Stand-in: a ribbon group shown as a drop-down tool on the quick access toolbar.</summary>
	[Serializable]
	public partial class PopupRibbonGroupTool : PopupToolBase
	{
		public PopupRibbonGroupTool(string key) : base(key) { }
		protected PopupRibbonGroupTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: a tool that shows a list of items.</summary>
	[Serializable]
	public partial class ListTool : ToolBase
	{
		public ListTool(string key) : base(key) { }

		/// <summary>Stand-in: the accessible object of one item of a list tool.</summary>
		internal class ListToolItemAccessibleObject
		{
			private ListTool tool;
			private int itemIndex;
			internal ListToolItemAccessibleObject(ListTool tool, int itemIndex) { this.tool = tool; this.itemIndex = itemIndex; }
			internal ListTool Tool { get { return this.tool; } }
			internal int ItemIndex { get { return this.itemIndex; } }
			internal AccessibleObject AccessibleObject { get { return null; } }
		}
		protected ListTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: the base of the tools that edit a value.</summary>
	[Serializable]
	public abstract partial class EditorToolBase : ToolBase
	{
		protected EditorToolBase(string key) : base(key) { }
		protected EditorToolBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: the base of the tools that edit text.</summary>
	[Serializable]
	public abstract partial class TextEditorToolBase : EditorToolBase
	{
		protected TextEditorToolBase(string key) : base(key) { }
		protected TextEditorToolBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: the base of the tools that drop down a container control.</summary>
	[Serializable]
	public abstract partial class PopupControlContainerToolBase : TearawayToolBase
	{
		protected PopupControlContainerToolBase(string key) : base(key) { }
		protected PopupControlContainerToolBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: the close button of a floating toolbar.</summary>
	[Serializable]
	internal partial class ToolbarCloseButtonTool : ButtonTool
	{
		internal ToolbarCloseButtonTool(string key) : base(key) { }
	}

	/// <summary>Stand-in: the tools collection of a toolbar, menu or ribbon group.</summary>
	[Serializable]
	public abstract partial class ToolsCollectionBase : KeyedSubObjectsCollectionBase
	{
		[NonSerialized]
		private IToolsCollectionOwner owner;
		internal ToolsCollectionBase(IToolsCollectionOwner owner) { this.owner = owner; }
		internal IToolsCollectionOwner Owner { get { return this.owner; } }

		/// <summary>Attaches the collection (and its tools) to its owner, as after deserialization.</summary>
		internal void InitializeOwner(IToolsCollectionOwner owner)
		{
			this.owner = owner;
			foreach (ToolBase tool in this.List)
				tool.InternalSetParentCollection(this);
		}
		public override bool IsReadOnly { get { return false; } }
		public ToolBase this[int index] { get { return (ToolBase)this.GetItem(index); } }
		public ToolBase this[string key] { get { return (ToolBase)this.GetItem(key); } }
		public new ToolEnumerator GetEnumerator() { return new ToolEnumerator(this.List); }
	}

	/// <summary>Stand-in: the tools of a toolbar or menu.</summary>
	[Serializable]
	public partial class ToolsCollection : ToolsCollectionBase
	{
		internal ToolsCollection(IToolsCollectionOwner owner) : base(owner) { }

		internal void Initialize(SubObjectBase owner) { this.InitializeOwner(owner as IToolsCollectionOwner); }

		/// <summary>Joins the collection's tool instances to the manager's root tools of the same keys.</summary>
		internal void HookUpTools()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager == null)
				return;
			foreach (ToolBase tool in this.List)
				if (manager.Tools.Exists(tool.Key) && manager.Tools[tool.Key] != tool)
					tool.InternalSetSharedProps(manager.Tools[tool.Key].SharedProps);
		}

		/// <summary>Empties the collection without the owner's notifications.</summary>
		internal void ClearInternal() { this.InternalClear(); }
	}

	/// <summary>Stand-in: the tools held by the manager itself.</summary>
	[Serializable]
	public partial class RootToolsCollection : ToolsCollectionBase
	{
		public RootToolsCollection(UltraToolbarsManager manager) : base(manager) { }

		internal void Initialize(UltraToolbarsManager manager) { this.InitializeOwner(manager); }
	}

	/// <summary>Stand-in: the toolbars of the manager.</summary>
	[Serializable]
	public partial class ToolbarsCollection : KeyedSubObjectsCollectionBase
	{
		[NonSerialized]
		private UltraToolbarsManager manager;
		public ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		/// <summary>Attaches the collection and its toolbars to the manager (after deserialization).</summary>
		internal void Initialize(UltraToolbarsManager manager)
		{
			this.manager = manager;
			foreach (UltraToolbar toolbar in this.List)
			{
				// a deserialized toolbar does not keep its collection: give it back
				((IKeyedSubObject)toolbar).OnAddedToCollection(this);
				toolbar.Initialize(manager);
			}
		}
		public override bool IsReadOnly { get { return false; } }
		public UltraToolbar this[int index] { get { return (UltraToolbar)this.GetItem(index); } }
		public UltraToolbar this[string key] { get { return (UltraToolbar)this.GetItem(key); } }
		public new ToolbarEnumerator GetEnumerator() { return new ToolbarEnumerator(this.List); }

		/// <summary>Stand-in: enumerates the toolbars of the collection.</summary>
		public class ToolbarEnumerator : IEnumerator
		{
			private IEnumerator inner;
			public ToolbarEnumerator(IEnumerable toolbars) { this.inner = toolbars.GetEnumerator(); }
			public UltraToolbar Current { get { return (UltraToolbar)this.inner.Current; } }
			object IEnumerator.Current { get { return this.inner.Current; } }
			public bool MoveNext() { return this.inner.MoveNext(); }
			public void Reset() { this.inner.Reset(); }
		}
	}

	/// <summary>Stand-in: the tools merged in from MDI children.</summary>
	[Serializable]
	public partial class MergedToolsCollection : ToolsCollectionBase
	{
		internal MergedToolsCollection(UltraToolbarsManager manager) : base(manager) { }

		internal void Initialize(UltraToolbarsManager manager) { this.InitializeOwner(manager); }

		/// <summary>The merged tool with the key (any case) and the tool type, or null.</summary>
		internal ToolBase this[string key, ToolTypeID toolTypeID]
		{
			get
			{
				foreach (ToolBase tool in this)
					if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase) && object.Equals(tool.UnderlyingToolTypeID, toolTypeID))
						return tool;
				return null;
			}
		}
	}

	/// <summary>Stand-in: the option sets that group state buttons.</summary>
	[Serializable]
	public partial class OptionSetsCollection : KeyedSubObjectsCollectionBase
	{
		[NonSerialized]
		private UltraToolbarsManager manager;
		public OptionSetsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		internal void Initialize(UltraToolbarsManager manager) { this.manager = manager; }
		internal void Clear() { this.InternalClear(); }
		internal void RemoveAt(int index) { this.InternalRemove(index); }
		public override bool IsReadOnly { get { return false; } }
		public OptionSet this[int index] { get { return (OptionSet)this.GetItem(index); } }
		public OptionSet this[string key] { get { return (OptionSet)this.GetItem(key); } }
	}

	/// <summary>Stand-in: the items of a tool that are not inherited from a parent.</summary>
	public partial class NonInheritedTools : ArrayList
	{
		private ToolsCollectionBase source;
		internal NonInheritedTools(ToolsCollectionBase source) { this.source = source; }
	}

	/// <summary>Stand-in: the ribbon tabs that are not inherited from a parent.</summary>
	public partial class NonInheritedRibbonTabs : ArrayList
	{
		private RibbonTabCollection source;
		internal NonInheritedRibbonTabs(RibbonTabCollection source) { this.source = source; }
	}

	/// <summary>Stand-in: the contextual tab groups that are not inherited from a parent.</summary>
	public partial class NonInheritedContextualTabGroups : ArrayList
	{
		private ContextualTabGroupCollection source;
		internal NonInheritedContextualTabGroups(ContextualTabGroupCollection source) { this.source = source; }
	}

	/// <summary>Stand-in: a tab of the ribbon.</summary>
	[Serializable]
	public partial class RibbonTab : KeyedSubObjectBase, Infragistics.Win.UltraWinTabs.ITabItem
	{
		AccessibleObject Infragistics.Win.UltraWinTabs.ITabItem.AccessibilityObject { get { return null; } }
		bool Infragistics.Win.UltraWinTabs.ITabItem.HotTrack { get { return true; } }
		string Infragistics.Win.UltraWinTabs.ITabItem.TabText { get { return this.caption; } }
		bool Infragistics.Win.UltraWinTabs.ITabItem.Visible { get { return this.VisibleResolved; } }
		bool Infragistics.Win.UltraWinTabs.ITabItem.Enabled { get { return true; } }
		object Infragistics.Win.UltraWinTabs.ITabItem.Image { get { return null; } }
		string Infragistics.Win.UltraWinTabs.ITabItem.ToolTipText { get { return null; } }
		void Infragistics.Win.UltraWinTabs.ITabItem.ResolveAppearance(Infragistics.Win.UltraWinTabs.TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }
		private string caption;
		private bool isMerged;
		public RibbonTab(string key) : base(key) { }
		internal RibbonTab(string key, string caption, bool isMerged) : base(key) { this.caption = caption; this.isMerged = isMerged; }
		public string Caption { get { return this.caption; } set { this.caption = value; } }
	}

	/// <summary>Stand-in: the tabs of the ribbon.</summary>
	public partial class RibbonTabCollection : KeyedSubObjectsCollectionBase
	{
		private Ribbon ribbon;
		public RibbonTabCollection(Ribbon ribbon) { this.ribbon = ribbon; }
		public override bool IsReadOnly { get { return false; } }
		public RibbonTab this[int index] { get { return (RibbonTab)this.GetItem(index); } }
		public RibbonTab this[string key] { get { return (RibbonTab)this.GetItem(key); } }
	}

	/// <summary>Stand-in: the contextual tab groups of the ribbon.</summary>
	public partial class ContextualTabGroupCollection : KeyedSubObjectsCollectionBase
	{
		private Ribbon ribbon;
		public ContextualTabGroupCollection(Ribbon ribbon) { this.ribbon = ribbon; }
		public override bool IsReadOnly { get { return false; } }
		public ContextualTabGroup this[int index] { get { return (ContextualTabGroup)this.GetItem(index); } }
	}

	/// <summary>Stand-in: the tabs of one contextual tab group.</summary>
	public partial class ContextualTabsCollection : KeyedSubObjectsCollectionBase
	{
		private ContextualTabGroup group;
		public ContextualTabsCollection(ContextualTabGroup group) { this.group = group; }
		public override bool IsReadOnly { get { return false; } }
		public RibbonTab this[int index] { get { return (RibbonTab)this.GetItem(index); } }
	}

	/// <summary>Stand-in: the toolbar of the ribbon that holds its tab items.</summary>
	public partial class RibbonTabItemToolbar : UltraToolbarBase
	{
		private Ribbon ribbon;
		internal RibbonTabItemToolbar(Ribbon ribbon) : base(string.Empty) { this.ribbon = ribbon; }

		/// <summary>The accessible object of the ribbon's tab item toolbar.</summary>
		internal class RibbonTabItemToolbarAccessibleObject : UltraToolbarBase.ToolbarAccessibleObject
		{
			internal RibbonTabItemToolbarAccessibleObject(RibbonTabItemToolbar toolbar) : base(toolbar) { }

			public override string Name { get { return this.Toolbar.Key; } }
			public override AccessibleRole Role { get { return AccessibleRole.PageTabList; } }
		}
	}

	/// <summary>Stand-in: a task pane toolbar.</summary>
	[Serializable]
	public partial class UltraTaskPaneToolbar : UltraToolbar
	{
		public UltraTaskPaneToolbar(string key) : base(key) { }
		protected UltraTaskPaneToolbar(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: an item of a gallery tool.</summary>
	[Serializable]
	public partial class GalleryToolItem : KeyedSubObjectBase
	{
		private string title;
		public GalleryToolItem(string key) : base(key) { }
		public GalleryToolItem(string key, string title) : base(key) { this.title = title; }
		public string Title { get { return this.title; } set { this.title = value; } }

		/// <summary>Stand-in: where an item stands: its gallery, group and area.</summary>
		internal class ItemLocationInfo
		{
			private GalleryToolItem item;
			private PopupGalleryTool galleryInstance;
			private GalleryToolItemGroup group;
			private GalleryArea itemLocation;
			internal ItemLocationInfo(GalleryToolItem item, PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
			{
				this.item = item; this.galleryInstance = galleryInstance; this.group = group; this.itemLocation = itemLocation;
			}
			internal GalleryToolItem Item { get { return this.item; } }
			internal PopupGalleryTool GalleryInstance { get { return this.galleryInstance; } }
			internal GalleryToolItemGroup Group { get { return this.group; } }
			internal GalleryArea ItemLocation { get { return this.itemLocation; } }
		}
	}

	/// <summary>Stand-in: the keys of the gallery items that a gallery group shows.</summary>
	public partial class GalleryToolItemKeysCollection : KeyedSubObjectsCollectionBase
	{
		private GalleryToolItemGroup group;
		public GalleryToolItemKeysCollection(GalleryToolItemGroup group) { this.group = group; }
		public override bool IsReadOnly { get { return false; } }
	}

	/// <summary>Stand-in: settings of ribbon groups.</summary>
	[Serializable]
	public partial class RibbonGroupSettings : SettingsBase
	{
		internal RibbonGroupSettings(object owner) : base(owner) { }

		/// <summary>Stand-in: the appearances that ribbon group settings hold.</summary>
		internal enum AppearanceIds
		{
			Appearance, ActiveTabItem, BottomArea, Caption, ClientArea, Collapsed, HotTrackCaption, HotTrackCollapsed,
			HotTrackGroup, HotTrackSelectedTabItem, HotTrackTabItem, PressedCollapsed, Selected, SelectedTabItem, TabItem, TopArea,
		}
	}

	/// <summary>Stand-in: the resolved settings of a ribbon group.</summary>
	public partial class RibbonGroupSettingsResolved
	{
		private RibbonGroup group;
		internal RibbonGroupSettingsResolved(RibbonGroup group) { this.group = group; }
	}

	/// <summary>Stand-in: settings of a mini toolbar.</summary>
	[Serializable]
	public partial class MiniToolbarSettings : ToolbarSettingsBase
	{
		private MiniToolbar miniToolbar;
		internal MiniToolbarSettings(MiniToolbar miniToolbar) : base(miniToolbar) { this.miniToolbar = miniToolbar; }
	}

	/// <summary>Stand-in: the resolved settings of a mini toolbar.</summary>
	public partial class MiniToolbarSettingsResolved
	{
		private MiniToolbar miniToolbar;
		internal MiniToolbarSettingsResolved(MiniToolbar miniToolbar) { this.miniToolbar = miniToolbar; }
	}

	/// <summary>Stand-in: the window that shows a mini toolbar.</summary>
	internal partial class MiniToolbarWindow : Form
	{
		private MiniToolbar miniToolbar;
		private bool isTopLevel;
		internal MiniToolbarWindow(MiniToolbar miniToolbar, bool isTopLevel) { this.miniToolbar = miniToolbar; this.isTopLevel = isTopLevel; }
	}

	/// <summary>Stand-in: the key tips shown while keyboard access is active.</summary>
	internal partial class KeyTipCollection : ArrayList
	{
		private KeyTipManager manager;
		internal KeyTipCollection(KeyTipManager manager) { this.manager = manager; }
		public new KeyTip this[int index] { get { return (KeyTip)base[index]; } set { base[index] = value; } }

		/// <summary>A copy of the collection holding the same key tips.</summary>
		internal new KeyTipCollection Clone()
		{
			KeyTipCollection clone = new KeyTipCollection(this.manager);
			clone.AddRange(this);
			return clone;
		}
	}

	/// <summary>Stand-in: the window that shows key tips.</summary>
	internal partial class KeyTipForm : Form
	{
		private KeyTipManager manager;
		internal KeyTipForm(KeyTipManager manager) { this.manager = manager; }
	}

	/// <summary>Stand-in: where a dragged tool would be dropped.</summary>
	internal partial class ToolDragPointInfo
	{
	}

	/// <summary>Stand-in: a toolbar hidden relative to another.</summary>
	[Serializable]
	internal partial class RelativeHiddenToolbarInfo
	{
		private UltraToolbar toolbar;
		private object location;
		internal RelativeHiddenToolbarInfo(UltraToolbar toolbar, object location) { this.toolbar = toolbar; this.location = location; }
	}

	/// <summary>Stand-in: tells whether each of the manager's events is enabled and not already being raised.</summary>
	public partial class ToolbarsEventManager : EventManagerBase
	{
		private UltraToolbarsManager manager;

		internal ToolbarsEventManager(UltraToolbarsManager manager) : base(EventCount) { this.manager = manager; }

		/// <summary>One slot per ToolbarEventIds value.</summary>
		private static int EventCount
		{
			get
			{
				int max = 0;
				foreach (int id in Enum.GetValues(typeof(ToolbarEventIds)))
					max = Math.Max(max, id);
				return max + 1;
			}
		}

		internal bool CanFireEvent(ToolbarEventIds id) { return this.CanFireEvent((int)id); }
		internal void IncrementInProgress(ToolbarEventIds id) { this.IncrementInProgress((int)id); }
		internal void DecrementInProgress(ToolbarEventIds id) { this.DecrementInProgress((int)id); }

		/// <summary>Whether the event may be raised (events can be switched off one by one).</summary>
		public bool IsEnabled(ToolbarEventIds id) { return this.IsEnabled((int)id); }
		public void SetEnabled(ToolbarEventIds id, bool enabled) { this.SetEnabled((int)id, enabled); }
	}

	/// <summary>Stand-in: a design-time customizer of the toolbars.</summary>
	internal partial interface IToolbarCustomizer
	{
	}

	/// <summary>Stand-in: the manager as the form's border painting sees it.</summary>
	public partial interface IToolbarsManager
	{
		FormDisplayStyle FormDisplayStyle { get; }
		bool IsFormActive { get; }
		FormDisplayStyle GetFormDisplayStyle(Form mdiCildForm);
		event EventHandler Disposed;
		event EventHandler FormDisplayStyleChanged;
		event EventHandler FormActivationChanged;
		void ResolveFormBorderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		ToolbarFormBorderStyle ToolbarFormBorderStyle { get; }
		event EventHandler ToolbarFormBorderStyleChanged;
	}
}
