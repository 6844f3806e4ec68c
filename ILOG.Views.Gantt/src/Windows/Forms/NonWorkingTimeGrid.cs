/*
 * Paints shaded bands over the non-working parts of each day behind a time-scaled view. Working
 * hours are kept per weekday in one hashtable, and each setter at once derives their complement
 * within a 24-hour day into a second hashtable, so painting only reads these cached gaps. At paint
 * time the visible dates, widened by two days on each side, are sampled day by day. Each day's
 * gaps are moved onto that date and runs that meet across midnight are merged. Each merged span
 * becomes a rectangle as tall as the paint area, and property changes raise OnTimeGridChanged so
 * the owner can repaint.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
	// --------------------------------------------------------------------------
	/// <exclude/>
	[Obsolete("This class is obsolete. Please use the WorkingTimesGrid class instead.")]
	public partial class NonWorkingTimeGrid : TimeGrid
	{
		/// <summary>
		/// When this still equals the default, Paint lowers its alpha to 100 for the solid brush,
		/// so the default shading stays translucent.
		/// </summary>
		private Color _foreColor = DefaultNonWorkingTimeForeColor;
		private Color _backColor = DefaultNonWorkingTimeBackColor;
		private HatchStyle _hatchStyle = HatchStyle.Percent25;
		private bool _useHatch = false;
		/// <summary>
		/// Keyed by DayOfWeek; each value is a DateTimeInterval[] of working periods, and an empty
		/// array means the whole day is non-working.
		/// </summary>
		private Hashtable _workingHours = new Hashtable(7);
		/// <summary>
		/// Cache of the gaps between the working periods in _workingHours, keyed the same way;
		/// every working-hours setter refreshes it so Paint never has to recompute it.
		/// </summary>
		private Hashtable _nonWorkingHours = new Hashtable(7);
		/// <summary>
		/// When true, or when a day is narrower than 100 pixels, only Saturday and Sunday are
		/// shaded.
		/// </summary>
		private bool _paintOnlyWeekEnds = false;

		// ----------------------------------------------------------------------
		// Default settings
		private static readonly Color DefaultNonWorkingTimeForeColor =
			SystemColors.ControlDark;
		private static readonly Color DefaultNonWorkingTimeBackColor =
			Color.Transparent;
		/// <summary>
		/// An empty array: ComputeNonWorkingHours turns it into one full 0:00 to 24:00 gap, so
		/// weekends are shaded all day by default.
		/// </summary>
		private static readonly DateTimeInterval[] DefaultWeekEndWorkingHours =
			new DateTimeInterval[] {};
		/// <summary>
		/// Working time 8:00 to 12:00 and 13:00 to 18:00. Only the time of day is used later, so
		/// the date taken at type load does not matter.
		/// </summary>
		private static readonly DateTimeInterval[] DefaultDailyWorkingHours =
			new DateTimeInterval[]
			{
				new DateTimeInterval(
					DateTime.Today.Add(new TimeSpan(8, 0, 0)), // Start Of Day
					new TimeSpan(4, 0, 0)), // 4 hours of working time
				new DateTimeInterval(
					DateTime.Today.Add(new TimeSpan(13, 0, 0)), // Start Of Afternoon
					new TimeSpan(5, 0, 0)) // 5 hours of working time
			};

		// ----------------------------------------------------------------------
		/// <summary>Constructs a nonworking time grid.</summary>
		public NonWorkingTimeGrid()
		{
			// All five weekdays share this one array instance, and the ShouldSerialize methods
			// rely on reference equality with it.
			_workingHours[DayOfWeek.Monday] = DefaultDailyWorkingHours;
			_workingHours[DayOfWeek.Tuesday] = DefaultDailyWorkingHours;
			_workingHours[DayOfWeek.Wednesday] = DefaultDailyWorkingHours;
			_workingHours[DayOfWeek.Thursday] = DefaultDailyWorkingHours;
			_workingHours[DayOfWeek.Friday] = DefaultDailyWorkingHours;
			_workingHours[DayOfWeek.Saturday] = DefaultWeekEndWorkingHours;
			_workingHours[DayOfWeek.Sunday] = DefaultWeekEndWorkingHours;
			// This must run after _workingHours is filled, because the getters read the arrays
			// back from it.
			_nonWorkingHours[DayOfWeek.Monday] =
				ComputeNonWorkingHours(MondayWorkingHours);
			_nonWorkingHours[DayOfWeek.Tuesday] =
				ComputeNonWorkingHours(TuesdayWorkingHours);
			_nonWorkingHours[DayOfWeek.Wednesday] =
				ComputeNonWorkingHours(WednesdayWorkingHours);
			_nonWorkingHours[DayOfWeek.Thursday] =
				ComputeNonWorkingHours(ThursdayWorkingHours);
			_nonWorkingHours[DayOfWeek.Friday] =
				ComputeNonWorkingHours(FridayWorkingHours);
			_nonWorkingHours[DayOfWeek.Saturday] =
				ComputeNonWorkingHours(SaturdayWorkingHours);
			_nonWorkingHours[DayOfWeek.Sunday] =
				ComputeNonWorkingHours(SundayWorkingHours);
		}

		#region Public properties

		// ----------------------------------------------------------------------
		// PaintOnlyWeekEnds
		[Localizable(true), DefaultValue(false),
			Category("Appearance"), Description(
				"Indicates whether to paint only the week-ends.")]
		public bool PaintOnlyWeekEnds
		{
			get { return _paintOnlyWeekEnds; }
			set
			{
				// The event is raised only on a real change, which avoids needless repaints.
				if (_paintOnlyWeekEnds != value)
				{
					_paintOnlyWeekEnds = value;
					OnTimeGridChanged(EventArgs.Empty);
				}
			}
		}

		// ----------------------------------------------------------------------
		// HatchStyle
		/// <summary>
		/// The hatch style for the nonworking time areas.
		/// </summary>
		[DefaultValue(HatchStyle.Percent25), Category("Appearance"),
		Localizable(true), Description("The hatch style for the nonworking time " +
										  "areas.")]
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

		// ----------------------------------------------------------------------
		// UseHatch
		/// <summary>
		/// Indicates whether to paint nonworking time area using a hatch brush.
		/// </summary>
		[Localizable(true), DefaultValue(false), Category("Appearance"),
		Description("Indicates whether to paint nonworking time area using a " +
					"hatch brush.")]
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

		// ----------------------------------------------------------------------
		// ForeColor
		/// <summary>
		/// The foreground color of nonworking time areas.
		/// </summary>
		[Localizable(true), Category("Appearance"),
		Description("The foreground color of nonworking time areas.")]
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
		/// Tells the designer to write ForeColor only when it differs from the default; Paint also
		/// calls it to decide whether to fade the color.
		/// </summary>
		private bool ShouldSerializeForeColor()
		{
			return ForeColor != DefaultNonWorkingTimeForeColor;
		}
		private void ResetForeColor()
		{
			ForeColor = DefaultNonWorkingTimeForeColor;
		}

		// ----------------------------------------------------------------------
		// BackColor
		/// <summary>
		/// The background color of nonworking time areas.
		/// </summary>
		[Localizable(true), Category("Appearance"),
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
		/// Follows the designer's ShouldSerialize and Reset naming pattern, found by reflection, so
		/// the property shows as default in the property grid.
		/// </summary>
		private bool ShouldSerializeBackColor()
		{
			return BackColor != DefaultNonWorkingTimeBackColor;
		}

		private void ResetBackColor()
		{
			BackColor = DefaultNonWorkingTimeBackColor;
		}

		// ----------------------------------------------------------------------
		// MondayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Mondays.")]
		public DateTimeInterval[] MondayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Monday];
			}
			set
			{
				// Null restores the shared default array rather than leaving the day unset, so
				// Paint always finds an entry for Monday.
				if (value == null)
				{
					value = DefaultDailyWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				// The working hours are stored before the gaps are recomputed, and the event is
				// raised last, so listeners repaint from a consistent cache.
				_workingHours[DayOfWeek.Monday] = value;
				_nonWorkingHours[DayOfWeek.Monday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Array != compares references, so only the exact default instance counts as default; an
		/// array with the same contents is still serialized.
		/// </summary>
		private bool ShouldSerializeMondayWorkingHours()
		{
			return MondayWorkingHours != DefaultDailyWorkingHours;
		}
		private void ResetMondayWorkingHours()
		{
			MondayWorkingHours = DefaultDailyWorkingHours;
		}

		// ----------------------------------------------------------------------
		// TuesdayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Tuesdays.")]
		public DateTimeInterval[] TuesdayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Tuesday];
			}
			set 
			{
				if (value == null)
				{
					value = DefaultDailyWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Tuesday] = value;
				_nonWorkingHours[DayOfWeek.Tuesday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeTuesdayWorkingHours()
		{
			return TuesdayWorkingHours != DefaultDailyWorkingHours;
		}
		private void ResetTuesdayWorkingHours()
		{
			TuesdayWorkingHours = DefaultDailyWorkingHours;
		}

		// ----------------------------------------------------------------------
		// WednesdayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Wednesdays.")]
		public DateTimeInterval[] WednesdayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Wednesday];
			}
			set 
			{
				if (value == null)
				{
					value = DefaultDailyWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Wednesday] = value;
				_nonWorkingHours[DayOfWeek.Wednesday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeWednesdayWorkingHours()
		{
			return WednesdayWorkingHours != DefaultDailyWorkingHours;
		}
		private void ResetWednesdayWorkingHours()
		{
			WednesdayWorkingHours = DefaultDailyWorkingHours;
		}

		// ----------------------------------------------------------------------
		// ThursdayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Thursdays.")]
		public DateTimeInterval[] ThursdayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Thursday];
			}
			set 
			{
				if (value == null)
				{
					value = DefaultDailyWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Thursday] = value;
				_nonWorkingHours[DayOfWeek.Thursday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeThursdayWorkingHours()
		{
			return ThursdayWorkingHours != DefaultDailyWorkingHours;
		}
		private void ResetThursdayWorkingHours()
		{
			ThursdayWorkingHours = DefaultDailyWorkingHours;
		}

		// ----------------------------------------------------------------------
		// FridayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Fridays.")]
		public DateTimeInterval[] FridayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Friday];
			}
			set 
			{
				if (value == null)
				{
					value = DefaultDailyWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Friday] = value;
				_nonWorkingHours[DayOfWeek.Friday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeFridayWorkingHours()
		{
			return FridayWorkingHours != DefaultDailyWorkingHours;
		}
		private void ResetFridayWorkingHours()
		{
			FridayWorkingHours = DefaultDailyWorkingHours;
		}

		// ----------------------------------------------------------------------
		// SaturdayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Saturdays.")]
		public DateTimeInterval[] SaturdayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Saturday];
			}
			set 
			{
				// Weekend days fall back to the empty weekend default, not to the weekday hours.
				if (value == null)
				{
					value = DefaultWeekEndWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Saturday] = value;
				_nonWorkingHours[DayOfWeek.Saturday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Compares against the weekend default instance, matching what null and Reset restore.
		/// </summary>
		private bool ShouldSerializeSaturdayWorkingHours()
		{
			return SaturdayWorkingHours != DefaultWeekEndWorkingHours;
		}
		private void ResetSaturdayWorkingHours()
		{
			SaturdayWorkingHours = DefaultWeekEndWorkingHours;
		}

		// ----------------------------------------------------------------------
		// SundayWorkingHours
		[Category("WorkingHours")]
		[Description("The working hours for Sundays.")]
		public DateTimeInterval[] SundayWorkingHours
		{
			get
			{
				return (DateTimeInterval[])_workingHours[DayOfWeek.Sunday];
			}
			set 
			{
				if (value == null)
				{
					value = DefaultWeekEndWorkingHours;
				}
				else
				{
					value = CompactWorkingHours(value);
				}
				_workingHours[DayOfWeek.Sunday] = value;
				_nonWorkingHours[DayOfWeek.Sunday] = ComputeNonWorkingHours(value);
				OnTimeGridChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeSundayWorkingHours()
		{
			return SundayWorkingHours != DefaultWeekEndWorkingHours;
		}
		private void ResetSundayWorkingHours()
		{
			SundayWorkingHours = DefaultWeekEndWorkingHours;
		}

		// ----------------------------------------------------------------------
		#endregion Public properties

		// ----------------------------------------------------------------------
		private DateTimeInterval[] CompactWorkingTimes(ICollection intervals)
		{
			// An empty input gives an empty array, skipping the SortedList work.
			if (intervals.Count == 0)
			{
				return new DateTimeInterval[0];
			}
			// Keyed by interval start, so the kept intervals stay in start order and the result
			// array comes out sorted.
			SortedList compacted = new SortedList();
			foreach (DateTimeInterval interval in intervals)
			{
				DateTimeInterval current = interval;
				if (compacted.Count == 0)
				{
					compacted.Add(current.Start, current);
				}
				else
				{
					// For the new interval, the scan finds the first kept interval it reaches and
					// the one where it ends; each flag says whether it starts or ends inside that
					// interval rather than in the gap before it.
					bool beforeFirstStartOverlap = false;
					bool afterLastEndOverlap = false;
					int firstOverlap = -1;
					int lastOverlap = -1;
					for (int j = 0; j < compacted.Count; j++)
					{
						DateTimeInterval compactedInterval =
							(DateTimeInterval)compacted.GetByIndex(j);
						// check first overlap
						if (firstOverlap == -1)
						{
							// If it starts at or before this interval's start, the merge starts
							// with the new interval; if it starts inside this interval, the merge
							// keeps this interval's start.
							if (current.Start <= compactedInterval.Start)
							{
								beforeFirstStartOverlap = false;
								firstOverlap = j;
							}
							else if (current.Start < compactedInterval.End)
							{
								beforeFirstStartOverlap = true;
								firstOverlap = j;
							}
						}
						// check last overlap
						if (firstOverlap != -1)
						{
							// The first kept interval whose start is at or after the new end
							// bounds the overlap; if the end falls inside an interval, that
							// interval's end is kept.
							if (current.End <= compactedInterval.Start)
							{
								afterLastEndOverlap = false;
								lastOverlap = j;
								break;
							}
							else if (current.End < compactedInterval.End)
							{
								afterLastEndOverlap = true;
								lastOverlap = j;
								break;
							}
						}
					}
					// Equal indexes with both flags false mean the new interval fits wholly in a
					// gap, or lies after everything when both are -1.
					if (firstOverlap == lastOverlap &&
						!beforeFirstStartOverlap && !afterLastEndOverlap)
					{
						// no overlaps, directly add the interval
						compacted.Add(current.Start, current);
					}
					else
					{
						// overlaps detected, compact
						if (lastOverlap == -1)
						{
							// No bounding interval was found, so the new interval runs past every
							// kept interval and the range reaches the end of the list.
							lastOverlap = compacted.Count;
						}
						// If the end is in a gap, the bounding interval lies beyond the overlap
						// and is not removed.
						if (!afterLastEndOverlap)
						{
							lastOverlap--;
						}
						// Example: kept 8-12 and 13-18, add 11-14. It starts inside 8-12 and ends
						// inside 13-18, so both are removed and replaced by 8-18.
						DateTimeInterval mergedInterval = new DateTimeInterval(
							beforeFirstStartOverlap ?
								((DateTimeInterval)compacted.GetByIndex(firstOverlap)).Start :
								current.Start,
							afterLastEndOverlap ?
								((DateTimeInterval)compacted.GetByIndex(lastOverlap)).End :
								current.End);
						// remove old intervals
						for (int j = lastOverlap; j >= firstOverlap; j--)
						{
							compacted.RemoveAt(j);
						}
						// add merged interval
						compacted.Add(mergedInterval.Start, mergedInterval);
					}
				}
			}
			{
				// The sorted values are copied out, giving merged intervals in increasing start
				// order.
				DateTimeInterval[] res =
					new DateTimeInterval[compacted.Count];
				compacted.Values.CopyTo(res, 0);
	
				return res;
			}
		}
		// ----------------------------------------------------------------------
		private DateTimeInterval[] CompactContinuousWorkingTimes(
			ICollection intervals)
		{
			// assumes intervals do not overlap each other, and that they are sorted
			// in the increasing end date order
			if (intervals.Count == 0)
			{
				return new DateTimeInterval[0];
			}
			// An ArrayList is enough here because the input is already in order.
			ArrayList compacted = new ArrayList(intervals.Count);
			// proceed with compaction
			DateTimeInterval lastMerged = DateTimeInterval.Empty;
			// lastMerged always holds the last entry in compacted, so each interval is tested only
			// against the run built so far.
			foreach (DateTimeInterval current in intervals)
			{
				if (compacted.Count == 0)
				{
					compacted.Add(current);
				}
				else
				{
					// Touching intervals merge too, so Friday 18:00-24:00 followed by Saturday
					// 0:00-24:00 becomes one span.
					if (lastMerged.End >= current.Start)
					{
						if (current.End > lastMerged.End)
						{
							// Extends the run to the new end: Friday 18:00 to Sunday 0:00 gives a
							// Duration of 30 hours. The result is written back into the last slot
							// so the list holds the longer span.
							lastMerged.Duration = current.End - lastMerged.Start;
							compacted[compacted.Count - 1] = lastMerged;
						}
					}
					else
					{
						compacted.Add(current);
					}
				}
				// Reloads from the list, so lastMerged reflects either the entry just added or the
				// one just extended.
				lastMerged = (DateTimeInterval)compacted[compacted.Count-1];
			}
			return (DateTimeInterval[])compacted.ToArray(typeof(DateTimeInterval));
		}

		// ----------------------------------------------------------------------
		/// <exclude/>
		private DateTimeInterval[] ComputeNonWorkingHours(
			DateTimeInterval[] intervals)
		{
			// No working periods means the whole day, today 0:00 to tomorrow 0:00, is non-working.
			if (intervals.Length == 0)
			{
				return new DateTimeInterval[]
				{
					new DateTimeInterval(DateTime.Today,
						DateTime.Today.AddDays(1))
				};
			}
			// Compute the invert of the Working Times
			ArrayList nonWorkingTimes = new ArrayList();
			// The ruler marks where the previous working interval ended. Each gap runs from the
			// ruler to the next working start. Only TimeOfDay and duration are read, so the calendar date stored
			// in an interval never matters. The intervals must be sorted and must not overlap, or
			// the gaps come out inverted. Example: the default 8-12 and 13-18 give 0-8, 12-13 and
			// 18-24. A working interval that starts at 0:00 produces a zero-length gap first.
			DateTime ruler = DateTime.Today;
			foreach (DateTimeInterval start in intervals)
			{
				nonWorkingTimes.Add(new DateTimeInterval(ruler,
					DateTime.Today.Add(start.Start.TimeOfDay)));
				ruler = DateTime.Today.Add(start.Start.TimeOfDay).Add(start.Duration);
			}
			nonWorkingTimes.Add(
				new DateTimeInterval(ruler, DateTime.Today.AddDays(1)));
			return (DateTimeInterval[])nonWorkingTimes.ToArray(
				typeof(DateTimeInterval));
		}

		// ----------------------------------------------------------------------
		/// <exclude/>
		protected internal override void Paint(Graphics g, RectangleF rect)
		{
			// Only the default color gets the alpha of 100; a custom ForeColor is used opaque, and
			// the hatch brush always takes the unfaded _foreColor.
			Color foreColor = !ShouldSerializeForeColor() ?
				Color.FromArgb(100, _foreColor) : _foreColor;
			Brush brush = !_useHatch ?
				(Brush)
				new SolidBrush(foreColor) :
				(Brush)
				new HatchBrush(_hatchStyle, _foreColor, _backColor);
			// The caller's rendering origin is saved here and restored in finally, so this
			// painter's change does not shift later hatch fills on the same Graphics.
			Point renderingOrigin = g.RenderingOrigin;
			if (brush is HatchBrush)
			{
				//make the rendering origin match by its position
				int x = (int)((long)Math.Floor(TimeControl.GetLocation(TimeControl.ReferenceDate)) % 8);
				int y = -TimeControl.VerticalOffset % 8 /*8 is Hatch width and height*/;
				// Pins the 8-pixel hatch pattern to the reference date's pixel position and to the
				// vertical offset, so the pattern moves with the content when scrolling instead of
				// shimmering.
				g.RenderingOrigin = new Point(x, y);
			}
            // InvalidOperationException from the time control is swallowed, so that grid just
            // paints nothing; the brush is still disposed.
            try
            {
                PaintNonWorkingTimeIntervals(g, brush, rect);
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                brush.Dispose();
                g.RenderingOrigin = renderingOrigin;
            }
		}

		// ----------------------------------------------------------------------
		private void PaintNonWorkingTimeIntervals(Graphics g, Brush brush,
			RectangleF rect)
		{
			
			// Pixel width of one day at the current zoom, used below to choose how much detail to
			// draw.
			float dayWidth = (float)((ITimeLine)TimeControl).GetSizeOf(
				TimeSpan.FromDays(1));
			// Below 10 pixels per day nothing is drawn, avoiding a slow pass over many days that
			// would yield only tiny bands.
			if (dayWidth < 10)
			{
				return;
			}
			try
			{
				// The two-day margins on each side let a span that starts or ends off-screen merge
				// with its neighbours, so visible edges are not cut at the view border.
				DateTime startDate = TimeUtil.AddTimeUnit(
					TimeControl.FirstVisibleTime, TimeUnit.Day, -2);
				DateTime endDate = TimeUtil.AddTimeUnit(
					TimeControl.LastVisibleTime, TimeUnit.Day, 2);
				ITimeSampler sampler = new DefaultTimeSampler(startDate, endDate,
					TimeUnit.Day);
				ArrayList dayIntervals = new ArrayList();
				foreach (DateTime day in sampler)
				{
					// All days are shaded only when PaintOnlyWeekEnds is false and a day is at
					// least 100 pixels wide; otherwise only Saturday and Sunday qualify.
					if ((!PaintOnlyWeekEnds && !(dayWidth < 100))
						|| (day.DayOfWeek == DayOfWeek.Saturday
							|| day.DayOfWeek == DayOfWeek.Sunday))
					{
						// retrieve corresponding non working hours for this day
						DateTimeInterval[] nonWorkingIntervals = 
							(DateTimeInterval[])_nonWorkingHours[day.DayOfWeek];
						// Every weekday has an entry after construction, but a missing entry would
						// simply skip that day.
						if (nonWorkingIntervals != null)
						{
							foreach (DateTimeInterval nonWorkingInterval in
								nonWorkingIntervals)
							{
								// Only the time of day of the cached gap is used, moved onto the
								// sampled date. Example: the 18:00-24:00 gap on a Friday becomes
								// Friday 18:00 to Saturday 0:00.
								startDate = day.Date.Add(
									nonWorkingInterval.Start.TimeOfDay);
								endDate = startDate.Add(nonWorkingInterval.Duration);
								dayIntervals.Add(
									new DateTimeInterval(startDate, endDate));
							}
						}
					}
				}
				// Days are sampled in order and each day's gaps are in order, which gives the
				// sorted, non-overlapping input this merge expects.
				DateTimeInterval[] compacted = 
					CompactContinuousWorkingTimes(dayIntervals);
				foreach (DateTimeInterval nwi in compacted)
				{
					// The time control maps the span to horizontal pixels; the vertical extent is
					// then taken from the paint area.
					RectangleF r = TimeControl.GetIntervalBounds(nwi);
					r.Y = rect.Y;
					r.Height = rect.Height;
					if (r.Width >= /* do not draw if width of area is too small */ 10)
					{
						// Skips spans that lie wholly outside the clip region, such as those in
						// the two-day margins.
						if (g.IsVisible(r))
						{
							PaintNonWorkingTime(g, brush, nwi, r);
						}
					}
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		// ----------------------------------------------------------------------
		/// <exclude/>
		protected virtual void PaintNonWorkingTime(Graphics g, Brush brush,
			DateTimeInterval interval, RectangleF rect)
		{
			// The default draws a plain filled rectangle; subclasses may override this to draw
			// each non-working span differently.
			g.FillRectangle(brush, rect);
		}
	}
}
