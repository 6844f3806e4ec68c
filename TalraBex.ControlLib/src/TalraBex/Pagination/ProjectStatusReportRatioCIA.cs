/*
 * Checks and stores the shares of a project status report page given to its summary, AG grid,
 * current and future milestone grids and issues box. The constructor rejects any share outside 0
 * to 1, takes any excess over a total of 1 out of the issues box, and the read-only properties
 * expose the result.
 */
using System;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;

namespace TalraBex.Pagination
{
	public class ProjectStatusReportRatioCIA : ControlItemAssignment
	{
		private float mSummaryRatio, mAGGridRatio, mCurrentMilestonesGridRatio, mFutureMilestonesGridRatio, mIssuesBoxRatio;
		public ProjectStatusReportRatioCIA(ControlState xiControlState, int xiPageNumber,
			float xiSummaryRatio, float xiAGGridRatio, float xiCurrentMilestonesGridRatio, float xiFutureMilestonesGridRatio, float xiIssuesBoxRatio) :
			base(Interface.Instance.CurrentProject, eViewType.ProjectStatusReport, xiControlState, xiPageNumber, false, null, null, null, null, 0)
		{
			if(xiSummaryRatio < 0 || xiSummaryRatio > 1) throw new ArgumentOutOfRangeException("xiSummaryRatio", xiSummaryRatio, "All ratios must be between 0 and 1 inclusive");
			if(xiAGGridRatio < 0 || xiAGGridRatio > 1) throw new ArgumentOutOfRangeException("xiAGGridRatio", xiAGGridRatio, "All ratios must be between 0 and 1 inclusive");
			if(xiCurrentMilestonesGridRatio < 0 || xiCurrentMilestonesGridRatio > 1) throw new ArgumentOutOfRangeException("xiCurrentMilestonesGridRatio", xiCurrentMilestonesGridRatio, "All ratios must be between 0 and 1 inclusive");
			if(xiFutureMilestonesGridRatio < 0 || xiFutureMilestonesGridRatio > 1) throw new ArgumentOutOfRangeException("xiFutureMilestonesGridRatio", xiFutureMilestonesGridRatio, "All ratios must be between 0 and 1 inclusive");
			if(xiIssuesBoxRatio < 0 || xiIssuesBoxRatio > 1) throw new ArgumentOutOfRangeException("xiIssuesBoxRatio", xiIssuesBoxRatio, "All ratios must be between 0 and 1 inclusive");
			// Only the issues box absorbs the excess: for 0.3, 0.3, 0.2, 0.1 and 0.2 the sum is
			// 1.1, so the issues box drops by 0.1 to 0.1.
			if(xiSummaryRatio + xiAGGridRatio + xiCurrentMilestonesGridRatio + xiFutureMilestonesGridRatio + xiIssuesBoxRatio > 1)
			{
				xiIssuesBoxRatio -= (xiSummaryRatio + xiAGGridRatio + xiCurrentMilestonesGridRatio + xiFutureMilestonesGridRatio + xiIssuesBoxRatio - 1);
				// In exact arithmetic the sum is now 1, so this throws only when float rounding
				// leaves it just above 1.
				if(xiSummaryRatio + xiAGGridRatio + xiCurrentMilestonesGridRatio + xiFutureMilestonesGridRatio + xiIssuesBoxRatio > 1) 				    
					throw new InvalidOperationException("Sum of ratios passed to ProjectStatusReportRatioCIA was greater than 1 (" + (xiSummaryRatio + xiAGGridRatio + xiCurrentMilestonesGridRatio + xiFutureMilestonesGridRatio + xiIssuesBoxRatio) + ").");
			}

			mSummaryRatio = xiSummaryRatio;
			mAGGridRatio = xiAGGridRatio;
			mCurrentMilestonesGridRatio = xiCurrentMilestonesGridRatio;
			mFutureMilestonesGridRatio = xiFutureMilestonesGridRatio;
			// The subtraction goes negative when the other four already pass 1: 0.5, 0.5, 0.1, 0.1
			// and 0.1 sum to 1.3, so the issues box becomes -0.2 and is stored as 0.
			mIssuesBoxRatio = Math.Max(0f, xiIssuesBoxRatio);
		}

		public float SummaryRatio { get { return mSummaryRatio; } } 
		public float AGGridRatio { get { return mAGGridRatio; } } 
		public float CurrentMilestonesGridRatio { get { return mCurrentMilestonesGridRatio; } }
		public float FutureMilestonesGridRatio { get { return mFutureMilestonesGridRatio; } } 
		public float IssuesBoxRatio { get { return mIssuesBoxRatio; } } 
	}
}
