/*
 * Holds one contact of a project: name, contact details, role flags, a clamped allocation
 * percentage, and two current/saved pairs of ordering values, one for a contact list and one for
 * an action list over time. Most setters keep the old value and pass old and new to
 * ChangeEventFire from the base class. The two updating ordering setters first call UpdateUDSOs on
 * Interface.Instance.CurrentProject.Contacts, so a current project must exist before they run.
 * Links to the project, events and activity groups live in non-serialized fields, and the project
 * link is changed only through UpdateRelationship. The relationship cache and the creation handler
 * are static, so every Contact shares them.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using static TalraBex.Constants;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Objects
{
    /// <summary>
    /// Contact represents anybody who has something to do with the project, e.g. 
    /// project manager, project sponsor or a person who assigns work to others.
    /// </summary>
    [Serializable]
    public class Contact : ProjectDataObjectBase, IProjectDataObjectBaseRO, IContactRO
    {
        // Names of the properties, for the callers that set them by reflection.
        public const string NAME_PROPERTY = "Name";
        public const string DEPARTMENT_PROPERTY = "Department";
        public const string COMPANY_NAME_PROPERTY = "Company";
        public const string JOB_TITLE_PROPERTY = "JobTitle";
        public const string OFFICE_PHONE_PROPERTY = "OfficePhone";
        public const string MOBILE_PHONE_PROPERTY = "MobilePhone";
        public const string HOME_PHONE_PROPERTY = "HomePhone";
        /// <summary>
        /// The constant is named for a business fax, but its value "OfficeFax" matches the
        /// OfficeFax property, and that name is what a reflection lookup needs.
        /// </summary>
        public const string BUSINESS_FAX_PROPERTY = "OfficeFax";
        public const string EMAIL_ADDRESS_PROPERTY = "EmailAddress";
        public const string POSTAL_ADDRESS_PROPERTY = "PostalAddress";
        public const string PROJECT_PROPERTY = "Project";

        /// <summary>
        /// Saved and current ordering values for the contact list. The constructor sets current to
        /// mId and saved to int.MaxValue.
        /// </summary>
        protected int mContactListSavedUDSO;
        protected int mContactListCurrentUDSO;

        /// <summary>
        /// Saved and current ordering values for the action list over time. The constructor sets
        /// both to mId.
        /// </summary>
        protected int mActionListOverTimeSavedUDSO;
        protected int mActionListOverTimeCurrentUDSO;

        /// <summary>
        /// Static, so one cache serves all Contact instances. The RelationshipCache override hands
        /// it to the base class.
        /// </summary>
        [NonSerialized] protected static HybridDictionary mRelationshipCache;
        /// <summary>
        /// Static handler raised by CreateEventFire for every Contact. It is not serialized.
        /// </summary>
        [NonSerialized] protected static ObjectCreatedEventHandler mOnObjectCreated;
        /// <summary>
        /// These link fields are marked NonSerialized, so they stay out of the serialized form of a
        /// Contact. Only the two responsible collections are built in the constructor.
        /// </summary>
        [NonSerialized] private EventCollection mResponsibleEvents;
        [NonSerialized] private ActivityGroupCollection mResponsibleActivityGroups;
        [NonSerialized] private ActivityGroupCollection mAssociatedActivityGroups;
        [NonSerialized] private Project mProject;

        /// <summary>
        /// Starts as "" and the Name setter turns null into "", so ToString and CompareTo always
        /// find a non-null name.
        /// </summary>
        private string mName = "";
        private string mRole;
        /// <summary>
        /// A new contact starts as a Normal contact and a project-team member at full allocation.
        /// </summary>
        private eContactType mType = eContactType.Normal;
        private bool mContactListHidden;
        private bool mActionListOverTimeHidden;
        private string mComment;
        private string mDepartment;
        private string mCompany;
        private string mJobTitle;
        private string mOfficePhone;
        private string mMobilePhone;
        private string mHomePhone;
        private bool mProjectTeam = true;
        private bool mProjectManager;
        private bool mProjectSponsor;
        private bool mStakeholder;
        private bool mSteeringCommittee;
        /// <summary>
        /// Kept within 0 to 100 by the NominalAllocation setter. The default of 100 is the upper
        /// bound.
        /// </summary>
        private int mNominalAllocation = 100;
        private string mEmailAddress;
        private string mOfficeFax;
        private string mPostalAddress;

        //STORAGE END---------------------------------------

        /// <summary>
        /// Creates a new empty Contact object, assigns a new Guid to it.
        /// </summary>
        public Contact()
            : this(Guid.Empty)
        {
        }

        /// <summary>
        /// Creates a new empty Contact object, assigns the given Guid to it.
        /// </summary>
        public Contact(Guid xiGuid)
            : base(xiGuid)
        {
            Trace.Write(eTraceLevel.INFO, "Anfang Constructor");

            // Each collection is given its relationship kind and this contact as owner, so it
            // knows which side of the link it belongs to.
            mResponsibleActivityGroups =
                new ActivityGroupCollection(eRelationship.ActivityGroupHasResponsibleContact, this);
            mResponsibleEvents = new EventCollection(eRelationship.EventHasResponsibleContact, this);

            // mId comes from the base class, so the base constructor has already run by this
            // point. The contact-list saved value starts at int.MaxValue, unlike the other three.
            mActionListOverTimeCurrentUDSO = mId;
            mActionListOverTimeSavedUDSO = mId;
            mContactListCurrentUDSO = mId;
            mContactListSavedUDSO = int.MaxValue;

            Trace.Write(eTraceLevel.INFO, "Ende Constructor");
        }

        /// <summary>
        /// The ALOTUDSO paste context is tied to this property, while the NoUpdate and Saved
        /// variants are marked Ignore.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.ALOTUDSO, typeof (Contact))]
        [XmlIgnore]
        public int ActionListOverTimeCurrentUDSO
        {
            get { return mActionListOverTimeCurrentUDSO; }
            set
            {
                // The old value is captured before UpdateUDSOs runs, because both that call and
                // the change event need it.
                int vTemp = mActionListOverTimeCurrentUDSO;

                // UpdateUDSOs receives all contacts of the current project, this contact, the
                // requested and old values, the FieldInfo of the saved field and the property
                // name. The field is found by name, so renaming mActionListOverTimeSavedUDSO
                // breaks this lookup. The result of the call is stored, not the requested value.
                mActionListOverTimeCurrentUDSO = UpdateUDSOs(Interface.Instance.CurrentProject.Contacts, this,
                                                             value, vTemp, typeof (Contact).GetField("mActionListOverTimeSavedUDSO",
                                                                                                     BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public),
                                                             "ActionListOverTimeCurrentUDSO");

                // The event reports the value UpdateUDSOs returned, which can differ from the
                // value that was assigned.
                ChangeEventFire("ActionListOverTimeCurrentUDSO", vTemp, mActionListOverTimeCurrentUDSO);
            }
        }

        /// <summary>
        /// Assigns the value directly, without UpdateUDSOs or touching other contacts. It raises
        /// the same event name as the updating setter, so listeners cannot tell the two apart.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [XmlIgnore]
        public int ActionListOverTimeCurrentUDSONoUpdate
        {
            get { return mActionListOverTimeCurrentUDSO; }
            set
            {
                int vTemp = mActionListOverTimeCurrentUDSO;
                mActionListOverTimeCurrentUDSO = value;

                ChangeEventFire("ActionListOverTimeCurrentUDSO", vTemp, value);
            }
        }

        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        public int ActionListOverTimeSavedUDSO
        {
            get { return mActionListOverTimeSavedUDSO; }
            set
            {
                int vTemp = mActionListOverTimeSavedUDSO;
                mActionListOverTimeSavedUDSO = value;

                // current is immer Saved
                mActionListOverTimeCurrentUDSO = value;

                // Only the Saved change is announced. The current value changed silently on the
                // line above.
                ChangeEventFire("ActionListOverTimeSavedUDSO", vTemp, value);
            }
        }

        /// <summary>
        /// Works like ActionListOverTimeCurrentUDSO, but for the contact-list pair. UpdateUDSOs
        /// gets the FieldInfo of mContactListSavedUDSO here.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.ContactListUDSO, typeof (Contact))]
        [XmlIgnore]
        public int ContactListCurrentUDSO
        {
            get { return mContactListCurrentUDSO; }
            set
            {
                int vTemp = mContactListCurrentUDSO;

                // The field name string must match mContactListSavedUDSO exactly, since GetField
                // looks it up by name.
                mContactListCurrentUDSO = UpdateUDSOs(Interface.Instance.CurrentProject.Contacts, this, value, vTemp,
                                                      typeof (Contact)
                                                           .GetField("mContactListSavedUDSO",
                                                                     BindingFlags.NonPublic | BindingFlags.Instance |
                                                                     BindingFlags.Public),
                                                      "ContactListCurrentUDSO");

                ChangeEventFire("ContactListCurrentUDSO", vTemp, mContactListCurrentUDSO);
            }
        }

        /// <summary>
        /// Direct assignment with a change event but no UpdateUDSOs call.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [XmlIgnore]
        public int ContactListCurrentUDSONoUpdate
        {
            get { return mContactListCurrentUDSO; }
            set
            {
                int vTemp = mContactListCurrentUDSO;
                mContactListCurrentUDSO = value;

                ChangeEventFire("ContactListCurrentUDSO", vTemp, value);
            }
        }

        /// <summary>
        /// Direct assignment with no UpdateUDSOs call and no change event, so no listener learns of
        /// the change.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [XmlIgnore]
        public int ContactListCurrentUDSONoEventsOrUpdate
        {
            get { return mContactListCurrentUDSO; }
            set { mContactListCurrentUDSO = value; }
        }

        /// <summary>
        /// Unlike ActionListOverTimeSavedUDSO, this setter raises no event and leaves the current
        /// value as it is.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        public int ContactListSavedUDSO
        {
            get { return mContactListSavedUDSO; }
            set { mContactListSavedUDSO = value; }
        }

        /// <summary>
        /// Returns a string that presents the Contact-object.
        /// </summary>
        /// <returns>A string that presents the Contact-object.</returns>
        public override string ToString()
        {
            Trace.Write(eTraceLevel.INFO, "Anfang");
            Trace.Write(eTraceLevel.INFO, "Ende");

            // Returns the name, which can be "" but never null.
            return mName;
        }

        #region Datenelemente

        /// <summary>
        /// Unlike the other data properties, setting Type raises no change event.
        /// </summary>
        public eContactType Type
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mType;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");

                mType = value;
            }
        }


        /// <summary>
        /// Both reading and writing go to the static field, so setting it through any instance
        /// replaces the cache for all contacts.
        /// </summary>
        protected override HybridDictionary RelationshipCache
        {
            get { return mRelationshipCache; }
            set { mRelationshipCache = value; }
        }

        /// <summary>
        /// Each Internal property ties a backing field to an eRelationship value through its
        /// Relationship attribute. Among the four, only ContactHasProject passes true as the
        /// attribute's second argument.
        /// </summary>
        [Relationship(eRelationship.EventHasResponsibleContact, false)]
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [Obsolete]
        protected EventCollection ResponsibleEventsInternal
        {
            get { return mResponsibleEvents; }
            set { mResponsibleEvents = value; }
        }

        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [Obsolete]
        [Relationship(eRelationship.ActivityGroupHasResponsibleContact, false)]
        protected ActivityGroupCollection ResponsibleActivityGroupsInternal
        {
            get { return mResponsibleActivityGroups; }
            set { mResponsibleActivityGroups = value; }
        }

        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [Relationship(eRelationship.ActivityGroupHasContacts, false)]
        [Obsolete]
        protected ActivityGroupCollection AssociatedActivityGroupsInternal
        {
            get { return mAssociatedActivityGroups; }
            set { mAssociatedActivityGroups = value; }
        }

        /// <summary>
        /// The project link is the one that the public Project setter changes through
        /// UpdateRelationship.
        /// </summary>
        [Relationship(eRelationship.ContactHasProject, true)]
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Contact))]
        [Obsolete]
        protected Project ProjectInternal
        {
            get { return mProject; }
            set { mProject = value; }
        }

        #endregion


        #region Properties

        /// <summary>
        /// The IContactRO members return the same collection objects, typed as their read-only
        /// interfaces.
        /// </summary>
        [XmlIgnore]
        IActivityGroupCollectionRO IContactRO.AssociatedActivityGroups
        {
            get { return mAssociatedActivityGroups; }
        }

        [XmlIgnore]
        IActivityGroupCollectionRO IContactRO.ResponsibleActivityGroups
        {
            get { return mResponsibleActivityGroups; }
        }

        [XmlIgnore]
        IProjectRO IContactRO.Project
        {
            get { return mProject; }
        }

        IEventCollectionRO IContactRO.ResponsibleEvents
        {
            get { return mResponsibleEvents; }
        }

        /// <summary>
        /// A null name is stored as "". The event then reports "" as the new value, not null.
        /// </summary>
        public string Name
        {
            get { return mName; }
            set
            {
                if (value == null)
                    value = "";

                string vOldName = mName;
                mName = value;
                ChangeEventFire("Name", vOldName, value);
            }
        }

        public string Comment
        {
            get { return mComment; }
            set
            {
                string vOld = mComment;
                mComment = value;
                ChangeEventFire("Comment", vOld, value);
            }
        }

        /// <summary>
        /// Indecates if a contact should be exported into the project specific contacts.
        /// It could be possible that a user has some contacts in his list that does not belong to a project.
        /// We don't want to export this contacts when exporting the project.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Hidden, typeof(Contact))]
        public bool ContactListHidden
        {
            // Marked for the Hidden paste context. Setting it raises a change event with the old
            // and new flag.
            get { return mContactListHidden; }
            set
            {
                bool vDummy = mContactListHidden;
                mContactListHidden = value;
                ChangeEventFire("ContactListHidden", vDummy, value);
            }
        }

        /// <summary>
        /// Special usage of Contact class: dummy contact indicating WHEN the data was typed.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Hidden, typeof(Contact))]
        public bool ActionListOverTimeHidden
        {
            get { return mActionListOverTimeHidden; }
            set
            {
                bool vDummy = mActionListOverTimeHidden;
                mActionListOverTimeHidden = value;
                // The event is raised under "ActionListHidden", not the property's name, so
                // listeners have to match that string.
                ChangeEventFire("ActionListHidden", vDummy, value);
            }
        }

        public string Role
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mRole;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                String vRoleOld = mRole;

                mRole = value;

                ChangeEventFire("Role", vRoleOld, value);
            }
        }

        public string Department
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mDepartment;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vDepartmentOld = mDepartment;

                mDepartment = value;

                ChangeEventFire("Department", vDepartmentOld, value);
            }
        }

        public string Company
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mCompany;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vCompanyOld = mCompany;

                mCompany = value;

                ChangeEventFire("Company", vCompanyOld, value);
            }
        }

        public string JobTitle
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mJobTitle;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vJobTitleOld = mJobTitle;

                mJobTitle = value;

                ChangeEventFire("JobTitle", vJobTitleOld, value);
            }
        }

        public string OfficePhone
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mOfficePhone;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vOfficePhoneOld = mOfficePhone;

                mOfficePhone = value;

                ChangeEventFire("OfficePhone", vOfficePhoneOld, value);
            }
        }

        public string MobilePhone
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mMobilePhone;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vMobilePhoneOld = mMobilePhone;

                mMobilePhone = value;

                ChangeEventFire("MobilePhone", vMobilePhoneOld, value);
            }
        }

        public string HomePhone
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mHomePhone;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vHomePhoneOld = mHomePhone;

                mHomePhone = value;

                ChangeEventFire("HomePhone", vHomePhoneOld, value);
            }
        }

        public string EmailAddress
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mEmailAddress;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vEmailAddressOld = mEmailAddress;

                mEmailAddress = value;

                // The event name here is "EMailAddress", which differs in case from
                // EMAIL_ADDRESS_PROPERTY ("EmailAddress").
                ChangeEventFire("EMailAddress", vEmailAddressOld, value);
            }
        }

        public string PostalAddress
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mPostalAddress;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vPostalAddressOld = mPostalAddress;

                mPostalAddress = value;

                ChangeEventFire("PostalAddress", vPostalAddressOld, value);
            }
        }

        public string OfficeFax
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mOfficeFax;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                string vOfficeFaxOld = mOfficeFax;

                mOfficeFax = value;

                ChangeEventFire("OfficeFax", vOfficeFaxOld, value);
            }
        }

        public bool ProjectTeam
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mProjectTeam;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                bool vProjectTeamOld = mProjectTeam;

                mProjectTeam = value;

                ChangeEventFire("ProjectTeam", vProjectTeamOld, value);
            }
        }

        public bool Stakeholder
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mStakeholder;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                bool vStakeholderOld = mStakeholder;

                mStakeholder = value;

                ChangeEventFire("Stakeholder", vStakeholderOld, value);
            }
        }

        public bool ProjectManager
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mProjectManager;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                bool vProjectManagerOld = mProjectManager;

                mProjectManager = value;

                ChangeEventFire("ProjectManager", vProjectManagerOld, value);
            }
        }

        public bool ProjectSponsor
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mProjectSponsor;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                bool vProjectSponsorOld = mProjectSponsor;

                mProjectSponsor = value;

                ChangeEventFire("ProjectSponsor", vProjectSponsorOld, value);
            }
        }

        public int NominalAllocation
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mNominalAllocation;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                int vNominalAllocationOld = mNominalAllocation;

                // Values are clamped into 0..100. For example, 42 is kept, -5 becomes 0, and both
                // 100 and 150 become 100 through the else branch.
                if (value >= 0 && value < 100)
                    mNominalAllocation = value;
                else
                {
                    if (value < 0)
                        mNominalAllocation = 0;
                    else
                        mNominalAllocation = 100;
                }

                // The event carries the value that was passed in, not the clamped one. Setting 150
                // reports 150 while 100 is stored.
                ChangeEventFire("NominalAllocation", vNominalAllocationOld, value);
            }
        }

        /// <summary>
        /// Use contact as steering committee member, human relations/administrator.
        /// Ignore it if you are not italian.
        /// </summary>
        public bool SteeringCommittee
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE, "Anfang");

                return mSteeringCommittee;
            }
            set
            {
                Trace.Write(eTraceLevel.SetterEntry, "Anfang");
                bool vSteeringCommitteeOld = mSteeringCommittee;

                mSteeringCommittee = value;

                ChangeEventFire("SteeringCommittee", vSteeringCommitteeOld, value);
            }
        }

        [XmlIgnore]
        public ActivityGroupCollection AssociatedActivityGroups
        {
            get { return mAssociatedActivityGroups; }
        }

        [XmlIgnore]
        public ActivityGroupCollection ResponsibleActivityGroups
        {
            get { return mResponsibleActivityGroups; }
        }

        /// <summary>
        /// The Parent paste context is tied to this property.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Parent, typeof (Contact))]
        [XmlIgnore]
        public Project Project
        {
            get { return mProject; }
            // The setter does not write mProject itself. It calls UpdateRelationship with
            // ContactHasProject, and the getter reads whatever mProject holds afterwards.
            set { UpdateRelationship(eRelationship.ContactHasProject, value); }
        }

        #endregion


        #region Events

        /// <summary>
        /// The new modifier hides the base method. It is reached only through a Contact-typed
        /// reference, and it uses the static handler that is shared by all contacts.
        /// </summary>
        internal new void CreateEventFire()
        {
            // With no handler attached, the method does nothing.
            if (OnObjectCreated != null)
            {
                OnObjectCreated(this, new DataObjectCreatedEventArgs(this));
            }
        }

        [XmlIgnore]
        public static ObjectCreatedEventHandler OnObjectCreated
        {
            get { return mOnObjectCreated; }
            set { mOnObjectCreated = value; }
        }

        #endregion

        /// <summary>
        /// Contacts are ordered by their Name strings. For example, "Adam" sorts before "Berta".
        /// </summary>
        public override int CompareTo(object obj)
        {
            // Name is never null, so the string comparison always has an instance to call on. The
            // other contact's name is likewise non-null.
            if (obj is Contact)
                return Name.CompareTo(((Contact) obj).Name);

            // A null argument also lands here, because null is not a Contact.
            throw new ArgumentException("Error: Non-Contact Object was compared");
        }
    }
}
