/*
 * Timeline state for the activity group detail page. Its owning ActivityGroupDetailControlState
 * hands it the current activity group. When the group is assigned, it builds a filter for that
 * group's TimelineRow, sets a visible date range padded by ten percent of the group's span, and
 * subscribes to the group's change events. Recalculating and Undo changes refresh the dates, but
 * if Interface.Instance.UpdatingFlag is set the refresh waits for OnUpdateComplete. An
 * EditableTopic change that is not null rebuilds the filter. The timescale is fixed to the
 * default, and row-height changes are announced through TimelineRowHeightChanged.
 */
using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Filters;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using TalraBex.DataModel.Objects.ReadOnly;
using System.Xml.Serialization;

namespace TalraBex.DataModel.UIState
{
    [Serializable]
    [XmlType("ActivityGroupDetailTimelineControlState")]
    public class ActivityGroupDetailTimelineControlState : TimelineControlState
    {
        #region Declares
        // Dependency on ActivityGroupDetailControlState containing this timeline control state
        [NonSerialized]
        private ActivityGroupDetailControlState mParent;

        [NonSerialized]
        // Filter to only choose the current AG
        private TalraBexCollectionFilter mAGFilter;

        [NonSerialized]
        private IActivityGroupRO mActivityGroup;
        #endregion

        /// <summary>
        /// This timeline allows at most two interlaced meeting rows and two interlaced milestone
        /// rows.
        /// </summary>
        public ActivityGroupDetailTimelineControlState(eControlType xiControlType)
            :
            base(xiControlType)
        {
            Trace.Write(eTraceLevel.DEBUG, "BEGIN : ActivityGroupDetailTimelineControlState::ctor");

            MaximumInterlacedMeetingRows = 2;
            MaximumInterlacedMilestoneRows = 2;

            Trace.Write(eTraceLevel.DEBUG, "END : ActivityGroupDetailTimelineControlState::ctor");
        }

        #region Events
        // This'll still only respond to changes in the AG root and not 
        // changes to any child AGs
        protected void AGPropertiesChanged(object sender, DataObjectUpdatedEventArgs e)
        {
            // This handler responds only to changes in the root group it is subscribed to.
            Trace.Write(eTraceLevel.DEBUG, "BEGIN ActivityGroupDetailTimelineControlState.AGPropertiesChanged");
            if (e.PropertyName == "Recalculating" || e.PropertyName == "Undo")
            {
                if (Interface.Instance.UpdatingFlag)
                {
                    Interface.Instance.OnUpdateComplete -= new Interface.UpdateCompleteEvent(Instance_OnUpdateComplete);
                    // Removing the handler before adding it means that repeated Recalculating or
                    // Undo events during one update leave a single subscription, so the dates are
                    // refreshed once when the update finishes.
                    Interface.Instance.OnUpdateComplete += new Interface.UpdateCompleteEvent(Instance_OnUpdateComplete);
                }
                else
                {
                    this.UpdateDatesFromAG();
                }
            }
            else if (e.PropertyName == "EditableTopic")
            {
                // The filter is rebuilt from the group's current TimelineRow, which may have
                // changed along with EditableTopic.
                if (e.NewValue != null)
                {
                    TalraBexObjectFilter pof = new TalraBexObjectFilter(mActivityGroup.TimelineRow);
                    mAGFilter = new TalraBexCollectionFilter(pof);
                }
            }

            Trace.Write(eTraceLevel.DEBUG, "END TimelineReferences.AGPropertiesChanged");
        }
        #endregion

        public IActivityGroupRO ActivityGroup
        {
            get
            {
                return mActivityGroup;
            }
            // The handler is always removed from the old group, even when the same group is
            // assigned again; it is added back further down.
            set
            {
                if (mActivityGroup != null)
                {
                    mActivityGroup.ValueChangedHandlerRemove(new DataObjectBase.ValueChangedEventHandler(AGPropertiesChanged));
                }

                mActivityGroup = value;
                if (mActivityGroup != null)
                {
                    TalraBexObjectFilter pof = new TalraBexObjectFilter(mActivityGroup.TimelineRow);

                    mAGFilter = new TalraBexCollectionFilter(pof);

                    // Use the new start and end dates with a ten percent margin
                    int lTenPercent = (int)(mActivityGroup.EndDate.Subtract(mActivityGroup.StartDate).TotalHours) / 10;
                    // Each side is clamped separately. A start within the padding of GlobalMinDate
                    // uses GlobalMinDate itself, and the end works the same way against
                    // GlobalMaxDate. The fields are written directly rather than through the
                    // StartDate and EndDate properties.
                    if (mActivityGroup.StartDate > DateFormat.GlobalMinDate.AddHours(lTenPercent))
                    {
                        mStartDate = mActivityGroup.StartDate.AddHours(-lTenPercent);
                    }
                    else
                    {
                        mStartDate = DateFormat.GlobalMinDate;
                    }
                    if (mActivityGroup.EndDate < DateFormat.GlobalMaxDate.AddHours(-lTenPercent))
                    {
                        mEndDate = mActivityGroup.EndDate.AddHours(lTenPercent);
                    }
                    else
                    {
                        mEndDate = DateFormat.GlobalMaxDate;
                    }

                    mActivityGroup.ValueChangedHandlerAdd(new DataObjectBase.ValueChangedEventHandler(AGPropertiesChanged));
                }
            }
        }

        public TalraBexCollectionFilter AGFilter
        {
            get
            {
                return mAGFilter;
            }
        }

        // This is a dynamic property representing the current height of an AGD action list row in the 
        // big AGD timeline.
        private float mAGDActivityGroupRowHeight;

        public float AGDActivityGroupRowHeight
        {
            get
            {
                return mAGDActivityGroupRowHeight;
            }
            // TimelineRowHeightChanged fires on every set, including when the new value equals the
            // old one.
            set
            {
                float lOldValue = mAGDActivityGroupRowHeight;
                mAGDActivityGroupRowHeight = value;
                ChangeEventFire("TimelineRowHeightChanged", lOldValue, mAGDActivityGroupRowHeight);
            }
        }

        /// <summary>
        /// The value is always true and the setter ignores its input, so this timeline cannot
        /// switch away from the default timescale.
        /// </summary>
        public override bool UseDefaultTimescale
        {
            get
            {
                return true;
            }
            set {; }
        }

        public ActivityGroupDetailControlState ParentControlState
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        /// <summary>
        /// Runs the deferred date refresh after an update started by AGPropertiesChanged has
        /// finished.
        /// </summary>
        private void Instance_OnUpdateComplete()
        {
            UpdateDatesFromAG();
        }

        /// <summary>
        /// Applies the same ten-percent padding as the ActivityGroup setter, but only when both
        /// padded dates stay inside the global range. Otherwise it leaves the dates as they are
        /// instead of clamping them. The start is written to the field, and the end goes through
        /// the EndDate property.
        /// </summary>
        private void UpdateDatesFromAG()
        {
            // Use the new start and end dates with a ten percent margin
            int lTenPercent = (int)(mActivityGroup.EndDate.Subtract(mActivityGroup.StartDate).TotalHours) / 10;
            if (mActivityGroup.StartDate > DateFormat.GlobalMinDate.AddHours(lTenPercent))
            {
                if (mActivityGroup.EndDate < DateFormat.GlobalMaxDate.AddHours(-lTenPercent))
                {
                    mStartDate = mActivityGroup.StartDate.AddHours(-lTenPercent);

                    this.EndDate = mActivityGroup.EndDate.AddHours(lTenPercent);
                }
            }
        }
    }
}
