/*
 * A timeline row that holds only label display settings (text, font, text colour and background
 * colour) and never accepts entries or data-model items. The constructor fills these settings with
 * defaults from custom settings, and Dispose releases the font the row holds.
 */
using System;
using System.Drawing;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel;
using TalraBex.Common;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data
{
    /// <summary>
    /// A wrapper classes for the ILOG GanttModelRow.
    /// </summary>
    public class ILOGTimelineLabelRow : ILOGTimelineRow, IDisposable
    {
        protected Font mFont;
        protected String mLabelText;
        protected Color mTextColour;
        protected Color mBackgroundColour;

        public ILOGTimelineLabelRow(SimpleGanttModel model)
            : base(model)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: ILOGTimelineLabelRow.ILOGTimelineLabelRow()");
            // The default label font is the configured default name and size, with the regular
            // style as adjusted by FontHelper.Style; the text starts as an empty string rather
            // than null.
            mFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultFontSize,
				FontHelper.Style( CustomSettings.Font.DefaultFontName, FontStyle.Regular));
            mTextColour = CustomSettings.Colours.TimelineLabelText;
            mBackgroundColour = CustomSettings.Colours.TimelineLabelBack;
            mLabelText = "";
            Trace.Write(eTraceLevel.INFO, "Exit : ILOGTimelineLabelRow.ILOGTimelineLabelRow()");
        }

        #region ILOGModelRow Overrides

        /// <summary>
        /// All three CanAcceptItem overloads return false whatever the item, target or selection,
        /// so nothing can be placed on this row.
        /// </summary>
        public override Boolean CanAcceptItem(ILOGTimelineEntry xiItem, ILOGTimelineEntry xiTarget, Boolean xiMultiSelection)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: ILOGTimelineLabelRow.CanAcceptItem()");
            //Can't accept items!
            Trace.Write(eTraceLevel.INFO, "Exit : ILOGTimelineLabelRow.CanAcceptItem()");
            return false;
        }

        public override Boolean CanAcceptItem(eDataModelItemType xiItemType, ILOGTimelineEntry xiTarget, Boolean xiMultiSelection)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: ILOGTimelineLabelRow.CanAcceptItem()");
            Trace.Write(eTraceLevel.INFO, "Exit : ILOGTimelineLabelRow.CanAcceptItem()");
            return false;
        }
        public override Boolean CanAcceptItem(IProjectDataObjectBaseRO xiItem, ILOGTimelineEntry xiTarget, Boolean xiMultiSelection)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: ILOGTimelineLabelRow.CanAcceptItem()");
            Trace.Write(eTraceLevel.INFO, "Exit : ILOGTimelineLabelRow.CanAcceptItem()");
            return false;
        }

        #endregion

        #region Property accessors

        /// <summary>
        /// Whatever Font is assigned here is the one Dispose later disposes, so a font passed in
        /// should not be shared with users that outlive the row.
        /// </summary>
        public Font LabelFont
        {
            get { return mFont; }
            set { mFont = value; }
        }
        public String LabelText
        {
            get { return mLabelText; }
            set { mLabelText = value; }
        }
	    public Color TextColour
	    {
		    get { return mTextColour; }
		    set { mTextColour = value; }
	    }
   	    public Color BackgroundColour
	    {
		    get { return mBackgroundColour; }
		    set { mBackgroundColour = value; }
	    }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes only the font; the colours are value types and the text needs no release.
        /// </summary>
        public void Dispose()
        {
            if (mFont != null)
            {
                mFont.Dispose();
            }
        }

        #endregion
    }
}
