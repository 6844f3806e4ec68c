/*
 * Holds one project status report's contents as public fields: its current, previous and expected
 * next dates, leader and sponsor text, read-only collections for summary, activity groups, due and
 * future milestones and issues, and a save state.
 */
using System;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections.ReadOnly;

namespace TalraBex.Commands
{
    public struct ProjectStatusReportTemplate
    {
        public DateTime ReportDate;
        public DateTime PreviousReportDate;
        public DateTime ExpectedNextReportDate;
        public string TeamLeaders;
        public string Sponsors;
        public IBulletCollectionRO Summary;
        public IActivityGroupCollectionRO ActivityGroups;
        public IEventCollectionRO DueMilestones;
        public IEventCollectionRO FutureMilestones;
        public IBulletCollectionRO Issues;
        public eStatusReportSaveState SaveState;
    }
}
