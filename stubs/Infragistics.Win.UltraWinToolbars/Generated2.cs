// Stand-in: members of the toolbars component's classes that its partial source calls but no file
// declares, generated from the callers (the type each caller hands or expects). Properties keep the
// value they are given. The methods left here are STILL INERT (they do nothing and return the default
// of their type): they lie on paths the program does not take at run time -- the ribbon, galleries,
// application menu, quick access toolbar, task panes, MDI merging, floating toolbars, run-time
// customizing (tool dragging/resizing, the customize dialog), key tips, tool edit mode, keyboard
// navigation within toolbars, designer support. The members on the program's paths (toolbar layout,
// drawing and clicks, popup drop-downs, shortcut keys, layout loading) have real behaviour in
// ToolbarElements.cs, DockArea.cs, Tools.cs, ManagerCompletions.cs and the other stand-in files.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Pager
{
	partial class PagerScrollButtonUIElement
	{
		/// <summary>Which way the button scrolls (the core scroll button's direction, set by Initialize).</summary>
		internal ScrollButton ScrollButtonType { get { return this.ScrollButton; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ApplicationMenuFooterToolbarSettings
	{
		internal System.Drawing.Size ImageAreaSize { get; set; }
		internal Infragistics.Win.Margins ImagePadding { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SelectionDisplayStyle SelectionDisplayStyle { get; set; }
		internal bool ShouldSerializeImageAreaSize() { return default; }
		internal bool ShouldSerializeImagePadding() { return default; }
		internal bool ShouldSerializeSelectionDisplayStyle() { return default; }
		internal bool ShouldSerializeTextPlacement() { return default; }
		internal Infragistics.Win.UltraWinToolbars.TextPlacement TextPlacement { get; set; }
	}

	partial class ApplicationMenuFooterToolbarSettingsResolved
	{
		internal bool IsSideStripVisibleResolved { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupStyle PopupStyleResolved { get; set; }
		internal int SideStripImagePaddingResolved { get; set; }
		internal string SideStripTextResolved { get; set; }
		internal int SideStripWidthResolved { get; set; }
	}

	partial class ContextualTabGroupCaptionUIElement
	{
		internal object TabGroup { get; set; }
	}

	partial class ContextualTabsCollection
	{
		internal void Add(Infragistics.Win.UltraWinToolbars.RibbonTab a0) {  }
		internal void Remove(Infragistics.Win.UltraWinToolbars.RibbonTab a0) {  }
	}

	partial class ControlContainerTool
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDisplayed { get; set; }
	}

	partial class MenuItemBase
	{
		internal bool Disposed { get; set; }
	}

	partial class MiniToolbar
	{
		internal bool Inherited { get; set; }
	}

	partial class PopupMenuMetrics
	{
		internal int EditorLabelPadding { get; set; }
		internal int MenuBorderThickness { get; set; }
		internal int MoreItemsChevronHeight { get; set; }
		internal int TearawayStripHeight { get; set; }
	}

	partial class QuickCustomizeAgentBase
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea BumpedToolsDockArea { get; set; }
	}

	partial class RibbonTabPageLayoutItem
	{
		internal void CalculateItemPositions() {  }
		internal void InvalidateLayout() {  }
	}

	partial class SystemMenuTool
	{
		internal System.Drawing.Size CalculateLogicalSizeOfToolInstanceHelper() { return default; }
	}

	partial class ToolsCollectionBase
	{
		internal void DisconnectMergedTools() {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetNextTool(Infragistics.Win.UltraWinToolbars.ToolBase a0, bool a1, bool a2, bool a3, bool a4) { return default; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetPreviousTool(Infragistics.Win.UltraWinToolbars.ToolBase a0, bool a1, bool a2, bool a3, bool a4) { return default; }
		internal void MergeMdiChildTools(Infragistics.Win.UltraWinToolbars.ToolsCollectionBase a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NewToolPlaceHolder { get; set; }
		internal void ResetCustomizations() {  }
		internal void VerifyUncustomizedToolsCached(bool a0) {  }
	}

	partial class UltraTaskPaneToolbar
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar HeaderToolbar { get; set; }
		internal bool ShowInsertNewToolMessage { get; set; }
	}

	partial class UltraToolbar
	{
		internal void CancelPendingSubmenuDropDowns() {  }
	}

	partial class UltraToolbarBase
	{
		internal bool AutoDropDownMode { get; set; }
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Windows.Forms.Keys a1) { return default; }
	}

	partial class UltraToolbarsManager
	{
		internal Infragistics.Win.UltraWinToolbars.MdiParentMainMenuBar MdiParentMainMenuBar { get; set; }
	}

	partial class VirtualTool
	{
		internal Infragistics.Win.UltraWinToolbars.ToolsCollectionBase ParentCollection { get; set; }
	}
}

