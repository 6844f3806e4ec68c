// Stand-in for the list view control of the list view component, UltraListView (Infragistics.Win.UltraWinListView),
// which the partial source (its items, columns, settings, metrics, scroll and selection managers) and the program
// (TalraBex.ControlLib UltraCheckedListView, TalraBex.Dialogues CalendarExportDialogue and UnhideObjectFormatDialogue) use but the source does not
// hold. It owns the items, groups, columns and settings, keeps the active, selected and checked items, raises the
// events that its parts fire, and paints plainly: one row an item, with its check box and text; a click on a check
// box toggles it. No licence check is written here: the partial source holds none for this control.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	[ToolboxItem(true), DefaultEvent("ItemSelectionChanged"), DefaultProperty("Items")]
	public class UltraListView : UltraControlBase, ISupportInitialize, ISelectionManager
	{
		internal const bool defaultShowGroups = true;
		internal const int defaultScrollbarChange = 0;
		internal static readonly Color defaultImageTransparentColor = Color.Transparent;

		private UltraListViewItemsCollection items;
		private UltraListViewGroupsCollection groups;
		private UltraListViewSubItemColumnsCollection subItemColumns;
		private UltraListViewMainColumn mainColumn;
		private UltraListViewItemSettings itemSettings;
		private ItemSettingsResolved itemSettingsResolved;
		private UltraListViewDetailsSettings viewSettingsDetails;
		private UltraListViewListSettings viewSettingsList;
		private UltraListViewIconsSettings viewSettingsIcons;
		private UltraListViewTilesSettings viewSettingsTiles;
		private UltraListViewThumbnailsSettings viewSettingsThumbnails;
		private UltraListViewSelectedItemsCollection selectedItems;
		private UltraListViewCheckedItemsCollection checkedItems;
		private UltraListViewItem activeItem;
		private UltraListViewStyle view = UltraListViewStyle.Details;
		private bool showGroups = defaultShowGroups;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private int scrollbarSmallChangeVertical = defaultScrollbarChange;
		private int scrollbarSmallChangeHorizontal = defaultScrollbarChange;
		private UltraListViewEventManager eventManager;
		internal UltraListViewVersionNumberManager versionNumberManager = new UltraListViewVersionNumberManager();
		private ControlMetrics metrics;
		private ItemMetrics itemMetrics;
		private GroupMetrics groupMetrics;
		private UltraListViewScrollManager scrollManager;
		private UltraListViewSelectionManager selectionManager;
		private UltraListViewEmbeddableEditorManager embeddableEditorManager;
		private VisibleItemsCollection visibleItems;
		private VisibleGroupsCollection visibleGroups;
		private VisibleColumnsCollection visibleColumns;
		private UltraListViewUIElement uiElement;
		private bool initializing;

		private static readonly object EVENT_ITEMCHECKSTATECHANGING = new object();
		private static readonly object EVENT_ITEMCHECKSTATECHANGED = new object();
		private static readonly object EVENT_ITEMSELECTIONCHANGING = new object();
		private static readonly object EVENT_ITEMSELECTIONCHANGED = new object();
		private static readonly object EVENT_COLUMNSORTING = new object();
		private static readonly object EVENT_COLUMNSORTED = new object();
		private static readonly object EVENT_COLUMNRESIZED = new object();

		public UltraListView()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
		}

		#region Collections and settings

		public UltraListViewItemsCollection Items
		{
			get
			{
				if (this.items == null)
				{
					this.items = new UltraListViewItemsCollection(this);
					this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.items;
			}
		}

		public UltraListViewGroupsCollection Groups
		{
			get
			{
				if (this.groups == null)
				{
					this.groups = new UltraListViewGroupsCollection(this);
					this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.groups;
			}
		}

		public UltraListViewSubItemColumnsCollection SubItemColumns
		{
			get
			{
				if (this.subItemColumns == null)
				{
					this.subItemColumns = new UltraListViewSubItemColumnsCollection(this);
					this.subItemColumns.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.subItemColumns;
			}
		}

		public UltraListViewMainColumn MainColumn
		{
			get
			{
				if (this.mainColumn == null)
					this.mainColumn = new UltraListViewMainColumn("MainColumn", this);
				return this.mainColumn;
			}
		}

		public UltraListViewItemSettings ItemSettings
		{
			get
			{
				if (this.itemSettings == null)
				{
					this.itemSettings = new UltraListViewItemSettings(this);
					this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.itemSettings;
			}
		}

		internal ItemSettingsResolved ItemSettingsResolved
		{
			get
			{
				if (this.itemSettingsResolved == null)
					this.itemSettingsResolved = new ItemSettingsResolved(this);
				return this.itemSettingsResolved;
			}
		}

		public UltraListViewDetailsSettings ViewSettingsDetails
		{
			get
			{
				if (this.viewSettingsDetails == null)
				{
					this.viewSettingsDetails = new UltraListViewDetailsSettings(this);
					this.viewSettingsDetails.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.viewSettingsDetails;
			}
		}

		public UltraListViewListSettings ViewSettingsList
		{
			get
			{
				if (this.viewSettingsList == null)
				{
					this.viewSettingsList = new UltraListViewListSettings(this);
					this.viewSettingsList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.viewSettingsList;
			}
		}

		public UltraListViewIconsSettings ViewSettingsIcons
		{
			get
			{
				if (this.viewSettingsIcons == null)
				{
					this.viewSettingsIcons = new UltraListViewIconsSettings(this);
					this.viewSettingsIcons.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.viewSettingsIcons;
			}
		}

		public UltraListViewTilesSettings ViewSettingsTiles
		{
			get
			{
				if (this.viewSettingsTiles == null)
				{
					this.viewSettingsTiles = new UltraListViewTilesSettings(this);
					this.viewSettingsTiles.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.viewSettingsTiles;
			}
		}

		public UltraListViewThumbnailsSettings ViewSettingsThumbnails
		{
			get
			{
				if (this.viewSettingsThumbnails == null)
				{
					this.viewSettingsThumbnails = new UltraListViewThumbnailsSettings(this);
					this.viewSettingsThumbnails.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.viewSettingsThumbnails;
			}
		}

		/// <summary>
		/// The items whose CheckState is Checked.
		/// </summary>
		public UltraListViewCheckedItemsCollection CheckedItems
		{
			get
			{
				if (this.checkedItems == null)
					this.checkedItems = new UltraListViewCheckedItemsCollection(this);
				return this.checkedItems;
			}
		}

		public UltraListViewSelectedItemsCollection SelectedItems
		{
			get
			{
				if (this.selectedItems == null)
					this.selectedItems = new UltraListViewSelectedItemsCollection(this, true);
				return this.selectedItems;
			}
		}

		#endregion Collections and settings

		#region View and state

		public UltraListViewStyle View
		{
			get { return this.view; }
			set
			{
				if (value != this.view)
				{
					this.view = value;
					this.DirtyLayout();
					this.NotifyPropChange(PropertyIds.View);
				}
			}
		}

		public bool ShowGroups
		{
			get { return this.showGroups; }
			set
			{
				if (value != this.showGroups)
				{
					this.showGroups = value;
					this.DirtyLayout();
					this.NotifyPropChange(PropertyIds.ShowGroups);
				}
			}
		}

		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				if (value != this.borderStyle)
				{
					this.borderStyle = value;
					this.Invalidate();
					this.NotifyPropChange(PropertyIds.BorderStyle);
				}
			}
		}

		internal UIElementBorderStyle BorderStyleResolved
		{
			get { return this.borderStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : this.borderStyle; }
		}

		public int ScrollbarSmallChangeVertical
		{
			get { return this.scrollbarSmallChangeVertical; }
			set { this.scrollbarSmallChangeVertical = value; }
		}

		public int ScrollbarSmallChangeHorizontal
		{
			get { return this.scrollbarSmallChangeHorizontal; }
			set { this.scrollbarSmallChangeHorizontal = value; }
		}

		/// <summary>
		/// True for the views that lay items out as icons or tiles.
		/// </summary>
		internal bool IsViewIconic
		{
			get { return this.view == UltraListViewStyle.Icons || this.view == UltraListViewStyle.Tiles || this.view == UltraListViewStyle.Thumbnails; }
		}

		/// <summary>
		/// Groups are shown when ShowGroups is set, the list view has groups and the view is not List.
		/// </summary>
		internal bool ShowGroupsResolved
		{
			get { return this.showGroups && this.groups != null && this.groups.Count > 0 && this.view != UltraListViewStyle.List; }
		}

		internal bool UseOsThemesResolved
		{
			get { return this.UseOsThemes == DefaultableBoolean.True; }
		}

		internal bool Initializing
		{
			get { return this.initializing; }
		}

		/// <summary>
		/// The control that holds the editors of the columns.
		/// </summary>
		internal Control EditorControlContainer
		{
			get { return this; }
		}

		internal UltraListViewStates CurrentState
		{
			get
			{
				UltraListViewStates state = UltraListViewStates.None;
				if (this.activeItem != null)
					state |= UltraListViewStates.ItemActive;
				if (this.embeddableEditorManager != null && this.embeddableEditorManager.EditModeItem != null)
					state |= UltraListViewStates.ItemInEditMode;
				if (this.ItemSettingsResolved.HasCheckBoxes)
					state |= UltraListViewStates.HasCheckboxes;
				if (this.ItemSettingsResolved.SelectionType != SelectionType.None)
					state |= UltraListViewStates.SupportsSelection;
				if (this.ItemSettingsResolved.SelectionType == SelectionType.Extended)
					state |= UltraListViewStates.SupportsExtendedSelection;
				return state;
			}
		}

		/// <summary>
		/// The column whose Sorting is set, or null.
		/// </summary>
		internal UltraListViewColumnBase SortColumn
		{
			get
			{
				if (this.mainColumn != null && this.mainColumn.Sorting != Sorting.None)
					return this.mainColumn;
				if (this.subItemColumns != null)
				{
					foreach (UltraListViewSubItemColumn column in this.subItemColumns)
					{
						if (column.Sorting != Sorting.None)
							return column;
					}
				}
				return null;
			}
		}

		#endregion View and state

		#region Active item and selection

		public UltraListViewItem ActiveItem
		{
			get
			{
				if (this.activeItem != null && this.activeItem.Control != this)
					this.activeItem = null;
				return this.activeItem;
			}
			set
			{
				if (value != this.activeItem)
				{
					UltraListViewItem oldItem = this.activeItem;
					this.activeItem = value;
					if (oldItem != null)
						this.OnItemStateChange(new UltraListViewItem[] { oldItem }, ItemStates.Active);
					if (value != null)
						this.OnItemStateChange(new UltraListViewItem[] { value }, ItemStates.Active);
					this.NotifyPropChange(PropertyIds.ActiveItem);
				}
			}
		}

		internal void NotifySelectionChanged()
		{
			this.NotifyPropChange(PropertyIds.SelectedItems);
			this.Invalidate();
		}

		internal void OnItemStateChange(UltraListViewItem[] items, ItemStates state)
		{
			this.Invalidate();
		}

		#endregion Active item and selection

		#region Parts

		public UltraListViewEventManager EventManager
		{
			get
			{
				if (this.eventManager == null)
					this.eventManager = new UltraListViewEventManager(this);
				return this.eventManager;
			}
		}

		internal ControlMetrics Metrics
		{
			get
			{
				if (this.metrics == null)
					this.metrics = new ControlMetrics(this);
				return this.metrics;
			}
		}

		internal ItemMetrics ItemMetrics
		{
			get
			{
				if (this.itemMetrics == null)
					this.itemMetrics = new ItemMetrics(this);
				return this.itemMetrics;
			}
		}

		internal GroupMetrics GroupMetrics
		{
			get
			{
				if (this.groupMetrics == null)
					this.groupMetrics = new GroupMetrics(this);
				return this.groupMetrics;
			}
		}

		internal UltraListViewScrollManager ScrollManager
		{
			get
			{
				if (this.scrollManager == null)
					this.scrollManager = new UltraListViewScrollManager(this);
				return this.scrollManager;
			}
		}

		internal UltraListViewSelectionManager SelectionManager
		{
			get
			{
				if (this.selectionManager == null)
					this.selectionManager = new UltraListViewSelectionManager(this);
				return this.selectionManager;
			}
		}

		internal UltraListViewEmbeddableEditorManager EmbeddableEditorManager
		{
			get
			{
				if (this.embeddableEditorManager == null)
					this.embeddableEditorManager = new UltraListViewEmbeddableEditorManager(this);
				return this.embeddableEditorManager;
			}
		}

		internal VisibleItemsCollection VisibleItems
		{
			get
			{
				if (this.visibleItems == null)
					this.visibleItems = new VisibleItemsCollection(this);
				this.visibleItems.VerifyCollection();
				return this.visibleItems;
			}
		}

		internal VisibleGroupsCollection VisibleGroups
		{
			get
			{
				if (this.visibleGroups == null)
					this.visibleGroups = new VisibleGroupsCollection(this);
				this.visibleGroups.VerifyCollection();
				return this.visibleGroups;
			}
		}

		internal VisibleColumnsCollection VisibleColumns
		{
			get
			{
				if (this.visibleColumns == null)
					this.visibleColumns = new VisibleColumnsCollection(this);
				return this.visibleColumns;
			}
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.uiElement == null)
					this.uiElement = new UltraListViewUIElement(this);
				return this.uiElement;
			}
		}

		protected override ComponentRole CreateComponentRole()
		{
			return new UltraListViewRole(this);
		}

		#endregion Parts

		#region Change notifications

		/// <summary>
		/// Items or groups were added or removed: the cached lists are built again.
		/// </summary>
		internal void OnItemsCollectionChanged()
		{
			this.CheckedItems.IsDirty = true;
			this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.GroupItemsCollectionVersion);
			this.DirtyLayout();
		}

		internal void OnColumnsCollectionChanged()
		{
			this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.SubItemsCollectionVersion);
			this.DirtyLayout();
		}

		private void DirtyLayout()
		{
			if (this.visibleItems != null)
				this.visibleItems.IsDirty = true;
			if (this.visibleGroups != null)
				this.visibleGroups.IsDirty = true;
			this.Invalidate();
		}

		/// <summary>
		/// A change in an item, a collection or a settings object: the cached lists and the layout
		/// are built again where it touches them, and the control repaints.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.FindPropId(PropertyIds.CheckState) != null && this.checkedItems != null)
				this.checkedItems.IsDirty = true;
			if (propChange.FindPropId(PropertyIds.Visible) != null || propChange.FindPropId(PropertyIds.Group) != null)
				this.DirtyLayout();
			if (this.metrics != null)
				this.metrics.DirtyContainerSize();
			base.OnSubObjectPropChanged(propChange);
		}

		internal new void OnApplicationStyleChanged()
		{
			base.OnApplicationStyleChanged();
		}

		#endregion Change notifications

		#region Appearance resolution

		internal void ResolveClientAreaAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && appData.BackColor.IsEmpty)
			{
				appData.BackColor = this.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && appData.ForeColor.IsEmpty)
			{
				appData.ForeColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		internal void ResolveColumnHeaderAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && appData.BackColor.IsEmpty)
			{
				appData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && appData.ForeColor.IsEmpty)
			{
				appData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		internal void ResolveGroupAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, UltraListViewApplicationStylingRole role)
		{
			this.ResolveClientAreaAppearance(ref appData, ref requestedProps);
		}

		#endregion Appearance resolution

		#region Layout helpers

		/// <summary>
		/// The client rectangle, less the column headers in the details view when asked.
		/// </summary>
		internal Rectangle GetClientArea(bool excludeColumnHeaders)
		{
			Rectangle rect = this.ClientRectangle;
			if (excludeColumnHeaders && this.view == UltraListViewStyle.Details)
			{
				int headerHeight = this.RowHeight;
				rect.Y += headerHeight;
				rect.Height -= headerHeight;
			}
			return rect;
		}

		internal KeyActionMappingsBase KeyActionMappings
		{
			get { return null; }
		}

		/// <summary>
		/// No key actions are mapped; the plain keys are handled in OnKeyDown.
		/// </summary>
		internal bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			return false;
		}

		internal void SerializationHelper(SerializationInfo info, StreamingContext context)
		{
			if (this.items != null && this.items.Count > 0)
			{
				UltraListViewItem[] array = new UltraListViewItem[this.items.Count];
				this.items.CopyTo(array, 0);
				info.AddValue("Items", array);
			}
			info.AddValue("View", this.view);
		}

		/// <summary>
		/// The number of column headers shown: the visible columns in the Details view, none otherwise.
		/// </summary>
		internal int GetVisibleColumnHeaderCount()
		{
			return this.view == UltraListViewStyle.Details ? this.VisibleColumns.Count : 0;
		}

		internal AccessibleObject CreateAccessibilityInstance(UltraListViewItem item)
		{
			return new UltraListViewItem.ListViewItemAccessibleObject(item);
		}

		internal AccessibleObject CreateAccessibilityInstance(UltraListViewColumnBase column)
		{
			return new UltraListViewColumnBase.ColumnHeaderAccessibleObject(column);
		}

		/// <summary>
		/// Performs a keyboard action on the active item; returns true when it did something.
		/// </summary>
		public bool PerformAction(UltraListViewAction action, bool shiftKeyDown, bool ctlKeyDown)
		{
			UltraListViewItem active = this.ActiveItem;
			VisibleItemsCollection items = this.VisibleItems;
			int index = active == null ? -1 : items.IndexOf(active);
			switch (action)
			{
				case UltraListViewAction.EnterEditMode:
					return active != null && active.BeginEdit();
				case UltraListViewAction.ExitEditModeSaveChanges:
					return active != null && active.EndEdit(false);
				case UltraListViewAction.ExitEditModeDiscardChanges:
					return active != null && active.EndEdit(true);
				case UltraListViewAction.ActivateNext:
				case UltraListViewAction.ActivateBelow:
					if (index + 1 >= items.Count)
						return false;
					this.ActiveItem = items[index + 1];
					return true;
				case UltraListViewAction.ActivatePrevious:
				case UltraListViewAction.ActivateAbove:
					if (index <= 0)
						return false;
					this.ActiveItem = items[index - 1];
					return true;
				case UltraListViewAction.SelectItem:
					return active != null && !this.SelectionManager.SelectItem(active, !ctlKeyDown);
				case UltraListViewAction.SetNextCheckStateForSelectedItems:
					if (active == null || !this.ItemSettingsResolved.HasCheckBoxes || !active.Enabled)
						return false;
					return active.SetCheckState(active.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked, true);
				default:
					return false;
			}
		}

		#endregion Layout helpers

		#region ISelectionManager

		Control ISelectionManager.GetControl() { return this; }
		ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item) { return this.SelectionManager.SelectionStrategy; }
		ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item) { return this.SelectionManager.PivotItem; }
		void ISelectionManager.SetPivotItem(ISelectableItem item, bool isRangeSelect) { this.SelectionManager.PivotItem = item as UltraListViewItem; }

		bool ISelectionManager.ActivateItem(ISelectableItem item)
		{
			this.ActiveItem = item as UltraListViewItem;
			return this.ActiveItem != item;
		}

		bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection) { return this.SelectionManager.SelectItem((UltraListViewItem)item, clearExistingSelection); }
		bool ISelectionManager.UnselectItem(ISelectableItem item, bool clearExistingSelection) { return this.SelectionManager.DeselectItem((UltraListViewItem)item, clearExistingSelection); }
		bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection) { return this.SelectionManager.SelectRange((UltraListViewItem)item, clearExistingSelection, false); }
		bool ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection) { return this.SelectionManager.SelectRange((UltraListViewItem)item, clearExistingSelection, true); }
		bool ISelectionManager.IsItemSelectableWithCurrentSelection(ISelectableItem item) { return this.SelectionManager.CanSelectItem(item as UltraListViewItem); }
		bool ISelectionManager.IsMaxSelectedItemsExceeded(ISelectableItem item) { return false; }
		void ISelectionManager.SetInitialSelection(ISelectableItem item) { this.SelectionManager.InitialSelection.InitializeFrom(this.SelectedItems); }
		void ISelectionManager.ClearInitialSelection() { this.SelectionManager.InitialSelection.Clear(); }
		void ISelectionManager.EnterSnakingMode(ISelectableItem item) { }
		void ISelectionManager.TranslateItem(ref ISelectableItem item) { }

		ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem)
		{
			UltraListViewItem item = this.ItemFromPoint(this.PointToClient(point));
			return item != null ? item : lastItem;
		}

		bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition) { return false; }
		void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo) { }
		void ISelectionManager.OnDragEnd(bool cancelled) { }
		void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo) { }
		bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mouseLoc, ref int timerInterval) { return false; }
		bool ISelectionManager.DoesDragNeedScrollVertical(Point mouseLoc, ref int timerInterval) { return false; }
		void ISelectionManager.DoDragScrollHorizontal(int timerInterval) { }
		void ISelectionManager.DoDragScrollVertical(int timerInterval) { }

		#endregion ISelectionManager

		#region Events

		public event ItemCheckStateChangingEventHandler ItemCheckStateChanging
		{
			add { this.Events.AddHandler(EVENT_ITEMCHECKSTATECHANGING, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMCHECKSTATECHANGING, value); }
		}

		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged
		{
			add { this.Events.AddHandler(EVENT_ITEMCHECKSTATECHANGED, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMCHECKSTATECHANGED, value); }
		}

		public event ItemSelectionChangingEventHandler ItemSelectionChanging
		{
			add { this.Events.AddHandler(EVENT_ITEMSELECTIONCHANGING, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMSELECTIONCHANGING, value); }
		}

		public event ItemSelectionChangedEventHandler ItemSelectionChanged
		{
			add { this.Events.AddHandler(EVENT_ITEMSELECTIONCHANGED, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMSELECTIONCHANGED, value); }
		}

		public event ColumnSortingEventHandler ColumnSorting
		{
			add { this.Events.AddHandler(EVENT_COLUMNSORTING, value); }
			remove { this.Events.RemoveHandler(EVENT_COLUMNSORTING, value); }
		}

		public event ColumnSortedEventHandler ColumnSorted
		{
			add { this.Events.AddHandler(EVENT_COLUMNSORTED, value); }
			remove { this.Events.RemoveHandler(EVENT_COLUMNSORTED, value); }
		}

		public event ColumnResizedEventHandler ColumnResized
		{
			add { this.Events.AddHandler(EVENT_COLUMNRESIZED, value); }
			remove { this.Events.RemoveHandler(EVENT_COLUMNRESIZED, value); }
		}

		/// <summary>
		/// Raises the event that the id names with its arguments.
		/// </summary>
		internal void RaiseEvent(UltraListViewEventIds id, EventArgs e)
		{
			switch (id)
			{
				case UltraListViewEventIds.ItemCheckStateChanging:
					ItemCheckStateChangingEventHandler checkChanging = (ItemCheckStateChangingEventHandler)this.Events[EVENT_ITEMCHECKSTATECHANGING];
					if (checkChanging != null) checkChanging(this, (ItemCheckStateChangingEventArgs)e);
					break;
				case UltraListViewEventIds.ItemCheckStateChanged:
					ItemCheckStateChangedEventHandler checkChanged = (ItemCheckStateChangedEventHandler)this.Events[EVENT_ITEMCHECKSTATECHANGED];
					this.Invalidate();
					if (checkChanged != null) checkChanged(this, (ItemCheckStateChangedEventArgs)e);
					break;
				case UltraListViewEventIds.ItemSelectionChanging:
					ItemSelectionChangingEventHandler selectionChanging = (ItemSelectionChangingEventHandler)this.Events[EVENT_ITEMSELECTIONCHANGING];
					if (selectionChanging != null) selectionChanging(this, (ItemSelectionChangingEventArgs)e);
					break;
				case UltraListViewEventIds.ItemSelectionChanged:
					ItemSelectionChangedEventHandler selectionChanged = (ItemSelectionChangedEventHandler)this.Events[EVENT_ITEMSELECTIONCHANGED];
					if (selectionChanged != null) selectionChanged(this, (ItemSelectionChangedEventArgs)e);
					break;
				case UltraListViewEventIds.ColumnSorting:
					ColumnSortingEventHandler sorting = (ColumnSortingEventHandler)this.Events[EVENT_COLUMNSORTING];
					if (sorting != null) sorting(this, (ColumnSortingEventArgs)e);
					break;
				case UltraListViewEventIds.ColumnSorted:
					ColumnSortedEventHandler sorted = (ColumnSortedEventHandler)this.Events[EVENT_COLUMNSORTED];
					this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.GroupItemsSortCollectionVersion);
					this.Items.Sort();
					if (sorted != null) sorted(this, (ColumnSortedEventArgs)e);
					break;
				case UltraListViewEventIds.ColumnResized:
					ColumnResizedEventHandler resized = (ColumnResizedEventHandler)this.Events[EVENT_COLUMNRESIZED];
					this.Invalidate();
					if (resized != null) resized(this, (ColumnResizedEventArgs)e);
					break;
			}
		}

		#endregion Events

		#region ISupportInitialize

		public void BeginInit()
		{
			this.initializing = true;
		}

		public void EndInit()
		{
			this.initializing = false;
			this.DirtyLayout();
		}

		#endregion ISupportInitialize

		#region Plain drawing and mouse

		private int RowHeight
		{
			get { return this.Font.Height + 4; }
		}

		private bool ShowsCheckBoxes
		{
			get { return this.ItemSettingsResolved.HasCheckBoxes; }
		}

		private int FirstRowTop
		{
			get { return this.view == UltraListViewStyle.Details ? this.RowHeight : 0; }
		}

		/// <summary>
		/// The item drawn at the point, or null.
		/// </summary>
		public UltraListViewItem ItemFromPoint(Point point)
		{
			if (!this.ClientRectangle.Contains(point) || point.Y < this.FirstRowTop)
				return null;
			int row = (point.Y - this.FirstRowTop) / this.RowHeight;
			VisibleItemsCollection items = this.VisibleItems;
			return row >= 0 && row < items.Count ? items[row] : null;
		}

		private Rectangle GetCheckBoxRect(int row)
		{
			int size = Math.Min(13, this.RowHeight - 2);
			int top = this.FirstRowTop + row * this.RowHeight + (this.RowHeight - size) / 2;
			return new Rectangle(3, top, size, size);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(this.Enabled ? this.BackColor : SystemColors.Control);
			int rowHeight = this.RowHeight;
			int textLeft = this.ShowsCheckBoxes ? 20 : 3;

			if (this.view == UltraListViewStyle.Details)
			{
				Rectangle header = new Rectangle(0, 0, this.ClientSize.Width, rowHeight);
				g.FillRectangle(SystemBrushes.Control, header);
				g.DrawLine(SystemPens.ControlDark, 0, rowHeight - 1, this.ClientSize.Width, rowHeight - 1);
				TextRenderer.DrawText(g, this.MainColumn.Text, this.Font, new Rectangle(textLeft, 0, this.ClientSize.Width - textLeft, rowHeight), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}

			VisibleItemsCollection items = this.VisibleItems;
			for (int row = 0; row < items.Count; row++)
			{
				int top = this.FirstRowTop + row * rowHeight;
				if (top > this.ClientSize.Height)
					break;
				UltraListViewItem item = items[row];
				Rectangle rowRect = new Rectangle(0, top, this.ClientSize.Width, rowHeight);
				bool selected = this.SelectedItems.Contains(item);
				Color foreColor = item.Enabled && this.Enabled ? this.ForeColor : SystemColors.GrayText;
				if (selected)
				{
					g.FillRectangle(SystemBrushes.Highlight, rowRect);
					foreColor = SystemColors.HighlightText;
				}
				if (this.ShowsCheckBoxes)
				{
					ButtonState state = item.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal;
					if (!item.Enabled)
						state |= ButtonState.Inactive;
					ControlPaint.DrawCheckBox(g, this.GetCheckBoxRect(row), state | ButtonState.Flat);
				}
				TextRenderer.DrawText(g, item.Text, this.Font, new Rectangle(textLeft, top, this.ClientSize.Width - textLeft, rowHeight), foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
				if (item == this.ActiveItem && this.Focused)
					ControlPaint.DrawFocusRectangle(g, rowRect);
			}

			ControlPaint.DrawBorder(g, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		/// <summary>
		/// A click on an item activates and selects it; a click on its check box toggles it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			this.Focus();
			UltraListViewItem item = this.ItemFromPoint(e.Location);
			if (item == null || !item.Enabled)
				return;
			this.ActiveItem = item;
			if (this.ItemSettingsResolved.SelectionType != SelectionType.None)
				this.SelectionManager.SelectItem(item, (Control.ModifierKeys & Keys.Control) != Keys.Control);
			int row = this.VisibleItems.IndexOf(item);
			if (this.ShowsCheckBoxes && row >= 0 && this.GetCheckBoxRect(row).Contains(e.Location))
				item.CheckState = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
		}

		/// <summary>
		/// Up and down move the active item; the space bar toggles its check box.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Down)
				this.PerformAction(UltraListViewAction.ActivateBelow, e.Shift, e.Control);
			else if (e.KeyCode == Keys.Up)
				this.PerformAction(UltraListViewAction.ActivateAbove, e.Shift, e.Control);
			else if (e.KeyCode == Keys.Space)
				this.PerformAction(UltraListViewAction.SetNextCheckStateForSelectedItems, e.Shift, e.Control);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
		}

		#endregion Plain drawing and mouse
	}

	/// <summary>
	/// Fires the list view's events for its parts.
	/// </summary>
	public class UltraListViewEventManager
	{
		private UltraListView listView;

		internal UltraListViewEventManager(UltraListView listView)
		{
			this.listView = listView;
		}

		internal void FireEvent(UltraListViewEventIds id, EventArgs e)
		{
			this.listView.RaiseEvent(id, e);
		}
	}
}
