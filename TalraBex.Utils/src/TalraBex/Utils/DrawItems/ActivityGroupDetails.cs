using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using TalraBex.ConfigLibrary;
using System.Drawing.Drawing2D;
using TalraBex.Utils.Trace;

namespace TalraBex.Utils.DrawItems {
    /// <summary>
    /// ActivityGroupDetails implements the functionality and caches the appearance of an ActivityGroup.
    /// </summary>
    public class ActivityGroupDetails : ItemDrawDetailsBase {
        /// <summary>
        /// Format string for duration, e.g. " (2)"
        /// </summary>
        public string mDurationFormatString;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivityGroupDetails(bool xiOnSlide) {
            mStartDateRectangle = RectangleF.Empty;
            mEndDateRectangle = RectangleF.Empty;
            mHighlightDates = true;
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(114)/*"ActivityGroupDetails::]ActivityGroupDetails(), Entry."*/);
            mText = _garrovel_EncryptedStringManager.GetString(115)/*"Activity Group"*/;
            mMinFontSize = 6;
            mMaxFontSize = 60;
            string fontName = xiOnSlide ? CustomSettings.Font.DefaultFontName : CustomSettings.Font.ApplicationFontName;
            mFont = new Font(fontName, CustomSettings.Font.Palette.AGFontSize, FontStyle.Regular);

            mTextBackColour = CustomSettings.Colours.ActivityGroup;
            mTextColour = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.ActivityGroup);
            mTruncated = false;
            mStringFormat = new StringFormat();
            mStringFormat.Alignment = StringAlignment.Center;
            mStringFormat.LineAlignment = StringAlignment.Center;
            // NoClip lets text draw past the text rectangle, and EllipsisWord trims at whole
            // words.
            mStringFormat.FormatFlags = StringFormatFlags.NoClip;
            mStringFormat.Trimming = StringTrimming.EllipsisWord;
            mBounds = new SizeF(50, 50);
            mSymbolFillColour = CustomSettings.Colours.ActivityGroup;
            mSymbolBorderColour = CustomSettings.Colours.ActivityGroupBorder;
            mSymbolBorderWidth = 1;
            mMaxNoseLength = 20;
            mItemShape = ItemShapes.ActivityGroupShape;
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(116)/*"ActivityGroupDetails::]ActivityGroupDetails(), Exit."*/);
        }

        /// <summary>
        /// Bounding rectangle of the start date drawn in timeline mode.
        /// </summary>
        protected RectangleF mStartDateRectangle = RectangleF.Empty;
        /// <summary>
        /// Bounding rectangle of the end date drawn in timeline mode.
        /// </summary>
        protected RectangleF mEndDateRectangle = RectangleF.Empty;
        /// <summary>
        /// Controls whether bounding dates will be drawn highlighted during text edit or resize.
        /// </summary>
        protected bool mHighlightDates = true;

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="xiActivityGroupDetails"></param>
        public ActivityGroupDetails(ActivityGroupDetails xiActivityGroupDetails)
            : base(xiActivityGroupDetails) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(114)/*"ActivityGroupDetails::]ActivityGroupDetails(), Entry."*/);
            // Fields declared in this class are not carried over by the base copy constructor.
            mMaxNoseLength = xiActivityGroupDetails.mMaxNoseLength;
            mIsFromPalette = xiActivityGroupDetails.mIsFromPalette;
            mDurationFormatString = xiActivityGroupDetails.mDurationFormatString;
            mHighlightDates = xiActivityGroupDetails.mHighlightDates;
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(116)/*"ActivityGroupDetails::]ActivityGroupDetails(), Exit."*/);
        }

        /// <summary>
        /// Controls by how many points the activity group can nose into the text.
        /// </summary>
        protected int mMaxNoseLength;

        /// <summary>
        /// Retrieves mMaxNoseLength;
        /// </summary>
        public int MaxNoseLength {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(137)/*"ActivityGroupDetails::]get_MaxNoseLength(), Entry."*/);
                return mMaxNoseLength;
            }

            set {
                Trace.Trace.Write(eTraceLevel.Moderate, _garrovel_EncryptedStringManager.GetString(138)/*"ActivityGroupDetails::]set_MaxNoseLength(), Entry."*/);
                mMaxNoseLength = value;
            }
        }

        /// <summary>
        /// Returns formatted date for top left of timeline AG.
        /// </summary>
        public string StartDateString {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(139)/*"ActivityGroupDetails::]get_StartDateString(), Entry."*/);
				// The start string carries the delta only when the delta is shown at the Back
				// position. A zero delta is never shown.
				string dateString = DateString( mStartDate );

                if ( mShowDelta && mDelta != 0 && mDeltaPosition == eDeltaPosition.Back ) {
					string deltaString = mDelta.ToString();
                    // Positive deltas get an explicit plus sign, for example "+3". Negative values
                    // already carry "-".
                    if (mDelta > 0)
                        deltaString = _garrovel_EncryptedStringManager.GetString(25)/*"+"*/ + deltaString;
                    dateString = string.Format( _garrovel_EncryptedStringManager.GetString(26)/*"{0} {1}"*/, dateString, deltaString );
                }
                return dateString;
            }
        }

        /// <summary>
        /// Returns formatted date for bottom right of timeline AG.
        /// </summary>
        public string EndDateString {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(140)/*"ActivityGroupDetails::]get_EndDateString(), Entry."*/);
				string dateString = DateString( mEndDate );

                // The delta goes on the end string only when it is at the Front position.
                // Otherwise a duration may be appended, but never both.
                if (mShowDelta && mDelta != 0 && mDeltaPosition == eDeltaPosition.Front) {
                    string deltaString = mDelta.ToString();
                    if (mDelta > 0)
                        deltaString = _garrovel_EncryptedStringManager.GetString(25)/*"+"*/ + deltaString;
                    dateString = string.Format(_garrovel_EncryptedStringManager.GetString(26)/*"{0} {1}"*/, dateString, deltaString);
                }
                else if (mDurationFormatString != null && mDurationFormatString.Length > 0) {
                    // The duration counts both ends as whole days. For example, a start of 1 March
                    // and an end of 3 March gives 2 + 1 = 3, which becomes " (3)" with the format
                    // " ({0})".
                    dateString += string.Format(DurationFormatString, (int)(mEndDate - mStartDate).TotalDays + 1);
                }
                return dateString;
            }
        }

        /// <summary>
        /// Provides the format string for duration display
        /// </summary>
        public string DurationFormatString {
            get { return mDurationFormatString; }
            set { mDurationFormatString = value; }
        }

        /// <summary>
        /// Retrieves bounding rectangle of StartDateString for hit testing.
        /// </summary>
        public RectangleF StartDateRectangle {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(141)/*"ActivityGroupDetails::]get_StartDateRectangle(), Entry."*/);
                return mStartDateRectangle;
            }
        }

        /// <summary>
        /// Retrieves bounding rectangle of EndDateString for hit testing.
        /// </summary>
        public RectangleF EndDateRectangle {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(141)/*"ActivityGroupDetails::]get_StartDateRectangle(), Entry."*/);
                return mEndDateRectangle;
            }
        }

        /// <summary>
        /// Forces dates to be drawn with highlight behind whilst in resize or edit mode, in order to differentiate them from
        /// the possible 8 drag points.
        /// </summary>
        public bool HighlightDates {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(141)/*"ActivityGroupDetails::]get_StartDateRectangle(), Entry."*/);
                return mHighlightDates;
            }

            set {
                Trace.Trace.Write(eTraceLevel.Moderate, _garrovel_EncryptedStringManager.GetString(142)/*"ActivityGroupDetails::]set_HighlightDates(), Entry."*/);
                mHighlightDates = value;
            }
        }

        /// <summary>
        /// Calculates the bounding rectangle for the ActivityGroup, the accompanying text,
        /// the array of points used to create the outline and the text bounds.
        /// </summary>
        public override void CalculateLayout(Graphics g) {
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(117)/*"ActivityGroupDetails::]CalculateLayout(), Entry."*/);
            // The order matters here. The symbol must be scaled first, because the font fitting
            // uses the text rectangle and the date layout uses the symbol corners.
            ScaleSymbol(mPosition, mBounds, out mSymbol, out mTextRectangle);
            CalculateFontSize(g);
            CalculateDateRectangles(g);
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(118)/*"ActivityGroupDetails::]CalculateLayout(), Exit."*/);
        }

        /// <summary>
        /// Used only in timeline mode, in which the the ActivityGroup ends with a date, rather than text.
        /// </summary>
        protected void CalculateDateRectangles(Graphics g) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(119)/*"ActivityGroupDetails::]CalculateDateRectangles(), Entry."*/);
            // Dates are measured in the timeline date size, not in the item font size.
            Font dateFont = new Font(mFont.Name, CustomSettings.Font.Timeline.EventDateSize, mFont.Style);
            SizeF startSize = g.MeasureString(StartDateString, dateFont);
            SizeF endSize = g.MeasureString(EndDateString, dateFont);

            // The start date box sits 3 points left of vertex 0, right-aligned so that it ends
            // there. The end date box starts 3 points right of vertex 2. Both boxes sit 3 points
            // below vertex 0.
            PointF topLeftDateCorner = new PointF(mSymbol[0].X - 3, mSymbol[0].Y + 2 + 1);
            PointF topRightDateCorner = new PointF(mSymbol[2].X + 2 + 1, mSymbol[0].Y + 2 + 1);
            mStartDateRectangle = new RectangleF(topLeftDateCorner.X - startSize.Width, topLeftDateCorner.Y,
                startSize.Width, startSize.Height);
            mEndDateRectangle = new RectangleF(topRightDateCorner, endSize);

            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(120)/*"ActivityGroupDetails::]CalculateDateRectangles(), Exit."*/);
        }

        /// <summary>
        /// Highlights the dates above the top corners of the AG when visible in timeline mode.
        /// </summary>
        protected void DrawDates(Graphics g) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(121)/*"ActivityGroupDetails::]DrawDates(), Entry."*/);
            SmoothingMode oldSmoothingMode = g.SmoothingMode;
            PixelOffsetMode oldPixelOffsetMode = g.PixelOffsetMode;
            // The previous modes are saved above and restored below, so the caller's Graphics
            // state stays unchanged.
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighSpeed;
            Font titleFont = new Font(mFont.Name, CustomSettings.Font.Timeline.EventDateSize, mFont.Style);
            // The highlight appears only on a selected item, so the dates stand out from the drag
            // handles.
            if (mIsSelected && mHighlightDates) {
                g.FillRectangles(new SolidBrush(CustomSettings.Colours.TimelineDateHighlight),
                    new RectangleF[] { mStartDateRectangle, mEndDateRectangle });
            }
            // The date text takes the fill alpha, so a translucent group also draws translucent
            // dates.
            g.DrawString(StartDateString, titleFont, new SolidBrush(Color.FromArgb(mSymbolFillColour.A, CustomSettings.Colours.ResizeOutlineText)),
                mStartDateRectangle);
            g.DrawString(EndDateString, titleFont, new SolidBrush(Color.FromArgb(mSymbolFillColour.A, CustomSettings.Colours.ResizeOutlineText)),
                mEndDateRectangle);
            g.SmoothingMode = oldSmoothingMode;
            g.PixelOffsetMode = oldPixelOffsetMode;
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(122)/*"ActivityGroupDetails::]DrawDates(), Exit."*/);
		}

        /// <summary>
        /// Overrides base version to provide automatic nose position and length depending
        /// on size and text length.
        /// </summary>
        protected override void ScaleSymbol( PointF xiPosition, SizeF xiBounds, out PointF[] xbSymbol, out RectangleF xbTextRectangle ) {
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(117)/*"ActivityGroupDetails::]CalculateLayout(), Entry."*/);
            xbSymbol = new PointF[mItemShape.Symbol.Length];
            mItemShape.Symbol.CopyTo( xbSymbol, 0 );
            xbTextRectangle = new RectangleF( mItemShape.TextRectangle.Location, mItemShape.TextRectangle.Size );

            // Symbol is scaled so that its bounding rectangle matches the bounds passed-in.
            float ratioY = xiBounds.Height / mItemShape.BoundingRectangle.Height;
            float ratioX = xiBounds.Width / mItemShape.BoundingRectangle.Width;

            Trace.Trace.Write(eTraceLevel.Moderate, _garrovel_EncryptedStringManager.GetString(123)/*"ActivityGroupDetails::]CalculateLayout() - Step 1, scale faces."*/);

            float oldNoseX = xbSymbol[2].X * ratioX;
            float height = xbSymbol[2].Y * ratioY;
            float height_width = 0;

            // Scale vertices in symbol, first Y for all, then X for all but the noes
            // up to which the AG is able to nose.
            for (int i = 0; i < mSymbol.Length; i++) {
                xbSymbol[i].Y *= ratioY;
                // When four times the tip height exceeds the tip X, the nose scales normally.
                // Otherwise vertices 1 and 3 sit one height behind the tip. For example, with a
                // tip X of 200 and a height of 30, 120 is not more than 200, so they are placed at
                // 170.
                if( i != 1 && i != 3 || ( height*4 > oldNoseX ) ) {
                    xbSymbol[i].X *= ratioX;
                }
                else {
                    float oldX = xbSymbol[i].X * ratioX;
                    xbSymbol[i].X = oldNoseX - height;
                    // Records how much the nose moved, so that the text rectangle can widen by the
                    // same amount.
                    height_width = xbSymbol[i].X - oldX;
                }
                xbSymbol[i].X += xiPosition.X;
                xbSymbol[i].Y += xiPosition.Y;
            }

            Trace.Trace.Write(eTraceLevel.Moderate, _garrovel_EncryptedStringManager.GetString(124)/*"ActivityGroupDetails::]CalculateLayout() - Step 2, scale text."*/);

            // Scale text rectangle as well, first Y then X,
            // rounding the result of each multiplication up if necessary.
            xbTextRectangle.X = (int) Math.Ceiling( ratioX * xbTextRectangle.X );
            xbTextRectangle.Y = (int) Math.Ceiling( ratioY * xbTextRectangle.Y );
            xbTextRectangle.Width = (int) Math.Ceiling( ratioX * xbTextRectangle.Width );
            // Palette items keep the plain scaled width, without the nose adjustment.
            if ( !mIsFromPalette )
                xbTextRectangle.Width += (int) height_width;
            xbTextRectangle.Height = (int) Math.Ceiling( ratioY * xbTextRectangle.Height );
            xbTextRectangle.X += (int) Math.Ceiling( xiPosition.X );
            xbTextRectangle.Y += (int) Math.Ceiling( xiPosition.Y );

            Trace.Trace.Write(eTraceLevel.Moderate, _garrovel_EncryptedStringManager.GetString(125)/*"ActivityGroupDetails::]CalculateLayout() - Step 3, check nose length."*/);

            // Check max nose length.
            if( xbSymbol[2].X - xbSymbol[1].X > mMaxNoseLength ) {
                xbSymbol[1].X = xbSymbol[2].X - mMaxNoseLength;
                float diffX = mSymbol[1].X - xbSymbol[3].X;
                xbSymbol[3].X = xbSymbol[2].X - mMaxNoseLength;
                xbTextRectangle.Width += (int) Math.Ceiling( diffX );
            }
            // Check whether truncation needed.
            if ( xbTextRectangle.X < mMinTextX && xbTextRectangle.Width + xbTextRectangle.X > mMinTextX ) {
                xbTextRectangle.Width -= mMinTextX - mTextRectangle.X;
                xbTextRectangle.X = mMinTextX;
            }
            if ( xbTextRectangle.X + xbTextRectangle.Width > mMaxTextX && xbTextRectangle.X < mMaxTextX ) {
                xbTextRectangle.Width = mMaxTextX - xbTextRectangle.X;
            }
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(126)/*"ActivityGroupDetails::]CalculateLayout(), Exit."*/);
        }

        /// <summary>
        /// Used to implement size differences between palette and slide AGs.
        /// </summary>
        public bool IsFromPalette {
            get { return mIsFromPalette; }
            set { mIsFromPalette = value; }
        }

        private bool mIsFromPalette;

        /// <summary>
        /// Used only for timeline mode, when an AG is selected, to draw dates if enabled.
        /// </summary>
        public override void DrawSelectionBox(Graphics g) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(127)/*"ActivityGroupDetails::]DrawSelectionBox(), Entry."*/);
            base.DrawSelectionBox(g);
            DrawDates(g);
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(128)/*"ActivityGroupDetails::]DrawSelectionBox(), Exit."*/);
        }

        /// <summary>
        /// Used only for timeline mode, when an AG is being resized, to draw dates.
        /// </summary>
        public override void DrawOutline(Graphics g, RectangleF xiOutlineBounds) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(129)/*"ActivityGroupDetails::]DrawOutline(), Entry."*/);
            // Layout is recomputed because the bounds change during resize.
            CalculateLayout(g);
            Pen outlinePen = new Pen(new SolidBrush(CustomSettings.Colours.ResizeOutline), 2);
            g.DrawPolygon(outlinePen, mSymbol);
            DrawDates(g);
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(130)/*"ActivityGroupDetails::]DrawOutline(), Exit."*/);
        }

        /// <summary>
        /// Implementation of ICloneable.
        /// </summary>
        /// <returns>Clone</returns>
        public override object Clone() {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(131)/*"ActivityGroupDetails::]Clone(), Entry."*/);
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(132)/*"ActivityGroupDetails::]Clone(), Exit."*/);
            return new ActivityGroupDetails(this);
        }

        /// <summary>
        /// Provides black or greyscale text on a grey-toned Activity Group.
        /// </summary>
        /// <param name="xiColour"></param>
        /// <returns></returns>
        protected override Color TextColourFromColour(Color xiColour) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(133)/*"ActivityGroupDetails::]TextColourFromColour(), Entry."*/);
            Color textColour = Color.Black;

            int number = LegendNumberFromColour(xiColour);
            if (number != -1) {
                textColour = CustomSettings.Colours.AGLegendGreyscaleText(number);
            }
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(134)/*"ActivityGroupDetails::]TextColourFromColour(), Exit."*/);
            return textColour;
        }

        /// <summary>
        /// Provides possibly alternative brush for printing, e.g. hatching or greyscale.
        /// </summary>
        protected override Brush PrintBrushFromColour(Color xiColour) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(135)/*"ActivityGroupDetails::]PrintBrushFromColour(), Entry."*/);
            Brush brush = null;

            int number = LegendNumberFromColour(xiColour);
            if (PrintingColouration == ePrintingColouration.Hatching) {
                HatchStyle hatchStyle;
                Color foreColour = System.Drawing.Color.FromArgb(xiColour.A, 0, 0, 0);
                Color backColour = System.Drawing.Color.FromArgb(xiColour.A, 255, 255, 255);

                if (number != -1) {
                    hatchStyle = CustomSettings.Colours.AGLegendHatchStyle(number);
                }
                else {
                    // A colour that is not in the legend gets the default HatchStyle.Min pattern.
                    hatchStyle = HatchStyle.Min;
                }
                brush = new HatchBrush(hatchStyle, foreColour, backColour);
            }
            else if (PrintingColouration == ePrintingColouration.Greyscale) {
                Color greyColour = Color.Empty;
                if (number != -1) {
                    greyColour = CustomSettings.Colours.AGLegendGreyscale(number);
                    greyColour = Color.FromArgb(xiColour.A, greyColour);
                }
                else {
                    int grey = (xiColour.R + xiColour.G + xiColour.B) / 3;
                    greyColour = Color.FromArgb(xiColour.A, grey, grey, grey);
                }
                brush = new SolidBrush(greyColour);
            }
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(135)/*"ActivityGroupDetails::]PrintBrushFromColour(), Exit."*/);
            return brush;
        }

        /// <summary>
        /// Retrieves legend index (1-8) corresponding to a colour from the palette, or -1 if none matches.
        /// </summary>
        /// <param name="xiColour"></param>
        /// <returns>Legend index.</returns>
        public static int LegendNumberFromColour(Color xiColour) {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(136)/*"ActivityGroupDetails::]LegendNumberFromColour(), Entry."*/);
            int number = -1;
            for (int i = 1; i <= 8; i++) {
                Color legendColour = CustomSettings.Colours.AGLegendColour(i);
                if (legendColour.R == xiColour.R && legendColour.G == xiColour.G && legendColour.B == xiColour.B) {
                    number = i;
                    break;
                }
            }
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(136)/*"ActivityGroupDetails::]LegendNumberFromColour(), Exit."*/);
            return number;
        }

        /// <summary>
        /// Retrieves whether the hatching option is chosen for printing only to control text colour.
        /// </summary>
        protected override bool AllTextBlackOnWhite {
            get {
                Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(143)/*"ActivityGroupDetails::]AllTextBlackOnWhite(), Entry."*/);
                // Text goes black on white only in hatching mode. Greyscale printing keeps the
                // legend text colours.
                bool ret = PrintingColouration == ePrintingColouration.Hatching;
                return ret;
            }
        }

    }
}
