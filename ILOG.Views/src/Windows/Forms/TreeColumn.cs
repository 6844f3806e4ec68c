/*
 * Renders the tree column of a table. Each cell shows the row's node indented by its depth, with
 * optional connecting lines, a plus/minus expand button, a state image and the text, in bold for
 * parent nodes when enabled. Paint, HitTestExpandButton and the preferred-size methods share one
 * geometry built from GetIndentOffset, the constant margins and a fixed 14-pixel slot for the
 * button or lines, so a change to one must be mirrored in the others. The appearance setters
 * notify the owning table and raise their change event through the base Events list. A bold copy
 * of the font is cached between calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Windows.Forms
{
    [ToolboxItem(false)]
    public class TreeColumn : TableColumn
    {
        private const int defaultIndentValue = 20;
        /// <summary>
        /// The button is a 9-pixel square. _spacing is the gap above the text and the button and
        /// after an image, _spacing2 is padding added to a measured row height, and _leftmargin is
        /// the gap before the button.
        /// </summary>
        private const int _expandButtonSize = 9;
        private const int _spacing = 2;
        private const int _spacing2 = 3;
        private const int _leftmargin = 4;

        /// <summary>
        /// Each key object identifies one event in the base Events list; keys are compared by
        /// reference, so each needs its own instance.
        /// </summary>
        private static object EventShowPlusMinus = new object();
        private static object EventLineStyle = new object();
        private static object EventUseBoldFontForParent = new object();
        private static object EventIndent = new object();

        /// <summary>
        /// Cache for GetFont: the last font seen, its bold copy and both heights, reused until a
        /// different font arrives.
        /// </summary>
        private Font _lastFont = null;
        private Font _boldFont = null;
        private int _lastFontHeight = 0;
        private int _boldFontHeight = 0;

        /// <summary>
        /// Explicitly assigned images; while one is null its getter falls back to the matching
        /// ImageList index.
        /// </summary>
        private Image _leafImage;
        private Image _expandedImage;
        private Image _collapsedImage;
        
        public TreeColumn()
        {
        }

        public TreeColumn(string headerText, string mappingName)
            : base(headerText, mappingName)
        {
        }

        public TreeColumn(PropertyDescriptor prop)
            : base(prop)
        {
        }

        private int _indent = defaultIndentValue;

        [DefaultValue(defaultIndentValue), 
         BrowsableAttribute(true),
         Category("Appearance"),
         Description("The distance in pixels to indent each of the child tree levels.")]
        public int Indent
        {
            get
            {
                return _indent;
            }
            set
            {
                if (value < 0)
                {
                    // Negative indents throw, unlike the image indices, which are clamped to -1.
                    throw new ArgumentOutOfRangeException("value must be a positive integer");
                }
                if (value != _indent)
                {
                    _indent = value; 
                    // Only a real change notifies the table and raises IndentChanged.
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                    OnIndentChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"),
         Description("Occurs when the Indent property is changed on the control.")]
        public event EventHandler IndentChanged
        {
            add
            {
                Events.AddHandler(EventIndent, value);
            }
            remove
            {
                Events.RemoveHandler(EventIndent, value);
            }
        }

        protected virtual void OnIndentChanged(EventArgs e)
        {
            FireEvent(EventIndent, e);
        }

        private bool _showPlusMinus = true;

        [Category("Appearance"),
         Description("Indicates whether plus-sign (+) and minus-sign (-) buttons are displayed."),
         DefaultValue(true),
         BrowsableAttribute(true)]
        public bool ShowPlusMinus
        {
            get
            {
                return _showPlusMinus;
            }
            set
            {
                if (value != _showPlusMinus)
                {
                    _showPlusMinus = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                    OnShowPlusMinusChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"),
         Description("Occurs when the ShowPlusMinus property is changed on the control.")]
        public event EventHandler ShowPlusMinusChanged
        {
            add
            {
                Events.AddHandler(EventShowPlusMinus, value);
            }
            remove
            {
                Events.RemoveHandler(EventShowPlusMinus, value);
            }
        }

        protected virtual void OnShowPlusMinusChanged(EventArgs e)
        {
            FireEvent(EventShowPlusMinus, e);
        }

        private GridLineStyle _lineStyle = GridLineStyle.None;

        [Category("Appearance"),
         Description("The style of lines linking parent and child nodes."),
         DefaultValue(GridLineStyle.None),
         Localizable(true)]
        public GridLineStyle LineStyle
        {
            get
            {
                return _lineStyle;
            }
            set
            {
                if (value != _lineStyle)
                {
                    _lineStyle = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                    OnLineStyleChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"),
         Description("Occurs when the LineStyle property is changed on the control.")]
        public event EventHandler LineStyleChanged
        {
            add
            {
                Events.AddHandler(EventLineStyle, value);
            }
            remove
            {
                Events.RemoveHandler(EventLineStyle, value);
            }
        }

        protected virtual void OnLineStyleChanged(EventArgs e)
        {
            FireEvent(EventLineStyle, e);
        }

        private bool _useBoldFontForParent = true;

        [Category("Appearance"),
         Description("Indicates whether parent nodes are displayed using a bold font."),
         DefaultValue(true),
         BrowsableAttribute(true)]
        public bool UseBoldFontForParent
        {
            get
            {
                return _useBoldFontForParent;
            }
            set
            {
                if (value != _useBoldFontForParent)
                {
                    _useBoldFontForParent = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                    OnUseBoldFontForParentChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"),
         Description("Occurs when the UseBoldFontForParent property is changed on the control.")]
        public event EventHandler UseBoldFontForParentChanged
        {
            add
            {
                Events.AddHandler(EventUseBoldFontForParent, value);
            }
            remove
            {
                Events.RemoveHandler(EventUseBoldFontForParent, value);
            }
        }

        protected virtual void OnUseBoldFontForParentChanged(EventArgs e)
        {
            FireEvent(EventUseBoldFontForParent, e);
        }

        /// <summary>
        /// -1 means no index; the getters resolve stored indices against the current ImageList.
        /// </summary>
        private int _leafImageIndex = -1;
        private int _expandedImageIndex = -1;
        private int _collapsedImageIndex = -1;

        [Category("Appearance"),
         Description("The image displayed next to a tree node when it is in the collapsed state."),
         TypeConverter(typeof(ImageIndexConverter)),
         Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public int CollapsedImageIndex
        {
            get
            {
                if (ImageList == null)
                {
                    return -1;
                }
                // A stored index beyond the list is clamped to the last image rather than cleared,
                // so it comes back if the list grows; an empty list gives -1.
                if (_collapsedImageIndex >= ImageList.Images.Count)
                {
                    return ImageList.Images.Count - 1;
                }
                return _collapsedImageIndex;
            }
            set
            {
                // Any negative value is stored as -1, so -5 and -1 both mean no image.
                if (value < 0)
                {
                    value = -1;
                }
                if (_collapsedImageIndex != value)
                {
                    _collapsedImageIndex = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }

        /// <summary>
        /// The designer persists the index only when one is set, found by the ShouldSerialize
        /// naming convention.
        /// </summary>
        private bool ShouldSerializeCollapsedImageIndex()
        {
            return _collapsedImageIndex != -1;
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CollapsedImage
        {
            get
            {
                // An assigned image wins; otherwise the clamped index selects from the ImageList,
                // and with neither the result is null.
                if (_collapsedImage == null && ImageList != null && CollapsedImageIndex >= 0)
                {
                    return ImageList.Images[CollapsedImageIndex];
                }
                return _collapsedImage;
            }
            set
            {
                if (_collapsedImage != value)
                {
                    _collapsedImage = value;
                    // Assigning a non-null image resets the index to -1, so clearing the image
                    // back to null afterwards leaves no image rather than restoring the earlier
                    // index.
                    if (_collapsedImage != null)
                    {
                        CollapsedImageIndex = -1;
                    }
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }

        [Category("Appearance"),
         Description("The image displayed next to a tree node when it is in the expanded state."),
         TypeConverter(typeof(ImageIndexConverter)),
         Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public int ExpandedImageIndex
        {
            get
            {
                if (ImageList == null)
                {
                    return -1;
                }
                // Same clamping as CollapsedImageIndex.
                if (_expandedImageIndex >= ImageList.Images.Count)
                {
                    return ImageList.Images.Count - 1;
                }
                return _expandedImageIndex;
            }
            set
            {
                if (value < 0)
                {
                    value = -1;
                }
                if (_expandedImageIndex != value)
                {
                    _expandedImageIndex = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }

        private bool ShouldSerializeExpandedImageIndex()
        {
            return _expandedImageIndex != -1;
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ExpandedImage
        {
            get
            {
                if (_expandedImage == null && ImageList != null && ExpandedImageIndex >= 0)
                {
                    return ImageList.Images[ExpandedImageIndex];
                }
                return _expandedImage;
            }
            set
            {
                if (_expandedImage != value)
                {
                    _expandedImage = value;
                    if (_expandedImage != null)
                    {
                        ExpandedImageIndex = -1;
                    }
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }

        [Category("Appearance"),
         Description("The image displayed next to a tree node when it has no children."),
         TypeConverter(typeof(ImageIndexConverter)),
         Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public int LeafImageIndex
        {
            get
            {
                if (ImageList == null)
                {
                    return -1;
                }
                if (_leafImageIndex >= ImageList.Images.Count)
                {
                    return ImageList.Images.Count - 1;
                }
                return _leafImageIndex;
            }
            set
            {
                if (value < 0)
                {
                    value = -1;
                }
                if (_leafImageIndex != value)
                {
                    _leafImageIndex = value;
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }

        private bool ShouldSerializeLeafImageIndex()
        {
            return _leafImageIndex != -1;
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image LeafImage
        {
            get
            {
                if (_leafImage == null && ImageList != null && LeafImageIndex >= 0)
                {
                    return ImageList.Images[LeafImageIndex];
                }
                return _leafImage;
            }
            set
            {
                if (_leafImage != value)
                {
                    _leafImage = value;
                    if (_leafImage != null)
                    {
                        LeafImageIndex = -1;
                    }
                    if (Table != null)
                    {
                        Table.ColumnChanged(this, false);
                    }
                }
            }
        }
        

        /// <summary>
        /// Tests whether p falls on the expand button of a non-leaf row, using Paint's position
        /// formula with the table font. Example: with font height 13 the top is bounds.Y + 2 + 6 -
        /// 4 = bounds.Y + 4. At depth 2 with Indent 20 the left edge is bounds.X + 40 + 4, so x
        /// from 44 up to 52 hits.
        /// </summary>
        protected internal virtual bool HitTestExpandButton(Point p, int rowIndex, Rectangle bounds, bool isRightToLeft)
        {            
            if (!ShowPlusMinus)
            {
                return false;
            }
            
            object obj = Table.GetValueAt(rowIndex);
            if (obj == null)
            {
                return false;
            }
            
            bool shouldDrawButton = !Table.IsLeaf(obj);
            if (!shouldDrawButton)
            {
                return false;
            }

            Font font = GetFont(shouldDrawButton && UseBoldFontForParent);
            int indentoffset = GetIndentOffset(rowIndex);

            int y = bounds.Y + _spacing + GetFontHeight(font) / 2 - _expandButtonSize / 2;
          
            int x = 
                isRightToLeft ? 
                bounds.Right - indentoffset - _leftmargin - _expandButtonSize : 
                bounds.X + indentoffset + _leftmargin;

            return p.X >= x && p.X < x + _expandButtonSize &&  p.Y >= y && p.Y < y + _expandButtonSize;
        }

        /// <summary>
        /// Expanding and collapsing are left to the table.
        /// </summary>
        protected internal virtual void OnExpandButtonClicked(int row)
        {
            Table.ToggleExpandRow(row);
        }

        protected internal override int GetPreferredHeight(Graphics g, int row)
        {
            object obj = Table.GetValueAt(row);
            bool shouldDrawButton = !TreeModelView.IsLeaf(obj);

            int width = Width;
            
            Image img = GetImage(row);
            if (img != null)
            {
                width -= img.Width + _spacing;
            }

            // 14 pixels are reserved whenever the button or the lines are shown.
            int plusMinusOffset = ((ShowPlusMinus || LineStyle != GridLineStyle.None)) ? 14 : 0;
            int indentoffset = GetIndentOffset(row);
            // The text is measured against the width that remains, so wrapped text gives the
            // needed height. Example: width 200, a 16-pixel image and depth 1 at Indent 20 leave
            // 200-18-20-4-14 = 142 pixels.
            width -= indentoffset + _leftmargin + plusMinusOffset;

            Size sz = Size.Ceiling(g.MeasureString(GetTextValue(row), GetFont(shouldDrawButton && UseBoldFontForParent), width, StringFormat));
            // _spacing2 pads the measured text height.
            sz.Height = sz.Height + _spacing2;
            return sz.Height;
        }

        protected internal override int GetPreferredWidth(Graphics g, int row)
        {
            object obj = Table.GetValueAt(row);
            bool shouldDrawButton = !TreeModelView.IsLeaf(obj);

            // Measured with unbounded width, so this is the single-line width; _leftmargin is
            // added once more at the end as a trailing gap.
            SizeF sz = g.MeasureString(GetTextValue(row), GetFont(shouldDrawButton && UseBoldFontForParent), int.MaxValue, StringFormat);

            Image img = GetImage(row);
            if (img != null)
            {
                sz.Width += img.Width + _spacing;
            }
            int plusMinusOffset = ((ShowPlusMinus || LineStyle != GridLineStyle.None)) ? 14 : 0;
            int indentoffset = GetIndentOffset(row);
            sz.Width += indentoffset + _leftmargin + plusMinusOffset;
            return (int) Math.Ceiling(sz.Width) + _leftmargin;
        }

        protected internal override string GetTextValue(int rowIndex)
        {
            object obj = Table.GetValueAt(rowIndex);
            // Nodes found in the TreeModel show the column's mapped value; any other row object
            // shows its ToString text.
            bool notabletree = !TreeModel.Contains(obj);                        

            if (!notabletree)
            {
                return base.GetTextValue(rowIndex);
            }
            return obj.ToString();            
        }

        protected virtual int GetIndentOffset(int rowIndex)
        {            
            object obj = Table.GetValueAt(rowIndex);
            if (obj == null)
            {
                return 0;
            }            
            
            // The offset is depth times Indent; depth 3 with Indent 20 gives 60 pixels.
            int depth = TreeModelUtil.GetDepth(TreeModelView, obj);
            return depth * _indent;
        }

        protected internal override void Paint(
            Graphics g, Rectangle bounds, int rowNum,
            Brush background, Brush foreground, Font font, bool isRightToLeft)
        {            
            if (background != null)
            {
                g.FillRectangle(background, bounds);
            }

            // Without a font, only the background is filled.
            if (font == null)
            {
                return;
            }

            object obj = Table.GetValueAt(rowNum);
            if (obj == null)
            {
                return;
            }
            
            bool shouldDrawButton = !Table.IsLeaf(obj);            
            // Swaps the caller's font for the cached regular or bold copy, so GetFontHeight can
            // return cached heights.
            font = GetFont(font, shouldDrawButton && UseBoldFontForParent);            
            int indentoffset = GetIndentOffset(rowNum);

            // Centres the 9-pixel button on the first text line; with font height 13, y = bounds.Y
            // + 2 + 6 - 4 = bounds.Y + 4.
            int y = bounds.Y + _spacing + GetFontHeight(font) / 2 - _expandButtonSize / 2;
            
            // x is where the button starts in left-to-right and where it ends in right-to-left.
            int x = isRightToLeft ? bounds.Right - indentoffset - _leftmargin : bounds.X + indentoffset + _leftmargin;

            Region clip = g.Clip;
            g.IntersectClip(bounds);
            try
            {
                Pen grid = Table.CreateGridPen(LineStyle);
                int plusMinusOffset = ((ShowPlusMinus || grid != null)) ? 14 : 0;

                // localoffset is the distance from the cell's leading edge to where the image and
                // text begin. Example left-to-right, depth 1, Indent 20: x = bounds.X + 24, so
                // localoffset = 24 + 14 = 38.
                int localoffset = isRightToLeft ? (bounds.Right - (x - plusMinusOffset)) : x + plusMinusOffset - bounds.X;

                if (grid != null)
                {
                    try
                    {
                        object parent = Table.GetParent(obj);
                        // isfirst holds only for the first child returned for a null parent, whose
                        // vertical line starts at the button instead of the cell top. islast ends
                        // the line at the button for the last child of its parent, forming an L.
                        bool isfirst = TreeModelUtil.GetFirstChild(TreeModelView, null) == obj;
                        bool islast = TreeModelUtil.GetLastChild(TreeModelView, parent) == obj;
                        int dashLen = DrawUtil.GetDashLength(grid);
                        int baseY = y + 4; //calage sur les [+]
                        // parentx is the x of this node's vertical line, _leftmargin further in
                        // than x, inside the button slot.
                        int parentx = x + (isRightToLeft ? -_leftmargin : _leftmargin);
                        int basey = bounds.Top;
                        // With a dashed pen, the line start moves back so that it falls on a
                        // multiple of the dash length in scrolled coordinates, and baseY+vo is
                        // made even, keeping dashes aligned across rows. Example: top 25, offset
                        // 10, dash 4 gives 35 % 4 = 3, so basey becomes 22.
                        if (dashLen != 0)
                        {
                            int vo = Table.VerticalOffset;
                            basey -= (basey + vo) % dashLen;
                            if ((baseY + vo) % 2 != 0)
                                baseY--;
                        }
                        //vertical line
                        g.DrawLine(grid, parentx, isfirst ? baseY : basey, parentx, islast ? baseY : bounds.Bottom);
                        //horizontal line
                        g.DrawLine(grid, parentx, baseY, isRightToLeft ? bounds.Right - localoffset : bounds.X + localoffset, baseY);

                        // Steps one Indent outward per ancestor and continues that ancestor's
                        // vertical line through this row when the ancestor is not the last child
                        // of its own parent.
                        while (parent != null) //draw all vertical lines
                        {
                            parentx -= isRightToLeft ? -_indent : _indent;
                            object gran = Table.GetParent(parent);
                            if (TreeModelUtil.GetLastChild(TreeModelView, gran) != parent)
                                g.DrawLine(grid, parentx, basey, parentx, bounds.Bottom);
                            parent = gran;
                        }
                    }
                    finally
                    {
                        // CreateGridPen makes a new pen on every paint, so it is disposed here.
                        grid.Dispose();
                    }
                }

                if (shouldDrawButton && ShowPlusMinus)
                {
                    int X = x;
                    if (isRightToLeft)
                    {
                        X -= _expandButtonSize;
                    }
                    // A pen is made from the foreground brush only for the button and is disposed
                    // right after.
                    Pen fg = foreground != null ? new Pen(foreground) : null;
                    try
                    {
                        PaintButton(g, background, fg, X, y, _expandButtonSize, _expandButtonSize, Table.IsRowExpanded(obj));
                    }
                    finally
                    {
                        if (fg != null)
                        {
                            fg.Dispose();
                        }
                    }
                }
                
                Image img = GetImage(rowNum);
                if (img != null)
                {                    
                    if (!isRightToLeft)
                    {
                        // The image is centred on the first text line using font.Height.
                        g.DrawImage(img, bounds.X + localoffset, bounds.Y + _spacing + font.Height / 2 - img.Height / 2);
                    }
                    else
                    {
                        g.DrawImage(img, bounds.Right - localoffset - img.Width, bounds.Y + _spacing + font.Height / 2 - img.Height / 2);
                    }
                    localoffset += img.Width + _spacing;
                }

                Rectangle textrect = bounds;

                // Text is drawn only when room remains past the offset. In right-to-left the
                // offset sits at the right, so only the width shrinks.
                if (foreground != null && textrect.Width > localoffset)
                {
                    if (!isRightToLeft)
                    {
                        textrect.X += localoffset;
                    }
                    textrect.Width -= localoffset;

                    // The column's StringFormat is cloned so that flags added for one cell don't
                    // change the shared format.
                    using(StringFormat sf = (StringFormat) StringFormat.Clone())
                    {
                        // LineLimit, which drops a partly visible last line, applies only when
                        // wrapping is on and the row is at least the default height.
                        if (WordWrapping && textrect.Height >= Table.DefaultRowHeight)
                        {
                            sf.FormatFlags |= StringFormatFlags.LineLimit;
                        }
                        if (isRightToLeft)
                        {
                            sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                        }

                        string s = GetTextValue(rowNum);
                        textrect.Y += _spacing;
                        g.DrawString(s, font, foreground, textrect, sf);
                    }
                }
            }
            finally
            {
                g.Clip = clip;
            }
        }

        protected virtual void PaintButton(Graphics g, Brush background, Pen foreground, int x, int y, int w, int h, bool expanded)
        {
            // Uses the visual-style theme when one opens. Otherwise it draws a box with a minus
            // stroke, and a vertical stroke turns that into a plus for collapsed nodes.
            IntPtr hTheme = DrawUtil.OpenThemeData("Treeview");
           
            if (hTheme != IntPtr.Zero)
            {
                DrawUtil.DrawThemeBackground(g, hTheme, 2, expanded ? 2 : 1, x, y, w, h);
                // The theme handle is closed after each drawing.
                DrawUtil.CloseThemeData(hTheme);
            }
            else
            {
                //draw with background color
                if (background != null)
                {
                    g.FillRectangle(background, x, y, w - 1, h - 1);
                }

                if (foreground != null)
                {
                    g.DrawRectangle(foreground, x, y, w - 1, h - 1);
                    // Example with x = 0, y = 0 and size 9: the box spans 0 to 8, and the
                    // horizontal stroke runs from 2 to 6 at height 4.
                    int halfw = x + w / 2;
                    int halfh = y + h / 2;
                    g.DrawLine(foreground, x + _spacing, halfh, x + w - 3, halfh);

                    //collapsed
                    if (!expanded)
                    {
                        g.DrawLine(foreground, halfw, y + _spacing, halfw, y + h - 3);
                    }
                }
            }
        }

        protected virtual Image GetImage(int row)
        {
            // With no image configured, no image is drawn and no image space is reserved.
            if (ExpandedImage == null &&
                CollapsedImage == null &&
                LeafImage == null)
            {
                return null;
            }
            TreeTable tt = Table;
                
            object obj = tt.GetValueAt(row);
            if (TreeModelView.IsLeaf(obj))
            {
                return LeafImage;
            }
                
            int nbkids = TreeModelView.GetChildCount(obj);                
            // A non-leaf node with no children, or one not expanded, gets CollapsedImage.
            if (nbkids == 0 || !tt.IsRowExpanded(obj))
            {
                return CollapsedImage;
            }
            
            return ExpandedImage;            
        }

        private Font GetFont(bool bold)
        {
            return GetFont(Table.Font, bold);
        }

        private Font GetFont(Font font, bool bold)
        {
            // A new bold copy is made only when the incoming font differs by Equals from the
            // cached one. The old bold copy is disposed; the incoming font is only referenced,
            // never disposed.
            if (_lastFont == null ||
                _boldFont == null ||
                !_lastFont.Equals(font))
            {
                if (_boldFont != null)
                {
                    _boldFont.Dispose();
                }

                _boldFont = new Font(font, font.Style | FontStyle.Bold);
                _boldFontHeight = _boldFont.Height;
                _lastFont = font;
                _lastFontHeight = _lastFont.Height;
            }
            return bold ? _boldFont : _lastFont;
        }

        private int GetFontHeight(Font font)
        {
            // The cached fonts are matched by reference to return their stored heights; any other
            // font reads Font.Height.
            if (font == _boldFont)
            {
                return _boldFontHeight;
            }
            if (font == _lastFont)
            {
                return _lastFontHeight;
            }
            return font.Height;
        }
    }
}
