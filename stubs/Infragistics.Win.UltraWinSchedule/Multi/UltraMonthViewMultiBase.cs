// Stand-in for Infragistics' UltraWinSchedule: UltraMonthViewMultiBase, the shared base of the month
// calendar controls (UltraMonthViewMulti, UltraCalendarCombo), absent from the UltraWinSchedule source. Written from its callers
// in the UltraWinSchedule source (MonthViewMulti/*, CalendarCombo/*, EventDelegates.cs, the application-styling roles): the
// months it shows (a grid of MonthDimensions months from FirstMonth on), scrolling them by months and
// years within the calendar's MinDate and MaxDate, the sizes its month elements are laid out with,
// selection of days, weeks and months, the month popup, and plain appearance defaults.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

namespace Infragistics.Win.UltraWinSchedule
{
	public abstract partial class UltraMonthViewMultiBase : UltraScheduleControlBase
	{
		#region Member Variables

		private Size monthDimensions = new Size(1, 1);
		private DateTime firstMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		private bool monthHeadersVisible = true;
		private bool monthScrollButtonsVisible = true;
		private bool yearScrollButtonsVisible = false;
		private bool placeHoldersVisible = false;
		private bool weekNumbersVisible = false;
		private bool allowWeekSelection = true;
		private bool allowMonthPopup = true;
		private int yearScrollChange = 1;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private UIElementBorderStyle borderStyleMonthPopup = UIElementBorderStyle.Default;
		private int metricsVersion = 0;
		private VisibleMonths visibleMonths = null;
		private UltraMonthPopupControl monthPopup = null;
		private ToolStripDropDown monthPopupDropDown = null;

		#endregion //Member Variables

		#region Months shown

		/// <summary>The number of months shown across (Width) and down (Height).</summary>
		public Size MonthDimensions
		{
			get { return this.monthDimensions; }
			set
			{
				if (this.monthDimensions == value)
					return;
				this.monthDimensions = value;
				this.OnMetricsChanged();
			}
		}

		/// <summary>The month grid in use: MonthDimensions, at least one month each way.</summary>
		public Size MonthDimensionsResolved
		{
			get { return new Size(Math.Max(1, this.monthDimensions.Width), Math.Max(1, this.monthDimensions.Height)); }
		}

		/// <summary>The first day of the first (top left) month shown.</summary>
		public DateTime FirstMonthDate
		{
			get { return this.firstMonth; }
			set
			{
				DateTime month = new DateTime(value.Year, value.Month, 1);
				if (this.firstMonth == month)
					return;
				this.firstMonth = month;
				this.visibleMonths = null;
				this.OnFirstMonthChanged();
			}
		}

		/// <summary>Called when other months are shown; the control is drawn again.</summary>
		protected virtual void OnFirstMonthChanged()
		{
			this.DirtyElements();
		}

		/// <summary>The months shown, row by row.</summary>
		public VisibleMonths VisibleMonths
		{
			get
			{
				Size dims = this.MonthDimensionsResolved;
				if (this.visibleMonths == null || this.visibleMonths.Count != dims.Width * dims.Height ||
					this.visibleMonths.FirstMonthDate != this.firstMonth || this.visibleMonths.Columns != dims.Width)
					this.visibleMonths = new VisibleMonths(this, this.firstMonth, dims.Height, dims.Width);
				return this.visibleMonths;
			}
		}

		/// <summary>The date a number of months after (or before) the month and year given, on the 1st.</summary>
		internal DateTime AddMonths(int month, int year, int count)
		{
			return new DateTime(year, month, 1).AddMonths(count);
		}

		#endregion //Months shown

		#region Visibility and behaviour properties

		public bool MonthHeadersVisible
		{
			get { return this.monthHeadersVisible; }
			set { if (this.monthHeadersVisible != value) { this.monthHeadersVisible = value; this.OnMetricsChanged(); } }
		}

		public bool MonthScrollButtonsVisible
		{
			get { return this.monthScrollButtonsVisible; }
			set { if (this.monthScrollButtonsVisible != value) { this.monthScrollButtonsVisible = value; this.OnMetricsChanged(); } }
		}

		public bool YearScrollButtonsVisible
		{
			get { return this.yearScrollButtonsVisible; }
			set { if (this.yearScrollButtonsVisible != value) { this.yearScrollButtonsVisible = value; this.OnMetricsChanged(); } }
		}

		/// <summary>The month scroll buttons are shown only in the month headers.</summary>
		public bool MonthScrollButtonsVisibleResolved
		{
			get { return this.monthHeadersVisible && this.monthScrollButtonsVisible; }
		}

		/// <summary>The year scroll buttons are shown only in the month headers.</summary>
		public bool YearScrollButtonsVisibleResolved
		{
			get { return this.monthHeadersVisible && this.yearScrollButtonsVisible; }
		}

		/// <summary>True when any scroll button is shown.</summary>
		public bool ScrollButtonsVisibleResolved
		{
			get { return this.MonthScrollButtonsVisibleResolved || this.YearScrollButtonsVisibleResolved; }
		}

		/// <summary>Whether the rows of the days of other months are kept (empty) so every month has six weeks.</summary>
		public bool PlaceHoldersVisible
		{
			get { return this.placeHoldersVisible; }
			set { if (this.placeHoldersVisible != value) { this.placeHoldersVisible = value; this.OnMetricsChanged(); } }
		}

		public bool WeekNumbersVisible
		{
			get { return this.weekNumbersVisible; }
			set { if (this.weekNumbersVisible != value) { this.weekNumbersVisible = value; this.OnMetricsChanged(); } }
		}

		/// <summary>Whether a click on a month's caption shows the list of months to pick from.</summary>
		public bool AllowMonthPopup
		{
			get { return this.allowMonthPopup; }
			set { this.allowMonthPopup = value; }
		}

		public bool AllowWeekSelection
		{
			get { return this.allowWeekSelection; }
			set { this.allowWeekSelection = value; }
		}

		/// <summary>How many years a year scroll button scrolls.</summary>
		public int YearScrollChange
		{
			get { return this.yearScrollChange; }
			set { this.yearScrollChange = value; }
		}

		public int YearScrollChangeResolved
		{
			get { return Math.Max(1, this.yearScrollChange); }
		}

		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { if (this.buttonStyle != value) { this.buttonStyle = value; this.DirtyElements(); } }
		}

		public UIElementBorderStyle BorderStyleMonthPopup
		{
			get { return this.borderStyleMonthPopup; }
			set { this.borderStyleMonthPopup = value; }
		}

		public UIElementBorderStyle BorderStyleMonthPopupResolved
		{
			get { return this.borderStyleMonthPopup == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : this.borderStyleMonthPopup; }
		}

		#endregion //Visibility and behaviour properties

		#region Metrics

		/// <summary>Goes up whenever something that the month elements' sizes depend on changes.</summary>
		internal int MetricsVersion
		{
			get { return this.metricsVersion; }
		}

		private void OnMetricsChanged()
		{
			this.metricsVersion++;
			this.visibleMonths = null;
			this.DirtyElements();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			this.metricsVersion++;
			base.OnFontChanged(e);
		}

		private void DirtyElements()
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.DirtyChildElements(true);
			else
				this.Invalidate();
		}

		/// <summary>The sizes of the parts of one month, measured from the control's font.</summary>
		internal MetricInfo MonthSizeInfo
		{
			get { return new MetricInfo(this); }
		}

		/// <summary>The sizes of the parts of one month.</summary>
		internal class MetricInfo
		{
			private Size monthHeaderSize;
			private Size weekNumberSize;
			private Size weekAreaSize;
			private Size daySize;
			private bool showWeekNumberArea;

			internal MetricInfo(UltraMonthViewMultiBase control)
			{
				int fontHeight = control.Font.Height;
				this.daySize = new Size(fontHeight * 2, fontHeight + 4);
				this.showWeekNumberArea = control.WeekNumbersVisible;
				this.weekNumberSize = this.showWeekNumberArea ? this.daySize : Size.Empty;
				this.weekAreaSize = new Size(this.weekNumberSize.Width + this.daySize.Width * 7, this.daySize.Height);
				this.monthHeaderSize = control.MonthHeadersVisible ? new Size(this.weekAreaSize.Width, fontHeight + 6) : Size.Empty;
			}

			public Size MonthHeaderSize { get { return this.monthHeaderSize; } }
			public Size WeekNumberSize { get { return this.weekNumberSize; } }
			public Size WeekAreaSize { get { return this.weekAreaSize; } }
			public Size DaySize { get { return this.daySize; } }
			public bool ShowWeekNumberArea { get { return this.showWeekNumberArea; } }

			/// <summary>The room the borders of the style take up: both sides each way.</summary>
			public Size BorderWidth(UIElementBorderStyle borderStyle, bool singleSide)
			{
				int width;
				switch (borderStyle)
				{
					case UIElementBorderStyle.None:
						width = 0;
						break;
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.Raised:
						width = 2;
						break;
					default:
						width = 1;
						break;
				}
				int sides = singleSide ? 1 : 2;
				return new Size(width * sides, width * sides);
			}
		}

		/// <summary>The size the text takes in the font.</summary>
		internal Size MeasureString(Graphics g, string text, Font font)
		{
			return TextRenderer.MeasureText(g, text, font);
		}

		/// <summary>The caption of a month: its name and the year.</summary>
		internal string GetMonthCaption(MonthOfYear monthOfYear, int year)
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthOfYear.MonthNumber) + " " + year.ToString(CultureInfo.CurrentCulture);
		}

		#endregion //Metrics

		#region Scrolling

		/// <summary>Whether the months can be scrolled the way of the button without leaving MinDate and MaxDate.</summary>
		internal bool CanScroll(MonthViewMultiScrollButtonType type, ScrollButton direction)
		{
			int months = type == MonthViewMultiScrollButtonType.Year ? 12 * this.YearScrollChangeResolved : 1;
			DateTime target = this.ScrollTarget(months, direction);
			return target != this.firstMonth;
		}

		/// <summary>The first month after scrolling by the months the way of the button, kept within MinDate and MaxDate.</summary>
		private DateTime ScrollTarget(int months, ScrollButton direction)
		{
			UltraCalendarInfo info = this.CalendarInfo;
			Size dims = this.MonthDimensionsResolved;
			DateTime first = new DateTime(info.MinDate.Year, info.MinDate.Month, 1);
			DateTime lastFirst = new DateTime(info.MaxDate.Year, info.MaxDate.Month, 1);
			int shown = dims.Width * dims.Height - 1;
			if (lastFirst.Year > 1 || lastFirst.Month > shown)
				lastFirst = lastFirst.AddMonths(-shown);
			if (lastFirst < first)
				lastFirst = first;

			DateTime target;
			try
			{
				target = this.firstMonth.AddMonths(direction == ScrollButton.Left || direction == ScrollButton.Up ? -months : months);
			}
			catch (ArgumentOutOfRangeException)
			{
				target = direction == ScrollButton.Left || direction == ScrollButton.Up ? first : lastFirst;
			}
			if (target < first)
				target = first;
			if (target > lastFirst)
				target = lastFirst;
			return target;
		}

		/// <summary>Shows the previous or next month.</summary>
		internal void ScrollMonths(ScrollButton direction)
		{
			this.FirstMonthDate = this.ScrollTarget(1, direction);
		}

		/// <summary>Shows the months YearScrollChange years earlier or later.</summary>
		internal void ScrollYears(ScrollButton direction)
		{
			this.FirstMonthDate = this.ScrollTarget(12 * this.YearScrollChangeResolved, direction);
		}

		#endregion //Scrolling

		#region Selection

		/// <summary>
		/// Selects the days of a day, week or month. With neither extend nor add the selection is
		/// replaced; with add alone the item's days are toggled; with extend the days from the active day
		/// to the item are selected.
		/// </summary>
		internal void SelectItem(ISelectableItem item, bool extend, bool add)
		{
			if (item == null)
				return;

			DateTime start, end;
			if (!GetItemDates(item, out start, out end))
				return;

			UltraCalendarInfo info = this.CalendarInfo;
			if (start < info.MinDate) start = info.MinDate.Date;
			if (end > info.MaxDate) end = info.MaxDate.Date;
			if (start > end)
				return;

			SelectedDateRanges ranges = this.UseAlternateSelectedDateRanges ? info.AlternateSelectedDateRanges : info.SelectedDateRanges;
			bool suppress = false;

			if (extend)
			{
				Day active = info.ActiveDay;
				DateTime from = active != null ? active.Date : start;
				DateTime to = from <= start ? end : start;
				ranges.ApplySelectionChange(null, from, to, true, !add, ref suppress);
				return;
			}

			if (add)
			{
				bool allSelected = true;
				for (DateTime d = start; d <= end && allSelected; d = d.AddDays(1))
					allSelected = ranges.Contains(d);
				ranges.ApplySelectionChange(null, start, end, !allSelected, false, ref suppress);
			}
			else
				ranges.ApplySelectionChange(null, start, end, true, true, ref suppress);

			info.ActiveDay = info.GetDay(start, true);
		}

		/// <summary>The first and last date of a selectable day, week or month.</summary>
		private static bool GetItemDates(ISelectableItem item, out DateTime start, out DateTime end)
		{
			start = end = DateTime.MinValue;
			if (item is Day)
				start = end = ((Day)item).Date;
			else if (item is Week)
			{
				start = ((Week)item).FirstDate;
				end = ((Week)item).LastDate;
			}
			else if (item is WeekSelectableItemProxy)
			{
				start = ((WeekSelectableItemProxy)item).Week.FirstDate;
				end = ((WeekSelectableItemProxy)item).Week.LastDate;
			}
			else if (item is Month)
			{
				start = ((Month)item).FirstDate;
				end = ((Month)item).LastDate;
			}
			else
				return false;
			start = start.Date;
			end = end.Date;
			return true;
		}

		#endregion //Selection

		#region Month popup

		/// <summary>Shows the list of months below the point (in client coordinates), starting with the month given.</summary>
		internal void ShowMonthPopup(Month month, Point location)
		{
			this.CloseMonthPopup();

			UltraMonthPopupControl popup = new UltraMonthPopupControl(this);
			popup.Initialize(month.FirstDate);
			popup.Size = popup.GetRequiredSize();
			popup.Margin = Padding.Empty;

			ToolStripControlHost host = new ToolStripControlHost(popup);
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			host.AutoSize = false;
			host.Size = popup.Size;

			ToolStripDropDown dropDown = new ToolStripDropDown();
			dropDown.Padding = Padding.Empty;
			dropDown.AutoClose = true;
			dropDown.Items.Add(host);
			dropDown.Closed += this.MonthPopupDropDown_Closed;

			this.monthPopup = popup;
			this.monthPopupDropDown = dropDown;
			dropDown.Show(this, location);
			popup.Capture = true;
		}

		private void MonthPopupDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (sender == this.monthPopupDropDown)
				this.CloseMonthPopup();
		}

		/// <summary>Closes the month popup; the month chosen in it (if any) becomes the first month shown.</summary>
		internal void CloseMonthPopup()
		{
			UltraMonthPopupControl popup = this.monthPopup;
			ToolStripDropDown dropDown = this.monthPopupDropDown;
			if (popup == null)
				return;

			this.monthPopup = null;
			this.monthPopupDropDown = null;

			Month selected = popup.SelectedMonth;
			if (dropDown != null)
			{
				dropDown.Closed -= this.MonthPopupDropDown_Closed;
				dropDown.Close();
				dropDown.Dispose();
			}

			if (selected != null)
				this.FirstMonthDate = selected.FirstDate;
		}

		#endregion //Month popup

		#region Appearances

		private static void SetDefault(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor, Color borderColor)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !backColor.IsEmpty)
			{
				appearance.BackColor = backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !foreColor.IsEmpty)
			{
				appearance.ForeColor = foreColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !borderColor.IsEmpty)
			{
				appearance.BorderColor = borderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>The appearance of the whole calendar: the control's colours.</summary>
		internal void ResolveCalendarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetDefault(ref appearance, ref requestedProps, this.BackColor, this.ForeColor, SystemColors.ControlDark);
		}

		/// <summary>The appearance of a scroll button in the month header: the header's colours.</summary>
		internal void ResolveScrollButtonAppearanceHelper(MonthViewMultiScrollButtonType type, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearanceData header = new AppearanceData();
			AppearancePropFlags headerProps = AppearancePropFlags.ForeColor;
			this.ResolveMonthHeaderAppearance(ref header, ref headerProps);
			SetDefault(ref appearance, ref requestedProps, Color.Empty, header.ForeColor, header.ForeColor);
		}

		/// <summary>The appearance of a month's header: that of the calendar look, else the system's caption colours.</summary>
		internal void ResolveMonthHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearanceBase look = this.CalendarLook.MonthHeaderAppearance;
			SetDefault(ref appearance, ref requestedProps, look.BackColor, look.ForeColor, Color.Empty);
			SetDefault(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark);
		}

		/// <summary>The appearance of a week: selected weeks in the highlight colours, else the calendar's.</summary>
		internal void ResolveWeekAppearance(Week week, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (week != null && week.IsSelectedInControl(this))
				SetDefault(ref appearance, ref requestedProps, SystemColors.Highlight, SystemColors.HighlightText, Color.Empty);
			SetDefault(ref appearance, ref requestedProps, Color.Transparent, this.ForeColor, Color.Empty);
		}

		/// <summary>The appearance of the month popup: the window colours.</summary>
		internal void ResolveMonthPopupAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetDefault(ref appearance, ref requestedProps, SystemColors.Window, SystemColors.WindowText, SystemColors.WindowFrame);
		}

		/// <summary>The appearance of an item of the month popup: centred text in the window colours.</summary>
		internal void ResolveMonthPopupItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			SetDefault(ref appearance, ref requestedProps, SystemColors.Window, SystemColors.WindowText, Color.Empty);
		}

		#endregion //Appearances

		#region Control lookup

		/// <summary>The month calendar a control is, or that a month popup belongs to.</summary>
		internal static UltraMonthViewMultiBase GetMonthViewMultiBase(Control control)
		{
			UltraMonthPopupControl popup = control as UltraMonthPopupControl;
			if (popup != null)
				return popup.MonthViewMulti;
			return control as UltraMonthViewMultiBase;
		}

		#endregion //Control lookup

		#region Accessibility

		/// <summary>The accessible object of one of the calendar's elements.</summary>
		internal AccessibleObject CreateAccessibilityInstance(UIElement element)
		{
			if (element is MonthUIElement)
				return new MonthUIElement.MonthAccessibleObject((MonthUIElement)element).AccessibleObject;
			if (element is WeekUIElement)
				return new WeekUIElement.WeekAccessibleObject((WeekUIElement)element).AccessibleObject;
			if (element is MonthScrollButtonUIElement)
				return new MonthScrollButtonUIElement.MonthScrollButtonAccessibleObject((MonthScrollButtonUIElement)element).AccessibleObject;
			if (element is DateButtonUIElement)
				return new DateButtonUIElement.DateButtonAccessibleObject((DateButtonUIElement)element).AccessibleObject;
			return null;
		}

		/// <summary>The scroll buttons of the control, left to right, and where the one given is among them.</summary>
		internal MonthViewMultiScrollButtonUIElementBase[] GetScrollButtons(MonthViewMultiScrollButtonUIElementBase element, out int index)
		{
			ArrayList list = new ArrayList();
			ControlUIElementBase root = this.ControlUIElement;
			if (root != null)
				CollectElements(root, typeof(MonthViewMultiScrollButtonUIElementBase), list);
			list.Sort(new ElementLeftComparer());
			index = list.IndexOf(element);
			return (MonthViewMultiScrollButtonUIElementBase[])list.ToArray(typeof(MonthViewMultiScrollButtonUIElementBase));
		}

		private static void CollectElements(UIElement parent, Type type, ArrayList list)
		{
			foreach (UIElement child in parent.ChildElements)
			{
				if (type.IsInstanceOfType(child))
					list.Add(child);
				CollectElements(child, type, list);
			}
		}

		private class ElementLeftComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((UIElement)x).Rect.Left.CompareTo(((UIElement)y).Rect.Left);
			}
		}

		private AccessibleObject GetMonthScrollButtonAccessibleObject(ScrollButton direction)
		{
			ArrayList list = new ArrayList();
			ControlUIElementBase root = this.ControlUIElement;
			if (root != null)
				CollectElements(root, typeof(MonthScrollButtonUIElement), list);
			foreach (MonthScrollButtonUIElement button in list)
				if (button.ScrollButtonType == direction)
					return button.AccessibilityInstance;
			return null;
		}

		internal AccessibleObject LeftMonthScrollButtonAccessibleObject
		{
			get { return this.GetMonthScrollButtonAccessibleObject(ScrollButton.Left); }
		}

		internal AccessibleObject RightMonthScrollButtonAccessibleObject
		{
			get { return this.GetMonthScrollButtonAccessibleObject(ScrollButton.Right); }
		}

		/// <summary>What follows the last month: the first date button, if the control has any.</summary>
		internal AccessibleObject GetMonthNextAccessibleObject()
		{
			ArrayList list = new ArrayList();
			ControlUIElementBase root = this.ControlUIElement;
			if (root != null)
				CollectElements(root, typeof(DateButtonUIElement), list);
			list.Sort(new ElementLeftComparer());
			return list.Count > 0 ? ((UIElement)list[0]).AccessibilityInstance : null;
		}

		/// <summary>What lies below the bottom months: the same as what follows the last month.</summary>
		internal AccessibleObject GetMonthDownAccessibleObject()
		{
			return this.GetMonthNextAccessibleObject();
		}

		/// <summary>What comes before the right scroll buttons: the top right month.</summary>
		internal AccessibleObject GetScrollButtonPreviousAccessibleObject()
		{
			VisibleMonths months = this.VisibleMonths;
			return months.Count > 0 ? months[0, this.MonthDimensionsResolved.Width - 1].AccessibilityObject : null;
		}

		#endregion //Accessibility

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.CloseMonthPopup();
			base.Dispose(disposing);
		}
	}
}
