/*
 * Holds one project event (an action, meeting or milestone) with its dates, status, priority,
 * contact, description bullets, export records and display flags, and many setters report old and
 * new values through ChangeEventFire. Status is tied to event type: StatusValidForEventType
 * decides which statuses fit a type, and both the EventType setter and UpdateStatusAfterLoad move
 * a status that does not fit to a default or corresponding one. Two user-defined sort orders are
 * kept through the shared UpdateUDSOs helper, one over the project's events and one over the
 * events of the owning sub activity group. An order requested before the event has a group is
 * cached and applied when SubActivityGroup is first set. The DueDate setter tells the current
 * project about changed date extents unless a project is loading, and static helpers map types,
 * statuses and colours to StringCache text or configured colours.
 */
namespace TalraBex.DataModel.Objects
{
	using System;
	
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Xml.Serialization;

	using Infragistics.Win.UltraWinGrid;

	using TalraBex.Common;
	using TalraBex.Common.Email;
	using TalraBex.Common.Exceptions;
	using TalraBex.ConfigLibrary;
	using TalraBex.DataModel.Collections;
	using TalraBex.DataModel.Collections.ReadOnly;
	using TalraBex.Language;
	using TalraBex.Utils.Trace;


	/// <summary>
	/// Class to hold Event data
	/// </summary>
	/// 
	[Serializable()]
	public class Event : ProjectDataObjectBase, IProjectDataObjectBaseRO, ReadOnly.IEventRO
	{
		// Names of the properties, for the callers that sort and change events by reflection: the
		// event's activity group member and its stored activity group detail position.
		public const string OBJ_ACTIVITY_GROUP_DATA_MEMBER = "SubActivityGroup";
		public const string ActivityGroupDetailUDSOProperty = "ActivityGroupDetailSavedUDSO";

		#region static data
		
		/// <summary>
		/// Static, so one relationship cache is shared by every Event instance; the base class
		/// reaches it through the RelationshipCache override below.
		/// </summary>
		static protected HybridDictionary mRelationshipCache;
		
		// static event: Object factory fires event when an object has just been created.
		//	ResizeLibrary UI assembly uses this event to assign the undo manager to new objects.			
		[NonSerialized()] static protected DataObjectBase.ObjectCreatedEventHandler mOnObjectCreated;
		#endregion

		#region Member Data
		// scalar members
		protected DateTime mDueDate;
		/// <summary>
		/// Reference date for Slippage; a value at or below DateFormat.GlobalMinDate counts as no
		/// baseline there.
		/// </summary>
		protected DateTime mBaselineDueDate;
		protected eStatus mStatus; // Allows combination of event type and status
		protected eColour mStatusColour;
		protected ePriority mPriority;
		protected ePerformance mPerformance;
		protected eEventType mEventType;
		protected bool mMultiDay;	// default to false
		protected bool mIncludeOnStatusReports;
		protected DateTime	mCreationDate;
		protected DateTime	mModifiedDate;

		// relationship-wise members
		protected Contact mResponsibleContact = null;
		/// <summary>
		/// Read only while mResponsibleContact is null; once a contact object is linked,
		/// ResponsibleContactId returns that contact's Id instead.
		/// </summary>
		protected int mResponsibleContactId;
		protected string mInvolved;
		protected string mComment;

		protected string mBudget;

		protected BulletCollection mBullets;

		/// <summary>
		/// Maps a user identifier to the entry ID of that user's exported item; CurrentUserEntryID
		/// looks up the current user here.
		/// </summary>
		protected TalraBexNameValueCollection mExportEntryIDs;
		/// <summary>
		/// User identifiers this event has been exported for; ExportedToOutlook scans it, and
		/// shortening it through AddressesExportedTo deletes the current user's exported item.
		/// </summary>
		protected string[] mAddressesExportedTo;

		// Related Members
		[NonSerialized()]  protected SubActivityGroup mSubActivityGroup;


		// Hidden members
		protected bool mTimelineHidden;
		protected bool mActionListHidden;
		protected bool mActionListOverTimeHidden;
		protected bool mActivityGroupDetailHidden;

		protected bool mDeselectedInLastReport;
		// UDSO
		[NonSerialized()] protected int mActivityGroupDetailCurrentUDSO;
		/// <summary>
		/// Holds an activity group detail position requested while the event has no sub activity
		/// group, so the SubActivityGroup setter can apply it once the event joins one.
		/// </summary>
		protected int mActivityGroupDetailCachedUDSO = int.MaxValue; // used for first sort only
		/// <summary>
		/// Serialized copy of the activity group detail order, kept apart from the non-serialized
		/// current order; the constructor starts it at int.MaxValue.
		/// </summary>
		protected int mActivityGroupDetailSavedUDSO;

		// for sorting in ftSortActionListGrid
		[NonSerialized()] protected int mActionListCurrentUDSO;
		[NonSerialized()] protected int mActionListSavedUDSO;
		// The action list's automatic order, which breaks ties in the current order
		[NonSerialized()] protected int mActionListAutoUDSO;

		// Additional fields
		protected string mAdditional1;
		protected string mAdditional2;
		protected string mAdditional3;
		#endregion

		#region Constructors

		/// <summary>
		/// Delegates to the Guid constructor with Guid.Empty, so every default set there also
		/// applies to events built this way.
		/// </summary>
		public Event() : this( Guid.Empty )
		{
			
		}

		/// <summary>
		/// Both current sort orders start from mId as it stands after the base constructor, while
		/// both saved orders start at int.MaxValue. The export array and map start empty rather
		/// than null, so ExportedToOutlook and CurrentUserEntryID have something to scan on a new
		/// event.
		/// </summary>
		public Event(Guid xiGuid) : base(xiGuid)
		{
			Trace.Write( eTraceLevel.Method, "Entering" );

			// Static counter shared by all instances; it counts every Event constructed in the
			// process and nothing in this class lowers it.
			mInstanceCount++;

			// The bullet collection is tied to this event through the BulletHasParent
			// relationship, the same relationship the Description setter updates on individual
			// bullets.
			mBullets = new BulletCollection( eRelationship.BulletHasParent, this );

			mActionListCurrentUDSO = mId;
			mActionListSavedUDSO = int.MaxValue;

			mActivityGroupDetailCurrentUDSO = mId;
			mActivityGroupDetailSavedUDSO = int.MaxValue;
			mPriority		= ePriority.PriorityThree;
			mPerformance	= ePerformance.None;
			mStatus = eStatus.NotStarted;
			mStatusColour = eColour.Green;
			mCreationDate = DateTime.Now;
			mAddressesExportedTo = new string[0];
			mExportEntryIDs = new TalraBexNameValueCollection();

			Trace.Write( eTraceLevel.Method, "Leaving" );
		}
		#endregion

		#region conveniance methods / stuff to be deleted
		public static int mInstanceCount = 0;
		#endregion 

		#region internal



		/// <summary>
		/// Getting and setting both work on the static field, so replacing the cache here replaces
		/// it for every Event.
		/// </summary>
		protected override HybridDictionary RelationshipCache
		{
			get
			{
				return mRelationshipCache;
			}
			set
			{
				mRelationshipCache = value;
			}
		}

		/// <summary>
		/// Repairs a status that does not fit the event type by mapping it through
		/// CorrespondingStatusForEventType. Example: Complete on a Milestone fails the check and
		/// becomes Achieved; Minor on a Meeting maps to 0 and is left unchanged. The field is
		/// written directly, so no change event fires.
		/// </summary>
		public void UpdateStatusAfterLoad()
		{
			Trace.Write( eTraceLevel.Method, "Entering" );
			// check that the status is valid for this event type
			if (StatusValidForEventType(mStatus, mEventType) == false)
			{
				// mStatus is not valid, correct it
				eStatus stat = CorrespondingStatusForEventType(mStatus, mEventType);
				// very old projects may not have had a status, want to avoid setting any events to no status
				if (stat != 0)
				{
					mStatus = stat;
				}	
			}
			Trace.Write( eTraceLevel.Method, "Leaving" );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Reads and writes the bullet field directly with no trace of a change event; the
		/// attributes mark it for the BulletHasParent relationship and keep it out of pasting.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		[RelationshipAttribute( eRelationship.BulletHasParent, false )]
		[Obsolete()]
		protected BulletCollection BulletsInternal
		{
			get 
			{ 
				Trace.Write( eTraceLevel.Accessor, "Entering" );
				return mBullets; 
			}
			set	
			{ 
				Trace.Write( eTraceLevel.Mutator, "Entering" );
				mBullets = value; 
			}
		}


		/// <summary>
		/// Read-only; the collection object itself is replaced only through BulletsInternal.
		/// </summary>
		public BulletCollection Bullets
		{
			get
			{
				Trace.Write( eTraceLevel.Accessor, "Entering" );
				return mBullets;
			}
		}

		/// <summary>
		/// Like the other simple setters in this class, it fires the change event with old and new
		/// values even when the value has not changed.
		/// </summary>
		public string Comment
		{
			get 
			{ 
				return mComment; 
			}
			set	
			{ 
				string old = mComment;
				mComment = value;
				ChangeEventFire("Comment",old,value );
			}
		}

		public string Additional1
		{
			get
			{
				return mAdditional1;
			}
			set
			{
				string old = mAdditional1;
				mAdditional1 = value;
				ChangeEventFire("Additional1",old,value );
			}
		}

		public string Additional2
		{
			get
			{
				return mAdditional2;
			}
			set
			{
				string old = mAdditional2;
				mAdditional2 = value;
				ChangeEventFire("Additional2",old,value );
			}
		}

		public string Additional3
		{
			get
			{
				return mAdditional3;
			}
			set
			{
				string old = mAdditional3;
				mAdditional3 = value;
				ChangeEventFire("Additional3",old,value );
			}
		}

		public string Budget
		{
			get
			{
				return mBudget;
			}
			set
			{
				string old = mBudget;
				mBudget = value;
				ChangeEventFire("Budget",old,value );
			}
		}


		/// <summary>
		/// Sets the due date from a Windows file time in UTC; the getter always returns -1.
		/// Negative input is ignored and 0 means no date (GlobalMinDate). An hour above 12 rounds
		/// to the next day: 13:05 UTC on 4 May gives 5 May, while 12:59 gives 4 May. The field is
		/// written directly, so no change event fires and the project extents are not updated.
		/// </summary>
		public long DueDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value >= 0)
				{
					if (value == 0)
					{
						mDueDate = DateFormat.GlobalMinDate;
						return;
					}
				
					DateTime dt = DateTime.FromFileTimeUtc(value);

					// if it's at least 12 hours past midnight round up the due date otherwise use previous date
					if (dt.Hour > 12)
					{
						// round up due date
						mDueDate = dt.AddDays(1).Date;
					}
					else
					{
						mDueDate = dt.Date;
					}
				
				}
				
			}

		}

		/// <summary>
		/// Round-trips through StringFromDateTime and DateTimeFromString; the setter skips the
		/// clamping, the project extents update and the change event that the DueDate setter
		/// performs.
		/// </summary>
		public string DueDateString
		{
			get 
			{ 
				// get the date and return it formatted nicely
				return StringFromDateTime(mDueDate);
			}
			set 
			{ 
				mDueDate = DateTimeFromString(value); 
			}
		}

		/// <summary>
		/// Only the date part is stored, and any value at or below GlobalMinDate is stored as
		/// GlobalMinDate's date, so time of day never reaches comparisons or Slippage.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.DueDate, typeof(Event))]
		public DateTime DueDate
		{
			get 
			{ 
				return mDueDate;
			}
			set	
			{ 
				DateTime old = mDueDate;
				if (value <= DateFormat.GlobalMinDate)
				{
					mDueDate = DateFormat.GlobalMinDate.Date;
				}
				else
				{
					mDueDate = value.Date;
				}

				// set the project modified extents if not loading, and if the due date is valid
				if (Interface.Instance.CurrentProject != null && !Interface.Instance.LoadingProjectFlag && value > DateFormat.GlobalMinDate)
				{
					// An earlier date, or a first real date after none, is passed as is; a later
					// date passes one extra day, so moving from 3 March to 10 March reports 11
					// March as the new end. The test above uses the raw value, so clearing the
					// date leaves the extents alone.
					if (mDueDate < old || old <= DateFormat.GlobalMinDate) 
					{
						Interface.Instance.CurrentProject.ChildObjectDatesChanged(old, mDueDate);
					}
					else
					{
						// extend time view min and max dates by 1 day
						Interface.Instance.CurrentProject.ChildObjectDatesChanged(old, mDueDate.AddDays(1));
					}
				}

				// Fired after the extents update, carrying the stored date part rather than the
				// raw value that was assigned.
				ChangeEventFire("DueDate", old, mDueDate);
			}
		}

		/// <summary>
		/// Direct field access for the EventHasResponsibleContact relationship; unlike
		/// ResponsibleContact it has no fallback to the sub activity group.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		[RelationshipAttribute( eRelationship.EventHasResponsibleContact, false )]
		[Obsolete()]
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

		[PasteToExistingObjectAttribute(true)]
		[XmlIgnore()]
		public Contact ResponsibleContact
		{
			get 
			{ 
				// if the event doesn't have its own responsible contact, check if the
				// related sub activity group has one, and if so return that.
				if (mResponsibleContact == null)
				{
					if (SubActivityGroup == null)
					{
						return null;
					}
					else
					{
						return (Contact) SubActivityGroup.ResponsibleContact;
					}
				}
				else
				{
					return mResponsibleContact;
				}
			}
			set	
			{ 
				// Assignment goes through UpdateRelationship for EventHasResponsibleContact rather
				// than writing mResponsibleContact, so the getter's fallback to the group's
				// contact only applies while the event's own contact is null.
				UpdateRelationship( eRelationship.EventHasResponsibleContact, value );
			}
		}

		/// <summary>
		/// Prefers the Id of the linked contact object; the stored id is returned only while no
		/// contact object is linked, and setting it does not change the linked contact.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public int ResponsibleContactId
		{
			get 
			{ 
				if (mResponsibleContact != null)
				{
					return mResponsibleContact.Id;
				}
				else
				{
					return mResponsibleContactId;
				}
				 
			}
			set	
			{ 
				mResponsibleContactId = value; 
			}
		}

		public string Involved
		{
			get 
			{ 
				return mInvolved;
			}
			set	
			{ 
				string old = mInvolved;
				mInvolved = value; 
				ChangeEventFire("Involved", old, value);
			}
		}

		#region Baseline Due Date
		/// <summary>
		/// Stored as a date with the same clamp to GlobalMinDate as DueDate, but unlike DueDate it
		/// does not notify the project of date extents.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof( Event ) )]
		public DateTime BaselineDueDate
		{
			get 
			{ 
				return mBaselineDueDate;
			}
			set	
			{ 
				
				DateTime old = mBaselineDueDate;
				if (value <= DateFormat.GlobalMinDate)
				{
					mBaselineDueDate = DateFormat.GlobalMinDate.Date;
				}
				else
				{
					mBaselineDueDate = value.Date;
				}
				ChangeEventFire("BaselineDueDate", old, mBaselineDueDate);
			}
		}

		/// <summary>
		/// Same conversion as DueDateUTC applied to the baseline: negative input ignored, 0 clears
		/// to GlobalMinDate, an hour above 12 rounds to the next day; no change event fires.
		/// </summary>
		public long BaselineDueDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value >= 0)
				{
					if (value == 0)
					{
						mBaselineDueDate = DateFormat.GlobalMinDate;
						return;
					}
				
					DateTime dt = DateTime.FromFileTimeUtc(value);

					// if it's at least 12 hours past midnight round up the due date otherwise use previous date
					if (dt.Hour > 12)
					{
						// round up due date
						mBaselineDueDate = dt.AddDays(1).Date;
					}
					else
					{
						mBaselineDueDate = dt.Date;
					}
				}
			}
		}

		/// <summary>
		/// The getter returns an empty string for a date below GlobalMinDate, while GlobalMinDate
		/// itself is still formatted; the setter treats null and the empty string as no baseline.
		/// Neither side fires a change event.
		/// </summary>
		public string BaselineDueDateString
		{
			get 
			{ 
				
				if (mBaselineDueDate < DateFormat.GlobalMinDate) {return "";}

				// get the date and return it formatted nicely
				return StringFromDateTime(mBaselineDueDate);
			}
			set 
			{ 
				if ((value == null) || (value.Equals("")))
				{mBaselineDueDate = DateFormat.GlobalMinDate;}
				else
					mBaselineDueDate = DateTimeFromString(value); 
			}
		}
		#endregion Baseline Due Date

		/// <summary>
		/// Accepts any status without checking it against the event type; only the EventType setter
		/// and UpdateStatusAfterLoad correct mismatches.
		/// </summary>
		public eStatus Status
		{
			get 
			{
				return mStatus; 
			}
			set	
			{ 
				eStatus old = mStatus;
				mStatus = value; 
				ChangeEventFire("Status",old,value);
			}
		}

		/// <summary>
		/// Setting goes through the Status property, so it fires the Status change event.
		/// </summary>
		[XmlIgnore()]
		public EventStatus StatusText
		{
			get
			{
				return EventStatus.GetEventStatus( mStatus );
			}
			set
			{
				Status = value.Status;
			}
		}	

		public ePriority Priority
		{
			get 
			{
				return mPriority;
			}
			set	
			{ 
				ePriority old = mPriority;
				mPriority = value; 
				ChangeEventFire("Priority",old,value);
			}
		}


		public ePerformance Performance
		{
			get 
			{
				return mPerformance;
			}
			set	
			{ 
				ePerformance old = mPerformance;
				mPerformance = value;
				ChangeEventFire("Performance",old,value);
			}
		}

		/// <summary>
		/// Setting writes through Status and StatusColour in that order, so two separate change
		/// events fire.
		/// </summary>
		[XmlIgnore()]
		public StatusAndColour StatusAndColour 
		{
			get 
			{ 
				Trace.Write( eTraceLevel.Method, "Entering" );
				return new StatusAndColour( mStatus, mStatusColour );
			}
			set	
			{ 
				Status = value.Status;
				StatusColour = value.StatusColour;
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(Event))]
		public bool TimelineHidden
		{
			get 
			{ 
				return mTimelineHidden; 
			}
			set	
			{ 
				bool old = mTimelineHidden;
				mTimelineHidden = value; 
				ChangeEventFire("TimelineHidden",old,value);
			}
		}
		
		
		/// <summary>
		/// Events in a ProjectProcess group get int.MinValue as their row key, events without a
		/// group get int.MaxValue, and both pair it with the due date; events in any other group
		/// take the group's own timeline order.
		/// </summary>
		[XmlIgnore()]
		public ActivityGroupTimelineOrder TimelineRowOrder
		{
			get
			{
				if ((mSubActivityGroup != null) && (mSubActivityGroup.ActivityGroup != null))
				{
					if (mSubActivityGroup.ActivityGroup.Type == eActivityGroupType.ProjectProcess)
						return new ActivityGroupTimelineOrder(int.MinValue, mDueDate);
					else
						return mSubActivityGroup.ActivityGroup.TimelineRowOrder;

				}
				return new ActivityGroupTimelineOrder(int.MaxValue, mDueDate);
			}   
		}


		public eColour StatusColour
		{
			get 
			{
				return mStatusColour;
			}
			set	
			{ 
				eColour old = mStatusColour;
				mStatusColour = value; 
				ChangeEventFire("StatusColour",old,value);
			}
		}
	
		public eEventType EventType
		{
			get 
			{ 
				return mEventType; 
			}
			set	
			{ 
				eEventType	old = mEventType;
				// The status is reset only when the type really changes from a set type (old not
				// 0), no project is loading and the status fails StatusValidForEventType. Example:
				// Action to Meeting while InProgress resets to the Meeting default from
				// DefaultEventStatusForEventType. The reset writes the field, so only the
				// EventType change event fires.
				mEventType = value;
				// do any checks on the value and give a warning to the user, if not loading the project
				// check that the current value is valid for the new event type
				if (((old != value) && (old != 0)) && 
					(Interface.Instance.LoadingProjectFlag == false) && 
					(StatusValidForEventType(mStatus, value) == false))
				{
					// the current status is not valid so set it to a valid value
					mStatus = DefaultEventStatusForEventType(value).Status;
				}
				
				ChangeEventFire("EventType",old,value);
			}
		}

		public bool MultiDay
		{
			get 
			{ 
				return mMultiDay; 
			}
			set	
			{ 
				bool old = mMultiDay;
				mMultiDay = value; 
				ChangeEventFire("MultiDay",old,value);
			}
		}

		public bool IncludeOnStatusReports
		{
			get 
			{ 
				return mIncludeOnStatusReports; 
			}
			set	
			{ 
				bool old = mIncludeOnStatusReports;
				mIncludeOnStatusReports = value; 
				ChangeEventFire("IncludeOnStatusReports",old,value);
			}
		}
		public DateTime	CreationDate
		{
			get
			{
				Trace.Write( eTraceLevel.Accessor, "Entering" );
				return mCreationDate;
			}
			set
			{
				Trace.Write( eTraceLevel.Mutator, "Entering" );
				DateTime old = mCreationDate;
				mCreationDate = value;
				ChangeEventFire("CreationDate",old,value);
			}
		}
		public DateTime	ModifiedDate
		{
			get
			{
				return mModifiedDate;
			}
			set
			{
				DateTime old = mModifiedDate;
				mModifiedDate = value;
				ChangeEventFire("ModifiedDate",old,value);
			}
		}

		/// <summary>
		/// True only when the current user's identifier from EmailIntegrationManager appears in
		/// mAddressesExportedTo; a null array gives false.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		[XmlIgnore()]
		public bool ExportedToOutlook
		{

			get
			{
				bool exported = false;
				if (mAddressesExportedTo != null)
				{
					foreach (string address in mAddressesExportedTo)
					{
						if ( address == EmailIntegrationManager.Instance.UserIdentifier )
						{
							exported = true;
							break; 
						}
					}
				}
				return exported;
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public string[] AddressesExportedTo
		{
			get
			{
				return mAddressesExportedTo;
			}
			set
			{
				// A shorter array than the stored one is taken as an address being removed, so the
				// current user's exported item is deleted by CurrentUserEntryID before the new
				// array is stored; an array of the same length or longer deletes nothing.
				if ((mAddressesExportedTo != null) && (mAddressesExportedTo.Length > value.Length))
				{
					EmailIntegrationManager.Instance.DeleteItemByID(CurrentUserEntryID);
				}
				string[] old = mAddressesExportedTo;
				mAddressesExportedTo = value;
				ChangeEventFire("AddressesExportedTo", old, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public TalraBexNameValueCollection ExportEntryIDs
		{
			get
			{
				return mExportEntryIDs;
			}
			set
			{
				TalraBexNameValueCollection old = mExportEntryIDs;
				mExportEntryIDs = value;
				ChangeEventFire("ExportEntryIDs", old, value);
			}
		}

		/// <summary>
		/// Null when there is no map or no entry for the current user's identifier.
		/// </summary>
		public string CurrentUserEntryID
		{
			get 
			{ 
				string entryID = null;
				if ((mExportEntryIDs != null) && mExportEntryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier))
				{
					entryID = mExportEntryIDs[EmailIntegrationManager.Instance.UserIdentifier];
				}
				return entryID;
			}
		}

		/// <summary>
		/// Direct field access for the EventHasSubActivityGroup relationship, skipping the
		/// cached-order handling of the SubActivityGroup setter.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof(Event) )]
		[RelationshipAttribute( eRelationship.EventHasSubActivityGroup, true )]
		[Obsolete()]
		protected SubActivityGroup SubActivityGroupInternal
		{
			get 
			{ 
				return mSubActivityGroup; 
			}
			set	
			{ 
				mSubActivityGroup = value; 
			}
		}
		

		/// <summary>
		/// Accessor for the event descript
		/// </summary>
		[XmlIgnore()]
		public Bullet Description
		{
			get
			{
				Trace.Write( eTraceLevel.Method, "Entering" );
				
				Bullet result = null;
				// Only the first description bullet of the subset is returned, so any further
				// description bullets are ignored; null means the event has none.
				IBulletCollectionRO collection = Bullet.SubsetFromCollection( mBullets, eBulletType.Description );
				if (collection.Count > 0)
				{
					result = collection[ 0 ] as Bullet;
				}
				return result;
			}
			set
			{
				Trace.Write( eTraceLevel.Method, "Entering" );
				// The loop works on a copy because detaching a bullet removes it from mBullets
				// while the loop runs. Afterwards, at most the passed bullet remains as the
				// description; passing null removes every description bullet. The passed bullet
				// becomes a description bullet, which is what the getter looks for.
				ArrayList bulletsCopy = new ArrayList(mBullets);
				foreach (Bullet bullet in bulletsCopy)
				{
					if (bullet.Type == eBulletType.Description && bullet != value)
					{
						bullet.UpdateRelationship( eRelationship.BulletHasParent, null );
					}
				}
				if (value != null)
				{
					value.Type = eBulletType.Description;
					value.UpdateRelationship( eRelationship.BulletHasParent, this, true);
				}
			}
		}

		/// <summary>
		/// Accessor for the description
		/// </summary>
		[XmlIgnore()]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public string DescriptionText
		{
			get 
			{ 
				if (Description == null)
				{
					return null;
				}
				else
				{
					return Description.Text;
				}
			}
			// Only changes the text of an existing description bullet and never creates one: a
			// null value throws ArgumentNullException, and a missing description bullet throws
			// DataModelException.
			set	
			{ 
				if (Description != null && value != null)
				{
					Description.Text = value;
				}
				else if (value == null)
				{
					// if we get a null we've got a bug
					throw new ArgumentNullException("DescriptionText", "DescriptionText returned a null object reference");
				}
				else 
				{
					// if the item is null we've got a bug
					throw new DataModelException(eExceptionSeverity.Error, "SubActivityGroupInternal item wasn't loaded correctly.");
				}
			}
		}


		/// <summary>
		/// Accessor for the internal SubActivityGroup
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Parent, typeof(Event) )]
		[XmlIgnore()]
		public SubActivityGroup SubActivityGroup
		{
			get 
			{
				return mSubActivityGroup;
			}
			set	
			{ 
				// Captured before UpdateRelationship so it records whether the event had no group
				// before this call.
				bool newMember = mSubActivityGroup == null;
				// When the event had no group and the cached position differs from the current
				// one, the cached position is applied among the new group's events through
				// UpdateUDSOs. With the constructor defaults (cached int.MaxValue, current equal
				// to mId) the condition holds, so a first join requests position int.MaxValue.
				UpdateRelationship( eRelationship.EventHasSubActivityGroup, value );
				// a newly added event needs to have its AGDUDSO updated, to match the savedUDSO, so it is inserted into events in the correct place
				if ((newMember) && (mActivityGroupDetailCachedUDSO != mActivityGroupDetailCurrentUDSO) && (SubActivityGroup != null) && (SubActivityGroup.Events != null))
				{
					//Update the UDSO on the objects in the users scheduling collection
					mActivityGroupDetailCurrentUDSO = TalraBex.DataModel.ProjectDataObjectBase.UpdateUDSOs(SubActivityGroup.Events, this, mActivityGroupDetailCachedUDSO, mActivityGroupDetailCurrentUDSO, typeof(Event).GetField("mActivityGroupDetailCurrentUDSO", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), "ActivityGroupDetailCurrentUDSO");

					//Update our own property accordingly
					ChangeEventFire("ActivityGroupDetailCurrentUDSO", mId, mActivityGroupDetailCurrentUDSO);
				}
			}
		}

		/// <summary>
		/// Reorders against every event of the current project, not only the sub activity group,
		/// and needs Interface.Instance.CurrentProject to be set. UpdateUDSOs receives the new and
		/// old positions with the backing field found by name through reflection, and its return
		/// value becomes the stored position; renaming mActionListCurrentUDSO would make GetField
		/// return null.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.ActionListUDSO, typeof(Event) )]
		[XmlIgnore()]
		public int ActionListCurrentUDSO
		{
			get { return mActionListCurrentUDSO; }
			set
			{ 
				int oldUDSO = mActionListCurrentUDSO;
				//Update the UDSO on the objects in the Scheduling collection
				mActionListCurrentUDSO = ProjectDataObjectBase.UpdateUDSOs( 
					Interface.Instance.CurrentProject.Events, 
					this, 
					value, 
					mActionListCurrentUDSO,
					typeof(Event).GetField("mActionListCurrentUDSO", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					"ActionListCurrentUDSO" );
				
				//Update our own property accordingly
				ChangeEventFire("ActionListCurrentUDSO", oldUDSO, mActionListCurrentUDSO);
			}
		}

		/// <summary>
		/// Writes the position and fires the same change event as ActionListCurrentUDSO, but leaves
		/// the other events' positions untouched.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof(Event) )]
		[XmlIgnore()]
		public int ActionListCurrentUDSONoUpdate
		{
			get { return mActionListCurrentUDSO; }
			set
			{ 
				int oldUDSO = mActionListCurrentUDSO;
				mActionListCurrentUDSO = value;
				//Update our own property accordingly
				ChangeEventFire("ActionListCurrentUDSO", oldUDSO, mActionListCurrentUDSO);
			}
		}

		/// <summary>
		/// Writes the field only: no change event and no reordering of other events.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof(Event) )]
		public int ActionListCurrentUDSONoEventsOrUpdate
		{
			get { return mActionListCurrentUDSO; }
			set { mActionListCurrentUDSO = value;}
		}
		
		/// <summary>
		/// Plain store with no change event; the constructor starts it at int.MaxValue.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public int ActionListSavedUDSO
		{
			get { return mActionListSavedUDSO; }
			set { mActionListSavedUDSO = value; }
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		[XmlIgnore()]
		public int ActionListAutoUDSO
		{
			get { return mActionListAutoUDSO; }
			set { mActionListAutoUDSO = value; }
		}

		/// <summary>
		/// With a group that has an event collection, the setter reorders within that group's
		/// events through UpdateUDSOs and fires the change event. Without one, the value is only
		/// cached in mActivityGroupDetailCachedUDSO, with no event, for the SubActivityGroup setter
		/// to apply when the event joins a group.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.AGDUDSO, typeof(Event) )]
		[XmlIgnore()]
		public int ActivityGroupDetailCurrentUDSO
		{
			get { return mActivityGroupDetailCurrentUDSO; }
			set
			{ 
				int oldUDSO = mActivityGroupDetailCurrentUDSO;

				if ((SubActivityGroup != null) && (SubActivityGroup.Events != null))
				{
					//Update the UDSO on the objects in the users scheduling collection
					mActivityGroupDetailCurrentUDSO = ProjectDataObjectBase.UpdateUDSOs( 
						SubActivityGroup.Events, 
						this, 
						value, 
						mActivityGroupDetailCurrentUDSO,
						typeof(Event).GetField("mActivityGroupDetailCurrentUDSO", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
						"ActivityGroupDetailCurrentUDSO" );

					//Update our own property accordingly
					ChangeEventFire("ActivityGroupDetailCurrentUDSO", oldUDSO, mActivityGroupDetailCurrentUDSO);
				}
				else
				{
					mActivityGroupDetailCachedUDSO = value;
				}
			}
		}

		/// <summary>
		/// Writes the position and fires the change event without reordering the group's other
		/// events.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof(Event) )]
		[XmlIgnore()]
		public int ActivityGroupDetailCurrentUDSONoUpdate
		{
			get { return mActivityGroupDetailCurrentUDSO; }
			set
			{ 
				int oldUDSO = mActivityGroupDetailCurrentUDSO;
				mActivityGroupDetailCurrentUDSO = value;
				//Update our own property accordingly
				ChangeEventFire("ActivityGroupDetailCurrentUDSO", oldUDSO, mActivityGroupDetailCurrentUDSO);
			}
		}

		/// <summary>
		/// Writes the field only, with neither a change event nor reordering.
		/// </summary>
		[ContextSpecificPasteAttribute( ePasteContext.Ignore, typeof(Event) )]
		public int ActivityGroupDetailCurrentUDSONoEventsOrUpdate
		{
			get { return mActivityGroupDetailCurrentUDSO; }
			set { mActivityGroupDetailCurrentUDSO = value;}
		}

		/// <summary>
		/// Persisted position, named by the ActivityGroupDetailUDSOProperty constant; setting it
		/// fires no change event.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.AGDSavedOrder, typeof(Event))]
		public int ActivityGroupDetailSavedUDSO
		{
			get { return mActivityGroupDetailSavedUDSO; }
			set { mActivityGroupDetailSavedUDSO = value; }
		}

		#region IEvent interface methods
		/// <summary>
		/// The explicit IEventRO members return the same objects as the public properties, typed as
		/// their read-only interfaces.
		/// </summary>
		ReadOnly.IBulletRO ReadOnly.IEventRO.Description
		{
			get 
			{
				Trace.Write( eTraceLevel.Accessor, "Entering" );
				return this.Description;
			}
		} 

		ReadOnly.IContactRO ReadOnly.IEventRO.ResponsibleContact
		{
			get 
			{ 
				return this.ResponsibleContact; 
			}
		}
		
		string ReadOnly.IEventRO.Budget
		{
			get 
			{
				Trace.Write( eTraceLevel.Method, "Entering" );
				return mBudget; 
			}
		}
		#endregion
		#endregion

		#region IDataModel Implementation


		// Hidden members
		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(Event))]
		public bool	ActionListHidden
		{
			get
			{
				return mActionListHidden;
			}
			set
			{
				bool old = mActionListHidden;
				mActionListHidden = value;
				ChangeEventFire("ActionListHidden", old, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(Event))]
		public bool DeselectedInLastReport
		{
			get
			{
				return mDeselectedInLastReport;
			}
			set
			{
				bool old = mDeselectedInLastReport;
				mDeselectedInLastReport = value;
				ChangeEventFire("DeselectedInLastReport", old, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(Event))]
		public bool	ActivityGroupDetailHidden
		{
			get
			{
				return mActivityGroupDetailHidden;
			}
			set
			{
				bool old = mActivityGroupDetailHidden;
				mActivityGroupDetailHidden = value;
				ChangeEventFire("ActivityGroupDetailHidden", old, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(Event))]
		public bool	ActionListOverTimeHidden
		{
			get
			{
				return mActionListOverTimeHidden;
			}
			set
			{
				bool old = mActionListOverTimeHidden;
				mActionListOverTimeHidden = value;
				ChangeEventFire("ActionListOverTimeHidden", old, value);
			}
		}

		#endregion

		#region IEvent Implementation for ReadOnly Events

		// Related Members
		[XmlIgnore()]
		ReadOnly.ISubActivityGroupRO ReadOnly.IEventRO.SubActivityGroup
		{
			get 
			{
				return mSubActivityGroup;
			}
		}
		
		#endregion

		#region Utility Methods

		/// <summary>
		/// Empty string when the event has no description bullet, so an event without one never
		/// shows as null.
		/// </summary>
		public override string ToString()
		{	
			if (DescriptionText == null)
			{
				return "";
			}
			else
			{
				return DescriptionText;
			}
		}
		#endregion

		#region Create Event Fire
		/// <summary>
		/// The handler is static, so one subscriber receives creations of every Event; nothing is
		/// raised while it is unset.
		/// </summary>
		internal void CreateEventFire()
		{
			// event is fired by Object factory to signal ResizeLib UI assembly to
			// assign an undo manager to the new object.
			if (OnObjectCreated != null)
			{
				OnObjectCreated(this, new DataObjectCreatedEventArgs(this));
			}
		}
		#endregion

		/// <summary>
		/// Static, so assigning replaces the handler for every Event rather than adding another
		/// one.
		/// </summary>
		[XmlIgnore()]
		static public DataObjectBase.ObjectCreatedEventHandler OnObjectCreated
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
		#region  static methods

		/// <summary>
		/// Returns the empty string for Null or any unlisted type, whereas EventNameFromType also
		/// names Null and otherwise returns null.
		/// </summary>
		static public string TextFromEventType(eEventType xiType)
		{
			string result = "";
			switch (xiType)
			{
				case eEventType.Action:
					result = StringCache.Instance["Action"];
					break;
				case eEventType.Milestone:
					result = StringCache.Instance["Milestone"];
					break;
				case eEventType.Meeting:
					result = StringCache.Instance["Meeting"];
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns null for a status not listed, including 0; eStatus.Occured is looked up under
		/// the key "Occurred".
		/// </summary>
		static public string TextFromStatus(eStatus xiStatus)
		{
			string result = null;
			switch(xiStatus)
			{
				case eStatus.NotStarted:
					result = StringCache.Instance["NotStarted"];
					break;
				case eStatus.InProgress:
					result = StringCache.Instance["InProgress"];
					break;
				case eStatus.Complete:
					result = StringCache.Instance["Complete"];
					break;
				case eStatus.Minor:
					result = StringCache.Instance["Minor"];
					break;
				case eStatus.Major:
					result = StringCache.Instance["Major"];
					break;
				case eStatus.Unscheduled:
					result = StringCache.Instance["Unscheduled"];
					break;
				case eStatus.Scheduled:
					result = StringCache.Instance["Scheduled"];
					break;
				case eStatus.Occured:
					result = StringCache.Instance["Occurred"];
					break;
				case eStatus.NotYetAchieved:
					result = StringCache.Instance["NotYetAchieved"];
					break;
				case eStatus.Achieved:
					result = StringCache.Instance["Achieved"];
					break;
			}
			return result;
		}

		/// <summary>
		/// The three colours come from CustomSettings.Colours; any other value is traced and gives
		/// Color.Empty.
		/// </summary>
		static public Color ColorFromEnum(eColour xiColour)
		{
			Color result;

			switch (xiColour)
			{
				case eColour.Green:
					result = CustomSettings.Colours.ProjectStatusGreen;
					break;
				case eColour.Orange:
					result = CustomSettings.Colours.ProjectStatusOrange;
					break;
				case eColour.Red:
					result = CustomSettings.Colours.ProjectStatusRed;
					break;
				default:
					Trace.Write( eTraceLevel.Method, "Color not recognised" );
					result = Color.Empty;
					break;
			}
		
			return result;
		}

		static public string EventNameFromType( eEventType xiEventType )
		{
			Trace.Write( eTraceLevel.Method, "Entering" );

			string result = null;
			switch (xiEventType)
			{
				case eEventType.Action:
					result = StringCache.Instance["Action"];
				break;
				case eEventType.Meeting:
					result = StringCache.Instance["Meeting"];
				break;
				case eEventType.Milestone:
					result = StringCache.Instance["Milestone"];
				break;
				case eEventType.Null:
					result = StringCache.Instance["Null"];
				break;

			}

			Trace.Write( eTraceLevel.Method, "Entering" );
			return result;
		}

		/// <summary>
		/// Compares against the same StringCache texts that EventNameFromType produces, so it
		/// reverses that mapping for the three real types. The comparison is exact and
		/// case-sensitive; null, the Null text or any other string gives eEventType.Null.
		/// </summary>
		static public eEventType EventTypeFromString( string xiEventName )
		{
			Trace.Write( eTraceLevel.Method, "Entering" );

			eEventType result = eEventType.Null;
		
			if (xiEventName != null)
			{
				if (xiEventName.Equals(StringCache.Instance["Action"]))
				{
					result = eEventType.Action;
				}
				else if (xiEventName.Equals(StringCache.Instance["Meeting"]))
				{
					result = eEventType.Meeting;
				}
				else if (xiEventName.Equals(StringCache.Instance["Milestone"]))
				{
					result = eEventType.Milestone;
				}
			}

			Trace.Write( eTraceLevel.Method, "Leaving" );
			return result;
		}

		#endregion

		#region Slippage
		/// <summary>
		/// Whole days from baseline to due date, counted only when a baseline is set. Example:
		/// baseline 1 March and due 6 March give 5; a due date earlier than the baseline gives a
		/// negative number.
		/// </summary>
		public int Slippage
		{
			get 
			{ 
				if (BaselineDueDate > DateFormat.GlobalMinDate)
					return ((mDueDate - mBaselineDueDate).Days);
				else
					return 0;
			}
		}

		#endregion

		#region for project importing


		/// <summary>
		/// Maps an action-style status to its meeting or milestone counterpart: NotStarted or 0 to
		/// Unscheduled or NotYetAchieved, InProgress to Scheduled or NotYetAchieved, Complete to
		/// Occured or Achieved; NotStarted or 0 on an Action gives NotStarted. Every other
		/// combination, such as Minor or Major, returns 0, which UpdateStatusAfterLoad treats as no
		/// mapping.
		/// </summary>
		private eStatus CorrespondingStatusForEventType(eStatus xiStatus, eEventType xiEventType)
		{
			Trace.Write( eTraceLevel.Method, "Entering" );
			eStatus retVal = 0;
			switch (xiStatus)
			{
				case 0:
				case eStatus.NotStarted:
					if (xiEventType == eEventType.Action)
					{
						retVal = eStatus.NotStarted;
					}
					else if (xiEventType == eEventType.Milestone)  
					{
						retVal = eStatus.NotYetAchieved;
					}
					else if (xiEventType == eEventType.Meeting)
					{
						retVal = eStatus.Unscheduled;
					}
					break;
				case eStatus.InProgress:
					if (xiEventType == eEventType.Milestone)
						retVal = eStatus.NotYetAchieved;
					else if (xiEventType == eEventType.Meeting)
						retVal = eStatus.Scheduled;
					break;
				case eStatus.Complete:
					// should only get here if event type is milestone or meeting, and hence will always be a valid status for new event type
					if (xiEventType == eEventType.Milestone)
						retVal = eStatus.Achieved;
					else if (xiEventType == eEventType.Meeting)
						retVal = eStatus.Occured;
					break;
				default:
					break;

			}
			Trace.Write( eTraceLevel.Method, "Leaving" );
			return retVal;
		}

		/// <summary>
		/// Actions accept five statuses, meetings three and milestones two; any other event type,
		/// including Null, makes every status invalid.
		/// </summary>
		private bool StatusValidForEventType(eStatus xiStatus, eEventType xiEventType)
		{
			Trace.Write( eTraceLevel.Method, "Entering" );
			bool retVal = false;
			if (xiEventType == eEventType.Action)
				switch (xiStatus)
					{
						case eStatus.NotStarted:
						case eStatus.InProgress:
						case eStatus.Complete:
						case eStatus.Minor:
						case eStatus.Major:
							retVal = true;
							break;
						default:
							break;		
					}
			else if (xiEventType == eEventType.Meeting)
				switch (xiStatus)
					{
						case eStatus.Unscheduled:
						case eStatus.Scheduled:
						case eStatus.Occured:
							retVal = true;
							break;
						default:
							break;		
					}
			else if (xiEventType == eEventType.Milestone)
				switch (xiStatus)
					{
						case eStatus.NotYetAchieved:
						case eStatus.Achieved:
							retVal = true;
							break;
						default:
							break;		
					}
			
			Trace.Write( eTraceLevel.Method, "Leaving" );
			return retVal;
		}
		
		/// <summary>
		/// Throws for any event type outside the four listed, so passing an unknown enum value from
		/// the EventType setter would raise this exception.
		/// </summary>
		static public EventStatus DefaultEventStatusForEventType(eEventType xiEventType)
		{
			switch(xiEventType)
			{
				case eEventType.Action:
					return EventStatus.NotStarted;
				case eEventType.Milestone:
					return EventStatus.NotYetAchieved;
				case eEventType.Meeting:
					return EventStatus.Unscheduled;
				case eEventType.Null:
					return EventStatus.Null;
				default:
					throw new Exception("PX:Ex0001: An invalid event type was requested: " + xiEventType.ToString() + " - please report to TalraBex");
			}
		}
		#endregion
		
		/// <summary>
		/// Orders events by description text with string.Compare, so an event without a description
		/// sorts before one with text; comparing with anything that is not an Event throws
		/// ArgumentException.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if(obj is Event)
			{
				return string.Compare(this.DescriptionText, ((Event)obj).DescriptionText);
			}
			else
			{
				throw new ArgumentException("Expecting to compare type 'Event'.");
			}
		}
	}
}
