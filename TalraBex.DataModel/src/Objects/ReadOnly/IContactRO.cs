/*
 * Read-only view of a project contact: name, role and contact details, role flags, a nominal
 * allocation, per-view display state, and links to the project and to the activity groups and
 * events the contact is tied to.
 */
using TalraBex.Common;
using TalraBex.DataModel.Collections.ReadOnly;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IContactRO : IProjectDataObjectBaseRO
    {
        int Id { get; }

        string Name { get; }

        /// <summary>
        /// Associated and responsible groups are two separate collections, matching the two ways
        /// IActivityGroupRO refers to contacts: AssociatedContacts and ResponsibleContact.
        /// </summary>
        IActivityGroupCollectionRO AssociatedActivityGroups { get; }
        IActivityGroupCollectionRO ResponsibleActivityGroups { get; }

        IProjectRO Project { get; }

        IEventCollectionRO ResponsibleEvents { get; }

        string Role { get; }
        string Department { get; }
        string Company { get; }
        string JobTitle { get; }
        string OfficePhone { get; }
        string MobilePhone { get; }
        string HomePhone { get; }
        string EmailAddress { get; }
        string PostalAddress { get; }
        string OfficeFax { get; }
        string Comment { get; }

        bool Stakeholder { get; }
        bool ProjectTeam { get; }
        bool ProjectManager { get; }
        bool ProjectSponsor { get; }
        int NominalAllocation { get; }
        bool SteeringCommittee { get; }

        int ActionListOverTimeCurrentUDSO { get; }
        int ActionListOverTimeSavedUDSO { get; }
        int ContactListCurrentUDSO { get; }
        int ContactListSavedUDSO { get; }
        bool ContactListHidden { get; }
        bool ActionListOverTimeHidden { get; }
    }
}
