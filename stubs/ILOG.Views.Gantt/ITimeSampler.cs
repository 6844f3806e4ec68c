// Stand-in for the ILOG Gantt ITimeSampler interface (missing from the partial source of
// ILOG.Views.Gantt), written from its callers: DefaultTimeSampler implements it, and the time
// grids and time scale rows step through it with GetPreviousTime/GetNextTime, read and set its
// StartTime/EndTime, and enumerate it with foreach.
using System;
using System.Collections;

namespace ILOG.Views.Gantt
{
    /// <summary>
    /// A time iterator bounded by a time range, enumerable over the times between the bounds.
    /// </summary>
    public interface ITimeSampler : ITimeIterator, ITimeRange, IEnumerable
    {
    }
}
