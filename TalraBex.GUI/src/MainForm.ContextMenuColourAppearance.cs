/*
 * Builds an Infragistics Appearance whose image is a 14 by 14 bitmap filled with one solid colour,
 * writing verbose trace messages on entry and exit.
 */
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Drawing.Printing;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using TalraBex.Dialogues;
using TalraBex.Utils.Trace;
using Infragistics.Win.UltraWinToolbars;
using TalraBex.Utils;
using TalraBex.GUI.Practices;

using ILOG.Views.Gantt;
using System.Linq;

namespace TalraBex.GUI
{
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// Constrauct an Appearance from the main colour theme.
        /// Used for Legend items
        /// </summary>
        /// <returns>Appearance for that colour</returns>
        private Infragistics.Win.Appearance ContextMenuColourAppearance(Color xiLegendColour)
        {
            Trace.Write(eTraceLevel.Verbose, "Entry: MainForm.ContextMenuColourAppearance");
            // The swatch size is fixed here, and the nested loops below set every pixel one at a
            // time, so each call paints 14 times 14, or 196, pixels.
            Bitmap image = new Bitmap(14, 14);
            for (int i = 0; i < image.Width; i++)
            {
                for (int j = 0; j < image.Height; j++)
                {
                    image.SetPixel(i, j, xiLegendColour);
                }
            }
            // A new bitmap and Appearance are created on each call, so every caller gets its own
            // image rather than a shared one.
            Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
            app.Image = image;
            Trace.Write(eTraceLevel.Verbose, "Exit : MainForm.ContextMenuColourAppearance");
            return app;
        }
    }
}
