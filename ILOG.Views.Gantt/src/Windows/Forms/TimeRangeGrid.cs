using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Gantt;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Represents a time grid that paints the background of a time range.
	/// </summary>
	public class TimeRangeGrid : TimeGrid
	{
		private ITimeRange _timeRange;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeRangeGrid"/> class.
		/// </summary>
		public TimeRangeGrid() : this(new TimeRange()) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeRangeGrid"/> class.
		/// </summary>
		public TimeRangeGrid(DateTimeInterval interval) : this(new TimeRange(interval)) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeRangeGrid"/> class.
		/// </summary>
		public TimeRangeGrid(ITimeRange timeRange)
		{
			_timeRange = timeRange;
			// A null range is accepted here and never subscribed, but the TimeRange setter rejects
			// null and Paint dereferences the range.
			if (_timeRange != null) _timeRange.TimeRangeChanged += new TimeRangeChangeEventHandler(TimeRangeChanged);
		}

		/// <summary>
		/// Gets or sets the time range.
		/// </summary>
		/// <value>
		/// A time range.
		/// </value>
		[Browsable(false)]
		public ITimeRange TimeRange
		{
			get { return _timeRange; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (value != _timeRange)
				{
					// The old range is unsubscribed before replacement so its changes no longer
					// repaint this grid and it does not keep this grid alive.
					if (_timeRange != null) _timeRange.TimeRangeChanged -= new TimeRangeChangeEventHandler(TimeRangeChanged);
					_timeRange = value;
					if (_timeRange != null) _timeRange.TimeRangeChanged += new TimeRangeChangeEventHandler(TimeRangeChanged);
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Any change to the range, such as its start or end, is forwarded as a grid change so the
		/// area is repainted.
		/// </summary>
		private void TimeRangeChanged(object sender, TimeRangeChangeEventArgs args)
		{
			OnTimeGridChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Gets or sets the start time of the grid time range.
		/// </summary>
		[Description("The start time of the grid time range.")]
		public DateTime StartTime
		{
			// There is no null guard here, so this throws when the grid was built with a null
			// range.
			get { return _timeRange.StartTime; }
			set { _timeRange.StartTime = value; }
		}

		/// <summary>
		/// Gets or sets the end time of the grid time range.
		/// </summary>
		[Description("The end time of the grid time range.")]
		public DateTime EndTime
		{
			get { return _timeRange.EndTime; }
			set { _timeRange.EndTime = value; }
		}

		private Color _foreColor = SystemColors.ControlDark;
		private Color _backColor = Color.Transparent;
		private HatchStyle _hatchStyle = HatchStyle.Percent25;
		private bool _useHatch = true;
		private bool _paintInside = true;


		/// <summary>
		/// Gets or sets the hatch style for the grid.
		/// </summary>
		/// <value>
		/// The default value is <see cref="HatchStyle.Percent25"/>
		/// </value>
		[DefaultValue(HatchStyle.Percent25),
		Category("Appearance"),
		Localizable(true),
		Description("The hatch style for the grid.")]
		public HatchStyle HatchStyle
		{
			get { return _hatchStyle; }
			set
			{
				if (value != _hatchStyle)
				{
					_hatchStyle = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Indicates whether to paint the grid using a hatch brush.
		/// </summary>
		/// <value>
		/// The default value is true.
		/// </value>
		[Category("Appearance"),
		DefaultValue(true),
		Localizable(true),
		Description("Indicates whether to paint the grid using a hatch brush.")]
		public bool UseHatch
		{
			get { return _useHatch; }
			set
			{
				if (_useHatch != value)
				{
					_useHatch = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Indicates whether to paint the grid inside or outside the grid time range.
		/// </summary>
		/// <value>
		/// The default value is true.
		/// </value>
		[Category("Appearance"),
		DefaultValue(true),
		Localizable(true),
		Description("Indicates whether to paint the grid inside or outside the grid time range.")]
		public bool PaintInside
		{
			get { return _paintInside; }
			set
			{
				if (_paintInside != value)
				{
					_paintInside = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of the grid.
		/// </summary>
		/// <value>
		/// The default value is <see cref="SystemColors.ControlDark"/>
		/// </value>
		[DefaultValue(typeof(Color), "ControlDark"),
		Category("Appearance"),
		Localizable(true),
		Description("The foreground color of the grid.")]
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				if (_foreColor != value)
				{
					_foreColor = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of nonworking time areas.
		/// </summary>
		/// <value>
		/// The default value is <see cref="Color.Transparent"/>
		/// </value>
		[DefaultValue(typeof(Color), "Transparent"),
		Category("Appearance"),
		Localizable(true),
		Description("The background color of nonworking time areas.")]
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				if (_backColor != value)
				{
					_backColor = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Paints the specified clipped rectangle in screen coordinates.
		/// </summary>
		protected internal override void Paint(Graphics g, RectangleF rect)
		{
			Color foreColor = this._foreColor;
			Brush brush = (_useHatch) ?
				(Brush)new HatchBrush(_hatchStyle, _foreColor, _backColor) :
				(Brush)new SolidBrush(foreColor);
			Point originPoint = g.RenderingOrigin;
			if (brush is HatchBrush)
			{
				// The hatch origin is anchored to the reference date's x position modulo 8, which
				// is the hatch tile size, so the pattern scrolls with the time axis instead of
				// staying fixed to the screen.
				int x = (int) (Math.Floor(TimeControl.GetLocation(TimeControl.ReferenceDate)) % 8);
				// The vertical origin follows the scroll offset modulo 8 for the same reason.
				int y = -TimeControl.VerticalOffset % 8;
				g.RenderingOrigin = new Point(x, y);
			}
			RectangleF timeRect = TimeControl.GetIntervalBounds(_timeRange.TimeInterval);
			try 
			{
				if (_paintInside)
				{
					// Inside mode fills only where the range overlaps the clip rectangle. When
					// there is no overlap, left is not less than right and nothing is drawn.
					float left = Math.Max(timeRect.X, rect.X);
					float right = Math.Min(timeRect.Right, rect.Right);
					if (left < right)
					{
						g.FillRectangle(brush, left, rect.Top, right - left, rect.Height);
					}
				}
				else if (timeRect.X > rect.X)
				{
					// When the range starts right of the clip's left edge and ends beyond its
					// right edge, only the left part is outside the range. Capping at rect.Right
					// covers a range that starts past the clip entirely.
					if (timeRect.Right > rect.Right)
					{
						g.FillRectangle(brush, rect.X, rect.Top, Math.Min(timeRect.X, rect.Right) - rect.X, rect.Height);
					}
					else
					{
						// Here the range ends inside the clip, so both sides are filled. If the
						// range overlaps neither side, the second width can be negative.
						g.FillRectangle(brush, rect.X, rect.Top, timeRect.X - rect.X, rect.Height);
						g.FillRectangle(brush, timeRect.Right, rect.Top, rect.Right - timeRect.Right, rect.Height);
					}
				}
				else
				{
					// When the range starts at or before the clip's left edge, only the part after
					// its end is filled. The width is negative if the range covers the whole clip.
					float left = Math.Max(timeRect.Right, rect.X);
					g.FillRectangle(brush, left, rect.Top, rect.Right - left, rect.Height);
				}
			}
			finally {
				brush.Dispose();
				// The rendering origin is restored because the Graphics object is shared with
				// other painters.
				g.RenderingOrigin = originPoint;
			}
		}
	}
}
