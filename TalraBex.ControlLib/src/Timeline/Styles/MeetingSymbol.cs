/*
 * Paints timeline entries as meeting symbols. Objects that are not an ILOGTimelineEntry go to the
 * base ActivityBar painting. For an entry, Paint gathers the bar position, the resource's row
 * height, the width of one day, colours, selection, overdue state and scaled font sizes into a
 * MeetingDetails object. It then draws that object and stores it on the entry as its layout
 * information. The font size limits given to the constructor or set through the properties are
 * held unscaled and pass through ResizeManager on every paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Controller;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Timeline;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.Utils.DrawItems;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.ResizeLib;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib.Timeline.Styles
{
    public class MeetingSymbol : ActivityBar
    {
        /// <summary>
        /// Supplies the row index and height for the entry's resource, the timeline used to measure
        /// a day, and the horizontal range that bounds the text.
        /// </summary>
        private ScheduleSheet mSheet;
        /// <summary>
        /// Unscaled limits; Paint scales them through ResizeManager each time, so changes made
        /// through the properties show on the next paint.
        /// </summary>
        protected float mMaxFontSize;
        protected float mMinFontSize;

        /// <summary>
        /// Constructor for MeetingSymbol
        /// </summary>
        public MeetingSymbol(ScheduleSheet xiSheet, float xiMaxFontSize, float xiMinFontSize)
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: MeetingSymbol.MeetingSymbol()");

            mSheet = xiSheet;
            mMinFontSize = xiMinFontSize;
            mMaxFontSize = xiMaxFontSize;

            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit : MeetingSymbol.MeetingSymbol()");
        }

        // Draws the meeting item on the timeline
        public override void Paint(System.Drawing.Graphics g, object obj, RectangleF barBounds)
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: MeetingSymbol.Paint()");
            // Anything that is not a timeline entry gets the plain activity bar drawing.
            if ((obj is ILOGTimelineEntry) == false)
            {
                base.Paint(g, obj, barBounds);
                return;
            }

            ILOGTimelineEntry lEntry = (ILOGTimelineEntry)obj;
            // Only the X, Y and width of these bounds are used; the height is replaced by the row
            // height below.
            RectangleF lBounds = this.GetBounds(g, obj, barBounds);

            int lRowIndex = mSheet.GetRowIndex(lEntry.Resource);
            int lRowHeight = mSheet.GetRowHeight(lRowIndex);

            Color lFillColour = CustomSettings.Colours.Meeting;
            Color lBorderColour = CustomSettings.Colours.DefaultItemText;
            string lText = lEntry.Activity.Name;

            ITimeLine mTimeLine = mSheet.TimeLine;

            // The entry's activity must be an ILOGEvent, or this cast throws InvalidCastException.
            ILOGEvent lILOGEvent = (ILOGEvent)lEntry.Activity;

            float lDayWidth;
            MeetingDetails lItemDetails;
            // Subtracting the day before from DueDate gives a 24-hour TimeSpan, so GetSizeOf
            // returns how wide one day is on the timeline at its current scale.
            lDayWidth = (float)mTimeLine.GetSizeOf(lILOGEvent.DueDate - (lILOGEvent.DueDate.AddDays(-1)));

            lItemDetails = new MeetingDetails(true);

            lItemDetails.ShowDates = lILOGEvent.ShowDate;
            lItemDetails.DayWidth = lDayWidth;
            lItemDetails.EndDate = lILOGEvent.DueDate;
            lItemDetails.Position = new PointF(lBounds.Location.X, lBounds.Location.Y);
            // The height is taken from the resource's row rather than from the bar, so the symbol
            // area matches its row.
            lItemDetails.Bounds = new SizeF(lBounds.Width, (float)lRowHeight);
            // The sheet's horizontal extent from X to X plus Width is passed as the text range;
            // for example, X of 10 and a width of 500 give 10 to 510.
            lItemDetails.MinTextX = mSheet.Bounds.X;
            lItemDetails.MaxTextX = mSheet.Bounds.Width + mSheet.Bounds.X;
            // The symbol size is a fixed 20 units, scaled by ResizeManager.
            lItemDetails.OverrideSymbolScale(ResizeManager.GetSize(20f));

            if (lEntry.DisplayText)
            {
                lItemDetails.Text = lEntry.Activity.Name;
            }
            else
            {
                // When text display is off, the text is an empty string rather than null.
                lItemDetails.Text = "";
            }
            lItemDetails.ItemTextColour = CustomSettings.Colours.MeetingText;
            lItemDetails.SymbolFillColour = CustomSettings.Colours.Meeting;
            // While printing, selection is forced off so printed output never shows a selected
            // item.
            if (ApplicationStateManager.Instance.IsPrinting)
            {
                lItemDetails.IsSelected = false;
            }
            else
            {
                lItemDetails.IsSelected = lEntry.Selected;
            }

            // When the data item has a description, its font is used and the event text colour
            // replaces the meeting text colour set above.
            if (lILOGEvent.DataItem.Description != null)
            {
                lItemDetails.Font = lILOGEvent.DataItem.Description.Font;
                lItemDetails.ItemTextColour = CustomSettings.Colours.TimelineEventText;
            }

            // An item counts as overdue when its due date is before today's date and its status is
            // not Completed, Confirmed or Cancelled. For example, an item due yesterday with any
            // other status gets the overdue date colour; otherwise DateColour keeps the
            // MeetingDetails default.
            if (lILOGEvent.DataItem.DueDate < DateTime.Now.Date
                && lILOGEvent.DataItem.Status != eStatus.Completed
                && lILOGEvent.DataItem.Status != eStatus.Confirmed
                && lILOGEvent.DataItem.Status != eStatus.Cancelled)
            {
                lItemDetails.DateColour = CustomSettings.Colours.OverdueItemColour;
            }

            lItemDetails.DateFontSize = ResizeManager.GetSize(CustomSettings.Font.Timeline.EventDateSize);
            lItemDetails.MaxFontSize = ResizeManager.GetSize(mMaxFontSize);
            lItemDetails.MinFontSize = ResizeManager.GetSize(mMinFontSize);

            lItemDetails.Draw(g);

            // Stored after drawing, so the entry keeps the exact geometry and settings used for
            // this paint.
            lEntry.LayoutInformation = lItemDetails;

            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit : MeetingSymbol.Paint()");

        }

        /// <summary>
        /// MaxFontSize
        /// </summary>
        public float MaxFontSize
        {
            get
            {
                Trace.Write(eTraceLevel.TRACEPROPERTIES, "Get the property MaxFontSize");
                return mMaxFontSize;
            }
            set
            {
                Trace.Write(eTraceLevel.DATA, "Set the property MaxFontSize");
                mMaxFontSize = value;
            }
        }

        /// <summary>
        /// MinFontSize
        /// </summary>
        public float MinFontSize
        {
            get
            {
                Trace.Write(eTraceLevel.TRACEPROPERTIES, "Get the property MinFontSize");
                return mMinFontSize;
            }
            set
            {
                Trace.Write(eTraceLevel.DATA, "Set the property MinFontSize");
                mMinFontSize = value;
            }
        }
    }
}
