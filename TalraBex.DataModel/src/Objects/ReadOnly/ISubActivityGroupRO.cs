/*
 * Read-only sub-activity group: title, actual and baseline dates, responsible contact, its events,
 * and the IActivityGroupRO it belongs to.
 */
using System;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Collections;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface ISubActivityGroupRO : IProjectDataObjectBaseRO
    {
        int Id { get; }

        string Title { get; }

        DateTime StartDate { get; }
        DateTime EndDate { get; }
        DateTime BaselineStartDate { get; }
        DateTime BaselineEndDate { get; }

        IContactRO ResponsibleContact { get; }

        IActivityGroupRO ActivityGroup { get; }

        IEventCollectionRO Events { get; }
    }
}
