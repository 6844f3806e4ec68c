// Stand-in for the ILOG Gantt TimeRangeChangeEventArgs (missing from the partial source of
// ILOG.Views.Gantt), written from its callers: TimeRange builds it with the new interval, lets
// the TimeRangeChanging handlers cancel the change or replace the interval, and stores the
// interval that the arguments hold afterwards.
using System;
using System.ComponentModel;

namespace ILOG.Views.Gantt
{
    public class TimeRangeChangeEventArgs : CancelEventArgs
    {
        private DateTimeInterval _timeInterval;

        public TimeRangeChangeEventArgs(DateTimeInterval timeInterval)
        {
            _timeInterval = timeInterval;
        }

        /// <summary>
        /// The interval that the time range takes; a TimeRangeChanging handler may replace it.
        /// </summary>
        public DateTimeInterval TimeInterval
        {
            get { return _timeInterval; }
            set { _timeInterval = value; }
        }
    }
}
