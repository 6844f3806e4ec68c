// Stand-in for the missing part of the ILOG Gantt DefaultTimeIterator (the partial source of
// ILOG.Views.Gantt holds the class without its unit and duration constructors). Written from
// its callers: DefaultTimeSampler, GanttSheet and CalendarView build it with (TimeUnit, steps)
// and (TimeSpan duration, steps).
using System;

namespace ILOG.Views.Gantt
{
    public partial class DefaultTimeIterator
    {
        public DefaultTimeIterator(TimeUnit timeUnit, int steps)
        {
            _timeUnit = timeUnit;
            Steps = steps;
        }

        /// <summary>
        /// Steps by a fixed duration: the time unit is None.
        /// </summary>
        public DefaultTimeIterator(TimeSpan duration, int steps)
        {
            _timeUnit = TimeUnit.None;
            UnitDuration = duration;
            Steps = steps;
        }
    }
}
