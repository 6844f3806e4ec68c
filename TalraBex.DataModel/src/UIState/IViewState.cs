/*
 * Per-view UI state and the enums that it and its callers use. A view state names its view by
 * eViewType and holds ControlState entries looked up by eControlType. Entries are added or
 * replaced through two separate methods and listed through a non-generic collection. Each enum
 * here ends with alias members; an alias is the same constant as the member it names, so
 * comparisons, casts and switch cases treat the two alike. eTimelineViewMode is built from bits:
 * the low three hold a type number, and higher single bits mark layout and mode.
 */
using System.Collections;

namespace TalraBex.DataModel.UIState
{
    public interface IViewState
    {
        eViewType ViewType { get; } 
        string ViewName { get; }

        /// <summary>
        /// Lookup is by control type, and aliases share values, so
        /// GetControlState(eControlType.Grid) and GetControlState(eControlType.ActionList) ask for
        /// the same entry.
        /// </summary>
        ControlState GetControlState(eControlType xiControlType);       

        /// <summary>
        /// Adding and setting a control state are separate calls; Controls returns the entries as a
        /// non-generic ICollection, so each item comes back as object.
        /// </summary>
        void AddControlState(ControlState xiControl);

        void SetControlState(ControlState xiControl);
        ICollection Controls();
    }

    /// <summary>
    /// Values follow declaration order from Timeline at 0, so ProjectStatusReport is 16, Null is 17
    /// and default(eViewType) is Timeline, not Null. Inserting a member before Null shifts the
    /// number of Null and of every later non-alias member.
    /// </summary>
    public enum eViewType
    {
        Timeline,
        ActionList,
        ActionListOverTime,
        ActivityGroup,
        ActivityGroupDetail,
        ActivityGroupSummary,
        ProjectDirection,

        ContactList,
        TeamAvailability,
        WorkloadAnalysis,
        ProjectOrganisation,
        Responsibilities,
        RiskAnalysis,
        IssueLog,
        TitlePage,
        NetworkDiagram,

        ProjectStatusReport,

        Null,

        // Views and view-like states the callers name that none of the above means.
        kGantt, kKeyEvents, kActionListWithTimelineView, kFundingContingencyView, kExecutiveSummaryView, kText, kActionPlan,
        Auto, Print, Screen, Page, Template, Body, MainMenu, OperationalStructure, DiscourseStructure, MilestoneManager,
        ACTIVITYGROUPTIMELINE, ACTIVITYGROUPTRANSLATIONLEVEL, Cut, Date, ExportAG, FileImport, GRAPH,
        ProjectTeamGridView, Schedule, eCustomers, ModifyByActivity, ModifyByEvent, ModifyByResource, ModifyByTeam,

        // Names the callers use for these views.
        CombinedTimelineView = Timeline, TIMELINE = Timeline, TIMELINE_VIEW = Timeline, eTimeline = Timeline, eViewType_Timeline = Timeline, Status = Timeline,
        /// <summary>
        /// Aliases are the same constant as their target, so a switch cannot list ActionListView
        /// and ActionList as two cases. .NET does not define which name ToString returns for a
        /// value with several names, so compare values, not names.
        /// </summary>
        ActionListGridsView = ActionList, ActionListView = ActionList, kActionListView = ActionList, ACTIONLISTS = ActionList, cActionList = ActionList,
        ActionListOverTimeView = ActionListOverTime, ACTION_LIST_OVER_TIME = ActionListOverTime, kActionListOverTime = ActionListOverTime,
        /// <summary>
        /// ActivityGroupView maps to ActivityGroupDetail, not to ActivityGroup, so it never equals
        /// eViewType.ActivityGroup.
        /// </summary>
        ActivityGroupView = ActivityGroupDetail,
        ActivityGroupDetailView = ActivityGroupDetail, ACTIVITYGROUPDETAIL = ActivityGroupDetail, ACTIVITY_GROUP_DETAIL = ActivityGroupDetail,
        ACTIVITYGROUP_DETAIL = ActivityGroupDetail, GroupDetail = ActivityGroupDetail, kActivityGroupDetailView = ActivityGroupDetail,
        eActivityGroupDetailPage = ActivityGroupDetail, SubActivityDetail = ActivityGroupDetail, ActionListByAssignee = ActivityGroupDetail,
        ActivityGroupSummaryView = ActivityGroupSummary, kActivityGroupSummaryView = ActivityGroupSummary, ActionListByActivityGroup = ActivityGroupSummary,
        ProjectDirectionView = ProjectDirection, kProjectDirection = ProjectDirection, eProjectDirection = ProjectDirection,
        ContactListView = ContactList, Contacts = ContactList, kContactListView = ContactList,
        WorkloadAnalysisView = WorkloadAnalysis, ProjectOrganisationView = ProjectOrganisation, ResponsibilitiesMatrixView = Responsibilities,
        RiskAnalysisView = RiskAnalysis, TitlePageView = TitlePage, NetworkDiagramView = NetworkDiagram,
        IssueLogView = IssueLog, Issues = IssueLog, IssuesView = IssueLog, eIssueLog = IssueLog, kIssueLog = IssueLog,
        StatusReportView = ProjectStatusReport, PROJECT_STATUS_REPORT = ProjectStatusReport, PROJECTSTATUSREPORT = ProjectStatusReport,
        ProjectStatus = ProjectStatusReport, StatusReport = ProjectStatusReport, kStatusReport = ProjectStatusReport,
        /// <summary>
        /// None and NotSet equal Null, which is 17, so neither is the zero default.
        /// </summary>
        None = Null, NotSet = Null,

        /// <summary>
        /// GanttChartView and MilestoneView are both kGantt, which is 18.
        /// </summary>
        FULL = Timeline, eProject = Timeline, VI_LIST = ActionList, CreationView = ActionList, GanttChartView = kGantt, MilestoneView = kGantt,
        EventDescription = ActivityGroupDetail, ProgressOverview = ActivityGroupDetail
    }

    /// <summary>
    /// Numbered from PageHeader at 0 to ProjectDirection at 16, with Null at 17, so an unset
    /// eControlType reads as PageHeader.
    /// </summary>
    public enum eControlType
    {
        PageHeader,
        TimelineViewTimeline,
        Table,
        ActionListOverTime,
        ActionList,
        ActivityGroupDetail,
        ActivityGroupDetailGrid,
        ActivityGroupDetailHeader,
        ActivityGroupSummary,
        ContactList,
        NetworkDiagram,
        IssueLog,
        ResponsibilityMatrix,
        ProjectStatusReport,
        ProjectStatusReportAG,
        ProjectStatusReportMilestone,
        ProjectDirection,

        Null,

        // Controls the callers name that none of the above means.
        ActionListInformationGrid, ActionListOverTimeAGGantt, ActivityGroupDetailMilestoneTimeline, ActivityGroupDetailSubEventTimeline,
        DELIVERABLE_TIMELINE, LITTLE, kColumnStartDate, kColumnEndDate, BulletGridOutputs, BulletViewer, GridOutputActivites,
        ProjectHeaderGrid, ProjectOrganisationGrid, ResourceAvailabilityGrid, StadardHeadersGrid, TimelineGrid, WorkloadAnalysisGrid,

        // Names the callers use for these controls.
        Timeline = TimelineViewTimeline, TIMELINE = TimelineViewTimeline, eTimeline = TimelineViewTimeline,
        eTimelineControl = TimelineViewTimeline, TIMELINECONTROL = TimelineViewTimeline,
        /// <summary>
        /// Header, HEADER, kPageHeader and the other names on these lines are all the one
        /// PageHeader constant.
        /// </summary>
        PAGE_HEADER = PageHeader, PageHeaderControl = PageHeader, kPageHeader = PageHeader, Header = PageHeader, HEADER = PageHeader,
        eHeader = PageHeader, cHeader = PageHeader, ePageHeader = PageHeader,
        ActionListOverTimeGrid = ActionListOverTime, ALOTBody = ActionListOverTime,
        Grid = ActionList, cActionListGrid = ActionList, ActionListActionGrid = ActionList,
        ACTIVITYGROUPDETAILGRID = ActivityGroupDetailGrid, eActivityGroupDetailGrid = ActivityGroupDetailGrid,
        /// <summary>
        /// Detail names split three ways: timeline and plain names go to ActivityGroupDetail, grid
        /// names to ActivityGroupDetailGrid and header names to ActivityGroupDetailHeader.
        /// </summary>
        eActivityGroupDetailTimeline = ActivityGroupDetail, eActivityGroupDetail = ActivityGroupDetail, activityGroupDetail = ActivityGroupDetail,
        ActivityGroupDetailControl = ActivityGroupDetail,
        eActivityGroupDetailHeader = ActivityGroupDetailHeader, ActivityGroupHeader = ActivityGroupDetailHeader,
        ActivityGroupSummaryGrid = ActivityGroupSummary,
        /// <summary>
        /// GridControl maps to ContactList, while plain Grid maps to ActionList.
        /// </summary>
        ContactListGrid = ContactList, CONTACTLISTGRID = ContactList, GridControl = ContactList,
        IssueLogGrid = IssueLog, eIssuesGrid = IssueLog,
        PROJECT_STATUS_REPORT_LAYOUT = ProjectStatusReport, ProjectStatus = ProjectStatusReport,
        PROJECT_STATUS_AG_GRID = ProjectStatusReportAG, ProjectStatusReportMilestoneGrid = ProjectStatusReportMilestone,
        PROJECT_DIRECTION = ProjectDirection, eProjectDirection = ProjectDirection, ProjectDirectionMatrixCS = ProjectDirection,
        None = Null,
        CreationView = ActionList, GridActivityGroups = ActivityGroupSummary, ActivityGroupDetailGanttTimeline = ActivityGroupDetail,
        /// <summary>
        /// This ActivityGroupDetailView is the grid control; eViewType.ActivityGroupDetailView is a
        /// member of a different enum and means the detail view.
        /// </summary>
        ActivityGroupDetailView = ActivityGroupDetailGrid, GANTTANDGRIDSPLIT = ActivityGroupDetailGrid, Grid3 = ActivityGroupDetailGrid
    }

    /// <summary>
    /// AlphabeticalAsc is 0 and so the default; Activity follows UserDefined as 6.
    /// </summary>
    public enum eALoTSortOrder
    {
        AlphabeticalAsc,
        AlphabeticalDesc,
        DateAsc,
        DateDesc,
        Timeline,
        UserDefined,
        // Orders the callers name that none of the above means.
        Activity,

        // Names the callers use for these orders.
        ALPHA = AlphabeticalAsc, NameAsc = AlphabeticalAsc, REVERSE_ALPHA = AlphabeticalDesc, NameDesc = AlphabeticalDesc,
        /// <summary>
        /// StartTime sorts as Timeline, not as DateAsc.
        /// </summary>
        OLDEST = DateAsc, NEWEST = DateDesc, StartTime = Timeline
    }

    /// <summary>
    /// The four periods are 0 to 3 and Now is 4; First to Fourth are short aliases.
    /// </summary>
    public enum eTimelineViewPeriodTimeChange
    {
        FirstTimePeriod,
        SecondTimePeriod,
        ThirdTimePeriod,
        FourthTimePeriod,
        // The period that holds today.
        Now,

        // Names the callers use for these periods.
        First = FirstTimePeriod, Second = SecondTimePeriod, Third = ThirdTimePeriod, Fourth = FourthTimePeriod
    }

    /// <summary>
    /// ActivityGroup is 0 and the default, ResponsibleContact is 1 and NONE is 2; Name and Person
    /// are aliases of the first two columns, not further columns.
    /// </summary>
    public enum eColumn
    {
        ActivityGroup,
        ResponsibleContact,
        // No grouping.
        NONE,

        // Names the callers use for these columns.
        ACTIVITY_GROUP = ActivityGroup, Activity = ActivityGroup, Name = ActivityGroup,
        CONTACT = ResponsibleContact, Contact = ResponsibleContact, Person = ResponsibleContact
    }

    /// <summary>
    /// Values run from Dashed at 0 to Solid at 5, so the default is Dashed, not None, which is 4.
    /// </summary>
    public enum eTimelineGridLineStyle
    {
        Dashed,
        DashDot,
        DashDotDot,
        Dotted,
        None,
        Solid,

        // Names the callers use for these styles.
        DASHED = Dashed, DASH_DOT = DashDot, DASH_DOT_DOT = DashDotDot, DOTTED = Dotted, NONE = None, SOLID = Solid
    }

    /// <summary>
    /// The low three bits, masked by InterlacedOptions (0x07), hold a type number from 0 to 7;
    /// Gantt is 0x08; Interlaced, Standard, Review and Budget are single higher bits that combine
    /// with it. The enum has no Flags attribute, so ToString prints a number for an unnamed mix
    /// such as Review with Meetings, 0x41, which prints 65.
    /// </summary>
    public enum eTimelineViewMode
    {
        Null = 0x00,
        Meetings = 0x01,
        Milestones = 0x02,
        /// <summary>
        /// MeetingsMilestones 0x03 is the union of Meetings 0x01 and Milestones 0x02, but from 0x04
        /// on the low bits count, so SuccessMetrics 0x05 is its own type, not Outputs plus
        /// Meetings.
        /// </summary>
        MeetingsMilestones = 0x03,
        Outputs = 0x04,
        SuccessMetrics = 0x05,
        Deliverables = 0x06,
        KeyIssues = 0x07,
        Gantt = 0x08,
        Interlaced = 0x10,
        Standard = 0x20,
        Review = 0x40,
        Budget = 0x80,

        /// <summary>
        /// Each interlaced name is Interlaced 0x10 plus a type: InterlacedMeetings 0x11 = 0x10 |
        /// 0x01, and masking it with InterlacedOptions gives 0x01, Meetings.
        /// </summary>
        InterlacedMeetings = 0x11,
        InterlacedMilestones = 0x12,
        InterlacedMeetingsMilestones = 0x13,
        InterlacedOutputs = 0x14,
        InterlacedSuccessMetrics = 0x15,
        InterlacedDeliverables = 0x16,
        InterlacedKeyIssues = 0x17,
        /// <summary>
        /// InterlacedBudget 0x90 is Budget 0x80 with Interlaced 0x10; its low three bits are 0, so
        /// masking with InterlacedOptions gives Null.
        /// </summary>
        InterlacedBudget = 0x90,

        /// <summary>
        /// Review 0x40 combines with a layout: ReviewStandard 0x60 = 0x40 | 0x20, and
        /// ReviewInterlacedMeetings 0x51 = 0x40 | 0x10 | 0x01.
        /// </summary>
        ReviewStandard = 0x60,
        ReviewInterlacedMeetings = 0x51,
        ReviewInterlacedMilestones = 0x52,

        /// <summary>
        /// InterlacedOptions is 0x07, the same constant as KeyIssues, so the two compare equal.
        /// </summary>
        InterlacedOptions = 0x07,

        // Modes and flags the callers name that none of the above means.
        BaselineMode = 0x100,
        /// <summary>
        /// BaselineMode and every name down to 0x10000 is one bit above Budget, so none overlaps
        /// the type or layout bits.
        /// </summary>
        Deadline = 0x200,
        Activities = 0x400,
        Workload = 0x800,
        EditingActivityGroupDateView = 0x1000,
        CALENDAR = 0x2000,
        UseSelectedTimeline = 0x4000,
        SHOW_STANDARD_COSTING_CONTROLS = 0x8000,
        eTimelineModeDisplayNotes = 0x10000,

        // Names the callers use for these modes.
        None = Null,
        MEETINGS = Meetings, kMeetings = Meetings, MeetingsOnly = Meetings,
        MILESTONES = Milestones, kMilestones = Milestones, MilestonesOnly = Milestones,
        MeetingsAndMilestones = MeetingsMilestones, kMeetingsAndMilestones = MeetingsMilestones, Both = MeetingsMilestones,
        kSuccessMetrics = SuccessMetrics, kDeliverables = Deliverables, kKeyIssues = KeyIssues, kBudget = Budget,
        GANTT = Gantt, kInterlacedView = Interlaced, StandardTimelineView = Standard,
        ReviewMode = Review, EMBEDDED_REVIEW = Review, eReviewMode = Review, kReview = Review, BaselineWithActual = Review, Ghosted = Review,
        TimelineReviewView = ReviewStandard,
        InterlacedMeetingsView = InterlacedMeetings, InterlacedMilestonesView = InterlacedMilestones,
        InterlacedMeetingsMilestonesView = InterlacedMeetingsMilestones, InterlacedOutputsView = InterlacedOutputs,
        InterlacedSuccessMetricsView = InterlacedSuccessMetrics, InterlacedDeliverablesView = InterlacedDeliverables,
        InterlacedKeyIssuesView = InterlacedKeyIssues, InterlacedBudgetView = InterlacedBudget,
        /// <summary>
        /// None, NONE, Auto and Default are all 0, the same as Null.
        /// </summary>
        NONE = Null, Auto = Null, Default = Null,
        /// <summary>
        /// Project aliases MeetingsMilestones (0x03), while Project_M and Project_m alias Meetings
        /// and Milestones.
        /// </summary>
        Project = MeetingsMilestones, Project_M = Meetings, Project_m = Milestones, ShowMeetings = Meetings, ShowMilestones = Milestones,
        Curriculum = Outputs, kObjectives = Outputs, CurriculumResultsFrameworkMode = SuccessMetrics,
        Resourcing = Deliverables, RiskIssue = KeyIssues, ActivityGroupReviewMode = Review,
        // The type bits; budget has none of them (Programme), only its own flag (Stacked).
        Mask = InterlacedOptions, kTimelineMask = InterlacedOptions, Programme = Null, Stacked = Budget,
        // The view bits: the standard (project) timeline or the interlaced one.
        kViewMask = Interlaced | Standard, MaskCore = Interlaced | Standard, kDefaultView = Standard, ProjectTimeline = Standard,
        /// <summary>
        /// kViewMask is 0x30: a mode ANDed with it gives 0x10 for interlaced modes and 0x20 for
        /// standard ones, so ReviewStandard 0x60 yields 0x20, and Gantt or Budget yield 0.
        /// ReviewDeadlineFlags is 0x40 | 0x200 = 0x240.
        /// </summary>
        ReviewDeadlineFlags = Review | Deadline
    }

    /// <summary>
    /// Null is 0 and Daily to Yearly run 1 to 5; eScaleImpossible is 0 as well.
    /// </summary>
    public enum eTimeScaleRowType
    {
        Null,
        Daily,
        Weekly,
        Monthly,
        Quarterly,
        Yearly,

        // Names the callers use for these rows.
        eDays = Daily, eWeeks = Weekly, eMonths = Monthly, eQuarters = Quarterly, eYears = Yearly, eScaleImpossible = Null
    }

    public enum eExtendPage
    {
        First,
        All,
        None,

        // Names the callers use for these choices.
        FIRST_PAGE = First, ALL_PAGES = All
    }

    /// <summary>
    /// Null is 0 and the extra titles continue from Explorer at 5. eTitleType.Status is unrelated
    /// to eViewType.Status, which aliases Timeline.
    /// </summary>
    public enum eTitleType
    {
        Null,
        Title,
        Status,
        AGStatus,
        Performance,
        // Titles the callers name that none of the above means.
        Explorer,
        TITLE_ACTIVITY_GROUP,
        TITLE_ACTIVITY,

        // Names the callers use for these titles.
        MainTitle = Title, TITLE_PROJECT = Title, eProjectTitleControl = Title, State = Status
    }

    /// <summary>
    /// Hide is 0 and so the default; UNDEFINED and SEPARATE continue at 4 and 5.
    /// </summary>
    public enum eShowProjectProcess
    {
        Hide,
        FirstPageOnly,
        AllPages,
        FirstPageWithoutActivityRows,
        // Choices the callers name that none of the above means.
        UNDEFINED,
        SEPARATE,

        // Names the callers use for these choices: Tasks shows the row on every page, ShowAlways
        // on the first page, Project on the first page with the activity rows on the next.
        NEVER = Hide, None = Hide, FIRST_PAGE = FirstPageOnly, ShowAlways = FirstPageOnly,
        ALL_PAGES = AllPages, ShowOnAllPages = AllPages, Tasks = AllPages, Project = FirstPageWithoutActivityRows
    }

    /// <summary>
    /// Null is 0 and FourWeek, OneWeek and SevenDayWeek are 1 to 3; the extra scales follow, from
    /// Days at 4 to FineView at 14.
    /// </summary>
    public enum eTimeScaleType
    {
        Null,
        FourWeek,
        OneWeek,
        SevenDayWeek,
        // Scales the callers name that none of the above means.
        Days,
        WEEK,
        TWO_WEEKS,
        THIRTYDAY,
        Month,
        Year,
        Auto,
        Default,
        eTimeScaleRolling,
        CoarseView,
        FineView,

        // Names the callers use for these scales: a week of working days, a week of seven days,
        // four weeks (Weeks: one column a week; Day: four columns a page).
        Weekdays = OneWeek, WeekdaysOnly = OneWeek, FiveDayWeek = OneWeek, FiveDay = OneWeek,
        /// <summary>
        /// Week means SevenDayWeek, while WEEK is a separate member, 5, that SINGLE_WEEK and
        /// EVERY_WEEK alias; C# names are case-sensitive, so Week and WEEK are different values.
        /// </summary>
        SevenDays = SevenDayWeek, SevenDay = SevenDayWeek, FULL_WEEK = SevenDayWeek, Week = SevenDayWeek,
        FourWeeks = FourWeek, FOUR_WEEKS = FourWeek, QUAD_WEEK = FourWeek, FourWeekMonth = FourWeek, Weeks = FourWeek,
        Day = FourWeek, DAY = FourWeek, DayView = FourWeek,
        NoScale = Null, SINGLE_WEEK = WEEK, EVERY_WEEK = WEEK, EVERY_MONTH = Month, EVERY_YEAR = Year
    }
}
