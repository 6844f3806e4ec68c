/*
 * Read-only view of one event: due and baseline due dates, status with its text and colour,
 * priority, performance and type, report flags, Outlook export records, per-view display state,
 * and its description, sub-activity group and responsible contact. UpdateStatusAfterLoad is the
 * one member that is a method rather than a getter.
 */
using System;

using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IEventRO : IProjectDataObjectBaseRO
    {
        int Id { get; }
        DateTime DueDate { get; }
        DateTime BaselineDueDate {get;}
        eStatus Status { get; }
        /// <summary>
        /// Status is the enum; StatusText returns an EventStatus object and StatusColour an
        /// eColour, so each can be read on its own.
        /// </summary>
        EventStatus StatusText { get; }
        eColour StatusColour {get;}
        ePriority Priority { get; }
        ePerformance Performance { get; }
        eEventType EventType { get; }
        string Budget { get; }
        bool MultiDay { get; }
        bool IncludeOnStatusReports { get; }


        DateTime CreationDate { get; }
        DateTime ModifiedDate { get; }

        // Outlook export
        bool ExportedToOutlook { get; }
        string[] AddressesExportedTo { get; }
        string Comment { get; }
        string Additional1 { get; }
        string Additional2 { get; }
        string Additional3 { get; }
        string Involved { get; }
        TalraBexNameValueCollection ExportEntryIDs { get; }
        bool DeselectedInLastReport { get; }

        ActivityGroupTimelineOrder TimelineRowOrder { get; }

        string CurrentUserEntryID { get; }
        int ActionListCurrentUDSO { get; }
        int ActionListSavedUDSO { get; }
        int ActivityGroupDetailCurrentUDSO { get; }
        int ActivityGroupDetailSavedUDSO { get; }
        bool TimelineHidden { get; }
        bool ActionListHidden { get; }
        bool ActivityGroupDetailHidden { get; }
        bool ActionListOverTimeHidden { get; }

        /// <summary>
        /// The description comes two ways: as a full IBulletRO with its own font and colour, and as
        /// plain text.
        /// </summary>
        IBulletRO Description { get; }
        string DescriptionText { get; }

        ISubActivityGroupRO SubActivityGroup {get;}
        IContactRO ResponsibleContact { get; }
        void UpdateStatusAfterLoad();
    }
}
