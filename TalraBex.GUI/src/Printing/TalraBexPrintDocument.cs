/*
 * Prints an array of PageToPrint objects, one per print-page event, by having each page draw into
 * an off-screen bitmap whose resolution is capped by MaxDpi and then scaling that bitmap onto the
 * printer inside the margins, above a footer band. The footer band holds an optional logo and
 * text, the date and the page number. OnBeginPrint resets the page index, sets the application
 * printing flag and may switch the shared PrintingColouration to greyscale; OnEndPrint restores
 * colour and clears the flag. That shared colouration picks both the cached ImageAttributes used
 * for images and the colour conversion used for footer text.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Controller;
using TalraBex.DataModel;
using AppConstants=TalraBex.Constants.Settings.Application;
using DrawUtils=TalraBex.Utils.DrawItems;

namespace TalraBex.GUI.Printing
{
    /// <summary>
    /// Summary description for TalraBexPrintDocument.
    /// </summary>
    public class TalraBexPrintDocument : PrintDocument
    {
        #region Member Variables

        // the maximum dpi for drawing - set to 200 to avoid drawing the widest landscape page at 
        // dpi higher than the printers actual dpi and causing wasted processing
        private int mMaxDpi = 200;

        // whether or not draw the date on the print out
        protected bool mDrawDate = true;

        // whether or not to draw the page number text	
        protected bool mDrawPageNumber = true;

        // defines the greyscale copy attributes
        private static ImageAttributes mGreyscaleAttributes;

        // defines the colour copy attributes
        private static ImageAttributes mColourAttributes;

        // the list of pages that need to be printed
        protected PageToPrint[] mPagesToPrint;

        // the index of the next page to be printed
        protected int mNextPageNumber;

        #endregion

        /// <summary>
        /// Constructor for use from within PROJECTmanager
        /// </summary>
        public TalraBexPrintDocument()
        {
            // The pages array stays null with this constructor, so PagesToPrint must be set before
            // printing starts or OnPrintPage will fail indexing it.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument");
            InitializeComponent();
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: TalraBexPrintDocument");
        }

        /// <summary>
        /// Constructor for use from within PROJECTmanager
        /// </summary>
        public TalraBexPrintDocument(PageToPrint[] xiPagesToPrint)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument");
            InitializeComponent();
            // The array is held by reference, not copied, so later changes by the caller are seen
            // when pages print.
            mPagesToPrint = xiPagesToPrint;
            mNextPageNumber = 0;
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: TalraBexPrintDocument");
        }


        # region PrintDocument Methods

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // The left and top hard margins read here shift the margin rectangle below, so its
            // coordinates start from the hard-margin offsets rather than from MarginBounds' own
            // origin.
            HardMargins hardMargins = new HardMargins(e);
            // MarginBounds is in hundredths of an inch, so every later conversion to device pixels
            // multiplies by the Graphics DPI and divides by 100.
            Rectangle marginBoundsWithoutHardMarginsAndInMm = new Rectangle(
                e.MarginBounds.Location, e.MarginBounds.Size);
            marginBoundsWithoutHardMarginsAndInMm.Offset(-hardMargins.HardMarginLeft,
                -hardMargins.HardMarginTop);
            // Pixel units make the destination and footer rectangles computed below, which are in
            // device pixels, line up with what DrawImage and DrawString receive.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;
            float printDpiX = e.Graphics.DpiX;
            float printToDisplayDpiRatio = 1;


            // Caps the off-screen resolution: a 600 dpi printer with MaxDpi 200 gives ratio 3 and
            // printDpiX 200, while a 300 dpi printer gives 1.5, rounded up to 2, so printDpiX 150.
            // At or below MaxDpi the printer DPI is used unchanged.
            if (e.Graphics.DpiX > MaxDpi)
            {
                printToDisplayDpiRatio = e.Graphics.DpiX / MaxDpi;
                // Round up so that the target being rendered to is ahead on scale 
                // therefore limiting quality distortion
                printToDisplayDpiRatio = (float)System.Math.Ceiling(printToDisplayDpiRatio);
                printDpiX = printDpiX / printToDisplayDpiRatio;
            }

            // The footer takes 5% of the margin height, so a 1000 (ten inch) margin height leaves
            // 50 hundredths of an inch, half an inch, for the footer.
            float footerHeight = marginBoundsWithoutHardMarginsAndInMm.Height * 0.05f;

            // Both bitmap dimensions use the horizontal DPI. Example: a 750 by 1000 margin at
            // printDpiX 200 gives a width of 1500 px and a height of (1000 - 50) * 2 = 1900 px.
            int scaledHeight = (int)((e.MarginBounds.Height - footerHeight) *
                printDpiX / 100.0f);
            int scaledWidth = (int)(e.MarginBounds.Width * printDpiX / 100.0f);

            Bitmap bitmap = new Bitmap(scaledWidth, scaledHeight,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            Graphics graphics = Graphics.FromImage(bitmap);

            using (SolidBrush whiteBrush = new SolidBrush(Color.White))
            {
                // The whole visible area is painted white first, so anything the page bitmap does
                // not cover prints as white.
                e.Graphics.FillRectangle(whiteBrush, e.Graphics.VisibleClipBounds);
            }
                       
            // mNextPageNumber selects the page; it is reset by OnBeginPrint and advanced at the
            // end of this method, one page per event.
            PageToPrint page = mPagesToPrint[mNextPageNumber];
            // The page draws into the bitmap's Graphics and returns the rectangle it used, in
            // bitmap pixels; only that rectangle's Left and Width are used below, to size the
            // footer.
            Rectangle printPageUsed = page.PrintPage(graphics);

            // The destination is at full printer DPI, so DrawImage scales the lower-resolution
            // bitmap up to fill the margin area above the footer.
            Rectangle destRectangle = new Rectangle(
                (int)(marginBoundsWithoutHardMarginsAndInMm.Left * e.Graphics.DpiX / 100.0f),
                (int)(marginBoundsWithoutHardMarginsAndInMm.Top * e.Graphics.DpiY / 100.0f),
                (int)(marginBoundsWithoutHardMarginsAndInMm.Width * e.Graphics.DpiX / 100.0f),
                (int)((marginBoundsWithoutHardMarginsAndInMm.Height - footerHeight) * e.Graphics.DpiY / 100.0f));

            // Converts the used area's left edge from bitmap pixels to hundredths of an inch (×100
            // / printDpiX) and then to device pixels, so the footer starts where the drawn content
            // starts. Example: Left 100 at printDpiX 200 is 50 hundredths, which is 300 px on a
            // 600 dpi printer.
            int footerLeft = (int)
                (
                    marginBoundsWithoutHardMarginsAndInMm.Left * e.Graphics.DpiX / 100.0f +
                    printPageUsed.Left * 100 / printDpiX * e.Graphics.DpiX / 100.0f
                );

            // The footer's top sits where the bitmap's destination ends, at the margin bottom
            // minus the footer height.
            int footerTop = (int)
                (
                   (marginBoundsWithoutHardMarginsAndInMm.Bottom - footerHeight) * e.Graphics.DpiY / 100.0f
                );

            // The footer width matches the width the page actually used, converted the same way as
            // footerLeft.
            int footerWidth = (int)
                (
                    printPageUsed.Width * 100 / printDpiX * e.Graphics.DpiX / 100.0f
                );

            int footerHeightInPixels = (int)(footerHeight * e.Graphics.DpiY / 100.0f);

            Rectangle footerRectangle = new Rectangle(footerLeft, footerTop,
                footerWidth, footerHeightInPixels);

            // CurrentImageAttribute applies the colour or greyscale matrix that matches the
            // current PrintingColouration while scaling the bitmap.
            e.Graphics.DrawImage(bitmap, destRectangle, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel,
                CurrentImageAttribute);
            // The off-screen Graphics and bitmap are disposed only after DrawImage has copied them
            // onto the printer.
            graphics.Dispose();
            bitmap.Dispose();


            Font footerTextFont = new Font(CustomSettings.Font.PageFooterTextFont,
                CustomSettings.Font.PageFooterTextSize);
            Font pageDateAndNumberTextFont = new Font(CustomSettings.Font.PageFooterTextFont,
                CustomSettings.Font.PageNumberAndDateTextSize);
            Color footerTextColour = CustomSettings.Colours.PageFooterTextColour;

            // The page number passed is 1-based, while mNextPageNumber is still the 0-based index
            // of the page just drawn.
            DrawFooter(e.Graphics, footerRectangle, PageFooterLines,
                    StringCache.Instance["PageFooterCopyrightTag"],
                    footerTextFont, pageDateAndNumberTextFont,
                    footerTextColour, footerTextColour, mNextPageNumber + 1, mPagesToPrint.Length);


            // Advancing here, before HasMorePages is set, makes the next event print the following
            // page; with three pages the index reaches 3 after the third and printing stops.
            ++mNextPageNumber;

            if (mNextPageNumber < mPagesToPrint.Length)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }


        /// <summary>
        /// The lines of text to draw in the footer. This is a virtual method so it can be overridden
        /// by derived classes.
        /// </summary>
        virtual protected string[] PageFooterLines
        {
            get
            {
                // The default footer has exactly two lines, looked up through StringCache by tag;
                // an override may return any number, and DrawFooterIconAndText lays out one row
                // per line.
                Trace.Write(eTraceLevel.METHOD_ENTRY, "Get the property PageFooterLines");

                string[] lines = new string[] {
					StringCache.Instance["PageFooterLine1Tag"],
					StringCache.Instance["PageFooterLine2Tag"] };

                return lines;
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.OnBeginPrint()");
            // Marks the application as printing; OnEndPrint clears the flag again.
            ApplicationStateManager.Instance.IsPrinting = true;
            base.OnBeginPrint(e);
            // Resetting the index lets the same document be printed again from its first page.
            mNextPageNumber = 0;

            // The export document subclass never has its colouration changed here.
            if (!(this is TalraBexExportPrintDocument))
            {
                // Print in greyscale if the printer does not support colour
                if (!DefaultPageSettings.Color && PrintController != null 
                    && !(PrintController is BitmapPrintController))
                {
                    // Only a COLOUR setting is switched to GREYSCALE; any other value already set
                    // is left as it is.
                    if (DrawUtils.ItemDrawDetailsBase.PrintingColouration == DrawUtils.ePrintingColouration.COLOUR)
                    {
                        DrawUtils.ItemDrawDetailsBase.PrintingColouration = DrawUtils.ePrintingColouration.GREYSCALE;
                    }

                }
            }

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: TalraBexPrintDocument.OnBeginPrint()");
        }

        /// <summary>
        /// Returns either the the PageToPrint at the given index, or null if xiIndex is larger than the number
        /// of pages held.
        /// </summary>
        /// <param name="xiIndex">Index into the PageToPrint array</param>
        /// <returns></returns>
        public PageToPrint PageFromIndex(int xiIndex)
        {
            // Only the upper bound is checked, so callers must pass a non-negative index; an index
            // equal to or past the length returns null.
            PageToPrint p = null;

            if (this.mPagesToPrint.Length > xiIndex)
            {
                p = this.mPagesToPrint[xiIndex];
            }

            return p;

        }
        protected override void OnEndPrint(PrintEventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBex.PrintDocument.OnEndPrint()");
            // Colouration goes back to COLOUR unconditionally, undoing any greyscale switch made
            // in OnBeginPrint, even if it was set some other way.
            base.OnEndPrint(e);
            DrawUtils.ItemDrawDetailsBase.PrintingColouration = DrawUtils.ePrintingColouration.COLOUR;
            // Clears the flag set in OnBeginPrint.
            ApplicationStateManager.Instance.IsPrinting = false;
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBex.PrintDocument.OnEndPrint()");
        }

        # endregion

        #region Member Access

        public PageToPrint[] PagesToPrint
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property PagesToPrint");
                return (this.mPagesToPrint);
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, "Set the property PagesToPrint");
                // Setting the array does not reset the page index; OnBeginPrint does that when
                // printing starts.
                this.mPagesToPrint = value;
            }
        }

        public bool DrawDate
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property DrawDate");
                return mDrawDate;
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, "Set the property DrawDate");
                mDrawDate = value;
            }
        }

        public bool DrawPageNumber
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property DrawPageNumber");
                return mDrawPageNumber;
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, "Set the property DrawPageNumber");
                mDrawPageNumber = value;
            }
        }

        /// <summary>
        /// The total number of pages inthe document
        /// </summary>
        public int TotalNumberOfPages
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property TotalNumberOfPages");
                // Requires the pages array to be set, because it reads the array's Length
                // directly.
                return mPagesToPrint.Length;
            }
        }

        /// <summary>
        /// The maximum dots-per-inch to draw at
        /// </summary>
        public int MaxDpi
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property MaxDpi");
                return mMaxDpi;
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, "Get the property MaxDpi");
                // OnPrintPage divides the printer DPI by this value whenever the printer DPI is
                // higher, so it should be positive.
                mMaxDpi = value;
            }
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Calculates the greyscale value of the colour passed in.
        /// </summary>
        /// <remarks>
        /// Uses the same technique as the GreyScale Colour Matrix.
        /// </remarks>
        /// <param name="xiColour">Colour to get greyscale value from</param>
        /// <returns>new form of the colour</returns>
        static public Color GreyscaleFromColour(Color xiColour)
        {
            // The result is a weighted sum of the red, green and blue channels. The weights must
            // keep the sum within 0 to 255, or Color.FromArgb throws.
            int greyscale = (int)(
                    (xiColour.R * AppConstants.GREYSCALE_RED_WEIGHTING)
                    + (xiColour.G * AppConstants.GREYSCALE_GREEN_WEIGHTING)
                    + (xiColour.B * AppConstants.GREYSCALE_BLUE_WEIGHTING));

            // The three-argument FromArgb makes the colour opaque, so any alpha in the input is
            // dropped.
            return Color.FromArgb(greyscale, greyscale, greyscale);
        }

        /// <summary>
        /// Given a (key) colour it returns the colour that falls out of the current 
        /// greyscale/colour matrix
        /// </summary>
        /// <param name="xiColour">The key colour</param>
        /// <returns>The colour that falls out of the greyscale/colour matrix</returns>
        static public Color PrintColour(Color xiColour)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.PrintColour()");
            Color printColour = Color.Empty;

            // Any colouration other than COLOUR takes the greyscale path.
            if (DrawUtils.ItemDrawDetailsBase.PrintingColouration == DrawUtils.ePrintingColouration.COLOUR)
            {
                printColour = xiColour;
            }
            else
            {
                printColour = GreyscaleFromColour(xiColour);
            }

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.PrintColour()");
            return printColour;
        }

        static protected ImageAttributes CurrentImageAttribute
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Get the property CurrentImageAttribute");

                ImageAttributes attributes = null;
                // Uses the same colour test as PrintColour, so images and text change mode
                // together.
                if (DrawUtils.ItemDrawDetailsBase.PrintingColouration == DrawUtils.ePrintingColouration.COLOUR)
                {
                    // Each matrix is built once and cached in a static field, so every instance of
                    // this document shares it.
                    if (mColourAttributes == null)
                    {
                        mColourAttributes = new ImageAttributes();
                        mColourAttributes.SetColorMatrix(AppConstants.COLOUR_MATRIX);
                    }
                    attributes = mColourAttributes;
                }
                else
                {
                    if (mGreyscaleAttributes == null)
                    {
                        mGreyscaleAttributes = new ImageAttributes();
                        mGreyscaleAttributes.SetColorMatrix(AppConstants.GREYSCALE_MATRIX);
                    }
                    attributes = mGreyscaleAttributes;
                }

                return attributes;
            }
        }

        /// <summary>
        /// Draw the footer area together with logos, text, date and page number
        /// </summary>
        /// <param name="g">The Graphics object for drawing</param>
        /// <param name="xiFooterRectangle">The rectangle to draw the footer in</param>
        /// <param name="xiPageFooterText">The footer text to draw</param>
        /// <param name="xiPageFooterCopyright">The footer copyright text to draw</param>
        /// <param name="xiFooterTextFont">The footer font to use</param>
        /// <param name="xiPageDateFont">The font to use for the date and number</param>
        /// <param name="xiPageDateTextColour">The colour to draw the date and number</param>
        /// <param name="xiFooterTextColour">The colour to draw the footer text</param>
        /// <param name="xiPageNumber">The current page number</param>
        /// <param name="xiTotalPages">The maximum number of pages</param>
        protected void DrawFooter(Graphics g, Rectangle xiFooterRectangle,
            string[] xiPageFooterText, string xiPageFooterCopyright, Font xiFooterTextFont, Font xiPageDateFont,
            Color xiPageDateTextColour, Color xiFooterTextColour,
            int xiPageNumber, int xiTotalPages)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.DrawFooter()");

            // The logo and text are drawn unless the hide-logo setting is on; trial mode or a
            // project replacement logo forces them to be drawn even when the setting is on.
            if (!CustomSettings.Print.HideLogoOnPrint || LicenseManager.Instance.TrialMode() ||
                Interface.Instance.CurrentProject.ReplacementLogo != null)
            {
                DrawFooterIconAndText(g, xiFooterRectangle, xiPageFooterText, xiPageFooterCopyright, xiFooterTextFont,
                    xiFooterTextColour);
            }

            // Date and page number are always requested here; each of those methods checks its own
            // flag.
            DrawFooterDate(g, xiFooterRectangle, xiPageDateFont, xiPageDateTextColour);
            DrawFooterPageNumber(g, xiFooterRectangle, xiPageDateFont, xiPageDateTextColour,
                xiPageNumber, xiTotalPages);
        }

        protected void DrawFooterIconAndText(Graphics g, Rectangle xiFooterRectangle,
            string[] xiPageFooterText, string xiPageFooterCopyright, Font xiFooterTextFont,
            Color xiFooterTextColour)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.DrawFooterIconAndText()");


            Image image = TalraBex.DataModel.Interface.Instance.CurrentProject.ReplacementLogo;


            // The icon allowance is 2% of the footer width. A 3000 px footer gives 60 px, and this
            // width-derived value also caps the logo height.
            int iconSpaceAllowed = (int)(0.02f * xiFooterRectangle.Width);

            if (image != null)
            {
                // The logo is scaled by the smaller of two ratios, one fitting its height into the
                // icon allowance and one fitting its width into a quarter of the footer. Example:
                // a 400×200 logo in a 3000 px footer gives min(60 / 200, 750 / 400) = 0.3, so it
                // is drawn at 120×60.
                float iconHeightRatio = iconSpaceAllowed / (float)image.Height;
                float iconWidthRatio = xiFooterRectangle.Width / 4f / image.Width;

                float sizeReduction = System.Math.Min(iconHeightRatio, iconWidthRatio);

                int iconWidth = (int)(image.Width * sizeReduction);
                int iconHeight = (int)(image.Height * sizeReduction);

                // The logo is right-aligned in the footer and centred vertically.
                Rectangle imageRectangle = new Rectangle(xiFooterRectangle.Right - iconWidth,
                    xiFooterRectangle.Y + (xiFooterRectangle.Height - iconHeight) / 2,
                    iconWidth, iconHeight);

                g.DrawImage(image, imageRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                    CurrentImageAttribute);
            }
            else
            {
                // The text column starts 82.5% across and is 20% wide, so it runs 2.5% past the
                // footer's right edge.
                int textLeft = (int)(0.825f * xiFooterRectangle.Width) + xiFooterRectangle.Left;
                int textWidth = (int)(0.2f * xiFooterRectangle.Width);
                int textHeight = (int)(0.25f * xiFooterRectangle.Height);

                StringFormat footerStringFormat = new StringFormat();
                footerStringFormat.LineAlignment = StringAlignment.Center;
                Rectangle[] footerRectangles = new Rectangle[xiPageFooterText.Length];
                int yOffset = xiFooterRectangle.Top + textHeight / 2;

                for (int footerTextIndex = 0; footerTextIndex < footerRectangles.Length; ++footerTextIndex)
                {
                    footerRectangles[footerTextIndex] = new Rectangle(textLeft, yOffset, textWidth, textHeight);
                    yOffset += textHeight;
                    g.DrawString(xiPageFooterText[footerTextIndex], xiFooterTextFont,
                        new SolidBrush(PrintColour(xiFooterTextColour)),
                        footerRectangles[footerTextIndex], footerStringFormat);
                }

                // draw the copyright line below the footer text
                Rectangle footerCopyrightRectangle = new Rectangle(textLeft, yOffset, textWidth, textHeight);

                g.DrawString(xiPageFooterCopyright, xiFooterTextFont,
                    new SolidBrush(PrintColour(xiFooterTextColour)),
                    footerCopyrightRectangle, footerStringFormat);

                // The built-in symbol is a square the size of the icon allowance, placed just left
                // of the text column and centred vertically.
                Rectangle imageRectangle = new Rectangle(textLeft - iconSpaceAllowed,
                    xiFooterRectangle.Y + (xiFooterRectangle.Height - iconSpaceAllowed) / 2,
                    iconSpaceAllowed, iconSpaceAllowed);

                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                if (executingAssembly != null)
                {
                    // The symbol image is loaded from a resource embedded in this assembly, by its
                    // manifest name.
                    image = Image.FromStream(executingAssembly.GetManifestResourceStream("TalraBex.GUI.Images.PrintFooterSymbol.png"));

                    g.DrawImage(image, imageRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                        CurrentImageAttribute);
                }
            }

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.DrawFooterIconAndText()");
        }

        protected void DrawFooterDate(Graphics g, Rectangle xiFooterRectangle, Font xiDateFont,
            Color xiDateTextColour)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.DrawFooterDate()");
            if (mDrawDate)
            {
                // The date sits 1% in from the footer's left edge, 20% wide, over the full footer
                // height and centred vertically.
                int textLeft = (int)(0.01f * xiFooterRectangle.Width) + xiFooterRectangle.Left;
                int textWidth = (int)(0.2f * xiFooterRectangle.Width);
                Rectangle textRect = new Rectangle(textLeft, xiFooterRectangle.Top, textWidth, xiFooterRectangle.Height);

                StringFormat footerStringFormat = new StringFormat();
                footerStringFormat.LineAlignment = StringAlignment.Center;


                // The current time is formatted with the system date format, so each page shows
                // the moment it was drawn.
                g.DrawString(System.DateTime.Now.ToString(DateFormat.GetSystemDateFormat().Format), xiDateFont,
                    new SolidBrush(PrintColour(xiDateTextColour)), textRect, footerStringFormat);

            }

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: TalraBexPrintDocument.DrawFooterDate()");
        }

        protected void DrawFooterPageNumber(Graphics g, Rectangle xiFooterRectangle, Font xiPageFont,
            Color xiPageTextColour, int xiCurrentPage, int xiTotalPages)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "TalraBexPrintDocument.DrawFooterPageNumber()");

            if (this.DrawPageNumber)
            {
                // The format string comes from StringCache; {0} receives the current page and {1}
                // the total. For example, a format such as "{0} of {1}" would give "2 of 5".
                string textFormat = StringCache.Instance["PageFooterNumberFormatTag"];
                string text = string.Format(textFormat, xiCurrentPage, xiTotalPages);

                // The page number block starts 45% across and is 20% wide, so it ends at 65% of
                // the footer width.
                int textLeft = (int)(0.45f * xiFooterRectangle.Width) + xiFooterRectangle.Left;
                int textWidth = (int)(0.2f * xiFooterRectangle.Width);
                Rectangle textRect = new Rectangle(textLeft, xiFooterRectangle.Top, textWidth, xiFooterRectangle.Height);

                StringFormat footerStringFormat = new StringFormat();
                footerStringFormat.LineAlignment = StringAlignment.Center;
                g.DrawString(text, xiPageFont, new SolidBrush(PrintColour(xiPageTextColour)),
                    textRect, footerStringFormat);
            }

            Trace.Write(eTraceLevel.METHOD_ENTRY, "TalraBexPrintDocument.DrawFooterPageNumber()");
        }


        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TalraBexPrintDocument));
        }
        #endregion
    }
}
