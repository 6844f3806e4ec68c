// Stand-in for the ILOG Gantt LinearTimeLine (missing from the partial source of
// ILOG.Views.Gantt), written from its callers: TimeControl, ScrollGanttSheet, HierarchyChart and
// TimePrintContext create it as their default ITimeLine, and TalraBex.ControlLib's TimelineManager derives from
// it. A fixed number of display units per tick, counted from FirstVisibleTime; changes are
// announced through TimeLineChanging (whose handlers may adjust the new first visible time or
// cancel) and TimeLineChanged.
using System;

namespace ILOG.Views.Gantt
{
    public class LinearTimeLine : ITimeLine
    {
        private DateTime _firstVisibleTime = DateTime.Today;
        // Display units per tick: one day spans 240 units until SetTimeInterval says otherwise.
        private double _unitsPerTick = 240.0 / TimeSpan.TicksPerDay;
        private bool _adjusting;

        public event TimeLineChangeEventHandler TimeLineChanging;

        public event TimeLineChangeEventHandler TimeLineChanged;

        public LinearTimeLine()
        {
        }

        public DateTime FirstVisibleTime
        {
            get { return _firstVisibleTime; }
            set
            {
                if (value == _firstVisibleTime)
                    return;
                TimeLineChangeEventArgs e = new TimeLineChangeEventArgs(value);
                OnTimeLineChanging(e);
                if (e.Cancel)
                    return;
                _firstVisibleTime = e.FirstVisibleTime;
                OnTimeLineChanged(e);
            }
        }

        public bool Adjusting
        {
            get { return _adjusting; }
            set { _adjusting = value; }
        }

        public bool IsLinear
        {
            get { return true; }
        }

        public double GetUnits(DateTime startTime, DateTime endTime)
        {
            return ((double)endTime.Ticks - (double)startTime.Ticks) * _unitsPerTick;
        }

        public DateTime GetTime(DateTime reference, double units)
        {
            double ticks = (double)reference.Ticks + units / _unitsPerTick;
            if (ticks >= DateTime.MaxValue.Ticks)
                return DateTime.MaxValue;
            if (ticks <= DateTime.MinValue.Ticks)
                return DateTime.MinValue;
            return new DateTime((long)Math.Round(ticks));
        }

        /// <summary>
        /// Shows the interval from startTime to endTime in the given width.
        /// </summary>
        public void SetTimeInterval(DateTime startTime, DateTime endTime, float width)
        {
            if (endTime <= startTime || width <= 0)
                throw new ArgumentException("The end time must be after the start time and the width positive.");
            TimeLineChangeEventArgs e = new TimeLineChangeEventArgs();
            e.FirstVisibleTime = startTime;
            OnTimeLineChanging(e);
            if (e.Cancel)
                return;
            _unitsPerTick = width / (double)(endTime - startTime).Ticks;
            _firstVisibleTime = e.FirstVisibleTime;
            OnTimeLineChanged(e);
        }

        public double GetSizeOf(TimeSpan duration)
        {
            return duration.Ticks * _unitsPerTick;
        }

        /// <summary>
        /// A linear time line has no steps of its own: the time is returned as it is.
        /// </summary>
        public DateTime GetNextTime(DateTime time)
        {
            return time;
        }

        public DateTime GetPreviousTime(DateTime time)
        {
            return time;
        }

        protected virtual void OnTimeLineChanging(TimeLineChangeEventArgs e)
        {
            if (TimeLineChanging != null)
                TimeLineChanging(this, e);
        }

        protected virtual void OnTimeLineChanged(TimeLineChangeEventArgs e)
        {
            if (TimeLineChanged != null)
                TimeLineChanged(this, e);
        }
    }
}
