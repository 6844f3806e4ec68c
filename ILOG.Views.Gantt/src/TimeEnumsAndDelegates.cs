/*
 * Time-scale event delegates and enums. TimeLineEventType gives VisibleTimeChanged and
 * FirstVisibleTimeChanging the same value as FirstVisibleTimeChanged. TimeUnit lists units from
 * coarsest to finest, so a larger value means a finer unit, with None last.
 */
namespace ILOG.Views.Gantt {
    public delegate void TimeLineChangeEventHandler(object sender, TimeLineChangeEventArgs e);

    public enum TimeLineEventType {
        FirstVisibleTimeChanged,
        ConversionChanged,
        VisibleTimeChanged = FirstVisibleTimeChanged,
        FirstVisibleTimeChanging = FirstVisibleTimeChanged,
        Reset
    }

    public delegate void TimeRangeChangeEventHandler(object sender, TimeRangeChangeEventArgs e);

    public enum TimeUnit {
        Century,
        Decade,
        Year,
        HalfYear,
        Quarter,
        Month,
        Week,
        Day,
        HalfDay,
        Hour,
        Minute,
        Second,
        Millisecond,
        None
    }
}
