/*
 * Holds the grid state for the activity group detail page. It owns a header child state and a
 * timeline child state and tracks which activity group is currently shown. The sort orders, column
 * sorts and column filters are kept separately for each group in Hashtables keyed by the group's
 * Guid. When a group has no entry yet, or no group is set, the inherited base values are used.
 * Assigning ActivityGroup passes the group to both children, rebuilds the group filter, fires
 * FilterChanged and moves the value-changed handler to the new group. If that group's
 * EditableTopic becomes null, the state switches to the project's PP activity group.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Drawing2D;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TalraBex.DataModel.UIState
{
    [Serializable]
    [XmlType("ActivityGroupDetailControlState")]
    public class ActivityGroupDetailControlState : GridControlState
    {
        // Names of the sort orders shared by every group, for the callers that change them by reflection.
        public const string cGlobalGridSortOrderProperty = "DefaultColumnSortOrder";
        public const string cGlobalGridControlSortOrderProperty = "DefaultSortOrder";

        #region Declares

        /// <summary>
        /// Because this field is not kept by binary serialization, a deserialized state has no
        /// group until ActivityGroup is assigned again.
        /// </summary>
        [NonSerialized]
        private IActivityGroupRO mActivityGroup = null;

        [NonSerialized]
        // Filter to only choose the current AG
        private TalraBexCollectionFilter mAGFilter;

        /// <summary>
        /// Both children have to be assigned through TimelineControlState and HeaderControlState
        /// before ActivityGroup is changed or GridHeightRatio is read, because both of those use
        /// the children without a null check.
        /// </summary>
        ActivityGroupDetailTimelineControlState mTimelineControlState;
        ActivityGroupDetailHeaderControlState mHeaderControlState;

        /// <summary>
        /// These three tables map a group's Guid to its own comparer array, ColumnSort array and
        /// GridBaseFilter array. Entries are added the first time a setter runs while that group is
        /// current. Only the Default setters clear the sort tables.
        /// </summary>
        private Hashtable mSortOrders = new Hashtable();
        private Hashtable mColumnSortOrders = new Hashtable();
        private Hashtable mAGColumnFilters = new Hashtable();
        #endregion

        public ActivityGroupDetailControlState(eControlType xiControlType)
            : base(xiControlType)
        {
            Trace.Write(eTraceLevel.DEBUG, "BEGIN : ActivityGroupDetailControlState::ctor");

            mControlType = xiControlType;

            Trace.Write(eTraceLevel.DEBUG, "END : ActivityGroupDetailControlState::ctor");
        }

        #region Properties depending on parent state

        /// <summary>
        /// The old child's parent link is cleared before the new one is linked, so a replaced
        /// timeline state no longer points back to this grid.
        /// </summary>
        public ActivityGroupDetailTimelineControlState TimelineControlState
        {
            get
            {
                return mTimelineControlState;
            }
            set
            {
                if (mTimelineControlState != null)
                    mTimelineControlState.ParentControlState = null;

                mTimelineControlState = value;

                if (mTimelineControlState != null)
                    mTimelineControlState.ParentControlState = this;
            }
        }

        /// <summary>
        /// Follows the same pattern as TimelineControlState: the old header is unlinked and the new
        /// one gets this state as its parent.
        /// </summary>
        public ActivityGroupDetailHeaderControlState HeaderControlState
        {
            get
            {
                return mHeaderControlState;
            }
            set
            {
                if (mHeaderControlState != null)
                    mHeaderControlState.ParentControlState = null;

                mHeaderControlState = value;

                if (mHeaderControlState != null)
                    mHeaderControlState.ParentControlState = this;
            }
        }

        /// <summary>
        /// The grid gets whatever height is left after the header and timeline. For example, 0.83 -
        /// 0.10 - 0.30 gives 0.43. If the children are taller than the whole control, the result is
        /// clamped to 0.
        /// </summary>
        public float GridHeightRatio
        {
            get
            {
                float lGridHeight = mHeightRatio - mHeaderControlState.HeightRatio - mTimelineControlState.HeightRatio;

                if (lGridHeight < 0)
                {
                    lGridHeight = 0.0f;
                }

                return lGridHeight;
            }
        }
        #endregion

        #region Properties specific to the state
        public IActivityGroupRO ActivityGroup
        {
            get
            {
                return mActivityGroup;
            }
            set
            {
                // The handler is removed only when a different group is assigned, so a same-value
                // assignment keeps its change handler.
                if (mActivityGroup != null && mActivityGroup != value)
                {
                    mActivityGroup.ValueChangedHandlerRemove(new DataObjectBase.ValueChangedEventHandler(AGPropertiesChanged));
                }

                // The children are updated before FilterChanged fires, so listeners see the new
                // group on all three states. When the value becomes null, mAGFilter keeps the
                // filter built for the previous group.
                if (mActivityGroup != value)
                {
                    IActivityGroupRO lOldValue = mActivityGroup;
                    mActivityGroup = value;
                    mTimelineControlState.ActivityGroup = value;
                    mHeaderControlState.ActivityGroup = value;

                    if (mActivityGroup != null)
                    {
                        // The filter matches Event objects whose TimelineRow is the group's first
                        // sub-activity group, so the group must have at least one entry in
                        // SubActivityGroups.
                        TalraBexPropertyFilter lPxpf = new TalraBexPropertyFilter(mActivityGroup.SubActivityGroups[0], "TimelineRow", typeof(Event));
                        mAGFilter = new TalraBexCollectionFilter(lPxpf);
                    }

                    ChangeEventFire("FilterChanged", lOldValue, value);
                    BulletHelper.AGDBulletHelper.Parent = value;
                    if (mActivityGroup != null)
                    {
                        mActivityGroup.ValueChangedHandlerAdd(new DataObjectBase.ValueChangedEventHandler(AGPropertiesChanged));
                    }
                }
            }
        }

        /// <summary>
        /// Only a change of EditableTopic to null has an effect. Assigning the PP group goes
        /// through the ActivityGroup setter, which removes this handler from the group that was
        /// deleted.
        /// </summary>
        private void AGPropertiesChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
        {
            if (xiArgs.PropertyName == "EditableTopic")
            {
                if (xiArgs.NewValue == null)
                {
                    // Must have been deleted so set return to pp
                    ActivityGroup = Interface.Instance.CurrentProject.PPActivityGroup;
                }
            }
        }

        #endregion

        #region Column sorting specific to this control state

        /// <summary>
        /// Reads and writes the base sort without regard to the current group. Setting it clears
        /// every per-group sort, so all groups go back to the new default until each is sorted
        /// again.
        /// </summary>
        [XmlIgnore]
        public new TalraBexCollectionComparer[] DefaultSortOrder
        {
            get
            {
                return base.SortOrder;
            }
            set
            {
                if (mSortOrders != null)
                {
                    mSortOrders.Clear();
                }

                base.SortOrder = value;
            }
        }

        /// <summary>
        /// Returns the sort stored for the current group if there is one; otherwise it returns the
        /// base sort.
        /// </summary>
        public override TalraBexCollectionComparer[] SortOrder
        {
            get
            {
                // If we have a TopPro then return the column sort currently for that TopPro
                if (ActivityGroup != null)
                {
                    if (mSortOrders.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        return mSortOrders[((DataObjectBase)ActivityGroup).Guid] as TalraBexCollectionComparer[];
                    }
                }

                // Else return the current physical column sort
                return base.SortOrder;
            }
            // When a group is current, the value is stored for that group only and the base sort
            // is not changed. The old value is then compared with the new one to decide whether
            // ResetCurrentUserDefinedSortOrder runs.
            set
            {
                if (ActivityGroup != null)
                {
                    TalraBexCollectionComparer[] lOldPxc;

                    // If we have a TopPro then set the column sort currently for that TopPro
                    if (mSortOrders.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        lOldPxc = mSortOrders[((DataObjectBase)ActivityGroup).Guid] as TalraBexCollectionComparer[];

                        mSortOrders[((DataObjectBase)ActivityGroup).Guid] = value;
                    }
                    else
                    {
                        // If the group has no entry yet, the base field mSortOrder is treated as
                        // the old value for the comparison below.
                        lOldPxc = mSortOrder;
                        mSortOrders.Add(((DataObjectBase)ActivityGroup).Guid, value);
                    }

                    if (lOldPxc == null && value != null)
                    {
                        ResetCurrentUserDefinedSortOrder();
                        return;
                    }

                    if (value == null && lOldPxc != null)
                    {
                        ResetCurrentUserDefinedSortOrder();
                        return;
                    }

                    // The old value cannot be null here, because the null-versus-non-null cases
                    // have already returned. For example, changing [DueDate] to [DueDate, Status]
                    // resets on length alone.
                    if (value != null && lOldPxc.Length != value.Length)
                    {
                        ResetCurrentUserDefinedSortOrder();
                        return;
                    }

                    for (int i = 0; value != null && i < value.Length; ++i)
                    {
                        // The comparers are matched position by position. Every comparer must be a
                        // GenericPropertyComparer, or the cast throws. If two arrays have the same
                        // length and equal comparers, the user-defined order is kept.
                        if (((GenericPropertyComparer)lOldPxc[i].Comparer).Equals((GenericPropertyComparer)value[i].Comparer) == false)
                        {
                            ResetCurrentUserDefinedSortOrder();
                            return;
                        }
                    }

                    return;
                }

                // Else set the sort for the physical control
                base.SortOrder = value;
            }
        }

        /// <summary>
        /// Works like DefaultSortOrder but for column sorts: setting it clears every per-group
        /// column sort, so the base value applies again.
        /// </summary>
        [XmlIgnore]
        public new ColumnSort[] DefaultColumnSortOrder
        {
            get
            {
                return base.ColumnSortOrder;
            }
            set
            {
                if (mColumnSortOrders != null)
                {
                    mColumnSortOrders.Clear();
                }

                base.ColumnSortOrder = value;
            }
        }

        public override ColumnSort[] ColumnSortOrder
        {
            get
            {
                // If we have a TopPro then return the column sort currently for that TopPro
                if (ActivityGroup != null)
                {
                    if (mColumnSortOrders.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        return mColumnSortOrders[((DataObjectBase)ActivityGroup).Guid] as ColumnSort[];
                    }
                }

                // Else return the default initial column sort
                return base.ColumnSortOrder;
            }
            // The base mColumnSortOrder is reported as the old value when the group has no entry.
            // Unlike SortOrder, this setter always fires ColumnSortChanged and never resets the
            // user-defined sort order.
            set
            {
                if (ActivityGroup != null)
                {
                    ColumnSort[] lOldValue = mColumnSortOrder;

                    // If we have a TopPro then set the column sort currently for that TopPro
                    if (mColumnSortOrders.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        lOldValue = mColumnSortOrders[((DataObjectBase)ActivityGroup).Guid] as ColumnSort[];

                        mColumnSortOrders[((DataObjectBase)ActivityGroup).Guid] = value;
                    }
                    else
                    {
                        mColumnSortOrders.Add(((DataObjectBase)ActivityGroup).Guid, value);
                    }

                    ChangeEventFire("ColumnSortChanged", lOldValue, value);
                    return;
                }

                // Else set the default initial column sort
                base.ColumnSortOrder = value;
            }
        }
        #endregion

        #region Column filtering specific to this control
        public override GridBaseFilter[] ColumnFilters
        {
            get
            {
                // If we have a TopPro then return the column filters currently for that TopPro
                if (ActivityGroup != null)
                {
                    if (mAGColumnFilters.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        return mAGColumnFilters[((DataObjectBase)ActivityGroup).Guid] as GridBaseFilter[];
                    }
                }

                return base.ColumnFilters;
            }
            // Filters are stored per group in the same way as column sorts, with
            // ColumnFilterChanged fired for each change. Because there is no default setter for
            // filters, this table is never cleared here.
            set
            {
                if (ActivityGroup != null)
                {
                    GridBaseFilter[] lOldValue = mColumnFilters;

                    if (mAGColumnFilters.ContainsKey(((DataObjectBase)ActivityGroup).Guid))
                    {
                        lOldValue = mAGColumnFilters[((DataObjectBase)ActivityGroup).Guid] as GridBaseFilter[];

                        mAGColumnFilters[((DataObjectBase)ActivityGroup).Guid] = value;
                    }
                    else
                    {
                        mAGColumnFilters.Add(((DataObjectBase)ActivityGroup).Guid, value);
                    }

                    ChangeEventFire("ColumnFilterChanged", lOldValue, value);
                    return;
                }

                // Else set the default initial column filters
                base.ColumnFilters = value;
            }
        }
        #endregion

        /// <summary>
        /// Looks up the sort for any group, not just the current one, and falls back to the base
        /// sort. The group must not be null, because its Guid is read through a cast.
        /// </summary>
        public TalraBexCollectionComparer[] GetSortOrder(IActivityGroupRO xiActivityGroup)
        {
            if (mSortOrders.ContainsKey(((DataObjectBase)xiActivityGroup).Guid))
            {
                return mSortOrders[((DataObjectBase)xiActivityGroup).Guid] as TalraBexCollectionComparer[];
            }

            return base.SortOrder;
        }

        /// <summary>
        /// This is null until a non-null ActivityGroup has been assigned; after that it holds the
        /// filter built for the most recent such group.
        /// </summary>
        public TalraBexCollectionFilter AGFilter
        {
            get
            {
                return mAGFilter;
            }
        }

    }
}
