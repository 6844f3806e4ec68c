/*
 * Read-only view of an issue raised on a project, with its date, impact, status, responsible
 * contact, action points and issue-log display state, plus the two enums for impact and status.
 */
using System;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections.ReadOnly;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IIssueRO : IProjectDataObjectBaseRO
    {
        int Id { get;}

        string Name { get; }

        DateTime DateRaised { get; }

        eIssueImpact Impact { get; }

        IContactRO ResponsibleContact {get;}
        eIssueStatus Status { get; }
        IProjectRO Project { get; }

        IActionPointCollectionRO ActionPoints { get; }

        int IssueLogCurrentUDSO { get; }
        int IssueLogSavedUDSO { get;}
    }

    /// <summary>
    /// Null is first, so it is the value of an unset field of either enum; the impact values rise
    /// 1, 2, 3 from Low to High.
    /// </summary>
    public enum eIssueStatus
    {
        Null,
        Live,
        Resolved
    }

    public enum eIssueImpact
    {
        Null,
        Low,
        Medium,
        High
    }
}
