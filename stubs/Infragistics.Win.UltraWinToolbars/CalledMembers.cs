// Stand-in: members of the toolbars component's classes that its partial source calls but no file
// declares, generated from the callers (the type each caller hands or expects) and then given the
// plain behaviour their names and callers ask for. Properties keep the value they are given, or
// (where the class holds the value in a field, or it follows from other state) read that field or
// state: HasX says whether X is set, EnabledResolved/IsOpen/VisibleTabs and the like are worked out.
// Members that only repeated (and hid) a member of a base class were dropped, so callers reach the
// base class's one.
//
// Left with nothing to do in a stand-in (they are notifications or hooks, and return nothing):
//  - the manager's native window hooks and subclassers (InstallHook, RemoveHook, CheckFormSystemMenu,
//    CheckIfFormSubclasserNeeded, CheckIfMdiClientSubclasserNeeded, CheckMdiChildWindowState,
//    DeactivateFormSubClasser, DeactivateMdiSubClassers) and SystemMenuTool.PopuplateMenu (the form's
//    native system menu): the stand-in subclasses no window and installs no hook;
//  - NotifyToolbarDragStart / NotifyToolbarDragEnd: nothing in the stand-in listens to toolbar drags;
//  - the designer hooks (MiniToolbarCustomizer, PopupMenuDesignerControl, UltraToolbarsManagerDesigner):
//    design time only;
//  - ToolBase.OnSelectionChanged: an editor's selection change raises no event of the manager;
//  - BringIntoView of ToolBase, RibbonTab and GalleryToolItem: nothing scrolls in the stand-in's layout;
//  - FloatingToolbarWindowBase.OnFloatingToolbarFadeTimer: floating toolbars do not fade in the stand-in;
//  - RibbonTabPageLayoutItem's layout calls (InvalidateLayout, InvalidateLayoutItems, SetCurrentExtent,
//    CalculateItemPositions): the stand-in has no ribbon layout engine (the program shows no ribbon);
//  - ListTool.AddListItemsToAgent and SetSelectedItem: the stand-in's list tool keeps no items or
//    selection of its own;
//  - PagerInfo's scroll button members (IsScrollButtonVisible answers false, GetRoleFromScrollButtonType
//    null): no code creates a PagerInfo, so there is never anything to scroll.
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
		/// <summary>The element about to be laid out becomes the pager's active element.</summary>
		internal void BeforePositionPagerElements(Infragistics.Win.Pager.PagerUIElement element) { this.ActiveElement = element; }
		internal Infragistics.Win.UIElementBorderStyle BorderStyleResolved { get; set; }
		internal int ButtonExtentResolved { get; set; }
		internal Infragistics.Win.UIElementButtonStyle ButtonStyleResolved { get; set; }
		internal Infragistics.Win.AppStyling.UIRole GetRoleFromScrollButtonType(object scrollButtonType) { return default; }
		internal bool IsScrollButtonVisible(bool leftTop, System.Drawing.Size sizeAvailable, bool isFlatMode) { return default; }
		internal System.Windows.Forms.Orientation Orientation { get; set; }
		internal void ProcessScrollButtonClick(Infragistics.Win.Pager.PagerScrollButtonUIElement scrollButtonElement) {  }
		internal void ResolveScrollButtonAppearance(object scrollButtonType, Infragistics.Win.UIElementButtonState buttonState, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps) {  }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ApplicationMenuAreaSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get { return null != this.Appearance; } }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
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
		internal string AccessibleName { get; set; }
		/// <summary>Gives the keyboard to the tool (reached with a key).</summary>
		internal void ActivateToolViaKey(object keyTipProvider, Infragistics.Win.UltraWinToolbars.ToolBase tool)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager && null != tool )
				manager.InternalSetActiveTool( tool, true, false );
		}
		internal int Height { get; set; }
		internal bool Inherited { get; set; }
		// The toolbar keeps no accessible description of its own, so there is never one to save.
		internal bool ShouldSerializeAccessibleDescription() { return false; }
		internal bool ShouldSerializeAccessibleName() { return !string.IsNullOrEmpty( this.AccessibleName ); }
		internal bool ShouldSerializeTools() { return null != this.Tools && this.Tools.Count > 0; }
	}

	partial class ApplicationMenuFooterToolbarSettings
	{
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class ApplicationMenuLeftAreaUIElement
	{
	}

	partial class ApplicationMenuRightAreaUIElement
	{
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
	}

	partial class ButtonToolUIElement
	{
		/// <summary>Drops the hot-tracked look (the mouse has gone elsewhere): the button is drawn again.</summary>
		internal void ClearMouseOver() { this.Invalidate( ); }
	}

	partial class CategoryWrapper
	{
		internal string Text { get; set; }
		internal Infragistics.Win.UltraWinToolbars.CategoryType Type { get; set; }

		internal CategoryWrapper(CategoryType type, string text)
		{
			this.Type = type;
			this.Text = text;
		}

		public override string ToString() { return this.Text; }
	}

	partial class ComboBoxTool
	{
		internal int SelectedIndex { get; set; }
	}

	partial class ContextualTabGroupCollection
	{
		internal void Clear() { this.InternalClear( ); this.DirtyVisibleTabGroups( ); }
		/// <summary>Forgets the count of visible groups so it is counted again when next asked.</summary>
		internal void DirtyVisibleTabGroups() { this.visibleTabGroupsCount = -1; }
		private int visibleTabGroupsCount = -1;
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon ribbon) { this.ribbon = ribbon; }
		internal void RemoveAt(int index) { this.InternalRemove( index ); this.DirtyVisibleTabGroups( ); }
		internal Infragistics.Win.UltraWinToolbars.Ribbon Ribbon { get { return this.ribbon; } }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			foreach ( ContextualTabGroup group in this.List )
				group.SyncAppearances( appearances );
		}
		/// <summary>The number of groups that are shown, counted once until the groups change.</summary>
		internal int VisibleTabGroupsCount
		{
			get
			{
				if ( this.visibleTabGroupsCount < 0 )
				{
					int count = 0;
					foreach ( ContextualTabGroup group in this.List )
						if ( group.VisibleResolved )
							count++;
					this.visibleTabGroupsCount = count;
				}
				return this.visibleTabGroupsCount;
			}
		}
	}

	partial class ContextualTabsCollection
	{
		internal void Clear() { this.InternalClear( ); }
		internal void Initialize(Infragistics.Win.UltraWinToolbars.ContextualTabGroup group) { this.group = group; }
		internal void RemoveAt(int index) { this.InternalRemove( index ); }
	}

	partial class ControlContainerTool
	{
		/// <summary>The size the tool takes when shown as a plain button (image and caption), not as its control.</summary>
		internal System.Drawing.Size CalculateLogicalSizeOfToolInstanceAsButton() { return base.CalculateLogicalSizeOfToolInstance( ); }
		/// <summary>The element showing the tool as a plain button (on a vertical toolbar, where the control does not fit).</summary>
		internal Infragistics.Win.UIElement GetToolbarButtonUIElement(Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UIElement parentElement, Infragistics.Win.UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			return base.GetToolbarUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}
		internal bool IsDesignMode { get; set; }
		internal bool IsToolbarBeingDragged { get; set; }
		internal bool ShouldSerializeCanSetWidth() { return !this.CanSetWidth; }
	}

	partial class ControlContainerToolUIElement
	{
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.ToolBase tool, System.Windows.Forms.Control control)
		{
			this.tool = tool;
			this.control = control;
		}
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
		/// <summary>A double click on a floating toolbar's caption docks the toolbar back at the top.</summary>
		internal void ProcessDoubleClick()
		{
			FloatingToolbarWindowBase window = this.Control as FloatingToolbarWindowBase;
			if ( null == window && null != this.Control )
				window = this.Control.FindForm( ) as FloatingToolbarWindowBase;
			UltraToolbar toolbar = null == window ? null : window.Toolbar;
			if ( null != toolbar && null != toolbar.ToolbarsManager && !toolbar.ToolbarsManager.LockToolbars )
				toolbar.DockedPosition = DockedPosition.Top;
		}
	}

	partial class FloatingToolbarWindow
	{
	}

	partial class FloatingToolbarWindowBase
	{
		/// <summary>Has the window's toolbar laid out and drawn again.</summary>
		internal void DirtyChildElements()
		{
			if ( null != this.UIElement )
				this.UIElement.DirtyChildElements( );
			if ( null != this.DockArea && null != this.DockArea.ControlElement )
				this.DockArea.ControlElement.DirtyChildElements( );
			this.Invalidate( true );
		}
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockArea { get; set; }
		/// <summary>Hands mouse input the manager caught (while dragging the toolbar) to the window.</summary>
		internal void ForwardMouseDownMessage(System.Windows.Forms.MouseEventArgs e) { this.OnMouseDown( e ); }
		internal void ForwardMouseMoveMessage(System.Windows.Forms.MouseEventArgs e) { this.OnMouseMove( e ); }
		internal void ForwardMouseUpMessage(System.Windows.Forms.MouseEventArgs e) { this.OnMouseUp( e ); }
		internal void OnFloatingToolbarFadeTimer() {  }
		/// <summary>Shows the window without taking the activation from the form.</summary>
		internal void ShowNoActivate()
		{
			if ( !this.Visible )
				this.Show( );
		}

		protected override bool ShowWithoutActivation { get { return true; } }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
		internal Infragistics.Win.UIElement UIElement { get; set; }
	}

	partial class GalleryPreviewButtonUIElement
	{
		/// <summary>Acts as if the button were clicked.</summary>
		internal void PerformClick() { this.OnClick( ); }
	}

	partial class GalleryPreviewInfo
	{
		internal int AvailableHeight { get; set; }
		/// <summary>Lets go of the items the preview showed.</summary>
		internal void Dispose() { this.Items = null; }
		/// <summary>The most columns the preview can show: one for each of its items.</summary>
		internal int GetMaxColumnsInPreview() { return null == this.Items ? 0 : this.Items.Count; }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection Items { get; set; }
		/// <summary>The preview item reached from the item by the action (the preview is one row); null when the move leaves the row and wrapping is off.</summary>
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem NavigateFromItem(Infragistics.Win.UltraWinToolbars.GalleryToolItem item, Infragistics.Win.UltraWinToolbars.NavigationAction action, bool wrapAround)
		{
			if ( null == this.Items || 0 == this.Items.Count )
				return null;
			int count = this.Items.Count;
			int index = null == item ? -1 : this.Items.IndexOf( item );
			int target;
			switch ( action )
			{
				case NavigationAction.Left: case NavigationAction.Up: case NavigationAction.PageUp: target = index < 0 ? count - 1 : index - 1; break;
				case NavigationAction.Right: case NavigationAction.Down: case NavigationAction.PageDown: target = index + 1; break;
				case NavigationAction.Home: target = 0; break;
				case NavigationAction.End: target = count - 1; break;
				default: target = index; break;
			}
			if ( target < 0 || target >= count )
			{
				if ( !wrapAround )
					return null;
				target = ( target % count + count ) % count;
			}
			return this.Items[ target ];
		}
	}

	partial class GalleryPreviewUIElement
	{
		/// <summary>The width the preview's borders take, both sides together: the stand-in's preview element
		/// is drawn without a border in every style, so none.</summary>
		internal static int GetTotalBorderWidth(Infragistics.Win.UltraWinToolbars.ToolbarStyle style) { return 0; }
		internal void InitializeElement(Infragistics.Win.UltraWinToolbars.PopupGalleryTool tool) { this.tool = tool; }
	}

	partial class GalleryToolItem
	{
		internal string AccessibleNameResolved { get; set; }
		internal void BringIntoView(Infragistics.Win.UltraWinToolbars.PopupGalleryTool galleryTool, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group, Infragistics.Win.UltraWinToolbars.GalleryArea area) {  }
		/// <summary>The cell the item needs in the group's drop-down: the gallery's item size, widened and
		/// heightened for the title when titles are shown.</summary>
		internal System.Drawing.Size CalculateCellSizeRequired(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group, bool showText)
		{
			Size size = null == group || null == group.GalleryTool ? Size.Empty : group.GalleryTool.ItemSizeInDropDownResolved;
			if ( showText && !string.IsNullOrEmpty( this.Title ) )
			{
				Size text = TextRenderer.MeasureText( this.Title, Control.DefaultFont );
				size = new Size( Math.Max( size.Width, text.Width ), size.Height + text.Height );
			}
			return size;
		}
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem Clone()
		{
			GalleryToolItem clone = new GalleryToolItem( this.Key, this.Title );
			clone.Tag = this.Tag;
			return clone;
		}
		internal int ColumnSpan { get; set; }
		/// <summary>The element that shows the item within the group's element in the gallery; null when it is not shown.</summary>
		internal Infragistics.Win.UIElement GetUIElement(Infragistics.Win.UltraWinToolbars.PopupGalleryTool galleryInstance, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group, Infragistics.Win.UltraWinToolbars.GalleryArea location)
		{
			UIElement groupElement = null == group ? null : group.GetUIElement( galleryInstance, location );
			return null == groupElement ? null : groupElement.GetDescendant( typeof( UIElement ), this );
		}
		/// <summary>Whether the item is the active item of the gallery.</summary>
		internal bool IsActive(Infragistics.Win.UltraWinToolbars.PopupGalleryTool galleryInstance, Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group, Infragistics.Win.UltraWinToolbars.GalleryArea location)
		{
			return this.isActive && null != galleryInstance && galleryInstance.ActiveItem == this;
		}
		/// <summary>The gallery's item collection that holds the item.</summary>
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection ParentCollection { get { return this.PrimaryCollection as GalleryToolItemCollection; } }
		internal void SetIsActiveInternal(bool isActive) { this.isActive = isActive; }
		[NonSerialized]
		private bool isActive;
		internal void SetIsSelectedInternal(bool isSelected) { this.isSelected = isSelected; }
		[NonSerialized]
		private bool isSelected;
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbarSettings Settings { get; set; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			if ( null != this.Settings )
				this.Settings.SyncAppearances( appearances );
		}
		internal void VerifyNotDisposed()
		{
			if ( this.Disposed )
				throw new ObjectDisposedException( this.GetType( ).Name );
		}
		internal void VerifyNotOwned()
		{
			if ( null != this.ParentCollection )
				throw new System.InvalidOperationException( "This item is already owned by another collection." );
		}
	}

	partial class GalleryToolItemGroup
	{
		internal void VerifyNotDisposed()
		{
			if ( this.Disposed )
				throw new ObjectDisposedException( this.GetType( ).Name );
		}
	}

	partial class GalleryToolItemGroupFilter
	{
		internal void VerifyNotDisposed()
		{
			if ( this.Disposed )
				throw new ObjectDisposedException( this.GetType( ).Name );
		}
	}

	partial class GalleryToolItemGroupKeysCollection
	{
		internal void InternalRemoveAt(int index) { this.InternalRemove( index ); }
	}

	partial class GalleryToolItemKeysCollection
	{
		/// <summary>Adds the gallery's item with the key.</summary>
		internal void Add(string key) { this.InternalAdd( this.GalleryTool.Items[ key ] ); }
		internal void AddRange(string[] keys)
		{
			foreach ( string key in keys )
				this.Add( key );
		}
		internal void Clear() { this.InternalClear( ); }
		/// <summary>A copy holding the same items, for the given group.</summary>
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemKeysCollection Clone(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group)
		{
			GalleryToolItemKeysCollection clone = new GalleryToolItemKeysCollection( group );
			clone.GalleryTool = this.GalleryTool;
			clone.List.AddRange( this.List );
			return clone;
		}
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryTool GalleryTool { get; set; }
		internal string[] GetKeys()
		{
			string[] keys = new string[ this.Count ];
			for ( int i = 0; i < keys.Length; i++ )
				keys[ i ] = this[ i ].Key;
			return keys;
		}
		/// <summary>The rows the items take when laid out the given number of columns wide.</summary>
		internal int GetRows(int columns)
		{
			columns = Math.Max( 1, columns );
			return ( this.Count + columns - 1 ) / columns;
		}
		/// <summary>The column (X) and row (Y) of the item when the items are laid out the given number of columns wide; -1, -1 when it is not here.</summary>
		internal System.Drawing.Point GetVirtualLocation(Infragistics.Win.UltraWinToolbars.GalleryToolItem item, int columns)
		{
			int index = this.IndexOf( item );
			if ( index < 0 )
				return new Point( -1, -1 );
			columns = Math.Max( 1, columns );
			return new Point( index % columns, index / columns );
		}
		internal void HookupAllSubObjects()
		{
			foreach ( GalleryToolItem item in this.List )
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		internal void Initialize(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group)
		{
			this.group = group;
			this.GalleryTool = null == group ? null : group.GalleryTool;
		}
		internal void Insert(int index, string key) { this.InternalInsert( index, this.GalleryTool.Items[ key ] ); }
		/// <summary>The item reached from the item by the action, with the items laid out the given number
		/// of columns wide. With no start item the first (or, going back, the last) item is reached, in the
		/// starting column if one is given. Null when the move leaves the items and wrapping is off.</summary>
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItem NavigateFromItem(Infragistics.Win.UltraWinToolbars.GalleryToolItem item, Infragistics.Win.UltraWinToolbars.NavigationAction action, int startingColumn, bool wrapAround, int columns)
		{
			int count = this.Count;
			if ( 0 == count )
				return null;
			columns = Math.Max( 1, columns );
			int index = null == item ? -1 : this.IndexOf( item );
			if ( index < 0 )
			{
				bool backwards = action == NavigationAction.Up || action == NavigationAction.Left || action == NavigationAction.PageUp || action == NavigationAction.End;
				if ( backwards )
				{
					int last = count - 1;
					if ( startingColumn >= 0 )
						last = Math.Min( last, ( this.GetRows( columns ) - 1 ) * columns + startingColumn );
					return this[ last ];
				}
				return this[ startingColumn >= 0 ? Math.Min( count - 1, startingColumn ) : 0 ];
			}
			int target;
			switch ( action )
			{
				case NavigationAction.Left: target = index - 1; break;
				case NavigationAction.Right: target = index + 1; break;
				case NavigationAction.Up: case NavigationAction.PageUp: target = index - columns; break;
				case NavigationAction.Down: case NavigationAction.PageDown: target = index + columns; break;
				case NavigationAction.Home: target = 0; break;
				case NavigationAction.End: target = count - 1; break;
				default: target = index; break;
			}
			if ( target < 0 || target >= count )
			{
				if ( !wrapAround )
					return null;
				target = ( target % count + count ) % count;
			}
			return this[ target ];
		}
		internal void Remove(string key)
		{
			int index = this.IndexOf( key );
			if ( index >= 0 )
				this.InternalRemove( index );
		}
		internal void RemoveAt(int index) { this.InternalRemove( index ); }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal void UnhookAllSubObjects()
		{
			foreach ( GalleryToolItem item in this.List )
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}
	}

	partial class GalleryToolMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.PopupGalleryTool GalleryTool { get; set; }
		internal void SetSizeInternal(System.Drawing.Size size) { this.Size = size; }
	}

	partial class GrabHandleUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get; set; }
	}

	partial interface IToolbarCustomizer
	{
		void CloseToolContextMenus();
		void DisplayNewToolContextMenu(Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool placeHolderTool, System.Drawing.Point point);
		void DisplayToolbarList(System.Drawing.Point point);
		void DisplayToolContextMenu(Infragistics.Win.UltraWinToolbars.ToolBase tool, System.Drawing.Point point);
		void DragItemEnd(Infragistics.Win.UltraWinToolbars.DragItemType itemType);
		void DragItemStart(Infragistics.Win.UltraWinToolbars.DragItemType itemType);
		bool ExpandToolbarsToDisplayAllTools { get; set; }
		bool IsCustomizeDialogHandle(System.IntPtr handle);
		bool IsEnabled { get; set; }
		bool IsPointInCurrentOpenSubForm(System.Drawing.Point pt);
		bool IsPointOverCustomizer(System.Drawing.Point screenPt);
		bool IsPointOverPopupMenu(System.Drawing.Point screenPt);
		void OnApplicationMenuButtonClicked();
		void OnContextualTabGroupClicked(object contextualTabGroup);
		void OnEnterCustomizeMode(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager);
		void OnExitCustomizeMode();
		void OnGalleryGroupClicked(Infragistics.Win.UltraWinToolbars.GalleryToolItemGroup group);
		void OnGalleryItemClicked(Infragistics.Win.UltraWinToolbars.GalleryToolItem item);
		void OnNewCustomizeToolSelected(object tool, System.Drawing.Point mousePoint);
		void OnRibbonGroupClicked(Infragistics.Win.UltraWinToolbars.RibbonGroup group);
		void OnTabClicked(Infragistics.Win.UltraWinToolbars.RibbonTab tab);
		void OnToolbarClicked(Infragistics.Win.UltraWinToolbars.UltraToolbarBase toolbar);
		object SelectedObject { get; set; }
		void SetCapture(object setOn);
		bool ShouldDisplayInsertionPoint(Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UIElement element);
		bool ShouldDisplayNewToolPlaceHolder(object toolsOwner);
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
		internal bool ShouldSerializeButtonGroup() { return !string.IsNullOrEmpty( this.ButtonGroup ); }
		internal bool ShouldSerializeMaxWidth() { return 0 != this.MaxWidth; }
		internal bool ShouldSerializeMinWidth() { return 0 != this.MinWidth; }
		internal bool ShouldSerializeSpring() { return DefaultableBoolean.Default != this.Spring; }
		internal Infragistics.Win.DefaultableBoolean Spring { get; set; }
	}

	partial class KeyTip
	{
		/// <summary>Lets go of the key tip's provider.</summary>
		internal void Dispose() { this.provider = null; }
		/// <summary>The height of a key tip: a line of the menu font with a pixel of border above and below.</summary>
		internal static int GetKeyTipHeight(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager)
		{
			Font font = null == manager || null == manager.MenuFont ? Control.DefaultFont : manager.MenuFont;
			return font.Height + 2;
		}
		internal string Value { get; set; }
	}

	partial class KeyTipCollection
	{
		/// <summary>The key tip of the provider; null when none here has it.</summary>
		internal Infragistics.Win.UltraWinToolbars.KeyTip Search(Infragistics.Win.UltraWinToolbars.IKeyTipProvider provider)
		{
			foreach ( KeyTip keyTip in this )
				if ( keyTip.Provider == provider )
					return keyTip;
			return null;
		}
	}

	partial class KeyTipForm
	{
		internal void RefreshVisibleKeyTips() { this.Invalidate( ); }
	}

	partial class ListTool
	{
		internal void AddListItemsToAgent(Infragistics.Win.UltraWinToolbars.MenuItemsCollection menuItems, Infragistics.Win.UltraWinToolbars.ToolBase tool, bool tabbedMdi) {  }
		internal bool DisplayCheckmark { get; set; }
		/// <summary>Where an item's key tip is shown: at the list tool's element (the items have no elements of
		/// their own in the stand-in); the origin when the tool is not shown.</summary>
		internal System.Drawing.Point GetKeyTipLocation(Infragistics.Win.UltraWinToolbars.ListToolItem item)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UIElement element = null == manager ? null : manager.GetUIElement( typeof( UIElement ), this );
			return null == element ? Point.Empty : element.Rect.Location;
		}
		/// <summary>Whether the item is one of this list tool's items (and so shown with it).</summary>
		internal bool IsDisplayed(Infragistics.Win.UltraWinToolbars.ListToolItem item) { return null != item && item.ListTool == this; }
		internal void SetSelectedItem(Infragistics.Win.UltraWinToolbars.ListToolItem item) {  }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDisplayed { get; set; }
	}

	partial class ListToolItemsCollection
	{
		internal Infragistics.Win.UltraWinToolbars.ListTool ListTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class MaskedEditTool
	{
	}

	partial class MaskedEditToolBase
	{
		internal bool IsInEditMode { get; set; }
	}

	partial class MdiParentMainMenuBar
	{
		internal sbyte Height { get; set; }
	}

	partial class MenuItemBase
	{
		internal System.Windows.Forms.AccessibleObject AccessibilityObject { get; set; }
		/// <summary>Makes the item the active (highlighted) one and redraws it.</summary>
		internal void Activate()
		{
			this.DrawAsActive = true;
			if ( null != this.UIElement )
				this.UIElement.Invalidate( );
		}
		internal bool AllowResize { get; set; }
		internal System.Drawing.Size CachedSize { get; set; }
		/// <summary>Closes the drop-down of the item's tool, if it has one open.</summary>
		internal void CloseDropDown(bool delay)
		{
			PopupToolBase popupTool = null == this.Tool ? null : this.Tool.PopupTool;
			if ( null != popupTool )
				popupTool.CloseDropDown( );
		}
		internal void Deactivate()
		{
			this.DrawAsActive = false;
			if ( null != this.UIElement )
				this.UIElement.Invalidate( );
		}
		/// <summary>Shows the customizer's context menu for the item's tool at the screen point.</summary>
		internal void DisplayCustomizeContextMenu(System.Drawing.Point screenPoint)
		{
			UltraToolbarsManager manager = null == this.Tool ? null : this.Tool.ToolbarsManager;
			if ( null != manager && null != manager.CustomizeDialog )
				manager.CustomizeDialog.DisplayToolContextMenu( this.Tool, screenPoint );
		}
		internal void Dispose()
		{
			this.UIElement = null;
			this.Tool = null;
			this.Disposed = true;
		}
		internal bool DrawAsActive { get; set; }
		internal Infragistics.Win.UltraWinToolbars.IKeyTipProvider DropDownKeyTipProvider { get; set; }
		/// <summary>The image area of the item's element: the square at its left end.</summary>
		internal System.Drawing.Rectangle GetImageRect(Infragistics.Win.UIElement element)
		{
			if ( null == element )
				return Rectangle.Empty;
			Rectangle rect = element.Rect;
			return new Rectangle( rect.X, rect.Y, rect.Height, rect.Height );
		}
		internal System.Collections.ICollection GetKeyTipProviders()
		{
			IKeyTipProvider[] providers = null == this.Tool ? null : this.Tool.GetKeyTipProviders( );
			return null == providers ? new IKeyTipProvider[ 0 ] : providers;
		}
		/// <summary>The height the item needs: that of its tool's image and caption, at least its minimum size.</summary>
		internal int GetRequiredHeight(int width)
		{
			int height = null == this.Tool ? 0 : this.Tool.CalculateLogicalSizeOfToolInstance( ).Height;
			return Math.Max( height, this.MinimumSize.Height );
		}
		internal int Index { get; set; }
		internal bool IsBeingCustomized { get; set; }
		internal bool IsFirstInGroupResolved { get; set; }
		internal bool IsInEditMode { get; set; }
		internal bool IsMnemonic(char charCode) { return null != this.Tool && this.Tool.IsMnemonic( charCode ); }
		internal bool IsOpen { get; set; }
		internal bool IsPopup { get; set; }
		internal System.Drawing.Size MaximumSize { get; set; }
		internal System.Drawing.Size MinimumSize { get; set; }
		internal System.Drawing.Size Padding { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ContextualTabGroupCollection ParentCollection { get; set; }
		internal System.Drawing.Size PreferredMinimumSize { get; set; }
		internal System.Drawing.Size PreferredSize { get; set; }
		/// <summary>Enter on the item clicks its tool; says whether the key was used.</summary>
		internal bool ProcessEnterKey() { return null != this.Tool && this.Tool.OnEnterKeyPressed( ); }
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
		internal bool HasAppearance { get { return null != this.Appearance; } }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class MergedToolsCollection
	{
	}

	partial class MiniToolbar
	{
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
		/// <summary>A new window for the mini toolbar: a borderless window holding a floating docking area for it.</summary>
		internal static Infragistics.Win.UltraWinToolbars.MiniToolbarWindow Create(Infragistics.Win.UltraWinToolbars.MiniToolbar miniToolbar)
		{
			MiniToolbarWindow window = new MiniToolbarWindow( miniToolbar, true );
			window.FormBorderStyle = FormBorderStyle.None;
			window.ShowInTaskbar = false;
			UltraToolbarsDockArea dockArea = new UltraToolbarsDockArea( );
			dockArea.DockedPosition = DockedPosition.Floating;
			dockArea.Dock = DockStyle.Fill;
			window.Controls.Add( dockArea );
			if ( null != miniToolbar )
				dockArea.ToolbarsManager = miniToolbar.ToolbarsManager;
			window.DockArea = dockArea;
			return window;
		}
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockArea { get; set; }
		internal Infragistics.Win.UltraWinToolbars.MiniToolbar MiniToolbar { get { return this.miniToolbar; } }
		internal Infragistics.Win.UIElement UIElement { get; set; }
		internal int ZeroDistance { get; set; }
	}

	partial class MinimizeRibbonMenuItem
	{
	}

	partial class MinimizeRibbonUIElement
	{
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
		internal void AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents accEvent, int childID) { this.AccessibilityNotifyClients( accEvent, childID ); }
		internal Infragistics.Win.ControlUIElementBase ControlElement { get; set; }
		internal System.Drawing.Size InitialSize { get; set; }
		internal System.Drawing.Size MaximumDropDownSize { get; set; }
		internal System.Drawing.Size MinimumDropDownSize { get; set; }
		internal void TakeFocus() { this.Focus( ); }
	}

	partial class PopupControlContainerAgent
	{
	}

	partial class PopupControlContainerTool
	{
	}

	partial class PopupControlContainerToolBase
	{
	}

	partial class PopupGalleryGroupAreaUIElement
	{
		/// <summary>Lays out and redraws the area again.</summary>
		internal void Update() { this.DirtyChildElements( ); }
	}

	partial class PopupGalleryTool
	{
		internal void InitializeMenuAgent(Infragistics.Win.UltraWinToolbars.PopupGalleryAgent agent) { base.MenuAgent = agent; }
		internal bool IsSerializing { get; set; }
	}

	partial class PopupMenuAgent
	{
	}

	partial class PopupMenuControl
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class PopupMenuItemAreaUIElement
	{
		internal void InitializeElement(object agent) { this.agent = agent as MenuAgentBase; }
	}

	partial class PopupMenuTool
	{
		/// <summary>Whether the menu is drawn as the active one: while its drop-down is open.</summary>
		internal bool GetDrawAsActiveHelper(bool considerActiveTool)
		{
			if ( this.IsOpen )
				return true;
			return considerActiveTool && null != this.ToolbarsManager && this.ToolbarsManager.ActiveTool == this;
		}
		internal bool IsMdiChildMenu { get; set; }
		internal bool IsReplacedByMdiChildMenu { get; set; }
		/// <summary>Refreshes the drop-down's contents when the menu's tools changed since it was last filled.</summary>
		internal void RefreshDropDownIfToolsWereChanged()
		{
			if ( this.Tools.Version == this.toolsVersionShown )
				return;
			this.toolsVersionShown = this.Tools.Version;
			this.RefreshDropDownContents( );
		}
		[NonSerialized]
		private int toolsVersionShown;
		internal void ResolveAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed)
		{
			this.ResolveAppearance( false, ref appearance, ref requestedProps, drawAsActive, drawAsPressed );
		}
		internal Infragistics.Win.UltraWinToolbars.MenuSettings Settings { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbarSettingsResolved SettingsResolved { get; set; }
	}

	partial class PopupRibbonGroupTool
	{
		/// <summary>Opens the group's drop-down at the mouse, on the manager's container.</summary>
		internal void DropDown()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			Control owner = null == manager ? null : manager.DockWithinContainer;
			if ( null == owner )
				return;
			this.DropDown( owner, Control.MousePosition, Rectangle.Empty, DropDownPosition.BelowExclusionRect, false, true, false, true, null );
		}
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup Group { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroup UnderlyingGroup { get; set; }
	}

	partial class PopupToolAgentBase
	{
		internal System.Windows.Forms.Control SourceControl { get; set; }
	}

	partial class PopupToolBase
	{
		internal bool DisplayDropDownArrowSegmented { get; set; }
		/// <summary>The control the drop-down belongs to: the control the tool was clicked on, else the manager's container.</summary>
		internal System.Windows.Forms.Control GetDropDownOwner(System.Windows.Forms.Control control)
		{
			if ( null != control )
				return control;
			return null == this.ToolbarsManager ? null : this.ToolbarsManager.DockWithinContainer;
		}
		/// <summary>Where the drop-down opens for a tool shown in the (screen) rectangle: below it, or to its right on a vertical toolbar.</summary>
		internal System.Drawing.Point GetDropDownPoint(System.Drawing.Rectangle exclusionRect)
		{
			return this.IsOnVerticalToolbar ? new Point( exclusionRect.Right, exclusionRect.Top ) : new Point( exclusionRect.Left, exclusionRect.Bottom );
		}
		internal bool HasPopupToolbar { get { return null != this.PopupToolbar; } }
		internal void HideToolTip()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
				manager.HideToolTip( this );
		}
		internal bool IsMenuAgentCreated { get; set; }
		/// <summary>Whether the tool's drop-down is showing.</summary>
		internal bool IsOpen { get { return null != this.dropDownList && this.dropDownList.Visible; } }
		internal bool IsOpening { get; set; }
		internal Infragistics.Win.UltraWinToolbars.MenuAgentBase MenuAgent { get; set; }
		internal bool OverlapMenuBorders { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar PopupToolbar { get; set; }
		/// <summary>As the tool's ResolveAppearance; drawAsPressed is the tool's pressed state, the last argument (the drop-down button's part) changes nothing here.</summary>
		internal void ResolveAppearance(bool editArea, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool drawAsActive, object drawAsPressed, object buttonInfo)
		{
			this.ResolveAppearance( editArea, ref appearance, ref requestedProps, drawAsActive, drawAsPressed is bool && (bool)drawAsPressed );
		}
	}

	partial class PopupToolUIElement
	{
		/// <summary>The area a menu's drop-down must leave uncovered: the tool's own rectangle, whatever the position.</summary>
		internal static System.Drawing.Rectangle GetMenuDropDownExclusionRect(System.Drawing.Rectangle exclusionRect, Infragistics.Win.DropDownPosition dropDownPosition) { return exclusionRect; }
	}

	partial class ProgressBarTool
	{
		internal bool IsInEditMode { get; set; }
	}

	partial class QatCustomizeHeaderMenuItem
	{
		internal System.Drawing.Size MeasureString(ref Infragistics.Win.AppearanceData appearance, object font, string text)
		{
			if ( null != this.ToolbarsManager )
				return this.ToolbarsManager.MeasureString( ref appearance, font as Font, text );
			return TextRenderer.MeasureText( text ?? string.Empty, font as Font ?? Control.DefaultFont );
		}
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QatCustomizeHeaderUIElement
	{
	}

	partial class QatCustomizeMenuTool
	{
	}

	partial class QatCustomizeToolMenuItem
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
	}

	partial class QatQuickCustomizeTool
	{
		/// <summary>The quick access toolbar the tool customizes (given to its constructor).</summary>
		internal Infragistics.Win.UltraWinToolbars.QuickAccessToolbar Toolbar { get { return this.toolbar; } }
	}

	partial class QuickAccessToolbar
	{
		internal string AccessibleName { get; set; }
		/// <summary>The height the toolbar needs: that of its tallest tool (only the visible ones when asked).</summary>
		internal int CalcHeight(bool visibleToolsOnly)
		{
			int height = 0;
			foreach ( ToolBase tool in this.Tools )
			{
				if ( visibleToolsOnly && !tool.VisibleResolved )
					continue;
				height = Math.Max( height, tool.CalculateLogicalSizeOfToolInstance( ).Height );
			}
			return height;
		}
		internal bool Inherited { get; set; }
		internal int MinimumWidth { get; set; }
		// The toolbar keeps no accessible description of its own, so there is never one to save.
		internal bool ShouldSerializeAccessibleDescription() { return false; }
		internal bool ShouldSerializeAccessibleName() { return !string.IsNullOrEmpty( this.AccessibleName ); }
		/// <summary>Refuses a change to an inherited quick access toolbar while its manager is in design mode.</summary>
		internal void VerifyCanBeModified()
		{
			if ( this.Inherited && null != this.ToolbarsManager && this.ToolbarsManager.IsDesignMode )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_113" ) );
		}
		internal int Width { get; set; }
	}

	partial class QuickAccessToolbarAddRemoveMenuItem
	{
	}

	partial class QuickAccessToolbarAddRemoveUIElement
	{
	}

	partial class QuickAccessToolbarPositionMenuItem
	{
	}

	partial class QuickAccessToolbarPositionUIElement
	{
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
	}

	partial class QuickCustomizeToolUIElement
	{
		/// <summary>The element's appearance, for its child elements that draw like it.</summary>
		internal void InitAppearanceInternal(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps) { this.InitAppearance( ref appearance, ref requestedProps ); }
	}

	partial class RelativeHiddenToolbarInfo
	{
		/// <summary>Finds the toolbar of the same key in the manager (as after loading); false when the manager has none.</summary>
		internal bool Initialize(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager)
		{
			if ( null == manager || null == this.toolbar || !manager.Toolbars.Exists( this.toolbar.Key ) )
				return false;
			this.toolbar = manager.Toolbars[ this.toolbar.Key ];
			return true;
		}
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get { return this.toolbar; } set { this.toolbar = value; } }
	}

	partial class ResolveDockWithinContainerDialog
	{
		internal System.Windows.Forms.Control SelectedDockWithinContainer { get; set; }
	}

	partial class RibbonButtonGroupUIElement
	{
		internal void Initialize(Infragistics.Win.UltraWinToolbars.ButtonGroupLayoutItem layoutItem) { this.layoutItem = layoutItem; }
	}

	partial class RibbonCaptionAreaUIElement
	{
		internal System.Drawing.Rectangle captionAreaRectIncludingContextualTabGroups;
	}

	partial class RibbonContainerLayoutItem
	{
	}

	partial class RibbonGroup
	{
		internal void VerifyNotDisposed()
		{
			if ( this.Disposed )
				throw new ObjectDisposedException( this.GetType( ).Name );
		}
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
		/// <summary>Disposes every group in the collection.</summary>
		internal void DisposeCollectionItems()
		{
			foreach ( RibbonGroup group in this.List.ToArray( ) )
				group.Dispose( );
		}
		internal void InternalRemoveAt(int index) { this.InternalRemove( index ); }
	}

	partial class RibbonGroupDialogBoxLauncherUIElement
	{
		internal bool ForceMouseOver { get; set; }
	}

	partial class RibbonGroupLayoutItem
	{

		/// <summary>The first tool of the group that is visible and can take the keyboard, as a ribbon item; null when there is none.</summary>
		internal Infragistics.Win.UltraWinToolbars.RibbonItem GetFirstActivatableItem(bool visibleOnly)
		{
			if ( null == this.Group )
				return null;
			ToolBase tool = this.Group.Tools.GetNextTool( null, visibleOnly, true, false, false );
			return null == tool ? null : new RibbonItem( RibbonItemType.RibbonTool, tool );
		}
		internal bool IsCollapsed { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonLayoutPhase LayoutPhase { get; set; }
		internal void SetIsCollapsed(bool isCollapsed) { this.IsCollapsed = isCollapsed; }
	}

	partial class RibbonGroupMenuAgent
	{
	}

	partial class RibbonGroupSettings
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get { return null != this.Appearance; } }
		/// <summary>Merges the settings' appearance of the kind asked for; these settings keep only the group's general appearance.</summary>
		internal void MergeAppearance(Infragistics.Win.UltraWinToolbars.RibbonGroupSettings.AppearanceIds appearanceId, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			if ( appearanceId == AppearanceIds.Appearance && this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );
		}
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
		/// <summary>Gives the tab its two back colours (where still asked for and not set) so the first lies
		/// at the edge the tabs hang from: swapped for tabs at the bottom or on the right.</summary>
		internal static void AdjustAppearancePropertiesForTabOrientation(Infragistics.Win.UltraWinTabs.TabOrientation orientation, System.Drawing.Color color, System.Drawing.Color color2, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			bool swap = orientation == Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft || orientation == Infragistics.Win.UltraWinTabs.TabOrientation.BottomRight
				|| orientation == Infragistics.Win.UltraWinTabs.TabOrientation.RightTop || orientation == Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom;
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = swap ? color2 : color;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{
				appearance.BackColor2 = swap ? color : color2;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}
		}
		internal Infragistics.Win.UltraWinToolbars.RibbonTab AttachedParentTab { get; set; }
		internal void BringIntoView() {  }
		/// <summary>Closes the drop-downs the tab's groups have open.</summary>
		internal void CloseAllOpenSubmenus() { this.CloseAllOpenSubmenus( null ); }
		/// <summary>Closes the drop-downs the tab's groups have open, except those of the given group.</summary>
		internal void CloseAllOpenSubmenus(Infragistics.Win.UltraWinToolbars.RibbonGroup exceptGroup)
		{
			if ( null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.Groups )
				if ( group != exceptGroup )
					group.CloseAllOpenSubmenus( null );
		}
		internal Infragistics.Win.UltraWinToolbars.ContextualTabGroup ContextualTabGroup { get; set; }
		internal int ContextualTabGroupIndex { get; set; }
		/// <summary>Has the tab's groups laid out again.</summary>
		internal void DirtyAllMetrics() { this.InvalidateGroupLayouts( true ); }
		/// <summary>Takes out the groups MergeMdiChildTab brought in.</summary>
		internal void DisconnectMergedGroups()
		{
			if ( null == this.mergedGroups || null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.mergedGroups )
				this.Groups.List.Remove( group );
			this.mergedGroups = null;
		}
		/// <summary>The first tool of the tab's groups that is visible and can take the keyboard, as a ribbon item; null when there is none.</summary>
		internal Infragistics.Win.UltraWinToolbars.RibbonItem GetFirstActivatableItem(bool visibleOnly)
		{
			if ( null == this.Groups )
				return null;
			foreach ( RibbonGroup group in this.Groups )
			{
				ToolBase tool = group.Tools.GetNextTool( null, visibleOnly, true, false, false );
				if ( null != tool )
					return new RibbonItem( RibbonItemType.RibbonTool, tool );
			}
			return null;
		}
		/// <summary>Adds the tab's groups whose caption has the mnemonic to the list.</summary>
		internal void GetGroupsThatMatchMnemonic(char charCode, System.Collections.ArrayList groupsForThisMnemonic)
		{
			if ( null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.Groups )
				if ( group.IsMnemonic( charCode ) )
					groupsForThisMnemonic.Add( group );
		}

		/// <summary>Adds the tools of the tab's groups whose caption has the mnemonic to the list.</summary>
		internal void GetToolsThatMatchMnemonic(char charCode, System.Collections.ArrayList toolsForThisMnemonic)
		{
			if ( null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.Groups )
				group.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
		}
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupCollection Groups { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupSettings GroupSettings { get; set; }
		internal bool HasGroupSettings { get { return null != this.GroupSettings; } }
		internal bool HasSettings { get { return null != this.Settings; } }
		/// <summary>Hides the controls the tab's groups show (the tab is no longer selected).</summary>
		internal void HideContainedControls()
		{
			if ( null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.Groups )
				group.HideContainedControls( );
		}
		/// <summary>Listens to the changes of the tab's groups and settings again (as after loading).</summary>
		internal void HookupAllSubObjects()
		{
			if ( null != this.Groups )
			{
				foreach ( RibbonGroup group in this.Groups )
					group.HookupAllSubObjects( );
			}
			if ( this.HasSettings )
			{
				this.Settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.Settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			if ( this.HasGroupSettings )
			{
				this.GroupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.GroupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		internal bool Inherited { get; set; }
		/// <summary>Makes this (parent) tab the merge tab for the child form's tab: it takes its caption and stands for it.</summary>
		internal void InitializeMdiMergeTabFromChild(Infragistics.Win.UltraWinToolbars.RibbonTab childTab)
		{
			this.IsMdiMergeTab = true;
			this.UnderlyingTab = childTab;
			this.Caption = childTab.Caption;
			childTab.AttachedParentTab = this;
		}
		/// <summary>Sets the tab of the MDI child form this merged tab stands for (null: none).</summary>
		internal void InternalSetUnderlyingTab(object tab) { this.UnderlyingTab = tab as RibbonTab; }
		/// <summary>Has the layout of each of the tab's groups worked out again.</summary>
		internal void InvalidateGroupLayouts(bool invalidateItems)
		{
			if ( null == this.Groups )
				return;
			foreach ( RibbonGroup group in this.Groups )
				group.InvalidateLayout( );
		}
		internal bool IsDefaultNonSelectedHotTrackedAppearance { get; set; }
		internal bool IsMdiMergeTab { get; set; }
		/// <summary>Whether the character is the tab caption's mnemonic (the letter after a single &amp;).</summary>
		internal bool IsMnemonic(char charCode)
		{
			string caption = this.Caption;
			if ( string.IsNullOrEmpty( caption ) )
				return false;
			for ( int i = 0; i < caption.Length - 1; i++ )
			{
				if ( caption[ i ] != '&' )
					continue;
				if ( caption[ i + 1 ] == '&' )
				{
					i++;
					continue;
				}
				return char.ToUpperInvariant( caption[ i + 1 ] ) == char.ToUpperInvariant( charCode );
			}
			return false;
		}
		internal Infragistics.Win.UltraWinToolbars.RibbonTabPageLayoutItem Layout { get; set; }
		/// <summary>Shows the child form's tab groups in this tab (MDI merging) until DisconnectMergedGroups.</summary>
		internal void MergeMdiChildTab(Infragistics.Win.UltraWinToolbars.RibbonTab childTab)
		{
			if ( null == childTab || null == childTab.Groups || null == this.Groups )
				return;
			if ( null == this.mergedGroups )
				this.mergedGroups = new ArrayList( );
			foreach ( RibbonGroup group in childTab.Groups )
			{
				if ( this.Groups.List.Contains( group ) )
					continue;
				this.Groups.List.Add( group );
				this.mergedGroups.Add( group );
			}
			childTab.AttachedParentTab = this;
		}
		[NonSerialized]
		private ArrayList mergedGroups;
		internal int MergeOrderResolved { get; set; }
		internal void OnCustomizeModeBegin()
		{
			if ( null != this.Groups )
				foreach ( RibbonGroup group in this.Groups )
					group.OnCustomizeModeBegin( );
		}
		internal void OnCustomizeModeEnd()
		{
			if ( null != this.Groups )
				foreach ( RibbonGroup group in this.Groups )
					group.OnCustomizeModeEnd( );
		}
		/// <summary>The child form's manager left its MDI parent: the tab no longer stands for a parent's tab.</summary>
		internal void OnMdiParentManagerDetached()
		{
			this.AttachedParentTab = null;
			this.DisconnectMergedGroups( );
		}
		/// <summary>The ribbon item an arrow key moves to from a tool item: the next (right, down) or previous
		/// (left, up) tool of the same collection, going round; null for other items or keys.</summary>
		internal static Infragistics.Win.UltraWinToolbars.RibbonItem ProcessArrowKey(System.Windows.Forms.Keys keyCode, Infragistics.Win.UltraWinToolbars.RibbonItem item)
		{
			ToolBase tool = null == item ? null : item.Context as ToolBase;
			ToolsCollectionBase tools = null == tool ? null : tool.ParentCollection;
			if ( null == tools )
				return null;
			ToolBase next;
			switch ( keyCode )
			{
				case Keys.Right: case Keys.Down: next = tools.GetNextTool( tool, true, true, true, false ); break;
				case Keys.Left: case Keys.Up: next = tools.GetPreviousTool( tool, true, true, true, false ); break;
				default: return null;
			}
			return null == next ? null : new RibbonItem( item.ItemType, next );
		}
		/// <summary>The font of a tab in the state, as the role gives it for that state (selected, hot-tracked).</summary>
		internal static Infragistics.Win.AppearanceData ResolveTabFontAppearance(Infragistics.Win.UltraWinTabs.TabState state, Infragistics.Win.UltraWinToolbars.RibbonTabSettings settings, Infragistics.Win.AppStyling.UIRole role, Infragistics.Win.AppStyling.ResolutionOrderInfo order)
		{
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			Infragistics.Win.AppStyling.RoleState roleState = Infragistics.Win.AppStyling.RoleState.Normal;
			if ( 0 != ( state & Infragistics.Win.UltraWinTabs.TabState.Selected ) )
				roleState |= Infragistics.Win.AppStyling.RoleState.Selected;
			if ( 0 != ( state & Infragistics.Win.UltraWinTabs.TabState.Hot ) )
				roleState |= Infragistics.Win.AppStyling.RoleState.HotTracked;
			if ( null != role )
				role.ResolveAppearance( ref appearance, ref requestedProps, roleState );
			return appearance;
		}
		internal Infragistics.Win.UltraWinToolbars.Ribbon Ribbon { get; set; }
		internal int ScrollPosition { get; set; }
		/// <summary>Gives the keyboard focus to an item within the tab, through the ribbon.</summary>
		internal void SetNestedItemWithFocus(Infragistics.Win.UltraWinToolbars.RibbonItem item, bool bringIntoView)
		{
			if ( null != this.Ribbon )
				this.Ribbon.SetNestedItemWithFocus( item, bringIntoView );
		}
		internal Infragistics.Win.UltraWinToolbars.RibbonTabSettings Settings { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonTab UnderlyingTab { get; set; }
		/// <summary>Refuses a change to an inherited tab while its manager is in design mode.</summary>
		internal void VerifyCanBeModified()
		{
			if ( this.Inherited && null != this.ToolbarsManager && this.ToolbarsManager.IsDesignMode )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_113" ) );
		}
		internal bool VisibleResolved { get; set; }
	}

	partial class RibbonTabAreaUIElement
	{
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon ribbon) { this.ribbon = ribbon; }
	}

	partial class RibbonTabCollection
	{
		/// <summary>Adds a new tab with the key and hands it back.</summary>
		internal Infragistics.Win.UltraWinToolbars.RibbonTab Add(string key)
		{
			RibbonTab tab = new RibbonTab( key );
			this.InternalAdd( tab );
			this.DirtyVisibleTabs( );
			return tab;
		}
		internal void Clear() { this.InternalClear( ); this.DirtyVisibleTabs( ); }
		/// <summary>Forgets the list of visible tabs so it is built again when next asked.</summary>
		internal void DirtyVisibleTabs() { this.visibleTabs = null; }
		private ArrayList visibleTabs;
		internal void Initialize(Infragistics.Win.UltraWinToolbars.Ribbon ribbon) { this.ribbon = ribbon; }
		internal void RemoveAt(int index) { this.InternalRemove( index ); this.DirtyVisibleTabs( ); }
		/// <summary>Moves the tab to just before or just after the other tab.</summary>
		internal void RepositionTab(Infragistics.Win.UltraWinToolbars.RibbonTab tab, Infragistics.Win.UltraWinToolbars.RibbonTab relativeTab, Infragistics.Win.UltraWinTabs.TabManager.RelativePosition position)
		{
			if ( tab == relativeTab || !this.List.Contains( tab ) || !this.List.Contains( relativeTab ) )
				return;
			this.List.Remove( tab );
			int index = this.List.IndexOf( relativeTab );
			if ( position == Infragistics.Win.UltraWinTabs.TabManager.RelativePosition.After )
				index++;
			this.List.Insert( index, tab );
			this.DirtyVisibleTabs( );
		}
		internal void Sort(System.Collections.IComparer comparer) { this.List.Sort(comparer); }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			foreach ( RibbonTab tab in this.List )
			{
				if ( tab.HasSettings )
					tab.Settings.SyncAppearances( appearances );
				if ( tab.HasGroupSettings )
					tab.GroupSettings.SyncAppearances( appearances );
				if ( null != tab.Groups )
					tab.Groups.SyncAppearances( appearances );
			}
		}
		/// <summary>The tabs that are shown, in order; built once until the tabs change.</summary>
		internal System.Collections.IList VisibleTabs
		{
			get
			{
				if ( null == this.visibleTabs )
				{
					this.visibleTabs = new ArrayList( );
					foreach ( RibbonTab tab in this.List )
						if ( tab.VisibleResolved )
							this.visibleTabs.Add( tab );
				}
				return this.visibleTabs;
			}
		}
		internal int VisibleTabsCount { get { return this.VisibleTabs.Count; } }
	}

	partial class RibbonTabItemToolbar
	{
		/// <summary>Has the toolbar's docking area lay it out again.</summary>
		internal void DirtyLayout()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UltraToolbarsDockArea dockArea = null == manager ? null : manager.GetToolbarDockArea( this );
			if ( null != dockArea && null != dockArea.ControlElement )
				dockArea.ControlElement.DirtyChildElements( );
		}
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetNextTool(Infragistics.Win.UltraWinToolbars.ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			return this.Tools.GetNextTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false );
		}
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetPreviousTool(Infragistics.Win.UltraWinToolbars.ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			return this.Tools.GetPreviousTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false );
		}
		internal int Height { get; set; }
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			foreach ( ToolBase tool in this.Tools )
				tool.SyncAppearances( appearances );
		}
		internal int Width { get; set; }
	}

	partial class RibbonTabItemUIElement
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonTab TabItem { get; set; }
	}

	partial class RibbonTabMenuAgent
	{
	}

	partial class RibbonTabPageLayoutItem
	{
		internal Infragistics.Win.UltraWinToolbars.RibbonGroupMenuAgent GroupMenuAgent { get; set; }
		internal void InvalidateLayoutItems() {  }
		internal Infragistics.Win.UltraWinToolbars.GalleryToolItemCollection Items { get; set; }
		internal Infragistics.Win.UltraWinToolbars.RibbonLayoutPhase LayoutPhase { get; set; }
		internal void SetCurrentExtent(int extent) {  }
	}

	partial class RibbonTabPageUIElement
	{
		/// <summary>Sets the element up to show the tab's page.</summary>
		internal void Initialize(Infragistics.Win.UltraWinToolbars.RibbonTab tab) { this.Initialize( tab, null ); }
		/// <summary>Sets the element up to show the tab's page (the group menu agent whose drop-down shows it changes nothing here).</summary>
		internal void Initialize(Infragistics.Win.UltraWinToolbars.RibbonTab tab, Infragistics.Win.UltraWinToolbars.RibbonGroupMenuAgent groupMenuAgent)
		{
			this.tab = tab;
			this.DirtyChildElements( );
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if ( null != this.tab && type.IsInstanceOfType( this.tab ) )
				return this.tab;
			return base.GetContext( type, checkParentElementContexts );
		}

		private RibbonTab tab;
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
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			foreach ( ToolBase tool in this.List )
				tool.SyncAppearances( appearances );
		}
		/// <summary>Refuses a new key for the tool when another root tool already has it.</summary>
		internal void ValidateKeyChange(Infragistics.Win.UltraWinToolbars.ToolBase tool, string newKey)
		{
			this.ValidateKey( newKey, tool );
		}
	}

	partial class SettingsBase
	{
		internal bool HasEditAppearance { get { return null != this.editAppearance; } }
		internal bool HasToolAppearance { get { return null != this.toolAppearance; } }
		internal bool HasHotTrackAppearance { get { return null != this.HotTrackAppearance; } }
		internal bool HasPressedAppearance { get { return null != this.PressedAppearance; } }
		internal Infragistics.Win.AppearanceBase HotTrackAppearance { get; set; }
		internal Infragistics.Win.AppearanceBase PressedAppearance { get; set; }
		/// <summary>Settings can be changed when the object that owns them can.</summary>
		internal void VerifyCanBeModified()
		{
			if ( this.Owner is UltraToolbar )
				((UltraToolbar)this.Owner).VerifyCanBeModified( );
			else if ( this.Owner is QuickAccessToolbar )
				((QuickAccessToolbar)this.Owner).VerifyCanBeModified( );
			else if ( this.Owner is RibbonTab )
				((RibbonTab)this.Owner).VerifyCanBeModified( );
			else if ( this.Owner is RibbonGroup )
				((RibbonGroup)this.Owner).VerifyCanBeModified( );
			else if ( this.Owner is ContextualTabGroup )
				((ContextualTabGroup)this.Owner).VerifyCanBeModified( );
		}

		/// <summary>Merges the settings' appearance for the phase: the tool appearance in the tool phase,
		/// the hot-track and pressed appearances in theirs.</summary>
		internal void ResolveAppearance(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase phase, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			switch ( phase )
			{
				case AppearanceResolutionPhase.Tool:
					this.ToolAppearance.MergeData( ref appearance, ref requestedProps );
					break;
				case AppearanceResolutionPhase.HotTrack:
					if ( this.HasHotTrackAppearance )
						this.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
					break;
				case AppearanceResolutionPhase.Pressed:
					if ( this.HasPressedAppearance )
						this.PressedAppearance.MergeData( ref appearance, ref requestedProps );
					break;
			}
		}
	}

	partial class SharedProps
	{
		internal string KeyTip { get; set; }
		internal int MaxWidth { get; set; }
		internal int MinWidth { get; set; }
		internal bool ShouldSerializeMaxWidth() { return 0 != this.MaxWidth; }
		internal bool ShouldSerializeMinWidth() { return 0 != this.MinWidth; }
		internal bool ShouldSerializeSpring() { return this.Spring; }
		/// <summary>Shared properties can be changed when their root tool can.</summary>
		internal void VerifyCanBeModified()
		{
			if ( null != this.RootTool )
				this.RootTool.VerifyCanBeModified( );
		}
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
		internal object ActualOwner { get; set; }
		internal System.IntPtr Handle { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SystemMenuSource MenuSource { get { return this.menuSource; } set { this.menuSource = value; } }
		internal void PopuplateMenu(bool a0) {  }
	}

	partial class TaskPaneToolbarLabelTool
	{
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar OwningTaskPaneToolbar { get; set; }
	}

	partial class TearawayToolBase
	{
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
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachedParentTool { get { return this.attachedParentTool; } set { this.attachedParentTool = value; } }
		/// <summary>Attaches this instance to its underlying tool, as the instance that tool currently shows
		/// its state through, and hands back the instance that was attached before (so the caller can attach
		/// it again afterwards); null when there was none or it was this one.</summary>
		internal Infragistics.Win.UltraWinToolbars.ToolBase AttachToUnderlyingTool()
		{
			ToolBase underlying = this.UnderlyingTool;
			if ( null == underlying )
				return null;
			ToolBase previous = underlying.attachedInstance;
			underlying.attachedInstance = this;
			this.AttachedParentTool = underlying == this ? null : underlying;
			if ( null != previous && previous != this )
			{
				previous.AttachedParentTool = null;
				return previous;
			}
			return null;
		}
		[NonSerialized]
		private ToolBase attachedInstance;
		internal System.Drawing.Rectangle Bounds { get; set; }
		internal void BringIntoView() {  }
		private bool bumpedFromToolbar;
		/// <summary>The tool's width: its spring width when it springs (and that is asked for), else the width
		/// its image and caption need; kept within its minimum and maximum widths.</summary>
		internal int CalculateWidthResolved(bool considerSpring)
		{
			int width = considerSpring && this.SpringResolved && this.SpringWidth > 0
				? this.SpringWidth
				: this.CalculateLogicalSizeOfToolInstance( ).Width;
			int min = this.MinWidthResolved;
			int max = this.MaxWidthResolved;
			if ( width < min )
				width = min;
			if ( max > 0 && width > max )
				width = max;
			return width;
		}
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
		/// <summary>Takes the tool off the collection that holds it.</summary>
		internal void Delete()
		{
			ToolsCollectionBase collection = this.ParentCollection;
			if ( null != collection )
				collection.Remove( this );
		}
		/// <summary>Has the tool's size worked out again: the dock area showing its toolbar measures its rows again,
		/// sizes itself to them and rebuilds its elements (a menu measures its tools each time it opens).</summary>
		internal void DirtyMetrics()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UltraToolbarBase toolbar = this.OwningToolbarInternal;
			if ( null == manager || null == toolbar )
				return;
			UltraToolbarsDockArea dockArea = manager.GetToolbarDockArea( toolbar );
			if ( null != dockArea )
				dockArea.DirtyChildElements( );
		}
		/// <summary>Redraws what shows the tool: the toolbar (or docking area) it is on.</summary>
		internal void DirtyOwnerElements()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UltraToolbarBase toolbar = this.OwningToolbarInternal;
			if ( null == manager || null == toolbar )
				return;
			UltraToolbarsDockArea dockArea = manager.GetToolbarDockArea( toolbar );
			if ( null != dockArea && null != dockArea.ControlElement )
				dockArea.ControlElement.DirtyChildElements( );
		}
		/// <summary>The accessibility default action: clicks the tool, as its shortcut key does.</summary>
		internal void DoDefaultActionInternal()
		{
			if ( this.EnabledResolved )
				this.OnShortcutKeyPressed( );
		}
		/// <summary>Whether the tool is enabled (its shared Enabled property).</summary>
		internal bool EnabledResolved { get { return null == this.SharedProps || this.SharedProps.Enabled; } }
		/// <summary>Whether the instance has properties of its own.</summary>
		internal bool HasInstanceProps { get { return null != this.instanceProps; } }
		/// <summary>Puts the tool in edit mode (its editor takes the keyboard); the manager keeps it as the tool being edited.</summary>
		internal void EnterEditMode(bool selectAll)
		{
			this.EnterEditMode( EnterEditModeSource.Unspecified, selectAll, false );
		}
		internal void EnterEditMode(Infragistics.Win.UltraWinToolbars.EnterEditModeSource source, bool selectAll, bool fromMouse)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( this.IsToolInEditMode || !this.EnabledResolved || null == manager )
				return;
			if ( null != manager.ToolBeingEdited && manager.ToolBeingEdited != this && !manager.ToolBeingEdited.ExitEditMode( false, false ) )
				return;
			this.IsToolInEditMode = true;
			manager.ToolBeingEdited = this;
			manager.FireEvent( ToolbarEventIds.AfterToolEnterEditMode, new ToolEventArgs( this ) );
		}
		/// <summary>Takes the tool out of edit mode; says whether it is out of it.</summary>
		internal bool ExitEditMode(bool cancel, bool force)
		{
			if ( !this.IsToolInEditMode )
				return true;
			this.IsToolInEditMode = false;
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
			{
				if ( manager.ToolBeingEdited == this )
					manager.ToolBeingEdited = null;
				manager.FireEvent( ToolbarEventIds.AfterToolExitEditMode, new ToolEventArgs( this ) );
			}
			return true;
		}
		/// <summary>The element type that shows the tool on a vertical toolbar: the same as on a horizontal one.</summary>
		internal System.Type GetVerticalToolbarUIElementType() { return this.GetToolbarUIElementType( ); }
		internal bool Inherited { get; set; }
		internal bool InheritedResolved { get; set; }
		/// <summary>Cuts the instance loose from the tool it was attached to or taken from (as when its manager leaves an MDI parent).</summary>
		internal void InternalDetach()
		{
			ToolBase parent = this.AttachedParentTool;
			if ( null != parent && parent.attachedInstance == this )
				parent.attachedInstance = null;
			this.AttachedParentTool = null;
			this.underlyingTool = null;
		}
		internal bool IsArrangedVertically { get; set; }
		internal bool IsEditValueNullable { get; set; }
		internal bool IsHiddenByMdiMerge { get; set; }
		internal bool IsInstanceInherited { get; set; }
		internal bool IsLargeRibbonTool { get; set; }
		internal bool IsMdiMergeTool { get; set; }
		internal bool IsOnQat { get; set; }
		/// <summary>Whether the instance sits on a vertical (left or right docked) toolbar.</summary>
		internal bool IsOnVerticalToolbar { get { return null != this.OwningToolbarInternal && this.OwningToolbarInternal.IsVertical; } }
		internal bool IsOrientationSwitched { get; set; }
		internal bool IsPressed { get; set; }
		internal bool IsSpecialTool { get; set; }
		internal bool IsToolInEditMode { get; set; }
		/// <summary>Whether the instance is shown vertically: on a vertical toolbar.</summary>
		internal bool IsVertical { get { return this.IsOnVerticalToolbar; } }
		internal string KeyboardShortcut { get; set; }
		internal string KeyTip { get; set; }
		/// <summary>Enter on the tool with the keyboard focus clicks it; says whether the key was used.</summary>
		internal bool OnEnterKeyPressed()
		{
			if ( !this.EnabledResolved )
				return false;
			this.OnShortcutKeyPressed( );
			return true;
		}
		/// <summary>The tool's mnemonic (its caption's underlined letter) clicks it; says whether the key was used.</summary>
		internal bool OnMnemonicPressed()
		{
			return this.OnEnterKeyPressed( );
		}
		internal void OnSelectionChanged() {  }
		/// <summary>The editor of the tool changed its value: fires ToolValueChanged.</summary>
		internal void OnValueChanged()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.ToolValueChanged, new ToolEventArgs( this ) );
		}
		internal object OwnerInternal { get; set; }
		internal bool OwnerIsPopup { get; set; }
		internal bool OwnerIsToolbarInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupMenuTool OwningMenuInternal { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupToolBase PopupTool { get { return this as Infragistics.Win.UltraWinToolbars.PopupToolBase; } }
		/// <summary>Sets the tool's run-time state back: its customized visibility, grouping and usage, and its click count.</summary>
		internal void ResetState()
		{
			this.customizedVisible = DefaultableBoolean.Default;
			this.customizedIsFirstInGroup = DefaultableBoolean.Default;
			this.customizedRecentlyUsed = DefaultableBoolean.Default;
			this.clickCount = 0;
			this.DirtyMetrics( );
		}
		internal int ResizableExtentResolved { get; set; }
		/// <summary>Merges the tool's own appearances for the phase, as it is placed (menu, ribbon group or toolbar).</summary>
		internal void ResolveToolAppearance(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase phase, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			bool isMenu = this.OwnerIsMenuInternal;
			this.ResolveToolLevelAppearanceHelper( phase, ref appearance, ref requestedProps, false, isMenu, !isMenu && this.OwnerIsRibbonGroup );
		}
		/// <summary>Merges the tool's appearances (its large-image ones when asked, else its small-image ones)
		/// for the phase: the one for where it is placed first, then the general one.</summary>
		internal void ResolveToolLevelAppearanceHelper(Infragistics.Win.UltraWinToolbars.AppearanceResolutionPhase phase, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool useLargeImages, bool isMenu, bool isRibbonGroup)
		{
			if ( null == this.SharedProps )
				return;
			ToolAppearances appearances = useLargeImages ? this.SharedProps.AppearancesLarge : this.SharedProps.AppearancesSmall;
			if ( null == appearances )
				return;
			switch ( phase )
			{
				case AppearanceResolutionPhase.HotTrack:
					if ( isMenu && appearances.HasHotTrackAppearanceOnMenu )
						appearances.HotTrackAppearanceOnMenu.MergeData( ref appearance, ref requestedProps );
					else if ( isRibbonGroup && appearances.HasHotTrackAppearanceOnRibbonGroup )
						appearances.HotTrackAppearanceOnRibbonGroup.MergeData( ref appearance, ref requestedProps );
					else if ( !isMenu && !isRibbonGroup && appearances.HasHotTrackAppearanceOnToolbar )
						appearances.HotTrackAppearanceOnToolbar.MergeData( ref appearance, ref requestedProps );
					if ( appearances.HasHotTrackAppearance )
						appearances.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
					break;
				case AppearanceResolutionPhase.Pressed:
					if ( isMenu && appearances.HasPressedAppearanceOnMenu )
						appearances.PressedAppearanceOnMenu.MergeData( ref appearance, ref requestedProps );
					else if ( isRibbonGroup && appearances.HasPressedAppearanceOnRibbonGroup )
						appearances.PressedAppearanceOnRibbonGroup.MergeData( ref appearance, ref requestedProps );
					else if ( !isMenu && !isRibbonGroup && appearances.HasPressedAppearanceOnToolbar )
						appearances.PressedAppearanceOnToolbar.MergeData( ref appearance, ref requestedProps );
					if ( appearances.HasPressedAppearance )
						appearances.PressedAppearance.MergeData( ref appearance, ref requestedProps );
					break;
				default:
					if ( isMenu && appearances.HasAppearanceOnMenu )
						appearances.AppearanceOnMenu.MergeData( ref appearance, ref requestedProps );
					else if ( isRibbonGroup && appearances.HasAppearanceOnRibbonGroup )
						appearances.AppearanceOnRibbonGroup.MergeData( ref appearance, ref requestedProps );
					else if ( !isMenu && !isRibbonGroup && appearances.HasAppearanceOnToolbar )
						appearances.AppearanceOnToolbar.MergeData( ref appearance, ref requestedProps );
					if ( appearances.HasAppearance )
						appearances.Appearance.MergeData( ref appearance, ref requestedProps );
					break;
			}
		}
		/// <summary>Sets the size the tool is shown at (on a ribbon).</summary>
		internal void SetCurrentToolSize(object sizeInfo) { this.CurrentToolSizeInfo = sizeInfo as ToolSizeInfo; }

		/// <summary>Reports the property change of the tool (for its sub objects, which cannot call NotifyPropChange themselves).</summary>
		internal void CallNotifyPropChange(Enum propId) { this.NotifyPropChange( propId ); }

		internal void CallNotifyPropChange(Enum propId, Infragistics.Shared.PropChangeInfo trigger) { this.NotifyPropChange( propId, trigger ); }

		/// <summary>The size of the text in the appearance's font (or the given font) through the manager; with no manager, in the default font.</summary>
		internal System.Drawing.Size MeasureString(ref Infragistics.Win.AppearanceData appearance, object font, string text)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
				return manager.MeasureString( ref appearance, font as Font, text );
			return TextRenderer.MeasureText( text ?? string.Empty, font as Font ?? Control.DefaultFont );
		}

		/// <summary>The tool's appearance as drawn: its pressed, then hot-tracked appearance when so drawn, then
		/// its own appearance, then the manager's appearance; each fills only what is still asked for.</summary>
		internal void ResolveAppearance(bool editArea, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed)
		{
			bool isMenu = this.OwnerIsMenuInternal;
			bool isRibbonGroup = !isMenu && this.OwnerIsRibbonGroup;
			UltraToolbarsManager manager = this.ToolbarsManager;
			bool largeImages = null != manager && ( isMenu ? manager.UseLargeImagesOnMenu : manager.UseLargeImagesOnToolbar );
			if ( drawAsPressed )
				this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps, largeImages, isMenu, isRibbonGroup );
			if ( drawAsActive )
				this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps, largeImages, isMenu, isRibbonGroup );
			this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps, largeImages, isMenu, isRibbonGroup );
			if ( null != manager && manager.HasAppearance )
				manager.Appearance.MergeData( ref appearance, ref requestedProps );
		}
		/// <summary>Makes this instance the one that shows the tool's control (moving the control onto the given
		/// docking area), or, with false, gives that up.</summary>
		internal void SetToolWithContainedControl(bool showsControl, object dockArea)
		{
			this.InternalSetToolWithContainedControl( showsControl ? this : null );
			Control control = this.Control;
			Control parent = dockArea as Control;
			if ( showsControl && null != control && null != parent && control.Parent != parent )
				parent.Controls.Add( control );
		}
		internal int SpringWidth { get; set; }
		internal string StatusTextResolved { get; set; }
		private Infragistics.Win.UltraWinToolbars.ToolBase underlyingTool;
		/// <summary>Refuses a change to a tool that cannot be modified (an inherited tool at design time).</summary>
		internal void VerifyCanBeModified()
		{
			if ( !this.CanBeModified )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_113" ) );
		}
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
	}

	partial class ToolPropsBase
	{
	}

	partial class ToolWrapper
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase Tool { get; set; }

		internal ToolWrapper(ToolBase tool) { this.Tool = tool; }

		/// <summary>The tool as the list shows it: its caption without the mnemonic marks, else its key.</summary>
		public override string ToString()
		{
			string caption = null == this.Tool.SharedProps ? null : this.Tool.SharedProps.Caption;
			return string.IsNullOrEmpty( caption ) ? this.Tool.Key : caption.Replace( "&&", "\u0001" ).Replace( "&", string.Empty ).Replace( "\u0001", "&" );
		}
	}

	partial class ToolbarSettings
	{
		internal bool ForceSerialization { get; set; }
		internal Infragistics.Win.DefaultableBoolean ShowToolTips { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyle { get; set; }
		internal Infragistics.Win.DefaultableBoolean UseLargeImages { get; set; }
	}

	partial class ToolbarSettingsBase
	{
		internal Infragistics.Win.AppearanceBase Appearance { get; set; }
		internal bool HasAppearance { get { return null != this.Appearance; } }
	}

	partial class ToolbarUIElement
	{
		/// <summary>Where the point lies within the toolbar's element (the offset kept while the toolbar is dragged); the point itself when the toolbar has no element.</summary>
		internal static System.Drawing.Point GetToolbarDragOffset(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar, object toolbarElement, System.Drawing.Point point)
		{
			UIElement element = toolbarElement as UIElement;
			if ( null == element )
				return point;
			return new Point( point.X - element.Rect.X, point.Y - element.Rect.Y );
		}
		/// <summary>A double click on a docked toolbar's grab area floats it; on a floating toolbar's caption it docks it back at the top.</summary>
		internal void ProcessDoubleClick()
		{
			UltraToolbar toolbar = this.Toolbar;
			if ( null == toolbar || null == toolbar.ToolbarsManager || toolbar.ToolbarsManager.LockToolbars )
				return;
			toolbar.DockedPosition = toolbar.DockedPosition == DockedPosition.Floating ? DockedPosition.Top : DockedPosition.Floating;
		}
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar { get { return this.toolbar as UltraToolbar; } }
	}

	partial class ToolbarsCollection
	{
		/// <summary>Places the toolbars on the manager's docking areas, one side after the other.</summary>
		internal void AddToolbarsToDockAreas()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null == manager )
				return;
			manager.AddToolbarsToDockArea( DockedPosition.Top );
			manager.AddToolbarsToDockArea( DockedPosition.Bottom );
			manager.AddToolbarsToDockArea( DockedPosition.Left );
			manager.AddToolbarsToDockArea( DockedPosition.Right );
		}
	}

	partial class ToolbarsEventManager
	{
	}

	partial class ToolsCollection
	{
		/// <summary>Marks the collection as changed, so those that cached what it held look again.</summary>
		internal void BumpVersion() { this.Version++; }
	}

	partial class ToolsCollectionBase
	{
		/// <summary>Whether a tool with the key was in the collection before any customizing.</summary>
		internal bool IsKeyInUnCustomizedList(string key)
		{
			this.VerifyUncustomizedToolsCached( false );
			foreach ( string uncustomizedKey in this.uncustomizedToolKeys )
				if ( string.Equals( uncustomizedKey, key, StringComparison.OrdinalIgnoreCase ) )
					return true;
			return false;
		}
		/// <summary>The tool whose control is the given control or holds it; null when no tool here does.</summary>
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetToolThatContainsControl(System.Windows.Forms.Control containedControl)
		{
			if ( null == containedControl )
				return null;
			foreach ( ToolBase tool in this.List )
			{
				Control control = tool.Control;
				if ( null != control && ( control == containedControl || control.Contains( containedControl ) ) )
					return null != tool.ToolWithContainedControl ? tool.ToolWithContainedControl : tool;
			}
			return null;
		}
		internal bool OwnerIsApplicationMenuArea { get; set; }
		internal bool OwnerIsPopupMenu { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ApplicationMenuArea OwningApplicationMenuArea { get; set; }
		internal bool SynchronizeUnCustomizedTools { get; set; }
		internal int Version { get; set; }
	}

	partial class UltraTaskPaneToolbar
	{
		/// <summary>Gives the keyboard to the task pane: to its content control when it has one.</summary>
		internal void Activate(bool selectNextControl)
		{
			Control pager = this.PagerContentControl;
			if ( null != pager && pager.CanFocus )
				pager.Focus( );
		}
		internal bool AllowNavigationViaMenuResolved { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolbarCloseButtonTool CloseButtonTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigateHomeTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigateNextTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigatePreviousTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigationLabelTool { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase NavigationMenuTool { get; set; }
		/// <summary>Keeps the pager control made to scroll the task pane's content.</summary>
		internal void OnPagerControlCreated(Infragistics.Win.Pager.UltraPagerContentControl pager) { this.PagerContentControl = pager; }
		internal System.Windows.Forms.Control PagerContentControl { get; set; }
		/// <summary>Moves the task pane's pager control onto the docking area the task pane now sits on.</summary>
		internal void ReparentPagerControl(Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea dockArea, bool visible)
		{
			Control pager = this.PagerContentControl;
			if ( null == pager || null == dockArea )
				return;
			if ( pager.Parent != dockArea )
				dockArea.Controls.Add( pager );
			pager.Visible = visible;
		}
		internal Infragistics.Win.UltraWinToolbars.ToolBase SelectedTaskPaneTool { get; set; }
		internal bool ShowHeaderLabelInToolbar { get; set; }
		internal bool ShowHomeButtonInToolbar { get; set; }
		internal bool ShowNavigationMenuInToolbar { get; set; }
		internal bool ShowNextPreviousButtonInToolbar { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar UnderlyingTaskPaneToolbar { get; set; }
		internal bool WasEnterInvokedForContentControl { get; set; }
	}

	partial class UltraToolbar
	{
		internal bool Inherited { get; set; }
		internal bool InitialDockPending { get; set; }
		/// <summary>Forgets that tools were bumped off the toolbar for lack of room (they are laid out again).</summary>
		internal void InternalClearBumpedFlag() { this.ToolsHaveBeenBumped = false; }
		internal bool ShouldSerializeIsMainMenuBar() { return this.IsMainMenuBar; }
		/// <summary>Refuses a change to a toolbar that cannot be modified (an inherited toolbar at design time).</summary>
		internal void VerifyCanBeModified()
		{
			if ( !this.CanBeModified )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_113" ) );
		}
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
		/// <summary>Brings a child docked to fill the container to the front, so it is laid out after (inside) the docking areas.</summary>
		internal void CheckForFillControl(System.Windows.Forms.Control container)
		{
			if ( null == container )
				return;
			foreach ( Control child in container.Controls )
			{
				if ( child.Dock == DockStyle.Fill && !( child is UltraToolbarsDockArea ) )
				{
					child.BringToFront( );
					break;
				}
			}
		}
		internal void CheckFormSystemMenu() {  }
		internal void CheckIfFormSubclasserNeeded() {  }
		internal void CheckIfFormSubclasserNeeded(bool a0) {  }
		internal void CheckIfMdiClientSubclasserNeeded(System.Windows.Forms.Form form) {  }
		internal void CheckMdiChildWindowState() {  }
		private Infragistics.Shared.SubObjectPropChangeEventHandler childToolbarPropChangeHandler;
		/// <summary>Drops the cached bitmaps (disposing them when asked) so they are loaded again when next needed.</summary>
		internal void ClearBitmapCache(bool dispose)
		{
			for ( int i = 0; i < this.cachedBitmaps.Length; i++ )
			{
				if ( dispose && null != this.cachedBitmaps[ i ] )
					this.cachedBitmaps[ i ].Dispose( );
				this.cachedBitmaps[ i ] = null;
			}
		}
		/// <summary>Takes the keyboard focus off the ribbon's item, when there is a ribbon.</summary>
		internal void ClearRibbonItemWithFocus()
		{
			if ( null != this.ribbon )
				this.ribbon.ClearItemWithFocus( );
		}
		internal static System.Guid COMBOBOX_TOOLID { get; set; }
		private System.ComponentModel.IContainer container;
		private bool containerSetOnAncestorForm;
		internal static System.Guid CONTROLCONTAINER_TOOLID { get; set; }
		/// <summary>Gives the container a docking area on each of its four sides for this manager, where it has none yet.</summary>
		internal void CreateDockingAreas(System.Windows.Forms.Control container)
		{
			if ( null == container )
				return;
			DockedPosition[] positions = { DockedPosition.Left, DockedPosition.Right, DockedPosition.Top, DockedPosition.Bottom };
			foreach ( DockedPosition position in positions )
			{
				UltraToolbarsDockArea existing = this.dockAreas[ (int)position ];
				if ( null != existing && existing.Parent == container && !existing.IsDisposed )
					continue;
				UltraToolbarsDockArea dockArea = new UltraToolbarsDockArea( );
				dockArea.DockedPosition = position;
				container.Controls.Add( dockArea );
				dockArea.ToolbarsManager = this;
			}
		}
		/// <summary>A new window that floats the toolbar: it holds a floating docking area for the toolbar and
		/// belongs to the container's form.</summary>
		internal Infragistics.Win.UltraWinToolbars.FloatingToolbarWindowBase CreateFloatingToolbarWindow(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar)
		{
			FloatingToolbarWindow window = new FloatingToolbarWindow( );
			window.Toolbar = toolbar;
			window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			window.ShowInTaskbar = false;
			window.Text = null == toolbar ? string.Empty : toolbar.Text;
			UltraToolbarsDockArea dockArea = new UltraToolbarsDockArea( );
			dockArea.DockedPosition = DockedPosition.Floating;
			dockArea.Dock = DockStyle.Fill;
			window.Controls.Add( dockArea );
			dockArea.ToolbarsManager = this;
			window.DockArea = dockArea;
			Form form = this.FindForm( );
			if ( null != form )
				window.Owner = form;
			this.FloatingWindows.Add( window );
			return window;
		}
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
		/// <summary>Takes this manager's docking areas off their container and disposes them.</summary>
		internal void DestroyDockingAreas()
		{
			for ( int i = 0; i < this.dockAreas.Length; i++ )
			{
				UltraToolbarsDockArea dockArea = this.dockAreas[ i ];
				this.dockAreas[ i ] = null;
				if ( null == dockArea || dockArea.IsDisposed )
					continue;
				if ( null != dockArea.Parent )
					dockArea.Parent.Controls.Remove( dockArea );
				dockArea.Dispose( );
			}
		}
		/// <summary>Closes and disposes the window that floats the toolbar.</summary>
		internal void DestroyFloatingWindowForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar)
		{
			if ( null == this.floatingWindows )
				return;
			foreach ( FloatingToolbarWindowBase window in this.floatingWindows.ToArray( ) )
			{
				if ( window.Toolbar != toolbar )
					continue;
				this.floatingWindows.Remove( window );
				window.Dispose( );
			}
		}
		/// <summary>Closes and disposes every floating toolbar window.</summary>
		internal void DestroyFloatingWindows()
		{
			if ( null == this.floatingWindows )
				return;
			foreach ( FloatingToolbarWindowBase window in this.floatingWindows.ToArray( ) )
				window.Dispose( );
			this.floatingWindows.Clear( );
		}
		/// <summary>Removes and disposes the pager control that scrolls a task pane toolbar's content.</summary>
		internal void DestroyPagerControlForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar)
		{
			this.DestroyPagerControlForToolbar( toolbar, null );
		}
		/// <summary>Removes and disposes the task pane toolbar's pager control; with a docking area given, only when the pager sits on it.</summary>
		internal void DestroyPagerControlForToolbar(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar, object dockArea)
		{
			UltraTaskPaneToolbar taskPane = toolbar as UltraTaskPaneToolbar;
			if ( null == taskPane || null == taskPane.PagerContentControl )
				return;
			Control pager = taskPane.PagerContentControl;
			if ( null != dockArea && pager.Parent != dockArea )
				return;
			taskPane.PagerContentControl = null;
			if ( null != pager.Parent )
				pager.Parent.Controls.Remove( pager );
			pager.Dispose( );
		}
		internal void DestroyToolbarPagerControls()
		{
			foreach ( UltraToolbar toolbar in this.Toolbars )
				this.DestroyPagerControlForToolbar( toolbar );
		}
		/// <summary>Takes the MDI child's tools back out of this manager's toolbars.</summary>
		internal void DisconnectMergedTools()
		{
			foreach ( UltraToolbar toolbar in this.Toolbars )
				toolbar.Tools.DisconnectMergedTools( );
		}
		internal void DisposeToolTipHelper(Infragistics.Win.ToolTip toolTip)
		{
			if ( null == toolTip )
				return;
			toolTip.Hide( );
			toolTip.Dispose( );
		}
		/// <summary>Stops listening to changes of the user's system preferences.</summary>
		internal void DisposeUserPrefChanged()
		{
			if ( null == this.userPreferenceChangedHandler )
				return;
			Microsoft.Win32.SystemEvents.UserPreferenceChanged -= this.userPreferenceChangedHandler;
			this.userPreferenceChangedHandler = null;
		}
		/// <summary>The main element of the docking area (docked or floating) under the screen point; null when there is none.</summary>
		internal Infragistics.Win.ControlUIElementBase DockAreaElementFromScreenPoint(System.Drawing.Point screenPoint)
		{
			UltraToolbarsDockArea dockArea = this.DockAreaFromScreenPoint( screenPoint, true );
			return null == dockArea ? null : dockArea.ControlElement;
		}
		/// <summary>The docked (not floating) docking area under the screen point; null when there is none.</summary>
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockAreaFromDragPoint(System.Drawing.Point screenPoint)
		{
			return this.DockAreaFromScreenPoint( screenPoint, false );
		}

		private UltraToolbarsDockArea DockAreaFromScreenPoint(Point screenPoint, bool includeFloating)
		{
			foreach ( UltraToolbarsDockArea dockArea in this.dockAreas )
			{
				if ( null != dockArea && dockArea.Visible && dockArea.IsHandleCreated
					&& dockArea.RectangleToScreen( dockArea.ClientRectangle ).Contains( screenPoint ) )
					return dockArea;
			}
			if ( includeFloating && null != this.floatingWindows )
			{
				foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
				{
					UltraToolbarsDockArea dockArea = window.DockArea;
					if ( null != dockArea && window.Visible && dockArea.IsHandleCreated
						&& dockArea.RectangleToScreen( dockArea.ClientRectangle ).Contains( screenPoint ) )
						return dockArea;
				}
			}
			return null;
		}
		private bool dockAreaToolbarsInitialized;
		private object editorOriginalValue;
		private Infragistics.Win.EditorWithCombo editorWithCombo;
		/// <summary>Which edge of the element the point lies on (within a few pixels); None when it is inside, away from the edges.</summary>
		internal Infragistics.Win.UltraWinToolbars.ToolResizeEdges ElementEdgeContainingPoint(Infragistics.Win.UIElement element, System.Drawing.Point point)
		{
			const int edgeWidth = 3;
			if ( null == element )
				return ToolResizeEdges.None;
			Rectangle rect = element.Rect;
			if ( !rect.Contains( point ) )
				return ToolResizeEdges.None;
			if ( point.X < rect.Left + edgeWidth )
				return ToolResizeEdges.Left;
			if ( point.X >= rect.Right - edgeWidth )
				return ToolResizeEdges.Right;
			if ( point.Y < rect.Top + edgeWidth )
				return ToolResizeEdges.Top;
			if ( point.Y >= rect.Bottom - edgeWidth )
				return ToolResizeEdges.Bottom;
			return ToolResizeEdges.None;
		}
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
		/// <summary>The tabbed MDI manager of the MDI container form, if it has one.</summary>
		internal Infragistics.Win.UltraWinTabs.ITabbedMdiManager GetTabbedMdiManager(System.Windows.Forms.Form form)
		{
			return Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager( form );
		}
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
		internal Infragistics.Win.UltraWinToolbars.UltraTaskPaneToolbar LastActiveTaskPane { get { return this.lastActiveTaskPane; } set { this.lastActiveTaskPane = value; } }
		private bool lastHideToolbarsSetting;
		private int lastNCHitTestCode;
		private System.IntPtr lastRestoredParentMenu;
		private bool leftButtonDownOnMenuItem;
		private Infragistics.Shared.UltraLicense license;
		internal static System.Guid LIST_TOOLID { get; set; }
		private bool loading;
		private int loadVersion;
		/// <summary>The toolbar that is the main menu bar, if any.</summary>
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar MainMenuBar
		{
			get
			{
				foreach ( UltraToolbar toolbar in this.Toolbars )
					if ( toolbar.IsMainMenuBar )
						return toolbar;
				return null;
			}
		}
		internal static System.Guid MASKEDEDIT_TOOLID { get; set; }
		internal System.IntPtr MdiParentHandle { get; set; }
		internal static System.Guid MDIWINDOWLIST_TOOLID { get; set; }
		private System.Drawing.Font menuFont;
		internal System.Drawing.Font MenuFont { get { return this.menuFont; } set { this.menuFont = value; } }
		private Infragistics.Win.UltraWinToolbars.MenuItemBase menuItemBeingCustomized;
		/// <summary>Merges the active MDI child's toolbars into this manager's toolbars of the same key: their tools are shown after this manager's own.</summary>
		internal void MergeMdiChild(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager childManager)
		{
			this.DisconnectMergedTools( );
			if ( null == childManager || childManager == this )
				return;
			foreach ( UltraToolbar childToolbar in childManager.Toolbars )
			{
				if ( this.Toolbars.Exists( childToolbar.Key ) )
					this.Toolbars[ childToolbar.Key ].Tools.MergeMdiChildTools( childToolbar.Tools );
			}
		}
		internal Infragistics.Win.UltraWinToolbars.PopupMenuMetrics Metrics { get; set; }
		internal static string MinimizeRibbonLiteral { get; set; }
		private Infragistics.Win.UltraWinToolbars.MiniToolbar miniToolbar;
		internal Infragistics.Win.UltraWinToolbars.MiniToolbarDesigner MiniToolbarDesigner { get { return this.miniToolbarDesigner; } set { this.miniToolbarDesigner = value; } }
		internal System.Windows.Forms.Keys ModifierKeys { get; set; }
		internal event Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.MouseHookEventHandler MouseHook;
		internal Infragistics.Win.MicrosoftColorTable MSColors { get; set; }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager NewMdiChildInitializing { get { return this.newMdiChildInitializing; } set { this.newMdiChildInitializing = value; } }
		internal System.Drawing.Size NewToolbarButtonSize { get; set; }
		internal string NoneLiteral { get; set; }
		private System.Windows.Forms.Form nonManagedActiveMdiChildForm;
		/// <summary>Redraws the docking areas and floating windows, which draw differently while customizing.</summary>
		internal void NotifyCustomizeModeChange()
		{
			foreach ( UltraToolbarsDockArea dockArea in this.dockAreas )
				if ( null != dockArea )
					dockArea.Invalidate( );
			if ( null != this.floatingWindows )
				foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
					window.DirtyChildElements( );
		}
		/// <summary>Tells the designer (when the manager is sited in one) that the manager changed.</summary>
		internal void NotifyDesignEnvironmentOfChange()
		{
			if ( null == this.Site || !this.Site.DesignMode )
				return;
			System.ComponentModel.Design.IComponentChangeService service = this.Site.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;
			if ( null != service )
				service.OnComponentChanged( this, null, null, null );
		}
		/// <summary>Lets every floating toolbar window take up the changed fade setting.</summary>
		internal void NotifyFloatingWindowsOfToolbarFadeTimerChange()
		{
			if ( null == this.floatingWindows )
				return;
			foreach ( FloatingToolbarWindowBase window in this.floatingWindows )
				window.OnFloatingToolbarFadeTimer( );
		}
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
		internal int SettingsSequence { get { return this.settingsSequence; } set { this.settingsSequence = value; } }
		private bool showingFloatingWindows;
		internal bool ShowMdiButtonsInRibbon { get; set; }
		internal System.Drawing.Size ShowRibbonButtonSize { get; set; }
		internal bool ShowToolTipsResolved { get; set; }
		internal static System.Guid STATEBUTTON_TOOLID { get; set; }
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		internal bool SupportsOffice2007ViewStyle { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SystemMenuTool SystemMenu { get { return this.systemMenu; } set { this.systemMenu = value; } }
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
		internal object ToolbarBeingDragged { get { return this.toolbarBeingDragged; } set { this.toolbarBeingDragged = value as UltraToolbar; } }
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarBase ToolbarWithCapture { get; set; }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingCustomized { get { return this.toolBeingCustomized; } set { this.toolBeingCustomized = value; } }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDragged { get { return this.toolBeingDragged; } set { this.toolBeingDragged = value; } }
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingEdited { get { return this.toolBeingEdited; } set { this.toolBeingEdited = value; } }
		internal object ToolBeingResized { get { return this.toolBeingResized; } set { this.toolBeingResized = value as ToolBase; } }
		private System.Drawing.Point toolCapturePoint;
		private bool toolDragIsPending;
		private Infragistics.Win.UltraWinToolbars.ToolDragPointInfo toolDragPointInfo;
		internal object ToolEnteringEditMode { get; set; }
		private int toolLayoutVersion;
		internal int ToolLayoutVersion { get { return this.toolLayoutVersion; } set { this.toolLayoutVersion = value; } }
		private int toolMetricsVersion;
		internal object ToolOwnerWithCapture { get { return this.toolOwnerWithCapture; } set { this.toolOwnerWithCapture = value as IToolsCollectionOwner; } }
		private Infragistics.Win.UltraWinToolbars.ToolResizeEdges toolResizeInitialEdge;
		internal ToolTip ToolTip { get { return this.toolTip; } set { this.toolTip = value; } }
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
		/// <summary>The index in the combo of the category of the type (for a user-defined one, with the text); -1 when it is not there.</summary>
		internal static int FindCategoryInListControl(Infragistics.Win.UltraWinToolbars.CategoryType type, string text, Infragistics.Win.UltraWinEditors.UltraComboEditor combo)
		{
			for ( int i = 0; i < combo.Items.Count; i++ )
			{
				CategoryWrapper category = combo.Items[ i ].DataValue as CategoryWrapper;
				if ( null != category && category.Type == type
					&& ( type != CategoryType.UserDefined || string.Equals( category.Text, text, StringComparison.CurrentCultureIgnoreCase ) ) )
					return i;
			}
			return -1;
		}
		/// <summary>Fills the list or combo with the categories of the manager's tools, in order, after the
		/// "unassigned commands" entry and the "all commands" entry when asked for.</summary>
		internal static void LoadCategoriesIntoControl(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, System.Windows.Forms.ListControl listControl, bool includeUnassignedCommands, bool includeAllCommands)
		{
			ArrayList categories = new ArrayList( );
			if ( includeAllCommands )
				categories.Add( new CategoryWrapper( CategoryType.AllCommands, "All Commands" ) );
			if ( includeUnassignedCommands )
				categories.Add( new CategoryWrapper( CategoryType.UnassignedCommands, Infragistics.Shared.SR.GetString( "CustomizeCategoryUnassigned" ) ) );
			ArrayList names = new ArrayList( );
			foreach ( ToolBase tool in manager.Tools )
			{
				string category = tool.CategoryResolved;
				if ( !string.IsNullOrEmpty( category ) && !names.Contains( category ) )
					names.Add( category );
			}
			names.Sort( StringComparer.CurrentCultureIgnoreCase );
			foreach ( string name in names )
				categories.Add( new CategoryWrapper( CategoryType.UserDefined, name ) );

			Infragistics.Win.UltraWinEditors.UltraComboEditor combo = listControl as Infragistics.Win.UltraWinEditors.UltraComboEditor;
			foreach ( CategoryWrapper category in categories )
			{
				if ( null != combo )
					combo.Items.Add( new ValueListItem( category, category.Text ) );
				else if ( listControl is ListBox )
					( (ListBox)listControl ).Items.Add( category );
				else if ( listControl is ComboBox )
					( (ComboBox)listControl ).Items.Add( category );
			}
		}
		/// <summary>Fills the list box with the manager's tools of the category (all of them, those without a
		/// category, or those of the named category); at run time only those shown in the customizer.</summary>
		internal static void LoadToolsList(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, System.Windows.Forms.ListBox listBox, Infragistics.Win.UltraWinToolbars.CategoryWrapper category, bool designMode)
		{
			foreach ( ToolBase tool in manager.Tools )
			{
				if ( !designMode && !tool.SharedProps.ShowInCustomizer )
					continue;
				string toolCategory = tool.CategoryResolved;
				bool inCategory;
				switch ( category.Type )
				{
					case CategoryType.AllCommands: inCategory = true; break;
					case CategoryType.UnassignedCommands: inCategory = string.IsNullOrEmpty( toolCategory ); break;
					default: inCategory = string.Equals( toolCategory, category.Text, StringComparison.CurrentCultureIgnoreCase ); break;
				}
				if ( inCategory )
					listBox.Items.Add( new ToolWrapper( tool ) );
			}
		}
		/// <summary>Draws an item of the dialog's owner-drawn tool lists: its tool's image (when it has one) and its text.</summary>
		internal static void ProcessDrawItem(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, Infragistics.Win.UltraWinToolbars.CustomizeDialog dialog, object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if ( null == listBox || e.Index < 0 || e.Index >= listBox.Items.Count )
				return;
			e.DrawBackground( );
			object item = listBox.Items[ e.Index ];
			Rectangle textRect = e.Bounds;
			ToolWrapper wrapper = item as ToolWrapper;
			Image image = null == wrapper || null == wrapper.Tool.SharedProps ? null : wrapper.Tool.SharedProps.AppearancesSmall.Appearance.Image as Image;
			if ( null != image )
			{
				int side = Math.Min( e.Bounds.Height - 2, image.Height );
				e.Graphics.DrawImage( image, new Rectangle( e.Bounds.X + 1, e.Bounds.Y + ( e.Bounds.Height - side ) / 2, side, side ) );
				textRect = new Rectangle( e.Bounds.X + e.Bounds.Height + 2, e.Bounds.Y, Math.Max( 0, e.Bounds.Width - e.Bounds.Height - 2 ), e.Bounds.Height );
			}
			TextRenderer.DrawText( e.Graphics, Convert.ToString( item ), e.Font ?? listBox.Font, textRect, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix );
			e.DrawFocusRectangle( );
		}
		/// <summary>The height of an item of the dialog's owner-drawn tool lists: a line of text, or the tool's image when that is taller.</summary>
		internal static void ProcessMeasureItem(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, Infragistics.Win.UltraWinToolbars.CustomizeDialog dialog, object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if ( null == listBox || e.Index < 0 || e.Index >= listBox.Items.Count )
				return;
			int height = listBox.Font.Height;
			ToolWrapper wrapper = listBox.Items[ e.Index ] as ToolWrapper;
			Image image = null == wrapper || null == wrapper.Tool.SharedProps ? null : wrapper.Tool.SharedProps.AppearancesSmall.Appearance.Image as Image;
			if ( null != image )
				height = Math.Max( height, image.Height );
			e.ItemHeight = height + 4;
		}
	}

	partial class MiniToolbarCustomizer
	{
		internal void EnterCustomizeMode() {  }
		internal void ExitCustomizeMode() {  }
	}

	partial class NewRibbonGroupButtonUIElement
	{
		internal void Initialize(object owner) { this.owner = owner; }
	}

	partial class NewToolPlaceHolderTool
	{
		internal Infragistics.Win.UltraWinToolbars.IProvideToolCustomizeInfo VirtualTool { get; set; }
	}

	partial class PopupMenuDesignerControl
	{
		internal void OnNewToolCreated(Infragistics.Win.UltraWinToolbars.ToolBase tool) {  }
		internal void OnToolDeleted(Infragistics.Win.UltraWinToolbars.ToolBase tool) {  }
		internal void RefreshLists() {  }
		internal void Reset() {  }
	}

	partial class UltraToolbarsManagerDesigner
	{
		internal void ShowDialogInternal(object a0, object a1) {  }
		internal void VerifyDesignModeState() {  }
	}
}


namespace Infragistics.Win.UltraWinToolbars
{
	partial class PopupMenuItemUIElement
	{
		/// <summary>Sets up an element kept from the last layout for the menu item, under the given parent.</summary>
		internal void InitializeElement(MenuItemBase menuItem, UIElement parentElement)
		{
			this.menuItem = menuItem;
			if ( null != parentElement && parentElement != this.Parent )
				this.SetParentInternal( parentElement );
		}
	}
}
