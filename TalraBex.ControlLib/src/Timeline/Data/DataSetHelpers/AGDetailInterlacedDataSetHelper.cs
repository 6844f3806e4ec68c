/*
 * Builds the Gantt rows for an activity group on the activity-group detail timeline, with meeting
 * and milestone rows interlaced beneath it. CreateActivityGroupRow reuses or creates the group's
 * row, places gutter rows before and after it, creates the group's timeline entry only for the
 * group the detail state is showing, and then calls CreateInterlacingRows. That method sizes the
 * meeting and milestone rows from event overlaps, caps them by the control state, forces them to
 * zero or at least one by view mode, and places the detailed group's events on the row.
 * CreateGutterRow adds a parentless gutter row when no parent row exists yet.
 */
using System.Collections;

using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.ControlLib.Timeline.Data;
using TalraBex.Pagination;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects.ReadOnly;
using Infragistics.Shared;

using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
	public class AGDetailInterlacedDataSetHelper : InterlacedEventsDataSetHelper
	{

		public AGDetailInterlacedDataSetHelper( TimelineDataSet xiDataSet
			, float xiHeightRatio )
			: base( xiDataSet )
		{
			Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: AGDetailInterlacedDataSetHelper.AGDetailInterlacedDataSetHelper()" );
			Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : AGDetailInterlacedDataSetHelper.AGDetailInterlacedDataSetHelper()" );
		}

		override public ILOGTimelineRow CreateActivityGroupRow( TimelineControlItemAssignment xiCIA
			, float xiHeightRatio
			, bool xiFirstAGRow
			, int xiRowPage )
		{
			Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: DataSetHelperBase.CreateActivityGroupRow()" );

			// Page number comes from the CIA now
			int lPage = xiCIA.PageNumber;

			// Get the activity group (from xiCIA)
			IActivityGroupRO	lActivityGroup = (IActivityGroupRO) xiCIA.DataItem;
			// The row is keyed by the row-type name plus the group Id, so a repeat call finds and
			// reuses the same row. Every row here uses the CIA's page number.
			string lActivityGroupKey = eILOGTimelineRowType.ActivityGroupRow.ToString() + lActivityGroup.Id;
			ILOGTimelineRow lActivityGroupRow = 
				(ILOGTimelineRow) mDataSet.FindResource(lActivityGroupKey);

			// Create gutter row for this timeline row
			CreateGutterRow( null
				, lActivityGroupRow
				, lPage
				,  xiHeightRatio * mControlState.GutterRowHeight);

			// The leading gutter row is created before this check, so on a first call it gets a
			// null parent and takes CreateGutterRow's parentless path. The cast of mControlState
			// to ActivityGroupDetailTimelineControlState below throws for any other state type.
			// The entry is created only when this group is the same object the state holds.
			if( lActivityGroupRow == null )
			{
				// Create timeline row and activity group row
				lActivityGroupRow = mDataSet.CreateTimelineRow(0
					, eILOGTimelineRowType.ActivityGroupRow
					, xiHeightRatio, lPage);
			}

			// If this is the activity group
			if( ((ActivityGroupDetailTimelineControlState) mControlState).ActivityGroup == lActivityGroup)
			{
				// Create the activity group (timeline entry)
				CreateActivityGroup( lActivityGroup, lActivityGroupRow );
			}

			// Create interlacing rows
			CreateInterlacingRows(xiCIA, lActivityGroupRow, xiHeightRatio);
				
			// Create gutter row for the next timeline row
			CreateGutterRow(int.MaxValue
				, lPage
				, xiHeightRatio * mControlState.GutterRowHeight);

			Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : DataSetHelperBase.CreateActivityGroupRow()" );

			return lActivityGroupRow;
		}

		/// <summary>
		/// A non-null parent defers to the base helper. Otherwise a standalone gutter row is
		/// created with -100 as the first argument to CreateTimelineRow, using the given height and
		/// page.
		/// </summary>
		override public ILOGTimelineRow CreateGutterRow( ITimelineRowRO xiDataRow
			, ILOGTimelineRow xiTimelineParentRow
			, int xiRowPage
			, float xiGutterRowHeight )
		{
			if (xiTimelineParentRow != null)
			{
				return base.CreateGutterRow(xiDataRow,
											xiTimelineParentRow,
											xiRowPage,
											xiGutterRowHeight);
			}
			else
			{
				ILOGTimelineRow lRow = 
					mDataSet.CreateTimelineRow(
					-100,
					eILOGTimelineRowType.GutterRow,
					xiGutterRowHeight,
					xiRowPage);

				return lRow;
			}
		}

		public void CreateInterlacingRows( TimelineControlItemAssignment xiCIA
			, ILOGTimelineRow xiTimelineRow
			, float xiFirstLineHeightRatio )
		{
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: InterlacedEventsDataSetHelper.CreateActivityGroupItems");

			// Stays zero unless a data row or a single reservation supplies an overlap count.
			int tMaxMeetings = 0;
			// Get requested number of rows based on events
			if( xiTimelineRow.DataItem != null &&
				xiTimelineRow.DataItem != null )
			{
				// A row bound to data counts overlapping meetings across the whole control-state
				// date range.
				tMaxMeetings =
					xiTimelineRow.DataItem.Meetings.EventOverlaps(mEventDuration,
					mControlState.StartDate,
					mControlState.EndDate,
					(mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0,
					mControlState.ShowBaselineEventText, mControlState.ControlType);
			}

			// If no data row is attached, look at the row's reservation
			else if (xiTimelineRow.Reservations != null &&
				     xiTimelineRow.Reservations.Count == 1)
			{
				// With exactly one reservation, that activity's group supplies the count, measured
				// over the group's own dates rather than the control state's.
				System.Collections.IEnumerator lIter = xiTimelineRow.Reservations.GetEnumerator();
				lIter.MoveNext();
				
				IActivityGroupRO dataItem = null;
				ILOGActivityGroup rowReservation = ((ILOGTimelineEntry) lIter.Current).Activity as ILOGActivityGroup;
				if ( rowReservation != null )
					dataItem =  rowReservation.DataItem;
				if ( dataItem != null )
					
					tMaxMeetings = dataItem.Meetings.EventOverlaps(mEventDuration,
										 dataItem.StartDate,
										 dataItem.EndDate,
										 (mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0,
										 mControlState.ShowBaselineEventText, mControlState.ControlType);
			}

			// Caps the meeting rows at the control state's maximum.
			if( tMaxMeetings > mControlState.MaximumInterlacedMeetingRows)
			{
				tMaxMeetings = mControlState.MaximumInterlacedMeetingRows;
			}
			// Only the meetings, milestones and calendar bits are kept. A row type is active only
			// when those bits equal that type alone or meetings plus milestones, so
			// MEETINGS|CALENDAR gives no meeting rows.
			eTimelineViewMode lMode = mControlState.TimelineMode & 
				(eTimelineViewMode.MEETINGS | eTimelineViewMode.MILESTONES
				| eTimelineViewMode.CALENDAR);

			bool tIsMeeting = 
				lMode == eTimelineViewMode.MEETINGS || 
				lMode == (eTimelineViewMode.MEETINGS | eTimelineViewMode.MILESTONES);

			bool tIsMilestone = 
				lMode == eTimelineViewMode.MILESTONES || 
				lMode == (eTimelineViewMode.MEETINGS | eTimelineViewMode.MILESTONES);

			float tHeightRatio = mControlState.HeightRatio;
			// When meetings are shown, at least one meeting row exists even with no overlaps; when
			// they are not, there are none.
			if (tMaxMeetings == 0)
			{
				if (tIsMeeting)
				{
					tMaxMeetings = 1;
				}
			}
			if (!tIsMeeting)
			{
				tMaxMeetings = 0;
			}

			
			float tHeightRatioL = xiCIA.MeetingRowHeightRatio;

			bool tFirstRow = true;
			// Rows take indexes 0 to count-1, and only the first is flagged as the first row.
			for (int iMtgRow = 0; iMtgRow < tMaxMeetings; iMtgRow++)
			{
				mDataSet.CreateTimelineRow(	iMtgRow
										, xiTimelineRow
										, eILOGTimelineRowType.MeetingRow
										, tHeightRatioL
										, tFirstRow
										, xiTimelineRow.PageNumber);
				tFirstRow = false;
			}
			
			// Create Milestone rows
			ActivityGroupDetailTimelineControlState lDetailState =
				mControlState as ActivityGroupDetailTimelineControlState;
			// Milestone rows and events are created only under the detail control state.
			if (lDetailState != null) 
			{
				IActivityGroupRO tActivityGroup = null;
				int tMaxMilestones2 = 0;
				// The milestone count uses the row's single reservation only; a row with no
				// reservation or several gets no milestone overlaps and no events.
				if (xiTimelineRow.Reservations != null &&
					xiTimelineRow.Reservations.Count == 1)
				{
					System.Collections.IEnumerator lIter = xiTimelineRow.Reservations.GetEnumerator();
					lIter.MoveNext();
				
					ILOGActivityGroup activityGroupRow = ((ILOGTimelineEntry) lIter.Current).Activity as ILOGActivityGroup;
					if ( activityGroupRow != null )
						tActivityGroup = activityGroupRow.DataItem;

					if ( tActivityGroup != null )
					{
						tMaxMilestones2 = tActivityGroup.Milestones.EventOverlaps(mEventDuration,
							tActivityGroup.StartDate,
							tActivityGroup.EndDate,
							(mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0,
							mControlState.ShowBaselineEventText, mControlState.ControlType);
					}
				}
				
				// Caps the milestone rows at the control state's maximum.
				if( tMaxMilestones2 > mControlState.MaximumInterlacedMilestoneRows)
				{
					tMaxMilestones2 = mControlState.MaximumInterlacedMilestoneRows;
				}
				if (tMaxMilestones2 == 0)
				{
					if (tIsMilestone)
					{
						tMaxMilestones2 = 1;
					}
				}
				if (!tIsMilestone)
				{
					tMaxMilestones2 = 0;
				}

				float tHeightRatioM = xiCIA.MilestoneRowHeightRatio;

				tFirstRow = true;
				for (int iMtgRow = 0; iMtgRow < tMaxMilestones2; iMtgRow++)
				{
					// Milestone indexes continue after the meeting rows: with 2 meeting rows and 3
					// milestone rows, they are 2, 3 and 4.
					mDataSet.CreateTimelineRow(	iMtgRow + tMaxMeetings
											, xiTimelineRow
											, eILOGTimelineRowType.MilestoneRow
											, tHeightRatioM
											, tFirstRow
											, xiTimelineRow.PageNumber);
					tFirstRow = false;
				}

				// Create Events
				if( tActivityGroup != null )
				{
					// Events come from the reservation's group. They are kept only when they are
					// not LimeLight, are due within the detail group's start and end inclusive,
					// and belong to the detail group through their sub activity group.
					foreach( IEventRO tEvent in tActivityGroup.Events )
					{
						eEventType type = tEvent.EventType;
						if ( type != eEventType.LimeLight )
						{
							// Date text follows the meeting or milestone setting by event type;
							// any other type shows no date text.
							bool showText = false;
							if (type == eEventType.Meeting)
							{
								showText = mControlState.ShowMeetingDates;
							}
							if (type == eEventType.Milestone)
							{
								showText = mControlState.ShowMilestoneDates;
							}

							if( tEvent.DueDate >= lDetailState.ActivityGroup.StartDate &&
								tEvent.DueDate <= lDetailState.ActivityGroup.EndDate )
							{
								if( tEvent.SubActivityGroup.ActivityGroup == lDetailState.ActivityGroup)
								{
									mDataSet.CreateEvent(tEvent, tEvent.SubActivityGroup,
										xiTimelineRow, tEvent.DueDate, showText, false, false);
								}
							}
						}
					}
				} // end activityGroup != null to add events
			}


			Trace.Trace.Write(Utils.Trace.eTraceLevel.TRACE_DETAIL
				,"Exit:  InterlacedEventsDataSetHelper.CreateActivityGroupItems");
		}

	}
}
