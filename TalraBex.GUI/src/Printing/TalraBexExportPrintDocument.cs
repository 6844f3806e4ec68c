/*
 * Renders pages for export rather than for a printer. Each page's content is drawn into an
 * off-screen bitmap, then scaled onto the supplied graphics, with an optional drop shadow, borders
 * and a footer. Export marks the application as printing and hands the document to the assigned
 * export controller, and the flag is reset even if the controller throws. Per-page drawing happens
 * in OnExportPage, which code outside the class reaches through FireOnExportPage; each call
 * renders the page at the inherited page index, advances that index, and reports through
 * HasMorePages whether pages remain. Whether the controller is a PDFPrintController decides the
 * shadow colours and whether erased areas become opaque or transparent white.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

using TalraBex.Controller;
using TalraBex.Language;
using TalraBex.GUI.Dialogues;
using TalraBex.ConfigLibrary;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Printing
{
    public class TalraBexExportPrintDocument : TalraBexPrintDocument
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Export dereferences this directly, so it must be assigned through ExportController
        /// before Export is called; when it is null, OnExportPage treats it as non-PDF.
        /// </summary>
        private TalraBexExportPrintControllerBase mExportController;
        /// <summary>
        /// When true, OnExportPage shrinks the page image to leave room for a drop shadow along the
        /// right and bottom edges.
        /// </summary>
        private bool mUseShadowing;

        /// <summary>
        /// The page list goes to the base class, and the shadowing choice is fixed for the life of
        /// the document.
        /// </summary>
        public TalraBexExportPrintDocument(PageToPrint[] xiPagesToPrint, bool xiUseShadowing)
            : base(xiPagesToPrint)
        {
            Trace.Write(eTraceLevel.Method,
                "Entry: TalraBexExportPrintDocument.TalraBexExportPrintDocument()");
            InitializeComponent();

            mUseShadowing = xiUseShadowing;
            Trace.Write(eTraceLevel.Method,
                "Exit : TalraBexExportPrintDocument.TalraBexExportPrintDocument()");
        }

        /// <summary>
        /// Only traces entry and exit; it does not call the base implementation.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            Trace.Write(eTraceLevel.Method, "Entry: TalraBexExportPrintDocument.OnBeginPrint()");

            Trace.Write(eTraceLevel.Method, "Exit : TalraBexExportPrintDocument.OnBeginPrint()");
        }

        /// <summary>
        /// Like OnBeginPrint, this only traces and does not call the base implementation.
        /// </summary>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            Trace.Write(eTraceLevel.Method, "Entry: TalraBexExportPrintDocument.OnEndPrint()");
            Trace.Write(eTraceLevel.Method, "Exit : TalraBexExportPrintDocument.OnEndPrint()");
        }

        // Exposes OnExportPage as a public method
        public void FireOnExportPage(ExportPageEventArgs e)
        {
            this.OnExportPage(e);
        }

        public void Export()
        {
            Trace.Write(eTraceLevel.Method, "Entry: TalraBexExportPrintDocument.Export()");
            try
            {
                // The flag is raised before the controller runs and cleared in finally, so an
                // exception from the controller, including one from an unassigned
                // ExportController, still leaves IsPrinting false.
                ApplicationStateManager.Instance.IsPrinting = true;
                ExportController.Export(this);
            }
            finally
            {
                ApplicationStateManager.Instance.IsPrinting = false;
            }
            Trace.Write(eTraceLevel.Method, "Exit : TalraBexExportPrintDocument.Export()");
        }

        protected void OnExportPage(ExportPageEventArgs e)
        {
            Trace.Write(eTraceLevel.Method, "Entry: TalraBexPrintDocument.OnPrintPage()");

            // With no graphics, nothing is drawn, and neither the page index nor HasMorePages
            // changes.
            if (e.Graphics != null)
            {
                // Pixel units make the clip bounds, the bitmap size and the shadow offsets all
                // measured in device pixels.
                e.Graphics.PageUnit = GraphicsUnit.Pixel;

                //  This is safe to use as export will never be used with a plotter model
                float lWidth = e.Graphics.VisibleClipBounds.Width;
                float lHeight = e.Graphics.VisibleClipBounds.Height;

                // The page is first drawn at full clip size into this bitmap so it can later be
                // scaled into a smaller area when shadow or footer space is reserved; the sizes
                // are truncated to whole pixels.
                Bitmap lBitmap = new Bitmap((int)lWidth, (int)lHeight);
                Graphics tmpGraphics = Graphics.FromImage(lBitmap);

                // PDF export fills erased areas with opaque white (alpha 255), while other
                // controllers get fully transparent white (alpha 0).
                int Alpha = (mExportController is PDFPrintController ? 255 : 0);
                // Renders the current page into the bitmap; the returned bounds later fix the
                // footer's left edge and width.
                Rectangle lBounds = mPagesToPrint[mNextPageNumber].PrintPage(tmpGraphics);

                // The footer takes the bottom 5% of the page, so for a height of 1000 pixels,
                // lFooterHeight is 50.
                int lFooterHeight = (int)(lHeight * 0.05f);
                if (mUseShadowing)
                {
                    ///
                    /// This code resizes the page data calculated for the paper size
                    /// down to the size required for the shadow displayed in a report
                    /// this avoids printing data off the page and causing a second page
                    /// to be generated when only a single page is required.
                    ///

                    // Draw the shadow
                    int lShadowSize = (int)(lWidth * 0.005f);
                    // The shadow is 0.5% of the page width, so an 800-pixel-wide page gets a
                    // 4-pixel shadow; this fill is offset down and right by that amount.
                    using (Brush lBrush = new SolidBrush(TalraBexPrintDocument.PrintColour(mExportController is PDFPrintController ?
                        CustomSettings.Colours.PDFExportShadowColour : CustomSettings.Colours.PowerPointExportShadowColour)))
                    {
                        e.Graphics.FillRectangle(lBrush, (int)e.Graphics.VisibleClipBounds.Location.X + lShadowSize,
                                               (int)e.Graphics.VisibleClipBounds.Location.Y + lShadowSize,
                                               e.Graphics.VisibleClipBounds.Width - lShadowSize, e.Graphics.VisibleClipBounds.Height - lShadowSize);
                    }
                    using (Pen lPen = new Pen(TalraBexPrintDocument.PrintColour(mExportController is PDFPrintController ?
                        CustomSettings.Colours.PDFExportShadowOutlineColour : CustomSettings.Colours.PowerPointExportShadowOutlineColour)))
                    {
                        // The outline stops above the footer band, so its height subtracts
                        // lFooterHeight as well as the shadow size.
                        e.Graphics.DrawRectangle(lPen, (int)e.Graphics.VisibleClipBounds.Location.X + lShadowSize,
                                               (int)e.Graphics.VisibleClipBounds.Location.Y + lShadowSize,
                                               e.Graphics.VisibleClipBounds.Width - lShadowSize - 1,
                                               e.Graphics.VisibleClipBounds.Height - lFooterHeight - lShadowSize - 1);
                    }

                    // Clear the shadow line in mis-aligned areas:

                    // Our drawing transparent areas would erase rather than overwrite in a WindowsForms graphics context
                    e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    // Uses the same Alpha as the footer clear, so these strips become opaque white
                    // in PDF and transparent otherwise.
                    using (Brush lBrush = new SolidBrush(TalraBexPrintDocument.PrintColour(Color.FromArgb(Alpha, 255, 255, 255))))
                    {
                        // Erase long strip of shadow line which is now offset by the shadow and print border lines
                        e.Graphics.FillRectangle
                            (
                            lBrush,
                            (int)e.Graphics.VisibleClipBounds.X,
                            (int)e.Graphics.VisibleClipBounds.Location.Y + 1,
                            lShadowSize,
                            e.Graphics.VisibleClipBounds.Height - lShadowSize
                            );
                        // Erase block of shadow where vertical strip now meets horizontal border line
                        e.Graphics.FillRectangle
                             (
                             lBrush,
                             (int)e.Graphics.VisibleClipBounds.Width - lShadowSize,
                             (int)e.Graphics.VisibleClipBounds.Location.X,
                             lShadowSize,
                             lShadowSize
                             );
                    }
                    // Restores blending before the bitmap is scaled into the clip area minus the
                    // shadow and footer. An 800 by 1000 page with a 4-pixel shadow and a 50-pixel
                    // footer lands in a 796 by 946 rectangle, and the three border lines then edge
                    // that rectangle on the right, bottom and left.
                    e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                    // Draw the image on top of the shadow
                    // This may cause artifacts at the edges of the image
                    e.Graphics.DrawImage(lBitmap, new Rectangle((int)e.Graphics.VisibleClipBounds.Location.X, (int)e.Graphics.VisibleClipBounds.Y,
                        (int)e.Graphics.VisibleClipBounds.Size.Width - lShadowSize, (int)e.Graphics.VisibleClipBounds.Size.Height - lFooterHeight - lShadowSize),
                        0, 0, lBitmap.Width, lBitmap.Height, GraphicsUnit.Pixel, TalraBexPrintDocument.CurrentImageAttribute);

                    // Print borders
                    // Add right border
                    e.Graphics.DrawLine(new Pen(new SolidBrush(TalraBexPrintDocument.PrintColour(CustomSettings.Colours.PrintBorder)), 1),
                        new Point((int)e.Graphics.VisibleClipBounds.Right - lShadowSize - 1, (int)e.Graphics.VisibleClipBounds.Top),
                        new Point((int)e.Graphics.VisibleClipBounds.Right - lShadowSize - 1, (int)e.Graphics.VisibleClipBounds.Bottom - lFooterHeight - lShadowSize - 1));
                    // Add bottom border
                    e.Graphics.DrawLine(new Pen(new SolidBrush(TalraBexPrintDocument.PrintColour(CustomSettings.Colours.PrintBorder)), 1),
                        new Point((int)e.Graphics.VisibleClipBounds.X, (int)e.Graphics.VisibleClipBounds.Height - lFooterHeight - lShadowSize - 1),
                        new Point((int)e.Graphics.VisibleClipBounds.Right - lShadowSize - 1, (int)e.Graphics.VisibleClipBounds.Height - lFooterHeight - lShadowSize - 1));
                    // Add left border
                    e.Graphics.DrawLine(new Pen(new SolidBrush(TalraBexPrintDocument.PrintColour(CustomSettings.Colours.PrintBorder)), 1),
                        new Point((int)e.Graphics.VisibleClipBounds.X, (int)e.Graphics.VisibleClipBounds.Y),
                        new Point((int)e.Graphics.VisibleClipBounds.X, (int)e.Graphics.VisibleClipBounds.Height - lFooterHeight - lShadowSize));
                }
                else
                {
                    // Without shadowing, the bitmap keeps the full width and is squeezed only
                    // vertically into the height above the footer, and only a right border is
                    // drawn.
                    e.Graphics.DrawImage(lBitmap, new Rectangle((int)e.Graphics.VisibleClipBounds.Location.X, (int)e.Graphics.VisibleClipBounds.Location.Y,
                        (int)e.Graphics.VisibleClipBounds.Size.Width, (int)e.Graphics.VisibleClipBounds.Size.Height - lFooterHeight),
                        0, 0, lBitmap.Width, lBitmap.Height, GraphicsUnit.Pixel, TalraBexPrintDocument.CurrentImageAttribute);

                    // Print borders
                    e.Graphics.DrawLine(new Pen(new SolidBrush(CustomSettings.Colours.PrintBorder), 1),
                        new Point((int)e.Graphics.VisibleClipBounds.Right - 1, (int)e.Graphics.VisibleClipBounds.Top),
                        new Point((int)e.Graphics.VisibleClipBounds.Right - 1, (int)e.Graphics.VisibleClipBounds.Bottom - lFooterHeight));
                }

                // The temporary graphics and bitmap are released once the image has been copied
                // onto the page.
                tmpGraphics.Dispose();
                lBitmap.Dispose();

                // Add footer
                int lLeft = (int)(e.Graphics.VisibleClipBounds.X + lBounds.Left - 1.0f);
                // The footer spans the content bounds returned by PrintPage, widened by one pixel
                // on each side, and sits in the bottom lFooterHeight pixels. With lBounds.Left 20,
                // Width 700 and a height of 1000, it is placed at (X+19, 950) and sized 702 by 50.
                int lTop = (int)(e.Graphics.VisibleClipBounds.Height - lFooterHeight);
                int lWidth2 = lBounds.Width + 2;
                int lHeight2 = lFooterHeight;
                Rectangle lFooterRect = new Rectangle(lLeft, lTop, lWidth2, lHeight2);

                Font lMainFont = new Font(CustomSettings.Font.PageFooterTextFont, CustomSettings.Font.PageFooterTextSize);
                Font lNumberFont = new Font(CustomSettings.Font.PageFooterTextFont, CustomSettings.Font.PageNumberAndDateTextSize);
                Color lTextColour = CustomSettings.Colours.PageFooterTextColour;

                // SourceCopy replaces anything already drawn in the footer band, such as the lower
                // part of the shadow fill, with the Alpha white before the text goes on.
                using (Brush lBrush = new SolidBrush(Color.FromArgb(Alpha, 255, 255, 255)))
                {
                    e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    e.Graphics.FillRectangle(lBrush, lFooterRect);
                    e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                }
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                // Page numbers shown are 1-based, so the first page prints as 1 of
                // mPagesToPrint.Length.
                DrawFooter(e.Graphics, lFooterRect, PageFooterLines, StringCache.Instance["PageFooterCopyrightTag"], lMainFont, lNumberFont,
                    lTextColour, lTextColour, mNextPageNumber + 1, mPagesToPrint.Length);

                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                // Advancing the index after drawing means the next call renders the following
                // page; HasMorePages stays true until every page in mPagesToPrint has been drawn.
                mNextPageNumber++;

                if (mNextPageNumber < mPagesToPrint.Length)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }

            Trace.Write(eTraceLevel.Method, "Exit: TalraBexPrintDocument.OnPrintPage()");
        }

        /// <summary>
        /// Besides being called by Export, the assigned controller's type selects the PDF or
        /// PowerPoint shadow colours and the erase alpha used in OnExportPage.
        /// </summary>
        public TalraBexExportPrintControllerBase ExportController
        {
            get { return mExportController; }
            set { mExportController = value; }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }
    }
}
