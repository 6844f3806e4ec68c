/*
 * Read-only row for one activity group in a status report: id and primary id, title, completion,
 * actual and baseline dates, status, performance and comments; unlike IActivityGroupRO, its
 * responsible contact is a plain string.
 */
using System;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IReportActivityGroupRO : IProjectDataObjectBaseRO
    {
        int Id { get; }

        string Title { get; }

        string ResponsibleContact { get; }

        int Completion { get; }

        DateTime BaselineStartDate { get; }
        DateTime StartDate { get; }
        DateTime BaselineEndDate { get; }
        DateTime EndDate { get; }

        int PrimaryId { get; }

        eStatus Status { get; }
        eColour StatusColour { get; }
        ePerformance Performance { get; }

        string Comments { get; }
    }
}
