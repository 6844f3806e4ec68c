/*
 * Keeps a grid's saved layout and sort state, and keeps derived values in step as properties are
 * set. The constructor takes a control type and finds two properties by reflection: the collection
 * of items the grid shows, and an integer position property on each item. Whenever SortOrder is
 * set to a different comparer list, ResetCurrentUserDefinedSortOrder sorts that collection with
 * the new comparers and writes 0, 1, 2 and so on into each item's position property. Setting
 * Columns rescales the visible width ratios so they add up to 1. The two font properties return a
 * default font built from CustomSettings until a font different from the stored one is set, and
 * nested types hold per-column layout, sort and filter data.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using static TalraBex.Constants;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;
using System.Diagnostics.CodeAnalysis;
using TalraBex.DataModel.Objects;
using System.Reflection;
using TalraBex.DataModel.Comparers;

namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// Holds the UI state of a grid control so that it can be stored and reloaded into the UI display again at a later date. This includes the column layout, column widths and visibility, column colours, sorting, filtering, fonts and the date format.
    /// </summary>

    [SuppressMessage(XmlMessage.FXCOP_CATEGORY_NAMING, XmlMessage.SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE)]
    [Serializable()]
    [XmlType("GridControlState")]
    public class GridControlState : ControlState
    {
        // Names of the sort order properties, for the callers that change them by reflection.
        public const string cColumnSortOrderProperty = "ColumnSortOrder";
        /// <summary>
        /// Each string equals the name of the matching property below, which is also the name that
        /// property passes to ChangeEventFire, so renaming either property means changing these
        /// too.
        /// </summary>
        public const string cControlSortOrderProperty = "SortOrder";

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// 
        /// <remarks>
        /// 
        /// </remarks>

        public GridControlState(eControlType xiControlType)
        {
            // Only the control type is set here. The other fields keep their initialisers, such as
            // the 0.01 column width floor and the system date format, and Columns,
            // ColumnSortOrder, SortOrder and ColumnFilters stay null until assigned.
            Trace.Write(eTraceLevel.LOW, "GridControlState.GridControlState: Entered");
            mControlType = xiControlType;

			// Must run after mControlType is assigned, because the switch inside reads it to
			// choose the reflected properties.
			InitialiseUDSOProperties();
			
			Trace.Write(eTraceLevel.LOW, "GridControlState.GridControlState: Entered");
        }

		/// <summary>
		/// Overwrites both reflected properties each time it is called, so it can be run again on
		/// an existing instance. Six control types are handled in five branches, because the two
		/// activity group detail types share one. Any other type leaves both fields as they were,
		/// which is null on a new instance, and ResetCurrentUserDefinedSortOrder then does nothing.
		/// </summary>
		public void InitialiseUDSOProperties()
		{
			switch (mControlType)
			{
				case eControlType.ActionList:
					// The binding flags let the lookup find the position property even when it
					// isn't public. Type.GetProperty returns null when no property of that name
					// exists, and ResetCurrentUserDefinedSortOrder then skips all work.
					mGridCurrentSortOrderInfo = typeof(Event).GetProperty("ActionListCurrentUDSO", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					// GetProperty with only a name finds public properties. The events collection
					// is read from the current project when ResetCurrentUserDefinedSortOrder runs.
					mInterfaceCollectionInfo = typeof(Project).GetProperty("Events");
					break;
				// Both detail types read events from an activity group rather than from the
				// project. ResetCurrentUserDefinedSortOrder supplies that group when the instance
				// is an ActivityGroupDetailControlState.
				case eControlType.ActivityGroupDetail:
				case eControlType.ActivityGroupDetailGrid:
					mGridCurrentSortOrderInfo = typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSO", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					mInterfaceCollectionInfo = typeof(ActivityGroup).GetProperty("Events");
					break;
				// The summary grid numbers the activity groups themselves, read from the project's
				// ActivityGroups.
				case eControlType.ActivityGroupSummary:
					mGridCurrentSortOrderInfo = typeof(ActivityGroup).GetProperty("ActivityGroupSummaryCurrentUDSO", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					mInterfaceCollectionInfo = typeof(Project).GetProperty("ActivityGroups");
					break;
				case eControlType.ContactList:
					mGridCurrentSortOrderInfo = typeof(Contact).GetProperty("ContactListCurrentUDSO", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					mInterfaceCollectionInfo = typeof(Project).GetProperty("Contacts");
					break;
				// The issue log numbers action points, taken from the project's ActionPoints.
				case eControlType.IssueLog:
					mGridCurrentSortOrderInfo = typeof(ActionPoint).GetProperty("IssueLogCurrentUDSO", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					mInterfaceCollectionInfo = typeof(Project).GetProperty("ActionPoints");
					break;
			}
		}
        #endregion

        #region Enumerations

        /// <summary>
        /// Values run in declaration order from Null = 0 through Notes. Inserting a member in the
        /// middle shifts the implicit value of every later member. The members after the blank line
        /// have explicit values equal to earlier members, so resp, Contact and ResponsibleContact
        /// all equal Responsible and act the same in switches, comparisons and ColumnTitle.
        /// Enum.ToString on such a value may return any of the names that share it.
        /// </summary>
        public enum eColumnName
        {   
            /// <summary>
            /// Null is 0, so a ColumnLayoutData, GridBaseFilter or ColumnSort that has never been
            /// given a name carries this one.
            /// </summary>
            Null,
            UserDefinedSortOrder,
            ActivityGroup,
            ActivityGroupTitle,
            Deliverables,
            SuccessMetrics,
            KeyIssues,
            Objectives,
            SubGroup,
            EventType,
            Description,
            Responsible,
            IssueResponsible,
            Contacts,
            DueDate,
            Status,
            Performance,
            Priority,
            Comment,
            Involved,
            CreationDate,
            ActivityGroupBudget,
            EventBudget,
            ActionListSortOrder,
            IssueName,
            DateRaised,
            Impact,
            IssueStatus,
            ActionPointDescription,
            ActionPointResponsible,
            IssueId,
            BaselineDueDate,
            Slippage,
            Completion,
            BaselineStartDate,
            StartDate,
            BaselineEndDate,
            EndDate,
            ContactName,
            ProjectRole,
            Department,
            Company,
            JobTitle,
            OfficePhone,
            MobilePhone,
            Email,
            ProjectTeam,
            NominalAllocation,
            SteeringCommittee,
            Stakeholder,
            ProjectManager,
            ProjectSponsor,
            HomePhone,
            BusinessFax,
            BusinessAddress,
            IssueLogSpacer,
            IssueDescription,
            ActivityGroupFreeText,
            ActivityGroupTimelineOrder,
            ActionStatus,
            PostalAddress,
            Additional1,
            Additional2,
            Additional3,
            // Columns the callers name that none of the above means.
            AGDUDSO, ActionListDescription, ActionListDue, ActionListDuration, ActionListEnd, ActionListOwner,
            ActionListStart, ActionTaken, AxisName, Blank, ColName_Reference, CommentDueDate, CompletionPercentage,
            CompletionPercentagePercentageEngagement, CompletionPercentageRAGStatus, Consequences,
            ConsequencesCategory, ConsequencesProbability, ConsequencesSeverity, ContactAllowChildren,
            ContactFormattedText, ContactFormattedTitle, ContactIsHidden, ContactLeftName, ContactNoteCount,
            ContactRightName, ContactShowOnForms, ContactShowOnReports, ContactWebAddress, CurrentStatus, DateCloseOut,
            DatesDescriptionText, DatesDescriptionText2, DatesDescriptionText3, Done, DoneActivity, Due, Duration,
            EmailNotification, EmailReminder, End, EventAssignedToName, EventEnd, EventStart, EventSubGroup,
            ExitCriteria, FMId, FinishDate, FirstUpdated, ID, Id, IsPlaceHolderOrder, KeyDeliverables, NoName,
            Notifiable, OwningContactDescription, OwningSubActivityGroup, PPSStatusReason, ParentContact,
            PlannedEarliestStart, PreRequisites, ProjectedDuration, ProjectedDurationPercentageEngagement,
            ProjectedDurationRAGStatus, ProjectedDurationSimpleRAGStatus, Risks, RowOrder, Safety, SmsNotification,
            SmsReminder, Start, StatusReason, eControlCodeID, eDateConsideredResolved, eReferenceCodeDescription,
            LastUpdated, PPSStatus, RowID, StartDateTime, StartDefault, UseActivityGroup, eDeleted,
            eNumberOfActionPoints, eRank, eResponsibleCompaniesString, eTicket, FirstItem, IssueLog_Action_Id,
            AGDSavedUDSO, Mnemonic, Notes,

            // Names the callers use for these columns.
            None = Null, NONE = Null, Undefined = Null,
            /// <summary>
            /// These names all equal UserDefinedSortOrder, so ColumnTitle gives each of them the
            /// user defined sort order title.
            /// </summary>
            UDSO = UserDefinedSortOrder, ContactUDSOSortPosition = UserDefinedSortOrder,
            ActivityGroupSummaryCurrentUDSO = UserDefinedSortOrder, IssueLog_Act_Row_UDSO = UserDefinedSortOrder,
            IssueLog_Action_DueDate = DueDate, ActionPointStatus = ActionStatus,
            AG_Title = ActivityGroupTitle, eIssueTitle = IssueName, SubActivityGroup = SubGroup,
            ActivitiyGroupTimelineOrder = ActivityGroupTimelineOrder,
            ResponsibleContact = Responsible, IssueResponsibleContact = IssueResponsible,
            DeliverableBullets = Deliverables, ProjectObjectiveBullets = Objectives, KeyIssueBullets = KeyIssues,
            SuccessMetricBullets = SuccessMetrics, BudgetBullets = ActivityGroupBudget, FreeTextBullets = ActivityGroupFreeText,
            IssueLog_Issue_Id = IssueId, IssueLog_Issue_Name = IssueName, IssueLog_Issue_Bullets = IssueDescription,
            IssueLog_Issue_DateRaised = DateRaised, IssueLog_RiskImpact = Impact, IssueLog_Issue_ResponsibleContact = IssueResponsible,
            IssueLog_Issue_Status = IssueStatus, IssueLog_Action_Name = ActionPointDescription,
            IssueLog_Action_ResponsibleContact = ActionPointResponsible, IssueLog_Action_Status = ActionStatus,
            IssueLog_Action_Performance = Performance,
            ColName_Description = Description, ColName_ResponsibleContact = Responsible, ColName_Completion = Completion,
            ColName_BaselineStartDateString = BaselineStartDate, ColName_StartDate = StartDate,
            ColName_BaselineEndDateString = BaselineEndDate, ColName_EndDate = EndDate, ColName_Status = Status,
            ColName_Comments = Comment, ReportMilestoneSlippage = Slippage, ReportMilestoneComments = Comment,
            CONTACTLISTNAME = ContactName, Role = ProjectRole, Contact_JobTitle = JobTitle, ContactPosition = JobTitle,
            EmailAddress = Email, CONTACTEMAILADDRESS = Email, ContactEMail = Email, Contact_HomePhone = HomePhone,
            ContactHomePhone = HomePhone, OfficeFax = BusinessFax, ContactCompany = Company, ContactAddress = BusinessAddress,
            ContactWorkPhone = OfficePhone, ContactMobilePhone = MobilePhone,
            EventData = Description, MilestoneDescription = Description, StatusText = Status, EventStatus = Status,
            sta = Status, SubActivity = ActivityGroup, ag = ActivityGroup, EventRowOrder = ActivityGroupTimelineOrder,
            TimelineRowOrder = ActivityGroupTimelineOrder, Budget = EventBudget, Hidden = UserDefinedSortOrder,
            OriginalIndex = UserDefinedSortOrder, AG_SummaryCurrentUDSO = UserDefinedSortOrder, Type = EventType,
            Contact = Responsible, resp = Responsible, Title = ActivityGroupTitle, Activity = ActivityGroupTitle,
            ProjectProcessTaskPercentComplete = Completion, PercentComplete = Completion,
            ExpectedStartDate = StartDate, ExpectedEndDate = EndDate, Name = ContactName,
            PlannedCompletionDate = DueDate, DueDateSlip = Slippage
        }

        /// <summary>
        /// Ascending = 0, Descending = 1, None = 2, Timeline = 3, Default = 4, Manual = 5 and
        /// Disabled = 6. eAscending and AZ equal Ascending, and ZA equals Descending.
        /// </summary>
        public enum eSortOrder
        {   Ascending,
            Descending,
            None,
            /// <summary>
            /// The ColumnSort constructor accepts Timeline only for ActivityGroup and
            /// ActivityGroupTitle, or for names with the same value such as ag, SubActivity, Title,
            /// Activity and AG_Title.
            /// </summary>
            Timeline,
            // Orders the callers name that none of the above means.
            Default,
            Manual,
            Disabled,

            // Names the callers use for these orders.
            eAscending = Ascending, AZ = Ascending, ZA = Descending
        }

        #endregion

        #region Attributes

		/// <summary>
		/// Both row height ratios are stored as given. No check keeps Min below Max, and setting
		/// them fires no change event.
		/// </summary>
		protected float mMinRowHeightRatio;
		protected float mMaxRowHeightRatio;
        /// <summary>
        /// The smallest ratio StretchVisibleColumns gives any visible column. A ratio of 1 is the
        /// whole grid width, so 0.01 is one percent of it.
        /// </summary>
        protected float mMinColumnWidthRatio = 0.01f;

		/// <summary>
		/// Width ratios in these objects are rewritten in place by the Columns setter so that the
		/// visible ones add up to 1.
		/// </summary>
		protected ColumnLayoutData[] mColumns;

		/// <summary>
		/// Column and direction pairs, kept separate from the comparers in SortOrder. Setting one
		/// doesn't update the other.
		/// </summary>
		protected ColumnSort[] mColumnSortOrder;

		protected bool mColourColumns;
		protected bool mColourRows;
		protected bool mUseTimelineColours;
		protected eColumnName mActiveColumn;

		protected GridBaseFilter[] mColumnFilters;

		protected int mActiveRowObjectId = -1;

        /// <summary>
        /// A field initialiser runs for each new instance before the constructor body, so this
        /// takes the system date format at creation time.
        /// </summary>
        protected TalraBexDateFormat mDateFormat = TalraBex.Common.DateFormat.GetSystemDateFormat();

		/// <summary>
		/// [NonSerialized] keeps these two out of binary serialization. An instance rebuilt that
		/// way has them null until InitialiseUDSOProperties is called, and
		/// ResetCurrentUserDefinedSortOrder does nothing while either is null.
		/// </summary>
		[NonSerialized()] private PropertyInfo mGridCurrentSortOrderInfo = null;
        [NonSerialized()] private PropertyInfo mInterfaceCollectionInfo = null;

        /// <summary>
        /// Both flags start true, so both font getters return the default font until a setter
        /// stores a font that differs from the one already held.
        /// </summary>
        private Font mGridHeaderFont = null;
        private bool mUseProjectCustomFontForGridHeaderFont = true;
        private bool mUseProjectCustomFontForControlFont = true;

    	#endregion
        
        #region Accessors

        /// <summary>
        /// This is a float
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined
        /// </remarks>
        
        public float MinRowHeightRatio
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.MinRowHeightRatio - get: Entered");
                return mMinRowHeightRatio;
			}			

            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.MinRowHeightRatio - set: Entered");
                mMinRowHeightRatio = value;
              }
        }

        /// <summary>
        /// This is a float
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined
        /// </remarks>
        
        public float MaxRowHeightRatio
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.MaxRowHeightRatio - get: Entered");
                return mMaxRowHeightRatio;
			}			

            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.MaxRowHeightRatio - set: Entered");
                mMaxRowHeightRatio = value;
              }
        }

        /// <summary>
        /// This is a float
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined
        /// </remarks>
        
        public float MinColumnWidthRatio
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.MinColumnWidthRatio - get: Entered");
                return mMinColumnWidthRatio;
			}			

            // A new floor doesn't touch the current Columns. It takes effect the next time Columns
            // is set or StretchVisibleColumns is called.
            set
			{
				Trace.Write(eTraceLevel.LOW, "GridControlState.MinColumnWidthRatio - set: Entered");
                mMinColumnWidthRatio = value;
             }
        }

        /// <summary>
        /// Gets and Sets Column definitions
        /// </summary>
        /// <value>
        /// An array of ColumnLayoutData[]
        /// </value>

        [SuppressMessage(XmlMessage.FXCOP_CATEGORY_DESIGN, XmlMessage.IDENTIFIERS_SHOULD_NOT_CONTAIN_TYPE_NAMES)]
        public ColumnLayoutData[] Columns
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.Columns - get: Entered");
                return mColumns;
			}			

            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.Columns - set: Entered");
                // The old array is kept so the change event can receive the previous layout even
                // though mColumns is replaced.
                ColumnLayoutData[] oldColumnLayoutDataValue = mColumns;
                // The value is stored before the check because TotalColumnWidth sums mColumns. A
                // null value makes that sum throw when it enumerates the array.
                mColumns = value;

                // Checking to see if the TotalColumnWidth is different to 1, 
                // then we need to call the StretchVisibleColumnsFunction
                // otherwise the display can be left with all the column sumed under 
                // 100%
                if (this.TotalColumnWidth != 1.0F)
                {
                    // StretchVisibleColumns rewrites the ratios of the objects in value in place
                    // and returns the same array, so the caller's ColumnLayoutData objects change
                    // too. The test is exact float equality, so a sum that is off 1 only by
                    // rounding still rescales, and that changes the ratios only at the same
                    // rounding scale.
                    mColumns = StretchVisibleColumns(mColumns);
                }

                // Fired after stretching, so listeners receive the normalised ratios rather than
                // the ones passed in.
                ChangeEventFire("Columns", oldColumnLayoutDataValue, mColumns);
               }
        }


        /// <summary>
        /// A Ratio representing how much of the grid the columns representing in total, 1 = 100%
        /// </summary>
        public float TotalColumnWidth
        {
            get
            {
                // Only visible columns count. For example, visible 0.25 and 0.5 plus a hidden 0.25
                // give 0.75, an empty array gives 0, and a null mColumns throws.
                float intColumnWidth = 0;
                foreach (ColumnLayoutData ci in mColumns)
                {
                    if (ci.Visible)
                    {
                        intColumnWidth += ci.ColumnWidthRatio;
                    }
                }
                return intColumnWidth;
            }
        }

        /// <summary>
        /// This is a bool
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined
        /// </remarks>
        
        public bool ColourColumns
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColourColumns - get: Entered");
                return mColourColumns;
			} 
            // Neither ColourColumns nor ColourRows fires a change event when set, unlike
            // UseTimelineColours.
            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColourColumns - set: Entered");
                mColourColumns = value;
             }
        }

        /// <summary>
        /// This is a bool
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined
        /// </remarks>
        
        public bool ColourRows
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColourRows - get: Entered");
                return mColourRows;
			} 

            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColourRows - set: Entered");
                mColourRows = value;
             }
        }

        public bool UseTimelineColours
        {
            get
            {
                return mUseTimelineColours;
            }
            set
            {
                // The new value is assigned before the event, and the event fires even when the
                // value hasn't changed.
                bool oldValue = mUseTimelineColours;
                mUseTimelineColours = value;
                ChangeEventFire("UseTimelineColours", oldValue, value);
            }
        }

        /// <summary>
        /// Gets and Sets List of the Columns on which the data is sorted and if it's ascending
        /// </summary>
        /// <value>
        /// The Comparer to use during a Collection Sort
        /// </value>
        /// <remarks>
        /// no remarks defined.
        /// </remarks>
        
        public virtual ColumnSort[] ColumnSortOrder
		{
			get
			{
				return mColumnSortOrder;
			}			
            // Stores the column and direction pairs only. It doesn't rebuild SortOrder or renumber
            // items, and the event fires even when the same array is set again.
            set
			{
                ColumnSort[] oldColumnSortOrderValue = mColumnSortOrder;
                mColumnSortOrder = value;
				ChangeEventFire("ColumnSortOrder", oldColumnSortOrderValue, value);
			}
        }

        /// <summary>
        /// Gets the additional properties used to sort the items of this control type after the chosen sort properties.
        /// </summary>
        /// <returns>
        /// The additional sort properties, empty for control types without any.
        /// </returns>

        public PropertyInfo[] GetAdditionalControlStateSortOrder()
        {
            // The tie-breakers are chosen from the control type stored by the constructor.
            eControlType xiControlType = mControlType;

            switch (xiControlType)
            {
                // ChangeControlSortOrder places these after the caller's chosen properties in the
                // array it gives to GenericPropertyComparer. Type.GetProperty puts null in a slot
                // whose name isn't found.
                case eControlType.ActionList:
                case eControlType.ActivityGroupDetail:
                case eControlType.ActivityGroupDetailGrid:
                    return new PropertyInfo[]{
                     typeof(Event).GetProperty("DueDate")
                    ,typeof(Event).GetProperty("SubActivityGroup")
                    ,typeof(Event).GetProperty("EventType")
                    };

                case eControlType.ActivityGroupSummary:
                    return new PropertyInfo[]{
                     typeof(ActivityGroup).GetProperty("ActivityGroupConfigSeqNo")
                    ,typeof(ActivityGroup).GetProperty("Type")
                    };
                case eControlType.ContactList:
                    return new PropertyInfo[]{
                     typeof(Contact).GetProperty("Name")
                    ,typeof(Contact).GetProperty("Company")
                    ,typeof(Contact).GetProperty("Department")
                    };

                case eControlType.IssueLog:
                    return new PropertyInfo[]{
                     typeof(ActionPoint).GetProperty("IssueImpact")
                    ,typeof(ActionPoint).GetProperty("IssueStatus")
                    ,typeof(ActionPoint).GetProperty("Department")
                    };
                    
                // Other control types get an empty array, so ChangeControlSortOrder uses only the
                // caller's properties.
                default:
                    return new PropertyInfo[]{};
            }
        }

        public virtual TalraBexCollectionComparer[]  ChangeControlSortOrder(eControlType xiControlType, System.Type xiItemType, PropertyInfo[] xiNewOrder, bool xiSortAscending)
        {
            // The tie-breaker list depends on the stored control type.
            PropertyInfo[] additionalSortOrder = this.GetAdditionalControlStateSortOrder();

            // For example, one chosen property on a ContactList gives a 1 + 3 = 4 slot array: the
            // chosen property, then Name, Company and Department. A null xiNewOrder throws here.
            PropertyInfo[] newOrder = new PropertyInfo[xiNewOrder.Length +  additionalSortOrder.Length];
            xiNewOrder.CopyTo(newOrder, 0);
            additionalSortOrder.CopyTo(newOrder, xiNewOrder.Length);

            // All properties go into one comparer with a single direction flag. Nothing is stored
            // here, so the caller must assign the result, for instance to SortOrder, for it to
            // take effect and trigger renumbering.
            GenericPropertyComparer xiNewComparer = new GenericPropertyComparer(xiItemType, newOrder, xiSortAscending, true);
            // Wrapped as a one-element array with relationship Null and no third argument, which
            // is the shape the SortOrder override compares element by element.
            return new TalraBexCollectionComparer[] { new TalraBexCollectionComparer(eRelationship.Null, xiNewComparer, null) };
        }

        /// <summary>
        /// Gets and Sets the column filters
        /// </summary>
        /// <value>
        /// An array of filters
        /// </value>
        /// <remarks>
        /// no remarks defined.
        /// </remarks>
        
        public virtual GridBaseFilter[] ColumnFilters
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnFilters - get: Entered");
                return mColumnFilters;
			} 
            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnFilters - set: Entered");
                // Kept so the event can receive the previous filters. The new value is assigned
                // before the event fires.
                GridBaseFilter[] oldColumnFilterValue = mColumnFilters;
                mColumnFilters = value;
                ChangeEventFire("ColumnFilters", oldColumnFilterValue, value);
            }
        }

        public override TalraBexCollectionComparer[] SortOrder
        {
            get
            {
                return base.SortOrder;
            }
            set
            {
                // Captured before the base setter replaces mSortOrder. The base setter calls
                // ChangeEventFire first and then assigns.
                TalraBexCollectionComparer[] oldSortOrderValue = mSortOrder;
                // The new order must be stored before the comparison below, because
                // ResetCurrentUserDefinedSortOrder reads SortOrder and has to sort by the new
                // comparers.
                base.SortOrder = value;

                // If both orders are null, nothing has changed. If only one is null, the items are
                // renumbered, and with a null new order they are numbered in the collection's own
                // enumeration order.
                if (oldSortOrderValue == null || value == null)
                {
                    if (oldSortOrderValue != value)
                    {
                        this.ResetCurrentUserDefinedSortOrder();
                    }
                }

                else if (oldSortOrderValue.Length != value.Length)
                {
                    // A different length counts as a change. For example, going from [A] to [A, B]
                    // renumbers the items.
                    this.ResetCurrentUserDefinedSortOrder();
                }
                else
                {
                    // With equal lengths, the orders are compared pair by pair through
                    // GenericPropertyComparer.Equals, and the loop stops at the first difference
                    // so renumbering happens once. Each Comparer must be a GenericPropertyComparer
                    // or the cast throws. ControlState.ChangeUserDefinedSortState writes
                    // mSortOrder directly and doesn't go through this check.
                    for (int iLoop = 0; iLoop < value.Length; iLoop++)
                    { 
                        if (!((((GenericPropertyComparer)oldSortOrderValue[iLoop].Comparer).Equals((GenericPropertyComparer)value[iLoop].Comparer))))
                        {
                            this.ResetCurrentUserDefinedSortOrder();
                            break;
                        }
                    }                 
                }
            }
        }
        public PropertyInfo GridCurrentSortOrderInfo
        {
            // Null for any control type that InitialiseUDSOProperties doesn't handle.
            get { return mGridCurrentSortOrderInfo; }
        }

        public PropertyInfo InterfaceCollectionInfo
        {
            get { return mInterfaceCollectionInfo; }
        }

        public void ResetCurrentUserDefinedSortOrder()
        {
            // Nothing happens unless both reflected properties were found, so control types
            // outside InitialiseUDSOProperties are left alone.
            if ((mInterfaceCollectionInfo != null) && (mGridCurrentSortOrderInfo != null))
            {
                TalraBexCollectionBase sourceCollection = null;

                // Activity group detail states take events from one activity group: the state's
                // own ActivityGroup if it is set, otherwise the project's PPActivityGroup.
                if (this is ActivityGroupDetailControlState)
                {
                    // Without a current project nothing is renumbered, even when this state has
                    // its own ActivityGroup.
                    if (Interface.Instance.CurrentProject != null)
                    {
                        ActivityGroupDetailControlState agdcs = this as ActivityGroupDetailControlState;
                        IActivityGroupRO agcs = Interface.Instance.CurrentProject.PPActivityGroup;
                        if ((agdcs != null) && (agdcs.ActivityGroup != null))
                        {
                            agcs = agdcs.ActivityGroup;
                        }
                        // The as cast gives null if the property value isn't a
                        // TalraBexCollectionBase, and the renumbering below is then skipped.
                        sourceCollection = mInterfaceCollectionInfo.GetValue(agcs, null) as TalraBexCollectionBase;
                    }
                }
                else
                {
                    if (Interface.Instance.CurrentProject != null)
                    {
                        // Other control types read the collection straight from the current
                        // project.
                        sourceCollection = mInterfaceCollectionInfo.GetValue(Interface.Instance.CurrentProject, null) as TalraBexCollectionBase;
                    }
                    else
                    {
                        sourceCollection = null;
                    }                   
                }

                if (sourceCollection != null)
                {
					//The trouble is the collection will be getting regenerated again further up the chain without all the extra SortOrders of the grid getting looked at.
					//Also the collection might have a lower standard sort order. So instead of having the code outside the sort, just sort the collection and then update
					//the UserDefinedSortOrder in this method.
					int noSortOrder = 0;
					// Each comparer's Sort result is passed to the next one, so the comparers are
					// applied in array order with the last one applied last.
					TalraBexCollectionBase colSorted = sourceCollection;
					if (SortOrder != null)
					{
						foreach (TalraBexCollectionComparer pcc in SortOrder)
						{
							colSorted = colSorted.Sort(pcc);
						}
					}
					// Positions start at 0 and follow the sorted order. For example, items sorted
					// as C, A, B get 0, 1 and 2 written to C, A and B. Each item must be a
					// ProjectDataObjectBase and the target property must accept an int, or the
					// cast or SetValue throws.
					foreach(ProjectDataObjectBase settableObj in colSorted)
					{
						mGridCurrentSortOrderInfo.SetValue(settableObj, noSortOrder++, null);
					}
					colSorted = null;
				}
			}
		}

        /// <summary>
        /// This a TalraBexDateFormat
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined.
        /// </remarks>

        public virtual TalraBexDateFormat DateFormat
        {
            get
            {
                return mDateFormat;
            }
            set
            {
                TalraBexDateFormat oldDateValue = mDateFormat;
                mDateFormat = value;
                ChangeEventFire("DateFormat", oldDateValue, value);
            }
        }

        /// <summary>
        /// Gets and Sets the Grid Column Header Font.
        /// </summary>
        /// <value>
        /// The Grid Column Header Font to store.
        /// </value>
        /// <remarks>
        /// The Grid Column Header Font is stored in this object to allow for strongly typed seralisation.
        /// </remarks>

        public virtual Font GridHeaderFont
        {
            get
            {
                // While the flag is true, every read builds a new font from CustomSettings'
                // default font name and grid header size and overwrites the stored one. A stored
                // font is returned only once the flag is false.
                if ( UseProjectCustomFontForGridHeaderFont || mGridHeaderFont == null)
                {
                    mGridHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.GridColumnHeaderFontSize);                    
                }
                return mGridHeaderFont;
            }
            set
            {
                // The flag becomes true when no font was stored or when the new font matches the
                // stored field as TalraBexFont.DeepEquals judges, and false otherwise. For
                // example, after a read stores the default font, setting that same font keeps the
                // default in use. Setting a different size turns the default off, and later reads
                // return the font that was set.
                mUseProjectCustomFontForGridHeaderFont = (mGridHeaderFont == null || TalraBexFont.DeepEquals(new TalraBexFont(mGridHeaderFont), new TalraBexFont(value)));
                Font oldGridHeaderFontValue = mGridHeaderFont;
                mGridHeaderFont = value;
                ChangeEventFire("GridHeaderFont", oldGridHeaderFontValue, value);
            }
        }

        public virtual bool UseProjectCustomFontForGridHeaderFont
        {
            get
            {
                return mUseProjectCustomFontForGridHeaderFont;
            }
            set
            {
                // Setting this true makes the next read replace the stored header font with the
                // default.
                mUseProjectCustomFontForGridHeaderFont = value;
            }
        }

        public override Font ControlFont
        {
            get
            {
                // Follows the same rule as GridHeaderFont, with CustomSettings' default font name
                // and a fixed size of 10. The field mControlFont belongs to ControlState, so
                // anything reading it there sees whatever this getter last built.
                if (UseProjectCustomFontForControlFont || mControlFont == null)
                {
                    mControlFont = new Font(CustomSettings.Font.DefaultFontName, 10f);                    
                }
                return mControlFont;
            }
            set
            {
                // Doesn't call the base setter. It decides the flag from the stored field, assigns
                // the value, then fires its own ControlFont event.
                mUseProjectCustomFontForControlFont = (mControlFont == null || TalraBexFont.DeepEquals(new TalraBexFont(mControlFont), new TalraBexFont(value)));
                Font oldControlFontValue = mControlFont;
                mControlFont = value;
                ChangeEventFire("ControlFont", oldControlFontValue, value);
            }
        }

        public virtual bool UseProjectCustomFontForControlFont
        {
            get
            {
                return mUseProjectCustomFontForControlFont;
            }
            set
            {
                // Setting this true makes the next ControlFont read replace the stored font with
                // the default.
                mUseProjectCustomFontForControlFont = value;
            }
        }
		
        #endregion
    
        #region Methods

        /// <summary>
        /// Stretch the visible columns 
        /// </summary>
        /// 
        /// <remarks>
        /// </remarks>

        public ColumnLayoutData[] StretchVisibleColumns(ColumnLayoutData[] xiColumnLayoutData)
        {
            Trace.Write(eTraceLevel.LOW, "GridControlState.StretchVisibleColumns: Entered");

            // Works on a list of the array's references. A selection sort moves columns into
            // outputList from the smallest ratio to the largest, and ties keep array order because
            // only a strictly smaller ratio replaces the current pick. A null input throws here.
            ArrayList processArray = new ArrayList(xiColumnLayoutData);
            ArrayList outputList = new ArrayList();

            ColumnLayoutData iLayoutData;           

            while (processArray.Count > 0)
            {      
                iLayoutData = null;
                foreach (ColumnLayoutData i in processArray)
                {
                    if (iLayoutData == null)
                    {
                        iLayoutData = i;
                    }
                    else
                    {
                        if (i.ColumnWidthRatio < iLayoutData.ColumnWidthRatio)
                        {
                            iLayoutData = i;                
                        }
                    }
                }
                // ArrayList.Remove removes the first entry equal to the pick. ColumnLayoutData
                // doesn't override Equals, so that entry is the same object.
                processArray.Remove(iLayoutData);
                outputList.Add(iLayoutData);
            }

            ColumnLayoutData thisColumn;
            if (outputList != null)
            {
                // Only visible columns are summed, and hidden ones keep their ratios unchanged.
                float total = 0;
                foreach (ColumnLayoutData ci in outputList)
                {
                    if (ci.Visible)
                    {
                        total += ci.ColumnWidthRatio;
                    }
                }

                // newTotal is the part of the grid not yet handed out, and total is the visible
                // ratio not yet processed. Both shrink as each visible column is placed.
                float newTotal = 1;
                // With no visible column, or with every visible ratio at zero, nothing is scaled
                // and the ratios stay as they were.
                if (total > 0)
                {
                    for (int iColumn = 0; iColumn < outputList.Count; iColumn++)
                    {
                        thisColumn = outputList[iColumn] as ColumnLayoutData;
                        if (thisColumn.Visible)
                        {
                            // Each column gets its share of the remaining space, so the last
                            // visible column receives whatever is left. For example, visible 0.2
                            // and 0.3: 0.2 × 1 / 0.5 = 0.4, leaving 0.6 and 0.3, then 0.3 × 0.6 /
                            // 0.3 = 0.6, for a sum of 1.0.
                            float WidthRatio = (thisColumn.ColumnWidthRatio * newTotal / total);
                            total -= thisColumn.ColumnWidthRatio;

                            // Because the smallest columns come first, raising one to the floor
                            // takes the extra width from the larger columns after it. For example,
                            // visible 0.001 and 0.999 with a 0.01 floor: the first becomes 0.01,
                            // leaving 0.99 and 0.999, so the second becomes 0.999 × 0.99 / 0.999 =
                            // 0.99.
                            if (WidthRatio < this.MinColumnWidthRatio)
                            {
                                WidthRatio = this.MinColumnWidthRatio;
                            }

                            newTotal -= WidthRatio;
                            thisColumn.ColumnWidthRatio = WidthRatio;
                        }
                    }
                }
            }
            Trace.Write(eTraceLevel.LOW, "GridControlState.StretchVisibleColumns: Exited");
            // Returns the input array in its own order. outputList only set the order of
            // processing, and the scaled ratios were written into the objects both lists share.
            return xiColumnLayoutData;
        }

        #endregion

        #region Retrieving Filtered Collections

        /// <summary>
        /// Gets the localised title of a column
        /// </summary>
        /// <param name="xiColumnName"></param>
        /// <returns></returns>
        /// 
        /// <remarks>
        /// </remarks>

        public static string ColumnTitle(eColumnName xiColumnName)
        {
			Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnTitle: Entered");
            
            string iColumnTitle = null;

            // Titles come from StringCache by XmlMessage key. Names that equal another member
            // share its value and therefore get that member's title.
            switch (xiColumnName)
            {
                case eColumnName.UserDefinedSortOrder:
                    iColumnTitle = StringCache.Instance[XmlMessage.USER_DEFINED_SORT_ORDER];
                    break;

                case eColumnName.ActionListSortOrder:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTION_LIST_SORT_ORDER];
                    break;

                case eColumnName.ActivityGroup:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTIVITY_GROUP];
                    break;

                case eColumnName.EventType:
                    iColumnTitle = StringCache.Instance[XmlMessage.EVENT_TYPE];
                    break;

                case eColumnName.Description:                
                    iColumnTitle = StringCache.Instance[XmlMessage.DESCRIPTION];
                    break;

                case eColumnName.Responsible:
                    iColumnTitle = StringCache.Instance[XmlMessage.RESPONSIBLE];
                    break;
     
                case eColumnName.IssueResponsible:                
                    iColumnTitle = StringCache.Instance[XmlMessage.ISSUE_RESPONSIBLE];
                    break;

                case eColumnName.DueDate:
                    iColumnTitle = StringCache.Instance[XmlMessage.DUE_DATE];
                    break;

                case eColumnName.Status:
                    iColumnTitle = StringCache.Instance[XmlMessage.STATUS];
                    break;
                case eColumnName.Performance:
                    iColumnTitle = StringCache.Instance[XmlMessage.PERFORMANCE];
                        break;

                case eColumnName.Priority:
                    iColumnTitle = StringCache.Instance[XmlMessage.PRIORITY];
                        break;

                case eColumnName.Comment:                
                    iColumnTitle = StringCache.Instance[XmlMessage.COMMENT];
                    break;

                case eColumnName.Involved:                
                    iColumnTitle = StringCache.Instance[XmlMessage.INVOLVED];
                    break;

                case eColumnName.CreationDate:
                    iColumnTitle = StringCache.Instance[XmlMessage.CREATION_DATE];
                    break;

                case eColumnName.ActivityGroupTitle:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTIVITY_GROUP_TITLE];
                    break;
                
                // The Deliverables column uses the DEFINITE_DELIVERABLES key.
                case eColumnName.Deliverables:
                    iColumnTitle = StringCache.Instance[XmlMessage.DEFINITE_DELIVERABLES];
                    break;

                case eColumnName.KeyIssues:
                    iColumnTitle = StringCache.Instance[XmlMessage.KEY_ISSUES];
                    break;
                case eColumnName.Objectives:
                    iColumnTitle = StringCache.Instance[XmlMessage.OBJECTIVES];
                    break;
                case eColumnName.SuccessMetrics:
                    iColumnTitle = StringCache.Instance[XmlMessage.SUCCESS_METRICS];
                    break;
                // Both budget columns show the same BUDGET title.
                case eColumnName.ActivityGroupBudget:
                    iColumnTitle = StringCache.Instance[XmlMessage.BUDGET];
                    break;
                case eColumnName.EventBudget:
                    iColumnTitle = StringCache.Instance[XmlMessage.BUDGET];
                    break;
                case eColumnName.ActivityGroupFreeText:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTIVITY_GROUP_FREE_TEXT];
                    break;
                case eColumnName.ActivityGroupTimelineOrder:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTIVITY_GROUP_TIMELINE_ORDER];
                    break;
                // SubGroup returns null rather than an empty string, because iColumnTitle keeps
                // its initial null. Callers must handle both results.
                case eColumnName.SubGroup:
                    break;

                case eColumnName.IssueName:
                    iColumnTitle = StringCache.Instance[XmlMessage.ISSUE_NAME];
                    break;

                    case eColumnName.IssueId:
                    iColumnTitle = StringCache.Instance[XmlMessage.ISSUE_ID];
                    break;

                case eColumnName.IssueDescription:
                    iColumnTitle = StringCache.Instance[XmlMessage.ISSUE_DESCRIPTION];
                    break;

                case eColumnName.Impact:
                    iColumnTitle = StringCache.Instance[XmlMessage.IMPACT];
                    break;

                case eColumnName.IssueStatus:
                    iColumnTitle = StringCache.Instance[XmlMessage.ISSUE_STATUS];
                    break;

                case eColumnName.ActionPointDescription:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTION_POINT_DESCRIPTION];
                    break;

                case eColumnName.ActionPointResponsible:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTION_POINT_RESPONSIBLE];
                    break;
                case eColumnName.DateRaised:
                    iColumnTitle = StringCache.Instance[XmlMessage.DATE_RAISED];
                    break;

                case eColumnName.StartDate:
                    iColumnTitle = StringCache.Instance[XmlMessage.START_DATE];
                    break;

                case eColumnName.EndDate:
                    iColumnTitle = StringCache.Instance[XmlMessage.END_DATE];
                    break;

                case eColumnName.ContactName:
                    iColumnTitle = StringCache.Instance[XmlMessage.NAME_COLUMN];
                    break;

                case eColumnName.ProjectRole:
                    iColumnTitle = StringCache.Instance[XmlMessage.PROJECT_ROLE];
                    break;

                case eColumnName.Department:
                    iColumnTitle = StringCache.Instance[XmlMessage.DEPARTMENT];
                    break;

                case eColumnName.Company:
                    iColumnTitle = StringCache.Instance[XmlMessage.COMPANY];
                    break;

                case eColumnName.JobTitle:
                    iColumnTitle = StringCache.Instance[XmlMessage.JOB_TITLE];
                    break;

                case eColumnName.OfficePhone:
                    iColumnTitle = StringCache.Instance[XmlMessage.OFFICE_PHONE];
                    break;

                case eColumnName.MobilePhone:
                    iColumnTitle = StringCache.Instance[XmlMessage.MOBILE_PHONE];
                    break;

                case eColumnName.Email:
                    iColumnTitle = StringCache.Instance[XmlMessage.EMAIL];
                    break;

                case eColumnName.ProjectTeam:
                    iColumnTitle = StringCache.Instance[XmlMessage.PROJECT_TEAM];
                    break;

                case eColumnName.NominalAllocation:
                    iColumnTitle = StringCache.Instance[XmlMessage.NOMINAL_ALLOCATION];
                    break;

                case eColumnName.SteeringCommittee:
                    iColumnTitle = StringCache.Instance[XmlMessage.STEERING_COMMITTEE];
                    break;

                case eColumnName.Stakeholder:
                    iColumnTitle = StringCache.Instance[XmlMessage.STAKEHOLDER];
                    break;

                case eColumnName.ProjectManager:
                    iColumnTitle = StringCache.Instance[XmlMessage.PROJECT_MANAGER];
                    break;

                case eColumnName.ProjectSponsor:
                    iColumnTitle = StringCache.Instance[XmlMessage.PROJECT_SPONSOR];
                    break;
                case eColumnName.HomePhone:
                    iColumnTitle = StringCache.Instance[XmlMessage.HOME_PHONE];
                    break;
                case eColumnName.BusinessFax:
                    iColumnTitle = StringCache.Instance[XmlMessage.BUSINESS_FAX];
                    break;
                case eColumnName.BusinessAddress:
                    iColumnTitle = StringCache.Instance[XmlMessage.BUSINESS_ADDRESS];
                    break;
                case eColumnName.Completion:
                    iColumnTitle = StringCache.Instance[XmlMessage.COMPLETION];

                    break;
                case eColumnName.ActionStatus:
                    iColumnTitle = StringCache.Instance[XmlMessage.ACTION_STATUS];
                    break;
                case eColumnName.Additional1:
                    iColumnTitle = StringCache.Instance[XmlMessage.ADDITIONAL1];
                    break;
                case eColumnName.Additional2:
                    iColumnTitle = StringCache.Instance[XmlMessage.ADDITIONAL2];
                    break;
                case eColumnName.Additional3:
                    iColumnTitle = StringCache.Instance[XmlMessage.ADDITIONAL3];
                    break;
                
                // Any name without a case, such as Null, Due or Notes, gets an empty string.
                default:
                    iColumnTitle = "";
                    break;
            }
			Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnTitle: Exited");
            return iColumnTitle;
        }

        public static string ColumnChooserTitle(eColumnName xiColumnName)
        {
            string iColumnTitle = null;

            // Only Priority, Performance and Completion get a chooser title of their own. Every
            // other name, including SubGroup's null, comes from ColumnTitle.
            switch (xiColumnName)
            {
                case eColumnName.Priority:
                    iColumnTitle = StringCache.Instance[XmlMessage.PRIORITY_LOWER];
                    break;

                case eColumnName.Performance:
                    // These two keys are written as literal strings rather than XmlMessage
                    // constants.
                    iColumnTitle = StringCache.Instance["PerformanceLower"];
                    break;

                case eColumnName.Completion:
                    iColumnTitle = StringCache.Instance["CompletionLower"];

                    break;
                
                default:
                    iColumnTitle = ColumnTitle(xiColumnName);
                    break;
            }
            return iColumnTitle;
        }

        #endregion

        #region Data Structures

        /// <summary>
        /// Data structure to hold information about the Columns
        /// </summary>

        [SuppressMessage(XmlMessage.FXCOP_CATEGORY_NAMING, XmlMessage.SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE)]
        [Serializable()]
        public class ColumnLayoutData
        {

            #region Attributes

            /// <summary>
            /// ColumnsCompatible matches columns by this name, not by their position in the array.
            /// </summary>
            protected eColumnName mColumnName;
            /// <summary>
            /// Share of the grid width, where 1 is the whole grid. The Columns setter rescales it.
            /// </summary>
            protected float mColumnWidthRatio;
            protected bool mVisible;
            /// <summary>
            /// Both colours stay Color.Empty until set.
            /// </summary>
            protected Color mColumnColour = Color.Empty;
            protected Color mColumnTextColour = Color.Empty;
            /// <summary>
            /// Filterable and sortable default to true when the parameterless constructor is used.
            /// </summary>
            protected bool mFilterableColumn = true;
            protected bool mSortableColumn = true;
            protected bool mExcludeFromColumnChooser;
            /// <summary>
            /// The eight-argument constructor leaves this false. Only the copy constructor and the
            /// property set it.
            /// </summary>
            private bool mDisableInColumnChooser;

            #endregion
         
            #region Constructors

            /// <summary>
            /// Default constructor.
            /// </summary>
            /// 
            /// <remarks>
            /// </remarks>

            public ColumnLayoutData()
            {
                // Leaves the name at Null, the width at 0 and the column hidden, with empty
                // colours, filterable and sortable true, and not excluded from the column chooser.
                Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Entered");
				
				Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Exited");
            }

            /// <summary>
            /// Constructor for the Column Layout Data.
            /// </summary>
            /// 
            /// <param name="xiColumnName">eColumnName</param>
            /// <param name="xiColumnWidthRatio">float</param>
            /// <param name="xiVisible">bool</param>
            /// <param name="xiColumnColour">Color</param>
            /// <param name="xiColumnTextColour">Color</param>
            /// <param name="xiFilterableColumn">bool</param>
            /// <param name="xiSortableColumn">bool</param>
            /// <param name="xiExcludeFromColumnChooser"></param>
            /// <remarks>
            /// </remarks>

            public ColumnLayoutData( eColumnName xiColumnName, 
                                    float xiColumnWidthRatio, 
                                    bool xiVisible, 
                                    Color xiColumnColour, 
                                    Color xiColumnTextColour, 
                                    bool xiFilterableColumn, 
                                    bool xiSortableColumn,
                                    bool xiExcludeFromColumnChooser)
            {
                Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Entered");

                mColumnName = xiColumnName;
                mColumnWidthRatio = xiColumnWidthRatio;
                mVisible = xiVisible;
                mColumnColour = xiColumnColour;
                mColumnTextColour = xiColumnTextColour;
                mFilterableColumn = xiFilterableColumn;
                mSortableColumn = xiSortableColumn;
                mExcludeFromColumnChooser = xiExcludeFromColumnChooser;

                Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Exited");
            }

            /// <summary>
            /// Copy Constructor for Column Layout Data.
            /// </summary>
            /// 
            /// <param name="xiColumnLayoutData">ColumnLayoutData</param>
            /// 
            /// <remarks>
            /// </remarks>

            public ColumnLayoutData(ColumnLayoutData xiColumnLayoutData)
            {
                Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Entered");

                // Copies every field, DisableInColumnChooser included, so the copy is independent
                // of the source. A null argument throws.
                mColumnName = xiColumnLayoutData.ColumnName;
                mColumnWidthRatio = xiColumnLayoutData.ColumnWidthRatio;
                mVisible = xiColumnLayoutData.Visible;
                mColumnColour = xiColumnLayoutData.ColumnColour;
                mColumnTextColour = xiColumnLayoutData.ColumnTextColour;
                mFilterableColumn = xiColumnLayoutData.FilterableColumn;
                mSortableColumn = xiColumnLayoutData.SortableColumn;
                mExcludeFromColumnChooser = xiColumnLayoutData.ExcludeFromColumnChooser;
                mDisableInColumnChooser = xiColumnLayoutData.DisableInColumnChooser;
                
                Trace.Write(eTraceLevel.LOW, "GridControlState.ColumnLayoutData.ColumnLayoutData: Exited");
            }

            #endregion
            
            #region Accessors

            /// <summary>
            /// Gets or Sets the eColumnName
            /// </summary>
            /// <value>
            /// The Column Name value
            /// </value>
            /// <remarks>
            /// </remarks>

            public eColumnName ColumnName
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ColumnName - get: Entered");
                    return mColumnName;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ColumnName - set: Entered");
                    mColumnName = value;
                }
            }

            /// <summary>
            /// Gets or Sets the ColumnWidthRatio
            /// </summary>
            /// <value>
            /// The value to set the ColumnWidthRatio to
            /// </value>
            /// <remarks>
            /// </remarks>

            public float ColumnWidthRatio
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ColumnWidthRatio - get: Entered");
                    return mColumnWidthRatio;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ColumnWidthRatio - set: Entered");
                    mColumnWidthRatio = value;
                }
            }

            /// <summary>
            /// Gets or Sets the Visible
            /// </summary>
            /// <value>
            /// The value to set Visible to
            /// </value>
            /// <remarks>
            /// </remarks>

            public bool Visible
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.Visible - get: Entered");
                    return mVisible;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.Visible - set: Entered");
                    mVisible = value;
                }
            }

            /// <summary>
            /// Gets or Sets the ColumnColour
            /// </summary>
            /// <value>
            /// The value to set ColumnColour to
            /// </value>
            /// <remarks>
            /// </remarks>

            public Color ColumnColour
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ColumnColour - get: Entered");
                    return mColumnColour;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ColumnColour - set: Entered");
                    mColumnColour = value;
                }
            }

            /// <summary>
            /// Gets or Sets the ColumnTextColour
            /// </summary>
            /// <value>
            /// The value to set ColumnTextColour to
            /// </value>
            /// <remarks>
            /// </remarks>

            public Color ColumnTextColour
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ColumnTextColour - get: Entered");
                    return mColumnTextColour;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ColumnTextColour - set: Entered");
                    mColumnTextColour = value;
                }
            }

            /// <summary>
            /// Gets or Sets the SortableColumn
            /// </summary>
            /// <value>
            /// The value to set SortableColumn to
            /// </value>
            /// <remarks>
            /// </remarks>

            public bool SortableColumn
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.SortableColumn - get: Entered");
                    return mSortableColumn;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.SortableColumn - set: Entered");
                    mSortableColumn = value;
                }
            }

            /// <summary>
            /// Gets or Sets the FilterableColumn
            /// </summary>
            /// <value>
            /// The value to set FilterableColumn to
            /// </value>
            /// <remarks>
            /// </remarks>

            public bool FilterableColumn
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.FilterableColumn - get: Entered");
                    return mFilterableColumn;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.FilterableColumn - set: Entered");
                    mFilterableColumn = value;
                }
            }

            /// <summary>
            /// Gets or Sets the ExcludeFromColumnChooser
            /// </summary>
            /// <value>
            /// The value to set ExcludeFromColumnChooser to
            /// </value>
            /// <remarks>
            /// </remarks>

            public bool ExcludeFromColumnChooser
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ExcludeFromColumnChooser - get: Entered");
                    return mExcludeFromColumnChooser;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ExcludeFromColumnChooser - set: Entered");
                    mExcludeFromColumnChooser = value;
                }
            }


            public bool DisableInColumnChooser
            {
                get
                {
                    return mDisableInColumnChooser;
                }
                set
                {
                    mDisableInColumnChooser = value;
                }
            }

            public static bool ColumnsCompatible(ColumnLayoutData[] xiFirstColumns, ColumnLayoutData[] xiSecondColumns)
            {
                // Only which columns exist and their sortable, filterable and chooser-exclusion
                // flags are compared. Order, width, visibility, colours and DisableInColumnChooser
                // are ignored.
                if (xiFirstColumns == null && xiSecondColumns == null)
                {
                    return true;
                }

                if (xiFirstColumns == null || xiSecondColumns == null)
                {
                    return false;
                }

                if (xiFirstColumns.Length != xiSecondColumns.Length)
                {
                    return false;
                }

                // Each column in the first array must find a same-named column in the second, and
                // a same-named column with different flags returns false at once. Only this
                // direction is checked, so with duplicates [A, A] against [A, B] returns true.
                foreach (ColumnLayoutData layoutData1 in xiFirstColumns)
                {
                    bool found = false;

                    foreach (ColumnLayoutData layoutData2 in xiSecondColumns)
                    {
                        if (layoutData1.ColumnName == layoutData2.ColumnName)
                        {
                            if (layoutData1.SortableColumn == layoutData2.SortableColumn && layoutData1.FilterableColumn == layoutData2.FilterableColumn && layoutData1.ExcludeFromColumnChooser == layoutData2.ExcludeFromColumnChooser)
                            {
                                found = true;
                                break;
                            }
                            else
                            {
                                return false;
                            }
                        }

                    }
                    if (!found)
                    {
                        return false;
                    }
                }
                return true;
            }
            #endregion
            
        }

        /// <summary>
        /// Data structure to hold Sorting References
        /// </summary>

        [SuppressMessage(XmlMessage.FXCOP_CATEGORY_NAMING, XmlMessage.SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE)]
        [Serializable()]
        public struct ColumnSort
        {		
            /// <summary>
            /// A default(ColumnSort) runs no constructor, so it has Name Null, SortOrder Ascending
            /// and SortAscending false.
            /// </summary>
            public eColumnName Name;
            public eSortOrder SortOrder;
            public bool SortAscending;

            public ColumnSort(eColumnName xiName, eSortOrder xiSortOrder)
            {
                // Timeline is refused for any column other than ActivityGroup and
                // ActivityGroupTitle or the names equal to them, and InvalidParameterException is
                // thrown at warning severity.
                if (xiSortOrder == eSortOrder.Timeline && (xiName != eColumnName.ActivityGroup && xiName != eColumnName.ActivityGroupTitle))
                { 
                    throw new InvalidParameterException(eExceptionSeverity.WARNING, "Can only sort by timeline with ActivityGroup and Title columns");
                }
                Name = xiName;
                SortOrder = xiSortOrder;
                // SortAscending is true only for Ascending. Descending, None, Timeline and the
                // other orders all give false.
                SortAscending = (xiSortOrder == eSortOrder.Ascending);            
            }

            public ColumnSort(eColumnName xiName, bool xiAscending)
            {
                Name = xiName;
                // This constructor can only produce Ascending or Descending, with SortAscending
                // matching the flag passed in.
                if (xiAscending)
                {
                    SortOrder = eSortOrder.Ascending;
                }
                else
                {
                    SortOrder = eSortOrder.Descending;
                }
                SortAscending = xiAscending;
            }
        }

        /// <summary>
        /// Data structure to hold Column Filter information
        /// </summary>

        [SuppressMessage(XmlMessage.FXCOP_CATEGORY_NAMING, XmlMessage.SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE)]
        [Serializable()]
        public class GridBaseFilter
        {

            #region Attributes

            /// <summary>
            /// Holds one column's filter: a logical operator, the column name and its conditions.
            /// All three are stored as given, and FilterConditions stays null until set.
            /// </summary>
            protected FilterLogicalOperator mLogicalOperator;
            protected eColumnName mColumnName;
            protected GridBaseFilterCondition[] mFilterConditions;

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor.
            /// </summary>
            /// 
            /// <remarks>
            /// </remarks>

            public GridBaseFilter()
            {
            }

            #endregion
           
            #region Accessors (Attributes)

            /// <summary>
            /// Gets or Sets the FilterLogicalOperator
            /// </summary>
            /// <value>
            /// The value to set LogicalOperator to
            /// </value>
            /// <remarks>
            /// </remarks>

            public FilterLogicalOperator LogicalOperator
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.GridBaseFilter.LogicalOperator - get: Entered");
                    return mLogicalOperator;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.GridBaseFilter.LogicalOperator - set: Entered");
                    mLogicalOperator = value;
                }
            }

            /// <summary>
            /// Gets or Sets the eColumnName
            /// </summary>
            /// <value>
            /// The value to set ColumnName to
            /// </value>
            /// <remarks>
            /// </remarks>

            public eColumnName ColumnName
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.ColumnLayoutData.ColumnName - get: Entered");
                    return mColumnName;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.ColumnLayoutData.ColumnName - set: Entered");
                    mColumnName = value;
                }
            }

            /// <summary>
            /// Gets or Sets the GridBaseFilterConditions[]
            /// </summary>
            /// <value>
            /// The value to set FilterConditions to
            /// </value>
            /// <remarks>
            /// </remarks>

            public GridBaseFilterCondition[] FilterConditions
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.GridBaseFilter.FilterConditions - get: Entered");
                    return mFilterConditions;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.GridBaseFilter.FilterConditions - set: Entered");
                    mFilterConditions = value;
                }
            }

            #endregion
        }

        /// <summary>
        /// Data structure to hold filter condition data
        /// </summary>

        [SuppressMessage(XmlMessage.FXCOP_CATEGORY_NAMING, XmlMessage.SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE)]
        [Serializable()]
        public class GridBaseFilterCondition
        {

            #region Attributes
            protected FilterComparisionOperator mComparisonOperator;
            /// <summary>
            /// A value type stored here is boxed, and no type check is made against
            /// ComparisonOperator.
            /// </summary>
            protected object mComparisonValue;   
            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for the GridBaseFilterCondition structure.
            /// </summary>
            /// 
            /// <remarks>
            /// </remarks>

            public GridBaseFilterCondition()
            {
            }

            #endregion
                     
            #region Accessors (Attributes)

            /// <summary>
            /// Gets or Sets the FilterComparisionOperator
            /// </summary>
            /// <value>
            /// The value to set ComparisonOperator to
            /// </value>
            /// <remarks>
            /// </remarks>

            public FilterComparisionOperator ComparisonOperator
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.GridBaseFilterCondition.ComparisonOperator - get: Entered");
                    return mComparisonOperator;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.GridBaseFilterCondition.ComparisonOperator - set: Entered");
                    mComparisonOperator = value;
                }
            }

            /// <summary>
            /// Gets or Sets the Filter ComparisonValue
            /// </summary>
            /// <value>
            /// The value to set ComparisonValue to
            /// </value>
            /// <remarks>
            /// This has the be an object so that it can be dynamic.
            /// </remarks>

            public object ComparisonValue
            {
                get
                {
                    Trace.Write(eTraceLevel.LOWEST, "GridControlState.GridBaseFilterCondition.ComparisonValue - get: Entered");
                    return mComparisonValue;
                }
                set
                {
                    Trace.Write(eTraceLevel.MEDIUM, "GridControlState.GridBaseFilterCondition.ComparisonOperator - set: Entered");
                    mComparisonValue = value;
                }
            }



            #endregion
        }

        #endregion
    }

}
