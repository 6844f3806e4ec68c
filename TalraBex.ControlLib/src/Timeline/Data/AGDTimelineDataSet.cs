/*
 * Replaces the base rule for hiding timeline items: an object is hidden only when it is an event
 * whose ActivityGroupDetailHidden flag is set.
 */
using ILOG.Views.Gantt.Data;
using TalraBex.Utils.Trace;
using ReadOnly = TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel;

namespace TalraBex.ControlLib.Timeline.Data
{
    public class AGDTimelineDataSet : TimelineDataSet
    {
      

        public AGDTimelineDataSet() : base()
		{
            Trace.Write(eTraceLevel.Method, "Entry: AGDTimelineDataSet.AGDTimelineDataSet()");
            Trace.Write(eTraceLevel.Method, "Exit: AGDTimelineDataSet.AGDTimelineDataSet()");
        }

        /// <summary>
        /// The base checks are not called, so activity groups and other non-event objects are never
        /// hidden here and CreateActivityGroup always adds them.
        /// </summary>
        protected override bool IsHidden(IProjectDataObjectBaseRO xiObject)
        {
            Trace.Write(eTraceLevel.Method, "Entry: AGDTimelineDataSet.IsHidden");
            bool lRetVal = false;

            ReadOnly.IEventRO lEvt = xiObject as ReadOnly.IEventRO;

            if (lEvt != null)
            {
                if (lEvt.ActivityGroupDetailHidden)
                {
                    lRetVal = true;
                }
            }

            Trace.Write(eTraceLevel.Method, "Exit: AGDTimelineDataSet.IsHidden");
            return lRetVal;
        }
    }
}
