/*
 * Read-only timeline row: id, sort order, row type and parent object, with the activity groups and
 * events on it; the events are split into Events, Meetings and Milestones as on IActivityGroupRO.
 */
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using System;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface ITimelineRowRO : IProjectDataObjectBaseRO
    {
        int Id { get; }
        int SortOrder { get; }
        eTimelineRowType Type { get;}

        IProjectDataObjectBaseRO Parent { get;}

        IActivityGroupCollectionRO ActivityGroups { get;}

        IEventCollectionRO Events { get; }
        IEventCollectionRO Meetings { get; }
        IEventCollectionRO Milestones { get; }
    }
}
