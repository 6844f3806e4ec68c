/*
 * Draws a table cell as a horizontal strip of images taken from the row's value, and reports which
 * image lies under a point and where tooltip areas fall. GetImages is the one source of images for
 * every other method. It uses the column's ImageList index when the value converts to an int, and
 * otherwise accepts an Image, an Image array, an ImageList or its collection. Paint, PointToImage
 * and GetToolTipAreas then lay the images out from the cell edge, each followed by ImageMargin
 * pixels, mirrored for right-to-left.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ILOG.Views.Windows.Forms
{
    public class ImageTableColumn : TableColumn
    {
        private int _margin = 2;

        public ImageTableColumn()
        {
        }

        /// <summary>
        /// Cells show only images, so no row is editable.
        /// </summary>
        public override bool IsRowEditable(int row)
        {
            return false;
        }

        [DefaultValue(2),
         Localizable(true),
         Description("The margin between two images."),
         Category("Appearance")]
        public int ImageMargin 
        {
            get
            {
                return _margin;
            }
            set
            {
                // Negative margins are clamped to zero rather than rejected, and only a real
                // change reaches the table.
                if (value < 0)
                {
                    value = 0;
                }
                if (_margin != value)
                {
                    _margin = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }
        
        protected internal override void Paint(Graphics g, Rectangle bounds, int rowIndex, Brush background, Brush foreground, Font font, bool isRightToLeft)
        {
            g.FillRectangle(background, bounds);

            Image[] imgs = GetImages(rowIndex);
            if (imgs == null)
            {
                return;
            }

            int margin = ImageMargin;
            // Example with margin 2 and two 16-pixel images: the first starts at offset 2, the
            // second at 2+16+2=20, and x ends at 38. Right-to-left uses the same offsets measured
            // back from bounds.Right, less the image width.
            int x = margin;

            // The caller's clip is saved so that images wider than the cell are cut at the cell
            // edge, and the clip is restored in finally.
            Region clip = g.Clip;

            g.IntersectClip(bounds);
            try
            {
                foreach(Image img in imgs)
                {
                    // Images are top-aligned and drawn at their own size, never scaled.
                    int y = bounds.Y;

                    if (isRightToLeft)
                    {
                        g.DrawImageUnscaled(img, bounds.Right - x -  img.Width, y);   
                    }
                    else
                    {
                        g.DrawImageUnscaled(img, bounds.X + x, y);
                    }
                    x += (img.Width + margin);
                }
            }
            finally            
            {
                g.Clip = clip;
            }
        }
        
        private Image[] GetImagesFromImageList(ImageList.ImageCollection imgs)
        {
            // Copies the collection so that every image source comes back as an Image[].
            Image[] data = new Image[imgs.Count];
            
            int index = 0;
            foreach(Image image in imgs)
            {
                data[index++] = image;
            }
            
            return data;
        }

        protected virtual Image[] GetImages(int rowIndex)
        {
            object obj = GetColumnValueAtRow(rowIndex);

            // Without a column value the row object itself is used.
            if (obj == null)
            {
                obj = Table.GetValueAt(rowIndex);
            }

            if (ImageList != null)
            {
                try
                {
                    // We don't create image[] when the value is an integer and an ImageList is set,
                    // because memory consumption is much important in the datagrid. 
                    int imgIndex = Convert.ToInt32(obj);
                    // Convert.ToInt32 turns null into 0 and a numeric string into its number. An
                    // index at or past the list size gives no images, while a value that cannot
                    // convert falls through to the type checks below.
                    if (imgIndex < ImageList.Images.Count)
                    {
                        return new Image[] { ImageList.Images[imgIndex] };
                    }
                    return new Image[0];

                }
                catch (Exception)
                {
                    // The value could not be converted to an int, and we are going to evaluate the
                    // provided value.
                }
            }
            if (obj is Image)
            {
                return new Image[] { (Image) obj };
            }

            if (obj is Image[])
            {
                return (Image[]) obj;
            }

            if (obj is ImageList)
            {
                return GetImagesFromImageList(((ImageList) obj).Images);
            }
            if (obj is ImageList.ImageCollection)
            {
                return GetImagesFromImageList((ImageList.ImageCollection) obj);
            }
            // Any other value gives an empty array, so callers draw nothing.
            return new Image[] { };
        }

        public Image PointToImage(int rowIndex, Point p)
        {
            Image[] imgs = GetImages(rowIndex);

            if (imgs == null)
            {
                return null;
            }

            int margin = ImageMargin;
            bool rtl = Table.RightToLeft == RightToLeft.Yes;

            // Walks the same offsets as the layout, from the left edge or from Width minus the
            // margin in right-to-left. It stops once the running offset passes the point. A point
            // in the margin between images returns null.
            int x = rtl ? Width - margin : margin;
                
            foreach(Image img in imgs)
            {
                if (rtl)
                {
                    if (x < p.X)
                    {
                        break;
                    }

                    if (p.X <= x && p.X >= x - img.Width)
                    {
                        return img;
                    }
                    x -= (img.Width + margin);
                }
                else
                {
                    if (x > p.X)
                    {
                        break;
                    }

                    if (p.X >= x && p.X <= x + img.Width)
                    {
                        return img;
                    }
                    x += (img.Width + margin);
                }                
            }
            return null;
        }

        public override Rectangle[] GetToolTipAreas(int rowIndex)
        {
            if (Table == null)
            {
                throw new NullReferenceException("TableColumn not added to a Table !");
            }
            Image[] imgs = GetImages(rowIndex);

            if (imgs == null)
            {
                return new Rectangle[0];
            }

            Rectangle[] areas = new Rectangle[imgs.Length];

            int height = Table.GetRowHeight(rowIndex);
            bool rtl = Table.RightToLeft == RightToLeft.Yes; 

            int j = 0;
            int margin = ImageMargin;
            int x = margin;
            
            // Areas are relative to the cell, span the full row height and are cut to the column
            // width, so an overflowing image yields a truncated or empty rectangle.
            Rectangle bounds = new Rectangle(0, 0, Width, height);

            foreach(Image img in imgs)
            {
                Rectangle imgBounds = 
                    rtl ? 
                    new Rectangle(Width - x - img.Width, 0, img.Width, height) :
                    new Rectangle(x, 0, img.Width, height);

                imgBounds.Intersect(bounds);
                areas[j++] = imgBounds;

                x += (img.Width + margin);
            }
            return areas;
        }


        protected internal override int GetPreferredWidth(Graphics g, int rowIndex)
        {
            Image[] imgs = GetImages(rowIndex);
            // The result is 4 plus the sum of the image widths; two 16-pixel images give 36.
            int h = 4;
            if (imgs != null)
            {
                foreach(Image img in imgs)
                {
                    h += img.Width;
                }
            }
            return h;
        }

        protected internal override int GetPreferredHeight(Graphics g, int rowIndex)
        {
            Image[] imgs = GetImages(rowIndex);
            int h = 0;
            if (imgs != null)
            {
                foreach(Image img in imgs)
                {
                    h = Math.Max(h, img.Height);
                }
            }
            // The result is the tallest image plus 2; with no images it is 2.
            return h + 2;
        }
    }
}
