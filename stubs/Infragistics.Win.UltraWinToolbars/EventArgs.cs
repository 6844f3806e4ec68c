// Stand-in: the event argument classes of the toolbars component that its partial source raises
// but does not hold. Each keeps what its raiser hands it; the handler delegates are in Delegates.cs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: what changed in a toolbar.</summary>
	public enum ToolbarChangeType { StartDrag, EndDrag, Docked, Undocked, Opened, Closed }

	/// <summary>Stand-in: what changed in the quick access toolbar.</summary>
	public enum QuickAccessToolbarChangeType { Location, ToolAdded, ToolRemoved }

	/// <summary>Stand-in: data for events about one tool.</summary>
	public partial class ToolEventArgs : EventArgs
	{
		private ToolBase tool;
		public ToolEventArgs(ToolBase tool) { this.tool = tool; }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the ToolClick event.</summary>
	public partial class ToolClickEventArgs : ToolEventArgs
	{
		private ListToolItem listToolItem;
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool) { this.listToolItem = listToolItem; }
		public ListToolItem ListToolItem { get { return this.listToolItem; } }
	}

	/// <summary>Stand-in: data for cancelable events about one tool.</summary>
	public partial class CancelableToolEventArgs : CancelEventArgs
	{
		private ToolBase tool;
		public CancelableToolEventArgs(ToolBase tool) { this.tool = tool; }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the BeforeShortcutKeyProcessed event.</summary>
	public partial class BeforeShortcutKeyProcessedEventArgs : CancelableToolEventArgs
	{
		public BeforeShortcutKeyProcessedEventArgs(ToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: data for the BeforeToolEnterEditMode event.</summary>
	public partial class BeforeToolEnterEditModeEventArgs : CancelableToolEventArgs
	{
		public BeforeToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: data for the BeforeToolExitEditMode event.</summary>
	public partial class BeforeToolExitEditModeEventArgs : CancelableToolEventArgs
	{
		private bool forceExit;
		private bool cancellingEditOperation;
		public BeforeToolExitEditModeEventArgs(ToolBase tool, bool forceExit, bool cancellingEditOperation) : base(tool)
		{
			this.forceExit = forceExit;
			this.cancellingEditOperation = cancellingEditOperation;
		}
		public bool ForceExit { get { return this.forceExit; } }
		public bool CancellingEditOperation { get { return this.cancellingEditOperation; } }
	}

	/// <summary>Stand-in: data for the AfterToolEnterEditMode event.</summary>
	public partial class AfterToolEnterEditModeEventArgs : ToolEventArgs
	{
		public AfterToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: data for the AfterToolExitEditMode event.</summary>
	public partial class AfterToolExitEditModeEventArgs : ToolEventArgs
	{
		public AfterToolExitEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: data for the ToolEditError event.</summary>
	public partial class ToolEditErrorEventArgs : ToolEventArgs
	{
		private bool forceExit;
		private Exception exception;
		private string errorText;
		private bool cancellingEditOperation;
		private bool restoreOriginalValue;
		private bool stayInEditMode;
		private bool showErrorMessage = true;
		public ToolEditErrorEventArgs(ToolBase tool, bool forceExit, Exception exception, string errorText, bool cancellingEditOperation) : base(tool)
		{
			this.forceExit = forceExit;
			this.exception = exception;
			this.errorText = errorText;
			this.cancellingEditOperation = cancellingEditOperation;
			this.stayInEditMode = !forceExit;
		}
		public bool ForceExit { get { return this.forceExit; } }
		public Exception Exception { get { return this.exception; } }
		public string ErrorText { get { return this.errorText; } set { this.errorText = value; } }
		public bool CancellingEditOperation { get { return this.cancellingEditOperation; } }
		public bool RestoreOriginalValue { get { return this.restoreOriginalValue; } set { this.restoreOriginalValue = value; } }
		public bool StayInEditMode { get { return this.stayInEditMode; } set { this.stayInEditMode = value; } }
		public bool ShowErrorMessage { get { return this.showErrorMessage; } set { this.showErrorMessage = value; } }
	}

	/// <summary>Stand-in: data for the ToolKeyDown and ToolKeyUp events.</summary>
	public partial class ToolKeyEventArgs : KeyEventArgs
	{
		private ToolBase tool;
		public ToolKeyEventArgs(ToolBase tool, Keys keyData) : base(keyData) { this.tool = tool; }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the ToolKeyPress event.</summary>
	public partial class ToolKeyPressEventArgs : KeyPressEventArgs
	{
		private ToolBase tool;
		public ToolKeyPressEventArgs(ToolBase tool, char keyChar) : base(keyChar) { this.tool = tool; }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the dropdown and closeup events of a popup tool.</summary>
	public partial class ToolDropdownEventArgs : ToolEventArgs
	{
		private Control sourceControl;
		public ToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool) { this.sourceControl = sourceControl; }
		public Control SourceControl { get { return this.sourceControl; } }
	}

	/// <summary>Stand-in: data for the BeforeToolDropdown event.</summary>
	public partial class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		private Control sourceControl;
		public BeforeToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool) { this.sourceControl = sourceControl; }
		public Control SourceControl { get { return this.sourceControl; } }
	}

	/// <summary>Stand-in: data for the AfterToolDrag event.</summary>
	public partial class AfterToolDragEventArgs : ToolEventArgs
	{
		private object dragAction;
		public AfterToolDragEventArgs(ToolBase tool, object dragAction) : base(tool) { this.dragAction = dragAction; }
		public object DragAction { get { return this.dragAction; } }
	}

	/// <summary>Stand-in: data for events about one toolbar.</summary>
	public partial class ToolbarEventArgs : EventArgs
	{
		private UltraToolbar toolbar;
		public ToolbarEventArgs(UltraToolbar toolbar) { this.toolbar = toolbar; }
		public UltraToolbar Toolbar { get { return this.toolbar; } }
	}

	/// <summary>Stand-in: data for cancelable events about one toolbar.</summary>
	public partial class CancelableToolbarEventArgs : CancelEventArgs
	{
		private UltraToolbar toolbar;
		public CancelableToolbarEventArgs(UltraToolbar toolbar) { this.toolbar = toolbar; }
		public UltraToolbar Toolbar { get { return this.toolbar; } }
	}

	/// <summary>Stand-in: data for the ToolbarModified event.</summary>
	public partial class ToolbarModifiedEventArgs : ToolbarEventArgs
	{
		private ToolbarChangeType changeType;
		public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType changeType) : base(toolbar) { this.changeType = changeType; }
		public ToolbarChangeType ChangeType { get { return this.changeType; } }
	}

	/// <summary>Stand-in: data for the BeforeToolbarListDropdown event.</summary>
	public partial class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
		private Point screenPoint;
		private ToolBase tool;
		private bool showCustomizeMenuItem = true;
		private bool showLockToolbarsMenuItem = true;
		private bool showToolbarMenuItems = true;
		private bool showQuickAccessToolbarAddRemoveMenuItem = true;
		private bool showMinimizeRibbonMenuItem = true;
		private bool showQuickAccessToolbarPositionMenuItem = true;
		public BeforeToolbarListDropdownEventArgs(Point screenPoint, ToolBase tool) { this.screenPoint = screenPoint; this.tool = tool; }
		public Point ScreenPoint { get { return this.screenPoint; } }
		public ToolBase Tool { get { return this.tool; } }
		public bool ShowCustomizeMenuItem { get { return this.showCustomizeMenuItem; } set { this.showCustomizeMenuItem = value; } }
		public bool ShowLockToolbarsMenuItem { get { return this.showLockToolbarsMenuItem; } set { this.showLockToolbarsMenuItem = value; } }
		public bool ShowToolbarMenuItems { get { return this.showToolbarMenuItems; } set { this.showToolbarMenuItems = value; } }
		public bool ShowQuickAccessToolbarAddRemoveMenuItem { get { return this.showQuickAccessToolbarAddRemoveMenuItem; } set { this.showQuickAccessToolbarAddRemoveMenuItem = value; } }
		public bool ShowMinimizeRibbonMenuItem { get { return this.showMinimizeRibbonMenuItem; } set { this.showMinimizeRibbonMenuItem = value; } }
		public bool ShowQuickAccessToolbarPositionMenuItem { get { return this.showQuickAccessToolbarPositionMenuItem; } set { this.showQuickAccessToolbarPositionMenuItem = value; } }
	}

	/// <summary>Stand-in: data for the BeforeCustomizeDialogDisplayed event.</summary>
	public partial class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs
	{
		private CustomizeDialog dialog;
		public BeforeDisplayCustomizeDialogEventArgs(CustomizeDialog dialog) { this.dialog = dialog; }
		public CustomizeDialog Dialog { get { return this.dialog; } }
	}

	/// <summary>Stand-in: data for the TearawayToolbarCreated event.</summary>
	public partial class TearawayToolbarCreatedEventArgs : EventArgs
	{
		private UltraToolbar toolbar;
		private bool destroyOnClose;
		public TearawayToolbarCreatedEventArgs(UltraToolbar toolbar, bool destroyOnClose) { this.toolbar = toolbar; this.destroyOnClose = destroyOnClose; }
		public UltraToolbar Toolbar { get { return this.toolbar; } }
		public bool DestroyOnClose { get { return this.destroyOnClose; } set { this.destroyOnClose = value; } }
	}

	/// <summary>Stand-in: data for events about one ribbon tab.</summary>
	public partial class RibbonTabEventArgs : EventArgs
	{
		private RibbonTab tab;
		public RibbonTabEventArgs(RibbonTab tab) { this.tab = tab; }
		public RibbonTab Tab { get { return this.tab; } }
	}

	/// <summary>Stand-in: data for cancelable events about one ribbon tab.</summary>
	public partial class CancelableRibbonTabEventArgs : CancelEventArgs
	{
		private RibbonTab tab;
		public CancelableRibbonTabEventArgs(RibbonTab tab) { this.tab = tab; }
		public RibbonTab Tab { get { return this.tab; } }
	}

	/// <summary>Stand-in: data for the BeforeRibbonTabSelected event.</summary>
	public partial class BeforeRibbonTabSelectedEventArgs : CancelableRibbonTabEventArgs
	{
		public BeforeRibbonTabSelectedEventArgs(RibbonTab tab) : base(tab) { }
	}

	/// <summary>Stand-in: data for the BeforeRibbonTabDropDown event.</summary>
	public partial class BeforeRibbonTabDropDownEventArgs : CancelableRibbonTabEventArgs
	{
		public BeforeRibbonTabDropDownEventArgs(RibbonTab tab) : base(tab) { }
	}

	/// <summary>Stand-in: data for events about one ribbon group.</summary>
	public partial class RibbonGroupEventArgs : EventArgs
	{
		private RibbonGroup group;
		public RibbonGroupEventArgs(RibbonGroup group) { this.group = group; }
		public RibbonGroup Group { get { return this.group; } }
	}

	/// <summary>Stand-in: data for cancelable events about one ribbon group.</summary>
	public partial class CancelableRibbonGroupEventArgs : CancelEventArgs
	{
		private RibbonGroup group;
		public CancelableRibbonGroupEventArgs(RibbonGroup group) { this.group = group; }
		public RibbonGroup Group { get { return this.group; } }
	}

	/// <summary>Stand-in: data for the BeforeRibbonGroupDropDown event.</summary>
	public partial class BeforeRibbonGroupDropDownEventArgs : CancelableRibbonGroupEventArgs
	{
		public BeforeRibbonGroupDropDownEventArgs(RibbonGroup group) : base(group) { }
	}

	/// <summary>Stand-in: data for the QuickAccessToolbarModified event.</summary>
	public partial class QuickAccessToolbarModifiedEventArgs : EventArgs
	{
		private QuickAccessToolbarChangeType changeType;
		private ToolBase tool;
		public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType changeType) : this(changeType, null) { }
		public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType changeType, ToolBase tool) { this.changeType = changeType; this.tool = tool; }
		public QuickAccessToolbarChangeType ChangeType { get { return this.changeType; } }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the gallery tool's filter change.</summary>
	public partial class GalleryToolFilterChangeEventArgs : ToolEventArgs
	{
		private GalleryToolItemGroupFilter newFilter;
		public GalleryToolFilterChangeEventArgs(PopupGalleryTool tool, GalleryToolItemGroupFilter newFilter) : base(tool) { this.newFilter = newFilter; }
		public PopupGalleryTool GalleryTool { get { return (PopupGalleryTool)this.Tool; } }
		public GalleryToolItemGroupFilter NewFilter { get { return this.newFilter; } }
	}

	/// <summary>Stand-in: data for events about one gallery item.</summary>
	public partial class GalleryToolItemEventArgs : ToolEventArgs
	{
		private GalleryToolItemGroup group;
		private GalleryToolItem item;
		private object itemLocation;
		public GalleryToolItemEventArgs(PopupGalleryTool tool, GalleryToolItemGroup group, GalleryToolItem item, object itemLocation) : base(tool)
		{
			this.group = group; this.item = item; this.itemLocation = itemLocation;
		}
		public PopupGalleryTool GalleryTool { get { return (PopupGalleryTool)this.Tool; } }
		public GalleryToolItemGroup Group { get { return this.group; } }
		public GalleryToolItem Item { get { return this.item; } }
		public object ItemLocation { get { return this.itemLocation; } }
	}

	/// <summary>Stand-in: data for the BeforeMiniToolbarShown event.</summary>
	public partial class BeforeMiniToolbarShownEventArgs : CancelableToolEventArgs
	{
		private Control sourceControl;
		public BeforeMiniToolbarShownEventArgs(ToolBase tool, Control sourceControl) : base(tool) { this.sourceControl = sourceControl; }
		public Control SourceControl { get { return this.sourceControl; } }
	}

	/// <summary>Stand-in: data for the AfterMiniToolbarShown event.</summary>
	public partial class AfterMiniToolbarShownEventArgs : EventArgs
	{
	}

	/// <summary>Stand-in: data for the AfterMiniToolbarHidden event.</summary>
	public partial class AfterMiniToolbarHiddenEventArgs : EventArgs
	{
	}

	/// <summary>Stand-in: data for the task pane toolbar events.</summary>
	public partial class TaskPaneToolbarEventArgs : EventArgs
	{
		private UltraTaskPaneToolbar toolbar;
		public TaskPaneToolbarEventArgs(UltraTaskPaneToolbar toolbar) { this.toolbar = toolbar; }
		public UltraTaskPaneToolbar Toolbar { get { return this.toolbar; } }
	}

	/// <summary>Stand-in: data for the BeforeTaskPaneToolSelected event.</summary>
	public partial class BeforeTaskPaneToolSelectedEventArgs : CancelEventArgs
	{
		private UltraTaskPaneToolbar toolbar;
		private ToolBase tool;
		public BeforeTaskPaneToolSelectedEventArgs(UltraTaskPaneToolbar toolbar, ToolBase tool) { this.toolbar = toolbar; this.tool = tool; }
		public UltraTaskPaneToolbar Toolbar { get { return this.toolbar; } }
		public ToolBase Tool { get { return this.tool; } }
	}

	/// <summary>Stand-in: data for the TaskPaneToolResize event.</summary>
	public partial class TaskPaneToolResizeEventArgs : ToolEventArgs
	{
		public TaskPaneToolResizeEventArgs(ToolBase tool) : base(tool) { }
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);
	public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
	public delegate void ToolEditErrorEventHandler(object sender, ToolEditErrorEventArgs e);
	public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);
	public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);
	public delegate void TearawayToolbarCreatedEventHandler(object sender, TearawayToolbarCreatedEventArgs e);
	public delegate void RibbonTabEventHandler(object sender, RibbonTabEventArgs e);
	public delegate void RibbonGroupEventHandler(object sender, RibbonGroupEventArgs e);
	public delegate void QuickAccessToolbarModifiedEventHandler(object sender, QuickAccessToolbarModifiedEventArgs e);
	public delegate void TaskPaneToolbarEventHandler(object sender, TaskPaneToolbarEventArgs e);
	public delegate void TaskPaneToolResizeEventHandler(object sender, TaskPaneToolResizeEventArgs e);
}

namespace Infragistics.Win.Pager
{
	/// <summary>Stand-in: data for the pager's resize event.</summary>
	public partial class PagerControlResizeEventArgs : System.EventArgs
	{
	}
}
