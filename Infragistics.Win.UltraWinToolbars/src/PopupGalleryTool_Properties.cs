/*
 * Overrides base tool behavior for the gallery. One extra shared-props slot is reserved for the
 * gallery settings; it is created on first access and owned by the root tool, Initialize moves
 * deserialized values into it, and GetObjectData writes them back under the same entry names. On a
 * ribbon the preview is modeled as GalleryPreviewToolSizeInfo steps from MinPreviewColumns to
 * MaxPreviewColumns. Those steps decide the logical width, the UI element type and role, and where
 * the drop-down opens. The drop-down and the accessibility children gain an item-area entry ahead
 * of the base entries when a filter bar or visible items exist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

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
        #region Private Constructors
        #endregion Private Constructors

        #region Overrides

        #region Properties

        #region AccessibleChildCount
        /// <summary>
        /// Adds one child for the item area under the same condition that PopulateMenuItems and
        /// GetAccessibleChild use, so the count and the indexes agree.
        /// </summary>
        protected internal override int AccessibleChildCount
        {
            get
            {
                int count = base.AccessibleChildCount;

                if (this.ShowFilterBarResolved || this.HasVisibleItems())
                    count++;

                return count;
            }
        }
        #endregion //AccessibleChildCount

        #region AccessibleValue
        /// <summary>
        /// For state buttons with a selection, the selected item's resolved accessible name
        /// replaces the base value.
        /// </summary>
        protected internal override string AccessibleValue
        {
            get
            {
                string value = base.AccessibleValue;

                if (this.ItemStyle == Infragistics.Win.UltraWinToolbars.ItemStyle.StateButton && null != this.SelectedItem)
                    value = this.SelectedItem.AccessibleNameResolved;

                return value;
            }
        }
        #endregion //AccessibleValue

        /// <summary>
        /// Hidden in the property grid. Returns or sets the base tool's AllowTearaway value.
        /// </summary>
        [Browsable(false)]
		public new bool AllowTearaway 
        {			
            get { return base.AllowTearaway; }
			set { base.AllowTearaway = value; }
        }

        #region ExtraSharedPropsCount
        /// <summary>
        /// Returns the number of extra shared property objects used by this tool.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override int ExtraSharedPropsCount
        {
            // Reserves one slot after the base slots, and ExtraSharedProps addresses it at index
            // base.ExtraSharedPropsCount. Example: two base slots give the gallery slot index 2
            // and a count of 3.
            get { return base.ExtraSharedPropsCount + 1; }
        }

        private GalleryToolExtraSharedProps ExtraSharedProps
        {
            get
            {
                // Created on first access and stored in the shared slot, so later instances get
                // the same object. It is owned by the root tool when there is one, and that tool
                // then receives its change notifications.
                GalleryToolExtraSharedProps extraProps = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as GalleryToolExtraSharedProps;

                if (null == extraProps)
                {
                    if (null != this.SharedProps.RootTool)
                        extraProps = new GalleryToolExtraSharedProps(this.SharedProps.RootTool as PopupGalleryTool);
                    else
                        extraProps = new GalleryToolExtraSharedProps(this);

                    this.SetExtraSharedProps(extraProps, base.ExtraSharedPropsCount);
                }

                return extraProps;
            }
        }
        #endregion //ExtraSharedPropsCount

        #endregion Properties

        #region Methods

        #region AllowPopupStyle
        /// <summary>
        /// The Toolbar popup style is not allowed; ResolvePopupStyle maps a Toolbar request to
        /// Menu.
        /// </summary>
        protected internal override bool AllowPopupStyle(PopupStyle popupStyle)
        {
            return popupStyle != PopupStyle.Toolbar;
        }
        #endregion //AllowPopupStyle

        #region CalculateDropDownInfo
        internal override bool CalculateDropDownInfo(out System.Windows.Forms.Control dropDownOwner, out System.Drawing.Point dropDownPoint, out Rectangle rectInScreenCoordinates, out DropDownPosition dropDownPosition, out bool rightAligned)
        {
            // With a visible preview, the drop-down opens from the preview. The anchor is the
            // preview's top edge with zero height, and the drop-down point is the preview's
            // top-left corner.
            if (null != this.PreviewUIElement && this.IsPreviewVisible)
            {
                Rectangle rect = this.previewUIElement.Control.RectangleToScreen(this.previewUIElement.Rect);

                Rectangle toRect = rect;
                toRect.Height = 0;

                dropDownOwner = this.previewUIElement.Control;
                dropDownPoint = rect.Location;
                rectInScreenCoordinates = toRect;
                dropDownPosition = DropDownPosition.BelowDropdownItem;

                UltraToolbarsManager tbm = this.ToolbarsManager;
                // Right alignment follows the manager, or the system setting when there is no
                // manager.
                rightAligned = tbm != null ? tbm.RightAlignedMenusResolved : SystemInformation.RightAlignedMenus;

                // Return true to have the base PopupMenuTool not do anything.
                //
                return true;
            }

            return base.CalculateDropDownInfo( 
                out dropDownOwner, 
                out dropDownPoint, 
                out rectInScreenCoordinates, 
                out dropDownPosition, 
                out rightAligned );
        }
        #endregion // CalculateDropDownInfo

        #region CalculateLogicalSizeOfToolInstance
        /// <summary>
        /// On a ribbon group with a preview size, the width is border width + 15 + (item width +
        /// padding) × columns, and the base height is kept. Example: border 4, cell 60 plus padding
        /// 4 and 3 columns give 4 + 15 + 192 = 211. As a side effect, PreviewInfo.AvailableHeight
        /// is set to the base height minus 2.
        /// </summary>
        internal protected override System.Drawing.Size CalculateLogicalSizeOfToolInstance()
        {
            Size logicalSize = base.CalculateLogicalSizeOfToolInstance();
            // If the gallery is on a ribbon group no matter what the row span is, the logical size
            // should be the same.
            // 
            if (this.ShowPreviewInRibbon && this.OwnerIsRibbonGroup)
            {
                if (this.CurrentToolSizeInfo is GalleryPreviewToolSizeInfo)
                {
                    GalleryPreviewToolSizeInfo toolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
                    this.PreviewInfo.AvailableHeight = logicalSize.Height - 2;
                    UltraToolbarsManager manager = this.ToolbarsManager;
                    int borderWidth = GalleryPreviewUIElement.GetTotalBorderWidth( null == manager ? ToolbarStyle.Office2007 : manager.StyleResolved );

                    return new Size(  // Start with the gap between the tool and its neighbor to the left.
                        borderWidth + 15 +
                        // Add the size of the items themselves plus padding between the items.
                        (this.ItemSizeInPreviewResolved.Width + this.ItemPadding.Width) * toolSizeInfo.PreviewColumns,
                        logicalSize.Height);
                }
            }

            return logicalSize;
        }
        #endregion // CalculateLogicalSizeOfToolInstance
        
        #region Clone
        /// <summary>
        /// Creates a fresh instance with the same key and copies state into it through
        /// InitializeFrom.
        /// </summary>
        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            PopupGalleryTool instance = new PopupGalleryTool(this.Key);
            instance.InitializeFrom(this, cloneNewInstance);
            return instance;
        }
        #endregion //Clone

        #region ContainsAllDisabledItems
        /// <summary>
        /// Any gallery item means the tool is not treated as all-disabled, whatever the base check
        /// would say.
        /// </summary>
        internal override bool ContainsAllDisabledItems
        {
            get
            {
                if ( this.Items.Count > 0 )
                    return false;

                return base.ContainsAllDisabledItems;
            }
        }
        #endregion // ContainsAllDisabledItems

        #region CreateMenuAgent
        /// <summary>
        /// A PopupGalleryAgent is created so the MenuAgent property's narrowing cast succeeds.
        /// </summary>
        internal override MenuAgentBase CreateMenuAgent()
        {
            PopupGalleryAgent agent = new PopupGalleryAgent(this);
            this.InitializeMenuAgent(agent);
            return agent;
        }
        #endregion

        #region CreateMenuForMdiMerge
        
        /// <summary>
        /// MDI merge copies are galleries with the same key.
        /// </summary>
        protected internal override PopupMenuTool CreateMenuForMdiMerge()
        {
            return new PopupGalleryTool( this.Key );
        }
        #endregion //CreateMenuForMdiMerge

        #region DefaultPreferredSizeOnRibbon
        /// <summary>
        /// Inside a button group the tool is image-only. Otherwise a shown preview requests Large,
        /// which PreferredRibbonToolSizeInfo turns into the minimum preview size.
        /// </summary>
        protected internal override RibbonToolSize DefaultPreferredSizeOnRibbon
        {
            get
            {
                if ( this.HasInstanceProps && this.InstanceProps.ShouldSerializeButtonGroup( ) )
                    return RibbonToolSize.ImageOnly;
                
                if ( this.ShowPreviewInRibbon )
                    return RibbonToolSize.Large;

                return base.DefaultPreferredSizeOnRibbon;
            }
        }
        #endregion // DefaultPreferredSizeOnRibbon

        #region DefaultSplitMonitorAction
         /// <summary>
         /// With the preview visible, the split action only opens the drop-down on the host.
         /// </summary>
         internal override SplitMonitorAction DefaultSplitMonitorAction
         {
             get
             {
                 if ( this.IsPreviewVisible )
                     return SplitMonitorAction.OnlyOpenDropDownOnHost;

                 return base.DefaultSplitMonitorAction;
             }
         }
        #endregion // DefaultSplitMonitorAction

        #region GetAccessibleChild
        /// <summary>
        /// Index 0 is the item area when it exists, and later indexes shift down by one into the
        /// base children. Example: index 3 becomes base index 2.
        /// </summary>
        internal protected override AccessibleObject GetAccessibleChild(int index)
        {
            // Return the item area menu item regardless of whether the gallery is
            // open or not.
            // 
            if ( this.ShowFilterBarResolved || this.HasVisibleItems( ) )
            {
                if ( 0 == index )
                    return this.ItemAreaMenuItem.AccessibilityObject;

                index--;
            }

            return base.GetAccessibleChild(index);
        }
        #endregion //GetAccessibleChild

        #region GetLargerToolSizeInfo
        /// <summary>
        /// While the preview is on, Large grows to the minimum preview size, and any other
        /// non-preview size jumps to the maximum. A preview size grows one column at a time until
        /// MaxPreviewColumns or the preview's own column limit stops it, and a size below the
        /// minimum snaps to the minimum. A zero item width stops growth. Example: min 3 and max 6
        /// step Large, 3, 4, 5, 6, then null.
        /// </summary>
        internal protected override ToolBase.ToolSizeInfo GetLargerToolSizeInfo(ToolBase.ToolSizeInfo toolSizeInfo)
        {
            if (this.ShowPreviewInRibbon)
            {
                GalleryPreviewToolSizeInfo galleryToolSizeInfo = toolSizeInfo as GalleryPreviewToolSizeInfo;

                if (galleryToolSizeInfo == null)
                {
                    if (RibbonToolSizeInfo.Large.Equals(toolSizeInfo))
                        return new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);

                    return new GalleryPreviewToolSizeInfo(this.MaxPreviewColumns);
                }
                else if (this.ItemSizeInPreviewResolved.Width <= 0)
                    return null;

                if (galleryToolSizeInfo.PreviewColumns >= this.MaxPreviewColumns
                    || galleryToolSizeInfo.PreviewColumns >= this.PreviewInfo.GetMaxColumnsInPreview())
                    return null;

                if (galleryToolSizeInfo.PreviewColumns < this.MinPreviewColumns)
                {
                    return new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);
                }
                return new GalleryPreviewToolSizeInfo(galleryToolSizeInfo.PreviewColumns + 1);
            }

            return base.GetLargerToolSizeInfo(toolSizeInfo);
        }
        #endregion //GetLargerToolSizeInfo

        #region GetSmallerToolSizeInfo
        /// <summary>
        /// Shrinking removes one column at a time; at or below the minimum the tool falls back to
        /// Large, and non-preview sizes go to the base.
        /// </summary>
        internal protected override ToolBase.ToolSizeInfo GetSmallerToolSizeInfo(ToolBase.ToolSizeInfo toolSizeInfo)
        {
            if (this.ShowPreviewInRibbon && toolSizeInfo is GalleryPreviewToolSizeInfo)
            {
                GalleryPreviewToolSizeInfo galleryToolSizeInfo = toolSizeInfo as GalleryPreviewToolSizeInfo;

                if (galleryToolSizeInfo == null)
                    return ToolBase.RibbonToolSizeInfo.Large;

                if (galleryToolSizeInfo.PreviewColumns <= this.MinPreviewColumns)
                    return ToolBase.RibbonToolSizeInfo.Large;

                return new GalleryPreviewToolSizeInfo(galleryToolSizeInfo.PreviewColumns - 1);
            }

            return base.GetSmallerToolSizeInfo(toolSizeInfo);
        }
        #endregion // GetSmallerToolSizeInfo

        #region Initialize
        /// <summary>
        /// Runs after base initialization. Scalar values are copied into the shared settings. Each
        /// non-null deserialized sub-object replaces the current one: the change handler moves from
        /// the old object to the new one, collections are initialized with this tool, and
        /// appearance holders are bound to the manager's collection. Null fields mean nothing was
        /// deserialized and leave the existing object in place.
        /// </summary>
        internal protected override void Initialize(ToolsCollectionBase parentCollection)
        {
            base.Initialize(parentCollection);

            if (null != this.serializedProps)
            {
                GalleryToolExtraSharedProps esp = this.ExtraSharedProps;
                esp.activationActionDelay = this.serializedProps.activationActionDelay;
                esp.activationInitialActionDelay = this.serializedProps.activationInitialActionDelay;
                esp.allowResizeDropDown = this.serializedProps.allowResizeDropDown;

                UltraToolbarsManager manager = this.ToolbarsManager;

                if (null != this.serializedProps.filterBarAppearanceHolder)
                {
                    if (null != esp.filterBarAppearanceHolder)
                        esp.filterBarAppearanceHolder.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();

                    esp.filterBarAppearanceHolder = this.serializedProps.filterBarAppearanceHolder;
                    esp.filterBarAppearanceHolder.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();

                    if (null != manager)
                        esp.filterBarAppearanceHolder.Collection = manager.Appearances;
                }

                if (null != this.serializedProps.groupFilters)
                {
                    if (null != esp.groupFilters)
                        esp.groupFilters.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();

                    esp.groupFilters = this.serializedProps.groupFilters;
                    esp.groupFilters.Initialize(this);
                    esp.groupFilters.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.groupItemAreaPadding)
                {
                    if (null != esp.groupItemAreaPadding)
                        esp.groupItemAreaPadding.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();
                    esp.groupItemAreaPadding = this.serializedProps.groupItemAreaPadding;
                    esp.groupItemAreaPadding.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.groups)
                {
                    if (null != esp.groups)
                        this.ExtraSharedProps.groups.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();
                    esp.groups = this.serializedProps.groups;
                    esp.groups.Initialize(this);
                    esp.groups.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.hotTrackFilterBarAppearanceHolder)
                {
                    if (null != esp.hotTrackFilterBarAppearanceHolder)
                        esp.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();

                    esp.hotTrackFilterBarAppearanceHolder = this.serializedProps.hotTrackFilterBarAppearanceHolder;
                    esp.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();

                    if (null != manager)
                        esp.hotTrackFilterBarAppearanceHolder.Collection = manager.Appearances;
                }

                if (null != this.serializedProps.hotTrackPreviewItemAreaAppearanceHolder)
                {
                    if (null != esp.hotTrackPreviewItemAreaAppearanceHolder)
                        esp.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();

                    esp.hotTrackPreviewItemAreaAppearanceHolder = this.serializedProps.hotTrackPreviewItemAreaAppearanceHolder;
                    esp.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();

                    if (null != manager)
                        esp.hotTrackPreviewItemAreaAppearanceHolder.Collection = manager.Appearances;
                }

                if (null != this.serializedProps.itemPadding)
                {
                    if (null != esp.itemPadding)
                        esp.itemPadding.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();
                    esp.itemPadding = this.serializedProps.itemPadding;
                    esp.itemPadding.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.items)
                {
                    if (null != esp.items)
                        esp.items.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();
                    esp.items = this.serializedProps.items;
                    esp.items.Initialize(this);
                    esp.items.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.itemSettings)
                {
                    if (null != esp.itemSettings)
                        esp.itemSettings.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();
                    esp.itemSettings = this.serializedProps.itemSettings;
                    esp.itemSettings.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();
                }

                esp.itemStyle = this.serializedProps.itemStyle;
                esp.maxDropDownColumns = this.serializedProps.maxDropDownColumns;
                esp.maxPreviewColumns = this.serializedProps.maxPreviewColumns;
                esp.minDropDownColumns = this.serializedProps.minDropDownColumns;
                esp.minPreviewColumns = this.serializedProps.minPreviewColumns;
                esp.preferredDropDownColumns = this.serializedProps.preferredDropDownColumns;

                if (null != this.serializedProps.previewItemAreaAppearanceHolder)
                {
                    if (null != esp.previewItemAreaAppearanceHolder)
                        esp.previewItemAreaAppearanceHolder.SubObjectPropChanged -= esp.GetSubObjectPropChangeHandler();

                    esp.previewItemAreaAppearanceHolder = this.serializedProps.previewItemAreaAppearanceHolder;
                    esp.previewItemAreaAppearanceHolder.SubObjectPropChanged += esp.GetSubObjectPropChangeHandler();

                    if (null != manager)
                        esp.previewItemAreaAppearanceHolder.Collection = manager.Appearances;
                }

                esp.selectedGroupFilterKey = this.serializedProps.selectedGroupFilterKey;
                esp.selectedItemKey = this.serializedProps.selectedItemKey;
                esp.showFilterBar = this.serializedProps.showFilterBar;
                esp.showItemText = this.serializedProps.showItemText;
                esp.showPreviewInRibbon = this.serializedProps.showPreviewInRibbon;
                esp.useLargeImagesInItems = this.serializedProps.useLargeImagesInItems;

                // Clearing the holder makes later Initialize calls skip the transfer.
                this.serializedProps = null;
            }
        }
        #endregion // Initialize

        #region InitializeFrom
        /// <summary>
        /// A source that is not a gallery gets only the base copy.
        /// </summary>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            base.InitializeFrom(sourceTool, cloneNewInstance);

            PopupGalleryTool source = sourceTool as PopupGalleryTool;

            if (source == null)
                return;

            // If not cloning then we will have been initialized and the extra shared props assigned.
            if (!cloneNewInstance)
                this.ExtraSharedProps.InitializeFrom(source.ExtraSharedProps);
        }
        #endregion //InitializeFrom

        #region MenuUIRole
        /// <summary>
        /// Null without a manager in control.
        /// </summary>
        internal override UIRole MenuUIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManagerInControl;

                return null != manager ? StyleUtils.GetRole(manager, StyleUtils.Role.PopupGallery) : null;
            }
        }
        #endregion //MenuUIRole

        #region OnAddedToCollection
        /// <summary>
        /// Once the manager is initialized, a root tool added to its primary collection resolves
        /// its keys immediately; additions made earlier wait for OnToolbarsManagerInitialized.
        /// </summary>
        protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase collection)
        {
            base.OnAddedToCollection(collection);

            // Initialize the sub objects once the manager has been initialized.
            // 
            if ( this.IsRootTool && this.PrimaryCollection == collection
                && this.ToolbarsManager.Initialized
                )
            {
                this.HookupAllSubObjects();
            }
        }
        #endregion // OnAddedTo

        #region OnDispose
        /// <summary>
        /// Preview info is disposed before the base tear-down.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.previewInfo != null)
            {
                this.previewInfo.Dispose();
                this.previewInfo = null;
            }

            base.OnDispose();
        }
        #endregion //OnDispose

        #region OnObjectPropChanged
        /// <summary>
        /// A selection change does not affect metrics, so every other change dirties them. A filter
        /// change also clears the stored size of each instance's item area menu item, so the
        /// drop-down is measured again for the new set of groups.
        /// </summary>
        protected override void OnObjectPropChanged(PropChangeInfo propChange)
        {
            if (propChange.PropId.Equals(PropertyIds.SelectedItem) == false)
                this.DirtyMetrics();

            if (propChange.PropId.Equals(PropertyIds.SelectedGroupFilter))
            {
                ToolBase tool;

                foreach (ToolBase tempTool in this.SharedProps.ToolInstances)
                {
                    tool = (PopupGalleryTool)tempTool;

                    if (((PopupGalleryTool)tool).itemAreaMenuItem != null)
                        ((PopupGalleryTool)tool).itemAreaMenuItem.SetSizeInternal(Size.Empty);
                }
            }

            base.OnObjectPropChanged(propChange);
        }
        #endregion //OnObjectPropChanged

        #region OnRemovedFromCollection
        /// <summary>
        /// Only the root tool leaving its primary collection clears the collections, and only the
        /// ones whose ShouldSerialize checks pass.
        /// </summary>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase collection)
        {
            if ( this.IsRootTool && this.PrimaryCollection == collection )
            {
                // Don't perform recursive removal and don't fire events.
                // 
                if ( this.ShouldSerializeItems( ) )
                    this.Items.InternalClear( true );

                if ( this.ShouldSerializeGroups( ) )
                    this.Groups.InternalClear( true );

                if ( this.ShouldSerializeGroupFilters( ) )
                    this.GroupFilters.InternalClear( true );
            }

            base.OnRemovedFromCollection( collection );
        }
        #endregion //OnRemovedFromCollection	

        #region OnToolbarsManagerInitialized
        /// <summary>
        /// Keys are resolved before the base reacts to initialization.
        /// </summary>
        internal override void OnToolbarsManagerInitialized()
        {
            this.HookupAllSubObjects();
			base.OnToolbarsManagerInitialized();
        }
        #endregion // OnToolbarsManagerInitialized

        #region PopulateMenuItems

        /// <summary>
        /// The item area entry goes ahead of the base menu items, under the same condition as
        /// AccessibleChildCount.
        /// </summary>
        internal override void PopulateMenuItems(MenuAgentBase menuAgent, MenuItemBase[] oldMenuItems)
        {
            if (this.ShowFilterBarResolved || this.HasVisibleItems())
                menuAgent.MenuItems.Add(this.ItemAreaMenuItem);

            base.PopulateMenuItems(menuAgent, oldMenuItems);
        }
        #endregion //PopulateMenuItems

        #region GetObjectData
        /// <summary>
        /// Each property is written under the name the deserialization constructor reads, and only
        /// when its ShouldSerialize check passes. Every check used here requires IsRootTool, so a
        /// non-root instance writes only the base data. Values come straight from the shared
        /// fields.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if (this.ShouldSerializeActivationActionDelay())
                Utils.SerializeProperty(info, "ActivationActionDelay", this.ExtraSharedProps.activationActionDelay);

            if (this.ShouldSerializeActivationInitialActionDelay())
                Utils.SerializeProperty(info, "ActivationInitialActionDelay", this.ExtraSharedProps.activationInitialActionDelay);

            if (this.ShouldSerializeAllowResizeDropDown())
                Utils.SerializeProperty(info, "AllowResizeDropDown", this.ExtraSharedProps.allowResizeDropDown);

            if (this.ShouldSerializeFilterBarAppearance())
                Utils.SerializeProperty(info, "FilterBarAppearance", this.ExtraSharedProps.filterBarAppearanceHolder);

            if (this.ShouldSerializeGroupFiltersInternal())
                Utils.SerializeProperty(info, "GroupFilters", this.ExtraSharedProps.groupFilters);

            if (this.ShouldSerializeGroupItemAreaPadding())
                Utils.SerializeProperty(info, "GroupItemAreaPadding", this.ExtraSharedProps.groupItemAreaPadding);

            if (this.ShouldSerializeGroupsInternal())
                Utils.SerializeProperty(info, "Groups", this.ExtraSharedProps.groups);

            if (this.ShouldSerializeGroupSettings())
                Utils.SerializeProperty(info, "GroupSettings", this.ExtraSharedProps.groupSettings);

            if (this.ShouldSerializeHotTrackFilterBarAppearance())
                Utils.SerializeProperty(info, "HotTrackFilterBarAppearance", this.ExtraSharedProps.hotTrackFilterBarAppearanceHolder);

            if (this.ShouldSerializeHotTrackPreviewItemAreaAppearance())
                Utils.SerializeProperty(info, "HotTrackPreviewItemAreaAppearance", this.ExtraSharedProps.hotTrackPreviewItemAreaAppearanceHolder);

            if (this.ShouldSerializeItemPadding())
                Utils.SerializeProperty(info, "ItemPadding", this.ExtraSharedProps.itemPadding);

            if (this.ShouldSerializeItemsInternal())
                Utils.SerializeProperty(info, "Items", this.ExtraSharedProps.items);

            if (this.ShouldSerializeItemSettings())
                Utils.SerializeProperty(info, "ItemSettings", this.ExtraSharedProps.itemSettings);

            if (this.ShouldSerializeItemSizeInDropDown())
                Utils.SerializeProperty(info, "ItemSizeInDropDown", this.ExtraSharedProps.itemSizeInDropDown);

            if (this.ShouldSerializeItemSizeInPreview())
                Utils.SerializeProperty(info, "ItemSizeInPreview", this.ExtraSharedProps.itemSizeInPreview);

            if (this.ShouldSerializeItemStyle())
                Utils.SerializeProperty(info, "ItemStyle", this.ExtraSharedProps.itemStyle);

            if (this.ShouldSerializeMaxDropDownColumns())
                Utils.SerializeProperty(info, "MaxDropDownColumns", this.ExtraSharedProps.maxDropDownColumns);

            if (this.ShouldSerializeMaxPreviewColumns())
                Utils.SerializeProperty(info, "MaxPreviewColumns", this.ExtraSharedProps.maxPreviewColumns);

            if (this.ShouldSerializeMinDropDownColumns())
                Utils.SerializeProperty(info, "MinDropDownColumns", this.ExtraSharedProps.minDropDownColumns);

            if (this.ShouldSerializeMinPreviewColumns())
                Utils.SerializeProperty(info, "MinPreviewColumns", this.ExtraSharedProps.minPreviewColumns);

            if (this.ShouldSerializePreferredDropDownColumns())
                Utils.SerializeProperty(info, "PreferredDropDownColumns", this.ExtraSharedProps.preferredDropDownColumns);

            if (this.ShouldSerializePreviewItemAreaAppearance())
                Utils.SerializeProperty(info, "PreviewItemAreaAppearance", this.ExtraSharedProps.previewItemAreaAppearanceHolder);

            if (this.ShouldSerializeSelectedGroupFilterKey())
                Utils.SerializeProperty(info, "SelectedGroupFilterKey", this.ExtraSharedProps.selectedGroupFilterKey);

            if (this.ShouldSerializeSelectedItemKey())
                Utils.SerializeProperty(info, "SelectedItemKey", this.ExtraSharedProps.selectedItemKey);

            if (this.ShouldSerializeShowFilterBar())
                Utils.SerializeProperty(info, "ShowFilterBar", this.ExtraSharedProps.showFilterBar);

            if (this.ShouldSerializeShowItemText())
                Utils.SerializeProperty(info, "ShowItemText", this.ExtraSharedProps.showItemText);

            if (this.ShouldSerializeShowPreviewInRibbon())
                Utils.SerializeProperty(info, "ShowPreviewInRibbon", this.ExtraSharedProps.showPreviewInRibbon);

            if (this.ShouldSerializeUseLargeImagesInItems())
                Utils.SerializeProperty(info, "UseLargeImagesInItems", this.ExtraSharedProps.useLargeImagesInItems);
        }
        #endregion //GetObjectData

		#region GetRibbonToolUIElementType
		/// <summary>
		/// The preview element type applies only with the preview on and a preview size current;
		/// GetRibbonToolUIElement uses the same test.
		/// </summary>
		internal protected override System.Type GetRibbonToolUIElementType()
        {
			if (this.ShowPreviewInRibbon)
			{
				GalleryPreviewToolSizeInfo galleryToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
				if (null != galleryToolSizeInfo)
					return typeof(GalleryPreviewUIElement);
			}

            return base.GetRibbonToolUIElementType();
        }
        #endregion //GetRibbonToolUIElementType

        #region GetRibbonToolUIElement
        /// <summary>
        /// On the same test the preview element is reused or created by GetPreviewUIElement.
        /// </summary>
        internal protected override UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
			if (this.ShowPreviewInRibbon)
			{
                GalleryPreviewToolSizeInfo galleryToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
				if (null != galleryToolSizeInfo)
					return this.GetPreviewUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
			}

            return base.GetRibbonToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }
        #endregion //GetRibbonToolUIElement

        #region PreferredRibbonToolSizeInfo

        /// <summary>
        /// A Large preference becomes the minimum preview size when the preview is on.
        /// </summary>
        internal protected override ToolSizeInfo PreferredRibbonToolSizeInfo
        {
            get
            {
                ToolSizeInfo toolSizeInfo = base.PreferredRibbonToolSizeInfo;
                if (RibbonToolSizeInfo.Large.Equals(toolSizeInfo) && this.ShowPreviewInRibbon)
                {
                    // Default to min columns to display.
                    toolSizeInfo = new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);
                }

                return toolSizeInfo;
            }
        }
        #endregion //PreferredRibbonToolSizeInfo

        #region RequiresOffice2007Support

        internal override bool RequiresOffice2007Support
        {
            get { return true; }
        }

        #endregion //RequiresOffice2007Support

        #region ResolvePopupStyle
        /// <summary>
        /// Toolbar popups are shown as menus instead.
        /// </summary>
        internal protected override PopupStyle ResolvePopupStyle(PopupStyle popupStyle)
        {
            if (popupStyle == PopupStyle.Toolbar)
                return PopupStyle.Menu;

            return popupStyle;
        }
        #endregion //ResolvePopupStyle

        #region ShouldDisplayToolTip
        /// <summary>
        /// No tooltip while the drop-down is open or the preview is showing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool ShouldDisplayToolTip 
        {
            get
            {
                if (this.IsOpen || this.IsPreviewVisible)
                    return false;

                return base.ShouldDisplayToolTip;
            }
        }
        #endregion //ShouldDisplayToolTip

        #region UIRoleOnMenus
        public override UIRole UIRoleOnMenus
        {
            get { return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemPopupGallery); }
        }
        #endregion //UIRoleOnMenus

        #region UIRoleOnRibbonGroups
        /// <summary>
        /// Null without a manager. Preview sizes use the preview role, and other sizes the popup
        /// gallery role.
        /// </summary>
        public override UIRole UIRoleOnRibbonGroups
        {
            get 
            {
                UltraToolbarsManager tm = this.ToolbarsManagerInControl;
                if (null == tm)
                    return null;

                if (this.ShowPreviewInRibbon)
				{
					GalleryPreviewToolSizeInfo galleryToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
					if (null != galleryToolSizeInfo)
						return StyleUtils.GetRole(tm, StyleUtils.Role.RibbonGroupItemGalleryPreview);
				}

                return StyleUtils.GetRole(tm, StyleUtils.Role.RibbonGroupItemPopupGallery);
            }
        }
        #endregion //UIRoleOnRibbonGroups

        #region UIRoleOnToolbars
        /// <summary>
        /// Orientation selects the vertical or the horizontal toolbar role.
        /// </summary>
        public override UIRole UIRoleOnToolbars
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManagerInControl;

                return StyleUtils.GetRole(tm, this.IsVertical ? StyleUtils.Role.VerticalToolbarItemPopupGallery : StyleUtils.Role.HorizontalToolbarItemPopupGallery);
            }
        }
        #endregion //UIRoleOnToolbars
        #endregion // Methods

        #endregion // Overrides
    }
}
