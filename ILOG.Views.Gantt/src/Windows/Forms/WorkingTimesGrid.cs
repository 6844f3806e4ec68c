using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// WorkingTimesGrid represents a nonworking time grid. 
	/// </summary>
	public class WorkingTimesGrid : TimeGrid
	{
		/// <summary>
		/// Only user calendars are subscribed to, so this field may hold a predefined calendar with
		/// no handlers attached.
		/// </summary>
		private WorkCalendar _calendar;
		private Color _foreColor = DefaultNonWorkingTimeForeColor;
		private Color _backColor = DefaultNonWorkingTimeBackColor;
		private HatchStyle _hatchStyle = HatchStyle.Percent25;
		private bool _useHatch = false;

		private int _minSize = 20;

#region Constructor

		/// <summary>
		/// Creates a WorkingTimesGrid using the standard calendar.
		/// </summary>
		public WorkingTimesGrid()
		{
			Calendar = WorkCalendar.Standard;
		}

		/// <summary>
		/// Creates a WorkingTimesGrid.
		/// </summary>
		/// <param name="calendar">NonWorking areas calendar.</param>
		public WorkingTimesGrid(WorkCalendar calendar)
		{
			Calendar = calendar;
		}

#endregion

#region Minimum strip size

		/// <summary>
		/// Gets or sets a value that indicates the minimum size of non-working time strips.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(20),
		Localizable(true),
		Description("The minimum size of non-working time strips.")]
		public int MinStripSize
		{
			get
			{
				return _minSize;
			}
			set
			{
				// Zero or negative sizes are rejected; a size of 1 makes the skip step below zero
				// days wide.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(
						"value", value,
						"MinStripSize must be greater than 0."
					);
				}

				// Assigning the current value raises no change event, so no redundant repaint is
				// requested.
				if (_minSize != value)
				{
					_minSize = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

#endregion

#region Hatch painting
		
		/// <summary>
		/// Gets or sets the HatchStyle used to draw non-working time areas.
		/// </summary>
		/// <remarks>
		/// This property also applies to the holiday areas.
		/// </remarks>
		[Category("Appearance"),
		DefaultValue(HatchStyle.Percent25), Localizable(true),
		Description("The hatch style for the nonworking time areas.")]
		public HatchStyle HatchStyle
		{
			get
			{
				return _hatchStyle;
			}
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
		/// Gets or sets a value indicating whether this grid uses a hatched brush instead 
		/// of a solid brush to paint the non-working time areas.
		/// </summary>
		/// <remarks>
		/// Using a hatch brush may slow down the performances of the chart, depending on 
		/// the frequency of the hatch pattern used.
		/// This property also applies to the holiday areas.
		/// </remarks>
		[Category("Appearance"), DefaultValue(false), Localizable(true),
		Description("Indicates whether to paint nonworking time area using a hatch brush.")]
		public bool UseHatch
		{
			get
			{
				return _useHatch;
			}
			set
			{
				if (_useHatch != value)
				{
					_useHatch = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

#endregion
		
#region Color

		/// <summary>
		/// Gets or sets the foreground color used to paint non-working time areas.
		/// </summary>
		[Category("Appearance"),
		Localizable(true),
		Description("The foreground color of nonworking time areas.")]
		public Color ForeColor
		{
			get 
			{ 
				return _foreColor; 
			}

			set
			{
				if (value != _foreColor)
				{
					_foreColor = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Serialization compares against this value, so changing it changes which colors are
		/// written by the designer.
		/// </summary>
		private static readonly Color DefaultNonWorkingTimeForeColor = SystemColors.ControlDark;

		private bool ShouldSerializeForeColor()
		{
			return ForeColor != DefaultNonWorkingTimeForeColor;
		}

		private void ResetForeColor()
		{
			ForeColor = DefaultNonWorkingTimeForeColor;
		}

		/// <summary>
		/// Gets or sets the Color of non-working time areas.
		/// </summary>
		[Category("Appearance"),
		Localizable(true),
		Description("The background color of nonworking time areas.")]
		public Color BackColor
		{
			get 
			{ 
				return _backColor; 
			}

			set
			{
				if (value != _backColor)
				{
					_backColor = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		private static readonly Color DefaultNonWorkingTimeBackColor = Color.Transparent;

		private bool ShouldSerializeBackColor()
		{
			return BackColor != DefaultNonWorkingTimeBackColor;
		}

		private void ResetBackColor()
		{
			BackColor = DefaultNonWorkingTimeBackColor;
		}

#endregion

#region Calendar

		/// <summary>
		/// Gets or sets the calendar that defines non-working areas.
		/// </summary>
		/// <remarks>
		/// In the hours scale, nonworking areas separates working days.
		/// In other cases, they correspond to holidays.
		/// </remarks>
		[Category("Data"),
		Description("The calendar object that defines working times."),
		TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.CalendarReferenceConverter")]
		public WorkCalendar Calendar
		{
			get
			{
				return _calendar;
			}

			set
			{
				if (_calendar != value)
				{
					// Predefined calendars are never subscribed to, so they must not be
					// unsubscribed from either; both checks have to stay symmetric.
					if (_calendar != null && !_calendar.IsPredefinedCalendar)
					{
						_calendar.Changed -= new EventHandler(CalendarChanged);
						_calendar.Disposed -= new EventHandler(OnWorkCalendarDisposed);
					}

					_calendar = value;

					if (_calendar != null && !_calendar.IsPredefinedCalendar)
					{
						_calendar.Changed += new EventHandler(CalendarChanged);
						_calendar.Disposed += new EventHandler(OnWorkCalendarDisposed);
					}

					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		private bool ShouldSerializeCalendar()
		{
			return Calendar != WorkCalendar.Standard;
		}

		private void ResetCalendar()
		{
			Calendar = WorkCalendar.Standard;
		}

		/// <summary>
		/// Dropping the reference also unsubscribes from the disposed calendar through the Calendar
		/// setter.
		/// </summary>
		private void OnWorkCalendarDisposed(object sender, EventArgs e)
		{
			Calendar = null;
		}

#endregion

		/// <summary>
		/// Paints the non-working areas of this TimeLine.
		/// </summary>
		protected internal override void Paint(Graphics g, RectangleF rect)
		{
			// With no calendar there are no non-working areas to shade.
			if (Calendar == null)
			{
				return;
			}

			// A color left at its default is drawn at alpha 100 so the system color appears
			// lighter; an explicitly set color is used unchanged.
			Color foreColor = ShouldSerializeForeColor() 
				? _foreColor 
				: Color.FromArgb(100, _foreColor);

			Brush brush = (!_useHatch)
				? (Brush)new SolidBrush(foreColor)
				: (Brush)new HatchBrush(_hatchStyle, _foreColor, _backColor);


			// The rendering origin is restored in the finally block so later painting with this
			// Graphics is not shifted.
			Point oldOrigin = g.RenderingOrigin;

			if (brush is HatchBrush)
			{
				// The 8-pixel modulo keeps the hatch pattern aligned to the reference date and
				// vertical offset, so the pattern scrolls with the chart instead of staying fixed
				// on screen.
				int originX = (int)(Math.Floor(TimeControl.GetLocation(TimeControl.ReferenceDate)) % 8);
				int originY = (-TimeControl.VerticalOffset % 8);
				g.RenderingOrigin = new Point(originX, originY);
			}

			try 
			{
				// An InvalidOperationException from the calendar walk ends painting for this pass
				// without failing the whole chart paint.
				PaintNonWorkingTimeIntervals(g, brush, rect);
			}
			catch (InvalidOperationException)
			{
			}
			finally
			{
				brush.Dispose();
				g.RenderingOrigin = oldOrigin;
			}
		}

		private void PaintNonWorkingTimeIntervals(Graphics g, Brush brush, 
		                                          RectangleF rect)
		{
			// Strips narrower than this many pixels are not painted.
			double minIntervalSize = _minSize;
			double oneDayPixelSize = ((ITimeLine)TimeControl).GetSizeOf(TimeSpan.FromDays(1));
			// Converts the pixel minimum into days at the current zoom. For example, with 20
			// pixels and 10 pixels per day this gives 1.9 days.
			double minIntervalSizeInDays = (minIntervalSize - 1)/oneDayPixelSize;
			double pixelSize = ((ITimeLine)TimeControl).GetSizeOf(TimeSpan.FromDays(minIntervalSizeInDays));

			try
			{
				DateTime firstVisibleTime;
				try
				{
					// The range is widened to the surrounding working times so a non-working strip
					// that starts or ends off screen is still found and clipped.
					firstVisibleTime = Calendar.HasPreviousWorkingTime(TimeControl.FirstVisibleTime)
						? Calendar.PreviousWorkingTime(TimeControl.FirstVisibleTime)
						: TimeControl.FirstVisibleTime;
				}
				catch (Exception)
				{
					// If the calendar cannot answer, the walk starts from the earliest
					// representable time.
					firstVisibleTime = DateTime.MinValue;
				}

				DateTime lastVisibleTime;
				try
				{
					lastVisibleTime = Calendar.HasNextWorkingTime(TimeControl.LastVisibleTime)
						? Calendar.NextWorkingTime(TimeControl.LastVisibleTime)
						: TimeControl.LastVisibleTime;
				}
				catch (Exception)
				{
					lastVisibleTime = DateTime.MaxValue;
				}

				// A calendar with no later non-working time has nothing to shade.
				if (!Calendar.HasNextNonWorkingTime(firstVisibleTime))
				{
					return;
				}

				DateTime lastTime;
				for (DateTime time = Calendar.NextNonWorkingTime(firstVisibleTime); 
					 time < lastVisibleTime;
					 time = Calendar.NextNonWorkingTime(lastTime))
				{
					// A non-working period that never ends runs to the last visible time.
					if (!Calendar.HasNextWorkingTime(time))
					{
						lastTime = lastVisibleTime;
					}
					else
					{
						lastTime = Calendar.NextWorkingTime(time);
					}
					// Strips are clipped at the right edge so the loop condition ends the walk.
					if (lastTime > lastVisibleTime)
					{
						lastTime = lastVisibleTime;
					}
					DateTimeInterval interval = new DateTimeInterval(time, lastTime);

					double size = ((ITimeLine)TimeControl).GetSizeOf(interval.Duration);

					if (size >= minIntervalSize)
					{
						RectangleF bounds = TimeControl.GetIntervalBounds(interval);
						bounds.Y = rect.Y;
						bounds.Height = rect.Height;
						// Strips less than one pixel wide or outside the clip region are skipped.
						if (bounds.Width >= 1 && g.IsVisible(bounds))
						{
							PaintNonWorkingTime(g, brush, interval, bounds);
						}
					}

					// When a strip spans at least a day but still stays under the minimum, the
					// walk jumps ahead by that span. This avoids visiting many tiny holidays one
					// by one at low zoom.
					if (minIntervalSizeInDays >= 1 && pixelSize < minIntervalSize)
					{
						lastTime = Calendar.PreviousWorkingTime(
							lastTime.AddDays(minIntervalSizeInDays)
						);
					}

					// Stops here because the loop step would otherwise ask the calendar for a next
					// non-working time that does not exist.
					if (!Calendar.HasNextNonWorkingTime(lastTime))
					{
						return;
					}
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Paints a non-working time.
		/// </summary>
		/// <param name="g">Graphics on which to paint.</param>
		/// <param name="brush">Brush used to fill non-working areas.</param>
		/// <param name="interval">Interval to paint.</param>
		/// <param name="rect">Bounds of the time interval on the control.</param>
		protected virtual void PaintNonWorkingTime(Graphics g, Brush brush, 
		                                           DateTimeInterval interval, 
		                                           RectangleF rect)
		{
			g.FillRectangle(brush, rect);
		}

		private void CalendarChanged(object sender, EventArgs e)
		{
			OnTimeGridChanged(EventArgs.Empty);
		}
	} // WorkingTimesGrid
} // ILOG.Views.Gantt.Windows.Forms
