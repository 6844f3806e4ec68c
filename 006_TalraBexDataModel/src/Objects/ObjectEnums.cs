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

		// Names the callers use for these kinds.
		ProjectProcessActivityGroup = ProjectProcess, PPActivityGroup = ProjectProcess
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
		None = Null, NotSet = Null, kNotSet = Null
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
		PlaceHolder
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

		// Names the callers use for these kinds.
		ACTION = Action, MEETING = Meeting, MILESTONE = Milestone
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
		Bad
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
		PriorityFive
	}

	/// <summary>
	/// Save states of a status report
	/// </summary>
	public enum eStatusReportSaveState
	{
		NotSaved = 0,
		Draft,
		Final,
		Null
	}

	/// <summary>
	/// Kinds of sub activity group
	/// </summary>
	public enum eSubActivityGroupType
	{
		Null = 0,
		Normal,
		PlaceHolder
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

		// Names the callers use for these rows.
		Timeline = MainTimeline, Gantt = GanttTimeline,
		Review = ReviewTimeline, TimelineReview = ReviewTimeline, ReviewRow = ReviewTimeline, kReviewRow = ReviewTimeline,
		Project = ProjectProcess, ProjectProcessRow = ProjectProcess
	}
}
