namespace TalraBex.Common
{
	/// <summary>
	/// Represents the status of a task/meeting.
	/// </summary>
	public enum eStatus
	{
		/// <summary>
		/// Placeholder to see if the value has been set.
		/// </summary>
		Null,
		/// <summary>
		/// Represents the concept of not having begun work on a task/goal/meeting.
		/// </summary>
		NotStarted,
		/// <summary>
		/// Represents the concept of being in the process of work on a task/goal/meeting.
		/// </summary>
		InProgress,
		/// <summary>
		/// Represents the concept of completing a task/goal/meeting.
		/// </summary>
		Completed,
		/// <summary>
		/// Represents the concept of postponing a task/goal/meeting until a later date.
		/// </summary>
		Deferred,
		/// <summary>
		/// Represents the concept of delaying part or all of a task/goal/meeting while waiting for someone/something else.
		/// </summary>
		WaitingOnSomeoneElse,
		/// <summary>
		/// Represents the concept of an item having no decided actions from the items owner.
		/// </summary>
		Unscheduled,
        /// <summary>
		/// Represents the concept of an item of been schedules in the diary
		/// </summary>
		Scheduled,
		/// <summary>
		/// Represents the concept of completing a task/goal but without having to go through formal procedures such as getting signatures.
		/// </summary>
		CompletedAndMinuted,

        /// <summary>
        /// Represents the concept of a metric having no result for a given period. This could 
        /// mean that its prudent not to score a metric until the metric's supporting infrastructure is
        /// in place, or that the metric simply cannot yet be used until it meets certain criteria.
        /// </summary>
        NotYetAchieved,

        /// <summary>
        /// Represents the concept of a metric having a result for a given period.
        /// </summary>
        Achieved,

		/// <summary>
		/// Issue impacts, the state of a meeting that has taken place, and the status report's
		/// traffic-light colours.
		/// </summary>
		Minor,
		Major,
		Occured,
		Green,
		Red,
		Amber,

		// Statuses the callers name that none of the above means.
		Open, Closed, Cancelled, Blocked, AtRisk, Pending, Confirmed, Held, Final, Abandoned, Failed, Invalid, Error,
		Delivered, DeliveredCompleted, ReceivedCompleted, PartiallyComplete, MilestoneNew, ProcessEventNew, ProductionEventNew,
		eInfoOnly,

		// Names the callers use for these statuses.
		NOT_STARTED = NotStarted, eNotStarted = NotStarted, NotYetStarted = NotStarted,
		In_Progress = InProgress, IN_PROGRESS = InProgress, eInProgress = InProgress,
		Complete = Completed, COMPLETE = Completed, COMPLETED = Completed, eCompleted = Completed,
		DEFERRED = Deferred, eDeferred = Deferred,
		Waiting = WaitingOnSomeoneElse, WAITING = WaitingOnSomeoneElse,
		COMPLETED_AND_MINUTED = CompletedAndMinuted,
		ACHIEVED = Achieved,
		NA = Null, ACTIVE = InProgress, WAITING_DECISION = WaitingOnSomeoneElse,
		CLOSED = Closed, CANCELLED = Cancelled, At_Risk = AtRisk, DELIVERED = Delivered, PARTIALLY_COMPLETE = PartiallyComplete
    }
}
