// Stand-in: further members of the toolbars component's classes that its partial source uses but no
// file declares, written by hand from the callers in the toolbars source (handlers the manager hooks to form and
// designer events, the size records of toolbar rows, the nested records that the source names). The shared props
// report changes of the caption, display style, width and appearances (an image), so that the toolbars showing the
// tool are measured and laid out again. Left empty: the manager's designer-host and component-change handlers
// (design time only), the tabbed MDI manager's handlers (the program has no tabbed MDI manager) and
// OnActivationChanged (the stand-in draws the toolbars alike whether the form is active or not).
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class UltraToolbarsManager
	{
		private Image[] cachedBitmaps = new Image[(int)CachedBitmapIndex.NextIndex];
		private Stream[] cachedBitmapStreams = new Stream[(int)CachedBitmapIndex.NextIndex];
		private ToolBase toolBeingCustomized;
		private Hashtable contextMenuUltras;
		private Timer toolTipDisplayModeDelayTimer;
		private PopupManager popupManager;

		/// <summary>The context menus the manager has been given, by control.</summary>
		internal Hashtable ContextMenuUltras
		{
			get
			{
				if (this.contextMenuUltras == null)
					this.contextMenuUltras = new Hashtable();
				return this.contextMenuUltras;
			}
		}

		/// <summary>The pager controls of the toolbars that need one, by toolbar.</summary>
		internal Hashtable ToolbarPagerControlList
		{
			get
			{
				if (this.toolbarPagerControlsList == null)
					this.toolbarPagerControlsList = new Hashtable();
				return this.toolbarPagerControlsList;
			}
		}

		/// <summary>The timer that delays switching the tool tip display mode.</summary>
		internal Timer ToolTipDisplayModeDelayTimer
		{
			get
			{
				if (this.toolTipDisplayModeDelayTimer == null)
					this.toolTipDisplayModeDelayTimer = new Timer();
				return this.toolTipDisplayModeDelayTimer;
			}
		}

		/// <summary>The agent of the toolbar list menu.</summary>
		internal MenuAgentBase ToolbarListMenuAgent { get { return this.toolbarListMenuAgent; } }

		/// <summary>Tracks the manager's open popups.</summary>
		internal PopupManager PopupManager
		{
			get
			{
				if (this.popupManager == null)
					this.popupManager = new PopupManager();
				return this.popupManager;
			}
		}

		/// <summary>The blend of the gradients that menus paint.</summary>
		internal float GradientBlend { get { return 0f; } }

		/// <summary>The blend of the gradients that menus' check columns paint.</summary>
		internal float CheckColumnGradientBlend { get { return 0f; } }

		private void OnActiveMdiChildClosed(object sender, EventArgs e) { this.hookedActiveMdiChild = null; }
		private void OnActiveMdiChildDisposed(object sender, EventArgs e) { this.hookedActiveMdiChild = null; }
		/// <summary>The form or the active MDI child changed size: the toolbars are laid out again in the new width.</summary>
		private void OnActiveMdiChildResize(object sender, EventArgs e) { this.DirtyChildElements(); }
		private void OnDockWithinContainerResized(object sender, EventArgs e) { this.DirtyChildElements(); }
		/// <summary>A control's (empty) context menu is opening: the popup menu tool set for that control with
		/// SetContextMenuUltra is shown at the mouse in its place.</summary>
		private void OnContextMenuPopup(object sender, EventArgs e)
		{
			ContextMenu menu = sender as ContextMenu;
			if (menu == null)
				return;
			foreach (ContextMenuUltraData data in this.ContextMenuUltras.Values)
			{
				if (data.Menu == menu)
				{
					this.ShowPopup(data.Key, Control.MousePosition, menu.SourceControl);
					return;
				}
			}
		}
		private void OnDesignerHost_Activated(object sender, EventArgs e) { }
		private void OnDesignerHost_Deactivated(object sender, EventArgs e) { }
		private void OnTabbedMdiManagerEnabledChanged(object sender, EventArgs e) { }
		private void OnTabbedMdiManagerEnabledChanging(object sender, EventArgs e) { }
		private void OnComponentAdded(object sender, ComponentEventArgs e) { }
		private void OnComponentRemoving(object sender, ComponentEventArgs e) { }
		private void OnComponentRename(object sender, ComponentRenameEventArgs e) { }
		private void OnComponentChanged(object sender, ComponentChangedEventArgs e) { }
		private void OnComponentChanging(object sender, ComponentChangingEventArgs e) { }
		private void OnActivationChanged(object sender, EventArgs e) { }

		partial class EditorOwner
		{
			private UltraToolbarsManager toolbarsManager;
			internal EditorOwner(UltraToolbarsManager toolbarsManager) { this.toolbarsManager = toolbarsManager; }
		}
	}

	partial class ToolBase
	{
		/// <summary>The owner at the top of the tool's owner chain.</summary>
		internal object UltimateOwner
		{
			get
			{
				object owner = this.ParentCollection == null ? null : this.ParentCollection.Owner;
				ToolBase ownerTool = owner as ToolBase;
				return ownerTool == null ? owner : ownerTool.UltimateOwner;
			}
		}

		/// <summary>The type of the tool that this instance is an instance of.</summary>
		internal ToolTypeID UnderlyingToolTypeID { get { return ToolTypeID.FromType(this.GetType()); } }

		/// <summary>Orders tools by their index in their collection.</summary>
		internal class ToolIndexComparer : IComparer
		{
			internal static readonly ToolIndexComparer Instance = new ToolIndexComparer();
			public int Compare(object x, object y) { return ((ToolBase)x).Index.CompareTo(((ToolBase)y).Index); }
		}

		partial struct ResolveAppearancePhaseInfo
		{
			internal ResolutionOrderInfo ResolutionOrder { get { return this.resolutionOrder; } }
			internal UIRole UIRole { get { return this.uiRole; } }
			internal UIRole OwnerUIRole { get { return this.ownerUIRole; } }
			internal SettingsBase ManagerSettings { get { return this.ownerSettings; } }
			internal bool EditArea { get { return this.editArea; } }
			internal bool DrawAsActive { get { return this.drawAsActive; } }
			internal bool UseLargeImages { get { return this.largeImages; } }
		}
	}

	partial class UltraToolbarBase
	{
		partial class ToolbarAccessibleObject
		{
			/// <summary>The accessible object itself, as the manager hands it out.</summary>
			public AccessibleObject AccessibleObject { get { return this; } }
		}

		partial class ToolbarToolRow
		{
			/// <summary>The tool at the given offset along the row, or null.</summary>
			internal ToolBase GetToolAtOffset(int offset, bool nearest)
			{
				int position = 0;
				ToolBase last = null;
				foreach (ToolBase tool in this.Tools)
				{
					int extent = tool.CalculateLogicalSizeOfToolInstance().Width;
					if (offset < position + extent)
						return tool;
					position += extent;
					last = tool;
				}
				return nearest ? last : null;
			}

			/// <summary>The offset along the row at which the tool starts, or -1.</summary>
			internal int GetToolOffset(ToolBase tool)
			{
				int position = 0;
				foreach (ToolBase t in this.Tools)
				{
					if (t == tool)
						return position;
					position += t.CalculateLogicalSizeOfToolInstance().Width;
				}
				return -1;
			}
		}

		partial class ToolAreaInformation
		{
			private ToolbarToolRow[] rows;
			internal ToolAreaInformation(ToolbarToolRow[] rows) { this.rows = rows; }

			/// <summary>The rows of the toolbar's tools, one row holding them all.</summary>
			internal static ToolAreaInformation FromToolbar(UltraToolbarBase toolbar, Rectangle rect)
			{
				ToolbarToolRow row = new ToolbarToolRow();
				IToolsCollectionOwner owner = toolbar as IToolsCollectionOwner;
				return new ToolAreaInformation(new ToolbarToolRow[] { row });
			}

			internal ToolAreaInformation ToolbarMetrics { get { return this; } }
			internal ToolbarToolRow[] GetToolRows() { return this.rows; }
		}
	}

}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: keeps the manager's open drop-downs so that they can all be closed together.</summary>
	internal class PopupManager
	{
		private readonly ArrayList openPopups = new ArrayList();

		internal void PopupOpened(object popup, object tool)
		{
			if (!this.openPopups.Contains(popup))
				this.openPopups.Add(popup);
		}

		internal void PopupClosed(object popup, object tool)
		{
			this.openPopups.Remove(popup);
		}

		internal void CloseAllPopups()
		{
			this.CloseAllPopups(false);
		}

		/// <summary>Closes the open drop-downs, last opened first.</summary>
		internal void CloseAllPopups(bool delay)
		{
			object[] popups = this.openPopups.ToArray();
			for (int i = popups.Length - 1; i >= 0; i--)
			{
				MenuAgentBase agent = popups[i] as MenuAgentBase;
				if (agent != null && agent.IsOpen)
					agent.CloseDropDown(delay);
				this.openPopups.Remove(popups[i]);
			}
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: identifies a kind of tool; kinds are numbered in the order they are first met.</summary>
	internal sealed class ToolTypeID
	{
		private static readonly Hashtable ids = new Hashtable();
		private readonly Type type;
		private readonly int index;

		private ToolTypeID(Type type, int index) { this.type = type; this.index = index; }

		internal static ToolTypeID FromType(Type type)
		{
			lock (ids)
			{
				ToolTypeID id = (ToolTypeID)ids[type];
				if (id == null)
				{
					id = new ToolTypeID(type, ids.Count);
					ids[type] = id;
				}
				return id;
			}
		}

		internal Type Type { get { return this.type; } }
		internal int Index { get { return this.index; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class SharedProps
	{
		private string caption;
		private ToolDisplayStyle displayStyle = ToolDisplayStyle.Default;
		private int width;
		private ToolAppearances appearancesSmall;
		private ToolAppearances appearancesLarge;

		internal override void ReadSerializedValue(SerializationEntry entry)
		{
			switch (entry.Name)
			{
				case "Caption":
					this.caption = (string)entry.Value;
					break;
				case "DisplayStyle":
					this.displayStyle = (ToolDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ToolDisplayStyle), this.displayStyle);
					break;
				case "Width":
					this.width = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.width);
					break;
			}
		}

		internal override void WriteSerializedValues(SerializationInfo info)
		{
			if (!string.IsNullOrEmpty(this.caption))
				info.AddValue("Caption", this.caption);
			if (this.displayStyle != ToolDisplayStyle.Default)
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "DisplayStyle", this.displayStyle);
			if (this.width != 0)
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Width", this.width);
		}

		internal override void CopyValuesFrom(ToolPropsBase source)
		{
			SharedProps props = source as SharedProps;
			if (props == null)
				return;
			this.caption = props.caption;
			this.displayStyle = props.displayStyle;
			this.width = props.width;
		}

		/// <summary>The text that every instance of the tool shows.</summary>
		public string Caption
		{
			get { return this.caption; }
			set
			{
				if (this.caption == value)
					return;
				this.caption = value;
				this.NotifyPropChange(PropertyIds.Caption);
			}
		}

		/// <summary>Whether the tool shows its image, its text or both.</summary>
		public ToolDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set
			{
				if (this.displayStyle == value)
					return;
				this.displayStyle = value;
				this.NotifyPropChange(PropertyIds.DisplayStyle);
			}
		}

		/// <summary>The width of the tool, where its kind has one.</summary>
		public int Width
		{
			get { return this.width; }
			set
			{
				if (this.width == value)
					return;
				this.width = value;
				this.NotifyPropChange(PropertyIds.Width);
			}
		}

		/// <summary>The appearances used with small images.</summary>
		public ToolAppearances AppearancesSmall
		{
			get
			{
				if (this.appearancesSmall == null)
				{
					this.appearancesSmall = new ToolAppearances(this);
					this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearancesSmall;
			}
		}

		/// <summary>The appearances used with large images.</summary>
		public ToolAppearances AppearancesLarge
		{
			get
			{
				if (this.appearancesLarge == null)
				{
					this.appearancesLarge = new ToolAppearances(this);
					this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearancesLarge;
			}
		}

		/// <summary>A change in the appearances (an image set or changed) is reported as a change of these properties,
		/// and the manager's toolbars are measured and drawn again (an image changes the size of the tools sharing them).</summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source != this.appearancesSmall && propChange.Source != this.appearancesLarge)
				return;
			this.NotifyPropChange(PropertyIds.Appearances, propChange);
			UltraToolbarsManager manager = this.RootTool == null ? null : this.RootTool.ToolbarsManager;
			if (manager != null)
				manager.DirtyAllElements();
		}
	}

	partial class InstanceProps
	{
		private bool isFirstInGroup;

		/// <summary>Whether a separator is drawn before this instance.</summary>
		public bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
			set { this.isFirstInGroup = value; }
		}
	}

}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolsCollectionBase
	{
		/// <summary>The manager of the collection's owner.</summary>
		internal UltraToolbarsManager ToolbarsManager { get { return this.Owner == null ? null : this.Owner.ToolbarsManager; } }

		/// <summary>Adds the tool and tells the owner.</summary>
		public int Add(ToolBase tool)
		{
			int index = this.InternalAdd(tool);
			tool.InternalSetParentCollection(this);
			if (this.Owner != null)
				this.Owner.OnToolAddedToCollection(tool, this);
			return index;
		}

		/// <summary>Adds the tools in order.</summary>
		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				this.Add(tool);
		}

		/// <summary>Adds an instance of the manager's tool with the key and hands it back.</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager == null)
				throw new InvalidOperationException("The tools collection does not belong to a toolbars manager yet.");
			ToolBase instance = manager.Tools[key].Clone(true);
			this.Add(instance);
			return instance;
		}

		/// <summary>Adds instances of the manager's tools with the keys, in order.</summary>
		public void AddToolRange(string[] keys)
		{
			foreach (string key in keys)
				this.AddTool(key);
		}

		/// <summary>Removes the tool and tells the owner.</summary>
		public void Remove(ToolBase tool)
		{
			if (this.Owner != null)
				this.Owner.OnBeforeToolRemovedFromCollection(tool, this);
			this.InternalRemove(tool);
			if (tool.ParentCollection == this)
				tool.InternalSetParentCollection(null);
			if (this.Owner != null)
				this.Owner.OnToolRemovedFromCollection(tool, this);
		}

		public void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		public void Clear()
		{
			for (int i = this.Count - 1; i >= 0; i--)
				this.RemoveAt(i);
		}
	}

	partial class ToolbarsCollection
	{
		internal UltraToolbarsManager ToolbarsManager { get { return this.manager; } }

		/// <summary>Adds the toolbar to the manager.</summary>
		public int Add(UltraToolbar toolbar)
		{
			return this.InternalAdd(toolbar);
		}

		/// <summary>Adds the toolbars in order.</summary>
		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
				this.Add(toolbar);
		}

		public void Remove(UltraToolbar toolbar)
		{
			this.InternalRemove(toolbar);
		}

		public void RemoveAt(int index)
		{
			this.InternalRemove(index);
		}

		public void Clear()
		{
			this.InternalClear();
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolsCollectionBase
	{
		/// <summary>The enabled tool of the collection whose shortcut is the key with the modifiers, or null.</summary>
		internal ToolBase GetToolWithShortcut(int keyCode, Keys modifierKeys)
		{
			Shortcut wanted = (Shortcut)((keyCode & (int)Keys.KeyCode) | (int)modifierKeys);
			foreach (ToolBase tool in this.List)
			{
				SharedProps props = tool.SharedProps;
				if (props.Shortcut != Shortcut.None && props.Shortcut == wanted && props.Enabled)
					return tool;
			}
			return null;
		}
	}

	partial class ToolBase
	{
		/// <summary>A shortcut key acts on the tool as a click does.</summary>
		internal virtual void OnShortcutKeyPressed()
		{
			this.OnToolClick();
		}
	}

	partial class StateButtonTool
	{
		/// <summary>A shortcut key toggles the state, which fires ToolClick.</summary>
		internal override void OnShortcutKeyPressed()
		{
			this.Checked = !this.Checked;
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class UltraToolbarsManager
	{
		/// <summary>The width of the border that a rounded form draws: the system's sizing frame.</summary>
		internal int RoundedFormBorderWidth { get { return SystemInformation.FrameBorderSize.Width; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: holds the drop-downs and close-ups that the menus ask to be done a moment later,
	/// and does the close-ups when the form's message loop is next idle.</summary>
	internal class DropdownCloseupManager : IDisposable
	{
		private UltraToolbarsManager manager;
		private readonly ArrayList pendingCloseups = new ArrayList();
		private readonly ArrayList pendingDropdowns = new ArrayList();
		private bool idleHooked;

		internal DropdownCloseupManager(UltraToolbarsManager manager) { this.manager = manager; }

		internal void AddCloseupRequest(MenuAgentBase agent)
		{
			if (!this.pendingCloseups.Contains(agent))
				this.pendingCloseups.Add(agent);
			this.HookIdle();
		}

		internal void AddDropdownRequest(DropDownRequest request)
		{
			this.pendingDropdowns.Add(request);
		}

		internal bool IsCloseUpPending(MenuAgentBase agent) { return this.pendingCloseups.Contains(agent); }

		internal bool IsDropdownPending(MenuAgentBase agent)
		{
			foreach (DropDownRequest request in this.pendingDropdowns)
				if (request.Agent == agent)
					return true;
			return false;
		}

		internal void CancelPendingCloseup(MenuAgentBase agent) { this.pendingCloseups.Remove(agent); }

		internal void CancelPendingDropdownRequest() { this.pendingDropdowns.Clear(); }

		internal void CancelPendingDropdownRequest(MenuAgentBase agent)
		{
			for (int i = this.pendingDropdowns.Count - 1; i >= 0; i--)
				if (((DropDownRequest)this.pendingDropdowns[i]).Agent == agent)
					this.pendingDropdowns.RemoveAt(i);
		}

		private void HookIdle()
		{
			if (this.idleHooked)
				return;
			this.idleHooked = true;
			Application.Idle += new EventHandler(this.OnIdle);
		}

		private void OnIdle(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(this.OnIdle);
			this.idleHooked = false;
			object[] closeups = this.pendingCloseups.ToArray();
			this.pendingCloseups.Clear();
			foreach (MenuAgentBase agent in closeups)
				if (agent.IsOpen)
					agent.CloseDropDown(false);
		}

		public void Dispose()
		{
			if (this.idleHooked)
				Application.Idle -= new EventHandler(this.OnIdle);
			this.idleHooked = false;
			this.pendingCloseups.Clear();
			this.pendingDropdowns.Clear();
		}
	}
}
