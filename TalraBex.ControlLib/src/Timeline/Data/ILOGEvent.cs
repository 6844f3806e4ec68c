/*
 * Gantt activity that draws one read-only event on the timeline, keeping its due date,
 * sub-activity group and its baseline, hidden and date-display flags. SubActivityGroup and Hidden
 * follow the Gantt change protocol, where OnActivityChanging may cancel or replace the value
 * before OnActivityChanged. Setting DueDate recomputes StartTime and EndTime through the data
 * set's helper. The event must therefore belong to a TimelineDataSet whose helper already has its
 * control state.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.Timeline.Data.DataSetHelpers;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data
{

    public class ILOGEvent : SimpleActivity, ITimelineItem
	{
		protected internal ILOGEvent(SimpleGanttModel xiModel,
					IEventRO xiEvent, 
					ISubActivityGroupRO xiParentActivityGroup,
					DateTime xiStartDate, DateTime xiEndDate,
					DateTime xiDueDate, 
					bool xiBaseline,
					bool xiShowBaselineEventText) : base(xiModel)
		{
			this.AllowSummary = false;
			mEvent = xiEvent;

			// TimeSpan.Days truncates to whole days. A start 1.48 days before the event's due date
			// gives 1 - 1 = 0 on the left, and an end 4.52 days after gives 4 on the right. Both
			// use the event's own DueDate, not xiDueDate.
			this.mLeftEventOverlap = xiEvent.DueDate.Subtract(xiStartDate).Days - 1;
			this.mRightEventOverlap = xiEndDate.Subtract(xiEvent.DueDate).Days;
			this.mShowBaselineText = xiShowBaselineEventText;

			// The stored due date may differ from the event's own, and the DueDate property
			// returns this stored value.
			mDueDate = xiDueDate;

			this.StartTime = xiStartDate;
			this.EndTime = xiEndDate;

			IsBaseline = xiBaseline;
		
			mParentSubActivityGroup = xiParentActivityGroup;
		}


		public IEventRO DataItem
		{
			get
			{
				return this.mEvent;
			}
			set
			{
				mEvent = value;
			}
		}
		IProjectDataObjectBaseRO ITimelineItem.DataItem
		{
			get
			{
				return this.mEvent; 
			}
		}

		public eEventType Type
		{
			get
			{
				return mEvent.EventType;
			}
		}

		/// <summary>
		/// Fills the four placeholders of TimelineEventToolTipFormat in order: name, due date in
		/// the system date format, responsible contact name and parent activity group title. A
		/// missing contact or group gives an empty string.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				Trace.Write(eTraceLevel.DEBUG, "Get the property ToolTipText");

				// Create a properly formatted summary of the ILOGEvents details
				string format = DateFormat.GetSystemDateFormat().Format;
				// Name
				string name = this.Name;
				// Due Date
				string dueDate = this.DueDate.Date.ToString(format);
				// Owner
				string owner = (DataItem.ResponsibleContact != null) ? DataItem.ResponsibleContact.Name : "";
				// Sub Activity Group Title
				string subActivityGroupTitle = "";
				if ((DataItem.SubActivityGroup != null) && (DataItem.SubActivityGroup.ActivityGroup != null))
					subActivityGroupTitle = DataItem.SubActivityGroup.ActivityGroup.Title;
				// Populate Template
				string tipText = StringCache.Instance["TimelineEventToolTipFormat"];
				return String.Format(tipText, name, dueDate, owner, subActivityGroupTitle);
			}
		}

		public bool ShowDate
		{
			set
			{
				mShowDate = value;
			}
			get
			{
				return mShowDate;
			}
		}

		public bool ShowBaselineText
		{
			set
			{
				mShowBaselineText = value;
			}
			get
			{
				return mShowBaselineText;
			}
		}

		[XmlAttribute("subactivitygroup")]
		[DefaultValue(null)]
		public ISubActivityGroupRO SubActivityGroup
		{
			get
			{
				return mParentSubActivityGroup;
			}
			set
			{
				// An equal value returns early, so no change events fire. Otherwise a handler may
				// cancel or change xiArgs.Value, and that value is what gets stored.
				if (SubActivityGroup == value)
					return;
			
				ActivitiesChangeEventArgs xiArgs = 
					new ActivitiesChangeEventArgs(this, "SubActivityGroup", value, mParentSubActivityGroup);
				
				this.OnActivityChanging(xiArgs);

				if (xiArgs.Cancel)
					return;

				mParentSubActivityGroup = (ISubActivityGroupRO) xiArgs.Value;

				this.OnActivityChanged(xiArgs);				
			}
		}


		public override ILOG.Views.Gantt.DateTimeInterval TimeInterval
		{
			get
			{
				return base.TimeInterval;
			}
			set
			{
				base.TimeInterval = value;
			}
		}

		public DateTime DueDate
		{
			get
			{
				return mDueDate;
			}
			set
			{
				mDueDate = value;

				// The as-cast yields null for any other model type and the next line dereferences
				// it, so the model must be a TimelineDataSet.
				TimelineDataSet aDataSet = this.GanttModel as TimelineDataSet;
				// Example with duration 6 and meeting dates shown: a midnight due date on day D
				// gives an interval from D-2 12:33.8 to D+4 12:28.8.
				DateTimeInterval aInterval = aDataSet.DataSetHelper.EventTimelineDates(mDueDate, this.Type);

				this.StartTime = aInterval.Start;
				this.EndTime = aInterval.End;
			}
		}

		[XmlAttribute("hidden")]
		[DefaultValue(-1)]
		public bool Hidden
		{
			get
			{
				return mHidden;
			}
			set
			{
				if (Hidden == value)
					return;

				ActivitiesChangeEventArgs xiArgs = 
					new ActivitiesChangeEventArgs(this, "Hidden", value, this.mHidden);

				this.OnActivityChanging(xiArgs);

				if (xiArgs.Cancel)
					return;

				mHidden = (bool) xiArgs.Value;

				this.OnActivityChanged(xiArgs);				
			}
		}

		public bool IsBaseline
		{
			get
			{
				return mIsBaseline;
			}
			set
			{
				mIsBaseline = value;
			} 
		}

		private bool					mIsBaseline;

		protected IEventRO				mEvent;

		protected ISubActivityGroupRO	mParentSubActivityGroup;
		protected DateTime				mDueDate;
		protected int					mLeftEventOverlap;
		protected int					mRightEventOverlap;
		protected bool					mHidden;
		protected bool					mShowDate;
		protected bool					mShowBaselineText;
	}
}
