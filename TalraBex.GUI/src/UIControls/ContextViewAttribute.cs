using System;

using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// The view a GoTo tool switches to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextViewAttribute : Attribute
    {
        /// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
        public const string LookupName = "ContextView";

        private eViewType mViewType;

        public ContextViewAttribute(eViewType xiViewType)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ContextViewAttribute.ContextViewAttribute()");
            mViewType = xiViewType;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ContextViewAttribute.ContextViewAttribute()");
        }

        public eViewType ViewType
        {
            get { return mViewType; }
        }
    }
}
