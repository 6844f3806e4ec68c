/*
 * Defines a serializable project data object for one activity group: its title, type, status,
 * working and baseline dates, timeline row links, contacts, bullets, sub activity groups and
 * per-user email export state. Most setters save the old value, store the new one and call the
 * inherited ChangeEventFire with a property name. Links to other objects (timeline rows, parent,
 * responsible contact) are set through the inherited UpdateRelationship and read back from fields
 * that protected accessors tagged with the same eRelationship value write. Integer id fields keep
 * a link's id while the object itself is absent. Dates use DateFormat.GlobalMinDate as the "null
 * date"; start dates are held at midnight and end dates at the last millisecond of their day.
 */
#region using statements
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing;
using TalraBex.Utils.Trace;
using System.Collections.Specialized;
using TalraBex.DataModel.Collections;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.Common.Email;
#endregion 

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// This class defines a ActivityGroup object for use within the Gantt Component
	/// </summary>
	[Serializable, XmlType("ActivityGroup")]
	public class ActivityGroup:ProjectDataObjectBase, IActivityGroupRO
	{

		#region mMember variables
		/// <summary>
		/// Static, so one cache is shared by every ActivityGroup; the base class reaches it through
		/// the RelationshipCache override.
		/// </summary>
		[NonSerialized]
		protected static HybridDictionary mRelationshipCache;
		private String								mTitle;
		private eActivityGroupType 						mType;
		private Common.eStatus 								mStatus;
		private eColour 								mStatusColour;
		private ePerformance 							mPerformance;
		private int 									mCompletion;
		private String								mComment;
		/// <summary>
		/// Held at midnight of its day, or at GlobalMinDate.Date when the date is not known.
		/// </summary>
		private DateTime 								mStartDate;
		/// <summary>
		/// Held at the last millisecond of its day, so an end on a given day reads as 23:59:59.999
		/// of that day; GlobalMinDate means not known.
		/// </summary>
		private DateTime 								mEndDate;
		private DateTime 								mBaselineStartDate;
		private DateTime 								mBaselineEndDate;
		/// <summary>
		/// The three row links are not serialized; the matching ...RowId fields below keep the ids
		/// instead, and each Id getter prefers the live row when one is set.
		/// </summary>
		[NonSerialized]
		private TimelineRow 							mTimelineRow;
		[NonSerialized]
		private TimelineRow 							mTimelineReviewRow;
		[NonSerialized]
		private TimelineRow 							mTimelineGanttRow;
		[NonSerialized]
		private int 									mTimelineRowId;
		[NonSerialized]
		private int 									mTimelineReviewRowId;
		[NonSerialized]
		private int 									mTimelineGanttRowId;
		private int 									mNetworkDiagramRow;
		private DateTime 								mCreationDate;
		private DateTime 								mModifiedDate;
		/// <summary>
		/// Keyed by the email integration user identifier; read by CurrentUserStartEntryID to find
		/// this user's exported start item.
		/// </summary>
		protected TalraBexNameValueCollection			mExportStartEntryIDs;
		/// <summary>
		/// One entry per user the start item was exported to; ExportedStartToOutlook searches it
		/// for the current user.
		/// </summary>
		protected String[]								mAddressesStartExportedTo;
		protected TalraBexNameValueCollection			mExportEndEntryIDs;
		protected String[]								mAddressesEndExportedTo;

		/// <summary>
		/// Ignored by the TimelineHidden setter when an attempt is made to hide a ProjectProcess
		/// group.
		/// </summary>
		private bool 		    mTimelineHidden;
		/// <summary>
		/// Stored and reported by its property; nothing else in this class reads it.
		/// </summary>
		private int 		    mTimelineHiddenRowPosition;
		private bool 		    mActionListHidden;
		private bool 		    mActionListOverTimeHidden;
		private bool 		    mActivityGroupSummaryHidden;
		private bool 		    mDeselectedInLastReport;

		/// <summary>
		/// Written only through ResponsibleContactInternal; mResponsibleContactId holds the id when
		/// this is null.
		/// </summary>
		private Contact 		    mResponsibleContact;			
		[NonSerialized]
		private ContactCollection 	mAssociatedContacts;
		/// <summary>
		/// Not serialized; holds the ids given to AssociatedContactIds while mAssociatedContacts is
		/// null.
		/// </summary>
		[NonSerialized]
		private int[]               mAssociatedContactIds;
		[NonSerialized]
		private int 		    mResponsibleContactId;
		/// <summary>
		/// Created in the constructor with this group as owner, so it is never null on a
		/// constructed instance.
		/// </summary>
		private SubActivityGroupCollection	mSubActivityGroups;

		private BulletCollection	 	mBullets;
		[NonSerialized]
		private ProjectDataObjectBase	mParent;
		/// <summary>
		/// Carried in XML by ColourArgb, because the Colour property itself is marked XmlIgnore.
		/// </summary>
		private Color mColour = CustomSettings.Colours.DefaultNewActivityGroup;

		// Event delegate
		[NonSerialized]
		protected static ObjectCreatedEventHandler mOnObjectCreated;


		//Used for various update management within Timeline interface
		protected int							mActionListOverTimeSavedUDSO;
		/// <summary>
		/// Current and saved ordering values; the constructor sets each current value to the object
		/// id and each saved value to Int32.MaxValue.
		/// </summary>
		protected int 							mActionListOverTimeCurrentUDSO;
		[NonSerialized]
		protected int							mActivityGroupSummaryCurrentUDSO;
		[NonSerialized]
		protected int							mActivityGroupSummarySavedUDSO;

		/// <summary>
		/// A count of the number of instances of this object created, this is really
		/// just for help with debugging.
		/// </summary>
		[NonSerialized]
		public static int				mInstanceCount	= 0;




		#endregion

		#region Accessors

		/// <summary>
		/// Gives the base class the static cache, so relationship lookups share one dictionary
		/// across all instances.
		/// </summary>
		protected override HybridDictionary RelationshipCache
		{
			get{return mRelationshipCache;}
			set{mRelationshipCache = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ActivityGroup():this(System.Guid.Empty)
		{}

		/// <summary>
		/// Constructor accepting a Guid
		/// </summary>
		/// <param name="xiGuid">The Guid to use as the resource Guid</param>
		public ActivityGroup(System.Guid xiGuid):
				base(xiGuid)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::ActivityGroup( guid " + xiGuid + " )");
			// Each child collection is built with its relationship type and this group as owner;
			// the bullets keep their item sort orders maintained as items change.
			mSubActivityGroups		= new SubActivityGroupCollection(eRelationship.SubActivityGroupHasActivityGroup,this);
			mBullets				= new BulletCollection(eRelationship.BulletHasParent,this);
			mBullets.MaintainItemSortOrders = true;
			// mId is already set by the base constructor at this point, so each new group starts
			// its current UDSO values at its own id.
			mActionListOverTimeCurrentUDSO = mId;
			mActionListOverTimeSavedUDSO = Int32.MaxValue;
			mActivityGroupSummaryCurrentUDSO = mId;
			mActivityGroupSummarySavedUDSO = Int32.MaxValue;
			mPerformance = ePerformance.None;
			mStatus = eStatus.NotStarted;
			mStatusColour = eColour.Green;

			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::ActivityGroup( guid " + xiGuid + " ) Returns");
		}

		/// <summary>
		/// MemberwiseClone copies fields one by one, so the clone shares the collections, contacts,
		/// rows, export arrays and name-value collections with the original rather than getting
		/// copies of them.
		/// </summary>
		public override ProjectDataObjectBase Clone()
		{	
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::Clone( ) ");
			ProjectDataObjectBase aCloned = (ProjectDataObjectBase) this.MemberwiseClone();		
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::Clone( ) Returns");
			return aCloned;
		}

		#region Contacts

		/// <summary>
		/// Relationship target for the responsible contact; the public ResponsibleContact setter
		/// goes through UpdateRelationship and this accessor is the one direct writer of the field.
		/// </summary>
		[Relationship(eRelationship.ActivityGroupHasResponsibleContact,false)]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		protected Contact ResponsibleContactInternal
		{
			get{return mResponsibleContact;}
			set{mResponsibleContact = value;}
		}
		#endregion

		#endregion

		#region Settable Data
		/// <summary>
		/// Unhiding always goes through; hiding is dropped silently for a ProjectProcess group, and
		/// then no change event fires. Example: setting true on a ProjectProcess group leaves the
		/// flag false.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(ActivityGroup))]
		public bool TimelineHidden
		{
			get {return mTimelineHidden;}
			set 
			{
				//Don't let the Office ProcessAG be hidden
				if (!value || mType != eActivityGroupType.ProjectProcess)
				{
				bool aOld = mTimelineHidden;
				mTimelineHidden = value;
				ChangeEventFire	("TimelineHidden", aOld, value);
				}
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int TimelineHiddenRowPosition
		{
			get {return mTimelineHiddenRowPosition;}
			set 
			{
				int aOld = mTimelineHiddenRowPosition;
				mTimelineHiddenRowPosition = value;
				ChangeEventFire	("TimelineHiddenRowPosition", aOld, value);
			}
		}



		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(ActivityGroup))]
		public bool ActionListHidden
		{
			get {return mActionListHidden;}
			set 
			{
				bool aOld = mActionListHidden;
				mActionListHidden = value;
				ChangeEventFire	("ActionListHidden", aOld, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(ActivityGroup))]
		public bool ActionListOverTimeHidden
		{
			get {return mActionListOverTimeHidden;}
			set 
			{
				bool aOld = mActionListOverTimeHidden;
				mActionListOverTimeHidden = value;
				ChangeEventFire	("ActionListOverTimeHidden", aOld, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Hidden, typeof(ActivityGroup))]
		public bool ActivityGroupSummaryHidden
		{
			get {return mActivityGroupSummaryHidden;}
			set 
			{
				bool aOld = mActivityGroupSummaryHidden;
				mActivityGroupSummaryHidden = value;
				ChangeEventFire	("ActivityGroupSummaryHidden", aOld, value);
			}
		}




		/// <summary>
		/// Relationship targets for the owned collections; the public SubActivityGroups and Bullets
		/// properties expose them read-only.
		/// </summary>
		[Relationship(eRelationship.SubActivityGroupHasActivityGroup,false)]
		protected SubActivityGroupCollection SubActivityGroupsInternal
		{
			get{return mSubActivityGroups;}
			set{mSubActivityGroups = value;}
		}

		[Relationship(eRelationship.BulletHasParent,false)]
		protected BulletCollection BulletsInternal
		{
			get{return mBullets;}
			set{mBullets = value;}
		}

		/// <summary>
		/// The contact collection is never created in the constructor, so it stays null until
		/// assigned here.
		/// </summary>
		[Relationship(eRelationship.ActivityGroupHasContacts,false)]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		protected ContactCollection AssociatedContactsInternal
		{
			get{return mAssociatedContacts;}
			set{mAssociatedContacts = value;}
		}





		public String Title
		{
			set 
			{
				String aOld = mTitle;
				mTitle = value;
				ChangeEventFire	("Title", aOld, value);
			}
			
			get 
			{
				return mTitle;
			}
		}

		public eActivityGroupType Type
		{
			set 
			{
				eActivityGroupType aOld = mType;
				mType = value;
				ChangeEventFire	("Type", aOld, value);
			}
			
			get 
			{
				return mType;
			}
		}

		/// <summary>
		/// The event is raised under the name "TimelineStatus", not "Status", so listeners must
		/// match that name.
		/// </summary>
		public Common.eStatus Status
		{
			set
			{
				Common.eStatus aOld = mStatus;
				mStatus = value;
				ChangeEventFire("TimelineStatus", aOld, value);
			}
			get
			{
				return mStatus;
			}
		}

		public eColour StatusColour
		{
			set 
			{
				eColour aOld = mStatusColour;
				mStatusColour = value;
				ChangeEventFire	("StatusColour", aOld, value);
			}
			
			get 
			{
				return mStatusColour;
			}
		}

		public int Completion
		{
		
			set 
			{
				int aOld = mCompletion;
				mCompletion = value;
				ChangeEventFire	("Completion", aOld, value);
			}
			
			get 
			{
				return mCompletion;
			}
		}

		public string Comment
		{
			set 
			{
				string aOld = mComment;
				mComment = value;
				ChangeEventFire	("Comment", aOld, value);
			}
            get 
			{
				return mComment;
			}
		}



		/// <summary>
		/// Stores only the day and keeps GlobalMinDate as the null date; after storing, it may tell
		/// the current project about the change, and then it fires StartDate with the stored value.
		/// </summary>
		public DateTime StartDate
		{
			get
			{
				return mStartDate;
			}
			set 
			{
				DateTime aOld = mStartDate;
				// Any value at or below GlobalMinDate collapses to the null date; any other value
				// keeps its day and drops the time, so 15:30 on a day becomes 00:00 of that day.
				if (value <= DateFormat.GlobalMinDate)
				{
					mStartDate = DateFormat.GlobalMinDate.Date;
				}
				else
				{
					mStartDate = value.Date;// Date == Day only, no time
				}
				// 'Null dates' may be used to denote that a certain date is not known
				// but NO Date values < DateFormat.GlobalMinDate are ever set, thus there
				// is no need for "CheckDate" logic here...
                if ((Interface.Instance != null) && (!Interface.Instance.LoadingProjectFlag) &&
					(this.Type != eActivityGroupType.ProjectProcess) &&
					(value > DateFormat.GlobalMinDate))
				{
					// Reached only when a project interface exists and is not loading, the group
					// is not ProjectProcess, and the given value is a real date; clearing a date
					// to the null date sends no notification.
					Interface.Instance.CurrentProject.ChildObjectDatesChanged(aOld, mStartDate);
				}

				// Fires even when the stored value has not changed.
				ChangeEventFire	("StartDate", aOld, mStartDate);
			}
		}

		/// <summary>
		/// Write-only in effect: the getter always returns -1. The setter takes a Windows FILETIME
		/// in UTC, ignores negatives, maps 0 to the null date, and fires no event or project
		/// notification.
		/// </summary>
		public Int64 StartDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value < 0)
					return;
				if (value == 0)
				{
					mStartDate = DateFormat.GlobalMinDate;
				}
				else
				{
					// Any hour above 12 rolls to the next midnight, while hour 12 and below keep
					// the same day. Example: 13:00 becomes the next day at 00:00; 12:45 stays on
					// its own day.
					DateTime aDT = DateTime.FromFileTimeUtc(value);

					//Adjust Start times which are before noon down to the start of the day.
					if (aDT.Hour > 12)
						mStartDate = aDT.AddDays(1).Date;
					else
						mStartDate = aDT.Date;
				}
			}
		}


		/// <summary>
		/// Goes through the base string helpers; the setter stores the parsed value directly, with
		/// no rounding to the day, no clamping and no event.
		/// </summary>
		public string StartDateString
		{
			get
			{
				return ProjectDataObjectBase.StringFromDateTime(mStartDate);
			}
			set
			{
				mStartDate = ProjectDataObjectBase.DateTimeFromString(value);
			}
		}

		/// <summary>
		/// Mirrors StartDate, except a real date is stored as the last millisecond of its day.
		/// </summary>
		public DateTime EndDate
		{
			get
			{
				return mEndDate;
			}
			set 
			{
				DateTime aOld = mEndDate;
				if (value <= DateFormat.GlobalMinDate)
				{
					mEndDate = DateFormat.GlobalMinDate;
				}
				else
				{
					// Example: any time on a day is stored as 23:59:59.999 of that same day, so
					// Duration counts that day in full.
					mEndDate = value.Date.AddDays(1).AddMilliseconds(-1);
				}

				// 'Null dates' may be used to denote that a certain date is not known
				// but NO Date values < DateFormat.GlobalMinDate are ever set, thus there
				// is no need for "CheckDate" logic here...
                if ((Interface.Instance != null) && (!Interface.Instance.LoadingProjectFlag) &&
					(this.Type != eActivityGroupType.ProjectProcess) &&
					(value > DateFormat.GlobalMinDate))
				{
					Interface.Instance.CurrentProject.ChildObjectDatesChanged(aOld, mEndDate);
				}

				ChangeEventFire("EndDate", aOld, mEndDate);
			}
		}

		/// <summary>
		/// Getter always returns -1; the setter takes a UTC FILETIME, ignores negatives, maps 0 to
		/// the null date and fires no event.
		/// </summary>
		public Int64 EndDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value < 0)
					return;
				if (value == 0)
				{
					mEndDate = DateFormat.GlobalMinDate;
				}
				else
				{
					// Hours below 12 end the previous day, and 12 or later end the same day.
					// Example: 09:00 gives 23:59:59.999 of the day before; 14:00 gives
					// 23:59:59.999 of that day.
					DateTime aDT = DateTime.FromFileTimeUtc(value);

					//Adjust End times which are before noon down to the end of the previous day.
					if (aDT.Hour < 12)
						mEndDate = aDT.Date.AddMilliseconds(-1);
					else
						mEndDate = aDT.Date.AddDays(1).AddMilliseconds(-1);
				}
			}
		}

		public string EndDateString
		{
			get
			{
				return ProjectDataObjectBase.StringFromDateTime(mEndDate);
			}
			set
			{
				// The parsed day is moved to its last millisecond to match the EndDate storage, and
				// a day at or below GlobalMinDate stays the null date, as in EndDate. No change
				// event fires.
				DateTime aDate = ProjectDataObjectBase.DateTimeFromString(value);
				mEndDate = (aDate <= DateFormat.GlobalMinDate) ? DateFormat.GlobalMinDate : aDate.AddDays(1).AddMilliseconds(-1);
			}
		}


		/// <summary>
		/// Inclusive day count, computed on each read and not stored.
		/// </summary>
		[XmlIgnore]
		public int Duration
		{
			//Server Side Calculated property so no need to send for isolation
			get
			{
				// Either date still null gives 0 instead of a span measured from GlobalMinDate.
				if ((mEndDate <= DateFormat.GlobalMinDate) || (mStartDate <= DateFormat.GlobalMinDate))
				{
					return 0;
				}
				else
				{
					// Example: start at 00:00 on day D, end at 23:59:59.999 on day D+2; the
					// difference is 2 days 23:59:59.999, its Days is 2, plus 1 gives 3.
					return (EndDate.Subtract(mStartDate).Days + 1);
				}
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public DateTime BaselineStartDate
		{
			get
			{
				return mBaselineStartDate;
			}
			set 
			{
				DateTime aOld = mBaselineStartDate;
				// Unlike StartDate, the value is not compared with GlobalMinDate and the project
				// is not notified; only the time of day is dropped.
				mBaselineStartDate = value.Date;// Date == Day only, no time
				ChangeEventFire	("BaselineStartDate", aOld, mBaselineStartDate);
			}
		}

		/// <summary>
		/// Same FILETIME rounding as StartDateUTC, written to the baseline start: getter -1,
		/// negatives ignored, 0 the null date, hours above 12 rolled to the next day.
		/// </summary>
		public Int64 BaselineStartDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value < 0)
					return;
				if (value == 0)
				{
					mBaselineStartDate = DateFormat.GlobalMinDate;
				}
				else
				{
					DateTime aDT = DateTime.FromFileTimeUtc(value);

					//Adjust Start times which are before noon down to the start of the day.
					if (aDT.Hour > 12)
						mBaselineStartDate = aDT.AddDays(1).Date;
					else
						mBaselineStartDate = aDT.Date;
				}
			}
		}


		public string BaselineStartDateString
		{
			get
			{
				// Only dates strictly below GlobalMinDate give an empty string; the null date
				// itself is formatted like any other date.
				if (mBaselineStartDate < DateFormat.GlobalMinDate)
				{
					return "";
				}
				return ProjectDataObjectBase.StringFromDateTime(mBaselineStartDate);
			}
			set
			{
				// An empty or null string stores the null date, so a round trip through this
				// property keeps a blank baseline blank.
				if (value == null || value.Equals(""))
				{
					mBaselineStartDate = DateFormat.GlobalMinDate;
				}
				else
				{
					mBaselineStartDate = ProjectDataObjectBase.DateTimeFromString(value);
				}
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public DateTime BaselineEndDate
		{
			get
			{
				return mBaselineEndDate;
			}
			set 
			{
				DateTime aOld = mBaselineEndDate;
				if (value <= DateFormat.GlobalMinDate)
				{
					mBaselineEndDate = DateFormat.GlobalMinDate;
				}
				else
				{
					// Held at the last millisecond of its day, as with EndDate, but with no
					// project notification.
					mBaselineEndDate = value.Date.AddDays(1).AddMilliseconds(-1);
				}
				ChangeEventFire	("BaselineEndDate", aOld, mBaselineEndDate);
			}
		}

		/// <summary>
		/// Same FILETIME rounding as EndDateUTC, applied to the baseline end; no event fires.
		/// </summary>
		public Int64 BaselineEndDateUTC
		{
			get
			{
				return -1;
			}
			set
			{
				if (value < 0)
					return;
				if (value == 0)
				{
					mBaselineEndDate = DateFormat.GlobalMinDate;
				}
				else
				{
					DateTime aDT = DateTime.FromFileTimeUtc(value);

					//Adjust End times which are before noon down to the end of the previous day.
					if (aDT.Hour < 12)
						mBaselineEndDate = aDT.Date.AddMilliseconds(-1);
					else
						mBaselineEndDate = aDT.Date.AddDays(1).AddMilliseconds(-1);
				}
			}
		}

		public string BaselineEndDateString
		{
			get
			{
				if (mBaselineEndDate < DateFormat.GlobalMinDate)
				{
					return "";
				}
				return ProjectDataObjectBase.StringFromDateTime(mBaselineEndDate);
			}
			set
			{
				if (value == null || value.Equals(""))
				{
					mBaselineEndDate = DateFormat.GlobalMinDate;
				}
				else
				{
					// As with EndDateString, the parsed day is stored as its last millisecond, and
					// a day at or below GlobalMinDate stays the null date.
					DateTime aDate = ProjectDataObjectBase.DateTimeFromString(value);
					mBaselineEndDate = (aDate <= DateFormat.GlobalMinDate) ? DateFormat.GlobalMinDate : aDate.AddDays(1).AddMilliseconds(-1);
				}
			}
		}

		/// <summary>
		/// The setter stores nothing itself: UpdateRelationship is expected to fill mTimelineRow
		/// through TimelineRowInternal, and the cached id is then refreshed from that field.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.TimelineRow, typeof(ActivityGroup))]
		[XmlIgnore]
		public TimelineRow TimelineRow
		{
			get
			{
				return mTimelineRow;
			}
			set 
			{
				UpdateRelationship(eRelationship.ActivityGroupHasMainTimelineRow, value);
				// Caches 0 when the row was cleared, so TimelineRowId then reports 0 instead of a
				// stale id.
				mTimelineRowId = (mTimelineRow != null) ? mTimelineRow.Id : 0;
			}
		}

		/// <summary>
		/// Builds a new value on each read, pairing the row's SortOrder with the start date.
		/// </summary>
		[XmlIgnore]
		public ActivityGroupTimelineOrder TimelineRowOrder
		{
			get
			{
				if (mTimelineRow != null)
				{
					return new ActivityGroupTimelineOrder(mTimelineRow.SortOrder, mStartDate);
				}
				else
				{
					// Groups with no main row get int.MaxValue in place of a row sort order.
					return new ActivityGroupTimelineOrder(int.MaxValue, mStartDate);
				}

			}
		}

		/// <summary>
		/// The getter gives the live row's id when linked and the cached id otherwise; the setter
		/// only records an id and does not link any row.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int TimelineRowId
		{
			get
			{
				if (mTimelineRow != null)
				{
					return mTimelineRow.Id;
				}
				else
				{
					return mTimelineRowId;
				}
			}
			set 
			{
				mTimelineRowId = value;
			}
		}

		/// <summary>
		/// The group's place within its timeline row; a group taken off its row is given int.MinValue.
		/// </summary>
		[XmlIgnore]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int SortOrder
		{
			get { return mSortOrder; }
			set { mSortOrder = value; }
		}
		private int mSortOrder;


		/// <summary>
		/// Same pattern as TimelineRow, for the Gantt row link and its cached id.
		/// </summary>
		[XmlIgnore]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public TimelineRow TimelineGanttRow
		{
			get
			{
				return mTimelineGanttRow;
			}
			set 
			{
				UpdateRelationship(eRelationship.ActivityGroupHasGanttTimelineRow, value);
				mTimelineGanttRowId = (mTimelineGanttRow != null) ? mTimelineGanttRow.Id : 0;
			}
		}

		/// <summary>
		/// Live Gantt row id when linked, otherwise the cached or assigned id; setting it links
		/// nothing.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int TimelineGanttRowId
		{
			get
			{
				if (mTimelineGanttRow != null)
				{
					return mTimelineGanttRow.Id;
				}
				else
				{
					return mTimelineGanttRowId;
				}
			}
			set 
			{
				mTimelineGanttRowId = value;
			}
		}


		/// <summary>
		/// Same pattern as TimelineRow, for the review row link and its cached id.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.TimelineReviewRow, typeof(ActivityGroup))]
		[XmlIgnore]
		public TimelineRow TimelineReviewRow
		{
			get
			{
				return mTimelineReviewRow;
			}
			set 
			{
				UpdateRelationship(eRelationship.ActivityGroupHasReviewTimelineRow, value);
				mTimelineReviewRowId = (mTimelineReviewRow != null) ? mTimelineReviewRow.Id : 0;
			}
		}

		/// <summary>
		/// Live review row id when linked, otherwise the cached or assigned id; setting it links
		/// nothing.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int TimelineReviewRowId
		{
			get
			{
				if (mTimelineReviewRow != null)
				{
					return mTimelineReviewRow.Id;
				}
				else
				{
					return mTimelineReviewRowId;
				}
			}
			set 
			{
				mTimelineReviewRowId = value;
			}
		}


		/// <summary>
		/// The setter relies on UpdateRelationship to store the parent through ParentInternal;
		/// there is no separate id field for the parent.
		/// </summary>
		[XmlIgnore]
		[ContextSpecificPasteAttribute(ePasteContext.Parent, typeof(ActivityGroup))]
		public ProjectDataObjectBase Parent
		{
			get { return mParent;}
			set 
			{
				UpdateRelationship(eRelationship.ActivityGroupHasParent, value);
			}
		}

		/// <summary>
		/// Direct accessor for the parent field; unlike the other relationship accessors here, it
		/// passes true as the second Relationship argument.
		/// </summary>
		[Obsolete]
		[Relationship(eRelationship.ActivityGroupHasParent, true)]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		protected ProjectDataObjectBase ParentInternal
		{get{return mParent;}
			set{mParent = value;}}

		/// <summary>
		/// Direct accessor for the main row field, used as the relationship target for TimelineRow.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		[Obsolete]
		[Relationship(eRelationship.ActivityGroupHasMainTimelineRow,false)]
		protected TimelineRow TimelineRowInternal
		{
			get{return mTimelineRow;}
			set{mTimelineRow = value;}
		}

		[Relationship(eRelationship.ActivityGroupHasGanttTimelineRow,false)]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		protected TimelineRow TimelineGanttRowInternal
		{
			get{return mTimelineGanttRow;}
			set{mTimelineGanttRow = value;}
		}

		[Relationship(eRelationship.ActivityGroupHasReviewTimelineRow,false)]
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		protected TimelineRow TimelineReviewRowInternal
		{
			get{return mTimelineReviewRow;}
			set{mTimelineReviewRow = value;}
		}





		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int NetworkDiagramRow
		{
			get {return mNetworkDiagramRow;}
			set
			{
				int aOld = mNetworkDiagramRow;
				mNetworkDiagramRow = value;
				ChangeEventFire("NetworkDiagramRow", aOld, value);
			}
		}



		/// <summary>
		/// Fires a change event; ColourArgb is the form that is serialized.
		/// </summary>
		[XmlIgnore]
		public Color Colour
		{
			get{return mColour;}
			set
			{
				System.Drawing.Color aOld = mColour;
				mColour = value;
				ChangeEventFire("Colour", aOld, mColour);
			}
		}

		/// <summary>
		/// Packs the colour into a 32-bit ARGB value; the setter rebuilds the colour from it
		/// without firing a change event.
		/// </summary>
		public int ColourArgb
		{
			get{return mColour.ToArgb();}
			set{mColour = System.Drawing.Color.FromArgb(value);}
		}

		public DateTime CreationDate
		{
			get
			{
				return mCreationDate;
			}
			set 
			{
				DateTime aOld = mCreationDate;
				mCreationDate = value;
				ChangeEventFire("CreationDate", aOld, value);
			}
		}

		public DateTime ModifiedDate
		{
			get
			{
				return mModifiedDate;
			}
			set 
			{
				DateTime aOld = mModifiedDate;
				mModifiedDate = value;
				ChangeEventFire("ModifiedDate", aOld, value);
			}
		}

		/// <summary>
		/// True only when the current user's identifier appears in the start address list; a null
		/// list gives false.
		/// </summary>
		[XmlIgnore]
		public bool ExportedStartToOutlook
		{
			get
			{
				bool aExported = false;
				if(this.mAddressesStartExportedTo != null)
				{
					foreach(string aAddress in this.mAddressesStartExportedTo)
					{
						// Plain string equality, so the match is exact and case-sensitive.
						if(aAddress == EmailIntegrationManager.Instance.UserIdentifier)
						{
							aExported = true;
							break;
						}
					}
				}
			
				return aExported;
			}
		}

		/// <summary>
		/// Same check as ExportedStartToOutlook, against the end address list.
		/// </summary>
		[XmlIgnore]
		public bool ExportedEndToOutlook
		{
			get
			{
				bool aExported = false;
				if(this.mAddressesEndExportedTo != null)
				{
					foreach(string aAddress in this.mAddressesEndExportedTo)
					{
						if(aAddress == EmailIntegrationManager.Instance.UserIdentifier)
						{
							aExported = true;
							break;
						}
					}
				}

				return aExported;
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public string[] AddressesStartExportedTo
		{
			get
			{
				return this.mAddressesStartExportedTo;
			}
			// When the new list is shorter than the current one, this user's exported start item
			// is deleted by its entry id before the list is replaced. The new value must not be
			// null while a list is already set, since its Length is read.
			set
			{
				// If number of addresses assigned is less than the currently set addresses 
				// then delete the Outlook start task for this Activity Group.
				if ((this.mAddressesStartExportedTo != null) &&
					(this.mAddressesStartExportedTo.Length > value.Length))
				{
					EmailIntegrationManager.Instance.DeleteItemByID(this.CurrentUserStartEntryID);
				}

				String[] aOld = this.mAddressesStartExportedTo;
				this.mAddressesStartExportedTo = value;
				ChangeEventFire("AddressesStartExportedTo", aOld, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public string[] AddressesEndExportedTo
		{
			get
			{
				return this.mAddressesEndExportedTo;
			}
			// Same shrink check as AddressesStartExportedTo, deleting this user's exported end
			// item.
			set
			{
				// If number of addresses assigned is less than the currently set addresses 
				// then delete the Outlook end task for this Activity Group.
				if ((this.mAddressesEndExportedTo != null) &&
					(this.mAddressesEndExportedTo.Length > value.Length))
				{
					EmailIntegrationManager.Instance.DeleteItemByID(this.CurrentUserEndEntryID);
				}

				String[] aOld = this.mAddressesEndExportedTo;
				this.mAddressesEndExportedTo = value;
				ChangeEventFire("AddressesEndExportedTo", aOld, value);
			}
		}

		/// <summary>
		/// Stored as given, with a change event; CurrentUserStartEntryID looks up the current
		/// user's entry here.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public TalraBexNameValueCollection ExportStartEntryIDs
		{
			get
			{
				return this.mExportStartEntryIDs;
			}
			set
			{
				TalraBexNameValueCollection aOld = mExportStartEntryIDs;
				this.mExportStartEntryIDs = value;
				ChangeEventFire("ExportStartEntryIDs", aOld, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public TalraBexNameValueCollection ExportEndEntryIDs
		{
			get
			{
				return this.mExportEndEntryIDs;
			}
			set
			{
				TalraBexNameValueCollection aOld = this.mExportEndEntryIDs;
				this.mExportEndEntryIDs = value;
				ChangeEventFire("ExportEndEntryIDs", aOld, value);
			}
		}


		[XmlIgnore]
		public string CurrentUserStartEntryID
		{
			get
			{
				string aStartEntryID = null;
				// Returns null when no collection is set or it has no entry for the current user
				// identifier.
				if ((this.mExportStartEntryIDs != null) &&
					(this.mExportStartEntryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier)))
				{
					aStartEntryID = this.mExportStartEntryIDs[EmailIntegrationManager.Instance.UserIdentifier];
				}
				return aStartEntryID;
			}
		}


		/// <summary>
		/// Same lookup as CurrentUserStartEntryID, in the end entry collection.
		/// </summary>
		[XmlIgnore]
		public string CurrentUserEndEntryID
		{
			get
			{
				string aEndEntryID = null;
				if ((this.mExportEndEntryIDs != null) &&
					(this.mExportEndEntryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier)))
				{
					aEndEntryID = this.mExportEndEntryIDs[EmailIntegrationManager.Instance.UserIdentifier];
				}
				return aEndEntryID;
			}
		}



		[XmlIgnore]
		[PasteToExistingObject(true)]
		public Contact ResponsibleContact
		{
			get
			{
				return mResponsibleContact;
			}
			set 
			{
				// Storage is left to UpdateRelationship and ResponsibleContactInternal; this
				// property is marked to paste onto an existing object.
				UpdateRelationship(eRelationship.ActivityGroupHasResponsibleContact, value);
			}
		}

		/// <summary>
		/// Live contact id when a contact is linked, otherwise the stored id; setting it does not
		/// link a contact.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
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

	
		/// <summary>
		/// Read-only reference to the owned collection; callers change its contents instead of
		/// replacing it.
		/// </summary>
		public SubActivityGroupCollection SubActivityGroups
		{
			get{return mSubActivityGroups;}
		}

		/// <summary>
		/// May be null, because the constructor does not create this collection.
		/// </summary>
		[XmlIgnore]
		public ContactCollection AssociatedContacts
		{
			get { return mAssociatedContacts; }
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int[] AssociatedContactIds
		{
			get
			{
				int[] aAssociatedContactIds;
              
				// With a live collection, a new array of ids is built in its enumeration order on
				// each read, so changing that array does not affect the group.
				if (mAssociatedContacts != null)
				{
					aAssociatedContactIds = new int[mAssociatedContacts.Count];
					int i = 0;
					foreach (Contact aContact in mAssociatedContacts)
					{
						aAssociatedContactIds[i++] = aContact.Id;
					}
				}
				else
				{
					// Without a collection, the stored array is returned as is, and it may be
					// null.
					aAssociatedContactIds = mAssociatedContactIds;
				}

				return aAssociatedContactIds;
			}
			set { mAssociatedContactIds = value; }
		}

		public BulletCollection Bullets
		{
			get{return mBullets;}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public bool DeselectedInLastReport
		{
			get{return mDeselectedInLastReport;}
			set
			{
				bool aOld = mDeselectedInLastReport;
				mDeselectedInLastReport = value;
				ChangeEventFire("DeselectedInLastReport", aOld, value);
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
				ePerformance aOld = mPerformance;
				mPerformance = value;
				// The event is raised under "TimelinePerformance", not "Performance".
				ChangeEventFire("TimelinePerformance", aOld, value);
			}
		}
		#endregion

		#region RO Implementation

		/// <summary>
		/// Explicit read-only interface members hand out the same objects as the public properties,
		/// typed as their read-only interfaces.
		/// </summary>
		[XmlIgnore] ITimelineRowRO IActivityGroupRO.TimelineRow
		{
			get{return mTimelineRow;}
		}

		[XmlIgnore] IBulletCollectionRO IActivityGroupRO.Bullets
		{
			get{return mBullets;}
		}

		/// <summary>
		/// Filters the bullets by FreeText type on each read, the same filter FreeTextBullets uses.
		/// </summary>
		[XmlIgnore] 
		public IBulletCollectionRO CommentBullets
		{
			get{return Bullet.SubsetFromCollection(mBullets, eBulletType.FreeText);}
		}

		[XmlIgnore] ITimelineRowRO IActivityGroupRO.TimelineGanttRow
		{
			get{return mTimelineGanttRow;}
		}

		[XmlIgnore] ITimelineRowRO IActivityGroupRO.TimelineReviewRow
		{
			get{return mTimelineReviewRow;}
		}

		[XmlIgnore] IContactRO IActivityGroupRO.ResponsibleContact
		{
			// Goes through the public ResponsibleContact getter, so it returns the same linked
			// contact or null.
			get{return ResponsibleContact;}
		}

		[XmlIgnore] ISubActivityGroupCollectionRO IActivityGroupRO.SubActivityGroups
		{
			get{return mSubActivityGroups;}
		}

		/// <summary>
		/// Each of these subsets filters mBullets by one bullet type on each read.
		/// </summary>
		[XmlIgnore] 
		public IBulletCollectionRO ProjectObjectiveBullets
		{
			get{return Bullet.SubsetFromCollection(mBullets, eBulletType.ProjectObjective);}
		}

		[XmlIgnore] 
		public IBulletCollectionRO KeyIssueBullets
		{
			get{return Bullet.SubsetFromCollection(mBullets, eBulletType.KeyIssue);}
		}

		[XmlIgnore] 
		public IBulletCollectionRO DeliverableBullets
		{
			get{return Bullet.SubsetFromCollection(mBullets, eBulletType.Deliverable);}
		}

		[XmlIgnore] 
		public IBulletCollectionRO SuccessMetricBullets
		{
			get{return Bullet.SubsetFromCollection(mBullets, eBulletType.SuccessMetric);}
		}

		[XmlIgnore] 
		public IBulletCollectionRO BudgetBullets
		{
			get
			{
				Trace.Write(eTraceLevel.VERBOSE, "ActivityGroup::BudgetBullets");
				return Bullet.SubsetFromCollection(mBullets, eBulletType.Budget);
			}
		}

		[XmlIgnore] 
		public IBulletCollectionRO FreeTextBullets
		{
			get
			{
				Trace.Write(eTraceLevel.VERBOSE, "ActivityGroup::FreeTextBullets");
				return Bullet.SubsetFromCollection(mBullets, eBulletType.FreeText);
			}
		}

		[XmlIgnore] IContactCollectionRO IActivityGroupRO.AssociatedContacts
		{
			get{return mAssociatedContacts;}
		}



		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		[XmlIgnore] 
		public IEventCollectionRO Events
		{
			get{
				// Builds a new collection on each read from each sub group's events, in sub group
				// order; with no sub groups it is empty.
				EventCollection aColl = new EventCollection();
				foreach(SubActivityGroup aSub in mSubActivityGroups)
				{
					aColl.AddRange(aSub.Events);
				}
				return aColl;
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		[XmlIgnore] 
		public IEventCollectionRO Meetings
		{
			get{
				EventCollection aColl = new EventCollection();
				foreach(SubActivityGroup aSub in mSubActivityGroups)
				{
					// Only events whose type is Meeting are kept.
					foreach(IEventRO e in aSub.Events)
					{
						if (e.EventType == eEventType.Meeting)
							aColl.Add(e);
					}
				}
				return aColl;
			}
		}


		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		[XmlIgnore] 
		public IEventCollectionRO Milestones
		{
			get{
				EventCollection aColl = new EventCollection();
				foreach(SubActivityGroup aSub in mSubActivityGroups)
				{
					foreach(IEventRO e in aSub.Events)
					{
						// Only events whose type is Milestone are kept.
						if (e.EventType == eEventType.Milestone)
							aColl.Add(e);
					}
				}
				return aColl;
			}
		}
		#endregion

		public override string ToString()
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::ToString()");
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroup::ToString() Returns");
			// Returns the title as is, which is null until a title is set.
			return Title;
		}
		#region Events



		internal void CreateEventFire()
		{
			// The handler is static, so one subscriber list serves every ActivityGroup; with none
			// attached this does nothing.
			if (OnObjectCreated != null)
			{
				OnObjectCreated(this, new DataObjectCreatedEventArgs(this));
			}
		}

		/// <summary>
		/// Assignment replaces the whole static delegate for all instances.
		/// </summary>
		[XmlIgnore]
		public static ObjectCreatedEventHandler OnObjectCreated
		{
			get{return mOnObjectCreated;}
			set{mOnObjectCreated = value;}
		}




		[ContextSpecificPasteAttribute(ePasteContext.AGSUDSO, typeof(ActivityGroup))]
		[XmlIgnore]
		public int ActivityGroupSummaryCurrentUDSO
		{
			get 
			{
				Trace.Write(eTraceLevel.VERBOSE, "ActivityGroup::ActivityGroupSummaryCurrentUDSO.get ");
				return mActivityGroupSummaryCurrentUDSO;
			}
			// Needs Interface.Instance and its CurrentProject. UpdateUDSOs gets all of the
			// project's groups, this group, the new and old values, and the backing field found by
			// reflection, and its return value is what is stored, which may differ from the value
			// given. The field name string must match the field declaration.
			set 
			{
				Trace.Write(eTraceLevel.DEBUG, "ActivityGroup::ActivityGroupSummaryCurrentUDSO.set ");

				//keep a copy of the old value
				int aOldValue = mActivityGroupSummaryCurrentUDSO;

				//call the update function which updates the other activity groups, and gets the value we need to
				//assign to this one
				mActivityGroupSummaryCurrentUDSO = ProjectDataObjectBase.UpdateUDSOs(Interface.Instance.CurrentProject.ActivityGroups, 
					this,
					value,
					aOldValue, 
					typeof(ActivityGroup).GetField("mActivityGroupSummaryCurrentUDSO",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic),					
					"ActivityGroupSummaryCurrentUDSO");

				ChangeEventFire	("ActivityGroupSummaryCurrentUDSO", aOldValue, mActivityGroupSummaryCurrentUDSO);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int ActivityGroupSummaryCurrentUDSONoUpdate
		{
			get 
			{
				Trace.Write(eTraceLevel.VERBOSE, "ActivityGroup::ActivityGroupSummaryCurrentUDSO.get ");
				return mActivityGroupSummaryCurrentUDSO;
			}
			set 
			{
				Trace.Write(eTraceLevel.DEBUG, "ActivityGroup::ActivityGroupSummaryCurrentUDSO.set ");

				//keep a copy of the old value
				int aOldValue = mActivityGroupSummaryCurrentUDSO;

				// Stores directly without renumbering other groups, yet fires the same event name
				// as the updating setter, so listeners cannot tell the two apart.
				mActivityGroupSummaryCurrentUDSO = value;
				ChangeEventFire	("ActivityGroupSummaryCurrentUDSO", aOldValue, value);
			}
		}

		/// <summary>
		/// Writes the same field with no trace, no change event and no renumbering.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		private int ActivityGroupSummaryCurrentUDSONoEventsOrUpdate
		{
			get 
			{
				return mActivityGroupSummaryCurrentUDSO;
			}
			set 
			{
				mActivityGroupSummaryCurrentUDSO = value;
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int ActivityGroupSummarySavedUDSO
		{
			get 
			{
				Trace.Write(eTraceLevel.VERBOSE, "ActivityGroup::ActivityGroupSummarySavedUDSO.get ");
				return mActivityGroupSummarySavedUDSO;
			}
			set 
			{

				//keep a copy of the old value
				int aOldValue = mActivityGroupSummarySavedUDSO;

				// Plain store with an event; unlike ActionListOverTimeSavedUDSO, the current value
				// is left alone.
				mActivityGroupSummarySavedUDSO = value;

				ChangeEventFire	("ActivityGroupSummarySavedUDSO", aOldValue, value);
			}
		}


		[ContextSpecificPasteAttribute(ePasteContext.ALOTUDSO, typeof(ActivityGroup))]
		[XmlIgnore]
		public int ActionListOverTimeCurrentUDSO
		{
			get 
			{
				return mActionListOverTimeCurrentUDSO;
			}
			// Same renumbering path as ActivityGroupSummaryCurrentUDSO, for the
			// action-list-over-time ordering; the stored value is UpdateUDSOs's result.
			set 
			{

				//keep a copy of the old value
				int aOldValue = mActionListOverTimeCurrentUDSO;

				//call the update function which updates the other ALOTs, and gets the value we need to
				//assign to this one
				mActionListOverTimeCurrentUDSO = ProjectDataObjectBase.UpdateUDSOs(Interface.Instance.CurrentProject.ActivityGroups, 
					this,
					value,
					aOldValue, 
					typeof(ActivityGroup).GetField("mActionListOverTimeCurrentUDSO",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic),					
					"ActionListOverTimeCurrentUDSO");

				ChangeEventFire	("ActionListOverTimeCurrentUDSO", aOldValue, mActionListOverTimeCurrentUDSO);
			}
		}

		/// <summary>
		/// Stores directly without renumbering other groups, and fires the same event name as the
		/// updating setter.
		/// </summary>
		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		[XmlIgnore]
		public int ActionListOverTimeCurrentUDSONoUpdate
		{
			get 
			{
				return mActionListOverTimeCurrentUDSO;
			}
			set 
			{

				//keep a copy of the old value
				int aOldValue = mActionListOverTimeCurrentUDSO;

				mActionListOverTimeCurrentUDSO = value;

				ChangeEventFire	("ActionListOverTimeCurrentUDSO", aOldValue, value);
			}
		}

		[ContextSpecificPasteAttribute(ePasteContext.Ignore, typeof(ActivityGroup))]
		public int ActionListOverTimeSavedUDSO
		{
			get 
			{
				return mActionListOverTimeSavedUDSO;
			}
			set 
			{
				int aOldValue = mActionListOverTimeSavedUDSO;

				mActionListOverTimeSavedUDSO = value;
				// Saving also resets the current value, with no renumbering and no event for it.
				// Example: setting saved to 5 makes both saved and current 5, and only the saved
				// change is announced.
				mActionListOverTimeCurrentUDSO = value;

				ChangeEventFire	("ActionListOverTimeSavedUDSO", aOldValue, value);
			}
		}
		#endregion

		#region IComparable Members

		public override int CompareTo(object obj)
		{
			if (obj is ActivityGroup)
			{
				// Orders by Title with string.CompareTo; a null title on this group throws, while
				// a null title on the other compares as smaller.
				return this.Title.CompareTo(((ActivityGroup)obj).Title);
			}
			else
			{
				// Any other object, including null, throws instead of being ordered.
				throw new ArgumentException("Must be a valid ActivityGroup");
			}
		}

		#endregion
	}
}
