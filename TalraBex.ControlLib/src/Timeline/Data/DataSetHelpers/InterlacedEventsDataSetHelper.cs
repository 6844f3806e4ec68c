using System;
using System.Collections;
using System.Reflection;

using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.DataModel;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Pagination;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
	/// <summary>
	/// Interlaced DataSetHelper is used when displaying the Project and Curriclum Timlines. It divides the
	/// Ativity Group into corresponding Meeting and Milestone rows and places an Event in the apprpriate row.
	/// </summary>
	public class InterlacedEventsDataSetHelper : InterlacedDataSetHelperBase
	{
		#region Constructor

		public InterlacedEventsDataSetHelper(TimelineDataSet xiDataSet) : base (xiDataSet)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedEventsDataSetHelper.InterlacedEventsDataSetHelper()");

			Trace.Write(eTraceLevel.DEBUG, "Exit : InterlacedEventsDataSetHelper.InterlacedEventsDataSetHelper()");
		}

		#endregion

		#region Overiridden base methods

		/// <summary>
		/// Adds meeting and milestone rows under the activity group row, then places events in
		/// them. Unlike the project process section, a zero overlap count creates no rows here.
		/// </summary>
		public override void CreateInterlacingRows(TimelineControlItemAssignment xiCIA, ILOGTimelineRow xiTimelineRow)
		{
			
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedEventsDataSetHelper.CreateActivityGroupItems");

			// Create events. Events get put in rows that already exist 

			// Interlaced events:
			// We should have already created up to the maximum number of 
			// Meeting and Milestone rows under the activity group row when creating
			// the activity group row if we were in one of the interlaced programmes
			// 
			// So we only need to be concerned about adding events to them. (Although
			// we also need the no. of rows to be able to work out the height of the activity
			// group later on.)

			// Count the no. of meeting rows we need:
			int xiRequiredMeetingRowCt = 0;
			int xiRequiredMilestoneRowCt = 0;
			int xiPageNo = xiCIA.PageNumber;

			if (this.mShowMeetings)
			{
				xiRequiredMeetingRowCt = xiTimelineRow.DataItem.Meetings.EventOverlaps
									(mEventDuration, mControlState.StartDate, mControlState.EndDate, 
									(((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0),
									mControlState.ShowBaselineEventText,
									mControlState.ControlType);

				// Capped by the interlaced limits, not by MaximumMeetingRows or
				// MaximumMilestoneRows.
				if (xiRequiredMeetingRowCt > mControlState.MaximumInterlacedMeetingRows)
					xiRequiredMeetingRowCt = mControlState.MaximumInterlacedMeetingRows;

				for (int i = 0; i < xiRequiredMeetingRowCt; i++)
				{
					this.mDataSet.CreateTimelineRow(i, xiTimelineRow, eILOGTimelineRowType.MeetingRow, xiCIA.MeetingRowHeightRatio,
						xiPageNo);
				}
			}

			if (this.mShowMilestones)
			{
				xiRequiredMilestoneRowCt = xiTimelineRow.DataItem.Milestones.EventOverlaps(mEventDuration,
					mControlState.StartDate, mControlState.EndDate, 
					(((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0),
					mControlState.ShowBaselineEventText,
					mControlState.ControlType);

				if (xiRequiredMilestoneRowCt > mControlState.MaximumInterlacedMilestoneRows)
					xiRequiredMilestoneRowCt = mControlState.MaximumInterlacedMilestoneRows;

				for (int i = 0; i < xiRequiredMilestoneRowCt; i++)
				{
					// Milestone row orders begin after the meeting rows, so milestones always sort
					// below meetings. Example: 2 meeting rows means the milestones start at 2.
					this.mDataSet.CreateTimelineRow(i + xiRequiredMeetingRowCt, xiTimelineRow, eILOGTimelineRowType.MilestoneRow, 
						xiCIA.MilestoneRowHeightRatio, xiPageNo);
				}
			}

			// Pass the events to the lists...
			// Order events by status, then DueDate, then DescriptionText to create the desired effect
			// in the interlaced rows
			PropertyInfo[] properties =
				new PropertyInfo[] {
									   typeof(IEventRO).GetProperty("Status"),
									   typeof(IEventRO).GetProperty("DueDate"),
									   typeof(IEventRO).GetProperty("DescriptionText")
								   };
			// Set up the Comparer object
			// We're going to reverse the sort order so that Occurring events go first
			GenericPropertyComparer xiStatusDueDateDescTextComparer =
				new GenericPropertyComparer(typeof(TalraBex.DataModel.Objects.ReadOnly.IEventRO), properties,
				true, true);


			// Sort by status, due date and description text, reversed as noted above. Events with
			// any other type, apart from SeeAgain, are placed with xiOffsetStart left false.
			foreach (IEventRO xiEvent in xiTimelineRow.DataItem.Events.Sort(new TalraBexCollectionComparer(eRelationship.None, xiStatusDueDateDescTextComparer, null)))
			{
				eEventType xiType = xiEvent.EventType;
				// Don't add see again events onto the timeline
				if (xiType != eEventType.SeeAgain)
				{
					bool xiOffsetStart = false;
					if (xiType == eEventType.Meeting)
					{
						xiOffsetStart = mControlState.ShowMeetingDates;
						// show meetings
						if (this.mShowMeetings == false)
							continue;
					}
					if (xiType == eEventType.Milestone)
					{
						xiOffsetStart = mControlState.ShowMilestoneDates;
						// show milestones
						if (this.mShowMilestones == false)
							continue;
					}

					// Only events due within the control's start and end dates, inclusive, are
					// placed. Each one goes into its own sub activity group.
					if (((xiEvent.DueDate >= mControlState.StartDate)) &&
						((xiEvent.DueDate <= mControlState.EndDate)))
					{
						if ((((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0))
						{
							// Please note that this needs the data items to be read only or it will not work!
							mDataSet.CreateEvent(xiEvent, xiEvent.SubActivityGroup, xiTimelineRow, xiEvent.DueDate, xiOffsetStart, true, mControlState.ShowBaselineEventText);
						}
						else
						{
							mDataSet.CreateEvent(xiEvent, xiEvent.SubActivityGroup, xiTimelineRow, xiEvent.DueDate, xiOffsetStart, false, false);
						}
					}
				}
			}

			Trace.Write(eTraceLevel.DEBUG, "Exit:  InterlacedEventsDataSetHelper.CreateActivityGroupItems");
		}

		#endregion

		#region Public properties

		public bool ShowMeetings
		{
			set
			{
				mShowMeetings = value;
			}
			get
			{
				return mShowMeetings;
			}
		}
		public bool ShowMilestones
		{
			set
			{
				mShowMilestones = value;
			}
			get
			{
				return mShowMilestones;
			}
		}
		#endregion

		#region Member Fields

		private bool mShowMilestones;

		private bool mShowMeetings;

		#endregion

	}
}
