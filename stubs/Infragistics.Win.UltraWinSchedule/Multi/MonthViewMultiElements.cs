// Stand-in for Infragistics' UltraWinSchedule: the UI elements of the months of an UltraMonthViewMultiBase
// (the control's main element, a month's header and day area, the days of a week row, a day, a week
// number), absent from the UltraWinSchedule source. Written from the callers in MonthViewMulti/*: each derives from the core's
// UIElement, positions its children in plain rows and columns and draws plain text.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>The main element of a month calendar: its months in a grid.</summary>
	public partial class UltraMonthViewMultiUIElement : ControlUIElementBase
	{
		public UltraMonthViewMultiUIElement(UltraMonthViewMultiBase control) : base(control) { }

		private UltraMonthViewMultiBase MonthViewMulti { get { return (UltraMonthViewMultiBase)this.Control; } }

		protected override void PositionChildElements()
		{
			UltraMonthViewMultiBase control = this.MonthViewMulti;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle workRect = this.RectInsideBorders;
			Size dims = control.MonthDimensionsResolved;
			VisibleMonths months = control.VisibleMonths;

			foreach (VisibleMonth visibleMonth in months)
			{
				MonthUIElement element = (MonthUIElement)UIElement.ExtractExistingElement(oldElements, typeof(MonthUIElement), true);
				if (element == null || element.HasStateChanged(visibleMonth))
					element = new MonthUIElement(this, visibleMonth);
				else
				{
					element.Reset(visibleMonth);
					DirtyElementTree(element);
				}

				int x0 = workRect.X + workRect.Width * visibleMonth.Col / dims.Width;
				int x1 = workRect.X + workRect.Width * (visibleMonth.Col + 1) / dims.Width;
				int y0 = workRect.Y + workRect.Height * visibleMonth.Row / dims.Height;
				int y1 = workRect.Y + workRect.Height * (visibleMonth.Row + 1) / dims.Height;
				element.Rect = new Rectangle(x0, y0, x1 - x0, y1 - y0);
				this.ChildElements.Add(element);
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.MonthViewMulti.ResolveCalendarAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>Marks the element and all below it to be laid out again (a reused element may show other dates).</summary>
		internal static void DirtyElementTree(UIElement element)
		{
			element.DirtyChildElements(false);
			if (element.ChildElements != null)
				foreach (UIElement child in element.ChildElements)
					DirtyElementTree(child);
		}

		/// <summary>Takes out of the old elements a scroll button of the kind and direction, for reuse.</summary>
		internal static MonthViewMultiScrollButtonUIElementBase ExtractScrollElement(MonthViewMultiScrollButtonType type, ScrollButton direction, UIElementsCollection oldElements)
		{
			if (oldElements == null)
				return null;

			Type elementType = type == MonthViewMultiScrollButtonType.Year ? typeof(YearScrollButtonUIElement) : typeof(MonthScrollButtonUIElement);
			for (int i = 0; i < oldElements.Count; i++)
			{
				MonthViewMultiScrollButtonUIElementBase button = oldElements[i] as MonthViewMultiScrollButtonUIElementBase;
				if (button != null && button.GetType() == elementType && button.ScrollButtonType == direction)
				{
					oldElements.RemoveAt(i);
					return button;
				}
			}
			return null;
		}
	}

	/// <summary>The header of a month: its caption, and the scroll buttons of the first and top right months.</summary>
	public partial class MonthHeaderAreaUIElement : UIElement
	{
		public MonthHeaderAreaUIElement(UIElement parent) : base(parent) { }

		private UltraMonthViewMultiBase MonthViewMulti { get { return (UltraMonthViewMultiBase)this.Control; } }

		private MonthUIElement MonthElement { get { return (MonthUIElement)this.GetAncestor(typeof(MonthUIElement)); } }

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			MonthUIElement monthElement = this.MonthElement;
			if (monthElement == null || !monthElement.HasScrollButton)
				return;

			UltraMonthViewMultiBase control = this.MonthViewMulti;
			Rectangle workRect = this.RectInsideBorders;
			int side = Math.Max(4, workRect.Height - 4);
			MonthViewMultiScrollButtonUIElementBase.PositionElementHelper(this, control,
				control.MonthScrollButtonsVisibleResolved, control.YearScrollButtonsVisibleResolved, side,
				false, workRect, 0, new Size(2, 2), workRect.Width, oldElements);

			// The first month keeps the buttons that scroll back, the top right month those that scroll on.
			VisibleMonth visibleMonth = monthElement.VisibleMonth;
			bool keepLeft = visibleMonth.Index == 0;
			bool keepRight = visibleMonth.Row == 0 && visibleMonth.Col == control.MonthDimensionsResolved.Width - 1;
			for (int i = this.ChildElements.Count - 1; i >= 0; i--)
			{
				MonthViewMultiScrollButtonUIElementBase button = this.ChildElements[i] as MonthViewMultiScrollButtonUIElementBase;
				if (button != null && (button.ScrollButtonType == ScrollButton.Left ? !keepLeft : !keepRight))
					this.ChildElements.RemoveAt(i);
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.MonthViewMulti.ResolveMonthHeaderAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			MonthUIElement monthElement = this.MonthElement;
			if (monthElement == null || monthElement.Month == null)
				return;
			Month month = monthElement.Month;
			string caption = this.MonthViewMulti.GetMonthCaption(this.MonthViewMulti.CalendarInfo.MonthsOfYear[month.MonthNumber], month.Year.YearNumber);
			Color fore = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor;
			TextRenderer.DrawText(drawParams.Graphics, caption, drawParams.Font, this.RectInsideBorders, fore,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		/// <summary>A click on the caption shows the month popup, when the control allows it.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraMonthViewMultiBase control = this.MonthViewMulti;
			MonthUIElement monthElement = this.MonthElement;
			if (e.Button != MouseButtons.Left || !control.AllowMonthPopup || monthElement == null || monthElement.Month == null)
				return false;
			control.ShowMonthPopup(monthElement.Month, new Point(this.Rect.X, this.Rect.Bottom));
			return true;
		}
	}

	/// <summary>The days of a month: the captions of the days of the week above a row per week.</summary>
	public partial class MonthDayAreaUIElement : UIElement
	{
		public MonthDayAreaUIElement(UIElement parent) : base(parent) { }

		private UltraMonthViewMultiBase MonthViewMulti { get { return (UltraMonthViewMultiBase)this.Control; } }

		private VisibleMonth VisibleMonth { get { return this.GetContext(typeof(VisibleMonth), true) as VisibleMonth; } }

		private int DayOfWeekHeaderHeight
		{
			get
			{
				VisibleMonth visibleMonth = this.VisibleMonth;
				return visibleMonth != null && visibleMonth.HasDayOfWeekHeader ? this.MonthViewMulti.Font.Height + 4 : 0;
			}
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			VisibleMonth visibleMonth = this.VisibleMonth;
			if (visibleMonth == null)
				return;

			Rectangle workRect = this.RectInsideBorders;
			int headerHeight = this.DayOfWeekHeaderHeight;
			workRect.Y += headerHeight;
			workRect.Height -= headerHeight;

			Week[] weeks = visibleMonth.Weeks;
			int rows = Math.Max(weeks.Length, 1);
			for (int i = 0; i < weeks.Length; i++)
			{
				WeekUIElement element = (WeekUIElement)UIElement.ExtractExistingElement(oldElements, typeof(WeekUIElement), true);
				if (element == null)
					element = new WeekUIElement(this, weeks[i], i);
				else
				{
					element.Reset(weeks[i], i);
					UltraMonthViewMultiUIElement.DirtyElementTree(element);
				}

				int y0 = workRect.Y + workRect.Height * i / rows;
				int y1 = workRect.Y + workRect.Height * (i + 1) / rows;
				element.Rect = new Rectangle(workRect.X, y0, workRect.Width, y1 - y0);
				this.ChildElements.Add(element);
			}
		}

		/// <summary>Draws the captions of the days of the week, above the day columns.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			int headerHeight = this.DayOfWeekHeaderHeight;
			if (headerHeight == 0)
				return;

			Rectangle workRect = this.RectInsideBorders;
			UltraMonthViewMultiBase.MetricInfo info = this.MonthViewMulti.MonthSizeInfo;
			int left = workRect.X + (info.ShowWeekNumberArea ? info.WeekNumberSize.Width : 0);
			int width = workRect.Right - left;
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			int first = (int)format.FirstDayOfWeek;
			Color fore = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor;
			for (int col = 0; col < 7; col++)
			{
				Rectangle cell = new Rectangle(left + width * col / 7, workRect.Y, width * (col + 1) / 7 - width * col / 7, headerHeight);
				TextRenderer.DrawText(drawParams.Graphics, format.ShortestDayNames[(first + col) % 7], drawParams.Font, cell, fore,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
			using (Pen pen = new Pen(SystemColors.ControlDark))
				drawParams.Graphics.DrawLine(pen, left, workRect.Y + headerHeight - 1, workRect.Right - 1, workRect.Y + headerHeight - 1);
		}
	}

	/// <summary>The days of one week row of a month.</summary>
	public partial class DayAreaUIElement : UIElement
	{
		private int visibleWeekNumber;

		public DayAreaUIElement(UIElement parent, int visibleWeekNumber) : base(parent)
		{
			this.visibleWeekNumber = visibleWeekNumber;
		}

		/// <summary>The row of the month (0 for the first) whose days the element shows.</summary>
		public int VisibleWeekNumber { get { return this.visibleWeekNumber; } }

		internal void Reset(int visibleWeekNumber)
		{
			this.visibleWeekNumber = visibleWeekNumber;
			this.DirtyChildElements();
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			VisibleMonth visibleMonth = this.GetContext(typeof(VisibleMonth), true) as VisibleMonth;
			if (visibleMonth == null)
				return;

			UltraCalendarInfo info = ((UltraMonthViewMultiBase)this.Control).CalendarInfo;
			Rectangle workRect = this.RectInsideBorders;
			DateTime date = visibleMonth.FirstDisplayedDate.AddDays(7 * this.visibleWeekNumber);
			for (int col = 0; col < 7; col++, date = date.AddDays(1))
			{
				if (!visibleMonth.Contains(date))
					continue;

				Day day = info.GetDay(date, true);
				DayUIElement element = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);
				if (element == null)
					element = new DayUIElement(this, day);
				else
					element.Reset(day);

				element.Rect = new Rectangle(workRect.X + workRect.Width * col / 7, workRect.Y,
					workRect.Width * (col + 1) / 7 - workRect.Width * col / 7, workRect.Height);
				this.ChildElements.Add(element);
			}
		}
	}

	/// <summary>A day of a month: its number; a click makes it the active, selected day.</summary>
	public partial class DayUIElement : UIElement
	{
		private Day day;

		public DayUIElement(UIElement parent, Day day) : base(parent)
		{
			this.day = day;
			this.PrimaryContext = day;
		}

		internal void Reset(Day day)
		{
			this.day = day;
			this.PrimaryContext = day;
		}

		public Day Day { get { return this.day; } }

		public DateTime Date { get { return this.day.Date; } }

		/// <summary>Whether the whole day lies within the control's client area.</summary>
		public bool IsFullyVisible
		{
			get { return this.Control != null && this.Control.ClientRectangle.Contains(this.Rect); }
		}

		public override ISelectableItem SelectableItem { get { return this.day; } }

		private UltraMonthViewMultiBase MonthViewMulti { get { return (UltraMonthViewMultiBase)this.Control; } }

		/// <summary>Whether the day belongs to the month it is shown in (not a leading or trailing day).</summary>
		private bool IsInOwnMonth
		{
			get
			{
				MonthUIElement monthElement = this.GetAncestor(typeof(MonthUIElement)) as MonthUIElement;
				return monthElement == null || monthElement.Month == null ||
					(monthElement.Month.MonthNumber == this.Date.Month && monthElement.Month.Year.YearNumber == this.Date.Year);
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewMultiBase control = this.MonthViewMulti;
			SelectedDateRanges ranges = control.UseAlternateSelectedDateRanges ? control.CalendarInfo.AlternateSelectedDateRanges : control.CalendarInfo.SelectedDateRanges;
			bool selected = ranges.Contains(this.Date);
			bool enabled = this.Date >= control.CalendarInfo.MinDate.Date && this.Date <= control.CalendarInfo.MaxDate.Date;
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && selected)
			{
				appearance.BackColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = selected ? SystemColors.HighlightText : !enabled || !this.IsInOwnMonth ? SystemColors.GrayText : control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && this.Date == DateTime.Today)
			{
				appearance.BorderColor = Color.Red;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.Date == DateTime.Today ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Color fore = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.WindowText : drawParams.AppearanceData.ForeColor;
			TextRenderer.DrawText(drawParams.Graphics, this.Date.Day.ToString(CultureInfo.CurrentCulture), drawParams.Font, this.RectInsideBorders, fore,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		/// <summary>A left click selects the day (Shift extends, Ctrl toggles) and makes it the active day.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraMonthViewMultiBase control = this.MonthViewMulti;
			UltraCalendarInfo info = control.CalendarInfo;
			if (e.Button != MouseButtons.Left || this.Date < info.MinDate.Date || this.Date > info.MaxDate.Date)
				return false;

			Keys modifiers = Control.ModifierKeys;
			if (info.SelectTypeDay != SelectType.None)
				control.SelectItem(this.day, (modifiers & Keys.Shift) != 0, (modifiers & Keys.Control) != 0);
			info.ActiveDay = this.day;
			return true;
		}
	}

	/// <summary>The number of a week, left of its days.</summary>
	public partial class WeekNumberUIElement : UIElement
	{
		private int weekNumber;

		public WeekNumberUIElement(UIElement parent, int weekNumber) : base(parent)
		{
			this.weekNumber = weekNumber;
		}

		public int WeekNumber { get { return this.weekNumber; } }

		internal void Reset(int weekNumber)
		{
			this.weekNumber = weekNumber;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			TextRenderer.DrawText(drawParams.Graphics, this.weekNumber.ToString(CultureInfo.CurrentCulture), drawParams.Font, this.RectInsideBorders, SystemColors.GrayText,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}
	}
}
