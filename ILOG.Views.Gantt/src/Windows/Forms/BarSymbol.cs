/*
 * Describes one marker symbol drawn on an activity bar: its shape, fill colour and border colour,
 * plus the geometry and painting for every supported shape. Setting any property raises a change
 * on the owning ActivityBarStyle held in _style. GetBounds and Paint both shrink the target
 * rectangle to odd dimensions and ask GetPath for a figure built around the origin. GetBounds
 * shifts the figure's bounds to the rectangle's centre, and Paint moves the Graphics origin there.
 * Clone detaches the copy from the owning style.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// Represents the symbol of a bar in an element of type <see cref="ActivityBar"/>.
    /// <para>The <see cref="ActivityBar"/> element can contain several symbols, from left to right.</para>
    /// </summary>
    /// <include file="../../../Gantt/Windows/Forms/doc/Gantt.Windows.Forms.BarSymbol.xml" path='doc/type/*'/>
    ///
    /// <seealso cref="ActivityBar"/>
    /// <seealso cref="ActivityBarStyle"/>
    /// <seealso cref="BarSymbolShape"/>
    public class BarSymbol : ICloneable
    {
        /// <summary>
        /// Defaults to None, which makes Paint draw nothing and GetBounds return a zero-width
        /// rectangle.
        /// </summary>
        private BarSymbolShape _type = BarSymbolShape.None;
        private Color _color = Color.Black;
        private Color _borderColor = Color.Black;

        /// <summary>
        /// Back-reference to the style that owns this symbol, used only to report changes. It stays
        /// null until assigned through Style, and while it is null, property changes notify nobody.
        /// </summary>
        private ActivityBarStyle _style = null;
        internal ActivityBarStyle Style
        {
            get
            {
                return _style;
            }
            // Assigning the owner does not itself raise a change notification.
            set
            {
                _style = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape of this symbol.
        /// </summary>
        /// <include file="../../../Gantt/Windows/Forms/doc/Gantt.Windows.Forms.BarSymbol.xml" path='doc/doc[@for="Shape"]/*'/>
        [ Localizable( true ), DefaultValue( BarSymbolShape.None ) ]
        public BarSymbolShape Shape
        {
            get
            {
                return _type;
            }
            set
            {
                // Compares before storing, so assigning the current value raises no style change.
                // The same pattern is used by BorderColor and Color.
                if (_type != value)
                {
                    _type = value;
                    BarSymbolChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets the border color of the symbol.
        /// </summary>
        /// <include file="../../../Gantt/Windows/Forms/doc/Gantt.Windows.Forms.BarSymbol.xml" path='doc/doc[@for="BorderColor"]/*'/>
        [ DefaultValue( typeof ( Color ), "Black" ) ]
        [ Localizable( true ) ]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    BarSymbolChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the symbol.
        /// </summary>
        /// <include file="../../../Gantt/Windows/Forms/doc/Gantt.Windows.Forms.BarSymbol.xml" path='doc/doc[@for="Color"]/*'/>
        [ DefaultValue( typeof ( Color ), "Black" ) ]
        [ Localizable( true ) ]
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    BarSymbolChanged();
                }
            }
        }

        /// <summary>
        /// Called when one of this BarSymbol properties is changed.
        /// </summary>
        protected void BarSymbolChanged()
        {
            // A detached symbol, such as a fresh instance or a clone, has no style to notify, so
            // the change is only stored.
            if (_style != null)
            {
                _style.OnStyleChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Compute this BarSymbol's bounding box.
        /// </summary>
        /// <param name="rect">The symbol node bounding rectangle.</param>
        /// <returns>The symbol bounding rectangle.</returns>
        public virtual RectangleF GetBounds(RectangleF rect)
        {
            // With no shape, the result has zero width and sits at the horizontal centre. Its top
            // is the vertical middle of rect and its height is the full rect height.
            if (_type == BarSymbolShape.None)
            {
                return new RectangleF(rect.X + (rect.Width / 2.0f),
                                      rect.Y + (rect.Height / 2.0f),
                                      0,
                                      rect.Height);
            }
            else
            {
                // DrawUtil.CropRectangle turns the float rectangle into an integer Rectangle, so
                // the geometry below matches what Paint receives.
                Rectangle rectUtil = DrawUtil.CropRectangle(rect);
                // Odd dimensions put the centre on a whole pixel. For example, a width of 10
                // becomes 9, and 9 / 2 = 4 leaves four pixels on each side of the centre column.
                // Paint applies the same adjustment, so the bounds and the drawing agree.
                if (rectUtil.Height % 2 == 0)
                {
                    rectUtil.Height--;
                }
                if (rectUtil.Width % 2 == 0)
                {
                    rectUtil.Width--;
                }
                // GetPath builds the figure around (0,0), so its bounds are relative to the centre
                // and must be offset by the centre point below.
                GraphicsPath p = GetPath(_type, rectUtil);
                RectangleF result = p.GetBounds();
                result.Offset(rectUtil.X + (rectUtil.Width / 2), rectUtil.Y + (rectUtil.Height / 2));
                return result;
            }
        }

        /// <summary>
        /// Paint this BarSymbol.
        /// </summary>
        /// <param name="g">The <c>Graphics</c> object to use for painting.</param>
        /// <param name="rect">The symbol node bounding rectangle.</param>
        /// <param name="back">The symbol node background.</param>
        public virtual void Paint(Graphics g, Rectangle rect, Brush back)
        {
            // GetPath returns null for None, so this early return keeps Paint from using a null
            // path.
            if (_type == BarSymbolShape.None)
            {
                return;
            }

            // Same odd-size adjustment as in GetBounds, so the painted symbol fills exactly the
            // bounds reported there.
            if (rect.Height % 2 == 0)
            {
                rect.Height--;
            }
            if (rect.Width % 2 == 0)
            {
                rect.Width--;
            }
            GraphicsPath path = GetPath(_type, rect);

            Point center = new Point(rect.X + (rect.Width / 2), rect.Y + (rect.Height / 2));
            Brush brushColor = new SolidBrush(Color);
            Brush brushBorderColor = new SolidBrush(BorderColor);
            Pen borderColor = new Pen(BorderColor);
            // Saves the caller's transform so the translation below can be undone in the finally
            // block, even if drawing throws.
            Matrix transform = g.Transform;

            try
            {
                // Shapes are built around the origin, so translating to the centre of rect places
                // them without moving any points.
                g.TranslateTransform(center.X, center.Y);

                // For composite shapes (an inner figure plus the same circle added twice), the
                // Alternate rule leaves the ring between circle and inner figure unfilled. A point
                // in that ring lies inside two subpaths, an even count, so it is hollow; a point
                // inside the inner figure lies in three, so it is filled. Switching to Winding for
                // this one fill paints the whole disc in Color. The mode is then restored so the
                // next fill covers only the inner figure. The star path is created with Winding
                // and so skips this step.
                if ((Color != Color.Transparent) && (path.FillMode == FillMode.Alternate))
                {
                    path.FillMode = FillMode.Winding;
                    g.FillPath(brushColor, path);
                    path.FillMode = FillMode.Alternate;
                }

                // For the Filled-circle variants, the inner figure (the only area the Alternate
                // fill covers) is painted in BorderColor over the Color disc. All other shapes
                // fill with Color again, which changes nothing for simple polygons.
                if (_type == BarSymbolShape.FilledCircleDiamond ||
                    _type == BarSymbolShape.FilledCircleDownTriangle ||
                    _type == BarSymbolShape.FilledCircleUpTriangle ||
                    _type == BarSymbolShape.FilledCircleDownArrow ||
                    _type == BarSymbolShape.FilledCircleUpArrow)
                {
                    g.FillPath(brushBorderColor, path);
                }
                else
                {
                    g.FillPath(brushColor, path);
                }

                // The outline is drawn last so it stays visible over both fills, including the
                // inner figure's edges in composite shapes.
                g.DrawPath(borderColor, path);
            }
            finally
            {
                // Restores the transform first. The brushes, pen and path are disposed on every
                // exit.
                g.Transform = transform;
                brushBorderColor.Dispose();
                brushColor.Dispose();
                borderColor.Dispose();
                path.Dispose();
            }
        }

        internal static GraphicsPath GetPath(BarSymbolShape type, Rectangle rect)
        {
            // The smaller side sets the extent, so symbols stay square-proportioned inside any
            // rectangle. Each builder receives half of it as a distance from the centre; for
            // example, a 21×15 rectangle gives 15 / 2 = 7.
            int size = Math.Min(rect.Width, rect.Height);
            switch (type)
            {
            // None and any unrecognised value yield null. Callers guard against None before
            // calling.
            case BarSymbolShape.None:
                return null;
            case BarSymbolShape.UpPentagon:
                return GetUpPentagonShape(size / 2);
            case BarSymbolShape.DownPentagon:
                return GetDownPentagonShape(size / 2);
            case BarSymbolShape.SmallUpPentagon:
                return GetSmallUpPentagonShape(size / 2);
            case BarSymbolShape.SmallDownPentagon:
                return GetSmallDownPentagonShape(size / 2);
            case BarSymbolShape.Diamond:
                return GetDiamondShape(size / 2);
            case BarSymbolShape.Circle:
                return GetCircleShape(size / 2);
            case BarSymbolShape.UpTriangle:
                return GetUpTriangleShape(size / 2);
            case BarSymbolShape.DownTriangle:
                return GetDownTriangleShape(size / 2);
            case BarSymbolShape.RightTriangle:
                return GetRightTriangleShape(size / 2);
            case BarSymbolShape.LeftTriangle:
                return GetLeftTriangleShape(size / 2);
            case BarSymbolShape.SmallSquare:
                return GetSmallSquareShape(size / 2);
            case BarSymbolShape.DownArrow:
                return GetDownArrowShape(size / 2);
            case BarSymbolShape.UpArrow:
                return GetUpArrowShape(size / 2);
            case BarSymbolShape.Square:
                return GetSquareShape(size / 2);
            case BarSymbolShape.VerticalBar:
                return GetVerticalBarShape(size / 2);
            case BarSymbolShape.Star:
                return GetStarShape(size / 2);
            // Each plain and Filled circle variant shares the same geometry; only Paint tells them
            // apart, by the brush used for the inner figure.
            case BarSymbolShape.CircleUpTriangle:
            case BarSymbolShape.FilledCircleUpTriangle:
                return GetCircleUpTriangleShape(size / 2);
            case BarSymbolShape.CircleDownTriangle:
            case BarSymbolShape.FilledCircleDownTriangle:
                return GetCircleDownTriangleShape(size / 2);
            case BarSymbolShape.CircleDiamond:
            case BarSymbolShape.FilledCircleDiamond:
                return GetCircleDiamondShape(size / 2);
            case BarSymbolShape.CircleUpArrow:
            case BarSymbolShape.FilledCircleUpArrow:
                return GetCircleUpArrowShape(size / 2);
            case BarSymbolShape.CircleDownArrow:
            case BarSymbolShape.FilledCircleDownArrow:
                return GetCircleDownArrowShape(size / 2);
            default:
                return null;
            }
        }

        private static GraphicsPath GetDownArrowShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Screen y grows downward, so the tip (0,size) is at the bottom. With size 8, the head
            // spans x ±8 from y 0 to the tip, its back edge is at y -2, and the shaft runs at x ±4
            // from y -2 up to -8.
            Point[] temp =
                new Point[] {new Point(0, size),
                             new Point(size, 0),
                             new Point(size, -size/4),
                             new Point(size/2, -size/4),
                             new Point(size/2, -size),
                             new Point(-size/2, -size),
                             new Point(-size/2, -size/4),
                             new Point(-size, -size/4),
                             new Point(-size, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetCircleDiamondShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // The inner diamond reaches only half the circle's radius, leaving a ring between the
            // two.
            int halfSize = size / 2;
            Point[] temp =
                new Point[] {new Point(0, -halfSize),
                             new Point(halfSize, 0),
                             new Point(0, halfSize),
                             new Point(-halfSize, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            // The circle is added twice so that, under the Alternate rule, the ring lies inside an
            // even number of subpaths and stays hollow while the diamond is filled. Paint relies
            // on this layout.
            path.AddPath(GetCircleShape(size), true);
            path.AddPath(GetCircleShape(size), true);
            return path;
        }

        private static GraphicsPath GetCircleUpTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // The triangle's height is three quarters of the radius, incremented when its half is
            // even. For example, size 7 gives 21 / 4 = 5, whose half 2 is even, so it becomes 6
            // with half-height 3. The base half-width stays size / 2.
            int sizeUpTriangle = 3 * size / 4;
            if (sizeUpTriangle / 2 % 2 == 0)
            {
                sizeUpTriangle++;
            }
            Point[] temp =
                new Point[] {new Point(0, -sizeUpTriangle / 2),
                             new Point(size / 2, sizeUpTriangle / 2),
                             new Point(-size / 2, sizeUpTriangle / 2)};
            path.AddPolygon(temp);
            path.CloseFigure();
            // Circle added twice for the same Alternate-rule reason as in GetCircleDiamondShape.
            path.AddPath(GetCircleShape(size), true);
            path.AddPath(GetCircleShape(size), true);
            return path;
        }

        private static GraphicsPath GetCircleDownTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Same height rule as the up triangle, with the apex at the bottom instead of the top.
            int sizeDownTriangle = 3 * size / 4;
            if (sizeDownTriangle / 2 % 2 == 0)
            {
                sizeDownTriangle++;
            }
            Point[] temp =
                new Point[] {new Point(0, sizeDownTriangle / 2),
                             new Point(size / 2, -sizeDownTriangle / 2),
                             new Point(-size / 2, -sizeDownTriangle / 2)};
            path.AddPolygon(temp);
            path.CloseFigure();
            path.AddPath(GetCircleShape(size), true);
            path.AddPath(GetCircleShape(size), true);
            return path;
        }

        private static GraphicsPath GetStarShape(int size)
        {
            // Winding fill mode fills the central pentagon that the crossing edges enclose; the
            // Alternate rule would leave that centre hollow.
            GraphicsPath path = new GraphicsPath(FillMode.Winding);

            double angle0 = 3 * Math.PI / 10;
            double angle1 = 1 * Math.PI / 10;
            double cos0 = Math.Cos(angle0);
            double sin0 = Math.Sin(angle0);
            double cos1 = -Math.Cos(angle1);
            double sin1 = -Math.Sin(angle1);
            // The five vertices, at 90° spacing-free 72° steps around the circle, are visited in
            // pentagram order: top, bottom right, upper left, upper right, bottom left. With size
            // 10 they are (0,-10), (6,9), (-9,-3), (9,-3) and (-6,9), each coordinate rounded up
            // by Ceiling.
            Point[] temp =
                new Point[] {new Point(0, -size),
                             new Point((int) System.Math.Ceiling(cos0 * size), (int) System.Math.Ceiling(sin0 * size)),
                             new Point((int) System.Math.Ceiling(cos1 * size), (int) System.Math.Ceiling(sin1 * size)),
                             new Point(-(int) System.Math.Ceiling(cos1 * size), (int) System.Math.Ceiling(sin1 * size)),
                             new Point(-(int) System.Math.Ceiling(cos0 * size), (int) System.Math.Ceiling(sin0 * size))};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetCircleUpArrowShape(int size)
        {
            // The arrow is built at half the circle's radius so it sits inside the ring. The
            // circle is then added twice, as in the other composite shapes.
            GraphicsPath path = GetUpArrowShape(size/2);
            path.AddPath(GetCircleShape(size), true);
            path.AddPath(GetCircleShape(size), true);
            return path;
        }

        private static GraphicsPath GetCircleDownArrowShape(int size)
        {
            // Same construction as GetCircleUpArrowShape, with the arrow pointing down.
            GraphicsPath path = GetDownArrowShape(size/2);
            path.AddPath(GetCircleShape(size), true);
            path.AddPath(GetCircleShape(size), true);
            return path;
        }

        private static GraphicsPath GetUpArrowShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Mirror of the down arrow across the x axis, with the tip at the top, (0,-size).
            Point[] temp =
                new Point[] {new Point(0, -size),
                             new Point(size, 0),
                             new Point(size, size/4),
                             new Point(size/2, size/4),
                             new Point(size/2, size),
                             new Point(-size/2, size),
                             new Point(-size/2, size/4),
                             new Point(-size, size/4),
                             new Point(-size, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetVerticalBarShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // A bar half the radius wide and the full 2*size tall, centred on the origin.
            path.AddRectangle(new Rectangle(-size/4, -size, size / 2, 2 * size));
            return path;
        }

        private static GraphicsPath GetSquareShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Fills the whole 2*size square around the centre.
            path.AddRectangle(new Rectangle(-size, -size, 2 * size, 2 * size));
            return path;
        }

        private static GraphicsPath GetSmallSquareShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Half the side of Square: size by size around the centre.
            path.AddRectangle(new Rectangle(-size / 2, -size / 2, size, size));
            return path;
        }

        private static GraphicsPath GetDownTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // The flat edge is at the top (y = -size) and the apex at the bottom, spanning the
            // full 2*size square.
            Point[] temp =
                new Point[] {new Point(size, -size),
                             new Point(0, size),
                             new Point(-size, -size)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetUpTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            Point[] temp =
                new Point[] {new Point(0, -size),
                             new Point(size, size),
                             new Point(-size, size)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetLeftTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Occupies only the left half (x from -size to 0), with the point facing left and the
            // full height.
            Point[] temp =
                new Point[] {new Point(-size, 0),
                             new Point(0, -size),
                             new Point(0, size)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetRightTriangleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Occupies only the right half (x from 0 to size), with the point facing right.
            Point[] temp =
                new Point[] {new Point(size, 0),
                             new Point(0, -size),
                             new Point(0, size)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetDiamondShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            Point[] temp =
                new Point[] {new Point(0, -size),
                             new Point(size, 0),
                             new Point(0, size),
                             new Point(-size, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetSmallDownPentagonShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // Lies entirely in the upper half: the top edge is at -size, and the point touches the
            // centre at (0,0). With size 8, x spans ±4.
            Point[] temp =
                new Point[] {new Point(-size/2, -size),
                             new Point(size/2, -size),
                             new Point(size/2, -size/2),
                             new Point(0, 0),
                             new Point(-size/2,-size/2)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetSmallUpPentagonShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // The size/2 divisions are integer before conversion to PointF, so coordinates are
            // whole numbers. The shape is the mirror of the small down pentagon: its base is on y
            // = 0 and its peak at (0,-size).
            PointF[] temp =
                new PointF[] {new PointF(size/2, 0),
                              new PointF(-size/2, 0),
                              new PointF(-size/2, -size/2),
                              new PointF(0, -size),
                              new PointF(size/2, -size/2)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetDownPentagonShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // A flat top at -size with a point at (0,size) at the bottom.
            Point[] temp =
                new Point[] {new Point(-size, -size),
                             new Point(size, -size),
                             new Point(size, 0),
                             new Point(0, size),
                             new Point(-size, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetUpPentagonShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // A flat base at y = size with a peak at (0,-size).
            PointF[] temp =
                new PointF[] {new PointF(size, size),
                              new PointF(-size, size),
                              new PointF(-size, 0),
                              new PointF(0, -size),
                              new PointF(size, 0)};
            path.AddPolygon(temp);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath GetCircleShape(int size)
        {
            GraphicsPath path = new GraphicsPath();
            // A circle of radius size centred on the origin, matching the circle used by every
            // composite shape.
            path.AddEllipse(-size, -size, 2 * size, 2 * size);
            return path;
        }

        public object Clone()
        {
            // MemberwiseClone copies the shape and both colours. The owner is cleared so that
            // changes to the copy do not raise changes on the original's style until the copy is
            // attached through Style.
            BarSymbol symbol = (BarSymbol)MemberwiseClone();
            symbol._style = null;
            return symbol;
        }
    }
}
