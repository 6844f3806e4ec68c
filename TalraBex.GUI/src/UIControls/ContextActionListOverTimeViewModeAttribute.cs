using System;

using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// The time scale (one week, seven days, four weeks) an Action List Over Time tool shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextActionListOverTimeViewModeAttribute : Attribute
    {
        /// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
        public const string LookupName = "ContextActionListOverTimeViewMode";

        private eTimeScaleType mViewMode;

        public ContextActionListOverTimeViewModeAttribute(eTimeScaleType xiViewMode)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ContextActionListOverTimeViewModeAttribute.ContextActionListOverTimeViewModeAttribute()");
            mViewMode = xiViewMode;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ContextActionListOverTimeViewModeAttribute.ContextActionListOverTimeViewModeAttribute()");
        }

        public eTimeScaleType ViewMode
        {
            get { return mViewMode; }
        }
    }
}
