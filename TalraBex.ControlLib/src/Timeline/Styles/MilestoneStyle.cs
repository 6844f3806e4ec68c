/*
 * Draws reservations on a schedule timeline as milestone symbols. The constructor installs a
 * MilestoneSymbol, built from the sheet and the given font size bounds, as the bar. Accept turns
 * away anything that is not an IReservation.
 */
using System.Windows.Forms;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Windows.Forms;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Styles
{
    public class MilestoneStyle : ActivityBarStyle
    {
        public MilestoneStyle(ScheduleSheet xiSheet, float xiMaxFontSize, float xiMinFontSize)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: MilestoneStyle()");
            Bar = new MilestoneSymbol(xiSheet, xiMaxFontSize, xiMinFontSize);
            Trace.Write(eTraceLevel.Exit, "Exit:  MilestoneStyle()");
        }

        public override bool Accept(object obj)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: MilestoneStyle.Accept()");
            Trace.Write(eTraceLevel.Exit, "Exit : MilestoneStyle.Accept()");

            //THe graphic object can only work with a reservation/activity
            if ((obj is IReservation) == false)
                return false;

            // Objects that pass the reservation check must still meet the base ActivityBarStyle's
            // own acceptance rules.
            return base.Accept(obj);
        }
    }
}
