/*
 * Maps between time and display units. GetUnits measures a time span, GetTime offsets a reference
 * time by units, and SetTimeInterval fits an interval into a given width. FirstVisibleTime sets
 * the start of the view, and the changing and changed events bracket updates. ITimeScrollable adds
 * a visible width and an event for changes to it.
 */
namespace ILOG.Views.Gantt {
    public interface ITimeLine {
        event TimeLineChangeEventHandler TimeLineChanging;

        event TimeLineChangeEventHandler TimeLineChanged;

        System.DateTime FirstVisibleTime {
            get;
            set;

        }

        bool Adjusting {
            get;
            set;

        }

        /// <summary>
        /// GetUnits and GetTime convert in opposite directions between a time span and display
        /// units.
        /// </summary>
        double GetUnits(System.DateTime startTime, System.DateTime endTime);

        System.DateTime GetTime(System.DateTime reference, double units);

        void SetTimeInterval(System.DateTime startTime, System.DateTime endTime, float width);

        bool IsLinear {
            get;
        }

        double GetSizeOf(System.TimeSpan duration);

        System.DateTime GetNextTime(System.DateTime time);

        System.DateTime GetPreviousTime(System.DateTime time);
    }

    public interface ITimeScrollable : ITimeLine {
        event System.EventHandler VisibleWidthChanged;

        int VisibleWidth {
            get;
        }
    }
}
