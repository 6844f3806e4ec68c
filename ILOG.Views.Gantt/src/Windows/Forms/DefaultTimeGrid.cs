using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Represents a default time grid.
	/// </summary>
	/// <remarks>
	/// This is the default time grid used by a TimeControl.
	/// It uses a TimeUnit value or a unit duration and a number of steps
	/// to create a time sampler.
	/// </remarks>
	public class DefaultTimeGrid : TimeGrid
	{
		private TimeUnit _timeUnit = TimeUnit.Day;
		private TimeSpan _unitDuration = TimeSpan.FromDays(1);
		private int _steps = 1;

		private GridLineStyle _dashStyle = GridLineStyle.Dot;
		private Color _color = SystemColors.ControlDark;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultTimeGrid"/> class.
		/// </summary>
		public DefaultTimeGrid()
		{
		}

		/// <summary>
		/// Gets or sets the style of grid lines.
		/// </summary>
		/// <value>
		/// One of the enumeration values.
		/// <para>
		/// Default value: <see cref="GridLineStyle.Dot"/>.
		/// </para>
		/// </value>
		[DefaultValue(GridLineStyle.Dot), 
		Category("Appearance"),
		Localizable(true),
		Description("The style of horizontal grid lines.")]
		public GridLineStyle DashStyle
		{
			get { return _dashStyle; }
			set
			{
				if (_dashStyle != value)
				{
					_dashStyle = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of grid lines.
		/// </summary>
		/// <value>
		/// A <see cref="Color"/> value.
		/// <para>
		/// Default value: <see cref="SystemColors.ControlDark"/>
		/// </para>
		/// </value>
		[DefaultValue(typeof(Color), "ControlDark"),
		Category("Appearance"),
		Localizable(true),
		Description("The color of grid lines.")]
		public Color Color
		{
			get { return _color; }
			set
			{
				if (_color != value)
				{
					_color = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the unit duration of this grid.
		/// </summary>
		[Category("Appearance"),
		RefreshProperties(RefreshProperties.All),
		Description("The unit duration of this row.")]
		public TimeSpan UnitDuration
		{
			get { return _unitDuration; }
			set
			{
				if (_unitDuration != value)
				{
					// In design mode, editing the duration switches the grid to duration sampling,
					// so the designer does not keep an earlier unit that would override the new
					// duration.
					if (DesignMode) { TimeUnit = TimeUnit.None; }
					// Zero or negative durations fall back to one day, because sampling with a
					// step of zero or less could not advance.
					_unitDuration = value.Ticks <= 0 ? TimeSpan.FromDays(1) : value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The duration is only written out when no time unit is set, since otherwise the unit
		/// drives sampling and the duration goes unused.
		/// </summary>
		private bool ShouldSerializeUnitDuration() { return (_timeUnit == TimeUnit.None);}
		private void ResetUnitDuration() { UnitDuration = TimeSpan.FromDays(1); }

		/// <summary>
		/// Gets or sets the time unit of this grid.
		/// </summary>
		/// <value>
		/// One of the enumeration values.
		/// <para>
		/// The default value is <see cref="TimeUnit.Day"/>.
		/// </para>
		/// </value>
		[DefaultValue(TimeUnit.Day), 
		Category("Appearance"),
		Description("The time unit of this grid.")]
		public TimeUnit TimeUnit
		{
			get { return _timeUnit; }
			set
			{
				if (_timeUnit != value)
				{
					_timeUnit = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the unit steps of the grid.
		/// </summary>
		/// <value>
		/// A positive integer.
		/// </value>
		[Category("Appearance"),
		DefaultValue(1),
		Description("The unit steps of the grid.")]
		public int Steps
		{
			get { return _steps; }
			set
			{
				if (_steps != value)
				{
					// Values below 1 are clamped to 1. Setting 0 when the current value is already
					// 1 still stores 1 and raises a change event.
					_steps = value < 1 ? 1 : value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// Sets the time unit and steps
		/// </summary>
		public void SetTimeUnit(TimeUnit timeUnit, int steps)
		{
			// Unlike the Steps setter, steps is compared before clamping, so passing 0 while steps
			// is 1 still raises a change event.
			if (timeUnit != _timeUnit || steps != _steps)
			{
				_steps = steps < 1 ? 1 : steps;
				_timeUnit = timeUnit;
				OnTimeGridChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets the unit duration and steps
		/// </summary>
		public void SetUnitDuration(TimeSpan unitDuration, int steps)
		{
			// This method throws on a zero or negative duration, while the UnitDuration setter
			// silently substitutes one day instead.
			if (unitDuration.Ticks <= 0)
			{

				throw new ArgumentOutOfRangeException("unitDuration", "The duration must be greater than 1.");
			}
			if (_timeUnit != TimeUnit.None || _unitDuration != unitDuration || steps != _steps)
			{
				// Clearing the unit is what makes GetTimeSampler use the duration instead of the
				// unit.
				_timeUnit = TimeUnit.None;
				_unitDuration = unitDuration;
				_steps = steps < 1 ? 1 : steps;
				OnTimeGridChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets an ITimeSampler instance that samples the time between
		/// the first and the last visible time of the time control.
		/// </summary>
		public ITimeSampler GetTimeSampler()
		{
			if (TimeControl == null)
			{
				throw new InvalidOperationException("Grid not connected to a TimeControl !");
			}
			return GetTimeSampler(TimeControl.FirstVisibleTime, TimeControl.LastVisibleTime);

		}

		/// <summary>
		/// Gets an ITimeSampler instance that samples the specified time range.
		/// </summary>
		protected virtual ITimeSampler GetTimeSampler(DateTime startTime, DateTime endTime)
		{
			// A unit of None selects duration-based sampling, and any other unit selects
			// calendar-unit sampling.
			DefaultTimeSampler sampler = (_timeUnit == TimeUnit.None) ?
				new DefaultTimeSampler(startTime, endTime, _unitDuration, _steps) :
				new DefaultTimeSampler(startTime, endTime, _timeUnit, _steps);
			// This dereferences TimeControl without a check, so the grid must be attached before
			// this overload is called.
			sampler.ReferenceDate = TimeControl.ReferenceDate;
			sampler.TimeLine = TimeControl;
			return sampler;
		}

		/// <summary>
		/// Paints the specified clipped rectangle in screen coordinates.
		/// </summary>
		protected internal override void Paint(Graphics g, RectangleF rect)
		{
			if (_dashStyle == GridLineStyle.None)
				return;

			Pen pen = new Pen(Color);
			Point originPoint = g.RenderingOrigin;
			if (_dashStyle != GridLineStyle.Solid)
			{
				switch (_dashStyle)
				{
					case GridLineStyle.Dot:       
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					case GridLineStyle.DashDot:
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
						break;
					case GridLineStyle.DashDotDot:
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
						break;
					case GridLineStyle.Dash:
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
				}
	
				// pps is the sum of the dash pattern lengths, truncated to integers. For example,
				// a pattern of 1 and 1 gives a period of 2.
				int pps = 0;
				foreach (float f in pen.DashPattern) { pps += (int) f; }
        
				// Shifting the rectangle up by the vertical offset modulo the period keeps dashes
				// aligned while scrolling. With an offset of 7 and a period of 2, the top moves up
				// 1 and the height grows 1.
				rect.Y -= TimeControl.VerticalOffset % pps;
				rect.Height += TimeControl.VerticalOffset % pps;
			}
			try 
			{
				// An InvalidOperationException, such as one thrown when no TimeControl is
				// attached, is swallowed so painting continues without lines.
				PaintGridLines(g, pen, rect);
			}
			catch (InvalidOperationException)
			{

			}
			finally {
				pen.Dispose();
				g.RenderingOrigin = originPoint;
			}
		}

		private void PaintGridLines(Graphics g, Pen pen, RectangleF rect)
		{
			ITimeSampler sampler = GetTimeSampler();
			
			try 
			{
				// Sampling starts at the step at or before the visible start, so a partially
				// visible first line is still drawn.
				DateTime time0 = sampler.GetPreviousTime(sampler.StartTime);
				sampler.StartTime = time0;
				DateTime time1 = sampler.GetNextTime(time0);
				// If one step is 5 pixels wide or less, no lines are drawn, to avoid a solid smear
				// of lines.
				if (TimeControl.GetSizeOf(time0, time1) <= 5)
					return;
				RectangleF clipBounds = g.ClipBounds;
				// inflate bounds by 1 pixel to make sure to not skip
				// any line not 100% included in bounds
				clipBounds.Inflate(1, 1);

				foreach (DateTime time in sampler)
				{
					float location = (float) GetLocation(time);
					// The sampler runs forward in time, so once a line passes the far clip edge
					// (left when right-to-left, right otherwise), later lines cannot be visible.
					if (RightToLeft && location < clipBounds.Left || !RightToLeft && location > clipBounds.Right)
						break;
					g.DrawLine(pen, location, rect.Y, location, rect.Bottom);
				}
			}
			finally {
				// The sampler is disposed only when it implements IDisposable.
				if (sampler is IDisposable) ((IDisposable) sampler).Dispose();
			}
		}
	}
}
