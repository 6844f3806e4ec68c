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
	partial class PagerInfo
	{
		internal Infragistics.Win.Pager.PagerUIElement ActiveElement { get; set; }
		internal bool AutoScroll { get; set; }
		internal void BeforePositionPagerElements(Infragistics.Win.Pager.PagerUIElement a0) {  }
		internal Infragistics.Win.UIElementBorderStyle BorderStyleResolved { get; set; }
		internal int ButtonExtentResolved { get; set; }
		internal Infragistics.Win.UIElementButtonStyle ButtonStyleResolved { get; set; }
		internal Infragistics.Win.AppStyling.UIRole GetRoleFromScrollButtonType(object a0) { return default; }
		internal bool IsScrollButtonVisible(bool a0, System.Drawing.Size a1, bool a2) { return default; }
		internal System.Windows.Forms.Orientation Orientation { get; set; }
		internal void ProcessScrollButtonClick(Infragistics.Win.Pager.PagerScrollButtonUIElement a0) {  }
		internal void ResolveScrollButtonAppearance(object a0, Infragistics.Win.UIElementButtonState a1, ref Infragistics.Win.AppearanceData a2, ref Infragistics.Win.AppearancePropFlags a3) {  }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ApplicationMenuAreaSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get; set; }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class ApplicationMenuButtonUIElement
	{
		internal bool IsHotTracked { get; set; }
		internal bool IsMouseDownAndOver { get; set; }
		internal bool IsMouseOver { get; set; }
		private bool leftButtonDown;
		private System.Drawing.Rectangle rectValue;
	}

	partial class ApplicationMenuControl
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class ApplicationMenuFooterToolbar
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal string AccessibleName { get; set; }
		internal void ActivateToolViaKey(object a0, Infragistics.Win.UltraWinToolbars.ToolBase a1) {  }
		internal void AdjustToolWidths(int a0) {  }
		internal bool HasTools { get; set; }
		internal int Height { get; set; }
		internal bool Inherited { get; set; }
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Windows.Forms.Keys a1) { return default; }
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Windows.Forms.Keys a1, bool a2) { return default; }
		internal bool ShouldSerializeAccessibleDescription() { return default; }
		internal bool ShouldSerializeAccessibleName() { return default; }
		internal bool ShouldSerializeTools() { return default; }
		internal Infragistics.Win.UltraWinToolbars.ToolsCollection Tools { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class ApplicationMenuFooterToolbarSettings
	{
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class ApplicationMenuLeftAreaUIElement
	{
		internal void SetParentInternal(Infragistics.Win.UIElement a0) {  }
	}

	partial class ApplicationMenuRightAreaUIElement
	{
		internal void SetParentInternal(Infragistics.Win.UIElement a0) {  }
	}

	partial class BeforeToolExitEditModeEventArgs
	{
		internal bool RestoreOriginalValue { get; set; }
	}

	partial class ButtonGroupLayoutItem
	{
		internal object ButtonGroup { get; set; }
	}

	partial class ButtonTool
	{
		internal bool EnabledResolved { get; set; }
		internal bool IsHiddenByMdiMerge { get; set; }
	}

	partial class ButtonToolUIElement
	{
		internal void ClearMouseOver() {  }
	}

	partial class CategoryWrapper
	{
		internal string Text { get; set; }
		internal Infragistics.Win.UltraWinToolbars.CategoryType Type { get; set; }
	}

	partial class ComboBoxTool
	{
		internal int SelectedIndex { get; set; }
	}

	partial class ContextualTabGroupCollection
	{
		internal void Clear() {  }
		internal void DirtyVisibleTabGroups() {  }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon a0) {  }
		internal void RemoveAt(int a0) {  }
		internal Infragistics.Win.UltraWinToolbars.Ribbon Ribbon { get; set; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection a0) {  }
		internal int VisibleTabGroupsCount { get; set; }
	}

	partial class ContextualTabsCollection
	{
		internal void Clear() {  }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.ContextualTabGroup a0) {  }
		internal void RemoveAt(int a0) {  }
	}

	partial class ControlContainerTool
	{
		internal Infragistics.Win.UltraWinToolbars.ControlContainerTool AttachedParentTool { get; set; }
		internal System.Drawing.Size CalculateLogicalSizeOfToolInstanceAsButton() { return default; }
		internal int CalculateWidthResolved(bool a0) { return default; }
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0) {  }
		internal void DirtyMetrics() {  }
		internal Infragistics.Win.UIElement GetToolbarButtonUIElement(Infragistics.Win.UltraWinToolbars.ToolBase a0, Infragistics.Win.UIElement a1, Infragistics.Win.UIElement a2, bool a3, bool a4) { return default; }
		internal bool IsDesignMode { get; set; }
		internal bool IsToolbarBeingDragged { get; set; }
		internal bool IsVertical { get; set; }
		internal System.Drawing.Size MeasureString(ref Infragistics.Win.AppearanceData a0, object a1, string a2) { return default; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal void ResolveAppearance(bool a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2, bool a3, bool a4) {  }
		internal void SetToolWithContainedControl(bool a0, object a1) {  }
		internal bool ShouldSerializeCanSetWidth() { return default; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class ControlContainerToolUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Windows.Forms.Control a1) {  }
	}

	partial class CustomizeDialog
	{
		private System.EventHandler ab;
		private System.EventHandler ac;
		private System.EventHandler toolContextMenuClickHandler;
	}

	partial class EditorToolBase
	{
		internal bool CanRaiseToolDoubleClick { get; set; }
		internal object EditorContext { get; set; }
	}

	partial class FloatingToolbarCaptionAreaUIElement
	{
		internal void ProcessDoubleClick() {  }
	}

	partial class FloatingToolbarWindow
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial class FloatingToolbarWindowBase
	{
		internal void DirtyChildElements() {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockArea { get; set; }
		internal void ForwardMouseDownMessage(System.Windows.Forms.MouseEventArgs a0) {  }
		internal void ForwardMouseMoveMessage(System.Windows.Forms.MouseEventArgs a0) {  }
		internal void ForwardMouseUpMessage(System.Windows.Forms.MouseEventArgs a0) {  }
		internal void OnFloatingToolbarFadeTimer() {  }
		internal void ShowNoActivate() {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class GalleryPreviewButtonUIElement
	{
		internal void PerformClick() {  }
	}

	partial class GalleryPreviewInfo
	{
		internal int AvailableHeight { get; set; }
		internal void Dispose() {  }
		internal int GetMaxColumnsInPreview() { return default; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection Items { get; set; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem NavigateFromItem(Infragistics.Win.UltraWinToolbars.GalleryToolItem a0, Infragistics.Win.UltraWinToolbars.NavigationAction a1, bool a2) { return default; }
	}

	partial class GalleryPreviewUIElement
	{
		internal static int GetTotalBorderWidth(Infragistics.Win.UltraWinToolbars.ToolbarStyle a0) { return default; }
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.PopupGalleryTool a0) {  }
	}

	partial class GalleryToolItem
	{
		internal string AccessibleNameResolved { get; set; }
		internal void BringIntoView(Infragistics.Win.UltraWinToolbars.PopupGalleryTool a0, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a1, Infragistics.Win.UltraWinToolbars.GalleryArea a2) {  }
		internal System.Drawing.Size CalculateCellSizeRequired(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a0, bool a1) { return default; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem Clone() { return default; }
		internal int ColumnSpan { get; set; }
		internal Infragistics.Win.UIElement GetUIElement(Infragistics.Win.UltraWinToolbars.PopupGalleryTool a0, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a1, Infragistics.Win.UltraWinToolbars.GalleryArea a2) { return default; }
		internal bool IsActive(Infragistics.Win.UltraWinToolbars.PopupGalleryTool a0, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a1, Infragistics.Win.UltraWinToolbars.GalleryArea a2) { return default; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection ParentCollection { get; set; }
		internal void SetIsActiveInternal(bool a0) {  }
		internal void SetIsSelectedInternal(bool a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbarSettings Settings { get; set; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection a0) {  }
		internal void VerifyNotDisposed() {  }
		internal void VerifyNotOwned() {  }
	}

	partial class GalleryToolItemGroup
	{
		internal void VerifyNotDisposed() {  }
	}

	partial class GalleryToolItemGroupFilter
	{
		internal void VerifyNotDisposed() {  }
	}

	partial class GalleryToolItemGroupKeysCollection
	{
		internal void InternalRemoveAt(int a0) {  }
	}

	partial class GalleryToolItemKeysCollection
	{
		internal void Add(string a0) {  }
		internal void AddRange(string[] a0) {  }
		internal void Clear() {  }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemKeysCollection Clone(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryTool GalleryTool { get; set; }
		internal string[] GetKeys() { return default; }
		internal int GetRows(int a0) { return default; }
		internal System.Drawing.Point GetVirtualLocation(Infragistics.Win.UltraWinToolbars.GalleryToolItem a0, int a1) { return default; }
		internal void HookupAllSubObjects() {  }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a0) {  }
		internal void Insert(int a0, string a1) {  }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem NavigateFromItem(Infragistics.Win.UltraWinToolbars.GalleryToolItem a0, Infragistics.Win.UltraWinToolbars.NavigationAction a1, int a2, bool a3, int a4) { return default; }
		internal void Remove(string a0) {  }
		internal void RemoveAt(int a0) {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal void UnhookAllSubObjects() {  }
	}

	partial class GalleryToolMenuItem
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal void Deactivate() {  }
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryTool GalleryTool { get; set; }
		internal void SetSizeInternal(System.Drawing.Size a0) {  }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class GrabHandleUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial interface IToolbarCustomizer
	{
		void CloseToolContextMenus();
		void DisplayNewToolContextMenu(Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool a0, System.Drawing.Point a1);
		void DisplayToolbarList(System.Drawing.Point a0);
		void DisplayToolContextMenu(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Drawing.Point a1);
		void DragItemEnd(Infragistics.Win.UltraWinToolbars.DragItemType a0);
		void DragItemStart(Infragistics.Win.UltraWinToolbars.DragItemType a0);
		bool ExpandToolbarsToDisplayAllTools { get; set; }
		bool IsCustomizeDialogHandle(System.IntPtr a0);
		bool IsEnabled { get; set; }
		bool IsPointInCurrentOpenSubForm(System.Drawing.Point a0);
		bool IsPointOverCustomizer(System.Drawing.Point a0);
		bool IsPointOverPopupMenu(System.Drawing.Point a0);
		void OnApplicationMenuButtonClicked();
		void OnContextualTabGroupClicked(object a0);
		void OnEnterCustomizeMode(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0);
		void OnExitCustomizeMode();
		void OnGalleryGroupClicked(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup a0);
		void OnGalleryItemClicked(Infragistics.Win.UltraWinToolbars.GalleryToolItem a0);
		void OnNewCustomizeToolSelected(object a0, System.Drawing.Point a1);
		void OnRibbonGroupClicked(Infragistics.Win.UltraWinToolbars.RibbonGroup a0);
		void OnTabClicked(Infragistics.Win.UltraWinToolbars.RibbonTab a0);
		void OnToolbarClicked(Infragistics.Win.UltraWinToolbars.UltraToolbarBase a0);
		object SelectedObject { get; set; }
		void SetCapture(object a0);
		bool ShouldDisplayInsertionPoint(Infragistics.Win.UltraWinToolbars.ToolBase a0, Infragistics.Win.UIElement a1);
		bool ShouldDisplayNewToolPlaceHolder(object a0);
		bool ShouldDisplayRibbonAddButtons { get; set; }
		bool ShouldDisplayToolbarList { get; set; }
	}

	partial class InstanceProps
	{
		internal string ButtonGroup { get; set; }
		internal string KeyTip { get; set; }
		internal int MaxWidth { get; set; }
		internal int MinWidth { get; set; }
		internal bool RecentlyUsed { get; set; }
		internal bool ShouldSerializeButtonGroup() { return default; }
		internal bool ShouldSerializeMaxWidth() { return default; }
		internal bool ShouldSerializeMinWidth() { return default; }
		internal bool ShouldSerializeSpring() { return default; }
		internal Infragistics.Win.DefaultableBoolean Spring { get; set; }
	}

	partial class KeyTip
	{
		internal void Dispose() {  }
		internal static int GetKeyTipHeight(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0) { return default; }
		internal string Value { get; set; }
	}

	partial class KeyTipCollection
	{
		internal Infragistics.Win.UltraWinToolbars.KeyTip Search(Infragistics.Win.UltraWinToolbars.IKeyTipProvider a0) { return default; }
	}

	partial class KeyTipForm
	{
		internal void RefreshVisibleKeyTips() {  }
	}

	partial class ListTool
	{
		internal void AddListItemsToAgent(Infragistics.Win.UltraWinToolbars.MenuItemsCollection a0, Infragistics.Win.UltraWinToolbars.ToolBase a1, bool a2) {  }
		internal bool DisplayCheckmark { get; set; }
		internal System.Drawing.Point GetKeyTipLocation(Infragistics.Win.UltraWinToolbars.ListToolItem a0) { return default; }
		internal bool IsDisplayed(Infragistics.Win.UltraWinToolbars.ListToolItem a0) { return default; }
		internal void SetSelectedItem(Infragistics.Win.UltraWinToolbars.ListToolItem a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDisplayed { get; set; }
	}

	partial class ListToolItemsCollection
	{
		internal Infragistics.Win.UltraWinToolbars.ListTool ListTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class MaskedEditTool
	{
		internal bool IsVertical { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
	}

	partial class MaskedEditToolBase
	{
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0) {  }
		internal bool IsInEditMode { get; set; }
		internal void ResolveAppearance(bool a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2, bool a3, bool a4) {  }
		internal void VerifyCanBeModified() {  }
	}

	partial class MdiParentMainMenuBar
	{
		internal sbyte Height { get; set; }
	}

	partial class MenuItemBase
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal void Activate() {  }
		internal bool AllowResize { get; set; }
		internal System.Drawing.Size CachedSize { get; set; }
		internal void CloseDropDown(bool a0) {  }
		internal void Deactivate() {  }
		internal void DisplayCustomizeContextMenu(System.Drawing.Point a0) {  }
		internal void Dispose() {  }
		internal bool DrawAsActive { get; set; }
		internal Infragistics.Win.UltraWinToolbars.IKeyTipProvider DropDownKeyTipProvider { get; set; }
		internal System.Drawing.Rectangle GetImageRect(Infragistics.Win.UIElement a0) { return default; }
		internal System.Collections.ICollection GetKeyTipProviders() { return default; }
		internal int GetRequiredHeight(int a0) { return default; }
		internal int Index { get; set; }
		internal bool IsBeingCustomized { get; set; }
		internal bool IsFirstInGroupResolved { get; set; }
		internal bool IsInEditMode { get; set; }
		internal bool IsMnemonic(char a0) { return default; }
		internal bool IsOpen { get; set; }
		internal bool IsPopup { get; set; }
		internal System.Drawing.Size MaximumSize { get; set; }
		internal System.Drawing.Size MinimumSize { get; set; }
		internal System.Drawing.Size Padding { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ContextualTabGroupCollection ParentCollection { get; set; }
		internal System.Drawing.Size PreferredMinimumSize { get; set; }
		internal System.Drawing.Size PreferredSize { get; set; }
		internal bool ProcessEnterKey() { return default; }
		internal bool RecentlyUsed { get; set; }
		internal System.Drawing.Size Size { get; set; }
		internal event Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChanged;
		internal Infragistics.Win.UltraWinToolbars.ToolBase Tool { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class MenuSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool ForceSerialization { get; set; }
		internal bool HasAppearance { get; set; }
		internal bool HasHotTrackAppearance { get; set; }
		internal bool HasToolAppearance { get; set; }
		internal Infragistics.Win.AppearanceBase HotTrackAppearance { get; set; }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class MergedToolsCollection
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetToolThatContainsControl(System.Windows.Forms.Control a0) { return default; }
	}

	partial class MiniToolbar
	{
		internal bool HasTools { get; set; }
	}

	partial class MiniToolbarDesigner
	{
		internal Infragistics.Win.UltraWinToolbars.MiniToolbarWindow MiniToolbarWindow { get; set; }
	}

	partial class MiniToolbarSettingsResolved
	{
		internal int PaddingBottomResolved { get; set; }
		internal int PaddingLeftResolved { get; set; }
		internal int PaddingRightResolved { get; set; }
		internal int PaddingTopResolved { get; set; }
		internal bool ShowToolTipsResolved { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyleResolved { get; set; }
		internal int ToolSpacingResolved { get; set; }
		internal bool UseLargeImagesResolved { get; set; }
	}

	partial class MiniToolbarWindow
	{
		internal Infragistics.Win.UltraWinToolbars.PopupControlBase AssociatedPopup { get; set; }
		internal static Infragistics.Win.UltraWinToolbars.MiniToolbarWindow Create(Infragistics.Win.UltraWinToolbars.MiniToolbar a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockArea { get; set; }
		internal Infragistics.Win.UltraWinToolbars.MiniToolbar MiniToolbar { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
		internal int ZeroDistance { get; set; }
	}

	partial class MinimizeRibbonMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class MinimizeRibbonUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.MinimizeRibbonMenuItem a0, Infragistics.Win.UIElement a1) {  }
	}

	partial class NewRibbonGroupLayoutItem
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonTab Tab { get; set; }
	}

	partial class OptionSet
	{
		internal bool Inherited { get; set; }
	}

	partial class OptionSetsCollection
	{
	}

	partial class PopupControlBase
	{
		internal void AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents a0, int a1) {  }
		internal Infragistics.Win.ControlUIElementBase ControlElement { get; set; }
		internal System.Drawing.Size InitialSize { get; set; }
		internal System.Drawing.Size MaximumDropDownSize { get; set; }
		internal System.Drawing.Size MinimumDropDownSize { get; set; }
		internal void TakeFocus() {  }
	}

	partial class PopupControlContainerAgent
	{
		internal System.Windows.Forms.Control SourceControl { get; set; }
	}

	partial class PopupControlContainerTool
	{
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0) {  }
		internal void SetToolWithContainedControl(bool a0, object a1) {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class PopupControlContainerToolBase
	{
		internal bool AllowTearaway { get; set; }
		internal bool EnabledResolved { get; set; }
		internal bool IsOpen { get; set; }
		internal bool IsTearawayToolbarCreated { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupControlContainerAgent MenuAgent { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase TearawayToolbar { get; set; }
	}

	partial class PopupGalleryGroupAreaUIElement
	{
		internal void Update() {  }
	}

	partial class PopupGalleryTool
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0) {  }
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0, Infragistics.Shared.PropChangeInfo a1) {  }
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryTool.GalleryPreviewToolSizeInfo CurrentToolSizeInfo { get; set; }
		internal void DirtyMetrics() {  }
		internal bool HasInstanceProps { get; set; }
		internal void InitializeMenuAgent(Infragistics.Win.UltraWinToolbars.PopupGalleryAgent a0) {  }
		internal bool IsOpen { get; set; }
		internal bool IsSerializing { get; set; }
		internal bool IsVertical { get; set; }
		internal System.Drawing.Size MeasureString(ref Infragistics.Win.AppearanceData a0, object a1, string a2) { return default; }
		internal bool OwnerIsMenuInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class PopupMenuAgent
	{
		internal System.Windows.Forms.Control SourceControl { get; set; }
	}

	partial class PopupMenuControl
	{
		internal System.Drawing.Size MaximumDropDownSize { get; set; }
		internal System.Drawing.Size MinimumDropDownSize { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class PopupMenuItemAreaUIElement
	{
		internal void InitializeElement(object a0) {  }
	}

	partial class PopupMenuMetrics
	{
		internal int MenuItemBorderThickness { get; set; }
		internal int MenuitemImagePaddingLeftRight { get; set; }
		internal int MenuitemSeparatorHeight { get; set; }
		internal int MinimumScrollItemHeight { get; set; }
		internal int PaddingAroundMenuitem { get; set; }
	}

	partial class PopupMenuTool
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal bool AllowTearaway { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool AttachedParentTool { get; set; }
		internal bool GetDrawAsActiveHelper(bool a0) { return default; }
		internal bool HasPopupToolbar { get; set; }
		internal bool IsArrangedVertically { get; set; }
		internal bool IsMdiChildMenu { get; set; }
		internal bool IsMenuAgentCreated { get; set; }
		internal bool IsOpen { get; set; }
		internal bool IsReplacedByMdiChildMenu { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryAgent MenuAgent { get; set; }
		internal object OwnerInternal { get; set; }
		internal bool OwnerIsMenuInternal { get; set; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool OwningMenuInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase OwningToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar PopupToolbar { get; set; }
		internal void RefreshDropDownIfToolsWereChanged() {  }
		internal void ResolveAppearance(ref Infragistics.Win.AppearanceData a0, ref Infragistics.Win.AppearancePropFlags a1, bool a2, bool a3) {  }
		internal Infragistics.Win.UltraWinToolbars.MenuSettings Settings { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbarSettingsResolved SettingsResolved { get; set; }
	}

	partial class PopupRibbonGroupTool
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal void BringIntoView() {  }
		internal void DropDown() {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup Group { get; set; }
		internal bool IsOpen { get; set; }
		internal bool IsOpening { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupMenuAgent MenuAgent { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup UnderlyingGroup { get; set; }
	}

	partial class PopupToolAgentBase
	{
		internal System.Windows.Forms.Control SourceControl { get; set; }
	}

	partial class PopupToolBase
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachedParentTool { get; set; }
		internal void DirtyOwnerElements() {  }
		internal bool DisplayDropDownArrowSegmented { get; set; }
		internal void DisplayToolTip() {  }
		internal bool EnabledResolved { get; set; }
		internal System.Windows.Forms.Control GetDropDownOwner(System.Windows.Forms.Control a0) { return default; }
		internal System.Drawing.Point GetDropDownPoint(System.Drawing.Rectangle a0) { return default; }
		internal bool HasPopupToolbar { get; set; }
		internal void HideToolTip() {  }
		internal bool IsArrangedVertically { get; set; }
		internal bool IsHiddenByMdiMerge { get; set; }
		internal bool IsMenuAgentCreated { get; set; }
		internal bool IsOpen { get; set; }
		internal bool IsOpening { get; set; }
		internal bool IsPressed { get; set; }
		internal bool IsVertical { get; set; }
		internal bool IsWithinOwner(object a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.MenuAgentBase MenuAgent { get; set; }
		internal bool OverlapMenuBorders { get; set; }
		internal object OwnerInternal { get; set; }
		internal bool OwnerIsMenuInternal { get; set; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase OwningToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar PopupToolbar { get; set; }
		internal void ResolveAppearance(bool a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2, bool a3, object a4, object a5) {  }
	}

	partial class PopupToolUIElement
	{
		internal static System.Drawing.Rectangle GetMenuDropDownExclusionRect(System.Drawing.Rectangle a0, Infragistics.Win.DropDownPosition a1) { return default; }
	}

	partial class ProgressBarTool
	{
		internal void CallNotifyPropChange(System.Enum a0) {  }
		internal bool IsInEditMode { get; set; }
		internal bool IsVertical { get; set; }
		internal void ResolveAppearance(bool a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2, bool a3, bool a4) {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class QatCustomizeHeaderMenuItem
	{
		internal bool DrawAsActive { get; set; }
		internal System.Drawing.Size MeasureString(ref Infragistics.Win.AppearanceData a0, object a1, string a2) { return default; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QatCustomizeHeaderUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.QatCustomizeHeaderMenuItem a0, Infragistics.Win.UIElement a1) {  }
	}

	partial class QatCustomizeMenuTool
	{
		internal void CloseDropDown(bool a0) {  }
		internal void DirtyOwnerElements() {  }
		internal void HideToolTip() {  }
		internal bool IsMenuAgentCreated { get; set; }
		internal bool IsOpen { get; set; }
		internal Infragistics.Win.UltraWinToolbars.QatCustomizeMenuAgent MenuAgent { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
	}

	partial class QatCustomizeToolMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QatQuickCustomizeTool
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial class QuickAccessToolbar
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal string AccessibleName { get; set; }
		internal void AdjustToolWidths(int a0) {  }
		internal int CalcHeight(bool a0) { return default; }
		internal bool HasTools { get; set; }
		internal bool Inherited { get; set; }
		internal int MinimumWidth { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase QuickCustomizeTool { get; set; }
		internal bool ShouldSerializeAccessibleDescription() { return default; }
		internal bool ShouldSerializeAccessibleName() { return default; }
		internal Infragistics.Win.UltraWinToolbars.ToolsCollectionBase Tools { get; set; }
		internal bool ToolsHaveBeenBumped { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
		internal void VerifyCanBeModified() {  }
		internal bool VisibleResolved { get; set; }
		internal int Width { get; set; }
	}

	partial class QuickAccessToolbarAddRemoveMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QuickAccessToolbarAddRemoveUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.QuickAccessToolbarAddRemoveMenuItem a0, Infragistics.Win.UIElement a1) {  }
	}

	partial class QuickAccessToolbarPositionMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QuickAccessToolbarPositionUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.QuickAccessToolbarPositionMenuItem a0, Infragistics.Win.UIElement a1) {  }
	}

	partial class QuickAccessToolbarSettings
	{
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class QuickCustomizeAgent
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase Toolbar { get; set; }
	}

	partial class QuickCustomizeAgentBase
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase QuickCustomizeTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase Toolbar { get; set; }
	}

	partial class QuickCustomizePopupControlUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.MenuAgentBase MenuAgent { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupControlBase PopupControl { get; set; }
	}

	partial class QuickCustomizeToolBase
	{
		internal Infragistics.Win.UltraWinToolbars.MenuAgentBase MenuAgent { get; set; }
	}

	partial class QuickCustomizeToolUIElement
	{
		internal void InitAppearanceInternal(ref Infragistics.Win.AppearanceData a0, ref Infragistics.Win.AppearancePropFlags a1) {  }
	}

	partial class RelativeHiddenToolbarInfo
	{
		internal bool Initialize(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial class ResolveDockWithinContainerDialog
	{
		internal System.Windows.Forms.Control SelectedDockWithinContainer { get; set; }
	}

	partial class RibbonButtonGroupUIElement
	{
		internal void Initialize(Infragistics.Win.UltraWinToolbars.ButtonGroupLayoutItem a0) {  }
	}

	partial class RibbonCaptionAreaUIElement
	{
		internal System.Drawing.Rectangle captionAreaRectIncludingContextualTabGroups;
	}

	partial class RibbonContainerLayoutItem
	{
		internal System.Drawing.Rectangle LastPosition { get; set; }
	}

	partial class RibbonGroup
	{
		internal void VerifyNotDisposed() {  }
	}

	partial class RibbonGroupButtonUIElement
	{
		internal bool ForceMouseOver { get; set; }
	}

	partial class RibbonGroupCaptionAreaUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup Group { get; set; }
	}

	partial class RibbonGroupCollection
	{
		internal void DisposeCollectionItems() {  }
		internal void InternalRemoveAt(int a0) {  }
	}

	partial class RibbonGroupDialogBoxLauncherUIElement
	{
		internal bool ForceMouseOver { get; set; }
	}

	partial class RibbonGroupLayoutItem
	{

		internal Infragistics.Win.UltraWinToolbars.RibbonItem GetFirstActivatableItem(bool a0) { return default; }
		internal void InvalidateLayout(bool a0) {  }
		internal void InvalidateLayoutItems() {  }
		internal bool IsCollapsed { get; set; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection Items { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonLayoutPhase LayoutPhase { get; set; }
		internal void SetIsCollapsed(bool a0) {  }
	}

	partial class RibbonGroupMenuAgent
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonItem ItemWithFocus { get; set; }
	}

	partial class RibbonGroupSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get; set; }
		internal bool HasToolAppearance { get; set; }
		internal void MergeAppearance(Infragistics.Win.UltraWinToolbars.RibbonGroupSettings.AppearanceIds a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2) {  }
	}

	partial class RibbonLayoutItemBase
	{
		internal System.Drawing.Rectangle LastPosition { get; set; }
	}

	partial class RibbonMenuAgentBase
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonItem ItemWithFocus { get; set; }
	}

	partial class RibbonMenuItemBase
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class RibbonPagerButtonUIElement
	{
		internal bool IsMouseDown { get; set; }
		internal bool IsMouseOver { get; set; }
		private object parentElement;
		private System.Drawing.Rectangle rectValue;
	}

	partial class RibbonPagerContentAreaUIElement
	{
		private object parentElement;
	}

	partial class RibbonTab
	{
		internal static void AdjustAppearancePropertiesForTabOrientation(Infragistics.Win.UltraWinTabs.TabOrientation a0, System.Drawing.Color a1, System.Drawing.Color a2, ref Infragistics.Win.AppearanceData a3, ref Infragistics.Win.AppearancePropFlags a4) {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonTab AttachedParentTab { get; set; }
		internal void BringIntoView() {  }
		internal void CloseAllOpenSubmenus() {  }
		internal void CloseAllOpenSubmenus(Infragistics.Win.UltraWinToolbars.RibbonGroup a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ContextualTabGroup ContextualTabGroup { get; set; }
		internal int ContextualTabGroupIndex { get; set; }
		internal void DirtyAllMetrics() {  }
		internal void DisconnectMergedGroups() {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonItem GetFirstActivatableItem(bool a0) { return default; }
		internal void GetGroupsThatMatchMnemonic(char a0, System.Collections.ArrayList a1) {  }

		internal void GetToolsThatMatchMnemonic(char a0, System.Collections.ArrayList a1) {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupCollection Groups { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupSettings GroupSettings { get; set; }
		internal bool HasGroupSettings { get; set; }
		internal bool HasSettings { get; set; }
		internal void HideContainedControls() {  }
		internal void HookupAllSubObjects() {  }
		internal bool Inherited { get; set; }
		internal void InitializeMdiMergeTabFromChild(Infragistics.Win.UltraWinToolbars.RibbonTab a0) {  }
		internal void InternalSetUnderlyingTab(object a0) {  }
		internal void InvalidateGroupLayouts(bool a0) {  }
		internal bool IsDefaultNonSelectedHotTrackedAppearance { get; set; }
		internal bool IsMdiMergeTab { get; set; }
		internal bool IsMnemonic(char a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.RibbonTabPageLayoutItem Layout { get; set; }
		internal void MergeMdiChildTab(Infragistics.Win.UltraWinToolbars.RibbonTab a0) {  }
		internal int MergeOrderResolved { get; set; }
		internal void OnCustomizeModeBegin() {  }
		internal void OnCustomizeModeEnd() {  }
		internal void OnMdiParentManagerDetached() {  }
		internal static Infragistics.Win.UltraWinToolbars.RibbonItem ProcessArrowKey(System.Windows.Forms.Keys a0, Infragistics.Win.UltraWinToolbars.RibbonItem a1) { return default; }
		internal static Infragistics.Win.AppearanceData ResolveTabFontAppearance(Infragistics.Win.UltraWinTabs.TabState a0, Infragistics.Win.UltraWinToolbars.RibbonTabSettings a1, Infragistics.Win.AppStyling.UIRole a2, Infragistics.Win.AppStyling.ResolutionOrderInfo a3) { return default; }
		internal Infragistics.Win.UltraWinToolbars.Ribbon Ribbon { get; set; }
		internal int ScrollPosition { get; set; }
		internal void SetNestedItemWithFocus(Infragistics.Win.UltraWinToolbars.RibbonItem a0, bool a1) {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonTabSettings Settings { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonTab UnderlyingTab { get; set; }
		internal void VerifyCanBeModified() {  }
		internal bool VisibleResolved { get; set; }
	}

	partial class RibbonTabAreaUIElement
	{
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon a0) {  }
	}

	partial class RibbonTabCollection
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonTab Add(string a0) { return default; }
		internal void Clear() {  }
		internal void DirtyVisibleTabs() {  }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon a0) {  }
		internal void RemoveAt(int a0) {  }
		internal void RepositionTab(Infragistics.Win.UltraWinToolbars.RibbonTab a0, Infragistics.Win.UltraWinToolbars.RibbonTab a1, Infragistics.Win.UltraWinTabs.TabManager.RelativePosition a2) {  }
		internal void Sort(System.Collections.IComparer comparer) { this.List.Sort(comparer); }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection a0) {  }
		internal System.Collections.IList VisibleTabs { get; set; }
		internal int VisibleTabsCount { get; set; }
	}

	partial class RibbonTabItemToolbar
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal void DirtyLayout() {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetNextTool(Infragistics.Win.UltraWinToolbars.ToolBase a0, bool a1, bool a2) { return default; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetPreviousTool(Infragistics.Win.UltraWinToolbars.ToolBase a0, bool a1, bool a2) { return default; }
		internal bool HasTools { get; set; }
		internal int Height { get; set; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolsCollection Tools { get; set; }
		internal int Width { get; set; }
	}

	partial class RibbonTabItemUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonTab TabItem { get; set; }
	}

	partial class RibbonTabMenuAgent
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonItem ItemWithFocus { get; set; }
	}

	partial class RibbonTabPageLayoutItem
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupMenuAgent GroupMenuAgent { get; set; }
		internal void InvalidateLayoutItems() {  }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection Items { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonLayoutPhase LayoutPhase { get; set; }
		internal void SetCurrentExtent(int a0) {  }
	}

	partial class RibbonTabPageUIElement
	{
		internal void Initialize(Infragistics.Win.UltraWinToolbars.RibbonTab a0) {  }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.RibbonTab a0, Infragistics.Win.UltraWinToolbars.RibbonGroupMenuAgent a1) {  }
	}

	partial class RibbonTabResizeHistory
	{
		internal int CurrentExtent { get; set; }
		internal int NextLargerExtent { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonTabPageLayoutItem TabLayout { get; set; }
	}

	partial class RibbonToolLayoutItem
	{
		internal System.Drawing.Size SizeAdjustment { get; set; }
	}

	partial class RootToolsCollection
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetToolThatContainsControl(System.Windows.Forms.Control a0) { return default; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection a0) {  }
		internal void ValidateKeyChange(Infragistics.Win.UltraWinToolbars.ToolBase a0, string a1) {  }
	}

	partial class SettingsBase
	{
		internal bool HasEditAppearance { get; set; }
		internal bool HasHotTrackAppearance { get; set; }
		internal bool HasPressedAppearance { get; set; }
		internal Infragistics.Win.AppearanceBase HotTrackAppearance { get; set; }
		internal Infragistics.Win.AppearanceBase PressedAppearance { get; set; }
		internal void ResolveAppearance(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2) {  }
	}

	partial class SharedProps
	{
		internal string KeyTip { get; set; }
		internal int MaxWidth { get; set; }
		internal int MinWidth { get; set; }
		internal bool ShouldSerializeMaxWidth() { return default; }
		internal bool ShouldSerializeMinWidth() { return default; }
		internal bool ShouldSerializeSpring() { return default; }
		internal void VerifyCanBeModified() {  }
	}

	partial class StateButtonTool
	{
		internal string OptionSetKey { get; set; }
	}

	partial class SystemActionTool
	{
		internal object ActualOwner { get; set; }
		internal static string CachedCloseWindowTooltip { get; set; }
	}

	partial class SystemMenuTool
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal object ActualOwner { get; set; }
		internal void DropDown(System.Windows.Forms.Control a0, System.Drawing.Point a1, System.Drawing.Rectangle a2, Infragistics.Win.DropDownPosition a3, bool a4, bool a5, object a6, bool a7, object a8) {  }
		internal System.Drawing.Point GetDropDownPoint(System.Drawing.Rectangle a0) { return default; }
		internal System.IntPtr Handle { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SystemMenuSource MenuSource { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase OwnerInternal { get; set; }
		internal void PopuplateMenu(bool a0) {  }
	}

	partial class TaskPaneToolbarLabelTool
	{
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar OwningTaskPaneToolbar { get; set; }
	}

	partial class TearawayToolBase
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachedParentTool { get; set; }
		internal void CallNotifyPropChange(Infragistics.Win.UltraWinToolbars.PropertyIds a0) {  }
		internal bool IsMdiMergeTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.MenuAgentBase MenuAgent { get; set; }
		internal bool OwnerIsMenuInternal { get; set; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManagerInControl { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class TextBoxTool
	{
		internal int MaxLength { get; set; }
		internal string PasswordChar { get; set; }
	}

	partial class TextEditorToolBase
	{
		internal bool Locked { get; set; }
	}

	partial class ToolBase
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		internal System.Windows.Forms.AccessibleRole AccessibleRoleResolved { get; set; }
		internal System.Windows.Forms.AccessibleStates AccessibleState { get; set; }
		internal bool AllowMultipleInstancesResolved { get; set; }
		private bool alwaysHiddenByMdiMerge;
		private Infragistics.Win.UltraWinToolbars.ToolBase attachedParentTool;
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachedParentTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachToUnderlyingTool() { return default; }
		internal System.Drawing.Rectangle Bounds { get; set; }
		internal void BringIntoView() {  }
		private bool bumpedFromToolbar;
		internal int CalculateWidthResolved(bool a0) { return default; }
		internal bool CanAddToQuickAccessToolbar { get; set; }
		private string captionAsToolTip;
		private object captionAsToolTipSource;
		private int clickCount;
		private Infragistics.Win.UltraWinToolbars.ToolBase clonedFromTool;
		internal Infragistics.Win.UltraWinToolbars.ToolBase.ToolSizeInfo CurrentToolSizeInfo { get; set; }
		private Infragistics.Win.DefaultableBoolean customizedIsFirstInGroup;
		private Infragistics.Win.DefaultableBoolean customizedRecentlyUsed;
		private Infragistics.Win.DefaultableBoolean customizedVisible;
		internal object CustomizerDescriptionResolved { get; set; }
		internal string DefaultActionInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.MenuMergeType DefaultMergeType { get; set; }
		internal bool DefaultShowInCustomizer { get; set; }
		internal void Delete() {  }
		internal void DirtyMetrics() {  }
		internal void DirtyOwnerElements() {  }
		internal void DoDefaultActionInternal() {  }
		internal bool EnabledResolved { get; set; }
		internal void EnterEditMode(bool a0) {  }
		internal void EnterEditMode(Infragistics.Win.UltraWinToolbars.EnterEditModeSource a0, bool a1, bool a2) {  }
		internal bool ExitEditMode(bool a0, bool a1) { return default; }
		internal System.Type GetVerticalToolbarUIElementType() { return default; }
		internal bool Inherited { get; set; }
		internal bool InheritedResolved { get; set; }
		internal void InternalDetach() {  }
		internal bool IsArrangedVertically { get; set; }
		internal bool IsEditValueNullable { get; set; }
		internal bool IsHiddenByMdiMerge { get; set; }
		internal bool IsInstanceInherited { get; set; }
		internal bool IsLargeRibbonTool { get; set; }
		internal bool IsMdiMergeTool { get; set; }
		internal bool IsOnQat { get; set; }
		internal bool IsOnVerticalToolbar { get; set; }
		internal bool IsOrientationSwitched { get; set; }
		internal bool IsPressed { get; set; }
		internal bool IsSpecialTool { get; set; }
		internal bool IsToolInEditMode { get; set; }
		internal bool IsVertical { get; set; }
		internal string KeyboardShortcut { get; set; }
		internal string KeyTip { get; set; }
		internal bool OnEnterKeyPressed() { return default; }
		internal bool OnMnemonicPressed() { return default; }
		internal void OnSelectionChanged() {  }
		internal void OnValueChanged() {  }
		internal object OwnerInternal { get; set; }
		internal bool OwnerIsPopup { get; set; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool OwningMenuInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupToolBase PopupTool { get { return this as Infragistics.Win.UltraWinToolbars.PopupToolBase; } }
		internal void ResetState() {  }
		internal int ResizableExtentResolved { get; set; }
		internal void ResolveToolAppearance(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2) {  }
		internal void ResolveToolLevelAppearanceHelper(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase a0, ref Infragistics.Win.AppearanceData a1, ref Infragistics.Win.AppearancePropFlags a2, bool a3, bool a4, bool a5) {  }
		internal void SetCurrentToolSize(object a0) {  }
		internal void SetToolWithContainedControl(bool a0, object a1) {  }
		internal int SpringWidth { get; set; }
		internal string StatusTextResolved { get; set; }
		private Infragistics.Win.UltraWinToolbars.ToolBase underlyingTool;
		internal void VerifyCanBeModified() {  }
	}

	partial class ToolDefinition
	{
		internal Infragistics.Win.UltraWinToolbars.IToolProvider ToolProvider { get; set; }
	}

	partial class ToolDragPointInfo
	{
		internal bool DragCancelled { get; set; }
		internal System.Drawing.Point DragPoint { get; set; }
		internal bool DrawInsertionPointAtFarEnd { get; set; }
		internal bool IsOverNoDropZone { get; set; }
		internal bool IsOverToolBeingDragged { get; set; }
		internal Infragistics.Win.UltraWinToolbars.VirtualTool VToolContainingInsertionPoint { get; set; }
		internal Infragistics.Win.UltraWinToolbars.VirtualTool VToolUnderDragPoint { get; set; }
	}

	partial class ToolEditorAreaUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase Tool { get; set; }
	}

	partial class ToolMenuItem
	{
		internal void Activate() {  }
		internal void Deactivate() {  }
	}

	partial class ToolPropsBase
	{
	}

	partial class ToolWrapper
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase Tool { get; set; }
	}

	partial class ToolbarSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool ForceSerialization { get; set; }
		internal bool HasAppearance { get; set; }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class ToolbarSettingsBase
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get; set; }
		internal void VerifyCanBeModified() {  }
	}

	partial class ToolbarUIElement
	{
		internal static System.Drawing.Point GetToolbarDragOffset(Infragistics.Win.UltraWinToolbars.UltraToolbar a0, object a1, System.Drawing.Point a2) { return default; }
		internal void ProcessDoubleClick() {  }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial class ToolbarsCollection
	{
		internal void AddToolbarsToDockAreas() {  }
	}

	partial class ToolbarsEventManager
	{
	}

	partial class ToolsCollection
	{
		internal void BumpVersion() {  }
		internal void DisconnectMergedTools() {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetNextTool(object a0, bool a1, bool a2, bool a3, bool a4) { return default; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetPreviousTool(object a0, bool a1, bool a2, bool a3, bool a4) { return default; }
		internal void MergeMdiChildTools(Infragistics.Win.UltraWinToolbars.ToolsCollection a0) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NewToolPlaceHolder { get; set; }
		internal void ResetCustomizations() {  }
		internal int Version { get; set; }
	}

	partial class ToolsCollectionBase
	{
		internal bool IsKeyInUnCustomizedList(string a0) { return default; }
		internal bool OwnerIsApplicationMenuArea { get; set; }
		internal bool OwnerIsPopupMenu { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuArea OwningApplicationMenuArea { get; set; }
		internal bool SynchronizeUnCustomizedTools { get; set; }
		internal int Version { get; set; }
	}

	partial class UltraTaskPaneToolbar
	{
		internal void Activate(bool a0) {  }
		internal bool AllowNavigationViaMenuResolved { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolbarCloseButtonTool CloseButtonTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigateHomeTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigateNextTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigatePreviousTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigationLabelTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigationMenuTool { get; set; }
		internal void OnPagerControlCreated(Infragistics.Win.Pager.UltraPagerContentControl a0) {  }
		internal System.Windows.Forms.Control PagerContentControl { get; set; }
		internal void ReparentPagerControl(Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea a0, bool a1) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase SelectedTaskPaneTool { get; set; }
		internal bool ShowHeaderLabelInToolbar { get; set; }
		internal bool ShowHomeButtonInToolbar { get; set; }
		internal bool ShowNavigationMenuInToolbar { get; set; }
		internal bool ShowNextPreviousButtonInToolbar { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar UnderlyingTaskPaneToolbar { get; set; }
		internal bool VisibleResolved { get; set; }
		internal bool WasEnterInvokedForContentControl { get; set; }
	}

	partial class UltraToolbar
	{
		internal bool AutoDropDownMode { get; set; }
		internal bool Inherited { get; set; }
		internal bool InitialDockPending { get; set; }
		internal void InternalClearBumpedFlag() {  }
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase a0, System.Windows.Forms.Keys a1) { return default; }
		internal object QuickCustomizeTool { get; set; }
		internal bool ShouldSerializeIsMainMenuBar() { return default; }
		internal bool ToolsHaveBeenBumped { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
		internal void VerifyCanBeModified() {  }
		internal bool VisibleResolved { get; set; }
	}

	partial class UltraToolbarBase
	{
		internal Infragistics.Win.UltraWinToolbars.QuickCustomizeToolBase QuickCustomizeTool { get; set; }
		internal bool ToolsHaveBeenBumped { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class UltraToolbarsDockAreaResizeUIElement
	{
		internal bool IsTop { get; set; }
	}

	partial class UltraToolbarsManager
	{
		private bool activatingFormInReparent;
		private System.WeakReference activeControlBeforeEditMode;
		internal object ActiveMenuAgent { get; set; }
		private System.Windows.Forms.Form activeOwnedForm;
		internal static string AddGalleryToQatLiteral { get; set; }
		internal static string AddToQatLiteral { get; set; }
		private Infragistics.Win.AppearancesCollection appearances;
		private bool autoGenerateKeyTips;
		internal static System.Guid BUTTON_TOOLID { get; set; }
		private System.Collections.ArrayList cachedDockAreas;
		private System.IntPtr cachedParentMenu;
		private Infragistics.Win.UltraWinToolbars.ToolbarStyle cachedResolvedStyle;
		internal bool CanInitializeRoundedForm { get; set; }
		private System.Drawing.Image captionSystemMenuImage;
		private System.IO.Stream captionSystemMenuStream;
		internal void CheckForFillControl(System.Windows.Forms.Control a0) {  }
		internal void CheckFormSystemMenu() {  }
		internal void CheckIfFormSubclasserNeeded() {  }
		internal void CheckIfFormSubclasserNeeded(bool a0) {  }
		internal void CheckIfMdiClientSubclasserNeeded(System.Windows.Forms.Form a0) {  }
		internal void CheckMdiChildWindowState() {  }
		private Infragistics.Shared.SubObjectPropChangeEventHandler childToolbarPropChangeHandler;
		internal void ClearBitmapCache(bool a0) {  }
		internal void ClearRibbonItemWithFocus() {  }
		internal static System.Guid COMBOBOX_TOOLID { get; set; }
		private System.ComponentModel.IContainer container;
		private bool containerSetOnAncestorForm;
		internal static System.Guid CONTROLCONTAINER_TOOLID { get; set; }
		internal void CreateDockingAreas(System.Windows.Forms.Control a0) {  }
		internal Infragistics.Win.UltraWinToolbars.FloatingToolbarWindowBase CreateFloatingToolbarWindow(Infragistics.Win.UltraWinToolbars.UltraToolbar a0) { return default; }
		private Infragistics.Win.UltraWinToolbars.FormDisplayStyle currentFormDisplayStyle;
		private Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle currentToolbarFormBorderStyle;
		private bool customizeDialogHasCapture;
		internal static string CustomizeQatAboveRibbonLiteral { get; set; }
		internal static string CustomizeQatBelowRibbonLiteral { get; set; }
		private System.Windows.Forms.Cursor customizeToolCopyCursor;
		private System.Windows.Forms.Cursor customizeToolMoveCursor;
		private System.Windows.Forms.Cursor customizeToolNoDropCursor;
		private System.Windows.Forms.Cursor customizeToolResizeCursorEW;
		private System.Windows.Forms.Cursor customizeToolResizeCursorNS;
		private bool customizing;
		internal void DeactivateFormSubClasser() {  }
		internal void DeactivateMdiSubClassers() {  }
		private static Infragistics.Win.UltraWinToolbars.TransitionSettings defaultTransitionSettings;
		private int designerFlags;
		private bool designModeBeginInitCalled;
		internal void DestroyDockingAreas() {  }
		internal void DestroyFloatingWindowForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar a0) {  }
		internal void DestroyFloatingWindows() {  }
		internal void DestroyPagerControlForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar a0) {  }
		internal void DestroyPagerControlForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar a0, object a1) {  }
		internal void DestroyToolbarPagerControls() {  }
		internal void DisconnectMergedTools() {  }
		internal void DisposeToolTipHelper(Infragistics.Win.ToolTip a0) {  }
		internal void DisposeUserPrefChanged() {  }
		internal Infragistics.Win.ControlUIElementBase DockAreaElementFromScreenPoint(System.Drawing.Point a0) { return default; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockAreaFromDragPoint(System.Drawing.Point a0) { return default; }
		private bool dockAreaToolbarsInitialized;
		private object editorOriginalValue;
		private Infragistics.Win.EditorWithCombo editorWithCombo;
		internal Infragistics.Win.UltraWinToolbars.ToolResizeEdges ElementEdgeContainingPoint(Infragistics.Win.UIElement a0, System.Drawing.Point a1) { return default; }
		internal static readonly object EVENT_AFTERCOMPONENTRESET = new object();
		internal static readonly object EVENT_AFTERCUSTOMIZEDIALOGCLOSED = new object();
		internal static readonly object EVENT_AFTERFILEMENUCLOSEUP = new object();
		internal static readonly object EVENT_AFTERFILEMENUDROPDOWN = new object();
		internal static readonly object EVENT_AFTERMINITOOLBARHIDDEN = new object();
		internal static readonly object EVENT_AFTERMINITOOLBARSHOWN = new object();
		internal static readonly object EVENT_AFTERRIBBONGROUPCLOSEUP = new object();
		internal static readonly object EVENT_AFTERRIBBONGROUPDROPDOWN = new object();
		internal static readonly object EVENT_AFTERRIBBONTABCLOSEUP = new object();
		internal static readonly object EVENT_AFTERRIBBONTABDROPDOWN = new object();
		internal static readonly object EVENT_AFTERRIBBONTABSELECTED = new object();
		internal static readonly object EVENT_AFTERTASKPANETOOLSELECTED = new object();
		internal static readonly object EVENT_AFTERTOOLACTIVATE = new object();
		internal static readonly object EVENT_AFTERTOOLBARRESET = new object();
		internal static readonly object EVENT_AFTERTOOLCLOSEUP = new object();
		internal static readonly object EVENT_AFTERTOOLDEACTIVATE = new object();
		internal static readonly object EVENT_AFTERTOOLDRAGEND = new object();
		internal static readonly object EVENT_AFTERTOOLDROPDOWN = new object();
		internal static readonly object EVENT_AFTERTOOLENTEREDITMODE = new object();
		internal static readonly object EVENT_AFTERTOOLEXITEDITMODE = new object();
		internal static readonly object EVENT_BEFORECOMPONENTRESET = new object();
		internal static readonly object EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG = new object();
		internal static readonly object EVENT_BEFOREDISPLAYMOREITEMSDIALOG = new object();
		internal static readonly object EVENT_BEFOREFILEMENUDROPDOWN = new object();
		internal static readonly object EVENT_BEFOREMINITOOLBARSHOWN = new object();
		internal static readonly object EVENT_BEFORERIBBONGROUPDROPDOWN = new object();
		internal static readonly object EVENT_BEFORERIBBONTABDROPDOWN = new object();
		internal static readonly object EVENT_BEFORERIBBONTABSELECTED = new object();
		internal static readonly object EVENT_BEFORESHORTCUTKEYPROCESSED = new object();
		internal static readonly object EVENT_BEFORETASKPANETOOLSELECTED = new object();
		internal static readonly object EVENT_BEFORETOOLACTIVATE = new object();
		internal static readonly object EVENT_BEFORETOOLBARLISTDROPDOWN = new object();
		internal static readonly object EVENT_BEFORETOOLBARRESET = new object();
		internal static readonly object EVENT_BEFORETOOLDRAGBEGIN = new object();
		internal static readonly object EVENT_BEFORETOOLDROPDOWN = new object();
		internal static readonly object EVENT_BEFORETOOLENTEREDITMODE = new object();
		internal static readonly object EVENT_BEFORETOOLEXITEDITMODE = new object();
		internal object EVENT_DISPOSED { get; set; }
		internal object EVENT_FORMACTIVATIONCHANGED { get; set; }
		internal object EVENT_FORMDISPLAYSTYLECHANGED { get; set; }
		internal static readonly object EVENT_GALLERYTOOLACTIVEITEMCHANGE = new object();
		internal static readonly object EVENT_GALLERYTOOLFILTERCHANGE = new object();
		internal static readonly object EVENT_GALLERYTOOLITEMCLICK = new object();
		internal static readonly object EVENT_QUICKACCESSTOOLBARMODIFIED = new object();
		internal static readonly object EVENT_TASKPANETOOLRESIZE = new object();
		internal static readonly object EVENT_TEARAWAYTOOLBARCREATED = new object();
		internal object EVENT_TOOLBARFORMBORDERSTYLECHANGED { get; set; }
		internal static readonly object EVENT_TOOLBARMODIFIED = new object();
		internal static readonly object EVENT_TOOLCLICK = new object();
		internal static readonly object EVENT_TOOLDOUBLECLICK = new object();
		internal static readonly object EVENT_TOOLEDITERROR = new object();
		internal static readonly object EVENT_TOOLKEYDOWN = new object();
		internal static readonly object EVENT_TOOLKEYPRESS = new object();
		internal static readonly object EVENT_TOOLKEYUP = new object();
		internal static readonly object EVENT_TOOLVALUECHANGED = new object();
		private Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager;
		internal System.Drawing.Font FloatingCaptionFont { get; set; }
		private int floatingCaptionFontTextHeight;
		private Infragistics.Win.FontNameEditor fontEditor;
		internal static System.Guid FONTLIST_TOOLID { get; set; }
		private bool forceDrawCaptionAsActive;
		private bool forceStandardDisplayStyle;
		private System.WeakReference formDisplayStyleForm;
		private bool formLoadProcessingDone;
		internal Infragistics.Win.UltraWinTabs.ITabbedMdiManager GetTabbedMdiManager(System.Windows.Forms.Form a0) { return default; }
		private bool hasBeenMergedAtLeastOnce;
		private bool hasInheritedOptionSets;
		private bool hasInheritedToolbars;
		private bool hasInheritedTools;
		private bool hasMdiParentManagerBeenSet;
		private bool hideToolbars;
		private Infragistics.Win.UltraWinToolbars.IToolsCollectionOwner holdToolbarWithCapture;
		private System.Windows.Forms.Form hookedEndInitForm;
		private bool hookedIntoComponentChangeService;
		private System.Windows.Forms.Form hookedMdiParent;
		private System.Windows.Forms.UserControl hookedUserControl;
		private System.Drawing.Size imageSizeLarge;
		private System.Drawing.Size imageSizeSmall;
		private bool immediateToolTipDisplayMode;
		private Infragistics.Win.UltraWinToolbars.FormDisplayStyle initialFormDisplayStyle;
		private bool inOnDragToolBegin;
		internal void InstallHook() {  }
		private bool isCustomizerToolbarManager;
		private bool isDisposed;
		private bool isEnabled;
		private bool isForceExitRequested;
		private bool isInBeforeExitEditMode;
		private bool isInOnDragToolbarMove;
		private bool isInResize;
		private bool isMergingMdiChild;
		private bool isShowingMessageBox;
		private bool isToolExitingEditMode;
		private bool isUnhidingTearawayDropdown;
		internal static System.Guid LABEL_TOOLID { get; set; }
		private Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar lastActiveTaskPane;
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar LastActiveTaskPane { get; set; }
		private bool lastHideToolbarsSetting;
		private int lastNCHitTestCode;
		private System.IntPtr lastRestoredParentMenu;
		private bool leftButtonDownOnMenuItem;
		private Infragistics.Shared.UltraLicense license;
		internal static System.Guid LIST_TOOLID { get; set; }
		private bool loading;
		private int loadVersion;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar MainMenuBar { get; set; }
		internal static System.Guid MASKEDEDIT_TOOLID { get; set; }
		internal System.IntPtr MdiParentHandle { get; set; }
		internal static System.Guid MDIWINDOWLIST_TOOLID { get; set; }
		private System.Drawing.Font menuFont;
		internal System.Drawing.Font MenuFont { get; set; }
		private Infragistics.Win.UltraWinToolbars.MenuItemBase menuItemBeingCustomized;
		internal void MergeMdiChild(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0) {  }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuMetrics Metrics { get; set; }
		internal static string MinimizeRibbonLiteral { get; set; }
		private Infragistics.Win.UltraWinToolbars.MiniToolbar miniToolbar;
		internal Infragistics.Win.UltraWinToolbars.MiniToolbarDesigner MiniToolbarDesigner { get; set; }
		internal System.Windows.Forms.Keys ModifierKeys { get; set; }
		internal event Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.MouseHookEventHandler MouseHook;
		internal Infragistics.Win.MicrosoftColorTable MSColors { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager NewMdiChildInitializing { get; set; }
		internal System.Drawing.Size NewToolbarButtonSize { get; set; }
		internal string NoneLiteral { get; set; }
		private System.Windows.Forms.Form nonManagedActiveMdiChildForm;
		internal void NotifyCustomizeModeChange() {  }
		internal void NotifyDesignEnvironmentOfChange() {  }
		internal void NotifyFloatingWindowsOfToolbarFadeTimerChange() {  }
		internal void NotifyToolbarDragEnd() {  }
		internal void NotifyToolbarDragStart() {  }
		internal Infragistics.Win.UltraWinToolbars.Ribbon ObjectWithFocus { get; set; }
		private System.Windows.Forms.Form onParentChangedForm;
		internal static System.Guid POPUPCOLORLIST_TOOLID { get; set; }
		internal static System.Guid POPUPCONTROLCONTAINER_TOOLID { get; set; }
		internal static System.Guid POPUPGALLERY_TOOLID { get; set; }
		internal static System.Guid POPUPMENU_TOOLID { get; set; }
		internal bool PreventMdiParentPaintProcessing { get; set; }
		internal bool ProcessingSysCommand { get; set; }
		internal static System.Guid PROGRESSBAR_TOOLID { get; set; }
		internal static string QatAboveRibbonLiteral { get; set; }
		internal static string QatBelowRibbonLiteral { get; set; }
		internal static string QatCustomizeHeader { get; set; }
		internal static string QatQuickCustomizeToolTip { get; set; }
		private Infragistics.Win.UltraWinToolbars.Design.QuickToolCustomizer quickToolCustomizer;
		internal string REG_KEY { get; set; }
		internal static string RemoveFromQatLiteral { get; set; }
		internal void RemoveHook() {  }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup RibbonGroupWithCapture { get; set; }
		internal bool RightAlignedMenusResolved { get; set; }
		private Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions runtimeCustomizationOptions;
		internal int SettingsSequence { get; set; }
		private bool showingFloatingWindows;
		internal bool ShowMdiButtonsInRibbon { get; set; }
		internal System.Drawing.Size ShowRibbonButtonSize { get; set; }
		internal bool ShowToolTipsResolved { get; set; }
		internal static System.Guid STATEBUTTON_TOOLID { get; set; }
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		internal bool SupportsOffice2007ViewStyle { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SystemMenuTool SystemMenu { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase SystemMenuToolbar { get; set; }
		private Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager;
		internal static System.Guid TASKPANE_TOOLID { get; set; }
		private System.Drawing.Point tearawayCapturePoint;
		private bool tearawayDragIsPending;
		private System.Drawing.Point tearawayDragOffset;
		private System.Drawing.Rectangle tearawayDragThreshholdRect;
		internal static System.Guid TEXTBOX_TOOLID { get; set; }
		private Infragistics.Win.EmbeddableEditorBase textEditor;
		internal bool ThemesActive { get; set; }
		internal System.Drawing.Size ToggleOffice2007CompatibilityButtonSize { get; set; }
		internal object ToolbarBeingDragged { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase ToolbarWithCapture { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingCustomized { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDragged { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingEdited { get; set; }
		internal object ToolBeingResized { get; set; }
		private System.Drawing.Point toolCapturePoint;
		private bool toolDragIsPending;
		private Infragistics.Win.UltraWinToolbars.ToolDragPointInfo toolDragPointInfo;
		internal object ToolEnteringEditMode { get; set; }
		private int toolLayoutVersion;
		internal int ToolLayoutVersion { get; set; }
		private int toolMetricsVersion;
		internal object ToolOwnerWithCapture { get; set; }
		private Infragistics.Win.UltraWinToolbars.ToolResizeEdges toolResizeInitialEdge;
		internal ToolTip ToolTip { get; set; }
		internal static System.Collections.Hashtable ToolTypes { get; set; } = new System.Collections.Hashtable();
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolWithFocus { get; set; }
		private Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas transitionAreas;
		private bool updatingFormRegion;
		internal bool UseFlatModeResolved { get; set; }
		internal bool UseLargeImagesOnMenuResolved { get; set; }
		internal bool UseLargeImagesOnToolbarResolved { get; set; }
		private Microsoft.Win32.UserPreferenceChangedEventHandler userPreferenceChangedHandler;
	}

	partial class VirtualTool
	{
		internal bool DrawInsertionPointVertically { get; set; }
		internal bool IsTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase Owner { get; set; }
		internal bool OwnerIsMenu { get; set; }
		internal bool OwnerIsRibbonGroup { get; set; }
		internal bool OwnerIsToolbar { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool OwningMenu { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar OwningToolbar { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}
}

namespace Infragistics.Win.UltraWinToolbars.Design
{
	partial class DesignerUtilities
	{
		internal static int FindCategoryInListControl(Infragistics.Win.UltraWinToolbars.CategoryType a0, string a1, Infragistics.Win.UltraWinEditors.UltraComboEditor a2) { return default; }
		internal static void LoadCategoriesIntoControl(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0, System.Windows.Forms.ListControl a1, bool a2, bool a3) {  }
		internal static void LoadToolsList(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0, System.Windows.Forms.ListBox a1, Infragistics.Win.UltraWinToolbars.CategoryWrapper a2, bool a3) {  }
		internal static void ProcessDrawItem(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0, Infragistics.Win.UltraWinToolbars.CustomizeDialog a1, object a2, System.Windows.Forms.DrawItemEventArgs a3) {  }
		internal static void ProcessMeasureItem(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager a0, Infragistics.Win.UltraWinToolbars.CustomizeDialog a1, object a2, System.Windows.Forms.MeasureItemEventArgs a3) {  }
	}

	partial class MiniToolbarCustomizer
	{
		internal void EnterCustomizeMode() {  }
		internal void ExitCustomizeMode() {  }
	}

	partial class NewRibbonGroupButtonUIElement
	{
		internal void Initialize(object a0) {  }
	}

	partial class NewToolPlaceHolderTool
	{
		internal Infragistics.Win.UltraWinToolbars.IProvideToolCustomizeInfo VirtualTool { get; set; }
	}

	partial class PopupMenuDesignerControl
	{
		internal void OnNewToolCreated(Infragistics.Win.UltraWinToolbars.ToolBase a0) {  }
		internal void OnToolDeleted(Infragistics.Win.UltraWinToolbars.ToolBase a0) {  }
		internal void RefreshLists() {  }
		internal void Reset() {  }
	}

	partial class UltraToolbarsManagerDesigner
	{
		internal void ShowDialogInternal(object a0, object a1) {  }
		internal void VerifyDesignModeState() {  }
	}
}

