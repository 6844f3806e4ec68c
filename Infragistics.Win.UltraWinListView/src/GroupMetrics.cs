/*
 * Computes the pixel heights and sizes of group headers and whole groups for the list view's
 * grouped layouts. The header text height comes from the font of the resolved group header
 * appearance. It is measured once and cached until DirtyCache clears it. Header height builds on
 * that cached value, and group size and height build on header height. They combine it with item
 * sizes from the list view's ItemSettingsResolved and with container sizes from its Metrics
 * object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    internal class GroupMetrics
    {
        internal static readonly Size headerTextPadding = new Size(4, 4);
        internal static readonly Size headerLineSize = new Size(1, 1);

        internal static readonly int defaultVerticalHeaderSpacing = 5;
        internal static readonly int defaultHorizontalHeaderSpacing = 18;

        private UltraListView listView = null;
        private int headerTextHeight = 0;

        internal GroupMetrics(UltraListView listView)
        {
            this.listView = listView;
        }

        public int GroupHeaderTextHeight
        {
            get
            {
                // Zero and below mean no cached value, so both the initial 0 and the -1 written by
                // DirtyCache cause a fresh measurement here.
                if (headerTextHeight <= 0)
                {
                    // Fonts
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags requestedProps =
                        AppearancePropFlags.AllRenderingRelated;

                    this.listView.ResolveGroupAppearance(
                            ref appData, ref requestedProps,
                            UltraListViewApplicationStylingRole.ListViewGroupHeader);

                    Font defaultFont = listView.Font;
                    Font font = null;

                    bool hasFontData = appData.HasFontData;
                    if (hasFontData)
                    {
                        font = appData.CreateFont(listView.Font);
                        if (null != font)
                            defaultFont = font;
                    }

                    // The appearance font, if one was created, replaces the control font only for
                    // this measurement and is disposed right after.
                    headerTextHeight = (int)(Math.Ceiling((double)defaultFont.Height));

                    if (null != font)
                        font.Dispose();
                }

                return headerTextHeight;
            }
        }

        public int GroupHeaderTextHeightWithPadding
        {
            get { return GroupHeaderTextHeight + headerTextPadding.Height * 2; }
        }

        public int GetGroupHeaderHeight(UltraListViewGroup group)
        {
            // If there is no group - there is no height
            if (null == group)
                return 0;

            if (false == group.HeaderVisibleResolved)
                return 0;

            // For example, a 13 pixel text height plus 4 pixels of padding above and below gives
            // 21, then 1 for the header line, then the group's resolved margins.
            return this.GroupHeaderTextHeightWithPadding + headerLineSize.Height +
                group.HeaderMarginsTotalHeightResolved;
        }

        public Size GetGroupSizeIconic(UltraListViewGroup group)
        {
            return this.GetGroupSizeIconic(group, true);
        }

        public Size GetGroupSizeIconic(UltraListViewGroup group, bool includeHeader)
        {
            // If there is no group - there is no width
            if (null == group)
                return Size.Empty;

            // Get the group height
            int height = includeHeader ? listView.GroupMetrics.GetGroupHeaderHeight(group) : 0;

            // Calculate the group width
            Size controlSize = listView.Metrics.ItemContainerSize;
            Size itemSize = listView.ItemSettingsResolved.GetItemSizeIconic(false);
            // Items are laid out left to right across the container width, so this is the count
            // per row; for example, a 300 pixel container and 100 pixel items give 3. Clamping to
            // 1 keeps a too-narrow container from dividing by zero below.
            int itemsPerColumn = controlSize.Width / itemSize.Width;
            itemsPerColumn = Math.Max(itemsPerColumn, 1);

            // Calculate the group height
            int itemsPerHeader = group.VisibleItems.Count;

            // Rounds up so a partly filled last row still counts; 7 items at 3 per row need 3
            // rows.
            int rows = (int)Math.Ceiling((double)itemsPerHeader / (double)itemsPerColumn);

            height += rows * itemSize.Height;

            Size calculatedSize = new Size(controlSize.Width, height);

            return calculatedSize;
        }

        public int GetGroupHeight(UltraListViewGroup group)
        {
            int height = 0;

            if (listView.IsViewIconic)
            {
                height = GetGroupSizeIconic(group).Height;
            }
            else
            {
                // First add the height of the header
                height = GetGroupHeaderHeight(group);

                // Next add the height of the items
                GroupVisibleItemsCollection items = group.VisibleItems;
                // The group's own visible items are passed, so the height covers only this group's
                // rows.
                Size itemContainerSize = listView.Metrics.GetContainerSizeList(items);
                height += itemContainerSize.Height;
            }

            return height;
        }

        public void DirtyCache()
        {
            // Setting -1 rather than 0 still falls under the <= 0 check, so the next read
            // re-measures.
            this.headerTextHeight = -1;
        }
    }
}
