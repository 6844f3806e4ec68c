/*
 * Models a span of time with a daily pattern of working intervals, and converts between clock
 * times and amounts of work measured in ticks. CalendarPeriod keeps the per-day intervals and the
 * per-day arithmetic. It adds work forward, removes it backward, measures work between two times,
 * and finds the next or previous working or non-working instant. WorkingDay applies one pattern to
 * a single day of the week. Period applies it to an inclusive range of dates and skips whole days
 * in a single step before finishing the last day with the per-day arithmetic.
 */
namespace ILOG.Views.Gantt {
    internal abstract class CalendarPeriod : System.ICloneable {
        /// <summary>
        /// Owning WorkCalendar; its inner System.Globalization.Calendar is exposed through Calendar
        /// and used by Period.Add to step across days.
        /// </summary>
        protected WorkCalendar _calendar;

        /// <summary>
        /// WorkingTime intervals within one day. The forward and backward scans below rely on them
        /// being in ascending order without overlap; the constructor leaves the list empty for
        /// non-working periods.
        /// </summary>
        private System.Collections.IList _workingTimes;

        protected bool _isWorking;

        private bool _standard;

        /// <summary>
        /// Moves forward from time, consuming duration ticks of work; any work that could not be
        /// placed is left in duration for the caller.
        /// </summary>
        internal abstract System.DateTime Add(System.DateTime time, ref long duration);

        internal abstract System.DateTime Remove(System.DateTime time, ref long duration);

        internal abstract long WorkBetween(System.DateTime time, System.DateTime end);

        /// <summary>
        /// A working period starts with two default intervals, 08:00–12:00 and 13:00–17:00 (8 hours
        /// a day); a non-working one starts with none.
        /// </summary>
        public CalendarPeriod(WorkCalendar calendar, bool working) {
            _calendar = calendar;
            _workingTimes = new System.Collections.ArrayList(2);
            _isWorking = working;
            if (working) {
                WorkingTime morning = new WorkingTime(new System.TimeSpan(8, 0, 0), new System.TimeSpan(12, 0, 0));
                WorkingTime afternoon = new WorkingTime(new System.TimeSpan(13, 0, 0), new System.TimeSpan(17, 0, 0));
                _workingTimes.Add(morning);
                _workingTimes.Add(afternoon);
            }
        }

        internal bool Standard {
            get {
                return _standard;
            }
            set {
                _standard = value;
            }
        }

        public System.Globalization.Calendar Calendar {
            get {
                return _calendar._calendar;
            }
        }

        public bool IsWorking {
            get {
                return _isWorking;
            }
            set {
                _isWorking = value;
            }
        }

        public System.Collections.IList WorkingTimes {
            get {
                return _workingTimes;
            }
        }

        /// <summary>
        /// Returns clones, so callers cannot alter this period's intervals through the returned
        /// array, unlike through WorkingTimes.
        /// </summary>
        public WorkingTime[] GetWorkingTimes() {
            WorkingTime[] copies = new WorkingTime[_workingTimes.Count];
            int index = 0;
            foreach (WorkingTime workingTime in _workingTimes) {
                copies[index++] = (WorkingTime)workingTime.Clone();
            }
            return copies;
        }

        /// <summary>
        /// True only for a working period with exactly one interval running from tick 0 to
        /// WorkCalendar.OneDay; several intervals that together cover the whole day do not count.
        /// </summary>
        public bool Is24HoursWork() {
            if (!_isWorking) {
                return false;
            }
            if (_workingTimes.Count == 1) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[0];
                return workingTime._startTime == 0L && workingTime._endTime == WorkCalendar.OneDay;
            }
            return false;
        }

        /// <summary>
        /// Sum of interval durations, or 0 when not working; with the default intervals this is 4h
        /// + 4h = 8 hours in ticks.
        /// </summary>
        public long WorkInOneDay {
            get {
                if (!_isWorking) {
                    return 0L;
                }
                long total = 0L;
                int count = _workingTimes.Count;
                for (int i = 0; i < count; i++) {
                    total += ((WorkingTime)_workingTimes[i]).Duration;
                }
                return total;
            }
        }

        /// <summary>
        /// Work between two times of one day; t2 may be on the same date or exactly the following
        /// midnight, otherwise, or if t1 &gt; t2, an ArgumentException is thrown. Example with the
        /// default intervals, 10:00 to 14:00: the first interval gives 12−10 = 2h, then from moves
        /// to 13:00 and the second gives 14−13 = 1h, total 3h.
        /// </summary>
        internal long WorkBetweenHours(System.DateTime t1, System.DateTime t2) {
            System.DateTime day = t1.Date;
            if (day != t2.Date && day.AddDays(1d) != t2) {
                throw new System.ArgumentException();
            }
            if (t1 > t2) {
                throw new System.ArgumentException();
            }
            if (!_isWorking || t1 == t2) {
                return 0L;
            }
            // Both ends become tick offsets from t1's midnight, so the following midnight becomes
            // a full day's offset.
            long from = (t1 - day).Ticks;
            long to = (t2 - day).Ticks;
            long work = 0L;
            int count = _workingTimes.Count;
            for (int i = 0; i < count; i++) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[i];
                long start = workingTime._startTime;
                long end = workingTime._endTime;
                // Intervals that end at or before from are skipped; from and to are clamped to the
                // interval start, so a span lying wholly in a gap (12:30–12:45) adds 0.
                if (from < end) {
                    if (from < start) {
                        from = start;
                    }
                    if (to < start) {
                        to = start;
                    }
                    if (to <= end) {
                        work += to - from;
                        break;
                    }
                    work += end - from;
                    from = end;
                }
            }
            return work;
        }

        /// <summary>
        /// Walks forward through today's intervals from time, consuming duration. It returns the
        /// instant where the work ran out, or the end of the last interval used if work remains. A
        /// non-working day, or a start after every interval, returns the next midnight with
        /// duration untouched. Example, 10:00 with 3h: 2h is used in 08–12, then 1h from 13:00,
        /// giving 14:00. Work that exactly fills an interval ends at that interval's end (12:00),
        /// not at the next start.
        /// </summary>
        internal System.DateTime AddWorkInDay(System.DateTime time, ref long duration) {
            if (duration == 0L) {
                return time;
            }
            long ticks = time.Ticks;
            // Midnight of time's day, found by dropping the remainder of ticks modulo a day.
            long dayStart = ticks - ticks % System.TimeSpan.TicksPerDay;
            if (!_isWorking) {
                return new System.DateTime(dayStart + WorkCalendar.OneDay);
            }
            long current = ticks - dayStart;
            long result = WorkCalendar.OneDay;
            bool searching = true;
            int count = _workingTimes.Count;
            for (int i = 0; i < count; i++) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[i];
                long start = workingTime._startTime;
                if (searching) {
                    // Only intervals whose end is strictly before current are skipped, so a time
                    // equal to an interval's end stops the search with 0 ticks available.
                    if (current > workingTime._endTime) {
                        continue;
                    }
                    searching = false;
                    if (current < start) {
                        current = start;
                    }
                } else {
                    // After the first interval used, each later interval is entered at its start,
                    // which skips the gaps between them.
                    current = start;
                }
                if (duration != 0L) {
                    long available = workingTime._endTime - current;
                    if (duration < available) {
                        available = duration;
                    }
                    duration = duration - available;
                    result = current + available;
                }
                if (duration == 0L) {
                    break;
                }
            }
            return new System.DateTime(dayStart + result);
        }

        /// <summary>
        /// Mirror of AddWorkInDay, walking backward from time. It returns the instant where the
        /// work ran out, the start of the earliest interval used if work remains, or midnight if no
        /// interval lies before time. Example, 14:00 with 3h: 1h in 13–14, then from 12:00 back 2h,
        /// giving 10:00.
        /// </summary>
        internal System.DateTime RemoveWorkInDay(System.DateTime time, ref long duration) {
            if (duration == 0L) {
                return time;
            }
            if (!_isWorking) {
                return time.Date;
            }
            System.DateTime day = time.Date;
            long current = (time - day).Ticks;
            // Midnight is treated as the end of the previous day, so removing work from 00:00 uses
            // the day before.
            if (current == 0L) {
                current = WorkCalendar.OneDay;
                day = day.AddDays(-1d);
            }
            long result = 0L;
            bool searching = true;
            for (int i = _workingTimes.Count - 1; i >= 0; i--) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[i];
                if (searching) {
                    if (current <= workingTime._startTime) {
                        continue;
                    }
                    searching = false;
                    if (current > workingTime._endTime) {
                        current = workingTime._endTime;
                    }
                } else {
                    current = workingTime._endTime;
                }
                if (duration != 0L) {
                    long available = current - workingTime._startTime;
                    if (duration < available) {
                        available = duration;
                    }
                    duration = duration - available;
                    result = current - available;
                }
                if (duration == 0L) {
                    break;
                }
            }
            return day.AddTicks(result);
        }

        /// <summary>
        /// Returns dateTime when it is inside an interval, or the start of the next interval; in
        /// both cases working is true. After the last interval it returns the next midnight with
        /// working false. _isWorking is not consulted.
        /// </summary>
        internal System.DateTime NextWorkingTimeFromWT(System.DateTime dateTime, out bool working) {
            long ticks = dateTime.Ticks;
            long dayStart = ticks - ticks % System.TimeSpan.TicksPerDay;
            long timeOfDay = ticks - dayStart;
            int count = _workingTimes.Count;
            for (int i = 0; i < count; i++) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[i];
                if (timeOfDay < workingTime._endTime) {
                    working = true;
                    long start = workingTime._startTime;
                    if (timeOfDay < start) {
                        return new System.DateTime(dayStart + start);
                    }
                    return dateTime;
                }
            }
            working = false;
            return new System.DateTime(dayStart + WorkCalendar.OneDay);
        }

        /// <summary>
        /// Returns d when it lies before an interval's start (already off), or the end of the
        /// interval containing it. Past every interval it returns d, with nonworking false only
        /// when the last interval ends at WorkCalendar.OneDay.
        /// </summary>
        internal System.DateTime NextNonWorkingTimeFromWT(System.DateTime d, out bool nonworking) {
            System.DateTime day = d.Date;
            System.TimeSpan timeOfDay = d - day;
            foreach (WorkingTime workingTime in _workingTimes) {
                if (timeOfDay < workingTime.EndTime) {
                    nonworking = true;
                    if (timeOfDay < workingTime.StartTime) {
                        return d;
                    }
                    return day + workingTime.EndTime;
                }
            }
            if (((WorkingTime)_workingTimes[_workingTimes.Count - 1])._endTime == WorkCalendar.OneDay) {
                nonworking = false;
            } else {
                nonworking = true;
            }
            return d;
        }

        /// <summary>
        /// Backward counterpart of NextWorkingTimeFromWT; midnight counts as the previous day's
        /// end. It returns d inside an interval, the end of the latest interval before d, or
        /// midnight of that day with working false.
        /// </summary>
        internal System.DateTime PreviousWorkingTimeFromWT(System.DateTime d, out bool working) {
            long ticks = d.Ticks;
            long dayStart = ticks - ticks % System.TimeSpan.TicksPerDay;
            long timeOfDay = ticks - dayStart;
            if (timeOfDay == 0L) {
                timeOfDay = WorkCalendar.OneDay;
                dayStart -= WorkCalendar.OneDay;
            }
            for (int i = _workingTimes.Count - 1; i >= 0; i--) {
                WorkingTime workingTime = (WorkingTime)_workingTimes[i];
                if (timeOfDay > workingTime._startTime) {
                    working = true;
                    if (timeOfDay >= workingTime._endTime) {
                        return new System.DateTime(dayStart + workingTime._endTime);
                    }
                    return d;
                }
            }
            working = false;
            return new System.DateTime(dayStart);
        }

        /// <summary>
        /// Compares intervals pairwise by position, so the same intervals in a different order do
        /// not match.
        /// </summary>
        internal bool SameWorkingTimes(CalendarPeriod p) {
            int count = _workingTimes.Count;
            if (count != p.WorkingTimes.Count) {
                return false;
            }
            for (int i = 0; i < count; i++) {
                WorkingTime mine = (WorkingTime)_workingTimes[i];
                WorkingTime other = (WorkingTime)p._workingTimes[i];
                if (mine.StartTime != other.StartTime || mine.EndTime != other.EndTime) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gives the copy its own list of cloned intervals, so changes to either period's intervals
        /// stay separate.
        /// </summary>
        public virtual object Clone() {
            CalendarPeriod copy = (CalendarPeriod)MemberwiseClone();
            copy._workingTimes = new System.Collections.ArrayList(2);
            foreach (WorkingTime workingTime in _workingTimes) {
                copy._workingTimes.Add(workingTime.Clone());
            }
            return copy;
        }
    }

    /// <summary>
    /// Pattern for one day of the week; Add, Remove and WorkBetween work only within a single day.
    /// </summary>
    internal sealed class WorkingDay : CalendarPeriod {
        private System.DayOfWeek _day;

        public WorkingDay(WorkCalendar calendar, bool working, System.DayOfWeek day) : base(calendar, working) {
            _day = day;
            // Periods created for a base calendar are marked Standard.
            if (calendar.IsBaseCalendar) {
                Standard = true;
            }
        }

        public System.DayOfWeek DayOfWeek {
            get {
                return _day;
            }
        }

        /// <summary>
        /// Equal when working flag, weekday and intervals (in order) all match; GetHashCode is left
        /// to the base object hash.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is WorkingDay) {
                WorkingDay other = (WorkingDay)obj;
                return other._isWorking == _isWorking && other._day == _day && SameWorkingTimes(other);
            }
            return false;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        internal override long WorkBetween(System.DateTime time, System.DateTime end) {
            return WorkBetweenHours(time, end);
        }

        internal override System.DateTime Add(System.DateTime time, ref long duration) {
            return AddWorkInDay(time, ref duration);
        }

        internal override System.DateTime Remove(System.DateTime time, ref long duration) {
            return RemoveWorkInDay(time, ref duration);
        }
    }

    /// <summary>
    /// Pattern applied to every date from StartDate to EndDate inclusive; times may reach the
    /// midnight after EndDate.
    /// </summary>
    internal sealed class Period : CalendarPeriod {
        private System.DateTime _startDate;

        private System.DateTime _endDate;

        public Period(WorkCalendar calendar, bool working, System.DateTime start, System.DateTime end) : base(calendar, working) {
            // Only the date parts are kept; a start after the end throws.
            _startDate = start.Date;
            _endDate = end.Date;
            if (_endDate < _startDate) {
                throw new System.ArgumentException("start date after end date");
            }
        }

        internal long Work() {
            if (!_isWorking) {
                return 0L;
            }
            // Example: a 5-day working range with default intervals gives 5 × 8h = 40h.
            return NumberOfDays * WorkInOneDay;
        }

        private int NumberOfDays {
            get {
                // Inclusive count, so equal start and end dates give 1 day.
                return (_endDate - _startDate).Days + 1;
            }
        }

        /// <summary>
        /// Requires _startDate &lt;= start &lt;= end &lt;= the midnight after _endDate. It splits
        /// the span into a partial first day, whole days counted at WorkInOneDay, and a partial
        /// last day from its midnight. Example with default intervals, Mon 10:00 to Wed 14:00: Mon
        /// gives 2h + 4h = 6h, one full day gives 8h, and Wed 0–14 gives 4h + 1h = 5h, for 19h in
        /// total.
        /// </summary>
        internal override long WorkBetween(System.DateTime start, System.DateTime end) {
            if (start > end) {
                throw new System.ArgumentException();
            }
            if (start < _startDate) {
                throw new System.ArgumentException();
            }
            if (end > _endDate.AddDays(1d)) {
                throw new System.ArgumentException();
            }
            if (start == end || !_isWorking) {
                return 0L;
            }
            long work;
            System.DateTime endDay = end.Date;
            System.DateTime startDay = start.Date;
            if (endDay == startDay) {
                work = WorkBetweenHours(start, end);
            } else {
                work = WorkBetweenHours(start, startDay.AddDays(1d));
                int fullDays = (endDay - startDay).Days - 1;
                if (fullDays > 0) {
                    work += fullDays * WorkInOneDay;
                }
                work += WorkBetweenHours(endDay, end);
            }
            return work;
        }

        /// <summary>
        /// Requires time inside the period (up to the midnight after _endDate), otherwise
        /// InvalidOperationException. A non-working period returns that midnight with duration
        /// unchanged. Otherwise it finishes the current day, skips as many whole days as the
        /// remaining work and the range allow, and then tries to finish the last day.
        /// </summary>
        internal override System.DateTime Add(System.DateTime time, ref long duration) {
            if (time < _startDate) {
                throw new System.InvalidOperationException();
            }
            if (time > _endDate.AddDays(1d)) {
                throw new System.InvalidOperationException();
            }
            if (duration == 0L) {
                return time;
            }
            if (!_isWorking) {
                return _endDate.AddDays(1d);
            }
            time = AddWorkInDay(time, ref duration);
            if (duration == 0L) {
                return time;
            }
            // Whole days left in the range after the current one; at 0 the caller receives the
            // leftover duration.
            int remainingDays = (_endDate - time.Date).Days;
            if (remainingDays <= 0) {
                return time;
            }
            long dailyWork = WorkInOneDay;
            // Integer division counts how many complete days of work remain, e.g. 20h left at 8h a
            // day gives 2 days skipped and 4h remaining.
            int neededDays = (int)(duration / dailyWork);
            int skippedDays = System.Math.Min(neededDays, remainingDays);
            if (skippedDays != 0) {
                time = _calendar._calendar.AddDays(time, skippedDays);
                duration = duration - dailyWork * skippedDays;
                remainingDays -= skippedDays;
            }
            if (duration != 0L && remainingDays != 0) {
                time = AddWorkInDay(time, ref duration);
            }
            return time;
        }

        /// <summary>
        /// Backward counterpart of Add. A non-working period returns _startDate; whole days are
        /// stepped back with DateTime.AddDays rather than through the calendar.
        /// </summary>
        internal override System.DateTime Remove(System.DateTime time, ref long duration) {
            if (time > _endDate.AddDays(1d)) {
                throw new System.InvalidOperationException();
            }
            if (time < _startDate) {
                throw new System.InvalidOperationException();
            }
            if (duration == 0L) {
                return time;
            }
            if (!IsWorking) {
                return _startDate;
            }
            time = RemoveWorkInDay(time, ref duration);
            if (duration == 0L) {
                return time;
            }
            // Whole days between time's date and the range start; at 0 the leftover duration goes
            // back to the caller.
            int remainingDays = (time.Date - _startDate).Days;
            if (remainingDays == 0) {
                return time;
            }
            long dailyWork = WorkInOneDay;
            int neededDays = (int)(duration / dailyWork);
            int skippedDays = System.Math.Min(neededDays, remainingDays);
            if (skippedDays != 0) {
                time = time.AddDays(-skippedDays);
                duration = duration - dailyWork * skippedDays;
                remainingDays -= skippedDays;
            }
            if (duration != 0L && remainingDays != 0) {
                time = RemoveWorkInDay(time, ref duration);
            }
            return time;
        }

        /// <summary>
        /// The setters store the value as given, without the Date truncation or order check that
        /// the constructor applies.
        /// </summary>
        public System.DateTime EndDate {
            get {
                return _endDate;
            }
            set {
                _endDate = value;
            }
        }

        public System.DateTime StartDate {
            get {
                return _startDate;
            }
            set {
                _startDate = value;
            }
        }

        public bool Intersects(Period p) {
            return Intersects(p.StartDate, p.EndDate);
        }

        /// <summary>
        /// Date-only, inclusive overlap: a period ending on day D intersects a range starting on
        /// day D.
        /// </summary>
        public bool Intersects(System.DateTime start, System.DateTime end) {
            return start.Date <= _endDate && end.Date >= _startDate;
        }

        /// <summary>
        /// MemberwiseClone only, so the copy shares this period's WorkingTimes list.
        /// </summary>
        public override object Clone() {
            Period copy = (Period)MemberwiseClone();
            return copy;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override bool Equals(object obj) {
            if (obj is Period) {
                Period other = (Period)obj;
                // Equal when working flag, both dates and the intervals (in order) match.
                return other._isWorking == _isWorking && other._endDate.Equals(_endDate) && other._startDate.Equals(_startDate) && other.SameWorkingTimes(this);
            }
            return false;
        }
    }
}
