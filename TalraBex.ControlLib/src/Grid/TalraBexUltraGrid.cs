using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// Overridden UltraGrid that allows us to hack our onpaint behaviour into the standard grid
    /// </summary>
    public class TalraBexUltraGrid : UltraGrid
    {
        /// <summary>
        /// Onpaint delegate for async invoke
        /// </summary>
        /// <param name="e"></param>
        public delegate void OnPaintDelegate(PaintEventArgs e);

        #region OnPaint

        /// <summary>
        /// Overridden onpaint that ensures an invokerequired check is done before doing normal drawing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Ensure that we are drawing on this grids creation thread -
            // this should really only be required to trigger drawing from a separate thread
            // to the one this grid was created on which wouldnt otherwise happen
            if (base.InvokeRequired)
            {
                // Invoke blocks until the creation thread has painted, so the PaintEventArgs and
                // its Graphics are used before the calling thread continues.
                base.Invoke(new OnPaintDelegate(base.OnPaint), new object[] { e });
                // Returning here keeps the paint from running a second time on the wrong thread.
                return;
            }

            base.OnPaint(e);
        }

        #endregion

    }
}
