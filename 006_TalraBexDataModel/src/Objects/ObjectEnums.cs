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
		PlaceHolder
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
		Null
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
		Milestone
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
		ProjectProcess
	}
}
