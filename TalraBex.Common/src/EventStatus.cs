/*
 * Wraps an eStatus value in a serializable struct, handed out as one of a fixed set of static
 * instances, either by named property or by mapping an eStatus through GetEventStatus. Instances
 * order by the numeric values of the wrapped eStatus, so sorting them ranks statuses by that
 * enum's values. ToString and StringFromStatus turn a status into display text by looking up the
 * member's name in the shared language string cache.
 */
using System;

namespace TalraBex.Common
{
	/// <summary>
	/// Value type representing an event's status.
	/// 
	/// Provides the ability to compare two instances to determine which one is a 
	/// higher status.
	/// </summary>
	[Serializable]
	public struct EventStatus : IComparable
	{
		/// <summary>
		/// The only instance field, so it alone is serialized and compared; two instances wrapping
		/// the same eStatus are interchangeable.
		/// </summary>
		private eStatus mStatus;
		/// <summary>
		/// Private, so outside code obtains instances only through the static properties,
		/// GetEventStatus, or default(EventStatus).
		/// </summary>
		private EventStatus(eStatus xiStatus)
		{
			mStatus = xiStatus;
		}
		/// <summary>
		/// One shared instance per eStatus member; since EventStatus is a struct, each property
		/// getter returns a copy of these.
		/// </summary>
		private static EventStatus mNull		= new EventStatus(eStatus.Null); 
		private static EventStatus mNotStarted	= new EventStatus(eStatus.NotStarted); 
		private static EventStatus mInProgress	=  new EventStatus(eStatus.InProgress); 
		private static EventStatus mCompleted	=  new EventStatus(eStatus.Completed); 
		private static EventStatus mDeferred	=  new EventStatus(eStatus.Deferred); 
		private static EventStatus mWaitingOnSomeoneElse	= new EventStatus(eStatus.WaitingOnSomeoneElse); 
		private static EventStatus mUnscheduled	= new EventStatus(eStatus.Unscheduled); 
		private static EventStatus mScheduled		= new EventStatus(eStatus.Scheduled); 
		private static EventStatus mCompletedAndMinuted	= new EventStatus(eStatus.CompletedAndMinuted); 
		private static EventStatus mNotYetAchieved	= new EventStatus(eStatus.NotYetAchieved); 
		private static EventStatus mAchieved			= new EventStatus(eStatus.Achieved); 

		public eStatus Status { get { return mStatus; } }
		public static EventStatus Null
		{
			get { return mNull; }
		}
		public static EventStatus NotStarted
		{
			get { return mNotStarted; }
		}
		public static EventStatus InProgress
		{
			get { return mInProgress; }
		}
		public static EventStatus Completed
		{
			get { return mCompleted; }
		}
		public static EventStatus Deferred
		{
			get { return mDeferred; }
		}
		public static EventStatus WaitingOnSomeoneElse
		{
			get { return mWaitingOnSomeoneElse; }
		}
		public static EventStatus Unscheduled
		{
			get { return mUnscheduled; }
		}
		public static EventStatus Scheduled
		{
			get { return mScheduled; }
		}
		public static EventStatus CompletedAndMinuted
		{
			get { return mCompletedAndMinuted; }
		}
		public static EventStatus NotYetAchieved
		{
			get { return mNotYetAchieved; }
		}
		public static EventStatus Achieved
		{
			get { return mAchieved; }
		}
		/// <summary>
		/// Compares the wrapped eStatus values numerically and returns 1, -1 or 0. Any argument
		/// that is not a boxed EventStatus, null included, throws a plain Exception instead of
		/// returning a value.
		/// </summary>
		public int CompareTo(object x)
		{
			if(x is EventStatus)
			{
				if (Status > ((EventStatus) x).Status)
					return 1;
				if (Status < ((EventStatus) x).Status)
					return -1;
				return 0;
			}
			else
				throw new Exception("must compare EventStatus to EventStatus");
		}
		public override string ToString()
		{
			return StringFromStatus(mStatus);
		}

		/// <summary>
		/// Maps an eStatus to its shared instance. eStatus.Null and any value not listed, such as
		/// an undefined number cast to eStatus, fall to the default branch and yield Null.
		/// </summary>
		public static EventStatus GetEventStatus(eStatus xiStatus)
		{
			switch(xiStatus)
			{
				case eStatus.NotStarted:
					return NotStarted;
				case eStatus.InProgress:
					return InProgress;
				case eStatus.Completed:
					return Completed;
				case eStatus.Deferred:
					return Deferred;
				case eStatus.WaitingOnSomeoneElse:
					return WaitingOnSomeoneElse;
				case eStatus.Unscheduled:
					return Unscheduled;
				case eStatus.Scheduled:
					return Scheduled;
				case eStatus.CompletedAndMinuted:
					return CompletedAndMinuted;
				case eStatus.NotYetAchieved:
					return NotYetAchieved;
				case eStatus.Achieved:
					return Achieved;
				default:
					return Null;
			}

		}
		/// <summary>
		/// Each key passed to the string cache is the member's exact name, so renaming a member or
		/// a key breaks the lookup for that status.
		/// </summary>
		public static string StringFromStatus(eStatus xiStatus)
		{
			switch(xiStatus)
			{
				case eStatus.NotStarted:
				{
					return Language.StringCache.Instance["NotStarted"];
				}
				case eStatus.InProgress:
				{
					return Language.StringCache.Instance["InProgress"];
				}
				case eStatus.Completed:
				{
					return Language.StringCache.Instance["Completed"];
				}
				case eStatus.Deferred:
				{
					return Language.StringCache.Instance["Deferred"];
				}
				case eStatus.WaitingOnSomeoneElse:
				{
					return Language.StringCache.Instance["WaitingOnSomeoneElse"];
				}
				case eStatus.Unscheduled:
				{
					return Language.StringCache.Instance["Unscheduled"];
				}
				case eStatus.Scheduled:
				{
					return Language.StringCache.Instance["Scheduled"];
				}
				case eStatus.CompletedAndMinuted:
				{
					return Language.StringCache.Instance["CompletedAndMinuted"];
				}
				case eStatus.NotYetAchieved:
				{
					return Language.StringCache.Instance["NotYetAchieved"];
				}
				case eStatus.Achieved:
				{
					return Language.StringCache.Instance["Achieved"];
				}
				case eStatus.Null:
				{
					return Language.StringCache.Instance["Null"];
				}
				// Reached only for values outside the named members; for an undefined value
				// Enum.ToString gives its number as text, e.g. "42" for (eStatus)42.
				default:
				{
					return xiStatus.ToString();
				}

			}
		}
	}
}
