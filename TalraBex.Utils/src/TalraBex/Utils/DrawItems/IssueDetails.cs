/*
 * Draws an issue symbol as an enabled or a disabled bitmap plus a text label. The bool constructor
 * fills in the label, font size limits, a 50 by 50 size and the shape, and loads both bitmaps from
 * resources in this assembly. On each Draw the layout is recomputed through the base class, then
 * the selection box, bitmap and label are painted at high quality and the caller's quality
 * settings are restored. Clone builds a copy through the copy constructor, which reuses the loaded
 * bitmaps.
 */
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;

namespace TalraBex.Utils.DrawItems
{
    /// <summary>
    /// Details of the issue symbol.
    /// </summary>
    public class IssueDetails : ItemDrawDetailsBase, IImageBasedDetails
    {
        /// <summary>
        /// Shown while Enabled is true; copies made through the copy constructor point at this same
        /// object.
        /// </summary>
        private Image mImage;
        private Image mDisabledImage;

        /// <summary>
        /// Create the Details.
        /// </summary>
        /// <param name="xiOnSlide">whether this is going on the meeting deck or not</param>
        public IssueDetails(bool xiOnSlide)
        {
            Trace.Trace.Write(eTraceLevel.Detailed, "IssueDetails.IssueDetails(xiOnSlide)");
            
            mText = "Issue";
            mMinFontSize = 6.0f;
            mMaxFontSize = 60.0f;
            // On the deck the default font name is used, elsewhere the application font, with the
            // palette's meeting font size either way.
            string lFontName = xiOnSlide ? CustomSettings.Font.DefaultFontName : CustomSettings.Font.ApplicationFontName;
            mFont = new System.Drawing.Font(lFontName, CustomSettings.Font.Palette.MeetingFontSize, FontStyle.Regular);
            
            mBounds = new System.Drawing.SizeF(50.0f, 50.0f);

            mItemShape = ItemShapes.IssueShape;

            // The resource names must exist in the assembly containing this code; a missing one
            // gives a null stream, the Bitmap constructor then throws, and the object is never
            // built.
            System.Reflection.Assembly lAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            mImage = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.Utils.Issue.bmp"));
            mDisabledImage = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.Utils.IssueDisabled.bmp"));

            Trace.Trace.Write(eTraceLevel.Detailed, "~IssueDetails.IssueDetails(xiOnSlide)");
        }

        /// <summary>
        /// True by default, so the enabled bitmap is shown until the flag is cleared.
        /// </summary>
        private bool mEnabled = true;

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="xiIssueDetails">Instance of the IssueDetails to clone</param>
        public IssueDetails(IssueDetails xiIssueDetails) : base(xiIssueDetails)
        {
            // Inherited state is copied by the base constructor; here only the two bitmap
            // references and the flag are taken over.
            Trace.Trace.Write(eTraceLevel.Brief, "IssueDetails.IssueDetails(xiOnSlide)");
            mImage = xiIssueDetails.mImage;
            mDisabledImage = xiIssueDetails.mDisabledImage;
            mEnabled = xiIssueDetails.mEnabled;
            Trace.Trace.Write(eTraceLevel.Brief, "~IssueDetails.IssueDetails(xiOnSlide)");
        }

        /// <summary>
        /// Whether this Issue symbol represents an available issue
        /// </summary>
        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        #region ItemDrawDetailsBase

        public override void Draw(Graphics g)
        {
            Trace.Trace.Write(eTraceLevel.Brief, "IssueDetails.Draw(g)");
            System.Drawing.Drawing2D.SmoothingMode lOldSmoothing = g.SmoothingMode;
            System.Drawing.Drawing2D.PixelOffsetMode lOldPixelOffset = g.PixelOffsetMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // Calculate every time, as the Font may have changed; could calculate when the Font is changed instead.
            CalculateLayout(g);

            // The box goes down before the bitmap, so the bitmap sits on top where they overlap.
            if (mIsSelected)
                DrawSelectionBox(g);

            // Draw the symbol
            Rectangle lBounds = Rectangle.Round(SymbolBounds());
            // The flag is read on every Draw, so a change to Enabled shows on the next repaint.
            if (mEnabled)
                g.DrawImage(mImage, lBounds);
            else
                g.DrawImage(mDisabledImage, lBounds);

            // Draw the text
            if (SymbolBounds().Right >= g.ClipBounds.Left &&
                SymbolBounds().Left <= g.ClipBounds.Right)
            {
                StringFormat lStringFormat = new StringFormat();
                lStringFormat.Alignment = StringAlignment.Center;

                RectangleF lClippedTextBounds = mTextRectangle;
                if (lClippedTextBounds.Left < g.ClipBounds.Left)
                {
                    lClippedTextBounds.X = 0;
                    lClippedTextBounds.Width = lClippedTextBounds.Width - (g.ClipBounds.Left - lClippedTextBounds.Left);
                }
                if (lClippedTextBounds.Right > g.ClipBounds.Right)
                {
                    lClippedTextBounds.Width = lClippedTextBounds.Width - (lClippedTextBounds.Right - g.ClipBounds.Right);
                }

                // Reached only when the symbol overlaps the clip horizontally: with a symbol from
                // X 0 to 50 and a clip from 20 to 200, 50 >= 20 and 0 <= 200 both hold, so the
                // label is drawn.
                SolidBrush lTextColour = new SolidBrush(mTextColour);

                g.DrawString(mText, mFont, lTextColour, mTextRectangle, mStringFormat);
            }

            g.SmoothingMode = lOldSmoothing;
            g.PixelOffsetMode = lOldPixelOffset;
            Trace.Trace.Write(eTraceLevel.Brief, "~IssueDetails.Draw(g)");
        }
       
        /// <summary>
        /// Make a deep copy of this Details
        /// </summary>
        public override object Clone()
        {
            Trace.Trace.Write(eTraceLevel.Brief, "IssueDetails.Clone()");
            Trace.Trace.Write(eTraceLevel.Brief, "~IssueDetails.Clone()");
            // The copy has its own Enabled flag but shares the two bitmaps with this instance.
            return new IssueDetails(this);
        }

        #endregion
    }
}
