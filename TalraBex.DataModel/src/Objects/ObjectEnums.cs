using System;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Kinds of activity group
	/// </summary>
	public enum eActivityGroupType
	{
		Normal = 0,
		ProjectProcess,
		RiskMitigation,
		IssueManagement,
		PlaceHolder,

		// Kinds the callers name that none of the above means.
		Generic, Undefined, TOP_LEVEL, KEY_TIMELINE, Objective, Plan, Work, PerformancePlan, MemberActivity,
		Informational, BaselineActivityGroup, FromStream, WithClick, AdvertisingUnit,

		// Names the callers use for these kinds.
		ProjectProcessActivityGroup = ProjectProcess, PPActivityGroup = ProjectProcess,
		ProjectProcessStatus = ProjectProcess, PLAIN = Normal
	}

	/// <summary>
	/// Fill levels of a brilanix
	/// </summary>
	public enum eBrilanixStatus
	{
		Empty = 0,
		Quarter,
		Half,
		ThreeQuarters,
		Full
	}

	/// <summary>
	/// Kinds of bullet
	/// </summary>
	public enum eBulletType
	{
		Generic = 0,
		ProjectObjective,
		KeyIssue,
		Deliverable,
		SuccessMetric,
		ScopeIn,
		ScopeOut,
		FreeText,
		Scratchpad,
		Budget,
		Description,
		Scope,
		Summary,
		StatusReportSummary,
		StatusReportIssue,
		Null,

		// Kinds the callers name that none of the above means.
		Header, IssueDescription, Risks, KeyDeliverables, ExitCriteria, PreRequisites, Safety, CurrentWeek, NextWeek,
		BULLET_MILESTONES, BULLET_MEETINGS, BULLET_OPEN_ACTIONS, YellowBullet, BlueBullet, BlueShortBullets, BlueLongBullets,
		NextYellowThenBlue, NormalPage, Bullet, Value, Large, Highlight,

		// Names the callers use for these kinds.
		Normal = Generic, NORMAL = Generic, NormalBullet = Generic,
		BUDGET = Budget, BudgetText = Budget, kBudget = Budget,
		DELIVERABLES = Deliverable, Deliverables = Deliverable, DeliverableText = Deliverable, kDeliverable = Deliverable, DELIVERABLE = Deliverable,
		OBJECTIVES = ProjectObjective, Objectives = ProjectObjective, ProjectObjectiveText = ProjectObjective, kProjectObjective = ProjectObjective,
		OBJECTIVE = ProjectObjective, Objective = ProjectObjective,
		ISSUES = KeyIssue, KeyIssues = KeyIssue, KEY_ISSUES = KeyIssue, KEYISSUES = KeyIssue, ProjectIssueText = KeyIssue, kKeyIssue = KeyIssue, KEY_ISSUE = KeyIssue,
		SUCCESS_CRITERIA = SuccessMetric, SuccessMetrics = SuccessMetric, SUCCESS_METRICS = SuccessMetric, SUCCESSMETRICS = SuccessMetric,
		SuccessMetricText = SuccessMetric, kSuccessMetric = SuccessMetric, SUCCESS_METRIC = SuccessMetric,
		FREE_TYPE = FreeText, FREETEXT = FreeText, FreeTextPageBullet = FreeText, Comment = FreeText, COMMENTS = FreeText,
		SCOPE_IN = ScopeIn, ScopeInText = ScopeIn, kScopeIn = ScopeIn,
		SCOPE_OUT = ScopeOut, ScopeOutText = ScopeOut, kScopeOut = ScopeOut, ScopeOutBullet = ScopeOut, ScopeOutOfBullet = ScopeOut,
		None = Null, NotSet = Null, kNotSet = Null, Undefined = Null,
		SOR = Deliverable, WorkDeliverable = Deliverable, Subheading = ProjectObjective, Text = SuccessMetric, Warning = KeyIssue,
		kFollowOns = FreeText, General = Generic, kProjectIssues = StatusReportIssue, kProjectSummary = StatusReportSummary,
		kViewHeader = Header, eIssue = IssueDescription
	}

	/// <summary>
	/// Status colours
	/// </summary>
	public enum eColour
	{
		Null = 0,
		Red,
		Orange,
		Green
	}

	/// <summary>
	/// Kinds of contact
	/// </summary>
	public enum eContactType
	{
		Null = 0,
		Normal,
		PlaceHolder,
		// A contact standing for a group of people.
		Group,

		// Names the callers use for these kinds.
		Self = PlaceHolder
	}

	/// <summary>
	/// Kinds of event
	/// </summary>
	public enum eEventType
	{
		Null = 0,
		Action,
		Meeting,
		Milestone,

		// Kinds the callers name that none of the above means.
		Generic, Appointment, Deadline, Review, Group, Expected, ToBeDone, ISSUE, DELIVERABLE, ProcessEvent, ProductionEvent,
		PointEvent, BoundaryEvent, AnyTime, LimeLight, SeeAgain, kBlocked, kAtRisk, kInProgress,

		// Names the callers use for these kinds.
		ACTION = Action, MEETING = Meeting, MILESTONE = Milestone,
		TASK = Action, Indicator = Action, Decision = Milestone, Universal = Milestone, NOT_SET = Null
	}

	/// <summary>
	/// Performance ratings
	/// </summary>
	public enum ePerformance
	{
		Null = 0,
		None,
		Good,
		Average,
		Bad,

		// Names the callers use for these ratings.
		eNone = None, eGood = Good, OK = Good, Neutral = Average, eNeutral = Average, NotSet = Average,
		eBad = Bad, Warning = Bad, BLANK = Null
	}

	/// <summary>
	/// Priority levels
	/// </summary>
	public enum ePriority
	{
		Null = 0,
		PriorityOne,
		PriorityTwo,
		PriorityThree,
		PriorityFour,
		PriorityFive,

		// Names the callers use for these levels.
		Priority1 = PriorityOne, Priority2 = PriorityTwo, Priority3 = PriorityThree, Priority4 = PriorityFour, Priority5 = PriorityFive,
		Lowest = PriorityOne, Low = PriorityTwo, Normal = PriorityThree, High = PriorityFour, Highest = PriorityFive
	}

	/// <summary>
	/// Save states of a status report
	/// </summary>
	public enum eStatusReportSaveState
	{
		NotSaved = 0,
		Draft,
		Final,
		Null,
		// A report saved and still open to change.
		Saved,

		// Names the callers use for these states.
		None = NotSaved, edit = Draft, Finalized = Final, NoReport = Null, SAVED = Saved, ReportSaved = Saved
	}

	/// <summary>
	/// Kinds of sub activity group
	/// </summary>
	public enum eSubActivityGroupType
	{
		Null = 0,
		Normal,
		PlaceHolder,
		// A sub activity group standing for no particular work.
		Generic,

		// Names the callers use for these kinds.
		ActivityTemplate = PlaceHolder
	}

	/// <summary>
	/// Kinds of timeline row
	/// </summary>
	public enum eTimelineRowType
	{
		Null = 0,
		MainTimeline,
		GanttTimeline,
		ReviewTimeline,
		ProjectProcess,
		// A row kept out of sight: its sort order changes raise no event (TimelineRow.SortOrder).
		Hidden,

		// Rows the callers name that none of the above means.
		GateRow, STANDARD_COSTING, eTimelineGroupedRowStickyNote, Collapsed, Expanded, Important, UserDefined,

		// Names the callers use for these rows.
		Timeline = MainTimeline, Gantt = GanttTimeline,
		Review = ReviewTimeline, TimelineReview = ReviewTimeline, ReviewRow = ReviewTimeline, kReviewRow = ReviewTimeline,
		Project = ProjectProcess, ProjectProcessRow = ProjectProcess, Deadline = ProjectProcess,
		StatusRow = MainTimeline, kContentRow = MainTimeline, ActivityGroup = MainTimeline, STANDARD = MainTimeline,
		eTimelineGroupedRowActivityGroup = MainTimeline, GatekeeperRow = ProjectProcess
	}
}
