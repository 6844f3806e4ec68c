/*
 * Schedule chart whose only change is keyboard handling: Delete and Backspace are reported as
 * input keys so the chart's own key handling receives them, and every other key follows the base
 * behaviour.
 */
using System.Windows.Forms;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
    public class TalraBexTimeline : ScheduleChart
    {
        public TalraBexTimeline()
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: TalraBexTimeline.TalraBexTimeline()");
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit : TalraBexTimeline.TalraBexTimeline()");
        }

        // The delete and back keys are treated as input keys so the chart receives them.
        protected override bool IsInputKey(Keys keyData)
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: TalraBexTimeline.IsInputKey()");
            if (keyData == Keys.Delete || keyData == Keys.Back)
            {
                Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit : TalraBexTimeline.IsInputKey()");
                return true;
            }
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit : TalraBexTimeline.IsInputKey()");
            // keyData includes modifier flags, so a combination such as Shift plus Delete does not
            // equal Keys.Delete and is decided here by the base class.
            return base.IsInputKey(keyData);
        }
    }
}
