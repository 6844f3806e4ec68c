using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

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

        #region GalleryPreviewToolSizeInfo Class

        /// <summary>
        /// Size information for a gallery tool displaying a preview with a specific number of columns on a ribbon.
        /// </summary>
        protected internal class GalleryPreviewToolSizeInfo : ToolBase.RibbonToolSizeInfo
        {
            private int previewColumns;

            /// <summary>
            /// Always the Large ribbon size; only the column count tells preview widths apart.
            /// </summary>
            internal GalleryPreviewToolSizeInfo(int previewColumns) : base(RibbonToolSize.Large)
            {
                if (previewColumns < 1)
                    throw new ArgumentOutOfRangeException();

                this.previewColumns = previewColumns;
            }

            /// <summary>
            /// Returns the number of columns displayed in the preview.
            /// </summary>
            public int PreviewColumns
            {
                get { return this.previewColumns; }
            }

            /// <summary>
            /// Overridden. Determines whether the specified object describes the same preview size.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (object.ReferenceEquals(obj, this))
                    return true;

                GalleryPreviewToolSizeInfo other = obj as GalleryPreviewToolSizeInfo;
                return other != null && other.previewColumns == this.previewColumns;
            }

            /// <summary>
            /// Overridden. Returns a hash code for this instance.
            /// </summary>
            public override int GetHashCode()
            {
                // Matches Equals, which compares only the column count.
                return this.previewColumns;
            }
        }

        #endregion //GalleryPreviewToolSizeInfo Class
        #endregion //Private Constructors

        #region Public Properties

        #region ActivationActionDelay

        /// <summary>
        /// Returns or sets the amount of time in milliseconds before the active item change is reported.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ActivationActionDelay")]
        public int ActivationActionDelay
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActivationActionDelay; }
            set { this.SettingsOwner.ExtraSharedProps.ActivationActionDelay = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeActivationActionDelay()
        {
            // Only the root tool persists shared settings, so instances do not write duplicates.
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeActivationActionDelay();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActivationActionDelay()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetActivationActionDelay();
        }

        #endregion //ActivationActionDelay

        #region ActivationInitialActionDelay

        /// <summary>
        /// Returns or sets the amount of time in milliseconds before the first item activation is reported. A value of -1 uses the ActivationActionDelay.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ActivationInitialActionDelay")]
        public int ActivationInitialActionDelay
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelay; }
            set { this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelay = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeActivationInitialActionDelay()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeActivationInitialActionDelay();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActivationInitialActionDelay()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetActivationInitialActionDelay();
        }

        /// <summary>
        /// Returns the resolved initial item activation delay.
        /// </summary>
        [Browsable(false)]
        public int ActivationInitialActionDelayResolved
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelayResolved; }
        }

        #endregion //ActivationInitialActionDelay

        #region AllowResizeDropDown

        /// <summary>
        /// Returns or sets whether the dropdown can be resized.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_AllowResizeDropDown")]
        public bool AllowResizeDropDown
        {
            get { return this.SettingsOwner.ExtraSharedProps.AllowResizeDropDown; }
            set { this.SettingsOwner.ExtraSharedProps.AllowResizeDropDown = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeAllowResizeDropDown()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeAllowResizeDropDown();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowResizeDropDown()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetAllowResizeDropDown();
        }

        #endregion //AllowResizeDropDown

        #region FilterBarAppearance

        /// <summary>
        /// Returns or sets the appearance of the filter bar.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_FilterBarAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase FilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.FilterBarAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.FilterBarAppearance = value; }
        }

        /// <summary>
        /// Returns whether a filter bar appearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasFilterBarAppearance; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeFilterBarAppearance()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeFilterBarAppearance();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFilterBarAppearance()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetFilterBarAppearance();
        }

        #endregion //FilterBarAppearance

        #region FilterBarUIElement

        /// <summary>
        /// Returns the UI element of the filter bar, if any.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UIElement FilterBarUIElement
        {
            get { return this.FilterBarUIElementInternal; }
        }

        #endregion //FilterBarUIElement

        #region GroupFilters

        /// <summary>
        /// Returns the collection of group filters.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupFilters")]
        public GalleryToolItemGroupFilterCollection GroupFilters
        {
            get { return this.SettingsOwner.ExtraSharedProps.GroupFilters; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupFilters()
        {
            return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupFilters();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupFilters()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupFilters();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GalleryToolItemGroupFilterCollection GroupFiltersInternal
        {
            get
            {
                // While serializing, null is returned for anything that need not be written, so
                // the designer skips it. Non-root instances return null too.
                if (this.IsSerializing && !this.ShouldSerializeGroupFiltersInternal())
                    return null;

                return this.GroupFilters;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupFiltersInternal()
        {
            return this.IsRootTool && this.ShouldSerializeGroupFilters();
        }

        #endregion //GroupFilters

        #region GroupItemAreaPadding

        /// <summary>
        /// Returns the padding around the item area of each group.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupItemAreaPadding")]
        public Margins GroupItemAreaPadding
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeGroupItemAreaPadding())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.GroupItemAreaPadding;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeGroupItemAreaPadding()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupItemAreaPadding();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupItemAreaPadding()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupItemAreaPadding();
        }

        #endregion //GroupItemAreaPadding

        #region Groups

        /// <summary>
        /// Returns the collection of item groups.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_PopupGalleryTool_P_Groups")]
        public GalleryToolItemGroupCollection Groups
        {
            get { return this.SettingsOwner.ExtraSharedProps.Groups; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroups()
        {
            return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroups();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroups()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroups();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GalleryToolItemGroupCollection GroupsInternal
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeGroupsInternal())
                    return null;

                return this.Groups;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupsInternal()
        {
            return this.IsRootTool && this.ShouldSerializeGroups();
        }

        #endregion //Groups

        #region GroupSettings

        /// <summary>
        /// Returns the default settings for the groups.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemGroupSettings GroupSettings
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeGroupSettings())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.GroupSettings;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupSettings()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupSettings();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupSettings()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupSettings();
        }

        #endregion //GroupSettings

        #region HotTrackFilterBarAppearance

        /// <summary>
        /// Returns or sets the appearance of the filter bar when it is hot tracked.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_HotTrackFilterBarAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HotTrackFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HotTrackFilterBarAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.HotTrackFilterBarAppearance = value; }
        }

        /// <summary>
        /// Returns whether a hot track filter bar appearance has been created.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasHotTrackFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasHotTrackFilterBarAppearance; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeHotTrackFilterBarAppearance()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeHotTrackFilterBarAppearance();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackFilterBarAppearance()
        {
            this.SettingsOwner.ExtraSharedProps.ResetHotTrackFilterBarAppearance();
        }

        #endregion //HotTrackFilterBarAppearance

        #region HotTrackPreviewItemAreaAppearance

        /// <summary>
        /// Returns or sets the appearance of the preview item area when it is hot tracked.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_HotTrackPreviewItemAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HotTrackPreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HotTrackPreviewItemAreaAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.HotTrackPreviewItemAreaAppearance = value; }
        }

        /// <summary>
        /// Returns whether a hot track preview item area appearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHotTrackPreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasHotTrackPreviewItemAreaAppearance; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeHotTrackPreviewItemAreaAppearance()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeHotTrackPreviewItemAreaAppearance();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackPreviewItemAreaAppearance()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetHotTrackPreviewItemAreaAppearance();
        }

        #endregion //HotTrackPreviewItemAreaAppearance

        #region ItemPadding

        /// <summary>
        /// Returns the padding around each item.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemPadding")]
        public Margins ItemPadding
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeItemPadding())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.ItemPadding;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemPadding()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemPadding();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemPadding()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemPadding();
        }

        #endregion //ItemPadding

        #region Items

        /// <summary>
        /// Returns the collection of items.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_PopupGalleryTool_P_Items")]
        public GalleryToolItemCollection Items
        {
            get { return this.SettingsOwner.ExtraSharedProps.Items; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeItems()
        {
            return this.SettingsOwner.ExtraSharedProps.ShouldSerializeItems();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItems()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItems();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GalleryToolItemCollection ItemsInternal
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeItemsInternal())
                    return null;

                return this.Items;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeItemsInternal()
        {
            return this.IsRootTool && this.ShouldSerializeItems();
        }

        #endregion //Items

        #region ItemSettings

        /// <summary>
        /// Returns the default settings for the items.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        public GalleryToolItemSettings ItemSettings
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeItemSettings())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.ItemSettings;
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSettings()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSettings();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSettings()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSettings();
        }

        #endregion //ItemSettings

        #region ItemSizeInDropDown

        /// <summary>
        /// Returns or sets the size of the items in the dropdown.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSizeInDropDown")]
        [LocalizedCategory("LC_Appearance")]
        public Size ItemSizeInDropDown
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDown; }
            set { this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDown = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSizeInDropDown()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSizeInDropDown();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSizeInDropDown()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSizeInDropDown();
        }

        /// <summary>
        /// Returns the resolved size of the items in the dropdown.
        /// </summary>
        [Browsable(false)]
        public Size ItemSizeInDropDownResolved
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDownResolved; }
        }

        #endregion //ItemSizeInDropDown

        #region ItemSizeInPreview

        /// <summary>
        /// Returns or sets the size of the items in the preview.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSizeInPreview")]
        public Size ItemSizeInPreview
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInPreview; }
            set { this.SettingsOwner.ExtraSharedProps.ItemSizeInPreview = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSizeInPreview()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSizeInPreview();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSizeInPreview()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSizeInPreview();
        }

        /// <summary>
        /// Returns the resolved size of the items in the preview.
        /// </summary>
        [Browsable(false)]
        public Size ItemSizeInPreviewResolved
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInPreviewResolved; }
        }

        #endregion //ItemSizeInPreview

        #region ItemStyle

        /// <summary>
        /// Returns or sets the style of the items.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemStyle")]
        [LocalizedCategory("LC_Behavior")]
        public ItemStyle ItemStyle
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemStyle; }
            set { this.SettingsOwner.ExtraSharedProps.ItemStyle = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemStyle()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemStyle();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemStyle()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemStyle();
        }

        #endregion //ItemStyle

        #region MaxDropDownColumns

        /// <summary>
        /// Returns or sets the maximum number of columns in the dropdown. A value of 0 removes the constraint.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_MaxDropDownColumns")]
        [LocalizedCategory("LC_Behavior")]
        public int MaxDropDownColumns
        {
            get { return this.SettingsOwner.ExtraSharedProps.MaxDropDownColumns; }
            set { this.SettingsOwner.ExtraSharedProps.MaxDropDownColumns = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeMaxDropDownColumns()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeMaxDropDownColumns();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaxDropDownColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMaxDropDownColumns();
        }

        /// <summary>
        /// Returns the resolved maximum number of columns in the dropdown.
        /// </summary>
        [Browsable(false)]
        public int MaxDropDownColumnsResolved
        {
            get
            {
                // Zero means unlimited. Otherwise the result is never below the resolved min or
                // preferred counts. Example: max 3, preferred 5 gives 5.
                if (this.MaxDropDownColumns == 0)
                    return int.MaxValue;

                return Math.Max(this.MinDropDownColumnsResolved, Math.Max(this.PreferredDropDownColumnsResolved, this.MaxDropDownColumns));
            }
        }

        #endregion //MaxDropDownColumns

        #region MaxPreviewColumns

        /// <summary>
        /// Returns or sets the maximum number of columns in the preview.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_MaxPreviewColumns")]
        public int MaxPreviewColumns
        {
            get { return this.SettingsOwner.ExtraSharedProps.MaxPreviewColumns; }
            set { this.SettingsOwner.ExtraSharedProps.MaxPreviewColumns = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeMaxPreviewColumns()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeMaxPreviewColumns();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaxPreviewColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMaxPreviewColumns();
        }

        #endregion //MaxPreviewColumns

        #region MinDropDownColumns

        /// <summary>
        /// Returns or sets the minimum number of columns in the dropdown.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_MinDropDownColumns")]
        [LocalizedCategory("LC_Behavior")]
        public int MinDropDownColumns
        {
            get { return this.SettingsOwner.ExtraSharedProps.MinDropDownColumns; }
            set { this.SettingsOwner.ExtraSharedProps.MinDropDownColumns = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeMinDropDownColumns()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeMinDropDownColumns();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinDropDownColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMinDropDownColumns();
        }

        /// <summary>
        /// Returns the resolved minimum number of columns in the dropdown.
        /// </summary>
        [Browsable(false)]
        public int MinDropDownColumnsResolved
        {
            // Never fewer columns than the widest item needs. Example: an item spanning 2 columns
            // with min 1 gives 2.
            get { return Math.Max(this.GetMaximumItemColumnsForItem(), this.MinDropDownColumns); }
        }

        #endregion //MinDropDownColumns

        #region MinPreviewColumns

        /// <summary>
        /// Returns or sets the minimum number of columns in the preview.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_MinPreviewColumns")]
        public int MinPreviewColumns
        {
            get { return this.SettingsOwner.ExtraSharedProps.MinPreviewColumns; }
            set { this.SettingsOwner.ExtraSharedProps.MinPreviewColumns = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeMinPreviewColumns()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeMinPreviewColumns();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinPreviewColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetMinPreviewColumns();
        }

        #endregion //MinPreviewColumns

        #region PreferredDropDownColumns

        /// <summary>
        /// Returns or sets the preferred number of columns in the dropdown.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_PreferredDropDownColumns")]
        [LocalizedCategory("LC_Behavior")]
        public int PreferredDropDownColumns
        {
            get { return this.SettingsOwner.ExtraSharedProps.PreferredDropDownColumns; }
            set { this.SettingsOwner.ExtraSharedProps.PreferredDropDownColumns = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializePreferredDropDownColumns()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializePreferredDropDownColumns();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreferredDropDownColumns()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetPreferredDropDownColumns();
        }

        /// <summary>
        /// Returns the resolved preferred number of columns in the dropdown.
        /// </summary>
        [Browsable(false)]
        public int PreferredDropDownColumnsResolved
        {
            get
            {
                int minColumns = this.MinDropDownColumnsResolved;

                // An explicit preferred count is still raised to the minimum.
                if (this.SettingsOwner.ExtraSharedProps.ShouldSerializePreferredDropDownColumns())
                    return Math.Max(minColumns, this.PreferredDropDownColumns);

                GalleryPreviewToolSizeInfo galleryToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;

                // With a preview shown, the dropdown is sized to at least the preview's width.
                // Child elements are verified first so the width measurement is current.
                if (galleryToolSizeInfo != null)
                {
                    UIElement element = this.UIElement;

                    if (null != element)
                        element.ControlElement.VerifyChildElements();

                    // Example: preview 300 px wide, 50 px items, no resize grip, no padding gives
                    // 6 columns, capped by a real maximum.
                    int columns = Math.Min(this.MaxDropDownColumns == 0 ? int.MaxValue : this.MaxDropDownColumns, this.GetDropDownColumnsNeededToSpanWidth(this.CalculateLogicalSizeOfToolInstance().Width));
                    return Math.Max(minColumns, columns);
                }

                return minColumns;
            }
        }

        #endregion //PreferredDropDownColumns

        #region PreviewItemAreaAppearance

        /// <summary>
        /// Returns or sets the appearance of the preview item area.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_PreviewItemAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase PreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.PreviewItemAreaAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.PreviewItemAreaAppearance = value; }
        }

        /// <summary>
        /// Returns whether a preview item area appearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasPreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasPreviewItemAreaAppearance; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializePreviewItemAreaAppearance()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializePreviewItemAreaAppearance();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreviewItemAreaAppearance()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetPreviewItemAreaAppearance();
        }

        #endregion //PreviewItemAreaAppearance

        #region SelectedGroupFilter

        /// <summary>
        /// Returns or sets the selected group filter.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_SelectedGroupFilter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(PopupGalleryTool.GroupFilterReferenceConverter))]
        public GalleryToolItemGroupFilter SelectedGroupFilter
        {
            get { return this.SettingsOwner.ExtraSharedProps.SelectedGroupFilter; }
            set
            {
                // The filter change event fires only for a new non-null filter, and after the
                // shared value was set, so handlers see the new selection.
                bool filterChanged = null != value && value != this.SelectedGroupFilter;

                this.SettingsOwner.ExtraSharedProps.SelectedGroupFilter = value;

                UltraToolbarsManager manager = this.ToolbarsManager;
                if (filterChanged && null != manager)
                    manager.FireEvent(ToolbarEventIds.GalleryToolFilterChange, new GalleryToolFilterChangeEventArgs(this, value));
            }
        }

        /// <summary>
        /// Returns or sets the key of the selected group filter.
        /// </summary>
        [Browsable(false)]
        public string SelectedGroupFilterKey
        {
            get { return this.SettingsOwner.ExtraSharedProps.SelectedGroupFilterKey; }
            set
            {
                bool filterChanged = null == this.SelectedGroupFilter ? null != value : this.SelectedGroupFilter.Key != value;

                this.SettingsOwner.ExtraSharedProps.SelectedGroupFilterKey = value;

                UltraToolbarsManager manager = this.ToolbarsManager;
                // Fires only when the key resolved to the selected filter, which is not yet true
                // before the manager is initialized.
                if (filterChanged && null != manager && null != this.SelectedGroupFilter && this.SelectedGroupFilter.Key == value)
                    manager.FireEvent(ToolbarEventIds.GalleryToolFilterChange, new GalleryToolFilterChangeEventArgs(this, this.SelectedGroupFilter));
            }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedGroupFilterKey()
        {
            return this.ShouldSerializeSelectedGroupFilter();
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedGroupFilter()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeSelectedGroupFilter();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedGroupFilterKey()
        {
            this.ResetSelectedGroupFilter();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedGroupFilter()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetSelectedGroupFilter();
        }

        #endregion //SelectedGroupFilter

        #region SelectedItem

        /// <summary>
        /// Returns or sets the selected item. The ItemStyle property must be StateButton in order to set this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(PopupGalleryTool.ItemReferenceConverter))]
        [LocalizedDescription("LD_PopupGalleryTool_P_SelectedItem")]
        [LocalizedCategory("LC_Behavior")]
        public GalleryToolItem SelectedItem
        {
            get { return this.SettingsOwner.ExtraSharedProps.SelectedItem; }
            set { this.SettingsOwner.ExtraSharedProps.SelectedItem = value; }
        }

        /// <summary>
        /// Returns or sets the key of the selected item.
        /// </summary>
        [Browsable(false)]
        public string SelectedItemKey
        {
            get { return this.SettingsOwner.ExtraSharedProps.SelectedItemKey; }
            set { this.SettingsOwner.ExtraSharedProps.SelectedItemKey = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedItemKey()
        {
            return this.ShouldSerializeSelectedItem();
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSelectedItem()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeSelectedItem();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedItemKey()
        {
            this.ResetSelectedItem();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedItem()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetSelectedItem();
        }

        #endregion //SelectedItem

        #region ShowFilterBar

        /// <summary>
        /// Returns or sets whether the filter bar is shown in the dropdown.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_ShowFilterBar")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowFilterBar
        {
            get { return this.SettingsOwner.ExtraSharedProps.ShowFilterBar; }
            set { this.SettingsOwner.ExtraSharedProps.ShowFilterBar = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeShowFilterBar()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowFilterBar();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowFilterBar()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowFilterBar();
        }

        /// <summary>
        /// Returns whether the filter bar is actually shown.
        /// </summary>
        [Browsable(false)]
        public bool ShowFilterBarResolved
        {
            // The bar is hidden when there are no filters, whatever ShowFilterBar says.
            get { return this.ShowFilterBar && this.GroupFilters.Count > 0; }
        }

        #endregion //ShowFilterBar

        #region ShowItemText

        /// <summary>
        /// Returns or sets where the text of the items is shown.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_ShowItemText")]
        [LocalizedCategory("LC_Behavior")]
        public ShowGalleryItemText ShowItemText
        {
            get { return this.SettingsOwner.ExtraSharedProps.ShowItemText; }
            set { this.SettingsOwner.ExtraSharedProps.ShowItemText = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeShowItemText()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowItemText();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowItemText()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowItemText();
        }

        /// <summary>
        /// Returns the resolved value of where the text of the items is shown.
        /// </summary>
        [Browsable(false)]
        public ShowGalleryItemText ShowItemTextResolved
        {
            get
            {
                ShowGalleryItemText showItemText = this.ShowItemText;

                // Enforced Office 2007 resolution forbids text in the preview, so Always becomes
                // OnlyInDropDown. Default also resolves to OnlyInDropDown.
                if (showItemText == ShowGalleryItemText.Always && this.ToolbarsManager.EnforceOffice2007Resolution)
                    showItemText = ShowGalleryItemText.OnlyInDropDown;

                if (showItemText == ShowGalleryItemText.Default)
                    showItemText = ShowGalleryItemText.OnlyInDropDown;

                return showItemText;
            }
        }

        #endregion //ShowItemText

        #region ShowPreviewInRibbon

        /// <summary>
        /// Returns or sets whether a preview of the items is shown when the tool is on a ribbon.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ShowPreviewInRibbon")]
        public bool ShowPreviewInRibbon
        {
            get { return this.SettingsOwner.ExtraSharedProps.ShowPreviewInRibbon; }
            set { this.SettingsOwner.ExtraSharedProps.ShowPreviewInRibbon = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeShowPreviewInRibbon()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeShowPreviewInRibbon();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowPreviewInRibbon()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetShowPreviewInRibbon();
        }

        #endregion //ShowPreviewInRibbon

        #region UseLargeImagesInItems

        /// <summary>
        /// Returns or sets whether the items use large images.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_P_UseLargeImagesInItems")]
        [LocalizedCategory("LC_Behavior")]
        public bool UseLargeImagesInItems
        {
            get { return this.SettingsOwner.ExtraSharedProps.UseLargeImagesInItems; }
            set { this.SettingsOwner.ExtraSharedProps.UseLargeImagesInItems = value; }
        }

        /// <summary>
        /// Returns true if the property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeUseLargeImagesInItems()
        {
            return this.IsRootTool && this.SettingsOwner.ExtraSharedProps.ShouldSerializeUseLargeImagesInItems();
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeImagesInItems()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetUseLargeImagesInItems();
        }

        #endregion //UseLargeImagesInItems

        #endregion //Public Properties

        #region Events

        /// <summary>
        /// Occurs when the active item of the gallery changes.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolActiveItemChange")]
        public event GalleryToolItemEventHandler GalleryToolActiveItemChange
        {
            add
            {
                // Handlers are stored in the shared props, so a handler added through any instance
                // fires for every instance with this key. With no shared props the add is dropped.
                if (null != this.SharedProps)
                    this.SharedProps.Events.AddHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
            }
            remove
            {
                if (null != this.SharedProps)
                    this.SharedProps.Events.RemoveHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
            }
        }

        /// <summary>
        /// Occurs when the selected group filter of the gallery changes.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolFilterChange")]
        public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange
        {
            add
            {
                if (null != this.SharedProps)
                    this.SharedProps.Events.AddHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE, value);
            }
            remove
            {
                if (null != this.SharedProps)
                    this.SharedProps.Events.RemoveHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE, value);
            }
        }

        /// <summary>
        /// Occurs when an item of the gallery is clicked.
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolItemClick")]
        public event GalleryToolItemEventHandler GalleryToolItemClick
        {
            add
            {
                if (null != this.SharedProps)
                    this.SharedProps.Events.AddHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK, value);
            }
            remove
            {
                if (null != this.SharedProps)
                    this.SharedProps.Events.RemoveHandler(PopupGalleryTool.GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK, value);
            }
        }

        #endregion //Events
    }
}
