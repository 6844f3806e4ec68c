/*
 * Time scale grid along the top of the timeline, built on the ILOG Gantt WorkingTimesGrid; it
 * keeps the base behaviour and only sets the minimum strip size to 1 when it is constructed.
 */
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;

using TalraBex.ControlLib.Timeline.Data;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Grids
{
    /// <summary>
    /// Implements the top time scale of the timeline
    /// </summary>
    public class TimelineTimeGrid : WorkingTimesGrid
    {
        public TimelineTimeGrid() : base()
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: TimelineTimeGrid.TimelineTimeGrid()");

            MinStripSize = 1;

            Trace.Write(eTraceLevel.INFORMATION, "Exit : TimelineTimeGrid.TimelineTimeGrid()");
        }

    }
}
