using System;
using TalraBex.DataModel;
using UIState = TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Attribute specifying timeline view mode this item is associated with
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
	public sealed class ContextTimelineViewModeAttribute : Attribute
	{
		/// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
		public const string LookupName = "ContextTimelineViewMode";

        /// <summary>
        /// Set once by the constructor from the attribute argument; the public setter can overwrite
        /// it afterwards.
        /// </summary>
        private UIState.eTimelineViewMode mViewMode;

        public UIState.eTimelineViewMode ViewMode
        {
            get { return mViewMode; }
            set { mViewMode = value; }
        }

        /// <summary>
        /// Only fields can carry this attribute, so the mode is read from an enum member via
        /// reflection.
        /// </summary>
        public ContextTimelineViewModeAttribute(UIState.eTimelineViewMode xiViewMode)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: ContextTimelineViewModeAttribute.ContextTimelineViewModeAttribute()");
            mViewMode = xiViewMode;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ContextTimelineViewModeAttribute.ContextTimelineViewModeAttribute()");
        }
    }
}
