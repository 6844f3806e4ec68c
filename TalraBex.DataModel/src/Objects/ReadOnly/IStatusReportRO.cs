/*
 * Read-only status report: its report, previous and expected next dates, summary and issue
 * bullets, arrays of report activity groups and of due and future milestones, save state and
 * change flags. It has one method to refresh the report from the project and one to check whether
 * its data has changed in the project.
 */
using System;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IStatusReportRO : IProjectDataObjectBaseRO
    {
        int Id { get; }

        DateTime ReportDate { get; }
        DateTime PreviousReportDate { get; }
        DateTime ExpectedNextReportDate { get;}

        string TeamLeaders { get; }
        string Sponsors { get; }

        IBulletCollectionRO Summary { get; }
        IReportActivityGroupRO[] ActivityGroups { get; }
        IReportMilestoneRO[] DueMilestones { get; }
        IReportMilestoneRO[] FutureMilestones { get; }

        IBulletCollectionRO Issues { get; }

        eStatusReportSaveState SaveState { get; }

        IProjectRO Project { get; }

        bool Deleted { get; }
        bool ChangesMade { get; }

        void UpdateReportFromProjectData();

        bool ReportDataChangedInProject();
    }
}
