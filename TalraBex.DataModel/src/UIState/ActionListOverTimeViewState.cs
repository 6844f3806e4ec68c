/*
 * Sets up the default layout for the action-list-over-time page and keeps it consistent when the
 * header is resized. InitialiseEmptyControlStates adds a page header and an action-list-over-time
 * control only where the view has no state of that type yet, so states that were already loaded or
 * customised are left as they are. The two default heights, 0.05 and 0.95, fill the page between
 * them. HeaderSizeUpdated later moves height between the two so that this total stays the same.
 */
using System;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using System.Xml.Serialization;

namespace TalraBex.DataModel.UIState
{
    [Serializable]
    [XmlType("ActionListOverTimeViewState")]
    public class ActionListOverTimeViewState : ViewState
    {
        public ActionListOverTimeViewState(
            Guid xiGuid,
            eViewType xiType,
            string xiName
        )
        :
            base(xiGuid, xiType, xiName)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entering ActionListOverTimeViewState.ActionListOverTimeViewState");
            Trace.Write(eTraceLevel.DEBUG, "Leaving ActionListOverTimeViewState.ActionListOverTimeViewState");
        }

        /// <summary>
        /// Existing entries in mControlStates are kept; only a missing header or a missing
        /// action-list-over-time state gets its defaults.
        /// </summary>
        public override void InitialiseEmptyControlStates()
        {
            if (!mControlStates.ContainsKey(eControlType.PageHeader))
            {
                PageHeaderControlState lHeader = new PageHeaderControlState();
                lHeader.HeightRatio = 0.05f;
                lHeader.WidthRatio = 1;
                lHeader.TopRatio = 0;
                lHeader.LeftRatio = 0;
                lHeader.ShowBrilanixs = false;
                // Title, status and performance share the header width as 0.825 + 0.125 + 0.05 =
                // 1.0, in slots 0, 1 and 2.
                lHeader.AddTitleSelection(0, new TitleSelectionItem(eTitleType.Title, 0.825f));
                lHeader.AddTitleSelection(1, new TitleSelectionItem(eTitleType.Status, 0.125f));
                lHeader.AddTitleSelection(2, new TitleSelectionItem(eTitleType.Performance, 0.05f));
                lHeader.StretchTitleSelection();

                AddControlState(lHeader);
            }

            if (!mControlStates.ContainsKey(eControlType.ActionListOverTime))
            {
                ActionListOverTimeControlState lActionListOverTimeState = new ActionListOverTimeControlState(eControlType.ActionListOverTime);

                // The 0.95 height fills the page below the 0.05 header; HeaderSizeUpdated relies
                // on these two adding up to 1.
                lActionListOverTimeState.HeightRatio = 0.95f;
                lActionListOverTimeState.WidthRatio = 1;
                lActionListOverTimeState.LeftRatio = 0;
                lActionListOverTimeState.TopRatio = 0;
                // Date formats and prefixes for the 1-week and 4-week timescales and for events
                // come from the shared DateFormat defaults for each consumer, not from constants
                // in this class.
                lActionListOverTimeState.Timescale1WeekDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.AOTTimescale1Week);
                lActionListOverTimeState.Timescale1WeekDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.AOTTimescale1Week);
                lActionListOverTimeState.Timescale4WeekDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.AOTTimescale4Week);
                lActionListOverTimeState.Timescale4WeekDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.AOTTimescale4Week);
                lActionListOverTimeState.EventDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.AOTEvents);
                lActionListOverTimeState.UseTimelineColours = false;

                AddControlState(lActionListOverTimeState);
            }
        }

        /// <summary>
        /// Any height the header gains is taken from the chart, and any height it loses is given
        /// back. For example, a header that goes from 0.05 to 0.08 takes the chart from 0.95 to
        /// 0.92. Nothing changes if the view has no ActionListOverTimeControlState.
        /// </summary>
        protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
        {
            // Adjust the action list's height according to the page header height
            ActionListOverTimeControlState lAOTcs = GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
            if (lAOTcs != null)
            {
                lAOTcs.HeightRatio += (xiOldValue - xiNewValue);
            }
        }
    }
}
