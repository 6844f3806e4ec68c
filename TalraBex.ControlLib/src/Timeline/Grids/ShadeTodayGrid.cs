/*
 * Shades the current day on the timeline by setting this grid's time range to today and its colour
 * to the configured today-shading colour, both taken once when the grid is constructed.
 */
using System;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Grids
{
    /// <summary>
    /// Shades today
    /// </summary>
	public class ShadeTodayGrid : TimeRangeGrid
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ShadeTodayGrid()
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ShadeTodayGrid.ShadeTodayGrid()");

            // Runs from midnight today to midnight tomorrow; nothing in this class recomputes it
            // later.
            this.TimeRange = new ILOG.Views.Gantt.TimeRange(DateTime.Today, DateTime.Today.AddDays(1));

            this.ForeColor = CustomSettings.Colours.TimelineTodayShading;

            Trace.Write(eTraceLevel.LOW, "Exit : ShadeTodayGrid.ShadeTodayGrid()");
        }

        #endregion

    }
}
