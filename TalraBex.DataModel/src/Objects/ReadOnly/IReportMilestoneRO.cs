using System;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    /// <summary>
    /// Snapshot of a milestone in a status report, holding names as text so the report stays fixed
    /// when the project changes.
    /// </summary>
    public interface IReportMilestoneRO : IProjectDataObjectBaseRO
    {
        string ActivityGroup { get; }

        string Description { get; }

        string ResponsibleContact { get; }

        DateTime BaselineDueDate { get; }
        DateTime DueDate { get; }

        string Comments { get; }

        /// <summary>
        /// Slippage is how far the due date has moved from the baseline due date.
        /// </summary>
        int Slippage { get; }

        int Id { get;}
        int PrimaryId { get;}

        /// <summary>
        /// Flags whether this is an event who's due date is today, and is therefore a due milestone
        /// as opposed to a future milestone which is one which is after today.
        /// </summary>
        bool IsDueMilestone{ get;}

        /// <summary>
        /// Flags whether this milestone is a shadow milestone for a sub-activity group
        /// </summary>
        bool IsShadowMilestone { get;}
    }
}
