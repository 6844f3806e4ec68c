// Stand-in for the absent half of Infragistics' UltraDayView (the day view control): the fields,
// layout metrics, time slots, columns, selection and appearance resolution that the day view's own
// files call, written from those callers. The layout is the plainest working one: one column per
// visible day (times the visible owners when grouping), time slots of equal height from the top of
// the logical day, a time slot descriptor column on the left and a heading row on top.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraDayView
	{
		#region Nested types

		/// <summary>Starts and ends the in-place edit of an appointment.</summary>
		internal class InPlaceAppointmentEditManager
		{
			private UltraDayView dayView;
			private Appointment appointment;
			private string originalSubject;
			private bool isNew;

			internal InPlaceAppointmentEditManager(UltraDayView dayView) { this.dayView = dayView; }

			internal bool EditInProgress { get { return this.appointment != null; } }

			internal Appointment Appointment { get { return this.appointment; } }

			internal void StartEdit(Appointment appointment, DateTime date, bool selectAllText, bool isNew, bool scrollIntoView)
			{
				if (appointment == null)
					return;

				if (this.EditInProgress)
					this.EndCurrentEdit(false, true);

				this.appointment = appointment;
				this.originalSubject = appointment.Subject;
				this.isNew = isNew;
				this.dayView.editModeActivity = appointment;
				((IEditableActivity)appointment).EditModeControl = this.dayView;

				if (scrollIntoView)
				{
					TimeSlot slot = this.dayView.GetTimeSlotFromTime(appointment.StartDateTime);
					if (slot != null && (slot.Index < this.dayView.FirstVisibleTimeSlotIndex || slot.Index > this.dayView.LastVisibleTimeSlotIndex))
						this.dayView.FirstVisibleTimeSlot = slot;
				}

				this.dayView.DirtyChildElementsOfControl();
			}

			internal void EndCurrentEdit(bool cancel, bool exitEditMode)
			{
				Appointment appointment = this.appointment;
				if (appointment == null)
					return;

				if (cancel)
				{
					if (this.isNew)
						this.dayView.CalendarInfo.Appointments.Remove(appointment);
					else
						appointment.Subject = this.originalSubject;
				}

				if (exitEditMode)
				{
					((IEditableActivity)appointment).EditModeControl = null;
					this.appointment = null;
					this.dayView.editModeActivity = null;
					this.dayView.clickToAddAppointment = null;
				}

				this.dayView.DirtyChildElementsOfControl();
			}
		}

		/// <summary>The sizes of the time slot descriptor column.</summary>
		internal class TimeSlotDescriptorMetrics
		{
			private UltraDayView dayView;

			internal TimeSlotDescriptorMetrics(UltraDayView dayView) { this.dayView = dayView; }

			/// <summary>The height of the minute text (one time slot's text).</summary>
			internal Size MinuteSize
			{
				get
				{
					Font font = this.dayView.Font;
					return new Size(TextRenderer.MeasureText("00", font).Width, font.Height);
				}
			}

			/// <summary>The size of the hour text, drawn in a larger font.</summary>
			internal Size HourSize
			{
				get
				{
					Font font = this.dayView.Font;
					using (Font large = new Font(font.FontFamily, font.SizeInPoints * 2))
						return new Size(TextRenderer.MeasureText("00", large).Width, Math.Min(large.Height, this.dayView.TimeSlotHeight * Math.Max(1, this.dayView.TimeSlotsPerDescriptor)));
				}
			}

			internal int DividerLineEdgePadding { get { return 4; } }

			internal int ShortDividerLineLength { get { return this.MinuteSize.Width + this.DividerLineEdgePadding; } }

			/// <summary>The width of one descriptor area.</summary>
			internal int Width { get { return this.HourSize.Width + this.MinuteSize.Width + 3 * this.DividerLineEdgePadding; } }

			/// <summary>The width of the container: one area, two when the additional time zone shows.</summary>
			internal int ContainerWidth { get { return this.dayView.AdditionalTimeZoneVisible ? 2 * this.Width : this.Width; } }

			/// <summary>The height of the descriptor area: the height of the day area.</summary>
			internal int Height { get { return this.dayView.DayAreaHeight; } }
		}

		#endregion Nested types

		#region Fields

		private UltraLicense license = null;

		private UltraDayViewUIElement mainElement;
		private TimeSlotInterval timeSlotInterval = TimeSlotInterval.ThirtyMinutes;
		private TimeSlotsCollection timeSlots;
		private TimeSlotsCollection timeSlotsAdditionalTimeZone;
		private VisibleDaysCollection visibleDays;
		private VisibleDaysCollection selectedVisibleDays;
		private InViewColumnsCollection inViewColumns;
		private DayViewGroupingStyle groupingStyle = DayViewGroupingStyle.NoGrouping;
		private DayViewColumnScrolling columnScrolling = DayViewColumnScrolling.Default;
		private TimeSlotDescriptorLabelStyle timeSlotDescriptorLabelStyle = TimeSlotDescriptorLabelStyle.Default;
		private DefaultableBoolean showClickToAddIndicator = DefaultableBoolean.Default;
		private int firstVisibleTimeSlotIndex;
		private int firstColumnIndex;
		private int preferredColumnWidth;
		private int maximumVisibleDays = 7;
		private float printTimeSlotFontSize;
		private Image moreItemsUpImage;
		private Image moreItemsDownImage;
		private bool additionalTimeZoneVisible;
		private TimeSpan additionalTimeZoneUtcOffset = TimeSpan.Zero;
		private string additionalTimeZoneLabel = string.Empty;
		private string currentTimeZoneLabel = string.Empty;
		private bool allowColumnResizing = true;
		private bool appointmentShadowVisible = true;
		private bool currentTimeIndicatorVisible = true;
		private Color idleTimeBarColor = Color.Empty;
		private int cachedTimeSlotHeight = -1;
		private int cachedHeadingAreaHeight = -1;
		private ScrollBarInfo columnGroupScrollBar;
		private bool columnGroupScrollBarDirty = true;
		private AllDayEventManager allDayEventManager;
		private InPlaceAppointmentEditManager inPlaceApptEditManager;
		private TimeSlotDescriptorMetrics timeSlotDescriptorAreaMetrics;
		private Hashtable activeStates = new Hashtable();

		internal AllDayEventResizeInfo allDayEventResizeInfo;
		internal AppointmentDragData appointmentDragData;
		private AppointmentResizeData appointmentResizeData;
		internal DateTime childElementsPositioningDate;
		private Appointment autoCreatedAppointment;

		private SelectableTimeSlot timeSlotPivot;
		private Appointment appointmentPivot;
		private Holiday holidayPivot;
		private VisibleDay visibleDayPivot;

		// The selected time slot range: from the pivot to the last slot selected, in one column.
		private DateTime selectedTimeSlotRangeStart = DateTime.MinValue;
		private DateTime selectedTimeSlotRangeEnd = DateTime.MinValue;
		private Owner selectedTimeSlotRangeOwner;

		#endregion Fields

		#region IUltraLicensedComponent

		/// <summary>The licence of the control; none is ever granted.</summary>
		public UltraLicense License { get { return this.license; } }

		#endregion IUltraLicensedComponent

		#region Element tree

		/// <summary>The control's root element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = new UltraDayViewUIElement(this);
				return this.mainElement;
			}
		}

		internal void DirtyChildElementsOfControl()
		{
			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(true);
			this.Invalidate();
		}

		#endregion Element tree

		#region Time slots

		/// <summary>The length of one time slot.</summary>
		public TimeSlotInterval TimeSlotInterval
		{
			get { return this.timeSlotInterval; }
			set
			{
				if (value == this.timeSlotInterval)
					return;
				this.timeSlotInterval = value;
				this.DirtyTimeSlots(true);
			}
		}

		/// <summary>The time slots of the logical day.</summary>
		public TimeSlotsCollection TimeSlots
		{
			get
			{
				if (this.timeSlots == null)
					this.timeSlots = new TimeSlotsCollection(this, this.timeSlotInterval, false);
				return this.timeSlots;
			}
		}

		internal void DirtyTimeSlots(bool dirtyElements)
		{
			this.timeSlots = null;
			this.timeSlotsAdditionalTimeZone = null;
			this.cachedTimeSlotHeight = -1;
			if (this.firstVisibleTimeSlotIndex >= this.TimeSlots.Count)
				this.firstVisibleTimeSlotIndex = Math.Max(0, this.TimeSlots.Count - 1);
			if (dirtyElements)
				this.DirtyChildElementsOfControl();
		}

		internal int TimeSlotsPerDescriptor
		{
			get { return Math.Max(1, 60 / (int)this.TimeSlotInterval); }
		}

		internal int TotalTimeSlots { get { return this.TimeSlots.Count; } }

		/// <summary>The height of one time slot: the font's height plus a little padding.</summary>
		internal int TimeSlotHeight
		{
			get
			{
				if (this.cachedTimeSlotHeight < 0)
				{
					string name = null;
					float size = 0f;
					this.ResolveAppointmentFontProperties(ref name, ref size);
					Font font = this.Font;
					int height = font.Height;
					if (size > 0f)
					{
						using (Font f = new Font(string.IsNullOrEmpty(name) ? font.FontFamily.Name : name, size))
							height = Math.Max(height, f.Height);
					}
					this.cachedTimeSlotHeight = height + 6;
				}
				return this.cachedTimeSlotHeight;
			}
		}

		internal int TotalVisibleTimeSlots
		{
			get
			{
				int height = this.TimeSlotHeight;
				int count = height > 0 ? this.DayAreaHeight / height : 0;
				return Math.Max(0, Math.Min(count, this.TimeSlots.Count - this.FirstVisibleTimeSlotIndex));
			}
		}

		internal int FirstVisibleTimeSlotIndex
		{
			get { return Math.Max(0, Math.Min(this.firstVisibleTimeSlotIndex, this.TimeSlots.Count - 1)); }
		}

		internal int LastVisibleTimeSlotIndex
		{
			get { return Math.Max(this.FirstVisibleTimeSlotIndex, Math.Min(this.TimeSlots.Count - 1, this.FirstVisibleTimeSlotIndex + this.TotalVisibleTimeSlots - 1)); }
		}

		/// <summary>The time slot at the top of the day area.</summary>
		public TimeSlot FirstVisibleTimeSlot
		{
			get { return this.TimeSlots.Count == 0 ? null : this.TimeSlots[this.FirstVisibleTimeSlotIndex]; }
			set
			{
				if (value == null)
					return;
				int index = value.Index;
				int maxFirst = Math.Max(0, this.TimeSlots.Count - Math.Max(1, this.DayAreaHeight / Math.Max(1, this.TimeSlotHeight)));
				index = Math.Max(0, Math.Min(index, maxFirst));
				if (index == this.firstVisibleTimeSlotIndex)
					return;
				this.firstVisibleTimeSlotIndex = index;
				this.DirtyChildElementsOfControl();
			}
		}

		/// <summary>The time slot that holds the time of day of the date.</summary>
		internal TimeSlot GetTimeSlotFromTime(DateTime dateTime)
		{
			int index = this.TimeSlots.GetTimeSlotFromTime(dateTime);
			return index < 0 ? null : this.TimeSlots[index];
		}

		internal bool NeedTimeSlotScrollBar
		{
			get { return this.TimeSlots.Count * this.TimeSlotHeight > this.DayAreaHeight; }
		}

		/// <summary>The all day event area changed height: the scroll bars are configured again on the next layout.</summary>
		internal void ResetTimeSlotScrollbarMetrics()
		{
			this.columnGroupScrollBarDirty = true;
		}

		internal TimeSlotDescriptorLabelStyle TimeSlotDescriptorLabelStyle
		{
			get { return this.timeSlotDescriptorLabelStyle; }
			set { this.timeSlotDescriptorLabelStyle = value; this.DirtyChildElementsOfControl(); }
		}

		internal TimeSlotDescriptorLabelStyle TimeSlotDescriptorLabelStyleResolved
		{
			get
			{
				if (this.timeSlotDescriptorLabelStyle != TimeSlotDescriptorLabelStyle.Default)
					return this.timeSlotDescriptorLabelStyle;
				return this.TimeSlotsPerDescriptor > 1 ? TimeSlotDescriptorLabelStyle.HourOnly : TimeSlotDescriptorLabelStyle.EveryTimeSlot;
			}
		}

		internal bool UseLargeFontOnHourElement { get { return this.TimeSlotsPerDescriptor > 1; } }

		internal TimeSlotDescriptorMetrics TimeSlotDescriptorAreaMetrics
		{
			get
			{
				if (this.timeSlotDescriptorAreaMetrics == null)
					this.timeSlotDescriptorAreaMetrics = new TimeSlotDescriptorMetrics(this);
				return this.timeSlotDescriptorAreaMetrics;
			}
		}

		/// <summary>The time slot element under the point, or the nearest one in the same column.</summary>
		internal TimeSlotUIElement TimeSlotNearestPoint(Point point, bool verticalOnly)
		{
			UIElement root = this.ControlUIElement;
			TimeSlotUIElement nearest = null;
			int bestDistance = int.MaxValue;

			ArrayList list = new ArrayList();
			UltraDayView.DayViewAccessibleObject.GetDescendantUIElements(root, typeof(TimeSlotUIElement), ref list, true);
			foreach (TimeSlotUIElement element in list)
			{
				Rectangle r = element.Rect;
				if (r.Contains(point))
					return element;

				if (verticalOnly && (point.X < r.Left || point.X >= r.Right))
					continue;

				int dx = point.X < r.Left ? r.Left - point.X : (point.X >= r.Right ? point.X - r.Right + 1 : 0);
				int dy = point.Y < r.Top ? r.Top - point.Y : (point.Y >= r.Bottom ? point.Y - r.Bottom + 1 : 0);
				int distance = dx + dy;
				if (distance < bestDistance)
				{
					bestDistance = distance;
					nearest = element;
				}
			}

			return nearest;
		}

		#endregion Time slots

		#region Additional time zone

		internal bool AdditionalTimeZoneVisible
		{
			get { return this.additionalTimeZoneVisible; }
			set { this.additionalTimeZoneVisible = value; this.timeSlotsAdditionalTimeZone = null; this.DirtyChildElementsOfControl(); }
		}

		internal TimeSpan AdditionalTimeZoneUtcOffset
		{
			get { return this.additionalTimeZoneUtcOffset; }
			set { this.additionalTimeZoneUtcOffset = value; this.timeSlotsAdditionalTimeZone = null; this.DirtyChildElementsOfControl(); }
		}

		internal string AdditionalTimeZoneLabel
		{
			get { return this.additionalTimeZoneLabel; }
			set { this.additionalTimeZoneLabel = value == null ? string.Empty : value; this.DirtyChildElementsOfControl(); }
		}

		internal string CurrentTimeZoneLabel
		{
			get { return this.currentTimeZoneLabel; }
			set { this.currentTimeZoneLabel = value == null ? string.Empty : value; this.DirtyChildElementsOfControl(); }
		}

		#endregion Additional time zone

		#region Visible days and columns

		/// <summary>The days shown: the selected days of the calendar info, or its active day.</summary>
		public VisibleDaysCollection VisibleDays
		{
			get
			{
				if (this.visibleDays == null)
					this.visibleDays = new VisibleDaysCollection(this);

				if (this.visibleDays.Count == 0)
				{
					UltraCalendarInfo info = this.CalendarInfo;
					if (info != null)
					{
						foreach (DateRange range in info.SelectedDateRanges)
						{
							for (DateTime d = range.StartDate.Date; d <= range.EndDate.Date && this.visibleDays.Count < this.MaximumVisibleDaysResolved; d = d.AddDays(1))
							{
								if (!this.visibleDays.Exists(d))
									this.visibleDays.Add(d);
							}
						}
						if (this.visibleDays.Count == 0 && info.ActiveDay != null)
							this.visibleDays.Add(info.ActiveDay.Date);
					}
					if (this.visibleDays.Count == 0)
						this.visibleDays.Add(DateTime.Today);
				}
				return this.visibleDays;
			}
		}

		/// <summary>Drops the visible days so that they are read again from the calendar info.</summary>
		internal void DirtyVisibleDays()
		{
			if (this.visibleDays != null)
				this.visibleDays.Clear();
			this.inViewColumns = null;
			this.DirtyChildElementsOfControl();
		}

		internal VisibleDaysCollection SelectedVisibleDays
		{
			get
			{
				if (this.selectedVisibleDays == null)
					this.selectedVisibleDays = new VisibleDaysCollection(this);
				return this.selectedVisibleDays;
			}
		}

		internal int MaximumVisibleDaysResolved { get { return Math.Max(1, this.maximumVisibleDays); } }

		/// <summary>How the columns are grouped by date and owner.</summary>
		public DayViewGroupingStyle GroupingStyle
		{
			get { return this.groupingStyle; }
			set
			{
				if (value == this.groupingStyle)
					return;
				this.groupingStyle = value;
				this.inViewColumns = null;
				this.DirtyChildElementsOfControl();
			}
		}

		internal DayViewColumnScrolling ColumnScrollingResolved
		{
			get { return this.columnScrolling == DayViewColumnScrolling.Default ? DayViewColumnScrolling.ColumnsWithinGroups : this.columnScrolling; }
		}

		private int OwnerCount
		{
			get
			{
				if (!this.IsAppointmentGroupingInEffect)
					return 1;
				UltraCalendarInfo info = this.CalendarInfo;
				int count = info == null ? 0 : info.VisibleOwners.Count;
				return Math.Max(1, count);
			}
		}

		/// <summary>One logical column per visible day, times the owners when grouping.</summary>
		internal int LogicalColumnCount { get { return this.VisibleDays.Count * this.OwnerCount; } }

		internal DateTime GetDateAtLogicalColumn(int column)
		{
			int days = this.VisibleDays.Count;
			int owners = this.OwnerCount;
			int dayIndex = this.groupingStyle == DayViewGroupingStyle.OwnerWithinDate ? column / owners : column % days;
			return this.VisibleDays[Math.Max(0, Math.Min(days - 1, dayIndex))].Date;
		}

		internal Owner GetOwnerAtLogicalColumn(int column)
		{
			if (!this.IsAppointmentGroupingInEffect)
				return null;
			UltraCalendarInfo info = this.CalendarInfo;
			if (info == null || info.VisibleOwners.Count == 0)
				return null;
			int days = this.VisibleDays.Count;
			int owners = this.OwnerCount;
			int ownerIndex = this.groupingStyle == DayViewGroupingStyle.OwnerWithinDate ? column % owners : column / days;
			return info.VisibleOwners[Math.Max(0, Math.Min(owners - 1, ownerIndex))];
		}

		internal int GetLogicalColumnIndex(DateTime date, Owner owner)
		{
			for (int i = 0, count = this.LogicalColumnCount; i < count; i++)
			{
				if (this.GetDateAtLogicalColumn(i) == date.Date &&
					(!this.IsAppointmentGroupingInEffect || this.GetOwnerAtLogicalColumn(i) == owner))
					return i;
			}
			return -1;
		}

		/// <summary>The columns in view, from the first scrolled-to column.</summary>
		internal InViewColumnsCollection InViewColumns
		{
			get
			{
				if (this.inViewColumns == null || this.inViewColumns.Version != this.ColumnsVersion)
				{
					InViewColumnsCollection columns = new InViewColumnsCollection(this.ColumnsVersion);
					int count = this.LogicalColumnCount;
					int first = Math.Max(0, Math.Min(this.firstColumnIndex, count - 1));
					int inView = this.GetInViewColumnCount(this.preferredColumnWidth);
					for (int i = first; i < count && columns.Count < inView; i++)
						columns.Add(new InViewColumn(this.GetDateAtLogicalColumn(i), this.GetOwnerAtLogicalColumn(i), columns.Count, this.groupingStyle));
					this.inViewColumns = columns;
				}
				return this.inViewColumns;
			}
		}

		private int ColumnsVersion
		{
			get
			{
				int hash = this.LogicalColumnCount * 397 ^ this.firstColumnIndex * 31 ^ (int)this.groupingStyle ^ this.preferredColumnWidth * 7 ^ this.DayAreaWidth * 13;
				VisibleDaysCollection days = this.VisibleDays;
				if (days.Count > 0)
					hash ^= days[0].Date.GetHashCode();
				return hash;
			}
		}

		internal int InViewColumnCount { get { return this.InViewColumns.Count; } }

		/// <summary>How many columns of the width fit the day area; all columns when the width is 0.</summary>
		internal int GetInViewColumnCount(int columnWidth)
		{
			int count = this.LogicalColumnCount;
			if (columnWidth <= 0)
				return count;
			return Math.Max(1, Math.Min(count, this.DayAreaWidth / columnWidth));
		}

		internal int InViewGroupCount
		{
			get
			{
				InViewColumnsCollection columns = this.InViewColumns;
				int groups = 0;
				InViewColumn last = null;
				for (int i = 0; i < columns.Count; i++)
				{
					if (last == null || !last.IsInSameGroup(columns[i]))
						groups++;
					last = columns[i];
				}
				return groups;
			}
		}

		internal int MinimumColumnWidth { get { return 20; } }

		internal int PreferredColumnWidth
		{
			get { return this.preferredColumnWidth; }
			set
			{
				this.preferredColumnWidth = Math.Max(0, value);
				this.inViewColumns = null;
				this.DirtyColumnGroupScrollbar();
				this.DirtyChildElementsOfControl();
			}
		}

		/// <summary>The width of the column: the day area shared evenly by the columns in view.</summary>
		internal int GetColumnWidth(int column)
		{
			int count = Math.Max(1, this.InViewColumns.Count);
			int width = this.DayAreaWidth;
			int each = width / count;
			// The last column takes what the division leaves over.
			if (column == count - 1)
				return width - each * (count - 1);
			return each;
		}

		internal bool AllowColumnResizingResolved { get { return this.allowColumnResizing; } }

		/// <summary>Scrolls the columns so that the column of the date and owner is in view.</summary>
		internal void EnsureColumnInView(DateTime date, Owner owner, bool scrollToFirst)
		{
			int index = this.GetLogicalColumnIndex(date, owner);
			if (index < 0)
				return;
			int inView = Math.Max(1, this.GetInViewColumnCount(this.preferredColumnWidth));
			int first = this.firstColumnIndex;
			if (scrollToFirst || index < first)
				first = index;
			else if (index >= first + inView)
				first = index - inView + 1;
			if (first != this.firstColumnIndex)
			{
				this.firstColumnIndex = first;
				this.inViewColumns = null;
				this.DirtyColumnGroupScrollbar();
				this.DirtyChildElementsOfControl();
			}
		}

		internal bool NeedColumnGroupScrollBar
		{
			get { return this.GetInViewColumnCount(this.preferredColumnWidth) < this.LogicalColumnCount; }
		}

		internal int ColumnGroupScrollBarHeight
		{
			get { return this.NeedColumnGroupScrollBar ? SystemInformation.HorizontalScrollBarHeight : 0; }
		}

		internal ScrollBarInfo ColumnGroupScrollBar
		{
			get
			{
				if (this.columnGroupScrollBar == null)
				{
					this.columnGroupScrollBar = new ScrollBarInfo(this, Orientation.Horizontal, this.Appearances);
					this.columnGroupScrollBar.Scroll += new ScrollEventHandler(this.OnColumnGroupScroll);
				}
				if (this.columnGroupScrollBarDirty)
					this.ConfigureColumnGroupScrollBar();
				return this.columnGroupScrollBar;
			}
		}

		internal void ConfigureColumnGroupScrollBar()
		{
			if (this.columnGroupScrollBar == null)
				return;
			this.columnGroupScrollBarDirty = false;
			int inView = Math.Max(1, this.GetInViewColumnCount(this.preferredColumnWidth));
			this.columnGroupScrollBar.Minimum = 0;
			this.columnGroupScrollBar.Maximum = Math.Max(0, this.LogicalColumnCount - 1);
			this.columnGroupScrollBar.LargeChange = inView;
			this.columnGroupScrollBar.SmallChange = 1;
			this.columnGroupScrollBar.Value = Math.Min(this.firstColumnIndex, this.columnGroupScrollBar.Maximum);
		}

		private void OnColumnGroupScroll(object sender, ScrollEventArgs e)
		{
			if (e.NewValue == this.firstColumnIndex)
				return;
			this.firstColumnIndex = Math.Max(0, e.NewValue);
			this.inViewColumns = null;
			this.DirtyChildElementsOfControl();
		}

		internal void DirtyColumnGroupScrollbar()
		{
			this.columnGroupScrollBarDirty = true;
		}

		/// <summary>The visible day whose column holds the client point; null when none does.</summary>
		internal VisibleDay GetVisibleDayFromPoint(int x, int y)
		{
			UIElement element = this.ControlUIElement.ElementFromPoint(new Point(x, y));
			while (element != null)
			{
				object context = element.GetContext(typeof(DateTime));
				if (context is DateTime)
				{
					int index = this.VisibleDays.IndexOf(((DateTime)context).Date);
					if (index >= 0)
						return this.VisibleDays[index];
				}
				VisibleDay day = element.GetContext(typeof(VisibleDay)) as VisibleDay;
				if (day != null)
					return day;
				element = element.Parent;
			}

			// Outside the elements, the column by x position.
			InViewColumnsCollection columns = this.InViewColumns;
			int left = this.TimeSlotDescriptorAreaMetrics.ContainerWidth;
			for (int i = 0; i < columns.Count; i++)
			{
				int width = this.GetColumnWidth(i);
				if (x >= left && x < left + width)
				{
					int index = this.VisibleDays.IndexOf(columns[i].Date);
					return index < 0 ? null : this.VisibleDays[index];
				}
				left += width;
			}
			return null;
		}

		#endregion Visible days and columns

		#region Layout metrics

		private int ClientAreaHeight
		{
			get
			{
				UIElement root = this.mainElement;
				Rectangle r = root != null ? root.RectInsideBorders : this.ClientRectangle;
				return r.Height;
			}
		}

		internal int HeadingAreaHeight
		{
			get
			{
				if (this.cachedHeadingAreaHeight < 0)
				{
					string name = null;
					float size = 0f;
					this.ResolveDayHeaderFontProperties(ref name, ref size);
					int height = this.Font.Height;
					if (size > 0f)
					{
						using (Font f = new Font(string.IsNullOrEmpty(name) ? this.Font.FontFamily.Name : name, size))
							height = Math.Max(height, f.Height);
					}
					this.cachedHeadingAreaHeight = height + 6;
				}
				return this.cachedHeadingAreaHeight + this.AllDayEventManager.AllDayEventAreaHeight;
			}
		}

		internal void DirtyCachedHeights()
		{
			this.cachedTimeSlotHeight = -1;
			this.cachedHeadingAreaHeight = -1;
			this.AllDayEventManager.Dirty = true;
		}

		internal int DayAreaHeight
		{
			get
			{
				int height = this.ClientAreaHeight - this.cachedHeadingAreaHeightResolved - this.ColumnGroupScrollBarHeightNoLayout;
				return Math.Max(0, height);
			}
		}

		// The heading height without forcing the all day events to be laid out again.
		private int cachedHeadingAreaHeightResolved
		{
			get { return this.HeadingAreaHeight; }
		}

		private int ColumnGroupScrollBarHeightNoLayout
		{
			get { return this.LogicalColumnCount > 1 && this.preferredColumnWidth > 0 && this.NeedColumnGroupScrollBar ? SystemInformation.HorizontalScrollBarHeight : 0; }
		}

		internal int DayAreaWidth
		{
			get
			{
				UIElement root = this.mainElement;
				Rectangle r = root != null ? root.RectInsideBorders : this.ClientRectangle;
				int width = r.Width - this.TimeSlotDescriptorAreaMetrics.ContainerWidth - SystemInformation.VerticalScrollBarWidth;
				return Math.Max(0, width);
			}
		}

		internal bool ShowMoreItemsUpIndicator;
		internal bool ShowMoreItemsDownIndicator;

		internal Image MoreItemsUpImage
		{
			get
			{
				if (this.moreItemsImagesDirty)
					this.CreateMoreItemsImages();
				return this.moreItemsUpImage;
			}
		}

		internal Image MoreItemsDownImage
		{
			get
			{
				if (this.moreItemsImagesDirty)
					this.CreateMoreItemsImages();
				return this.moreItemsDownImage;
			}
		}

		// Draws the two arrows plainly: a filled triangle pointing up, and one pointing down.
		private void CreateMoreItemsImages()
		{
			this.moreItemsImagesDirty = false;
			if (this.moreItemsUpImage != null)
				this.moreItemsUpImage.Dispose();
			if (this.moreItemsDownImage != null)
				this.moreItemsDownImage.Dispose();

			Color color = SystemColors.ControlText;
			this.moreItemsUpImage = CreateArrowImage(color, true);
			this.moreItemsDownImage = CreateArrowImage(color, false);
		}

		private static Image CreateArrowImage(Color color, bool up)
		{
			Bitmap bitmap = new Bitmap(9, 5);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Brush brush = new SolidBrush(color))
			{
				g.Clear(Color.Transparent);
				Point[] points = up
					? new Point[] { new Point(0, 4), new Point(8, 4), new Point(4, 0) }
					: new Point[] { new Point(0, 0), new Point(8, 0), new Point(4, 4) };
				g.FillPolygon(brush, points);
			}
			return bitmap;
		}

		internal bool AppointmentShadowVisibleResolved
		{
			get { return this.appointmentShadowVisible && this.ViewStyleResolved == ViewStyle.Office2007; }
		}

		internal bool CurrentTimeIndicatorVisibleResolved { get { return this.currentTimeIndicatorVisible; } }

		internal Color IdleTimeBarColor
		{
			get { return this.idleTimeBarColor.IsEmpty ? SystemColors.Window : this.idleTimeBarColor; }
			set { this.idleTimeBarColor = value; this.Invalidate(); }
		}

		#endregion Layout metrics

		#region Appointments in the day

		internal AllDayEventManager AllDayEventManager
		{
			get
			{
				if (this.allDayEventManager == null)
					this.allDayEventManager = new AllDayEventManager(this);
				return this.allDayEventManager;
			}
		}

		internal AppointmentResizeData AppointmentResizeData
		{
			get
			{
				if (this.appointmentResizeData == null)
					this.appointmentResizeData = new AppointmentResizeData();
				return this.appointmentResizeData;
			}
		}

		internal InPlaceAppointmentEditManager InPlaceApptEditManager
		{
			get
			{
				if (this.inPlaceApptEditManager == null)
					this.inPlaceApptEditManager = new InPlaceAppointmentEditManager(this);
				return this.inPlaceApptEditManager;
			}
		}

		/// <summary>The appointment made by typing on a selected time slot, while it is being edited.</summary>
		internal Appointment AutoCreatedAppointment
		{
			get { return this.autoCreatedAppointment; }
			set { this.autoCreatedAppointment = value; }
		}

		/// <summary>An all day event, or one that spans a day or more, shows in the all day event area.</summary>
		internal bool DisplayAppointmentInAllDayEventArea(Appointment appointment)
		{
			if (appointment == null)
				return false;
			if (appointment.AllDayEvent)
				return true;
			return appointment.EndDateTime.Subtract(appointment.StartDateTime) >= TimeSpan.FromDays(1);
		}

		/// <summary>The part of the appointment that falls on the logical day of the date.</summary>
		internal DateTime GetStartingDateTimeForAppointmentOnDay(Appointment appointment, DateTime date)
		{
			DateTime dayStart, dayEnd;
			this.CalendarInfo.GetLogicalDayExtent(date, out dayStart, out dayEnd);
			return appointment.StartDateTime > dayStart ? appointment.StartDateTime : dayStart;
		}

		internal DateTime GetEndingDateTimeForAppointmentOnDay(Appointment appointment, DateTime date)
		{
			DateTime dayStart, dayEnd;
			this.CalendarInfo.GetLogicalDayExtent(date, out dayStart, out dayEnd, false);
			return appointment.EndDateTime < dayEnd ? appointment.EndDateTime : dayEnd;
		}

		internal int GetStartingTimeSlotIndexForAppointmentOnDate(Appointment appointment, DateTime date)
		{
			int start, end;
			this.GetTimeSlotIndexForAppointmentOnDate(appointment, date, out start, out end);
			return start;
		}

		internal int GetEndingTimeSlotIndexForAppointmentOnDate(Appointment appointment, DateTime date)
		{
			int start, end;
			this.GetTimeSlotIndexForAppointmentOnDate(appointment, date, out start, out end);
			return end;
		}

		/// <summary>The first and last time slots that the appointment covers on the logical day of the date.</summary>
		internal void GetTimeSlotIndexForAppointmentOnDate(Appointment appointment, DateTime date, out int startingTimeSlot, out int endingTimeSlot)
		{
			DateTime start = this.GetStartingDateTimeForAppointmentOnDay(appointment, date);
			DateTime end = this.GetEndingDateTimeForAppointmentOnDay(appointment, date);
			DateTime dayStart, dayEnd;
			this.CalendarInfo.GetLogicalDayExtent(date, out dayStart, out dayEnd);

			int interval = (int)this.TimeSlotInterval;
			int last = Math.Max(0, this.TimeSlots.Count - 1);

			startingTimeSlot = (int)(start.Subtract(dayStart).TotalMinutes / interval);
			// The end is exclusive: an appointment that ends on a slot boundary does not reach
			// into the next slot.
			double endMinutes = end.Subtract(dayStart).TotalMinutes;
			endingTimeSlot = endMinutes <= 0 ? 0 : (int)Math.Ceiling(endMinutes / interval) - 1;

			startingTimeSlot = Math.Max(0, Math.Min(last, startingTimeSlot));
			endingTimeSlot = Math.Max(startingTimeSlot, Math.Min(last, endingTimeSlot));
		}

		#endregion Appointments in the day

		#region Time slot selection

		/// <summary>True when the time is in the selected time slot range of the owner.</summary>
		internal bool IsDateTimeInSelectedTimeSlotRange(DateTime dateTime, Owner owner)
		{
			if (this.selectedTimeSlotRangeStart == DateTime.MinValue)
				return false;
			if (this.IsAppointmentGroupingInEffect && owner != this.selectedTimeSlotRangeOwner)
				return false;
			return dateTime >= this.selectedTimeSlotRangeStart && dateTime < this.selectedTimeSlotRangeEnd;
		}

		/// <summary>Selects the time slots from start to end, for the owner.</summary>
		internal void SelectTimeSlotRange(DateTime start, DateTime end, Owner owner)
		{
			if (end < start)
			{
				DateTime t = start;
				start = end;
				end = t;
			}
			this.selectedTimeSlotRangeStart = start;
			this.selectedTimeSlotRangeEnd = end;
			this.selectedTimeSlotRangeOwner = owner;
			this.Invalidate();
		}

		internal void ClearSelectedTimeSlotRange()
		{
			this.selectedTimeSlotRangeStart = DateTime.MinValue;
			this.selectedTimeSlotRangeEnd = DateTime.MinValue;
			this.selectedTimeSlotRangeOwner = null;
			this.Invalidate();
		}

		internal DateTime SelectedTimeSlotRangeStart { get { return this.selectedTimeSlotRangeStart; } }

		internal DateTime SelectedTimeSlotRangeEnd { get { return this.selectedTimeSlotRangeEnd; } }

		#endregion Time slot selection

		#region State

		/// <summary>True when the state is in effect.</summary>
		internal bool IsStateActive(UltraDayViewState state)
		{
			return (this.CurrentState & state) == state;
		}

		internal void SetStateActive(UltraDayViewState state, bool active)
		{
			if (active)
				this.activeStates[state] = true;
			else
				this.activeStates.Remove(state);
		}

		/// <summary>The states the key mappings test.</summary>
		internal UltraDayViewState CurrentState
		{
			get
			{
				UltraDayViewState state = UltraDayViewState.None;
				foreach (UltraDayViewState s in this.activeStates.Keys)
					state |= s;

				if (this.editModeActivity != null)
					state |= UltraDayViewState.AppointmentInEdit;
				if (this.CalendarInfo != null && this.CalendarInfo.SelectedAppointments.Count > 0)
					state |= UltraDayViewState.AppointmentsSelected;
				if (this.selectedTimeSlotRangeStart != DateTime.MinValue)
					state |= UltraDayViewState.TimeSlotSelected;
				if (this.selectedVisibleDays != null && this.selectedVisibleDays.Count > 0)
					state |= UltraDayViewState.VisibleDaySelected;
				if (this.appointmentDragData != null)
					state |= UltraDayViewState.DraggingAppointments;
				if (this.appointmentResizeData != null && this.appointmentResizeData.Resizing)
					state |= UltraDayViewState.ResizingAppointment;
				if (this.IsAppointmentGroupingInEffect)
					state |= UltraDayViewState.Grouping;
				if (this.autoCreatedAppointment != null)
					state |= UltraDayViewState.AutoAppointmentCreate;

				UltraCalendarInfo info = this.CalendarInfo;
				if (info != null && this.VisibleDays.Count > 0)
				{
					DateTime last = this.VisibleDays[this.VisibleDays.Count - 1].Date;
					DateTime first = this.VisibleDays[0].Date;
					if (last < info.MaxDate)
						state |= UltraDayViewState.NextDayIsInMinMaxRange;
					if (first > info.MinDate)
						state |= UltraDayViewState.PreviousDayIsInMinMaxRange;
				}
				return state;
			}
		}

		#endregion State

		#region Appearance

		internal void ResolveTimeSlotAppearance(TimeSlot timeSlot, DateTime date, Owner owner, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			bool working = timeSlot != null && this.IsTimeSlotInWorkingHour(timeSlot, owner, date);
			bool selected = timeSlot != null && this.IsDateTimeInSelectedTimeSlotRange(date.Date.Add(timeSlot.StartTime.TimeOfDay), owner);
			if (selected)
			{
				SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Highlight);
				SetColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.HighlightText);
			}

			Color border = working ? this.DefaultWorkingHourTimeSlotBorderColor : this.DefaultNonWorkingHourTimeSlotBorderColor;
			if (!border.IsEmpty)
				SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, border);

			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, working ? Color.FromArgb(255, 255, 213) : Color.FromArgb(255, 244, 188));
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, working ? Color.FromArgb(243, 228, 177) : Color.FromArgb(243, 228, 177));
			this.ResolveGeneralAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveDayAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, DateTime date, Owner owner)
		{
			UltraCalendarLook look = this.CalendarLook;
			if (look != null && look.HasDayAppearance)
				look.DayAppearance.MergeData(ref appearance, ref requestedProps);
			this.ResolveGeneralAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveTimeSlotDescriptorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Control);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.ControlText);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, SystemColors.ControlDark);
			this.ResolveGeneralAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveMinuteElementAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveTimeSlotDescriptorAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveTimeZoneLabelElementAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveTimeSlotDescriptorAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveAllDayEventAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.ControlDark);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, SystemColors.ControlDarkDark);
			this.ResolveGeneralAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveAllDayEventAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, DateTime date, Owner owner, bool displayAsSelected)
		{
			if (displayAsSelected)
			{
				SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Highlight);
				SetColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.HighlightText);
			}
			this.ResolveAllDayEventAreaAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveAllDayEventAppearance(object allDayEvent, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Appointment appointment = allDayEvent as Appointment;
			if (appointment != null)
			{
				this.ResolveAppointmentAppearance(appointment, ref appearance, ref requestedProps);
				return;
			}

			UltraCalendarLook look = this.CalendarLook;
			if (look != null && look.HasHolidayAppearance)
				look.HolidayAppearance.MergeData(ref appearance, ref requestedProps);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Window);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.WindowText);
			SetColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, SystemColors.WindowFrame);
			this.ResolveGeneralAppearance(ref appearance, ref requestedProps);
		}

		private static void SetColor(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags flag, Color color)
		{
			if ((requestedProps & flag) == 0)
				return;
			switch (flag)
			{
				case AppearancePropFlags.BackColor: appearance.BackColor = color; break;
				case AppearancePropFlags.ForeColor: appearance.ForeColor = color; break;
				case AppearancePropFlags.BorderColor: appearance.BorderColor = color; break;
			}
			requestedProps &= ~flag;
		}

		#endregion Appearance

		#region ISelectionManager

		Control ISelectionManager.GetControl() { return this; }

		ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item)
		{
			if (item is Appointment)
				return new SelectionStrategyExtended(this);
			return new SelectionStrategyExtended(this);
		}

		ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item)
		{
			if (item is SelectableTimeSlot)
				return this.timeSlotPivot;
			if (item is Appointment)
				return this.appointmentPivot;
			if (item is Holiday)
				return this.holidayPivot;
			if (item is VisibleDay)
				return this.visibleDayPivot;
			return null;
		}

		void ISelectionManager.SetPivotItem(ISelectableItem item, bool isRangeSelect)
		{
			if (isRangeSelect)
				return;
			if (item is SelectableTimeSlot)
				this.timeSlotPivot = (SelectableTimeSlot)item;
			else if (item is Appointment)
				this.appointmentPivot = (Appointment)item;
			else if (item is Holiday)
				this.holidayPivot = (Holiday)item;
			else if (item is VisibleDay)
				this.visibleDayPivot = (VisibleDay)item;
		}

		bool ISelectionManager.ActivateItem(ISelectableItem item)
		{
			Appointment appointment = item as Appointment;
			if (appointment != null && appointment.Owner != null && this.IsAppointmentGroupingInEffect)
				this.ActiveOwner = appointment.Owner;
			SelectableTimeSlot slot = item as SelectableTimeSlot;
			if (slot != null && slot.Owner != null && this.IsAppointmentGroupingInEffect)
				this.ActiveOwner = slot.Owner;
			return true;
		}

		bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection)
		{
			return this.SelectItem(item, clearExistingSelection, false);
		}

		private bool SelectItem(ISelectableItem item, bool clearExistingSelection, bool range)
		{
			UltraCalendarInfo info = this.CalendarInfo;
			SelectableTimeSlot slot = item as SelectableTimeSlot;
			if (slot != null)
			{
				if (info != null && clearExistingSelection)
					info.SelectedAppointments.Clear();
				this.SelectedVisibleDays.Clear();
				SelectableTimeSlot pivot = range ? this.timeSlotPivot : null;
				if (pivot != null && pivot.Owner == slot.Owner && pivot.StartDateTime.Date == slot.StartDateTime.Date)
					this.SelectTimeSlotRange(
						pivot.StartDateTime < slot.StartDateTime ? pivot.StartDateTime : slot.StartDateTime,
						pivot.EndDateTime > slot.EndDateTime ? pivot.EndDateTime : slot.EndDateTime,
						slot.Owner);
				else
					this.SelectTimeSlotRange(slot.StartDateTime, slot.EndDateTime, slot.Owner);
				return true;
			}

			Appointment appointment = item as Appointment;
			if (appointment != null && info != null)
			{
				if (clearExistingSelection)
				{
					info.SelectedAppointments.Clear();
					this.ClearSelectedTimeSlotRange();
				}
				if (!info.SelectedAppointments.Contains(appointment))
					info.SelectedAppointments.Add(appointment);
				this.DirtyChildElementsOfControl();
				return true;
			}

			VisibleDay day = item as VisibleDay;
			if (day != null)
			{
				if (clearExistingSelection)
				{
					this.SelectedVisibleDays.Clear();
					this.ClearSelectedTimeSlotRange();
					if (info != null)
						info.SelectedAppointments.Clear();
				}
				if (!this.SelectedVisibleDays.Exists(day.Date))
					this.SelectedVisibleDays.Add(day.Date);
				this.DirtyChildElementsOfControl();
				return true;
			}

			return false;
		}

		bool ISelectionManager.UnselectItem(ISelectableItem item, bool clearExistingSelection)
		{
			UltraCalendarInfo info = this.CalendarInfo;
			Appointment appointment = item as Appointment;
			if (appointment != null && info != null)
			{
				info.SelectedAppointments.Remove(appointment);
				this.DirtyChildElementsOfControl();
				return true;
			}

			SelectableTimeSlot slot = item as SelectableTimeSlot;
			if (slot != null)
			{
				this.ClearSelectedTimeSlotRange();
				return true;
			}

			VisibleDay day = item as VisibleDay;
			if (day != null)
			{
				int index = this.SelectedVisibleDays.IndexOf(day.Date);
				if (index >= 0)
					this.SelectedVisibleDays.RemoveAt(index);
				this.DirtyChildElementsOfControl();
				return true;
			}
			return false;
		}

		bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection)
		{
			return this.SelectItem(item, clearExistingSelection, true);
		}

		bool ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection)
		{
			return ((ISelectionManager)this).UnselectItem(item, clearExistingSelection);
		}

		bool ISelectionManager.IsItemSelectableWithCurrentSelection(ISelectableItem item)
		{
			return item != null && item.IsSelectable;
		}

		bool ISelectionManager.IsMaxSelectedItemsExceeded(ISelectableItem item) { return false; }

		void ISelectionManager.SetInitialSelection(ISelectableItem item) { }

		void ISelectionManager.ClearInitialSelection() { }

		void ISelectionManager.EnterSnakingMode(ISelectableItem item) { }

		void ISelectionManager.TranslateItem(ref ISelectableItem item) { }

		ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem)
		{
			TimeSlotUIElement element = this.TimeSlotNearestPoint(point, false);
			if (element == null)
				return lastItem;
			DayUIElement dayElement = element.GetAncestor(typeof(DayUIElement)) as DayUIElement;
			VisibleDay visibleDay = dayElement == null ? null : dayElement.VisibleDay;
			return new SelectableTimeSlot(this, element.StartDateTime, element.EndDateTime, SelectableTimeSlotType.TimeSlotSelection, element.OverallPosition, element.Owner, visibleDay);
		}

		bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition)
		{
			if (item is SelectableTimeSlot)
				this.SetStateActive(UltraDayViewState.SelectingTimeSlots, true);
			return true;
		}

		void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo) { }

		void ISelectionManager.OnDragEnd(bool cancelled)
		{
			this.SetStateActive(UltraDayViewState.SelectingTimeSlots, false);
		}

		void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo)
		{
			this.SetStateActive(UltraDayViewState.SelectingTimeSlots, false);
		}

		bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mouseLoc, ref int timerInterval) { return false; }

		bool ISelectionManager.DoesDragNeedScrollVertical(Point mouseLoc, ref int timerInterval)
		{
			Rectangle r = this.ClientRectangle;
			int top = this.HeadingAreaHeight;
			return (mouseLoc.Y < top && this.FirstVisibleTimeSlotIndex > 0) ||
				(mouseLoc.Y > r.Bottom && this.LastVisibleTimeSlotIndex < this.TimeSlots.Count - 1);
		}

		void ISelectionManager.DoDragScrollHorizontal(int timerInterval) { }

		void ISelectionManager.DoDragScrollVertical(int timerInterval)
		{
			Point pt = this.PointToClient(Control.MousePosition);
			int index = pt.Y < this.HeadingAreaHeight ? this.FirstVisibleTimeSlotIndex - 1 : this.FirstVisibleTimeSlotIndex + 1;
			if (index >= 0 && index < this.TimeSlots.Count)
				this.FirstVisibleTimeSlot = this.TimeSlots[index];
		}

		#endregion ISelectionManager
	}
}
