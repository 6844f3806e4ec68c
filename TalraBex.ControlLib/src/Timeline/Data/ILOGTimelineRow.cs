using System;
using System.Collections;
using ILOG.Views.Gantt.Data;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// Summary description for TimelineRow
	/// Design. Transient - used to show custom rows or items
	/// TimelineRows are used to build the timeline display
	/// <B>only</B> and are not held in the <see cref="ProjectData"
	/// >Project Data structures</see>.
	/// </summary>
	public class ILOGTimelineRow : SimpleResource
	{
		#region Attributes
		/// <summary>
		/// Rows hold a list of dates for which it contains hidden items
		/// </summary>
		private Hashtable mHiddenItems;
		/// <summary>
		/// Used to speed up 'has hidden' lookups
		/// </summary>
		private bool mContainsHiddenItems = false;
		/// <summary>
		/// Page number this row is to be shown on
		/// </summary>
		private int mPageNumber;
		/// <summary>
		/// Height of row (determined by timescales selected)
		/// </summary>
		private float mRowHeight;
		/// <summary>
		/// Which type of row we have (showpageheader, system row etc)
		/// Other code uses this to determine what to do with row
		/// </summary>
		private eILOGTimelineRowType mRowType;
		/// <summary>
		/// Order of row siabled to be set at runtime
		/// </summary>
		private int mSortOrder;
		/// <summary>
		/// Actual data item the Timeline.RowDisplayItem represents
		/// </summary>
		private ITimelineRowRO mTimelineRow;
		/// <summary>
		/// Used to determine whether this row represents the
		/// Project Process Row. This decides activity class selection
		/// condition, and affects a whole number of things. A Boolean was
		/// Verified because millions of comparisons to a string value were expensive,
		/// and the risk of spelling error in a .Name comparison too
		/// </summary>
		private bool mProjectProcessRow;
		/// <summary>
		/// Backs ActivityGroupHeaderRow.
		/// </summary>
		private bool mActivityGroupHeaderRow;

		/// <summary>
		/// Keep track of whether this row is the first row with events on it, so that we can draw the meeting triangles on
		/// the timeline properly.
		/// </summary>
		private bool mIsFirstEventRow;

		/// <summary>
		/// We guess we wont be displaying imported rows on the timeline
		/// </summary>
		private bool mInDataModel = true;

		#endregion
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public ILOGTimelineRow(SimpleGanttModel model) : base(model)
		{
			Trace.Write(eTraceLevel.Details, "Entry: ILOGTimelineRow.ILOGTimelineRow()");

			// Maps each date to the number of items hidden on that date.
			mHiddenItems = new Hashtable();

			Trace.Write(eTraceLevel.Details, "Exit : ILOGTimelineRow.ILOGTimelineRow()");
		}
		#endregion
		#region Rows and Dragging
		/// <summary>
		/// Called during the drag/drop process to determine if a row can accept
		/// an item, eventually we do the work with pages in here
		/// </summary>
		public virtual bool CanAcceptItem(
			ILOGTimelineEntry xiItem, 
			ILOGTimelineEntry xiTarget,
			bool xiMultiSelection)
		{
			// Activity groups may go on a normal row, or on a gutter row when only one item is
			// dragged. Meetings and milestones may go onto any target entry, or with no target
			// onto a meeting or milestone row. Anything else is refused.
			Trace.Write(eTraceLevel.Details, "Entry: ILOGTimelineRow.CanAcceptItem()");

			// Group - can only accept groups
			if (xiItem.Activity is ILOGActivityGroup)
			{
				if (this.RowType == eILOGTimelineRowType.NormalRow)
				{
					return true;
				}
				if(!xiMultiSelection && this.RowType == eILOGTimelineRowType.GutterRow)
				{
					return true;
				}

				return false;
			}

			// Event - can accept meetings / milestones
			if (xiItem.Activity is ILOGEvent)
			{
				switch(((ILOGEvent)xiItem.Activity).Type)
				{
					// Appointments can never be dropped.
					case eEventType.Appointment:
					{
						return false;
					}
					case eEventType.Milestone:
					{
						// A milestone on an event only
						if (xiTarget != null)
						{
							return true;
						}
						else
						{
							return RowType == eILOGTimelineRowType.MeetingRow
								|| RowType == eILOGTimelineRowType.MilestoneRow;
						}
					}
					case eEventType.Meeting:
					{
						// Meeting can be on a milestone or event
						if (xiTarget != null)
						{
							return true;
						}
						else
						{
							return RowType == eILOGTimelineRowType.MeetingRow
								|| RowType == eILOGTimelineRowType.MilestoneRow;
						}
					}
					default :
					{
						return false;
					}
				}
			}
			// Reached only when the item is neither a group nor an event.
			Trace.Write(eTraceLevel.Details, "Exit : ILOGTimelineRow.CanAcceptItem()");
			return false;
		}
		/// <summary>
		/// Called during the drag/drop process to determine if a row can accept
		/// an item, eventually we do the work with pages in here
		/// </summary>
		public virtual bool CanAcceptItem(
			eDataModelItemType xiItemType, 
			ILOGTimelineEntry xiTarget,
			bool xiMultiSelection)
		{
			// Same rules by item type, except that a target counts only when it is an activity
			// group. Unlisted types return false.
			Trace.Write(eTraceLevel.Details, "Entry: ILOGTimelineRow.CanAcceptItem()");

			bool lReturnValue = false;
			switch (xiItemType)
			{
				case eDataModelItemType.ActivityGroup:
					lReturnValue = RowType == eILOGTimelineRowType.NormalRow
						|| (RowType == eILOGTimelineRowType.GutterRow && !xiMultiSelection);
					break;

				case eDataModelItemType.EventMeeting:
					if (xiTarget != null && xiTarget.Type ==
						eTimelineItemType.ActivityGroup)
					{
						lReturnValue = true;
					}
					else
					{
						lReturnValue = RowType == eILOGTimelineRowType.MeetingRow
							|| RowType == eILOGTimelineRowType.MilestoneRow;
					}
					break;

				case eDataModelItemType.EventMilestone:
					if (xiTarget != null && xiTarget.Type ==
						eTimelineItemType.ActivityGroup)
					{
						lReturnValue = true;
					}
					else
					{
						lReturnValue = RowType == eILOGTimelineRowType.MeetingRow
							|| RowType == eILOGTimelineRowType.MilestoneRow;
					}
					break;
			}

			Trace.Write(eTraceLevel.Details, "Exit : ILOGTimelineRow.CanAcceptItem()");
			return lReturnValue;
		}
		/// <summary>
		/// Called during the drag/drop process to determine if a row can accept
		/// an item, eventually we do the work with pages in here
		/// </summary>
		public virtual bool CanAcceptItem(
			IProjectDataObjectBaseRO xiItem, 
			ILOGTimelineEntry xiTarget,
			bool xiMultiSelection)
		{
			// Same rules for data objects; an event of any other type is refused.
			Trace.Write(eTraceLevel.Details, "Entry: ILOGTimelineRow.CanAcceptItem()");

			bool lReturnValue = false;

			// Group - can only accept groups
			if (xiItem is ActivityGroup)
			{
				lReturnValue = RowType == eILOGTimelineRowType.NormalRow
					|| (RowType == eILOGTimelineRowType.GutterRow && !xiMultiSelection);
			}
			else if (xiItem is Event)
			{
				// Can accept meetings / milestones
				if (((Event)xiItem).EventType == eEventType.Milestone)
				{
					if (xiTarget != null && xiTarget.Type ==
						eTimelineItemType.ActivityGroup)
					{
						lReturnValue = true;
					}
					else
					{
						lReturnValue = RowType == eILOGTimelineRowType.MeetingRow
							|| RowType == eILOGTimelineRowType.MilestoneRow;
					}
				}
				else if (((Event)xiItem).EventType == eEventType.Meeting)
				{
					// Meeting can be on a milestone or event
					if (xiTarget != null && xiTarget.Type ==
						eTimelineItemType.ActivityGroup)
					{
						lReturnValue = true;
					}
					else
					{
						lReturnValue = RowType == eILOGTimelineRowType.MeetingRow
							|| RowType == eILOGTimelineRowType.MilestoneRow;
					}
				}
			}

			Trace.Write(eTraceLevel.Details, "Exit : ILOGTimelineRow.CanAcceptItem()");
			return lReturnValue;
		}
		#endregion
		#region Hidden Item manangement
		/// <summary>
		/// Add a count to the number of hidden items for this day
		/// </summary>
		/// <param name="xiDate">Day with hidden objects</param>
		public void DateContainsHiddenItem(DateTime xiDate)
		{
			Trace.Write(eTraceLevel.Details, "Entry: ILOGTimelineRow.DateContainsHiddenItem()");

			// The first hidden item on a date adds the date with a count of 1 and sets the flag;
			// each later one adds 1, so three hidden items on one date give a count of 3. The flag
			// is never cleared.
			if (!mHiddenItems.Contains(xiDate))
			{
				mHiddenItems.Add(xiDate, 1);
				mContainsHiddenItems = true;
			}
			else
			{
				mHiddenItems[xiDate] = (int)mHiddenItems[xiDate] + 1;
			}

			Trace.Write(eTraceLevel.Details, "Exit : ILOGTimelineRow.DateContainsHiddenItem()");
		}
		/// <summary>
		/// Whether any date of this row contains hidden items
		/// </summary>
		public bool ContainsHiddenItems
		{
			get { return mContainsHiddenItems; }
		}
		/// <summary>
		/// Retrieve the list of dates that contain hidden items
		/// </summary>
		public ArrayList HiddenItemDates
		{
			// Returns a read-only copy, so callers cannot change the stored dates.
			get { return ArrayList.ReadOnly(new ArrayList(mHiddenItems.Keys)); }
		}
		/// <summary>
		/// Return the count of hidden object for a specific date
		/// </summary>
		/// <param name="xiDate">Date to check</param>
		/// <returns>Count of objects hidden</returns>
		public int GetHiddenItemCount(DateTime xiDate)
		{
			// A date with no entry gives null, and the cast then throws; check HiddenItemDates
			// first.
			return (int)mHiddenItems[xiDate];
		}
		#endregion
		#region Properties
		public float RowHeight
		{
			get { return mRowHeight; }
			set { mRowHeight = value; }
		}
		public eILOGTimelineRowType RowType
		{
			get { return mRowType; }
			set { mRowType = value; }
		}
		/// <summary>
		/// Which page number do I draw on
		/// </summary>
		public int PageNumber
		{
			get
			{
				Trace.Write(eTraceLevel.Internals, "Get the property PageNumber");
				return mPageNumber;
			}
			set
			{
				Trace.Write(eTraceLevel.Method, "Set the property PageNumber");
				mPageNumber = value;
			}
		}
		/// <summary>
		/// Data item I represent
		/// </summary>
		public ITimelineRowRO DataItem
		{
			get { return mTimelineRow; }
			set { mTimelineRow = value; }
		}
		/// <summary>
		/// Am I a Project Process Row?
		/// </summary>
		public bool ProjectProcessRow
		{
			get { return mProjectProcessRow; }
			set { mProjectProcessRow = value; }
		}
		/// <summary>
		/// Does this row denote the start of an activityGroup on multiple wrap rows?
		/// </summary>
		public bool ActivityGroupHeaderRow
		{
			get
			{
				Trace.Write(eTraceLevel.Internals, "Get the property ActivityHeaderRow");
				return mActivityGroupHeaderRow;
			}
			set
			{
				Trace.Write(eTraceLevel.Method, "Set the property ActivityHeaderRow");
				mActivityGroupHeaderRow = value;
			}
		}
		/// <summary>
		/// Note on whether the rows have sort order set
		/// </summary>
		public int SortOrder
		{
			get
			{
				return mSortOrder;
			}
			set
			{
				mSortOrder = value;
			}
		}
		public bool InDataModel
		{
			get
			{
				return mInDataModel;
			}
			set
			{
				mInDataModel = value;
			}
		}
		/// <summary>
		/// Is this the first row on which events are going to be drawn.
		/// </summary>
		public bool IsFirstEventRow
		{
			get
			{
				return mIsFirstEventRow;
			}
			set
			{
				mIsFirstEventRow = value;
			}
		}

		#endregion
	}
}
