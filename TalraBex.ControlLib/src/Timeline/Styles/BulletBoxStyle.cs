namespace TalraBex.ControlLib.Timeline.Styles
{
    using System.Drawing;
    using ILOG.Views.Gantt.Data;
    using ILOG.Views.Gantt.Windows.Forms;
    using TalraBex.Utils.Trace;

    /// <summary>
    /// Draws a bar of text with coulours and a border
    /// </summary>
    public class BulletBoxStyle : ActivityBarStyle
    {
        #region methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiSheet">ILOG Schedule sheet</param>
        /// <param name="xiOverrideFont">Override font</param>
        public BulletBoxStyle(ScheduleSheet xiSheet, Font xiOverrideFont)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: BulletBoxStyle()");

            // All drawing is done by the layout object that receives the sheet and the override
            // font. This style only adds the reservation check in Accept.
            Bar = new BulletBoxLayout(xiSheet, xiOverrideFont);

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit:  BulletBoxStyle()");
        }

        /// <summary>
        /// Check if the specified object is a reservation accepted by the base style
        /// </summary>
        /// <param name="obj">The object to check</param>
        /// <returns>True if a reservation accepted by the base style otherwise false</returns>
        public override bool Accept(object obj)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: BulletBoxStyle.Accept()");

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit : BulletBoxStyle.Accept()");

            // Anything that is not a reservation is rejected here before the base check runs.
            if (!(obj is IReservation))
            {
                return false;
            }

            return base.Accept(obj);
        }

        #endregion
    }
}
