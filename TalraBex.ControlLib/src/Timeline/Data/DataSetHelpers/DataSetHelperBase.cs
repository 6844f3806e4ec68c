/*
 * Base helper that turns timeline data rows into Gantt rows and events inside a TimelineDataSet.
 * StoreControlState must run before any other member, because every method and property reads
 * mControlState and the event width mEventDuration derived from it. EventTimelineDates maps a due
 * date and event type to the interval drawn on the timeline; ILOGEvent.DueDate reaches it through
 * the data set's DataSetHelper. CreateProjectProcessSection builds the labelled meeting and
 * milestone rows of a project process row. CreateActivityGroupRow builds an activity group row
 * with its header, activity groups and trailing gutter, and subclasses may override these virtual
 * steps.
 */
using System;
using System.Reflection;

using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.DataModel;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

using TalraBex.Language;

using TalraBex.Pagination;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
	/// <summary>
	/// Holds no rows itself: every row and event is created through mDataSet, so one helper
	/// instance is bound to the data set passed to its constructor.
	/// </summary>
	public abstract class DataSetHelperBase
	{

		#region Constructor

		/// <summary>
		/// Only stores the data set; the control state stays null and mEventDuration stays 0 until
		/// StoreControlState is called.
		/// </summary>
		public DataSetHelperBase(TimelineDataSet xiDataSet)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.DataSetHelperBase()");

			mDataSet = xiDataSet;

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.DataSetHelperBase()");
		}
		#endregion

		#region Control Properties

		/// <summary>
		/// Read straight from the stored control state, so it requires StoreControlState to have
		/// run first.
		/// </summary>
		public bool ShowMeetingDates
		{
			get
			{
				return mControlState.ShowMeetingDates;
			}
		}


		/// <summary>
		/// Same precondition as ShowMeetingDates.
		/// </summary>
		public bool ShowMilestoneDates
		{
			get
			{
				return mControlState.ShowMilestoneDates;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Meetings and milestones whose date display is on start a third of the width before the
		/// due date, plus twelve hours. Every other case is centred on the due date, which is moved
		/// to noon if it falls in hour 0. The width is always mEventDuration days.
		/// </summary>
		public virtual DateTimeInterval EventTimelineDates(DateTime xiDueDate, eEventType xiEventType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedEventsDataSetHelper.EventTimelineDates");

			// Due dates before the 1st Jan 1900 break the memory events as they want to be stored as an unsigned short
			// As we're not allowed to modify the API, there is a cap of 50 years in the past.
			DateTime aDueDate = xiDueDate;
			// Due dates older than fifty years before today are raised to that point, and from
			// here on the clamped value drives the interval.
			if (aDueDate < DateTime.Today.AddYears(-50))
				aDueDate = DateTime.Today.AddYears(-50);

			DateTime xiStart;
			DateTime xiEnd;
			float xiOffsetDays;

			// Worked example with mEventDuration 6 and ShowMeetingDates on: the offset is 6 * 0.33
			// = 1.98 days (47.52 hours). A due date at midnight of day D gives a start of D-2
			// 00:28.8, then D-2 12:28.8 after the noon shift, and an end six days later at D+4
			// 12:28.8.
			if ((xiEventType == eEventType.Meeting) && (mControlState.ShowMeetingDates))
			{
				// A third of the meeting event should appear before its due date
				xiOffsetDays = mEventDuration * 0.33f;

				xiStart = aDueDate.AddDays(-xiOffsetDays);
				// Make sure start of meeting events is on lunchtime to allow for 2 
				// adjacent events with the same due date
				xiStart = xiStart.AddHours(12.0f);
				xiEnd = xiStart.AddDays(mEventDuration);
			}
			else if ((xiEventType == eEventType.Milestone) && (mControlState.ShowMilestoneDates))
			{
				// At the start it was 25% though changed to a third to allow for 3 day timelines (6 days wide)
				xiOffsetDays = mEventDuration * 0.33f;
				// Same placement as meetings, with the noon shift chained onto the offset start.
				xiStart = aDueDate.AddDays(-xiOffsetDays).AddHours(12.0f);
				xiEnd = xiStart.AddDays(mEventDuration);
			}
			else
			{
				// Above duration doublecounted 2 half days as the event must end on the original due date
				xiOffsetDays = mEventDuration / 2.0F;

				// Any time within hour 0 is moved twelve hours later; other times keep their hour.
				// Example with duration 6: the offset is 3 days, so a midnight due date on day D
				// becomes noon D, giving a start at noon D-3 and an end at noon D+3.
				if (aDueDate.Hour == 0)
					aDueDate = aDueDate.AddHours(12);

				xiStart = aDueDate.AddDays(-xiOffsetDays);
				xiEnd = xiStart.AddDays(mEventDuration);
				
			}

			// We are required to lead by 5 minutes so that it mimics filmstrip
			xiStart = xiStart.AddMinutes(5.0f);

			Trace.Write(eTraceLevel.DEBUG, "Exit:  InterlacedEventsDataSetHelper.EventTimelineDates");

			// Each branch fixes the end before the start moves 5 minutes later, so every returned
			// interval is mEventDuration days less 5 minutes.
			return new DateTimeInterval(xiStart, xiEnd);
			
		}


		/// <summary>
		/// Reads DueDate and EventType from the event and defers to the virtual date-and-type
		/// overload, so a subclass overriding that overload changes both.
		/// </summary>
		public virtual DateTimeInterval EventTimelineDates(IEventRO xiEvent)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedEventsDataSetHelper.EventTimelineDates");

			DateTimeInterval timelineDates =
				this.EventTimelineDates(xiEvent.DueDate, xiEvent.EventType);

			Trace.Write(eTraceLevel.DEBUG, "Exit:  InterlacedEventsDataSetHelper.EventTimelineDates");
			return timelineDates;
		}

		/// <summary>
		/// Caches the control state and derives mEventDuration from it; calling it again replaces
		/// both for every row and event created afterwards.
		/// </summary>
		public virtual void StoreControlState(TimelineControlState xiControlState)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.StoreControlState()");

			mControlState = xiControlState;
			mEventDuration = TimelineViewState.CalculateEventDuration(xiControlState);

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.StoreControlState()");
		}

		/// <summary>
		/// Like the other control properties, it reads the stored control state and needs
		/// StoreControlState first.
		/// </summary>
		public int AGRowsOnFirstPage
		{
			get
			{
				return mControlState.ActivityGroupRowsOnFirstPage;
			}
		}

		/// <summary>
		/// The row must be of ProjectProcessRow type and hold exactly one non-null activity group
		/// of ProjectProcessStatus type. Otherwise a non-fatal InvalidParameterException is thrown
		/// before anything is created.
		/// </summary>
		public void CreateProjectProcessSection(ITimelineRowRO xiDataRow, TimelineControlItemAssignment xiCIA, int xiRowPage)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: MainTimeline.CreateProjectProcessSection");

			if (xiDataRow.Type != eTimelineRowType.ProjectProcessRow)
				throw new InvalidParameterException(eExceptionSeverity.NONFATAL, "Supplied timeline row was not a project process row");

			IActivityGroupRO xiActivityGroup = null;


			if (xiDataRow.ActivityGroups.Count != 1)
				throw new InvalidParameterException(eExceptionSeverity.NONFATAL, "Supplied project process timeline row did not contain an activity group");
			xiActivityGroup = xiDataRow.ActivityGroups[0];

			if (xiActivityGroup == null)
				throw new InvalidParameterException(eExceptionSeverity.NONFATAL, "Supplied project process timeline row did not contain an activity group");
			if (xiActivityGroup.Type != eActivityGroupType.ProjectProcessStatus)
				throw new InvalidParameterException(eExceptionSeverity.NONFATAL, "Supplied AG was not a project process AG");

			int xiSortOrder;
			int xiSortOrderIncrement = 1;

			// Create all interlaced rows and add events
			xiSortOrder = (mControlState.MaximumMeetingRows + mControlState.MaximumMilestoneRows + 3) * 2;
			xiSortOrder = - xiSortOrder;

			string headerLabel;

			float aDefaultRowHeight = mControlState.LabelRowHeight;

			// Set up the comparer we'll use to sort the interlaced rows by Status, DueDate, AND DescriptionText
			PropertyInfo[] properties =
				new PropertyInfo[] {
									   typeof(IEventRO).GetProperty("Status"),
									   typeof(IEventRO).GetProperty("DueDate"),
									   typeof(IEventRO).GetProperty("DescriptionText")
								   };
			// Built once and reused for both the meeting and the milestone sort, ordering by
			// Status, then DueDate, then DescriptionText.
			GenericPropertyComparer statusDueDateDescTextComparer =
				new GenericPropertyComparer(typeof(IEventRO), properties, true, true);

			// Meetings first
			if (mControlState.ShowProjectMeetings)
			{
				headerLabel = StringCache.Instance.GetString("TimelinePPMeetingsTag");

				// The label row takes the current sort order, which the first meeting row created
				// below then shares.
				ILOGTimelineRow xiMeetingLabelRow =
					mDataSet.CreateLabelRow(xiSortOrder, 
					headerLabel, 
					mControlState.LabelRowFont,
					Colours.GetSuitableTextColour(mControlState.LabelTextColour, Colours.Meeting),
					Colours.Meeting, 
					aDefaultRowHeight, 
					xiRowPage);
				xiMeetingLabelRow.ProjectProcessRow = true;


				// Find how many meeting rows are needed. If the row has no meetings, create one empty row,
				// otherwise decided whether we need the maximum or fewer.
				int xiNoOfMeetingRows;
				// The BaselineWithActual bit is tested by masking, so it counts even when combined
				// with other mode flags. Meetings pass false for the baseline-text flag, unlike
				// milestones.
				xiNoOfMeetingRows = xiDataRow.Meetings.EventOverlaps(mEventDuration, 
					mControlState.StartDate,
					mControlState.EndDate,
					(((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0),
					false,
					mControlState.ControlType
					);

				// Zero overlaps still gets one empty row, and the count is then capped. For
				// example, 0 becomes 1, and 7 with a maximum of 4 becomes 4. A maximum below 1
				// still wins over the minimum.
				if(xiNoOfMeetingRows == 0)
					xiNoOfMeetingRows++;

				if (xiNoOfMeetingRows > mControlState.MaximumMeetingRows)
					xiNoOfMeetingRows = mControlState.MaximumMeetingRows;

				for (int i = 0; i < xiNoOfMeetingRows; i++)
				{
					// Each row takes the next sort order, so rows keep their creation order and
					// the counter carries on into the milestone section.
					ILOGTimelineRow xiTmpRow = this.mDataSet.CreateTimelineRow(xiSortOrder, xiMeetingLabelRow, eILOGTimelineRowType.MeetingRow, xiCIA.MeetingRowHeightRatio,
						xiRowPage);
					xiTmpRow.ProjectProcessRow = true;
					xiSortOrder = xiSortOrder + xiSortOrderIncrement;
				}								

				// Only events whose due date lies within StartDate..EndDate, bounds included, are
				// created. Each is attached to the label row and to the first sub-activity group,
				// so the activity group must have at least one.
				foreach (IEventRO xiEvent in xiDataRow.Meetings.Sort(new TalraBexCollectionComparer(eRelationship.None, statusDueDateDescTextComparer, null)))
				{
					if (((xiEvent.DueDate >= mControlState.StartDate)) &&
						((xiEvent.DueDate <= mControlState.EndDate)))
					{

						mDataSet.CreateEvent(xiEvent, xiActivityGroup.SubActivityGroups[0], xiMeetingLabelRow, xiEvent.DueDate, mControlState.ShowMeetingDates, false, false);
						
					}
				}

			} // Meetings

			// Now Milestones
			if (mControlState.ShowProjectMilestones)
			{
				// The milestone label continues from where the meeting rows left the sort order,
				// or from the starting value when meetings are hidden.
				headerLabel = StringCache.Instance["TimelinePPMilestonesTag"];

				ILOGTimelineRow xiMilestoneLabelRow =
					mDataSet.CreateLabelRow(xiSortOrder, 
					headerLabel,
					mControlState.LabelRowFont,
					Colours.GetSuitableTextColour(mControlState.LabelTextColour, Colours.Milestone),
					Colours.Milestone,
					aDefaultRowHeight,
					xiRowPage);
				xiMilestoneLabelRow.ProjectProcessRow = true;


				int xiNoOfMilestoneRows;

				xiNoOfMilestoneRows = xiDataRow.Milestones.EventOverlaps(mEventDuration, 
					mControlState.StartDate,
					mControlState.EndDate,
					(((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0),
					mControlState.ShowBaselineEventText,
					mControlState.ControlType);

				
				// Same clamping as meetings, here against MaximumMilestoneRows.
				if(xiNoOfMilestoneRows == 0)
					xiNoOfMilestoneRows++;

				if (xiNoOfMilestoneRows > mControlState.MaximumMilestoneRows)
					xiNoOfMilestoneRows = mControlState.MaximumMilestoneRows;

				for (int i = 0; i < xiNoOfMilestoneRows; i++)
				{

					ILOGTimelineRow xiTmpRow = this.mDataSet.CreateTimelineRow(xiSortOrder, 
														    xiMilestoneLabelRow,
															eILOGTimelineRowType.MilestoneRow,
															xiCIA.MilestoneRowHeightRatio,
															xiRowPage);
					xiTmpRow.ProjectProcessRow = true;
					xiSortOrder = xiSortOrder + xiSortOrderIncrement;
				}
				

				foreach (IEventRO xiEvent in xiDataRow.Milestones.Sort(new TalraBexCollectionComparer(eRelationship.None, statusDueDateDescTextComparer, null)))
				{
					if ( (xiEvent.DueDate >= mControlState.StartDate) &&
						 (xiEvent.DueDate <= mControlState.EndDate) )
					{
						// Only in baseline-with-actual mode are milestones created as baseline
						// events carrying ShowBaselineEventText; meetings above always get both
						// flags false.
						if ((((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0))
						{
						// Pass through the show baseline event text flag so that the iLOG events know whether to show baseline text for move events
						mDataSet.CreateEvent(xiEvent, xiActivityGroup.SubActivityGroups[0], xiMilestoneLabelRow, 
							                 xiEvent.DueDate, mControlState.ShowMilestoneDates, true, mControlState.ShowBaselineEventText);
						}
						else
						{
							mDataSet.CreateEvent(xiEvent, xiActivityGroup.SubActivityGroups[0], xiMilestoneLabelRow, 
							xiEvent.DueDate, mControlState.ShowMilestoneDates, false, false);
						}						
					}
				}
				
			}

			Trace.Write(eTraceLevel.DEBUG, "Exit:  MainTimeline.CreateProjectProcessSection");
		}

		/// <summary>
		/// Returns the Gantt row for the data row in xiCIA.DataItem, which must be an
		/// ITimelineRowRO. On the first activity group row it also creates a header label row at
		/// sort order -2 and a gutter row under it at sort order 0.
		/// </summary>
		public virtual ILOGTimelineRow CreateActivityGroupRow(TimelineControlItemAssignment xiCIA, float xiHeightRatio, bool xiFirstAGRow, int xiRowPage)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.CreateActivityGroupRow()");

			if (xiFirstAGRow)
			{
				// Create Label Row and Interlaced rows
				string headerLabel = "";
				// In interlaced modes the header names what is interlaced, chosen from the masked
				// view mode. A mode with no matching text leaves displayMode empty inside the
				// format.
				if (((int)mControlState.TimelineMode & (int)eTimelineViewMode.Interlaced) != 0)
				{
					string displayMode = "";
					eTimelineViewMode aViewMode = mControlState.TimelineMode & eTimelineViewMode.Mask;
					// This is a separate if, but Programme matches none of the later branches, so
					// its text is kept when Stacked is set.
					if ((aViewMode == eTimelineViewMode.Programme) && (((int)mControlState.TimelineMode & (int)eTimelineViewMode.Stacked) != 0))
						displayMode = StringCache.Instance["TimelineDialogueBudgetRadio"];
					if (aViewMode == eTimelineViewMode.Resourcing)
						displayMode = StringCache.Instance["TimelineDialogueDeliverablesRadio"];
					else if (aViewMode == eTimelineViewMode.RiskIssue)
						displayMode = StringCache.Instance["TimelineDialogueKeyIssuesRadio"];
					else if (aViewMode == eTimelineViewMode.Project)
						displayMode = StringCache.Instance["TimelineDialogueMeetingsMilestonesRadio"];
					else if (aViewMode == eTimelineViewMode.Project_M)
						displayMode = StringCache.Instance["TimelineDialogueMeetingRadio"];
					else if (aViewMode == eTimelineViewMode.Project_m)
						displayMode = StringCache.Instance["TimelineDialogueMilestoneRadio"];
					else if (aViewMode == eTimelineViewMode.Curriculum)
						displayMode = StringCache.Instance["TimelineDialogueObjectivesRadio"];
					else if (aViewMode == eTimelineViewMode.CurriculumResultsFrameworkMode)
						displayMode = StringCache.Instance["TimelineDialogueSuccessMetricsRadio"];

					headerLabel = String.Format(StringCache.Instance["TimelinePPActivityGroupInterlacedTag"], displayMode);
				}
				else
				{
					headerLabel = StringCache.Instance.GetString("TimelinePPActivityGroupsTag");
				}
				ILOGTimelineRow xiLabelRow = this.mDataSet.CreateLabelRow( -2,
					headerLabel,
					mControlState.LabelRowFont, mControlState.LabelTextColour, Colours.ActivityGroup,
					mControlState.LabelRowHeight, xiRowPage);
				xiLabelRow.ActivityGroupHeaderRow = true;

				ILOGTimelineRow xiAGGutterLabelRow = this.mDataSet.CreateTimelineRow(0, xiLabelRow, eILOGTimelineRowType.GutterRow,
					this.mControlState.GutterRowHeight * xiHeightRatio, xiRowPage);
				xiAGGutterLabelRow.ActivityGroupHeaderRow = true;
			}

			ITimelineRowRO xiTimelineRow = (ITimelineRowRO) xiCIA.DataItem;
			// The lookup key is the row type name plus the data row id. An existing row for the
			// same data row is reused rather than duplicated, though activity groups and a gutter
			// are still added to it below.
			string xiAGRowResourceIdName = eILOGTimelineRowType.ActivityGroupRow.ToString() + xiTimelineRow.Id;
			ILOGTimelineRow xiRow = (ILOGTimelineRow) mDataSet.FindResource(xiAGRowResourceIdName);
			if (xiRow == null)
			{
				xiRow = this.mDataSet.CreateTimelineRow(xiTimelineRow, eILOGTimelineRowType.ActivityGroupRow, xiHeightRatio, xiRowPage);
			}

			// Create Activity Groups
			foreach (IActivityGroupRO xiActivityGroup in xiTimelineRow.ActivityGroups)
				this.CreateActivityGroup(xiActivityGroup, xiRow);

			
			// Create AG gutter when ready
			this.CreateGutterRow(xiTimelineRow, xiRow, xiRowPage, mControlState.GutterRowHeight * xiHeightRatio);

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.CreateActivityGroupRow()");

			return xiRow;
		}

		/// <summary>
		/// The spacer's sort order is the data row's own plus 10000.
		/// </summary>
		public virtual ILOGTimelineRow CreateGutterRow(ITimelineRowRO xiDataRow, ILOGTimelineRow xiTimelineParentRow, int xiRowPage, float xiGutterRowHeight)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.CreateGutterRow()");
				
			// Create an ACTIVITY GROUP gap ROW for aesthetics
			ILOGTimelineRow xiGutterRow = this.mDataSet.CreateTimelineRow(xiDataRow.SortOrder + 10000, xiTimelineParentRow, eILOGTimelineRowType.GutterRow, xiGutterRowHeight,
				xiRowPage);

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.CreateGutterRow()");

			return xiGutterRow;
		}

		/// <summary>
		/// Overload with no parent row; the caller supplies the sort order directly.
		/// </summary>
		public virtual ILOGTimelineRow CreateGutterRow(int xiSortOrder, int xiRowPage, float xiGutterRowHeight)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.CreateGutterRow()");
			// Create an ACTIVITY GROUP gap ROW for aesthetics
			ILOGTimelineRow xiGutterRow = this.mDataSet.CreateTimelineRow(xiSortOrder, 
				eILOGTimelineRowType.GutterRow, xiGutterRowHeight, xiRowPage);

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.CreateGutterRow()");

			return xiGutterRow;
		}

		/// <summary>
		/// In baseline-with-actual mode the baseline copy of the group is created before the actual
		/// one; otherwise only the actual one is created.
		/// </summary>
		public virtual void CreateActivityGroup(IActivityGroupRO xiActivityGroup, ILOGTimelineRow xiRow)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: DataSetHelperBase.CreateActivityGroup()");

			if (((int)mControlState.TimelineMode & (int)eTimelineViewMode.BaselineWithActual) != 0)
				mDataSet.CreateActivityGroup(xiActivityGroup, xiRow, true);
			
			mDataSet.CreateActivityGroup(xiActivityGroup, xiRow, false);

			Trace.Write(eTraceLevel.DEBUG, "Exit : DataSetHelperBase.CreateActivityGroup()");
		}

		#endregion

		#region Member Fields

		/// <summary>
		/// Null until StoreControlState; subclasses read it under the same precondition.
		/// </summary>
		protected TimelineControlState mControlState;
		/// <summary>
		/// Event width in days, 0 until StoreControlState computes it. EventTimelineDates and the
		/// overlap counts both use it.
		/// </summary>
		protected float mEventDuration = 0;

		protected TimelineDataSet mDataSet;

		#endregion

	}
}
