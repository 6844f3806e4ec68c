/*
 * Read-only view of an activity group: its title, status, completion, actual and baseline dates,
 * its place on timeline rows and the network diagram, per-view display state, Outlook export
 * records, and the bullets, contacts, events and sub-activity groups attached to it. Every member
 * is a getter except the two methods that add and remove a value-changed handler, so a reader can
 * follow a group to its contacts, rows and events and be told of edits without any setter here.
 */
using System.Drawing;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IActivityGroupRO : IProjectDataObjectBaseRO
    {
        int Id { get; }

        string Title { get; }
        eActivityGroupType Type { get; }
        eStatus Status { get; }
        eColour StatusColour { get; }
        ePerformance Performance { get; }

        int Completion { get; }

        /// <summary>
        /// Actual and baseline dates sit side by side so the current schedule can be compared with
        /// the baseline; Duration is its own int member.
        /// </summary>
        System.DateTime StartDate { get;}
        System.DateTime BaselineStartDate { get; }
        System.DateTime EndDate { get; }
        System.DateTime BaselineEndDate { get; }
        int Duration { get; }

        /// <summary>
        /// Three separate row references, so one group can sit on a different ITimelineRowRO in
        /// each of the three.
        /// </summary>
        ITimelineRowRO TimelineRow { get; }
        ITimelineRowRO TimelineReviewRow { get; }
        ITimelineRowRO TimelineGanttRow { get; }

        ActivityGroupTimelineOrder TimelineRowOrder { get; }

        int NetworkDiagramRow { get; }
        
        Color Colour { get; }
        
        System.DateTime CreationDate { get; }
        System.DateTime ModifiedDate { get; }

        // Outlook export
        bool ExportedStartToOutlook { get; }
        /// <summary>
        /// Start and end exports are tracked apart, each with its own exported flag, address list
        /// and name-value collection of entry IDs, plus a current-user entry ID further down.
        /// </summary>
        string[] AddressesStartExportedTo { get; }
        TalraBexNameValueCollection ExportStartEntryIDs { get; }

        bool ExportedEndToOutlook { get; }
        string[] AddressesEndExportedTo { get; }
        TalraBexNameValueCollection ExportEndEntryIDs { get; }

        bool DeselectedInLastReport { get; }

        string CurrentUserStartEntryID { get; }
        string CurrentUserEndEntryID { get; }
        int ActionListOverTimeCurrentUDSO { get; }
        int ActionListOverTimeSavedUDSO { get; }
        int ActivityGroupSummaryCurrentUDSO { get; }
        int ActivityGroupSummarySavedUDSO { get; }
        bool TimelineHidden { get; }
        int TimelineHiddenRowPosition { get; }
        bool ActionListHidden { get; }
        bool ActivityGroupSummaryHidden { get; }
        bool ActionListOverTimeHidden { get; }

        IContactRO ResponsibleContact { get; }

        ISubActivityGroupCollectionRO SubActivityGroups { get; }
        IBulletCollectionRO ProjectObjectiveBullets { get; }
        IBulletCollectionRO KeyIssueBullets { get; }
        IBulletCollectionRO DeliverableBullets { get; }
        IBulletCollectionRO SuccessMetricBullets { get; }
        IBulletCollectionRO BudgetBullets { get; }
        IBulletCollectionRO Bullets { get; }
        IBulletCollectionRO CommentBullets { get; }
        IContactCollectionRO AssociatedContacts { get; }
        /// <summary>
        /// Meetings and Milestones are their own collections next to Events, the same split
        /// ITimelineRowRO uses.
        /// </summary>
        IEventCollectionRO Events { get; }
        IEventCollectionRO Meetings { get; }
        IEventCollectionRO Milestones { get; }

        /// <summary>
        /// Subscription goes through this add and remove pair, using the delegate type declared on
        /// DataObjectBase, rather than through a C# event member.
        /// </summary>
        void ValueChangedHandlerAdd(DataObjectBase.ValueChangedEventHandler xiHandler);
        void ValueChangedHandlerRemove(DataObjectBase.ValueChangedEventHandler xiHandler);
    }
}
