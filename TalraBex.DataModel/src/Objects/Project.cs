/*
 * Holds one project's data as the root of its object graph: settings, the child collections of
 * activity groups, timeline rows, bullets, contacts, issues and status reports, and one root
 * collection per object type. Most setters store the value, copy colour, font and date settings
 * into process-wide caches such as CustomSettings, DateFormat and StringCache, and then raise
 * ChangeEventFire with the old and new values. Load deserializes XML, and InitialiseAfterXmlLoad
 * then registers objects with the roots, rebinds contacts, timeline rows and milestones by ID, and
 * stretches the project-process activity group over all dates. ChildObjectDatesChanged keeps that
 * group's range in step with later edits, and Save writes the XML back. View and control states
 * are kept per view type and stored as binary blobs, which are read back through StateTypeBinder.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections.Specialized;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.Root;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects.Versioning;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Implements both the writable model and the read-only IProjectRO view. The explicit interface
	/// members hand out the same collection objects as the public properties, typed as read-only
	/// interfaces.
	/// </summary>
	public class Project
	: ProjectDataObjectBase, IProjectDataObjectBaseRO, IProjectRO
	{
		/// <summary>
		/// Static, so one relationship cache is shared by every Project instance in the process.
		/// The base class reaches it through the RelationshipCache override.
		/// </summary>
		protected static HybridDictionary mRelationshipCache;
		/// <summary>
		/// Static, so subscribers receive creation events raised by any Project through
		/// CreateEventFire.
		/// </summary>
		[NonSerialized]
		protected static ObjectCreatedEventHandler mOnObjectCreated;

		private string mTitle;
		private eStatus mStatus;
		private ePerformance mPerformance;
		private eColour mStatusColour;
		private int mCompletion;
		private DateTime mStartDate;
		private DateTime mEndDate;


		private DateTime mModifiedDate;

		private DateTime mCreationDate;

		private string mProjectFontName;

		/// <summary>
		/// When one of these flags is true, the matching getter returns the configured default font
		/// or name instead of the stored one. The font and name setters recompute the flags on each
		/// assignment.
		/// </summary>
		private bool mUseProjectCustomFontForProjectFontName;
		private bool mUseProjectCustomFontForDefaultEventFont;
		private bool mUseProjectCustomFontForDefaultIssueFont;

		private string mPowerpointTemplateFile;
		private string mPowerpointTemplateFileDisplayName;
		
		/// <summary>
		/// Stays null until the first RootCollectionFromType call, which fills it. From then on it
		/// maps each object type to the root collection that holds objects of that type.
		/// </summary>
		private HybridDictionary mRootCollectionTypeCache;

		/// <summary>
		/// Child collections owned by this project. Each is built in the constructor with the
		/// relationship that ties its items back to this project.
		/// </summary>
		private ActivityGroupCollection mActivityGroups;
		private TimelineRowCollection mTimelineRows;
		private BulletCollection mBullets;
		private ContactCollection mContacts;
		private IssueCollection mIssues;
		private StatusReportCollection mStatusReports;
		
		/// <summary>
		/// Custom item names; the setter also installs them in StringCache.
		/// </summary>
		private TalraBexNameValueCollection mItemNamesCollection;

		/// <summary>
		/// Raw image bytes; the read-only ReplacementLogo decodes a new image from them on each
		/// access.
		/// </summary>
		private byte[] mReplacementLogoBytes;

		private string mCustomFontName;
	
		/// <summary>
		/// Culture identifier (LCID) used for date formatting. Setting it through DateLocale also
		/// resets DateFormat's caches.
		/// </summary>
		private int mDateLocale;

		private TalraBexFont mDefaultEventFont;
		private Color mDefaultEventColour;
		
		private TalraBexFont mDefaultIssueFont;
		private Color mDefaultIssueColour;

		/// <summary>
		/// Project copy of the week-one date; the WeekOneDate setter also pushes it into
		/// DateFormat.
		/// </summary>
		private DateTime mWeekOneDate;

		/// <summary>
		/// Working-day flags. Any change sets mResetLastWorkingDay so that LastWorkingDayInWeek
		/// recomputes on its next read.
		/// </summary>
		private bool mWorkMondays;
		private bool mWorkTuesdays;
		private bool mWorkWednesdays;
		private bool mWorkThursdays;
		private bool mWorkFridays;
		private bool mWorkSaturdays;
		private bool mWorkSundays;
		
		/// <summary>
		/// Entry IDs of removed items; here they are only stored and reported through change
		/// events.
		/// </summary>
		private string[] mDeletedItemEntryIDs;
		/// <summary>
		/// When true, ChildObjectDatesChanged builds the project-process group's range from the
		/// first two distinct child dates it receives, and then clears this flag.
		/// </summary>
		private bool mPPActivityGroupSetToTimelineDates;
		
		private bool mSetOutlookLabelPropertyOnExport;
		
		private TalraBexFont mProjectTitleFont;
		private bool mUseProjectCustomFontForTitleFont;

		/// <summary>
		/// Colour settings stored as ARGB integers. For most of them, a non-zero value is also
		/// copied into the matching CustomSettings.Colours cache, while zero leaves the cache
		/// unchanged.
		/// </summary>
		private int mActivityGroupLabelRow;
		private int mDefaultNewAGColour;
		private int mMeetingColour;
		private int mMilestoneColour;
		private int mTitleRowBG;
		private int mLegendRowBG;
		private int mTimelineScaleBG;
		private int mViewRowTitleBG;
		private int mActionColour;
		private int mGridHeader;
		private int mPrintBorderColour;

		private bool mPerformanceImageTypeSet = false;

		private int mObjAndScopeColumnHeader;
		private int mObjAndScopeBorder;
			
		
		private int mAGGroupBulletBox;
		private int mAGGroupBulletBoxAlt;
		private int mAGLegendColour1;
		private int mAGLegendColour2;
		private int mAGLegendColour3;
		private int mAGLegendColour4;
		private int mAGLegendColour5;
		private int mAGLegendColour6;
		private int mAGLegendColour7;
		private int mAGLegendColour8;

		/// <summary>
		/// One root collection per object type. RootCollectionFromType finds them through their
		/// RootCollectionAttribute, and AddObjectsToRoot fills them after a load.
		/// </summary>
		private ActivityGroupRootCollection mActivityGroupsRoot;
		private SubActivityGroupRootCollection mSubActivityGroupsRoot;
		private ContactRootCollection mContactsRoot;
		private IssueRootCollection mIssuesRoot;
		private ActionPointRootCollection mActionPointsRoot;
		private EventRootCollection mEventsRoot;
		private BulletRootCollection mBulletsRoot;
		private TimelineRowRootCollection mTimelineRowsRoot;
		private StatusReportRootCollection mStatusReportsRoot;
		/// <summary>
		/// View states keyed by eViewType; ViewState(eViewType) creates missing entries on demand.
		/// </summary>
		private ListDictionary mViewStates;
		
		/// <summary>
		/// Version labels read from the string manager. NoVersion is also the fallback of
		/// FileMajorMinorVersion and the starting value of mFileVersion.
		/// </summary>
		static public string NoVersion = _garrovel_EncryptedStringManager.GetString(568);
		static public string OnePointZero = _garrovel_EncryptedStringManager.GetString(569);
		static public string OnePointOne = _garrovel_EncryptedStringManager.GetString(570);
		static public string OnePointTwo = _garrovel_EncryptedStringManager.GetString(571);

		/// <summary>
		/// Replaced from the XML on load and stamped with the running product version by Save.
		/// </summary>
		private string mFileVersion = NoVersion;

		/// <summary>
		/// Cached result of LastWorkingDayInWeek, valid while mResetLastWorkingDay is false. Both
		/// start at their defaults, so until a working-day or first-day setter runs the property
		/// returns default(DayOfWeek), which is Sunday.
		/// </summary>
		private DayOfWeek mLastWorkingDayInWeek;

		/// <summary>
		/// GlobalMinDate means "not seen yet" for ChildObjectDatesChanged. mFirstEventDate holds
		/// the first child date seen while PPActivityGroupSetToTimelineDates is true.
		/// </summary>
		private DateTime mLastStatusReportDate = DateFormat.GlobalMinDate;
		private DateTime mFirstEventDate = DateFormat.GlobalMinDate;
		private DayOfWeek mFirstDayInWorkingWeek = DayOfWeek.Monday;
		private bool mResetLastWorkingDay;
		private long mLastModifiedTime;
		private long mFileSize;

		/// <summary>
		/// Color.Empty means "not set"; the colour getters substitute the default item text colour
		/// for it.
		/// </summary>
		private Color mProjectTitleColour = Color.Empty;
		private Color mProjectCustomFontColour = Color.Empty;
		private bool mPageLabelHideSortByOnPrint;
		private ePerformanceImageType mPerformanceImageType = ePerformanceImageType.Electric;

		/// <summary>
		/// Initialises a new Project object.
		/// </summary>
		public Project() : 
			this(Guid.Empty)
		{
			// Resets the static Event and ActivityGroup counters. XmlSerializer builds projects
			// through this constructor, so InitialiseAfterXmlLoad counts the loaded items up from
			// zero.
			Event.mInstanceCount = 0;
			ActivityGroup.mInstanceCount = 0;
		}

		public long LastModifiedTime
		{
			get
			{
				return mLastModifiedTime;
			}
			set
			{
				mLastModifiedTime = value;
			}
		}

		/// <summary>
		/// Initialises a new Project object with the specified ID.
		/// </summary>
		public Project(Guid xiGuid) : base(xiGuid)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(566));

			// Clears project-specific values from the process-wide CustomSettings. Creating any
			// Project therefore discards those set by a project created earlier.
			CustomSettings.Instance.ClearProjectSpecifics();
			
			// Root collections are created first, so they exist before any child collection or
			// item refers to them. RootCollectionFromType reads them later through reflection.
			mActivityGroupsRoot = new ActivityGroupRootCollection();
			mSubActivityGroupsRoot = new SubActivityGroupRootCollection();
			mContactsRoot = new ContactRootCollection();
			mIssuesRoot = new IssueRootCollection();
			mActionPointsRoot = new ActionPointRootCollection();
			mEventsRoot = new EventRootCollection();
			mBulletsRoot = new BulletRootCollection();
			mTimelineRowsRoot = new TimelineRowRootCollection();
			mStatusReportsRoot = new StatusReportRootCollection();

			// Each child collection receives its relationship and this project as owner. Timeline
			// rows and bullets also keep item sort orders maintained as items are added.
			mTimelineRows = new TimelineRowCollection(eRelationship.TimelineRowHasParent, this);
			mTimelineRows.MaintainItemSortOrders = true;
			mActivityGroups = new ActivityGroupCollection(eRelationship.ActivityGroupHasParent, this);
			mStatusReports = new StatusReportCollection(eRelationship.StatusReportHasProject, this);
			mItemNamesCollection = new TalraBexNameValueCollection();
			mContacts = new ContactCollection(eRelationship.ContactHasProject, this);
			mIssues = new IssueCollection(eRelationship.IssueHasProject, this);
			mPerformance = ePerformance.None;
			mBullets = new BulletCollection(eRelationship.BulletHasParent, this);
			mBullets.MaintainItemSortOrders = true;
			mDefaultEventColour = Color.Empty;
			// The default fonts for events and issues start with the configured default font name
			// and the default bullet size.
			mDefaultEventFont = new TalraBexFont(new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize));
			mDefaultIssueColour = Color.Empty;
			mDefaultIssueFont = new TalraBexFont(new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize));
			// Goes through the DateLocale setter, so DateFormat's caches are reset for the current
			// culture.
			DateLocale = CultureInfo.CurrentCulture.LCID;
			mViewStates = new ListDictionary();
			mPerformance = ePerformance.None;
			mSetOutlookLabelPropertyOnExport = true;


			// Counters restart at zero for every new project. InitialiseAfterXmlLoad increments
			// them once per loaded activity group and once per event.
			Event.mInstanceCount = 0;
			ActivityGroup.mInstanceCount = 0;

			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(567));
		}      
      
		/// <summary>
		/// The hybrid dictionary that maps ID to collections of objects that
		/// are related to this object through a particular relationship.
		/// </summary>
		protected override HybridDictionary RelationshipCache
		{
			// Exposes the static cache to the base class, so a value set through any Project
			// instance is seen by all of them.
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
		/// The title of the Project
		/// </summary>
		public string Title
		{
			set
			{
				// The old value is captured before assignment so change listeners receive both
				// values. No equality check is made, so assigning the current value still raises
				// the event; most setters below follow this pattern.
				string lOldValue = mTitle;
				mTitle = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(447), lOldValue, value);
			}
			get
			{
				return mTitle;
			}
		}

		public string FileVersion
		{
			get
			{
				return mFileVersion;
			}
			set
			{
				mFileVersion = value;
			}
		}

		/// <summary>
		/// Splits mFileVersion on each character of the separator string and rejoins the first two
		/// parts with that same separator. For example, a four-part version A, B, C, D yields A and
		/// B joined by the separator. With fewer than two parts, NoVersion is returned.
		/// </summary>
		public string FileMajorMinorVersion
		{
			get
			{
				string[] lVersionParts = mFileVersion.Split(_garrovel_EncryptedStringManager.GetString(428).ToCharArray());
				if (lVersionParts.Length < 2)
				{
					return NoVersion;
				}
				else
				{
					return lVersionParts[0] + _garrovel_EncryptedStringManager.GetString(428) + lVersionParts[1];
				}
			}
		}
      
		/// <summary>
		/// The current status.
		/// </summary>
		public eStatus Status
		{
			set
			{
				eStatus lOldValue = mStatus;
				mStatus = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(454), lOldValue, value);
			}
			get
			{
				return mStatus;
			}
		}
      
		/// <summary>
		/// The current performance.
		/// </summary>
		public ePerformance Performance
		{
			set
			{
				ePerformance lOldValue = mPerformance;
				mPerformance = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(453), lOldValue, value);
			}
			get
			{
				return mPerformance;
			}
		}
      
		/// <summary>
		/// The status banner colour.
		/// </summary>
		public eColour StatusColour
		{
			set
			{
				eColour lOldValue = mStatusColour;
				mStatusColour = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(474), lOldValue, value);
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
				int lOldValue = mCompletion;
				mCompletion = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(475), lOldValue, value);
			}
			get
			{
				return mCompletion;
			}
		}

		public DateTime StartDate
		{
			set
			{
				DateTime lOldValue = mStartDate;
				mStartDate = value;
				// Also moves the process-wide DateFormat.WeekOneDate to 1 January of the new start
				// year. This overrides any value set earlier through WeekOneDate, so the later of
				// the two assignments wins.
				DateFormat.WeekOneDate = new DateTime(value.Year, 1, 1);
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(94), lOldValue, value);
			}
			get
			{
				return mStartDate;
			}
		}
      
		public DateTime EndDate
		{
			set
			{
				DateTime lOldValue = mEndDate;
				mEndDate = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(237), lOldValue, value);
			}
			get
			{
				return mEndDate;
			}
		}
      
		public DateTime CreationDate
		{
			set
			{
				DateTime lOldValue = mCreationDate;
				mCreationDate = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(93), lOldValue, value);
			}
			get
			{
				return mCreationDate;
			}
		}
      
		public DateTime ModifiedDate
		{
			set
			{
				DateTime lOldValue = mModifiedDate;
				mModifiedDate = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(479), lOldValue, value);
			}
			get
			{
				return mModifiedDate;
			}
		}

		[XmlIgnore]
		public Font ProjectTitleFont
		{
			set
			{
				// The flag is set only when no title font was stored yet. After the first
				// assignment the getter keeps returning the default title font; from the second
				// assignment on, the flag clears and the stored font is returned.
				mUseProjectCustomFontForTitleFont = mProjectTitleFont == null;
				Font lOldValue = null;
				if (mProjectTitleFont != null)
				{
					lOldValue = mProjectTitleFont.Font;
				}
				mProjectTitleFont = new TalraBexFont(value);
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(451), lOldValue, value);
			}
			get
			{
				// Falls back to a new Font built from the default font name and the header title
				// size. Each call allocates a new Font.
				if (mUseProjectCustomFontForTitleFont || mProjectTitleFont == null)
				{
					return new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.Header.TitleSize);
				}
				else
				{
					return mProjectTitleFont == null ? null : mProjectTitleFont.Font;
				}
			}
		}

		/// <summary>
		/// Sets the stored font directly, without touching the flag or raising a change event.
		/// Because ProjectTitleFont is excluded from XML, this is the property the serializer reads
		/// and writes.
		/// </summary>
		public TalraBexFont TalraBexTitleFont
		{
			set
			{
				mProjectTitleFont = value;
			}
			get
			{
				return mProjectTitleFont;
			}
		}

		public bool UseProjectCustomFontForTitleFont
		{
			set
			{
				mUseProjectCustomFontForTitleFont = value;
			}
			get
			{
				return mUseProjectCustomFontForTitleFont;
			}
		}

		[XmlIgnore]
		public Color ProjectCustomFontColour
		{
			get
			{
				return mProjectCustomFontColour;
			}
		}

		[XmlIgnore]
		public int ProjectCustomFontColourArgbFireEvent
		{
			// Routes through ProjectCustomFontColourArgb so that 0 maps to Color.Empty, then
			// raises the change with the resulting colour. The serializer uses the non-firing
			// ProjectCustomFontColourArgb instead, because this property is XML-ignored.
			set
			{
				Color lOldValue = mProjectCustomFontColour;
				ProjectCustomFontColourArgb = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(602), lOldValue, mProjectCustomFontColour);
			}
			get
			{
				return ProjectCustomFontColourArgb;
			}
		}

		public int ProjectCustomFontColourArgb
		{
			set
			{
				// Color.Empty.ToArgb() is 0, so a stored 0 comes back as Color.Empty rather than
				// as Color.FromArgb(0).
				if (value == Color.Empty.ToArgb())
				{
					mProjectCustomFontColour = Color.Empty;
				}
				else
				{
					mProjectCustomFontColour = Color.FromArgb(value);
				}
			}
			get
			{
				return mProjectCustomFontColour.ToArgb();
			}
		}
		
		[XmlIgnore]
		public Color ProjectTitleColour
		{
			set
			{
				// Compares with the getter's value, which substitutes the default item text colour
				// for Empty. While the colour is unset, assigning that default colour therefore
				// raises no change and the field stays Empty.
				if (value != ProjectTitleColour)
				{
					Color lOldValue = mProjectTitleColour;
					mProjectTitleColour = value;					
					ChangeEventFire(_garrovel_EncryptedStringManager.GetString(452), lOldValue, value);
				}
			}
			get
			{
				// Compares ARGB values rather than Color equality: Color.FromArgb(0) and
				// Color.Empty differ under ==, but both give ARGB 0, so both count as unset.
				return mProjectTitleColour.ToArgb() == Color.Empty.ToArgb() ? CustomSettings.Colours.DefaultItemText: mProjectTitleColour;
			}
		}

		public int ProjectTitleColourArgb 
		{
			set
			{
				// Unlike ProjectCustomFontColourArgb, 0 becomes Color.FromArgb(0) rather than
				// Color.Empty. The getter still treats it as unset, because ProjectTitleColour
				// compares ARGB values.
				mProjectTitleColour = Color.FromArgb(value);
			}
			get
			{
				return mProjectTitleColour.ToArgb();
			}
		}

		public ActivityGroupCollection ActivityGroups 
		{
			get
			{
				return mActivityGroups;
			}
		}

		/// <summary>
		/// Protected, settable counterpart of ActivityGroups that carries the Relationship
		/// attribute for this collection. The other Internal properties follow the same pattern for
		/// their collections.
		/// </summary>
		[Relationship(eRelationship.ActivityGroupHasParent, false)]
		protected ActivityGroupCollection ActivityGroupsInternal
		{
			get
			{
				return mActivityGroups;
			}
			set
			{
				mActivityGroups = value;
			}
		}
            
		public TimelineRowCollection TimelineRows 
		{
			get
			{
				return mTimelineRows;
			}
		}

		[Relationship(eRelationship.TimelineRowHasParent, false)]
		protected TimelineRowCollection TimelineRowsInternal
		{
			get
			{
				return mTimelineRows;
			}
			set
			{
				mTimelineRows = value;
			}
		}
            
		[Relationship(eRelationship.BulletHasParent, false)]
		protected BulletCollection BulletsInternal
		{
			get
			{
				return mBullets;
			}
			set
			{
				mBullets = value;
			}
		}
            
		/// <summary>
		/// The bullets of this project.
		/// </summary>
		public BulletCollection Bullets
		{
			get
			{
				return mBullets;
			}
		}
      
		/// <summary>
		/// The contacts of this project.
		/// </summary>
		public ContactCollection Contacts 
		{
			get
			{
				return mContacts;
			}
		}

		/// <summary>
		/// The issues of this project.
		/// </summary>
		public IssueCollection Issues 
		{
			get
			{
				return mIssues;
			}
		}
			
		public StatusReportCollection StatusReports 
		{
			get
			{
				return mStatusReports;
			}
		}

		[XmlIgnore]
		public Contact DefaultContact
		{
			// Returns the first contact, or null when there are none. InitialiseAfterXmlLoad uses
			// it as the fallback responsible contact for activity groups and issues.
			get
			{
				if (mContacts.Count > 0)
				{
					return mContacts[0];
				}
				return null;
			}
		}

		[Relationship(eRelationship.ContactHasProject, false)]
		protected ContactCollection ContactsInternal
		{
			get
			{
				return mContacts;
			}
			set
			{
				mContacts = value;
			}
		}
            
		[Relationship(eRelationship.IssueHasProject, false)]
		protected IssueCollection IssuesInternal
		{
			get
			{
				return mIssues;
			}
			set
			{
				mIssues = value;
			}
		}

		[Relationship(eRelationship.StatusReportHasProject, false)]
		protected StatusReportCollection StatusReportsInternal
		{
			get
			{
				return mStatusReports;
			}
			set
			{
				mStatusReports = value;
			}
		}
            
		/// <summary>
		/// Get all of the bullets of a given type
		/// </summary>
		/// <param name="xiType"></param>
		/// <returns></returns>
		protected IBulletCollectionRO BulletSubset(eBulletType xiType)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(572));
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(573));
			// Filtering is done by Bullet.SubsetFromCollection. Each explicit IProjectRO bullet
			// property calls this method with one bullet type.
			return Bullet.SubsetFromCollection(mBullets, xiType);
		}

		public int DateLocale
		{
			set
			{
				mDateLocale = value;
				// DateFormat is process-wide, so changing one project's locale changes date
				// formatting everywhere.
				DateFormat.ResetCaches( mDateLocale );
			}
			get
			{
				return mDateLocale;
			}
		}

		[XmlIgnore]
		public CultureInfo LocaleCulture
		{
			get
			{
				// Builds a new CultureInfo from the LCID on every read; an identifier the platform
				// does not know makes the constructor throw.
				return new CultureInfo( mDateLocale );
			}
		}

		
		
		public string PSRGridDateFormat
		{
			// The setter discards its value. The getter reads the format from the status report
			// view's control state.
			set{}
			get
			{
				// ViewState creates and stores a default state when none exists, so reading this
				// property can add an entry to mViewStates.
				ViewState lViewState = ViewState(eViewType.ProjectStatusReport);
				if (lViewState != null)
				{
					ProjectStatusReportControlState lPsrCS = lViewState.GetControlState(eControlType.ProjectStatusReport) as ProjectStatusReportControlState;
					if (lPsrCS != null)
					{
						if (lPsrCS.DateFormat != null)
						{
							return lPsrCS.DateFormat.Format;
						}
					}
				}
				// Returns an empty string when the control state or its date format is missing.
				return "";
			}
		}

		public DateTime WeekOneDate
		{
			set
			{
				Trace.Trace.Write(eTraceLevel.VeryDetailedInformation, _garrovel_EncryptedStringManager.GetString(604));
				DateTime lOldValue = mWeekOneDate;
				mWeekOneDate = value;
				// Pushed into the process-wide DateFormat as well.
				DateFormat.WeekOneDate = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(605), lOldValue, value);
			}
			get
			{
				Trace.Trace.Write(eTraceLevel.Verbose, _garrovel_EncryptedStringManager.GetString(603));
				return mWeekOneDate;
			}
		}
      
		public string ProjectFontName
		{
			set
			{
				// The flag is set only when no name was stored before. After the first assignment
				// the getter still returns the default font name; later assignments clear the
				// flag.
				mUseProjectCustomFontForProjectFontName = (mProjectFontName == null || mProjectFontName == "");
				string lOldValue = mProjectFontName;
				mProjectFontName = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(606), lOldValue, value);
			}
			get
			{
				// A null or empty stored name also falls back to the default font name.
				if (mUseProjectCustomFontForProjectFontName || (mProjectFontName == null || mProjectFontName == "" ))
				{
					return CustomSettings.Font.DefaultFontName;
				}
				return mProjectFontName;
			}
		}

		public bool UseProjectCustomFontForProjectFontName
		{
			set
			{
				mUseProjectCustomFontForProjectFontName = value;
			}
			get
			{
				return mUseProjectCustomFontForProjectFontName;
			}
		}
		
		[XmlIgnore]
		public Font DefaultEventFont 
		{
			set
			{
				// The flag becomes true when no font was stored or the new font deep-equals the
				// stored one. While it is true, the getter uses the default font name at the
				// stored size.
				mUseProjectCustomFontForDefaultEventFont = mDefaultEventFont == null || TalraBexFont.DeepEquals(mDefaultEventFont, new TalraBexFont(value));
				Font lOldValue = mDefaultEventFont.Font;
				mDefaultEventFont = new TalraBexFont(value);
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(607), lOldValue, value);
			}
			get
			{
				if (UseProjectCustomFontForDefaultEventFont && mDefaultEventFont != null)
				{
					// Builds a new Font from the default font name and the stored size; for
					// example, a stored size of 9 gives the default face at 9.
					return new Font(CustomSettings.Font.DefaultFontName, mDefaultEventFont.Size);
				}
				return mDefaultEventFont == null ? null : mDefaultEventFont.Font;
			}
		}

		public bool UseProjectCustomFontForDefaultEventFont
		{
			set
			{
				mUseProjectCustomFontForDefaultEventFont = value;
			}
			get
			{
				return mUseProjectCustomFontForDefaultEventFont;
			}
		}

		/// <summary>
		/// Replaces the stored font and raises a change, leaving the flag untouched. Because
		/// DefaultEventFont is excluded from XML, this is the form the serializer uses.
		/// </summary>
		public TalraBexFont DefaultEventTalraBexFont 
		{
			set
			{
				TalraBexFont lOldValue = mDefaultEventFont;
				mDefaultEventFont = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(608), lOldValue, value);
			}
			get
			{
				return mDefaultEventFont;
			}
		}

		[XmlIgnore]
		public Color DefaultEventColour 
		{
			set
			{
				Color lOldValue = mDefaultEventColour;
				mDefaultEventColour = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(609), lOldValue, value);
			}
			get
			{
				// Same ARGB-based fallback to the default item text colour as ProjectTitleColour.
				return mDefaultEventColour.ToArgb() == Color.Empty.ToArgb() ? CustomSettings.Colours.DefaultItemText : mDefaultEventColour;
			}
		}

		public int DefaultEventColourArgb 
		{
			set
			{
				mDefaultEventColour = Color.FromArgb(value);
			}
			get
			{
				return mDefaultEventColour.ToArgb();
			}
		}

		[XmlIgnore]
		public Font DefaultIssueFont 
		{
			set
			{
				// Same rule as DefaultEventFont, applied to the issue default font.
				mUseProjectCustomFontForDefaultIssueFont = mDefaultIssueFont == null || TalraBexFont.DeepEquals(mDefaultIssueFont, new TalraBexFont(value));
				Font lOldValue = mDefaultIssueFont.Font;
				mDefaultIssueFont = new TalraBexFont(value);
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(610), lOldValue, value);
			}
			get
			{
				if (UseProjectCustomFontForDefaultIssueFont && mDefaultIssueFont != null)
				{
					return new Font(CustomSettings.Font.DefaultFontName, mDefaultIssueFont.Size);
				}
				return mDefaultIssueFont == null ? null : mDefaultIssueFont.Font;
			}
		}

		public bool UseProjectCustomFontForDefaultIssueFont 
		{
			set
			{
				mUseProjectCustomFontForDefaultIssueFont = value;
			}
			get
			{
				return mUseProjectCustomFontForDefaultIssueFont;
			}
		}

		public TalraBexFont DefaultIssueTalraBexFont 
		{
			set
			{
				TalraBexFont lOldValue = mDefaultIssueFont;
				mDefaultIssueFont = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(611), lOldValue, value);
			}
			get
			{
				return mDefaultIssueFont;
			}
		}

		[XmlIgnore]
		public Color DefaultIssueColour 
		{
			set
			{
				Color lOldValue = mDefaultIssueColour;
				mDefaultIssueColour = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(612), lOldValue, value);
			}
			get
			{
				return mDefaultIssueColour.ToArgb() == Color.Empty.ToArgb() ? CustomSettings.Colours.DefaultItemText : mDefaultIssueColour;
			}
		}

		public int DefaultIssueColourArgb 
		{
			set
			{
				mDefaultIssueColour = Color.FromArgb(value);
			}
			get
			{
				return mDefaultIssueColour.ToArgb();
			}
		}

		public bool WorkMondays
		{
			set
			{
				bool lOldValue = mWorkMondays;
				mWorkMondays = value;
				// Marks the cached last working day as stale; LastWorkingDayInWeek recomputes it
				// on its next read.
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(613), lOldValue, value);
			}
			get
			{
				return mWorkMondays;
			}
		}

		public bool WorkTuesdays
		{
			set
			{
				bool lOldValue = mWorkTuesdays;
				mWorkTuesdays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(614), lOldValue, value);
			}
			get
			{
				return mWorkTuesdays;
			}
		}

		public bool WorkWednesdays
		{
			set
			{
				bool lOldValue = mWorkWednesdays;
				mWorkWednesdays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(615), lOldValue, value);
			}
			get
			{
				return mWorkWednesdays;
			}
		}

		public bool WorkThursdays
		{
			set
			{
				bool lOldValue = mWorkThursdays;
				mWorkThursdays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(616), lOldValue, value);
			}
			get
			{
				return mWorkThursdays;
			}
		}

		public bool WorkFridays
		{
			set
			{
				bool lOldValue = mWorkFridays;
				mWorkFridays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(617), lOldValue, value);
			}
			get
			{
				return mWorkFridays;
			}
		}

		public bool WorkSaturdays
		{
			set
			{
				bool lOldValue = mWorkSaturdays;
				mWorkSaturdays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(618), lOldValue, value);
			}
			get
			{
				return mWorkSaturdays;
			}
		}

		public bool WorkSundays
		{
			set
			{
				bool lOldValue = mWorkSundays;
				mWorkSundays = value;
				mResetLastWorkingDay = true;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(619), lOldValue, value);
			}
			get
			{
				return mWorkSundays;
			}
		}

		public DayOfWeek FirstDayInWorkingWeek
		{
			set
			{
				DayOfWeek lOldValue = mFirstDayInWorkingWeek;
				mFirstDayInWorkingWeek = value;
				mResetLastWorkingDay = true;
				// Also pushed into the process-wide DateFormat. The one-argument StartDateOfWeek
				// uses the stored field.
				DateFormat.FirstDayInWorkingWeek = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(620), lOldValue, value);
			}
			get
			{
				return mFirstDayInWorkingWeek;
			}
		}
            
		[XmlIgnore]
		public IEventCollectionRO Events
		{
			get
			{
				// Builds a new collection on every read by concatenating each activity group's
				// events in group order. The cost grows with the number of events, so code in
				// loops should read it once.
				EventCollection lEvents = new EventCollection();
				foreach (ActivityGroup lActivityGroup in mActivityGroups)
				{
					lEvents.AddRange(lActivityGroup.Events);
				}
				return lEvents;
			}
		}
            
		[XmlIgnore]
		public IActionPointCollectionRO ActionPoints
		{
			get
			{
				// Builds a new collection on every read from each issue's action points, in issue
				// order.
				ActionPointCollection lActionPoints = new ActionPointCollection();
				foreach (Issue lIssue in mIssues)
				{
					lActionPoints.AddRange(lIssue.ActionPoints);
				}
				return lActionPoints;
			}
		}

		public TalraBexNameValueCollection ItemNamesCollection 
		{
			set
			{				
				TalraBexNameValueCollection lOldValue = mItemNamesCollection;
				mItemNamesCollection = value;
				// Also installs the names in the process-wide StringCache, so its lookups use this
				// project's custom item names.
				StringCache.Instance.CustomItemNames = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(621), lOldValue, value);
			}
			get
			{
				return mItemNamesCollection;
			}
		}
		
		/// <summary>
		/// Getter-only twin that returns the same collection object without the setter's side
		/// effects.
		/// </summary>
		public TalraBexNameValueCollection ItemNamesCollectionXML 
		{
			get
			{
				return mItemNamesCollection;
			}
		}
		
		[XmlIgnore]
		Image IProjectRO.ReplacementLogo 
		{
			get
			{
				if (ReplacementLogoBytes != null)
				{
					// Decodes a new Image on each read. The MemoryStream is left open, which
					// Image.FromStream requires for as long as the image is in use.
					return Image.FromStream( new MemoryStream(ReplacementLogoBytes) );
				}
				return null;
			}
		}
		
		public byte[] ReplacementLogoBytes 
		{
			set
			{
				mReplacementLogoBytes = value;
			}
			get
			{
				return mReplacementLogoBytes;
			}
		}
		
		
		public string ProjectCustomFontName 
		{
			set
			{
				string lOldValue = mCustomFontName;
				mCustomFontName = value;
				// Copied into the CustomSettings font cache before the change event is raised.
				CustomSettings.Font.ProjectCustomFontCache = mCustomFontName;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(622), lOldValue, mCustomFontName);
			}
			get
			{
				return mCustomFontName;
			}
		}

		public string PowerpointTemplateFile 
		{
			set
			{
				string lOldValue = mPowerpointTemplateFile;
				mPowerpointTemplateFile = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(623), lOldValue, mPowerpointTemplateFile);
			}
			get
			{
				return mPowerpointTemplateFile;
			}
		}

		public string PowerpointTemplateFileDisplayName
		{
			set
			{
				string lOldValue = mPowerpointTemplateFileDisplayName;
				mPowerpointTemplateFileDisplayName = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(624), lOldValue, mPowerpointTemplateFileDisplayName);
			}
			get
			{
				return mPowerpointTemplateFileDisplayName;
			}
		}
			
		public int AGLegendColour1 
		{
			set
			{
				int lOldValue = mAGLegendColour1;
				mAGLegendColour1 = value;
				// Zero leaves the caches alone; a non-zero value fills slot 1 of the legend colour
				// cache.
				if (mAGLegendColour1 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(1,mAGLegendColour1);
					// Slot 1 also drives the project-process activity group's colour.
					// PPActivityGroup throws unless exactly one such group exists, so a non-zero
					// value needs that group to be present.
					if (this.PPActivityGroup.Colour.ToArgb() != mAGLegendColour1)
					{
						((ActivityGroup) this.PPActivityGroup).Colour = Color.FromArgb(mAGLegendColour1);
					}
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(625), lOldValue, mAGLegendColour1);
			}
			get
			{
				return mAGLegendColour1;
			}
		}

		public int AGLegendColour2
		{
			set
			{
				int lOldValue = mAGLegendColour2;
				mAGLegendColour2 = value;
				// Same as slot 1 but without the activity group sync; slots 2 to 8 all follow this
				// pattern with their own slot number.
				if (mAGLegendColour2 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(2,mAGLegendColour2);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(626), lOldValue, mAGLegendColour2);
			}
			get
			{
				return mAGLegendColour2;
			}
		}

		public int AGLegendColour3
		{
			set
			{
				int lOldValue = mAGLegendColour3;
				mAGLegendColour3 = value;
				if (mAGLegendColour3 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(3,mAGLegendColour3);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(627), lOldValue, mAGLegendColour3);
			}
			get
			{
				return mAGLegendColour3;
			}
		}

		public int AGLegendColour4
		{
			set
			{
				int lOldValue = mAGLegendColour4;
				mAGLegendColour4 = value;
				if (mAGLegendColour4 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(4,mAGLegendColour4);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(628), lOldValue, mAGLegendColour4);
			}
			get
			{
				return mAGLegendColour4;
			}
		}

		public int AGLegendColour5
		{
			set
			{
				int lOldValue = mAGLegendColour5;
				mAGLegendColour5 = value;
				if (mAGLegendColour5 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(5,mAGLegendColour5);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(629), lOldValue, mAGLegendColour5);
			}
			get
			{
				return mAGLegendColour5;
			}
		}

		public int AGLegendColour6
		{
			set
			{
				int lOldValue = mAGLegendColour6;
				mAGLegendColour6 = value;
				if (mAGLegendColour6 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(6,mAGLegendColour6);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(630), lOldValue, mAGLegendColour6);
			}
			get
			{
				return mAGLegendColour6;
			}
		}

		public int AGLegendColour7
		{
			set
			{
				int lOldValue = mAGLegendColour7;
				mAGLegendColour7 = value;
				if (mAGLegendColour7 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(7,mAGLegendColour7);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(631), lOldValue, mAGLegendColour7);
			}
			get
			{
				return mAGLegendColour7;
			}
		}

		public int AGLegendColour8
		{
			set
			{
				int lOldValue = mAGLegendColour8;
				mAGLegendColour8 = value;
				if (mAGLegendColour8 != 0)
				{
					CustomSettings.Colours.setAGLegendColourCache(8,mAGLegendColour8);
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(632), lOldValue, mAGLegendColour8);
			}
			get
			{
				return mAGLegendColour8;
			}
		}

		public int ActivityGroupLabelRow
		{
			set
			{
				int lOldValue = mActivityGroupLabelRow;
				mActivityGroupLabelRow = value;
				if (mActivityGroupLabelRow != 0)
				{
					// ActivityGroupLabelRow and DefaultNewAGColour both write ActivityGroupCache,
					// so the last non-zero value assigned to either decides the cached value.
					CustomSettings.Colours.ActivityGroupCache = mActivityGroupLabelRow;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(633), lOldValue, mActivityGroupLabelRow);
			}
			get
			{
				return mActivityGroupLabelRow;
			}
		}

		public int DefaultNewAGColour
		{
			set
			{
				int lOldValue = mDefaultNewAGColour;
				mDefaultNewAGColour = value;
				if (mDefaultNewAGColour != 0)
				{
					// Shares ActivityGroupCache with ActivityGroupLabelRow.
					CustomSettings.Colours.ActivityGroupCache = mDefaultNewAGColour;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(634), lOldValue, mDefaultNewAGColour);
			}
			get
			{
				return mDefaultNewAGColour;
			}
		}

		
		public int MeetingColour
		{
			set
			{
				int lOldValue = mMeetingColour;
				mMeetingColour = value;
				
				if (mMeetingColour != 0)
				{
					CustomSettings.Colours.MeetingCache = mMeetingColour;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(635), lOldValue, mMeetingColour);
			}
			get
			{
				return mMeetingColour;
			}
		}

		
		public int MilestoneColour
		{
			set
			{
				int lOldValue = mMilestoneColour;
				mMilestoneColour = value;

				if (mMilestoneColour != 0)
				{
					CustomSettings.Colours.MilestoneCache = mMilestoneColour;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(636), lOldValue, mMilestoneColour);
			}
			get
			{
				return mMilestoneColour;
			}
		}

		
		public int TitleRowBG
		{
			set
			{
				int lOldValue = mTitleRowBG;
				mTitleRowBG = value;
				
				if (mTitleRowBG != 0)
				{
					CustomSettings.Colours.TitleCache = mTitleRowBG;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(637), lOldValue, mTitleRowBG);
			}
			get
			{
				return mTitleRowBG;
			}
		}

		
		public int LegendRowBG
		{
			set
			{
				int lOldValue = mLegendRowBG;
				mLegendRowBG = value;

				if (mLegendRowBG != 0)
				{
					CustomSettings.Colours.LegendRowHeaderBGCache = mLegendRowBG;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(638), lOldValue, mLegendRowBG);
			}
			get
			{
				return mLegendRowBG;
			}
		}

		
		public int TimelineScaleBG
		{
			set
			{
				int lOldValue = mTimelineScaleBG;
				mTimelineScaleBG = value;
				
				if (mTimelineScaleBG != 0)
				{
					CustomSettings.Colours.TimelineScaleBackgroundCache = mTimelineScaleBG;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(639), lOldValue, mTimelineScaleBG);
			}
			get
			{
				return mTimelineScaleBG;
			}
		}

		
		public int ViewRowTitleBG
		{
			set
			{
				int lOldValue = mViewRowTitleBG;
				mViewRowTitleBG = value;
				
				if (mViewRowTitleBG != 0)
				{
					CustomSettings.Colours.GridTitleCache = mViewRowTitleBG;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(640), lOldValue, mViewRowTitleBG);
			}
			get
			{
				return mViewRowTitleBG;
			}
		}

		
		public int ActionColour
		{
			set
			{
				int lOldValue = mActionColour;
				mActionColour = value;
				
				if (mActionColour != 0)
				{
					CustomSettings.Colours.ActionCache = mActionColour;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(641), lOldValue, mActionColour);
			}
			get
			{
				return mActionColour;
			}
		}

		
		public int GridHeader
		{
			set
			{
				int lOldValue = mGridHeader;
				mGridHeader = value;
				// Unlike the other colour settings, no cache is updated here: only the value is
				// stored and the change raised.
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(642), lOldValue, mGridHeader);
			}
			get
			{
				return mGridHeader;
			}
		}

		
		public int PrintBorderColour
		{
			set
			{
				int lOldValue = mPrintBorderColour;
				mPrintBorderColour = value;
				
				if (mPrintBorderColour != 0)
				{
					CustomSettings.Colours.PrintBorderCache = mPrintBorderColour;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(643), lOldValue, mPrintBorderColour);
			}
			get
			{
				return mPrintBorderColour;
			}
		}

		public ePerformanceImageType PerformanceImageType
		{
			set
			{
				ePerformanceImageType lOldValue = mPerformanceImageType;
				mPerformanceImageType = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(644), lOldValue, mPerformanceImageType);
			}
			get
			{
				return mPerformanceImageType;
			}
		}

		public bool PerformanceImageTypeSet 
		{
			set
			{
				bool lOldValue = mPerformanceImageTypeSet;
				mPerformanceImageTypeSet = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(645), lOldValue, mPerformanceImageTypeSet);
			}
			get
			{
				return mPerformanceImageTypeSet;
			}
		}
		
		public int ObjAndScopeColumnHeader
		{
			set
			{
				int lOldValue = mObjAndScopeColumnHeader;
				mObjAndScopeColumnHeader = value;
				
				if (mObjAndScopeColumnHeader != 0)
				{
					CustomSettings.Colours.ProjectDirectionHeaderCache = mObjAndScopeColumnHeader;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(646), lOldValue, mObjAndScopeColumnHeader);
			}
			get
			{
				return mObjAndScopeColumnHeader;
			}
		}

		
		public int ObjAndScopeBorder
		{
			set
			{
				int lOldValue = mObjAndScopeBorder;
				mObjAndScopeBorder = value;

				if (mObjAndScopeBorder != 0)
				{
					CustomSettings.Colours.ProjectDirectionOutlineCache = mObjAndScopeBorder;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(647), lOldValue, mObjAndScopeBorder);
			}
			get
			{
				return mObjAndScopeBorder;
			}
		}

		
		public int AGGroupBulletBox
		{
			set
			{
				int lOldValue = mAGGroupBulletBox;
				mAGGroupBulletBox = value;

				if (mAGGroupBulletBox != 0)
				{
					CustomSettings.Colours.AGDetailBulletBoxColourCache = mAGGroupBulletBox;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(648), lOldValue, mAGGroupBulletBox);
			}
			get
			{
				return mAGGroupBulletBox;
			}
		}
		
		public int AGGroupBulletBoxAlt
		{
			set
			{
				int lOldValue = mAGGroupBulletBoxAlt;
				mAGGroupBulletBoxAlt = value;
				
				if (mAGGroupBulletBoxAlt != 0)
				{
					CustomSettings.Colours.AGDetailAlternatingBulletBoxColourCache = mAGGroupBulletBoxAlt;
				}
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(649), lOldValue, mAGGroupBulletBoxAlt);
			}
			get
			{
				return mAGGroupBulletBoxAlt;
			}
		}
		
		[XmlIgnore]
		string IProjectRO.FileVersion
		{
			// Read-only interface members below return the same objects as the writable
			// properties, typed as read-only interfaces.
			get
			{
				return mFileVersion;
			}
		}
      
		[XmlIgnore]
		IActivityGroupCollectionRO IProjectRO.ActivityGroups
		{
			get
			{
				return mActivityGroups;
			}
		}

		[XmlIgnore]
		IContactCollectionRO IProjectRO.Contacts
		{
			get
			{
				return mContacts;
			}
		}
            
		[XmlIgnore]
		IIssueCollectionRO IProjectRO.Issues
		{
			get
			{
				return mIssues;
			}
		}
            
		[XmlIgnore]
		IActionPointCollectionRO IProjectRO.ActionPoints
		{
			get
			{
				// Same aggregation as the public ActionPoints property, building a new collection
				// on each read.
				ActionPointCollection lActionPoints = new ActionPointCollection();
				foreach (Issue lIssue in mIssues)
				{
					lActionPoints.AddRange(lIssue.ActionPoints);
				}
				return lActionPoints;
			}
		}

		[XmlIgnore]
		public IActivityGroupRO PPActivityGroup
		{
			get
			{
				// Selects activity groups whose property, named by a string from the string
				// manager, equals eActivityGroupType.ProjectProcess. The filter runs again on
				// every read.
				GenericPropertyFilter lActivityFilter =
					new GenericPropertyFilter( _garrovel_EncryptedStringManager.GetString(473),typeof(IActivityGroupRO), eActivityGroupType.ProjectProcess, GenericPropertyFilter.eFilterType.Equals);

				TalraBexCollectionFilter lProjectProcessFilter =
					new TalraBexCollectionFilter(lActivityFilter);

				IActivityGroupCollectionRO lFilterResults = (IActivityGroupCollectionRO) mActivityGroups.Filter( lProjectProcessFilter );
				
				// Exactly one match is required; zero or several raise a fatal DataModelException.
				// Callers such as AGLegendColour1, ChildObjectDatesChanged, GetEarliestDate and
				// GetLatestDate all rely on this.
				if (lFilterResults.Count != 1)
				{	
					throw new DataModelException(eExceptionSeverity.Fatal, _garrovel_EncryptedStringManager.GetString(650));
				}

				return lFilterResults[0];
			}
		}

		public bool PPActivityGroupSetToTimelineDates
		{
			set
			{
				mPPActivityGroupSetToTimelineDates = value;
			}
			get
			{
				return mPPActivityGroupSetToTimelineDates;
			}
		}
		
		public bool SetOutlookLabelPropertyOnExport
		{
			set
			{
				mSetOutlookLabelPropertyOnExport = value;
			}
			get
			{
				return mSetOutlookLabelPropertyOnExport;
			}
		}

		[XmlIgnore]
		IEventCollectionRO IProjectRO.Events
		{
			get
			{
				// Delegates to the public Events property, so it also builds a new collection on
				// each read.
				return Events;
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.Bullets
		{
			get
			{
				return mBullets;
			}
		}
      
		[XmlIgnore]
		ITimelineRowCollectionRO IProjectRO.TimelineRows
		{
			get
			{
				return  mTimelineRows;
			}
		}
            
		[XmlIgnore]
		IStatusReportCollectionRO IProjectRO.StatusReports
		{
			get
			{
				return  mStatusReports;
			}
		}

		[XmlIgnore]
		IBulletCollectionRO IProjectRO.ProjectObjectiveBullets
		{
			get
			{
				// Each bullet-type property here filters the full bullet collection on each read.
				return BulletSubset( eBulletType.ProjectObjective );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.KeyIssueBullets
		{
			get
			{
				return BulletSubset( eBulletType.KeyIssue );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.DeliverableBullets
		{
			get
			{
				return BulletSubset( eBulletType.Deliverable );
			}
		}

		[XmlIgnore]
		IBulletCollectionRO IProjectRO.BudgetBullets
		{
			get
			{
				Trace.Trace.Write(eTraceLevel.Verbose, _garrovel_EncryptedStringManager.GetString(574));
				return BulletSubset( eBulletType.Budget );
			}
		}
                  
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.SuccessMetricBullets
		{
			get
			{
				return BulletSubset( eBulletType.SuccessMetric );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.ScopeInBullets
		{
			get
			{
				return BulletSubset( eBulletType.ScopeIn );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.ScopeOutBullets
		{
			get
			{
				return BulletSubset( eBulletType.ScopeOut );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.FreeTextBullets
		{
			get
			{
				return BulletSubset( eBulletType.FreeText );
			}
		}
            
		[XmlIgnore]
		IBulletCollectionRO IProjectRO.ScratchpadBullets
		{
			get
			{
				return BulletSubset( eBulletType.Scratchpad );
			}
		}
            
		[XmlIgnore]
		string IProjectRO.PowerpointTemplateFile 
		{
			get
			{
				return PowerpointTemplateFile;
			}
		}
            
		public string[] DeletedItemEntryIDs 
		{
			set
			{
				string[] lOldValue = mDeletedItemEntryIDs;
				mDeletedItemEntryIDs = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(651), lOldValue, value);
			}
			get
			{
				return mDeletedItemEntryIDs;
			}
		}
            
		public DateTime LastStatusReportDate 
		{
			set
			{
				DateTime lOldValue = mLastStatusReportDate;
				mLastStatusReportDate = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString(652), lOldValue, value);
			}
			get
			{
				return mLastStatusReportDate;
			}
		}

		public DateTime StartDateOfWeek( DateTime xiDateInWeek )
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(575));

			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(576));

			// Uses the project's first working day as the week start.
			return StartDateOfWeek( xiDateInWeek, mFirstDayInWorkingWeek );	
		}

		public DateTime StartDateOfWeek( DateTime xiDateInWeek, DayOfWeek xiFirstDayOfWeek )
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(575));
			// Days back to the week start, kept in 0..6 by adding 7 before the modulo. Wednesday
			// (3) with Monday (1) first gives 2. Sunday (0) with Monday first gives (0-1+7)%7 = 6,
			// which lands on the previous Monday.
			int lDiff = ((int) (xiDateInWeek.DayOfWeek) - (int) (xiFirstDayOfWeek) + 7) % 7;
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(576));

			// The time of day is dropped, so the result is midnight.
			return xiDateInWeek.AddDays( -lDiff ).Date;
		}

		[XmlIgnore]
		public DayOfWeek LastWorkingDayInWeek
		{
			get
			{
				if ( mResetLastWorkingDay )
				{
					DayOfWeek lStart = mFirstDayInWorkingWeek;
					DayOfWeek lLastWorkingDayInWeek = mFirstDayInWorkingWeek;
					// Walks the seven days from the first working day and keeps the last one
					// flagged as worked. With Monday first and Monday to Friday worked, Friday
					// wins. If no day is worked, the first day is returned.
					for (int i = 0; i < 7; i++ )
					{
						// Wraps past Saturday (6) to Sunday (0); for example, a Saturday start
						// plus 1 gives 0.
						DayOfWeek ldow = (DayOfWeek) (((int) lStart + i) % 7);
						bool isWorkingDay = false;
						switch ( ldow )
						{
							case DayOfWeek.Monday:
								isWorkingDay = mWorkMondays;
								break;
							case DayOfWeek.Tuesday:
								isWorkingDay = mWorkTuesdays;
								break;
							case DayOfWeek.Wednesday:
								isWorkingDay = mWorkWednesdays;
								break;
							case DayOfWeek.Thursday:
								isWorkingDay = mWorkThursdays;
								break;
							case DayOfWeek.Friday:
								isWorkingDay = mWorkFridays;
								break;
							case DayOfWeek.Saturday:
								isWorkingDay = mWorkSaturdays;
								break;
							case DayOfWeek.Sunday:
								isWorkingDay = mWorkSundays;
								break;
						}

						if ( isWorkingDay )
						{
							lLastWorkingDayInWeek = ldow;
						}
					}
					mLastWorkingDayInWeek = lLastWorkingDayInWeek;	
					// Clearing the flag caches the result until a working-day or first-day setter
					// marks it stale again.
					mResetLastWorkingDay = false;
				}
				return mLastWorkingDayInWeek;
			}
		}
            
		/// <summary>
		/// RootCollectionAttribute ties this collection to the object type it stores, and
		/// RootCollectionFromType reads it. The root collections are excluded from XML and refilled
		/// after a load by AddObjectsToRoot.
		/// </summary>
		[RootCollectionAttribute(typeof(ActivityGroup))]
		[XmlIgnore]
		public ActivityGroupRootCollection ActivityGroupsRoot
		{
			get
			{
				return mActivityGroupsRoot;
			}
		}

		[RootCollectionAttribute(typeof(SubActivityGroup))]
		[XmlIgnore]
		public SubActivityGroupRootCollection SubActivityGroupsRoot
		{
			get
			{
				return mSubActivityGroupsRoot;
			}
		}

		[RootCollectionAttribute(typeof(Contact))]
		[XmlIgnore]
		public ContactRootCollection ContactsRoot
		{
			get
			{
				return mContactsRoot;
			}
		}

		[RootCollectionAttribute(typeof(Issue))]
		[XmlIgnore]
		public IssueRootCollection IssuesRoot
		{
			get
			{
				return mIssuesRoot;
			}
		}
			
		[RootCollectionAttribute(typeof(ActionPoint))]
		[XmlIgnore]
		public ActionPointRootCollection ActionPointsRoot
		{
			get
			{
				return mActionPointsRoot;
			}
		}

		[RootCollectionAttribute(typeof(Event))]
		[XmlIgnore]
		public EventRootCollection EventsRoot
		{
			get
			{
				return mEventsRoot;
			}
		}			

		[RootCollectionAttribute(typeof(Bullet))]
		[XmlIgnore]
		public BulletRootCollection BulletsRoot
		{
			get
			{
				return mBulletsRoot;
			}
		}

		[RootCollectionAttribute(typeof(TimelineRow))]
		[XmlIgnore]
		public TimelineRowRootCollection TimelineRowsRoot
		{
			get
			{
				return mTimelineRowsRoot;
			}
		}

		[RootCollectionAttribute(typeof(StatusReport))]
		[XmlIgnore]
		public StatusReportRootCollection StatusReportsRoot
		{
			get
			{
				return mStatusReportsRoot;
			}
		}

		internal void CreateEventFire()
		{
			// Raises the static OnObjectCreated, so subscribers hear about the creation of any
			// Project; this project is both the sender and the event data.
			if (OnObjectCreated != null)
			{
				OnObjectCreated(this, new DataObjectCreatedEventArgs(this));
			}
		}

		/// <summary>
		/// Called after a <see cref="Project"/> is loaded.
		/// </summary>
		public void InitialiseAfterXmlLoad()
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(577));
			
			// Registers the loaded object tree with the root collections first, so that
			// ContactsRoot holds the loaded contacts before the lookups below.
			AddObjectsToRoot();
			// Indexes contacts by Id; for duplicate Ids the first one found is kept. The Hashtable
			// indexer returns null for absent keys, which the checks below use to pick a fallback.
			Hashtable lContactsByDataObjectGuid = new Hashtable();
			foreach (Contact lContact in ContactsRoot)
			{
				if (!lContactsByDataObjectGuid.ContainsKey(lContact.Id))
				{
					lContactsByDataObjectGuid.Add(lContact.Id, lContact);
				}
			}
			
			foreach(ActivityGroup lActivityGroup in ActivityGroups)
			{
				// Makes each activity group end no earlier than the last millisecond of its start
				// day. For example, a start at 10:00 and an end at 12:00 on day D becomes an end
				// at 23:59:59.999 on day D; an end before the start is set to the same value.
				if ( lActivityGroup.StartDate > lActivityGroup.EndDate.Date )
				{
					lActivityGroup.EndDate = lActivityGroup.StartDate.Date.AddDays(1).AddMilliseconds(-1);
				}
				else if (lActivityGroup.EndDate < lActivityGroup.StartDate.Date.AddDays(1).AddMilliseconds(-1))
				{
					lActivityGroup.EndDate = lActivityGroup.StartDate.Date.AddDays(1).AddMilliseconds(-1);
				}

				// Counts loaded groups up from the zero set by the constructor.
				ActivityGroup.mInstanceCount++;

				// Binds the three timeline row references by ID. An ID with no matching row leaves
				// that reference as it was after deserialization.
				foreach (TimelineRow lTimelineRow in TimelineRows)
				{
					if (lTimelineRow.Id == lActivityGroup.TimelineRowId)
					{
						lActivityGroup.TimelineRow = lTimelineRow;
					}

					if (lTimelineRow.Id == lActivityGroup.TimelineGanttRowId)
					{
						lActivityGroup.TimelineGanttRow = lTimelineRow;
					}

					if (lTimelineRow.Id == lActivityGroup.TimelineReviewRowId)
					{
						lActivityGroup.TimelineReviewRow = lTimelineRow;
					}
				}


				// A missing or unknown responsible contact falls back to DefaultContact, which is
				// null when the project has no contacts.
				if (lContactsByDataObjectGuid[lActivityGroup.ResponsibleContactId] != null)
				{
					lActivityGroup.ResponsibleContact = lContactsByDataObjectGuid[lActivityGroup.ResponsibleContactId] as Contact;
				}
				else
				{
					lActivityGroup.ResponsibleContact = DefaultContact;
				}

				if (lActivityGroup.AssociatedContactIds != null)
				{
					// Associated contact IDs with no matching contact are skipped.
					for (int i = 0; i < lActivityGroup.AssociatedContactIds.Length; i++ )
					{
						if (lContactsByDataObjectGuid[lActivityGroup.AssociatedContactIds[i]] != null)
						{
							lActivityGroup.AssociatedContacts.Add(lContactsByDataObjectGuid[lActivityGroup.AssociatedContactIds[i]]);
						}
					}
				}

				if (lActivityGroup.SubActivityGroups != null)
				{
					// Only events under sub-activity groups are bound here. An unknown contact
					// falls back to the owning group's responsible contact, which was resolved
					// just above.
					foreach (SubActivityGroup lSubActivityGroup in lActivityGroup.SubActivityGroups)
					{
						if (lSubActivityGroup.Events != null)
						{
							foreach (Event lEvent in lSubActivityGroup.Events)
							{
								if (lContactsByDataObjectGuid[lEvent.ResponsibleContactId] != null)
								{
									lEvent.ResponsibleContact = lContactsByDataObjectGuid[lEvent.ResponsibleContactId] as Contact;
								}
								else
								{
									lEvent.ResponsibleContact = lActivityGroup.ResponsibleContact;
								}
							}
						}
					}
				}
			}

			// Issues fall back to DefaultContact and their action points to the issue's contact,
			// so each issue is bound before its action points.
			foreach (Issue lIssue in Issues)
			{
				if (lContactsByDataObjectGuid[lIssue.ResponsibleContactId] != null)
				{
					lIssue.ResponsibleContact = lContactsByDataObjectGuid[lIssue.ResponsibleContactId] as Contact;
				}
				else
				{
					lIssue.ResponsibleContact = DefaultContact;
				}

				foreach (ActionPoint lActionPoint in lIssue.ActionPoints)
				{
					if (lContactsByDataObjectGuid[lActionPoint.ResponsibleContactId] != null)
					{
						lActionPoint.ResponsibleContact = lContactsByDataObjectGuid[lActionPoint.ResponsibleContactId] as Contact;
					}
					else
					{
						lActionPoint.ResponsibleContact = lIssue.ResponsibleContact;
					}
				}
			}

			// Runs UpdateStatusAfterLoad once per event in the aggregated Events list, counting
			// each event as it goes.
			foreach (IEventRO lEvent in Events)
			{
				lEvent.UpdateStatusAfterLoad();
				Event.mInstanceCount++;
			}

			foreach (StatusReport lStatusReport in mStatusReports)
			{
				// Replaces each deserialized milestone placeholder with the object registered
				// under its Guid. Due milestones are also flagged IsDueMilestone on that object.
				for (int i = 0; i < lStatusReport.DueMilestones.Length; i++)
				{
					lStatusReport.DueMilestones[i] = DataObjectBase.DataObjectFromGuid(((ReportMilestone)lStatusReport.DueMilestones[i]).Guid) as IReportMilestoneRO;
					((ReportMilestone)lStatusReport.DueMilestones[i]).IsDueMilestone = true;
				}
				for (int i = 0; i < lStatusReport.FutureMilestones.Length; i++)
				{
				  lStatusReport.FutureMilestones[i] = DataObjectBase.DataObjectFromGuid(((ReportMilestone)lStatusReport.FutureMilestones[i]).Guid) as IReportMilestoneRO;
				}
			}

			// Stretches the project-process group over the earliest and latest dates of all groups
			// and events. If the range is empty or inverted, the end becomes midnight after the
			// start day; for example, both dates on day D give D to D+1 00:00.
			DateTime lMinDate = GetEarliestDate();
			DateTime lMaxDate = GetLatestDate();
			ActivityGroup lPPActivityGroup = PPActivityGroup as ActivityGroup;
			if (lMinDate >= lMaxDate)
			{
				lMaxDate = lMinDate.Date.AddDays(1);
			}
			lPPActivityGroup.StartDate = lMinDate;
			lPPActivityGroup.EndDate = lMaxDate;

			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(578));
		}	

		/// <summary>
		/// This method is called (subject to limited need ) when loading existing projects
		/// for new users. At the moment it is just to ensure that a Default Contact exists.
		/// </summary>
		private void EnsureRequiredItemsExist()
		{
			// The command is queued with the same Guid that is passed to CreateDefaultContact, so
			// both refer to one contact.
			if (Contacts.Count == 0)
			{
				Guid lGuid = new Guid();
				ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.CreateDefaultContact, lGuid));
				CreateDefaultContact(lGuid);
			}
		}

		/// <summary>
		/// This method is called as the result of a script command to create a default
		/// contact so that it has an entryid.
		/// </summary>
		/// <param name="xiGuid"></param>
		public void CreateDefaultContact(Guid xiGuid)
		{
			// Does nothing when contacts already exist, so repeated calls create at most one
			// default contact. The contact is created through ContactsRoot, named from application
			// settings, and then added to Contacts.
			if (Contacts.Count == 0)
			{
				Contact lContact = ContactsRoot.CreateItem(xiGuid);
				lContact.Name = CustomSettings.Application.DefaultContactName;
				lContact.Company = CustomSettings.Application.DefaultCompanyName;
				Contacts.Add(lContact);
			}
		}

		public static Project Load(Stream xiInputStream, Delegate xiSuccessCallback)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(579));
			
			XmlSerializer lSerializer = new XmlSerializer(typeof(Project));
			Project retVal = null;
			// The Guid registry is cleared before reading. On any exception, including one thrown
			// by the callback, RestoreGuids puts the previous registry back and the exception
			// propagates.
			DataObjectBase.ClearGuids();

			try
			{
				XmlTextReader lReader = new XmlTextReader(xiInputStream);
				// With no resolver, external resources such as DTDs and entities are not fetched.
				// Whitespace is kept only where it is significant, and no normalisation is
				// applied.
				lReader.XmlResolver = null;
				lReader.Normalization = false;
				lReader.WhitespaceHandling = WhitespaceHandling.Significant;
				retVal = lSerializer.Deserialize(lReader) as Project;
				// The old Guid cache is dropped only after a successful read. The caller's
				// callback then runs with no arguments, before any post-load setup.
				DataObjectBase.ClearOldGuidCache();
				xiSuccessCallback.DynamicInvoke(new object[] {});
			}
			catch(Exception)
			{
				DataObjectBase.RestoreGuids();
				throw;
			}
			
			if (retVal != null )
			{
				int lTimelineRowCount = retVal.TimelineRows.Count;
				// Post-load binding runs before the version upgrade, so VersioningHelper receives
				// a fully linked project. The upgrade is skipped when the stored version equals
				// the running product version.
				retVal.InitialiseAfterXmlLoad();
				if (retVal.FileVersion != System.Windows.Forms.Application.ProductVersion)
				{
					VersioningHelper.UpdateProjectVersion(ref retVal);
				}
				// Creating a default contact comes last, after any upgrade.
				retVal.EnsureRequiredItemsExist();
				
			}
			
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(580));
			return retVal;
		}

		protected internal ITalraBexRootCollection RootCollectionFromType(
			Type xiType)
		{
			// The first call reflects over every public and non-public instance property of
			// Project, keeps those whose type implements the root collection interface, and maps
			// each attribute's ObjectType to the property value. Later calls only look up the
			// cache. The root properties have no setters, so the cached objects stay current for
			// this instance.
			ITalraBexRootCollection retVal = null;
			if (mRootCollectionTypeCache != null)
			{
				// A type with no root collection gives null.
				retVal = mRootCollectionTypeCache[xiType] as ITalraBexRootCollection;
			}
			else
			{
				HybridDictionary lTypeCache = new HybridDictionary();

				PropertyInfo[] lProperties = typeof(Project).GetProperties( BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public );
				foreach(PropertyInfo lInfo in lProperties)
				{
					Type[] lInterfaces = lInfo.PropertyType.GetInterfaces();
					bool lIsARootProperty = false;
					for(int i= 0; i < lInterfaces.Length; i++)
					{
						if (lInterfaces[i] == typeof(ITalraBexRootCollection))
						{
							lIsARootProperty = true;
							break;
						}
					}

					if (lIsARootProperty)
					{
						object[] lPropertyAttributes = lInfo.GetCustomAttributes(typeof(RootCollectionAttribute), true);
						foreach(RootCollectionAttribute roc in lPropertyAttributes)
						{
							lTypeCache.Add(roc.ObjectType, lInfo.GetValue(this, new object[] {}));
							if (roc.ObjectType == xiType)
							{
								// The collection for the requested type is also returned from the
								// call that builds the cache.
								retVal = lInfo.GetValue(this, new object[] {}) as ITalraBexRootCollection;
							}
						}
					}
				}

				mRootCollectionTypeCache = lTypeCache;
			}
	
			return retVal;
		}		

		private void AddObjectsToRoot()
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(581));
			// Starts the tree walk at this project with a fresh stack.
			AddSubtreeToRoot(this, new Stack());
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(582));
		}
      
		public void Save(Stream xiOutputStream)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(583));
			XmlAttributeOverrides lAttributesToIgnore = new XmlAttributeOverrides();
			XmlAttributes lAttributeToIgnore = new XmlAttributes();
			// for backwards compatibility
			lAttributeToIgnore.XmlIgnore = true;
			// Six members of Event and ActivityGroup are left out of the written XML through
			// attribute overrides; their names come from the string manager.
			lAttributesToIgnore.Add(typeof(Event),             _garrovel_EncryptedStringManager.GetString(91), lAttributeToIgnore);
			lAttributesToIgnore.Add(typeof(Event),             _garrovel_EncryptedStringManager.GetString(436), lAttributeToIgnore);
			lAttributesToIgnore.Add(typeof(ActivityGroup),     _garrovel_EncryptedStringManager.GetString(94), lAttributeToIgnore);
			lAttributesToIgnore.Add(typeof(ActivityGroup),     _garrovel_EncryptedStringManager.GetString(448), lAttributeToIgnore);
			lAttributesToIgnore.Add(typeof(ActivityGroup),     _garrovel_EncryptedStringManager.GetString(237), lAttributeToIgnore);
			lAttributesToIgnore.Add(typeof(ActivityGroup),     _garrovel_EncryptedStringManager.GetString(449), lAttributeToIgnore);
			
			XmlSerializer lSerializer = new XmlSerializer(typeof(Project), lAttributesToIgnore);
			// Stamps the running product version before writing, so Load skips the version upgrade
			// for files saved by this version.
			FileVersion = System.Windows.Forms.Application.ProductVersion;
			lSerializer.Serialize(xiOutputStream, this);
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(584));
		}
      
		public void ChildObjectDatesChanged(DateTime xiOldValue, DateTime xiNewValue)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(585));
			// Nothing happens when the date did not change, is not after GlobalMinDate, or the
			// project has no activity groups.
			if (xiNewValue != xiOldValue && xiNewValue > DateFormat.GlobalMinDate && ActivityGroups.Count > 0)
			{
				IActivityGroupRO lPPActivityGroup = PPActivityGroup;
				// While the flag is set, the first distinct date is remembered and the second one
				// sets the whole range. After that, the incremental branch below takes over.
				if (PPActivityGroupSetToTimelineDates)
				{
					if (mFirstEventDate <= DateFormat.GlobalMinDate)
					{ // This is the earliest event we have seen so far
						mFirstEventDate = xiNewValue;						
					}
					else if (mFirstEventDate != xiNewValue)
					{// This is one of many events
						DateTime lMinDate = xiNewValue < mFirstEventDate ? xiNewValue : mFirstEventDate;
						// The end is the last millisecond of the later date's day; for example,
						// dates on day 3 and day 7 give day 3 to day 7 at 23:59:59.999.
						DateTime lMaxDate = xiNewValue > mFirstEventDate ? xiNewValue.Date.AddDays(1).AddMilliseconds(-1) : mFirstEventDate.Date.AddDays(1).AddMilliseconds(-1);
						// These clamps keep the end at or after the end of the start day, the same
						// rule applied to groups on load.
						if (lMinDate > lMaxDate.Date)
						{
							lMaxDate = lMinDate.Date.AddDays(1).AddMilliseconds(-1);
						}
						else if (lMaxDate < lMinDate.Date.AddDays(1).AddMilliseconds(-1))
						{
							lMaxDate = lMinDate.Date.AddDays(1).AddMilliseconds(-1);
						}
						((ActivityGroup)lPPActivityGroup).StartDate = lMinDate;
						((ActivityGroup)lPPActivityGroup).EndDate = lMaxDate;
						PPActivityGroupSetToTimelineDates = false;
					}
				}
				else
				{
					
					// Easiest to just add it in the first instance, then find Max and Min dates again								
					if (xiNewValue < lPPActivityGroup.StartDate)
					{						
						((ActivityGroup)lPPActivityGroup).StartDate = xiNewValue;					
					}
					else if (xiNewValue > lPPActivityGroup.EndDate)
					{
						((ActivityGroup)lPPActivityGroup).EndDate = xiNewValue;
					}

					// If the item that sat at the range start moved later, the start may need to
					// shrink, so it is rescanned. For example, with the start at day 1, an item
					// moving from day 1 to day 3 while another sits at day 2 makes the start day
					// 2. A rescan that lands on the end date is pulled back one day.
					if (xiOldValue == lPPActivityGroup.StartDate && xiNewValue > xiOldValue)
					{
						DateTime lMinDate = GetEarliestDate();
						if (lMinDate != lPPActivityGroup.StartDate)
						{
							if (lMinDate == lPPActivityGroup.EndDate)
							{
								lMinDate = lMinDate.AddDays(-1);
							}
							((ActivityGroup)lPPActivityGroup).StartDate = lMinDate;					
						}
					}

					// Mirror of the start case: an item leaving the end date for an earlier one
					// triggers a rescan, which is pushed one day later if it meets the start.
					if (xiOldValue == lPPActivityGroup.EndDate && xiNewValue < xiOldValue)
					{
						DateTime lMaxDate = GetLatestDate();
						if (lMaxDate != lPPActivityGroup.EndDate)
						{
							if (lMaxDate == lPPActivityGroup.StartDate)
							{
								lMaxDate = lMaxDate.AddDays(1);
							}
							((ActivityGroup)lPPActivityGroup).EndDate = lMaxDate;					
						}
					}
				}
			}
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(586));
		}
      
		private DateTime GetEarliestDate()
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(587));
			bool lFirstRun = false;
			// Seeds with the project-process group's own start. The first group that is not that
			// group, or the first event seen, replaces the seed even when it is later, so the
			// group's old range does not hold the minimum down.
			DateTime retVal = PPActivityGroup.StartDate;
			foreach(IActivityGroupRO lActivityGroup in ActivityGroups)
			{
				// For example, with a seed of day 1 and one other group starting day 5 with an
				// event on day 7, the group's start replaces the seed and day 7 is not earlier, so
				// the result is day 5.
				if (lActivityGroup.StartDate < retVal || (!lFirstRun && lActivityGroup != PPActivityGroup))
				{
					retVal = lActivityGroup.StartDate;
					lFirstRun = true;
				}
				foreach(IEventRO lEvent in lActivityGroup.Events)
				{
					if (lEvent.DueDate < retVal || !lFirstRun)
					{
						retVal = lEvent.DueDate;
						lFirstRun = true;
					}
				}
			}
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(588));
			return retVal;
		}

		private DateTime GetLatestDate()
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(589));
			// Mirror of GetEarliestDate: the seed is the group's own end, and the first other
			// group's end or the first event replaces it even when it is earlier.
			DateTime retVal = PPActivityGroup.EndDate;
			bool lFirstRun = false;
			foreach(IActivityGroupRO lActivityGroup in ActivityGroups)
			{
				if (lActivityGroup.EndDate > retVal || (!lFirstRun && lActivityGroup != PPActivityGroup))
				{
					retVal = lActivityGroup.EndDate;
					lFirstRun = true;
				}
				foreach(IEventRO lEvent in lActivityGroup.Events)
				{
					if (lEvent.DueDate > retVal || !lFirstRun)
					{
						retVal = lEvent.DueDate;
						lFirstRun = true;
					}
				}
			}
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(590));
			return retVal;
		}

		[XmlIgnore]
		public static ObjectCreatedEventHandler OnObjectCreated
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

		public byte[] ViewStateSerialisable
		{
			get
			{
				int lCount = 0;
				// The array is sized to all stored values and non-null states are packed at the
				// front, so any null entries leave trailing null slots.
				ViewState[] lArr = new ViewState[mViewStates.Values.Count];
				foreach(ViewState lViewState in mViewStates.Values)
				{
					if (lViewState != null)
					{
						lArr.SetValue(lViewState, lCount++);
						byte[] lControlState = lViewState.ControlStateSerialisable;
					}
				}
				// Simple assembly names keep version information out of the stored type names.
				IFormatter lFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				((System.Runtime.Serialization.Formatters.Binary.BinaryFormatter)lFormatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				MemoryStream lStream = new MemoryStream();
				lFormatter.Serialize(lStream, lArr );
				lStream.Close();
				return lStream.GetBuffer();
			}
			set
			{
				MemoryStream lStream = new MemoryStream(value);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter lFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				lFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				// StateTypeBinder limits which types may be created while reading.
				lFormatter.Binder = new StateTypeBinder();
				try
				{
					// Entries are added by ViewType with Add, so their keys must not already be
					// present. Any exception, such as a type refused by the binder or a duplicate
					// key, is caught and ignored, and states added before the failure remain.
					ViewState[] lViewStates = (ViewState[]) lFormatter.Deserialize(lStream);
					foreach(ViewState lViewState in lViewStates)
					{
						if (lViewState != null)
						{
							mViewStates.Add(lViewState.ViewType, lViewState);
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		public byte[] ControlStateSerialisable
		{
			get
			{
				// Keys are view types; each value is that view state's own control-state bytes.
				Hashtable lHash = new Hashtable();
				foreach (ViewState lViewState in mViewStates.Values)
				{
					lHash.Add(lViewState.ViewType, lViewState.ControlStateSerialisable);
				}

				IFormatter lFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				((System.Runtime.Serialization.Formatters.Binary.BinaryFormatter)lFormatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				MemoryStream lStream = new MemoryStream();
				lFormatter.Serialize(lStream, lHash );
				lStream.Close();
				return lStream.GetBuffer();
			}
			set
			{
				MemoryStream lStream = new MemoryStream(value);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter lFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				try
				{
					lFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
					lFormatter.Binder = new StateTypeBinder();
					// Each key is looked up in mViewStates, so view states must already be loaded
					// through ViewStateSerialisable. Failures are caught and ignored, as in the
					// view-state setter.
					Hashtable lHash = (Hashtable) lFormatter.Deserialize(lStream);
					foreach (DictionaryEntry lEntry in lHash)
					{
						((ViewState)mViewStates[lEntry.Key]).ControlStateSerialisable = (byte[]) lEntry.Value;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Limits the types that may be read back from stored view and control state.
		/// </summary>
		internal sealed class StateTypeBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Tries the assembly-qualified name first, then any loaded assembly whose simple
				// name matches, so a stored type still resolves after its assembly's version
				// changes.
				Type lType = Type.GetType(typeName + ", " + assemblyName, false);
				if (lType == null)
				{
					string lAssemblyName = new AssemblyName(assemblyName).Name;
					foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (lAssembly.GetName().Name == lAssemblyName)
						{
							lType = lAssembly.GetType(typeName, false);
							if (lType != null)
							{
								break;
							}
						}
					}
				}
				// Unresolved or refused types throw SerializationException, which stops
				// deserialization.
				if (lType == null || !IsAllowedType(lType))
				{
					throw new SerializationException("Type not permitted in stored state: " + typeName);
				}
				return lType;
			}

			private static bool IsAllowedType(Type xiType)
			{
				// Arrays are judged by their element type. Generic types must pass on every type
				// argument and then on their definition. For example, List<Color> passes because
				// Color is listed and List<> is in System.Collections.Generic, while a dictionary
				// with a Uri value fails on the Uri.
				if (xiType.IsArray)
				{
					return IsAllowedType(xiType.GetElementType());
				}
				if (xiType.IsGenericType)
				{
					foreach (Type lArg in xiType.GetGenericArguments())
					{
						if (!IsAllowedType(lArg))
						{
							return false;
						}
					}
					xiType = xiType.GetGenericTypeDefinition();
					// Nullable<T> is accepted once its argument has passed.
					if (xiType == typeof(Nullable<>))
					{
						return true;
					}
				}
				if (xiType.IsPrimitive || xiType.IsEnum || xiType == typeof(string) || xiType == typeof(decimal) ||
					xiType == typeof(DateTime) || xiType == typeof(TimeSpan) || xiType == typeof(Guid) ||
					xiType == typeof(Color) || xiType == typeof(Font) || xiType == typeof(Point) || xiType == typeof(PointF) ||
					xiType == typeof(Size) || xiType == typeof(SizeF) || xiType == typeof(Rectangle) || xiType == typeof(RectangleF))
				{
					return true;
				}
				string lNamespace = xiType.Namespace;
				if (lNamespace == "System.Collections" || lNamespace == "System.Collections.Generic" || lNamespace == "System.Collections.Specialized")
				{
					return true;
				}
				// Any other type must come from an assembly whose name starts with the
				// application's own prefix, compared ordinally.
				return xiType.Assembly.GetName().Name.StartsWith("TalraBex", StringComparison.Ordinal);
			}
		}

		public bool PageLabelHideSortByOnPrint 
		{
			get
			{
				return mPageLabelHideSortByOnPrint;
			}
			set
			{
				mPageLabelHideSortByOnPrint = value; 
			}
		}

		[XmlIgnore]
		public long FileSize
		{
			// Excluded from XML, so it is not saved with the project.
			get
			{
				return mFileSize;
			}
			set
			{
				mFileSize = value;
			}
		}

		public void SetViewState(ViewState xiViewState)
		{
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(591));
			// Replaces the entry for the same view type or adds a new one, so each type holds at
			// most one state.
			if (mViewStates[xiViewState.ViewType] != null)
			{
				mViewStates[xiViewState.ViewType] = xiViewState;
			}
			else
			{
				mViewStates.Add( xiViewState.ViewType, xiViewState);
			}
			Trace.Trace.Write(eTraceLevel.DetailedInformation, _garrovel_EncryptedStringManager.GetString(591));
		}

		public ViewState ViewState(eViewType xiType)
		{
			ViewState retVal = (ViewState) mViewStates[xiType];
			// A missing view type gets a default state with a new Guid, a title from StringCache
			// and empty control states, stored for later calls. A type with no case here returns
			// null and nothing is stored.
			if (mViewStates[xiType] == null)
			{
				switch (xiType)
				{
					case eViewType.Timeline:
						retVal = new TimelineViewState(Guid.NewGuid(), eViewType.Timeline, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(592)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ActionListOverTime:
						retVal = new ActionListOverTimeViewState(Guid.NewGuid(), eViewType.ActionListOverTime, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(593)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ActionList:
						retVal = new ActionListViewState(Guid.NewGuid(), eViewType.ActionList, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(594)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ActivityGroupDetail:
						retVal = new ActivityGroupDetailViewState(Guid.NewGuid(), eViewType.ActivityGroupDetail, StringCache.Instance.GetString( _garrovel_EncryptedStringManager.GetString(595) ));
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ActivityGroupSummary:
						retVal = new ActivityGroupSummaryViewState(Guid.NewGuid(), eViewType.ActivityGroupSummary, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(596)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ProjectDirection:
						retVal = new ProjectDirectionViewState(Guid.NewGuid(), eViewType.ProjectDirection, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(597)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.IssueLog:
						retVal = new IssueLogViewState(Guid.NewGuid(), eViewType.IssueLog, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(598)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ContactList:
						retVal = new ContactListViewState(Guid.NewGuid(), eViewType.ContactList, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(599)]);
						retVal.InitialiseEmptyControlStates();
						break;
					case eViewType.ProjectStatusReport:
						retVal = new ProjectStatusReportViewState(Guid.NewGuid(), eViewType.ProjectStatusReport, StringCache.Instance[_garrovel_EncryptedStringManager.GetString(600)]);
						retVal.InitialiseEmptyControlStates();
						break;
  				}
				if (retVal != null)
				{
					mViewStates[xiType] = retVal;
				}
			}
			else
			{
				retVal = (ViewState)mViewStates[xiType];
			}
			return retVal;
		}

		public override int CompareTo(object obj)
		{
			// Orders projects by Title using string.CompareTo; anything that is not a Project
			// raises ArgumentException.
			if ( obj is Project )
			{
				return this.Title.CompareTo( ((Project) obj).Title );
			}
			throw new ArgumentException(_garrovel_EncryptedStringManager.GetString(601));
		}
	}
}
