// Stand-in for the absent parts of Infragistics' day view: the members of the day view's time
// slots, columns, clock image and UI elements that the day view's files call, written from those
// callers. The elements position their children plainly: headers on top, one column per day.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class TimeSlot
	{
		private TimeSlotsCollection collection;
		private int index;
		private DateTime startTime;
		private TimeSpan timeSpanned;
		private TimeSpan offsetFromDayStart;

		internal TimeSlot(TimeSlotsCollection collection, int index, DateTime startTime, TimeSpan timeSpanned, TimeSpan offsetFromDayStart)
		{
			this.collection = collection;
			this.index = index;
			this.startTime = startTime;
			this.timeSpanned = timeSpanned;
			this.offsetFromDayStart = offsetFromDayStart;
		}

		/// <summary>The position of the slot in the logical day.</summary>
		public int Index { get { return this.index; } }

		/// <summary>The time of day the slot starts at.</summary>
		public DateTime StartTime { get { return this.startTime; } }

		/// <summary>The time of day the slot ends at.</summary>
		public DateTime EndTime { get { return this.startTime.Add(this.timeSpanned); } }

		/// <summary>The length of the slot.</summary>
		public TimeSpan TimeSpanned { get { return this.timeSpanned; } }

		/// <summary>How far the slot starts from the start of the logical day.</summary>
		internal TimeSpan OffsetFromDayStart { get { return this.offsetFromDayStart; } }

		/// <summary>True when an appointment of the owner falls in this slot on the date.</summary>
		public bool HasActivity(DateTime date, Owner owner)
		{
			UltraDayView dayView = this.collection.DayView;
			UltraCalendarInfo info = dayView == null ? null : dayView.CalendarInfo;
			if (info == null)
				return false;

			DateTime dayStart, dayEnd;
			info.GetLogicalDayExtent(date, out dayStart, out dayEnd);
			DateTime start = dayStart.Add(this.offsetFromDayStart);
			DateTime end = start.Add(this.timeSpanned);

			foreach (Appointment appointment in info.GetAppointmentsInRange(start, end, owner))
			{
				if (appointment.StartDateTime < end && appointment.EndDateTime > start && !dayView.DisplayAppointmentInAllDayEventArea(appointment))
					return true;
			}
			return false;
		}
	}

	public partial class TimeSlotsCollection : IEnumerable
	{
		// The date that the slots' times of day are kept on.
		private static readonly DateTime baseDate = new DateTime(2000, 1, 1);

		private UltraDayView dayView;
		private ArrayList slots = new ArrayList();

		internal TimeSlotsCollection(UltraDayView dayView, TimeSlotInterval interval, bool additionalTimeZone)
		{
			this.dayView = dayView;

			UltraCalendarInfo info = dayView == null ? null : dayView.CalendarInfo;
			TimeSpan dayOffset = info == null ? TimeSpan.Zero : info.LogicalDayOffset;
			int minutes = Math.Max(1, (int)interval);

			DateTime dayStart = baseDate.Add(dayOffset);
			if (additionalTimeZone && dayView != null)
			{
				// The same slots, labelled with the times of the additional time zone.
				DateTime shifted = dayStart;
				dayView.ApplyAdditionalTimeZoneOffset(ref shifted);
				dayStart = baseDate.Add(shifted.TimeOfDay);
			}

			// The first slot runs only to the next interval boundary when the day starts mid-interval.
			int firstLength = dayOffset.Minutes % minutes == 0 ? minutes : minutes - dayOffset.Minutes % minutes;
			TimeSpan offset = TimeSpan.Zero;
			int index = 0;
			while (offset < TimeSpan.FromDays(1))
			{
				int length = index == 0 ? firstLength : minutes;
				TimeSpan span = TimeSpan.FromMinutes(Math.Min(length, TimeSpan.FromDays(1).Subtract(offset).TotalMinutes));
				this.slots.Add(new TimeSlot(this, index, dayStart.Add(offset), span, offset));
				offset = offset.Add(span);
				index++;
			}
		}

		internal UltraDayView DayView { get { return this.dayView; } }

		public int Count { get { return this.slots.Count; } }

		public TimeSlot this[int index] { get { return (TimeSlot)this.slots[index]; } }

		public IEnumerator GetEnumerator() { return this.slots.GetEnumerator(); }

		/// <summary>The index of the slot that holds the time of day of the date; -1 with no slots.</summary>
		public int GetTimeSlotFromTime(DateTime dateTime)
		{
			if (this.slots.Count == 0)
				return -1;

			UltraCalendarInfo info = this.dayView == null ? null : this.dayView.CalendarInfo;
			TimeSpan dayOffset = info == null ? TimeSpan.Zero : info.LogicalDayOffset;
			TimeSpan intoDay = dateTime.TimeOfDay.Subtract(dayOffset);
			if (intoDay < TimeSpan.Zero)
				intoDay = intoDay.Add(TimeSpan.FromDays(1));

			for (int i = this.slots.Count - 1; i >= 0; i--)
			{
				if (((TimeSlot)this.slots[i]).OffsetFromDayStart <= intoDay)
					return i;
			}
			return 0;
		}
	}

	public partial class SelectableTimeSlot : ISelectableItem
	{
		private UltraDayView dayView;
		private DateTime startDateTime;
		private DateTime endDateTime;
		private SelectableTimeSlotType type;
		private int overallPosition;
		private Owner owner;
		private VisibleDay visibleDay;

		internal SelectableTimeSlot(UltraDayView dayView, DateTime startDateTime, DateTime endDateTime, SelectableTimeSlotType type, int overallPosition, Owner owner, VisibleDay visibleDay)
		{
			this.dayView = dayView;
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;
			this.type = type;
			this.overallPosition = overallPosition;
			this.owner = owner;
			this.visibleDay = visibleDay;
		}

		public DateTime StartDateTime { get { return this.startDateTime; } }
		public DateTime EndDateTime { get { return this.endDateTime; } }
		public Owner Owner { get { return this.owner; } }
		public VisibleDay VisibleDay { get { return this.visibleDay; } }
		internal SelectableTimeSlotType Type { get { return this.type; } }
		internal int OverallPosition { get { return this.overallPosition; } }

		/// <summary>True when the element shows this slot: same start and owner.</summary>
		internal bool IsAssociatedWith(TimeSlotUIElement element)
		{
			return element != null && element.StartDateTime == this.startDateTime && element.Owner == this.owner;
		}

		public bool IsSelected { get { return this.dayView != null && this.dayView.IsDateTimeInSelectedTimeSlotRange(this.startDateTime, this.owner); } }
		public bool IsSelectable { get { return true; } }
		public bool IsDraggable { get { return false; } }
		public bool IsTabStop { get { return true; } }
	}

	public partial class Clock
	{
		/// <summary>A clock face of the given size showing the time, in the given colours.</summary>
		internal static Image GetClockImage(DateTime time, int size, Color backColor, Color foreColor)
		{
			size = Math.Max(8, size);
			Bitmap bitmap = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.Transparent);
				Color fore = foreColor.IsEmpty ? SystemColors.WindowText : foreColor;
				Color back = backColor.IsEmpty || backColor == Color.Transparent ? SystemColors.Window : backColor;
				Rectangle face = new Rectangle(0, 0, size - 1, size - 1);
				using (Brush brush = new SolidBrush(back))
					g.FillEllipse(brush, face);
				using (Pen pen = new Pen(fore))
				{
					g.DrawEllipse(pen, face);
					PointF center = new PointF((size - 1) / 2f, (size - 1) / 2f);
					double hourAngle = ((time.Hour % 12) + time.Minute / 60.0) * Math.PI / 6 - Math.PI / 2;
					double minuteAngle = time.Minute * Math.PI / 30 - Math.PI / 2;
					float hourLength = size * 0.25f;
					float minuteLength = size * 0.38f;
					g.DrawLine(pen, center, new PointF(center.X + (float)(Math.Cos(hourAngle) * hourLength), center.Y + (float)(Math.Sin(hourAngle) * hourLength)));
					g.DrawLine(pen, center, new PointF(center.X + (float)(Math.Cos(minuteAngle) * minuteLength), center.Y + (float)(Math.Sin(minuteAngle) * minuteLength)));
				}
			}
			return bitmap;
		}

		/// <summary>A clock face in the appearance's colours, as high as a line of its font.</summary>
		internal static Image GetClockImage(DateTime time, AppearanceData appearance)
		{
			int size = Control.DefaultFont.Height;
			if (appearance.FontData != null && appearance.FontData.SizeInPoints > 0)
			{
				using (Font f = new Font(string.IsNullOrEmpty(appearance.FontData.Name) ? Control.DefaultFont.FontFamily.Name : appearance.FontData.Name, appearance.FontData.SizeInPoints))
					size = f.Height;
			}
			return GetClockImage(time, size, appearance.BackColor, appearance.ForeColor);
		}
	}

	public partial class SymbolCharactersUIElement
	{
		private Appointment appointment;
		private string symbols = string.Empty;

		public SymbolCharactersUIElement(UIElement parent, Appointment appointment) : base(parent)
		{
			this.Initialize(appointment, null);
		}

		/// <summary>Takes the appointment whose symbols show: recurrence and reminder.</summary>
		internal void Initialize(Appointment appointment, object context)
		{
			this.appointment = appointment;
			string s = string.Empty;
			if (appointment != null)
			{
				if (appointment.IsRecurringAppointmentRoot || appointment.RecurringAppointmentRoot != null)
					s += "\u21BB";
				if (appointment.Reminder != null && appointment.Reminder.Enabled)
					s += "\u266A";
			}
			this.symbols = s;
			this.PrimaryContext = appointment;
		}

		internal Size GetSize() { return this.GetSize(0); }

		/// <summary>The size the symbols take; 0 wide when there are none.</summary>
		internal Size GetSize(int height)
		{
			if (this.symbols.Length == 0)
				return Size.Empty;
			Size size = TextRenderer.MeasureText(this.symbols, Control.DefaultFont);
			if (height > 0)
				size.Height = Math.Min(size.Height, height);
			return size;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.symbols.Length > 0)
				drawParams.DrawString(this.symbols, this.RectInsideBorders);
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public partial class InViewColumn
	{
		private DateTime date;
		private Owner owner;
		private int index;
		private DayViewGroupingStyle groupingStyle;

		internal InViewColumn(DateTime date, Owner owner, int index, DayViewGroupingStyle groupingStyle)
		{
			this.date = date.Date;
			this.owner = owner;
			this.index = index;
			this.groupingStyle = groupingStyle;
		}

		public DateTime Date { get { return this.date; } }
		public Owner Owner { get { return this.owner; } }
		public int Index { get { return this.index; } }

		internal bool ShowMoreItemsUpIndicator;
		internal bool ShowMoreItemsDownIndicator;

		/// <summary>Columns share a group when they share the owner (date within owner) or the date (owner within date).</summary>
		internal bool IsInSameGroup(DateTime date, Owner owner)
		{
			switch (this.groupingStyle)
			{
				case DayViewGroupingStyle.DateWithinOwner:
					return this.owner == owner;
				case DayViewGroupingStyle.OwnerWithinDate:
					return this.date == date.Date;
				default:
					return true;
			}
		}

		internal bool IsInSameGroup(InViewColumn column)
		{
			return column != null && this.IsInSameGroup(column.Date, column.Owner);
		}

		/// <summary>True when the all day event falls on this column's date (and owner when grouping).</summary>
		internal bool IsAllDayEventInColumn(AllDayEvent allDayEvent)
		{
			if (allDayEvent == null || !allDayEvent.IsDateInRange(this.date))
				return false;
			if (this.groupingStyle == DayViewGroupingStyle.NoGrouping)
				return true;
			Appointment appointment = allDayEvent.EventReference as Appointment;
			return appointment == null || appointment.Owner == this.owner;
		}
	}

	public partial class InViewColumnsCollection : IEnumerable
	{
		private ArrayList list = new ArrayList();
		private int version;

		internal InViewColumnsCollection(int version) { this.version = version; }

		internal int Version { get { return this.version; } }

		public int Count { get { return this.list.Count; } }

		public InViewColumn this[int index] { get { return (InViewColumn)this.list[index]; } }

		internal void Add(InViewColumn column) { this.list.Add(column); }

		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	public partial class UltraDayViewUIElement
	{
		private ScrollBarInfo timeSlotScrollBar;

		public UltraDayViewUIElement(UltraDayView dayView) : base(dayView) { }

		internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

		/// <summary>Runs the key's mapped action through the control's key mappings.</summary>
		internal bool ProcessKeyDown(KeyEventArgs e) { return this.ProcessKeyDown(e.KeyData); }

		/// <summary>The whole view is laid out again: the columns, time slots and appointments follow the view's state.</summary>
		public override void DirtyChildElements(bool invalidate)
		{
			Utilities.DirtyDescendants(this);
			base.DirtyChildElements(invalidate);
		}

		protected override void PositionChildElements()
		{
			UltraDayView dayView = this.DayView;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle r = this.RectInsideBorders;
			int scrollWidth = SystemInformation.VerticalScrollBarWidth;

			MainUIElement main = (MainUIElement)UIElement.ExtractExistingElement(oldElements, typeof(MainUIElement), true);
			if (main == null)
				main = new MainUIElement(this);
			Rectangle mainRect = r;
			mainRect.Width = Math.Max(0, r.Width - scrollWidth);
			main.Rect = mainRect;
			this.ChildElements.Add(main);

			if (this.timeSlotScrollBar == null)
			{
				this.timeSlotScrollBar = new ScrollBarInfo(dayView, Orientation.Vertical, dayView.Appearances);
				this.timeSlotScrollBar.Scroll += new ScrollEventHandler(this.OnTimeSlotScroll);
			}
			int visible = Math.Max(1, dayView.TotalVisibleTimeSlots);
			this.timeSlotScrollBar.Minimum = 0;
			this.timeSlotScrollBar.Maximum = Math.Max(0, dayView.TimeSlots.Count - 1);
			this.timeSlotScrollBar.LargeChange = visible;
			this.timeSlotScrollBar.SmallChange = 1;
			this.timeSlotScrollBar.Value = dayView.FirstVisibleTimeSlotIndex;
			this.timeSlotScrollBar.Enabled = dayView.NeedTimeSlotScrollBar;

			ScrollBarUIElement bar = (ScrollBarUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);
			if (bar == null)
				bar = new ScrollBarUIElement(this, this.timeSlotScrollBar);
			Rectangle barRect = r;
			barRect.X = mainRect.Right;
			barRect.Y += dayView.HeadingAreaHeight;
			barRect.Width = scrollWidth;
			barRect.Height = Math.Max(0, dayView.DayAreaHeight);
			bar.Rect = barRect;
			this.ChildElements.Add(bar);
		}

		private void OnTimeSlotScroll(object sender, ScrollEventArgs e)
		{
			UltraDayView dayView = this.DayView;
			if (e.NewValue >= 0 && e.NewValue < dayView.TimeSlots.Count)
				dayView.FirstVisibleTimeSlot = dayView.TimeSlots[e.NewValue];
		}
	}

	public partial class GroupUIElement
	{
		private UltraDayView dayView;
		private DateTime firstColumnDate;
		private Owner firstColumnOwner;

		public GroupUIElement(UIElement parent, UltraDayView dayView, DateTime date, Owner owner) : base(parent)
		{
			this.dayView = dayView;
			this.Initialize(date, owner);
		}

		internal void Initialize(DateTime date, Owner owner)
		{
			this.firstColumnDate = date.Date;
			this.firstColumnOwner = owner;
			this.PrimaryContext = owner;
		}

		internal DateTime FirstColumnDate { get { return this.firstColumnDate; } }
		internal Owner FirstColumnOwner { get { return this.firstColumnOwner; } }

		/// <summary>The first in-view column of this group.</summary>
		internal InViewColumn FirstColumn
		{
			get
			{
				foreach (InViewColumn column in this.dayView.InViewColumns)
					if (column.Date == this.firstColumnDate && column.Owner == this.firstColumnOwner)
						return column;
				return null;
			}
		}

		public override AccessibleObject AccessibilityInstance
		{
			get { return this.dayView.AccessibilityObject; }
		}

		/// <summary>The group's header on top (the owner or the date), then its day headers and day columns.</summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle r = this.RectInsideBorders;
			int headerHeight = this.dayView.Font.Height + 6;

			TextUIElement header = (TextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TextUIElement), true);
			if (header == null)
				header = new TextUIElement(this, null);
			header.Text = this.dayView.GroupingStyle == DayViewGroupingStyle.OwnerWithinDate
				? this.firstColumnDate.ToLongDateString()
				: (this.firstColumnOwner == null ? string.Empty : this.firstColumnOwner.Name);
			header.TextHAlign = HAlign.Center;
			header.TextVAlign = VAlign.Middle;
			header.Rect = new Rectangle(r.X, r.Y, r.Width, headerHeight);
			this.ChildElements.Add(header);

			Rectangle rest = new Rectangle(r.X, r.Y + headerHeight, r.Width, Math.Max(0, r.Height - headerHeight));
			DayColumnLayout.Position(this, oldElements, this.dayView, rest, this.firstColumnDate, this.firstColumnOwner, true);
		}
	}

	/// <summary>Lays out, for the columns of one group (or all columns), the day headers, the all day
	/// event area and the day columns.</summary>
	internal static class DayColumnLayout
	{
		internal static void Position(UIElement parent, UIElementsCollection oldElements, UltraDayView dayView, Rectangle rect, DateTime groupDate, Owner groupOwner, bool grouped)
		{
			InViewColumnsCollection columns = dayView.InViewColumns;
			int headerHeight = dayView.Font.Height + 6;
			int allDayHeight = dayView.AllDayEventManager.AllDayEventAreaHeight;
			int dayAreaHeight = dayView.DayAreaHeight;
			int x = rect.X;

			if (!grouped)
			{
				// Headings mode: the parent is the heading area or the day area.
				if (parent is HeadingAreaUIElement)
				{
					for (int i = 0; i < columns.Count; i++)
					{
						InViewColumn column = columns[i];
						int width = dayView.GetColumnWidth(i);
						AddHeader(parent, oldElements, dayView, column, new Rectangle(x, rect.Y, width, headerHeight));
						x += width;
					}

					AllDayEventAreaUIElement area = (AllDayEventAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AllDayEventAreaUIElement), true);
					if (area == null)
						area = new AllDayEventAreaUIElement(parent);
					area.Rect = new Rectangle(rect.X, rect.Y + headerHeight, rect.Width, Math.Max(0, rect.Height - headerHeight));
					parent.ChildElements.Add(area);
				}
				else
				{
					for (int i = 0; i < columns.Count; i++)
					{
						int width = dayView.GetColumnWidth(i);
						AddDay(parent, oldElements, dayView, columns[i], i == 0, new Rectangle(x, rect.Y, width, rect.Height));
						x += width;
					}
				}
				return;
			}

			// Grouped: the headers, the all day event area and the days of this group's columns.
			int top = rect.Y;
			int groupWidth = 0;
			int startX = x;
			for (int i = 0; i < columns.Count; i++)
			{
				InViewColumn column = columns[i];
				if (!column.IsInSameGroup(groupDate, groupOwner))
					continue;
				int width = dayView.GetColumnWidth(i);
				AddHeader(parent, oldElements, dayView, column, new Rectangle(x, top, width, headerHeight));
				AddDay(parent, oldElements, dayView, column, groupWidth == 0, new Rectangle(x, top + headerHeight + allDayHeight, width, dayAreaHeight));
				x += width;
				groupWidth += width;
			}

			AllDayEventAreaUIElement groupArea = (AllDayEventAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AllDayEventAreaUIElement), true);
			if (groupArea == null)
				groupArea = new AllDayEventAreaUIElement(parent);
			groupArea.Rect = new Rectangle(startX, top + headerHeight, groupWidth, allDayHeight);
			parent.ChildElements.Add(groupArea);
		}

		private static void AddHeader(UIElement parent, UIElementsCollection oldElements, UltraDayView dayView, InViewColumn column, Rectangle rect)
		{
			int index = dayView.VisibleDays.IndexOf(column.Date);
			VisibleDay visibleDay = index < 0 ? null : dayView.VisibleDays[index];
			DayHeaderUIElement header = (DayHeaderUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayHeaderUIElement), true);
			if (header == null)
				header = new DayHeaderUIElement(parent, visibleDay, column.Date);
			else
				header.Initialize(visibleDay, column.Date);
			header.Rect = rect;
			parent.ChildElements.Add(header);
		}

		private static void AddDay(UIElement parent, UIElementsCollection oldElements, UltraDayView dayView, InViewColumn column, bool isFirst, Rectangle rect)
		{
			DayUIElement day = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);
			if (day == null || day.Date != column.Date || day.Owner != column.Owner)
				day = new DayUIElement(parent, isFirst, column.Date, column.Owner);
			day.Rect = rect;
			parent.ChildElements.Add(day);
		}
	}

	public partial class DayAreaUIElement
	{
		public DayAreaUIElement(UIElement parent) : base(parent) { }

		internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			DayColumnLayout.Position(this, oldElements, this.DayView, this.RectInsideBorders, DateTime.MinValue, null, false);
		}
	}

	public partial class HeadingAreaUIElement
	{
		public HeadingAreaUIElement(UIElement parent) : base(parent) { }

		internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			DayColumnLayout.Position(this, oldElements, this.DayView, this.RectInsideBorders, DateTime.MinValue, null, false);
		}
	}

	public partial class DayHeaderUIElement
	{
		private VisibleDay visibleDay;
		private DateTime date;

		public DayHeaderUIElement(UIElement parent, VisibleDay visibleDay, DateTime date) : base(parent)
		{
			this.Initialize(visibleDay, date);
		}

		internal void Initialize(VisibleDay visibleDay, DateTime date)
		{
			this.visibleDay = visibleDay;
			this.date = date.Date;
			this.PrimaryContext = visibleDay;
		}

		internal DateTime Date { get { return this.date; } }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraDayView dayView = this.Control as UltraDayView;
			UltraCalendarLook look = dayView == null ? null : dayView.CalendarLook;
			if (look != null && look.HasDayHeaderAppearance)
				look.DayHeaderAppearance.MergeData(ref appearance, ref requestedProps);
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = this.date == DateTime.Today ? Color.FromArgb(255, 213, 141) : SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			string text = this.date.ToLongDateString();
			if (TextRenderer.MeasureText(text, drawParams.Font).Width > r.Width)
				text = this.date.ToShortDateString();
			drawParams.DrawString(text, r);
		}
	}

	public partial class AppointmentLocationTextUIElement
	{
		public AppointmentLocationTextUIElement(UIElement parent, string text) : base(parent, text) { }
	}

	public partial class HourUIElement
	{
		public HourUIElement(UIElement parent) : base(parent, null) { }

		/// <summary>True when the hour may be drawn in the large font.</summary>
		internal bool AllowLargeFont { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (!this.AllowLargeFont)
			{
				base.DrawForeground(ref drawParams);
				return;
			}
			Font font = drawParams.Font;
			using (Font large = new Font(font.FontFamily, font.SizeInPoints * 2))
			{
				Font old = drawParams.Font;
				drawParams.Font = large;
				drawParams.DrawString(this.Text, this.RectInsideBorders);
				drawParams.Font = old;
			}
		}
	}

	public partial class DateContinuationUIElement
	{
		private bool isStart;
		private DateTime dateTime;
		private bool clipTextAndImage;

		public DateContinuationUIElement(UIElement parent, bool isStart, DateTime dateTime, bool clipTextAndImage) : base(parent)
		{
			this.Initialize(isStart, dateTime, clipTextAndImage);
		}

		internal void Initialize(bool isStart, DateTime dateTime, bool clipTextAndImage)
		{
			this.isStart = isStart;
			this.dateTime = dateTime;
			this.clipTextAndImage = clipTextAndImage;
		}

		private string Text
		{
			get
			{
				string arrow = this.isStart ? "\u25C4 " : " \u25BA";
				if (this.clipTextAndImage)
					return this.isStart ? "\u25C4" : "\u25BA";
				string date = this.dateTime.ToString("d MMM");
				return this.isStart ? arrow + date : date + arrow;
			}
		}

		/// <summary>The width a marker takes: arrow and date when both markers fit in a third of the
		/// element each, else the arrow alone (clipTextAndImage).</summary>
		internal static int GetWidth(UltraDayView dayView, int availableWidth, ref AppearanceData appearance, bool first, bool last, out bool clipTextAndImage)
		{
			Font font = dayView.Font;
			int full = TextRenderer.MeasureText("\u25C4 " + DateTime.Today.ToString("d MMM"), font).Width;
			int markers = (first ? 0 : 1) + (last ? 0 : 1);
			clipTextAndImage = markers > 0 && full * markers > availableWidth / 3 * markers;
			if (clipTextAndImage)
				return Math.Min(availableWidth / Math.Max(1, markers), TextRenderer.MeasureText("\u25C4", font).Width);
			return full;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(this.Text, this.RectInsideBorders);
		}
	}

	public partial class TimeSlotDescriptorAreaContainerUIElement
	{
		public TimeSlotDescriptorAreaContainerUIElement(UIElement parent) : base(parent) { }

		internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

		/// <summary>The additional time zone's area on the left when it shows, the main area on the right.</summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = this.DayView;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			Rectangle r = this.RectInsideBorders;
			int width = dayView.TimeSlotDescriptorAreaMetrics.Width;

			if (dayView.AdditionalTimeZoneVisible)
			{
				TimeSlotDescriptorAreaUIElement additional = ExtractArea(oldElements, false);
				if (additional == null)
					additional = new TimeSlotDescriptorAreaUIElement(this, false);
				additional.Rect = new Rectangle(r.X, r.Y, Math.Min(width, r.Width), r.Height);
				this.ChildElements.Add(additional);
			}

			TimeSlotDescriptorAreaUIElement main = ExtractArea(oldElements, true);
			if (main == null)
				main = new TimeSlotDescriptorAreaUIElement(this, true);
			int mainX = dayView.AdditionalTimeZoneVisible ? r.X + width : r.X;
			main.Rect = new Rectangle(mainX, r.Y, Math.Max(0, r.Right - mainX), r.Height);
			this.ChildElements.Add(main);
		}

		private static TimeSlotDescriptorAreaUIElement ExtractArea(UIElementsCollection elements, bool isMain)
		{
			for (int i = 0; i < elements.Count; i++)
			{
				TimeSlotDescriptorAreaUIElement area = elements[i] as TimeSlotDescriptorAreaUIElement;
				if (area != null && area.IsMainTimeSlotDescriptorAreaElement == isMain)
				{
					elements.RemoveAt(i);
					return area;
				}
			}
			return null;
		}
	}

	public partial class TimeSlotDescriptorAreaUIElement
	{
		private bool isMain;

		public TimeSlotDescriptorAreaUIElement(UIElement parent, bool isMain) : base(parent)
		{
			this.isMain = isMain;
		}

		internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

		/// <summary>True for the area of the control's own time zone, false for the additional one.</summary>
		internal bool IsMainTimeSlotDescriptorAreaElement { get { return this.isMain; } }

		/// <summary>One descriptor per hour (TimeSlotsPerDescriptor slots) in view, from the first visible slot.</summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = this.DayView;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle r = this.RectInsideBorders;
			int slotHeight = dayView.TimeSlotHeight;
			int perDescriptor = Math.Max(1, dayView.TimeSlotsPerDescriptor);
			int firstVisible = dayView.FirstVisibleTimeSlotIndex;
			int lastVisible = dayView.LastVisibleTimeSlotIndex;
			int count = dayView.TimeSlots.Count;
			if (count == 0 || slotHeight <= 0)
				return;

			// The first descriptor holds the slots of the first (possibly partial) hour.
			int firstHourSlots = Math.Max(1, dayView.TimeSlotsInFirstHour);
			int groupStart = 0;
			bool firstCompletelyVisibleFound = false;
			while (groupStart < count && groupStart <= lastVisible)
			{
				int groupSize = groupStart == 0 ? firstHourSlots : perDescriptor;
				int groupEnd = Math.Min(count - 1, groupStart + groupSize - 1);
				if (groupEnd >= firstVisible)
				{
					int visibleStart = Math.Max(groupStart, firstVisible);
					bool completelyVisible = groupStart >= firstVisible;
					bool isFirstCompletelyVisible = completelyVisible && !firstCompletelyVisibleFound;
					if (isFirstCompletelyVisible)
						firstCompletelyVisibleFound = true;

					TimeSlotDescriptorUIElement descriptor = (TimeSlotDescriptorUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TimeSlotDescriptorUIElement), true);
					descriptor = new TimeSlotDescriptorUIElement(this, groupStart, visibleStart, groupStart == 0, isFirstCompletelyVisible, groupEnd >= lastVisible);

					int top = r.Y + (visibleStart - firstVisible) * slotHeight;
					int bottom = r.Y + (Math.Min(groupEnd, lastVisible) - firstVisible + 1) * slotHeight;
					descriptor.Rect = new Rectangle(r.X, top, r.Width, Math.Max(0, bottom - top));
					this.ChildElements.Add(descriptor);
				}
				groupStart = groupEnd + 1;
			}
		}
	}
}
