/*
 * Builds the core of a gallery tool that extends a popup menu tool. The pieces are a
 * deserialization constructor that parks each named entry in a temporary
 * GalleryToolExtraSharedProps, and the nested GalleryToolExtraSharedProps class itself, which
 * holds the gallery settings, the lazily created collections and the runtime activation state for
 * a tool and its instances. Type converters, accessible objects and a collection editor serve
 * designers and accessibility clients. Settings reach GalleryToolExtraSharedProps from
 * serialization or property setters; it listens to its sub-objects and forwards their changes to
 * the owning tool under the matching property id. Active-item changes go through SetActiveItem,
 * which picks a delay and either raises the change event at once or restarts a one-shot timer, so
 * only the last item hovered during the delay is reported. Stored selection keys become filter and
 * item objects in HookupAllSubObjects once the collections exist.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Reflection;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.Runtime.Serialization;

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
	[Serializable]
	[ TypeConverter( typeof(PopupGalleryTool.PopupGalleryToolConverter) )]
	public partial class PopupGalleryTool : PopupMenuTool, ISerializable
	{
		/// <summary>
		/// Explicit interface implementation that routes runtime serialization to the protected
		/// GetObjectData override. That override writes only the gallery properties whose
		/// ShouldSerialize checks pass, so formatter-driven calls and direct calls share one code
		/// path.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

        // Made some internal constants available for use in the GalleryPreviewUIElement.
        internal const int DROPDOWNRESIZEHANDLE_HEIGHT = 11;
        internal const string DEFAULTGROUP_KEY = "<DefaultGroup>";

        /// <summary>
        /// Each DEFAULT_ constant plays three roles. It is the initial value of the matching
        /// GalleryToolExtraSharedProps field, the fallback passed to DeserializeProperty in the
        /// constructor below, and the baseline the ShouldSerialize methods compare against.
        /// Changing one therefore changes what a fresh tool starts with, what a missing or
        /// unreadable entry yields, and whether a value is written at all.
        /// </summary>
        private const int DEFAULT_ACTIVATIONACTIONDELAY = 0;
        /// <summary>
        /// A value of -1 means the first activation uses ActivationActionDelay instead;
        /// ActivationInitialActionDelayResolved makes that substitution, and the setter accepts -1
        /// as its lowest value.
        /// </summary>
        private const int DEFAULT_ACTIVATIONINITIALACTIONDELAY = -1;
        private const bool DEFAULT_ALLOWRESIZEDROPDOWN = true;
        private const ItemStyle DEFAULT_ITEMSTYLE = ItemStyle.Button;
        /// <summary>
        /// Zero means the drop-down has no column limit: the MaxDropDownColumns setter skips its
        /// clamping for 0, and MaxDropDownColumnsResolved turns 0 into int.MaxValue.
        /// </summary>
        private const int DEFAULT_MAXDROPDOWNCOLUMNS = 0;
        /// <summary>
        /// 255 is both the default and the upper bound, because the MaxPreviewColumns setter
        /// rejects anything larger.
        /// </summary>
        private const int DEFAULT_MAXPREVIEWCOLUMNS = 255;
        private const int DEFAULT_MINDROPDOWNCOLUMNS = 1;
        private const int DEFAULT_MINPREVIEWCOLUMNS = 1;
        /// <summary>
        /// Zero means no preferred count was chosen. PreferredDropDownColumnsResolved then derives
        /// the count from the width of the ribbon preview, or falls back to the resolved minimum.
        /// The PreferredDropDownColumns setter accepts 0 without any range check.
        /// </summary>
        private const int DEFAULT_PREFERREDDROPDOWNCOLUMNS = 0;
        private const bool DEFAULT_SHOWFILTERBAR = true;
        private const ShowGalleryItemText DEFAULT_SHOWITEMTEXT = ShowGalleryItemText.Default;
        private const bool DEFAULT_SHOWPREVIEWINRIBBON = true;
        private const bool DEFAULT_USELARGEIMAGESINITEMS = true;

        /// <summary>
        /// Size.Empty marks a size that was not set explicitly. ItemSizeInDropDownResolved and
        /// ItemSizeInPreviewResolved then measure the items instead of returning the stored size.
        /// </summary>
        private static readonly Size DEFAULT_ITEMSIZEINDROPDOWN = Size.Empty;
        private static readonly Size DEFAULT_ITEMSIZEINPREVIEW = Size.Empty;

        /// <summary>
        /// Keys into the SharedProps event list for the three public gallery events. The add and
        /// remove accessors and the On... raisers look handlers up by these object references, so
        /// each key must stay a distinct instance.
        /// </summary>
        internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE = new object();
        internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE = new object();
        internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK = new object();

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="PopupGalleryTool"/> instance.
		/// </summary>
		/// <param name="key">The key of this <see cref="ToolBase"/> within the <see cref="ToolsCollection"/>.</param>
		/// <seealso cref="ToolsCollection.ToolbarsManager"/>
		public PopupGalleryTool( string key ) : base(key)
		{
		}

		/// <summary>
		/// Constructor used during deserialization to initialize a new <see cref="PopupGalleryTool"/> instance.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		protected PopupGalleryTool( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			// Deserialized values go into SerializedProps, a holder owned by this instance, rather
			// than into the shared settings; Initialize later copies them across and discards the
			// holder. Entry names not listed here fall through the switch untouched, so entries
			// meant for the base constructor cause no error.
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "ActivationActionDelay":
						// Each case passes the entry, the expected type and a fallback to
						// Utils.DeserializeProperty; scalar properties use their DEFAULT_ constant
						// as the fallback.
						this.SerializedProps.activationActionDelay = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_ACTIVATIONACTIONDELAY);
						break;
					case "ActivationInitialActionDelay":
						this.SerializedProps.activationInitialActionDelay = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_ACTIVATIONINITIALACTIONDELAY);
						break;
					case "AllowResizeDropDown":
						this.SerializedProps.allowResizeDropDown = (bool)Utils.DeserializeProperty(entry, typeof(bool), PopupGalleryTool.DEFAULT_ALLOWRESIZEDROPDOWN);
						break;
					case "FilterBarAppearance":
						// Appearance holders and collections fall back to null. Initialize treats
						// a null field as nothing deserialized and keeps whatever object the
						// shared settings already hold.
						this.SerializedProps.filterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "GroupFilters":
						this.SerializedProps.groupFilters = (GalleryToolItemGroupFilterCollection)Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupFilterCollection), null);
						break;
					case "GroupItemAreaPadding":
						this.SerializedProps.groupItemAreaPadding = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), null);
						break;
					case "Groups":
						this.SerializedProps.groups = (GalleryToolItemGroupCollection)Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupCollection), null);
						break;
					case "GroupSettings":
						this.SerializedProps.groupSettings = (GalleryToolItemGroupSettings)Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupSettings), null);
						break;
					case "HotTrackFilterBarAppearance":
						this.SerializedProps.hotTrackFilterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "HotTrackPreviewItemAreaAppearance":
						this.SerializedProps.hotTrackPreviewItemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "ItemPadding":
						this.SerializedProps.itemPadding = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), null);
						break;
					case "Items":
						this.SerializedProps.items = (GalleryToolItemCollection)Utils.DeserializeProperty(entry, typeof(GalleryToolItemCollection), null);
						break;
					case "ItemSettings":
						this.SerializedProps.itemSettings = (GalleryToolItemSettings)Utils.DeserializeProperty(entry, typeof(GalleryToolItemSettings), null);
						break;
					case "ItemSizeInDropDown":
						this.SerializedProps.itemSizeInDropDown = (Size)Utils.DeserializeProperty(entry, typeof(Size), PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN);
						break;
					case "ItemSizeInPreview":
						this.SerializedProps.itemSizeInPreview = (Size)Utils.DeserializeProperty(entry, typeof(Size), PopupGalleryTool.DEFAULT_ITEMSIZEINPREVIEW);
						break;
					case "ItemStyle":
						this.SerializedProps.itemStyle = (ItemStyle)Utils.DeserializeProperty(entry, typeof(ItemStyle), PopupGalleryTool.DEFAULT_ITEMSTYLE);
						break;
					case "MaxDropDownColumns":
						this.SerializedProps.maxDropDownColumns = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_MAXDROPDOWNCOLUMNS);
						break;
					case "MaxPreviewColumns":
						this.SerializedProps.maxPreviewColumns = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_MAXPREVIEWCOLUMNS);
						break;
					case "MinDropDownColumns":
						this.SerializedProps.minDropDownColumns = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_MINDROPDOWNCOLUMNS);
						break;
					case "MinPreviewColumns":
						this.SerializedProps.minPreviewColumns = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_MINPREVIEWCOLUMNS);
						break;
					case "PreferredDropDownColumns":
						this.SerializedProps.preferredDropDownColumns = (int)Utils.DeserializeProperty(entry, typeof(int), PopupGalleryTool.DEFAULT_PREFERREDDROPDOWNCOLUMNS);
						break;
					case "PreviewItemAreaAppearance":
						this.SerializedProps.previewItemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "SelectedGroupFilterKey":
						// Selections are persisted as keys, not object references.
						// HookupAllSubObjects resolves them against GroupFilters and Items once
						// those collections are connected.
						this.SerializedProps.selectedGroupFilterKey = (string)Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "SelectedItemKey":
						this.SerializedProps.selectedItemKey = (string)Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "ShowFilterBar":
						this.SerializedProps.showFilterBar = (bool)Utils.DeserializeProperty(entry, typeof(bool), PopupGalleryTool.DEFAULT_SHOWFILTERBAR);
						break;
					case "ShowItemText":
						this.SerializedProps.showItemText = (ShowGalleryItemText)Utils.DeserializeProperty(entry, typeof(ShowGalleryItemText), PopupGalleryTool.DEFAULT_SHOWITEMTEXT);
						break;
					case "ShowPreviewInRibbon":
						this.SerializedProps.showPreviewInRibbon = (bool)Utils.DeserializeProperty(entry, typeof(bool), PopupGalleryTool.DEFAULT_SHOWPREVIEWINRIBBON);
						break;
					case "UseLargeImagesInItems":
						this.SerializedProps.useLargeImagesInItems = (bool)Utils.DeserializeProperty(entry, typeof(bool), PopupGalleryTool.DEFAULT_USELARGEIMAGESINITEMS);
						break;
				}
			}
		}

		#endregion //Constructors

        #region GalleryToolExtraSharedProps

        /// <summary>
        /// Holds each gallery-specific setting, the lazily created sub-object collections and the
        /// runtime activation state in one SubObjectBase, so tool instances that read through
        /// SettingsOwner see the same values. The same class also serves as the temporary
        /// SerializedProps holder filled by the deserialization constructor; in that role
        /// Initialize reads only its fields.
        /// </summary>
        private class GalleryToolExtraSharedProps : SubObjectBase
        {
            /// <summary>
            /// Receives the forwarded change notifications and supplies ToolbarsManager and
            /// VerifyCanBeModified; OnDispose clears it.
            /// </summary>
            private PopupGalleryTool owningTool = null;

            internal int activationActionDelay = PopupGalleryTool.DEFAULT_ACTIVATIONACTIONDELAY;
            internal int activationInitialActionDelay = PopupGalleryTool.DEFAULT_ACTIVATIONINITIALACTIONDELAY;
            internal bool allowResizeDropDown = PopupGalleryTool.DEFAULT_ALLOWRESIZEDROPDOWN;
            /// <summary>
            /// Appearance holders stay null until their property is read or set. The Has...
            /// properties test them without creating one.
            /// </summary>
            internal AppearanceHolder filterBarAppearanceHolder;

            /// <summary>
            /// GroupFilter objects containing references to groups whose items are shown in the filter-specific tab in
            /// the form of groups of items. The key of each filter is matched against the key of the associated group.
            /// </summary>
            internal GalleryToolItemGroupFilterCollection groupFilters;
            /// <summary>
            /// The sub-object fields below stay null until first read through their property
            /// getter, which creates the object owned by owningTool and hooks
            /// SubObjectPropChangeHandler. The ShouldSerialize methods test the field first, so
            /// asking whether to serialize does not create an empty object.
            /// </summary>
            internal Margins groupItemAreaPadding;
            internal GalleryToolItemGroupCollection groups;
            internal GalleryToolItemGroupSettings groupSettings;
            internal AppearanceHolder hotTrackFilterBarAppearanceHolder;
            internal AppearanceHolder hotTrackPreviewItemAreaAppearanceHolder;
            internal Margins itemPadding;
            internal GalleryToolItemCollection items;
            internal GalleryToolItemSettings itemSettings;
            internal Size itemSizeInDropDown = PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            internal Size itemSizeInPreview = PopupGalleryTool.DEFAULT_ITEMSIZEINPREVIEW;
            internal ItemStyle itemStyle = PopupGalleryTool.DEFAULT_ITEMSTYLE;
            internal int maxDropDownColumns = PopupGalleryTool.DEFAULT_MAXDROPDOWNCOLUMNS;
            internal int maxPreviewColumns = PopupGalleryTool.DEFAULT_MAXPREVIEWCOLUMNS;
            internal int minDropDownColumns = PopupGalleryTool.DEFAULT_MINDROPDOWNCOLUMNS;
            internal int minPreviewColumns = PopupGalleryTool.DEFAULT_MINPREVIEWCOLUMNS;
            internal int preferredDropDownColumns = PopupGalleryTool.DEFAULT_PREFERREDDROPDOWNCOLUMNS;
            internal AppearanceHolder previewItemAreaAppearanceHolder;
            /// <summary>
            /// The SelectedGroupFilter setter keeps the selection object and its key in step. Only
            /// the key is serialized, and before the toolbars manager is initialized the key may be
            /// set with no object behind it.
            /// </summary>
            GalleryToolItemGroupFilter selectedGroupFilter;
            internal string selectedGroupFilterKey;
            GalleryToolItem selectedItem;
            internal string selectedItemKey;
            internal bool showFilterBar = PopupGalleryTool.DEFAULT_SHOWFILTERBAR;
            internal ShowGalleryItemText showItemText = PopupGalleryTool.DEFAULT_SHOWITEMTEXT;
            internal bool showPreviewInRibbon = PopupGalleryTool.DEFAULT_SHOWPREVIEWINRIBBON;
            internal bool useLargeImagesInItems = PopupGalleryTool.DEFAULT_USELARGEIMAGESINITEMS;

            /// <summary>
            /// The runtime state from here on is neither serialized nor copied by InitializeFrom.
            /// </summary>
            bool isFilterBarActive;
            GalleryToolItem activeItem;
            bool isInitializing = false;
            /// <summary>
            /// Because the settings are shared, the active item alone does not say where it is
            /// shown. This records the instance on which it was activated; that instance is used to
            /// find the item's UI element and to fill the event arguments.
            /// </summary>
            PopupGalleryTool galleryInstanceWithActiveItem;
            GalleryToolItemGroup groupWithActiveItem;
            /// <summary>
            /// Records whether the item is active in the preview or in the drop-down. SetActiveItem
            /// treats the same item in a different area as a change.
            /// </summary>
            GalleryArea activeItemLocation;

            /// <summary>
            /// Synthetic group that DefaultGroup creates when Groups is empty, holding the keys of
            /// all Items in order. OnSubObjectPropChanged rebuilds its key list when Items changes
            /// and disposes it when Groups changes.
            /// </summary>
            internal GalleryToolItemGroup defaultGroup;

            /// <summary>
            /// Size.Empty means not yet measured. ResetCache clears both caches on any sub-object
            /// change; the ShowItemText and UseLargeImagesInItems setters and the explicit size
            /// setters clear them too.
            /// </summary>
            Size cachedItemSizeInDropDown = Size.Empty;	// calculated from largest item within the tool.
            Size cachedItemSizeInPreview = Size.Empty;	// calculated from largest item within the tool.

            /// <summary>
            /// True from the first raised active-item event until DeactivateItemOnLeave resets it.
            /// SetActiveItem uses it to choose between the initial delay and the normal delay.
            /// </summary>
            bool initialItemActivationFired;
            /// <summary>
            /// Snapshot of activeItem taken when an activation is scheduled. The delayed
            /// FireActiveItemChangeEvent compares it with the current activeItem and drops the
            /// event if they differ.
            /// </summary>
            private GalleryToolItem lastActivatedItem;

            /// <summary>
            /// The ActivationTimer property creates the timer on demand, and the tick handler
            /// disposes it and clears this field after it fires, so a later delayed activation gets
            /// a fresh timer.
            /// </summary>
            private System.Windows.Forms.Timer activationTimer;

            /// <summary>
            /// Groups.Version at the last VerifyGroupsInSelectedFilter pass. The filtered-in flags
            /// are recomputed only when the collection version differs from this value.
            /// </summary>
            int groupsVersionForSelectedFilter = -1;


            #region Constructor

            /// <summary>
            /// The owner is the root tool when the ExtraSharedProps accessor creates this object,
            /// or the creating instance when there is no root tool or when this serves as
            /// SerializedProps.
            /// </summary>
            internal GalleryToolExtraSharedProps( PopupGalleryTool owningTool )
            {
                this.owningTool = owningTool;
            }

            #endregion //Constructor

            #region OnDispose

            /// <summary>
            /// The timer's Tick handler is removed before disposal, so a tick already queued no
            /// longer reaches this object. Each collection is unhooked before it is disposed, so it
            /// stops reporting here. Item, group and filter references are then nulled, so this
            /// object no longer keeps them alive.
            /// </summary>
            protected override void OnDispose()
            {
                if (null != this.activationTimer)
                {
                    this.activationTimer.Tick -= new EventHandler(this.activationTimer_Tick);
                    this.activationTimer.Dispose();
                    this.activationTimer = null;
                }
                if (this.defaultGroup != null)
                {
                    this.defaultGroup.Dispose(); this.defaultGroup = null;
                }
                if (this.filterBarAppearanceHolder != null)
                {
                    this.filterBarAppearanceHolder.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.filterBarAppearanceHolder = null;
                }
                if (this.groupFilters != null)
                {
                    this.groupFilters.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.groupFilters.Dispose(); this.groupFilters = null;
                }
                if (this.groupItemAreaPadding != null)
                {
                    this.groupItemAreaPadding.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.groupItemAreaPadding.Dispose(); this.groupItemAreaPadding = null;
                }
                if (this.groups != null)
                {
                    this.groups.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.groups.Dispose(); this.groups = null;
                }
                if (this.groupSettings != null)
                {
                    this.groupSettings.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.groupSettings.Dispose(); this.groupSettings = null;
                }
                if (this.hotTrackFilterBarAppearanceHolder != null)
                {
                    this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.hotTrackFilterBarAppearanceHolder = null;
                }
                if (this.itemPadding != null)
                {
                    this.itemPadding.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.itemPadding.Dispose(); this.itemPadding = null;
                }
                if (this.items != null)
                {
                    this.items.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.items.Dispose(); this.items = null;
                }
                if (this.itemSettings != null)
                {
                    this.itemSettings.SubObjectPropChanged -= base.SubObjectPropChangeHandler; this.itemSettings.Dispose(); this.itemSettings = null;
                }
                this.activeItem = null;
                this.groupWithActiveItem = null;
                this.lastActivatedItem = null;
                this.selectedGroupFilter = null;
                this.selectedItem = null;
                this.owningTool = null;

                base.OnDispose();
            }

            #endregion //OnDispose

            #region OnSubObjectPropChanged

            /// <summary>
            /// Every notification first clears the cached item sizes, since a change in any
            /// sub-object may alter item measurements. The source is then matched by reference
            /// against each owned sub-object, and the change is forwarded to the owning tool under
            /// that sub-object's property id. A source that matches none of them only clears the
            /// cache.
            /// </summary>
            protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
            {
                this.ResetCache();

                if (null != this.items && this.items == propChange.Source)
                {
                    // Only a notification carrying the Items property id rebuilds the default
                    // group. Its key list is cleared and refilled from Items, so it mirrors the
                    // collection's current order; changes that carry other ids leave it alone.
                    if (propChange.PropId.Equals(PropertyIds.Items) && this.defaultGroup != null)
                    {
                        this.defaultGroup.Items.Clear();

                        foreach (GalleryToolItem item in this.Items)
                            this.defaultGroup.Items.Add(item.Key);
                    }

                    // Item changes also bump the Tools collection version before forwarding, which
                    // the other sub-objects do not.
                    owningTool.Tools.BumpVersion();
                    owningTool.CallNotifyPropChange(PropertyIds.Items, propChange);
                    return;
                }
                else if (null != this.groups && this.groups == propChange.Source)
                {
                    if (propChange.PropId.Equals(PropertyIds.Groups) && this.defaultGroup != null)
                    {
                        // Any Groups change discards the default group. DefaultGroup recreates it
                        // only while Groups is empty, so once the first real group is added
                        // GetAllGroups stops returning it, and removing the last group lets it be
                        // rebuilt from Items on the next read.
                        this.defaultGroup.Dispose();
                        this.defaultGroup = null;
                    }
                    // The default group is already gone when listeners hear of the change.
                    this.owningTool.CallNotifyPropChange(PropertyIds.Groups, propChange);
                    return;
                }
                else if (null != this.groupFilters && this.groupFilters == propChange.Source)
                {
                    // Keeps the selection valid after the filter collection changes. With no
                    // selection the first filter is picked. If the selected filter was removed,
                    // the first remaining filter, or null, takes its place. Null is assigned only
                    // when the collection is empty, because the setter rejects null while filters
                    // exist. Example: filters A, B and C with B selected; removing B selects A.
                    if (null == this.SelectedGroupFilter && this.GroupFilters.Count > 0)
                        this.SelectedGroupFilter = this.GroupFilters[0];

                    if (!this.GroupFilters.Contains(this.SelectedGroupFilter))
                    {
                        if (this.GroupFilters.Count > 0)
                            this.SelectedGroupFilter = this.GroupFilters[0];
                        else
                            this.SelectedGroupFilter = null;
                    }

                    // The change is forwarded after the selection has been repaired, so listeners
                    // see a valid selected filter.
                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupFilters, propChange);
                    return;
                }
                else if (null != this.itemSettings && this.itemSettings == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.ItemSettings, propChange);
                    return;
                }
                else if (null != this.groupSettings && this.groupSettings == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupSettings, propChange);
                    return;
                }
                else if (null != this.itemPadding && this.itemPadding == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.ItemPadding, propChange);
                    return;
                }
                else if (null != this.groupItemAreaPadding && this.groupItemAreaPadding == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupItemAreaPadding, propChange);
                    return;
                }
                else if (this.HasFilterBarAppearance && this.filterBarAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.FilterBarAppearance, propChange);
                    return;
                }
                else if (this.HasHotTrackFilterBarAppearance && this.hotTrackFilterBarAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.HotTrackFilterBarAppearance, propChange);
                    return;
                }
                else if (this.HasPreviewItemAreaAppearance && this.previewItemAreaAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.PreviewItemAreaAppearance, propChange);
                    return;
                }
                else if (this.HasHotTrackPreviewItemAreaAppearance && this.hotTrackPreviewItemAreaAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.HotTrackPreviewItemAreaAppearance, propChange);
                    return;
                }
            }

            #endregion //OnSubObjectPropChanged

            #region DeactivateItemOnLeave

            /// <summary>
            /// Raises one active-item event with no item and no group after the pointer leaves, but
            /// only if an activation has already been reported. Resetting the flag makes the next
            /// activation use the initial delay again, and a second call without an activation in
            /// between raises nothing.
            /// </summary>
            internal void DeactivateItemOnLeave(PopupGalleryTool galleryInstance, GalleryArea itemLocation)
            {
                if (this.initialItemActivationFired == true)
                {
                    this.initialItemActivationFired = false;
                    this.owningTool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolActiveItemChange, new GalleryToolItemEventArgs(galleryInstance, null, null, itemLocation));
                }
            }
            #endregion // DeactivateItemOnLeave

            #region GetAllGroups
            /// <summary>
            /// Copies Groups into a new ArrayList, so callers may change the result freely; with no
            /// groups defined, the default group stands in. Example: no groups and five items give
            /// a one-element list whose group holds those five item keys.
            /// </summary>
            internal ArrayList GetAllGroups()
            {
                ArrayList groups = new ArrayList(this.Groups);

                if (groups.Count == 0)
                    groups.Add(this.DefaultGroup);

                return groups;
            }
            #endregion // GetAllGroups

            #region GetAllVisibleGroups
            /// <summary>
            /// With a filter selected, only that filter's groups are visible, so the default group
            /// never appears then; otherwise every defined group, or the default group, is visible.
            /// </summary>
            internal ArrayList GetAllVisibleGroups()
            {
                if (this.SelectedGroupFilter != null)
                    return new ArrayList(this.SelectedGroupFilter.Groups);

                return this.GetAllGroups();
            }
            #endregion // GetAllVisibleGroups

            #region GetSubObjectPropChangeHandler
            /// <summary>
            /// Exposes the inherited handler, so the outer tool's Initialize can unhook it from an
            /// old sub-object and hook it to a deserialized replacement.
            /// </summary>
            internal SubObjectPropChangeEventHandler GetSubObjectPropChangeHandler()
            {
                return this.SubObjectPropChangeHandler;
            }
            #endregion // GetSubObjectPropChangeHandler
            
            #region HookupAllSubObjects
            /// <summary>
            /// Resolves the stored selection keys into objects after deserialization or manager
            /// initialization. The item key is resolved only when items exist. Filters hook their
            /// own sub-objects before one is chosen, and a null filter key means the first filter.
            /// Both lookups pass throwError false, so a key that matches nothing leaves the current
            /// selection as it is instead of throwing.
            /// </summary>
            internal void HookupAllSubObjects()
            {
                if (null != this.items && 0 < this.items.Count)
                    this.SetSelectedItemByKey(this.selectedItemKey, false);

                if (this.groupFilters != null)
                {
                    this.groupFilters.HookupAllSubObjects();

                    if (this.groupFilters.Count > 0)
                    {
                        if (this.selectedGroupFilterKey == null)
                            this.SelectedGroupFilter = this.groupFilters[0];
                        else
                            this.SetSelectedFilterByKey(this.selectedGroupFilterKey, false);
                    }
                }

                // Groups are hooked last, after the filter selection has been applied.
                if (this.groups != null)
                    this.groups.HookupAllSubObjects();
            }
            #endregion // HookupAllSubObjects

            #region InitializeFrom

            /// <summary>
            /// Copies each persisted setting from another shared-props object. Collections are
            /// cloned with owningTool as their owner, margins are cloned, and appearances are
            /// cloned only when the source actually has one. Runtime state such as the active item
            /// and the selected objects is not copied; only the selection keys are. isInitializing
            /// silences the appearance setters, and the finally block clears it even if a clone
            /// throws.
            /// </summary>
            internal void InitializeFrom(GalleryToolExtraSharedProps source)
            {
                this.isInitializing = true;

                try
                {
                    this.activationActionDelay = source.activationActionDelay;
                    this.activationInitialActionDelay = source.activationInitialActionDelay;
                    this.allowResizeDropDown = source.allowResizeDropDown;
                    // Clone receives owningTool, so the copies belong to this object's tool rather
                    // than to the source's.
                    this.groupFilters = source.groupFilters.Clone(this.owningTool);
                    this.groupItemAreaPadding = (Margins)source.groupItemAreaPadding.Clone();
                    this.groups = source.groups.Clone(this.owningTool);
                    this.groupSettings = source.groupSettings.Clone(this.owningTool);
                    this.itemPadding = (Margins)source.itemPadding.Clone();
                    this.items = source.items.Clone(this.owningTool);
                    this.itemSettings = source.itemSettings.Clone(this.owningTool);
                    this.itemSizeInDropDown = source.itemSizeInDropDown;
                    this.itemSizeInPreview = source.itemSizeInPreview;
                    this.itemStyle = source.itemStyle;
                    this.maxDropDownColumns = source.maxDropDownColumns;
                    this.maxPreviewColumns = source.maxPreviewColumns;
                    this.minDropDownColumns = source.minDropDownColumns;
                    this.minPreviewColumns = source.minPreviewColumns;
                    this.preferredDropDownColumns = source.preferredDropDownColumns;
                    this.selectedGroupFilterKey = source.selectedGroupFilterKey;
                    this.selectedItemKey = source.selectedItemKey;
                    this.showFilterBar = source.showFilterBar;
                    this.showItemText = source.showItemText;
                    this.showPreviewInRibbon = source.showPreviewInRibbon;
                    this.useLargeImagesInItems = source.useLargeImagesInItems;

                    // Appearances go through the property setters, which create and bind a holder;
                    // isInitializing suppresses the notifications those setters would otherwise
                    // raise.
                    if (source.HasFilterBarAppearance)
                        this.FilterBarAppearance = (AppearanceBase)source.FilterBarAppearance.Clone();

                    if (source.HasHotTrackFilterBarAppearance)
                        this.HotTrackFilterBarAppearance = (AppearanceBase)source.HotTrackFilterBarAppearance.Clone();

                    if (source.HasHotTrackPreviewItemAreaAppearance)
                        this.HotTrackPreviewItemAreaAppearance = (AppearanceBase)source.HotTrackPreviewItemAreaAppearance.Clone();

                    if (source.HasPreviewItemAreaAppearance)
                        this.PreviewItemAreaAppearance = (AppearanceBase)source.PreviewItemAreaAppearance.Clone();
                }
                finally
                {
                    this.isInitializing = false;
                }
            }

            #endregion //InitializeFrom

            #region SetActiveItem
            /// <summary>
            /// Does nothing when both the item and its area are unchanged, and throws for a
            /// non-null item that is not in Items. The previous item, if any, starts a transition
            /// on its element and loses its active flag. The new item, area and instance are then
            /// recorded and the item is flagged. Clearing the active item with null raises no event
            /// here; DeactivateItemOnLeave reports that case.
            /// </summary>
            internal void SetActiveItem(PopupGalleryTool galleryInstance, GalleryToolItem item, GalleryArea itemLocation)
            {
                if (this.activeItem != item || this.activeItemLocation != itemLocation)
                {
                    // before we establish a reference to the item object, verify that it is part
                    // of the Items collections.
                    if (item != null
                        && !this.Items.Contains(item))
                        throw new ArgumentException("The new item is not in the Items collection.", "value");

                    // do whatever needs to be done before we lose control upon
                    // modifying the property.
                    this.owningTool.VerifyCanBeModified();

                    if (this.activeItem != null)
                    {
                        // The old item's element is found with the stored instance, group and
                        // area, which still describe where it was shown, and the transition starts
                        // while the item is still flagged active.
                        UIElement galleryElement = this.activeItem.GetUIElement(this.galleryInstanceWithActiveItem, this.groupWithActiveItem, this.activeItemLocation);
                        if (galleryElement != null && this.owningTool.AreItemTransitionsEnabled)
                            galleryElement.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.StateChange);

                        // First clear off old item.
                        this.activeItem.SetIsActiveInternal(false);
                    }

                    // keep track of the new related item.
                    this.activeItem = item;
                    this.activeItemLocation = itemLocation;
                    this.galleryInstanceWithActiveItem = galleryInstance;

                    // if there is a new item, then we need to update it too.
                    if (this.activeItem != null)
                    {
                        // The new item is flagged active right away, whatever delay applies to the
                        // event.
                        this.activeItem.SetIsActiveInternal(true);

                        // For all preview items specify a 250ms delay, unless the
                        // EnforceOffice2007Resolution is set to false.  We specify a delay
                        // to match the behavior in Excel when hovering over the preview items.
                        // If this is the initial item, we do not need the delay.
                        int activationDelay;
                        // Preview activations under EnforceOffice2007Resolution use fixed delays;
                        // everywhere else the configured delays apply. Example with
                        // ActivationActionDelay 100 and ActivationInitialActionDelay -1: every
                        // activation waits 100 ms. With ActivationInitialActionDelay 0, the first
                        // activation is reported at once and later ones after 100 ms.
                        if (itemLocation == GalleryArea.Preview && this.owningTool.ToolbarsManager != null && this.owningTool.ToolbarsManager.EnforceOffice2007Resolution)
                            activationDelay = this.initialItemActivationFired ? 250 : 0;
                        else
                            activationDelay = this.initialItemActivationFired ? this.ActivationActionDelay : this.ActivationInitialActionDelayResolved;

                        // A delay of zero raises the event synchronously inside this call.
                        this.FireActiveItemChangeEvent(galleryInstance, activationDelay, itemLocation);

                        // Let the toolbars manager know that the accessibility focus has changed.
                        this.owningTool.ToolbarsManagerInControl.NotifyAccessibilityFocusChange();
					}
				}
			}
			#endregion //SetActiveItem

            #region SetGroupWithActiveItem
            /// <summary>
            /// Only a change of group does anything. The previous group clears its own active item
            /// through this instance, and a new non-null group marks the filter bar inactive. The
            /// shared flag is set directly, so unlike the tool's IsFilterBarActive setter this does
            /// not dirty the drop-down.
            /// </summary>
            internal void SetGroupWithActiveItem(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
            {
                if (this.groupWithActiveItem != group)
                {
                    if (null != this.groupWithActiveItem)
                        this.groupWithActiveItem.SetActiveItem(null, galleryInstance, itemLocation);

                    this.groupWithActiveItem = group;

                    if (null != this.groupWithActiveItem)
                        this.IsFilterBarActive = false;
                }
            }
            #endregion //SetGroupWithActiveItem

            #region VerifyGroupsInSelectedFilter
            /// <summary>
            /// Brings each group's filtered-in flag in line with the selection, but only when
            /// Groups has changed since the last pass. With a filter selected, every flag is
            /// cleared and the filter's SetIsSelectedInternal(true) runs again for its groups;
            /// without one, every group is filtered in. The SelectedGroupFilter getter calls this,
            /// so each read of the selection syncs the flags.
            /// </summary>
            internal void VerifyGroupsInSelectedFilter()
            {
                if (null != this.groups && this.groupsVersionForSelectedFilter != this.groups.Version)
                {
                    this.groupsVersionForSelectedFilter = this.groups.Version;

                    if (null != this.selectedGroupFilter)
                    {
                        foreach (GalleryToolItemGroup group in this.groups)
                            group.SetIsFilteredInInternal(false);

                        // it will be part of Groups already, we just need to notify associated Filter that it's not.
                        this.SelectedGroupFilter.SetIsSelectedInternal(true);
                    }
                    else
                    {
                        foreach (GalleryToolItemGroup group in this.groups)
                            group.SetIsFilteredInInternal(true);
                    }
                }
            }
            #endregion //VerifyGroupsInSelectedFilter


            #region FireActiveItemChangeEvent
            /// <summary>
            /// Remembers which item the activation is for, then either raises the event now (delay
            /// 0) or restarts the timer. Stopping first discards a pending tick from an earlier
            /// activation, so quickly moving across several items reports only the last one. The
            /// stop goes through the field so no timer is created just to be stopped; the start
            /// goes through the property, which creates one when needed.
            /// </summary>
            private void FireActiveItemChangeEvent(PopupGalleryTool galleryInstance, int activationDelay, GalleryArea itemLocation)
            {
                // record which item we want to fire the action for.
                this.lastActivatedItem = this.activeItem;

                // If we do not need to wait any time for the activation.
                if (activationDelay == 0)
                    this.FireActiveItemChangeEvent();
                else
                {
                    // stop the timer if it is currently running
                    if (this.activationTimer != null)
                        this.activationTimer.Stop();

                    // activation delay.
                    this.ActivationTimer.Interval = activationDelay;

                    // get the timer going.
                    this.ActivationTimer.Start();
                }
            }

            #endregion // FireActiveItemChangeEvent

            #region FireActiveItemChangeEvent
            /// <summary>
            /// Drops the event when another item became active, or the active item was cleared,
            /// while the delay ran. The default group is reported as null, so handlers see no group
            /// for galleries without defined groups.
            /// </summary>
            private void FireActiveItemChangeEvent()
            {
                // if they don't match after the timer event then don't fire the event
                if (this.lastActivatedItem != this.activeItem)
                    return;

                // Set before the event is raised, so an activation started from a handler already
                // uses the normal delay.
                this.initialItemActivationFired = true;

                GalleryToolItemGroup group = this.groupWithActiveItem;
                if (group == this.defaultGroup)
                    group = null;

                this.owningTool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolActiveItemChange, new GalleryToolItemEventArgs(this.galleryInstanceWithActiveItem, group, this.activeItem, this.activeItemLocation));
            }

            #endregion // FireActiveItemChangeEvent

            #region GetMaxCellSize 
            /// <summary>
            /// Grows each dimension independently, so the result can pair the width of one item
            /// with the height of another. Example: items needing 40x30 and 32x48 give 40x48.
            /// </summary>
            private static void GetMaxCellSize(GalleryToolItem item, GalleryToolItemGroup group, bool showText, ref Size maxSize)
            {
                Size size = item.CalculateCellSizeRequired(group, showText);
                maxSize.Height = Math.Max(maxSize.Height, size.Height);
                maxSize.Width = Math.Max(maxSize.Width, size.Width);
            }
            #endregion //GetMaxCellSize

            #region ResetCache
			
            /// <summary>
            /// Size.Empty forces the Resolved getters to measure again on their next read.
            /// </summary>
            private void ResetCache()
            {
                this.cachedItemSizeInDropDown = Size.Empty;
                this.cachedItemSizeInPreview = Size.Empty;
            }
            #endregion //ResetCache

			#region SetSelectedFilterByKey

            /// <summary>
            /// Case-sensitive linear search of GroupFilters by key. A null key assigns null, which
            /// the setter rejects while any filter exists. When no filter matches, throwError
            /// decides between an ArgumentException and leaving both the selection and the stored
            /// key unchanged.
            /// </summary>
            private void SetSelectedFilterByKey(string key, bool throwError)
            {
                if (key == null)
                {
                    this.SelectedGroupFilter = null;
                    return;
                }

                foreach (GalleryToolItemGroupFilter filter in this.GroupFilters)
                {
                    if (filter.Key == key)
                    {
                        this.SelectedGroupFilter = filter;
                        return;
                    }
                }

                if (throwError)
                    throw new ArgumentException(string.Format(SR.GetString("PopupGalleryTool_FilterKeyNotFound"), key), "value");
            }
            #endregion //SetSelectedFilterByKey

            #region SetSelectedItemByKey

            /// <summary>
            /// The same lookup over Items. A null key clears the selection, and a key that matches
            /// no item either throws or is ignored. A match still goes through the SelectedItem
            /// setter, which throws while ItemStyle is Button.
            /// </summary>
            private void SetSelectedItemByKey(string key, bool throwError)
            {
                if (key == null)
                {
                    this.SelectedItem = null;
                    return;
                }

                foreach (GalleryToolItem item in this.Items)
                {
                    if (item.Key == key)
                    {
                        this.SelectedItem = item;
                        return;
                    }
                }

                if (throwError)
                    throw new ArgumentException(string.Format(SR.GetString("PopupGalleryTool_ItemKeyNotFound"), key), "value");

                return;
            }
            #endregion //SetSelectedItemByKey

            #region Properties

            #region ActiveItem
            /// <summary>
            /// Returns the active item (if any).
            /// </summary>
            internal GalleryToolItem ActiveItem
            {
                get { return this.activeItem; }
            }
            #endregion //ActiveItem

            #region ActivationActionDelay

            internal int ActivationActionDelay
            {
                get { return this.activationActionDelay; }
                // Negative values throw. A changed value is checked with VerifyCanBeModified,
                // stored, then announced through the owning tool, the same sequence the other
                // setters here follow.
                set
                {
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidActivationActionDelay"));

                    if (this.activationActionDelay != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.activationActionDelay = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ActivationActionDelay);
                    }
                }
            }

			/// <summary>
			/// Compares with the default of 0, so only a non-zero delay is persisted.
			/// </summary>
			internal bool ShouldSerializeActivationActionDelay()
            {
                return PopupGalleryTool.DEFAULT_ACTIVATIONACTIONDELAY != this.ActivationActionDelay;
            }

			/// <summary>
			/// Goes through the property setter, so a reset also calls VerifyCanBeModified and
			/// notifies when the value actually changes.
			/// </summary>
			internal void ResetActivationActionDelay()
            {
				this.ActivationActionDelay = PopupGalleryTool.DEFAULT_ACTIVATIONACTIONDELAY;
            }

            #endregion //ActivationActionDelay

            #region ActivationInitialActionDelay

            /// <summary>
            /// Returns or sets the amount of time in milliseconds before the ActiveItemChange is fired if it is the first item activation.
            /// Valid values are -1 and above. A value of -1 indicates to use the initial item activation delay specified by the 
            /// ActivationActionDelay property.
            /// </summary>
            internal int ActivationInitialActionDelay
            {
                get { return this.activationInitialActionDelay; }
                // Accepts -1 and above; -1 is the default and defers to ActivationActionDelay.
                set
                {
                    if (value < -1)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidActivationInitialActionDelay"));

                    if (this.activationInitialActionDelay != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.activationInitialActionDelay = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ActivationInitialActionDelay);
                    }
                }
            }

            internal bool ShouldSerializeActivationInitialActionDelay()
            {
                return PopupGalleryTool.DEFAULT_ACTIVATIONINITIALACTIONDELAY != this.ActivationInitialActionDelay;
            }

            internal void ResetActivationInitialActionDelay()
            {
                // Restoring -1 makes the first activation use the normal delay again.
                this.ActivationInitialActionDelay = PopupGalleryTool.DEFAULT_ACTIVATIONINITIALACTIONDELAY;
            }

            /// <summary>
            /// Returns the resolved initial item activation action delay.
            /// If the ActivationInitialActionDelay is set to -1, then it
            /// returns ActivationActionDelay.  If the ActivationInitialActionDelay
            /// is not set to -1, then this returns it.
            /// </summary>
            internal int ActivationInitialActionDelayResolved
            {
                // Any negative value resolves to ActivationActionDelay. Example: -1 with an action
                // delay of 150 gives 150, while 0 gives 0, so the first activation is reported
                // immediately.
                get
                {
                    if (this.ActivationInitialActionDelay < 0)
                        return this.ActivationActionDelay;

                    return this.ActivationInitialActionDelay;
                }
            }

            #endregion // ActivationInitialActionDelay

            #region AllowResizeDropDown

            internal bool AllowResizeDropDown
            {
                get { return this.allowResizeDropDown; }
                // Same change sequence as the delay setters, with no range to check.
                set
                {
                    if (this.allowResizeDropDown != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.allowResizeDropDown = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.AllowResizeDropDown);
                    }
                }
            }

			internal bool ShouldSerializeAllowResizeDropDown()
            {
				bool defaultValue = PopupGalleryTool.DEFAULT_ALLOWRESIZEDROPDOWN;
				return defaultValue != this.AllowResizeDropDown;
            }

			internal void ResetAllowResizeDropDown()
            {
				this.AllowResizeDropDown = PopupGalleryTool.DEFAULT_ALLOWRESIZEDROPDOWN;
            }

            #endregion //AllowResizeDropDown

            #region DefaultGroup

            /// <summary>
            /// Returns the existing default group, or creates one when none exists and Groups is
            /// empty; with defined groups and no existing default group it returns null. A new
            /// default group receives the keys of every current item in order.
            /// </summary>
            internal GalleryToolItemGroup DefaultGroup
            {
                get
                {
                    if (this.defaultGroup == null && this.Groups.Count == 0)
                    {
                        this.defaultGroup = new GalleryToolItemGroup(this.owningTool);

                        foreach (GalleryToolItem item in this.Items)
                            this.defaultGroup.Items.Add(item.Key);
                    }

                    return this.defaultGroup;
                }
            }

            #endregion //DefaultGroup

            #region FilterBarAppearance

            internal AppearanceBase FilterBarAppearance
            {
                // Reading creates the holder, hooks the change handler and, when a manager exists,
                // binds the holder to the manager's Appearances collection. Callers that only want
                // to test for an appearance should use HasFilterBarAppearance instead.
                get
                {
                    if (null == this.filterBarAppearanceHolder)
                    {
                        this.filterBarAppearanceHolder = new AppearanceHolder();
                        this.filterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                        UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                        // Without a manager the holder stays unbound until SyncAppearances assigns
                        // a collection.
                        if (null != manager)
                            this.filterBarAppearanceHolder.Collection = manager.Appearances;
                    }

                    return this.filterBarAppearanceHolder.Appearance;
                }
                // Acts when no holder exists, when the holder has no appearance, or when the value
                // differs; the holder is created the same way as in the getter. The change
                // notification is skipped while InitializeFrom is copying.
                set
                {
                    if (null == this.filterBarAppearanceHolder ||
                        false == this.filterBarAppearanceHolder.HasAppearance ||
                        value != this.filterBarAppearanceHolder.Appearance)
                    {
                        if (null == this.filterBarAppearanceHolder)
                        {
                            this.filterBarAppearanceHolder = new AppearanceHolder();
                            this.filterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                            UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                            if (null != manager)
                                this.filterBarAppearanceHolder.Collection = manager.Appearances;

                        }

                        this.filterBarAppearanceHolder.Appearance = value;

                        if (this.isInitializing == false)
                            this.NotifyPropChange(PropertyIds.FilterBarAppearance);
                    }
                }
            }

            internal bool HasFilterBarAppearance { get { return null != this.filterBarAppearanceHolder && this.filterBarAppearanceHolder.HasAppearance; } }

            internal bool ShouldSerializeFilterBarAppearance()
            {
                return this.HasFilterBarAppearance && this.filterBarAppearanceHolder.ShouldSerialize();
            }

            /// <summary>
            /// Resets and notifies only when an appearance exists, so resetting an unused
            /// appearance neither creates a holder nor raises a notification.
            /// </summary>
            internal void ResetFilterBarAppearance()
            {
                if (true == this.HasFilterBarAppearance)
                {
                    this.filterBarAppearanceHolder.Reset();
                    this.NotifyPropChange(PropertyIds.FilterBarAppearance);
                }
            }

            #endregion //FilterBarAppearance

            #region GroupFilters

            internal GalleryToolItemGroupFilterCollection GroupFilters
            {
                // Created on first read and owned by owningTool. ResetGroupFilters reads through
                // this getter, so it creates the collection if needed.
                get
                {
                    if (null == this.groupFilters)
                    {
                        this.groupFilters = new GalleryToolItemGroupFilterCollection(this.owningTool);
                        this.groupFilters.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupFilters;
                }
            }

			/// <summary>
			/// Tests the field first, so asking whether to serialize does not create an empty
			/// collection.
			/// </summary>
			internal bool ShouldSerializeGroupFilters()
            {
                return null != this.groupFilters && this.GroupFilters.ShouldSerialize();
            }

			internal void ResetGroupFilters()
            {
				this.GroupFilters.Reset();
            }

            #endregion //GroupFilters

            #region GroupItemAreaPadding

            /// <summary>
            /// Zero margins on creation; ResetGroupItemAreaPadding does nothing until the margins
            /// exist.
            /// </summary>
            internal Margins GroupItemAreaPadding
            {
                get
                {
                    if (null == this.groupItemAreaPadding)
                    {
                        this.groupItemAreaPadding = new Margins(0, 0, 0, 0, false);
                        this.groupItemAreaPadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupItemAreaPadding;
                }
            }

			internal bool ShouldSerializeGroupItemAreaPadding()
			{
				return null != this.groupItemAreaPadding && this.groupItemAreaPadding.ShouldSerialize();
			}

			internal void ResetGroupItemAreaPadding()
			{
				if (null != this.groupItemAreaPadding)
					this.groupItemAreaPadding.Reset();
			}

            #endregion //GroupItemAreaPadding

            #region Groups

            /// <summary>
            /// Created on first read; DefaultGroup triggers that through its Count check.
            /// </summary>
            internal GalleryToolItemGroupCollection Groups
            {
                get
                {
                    if (null == this.groups)
                    {
                        this.groups = new GalleryToolItemGroupCollection(this.owningTool);
                        this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groups;
                }
            }

			internal bool ShouldSerializeGroups()
            {
                return null != this.groups && this.Groups.ShouldSerialize();
            }

			/// <summary>
			/// Unlike the padding resets, this reads through the property and so creates the
			/// collection before resetting it.
			/// </summary>
			internal void ResetGroups()
            {

                this.Groups.Reset();
            }

            #endregion //Groups

            #region GroupSettings

            /// <summary>
            /// Group defaults object, created on first read like Groups.
            /// </summary>
            internal GalleryToolItemGroupSettings GroupSettings
            {
                get
                {
                    if (null == this.groupSettings)
                    {
                        this.groupSettings = new GalleryToolItemGroupSettings(this.owningTool);
                        this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupSettings;
                }
            }

			internal bool ShouldSerializeGroupSettings()
            {
                return null != this.groupSettings && this.GroupSettings.ShouldSerialize();
            }

			internal void ResetGroupSettings()
            {
                this.GroupSettings.Reset();
            }

            #endregion //GroupSettings
			
            #region GroupWithActiveItem

            internal GalleryToolItemGroup GroupWithActiveItem
            {
                get { return this.groupWithActiveItem; }
            }

            #endregion //GroupWithActiveItem

            #region HotTrackFilterBarAppearance

            /// <summary>
            /// Same lazy holder creation, binding and notification rules as FilterBarAppearance,
            /// applied to the hot-tracked filter bar.
            /// </summary>
            internal AppearanceBase HotTrackFilterBarAppearance
            {
                get
                {
                    if (null == this.hotTrackFilterBarAppearanceHolder)
                    {
                        this.hotTrackFilterBarAppearanceHolder = new AppearanceHolder();
                        this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                        UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                        if (null != manager)
                            this.hotTrackFilterBarAppearanceHolder.Collection = manager.Appearances;
                    }

                    return this.hotTrackFilterBarAppearanceHolder.Appearance;
                }
                set
                {
                    if (null == this.hotTrackFilterBarAppearanceHolder ||
                        false == this.hotTrackFilterBarAppearanceHolder.HasAppearance ||
                        value != this.hotTrackFilterBarAppearanceHolder.Appearance)
                    {
                        if (null == this.hotTrackFilterBarAppearanceHolder)
                        {
                            this.hotTrackFilterBarAppearanceHolder = new AppearanceHolder();
                            this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                            UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                            if (null != manager)
                                this.hotTrackFilterBarAppearanceHolder.Collection = manager.Appearances;
                        }

                        this.hotTrackFilterBarAppearanceHolder.Appearance = value;

                        if (this.isInitializing == false)
                            this.NotifyPropChange(PropertyIds.HotTrackFilterBarAppearance);
                    }
                }
            }
            internal bool HasHotTrackFilterBarAppearance { get { return null != this.hotTrackFilterBarAppearanceHolder && this.hotTrackFilterBarAppearanceHolder.HasAppearance; } }

            internal bool ShouldSerializeHotTrackFilterBarAppearance()
            {
                return this.HasHotTrackFilterBarAppearance && this.hotTrackFilterBarAppearanceHolder.ShouldSerialize();
            }

            internal void ResetHotTrackFilterBarAppearance()
            {
                if (true == this.HasHotTrackFilterBarAppearance)
                {
                    this.hotTrackFilterBarAppearanceHolder.Reset();
                    this.NotifyPropChange(PropertyIds.HotTrackFilterBarAppearance);
                }
            }

            #endregion //HotTrackFilterBarAppearance

            #region HotTrackPreviewItemAreaAppearance

            /// <summary>
            /// Same pattern again, for the hot-tracked preview item area.
            /// </summary>
            internal AppearanceBase HotTrackPreviewItemAreaAppearance
            {
                get
                {
                    if (null == this.hotTrackPreviewItemAreaAppearanceHolder)
                    {
                        this.hotTrackPreviewItemAreaAppearanceHolder = new AppearanceHolder();
                        this.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                        UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                        if (null != manager)
                            this.hotTrackPreviewItemAreaAppearanceHolder.Collection = manager.Appearances;
                    }

                    return this.hotTrackPreviewItemAreaAppearanceHolder.Appearance;
                }
                set
                {
                    if (null == this.hotTrackPreviewItemAreaAppearanceHolder ||
                        false == this.hotTrackPreviewItemAreaAppearanceHolder.HasAppearance ||
                        value != this.hotTrackPreviewItemAreaAppearanceHolder.Appearance)
                    {
                        if (null == this.hotTrackPreviewItemAreaAppearanceHolder)
                        {
                            this.hotTrackPreviewItemAreaAppearanceHolder = new AppearanceHolder();
                            this.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                            UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                            if (null != manager)
                                this.hotTrackPreviewItemAreaAppearanceHolder.Collection = manager.Appearances;
                        }

                        this.hotTrackPreviewItemAreaAppearanceHolder.Appearance = value;

                        if (this.isInitializing == false)
                            this.NotifyPropChange(PropertyIds.HotTrackPreviewItemAreaAppearance);
                    }
                }
            }
            internal bool HasHotTrackPreviewItemAreaAppearance { get { return null != this.hotTrackPreviewItemAreaAppearanceHolder && this.hotTrackPreviewItemAreaAppearanceHolder.HasAppearance; } }

            internal bool ShouldSerializeHotTrackPreviewItemAreaAppearance()
            {
                return this.HasHotTrackPreviewItemAreaAppearance && this.hotTrackPreviewItemAreaAppearanceHolder.ShouldSerialize();
            }

            internal void ResetHotTrackPreviewItemAreaAppearance()
            {
                if (true == this.HasHotTrackPreviewItemAreaAppearance)
                {
                    this.hotTrackPreviewItemAreaAppearanceHolder.Reset();
                    this.NotifyPropChange(PropertyIds.HotTrackPreviewItemAreaAppearance);
                }
            }

            #endregion //HotTrackPreviewItemAreaAppearance

            #region IsFilterBarActive
            /// <summary>
            /// Plain flag with no side effects. The tool's own IsFilterBarActive property adds the
            /// clearing of the active item and the repaint.
            /// </summary>
            internal bool IsFilterBarActive
            {
                get { return this.isFilterBarActive; }
                set { this.isFilterBarActive = value; }
            }
            #endregion //IsFilterBarActive

            #region ItemPadding

            internal Margins ItemPadding
            {
                get
                {
                    if (null == this.itemPadding)
                    {
                        // we avoid rounding but set the intPadding arguments so we are not 
                        // dependent on the DEFAULT_PADDING constant.
                        this.itemPadding = new Margins(0, 0, 0, 0, false);
                        this.itemPadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.itemPadding;
                }
            }

			internal bool ShouldSerializeItemPadding()
			{
				return null != this.itemPadding && this.itemPadding.ShouldSerialize();
			}

			internal void ResetItemPadding()
			{
				if (null != this.itemPadding)
					this.itemPadding.Reset();
			}

            #endregion //ItemPadding

            #region Items

            /// <summary>
            /// Created on first read and owned by owningTool; DefaultGroup and the size
            /// measurements enumerate it.
            /// </summary>
            internal GalleryToolItemCollection Items
            {
                get
                {
                    if (null == this.items)
                    {
                        this.items = new GalleryToolItemCollection(this.owningTool);
                        this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.items;
                }
            }

			internal bool ShouldSerializeItems()
            {
                return this.items != null && this.items.ShouldSerialize();
            }

			internal void ResetItems()
            {
                this.items.Reset();
            }

            #endregion //Items

            #region ItemSettings

            internal GalleryToolItemSettings ItemSettings
            {
                get
                {
                    if (null == this.itemSettings)
                    {
                        this.itemSettings = new GalleryToolItemSettings(this.owningTool);
                        this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.itemSettings;
                }
            }

			internal bool ShouldSerializeItemSettings()
            {
                return null != this.itemSettings && this.itemSettings.ShouldSerialize();
            }

			internal void ResetItemSettings()
            {
                if (null != this.itemSettings)
                    this.itemSettings.Reset();
            }

            #endregion //ItemSettings

			#region ItemSizeInDropDown

            internal Size ItemSizeInDropDown
            {
                get { return this.itemSizeInDropDown; }
                // A new explicit size also discards the measured drop-down size.
                set
                {
                    if (this.itemSizeInDropDown != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.itemSizeInDropDown = value;
                        this.cachedItemSizeInDropDown = Size.Empty;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ItemSizeInDropDown);
                    }
                }
            }

			/// <summary>
			/// A non-empty explicit size is persisted, and the same test decides whether
			/// ItemSizeInDropDownResolved measures.
			/// </summary>
			internal bool ShouldSerializeItemSizeInDropDown()
            {
                return this.ItemSizeInDropDown != PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            }

			internal void ResetItemSizeInDropDown()
            {
                this.ItemSizeInDropDown = PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            }

			/// <summary>
			/// An explicit size, meaning anything other than Size.Empty, wins. Otherwise the
			/// largest cell over every item of every group, default group included, is measured
			/// with the drop-down text setting and cached; an item in two groups is measured once
			/// per group. If every measurement is 0x0 the cache stays empty and the loop runs again
			/// on the next read.
			/// </summary>
			internal Size ItemSizeInDropDownResolved
            {
                get
                {
                    if (this.ShouldSerializeItemSizeInDropDown())
                        return this.itemSizeInDropDown;

                    if (this.cachedItemSizeInDropDown.IsEmpty)
                    {
                        foreach (GalleryToolItemGroup group in this.GetAllGroups())
                        {
                            foreach (GalleryToolItem item in group.Items)
                                GalleryToolExtraSharedProps.GetMaxCellSize(item, group, this.owningTool.ShowItemTextInDropDown, ref this.cachedItemSizeInDropDown);
                        }
                    }

                    return this.cachedItemSizeInDropDown;
                }
            }

            #endregion //ItemSizeInDropDown

            #region ItemSizeInPreview

            internal Size ItemSizeInPreview
            {
                get { return this.itemSizeInPreview; }
                set
                {
                    if (this.itemSizeInPreview != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.itemSizeInPreview = value;
                        this.cachedItemSizeInPreview = Size.Empty;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ItemSizeInPreview);
                    }
                }
            }

			internal bool ShouldSerializeItemSizeInPreview()
            {
                return this.ItemSizeInPreview != PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            }

			internal void ResetItemSizeInPreview()
            {
                this.ItemSizeInPreview = PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            }

			/// <summary>
			/// An explicit size wins. Otherwise the items are measured without a group, using the
			/// preview text setting. Nothing is measured while the preview is turned off, so the
			/// result is then Size.Empty unless a size was already cached.
			/// </summary>
			internal Size ItemSizeInPreviewResolved
            {
                get
                {
                    if (this.ShouldSerializeItemSizeInPreview())
                        return this.itemSizeInPreview;

                    if (this.cachedItemSizeInPreview.IsEmpty && this.showPreviewInRibbon)
                    {
                        foreach (GalleryToolItem item in this.Items)
                            GalleryToolExtraSharedProps.GetMaxCellSize(item, null, this.owningTool.ShowItemTextInPreview, ref this.cachedItemSizeInPreview);
                    }

                    return this.cachedItemSizeInPreview;
                }
            }

            #endregion //ItemSizeInPreview

            #region ItemStyle

            internal ItemStyle ItemStyle
            {
                get { return this.itemStyle; }
                // Switching to Button clears the selection, because SelectedItem refuses a
                // non-null item under that style; other styles keep it. The selection is cleared
                // only after the new style is stored.
                set
                {
                    if (this.itemStyle != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.itemStyle = value;

                        // Reset the SelectedItem whenever the ItemStyle is set to button.
                        if (this.itemStyle == ItemStyle.Button)
                            this.SelectedItem = null;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ItemStyle);
                    }
                }
            }

			internal bool ShouldSerializeItemStyle()
            {
                return this.ItemStyle != ItemStyle.Button;
            }

			internal void ResetItemStyle()
            {
                this.ItemStyle = ItemStyle.Button;
            }

            #endregion //ItemStyle

            #region MaxColumns Properties

            internal int MaxDropDownColumns
            {
                get { return this.maxDropDownColumns; }
                // Zero lifts the limit and skips clamping. A non-zero maximum first pulls
                // MinDropDownColumns and PreferredDropDownColumns down through their own setters,
                // each of which notifies. Example: min 4, preferred 6 and a new max of 3 end with
                // min 3, preferred 3 and max 3.
                set
                {
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidMaxDropDownColumns"));
                        
                    if (this.maxDropDownColumns != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        if (value != 0)
                        {
                            if (this.minDropDownColumns > value)
                                this.MinDropDownColumns = value;

                            if (this.preferredDropDownColumns > value)
                                this.PreferredDropDownColumns = value;
                        }

                        this.maxDropDownColumns = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.MaxDropDownColumns);
                    }
                }
            }
			/// <summary>
			/// Only a non-zero limit is persisted.
			/// </summary>
			internal bool ShouldSerializeMaxDropDownColumns()
            {
                return this.MaxDropDownColumns != PopupGalleryTool.DEFAULT_MAXDROPDOWNCOLUMNS;
            }

			internal void ResetMaxDropDownColumns()
            {
                this.MaxDropDownColumns = PopupGalleryTool.DEFAULT_MAXDROPDOWNCOLUMNS;
            }


            internal int MaxPreviewColumns
            {
                get { return this.maxPreviewColumns; }
                // Valid range is 1 to 255, and a maximum below the current minimum lowers the
                // minimum first. Example: min 5 with a new max of 3 leaves both at 3.
                set
                {
                    if (value < 1)
                        throw new ArgumentOutOfRangeException( "value", value, SR.GetString("InvalidMaxPreviewColumnsMustBePositive") );

                    if ( value > PopupGalleryTool.DEFAULT_MAXPREVIEWCOLUMNS )
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidMaxPreviewColumnsMustBeUnder256"));

                    if (this.maxPreviewColumns != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        if (this.minPreviewColumns > value)
                            this.MinPreviewColumns = value;

                        this.maxPreviewColumns = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.MaxPreviewColumns);
                    }
                }
            }
			/// <summary>
			/// Only a limit other than 255 is persisted.
			/// </summary>
			internal bool ShouldSerializeMaxPreviewColumns()
            {
                return this.MaxPreviewColumns != PopupGalleryTool.DEFAULT_MAXPREVIEWCOLUMNS;
            }

			internal void ResetMaxPreviewColumns()
            {
                this.MaxPreviewColumns = PopupGalleryTool.DEFAULT_MAXPREVIEWCOLUMNS;
            }

            internal int MinDropDownColumns
            {
                get { return this.minDropDownColumns; }
                // The minimum must be at least 1. Raising it above a non-zero maximum raises the
                // maximum, and raising it above the preferred count raises that too. Because an
                // unset preferred count is 0, setting a minimum while it is unset makes the
                // preferred count explicit. Example: preferred 0 with a new min of 2 sets
                // preferred to 2, and ShouldSerializePreferredDropDownColumns becomes true.
                set
                {
                    if (value < 1)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidMinDropDownColumns"));
                        
                    if (this.minDropDownColumns != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        if (this.maxDropDownColumns != 0 && this.maxDropDownColumns < value)
                            this.MaxDropDownColumns = value;

                        if (this.preferredDropDownColumns < value)
                            this.PreferredDropDownColumns = value;

                        this.minDropDownColumns = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.MinDropDownColumns);
                    }
                }
            }

			internal bool ShouldSerializeMinDropDownColumns()
            {
                return this.MinDropDownColumns != PopupGalleryTool.DEFAULT_MINDROPDOWNCOLUMNS;
            }

			internal void ResetMinDropDownColumns()
            {
                this.MinDropDownColumns = PopupGalleryTool.DEFAULT_MINDROPDOWNCOLUMNS;
            }

            internal int MinPreviewColumns
            {
                get { return this.minPreviewColumns; }
                // At least 1; a minimum above the maximum raises the maximum, and that setter
                // rejects values over 255.
                set
                {
                    if (value < 1)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidMinPreviewColumns"));
                        
                    if (this.minPreviewColumns != value)
                    {
                        this.owningTool.VerifyCanBeModified();
                        
                        if (this.maxPreviewColumns < value)
                            this.MaxPreviewColumns = value;

                        this.minPreviewColumns = value;
                        this.owningTool.CallNotifyPropChange(PropertyIds.MinPreviewColumns);
                    }
                }
            }

			internal bool ShouldSerializeMinPreviewColumns()
            {
                return this.MinPreviewColumns != PopupGalleryTool.DEFAULT_MINPREVIEWCOLUMNS;
            }

			internal void ResetMinPreviewColumns()
            {
                this.MinPreviewColumns = PopupGalleryTool.DEFAULT_MINPREVIEWCOLUMNS;
            }

            #endregion //MaxColumns Properties

            #region PreferredDropDownColumns 

            internal int PreferredDropDownColumns 
            {
                get { return this.preferredDropDownColumns; }
                // Zero is always accepted and returns the count to automatic. Any other value must
                // lie between the minimum and a non-zero maximum. Once the manager is initialized,
                // an out-of-range value throws; before that, it is dropped without being stored or
                // announced.
                set
                {
                    // If we're setting it to the same value, don't bother.
                    //
                    if ( value != this.preferredDropDownColumns )
                    {
                        this.owningTool.VerifyCanBeModified();

                        if (value != PopupGalleryTool.DEFAULT_PREFERREDDROPDOWNCOLUMNS && (value < this.minDropDownColumns || (this.maxDropDownColumns != 0 && value > this.maxDropDownColumns)))
                        {
                            // Don't throw exceptions when we're loading something into the manager.
                            UltraToolbarsManager tm = this.owningTool.ToolbarsManager;
                            if ( tm != null && tm.Initialized )
                                throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidPreferredDropDownColumns"));
                            else
                                return;
                        }
                        else
                        {
                            this.preferredDropDownColumns = value;

                            this.owningTool.CallNotifyPropChange(PropertyIds.PreferredDropDownColumns);
                        }
                    }
                }
            }

			/// <summary>
			/// A preferred count of 0 is automatic and is not persisted.
			/// </summary>
			internal bool ShouldSerializePreferredDropDownColumns()
            {
                return this.PreferredDropDownColumns != PopupGalleryTool.DEFAULT_PREFERREDDROPDOWNCOLUMNS;
            }

			/// <summary>
			/// Resetting passes 0 through the setter, which accepts it without a range check.
			/// </summary>
			internal void ResetPreferredDropDownColumns()
            {
                this.PreferredDropDownColumns = PopupGalleryTool.DEFAULT_PREFERREDDROPDOWNCOLUMNS;
            }

            #endregion //PreferredDropDownColumns 

            #region PreviewItemAreaAppearance

            internal AppearanceBase PreviewItemAreaAppearance
            {
                get
                {
                    if (null == this.previewItemAreaAppearanceHolder)
                    {
                        this.previewItemAreaAppearanceHolder = new AppearanceHolder();
                        this.previewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                        UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                        if (null != manager)
                            this.previewItemAreaAppearanceHolder.Collection = manager.Appearances;
                    }

                    return this.previewItemAreaAppearanceHolder.Appearance;
                }
                set
                {
                    if (null == this.previewItemAreaAppearanceHolder ||
                        false == this.previewItemAreaAppearanceHolder.HasAppearance ||
                        value != this.previewItemAreaAppearanceHolder.Appearance)
                    {
                        if (null == this.previewItemAreaAppearanceHolder)
                        {
                            this.previewItemAreaAppearanceHolder = new AppearanceHolder();
                            this.previewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                            UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                            if (null != manager)
                                this.previewItemAreaAppearanceHolder.Collection = manager.Appearances;

                        }

                        this.previewItemAreaAppearanceHolder.Appearance = value;

                        if (this.isInitializing == false)
                            this.NotifyPropChange(PropertyIds.PreviewItemAreaAppearance);
                    }
                }
            }

            internal bool HasPreviewItemAreaAppearance { get { return null != this.previewItemAreaAppearanceHolder && this.previewItemAreaAppearanceHolder.HasAppearance; } }

            internal bool ShouldSerializePreviewItemAreaAppearance()
            {
                return this.HasPreviewItemAreaAppearance && this.previewItemAreaAppearanceHolder.ShouldSerialize();
            }

            internal void ResetPreviewItemAreaAppearance()
            {
                if (true == this.HasPreviewItemAreaAppearance)
                {
                    this.previewItemAreaAppearanceHolder.Reset();
                    this.NotifyPropChange(PropertyIds.PreviewItemAreaAppearance);
                }
            }

            #endregion //PreviewItemAreaAppearance

			#region SelectedGroupFilter

			internal GalleryToolItemGroupFilter SelectedGroupFilter
            {
                get
                {
                    this.VerifyGroupsInSelectedFilter();
                    return this.selectedGroupFilter;
                }
                // A non-null filter must belong to GroupFilters, and null is allowed only while
                // the collection is empty. The old filter is deselected, or, if none was selected,
                // every group's filtered-in flag is cleared. Then the new filter is selected, or
                // every group is filtered in. Open drop-downs of every instance are refreshed
                // before the change is announced.
                set
                {
                    // we can create new references..
                    if (this.selectedGroupFilter != value)
                    {
                        if (null != value && this.GroupFilters.Contains(value) == false)
                            throw new ArgumentException(SR.GetString("NewSelectedGroupFilterNotInCollection"), "value");

						if (null == value && this.GroupFilters.Count > 0)
							throw new ArgumentException( SR.GetString("SelectedGroupFilterMustBeNonNull"), "value" );

                        // do whatever needs to be done before we lose control upon
                        // modifying the property.
                        this.owningTool.VerifyCanBeModified();

                        if (null != this.selectedGroupFilter)
                            this.selectedGroupFilter.SetIsSelectedInternal(false);
                        else
                        {
                            foreach (GalleryToolItemGroup group in this.Groups)
                                group.SetIsFilteredInInternal(false);
                        }

                        // keep track of the new references.
                        this.selectedGroupFilter = value;
                        // The key follows the object, so serialization and HookupAllSubObjects see
                        // the same choice.
                        this.selectedGroupFilterKey = null == value ? null : value.Key;

                        // if there is a new item, then we need to update it too.
                        if (null != this.selectedGroupFilter)
                            this.selectedGroupFilter.SetIsSelectedInternal(true);
                        else
                        {
                            foreach (GalleryToolItemGroup group in this.Groups)
                                group.SetIsFilteredInInternal(true);
                        }

                        // refresh any open dropdowns.
                        owningTool.RefreshOpenDropDowns();

                        // Notify the change.
                        owningTool.CallNotifyPropChange(PropertyIds.SelectedGroupFilter);
                    }
                }
            }

            public string SelectedGroupFilterKey 
            {
                get { return this.selectedGroupFilterKey; }
                // Before the manager is initialized, only the key is stored, without validation,
                // and HookupAllSubObjects resolves it later. Afterwards the key is resolved at
                // once and an unknown key throws. VerifyCanBeModified runs in both paths.
                set 
                {
                    if (this.selectedGroupFilterKey != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        // Only throw an exception if the tool was 
                        // added to the toolbars manager
                        if (this.owningTool.ToolbarsManager != null &&
                            this.owningTool.ToolbarsManager.Initialized )
                            this.SetSelectedFilterByKey( value, true );
                        else
                            this.selectedGroupFilterKey = value; 
                    }
                }
            }

			/// <summary>
			/// The first filter is what HookupAllSubObjects picks when no key is stored, so only a
			/// different selection needs persisting.
			/// </summary>
			internal bool ShouldSerializeSelectedGroupFilter()
            {
                return this.GroupFilters.Count > 0 && this.SelectedGroupFilter != this.GroupFilters[0];
            }

			/// <summary>
			/// Restores that implicit default: the first filter, or null when the collection is
			/// empty, the only state in which null is accepted.
			/// </summary>
			internal void ResetSelectedGroupFilter()
            {
                if (this.GroupFilters.Count > 0)
                    this.SelectedGroupFilter = this.GroupFilters[0];
                else
                    this.SelectedGroupFilter = null;
            }
            #endregion //SelectedGroupFilter

            #region SelectedItem

            /// <summary>
            /// Returns or sets the selected item. The ItemStyle property must be StateButton in order to set this property.
            /// </summary>
            internal GalleryToolItem SelectedItem
            {
                get { return this.selectedItem; }
                // Null is always accepted. A non-null item must be in Items, and the style must
                // not be Button. The previous item is deselected before the new one is recorded
                // and selected, and the key is kept in step for serialization.
                set
                {
                    // only do something in you created new references..
                    if (this.selectedItem != value)
                    {
                        // before we establish a reference to the item object, verify that it is part
                        // of the Items collections.
                        if (null != value && this.Items.Contains(value) == false)
                            throw new ArgumentException(SR.GetString("NewSelectedItemNotInCollection"), "value");

                        // ItemStyle must be StateButton in order to set this property.
                        if (null != value && this.ItemStyle == ItemStyle.Button)
                            throw new InvalidOperationException(SR.GetString("NoSelectedItemWhenItemStyleIsButton"));

                        // do whatever needs to be done before we lose control upon
                        // modifying the property.
                        this.owningTool.VerifyCanBeModified();

                        if (null != this.selectedItem)
                            this.selectedItem.SetIsSelectedInternal(false);

                        // keep track of the new references.
                        this.selectedItem = value;
                        this.selectedItemKey = null == value ? null : value.Key;

                        // if there is a new item, then we need to update it too.
                        if (null != this.selectedItem)
                            this.selectedItem.SetIsSelectedInternal(true);

                        // Notify the change.
                        this.owningTool.CallNotifyPropChange(PropertyIds.SelectedItem);
                    }
                }
            }

            public string SelectedItemKey 
            {
                get { return this.selectedItemKey; }
                // Same deferral as SelectedGroupFilterKey: the key is stored as given before
                // manager initialization, and resolved and validated afterwards.
                set 
                {
                    if (this.selectedItemKey != value)
                    {
                        this.owningTool.VerifyCanBeModified();
                        
                        // Only throw an exception if the tool was 
                        // added to the toolbars manager
                        if (this.owningTool.ToolbarsManager != null &&
                            this.owningTool.ToolbarsManager.Initialized )
                            this.SetSelectedItemByKey( value, true );
                        else
                            this.selectedItemKey = value;

                    }
                }
            }

			/// <summary>
			/// Any selection is persisted, since the default is no selection.
			/// </summary>
			internal bool ShouldSerializeSelectedItem()
            {
                return null != this.SelectedItem;
            }

			/// <summary>
			/// Null passes the setter's checks whatever the ItemStyle is.
			/// </summary>
			internal void ResetSelectedItem()
            {
                this.SelectedItem = null;
            }

            #endregion //SelectedItem

			#region ShowFilterBar
			internal bool ShowFilterBar
            {
                get { return this.showFilterBar; }
                set
                {
                    if (this.showFilterBar != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.showFilterBar = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.ShowFilterBar);
                    }
                }
            }

			internal bool ShouldSerializeShowFilterBar()
            {
                return this.ShowFilterBar != PopupGalleryTool.DEFAULT_SHOWFILTERBAR;
            }

			internal void ResetShowFilterBar()
            {
                this.ShowFilterBar = PopupGalleryTool.DEFAULT_SHOWFILTERBAR;
            }

            #endregion //ShowFilterBar

            #region ShowItemText

            internal ShowGalleryItemText ShowItemText
            {
                get { return this.showItemText; }
                // Item text changes cell sizes, so the cached measurements are discarded.
                set
                {
                    if (this.showItemText != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.showItemText = value;

                        this.ResetCache();

                        this.owningTool.CallNotifyPropChange(PropertyIds.ShowItemText);
                    }
                }
            }

			internal bool ShouldSerializeShowItemText()
            {
                return this.ShowItemText != PopupGalleryTool.DEFAULT_SHOWITEMTEXT;
            }

			internal void ResetShowItemText()
            {
                this.ShowItemText = PopupGalleryTool.DEFAULT_SHOWITEMTEXT;
            }

            #endregion //ShowItemText

            #region ShowPreviewInRibbon

            internal bool ShowPreviewInRibbon
            {
                get { return this.showPreviewInRibbon; }
                // Turning the preview off discards the cached preview size and disposes the
                // preview info of every instance that shares these settings; the PreviewInfo
                // getter recreates it on demand. Each instance is cast to PopupGalleryTool, so the
                // loop expects them all to be galleries.
                set 
                {
                    if (this.showPreviewInRibbon != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.showPreviewInRibbon = value;
						this.cachedItemSizeInPreview = Size.Empty;
                        this.owningTool.CallNotifyPropChange(PropertyIds.ShowPreviewInRibbon);

                        if (!this.showPreviewInRibbon)
                        {
                            PopupGalleryTool tool;

                            foreach (ToolBase baseTool in this.owningTool.SharedProps.ToolInstances)
                            {
                                tool = (PopupGalleryTool)baseTool;

                                if (tool.previewInfo != null)
                                {
                                    tool.previewInfo.Dispose();
                                    tool.previewInfo = null;
                                }
                            }
                        }
                    }
                }
            }

			internal bool ShouldSerializeShowPreviewInRibbon()
            {
                return this.ShowPreviewInRibbon != PopupGalleryTool.DEFAULT_SHOWPREVIEWINRIBBON;
            }

			internal void ResetShowPreviewInRibbon()
            {
                this.ShowPreviewInRibbon = PopupGalleryTool.DEFAULT_SHOWPREVIEWINRIBBON;
            }

            #endregion //ShowPreviewInRibbon

            #region UseLargeImagesInItems

            internal bool UseLargeImagesInItems
            {
                get { return this.useLargeImagesInItems; }
                // Image size affects cell size, so the cached measurements are discarded.
                set
                {
                    if (this.useLargeImagesInItems != value)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.useLargeImagesInItems = value;

                        this.ResetCache();

                        this.owningTool.CallNotifyPropChange(PropertyIds.UseLargeImagesInItems);
                    }
                }
            }

			internal bool ShouldSerializeUseLargeImagesInItems()
            {
                return this.UseLargeImagesInItems != PopupGalleryTool.DEFAULT_USELARGEIMAGESINITEMS;
            }

			internal void ResetUseLargeImagesInItems()
            {
                this.UseLargeImagesInItems = PopupGalleryTool.DEFAULT_USELARGEIMAGESINITEMS;
            }

            #endregion //UseLargeImagesInItems

            #region Private Properties

            #region ActivationTimer
            /// <summary>
            /// Creates the timer lazily through Utilities.CreateTimer and hooks Tick. The tick
            /// handler disposes the timer and clears the field, so a later delayed activation
            /// builds a new one.
            /// </summary>
            private System.Windows.Forms.Timer ActivationTimer
            {
                get
                {
                    if (null == this.activationTimer)
                    {
                        // Create the activation timer
                        this.activationTimer = Utilities.CreateTimer();
                        this.activationTimer.Tick += new EventHandler(this.activationTimer_Tick);
                    }

                    return this.activationTimer;
                }
            }

            #endregion //ActivationTimer

            #endregion //Private Properties

            #endregion //Properties

            #region Events

            #region ActivationTimer Timer Event
            /// <summary>
            /// One-shot handling: the field is cleared first, so an activation started by the event
            /// handlers gets a fresh timer instead of the one being disposed. If the field is
            /// already null, nothing is raised.
            /// </summary>
            private void activationTimer_Tick(object sender, EventArgs e)
            {
                System.Windows.Forms.Timer timer = this.activationTimer;

                // save away the context state.
                this.activationTimer = null;

                if (null != timer)
                {
                    timer.Stop();
                    timer.Dispose();

                    this.FireActiveItemChangeEvent();
                } 
            }
            #endregion //ActivationTimer Timer Event

            #endregion //Events
        }
        #endregion GalleryToolExtraSharedProps

        #region PopupGalleryToolConverter

        /// <summary>
        /// Type converter for PopupGalleryTool objects.
        /// </summary>
        public class PopupGalleryToolConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Overridden. See <see cref="TypeConverter.CanConvertTo"></see>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                // InstanceDescriptor support lets design-time code generation create the tool
                // through a constructor call.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    return true;
                }

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.ConvertTo"></see>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture">Culture info.</param>
            /// <param name="value">The object instance to convert.</param>
            /// <param name="destinationType">Type to convert to.</param>
            /// <returns></returns>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    // Uses the public constructor taking a string key, with the tool's Key. The
                    // false flag marks the descriptor as incomplete, so the remaining properties
                    // are emitted separately.
                    ConstructorInfo ci = typeof( PopupGalleryTool ).GetConstructor( new Type[] { typeof( string ) } );
                    PopupGalleryTool tool = ( PopupGalleryTool )value;

                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { tool.Key }, false );                    
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
        #endregion PopupGalleryToolConverter

        #region DropDownFilterBarAccessibleObject

        /// <summary>
        /// Accessible object representing the filter bar in the dropdown of a <see cref="PopupGalleryTool"/>.
        /// </summary>
        internal class DropDownFilterBarAccessibleObject : AccessibleObjectWrapper
        {
            /// <summary>
            /// The tool instance whose drop-down filter bar this object describes; every member
            /// reads its live state.
            /// </summary>
            private PopupGalleryTool galleryInstance;

            public DropDownFilterBarAccessibleObject(PopupGalleryTool galleryInstance)
            {
                this.galleryInstance = galleryInstance;
            }

            /// <summary>
            /// Screen coordinates of the filter bar element; Rectangle.Empty while there is no
            /// element or it is not hosted in a control.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    UIElement filterBarElement = this.galleryInstance.FilterBarUIElement;

                    if (null == filterBarElement || null == filterBarElement.Control)
                        return Rectangle.Empty;

                    return filterBarElement.Control.RectangleToScreen(filterBarElement.Rect);
                }
            }

            /// <summary>
            /// Only possible while the drop-down is open and the filter bar element exists, the
            /// same guard DoDefaultAction uses.
            /// </summary>
            protected override bool CanPerformDefaultAction
            {
                get { return this.galleryInstance.IsOpen && null != this.galleryInstance.FilterBarUIElement; }
            }

            /// <summary>
            /// The action text describes what invoking it would do: close the list when it is
            /// dropped down, open it otherwise.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    if (this.galleryInstance.FilterListDropedDown)
                        return SR.GetString("GalleryFilterListClosedDefaultAction");

                    return SR.GetString("GalleryFilterListOpenedDefaultAction");
                }
            }

            /// <summary>
            /// Prefers the selected filter's accessible description and falls back to its Text when
            /// the description is null or empty.
            /// </summary>
            public override string Description
            {
                get
                {
                    GalleryToolItemGroupFilter filter = this.galleryInstance.SelectedGroupFilter;
                    string description = filter.AccessibleDescription;

                    if (description != null && description.Length > 0)
                        return description;

                    return filter.Text;
                }
            }

            /// <summary>
            /// Opens the filter list below the filter bar and activates the entry for the selected
            /// filter, or else the first entry.
            /// </summary>
            public override void DoDefaultAction()
            {
                if (!this.galleryInstance.IsOpen || null == this.galleryInstance.FilterBarUIElement)
                    return;

                this.galleryInstance.ShowFilterListPopup(this.galleryInstance.FilterBarUIElement.Control, this.galleryInstance.FilterBarUIElement.Rect, true);
            }

            /// <summary>
            /// The filter bar has no accessible children; GetChildCount agrees.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                return null;
            }

            public override int GetChildCount()
            {
                return 0;
            }

            /// <summary>
            /// Reports itself as focused only while its state includes Focused, which follows
            /// IsFilterBarActive.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if ((this.State & AccessibleStates.Focused) != 0)
                    return base.AccessibleObject;

                return null;
            }

            /// <summary>
            /// Accessibility calls are marshalled to the control hosting the docked toolbars; the
            /// result is null when the tool is not in a manager's control.
            /// </summary>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.galleryInstance.ToolbarsManagerInControl;

                if (null == manager)
                    return null;

                return manager.DockWithinContainer;
            }

            public override AccessibleObject GetSelected()
            {
                return this.GetFocused();
            }

            /// <summary>
            /// Name resolution order: a name set explicitly on this object, then the selected
            /// filter's accessible name, then the filter's text.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    GalleryToolItemGroupFilter filter = this.galleryInstance.SelectedGroupFilter;
                    name = filter.AccessibleName;

                    if (name != null && name.Length > 0)
                        return name;

                    return filter.Text;
                }
                set { base.Name = value; }
            }

            /// <summary>
            /// Navigation works only while the drop-down is open. Down and Next ask the gallery for
            /// the first item reachable going down from the filter bar, expressed as a drop-down
            /// location with no item and no group.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                if (!this.galleryInstance.IsOpen)
                    return null;

                switch (navdir)
                {
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Next:
                        {
                            object result = this.galleryInstance.TryNavigate(new GalleryToolItem.ItemLocationInfo(null, this.galleryInstance, null, GalleryArea.DropDown), NavigationAction.Down, false);

                            // No item below, so focus stays on the filter bar.
                            if (result == null)
                                return base.AccessibleObject;

                            // A filter result means navigation landed back on the filter bar.
                            if (result is GalleryToolItemGroupFilter)
                                return this.galleryInstance.FilterBarAccessibleObject;

                            GalleryToolItem.ItemLocationInfo location = result as GalleryToolItem.ItemLocationInfo;

                            // An item result becomes that item's accessible object for the
                            // instance, group and area the location names.
                            if (location != null)
                                return location.Item.AccessibleObjects.GetAccessibleObject(location.GalleryInstance, location.Group, location.ItemLocation);

                            return null;
                        }

                    // These directions return the filter bar itself.
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Previous:
                        return base.AccessibleObject;

                    default:
                        return null;
                }
            }

            /// <summary>
            /// The drop-down item area object, which is null while the drop-down is closed.
            /// </summary>
            public override AccessibleObject Parent
            {
                get { return this.galleryInstance.GetAccessibleObject(GalleryArea.DropDown); }
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.MenuItem; }
            }

            /// <summary>
            /// Any flag that takes focus or selection closes open submenus and activates the filter
            /// bar, which also clears the active item. RemoveSelection instead clears the active
            /// drop-down item and deactivates the filter bar. A closed drop-down ignores the call.
            /// </summary>
            public override void Select(AccessibleSelection flags)
            {
                if (!this.galleryInstance.IsOpen)
                    return;

                if ((flags & (AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection)) != 0)
                {
                    this.galleryInstance.MenuAgent.CloseOpenSubmenuTools(null, false);
                    this.galleryInstance.IsFilterBarActive = true;
                    return;
                }

                if ((flags & AccessibleSelection.RemoveSelection) != 0)
                    this.galleryInstance.ClearActiveItem(false, GalleryArea.DropDown);
            }

            /// <summary>
            /// Focusable and HasPopup are always set; Pressed tracks the open filter list and
            /// Focused tracks IsFilterBarActive.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;
                    state |= AccessibleStates.Focusable;
                    state |= AccessibleStates.HasPopup;

                    if (this.galleryInstance.FilterListDropedDown)
                        state |= AccessibleStates.Pressed;

                    if (this.galleryInstance.IsFilterBarActive)
                        state |= AccessibleStates.Focused;

                    return state;
                }
            }
        }

        #endregion //DropDownFilterBarAccessibleObject

        #region GroupFilterReferenceConverter

        /// <summary>
        /// Type converter for referencing <see cref="GalleryToolItemGroupFilter"/> objects.
        /// </summary>
        public class GroupFilterReferenceConverter : TypeConverter
        {
            /// <summary>
            /// Overridden. See <see cref="TypeConverter.CanConvertFrom"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                // String conversion needs a context, because a key can only be resolved against
                // the tool being edited.
                if (sourceType == typeof(string))
                {
                    if (context != null)
                    {
                        return true;
                    }
                }
                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.ConvertFrom"/>
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture">Culture info.</param>
            /// <param name="value">The object to convert..</param>
            /// <returns></returns>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // The trimmed text is matched case-sensitively against the keys of the root tool's
                // filters, so any instance resolves against the tool that owns the settings. No
                // context, no gallery tool or no match gives null. Example: " Large " is looked up
                // as "Large".
                if (value is string)
                {
                    string tmp = ((string)value).Trim();

                    if (context != null)
                    {
                        PopupGalleryTool tool = context.Instance as PopupGalleryTool;

                        if (tool != null)
                        {
                            tool = (PopupGalleryTool)tool.SharedProps.RootTool;
                            
                            if (tool != null)
                            {
                                foreach (GalleryToolItemGroupFilter filter in tool.GroupFilters)
                                {
                                    if (filter.Key == tmp)
                                    {
                                        return filter;
                                    }
                                }
                            }
                        }
                    }
                    return null;
                }
                return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.ConvertTo"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture">Culture info.</param>
            /// <param name="value">The object to convert.</param>
            /// <param name="destinationType">Type to convert to.</param>
            /// <returns></returns>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // A filter converts to its key. Anything else, such as null, is accepted only
                // while the edited tool has no filters, mirroring the rule that the selection
                // cannot be null while filters exist; it then converts to an empty string.
                if (destinationType == null)
                {
                    throw new ArgumentNullException("destinationType");
                }

                if (destinationType == typeof(string))
                {
                    if (value is GalleryToolItemGroupFilter)
                    {
                        GalleryToolItemGroupFilter filter = (GalleryToolItemGroupFilter)value;
                        return filter.Key;
                    }
                    else
                    {
                        PopupGalleryTool galleryTool = context.Instance as PopupGalleryTool;

                        if (galleryTool != null && galleryTool.GroupFilters.Count > 0)
                            throw new ArgumentException("The value cannot be null");

                        return string.Empty;
                    }
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValues"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // If context is null then return the base class' values.
                //
                if ( null != context )
                {
                    // Lists the filters of the edited instance, sorted by key with a
                    // case-sensitive, culture-invariant comparison. No null entry is offered, in
                    // line with the exclusive list and the non-null rule. Without a context the
                    // base values are returned.
                    ArrayList values = new ArrayList();
                    PopupGalleryTool tool = context.Instance as PopupGalleryTool;

                    if (tool != null)
                    {
                        foreach (GalleryToolItemGroupFilter filter in tool.GroupFilters)
                        {
                            values.Add(filter);
                        }
                    }

                    values.Sort(new GroupFilterComparer(this));

                    return new StandardValuesCollection(values);
                }

                return base.GetStandardValues(context);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValuesExclusive"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only the listed filters may be chosen.
                return true;
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValuesSupported"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            #region GroupFilterComparer
            /// <summary>
            /// Orders filters by their string form, which ConvertTo makes the filter key.
            /// </summary>
            private class GroupFilterComparer : IComparer
            {
                private GroupFilterReferenceConverter converter;

                public GroupFilterComparer(GroupFilterReferenceConverter converter)
                {
                    this.converter = converter;
                }
                public int Compare(object item1, object item2)
                {
                    string str1 = this.converter.ConvertToString(item1);
                    string str2 = this.converter.ConvertToString(item2);
                    return string.Compare(str1, str2, false, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            #endregion //GroupFilterComparer
        }
        #endregion GroupFilterReferenceConverter

        #region ItemReferenceConverter

        /// <summary>
        /// Type converter for referencing <see cref="GalleryToolItem"/> objects.
        /// </summary>
        public class ItemReferenceConverter : TypeConverter
        {
            /// <summary>
            /// Localized display text standing for no selection; ConvertTo produces it for null,
            /// and ConvertFrom maps it back to null.
            /// </summary>
            private static readonly string none = SR.GetString("PopupGalleryTool_ItemReferenceConverter_None");

            #region ItemComparer
            /// <summary>
            /// Sorts items by their string form, which for an item is its key.
            /// </summary>
            private class ItemComparer : IComparer
            {
                private ItemReferenceConverter converter;

                public ItemComparer(ItemReferenceConverter converter)
                {
                    this.converter = converter;
                }
                public int Compare(object item1, object item2)
                {
                    string str1 = this.converter.ConvertToString(item1);
                    string str2 = this.converter.ConvertToString(item2);
                    return string.Compare(str1, str2, false, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            #endregion //ItemComparer

            #region Basic

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.CanConvertFrom"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                // As with filters, text can be resolved only when a context names the tool being
                // edited.
                if (sourceType == typeof(string) && context != null)
                {
					return true;
                }

                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.ConvertFrom"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture">Culture info.</param>
            /// <param name="value">The object to convert.</param>
            /// <returns></returns>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    string tmp = ((string)value).Trim();

                    // The none text is checked first, with an exact match after trimming.
                    if (tmp.Equals(PopupGalleryTool.ItemReferenceConverter.none))
                        return null;

                    if (context != null)
                    {
                        PopupGalleryTool tool = context.Instance as PopupGalleryTool;

                        if (tool != null)
                        {
                            tool = (PopupGalleryTool)tool.SharedProps.RootTool;

                            if (tool != null)
                            {
                                // Items are looked up on the root tool; an unknown key yields
                                // null, meaning no selection, rather than an error.
                                foreach (GalleryToolItem item in tool.Items )
                                {
                                    if (item.Key == tmp)
                                        return item;
                                }
                            }
                        }
                    }

                    return null;
                }

                return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.ConvertTo"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture">Culture info.</param>
            /// <param name="value">The object to convert.</param>
            /// <param name="destinationType">Type to convert to.</param>
            /// <returns></returns>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException("destinationType");
                }

                if (destinationType == typeof(string))
                {
                    // Anything that is not an item, including null, shows as the none text.
                    GalleryToolItem item = value as GalleryToolItem;

                    if (item == null)
                        return PopupGalleryTool.ItemReferenceConverter.none;

                    return item.Key;
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValues"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Items of the edited instance are sorted by key, and then null is inserted at
                // position 0, so the none choice comes first; without a context the list holds
                // only null. Example: keys b and a give [null, a, b].
                ArrayList values = new ArrayList();

                if (context != null)
                {
                    PopupGalleryTool tool = context.Instance as PopupGalleryTool;

                    if (tool != null)
                    {
                        foreach (GalleryToolItem item in tool.Items)
                            values.Add(item);
                    }

                    values.Sort(new PopupGalleryTool.ItemReferenceConverter.ItemComparer(this));
                }

                values.Insert( 0, null );

                return new StandardValuesCollection(values);
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValuesExclusive"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Overridden. See <see cref="TypeConverter.GetStandardValuesSupported"/>.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            #endregion //Basic
        }
        #endregion ItemReferenceConverter

        #region GalleryPreviewAccessibleObject Class

        /// <summary>
        /// Accessible object representing the gallery preview of a <see cref="PopupGalleryTool"/>.
        /// </summary>
        internal class GalleryPreviewAccessibleObject : ToolBase.ToolAccessibleObject
        {
            /// <summary>
            /// The instance whose ribbon preview this object describes.
            /// </summary>
            private PopupGalleryTool galleryInstance;

            public GalleryPreviewAccessibleObject(PopupGalleryTool galleryInstance) : base(galleryInstance)
            {
                this.galleryInstance = galleryInstance;
            }

            /// <summary>
            /// Children are the items currently laid out in the preview, by position; negative or
            /// out-of-range indexes give null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                if (index < 0)
                    return null;

                if (index < this.galleryInstance.PreviewInfo.Items.Count)
                {
                    GalleryToolItem item = this.galleryInstance.PreviewInfo.Items[index];
                    return this.GetAccessibleObjectForItem(item);
                }

                return null;
            }

            /// <summary>
            /// Counts the items of every visible group and adds 3. Example: visible groups with 4
            /// and 5 items give 12.
            /// </summary>
            public override int GetChildCount()
            {
                int count = 0;

                foreach (GalleryToolItemGroup group in this.galleryInstance.GetAllVisibleGroups())
                    count += group.Items.Count;

                return count + 3;
            }

            /// <summary>
            /// The active item's preview object serves as both focus and selection; null when
            /// nothing is active.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if (null != this.galleryInstance.ActiveItem)
                    return this.GetAccessibleObjectForItem(this.galleryInstance.ActiveItem);

                return null;
            }

            public override AccessibleObject GetSelected()
            {
                return this.GetFocused();
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.List; }
            }

            /// <summary>
            /// Preview objects are requested with no group and the Preview area.
            /// </summary>
            private AccessibleObject GetAccessibleObjectForItem(GalleryToolItem item)
            {
                if (null == item)
                    return null;

                return item.AccessibleObjects.GetAccessibleObject(this.galleryInstance, null, GalleryArea.Preview);
            }
        }

        #endregion //GalleryPreviewAccessibleObject Class

        #region GalleryToolCollectionEditor

        /// <summary>
        /// A UI type editor that can be used to manage the collectionsassociated with a <see cref="PopupGalleryTool"/>.
        /// </summary>
        /// <remarks>
        /// Building on top of the <see cref="System.ComponentModel.Design.CollectionEditor"/> class, this class
        /// provides UltraToolbars-specific functionality to allow the <see cref="UltraToolbarsManager"/> to be
        /// placed into a BeginUpdate/EndUpdate state while it is being modified through the use of this editor.
        /// </remarks>
        internal class GalleryToolCollectionEditor : System.ComponentModel.Design.CollectionEditor
        {
            /// <summary>
            /// Initializes a new <see cref="GalleryToolCollectionEditor"/>.
            /// </summary>
            /// <param name="type"></param>
            public GalleryToolCollectionEditor(Type type)
                : base(type)
            {
            }

            /// <summary>
            /// See <see cref="System.ComponentModel.Design.CollectionEditor.SetItems"/> for more information.
            /// </summary>
            /// <param name="editValue">A c<see cref="object"/> representing the collection being edited.</param>
            /// <param name="value">An array of objects representing the new collection value.</param>
            /// <returns></returns>
            protected override object SetItems(object editValue, object[] value)
            {
                // Wraps the base SetItems in BeginUpdate and EndUpdate only when the edited tool
                // has a manager that is not already updating. isUpdating starts true, so a missing
                // tool or manager skips the wrapping. The finally block ends the update even when
                // the base call throws, and an update begun by another caller is left for that
                // caller to end.
                PopupGalleryTool tool = this.Context.Instance as PopupGalleryTool;
                UltraToolbarsManager manager = null;

                if (tool != null)
                {
                    manager = tool.ToolbarsManager;
                }

                bool isUpdating = true;

                if (manager != null)
                {
                    isUpdating = manager.IsUpdating;
                }

                try
                {
                    if (isUpdating == false)
                    {
                        manager.BeginUpdate();
                    }
                    return base.SetItems(editValue, value);
                }
                finally
                {
                    if (isUpdating == false)
                    {
                        manager.EndUpdate();
                    }
                }
            }

        }
        #endregion GalleryToolCollectionEditor
	}
}
