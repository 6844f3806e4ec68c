/*
 * Supplies the internal workings of the gallery. Each instance keeps its own UI state, such as the
 * filter bar element, filter list agent, preview element and item area menu item. Other members
 * reach the shared settings through SettingsOwner, so an instance whose underlying tool is another
 * gallery reads that gallery's settings. Drop-down sizing combines item size, padding, column
 * counts, group heights and filter bar height into minimum, preferred and maximum item-area sizes,
 * each widened when a scroll bar is needed. ClickItem, ClearActiveItem and TryNavigate hand state
 * changes to the shared settings object, and the appearance resolvers layer style role, control
 * settings and built-in per-style colors.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A specialized form of popup menu tool that displays its content in a gallery preview within a ribbon, and displays all items within a checkbox/menu tree display.
	/// The item area within the dropdown om menu/toolbar can be resizable and/or scrollable, allowing greater flexibility to displaying the items.
	/// It also contains a set of items which can be filtered by the setting of a <see cref="GroupFilters"/> collection that causes the filter bar of the dropdown to be added.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// <b>Performance note:</b> Since <b>PopupGalleryTool</b> contains multiple images for each item in the tool (for multiple sizes and states) and it defaults to using large images,
	/// using a large number of <b>PopupGalleryTools</b> within an application may cause the application to use large amounts of 
	/// memory. If memory and/or performance is a concern, it's recommended to keep the number of <b>PopupGalleryTools</b> 
	/// small (ie. less than 5) and to have a small number of images for the items in each of the <b>PopupGalleryTools</b>.
	/// </p>
	/// </remarks>
	public partial class PopupGalleryTool
	{
        #region Private Variables

        /// <summary>
        /// Per-instance UI state: each instance on its own toolbar, menu or ribbon keeps its own
        /// elements, while the settings live in the shared object.
        /// </summary>
        private PopupGalleryFilterBarUIElement filterBarUIElement;
        private GalleryToolFilterListMenuAgent filterListMenuAgent;
        /// <summary>
        /// Set to true just before the filter list drops down. While true, CanActivateItem refuses
        /// item activation and the filter bar's accessible state includes Pressed.
        /// </summary>
        private bool filterListDropedDown;
        private PopupGalleryMenuItemUIElement dropDownItemAreaUIElement;
        private GalleryPreviewUIElement previewUIElement;
        /// <summary>
        /// Created lazily by PreviewInfo and disposed when the preview is turned off or the tool is
        /// disposed.
        /// </summary>
        private GalleryPreviewInfo previewInfo;
        private GalleryToolMenuItem itemAreaMenuItem;
        private AccessibleObject filterBarAccessibleObject;
        /// <summary>
        /// Holds deserialized settings until Initialize moves them into the shared settings; a
        /// non-null value means a transfer is still pending.
        /// </summary>
        private GalleryToolExtraSharedProps serializedProps = null;
        /// <summary>
        /// ClickItem sets delayItemDeactivation while it closes popups. A leave-triggered
        /// deactivation arriving then only sets itemDeactivationPending, and ClickItem raises the
        /// deferred event after the click event.
        /// </summary>
        private bool delayItemDeactivation = false;
        private bool itemDeactivationPending = false;

        // Appearance properties requested when measuring the filter bar text.
        private const AppearancePropFlags FilterBarMeasurePropFlags = (AppearancePropFlags)0x3E00008L;

        #endregion //Private Variables

        #region Internal Properties

        #region ActiveItem
        /// <summary>
        /// Active state is shared, so the item returned may be active on another instance;
        /// GroupWithActiveItem and the recorded instance tell where.
        /// </summary>
        internal GalleryToolItem ActiveItem
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActiveItem; }
        }
        #endregion //ActiveItem

        #region AreItemTransitionsEnabled
        /// <summary>
        /// Tests one bit of the manager's resolved transition areas; without a manager in control,
        /// transitions are off.
        /// </summary>
        internal bool AreItemTransitionsEnabled
        {
            get
            {
                return null != this.ToolbarsManagerInControl
                    && ((int)this.ToolbarsManagerInControl.TransitionAreasResolved & 2) != 0;
            }
        }
        #endregion //AreItemTransitionsEnabled

        #region DefaultGroup
        internal GalleryToolItemGroup DefaultGroup
        {
            get { return this.SettingsOwner.ExtraSharedProps.DefaultGroup; }
        }
        #endregion //DefaultGroup

        #region FilterBarAccessibleObject
        /// <summary>
        /// Built once through the overridable CreateFilterBarAccessibleObject, so a subclass can
        /// supply its own object.
        /// </summary>
        internal AccessibleObject FilterBarAccessibleObject
        {
            get
            {
                if (null == this.filterBarAccessibleObject)
                    this.filterBarAccessibleObject = this.CreateFilterBarAccessibleObject();

                return this.filterBarAccessibleObject;
            }
        }
        #endregion //FilterBarAccessibleObject

        #region FilterBarHeight
        /// <summary>
        /// Measures the same two-letter sample string with the normal and the hot-tracked
        /// appearance and takes the taller result plus one, so the bar keeps its height when
        /// hot-tracked. Example: 15 and 16 give 17. Requires a toolbars manager, and the value is
        /// recomputed on every read.
        /// </summary>
        internal int FilterBarHeight
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requestedProps = FilterBarMeasurePropFlags;
                // Each pass starts from fresh AppearanceData and the full request mask, because
                // resolution clears the flags it fills.
                this.ResolveFilterBarAppearance(ref appearance, ref requestedProps, this.FilterBarUIRole, false);
                int normalHeight = manager.MeasureString(ref appearance, (Font)null, "Ay", false, System.Drawing.Text.HotkeyPrefix.None, (ToolBase)null).Height;

                appearance = new AppearanceData();
                requestedProps = FilterBarMeasurePropFlags;
                this.ResolveFilterBarAppearance(ref appearance, ref requestedProps, this.FilterBarUIRole, true);
                int activeHeight = manager.MeasureString(ref appearance, (Font)null, "Ay", false, System.Drawing.Text.HotkeyPrefix.None, (ToolBase)null).Height;

                return Math.Max(normalHeight, activeHeight) + 1;
            }
        }
        #endregion //FilterBarHeight

        #region FilterBarUIElementInternal
        internal PopupGalleryFilterBarUIElement FilterBarUIElementInternal
        {
            get { return this.filterBarUIElement; }
            set { this.filterBarUIElement = value; }
        }
        #endregion //FilterBarUIElementInternal

        #region FilterBarUIRole
        /// <summary>
        /// Null without a manager; the resolve methods skip a null role.
        /// </summary>
        internal UIRole FilterBarUIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (null != manager)
                    return StyleUtils.GetRole(manager, StyleUtils.Role.PopupGalleryFilterBar);

                return null;
            }
        }
        #endregion //FilterBarUIRole

        #region FilterListDropedDown
        internal bool FilterListDropedDown
        {
            get { return this.filterListDropedDown; }
            set { this.filterListDropedDown = value; }
        }
        #endregion //FilterListDropedDown

        #region FilterListMenuAgent
        /// <summary>
        /// Created on first use with the current manager; ShowFilterListPopup refills its menu
        /// items on every call.
        /// </summary>
        internal GalleryToolFilterListMenuAgent FilterListMenuAgent
        {
            get
            {
                if (null == this.filterListMenuAgent)
                    this.filterListMenuAgent = new GalleryToolFilterListMenuAgent(this, this.ToolbarsManager);

                return this.filterListMenuAgent;
            }
        }
        #endregion //FilterListMenuAgent

        #region DropDownItemAreaUIElement
        /// <summary>
        /// Reports null while closed, so the dirtying helpers leave an element from an earlier
        /// opening alone.
        /// </summary>
        internal PopupGalleryMenuItemUIElement DropDownItemAreaUIElement
        {
            get
            {
                if (!this.IsOpen)
                    return null;

                return this.dropDownItemAreaUIElement;
            }
            set { this.dropDownItemAreaUIElement = value; }
        }
        #endregion //DropDownItemAreaUIElement

        #region GroupWithActiveItem
        internal GalleryToolItemGroup GroupWithActiveItem
        {
            get { return this.SettingsOwner.ExtraSharedProps.GroupWithActiveItem; }
        }
        #endregion //GroupWithActiveItem

        #region IsFilterBarActive
        /// <summary>
        /// Only a change does anything. Activating the filter bar clears the active item and its
        /// group, so the bar and an item are never active together; both directions dirty the
        /// drop-down so it repaints.
        /// </summary>
        internal bool IsFilterBarActive
        {
            get { return this.SettingsOwner.ExtraSharedProps.IsFilterBarActive; }
            set
            {
                if (this.IsFilterBarActive != value)
                {
                    this.SettingsOwner.ExtraSharedProps.IsFilterBarActive = value;

                    if (value)
                    {
                        this.SetActiveItemInternal(null, GalleryArea.DropDown);
                        this.SetGroupWithActiveItem(null, GalleryArea.DropDown);
                    }

                    this.DirtyDropDownContents();
                }
            }
        }
        #endregion //IsFilterBarActive

        #region IsPreviewVisible
        /// <summary>
        /// The preview is shown exactly when the current ribbon size is one of the preview column
        /// sizes.
        /// </summary>
        internal bool IsPreviewVisible
        {
            get { return this.CurrentToolSizeInfo is GalleryPreviewToolSizeInfo; }
        }
        #endregion //IsPreviewVisible

        #region ItemAreaMenuItem
        /// <summary>
        /// Menu item that PopulateMenuItems adds to the drop-down; created on demand when the field
        /// is null.
        /// </summary>
        internal GalleryToolMenuItem ItemAreaMenuItem
        {
            get
            {
                if (null == this.itemAreaMenuItem)
                    this.itemAreaMenuItem = new GalleryToolMenuItem(this);

                return this.itemAreaMenuItem;
            }
            set { this.itemAreaMenuItem = value; }
        }
        #endregion //ItemAreaMenuItem

        #region MaxGroupHeaderHeight
        /// <summary>
        /// Considers only defined groups that are filtered in and show a header; the result is 0
        /// when none do, for example when only the default group exists.
        /// </summary>
        internal int MaxGroupHeaderHeight
        {
            get
            {
                int maxHeight = 0;

                foreach (GalleryToolItemGroup group in this.Groups)
                {
                    if (group.IsFilteredIn && group.ShowHeaderResolved)
                        maxHeight = Math.Max(group.HeaderHeight, maxHeight);
                }

                return maxHeight;
            }
        }
        #endregion //MaxGroupHeaderHeight

        #region MenuAgent
        /// <summary>
        /// Narrows the base agent. CreateMenuAgent creates a PopupGalleryAgent, so the cast
        /// succeeds for agents this tool created.
        /// </summary>
        internal new PopupGalleryAgent MenuAgent
        {
            get { return base.MenuAgent as PopupGalleryAgent; }
        }
        #endregion //MenuAgent

        #region MaximumItemAreaSize
        /// <summary>
        /// Width is the item cell width times the resolved maximum column count, plus group
        /// padding. It is computed in long because an unlimited maximum resolves to int.MaxValue,
        /// and it is capped so adding a scroll bar cannot overflow. Height is the virtual screen
        /// height. Example: cell 40 plus padding 4, max 5 columns and group padding 6 give 226,
        /// plus the scroll bar width when one is needed. The result never falls below
        /// PreferredMinimumItemAreaSize.
        /// </summary>
        internal Size MaximumItemAreaSize
        {
            get
            {
                int itemWidth = this.ItemSizeInDropDownResolved.Width + this.ItemPadding.Width;
                long width = (long)itemWidth * (long)this.MaxDropDownColumnsResolved;
                width += this.GroupItemAreaPadding.Width;

                if (width + SystemInformation.VerticalScrollBarWidth > int.MaxValue)
                    width = int.MaxValue - SystemInformation.VerticalScrollBarWidth;

                Size size = new Size((int)width, SystemInformation.VirtualScreen.Height);

                if (this.ShowScrollBarInDropDown(size))
                    size.Width += SystemInformation.VerticalScrollBarWidth;

                Size minSize = this.PreferredMinimumItemAreaSize;

                if (size.Width < minSize.Width)
                    size.Width = minSize.Width;

                if (size.Height < minSize.Height)
                    size.Height = minSize.Height;

                return size;
            }
        }
        #endregion //MaximumItemAreaSize

        #region MinimumItemAreaSize
        /// <summary>
        /// Width covers the resolved minimum column count, and height is MinimumDropDownHeight.
        /// Example: cell 44, 2 columns and group padding 6 give 94 before any scroll bar.
        /// </summary>
        internal Size MinimumItemAreaSize
        {
            get
            {
                int itemWidth = this.ItemSizeInDropDownResolved.Width + this.ItemPadding.Width;
                int width = itemWidth * this.MinDropDownColumnsResolved;
                width += this.GroupItemAreaPadding.Width;
                int height = this.MinimumDropDownHeight;

                Size size = new Size(width, height);

                if (this.ShowScrollBarInDropDown(size))
                    size.Width += SystemInformation.VerticalScrollBarWidth;

                return size;
            }
        }
        #endregion //MinimumItemAreaSize

        #region MSColors
        /// <summary>
        /// Color table for the two styles that have one; other styles get null, and
        /// ResolveFilterBarAppearance reads it only for those two styles.
        /// </summary>
        internal MicrosoftColorTable MSColors
        {
            get
            {
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2003:
                        return Office2003ColorTable.Colors;
                    case ToolbarStyle.VisualStudio2005:
                        return VisualStudio2005ColorTable.Colors;
                    default:
                        return null;
                }
            }
        }
        #endregion //MSColors

        #region PreferredMinimumItemAreaSize
        /// <summary>
        /// With EnforceOffice2007Resolution on and a preview showing, the drop-down is made at
        /// least as wide as the preview tool on the ribbon.
        /// </summary>
        internal Size PreferredMinimumItemAreaSize
        {
            get
            {
                Size size = this.MinimumItemAreaSize;

                if (null != this.ToolbarsManager && this.ToolbarsManager.EnforceOffice2007Resolution)
                {
                    GalleryPreviewToolSizeInfo galleryToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;

                    if (galleryToolSizeInfo != null)
                        size.Width = Math.Max(size.Width, this.CalculateLogicalSizeOfToolInstance().Width);
                }

                return size;
            }
        }
        #endregion //PreferredMinimumItemAreaSize

        #region PreferredItemAreaSize
        /// <summary>
        /// Width comes from the resolved preferred column count, and height from laying out every
        /// visible group at that width. The size is then widened for a scroll bar if needed and
        /// kept at least PreferredMinimumItemAreaSize. Example: cell 44, 3 columns and group
        /// padding 6 give a width of 138.
        /// </summary>
        internal Size PreferredItemAreaSize
        {
            get
            {
                int itemWidth = this.ItemSizeInDropDownResolved.Width + this.ItemPadding.Width;
                int width = itemWidth * this.PreferredDropDownColumnsResolved;
                width += this.GroupItemAreaPadding.Width;

                Size size = new Size(width, this.GetMinimumHeight(width));

                if (this.ShowScrollBarInDropDown(size))
                    size.Width += SystemInformation.VerticalScrollBarWidth;

                Size minSize = this.PreferredMinimumItemAreaSize;

                if (size.Width < minSize.Width)
                    size.Width = minSize.Width;

                if (size.Height < minSize.Height)
                    size.Height = minSize.Height;

                return size;
            }
        }
        #endregion //PreferredItemAreaSize

        #region PreviewInfo
        /// <summary>
        /// Created on first read; ShowPreviewInRibbon and OnDispose dispose it and clear the field.
        /// </summary>
        internal GalleryPreviewInfo PreviewInfo
        {
            get
            {
                if (null == this.previewInfo)
                    this.previewInfo = new GalleryPreviewInfo(this);

                return this.previewInfo;
            }
        }
        #endregion //PreviewInfo

        #region PreviewUIElement
        internal UIElement PreviewUIElement
        {
            get { return this.previewUIElement; }
        }
        #endregion //PreviewUIElement

        #region ShowItemTextInDropDown
        /// <summary>
        /// ShowItemTextResolved turns Default into OnlyInDropDown, so by default text shows in the
        /// drop-down but not in the preview.
        /// </summary>
        internal bool ShowItemTextInDropDown
        {
            get
            {
                ShowGalleryItemText showItemText = this.ShowItemTextResolved;
                return showItemText == ShowGalleryItemText.OnlyInDropDown || showItemText == ShowGalleryItemText.Always;
            }
        }
        #endregion //ShowItemTextInDropDown

        #region ShowItemTextInPreview
        internal bool ShowItemTextInPreview
        {
            get { return this.ShowItemTextResolved == ShowGalleryItemText.Always; }
        }
        #endregion //ShowItemTextInPreview

        #endregion //Internal Properties

        #region Private Properties

        #region MinimumDropDownHeight
        /// <summary>
        /// Room for the filter bar plus one row: the tallest header, the top group padding, one
        /// item cell with its padding, and 2. Example: 17 + 20 + 3 + 48 + 4 + 2 = 94. With no
        /// visible items only the filter bar height remains, which is 0 when the bar is hidden.
        /// </summary>
        private int MinimumDropDownHeight
        {
            get
            {
                int filterBarHeight = this.ShowFilterBarResolved ? this.FilterBarHeight : 0;

                if (this.HasVisibleItems())
                    return filterBarHeight + this.MaxGroupHeaderHeight + this.GroupItemAreaPadding.Top + this.ItemSizeInDropDownResolved.Height + this.ItemPadding.Height + 2;

                return filterBarHeight;
            }
        }
        #endregion //MinimumDropDownHeight

        #region SerializedProps
        /// <summary>
        /// Created by the first write in the deserialization constructor; Initialize reads the
        /// field directly and then sets it back to null.
        /// </summary>
        private GalleryToolExtraSharedProps SerializedProps
        {
            get
            {
                if (null == this.serializedProps)
                    this.serializedProps = new GalleryToolExtraSharedProps(this);

                return this.serializedProps;
            }
        }
        #endregion //SerializedProps

        #region SettingsOwner
        /// <summary>
        /// Returns the underlying tool when it is a gallery, otherwise this instance. The public
        /// properties read through it, so an instance whose underlying tool is another gallery uses
        /// that gallery's settings.
        /// </summary>
        private PopupGalleryTool SettingsOwner
        {
            get
            {
                PopupGalleryTool underlyingTool = this.UnderlyingTool as PopupGalleryTool;

                if (null == underlyingTool)
                    return this;

                return underlyingTool;
            }
        }
        #endregion //SettingsOwner

        #endregion //Private Properties

        #region Protected Methods

        #region CreateFilterBarAccessibleObject
        /// <summary>
        /// Creates the accessible object representing the filter bar of the dropdown.
        /// </summary>
        /// <returns>The accessible object for the filter bar.</returns>
        protected virtual AccessibleObject CreateFilterBarAccessibleObject()
        {
            // Hands out the wrapper's AccessibleObject rather than the wrapper itself.
            return new DropDownFilterBarAccessibleObject(this).AccessibleObject;
        }
        #endregion //CreateFilterBarAccessibleObject

        #endregion //Protected Methods

        #region Internal Methods
		
		#region CanActivateItem
		/// <summary>
		/// Activation requires this tool to be the active tool, the item not already active at that
		/// place, the filter list closed and no customizing in progress.
		/// </summary>
		internal bool CanActivateItem(GalleryToolItem item, GalleryToolItemGroup group, GalleryArea itemLocation)
		{
            return this.IsActiveTool
                && item.IsActive(this, group, itemLocation) == false
                && this.FilterListDropedDown == false
                && this.ToolbarsManager.Customizing == false;
		}
		#endregion //CanActivateItem

		#region ClearActiveItem

		/// <summary>
		/// Turning the filter bar off and clearing the item and group happen every time. The empty
		/// activation is reported only when the pointer has left the item area, and during
		/// ClickItem that report is deferred.
		/// </summary>
		internal void ClearActiveItem(bool leftItemArea, GalleryArea itemLocation)
		{
			this.IsFilterBarActive = false;

			// We should clear off active item and group with the items first.
			this.SetActiveItemInternal(null, itemLocation);
			this.SetGroupWithActiveItem(null, itemLocation);

            if (leftItemArea)
            {
                if (this.delayItemDeactivation)
                {
                    this.itemDeactivationPending = true;
                    return;
                }

                this.SettingsOwner.ExtraSharedProps.DeactivateItemOnLeave(this, itemLocation);
            }
		}

		#endregion //ClearActiveItem

		#region ClickItem
        /// <summary>
        /// Ignores items that are not in Items, items not in the given group, and clicks made while
        /// customizing.
        /// </summary>
        internal void ClickItem(GalleryToolItem item, GalleryToolItemGroup group, GalleryArea itemLocation)
		{
            if ( !this.Items.Contains( item ) )
                return;

			UltraToolbarsManager manager = this.ToolbarsManager;

			if (manager.Customizing)
				return;

            if ( null != group )
            {
                if ( !group.Items.Contains( item ) )
                    return;

                // If this is the default group then set the group to null.
                //
				if ( group == this.SettingsOwner.ExtraSharedProps.defaultGroup )
                    group = null;
            }

            // Closing popups can report that the pointer left the item area; with
            // delayItemDeactivation set, that report is parked in itemDeactivationPending instead
            // of firing in the middle of the click.
            this.itemDeactivationPending = false;
            this.delayItemDeactivation = true;
            
			// An open drop-down stops being the active tool before the popups close.
			if (this.IsOpen)
				manager.InternalSetActiveTool(null, false, true);

			manager.PopupManager.CloseAllPopups( true );

			this.delayItemDeactivation = false;

            // Both areas are dirtied so the new selection state repaints.
            this.DirtyPreviewContents();
            this.DirtyDropDownContents();

            // The selected item needs to be updated.
            if ( this.ItemStyle == Infragistics.Win.UltraWinToolbars.ItemStyle.StateButton )
                this.SelectedItem = item;

			// The click event fires after SelectedItem has changed for state buttons, and before
			// any deferred deactivation event.
			manager.FireEvent(ToolbarEventIds.GalleryToolItemClick, new GalleryToolItemEventArgs(this, group, item, itemLocation));

            if (this.itemDeactivationPending)
            {
                this.itemDeactivationPending = false;
                this.SettingsOwner.ExtraSharedProps.DeactivateItemOnLeave(this, itemLocation);
            }
		}
		#endregion //ClickItem

		#region GetAccessibleObject
        /// <summary>
        /// The drop-down object exists only while open; the preview uses the tool's own
        /// accessibility object.
        /// </summary>
        internal AccessibleObject GetAccessibleObject(GalleryArea area)
        {
            switch (area)
            {
                case GalleryArea.DropDown:
                    if (this.ItemAreaMenuItem == null || this.IsOpen == false)
                        return null;
                    return this.ItemAreaMenuItem.AccessibilityObject;
                case GalleryArea.Preview:
                    return this.AccessibilityObject;
                default:
                    return null;
            }
        }
		#endregion //GetAccessibleObject

        #region GetAllGroups
        internal ArrayList GetAllGroups()
        {
            return this.SettingsOwner.ExtraSharedProps.GetAllGroups();
        }
        #endregion //GetAllGroups

        #region GetAllVisibleGroups
        internal ArrayList GetAllVisibleGroups()
        {
            return this.SettingsOwner.ExtraSharedProps.GetAllVisibleGroups();
        }
        #endregion //GetAllVisibleGroups

        #region GetVisibleGroup
        /// <summary>
        /// Without a filter, the search runs over Groups; with one, over the filter's own group
        /// list.
        /// </summary>
        internal GalleryToolItemGroup GetFirstVisibleGroup(bool mustHaveItems)
        {
            if (null == this.SelectedGroupFilter)
                return this.Groups.FindFirstGroup(true, mustHaveItems);

            return this.SelectedGroupFilter.Groups.FindFirstGroup(mustHaveItems);
        }
        #endregion // GetFirstVisibleGroup

        #region GetLastVisibleGroup
        internal GalleryToolItemGroup GetLastVisibleGroup(bool mustHaveItems)
        {
            if (null == this.SelectedGroupFilter)
                return this.Groups.FindLastGroup(true, mustHaveItems);

            return this.SelectedGroupFilter.Groups.FindLastGroup(mustHaveItems);
        }
        #endregion // GetLastVisibleGroup

        #region GetVisibleGroup
        /// <summary>
        /// Same split between Groups and the selected filter's groups, starting at startIndex and
        /// stepping by increment.
        /// </summary>
        internal GalleryToolItemGroup GetVisibleGroup(int startIndex, int increment, bool mustHaveItems)
        {
            if (null == this.SelectedGroupFilter)
                return this.Groups.FindGroup(startIndex, increment, true, mustHaveItems);

            return this.SelectedGroupFilter.Groups.FindGroup(startIndex, increment, mustHaveItems);
        }
        #endregion // GetVisibleGroup

        #region HasVisibleItems
        /// <summary>
        /// True if any visible group has items. With no groups defined, the default group stands
        /// in, so having items is enough.
        /// </summary>
        internal bool HasVisibleItems()
        {
            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                if (group.Items.Count > 0)
                    return true;
            }

            return false;
        }
        #endregion // HasVisibleItems

        #region HookupAllSubObjects
        internal void HookupAllSubObjects()
        {
            this.SettingsOwner.ExtraSharedProps.HookupAllSubObjects();
        }
        #endregion // HookupAllSubObjects

		#region ResolveFilterBarAppearance
        /// <summary>
        /// When drawing as active, the hot-track pass runs first and fills what it can; the normal
        /// pass then fills only the properties still requested, so hot-track values take
        /// precedence.
        /// </summary>
        internal protected virtual void ResolveFilterBarAppearance(
                                        ref AppearanceData appearance, 
                                        ref AppearancePropFlags requestedProps,
                                        UIRole filterBarUIRole,
                                        bool drawAsActive)
		{
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (drawAsActive)
                this.ResolveHotTrackFilterBarAppearance(ref appearance, ref requestedProps, filterBarUIRole, ref roi);

            this.ResolveFilterBarAppearance(ref appearance, ref requestedProps, filterBarUIRole, ref roi);
		}
		#endregion //ResolveFilterBarAppearance

        #region ResolveGroupAreaAppearance

        /// <summary>
        /// The role applies when either style pass is enabled. Any border colors still requested
        /// then come from the group header colors of Office2007ColorTable, whatever the current
        /// style.
        /// </summary>
        internal protected virtual void ResolveGroupAreaAppearance(
                                        ref AppearanceData appearance,
                                        ref AppearancePropFlags requestedProps,
                                        UIRole groupAreaUIRole)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (roi.UseStyleBefore || roi.UseStyleAfter)
            {
                if (null != groupAreaUIRole)
                    groupAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
            {
                appearance.BorderColor2 = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
            }
        }

        #endregion // ResolveGroupAreaAppearance

        #region ResolveHotTrackPreviewItemAreaAppearance
        /// <summary>
        /// Style role, control appearance and style role again, following the resolution order,
        /// each filling only the properties still requested. In the ToolbarStyle.Office2007 case, a
        /// remaining BackColor request gets the table's hot-tracked color.
        /// </summary>
        internal void ResolveHotTrackPreviewItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole previewItemAreaUIRole)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (roi.UseStyleBefore)
            {
                if (null != previewItemAreaUIRole)
                    previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);
            }

            if (roi.UseControlInfo)
            {
                if (this.HasHotTrackPreviewItemAreaAppearance)
                    this.HotTrackPreviewItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter)
            {
                if (null != previewItemAreaUIRole)
                    previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);
            }

            // Non-styled stuff.
            //
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryPreviewItemAreaHotTrackedBackColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    break;
            }
        }
        #endregion //ResolveHotTrackPreviewItemAreaAppearance

        #region ResolvePreviewItemAreaAppearance
        /// <summary>
        /// Same order as the hot-track version, using the Normal role state and the normal
        /// appearance.
        /// </summary>
        internal void ResolvePreviewItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole previewItemAreaUIRole)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (roi.UseStyleBefore)
            {
                if (null != previewItemAreaUIRole)
                    previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (roi.UseControlInfo)
            {
                if (this.HasPreviewItemAreaAppearance)
                    this.PreviewItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter)
            {
                if (null != previewItemAreaUIRole)
                    previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            // Non-styled stuff.
            //
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryPreviewItemAreaBackColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    break;
            }
        }
        #endregion //ResolvePreviewItemAreaAppearance

        #region SetActiveItemInternal
        /// <summary>
        /// Passes this instance, so the shared state records where the item is active.
        /// </summary>
        internal void SetActiveItemInternal(GalleryToolItem item, GalleryArea itemLocation)
		{
			this.SettingsOwner.ExtraSharedProps.SetActiveItem(this, item, itemLocation);
		}
		#endregion //SetActiveItemInternal

		#region SetGroupWithActiveItem
		internal void SetGroupWithActiveItem(GalleryToolItemGroup group, GalleryArea itemLocation)
		{
			this.SettingsOwner.ExtraSharedProps.SetGroupWithActiveItem(this, group, itemLocation);
		}
		#endregion //SetGroupWithActiveItem

        #region ShowScrollBarInDropDown
        /// <summary>
        /// Uses the actual item area size when its element exists; otherwise only a resizable
        /// drop-down assumes a scroll bar.
        /// </summary>
        internal bool ShowScrollBarInDropDown()
        {
            if (null != this.ItemAreaMenuItem && null != this.ItemAreaMenuItem.UIElement)
                return this.ShowScrollBarInDropDown(this.ItemAreaMenuItem.UIElement.Rect.Size);

            if (this.AllowResizeDropDown)
                return true;

            return false;
        }

        /// <summary>
        /// A resizable drop-down always reserves a scroll bar. Otherwise borders and the filter bar
        /// are subtracted, and group heights are taken one by one; a scroll bar is needed as soon
        /// as the remainder drops below zero. Example: height 300, borders 2 and filter bar 17
        /// leave 281, and groups of 150 and 140 leave -9, so a scroll bar is shown.
        /// </summary>
        internal bool ShowScrollBarInDropDown(Size itemAreaSize)
        {
            if (this.AllowResizeDropDown)
                return true;

            Size availableSize = itemAreaSize;
            UltraToolbarsManager manager = this.ToolbarsManager;

            UIElementBorderWidths borderWidths = manager.CalculateBorderWidths(UIElementBorderStyle.None, Border3DSide.All);
            availableSize.Height -= borderWidths.Top + borderWidths.Bottom;
            availableSize.Width -= borderWidths.Left + borderWidths.Right;

            UIElementBorderWidths bottomBorderWidths = manager.CalculateBorderWidths(UIElementBorderStyle.TwoColor, Border3DSide.Bottom);
            availableSize.Height -= bottomBorderWidths.Top + bottomBorderWidths.Bottom;
            availableSize.Width -= bottomBorderWidths.Left + bottomBorderWidths.Right;

            if (this.ShowFilterBarResolved)
                availableSize.Height -= this.FilterBarHeight;

            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                availableSize.Height -= group.GetRequiredHeight(availableSize.Width, false);

                if (availableSize.Height < 0)
                    return true;
            }

            return false;
        }
        #endregion //ShowScrollBarInDropDown

		#region ShowFilterListPopup
		/// <summary>
		/// Rebuilds the filter menu from GroupFilters on every call, remembering the entry for the
		/// selected filter, or else the first entry.
		/// </summary>
		internal void ShowFilterListPopup(System.Windows.Forms.Control owningControl, Rectangle filterBarRect, bool activateFirstItem)
		{
			this.FilterListMenuAgent.MenuItems.Clear();

			MenuItemBase selected = null;
			foreach (GalleryToolItemGroupFilter filter in this.GroupFilters)
			{
				GalleryToolFilterMenuItem filterItem = new GalleryToolFilterMenuItem(filter);
				if (filter == this.SelectedGroupFilter)
					selected = filterItem;
				this.FilterListMenuAgent.MenuItems.Add(filterItem);
			}

			if (selected == null)
				selected = this.FilterListMenuAgent.MenuItems.GetFirstMenuItem(true, true);

			// The popup is anchored at the bar's bottom-left corner in screen coordinates.
			Point pt = new Point(filterBarRect.X, filterBarRect.Bottom);
			pt = owningControl.PointToScreen( pt );
			pt.Offset(7 /*7 pixel indentation required by Word 2007*/, 0);

			// The bar's rectangle is moved into screen coordinates for the drop-down call.
			Rectangle rect = filterBarRect;
			rect.Offset( owningControl.PointToScreen( Point.Empty ) );

			// Set this to true before the DropDown call.
			//
			this.FilterListDropedDown = true;
			this.FilterListMenuAgent.DropDown(owningControl, pt, rect, Infragistics.Win.DropDownPosition.BelowDropdownItem, false, true, this.ToolbarsManager.RightAlignedMenusResolved, true);

			if (activateFirstItem)
				this.FilterListMenuAgent.ActivateMenuItem(selected);
		}
		#endregion //ShowFilterListPopup

        #region SyncAppearances
        /// <summary>
        /// Rebinds every appearance-bearing object in this tool's extra shared settings to the
        /// given collection; objects not yet created are skipped, not created.
        /// </summary>
        internal override void SyncAppearances(AppearancesCollection appearances)
        {
            base.SyncAppearances(appearances);

            var ex = this.ExtraSharedProps;

            if (null != ex.groupSettings)
                ex.groupSettings.SyncAppearances(appearances);

            if (null != ex.groups)
                ex.groups.SyncAppearances(appearances);

            if (null != ex.itemSettings)
                ex.itemSettings.SyncAppearances(appearances);

            if (null != ex.items)
                ex.items.SyncAppearances(appearances);

            if (null != ex.filterBarAppearanceHolder)
                ex.filterBarAppearanceHolder.Collection = appearances;

            if (null != ex.hotTrackFilterBarAppearanceHolder)
                ex.hotTrackFilterBarAppearanceHolder.Collection = appearances;

            if (null != ex.hotTrackPreviewItemAreaAppearanceHolder)
                ex.hotTrackPreviewItemAreaAppearanceHolder.Collection = appearances;

            if (null != ex.previewItemAreaAppearanceHolder)
                ex.previewItemAreaAppearanceHolder.Collection = appearances;


        }
        #endregion // SyncAppearances

        #region TryNavigate
        /// <summary>
        /// Dispatches on the area of the starting location; other areas give null.
        /// </summary>
        internal object TryNavigate(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            switch (startLocation.ItemLocation)
            {
                case GalleryArea.DropDown:
                    return this.TryNavigateInDropDown(startLocation, navigationAction, wrapAround);

                case GalleryArea.Preview:
                    return this.TryNavigateInPreview(startLocation, navigationAction, wrapAround);

                default:
                    break;
            }

            return null;
        }
        #endregion // TryNavigate

        #region TryNavigateInDropDown
        /// <summary>
        /// Returns an item location, the selected filter when moving up lands on the filter bar, or
        /// null. Backward actions start from the last group and step by -1. PageUp and PageDown go
        /// to the item area menu item with the starting item's virtual row, or -1 when there is no
        /// group. Home and End search from the first or last visible group with no starting item.
        /// </summary>
        internal object TryNavigateInDropDown(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            // We cannot navigate when the dropdown is not open.
            // 
            if ( null == this.ItemAreaMenuItem )
                return null;

            int startIndex = 0, increment = 1;

            switch (navigationAction)
            {
                case NavigationAction.Up:
                case NavigationAction.Left:
                case NavigationAction.End:
                    if (null == this.SelectedGroupFilter)
                    {
                        if (this.Groups.Count == 0)
                            startIndex = 0;
                        else
                            startIndex = this.Groups.Count - 1;
                    }
                    else
                        startIndex = this.SelectedGroupFilter.Groups.Count - 1;
                    increment = -1;
                    break;

                case NavigationAction.PageUp:

                    GalleryToolItemGroup oldGroup = startLocation.Group;
                    return null == oldGroup ? this.ItemAreaMenuItem.GetPageUpItem( null, -1 ) : this.ItemAreaMenuItem.GetPageUpItem( oldGroup, oldGroup.GetVirtualLocation( startLocation.Item ).Y );

                case NavigationAction.PageDown:
                    
                    GalleryToolItemGroup oldGroup2 = startLocation.Group;
                    return null == oldGroup2 ? this.ItemAreaMenuItem.GetPageDownItem( null, -1 ) : this.ItemAreaMenuItem.GetPageDownItem( oldGroup2, oldGroup2.GetVirtualLocation( startLocation.Item ).Y );

                case NavigationAction.Home:
                    break;

                default:
                    break;
            }

            // Nothing lies above the filter bar.
            if (navigationAction == NavigationAction.Up && this.IsFilterBarActive == true)
                return null;

            if (navigationAction == NavigationAction.Home || navigationAction == NavigationAction.End)
            {
                GalleryToolItemGroup group = this.GetVisibleGroup(startIndex, increment, true);

                if (group != null)
                {
                    object result = group.NavigateFromItem(new GalleryToolItem.ItemLocationInfo(null, this, null, GalleryArea.DropDown), navigationAction, -1, wrapAround);

                    if (result != null)
                        return result;
                }

                return null;
            }

            // x carries the starting item's virtual column into the following groups and stays -1
            // when navigation starts outside any group. Example: if Down from column 2 of group A
            // gets nothing within A, the next group is searched with x = 2.
            int x = -1;
            GalleryToolItemGroup startGroup = startLocation.Group;

            if (startGroup != null)
            {
                x = startGroup.GetVirtualLocation(startLocation.Item).X;
                object baseResult = startGroup.NavigateFromItem(startLocation, navigationAction, wrapAround);

                if (baseResult != null)
                    return baseResult;

                startIndex = startGroup.VisibleIndex + increment;
            }

            GalleryToolItemGroup group2;
            do
            {
                group2 = this.GetVisibleGroup(startIndex, increment, true);

                if (group2 != null)
                {
                    object result = group2.NavigateFromItem(new GalleryToolItem.ItemLocationInfo(null, this, null, GalleryArea.DropDown), navigationAction, x, wrapAround);

                    if (result != null)
                        return result;

                    startIndex = group2.VisibleIndex + increment;
                }
            }
            while (group2 != null);

            // Falling off the top while the filter bar is shown returns the selected filter as the
            // target.
            if (group2 == null && navigationAction == NavigationAction.Up && this.ShowFilterBarResolved == true)
                return this.SelectedGroupFilter;

            return null;
        }
        #endregion // TryNavigateInDropDown

        #region TryNavigateInPreview
        /// <summary>
        /// Preview navigation follows PreviewInfo's item order and requires the preview to be
        /// showing; results carry no group.
        /// </summary>
        internal GalleryToolItem.ItemLocationInfo TryNavigateInPreview(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            if (!this.IsPreviewVisible)
                return null;

            GalleryToolItem item = this.PreviewInfo.NavigateFromItem(startLocation.Item, navigationAction, wrapAround);

            if (item == null)
                return null;

            return new GalleryToolItem.ItemLocationInfo(item, this, null, GalleryArea.Preview);
        }
        #endregion //TryNavigateInPreview

        #region VerifyGroupsInSelectedFilter
        internal void VerifyGroupsInSelectedFilter()
        {
            this.SettingsOwner.ExtraSharedProps.VerifyGroupsInSelectedFilter();
        }
        #endregion //VerifyGroupsInSelectedFilter
		
		#endregion //Internal Methods

		#region Private Methods

        #region DirtyDropDownContents

        /// <summary>
        /// Dirties only an element that exists and belongs to an open drop-down.
        /// </summary>
        private void DirtyDropDownContents()
        {
            if (null != this.DropDownItemAreaUIElement)
                this.DropDownItemAreaUIElement.DirtyChildElements();
        }
        #endregion // DirtyDropDownContents
        
        #region DirtyPreviewContents

        private void DirtyPreviewContents()
        {
            if (null != this.PreviewUIElement)
                this.PreviewUIElement.DirtyChildElements();
        }
        #endregion // DirtyPreviewContents

        #region GetDropDownColumnsNeededToSpanWidth
        /// <summary>
        /// Ceiling division of the usable width by the cell width. Example: width 300, a scroll bar
        /// of 17 when resizable and group padding 6 leave 277; with cell 44, (277 - 1) / 44 + 1 =
        /// 7. Math.Max keeps the divisor at least 1.
        /// </summary>
        private int GetDropDownColumnsNeededToSpanWidth(int width)
        {
            if ( this.AllowResizeDropDown )
                width -= SystemInformation.VerticalScrollBarWidth;

            width -= this.GroupItemAreaPadding.Width;

            int defaultItemSourceInDropDownWidth = Math.Max(1, this.ItemSizeInDropDownResolved.Width + this.ItemPadding.Width);
            return (width - 1) / defaultItemSourceInDropDownWidth + 1;
        }
        #endregion // GetDropDownColumnsNeededToSpanWidth

        #region GetMaximumItemColumnsForItem
        /// <summary>
        /// Widest column span any item requires among the visible groups, 0 with none;
        /// MinDropDownColumnsResolved raises the minimum to this value.
        /// </summary>
        private int GetMaximumItemColumnsForItem()
        {
            int maxColumns = 0;

            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                int testColumns = group.GetMaximumItemColumnsForItem();

                if (testColumns > maxColumns)
                    maxColumns = testColumns;
            }

            return maxColumns;
        }
        #endregion //GetMaximumItemColumnsForItem

        #region GetMinimumHeight
        /// <summary>
        /// Sum of every visible group's height at the given width, plus the filter bar and 2.
        /// </summary>
        internal int GetMinimumHeight(int width)
        {
            Rectangle clientRect = new Rectangle(0, 0, width, 0);
            int top = 0;

            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
                top += group.GetRequiredHeight(clientRect.Width, false);

            int bottom = this.ShowFilterBarResolved ? this.FilterBarHeight : 0;

            int min = 2;

            return top + bottom + min;
        }
        #endregion //GetMinimumHeight

        #region GetPreviewUIElement
        /// <summary>
        /// Reuses the previous element only when its type is exactly GalleryPreviewUIElement,
        /// reinitializing it for the tool; otherwise a new one is made. The element is kept on this
        /// instance for dirtying and for CalculateDropDownInfo.
        /// </summary>
        private UIElement GetPreviewUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            this.previewUIElement = null;

            if (previousElement != null && previousElement.GetType() == typeof(GalleryPreviewUIElement))
                this.previewUIElement = previousElement as GalleryPreviewUIElement;

            if (this.previewUIElement == null)
            {
                this.previewUIElement = new GalleryPreviewUIElement(parentElement, (PopupGalleryTool)tool);
            }
            else
                this.previewUIElement.InitializeElement((PopupGalleryTool)tool);

            return this.previewUIElement;
        }
        #endregion //GetPreviewUIElement

        #region RefreshOpenDropDowns
        /// <summary>
        /// Refreshes every open instance that shares these settings; each is cast to
        /// PopupGalleryTool.
        /// </summary>
        private void RefreshOpenDropDowns()
        {
            foreach (ToolBase baseTool in this.SharedProps.ToolInstances)
            {
                PopupGalleryTool tool = (PopupGalleryTool)baseTool;

                if (tool.IsOpen)
                    tool.RefreshDropDownContents();
            }
        }
        #endregion //RefreshOpenDropDowns

        #region ResolveFilterBarAppearance

        /// <summary>
        /// Style role, control appearance and style role again, following the resolution order.
        /// Per-style defaults then fill only the colors still requested, each clearing its flag.
        /// Finally, ellipsis trimming is applied for any style.
        /// </summary>
        private void ResolveFilterBarAppearance(
                        ref AppearanceData appearance,
                        ref AppearancePropFlags requestedProps,
                        UIRole filterBarUIRole,
                        ref ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore)
            {
                if (null != filterBarUIRole)
                    filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (roi.UseControlInfo)
            {
                if (this.HasFilterBarAppearance)
                    this.FilterBarAppearance.MergeData(ref appearance, ref requestedProps);
            }
            
            if (roi.UseStyleAfter)
            {
                if (null != filterBarUIRole)
                    filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            // Non-styled stuff.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryFilterBarBackColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryFilterBarBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryFilterBarForeColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }

                    break;

                // These two styles take their colors from MSColors, which has a table only for
                // them.
                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = this.MSColors.ToolbarGradientDark;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = this.MSColors.ToolForecolor;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }

                    break;

                case ToolbarStyle.Office2000:
                case ToolbarStyle.OfficeXP:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = SystemColors.ControlDark;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = SystemColors.ControlDarkDark;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = SystemColors.ControlText;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }

                    break;
            }

            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps = requestedProps & ~AppearancePropFlags.TextTrimming;
            }
        }
        #endregion //ResolveFilterBarAppearance

        #region ResolveHotTrackFilterBarAppearance
        /// <summary>
        /// Same order with the HotTrack role state; the built-in defaults cover only ForeColor.
        /// </summary>
        private void ResolveHotTrackFilterBarAppearance(
                            ref AppearanceData appearance,
                            ref AppearancePropFlags requestedProps,
                            UIRole filterBarUIRole,
                            ref ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore)
            {
                if (null != filterBarUIRole)
                    filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);
            }

            if (roi.UseControlInfo)
            {
                if (this.HasHotTrackFilterBarAppearance)
                    this.HotTrackFilterBarAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter)
            {
                if (null != filterBarUIRole)
                    filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTrack);
            }

            // Non-styled stuff.
            switch (this.ToolbarsManager.StyleResolved)
            {
                default:
                    break;
                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryFilterBarHotTrackedForeColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = this.MSColors.ToolHighlightForecolor;
                        requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                    }
                    break;
            }
        }
        #endregion //ResolveHotTrackFilterBarAppearance

        #region OnGalleryToolActiveItemChange
        /// <summary>
        /// A null argument throws. Otherwise the handler stored under the event key in SharedProps
        /// is called, so handlers attached through any instance sharing those props receive the
        /// event.
        /// </summary>
        protected internal virtual void OnGalleryToolActiveItemChange(GalleryToolItemEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if ( null != this.SharedProps && this.SharedProps.HasEvents )
            {
                GalleryToolItemEventHandler eventHandler = (GalleryToolItemEventHandler)(this.SharedProps.Events[PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE]);
                if (null != eventHandler) 
                    eventHandler(this, e);
            }
        }
        #endregion //OnGalleryToolActiveItemChange
        
        #region OnGalleryToolFilterChange
        /// <summary>
        /// Same lookup under the filter-change key.
        /// </summary>
        protected internal virtual void OnGalleryToolFilterChange(GalleryToolFilterChangeEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if ( null != this.SharedProps && this.SharedProps.HasEvents )
            {
                GalleryToolFilterChangeEventHandler eventHandler = (GalleryToolFilterChangeEventHandler)(this.SharedProps.Events[PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE]);
                if (null != eventHandler) 
                    eventHandler(this, e);
            }
        }
        #endregion //OnGalleryToolFilterChange
        
        #region OnGalleryToolItemClick
        /// <summary>
        /// Same lookup under the item-click key.
        /// </summary>
        protected internal virtual void OnGalleryToolItemClick(GalleryToolItemEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if ( null != this.SharedProps && this.SharedProps.HasEvents )
            {
                GalleryToolItemEventHandler eventHandler = (GalleryToolItemEventHandler)(this.SharedProps.Events[PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK]);
                if (null != eventHandler) 
                    eventHandler(this, e);
            }
        }
        #endregion //OnGalleryToolItemClick
        
        #endregion //Private Methods
	}
}
