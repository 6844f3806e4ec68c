// Stand-in: further classes of the toolbars component that its partial source uses in method bodies
// but does not hold: the tool kinds, menu items, UI elements, dock rows, wrappers of the customize
// dialog and its sub-dialogs. Written from the callers in the toolbars source: each keeps what it is given. A tool's menu
// item (ToolMenuItem) shows its tool's caption, shortcut and check, is enabled and takes the highlight as its
// tool does, and runs the tool when clicked.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: where a hidden toolbar sits relative to another.</summary>
	public enum RelativeHiddenToolbarLocation { HiddenToolbarIsOnSameRow = 0, HiddenToolbarIsMoreInside, HiddenToolbarIsMoreOutside }

	/// <summary>Stand-in: what a tool drag does.</summary>
	public enum ToolDragAction { Move = 0, Copy, Remove }

	/// <summary>Stand-in: where the quick access toolbar is shown.</summary>

	/// <summary>Stand-in: where an element sits relative to the ribbon.</summary>

	/// <summary>Stand-in: enumerates the tools of a tools collection.</summary>
	public class ToolEnumerator : IEnumerator
	{
		private IEnumerator inner;
		public ToolEnumerator(IEnumerable tools) { this.inner = tools.GetEnumerator(); }
		public ToolBase Current { get { return (ToolBase)this.inner.Current; } }
		object IEnumerator.Current { get { return this.inner.Current; } }
		public bool MoveNext() { return this.inner.MoveNext(); }
		public void Reset() { this.inner.Reset(); }
	}

	/// <summary>Stand-in: one row of toolbars docked in a dock area.</summary>
	internal partial class DockRow
	{
		private UltraToolbarsDockArea dockArea;
		private ArrayList toolbars = new ArrayList();
		internal DockRow(UltraToolbarsDockArea dockArea) { this.dockArea = dockArea; }
		internal UltraToolbarsDockArea DockArea { get { return this.dockArea; } }
		internal ArrayList Toolbars { get { return this.toolbars; } }
	}

	/// <summary>Stand-in: a key tip shown for a key tip provider.</summary>
	internal partial class KeyTip
	{
		private KeyTipManager manager;
		private IKeyTipProvider provider;
		internal KeyTip(KeyTipManager manager, IKeyTipProvider provider) { this.manager = manager; this.provider = provider; }
		internal IKeyTipProvider Provider { get { return this.provider; } }
	}

	/// <summary>Stand-in: the key tip of a ribbon group's dialog box launcher.</summary>
	internal partial class DialogBoxLauncherKeyTipProvider : IKeyTipProvider
	{
		private ButtonTool tool;
		private RibbonGroup group;
		internal DialogBoxLauncherKeyTipProvider(ButtonTool tool, RibbonGroup group) { this.tool = tool; this.group = group; }
		public bool Activate() { return ((IKeyTipProvider)this.tool).Activate(); }
		public bool Equals(IKeyTipProvider provider) { return object.ReferenceEquals(this, provider); }
		public IKeyTipContainer GetContainer() { return this.group as IKeyTipContainer; }
		public ContentAlignment Alignment { get { return ContentAlignment.BottomRight; } }
		public string AutoGeneratePrefix { get { return string.Empty; } }
		public string Caption { get { return ((IKeyTipProvider)this.tool).Caption; } }
		public bool DeactivateParentContainersOnActivate { get { return true; } }
		public bool IsEnabled { get { return ((IKeyTipProvider)this.tool).IsEnabled; } }
		public bool IsVisible { get { return ((IKeyTipProvider)this.tool).IsVisible; } }
		public string KeyTipValue { get { return ((IKeyTipProvider)this.tool).KeyTipValue; } }
		public Point Location { get { return Point.Empty; } }
		public char Mnemonic { get { return '\0'; } }
	}

	/// <summary>Stand-in: a tool definition that a tool provider offers.</summary>
	public partial class ToolDefinition
	{
		private IToolProvider provider;
		private Guid id;
		private string name;
		private string description;
		private bool isDefault;
		public ToolDefinition(IToolProvider provider, Guid id, string name, string description, bool isDefault)
		{
			this.provider = provider; this.id = id; this.name = name; this.description = description; this.isDefault = isDefault;
		}
	}

	/// <summary>Stand-in: a set of state buttons of which one at a time is checked.</summary>
	[Serializable]
	public partial class OptionSet : KeyedSubObjectBase
	{
		private ArrayList tools = new ArrayList();

		public OptionSet(string key) : base(key) { }

		/// <summary>The state buttons in the set.</summary>
		internal ArrayList Tools { get { return this.tools; } }
	}

	/// <summary>Stand-in: a request to drop down a menu later.</summary>
	internal partial class DropDownRequest
	{
		private MenuAgentBase agent;
		private Control owner;
		private Point point;
		private Rectangle exclusionRect;
		private DropDownPosition position;
		internal MenuAgentBase Agent { get { return this.agent; } }
		internal DropDownRequest(MenuAgentBase agent, Control owner, Point point, Rectangle exclusionRect, DropDownPosition position, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction, bool showMiniToolbar)
		{
			this.agent = agent; this.owner = owner; this.point = point; this.exclusionRect = exclusionRect; this.position = position;
		}
	}

	/// <summary>Stand-in: the manager's role for application styling.</summary>
	public partial class UltraToolbarsManagerRole : Infragistics.Win.AppStyling.ComponentRole
	{
		public UltraToolbarsManagerRole(UltraToolbarsManager manager) : base(manager, "UltraToolbarsManager")
		{
			this.PropertiesCacheCount = Enum.GetValues(typeof(StyleUtils.CustomProperty)).Length;
		}

		internal bool GetCachedPropertyValue(int index, out object value)
		{
			return this.GetCachedProperty(index, out value);
		}
	}

	/// <summary>Stand-in: the manager-level settings.</summary>
	[Serializable]
	public partial class ToolbarsManagerSettings : SettingsBase
	{
		public ToolbarsManagerSettings(object owner) : base(owner) { }
	}

	/// <summary>Stand-in: the main menu bar merged into an MDI parent.</summary>
	[Serializable]
	internal partial class MdiParentMainMenuBar : UltraToolbar
	{
		internal MdiParentMainMenuBar(string key) : base(key) { }
	}

	/// <summary>Stand-in: the window that holds a floating toolbar.</summary>
	internal partial class FloatingToolbarWindow : FloatingToolbarWindowBase
	{
	}

	/// <summary>Stand-in: the popup menu control that takes dialog keys.</summary>
	internal partial class PopupMenuControlTrusted : PopupMenuControl
	{
		internal PopupMenuControlTrusted(MenuAgentBase menuAgent) : base(menuAgent) { }
	}

	/// <summary>Stand-in: the agent of the quick access toolbar's customize drop-down.</summary>
	internal abstract partial class QatQuickCustomizeMenuAgent : PopupToolAgentBase
	{
		internal QatQuickCustomizeMenuAgent(PopupToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: a customize dialog entry standing for a tool.</summary>
	internal partial class CustomizeToolSurrogate
	{
		private ToolBase tool;
		internal CustomizeToolSurrogate(ToolBase tool) { this.tool = tool; }
		internal ToolBase Tool { get { return this.tool; } }
		public override string ToString() { return this.tool == null ? string.Empty : this.tool.Key; }
	}

	/// <summary>Stand-in: a category in the customize dialog's list.</summary>
	internal partial class CategoryWrapper
	{
	}

	/// <summary>Stand-in: a tool in the customize dialog's list.</summary>
	internal partial class ToolWrapper
	{
	}

	/// <summary>Stand-in: a toolbar in the customize dialog's list.</summary>
	internal partial class ToolbarListWrapper
	{
		private UltraToolbar toolbar;
		internal ToolbarListWrapper(UltraToolbar toolbar) { this.toolbar = toolbar; }
		internal UltraToolbar Toolbar { get { return this.toolbar; } }
		public override string ToString() { return this.toolbar == null ? string.Empty : this.toolbar.Key; }
	}

	/// <summary>Stand-in: a shortcut offered in the customize dialog.</summary>
	internal partial class ShortcutWrapper : ValueListItem
	{
		private Shortcut shortcut;
		internal ShortcutWrapper(Shortcut shortcut) : base(shortcut, shortcut.ToString()) { this.shortcut = shortcut; }
		internal Shortcut Shortcut { get { return this.shortcut; } }
	}

	/// <summary>Stand-in: a dialog of the customize dialog.</summary>
	internal partial class CustomizeDialogKeyboard : Form
	{
		internal CustomizeDialogKeyboard(UltraToolbarsManager manager, bool designMode) { }
	}

	/// <summary>Stand-in: a dialog of the customize dialog.</summary>
	internal partial class CustomizeDialogLoadSave : Form
	{
		internal CustomizeDialogLoadSave(UltraToolbarsManager manager) { }
	}

	/// <summary>Stand-in: a dialog of the customize dialog.</summary>
	internal partial class CustomizeDialogNewTool : Form
	{
		internal CustomizeDialogNewTool(UltraToolbarsManager manager, CustomizeDialog.CustomizerDialogCustomizer customizer, string category) { }
	}

	/// <summary>Stand-in: a dialog of the customize dialog.</summary>
	internal partial class CustomizeDialogRearrangeCommands : Form
	{
		internal CustomizeDialogRearrangeCommands(UltraToolbarsManager manager, CustomizeDialog dialog) { }
	}

	/// <summary>Stand-in: a dialog of the customize dialog.</summary>
	internal partial class CustomizeDialogRenameToolbar : Form
	{
		internal CustomizeDialogRenameToolbar(UltraToolbarsManager manager, object toolbar) { }
	}

	/// <summary>Stand-in: the dialog showing a tool's description.</summary>
	internal partial class DescriptionToolTipDialog : Form
	{
		internal DescriptionToolTipDialog(string text, object description) { this.Text = text; }
	}

	/// <summary>Stand-in: the design-time dialog that imports a form's main menu.</summary>
	internal partial class ImportMainMenuDialog : Form
	{
		internal ImportMainMenuDialog(UltraToolbarsManager manager) { }
	}

	/// <summary>Stand-in: the design-time dialog that imports toolbar controls.</summary>
	internal partial class ImportToolbarControlsDialog : Form
	{
		internal ImportToolbarControlsDialog(UltraToolbarsManager manager) { }
	}

	/// <summary>Stand-in: the dialog that asks which container to dock within.</summary>
	internal partial class ResolveDockWithinContainerDialog : Form
	{
		internal ResolveDockWithinContainerDialog(UltraToolbarsManager manager) { }
	}

	/// <summary>Stand-in: a text box tool.</summary>
	[Serializable]
	public partial class TextBoxTool : TextEditorToolBase
	{
		public TextBoxTool(string key) : base(key) { }
		protected TextBoxTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: a label tool.</summary>
	[Serializable]
	public partial class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
		protected LabelTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: a font list tool.</summary>
	[Serializable]
	public partial class FontListTool : ComboBoxTool
	{
		private FontListMruItems mruItems = new FontListMruItems();

		public FontListTool(string key) : base(key) { }
		protected FontListTool(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>The recently used font names that the tool lists first.</summary>
		internal FontListMruItems MruItems { get { return this.mruItems; } }

		/// <summary>The recently used font names of a font list tool.</summary>
		internal class FontListMruItems
		{
			private string[] all = new string[0];

			/// <summary>All the names, most recent first.</summary>
			internal string[] All { get { return this.all; } set { this.all = value ?? new string[0]; } }
		}
	}

	/// <summary>Stand-in: the list of the MDI child windows.</summary>
	[Serializable]
	public partial class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool(string key) : base(key) { }
		protected MdiWindowListTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: a task pane tool.</summary>
	[Serializable]
	public partial class TaskPaneTool : ToolBase
	{
		public TaskPaneTool(string key) : base(key) { }
		protected TaskPaneTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: the caption label of a task pane toolbar.</summary>
	[Serializable]
	internal partial class TaskPaneToolbarLabelTool : LabelTool
	{
		internal TaskPaneToolbarLabelTool(string key) : base(key) { }
	}

	/// <summary>Stand-in: the menu of a task pane toolbar.</summary>
	[Serializable]
	internal partial class TaskPaneToolbarMenuTool : PopupMenuTool
	{
		internal TaskPaneToolbarMenuTool(string key) : base(key) { }
	}

	/// <summary>Stand-in: the tool that stands for an MDI child's merged tools.</summary>
	[Serializable]
	internal partial class MdiMergePlaceholderTool : ToolBase
	{
		internal MdiMergePlaceholderTool(string key) : base(key) { }
	}

	/// <summary>Stand-in: the quick customize drop-down of the quick access toolbar.</summary>
	[Serializable]
	internal partial class QatQuickCustomizeTool : QuickCustomizeToolBase
	{
		private QuickAccessToolbar toolbar;
		internal QatQuickCustomizeTool(QuickAccessToolbar toolbar) : base(string.Empty) { this.toolbar = toolbar; }
	}

	/// <summary>Stand-in: a menu item that shows a tool.</summary>
	internal partial class ToolMenuItem : MenuItemBase
	{
		private ToolBase tool;
		internal ToolMenuItem(ToolBase tool) { this.tool = tool; }
		internal ToolBase Tool { get { return this.tool; } }

		/// <summary>The item takes the highlight when its tool can take the focus.</summary>
		protected internal override bool CanActivate { get { return this.tool.CanActivate; } }
		protected internal override bool CanDisplayToolTip { get { return this.tool.ShouldDisplayToolTip; } }
		protected internal override bool Enabled { get { return this.tool.EnabledResolved; } }
		/// <summary>The tool's caption (its key when it has none).</summary>
		protected internal override string Text { get { return string.IsNullOrEmpty( this.tool.CaptionResolved ) ? this.tool.Key : this.tool.CaptionResolved; } }
		protected internal override string ShortcutText { get { return this.tool.SharedProps.Shortcut == Shortcut.None ? null : this.tool.SharedProps.ShortcutString; } }
		/// <summary>A state button's item shows its check.</summary>
		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				StateButtonTool stateTool = ToolRunner.RootOf( this.tool ) as StateButtonTool;
				return null != stateTool && stateTool.Checked;
			}
		}
		/// <summary>Another item of the same tool is the same item.</summary>
		internal override bool IsSameMenuItem( MenuItemBase menuItem )
		{
			ToolMenuItem other = menuItem as ToolMenuItem;
			return null != other && other.tool == this.tool;
		}
		/// <summary>A click runs the tool as a click on it on a toolbar does.</summary>
		protected internal override void OnClick() { ToolRunner.Click( this.tool ); }
		protected internal override void DisplayToolTip()
		{
			UltraToolbarsManager manager = this.tool.ToolbarsManager;
			if ( null != manager )
				manager.DisplayToolTip( this.tool );
		}
	}

	/// <summary>Stand-in: a menu item that shows a task pane tool.</summary>
	internal partial class TaskPaneToolMenuItem : ToolMenuItem
	{
		internal TaskPaneToolMenuItem(ToolBase tool) : base(tool) { }
	}

	/// <summary>Stand-in: the Customize item of the toolbar list menu.</summary>
	internal partial class CustomizeMenuItem : SpecialCommandMenuItemBase
	{
		internal CustomizeMenuItem(bool isFirstInGroup) : base(isFirstInGroup) { }
	}

	/// <summary>Stand-in: the Lock Toolbars item of the toolbar list menu.</summary>
	internal partial class LockToolbarsMenuItem : SpecialCommandMenuItemBase
	{
		internal LockToolbarsMenuItem(bool isFirstInGroup) : base(isFirstInGroup) { }
	}

	/// <summary>Stand-in: an item of the toolbar list menu that shows or hides a toolbar.</summary>
	internal partial class ToolbarListMenuItem : SpecialCommandMenuItemBase
	{
		private UltraToolbar toolbar;
		internal ToolbarListMenuItem(UltraToolbar toolbar, bool isFirstInGroup) : base(isFirstInGroup) { this.toolbar = toolbar; }
		internal UltraToolbar Toolbar { get { return this.toolbar; } }
	}

	/// <summary>Stand-in: a filter item of a gallery drop-down's filter menu.</summary>
	internal partial class GalleryToolFilterMenuItem : MenuItemBase
	{
		private GalleryToolItemGroupFilter filter;
		internal GalleryToolFilterMenuItem(GalleryToolItemGroupFilter filter) { this.filter = filter; }
		internal GalleryToolItemGroupFilter Filter { get { return this.filter; } }
	}

	/// <summary>Stand-in: the item an empty application menu shows.</summary>
	internal partial class EmptyMenuItem : MenuItemBase
	{
		private ApplicationMenu menu;
		internal EmptyMenuItem(ApplicationMenu menu) { this.menu = menu; }
	}

	/// <summary>Stand-in: a group of ribbon buttons laid out together.</summary>
	internal partial class ButtonGroupLayoutItem : RibbonContainerLayoutItem
	{
		internal ButtonGroupLayoutItem() : base(Orientation.Horizontal) { }
	}

	/// <summary>Stand-in: the designer's New Group placeholder in a ribbon tab.</summary>
	internal partial class NewRibbonGroupLayoutItem : RibbonLayoutItemBase
	{
	}

	/// <summary>Stand-in: a separator between ribbon tools.</summary>
	internal partial class RibbonToolSeparatorLayoutItem : RibbonLayoutItemBase
	{
	}

	/// <summary>Stand-in: the element of a toolbar.</summary>
	public partial class ToolbarUIElement : UIElement
	{
		private UltraToolbarBase toolbar;
		private Control dockArea;
		public ToolbarUIElement(UIElement parent, UltraToolbarBase toolbar, Control dockArea) : base(parent) { this.toolbar = toolbar; this.dockArea = dockArea; }
		internal UltraToolbarBase ToolbarInternal { get { return this.toolbar; } }
		internal void InitializeElement(UltraToolbarBase toolbar) { this.toolbar = toolbar; }
	}

	/// <summary>Stand-in: the element of a task pane toolbar.</summary>
	public partial class TaskPaneToolbarUIElement : ToolbarUIElement
	{
		public TaskPaneToolbarUIElement(UIElement parent, UltraTaskPaneToolbar toolbar, Control dockArea) : base(parent, toolbar, dockArea) { }
		internal UltraTaskPaneToolbar Toolbar { get { return (UltraTaskPaneToolbar)this.ToolbarInternal; } }
	}

	/// <summary>Stand-in: the element of a ribbon tab item.</summary>
	public partial class RibbonTabItemUIElement : UIElement
	{
		private RibbonTab tab;
		public RibbonTabItemUIElement(UIElement parent, RibbonTab tab) : base(parent) { this.tab = tab; }
		public RibbonTab Tab { get { return this.tab; } }
	}

	/// <summary>Stand-in: the element of a tool that holds a control.</summary>
	public partial class ControlContainerToolUIElement : UIElement
	{
		private ToolBase tool;
		private Control control;
		public ControlContainerToolUIElement(UIElement parent, ToolBase tool, Control control) : base(parent) { this.tool = tool; this.control = control; }
		public ToolBase Tool { get { return this.tool; } }

		/// <summary>Stand-in: the image part of a container tool's element.</summary>
		public partial class ToolImageUIElement : UIElement
		{
			public ToolImageUIElement(UIElement parent) : base(parent) { }
		}
	}

	/// <summary>Stand-in: the element of a button tool.</summary>
	public partial class ButtonToolUIElement : UIElement
	{
		public ButtonToolUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the element of a popup tool.</summary>
	public partial class PopupToolUIElement : UIElement
	{
		public PopupToolUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the element of a quick customize tool.</summary>
	public partial class QuickCustomizeToolUIElement : UIElement
	{
		public QuickCustomizeToolUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the edit area of an editor tool.</summary>
	public partial class ToolEditorAreaUIElement : UIElement
	{
		public ToolEditorAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a tool separator.</summary>
	public partial class ToolSeparatorUIElement : UIElement
	{
		public ToolSeparatorUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a toolbar's grab handle.</summary>
	public partial class GrabHandleUIElement : UIElement
	{
		public GrabHandleUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the caption area of a floating toolbar.</summary>
	public partial class FloatingToolbarCaptionAreaUIElement : UIElement
	{
		public FloatingToolbarCaptionAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the item area of a popup menu.</summary>
	public partial class PopupMenuItemAreaUIElement : UIElement
	{
		private MenuAgentBase agent;
		internal PopupMenuItemAreaUIElement(UIElement parent, MenuAgentBase agent) : base(parent) { this.agent = agent; }
	}

	/// <summary>Stand-in: a separator in a popup menu.</summary>
	public partial class PopupMenuSeparatorItemUIElement : UIElement
	{
		public PopupMenuSeparatorItemUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a scroll item in a popup menu.</summary>
	public partial class PopupMenuScrollItemUIElement : UIElement
	{
		public PopupMenuScrollItemUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the chevron item of a popup menu.</summary>
	public partial class PopupMenuChevronItemUIElement : UIElement
	{
		public PopupMenuChevronItemUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the caption area of a ribbon group.</summary>
	public partial class RibbonGroupCaptionAreaUIElement : UIElement
	{
		public RibbonGroupCaptionAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the group area of a ribbon tab.</summary>
	public partial class RibbonGroupAreaUIElement : UIElement
	{
		public RibbonGroupAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a group of ribbon buttons.</summary>
	public partial class RibbonButtonGroupUIElement : UIElement
	{
		private object layoutItem;
		public RibbonButtonGroupUIElement(UIElement parent, object layoutItem) : base(parent) { this.layoutItem = layoutItem; }
	}

	/// <summary>Stand-in: a separator between ribbon tools.</summary>
	public partial class RibbonToolSeparatorUIElement : UIElement
	{
		public RibbonToolSeparatorUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the top area of the quick access toolbar.</summary>
	public partial class QatTopAreaUIElement : UIElement
	{
		public QatTopAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the group area of a gallery drop-down.</summary>
	public partial class PopupGalleryGroupAreaUIElement : UIElement
	{
		public PopupGalleryGroupAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a group of a gallery drop-down.</summary>
	public partial class PopupGalleryGroupUIElement : UIElement
	{
		public PopupGalleryGroupUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a button of a gallery preview.</summary>
	public partial class GalleryPreviewButtonUIElement : UIElement
	{
		public GalleryPreviewButtonUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the drop-down button of a gallery preview.</summary>
	public partial class GalleryPreviewDropDownButtonUIElement : GalleryPreviewButtonUIElement
	{
		public GalleryPreviewDropDownButtonUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the navigation button area of a task pane toolbar.</summary>
	public partial class NavigationButtonAreaUIElement : UIElement
	{
		public NavigationButtonAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a separator between task pane navigation tools.</summary>
	public partial class NavigationToolSeparatorUIElement : UIElement
	{
		public NavigationToolSeparatorUIElement(UIElement parent) : base(parent) { }
	}
}

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>Stand-in: the designer's New Tool placeholder.</summary>
	[Serializable]
	internal partial class NewToolPlaceHolderTool : ToolBase
	{
		internal NewToolPlaceHolderTool(string key) : base(key) { }
	}

	/// <summary>Stand-in: the customizer used by the quick customize menu.</summary>
	internal partial class QuickToolCustomizer : DesignTimeToolbarCustomizerBase
	{
	}

	/// <summary>Stand-in: helpers of the customize dialog's lists.</summary>
	internal static partial class DesignerUtilities
	{
	}

	/// <summary>Stand-in: a designer button of a dock area.</summary>
	public partial class NewToolbarButtonUIElement : ImageAndTextButtonExUIElement
	{
		public NewToolbarButtonUIElement(UltraToolbarsDockAreaUIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a designer button of a dock area.</summary>
	public partial class ShowRibbonButtonUIElement : ImageAndTextButtonExUIElement
	{
		public ShowRibbonButtonUIElement(UltraToolbarsDockAreaUIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a designer button of a dock area.</summary>
	public partial class Office2007UICompatibilityButtonUIElement : ImageAndTextButtonExUIElement
	{
		public Office2007UICompatibilityButtonUIElement(UltraToolbarsDockAreaUIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a designer button of a dock area.</summary>
	public partial class DesignMiniToolbarButtonUIElement : ImageAndTextButtonExUIElement
	{
		public DesignMiniToolbarButtonUIElement(UltraToolbarsDockAreaUIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the designer's New Group button in a ribbon tab.</summary>
	public partial class NewRibbonGroupButtonUIElement : ImageAndTextButtonExUIElement
	{
		private object owner;
		public NewRibbonGroupButtonUIElement(UIElement parent, object owner) : base(parent) { this.owner = owner; }
	}
}
