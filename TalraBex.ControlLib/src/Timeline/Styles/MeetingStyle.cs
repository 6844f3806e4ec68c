/*
 * Defines the bar style for meeting activities in an ILOG Gantt schedule sheet. The constructor
 * installs a MeetingSymbol as the bar, and Accept limits the style to reservation objects before
 * it defers to the base rule.
 */
namespace TalraBex.ControlLib.Timeline.Styles
{
  public class MeetingStyle : ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle 
    {
        #region Class Constructors

        public MeetingStyle(ILOG.Views.Gantt.Windows.Forms.ScheduleSheet xiSheet, float xiMaxFontSize, float xiMinFontSize)
        {
            TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.Debug, "Entry: MeetingStyle()");

            Bar = new MeetingSymbol(xiSheet, xiMaxFontSize, xiMinFontSize);

            TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.Debug, "Exit:  MeetingStyle()");
        }

        #endregion

        #region Class Methods
        public override bool Accept(object obj)
        {
            TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.Debug, "Entry: MeetingStyle.Accept()");
            TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.Debug, "Exit : MeetingStyle.Accept()");

            // Anything that does not implement IReservation, null included, is rejected here; both
            // trace lines are written before this test.
            if (!(obj is ILOG.Views.Gantt.Data.IReservation))
            {
                return false;
            }
            return base.Accept(obj);
        }

        #endregion
  }
}
