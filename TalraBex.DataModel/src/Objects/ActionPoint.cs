/*
 * Holds an action point in the project data: description, due date, responsible contact, status
 * with colour, performance and an optional link to an issue. Public setters store the new value
 * and then raise a change event carrying the old and new values; the issue link is set through the
 * base relationship mechanism instead. The Issue* properties forward reads and writes to the
 * linked issue, and return fixed defaults and ignore writes when no issue is linked. Read-only
 * access goes through explicit IActionPointRO members over the same fields. The created-object
 * handler and the relationship cache are static, so they are shared by every instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Specialized;
using TalraBex.Common;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Objects
{
	[Serializable]
	[XmlType("ActionPoint")]
	public class ActionPoint : ProjectDataObjectBase, IProjectDataObjectBaseRO, IActionPointRO
	{
		// Action points are sorted by id: the name of that property.
		public const string PROPERTY_ACTION_POINT_ID_NAME = "Id";

		/// <summary>
		/// The contact object takes priority; mResponsibleContactId is only reported when no
		/// contact object is attached.
		/// </summary>
		protected Contact	mResponsibleContact;
		protected eColour mStatusColour;
		protected Common.eStatus mStatus;

		protected int	mResponsibleContactId;

		protected bool mIssueLogHidden = false;
		
		[field: NonSerialized()]
		private Issue mIssue;						// An issue can be associated with an actionpoint, but not vice-versa.
		private bool mNewIssueRequired;				// flag to indicate that an new issue will be created, 
													// whether or not this action has any associated issue.
		[field: NonSerialized()]
		protected static	ObjectCreatedEventHandler	mOnObjectCreated;

		/// <summary>
		/// Static, so one cache serves all ActionPoints; it starts null and reaches the base class
		/// through the RelationshipCache override.
		/// </summary>
		[field: NonSerialized()]
		protected static  HybridDictionary mRelationshipCache = null;

		/// <summary>
		/// Delegates with Guid.Empty, so defaults set in the other constructor also apply here.
		/// </summary>
		public ActionPoint() : this(Guid.Empty)
		{
		}

		protected	string	mActionDescription	= "";
		/// <summary>
		/// Field initialisers run before the constructor body, so this MinValue is replaced with
		/// DateTime.Now whenever an instance is constructed.
		/// </summary>
		protected	DateTime mDueDate	= DateTime.MinValue;
		protected	ePerformance mPerformance = ePerformance.None;

		public ActionPoint(Guid xiGuid) : base(xiGuid)
		{
			mDueDate		= DateTime.Now;
			mStatus			= Common.eStatus.NotYetStarted;
			mStatusColour	= eColour.Green;
		}


		#region IActionPointRO implementation
		/// <summary>
		/// Explicit IActionPointRO members are visible only through the interface; they read the
		/// fields directly and raise no events.
		/// </summary>
		int TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.Id
		{
			get { return mId; }
		}

		string TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.ActionDescription
		{
			get { return mActionDescription; }
		}

		DateTime TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.DueDate
		{
			get { return mDueDate; }
		}

		IIssueRO TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.Issue
		{
			get { return mIssue; }
		}

		string TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueName
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Name; 
				}
				else
				{
					return "";
				}
			}
		}

		DateTime TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueDateRaised
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.DateRaised;
				}
				else
				{
					// With no issue linked, this falls back to the start date of the current
					// project's activity group through the static Interface instance.
					return Interface.Instance.CurrentProject.PPActivityGroup.StartDate;
				}
			}
		}

		IBulletCollectionRO TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueBullets
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Bullets; 
				}
				else
				{
					return null;
				}
			}
		}

		IContactRO TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueResponsibleContact
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.ResponsibleContact;
				}
				else
				{
					// With no issue linked, the action point's own contact is returned instead of
					// null.
					return mResponsibleContact;
				}
			}
		}

		eIssueImpact TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueImpact
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Impact;
				}
				else
				{
					return eIssueImpact.Null;
				}
			}
		}

		eIssueStatus TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueStatus
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Status;
				}
				else
				{
					return eIssueStatus.Null;
				}
			}
		}

		IContactRO TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.ResponsibleContact
		{
			get { return mResponsibleContact; }
		}

		TalraBex.Common.eStatus TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.Status
		{
			get { return mStatus; }
		}

		eColour TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.StatusColour
		{
			get { return mStatusColour; }
		}

		bool TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.IssueLogHidden
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.IssueLogHidden;
				}
				else
				{
					return false;
				}
			}
		}

		int IActionPointRO.IssueLogCurrentUDSO
		{
			get
			{
				if (mIssue != null)
					return mIssue.IssueLogCurrentUDSO;
				// -1 marks that there is no linked issue to take the value from.
				return -1;
			}
		}

		ePerformance TalraBex.DataModel.Objects.ReadOnly.IActionPointRO.Performance
		{
			get
			{
				return mPerformance;
			}
		}

		#endregion

		public string ActionDescription
		{
			get { return mActionDescription; }
			set 
			{
				// The old value is captured before the overwrite so the event can report both. The
				// event fires even when the new value equals the old one.
				string lOldActionDescription = mActionDescription;
				mActionDescription = value;
				ChangeEventFire("ActionDescription", lOldActionDescription, value);
			}
		}

		public DateTime DueDate
		{
			get { return mDueDate; }
			set 
			{
				DateTime lOldDueDate = mDueDate;
				mDueDate = value;
				ChangeEventFire("DueDate", lOldDueDate, value);
			}
		}

		[XmlIgnore]
		[PasteToExistingObject(true)]
		public Contact ResponsibleContact
		{
			get { return mResponsibleContact; }
			set 
			{
				Contact lOldResponsibleContact = mResponsibleContact;
				mResponsibleContact = value;
				ChangeEventFire("ResponsibleContact", lOldResponsibleContact, value);
			}
		}

		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public int ResponsibleContactId
		{
			get 
			{ 
				// Prefers the live contact's id, so a stale stored id is hidden whenever a contact
				// object is attached.
				if( mResponsibleContact != null )
					return mResponsibleContact.Id;
				return mResponsibleContactId;
			}
			// Writes only the stored id and raises no event. With a contact attached, the getter
			// keeps returning that contact's id.
			set { mResponsibleContactId = value; }
		}

		public Common.eStatus Status
		{
			get { return mStatus; }
			set 
			{
				Common.eStatus lOldStatus = mStatus;
				mStatus = value;
				ChangeEventFire("Status", lOldStatus, value);
			}
		}

		public eColour StatusColour
		{
			get { return mStatusColour; }
			set 
			{
				eColour lOldStatusColour = mStatusColour;
                mStatusColour = value;

				ChangeEventFire("StatusColour", lOldStatusColour, value);
			}
		}

		[XmlIgnore]
		public StatusAndColour StatusAndColour
		{
			get 
			{
				Trace.Write (eTraceLevel.Detailed, "ActionPoint.StatusAndColour get");
				// Returns a new snapshot on each read; changing it has no effect on this object
				// unless it is assigned back.
				return new StatusAndColour(mStatus, mStatusColour);
			}
			set 
			{
				// Goes through the public setters, so two change events fire: Status first, then
				// StatusColour.
				this.Status			= value.Status;
				this.StatusColour	= value.StatusColour;
			}
		}

		public ePerformance Performance
		{
			get { return mPerformance; }
			set
			{
				ePerformance lTempPerformance = mPerformance;
				mPerformance = value;
				ChangeEventFire ("Performance", lTempPerformance, value);
			}
		}

		[ContextSpecificPaste (ePasteContext.Parent, typeof(ActionPoint))] 
		[XmlIgnore]
		public Issue Issue
		{
			get { return mIssue; }
			set 
			{
				// Routed through the base relationship update rather than assigning mIssue, so
				// linking is handled by the ActionPointHasIssue relationship logic.
				UpdateRelationship (eRelationship.ActionPointHasIssue, value);
			}
		}

		#region Methods  / properties added for the sake of the XML schema / serialisation 

		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		[XmlIgnore]
		public bool NewIssueRequired
		{
			get { return mNewIssueRequired; }
			// A plain flag with no change event.
			set { mNewIssueRequired = value; }
		}

		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		[Relationship(eRelationship.ActionPointHasIssue, true)]
		[Obsolete]
		protected Issue IssueInternal
		{
			// Marked as the ActionPointHasIssue relationship accessor; it reads and writes mIssue
			// directly, with no event.
			get { return mIssue;  }
			set { mIssue = value; }
		}

		[XmlIgnore()]
		[ContextSpecificPaste(ePasteContext.Hidden, typeof(ActionPoint))]
		public bool IssueLogHidden
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.IssueLogHidden;
				}
				else
				{
					return false;
				}
			}
			set 
			{
				// Without a linked issue the value is dropped, and the getter keeps returning
				// false.
				if (mIssue != null)
				{
					mIssue.IssueLogHidden = value;
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public string IssueName
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Name; 
				}
				else
				{
					return "";
				}
			}
			set 
			{
				if (mIssue != null)
				{ 
					// Comparing first means the issue's setter runs only on a real change; the
					// setters below follow the same pattern and drop writes when no issue is
					// linked.
					if (mIssue.Name != value)
					{
						mIssue.Name = value;
					}
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public DateTime IssueDateRaised
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.DateRaised;
				}
				else
				{
					return Interface.Instance.CurrentProject.PPActivityGroup.StartDate;
				}
			}
			set 
			{
				if (mIssue != null)
				{ 
					if (mIssue.DateRaised != value)
					{
						mIssue.DateRaised = value;
					}
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public BulletCollection IssueBullets
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Bullets; 
				}
				else
				{
					return null;
				}
			}
		}

		[Relationship(eRelationship.BulletHasParent, false)]
		[XmlIgnore]
		protected BulletCollection BulletsInternal
		{
			// Exposes the issue's bullets for the BulletHasParent relationship, or null when no
			// issue is linked.
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Bullets; 
				}
				else
				{
					return null;
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public Contact IssueResponsibleContact
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.ResponsibleContact;
				}
				else
				{
					return mResponsibleContact;
				}
			}
			set 
			{
				if (mIssue != null)
				{ 
					if (mIssue.ResponsibleContact != value)
					{
						mIssue.ResponsibleContact = value;
					}
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public eIssueImpact IssueImpact
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Impact;
				}
				else
				{
					return eIssueImpact.Null;
				}
			}
			set 
			{
				if (mIssue != null)
				{ 
					if (mIssue.Impact != value)
					{
						mIssue.Impact = value;
					}
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public eIssueStatus IssueStatus
		{
			get 
			{
				if (mIssue != null)
				{
					return mIssue.Status;
				}
				else
				{
					return eIssueStatus.Null;
				}
			}
			set 
			{
				if (mIssue != null)
				{ 
					if (mIssue.Status != value)
					{
						mIssue.Status = value;
					}
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public int IssueLogCurrentUDSO
		{
			get
			{
				if (mIssue != null)
					return mIssue.IssueLogCurrentUDSO;
				return -1;
			}
			set
			{
				if (mIssue != null)
				{
					if (mIssue.IssueLogCurrentUDSO != value)
						mIssue.IssueLogCurrentUDSO = value;
				}
			}
		}

		[XmlIgnore]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
		public int IssueLogCurrentUDSONoEventsOrUpdate
		{
			get
			{
				// Reads the issue's normal value; only the setter uses the issue's no-events
				// variant.
				if (mIssue != null)
					return mIssue.IssueLogCurrentUDSO;
				return -1;
			}
			set
			{
				if (mIssue != null)
				{
					if (mIssue.IssueLogCurrentUDSONoEventsOrUpdate != value)
						mIssue.IssueLogCurrentUDSONoEventsOrUpdate = value;
				}
			}
		}

        [ContextSpecificPaste(ePasteContext.Ignore, typeof(ActionPoint))]
        [XmlIgnore]
        public int IssueLogSavedUDSO
        {
            get
            {
                if (mIssue != null)
                    return mIssue.IssueLogSavedUDSO;
                return -1;
            }
            set
            {
                if (mIssue != null)
                {
                    if (mIssue.IssueLogSavedUDSO != value)
                        mIssue.IssueLogSavedUDSO = value;
                }
            }
        }

		#endregion

		#region Event - client can register for a notification when a new is created. Primarily used by the xml data layer

		internal void CreateEventFire()
		{
			// The handler is static, so a subscriber is told about the creation of every
			// ActionPoint, with the new object as both sender and event payload.
			if( OnObjectCreated != null )
				OnObjectCreated (this, new DataObjectCreatedEventArgs (this));
		}

		[XmlIgnore]
		public static ObjectCreatedEventHandler OnObjectCreated
		{
			get { return mOnObjectCreated; }
			set { mOnObjectCreated = value; }
		}

		protected override HybridDictionary RelationshipCache
		{
			get { return mRelationshipCache; }
			set { mRelationshipCache = value; }
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Orders action points by description using string comparison. Any other argument,
		/// including null, throws ArgumentException.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj is ActionPoint)
			{
                return this.ActionDescription.CompareTo(((ActionPoint)obj).ActionDescription);
			}
			else
			{
				throw new ArgumentException("object is not an actionPoint");
			}
		}
		#endregion
	}
}
