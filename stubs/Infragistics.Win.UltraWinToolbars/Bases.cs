// Stand-in: base classes of the toolbars component that its partial source derives from but does
// not hold (toolbars, menu items, menu agents, settings, shared tool properties, popup controls,
// ribbon layout items, dock areas). Written from the subclasses and callers in the toolbars source: plain bases that
// keep what they are given and offer the members that the subclasses override or call. PopupMenuMetrics holds
// the pixel sizes that the menu agents add around menu borders, items, separators and strips.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: the base of toolbars (UltraToolbar, the quick access toolbar, mini toolbars).</summary>
	[Serializable]
	public abstract partial class UltraToolbarBase : KeyedSubObjectBase, IToolsCollectionOwner, ISerializable
	{
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected UltraToolbarBase() { }
		protected UltraToolbarBase(string key) : base(key) { }
		/// <summary>Restores the toolbar's key and (once it is initialized) its tools, as GetObjectData wrote them.</summary>
		protected UltraToolbarBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key":
						// the key as it was saved, without the checks of a derived Key setter
						base.Key = (string)entry.Value;
						break;
					case "Tools":
						this.deserializedTools = (ToolBase[])entry.Value;
						break;
				}
			}
		}

		/// <summary>The tools read from a stream, added to the Tools collection when the toolbar is initialized.</summary>
		[NonSerialized]
		private ToolBase[] deserializedTools;

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this.ToolbarsManager; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection) { return false; }
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection) { return AllowDuplicates.Never; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection) { return false; }
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection) { return true; }
		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.OnToolAddedToCollection(tool, toolsCollection); }
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { this.OnBeforeToolRemovedFromCollection(tool, toolsCollection); }
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection) { return true; }

		/// <summary>Stand-in: the accessible object of a toolbar.</summary>
		public partial class ToolbarAccessibleObject : AccessibleObject
		{
			private UltraToolbarBase toolbar;
			public ToolbarAccessibleObject(UltraToolbarBase toolbar) { this.toolbar = toolbar; }
			public UltraToolbarBase Toolbar { get { return this.toolbar; } }
		}

		/// <summary>Stand-in: one row of tools on a toolbar.</summary>
		internal partial class ToolbarToolRow
		{
			private ArrayList tools = new ArrayList();
			internal ArrayList Tools { get { return this.tools; } }
		}

		/// <summary>Stand-in: the area that a toolbar's tools take.</summary>
		internal partial class ToolAreaInformation
		{
		}
	}

	/// <summary>Stand-in: the base of the items of a popup menu.</summary>
	internal abstract partial class MenuItemBase
	{
		private MenuAgentBase menuAgent;
		protected MenuItemBase() { }
		protected MenuItemBase(MenuAgentBase menuAgent) { this.menuAgent = menuAgent; }
		internal MenuAgentBase MenuAgent { get { return this.menuAgent; } }
	}

	/// <summary>Stand-in: a menu item that runs a command rather than a tool.</summary>
	internal abstract partial class SpecialCommandMenuItemBase : MenuItemBase
	{
		private bool isFirstInGroup;
		protected SpecialCommandMenuItemBase(bool isFirstInGroup) { this.isFirstInGroup = isFirstInGroup; }
		protected internal virtual bool IsFirstInGroup { get { return this.isFirstInGroup; } }
	}

	/// <summary>Stand-in: a menu item that shows a tool.</summary>
	internal partial class SpecialToolMenuItem : MenuItemBase
	{
		private ToolBase tool;
		internal SpecialToolMenuItem(ToolBase tool) { this.tool = tool; }
		internal ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: the agent of a popup tool's drop-down.</summary>
	internal abstract partial class PopupToolAgentBase : MenuAgentBase
	{
		private PopupToolBase popupTool;
		internal PopupToolAgentBase(PopupToolBase popupTool) : base(popupTool == null ? null : popupTool.ToolbarsManager) { this.popupTool = popupTool; }
		internal PopupToolBase PopupTool { get { return this.popupTool; } }
		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context) { }
	}

	/// <summary>Stand-in: the agent of the quick customize drop-down.</summary>
	internal abstract partial class QuickCustomizeAgentBase : PopupToolAgentBase
	{
		internal QuickCustomizeAgentBase(QuickCustomizeToolBase tool) : base(tool) { }
		protected internal override PopupControlBase GetPopupControl() { return null; }
	}

	/// <summary>Stand-in: the agent of the ribbon's drop-downs.</summary>
	internal abstract partial class RibbonMenuAgentBase : MenuAgentBase
	{
		internal RibbonMenuAgentBase(UltraToolbarsManager toolbarsManager) : base(toolbarsManager) { }
		protected internal override PopupControlBase GetPopupControl() { return null; }
		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context) { }
	}

	/// <summary>Stand-in: the agent of menus made of menu items.</summary>
	internal abstract partial class MenuItemMenuAgentBase : MenuAgentBase
	{
		internal MenuItemMenuAgentBase(UltraToolbarsManager toolbarsManager) : base(toolbarsManager) { }
	}

	/// <summary>Stand-in: the control that shows a drop-down.</summary>
	public abstract partial class PopupControlBase : Control
	{
		private MenuAgentBase menuAgent;
		internal PopupControlBase(MenuAgentBase menuAgent) { this.menuAgent = menuAgent; }
		internal MenuAgentBase MenuAgent { get { return this.menuAgent; } }
	}

	/// <summary>Stand-in: the base of settings objects.</summary>
	[Serializable]
	public abstract partial class SettingsBase : SubObjectBase
	{
		private object owner;
		protected SettingsBase(object owner) { this.owner = owner; }
		protected SettingsBase(SerializationInfo info, StreamingContext context) { }
		internal object Owner { get { return this.owner; } }

		/// <summary>Whether the settings hold anything to save; the subclasses say.</summary>
		protected internal new virtual bool ShouldSerialize() { return base.ShouldSerialize(); }

		private AppearanceBase editAppearance;
		private AppearanceBase toolAppearance;

		/// <summary>The appearance of the edit areas of the tools these settings apply to.</summary>
		internal AppearanceBase EditAppearance
		{
			get
			{
				if (this.editAppearance == null)
					this.editAppearance = new Infragistics.Win.Appearance();
				return this.editAppearance;
			}
		}

		/// <summary>The appearance of the tools these settings apply to.</summary>
		internal AppearanceBase ToolAppearance
		{
			get
			{
				if (this.toolAppearance == null)
					this.toolAppearance = new Infragistics.Win.Appearance();
				return this.toolAppearance;
			}
		}
	}

	/// <summary>Stand-in: the base of a tool's shared properties.</summary>
	[Serializable]
	public abstract partial class ToolPropsBase : SubObjectBase
	{
		/// <summary>Reads the values this part of the props keeps (the derived props read their own).</summary>
		protected ToolPropsBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
				this.ReadSerializedValue(entry);
		}

		/// <summary>Writes the values this part of the props keeps.</summary>
		internal void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.WriteSerializedValues(info);
		}

		/// <summary>Copies the values this part of the props keeps from another props object.</summary>
		internal void InitializeFrom(SharedProps sourceProps)
		{
			this.CopyValuesFrom(sourceProps);
		}

		internal virtual void ReadSerializedValue(SerializationEntry entry) { }
		internal virtual void WriteSerializedValues(SerializationInfo info) { }
		internal virtual void CopyValuesFrom(ToolPropsBase source) { }

		protected ToolPropsBase() { }

		/// <summary>Whether the properties hold anything to save; the subclasses say.</summary>
		protected internal new virtual bool ShouldSerialize() { return base.ShouldSerialize(); }
	}

	/// <summary>Stand-in: the base of the ribbon's layout items.</summary>
	internal abstract partial class RibbonLayoutItemBase : Infragistics.Win.Layout.ILayoutItem
	{
		protected RibbonLayoutItemBase() { }

		Size Infragistics.Win.Layout.ILayoutItem.PreferredSize { get { return this.PreferredSize; } }
		Size Infragistics.Win.Layout.ILayoutItem.MinimumSize { get { return this.MinimumSize; } }
		bool Infragistics.Win.Layout.ILayoutItem.IsVisible { get { return this.IsLayoutItemVisible; } }

		/// <summary>Whether the item takes part in its container's layout.</summary>
		protected virtual bool IsLayoutItemVisible { get { return true; } }

		/// <summary>The constraint the item is added to its container's layout with (none: placed in order).</summary>
		internal object Constraint { get; set; }
	}

	/// <summary>Stand-in: the layout item of a tool on the ribbon.</summary>
	internal partial class RibbonToolLayoutItem : RibbonLayoutItemBase
	{
		private ToolBase tool;
		internal RibbonToolLayoutItem(ToolBase tool) { this.tool = tool; }
		internal ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: the layout item of a ribbon group.</summary>
	internal partial class RibbonGroupLayoutItem : RibbonContainerLayoutItem
	{
		private RibbonGroup group;
		internal RibbonGroupLayoutItem(RibbonGroup group) : base(System.Windows.Forms.Orientation.Horizontal) { this.group = group; }
		internal RibbonGroup Group { get { return this.group; } }
	}

	/// <summary>Stand-in: the layout item of a ribbon tab page.</summary>
	internal partial class RibbonTabPageLayoutItem : RibbonLayoutItemBase
	{
		private RibbonTab tab;
		private object owner;
		internal RibbonTabPageLayoutItem(RibbonTab tab, object owner) { this.tab = tab; this.owner = owner; }
	}

	/// <summary>Stand-in: one step of the ribbon's resize history.</summary>
	internal abstract partial class RibbonPhaseAction : ActionHistory.ActionBase
	{
		private RibbonLayoutPhase phase;
		private RibbonTabResizeHistory tabActionHistory;
		protected RibbonPhaseAction(RibbonLayoutPhase phase, RibbonTabResizeHistory tabActionHistory)
		{
			this.phase = phase; this.tabActionHistory = tabActionHistory;
		}
		internal RibbonLayoutPhase Phase { get { return this.phase; } }
		internal RibbonTabResizeHistory TabActionHistory { get { return this.tabActionHistory; } }
	}

	/// <summary>Stand-in: the ribbon's record of the resize steps taken.</summary>
	internal partial class RibbonTabResizeHistory
	{
		/// <summary>The context that marks the start of a new resize operation.</summary>
		internal static readonly object NewOperationContextId = new object();
	}

	/// <summary>Stand-in: the window of a floating toolbar.</summary>
	public abstract partial class FloatingToolbarWindowBase : Form
	{
	}

	/// <summary>Stand-in: the gallery tool's menu item.</summary>
	internal partial class GalleryToolMenuItem : MenuItemBase
	{
		private PopupGalleryTool tool;
		internal GalleryToolMenuItem(PopupGalleryTool tool) { this.tool = tool; }
	}

	/// <summary>Stand-in: the preview of a gallery in the ribbon.</summary>
	internal partial class GalleryPreviewInfo
	{
		private PopupGalleryTool tool;
		internal GalleryPreviewInfo(PopupGalleryTool tool) { this.tool = tool; }
	}

	/// <summary>Stand-in: the agent of a gallery's filter list.</summary>
	internal partial class GalleryToolFilterListMenuAgent : PopupToolAgentBase
	{
		private UltraToolbarsManager manager;
		internal GalleryToolFilterListMenuAgent(PopupGalleryTool tool, UltraToolbarsManager manager) : base(tool) { this.manager = manager; }
		internal override Infragistics.Win.AppStyling.UIRole UIRole { get { return null; } }
		protected internal override PopupControlBase GetPopupControl() { return null; }
	}

	/// <summary>Stand-in: the items of a list tool.</summary>
	public partial class ListToolItemsCollection : KeyedSubObjectsCollectionBase
	{
		public override bool IsReadOnly { get { return false; } }
	}

	/// <summary>Stand-in: the sizes (in pixels) that the manager's popup menus lay their borders, items and strips out by;
	/// the menu agents add them to the sizes of the items they measure.</summary>
	internal partial class PopupMenuMetrics
	{
		internal PopupMenuMetrics()
		{
			this.MenuBorderThickness = SystemInformation.BorderSize.Width;
			this.MenuItemBorderThickness = 1;
			this.PaddingAroundMenuitem = 2;
			this.MenuitemImagePaddingLeftRight = 2;
			this.MenuitemSeparatorHeight = 3;
			this.TearawayStripHeight = 6;
			this.MoreItemsChevronHeight = 10;
			this.MinimumScrollItemHeight = 12;
			this.EditorLabelPadding = 4;
		}

		/// <summary>The menu's border, on each side.</summary>
		internal int MenuBorderThickness { get; set; }
		/// <summary>The border of a menu item, on each side.</summary>
		internal int MenuItemBorderThickness { get; set; }
		/// <summary>The space kept around each item of the menu.</summary>
		internal int PaddingAroundMenuitem { get; set; }
		/// <summary>The space left and right of a menu item's image.</summary>
		internal int MenuitemImagePaddingLeftRight { get; set; }
		/// <summary>The height of a separator between groups of items.</summary>
		internal int MenuitemSeparatorHeight { get; set; }
		/// <summary>The height of the strip at the top of a menu that can be torn away.</summary>
		internal int TearawayStripHeight { get; set; }
		/// <summary>The height of the chevron that shows the items not recently used.</summary>
		internal int MoreItemsChevronHeight { get; set; }
		/// <summary>The least height of the scroll items of a menu too long for the screen.</summary>
		internal int MinimumScrollItemHeight { get; set; }
		/// <summary>The space between an editor tool's label and its editor.</summary>
		internal int EditorLabelPadding { get; set; }
	}
}

namespace Infragistics.Win.Pager
{
	/// <summary>Stand-in: the state of a pager's scrolling.</summary>
	public partial class PagerInfo
	{
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: the record of the actions the ribbon took while resizing, so they can be undone.</summary>
	internal class ActionHistory
	{
		/// <summary>Stand-in: one action that can be undone.</summary>
		internal abstract class ActionBase
		{
			/// <summary>Does the action and hands back the action that undoes it.</summary>
			internal virtual bool Perform(object context, out ActionBase undoAction)
			{
				undoAction = null;
				return false;
			}
		}
	}
}
