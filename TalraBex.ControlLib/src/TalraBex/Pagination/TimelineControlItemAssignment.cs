/*
 * Ties a project data item to a timeline control for pagination, and holds the row height ratios
 * and project-process setting supplied at construction. When the data item changes, the base
 * handler runs first. The originating object's type and the changed property then decide whether
 * to request repagination, a control refresh, or nothing. Activity group date changes need a
 * timeline control state, taken directly or unwrapped from an activity group detail state, and
 * baseline groups do not repaginate on them.
 */
using System;
using System.Collections;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel;
using TalraBex.Common.Exceptions;
using TalraBex.Common;
using TalraBex.Utils.Trace;


namespace TalraBex.Pagination
{
	public class TimelineControlItemAssignment : ControlItemAssignment
	{
		private eShowProjectProcess mShowProjectProcess;
		private float mHeightRatio;
		private float mMeetingHeightRatio;
		private float mMilestoneHeightRatio;
		private float mTextHeightRatio;

		/// <summary>
		/// Left null until assigned through InterlacedItemDetails; nothing in this class reads or
		/// fills it.
		/// </summary>
		private ArrayList mInterlacedItemDetails = null;

		/// <summary>
		/// Passes 0 as the base constructor's last argument and keeps the four height ratios and
		/// the process setting unchanged for the read-only properties.
		/// </summary>
		public TimelineControlItemAssignment(
										IProjectDataObjectBaseRO xiDataItem,
										eViewType xiViewType,
										ControlState xiControlState,
										int xiPageNumber,
										bool xiAppliesToAllPages,
										float xiHeightRatio,
										float xiMeetingHeightRatio,
										float xiMilestoneHeightRatio,
										float xiTextHeightRatio,
										EventHandler xiDimensionsChangedHandler,
										ControlItemAssignment.RepaginationRequired xiRepaginationRequiredHandler,
										ControlItemAssignment.ControlRefreshRequired xiControlRefreshRequiredHandler,
										ControlItemAssignment.RepaginationRequired xiControlDeletedHandler,
										eShowProjectProcess xiShowProjectProcess)
										:
										base(
										xiDataItem,
										xiViewType,
										xiControlState,
										xiPageNumber,
										xiAppliesToAllPages,
										xiDimensionsChangedHandler,
										xiRepaginationRequiredHandler,
										xiControlRefreshRequiredHandler,
										xiControlDeletedHandler,
										0)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: TimelineControlItemAssignment.TimelineControlItemAssignment()");

			mHeightRatio = xiHeightRatio;

			mShowProjectProcess = xiShowProjectProcess;

			mMeetingHeightRatio = xiMeetingHeightRatio;
			mMilestoneHeightRatio = xiMilestoneHeightRatio;
			mTextHeightRatio = xiTextHeightRatio;

			Trace.Write(eTraceLevel.FunctionCall, "Exit : TimelineControlItemAssignment.TimelineControlItemAssignment()");
		}

		public float RowHeightRatio
		{
			get
			{
				return mHeightRatio;
			}
		}

		public float MeetingRowHeightRatio
		{
			get
			{
				return mMeetingHeightRatio;
			}
		}

		public float MilestoneRowHeightRatio
		{
			get
			{
				return mMilestoneHeightRatio;
			}
		}

		public float TextRowHeightRatio
		{
			get
			{
				return mTextHeightRatio;
			}
		}

		public eShowProjectProcess ShowProjectProcess
		{
			get 
			{ 
				Trace.Write(eTraceLevel.FunctionCall, "Get the property ShowProjectProcess");
				return mShowProjectProcess; 
			}
		}

		public ArrayList InterlacedItemDetails
		{
			get
			{
				return mInterlacedItemDetails;
			}
			set
			{
				mInterlacedItemDetails = value;
			}
		}

		/// <summary>
		/// Property names are compared as exact strings, so an unlisted name causes no action
		/// beyond what the base handler does.
		/// </summary>
		protected override void DataItem_Changed(object sender, DataObjectUpdatedEventArgs e) 
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: TimelineControlItemAssignment.Changed()");
			base.DataItem_Changed(sender, e);

			// Data item changed
			if (e.OriginatingObject is ActivityGroup) 
			{
				TimelineControlState timelineControlState = null;

				// A detail control state wraps its timeline state, so it is unwrapped here; any
				// other non-timeline state leaves the variable null.
				if (mControlState is ActivityGroupDetailControlState)
				{
					timelineControlState = ((ActivityGroupDetailControlState)mControlState).TimelineControlState;
				}
				else
				{
					timelineControlState = mControlState as TimelineControlState;
				}

				if (e.PropertyName == "TimelineHidden")
				{
					FireRepaginationRequired(e);
				}

				// Don't cascade duration events for baseline AGs
				else if	(   e.PropertyName == "StartDate"
						||	e.PropertyName == "EndDate"
						||	e.PropertyName == "BaselineStartDate"
						||	e.PropertyName == "BaselineEndDate" )
				{
					// Only date changes require a timeline state; arriving here with none throws a
					// ControllerException of ApplicationStop severity.
					if (timelineControlState == null)
					{
						throw new ControllerException(
							eExceptionSeverity.ApplicationStop
							, "TimelineControlItemAssignment object set up for a non timeline control");
					}

					// Baseline groups skip repagination for date changes, though the null check
					// above still applies to them.
					if (((IActivityGroupRO)e.OriginatingObject).Type != eActivityGroupType.BaselineActivityGroup)
					{
						FireRepaginationRequired(e);
					}
				}
				else if (e.PropertyName == "TimelineRowInternal")
				{
					FireRepaginationRequired(e);
				}
				else if (e.PropertyName == "TimelineReviewRowInternal")
				{
					FireRepaginationRequired(e);
				}
				else if (e.PropertyName == "Title")
				{
					// Title only applies to the details view.
					FireControlRefreshRequired(e);
				}
			}
			else if (e.OriginatingObject is Event) 
			{
				// For events, changes to visibility, dates, grouping or type all trigger
				// repagination; other event properties are ignored.
				if (e.PropertyName == "TimelineHidden" || e.PropertyName == "ActivityGroupDetailHidden")
				{
					FireRepaginationRequired(e);
				}
				else if	(	e.PropertyName == "DueDate"
						||	e.PropertyName == "SubActivityGroupInternal" 
						||	e.PropertyName == "EventsInternal" 
						||	e.PropertyName == "BaselineDueDate"
						||	e.PropertyName == "EventType" )
				{
					FireRepaginationRequired(e);
				}
			}
			else if (e.OriginatingObject is Bullet)
			{
				// Any bullet property change only refreshes the control, without repaginating.
				FireControlRefreshRequired(e);
			}

			Trace.Write(eTraceLevel.FunctionCall, "Exit : TimelineControlItemAssignment.Changed()");
		}
	}
}
