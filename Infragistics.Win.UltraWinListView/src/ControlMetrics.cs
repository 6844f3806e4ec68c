using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
    internal partial class ControlMetrics
    {
        /// <summary>
        /// Padding is applied on both sides, so each of these adds twice its value to the header
        /// height; a 16px image gives 16 + 2*2 = 20.
        /// </summary>
        internal static readonly Size columnHeaderImagePadding = new Size(2, 2);
        internal static readonly Size columnHeaderTextPadding = new Size(2, 2);

        internal static readonly Size sortIndicatorSize = new Size(16, 16);
        internal static readonly Size sortIndicatorPadding = new Size(3, 3);

        internal static readonly int minimumColumnWidth = 5;

        /// <summary>
        /// Every size below is read live from this control, so the metrics hold no state of their
        /// own beyond the two caches.
        /// </summary>
        private UltraListView listView = null;
        /// <summary>
        /// Container size cache; Size.Empty marks it dirty, and DirtyContainerSize resets it to
        /// that.
        /// </summary>
        private Size containerSize = Size.Empty;
        /// <summary>
        /// Zero means "not yet computed" for the Details header height; DirtyColumnHeaderHeight
        /// resets it to zero.
        /// </summary>
        private int columnHeaderAreaHeight = 0;

        // Cache:
        //
        // ListViewItems - derived from the listview
        // Spacing - from ListViewItem
        // ImageSize - from ListViewItem
        // Image Padding - from ListViewItem
        // TextAreaAlignment - from ListViewItem
        // Column Widths - from the columns themselves...
        //


        internal ControlMetrics(UltraListView listView)
        {
            this.listView = listView;
        }

        /// <summary>
        /// Control size less the resolved border on all four sides; e.g. a 200x100 control with a
        /// 1px border on each side yields 198x98.
        /// </summary>
        private Size ControlSizeMinusBorders
        {
            get
            {
                Size size = listView.Size;

                // The cast result is used without a null check, so this must only be read once the
                // control's UI element is an UltraListViewUIElement.
                UltraListViewUIElement element = listView.UIElement as UltraListViewUIElement;
                UIElementBorderStyle borderStyle = element.BorderStyle;

                UIElementBorderWidths widths =
                    DrawUtility.CalculateBorderWidths(borderStyle, Border3DSide.All);
    
                size.Width -= widths.Left + widths.Right;
                size.Height -= widths.Top + widths.Bottom;

                return size;
            }
        }

        /// <summary>
        /// Only Details view has a header row; every other view reports 0 so callers can subtract
        /// it unconditionally.
        /// </summary>
        public int ColumnHeaderAreaHeight
        {
            get
            {
                if (UltraListViewStyle.Details == listView.View)
                {
                    // A computed height of 0 is indistinguishable from "not cached", so it would
                    // simply be recomputed on each read.
                    if (0 == this.columnHeaderAreaHeight)
                    {
                        AppearanceData appData = new AppearanceData();
                        AppearancePropFlags requestedProps =
                            AppearancePropFlags.AllRenderingRelated;
                        listView.ResolveColumnHeaderAppearance(ref appData, ref requestedProps);

                        Font defaultFont = listView.Font;
                        Font font = null;

                        bool hasFontData = appData.HasFontData;
                        if (hasFontData)
                        {
                            // The created font is only a temporary for measuring and is disposed
                            // below; the control's own font is never disposed here.
                            font = appData.CreateFont(listView.Font);
                            if (null != font)
                                defaultFont = font;
                        }

                        // The header must fit whichever is taller, padded text or padded image;
                        // e.g. a 13px font gives 17 and a 16px image gives 20, so the height is
                        // 20.
                        int fontHeight = (int)(Math.Ceiling((double)defaultFont.Height));
                        fontHeight += ControlMetrics.columnHeaderTextPadding.Height * 2;

                        if (null != font)
                            font.Dispose();

                        int imageHeight =
                            listView.ViewSettingsDetails.ColumnHeaderImageSize.Height;
                        imageHeight +=
                            ControlMetrics.columnHeaderImagePadding.Height * 2;

                        // Get the taller of the 2.
                        int columnHeaderAreaHeight = Math.Max(fontHeight, imageHeight);
                        this.columnHeaderAreaHeight = columnHeaderAreaHeight;
                    }

                    return this.columnHeaderAreaHeight;
                }

                return 0;
            }
        }

        /// <summary>
        /// The header spans the wider of the item content and the visible area, so it still fills
        /// the view when the columns are narrower than the control.
        /// </summary>
        public int ColumnHeaderAreaWidth
        {
            get
            {
                int width1 = this.ItemContainerSize.Width;
                int width2 = this.ItemViewableAreaSize.Width;

                return Math.Max(width1, width2);
            }
        }

        public int DummyColumnHeaderWidth
        {
            get
            {
                // Within Thumbnails/Icons views the item container size will not include any 
                // dummy column, so don't add to that view style.
                if (this.listView.View != UltraListViewStyle.Details)
                    return 0;

                int containerWidth = this.ItemContainerSize.Width;
                int headerWidth = this.ColumnHeaderAreaWidth;

                // Clamped at zero: when the columns are wider than the view there is no filler
                // column.
                return Math.Max(headerWidth - containerWidth, 0);
            }
        }

        /// <summary>
        /// Depends on the scrollbar decisions, which in turn read ItemContainerSize, so the
        /// container size must not be computed from this property or the calls would recurse.
        /// </summary>
        public Size ItemViewableAreaSize
        {
            get
            {
                Size size = this.ControlSizeMinusBorders;

                int scrollbarHeight = this.NeedsScrollbarHorizontal ?
                    SystemInformation.HorizontalScrollBarHeight : 0;

                int scrollbarWidth = this.NeedsScrollbarVertical ?
                    SystemInformation.VerticalScrollBarWidth : 0;

                size.Width -= scrollbarWidth;
                size.Height -= scrollbarHeight;

                if (UltraListViewStyle.Details == listView.View)
                    size.Height -= this.ColumnHeaderAreaHeight;

                // Clamped so a control smaller than its borders, scrollbars and header never
                // reports a negative size.
                size.Width = Math.Max(size.Width, 0);
                size.Height = Math.Max(size.Height, 0);

                return size;
            }
        }

        public bool NeedsScrollbarHorizontal
        {
            get
            {
                if (listView.IsViewIconic)
                {
                    ItemSettingsResolved issr = listView.ItemSettingsResolved;

                    // Left-to-right iconic layouts wrap to the control width and scroll vertically
                    // only.
                    if (ItemAlignment.LeftToRight == issr.Alignment)
                        return false;

                    Size containerSize = this.ItemContainerSize;
                    int controlWidth = this.ControlSizeMinusBorders.Width;

                    // If the icon columns or row won't fit in the control then
                    // the results will be undefined since we can't scroll any
                    // further and/or we want to prevent the flicker that occurs
                    // when the scrollbars are turned on and off rapidly
                    // 
                    if (containerSize.Width == issr.ItemSize.Width)
                        return false;

                    // Compared against the control width without subtracting a vertical scrollbar;
                    // the iconic container size already backed off for it.
                    return containerSize.Width > controlWidth;
                }

                // Interleave iconic and list metrics stuff.
                bool needsHorizontal = false;
                    {
                        bool needsVertical;
                        this.GetScrollbarVisibilityList(
                            out needsHorizontal, out needsVertical);
                        return needsHorizontal;
                    }
            }
        }

        public bool NeedsScrollbarVertical
        {
            get
            {
                if (listView.IsViewIconic)
                {
                    ItemSettingsResolved issr = listView.ItemSettingsResolved;

                    // Top-to-bottom iconic layouts wrap to the control height and scroll
                    // horizontally only.
                    if (issr.Alignment == ItemAlignment.TopToBottom)
                        return false;

                    Size containerSize = this.ItemContainerSize;

                    _= this.ControlSizeMinusBorders.Height;

                    // If the icon columns or row won't fit in the control then
                    // the results will be undefined since we can't scroll any
                    // further and/or we want to prevent the flicker that occurs
                    // when the scrollbars are turned on and off rapidly
                    // 
                    if (containerSize.Height == issr.ItemSize.Height)
                        return false;

                    return containerSize.Height > this.ControlSizeMinusBorders.Height;
                }

                // Interleave iconic and list metrics stuff.
                bool needsVertical = false;
                    {
                        bool needsHorizontal;
                        this.GetScrollbarVisibilityList(
                            out needsHorizontal, out needsVertical);
                        return needsVertical;
                    }
            }
        }

        // Interleave iconic and list horizontal scrollbar metrics stuff.
        // For example, adding a vertical scrollbar can potentially change the
        // need for a horizontal scrollbar. So we have to do horizontal and
        // vertical calculations at the same time.
        //
        private void GetScrollbarVisibilityList(out bool needsHorizontal, out bool needsVertical)
        {
            Size containerSize = this.ItemContainerSize;
            Size controlSizeMinusBorders = this.ControlSizeMinusBorders;
            // The header row is not scrollable content, so it is removed from the available height
            // before comparing.
            controlSizeMinusBorders.Height -= this.ColumnHeaderAreaHeight;

            needsHorizontal = false;
            needsVertical = false;

            // An overflow is how far the content extends past the control in each direction, never
            // below zero.
            int overlayWidth = Math.Max(containerSize.Width
                    - controlSizeMinusBorders.Width, 0);

            int overlayHeight = Math.Max(containerSize.Height
                    - controlSizeMinusBorders.Height, 0);

            int verticalScrollbarWidth = SystemInformation.VerticalScrollBarWidth;
            int horizontalScrollbarHeight = SystemInformation.HorizontalScrollBarHeight;

            // When in a single-column list there is no horizontal scrollbar.
            bool isSingleColumnList = this.listView.View == UltraListViewStyle.List 
                && !this.listView.ViewSettingsList.MultiColumn;

            if (isSingleColumnList)
                horizontalScrollbarHeight = 0;

            // An overflow bigger than the other bar's thickness cannot be absorbed by that bar, so
            // this direction needs its bar regardless; e.g. 30px of extra width against a 17px
            // vertical bar.
            bool horizontalOverlayExceeds = overlayWidth > verticalScrollbarWidth;
            bool verticalOverlayExceeds = overlayHeight > horizontalScrollbarHeight;

            // In a multi-column list only the horizontal scrollbar can be needed,
            // and only if the columns don't fit into the control.
            //
            ItemSettingsResolved issr = this.listView.ItemSettingsResolved;
            bool isMultiColumnlListResolved = issr.IsMultiColumnList;

            if (isMultiColumnlListResolved)
            {
                int columnWidth = issr.ColumnWidthList;
                int overallWidth = containerSize.Width;

                // A multi-column list that fits, or that is only one column wide, never scrolls at
                // all.
                if (controlSizeMinusBorders.Width >= overallWidth || overallWidth == columnWidth)
                {
                    needsHorizontal = needsVertical = false;
                    return;
                }

                // A multi-column list wraps into columns and never scrolls vertically, so its
                // height overflow is ignored.
                verticalOverlayExceeds = false;
            }

            // If the combined overlay sizes are too much for the control size
            // then then we will need both scrollbars.
            //
            if (horizontalOverlayExceeds)
            {
                if (verticalOverlayExceeds)
                {
                    needsHorizontal = true;
                    needsVertical = true;
                    return;
                }
            }

            // Each bar that is certainly shown takes space away from the other direction before
            // the remaining space is rechecked.
            if (horizontalOverlayExceeds)
                controlSizeMinusBorders.Height -= horizontalScrollbarHeight;
            if (verticalOverlayExceeds)
                controlSizeMinusBorders.Width -= verticalScrollbarWidth;

            int deltaHeight = controlSizeMinusBorders.Height -
                containerSize.Height;

            int deltaWidth = controlSizeMinusBorders.Width -
                containerSize.Width;

            // If neither overlay exceeded the scrollbar sizes but the space left
            // is still within the regular scrollbar sizes in both directions
            // and some content overflows then both scrollbars are needed.
            bool needsBoth = !horizontalOverlayExceeds && !verticalOverlayExceeds
                && (deltaHeight < 0 || deltaHeight < horizontalScrollbarHeight)
                && (deltaWidth < 0 || deltaWidth < verticalScrollbarWidth)
                && (deltaHeight < 0 || deltaWidth < 0);

            if (needsBoth)
            {
                needsHorizontal = true;
                needsVertical = true;
            }
            else
            {
                // We need at least one scrollbar, let's find out which one
                overlayWidth = Math.Max(containerSize.Width
                        - controlSizeMinusBorders.Width, 0);

                overlayHeight = Math.Max(containerSize.Height
                        - controlSizeMinusBorders.Height, 0);

                needsHorizontal = overlayWidth > 0;
                needsVertical = overlayHeight > 0;
            }

            // A multi-column list can't have a vertical scrollbar, and a
            // single-column list can't have a horizontal scrollbar.
            if (isMultiColumnlListResolved)
                needsVertical = false;

            else if (isSingleColumnList)
                needsHorizontal = false;
        }

        /// <summary>
        /// Determines which groups and items are immediately visible
        /// given a scrollPosition which is applied to a virtual container.
        /// </summary>
        /// <param name="scrollPosition">Current scroll position</param>
        /// <param name="pixelOffset">Pixel offset required to complete the presentation to fit in the view</param>
        /// <returns>An UltraListViewGroup or an UltraListViewItem</returns>
        public object GetFirstVisibleGroupOrItem(int scrollPosition, out int pixelOffset)
        {
            pixelOffset = 0;

            // cache frequently accessed items
            Size containerSize = this.ItemContainerSize;
            ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
            bool isViewIconic = this.listView.IsViewIconic;

            // get the item dimensions
            Size size = Size.Empty;
            if (isViewIconic)
                size = settings.GetItemSizeIconic(false);
            else
                size = new Size(containerSize.Width, this.listView.ItemMetrics.ItemHeightList);

            // get more cached properties
            ItemAlignment alignment = settings.Alignment;
            bool showGroups = this.listView.ShowGroupsResolved;
            VisibleItemsCollection viewableItems = this.listView.VisibleItems;
            int items = viewableItems.Count;
            // With no visible items there is nothing to show, so null is returned and pixelOffset
            // stays 0.
            if (0 == items)
                return null;

            // How many items can live in the same column
            int itemsInSameColumn = 0;

            int itemHeight = 0;

            // get the sizes
            if (isViewIconic)
            {
                if (alignment == ItemAlignment.LeftToRight)
                {
                    itemsInSameColumn = size.Width > 0 ? containerSize.Width / size.Width : 0;
                    itemHeight = size.Height;
                }
                else
                {
                    itemsInSameColumn = size.Height > 0 ? containerSize.Height / size.Height : 0;
                    itemHeight = size.Width;
                }
            }
            else
            {
                // List View
                itemsInSameColumn = 1;
                itemHeight = this.listView.ItemMetrics.ItemHeightList;
            }

            // Must be at least one
            itemsInSameColumn = Math.Max(itemsInSameColumn, 1);

            object retOwner = null;

            if (showGroups)
            {
                VisibleGroupsCollection visibleGroups = this.listView.VisibleGroups;
                int groups = visibleGroups.Count;
                GroupMetrics gMetrics = this.listView.GroupMetrics;

                int tmpScrollPosition = scrollPosition;

                // iterate the visible groups
                for (int i = 0; i < groups; i++)
                {
                    UltraListViewGroup group = visibleGroups[i];
                    int vGroupHeight = gMetrics.GetGroupHeaderHeight(group);
                    int vGroupItems = group.VisibleItems.Count;

                    int height = vGroupHeight;
                    // Rows the group's items occupy, rounded up; e.g. 7 items at 3 per row needs 3
                    // rows.
                    int columnsPerHeight = (int)(Math.Ceiling((double)vGroupItems / itemsInSameColumn));

                    // add the height of all the items
                    height += columnsPerHeight * itemHeight;

                    // If the height takes us passed the scrollposition
                    // then that means we have found the first visible group
                    if (tmpScrollPosition < height)
                    {
                        pixelOffset = tmpScrollPosition;
                        retOwner = group;
                        break;
                    }

                    // Account for this height then keep going
                    tmpScrollPosition -= height;
                }
            }
            else
            {
                bool multiColumnList = this.listView.ItemSettingsResolved.IsMultiColumnList;

                // No groups simply use the item's size as some offset
                if (!multiColumnList)
                {
                    // see how many items match the current scroll position
                    int itemOffset = scrollPosition / itemHeight;

                    // set the pixel offset to the remainder of the scroll position
                    // past the items that are scrolled out of view
                    //
                    if (itemOffset > 0 && itemHeight > 0)
                        pixelOffset = scrollPosition % (itemOffset * itemHeight);
                    else
                        pixelOffset = scrollPosition;

                    // Multiply it by the number of items in the same column
                    itemOffset *= itemsInSameColumn;

                    // Need an overflow check
                    itemOffset = Math.Min(itemOffset, items - 1);

                    retOwner = viewableItems[itemOffset];
                }
                else
                {
                    // Items stacked per column, at least one; divides by itemHeight without a zero
                    // check, so ItemHeightList must be positive here.
                    int itemHeightMulti = Math.Max(containerSize.Height / itemHeight, 1);
                    int columnWidth = this.listView.ItemSettingsResolved.ColumnWidthList;

                    // Figure out which column we are in.
                    //
                    int colNum = scrollPosition / columnWidth;
                    int itemOffsetMulti = colNum * itemHeightMulti;

                    // If the scrollPosition is less than the first column, we should have 
                    // a column number of 0
                    //
                    itemOffsetMulti = scrollPosition < columnWidth ? 0 : Math.Min(itemOffsetMulti, items - 1);

                    retOwner = viewableItems[itemOffsetMulti];
                    pixelOffset = 0;
                }
            }

            // We need to invert the pixel offset so that it can be
            // added to a top scrollbar's POS, and the list will scroll correctly
            pixelOffset = pixelOffset * -1;

            return retOwner;
        }

        /// <summary>
        /// Calculates a virtual size of the container given
        /// the current settings in the control.
        /// </summary>
        /// <param name="visibleItemsCollection">Visible items in the view</param>
        /// <returns>Virtual size of the container based on the number of items</returns>
        /// <remarks>Only accounts for iconic views</remarks>
        public Size GetContainerSizeIconic(VisibleItemsCollection visibleItemsCollection)
        {
            // Get the iconic settings
            Size controlSizeMinusBorders = this.ControlSizeMinusBorders;
            ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

            Size itemSize = settings.GetItemSizeIconic(false);
            ItemAlignment alignment = settings.Alignment;

            Size containerSize = Size.Empty;

            int totalItems = visibleItemsCollection.Count;
            // An empty collection yields Size.Empty rather than a one-row container.
            if (totalItems != 0)
            {
                if (alignment == ItemAlignment.LeftToRight)
                {
                    containerSize.Width = controlSizeMinusBorders.Width;

                    // Get the number of ListViewItems that can stack vertically
                    int columns = itemSize.Width > 0 ? containerSize.Width /
                        itemSize.Width : 0;

                    // 0 would be bad
                    columns = Math.Max(columns, 1);

                    // Get the number of rows that will appear
                    int rows = columns > 0 ? (int)(Math.Ceiling((double)totalItems / (double)columns)) : 0;

                    // Set the container's height
                    containerSize.Height = rows * itemSize.Height;

                    // This will yield a scrollBar so set its width to account for 
                    // column stacking
                    if (containerSize.Height > controlSizeMinusBorders.Height)
                    {
                        // Back off to account for vertical scrollbar
                        containerSize.Width -= SystemInformation.VerticalScrollBarWidth;

                        // Now recalculate
                        columns = itemSize.Width > 0 ? containerSize.Width /
                            itemSize.Width : 0;

                        // 0 would be bad
                        columns = Math.Max(columns, 1);

                        // Get the number of rows that will appear
                        rows = columns > 0 ? (int)(Math.Ceiling((double)totalItems / (double)columns)) : 0;

                        // Set the container's height
                        containerSize.Height = rows * itemSize.Height;
                    }
                }
                else
                {
                    containerSize.Height = controlSizeMinusBorders.Height;

                    // Get the number of ListViewItems that can stack horizontally
                    int rows = itemSize.Height > 0 ? containerSize.Height /
                        itemSize.Height : 0;

                    // 0 would be bad
                    rows = Math.Max(rows, 1);

                    // Get the number of columns that will appear
                    int columns = rows > 0 ? (int)(Math.Ceiling((double)totalItems / (double)rows)) : 0;

                    // Set the container's width
                    containerSize.Width = columns * itemSize.Width;

                    // This will yield a scrollBar so set its width to account for 
                    // column stacking
                    if (containerSize.Width > controlSizeMinusBorders.Width)
                    {
                        // Back off to account for horizontal scrollbar
                        containerSize.Height -= SystemInformation.HorizontalScrollBarHeight;

                        // Now recalculate
                        rows = itemSize.Height > 0 ? containerSize.Height /
                            itemSize.Height : 0;

                        // 0 would be bad
                        rows = Math.Max(rows, 1);

                        // Get the number of columns that will appear
                        columns = rows > 0 ? (int)(Math.Ceiling((double)totalItems / (double)rows)) : 0;

                        // Set the container's width
                        containerSize.Width = columns * itemSize.Width;
                    }
                }
            }

            return containerSize;
        }

        /// <summary>
        /// Calculates the container size needed for the List view.
        /// </summary>
        /// <param name="visibleItemsCollection">Collection of visible items</param>
        /// <returns>Size of the container based on the items in the visible items collection.</returns>
        public Size GetContainerSizeList(VisibleItemsCollection visibleItemsCollection)
        {
            // Always computes the column width for Details.
            return this.GetContainerSizeList(visibleItemsCollection, true);
        }

        /// <summary>
        /// Calculates the container size needed for the List view.
        /// </summary>
        /// <param name="visibleItemsCollection">Collection of visible items</param>
        /// <param name="calculateWidth">Specifies whether to calculate the width of the view</param>
        /// <returns>Size of the container based on the items in the visible items collection.</returns>
        /// <remarks>If <paramref name="calculateWidth"/> is set to false the width will the control's width</remarks>
        public Size GetContainerSizeList(VisibleItemsCollection visibleItemsCollection, bool calculateWidth)
        {
            Size controlSize = this.ControlSizeMinusBorders;
            ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
            int totalItems = visibleItemsCollection.Count;
            int itemHeight = this.listView.ItemMetrics.ItemHeightList;
            Size containerSize = Size.Empty;

            if (UltraListViewStyle.Details == this.listView.View)
            {
                // Get the height
                if (0 != totalItems)
                    containerSize.Height = itemHeight * totalItems;

                // Set the width
                if (calculateWidth)
                {
                    VisibleColumnsCollection columns = this.listView.VisibleColumns;
                    for (int i = 0, count = columns.Count; i < count; i++)
                    {
                        UltraListViewColumnBase column = columns[i];
                        containerSize.Width += column.SettingsResolved.Width;
                    }
                }
            }
            else if (this.listView.ViewSettingsList.MultiColumn)
            {
                int columnWidth = settings.ColumnWidthList;
                int totalHeightAvailable = controlSize.Height;

                // Reverse calc to see how many items fit in
                // a column
                int itemsPerColumn = itemHeight > 0 ? totalHeightAvailable / itemHeight : 1;
                itemsPerColumn = Math.Max(itemsPerColumn, 1);

                // Now calculate the number of columns
                int columns = (int)Math.Ceiling((double)totalItems / (double)itemsPerColumn);

                // This will yield a scrollBar so set its width to account for 
                // column stacking
                if ((columns * columnWidth) > controlSize.Width)
                {
                    // Back off to account for horizontal scrollbar
                    totalHeightAvailable = controlSize.Height - SystemInformation.HorizontalScrollBarHeight;

                    // Recalculate the available items
                    // Reverse calc to see how many items fit in
                    // a column
                    itemsPerColumn = itemHeight > 0 ? totalHeightAvailable / itemHeight : 1;
                    itemsPerColumn = Math.Max(itemsPerColumn, 1);

                    // Now calculate the number of columns
                    columns = (int)Math.Ceiling((double)totalItems / (double)itemsPerColumn);
                }

                // Set the sizes for the scrollable area
                containerSize.Width = columnWidth * columns;
                // The multi-column container height is the available height, not the item total,
                // so it never produces a vertical overflow.
                containerSize.Height = totalHeightAvailable;
            }
            else
            {
                // Get the height
                containerSize.Height = itemHeight * totalItems;
                containerSize.Width = controlSize.Width;

                // This will yield a scrollBar so set its width to account for 
                // column stacking
                if (containerSize.Height > controlSize.Height)
                {
                    containerSize.Width -= SystemInformation.VerticalScrollBarWidth;
                }
            }

            return containerSize;
        }

        /// <summary>
        /// Clears both caches; only the container reset also marks scrolling dirty.
        /// </summary>
        public void DirtyCache()
        {
            this.DirtyContainerSize();
            this.DirtyColumnHeaderHeight();
        }

        public void DirtyContainerSize()
        {
            // Reset and let the memoization take over
            this.containerSize = Size.Empty;
            // The scrolling has to be recalculated as well
            this.listView.ScrollManager.IsDirty = true;
        }

        public void DirtyColumnHeaderHeight()
        {
            this.columnHeaderAreaHeight = 0;
        }
    }
}
