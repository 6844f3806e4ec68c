using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Per-view default sizes and cached text measurements for items; the caches are reset by
    /// DirtyCache.
    /// </summary>
    internal class ItemMetrics
    {
        // The default image sizes based on the list view styles
        internal static readonly Size defaultImageSizeIcons = new Size(32, 32);
        internal static readonly Size defaultImageSizeTiles = new Size(48, 48);
        internal static readonly Size defaultImageSizeThumbnails = new Size(96, 96);
        internal static readonly Size defaultImageSizeList = new Size(16, 16);
        internal static readonly Size defaultImageSizeDetails = new Size(16, 16);

        // The spacing used in the Tiles and Icons views
        internal static readonly Size defaultSpacingIcons = new Size(2, 2);
        internal static readonly Size defaultSpacingTiles = new Size(4, 4);
        internal static readonly Size defaultSpacingThumbnails = new Size(8, 8);
        internal static readonly Size defaultSpacingList = new Size(2, 4);
        internal static readonly Size defaultSpacingDetails = new Size(2, 4);

        // Insures a truncated portion of a SubItem will always be
        // visible.
        internal static readonly int additionalColumnWidthIcons = 10;
        internal static readonly int additionalColumnWidthTiles = 20;

        // Thumbnails generally display above the text because they are
        // wider than icons. You could be viewing 96x96 pixel images from a themed 
        // pack of thumbnails... so thumbnails borders are thicker.
        internal static readonly int additionalColumnWidthThumbnails = 20;

        internal static readonly int spaceBetweenTextAndImageIconic = 2;

        internal static readonly int borderWidthThumbnailsNonSelected = 5;
        internal static readonly int borderWidthThumbnailsSelected = 7;

        // Bulks up the height by a small margin
        internal static readonly int itemHeightPaddingList = 2;

        internal static readonly Size checkBoxSize = new Size(16, 16);
        internal static readonly Size checkBoxPadding = new Size(2, 2);

        internal static readonly Size textAreaPaddingIconic = new Size(2, 2);

        internal static readonly int minimumTextWidth = 5;


        // Accounts for multi-line text in the Thumbnails
        // view.
        //
        // Example for 3 lines of text (add one character
        // to the line to see what I mean):
        //
        // xxx xxxxx xxx xx
        // xxxxxxx xxx xx x
        // xxxxxxx xxx x
        // ^
        // |
        // This space is accounted for with this value.
        internal static readonly int additionalTextWidthThumbnails = 5;


        private UltraListView listView = null;
        private int itemTextHeight = 0;
        private int subItemTextHeight = 0;
        /// <summary>
        /// -1 marks the widest item width as not yet measured.
        /// </summary>
        private int largestItemWidthList = -1;

        // Cache:
        //
        // Item Text Heights (depends on the View)  - calculated on demand
        // Sub Item Text Heights - calculated on demand
        //



        internal ItemMetrics(UltraListView listView)
        {
            this.listView = listView;
        }

        public Size DefaultImageSize
        {
            get
            {
                UltraListViewStyle viewStyle = this.listView.View;
                switch (viewStyle)
                {
                    case UltraListViewStyle.Details:
                        return ItemMetrics.defaultImageSizeDetails;
                    case UltraListViewStyle.Icons:
                        return ItemMetrics.defaultImageSizeIcons;
                    case UltraListViewStyle.List:
                        return ItemMetrics.defaultImageSizeList;
                    case UltraListViewStyle.Thumbnails:
                        return ItemMetrics.defaultImageSizeThumbnails;
                    case UltraListViewStyle.Tiles:
                        return ItemMetrics.defaultImageSizeTiles;
                }

                // Views outside the five handled styles get no default image size.
                return Size.Empty;
            }
        }

        public Size DefaultSpacing
        {
            get
            {
                UltraListViewStyle viewStyle = this.listView.View;
                switch (viewStyle)
                {
                    case UltraListViewStyle.Details:
                        return ItemMetrics.defaultSpacingDetails;
                    case UltraListViewStyle.Icons:
                        return ItemMetrics.defaultSpacingIcons;
                    case UltraListViewStyle.List:
                        return ItemMetrics.defaultSpacingList;
                    case UltraListViewStyle.Thumbnails:
                        return ItemMetrics.defaultSpacingThumbnails;
                    case UltraListViewStyle.Tiles:
                        return ItemMetrics.defaultSpacingTiles;
                }

                return Size.Empty;
            }
        }

        public int ItemHeightList
        {
            get
            {
                // We want to show at least as much text as the image height, so
                // get the biggest height.
                ItemSettingsResolved issr = this.listView.ItemSettingsResolved;

                int imageHeight = issr.ImageSize.Height;

                int fontHeight = this.ItemTextHeight;
                int height = Math.Max(fontHeight, imageHeight);

                // Padding falls above and below; e.g. a 16px image and 15px text give 16 + 2*2 =
                // 20.
                height += itemHeightPaddingList * 2;

                return height;
            }
        }

        public int ItemTextHeight
        {
            get
            {
                if (this.itemTextHeight <= 0)
                {
                    #region This Section Decides a Solid Height for the Text Region

                    // Use the general item appearance since that is what the
                    // minimum height is based on
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags requestedAppearanceProps =
                        AppearancePropFlags.AllRenderingRelated &
                        ~AppearancePropFlags.ForbidGetBackColorFromThemeTexture;
                    this.listView.ItemSettingsResolved.AppearanceManager.ResolveGeneralItemAppearance(null, ref appData, ref requestedAppearanceProps, true);

                    // Measured as bold so the row height also fits a bold item.
                    appData.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

                    Font defaultFont = listView.Font;
                    Font font = null;

                    bool hasFontData = appData.HasFontData;
                    if (hasFontData)
                    {
                        font = appData.CreateFont(listView.Font);
                        if (null != font)
                            defaultFont = font;
                    }

                    int fontHeight = (int)(Math.Ceiling((double)defaultFont.Height));

                    EmbeddableEditorBase editor = this.listView.ItemSettingsResolved.Editor;

                    // With no items a temporary item with sample text is measured, then disposed
                    // below so it isn't kept.
                    UltraListViewItem item = this.listView.Items.Count > 0 ? 
                        this.listView.Items[0] : new UltraListViewItem("Wj", null);

                    // The item is measured as not being in edit mode.
                    Size size = editor.GetSize(this.listView.ItemSettings.EditorOwner, item, true, true, false);

                    // Destroy the item, just in case we created it.
                    // 
                    if (0 == this.listView.Items.Count)
                    {
                        ((System.IDisposable)item).Dispose();
                        item = null;
                    }

                    if (null != font)
                        font.Dispose();

                    // Takes the larger of the font height and the editor's measured height so
                    // neither clips the text.
                    this.itemTextHeight = Math.Max(fontHeight, size.Height);

                    #endregion This Section Decides a Solid Height for the Text Region
                }

                return this.itemTextHeight;
            }
        }

        public int SubItemTextHeight
        {
            get
            {
                // Zero or negative means not yet computed; DirtyCache sets -1.
                if (0 >= this.subItemTextHeight)
                {
                    // The MeasureString overload in the DrawUtility class that takes
                    // a Graphics instance is used instead of the one taking an OwnerData.
                    // This is so multiple MeasureString method calls in the same potentially
                    // long loop do not result in ObjectDisposedException because the
                    // OwnerData accesses the Control's CreateGraphics method which
                    // calls the ToolStripManager.CreateDCFromToolStripParentDCMap
                    // for BiDi calculations and for some reason that method is very very
                    // slow and without double buffering we would get a flickering effect
                    // plus an object disposed exception.


                    // Use the general sub item appearance since that is what the
                    // minimum height is based on
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags requestedAppearanceProps =
                        AppearancePropFlags.AllRenderingRelated &
                        ~AppearancePropFlags.ForbidGetBackColorFromThemeTexture;
                    this.listView.ItemSettingsResolved.AppearanceManager.ResolveGeneralSubItemAppearance(ref appData, ref requestedAppearanceProps, true);

                    // Bold and underline are both forced so the height fits the heaviest sub-item
                    // styling.
                    appData.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    appData.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;

                    Font defaultFont = listView.Font;
                    Font font = null;

                    bool hasFontData = appData.HasFontData;
                    if (hasFontData)
                    {
                        font = appData.CreateFont(listView.Font);
                        if (null != font)
                            defaultFont = font;
                    }

                    int fontHeight = (int)(Math.Ceiling((double)defaultFont.Height));

                    // Now measure the string in a dummy graphics instance
                    int measuredHeight = 0;
                    // A graphics object is created only for this measurement and released by the
                    // using block.
                    using (Graphics g = this.listView.CreateGraphics())
                    {
                        measuredHeight =
                            Size.Ceiling(DrawUtility.MeasureString(g, "Wj", defaultFont)).Height;
                    }

                    // Since we're using the font height, we shouldn't include padding.
                    //
                    this.subItemTextHeight = Math.Max(fontHeight, measuredHeight);

                    // dispose of the font
                    if (null != font)
                        font.Dispose();
                }

                return this.subItemTextHeight;
            }
        }

        // Used by the GlobalWidth in ColumnHeader.
        public int AutoColumnWidthList 
        {
            get 
            {
                // Item widths are cached but image and checkbox widths are recomputed on every
                // read, so those changes need no cache reset.
                if (largestItemWidthList < 0)
                {
                    VisibleItemsCollection visItems = this.listView.VisibleItems;

                    for (int i = 0, count = visItems.Count; i < count; i++)
                    {
                        UltraListViewItem item = visItems[i];

                        Size textSize = item.TextSizeList;

                        this.largestItemWidthList = Math.Max(this.largestItemWidthList, textSize.Width);
                    }
                }

                // add the size of the item's image and its padding
                ItemSettingsResolved itemSettings = this.listView.ItemSettingsResolved;
                Size itemImageSize = itemSettings.ImageSize;

                if (!itemImageSize.IsEmpty)
                {
                    Size imagePadding  = itemSettings.ImagePadding;
                    itemImageSize.Width += imagePadding.Width * 2;
                }

                int checkBoxWidth = 
                    listView.ViewSettingsList.CheckBoxStyle != CheckBoxStyle.None ?
                    ItemMetrics.checkBoxSize.Width +
                    ItemMetrics.checkBoxPadding.Width * 2 :
                    0;

                int otherFactors = 4;

                // the total width needed by the largest-width item, plus images and checkboxes
                int width = largestItemWidthList + itemImageSize.Width + checkBoxWidth + otherFactors;

                return width;
            }
        }

        public int GetDefaultIconicColumnWidth(bool includeSpacing)
        {
            UltraListViewStyle view = this.listView.View;
            // Details and List have no iconic columns, so 0.
            if (UltraListViewStyle.Details == view || UltraListViewStyle.List == view)
                return 0;

            int width = 0;
            Size imageSize = this.listView.ItemSettingsResolved.ImageSize;

            switch (view)
            {
                case UltraListViewStyle.Icons:
                    // We want the larger of the two widths, so Icons would have:
                    // [image - spacing - space to accommodate text]
                    // NOTE: The image size returned in resolver includes padding.
                    width = imageSize.Width * 2 + additionalColumnWidthIcons;
                    break;
                case UltraListViewStyle.Thumbnails:

                    // Only text to the left or right of the image needs more width.
                    //
                    width = imageSize.Width * 2 + additionalColumnWidthThumbnails;

                    TextAreaAlignment textAreaAlignment = this.listView.ViewSettingsThumbnails.TextAreaAlignment;

                    if (textAreaAlignment == TextAreaAlignment.Left || 
                        textAreaAlignment == TextAreaAlignment.Right)
                    {
                        width += additionalTextWidthThumbnails;
                    }

                    break;
                case UltraListViewStyle.Tiles:
                    // We want the larger of the two widths, so Tiles would have:
                    // [image - spacing - text (two subitems)]
                    // NOTE: The image size returned in resolver includes padding.
                    width = imageSize.Width * 4 + additionalColumnWidthTiles;
                    break;
            }

            Size spacing = includeSpacing ? this.listView.ItemSettingsResolved.Spacing : Size.Empty;
            // Spacing falls on both sides; e.g. Icons with a 32px image and 2px spacing gives 32*2
            // + 10 + 4 = 78.
            return width + spacing.Width * 2;
        }

        public int GetDefaultIconicRowHeight(bool includeSpacing)
        {
            UltraListViewStyle view = this.listView.View;
            if (UltraListViewStyle.Details == view || UltraListViewStyle.List == view)
                return 0;

            ItemSettingsResolved issr = this.listView.ItemSettingsResolved;
            Size imageSize = issr.ImageSize;

            bool isTextAbove = issr.TextAreaAlignment == TextAreaAlignment.Top
                || issr.TextAreaAlignment == TextAreaAlignment.Bottom;

            // Need to account for all the lines for text in the tiles view
            int maxLines = issr.MaxLines;
            // Room is reserved for the maximum number of text lines, not the actual text.
            int totalHeight = this.ItemTextHeight * maxLines;

            // Now account for the SubItems because they'll all still display
            int subItemHeight =
                UltraListViewStyle.Tiles == view
                ?
                this.SubItemTextHeight * this.listView.VisibleColumns.Count
                :
                0;

            totalHeight += subItemHeight;

            // Account for spacing
            int textAreaHeightOffset = ItemMetrics.textAreaPaddingIconic.Height *
                2 * maxLines + 1;

            totalHeight += textAreaHeightOffset;


            // The ImagePadding falls on both sides of the image at the same 
            // time so double the values to account for all the space
            Size imagePadding = issr.ImagePadding;

            imageSize.Width += imagePadding.Width * 2;
            imageSize.Height += imagePadding.Height * 2;

            // Text above or below stacks under the image with a gap; text beside it only needs the
            // taller of the two.
            int height = isTextAbove ?
                imageSize.Height + spaceBetweenTextAndImageIconic + totalHeight
                :
                Math.Max(totalHeight, imageSize.Height);

            Size spacing = includeSpacing ? this.listView.ItemSettingsResolved.Spacing : Size.Empty;
            return height + spacing.Height * 2;
        }

        internal Size GetItemIconicTextSize(UltraListViewItem item)
        {
            // Uses the item's current edit state.
            return this.GetItemIconicTextSize(item, item.IsInEditMode);
        }

        internal Size GetItemIconicTextSize(UltraListViewItem item, bool isInEditMode)
        {
            if (!listView.IsViewIconic)
                return Size.Empty;

            // Note: Editing text does not have an embedded image, so its sizes are based on
            // the overall display area minus the image size.
            //
            // Make sure to take the item spacing into account too...
            // The editor rect has to be smaller by the size of the spacing.

            ItemSettingsResolved issr = this.listView.ItemSettingsResolved;

            // Start with the total size of the item
            // Note: The item total size includes the editor and spacing and image. 
            // This would not be accurate for calculating the editor rect.
            Size itemTotalSize = issr.GetItemSizeIconic(true);
            Rectangle availableEditRect = new Rectangle(Point.Empty, itemTotalSize);

            Size imageSize = issr.ImageSize;
            Size imagePadding = issr.ImagePadding;

            // Add the image padding to the image space
            imageSize.Width += imagePadding.Width * 2;
            imageSize.Height += imagePadding.Height * 2;

            // Account for the size of the image
            switch (this.listView.ItemSettingsResolved.TextAreaAlignment)
            {
                case TextAreaAlignment.Top: case TextAreaAlignment.Bottom:
                    availableEditRect.Height -= imageSize.Height;
                    availableEditRect.Height -= spaceBetweenTextAndImageIconic;
                    break;
                default:
                    availableEditRect.Width -= imageSize.Width;
                    availableEditRect.Width -= spaceBetweenTextAndImageIconic;
                    break;
            }

            bool canEditItem = issr.CanEditItem(item, true);
            // An item that can't be edited is measured as if in edit mode.
            bool requestForIsInEditMode = !canEditItem;

            Size actualEditSize =
                    isInEditMode ?
                    availableEditRect.Size
                    :
                    issr.Editor.GetSize(this.listView.ItemSettings.EditorOwner, item, requestForIsInEditMode, true, false, availableEditRect.Width, 0);

            // If the item is in edit mode, get it to the actual size of the editor
            // that is available including the border.
            //
            if (isInEditMode)
            {
                int heightMaxLines = issr.MaxLines;
                Size singleSize = issr.Editor.GetSize(this.listView.ItemSettings.EditorOwner, item, requestForIsInEditMode, true, false, 0, 0);
                // In edit mode the height is capped at MaxLines single-line heights, then a single
                // border is added.
                actualEditSize.Height = Math.Min(heightMaxLines * singleSize.Height, actualEditSize.Height);
							
                UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(UIElementBorderStyle.FixedSingle);
                actualEditSize.Height += borderWidths.Top + borderWidths.Bottom;
            }

            // Now make sure it does not exceed the available area
            actualEditSize.Width = Math.Min(actualEditSize.Width, availableEditRect.Width);
            actualEditSize.Height = Math.Min(actualEditSize.Height, availableEditRect.Height);

            return actualEditSize;
        }

        internal Size GetSubItemIconicTextSize(UltraListViewItem item,
            UltraListViewSubItemColumn subItemColumn)
        {
            if (this.listView.View != UltraListViewStyle.Tiles)
                return Size.Empty;

            ItemSettingsResolved issr = this.listView.ItemSettingsResolved;

            // Start with the total size of the item
            // Note: The item total size includes the editor and spacing and image. 
            // This would not be accurate for calculating the editor rect.
            Size itemTotalSize = issr.GetItemSizeIconic(true);
            Rectangle availableEditRect = new Rectangle(Point.Empty, itemTotalSize);

            Size imageSize = issr.ImageSize;

            // Account for the size of the image

            switch (this.listView.ItemSettingsResolved.TextAreaAlignment)
            {
                // Top and bottom text areas don't reduce the width here.
                case TextAreaAlignment.Top: case TextAreaAlignment.Bottom:
                    // Not supported.
                    break;
                default:
                    availableEditRect.Width -= imageSize.Width;
                    availableEditRect.Width -= spaceBetweenTextAndImageIconic;
                    break;
            }

            // get the text size
            Size textSize = subItemColumn.SettingsResolved.Editor.GetSize(subItemColumn.EditorOwner, item, true, true, false);

            // cache the width
            int width = Math.Min(textSize.Width, availableEditRect.Width);

            // if the available width isn't enough, or the height is zero, return .Empty
            if (width == 0 || textSize.Height == 0)
                return Size.Empty;
            // use the width and text height
            else
                return new Size(width, textSize.Height);
        }

        public void DirtyCache()
        {
            this.itemTextHeight = -1;
            this.subItemTextHeight = -1;

            // Clearing the text heights also clears the widest-item width.
            this.DirtyLargestItemWidthList();
        }

        public void DirtyLargestItemWidthList()
        {
            this.largestItemWidthList = -1;
        }
    }
}
