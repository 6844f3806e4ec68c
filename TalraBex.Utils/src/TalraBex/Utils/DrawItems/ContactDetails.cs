/*
 * Draws a contact symbol as one of two bitmaps, picked by its enabled state, with a text label.
 * The bool constructor sets the label, font limits, a 50 by 50 size and the shape, and loads both
 * bitmaps from resources embedded in this assembly. Draw raises the graphics quality, recomputes
 * layout through the base class, paints the selection box, bitmap and label, then restores the
 * caller's settings. Clone goes through the copy constructor, so copies share the bitmaps.
 */
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;

namespace TalraBex.Utils.DrawItems
{
    /// <summary>
    /// Details of the contact symbol.
    /// </summary>
    public class ContactDetails : ItemDrawDetailsBase, IImageBasedDetails
    {
        /// <summary>
        /// Bitmap painted while Enabled is true; the copy constructor hands this same object to
        /// every copy.
        /// </summary>
        private Image mImage;
        private Image mDisabledImage;

        /// <summary>
        /// Create the Details.
        /// </summary>
        /// <param name="xiOnSlide">whether this is going on the meeting deck or not</param>
        public ContactDetails(bool xiOnSlide)
        {
            Trace.Trace.Write(eTraceLevel.Detailed, "ContactDetails.ContactDetails(xiOnSlide)");
            
            mText = "Contact";
            mMinFontSize = 6.0f;
            mMaxFontSize = 60.0f;
            // The deck uses the default font name and anything else uses the application font; the
            // size is the palette's meeting font size in both cases.
            string lFontName = xiOnSlide ? CustomSettings.Font.DefaultFontName : CustomSettings.Font.ApplicationFontName;
            mFont = new System.Drawing.Font(lFontName, CustomSettings.Font.Palette.MeetingFontSize, FontStyle.Regular);
            
            mBounds = new System.Drawing.SizeF(50.0f, 50.0f);

            mItemShape = ItemShapes.ContactShape;

            // Both names must match resources embedded in the assembly holding this code; for an
            // unknown name GetManifestResourceStream returns null and the Bitmap constructor
            // throws, so construction fails.
            System.Reflection.Assembly lAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            mImage = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.Utils.Contact.bmp"));
            mDisabledImage = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.Utils.ContactDisabled.bmp"));
            
            Trace.Trace.Write(eTraceLevel.Detailed, "~ContactDetails.ContactDetails(xiOnSlide)");
        }

        /// <summary>
        /// Starts true, so a new symbol draws mImage until Enabled is cleared.
        /// </summary>
        private bool mEnabled = true;

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="xiContactDetails">Instance of the ContactDetails to clone</param>
        public ContactDetails(ContactDetails xiContactDetails) : base(xiContactDetails)
        {
            // The base constructor has already copied the inherited state, so only the fields
            // declared here are taken over, and the bitmaps by reference.
            Trace.Trace.Write(eTraceLevel.Brief, "ContactDetails.ContactDetails(xiOnSlide)");
            mImage = xiContactDetails.mImage;
            mDisabledImage = xiContactDetails.mDisabledImage;
            mEnabled = xiContactDetails.mEnabled;
            Trace.Trace.Write(eTraceLevel.Brief, "~ContactDetails.ContactDetails(xiOnSlide)");
        }

        /// <summary>
        /// Whether this contact symbol represents an available issue
        /// </summary>
        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        #region ItemDrawDetailsBase

        public override void Draw(Graphics g)
        {
            Trace.Trace.Write(eTraceLevel.Brief, "ContactDetails.Draw(g)");
            System.Drawing.Drawing2D.SmoothingMode lOldSmoothing = g.SmoothingMode;
            System.Drawing.Drawing2D.PixelOffsetMode lOldPixelOffset = g.PixelOffsetMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // Calculate every time, as the Font may have changed; could calculate when the Font is changed instead.
            CalculateLayout(g);

            // Painted first, so the bitmap covers any part of the box it overlaps.
            if (mIsSelected)
                DrawSelectionBox(g);

            // Draw the symbol
            Rectangle lBounds = Rectangle.Round(SymbolBounds());
            // The bounds were rounded to whole pixels just above, e.g. X 10.4 and width 49.6
            // become 10 and 50.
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

                // The label is drawn only if the symbol overlaps the clip horizontally: a symbol
                // from X 100 to 150 against a clip from 160 to 300 fails 150 >= 160 and gets no
                // label.
                SolidBrush lTextColour = new SolidBrush(mTextColour);

                g.DrawString(mText, mFont, lTextColour, mTextRectangle, mStringFormat);
            }

            g.SmoothingMode = lOldSmoothing;
            g.PixelOffsetMode = lOldPixelOffset;
            Trace.Trace.Write(eTraceLevel.Brief, "~ContactDetails.Draw(g)");
        }

        /// <summary>
        /// Make a deep copy of this Details
        /// </summary>
        public override object Clone()
        {
            Trace.Trace.Write(eTraceLevel.Brief, "ContactDetails.Clone()");
            Trace.Trace.Write(eTraceLevel.Brief, "~ContactDetails.Clone()");
            // The result is typed as object, so callers cast it back.
            return new ContactDetails(this);
        }

        #endregion
    }
}
