// Stand-in for Infragistics' UltraWinSchedule: the calendar information component (UltraCalendarInfo),
// its Day objects and selected date ranges, absent from 017. Written from the callers (005
// CalendarAndDate and the stand-in UltraMonthViewMulti): the active day, the date limits and the
// selection keep their values, and AfterActiveDayChanged fires when the active day changes.
using System;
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
	public class Day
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

	/// <summary>Stand-in: the days that are selected in a calendar.</summary>
	public class SelectedDateRangesCollection
	{
		private UltraCalendarInfo calendarInfo;
		private List<DateTime> dates = new List<DateTime>();

		internal SelectedDateRangesCollection(UltraCalendarInfo calendarInfo) { this.calendarInfo = calendarInfo; }

		public void Add(Day day)
		{
			if (this.dates.Contains(day.Date))
				return;
			this.dates.Add(day.Date);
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
	}

	/// <summary>Stand-in: the dates, limits and selection that a calendar control shows.</summary>
	public class UltraCalendarInfo : Component
	{
		private Dictionary<DateTime, Day> days = new Dictionary<DateTime, Day>();
		private Day activeDay;
		private DateTime minDate = DateTime.MinValue;
		private DateTime maxDate = DateTime.MaxValue.Date;
		private SelectType selectTypeDay = SelectType.Single;
		private SelectedDateRangesCollection selectedDateRanges;
		private AfterActiveDayChangedEventHandler afterActiveDayChanged;

		public UltraCalendarInfo()
		{
			this.selectedDateRanges = new SelectedDateRangesCollection(this);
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

		/// <summary>Returns the Day of the date; when it has not been used yet, creates it if create is true, else returns null.</summary>
		public Day GetDay(DateTime date, bool create)
		{
			Day day;
			if (!this.days.TryGetValue(date.Date, out day) && create)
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
			set { this.minDate = value.Date; this.OnChanged(); }
		}

		/// <summary>The latest date that can be activated.</summary>
		public DateTime MaxDate
		{
			get { return this.maxDate; }
			set { this.maxDate = value.Date; this.OnChanged(); }
		}

		/// <summary>How days are selected with the mouse.</summary>
		public SelectType SelectTypeDay
		{
			get { return this.selectTypeDay; }
			set { this.selectTypeDay = value; }
		}

		public SelectedDateRangesCollection SelectedDateRanges { get { return this.selectedDateRanges; } }
	}
}
