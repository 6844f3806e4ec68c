/*
 * Models one sub activity group inside an activity group: a title, day-only working and baseline
 * dates, a type, an optional responsible contact and a collection of events bound back to it.
 * Links to the parent group, the contact and the events are carried by protected Internal
 * properties with Relationship attributes, while the public ActivityGroup setter goes through
 * UpdateRelationship. Date setters drop the time of day before storing the value and firing the
 * change event. When no contact of its own is linked, the contact comes from the parent activity
 * group. ToString and CompareTo also rely on the parent.
 */
using System;
using System.Xml.Serialization;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Objects
{
	[Serializable()]
	public class SubActivityGroup : ProjectDataObjectBase, IProjectDataObjectBaseRO, ISubActivityGroupRO
	{
		#region Static Variables
		/// <summary>
		/// Static, so one relationship cache serves every SubActivityGroup through the
		/// RelationshipCache override.
		/// </summary>
		protected static  System.Collections.Specialized.HybridDictionary mRelationshipCache;

		/// <summary>
		/// Static, so one handler list serves every SubActivityGroup; it is read and written
		/// through OnObjectCreated.
		/// </summary>
		[NonSerialized()]
		protected static DataObjectBase.ObjectCreatedEventHandler mOnObjectCreated;
		#endregion

		#region Constructor
		public SubActivityGroup () : this(Guid.Empty)
		{}

		public SubActivityGroup(Guid xiGuid) : base(xiGuid)
		{
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FX_SUB_ACTIVITY_GROUP_|ctor");
			// The event collection is bound to this group by EventHasSubActivityGroup, the same
			// relationship EventsInternal carries.
			mEvents = new EventCollection(eRelationship.EventHasSubActivityGroup, this);
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FE_SUB_ACTIVITY_GROUP_|ctor");
		}
		#endregion

		#region Private Variables
		String mTitle = "";
		DateTime mStartDate;
		DateTime mEndDate;
		DateTime mBaselineStartDate;
		DateTime mBaselineEndDate;
		[NonSerialized()]
		ActivityGroup mActivityGroup;
		[NonSerialized()]
		Contact mResponsibleContact;
		/// <summary>
		/// Not serialized; ResponsibleContactId returns it only when no Contact object is linked.
		/// </summary>
		[NonSerialized()]
		int mResponsibleContactId;
		EventCollection mEvents;
		eSubActivityGroupType mType;
		#endregion

		protected override System.Collections.Specialized.HybridDictionary RelationshipCache
		{
			get
			{
				return SubActivityGroup.mRelationshipCache;
			}
			set
			{
				SubActivityGroup.mRelationshipCache = value;
			}
		}

		[Relationship(eRelationship.SubActivityGroupHasActivityGroup, true)]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		[Obsolete]
		protected ActivityGroup ActivityGroupInternal
		{
			get
			{
				return mActivityGroup;
			}
			set
			{
				mActivityGroup = value;
			}
		}

		[Obsolete]
		[Relationship(eRelationship.SubActivityGroupHasResponsibleContact, false)]
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		protected Contact ResponsibleContactInternal
		{
			get
			{
				return mResponsibleContact;
			}
			set
			{
				mResponsibleContact = value;
			}
		}

		[Obsolete]
		[Relationship(eRelationship.EventHasSubActivityGroup, false)]
		protected EventCollection EventsInternal
		{
			get
			{
				return mEvents;
			}
			set
			{
				mEvents = value;
			}
		}

		/// <summary>
		/// Raises the static creation event for this instance and does nothing when no handler is
		/// set; it is internal, so it can only be called from within this assembly.
		/// </summary>
		internal void CreateEventFire()
		{
			if (OnObjectCreated != null)
			{
				OnObjectCreated(this, new DataObjectCreatedEventArgs(this));
			}
		}

		/// <summary>
		/// Fired when a new SubActivityGroup instance is created - see Interface for handler.
		/// </summary>
		[XmlIgnore()]
		public static DataObjectBase.ObjectCreatedEventHandler OnObjectCreated
		{
			get
			{
				return mOnObjectCreated;
			}
			set
			{
				mOnObjectCreated = value;
			}
		}

		public String Title	
		{
			get
			{
				return this.mTitle;
			}
			set
			{
				String ValueBeforeChange = this.mTitle;
				this.mTitle = value;
				this.ChangeEventFire("Title", ValueBeforeChange, value);
			}
		}

		public System.DateTime StartDate
		{
			get
			{
				return this.mStartDate;
			}
			set
			{
				DateTime lValueBeforeChange = this.mStartDate;
				// Only the date part is kept, and the event reports the stored value, so 14:30 on
				// a given day is stored and announced as midnight of that day.
				this.mStartDate = value.Date;
				this.ChangeEventFire("StartDate", lValueBeforeChange, this.mStartDate);
			}
		}

		public System.DateTime EndDate
		{
			get
			{
				return this.mEndDate;
			}
			set
			{
				DateTime ValueBeforeChange = this.mEndDate;
				this.mEndDate = value.Date;
				this.ChangeEventFire("EndDate", ValueBeforeChange, this.mEndDate);
			}
		}
	
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		public System.DateTime BaselineStartDate
		{
			get
			{
				return this.mBaselineStartDate;
			}
			set
			{
				DateTime lValueBeforeChange = this.mBaselineStartDate;
				this.mBaselineStartDate = value.Date;
				this.ChangeEventFire("BaselineStartDate", lValueBeforeChange, this.mBaselineStartDate);
			}
		}

		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		public System.DateTime BaselineEndDate
		{
			get
			{
				return this.mBaselineEndDate;
			}
			set
			{
				DateTime ValueBeforeChange = this.mBaselineEndDate;
				this.mBaselineEndDate = value.Date;
				this.ChangeEventFire("BaselineEndDate", ValueBeforeChange, this.mBaselineEndDate);
			}
		}
	
		[ContextSpecificPaste(ePasteContext.Parent, typeof(SubActivityGroup))]
		[XmlIgnore()]
		public ActivityGroup ActivityGroup
		{
			get
			{
				return this.mActivityGroup;
			}
			set
			{
				// Handled by UpdateRelationship; in this class only ActivityGroupInternal writes
				// mActivityGroup.
				this.UpdateRelationship(eRelationship.SubActivityGroupHasActivityGroup, value);
			}
		}

		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		public EventCollection Events
		{
			get
			{
				return this.mEvents;
			}
		}

		/// <summary>
		/// Returns the parent activity group's title, or an empty string when there is no parent;
		/// the group's own Title is not used.
		/// </summary>
		public override string ToString()
		{
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FX_SUB_ACTIVITY_GROUP_|ToString_");
			if (this.ActivityGroup != null)
			{
				Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FE_SUB_ACTIVITY_GROUP_|ToString_");

				return this.ActivityGroup.Title;
			}
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FE_SUB_ACTIVITY_GROUP_|ToString_");
			return "";
		}

		public eSubActivityGroupType Type
		{
			get
			{
				Trace.Write(eTraceLevel.RECORD_PROPERTY_GETS, "_SUB_ACTIVITY_GROUP_|Type");
				return mType;
			}
			// Unlike the other setters here, this one stores the value without raising a change
			// event.
			set
			{
				Trace.Write(eTraceLevel.RECORD_PROPERTY_SETS, "_SUB_ACTIVITY_GROUP_|Type");
				mType = value;
			}
		}

		[XmlIgnore()]
		public IContactRO ResponsibleContact
		{
			// A directly linked contact wins; otherwise the parent group's contact is used, and
			// null is returned when there is no parent.
			get
			{
				if (mResponsibleContact == null)
				{
					//If this SubActivityGroup has not been initialised with a Contact object, return the
					//ResponsibleContact of the ActivityGroup it belongs to.
					if (this.ActivityGroup == null)
					{
						return null;
					}
					else
					{
						return this.ActivityGroup.ResponsibleContact;
					}
				}
				else
				{
					return mResponsibleContact;
				}
			}
		}
		
		[ContextSpecificPaste(ePasteContext.Ignore, typeof(SubActivityGroup))]
		public int ResponsibleContactId
		{
			// Prefers the linked contact's Id and falls back to the stored id only when no contact
			// is linked; the setter writes only that stored id, so it has no visible effect while
			// a contact is linked.
			get
			{
				int lResult;
				if (mResponsibleContact != null)
					lResult = mResponsibleContact.Id;
				else
					lResult = mResponsibleContactId;

				return lResult;
			}
			set
			{
				mResponsibleContactId = value;
			}

		}

		[XmlIgnore()]
		IActivityGroupRO ISubActivityGroupRO.ActivityGroup
		{
			get
			{
				return (IActivityGroupRO)this.mActivityGroup;
			}
		}

		IEventCollectionRO ISubActivityGroupRO.Events
		{
			get
			{
				return (IEventCollectionRO)this.mEvents;
			}
		}

		#region Overriden Base Methods
		/// <summary>
		/// Orders groups by their parent activity groups, so two groups in the same parent compare
		/// as equal parents do. A missing parent on either side throws DataModelCorruptException,
		/// and an argument that is not a SubActivityGroup throws ArgumentException.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj is SubActivityGroup)
			{
				if (this.ActivityGroup == null || ((SubActivityGroup)obj).ActivityGroup == null)
				{
					throw new DataModelCorruptException(eExceptionSeverity.ERROR_BLOCKS_SAVE, "ActivityGroup is null");
				}
				return this.ActivityGroup.CompareTo(((SubActivityGroup)obj).ActivityGroup);
			}
			throw new System.ArgumentException("Object is not SubActivityGroup");
		}
		#endregion

	}
}
