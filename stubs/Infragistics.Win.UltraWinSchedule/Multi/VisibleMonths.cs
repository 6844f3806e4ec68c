// Stand-in for Infragistics' UltraWinSchedule: VisibleMonth / VisibleMonths, the months an
// UltraMonthViewMultiBase shows, absent from the UltraWinSchedule source. Written from the callers in MonthViewMulti/* and
// CalendarCombo/*: the months of the grid row by row, each with its place in the grid, its calendar
// Month, the weeks it shows and whether it shows the days of the months before and after it.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>One month shown by the control, at a row and column of its grid of months.</summary>
	public partial class VisibleMonth
	{
		private UltraMonthViewMultiBase control;
		private DateTime firstDate;
		private int row;
		private int col;
		private int index;
		private bool isFirst;
		private bool isLast;

		internal VisibleMonth(UltraMonthViewMultiBase control, DateTime firstDate, int row, int col, int index, bool isFirst, bool isLast)
		{
			this.control = control;
			this.firstDate = firstDate;
			this.row = row;
			this.col = col;
			this.index = index;
			this.isFirst = isFirst;
			this.isLast = isLast;
		}

		public int Row { get { return this.row; } }
		public int Col { get { return this.col; } }
		public int Index { get { return this.index; } }

		/// <summary>The calendar's month shown.</summary>
		public Month Month { get { return this.control.CalendarInfo.GetMonth(this.firstDate); } }

		/// <summary>The first month of the grid shows the end of the month before it.</summary>
		public bool ShowsLeadingDays { get { return this.isFirst; } }

		/// <summary>The last month of the grid shows the start of the month after it.</summary>
		public bool ShowsTrailingDays { get { return this.isLast; } }

		/// <summary>Each month has its row of day-of-week captions.</summary>
		public bool HasDayOfWeekHeader { get { return true; } }

		/// <summary>The first date in the month's first week row.</summary>
		internal DateTime FirstDisplayedDate
		{
			get
			{
				System.DayOfWeek firstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
				int offset = ((int)this.firstDate.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
				return this.firstDate.AddDays(-offset);
			}
		}

		/// <summary>The weeks the month covers (six when place holders are shown), first to last.</summary>
		public Week[] Weeks
		{
			get
			{
				DateTime lastDate = this.firstDate.AddMonths(1).AddDays(-1);
				ArrayList weeks = new ArrayList();
				DateTime date = this.FirstDisplayedDate;
				int count = 0;
				while (date <= lastDate || (this.control.PlaceHoldersVisible && count < 6))
				{
					weeks.Add(this.control.CalendarInfo.GetWeek(date < this.firstDate ? this.firstDate : date));
					count++;
					if (date > DateTime.MaxValue.AddDays(-7))
						break;
					date = date.AddDays(7);
				}
				return (Week[])weeks.ToArray(typeof(Week));
			}
		}

		/// <summary>Whether the date is one of this month's days, or one of the other months' days it shows.</summary>
		public bool Contains(DateTime date)
		{
			date = date.Date;
			DateTime lastDate = this.firstDate.AddMonths(1).AddDays(-1);
			if (date >= this.firstDate && date <= lastDate)
				return true;
			if (this.ShowsLeadingDays && date >= this.FirstDisplayedDate && date < this.firstDate)
				return true;
			if (this.ShowsTrailingDays && date > lastDate && date < this.FirstDisplayedDate.AddDays(7 * 6))
				return true;
			return false;
		}

		/// <summary>The element that shows the month, if the control is laid out.</summary>
		public MonthUIElement UIElement
		{
			get
			{
				UIElement root = this.control.UIElement;
				return root == null ? null : root.GetDescendant(typeof(MonthUIElement), this) as MonthUIElement;
			}
		}

		/// <summary>The accessible object of the month's element, if the control is laid out.</summary>
		public AccessibleObject AccessibilityObject
		{
			get
			{
				MonthUIElement element = this.UIElement;
				return element == null ? null : element.AccessibilityInstance;
			}
		}
	}

	/// <summary>The months the control shows, row by row.</summary>
	public partial class VisibleMonths : IEnumerable
	{
		private ArrayList list = new ArrayList();
		private DateTime firstMonthDate;
		private int columns;

		internal VisibleMonths(UltraMonthViewMultiBase control, DateTime firstMonthDate, int rows, int columns)
		{
			this.firstMonthDate = firstMonthDate;
			this.columns = columns;
			int count = rows * columns;
			for (int i = 0; i < count; i++)
			{
				DateTime month;
				try { month = firstMonthDate.AddMonths(i); }
				catch (ArgumentOutOfRangeException) { break; }
				this.list.Add(new VisibleMonth(control, month, i / columns, i % columns, i, i == 0, i == count - 1));
			}
		}

		internal DateTime FirstMonthDate { get { return this.firstMonthDate; } }
		internal int Columns { get { return this.columns; } }

		public int Count { get { return this.list.Count; } }

		public VisibleMonth this[int index] { get { return (VisibleMonth)this.list[index]; } }

		public VisibleMonth this[int row, int col] { get { return (VisibleMonth)this.list[row * this.columns + col]; } }

		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}
}
