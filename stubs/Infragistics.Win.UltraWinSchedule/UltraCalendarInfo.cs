// Stand-in for Infragistics' UltraWinSchedule: the calendar information component (UltraCalendarInfo),
// its Day objects and selected date ranges, absent from the UltraWinSchedule source. Written from the callers (TalraBex.ControlLib
// CalendarAndDate and the stand-in UltraMonthViewMulti, and UltraWinSchedule's views): the active day, the date limits and the
// selection keep their values, and AfterActiveDayChanged fires when the active day changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the arguments of UltraCalendarInfo.AfterActiveDayChanged.</summary>
	public class AfterActiveDayChangedEventArgs : EventArgs
	{
	}

	public delegate void AfterActiveDayChangedEventHandler(object sender, AfterActiveDayChangedEventArgs e);

	/// <summary>Stand-in: one date of a calendar.</summary>
	public partial class Day
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime date;

		internal Day(UltraCalendarInfo calendarInfo, DateTime date)
		{
			this.calendarInfo = calendarInfo;
			this.date = date.Date;
		}

		public DateTime Date { get { return this.date; } }

		/// <summary>True while the day lies in the calendar's selected date ranges.</summary>
		public bool Selected
		{
			get { return this.calendarInfo.SelectedDateRanges.Contains(this.date); }
			set
			{
				if (value)
					this.calendarInfo.SelectedDateRanges.Add(this);
				else
					this.calendarInfo.SelectedDateRanges.Remove(this.date);
			}
		}
	}

	/// <summary>Stand-in: the days that are selected in a calendar, read as ranges of consecutive dates.</summary>
	public partial class SelectedDateRanges : Infragistics.Shared.SubObjectBase, IEnumerable
	{
		private UltraCalendarInfo calendarInfo;
		private List<DateTime> dates = new List<DateTime>();

		internal SelectedDateRanges(UltraCalendarInfo calendarInfo) { this.calendarInfo = calendarInfo; }

		public void Add(Day day)
		{
			if (this.dates.Contains(day.Date))
				return;
			this.dates.Add(day.Date);
			this.dates.Sort();
			this.calendarInfo.OnChanged();
		}

		public void Clear()
		{
			if (this.dates.Count == 0)
				return;
			this.dates.Clear();
			this.calendarInfo.OnChanged();
		}

		internal bool Contains(DateTime date) { return this.dates.Contains(date.Date); }

		internal void Remove(DateTime date)
		{
			if (this.dates.Remove(date.Date))
				this.calendarInfo.OnChanged();
		}

		public void Remove(Day day) { this.Remove(day.Date); }

		/// <summary>True when the date is selected; with checkTime false only the date part counts.</summary>
		public bool Exists(DateTime date) { return this.Contains(date); }

		public bool Exists(DateTime date, bool checkTime)
		{
			return this.Contains(date);
		}

		/// <summary>The number of selected days.</summary>
		public int SelectedDaysCount { get { return this.dates.Count; } }

		/// <summary>The runs of consecutive selected dates, earliest first.</summary>
		private List<DateRange> GetRanges()
		{
			List<DateRange> ranges = new List<DateRange>();
			DateRange current = null;
			foreach (DateTime date in this.dates)
			{
				if (current != null && current.EndDate.AddDays(1) == date)
					current.EndDate = date;
				else
				{
					current = new DateRange(this.calendarInfo, date, date);
					ranges.Add(current);
				}
			}
			return ranges;
		}

		public int Count { get { return this.GetRanges().Count; } }

		public DateRange this[int index] { get { return this.GetRanges()[index]; } }

		public IEnumerator GetEnumerator() { return this.GetRanges().GetEnumerator(); }

		/// <summary>A copy of the present selection.</summary>
		internal SelectedDateRanges CreateSnapShot()
		{
			SelectedDateRanges copy = new SelectedDateRanges(this.calendarInfo);
			copy.dates.AddRange(this.dates);
			return copy;
		}

		/// <summary>Selects (or unselects) the dates from start to end, both included, on top of the
		/// snapshot (or of the present selection, or of nothing when clearExisting). Returns true when
		/// the selection changed.</summary>
		internal bool ApplySelectionChange(SelectedDateRanges initialSelection, DateTime start, DateTime end, bool select, bool clearExisting, ref bool suppressNotification)
		{
			if (start > end)
			{
				DateTime swap = start;
				start = end;
				end = swap;
			}

			List<DateTime> result = new List<DateTime>();
			if (!clearExisting)
				result.AddRange(initialSelection != null ? initialSelection.dates : this.dates);

			for (DateTime date = start.Date; date <= end.Date; date = date.AddDays(1))
			{
				if (select)
				{
					if (!result.Contains(date))
						result.Add(date);
				}
				else
					result.Remove(date);

				if (date == DateTime.MaxValue.Date)
					break;
			}
			result.Sort();

			bool changed = result.Count != this.dates.Count;
			for (int i = 0; !changed && i < result.Count; i++)
				changed = result[i] != this.dates[i];

			if (!changed)
				return false;

			this.dates = result;
			if (!suppressNotification)
				this.calendarInfo.OnChanged();
			return true;
		}
	}

	/// <summary>Stand-in: a run of consecutive dates.</summary>
	public partial class DateRange
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private DateTime endDate;

		internal DateRange(UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate)
		{
			this.calendarInfo = calendarInfo;
			this.startDate = startDate.Date;
			this.endDate = endDate.Date;
		}

		public DateTime StartDate { get { return this.startDate; } }

		public DateTime EndDate
		{
			get { return this.endDate; }
			internal set { this.endDate = value.Date; }
		}

		/// <summary>The Day objects of the range.</summary>
		public List<Day> Days
		{
			get
			{
				List<Day> days = new List<Day>();
				for (DateTime date = this.startDate; date <= this.endDate; date = date.AddDays(1))
				{
					days.Add(this.calendarInfo.GetDay(date, true));
					if (date == DateTime.MaxValue.Date)
						break;
				}
				return days;
			}
		}
	}

	/// <summary>Stand-in: the dates, limits and selection that a calendar control shows.</summary>
	public partial class UltraCalendarInfo : Component
	{
		private Dictionary<DateTime, Day> days = new Dictionary<DateTime, Day>();
		private Day activeDay;
		private DateTime minDate = DateTime.MinValue;
		private DateTime maxDate = DateTime.MaxValue.Date;
		private SelectType selectTypeDay = SelectType.Single;
		private SelectedDateRanges selectedDateRanges;
		private AfterActiveDayChangedEventHandler afterActiveDayChanged;

		public UltraCalendarInfo()
		{
			this.selectedDateRanges = new SelectedDateRanges(this);
		}

		/// <summary>Occurs after the active day has changed.</summary>
		public event AfterActiveDayChangedEventHandler AfterActiveDayChanged
		{
			add { this.afterActiveDayChanged += value; }
			remove { this.afterActiveDayChanged -= value; }
		}

		/// <summary>Raised (for the controls that show this calendar) when the active day, a limit or the selection changes.</summary>
		internal event EventHandler Changed;

		internal void OnChanged()
		{
			EventHandler handler = this.Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>The day that has the focus; today until another is set.</summary>
		public Day ActiveDay
		{
			get
			{
				if (this.activeDay == null)
					this.activeDay = this.GetDay(DateTime.Today, true);
				return this.activeDay;
			}
			set
			{
				if (this.activeDay == value)
					return;
				this.activeDay = value;
				this.OnChanged();
				AfterActiveDayChangedEventHandler handler = this.afterActiveDayChanged;
				if (handler != null)
					handler(this, new AfterActiveDayChangedEventArgs());
			}
		}

		/// <summary>Returns the Day of the date; when it has not been used yet, creates it if create is true or
		/// an activity falls on the date (the views read a null day as a day with nothing on it), else returns null.</summary>
		public Day GetDay(DateTime date, bool create)
		{
			Day day;
			if (!this.days.TryGetValue(date.Date, out day) && (create || this.DoesDateRangeHaveVisibleActivity(date)))
			{
				day = new Day(this, date);
				this.days.Add(day.Date, day);
			}
			return day;
		}

		/// <summary>The earliest date that can be activated.</summary>
		public DateTime MinDate
		{
			get { return this.minDate; }
			set { this.minDate = value.Date; this.minDateMaxDateVersion++; this.OnChanged(); }
		}

		/// <summary>The latest date that can be activated.</summary>
		public DateTime MaxDate
		{
			get { return this.maxDate; }
			set { this.maxDate = value.Date; this.minDateMaxDateVersion++; this.OnChanged(); }
		}

		/// <summary>How days are selected with the mouse.</summary>
		public SelectType SelectTypeDay
		{
			get { return this.selectTypeDay; }
			set { this.selectTypeDay = value; }
		}

		public SelectedDateRanges SelectedDateRanges { get { return this.selectedDateRanges; } }
	}
}
