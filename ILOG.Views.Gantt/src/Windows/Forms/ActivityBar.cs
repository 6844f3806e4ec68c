/*
 * ActivityBar describes how one bar of a Gantt row is filled and outlined: a main and second
 * color, a hatch style, a fill style, a border color, and top and bottom margins given as
 * fractions of the row height. Each setter that actually changes a value calls
 * OnActivityBarChanged, which notifies the owning ActivityBarStyle (set internally through Style)
 * and then the ActivityBarChanged subscribers. Paint trims the bar to the clip region, shrinks it
 * vertically through GetBounds, picks a brush from FillStyle and the two colors, fills, and then
 * strokes the border. A solid brush and a border pen are cached lazily by Paint, dropped when
 * their color changes, released by Dispose, and cleared by Clone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/*' />
    /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/constructor[@type="def"]/*' />
    public class ActivityBar : IDisposable, ICloneable
    {
#region Constructor

        /// <summary>
        /// Create an instance of ActivityBar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/constructor[@type="def"]/*' />
        public ActivityBar()
        {
        }
#endregion

#region Public Properties

        /// <summary>
        /// The border color of the activity bar.
        /// </summary>
        [DefaultValue(typeof(Color),"Black"), Localizable(true)]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                // The cached pen was built with the old color, so it is disposed and nulled here;
                // Paint builds a new one with the new color on its next call.
                if ( _borderColor != value )
                {
                    _borderColor = value;
                    if (_borderPen != null)
                    {
                        _borderPen.Dispose();
                    }
                    _borderPen = null;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The color of the activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/property[@name="Color"]/*' />
        [Localizable(true),DefaultValue(typeof(Color),"LightSkyBlue")]
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                if ( value != _color )
                {
                    _color = value;
                    // Same pattern as BorderColor: the cached solid brush is discarded so Paint
                    // recreates it with the new color.
                    if (_colorBrush != null)
                    {
                        _colorBrush.Dispose();
                    }
                    _colorBrush = null;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the second color of activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="SecondColor"]/doc/*' />
        [Localizable(true)]
        public Color SecondColor
        {
            get
            {
                // Empty means no second color was set; returning Color then makes Color ==
                // SecondColor, which Paint treats as a plain solid fill.
                if (_secondColor == Color.Empty)
                {
                    return Color;
                }
                return _secondColor;
            }
            set
            {
                if (value != _secondColor)
                {
                    _secondColor = value;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer serialization hook: the second color is persisted only when it was set
        /// explicitly, because the getter never exposes the stored Empty value.
        /// </summary>
        private bool ShouldSerializeSecondColor()
        {
            return (_secondColor != Color.Empty);
        }
        private void ResetSecondColor()
        {
            SecondColor = Color.Empty;
        }

        /// <summary>
        /// Gets the back color of activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="HatchBackColor"]/doc/*' />
        [Browsable(false)]
        public Color HatchBackColor
        {
            get
            {
                // Unlike SecondColor, an unset second color gives a transparent hatch background
                // rather than Color, since a hatch drawn with equal fore and back colors would
                // look solid.
                if (_secondColor == Color.Empty)
                {
                    return Color.Transparent;
                }
                return _secondColor;
            }
        }
        
        /// <summary>
        /// Gets or sets the hatch style of activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="HatchStyle"]/doc/*' />
        [Localizable(true)]
        [DefaultValue(HatchStyle.Percent50)]
        public HatchStyle HatchStyle
        {
            get
            {
                return _hatchstyle;
            }
            set
            {
                if (value != _hatchstyle)
                {
                    _hatchstyle = value;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fill style of activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="FillStyle"]/doc/*' />
        [DefaultValue(ActivityBarFillStyle.HorizontalGradient)]
        [Localizable(true)]
        public ActivityBarFillStyle FillStyle
        {
            get
            {
                return _fillStyle;
            }
            set
            {
                if (value != _fillStyle)
                {
                    _fillStyle = value;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// The bottom margin of the activity bar object.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="BottomMargin"]/doc/*' />
        [Localizable(true)]
        [DefaultValue(0.0f)]
        public float BottomMargin
        {
            get
            {
                return _bottomOffset;
            }
            set
            {
                // Margins are fractions of the bar height in [0, 1]; a top and bottom pair summing
                // to 1 or more is accepted here, but GetBounds then returns an empty rectangle and
                // nothing is painted.
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException("value","BottomMargin must be between 0 and 1");
                }
                if (value != _bottomOffset)
                {
                    _bottomOffset = value;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// The top margin of the activity bar object.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="TopMargin"]/doc/*' />
        [DefaultValue(0.0f)]
        [Localizable(true)]
        public float TopMargin
        {
            get
            {
                return _topOffset;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException("value","TopMargin must be between 0 and 1");
                }
                if (_topOffset != value)
                {
                    _topOffset = value;
                    OnActivityBarChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Assigned by the owning style; no change notification is raised, and a null style just
        /// means only ActivityBarChanged subscribers are told of changes.
        /// </summary>
        internal ActivityBarStyle Style {
            get {
                return _style;
            }
            set {
                _style = value;
            }
        }
#endregion

#region Events

        /// <summary>
        /// Event occuring when the activity bar is changed.
        /// </summary>
        public event EventHandler ActivityBarChanged;

        /// <summary>
        /// Method used to spread the ActivityBarChanged event.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="OnActivityBarChanged"]/doc/*' />
        protected virtual void OnActivityBarChanged(EventArgs e)
        {
            // The owning style is notified before the bar's own subscribers.
            if (_style != null)
            {
                _style.OnStyleChanged(e);
            }
            if(ActivityBarChanged != null)
            {
                ActivityBarChanged(this,e);
            }
        }
        #endregion

#region Public Methods

        /// <summary>
        /// Disposes the resources this ActivityBar holds.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="Dispose-0"]/doc/*' />
        public void Dispose()
        {
            // The finalizer is suppressed because the managed pen and brush have already been
            // released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Disposes the resources this ActivityBar holds.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="Dispose-1"]/doc/*' />
        /// <param name="disposing">true if Dispose was called.</param>
        protected virtual void Dispose (bool disposing)
        {
            // When called from the finalizer (disposing false) the pen and brush are not touched,
            // since they may already have been finalized themselves.
            if (disposing)
            {
                if (_borderPen != null)
                {
                    _borderPen.Dispose();
                }
                if (_colorBrush != null)
                {
                    _colorBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Finalize this ActivityBar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="Finalize"]/doc/*' />
        ~ActivityBar()
        {
            Dispose(false);
        }

#endregion // Public Methods

#region Internal Methods

        /// <summary>
        /// Interpolates each ARGB channel linearly between the two colors for a position between
        /// fromX and toX. Example: fromX 0, toX 100, pos 25, red going 0 to 200 gives 0 + (200 /
        /// 100) * 25 = 50. The end positions return the end colors exactly, and pos == fromX is
        /// tested first, so a zero width returns fromColor.
        /// </summary>
        private Color GetGradientColor(Color fromColor, Color toColor,int fromX, int toX, int pos)
        {
            int width = toX - fromX;
            pos -= fromX;
            if (pos == 0) 
            {
                return fromColor;
            }
            else if (pos == width)
            {
                return toColor;
            }
            else
            {
                int a = (int)(fromColor.A + ((toColor.A - fromColor.A) / (float)width) * pos);
                int r = (int)(fromColor.R + ((toColor.R - fromColor.R) / (float)width) * pos);
                int g = (int)(fromColor.G + ((toColor.G - fromColor.G) / (float)width) * pos);
                int b = (int)(fromColor.B + ((toColor.B - fromColor.B) / (float)width) * pos);
                return Color.FromArgb(a, r, g, b);      
            }
        }

        /// <summary>
        /// Paints this activity bar.
        /// </summary>
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="Paint"]/doc/*' />
        public virtual void Paint (Graphics g, object obj, RectangleF barBounds)
        {
            // Minimize the drawing area:
            RectangleF cropping = g.ClipBounds;
            // The bar is trimmed to the clip rectangle plus one bar height on each side. Example:
            // bar X 0, width 1000, height 20 and clip X 300, width 100 give a start of 280, then
            // 1000 - 20 > 400, so the width becomes 400 + 20 - 280 = 140, covering 280 to 420.
            RectangleF bounds = barBounds;
            float startBounds = Math.Max(cropping.X - bounds.Height,bounds.X);
            bounds.Width -= startBounds - bounds.X;
            bounds.X = startBounds;
            if (bounds.Right - bounds.Height > cropping.Right )
            {
                bounds.Width = cropping.Right + bounds.Height - bounds.X;
            }
            // The bar lies entirely outside the trimmed clip area or has no height, so there is
            // nothing to draw.
            if (bounds.Width <= 0 || bounds.Height == 0)
            {
                return;
            }
            // The margins are applied, and the result is turned into an integer rectangle for
            // filling and stroking.
            Rectangle rbounds =
                DrawUtil.CropRectangle(GetBounds(g, obj, bounds));
            // If conversion pushed the bottom past the bar's original bottom edge, one pixel is
            // dropped so the drawing stays inside the bar.
            if (rbounds.Y + rbounds.Height > barBounds.Y + barBounds.Height)
            {
                rbounds.Height--;
            }
            if (rbounds.Width == 0 || rbounds.Height == 0)
            {
                return;
            }

            // Fill:
            Brush b;
            // Brushes created for this call are disposed in the finally block; the cached solid
            // brush is owned by the instance and must survive, so the flag is cleared for it.
            bool dispose = true;
            Point renderingOrigin = Point.Empty;
            if (_fillStyle == ActivityBarFillStyle.Hatch)
            {
                // The hatch pattern is anchored at the untrimmed bar's top-left corner so it stays
                // aligned however the clip region trims the bar; the previous origin is saved and
                // restored in finally.
                renderingOrigin = g.RenderingOrigin;
                g.RenderingOrigin = Point.Ceiling(new PointF(barBounds.X,barBounds.Y));
                b = new HatchBrush(HatchStyle,Color,HatchBackColor);
            }
            else if (Color == SecondColor)
            {
                if (_colorBrush == null)
                {
                    // The solid brush is created once and reused across paints until Color changes
                    // or the bar is disposed.
                    _colorBrush = new SolidBrush(this.Color);
                }
                b = _colorBrush;
                dispose = false;
            }
            else if (_fillStyle == ActivityBarFillStyle.HorizontalGradient)
            {
                // The gradient brush spans only the trimmed area, so its end colors are
                // interpolated at the trimmed edges relative to the full bar. The visible part
                // then matches a gradient over the whole bar. Example: bar 0 to 100 going blue to
                // white, trimmed to 50..60, starts at the midpoint color.
                Rectangle orectangle = Rectangle.Ceiling(barBounds);
                Color fromColor = GetGradientColor(Color, SecondColor, orectangle.X, orectangle.Right, rbounds.X);
                Color toColor = GetGradientColor(Color, SecondColor, orectangle.X, orectangle.Right, rbounds.Right);
                b = new LinearGradientBrush(bounds, fromColor, toColor,
                                            LinearGradientMode.Horizontal);
            }
            else if(_fillStyle == ActivityBarFillStyle.VerticalGradient)
            {
                b = new LinearGradientBrush(bounds, Color, SecondColor,
                                            LinearGradientMode.Vertical);
            }
            else 
            {
                // Any other fill style: the brush covers the top half of the height, truncated (21
                // gives 10), and is tiled beyond it with the TileFlipX wrap mode.
                bounds.Height = (int)(bounds.Height / 2);
                LinearGradientBrush b2 = new LinearGradientBrush(bounds, Color, SecondColor,
                                            LinearGradientMode.Vertical);
                b2.WrapMode = WrapMode.TileFlipX;
                b = b2;
            }
            try
            {
                // Fill the bound rectangle:
                g.FillRectangle(b, rbounds);

                // The outline is drawn with Width - 1 and Height - 1 so it stays on the filled
                // pixels; a one-pixel-wide bar is widened to 2 so the outline gets width 1 rather
                // than 0.
                if (rbounds.Width == 1)
                    rbounds.Width = 2;

                // Stroke:
                if (_borderPen == null)
                {
                    // The pen is cached like the solid brush and rebuilt only after BorderColor
                    // changes.
                    _borderPen = new Pen(BorderColor);
                }
                g.DrawRectangle(_borderPen,
                                rbounds.X,
                                rbounds.Y,
                                rbounds.Width - 1,
                                rbounds.Height - 1);
            }
            catch(Exception)
            {
            }
            finally
            {
                // Restore graphics context:
                if (_fillStyle == ActivityBarFillStyle.Hatch)
                {
                    // Restores the origin saved before the hatch brush was created, so later
                    // drawing on the same Graphics is unaffected.
                    g.RenderingOrigin = renderingOrigin;
                }
                if (dispose)
                {
                    b.Dispose();
                }
            }
        }

        /// <exclude/>
        [Obsolete("Use the GetBounds methods that takes an object instead.")]
        public RectangleF GetBounds(Graphics g, RectangleF bounds)
        {
            // Forwards to the object-taking overload with a null object.
            return GetBounds(g,null, bounds);
        }

        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/member[@name="GetBounds-2"]/doc/*' />
        public virtual RectangleF GetBounds(Graphics g, object obj, RectangleF bounds)
        {
            // Example: height 40, top 0.25, bottom 0.25 moves Y down by 10 and leaves a height of
            // 20. A margin sum of 1 or more yields an empty rectangle.
            if (_topOffset + _bottomOffset >= 1.0f)
            {
                return RectangleF.Empty;
            }
            float height = bounds.Height;
            float offset = height * _topOffset;
            float offBot = height * (_bottomOffset + _topOffset);
            // compute the available vertical space : height - offBot.
            bounds.Y += offset;
            // Also covers a zero or negative incoming height, for which no vertical space remains.
            if (height - offBot > 0.0f)
            {
                bounds.Height = height - offBot;
                return bounds;
            }
            else
            {
                return RectangleF.Empty;
            }
        }

        // implements ICloneable
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBar"]/method[@name="Clone"]/doc/*' />
        public object Clone()
        {
            // The memberwise copy shares colors, margins and also the ActivityBarChanged
            // subscribers. The clone is detached from the owning style, and its pen and brush are
            // nulled, so neither instance disposes GDI objects the other still uses.
            ActivityBar result = (ActivityBar)MemberwiseClone();
            result._style = null;
            result._borderPen = null;
            result._colorBrush = null;
            return result;
        }
        #endregion // Internal Methods

        #region Fields
        
        /// <summary>
        /// Owning style notified on every change; null when the bar is standalone or cloned.
        /// </summary>
        private ActivityBarStyle _style;
        private Color _color = Color.LightSkyBlue;
        /// <summary>
        /// Empty marks an unset second color; see SecondColor and HatchBackColor for the two
        /// different fallbacks.
        /// </summary>
        private Color _secondColor = Color.Empty;
        private Color _borderColor = Color.Black;
        /// <summary>
        /// Lazily created in Paint; invalidated by BorderColor and released by Dispose.
        /// </summary>
        private Pen _borderPen;
        private Brush _colorBrush;
        /// <summary>
        /// Both offsets are fractions of the bar height, kept in [0, 1] by their setters.
        /// </summary>
        private float _bottomOffset = 0.0f;
        private float _topOffset = 0.0f;
        private HatchStyle _hatchstyle = HatchStyle.Percent50;
        private ActivityBarFillStyle _fillStyle = ActivityBarFillStyle.HorizontalGradient;

        #endregion // Fields
    }
}
