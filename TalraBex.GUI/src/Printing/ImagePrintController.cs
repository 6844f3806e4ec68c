using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Printing
{
	/// <summary>
	/// Print controller that renders export pages to image files.
	/// </summary>
	public class ImagePrintController : TalraBexExportPrintControllerBase
    {
        private int mResolution = 0;
        private ImageFormat mImageFormat = null;
        private Bitmap mBitmap;
        private Graphics mGraphics;
        string mFileName;
        
        public ImagePrintController(String xiFileName, bool xiShowTitle, int xiResolution, ImageFormat xiImageFormat)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: ImagePrintController.ImagePrintController()");
            mResolution = xiResolution;
            mImageFormat = xiImageFormat;
            mFileName = xiFileName;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ImagePrintController.ImagePrintController()");
		}

		/// <summary>
		/// Overriden to provide a suitable Graphics instance for this printcontroller
		/// </summary>
		/// <param name="document">Document of which a page is about to be printed.</param>
		/// <param name="e">Arguments of OnStartPage event of TalraBexExportPrintDocument.</param>
		/// <returns>Graphics object for drawing</returns>
        public override Graphics OnStartPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ImagePrintController.OnStartPage()");
			// Both the document and the printer defaults are forced to landscape so page layout
			// matches the wider-than-tall bitmap.
			document.DefaultPageSettings.Landscape = true;
			document.PrinterSettings.DefaultPageSettings.Landscape = true;
           
            // Landscape A4 in inches times dots per inch, truncated; at 96 dpi this gives 1122 by
            // 793 pixels.
            int width = (int)( 11.69f * (float)mResolution);
            int height = (int)( 8.27f * (float)mResolution);

            // Each page gets a fresh bitmap, so the previous one is disposed before being
            // replaced.
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                GC.Collect();
            }

            mBitmap = new Bitmap(width, height);
            // Stamping the chosen resolution on the bitmap makes point units below map to the
            // right pixel count.
            mBitmap.SetResolution(mResolution, mResolution);
            mGraphics = Graphics.FromImage(mBitmap);
            // Drawing code works in points, so output scales with the resolution instead of raw
            // pixels.
            mGraphics.PageUnit = GraphicsUnit.Point;

            Trace.Write(eTraceLevel.DEBUG, "Exit : ImagePrintController.OnStartPage()");
            return mGraphics;
		}

        public override void OnEndPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ImagePrintController.OnEndPage()");
            try
            {
                if (mBitmap != null)
                {
                    // Every page saves to the same file name, so each save replaces the previous
                    // one.
                    mBitmap.Save(mFileName, mImageFormat);
                }
            }
            catch (System.IO.IOException)
            {
                // An IO failure while saving is reported to the user and not rethrown, so the
                // print run continues.
                MessageBox.Show(StringCache.Instance["ExportNoFreeSpaceTag"]);
            }

            // Export always ends after this page regardless of what the document requested.
            e.HasMorePages = false;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ImagePrintController.OnEndPage()");
        }

		/// <summary>
		/// Overriden to perform any required cleanup at the end of the print run.
		/// </summary>
		/// <param name="document">The document being printed.</param>
		/// <param name="e">THe arguments of the OnEndPrint event of TalrabexExportPrintDocument</param>
		public override void OnEndPrint(TalraBexExportPrintDocument document, ExportPageEventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: ImagePrintController.OnEndPrint()");
            // Disposal here and in CleanUp can both run; the field is not cleared, so the same
            // bitmap may be disposed twice.
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                GC.Collect();
            }

            Trace.Write(eTraceLevel.DEBUG, "Exit: ImagePrintController.OnEndPrint()");
        }

        public override void CleanUp(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e)
        {
            base.CleanUp(xiDocument, e);

            if (mBitmap != null)
            {
                mBitmap.Dispose();
                GC.Collect();
            }
        }
    }
}
