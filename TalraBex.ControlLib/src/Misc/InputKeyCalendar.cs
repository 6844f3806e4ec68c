using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;


namespace TalraBex.ControlLib.Misc
{
    /// <summary>
    /// Modification of the Ultra calendar control that does not
    /// handle the escape key, so that the key press is passed
    /// through to the containing window
    /// </summary>
    public class InputKeyCalendar : UltraMonthViewMulti
    {

        public InputKeyCalendar() : base()
        {
        }

        /// <summary>
        /// Escape is not claimed as an input key, so the form or dialog that contains the calendar
        /// still receives it.
        /// </summary>
        protected override bool IsInputKey(Keys xiKeyData)
        {

            if (xiKeyData == Keys.Escape)
            {
                return false;
            }
            else
            {
                return base.IsInputKey(xiKeyData);
            }
        }
    }
}
