using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.DataModel;

namespace TalraBex.GUI.Printing
{
    /// <summary>
    ///  Handles the export to PDF document printing events
    /// </summary>
    public class PDFPrintController : TalraBexExportPrintControllerBase
    {
        private bool mShowTitle;
        private int mCurrentPage;
        private int mResolution;
        private Document mPDFDocument;
        private PdfWriter mPDFWriter;
        private Bitmap mBitmap;
        private Graphics mGraphics;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="xiFilename"></param>
        /// <param name="xiShowTitle"></param>
        /// <param name="xiResolution"></param>
        public PDFPrintController(string xiFilename, bool xiShowTitle, int xiResolution)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: PDFPrintController.PDFPrintController()");
            mShowTitle = xiShowTitle;
            mResolution = xiResolution;

            // A4 rotated gives a landscape page of about 842 x 595 points, with 10 point margins
            // on every side.
            mPDFDocument = new Document(PageSize.A4.Rotate(), 10, 10,
           10, 10);
            try
            {
                // FileMode.Create overwrites an existing file. A file locked by another process
                // raises IOException here.
                mPDFWriter = PdfWriter.GetInstance(mPDFDocument, new FileStream(xiFilename, FileMode.Create));
            }
            catch (IOException)
            {
                // use a hardcoded default and warn the user this has happened
                // We cant throw or we will wipe out the rest of export in the case
                // of a long export running
                MessageBox.Show(StringCache.Instance["ExportFileInUseFirstLineTag"] + 
                                "\n" + 
                                StringCache.Instance["ExportFileInUseSecondLineTag"]);
                // No PDF file can be created
                mPDFWriter = null;
                // Lets try and avoid further use
                mPDFDocument = null;
                // With the document left null, every later handler does nothing, so the export
                // carries on without writing a PDF.
                return;
            }

            // Metadata is set before Open, which starts writing the file.
            mPDFDocument.AddTitle(Path.GetFileNameWithoutExtension(xiFilename));
            mPDFDocument.AddSubject(TalraBex.DataModel.Interface.Instance.CurrentProject.Title);
            mPDFDocument.AddAuthor(Environment.UserName);
            mPDFDocument.Open();
            Trace.Write(eTraceLevel.ENTRY, "Exit : PDFPrintController.PDFPrintController()");
        }

        /// <summary>
        /// Overrides StartPrintController OnStartPage Method
        /// </summary>
        /// <param name="document"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override Graphics OnStartPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: PowerPointPrintController.OnStartPage()");
            if (mPDFDocument != null)
            {
                // This counts pages from 1. OnEndPage uses mCurrentPage - 1 as the zero-based page
                // index.
                mCurrentPage++;
                document.DefaultPageSettings.Landscape = true;
                document.PrinterSettings.DefaultPageSettings.Landscape = true;
                // A4 is always landscape now
                int width = (int)(11.69f * mResolution);
                int height = (int)(8.27f * mResolution);

                // Dispose the bitmap to get rid of memory not managed by
                // .Net
                if (mBitmap != null)
                {
                    // The previous page's bitmap is released before the next one is made, so only
                    // one page bitmap is held at a time.
                    mBitmap.Dispose();
                    // Only safe thing to do as we dont know how big the image is so how
                    // much pressure we are getting under.
                    GC.Collect();
                }
                // set image to page size
                mBitmap = new Bitmap(width, height);

                // With the bitmap DPI set and PageUnit in points, the drawing surface measures
                // about 842 x 595 points, the same as the PDF page.
                mBitmap.SetResolution(mResolution, mResolution);
                mGraphics = Graphics.FromImage(mBitmap);
                mGraphics.PageUnit = GraphicsUnit.Point;
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit : PowerPointPrintController.OnStartPage()");
            // This is null when the PDF file could not be created and no page has been started.
            return mGraphics;
        }

        /// <summary>
        /// Overrides PrintController OnEndPage Method
        /// </summary>
        /// <param name="document"></param>
        /// <param name="e"></param>
        public override void OnEndPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: PowerPointPrintController.OnEndPage()");
            if (mPDFDocument != null)
            {
                // These are the landscape page size in points, about 842 wide and 595 high.
                float horizontalOffset = mPDFDocument.PageSize.Width;
                float verticalOffset = mPDFDocument.PageSize.Height;

                try
                {
                    // Curretnly we are not subtracting the page title from
                    // the print area so
                    // the control image is bigger than the page which
                    // is OK
                    if (mShowTitle)
                    {
                        iTextSharp.text.Font title =
                                       new iTextSharp.text.Font(iTextSharp.text.Font.GetFamilyIndex(CustomSettings.Font.
                                            PDFExportTitleFont), 16, iTextSharp.text.Font.BOLD);
                        Paragraph p = new Paragraph(TalraBex.DataModel.Interface.Instance.CurrentProject.Title, title);
                        // ViewAndPageNumberText is printed under the project title in the same 16
                        // point bold font.
                        PageToPrint pageToPrint = document.PageFromIndex(mCurrentPage - 1);
                        Paragraph pageStr =
                         new Paragraph(pageToPrint.ViewAndPageNumberText, title);
                        // An indent of 5% of the width is about 42 points.
                        p.IndentationLeft = horizontalOffset * .05f;
                        pageStr.IndentationLeft = horizontalOffset * .05f;
                        mPDFDocument.Add(p);
                        mPDFDocument.Add(pageStr);

                        // Dividing line between title and image
                        float indent = horizontalOffset * (1 - .9f) / 2f;
                        // This is a 3 point black bar at a fixed height of 522 to 525 points above
                        // the page bottom. It spans from about 42 to 800 points across, and it
                        // does not move with the height of the title text.
                        iTextSharp.text.Rectangle line =
                        new iTextSharp.text.Rectangle(indent, 522, horizontalOffset - indent,
                            525);
                        line.BackgroundColor = iTextSharp.text.BaseColor.Black;
                        mPDFDocument.Add(line);

                        iTextSharp.text.Image image =
                        iTextSharp.text.Image.GetInstance(GetImageBytes(mBitmap,
                            System.Drawing.Imaging.ImageFormat.Bmp));
                        // The image fits within 80% of the page, about 674 x 476 points. Placed at
                        // x 84 and y 20, its top sits near 496, below the dividing line.
                        image.ScaleToFit(horizontalOffset * .8f,
                            verticalOffset * .8f);
                        image.SetAbsolutePosition(horizontalOffset * (1 - .8f) / 2, 20);
                        // DirectContent draws at absolute coordinates, outside the text flow and
                        // margins used by the paragraphs.
                        mPDFWriter.DirectContent.AddImage(image);
                    }
                    else
                    {
                        iTextSharp.text.Image image =
                            iTextSharp.text.Image.GetInstance(GetImageBytes(mBitmap,
                            System.Drawing.Imaging.ImageFormat.Bmp));
                        // The image fits within 97% of the page, about 817 x 577 points. From (10,
                        // 5) it ends near x 827 and y 582, inside the 842 x 595 page.
                        image.SetAbsolutePosition(10, 5);
                        image.ScaleToFit(horizontalOffset * .97f,
                            verticalOffset * .97f);
                        mPDFWriter.DirectContent.AddImage(image);
                    }
                }
                catch (IOException)
                {
                    // use a hardcoded default and warn the user this has happened
                    // We cant throw or we will wipe out the rest of export in the case
                    // of a long export running
                    MessageBox.Show(StringCache.Instance["ExportNoFreeSpaceTag"]);
                    // This also skips the NewPage call below after a write failure.
                    e.HasMorePages = false;
                }

                // A new page is opened only when another page follows, so the file does not end
                // with an extra page.
                if (e.HasMorePages)
                {
                    // add a new page
                    mPDFDocument.NewPage();
                }
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit : PowerPointPrintController.OnEndPage()");
        }

        /// <summary>
        /// The page bitmap encoded in the given format, as the PDF library reads images from
        /// their encoded bytes.
        /// </summary>
        private static byte[] GetImageBytes(Bitmap xiBitmap, System.Drawing.Imaging.ImageFormat xiFormat)
        {
            using (MemoryStream lStream = new MemoryStream())
            {
                xiBitmap.Save(lStream, xiFormat);
                return lStream.ToArray();
            }
        }

        /// <summary>
        /// Overrides PrintController OnEndPrint Method
        /// </summary>
        /// <param name="document"></param>
        /// <param name="e"></param>
        public override void OnEndPrint(TalraBexExportPrintDocument document, ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: PDFPrintController.OnEndPrint()");
            if (mPDFDocument != null)
            {
                // Close completes the PDF and releases the output file.
                mPDFDocument.Close();
            }

            // Dispose the bitmap to get rid of memory not managed by
            // .Net
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                // Only safe thing to do as we dont know how big the image is so how
                // much pressure we are getting under.
                GC.Collect();
            }
            Trace.Write(eTraceLevel.ENTRY, "Exit : PDFPrintController.OnEndPrint()");
        }

        public override void CleanUp(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e)
        {
            base.CleanUp(xiDocument, e);
        }
    }
}
