/*
 * Holds the default look of an action item, filled from CustomSettings fonts and colours, and
 * copies it through the base copy constructor for Clone. Every trace message is fetched by index
 * from _garrovel_EncryptedStringManager, which builds its string table on first use.
 */
using System;
using System.Text;
using System.Drawing;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.Utils.DrawItems {
    /// <summary>
    /// ActionDetails implements the functionality and caches the appearance of an UI action.
    /// </summary>
    public class ActionDetails : ItemDrawDetailsBase, ICloneable {

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActionDetails(bool xiOnSlide) {
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(156)/*"ActionDetails::]ActionDetails(), Entry."*/);
            mText = _garrovel_EncryptedStringManager.GetString(157)/*"Action"*/;
            mMinFontSize = 6;
            mMaxFontSize = 60;
            // xiOnSlide picks the default font name for slide items and the application font name
            // otherwise; the size comes from the palette setting in both cases.
            string fontName = xiOnSlide ? CustomSettings.Font.DefaultFontName : CustomSettings.Font.ApplicationFontName;
            mFont = new Font(fontName, CustomSettings.Font.Palette.ActionFontSize, FontStyle.Regular);
            mTextColour = CustomSettings.Colours.ActionText;
            mTextBackColour = CustomSettings.Colours.ActionTextBack;
            mMaxTextRectangleHeight = 50;
            // Starting bounds of 50 by 50.
            mBounds = new SizeF(50, 50);
            mSymbolFillColour = CustomSettings.Colours.Action;
            mSymbolBorderColour = CustomSettings.Colours.ActionBorder;
            mSymbolBorderWidth = 1;
            mMinSymbolScale = 10;
            mMaxSymbolScale = 50;
            mItemShape = ItemShapes.ActionShape;
            Trace.Trace.Write(eTraceLevel.Detailed, _garrovel_EncryptedStringManager.GetString(158)/*"ActionDetails::]ActionDetails(), Exit."*/);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="xiActionDetails"></param>
        public ActionDetails(ActionDetails xiActionDetails)
            : base(xiActionDetails) {
            // Adds no copying of its own: every value comes from the base copy constructor, so a
            // field declared in this class would have to be copied here.
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(156)/*"ActionDetails::]ActionDetails(), Entry."*/);
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(158)/*"ActionDetails::]ActionDetails(), Exit."*/);
        }

        /// <summary>
        /// Implementation of ICloneable.
        /// </summary>
        /// <returns>Clone</returns>
        public override object Clone() {
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(159)/*"ActionDetails::]Clone(), Entry."*/);
            // The exit trace is written before the copy is made, so a failure in the copy
            // constructor still appears as a completed Clone in the trace.
            Trace.Trace.Write(eTraceLevel.Brief, _garrovel_EncryptedStringManager.GetString(160)/*"ActionDetails::]Clone(), Exit."*/);
            return new ActionDetails(this);
        }
    }
}
